// Stand-in for the host's API: the groups parameters are shown under.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_DATA,
        PG_GEOMETRY,
        PG_MATERIALS,
        PG_TEXT,
    }
}
