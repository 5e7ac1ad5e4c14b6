/*
 * Splits weighted 3D points into two groups by weighted two-means clustering. It returns a 0 or 1
 * label per point, or null when no split is found.
 */
using UnityEngine;

namespace OctoPack
{
    static class PairIslands
    {
        internal static int[] Group(double[][] points, int[] weights)
        {
            if (points.Length < 2 || points.Length != weights.Length) return null;
            int first = 0;
            for (int i = 1; i < weights.Length; i++) if (weights[i] > weights[first]) first = i;
            // The second seed is the point farthest from the heaviest one. Distance is squared, so
            // .0025 rejects seeds closer than 0.05 units, including the case where all points
            // coincide.
            int second = first; double best = 0;
            for (int i = 0; i < points.Length; i++) { double d = Distance(points[i], points[first]); if (d > best) { best = d; second = i; } }
            if (best < .0025) return null;
            var left = (double[])points[first].Clone(); var right = (double[])points[second].Clone();
            var groups = new int[points.Length];
            for (int iteration = 0; iteration < 32; iteration++)
            {
                var newLeft = new double[3]; var newRight = new double[3]; long leftWeight=0,rightWeight=0;
                for(int i=0;i<points.Length;i++)
                {
                    // Ties go to group 0, the group seeded from the heaviest point.
                    int g=Distance(points[i],left)<=Distance(points[i],right)?0:1;
                    groups[i]=g;
                    var target=g==0?newLeft:newRight;
                    if(g==0) leftWeight+=weights[i]; else rightWeight+=weights[i];
                    for(int a=0;a<3;a++) target[a]+=points[i][a]*weights[i];
                }
                // A group left empty would divide by zero below, so the split is abandoned.
                if(leftWeight==0||rightWeight==0) return null;
                for(int a=0;a<3;a++) { left[a]=newLeft[a]/leftWeight; right[a]=newRight[a]/rightWeight; }
            }
            return groups;
        }
        static double Distance(double[] a,double[] b) { double dx=a[0]-b[0],dy=a[1]-b[1],dz=a[2]-b[2]; return dx*dx+dy*dy+dz*dz; }
    }
}
