namespace SITES {
    internal partial class WinFormStrings {
        internal static string BorrowLicenseRibbonButton {
            get {
                return ResourceManager.GetString("BorrowLicenseRibbonButton", resourceCulture);
            }
        }
        internal static string BorrowLicenseRibbonToolTip {
            get {
                return ResourceManager.GetString("BorrowLicenseRibbonToolTip", resourceCulture);
            }
        }
        internal static string BottomViewDirection {
            get {
                return ResourceManager.GetString("BottomViewDirection", resourceCulture);
            }
        }
        internal static string BoundaryClosedChainMessage {
            get {
                return ResourceManager.GetString("BoundaryClosedChainMessage", resourceCulture);
            }
        }
        internal static string BoundaryIslandIDGenericFamilyParameter {
            get {
                return ResourceManager.GetString("BoundaryIslandIDGenericFamilyParameter", resourceCulture);
            }
        }
        internal static string BreaklinesNotInParkingLotBoundaryMessage {
            get {
                return ResourceManager.GetString("BreaklinesNotInParkingLotBoundaryMessage", resourceCulture);
            }
        }
        internal static string BuildingPadString {
            get {
                return ResourceManager.GetString("BuildingPadString", resourceCulture);
            }
        }
        internal static string BumperDialog {
            get {
                return ResourceManager.GetString("BumperDialog", resourceCulture);
            }
        }
        internal static string BumperHeightGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("BumperHeightGenericModelFamilyParameter", resourceCulture);
            }
        }
        internal static string BumperOffsetGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("BumperOffsetGenericModelFamilyParameter", resourceCulture);
            }
        }
        internal static string BumperSetbackGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("BumperSetbackGenericModelFamilyParameter", resourceCulture);
            }
        }
        internal static string BumperSymbolIDGenericFamilyParameter {
            get {
                return ResourceManager.GetString("BumperSymbolIDGenericFamilyParameter", resourceCulture);
            }
        }
        internal static string BumperWidthGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("BumperWidthGenericModelFamilyParameter", resourceCulture);
            }
        }
        internal static string ByN_AMP_umberDialog {
            get {
                return ResourceManager.GetString("ByN_AMP_umberDialog", resourceCulture);
            }
        }
        internal static string C_AMP_enterDialog {
            get {
                return ResourceManager.GetString("C_AMP_enterDialog", resourceCulture);
            }
        }
        internal static string C_AMP_hangeIntervalDialog {
            get {
                return ResourceManager.GetString("C_AMP_hangeIntervalDialog", resourceCulture);
            }
        }
        internal static string C_AMP_hangeTypeDialog {
            get {
                return ResourceManager.GetString("C_AMP_hangeTypeDialog", resourceCulture);
            }
        }
        internal static string C_AMP_omponentNameDialog {
            get {
                return ResourceManager.GetString("C_AMP_omponentNameDialog", resourceCulture);
            }
        }
        internal static string CannotImport_String {
            get {
                return ResourceManager.GetString("CannotImport_String", resourceCulture);
            }
        }
        internal static string CantEditElementsUntilUserResavesMessage {
            get {
                return ResourceManager.GetString("CantEditElementsUntilUserResavesMessage", resourceCulture);
            }
        }
        internal static string CantObtainPermissionToEditElementMessage {
            get {
                return ResourceManager.GetString("CantObtainPermissionToEditElementMessage", resourceCulture);
            }
        }
        internal static string Cen_AMP_terToCenterDialog {
            get {
                return ResourceManager.GetString("Cen_AMP_terToCenterDialog", resourceCulture);
            }
        }
        internal static string CenterString {
            get {
                return ResourceManager.GetString("CenterString", resourceCulture);
            }
        }
        internal static string CenterToCenterPlacement {
            get {
                return ResourceManager.GetString("CenterToCenterPlacement", resourceCulture);
            }
        }
        internal static string ChainIDGenericFamilyParameter {
            get {
                return ResourceManager.GetString("ChainIDGenericFamilyParameter", resourceCulture);
            }
        }
        internal static string ChainPickedClosedProjectInnerSlopesMessage {
            get {
                return ResourceManager.GetString("ChainPickedClosedProjectInnerSlopesMessage", resourceCulture);
            }
        }
        internal static string ChangeElevationDialog {
            get {
                return ResourceManager.GetString("ChangeElevationDialog", resourceCulture);
            }
        }
        internal static string ChangeFamilyTypeDialog {
            get {
                return ResourceManager.GetString("ChangeFamilyTypeDialog", resourceCulture);
            }
        }
        internal static string ChangeGradeDialog {
            get {
                return ResourceManager.GetString("ChangeGradeDialog", resourceCulture);
            }
        }
        internal static string ChangeLinearIntervalDialog {
            get {
                return ResourceManager.GetString("ChangeLinearIntervalDialog", resourceCulture);
            }
        }
        internal static string ChangeRadiusDialogTitle {
            get {
                return ResourceManager.GetString("ChangeRadiusDialogTitle", resourceCulture);
            }
        }
        internal static string ChangeView_AMP_ScaleDialog {
            get {
                return ResourceManager.GetString("ChangeView_AMP_ScaleDialog", resourceCulture);
            }
        }
        internal static string ChangeViewScaleDialog {
            get {
                return ResourceManager.GetString("ChangeViewScaleDialog", resourceCulture);
            }
        }
        internal static string Characteristics {
            get {
                return ResourceManager.GetString("Characteristics", resourceCulture);
            }
        }
        internal static string CharacteristicsAdmirationPointPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsAdmirationPointPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsBarkColorPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsBarkColorPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsBarkSurfacePlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsBarkSurfacePlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsBloomEffectPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsBloomEffectPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsBloomPeriodPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsBloomPeriodPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsCrownDensityPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsCrownDensityPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsFallColorPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsFallColorPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsFoliageColorPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsFoliageColorPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsFoliageSizePlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsFoliageSizePlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsFoliageSurfacePlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsFoliageSurfacePlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsFragrancePlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsFragrancePlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsFruitColorPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsFruitColorPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CharacteristicsFruitPeriodPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CharacteristicsFruitPeriodPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string CheckForUpdateNotification {
            get {
                return ResourceManager.GetString("CheckForUpdateNotification", resourceCulture);
            }
        }
        internal static string CircleAlreadyPickedMessage {
            get {
                return ResourceManager.GetString("CircleAlreadyPickedMessage", resourceCulture);
            }
        }
        internal static string Co_AMP_nstantElevationDialog {
            get {
                return ResourceManager.GetString("Co_AMP_nstantElevationDialog", resourceCulture);
            }
        }
        internal static string CoarseDetailLevel {
            get {
                return ResourceManager.GetString("CoarseDetailLevel", resourceCulture);
            }
        }
        internal static string CodeNamePlantMixFamilyParameter {
            get {
                return ResourceManager.GetString("CodeNamePlantMixFamilyParameter", resourceCulture);
            }
        }
        internal static string CollectionDialog {
            get {
                return ResourceManager.GetString("CollectionDialog", resourceCulture);
            }
        }
        internal static string Column_AMP_DisplayDialog {
            get {
                return ResourceManager.GetString("Column_AMP_DisplayDialog", resourceCulture);
            }
        }
        internal static string ColumnDisplayFormDialog {
            get {
                return ResourceManager.GetString("ColumnDisplayFormDialog", resourceCulture);
            }
        }
        internal static string ColumnMisMatchMessage {
            get {
                return ResourceManager.GetString("ColumnMisMatchMessage", resourceCulture);
            }
        }
        internal static string ColumnOrderString {
            get {
                return ResourceManager.GetString("ColumnOrderString", resourceCulture);
            }
        }
        internal static string CommonNamePlantMixFamilyParameter {
            get {
                return ResourceManager.GetString("CommonNamePlantMixFamilyParameter", resourceCulture);
            }
        }
        internal static string ComparisonTypeString {
            get {
                return ResourceManager.GetString("ComparisonTypeString", resourceCulture);
            }
        }
        internal static string Component_AMP_SpacingDialog {
            get {
                return ResourceManager.GetString("Component_AMP_SpacingDialog", resourceCulture);
            }
        }
        internal static string ComponentFamilyCantBeLoadedMessage {
            get {
                return ResourceManager.GetString("ComponentFamilyCantBeLoadedMessage", resourceCulture);
            }
        }
        internal static string ComponentFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("ComponentFamilyNotLoadedMessage", resourceCulture);
            }
        }
        internal static string ConceptualMassFolder {
            get {
                return ResourceManager.GetString("ConceptualMassFolder", resourceCulture);
            }
        }
        internal static string Condition {
            get {
                return ResourceManager.GetString("Condition", resourceCulture);
            }
        }
        internal static string ConditionsExposurePlantFamilyParameter {
            get {
                return ResourceManager.GetString("ConditionsExposurePlantFamilyParameter", resourceCulture);
            }
        }
        internal static string ConditionsMiscellaneousPlantFamilyParameter {
            get {
                return ResourceManager.GetString("ConditionsMiscellaneousPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string ConditionsSoilConditionPlantFamilyParameter {
            get {
                return ResourceManager.GetString("ConditionsSoilConditionPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string ConditionsTolerancesPlantFamilyParameter {
            get {
                return ResourceManager.GetString("ConditionsTolerancesPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string Constant_AMP_ElevationsDialog {
            get {
                return ResourceManager.GetString("Constant_AMP_ElevationsDialog", resourceCulture);
            }
        }
        internal static string ConstantElevationDialog {
            get {
                return ResourceManager.GetString("ConstantElevationDialog", resourceCulture);
            }
        }
        internal static string ContainsComparator {
            get {
                return ResourceManager.GetString("ContainsComparator", resourceCulture);
            }
        }
        internal static string ContentInstalledName {
            get {
                return ResourceManager.GetString("ContentInstalledName", resourceCulture);
            }
        }
        internal static string ContinueWOLoadFamiliesOption {
            get {
                return ResourceManager.GetString("ContinueWOLoadFamiliesOption", resourceCulture);
            }
        }
        internal static string ContinueWOLoadFamilyOption {
            get {
                return ResourceManager.GetString("ContinueWOLoadFamilyOption", resourceCulture);
            }
        }
        internal static string ConvertObjectToToposurfaceRibbonToolTip {
            get {
                return ResourceManager.GetString("ConvertObjectToToposurfaceRibbonToolTip", resourceCulture);
            }
        }
        internal static string ConvertObjectToToposurfaceRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("ConvertObjectToToposurfaceRibbonToolTipLongDescription", resourceCulture);
            }
        }
        internal static string ConvertObjectToToposurfaceTitle {
            get {
                return ResourceManager.GetString("ConvertObjectToToposurfaceTitle", resourceCulture);
            }
        }
        internal static string ConvertObjectToToposurfaceTransaction {
            get {
                return ResourceManager.GetString("ConvertObjectToToposurfaceTransaction", resourceCulture);
            }
        }
        internal static string ConvertPlantsDialog {
            get {
                return ResourceManager.GetString("ConvertPlantsDialog", resourceCulture);
            }
        }
        internal static string ConvertPlantSearchTitle {
            get {
                return ResourceManager.GetString("ConvertPlantSearchTitle", resourceCulture);
            }
        }
        internal static string ConvertPlantsTransaction {
            get {
                return ResourceManager.GetString("ConvertPlantsTransaction", resourceCulture);
            }
        }
        internal static string ConvertRibbonPanel {
            get {
                return ResourceManager.GetString("ConvertRibbonPanel", resourceCulture);
            }
        }
        internal static string Copy_ {
            get {
                return ResourceManager.GetString("Copy_", resourceCulture);
            }
        }
        internal static string CopyrightDialog {
            get {
                return ResourceManager.GetString("CopyrightDialog", resourceCulture);
            }
        }
        internal static string CostGenericFamilyParameter {
            get {
                return ResourceManager.GetString("CostGenericFamilyParameter", resourceCulture);
            }
        }
        internal static string CostPlantFamilyParameter {
            get {
                return ResourceManager.GetString("CostPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string Cr_AMP_eateSymbolDWGDialog {
            get {
                return ResourceManager.GetString("Cr_AMP_eateSymbolDWGDialog", resourceCulture);
            }
        }
        internal static string Create_ {
            get {
                return ResourceManager.GetString("Create_", resourceCulture);
            }
        }
        internal static string Create_AMP_ACopyDialog {
            get {
                return ResourceManager.GetString("Create_AMP_ACopyDialog", resourceCulture);
            }
        }
        internal static string Created_AMP_ByExportXMLDialog {
            get {
                return ResourceManager.GetString("Created_AMP_ByExportXMLDialog", resourceCulture);
            }
        }
        internal static string CreatedBy_AMP_EmailExportXMLDialog {
            get {
                return ResourceManager.GetString("CreatedBy_AMP_EmailExportXMLDialog", resourceCulture);
            }
        }
        internal static string CreateLineSubCategoriesTransaction {
            get {
                return ResourceManager.GetString("CreateLineSubCategoriesTransaction", resourceCulture);
            }
        }
        internal static string CreateMassFormTransaction {
            get {
                return ResourceManager.GetString("CreateMassFormTransaction", resourceCulture);
            }
        }
        internal static string CreateNewToposurfaceOption {
            get {
                return ResourceManager.GetString("CreateNewToposurfaceOption", resourceCulture);
            }
        }
        internal static string CreatePatioWalkFamilyTransaction {
            get {
                return ResourceManager.GetString("CreatePatioWalkFamilyTransaction", resourceCulture);
            }
        }
        internal static string CreatePlant_AMP_GroupTagDialog {
            get {
                return ResourceManager.GetString("CreatePlant_AMP_GroupTagDialog", resourceCulture);
            }
        }
        internal static string CreatePlantFamilyTransaction {
            get {
                return ResourceManager.GetString("CreatePlantFamilyTransaction", resourceCulture);
            }
        }
        internal static string CreatePlantMixFamilyTransaction {
            get {
                return ResourceManager.GetString("CreatePlantMixFamilyTransaction", resourceCulture);
            }
        }
        internal static string CreateSharedParameterFileDialog {
            get {
                return ResourceManager.GetString("CreateSharedParameterFileDialog", resourceCulture);
            }
        }
        internal static string CreatingFamilyTypeMessage {
            get {
                return ResourceManager.GetString("CreatingFamilyTypeMessage", resourceCulture);
            }
        }
        internal static string CurbBaseSurfaceParameter {
            get {
                return ResourceManager.GetString("CurbBaseSurfaceParameter", resourceCulture);
            }
        }
        internal static string CurbFamilyDialog {
            get {
                return ResourceManager.GetString("CurbFamilyDialog", resourceCulture);
            }
        }
        internal static string CurbFamilyManagerRibbonButton {
            get {
                return ResourceManager.GetString("CurbFamilyManagerRibbonButton", resourceCulture);
            }
        }
        internal static string CurbFamilyManagerToolTip {
            get {
                return ResourceManager.GetString("CurbFamilyManagerToolTip", resourceCulture);
            }
        }
        internal static string CurbFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("CurbFamilyNotLoadedMessage", resourceCulture);
            }
        }
        internal static string CurbGutterHeightParameter {
            get {
                return ResourceManager.GetString("CurbGutterHeightParameter", resourceCulture);
            }
        }
        internal static string CurbGutterSlopeParameter {
            get {
                return ResourceManager.GetString("CurbGutterSlopeParameter", resourceCulture);
            }
        }
        internal static string CurbGutterTabString {
            get {
                return ResourceManager.GetString("CurbGutterTabString", resourceCulture);
            }
        }
        internal static string CurbLineSubCategoryColor {
            get {
                return ResourceManager.GetString("CurbLineSubCategoryColor", resourceCulture);
            }
        }
        internal static string CurbLineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("CurbLineSubCategoryLineWeight", resourceCulture);
            }
        }
        internal static string CurbLineSubCategoryName {
            get {
                return ResourceManager.GetString("CurbLineSubCategoryName", resourceCulture);
            }
        }
        internal static string CurbMassSubCategoryName {
            get {
                return ResourceManager.GetString("CurbMassSubCategoryName", resourceCulture);
            }
        }
        internal static string CurbMassTemplateFileNameString {
            get {
                return ResourceManager.GetString("CurbMassTemplateFileNameString", resourceCulture);
            }
        }
        internal static string CurbMaterialParameter {
            get {
                return ResourceManager.GetString("CurbMaterialParameter", resourceCulture);
            }
        }
        internal static string CurbNa_AMP_meDialog {
            get {
                return ResourceManager.GetString("CurbNa_AMP_meDialog", resourceCulture);
            }
        }
        internal static string CurbNameDialog {
            get {
                return ResourceManager.GetString("CurbNameDialog", resourceCulture);
            }
        }
        internal static string CurbString {
            get {
                return ResourceManager.GetString("CurbString", resourceCulture);
            }
        }
        internal static string CurbSubbaseSurfaceParameter {
            get {
                return ResourceManager.GetString("CurbSubbaseSurfaceParameter", resourceCulture);
            }
        }
        internal static string CurbT_AMP_ypeDialog {
            get {
                return ResourceManager.GetString("CurbT_AMP_ypeDialog", resourceCulture);
            }
        }
        internal static string CurbTemplateNotMassTypeMessage {
            get {
                return ResourceManager.GetString("CurbTemplateNotMassTypeMessage", resourceCulture);
            }
        }
        internal static string CurbTypeDialog {
            get {
                return ResourceManager.GetString("CurbTypeDialog", resourceCulture);
            }
        }
        internal static string CurbTypeManagerString {
            get {
                return ResourceManager.GetString("CurbTypeManagerString", resourceCulture);
            }
        }
        internal static string CurrentElevationDialog {
            get {
                return ResourceManager.GetString("CurrentElevationDialog", resourceCulture);
            }
        }
        internal static string CurrentFamilyDialog {
            get {
                return ResourceManager.GetString("CurrentFamilyDialog", resourceCulture);
            }
        }
        internal static string CurrentFamilyNameString {
            get {
                return ResourceManager.GetString("CurrentFamilyNameString", resourceCulture);
            }
        }
        internal static string CurrentGradeDialog {
            get {
                return ResourceManager.GetString("CurrentGradeDialog", resourceCulture);
            }
        }
        internal static string CurrentLinearDialog {
            get {
                return ResourceManager.GetString("CurrentLinearDialog", resourceCulture);
            }
        }
        internal static string CurrentSlopeUnitString {
            get {
                return ResourceManager.GetString("CurrentSlopeUnitString", resourceCulture);
            }
        }
        internal static string CurrentTypeDialog {
            get {
                return ResourceManager.GetString("CurrentTypeDialog", resourceCulture);
            }
        }
        internal static string CurrentViewScaleDialog {
            get {
                return ResourceManager.GetString("CurrentViewScaleDialog", resourceCulture);
            }
        }
        internal static string CurveIncrementParameter {
            get {
                return ResourceManager.GetString("CurveIncrementParameter", resourceCulture);
            }
        }
        internal static string CustomUnit {
            get {
                return ResourceManager.GetString("CustomUnit", resourceCulture);
            }
        }
        internal static string D_AMP_eleteVertexDialog {
            get {
                return ResourceManager.GetString("D_AMP_eleteVertexDialog", resourceCulture);
            }
        }
        internal static string D_AMP_WGSymbolDialog {
            get {
                return ResourceManager.GetString("D_AMP_WGSymbolDialog", resourceCulture);
            }
        }
        internal static string De_AMP_leteBreaklineDialog {
            get {
                return ResourceManager.GetString("De_AMP_leteBreaklineDialog", resourceCulture);
            }
        }
        internal static string DefaultLineColor {
            get {
                return ResourceManager.GetString("DefaultLineColor", resourceCulture);
            }
        }
        internal static string DeleteE_AMP_xistingElementDialog {
            get {
                return ResourceManager.GetString("DeleteE_AMP_xistingElementDialog", resourceCulture);
            }
        }
        internal static string DeleteFromL_AMP_ampDialog {
            get {
                return ResourceManager.GetString("DeleteFromL_AMP_ampDialog", resourceCulture);
            }
        }
        internal static string DeleteSiteComponentLineMessage {
            get {
                return ResourceManager.GetString("DeleteSiteComponentLineMessage", resourceCulture);
            }
        }
        internal static string DeleteSiteComponentOption {
            get {
                return ResourceManager.GetString("DeleteSiteComponentOption", resourceCulture);
            }
        }
        internal static string DescriptionGenericFamilyParameter {
            get {
                return ResourceManager.GetString("DescriptionGenericFamilyParameter", resourceCulture);
            }
        }
        internal static string DescriptionPlantFamilyParameter {
            get {
                return ResourceManager.GetString("DescriptionPlantFamilyParameter", resourceCulture);
            }
        }
        internal static string DestinationDialog {
            get {
                return ResourceManager.GetString("DestinationDialog", resourceCulture);
            }
        }
        internal static string DestinationFamilyOverWrite {
            get {
                return ResourceManager.GetString("DestinationFamilyOverWrite", resourceCulture);
            }
        }
        internal static string DestinationOverWrite {
            get {
                return ResourceManager.GetString("DestinationOverWrite", resourceCulture);
            }
        }
        internal static string DestinationPlantFamilyParametersFormDialog {
            get {
                return ResourceManager.GetString("DestinationPlantFamilyParametersFormDialog", resourceCulture);
            }
        }
        internal static string DetailFilledRegionElementName {
            get {
                return ResourceManager.GetString("DetailFilledRegionElementName", resourceCulture);
            }
        }
        internal static string DifferentPhasingForBuildingPadsMessage {
            get {
                return ResourceManager.GetString("DifferentPhasingForBuildingPadsMessage", resourceCulture);
            }
        }
        internal static string DisplayAnd_AMP_UseExistingHostLineDialog {
            get {
                return ResourceManager.GetString("DisplayAnd_AMP_UseExistingHostLineDialog", resourceCulture);
            }
        }
        internal static string DistBetweenLinesString {
            get {
                return ResourceManager.GetString("DistBetweenLinesString", resourceCulture);
            }
        }
        internal static string DuplicateEdgeString {
            get {
                return ResourceManager.GetString("DuplicateEdgeString", resourceCulture);
            }
        }
        internal static string DuplicateFamilyInFamilyManagerMessage {
            get {
                return ResourceManager.GetString("DuplicateFamilyInFamilyManagerMessage", resourceCulture);
            }
        }
        internal static string DuplicateFamilySymbolMessage {
            get {
                return ResourceManager.GetString("DuplicateFamilySymbolMessage", resourceCulture);
            }
        }
        internal static string DuplicateTypeAppendMessage {
            get {
                return ResourceManager.GetString("DuplicateTypeAppendMessage", resourceCulture);
            }
        }
        internal static string DuplicateTypeNameMessage {
            get {
                return ResourceManager.GetString("DuplicateTypeNameMessage", resourceCulture);
            }
        }
        internal static string E_AMP_xportDialog {
            get {
                return ResourceManager.GetString("E_AMP_xportDialog", resourceCulture);
            }
        }
        internal static string E_AMP_xportFamilyInformationDialog {
            get {
                return ResourceManager.GetString("E_AMP_xportFamilyInformationDialog", resourceCulture);
            }
        }
        internal static string CalsaNiaIXNELIXForRevitDialog {
            get {
                return ResourceManager.GetString("CalsaNiaIXNELIXForRevitDialog", resourceCulture);
            }
        }
        internal static string EastWestBasePointParameter {
            get {
                return ResourceManager.GetString("EastWestBasePointParameter", resourceCulture);
            }
        }
        internal static string EdgePathWalkFamilyParameter {
            get {
                return ResourceManager.GetString("EdgePathWalkFamilyParameter", resourceCulture);
            }
        }
        internal static string EdgeWidthPathWalkFamilyParameter {
            get {
                return ResourceManager.GetString("EdgeWidthPathWalkFamilyParameter", resourceCulture);
            }
        }
        internal static string Ele_AMP_vationDialog {
            get {
                return ResourceManager.GetString("Ele_AMP_vationDialog", resourceCulture);
            }
        }
        internal static string Elevatio_AMP_nRangeDialog {
            get {
                return ResourceManager.GetString("Elevatio_AMP_nRangeDialog", resourceCulture);
            }
        }
        internal static string ElevationBasePointParameter {
            get {
                return ResourceManager.GetString("ElevationBasePointParameter", resourceCulture);
            }
        }
        internal static string ElevationFamilyParameter {
            get {
                return ResourceManager.GetString("ElevationFamilyParameter", resourceCulture);
            }
        }
        internal static string EndingEle_AMP_vationDialog {
            get {
                return ResourceManager.GetString("EndingEle_AMP_vationDialog", resourceCulture);
            }
        }
        internal static string EndingElevationFamilyParameter {
            get {
                return ResourceManager.GetString("EndingElevationFamilyParameter", resourceCulture);
            }
        }
        internal static string EndsWithComparator {
            get {
                return ResourceManager.GetString("EndsWithComparator", resourceCulture);
            }
        }
        internal static string ENU_ImperialTemplateFolderName {
            get {
                return ResourceManager.GetString("ENU-ImperialTemplateFolderName", resourceCulture);
            }
        }
        internal static string ENU_MetricTemplateFolderName {
            get {
                return ResourceManager.GetString("ENU-MetricTemplateFolderName", resourceCulture);
            }
        }
        internal static string EqualComparator {
            get {
                return ResourceManager.GetString("EqualComparator", resourceCulture);
            }
        }
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        internal static string ErrorParsingXMLFileString {
            get {
                return ResourceManager.GetString("ErrorParsingXMLFileString", resourceCulture);
            }
        }
        internal static string ExistingEle_AMP_mentDialog {
            get {
                return ResourceManager.GetString("ExistingEle_AMP_mentDialog", resourceCulture);
            }
        }
        internal static string ExistingPlantsInProjDialog {
            get {
                return ResourceManager.GetString("ExistingPlantsInProjDialog", resourceCulture);
            }
        }
        internal static string ExistingSymbolFileName {
            get {
                return ResourceManager.GetString("ExistingSymbolFileName", resourceCulture);
            }
        }
        internal static string Export_AMP_AligmentsExportXMLDialog {
            get {
                return ResourceManager.GetString("Export_AMP_AligmentsExportXMLDialog", resourceCulture);
            }
        }
        internal static string Export_AMP_RegionInformationDialog {
            get {
                return ResourceManager.GetString("Export_AMP_RegionInformationDialog", resourceCulture);
            }
        }
        internal static string Export_AMP_TopoSurfacesExportXMLDialog {
            get {
                return ResourceManager.GetString("Export_AMP_TopoSurfacesExportXMLDialog", resourceCulture);
            }
        }
        internal static string ExportAlignmentLandXMLCompleteString {
            get {
                return ResourceManager.GetString("ExportAlignmentLandXMLCompleteString", resourceCulture);
            }
        }
        internal static string ExportCompleteMessage {
            get {
                return ResourceManager.GetString("ExportCompleteMessage", resourceCulture);
            }
        }
        internal static string ExportLandXMLComponentsCompleteString {
            get {
                return ResourceManager.GetString("ExportLandXMLComponentsCompleteString", resourceCulture);
            }
        }
        internal static string ExportLandXMLRibbonButton {
            get {
                return ResourceManager.GetString("ExportLandXMLRibbonButton", resourceCulture);
            }
        }
        internal static string ExportLandXMLRibbonToolTip {
            get {
                return ResourceManager.GetString("ExportLandXMLRibbonToolTip", resourceCulture);
            }
        }
        internal static string ExportLandXMLString {
            get {
                return ResourceManager.GetString("ExportLandXMLString", resourceCulture);
            }
        }
        internal static string ExportOptionsDialog {
            get {
                return ResourceManager.GetString("ExportOptionsDialog", resourceCulture);
            }
        }
        internal static string ExportSurfaceLandXMLCompleteString {
            get {
                return ResourceManager.GetString("ExportSurfaceLandXMLCompleteString", resourceCulture);
            }
        }
        internal static string ExportType_AMP_InformationDialog {
            get {
                return ResourceManager.GetString("ExportType_AMP_InformationDialog", resourceCulture);
            }
        }
        internal static string ExternalComponentExceptionMessage {
            get {
                return ResourceManager.GetString("ExternalComponentExceptionMessage", resourceCulture);
            }
        }
        internal static string F_AMP_enceNameDialog {
            get {
                return ResourceManager.GetString("F_AMP_enceNameDialog", resourceCulture);
            }
        }
        internal static string FailedCreatingSharedParameterMessage {
            get {
                return ResourceManager.GetString("FailedCreatingSharedParameterMessage", resourceCulture);
            }
        }
        internal static string Family_AMP_Name_CopyFamilyDialog {
            get {
                return ResourceManager.GetString("Family_AMP_Name_CopyFamilyDialog", resourceCulture);
            }
        }
        internal static string Family_AMP_Name_NewFamilyDialog {
            get {
                return ResourceManager.GetString("Family_AMP_Name_NewFamilyDialog", resourceCulture);
            }
        }
        internal static string FamilyCannotbeLoadedPickanother_Message {
            get {
                return ResourceManager.GetString("FamilyCannotbeLoadedPickanother_Message", resourceCulture);
            }
        }
    }
}
