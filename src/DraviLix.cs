using System;
using System.Windows.Forms;
using static DraviLix.EPShared;
using Autodesk.Revit;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.DB;
using SITES.Sites_Core;



namespace DraviLix
{
    #region Constants
    /// <summary>
    /// Values run from 0 in listed order, so English is 4. Adding a language anywhere but the end
    /// renumbers the ones after it.
    /// </summary>
    public enum RevitLanguageType : int
    {
        ChineseSimplified,
        ChineseTraditional,
        Czech,
        Dutch,
        English,
        French,
        German,
        Hungarian,
        Italian,
        Japanese,
        Korean,
        Polish,
        Portuguese,
        Russian,
        Spanish,
    };

    /// <summary>
    /// Values start at 1, so 0 names no pick method.
    /// </summary>
    public enum PickMethod : int
    {
        PickObject = 1,
        PickObjects = 2,
        WindowSelect = 3,
    };

    public enum CurrentElevationFocus : int
    {
        /// <summary>
        /// None is 0, so an unset field reads as None.
        /// </summary>
        None = 0,
        ConstantElevation = 1,
        BeginningElevationRange = 2,
        EndingElevationRange = 3,
        GradeBeginningElevation = 4,
    };
    public enum TopographySurfaceType : int
    {
        MainSurface = 0, //default surface
        Subregion = 1, //subregion surface
        BuildingPad = 2 //building pad surface
    }
    public enum LandXMLElementType : int
    {
        Surface = 0,
        Allignment = 1,
    };

    /// <summary>
    /// Types of LandXML Import Options:
    /// AutoCenterToCenter - Position the center of the element to the center of the box of the geometry.
    /// ManualCenter - Manually specify the point to place center of the element.
    /// UsePreviousTranslation - Move the element exactly the same amount in the same direction as previous geometry was moved
    /// </summary>
    public enum LandXMLImportOptions : int
    {
        /// <summary>
        /// The values are implicit, so order fixes them: AutoCenterToCenter is 0 and
        /// UseSharedCoordinates is 4.
        /// </summary>
        AutoCenterToCenter,
        AutoOriginToOrigin,
        ManualCenter,
        UsePreviousTranslation,
        UseSharedCoordinates,
    };

    public enum SurfacePhase : int
    {
        NewPhase = 0,	// must use explicit values since this goes to disk
        Existing = 1,	// must use explicit values since this goes to disk
    };

    /// <summary>
    /// ProfileUsage determines how the profile line is used when generating a pad point elevation based on the profile geometry.
    /// </summary>
    public enum ProfileUsage : int
    {
        EntireProfile,      // Use the entire profile path.
        LeftOnly,           // Use only the left side of the profile path.
        RightOnly           // Use only the right side of the profile path.
    }

    public struct StringTableInfo
    {
        /// <summary>
        /// Both strings are null in a default-constructed instance.
        /// </summary>
        public string strID;               // string ID / variable name
        public string strValue;            // translated text
    };


    #region EPLCommands
    /// <summary>
    /// Values are implicit after each explicit start. PlantMix through FamilyInstancePlacement take
    /// 1 to 9, and the site group restarts at SoftTerrain = 101, so Structure is 116. Inserting a
    /// member renumbers every later member in its group.
    /// </summary>
    public enum IxnelixID : int
    {
        PlantMix = 1,
        PatioWalk,
        ParkingStall,
        ADAParkingStall,
        ParkingBumper,
        ParkingIsland,
        Fence,
        Planting,
        FamilyInstancePlacement,

        // Site
        SoftTerrain = 101,
        Street,
        Curb,
        Sidewalk,
        RetainingWall,
        Steps,
        ParkingLot,
        SiteComponentPlacement,
        TopoSurfacePlacement,
        LandXMLSurfacePlacement,
        FeatureLine,
        BuildingPadPlacement,
        PointWipeout,
        IntersectionPlacement,
        Pipe,
        Structure,

        // Placement kinds (117 on), which have no crossing profiles
        Front,
        Centered,
        Back,
        Right,
        Left,
        JustFront,
        JustBack,
    };
    #endregion //EPLCommands

    /// <summary>
    /// HedgeRowCenter through ParkingArea run 1 to 9, so 0, the default of an unset field, names no
    /// placement.
    /// </summary>
    public enum PlacementType : int
    {
        HedgeRowCenter = 1,
        HedgeRowAlternate,
        HedgeRowSide,
        GroveTrianglular,
        GroveSquare,
        Single,
        ParkingSingleRow,
        ParkingDoubleRow,
        ParkingArea
    };

    // PlantField enums are positive, so they can be used as filed index directly
    public enum PlantField : int
    {
        None = 0,

        // character string
        PlantScientificName = 1,
        /// <summary>
        /// Each member is one more than the one before it, so PlantType is 9 and PlantPlacementID
        /// is 54. Inserting or reordering changes the field indexes.
        /// </summary>
        PlantCommonName,
        PlantCodeName,
        TemperatureRange,
        ConditionsSoilCondition,
        ConditionsExposure,
        ConditionsMiscellaneous,
        ConditionsTolerances,

        PlantType,
        GrowthGrowthRate,
        GrowthServiceLife,
        PlantHeight,
        PlantWidth,
        GrowthPattern,
        GrowthForm,
        MaintenanceWaterRequirements,
        MaintenanceTransplant,
        MaintenanceDetriments,
        MaintenancePlantingTime,
        MaintenanceTransplantingTime,
        MaintenanceFertilizingTime,
        MaintenancePruningTime,
        CharacteristicsAdmirationPoint,
        CharacteristicsFoliageSize,
        CharacteristicsFoliageSurface,
        CharacteristicsFoliageColor,
        CharacteristicsFallColor,
        CharacteristicsCrownDensity,
        CharacteristicsBarkSurface,
        CharacteristicsBarkColor,
        CharacteristicsFruitColor,
        CharacteristicsBloomEffect,
        CharacteristicsFragrance,
        CharacteristicsBloomPeriod,
        CharacteristicsFruitPeriod,
        PlantUses,
        PlantClimateAndZone,
        PlantingSize,
        PlantSpacing,
        PlantComments,
        Height,
        AssemblyCode,
        Keynote,
        Model,
        Manufacturer,
        TypeComments,
        URL,
        Description,
        Cost,
        TypeName,
        PlantingSymbol,
        PlantCount,
        GenericModelSymbol,
        PlantPlacementID,
    };

    public enum PlantFieldsComparisionType : int
    {
        Equal,
        LessThan,
        LessThanOrEqualTo,
        GreaterThan,
        GreaterThanOrEqualTo,
        NotEqual,
        StartsWith,
        EndsWith,
        Contains
    };

    public enum FamilyParameterWrapperStatus : int
    {
        Included,       // The parameter will be included in the generation of the table
        Excluded,       // The parameter will not be included in the generation of the table
        Selected        // The parameter will be selected and moved up in the list
    };

    public enum SiteAlignmentAction : int
    {
        /// <summary>
        /// Move is 0 and the rest follow in order, so ChangeViewScale is 9.
        /// </summary>
        Move = 0,
        Rotate,
        ChangeElevationGrade,
        AddVertex,
        DeleteVertex,
        Delete,
        ChangeType,
        AddBreakline,
        DeleteBreakline,
        ChangeViewScale
    };

    public enum RevitVersion : int
    {
        Revit2010 = 0,
        Revit2011 = 1,
    }

    public enum RevitProduct : int
    {
        IXNELIX = 0,
        SITES = 1
    }

    public enum LocateType : int
    {
        Plant = 1,
        Component = 2,
        Fence = 3,
        ParkingLot = 4
    }

    /// <summary>
    /// CreateDialogType is being used to tell which dialog should be created
    /// </summary>
    public enum CreateDialogType : int
    {
        /// <summary>
        /// These values must stay equal to DialogType: PlantMix is 0 and PatioWalk is 1, matching
        /// DialogType.PlantMix and DialogType.Patio.
        /// </summary>
        PlantMix = 0,
        PatioWalk = 1
    }

    /// <summary>
    /// DialogType should be the same “value” as CreateDialogType where the dialogs are used to create;  however, there are some dialogs that only used to import or take command.
    /// </summary>
    public enum DialogType : int
    {
        PlantMix = 0,
        Patio = 1
    }
    #endregion //Constants


    #region Callbacks
    /// <summary>
    /// This is used to update the dialog during command execution
    /// </summary>
    public delegate void UpdateViewDelegate();
    #endregion //Callbacks
}
