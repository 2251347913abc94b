// Stand-in for the host's API: the curves the add-in meets on elements it is given (ellipses, splines).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>An ellipse (or elliptical arc); the parameter is the angle from XDirection towards YDirection.</summary>
    public class Ellipse : Curve
    {
        internal Ellipse(XYZ center, double radiusX, double radiusY, XYZ xDirection, XYZ yDirection, double start, double end, bool isBound)
            : base(start, end, isBound)
        {
            Center = center; RadiusX = radiusX; RadiusY = radiusY; XDirection = xDirection; YDirection = yDirection;
        }

        public XYZ Center { get; }
        public double RadiusX { get; }
        public double RadiusY { get; }
        internal XYZ XDirection { get; }
        internal XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);

        internal override XYZ PointAt(double t) => Center + XDirection * (RadiusX * Math.Cos(t)) + YDirection * (RadiusY * Math.Sin(t));
        internal override XYZ TangentAt(double t) => YDirection * (RadiusY * Math.Cos(t)) - XDirection * (RadiusX * Math.Sin(t));
        internal override int TessellationCount() => 72;
        internal override double ArcLength(double t0, double t1) => Numeric.Length(this, t0, t1);
        internal override double ClosestParameter(XYZ point) => Numeric.Closest(this, point);

        internal override Curve TransformedCopy(Transform t) =>
            new Ellipse(t.OfPoint(Center), RadiusX, RadiusY, t.OfVector(XDirection), t.OfVector(YDirection),
                        GetEndParameter(0), GetEndParameter(1), IsBound);

        internal override Curve Reversed() =>
            new Ellipse(Center, RadiusX, RadiusY, XDirection, -YDirection, -GetEndParameter(1), -GetEndParameter(0), IsBound);
    }

    /// <summary>A spline through its control points (Catmull-Rom tangents); the parameter runs 0..1.</summary>
    public class HermiteSpline : Curve
    {
        private readonly List<XYZ> m_Points;

        /// <summary>
        /// The tangents here always come from the neighbouring control points, whereas Revit's
        /// HermiteSpline can carry explicit tangents (its Tangents property), which this stub has
        /// no way to hold.
        /// </summary>
        internal HermiteSpline(IList<XYZ> controlPoints) : base(0, 1, true) { m_Points = controlPoints.ToList(); }

        public IList<XYZ> ControlPoints => m_Points.ToList();

        internal override XYZ PointAt(double t)
        {
            int n = m_Points.Count - 1;
            double s = Math.Max(0, Math.Min(1, t)) * n;
            int i = Math.Min((int)Math.Floor(s), n - 1);
            double u = s - i;
            XYZ p0 = m_Points[i], p1 = m_Points[i + 1];
            XYZ m0 = (m_Points[Math.Min(i + 1, n)] - m_Points[Math.Max(i - 1, 0)]) / 2;
            XYZ m1 = (m_Points[Math.Min(i + 2, n)] - m_Points[i]) / 2;
            double u2 = u * u, u3 = u2 * u;
            return p0 * (2 * u3 - 3 * u2 + 1) + m0 * (u3 - 2 * u2 + u) + p1 * (-2 * u3 + 3 * u2) + m1 * (u3 - u2);
        }

        internal override XYZ TangentAt(double t) => (PointAt(Math.Min(1, t + 1e-6)) - PointAt(Math.Max(0, t - 1e-6))) / 2e-6;
        internal override int TessellationCount() => 16 * Math.Max(1, m_Points.Count - 1);
        internal override double ArcLength(double t0, double t1) => Numeric.Length(this, t0, t1);
        internal override double ClosestParameter(XYZ point) => Numeric.Closest(this, point);
        internal override Curve TransformedCopy(Transform t) => new HermiteSpline(m_Points.Select(t.OfPoint).ToList());
        internal override Curve Reversed() => new HermiteSpline(Enumerable.Reverse(m_Points).ToList());
    }

    /// <summary>A (non-rational, clamped, uniform) B-spline of its control points; the parameter runs 0..1.</summary>
    public class NurbSpline : Curve
    {
        private readonly List<XYZ> m_Points;
        private readonly int m_Degree;

        /// <summary>
        /// No weights or knots are kept: every spline here is non-rational with clamped uniform
        /// knots, and its degree is capped at the point count minus one, whereas Revit's NurbSpline
        /// has its own Knots and Weights and may be rational.
        /// </summary>
        internal NurbSpline(IList<XYZ> controlPoints, int degree) : base(0, 1, true)
        {
            m_Points = controlPoints.ToList();
            m_Degree = Math.Min(degree, m_Points.Count - 1);
        }

        public IList<XYZ> CtrlPoints => m_Points.ToList();
        public int Degree => m_Degree;

        internal override XYZ PointAt(double t)
        {
            int n = m_Points.Count - 1, p = m_Degree;
            // clamped uniform knots 0..0, 1/(n-p+1), ..., 1..1
            int spans = n - p + 1;
            Func<int, double> knot = j => j <= p ? 0 : j > n ? 1 : (double)(j - p) / spans;
            double u = Math.Max(0, Math.Min(1, t));
            int k = Math.Min(p + (int)Math.Floor(u * spans), n);
            var d = Enumerable.Range(0, p + 1).Select(j => m_Points[j + k - p]).ToArray();
            for (int r = 1; r <= p; r++)
                for (int j = p; j >= r; j--)
                {
                    int i = j + k - p;
                    double denom = knot(i + p - r + 1) - knot(i);
                    double a = denom == 0 ? 0 : (u - knot(i)) / denom;
                    d[j] = d[j - 1] * (1 - a) + d[j] * a;
                }
            return d[p];
        }

        internal override XYZ TangentAt(double t) => (PointAt(Math.Min(1, t + 1e-6)) - PointAt(Math.Max(0, t - 1e-6))) / 2e-6;
        internal override int TessellationCount() => 16 * Math.Max(1, m_Points.Count - 1);
        internal override double ArcLength(double t0, double t1) => Numeric.Length(this, t0, t1);
        internal override double ClosestParameter(XYZ point) => Numeric.Closest(this, point);
        internal override Curve TransformedCopy(Transform t) => new NurbSpline(m_Points.Select(t.OfPoint).ToList(), m_Degree);
        internal override Curve Reversed() => new NurbSpline(Enumerable.Reverse(m_Points).ToList(), m_Degree);
    }

    /// <summary>Lengths and nearest points of curves without a closed form, by sampling.</summary>
    internal static class Numeric
    {
        /// <summary>
        /// The length is the sum of 256 chords, which falls slightly short on curved stretches,
        /// whereas Revit reports the curve's actual length.
        /// </summary>
        internal static double Length(Curve c, double t0, double t1)
        {
            const int n = 256;
            double sum = 0;
            XYZ last = c.PointAt(t0);
            for (int i = 1; i <= n; i++)
            {
                XYZ p = c.PointAt(t0 + (t1 - t0) * i / n);
                sum += p.DistanceTo(last);
                last = p;
            }
            return sum;
        }

        /// <summary>
        /// Only 513 evenly spaced parameters are tried, so the result is only as fine as one step
        /// of (t1 - t0) / 512, unlike Revit's exact projection onto the curve.
        /// </summary>
        internal static double Closest(Curve c, XYZ point)
        {
            double t0 = c.GetEndParameter(0), t1 = c.GetEndParameter(1), best = t0, bestD = double.MaxValue;
            for (int i = 0; i <= 512; i++)
            {
                double t = t0 + (t1 - t0) * i / 512;
                double d = c.PointAt(t).DistanceTo(point);
                if (d < bestD) { bestD = d; best = t; }
            }
            return best;
        }
    }
}
