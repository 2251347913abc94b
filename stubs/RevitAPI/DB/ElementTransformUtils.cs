// Stand-in for the host's API: moving (and rotating) elements.
namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
        {
            Element e = document.GetElement(elementToMove);
            if (e == null)
                throw new Exceptions.ArgumentException("The element does not exist in the document.");
            e.MoveBy(translation);
        }
    }
}
