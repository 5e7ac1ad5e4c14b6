/*
 * Reads an embedded binary resource of textures, materials and five boss-indexed models, checks
 * every count, index and float as it goes, and turns the result into Unity meshes and materials.
 * Load reads the sections in a fixed order: header, textures, materials, then models. Each
 * material points back to an already-read texture, and each mesh part points back to an
 * already-read material, so that order cannot change. Materials whose shader has no _Cull property
 * get a second, mirrored mesh for each part so back faces still show. Each finished model computes
 * its seat points, and Attach later creates one renderer object per part under a mount.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace OctoPack
{
    internal sealed class ApprovedKeepsakePart
    {
        /// <summary>
        /// Attach assigns these as sharedMesh and sharedMaterial, so parts that use the same
        /// material index share one Material instance.
        /// </summary>
        internal Mesh Mesh; internal Material Material;
    }

    internal sealed class ApprovedKeepsakeModel
    {
        /// <summary>
        /// Holds the front parts and any mirrored back-face parts, in the order Load added them.
        /// </summary>
        internal readonly List<ApprovedKeepsakePart> Parts = new List<ApprovedKeepsakePart>();
        internal readonly List<Vector3> SeatPoints = new List<Vector3>();

        /// <summary>
        /// Merges the bounds of all parts, splits the XY extent into an 8-column by 12-row grid of
        /// 96 cells, and keeps the vertex with the greatest z in each cell. Filled cells are
        /// appended row by row, starting from the lowest y. For example, a vertex a quarter of the
        /// way across x and halfway up y falls in column 2, row 6, which is cell 6*8+2=50.
        /// SeatPoints is not cleared, so a second call appends duplicates.
        /// </summary>
        internal void BuildSeatPoints()
        {
            // min starts at +infinity and max at its negation, so the first part's bounds replace
            // them outright.
            var min = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
            var max = -min;
            foreach (var part in Parts)
            {
                min = Vector3.Min(min, part.Mesh.bounds.min);
                max = Vector3.Max(max, part.Mesh.bounds.max);
            }
            var best = new Vector3[96];
            var found = new bool[best.Length];
            foreach (var part in Parts)
                foreach (var v in part.Mesh.vertices)
                {
                    // InverseLerp clamps to 0..1, and it returns 0 when the extent is flat. A
                    // vertex at max.x gives 8, so the clamp keeps it in column 7.
                    int column = Mathf.Clamp((int)(Mathf.InverseLerp(min.x, max.x, v.x) * 8f), 0, 7);
                    int cell = Mathf.Clamp((int)(Mathf.InverseLerp(min.y, max.y, v.y) * 12f), 0, 11) * 8 + column;
                    // A tie on z keeps the vertex seen first.
                    if (!found[cell] || v.z > best[cell].z) { best[cell] = v; found[cell] = true; }
                }
            for (int i = 0; i < best.Length; i++) if (found[i]) SeatPoints.Add(best[i]);
        }

        /// <summary>
        /// Adds one child per part to the mount. Passing false to SetParent keeps each mesh in the
        /// mount's local space. The caller's renderer list is appended to, not cleared.
        /// </summary>
        internal void Attach(Transform mount, List<Renderer> renderers, int layer)
        {
            foreach (var part in Parts)
            {
                var go = new GameObject(part.Mesh.name) { layer = layer };
                go.transform.SetParent(mount, false);
                go.AddComponent<MeshFilter>().sharedMesh = part.Mesh;
                var renderer = go.AddComponent<MeshRenderer>();
                renderer.sharedMaterial = part.Material;
                renderers.Add(renderer);
            }
        }
    }

    internal sealed class ApprovedKeepsakeAsset
    {
        /// <summary>
        /// Indexed by boss number 0..6. Load fills five slots and rejects 2 and 3, so those two
        /// slots stay null and callers must check for null.
        /// </summary>
        internal readonly ApprovedKeepsakeModel[] Models = new ApprovedKeepsakeModel[7];

        internal static ApprovedKeepsakeAsset Load(Material source)
        {
            var asset = new ApprovedKeepsakeAsset();
            int doubled = 0;
            // A missing resource produces a null stream, and the ?? turns that into
            // FileNotFoundException.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("OctoPack.ApprovedKeepsakes"))
            using (var r = new BinaryReader(stream ?? throw new FileNotFoundException("Missing approved keepsakes")))
            {
                // Requires the fixed header value followed by format version 1.
                if (r.ReadInt32() != 0x4F435452 || r.ReadInt32() != 1) throw new InvalidDataException("Invalid approved keepsake data");
                int textureCount = Count(r, 1, 64);
                var textures = new Texture2D[textureCount];
                for (int i = 0; i < textureCount; i++)
                {
                    int width = r.ReadInt32();
                    int height = r.ReadInt32();
                    // Only 128x128 source images are accepted. The texture is created at
                    // width/block, so a block size of 4 gives 32x32, and the reduced bytes must
                    // match that size for LoadRawTextureData.
                    if (width != 128 || height != 128) throw new InvalidDataException("Invalid keepsake texture size");
                    byte[] rgba = r.ReadBytes(width * height * 4);
                    if (rgba.Length != width * height * 4) throw new EndOfStreamException();
                    int block = BackpackPlugin.Instance.KeepsakeTexturePixelSize.Value;
                    rgba = PixelBlocks.Reduce(rgba, width, height, block);
                    var texture = new Texture2D(width / block, height / block, TextureFormat.RGBA32, false) { name = "OctoPack_ApprovedKeepsakeTexture_" + i,
                        filterMode = FilterMode.Point, wrapMode = TextureWrapMode.Repeat };
                    // No mipmaps, and the CPU-side copy is released after upload.
                    texture.LoadRawTextureData(rgba); texture.Apply(false, true);
                    textures[i] = texture;
                }

                int materialCount = Count(r, 1, 64);
                var materials = new Material[materialCount];
                var needsManualBackfaces = new bool[materialCount];
                // Uses the built-in Standard shader when it exists and is supported; otherwise
                // each material is a copy of the source material passed in.
                var standardShader = Shader.Find("Standard");
                bool useStandard = standardShader && standardShader.isSupported;
                for (int i = 0; i < materialCount; i++)
                {
                    int textureIndex = Count(r, 0, textureCount - 1);
                    // Both factors must lie in [0,1].
                    float metal = Unit(r), rough = Unit(r);
                    bool twoSided = r.ReadInt32() != 0;
                    var material = useStandard ? new Material(standardShader) : new Material(source);
                    material.name = "OctoPack_ApprovedKeepsakeMaterial_" + i;
                    Configure(material, textures[textureIndex], metal, rough);
                    // Metal overrides the index-based choice. Material 0 with metal 0.5 becomes
                    // Metal, and material 3 with metal 0.1 becomes Stone.
                    string surface = metal > 0.3f ? "Metal" : (i == 0 ? "Leather" : i == 1 || i == 2 ? "Bone" : i == 5 ? "Wood" : "Stone");
                    SurfaceDetail.Bind(material, surface, false, true);
                    // When the shader has _Cull, two-sidedness is handled by culling. Otherwise
                    // the flag makes every part using this material get a reversed copy.
                    if (material.HasProperty("_Cull")) material.SetInt("_Cull", twoSided ? (int)UnityEngine.Rendering.CullMode.Off : (int)UnityEngine.Rendering.CullMode.Back);
                    else needsManualBackfaces[i] = twoSided;
                    materials[i] = material;
                }

                // The file must declare exactly five models.
                if (Count(r, 5, 5) != 5) throw new InvalidDataException();
                for (int modelSlot = 0; modelSlot < 5; modelSlot++)
                {
                    int boss = Count(r, 0, 6);
                    // Rejects indices 2 and 3 and any index already used, so no slot is
                    // overwritten.
                    if (boss == 2 || boss == 3 || asset.Models[boss] != null) throw new InvalidDataException("Unexpected approved boss index");
                    var model = new ApprovedKeepsakeModel();
                    asset.Models[boss] = model;
                    int partCount = Count(r, 1, 64);
                    for (int part = 0; part < partCount; part++)
                    {
                        int materialIndex = Count(r, 0, materialCount - 1);
                        // Keeping vertices at or below 60000 keeps them within the range of
                        // Unity's default 16-bit index format.
                        int vertexCount = Count(r, 3, 60000), indexCount = Count(r, 3, 600000);
                        if (indexCount % 3 != 0) throw new InvalidDataException("Incomplete keepsake triangles");
                        var v = new Vector3[vertexCount]; var n = new Vector3[vertexCount]; var uv = new Vector2[vertexCount];
                        for (int i = 0; i < vertexCount; i++) { v[i] = ReadVector3(r); n[i] = ReadVector3(r); uv[i] = new Vector2(Finite(r), Finite(r)); }
                        var indices = new int[indexCount];
                        for (int i = 0; i < indexCount; i++) indices[i] = Count(r, 0, vertexCount - 1);
                        var mesh = BuildMesh(boss, part, v, n, uv, indices, false);
                        model.Parts.Add(new ApprovedKeepsakePart { Mesh = mesh, Material = materials[materialIndex] });
                        // The reversed copy swaps the second and third index of each triangle, so
                        // (0,1,2) becomes (0,2,1), and it negates every normal. doubled counts
                        // these copies for the log.
                        if (needsManualBackfaces[materialIndex])
                        {
                            var back = new int[indexCount];
                            for (int i = 0; i < indexCount; i += 3)
                            {
                                back[i] = indices[i];
                                back[i + 1] = indices[i + 2];
                                back[i + 2] = indices[i + 1];
                            }
                            var inward = new Vector3[vertexCount];
                            for (int i = 0; i < vertexCount; i++) inward[i] = -n[i];
                            model.Parts.Add(new ApprovedKeepsakePart { Mesh = BuildMesh(boss, part, v, inward, uv, back, true), Material = materials[materialIndex] });
                            doubled++;
                        }
                    }
                    // Runs after all parts are added, so back-face parts also feed the grid; they
                    // reuse the same positions, so the result does not change.
                    model.BuildSeatPoints();
                }
                // Trailing bytes mean a layout mismatch, so they are rejected.
                if (stream.Position != stream.Length) throw new InvalidDataException("Unexpected approved keepsake bytes");
                // materials[0] exists because at least one material is required.
                BackpackPlugin.Instance.LogApprovedKeepsakes(materials[0].shader.name, materialCount, doubled);
            }
            return asset;
        }

        /// <summary>
        /// Clears every secondary map and the related keywords so that only the base texture and
        /// the two scalar factors drive shading, and forces an opaque render queue of 2000.
        /// Smoothness is 1 minus roughness, so roughness 0.25 gives 0.75.
        /// </summary>
        private static void Configure(Material mat, Texture texture, float metal, float rough)
        {
            mat.SetTexture("_MainTex", texture);
            mat.SetTextureScale("_MainTex", Vector2.one);
            mat.SetTextureOffset("_MainTex", Vector2.zero);
            foreach (string map in new[] { "_BumpMap", "_NormalMap", "_ParallaxMap", "_DetailAlbedoMap", "_DetailNormalMap", "_OcclusionMap",
                "_EmissionMap", "_MetallicGlossMap", "_MetalGlossMap", "_MetalTex" })
                if (mat.HasProperty(map)) mat.SetTexture(map, null);
            foreach (string keyword in new[] { "_NORMALMAP", "_PARALLAXMAP", "_DETAIL_MULX2", "_EMISSION", "_METALLICGLOSSMAP",
                "_SMOOTHNESS_TEXTURE_ALBEDO_CHANNEL_A", "_ALPHATEST_ON", "_ALPHABLEND_ON", "_ALPHAPREMULTIPLY_ON" })
                mat.DisableKeyword(keyword);
            mat.renderQueue = 2000; mat.SetOverrideTag("RenderType", "Opaque");
            if (mat.HasProperty("_Color")) mat.SetColor("_Color", Color.white);
            if (mat.HasProperty("_EmissionColor")) mat.SetColor("_EmissionColor", Color.black);
            if (mat.HasProperty("_Mode")) mat.SetFloat("_Mode", 0);
            if (mat.HasProperty("_SrcBlend")) mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
            if (mat.HasProperty("_DstBlend")) mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
            if (mat.HasProperty("_ZWrite")) mat.SetInt("_ZWrite", 1);
            if (mat.HasProperty("_Metallic")) mat.SetFloat("_Metallic", metal);
            if (mat.HasProperty("_Glossiness")) mat.SetFloat("_Glossiness", 1f - rough);
            if (mat.HasProperty("_Smoothness")) mat.SetFloat("_Smoothness", 1f - rough);
            if (mat.HasProperty("_GlossMapScale")) mat.SetFloat("_GlossMapScale", 1);
            if (mat.HasProperty("_SmoothnessTextureChannel")) mat.SetFloat("_SmoothnessTextureChannel", 0);
            // For a non-Standard shader, the factors are baked into a 1x1 texture with metal in
            // RGB and smoothness in alpha. That texture is bound to every metal-gloss slot the
            // shader has, refilling the slots cleared above, and the keyword is enabled only if at
            // least one slot was bound.
            if (mat.shader.name != "Standard")
            {
                var tex = new Texture2D(1, 1, TextureFormat.RGBA32, false) { name = "OctoPack_ApprovedMetalRoughness" };
                tex.SetPixel(0, 0, new Color(metal, metal, metal, 1f - rough)); tex.Apply(false, true);
                bool any = false;
                foreach (string map in new[] { "_MetallicGlossMap", "_MetalGlossMap", "_MetalTex" })
                    if (mat.HasProperty(map)) { mat.SetTexture(map, tex); any = true; }
                if (any) mat.EnableKeyword("_METALLICGLOSSMAP");
            }
        }

        /// <summary>
        /// The object initializer assigns vertices before triangles, which Unity needs because
        /// triangle indices are checked against the current vertex count. Vertex colours are set to
        /// white, and tangents are rebuilt from the normals and UVs.
        /// </summary>
        private static Mesh BuildMesh(int boss, int part, Vector3[] v, Vector3[] n, Vector2[] uv, int[] indices, bool back)
        {
            var mesh = new Mesh {
                name = "OctoPack_Approved_" + BossProgress.Prefabs[boss] + "_" + part + (back ? "_Back" : ""),
                vertices = v, normals = n, uv = uv, triangles = indices };
            var colors = new Color32[v.Length];
            for (int i = 0; i < colors.Length; i++) colors[i] = new Color32(255, 255, 255, 255);
            mesh.colors32 = colors;
            mesh.RecalculateTangents(); mesh.RecalculateBounds(); return mesh;
        }
        /// <summary>
        /// Reads an int and throws unless it lies in min..max inclusive; used for every count and
        /// index.
        /// </summary>
        private static int Count(BinaryReader r, int min, int max) { int v = r.ReadInt32(); if (v < min || v > max) throw new InvalidDataException("Invalid approved keepsake count/index"); return v; }
        private static float Finite(BinaryReader r) { float v = r.ReadSingle(); if (float.IsNaN(v) || float.IsInfinity(v)) throw new InvalidDataException("Invalid keepsake float"); return v; }
        /// <summary>
        /// Rejects NaN, infinity, and anything outside [0,1].
        /// </summary>
        private static float Unit(BinaryReader r) { float v = Finite(r); if (v < 0 || v > 1) throw new InvalidDataException("Invalid material factor"); return v; }
        private static Vector3 ReadVector3(BinaryReader r) { return new Vector3(Finite(r), Finite(r), Finite(r)); }
    }
}
