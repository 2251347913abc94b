namespace SITES {
    internal partial class WinFormStrings {
        
        internal static string PreserveColorsColorMode {
            get {
                return ResourceManager.GetString("PreserveColorsColorMode", resourceCulture);
            }
        }
        
        internal static string PreviewDialog {
            get {
                return ResourceManager.GetString("PreviewDialog", resourceCulture);
            }
        }
        
        internal static string PrimaryFormIDFamilyParameter {
            get {
                return ResourceManager.GetString("PrimaryFormIDFamilyParameter", resourceCulture);
            }
        }
        
        internal static string PrimaryPlacementIDParameter {
            get {
                return ResourceManager.GetString("PrimaryPlacementIDParameter", resourceCulture);
            }
        }
        
        internal static string PrimaryStationParameter {
            get {
                return ResourceManager.GetString("PrimaryStationParameter", resourceCulture);
            }
        }
        
        internal static string ProductDownloadIntructionsDialog {
            get {
                return ResourceManager.GetString("ProductDownloadIntructionsDialog", resourceCulture);
            }
        }
        
        internal static string ProductUpdateAvailableTitle {
            get {
                return ResourceManager.GetString("ProductUpdateAvailableTitle", resourceCulture);
            }
        }
        
        internal static string ProgressbarConvertingPlantsMessage {
            get {
                return ResourceManager.GetString("ProgressbarConvertingPlantsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarCreatingCurbMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarCreatingCurbMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarCreatingFamilyMessage {
            get {
                return ResourceManager.GetString("ProgressbarCreatingFamilyMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarCreatingNewBaseToposurfaceMessage {
            get {
                return ResourceManager.GetString("ProgressBarCreatingNewBaseToposurfaceMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarCreatingNewProposedToposurfaceMessage {
            get {
                return ResourceManager.GetString("ProgressBarCreatingNewProposedToposurfaceMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarCreatingNewToposurfaceMessage {
            get {
                return ResourceManager.GetString("ProgressBarCreatingNewToposurfaceMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarCreatingRetainingWallMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarCreatingRetainingWallMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarCreatingSidewalkMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarCreatingSidewalkMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarCreatingStreetMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarCreatingStreetMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarGradingToposurfaceMessage {
            get {
                return ResourceManager.GetString("ProgressBarGradingToposurfaceMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarGrowingPlantsMessage {
            get {
                return ResourceManager.GetString("ProgressbarGrowingPlantsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarImportMessage {
            get {
                return ResourceManager.GetString("ProgressbarImportMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarLoadingFamilyMessage {
            get {
                return ResourceManager.GetString("ProgressbarLoadingFamilyMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarLoadingFilesMessage {
            get {
                return ResourceManager.GetString("ProgressbarLoadingFilesMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarObtainingSiteComponentsMessage {
            get {
                return ResourceManager.GetString("ProgressBarObtainingSiteComponentsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarPlacingComponentsMessage {
            get {
                return ResourceManager.GetString("ProgressBarPlacingComponentsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarPlacingCurbMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarPlacingCurbMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarPlacingPlantsMessage {
            get {
                return ResourceManager.GetString("ProgressBarPlacingPlantsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarPlacingRetainingWallMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarPlacingRetainingWallMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarPlacingSidewalkMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarPlacingSidewalkMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarPlacingStreetMassMessage {
            get {
                return ResourceManager.GetString("ProgressBarPlacingStreetMassMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarProcessingCogoPointsMessage {
            get {
                return ResourceManager.GetString("ProgressBarProcessingCogoPointsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarProcessingPointsForAlignmentMessage {
            get {
                return ResourceManager.GetString("ProgressBarProcessingPointsForAlignmentMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarProcessingPointsForSurfaceMessage {
            get {
                return ResourceManager.GetString("ProgressBarProcessingPointsForSurfaceMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarProcessingSelectedSiteComponentPointsMessage {
            get {
                return ResourceManager.GetString("ProgressBarProcessingSelectedSiteComponentPointsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarSavingModifiedPlantsMessage {
            get {
                return ResourceManager.GetString("ProgressbarSavingModifiedPlantsMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarSearchingMessage {
            get {
                return ResourceManager.GetString("ProgressbarSearchingMessage", resourceCulture);
            }
        }
        
        internal static string ProgressbarSettingParametersMessage {
            get {
                return ResourceManager.GetString("ProgressbarSettingParametersMessage", resourceCulture);
            }
        }
        
        internal static string ProgressBarUpdatingModelMessage {
            get {
                return ResourceManager.GetString("ProgressBarUpdatingModelMessage", resourceCulture);
            }
        }
        
        internal static string ProgressDialog {
            get {
                return ResourceManager.GetString("ProgressDialog", resourceCulture);
            }
        }
        
        internal static string ProgressPlacingFenceMessage {
            get {
                return ResourceManager.GetString("ProgressPlacingFenceMessage", resourceCulture);
            }
        }
        
        internal static string ProjectedAreaSubRegionParameter {
            get {
                return ResourceManager.GetString("ProjectedAreaSubRegionParameter", resourceCulture);
            }
        }
        
        internal static string ProjectInnerSlopesFamilyParameter {
            get {
                return ResourceManager.GetString("ProjectInnerSlopesFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ProposedSurfaceLinkBrokenMessage {
            get {
                return ResourceManager.GetString("ProposedSurfaceLinkBrokenMessage", resourceCulture);
            }
        }
        
        internal static string ProposedToposurfaceMaterialParameter {
            get {
                return ResourceManager.GetString("ProposedToposurfaceMaterialParameter", resourceCulture);
            }
        }
        
        internal static string ProposedToposurfaceString {
            get {
                return ResourceManager.GetString("ProposedToposurfaceString", resourceCulture);
            }
        }
        
        internal static string QuantityOfString {
            get {
                return ResourceManager.GetString("QuantityOfString", resourceCulture);
            }
        }
        
        internal static string R_AMP_emoveAllDialog {
            get {
                return ResourceManager.GetString("R_AMP_emoveAllDialog", resourceCulture);
            }
        }
        
        internal static string R_AMP_etainingWallNameDialog {
            get {
                return ResourceManager.GetString("R_AMP_etainingWallNameDialog", resourceCulture);
            }
        }
        
        internal static string R_AMP_otationDialog {
            get {
                return ResourceManager.GetString("R_AMP_otationDialog", resourceCulture);
            }
        }
        
        internal static string RadiusMakesArcLengthMoreThanHostLineMessage {
            get {
                return ResourceManager.GetString("RadiusMakesArcLengthMoreThanHostLineMessage", resourceCulture);
            }
        }
        
        internal static string RadiusParameter {
            get {
                return ResourceManager.GetString("RadiusParameter", resourceCulture);
            }
        }
        
        internal static string RadiusPlantParameter {
            get {
                return ResourceManager.GetString("RadiusPlantParameter", resourceCulture);
            }
        }
        
        internal static string RadiusSettingsGroupTitle {
            get {
                return ResourceManager.GetString("RadiusSettingsGroupTitle", resourceCulture);
            }
        }
        
        internal static string Re_AMP_lativeElevationFromToposurfaceDialog {
            get {
                return ResourceManager.GetString("Re_AMP_lativeElevationFromToposurfaceDialog", resourceCulture);
            }
        }
        
        internal static string Re_AMP_lativeElevationsDialog {
            get {
                return ResourceManager.GetString("Re_AMP_lativeElevationsDialog", resourceCulture);
            }
        }
        
        internal static string ReadOnlySaveAsMessage {
            get {
                return ResourceManager.GetString("ReadOnlySaveAsMessage", resourceCulture);
            }
        }
        
        internal static string RedLineColor {
            get {
                return ResourceManager.GetString("RedLineColor", resourceCulture);
            }
        }
        
        internal static string RegionNameGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("RegionNameGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string RegionSelectedNotAssignedMessage {
            get {
                return ResourceManager.GetString("RegionSelectedNotAssignedMessage", resourceCulture);
            }
        }
        
        internal static string RegionString {
            get {
                return ResourceManager.GetString("RegionString", resourceCulture);
            }
        }
        
        internal static string RelativeElevationFromToposurfaceDialog {
            get {
                return ResourceManager.GetString("RelativeElevationFromToposurfaceDialog", resourceCulture);
            }
        }
        
        internal static string RelinkSurfacesTransaction {
            get {
                return ResourceManager.GetString("RelinkSurfacesTransaction", resourceCulture);
            }
        }
        
        internal static string ReloadFamilyTransaction {
            get {
                return ResourceManager.GetString("ReloadFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string ReportRibbonPanel {
            get {
                return ResourceManager.GetString("ReportRibbonPanel", resourceCulture);
            }
        }
        
        internal static string Retaining_AMP_WallTypeDialog {
            get {
                return ResourceManager.GetString("Retaining_AMP_WallTypeDialog", resourceCulture);
            }
        }
        
        internal static string RetainingWallBaseSurfaceParameter {
            get {
                return ResourceManager.GetString("RetainingWallBaseSurfaceParameter", resourceCulture);
            }
        }
        
        internal static string RetainingwallCo_AMP_nstantElevationDialog {
            get {
                return ResourceManager.GetString("RetainingwallCo_AMP_nstantElevationDialog", resourceCulture);
            }
        }
        
        internal static string RetainingwallConstantElevationDialog {
            get {
                return ResourceManager.GetString("RetainingwallConstantElevationDialog", resourceCulture);
            }
        }
        
        internal static string RetainingWallCutSlopeParameter {
            get {
                return ResourceManager.GetString("RetainingWallCutSlopeParameter", resourceCulture);
            }
        }
        
        internal static string RetainingWallFamilyDialog {
            get {
                return ResourceManager.GetString("RetainingWallFamilyDialog", resourceCulture);
            }
        }
        
        internal static string RetainingWallFamilyManagerRibbonButton {
            get {
                return ResourceManager.GetString("RetainingWallFamilyManagerRibbonButton", resourceCulture);
            }
        }
        
        internal static string RetainingWallFamilyManagerToolTip {
            get {
                return ResourceManager.GetString("RetainingWallFamilyManagerToolTip", resourceCulture);
            }
        }
        
        internal static string RetainingWallFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("RetainingWallFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        internal static string RetainingWallFillSlopeParameter {
            get {
                return ResourceManager.GetString("RetainingWallFillSlopeParameter", resourceCulture);
            }
        }
        
        internal static string RetainingWallHeightParameter {
            get {
                return ResourceManager.GetString("RetainingWallHeightParameter", resourceCulture);
            }
        }
        
        internal static string RetainingWallLineSubCategoryColor {
            get {
                return ResourceManager.GetString("RetainingWallLineSubCategoryColor", resourceCulture);
            }
        }
        
        internal static string RetainingWallLineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("RetainingWallLineSubCategoryLineWeight", resourceCulture);
            }
        }
        
        internal static string RetainingWallLineSubCategoryName {
            get {
                return ResourceManager.GetString("RetainingWallLineSubCategoryName", resourceCulture);
            }
        }
        
        internal static string RetainingWallManagerString {
            get {
                return ResourceManager.GetString("RetainingWallManagerString", resourceCulture);
            }
        }
        
        internal static string RetainingWallMassSubCategoryName {
            get {
                return ResourceManager.GetString("RetainingWallMassSubCategoryName", resourceCulture);
            }
        }
        
        internal static string RetainingWallMassTemplateFileNameString {
            get {
                return ResourceManager.GetString("RetainingWallMassTemplateFileNameString", resourceCulture);
            }
        }
        
        internal static string RetainingWallMaterialParameter {
            get {
                return ResourceManager.GetString("RetainingWallMaterialParameter", resourceCulture);
            }
        }
        
        internal static string RetainingWallNameDialog {
            get {
                return ResourceManager.GetString("RetainingWallNameDialog", resourceCulture);
            }
        }
        
        internal static string RetainingwallRe_AMP_lativeElevationFromToposurfaceDialog {
            get {
                return ResourceManager.GetString("RetainingwallRe_AMP_lativeElevationFromToposurfaceDialog", resourceCulture);
            }
        }
        
        internal static string RetainingwallRelativeElevationFromToposurfaceDialog {
            get {
                return ResourceManager.GetString("RetainingwallRelativeElevationFromToposurfaceDialog", resourceCulture);
            }
        }
        
        internal static string RetainingWallSlopeProjectionParameter {
            get {
                return ResourceManager.GetString("RetainingWallSlopeProjectionParameter", resourceCulture);
            }
        }
        
        internal static string RetainingWallString {
            get {
                return ResourceManager.GetString("RetainingWallString", resourceCulture);
            }
        }
        
        internal static string RetainingWallSubbaseSurfaceParameter {
            get {
                return ResourceManager.GetString("RetainingWallSubbaseSurfaceParameter", resourceCulture);
            }
        }
        
        internal static string RetainingWallTemplateNotMassTypeMessage {
            get {
                return ResourceManager.GetString("RetainingWallTemplateNotMassTypeMessage", resourceCulture);
            }
        }
        
        internal static string RetainingWallTypeDialog {
            get {
                return ResourceManager.GetString("RetainingWallTypeDialog", resourceCulture);
            }
        }
        
        internal static string RetainingWallWidthParameter {
            get {
                return ResourceManager.GetString("RetainingWallWidthParameter", resourceCulture);
            }
        }
        
        internal static string ReturnLicenseRibbonButton {
            get {
                return ResourceManager.GetString("ReturnLicenseRibbonButton", resourceCulture);
            }
        }
        
        internal static string ReturnLicenseRibbonToolTip {
            get {
                return ResourceManager.GetString("ReturnLicenseRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string RevitExceptionError {
            get {
                return ResourceManager.GetString("RevitExceptionError", resourceCulture);
            }
        }
        
        internal static string RevitINIFileMissingMessage {
            get {
                return ResourceManager.GetString("RevitINIFileMissingMessage", resourceCulture);
            }
        }
        
        internal static string RevitLevelString {
            get {
                return ResourceManager.GetString("RevitLevelString", resourceCulture);
            }
        }
        
        internal static string RGBString {
            get {
                return ResourceManager.GetString("RGBString", resourceCulture);
            }
        }
        
        internal static string RightViewDirection {
            get {
                return ResourceManager.GetString("RightViewDirection", resourceCulture);
            }
        }
        
        internal static string RightVisibleParameter {
            get {
                return ResourceManager.GetString("RightVisibleParameter", resourceCulture);
            }
        }
        
        internal static string RowSpacingDialog {
            get {
                return ResourceManager.GetString("RowSpacingDialog", resourceCulture);
            }
        }
        
        internal static string RPCRenderAppearanceFamilyParameter {
            get {
                return ResourceManager.GetString("RPCRenderAppearanceFamilyParameter", resourceCulture);
            }
        }
        
        internal static string RPCRenderAppearancePropertiesFamilyParameter {
            get {
                return ResourceManager.GetString("RPCRenderAppearancePropertiesFamilyParameter", resourceCulture);
            }
        }
        
        internal static string RunLocateSiteComponentsMessage {
            get {
                return ResourceManager.GetString("RunLocateSiteComponentsMessage", resourceCulture);
            }
        }
        
        internal static string S_AMP_haredAccessibleAisleDialog {
            get {
                return ResourceManager.GetString("S_AMP_haredAccessibleAisleDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_howAffectedPointsDialog {
            get {
                return ResourceManager.GetString("S_AMP_howAffectedPointsDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_ideWalkTypeDialog {
            get {
                return ResourceManager.GetString("S_AMP_ideWalkTypeDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_oftTerrainNameDialog {
            get {
                return ResourceManager.GetString("S_AMP_oftTerrainNameDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_quareDialog {
            get {
                return ResourceManager.GetString("S_AMP_quareDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_tartingDistanceDialog {
            get {
                return ResourceManager.GetString("S_AMP_tartingDistanceDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_treetFamilyDialog {
            get {
                return ResourceManager.GetString("S_AMP_treetFamilyDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_urfaceDialog {
            get {
                return ResourceManager.GetString("S_AMP_urfaceDialog", resourceCulture);
            }
        }
        
        internal static string S_AMP_ymbolFileDialog {
            get {
                return ResourceManager.GetString("S_AMP_ymbolFileDialog", resourceCulture);
            }
        }
        
        internal static string SameSourceAndDestinationFileMessage {
            get {
                return ResourceManager.GetString("SameSourceAndDestinationFileMessage", resourceCulture);
            }
        }
        
        internal static string SameTypeNameAsFamilyNameMessage {
            get {
                return ResourceManager.GetString("SameTypeNameAsFamilyNameMessage", resourceCulture);
            }
        }
        
        internal static string SamplePath {
            get {
                return ResourceManager.GetString("SamplePath", resourceCulture);
            }
        }
        
        internal static string Save_AMP_FamilyDialog {
            get {
                return ResourceManager.GetString("Save_AMP_FamilyDialog", resourceCulture);
            }
        }
        
        internal static string SaveFamilyMessage {
            get {
                return ResourceManager.GetString("SaveFamilyMessage", resourceCulture);
            }
        }
        
        internal static string ScalingDialog {
            get {
                return ResourceManager.GetString("ScalingDialog", resourceCulture);
            }
        }
        
        internal static string ScientificNamePlantMixFamilyParameter {
            get {
                return ResourceManager.GetString("ScientificNamePlantMixFamilyParameter", resourceCulture);
            }
        }
        
        internal static string Se_AMP_ttingsDialog {
            get {
                return ResourceManager.GetString("Se_AMP_ttingsDialog", resourceCulture);
            }
        }
        
        internal static string Sea_AMP_rchDialog {
            get {
                return ResourceManager.GetString("Sea_AMP_rchDialog", resourceCulture);
            }
        }
        
        internal static string Searc_AMP_hDialog {
            get {
                return ResourceManager.GetString("Searc_AMP_hDialog", resourceCulture);
            }
        }
        
        internal static string SecondaryPlacementIDParameter {
            get {
                return ResourceManager.GetString("SecondaryPlacementIDParameter", resourceCulture);
            }
        }
        
        internal static string SecondaryStationParameter {
            get {
                return ResourceManager.GetString("SecondaryStationParameter", resourceCulture);
            }
        }
        
        internal static string Select__String {
            get {
                return ResourceManager.GetString("Select__String", resourceCulture);
            }
        }
        
        internal static string SelectedFileHasLengthMessage {
            get {
                return ResourceManager.GetString("SelectedFileHasLengthMessage", resourceCulture);
            }
        }
        
        internal static string SelectExportTopoAlignmentLabelString {
            get {
                return ResourceManager.GetString("SelectExportTopoAlignmentLabelString", resourceCulture);
            }
        }
        
        internal static string SelectExportTopoSurfaceLabelString {
            get {
                return ResourceManager.GetString("SelectExportTopoSurfaceLabelString", resourceCulture);
            }
        }
        
        internal static string SelectionMethodsDialog {
            get {
                return ResourceManager.GetString("SelectionMethodsDialog", resourceCulture);
            }
        }
        
        internal static string SelectRFADir {
            get {
                return ResourceManager.GetString("SelectRFADir", resourceCulture);
            }
        }
        
        internal static string SelectSurfaceNameAndPhaseDialog {
            get {
                return ResourceManager.GetString("SelectSurfaceNameAndPhaseDialog", resourceCulture);
            }
        }
        
        internal static string SelectTemplateMessage {
            get {
                return ResourceManager.GetString("SelectTemplateMessage", resourceCulture);
            }
        }
        
        internal static string SelectTopoAlignmentLabelString {
            get {
                return ResourceManager.GetString("SelectTopoAlignmentLabelString", resourceCulture);
            }
        }
        
        internal static string SelectTopoSurfaceLabelString {
            get {
                return ResourceManager.GetString("SelectTopoSurfaceLabelString", resourceCulture);
            }
        }
        
        internal static string Set_AMP_backDialog {
            get {
                return ResourceManager.GetString("Set_AMP_backDialog", resourceCulture);
            }
        }
        
        internal static string SetbackGenericFamilyParameter {
            get {
                return ResourceManager.GetString("SetbackGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string SetBaseToposurfaceDialog {
            get {
                return ResourceManager.GetString("SetBaseToposurfaceDialog", resourceCulture);
            }
        }
        
        internal static string SetBaseToposurfaceInformationDialog {
            get {
                return ResourceManager.GetString("SetBaseToposurfaceInformationDialog", resourceCulture);
            }
        }
        
        internal static string SetBaseTopoSurfaceRibbonButton {
            get {
                return ResourceManager.GetString("SetBaseTopoSurfaceRibbonButton", resourceCulture);
            }
        }
        
        internal static string SetBaseTopoSurfaceRibbonToolTip {
            get {
                return ResourceManager.GetString("SetBaseTopoSurfaceRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string SetBaseTopoSurfaceRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("SetBaseTopoSurfaceRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string SetBaseToposurfaceTransaction {
            get {
                return ResourceManager.GetString("SetBaseToposurfaceTransaction", resourceCulture);
            }
        }
        
        internal static string SetFamilyTypeForSiteComponentOption {
            get {
                return ResourceManager.GetString("SetFamilyTypeForSiteComponentOption", resourceCulture);
            }
        }
        
        internal static string SettingRibbonButton {
            get {
                return ResourceManager.GetString("SettingRibbonButton", resourceCulture);
            }
        }
        
        internal static string SettingRibbonToolTip {
            get {
                return ResourceManager.GetString("SettingRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string SharedParametersDontExistDialog {
            get {
                return ResourceManager.GetString("SharedParametersDontExistDialog", resourceCulture);
            }
        }
        
        internal static string Sho_AMP_wAllDialog {
            get {
                return ResourceManager.GetString("Sho_AMP_wAllDialog", resourceCulture);
            }
        }
        
        internal static string ShowMassInActiveViewOption {
            get {
                return ResourceManager.GetString("ShowMassInActiveViewOption", resourceCulture);
            }
        }
        
        internal static string ShowMassInAllViewsOption {
            get {
                return ResourceManager.GetString("ShowMassInAllViewsOption", resourceCulture);
            }
        }
        
        internal static string Si_AMP_deWalkNameDialog {
            get {
                return ResourceManager.GetString("Si_AMP_deWalkNameDialog", resourceCulture);
            }
        }
        
        internal static string Side_AMP_WalkFamilyDialog {
            get {
                return ResourceManager.GetString("Side_AMP_WalkFamilyDialog", resourceCulture);
            }
        }
        
        internal static string SideString {
            get {
                return ResourceManager.GetString("SideString", resourceCulture);
            }
        }
        
        internal static string SideWalkBaseSurfaceParameter {
            get {
                return ResourceManager.GetString("SideWalkBaseSurfaceParameter", resourceCulture);
            }
        }
        
        internal static string SideWalkCutSlopeParameter {
            get {
                return ResourceManager.GetString("SideWalkCutSlopeParameter", resourceCulture);
            }
        }
        
        internal static string SideWalkFamilyDialog {
            get {
                return ResourceManager.GetString("SideWalkFamilyDialog", resourceCulture);
            }
        }
        
        internal static string SidewalkFamilyManagerRibbonButton {
            get {
                return ResourceManager.GetString("SidewalkFamilyManagerRibbonButton", resourceCulture);
            }
        }
        
        internal static string SidewalkFamilyManagerToolTip {
            get {
                return ResourceManager.GetString("SidewalkFamilyManagerToolTip", resourceCulture);
            }
        }
        
        internal static string SideWalkFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("SideWalkFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        internal static string SideWalkFillSlopeParameter {
            get {
                return ResourceManager.GetString("SideWalkFillSlopeParameter", resourceCulture);
            }
        }
        
        internal static string SidewalkIntersectionDefaultRadius {
            get {
                return ResourceManager.GetString("SidewalkIntersectionDefaultRadius", resourceCulture);
            }
        }
        
        internal static string SidewalkIntersectionDefaultTransitioningDistance {
            get {
                return ResourceManager.GetString("SidewalkIntersectionDefaultTransitioningDistance", resourceCulture);
            }
        }
        
        internal static string SidewalkIntersectionNotOnStraightLinesMessage {
            get {
                return ResourceManager.GetString("SidewalkIntersectionNotOnStraightLinesMessage", resourceCulture);
            }
        }
        
        internal static string SidewalkLineSubCategoryColor {
            get {
                return ResourceManager.GetString("SidewalkLineSubCategoryColor", resourceCulture);
            }
        }
        
        internal static string SidewalkLineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("SidewalkLineSubCategoryLineWeight", resourceCulture);
            }
        }
        
        internal static string SidewalkLineSubCategoryName {
            get {
                return ResourceManager.GetString("SidewalkLineSubCategoryName", resourceCulture);
            }
        }
        
        internal static string SideWalkLocationLineParameter {
            get {
                return ResourceManager.GetString("SideWalkLocationLineParameter", resourceCulture);
            }
        }
        
        internal static string SidewalkMassSubCategoryName {
            get {
                return ResourceManager.GetString("SidewalkMassSubCategoryName", resourceCulture);
            }
        }
        
        internal static string SidewalkMassTemplateFileNameString {
            get {
                return ResourceManager.GetString("SidewalkMassTemplateFileNameString", resourceCulture);
            }
        }
        
        internal static string SideWalkNameDialog {
            get {
                return ResourceManager.GetString("SideWalkNameDialog", resourceCulture);
            }
        }
        
        internal static string SideWalkPavementDepthParameter {
            get {
                return ResourceManager.GetString("SideWalkPavementDepthParameter", resourceCulture);
            }
        }
        
        internal static string SideWalkPavementSurfaceParameter {
            get {
                return ResourceManager.GetString("SideWalkPavementSurfaceParameter", resourceCulture);
            }
        }
        
        internal static string SidewalkString {
            get {
                return ResourceManager.GetString("SidewalkString", resourceCulture);
            }
        }
        
        internal static string SideWalkSubbaseSurfaceParameter {
            get {
                return ResourceManager.GetString("SideWalkSubbaseSurfaceParameter", resourceCulture);
            }
        }
        
        internal static string SidewalkTemplateNotMassTypeMessage {
            get {
                return ResourceManager.GetString("SidewalkTemplateNotMassTypeMessage", resourceCulture);
            }
        }
        
        internal static string SideWalkTypeDialog {
            get {
                return ResourceManager.GetString("SideWalkTypeDialog", resourceCulture);
            }
        }
        
        internal static string SidewalkTypeManagerString {
            get {
                return ResourceManager.GetString("SidewalkTypeManagerString", resourceCulture);
            }
        }
        
        internal static string SideWalkWidthParameter {
            get {
                return ResourceManager.GetString("SideWalkWidthParameter", resourceCulture);
            }
        }
        
        internal static string SingleFileDialog {
            get {
                return ResourceManager.GetString("SingleFileDialog", resourceCulture);
            }
        }
        
        internal static string SingleFileNoCSVTXTMessage {
            get {
                return ResourceManager.GetString("SingleFileNoCSVTXTMessage", resourceCulture);
            }
        }
        
        internal static string SingleFileNoRFAMessage {
            get {
                return ResourceManager.GetString("SingleFileNoRFAMessage", resourceCulture);
            }
        }
        
        internal static string SiteComponentAnnotationBeginElevationIDParameter {
            get {
                return ResourceManager.GetString("SiteComponentAnnotationBeginElevationIDParameter", resourceCulture);
            }
        }
        
        internal static string SiteComponentAnnotationEndElevationIDParameter {
            get {
                return ResourceManager.GetString("SiteComponentAnnotationEndElevationIDParameter", resourceCulture);
            }
        }
        
        internal static string SiteComponentAnnotationGradeIDParameter {
            get {
                return ResourceManager.GetString("SiteComponentAnnotationGradeIDParameter", resourceCulture);
            }
        }
        
        internal static string SiteComponentFamilyManagerToolTip {
            get {
                return ResourceManager.GetString("SiteComponentFamilyManagerToolTip", resourceCulture);
            }
        }
        
        internal static string SiteComponentHasElevationAnnotationParameter {
            get {
                return ResourceManager.GetString("SiteComponentHasElevationAnnotationParameter", resourceCulture);
            }
        }
        
        internal static string SiteComponentHasGradeAnnotationParameter {
            get {
                return ResourceManager.GetString("SiteComponentHasGradeAnnotationParameter", resourceCulture);
            }
        }
        
        internal static string SiteComponentIsRelativeElevationParameter {
            get {
                return ResourceManager.GetString("SiteComponentIsRelativeElevationParameter", resourceCulture);
            }
        }
        
        internal static string SiteComponentLineCreationString {
            get {
                return ResourceManager.GetString("SiteComponentLineCreationString", resourceCulture);
            }
        }
        
        internal static string SiteComponentNameFamilyParameter {
            get {
                return ResourceManager.GetString("SiteComponentNameFamilyParameter", resourceCulture);
            }
        }
        
        internal static string SiteComponentPromptForStartingSide {
            get {
                return ResourceManager.GetString("SiteComponentPromptForStartingSide", resourceCulture);
            }
        }
        
        internal static string SiteComponentsFoundInProjectMessage {
            get {
                return ResourceManager.GetString("SiteComponentsFoundInProjectMessage", resourceCulture);
            }
        }
        
        internal static string SiteImperialTemplate {
            get {
                return ResourceManager.GetString("SiteImperialTemplate", resourceCulture);
            }
        }
    }
}
