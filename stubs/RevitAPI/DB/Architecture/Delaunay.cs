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
            internal double Cx, R2;
            internal (int, int)[] Edges => new[] { (A, B), (B, C), (C, A) };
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
                // the triangles whose circumcircle holds the point (the incircle determinant, relative to the point)
                var bad = new Dictionary<(int, int), Tri>();
                var keep = new List<Tri>(open.Count);
                Tri first = null;
                foreach (Tri t in open)
                {
                    double dx = x - t.Cx;
                    if (dx > 0 && dx * dx > t.R2 + 1e-9 * (1 + t.R2)) { done.Add(t); continue; }
                    double ax = px[t.A] - x, ay = py[t.A] - y, bx = px[t.B] - x, by = py[t.B] - y, cx = px[t.C] - x, cy = py[t.C] - y;
                    if ((ax * ax + ay * ay) * (bx * cy - cx * by) + (bx * bx + by * by) * (cx * ay - ax * cy) + (cx * cx + cy * cy) * (ax * by - bx * ay) > 0)
                        foreach (var e in t.Edges) bad[e] = t;
                    else keep.Add(t);
                    if (Orient(px, py, t.A, t.B, i) >= 0 && Orient(px, py, t.B, t.C, i) >= 0 && Orient(px, py, t.C, t.A, i) >= 0) first = t;
                }
                // they make a hole, grown from the triangle that holds the point across their edges, and across any edge the
                // point does not see from inside, so that it stays star-shaped; fill it from the point
                var hole = new HashSet<Tri>();
                for (var todo = new Stack<Tri>(new[] { first ?? bad.Values.FirstOrDefault() }); todo.Count > 0;)
                {
                    Tri t = todo.Pop();
                    if (t != null && hole.Add(t))
                        foreach ((int a, int b) in t.Edges)
                            if (bad.TryGetValue((b, a), out Tri u) || Orient(px, py, a, b, i) <= 0 && (u = keep.Find(v => v.Edges.Contains((b, a)))) != null)
                                todo.Push(u);
                }
                keep.RemoveAll(hole.Contains);
                keep.AddRange(bad.Values.Distinct().Where(t => !hole.Contains(t)));
                var edgeSet = new HashSet<(int, int)>(hole.SelectMany(t => t.Edges));
                foreach (Tri t in hole)
                    foreach ((int a, int b) in t.Edges)
                        if (!edgeSet.Contains((b, a)))
                            keep.Add(Make(px, py, a, b, i));
                open = keep;
            }
            foreach (Tri t in done.Concat(open))
                if (t.A < n && t.B < n && t.C < n)
                    result.Add(new[] { t.A, t.B, t.C });
            return result;
        }

        /// <summary>Twice the signed area of the triangle (positive if counter-clockwise), relative to its last point.</summary>
        private static double Orient(double[] x, double[] y, int a, int b, int c) =>
            (x[a] - x[c]) * (y[b] - y[c]) - (y[a] - y[c]) * (x[b] - x[c]);

        /// <summary>A triangle that c sees counter-clockwise, and its circumcircle (relative to c).</summary>
        private static Tri Make(double[] x, double[] y, int a, int b, int c)
        {
            double ax = x[a] - x[c], ay = y[a] - y[c], bx = x[b] - x[c], by = y[b] - y[c];
            double det = 2 * Orient(x, y, a, b, c), a2 = ax * ax + ay * ay, b2 = bx * bx + by * by;
            double ux = (by * a2 - ay * b2) / det, uy = (ax * b2 - bx * a2) / det;
            return new Tri { A = a, B = b, C = c, Cx = x[c] + ux, R2 = ux * ux + uy * uy };
        }
    }
}
