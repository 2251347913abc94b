// Stand-in for the host's API: a circular arc (or circle); the parameter is the angle about the center from
// XDirection towards YDirection, counter-clockwise about Normal.
using System;

namespace Autodesk.Revit.DB
{
    public class Arc : Curve
    {
        private Arc(XYZ center, double radius, XYZ xDirection, XYZ yDirection, double startAngle, double endAngle, bool isBound)
            : base(startAngle, endAngle, isBound)
        {
            Center = center;
            Radius = radius;
            XDirection = xDirection;
            YDirection = yDirection;
        }

        public XYZ Center { get; }
        public double Radius { get; }
        internal XYZ XDirection { get; }
        internal XYZ YDirection { get; }
        public XYZ Normal => XDirection.CrossProduct(YDirection);

        /// <summary>The arc from one end through a point on it to the other end.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            XYZ a = end0, b = pointOnArc, c = end1;
            XYZ ab = b - a, ac = c - a;
            XYZ n = ab.CrossProduct(ac);
            if (n.GetLength() < 1e-9)
                throw new Exceptions.ArgumentException("The points are collinear: no arc passes through them.");
            // center of the circle through a, b, c
            XYZ center = a + (n.CrossProduct(ab) * ac.DotProduct(ac) + ac.CrossProduct(n) * ab.DotProduct(ab)) / (2 * n.DotProduct(n));
            double radius = center.DistanceTo(a);
            n = n.Normalize();
            // a -> b -> c turns counter-clockwise about n
            XYZ x = (a - center).Normalize();
            XYZ y = n.CrossProduct(x);
            double endAngle = AngleOf(c - center, x, y);
            return new Arc(center, radius, x, y, 0, endAngle, true);
        }

        // A whole turn is a circle: an arc without bounds (the add-in tells circles by IsBound).
        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) =>
            new Arc(plane.Origin, radius, plane.XVec, plane.YVec, startAngle, endAngle, !IsWholeTurn(startAngle, endAngle));

        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis) =>
            new Arc(center, radius, xAxis.Normalize(), yAxis.Normalize(), startAngle, endAngle, !IsWholeTurn(startAngle, endAngle));

        private static bool IsWholeTurn(double startAngle, double endAngle) => Math.Abs(endAngle - startAngle) >= 2 * Math.PI - 1e-9;

        /// <summary>The angle (0..2pi) of a vector in the arc's plane.</summary>
        private static double AngleOf(XYZ v, XYZ x, XYZ y)
        {
            double angle = Math.Atan2(v.DotProduct(y), v.DotProduct(x));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        internal override XYZ PointAt(double t) => Center + (XDirection * Math.Cos(t) + YDirection * Math.Sin(t)) * Radius;
        internal override XYZ TangentAt(double t) => (YDirection * Math.Cos(t) - XDirection * Math.Sin(t)) * Radius;
        internal override double ArcLength(double t0, double t1) => (t1 - t0) * Radius;

        internal override double ClosestParameter(XYZ point)
        {
            double start = GetEndParameter(0), end = GetEndParameter(1);
            double angle = AngleOf(point - Center, XDirection, YDirection);
            while (angle < start) angle += 2 * Math.PI;
            if (angle <= end) return angle;
            // outside the arc: the nearer end
            double toEnd = angle - end, toStart = start + 2 * Math.PI - angle;
            return toEnd < toStart ? end : start;
        }

        internal override int TessellationCount() =>
            Math.Max(2, (int)Math.Ceiling(Math.Abs(GetEndParameter(1) - GetEndParameter(0)) / (Math.PI / 36)));

        internal override Curve TransformedCopy(Transform transform)
        {
            XYZ x = transform.OfVector(XDirection);
            double scale = x.GetLength();
            var arc = new Arc(transform.OfPoint(Center), Radius * scale, x / scale, transform.OfVector(YDirection) / scale,
                              GetEndParameter(0), GetEndParameter(1), IsBound);
            return arc;
        }

        internal override Curve Reversed() =>
            new Arc(Center, Radius, XDirection, -YDirection, -GetEndParameter(1), -GetEndParameter(0), IsBound);
    }
}
