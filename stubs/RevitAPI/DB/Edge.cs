// Stand-in for the host's API: an edge of a solid's face (the curve between two faces).
namespace Autodesk.Revit.DB
{
    public class Edge : GeometryObject
    {
        private readonly Curve m_Curve;

        internal Edge(Curve curve) { m_Curve = curve; }

        internal Curve AsCurve() => m_Curve;
        public System.Collections.Generic.IList<XYZ> Tessellate() => m_Curve.Tessellate();
    }
}
