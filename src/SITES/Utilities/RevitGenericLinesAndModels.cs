using System;

namespace SITES.Utilities
{
    /// <summary>
    /// Type names of the site component placement family the add-in ships (Data/Library/Site
    /// Component Placement.rfa). The placement instances are found by the type name; the older
    /// names are the ones earlier releases gave the same type, so placements in older projects are
    /// still found.
    /// </summary>
    class RevitGenericLinesAndModels
    {
        public static string PlacementsFamilyType = "Site Component Placement";
        public static string PlacementsFamilyTypeOld = "Site Placement";
        public static string PlacementsFamilyTypeOld1 = "Siteworks Placement";
        public static string PlacementsFamilyTypeOld2 = "Placement";
    }
}
