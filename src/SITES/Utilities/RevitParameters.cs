/*
 * Holds a flat table of public static string fields, each pairing a C# name with an exact piece of
 * text, mostly parameter labels such as "Height" or "Chain ID" plus a few plain option words.
 * There is no logic here: callers read a field by name, and the string it holds is what gets
 * matched, so the text is the contract and the field name only selects it. Several fields hold
 * identical text, so those fields are interchangeable wherever the value alone is compared. The
 * fields are static and assignable, so one process-wide copy is shared by every caller. Their
 * initialisers run before any field is first read, so callers need no setup call.
 */
using System;

namespace SITES.Utilities
{
    /// <summary>
    /// With no access modifier the class is internal and visible only inside its own assembly. It
    /// declares no constructor, so it gets a default public one, but every member is static and no
    /// instance is ever needed to read them.
    /// </summary>
    class RevitParameters
    {
        public static string IxnelixIDGenericModelFamilyParameter = "IxnelixID";
        public static string FenceFamilyHeightParameter = "Height";
        public static string FenceFamilySpanParameter = "Span";
        /// <summary>
        /// These two hold "Right Post Visible" and "Left Post Visible", which differ from
        /// RightVisibleParameter's "Right Visible" further down. Keep them apart wherever text is
        /// matched exactly.
        /// </summary>
        public static string FenceRightVisiability = "Right Post Visible";
        public static string FenceLeftVisiability = "Left Post Visible";
        public static string SiteworksIDFamilyParameter = "Siteworks ID";
        public static string LocateTypeGenericFamilyParameter = "Locate Type";
        public static string UniqueIDGenericModelFamilyParameter = "UniqueID";
        public static string ChainIDGenericFamilyParameter = "Chain ID";
        public static string SiteComponentNameFamilyParameter = "Site Component Name";
        /// <summary>
        /// The four Position fields carry "LandXMLSurfacePlacementFamilyInstance" only in their C#
        /// names. The stored text is just "Positioning Method", "Position Distance" and so on, so
        /// that context is not part of the value.
        /// </summary>
        public static string PositioningMethodLandXMLSurfacePlacementFamilyInstanceParameter = "Positioning Method";
        public static string PositionDistanceLandXMLSurfacePlacementFamilyInstanceParameter = "Position Distance";
        public static string PositionHzDirectionLandXMLSurfacePlacementFamilyInstanceParameter = "Position Horizontal Direction";
        public static string PositionVzDirectionLandXMLSurfacePlacementFamilyInstanceParameter = "Position Vertical Direction";
        public static string PlantWidthPlantFamilyParameter = "Plant Width";
        public static string GrowthServiceLifePlantFamilyParameter = "Growth Service Life";
        public static string PlantHeightPlantFamilyParameter = "Plant Height";
        public static string PlacementIDFamilyParameter = "Placement ID";
        public static string SymbolIDGenericFamilyParameter = "Symbol ID";
        /// <summary>
        /// Holds the same text, "Plant Spacing", as PlantSpacingPlantMixFamilyParameter below.
        /// Either field produces an identical comparison.
        /// </summary>
        public static string PlantSpacingPlantFamilyParameter = "Plant Spacing";
        public static string MowingStripPathWalkFamilyParameter = "Mowing Strip";
        public static string EdgeWidthPathWalkFamilyParameter = "Mowing Strip Width";
        public static string PercentagePlantMixFamilyParameter = "Percentage";
        public static string PlantSpacingPlantMixFamilyParameter = "Plant Spacing";
        public static string SpacingMethodPlantMixFamilyParameter = "Spacing Method";
        public static string EdgePathWalkFamilyParameter = "Edging";
        public static string RegionNameGenericModelFamilyParameter = "Region Name";
        public static string TopoDrawOrderFamilyParameter = "Topo Draw Order";
        public static string ParkingLotSurfaceIDFamilyParameter = "Parking Lot Surface ID";
        public static string SideWalkWidthParameter = "Sidewalk Width";
        public static string RetainingWallWidthParameter = "Wall Width";
        /// <summary>
        /// The street labels here capitalise only the first word ("Curb width", "Lane width"),
        /// unlike "Wall Width" just above. A default string comparison is ordinal and
        /// case-sensitive, so the exact casing must be kept.
        /// </summary>
        public static string StreetCurbWidthParameter = "Curb width";
        public static string StreetGutterWidthParameter = "Gutter width";
        public static string StreetLaneWidthParameter = "Lane width";
        public static string StreetNumberOfLanesParameter = "Number of lanes";
        /// <summary>
        /// Same text, "Gutter slope", as StreetGutterSlopeParameter further down. Changing one does
        /// not change the other, because each field holds its own reference.
        /// </summary>
        public static string CurbGutterSlopeParameter = "Gutter slope";
        public static string SoftTerrainLeftOffsetWidthParameter = "Left Offset Width";
        public static string SoftTerrainRightOffsetWidthParameter = "Right Offset Width";
        public static string RetainingWallHeightParameter = "Wall Height";
        public static string IsProposedSurfaceFamilyParameter = "Is Proposed Surface";
        public static string BaseToposurfaceCreatedFamilyParameter = "Base Toposurface Created";
        public static string RetainingWallSlopeProjectionParameter = "Slope Projection";
        public static string LinearIncrementParameter = "Projection Linear Increment";
        /// <summary>
        /// The trailing space is part of the value, so appending to it yields a separated label
        /// without adding a space. For example, Slope_ + "2" gives "Slope 2".
        /// </summary>
        public static string Slope_ = "Slope ";
        public static string FamilySymbolNameFamilyParameter = "Family Symbol Name";
        public static string FamilyNameFamilyParameter = "Family Name";
        public static string PrimaryFormIDFamilyParameter = "Primary Form ID";
        public static string AdditionalFormIDFamilyParameter = "Additional Form ID";
        public static string IslandSurfaceIdFamilyParameter = "Island Surface Id";
        public static string ParentSurfaceIDFamilyParameter = "Parent Surface ID";
        public static string LinearPointIntervalParameter = "Linear Point Interval";
        public static string ProjectInnerSlopesFamilyParameter = "Project Inner Slopes";
        public static string ElevationFamilyParameter = "Elevation";
        public static string SiteComponentIsRelativeElevationParameter = "Is Relative Elevation";
        public static string UseRightSideGenericFamilyParameter = "Use Right Side";
        public static string IsBreaklineFamilyParameter = "Is Breakline";
        public static string SiteComponentHasElevationAnnotationParameter = "Has Elevation Annotation";
        public static string SiteComponentHasGradeAnnotationParameter = "Has Grade Annotation";
        public static string SiteComponentAnnotationGradeIDParameter = "Annotation Grade ID";
        public static string SiteComponentAnnotationBeginElevationIDParameter = "Annotation Begin Elevation ID";
        public static string SiteComponentAnnotationEndElevationIDParameter = "Annotation End Elevation ID";
        /// <summary>
        /// The depth labels mix casing across groups, for example "Street Base depth" here and
        /// "Parking base Depth" below. Each must be matched exactly as written.
        /// </summary>
        public static string StreetBaseSurfaceParameter = "Street Base depth";
        public static string StreetSubbaseSurfaceParameter = "Street Sub-base depth";
        public static string SideWalkBaseSurfaceParameter = "Sidewalk Base depth";
        public static string SideWalkSubbaseSurfaceParameter = "Sidewalk Sub-base depth";
        public static string CurbBaseSurfaceParameter = "Curb Base depth";
        public static string CurbSubbaseSurfaceParameter = "Curb Sub-base depth";
        public static string ParkingLotParkingBaseDepthParameter = "Parking base Depth";
        public static string ParkingLotParkingSubBaseDepthParameter = "Parking sub-base Depth";
        /// <summary>
        /// "Pavement Depth" here and in StreetPavementDepthParameter differs only in case from
        /// SideWalkPavementDepthParameter's "Pavement depth". Under ordinal equality the two do not
        /// match.
        /// </summary>
        public static string ParkingLotPavementDepthParameter = "Pavement Depth";
        public static string RetainingWallBaseSurfaceParameter = "Retaining Wall Base depth";
        public static string RetainingWallSubbaseSurfaceParameter = "Retaining Wall Sub-base depth";
        public static string StreetCurbDisplayParameter = "Curb";
        public static string StreetGutterSlopeParameter = "Gutter slope";
        public static string StreetPavementDepthParameter = "Pavement Depth";
        public static string StreetCrossSlopeParameter = "Cross-slope";
        public static string CurbGutterHeightParameter = "Gutter height";
        public static string StreetCurbHeightParameter = "Curb height";
        public static string StreetCurbOffsetParameter = "Curb Offset";
        public static string StreetCurbMaterialParameter = "Curb material";
        /// <summary>
        /// Holds "Pavement material", the same text as SideWalkPavementSurfaceParameter. It is
        /// distinct from the parking lot's "Parking Pavement material".
        /// </summary>
        public static string StreetPavementSurfaceParameter = "Pavement material";
        public static string IsFirstPlacementSegmentGenericFamilyParameter = "Is First Placement Segment";
        public static string IsFirstLegSegmentGenericFamilyParameter = "Is First Leg Segment";
        public static string IsLastLegSegmentGenericFamilyParameter = "Is Last Leg Segment";
        public static string BoundaryIslandIDGenericFamilyParameter = "Boundary Island ID";
        public static string PlacementTypeGenericFamilyParameter = "Placement Type";
        public static string IsSingleSegmentGenericFamilyParameter = "Is Single Segment";
        public static string IsReverseGenericFamilyParameter = "Is Reverse";
        /// <summary>
        /// Beginning and ending elevation are separate labels from the single "Elevation" held by
        /// ElevationFamilyParameter.
        /// </summary>
        public static string BeginningElevationFamilyParameter = "Beginning Elevation";
        public static string EndingElevationFamilyParameter = "Ending Elevation";
        public static string UsePlacementElevationsFamilyParameter = "Use Placement Elevations";
        public static string PrimaryPlacementIDParameter = "Primary Placement Id";
        public static string SecondaryPlacementIDParameter = "Secondary Placement Id";
        public static string IsStartingParameter = "Is Starting";
        public static string RadiusParameter = "Radius";
        public static string SecondaryStationParameter = "Secondary Station";
        public static string PrimaryStationParameter = "Primary Station";
        public static string IsSecondaryLeftParameter = "Is Secondary Left";
        public static string IsPrimaryLeftParameter = "Is Primary Left";
        public static string TransitioningDistanceParameter = "Transitioning Distance";
        public static string SideWalkPavementDepthParameter = "Pavement depth";
        public static string RetainingWallMaterialParameter = "Wall material";
        public static string SideWalkPavementSurfaceParameter = "Pavement material";
        public static string FenceFamilyAngleParameter = "Angle";
        /// <summary>
        /// These parking lot fields hold bare words ("Length", "Width", "Height", "Angle"). The
        /// same text also sits in FenceFamilyHeightParameter, FenceFamilyAngleParameter,
        /// HeightGenericFamilyParameter and WidthGenericFamilyParameter, so a match on the value
        /// alone cannot tell which field was meant.
        /// </summary>
        public static string ParkingLotLength = "Length";
        public static string ParkingLotWidth = "Width";
        public static string ParkingLotHeight = "Height";
        public static string ParkingLotAngle = "Angle";
        /// <summary>
        /// Holds "Stall Length", identical to StallLengthGenericModelFamilyParameter below.
        /// </summary>
        public static string ParkingLotStallLength = "Stall Length";
        public static string ParkingLotCenterIsland = "Center Island";
        public static string ParkingLotHasSides = "Has Sides";
        public static string ParkingLotAisleWidth = "Aisle Width";
        public static string RightVisibleParameter = "Right Visible";
        public static string ParkingLotRightAisle = "Right Aisle";
        public static string ParkingLotLeftStripeVisible = "Left Stripe Visible";
        public static string ParkingLotRightStripeVisible = "Right Stripe Visible";
        public static string PlantCountPlantFamilyParameter = "Plant Count";
        public static string HeightGenericFamilyParameter = "Height";
        public static string HeightVarianceGenericFamilyParameter = "Height Variance";
        public static string WidthGenericFamilyParameter = "Width";
        public static string WidthVarianceGenericFamilyParameter = "Width Variance";
        public static string SpacingGenericFamilyParameter = "Spacing";
        public static string SetbackGenericFamilyParameter = "Setback";
        public static string GroveRotationGenericFamilyParameter = "Grove Rotation";
        public static string AlignToGenericFamilyParameter = "Align To";
        public static string StartingDistanceGenericFamilyParameter = "Starting Distance";
        public static string ToposurfaceIDFamilyParameter = "Toposurface ID";
        public static string ADAStallWidthGenericModelFamilyParameter = "ADA Stall Width";
        public static string ADAStallCountGenericModelFamilyParameter = "ADA Stall Count";
        public static string BumperHeightGenericModelFamilyParameter = "Bumper Height";
        public static string BumperWidthGenericModelFamilyParameter = "Bumper Width";
        public static string BumperOffsetGenericModelFamilyParameter = "Bumper Offset";
        public static string BumperSetbackGenericModelFamilyParameter = "Bumper Setback";
        public static string IslandHeightGenericModelFamilyParameter = "Island Height";
        public static string IslandWidthGenericModelFamilyParameter = "Island Width";
        public static string StallLengthGenericModelFamilyParameter = "Stall Length";
        /// <summary>
        /// The "Area" fields differ from the stall and island fields above only by that word in
        /// their text, for example "Area Aisle Width" versus the parking lot's "Aisle Width".
        /// </summary>
        public static string AreaDistanceBetweenCenterlinesGenericModelFamilyParameter = "Area Distance Between Centerlines";
        public static string AreaAisleWidthGenericModelFamilyParameter = "Area Aisle Width";
        public static string PlaceIslandGenericModelFamilyParameter = "Place Island";
        public static string PlaceBumperGenericModelFamilyParameter = "Place Bumper";
        public static string OptimizeParkingGenericModelFamilyParameter = "Optimize Parking";
        public static string AreaBidirectionalAislesGenericModelFamilyParameter = "Area Bidirectional Aisles";
        public static string StallCountGenericModelFamilyParameter = "Stall Count";
        public static string AreaRowCountGenericModelFamilyParameter = "Area Row Count";
        public static string AreaRowSpacingOptionsGenericModelFamilyParameter = "Area Row Spacing Options";
        public static string ADAStallSymbolIDGenericFamilyParameter = "ADA Stall Symbol ID";
        public static string IslandSymbolIDGenericFamilyParameter = "Island Symbol ID";
        public static string BumperSymbolIDGenericFamilyParameter = "Bumper Symbol ID";
        public static string MiddleStallPlacementGenericFamilyParameter = "Middle Stall Placement";
        public static string ADAStallSharedAccessibleAisleGenericModelFamilyParameter = "ADA Stall Shared Accessible Aisle";
        /// <summary>
        /// These eight fields take only two distinct values, "Cut Slope" and "Fill Slope",
        /// alternating by field. Street, soft terrain, sidewalk and retaining wall all resolve to
        /// the same pair of strings.
        /// </summary>
        public static string StreetCutSlopeParameter = "Cut Slope";
        public static string StreetFillSlopeParameter = "Fill Slope";
        public static string SoftTerrainCutSlopeParameter = "Cut Slope";
        public static string SoftTerrainFillSlopeParameter = "Fill Slope";
        public static string SideWalkCutSlopeParameter = "Cut Slope";
        public static string SideWalkFillSlopeParameter = "Fill Slope";
        public static string RetainingWallCutSlopeParameter = "Cut Slope";
        public static string RetainingWallFillSlopeParameter = "Fill Slope";
        /// <summary>
        /// Holds "Type Name", which is kept separate from FamilySymbolNameFamilyParameter's "Family
        /// Symbol Name" and FamilyNameFamilyParameter's "Family Name".
        /// </summary>
        public static string TypeNamePlantFamilyType = "Type Name";
        public static string MaterialPathWalkFamilyParameter = "Material";
        public static string ThicknessPathWalkFamilyParameter = "Thickness";
        public static string KeynoteGenericFamilyParameter = "Keynote";
        public static string StreetBoulevardWidthParameter = "Boulevard width";
        /// <summary>
        /// Pairs with LinearIncrementParameter above: "Projection Radial Increment" versus
        /// "Projection Linear Increment" differ only in their middle word.
        /// </summary>
        public static string CurveIncrementParameter = "Projection Radial Increment";
        public static string CommonNamePlantMixFamilyParameter = "Plant Common Name";
        public static string ScientificNamePlantMixFamilyParameter = "Plant Scientific Name";
        public static string CodeNamePlantMixFamilyParameter = "Plant Code Name";
        public static string PlantSizePlantMixFamilyParameter = "Planting Size";
        /// <summary>
        /// Same text, "Curb material", as StreetCurbMaterialParameter.
        /// </summary>
        public static string CurbMaterialParameter = "Curb material";
        public static string SideWalkLocationLineParameter = "Location Line";
        public static string StepsHeightParameter = "Step height";
        public static string StepsTreadParameter = "Step tread";
        public static string StepsWidthParameter = "Step width";
        public static string StepsMaterialParameter = "Step material";
        public static string ParkingLotParkingPavementSurfaceParameter = "Parking Pavement material";
        /// <summary>
        /// Unlike most fields here, its text is a single option word rather than a label. A
        /// comparison with == is ordinal, so "triangular" in any other casing would not equal it.
        /// </summary>
        public static string PlantMixSpacingMethodTriangular = "Triangular";
        public static string AssemblyCodeGenericFamilyParameter = "Assembly Code";
        public static string ModelGenericFamilyParameter = "Model";
        public static string ManufacturerGenericFamilyParameter = "Manufacturer";
        public static string TypeCommentsGenericFamilyParameter = "Type Comments";
        public static string URLGenericFamilyParameter = "URL";
        public static string DescriptionGenericFamilyParameter = "Description";
        public static string CostGenericFamilyParameter = "Cost";
        /// <summary>
        /// Holds the plain word "No". There is no matching "Yes" field in this class, and equality
        /// with it is exact and case-sensitive under default string comparison.
        /// </summary>
        public static string NoString = "No";
    }
}
