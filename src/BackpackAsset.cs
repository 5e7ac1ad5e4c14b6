/*
 * Loads the embedded backpack model as exactly six named surfaces. Each surface gets a reduced
 * texture, a material built from a native item material, and a mesh skinned to three fixed bones.
 * A Standard-shader source material must be found before the stream is read; otherwise Load
 * throws. After reading, the meshes are turned into rigid parts, and two height-banded envelopes
 * are built: one from the Leather and Flap vertices, one from the Bedroll vertices. The Leather
 * vertices are kept for SideSurface queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace OctoPack
{
    internal sealed class BackpackAsset
    {
        internal readonly List<Mesh> Meshes = new List<Mesh>();
        internal readonly List<Material> Materials = new List<Material>();

        internal List<RigidPackPart> RigidParts;
        /// <summary>
        /// The same array that was read for the Leather surface. It stays null if no surface has
        /// that name, and SideSurface depends on it.
        /// </summary>
        internal Vector3[] BodyVertices;
        internal PackEnvelope ContactEnvelope;
        internal PackEnvelope RollEnvelope;
        internal string SourceMaterial;

    /// <summary>
    /// Each bindpose is the inverse of a plain translation to one of these points. Skin bone
    /// indices must be 0..2 to address them.
    /// </summary>
    internal static readonly Vector3[] BonePositions = {
        new Vector3(0f, 0.45f, 0.105f),
        new Vector3(0f, 0.45f, 0.105f),
        new Vector3(0f, 0.265f, 0f)
    };

    internal static BackpackAsset Load(VisEquipment vis)
        {
            var asset = new BackpackAsset();
            var leatherVertices = new List<Vector3>();
            var bedrollVertices = new List<Vector3>();
            var source = FindSourceMaterial(vis);
            asset.SourceMaterial = "restored vanilla material clone / " + source.name + " / " + source.shader.name;
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("OctoPack.Model"))
            using (var r = new BinaryReader(stream ?? throw new FileNotFoundException("Embedded backpack model missing")))
            {
                if (r.ReadInt32() != 0x4F435450 || r.ReadInt32() != 1)
                    throw new InvalidDataException("Wrong backpack model version");
                // Exactly six surfaces are required.
                int materials = r.ReadInt32();
                if (materials != 6) throw new InvalidDataException("Expected six model materials");
                for (int m = 0; m < materials; m++)
                {
                    // A length-prefixed string, read with BinaryReader.ReadString; it selects the
                    // detail type and fills the envelope lists below.
                    string name = r.ReadString();
                    int w = r.ReadInt32(), h = r.ReadInt32();
                    if (w != 128 || h != 128) throw new InvalidDataException("Invalid model texture size");
                    byte[] rgba = r.ReadBytes(w * h * 4);
                    if (rgba.Length != w * h * 4) throw new EndOfStreamException();
                    int block = BackpackPlugin.Instance.TexturePixelSize.Value;
                    rgba = PixelBlocks.Reduce(rgba, w, h, block);
                    var tex = new Texture2D(w / block, h / block, TextureFormat.RGBA32, false) { name = "OctoPack_" + name, filterMode = FilterMode.Point, wrapMode = TextureWrapMode.Repeat };
                    tex.LoadRawTextureData(rgba); tex.Apply(false, true);
                    var mat = PackSurface.Create(source, name);
                    BackpackPlugin.Instance.LogPackItem("Surface " + name + ": shader=" + mat.shader.name + ", cull=" + (mat.HasProperty("_Cull") ? mat.GetFloat("_Cull").ToString() : "shader-defined") + ", keywords=" + string.Join(",", mat.shaderKeywords));
                    mat.SetTexture("_MainTex", tex); mat.SetTextureScale("_MainTex", Vector2.one);
                    mat.SetTextureOffset("_MainTex", Vector2.zero); if (mat.HasProperty("_Color")) mat.SetColor("_Color", Color.white);
                    const int MaxVertices = 60000;
                    // Bedroll and Flax map to Cloth, Iron maps to Metal, and everything else maps
                    // to Leather. The first flag is true only for Bedroll.
                    SurfaceDetail.Bind(mat, name == "Bedroll" || name == "Flax" ? "Cloth" : name == "Iron" ? "Metal" : "Leather", name == "Bedroll", false);
                    int count = r.ReadInt32();
                    if (count < 1 || count > MaxVertices) throw new InvalidDataException("Invalid vertex count");
                    var vertices = new Vector3[count]; var normals = new Vector3[count]; var uvs = new Vector2[count];
                    var bones = new BoneWeight[count];
                    for (int i = 0; i < count; i++)
                    {
                        vertices[i] = ReadVector3(r); normals[i] = ReadVector3(r); uvs[i] = new Vector2(r.ReadSingle(), r.ReadSingle());
                        var b = new BoneWeight { boneIndex0 = r.ReadInt32(), boneIndex1 = r.ReadInt32(), boneIndex2 = r.ReadInt32(), boneIndex3 = r.ReadInt32(),
                            weight0 = r.ReadSingle(), weight1 = r.ReadSingle(), weight2 = r.ReadSingle(), weight3 = r.ReadSingle() };
                        // All four bone slots must index the three entries of BonePositions.
                        if (b.boneIndex0 < 0 || b.boneIndex0 > 2 || b.boneIndex1 < 0 || b.boneIndex1 > 2 || b.boneIndex2 < 0 || b.boneIndex2 > 2 || b.boneIndex3 < 0 || b.boneIndex3 > 2)
                            throw new InvalidDataException("Invalid skin bone");
                        bones[i] = b;
                    }
                    int indexCount = r.ReadInt32();
                    // The index count must be 3..120000 and a multiple of 3, so only whole
                    // triangles are read.
                    if (indexCount < 3 || indexCount > 120000 || indexCount % 3 != 0) throw new InvalidDataException("Invalid triangles");
                    int[] indices = new int[indexCount];
                    for (int i = 0; i < indexCount; i++)
                    {
                        indices[i] = r.ReadInt32();
                        if (indices[i] < 0 || indices[i] >= count) throw new InvalidDataException("Invalid mesh index");
                    }
                    var bindposes = new Matrix4x4[BonePositions.Length];
                    for (int i = 0; i < BonePositions.Length; i++) bindposes[i] = Matrix4x4.TRS(BonePositions[i], Quaternion.identity, Vector3.one).inverse;
                    var mesh = new Mesh { name = "OctoPack_" + name };
                    mesh.vertices = vertices; mesh.normals = normals; mesh.uv = uvs;
                    mesh.boneWeights = bones; mesh.bindposes = bindposes;
                    mesh.triangles = indices;
                    var color = new Color32[count];
                    for (int i = 0; i < count; i++) color[i] = new Color32(255, 255, 255, 255);
                    mesh.colors32 = color;
                    mesh.RecalculateTangents(); mesh.RecalculateBounds();
                    if (name == "Leather") asset.BodyVertices = vertices;
                    if (name == "Leather" || name == "Flap") leatherVertices.AddRange(vertices);
                    if (name == "Bedroll") bedrollVertices.AddRange(vertices);
                    asset.Meshes.Add(mesh); asset.Materials.Add(mat);
                }
                // Leftover bytes are treated as a malformed model.
                if (stream.Position != stream.Length) throw new InvalidDataException("Unexpected model bytes");
            }
            asset.RigidParts = RigidPackPart.Build(asset.Meshes);
            asset.ContactEnvelope = BuildEnvelope(leatherVertices.ToArray());
            asset.RollEnvelope = BuildEnvelope(bedrollVertices.ToArray());
            return asset;
        }

        /// <summary>
        /// Splits the y range into 12 bands and records the x and z extents of each band. The small
        /// lift on top keeps the divisor non-zero when every vertex shares one height. Empty bands
        /// copy the nearest filled band, and the lower band wins a tie. With no vertices at all,
        /// every band stays at infinity.
        /// </summary>
        private static PackEnvelope BuildEnvelope(Vector3[] vertices)
        {
            float bottom = float.PositiveInfinity, top = float.NegativeInfinity;
            foreach (var v in vertices) { bottom = Mathf.Min(bottom, v.y); top = Mathf.Max(top, v.y); }
            top += .0001f;
            float[] minX = new float[12], maxX = new float[12], minZ = new float[12], maxZ = new float[12];
            for (int i = 0; i < 12; i++) { minX[i] = minZ[i] = float.PositiveInfinity; maxX[i] = maxZ[i] = float.NegativeInfinity; }
            foreach (var v in vertices)
            {
                if (v.y < bottom || v.y > top) continue;
                // With bottom 0 and top 1.2, a vertex at y 0.55 maps to 0.55/1.2*12=5.5, which is
                // band 5.
                int band = Mathf.Clamp((int)(((v.y - bottom) / (top - bottom)) * 12f), 0, 11);
                minX[band] = Mathf.Min(minX[band], v.x); maxX[band] = Mathf.Max(maxX[band], v.x);
                minZ[band] = Mathf.Min(minZ[band], v.z); maxZ[band] = Mathf.Max(maxZ[band], v.z);
            }
            for (int i = 0; i < 12; i++) if (float.IsPositiveInfinity(minX[i]))
                {
                    int donor = -1, distance = 12;
                    for (int j = 0; j < 12; j++) if (!float.IsPositiveInfinity(minX[j]) && Math.Abs(i - j) < distance) { donor = j; distance = Math.Abs(i - j); }
                    if (donor >= 0) { minX[i] = minX[donor]; maxX[i] = maxX[donor]; minZ[i] = minZ[donor]; maxZ[i] = maxZ[donor]; }
                }
            return new PackEnvelope(bottom, top, minX, maxX, minZ, maxZ);
        }

        /// <summary>
        /// Looks at body vertices within 0.075 of the height and 0.16 of z. The right side takes
        /// the largest x, starting from -0.5, and the left side takes the smallest x, starting from
        /// 0.5. When no vertex matches, it returns 0.2 for the right side or -0.2 for the left.
        /// </summary>
        internal float SideSurface(float height, float z, bool right)
        {
            float side = right ? -.5f : .5f; bool found = false;
            foreach (var v in BodyVertices)
                if (Math.Abs(v.y - height) < .075f && Math.Abs(v.z - z) < .16f)
                {
                    side = right ? Mathf.Max(side, v.x) : Mathf.Min(side, v.x); found = true;
                }
            return found ? side : (right ? .2f : -.2f);
        }

        /// <summary>
        /// Tries the listed item prefabs in order and returns the first usable material named
        /// exactly Standard on a mesh or skinned renderer. It throws if ObjectDB is not ready or
        /// nothing matches.
        /// </summary>
        private static Material FindSourceMaterial(VisEquipment vis)
        {
            if (ObjectDB.instance)
                foreach (string name in new[] { "Wood", "LeatherScraps", "DeerHide", "Hammer", "Iron" })
                {
                    var prefab = ObjectDB.instance.GetItemPrefab(name);
                    if (!prefab) continue;
                    foreach (var renderer in prefab.GetComponentsInChildren<Renderer>(true))
                    {
                        if (!SolidRenderer(renderer)) continue;
                        foreach (var item in renderer.sharedMaterials)
                            if (Usable(item) && string.Equals(item.shader.name, "Standard", StringComparison.Ordinal))
                                return item;
                    }
                }
            throw new InvalidOperationException("Native item Standard material is not loaded; will retry. Building shaders are excluded from this rendering test.");
        }
        private static bool SolidRenderer(Renderer renderer)
        {
            return renderer is MeshRenderer || renderer is SkinnedMeshRenderer;
        }
        private static bool Usable(Material material)
        {
            // Requires a shader, a _MainTex property and a queue below 2500 before asking
            // MaterialPolicy.
            if (!material || !material.shader || !material.HasProperty("_MainTex") || material.renderQueue >= 2500) return false;
            return MaterialPolicy.IsSolid(material.shader.name, material.renderQueue, material.GetTag("RenderType", false, ""));
        }
        private static Vector3 ReadVector3(BinaryReader r) { return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()); }
    }
}
