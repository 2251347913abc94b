// Stand-in for the host's API: the host application as an add-in sees it at start: its version.
namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
        /// <summary>The release of the host the stand-in stands in for (the one the add-in's RevitVersion names).</summary>
        public string VersionNumber => "2011";
    }
}
