using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace DraviLix
{
    /// <summary>
    /// The add-in's settings: a tab of QuantumListView rows for each group, one row for each
    /// setting other parts read through ApplicationUtility.Settings (the proposed surface's
    /// material is read from the surface itself). A row's first column is the resource text
    /// QuantumListView matches to pick its editor. OK writes each changed row where its readers
    /// read it, in the type they read it as.
    /// </summary>
    public class SettingsForm : BaseDialog
    {
        /// <summary>
        /// How a row is kept: the editor QuantumListView gives it and the type it is stored as.
        /// </summary>
        private enum SettingKind
        {
            Option,             // Yes/No, stored as 1/0
            Material,           // a material of the project, stored as its id
            ProposedMaterial,   // the proposed surface's own material parameter
            File,
            Directory,
            Color,
            Text,
            LineWeight,         // whole numbers 1 to 16
            Length              // stored in internal units, shown in the project's
        }

        /// <summary>
        /// One row: its resource key (the row text), the setting it stands for, the section it is
        /// kept in (the document's path for per-project settings) and the text it was shown with.
        /// </summary>
        private class SettingRow
        {
            public string Key;
            public string Setting;
            public SettingKind Kind;
            public bool PerProject;
            public string InitialValue;
            public ListViewItem Item;
        }

        // Line sub-category kinds: each has a name, colour and line weight setting, read by
        // RevitUtility.GetSiteComponentLineSubCategory.
        private static readonly string[] m_LineKinds = new string[] { "SoftTerrain", "Sidewalk", "RetainingWall", "Street",
            "Intersection", "Curb", "ParkingLot", "FeatureLine", "PointWipeout" };

        // Mass sub-category names, read by the component forms of the mass path.
        private static readonly string[] m_MassKinds = new string[] { "Street", "Curb", "Sidewalk", "RetainingWall" };

        private const int m_nListWidth = 640;
        private const int m_nRowHeight = 19;

        private Document m_Document;
        private Units m_Units;
        private FormatOptions m_LengthFormatOptions;
        private TopographySurfaceContainer m_ProposedSurface;
        private List<Material> m_MaterialList;
        private List<SettingRow> m_RowList;
        private List<QuantumListView> m_ListViewList;

        private TabControl m_SettingsTabControl;
        private Button m_OKButton;
        private Button m_CancelButton;

        /// <summary>
        /// Reads the settings of the product into the rows; only SITES has rows of its own here.
        /// </summary>
        public SettingsForm(Document _Document, RevitProduct _Product)
        {
            m_Document = _Document;
            m_Units = m_Document.GetUnits();
            m_LengthFormatOptions = m_Units.GetFormatOptions(UnitType.UT_Length);
            m_RowList = new List<SettingRow>();
            m_ListViewList = new List<QuantumListView>();

            // The materials the material rows offer, and the proposed surface whose material the
            // island surfaces fall back to.
            m_MaterialList = new List<Material>();
            foreach (Element CurElement in new FilteredElementCollector(m_Document).OfClass(typeof(Material)))
            {
                Material CurMaterial = CurElement as Material;
                if (CurMaterial != null)
                    m_MaterialList.Add(CurMaterial);
            }
            TopographySurfaceContainer BaseSurface = null;
            FamilyInstance BasePlacement = null;
            FamilyInstance ProposedPlacement = null;
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(m_Document, ref BaseSurface, ref BasePlacement, ref m_ProposedSurface, ref ProposedPlacement);

            InitializeComponent();

            ContextualHelpID = "HID_SDsettings";
            Text = EPShared.LocalRM.GetString("SettingRibbonButton");
            m_OKButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            if (_Product == RevitProduct.SITES)
            {
                AddSitesRows();
            }
            LayoutTabs();

            GetDialogPosition();
        }

        #region Rows
        /// <summary>
        /// The SITES rows, a tab for each group.
        /// </summary>
        private void AddSitesRows()
        {
            QuantumListView GeneralList = AddTab("GeneralString");
            AddRow(GeneralList, "UseSharedElevation", "UseSharedElevation", SettingKind.Option, true);
            AddRow(GeneralList, "CheckForUpdateNotification", "CheckForUpdateNotification", SettingKind.Option, false);
            AddRow(GeneralList, "ParkingLotIslandToposurfaceMaterialParameter", "ParkingLotIslandToposurfaceMaterialParameter", SettingKind.Material, true);
            // The proposed surface keeps its material itself; without one there is nothing to set.
            if (m_ProposedSurface != null && m_ProposedSurface.TopographySurface != null)
            {
                AddRow(GeneralList, "ProposedToposurfaceMaterialParameter", string.Empty, SettingKind.ProposedMaterial, false);
            }
            // The intersection settings are read as SideWalk..., the row texts are Sidewalk....
            AddRow(GeneralList, "StreetIntersectionDefaultRadius", "StreetIntersectionDefaultRadius", SettingKind.Length, false);
            AddRow(GeneralList, "StreetIntersectionDefaultTransitioningDistance", "StreetIntersectionDefaultTransitioningDistance", SettingKind.Length, false);
            AddRow(GeneralList, "SidewalkIntersectionDefaultRadius", "SideWalkIntersectionDefaultRadius", SettingKind.Length, false);
            AddRow(GeneralList, "SidewalkIntersectionDefaultTransitioningDistance", "SideWalkIntersectionDefaultTransitioningDistance", SettingKind.Length, false);
            AddRow(GeneralList, "TopographySurfaceArcPointInterval", "TopographySurfaceArcPointInterval", SettingKind.Length, false);
            AddRow(GeneralList, "LibraryPath", "LibraryPath", SettingKind.Directory, false);
            AddRow(GeneralList, "SamplePath", "SamplePath", SettingKind.Directory, false);

            QuantumListView MassList = AddTab("MassCreationString");
            AddRow(MassList, "MassCreationOnlyMode", "MassCreationOnlyMode", SettingKind.Option, false);
            foreach (string strKind in m_MassKinds)
            {
                AddRow(MassList, strKind + "MassSubCategoryName", strKind + "MassSubCategoryName", SettingKind.Text, false);
            }

            // The row texts of the templates end in String, their settings do not.
            QuantumListView TemplateList = AddTab("MassTemplatesString");
            foreach (string strKind in new string[] { "", "Street", "Curb", "Sidewalk", "RetainingWall" })
            {
                AddRow(TemplateList, strKind + "MassTemplateFileNameString", strKind + "MassTemplateFileName", SettingKind.File, false);
            }

            QuantumListView LineList = AddTab("SiteComponentLineCreationString");
            foreach (string strKind in m_LineKinds)
            {
                AddRow(LineList, strKind + "LineSubCategoryName", strKind + "LineSubCategoryName", SettingKind.Text, false);
                AddRow(LineList, strKind + "LineSubCategoryColor", strKind + "LineSubCategoryColor", SettingKind.Color, false);
                AddRow(LineList, strKind + "LineSubCategoryLineWeight", strKind + "LineSubCategoryLineWeight", SettingKind.LineWeight, false);
            }

            // Every option row is Yes or No; every material row offers the project's materials.
            foreach (QuantumListView CurList in m_ListViewList)
            {
                CurList.CmbBox.Items.Add(EPShared.LocalRM.GetString("NoString"));
                CurList.CmbBox.Items.Add(EPShared.LocalRM.GetString("YesString"));
                foreach (Material CurMaterial in m_MaterialList)
                {
                    CurList.MaterialCmbBox.Items.Add(CurMaterial.Name);
                }
            }
        }

        /// <summary>
        /// A tab titled by the resource key, holding a two-column list.
        /// </summary>
        private QuantumListView AddTab(string _strTitleKey)
        {
            TabPage CurPage = new TabPage(EPShared.LocalRM.GetString(_strTitleKey));
            QuantumListView CurList = new QuantumListView(m_nListWidth, m_nRowHeight);
            CurList.Name = _strTitleKey + "ListView";
            CurList.Location = new Point(3, 3);
            CurList.Columns.Add(EPShared.LocalRM.GetString("Parameter"), 320);
            CurList.Columns.Add(EPShared.LocalRM.GetString("Value"), m_nListWidth - 324);
            CurList.OnListViewItemChanged += OnListViewItemChanged;
            CurPage.Controls.Add(CurList);
            m_SettingsTabControl.TabPages.Add(CurPage);
            m_ListViewList.Add(CurList);
            return CurList;
        }

        /// <summary>
        /// A row showing the value its readers would use now.
        /// </summary>
        private void AddRow(QuantumListView _List, string _strKey, string _strSetting, SettingKind _Kind, bool _bPerProject)
        {
            SettingRow CurRow = new SettingRow();
            CurRow.Key = _strKey;
            CurRow.Setting = _strSetting;
            CurRow.Kind = _Kind;
            CurRow.PerProject = _bPerProject;
            CurRow.InitialValue = ReadValue(CurRow);

            CurRow.Item = new ListViewItem(EPShared.LocalRM.GetString(_strKey));
            CurRow.Item.Name = _strSetting != string.Empty ? _strSetting : _strKey;
            CurRow.Item.Tag = CurRow;
            CurRow.Item.SubItems.Add(CurRow.InitialValue);
            _List.Items.Add(CurRow.Item);
            m_RowList.Add(CurRow);
        }

        /// <summary>
        /// The value a row's readers take: the stored setting, else the default they fall back to.
        /// </summary>
        private string ReadValue(SettingRow _Row)
        {
            string strSection = _Row.PerProject ? m_Document.PathName : null;
            int nValue = 0;
            double dValue = 0.0;
            string strValue = string.Empty;

            switch (_Row.Kind)
            {
                case SettingKind.Option:
                    // The update check runs unless it is turned off; the other options are off
                    // until turned on.
                    nValue = (_Row.Setting == "CheckForUpdateNotification") ? 1 : 0;
                    GetSetting(strSection, _Row.Setting, ref nValue);
                    return EPShared.LocalRM.GetString(nValue != 0 ? "YesString" : "NoString");

                case SettingKind.Material:
                    if (GetSetting(strSection, _Row.Setting, ref nValue))
                    {
                        Material CurMaterial = m_Document.GetElement(new ElementId(nValue)) as Material;
                        if (CurMaterial != null)
                            return CurMaterial.Name;
                    }
                    return string.Empty;

                case SettingKind.ProposedMaterial:
                    Parameter MaterialParameter = m_ProposedSurface.TopographySurface.get_Parameter(BuiltInParameter.TOPOGRAPHY_MATERIAL);
                    if (MaterialParameter != null)
                    {
                        Material CurMaterial = m_Document.GetElement(MaterialParameter.AsElementId()) as Material;
                        if (CurMaterial != null)
                            return CurMaterial.Name;
                    }
                    return string.Empty;

                case SettingKind.Length:
                    // An intersection radius is 5 only while neither of its pair is stored.
                    if (!GetSetting(strSection, _Row.Setting, ref dValue))
                    {
                        if (_Row.Setting.EndsWith("Radius"))
                        {
                            double dOffset = 0.0;
                            dValue = GetSetting(strSection, _Row.Setting.Replace("Radius", "TransitioningDistance"), ref dOffset) ? 0.0 : 5.0;
                        }
                        else if (_Row.Setting == "TopographySurfaceArcPointInterval")
                        {
                            dValue = 1.0;
                        }
                    }
                    RevitGeometry.Units_ConvertDoubleToString(dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, UnitSymbolType.UST_NONE, m_Units, ref strValue, true);
                    return strValue;

                case SettingKind.LineWeight:
                    nValue = 1;
                    GetSetting(strSection, _Row.Setting, ref nValue);
                    return Convert.ToString(nValue);

                case SettingKind.Directory:
                    if (!GetSetting(strSection, _Row.Setting, ref strValue) || strValue == string.Empty)
                    {
                        if (_Row.Setting == "LibraryPath")
                            ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref strValue);
                        else
                            ApplicationUtility.RegistryPaths.GetSamplePath(string.Empty, ref strValue);
                    }
                    return strValue;

                case SettingKind.Color:
                    if (!GetSetting(strSection, _Row.Setting, ref strValue))
                        strValue = EPShared.LocalRM.GetString("RGBString") + " " + EPShared.LocalRM.GetString("DefaultLineColor");
                    return strValue;

                case SettingKind.Text:
                    // The names default to the localized line names, as their readers do.
                    string strDefaultKey = "SW" + _Row.Setting.Replace("MassSubCategoryName", "").Replace("LineSubCategoryName", "") + "LineNameString";
                    if (!GetSetting(strSection, _Row.Setting, ref strValue))
                        strValue = EPShared.LocalRM.GetString(strDefaultKey);
                    return strValue;

                default:
                    GetSetting(strSection, _Row.Setting, ref strValue);
                    return strValue;
            }
        }

        // The readers fall back to the older "Catergory" spelling of the sub-category settings.
        private bool GetSetting(string _strSection, string _strSetting, ref int _nValue)
        {
            return _strSection != null ? ApplicationUtility.Settings.eplSetE_GetSetting(_strSection, _strSetting, ref _nValue)
                : (ApplicationUtility.Settings.eplSetE_GetSetting(_strSetting, ref _nValue) ||
                   ApplicationUtility.Settings.eplSetE_GetSetting(_strSetting.Replace("Category", "Catergory"), ref _nValue));
        }

        private bool GetSetting(string _strSection, string _strSetting, ref double _dValue)
        {
            return _strSection != null ? ApplicationUtility.Settings.eplSetE_GetSetting(_strSection, _strSetting, ref _dValue)
                : ApplicationUtility.Settings.eplSetE_GetSetting(_strSetting, ref _dValue);
        }

        private bool GetSetting(string _strSection, string _strSetting, ref string _strValue)
        {
            return _strSection != null ? ApplicationUtility.Settings.eplSetE_GetSetting(_strSection, _strSetting, ref _strValue)
                : (ApplicationUtility.Settings.eplSetE_GetSetting(_strSetting, ref _strValue) ||
                   ApplicationUtility.Settings.eplSetE_GetSetting(_strSetting.Replace("Category", "Catergory"), ref _strValue));
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// A typed template or folder that does not exist is refused and the old path put back.
        /// </summary>
        private void OnListViewItemChanged(int _nIndex)
        {
            foreach (QuantumListView CurList in m_ListViewList)
            {
                ListViewItem CurItem = CurList.CurrListItem;
                if (CurItem == null || CurItem.ListView != CurList || CurItem.Index != _nIndex)
                    continue;

                SettingRow CurRow = CurItem.Tag as SettingRow;
                string strPath = CurItem.SubItems[1].Text;
                if (CurRow != null && strPath != string.Empty)
                {
                    if (CurRow.Kind == SettingKind.File && !File.Exists(strPath))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidFileNameLocationMessageString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        CurList.SetFilePickerFocus(_nIndex);
                    }
                    else if (CurRow.Kind == SettingKind.Directory && !System.IO.Directory.Exists(strPath))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidFileNameLocationMessageString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        CurList.SetDirectoryPickerFocus(_nIndex);
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Checks the changed values, then writes them; the dialog stays open on a bad value.
        /// </summary>
        private void OnOKButtonClicked(object sender, EventArgs e)
        {
            List<SettingRow> ChangedRows = new List<SettingRow>();
            bool bLengthChanged = false;
            foreach (SettingRow CurRow in m_RowList)
            {
                string strValue = CurRow.Item.SubItems[1].Text;
                if (strValue == CurRow.InitialValue)
                    continue;

                if (CurRow.Kind == SettingKind.LineWeight)
                {
                    int nWeight = 0;
                    if (!int.TryParse(strValue.Trim(), out nWeight) || nWeight < 1 || nWeight > 16)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("ValidLineWeightValuesMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }
                else if (CurRow.Kind == SettingKind.Length)
                {
                    double dValue = 0.0;
                    if (!RevitGeometry.Units_ConvertStringToDouble(strValue, m_Units, UnitType.UT_Length, ref dValue))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + CurRow.Item.Text, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                    bLengthChanged = true;
                }
                ChangedRows.Add(CurRow);
            }

            // A reader takes the default intersection radius only while neither of its pair is
            // stored, so the lengths are written together once one of them changes.
            if (bLengthChanged)
            {
                foreach (SettingRow CurRow in m_RowList)
                {
                    if (CurRow.Kind == SettingKind.Length && !ChangedRows.Contains(CurRow))
                        ChangedRows.Add(CurRow);
                }
            }

            SaveSettings(ChangedRows);

            SetDialogPosition();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            SetDialogPosition();
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #region Save
        /// <summary>
        /// Writes the rows: settings in the type their readers read, the proposed surface's
        /// material on the surface, and a changed line colour or weight also on the line
        /// sub-category the project already has, which its reader takes over the settings.
        /// </summary>
        private void SaveSettings(List<SettingRow> _ChangedRows)
        {
            TransactionContainer TransactionContainer = new TransactionContainer(m_Document);
            bool bStarted = false;

            foreach (SettingRow CurRow in _ChangedRows)
            {
                string strValue = CurRow.Item.SubItems[1].Text;
                switch (CurRow.Kind)
                {
                    case SettingKind.Option:
                        SetSetting(CurRow, string.Compare(strValue, EPShared.LocalRM.GetString("YesString"), true) == 0 ? 1 : 0);
                        break;

                    case SettingKind.Material:
                        Material CurMaterial = FindMaterial(strValue);
                        if (CurMaterial != null)
                            SetSetting(CurRow, CurMaterial.Id.IntegerValue);
                        break;

                    case SettingKind.ProposedMaterial:
                        Material ProposedMaterial = FindMaterial(strValue);
                        Parameter MaterialParameter = m_ProposedSurface.TopographySurface.get_Parameter(BuiltInParameter.TOPOGRAPHY_MATERIAL);
                        if (ProposedMaterial != null && MaterialParameter != null)
                        {
                            bStarted = bStarted || TransactionContainer.Start(EPShared.LocalRM.GetString("SettingRibbonButton"));
                            MaterialParameter.Set(ProposedMaterial.Id);
                        }
                        break;

                    case SettingKind.Length:
                        double dValue = 0.0;
                        RevitGeometry.Units_ConvertStringToDouble(strValue, m_Units, UnitType.UT_Length, ref dValue);
                        SetSetting(CurRow, dValue);
                        break;

                    case SettingKind.LineWeight:
                        int nWeight = Convert.ToInt32(strValue.Trim());
                        SetSetting(CurRow, nWeight);
                        Category WeightCategory = FindLineSubCategory(CurRow.Setting.Replace("LineWeight", "Name"));
                        if (WeightCategory != null)
                        {
                            bStarted = bStarted || TransactionContainer.Start(EPShared.LocalRM.GetString("SettingRibbonButton"));
                            WeightCategory.SetLineWeight(nWeight, GraphicsStyleType.Projection);
                        }
                        break;

                    case SettingKind.Color:
                        SetSetting(CurRow, strValue);
                        Autodesk.Revit.DB.Color LineColor = null;
                        Category ColorCategory = FindLineSubCategory(CurRow.Setting.Replace("Color", "Name"));
                        if (ColorCategory != null && RevitUtility.FindColorFromString(strValue, ref LineColor) && LineColor != null)
                        {
                            bStarted = bStarted || TransactionContainer.Start(EPShared.LocalRM.GetString("SettingRibbonButton"));
                            ColorCategory.LineColor = LineColor;
                        }
                        break;

                    default:
                        SetSetting(CurRow, strValue);
                        break;
                }
            }

            if (bStarted)
            {
                TransactionContainer.Commit();
            }
        }

        // Per-project settings go in the document's section, the others in the shared one.
        private void SetSetting(SettingRow _Row, int _nValue)
        {
            if (_Row.PerProject)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_Document.PathName, _Row.Setting, _nValue);
            else
                ApplicationUtility.Settings.eplSetE_SetSetting(_Row.Setting, _nValue);
        }

        private void SetSetting(SettingRow _Row, double _dValue)
        {
            if (_Row.PerProject)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_Document.PathName, _Row.Setting, _dValue);
            else
                ApplicationUtility.Settings.eplSetE_SetSetting(_Row.Setting, _dValue);
        }

        private void SetSetting(SettingRow _Row, string _strValue)
        {
            if (_Row.PerProject)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_Document.PathName, _Row.Setting, _strValue);
            else
                ApplicationUtility.Settings.eplSetE_SetSetting(_Row.Setting, _strValue);
        }

        private Material FindMaterial(string _strName)
        {
            foreach (Material CurMaterial in m_MaterialList)
            {
                if (string.Compare(CurMaterial.Name, _strName, true) == 0)
                    return CurMaterial;
            }
            return null;
        }

        /// <summary>
        /// The project's line sub-category of the name the row's name setting was shown with.
        /// </summary>
        private Category FindLineSubCategory(string _strNameSetting)
        {
            foreach (SettingRow CurRow in m_RowList)
            {
                if (CurRow.Setting == _strNameSetting)
                {
                    Category LineCategory = m_Document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
                    if (LineCategory != null && LineCategory.SubCategories != null && LineCategory.SubCategories.Contains(CurRow.InitialValue))
                        return LineCategory.SubCategories.get_Item(CurRow.InitialValue);
                    break;
                }
            }
            return null;
        }
        #endregion

        #region Layout
        /// <summary>
        /// Each list as tall as its rows (the lists do not scroll), the tabs as tall as the
        /// tallest, the buttons below.
        /// </summary>
        private void LayoutTabs()
        {
            int nHeight = 0;
            foreach (QuantumListView CurList in m_ListViewList)
            {
                CurList.MinimumSize = new Size(m_nListWidth, (CurList.Items.Count + 2) * m_nRowHeight);
                CurList.Size = CurList.MinimumSize;
                nHeight = Math.Max(nHeight, CurList.Height);
            }
            m_SettingsTabControl.Size = new Size(m_nListWidth + 14, nHeight + 32);
            m_OKButton.Location = new Point(m_SettingsTabControl.Right - 160, m_SettingsTabControl.Bottom + 8);
            m_CancelButton.Location = new Point(m_SettingsTabControl.Right - 78, m_SettingsTabControl.Bottom + 8);
            ClientSize = new Size(m_SettingsTabControl.Right + 10, m_OKButton.Bottom + 10);
        }

        private void InitializeComponent()
        {
            this.m_SettingsTabControl = new System.Windows.Forms.TabControl();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_SettingsTabControl
            // 
            this.m_SettingsTabControl.Location = new System.Drawing.Point(10, 10);
            this.m_SettingsTabControl.Name = "m_SettingsTabControl";
            this.m_SettingsTabControl.SelectedIndex = 0;
            this.m_SettingsTabControl.TabIndex = 0;
            // 
            // m_OKButton
            // 
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 1;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClicked);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 2;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // SettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_SettingsTabControl);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SettingsForm";
            this.Text = "Settings";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
