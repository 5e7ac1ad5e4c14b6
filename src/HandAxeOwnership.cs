/*
 * Splits an item's wielded model into a right-hand part and a left-hand part and attaches them
 * under the two roots of a PairedVisual. HandAxeOwnership holds the pure rules: side 0 means
 * right, side 1 means left, and -1 means no side. Create spawns the item's hand visual through
 * VisEquipment's AttachItem and passes it to Build, which cuts each mesh by owner and copies
 * effect objects. The spawned visual is destroyed on every path. A failure disposes the partial
 * PairedVisual, and Create turns it into a reason string and a null result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
namespace OctoPack
{
    internal static class HandAxeOwnership
    {
        internal static int Bone(string name)
        {
            // The name is lowercased and underscores, spaces and hyphens are removed. "Hand_L"
            // becomes "handl" and gives 1, "RightHand" gives 0, and "Hand" gives -1. Left matches
            // are checked first.
            string n = (name ?? "").ToLowerInvariant().Replace("_", "").Replace(" ", "").Replace("-", "");
            return n.Contains("lefthand") || n.Contains("handleft") || n == "handl" || n == "left" ? 1
                : n.Contains("righthand") || n.Contains("handright") || n == "handr" || n == "right" ? 0 : -1;
        }
        internal static int Vertex(float right, float left)
        {
            // Returns -1 when the total weight is under 0.5 or both sides are within 0.01. For
            // example, (0.7, 0.2) gives 0, (0.3, 0.1) gives -1, and (0.5, 0.505) gives -1.
            return right + left < .5f || Math.Abs(right - left) < .01f ? -1 : right > left ? 0 : 1;
        }
        /// <summary>
        /// Gives a side only when all three corners share the same side, 0 or 1. Otherwise it gives
        /// -1, including for three 2s, which Build handles on its own.
        /// </summary>
        internal static int Triangle(int a, int b, int c) { return a != 0 && a != 1 || a != b || a != c ? -1 : a; }
    }
    internal static class HandAxeVisual
    {
        private static readonly MethodInfo attach = AccessTools.Method(typeof(VisEquipment), "AttachItem");
        internal static PairedVisual Create(VisEquipment vis, Transform back, int hash, bool rightBack, out string reason)
        {
            reason = "";
            GameObject held = null;
            PairedVisual visual = null;
            try
            {
                string side = rightBack ? "Right" : "Left";
                // Quality comes from the right or left back-item field. Variant is 0 for the right
                // side.
                int quality = Read(vis, "m_current" + side + "BackItemQuality");
                int variant = rightBack ? 0 : Read(vis, "m_currentLeftBackItemVariant");
                held = attach.Invoke(vis, new object[] { hash, variant, vis.m_rightHand, true, false, quality }) as GameObject;
                if (!held) throw new InvalidOperationException("Native hand visual is unavailable");
                visual = Build(back, held.transform, vis.m_rightHand, vis.m_leftHand, vis.m_bodyModel.bones);
                return visual;
            }
            catch (Exception e) { visual?.Dispose(); reason = "Hand model: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.Message : e.Message); return null; }
            finally { if (held) { held.SetActive(false); UnityEngine.Object.Destroy(held); } }
        }
        private static int Read(VisEquipment vis, string name)
        {
            FieldInfo field = AccessTools.Field(typeof(VisEquipment), name);
            // A missing field reads as 0.
            return field == null ? 0 : (int)field.GetValue(vis);
        }
        internal static PairedVisual Build(Transform back, Transform held, Transform rightHand, Transform leftHand, Transform[] bodyBones)
        {
            PairedVisual visual = new PairedVisual();
            visual.CreateRoots(back);
            Transform[] roots = { visual.Right, visual.Left };
            Transform[] hands = { rightHand, leftHand };
            int[] copied = new int[2];
            try
            {
                foreach (Renderer renderer in held.GetComponentsInChildren<Renderer>(true))
                {
                    // Only mesh renderers are cut. Other renderers are handled by CopyEffects.
                    if (!(renderer is MeshRenderer) && !(renderer is SkinnedMeshRenderer)) continue;
                    SkinnedMeshRenderer skinned = renderer as SkinnedMeshRenderer;
                    using (PairMeshSnapshot snapshot = PairMeshSnapshot.Read(renderer))
                    {
                    if (snapshot == null) continue;
                    Mesh mesh = snapshot.Mesh;
                    Vector3[] vertices = mesh.vertices;
                    // Owner codes: 0 is right, 1 is left, -1 is unclear, and 2 is shared by both
                    // hands. Shared is used only for rigid meshes with no hand ancestor.
                    int[] owner = new int[vertices.Length];
                    if (skinned)
                    {
                        using (PairMeshSnapshot source = PairMeshSnapshot.ReadMesh(skinned.sharedMesh))
                        {
                        BoneWeight[] weights = source.Mesh.boneWeights;
                        // Bone indices are looked up in the body's bones when those are given and
                        // not empty, otherwise in the renderer's own bones.
                        Transform[] bones = bodyBones != null && bodyBones.Length != 0 ? bodyBones : skinned.bones;
                        if (weights.Length != vertices.Length)
                            throw new InvalidOperationException("Hand mesh has no usable skin ownership: " + renderer.name);
                        for (int vertex = 0; vertex < owner.Length; vertex++)
                        {
                            float[] weight = new float[2];
                            // Only positive weights on in-range bones count. Each bone's side
                            // comes from its own name or the nearest ancestor name that names a
                            // hand.
                            void Add(int bone, float value) { if (value > 0f && bone >= 0 && bone < bones.Length) { int side = Side(bones[bone], null); if (side >= 0) weight[side] += value; } }
                            BoneWeight w = weights[vertex];
                            Add(w.boneIndex0, w.weight0); Add(w.boneIndex1, w.weight1);
                            Add(w.boneIndex2, w.weight2); Add(w.boneIndex3, w.weight3);
                            owner[vertex] = HandAxeOwnership.Vertex(weight[0], weight[1]);
                        }
                        }
                    }
                    else
                    {
                        // A rigid mesh belongs entirely to the first hand named among its
                        // ancestors below held, or to both hands (code 2) if none is named.
                        int side = Side(renderer.transform, held);
                        for (int vertex = 0; vertex < owner.Length; vertex++) owner[vertex] = side >= 0 ? side : 2;
                    }
                    List<int>[][] tris = { new List<int>[mesh.subMeshCount], new List<int>[mesh.subMeshCount] };
                    for (int s = 0; s < mesh.subMeshCount; s++)
                    {
                        tris[0][s] = new List<int>(); tris[1][s] = new List<int>();
                        int[] index = mesh.GetTriangles(s);
                        for (int t = 0; t < index.Length; t += 3)
                        {
                            int a = owner[index[t]], b = owner[index[t + 1]], c = owner[index[t + 2]], side = HandAxeOwnership.Triangle(a, b, c);
                            // A triangle with all three corners shared is copied into both sides.
                            if (a == 2 && b == 2 && c == 2) { tris[0][s].AddRange(new[] { index[t], index[t + 1], index[t + 2] }); tris[1][s].AddRange(new[] { index[t], index[t + 1], index[t + 2] }); continue; }
                            // A triangle whose corners disagree, or has any unclear corner, stops
                            // the build instead of being split.
                            if (side < 0) throw new InvalidOperationException("Ambiguous hand ownership in " + renderer.name + "; refusing to cut weapon geometry");
                            tris[side][s].AddRange(new[] { index[t], index[t + 1], index[t + 2] });
                        }
                    }
                    for (int side = 0; side < 2; side++)
                    {
                        int amount = 0;
                        foreach (List<int> indices in tris[side]) amount += indices.Count;
                        if (amount == 0) continue;
                        // Maps the renderer's local space into the local space of the part's hand.
                        // For a skinned mesh that is the part's own hand; for a rigid mesh it is
                        // always the right hand.
                        Matrix4x4 relative = (skinned ? hands[side] : rightHand).worldToLocalMatrix * renderer.transform.localToWorldMatrix;
                        Mesh copy = Copy(mesh, tris[side], relative);
                        visual.Own(copy);
                        // Each side gets its own object under its root, copying the source
                        // renderer's materials, shadow settings and enabled state.
                        GameObject part = new GameObject(renderer.name) { layer = renderer.gameObject.layer };
                        part.transform.SetParent(roots[side], false);
                        MeshFilter filter = part.AddComponent<MeshFilter>(); filter.sharedMesh = copy;
                        MeshRenderer render = part.AddComponent<MeshRenderer>();
                        render.sharedMaterials = renderer.sharedMaterials;
                        render.shadowCastingMode = renderer.shadowCastingMode;
                        render.receiveShadows = renderer.receiveShadows;
                        render.enabled = renderer.enabled;
                        copied[side] += amount;
                    }
                    }
                }
                if (copied[0] == 0 || copied[1] == 0)
                    throw new InvalidOperationException("Wielded model does not provide two complete hand visuals");
                CopyEffects(held, roots, hands, rightHand);
                // The source is hidden only after both sides and the effects are built.
                visual.HideSource(back);
                return visual;
            }
            catch { visual.Dispose(); throw; }
        }
        private static int Side(Transform transform, Transform stop)
        {
            // Walks up the parents from the transform, stopping before stop, or at the root when
            // stop is null. The first name that names a hand decides the side.
            for (Transform walk = transform; walk && walk != stop; walk = walk.parent) { int side = HandAxeOwnership.Bone(walk.name); if (side >= 0) return side; }
            return -1;
        }
        private static Mesh Copy(Mesh original, List<int>[] tris, Matrix4x4 relative)
        {
            Dictionary<int, int> index = new Dictionary<int, int>(); List<int> keep = new List<int>();
            List<int>[] renumbered = new List<int>[tris.Length];
            // Vertices are kept in first-seen order and renumbered. For example, index list
            // [5,2,5,9] keeps [5,2,9] and becomes [0,1,0,2].
            for (int s = 0; s < tris.Length; s++) { renumbered[s] = new List<int>(); foreach (int old in tris[s]) { if (!index.TryGetValue(old, out int value)) { value = keep.Count; index[old] = value; keep.Add(old); } renumbered[s].Add(value); } }
            Vector3[] source = original.vertices, normals = original.normals; Vector4[] tangents = original.tangents;
            Vector2[] uv = original.uv, uv2 = original.uv2; Color[] colors = original.colors;
            // Normals, tangents, UVs and colors are copied only when their arrays are as long as
            // the vertex array.
            Vector3[] vertices = new Vector3[keep.Count], nextNormals = normals.Length == source.Length ? new Vector3[keep.Count] : null;
            Vector4[] nextTangents = tangents.Length == source.Length ? new Vector4[keep.Count] : null;
            // Normals use the inverse-transpose so they stay perpendicular to the surface under
            // non-uniform scale.
            Matrix4x4 normal = relative.inverse.transpose;
            for (int i = 0; i < keep.Count; i++)
            {
                int old = keep[i]; vertices[i] = relative.MultiplyPoint3x4(source[old]);
                if (nextNormals != null) nextNormals[i] = normal.MultiplyVector(normals[old]).normalized;
                // The tangent's w value, which holds its handedness, is kept unchanged.
                if (nextTangents != null) { Vector4 tangent = tangents[old]; Vector3 next = relative.MultiplyVector(new Vector3(tangent.x, tangent.y, tangent.z)).normalized; nextTangents[i] = new Vector4(next.x, next.y, next.z, tangent.w); }
            }
            // The index format is copied so the original's 32-bit indices still fit.
            Mesh mesh = new Mesh { name = "OctoPack_WholeHandAxe", indexFormat = original.indexFormat };
            try
            {
                mesh.vertices = vertices; if (nextNormals != null) mesh.normals = nextNormals; if (nextTangents != null) mesh.tangents = nextTangents;
                if (uv.Length == source.Length) mesh.uv = Select(uv, keep);
                if (uv2.Length == source.Length) mesh.uv2 = Select(uv2, keep);
                if (colors.Length == source.Length) mesh.colors = Select(colors, keep);
                mesh.subMeshCount = tris.Length;
                for (int s = 0; s < tris.Length; s++) mesh.SetTriangles(renumbered[s], s);
                mesh.RecalculateBounds(); return mesh;
            }
            catch { UnityEngine.Object.Destroy(mesh); throw; }
        }
        /// <summary>
        /// Returns the elements of data in the order given by the kept vertex indices.
        /// </summary>
        private static T[] Select<T>(T[] data, List<int> order) { T[] next = new T[order.Count]; for (int i = 0; i < order.Count; i++) next[i] = data[order[i]]; return next; }
        private static void CopyEffects(Transform held, Transform[] roots, Transform[] hands, Transform rigidFrame)
        {
            HashSet<Transform> effects = new HashSet<Transform>();
            foreach (Renderer renderer in held.GetComponentsInChildren<Renderer>(true))
                if (!(renderer is MeshRenderer) && !(renderer is SkinnedMeshRenderer)) effects.Add(renderer.transform);
            foreach (Transform item in effects)
            {
                bool nested = false;
                // An effect under another effect is skipped, because copying the outer one already
                // brings it along.
                for (Transform ancestor = item.parent; ancestor && ancestor != held; ancestor = ancestor.parent)
                    if (effects.Contains(ancestor)) { nested = true; break; }
                if (nested) continue;
                int side = Side(item, held);
                for (int i = 0; i < 2; i++)
                {
                    // An effect under a named hand goes only to that hand's root. One with no side
                    // is copied to both roots and placed relative to rigidFrame.
                    if (side >= 0 && side != i) continue;
                    GameObject copy = UnityEngine.Object.Instantiate(item.gameObject);
                    copy.transform.SetParent(roots[i], false);
                    Matrix4x4 relative = (side >= 0 ? hands[i] : rigidFrame).worldToLocalMatrix * item.localToWorldMatrix;
                    // The relative matrix is split into local position, rotation and scale.
                    copy.transform.localPosition = relative.GetColumn(3);
                    copy.transform.localRotation = relative.rotation;
                    copy.transform.localScale = relative.lossyScale;
                }
            }
        }
    }
}
