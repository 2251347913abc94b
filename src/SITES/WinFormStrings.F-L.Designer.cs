namespace SITES {
    internal partial class WinFormStrings {
        
        /// <summary>
        /// The key literal inside the getter is what binds this property to its resource entry, not
        /// the property name. Renaming the property is harmless, but changing the literal without
        /// changing the resource entry makes the getter return null.
        /// </summary>
        internal static string FamilyLoadedNotA_Message {
            get {
                // Every accessor in this class follows one pattern. The value is looked up by key
                // on each read and is not cached here, so a change to resourceCulture takes effect
                // on the next access. ResourceManager.GetString returns null when the key is
                // missing from the culture and from every fallback culture, so callers cannot
                // assume a non-null string.
                return ResourceManager.GetString("FamilyLoadedNotA_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// The FamilyManagerLbl entries are separate keys from the matching
        /// Load...FamilyTransaction entries further down, so translating one does not change the
        /// other.
        /// </summary>
        internal static string FamilyManagerLblCurbText {
            get {
                return ResourceManager.GetString("FamilyManagerLblCurbText", resourceCulture);
            }
        }
        
        internal static string FamilyManagerLblParkingLotText {
            get {
                return ResourceManager.GetString("FamilyManagerLblParkingLotText", resourceCulture);
            }
        }
        
        internal static string FamilyManagerLblRetainingWallText {
            get {
                return ResourceManager.GetString("FamilyManagerLblRetainingWallText", resourceCulture);
            }
        }
        
        internal static string FamilyManagerLblSidewalkText {
            get {
                return ResourceManager.GetString("FamilyManagerLblSidewalkText", resourceCulture);
            }
        }
        
        internal static string FamilyManagerLblSoftTerrainText {
            get {
                return ResourceManager.GetString("FamilyManagerLblSoftTerrainText", resourceCulture);
            }
        }
        
        internal static string FamilyManagerLblStepsText {
            get {
                return ResourceManager.GetString("FamilyManagerLblStepsText", resourceCulture);
            }
        }
        
        internal static string FamilyManagerLblStreetText {
            get {
                return ResourceManager.GetString("FamilyManagerLblStreetText", resourceCulture);
            }
        }
        
        /// <summary>
        /// This is a separate key from the ribbon tab keys, so each panel and tab caption can be
        /// translated on its own.
        /// </summary>
        internal static string FamilyManagerRibbonPanel {
            get {
                return ResourceManager.GetString("FamilyManagerRibbonPanel", resourceCulture);
            }
        }
        
        /// <summary>
        /// The returned text comes from the resource set for resourceCulture. Any translation of
        /// this entry therefore changes the string the caller receives for this key.
        /// </summary>
        internal static string FamilyNameFamilyParameter {
            get {
                return ResourceManager.GetString("FamilyNameFamilyParameter", resourceCulture);
            }
        }
        
        internal static string FamilyNameString {
            get {
                return ResourceManager.GetString("FamilyNameString", resourceCulture);
            }
        }
        
        internal static string FamilyNotComponentMessage {
            get {
                return ResourceManager.GetString("FamilyNotComponentMessage", resourceCulture);
            }
        }
        
        internal static string FamilyNotFenceMessage {
            get {
                return ResourceManager.GetString("FamilyNotFenceMessage", resourceCulture);
            }
        }
        
        internal static string FamilyNotParkingMessage {
            get {
                return ResourceManager.GetString("FamilyNotParkingMessage", resourceCulture);
            }
        }
        
        internal static string FamilyNotPlantingMessage {
            get {
                return ResourceManager.GetString("FamilyNotPlantingMessage", resourceCulture);
            }
        }
        
        internal static string FamilyNotPlantingTagMessage {
            get {
                return ResourceManager.GetString("FamilyNotPlantingTagMessage", resourceCulture);
            }
        }
        
        internal static string FamilyNotSoftTerrainMessage {
            get {
                return ResourceManager.GetString("FamilyNotSoftTerrainMessage", resourceCulture);
            }
        }
        
        internal static string FamilyString {
            get {
                return ResourceManager.GetString("FamilyString", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is distinct from FamilyNameFamilyParameter, and the two are read independently.
        /// Giving them the same text in a resource file does not merge them here.
        /// </summary>
        internal static string FamilySymbolNameFamilyParameter {
            get {
                return ResourceManager.GetString("FamilySymbolNameFamilyParameter", resourceCulture);
            }
        }
        
        internal static string FamilySymbolOptionsDialog {
            get {
                return ResourceManager.GetString("FamilySymbolOptionsDialog", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns the stored text exactly as it is. It does not check that the path
        /// exists, and it does not combine the text with any base directory.
        /// </summary>
        internal static string FamilyTemplatePath {
            get {
                return ResourceManager.GetString("FamilyTemplatePath", resourceCulture);
            }
        }
        
        internal static string FamilyTypeString {
            get {
                return ResourceManager.GetString("FamilyTypeString", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key, the LineWeight key and the Name key are read separately. A resource file must
        /// supply all three, or the missing ones come back as null.
        /// </summary>
        internal static string FeatureLineLineSubCategoryColor {
            get {
                return ResourceManager.GetString("FeatureLineLineSubCategoryColor", resourceCulture);
            }
        }
        
        internal static string FeatureLineLineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("FeatureLineLineSubCategoryLineWeight", resourceCulture);
            }
        }
        
        internal static string FeatureLineLineSubCategoryName {
            get {
                return ResourceManager.GetString("FeatureLineLineSubCategoryName", resourceCulture);
            }
        }
        
        internal static string FeatureLineRibbonButton {
            get {
                return ResourceManager.GetString("FeatureLineRibbonButton", resourceCulture);
            }
        }
        
        internal static string FeatureLineString {
            get {
                return ResourceManager.GetString("FeatureLineString", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key text, including the _AMP_ part, must match the resource entry character for
        /// character. GetString compares keys case-sensitively by default.
        /// </summary>
        internal static string Fence_AMP_HeightDialog {
            get {
                return ResourceManager.GetString("Fence_AMP_HeightDialog", resourceCulture);
            }
        }
        
        internal static string FenceError {
            get {
                return ResourceManager.GetString("FenceError", resourceCulture);
            }
        }
        
        internal static string FenceFamilyAngleParameter {
            get {
                return ResourceManager.GetString("FenceFamilyAngleParameter", resourceCulture);
            }
        }
        
        internal static string FenceFamilyCantBeLoadedMessage {
            get {
                return ResourceManager.GetString("FenceFamilyCantBeLoadedMessage", resourceCulture);
            }
        }
        
        internal static string FenceFamilyHeightParameter {
            get {
                return ResourceManager.GetString("FenceFamilyHeightParameter", resourceCulture);
            }
        }
        
        internal static string FenceFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("FenceFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// This key is separate from FenceFamilyNotLoadedMessage. Whatever the caller inserts into
        /// this text is not supplied here, because the getter returns only the raw stored string.
        /// </summary>
        internal static string FenceFamilyNotLoadedWithIDMessage {
            get {
                return ResourceManager.GetString("FenceFamilyNotLoadedWithIDMessage", resourceCulture);
            }
        }
        
        internal static string FenceFamilySpanParameter {
            get {
                return ResourceManager.GetString("FenceFamilySpanParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled "Visiability", and the resource entry must use that same spelling.
        /// Correcting the spelling in only one place breaks the lookup.
        /// </summary>
        internal static string FenceLeftVisiability {
            get {
                return ResourceManager.GetString("FenceLeftVisiability", resourceCulture);
            }
        }
        
        internal static string FenceRightVisiability {
            get {
                return ResourceManager.GetString("FenceRightVisiability", resourceCulture);
            }
        }
        
        internal static string FenceS_AMP_panDialog {
            get {
                return ResourceManager.GetString("FenceS_AMP_panDialog", resourceCulture);
            }
        }
        
        internal static string Fi_AMP_leDialog {
            get {
                return ResourceManager.GetString("Fi_AMP_leDialog", resourceCulture);
            }
        }
        
        internal static string Fi_AMP_lterDialog {
            get {
                return ResourceManager.GetString("Fi_AMP_lterDialog", resourceCulture);
            }
        }
        
        internal static string FieldsFoundWithLengthMessage {
            get {
                return ResourceManager.GetString("FieldsFoundWithLengthMessage", resourceCulture);
            }
        }
        
        internal static string FileExistsOverwriteMessage {
            get {
                return ResourceManager.GetString("FileExistsOverwriteMessage", resourceCulture);
            }
        }
        
        internal static string FileOverwriteMessage {
            get {
                return ResourceManager.GetString("FileOverwriteMessage", resourceCulture);
            }
        }
        
        internal static string FilterString {
            get {
                return ResourceManager.GetString("FilterString", resourceCulture);
            }
        }
        
        internal static string FindFamilySymbolsTransaction {
            get {
                return ResourceManager.GetString("FindFamilySymbolsTransaction", resourceCulture);
            }
        }
        
        internal static string FineDetailLevel {
            get {
                return ResourceManager.GetString("FineDetailLevel", resourceCulture);
            }
        }
        
        internal static string FrontViewDirection {
            get {
                return ResourceManager.GetString("FrontViewDirection", resourceCulture);
            }
        }
        
        internal static string GeneralParametersTabString {
            get {
                return ResourceManager.GetString("GeneralParametersTabString", resourceCulture);
            }
        }
        
        internal static string GeneralString {
            get {
                return ResourceManager.GetString("GeneralString", resourceCulture);
            }
        }
        
        /// <summary>
        /// The imperial and metric template keys are independent entries. Nothing here chooses
        /// between them, so the caller picks one.
        /// </summary>
        internal static string GenericImperialTemplate {
            get {
                return ResourceManager.GetString("GenericImperialTemplate", resourceCulture);
            }
        }
        
        internal static string GenericMetricTemplate {
            get {
                return ResourceManager.GetString("GenericMetricTemplate", resourceCulture);
            }
        }
        
        internal static string GenericModelIxnelixID_String {
            get {
                return ResourceManager.GetString("GenericModelIxnelixID_String", resourceCulture);
            }
        }
        
        internal static string GenericModelSymbolPlantFamilyParameter {
            get {
                return ResourceManager.GetString("GenericModelSymbolPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string GetFamilyInformationTransaction {
            get {
                return ResourceManager.GetString("GetFamilyInformationTransaction", resourceCulture);
            }
        }
        
        internal static string GetFamilyTypesTransaction {
            get {
                return ResourceManager.GetString("GetFamilyTypesTransaction", resourceCulture);
            }
        }
        
        internal static string GetNewRevitVersionMessage {
            get {
                return ResourceManager.GetString("GetNewRevitVersionMessage", resourceCulture);
            }
        }
        
        internal static string GetPlantSymbolTransaction {
            get {
                return ResourceManager.GetString("GetPlantSymbolTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four comparator entries are returned as plain text. Any comparison of a user's
        /// choice against them depends on the same resourceCulture being in effect when the text is
        /// shown and when it is compared.
        /// </summary>
        internal static string GreaterThanComparator {
            get {
                return ResourceManager.GetString("GreaterThanComparator", resourceCulture);
            }
        }
        
        internal static string GreaterThanOrEqualToComparator {
            get {
                return ResourceManager.GetString("GreaterThanOrEqualToComparator", resourceCulture);
            }
        }
        
        internal static string GroveRotationGenericFamilyParameter {
            get {
                return ResourceManager.GetString("GroveRotationGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string Growth {
            get {
                return ResourceManager.GetString("Growth", resourceCulture);
            }
        }
        
        internal static string GrowthFormPlantFamilyParameter {
            get {
                return ResourceManager.GetString("GrowthFormPlantFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key repeats the word "Growth", and the entry must keep that exact form.
        /// </summary>
        internal static string GrowthGrowthRatePlantFamilyParameter {
            get {
                return ResourceManager.GetString("GrowthGrowthRatePlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string GrowthPatternPlantFamilyParameter {
            get {
                return ResourceManager.GetString("GrowthPatternPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string GrowthServiceLifePlantFamilyParameter {
            get {
                return ResourceManager.GetString("GrowthServiceLifePlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string GrowthSimulationNoFamilyMessage {
            get {
                return ResourceManager.GetString("GrowthSimulationNoFamilyMessage", resourceCulture);
            }
        }
        
        internal static string GrowthSimulationNoIxneLixFamilyMessage {
            get {
                return ResourceManager.GetString("GrowthSimulationNoIxneLixFamilyMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// The name of this step is the localized text. It changes with resourceCulture, like every
        /// other entry in this class.
        /// </summary>
        internal static string GrowthSimulationTransaction {
            get {
                return ResourceManager.GetString("GrowthSimulationTransaction", resourceCulture);
            }
        }
        
        internal static string HeightGenericFamilyParameter {
            get {
                return ResourceManager.GetString("HeightGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string HeightPlantFamilyParameter {
            get {
                return ResourceManager.GetString("HeightPlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string HeightVarianceGenericFamilyParameter {
            get {
                return ResourceManager.GetString("HeightVarianceGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string I_AMP_nvertColorsDialog {
            get {
                return ResourceManager.GetString("I_AMP_nvertColorsDialog", resourceCulture);
            }
        }
        
        internal static string IDString {
            get {
                return ResourceManager.GetString("IDString", resourceCulture);
            }
        }
        
        /// <summary>
        /// The getter returns a name, not a path. The caller is responsible for joining it with
        /// ImperialTemplatesDirectory or any other folder.
        /// </summary>
        internal static string ImperialTemplateCabName {
            get {
                return ResourceManager.GetString("ImperialTemplateCabName", resourceCulture);
            }
        }
        
        internal static string ImperialTemplatesDirectory {
            get {
                return ResourceManager.GetString("ImperialTemplatesDirectory", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key spells "Aligments" this way, and the resource entry must match it exactly.
        /// </summary>
        internal static string Import_AMP_AligmentsInXMLImportXMLDialog {
            get {
                return ResourceManager.GetString("Import_AMP_AligmentsInXMLImportXMLDialog", resourceCulture);
            }
        }
        
        internal static string Import_AMP_ToposurfacesInXMLImportXMLDialog {
            get {
                return ResourceManager.GetString("Import_AMP_ToposurfacesInXMLImportXMLDialog", resourceCulture);
            }
        }
        
        internal static string Import_AMP_UnitsDialog {
            get {
                return ResourceManager.GetString("Import_AMP_UnitsDialog", resourceCulture);
            }
        }
        
        internal static string ImportDrawingTransaction {
            get {
                return ResourceManager.GetString("ImportDrawingTransaction", resourceCulture);
            }
        }
        
        internal static string ImportDWGTitle {
            get {
                return ResourceManager.GetString("ImportDWGTitle", resourceCulture);
            }
        }
        
        internal static string ImportExportRibbonPanel {
            get {
                return ResourceManager.GetString("ImportExportRibbonPanel", resourceCulture);
            }
        }
        
        internal static string ImportFailedString {
            get {
                return ResourceManager.GetString("ImportFailedString", resourceCulture);
            }
        }
        
        internal static string ImportingToposurfaceString {
            get {
                return ResourceManager.GetString("ImportingToposurfaceString", resourceCulture);
            }
        }
        
        internal static string ImportLandTitleString {
            get {
                return ResourceManager.GetString("ImportLandTitleString", resourceCulture);
            }
        }
        
        internal static string ImportLandXMLComponentsCompleteString {
            get {
                return ResourceManager.GetString("ImportLandXMLComponentsCompleteString", resourceCulture);
            }
        }
        
        internal static string ImportLandXMLRibbonButton {
            get {
                return ResourceManager.GetString("ImportLandXMLRibbonButton", resourceCulture);
            }
        }
        
        internal static string ImportLandXMLRibbonToolTip {
            get {
                return ResourceManager.GetString("ImportLandXMLRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ImportLandXMLString {
            get {
                return ResourceManager.GetString("ImportLandXMLString", resourceCulture);
            }
        }
        
        internal static string ImportString {
            get {
                return ResourceManager.GetString("ImportString", resourceCulture);
            }
        }
        
        internal static string IncorrectFamilySymbolMessage {
            get {
                return ResourceManager.GetString("IncorrectFamilySymbolMessage", resourceCulture);
            }
        }
        
        internal static string IncorrectLevelMessage {
            get {
                return ResourceManager.GetString("IncorrectLevelMessage", resourceCulture);
            }
        }
        
        internal static string InformationString {
            get {
                return ResourceManager.GetString("InformationString", resourceCulture);
            }
        }
        
        /// <summary>
        /// The IXNELIX and Siteworks variants are separate keys, so each product text is
        /// translated and looked up independently.
        /// </summary>
        internal static string InstallUpdate1ToRunIXNELIXMessage {
            get {
                return ResourceManager.GetString("InstallUpdate1ToRunIXNELIXMessage", resourceCulture);
            }
        }
        
        internal static string InstallUpdate1ToRunSiteworksMessage {
            get {
                return ResourceManager.GetString("InstallUpdate1ToRunSiteworksMessage", resourceCulture);
            }
        }
        
        internal static string IntersectionDetectedMessage {
            get {
                return ResourceManager.GetString("IntersectionDetectedMessage", resourceCulture);
            }
        }
        
        internal static string IntersectionLineSubCategoryColor {
            get {
                return ResourceManager.GetString("IntersectionLineSubCategoryColor", resourceCulture);
            }
        }
        
        internal static string IntersectionLineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("IntersectionLineSubCategoryLineWeight", resourceCulture);
            }
        }
        
        internal static string IntersectionLineSubCategoryName {
            get {
                return ResourceManager.GetString("IntersectionLineSubCategoryName", resourceCulture);
            }
        }
        
        internal static string IntersectionSWStreetMass {
            get {
                return ResourceManager.GetString("IntersectionSWStreetMass", resourceCulture);
            }
        }
        
        internal static string InvalidAgeMessage {
            get {
                return ResourceManager.GetString("InvalidAgeMessage", resourceCulture);
            }
        }
        
        internal static string InvalidComponentSpacingMessage {
            get {
                return ResourceManager.GetString("InvalidComponentSpacingMessage", resourceCulture);
            }
        }
        
        internal static string InvalidCutFillSlopeValue {
            get {
                return ResourceManager.GetString("InvalidCutFillSlopeValue", resourceCulture);
            }
        }
        
        internal static string InvalidDirectoryMessage {
            get {
                return ResourceManager.GetString("InvalidDirectoryMessage", resourceCulture);
            }
        }
        
        internal static string InvalidFamilyNameMessage {
            get {
                return ResourceManager.GetString("InvalidFamilyNameMessage", resourceCulture);
            }
        }
        
        internal static string InvalidFenceHeightMessage {
            get {
                return ResourceManager.GetString("InvalidFenceHeightMessage", resourceCulture);
            }
        }
        
        internal static string InvalidFileNameLocationMessageString {
            get {
                return ResourceManager.GetString("InvalidFileNameLocationMessageString", resourceCulture);
            }
        }
        
        internal static string InvalidInputString {
            get {
                return ResourceManager.GetString("InvalidInputString", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key starts with "InValid", with a capital V, unlike the other Invalid keys. Because
        /// the lookup is case-sensitive, the entry must use this exact casing.
        /// </summary>
        internal static string InValidNewFamily_Message {
            get {
                return ResourceManager.GetString("InValidNewFamily_Message", resourceCulture);
            }
        }
        
        internal static string InvalidNumberOfLanesMessage {
            get {
                return ResourceManager.GetString("InvalidNumberOfLanesMessage", resourceCulture);
            }
        }
        
        internal static string InvalidOffsetMessage {
            get {
                return ResourceManager.GetString("InvalidOffsetMessage", resourceCulture);
            }
        }
        
        internal static string InvalidRadiusForStreetMessage {
            get {
                return ResourceManager.GetString("InvalidRadiusForStreetMessage", resourceCulture);
            }
        }
        
        internal static string InvalidRadiusMessage {
            get {
                return ResourceManager.GetString("InvalidRadiusMessage", resourceCulture);
            }
        }
        
        internal static string InvalidRadiusString {
            get {
                return ResourceManager.GetString("InvalidRadiusString", resourceCulture);
            }
        }
        
        internal static string InvalidRadiusValueString {
            get {
                return ResourceManager.GetString("InvalidRadiusValueString", resourceCulture);
            }
        }
        
        internal static string InvalidServiceLifeMessage {
            get {
                return ResourceManager.GetString("InvalidServiceLifeMessage", resourceCulture);
            }
        }
        
        internal static string InvalidSetbackMessage {
            get {
                return ResourceManager.GetString("InvalidSetbackMessage", resourceCulture);
            }
        }
        
        internal static string InvalidSlopeValue {
            get {
                return ResourceManager.GetString("InvalidSlopeValue", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled "Spence", and the resource entry must keep that spelling for the
        /// lookup to succeed.
        /// </summary>
        internal static string InvalidSpenceSpanMessage {
            get {
                return ResourceManager.GetString("InvalidSpenceSpanMessage", resourceCulture);
            }
        }
        
        internal static string InvalidSurfaceNameString {
            get {
                return ResourceManager.GetString("InvalidSurfaceNameString", resourceCulture);
            }
        }
        
        /// <summary>
        /// The trailing underscore is part of the key. Dropping it from either the literal or the
        /// resource entry breaks the match.
        /// </summary>
        internal static string InvalidTypeNameMessage_ {
            get {
                return ResourceManager.GetString("InvalidTypeNameMessage_", resourceCulture);
            }
        }
        
        internal static string InvalidViewForImportString {
            get {
                return ResourceManager.GetString("InvalidViewForImportString", resourceCulture);
            }
        }
        
        internal static string InvalidXMLFileName {
            get {
                return ResourceManager.GetString("InvalidXMLFileName", resourceCulture);
            }
        }
        
        internal static string InvertColorsColorMode {
            get {
                return ResourceManager.GetString("InvertColorsColorMode", resourceCulture);
            }
        }
        
        internal static string IsBreaklineFamilyParameter {
            get {
                return ResourceManager.GetString("IsBreaklineFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IsFirstLegSegmentGenericFamilyParameter {
            get {
                return ResourceManager.GetString("IsFirstLegSegmentGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IsFirstPlacementSegmentGenericFamilyParameter {
            get {
                return ResourceManager.GetString("IsFirstPlacementSegmentGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IslandClosedChainMessage {
            get {
                return ResourceManager.GetString("IslandClosedChainMessage", resourceCulture);
            }
        }
        
        internal static string IslandDialog {
            get {
                return ResourceManager.GetString("IslandDialog", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled "Eclipse", and the entry must match it as written.
        /// </summary>
        internal static string IslandEclipsePickMessage {
            get {
                return ResourceManager.GetString("IslandEclipsePickMessage", resourceCulture);
            }
        }
        
        internal static string IslandHeightGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("IslandHeightGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IslandSurfaceIdFamilyParameter {
            get {
                return ResourceManager.GetString("IslandSurfaceIdFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IslandSymbolIDGenericFamilyParameter {
            get {
                return ResourceManager.GetString("IslandSymbolIDGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IslandWidthGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("IslandWidthGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IsLastLegSegmentGenericFamilyParameter {
            get {
                return ResourceManager.GetString("IsLastLegSegmentGenericFamilyParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key uses a capital M in "IsoMetric", so the resource entry must have the same
        /// casing.
        /// </summary>
        internal static string IsoMetricViewDirection {
            get {
                return ResourceManager.GetString("IsoMetricViewDirection", resourceCulture);
            }
        }
        
        internal static string IsPrimaryLeftParameter {
            get {
                return ResourceManager.GetString("IsPrimaryLeftParameter", resourceCulture);
            }
        }
        
        internal static string IsProposedSurfaceFamilyParameter {
            get {
                return ResourceManager.GetString("IsProposedSurfaceFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IsReverseGenericFamilyParameter {
            get {
                return ResourceManager.GetString("IsReverseGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IsSecondaryLeftParameter {
            get {
                return ResourceManager.GetString("IsSecondaryLeftParameter", resourceCulture);
            }
        }
        
        internal static string IsSingleSegmentGenericFamilyParameter {
            get {
                return ResourceManager.GetString("IsSingleSegmentGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IsStartingParameter {
            get {
                return ResourceManager.GetString("IsStartingParameter", resourceCulture);
            }
        }
        
        internal static string KeynoteGenericFamilyParameter {
            get {
                return ResourceManager.GetString("KeynoteGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string KeynotePlantFamilyParameter {
            get {
                return ResourceManager.GetString("KeynotePlantFamilyParameter", resourceCulture);
            }
        }
        
        internal static string LabelFamilyInstanceParameter {
            get {
                return ResourceManager.GetString("LabelFamilyInstanceParameter", resourceCulture);
            }
        }
        
        internal static string IxnelixIDGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("IxnelixIDGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string IxnelixRibbonTab {
            get {
                return ResourceManager.GetString("IxnelixRibbonTab", resourceCulture);
            }
        }
        
        internal static string IxnelixSitesRibbonTab {
            get {
                return ResourceManager.GetString("IxnelixSitesRibbonTab", resourceCulture);
            }
        }
        
        internal static string LaunchPatioWalkFamilyManagerOption {
            get {
                return ResourceManager.GetString("LaunchPatioWalkFamilyManagerOption", resourceCulture);
            }
        }
        
        internal static string LaunchPlantMixFamilyManagerOption {
            get {
                return ResourceManager.GetString("LaunchPlantMixFamilyManagerOption", resourceCulture);
            }
        }
        
        internal static string LayerLevelColorsDialog {
            get {
                return ResourceManager.GetString("LayerLevelColorsDialog", resourceCulture);
            }
        }
        
        internal static string Lea_AMP_deredTagDialog {
            get {
                return ResourceManager.GetString("Lea_AMP_deredTagDialog", resourceCulture);
            }
        }
        
        internal static string LeftViewDirection {
            get {
                return ResourceManager.GetString("LeftViewDirection", resourceCulture);
            }
        }
        
        internal static string LengthString {
            get {
                return ResourceManager.GetString("LengthString", resourceCulture);
            }
        }
        
        internal static string LessThanComparator {
            get {
                return ResourceManager.GetString("LessThanComparator", resourceCulture);
            }
        }
        
        internal static string LessThanOrEqualToComparator {
            get {
                return ResourceManager.GetString("LessThanOrEqualToComparator", resourceCulture);
            }
        }
        
        internal static string LibraryPath {
            get {
                return ResourceManager.GetString("LibraryPath", resourceCulture);
            }
        }
        
        internal static string LicenseBorrowedFromNetworkMessage {
            get {
                return ResourceManager.GetString("LicenseBorrowedFromNetworkMessage", resourceCulture);
            }
        }
        
        internal static string LicenseBorrowedFromNetworkMessageError {
            get {
                return ResourceManager.GetString("LicenseBorrowedFromNetworkMessageError", resourceCulture);
            }
        }
        
        internal static string LicenseReturnedToNetworkMessage {
            get {
                return ResourceManager.GetString("LicenseReturnedToNetworkMessage", resourceCulture);
            }
        }
        
        internal static string LicensingRibbonPanel {
            get {
                return ResourceManager.GetString("LicensingRibbonPanel", resourceCulture);
            }
        }
        
        internal static string Linear_AMP_PointIntervalDialog {
            get {
                return ResourceManager.GetString("Linear_AMP_PointIntervalDialog", resourceCulture);
            }
        }
        
        internal static string LinearIncrementParameter {
            get {
                return ResourceManager.GetString("LinearIncrementParameter", resourceCulture);
            }
        }
        
        internal static string LinearPointIntervalParameter {
            get {
                return ResourceManager.GetString("LinearPointIntervalParameter", resourceCulture);
            }
        }
        
        /// <summary>
        /// The four linear unit keys differ only by singular or plural and by case. Each one is its
        /// own entry, and a translation of one is not reused for the others.
        /// </summary>
        internal static string LinearUnitfeetString_Lower {
            get {
                return ResourceManager.GetString("LinearUnitfeetString_Lower", resourceCulture);
            }
        }
        
        internal static string LinearUnitFeetString_Upper {
            get {
                return ResourceManager.GetString("LinearUnitFeetString_Upper", resourceCulture);
            }
        }
        
        internal static string LinearUnitfootString_Lower {
            get {
                return ResourceManager.GetString("LinearUnitfootString_Lower", resourceCulture);
            }
        }
        
        internal static string LinearUnitFootString_Upper {
            get {
                return ResourceManager.GetString("LinearUnitFootString_Upper", resourceCulture);
            }
        }
        
        internal static string LineSegmentsInsideBuildingPadMessage {
            get {
                return ResourceManager.GetString("LineSegmentsInsideBuildingPadMessage", resourceCulture);
            }
        }
        
        internal static string LineSegmentsOutsideToposurfaceMessage {
            get {
                return ResourceManager.GetString("LineSegmentsOutsideToposurfaceMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// This entry is separate from the FeatureLine and Intersection line weight keys, so each
        /// has to be supplied on its own.
        /// </summary>
        internal static string LineSubCategoryLineWeight {
            get {
                return ResourceManager.GetString("LineSubCategoryLineWeight", resourceCulture);
            }
        }
        
        internal static string LoadADAParkingFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadADAParkingFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadComponentFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadComponentFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadCurbFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadCurbFamilyTransaction", resourceCulture);
            }
        }
        
        /// <summary>
        /// The "Families" and "Family" option keys differ by a single word. Using the wrong one
        /// returns different text without raising an error.
        /// </summary>
        internal static string LoadDefaultFamiliesOption {
            get {
                return ResourceManager.GetString("LoadDefaultFamiliesOption", resourceCulture);
            }
        }
        
        internal static string LoadDefaultFamilyOption {
            get {
                return ResourceManager.GetString("LoadDefaultFamilyOption", resourceCulture);
            }
        }
        
        internal static string LoadDrawingToolTip {
            get {
                return ResourceManager.GetString("LoadDrawingToolTip", resourceCulture);
            }
        }
        
        internal static string LoadFamilyToolTip {
            get {
                return ResourceManager.GetString("LoadFamilyToolTip", resourceCulture);
            }
        }
        
        internal static string LoadFenceFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadFenceFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadFileToolTip {
            get {
                return ResourceManager.GetString("LoadFileToolTip", resourceCulture);
            }
        }
        
        internal static string LoadingFamilyProblemLoadNewMessage {
            get {
                return ResourceManager.GetString("LoadingFamilyProblemLoadNewMessage", resourceCulture);
            }
        }
        
        internal static string LoadParkingBumperFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadParkingBumperFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadParkingFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadParkingFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadParkingIslandFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadParkingIslandFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadParkingLotFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadParkingLotFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadPatioWalkFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadPatioWalkFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadPlantFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadPlantFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadPlantingTagFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadPlantingTagFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadPlantMixFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadPlantMixFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadRetainingWallFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadRetainingWallFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadSidewalkFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadSidewalkFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadSoftTerrainFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadSoftTerrainFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadStreetFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadStreetFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LoadTopoPlacementFamilyTransaction {
            get {
                return ResourceManager.GetString("LoadTopoPlacementFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string LocateComponentsDialog {
            get {
                return ResourceManager.GetString("LocateComponentsDialog", resourceCulture);
            }
        }
        
        internal static string LocateComponentsNoFamilyMessage {
            get {
                return ResourceManager.GetString("LocateComponentsNoFamilyMessage", resourceCulture);
            }
        }
        
        internal static string LocateComponentsTransaction {
            get {
                return ResourceManager.GetString("LocateComponentsTransaction", resourceCulture);
            }
        }
        
        internal static string LocateCurbDialog {
            get {
                return ResourceManager.GetString("LocateCurbDialog", resourceCulture);
            }
        }
        
        internal static string LocateCurbRibbonButton {
            get {
                return ResourceManager.GetString("LocateCurbRibbonButton", resourceCulture);
            }
        }
        
        internal static string LocateCurbRibbonToolTip {
            get {
                return ResourceManager.GetString("LocateCurbRibbonToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        /// This long description is a different key from LocateCurbRibbonToolTip. Both are needed
        /// if a caller shows a short tip and a long one.
        /// </summary>
        internal static string LocateCurbRibbonToolTipLongDescription {
            get {
                return ResourceManager.GetString("LocateCurbRibbonToolTipLongDescription", resourceCulture);
            }
        }
    }
}
