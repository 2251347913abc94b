// Stand-in for the host's API: the host's own sets and arrays (ElementSet, CurveArray, ReferenceArray, ...).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>The common part of the host's sets and arrays: a list with Size, IsEmpty, Clear, enumeration.</summary>
    public abstract class APIObjectCollection<T> : IEnumerable
    {
        internal readonly List<T> m_Items = new List<T>();

        public int Size => m_Items.Count;
        public bool IsEmpty => m_Items.Count == 0;
        public void Clear() => m_Items.Clear();
        public IEnumerator GetEnumerator() => m_Items.ToList().GetEnumerator();
    }

    /// <summary>An unordered set: Insert (false when already there), Erase, Contains.</summary>
    public abstract class APIObjectSet<T> : APIObjectCollection<T>
    {
        public bool Insert(T item)
        {
            if (m_Items.Contains(item)) return false;
            m_Items.Add(item);
            return true;
        }

        public int Erase(T item) => m_Items.Remove(item) ? 1 : 0;
        public bool Contains(T item) => m_Items.Contains(item);
    }

    /// <summary>An ordered array: Append, Insert at an index, get_Item / set_Item.</summary>
    public abstract class APIObjectArray<T> : APIObjectCollection<T>
    {
        public void Append(T item) => m_Items.Add(item);
        public void Insert(T item, int index) => m_Items.Insert(index, item);
        public T get_Item(int index) => m_Items[index];

        [System.Runtime.CompilerServices.IndexerName("ItemAt")]
        public T this[int index] { get => m_Items[index]; set => m_Items[index] = value; }
        public void set_Item(int index, T item) => m_Items[index] = item;
    }

    public class ElementSet : APIObjectSet<Element> { }
    public class ParameterSet : APIObjectSet<Parameter> { }
    public class DocumentSet : APIObjectSet<Document> { }
    public class FamilyTypeSet : APIObjectSet<FamilyType> { }
    public class FamilyParameterSet : APIObjectSet<FamilyParameter> { }
    public class PhaseArray : APIObjectArray<Phase> { }
    public class CurveArray : APIObjectArray<Curve> { }
    public class CurveArrArray : APIObjectArray<CurveArray> { }
    public class ModelCurveArray : APIObjectArray<ModelCurve> { }
    public class DetailCurveArray : APIObjectArray<DetailCurve> { }
    public class ReferenceArray : APIObjectArray<Reference> { }
    public class ReferenceArrayArray : APIObjectArray<ReferenceArray> { }
}
