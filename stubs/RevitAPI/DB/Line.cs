// Stand-in for the host's API: a straight line, bound (between two points) or unbound; the parameter is the distance from its origin.
using System;

namespace Autodesk.Revit.DB
{
    public class Line : Curve
    {
        private Line(XYZ origin, XYZ direction, double length, bool isBound) : base(0, length, isBound)
        {
            Origin = origin;
            Direction = direction;
        }

        /// <summary>The start point (of a bound line) or a point on the line.</summary>
        public XYZ Origin { get; }

        /// <summary>The unit direction.</summary>
        public XYZ Direction { get; }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            double length = endpoint1.DistanceTo(endpoint2);
            if (length < 0.00256)
                throw new Exceptions.ArgumentException("The curve is too short for the host's tolerance.");
            return new Line(endpoint1, (endpoint2 - endpoint1) / length, length, true);
        }

        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, direction.Normalize(), 1, false);

        internal override XYZ PointAt(double t) => Origin + Direction * t;
        internal override XYZ TangentAt(double t) => Direction;
        internal override double ArcLength(double t0, double t1) => t1 - t0;
        internal override double ClosestParameter(XYZ point) => (point - Origin).DotProduct(Direction);

        internal override Curve TransformedCopy(Transform transform)
        {
            XYZ origin = transform.OfPoint(PointAt(GetEndParameter(0)));
            XYZ direction = transform.OfVector(Direction);
            double scale = direction.GetLength();
            return new Line(origin, direction / scale, (GetEndParameter(1) - GetEndParameter(0)) * scale, IsBound);
        }

        internal override Curve Reversed() => CreateBound(GetEndPoint(1), GetEndPoint(0));
    }
}
