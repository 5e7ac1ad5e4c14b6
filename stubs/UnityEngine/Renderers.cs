// Stand-in for UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer and MeshFilter: renderer settings and mesh/material references held as data.
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public bool forceRenderingOff { get; set; }
        public ReflectionProbeUsage reflectionProbeUsage { get; set; } = ReflectionProbeUsage.BlendProbes;

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0) m_Materials = new[] { value };
                else m_Materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set => m_Materials = value != null ? (Material[])value.Clone() : new Material[0];
        }

        public Bounds bounds
        {
            get
            {
                Mesh mesh = LocalMesh();
                Transform frame = Frame();
                Bounds local = mesh ? mesh.bounds : new Bounds();
                Matrix4x4 m = frame.localToWorldMatrix;
                Vector3 c = local.center, e = local.extents;
                Bounds world = new Bounds(m.MultiplyPoint3x4(c), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                    world.Encapsulate(m.MultiplyPoint3x4(corner));
                }
                return world;
            }
        }

        internal virtual Mesh LocalMesh() => null;
        internal virtual Transform Frame() => transform;
    }

    public class MeshRenderer : Renderer
    {
        internal override Mesh LocalMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter ? filter.sharedMesh : null;
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private Transform[] m_Bones = new Transform[0];

        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }

        public Transform[] bones
        {
            get => (Transform[])m_Bones.Clone();
            set => m_Bones = value != null ? (Transform[])value.Clone() : new Transform[0];
        }

        internal override Mesh LocalMesh() => sharedMesh;
        internal override Transform Frame() => rootBone ? rootBone : transform;

        public void BakeMesh(Mesh mesh)
        {
            Mesh source = sharedMesh;
            mesh.Clear();
            if (!source) return;
            Vector3[] vertices = source.vertices;
            Vector3[] normals = source.normals;
            BoneWeight[] weights = source.boneWeights;
            Matrix4x4[] bindposes = source.bindposes;
            Matrix4x4 toLocal = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            Matrix4x4[] skin = new Matrix4x4[m_Bones.Length];
            for (int b = 0; b < skin.Length; b++)
            {
                skin[b] = m_Bones[b] && b < bindposes.Length ? toLocal * m_Bones[b].localToWorldMatrix * bindposes[b] : toLocal * transform.localToWorldMatrix;
            }
            bool skinned = weights.Length == vertices.Length && skin.Length > 0;
            for (int i = 0; i < vertices.Length; i++)
            {
                Matrix4x4 m = skinned ? Blend(skin, weights[i]) : toLocal * transform.localToWorldMatrix;
                vertices[i] = m.MultiplyPoint3x4(vertices[i]);
                if (normals.Length == vertices.Length) normals[i] = m.MultiplyVector(normals[i]).normalized;
            }
            mesh.vertices = vertices;
            mesh.normals = normals;
            mesh.uv = source.uv;
            mesh.uv2 = source.uv2;
            mesh.colors = source.colors;
            mesh.tangents = source.tangents;
            mesh.subMeshCount = source.subMeshCount;
            for (int s = 0; s < source.subMeshCount; s++) mesh.SetTriangles(source.GetTriangles(s), s);
            mesh.RecalculateBounds();
        }

        private static Matrix4x4 Blend(Matrix4x4[] skin, BoneWeight w)
        {
            Matrix4x4 m = new Matrix4x4();
            Add(ref m, skin, w.boneIndex0, w.weight0);
            Add(ref m, skin, w.boneIndex1, w.weight1);
            Add(ref m, skin, w.boneIndex2, w.weight2);
            Add(ref m, skin, w.boneIndex3, w.weight3);
            return m;
        }

        private static void Add(ref Matrix4x4 m, Matrix4x4[] skin, int index, float weight)
        {
            if (weight == 0f || index < 0 || index >= skin.Length) return;
            for (int i = 0; i < 16; i++) m[i] += skin[index][i] * weight;
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }
}
