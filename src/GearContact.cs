/*
 * Limits how far a gear pivot turns toward a requested rotation, so that no sampled point of the
 * item sinks deeper into the backpack envelope than it sat at rest. The constructor takes at most
 * 96 points from the item's meshes in pivot space. It stores each point's rest depth plus a margin
 * as that point's allowance. Apply runs each update and tests the requested rotation against those
 * allowances. When that is blocked, it bisects back toward rest, or pushes the pivot outward if
 * rest itself is blocked, then eases a stored freedom fraction.
 */
using System.Collections.Generic;
using UnityEngine;
namespace OctoPack;
/// <summary>Pose-specific current-face budget: stronger motion never exposes a point its previous stable pose kept behind the backpack.</summary>
internal sealed class GearContact {
    readonly Transform pivot, root, roll;
    readonly PackEnvelope envelope, rollEnvelope;
    readonly MountKind kind;
    readonly Quaternion rest;
    readonly Vector3 anchor;
    readonly Vector3[] samples;
    readonly float[] permitted;
    readonly float side;
    /// <summary>
    /// Fraction of the way from rest to the requested rotation that is actually applied; starts
    /// fully free.
    /// </summary>
    float freedom = 1;
    /// <summary>
    /// Maps root space into the roll bone's rest space for the second envelope.
    /// </summary>
    Matrix4x4 rootToRollRest;
    internal GearContact(Transform item, Transform pivot, Transform root, PackEnvelope envelope, PackEnvelope rollEnvelope, Transform roll, MountKind kind, Quaternion rest, float side = 1, bool preserveRestContact = false) {
        this.side = side; this.roll = roll; this.rollEnvelope = rollEnvelope; this.pivot = pivot; this.root = root; this.envelope = envelope;
        this.kind = kind; this.rest = rest; anchor = pivot.localPosition;
        var candidates = new List<Vector3>();
        foreach (Renderer r in EquipmentGeometry.BodyRenderers(item)) {
            var mf = r.GetComponent<MeshFilter>(); var sk = r as SkinnedMeshRenderer; Mesh mesh = sk ? sk.sharedMesh : mf ? mf.sharedMesh : null;
            if (!mesh) continue;
            // Readable meshes give about 32 strided vertices each, e.g. 100 vertices use stride 4
            // and give 25 points.
            if (mesh.isReadable) { var vs = mesh.vertices; int stride = Mathf.Max(1, (vs.Length + 31) / 32); for (int i = 0; i < vs.Length; i += stride) candidates.Add(pivot.InverseTransformPoint(r.transform.TransformPoint(vs[i]))); }
            else { var b = mesh.bounds; for (int x = 0; x < 3; x++) for (int y = 0; y < 3; y++) for (int z = 0; z < 3; z++) if (x != 1 || y != 1 || z != 1) candidates.Add(pivot.InverseTransformPoint(r.transform.TransformPoint(new Vector3(Mathf.Lerp(b.min.x, b.max.x, x * .5f), Mathf.Lerp(b.min.y, b.max.y, y * .5f), Mathf.Lerp(b.min.z, b.max.z, z * .5f))))); }
        }
        // A second thinning caps the total at 96, e.g. 200 candidates use step 3 and keep 67
        // points; RefreshRoll must run before the rest depths below are measured.
        int step = Mathf.Max(1, (candidates.Count + 95) / 96); var sampled = new List<Vector3>(); for (int i = 0; i < candidates.Count; i += step) sampled.Add(candidates[i]); samples = sampled.ToArray(); permitted = new float[samples.Length]; RefreshRoll();
        // Maps pivot-parent space into root space, where the envelopes are sampled.
        Matrix4x4 toRoot = root.worldToLocalMatrix * pivot.parent.localToWorldMatrix;
        // The 2 mm margin keeps a point that starts exactly on the envelope surface from failing
        // the clearance test; bucklers ignore their rest depth unless asked to keep it.
        for (int i = 0; i < samples.Length; i++) { Vector3 world = toRoot.MultiplyPoint3x4(anchor + rest * samples[i]); permitted[i] = (kind == MountKind.Buckler && !preserveRestContact ? 0 : Depth(world)) + 2f/1000; }
    }
    void RefreshRoll() => rootToRollRest = roll ? Matrix4x4.Translate(BackpackAsset.BonePositions[2]) * roll.worldToLocalMatrix * root.localToWorldMatrix : Matrix4x4.identity;
    /// <summary>
    /// A point's depth is the worse of the main envelope and the roll envelope, the latter
    /// evaluated in roll rest space.
    /// </summary>
    float Depth(Vector3 p) { float d = envelope.Depth(p.x,p.y,p.z); if (rollEnvelope == null) return d; Vector3 q = rootToRollRest.MultiplyPoint3x4(p); return Mathf.Max(d, rollEnvelope.Depth(q.x,q.y,q.z)); }
    /// <summary>
    /// The first sample deeper than its own allowance fails the whole pose.
    /// </summary>
    bool Clear(Quaternion rotation, Vector3 position, Matrix4x4 toRoot) { for (int i = 0; i < samples.Length; i++) { Vector3 world = toRoot.MultiplyPoint3x4(position + rotation * samples[i]); if (Depth(world) > permitted[i]) return false; } return true; }
    internal void RestorePosition() { if (pivot) pivot.localPosition = anchor; }
    internal void Apply(Quaternion desired) {
        if (!pivot || envelope == null) return;
        RefreshRoll();
        // Position restarts at the anchor on each call, so outward pushes from earlier calls never
        // accumulate.
        Matrix4x4 toRoot = root.worldToLocalMatrix * pivot.parent.localToWorldMatrix; Vector3 position = anchor; float target = 1;
        // If rest is clear, seven bisection steps find the largest clear blend within 1/128.
        // Otherwise the pivot is pushed outward in 5 mm steps, up to ten times, and the requested
        // rotation is allowed fully or not at all.
        if (!Clear(desired, position, toRoot)) {
            if (Clear(rest, position, toRoot)) { float lo=0, hi=1; for(int k=0;k<7;k++){ float mid=(lo+hi)*.5f; if(Clear(Quaternion.Slerp(rest,desired,mid),position,toRoot)) lo=mid; else hi=mid; } target=lo; }
            else { Vector3 outward = kind==MountKind.Shield ? -Vector3.forward : kind==MountKind.Buckler ? -Vector3.right : Vector3.right*side; Vector3 move = pivot.parent.InverseTransformVector(root.TransformVector(outward*.005f)); for (int i=0;i<10 && !Clear(rest,position,toRoot);i++) position += move; target = Clear(desired,position,toRoot) ? 1 : 0; }
        }
        // Narrow at once, but widen gradually toward a newly clear pose.
        freedom = target < freedom ? target : Mathf.MoveTowards(freedom, target, Time.deltaTime * 4);
        // The blend uses the eased freedom, not the raw target, so the rotation opens smoothly
        // over about a quarter second.
        pivot.localPosition = position; pivot.localRotation = Quaternion.Slerp(rest, desired, freedom);
    }
}
