// Stand-in for UnityEngine.Mesh, BoneWeight and GraphicsBuffer: mesh data in arrays, with the buffer-style API read back through them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public struct BoneWeight
    {
        public float weight0, weight1, weight2, weight3;
        public int boneIndex0, boneIndex1, boneIndex2, boneIndex3;
    }

    /// <summary>
    /// Unlike Unity's GraphicsBuffer, this one has no GPU memory and no public constructor taking a
    /// target, count and stride; it only wraps a byte array that Mesh fills when GetVertexBuffer or
    /// GetIndexBuffer is called.
    /// </summary>
    public sealed class GraphicsBuffer : IDisposable
    {
        private readonly byte[] data;

        internal GraphicsBuffer(byte[] data, int count, int stride)
        {
            this.data = data;
            this.count = count;
            this.stride = stride;
        }

        public int count { get; }
        public int stride { get; }

        public void GetData(Array destination)
        {
            Buffer.BlockCopy(data, 0, destination, 0, Math.Min(data.Length, Buffer.ByteLength(destination)));
        }

        /// <summary>
        /// Does nothing in this stub, while Unity's Dispose releases the GPU buffer, which callers
        /// of GetVertexBuffer and GetIndexBuffer must do.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Color[] m_Colors = new Color[0];
        private Vector2[] m_UV = new Vector2[0];
        private Vector2[] m_UV2 = new Vector2[0];
        private BoneWeight[] m_BoneWeights = new BoneWeight[0];
        private Matrix4x4[] m_Bindposes = new Matrix4x4[0];
        private int[] m_Indices = new int[0];
        private List<SubMeshDescriptor> m_SubMeshes = new List<SubMeshDescriptor>();
        private VertexAttributeDescriptor[] m_Layout;

        public Bounds bounds { get; set; }
        public IndexFormat indexFormat { get; set; }
        /// <summary>
        /// Always true in this stub, whereas in Unity a mesh imported or uploaded without
        /// read/write access reports false and its CPU-side arrays can't be read.
        /// </summary>
        public bool isReadable => true;
        public int vertexCount => m_Vertices.Length;

        public Vector3[] vertices
        {
            get => Read(m_Vertices);
            set
            {
                m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
                m_Layout = null;
                RecalculateBounds();
            }
        }

        public Vector3[] normals { get => Read(m_Normals); set => m_Normals = Write(value, "normals"); }
        public Vector4[] tangents { get => Read(m_Tangents); set => m_Tangents = Write(value, "tangents"); }
        public Color[] colors { get => Read(m_Colors); set => m_Colors = Write(value, "colors"); }
        public Vector2[] uv { get => Read(m_UV); set => m_UV = Write(value, "uv"); }
        public Vector2[] uv2 { get => Read(m_UV2); set => m_UV2 = Write(value, "uv2"); }
        public BoneWeight[] boneWeights { get => Read(m_BoneWeights); set => m_BoneWeights = Write(value, "boneWeights"); }

        public Color32[] colors32
        {
            get => Array.ConvertAll(Read(m_Colors), c => (Color32)c);
            set => m_Colors = Write(value == null ? null : Array.ConvertAll(value, c => (Color)c), "colors32");
        }

        public Matrix4x4[] bindposes
        {
            get => (Matrix4x4[])m_Bindposes.Clone();
            set => m_Bindposes = value != null ? (Matrix4x4[])value.Clone() : new Matrix4x4[0];
        }

        private T[] Read<T>(T[] data) => data.Length == m_Vertices.Length ? (T[])data.Clone() : new T[0];

        private T[] Write<T>(T[] value, string what)
        {
            m_Layout = null;
            if (value == null || value.Length == 0) return new T[0];
            if (value.Length != m_Vertices.Length)
            {
                Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return new T[0];
            }
            return (T[])value.Clone();
        }

        public int subMeshCount
        {
            get => m_SubMeshes.Count;
            set
            {
                while (m_SubMeshes.Count > value) m_SubMeshes.RemoveAt(m_SubMeshes.Count - 1);
                while (m_SubMeshes.Count < value) m_SubMeshes.Add(new SubMeshDescriptor(m_Indices.Length, 0));
            }
        }

        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                for (int s = 0; s < m_SubMeshes.Count; s++) all.AddRange(GetTriangles(s));
                return all.ToArray();
            }
            set
            {
                m_SubMeshes.Clear();
                m_Indices = new int[0];
                subMeshCount = 1;
                SetTriangles(value, 0);
            }
        }

        public int[] GetTriangles(int submesh)
        {
            SubMeshDescriptor d = m_SubMeshes[submesh];
            int[] result = new int[d.indexCount];
            for (int i = 0; i < d.indexCount; i++) result[i] = m_Indices[d.indexStart + i] + d.baseVertex;
            return result;
        }

        public void SetTriangles(List<int> triangles, int submesh) => SetTriangles(triangles.ToArray(), submesh);
        public void SetTriangles(int[] triangles, int submesh)
        {
            triangles = triangles ?? new int[0];
            foreach (int i in triangles)
            {
                if (i < 0 || i >= m_Vertices.Length)
                {
                    Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + triangles.Length + ", VertexCount: " + m_Vertices.Length);
                    return;
                }
            }
            if (submesh >= m_SubMeshes.Count) subMeshCount = submesh + 1;
            List<int> indices = new List<int>();
            List<SubMeshDescriptor> subs = new List<SubMeshDescriptor>();
            for (int s = 0; s < m_SubMeshes.Count; s++)
            {
                int[] part = s == submesh ? triangles : GetTriangles(s);
                subs.Add(new SubMeshDescriptor(indices.Count, part.Length, m_SubMeshes[s].topology));
                indices.AddRange(part);
            }
            m_Indices = indices.ToArray();
            m_SubMeshes = subs;
            if (m_Indices.Length > 0 && Math.Max(0, Max(m_Indices)) > 65535) indexFormat = IndexFormat.UInt32;
            RecalculateBounds();
        }

        private static int Max(int[] values)
        {
            int m = int.MinValue;
            foreach (int v in values) m = Math.Max(m, v);
            return m;
        }

        public void Clear()
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            m_Colors = new Color[0];
            m_UV = new Vector2[0];
            m_UV2 = new Vector2[0];
            m_BoneWeights = new BoneWeight[0];
            m_Indices = new int[0];
            m_SubMeshes.Clear();
            m_Layout = null;
            bounds = default;
        }

        /// <summary>
        /// Empty in this stub; in Unity this hints that the mesh will be updated often so the
        /// engine can pick a buffer strategy, which has no effect on the data here.
        /// </summary>
        public void MarkDynamic()
        {
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                bounds = default;
                return;
            }
            Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
            foreach (Vector3 v in m_Vertices)
            {
                lo = Vector3.Min(lo, v);
                hi = Vector3.Max(hi, v);
            }
            Bounds b = new Bounds();
            b.SetMinMax(lo, hi);
            bounds = b;
        }

        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[m_Vertices.Length];
            int[] t = triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                Vector3 face = Vector3.Cross(m_Vertices[t[i + 1]] - m_Vertices[t[i]], m_Vertices[t[i + 2]] - m_Vertices[t[i]]);
                n[t[i]] += face;
                n[t[i + 1]] += face;
                n[t[i + 2]] += face;
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            m_Normals = n;
        }

        public void RecalculateTangents()
        {
            int count = m_Vertices.Length;
            Vector3[] tan = new Vector3[count];
            Vector3[] bit = new Vector3[count];
            int[] t = triangles;
            bool hasUV = m_UV.Length == count;
            for (int i = 0; hasUV && i + 2 < t.Length; i += 3)
            {
                int a = t[i], b = t[i + 1], c = t[i + 2];
                Vector3 e1 = m_Vertices[b] - m_Vertices[a], e2 = m_Vertices[c] - m_Vertices[a];
                Vector2 d1 = m_UV[b] - m_UV[a], d2 = m_UV[c] - m_UV[a];
                float det = d1.x * d2.y - d2.x * d1.y;
                float r = Mathf.Abs(det) < 1e-12f ? 0f : 1f / det;
                Vector3 sdir = (e1 * d2.y - e2 * d1.y) * r;
                Vector3 tdir = (e2 * d1.x - e1 * d2.x) * r;
                tan[a] += sdir; tan[b] += sdir; tan[c] += sdir;
                bit[a] += tdir; bit[b] += tdir; bit[c] += tdir;
            }
            Vector4[] result = new Vector4[count];
            for (int i = 0; i < count; i++)
            {
                Vector3 n = m_Normals.Length == count ? m_Normals[i] : Vector3.up;
                Vector3 tangent = (tan[i] - n * Vector3.Dot(n, tan[i])).normalized;
                if (tangent == Vector3.zero) tangent = Vector3.Cross(n, Mathf.Abs(n.x) < 0.9f ? Vector3.right : Vector3.up).normalized;
                float w = Vector3.Dot(Vector3.Cross(n, tangent), bit[i]) < 0f ? -1f : 1f;
                result[i] = new Vector4(tangent.x, tangent.y, tangent.z, w);
            }
            m_Tangents = result;
        }

        public VertexAttributeDescriptor[] GetVertexAttributes()
        {
            if (m_Layout != null) return (VertexAttributeDescriptor[])m_Layout.Clone();
            List<VertexAttributeDescriptor> list = new List<VertexAttributeDescriptor>();
            int n = m_Vertices.Length;
            bool skinned = m_BoneWeights.Length == n && n > 0;
            if (n > 0) list.Add(new VertexAttributeDescriptor(VertexAttribute.Position, VertexAttributeFormat.Float32, 3, 0));
            if (m_Normals.Length == n && n > 0) list.Add(new VertexAttributeDescriptor(VertexAttribute.Normal, VertexAttributeFormat.Float32, 3, 0));
            if (m_Tangents.Length == n && n > 0) list.Add(new VertexAttributeDescriptor(VertexAttribute.Tangent, VertexAttributeFormat.Float32, 4, 0));
            if (m_Colors.Length == n && n > 0) list.Add(new VertexAttributeDescriptor(VertexAttribute.Color, VertexAttributeFormat.UNorm8, 4, 0));
            if (m_UV.Length == n && n > 0) list.Add(new VertexAttributeDescriptor(VertexAttribute.TexCoord0, VertexAttributeFormat.Float32, 2, 0));
            if (m_UV2.Length == n && n > 0) list.Add(new VertexAttributeDescriptor(VertexAttribute.TexCoord1, VertexAttributeFormat.Float32, 2, 0));
            if (skinned)
            {
                list.Add(new VertexAttributeDescriptor(VertexAttribute.BlendWeight, VertexAttributeFormat.Float32, 4, 1));
                list.Add(new VertexAttributeDescriptor(VertexAttribute.BlendIndices, VertexAttributeFormat.UInt32, 4, 1));
            }
            return list.ToArray();
        }

        public int vertexBufferCount
        {
            get
            {
                int streams = 0;
                foreach (VertexAttributeDescriptor d in GetVertexAttributes()) streams = Math.Max(streams, d.stream + 1);
                return streams;
            }
        }

        public void SetVertexBufferParams(int vertexCount, params VertexAttributeDescriptor[] attributes)
        {
            m_Layout = (VertexAttributeDescriptor[])attributes.Clone();
            m_Vertices = new Vector3[vertexCount];
            m_Normals = Has(VertexAttribute.Normal) ? new Vector3[vertexCount] : new Vector3[0];
            m_Tangents = Has(VertexAttribute.Tangent) ? new Vector4[vertexCount] : new Vector4[0];
            m_Colors = Has(VertexAttribute.Color) ? new Color[vertexCount] : new Color[0];
            m_UV = Has(VertexAttribute.TexCoord0) ? new Vector2[vertexCount] : new Vector2[0];
            m_UV2 = Has(VertexAttribute.TexCoord1) ? new Vector2[vertexCount] : new Vector2[0];
            m_BoneWeights = Has(VertexAttribute.BlendWeight) || Has(VertexAttribute.BlendIndices) ? new BoneWeight[vertexCount] : new BoneWeight[0];
        }

        private bool Has(VertexAttribute a) => Array.Exists(m_Layout, d => d.attribute == a);

        private static int Size(VertexAttributeFormat f)
        {
            switch (f)
            {
                case VertexAttributeFormat.Float32:
                case VertexAttributeFormat.UInt32:
                case VertexAttributeFormat.SInt32: return 4;
                case VertexAttributeFormat.Float16:
                case VertexAttributeFormat.UNorm16:
                case VertexAttributeFormat.SNorm16:
                case VertexAttributeFormat.UInt16:
                case VertexAttributeFormat.SInt16: return 2;
                default: return 1;
            }
        }

        private int Stride(int stream)
        {
            int stride = 0;
            foreach (VertexAttributeDescriptor d in GetVertexAttributes()) if (d.stream == stream) stride += Size(d.format) * d.dimension;
            return stride;
        }

        public GraphicsBuffer GetVertexBuffer(int index)
        {
            int stride = Stride(index);
            byte[] data = new byte[stride * m_Vertices.Length];
            Walk(index, stride, (d, v, c, offset) => WriteComponent(data, offset, d.format, GetComponent(d.attribute, v, c)));
            return new GraphicsBuffer(data, m_Vertices.Length, stride);
        }

        public void SetVertexBufferData<T>(T[] data, int dataStart, int meshBufferStart, int count, int stream = 0, MeshUpdateFlags flags = MeshUpdateFlags.Default) where T : struct
        {
            byte[] bytes = MemoryMarshal.AsBytes(new ReadOnlySpan<T>(data, dataStart, count)).ToArray();
            int stride = Stride(stream);
            int offsetBytes = meshBufferStart * Marshal.SizeOf<T>();
            byte[] full = Whole(GetVertexBuffer(stream));
            Buffer.BlockCopy(bytes, 0, full, offsetBytes, Math.Min(bytes.Length, full.Length - offsetBytes));
            Walk(stream, stride, (d, v, c, offset) => SetComponent(d.attribute, v, c, ReadComponent(full, offset, d.format)));
            if ((flags & MeshUpdateFlags.DontRecalculateBounds) == 0) RecalculateBounds();
        }

        private static byte[] Whole(GraphicsBuffer buffer)
        {
            byte[] data = new byte[buffer.count * buffer.stride];
            buffer.GetData(data);
            return data;
        }

        private void Walk(int stream, int stride, Action<VertexAttributeDescriptor, int, int, int> visit)
        {
            VertexAttributeDescriptor[] layout = GetVertexAttributes();
            for (int v = 0; v < m_Vertices.Length; v++)
            {
                int offset = v * stride;
                foreach (VertexAttributeDescriptor d in layout)
                {
                    if (d.stream != stream) continue;
                    for (int c = 0; c < d.dimension; c++)
                    {
                        visit(d, v, c, offset);
                        offset += Size(d.format);
                    }
                }
            }
        }

        private float GetComponent(VertexAttribute a, int v, int c)
        {
            switch (a)
            {
                case VertexAttribute.Position: return m_Vertices[v][c];
                case VertexAttribute.Normal: return m_Normals[v][c];
                case VertexAttribute.Tangent: return V4(m_Tangents[v], c);
                case VertexAttribute.Color: return V4(m_Colors[v], c);
                case VertexAttribute.TexCoord0: return c < 2 ? V4(m_UV[v], c) : 0f;
                case VertexAttribute.TexCoord1: return c < 2 ? V4(m_UV2[v], c) : 0f;
                case VertexAttribute.BlendWeight:
                    BoneWeight w = m_BoneWeights[v];
                    return c == 0 ? w.weight0 : c == 1 ? w.weight1 : c == 2 ? w.weight2 : w.weight3;
                case VertexAttribute.BlendIndices:
                    BoneWeight i = m_BoneWeights[v];
                    return c == 0 ? i.boneIndex0 : c == 1 ? i.boneIndex1 : c == 2 ? i.boneIndex2 : i.boneIndex3;
                default: return 0f;
            }
        }

        private void SetComponent(VertexAttribute a, int v, int c, float value)
        {
            switch (a)
            {
                case VertexAttribute.Position: m_Vertices[v][c] = value; break;
                case VertexAttribute.Normal: m_Normals[v][c] = value; break;
                case VertexAttribute.Tangent: m_Tangents[v] = SetV4(m_Tangents[v], c, value); break;
                case VertexAttribute.Color: m_Colors[v] = SetV4(m_Colors[v], c, value); break;
                case VertexAttribute.TexCoord0: if (c == 0) m_UV[v].x = value; else if (c == 1) m_UV[v].y = value; break;
                case VertexAttribute.TexCoord1: if (c == 0) m_UV2[v].x = value; else if (c == 1) m_UV2[v].y = value; break;
                case VertexAttribute.BlendWeight:
                    if (c == 0) m_BoneWeights[v].weight0 = value; else if (c == 1) m_BoneWeights[v].weight1 = value;
                    else if (c == 2) m_BoneWeights[v].weight2 = value; else m_BoneWeights[v].weight3 = value;
                    break;
                case VertexAttribute.BlendIndices:
                    int i = (int)value;
                    if (c == 0) m_BoneWeights[v].boneIndex0 = i; else if (c == 1) m_BoneWeights[v].boneIndex1 = i;
                    else if (c == 2) m_BoneWeights[v].boneIndex2 = i; else m_BoneWeights[v].boneIndex3 = i;
                    break;
            }
        }

        private static float V4(Vector4 v, int c) => c == 0 ? v.x : c == 1 ? v.y : c == 2 ? v.z : v.w;

        private static Vector4 SetV4(Vector4 v, int c, float value)
        {
            if (c == 0) v.x = value; else if (c == 1) v.y = value; else if (c == 2) v.z = value; else v.w = value;
            return v;
        }

        private static float ReadComponent(byte[] d, int o, VertexAttributeFormat f)
        {
            switch (f)
            {
                case VertexAttributeFormat.Float32: return BitConverter.ToSingle(d, o);
                case VertexAttributeFormat.Float16: return (float)BitConverter.ToHalf(d, o);
                case VertexAttributeFormat.UNorm8: return d[o] / 255f;
                case VertexAttributeFormat.SNorm8: return Math.Max((sbyte)d[o] / 127f, -1f);
                case VertexAttributeFormat.UNorm16: return BitConverter.ToUInt16(d, o) / 65535f;
                case VertexAttributeFormat.SNorm16: return Math.Max(BitConverter.ToInt16(d, o) / 32767f, -1f);
                case VertexAttributeFormat.UInt8: return d[o];
                case VertexAttributeFormat.SInt8: return (sbyte)d[o];
                case VertexAttributeFormat.UInt16: return BitConverter.ToUInt16(d, o);
                case VertexAttributeFormat.SInt16: return BitConverter.ToInt16(d, o);
                case VertexAttributeFormat.UInt32: return BitConverter.ToUInt32(d, o);
                default: return BitConverter.ToInt32(d, o);
            }
        }

        private static void WriteComponent(byte[] d, int o, VertexAttributeFormat f, float v)
        {
            byte[] bytes;
            switch (f)
            {
                case VertexAttributeFormat.Float32: bytes = BitConverter.GetBytes(v); break;
                case VertexAttributeFormat.Float16: bytes = BitConverter.GetBytes((Half)v); break;
                case VertexAttributeFormat.UNorm8: bytes = new[] { (byte)Mathf.RoundToInt(Mathf.Clamp01(v) * 255f) }; break;
                case VertexAttributeFormat.SNorm8: bytes = new[] { (byte)(sbyte)Mathf.RoundToInt(Mathf.Clamp(v, -1f, 1f) * 127f) }; break;
                case VertexAttributeFormat.UNorm16: bytes = BitConverter.GetBytes((ushort)Mathf.RoundToInt(Mathf.Clamp01(v) * 65535f)); break;
                case VertexAttributeFormat.SNorm16: bytes = BitConverter.GetBytes((short)Mathf.RoundToInt(Mathf.Clamp(v, -1f, 1f) * 32767f)); break;
                case VertexAttributeFormat.UInt8: bytes = new[] { (byte)v }; break;
                case VertexAttributeFormat.SInt8: bytes = new[] { (byte)(sbyte)v }; break;
                case VertexAttributeFormat.UInt16: bytes = BitConverter.GetBytes((ushort)v); break;
                case VertexAttributeFormat.SInt16: bytes = BitConverter.GetBytes((short)v); break;
                case VertexAttributeFormat.UInt32: bytes = BitConverter.GetBytes((uint)v); break;
                default: bytes = BitConverter.GetBytes((int)v); break;
            }
            Buffer.BlockCopy(bytes, 0, d, o, bytes.Length);
        }

        public void SetIndexBufferParams(int indexCount, IndexFormat format)
        {
            indexFormat = format;
            m_Indices = new int[indexCount];
        }

        public void SetIndexBufferData<T>(T[] data, int dataStart, int meshBufferStart, int count, MeshUpdateFlags flags = MeshUpdateFlags.Default) where T : struct
        {
            byte[] bytes = MemoryMarshal.AsBytes(new ReadOnlySpan<T>(data, dataStart, count)).ToArray();
            int width = indexFormat == IndexFormat.UInt32 ? 4 : 2;
            int start = meshBufferStart * Marshal.SizeOf<T>() / width;
            for (int i = 0; i * width + width <= bytes.Length && start + i < m_Indices.Length; i++)
            {
                m_Indices[start + i] = width == 4 ? BitConverter.ToInt32(bytes, i * 4) : BitConverter.ToUInt16(bytes, i * 2);
            }
        }

        public GraphicsBuffer GetIndexBuffer()
        {
            int width = indexFormat == IndexFormat.UInt32 ? 4 : 2;
            byte[] data = new byte[m_Indices.Length * width];
            for (int i = 0; i < m_Indices.Length; i++)
            {
                byte[] bytes = width == 4 ? BitConverter.GetBytes(m_Indices[i]) : BitConverter.GetBytes((ushort)m_Indices[i]);
                Buffer.BlockCopy(bytes, 0, data, i * width, width);
            }
            return new GraphicsBuffer(data, m_Indices.Length, width);
        }

        public SubMeshDescriptor GetSubMesh(int index) => m_SubMeshes[index];

        /// <summary>
        /// The flags argument is ignored here, while Unity uses it when applying the descriptor,
        /// for example to skip bounds recalculation or index validation.
        /// </summary>
        public void SetSubMesh(int index, SubMeshDescriptor desc, MeshUpdateFlags flags = MeshUpdateFlags.Default)
        {
            if (index >= m_SubMeshes.Count) subMeshCount = index + 1;
            m_SubMeshes[index] = desc;
        }

        /// <summary>
        /// Whatever PrimitiveType is passed, this stub builds the same unit cube: 8 shared corners,
        /// 12 triangles, computed normals, and no UVs or tangents. Unity's built-in primitives have
        /// their own shapes, and its cube uses 24 vertices with UVs.
        /// </summary>
        internal static Mesh Primitive(PrimitiveType type)
        {
            Mesh mesh = new Mesh { name = type.ToString() };
            mesh.vertices = new[]
            {
                new Vector3(-.5f, -.5f, -.5f), new Vector3(.5f, -.5f, -.5f), new Vector3(.5f, .5f, -.5f), new Vector3(-.5f, .5f, -.5f),
                new Vector3(-.5f, -.5f, .5f), new Vector3(.5f, -.5f, .5f), new Vector3(.5f, .5f, .5f), new Vector3(-.5f, .5f, .5f)
            };
            mesh.triangles = new[] { 0, 2, 1, 0, 3, 2, 4, 5, 6, 4, 6, 7, 0, 1, 5, 0, 5, 4, 3, 7, 6, 3, 6, 2, 0, 4, 7, 0, 7, 3, 1, 2, 6, 1, 6, 5 };
            mesh.RecalculateNormals();
            return mesh;
        }
    }
}
