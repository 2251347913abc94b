// Stand-in for the host's API: the base of geometry (curves, solids, meshes, instances) and the geometry options.
namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
        /// <summary>The id of the graphics style (line style) the geometry is drawn with.</summary>
        internal ElementId GraphicsStyleId { get; set; } = ElementId.InvalidElementId;

        /// <summary>The geometry is shown in the view (all the stand-in's geometry is).</summary>
        internal bool Visibility => true;
    }

    public enum ViewDetailLevel
    {
        Undefined,
        Coarse,
        Medium,
        Fine,
    }

    /// <summary>What geometry to give back from Element.get_Geometry.</summary>
    public class Options
    {
        public bool ComputeReferences { get; set; }
        internal bool IncludeNonVisibleObjects { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Undefined;
        public View View { get; set; }
    }
}
