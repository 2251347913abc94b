// Stand-in for the host's API: the host's built-in categories (the ones the add-in names). A category's id is its negative value.
namespace Autodesk.Revit.DB
{
    public enum BuiltInCategory
    {
        // Members count up from the first; insert new ones in alphabetical order above the numbered block at the end.
        INVALID = -1,
        OST_Columns = -2099999,
        OST_DetailComponents,
        OST_ElectricalEquipment,
        OST_Entourage,
        OST_Furniture,
        OST_GenericModel,
        OST_ImportObjectStyles,
        OST_IOSModelGroups,
        OST_LightingFixtures,
        OST_Levels,
        OST_Lines,
        OST_Mass,
        OST_Materials,
        OST_Parking,
        OST_Phases,
        OST_Planting,
        OST_PlantingOrnament,
        OST_ProjectBasePoint,
        OST_Roads,
        OST_SharedBasePoint,
        OST_Site,
        OST_TextNotes,
        OST_Topography,
        OST_Toposurface,
        OST_Walls,

        // The add-in also names these by their number (a cast from an integer), so they keep that number:
        OST_PlantingTags = -2005021,
    }
}
