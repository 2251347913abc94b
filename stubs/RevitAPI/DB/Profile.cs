// Stand-in for the host's API: a sketch profile in an element's geometry: a set of curves.
namespace Autodesk.Revit.DB
{
    public class Profile : GeometryObject
    {
        internal Profile(CurveArray curves) { Curves = curves; }

        public CurveArray Curves { get; }
    }
}
