/*
 * Reads the embedded keepsake resource into a shared material and seven meshes. The stream must
 * pass a header check, then supply a raw palette image and seven vertex blocks. Any bytes left
 * after the seventh block make the load fail. The approved models are loaded separately from the
 * same source material once the stream is closed.
 */
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering;

namespace OctoPack
{
    internal sealed class KeepsakeAsset
    {
        internal readonly Mesh[] Meshes = new Mesh[7];
        internal Material Material;
        internal ApprovedKeepsakeAsset Approved;

        internal static KeepsakeAsset Load(Material source)
        {
            KeepsakeAsset asset = new();
            Stream stream = Assembly.GetExecutingAssembly()
                .GetManifestResourceStream("OctoPack.Keepsakes")
                ?? throw new FileNotFoundException("Missing keepsake model");
            using (stream)
            using (BinaryReader reader = new(stream))
            {
                // The first header integer must equal a fixed tag, the second must be 1 and the
                // third 7, matching the seven mesh blocks that follow.
                if (reader.ReadInt32() != 0x4f43544b || reader.ReadInt32() != 1 || reader.ReadInt32() != 7)
                    throw new InvalidDataException("Invalid keepsake data");
                // 4096 bytes is exactly a 32×32 RGBA32 image at 4 bytes per pixel, which
                // LoadRawTextureData requires.
                byte[] data = reader.ReadBytes(4096);
                if (data.Length != 4096) throw new EndOfStreamException();
                Texture2D palette = new(32, 32, TextureFormat.RGBA32, false)
                { name = "OctoPack_KeepsakePalette", filterMode = FilterMode.Point, wrapMode = TextureWrapMode.Clamp };
                palette.LoadRawTextureData(data);
                // Uploads without mipmaps and marks the texture no longer readable, dropping its
                // CPU-side copy.
                palette.Apply(false, true);
                asset.Material = new Material(source) { name = "OctoPack_Keepsakes" };
                asset.Material.SetTexture("_MainTex", palette);
                SurfaceDetail.Bind(asset.Material, "Metal", false, true);
                for (int index = 0; index < 7; index++)
                {
                    int count = reader.ReadInt32();
                    // The count must be a whole number of triangles between 1 and 6000.
                    if (count < 3 || count > 18000 || count % 3 != 0)
                        throw new InvalidDataException("Invalid keepsake vertex count");
                    Vector3[] vertices = new Vector3[count], normals = new Vector3[count];
                    Vector2[] uv = new Vector2[count];
                    Color32[] colours = new Color32[count];
                    int[] indices = new int[count];
                    // Each vertex takes eight floats (position, normal, uv), 32 bytes in all.
                    // Vertices are not shared, so triangle indices simply count 0 to count-1 and
                    // colours are plain white; 36 vertices make 12 triangles from 1152 bytes.
                    for (int i = 0; i < count; i++)
                    {
                        vertices[i] = new(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        normals[i] = new(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
                        uv[i] = new(reader.ReadSingle(), reader.ReadSingle());
                        colours[i] = new(255, 255, 255, 255);
                        indices[i] = i;
                    }
                    Mesh m = new() { name = "OctoPack_Keepsake_" + BossProgress.Prefabs[index] };
                    m.vertices = vertices; m.normals = normals; m.uv = uv;
                    m.colors32 = colours; m.triangles = indices;
                    m.RecalculateTangents(); m.RecalculateBounds();
                    asset.Meshes[index] = m;
                }
                // A length mismatch rejects the resource even when all seven meshes parsed.
                if (stream.Position != stream.Length)
                    throw new InvalidDataException("Unexpected keepsake data");
            }
            asset.Approved = ApprovedKeepsakeAsset.Load(source);
            return asset;
        }
    }
}
