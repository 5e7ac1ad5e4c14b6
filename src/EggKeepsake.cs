/*
 * Splits one source mesh into two new meshes by texture tile, a shell and a frame, and picks one
 * material for both. The constructor calls Extract twice on the same mesh, then copies the
 * best-scoring material from the game's DragonEgg prefab. When none is found, it builds a purple
 * material from a copy of the fallback with a one-pixel texture. Either material is then passed to
 * SurfaceDetail.Bind.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
    /// <summary>
    /// Builds the carried dragon egg from two owned meshes: its dome
    /// and its cage, sharing one material.
    /// </summary>
    internal sealed class EggKeepsake
    {
        internal readonly Mesh Shell;
        internal readonly Mesh Frame;
        internal readonly Material Material;
        internal EggKeepsake(Mesh original, Material fallback)
        {
            Shell = Extract(original, true);
            Frame = Extract(original, false);
            // Prefer a copy of the game's own dragon egg material.
            Material = GameMaterial();
            // Without one, synthesize a plain purple shell material.
            if (!Material)
            {
                // Copying keeps the fallback material unchanged.
                var material = new Material(fallback);
                material.name = "OctoPack_PurpleDragonEgg";
                Material = material;
                // A single-pixel texture gives the whole shell one colour, and a white _Color
                // keeps the tint from shifting it.
                var texture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
                texture.SetPixel(0, 0, new Color(0.40f, 0.12f, 0.63f, 1f));
                texture.Apply();
                Material.SetTexture("_MainTex", texture);
                if (Material.HasProperty("_Color")) Material.SetColor("_Color", Color.white);
                if (Material.HasProperty("_Glossiness")) Material.SetFloat("_Glossiness", 0.8f);
                if (Material.HasProperty("_Smoothness")) Material.SetFloat("_Smoothness", 0.8f);
                if (Material.HasProperty("_Metallic")) Material.SetFloat("_Metallic", 0.35f);
            }
            SurfaceDetail.Bind(Material, "Native", false, true);
        }
        /// <summary>
        /// Scores each non-particle material: 10 when its name contains "egg" and 3 more when it
        /// has a main texture, so an egg-named textured material (13) beats a textured one without
        /// the name (3). Only a strictly higher score replaces the current choice, so the first of
        /// equal scores wins. It returns a copy, or null when ObjectDB, the prefab or a usable
        /// material is missing.
        /// </summary>
        private static Material GameMaterial()
        {
            var prefab = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab("DragonEgg") : null;
            if (!prefab) return null;
            Material best = null;
            var score = -1;
            foreach (var renderer in prefab.GetComponentsInChildren<Renderer>(true))
            {
                if (!(renderer is MeshRenderer) && !(renderer is SkinnedMeshRenderer)) continue;
                foreach (var material in renderer.sharedMaterials)
                {
                    if (!material || !material.shader) continue;
                    // Skip particle shaders; prefer egg-named, textured materials.
                    if (material.shader.name.IndexOf("particle", System.StringComparison.OrdinalIgnoreCase) >= 0) continue;
                    var s = material.name.IndexOf("egg", System.StringComparison.OrdinalIgnoreCase) >= 0 ? 10 : 0;
                    if (material.mainTexture) s += 3;
                    if (s > score) { score = s; best = material; }
                }
            }
            if (!best) return null;
            var copy = new Material(best);
            copy.name = "OctoPack_VanillaDragonEgg";
            return copy;
        }
        /// <summary>
        /// Emits the kept triangles without shared indices, so each kept corner becomes a new
        /// vertex and the index list is simply 0, 1, 2 and so on. All three corners share their
        /// triangle's decision, so triangles stay whole.
        /// </summary>
        private static Mesh Extract(Mesh original, bool shell)
        {
            var vertices = original.vertices;
            var normals = original.normals;
            var uv = original.uv;
            var triangles = original.triangles;
            var v = new List<Vector3>();
            var n = new List<Vector3>();
            var u2 = new List<Vector2>();
            var t = new List<int>();
            for (var i = 0; i < triangles.Length; i++)
            {
                var source = triangles[i];
                // The texture is an 8 by 8 tile atlas. Tiles 13, 14 and 19
                // form the shell; every other tile belongs to the frame. The tile under the
                // triangle's centre decides for all three corners.
                var corner = i - i % 3;
                var centre = (uv[triangles[corner]] + uv[triangles[corner + 1]] + uv[triangles[corner + 2]]) / 3f;
                // A centre UV of (0.7, 0.2) gives column 5 and row 1, so tile 5 + 8 = 13, a shell
                // tile.
                var tile = (int)(centre.x * 8f) + (int)(centre.y * 8f) * 8;
                var inShellTiles = tile == 13 || tile == 14 || tile == 19;
                if (inShellTiles == shell)
                {
                    v.Add(vertices[source]);
                    n.Add(normals[source]);
                    t.Add(t.Count);
                    // Shell corners get a U from their angle around the Y axis, mapped to 0..1;
                    // frame corners keep their source UV. The shell's V here is replaced below
                    // whenever there are any vertices.
                    u2.Add(shell ? new Vector2((Mathf.Atan2(vertices[source].z, vertices[source].x) + Mathf.PI) / (Mathf.PI * 2f), Mathf.Clamp01((vertices[source].y + 0.052f) / 0.042f)) : uv[source]);
                }
            }
            if (shell)
            {
                // Remap the shell's V across its own height range.
                if (v.Count > 0)
                {
                    var low = float.PositiveInfinity;
                    var high = float.NegativeInfinity;
                    // With heights from -0.05 to -0.01, a corner at -0.03 gets V 0.5; equal bounds
                    // give 0 through InverseLerp.
                    foreach (var p in v) { low = Mathf.Min(low, p.y); high = Mathf.Max(high, p.y); }
                    for (var i = 0; i < v.Count; i++)
                        u2[i] = new Vector2((Mathf.Atan2(v[i].z, v[i].x) + Mathf.PI) / (Mathf.PI * 2f), Mathf.InverseLerp(low, high, v[i].y));
                }
            }
            var mesh = new Mesh { name = shell ? "OctoPack_PurpleDragonEggShell" : "OctoPack_DragonEggIronCage" };
            mesh.vertices = v.ToArray();
            mesh.normals = n.ToArray();
            mesh.uv = u2.ToArray();
            mesh.triangles = t.ToArray();
            // Every vertex colour is opaque white.
            var colors = new Color32[v.Count];
            for (var i = 0; i < colors.Length; i++) colors[i] = new Color32(255, 255, 255, 255);
            mesh.colors32 = colors;
            // Tangents are computed after the normals and UVs, which they depend on.
            mesh.RecalculateTangents();
            mesh.RecalculateBounds();
            return mesh;
        }
    }
}
