/*
 * Derives a smoothed, capped acceleration from successive world positions and drives a
 * CharmPendulum with it. When sway is off, the pendulum gets zero force.
 */
namespace OctoPack;

using System;

internal sealed class SwampKeyMotion
{
    private double px, py, pz, vx, vy, vz, ax, ay, az;
    private bool ready;
    internal readonly CharmPendulum Pendulum = new();
    internal void Reset() { ready = false; Pendulum.Reset(); vx = vy = vz = ax = ay = az = 0; }
    internal void Step(double x, double y, double z, double dt, double length, bool sway, double mass=.1, double damping=.1, double response=1, double gravity=1, double swingLimit=55)
    {
        if (dt <= 0) return;
        var dx = x - px; var dy = y - py; var dz = z - pz;
        // A first sample, a gap over 0.25 s or a jump over 2 units counts as a teleport. History
        // resets, the position is recorded and no pendulum step runs.
        if (!ready || dt > .25 || dx * dx + dy * dy + dz * dz > 4) { Reset(); px = x; py = y; pz = z; ready = true; return; }
        px = x; py = y; pz = z;
        var nvx = dx / dt; var nvy = dy / dt; var nvz = dz / dt;
        var ox = (nvx - vx) / dt; var oy = (nvy - vy) / dt; var oz = (nvz - vz) / dt;
        vx = nvx; vy = nvy; vz = nvz;
        var accelerationMagnitude = Math.Sqrt(ox * ox + oy * oy + oz * oz); var scale = accelerationMagnitude > 18.0 ? 18.0 / accelerationMagnitude : 1.0;
        // Exponential smoothing with a 0.1 s time constant, so dt 0.02 gives blend ≈ 0.18.
        // Acceleration above 18 was already scaled down to 18, e.g. 36 is halved.
        var blend = 1.0 - Math.Exp(-dt / .10); ax += (ox * scale - ax) * blend; ay += (oy * scale - ay) * blend; az += (oz * scale - az) * blend;
        Pendulum.Step(sway ? ax * response : 0, sway ? ay * response : 0, sway ? az * response : 0, length, mass, damping, dt, 9.81 * gravity, swingLimit);
    }
}
