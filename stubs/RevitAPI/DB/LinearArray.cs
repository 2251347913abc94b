// Stand-in for the host's API: copying elements in a row (a linear array without an array element).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum ArrayAnchorMember
    {
        Second,
        Last,
    }

    public static class LinearArray
    {
        /// <summary>Copies the elements count-1 times along the translation (Second: each copy one step further;
        /// Last: the steps divide the translation); returns the copies' ids.</summary>
        public static ICollection<ElementId> ArrayElementsWithoutAssociation(Document document, View view, ICollection<ElementId> elementIds,
                                                                             int count, XYZ translation, ArrayAnchorMember anchorMember)
        {
            if (count < 2)
                throw new Exceptions.ArgumentException("The count must be at least 2.");
            XYZ step = anchorMember == ArrayAnchorMember.Second ? translation : translation / (count - 1);
            var copies = new List<ElementId>();
            for (int i = 1; i < count; i++)
                foreach (ElementId id in elementIds)
                {
                    Element e = document.GetElement(id);
                    if (e == null)
                        throw new Exceptions.ArgumentException("The element does not exist in the document.");
                    Element copy = e.CopyElement();
                    document.AddElement(copy);
                    copy.MoveBy(step * i);
                    copies.Add(copy.Id);
                }
            return copies;
        }
    }
}
