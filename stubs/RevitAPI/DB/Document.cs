// Stand-in for the host's API: a project or family document, the in-memory model.
//
// The model, in short (for everyone adding members):
// - A Document holds its live elements by id (m_Elements) and by unique id. An element joins its document
//   through Document.AddElement (which gives it an Id and UniqueId); Document.Delete takes it (and the
//   elements that depend on it, Element.GetDependentIds) out again.
// - Every change to the model goes through Document.Record(undo): it throws the host's
//   ModificationOutsideTransactionException when no Transaction is open, and keeps the undo action so a
//   RollBack (Transaction, SubTransaction, TransactionGroup) really undoes creations, changes and deletions.
//   So: a member that changes state first calls Record(() => <restore the old state>) and then changes it.
//   Document.Loading (set while the host or a family file fills a document) turns recording off.
// - Parameters (Parameter.cs) live on their element (Element.AddParameter); built-in ones carry their
//   BuiltInParameter, computed ones a getter. An instance of a family gets the family's instance parameters,
//   valued from its type's; LookupParameter on an instance does not look at the type.
// - Family documents (IsFamilyDocument) have a FamilyManager and an OwnerFamily; they are read from and
//   written to the stand-in's family file (FamilyFile.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Exceptions;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        internal readonly Dictionary<int, Element> m_Elements = new Dictionary<int, Element>();
        private readonly Dictionary<string, Element> m_ByUniqueId = new Dictionary<string, Element>();
        private int m_NextId = 100000;
        private Units m_Units;

        // transactions: the undo log of the open transaction (and of the open group), and what is open
        internal readonly List<Action> m_UndoLog = new List<Action>();
        internal Transaction m_OpenTransaction;
        internal readonly List<SubTransaction> m_OpenSubTransactions = new List<SubTransaction>();
        internal readonly List<TransactionGroup> m_OpenGroups = new List<TransactionGroup>();
        internal readonly List<FailureMessage> m_PostedFailures = new List<FailureMessage>();
        internal Architecture.TopographyEditScope m_TopographyEditScope;
        /// <summary>The ids of the elements created or changed in the open transaction.</summary>
        internal readonly HashSet<int> m_Touched = new HashSet<int>();
        /// <summary>What the open transaction added, deleted and moved (for the updaters, UpdaterRegistry).</summary>
        internal readonly List<Element> m_Added = new List<Element>(), m_Removed = new List<Element>();
        internal readonly HashSet<int> m_GeometryChanged = new HashSet<int>();

        internal Document(Application application, bool isFamilyDocument, string title, DisplayUnit unitSystem)
        {
            Application = application;
            IsFamilyDocument = isFamilyDocument;
            m_Title = title;
            PathName = "";
            DisplayUnitSystem = unitSystem;
            m_Units = new Units(unitSystem);
            Settings = new Settings(this);
            ParameterBindings = new BindingMap(this);
            Create = new Creation.Document(this);
            if (isFamilyDocument)
            {
                FamilyCreate = new Creation.FamilyItemFactory(this);
                FamilyManager = new FamilyManager(this);
            }
            application?.m_Documents.Add(this);
        }

        /// <summary>True while the host (or a file being read) fills the document: changes are not recorded.</summary>
        internal bool Loading { get; set; }

        public Application Application { get; }
        public string PathName { get; internal set; }

        private string m_Title;
        /// <summary>The file name without its folder and extension once saved, else the name given at creation.</summary>
        public string Title => string.IsNullOrEmpty(PathName) ? m_Title : System.IO.Path.GetFileNameWithoutExtension(PathName);

        public bool IsFamilyDocument { get; }
        public bool IsWorkshared => false;
        internal bool IsModifiable => m_OpenTransaction != null || Loading;
        public bool IsModified { get; internal set; }

        public Creation.Document Create { get; }
        public Creation.FamilyItemFactory FamilyCreate { get; }
        public FamilyManager FamilyManager { get; }
        public Settings Settings { get; }
        public BindingMap ParameterBindings { get; }

        /// <summary>In a family document: the family it defines.</summary>
        public Family OwnerFamily { get; internal set; }

        public View ActiveView { get; internal set; }

        public DisplayUnit DisplayUnitSystem { get; internal set; }
        public Units GetUnits() => m_Units;

        public PhaseArray Phases
        {
            get
            {
                var phases = new PhaseArray();
                foreach (Phase p in m_Elements.Values.OfType<Phase>().OrderBy(p => p.m_Sequence))
                    phases.Append(p);
                return phases;
            }
        }

        public Element GetElement(ElementId id)
        {
            Element e;
            return !ReferenceEquals(id, null) && m_Elements.TryGetValue(id.IntegerValue, out e) ? e : null;
        }

        public Element GetElement(string uniqueId)
        {
            Element e;
            return uniqueId != null && m_ByUniqueId.TryGetValue(uniqueId, out e) ? e : null;
        }

        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        /// <summary>Deletes the element and what depends on it; returns the ids deleted.</summary>
        public ICollection<ElementId> Delete(ElementId elementId)
        {
            var deleted = new List<ElementId>();
            Element e = GetElement(elementId);
            if (e == null)
                throw new Exceptions.ArgumentException("The element does not exist in the document.");
            DeleteElement(e, deleted);
            return deleted;
        }

        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            var deleted = new List<ElementId>();
            foreach (ElementId id in elementIds.ToList())
            {
                Element e = GetElement(id);
                if (e != null) DeleteElement(e, deleted);
            }
            return deleted;
        }

        private void DeleteElement(Element e, List<ElementId> deleted)
        {
            if (!m_Elements.ContainsKey(e.Id.IntegerValue)) return;
            foreach (ElementId dep in e.GetDependentIds())
            {
                Element d = GetElement(dep);
                if (d != null && d != e) DeleteElement(d, deleted);
            }
            Record(() => Register(e));
            if (!Loading) m_Removed.Add(e);
            Unregister(e);
            deleted.Add(e.Id);
        }

        /// <summary>The phase new elements are created in: the last phase (the views show it), if the document has phases.</summary>
        internal ElementId NewElementPhaseId()
        {
            PhaseArray phases = Phases;
            return phases.IsEmpty ? ElementId.InvalidElementId : phases.get_Item(phases.Size - 1).Id;
        }

        /// <summary>A new id for something that is not an element (a subcategory).</summary>
        internal ElementId NewId() => new ElementId(m_NextId++);

        /// <summary>Brings the model up to date; the stand-in's elements are always up to date.</summary>
        public void Regenerate() { }

        // ---- the model underneath ----

        /// <summary>Adds a new element to the document (gives it its ids); undone by a roll back.</summary>
        internal T AddElement<T>(T e) where T : Element => AddElement(e, true);

        /// <summary>recorded false: an element the host always has, made when first asked for (not undone).</summary>
        internal T AddElement<T>(T e, bool recorded) where T : Element
        {
            e.Id = new ElementId(m_NextId++);
            e.UniqueId = Guid.NewGuid().ToString() + "-" + e.Id.IntegerValue.ToString("x8");
            if (recorded) Record(() => Unregister(e), e);
            if (recorded && !Loading) m_Added.Add(e);
            Register(e);
            ParameterBindings.AttachAll(e);
            return e;
        }

        private void Register(Element e)
        {
            m_Elements[e.Id.IntegerValue] = e;
            m_ByUniqueId[e.m_UniqueId] = e;
            e.m_Deleted = false;
        }

        private void Unregister(Element e)
        {
            m_Elements.Remove(e.Id.IntegerValue);
            m_ByUniqueId.Remove(e.m_UniqueId);
            e.m_Deleted = true;
        }

        /// <summary>The live elements, in the order of their ids.</summary>
        internal IEnumerable<Element> Elements => m_Elements.Values.OrderBy(e => e.Id.IntegerValue).ToList();

        internal void CheckModifiable()
        {
            if (!IsModifiable)
                throw new ModificationOutsideTransactionException("Attempt to modify the model outside of transaction.");
        }

        /// <summary>Every change calls this first with the action that undoes it.</summary>
        internal void Record(Action undo, Element changed = null)
        {
            if (Loading) return;
            CheckModifiable();
            m_UndoLog.Add(undo);
            IsModified = true;
            if (changed != null) m_Touched.Add(changed.Id.IntegerValue);
        }

        /// <summary>Runs the undo actions back to the given mark (a position in the undo log).</summary>
        internal void UndoTo(int mark)
        {
            while (m_UndoLog.Count > mark)
            {
                Action undo = m_UndoLog[m_UndoLog.Count - 1];
                m_UndoLog.RemoveAt(m_UndoLog.Count - 1);
                undo();
            }
        }

        /// <summary>The failures the model finds when a transaction commits: instances of a type placed twice in one
        /// place, where one of them was placed or changed in the transaction.</summary>
        internal void PostModelFailures()
        {
            var duplicates = m_Elements.Values.OfType<FamilyInstance>().Where(fi => fi.Location is LocationPoint)
                .GroupBy(fi => fi.Symbol.Id.IntegerValue + "|" + ((LocationPoint)fi.Location).Point.ToString() + "|"
                               + Math.Round(((LocationPoint)fi.Location).Rotation, 6))
                .Where(g => g.Count() > 1 && g.Any(fi => m_Touched.Contains(fi.Id.IntegerValue)));
            foreach (var g in duplicates)
                PostFailure(new FailureMessage(BuiltInFailures.OverlapFailures.DuplicateInstances, FailureSeverity.Warning,
                    "There are identical instances in the same place. This will result in double counting in schedules.",
                    g.Select(fi => fi.Id)));
        }

        /// <summary>The failure (warning or error) the model posts for the open transaction's commit.</summary>
        internal void PostFailure(FailureMessage message)
        {
            if (m_OpenTransaction != null) m_PostedFailures.Add(message);
        }
    }
}
