/*
 * Moves Position toward a target as a critically damped spring, using the exact solution over each
 * step so that large steps stay stable.
 */
using System;

namespace OctoPack
{
    public sealed class DampedSpring
    {
        public double Position { get; private set; }
        public double Velocity { get; private set; }
        public void Reset() { Position = 0; Velocity = 0; }

        public double Step(double target, double frequencyHz, double deltaSeconds)
        {
            // A zero or negative step changes nothing; a NaN step fails this test and reaches the
            // exception below.
            if (deltaSeconds <= 0) return Position;
            if (!Finite(target) || !Finite(frequencyHz) || !Finite(deltaSeconds) || frequencyHz <= 0)
                throw new ArgumentOutOfRangeException("Spring inputs must be finite; frequency must be positive.");
            double angular = 2 * Math.PI * frequencyHz;
            double offset = Position - target;
            double temp = Velocity + angular * offset;
            double scale = Math.Exp(-angular * deltaSeconds);
            // At 1 Hz, starting from Position 1 and Velocity 0 toward target 0 with a 0.1 s step:
            // temp is 6.28 and scale 0.534, so Position becomes about 0.869 and Velocity about
            // -2.11.
            Position = target + (offset + temp * deltaSeconds) * scale;
            Velocity = (Velocity - angular * temp * deltaSeconds) * scale;
            return Position;
        }

        private static bool Finite(double value) { return !double.IsNaN(value) && !double.IsInfinity(value); }
    }
}
