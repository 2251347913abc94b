// Stand-in for the host's API: an iterator over a collector's elements (Reset, MoveNext, Current).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class FilteredElementIterator
    {
        private readonly IList<Element> m_Elements;
        private int m_Index = -1;

        internal FilteredElementIterator(IList<Element> elements) { m_Elements = elements; }

        public void Reset() => m_Index = -1;
        public bool MoveNext() => ++m_Index < m_Elements.Count;
        public Element Current => m_Index >= 0 && m_Index < m_Elements.Count ? m_Elements[m_Index] : null;
    }
}
