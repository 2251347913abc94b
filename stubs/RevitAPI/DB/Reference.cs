// Stand-in for the host's API: a reference to an element or to a piece of its geometry (a curve of a model line).
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element)
        {
            ElementId = element.Id;
        }

        internal Reference(ElementId elementId, GeometryObject geometry, XYZ globalPoint)
        {
            ElementId = elementId;
            m_Geometry = geometry;
            GlobalPoint = globalPoint;
        }

        internal readonly GeometryObject m_Geometry;

        public ElementId ElementId { get; }

        /// <summary>The point picked (for references from a pick), else null.</summary>
        internal XYZ GlobalPoint { get; }
    }
}
