// Stand-in for the host's API: finds a document's elements by class, category and filters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document m_Document;
        private readonly List<Func<Element, bool>> m_Filters = new List<Func<Element, bool>>();
        private List<Element> m_Source;   // null: the document's elements

        public FilteredElementCollector(Document document)
        {
            m_Document = document;
        }

        /// <summary>The elements seen in a view: its own and the model's, less what it hides.</summary>
        public FilteredElementCollector(Document document, ElementId viewId)
        {
            m_Document = document;
            var view = document.GetElement(viewId) as View;
            if (view == null)
                throw new Exceptions.ArgumentException("The id is not the id of a view.");
            m_Filters.Add(e => !(e is View) && !(e is ElementType) && !view.m_HiddenElements.Contains(e.Id.IntegerValue)
                               && (e.Category == null || !view.m_HiddenCategories.Contains(e.Category.Id.IntegerValue))
                               && (OwnerViewOf(e) == null || OwnerViewOf(e) == viewId));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds)
        {
            m_Document = document;
            var ids = new HashSet<int>(elementIds.Select(id => id.IntegerValue));
            m_Filters.Add(e => ids.Contains(e.Id.IntegerValue));
        }

        private static ElementId OwnerViewOf(Element e) =>
            e is DetailCurve d ? d.OwnerViewId : e is TextNote t ? t.OwnerViewId : null;

        /// <summary>Elements of the class (or a class derived from it).</summary>
        public FilteredElementCollector OfClass(Type type)
        {
            m_Filters.Add(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            m_Filters.Add(e => e.Category != null && e.Category.Id.IntegerValue == (int)category);
            return this;
        }

        internal FilteredElementCollector OfCategoryId(ElementId categoryId)
        {
            m_Filters.Add(e => e.Category != null && e.Category.Id == categoryId);
            return this;
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            m_Filters.Add(filter.Passes);
            return this;
        }

        internal FilteredElementCollector WhereElementIsElementType()
        {
            m_Filters.Add(e => e is ElementType);
            return this;
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            m_Filters.Add(e => !(e is ElementType));
            return this;
        }

        /// <summary>Elements not owned by a view (model elements).</summary>
        public FilteredElementCollector WhereElementIsViewIndependent()
        {
            m_Filters.Add(e => OwnerViewOf(e) == null);
            return this;
        }

        /// <summary>Adds the elements of another collector (an "or").</summary>
        public FilteredElementCollector UnionWith(FilteredElementCollector other)
        {
            m_Source = Matching().Union(other.Matching()).ToList();
            m_Filters.Clear();
            return this;
        }

        /// <summary>
        /// With no filter applied, this stub gives every valid element of the document, unlike
        /// Revit, which throws. It also sorts the elements by id, an order Revit does not promise.
        /// </summary>
        private IEnumerable<Element> Matching() =>
            (m_Source ?? m_Document.Elements).Where(e => e.IsValidObject && m_Filters.All(f => f(e))).OrderBy(e => e.Id.IntegerValue);

        public IList<Element> ToElements() => Matching().ToList();
        internal ICollection<ElementId> ToElementIds() => Matching().Select(e => e.Id).ToList();
        public Element FirstElement() => Matching().FirstOrDefault();
        internal ElementId FirstElementId() => FirstElement()?.Id ?? ElementId.InvalidElementId;
        internal int GetElementCount() => Matching().Count();
        public FilteredElementIterator GetElementIterator() => new FilteredElementIterator(ToElements());

        public IEnumerator<Element> GetEnumerator() => Matching().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    public class ElementCategoryFilter : ElementFilter
    {
        private readonly int m_CategoryId;

        public ElementCategoryFilter(BuiltInCategory category) { m_CategoryId = (int)category; }
        public ElementCategoryFilter(ElementId categoryId) { m_CategoryId = categoryId.IntegerValue; }

        internal override bool Passes(Element e) => e.Category != null && e.Category.Id.IntegerValue == m_CategoryId;
    }

    /// <summary>Passes the elements that pass any of the filters.</summary>
    public class LogicalOrFilter : ElementFilter
    {
        private readonly List<ElementFilter> m_Filters;

        public LogicalOrFilter(IList<ElementFilter> filters) { m_Filters = filters.ToList(); }

        internal override bool Passes(Element e) => m_Filters.Any(f => f.Passes(e));
    }
}
