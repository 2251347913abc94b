// Marshalled layout (LayoutKind.Sequential, read by the grading engine as a point):
//   double x; double y; double z;            24 bytes
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A point of the add-in's own geometry. It is a class, so callers compare it with null, and
    /// it is marshalled to the engine as three doubles.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class Eps_Point
    {
        public double x;
        public double y;
        public double z;

        public Eps_Point()
        {
        }

        public Eps_Point(double _dX, double _dY, double _dZ)
        {
            x = _dX;
            y = _dY;
            z = _dZ;
        }

        public Eps_Point(Eps_Point _Point)
        {
            x = _Point.x;
            y = _Point.y;
            z = _Point.z;
        }

        public Eps_Point(XYZ _Point)
        {
            x = _Point.X;
            y = _Point.Y;
            z = _Point.Z;
        }

        /// <summary>
        /// The point as a host point.
        /// </summary>
        public XYZ XYZ
        {
            get { return new XYZ(x, y, z); }
        }

        /// <summary>
        /// The point as a host point on the zero plane (z is 0).
        /// </summary>
        public XYZ XY
        {
            get { return new XYZ(x, y, 0.0); }
        }

        /// <summary>
        /// Same x, y and z within the point tolerance.
        /// </summary>
        public bool IsEqual(Eps_Point _Point)
        {
            return _Point != null && EPShared.eplGeoE_ArePntsDuplicates3D(this, _Point, RevitDefines.EPC_TOL_POINTS);
        }
    }
}
