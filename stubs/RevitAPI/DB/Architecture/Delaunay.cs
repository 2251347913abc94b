// Stand-in for the host's API: a plain Delaunay triangulation (Bowyer-Watson) of points in plan, for toposurfaces.
// The points are inserted from west to east, so a triangle whose circumcircle lies wholly west of the point being
// inserted is finished and leaves the working list.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Architecture
{
    internal static class Delaunay
    {
        private class Tri
        {
            internal int A, B, C;
            internal double Cx, Cy, R2;
        }

        /// <summary>The triangles (indices into the points, counter-clockwise in plan) of the points' XY positions.</summary>
        internal static List<int[]> Triangulate(IList<XYZ> points)
        {
            int n = points.Count;
            var result = new List<int[]>();
            if (n < 3) return result;

            double minX = points.Min(p => p.X), minY = points.Min(p => p.Y);
            double maxX = points.Max(p => p.X), maxY = points.Max(p => p.Y);
            double d = Math.Max(maxX - minX, maxY - minY) * 20 + 1;
            double mx = (minX + maxX) / 2, my = (minY + maxY) / 2;
            // the working points: the input ones, then the three of a super triangle around them all
            double[] px = points.Select(p => p.X).Concat(new[] { mx - d, mx + d, mx }).ToArray();
            double[] py = points.Select(p => p.Y).Concat(new[] { my - d, my - d, my + d }).ToArray();

            var open = new List<Tri> { Make(px, py, n, n + 1, n + 2) };
            var done = new List<Tri>();
            foreach (int i in Enumerable.Range(0, n).OrderBy(k => px[k]))
            {
                double x = px[i], y = py[i];
                // the triangles whose circumcircle holds the point make a hole; fill it from the point
                var edges = new List<(int, int)>();
                var keep = new List<Tri>(open.Count);
                foreach (Tri t in open)
                {
                    double dx = x - t.Cx;
                    if (dx > 0 && dx * dx > t.R2) { done.Add(t); continue; }
                    double dy = y - t.Cy;
                    if (dx * dx + dy * dy < t.R2 - 1e-12 * (1 + t.R2))
                    {
                        edges.Add((t.A, t.B)); edges.Add((t.B, t.C)); edges.Add((t.C, t.A));
                    }
                    else keep.Add(t);
                }
                var edgeSet = new HashSet<(int, int)>(edges);
                foreach ((int a, int b) in edges)
                    if (!edgeSet.Contains((b, a)))
                        keep.Add(Make(px, py, a, b, i));
                open = keep;
            }
            foreach (Tri t in done.Concat(open))
                if (t.A < n && t.B < n && t.C < n)
                    result.Add(new[] { t.A, t.B, t.C });
            return result;
        }

        /// <summary>A counter-clockwise triangle and its circumcircle.</summary>
        private static Tri Make(double[] x, double[] y, int a, int b, int c)
        {
            double ax = x[a], ay = y[a], bx = x[b], by = y[b], cx = x[c], cy = y[c];
            double det = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            if (det < 0) { int s = b; b = c; c = s; det = -det; double t = bx; bx = cx; cx = t; t = by; by = cy; cy = t; }
            var tri = new Tri { A = a, B = b, C = c };
            if (Math.Abs(det) < 1e-30)
            {
                // collinear: no circle; it never holds a point and is dropped at the end as degenerate
                tri.Cx = double.MaxValue / 4; tri.Cy = 0; tri.R2 = 0;
                return tri;
            }
            double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            tri.Cx = (a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / det;
            tri.Cy = (a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / det;
            tri.R2 = (ax - tri.Cx) * (ax - tri.Cx) + (ay - tri.Cy) * (ay - tri.Cy);
            return tri;
        }
    }
}
