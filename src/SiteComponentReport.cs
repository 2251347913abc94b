/*
 * Builds a modal report of the project's site components: at construction it reads every
 * component, takes a length from its draped leg and volumes and areas from the masses its
 * placements name, sorts them, and hangs them in a kind, family, type and name tree whose nodes
 * each carry the components beneath them. Selecting a node sums its list into the list view.
 * Export walks the same tree through the same summing code with m_bExportToFile set, so rows go to
 * m_ReportLineList and then to a delimited file. Options persist in settings under a prefix made
 * from the dialog title.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using ADS = Autodesk.Revit;
using ADSDB = Autodesk.Revit.DB;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// The site component report, the SITES counterpart of IxnelixMixReport: the project's site
    /// components by kind, family, type and chain in a tree, and for the selected node the length
    /// of its components and the volumes and areas of their masses, exported as the mix report
    /// exports.
    /// </summary>
    public class SiteComponentReport : BaseDialog
    {
        /// <summary>
        /// What is reported of one component (one chain of placements).
        /// </summary>
        private class SiteComponentValues
        {
            public IxnelixID Kind;
            public string KindName;
            public string FamilyName;
            public string TypeName;
            public string Name;
            /// <summary>
            /// Length of the chain's leg in internal units; stays 0 when no leg could be built.
            /// </summary>
            public double Length;
            /// <summary>
            /// Tells a real zero length apart from no leg at all, so totals can show not available
            /// instead of 0.
            /// </summary>
            public bool HasLength;
            /// <summary>
            /// Sum of the primary and additional masses' solid volumes; Area likewise sums both
            /// masses' surface areas.
            /// </summary>
            public double Volume;
            public double Area;
            public bool HasMass;
            /// <summary>
            /// BaseVolume and SubBaseVolume are shares of the primary mass only, set for streets
            /// and sidewalks whose type gives layer depths.
            /// </summary>
            public double BaseVolume;
            public double SubBaseVolume;
            public bool HasLayers;
        }

        private System.Windows.Forms.GroupBox m_SiteReportGroupBox;
        private System.Windows.Forms.Button m_CloseButton;
        private System.Windows.Forms.Button m_ExportButton;
        private System.Windows.Forms.TreeView m_ReportTreeView;
        private System.Windows.Forms.ListView m_ReportListView;
        private System.Windows.Forms.Button m_ExportFileButton;
        private System.Windows.Forms.GroupBox m_ExportOptionsGroupBox;
        private System.Windows.Forms.TextBox m_ExportFileTextBox;
        private System.Windows.Forms.Label m_ExportFileLabel;
        private System.Windows.Forms.CheckBox m_ExportFamilyCheckBox;
        private System.Windows.Forms.CheckBox m_ExportTypeCheckBox;
        private System.Windows.Forms.RadioButton m_TabExportRadioButton;
        private System.Windows.Forms.RadioButton m_CommaExportRadioButton;
        private ADSDB.Units m_Units;
        private ADSDB.Document m_CurrentDocument;
        /// <summary>
        /// Every reported component, in sorted order; the tree nodes hold references to these same
        /// objects in their Tag lists.
        /// </summary>
        private List<SiteComponentValues> m_ComponentList;
        private ADSDB.FormatOptions m_LengthFormatOptions;
        private ADSDB.FormatOptions m_AreaFormatOptions;
        private ADSDB.FormatOptions m_VolumeFormatOptions;
        /// <summary>
        /// Symbol types read once in the constructor, UST_NONE where the unit settings have none;
        /// FormatValue passes them on with each format.
        /// </summary>
        private ADSDB.UnitSymbolType m_LengthUnitSymbolType;
        private ADSDB.UnitSymbolType m_AreaUnitSymbolType;
        private ADSDB.UnitSymbolType m_VolumeUnitSymbolType;
        /// <summary>
        /// Routes PopulateList output: false fills the list view, true appends to m_ReportLineList;
        /// only OnExportButtonClicked sets it true, and only while it builds the export.
        /// </summary>
        private bool m_bExportToFile;
        private List<ExportReportLine> m_ReportLineList;
        /// <summary>
        /// Built from the localized dialog title with spaces removed, so the stored keys follow the
        /// title text.
        /// </summary>
        private string m_strSettingsPrefix;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SiteComponentReport(ADSDB.Document _CurDocument, ref bool _bDlgStatus)
        {
            // Assumed true until the report proves empty; the caller reads this through the ref to
            // decide whether to show the dialog.
            _bDlgStatus = true;

            // Must run before anything below, since every control field is null until the designer
            // code creates it.
            InitializeComponent();

            EPToolTip.SetToolTip(m_ExportFileButton, EPShared.LocalRM.GetString("LoadFileToolTip"));
            m_CurrentDocument = _CurDocument;

            // Get the format options for Length, Area and Volume. We will use it later.
            m_Units = m_CurrentDocument.GetUnits();
            // Format options are fetched once and reused for every value the list or the export
            // formats.
            m_LengthFormatOptions = m_Units.GetFormatOptions(ADS.DB.UnitType.UT_Length);
            m_AreaFormatOptions = m_Units.GetFormatOptions(ADS.DB.UnitType.UT_Area);
            m_VolumeFormatOptions = m_Units.GetFormatOptions(ADS.DB.UnitType.UT_Volume);

            // Reading UnitSymbol can throw for unit settings that have no symbol.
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

            ContextualHelpID = "HID_SDreport";
            this.Text = EPShared.LocalRM.GetString("SitesReportDialog");

            m_SiteReportGroupBox.Text = this.Text;
            m_ExportOptionsGroupBox.Text = EPShared.LocalRM.GetString("ExportOptionsDialog");
            m_ExportFamilyCheckBox.Text = EPShared.LocalRM.GetString("E_AMP_xportFamilyInformationDialog");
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

            // Two equal columns, each half the list width less 2 pixels; for the designer width of
            // 312 that gives 154 each.
            m_ReportListView.Columns.Add(EPShared.LocalRM.GetString("Parameter"), (m_ReportListView.Size.Width / 2) - 2, HorizontalAlignment.Left);
            m_ReportListView.Columns.Add(EPShared.LocalRM.GetString("Value"), (m_ReportListView.Size.Width / 2) - 2, HorizontalAlignment.Left);

            m_ComponentList = new List<SiteComponentValues>();
            // Reading the components here means an empty project is known before the dialog is
            // shown; a wrapper with no existing placement is skipped and so does not count.
            PopulateReportTree();
            // Nothing to report: the caller shows no dialog.
            if (m_ComponentList.Count <= 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoSiteComponentsInProjectMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                _bDlgStatus = false;
            }
        }

        #region Report data
        /// <summary>
        /// Reads every site component of the project and builds the tree: kind, family, type, and
        /// the components (chains) of that type.
        /// </summary>
        private void PopulateReportTree()
        {
            // The legs are draped on the proposed surface, as the surface rebuild does.
            TopographySurfaceContainer BaseSurface = null;
            TopographySurfaceContainer ProposedSurface = null;
            ADSDB.FamilyInstance BasePlacement = null;
            ADSDB.FamilyInstance ProposedPlacement = null;
            // Only the proposed surface is used below; the base surface and the placements are
            // filled by ref but not read here.
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(m_CurrentDocument, ref BaseSurface, ref BasePlacement, ref ProposedSurface, ref ProposedPlacement);
            List<TopographySurfaceContainer> SurfaceList = new List<TopographySurfaceContainer>();
            // With no proposed surface the list stays empty and CreateOriginalLeg gets an empty
            // list.
            if (ProposedSurface != null)
            {
                SurfaceList.Add(ProposedSurface);
            }

            foreach (FamilyInstanceComponentWrapper CurWrapper in RevitUtility.FindAllSiteComponents(m_CurrentDocument))
            {
                ADSDB.FamilyInstance CurPlacement = CurWrapper.GetFirstExistingFamilyInstance();
                if (CurPlacement == null)
                    continue;

                SiteComponentValues CurValues = new SiteComponentValues();
                CurValues.Kind = CurWrapper.IxnelixId;
                // The localized kind name comes from the resource key made of the kind's name plus
                // "String"; a missing or empty entry falls back to the bare enum name.
                CurValues.KindName = EPShared.LocalRM.GetString(CurValues.Kind.ToString() + "String");
                if (string.IsNullOrEmpty(CurValues.KindName))
                {
                    CurValues.KindName = CurValues.Kind.ToString();
                }

                // Components without a symbol, or a symbol without a family, still get reported,
                // under the not available text, so they group together in the tree.
                ADSDB.FamilySymbol CurSymbol = RevitUtility.FindFamilyTypeSymbol(m_CurrentDocument, CurPlacement, CurValues.Kind);
                CurValues.FamilyName = (CurSymbol != null && CurSymbol.Family != null) ? CurSymbol.Family.Name : EPShared.LocalRM.GetString("NotAvailableString");
                CurValues.TypeName = (CurSymbol != null) ? CurSymbol.Name : EPShared.LocalRM.GetString("NotAvailableString");

                ADSDB.Parameter NameParameter = CurPlacement.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter);
                // A blank or missing name parameter falls back to the chain id, so every component
                // node has some text.
                CurValues.Name = (NameParameter != null && !string.IsNullOrEmpty(NameParameter.AsString())) ? NameParameter.AsString() : CurWrapper.ChainID;

                // The length of the chain's leg.
                CurWrapper.CreateOriginalLeg(SurfaceList);
                // A leg that could not be built leaves Length 0 and HasLength false.
                if (CurWrapper.InstanceLeg != null)
                {
                    CurValues.Length = RevitGeometry.eplGeoE_CalcLegListLength(CurWrapper.InstanceLeg);
                    CurValues.HasLength = true;
                }

                // The masses the placements name: direct shapes, or mass family instances.
                string strPrimaryFormID = string.Empty;
                string strAdditionalFormID = string.Empty;
                // The first placement in the chain that has a non-empty form id wins for each kind
                // of id; later placements never overwrite it.
                foreach (FamilyInstanceComponentContainer CurContainer in CurWrapper.FamilyContainerList)
                {
                    ADSDB.Parameter IDParameter = CurContainer.FamilyInstance.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter);
                    if (strPrimaryFormID == string.Empty && IDParameter != null && !string.IsNullOrEmpty(IDParameter.AsString()))
                        strPrimaryFormID = IDParameter.AsString();
                    IDParameter = CurContainer.FamilyInstance.LookupParameter(RevitParameters.AdditionalFormIDFamilyParameter);
                    if (strAdditionalFormID == string.Empty && IDParameter != null && !string.IsNullOrEmpty(IDParameter.AsString()))
                        strAdditionalFormID = IDParameter.AsString();
                }

                // The primary volume is collected into its own variable first, because the layer
                // split below must use the primary mass alone, not the sum that ends in Volume.
                double dPrimaryVolume = 0.0;
                CurValues.HasMass = AddMassVolumeAndArea(strPrimaryFormID, ref dPrimaryVolume, ref CurValues.Area);
                CurValues.Volume = dPrimaryVolume;
                // The call comes before the OR so the additional mass is always added; with
                // HasMass first a found primary mass would short-circuit and skip it.
                CurValues.HasMass = AddMassVolumeAndArea(strAdditionalFormID, ref CurValues.Volume, ref CurValues.Area) || CurValues.HasMass;

                // Streets and sidewalks are built in layers (pavement, base, sub-base) of one
                // width, so each layer holds the share of the primary mass its depth gives.
                string[] LayerParameters = null;
                if (CurValues.Kind == IxnelixID.Street)
                    LayerParameters = new string[] { RevitParameters.StreetPavementDepthParameter, RevitParameters.StreetBaseSurfaceParameter, RevitParameters.StreetSubbaseSurfaceParameter };
                else if (CurValues.Kind == IxnelixID.Sidewalk)
                    LayerParameters = new string[] { RevitParameters.SideWalkPavementDepthParameter, RevitParameters.SideWalkBaseSurfaceParameter, RevitParameters.SideWalkSubbaseSurfaceParameter };
                // Layers are only split when the kind has layer parameters, a type symbol exists
                // and the primary mass has a positive volume.
                if (LayerParameters != null && CurSymbol != null && RevitDefines.GT(dPrimaryVolume, 0.0))
                {
                    double[] LayerDepths = new double[3];
                    double dTotalDepth = 0.0;
                    for (int i = 0; i < LayerParameters.Length; i++)
                    {
                        ADSDB.Parameter DepthParameter = CurSymbol.LookupParameter(LayerParameters[i]);
                        // A missing, zero or negative depth counts as 0 and adds nothing to the
                        // total, so the other layers share the whole volume.
                        if (DepthParameter != null && RevitDefines.GT(DepthParameter.AsDouble(), 0.0))
                        {
                            LayerDepths[i] = DepthParameter.AsDouble();
                            dTotalDepth += LayerDepths[i];
                        }
                    }
                    // For example, a primary volume of 12 with pavement 0.5, base 1.0 and sub-base
                    // 0.5 gives a total depth of 2.0, a base volume of 12 × 1.0 / 2.0 = 6 and a
                    // sub-base volume of 3; the pavement share is not stored.
                    if (RevitDefines.GT(dTotalDepth, 0.0))
                    {
                        CurValues.BaseVolume = dPrimaryVolume * LayerDepths[1] / dTotalDepth;
                        CurValues.SubBaseVolume = dPrimaryVolume * LayerDepths[2] / dTotalDepth;
                        CurValues.HasLayers = true;
                    }
                }

                m_ComponentList.Add(CurValues);
            }

            // The order is kind value, then family, type and name compared without case; the tree
            // loop below depends on equal kinds, families and types being adjacent.
            m_ComponentList.Sort(delegate (SiteComponentValues _First, SiteComponentValues _Second)
            {
                int nCompare = ((int)_First.Kind).CompareTo((int)_Second.Kind);
                if (nCompare == 0)
                    nCompare = string.Compare(_First.FamilyName, _Second.FamilyName, true);
                if (nCompare == 0)
                    nCompare = string.Compare(_First.TypeName, _Second.TypeName, true);
                if (nCompare == 0)
                    nCompare = string.Compare(_First.Name, _Second.Name, true);
                return nCompare;
            });

            // Each node keeps the components beneath it; the list shows their totals.
            TreeNode KindNode = null;
            TreeNode FamilyNode = null;
            TreeNode TypeNode = null;
            foreach (SiteComponentValues CurValues in m_ComponentList)
            {
                // A new node is opened only when the text changes from the previous component;
                // starting a new kind resets the family, and a new family resets the type, so an
                // equal name under a different parent still gets its own node.
                if (KindNode == null || KindNode.Text != CurValues.KindName)
                {
                    KindNode = AddNode(m_ReportTreeView.Nodes, CurValues.KindName);
                    FamilyNode = null;
                }
                if (FamilyNode == null || FamilyNode.Text != CurValues.FamilyName)
                {
                    FamilyNode = AddNode(KindNode.Nodes, CurValues.FamilyName);
                    TypeNode = null;
                }
                if (TypeNode == null || TypeNode.Text != CurValues.TypeName)
                {
                    TypeNode = AddNode(FamilyNode.Nodes, CurValues.TypeName);
                }
                TreeNode ComponentNode = AddNode(TypeNode.Nodes, CurValues.Name);
                // Each component is added to all four levels, so any node's Tag holds every
                // component under it and its totals need no walk of child nodes.
                foreach (TreeNode CurNode in new TreeNode[] { KindNode, FamilyNode, TypeNode, ComponentNode })
                {
                    ((List<SiteComponentValues>)CurNode.Tag).Add(CurValues);
                }
            }
        }

        /// <summary>
        /// Every node gets an empty list in its Tag; the tree loop, the selection handler and the
        /// export cast Tag to that list type.
        /// </summary>
        private static TreeNode AddNode(TreeNodeCollection _Nodes, string _strText)
        {
            TreeNode NewNode = new TreeNode(_strText);
            NewNode.Tag = new List<SiteComponentValues>();
            _Nodes.Add(NewNode);
            return NewNode;
        }

        /// <summary>
        /// Adds the volume and surface area of the solids of the mass of that unique id; false
        /// when there is no such mass.
        /// </summary>
        private bool AddMassVolumeAndArea(string _strFormUniqueId, ref double _dVolume, ref double _dArea)
        {
            // An empty id means the placements named no mass of this kind, so nothing is added.
            if (_strFormUniqueId == string.Empty)
                return false;

            // A direct shape is looked up first and a mass family instance only when none is
            // found.
            ADSDB.Element MassElement = RevitUtility.FindDirectShape(m_CurrentDocument, _strFormUniqueId);
            if (MassElement == null)
                MassElement = RevitUtility.FindMassFamilyInstance(m_CurrentDocument, _strFormUniqueId);
            if (MassElement == null)
                return false;

            // Values are added to what the ref arguments already hold, which is how the additional
            // mass accumulates onto the primary one; true is returned even when the geometry holds
            // no solids.
            AddSolidVolumeAndArea(MassElement.get_Geometry(new ADSDB.Options()), ref _dVolume, ref _dArea);
            return true;
        }

        private static void AddSolidVolumeAndArea(ADSDB.GeometryElement _Geometry, ref double _dVolume, ref double _dArea)
        {
            if (_Geometry == null)
                return;

            // Solids add their volume and area; geometry instances are opened with
            // GetInstanceGeometry and walked recursively; any other geometry object is ignored.
            foreach (ADSDB.GeometryObject CurObject in _Geometry)
            {
                ADSDB.Solid CurSolid = CurObject as ADSDB.Solid;
                ADSDB.GeometryInstance CurInstance = CurObject as ADSDB.GeometryInstance;
                if (CurSolid != null)
                {
                    _dVolume += CurSolid.Volume;
                    _dArea += CurSolid.SurfaceArea;
                }
                else if (CurInstance != null)
                {
                    AddSolidVolumeAndArea(CurInstance.GetInstanceGeometry(), ref _dVolume, ref _dArea);
                }
            }
        }
        #endregion

        #region List
        private void ReportTreeViewAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // The list is cleared first so each selection shows only the totals of the node just
            // chosen.
            m_ReportListView.Items.Clear();
            List<SiteComponentValues> SelectedComponents = m_ReportTreeView.SelectedNode.Tag as List<SiteComponentValues>;
            if (SelectedComponents != null)
            {
                PopulateTotalsInList(SelectedComponents, string.Empty);
            }
        }

        /// <summary>
        /// The length and mass totals of the components; a total there is nothing of is shown as
        /// not available.
        /// </summary>
        private void PopulateTotalsInList(List<SiteComponentValues> _Components, string _strTitle)
        {
            // Values are summed for every component, including those whose flags are false, since
            // their fields stay 0 and add nothing.
            double dLength = 0.0, dVolume = 0.0, dArea = 0.0, dBaseVolume = 0.0, dSubBaseVolume = 0.0;
            bool bHasLength = false, bHasMass = false, bHasLayers = false;
            foreach (SiteComponentValues CurValues in _Components)
            {
                dLength += CurValues.Length;
                dVolume += CurValues.Volume;
                dArea += CurValues.Area;
                dBaseVolume += CurValues.BaseVolume;
                dSubBaseVolume += CurValues.SubBaseVolume;
                bHasLength = bHasLength || CurValues.HasLength;
                bHasMass = bHasMass || CurValues.HasMass;
                bHasLayers = bHasLayers || CurValues.HasLayers;
            }

            // The title goes only in the level column of the first row; in the list view the level
            // is dropped, so a selection passes an empty title.
            PopulateList(_strTitle, EPShared.LocalRM.GetString("LengthString"), FormatValue(bHasLength, dLength, m_LengthFormatOptions, m_LengthUnitSymbolType));
            PopulateList(EPShared.LocalRM.GetString("MassGrossVolumeParameter"), FormatValue(bHasMass, dVolume, m_VolumeFormatOptions, m_VolumeUnitSymbolType));
            PopulateList(EPShared.LocalRM.GetString("MassGrossSurfaceAreaParameter"), FormatValue(bHasMass, dArea, m_AreaFormatOptions, m_AreaUnitSymbolType));
            // Layer rows are added only when some component has layers, so they never show as not
            // available.
            if (bHasLayers)
            {
                PopulateList(EPShared.LocalRM.GetString("MassBaseVolume"), FormatValue(true, dBaseVolume, m_VolumeFormatOptions, m_VolumeUnitSymbolType));
                PopulateList(EPShared.LocalRM.GetString("MassSubBaseVolume"), FormatValue(true, dSubBaseVolume, m_VolumeFormatOptions, m_VolumeUnitSymbolType));
            }
        }

        private string FormatValue(bool _bHasValue, double _dValue, ADSDB.FormatOptions _FormatOptions, ADSDB.UnitSymbolType _UnitSymbolType)
        {
            string strValue = string.Empty;
            if (_bHasValue)
                RevitGeometry.Units_ConvertDoubleToString(_dValue, _FormatOptions.DisplayUnits, _FormatOptions.Accuracy, _UnitSymbolType, m_Units, ref strValue, true);
            else
                strValue = EPShared.LocalRM.GetString("NotAvailableString");
            return strValue;
        }

        private void AddBlankLine()
        {
            // Blank separator lines only go to the export file; the list view never gets them.
            if (m_bExportToFile)
                m_ReportLineList.Add(new ExportReportLine());
        }

        private void PopulateList(string _strParameter, string _strValue)
        {
            PopulateList(string.Empty, _strParameter, _strValue);
        }

        private void PopulateList(string _strLevel, string _strParameter, string _strValue)
        {
            // The same Populate calls feed both the on-screen list and the export buffer, chosen
            // by m_bExportToFile.
            if (!m_bExportToFile)
            {
                // The parameter text is both the item key and its text, and is also kept in Tag.
                ListViewItem curItem = m_ReportListView.Items.Add(_strParameter, _strParameter, string.Empty);
                curItem.Tag = _strParameter;
                curItem.SubItems.Add(_strValue);
            }
            else
                m_ReportLineList.Add(new ExportReportLine(_strLevel, _strParameter, _strValue));
        }
        #endregion

        #region Export
        /// <summary>
        /// Writes, for each family, its totals (family information) and then each type's totals
        /// followed by its components' (type information).
        /// </summary>
        private void OnExportButtonClicked(object sender, System.EventArgs e)
        {
            // Validation may append an extension to the file name, so it runs before anything is
            // buffered.
            if (!ValidateFields())
                return;

            if (m_ReportLineList == null)
                m_ReportLineList = new List<ExportReportLine>();

            // From here the Populate calls write into the export buffer instead of the list view.
            m_bExportToFile = true;

            foreach (TreeNode KindNode in m_ReportTreeView.Nodes)
            {
                foreach (TreeNode FamilyNode in KindNode.Nodes)
                {
                    // Family rows start with a header row that carries the kind name, then the
                    // family's totals titled with the family name.
                    if (m_ExportFamilyCheckBox.Checked)
                    {
                        m_ReportLineList.Add(new ExportReportLine(KindNode.Text, EPShared.LocalRM.GetString("Parameter"), EPShared.LocalRM.GetString("Value")));
                        PopulateTotalsInList((List<SiteComponentValues>)FamilyNode.Tag, FamilyNode.Text);
                        AddBlankLine();
                    }

                    // For type information, each type gets a header row and its totals titled
                    // "family : type", then one block of totals for each component of that type.
                    if (m_ExportTypeCheckBox.Checked)
                    {
                        foreach (TreeNode TypeNode in FamilyNode.Nodes)
                        {
                            m_ReportLineList.Add(new ExportReportLine(EPShared.LocalRM.GetString("FamilyTypeString"), EPShared.LocalRM.GetString("Parameter"), EPShared.LocalRM.GetString("Value")));
                            PopulateTotalsInList((List<SiteComponentValues>)TypeNode.Tag, FamilyNode.Text + " : " + TypeNode.Text);
                            AddBlankLine();
                            foreach (TreeNode ComponentNode in TypeNode.Nodes)
                            {
                                PopulateTotalsInList((List<SiteComponentValues>)ComponentNode.Tag, ComponentNode.Text);
                                AddBlankLine();
                            }
                        }
                    }
                }
            }

            string strDelimiter = string.Empty;
            // The delimiter follows the radio button at the time of export, which ValidateFields
            // also used to choose the extension.
            if (m_CommaExportRadioButton.Checked)
                strDelimiter = ",";
            else
                strDelimiter = "\t";

            ImportExport.ExportToFile(strDelimiter, m_ExportFileTextBox.Text, m_ReportLineList);

            // Clearing after writing stops the next export from repeating this one's lines.
            m_ReportLineList.Clear();
            // Reset so later tree selections fill the list view again.
            m_bExportToFile = false;
        }

        private void OnCloseButtonClicked(object sender, System.EventArgs e)
        {
            // Options are stored only when Close is clicked; setting DialogResult then ends the
            // modal dialog.
            SaveSettings();
            DialogResult = DialogResult.OK;
        }

        private void OnExportFileButtonClick(object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            // The filter matches the chosen format; FilterIndex is 1-based, so the first filter
            // entry is selected.
            if (m_CommaExportRadioButton.Checked)
                saveFileDialog.Filter = ApplicationUtility.GetString("CSVAndTxtFilePickerFilter");
            else
                saveFileDialog.Filter = ApplicationUtility.GetString("TxtFilePickerFilter");

            saveFileDialog.FilterIndex = 1;
            // RestoreDirectory puts the working directory back after the picker closes.
            saveFileDialog.RestoreDirectory = true;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_ExportFileTextBox.Text = saveFileDialog.FileName;
                m_ExportFileTextBox.Focus();
            }
        }

        /// <summary>
        /// The export file must be named in an existing folder; the extension of the chosen format
        /// is added when missing.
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

            // A bare file name has no folder part, so a full path to an existing folder is
            // required; for example "report" alone is rejected.
            string strFolder = Path.GetDirectoryName(strFile);
            if (string.IsNullOrEmpty(strFolder) || !Directory.Exists(strFolder))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }

            // The check looks for the extension anywhere in the text, case-sensitively;
            // "C:\out\report" becomes "C:\out\report.csv" when comma is chosen.
            string strExtension = m_CommaExportRadioButton.Checked ? ".csv" : ".txt";
            if (m_ExportFileTextBox.Text.IndexOf(strExtension) < 0)
                m_ExportFileTextBox.Text += strExtension;

            return true;
        }

        private void InitializeControls()
        {
            int nValue = 0;
            string strValue = string.Empty;

            // The prefix must already be set, since the saved position and the settings below are
            // keyed by it.
            GetDialogPosition();

            // Comma is the default when no export option has been saved.
            m_CommaExportRadioButton.Checked = true;
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ExportOption", ref nValue))
            {
                // Stored 0 means comma and any other value means tab, matching what SaveSettings
                // writes.
                if (nValue == 0)
                    m_CommaExportRadioButton.Checked = true;
                else
                    m_TabExportRadioButton.Checked = true;
            }

            m_ExportFamilyCheckBox.Checked = false;
            // nValue is reused from the previous read; it is only used when the read reports
            // success.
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

            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ExportFileName", ref strValue))
            {
                m_ExportFileTextBox.Text = strValue;
            }
        }

        private void SaveSettings()
        {
            // The radio buttons are saved as 0 for comma and 1 for tab; the check boxes as 1 when
            // checked and 0 otherwise.
            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportOption", m_CommaExportRadioButton.Checked ? 0 : 1);
            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportFamilyOption", Convert.ToInt32(m_ExportFamilyCheckBox.Checked));
            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportTypeOption", Convert.ToInt32(m_ExportTypeCheckBox.Checked));

            // An empty file name is not saved, so a previously stored name survives.
            if (m_ExportFileTextBox.Text != string.Empty)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "ExportFileName", m_ExportFileTextBox.Text);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The window position is saved on every close path; option settings only by Close.
        /// </summary>
        private void OnSiteComponentReportClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed designer components are disposed here; the base class then disposes the
            // form itself.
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
            this.m_SiteReportGroupBox = new System.Windows.Forms.GroupBox();
            this.m_ReportListView = new System.Windows.Forms.ListView();
            this.m_ReportTreeView = new System.Windows.Forms.TreeView();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.m_ExportButton = new System.Windows.Forms.Button();
            this.m_ExportFileButton = new System.Windows.Forms.Button();
            this.m_ExportOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_TabExportRadioButton = new System.Windows.Forms.RadioButton();
            this.m_CommaExportRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ExportTypeCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExportFamilyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ExportFileTextBox = new System.Windows.Forms.TextBox();
            this.m_ExportFileLabel = new System.Windows.Forms.Label();
            this.m_SiteReportGroupBox.SuspendLayout();
            this.m_ExportOptionsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SiteReportGroupBox
            // 
            this.m_SiteReportGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SiteReportGroupBox.Controls.Add(this.m_ReportListView);
            this.m_SiteReportGroupBox.Controls.Add(this.m_ReportTreeView);
            this.m_SiteReportGroupBox.Location = new System.Drawing.Point(12, 5);
            this.m_SiteReportGroupBox.Name = "m_SiteReportGroupBox";
            this.m_SiteReportGroupBox.Size = new System.Drawing.Size(532, 311);
            this.m_SiteReportGroupBox.TabIndex = 0;
            this.m_SiteReportGroupBox.TabStop = false;
            this.m_SiteReportGroupBox.Text = "Sites Report";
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
            this.m_TabExportRadioButton.TabIndex = 3;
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
            this.m_CommaExportRadioButton.TabIndex = 2;
            this.m_CommaExportRadioButton.TabStop = true;
            this.m_CommaExportRadioButton.Text = "&Comma Delimited (Text File)";
            this.m_CommaExportRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_ExportTypeCheckBox
            // 
            this.m_ExportTypeCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ExportTypeCheckBox.AutoSize = true;
            this.m_ExportTypeCheckBox.Location = new System.Drawing.Point(181, 19);
            this.m_ExportTypeCheckBox.Name = "m_ExportTypeCheckBox";
            this.m_ExportTypeCheckBox.Size = new System.Drawing.Size(138, 17);
            this.m_ExportTypeCheckBox.TabIndex = 1;
            this.m_ExportTypeCheckBox.Text = "Export Type Information";
            this.m_ExportTypeCheckBox.UseVisualStyleBackColor = true;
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
            this.m_ExportFileTextBox.TabIndex = 5;
            // 
            // m_ExportFileLabel
            // 
            this.m_ExportFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ExportFileLabel.AutoSize = true;
            this.m_ExportFileLabel.Location = new System.Drawing.Point(6, 68);
            this.m_ExportFileLabel.Name = "m_ExportFileLabel";
            this.m_ExportFileLabel.Size = new System.Drawing.Size(26, 13);
            this.m_ExportFileLabel.TabIndex = 4;
            this.m_ExportFileLabel.Text = "Fi&le:";
            //
            // SiteComponentReport
            // 
            this.AcceptButton = this.m_ExportButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 454);
            this.CancelButton = this.m_CloseButton;
            this.Controls.Add(this.m_ExportOptionsGroupBox);
            this.Controls.Add(this.m_ExportButton);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_SiteReportGroupBox);
            this.MinimumSize = new System.Drawing.Size(564, 481);
            this.Name = "SiteComponentReport";
            this.Text = "Sites Report";
            this.FormClosing += new FormClosingEventHandler(this.OnSiteComponentReportClosing);
            this.m_SiteReportGroupBox.ResumeLayout(false);
            this.m_ExportOptionsGroupBox.ResumeLayout(false);
            this.m_ExportOptionsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
