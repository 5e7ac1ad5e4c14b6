/*
 * Builds and animates a copy of the native CryptKey hanging from a leather loop on a backpack,
 * shown only while the feature is enabled and the owner counts as unlocked. Tick drives
 * everything: it hides the rig when off, rebuilds it when offset, angles or length settings
 * change, and retries failed builds every 3 seconds. Each frame the pivot's world position feeds
 * SwampKeyMotion, and the pendulum direction becomes the pivot rotation, optionally tilted out of
 * the pack and roll envelopes. Renderers it creates join the caller's shared list and leave it
 * again in Clear.
 */
namespace OctoPack;

using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class SwampKeychain : IDisposable
{
    private readonly Player owner;
    private readonly BackpackPlugin plugin;
    private readonly UnityEngine.Transform frame;
    private readonly UnityEngine.Transform parent;
    private readonly UnityEngine.Transform roll;
    /// <summary>
    /// Caller-owned list. This class adds its own renderers to it and removes exactly those,
    /// tracked in ownRenderers, in Clear.
    /// </summary>
    private readonly List<UnityEngine.Renderer> packRenderers;
    private readonly int layer;
    private UnityEngine.Transform? root;
    private UnityEngine.Transform? pivot;
    private UnityEngine.Mesh? strap;
    private bool disposed;
    /// <summary>
    /// Realtime at which the next Build may be attempted; 0 allows an immediate attempt.
    /// </summary>
    private float retry;
    /// <summary>
    /// Settings the current rig was built with, compared on each Tick to detect changes.
    /// </summary>
    private UnityEngine.Vector3 lastOffset;
    private UnityEngine.Vector3 lastAngles;
    private float lastLength;
    private readonly List<UnityEngine.Material> materials = new();
    private readonly List<UnityEngine.Renderer> ownRenderers = new();
    /// <summary>
    /// Key sample points relative to the pivot at rest. packDepth and rollDepth hold each point's
    /// envelope depth at rest under the same index.
    /// </summary>
    private readonly List<UnityEngine.Vector3> contact = new();
    private readonly List<float> packDepth = new();
    private readonly List<float> rollDepth = new();
    private readonly SwampKeyMotion motion = new();
    internal SwampKeychain(Player owner, BackpackPlugin plugin, UnityEngine.Transform frame, UnityEngine.Transform parent, UnityEngine.Transform roll, List<UnityEngine.Renderer> renderers, int layer)
    {
        this.owner = owner; this.plugin = plugin; this.frame = frame; this.parent = parent; this.roll = roll;
        packRenderers = renderers; this.layer = layer;
    }
    private UnityEngine.Transform Node(string name, UnityEngine.Transform parent)
    {
        var g = new GameObject(name) { layer = layer };
        g.transform.SetParent(parent, false);
        return g.transform;
    }
    internal void Tick(float dt)
    {
        if (disposed) return;
        // Hiding rather than destroying keeps the built rig for when the feature comes back. The
        // motion reset drops history so the pendulum restarts from rest.
        if (!plugin.SwampKeyEnabled.Value || !SwampKeyUnlock.Unlocked(owner))
        {
            if (root) root!.gameObject.SetActive(false);
            motion.Reset();
            return;
        }
        // Offset, angles and length are baked into the rig at build time, so any change to them
        // forces an immediate rebuild.
        if (root && (lastOffset != plugin.SwampKeyOffset.Value || lastAngles != plugin.SwampKeyAngles.Value || lastLength != plugin.SwampKeyLength.Value)) { Clear(); retry = 0f; }
        if (!root)
        {
            // A build that finds no prefab returns without throwing and without a root, so it also
            // waits out the 3-second retry.
            if (Time.realtimeSinceStartup < retry) return;
            retry = Time.realtimeSinceStartup + 3f;
            try { Build(); }
            catch (Exception e) { Clear(); plugin.Report(e); }
            if (!root) return;
        }
        // The reset on reactivation makes the next Step only record a fresh position.
        if (!root!.gameObject.activeSelf) { root.gameObject.SetActive(true); motion.Reset(); }
        if (dt <= 0f) return;
        // When the setting is zero or less, pendulum length falls back to 55% of the key length,
        // e.g. length 0.2 gives 0.11.
        motion.Step(pivot!.position.x, pivot.position.y, pivot.position.z, dt, plugin.SwampKeyPendulumLength.Value > 0 ? plugin.SwampKeyPendulumLength.Value : lastLength * 0.55f,
            plugin.SwampKeySway.Value, plugin.SwampKeyMass.Value, plugin.SwampKeyDrag.Value, plugin.SwampKeyResponse.Value, plugin.SwampKeyGravity.Value, plugin.SwampKeySwingLimit.Value);
        // Only the frame's yaw is used. When its forward is nearly vertical the projection
        // collapses, and world forward is used instead.
        var axis = Vector3.ProjectOnPlane(frame!.forward, Vector3.up); if (axis.sqrMagnitude < 0.001f) axis = Vector3.forward;
        var mount = Quaternion.LookRotation(axis.normalized, Vector3.up);
        var pendulum = motion.Pendulum;
        // The pendulum vector is the hang direction. Rotating down onto it, applied after the yaw,
        // means a pendulum pointing straight down leaves just the mount rotation.
        var rotation = Quaternion.FromToRotation(Vector3.down, new Vector3((float)pendulum.X, (float)pendulum.Y, (float)pendulum.Z)) * mount;
        if (plugin.PreventPackClipping.Value && plugin.CharmContacts.Value)
        {
            var depth = Penetration(rotation); var resolved = rotation;
            // The search tilts about the horizontal side axis from 2° to 70° in 2° steps, 35
            // candidates in the positive direction only. It keeps the shallowest candidate and
            // stops once within 0.001.
            if (depth > 0.001f)
            {
                var sideAxis = Vector3.Cross(Vector3.up, axis.normalized).normalized;
                for (var angle = 2f; angle <= 70f; angle += 2f)
                {
                    var candidate = Quaternion.AngleAxis(angle, sideAxis) * rotation;
                    var candidateDepth = Penetration(candidate);
                    if (candidateDepth < depth) { depth = candidateDepth; resolved = candidate; }
                    if (depth <= 0.001f) break;
                }
                rotation = resolved;
                var resolvedDown = rotation * Vector3.down;
                // The resolved hang direction is reported to the pendulum as a contact.
                pendulum.Contact(resolvedDown.x, resolvedDown.y, resolvedDown.z);
            }
        }
        pivot.rotation = rotation;
    }
    /// <summary>
    /// Throws when the key has no usable mesh; Tick catches that, clears partial state and reports
    /// the error.
    /// </summary>
    private void Build()
    {
        var item = ObjectDB.instance ? ObjectDB.instance.GetItemPrefab("CryptKey") : null;
        if (!item && ZNetScene.instance) item = ZNetScene.instance.GetPrefab("CryptKey");
        if (!item) return;
        var source = EquipmentGeometry.BodyRenderers(item.transform);
        // Keeps only solid MeshRenderers, since the loop below copies each one's MeshFilter mesh.
        source.RemoveAll(r => r is not MeshRenderer || !EquipmentGeometry.Solid(r));
        if (source.Count == 0) throw new InvalidOperationException("Swamp Key has no solid native mesh; keychain will retry.");
        lastOffset = plugin.SwampKeyOffset.Value; lastAngles = plugin.SwampKeyAngles.Value; lastLength = plugin.SwampKeyLength.Value;
        // Root starts inactive so a half-built rig is never drawn; it is enabled at the end of
        // Build.
        root = Node("OctoPack_SwampKeychain", parent); root.gameObject.SetActive(false);
        root.localPosition = -BackpackAsset.BonePositions[1]; pivot = Node("SwampKey_GravityPivot", root);
        var visual = Node("CryptKey_VisualOnly", pivot);
        // Seeding the map with the prefab root mapped to visual stops CopyTransform's recursion
        // there, so the copied hierarchy mirrors the prefab under visual.
        var nodes = new Dictionary<UnityEngine.Transform, UnityEngine.Transform> { { item.transform, visual } };
        var bounds = new Bounds(); var first = true; var points = new List<Vector3>();
        foreach (var renderer in source)
        {
            var mesh = renderer.GetComponent<MeshFilter>().sharedMesh; if (!mesh) continue;
            var g = CopyTransform(renderer.transform, item.transform, visual, nodes).gameObject;
            g.AddComponent<MeshFilter>().sharedMesh = mesh;
            var target = g.AddComponent<MeshRenderer>(); var src = renderer.sharedMaterials; var mats = new UnityEngine.Material[src.Length];
            for (var m = 0; m < src.Length; m++) if (src[m])
            {
                // Each material is a tracked copy using the pack's first shader and render queue
                // 2000. Every emission keyword, colour, texture and intensity it has is switched
                // off.
                var mat = new UnityEngine.Material(src[m]); mat.name = "OctoPack_SwampKey_EmissionOff"; mat.shader = plugin.Asset.Materials[0].shader; mat.renderQueue = 2000; materials.Add(mat);
                mat.DisableKeyword("_EMISSION"); mat.DisableKeyword("_EMISSION_ON");
                foreach (var name in new[] { "_EmissionColor", "_EmissiveColor" }) if (mat.HasProperty(name)) mat.SetColor(name, Color.black);
                foreach (var name in new[] { "_EmissionMap", "_EmissiveTex" }) if (mat.HasProperty(name)) mat.SetTexture(name, null);
                foreach (var name in new[] { "_EmissionIntensity", "_EmissiveIntensity", "_GlowStrength" }) if (mat.HasProperty(name)) mat.SetFloat(name, 0f);
                mat.globalIlluminationFlags = MaterialGlobalIlluminationFlags.EmissiveIsBlack; mats[m] = mat;
            }
            target.sharedMaterials = mats; ownRenderers.Add(target); packRenderers.Add(target);
            // Maps mesh space into the prefab root's space, so bounds and points from all
            // renderers share one frame.
            var matrix = item.transform.worldToLocalMatrix * renderer.transform.localToWorldMatrix;
            var b = mesh.bounds;
            // The 8 corners come from the bits of c: bit 0 picks x, bit 1 picks y, bit 2 picks z.
            // For example, c = 5 gives (max.x, min.y, max.z).
            for (var c = 0; c < 8; c++)
            {
                var p = matrix.MultiplyPoint3x4(new Vector3((c & 1) == 0 ? b.min.x : b.max.x, (c & 2) == 0 ? b.min.y : b.max.y, (c & 4) == 0 ? b.min.z : b.max.z));
                if (first) { bounds = new Bounds(p, Vector3.zero); first = false; } else bounds.Encapsulate(p);
            }
            // Vertices are read only from readable meshes; otherwise only the bounds contribute.
            if (mesh.isReadable) foreach (var v in mesh.vertices) points.Add(matrix.MultiplyPoint3x4(v));
        }
        if (first) throw new InvalidOperationException("Swamp Key mesh is missing.");
        // Index of the largest extent, taken as the key's length. Ties fall to the later axis,
        // e.g. equal x and y with a smaller z gives 1.
        var majorAxis = bounds.size.x > bounds.size.y ? (bounds.size.x > bounds.size.z ? 0 : 2) : (bounds.size.y > bounds.size.z ? 1 : 2);
        var ringAxis = majorAxis == 0 ? Vector3.right : majorAxis == 1 ? Vector3.up : Vector3.forward;
        float negative = 0f, positive = 0f;
        // Finds the widest point spread around the length axis at each end, counting only points
        // more than 22% of the length from the centre.
        foreach (var point in points)
        {
            var local = point - bounds.center;
            var radial = Vector3.ProjectOnPlane(local, ringAxis).sqrMagnitude;
            if (local[majorAxis] < -bounds.size[majorAxis] * 0.22f) negative = Mathf.Max(negative, radial);
            if (local[majorAxis] > bounds.size[majorAxis] * 0.22f) positive = Mathf.Max(positive, radial);
        }
        // If the negative end is wider by more than 10%, the axis is flipped so it points at the
        // wider end, which the next line turns upward.
        if (negative > positive * 1.1f) ringAxis = -ringAxis;
        var tangentAlign = Quaternion.FromToRotation(ringAxis, Vector3.up);
        var minorAxis = bounds.size.x < bounds.size.y ? (bounds.size.x < bounds.size.z ? 0 : 2) : (bounds.size.y < bounds.size.z ? 1 : 2);
        var minor = tangentAlign * (minorAxis == 0 ? Vector3.right : minorAxis == 1 ? Vector3.up : Vector3.forward);
        minor = Vector3.ProjectOnPlane(minor, Vector3.up);
        // Turns about up so the thinnest extent faces back. This is skipped when that axis is
        // nearly vertical after alignment.
        if (minor.sqrMagnitude > 0.001f) tangentAlign = Quaternion.AngleAxis(Vector3.SignedAngle(minor, Vector3.back, Vector3.up), Vector3.up) * tangentAlign;
        tangentAlign = Quaternion.Euler(lastAngles) * tangentAlign;
        // A uniform scale sets the key length, e.g. length 0.2 over a 0.1 extent gives 2.
        var scale = lastLength / Mathf.Max(0.001f, bounds.size[majorAxis]); visual.localRotation = tangentAlign; visual.localScale = Vector3.one * scale;
        // The hang point lies 40% of the length from the centre toward the wider end, which is 10%
        // in from that end. Moving visual by its negated, rotated and scaled position puts the
        // hang point on the pivot.
        var hangPoint = bounds.center + ringAxis * (bounds.size[majorAxis] * 0.40f);
        visual.localPosition = -(tangentAlign * hangPoint) * scale;
        if (points.Count == 0)
            for (var c = 0; c < 8; c++) points.Add(new Vector3((c & 1) == 0 ? bounds.min.x : bounds.max.x, (c & 2) == 0 ? bounds.min.y : bounds.max.y, (c & 4) == 0 ? bounds.min.z : bounds.max.z));
        // Caps sampling at roughly 160 points. For example, 800 points give stride 5 and 160
        // samples, and under 320 points every point is used.
        var stride = Mathf.Max(1, points.Count / 160);
        // Sample only the downward lower arc.
        for (var i = 0; i < points.Count; i += stride)
        { var world = tangentAlign * (points[i] - hangPoint) * scale; if (world.y < -0.012f) contact.Add(world); }
        var x = 0.168f + lastOffset.x; var top = 0.478f + lastOffset.y; var bottom = 0.438f + lastOffset.y;
        var surface = KeepsakeRig.RearSurface(plugin.Asset.Meshes, x, top);
        var back = surface + 0.004f + lastOffset.z; var front = surface - 0.012f + lastOffset.z;
        // The pivot sits at the loop's bottom at front depth, where MakeLoop's ring reaches its
        // lowest point.
        pivot.localPosition = new Vector3(x, bottom, front); MakeLoop(x, top, bottom, back, front);
        // Rest depths are taken with the pivot unrotated in root space. Penetration subtracts
        // them, so only depth beyond the rest pose counts.
        foreach (var p in contact)
        {
            var world = pivot.localPosition + p;
            packDepth.Add(plugin.Asset.ContactEnvelope.Depth(world.x, world.y, world.z));
            rollDepth.Add(plugin.Asset.RollEnvelope.Depth(world.x, world.y, world.z));
        }
        motion.Reset(); root.gameObject.SetActive(true);
    }
    /// <summary>
    /// Copies the chain of parents above source on demand, each transform only once; cached entries
    /// end the recursion.
    /// </summary>
    private UnityEngine.Transform CopyTransform(UnityEngine.Transform source, UnityEngine.Transform sourceRoot, UnityEngine.Transform dest, Dictionary<UnityEngine.Transform, UnityEngine.Transform> nodes)
    {
        if (nodes.TryGetValue(source, out var existing)) return existing;
        var parent = CopyTransform(source.parent, sourceRoot, dest, nodes);
        var copied = Node(source.name, parent);
        copied.localPosition = source.localPosition; copied.localRotation = source.localRotation; copied.localScale = source.localScale;
        nodes[source] = copied;
        return copied;
    }
    /// <summary>
    /// Builds a closed tube of 32 rings, each with a rectangular section 0.008 wide and 0.001
    /// thick, around a loop in the y-z plane at x. It attaches the tube under root with the pack's
    /// strap material.
    /// </summary>
    private void MakeLoop(float x, float top, float bottom, float back, float front)
    {
        const int segs = 32; var verts = new Vector3[segs * 4]; var uvs = new Vector2[verts.Length]; var tris = new List<int>();
        float centerY = (top + bottom) * .5f, r = (top - bottom) * .5f, rz = (back - front) * .5f;
        for (int i = 0; i < segs; i++)
        {
            // At a = 0 the ring sits at the top at back depth, and at a = π at the bottom at front
            // depth. For example, top 0.478 and bottom 0.438 give radius 0.02.
            float a = i * Mathf.PI * 2 / segs; Vector3 c = new(x, centerY + r * Mathf.Cos(a), Mathf.Lerp(back, front, (1 - Mathf.Cos(a)) * .5f) + rz * Mathf.Sin(a));
            Vector3 normal = new Vector3(0, rz * (Mathf.Cos(a) - Mathf.Sin(a)), r * Mathf.Sin(a)).normalized;
            // Corners j = 0..3 run left-out, right-out, right-in, left-in. u is 0 on the left and
            // 1 on the right, and v runs 0 to 4 around the loop, so the texture repeats four
            // times.
            for (int j = 0; j < 4; j++) { verts[i * 4 + j] = c + Vector3.right * (j == 0 || j == 3 ? -.004f : .004f) + normal * (j < 2 ? .0005f : -.0005f); uvs[i * 4 + j] = new Vector2(j == 0 || j == 3 ? 0 : 1, i / (float)segs * 4); }
            // The modulo closes the tube by joining the last ring to the first.
            int next = (i + 1) % segs;
            for (int j = 0; j < 4; j++)
            {
                int a0 = i * 4 + j, a1 = i * 4 + (j + 1) % 4, b0 = next * 4 + (j + 1) % 4, b1 = next * 4 + j;
                tris.AddRange(new[] { a0, b0, a1, a0, b1, b0 });
            }
        }
        strap = new Mesh { name = "OctoPack_SwampKey_LeatherLoop" }; strap.vertices = verts;
        var white = new Color32[verts.Length]; for (var i = 0; i < white.Length; i++) white[i] = new Color32(255, 255, 255, 255); strap.colors32 = white; strap.uv = uvs; strap.triangles = tris.ToArray(); strap.RecalculateNormals(); strap.RecalculateTangents(); strap.RecalculateBounds();
        var loop = Node("LeatherLoop_UnderFlap", root!); loop.gameObject.AddComponent<MeshFilter>().sharedMesh = strap; var mr = loop.gameObject.AddComponent<MeshRenderer>();
        // FindIndex returns -1 when no mesh name contains Straps, so Max falls back to material 0.
        int strapsIndex = plugin.Asset.Meshes.FindIndex(m => m.name.IndexOf("Straps", StringComparison.OrdinalIgnoreCase) >= 0);
        mr.sharedMaterial = plugin.Asset.Materials[Mathf.Max(0, strapsIndex)]; ownRenderers.Add(mr); packRenderers.Add(mr);
    }
    /// <summary>
    /// Returns the deepest intrusion of any contact point into the pack or roll envelope for a
    /// given pivot rotation, or 0 if none. Each point's intrusion counts only beyond its rest depth
    /// plus 0.002. Points are scaled by the pivot's world scale and read in frame and roll space,
    /// with roll space shifted by bone 2.
    /// </summary>
    private float Penetration(Quaternion rotation)
    {
        var depth = 0f;
        for (var i = 0; i < contact.Count; i++)
        {
            var point = pivot!.position + rotation * Vector3.Scale(contact[i], pivot!.lossyScale);
            var local = frame!.InverseTransformPoint(point);
            depth = Mathf.Max(depth, plugin.Asset.ContactEnvelope.Depth(local.x, local.y, local.z) - packDepth[i] - .002f);
            var rollLocal = roll!.InverseTransformPoint(point) + BackpackAsset.BonePositions[2];
            depth = Mathf.Max(depth, plugin.Asset.RollEnvelope.Depth(rollLocal.x, rollLocal.y, rollLocal.z) - rollDepth[i] - .002f);
        }
        return depth;
    }
    private void Clear()
    {
        // Deactivating first hides the rig at once, since Destroy takes effect only later in the
        // frame.
        if (root) { root!.gameObject.SetActive(false); UnityEngine.Object.Destroy(root!.gameObject); }
        root = pivot = null;
        foreach (var renderer in ownRenderers) packRenderers.Remove(renderer); ownRenderers.Clear();
        foreach (var mat in materials) if (mat) UnityEngine.Object.Destroy(mat); materials.Clear();
        if (strap) UnityEngine.Object.Destroy(strap); strap = null;
        // Emptying the contact and depth lists lets the next Build refill them from scratch.
        contact.Clear(); packDepth.Clear(); rollDepth.Clear(); motion.Reset();
    }
    /// <summary>
    /// Repeated calls do nothing, and after Dispose every Tick returns at once.
    /// </summary>
    public void Dispose() { if (disposed) return; disposed = true; Clear(); }
}
