/*
 * Simulates a spherical pendulum as a unit direction (X, Y, Z) from pivot to bob plus a velocity
 * of that direction, starting straight down. Step applies the pivot's acceleration and gravity in
 * fixed substeps. It keeps the direction inside a cone around straight down by projecting onto the
 * cone's edge through Contact, which also removes velocity that pushes further out. Constrain
 * snaps to a direction and stops all motion, and Reset returns to rest.
 */
using System;

namespace OctoPack
{
    public sealed class CharmPendulum
    {
        /// <summary>
        /// Rate of change of the unit direction; each substep leaves it perpendicular to the
        /// direction, so its length is the angular speed in radians per second.
        /// </summary>
        private double vx, vy, vz;

        public double X { get; private set; }
        public double Y { get; private set; } = -1.0;
        public double Z { get; private set; }

        public void Reset()
        {
            X = Z = vx = vy = vz = 0.0;
            Y = -1.0;
        }

        public void Constrain(double x, double y, double z)
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            // A near-zero vector has no usable direction and is ignored.
            if (length < 0.0001) return;
            X = x / length;
            Y = y / length;
            Z = z / length;
            vx = vy = vz = 0.0;
        }

        public void Contact(double x, double y, double z)
        {
            double length = Math.Sqrt(x * x + y * y + z * z);
            if (length < 0.0001) return;
            x /= length;
            y /= length;
            z /= length;
            // Displacement from the previous direction to the contact point; its tangential part
            // gives the direction of the correction.
            double dx = x - X, dy = y - Y, dz = z - Z;
            X = x;
            Y = y;
            Z = z;

            double normal = vx * X + vy * Y + vz * Z;
            vx -= normal * X;
            vy -= normal * Y;
            vz -= normal * Z;

            normal = dx * X + dy * Y + dz * Z;
            dx -= normal * X;
            dy -= normal * Y;
            dz -= normal * Z;
            double normalSquared = dx * dx + dy * dy + dz * dz;
            // A negative value means the velocity opposes the correction, carrying the bob further
            // past the limit; only that part is removed, so sliding along the edge or swinging
            // back inward is kept.
            double intoContact = vx * dx + vy * dy + vz * dz;
            if (normalSquared > 1.0E-10 && intoContact < 0)
            {
                vx -= dx * intoContact / normalSquared;
                vy -= dy * intoContact / normalSquared;
                vz -= dz * intoContact / normalSquared;
            }
        }

        public double AngularSpeed => Math.Sqrt(vx * vx + vy * vy + vz * vz);

        public void Step(double ax, double ay, double az, double length, double mass, double drag, double dt, double gravity = 9.81, double maxAngle = 45)
        {
            if (!Finite(ax) || !Finite(ay) || !Finite(az) || !Finite(dt) || dt <= 0) return;
            // A gap over a quarter second is treated as a hitch, and the pendulum snaps to rest
            // instead of integrating one huge step.
            if (dt > .25) { Reset(); return; }
            gravity = Math.Max(0, Math.Min(29.43, gravity));
            maxAngle = Math.Max(5, Math.Min(75, maxAngle));
            // For 45 degrees both limits are about 0.707: a Y above -0.707 means the bob has swung
            // more than 45 degrees from straight down.
            double limitY = -Math.Cos(maxAngle * Math.PI / 180);
            double limitHorizontal = Math.Sin(maxAngle * Math.PI / 180);
            length = Math.Max(.025, Math.Min(.25, length));
            mass = Math.Max(.025, Math.Min(2, mass));
            drag = Math.Max(0, Math.Min(4, drag));

            // Substeps of at most 1/240 s: dt = 1/60 gives 4 steps of about 0.0042 s each.
            int steps = (int)Math.Ceiling(dt * 240);
            double step = dt / steps;
            for (int i = 0; i < steps; i++)
            {
                // The bob feels the opposite of the pivot's acceleration plus gravity along -Y,
                // divided by the length; only the part tangent to the direction is applied.
                double ex = -ax / length, ey = (-gravity - ay) / length, ez = -az / length;
                double along = ex * X + ey * Y + ez * Z;
                vx += (ex - along * X) * step;
                vy += (ey - along * Y) * step;
                vz += (ez - along * Z) * step;

                // Exponential drag per substep, where a larger mass decays more slowly.
                double drop = Math.Exp(-drag / mass * step);
                vx *= drop;
                vy *= drop;
                vz *= drop;
                X += vx * step;
                Y += vy * step;
                Z += vz * step;

                // Explicit integration drifts off the unit sphere, so the direction is
                // renormalised and the radial velocity removed.
                double n = Math.Sqrt(X * X + Y * Y + Z * Z);
                X /= n;
                Y /= n;
                Z /= n;
                double away = vx * X + vy * Y + vz * Z;
                vx -= away * X;
                vy -= away * Y;
                vz -= away * Z;

                if (Y > limitY)
                {
                    double horizontalLength = Math.Sqrt(X * X + Z * Z);
                    // Pointing straight up gives no horizontal heading to project along, so no
                    // contact is applied in that case.
                    if (horizontalLength > .00001) Contact(X / horizontalLength * limitHorizontal, limitY, Z / horizontalLength * limitHorizontal);
                }
            }
        }

        private static bool Finite(double x) => !double.IsNaN(x) && !double.IsInfinity(x);
    }
}
