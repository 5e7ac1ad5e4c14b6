/*
 * Tilts the liquid surface with a damped spring whose slopes X and Z chase clamped targets within
 * ±0.32. Height returns the plane at -55 tilted by those slopes.
 */
using System;

namespace OctoPack
{
    public sealed class LiquidMotion
    {
        private double vx, vz;
        public const double Limit = .32;
        public double X { get; private set; }
        public double Z { get; private set; }
        public void Reset() { X = Z = vx = vz = 0; }

        public void Step(double targetX, double targetZ, double dt)
        {
            // A zero, negative or non-finite dt leaves the state untouched, while a long frame or
            // non-finite target resets it.
            if (double.IsNaN(dt) || double.IsInfinity(dt) || dt <= 0) return;
            if (dt > .25 || !Finite(targetX) || !Finite(targetZ)) { Reset(); return; }
            // Valheim's visual cadence is irregular. Use 120 Hz substeps so
            // separate clients do not settle at different amplitudes.
            int substeps = (int)Math.Ceiling(dt * 120);
            // 1/60 s makes 2 substeps of 1/120 s each.
            double h = dt / substeps;
            targetX = Clamp(targetX); targetZ = Clamp(targetZ);
            for (int i = 0; i < substeps; i++)
            {
                // The frequency 5.4π/3 is about 5.65 rad/s. Velocity is updated before position in
                // each substep.
                const double frequency = 5.4 * Math.PI / 3, damping = .48;
                vx += (frequency * frequency * (targetX - X) - damping * frequency * vx) * h;
                vz += (frequency * frequency * (targetZ - Z) - damping * frequency * vz) * h;
                X += vx * h; Z += vz * h;
                // Clamping at the limit also zeroes that axis's velocity, so the surface rests
                // against the bound instead of pushing past it.
                if (Math.Abs(X) > Limit) { X = Clamp(X); vx = 0; }
                if (Math.Abs(Z) > Limit) { Z = Clamp(Z); vz = 0; }
            }
        }

        private static double Clamp(double x) { return Math.Max(-Limit, Math.Min(Limit, x)); }
        private static bool Finite(double x)
        { return !double.IsNaN(x) && !double.IsInfinity(x); }
        public double Height(double x, double z) { return -55 + X * x + Z * z; }
    }
}
