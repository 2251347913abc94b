// Stand-in for the host's API: a plain Delaunay triangulation (Bowyer-Watson) of points in plan, for toposurfaces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Architecture
{
    internal static class Delaunay
    {
        /// <summary>The triangles (indices into the points, counter-clockwise in plan) of the points' XY positions.</summary>
        internal static List<int[]> Triangulate(IList<XYZ> points)
        {
            int n = points.Count;
            var result = new List<int[]>();
            if (n < 3) return result;

            double minX = points.Min(p => p.X), minY = points.Min(p => p.Y);
            double maxX = points.Max(p => p.X), maxY = points.Max(p => p.Y);
            double d = Math.Max(maxX - minX, maxY - minY) * 20 + 1;
            double cx = (minX + maxX) / 2, cy = (minY + maxY) / 2;
            // the working points: the input ones, then the three of a super triangle around them all
            var px = points.Select(p => p.X).Concat(new[] { cx - d, cx + d, cx }).ToArray();
            var py = points.Select(p => p.Y).Concat(new[] { cy - d, cy - d, cy + d }).ToArray();

            var triangles = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int i = 0; i < n; i++)
            {
                // the triangles whose circumcircle holds the point make a hole; fill it from the point
                var bad = triangles.Where(t => InCircumcircle(px, py, t, px[i], py[i])).ToList();
                var edges = new List<int[]>();
                foreach (int[] t in bad)
                    for (int k = 0; k < 3; k++)
                        edges.Add(new[] { t[k], t[(k + 1) % 3] });
                var boundary = edges.Where(e => edges.Count(o => o[0] == e[1] && o[1] == e[0]) == 0).ToList();
                triangles.RemoveAll(bad.Contains);
                foreach (int[] e in boundary)
                    triangles.Add(new[] { e[0], e[1], i });
            }
            foreach (int[] t in triangles)
                if (t.All(v => v < n) && Math.Abs(Cross(px, py, t)) > 1e-12)
                    result.Add(t);
            return result;
        }

        private static double Cross(double[] x, double[] y, int[] t) =>
            (x[t[1]] - x[t[0]]) * (y[t[2]] - y[t[0]]) - (y[t[1]] - y[t[0]]) * (x[t[2]] - x[t[0]]);

        /// <summary>True when (x, y) lies inside the circumcircle of the counter-clockwise triangle t.</summary>
        private static bool InCircumcircle(double[] px, double[] py, int[] t, double x, double y)
        {
            double ax = px[t[0]] - x, ay = py[t[0]] - y;
            double bx = px[t[1]] - x, by = py[t[1]] - y;
            double cx = px[t[2]] - x, cy = py[t[2]] - y;
            double det = (ax * ax + ay * ay) * (bx * cy - cx * by)
                       - (bx * bx + by * by) * (ax * cy - cx * ay)
                       + (cx * cx + cy * cy) * (ax * by - bx * ay);
            return det > 1e-12;
        }
    }
}
