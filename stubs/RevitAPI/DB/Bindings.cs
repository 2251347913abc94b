// Stand-in for the host's API: project parameters: a (shared) definition bound to categories, for their types
// (TypeBinding); the types of those categories get the parameter.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CategorySet : APIObjectSet<Category> { }

    public abstract class Binding { }

    public abstract class ElementBinding : Binding
    {
        internal ElementBinding(CategorySet categories) { Categories = categories; }

        public CategorySet Categories { get; set; }

        /// <summary>The binding gives the element the parameter.</summary>
        internal bool Covers(Element e) =>
            e.Category != null && Categories.m_Items.Any(c => c.Id == e.Category.Id) && ((e is ElementType) == (this is TypeBinding));
    }

    public class TypeBinding : ElementBinding
    {
        public TypeBinding(CategorySet categories) : base(categories) { }
    }

    /// <summary>The document's project parameters (Document.ParameterBindings).</summary>
    public class BindingMap : IEnumerable
    {
        private readonly Document m_Document;
        internal readonly Dictionary<Definition, ElementBinding> m_Map = new Dictionary<Definition, ElementBinding>();

        internal BindingMap(Document document) { m_Document = document; }

        public int Size => m_Map.Count;
        public bool Contains(Definition key) => m_Map.ContainsKey(key);
        public Binding get_Item(Definition key) => m_Map.TryGetValue(key, out ElementBinding b) ? b : null;

        /// <summary>Binds the definition; false when it is bound already.</summary>
        public bool Insert(Definition key, Binding item)
        {
            if (m_Map.ContainsKey(key) || m_Map.Keys.Any(d => d.Name == key.Name)) return false;
            var binding = (ElementBinding)item;
            m_Document.Record(() => m_Map.Remove(key));
            m_Map[key] = binding;
            foreach (Element e in m_Document.Elements) Attach(e, key, binding);
            return true;
        }

        /// <summary>Gives a new element the bound parameters that cover it.</summary>
        internal void AttachAll(Element e)
        {
            foreach (var kv in m_Map) Attach(e, kv.Key, kv.Value);
        }

        private void Attach(Element e, Definition definition, ElementBinding binding)
        {
            if (!binding.Covers(e) || e.m_Parameters.Any(p => p.Definition == definition)) return;
            Parameter p = e.AddParameter(definition, Definition.StorageTypeOf(definition.ParameterType), null);
            m_Document.Record(() => e.m_Parameters.Remove(p));
        }

        public IEnumerator GetEnumerator() => m_Map.Keys.ToList().GetEnumerator();
    }
}
