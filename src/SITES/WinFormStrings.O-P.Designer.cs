namespace SITES
{
    using System;
    
    
    internal partial class WinFormStrings {
        
        /// <summary>
        ///   Looks up a localized string similar to Object not supported for converting as a plant.
        /// </summary>
        internal static string ObjectNotSupportConvertPlantMessage {
            get {
                return ResourceManager.GetString("ObjectNotSupportConvertPlantMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object not supported for plants..
        /// </summary>
        internal static string ObjectNotSupportedForPlantsMessage {
            get {
                return ResourceManager.GetString("ObjectNotSupportedForPlantsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object not supported for modifying as a plant.
        /// </summary>
        internal static string ObjectNotSupportforModifyingPlantMessage {
            get {
                return ResourceManager.GetString("ObjectNotSupportforModifyingPlantMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object picked is a Plant. Please select another object or delete it..
        /// </summary>
        internal static string ObjectPickedPlantMessage {
            get {
                return ResourceManager.GetString("ObjectPickedPlantMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object selected not on a side..
        /// </summary>
        internal static string ObjectSelectedNotOnSideMessage {
            get {
                return ResourceManager.GetString("ObjectSelectedNotOnSideMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object selected not supported..
        /// </summary>
        internal static string ObjectSelectedNotSupportedMessage {
            get {
                return ResourceManager.GetString("ObjectSelectedNotSupportedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object selected not supported for planting..
        /// </summary>
        internal static string ObjectSelectedNotSupportedPlantingMessage {
            get {
                return ResourceManager.GetString("ObjectSelectedNotSupportedPlantingMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Object selected is not a toposurface..
        /// </summary>
        internal static string ObjectSelectedNotToposurfaceMessage {
            get {
                return ResourceManager.GetString("ObjectSelectedNotToposurfaceMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Obtain Drawing Image for SD PlantMix Report.
        /// </summary>
        internal static string ObtainDrawingImageTransaction {
            get {
                return ResourceManager.GetString("ObtainDrawingImageTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OmniClass Number.
        /// </summary>
        internal static string OmniClassNumberPlantParameter {
            get {
                return ResourceManager.GetString("OmniClassNumberPlantParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OmniClass Title.
        /// </summary>
        internal static string OmniClassTitlePlantParameter {
            get {
                return ResourceManager.GetString("OmniClassTitlePlantParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Optimize Parking Report.
        /// </summary>
        internal static string OptimizeParkingGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("OptimizeParkingGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Origin to Origin.
        /// </summary>
        internal static string OriginToOriginPlacement {
            get {
                return ResourceManager.GetString("OriginToOriginPlacement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Others.
        /// </summary>
        internal static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Out of range Argument..
        /// </summary>
        internal static string OutOfRangeArgumentMessage {
            get {
                return ResourceManager.GetString("OutOfRangeArgumentMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite Data.
        /// </summary>
        internal static string OverWrite_Message {
            get {
                return ResourceManager.GetString("OverWrite_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite this toposurface?.
        /// </summary>
        internal static string OverwriteMessage {
            get {
                return ResourceManager.GetString("OverwriteMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Overwrite or Create.
        /// </summary>
        internal static string OverwriteToposurfaceOption {
            get {
                return ResourceManager.GetString("OverwriteToposurfaceOption", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to What would you like to call this plant?.
        /// </summary>
        internal static string P_AMP_lantNameDialog {
            get {
                return ResourceManager.GetString("P_AMP_lantNameDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot Type Dialog.
        /// </summary>
        internal static string Par_AMP_kingLotTypeDialog {
            get {
                return ResourceManager.GetString("Par_AMP_kingLotTypeDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter.
        /// </summary>
        internal static string Parameter {
            get {
                return ResourceManager.GetString("Parameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter not selected..
        /// </summary>
        internal static string ParameterNotSelectedMessage {
            get {
                return ResourceManager.GetString("ParameterNotSelectedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameter.
        /// </summary>
        internal static string ParameterString {
            get {
                return ResourceManager.GetString("ParameterString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters Used Dialog.
        /// </summary>
        internal static string ParametersUsedDialog {
            get {
                return ResourceManager.GetString("ParametersUsedDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParentSurfaceID.
        /// </summary>
        internal static string ParentSurfaceIDFamilyParameter {
            get {
                return ResourceManager.GetString("ParentSurfaceIDFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to What would you like to call this parking lot?.
        /// </summary>
        internal static string Parki_AMP_ngLotNameDialog {
            get {
                return ResourceManager.GetString("Parki_AMP_ngLotNameDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking family not loaded..
        /// </summary>
        internal static string ParkingFamiliesNotLoadedMessage {
            get {
                return ResourceManager.GetString("ParkingFamiliesNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Family could not be loaded..
        /// </summary>
        internal static string ParkingFamilyCantBeLoadedMessage {
            get {
                return ResourceManager.GetString("ParkingFamilyCantBeLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Family not loaded..
        /// </summary>
        internal static string ParkingFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("ParkingFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot Area Settings Dialog.
        /// </summary>
        internal static string ParkingLotAreaSettingsDialog {
            get {
                return ResourceManager.GetString("ParkingLotAreaSettingsDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boundary line must form a closed chain..
        /// </summary>
        internal static string ParkingLotBoundaryClosedChainMessage {
            get {
                return ResourceManager.GetString("ParkingLotBoundaryClosedChainMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot Dialog.
        /// </summary>
        internal static string ParkingLotDialog {
            get {
                return ResourceManager.GetString("ParkingLotDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot.
        /// </summary>
        internal static string ParkingLotFamilyManagerRibbonButton {
            get {
                return ResourceManager.GetString("ParkingLotFamilyManagerRibbonButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place parking lot family.
        /// </summary>
        internal static string ParkingLotFamilyManagerToolTip {
            get {
                return ResourceManager.GetString("ParkingLotFamilyManagerToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking lot family not loaded..
        /// </summary>
        internal static string ParkingLotFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("ParkingLotFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IslandToposurfaceMaterial.
        /// </summary>
        internal static string ParkingLotIslandToposurfaceMaterialParameter {
            get {
                return ResourceManager.GetString("ParkingLotIslandToposurfaceMaterialParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot.
        /// </summary>
        internal static string ParkingLotLineSubCategoryColor {
            get {
                return ResourceManager.GetString("ParkingLotLineSubCategoryColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot.
        /// </summary>
        internal static string ParkingLotLineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("ParkingLotLineSubCategoryLineWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot.
        /// </summary>
        internal static string ParkingLotLineSubCategoryName {
            get {
                return ResourceManager.GetString("ParkingLotLineSubCategoryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot Manager.
        /// </summary>
        internal static string ParkingLotManagerString {
            get {
                return ResourceManager.GetString("ParkingLotManagerString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParkingBaseDepth.
        /// </summary>
        internal static string ParkingLotParkingBaseDepthParameter {
            get {
                return ResourceManager.GetString("ParkingLotParkingBaseDepthParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParkingPavementSurface.
        /// </summary>
        internal static string ParkingLotParkingPavementSurfaceParameter {
            get {
                return ResourceManager.GetString("ParkingLotParkingPavementSurfaceParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ParkingSubBaseDepth.
        /// </summary>
        internal static string ParkingLotParkingSubBaseDepthParameter {
            get {
                return ResourceManager.GetString("ParkingLotParkingSubBaseDepthParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PavementDepth.
        /// </summary>
        internal static string ParkingLotPavementDepthParameter {
            get {
                return ResourceManager.GetString("ParkingLotPavementDepthParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Lot.
        /// </summary>
        internal static string ParkingLotString {
            get {
                return ResourceManager.GetString("ParkingLotString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SurfaceID.
        /// </summary>
        internal static string ParkingLotSurfaceIDFamilyParameter {
            get {
                return ResourceManager.GetString("ParkingLotSurfaceIDFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Create Parking Lot.
        /// </summary>
        internal static string ParkingLotTransaction {
            get {
                return ResourceManager.GetString("ParkingLotTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No object was selected..
        /// </summary>
        internal static string ParkingNotObjectSelectedMessage {
            get {
                return ResourceManager.GetString("ParkingNotObjectSelectedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Placement Dialog.
        /// </summary>
        internal static string ParkingPlacementDialog {
            get {
                return ResourceManager.GetString("ParkingPlacementDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parking Butler Dialog.
        /// </summary>
        internal static string ParkingStyleDialog {
            get {
                return ResourceManager.GetString("ParkingStyleDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Path.
        /// </summary>
        internal static string Path {
            get {
                return ResourceManager.GetString("Path", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track Report .
        /// </summary>
        internal static string PathWalkDialog {
            get {
                return ResourceManager.GetString("PathWalkDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Track Report.
        /// </summary>
        internal static string PathWalkFamilyDialog {
            get {
                return ResourceManager.GetString("PathWalkFamilyDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patio.
        /// </summary>
        internal static string PatioWalkFamilyManagerRibbonButton {
            get {
                return ResourceManager.GetString("PatioWalkFamilyManagerRibbonButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patio / Walk family not loaded..
        /// </summary>
        internal static string PatioWalkFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("PatioWalkFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patio / Walk Report Dialog.
        /// </summary>
        internal static string PatioWalkReportDialog {
            get {
                return ResourceManager.GetString("PatioWalkReportDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No families loaded..
        /// </summary>
        internal static string PatiowalkReportNoFamilyMessage {
            get {
                return ResourceManager.GetString("PatiowalkReportNoFamilyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Patio/Walk.
        /// </summary>
        internal static string PatioWalkString {
            get {
                return ResourceManager.GetString("PatioWalkString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percentages do not add to 100. Please adjust entries. Entered total was %1..
        /// </summary>
        internal static string PercentageError {
            get {
                return ResourceManager.GetString("PercentageError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PercentageMix.
        /// </summary>
        internal static string PercentagePlantMixFamilyParameter {
            get {
                return ResourceManager.GetString("PercentagePlantMixFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Phase Created.
        /// </summary>
        internal static string PhaseCreatedDialog {
            get {
                return ResourceManager.GetString("PhaseCreatedDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Picklist Plant Dialog.
        /// </summary>
        internal static string Pic_AMP_kPlantDialog {
            get {
                return ResourceManager.GetString("Pic_AMP_kPlantDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick Toposurface.
        /// </summary>
        internal static string Pick_AMP_Toposurface {
            get {
                return ResourceManager.GetString("Pick_AMP_Toposurface", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick a point to add a new vertex..
        /// </summary>
        internal static string PickAddVertexPointPrompt {
            get {
                return ResourceManager.GetString("PickAddVertexPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick Center Point..
        /// </summary>
        internal static string PickCenterPointPrompt {
            get {
                return ResourceManager.GetString("PickCenterPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick circle and select close..
        /// </summary>
        internal static string PickCircleMessage {
            get {
                return ResourceManager.GetString("PickCircleMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick closed boundary..
        /// </summary>
        internal static string PickClosedBoundaryMessage {
            get {
                return ResourceManager.GetString("PickClosedBoundaryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick a vertex point to be deleted..
        /// </summary>
        internal static string PickDeleteVertexPointPrompt {
            get {
                return ResourceManager.GetString("PickDeleteVertexPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Finding Elevation and Grade..
        /// </summary>
        internal static string PickElevationGradePointPrompt {
            get {
                return ResourceManager.GetString("PickElevationGradePointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick end point or press Enter to close (%1)..
        /// </summary>
        internal static string PickEndPointPrompt {
            get {
                return ResourceManager.GetString("PickEndPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the first point for rotation..
        /// </summary>
        internal static string PickFirstPointForRotationPrompt {
            get {
                return ResourceManager.GetString("PickFirstPointForRotationPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick islands and select close (%1 islands selected)..
        ///&lt;!&gt;
        ///.
        /// </summary>
        internal static string PickIslandsMessage {
            get {
                return ResourceManager.GetString("PickIslandsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick Site Leader Elbow Point..
        /// </summary>
        internal static string PickLeaderElbowPointPrompt {
            get {
                return ResourceManager.GetString("PickLeaderElbowPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick Site Leader Start Point..
        /// </summary>
        internal static string PickLeaderStartPointPrompt {
            get {
                return ResourceManager.GetString("PickLeaderStartPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick object to modify..
        /// </summary>
        internal static string PickObjectMessage {
            get {
                return ResourceManager.GetString("PickObjectMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick a point on the side the offset will be placed..
        /// </summary>
        internal static string PickOffsetSideMessage {
            get {
                return ResourceManager.GetString("PickOffsetSideMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the plant to be modified..
        /// </summary>
        internal static string PickPlantMessage {
            get {
                return ResourceManager.GetString("PickPlantMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick plants to delete..
        /// </summary>
        internal static string PickPlantsMessage {
            get {
                return ResourceManager.GetString("PickPlantsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick a plant tag to tag it..
        /// </summary>
        internal static string PickPlantTagMessage {
            get {
                return ResourceManager.GetString("PickPlantTagMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick Elevation/Grade Point.
        /// </summary>
        internal static string PickPointElevationToolTip {
            get {
                return ResourceManager.GetString("PickPointElevationToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick a point..
        /// </summary>
        internal static string PickPointPrompt {
            get {
                return ResourceManager.GetString("PickPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick points for boundary and select OK..
        /// </summary>
        internal static string PickPointsForBoundaryPrompt {
            get {
                return ResourceManager.GetString("PickPointsForBoundaryPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick Region or Sub Region with parameters set..
        /// </summary>
        internal static string PickRegionSubRegionMessage {
            get {
                return ResourceManager.GetString("PickRegionSubRegionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a point to determine the rotation..
        /// </summary>
        internal static string PickRotationPointPrompt {
            get {
                return ResourceManager.GetString("PickRotationPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the second point for rotation..
        /// </summary>
        internal static string PickSecondPointForRotationPrompt {
            get {
                return ResourceManager.GetString("PickSecondPointForRotationPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the side for the face of curb..
        /// </summary>
        internal static string PickSideForFaceOfCurbMessage {
            get {
                return ResourceManager.GetString("PickSideForFaceOfCurbMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the side for the grade to be placed..
        /// </summary>
        internal static string PickSideForGradeToPlaceMessage {
            get {
                return ResourceManager.GetString("PickSideForGradeToPlaceMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick site component line to measure..
        /// </summary>
        internal static string PickSiteComponentLineMessage {
            get {
                return ResourceManager.GetString("PickSiteComponentLineMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the starting direction..
        /// </summary>
        internal static string PickStartingDirectionMessage {
            get {
                return ResourceManager.GetString("PickStartingDirectionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the starting side..
        /// </summary>
        internal static string PickStartingSideMessage {
            get {
                return ResourceManager.GetString("PickStartingSideMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick or start point..
        /// </summary>
        internal static string PickStartPointPrompt {
            get {
                return ResourceManager.GetString("PickStartPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select a point for the tag to be placed at.
        /// </summary>
        internal static string PickTagPointPrompt {
            get {
                return ResourceManager.GetString("PickTagPointPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Toposurface Information.
        /// </summary>
        internal static string PickToposurfaceInformationDialog {
            get {
                return ResourceManager.GetString("PickToposurfaceInformationDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick toposurface to add points..
        /// </summary>
        internal static string PickToposurfacePrompt {
            get {
                return ResourceManager.GetString("PickToposurfacePrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick toposurfaces and select OK (%1 surfaces selected)..
        /// </summary>
        internal static string PickToposurfacesPrompt {
            get {
                return ResourceManager.GetString("PickToposurfacesPrompt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pick the view that you would like to view the object in..
        /// </summary>
        internal static string PickViewOptionForMassMessage {
            get {
                return ResourceManager.GetString("PickViewOptionForMassMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place At Level.
        /// </summary>
        internal static string Plac_AMP_eAtLevelDialog {
            get {
                return ResourceManager.GetString("Plac_AMP_eAtLevelDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place ADA Parking Spaces Dialog.
        /// </summary>
        internal static string Place_AMP_ADAParkingSpacesDialog {
            get {
                return ResourceManager.GetString("Place_AMP_ADAParkingSpacesDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place Bumper Dialog.
        /// </summary>
        internal static string Place_AMP_BumpersDialog {
            get {
                return ResourceManager.GetString("Place_AMP_BumpersDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place Island Dialog.
        /// </summary>
        internal static string Place_AMP_IslandsDialog {
            get {
                return ResourceManager.GetString("Place_AMP_IslandsDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place parking Structure.
        /// </summary>
        internal static string PlaceBumperGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("PlaceBumperGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place in Area Dialog.
        /// </summary>
        internal static string PlaceIn_AMP_AreaDialog {
            get {
                return ResourceManager.GetString("PlaceIn_AMP_AreaDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place parking Island.
        /// </summary>
        internal static string PlaceIslandGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("PlaceIslandGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placement family not loaded..
        /// </summary>
        internal static string PlacementFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("PlacementFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PlacementID.
        /// </summary>
        internal static string PlacementIDFamilyParameter {
            get {
                return ResourceManager.GetString("PlacementIDFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Placement Type.
        /// </summary>
        internal static string PlacementTypeGenericFamilyParameter {
            get {
                return ResourceManager.GetString("PlacementTypeGenericFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Place Tag Dialog.
        /// </summary>
        internal static string PlaceTagDialog {
            get {
                return ResourceManager.GetString("PlaceTagDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Creating %1 of %2 stalls..
        /// </summary>
        internal static string PlacingStallMessage {
            get {
                return ResourceManager.GetString("PlacingStallMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Spacing Dialog.
        /// </summary>
        internal static string Plan_AMP_tSpacingDialog {
            get {
                return ResourceManager.GetString("Plan_AMP_tSpacingDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant.
        /// </summary>
        internal static string Plant {
            get {
                return ResourceManager.GetString("Plant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Family Dialog.
        /// </summary>
        internal static string Plant_AMP_FamilyDialog {
            get {
                return ResourceManager.GetString("Plant_AMP_FamilyDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Height Dialog.
        /// </summary>
        internal static string Plant_AMP_HeightDialog {
            get {
                return ResourceManager.GetString("Plant_AMP_HeightDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Name Dialog.
        /// </summary>
        internal static string Plant_AMP_NameDialog {
            get {
                return ResourceManager.GetString("Plant_AMP_NameDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Width Dialog.
        /// </summary>
        internal static string Plant_AMP_WidthDialog {
            get {
                return ResourceManager.GetString("Plant_AMP_WidthDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Already Picked..
        /// </summary>
        internal static string PlantAlreadyPickedMessage {
            get {
                return ResourceManager.GetString("PlantAlreadyPickedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Booklet Dialog.
        /// </summary>
        internal static string PlantBookletDialog {
            get {
                return ResourceManager.GetString("PlantBookletDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No families loaded..
        /// </summary>
        internal static string PlantBookletNoFamilyMessage {
            get {
                return ResourceManager.GetString("PlantBookletNoFamilyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ClimateAndZone.
        /// </summary>
        internal static string PlantClimateAndZonePlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantClimateAndZonePlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CodeName.
        /// </summary>
        internal static string PlantCodeNamePlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantCodeNamePlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comments.
        /// </summary>
        internal static string PlantCommentsPlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantCommentsPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CommonName.
        /// </summary>
        internal static string PlantCommonNamePlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantCommonNamePlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Count.
        /// </summary>
        internal static string PlantCountPlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantCountPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Picklist Plant Dialog.
        /// </summary>
        internal static string PlantDialog {
            get {
                return ResourceManager.GetString("PlantDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DWG Creator.
        /// </summary>
        internal static string PlantDWGCreatorDialog {
            get {
                return ResourceManager.GetString("PlantDWGCreatorDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export Plants Dialog.
        /// </summary>
        internal static string PlantExportDialog {
            get {
                return ResourceManager.GetString("PlantExportDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Family Manager.
        /// </summary>
        internal static string PlantFamilyManagerDialog {
            get {
                return ResourceManager.GetString("PlantFamilyManagerDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Growth Age Scrollbar.
        /// </summary>
        internal static string PlantGrowthAgeDialog {
            get {
                return ResourceManager.GetString("PlantGrowthAgeDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Growth Dialog.
        /// </summary>
        internal static string PlantGrowthDialog {
            get {
                return ResourceManager.GetString("PlantGrowthDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Growth Adjustment Scrollbar.
        /// </summary>
        internal static string PlantGrowthSimulationDialog {
            get {
                return ResourceManager.GetString("PlantGrowthSimulationDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Height.
        /// </summary>
        internal static string PlantHeightPlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantHeightPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planting.
        /// </summary>
        internal static string PlantingDefinitionGroup {
            get {
                return ResourceManager.GetString("PlantingDefinitionGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planting Family Could not be loaded..
        /// </summary>
        internal static string PlantingFamilyCantBeLoadedMessage {
            get {
                return ResourceManager.GetString("PlantingFamilyCantBeLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planting Family not loaded..
        /// </summary>
        internal static string PlantingFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("PlantingFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Imperial.
        /// </summary>
        internal static string PlantingImperialTemplate {
            get {
                return ResourceManager.GetString("PlantingImperialTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Metric.
        /// </summary>
        internal static string PlantingMetricTemplate {
            get {
                return ResourceManager.GetString("PlantingMetricTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planting Size.
        /// </summary>
        internal static string PlantingSizePlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantingSizePlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PlantingSymbol.
        /// </summary>
        internal static string PlantingSymbolPlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantingSymbolPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planting Tag Families not loaded..
        /// </summary>
        internal static string PlantingTagFamiliesNotLoadedMessage {
            get {
                return ResourceManager.GetString("PlantingTagFamiliesNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Mix Dialog.
        /// </summary>
        internal static string PlantMixDialog {
            get {
                return ResourceManager.GetString("PlantMixDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Mix Family Dialog.
        /// </summary>
        internal static string PlantMixFamilyDialog {
            get {
                return ResourceManager.GetString("PlantMixFamilyDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Mix.
        /// </summary>
        internal static string PlantMixFamilyManagerRibbonButton {
            get {
                return ResourceManager.GetString("PlantMixFamilyManagerRibbonButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Mix family not loaded..
        /// </summary>
        internal static string PlantMixFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("PlantMixFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please place plant mix.
        /// </summary>
        internal static string PlantMixMessage {
            get {
                return ResourceManager.GetString("PlantMixMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Code.
        /// </summary>
        internal static string PlantMixPlantSearchTitle {
            get {
                return ResourceManager.GetString("PlantMixPlantSearchTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Mix Report Dialog.
        /// </summary>
        internal static string PlantMixReportDialog {
            get {
                return ResourceManager.GetString("PlantMixReportDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No families loaded..
        /// </summary>
        internal static string PlantMixReportNoFamilyMessage {
            get {
                return ResourceManager.GetString("PlantMixReportNoFamilyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Square.
        /// </summary>
        internal static string PlantMixSpacingMethodSquare {
            get {
                return ResourceManager.GetString("PlantMixSpacingMethodSquare", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Triangular.
        /// </summary>
        internal static string PlantMixSpacingMethodTriangular {
            get {
                return ResourceManager.GetString("PlantMixSpacingMethodTriangular", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Mix.
        /// </summary>
        internal static string PlantMixString {
            get {
                return ResourceManager.GetString("PlantMixString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planting family place tag not placed. Unable to place tags..
        /// </summary>
        internal static string PlantPlaceTagNotPlacedMessage {
            get {
                return ResourceManager.GetString("PlantPlaceTagNotPlacedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ScientificName.
        /// </summary>
        internal static string PlantScientificNamePlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantScientificNamePlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Picklist Plant Dialog.
        /// </summary>
        internal static string PlantsDialog {
            get {
                return ResourceManager.GetString("PlantsDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Search.
        /// </summary>
        internal static string PlantSearchDialog {
            get {
                return ResourceManager.GetString("PlantSearchDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Size.
        /// </summary>
        internal static string PlantSizePlantMixFamilyParameter {
            get {
                return ResourceManager.GetString("PlantSizePlantMixFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spacing.
        /// </summary>
        internal static string PlantSpacingPlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantSpacingPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spacing.
        /// </summary>
        internal static string PlantSpacingPlantMixFamilyParameter {
            get {
                return ResourceManager.GetString("PlantSpacingPlantMixFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PlantType.
        /// </summary>
        internal static string PlantTypePlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantTypePlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Uses.
        /// </summary>
        internal static string PlantUsesPlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantUsesPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Plant Code.
        /// </summary>
        internal static string PlantViewSearchTitle {
            get {
                return ResourceManager.GetString("PlantViewSearchTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Width.
        /// </summary>
        internal static string PlantWidthPlantFamilyParameter {
            get {
                return ResourceManager.GetString("PlantWidthPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select component family file..
        /// </summary>
        internal static string PleaseSelectComponentFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectComponentFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select curb family file..
        /// </summary>
        internal static string PleaseSelectCurbFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectCurbFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select fence family file..
        /// </summary>
        internal static string PleaseSelectFenceFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectFenceFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select parking lot family file..
        /// </summary>
        internal static string PleaseSelectParkingLotFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectParkingLotFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select planting families..
        /// </summary>
        internal static string PleaseSelectPlantingFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectPlantingFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select retaining wall family file..
        /// </summary>
        internal static string PleaseSelectRetainingWallFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectRetainingWallFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select sidewalk family file..
        /// </summary>
        internal static string PleaseSelectSidewalkFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectSidewalkFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select soft terrain family file..
        /// </summary>
        internal static string PleaseSelectSoftTerrainFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectSoftTerrainFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select road family file..
        /// </summary>
        internal static string PleaseSelectStreetFamilyFileMessage {
            get {
                return ResourceManager.GetString("PleaseSelectStreetFamilyFileMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not all points are in the parking lot boundary..
        /// </summary>
        internal static string PointNotInParkingLotBoundaryMessage {
            get {
                return ResourceManager.GetString("PointNotInParkingLotBoundaryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not all points are in the proposed boundary that you want to place a fence. Proceed..
        /// </summary>
        internal static string PointNotInProposedBoundaryMessage {
            get {
                return ResourceManager.GetString("PointNotInProposedBoundaryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Any points in the boundary that you have made and then placed will be removed..
        /// </summary>
        internal static string PointsInBoundaryWillBeRemovedMessage {
            get {
                return ResourceManager.GetString("PointsInBoundaryWillBeRemovedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Multiple points are not in the parking lot boundary..
        /// </summary>
        internal static string PointsNotInParkingLotBoundaryMessage {
            get {
                return ResourceManager.GetString("PointsNotInParkingLotBoundaryMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boundary line must form a closed chain..
        /// </summary>
        internal static string PointWipeoutBoundaryClosedChainMessage {
            get {
                return ResourceManager.GetString("PointWipeoutBoundaryClosedChainMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Site Designer Rendering.
        /// </summary>
        internal static string PointWipeoutLineSubCategoryColor {
            get {
                return ResourceManager.GetString("PointWipeoutLineSubCategoryColor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Site Designer Rendering.
        /// </summary>
        internal static string PointWipeoutLineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("PointWipeoutLineSubCategoryLineWeight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Site Designer Rendering.
        /// </summary>
        internal static string PointWipeoutLineSubCategoryName {
            get {
                return ResourceManager.GetString("PointWipeoutLineSubCategoryName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point Wipeout.
        /// </summary>
        internal static string PointWipeoutRibbonButton {
            get {
                return ResourceManager.GetString("PointWipeoutRibbonButton", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Point Wipeout.
        /// </summary>
        internal static string PointWipeoutString {
            get {
                return ResourceManager.GetString("PointWipeoutString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Components.
        /// </summary>
        internal static string PositionComponetsMessage {
            get {
                return ResourceManager.GetString("PositionComponetsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PositionDistance.
        /// </summary>
        internal static string PositionDistanceLandXMLSurfacePlacementFamilyInstanceParameter {
            get {
                return ResourceManager.GetString("PositionDistanceLandXMLSurfacePlacementFamilyInstanceParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Fence Component.
        /// </summary>
        internal static string PositionFenceMessage {
            get {
                return ResourceManager.GetString("PositionFenceMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PositionHzDirection.
        /// </summary>
        internal static string PositionHzDirectionLandXMLSurfacePlacementFamilyInstanceParameter {
            get {
                return ResourceManager.GetString("PositionHzDirectionLandXMLSurfacePlacementFamilyInstanceParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto Center to Center.
        /// </summary>
        internal static string PositioningAutoCenterToCenter {
            get {
                return ResourceManager.GetString("PositioningAutoCenterToCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Auto Origin to Origin.
        /// </summary>
        internal static string PositioningAutoOriginToOrigin {
            get {
                return ResourceManager.GetString("PositioningAutoOriginToOrigin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By Shared Coordinates.
        /// </summary>
        internal static string PositioningBySharedCoordinates {
            get {
                return ResourceManager.GetString("PositioningBySharedCoordinates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to By Survey Points.
        /// </summary>
        internal static string PositioningBySurveyPoints {
            get {
                return ResourceManager.GetString("PositioningBySurveyPoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Positioning Dialog.
        /// </summary>
        internal static string PositioningDialog {
            get {
                return ResourceManager.GetString("PositioningDialog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual Center.
        /// </summary>
        internal static string PositioningManualCenter {
            get {
                return ResourceManager.GetString("PositioningManualCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PositioningMethod.
        /// </summary>
        internal static string PositioningMethodLandXMLSurfacePlacementFamilyInstanceParameter {
            get {
                return ResourceManager.GetString("PositioningMethodLandXMLSurfacePlacementFamilyInstanceParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use Previous Values.
        /// </summary>
        internal static string PositioningUsePreviousValues {
            get {
                return ResourceManager.GetString("PositioningUsePreviousValues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Parking Lots.
        /// </summary>
        internal static string PositionParkingLotsMessage {
            get {
                return ResourceManager.GetString("PositionParkingLotsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Position Plants.
        /// </summary>
        internal static string PositionPlantsMessage {
            get {
                return ResourceManager.GetString("PositionPlantsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PositionVzDirection.
        /// </summary>
        internal static string PositionVzDirectionLandXMLSurfacePlacementFamilyInstanceParameter {
            get {
                return ResourceManager.GetString("PositionVzDirectionLandXMLSurfacePlacementFamilyInstanceParameter", resourceCulture);
            }
        }
    }
}
