// Stand-in for the host's API: floors, ceilings and building pads (the base the add-in checks against).
namespace Autodesk.Revit.DB
{
    public class CeilingAndFloor : Element
    {
        internal CeilingAndFloor(Document document) : base(document) { }
    }
}
