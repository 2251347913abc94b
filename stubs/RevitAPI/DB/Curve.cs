// Stand-in for the host's API: curves (bound or unbound), evaluated by parameter; Line and Arc do exact math.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public abstract class Curve : GeometryObject
    {
        private double m_Start, m_End;

        internal Curve(double startParameter, double endParameter, bool isBound)
        {
            m_Start = startParameter;
            m_End = endParameter;
            IsBound = isBound;
        }

        public bool IsBound { get; private set; }

        /// <summary>A reference to the curve, for dimensions and family forms.</summary>
        public Reference Reference { get; internal set; }

        /// <summary>The point at a raw parameter.</summary>
        internal abstract XYZ PointAt(double parameter);

        /// <summary>The first derivative at a raw parameter.</summary>
        internal abstract XYZ TangentAt(double parameter);

        internal double GetEndParameter(int index) => index == 0 ? m_Start : m_End;

        public XYZ GetEndPoint(int index)
        {
            if (!IsBound)
                throw new Exceptions.InvalidOperationException("The curve is unbound.");
            return PointAt(GetEndParameter(index));
        }

        /// <summary>The point at a parameter; normalized runs 0..1 from the start to the end.</summary>
        internal XYZ Evaluate(double parameter, bool normalized) =>
            PointAt(normalized ? m_Start + parameter * (m_End - m_Start) : parameter);

        internal Transform ComputeDerivatives(double parameter, bool normalized)
        {
            double t = normalized ? m_Start + parameter * (m_End - m_Start) : parameter;
            Transform result = Transform.Identity;
            result.Origin = PointAt(t);
            result.BasisX = TangentAt(t);
            return result;
        }

        /// <summary>The length of the bound curve.</summary>
        public virtual double Length => IsBound ? Math.Abs(ArcLength(m_Start, m_End)) : double.PositiveInfinity;

        internal double ApproximateLength => Length;

        /// <summary>The length between two raw parameters.</summary>
        internal abstract double ArcLength(double t0, double t1);

        /// <summary>Points along the curve, close enough to draw it.</summary>
        public virtual IList<XYZ> Tessellate()
        {
            int n = TessellationCount();
            var points = new List<XYZ>(n + 1);
            for (int i = 0; i <= n; i++)
                points.Add(PointAt(m_Start + (m_End - m_Start) * i / n));
            return points;
        }

        internal virtual int TessellationCount() => 1;

        /// <summary>The nearest point of the curve to a point.</summary>
        public IntersectionResult Project(XYZ point)
        {
            double t = ClosestParameter(point);
            if (IsBound) t = Math.Max(Math.Min(m_Start, m_End), Math.Min(Math.Max(m_Start, m_End), t));
            XYZ p = PointAt(t);
            return new IntersectionResult(p, t, p.DistanceTo(point));
        }

        public double Distance(XYZ point) => Project(point).Distance;

        internal abstract double ClosestParameter(XYZ point);

        internal Curve CreateTransformed(Transform transform)
        {
            Curve c = TransformedCopy(transform);
            c.GraphicsStyleId = GraphicsStyleId;
            return c;
        }

        internal abstract Curve TransformedCopy(Transform transform);

        internal Curve Clone() => CreateTransformed(Transform.Identity);

        internal void MakeBound(double startParameter, double endParameter)
        {
            m_Start = startParameter;
            m_End = endParameter;
            IsBound = true;
        }

        internal void MakeUnbound() => IsBound = false;

        internal Curve CreateReversed() => Reversed();

        internal abstract Curve Reversed();
    }

    /// <summary>A point found on a curve (Curve.Project) or where two curves meet.</summary>
    public class IntersectionResult
    {
        internal IntersectionResult(XYZ point, double parameter, double distance)
        {
            XYZPoint = point;
            Parameter = parameter;
            Distance = distance;
        }

        internal XYZ XYZPoint { get; }
        public double Parameter { get; }
        public double Distance { get; }
    }
}
