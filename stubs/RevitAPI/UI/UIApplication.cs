// Stand-in for the host's API: the running host session as commands see it, and a document in its UI.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIApplication
    {
        internal UIApplication(ApplicationServices.Application application)
        {
            Application = application;
        }

        public ApplicationServices.Application Application { get; }

        /// <summary>The document in the active window, null when none is open.</summary>
        public UIDocument ActiveUIDocument { get; internal set; }
    }

    public class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection(document);
        }

        public Document Document { get; }

        public Selection.Selection Selection { get; }

        /// <summary>Brings the elements into view; here the host says which ones on its console.</summary>
        public void ShowElements(ElementSet elements)
        {
            var ids = new System.Collections.Generic.List<string>();
            foreach (Element element in elements)
                ids.Add(element.Id.ToString());
            HostPrompts.Say("Showing elements " + string.Join(" ", ids));
        }
    }
}
