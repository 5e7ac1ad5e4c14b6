/*
 * Turns a charm's world movement into a swinging, non-clipping mount rotation. Tick
 * finite-differences the mount position into velocity and acceleration, smooths the acceleration
 * and feeds it to a CharmPendulum step. It then builds a rotation that points the charm along the
 * pendulum while facing the frame's flattened forward. When contacts are enabled and that pose
 * collides, Tick searches for a clear tilt, reports the result back to the pendulum and eases the
 * mount toward it. The samples tested by Clear are thinned from the vertices given to the
 * constructor.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack;

internal sealed class HangingCharm
{
    private readonly Transform mount, frame, roll;
    private readonly BackpackPlugin plugin;
    private readonly int index;
    private readonly Vector3[] samples;
    private readonly CharmPendulum motion = new CharmPendulum();
    private Vector3 lastAnchor, lastVelocity, filteredAcceleration;
    private bool ready;

    internal HangingCharm(Transform mount, Transform frame, Transform roll,
        BackpackPlugin plugin, int index, Vector3[] vertices)
    {
        this.mount = mount; this.frame = frame; this.roll = roll; this.plugin = plugin; this.index = index;
        // The stride keeps about 48 vertices at most, and only those below y -0.012 survive; 480
        // vertices give a step of 10, so indices 0, 10, …, 470 are tested.
        int step = Mathf.Max(1, vertices.Length / 48);
        List<Vector3> kept = [];
        for (int i = 0; i < vertices.Length; i += step)
            if (vertices[i].y < -0.012f) kept.Add(vertices[i]);
        samples = [.. kept];
    }

    internal void Reset()
    {
        motion.Reset();
        ready = false;
        lastVelocity = filteredAcceleration = Vector3.zero;
    }

    internal void Tick(float dt, bool sway)
    {
        // Reseeds on the first tick, after a frame longer than 0.25 s, or when the mount moves
        // more than 2 units in one tick. Because the anchor becomes the current position, this
        // tick's velocity and acceleration come out zero, and dt is capped at 0.02.
        if (!ready || dt > 0.25f || (mount.position - lastAnchor).sqrMagnitude > 4f)
        {
            Reset();
            lastAnchor = mount.position;
            ready = true;
            dt = Mathf.Min(dt, 0.02f);
        }
        // The 0.001 floor keeps a zero dt from dividing by zero.
        Vector3 velocity = (mount.position - lastAnchor) / Mathf.Max(dt, 0.001f);
        lastAnchor = mount.position;
        Vector3 acceleration = Vector3.ClampMagnitude(
            (velocity - lastVelocity) / Mathf.Max(dt, 0.001f), 18f);
        lastVelocity = velocity;
        // The smoothing does not depend on frame rate. With dt 0.02 and a smoothing time of 0.1,
        // the blend is 1 - e^-0.2 ≈ 0.18.
        filteredAcceleration = Vector3.Lerp(filteredAcceleration, acceleration,
            1f - Mathf.Exp(-dt / plugin.CharmAccelerationSmoothing.Value));
        // Charm indices 2 to 4 map to entries 0 to 2 of the per-charm config lists.
        float mass = plugin.CharmMass[index - 2].Value;
        float response = plugin.CharmMovementResponse.Value;
        motion.Step(sway ? filteredAcceleration.x * response : 0f,
            sway ? filteredAcceleration.y * response : 0f,
            sway ? filteredAcceleration.z * response : 0f,
            plugin.CharmLength[index - 2].Value, mass, plugin.CharmDrag.Value, dt,
            9.81 * plugin.CharmGravityStrength.Value, plugin.CharmSwingLimit.Value);
        Vector3 f = Vector3.ProjectOnPlane(frame.forward, Vector3.up);
        // A flattened forward shorter than 0.1 means the frame points almost straight up or down,
        // so world forward is used as the heading instead.
        if (f.sqrMagnitude < .01f) f = Vector3.forward;
        Quaternion heading = Quaternion.LookRotation(f.normalized, Vector3.up);
        Vector3 target = new Vector3((float)motion.X, (float)motion.Y, (float)motion.Z);
        // Applies the heading first and then turns straight down onto the pendulum's direction.
        Quaternion targetRotation = Quaternion.FromToRotation(Vector3.down, target) * heading;
        if (plugin.PreventPackClipping.Value && plugin.CharmContacts.Value && !Clear(targetRotation))
        {
            Vector3 sideways = Vector3.Cross(Vector3.up, f.normalized).normalized;
            Quaternion best = mount.rotation;
            bool found = false;
            float low = 0f, high = 0f;
            // Tilts about the horizontal axis across the heading in 4° steps up to 72° and stops
            // at the first clear angle; low and high then bracket the clear boundary.
            for (float degrees = 4f; degrees <= 72f; degrees += 4f)
            {
                Quaternion candidate = Quaternion.AngleAxis(degrees, sideways) * targetRotation;
                if (!Clear(candidate)) continue;
                best = candidate; high = degrees; low = degrees - 4f; found = true; break;
            }
            if (found)
            {
                // Ten halvings shrink the 4° bracket to about 0.004° and keep the smallest clear
                // tilt found.
                for (int refine = 0; refine < 10; refine++)
                {
                    float middle = (low + high) * .5f;
                    Quaternion candidate = Quaternion.AngleAxis(middle, sideways) * targetRotation;
                    if (Clear(candidate)) { high = middle; best = candidate; }
                    else low = middle;
                }
                targetRotation = best;
            }
            else targetRotation = mount.rotation;
            // Whatever rotation wins, or the held current rotation, its down axis is passed to the
            // pendulum's Contact.
            Vector3 close = targetRotation * Vector3.down;
            motion.Contact(close.x, close.y, close.z);
        }
        mount.rotation = Quaternion.Slerp(mount.rotation, targetRotation,
            1f - Mathf.Exp(-dt / plugin.CharmVisualSmoothing.Value));
    }

    /// <summary>
    /// Returns false at the first sample that lies deeper than the tolerance in either envelope. A
    /// sample is scaled by the mount's world scale and rotated about the mount. It is then tested
    /// in frame space against the pack envelope, and in roll space shifted by bone position 2
    /// against the roll envelope. With no samples, Clear returns true.
    /// </summary>
    private bool Clear(Quaternion rotation)
    {
        foreach (Vector3 sampleValue in samples)
        {
            Vector3 p = mount.position + rotation * Vector3.Scale(sampleValue, mount.lossyScale);
            Vector3 b = frame.InverseTransformPoint(p);
            if (plugin.Asset.ContactEnvelope.Depth(b.x, b.y, b.z) > plugin.CharmContactTolerance.Value)
                return false;
            Vector3 r = roll.InverseTransformPoint(p) + BackpackAsset.BonePositions[2];
            if (plugin.Asset.RollEnvelope.Depth(r.x, r.y, r.z) > plugin.CharmContactTolerance.Value)
                return false;
        }
        return true;
    }
}
