// Stand-in for the host's API: an element of a document (the base of every model object).
//
// An element is made with its document (new X(doc, ...)) and joins it through doc.AddElement(x), which gives
// it Id and UniqueId. A member that changes an element first calls Record(() => <restore>) (Document.cs).
// Parameters: AddParameter gives the element a parameter (built-in, by name, or computed by a getter).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Element
    {
        internal readonly List<Parameter> m_Parameters = new List<Parameter>();
        internal bool m_Deleted;
        private string m_Name = "";
        private ElementId m_CreatedPhaseId = ElementId.InvalidElementId;
        private ElementId m_DemolishedPhaseId = ElementId.InvalidElementId;
        private Location m_Location;

        internal Element(Document document)
        {
            Document = document;
            Id = ElementId.InvalidElementId;
            UniqueId = "";
        }

        public Document Document { get; }
        public ElementId Id { get; internal set; }
        internal string m_UniqueId;
        /// <summary>The element's unique id; a deleted element throws, as the host does.</summary>
        public string UniqueId { get { CheckValid(); return m_UniqueId; } internal set => m_UniqueId = value; }

        /// <summary>Members of a deleted element throw the host's InvalidObjectException.</summary>
        internal void CheckValid()
        {
            if (m_Deleted)
                throw new Exceptions.InvalidObjectException("The referenced object is not valid, possibly because it has been deleted from the database, or its creation was undone.");
        }

        /// <summary>False once the element is deleted (or its creation rolled back).</summary>
        internal bool IsValidObject => !m_Deleted;

        public virtual string Name
        {
            get { CheckValid(); return m_Name; }
            set
            {
                string old = m_Name;
                Record(() => m_Name = old);
                m_Name = value ?? "";
            }
        }

        private Category m_Category;
        public virtual Category Category
        {
            get { CheckValid(); return m_Category; }
            internal set => m_Category = value;
        }

        public virtual Location Location
        {
            get { CheckValid(); return m_Location; }
        }

        /// <summary>Sets the element's location (a LocationPoint or LocationCurve owned by it).</summary>
        internal void SetLocation(Location location)
        {
            Location old = m_Location;
            Record(() => m_Location = old);
            m_Location = location;
            if (location != null) location.m_Element = this;
        }

        /// <summary>The phase the element is created in (its PHASE_CREATED parameter where it has one).</summary>
        public ElementId CreatedPhaseId
        {
            get => get_Parameter(BuiltInParameter.PHASE_CREATED)?.AsElementId() ?? m_CreatedPhaseId;
            set
            {
                Parameter p = get_Parameter(BuiltInParameter.PHASE_CREATED);
                if (p != null) { p.SetInternal(value); return; }
                ElementId old = m_CreatedPhaseId; Record(() => m_CreatedPhaseId = old); m_CreatedPhaseId = value;
            }
        }

        public ElementId DemolishedPhaseId
        {
            get => get_Parameter(BuiltInParameter.PHASE_DEMOLISHED)?.AsElementId() ?? m_DemolishedPhaseId;
            set
            {
                Parameter p = get_Parameter(BuiltInParameter.PHASE_DEMOLISHED);
                if (p != null) { p.SetInternal(value); return; }
                ElementId old = m_DemolishedPhaseId; Record(() => m_DemolishedPhaseId = old); m_DemolishedPhaseId = value;
            }
        }

        /// <summary>Hidden in the view (by element, not by category).</summary>
        public bool IsHidden(View view) => view.m_HiddenElements.Contains(Id.IntegerValue);

        /// <summary>The level the element is on (if any).</summary>
        public virtual ElementId LevelId => ElementId.InvalidElementId;

        /// <summary>The element's type (a FamilySymbol, a TextNoteType, ...) or an invalid id.</summary>
        internal virtual ElementId GetTypeId() => ElementId.InvalidElementId;

        internal virtual void ChangeTypeId(ElementId typeId) =>
            throw new Exceptions.InvalidOperationException("The element has no type to change.");

        // ---- parameters ----

        public ParameterSet Parameters
        {
            get
            {
                var set = new ParameterSet();
                foreach (Parameter p in m_Parameters) set.Insert(p);
                return set;
            }
        }

        /// <summary>The first parameter with the given name, or null.</summary>
        public Parameter LookupParameter(string name)
        {
            CheckValid();
            return m_Parameters.FirstOrDefault(p => p.Definition.Name == name);
        }

        public Parameter get_Parameter(string name) => LookupParameter(name);

        public IList<Parameter> GetParameters(string name) => m_Parameters.Where(p => p.Definition.Name == name).ToList();

        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            CheckValid();
            return parameterId == BuiltInParameter.INVALID ? null : m_Parameters.FirstOrDefault(p => p.BuiltInId == parameterId);
        }

        public Parameter get_Parameter(Guid guid) => m_Parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);

        public Parameter get_Parameter(Definition definition) =>
            m_Parameters.FirstOrDefault(p => p.Definition == definition) ?? LookupParameter(definition.Name);

        /// <summary>Gives the element a stored parameter (not recorded: done while the element is made).</summary>
        internal Parameter AddParameter(Definition definition, StorageType storageType, object value, bool isReadOnly = false)
        {
            var p = new Parameter(this, definition, storageType, value, isReadOnly);
            m_Parameters.Add(p);
            return p;
        }

        /// <summary>A built-in parameter (its name is the host's label given here).</summary>
        internal Parameter AddParameter(BuiltInParameter id, string name, StorageType storageType, object value,
                                        bool isReadOnly = false, UnitType unitType = UnitType.UT_Undefined)
        {
            return AddParameter(new InternalDefinition(name, id, Parameter.ParameterTypeOf(storageType, unitType), unitType),
                                storageType, value, isReadOnly);
        }

        /// <summary>A read-only built-in parameter whose value the model computes when read.</summary>
        internal Parameter AddComputedParameter(BuiltInParameter id, string name, StorageType storageType, Func<object> getter,
                                                UnitType unitType = UnitType.UT_Undefined)
        {
            Parameter p = AddParameter(id, name, storageType, null, true, unitType);
            p.m_Getter = getter;
            return p;
        }

        /// <summary>Records a change (see Document.Record); changes to an element not yet in its document are not recorded.</summary>
        internal void Record(Action undo)
        {
            if (Id.IntegerValue != -1) Document.Record(undo, this);
        }

        /// <summary>Records a change of where the element is (its location): a geometry change for the updaters.</summary>
        internal void RecordGeometry(Action undo)
        {
            Record(undo);
            if (Id.IntegerValue != -1 && !Document.Loading) Document.m_GeometryChanged.Add(Id.IntegerValue);
        }

        // ---- the change types of the updaters' triggers ----

        public static ChangeType GetChangeTypeElementAddition() => new ChangeType(ChangeType.Kind.Addition);
        public static ChangeType GetChangeTypeElementDeletion() => new ChangeType(ChangeType.Kind.Deletion);
        /// <summary>A change of the element's location (a moved line, a moved instance).</summary>
        public static ChangeType GetChangeTypeGeometry() => new ChangeType(ChangeType.Kind.Geometry);

        /// <summary>The elements deleted with this one (its instances, its types, its sub-elements).</summary>
        internal virtual IEnumerable<ElementId> GetDependentIds() => Enumerable.Empty<ElementId>();

        /// <summary>A copy of the element, not yet in the document (LinearArray); the classes that can be copied say how.</summary>
        internal virtual Element CopyElement() =>
            throw new Exceptions.InvalidOperationException("The element cannot be copied.");

        /// <summary>Takes the stored parameter values of another element (for a copy not yet in its document).</summary>
        internal void CopyParameterValuesFrom(Element source)
        {
            foreach (Parameter p in m_Parameters)
            {
                if (p.m_Getter != null) continue;
                Parameter from = source.m_Parameters.FirstOrDefault(q => q.Definition.Name == p.Definition.Name && q.BuiltInId == p.BuiltInId);
                if (from != null && from.HasValue) p.SetInternal(from.Value);
            }
            m_Name = source.m_Name;
            m_CreatedPhaseId = source.m_CreatedPhaseId;
            m_DemolishedPhaseId = source.m_DemolishedPhaseId;
        }

        /// <summary>Moves the element (ElementTransformUtils): by its location, or as the element's class does.</summary>
        internal virtual void MoveBy(XYZ translation)
        {
            if (Location == null || !Location.Move(translation))
                throw new Exceptions.InvalidOperationException("The element cannot be moved.");
        }

        // ---- geometry ----

        public GeometryElement get_Geometry(Options options) => BuildGeometry(options ?? new Options());

        /// <summary>The element's geometry; null for elements without any.</summary>
        internal virtual GeometryElement BuildGeometry(Options options) => null;

        internal virtual BoundingBoxXYZ get_BoundingBox(View view)
        {
            GeometryElement geometry = BuildGeometry(new Options());
            return geometry == null ? null : geometry.GetBoundingBox();
        }
    }
}
