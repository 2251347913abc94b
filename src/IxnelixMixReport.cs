/*
 * Builds a Revit dialog that reports on Generic Model family instances tied to topography
 * subregions or detail filled regions, either as plant mix quantities or as patio/walk volumes.
 * The constructor reads the document's length, area and volume format options, then
 * PopulateReportTree matches each instance to its region and fills m_FamilyRegionList, which is
 * the shared model behind both the tree and every report. Selecting a tree node runs the
 * PopulateTotalAreaInList, PopulatePlantQuantityInList, PopulatePathWalkVolumeInList or
 * PopulatePlantParametersInList methods, which write rows to the list view. Export runs the same
 * methods with m_bExportToFile set, so the rows go into m_ReportLineList and then to a comma or
 * tab delimited file. Export options and the file name are kept in application settings under a
 * prefix taken from the dialog title.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using ADS = Autodesk.Revit;
using ADSDB = Autodesk.Revit.DB;


using Autodesk.Revit.Exceptions;

using ADSUI = Autodesk.Revit.UI;
using ADSElem = Autodesk.Revit.DB.Architecture;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// The dialog shows a three-level tree on the left (family name, then region, then family type)
    /// and a two-column Parameter/Value list on the right; tree text is the only link back to
    /// m_FamilyRegionList, so node text must match the stored names.
    /// </summary>
    public class IxnelixMixReport : BaseDialog
    {
        /// <summary>
        /// A one-way state for the missing-edging warning: it starts at RegionEdgingNotFound, the
        /// path-walk volume calculation moves it to IssueWarning when an edged type meets a region
        /// that is not a subregion, and ReportTreeViewAfterSelect moves it to WarningDisplayed
        /// after showing the message, so the message appears at most once per dialog instance.
        /// </summary>
        public enum RegionEdgingWarning
        {
            RegionEdgingNotFound,
            IssueWarning,
            WarningDisplayed
        };

        private System.Windows.Forms.GroupBox m_MixReportGroupBox;
        private System.Windows.Forms.Button m_CloseButton;
        private System.Windows.Forms.Button m_ExportButton;
        private System.Windows.Forms.TreeView m_ReportTreeView;
        private System.Windows.Forms.ListView m_ReportListView;
        private System.Windows.Forms.Button m_ExportFileButton;
        private System.Windows.Forms.GroupBox m_ExportOptionsGroupBox;
        private System.Windows.Forms.TextBox m_ExportFileTextBox;
        private System.Windows.Forms.Label m_ExportFileLabel;
        private System.Windows.Forms.CheckBox m_ExportFamilyCheckBox;
        private System.Windows.Forms.CheckBox m_ExportRegionCheckBox;
        private System.Windows.Forms.CheckBox m_ExportTypeCheckBox;
        private System.Windows.Forms.RadioButton m_TabExportRadioButton;
        private System.Windows.Forms.RadioButton m_CommaExportRadioButton;
        private Autodesk.Revit.DB.Units m_Units;
        /// <summary>
        /// Chooses between the plant mix and patio/walk branches throughout, and its integer value,
        /// formatted as three digits, is matched against the family's IxnelixID parameter to pick
        /// which instances belong in this report.
        /// </summary>
        private IxnelixID m_CurrentReportType;
        private Autodesk.Revit.ApplicationServices.Application m_CurApplication;
        private ADSDB.Document m_CurrentDocument;
        /// <summary>
        /// One entry per family name, holding that family's types and the regions its instances
        /// were matched to; after PopulateReportTree only families with at least one matched region
        /// remain, and the Find*Index helpers index into this list.
        /// </summary>
        private System.Collections.Generic.List<FamilyRegionContainer> m_FamilyRegionList;
        /// <summary>
        /// Captured once in the constructor and reused for every value formatted in the list and
        /// the export, so unit changes made while the dialog is open are not picked up.
        /// </summary>
        private ADSDB.FormatOptions m_LengthFormatOptions;
        private ADSDB.FormatOptions m_AreaFormatOptions;
        private ADSDB.FormatOptions m_VolumeFormatOptions;
        /// <summary>
        /// Each of these falls back to UST_NONE when the format options cannot supply a symbol, in
        /// which case formatted values carry no unit symbol.
        /// </summary>
        private ADSDB.UnitSymbolType m_LengthUnitSymbolType;
        private ADSDB.UnitSymbolType m_AreaUnitSymbolType;
        private ADSDB.UnitSymbolType m_VolumeUnitSymbolType;
        private List<FamilyParameterTypeWrapper> m_ListOfPlantParameters;
        /// <summary>
        /// Routes PopulateList and AddBlankLine: false sends rows to the list view, true sends them
        /// to m_ReportLineList; it is true only while OnExportButtonClicked runs.
        /// </summary>
        private bool m_bExportToFile;
        /// <summary>
        /// Export buffer, created on the first export and cleared after each file is written, so
        /// every export starts from an empty list.
        /// </summary>
        private List<ExportReportLine> m_ReportLineList;
        /// <summary>
        /// The dialog title with spaces removed, used as the key prefix for every setting read in
        /// InitializeControls and written in SaveSettings.
        /// </summary>
        private string m_strSettingsPrefix;
        private RegionEdgingWarning m_RegionEdgingWarning;
        /// <summary>
        /// Wraps the document transaction used while collecting region data; PopulateReportTree
        /// starts it and rolls it back at the end.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        private ADSDB.DecimalSymbol m_DecimalSymbolType;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// _bDlgStatus comes back true unless no family instance could be matched to a region, in
        /// which case a warning is shown and it is set to false for the caller. InitializeComponent
        /// must run first because every later step sets text or values on the controls it creates.
        /// </summary>
        public IxnelixMixReport(IxnelixID _ReportType, ADSDB.Document _CurDocument, ref bool _bDlgStatus)
        {
            _bDlgStatus = true;

            InitializeComponent();

            EPToolTip.SetToolTip(m_ExportFileButton, EPShared.LocalRM.GetString("LoadFileToolTip"));
            m_CurApplication = _CurDocument.Application;
            m_CurrentDocument = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_CurrentDocument);

            // Get the format options for Length, Area and Volume. We will use it later.
            m_LengthFormatOptions = m_CurrentDocument.GetUnits().GetFormatOptions(ADS.DB.UnitType.UT_Length);
            m_AreaFormatOptions   = m_CurrentDocument.GetUnits().GetFormatOptions(ADS.DB.UnitType.UT_Area);
            m_VolumeFormatOptions = m_CurrentDocument.GetUnits().GetFormatOptions(ADS.DB.UnitType.UT_Volume);

            m_Units = m_CurrentDocument.GetUnits();

            // Getting the current Symbols for Length , Area and Volume .
            try
            {
                m_LengthUnitSymbolType = m_LengthFormatOptions.UnitSymbol;
            }
            catch (ADS.Exceptions.InvalidOperationException)
            {
                m_LengthUnitSymbolType = ADSDB.UnitSymbolType.UST_NONE;
            }

            try
            {
                m_AreaUnitSymbolType = m_AreaFormatOptions.UnitSymbol;
            }
            catch (ADS.Exceptions.InvalidOperationException)
            {
                m_AreaUnitSymbolType = ADSDB.UnitSymbolType.UST_NONE;
            }

            try
            {
                m_VolumeUnitSymbolType = m_VolumeFormatOptions.UnitSymbol;
            }
            catch (ADS.Exceptions.InvalidOperationException)
            {
                m_VolumeUnitSymbolType = ADSDB.UnitSymbolType.UST_NONE;
            }

            m_DecimalSymbolType = m_CurrentDocument.GetUnits().DecimalSymbol;

            // Reset so a new dialog can show the edging warning again.
            m_RegionEdgingWarning = RegionEdgingWarning.RegionEdgingNotFound;



            m_FamilyRegionList = new List<FamilyRegionContainer>();

            // The report type decides the title, which also feeds the group box caption and the
            // settings prefix below, so plant mix and patio/walk reports keep separate stored
            // options.
            m_CurrentReportType = _ReportType;
            if (m_CurrentReportType == IxnelixID.PlantMix)
            {
                this.Text = EPShared.LocalRM.GetString("PlantMixReportDialog");
            }
            else
            {
                this.Text = EPShared.LocalRM.GetString("PatioWalkReportDialog");
            }

            m_MixReportGroupBox.Text = this.Text;
            m_ExportOptionsGroupBox.Text = EPShared.LocalRM.GetString("ExportOptionsDialog");
            m_ExportFamilyCheckBox.Text = EPShared.LocalRM.GetString("E_AMP_xportFamilyInformationDialog");
            m_ExportRegionCheckBox.Text = EPShared.LocalRM.GetString("Export_AMP_RegionInformationDialog");
            m_ExportTypeCheckBox.Text = EPShared.LocalRM.GetString("ExportType_AMP_InformationDialog");
            m_CommaExportRadioButton.Text = EPShared.LocalRM.GetString("AMP_CSVFileDialog");
            m_TabExportRadioButton.Text = EPShared.LocalRM.GetString("AMP_TabFileDialog");
            m_ExportFileLabel.Text = EPShared.LocalRM.GetString("AMP_FileDialog");
            m_ExportButton.Text = EPShared.LocalRM.GetString("AMP_ExportDialog");
            m_CloseButton.Text = EPShared.LocalRM.GetString("AMP_CloseDialog");

            // These are used to save the dialogs position in the ini file.
            m_strSettingsPrefix = this.Text.Replace(" ", "");

            // These are used to populate the dialogs controls with previous values.
            InitializeControls();

            // Each column takes half the list width less two pixels; with the designer width of
            // 312 that is 154 pixels per column.
            m_ReportListView.Columns.Add(EPShared.LocalRM.GetString("Parameter"), (m_ReportListView.Size.Width / 2) - 2, HorizontalAlignment.Left);
            m_ReportListView.Columns.Add(EPShared.LocalRM.GetString("Value"), (m_ReportListView.Size.Width / 2) - 2, HorizontalAlignment.Left);

            m_ListOfPlantParameters = new List<FamilyParameterTypeWrapper>();

            // The parameter list chosen here drives PopulatePlantParametersInList, which shows one
            // row per entry for a selected type.
            if (m_CurrentReportType == IxnelixID.PlantMix)
                m_ListOfPlantParameters = ManagePlants.PlantMixParamenterList();
            else
                m_ListOfPlantParameters = ManagePlants.PatioWalkParamenterList();

            // After this call m_FamilyRegionList holds only families that have at least one
            // matched region, so a count of zero means the report has nothing to show.
            PopulateReportTree();
            if (m_FamilyRegionList.Count <= 0)
            {
                string strWarning;

                strWarning = EPShared.LocalRM.GetString("PlantMixReportNoFamilyMessage");

                // The plant mix message is the default and is replaced only for the patio/walk
                // report.
                if (m_CurrentReportType == IxnelixID.PatioWalk)
                    strWarning = EPShared.LocalRM.GetString("PatiowalkReportNoFamilyMessage");

                RevitMessageBox.Show(strWarning, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                _bDlgStatus = false;
            }
        }
        /// <summary>
        /// Collects candidate regions and Generic Model types, groups the types by family name,
        /// matches each relevant instance to a region through its stored unique id, deletes
        /// unmatched instances inside a transaction that is later rolled back, drops families left
        /// with no regions, and finally builds the tree.
        /// </summary>
        private void PopulateReportTree()
        {
            // Gets all family instances for the Generic Model Family, and
            // tries to match them up to Area Regions
            List<ADSDB.Element> listOfRegions = new List<ADSDB.Element>();
            // Candidate regions of the first kind: topography surfaces whose name matches the
            // localized subregion element name, compared case-insensitively.
            ADSDB.FilteredElementCollector categoryCollector = new ADSDB.FilteredElementCollector(m_CurrentDocument);
            IList<ADSDB.Element> filterCollection = categoryCollector.OfClass(typeof(ADSElem.TopographySurface)).OfCategory(ADSDB.BuiltInCategory.OST_Topography).ToElements();
            foreach (ADSDB.Element topography in filterCollection)
            {
                // Only add Planting Area regions
                if ((topography != null) && ((string.Compare(topography.Name, EPShared.LocalRM.GetString("SubRegionElement"), true) == 0)))
                    listOfRegions.Add(topography);
            }

            // Candidate regions of the second kind: detail components whose name matches the
            // localized filled region element name.
            categoryCollector = new ADSDB.FilteredElementCollector(m_CurrentDocument);
            filterCollection = categoryCollector.WherePasses(new ADSDB.ElementCategoryFilter(ADSDB.BuiltInCategory.OST_DetailComponents)).ToElements();
            foreach (ADSDB.Element topography in filterCollection)
            {
                // Only add Planting Area regions
                if ((topography != null) && (string.Compare(topography.Name, EPShared.LocalRM.GetString("DetailFilledRegionElementName"), true) == 0))
                    listOfRegions.Add(topography);
            }

            // All Generic Model instances are the things to match; all Generic Model types are
            // gathered separately so each family lists every type, even types with no placed
            // instance.
            IList<ADSDB.Element> listOfFamilies;
            categoryCollector = new ADSDB.FilteredElementCollector(m_CurrentDocument);
            listOfFamilies = categoryCollector.OfClass(typeof(ADSDB.FamilyInstance)).OfCategory(ADSDB.BuiltInCategory.OST_GenericModel).ToElements();
            categoryCollector = new ADSDB.FilteredElementCollector(m_CurrentDocument);
            IList<ADSDB.Element> listOfFamilySymbols = categoryCollector.OfClass(typeof(ADSDB.FamilySymbol)).OfCategory(ADSDB.BuiltInCategory.OST_GenericModel).ToElements();

            string strFamilyName = string.Empty;
            bool bExists = false;
            // Groups types by family name without regard to case: a type whose family is already
            // listed is appended to that entry, otherwise a new entry is created. bExists is
            // cleared in the else branch so the next type starts the search fresh.
            foreach (ADSDB.Element familySymbol in listOfFamilySymbols)
            {
                ADSDB.FamilySymbol famSymbol = familySymbol as ADSDB.FamilySymbol;
                    for (int i = 0; i < m_FamilyRegionList.Count; i++)
                    {
                        if (string.Compare(m_FamilyRegionList[i].FamilyName, famSymbol.Family.Name, true) == 0)
                        {
                            m_FamilyRegionList[i].FamilySymbolList.Add(famSymbol);
                            bExists = true;
                            break;
                        }
                    }

                    if (!bExists)
                    {
                        List<ADSDB.FamilySymbol> famSymbolContainerList = new List<ADSDB.FamilySymbol>();
                        famSymbolContainerList.Add(famSymbol);
                        m_FamilyRegionList.Add(new FamilyRegionContainer(famSymbol.Family.Name, famSymbolContainerList));
                    }
                    else
                        bExists = false;
            }

            ADSDB.Parameter parameterFamilyIxnelixID = null;
            ADSDB.Parameter parameterFamilyUnique = null;
            ADSDB.Parameter parameterFamilyRegionName = null;
            string strFamilyRegionName = string.Empty;
            ADSDB.Element topographyToMatch = null;
            RegionContainer newRegionContainer = null;
            ADSDB.Options options = null;

            ADSDB.View3D viewThreeD = null;
            bool bOurView = true;

            //132851: Since the transaction isn't committed, the DB isn't being modified.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("GetFamilyInformationTransaction"));

            foreach (ADSDB.Element Element in listOfFamilies)
            {
                ADSDB.FamilyInstance FamilyInstance = Element as ADSDB.FamilyInstance;
                
                // For an enum value GetHashCode returns its underlying integer, so this compares
                // the instance's category id with the OST_GenericModel category value.
                if ((FamilyInstance != null) && (FamilyInstance.Category != null) && 
                    (FamilyInstance.Category.Id.IntegerValue == ADSDB.BuiltInCategory.OST_GenericModel.GetHashCode()))
                {
                    // The IxnelixID is read from the type, while the unique id and the region name
                    // are read from the instance, so every instance of one type belongs to the
                    // same report kind but can point at a different region.
                    parameterFamilyIxnelixID = FamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);

                    if (parameterFamilyIxnelixID != null)
                    {
                        parameterFamilyUnique = FamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);

                        bool bMatch = false;
                        if (parameterFamilyUnique != null)
                        {
                            // The first candidate whose UniqueId equals the instance's stored
                            // value, ignoring case, becomes the match; instances without the
                            // unique id parameter are never matched.
                            foreach (ADSDB.Element surface in listOfRegions)
                            {
                                string strUniqueID = surface.UniqueId;

                                if (string.Compare(parameterFamilyUnique.AsString(), strUniqueID, true) == 0)
                                {
                                    topographyToMatch = surface;
                                    bMatch = true;
                                    break;
                                }
                            }
                        }

                        // For example a report type with integer value 7 is compared as "007";
                        // instances whose type carries any other id are skipped entirely, matched
                        // or not.
                        if (string.Compare(parameterFamilyIxnelixID.AsString(), Convert.ToInt32(m_CurrentReportType).ToString("000"), true) == 0)
                        {
                            for (int i = 0; i < m_FamilyRegionList.Count; i++)
                            {
                                if (string.Compare(m_FamilyRegionList[i].FamilyName, FamilyInstance.Symbol.Family.Name, true) == 0)
                                {
                                    // An instance of this report kind whose stored region id
                                    // matched no candidate is deleted in its own nested
                                    // transaction, and the family search stops for that instance.
                                    if (!bMatch)
                                    {
                                        // This means we found a Planting Mix/Path Walk item, but it is not matched to a folder, so delete it.
                                        m_TransactionContainer.BeginTransaction();
                                        m_CurrentDocument.Delete(FamilyInstance.Id);
                                        m_TransactionContainer.EndTransaction();
                                        break;
                                    }

                                    // Its a match
                                    if (topographyToMatch == null)
                                        break;

                                    // The region name becomes the tree text for the region node
                                    // and the title used in region export rows.
                                    parameterFamilyRegionName = FamilyInstance.LookupParameter(RevitParameters.RegionNameGenericModelFamilyParameter);
                                    if (parameterFamilyRegionName != null)
                                        strFamilyRegionName = parameterFamilyRegionName.AsString();

                                    newRegionContainer = new RegionContainer(strFamilyRegionName, topographyToMatch);

                                    // Only subregions get a triangle mesh, because the path-walk
                                    // calculation measures edge length and offset area from that
                                    // mesh; filled regions rely only on their computed area
                                    // parameter.
                                    if (string.Compare(topographyToMatch.Name, EPShared.LocalRM.GetString("SubRegionElement"), true) == 0)
                                    {
                                        // The geometry options and the 3D view are created the
                                        // first time a subregion needs its mesh and then reused
                                        // for every later subregion; the view falls back to the
                                        // active view when no 3D view was obtained, and references
                                        // are not computed.
                                        if (options == null)
                                        {
                                            bOurView = RevitUtility.CreateTrue3DViewIfNotPresent(m_CurrentDocument, ref viewThreeD);

                                            // This is done here just once due to performance reasons.
                                            options = m_CurrentDocument.Application.Create.NewGeometryOptions();
                                            if (viewThreeD != null)
                                                options.View = viewThreeD;
                                            else
                                                options.View = m_CurrentDocument.ActiveView;

                                            options.ComputeReferences = false;
                                        }
                                        // Populate MeshTriangleList
                                        newRegionContainer.MeshTriangleList = new MeshTriangleList(topographyToMatch.get_Geometry(options));
                                    }

                                    // The plant mix information is cataloged while iterating this loop
                                    m_FamilyRegionList[i].RegionElementList.Add(newRegionContainer);
                                    break; // This exits us out of searching FamilyList
                                }
                            }
                        }
                    }
                }
            }
            
            if ((viewThreeD != null) && (!bOurView))
            {
                // Need to remove the 3D view since it was created with OUR 3D Name, or we created it for 132851
                m_CurrentDocument.Delete(viewThreeD.Id);
            }
            
            m_TransactionContainer.Rollback();

            // Clean up FamilyList
            for (int i = m_FamilyRegionList.Count - 1; i >= 0; i--)
            {
                if ((m_FamilyRegionList[i].RegionElementList == null) || (m_FamilyRegionList[i].RegionElementList.Count == 0))
                    m_FamilyRegionList.RemoveAt(i);
            }

            // Each family becomes a root node, each matched region a child, and each region node
            // lists every type of the family, not only the types placed in that region.
            FamilySymbolComparer famSymbolComparer = new FamilySymbolComparer();
            TreeNode rootNode = null;
            TreeNode regionNode = null;
            TreeNode famSymbolNode = null;

            ADSDB.Parameter parameterEdgePathWalk;
            ADSDB.FamilySymbol edgeFamSymbol = null;

            for (int i = 0; i < m_FamilyRegionList.Count; i++)
            {
                rootNode = new TreeNode();
                rootNode.Text = m_FamilyRegionList[i].FamilyName;

                for (int j = 0; j < m_FamilyRegionList[i].RegionElementList.Count; j++)
                {
                    regionNode = new TreeNode();
                    regionNode.Text = m_FamilyRegionList[i].RegionElementList[j].RegionName;

                    m_FamilyRegionList[i].FamilySymbolList.Sort(famSymbolComparer);

                    // For patio/walk, the first type whose edge and mowing strip flags are both 1
                    // is moved to the front of the sorted list; for example with sorted types [A,
                    // B, C] where only C has both flags, the list becomes [C, A, B]. A type with
                    // the edge flag alone is not moved.
                    if (m_CurrentReportType == IxnelixID.PatioWalk)
                    {
                        for (int item = 0; item < m_FamilyRegionList[i].FamilySymbolList.Count; item++)
                        {
                            edgeFamSymbol = m_FamilyRegionList[i].FamilySymbolList[item];
                            parameterEdgePathWalk = edgeFamSymbol.LookupParameter(RevitParameters.EdgePathWalkFamilyParameter);

                            if ((parameterEdgePathWalk != null) && (parameterEdgePathWalk.AsInteger() == 1))
                            {
                                parameterEdgePathWalk = edgeFamSymbol.LookupParameter(RevitParameters.MowingStripPathWalkFamilyParameter);
                                if ((parameterEdgePathWalk != null) && (parameterEdgePathWalk.AsInteger() == 1))
                                {
                                    if (item > 0)
                                    {
                                        // Only swap
                                        m_FamilyRegionList[i].FamilySymbolList.RemoveAt(item);
                                        m_FamilyRegionList[i].FamilySymbolList.Insert(0, edgeFamSymbol);
                                    }

                                    break;
                                }
                            }
                        }
                    }

                    for (int item = 0; item < m_FamilyRegionList[i].FamilySymbolList.Count; item++)
                    {
                            famSymbolNode = new TreeNode();
                            famSymbolNode.Text = (m_FamilyRegionList[i].FamilySymbolList[item]).Name;
                            regionNode.Nodes.Add(famSymbolNode);
                    }
                    rootNode.Nodes.Add(regionNode);
                }
                m_ReportTreeView.Nodes.Add(rootNode);
            }
        }

        /// <summary>
        /// Validates the file name, then runs the same row-building methods used for the list view
        /// with m_bExportToFile set, so every row lands in m_ReportLineList; up to three sections
        /// per family are written according to the checkboxes, and the buffer is written out and
        /// cleared at the end.
        /// </summary>
        private void OnExportButtonClicked(object sender, System.EventArgs e)
        {
            if (!ValidateFields())
                return;

            string strParameter = string.Empty;
            int i = -1;
            int j = -1;
            int k = -1;


            if (m_ReportLineList == null)
                m_ReportLineList = new List<ExportReportLine>();

            m_bExportToFile = true;
            double dTotalArea = 0.0;

            for (i = 0; i < m_FamilyRegionList.Count; i++)
            {
                if (m_ExportFamilyCheckBox.Checked)
                {
                    if (m_CurrentReportType == IxnelixID.PlantMix)
                        strParameter = EPShared.LocalRM.GetString("PlantMixString");
                    else
                        strParameter = EPShared.LocalRM.GetString("PatioWalkString");

                    // Family section header row: the dialog title, then the localized Parameter
                    // and Value headings.
                    m_ReportLineList.Add(new ExportReportLine(Text, EPShared.LocalRM.GetString("Parameter"), EPShared.LocalRM.GetString("Value")));
                    // The family section totals the area over all of the family's regions, and
                    // that combined area drives the plant quantity or volume rows that follow.
                    PopulateTotalAreaInList(m_FamilyRegionList[i].RegionElementList, ref dTotalArea, m_FamilyRegionList[i].FamilyName);

                    if (m_CurrentReportType == IxnelixID.PlantMix)
                        PopulatePlantQuantityInList(m_FamilyRegionList[i].FamilySymbolList, m_FamilyRegionList[i].RegionElementList, dTotalArea);
                    else
                        PopulatePathWalkVolumeInList(m_FamilyRegionList[i].FamilySymbolList, m_FamilyRegionList[i].RegionElementList, dTotalArea);

                    AddBlankLine();
                    // PopulateTotalAreaInList assigns the total rather than adding to it, so every
                    // call replaces the previous value.
                    dTotalArea = 0.0;
                }

                if (m_ExportRegionCheckBox.Checked)
                {
                    // Region section: one block per matched region, each with its own area totals
                    // and quantity or volume rows, followed by a blank line.
                    m_ReportLineList.Add(new ExportReportLine(EPShared.LocalRM.GetString("RegionString"), EPShared.LocalRM.GetString("Parameter"), EPShared.LocalRM.GetString("Value")));

                    for (j = 0; j < m_FamilyRegionList[i].RegionElementList.Count; j++)
                    {
                        // Passing the region name as the title puts it only on the first row of
                        // that region's block in the export.
                        PopulateTotalAreaInList(m_FamilyRegionList[i].RegionElementList[j], ref dTotalArea, m_FamilyRegionList[i].RegionElementList[j].RegionName);

                        if (m_CurrentReportType == IxnelixID.PlantMix)
                            PopulatePlantQuantityInList(m_FamilyRegionList[i].FamilySymbolList, m_FamilyRegionList[i].RegionElementList[j], dTotalArea);
                        else
                            PopulatePathWalkVolumeInList(m_FamilyRegionList[i].FamilySymbolList, m_FamilyRegionList[i].RegionElementList[j], dTotalArea);

                        AddBlankLine();
                        dTotalArea = 0.0;
                    }
                }

                if (m_ExportTypeCheckBox.Checked)
                {
                    if (m_CurrentReportType == IxnelixID.PlantMix)
                        strParameter = EPShared.LocalRM.GetString("Plant");
                    else
                        strParameter = EPShared.LocalRM.GetString("MaterialString");

                    // Type section header: the first column is the localized word for plant or
                    // material depending on the report type.
                    m_ReportLineList.Add(new ExportReportLine(strParameter, EPShared.LocalRM.GetString("Parameter"), EPShared.LocalRM.GetString("Value")));

                    for (j = 0; j < m_FamilyRegionList[i].FamilySymbolList.Count; j++)
                    {
                        // The type name is passed as the title so it appears only on the first
                        // parameter row of that type.
                        PopulatePlantParametersInList(m_FamilyRegionList[i].FamilySymbolList[j], (m_FamilyRegionList[i].FamilySymbolList[j]).Name);
                        AddBlankLine();
                    }
                }
            }

            string strDelimiter = string.Empty;
            if (m_CommaExportRadioButton.Checked)
                strDelimiter = ",";
            else
                strDelimiter = "\t";

            // ValidateFields may have appended the extension to the text box, so the path used
            // here is the adjusted one.
            ImportExport.ExportToFile(strDelimiter, m_ExportFileTextBox.Text, m_ReportLineList);

            // Clearing the buffer and dropping the flag returns output to the list view, so tree
            // selections after an export display normally again.
            m_ReportLineList.Clear();
            m_bExportToFile = false;
        }

        /// <summary>
        /// Saves the export options and closes the modal dialog with OK; the dialog position is
        /// saved separately by the FormClosing handler.
        /// </summary>
        private void OnCloseButtonClicked(object sender, System.EventArgs e)
        {
            SaveSettings();
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Maps a root tree node back to its family entry by comparing text without regard to case;
        /// with duplicate names the first entry wins, and -1 means no match.
        /// </summary>
        private int FindRootIndex(TreeNode _RootTreeNode)
        {
            for (int i = 0; i < m_FamilyRegionList.Count; i++)
            {
                if (string.Compare(m_FamilyRegionList[i].FamilyName, _RootTreeNode.Text, true) == 0)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// The range check lets callers pass a -1 root index straight through and get -1 back
        /// instead of an index exception.
        /// </summary>
        private int FindRegionIndex(int nRootIndex, TreeNode _RegionTreeNode)
        {
            if ((nRootIndex >= 0) && (nRootIndex < m_FamilyRegionList.Count))
            {
                for (int i = 0; i < m_FamilyRegionList[nRootIndex].RegionElementList.Count; i++)
                {
                    if (string.Compare(m_FamilyRegionList[nRootIndex].RegionElementList[i].RegionName, _RegionTreeNode.Text, true) == 0)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Looks the type up under the family only, since every region node lists the same set of
        /// types.
        /// </summary>
        private int FindPlantIndex(int nRootIndex, TreeNode _PlantTreeNode)
        {
            if ((nRootIndex >= 0) && (nRootIndex < m_FamilyRegionList.Count))
            {
                for (int i = 0; i < m_FamilyRegionList[nRootIndex].FamilySymbolList.Count; i++)
                {
                    if (string.Compare(m_FamilyRegionList[nRootIndex].FamilySymbolList[i].Name, _PlantTreeNode.Text, true) == 0)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Uses node depth to decide what to show: a root node shows totals and quantities for all
        /// of the family's regions, a first-level node shows them for one region, and a
        /// second-level node shows the parameters of one type.
        /// </summary>
        private void ReportTreeViewAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            int nRootIndex = -1;
            int nRegionIndex = -1;
            int nPlantIndex = -1;

            m_ReportListView.Items.Clear();
            // A root node has no parent; the family totals are built from every region in the
            // family.
            if (m_ReportTreeView.SelectedNode.Parent == null)
            {
                nRootIndex = FindRootIndex(m_ReportTreeView.SelectedNode);
                if (nRootIndex != -1)
                {
                    double dTotalArea = 0;

                    PopulateTotalAreaInList(m_FamilyRegionList[nRootIndex].RegionElementList, ref dTotalArea);
                    if (m_CurrentReportType == IxnelixID.PlantMix)
                        PopulatePlantQuantityInList(m_FamilyRegionList[nRootIndex].FamilySymbolList, m_FamilyRegionList[nRootIndex].RegionElementList, dTotalArea);
                    else
                        PopulatePathWalkVolumeInList(m_FamilyRegionList[nRootIndex].FamilySymbolList, m_FamilyRegionList[nRootIndex].RegionElementList, dTotalArea);
                }
            }
            else if (m_ReportTreeView.SelectedNode.Parent.Parent == null)
            {
                nRootIndex = FindRootIndex(m_ReportTreeView.SelectedNode.Parent);
                nRegionIndex = FindRegionIndex(nRootIndex, m_ReportTreeView.SelectedNode);
                if (nRegionIndex != -1)
                {
                    double dTotalArea = 0;
                    PopulateTotalAreaInList(m_FamilyRegionList[nRootIndex].RegionElementList[nRegionIndex], ref dTotalArea);
                    if (m_CurrentReportType == IxnelixID.PlantMix)
                        PopulatePlantQuantityInList(m_FamilyRegionList[nRootIndex].FamilySymbolList, m_FamilyRegionList[nRootIndex].RegionElementList[nRegionIndex], dTotalArea);
                    else
                        PopulatePathWalkVolumeInList(m_FamilyRegionList[nRootIndex].FamilySymbolList, m_FamilyRegionList[nRootIndex].RegionElementList[nRegionIndex], dTotalArea);
                }
            }
            else
            {
                // A type node reaches its family through its grandparent; the region in between
                // does not affect what is shown.
                nRootIndex = FindRootIndex(m_ReportTreeView.SelectedNode.Parent.Parent);
                nPlantIndex = FindPlantIndex(nRootIndex, m_ReportTreeView.SelectedNode);
                if (nPlantIndex != -1)
                {
                    PopulatePlantParametersInList(m_FamilyRegionList[nRootIndex].FamilySymbolList[nPlantIndex]);
                }
            }

            // Checked after the list is filled, because the volume calculation triggered by this
            // selection is what can move the state to IssueWarning.
            if (m_RegionEdgingWarning == RegionEdgingWarning.IssueWarning)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoLinearFootageMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                m_RegionEdgingWarning = RegionEdgingWarning.WarningDisplayed;
            }
        }

        /// <summary>
        /// Overload for the list view, where no title column is shown.
        /// </summary>
        private void PopulatePlantParametersInList(ADSDB.FamilySymbol _PlantFamilySymbol)
        {
            PopulatePlantParametersInList(_PlantFamilySymbol, string.Empty);
        }

        /// <summary>
        /// Emits one row per entry in m_ListOfPlantParameters except the four bookkeeping
        /// parameters, formatting each value by parameter kind; the title goes on the first emitted
        /// row only, so an export shows the type name once followed by rows with a blank first
        /// column.
        /// </summary>
        private void PopulatePlantParametersInList(ADSDB.FamilySymbol _PlantFamilySymbol, string _strTitle)
        {
            ADSDB.Parameter parameter = null;
            string strValue = string.Empty;

            foreach (FamilyParameterTypeWrapper element in m_ListOfPlantParameters)
            {
                //15114 Do not show these values with Plant Information on the Mix Report; they aren't relevant
                if ((string.Compare(element.ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0) &&
                    (string.Compare(element.ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0) &&
                    (string.Compare(element.ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) != 0) &&
                    (string.Compare(element.ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) != 0)//we don't need to show this Parameter value.
                    )
                {
                    // Get the parameter by name
                    parameter = _PlantFamilySymbol.LookupParameter(element.ParameterName);

                    // Special Case for Unit Cost
                    if (string.Compare(element.ParameterName, RevitParameters.CostGenericFamilyParameter, true) == 0)
                        strValue = ValueConversion.Format("{0:f2}", (parameter != null) ? parameter.AsDouble() : 0.0);
                    else if (m_CurrentReportType == IxnelixID.PlantMix) // Plant mix code
                    {
                        if (string.Compare(element.ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
                        {
                            // Must do the conversion here, since the format string is derived from the dialog box.
                            double dParameter = 0.0;
                            if (parameter != null)
                                dParameter = parameter.AsDouble();

                            // Spacing is stored as a raw length and formatted with the document's
                            // length display units, accuracy and symbol.
                            RevitGeometry.Units_ConvertDoubleToString(dParameter, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref strValue, true);
                        }
                        else if (string.Compare(element.ParameterName, RevitParameters.SpacingMethodPlantMixFamilyParameter, true) == 0)
                        {
                            // A missing spacing method is reported as triangular, the same default
                            // CalcPlantQuantity uses through PopulatePlantQuantityInList.
                            if (parameter != null)
                                strValue = parameter.AsString();
                            else
                                strValue = EPShared.LocalRM.GetString("PlantMixSpacingMethodTriangular");
                        }
                        else if (string.Compare(element.ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
                        {
                            if (parameter != null)
                                strValue = Convert.ToString(parameter.AsDouble());
                            else
                                strValue = "0.0";
                        }
                        else if (parameter != null)
                            strValue = parameter.AsString();
                    }
                    else
                    {
                        // Thickness and edge width are formatted as lengths in the document's
                        // display units, with 0 used when the parameter is missing.
                        if (string.Compare(element.ParameterName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0 ||
                           (string.Compare(element.ParameterName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0))
			            {
				            double dParameter = 0.0;
                            if (parameter != null)
                                dParameter = parameter.AsDouble();

                            RevitGeometry.Units_ConvertDoubleToString(dParameter, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref strValue, true);
			            }
                        else if ((string.Compare(element.ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0) ||
                                (string.Compare(element.ParameterName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0))
                        {
                            // Edge and mowing strip flags are shown as localized No for 0 or a
                            // missing parameter, and Yes for any other integer.
                            if (parameter != null)
                            {
                                int dParameter = parameter.AsInteger();
                                if (dParameter == 0)
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                else
                                    strValue = EPShared.LocalRM.GetString("YesString");
                            }
                            else
                                strValue = EPShared.LocalRM.GetString("NoString");
                        }
                        else if (parameter != null)
                            strValue = parameter.AsString();
                    }
                    PopulateList(_strTitle, element.ParameterName, strValue);

                    // After the first row the title is cleared, so the remaining rows for this
                    // type have an empty first column.
                    if (_strTitle != string.Empty)
                        _strTitle = string.Empty;

                    // Reset so a parameter missing on the type produces an empty value rather than
                    // repeating the previous row's value.
                    strValue = string.Empty;
                }
            }
        }

        /// <summary>
        /// Wraps a single region in a list so the list overloads do the work; this form passes an
        /// empty title.
        /// </summary>
        private void PopulateTotalAreaInList(RegionContainer _RegionContainer, ref double _dTotalArea)
        {
            List<RegionContainer> ListOfRegions = new List<RegionContainer>();
            ListOfRegions.Add(_RegionContainer);
            PopulateTotalAreaInList(ListOfRegions, ref _dTotalArea);
        }

        private void PopulateTotalAreaInList(List<RegionContainer> _ListOfRegions, ref double _dTotalArea)
        {
            PopulateTotalAreaInList(_ListOfRegions, ref _dTotalArea, string.Empty);
        }

        /// <summary>
        /// Single-region form with a title, used for the region section of the export.
        /// </summary>
        private void PopulateTotalAreaInList(RegionContainer _RegionContainer, ref double _dTotalArea, string _strTitle)
        {
            List<RegionContainer> ListOfRegions = new List<RegionContainer>();
            ListOfRegions.Add(_RegionContainer);
            PopulateTotalAreaInList(ListOfRegions, ref _dTotalArea, _strTitle);
        }

        /// <summary>
        /// Adds up filled region area from HOST_AREA_COMPUTED and subregion surface and projected
        /// areas from SURFACE_AREA and PROJECTED_SURFACE_AREA, writes three rows showing
        /// NotAvailable for any sum that is not greater than zero, and returns filled region area
        /// plus projected area; for example filled regions of 120 and a subregion with projected
        /// area 80 and surface area 85 give a total of 200.
        /// </summary>
        private void PopulateTotalAreaInList(List<RegionContainer> _ListOfRegions, ref double _dTotalArea, string _strTitle)
        {
            double dRegionArea = 0.0;
            double dTopographyProjectedArea = 0.0;
            double dTopographySurfaceArea = 0.0;

            string strValue = string.Empty;
            string strParameter = string.Empty;

            foreach(RegionContainer element in _ListOfRegions) {
                // Regions are told apart by element name: filled regions by the localized filled
                // region name, subregions by the localized subregion name; a region matching
                // neither adds nothing.
                if (string.Compare(element.RegionElement.Name, EPShared.LocalRM.GetString("DetailFilledRegionElementName"), true) == 0)
                {
                    if (element.RegionElement.get_Parameter(ADSDB.BuiltInParameter.HOST_AREA_COMPUTED) != null)
                        dRegionArea += element.RegionElement.get_Parameter(ADSDB.BuiltInParameter.HOST_AREA_COMPUTED).AsDouble();
                }
                else if (string.Compare(element.RegionElement.Name, EPShared.LocalRM.GetString("SubRegionElement"), true) == 0)
                {
                    if (element.RegionElement.get_Parameter(ADSDB.BuiltInParameter.SURFACE_AREA) != null)
                    {
                        dTopographySurfaceArea += element.RegionElement.get_Parameter(ADSDB.BuiltInParameter.SURFACE_AREA).AsDouble();
                    }

                    if (element.RegionElement.get_Parameter(ADSDB.BuiltInParameter.PROJECTED_SURFACE_AREA) != null)
                        dTopographyProjectedArea += element.RegionElement.get_Parameter(ADSDB.BuiltInParameter.PROJECTED_SURFACE_AREA).AsDouble();
                }
            }

            strParameter = EPShared.LocalRM.GetString("RegionString") + " " + EPShared.LocalRM.GetString("AreaRegionParameter");
            if (RevitDefines.GT(dRegionArea, 0.0))
                RevitGeometry.Units_ConvertDoubleToString(dRegionArea, m_AreaFormatOptions.DisplayUnits, m_AreaFormatOptions.Accuracy, m_AreaUnitSymbolType, m_Units, ref strValue, true);
            else
                strValue = EPShared.LocalRM.GetString("NotAvailableString");

            // Only the first of the three rows carries the title.
            PopulateList(_strTitle, strParameter, strValue);

            strParameter = EPShared.LocalRM.GetString("SubRegionString") + " " + EPShared.LocalRM.GetString("ProjectedAreaSubRegionParameter");
            if (RevitDefines.GT(dTopographyProjectedArea, 0.0))
                RevitGeometry.Units_ConvertDoubleToString(dTopographyProjectedArea, m_AreaFormatOptions.DisplayUnits, m_AreaFormatOptions.Accuracy, m_AreaUnitSymbolType, m_Units, ref strValue, true);
            else
                strValue = EPShared.LocalRM.GetString("NotAvailableString");

            PopulateList(strParameter, strValue);

            strParameter = EPShared.LocalRM.GetString("SubRegionString") + " " + EPShared.LocalRM.GetString("SurfaceAreaSubRegionParameter");
            if (RevitDefines.GT(dTopographySurfaceArea, 0.0))
                RevitGeometry.Units_ConvertDoubleToString(dTopographySurfaceArea, m_AreaFormatOptions.DisplayUnits, m_AreaFormatOptions.Accuracy, m_AreaUnitSymbolType, m_Units, ref strValue, true);
            else
                strValue = EPShared.LocalRM.GetString("NotAvailableString");

            PopulateList(strParameter, strValue);

            // Since either a Region or SubRegion will only exist, we can sum this way to get the correct Total Area
            // Also note we want to use Project area since we use same value as cut and fill functionality. Regions will use the same value as well believe it or not.
            _dTotalArea = dRegionArea + dTopographyProjectedArea;
        }

        /// <summary>
        /// Wraps a single region in a list so the region section and a region selection reuse the
        /// list form.
        /// </summary>
        private void PopulatePathWalkVolumeInList(List<ADSDB.FamilySymbol> _ListOfFamilies, RegionContainer _RegionContainer, double _dTotalArea)
        {
            List<RegionContainer> ListOfRegions = new List<RegionContainer>();
            ListOfRegions.Add(_RegionContainer);
            PopulatePathWalkVolumeInList(_ListOfFamilies, ListOfRegions, _dTotalArea);
        }

        /// <summary>
        /// For each type, volume is the total area times the type's thickness; when the type has
        /// its edge flag set, the mowing strip area on each subregion (mesh area minus the mesh
        /// area offset by the edge width) times thickness is subtracted. For example an area of 200
        /// and thickness 0.5 give 100, and a subregion area of 200 with an offset area of 170 gives
        /// a strip of 30, so the volume is 100 - 15 = 85.
        /// </summary>
        private void PopulatePathWalkVolumeInList(List<ADSDB.FamilySymbol> _ListOfFamilies, List<RegionContainer> _ListOfRegions, double _dTotalArea)
        {
            double dThickness = 0.0;
            double dFamilyVolume = 0.0;
            double dPathWalkSurfaceArea = 0.0;
            double dModifiedEdgeWidth = 0.0;
            double dPathWalkLinearFootage = 0.0;
            double dMowingStripArea = 0.0;
            double dSubRegionArea = 0.0;
            double dMowingStripModifiedArea = 0.0;
            double dMowingStripVolume = 0.0;
            int nEdge = 0;
            int nMowingStrip = 0;
            string strParameter = string.Empty;
            string strValue = string.Empty;

            ADSDB.FamilySymbol famSymbol = null;
            ADSDB.Parameter parameter = null;

            // The summary totals (edge length, strip area and strip volume) carry across all
            // types, while each type's volume row is computed separately.
            foreach (ADSDB.FamilySymbol element in _ListOfFamilies)
            {
                famSymbol = element;
				if (famSymbol != null)
				{
                    parameter = famSymbol.LookupParameter(RevitParameters.EdgePathWalkFamilyParameter);
					if (parameter != null )
						nEdge = parameter.AsInteger();
					else
						nEdge = 0;

					parameter = famSymbol.LookupParameter(RevitParameters.ThicknessPathWalkFamilyParameter);
					if (parameter != null )
						dThickness = parameter.AsDouble();
					else
						dThickness = 0.0;

					// Every type is charged the full area, so with several types their volume rows
					// together count the area once per type.
					dFamilyVolume = _dTotalArea * dThickness;

					// Edge width is read only when both the edge and mowing strip flags are 1;
					// otherwise it stays 0 from the per-type reset, and the strip subtraction
					// below is skipped.
					if (nEdge == 1)
					{
						parameter = famSymbol.LookupParameter(RevitParameters.MowingStripPathWalkFamilyParameter);
						if (parameter != null)
							nMowingStrip = parameter.AsInteger();
						else
							nMowingStrip = 0;

						if (nMowingStrip == 1)
						{
							parameter = famSymbol.LookupParameter(RevitParameters.EdgeWidthPathWalkFamilyParameter);
							if (parameter != null)
								dModifiedEdgeWidth = parameter.AsDouble();
							else
								dModifiedEdgeWidth = 0.0;
						}
					}

					if (nEdge == 1)
					{
						double dFamilyMowingStripArea = 0.0;
						// Subregions add their edge length and, when both thickness and edge width
						// are positive, their strip area; any other kind of region only raises the
						// edging warning the first time it is seen.
						foreach (RegionContainer innerElement in _ListOfRegions)
                        {
                            if (string.Compare(innerElement.RegionElement.Name, EPShared.LocalRM.GetString("SubRegionElement"),true) == 0)
                            {
                                    // Edge length is taken from the leg list of the subregion
                                    // mesh; despite its name, dPathWalkSurfaceArea accumulates
                                    // these lengths and is later shown with length units.
                                    dPathWalkLinearFootage = RevitGeometry.eplGeoE_CalcLegListLength(innerElement.MeshTriangleList.Leg);
                                    dPathWalkSurfaceArea += dPathWalkLinearFootage;

                                    if ((RevitDefines.GT(dThickness, 0.0)) && (RevitDefines.GT(dModifiedEdgeWidth, 0.0)))
                                    {
                                        dSubRegionArea = innerElement.MeshTriangleList.Area();
                                        dMowingStripModifiedArea = innerElement.MeshTriangleList.OffsetArea(dModifiedEdgeWidth);
                                        dMowingStripArea += dSubRegionArea - dMowingStripModifiedArea;
                                        dFamilyMowingStripArea += dSubRegionArea - dMowingStripModifiedArea;
                                    }
                            }
                            else if (m_RegionEdgingWarning == RegionEdgingWarning.RegionEdgingNotFound)
                                m_RegionEdgingWarning = RegionEdgingWarning.IssueWarning;
                        }

                        // The volume subtracted here uses only this family's own mowing-strip
                        // area; dMowingStripArea keeps the running total for the summary lines.
                        dMowingStripVolume = dMowingStripArea * dThickness;
                        dFamilyVolume -= dFamilyMowingStripArea * dThickness;
                    }

                    // Cleared per type so one edged type's mowing strip settings do not carry into
                    // the next type.
                    nMowingStrip = 0;
                    dModifiedEdgeWidth = 0;

                    // Each type gets a volume row labelled with its name, showing NotAvailable
                    // when the volume is not greater than zero.
                    strParameter = (element).Name + " " + EPShared.LocalRM.GetString("VolumeString");
                    if (RevitDefines.GT(dFamilyVolume, 0.0))
                        RevitGeometry.Units_ConvertDoubleToString(dFamilyVolume, m_VolumeFormatOptions.DisplayUnits, m_VolumeFormatOptions.Accuracy, m_VolumeUnitSymbolType, m_Units, ref strValue, true);
                    else
                        strValue = EPShared.LocalRM.GetString("NotAvailableString");

                    PopulateList(strParameter, strValue);

                }
            }

            // The three summary rows appear only when their totals are positive, so a report with
            // no edged types shows only the per-type volume rows.
            if (RevitDefines.GT(dPathWalkSurfaceArea, 0.0))
            {
                RevitGeometry.Units_ConvertDoubleToString(dPathWalkSurfaceArea, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref strValue, true);
                strParameter = EPShared.LocalRM.GetString("EdgePathWalkFamilyParameter") + " " + EPShared.LocalRM.GetString("LengthString");
                PopulateList(strParameter, strValue);
            }

            if (RevitDefines.GT(dMowingStripArea, 0.0))
            {
                RevitGeometry.Units_ConvertDoubleToString(dMowingStripArea, m_AreaFormatOptions.DisplayUnits, m_AreaFormatOptions.Accuracy, m_AreaUnitSymbolType, m_Units, ref strValue, true);
                strParameter = EPShared.LocalRM.GetString("MowingStripPathWalkFamilyParameter") + " " + EPShared.LocalRM.GetString("AreaString");
                PopulateList(strParameter, strValue);
            }

            if (RevitDefines.GT(dMowingStripVolume, 0.0))
            {
                RevitGeometry.Units_ConvertDoubleToString(dMowingStripVolume, m_VolumeFormatOptions.DisplayUnits, m_VolumeFormatOptions.Accuracy, m_VolumeUnitSymbolType, m_Units, ref strValue, true);
                strParameter = EPShared.LocalRM.GetString("MowingStripPathWalkFamilyParameter") + " " + EPShared.LocalRM.GetString("VolumeString");
                PopulateList(strParameter, strValue);
            }
        }

        /// <summary>
        /// Wraps a single region in a list; _dTotalArea has already been computed for that region
        /// by the caller.
        /// </summary>
        private void PopulatePlantQuantityInList(List<ADSDB.FamilySymbol> _ListOfFamilies, RegionContainer _RegionContainer, double _dTotalArea)
        {
            List<RegionContainer> ListOfRegions = new List<RegionContainer>();
            ListOfRegions.Add(_RegionContainer);
            PopulatePlantQuantityInList(_ListOfFamilies, ListOfRegions, _dTotalArea);
        }
        
        /// <summary>
        /// For each type reads the percentage, spacing and spacing method, with 0, 0 and triangular
        /// as defaults, and writes one quantity row computed from the shared total area.
        /// </summary>
        private void PopulatePlantQuantityInList(List<ADSDB.FamilySymbol> _ListOfFamilies, List<RegionContainer> _ListOfRegions, double _dTotalArea)
        {
            double dPercent = 0.0;
            double dSpacing = 0.0;
            string strMethod = string.Empty;
            int nQuantity = 0;

            ADSDB.FamilySymbol famSymbol = null;
            ADSDB.Parameter parameter = null;

            foreach (ADSDB.FamilySymbol element in _ListOfFamilies)
            {
                famSymbol = element;
                if (famSymbol != null)
                {
                    parameter = famSymbol.LookupParameter(RevitParameters.PercentagePlantMixFamilyParameter);
                    if (parameter != null)
                        dPercent = parameter.AsDouble();
                    else
                        dPercent = 0.0;

                    parameter = famSymbol.LookupParameter(RevitParameters.PlantSpacingPlantMixFamilyParameter);
                    if (parameter != null)
                        dSpacing = parameter.AsDouble();
                    else
                        dSpacing = 0.0;

                    parameter = famSymbol.LookupParameter(RevitParameters.SpacingMethodPlantMixFamilyParameter);
                    if (parameter != null)
                        strMethod = parameter.AsString();
                    else
                        strMethod = EPShared.LocalRM.GetString("PlantMixSpacingMethodTriangular");

                    nQuantity = CalcPlantQuantity(strMethod, dSpacing, dPercent, _dTotalArea);

                    // The quantity is formatted as a whole number with no separators, labelled
                    // with the localized QuantityOf text and the type name.
                    PopulateList(EPShared.LocalRM.GetString("QuantityOfString") + " " + element.Name, nQuantity.ToString("0"));
                }
            }
        }

        /// <summary>
        /// Computes a base count from the total area and the spacing method, then scales it by the
        /// percentage and truncates, never returning less than 1. For example an area of 100 with
        /// spacing 2: triangular gives 100 / (2 * 0.87 * 2) = 28.7, truncated to 28, and at 50
        /// percent gives 14; square gives 100 / 4 = 25, and at 50 percent 12.5 truncates to 12.
        /// </summary>
        private int CalcPlantQuantity(string _strMethod, double _dSpacing, double _dPercent, double _dTotalArea)
        {
            int nQuantity = 1;
            if (string.Compare(_strMethod, EPShared.LocalRM.GetString("PlantMixSpacingMethodTriangular"), true) == 0)
            {
                nQuantity = (int)(_dTotalArea / (_dSpacing * 0.87 * _dSpacing));
            }
            else if (string.Compare(_strMethod, EPShared.LocalRM.GetString("PlantMixSpacingMethodSquare"), true) == 0)
            {
                nQuantity = (int)(_dTotalArea / (_dSpacing * _dSpacing));
            }
            else if (string.Compare(_strMethod, EPShared.LocalRM.GetString("AreaPlantMixFamilyParameter"), true) == 0)
            {
                double dTotalArea = _dTotalArea;
                string strValue = string.Empty;
                RevitGeometry.Units_ConvertDoubleToString(dTotalArea, m_AreaFormatOptions.DisplayUnits, m_AreaFormatOptions.Accuracy, ADSDB.UnitSymbolType.UST_NONE, m_Units, ref strValue, true);
                if (strValue != string.Empty)
                    dTotalArea = ValueConversion.ToDouble(strValue);

                nQuantity = (int)dTotalArea;
                if (RevitDefines.GT(dTotalArea, nQuantity))
                    ++nQuantity;
            }

            // An unrecognized method keeps the base of 1, so for example 50 percent gives 1 * 50 *
            // 0.01 = 0.5, which truncates to 0 and is then raised to 1 below.
            nQuantity = (int)(nQuantity * _dPercent * 0.01);
            if (nQuantity < 1)
                nQuantity = 1;

            return nQuantity;
        }

        /// <summary>
        /// Lets the user pick the export path; the filter follows the chosen delimiter, and the
        /// chosen name is only placed in the text box, with checks left to ValidateFields at export
        /// time.
        /// </summary>
        private void OnExportFileButtonClick(object sender, System.EventArgs e)
        {

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            
            if (m_CommaExportRadioButton.Checked)
                saveFileDialog.Filter = ApplicationUtility.GetString("CSVAndTxtFilePickerFilter");
            else
                saveFileDialog.Filter = ApplicationUtility.GetString("TxtFilePickerFilter");

            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_ExportFileTextBox.Text = saveFileDialog.FileName;
                m_ExportFileTextBox.Focus();
            }
        }

        /// <summary>
        /// Blank separator lines exist only in the export; the list view gets none.
        /// </summary>
        private void AddBlankLine()
        {
            if (m_bExportToFile)
              m_ReportLineList.Add(new ExportReportLine());
        }

        private void PopulateList(string _strParameter, string _strValue)
        {
            PopulateList(string.Empty, _strParameter, _strValue);
        }

        /// <summary>
        /// In list view mode the level is dropped and the parameter name serves as the item key,
        /// text and Tag, with the value as its sub-item; in export mode all three columns are kept
        /// as one report line.
        /// </summary>
        private void PopulateList(string _strLevel, string _strParameter, string _strValue)
        {
            if (!m_bExportToFile)
            {
                ListViewItem curItem =  m_ReportListView.Items.Add(_strParameter, _strParameter, string.Empty);
                curItem.Tag = _strParameter;
                curItem.SubItems.Add(_strValue);
            }
            else
                m_ReportLineList.Add(new ExportReportLine(_strLevel, _strParameter, _strValue));
        }

        /// <summary>
        /// Requires a non-empty path whose directory part exists, and appends .csv or .txt when the
        /// text does not already contain that extension; for example "C:\Reports\mix" with comma
        /// output becomes "C:\Reports\mix.csv" when C:\Reports exists.
        /// </summary>
        private bool ValidateFields()
        {
            string strFile = m_ExportFileTextBox.Text;
            if (string.IsNullOrEmpty(strFile))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("SpecifyFolderFileNameMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_ExportFileTextBox.Focus();
                return false;
            }

            string strExtension = string.Empty;
            if (m_CommaExportRadioButton.Checked)
                strExtension = ".csv";
            else
                strExtension = ".txt";

            // The extension test looks for the extension anywhere in the text, case-sensitively,
            // so a path that contains it in a folder name is not given an extension.
            if (m_ExportFileTextBox.Text.IndexOf(strExtension) < 0)
            {
                // A path with no separator, or whose first separator is at position 0, is
                // rejected, so bare file names are not accepted.
                if ((m_ExportFileTextBox.Text.IndexOf("\\") > 0) || (m_ExportFileTextBox.Text.IndexOf("/") > 0))
                {
                    int nIndex = -1;
                    // When the text contains a backslash after position 0, the last backslash is
                    // used as the end of the directory even if a forward slash comes later.
                    if (m_ExportFileTextBox.Text.IndexOf("\\") > 0)
                        nIndex = m_ExportFileTextBox.Text.LastIndexOf("\\");
                    else if (m_ExportFileTextBox.Text.IndexOf("/") > 0)
                        nIndex = m_ExportFileTextBox.Text.LastIndexOf("/");

                    if (Directory.Exists(m_ExportFileTextBox.Text.Substring(0, nIndex)))
                        m_ExportFileTextBox.Text += strExtension;
                    else
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                if ((m_ExportFileTextBox.Text.IndexOf("\\") > 0) || (m_ExportFileTextBox.Text.IndexOf("/") > 0))
                {
                    int nIndex = -1;
                    if (m_ExportFileTextBox.Text.IndexOf("\\") > 0)
                        nIndex = m_ExportFileTextBox.Text.LastIndexOf("\\");
                    else if (m_ExportFileTextBox.Text.IndexOf("/") > 0)
                        nIndex = m_ExportFileTextBox.Text.LastIndexOf("/");

                    if (!Directory.Exists(m_ExportFileTextBox.Text.Substring(0, nIndex)))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Restores the dialog position and the last export options; the delimiter defaults to
        /// comma and the three sections default to unchecked, and each is changed only when a
        /// stored value exists.
        /// </summary>
        private void InitializeControls()
        {
            int nValue = 0;
            string strValue = string.Empty;

            GetDialogPosition();

            m_CommaExportRadioButton.Checked = true;
            // Any stored value other than 0 selects tab output, matching SaveSettings, which
            // writes 0 for comma and 1 for tab.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ExportOption", ref nValue))
            {
                if (nValue == 0)
                    m_CommaExportRadioButton.Checked = true;
                else
                    m_TabExportRadioButton.Checked = true;
            }

            m_ExportFamilyCheckBox.Checked = false;
            // Checkbox settings are stored as 0 or 1, and only 1 checks the box.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ExportFamilyOption", ref nValue)
                && (nValue == 1))
            {
                m_ExportFamilyCheckBox.Checked = true;
            }

            m_ExportTypeCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ExportTypeOption", ref nValue)
                && (nValue == 1))
            {
                m_ExportTypeCheckBox.Checked = true;
            }

            m_ExportRegionCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ExportRegionOption", ref nValue)
                && (nValue == 1))
            {
                m_ExportRegionCheckBox.Checked = true;
            }

            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ExportFileName", ref strValue))
            {
                m_ExportFileTextBox.Text = strValue;
            }
        }
        


        /// <summary>
        /// Writes back the values InitializeControls reads, using the same prefixed keys and the
        /// same 0 and 1 encoding.
        /// </summary>
        private void SaveSettings()
        {
            int nValue = 0;
            if (m_CommaExportRadioButton.Checked)
                nValue = 0;
            else
                nValue = 1;

            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportOption", nValue);
            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportFamilyOption", Convert.ToInt32(m_ExportFamilyCheckBox.Checked));
            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportTypeOption", Convert.ToInt32(m_ExportTypeCheckBox.Checked));
            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportRegionOption", Convert.ToInt32(m_ExportRegionCheckBox.Checked));

            // An empty file name is not saved, so clearing the box leaves the previously stored
            // path in the settings.
            if (m_ExportFileTextBox.Text != string.Empty)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportFileName", m_ExportFileTextBox.Text);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Saves the dialog position on every close path, including the Close button and the Escape
        /// key through CancelButton.
        /// </summary>
        private void OnIxnelixMixReportClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are released here; the base dialog handles the rest
            // of the cleanup.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MixReportGroupBox = new System.Windows.Forms.GroupBox();
            this.m_ReportListView = new System.Windows.Forms.ListView();
            this.m_ReportTreeView = new System.Windows.Forms.TreeView();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.m_ExportButton = new System.Windows.Forms.Button();
            this.m_ExportFileButton = new System.Windows.Forms.Button();
            this.m_ExportOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_TabExportRadioButton = new System.Windows.Forms.RadioButton();
            this.m_CommaExportRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ExportTypeCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExportRegionCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExportFamilyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExportFileTextBox = new System.Windows.Forms.TextBox();
            this.m_ExportFileLabel = new System.Windows.Forms.Label();
            this.m_MixReportGroupBox.SuspendLayout();
            this.m_ExportOptionsGroupBox.SuspendLayout();
            this.SuspendLayout();

            // 
            // m_MixReportGroupBox
            // 
            this.m_MixReportGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MixReportGroupBox.Controls.Add(this.m_ReportListView);
            this.m_MixReportGroupBox.Controls.Add(this.m_ReportTreeView);
            this.m_MixReportGroupBox.Location = new System.Drawing.Point(12, 5);
            this.m_MixReportGroupBox.Name = "m_MixReportGroupBox";
            this.m_MixReportGroupBox.Size = new System.Drawing.Size(532, 311);
            this.m_MixReportGroupBox.TabIndex = 0;
            this.m_MixReportGroupBox.TabStop = false;
            this.m_MixReportGroupBox.Text = "Plant Mix Report";
            // 
            // m_ReportListView
            // 
            this.m_ReportListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ReportListView.Location = new System.Drawing.Point(214, 16);
            this.m_ReportListView.MultiSelect = false;
            this.m_ReportListView.Name = "m_ReportListView";
            this.m_ReportListView.Size = new System.Drawing.Size(312, 288);
            this.m_ReportListView.TabIndex = 1;
            this.m_ReportListView.UseCompatibleStateImageBehavior = false;
            this.m_ReportListView.View = System.Windows.Forms.View.Details;
            // 
            // m_ReportTreeView
            // 
            this.m_ReportTreeView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ReportTreeView.Location = new System.Drawing.Point(6, 16);
            this.m_ReportTreeView.Name = "m_ReportTreeView";
            this.m_ReportTreeView.Size = new System.Drawing.Size(202, 288);
            this.m_ReportTreeView.TabIndex = 0;
            this.m_ReportTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ReportTreeViewAfterSelect);
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CloseButton.Location = new System.Drawing.Point(468, 419);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(76, 23);
            this.m_CloseButton.TabIndex = 3;
            this.m_CloseButton.Text = "&Close";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClicked);
            // 
            // m_ExportButton
            // 
            this.m_ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExportButton.Location = new System.Drawing.Point(386, 419);
            this.m_ExportButton.Name = "m_ExportButton";
            this.m_ExportButton.Size = new System.Drawing.Size(76, 23);
            this.m_ExportButton.TabIndex = 2;
            this.m_ExportButton.Text = "&Export";
            this.m_ExportButton.UseVisualStyleBackColor = true;
            this.m_ExportButton.Click += new System.EventHandler(this.OnExportButtonClicked);
            // 
            // m_ExportFileButton
            // 
            this.m_ExportFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExportFileButton.Location = new System.Drawing.Point(502, 64);
            this.m_ExportFileButton.Name = "m_ExportFileButton";
            this.m_ExportFileButton.Size = new System.Drawing.Size(24, 20);
            this.m_ExportFileButton.TabIndex = 7;
            this.m_ExportFileButton.TabStop = false;
            this.m_ExportFileButton.Text = "...";
            this.m_ExportFileButton.UseVisualStyleBackColor = true;
            this.m_ExportFileButton.Click += new System.EventHandler(this.OnExportFileButtonClick);
            // 
            // m_ExportOptionsGroupBox
            // 
            this.m_ExportOptionsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_TabExportRadioButton);
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_CommaExportRadioButton);
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_ExportTypeCheckBox);
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_ExportRegionCheckBox);
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_ExportFamilyCheckBox);
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_ExportFileTextBox);
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_ExportFileButton);
            this.m_ExportOptionsGroupBox.Controls.Add(this.m_ExportFileLabel);
            this.m_ExportOptionsGroupBox.Location = new System.Drawing.Point(12, 320);
            this.m_ExportOptionsGroupBox.Name = "m_ExportOptionsGroupBox";
            this.m_ExportOptionsGroupBox.Size = new System.Drawing.Size(532, 93);
            this.m_ExportOptionsGroupBox.TabIndex = 1;
            this.m_ExportOptionsGroupBox.TabStop = false;
            this.m_ExportOptionsGroupBox.Text = "Export Options";
            // 
            // m_TabExportRadioButton
            // 
            this.m_TabExportRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_TabExportRadioButton.AutoSize = true;
            this.m_TabExportRadioButton.Location = new System.Drawing.Point(181, 42);
            this.m_TabExportRadioButton.Name = "m_TabExportRadioButton";
            this.m_TabExportRadioButton.Size = new System.Drawing.Size(139, 17);
            this.m_TabExportRadioButton.TabIndex = 4;
            this.m_TabExportRadioButton.TabStop = true;
            this.m_TabExportRadioButton.Text = "&Tab Delimited (Text File)";
            this.m_TabExportRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_CommaExportRadioButton
            // 
            this.m_CommaExportRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_CommaExportRadioButton.AutoSize = true;
            this.m_CommaExportRadioButton.Location = new System.Drawing.Point(6, 42);
            this.m_CommaExportRadioButton.Name = "m_CommaExportRadioButton";
            this.m_CommaExportRadioButton.Size = new System.Drawing.Size(155, 17);
            this.m_CommaExportRadioButton.TabIndex = 3;
            this.m_CommaExportRadioButton.TabStop = true;
            this.m_CommaExportRadioButton.Text = "&Comma Delimited (Text File)";
            this.m_CommaExportRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_ExportTypeCheckBox
            // 
            this.m_ExportTypeCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ExportTypeCheckBox.AutoSize = true;
            this.m_ExportTypeCheckBox.Location = new System.Drawing.Point(361, 19);
            this.m_ExportTypeCheckBox.Name = "m_ExportTypeCheckBox";
            this.m_ExportTypeCheckBox.Size = new System.Drawing.Size(138, 17);
            this.m_ExportTypeCheckBox.TabIndex = 2;
            this.m_ExportTypeCheckBox.Text = "Export Type Information";
            this.m_ExportTypeCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_ExportRegionCheckBox
            // 
            this.m_ExportRegionCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ExportRegionCheckBox.AutoSize = true;
            this.m_ExportRegionCheckBox.Location = new System.Drawing.Point(181, 19);
            this.m_ExportRegionCheckBox.Name = "m_ExportRegionCheckBox";
            this.m_ExportRegionCheckBox.Size = new System.Drawing.Size(148, 17);
            this.m_ExportRegionCheckBox.TabIndex = 1;
            this.m_ExportRegionCheckBox.Text = "Export Region Information";
            this.m_ExportRegionCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_ExportFamilyCheckBox
            // 
            this.m_ExportFamilyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ExportFamilyCheckBox.AutoSize = true;
            this.m_ExportFamilyCheckBox.Location = new System.Drawing.Point(6, 19);
            this.m_ExportFamilyCheckBox.Name = "m_ExportFamilyCheckBox";
            this.m_ExportFamilyCheckBox.Size = new System.Drawing.Size(143, 17);
            this.m_ExportFamilyCheckBox.TabIndex = 0;
            this.m_ExportFamilyCheckBox.Text = "Export Family Information";
            this.m_ExportFamilyCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_ExportFileTextBox
            // 
            this.m_ExportFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExportFileTextBox.Location = new System.Drawing.Point(58, 65);
            this.m_ExportFileTextBox.Name = "m_ExportFileTextBox";
            this.m_ExportFileTextBox.Size = new System.Drawing.Size(438, 20);
            this.m_ExportFileTextBox.TabIndex = 6;
            // 
            // m_ExportFileLabel
            // 
            this.m_ExportFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ExportFileLabel.AutoSize = true;
            this.m_ExportFileLabel.Location = new System.Drawing.Point(6, 68);
            this.m_ExportFileLabel.Name = "m_ExportFileLabel";
            this.m_ExportFileLabel.Size = new System.Drawing.Size(26, 13);
            this.m_ExportFileLabel.TabIndex = 5;
            this.m_ExportFileLabel.Text = "Fi&le:";
            //
            // IxnelixMixReport
            // 
            this.AcceptButton = this.m_ExportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 454);
            this.CancelButton = this.m_CloseButton;
            this.Controls.Add(this.m_ExportOptionsGroupBox);
            this.Controls.Add(this.m_ExportButton);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_MixReportGroupBox);
            this.MinimumSize = new System.Drawing.Size(564, 481);
            this.Name = "IxnelixMixReport";
            this.Text = "Plant Mix Report";
            this.FormClosing += new FormClosingEventHandler(this.OnIxnelixMixReportClosing);
            this.m_MixReportGroupBox.ResumeLayout(false);
            this.m_ExportOptionsGroupBox.ResumeLayout(false);
            this.m_ExportOptionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
