/*
 * Chooses the renderers of an item that carry mesh data, preferring opaque ones. Solid accepts a
 * renderer when any of its materials has a render queue of at most 2450 and no particle, glow or
 * transparent marker in its shader name or RenderType tag. BodyRenderers returns that solid list,
 * or every usable renderer when none is solid.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
    /// <summary>Gear-agnostic shape extraction; owned by no render/armor system.</summary>
    internal static class EquipmentGeometry
    {
        /// <summary>True when a mesh renderer has an opaque, non-particle, non-glow material.</summary>
        internal static bool Solid(Renderer r)
        {
            if (!(r is MeshRenderer) && !(r is SkinnedMeshRenderer)) return false;
            foreach (var m in r.sharedMaterials)
                if (m && m.shader && m.renderQueue <= 2450 &&
                    m.shader.name.IndexOf("particle", System.StringComparison.OrdinalIgnoreCase) < 0 &&
                    m.shader.name.IndexOf("glow", System.StringComparison.OrdinalIgnoreCase) < 0 &&
                    m.GetTag("RenderType", false, "").IndexOf("transparent", System.StringComparison.OrdinalIgnoreCase) < 0)
                        return true;
            return false;
        }
        internal static List<Renderer> BodyRenderers(Transform item)
        {
            var solid = new List<Renderer>();
            var all = new List<Renderer>();
            foreach (var r in item.GetComponentsInChildren<Renderer>(true))
            {
                var sr = r as SkinnedMeshRenderer;
                var mf = r.GetComponent<MeshFilter>();
                // A skinned renderer needs a shared mesh, and a mesh renderer needs a MeshFilter
                // that has one; other renderer kinds are skipped.
                var usable = sr && sr.sharedMesh || (r is MeshRenderer && mf && mf.sharedMesh);
                if (!usable) continue;
                all.Add(r);
                if (Solid(r)) solid.Add(r);
            }
            // Empty when no renderer carries a mesh.
            return solid.Count > 0 ? solid : all;
        }
    }
}
