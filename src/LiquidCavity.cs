/*
 * Describes the liquid cavity as an ellipse of radii 12.2 by 10.2 with its floor at -75. It also
 * picks one of three colour values from two summed waves.
 */
using System;

namespace OctoPack
{
    public static class LiquidCavity
    {
        public const double RadiusX = 12.2, RadiusZ = 10.2, Bottom = -75;
        public static double X(double angle) { return RadiusX * Math.Cos(angle); }
        public static double Z(double angle) { return RadiusZ * Math.Sin(angle); }
        public static int Color(double x, double z, double fraction)
        {
            double wave = Math.Sin(x * .19 + z * .16 + fraction * 1.7) +
                .45 * Math.Cos(x * .32 - z * .11 + fraction * 2.1);
            return wave < -.8 ? 28 : wave > .9 ? 30 : 29;
        }
    }
}
