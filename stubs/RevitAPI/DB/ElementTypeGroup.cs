// Stand-in for the host's API: the groups of types a document has a default type for.
namespace Autodesk.Revit.DB
{
    public enum ElementTypeGroup
    {
        TextNoteType,
    }
}
