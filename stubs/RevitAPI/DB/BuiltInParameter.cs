// Stand-in for the host's API: the host's built-in parameters (the ones the add-in names). A parameter's id is its negative value.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameter
    {
        // Members count up from the first; insert new ones in alphabetical order above the numbered block at the end.
        INVALID = -1,
        ALL_MODEL_COST = -1099999,
        ALL_MODEL_DESCRIPTION,
        ALL_MODEL_MANUFACTURER,
        ALL_MODEL_MARK,
        ALL_MODEL_MODEL,
        ALL_MODEL_TYPE_COMMENTS,
        ALL_MODEL_TYPE_NAME,
        ALL_MODEL_URL,
        BASEPOINT_EASTWEST_PARAM,
        BASEPOINT_ELEVATION_PARAM,
        BASEPOINT_NORTHSOUTH_PARAM,
        BUILDING_CURVE_GSTYLE,
        CURVE_ELEM_LINE_STYLE,
        EDITED_BY,
        ELEM_PARTITION_PARAM,
        GEOM_EXTRUSION_MATERIAL,
        HOST_AREA_COMPUTED,
        INSTANCE_HEIGHT_PARAM,
        KEYNOTE_PARAM,
        MATERIAL_ASSET_NAME,
        MATERIAL_ID_PARAM,
        PROJECTED_SURFACE_AREA,
        STRUCTURAL_MATERIAL_PARAM,
        SURFACE_AREA,
        TOPOSURFACE_EXCLUDE_TREES,
        TOPO_COMMENTS_PARAM,
        TOPSURFACE_MODEL,
        VIEW_ASSOCIATEDWORKSET,
        VIEW_WORKSET,

        // The add-in also names these by their number (a cast from an integer), so they keep that number:
        TOPOGRAPHY_MATERIAL = -1002107,
        TOPOGRAPHY_SURFACE_NAME = -1006900,
        PHASE_CREATED = -1012100,
        PHASE_DEMOLISHED = -1012101,
    }
}
