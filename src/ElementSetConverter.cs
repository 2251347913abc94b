/*
 * Copies the ids of a Revit element set, or the items of a geometry enumerator, into new lists in
 * enumeration order.
 */
using Autodesk.Revit.DB;

namespace DraviLix
{
    public static class ElementSetConverter
    {
        public static System.Collections.Generic.List<ElementId> ToIDList(this ElementSet elm_set)
        {
            System.Collections.Generic.List<ElementId> idList = new System.Collections.Generic.List<ElementId>();
            foreach (Element element in elm_set)
            {
                idList.Add(element.Id);
            }

            return idList;
        }

        public static System.Collections.Generic.List<GeometryObject> ToGeometryObjectList(System.Collections.Generic.IEnumerator<GeometryObject> e)
        {
            System.Collections.Generic.List<GeometryObject> geomList = new System.Collections.Generic.List<GeometryObject>();

            // Rewinds first so a partly consumed enumerator still yields every item. Afterwards
            // the enumerator is left past its last item.
            e.Reset();

            while (e.MoveNext())
            {
                geomList.Add(e.Current);
            }
            return geomList;
        }
    }
}
