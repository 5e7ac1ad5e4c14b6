/*
 * Splits skinned meshes into rigid pieces and re-skins its own copy of one piece every tick.
 * RigidPackPart.Build groups each source mesh's triangles by the single bone that fully owns all
 * three corners, with mixed triangles going to group -1. For each group it stores the vertices
 * offset by that bone's BonePositions entry, along with normals and weights. PackSeam instantiates
 * one part's mesh and points a MeshFilter at the copy. Each Tick then blends positions, normals
 * and tangents through the current bone matrices and writes them back into that copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack;

/// <summary>A rigid approved piece; its metadata is created once from a working skinned bind pose.</summary>
internal sealed class RigidPackPart
{
    internal Mesh Mesh;
    internal int Bone;
    internal int Material;
    internal Vector3[] Positions;
    internal Vector3[] Normals;
    internal BoneWeight[] Weights;

    /// <summary>
    /// The list index of each mesh becomes the part's Material value, and one part is made per
    /// material per owning bone, so a mesh whose triangles all belong to bone 4 yields a single
    /// part with Bone 4. Each source mesh needs vertices, normals, uv and bone weights as long as
    /// its highest triangle index, since all are indexed by it.
    /// </summary>
    internal static List<RigidPackPart> Build(List<Mesh> meshes)
    {
        var parts = new List<RigidPackPart>();
        for (int material = 0; material < meshes.Count; material++)
        {
            var mesh = meshes[material];
            var vertices = mesh.vertices; var normals = mesh.normals; var uv = mesh.uv; var weights = mesh.boneWeights; var triangles = mesh.triangles;
            var grouped = new Dictionary<int, List<int>>();
            for (int i = 0; i < triangles.Length; i += 3)
            {
                // A triangle keeps a bone only if all three corners are fully owned by the same
                // bone; corners owned by bones 3, 3 and 5, or any blended corner, send it to group
                // -1.
                int bone = OwningBone(weights[triangles[i]]);
                if (bone != OwningBone(weights[triangles[i + 1]]) || bone != OwningBone(weights[triangles[i + 2]]))
                    bone = -1;
                if (!grouped.ContainsKey(bone)) grouped[bone] = new List<int>();
                grouped[bone].Add(triangles[i]); grouped[bone].Add(triangles[i + 1]); grouped[bone].Add(triangles[i + 2]);
            }
            foreach (var group in grouped)
            {
                // remap turns source vertex numbers into numbers local to this group, so a vertex
                // shared by several triangles of the group is copied once, while a vertex used by
                // two groups is copied into each.
                var remap = new Dictionary<int, int>();
                var localVertices = new List<Vector3>(); var localNormals = new List<Vector3>(); var localUv = new List<Vector2>();
                var localWeights = new List<BoneWeight>(); var localTriangles = new List<int>();
                foreach (int source in group.Value)
                {
                    if (!remap.TryGetValue(source, out int local))
                    {
                        local = localVertices.Count; remap[source] = local;
                        // Positions of owned groups are stored relative to the bone's
                        // BonePositions entry; group -1 keeps the mesh's own coordinates.
                        localVertices.Add(vertices[source] - (group.Key >= 0 ? BackpackAsset.BonePositions[group.Key] : Vector3.zero));
                        localNormals.Add(normals[source]); localUv.Add(uv[source]); localWeights.Add(weights[source]);
                    }
                    localTriangles.Add(local);
                }
                var part = new Mesh { name = mesh.name + "_Rigid_" + group.Key };
                part.vertices = localVertices.ToArray(); part.normals = localNormals.ToArray(); part.uv = localUv.ToArray();
                part.triangles = localTriangles.ToArray();
                var colors = new Color32[localVertices.Count];
                for (int i = 0; i < colors.Length; i++) colors[i] = new Color32(255, 255, 255, 255);
                part.colors32 = colors;
                // Tangents are computed from the local positions, normals and uv; PackSeam reads
                // them back as the rest tangents it re-skins.
                part.RecalculateTangents(); part.RecalculateBounds();
                parts.Add(new RigidPackPart { Mesh = part, Bone = group.Key, Material = material,
                    Positions = localVertices.ToArray(), Normals = localNormals.ToArray(), Weights = localWeights.ToArray() });
            }
        }
        return parts;
    }

    /// <summary>
    /// Ownership needs weight0 above 0.9999 and the other three under 0.0001: weights (1,0,0,0) on
    /// bone 7 give 7, while (0.8,0.2,0,0) give -1.
    /// </summary>
    static int OwningBone(BoneWeight w) => w.weight0 > .9999f && w.weight1 < .0001f && w.weight2 < .0001f &&
        w.weight3 < .0001f ? w.boneIndex0 : -1;
}

/// <summary>Updates a copy of the part's mesh each tick, so the source mesh is never touched.</summary>
internal sealed class PackSeam : IDisposable
{
    readonly RigidPackPart part;
    readonly Mesh mesh;
    readonly Transform root;
    readonly Transform[] bones;
    readonly Vector3[] vertices;
    readonly Vector3[] normals;
    /// <summary>
    /// One matrix per entry of bones, rebuilt each tick; the boneIndex values in the part's weights
    /// index this array.
    /// </summary>
    readonly Matrix4x4[] transforms;
    readonly Vector4[] originalTangents;
    readonly Vector4[] tangents;
    readonly Vector3[] tangentVectors;

    internal PackSeam(RigidPackPart part, Transform root, Transform[] bones, MeshFilter filter)
    {
        this.part = part; this.root = root; this.bones = bones;
        transforms = new Matrix4x4[bones.Length];
        // The instantiated copy is what gets rewritten, and MarkDynamic hints that it changes
        // often. Assigning it to the filter and running Tick once makes it posed before the first
        // frame.
        mesh = UnityEngine.Object.Instantiate(part.Mesh); mesh.MarkDynamic();
        vertices = new Vector3[part.Positions.Length]; normals = new Vector3[vertices.Length];
        originalTangents = part.Mesh.tangents;
        tangents = new Vector4[vertices.Length]; tangentVectors = new Vector3[vertices.Length];
        filter.sharedMesh = mesh;
        Tick();
    }

    internal void Tick()
    {
        // Each matrix shifts a stored position by minus bone i's BonePositions entry, applies bone
        // i's current world transform, then brings the result into root's local space, so the
        // output is expressed relative to root.
        for (int i = 0; i < bones.Length; i++)
            transforms[i] = root.worldToLocalMatrix * bones[i].localToWorldMatrix * Matrix4x4.Translate(-BackpackAsset.BonePositions[i]);
        for (int v = 0; v < vertices.Length; v++)
        {
            // Accumulators are cleared per vertex because Add only ever adds; up to four weighted
            // contributions are summed.
            var weight = part.Weights[v]; vertices[v] = Vector3.zero; normals[v] = Vector3.zero; tangentVectors[v] = Vector3.zero;
            Add(v, weight.boneIndex0, weight.weight0, transforms);
            Add(v, weight.boneIndex1, weight.weight1, transforms);
            Add(v, weight.boneIndex2, weight.weight2, transforms);
            Add(v, weight.boneIndex3, weight.weight3, transforms);
            normals[v].Normalize();
            // The blended tangent is made perpendicular to the blended normal by removing its
            // normal component, then normalized; w is copied from the rest tangent so the
            // bitangent keeps its handedness.
            var tangent = (tangentVectors[v] - normals[v] * Vector3.Dot(normals[v], tangentVectors[v])).normalized;
            tangents[v] = new Vector4(tangent.x, tangent.y, tangent.z, originalTangents[v].w);
        }
        // Bounds are recomputed because the moved vertices can leave the old box.
        mesh.vertices = vertices; mesh.normals = normals; mesh.tangents = tangents; mesh.RecalculateBounds();
    }

    void Add(int vertex, int bone, float weight, Matrix4x4[] matrices)
    {
        // Zero-weight slots return before their bone index is read, so unused slots contribute
        // nothing.
        if (weight <= 0) return;
        vertices[vertex] += matrices[bone].MultiplyPoint3x4(part.Positions[vertex]) * weight;
        normals[vertex] += matrices[bone].MultiplyVector(part.Normals[vertex]) * weight;
        var tangent = originalTangents[vertex];
        tangentVectors[vertex] += matrices[bone].MultiplyVector(new Vector3(tangent.x, tangent.y, tangent.z)) * weight;
    }

    /// <summary>
    /// Only the copy made in the constructor is destroyed; the part's source mesh is left alone.
    /// </summary>
    public void Dispose() { if (mesh) UnityEngine.Object.Destroy(mesh); }
}
