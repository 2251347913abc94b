// Stand-in for the host's API: the lofted solid through profiles (used by GeometryCreationUtilities and
// FamilyItemFactory.NewLoftForm): each profile is resampled to the same number of points, the side faces join
// consecutive profiles, the end faces close the first and the last.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal static class Loft
    {
        /// <summary>
        /// Each profile is cut into 64 points and the gaps between them are filled with flat
        /// triangles, so the loft is a faceted approximation; Revit builds a loft from smooth,
        /// exact surfaces.
        /// </summary>
        private const int Samples = 64;

        internal static Solid Build(IList<CurveLoop> profiles, SolidOptions options)
        {
            if (profiles == null || profiles.Count < 2)
                throw new Exceptions.ArgumentException("A loft needs at least two profiles.");
            foreach (CurveLoop loop in profiles)
                if (loop.IsOpen())
                    throw new Exceptions.ArgumentException("The profiles of a loft must be closed loops.");
            List<XYZ[]> rings = profiles.Select(Resample).ToList();
            // turn every ring to start near where the first starts and to run the same way round
            for (int i = 1; i < rings.Count; i++)
                rings[i] = Align(rings[i - 1], rings[i]);

            var faces = new List<List<XYZ[]>>();
            for (int i = 0; i + 1 < rings.Count; i++)
            {
                var side = new List<XYZ[]>();
                XYZ[] a = rings[i], b = rings[i + 1];
                for (int k = 0; k < Samples; k++)
                {
                    int k1 = (k + 1) % Samples;
                    side.Add(new[] { a[k], a[k1], b[k1] });
                    side.Add(new[] { a[k], b[k1], b[k] });
                }
                faces.Add(side);
            }
            faces.Add(Cap(rings[0], true));
            faces.Add(Cap(rings[rings.Count - 1], false));

            var solid = new Solid(faces);
            double signed = faces.SelectMany(f => f).Sum(t => t[0].DotProduct(t[1].CrossProduct(t[2])));
            if (Math.Abs(signed) < 1e-12)
                throw new Exceptions.InvalidOperationException("The profiles do not make a solid.");
            if (signed < 0)   // make the triangles face outwards
                solid = new Solid(faces.Select(f => f.Select(t => new[] { t[0], t[2], t[1] })));
            if (options != null)
                solid.GraphicsStyleId = options.GraphicsStyleId;
            return solid;
        }

        /// <summary>Points spaced evenly along the loop by length.</summary>
        private static XYZ[] Resample(CurveLoop loop)
        {
            List<Curve> curves = loop.ToList();
            double total = curves.Sum(c => c.Length);
            var points = new XYZ[Samples];
            for (int k = 0; k < Samples; k++)
            {
                double s = total * k / Samples;
                foreach (Curve c in curves)
                {
                    if (s <= c.Length + 1e-12 || c == curves[curves.Count - 1])
                    {
                        points[k] = c.Evaluate(Math.Min(1, s / c.Length), true);
                        break;
                    }
                    s -= c.Length;
                }
            }
            return points;
        }

        private static XYZ[] Align(XYZ[] previous, XYZ[] ring)
        {
            XYZ[] best = ring;
            double bestCost = double.MaxValue;
            foreach (XYZ[] candidate in new[] { ring, ring.Reverse().ToArray() })
                for (int shift = 0; shift < Samples; shift++)
                {
                    double cost = 0;
                    for (int k = 0; k < Samples; k += 8)
                        cost += previous[k].DistanceTo(candidate[(k + shift) % Samples]);
                    if (cost < bestCost)
                    {
                        bestCost = cost;
                        best = Enumerable.Range(0, Samples).Select(k => candidate[(k + shift) % Samples]).ToArray();
                    }
                }
            return best;
        }

        /// <summary>A fan of triangles from the ring's centre.</summary>
        private static List<XYZ[]> Cap(XYZ[] ring, bool reversed)
        {
            XYZ centre = ring.Aggregate(XYZ.Zero, (s, p) => s + p) / ring.Length;
            var tris = new List<XYZ[]>();
            for (int k = 0; k < ring.Length; k++)
            {
                XYZ p = ring[k], q = ring[(k + 1) % ring.Length];
                tris.Add(reversed ? new[] { centre, q, p } : new[] { centre, p, q });
            }
            return tris;
        }
    }
}
