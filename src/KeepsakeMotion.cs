using System;

namespace OctoPack
{
    /// <summary>
    /// A compact, authored ornament response.  The two incommensurate walk
    /// harmonics form a bounded figure-eight swing. A short settle spring avoids
    /// discontinuities when footfalls start and stop; more inertia, damping and
    /// a small phase lag let keepsakes hang behind each other naturally.
    /// </summary>
    public sealed class KeepsakeMotion
    {
        private readonly DampedSpring roll = new(), pitch = new(), yaw = new();

        public void Reset() { roll.Reset(); pitch.Reset(); yaw.Reset(); }

        /// <summary>
        /// Returns roll, pitch and yaw, in the same units as walking and sprinting, driven by walk
        /// phase and turning.
        /// </summary>
        public KeepsakePose Step(double phase, double moving, double turnRate, double walking,
            double sprinting, double blend, bool enabled, double dt, int index, bool hanging)
        {
            if (dt <= 0) return new KeepsakePose
                { Roll = roll.Position, Pitch = pitch.Position, Yaw = yaw.Position };
            // A long frame is treated as a reset and returns a zero pose.
            if (dt > .25) { Reset(); return default; }
            blend = Clamp(blend, 0, 1); moving = Clamp(moving, 0, 1);
            walking = Clamp(walking, 0, 20); sprinting = Clamp(sprinting, 0, 20);
            double amount = walking + (sprinting - walking) * blend;
            double target = enabled ? moving * amount : 0;
            int group = index - 2;
            double offset = hanging
                ? phase + group * 1.7 : phase + index * 1.37;
            double sweep = enabled && hanging ? Clamp(-turnRate * .018, -3, 3) : 0;
            double rate = hanging ? 3.2 + group * .25 : 4.0;
            double r = roll.Step(Math.Sin(offset) * target + sweep, rate, dt);
            // A hanging charm's pitch is (1 + sin) × 0.36, so it never goes negative and it only
            // swings outward.
            double p = pitch.Step((hanging ? (1 + Math.Sin(phase * .6 + group)) * .36
                : Math.Sin(offset * .73) * .28) * target,
                hanging ? 3.0 : 4.2, dt);
            double y = yaw.Step(Math.Sin(offset * .83 + .6) * target * .32 * blend,
                hanging ? 3.0 : 4.1, dt);
            // Clamps use the larger of walk and sprint plus margin, so a settling spring cannot
            // overshoot far.
            double limit = Math.Max(walking, sprinting);
            return new KeepsakePose
            {
                Roll = Clamp(r, -limit - 3, limit + 3),
                Pitch = Clamp(p, hanging ? 0 : -limit * .45, limit * .75),
                Yaw = Clamp(y, -limit * .5, limit * .5)
            };
        }

        private static double Clamp(double value, double min, double max)
        { return Math.Max(min, Math.Min(max, value)); }
    }
}
