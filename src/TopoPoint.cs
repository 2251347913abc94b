using System.Runtime.InteropServices;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A vertex of a topography surface, numbered within its surface.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class TopoPoint : Eps_Point
    {
        public uint Number;

        public TopoPoint(Eps_Point _Point)
            : base(_Point)
        {
        }

        public TopoPoint(XYZ _Point)
            : base(_Point)
        {
        }
    }
}
