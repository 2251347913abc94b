// Stand-in for the host's API: options for importing a DWG file into a view.
namespace Autodesk.Revit.DB
{
    public enum ImportColorMode
    {
        Inverted,
        Preserved,
        BlackAndWhite,
    }

    public enum ImportPlacement
    {
        Origin,
        Centered,
        Shared,
    }

    public enum ImportUnit
    {
        Default,
        Foot,
        Inch,
        Meter,
        Decimeter,
        Centimeter,
        Millimeter,
        Custom,
    }

    public class DWGImportOptions
    {
        public ImportColorMode ColorMode { get; set; }
        public double CustomScale { get; set; }
        public bool OrientToView { get; set; }
        public ImportPlacement Placement { get; set; }
        public bool ThisViewOnly { get; set; }
        public ImportUnit Unit { get; set; }
        public bool VisibleLayersOnly { get; set; }
    }
}
