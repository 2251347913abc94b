// Stand-in for the host's API: views (plans, 3D, sections) with the elements and categories they hide; view types.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewType
    {
        Undefined,
        FloorPlan,
        CeilingPlan,
        EngineeringPlan,
        AreaPlan,
        Section,
        Elevation,
        ThreeD,
        DraftingView,
    }

    public enum ViewFamily
    {
        Invalid,
        FloorPlan,
        StructuralPlan,
        ThreeDimensional,
        Section,
        Drafting,
    }

    public class View : Element
    {
        internal readonly HashSet<int> m_HiddenElements = new HashSet<int>();
        internal readonly HashSet<int> m_HiddenCategories = new HashSet<int>();
        private int m_Scale = 100;

        internal View(Document document, ViewType viewType, ElementId typeId) : base(document)
        {
            ViewType = viewType;
            m_TypeId = typeId ?? ElementId.InvalidElementId;
        }

        private readonly ElementId m_TypeId;
        internal override ElementId GetTypeId() => m_TypeId;

        public ViewType ViewType { get; }

        /// <summary>View names are unique in a document.</summary>
        public override string Name
        {
            get => base.Name;
            set
            {
                if (Document.Elements.OfType<View>().Any(v => v != this && v.Name == value))
                    throw new Exceptions.ArgumentException("The name \"" + value + "\" is already in use.");
                base.Name = value;
            }
        }

        /// <summary>The view's name (lists of views show it: their DisplayMember).</summary>
        public string ViewName => Name;

        /// <summary>The level a plan is made from; null for other views.</summary>
        public virtual Level GenLevel => null;

        public SketchPlane SketchPlane { get; set; }

        public XYZ Origin { get; internal set; } = XYZ.Zero;

        /// <summary>The box the view shows (null: not cropped).</summary>
        public BoundingBoxXYZ CropBox { get; internal set; }

        /// <summary>
        /// Always the invalid id in this stub, unlike Revit, where a view with a template assigned
        /// gives that template's id.
        /// </summary>
        public ElementId ViewTemplateId => ElementId.InvalidElementId;

        /// <summary>
        /// Always false in this stub, unlike Revit, where a view template gives true.
        /// </summary>
        public bool IsTemplate => false;

        public int Scale
        {
            get => m_Scale;
            // Any value is kept here, while Revit rejects a scale outside 1 to 24000.
            set { int old = m_Scale; Record(() => m_Scale = old); m_Scale = value; }
        }

        public void HideElements(ICollection<ElementId> elementIds)
        {
            var ids = elementIds.Select(id => id.IntegerValue).Where(i => !m_HiddenElements.Contains(i)).ToList();
            Record(() => m_HiddenElements.ExceptWith(ids));
            m_HiddenElements.UnionWith(ids);
        }

        public void UnhideElements(ICollection<ElementId> elementIds)
        {
            var ids = elementIds.Select(id => id.IntegerValue).Where(i => m_HiddenElements.Contains(i)).ToList();
            Record(() => m_HiddenElements.UnionWith(ids));
            m_HiddenElements.ExceptWith(ids);
        }

        /// <summary>Hides or shows a category in this view.</summary>
        internal void SetCategoryHidden(ElementId categoryId, bool hide)
        {
            int id = categoryId.IntegerValue;
            bool was = m_HiddenCategories.Contains(id);
            if (was == hide) return;
            Record(() => { if (was) m_HiddenCategories.Add(id); else m_HiddenCategories.Remove(id); });
            if (hide) m_HiddenCategories.Add(id); else m_HiddenCategories.Remove(id);
        }
    }

    /// <summary>A plan made from a level.</summary>
    public class ViewPlan : View
    {
        private readonly Level m_Level;

        private ViewPlan(Document document, ElementId typeId, Level level) : base(document, ViewType.FloorPlan, typeId)
        {
            m_Level = level;
            Name = level.Name;
            SketchPlane = SketchPlane.Create(document, level.Id);
        }

        public override Level GenLevel => m_Level;

        /// <summary>
        /// The view type is always FloorPlan and the family type id is not checked here, whereas
        /// Revit takes the view type from the family type given and throws if that is not a plan
        /// type.
        /// </summary>
        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            var level = document.GetElement(levelId) as Level;
            if (level == null)
                throw new Exceptions.ArgumentException("The id is not the id of a level.");
            return document.AddElement(new ViewPlan(document, viewFamilyTypeId, level));
        }
    }

    public class View3D : View
    {
        private View3D(Document document, ElementId typeId) : base(document, ViewType.ThreeD, typeId) { }

        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            var view = new View3D(document, viewFamilyTypeId);
            view.CropBox = new BoundingBoxXYZ { Min = new XYZ(-100, -100, -100), Max = new XYZ(100, 100, 100) };
            view.Origin = new XYZ(-1, 1, 1);
            document.AddElement(view);
            view.Name = "3D View " + view.Id.IntegerValue;
            return view;
        }
    }

    public class ViewSection : View
    {
        internal ViewSection(Document document, ElementId typeId) : base(document, ViewType.Section, typeId) { }
    }

    /// <summary>A type of view (its family: plan, 3D, section, ...).</summary>
    public class ViewFamilyType : ElementType
    {
        internal ViewFamilyType(Document document, string name, ViewFamily viewFamily) : base(document, name)
        {
            ViewFamily = viewFamily;
        }

        public ViewFamily ViewFamily { get; }
    }
}
