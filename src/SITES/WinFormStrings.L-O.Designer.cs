namespace SITES {
    internal partial class WinFormStrings {
        
        internal static string LocateCurbTransaction {
            get {
                return ResourceManager.GetString("LocateCurbTransaction", resourceCulture);
            }
        }
        
        internal static string LocateFeatureLineDialog {
            get {
                return ResourceManager.GetString("LocateFeatureLineDialog", resourceCulture);
            }
        }
        
        internal static string LocateFeatureLineRibbonToolTip {
            get {
                return ResourceManager.GetString("LocateFeatureLineRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string LocateFeatureLineTransaction {
            get {
                return ResourceManager.GetString("LocateFeatureLineTransaction", resourceCulture);
            }
        }
        
        internal static string LocateFenceDialog {
            get {
                return ResourceManager.GetString("LocateFenceDialog", resourceCulture);
            }
        }
        
        internal static string LocateFenceTransaction {
            get {
                return ResourceManager.GetString("LocateFenceTransaction", resourceCulture);
            }
        }
        
        internal static string LocateParkingLotDialog {
            get {
                return ResourceManager.GetString("LocateParkingLotDialog", resourceCulture);
            }
        }
        
        internal static string LocateParkingLotRibbonButton {
            get {
                return ResourceManager.GetString("LocateParkingLotRibbonButton", resourceCulture);
            }
        }
        
        internal static string LocateParkingLotRibbonToolTip {
            get {
                return ResourceManager.GetString("LocateParkingLotRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string LocateParkingLotRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("LocateParkingLotRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string LocateParkingLotTransaction {
            get {
                return ResourceManager.GetString("LocateParkingLotTransaction", resourceCulture);
            }
        }
        
        internal static string LocatePlacementFamilyTransaction {
            get {
                return ResourceManager.GetString("LocatePlacementFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LocatePlantsDialog {
            get {
                return ResourceManager.GetString("LocatePlantsDialog", resourceCulture);
            }
        }
        
        internal static string LocatePlantSearchTitle {
            get {
                return ResourceManager.GetString("LocatePlantSearchTitle", resourceCulture);
            }
        }
        
        internal static string LocatePlantsTransaction {
            get {
                return ResourceManager.GetString("LocatePlantsTransaction", resourceCulture);
            }
        }
        
        internal static string LocatePointWipeoutDialog {
            get {
                return ResourceManager.GetString("LocatePointWipeoutDialog", resourceCulture);
            }
        }
        
        internal static string LocatePointWipeoutRibbonToolTip {
            get {
                return ResourceManager.GetString("LocatePointWipeoutRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string LocatePointWipeoutTransaction {
            get {
                return ResourceManager.GetString("LocatePointWipeoutTransaction", resourceCulture);
            }
        }
        
        internal static string LocateRetainingWallDialog {
            get {
                return ResourceManager.GetString("LocateRetainingWallDialog", resourceCulture);
            }
        }
        
        internal static string LocateRetainingWallRibbonButton {
            get {
                return ResourceManager.GetString("LocateRetainingWallRibbonButton", resourceCulture);
            }
        }
        
        internal static string LocateRetainingWallRibbonToolTip {
            get {
                return ResourceManager.GetString("LocateRetainingWallRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string LocateRetainingWallTransaction {
            get {
                return ResourceManager.GetString("LocateRetainingWallTransaction", resourceCulture);
            }
        }
        
        internal static string LocateRibbonPanel {
            get {
                return ResourceManager.GetString("LocateRibbonPanel", resourceCulture);
            }
        }
        
        internal static string LocateSidewalkDialog {
            get {
                return ResourceManager.GetString("LocateSidewalkDialog", resourceCulture);
            }
        }
        
        internal static string LocateSidewalkRibbonButton {
            get {
                return ResourceManager.GetString("LocateSidewalkRibbonButton", resourceCulture);
            }
        }
        
        internal static string LocateSidewalkRibbonToolTip {
            get {
                return ResourceManager.GetString("LocateSidewalkRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string LocateSidewalkRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("LocateSidewalkRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string LocateSidewalkTransaction {
            get {
                return ResourceManager.GetString("LocateSidewalkTransaction", resourceCulture);
            }
        }
        
        internal static string LocateSoftTerrainDialog {
            get {
                return ResourceManager.GetString("LocateSoftTerrainDialog", resourceCulture);
            }
        }
        
        internal static string LocateSoftTerrainRibbonButton {
            get {
                return ResourceManager.GetString("LocateSoftTerrainRibbonButton", resourceCulture);
            }
        }
        
        internal static string LocateSoftTerrainRibbonToolTip {
            get {
                return ResourceManager.GetString("LocateSoftTerrainRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string LocateSoftTerrainRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("LocateSoftTerrainRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string LocateSoftTerrainTransaction {
            get {
                return ResourceManager.GetString("LocateSoftTerrainTransaction", resourceCulture);
            }
        }
        
        internal static string LocateStreetDialog {
            get {
                return ResourceManager.GetString("LocateStreetDialog", resourceCulture);
            }
        }
        
        internal static string LocateStreetRibbonButton {
            get {
                return ResourceManager.GetString("LocateStreetRibbonButton", resourceCulture);
            }
        }
        
        internal static string LocateStreetRibbonToolTip {
            get {
                return ResourceManager.GetString("LocateStreetRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string LocateStreetTransaction {
            get {
                return ResourceManager.GetString("LocateStreetTransaction", resourceCulture);
            }
        }
        
        internal static string LocateTypeGenericFamilyParameter {
            get {
                return ResourceManager.GetString("LocateTypeGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string M_AMP_odifyPlantWidthDialog {
            get {
                return ResourceManager.GetString("M_AMP_odifyPlantWidthDialog", resourceCulture);
            }
        }
        
        internal static string Maintenance {
            get {
                return ResourceManager.GetString("Maintenance", resourceCulture);
            }
        }
        
        internal static string MaintenanceDetrimentsPlantFamilyParameter {
            get {
                return ResourceManager.GetString("MaintenanceDetrimentsPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MaintenanceFertilizingTimePlantFamilyParameter {
            get {
                return ResourceManager.GetString("MaintenanceFertilizingTimePlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MaintenancePlantingTimePlantFamilyParameter {
            get {
                return ResourceManager.GetString("MaintenancePlantingTimePlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MaintenancePruningTimePlantFamilyParameter {
            get {
                return ResourceManager.GetString("MaintenancePruningTimePlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MaintenanceTransplantingTimePlantFamilyParameter {
            get {
                return ResourceManager.GetString("MaintenanceTransplantingTimePlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MaintenanceTransplantPlantFamilyParameter {
            get {
                return ResourceManager.GetString("MaintenanceTransplantPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MaintenanceWaterRequirementsPlantFamilyParameter {
            get {
                return ResourceManager.GetString("MaintenanceWaterRequirementsPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ManageLicenseRibbonButton {
            get {
                return ResourceManager.GetString("ManageLicenseRibbonButton", resourceCulture);
            }
        }
        
        internal static string ManageLicenseRibbonToolTip {
            get {
                return ResourceManager.GetString("ManageLicenseRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ManagerDialog {
            get {
                return ResourceManager.GetString("ManagerDialog", resourceCulture);
            }
        }
        
        internal static string ManufacturerGenericFamilyParameter {
            get {
                return ResourceManager.GetString("ManufacturerGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ManufacturerPlantFamilyParameter {
            get {
                return ResourceManager.GetString("ManufacturerPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MassBaseVolume {
            get {
                return ResourceManager.GetString("MassBaseVolume", resourceCulture);
            }
        }
        
        internal static string MassCreationOnlyMode {
            get {
                return ResourceManager.GetString("MassCreationOnlyMode", resourceCulture);
            }
        }
        
        internal static string MassCreationOnlyModeOnMessage {
            get {
                return ResourceManager.GetString("MassCreationOnlyModeOnMessage", resourceCulture);
            }
        }
        
        internal static string MassCreationString {
            get {
                return ResourceManager.GetString("MassCreationString", resourceCulture);
            }
        }
        
        internal static string MassGrossSurfaceAreaParameter {
            get {
                return ResourceManager.GetString("MassGrossSurfaceAreaParameter", resourceCulture);
            }
        }
        
        internal static string MassGrossVolumeParameter {
            get {
                return ResourceManager.GetString("MassGrossVolumeParameter", resourceCulture);
            }
        }
        
        internal static string MassImperialTemplate {
            get {
                return ResourceManager.GetString("MassImperialTemplate", resourceCulture);
            }
        }
        
        internal static string MassingFamilyNameAlreadyUsedMessage {
            get {
                return ResourceManager.GetString("MassingFamilyNameAlreadyUsedMessage", resourceCulture);
            }
        }
        
        internal static string MassMetricTemplate {
            get {
                return ResourceManager.GetString("MassMetricTemplate", resourceCulture);
            }
        }
        
        internal static string MassSubBaseVolume {
            get {
                return ResourceManager.GetString("MassSubBaseVolume", resourceCulture);
            }
        }
        
        internal static string MassTemplateFileNameString {
            get {
                return ResourceManager.GetString("MassTemplateFileNameString", resourceCulture);
            }
        }
        
        internal static string MassTemplatesString {
            get {
                return ResourceManager.GetString("MassTemplatesString", resourceCulture);
            }
        }
        
        internal static string MaterialPathWalkFamilyParameter {
            get {
                return ResourceManager.GetString("MaterialPathWalkFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MaterialString {
            get {
                return ResourceManager.GetString("MaterialString", resourceCulture);
            }
        }
        
        internal static string MaximumString {
            get {
                return ResourceManager.GetString("MaximumString", resourceCulture);
            }
        }
        
        internal static string MediumDetailLevel {
            get {
                return ResourceManager.GetString("MediumDetailLevel", resourceCulture);
            }
        }
        
        internal static string MessagesDialog {
            get {
                return ResourceManager.GetString("MessagesDialog", resourceCulture);
            }
        }
        
        internal static string MetricTemplateCabName {
            get {
                return ResourceManager.GetString("MetricTemplateCabName", resourceCulture);
            }
        }
        
        internal static string MetricTemplatesDirectory {
            get {
                return ResourceManager.GetString("MetricTemplatesDirectory", resourceCulture);
            }
        }
        
        internal static string MiddleStallPlacementGenericFamilyParameter {
            get {
                return ResourceManager.GetString("MiddleStallPlacementGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string MinimumValueIsMessage_ {
            get {
                return ResourceManager.GetString("MinimumValueIsMessage_", resourceCulture);
            }
        }
        
        internal static string MissingSharedParametersMessage {
            get {
                return ResourceManager.GetString("MissingSharedParametersMessage", resourceCulture);
            }
        }
        
        internal static string Mo_AMP_difyPlantWidthDialog {
            get {
                return ResourceManager.GetString("Mo_AMP_difyPlantWidthDialog", resourceCulture);
            }
        }
        
        internal static string Mo_AMP_veDownDialog {
            get {
                return ResourceManager.GetString("Mo_AMP_veDownDialog", resourceCulture);
            }
        }
        
        internal static string ModelGenericFamilyParameter {
            get {
                return ResourceManager.GetString("ModelGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ModelPlantFamilyParameter {
            get {
                return ResourceManager.GetString("ModelPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ModifyCurbDialog {
            get {
                return ResourceManager.GetString("ModifyCurbDialog", resourceCulture);
            }
        }
        
        internal static string ModifyCurbRibbonButton {
            get {
                return ResourceManager.GetString("ModifyCurbRibbonButton", resourceCulture);
            }
        }
        
        internal static string ModifyCurbRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifyCurbRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifyCurbRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifyCurbRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string ModifyDialog {
            get {
                return ResourceManager.GetString("ModifyDialog", resourceCulture);
            }
        }
        
        internal static string ModifyFeatureLineDialog {
            get {
                return ResourceManager.GetString("ModifyFeatureLineDialog", resourceCulture);
            }
        }
        
        internal static string ModifyFeatureLineRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifyFeatureLineRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifyFeatureLineRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifyFeatureLineRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string ModifyParkingLotDialog {
            get {
                return ResourceManager.GetString("ModifyParkingLotDialog", resourceCulture);
            }
        }
        
        internal static string ModifyParkingLotRibbonButton {
            get {
                return ResourceManager.GetString("ModifyParkingLotRibbonButton", resourceCulture);
            }
        }
        
        internal static string ModifyParkingLotRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifyParkingLotRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifyParkingLotRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifyParkingLotRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string ModifyPlantNoFamilyMessage {
            get {
                return ResourceManager.GetString("ModifyPlantNoFamilyMessage", resourceCulture);
            }
        }
        
        internal static string ModifyPlantsDialog {
            get {
                return ResourceManager.GetString("ModifyPlantsDialog", resourceCulture);
            }
        }
        
        internal static string ModifyPlantSearchTitle {
            get {
                return ResourceManager.GetString("ModifyPlantSearchTitle", resourceCulture);
            }
        }
        
        internal static string ModifyPlantsInProjDialog {
            get {
                return ResourceManager.GetString("ModifyPlantsInProjDialog", resourceCulture);
            }
        }
        
        internal static string ModifyPlantsTransaction {
            get {
                return ResourceManager.GetString("ModifyPlantsTransaction", resourceCulture);
            }
        }
        
        internal static string ModifyPointWipeoutDialog {
            get {
                return ResourceManager.GetString("ModifyPointWipeoutDialog", resourceCulture);
            }
        }
        
        internal static string ModifyPointWipeoutRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifyPointWipeoutRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifyPointWipeoutRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifyPointWipeoutRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string ModifyRetainingWallDialog {
            get {
                return ResourceManager.GetString("ModifyRetainingWallDialog", resourceCulture);
            }
        }
        
        internal static string ModifyRetainingWallRibbonButton {
            get {
                return ResourceManager.GetString("ModifyRetainingWallRibbonButton", resourceCulture);
            }
        }
        
        internal static string ModifyRetainingWallRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifyRetainingWallRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifyRetainingWallRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifyRetainingWallRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string ModifyRibbonPanel {
            get {
                return ResourceManager.GetString("ModifyRibbonPanel", resourceCulture);
            }
        }
        
        internal static string ModifySidewalkDialog {
            get {
                return ResourceManager.GetString("ModifySidewalkDialog", resourceCulture);
            }
        }
        
        internal static string ModifySidewalkRibbonButton {
            get {
                return ResourceManager.GetString("ModifySidewalkRibbonButton", resourceCulture);
            }
        }
        
        internal static string ModifySidewalkRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifySidewalkRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifySidewalkRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifySidewalkRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string ModifySiteComponentInformationDialog {
            get {
                return ResourceManager.GetString("ModifySiteComponentInformationDialog", resourceCulture);
            }
        }
        
        internal static string ModifySiteComponentTransaction {
            get {
                return ResourceManager.GetString("ModifySiteComponentTransaction", resourceCulture);
            }
        }
        
        internal static string ModifySoftTerrainDialog {
            get {
                return ResourceManager.GetString("ModifySoftTerrainDialog", resourceCulture);
            }
        }
        
        internal static string ModifySoftTerrainRibbonButton {
            get {
                return ResourceManager.GetString("ModifySoftTerrainRibbonButton", resourceCulture);
            }
        }
        
        internal static string ModifySoftTerrainRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifySoftTerrainRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifySoftTerrainRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifySoftTerrainRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string ModifyStepsDialog {
            get {
                return ResourceManager.GetString("ModifyStepsDialog", resourceCulture);
            }
        }
        
        internal static string ModifyStreetDialog {
            get {
                return ResourceManager.GetString("ModifyStreetDialog", resourceCulture);
            }
        }
        
        internal static string ModifyStreetRibbonButton {
            get {
                return ResourceManager.GetString("ModifyStreetRibbonButton", resourceCulture);
            }
        }
        
        internal static string ModifyStreetRibbonToolTip {
            get {
                return ResourceManager.GetString("ModifyStreetRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ModifyStreetRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ModifyStreetRibbonToolTipLongDescription", resourceCulture);
            }
        }
        
        internal static string MowingStripPathWalkFamilyParameter {
            get {
                return ResourceManager.GetString("MowingStripPathWalkFamilyParameter", resourceCulture);
            }
        }
        
        internal static string NameString {
            get {
                return ResourceManager.GetString("NameString", resourceCulture);
            }
        }
        
        internal static string NameSubRegionParameter {
            get {
                return ResourceManager.GetString("NameSubRegionParameter", resourceCulture);
            }
        }
        
        internal static string NeedEdgeMowingYes {
            get {
                return ResourceManager.GetString("NeedEdgeMowingYes", resourceCulture);
            }
        }
        
        internal static string NeedValidEdgeWidth {
            get {
                return ResourceManager.GetString("NeedValidEdgeWidth", resourceCulture);
            }
        }
        
        internal static string NeedValidInputFor_ {
            get {
                return ResourceManager.GetString("NeedValidInputFor_", resourceCulture);
            }
        }
        
        internal static string NeedValidInputMessage {
            get {
                return ResourceManager.GetString("NeedValidInputMessage", resourceCulture);
            }
        }
        
        internal static string NeedValidTypeName {
            get {
                return ResourceManager.GetString("NeedValidTypeName", resourceCulture);
            }
        }
        
        internal static string New_ {
            get {
                return ResourceManager.GetString("New_", resourceCulture);
            }
        }
        
        internal static string New_AMP_TypeDialog {
            get {
                return ResourceManager.GetString("New_AMP_TypeDialog", resourceCulture);
            }
        }
        
        internal static string NewConstructionString {
            get {
                return ResourceManager.GetString("NewConstructionString", resourceCulture);
            }
        }
        
        internal static string NewCurb {
            get {
                return ResourceManager.GetString("NewCurb", resourceCulture);
            }
        }
        
        internal static string NewerVersionAvailableForDownloadDialog {
            get {
                return ResourceManager.GetString("NewerVersionAvailableForDownloadDialog", resourceCulture);
            }
        }
        
        internal static string NewFami_AMP_lySymbolDialog {
            get {
                return ResourceManager.GetString("NewFami_AMP_lySymbolDialog", resourceCulture);
            }
        }
        
        internal static string NewFamilyToolTip {
            get {
                return ResourceManager.GetString("NewFamilyToolTip", resourceCulture);
            }
        }
        
        internal static string NewParkingLot {
            get {
                return ResourceManager.GetString("NewParkingLot", resourceCulture);
            }
        }
        
        internal static string NewRetainingWall {
            get {
                return ResourceManager.GetString("NewRetainingWall", resourceCulture);
            }
        }
        
        internal static string NewSidewalk {
            get {
                return ResourceManager.GetString("NewSidewalk", resourceCulture);
            }
        }
        
        internal static string NewSoftTerrain {
            get {
                return ResourceManager.GetString("NewSoftTerrain", resourceCulture);
            }
        }
        
        internal static string NewStreet {
            get {
                return ResourceManager.GetString("NewStreet", resourceCulture);
            }
        }
        
        internal static string NoAlignmentInLandXMLString {
            get {
                return ResourceManager.GetString("NoAlignmentInLandXMLString", resourceCulture);
            }
        }
        
        internal static string NoAlignmentInProjectString {
            get {
                return ResourceManager.GetString("NoAlignmentInProjectString", resourceCulture);
            }
        }
        
        internal static string NoAlignmentSelectedToExportString {
            get {
                return ResourceManager.GetString("NoAlignmentSelectedToExportString", resourceCulture);
            }
        }
        
        internal static string NoAlignmentToExportString {
            get {
                return ResourceManager.GetString("NoAlignmentToExportString", resourceCulture);
            }
        }
        
        internal static string NoAreaSpacingMethod {
            get {
                return ResourceManager.GetString("NoAreaSpacingMethod", resourceCulture);
            }
        }
        
        internal static string NoComponentSpacingMessage {
            get {
                return ResourceManager.GetString("NoComponentSpacingMessage", resourceCulture);
            }
        }
        
        internal static string NoCSVTXT {
            get {
                return ResourceManager.GetString("NoCSVTXT", resourceCulture);
            }
        }
        
        internal static string NoEdgingYesMowingMessage {
            get {
                return ResourceManager.GetString("NoEdgingYesMowingMessage", resourceCulture);
            }
        }
        
        internal static string NoExistingSurfacesString {
            get {
                return ResourceManager.GetString("NoExistingSurfacesString", resourceCulture);
            }
        }
        
        internal static string NoExportOptionsSelectedString {
            get {
                return ResourceManager.GetString("NoExportOptionsSelectedString", resourceCulture);
            }
        }
        
        internal static string NoFamiliesGenericCreateMessage {
            get {
                return ResourceManager.GetString("NoFamiliesGenericCreateMessage", resourceCulture);
            }
        }
        
        internal static string NoFamiliesGenericMessage {
            get {
                return ResourceManager.GetString("NoFamiliesGenericMessage", resourceCulture);
            }
        }
        
        internal static string NoFamiliesSitesMessage {
            get {
                return ResourceManager.GetString("NoFamiliesSitesMessage", resourceCulture);
            }
        }
        
        internal static string NoFamilySelectedMessage {
            get {
                return ResourceManager.GetString("NoFamilySelectedMessage", resourceCulture);
            }
        }
        
        internal static string NoFenceHeightMessage {
            get {
                return ResourceManager.GetString("NoFenceHeightMessage", resourceCulture);
            }
        }
        
        internal static string NoFenceSpanMessage {
            get {
                return ResourceManager.GetString("NoFenceSpanMessage", resourceCulture);
            }
        }
        
        internal static string NoGenericModelRFTMessage {
            get {
                return ResourceManager.GetString("NoGenericModelRFTMessage", resourceCulture);
            }
        }
        
        internal static string NoImportOptionsSelectedString {
            get {
                return ResourceManager.GetString("NoImportOptionsSelectedString", resourceCulture);
            }
        }
        
        internal static string NoIslandOnArcMessage {
            get {
                return ResourceManager.GetString("NoIslandOnArcMessage", resourceCulture);
            }
        }
        
        internal static string NoLinearFootageMessage {
            get {
                return ResourceManager.GetString("NoLinearFootageMessage", resourceCulture);
            }
        }
        
        internal static string NoMassRFTMessage {
            get {
                return ResourceManager.GetString("NoMassRFTMessage", resourceCulture);
            }
        }
        
        internal static string NoObject {
            get {
                return ResourceManager.GetString("NoObject", resourceCulture);
            }
        }
        
        internal static string NoOptionsSelectedMessage {
            get {
                return ResourceManager.GetString("NoOptionsSelectedMessage", resourceCulture);
            }
        }
        
        internal static string NoParkingSpacesOnArc {
            get {
                return ResourceManager.GetString("NoParkingSpacesOnArc", resourceCulture);
            }
        }
        
        internal static string NoPatioWalkSelected {
            get {
                return ResourceManager.GetString("NoPatioWalkSelected", resourceCulture);
            }
        }
        
        internal static string NoPlantingRFTMessage {
            get {
                return ResourceManager.GetString("NoPlantingRFTMessage", resourceCulture);
            }
        }
        
        internal static string NoPlantsFoundMessage {
            get {
                return ResourceManager.GetString("NoPlantsFoundMessage", resourceCulture);
            }
        }
        
        internal static string NoPlantsMatchingCriteriaMessage {
            get {
                return ResourceManager.GetString("NoPlantsMatchingCriteriaMessage", resourceCulture);
            }
        }
        
        internal static string NoPlantsSelected {
            get {
                return ResourceManager.GetString("NoPlantsSelected", resourceCulture);
            }
        }
        
        internal static string NoPlantSymbolSelectedMessage {
            get {
                return ResourceManager.GetString("NoPlantSymbolSelectedMessage", resourceCulture);
            }
        }
        
        internal static string NoPlantTypePickedMessage {
            get {
                return ResourceManager.GetString("NoPlantTypePickedMessage", resourceCulture);
            }
        }
        
        internal static string NoPointPickedMessage {
            get {
                return ResourceManager.GetString("NoPointPickedMessage", resourceCulture);
            }
        }
        
        internal static string NoPointsFoundMessage {
            get {
                return ResourceManager.GetString("NoPointsFoundMessage", resourceCulture);
            }
        }
        
        internal static string NoPreviousPositionAvailableMessage {
            get {
                return ResourceManager.GetString("NoPreviousPositionAvailableMessage", resourceCulture);
            }
        }
        
        internal static string NoProjectMessage {
            get {
                return ResourceManager.GetString("NoProjectMessage", resourceCulture);
            }
        }
        
        internal static string NoRegion {
            get {
                return ResourceManager.GetString("NoRegion", resourceCulture);
            }
        }
        
        internal static string NoRFAExtension {
            get {
                return ResourceManager.GetString("NoRFAExtension", resourceCulture);
            }
        }
        
        internal static string NoRFAExtforDestinationMessage {
            get {
                return ResourceManager.GetString("NoRFAExtforDestinationMessage", resourceCulture);
            }
        }
        
        internal static string NorthSouthBasePointParameter {
            get {
                return ResourceManager.GetString("NorthSouthBasePointParameter", resourceCulture);
            }
        }
        
        internal static string NoSelectionMadeMessage {
            get {
                return ResourceManager.GetString("NoSelectionMadeMessage", resourceCulture);
            }
        }
        
        internal static string NoSetbackMessage {
            get {
                return ResourceManager.GetString("NoSetbackMessage", resourceCulture);
            }
        }
        
        internal static string NoSiteComponentsInProjectMessage {
            get {
                return ResourceManager.GetString("NoSiteComponentsInProjectMessage", resourceCulture);
            }
        }
        
        internal static string NoSiteRFTMessage {
            get {
                return ResourceManager.GetString("NoSiteRFTMessage", resourceCulture);
            }
        }
        
        internal static string NoString {
            get {
                return ResourceManager.GetString("NoString", resourceCulture);
            }
        }
        
        internal static string NoSurfacesInLandXMLString {
            get {
                return ResourceManager.GetString("NoSurfacesInLandXMLString", resourceCulture);
            }
        }
        
        internal static string NoSurfacesInProjectString {
            get {
                return ResourceManager.GetString("NoSurfacesInProjectString", resourceCulture);
            }
        }
        
        internal static string NoSurfacesSelectedMessage {
            get {
                return ResourceManager.GetString("NoSurfacesSelectedMessage", resourceCulture);
            }
        }
        
        internal static string NoSurfacesSelectedToExportString {
            get {
                return ResourceManager.GetString("NoSurfacesSelectedToExportString", resourceCulture);
            }
        }
        
        internal static string NoSurfacesToExportString {
            get {
                return ResourceManager.GetString("NoSurfacesToExportString", resourceCulture);
            }
        }
        
        internal static string NoTag {
            get {
                return ResourceManager.GetString("NoTag", resourceCulture);
            }
        }
        
        internal static string NotAllObjectsAppearDialog {
            get {
                return ResourceManager.GetString("NotAllObjectsAppearDialog", resourceCulture);
            }
        }
        
        internal static string NotAvailableString {
            get {
                return ResourceManager.GetString("NotAvailableString", resourceCulture);
            }
        }
        
        internal static string NotEqualComparator {
            get {
                return ResourceManager.GetString("NotEqualComparator", resourceCulture);
            }
        }
        
        internal static string NoToposurfaceCanBeModifiedMessage {
            get {
                return ResourceManager.GetString("NoToposurfaceCanBeModifiedMessage", resourceCulture);
            }
        }
        
        internal static string NotSiteComponentHostLineMessage {
            get {
                return ResourceManager.GetString("NotSiteComponentHostLineMessage", resourceCulture);
            }
        }
        
        internal static string NotSiteComponentMessage_ {
            get {
                return ResourceManager.GetString("NotSiteComponentMessage_", resourceCulture);
            }
        }
        
        internal static string NotValidIXNELIXPatioWalkFamilyMessage {
            get {
                return ResourceManager.GetString("NotValidIXNELIXPatioWalkFamilyMessage", resourceCulture);
            }
        }
        
        internal static string NotValidIXNELIXPlantMixFamilyMessage {
            get {
                return ResourceManager.GetString("NotValidIXNELIXPlantMixFamilyMessage", resourceCulture);
            }
        }
        
        internal static string NoTypeSelectedMessage {
            get {
                return ResourceManager.GetString("NoTypeSelectedMessage", resourceCulture);
            }
        }
        
        internal static string NoXMLExtension {
            get {
                return ResourceManager.GetString("NoXMLExtension", resourceCulture);
            }
        }
        
        internal static string Nu_AMP_mberOfSpacesDialog {
            get {
                return ResourceManager.GetString("Nu_AMP_mberOfSpacesDialog", resourceCulture);
            }
        }
        
        internal static string NumberOfPntsString {
            get {
                return ResourceManager.GetString("NumberOfPntsString", resourceCulture);
            }
        }
        
        internal static string O_AMP_riginToOriginDialog {
            get {
                return ResourceManager.GetString("O_AMP_riginToOriginDialog", resourceCulture);
            }
        }
    }
}
