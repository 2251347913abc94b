// Stand-in for the host's API: a rigid (or scaled) transform: origin and three basis vectors.
using System;

namespace Autodesk.Revit.DB
{
    public class Transform
    {
        internal Transform(Transform source)
        {
            Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
        }

        private Transform(XYZ origin, XYZ x, XYZ y, XYZ z)
        {
            Origin = origin; BasisX = x; BasisY = y; BasisZ = z;
        }

        public XYZ Origin { get; set; }
        internal XYZ BasisX { get; set; }
        internal XYZ BasisY { get; set; }
        internal XYZ BasisZ { get; set; }

        internal static Transform Identity => new Transform(XYZ.Zero, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        internal bool IsIdentity => Origin.IsZeroLength() && BasisX.IsAlmostEqualTo(XYZ.BasisX)
                                  && BasisY.IsAlmostEqualTo(XYZ.BasisY) && BasisZ.IsAlmostEqualTo(XYZ.BasisZ);

        internal static Transform CreateTranslation(XYZ vector) => new Transform(vector, XYZ.BasisX, XYZ.BasisY, XYZ.BasisZ);

        /// <summary>A rotation by an angle (radians, right hand) about an axis through the origin.</summary>
        internal static Transform CreateRotation(XYZ axis, double angle) => CreateRotationAtPoint(axis, angle, XYZ.Zero);

        internal static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ point)
        {
            XYZ u = axis.Normalize();
            Func<XYZ, XYZ> rot = v => v * Math.Cos(angle) + u.CrossProduct(v) * Math.Sin(angle) + u * (u.DotProduct(v) * (1 - Math.Cos(angle)));
            XYZ x = rot(XYZ.BasisX), y = rot(XYZ.BasisY), z = rot(XYZ.BasisZ);
            // p' = R(p - point) + point  =>  origin = point - R(point)
            XYZ origin = point - (x * point.X + y * point.Y + z * point.Z);
            return new Transform(origin, x, y, z);
        }

        internal XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        internal XYZ OfPoint(XYZ p) => Origin + OfVector(p);

        /// <summary>This transform applied after the given one.</summary>
        internal Transform Multiply(Transform right) =>
            new Transform(OfPoint(right.Origin), OfVector(right.BasisX), OfVector(right.BasisY), OfVector(right.BasisZ));


        internal Transform Inverse
        {
            get
            {
                // inverse of the 3x3 matrix [X Y Z] (columns) by cofactors
                XYZ a = BasisX, b = BasisY, c = BasisZ;
                XYZ r0 = b.CrossProduct(c), r1 = c.CrossProduct(a), r2 = a.CrossProduct(b);
                double det = a.DotProduct(r0);
                r0 = r0 / det; r1 = r1 / det; r2 = r2 / det;
                // rows r0, r1, r2 of the inverse; its columns:
                var x = new XYZ(r0.X, r1.X, r2.X);
                var y = new XYZ(r0.Y, r1.Y, r2.Y);
                var z = new XYZ(r0.Z, r1.Z, r2.Z);
                var inv = new Transform(XYZ.Zero, x, y, z);
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
    }
}
