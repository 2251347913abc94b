// Stand-in for the host's API: a tag of an element in a view, with its leader.
namespace Autodesk.Revit.DB
{
    public enum TagMode
    {
        TM_ADDBY_CATEGORY,
        TM_ADDBY_MULTICATEGORY,
        TM_ADDBY_MATERIAL,
    }

    public enum TagOrientation
    {
        Horizontal,
        Vertical,
    }

    public enum LeaderEndCondition
    {
        Attached,
        Free,
    }

    public class IndependentTag : Element
    {
        private XYZ m_Head, m_LeaderEnd, m_LeaderElbow;
        private LeaderEndCondition m_EndCondition = LeaderEndCondition.Attached;

        private IndependentTag(Document document, View view, ElementId taggedId, bool addLeader, TagOrientation orientation, XYZ head)
            : base(document)
        {
            OwnerViewId = view.Id;
            TaggedLocalElementId = taggedId;
            HasLeader = addLeader;
            TagOrientation = orientation;
            m_Head = head;
            Element tagged = document.GetElement(taggedId);
            m_LeaderEnd = (tagged?.Location as LocationPoint)?.Point ?? head;
            m_LeaderElbow = m_LeaderEnd;
            // Every tag gets the planting tags category in this stub, unlike Revit, where a tag's
            // category follows the category of the element it tags.
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_PlantingTags);
        }

        /// <summary>A tag of the referenced element in a view (by its category's tag).</summary>
        public static IndependentTag Create(Document document, ElementId ownerViewId, Reference referenceToTag, bool addLeader,
                                            TagMode tagMode, TagOrientation tagOrientation, XYZ tagHeadPosition)
        {
            var view = document.GetElement(ownerViewId) as View;
            if (view == null)
                throw new Exceptions.ArgumentException("The id is not the id of a view.");
            if (document.GetElement(referenceToTag.ElementId) == null)
                throw new Exceptions.ArgumentException("The reference is not to an element of the document.");
            // The tag mode is ignored here, unlike Revit, which tags by category, by multiple
            // categories or by material as the mode asks.
            return document.AddElement(new IndependentTag(document, view, referenceToTag.ElementId, addLeader, tagOrientation, tagHeadPosition));
        }

        internal ElementId OwnerViewId { get; }
        internal ElementId TaggedLocalElementId { get; }
        internal bool HasLeader { get; }
        public TagOrientation TagOrientation { get; }

        public XYZ TagHeadPosition { get => m_Head; set { XYZ o = m_Head; Record(() => m_Head = o); m_Head = value; } }
        public XYZ LeaderEnd { get => m_LeaderEnd; set { XYZ o = m_LeaderEnd; Record(() => m_LeaderEnd = o); m_LeaderEnd = value; } }
        public XYZ LeaderElbow { get => m_LeaderElbow; set { XYZ o = m_LeaderElbow; Record(() => m_LeaderElbow = o); m_LeaderElbow = value; } }

        public LeaderEndCondition LeaderEndCondition
        {
            get => m_EndCondition;
            set { LeaderEndCondition o = m_EndCondition; Record(() => m_EndCondition = o); m_EndCondition = value; }
        }
    }
}
