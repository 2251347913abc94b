// Stand-in for the host's API: where an element is: a point (with rotation) or a curve.
namespace Autodesk.Revit.DB
{
    public class Location
    {
        internal Element m_Element;

        /// <summary>Moves the element by a vector.</summary>
        public virtual bool Move(XYZ translation) => false;

        /// <summary>Rotates the element about an axis (a bound line) by an angle in radians.</summary>
        public virtual bool Rotate(Line axis, double angle) => false;
    }

    public class LocationPoint : Location
    {
        private XYZ m_Point;
        private double m_Rotation;

        internal LocationPoint(XYZ point, double rotation)
        {
            m_Point = point;
            m_Rotation = rotation;
        }

        public XYZ Point
        {
            get => m_Point;
            set { XYZ old = m_Point; m_Element?.RecordGeometry(() => m_Point = old); m_Point = value; }
        }

        /// <summary>The rotation about the Z axis, in radians.</summary>
        public double Rotation => m_Rotation;

        public override bool Move(XYZ translation)
        {
            Point = m_Point + translation;
            return true;
        }

        public override bool Rotate(Line axis, double angle)
        {
            XYZ oldPoint = m_Point;
            double oldRotation = m_Rotation;
            m_Element?.RecordGeometry(() => { m_Point = oldPoint; m_Rotation = oldRotation; });
            m_Point = Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin).OfPoint(m_Point);
            if (axis.Direction.Z < 0) angle = -angle;
            m_Rotation += angle;
            return true;
        }
    }

    public class LocationCurve : Location
    {
        private Curve m_Curve;

        internal LocationCurve(Curve curve) { m_Curve = curve; }

        public Curve Curve
        {
            get => m_Curve;
            set { Curve old = m_Curve; m_Element?.RecordGeometry(() => m_Curve = old); m_Curve = value; }
        }

        public override bool Move(XYZ translation)
        {
            Curve = m_Curve.CreateTransformed(Transform.CreateTranslation(translation));
            return true;
        }

        public override bool Rotate(Line axis, double angle)
        {
            Curve = m_Curve.CreateTransformed(Transform.CreateRotationAtPoint(axis.Direction, angle, axis.Origin));
            return true;
        }
    }
}
