// Stand-in for the host's API: a group of elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Group : Element
    {
        private readonly List<ElementId> m_Members;

        internal Group(Document document, IEnumerable<ElementId> members) : base(document)
        {
            m_Members = members.ToList();
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_IOSModelGroups);
            Name = "Group " + (document.Elements.OfType<Group>().Count() + 1);
        }

        public IList<ElementId> GetMemberIds() => m_Members.ToList();

        /// <summary>Deletes the group and gives back its members.</summary>
        public ICollection<ElementId> UngroupMembers()
        {
            List<ElementId> members = m_Members.ToList();
            Document.Delete(Id);
            return members;
        }
    }
}
