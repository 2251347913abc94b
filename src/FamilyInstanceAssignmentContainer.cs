using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// An item placed from a generic model (a plant or a fence post); ID is the instance's own id.
    /// </summary>
    public class FamilyInstanceAssignmentContainer : GenericModelFamilyInstanceContainer
    {
        public FamilyInstanceAssignmentContainer(ElementId _ID, FamilyInstance _FamilyInstance)
            : base(_ID, _FamilyInstance)
        {
        }
    }
}
