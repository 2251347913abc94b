// Marshalled layout (LayoutKind.Sequential, the engine's arc record):
//   Eps_Point StartPnt;   (double x, y, z)
//   Eps_Point EndPnt;     (double x, y, z)
//   Eps_Point RadiusPnt;  (double x, y, z)     the centre
//   double Radius;
//   double Delta;       sweep in radians, 0 to 2*PI
//   int Direction;      -1 clockwise, 1 counter-clockwise
//                       96 bytes with the padding after Direction
using System.Runtime.InteropServices;

namespace DraviLix
{
    /// <summary>
    /// The arc record the engine reads and writes. Eps_Arc adds behaviour but no marshalled
    /// field, so arrays of Eps_Arc are written at the stride of BaseArc.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BaseArc
    {
        public Eps_Point StartPnt = new Eps_Point();
        public Eps_Point EndPnt = new Eps_Point();
        public Eps_Point RadiusPnt = new Eps_Point();
        public double Radius;
        public double Delta;
        public int Direction = RevitDefines.EPC_COUNTERCLOCKWISE;

        /// <summary>
        /// Same end points and centre in plan, radius, sweep and direction within the point
        /// tolerance (as Eps_Line.IsEqual).
        /// </summary>
        public bool IsEqual(BaseArc _Arc)
        {
            return _Arc != null
                && EPShared.eplGeoE_ArePntsDuplicates2D(StartPnt, _Arc.StartPnt, RevitDefines.EPC_TOL_POINTS)
                && EPShared.eplGeoE_ArePntsDuplicates2D(EndPnt, _Arc.EndPnt, RevitDefines.EPC_TOL_POINTS)
                && EPShared.eplGeoE_ArePntsDuplicates2D(RadiusPnt, _Arc.RadiusPnt, RevitDefines.EPC_TOL_POINTS)
                && RevitDefines.EQ(Radius, _Arc.Radius, RevitDefines.EPC_TOL_POINTS)
                && RevitDefines.EQ(Delta, _Arc.Delta, RevitDefines.EPC_TOL_POINTS)
                && Direction == _Arc.Direction;
        }
    }
}
