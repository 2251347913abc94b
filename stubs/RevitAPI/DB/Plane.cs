// Stand-in for the host's API: a plane: origin, normal and the in-plane axes.
namespace Autodesk.Revit.DB
{
    public class Plane
    {
        private Plane(XYZ origin, XYZ xVec, XYZ yVec, XYZ normal)
        {
            Origin = origin; XVec = xVec; YVec = yVec; Normal = normal;
        }

        public XYZ Origin { get; }
        public XYZ Normal { get; }
        internal XYZ XVec { get; }
        internal XYZ YVec { get; }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin)
        {
            XYZ n = normal.Normalize();
            // an x axis in the plane: the world X unless the normal is (nearly) along it
            XYZ seed = System.Math.Abs(n.DotProduct(XYZ.BasisZ)) > 0.9 ? XYZ.BasisX : XYZ.BasisZ;
            XYZ x = (seed - n * seed.DotProduct(n)).Normalize();
            return new Plane(origin, x, n.CrossProduct(x), n);
        }

        internal static Plane CreateByOriginAndBasis(XYZ origin, XYZ basisX, XYZ basisY) =>
            new Plane(origin, basisX.Normalize(), basisY.Normalize(), basisX.CrossProduct(basisY).Normalize());

        internal static Plane CreateByThreePoints(XYZ point1, XYZ point2, XYZ point3)
        {
            XYZ x = (point2 - point1).Normalize();
            XYZ n = x.CrossProduct(point3 - point1).Normalize();
            return new Plane(point1, x, n.CrossProduct(x), n);
        }

        /// <summary>The signed distance of a point from the plane.</summary>
        internal double SignedDistanceTo(XYZ point) => (point - Origin).DotProduct(Normal);

        /// <summary>The point of the plane nearest the given point.</summary>
        internal XYZ ProjectPoint(XYZ point) => point - Normal * SignedDistanceTo(point);
    }
}
