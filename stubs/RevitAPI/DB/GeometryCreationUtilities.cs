// Stand-in for the host's API: solids made from curve loops (lofts), with their options.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class SolidOptions
    {
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId)
        {
            MaterialId = materialId;
            GraphicsStyleId = graphicsStyleId;
        }

        internal ElementId MaterialId { get; set; }
        internal ElementId GraphicsStyleId { get; set; }
    }

    public static class GeometryCreationUtilities
    {
        /// <summary>A solid lofted through closed profiles (each a curve loop), from the first to the last.</summary>
        public static Solid CreateLoftGeometry(IList<CurveLoop> profileLoops, SolidOptions solidOptions) =>
            Loft.Build(profileLoops, solidOptions);
    }
}
