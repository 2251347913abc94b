// Stand-in for the host's API: options of Document.SaveAs.
namespace Autodesk.Revit.DB
{
    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
    }
}
