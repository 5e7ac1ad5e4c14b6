/*
 * Provides a mesh whose vertices and triangles can be read on the CPU, plus a rule for keeping a
 * panel on screen. Read bakes a skinned renderer's current pose into a new mesh; for a mesh filter
 * it defers to ReadMesh. ReadMesh returns a readable mesh as is, or rebuilds a non-readable one
 * from its GPU vertex and index buffers. Only meshes the snapshot created are marked owned, and
 * Dispose destroys just those.
 */
using System;
using UnityEngine;

namespace OctoPack
{
    /// <summary>Pairing reads exact current vertex buffers, which fails on a
    /// non-readable mesh. For that case only, the GPU buffers are copied into
    /// an isolated alias; source renderers and scene assets remain untouched
    /// and the alias is destroyed with the snapshot.</summary>
    internal sealed class PairMeshSnapshot : IDisposable
    {
        internal Mesh Mesh;
        /// <summary>
        /// True only for meshes this class created; a borrowed source mesh is never destroyed.
        /// </summary>
        private bool owned;

        internal static PairMeshSnapshot Read(Renderer renderer)
        {
            var snapshot = new PairMeshSnapshot();
            try
            {
                var skinned = renderer as SkinnedMeshRenderer;
                if (skinned)
                {
                    // A missing mesh returns null instead of throwing, so callers can skip that
                    // renderer.
                    if (!skinned.sharedMesh) return null;
                    snapshot.Mesh = new Mesh { name = "OctoPack_PairedBake" };
                    snapshot.owned = true; // only the bake alias, never the source
                    skinned.BakeMesh(snapshot.Mesh);
                    return snapshot;
                }
                var filter = renderer.GetComponent<MeshFilter>();
                var original = filter ? filter.sharedMesh : null;
                if (!original) return null;
                return ReadMesh(original);
            }
            catch { snapshot.Dispose(); throw; }
        }

        internal static PairMeshSnapshot ReadMesh(Mesh original)
        {
            var snapshot = new PairMeshSnapshot();
            try
            {
                // Readable meshes are returned directly and not owned, so Dispose leaves them
                // alone.
                if (original.isReadable) { snapshot.Mesh = original; return snapshot; }
                var copy = new Mesh { name = "OctoPack_PairedReadback" };
                snapshot.Mesh = copy; snapshot.owned = true;
                // The copy takes the same vertex count and attribute layout first, so each
                // stream's raw bytes drop in with a matching stride.
                copy.SetVertexBufferParams(original.vertexCount, original.GetVertexAttributes());
                for (int stream = 0; stream < original.vertexBufferCount; stream++)
                {
                    using (var buffer = original.GetVertexBuffer(stream))
                    {
                        // checked turns an overflowing byte count into an OverflowException
                        // instead of a wrong array size.
                        var data = new byte[checked(buffer.count * buffer.stride)];
                        buffer.GetData(data);
                        copy.SetVertexBufferData(data, 0, 0, data.Length, stream,
                            UnityEngine.Rendering.MeshUpdateFlags.DontRecalculateBounds |
                            UnityEngine.Rendering.MeshUpdateFlags.DontValidateIndices);
                    }
                }
                using (var buffer = original.GetIndexBuffer())
                {
                    var data = new byte[checked(buffer.count * buffer.stride)];
                    buffer.GetData(data);
                    // The index count comes from bytes per index; for example, 600 bytes of 16-bit
                    // indices give 300 indices.
                    int width = original.indexFormat == UnityEngine.Rendering.IndexFormat.UInt32 ? 4 : 2;
                    copy.SetIndexBufferParams(data.Length / width, original.indexFormat);
                    copy.SetIndexBufferData(data, 0, 0, data.Length,
                        UnityEngine.Rendering.MeshUpdateFlags.DontRecalculateBounds |
                        UnityEngine.Rendering.MeshUpdateFlags.DontValidateIndices);
                }
                // Submeshes are set after the index buffer exists, since each descriptor refers to
                // a range within it.
                copy.subMeshCount = original.subMeshCount;
                for (int sub = 0; sub < copy.subMeshCount; sub++)
                    copy.SetSubMesh(sub, original.GetSubMesh(sub),
                        UnityEngine.Rendering.MeshUpdateFlags.DontRecalculateBounds |
                        UnityEngine.Rendering.MeshUpdateFlags.DontValidateIndices);
                copy.bindposes = original.bindposes;
                // Bounds are copied because every update above skips recalculating them.
                copy.bounds = original.bounds;
                return snapshot;
            }
            catch { snapshot.Dispose(); throw; }
        }

        public void Dispose()
        {
            if (owned && Mesh) UnityEngine.Object.Destroy(Mesh);
            Mesh = null; owned = false;
        }
    }

    /// <summary>Screen clamping keeps an already-visible edge in place;
    /// rects wider than the screen stay centered.</summary>
    static class PanelDragRules
    {
        /// <summary>
        /// Returns the shift to apply to a span from low to high. For screen 0..100, span -20..80
        /// gives 20, which moves it fully on screen. Span -10..130 is wider than the screen, so it
        /// gets -10, which centres it at 50.
        /// </summary>
        internal static float Correction(float low, float high, float screenLow, float screenHigh)
        {
            if (high - low > screenHigh - screenLow)
                return (screenLow + screenHigh - low - high) * .5f;
            return Math.Max(screenLow - low, Math.Min(0f, screenHigh - high));
        }
    }
}
