// Stand-in for the host's API: a sketch plane: the plane model curves are drawn on.
namespace Autodesk.Revit.DB
{
    public class SketchPlane : Element
    {
        private SketchPlane(Document document, Plane plane) : base(document)
        {
            m_Plane = plane;
        }

        private readonly Plane m_Plane;

        public Plane GetPlane() => m_Plane;

        public static SketchPlane Create(Document document, Plane plane) =>
            document.AddElement(new SketchPlane(document, plane));

        /// <summary>The horizontal plane at a level's elevation.</summary>
        public static SketchPlane Create(Document document, ElementId levelId)
        {
            var level = document.GetElement(levelId) as Level;
            if (level == null)
                throw new Exceptions.ArgumentException("The id is not the id of a level.");
            var plane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, level.Elevation));
            SketchPlane sp = document.AddElement(new SketchPlane(document, plane));
            sp.Name = level.Name;
            return sp;
        }
    }
}
