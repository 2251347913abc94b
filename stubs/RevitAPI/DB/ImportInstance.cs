// Stand-in for the host's API: an imported drawing (DWG) placed in a view. The stand-in does not read DWG
// files: the instance records the file, the view and the placement, without the drawing's geometry.
namespace Autodesk.Revit.DB
{
    public class ImportInstance : Element
    {
        internal ImportInstance(Document document, string file, View view, DWGImportOptions options) : base(document)
        {
            FilePath = file;
            OwnerViewId = options.ThisViewOnly ? view.Id : ElementId.InvalidElementId;
            Name = System.IO.Path.GetFileName(file);
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_ImportObjectStyles);
            SetLocation(new LocationPoint(XYZ.Zero, 0));
        }

        internal string FilePath { get; }
        internal ElementId OwnerViewId { get; }
    }
}
