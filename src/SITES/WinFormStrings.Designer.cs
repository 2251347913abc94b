namespace SITES {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal partial class WinFormStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal WinFormStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SITES.WinFormStrings", typeof(WinFormStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string __GenericModelFamilyString {
            get {
                return ResourceManager.GetString("__GenericModelFamilyString", resourceCulture);
            }
        }
        
        internal static string _And_ {
            get {
                return ResourceManager.GetString("_And_", resourceCulture);
            }
        }
        
        internal static string _AssignFor_Message {
            get {
                return ResourceManager.GetString("_AssignFor_Message", resourceCulture);
            }
        }
        
        internal static string _AssignTo_Message {
            get {
                return ResourceManager.GetString("_AssignTo_Message", resourceCulture);
            }
        }
        
        internal static string _FamiliesInModelString {
            get {
                return ResourceManager.GetString("_FamiliesInModelString", resourceCulture);
            }
        }
        
        internal static string _Family_ {
            get {
                return ResourceManager.GetString("_Family_", resourceCulture);
            }
        }
        
        internal static string _FamilyCannotBePlaceMessage {
            get {
                return ResourceManager.GetString("_FamilyCannotBePlaceMessage", resourceCulture);
            }
        }
        
        internal static string _FamilyFileMessage {
            get {
                return ResourceManager.GetString("_FamilyFileMessage", resourceCulture);
            }
        }
        
        internal static string _FamilyManagerString {
            get {
                return ResourceManager.GetString("_FamilyManagerString", resourceCulture);
            }
        }
        
        internal static string _FamilyNotLoaded_Message {
            get {
                return ResourceManager.GetString("_FamilyNotLoaded_Message", resourceCulture);
            }
        }
        
        internal static string _FamilyTypeNotFoundDeleteMessage {
            get {
                return ResourceManager.GetString("_FamilyTypeNotFoundDeleteMessage", resourceCulture);
            }
        }
        
        internal static string _FamilyTypeNotFoundMessage {
            get {
                return ResourceManager.GetString("_FamilyTypeNotFoundMessage", resourceCulture);
            }
        }
        
        internal static string _FeaturesInThisModelString {
            get {
                return ResourceManager.GetString("_FeaturesInThisModelString", resourceCulture);
            }
        }
        
        internal static string _From_Message {
            get {
                return ResourceManager.GetString("_From_Message", resourceCulture);
            }
        }
        
        internal static string _HostLineString {
            get {
                return ResourceManager.GetString("_HostLineString", resourceCulture);
            }
        }
        
        internal static string _InSettingString {
            get {
                return ResourceManager.GetString("_InSettingString", resourceCulture);
            }
        }
        
        internal static string _InvalidTypeNameMessage {
            get {
                return ResourceManager.GetString("_InvalidTypeNameMessage", resourceCulture);
            }
        }
        
        internal static string _LeadingAndTrailingSpacesMessage {
            get {
                return ResourceManager.GetString("_LeadingAndTrailingSpacesMessage", resourceCulture);
            }
        }
        
        internal static string _ParametersNotPartOfFamilyMessage {
            get {
                return ResourceManager.GetString("_ParametersNotPartOfFamilyMessage", resourceCulture);
            }
        }
        
        internal static string _PlacedWontUpdateWithHost_Message {
            get {
                return ResourceManager.GetString("_PlacedWontUpdateWithHost_Message", resourceCulture);
            }
        }
        
        internal static string _RegionNameAlreadyAssigned_Message {
            get {
                return ResourceManager.GetString("_RegionNameAlreadyAssigned_Message", resourceCulture);
            }
        }
        
        internal static string _TypeParameterPFamilyNotLoadedMessage {
            get {
                return ResourceManager.GetString("_TypeParameterPFamilyNotLoadedMessage", resourceCulture);
            }
        }
        
        internal static string _TypeParameterString {
            get {
                return ResourceManager.GetString("_TypeParameterString", resourceCulture);
            }
        }
        
        internal static string _TypeString {
            get {
                return ResourceManager.GetString("_TypeString", resourceCulture);
            }
        }
        
        internal static string A_AMP_ddDialog {
            get {
                return ResourceManager.GetString("A_AMP_ddDialog", resourceCulture);
            }
        }
        
        internal static string A_AMP_geDialog {
            get {
                return ResourceManager.GetString("A_AMP_geDialog", resourceCulture);
            }
        }
        
        internal static string AboutIXNELIXForRevitDialog {
            get {
                return ResourceManager.GetString("AboutIXNELIXForRevitDialog", resourceCulture);
            }
        }
        
        internal static string AboutRibbonButton {
            get {
                return ResourceManager.GetString("AboutRibbonButton", resourceCulture);
            }
        }
        
        internal static string AboutSiteDesignerForRevitDialog {
            get {
                return ResourceManager.GetString("AboutSiteDesignerForRevitDialog", resourceCulture);
            }
        }
        
        internal static string AboutSiteworksRibbonToolTip {
            get {
                return ResourceManager.GetString("AboutSiteworksRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string ADASpacingDialog {
            get {
                return ResourceManager.GetString("ADASpacingDialog", resourceCulture);
            }
        }
        
        internal static string ADAStallCountGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("ADAStallCountGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ADAStallSharedAccessibleAisleGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("ADAStallSharedAccessibleAisleGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ADAStallSymbolIDGenericFamilyParameter {
            get {
                return ResourceManager.GetString("ADAStallSymbolIDGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string ADAStallWidthGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("ADAStallWidthGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string Add_AMP_BreaklineDialog {
            get {
                return ResourceManager.GetString("Add_AMP_BreaklineDialog", resourceCulture);
            }
        }
        
        internal static string Add_AMP_NewSurfaceSurfaceInfoDialog {
            get {
                return ResourceManager.GetString("Add_AMP_NewSurfaceSurfaceInfoDialog", resourceCulture);
            }
        }
        
        internal static string Add_AMP_VertexDialog {
            get {
                return ResourceManager.GetString("Add_AMP_VertexDialog", resourceCulture);
            }
        }
        
        internal static string AddBreaklineDialog {
            get {
                return ResourceManager.GetString("AddBreaklineDialog", resourceCulture);
            }
        }
        
        internal static string AddBuildingPadsPointsToSurfacesMessage {
            get {
                return ResourceManager.GetString("AddBuildingPadsPointsToSurfacesMessage", resourceCulture);
            }
        }
        
        internal static string AddBuildingPadsToProposedSurfaceMessage {
            get {
                return ResourceManager.GetString("AddBuildingPadsToProposedSurfaceMessage", resourceCulture);
            }
        }
        
        internal static string AddBuildingPadsToSurfaceTransaction {
            get {
                return ResourceManager.GetString("AddBuildingPadsToSurfaceTransaction", resourceCulture);
            }
        }
        
        internal static string AddDialog {
            get {
                return ResourceManager.GetString("AddDialog", resourceCulture);
            }
        }
        
        internal static string AddInsRibbonTabIDValue {
            get {
                return ResourceManager.GetString("AddInsRibbonTabIDValue", resourceCulture);
            }
        }
        
        internal static string AdditionalFormIDFamilyParameter {
            get {
                return ResourceManager.GetString("AdditionalFormIDFamilyParameter", resourceCulture);
            }
        }
        
        internal static string AddParametersToFamilyTransaction {
            get {
                return ResourceManager.GetString("AddParametersToFamilyTransaction", resourceCulture);
            }
        }
        
        internal static string AddSubRegionsToProposedSurfaceMessage {
            get {
                return ResourceManager.GetString("AddSubRegionsToProposedSurfaceMessage", resourceCulture);
            }
        }
        
        internal static string AisleWidthString {
            get {
                return ResourceManager.GetString("AisleWidthString", resourceCulture);
            }
        }
        
        internal static string Ali_AMP_gnToDialog {
            get {
                return ResourceManager.GetString("Ali_AMP_gnToDialog", resourceCulture);
            }
        }
        
        internal static string AlignmentNotSelectedString {
            get {
                return ResourceManager.GetString("AlignmentNotSelectedString", resourceCulture);
            }
        }
        
        internal static string AlignmentSelectionDialog {
            get {
                return ResourceManager.GetString("AlignmentSelectionDialog", resourceCulture);
            }
        }
        
        internal static string AlignmentToExportDialog {
            get {
                return ResourceManager.GetString("AlignmentToExportDialog", resourceCulture);
            }
        }
        
        internal static string AlignToGenericFamilyParameter {
            get {
                return ResourceManager.GetString("AlignToGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string All_AMP_InstancesDialog {
            get {
                return ResourceManager.GetString("All_AMP_InstancesDialog", resourceCulture);
            }
        }
        
        internal static string AllGeometryString {
            get {
                return ResourceManager.GetString("AllGeometryString", resourceCulture);
            }
        }
        
        internal static string AllGeometryStringQuotes {
            get {
                return ResourceManager.GetString("AllGeometryStringQuotes", resourceCulture);
            }
        }
        
        internal static string AllignmentString {
            get {
                return ResourceManager.GetString("AllignmentString", resourceCulture);
            }
        }
        
        internal static string AllString {
            get {
                return ResourceManager.GetString("AllString", resourceCulture);
            }
        }
        
        internal static string AllSymbolsString {
            get {
                return ResourceManager.GetString("AllSymbolsString", resourceCulture);
            }
        }
        
        internal static string AllwaysLoadDefaultFamiliesOption {
            get {
                return ResourceManager.GetString("AllwaysLoadDefaultFamiliesOption", resourceCulture);
            }
        }
        
        internal static string AMP_AddAllDialog {
            get {
                return ResourceManager.GetString("AMP_AddAllDialog", resourceCulture);
            }
        }
        
        internal static string AMP_AddDialog {
            get {
                return ResourceManager.GetString("AMP_AddDialog", resourceCulture);
            }
        }
        
        internal static string AMP_AddToFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_AddToFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_AllCirclesDialog {
            get {
                return ResourceManager.GetString("AMP_AllCirclesDialog", resourceCulture);
            }
        }
        
        internal static string AMP_AlternateDialog {
            get {
                return ResourceManager.GetString("AMP_AlternateDialog", resourceCulture);
            }
        }
        
        internal static string AMP_AngleDialog {
            get {
                return ResourceManager.GetString("AMP_AngleDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ApplyDialog {
            get {
                return ResourceManager.GetString("AMP_ApplyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_AreaDialog {
            get {
                return ResourceManager.GetString("AMP_AreaDialog", resourceCulture);
            }
        }
        
        internal static string AMP_BeginningElevationDialog {
            get {
                return ResourceManager.GetString("AMP_BeginningElevationDialog", resourceCulture);
            }
        }
        
        internal static string AMP_BlackAndWhiteDialog {
            get {
                return ResourceManager.GetString("AMP_BlackAndWhiteDialog", resourceCulture);
            }
        }
        
        internal static string AMP_CancelDialog {
            get {
                return ResourceManager.GetString("AMP_CancelDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ChainDialog {
            get {
                return ResourceManager.GetString("AMP_ChainDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ChangeElevationDialog {
            get {
                return ResourceManager.GetString("AMP_ChangeElevationDialog", resourceCulture);
            }
        }
        
        internal static string AMP_CloseDialog {
            get {
                return ResourceManager.GetString("AMP_CloseDialog", resourceCulture);
            }
        }
        
        internal static string AMP_CompanyExportXMLDialog {
            get {
                return ResourceManager.GetString("AMP_CompanyExportXMLDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ComponentFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_ComponentFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ConvertDialog {
            get {
                return ResourceManager.GetString("AMP_ConvertDialog", resourceCulture);
            }
        }
        
        internal static string AMP_CopyDialog {
            get {
                return ResourceManager.GetString("AMP_CopyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_CSVFileDialog {
            get {
                return ResourceManager.GetString("AMP_CSVFileDialog", resourceCulture);
            }
        }
        
        internal static string AMP_CurbFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_CurbFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_CurrentRadiusDialog {
            get {
                return ResourceManager.GetString("AMP_CurrentRadiusDialog", resourceCulture);
            }
        }
        
        internal static string AMP_DeleteDialog {
            get {
                return ResourceManager.GetString("AMP_DeleteDialog", resourceCulture);
            }
        }
        
        internal static string AMP_DetailLevelDialog {
            get {
                return ResourceManager.GetString("AMP_DetailLevelDialog", resourceCulture);
            }
        }
        
        internal static string AMP_DirectoryDialog {
            get {
                return ResourceManager.GetString("AMP_DirectoryDialog", resourceCulture);
            }
        }
        
        internal static string AMP_DirectoryMultipleFilesDialog {
            get {
                return ResourceManager.GetString("AMP_DirectoryMultipleFilesDialog", resourceCulture);
            }
        }
        
        internal static string AMP_DoNotShowMessageDialog {
            get {
                return ResourceManager.GetString("AMP_DoNotShowMessageDialog", resourceCulture);
            }
        }
        
        internal static string AMP_DoubleRowDialog {
            get {
                return ResourceManager.GetString("AMP_DoubleRowDialog", resourceCulture);
            }
        }
        
        internal static string AMP_DownloadNow {
            get {
                return ResourceManager.GetString("AMP_DownloadNow", resourceCulture);
            }
        }
        
        internal static string AMP_DrawHostLineDialog {
            get {
                return ResourceManager.GetString("AMP_DrawHostLineDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ElevationDialog {
            get {
                return ResourceManager.GetString("AMP_ElevationDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ElevationsDialog {
            get {
                return ResourceManager.GetString("AMP_ElevationsDialog", resourceCulture);
            }
        }
        
        internal static string AMP_EqualDialog {
            get {
                return ResourceManager.GetString("AMP_EqualDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ExportDialog {
            get {
                return ResourceManager.GetString("AMP_ExportDialog", resourceCulture);
            }
        }
        
        internal static string AMP_FamilyDialog {
            get {
                return ResourceManager.GetString("AMP_FamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_FenceFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_FenceFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_FileDialog {
            get {
                return ResourceManager.GetString("AMP_FileDialog", resourceCulture);
            }
        }
        
        internal static string AMP_FileNameExportXMLDialog {
            get {
                return ResourceManager.GetString("AMP_FileNameExportXMLDialog", resourceCulture);
            }
        }
        
        internal static string AMP_FileNameImportXMLDialog {
            get {
                return ResourceManager.GetString("AMP_FileNameImportXMLDialog", resourceCulture);
            }
        }
        
        internal static string AMP_FindDialog {
            get {
                return ResourceManager.GetString("AMP_FindDialog", resourceCulture);
            }
        }
        
        internal static string AMP_FinishDialog {
            get {
                return ResourceManager.GetString("AMP_FinishDialog", resourceCulture);
            }
        }
        
        internal static string AMP_GradeDialog {
            get {
                return ResourceManager.GetString("AMP_GradeDialog", resourceCulture);
            }
        }
        
        internal static string AMP_GradesDialog {
            get {
                return ResourceManager.GetString("AMP_GradesDialog", resourceCulture);
            }
        }
        
        internal static string AMP_GroveDialog {
            get {
                return ResourceManager.GetString("AMP_GroveDialog", resourceCulture);
            }
        }
        
        internal static string AMP_HedgeRowDialog {
            get {
                return ResourceManager.GetString("AMP_HedgeRowDialog", resourceCulture);
            }
        }
        
        internal static string AMP_HeightDialog {
            get {
                return ResourceManager.GetString("AMP_HeightDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ImageTypeDialog {
            get {
                return ResourceManager.GetString("AMP_ImageTypeDialog", resourceCulture);
            }
        }
        
        internal static string AMP_InsertDialog {
            get {
                return ResourceManager.GetString("AMP_InsertDialog", resourceCulture);
            }
        }
        
        internal static string AMP_LayersDialog {
            get {
                return ResourceManager.GetString("AMP_LayersDialog", resourceCulture);
            }
        }
        
        internal static string AMP_LengthDialog {
            get {
                return ResourceManager.GetString("AMP_LengthDialog", resourceCulture);
            }
        }
        
        internal static string AMP_LevelDialog {
            get {
                return ResourceManager.GetString("AMP_LevelDialog", resourceCulture);
            }
        }
        
        internal static string AMP_LoadDialog {
            get {
                return ResourceManager.GetString("AMP_LoadDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ModifyDialog {
            get {
                return ResourceManager.GetString("AMP_ModifyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ModifyPlantTypeDialog {
            get {
                return ResourceManager.GetString("AMP_ModifyPlantTypeDialog", resourceCulture);
            }
        }
        
        internal static string AMP_MoveDialog {
            get {
                return ResourceManager.GetString("AMP_MoveDialog", resourceCulture);
            }
        }
        
        internal static string AMP_MoveUpDialog {
            get {
                return ResourceManager.GetString("AMP_MoveUpDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NameDialog {
            get {
                return ResourceManager.GetString("AMP_NameDialog", resourceCulture);
            }
        }
        
        internal static string AMP_New_NewFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_New_NewFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NewElevationDialog {
            get {
                return ResourceManager.GetString("AMP_NewElevationDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NewFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_NewFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NewGradeDialog {
            get {
                return ResourceManager.GetString("AMP_NewGradeDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NewLinearDialog {
            get {
                return ResourceManager.GetString("AMP_NewLinearDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NewRadiusDialog {
            get {
                return ResourceManager.GetString("AMP_NewRadiusDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NewViewScaleDialog {
            get {
                return ResourceManager.GetString("AMP_NewViewScaleDialog", resourceCulture);
            }
        }
        
        internal static string AMP_NumberOfRowsDialog {
            get {
                return ResourceManager.GetString("AMP_NumberOfRowsDialog", resourceCulture);
            }
        }
        
        internal static string AMP_OffsetDialog {
            get {
                return ResourceManager.GetString("AMP_OffsetDialog", resourceCulture);
            }
        }
        
        internal static string AMP_OKDialog {
            get {
                return ResourceManager.GetString("AMP_OKDialog", resourceCulture);
            }
        }
        
        internal static string AMP_OptimizeDialog {
            get {
                return ResourceManager.GetString("AMP_OptimizeDialog", resourceCulture);
            }
        }
        
        internal static string AMP_OverwriteExistingSurfaceSurfaceInfoDialog {
            get {
                return ResourceManager.GetString("AMP_OverwriteExistingSurfaceSurfaceInfoDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ParameterDialog {
            get {
                return ResourceManager.GetString("AMP_ParameterDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ParkingLotFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_ParkingLotFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_PhaseCreatedFamilyParameterSurfaceInfoDialog {
            get {
                return ResourceManager.GetString("AMP_PhaseCreatedFamilyParameterSurfaceInfoDialog", resourceCulture);
            }
        }
        
        internal static string AMP_PickDialog {
            get {
                return ResourceManager.GetString("AMP_PickDialog", resourceCulture);
            }
        }
        
        internal static string AMP_PlaceAlongDialog {
            get {
                return ResourceManager.GetString("AMP_PlaceAlongDialog", resourceCulture);
            }
        }
        
        internal static string AMP_PlantFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_PlantFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_PositioningDialog {
            get {
                return ResourceManager.GetString("AMP_PositioningDialog", resourceCulture);
            }
        }
        
        internal static string AMP_PreserveColorsDialog {
            get {
                return ResourceManager.GetString("AMP_PreserveColorsDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ProjectNameExportXMLDialog {
            get {
                return ResourceManager.GetString("AMP_ProjectNameExportXMLDialog", resourceCulture);
            }
        }
        
        internal static string AMP_RadiusDialog {
            get {
                return ResourceManager.GetString("AMP_RadiusDialog", resourceCulture);
            }
        }
        
        internal static string AMP_RegionNameDialog {
            get {
                return ResourceManager.GetString("AMP_RegionNameDialog", resourceCulture);
            }
        }
        
        internal static string AMP_RemoveDialog {
            get {
                return ResourceManager.GetString("AMP_RemoveDialog", resourceCulture);
            }
        }
        
        internal static string AMP_RetainingWallFamilyDialog {
            get {
                return ResourceManager.GetString("AMP_RetainingWallFamilyDialog", resourceCulture);
            }
        }
        
        internal static string AMP_RFAFileDialog {
            get {
                return ResourceManager.GetString("AMP_RFAFileDialog", resourceCulture);
            }
        }
        
        internal static string AMP_RotateDialog {
            get {
                return ResourceManager.GetString("AMP_RotateDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ScaleFactorDialog {
            get {
                return ResourceManager.GetString("AMP_ScaleFactorDialog", resourceCulture);
            }
        }
        
        internal static string AMP_SearchDialog {
            get {
                return ResourceManager.GetString("AMP_SearchDialog", resourceCulture);
            }
        }
        
        internal static string AMP_SegmentDialog {
            get {
                return ResourceManager.GetString("AMP_SegmentDialog", resourceCulture);
            }
        }
        
        internal static string AMP_Select {
            get {
                return ResourceManager.GetString("AMP_Select", resourceCulture);
            }
        }
        
        internal static string AMP_SelectionSetDialog {
            get {
                return ResourceManager.GetString("AMP_SelectionSetDialog", resourceCulture);
            }
        }
        
        internal static string AMP_SetbackDialog {
            get {
                return ResourceManager.GetString("AMP_SetbackDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ShowDialog {
            get {
                return ResourceManager.GetString("AMP_ShowDialog", resourceCulture);
            }
        }
        
        internal static string AMP_SideDialog {
            get {
                return ResourceManager.GetString("AMP_SideDialog", resourceCulture);
            }
        }
        
        internal static string AMP_SingleDialog {
            get {
                return ResourceManager.GetString("AMP_SingleDialog", resourceCulture);
            }
        }
        
        internal static string AMP_SingleFileDialog {
            get {
                return ResourceManager.GetString("AMP_SingleFileDialog", resourceCulture);
            }
        }
        
        internal static string AMP_SingleRowDialog {
            get {
                return ResourceManager.GetString("AMP_SingleRowDialog", resourceCulture);
            }
        }
        
        internal static string AMP_TabFileDialog {
            get {
                return ResourceManager.GetString("AMP_TabFileDialog", resourceCulture);
            }
        }
        
        internal static string AMP_TextTypeDialog {
            get {
                return ResourceManager.GetString("AMP_TextTypeDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ToposurfaceNameDialog {
            get {
                return ResourceManager.GetString("AMP_ToposurfaceNameDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ToposurfaceToOverwriteSurfaceInfoDialog {
            get {
                return ResourceManager.GetString("AMP_ToposurfaceToOverwriteSurfaceInfoDialog", resourceCulture);
            }
        }
        
        internal static string AMP_UseBiDirectionalAislesDialog {
            get {
                return ResourceManager.GetString("AMP_UseBiDirectionalAislesDialog", resourceCulture);
            }
        }
        
        internal static string AMP_UseExistingHostLineDialog {
            get {
                return ResourceManager.GetString("AMP_UseExistingHostLineDialog", resourceCulture);
            }
        }
        
        internal static string AMP_UseParametersDialog {
            get {
                return ResourceManager.GetString("AMP_UseParametersDialog", resourceCulture);
            }
        }
        
        internal static string AMP_VarianceDialog {
            get {
                return ResourceManager.GetString("AMP_VarianceDialog", resourceCulture);
            }
        }
        
        internal static string AMP_ViewDirectionDialog {
            get {
                return ResourceManager.GetString("AMP_ViewDirectionDialog", resourceCulture);
            }
        }
        
        internal static string AMP_WidthDialog {
            get {
                return ResourceManager.GetString("AMP_WidthDialog", resourceCulture);
            }
        }
        
        internal static string AMP_WindowSelectDialog {
            get {
                return ResourceManager.GetString("AMP_WindowSelectDialog", resourceCulture);
            }
        }
        
        internal static string AnnotateRibbonButton {
            get {
                return ResourceManager.GetString("AnnotateRibbonButton", resourceCulture);
            }
        }
        
        internal static string AnnotateRibbonToolTip {
            get {
                return ResourceManager.GetString("AnnotateRibbonToolTip", resourceCulture);
            }
        }
        
        internal static string AnnotateSiteComponentTransaction {
            get {
                return ResourceManager.GetString("AnnotateSiteComponentTransaction", resourceCulture);
            }
        }
        
        internal static string AnnotateTitleDialog {
            get {
                return ResourceManager.GetString("AnnotateTitleDialog", resourceCulture);
            }
        }
        
        internal static string ArcPickedClosedProjectInnerSlopesMessage {
            get {
                return ResourceManager.GetString("ArcPickedClosedProjectInnerSlopesMessage", resourceCulture);
            }
        }
        
        internal static string AreaAisleWidthGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("AreaAisleWidthGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string AreaBidirectionalAislesGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("AreaBidirectionalAislesGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string AreaDistanceBetweenCenterlinesGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("AreaDistanceBetweenCenterlinesGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string AreaPlantMixFamilyParameter {
            get {
                return ResourceManager.GetString("AreaPlantMixFamilyParameter", resourceCulture);
            }
        }
        
        internal static string AreaRegionParameter {
            get {
                return ResourceManager.GetString("AreaRegionParameter", resourceCulture);
            }
        }
        
        internal static string AreaRowCountGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("AreaRowCountGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string AreaRowSpacingOptionsGenericModelFamilyParameter {
            get {
                return ResourceManager.GetString("AreaRowSpacingOptionsGenericModelFamilyParameter", resourceCulture);
            }
        }
        
        internal static string AreaString {
            get {
                return ResourceManager.GetString("AreaString", resourceCulture);
            }
        }
        
        internal static string AssemblyCodeGenericFamilyParameter {
            get {
                return ResourceManager.GetString("AssemblyCodeGenericFamilyParameter", resourceCulture);
            }
        }
        
        internal static string Assign_Message {
            get {
                return ResourceManager.GetString("Assign_Message", resourceCulture);
            }
        }
        
        internal static string AssignDialog {
            get {
                return ResourceManager.GetString("AssignDialog", resourceCulture);
            }
        }
        
        internal static string AssignPatioWalkTransaction {
            get {
                return ResourceManager.GetString("AssignPatioWalkTransaction", resourceCulture);
            }
        }
        
        internal static string AssignPlantMixTransaction {
            get {
                return ResourceManager.GetString("AssignPlantMixTransaction", resourceCulture);
            }
        }
        
        internal static string AutodeskSiteDesignerForRevitDialog {
            get {
                return ResourceManager.GetString("AutodeskSiteDesignerForRevitDialog", resourceCulture);
            }
        }
        
        internal static string AutoDetectUnit {
            get {
                return ResourceManager.GetString("AutoDetectUnit", resourceCulture);
            }
        }
        
        internal static string AutomaticallyPlaceDialog {
            get {
                return ResourceManager.GetString("AutomaticallyPlaceDialog", resourceCulture);
            }
        }
        
        internal static string AvailableParametersDialog {
            get {
                return ResourceManager.GetString("AvailableParametersDialog", resourceCulture);
            }
        }
        
        internal static string B_AMP_ySharedCoordinatesDialog {
            get {
                return ResourceManager.GetString("B_AMP_ySharedCoordinatesDialog", resourceCulture);
            }
        }
        
        internal static string B_AMP_ySurveyPointsDialog {
            get {
                return ResourceManager.GetString("B_AMP_ySurveyPointsDialog", resourceCulture);
            }
        }
        
        internal static string BackViewDirection {
            get {
                return ResourceManager.GetString("BackViewDirection", resourceCulture);
            }
        }
        
        internal static string BaseSurfaceLinkBrokenMessage {
            get {
                return ResourceManager.GetString("BaseSurfaceLinkBrokenMessage", resourceCulture);
            }
        }
        
        internal static string BaseToposurfaceAlreadySeteMessage {
            get {
                return ResourceManager.GetString("BaseToposurfaceAlreadySeteMessage", resourceCulture);
            }
        }
        
        internal static string BaseToposurfaceCreatedFamilyParameter {
            get {
                return ResourceManager.GetString("BaseToposurfaceCreatedFamilyParameter", resourceCulture);
            }
        }
        
        internal static string BaseToposurfaceString {
            get {
                return ResourceManager.GetString("BaseToposurfaceString", resourceCulture);
            }
        }
        
        internal static string BeginningElevationFamilyParameter {
            get {
                return ResourceManager.GetString("BeginningElevationFamilyParameter", resourceCulture);
            }
        }
        
        internal static string BlackAndWhiteColorMode {
            get {
                return ResourceManager.GetString("BlackAndWhiteColorMode", resourceCulture);
            }
        }
    }
}
