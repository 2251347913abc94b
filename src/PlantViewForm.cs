/*
 * Runs a dialog that reads plant family types from one family file, one comma or tab delimited
 * text file, or every family file in a folder, lists their plant parameters in a sortable view,
 * and writes highlighted rows into a new family file that is loaded into the host document. Each
 * load closes documents the form opened before, opens family files, reads their types in a
 * rolled-back transaction and stores records in m_PlantListFamilyTypeList, whose Status decides
 * which rows show. Rows and records are linked by family type name, held as both item key and Tag.
 * Whether the view has rows decides which controls are enabled.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;

using System.Threading;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

using SITES.Utilities;

namespace DraviLix
{
	// PlantViewForm
	//
	public class PlantViewForm : DraviLix.BaseDialog
	{
        #region member variables
        // class level variables
        Autodesk.Revit.DB.Units m_Units = null;
        /// <summary>
        /// Host document that receives the new family; families read from a source are separate
        /// documents opened beside it.
        /// </summary>
        Document m_CurDocument = null;
        /// <summary>
        /// Directory last loaded. It is compared with the text box to skip needless reloads, and
        /// the first family read copies it into an empty destination box.
        /// </summary>
        string m_strSourceDirectory = string.Empty;
        /// <summary>
        /// Single source file last loaded, compared with the text box the same way so an unchanged
        /// path is not read again.
        /// </summary>
        string m_strSourceFile = string.Empty;
        /// <summary>
        /// Symbol file whose symbol names currently fill the combo box; a change of path triggers a
        /// rebuild.
        /// </summary>
        string m_strSymbolFile = string.Empty;
        /// <summary>
        /// Records for every family type read from the current source. Each Status (Included,
        /// Selected, Excluded) decides whether the record is shown, and rows link back to records
        /// by family type name.
        /// </summary>
        List<DraviLix.FamilyTypeContainer> m_PlantListFamilyTypeList = null;
        /// <summary>
        /// Family documents opened by this form and kept open until the next load or until closing;
        /// null until the first family with types is kept.
        /// </summary>
        List<Document> m_OpenDocumentList = null;
        /// <summary>
        /// Snapshot of the recent file section taken before documents are opened, written back by
        /// ResetRecentFileList.
        /// </summary>
        List<KeyValuePair<string, string>> m_RecenFilesList = null;

        /// <summary>
        /// Column definitions in display order; entry n here is always column n of the list view,
        /// which both row-filling methods rely on.
        /// </summary>
        List<ParameterColumn> m_ParameterList = null;
        /// <summary>
        /// Column the list is sorted by; -1 means the list is unsorted.
        /// </summary>
        int m_nPlantListViewSortColumn = -1;

        FormatOptions m_FormatOptions = null;
        DisplayUnit m_DisplayUnitSystem = DisplayUnit.IMPERIAL;
        UnitSymbolType m_UnitSymbolType = UnitSymbolType.UST_NONE;
        TransactionContainer m_TransactionContainer = null;
        DecimalSymbol m_DecimalSymbolType;

        #endregion

        /// <summary>
        /// Builds the dialog against the host document: localizes every caption, captures the
        /// document's length format options and unit settings used to format length columns,
        /// restores saved options, checks shared parameters through ManagePlants, and finally
        /// disables the list-dependent controls because the list starts empty.
        /// </summary>
        public PlantViewForm(Document _CurDocument)
        {
            InitializeComponent();

            // windows commponents intialization
            Text = EPShared.LocalRM.GetString("PlantFamilyManagerDialog");

            m_SourceGroupBox.Text = EPShared.LocalRM.GetString("SourceDialog");
            m_SingleFileRadioButton.Text = EPShared.LocalRM.GetString("AMP_SingleFileDialog");
            m_DirectoryRadioButton.Text = EPShared.LocalRM.GetString("AMP_DirectoryMultipleFilesDialog");
            m_SingleFileGroupBox.Text = EPShared.LocalRM.GetString("SingleFileDialog");
            m_RFASingleFileRadioButton.Text = EPShared.LocalRM.GetString("AMP_RFAFileDialog");
            m_CommaSingleFileRadioButton.Text = EPShared.LocalRM.GetString("AMP_CSVFileDialog");
            m_TabSingleFileRadioButton.Text = EPShared.LocalRM.GetString("AMP_TabFileDialog");
            m_SingleFileLabel.Text = EPShared.LocalRM.GetString("AMP_FileDialog");
            m_DirectoryLabel.Text = EPShared.LocalRM.GetString("AMP_DirectoryDialog");
            
            // The group title is built from two localized strings joined by a space.
            m_PlantCollectionGroupBox.Text = EPShared.LocalRM.GetString("PlantDialog") + " " + EPShared.LocalRM.GetString("CollectionDialog");
            m_SearchButton.Text = EPShared.LocalRM.GetString("Searc_AMP_hDialog");
            m_UseParametersButton.Text = EPShared.LocalRM.GetString("AMP_UseParametersDialog");
            m_ColumnDisplayButton.Text = EPShared.LocalRM.GetString("Column_AMP_DisplayDialog");
            m_DeleteFamiliesButton.Text = EPShared.LocalRM.GetString("DeleteFromL_AMP_ampDialog");
            m_ShowAllFamiliesButton.Text = EPShared.LocalRM.GetString("Sho_AMP_wAllDialog");

            m_FamilySymbolGroupBox.Text = EPShared.LocalRM.GetString("FamilySymbolOptionsDialog");
            m_FamilySymbolFileLabel.Text = EPShared.LocalRM.GetString("S_AMP_ymbolFileDialog");
            m_SymbolNameLabel.Text = EPShared.LocalRM.GetString("Sym_AMP_bolNameDialog");
            m_CreateSymbolFromDWGCheckBox.Text = EPShared.LocalRM.GetString("Cr_AMP_eateSymbolDWGDialog");
            m_DWGSymbolBaseButton.Text = EPShared.LocalRM.GetString("D_AMP_WGSymbolDialog");

            m_DestinationGroupBox.Text = EPShared.LocalRM.GetString("DestinationDialog");
            m_DestinationFileLabel.Text = EPShared.LocalRM.GetString("Fi_AMP_leDialog");
            m_ExportButton.Text = EPShared.LocalRM.GetString("E_AMP_xportDialog");
            m_SaveFamilyButton.Text = EPShared.LocalRM.GetString("AMP_AddToFamilyDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            // private level variables
            m_CurDocument = _CurDocument;
            // One container serves every transaction this form runs on the host document: symbol
            // lookups, which are rolled back, and the final family load, which is committed.
            m_TransactionContainer = new TransactionContainer(_CurDocument);

            // These length format options drive how Height, PlantHeight, PlantWidth,
            // CharacteristicsFoliageSize and PlantSpacing values become display strings in both
            // list-filling methods.
            m_FormatOptions = m_CurDocument.GetUnits().GetFormatOptions(UnitType.UT_Length);
            m_DisplayUnitSystem = m_CurDocument.DisplayUnitSystem;
            m_Units = m_CurDocument.GetUnits();
            // Reading UnitSymbol can throw Revit's InvalidOperationException; the dialog then
            // formats lengths with no unit symbol instead of failing to open.
            try
            {
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }
            m_DecimalSymbolType = m_CurDocument.GetUnits().DecimalSymbol;

            // initializing variables
            InitializeControls();

            // Picks the browse button's tooltip from the source options, so InitializeControls
            // must run first for the radio buttons to hold their saved state.
            if (m_SingleFileRadioButton.Checked && m_RFASingleFileRadioButton.Checked)
            {
                EPToolTip.SetToolTip(m_SingleFileButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));
            }
            else if ((m_SingleFileRadioButton.Checked && m_CommaSingleFileRadioButton.Checked) ||
                    m_TabSingleFileRadioButton.Checked)
            {
                EPToolTip.SetToolTip(m_SingleFileButton, EPShared.LocalRM.GetString("LoadFileToolTip"));
            }

            EPToolTip.SetToolTip(m_FamilySymbolFileButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));
            EPToolTip.SetToolTip(m_DestinationFileButton, EPShared.LocalRM.GetString("NewFamilyToolTip"));

            // An empty record list; every later source load replaces it with a fresh one.
            m_PlantListFamilyTypeList = new List<DraviLix.FamilyTypeContainer>();
            // Details view is needed for the column headers built by LoadColumnSettings and for
            // the subitems each row adds to be visible.
            m_PlantListView.View = System.Windows.Forms.View.Details;

            ManagePlants.VerifySharedParameters(m_CurDocument, m_TransactionContainer);

            // setting sensitivities
            EnableDisableDialogFields();
        }

        #region private methods

        // InitializeControls
        //
        private void InitializeControls()
        {
            // nTmp and strTmp are reused for each setting read; each branch runs only when the
            // read succeeds, so a missing key keeps the default assigned just before it.
            int nTmp = 0;
            string strTmp = string.Empty;

            GetDialogPosition();

            // source
            m_SingleFileRadioButton.Checked = true;
            // Any stored value other than 0 selects directory mode, matching SaveSettings, which
            // writes 0 for single file and 1 for directory. Setting Checked raises OnSourceChecked
            // when the value changes, which swaps the visible path controls.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantViewSourceOption", ref nTmp))
            {
                if (nTmp == 0)
                {
                    m_SingleFileRadioButton.Checked = true;
                }
                else
                {
                    m_DirectoryRadioButton.Checked = true;
                }
            }

            m_RFASingleFileRadioButton.Checked = true;
            // 0 selects a family file, 1 comma delimited and any other value tab delimited, the
            // same encoding SaveSettings writes.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantViewSingleFileOption", ref nTmp))
            {
                if (nTmp == 0)
                {
                    m_RFASingleFileRadioButton.Checked = true;
                }
                else if (nTmp == 1)
                {
                    m_CommaSingleFileRadioButton.Checked = true;
                }
                else
                {
                    m_TabSingleFileRadioButton.Checked = true;
                }
            }

            m_CreateSymbolFromDWGCheckBox.Checked = false;
            // Only the exact value 1 checks the box; 0 or anything else leaves it cleared.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantViewCreateSymbolFromDWGCheck", ref nTmp))
            {
                if (nTmp == 1)
                {
                    m_CreateSymbolFromDWGCheckBox.Checked = true;
                }
            }

            // Restored paths are only placed in the text boxes; nothing is loaded until the user
            // leaves a box, presses Return or browses.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantViewDirectoryName", ref strTmp))
            {
                m_DirectoryTextBox.Text = strTmp;
            }

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantViewSingleFileName", ref strTmp))
            {
                m_SingleFileTextBox.Text = strTmp;
            }

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantViewFamilySymbolFileName", ref strTmp))
            {
                m_FamilySymbolFileTextBox.Text = strTmp;
            }

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantViewDestinationFileName", ref strTmp))
            {
                m_DestinationFileTextBox.Text = strTmp;
            }

            // Placeholder entry so the combo box has a selection before any symbol file is read;
            // LoadFamilySymbolInformation replaces it.
            m_SymbolNameComboBox.Items.Add(EPShared.LocalRM.GetString("AllGeometryString"));
            m_SymbolNameComboBox.SelectedIndex = 0;

            LoadColumnSettings();
        }

        // LoadColumnSettings
        //
        private void LoadColumnSettings()
        {
            // The "PlantView" list defines the displayed columns in order; column index nIdx in
            // the view corresponds to m_ParameterList[nIdx]. Clearing first lets this run again
            // after the column settings are edited.
            m_ParameterList = ManagePlants.GetParameterList("PlantView");

            m_PlantListView.Columns.Clear();

            string strTmp = string.Empty;
            for (int nIdx = 0; nIdx < m_ParameterList.Count; nIdx++)
            {
                strTmp = ManagePlants.GetPlantParamenterName(m_ParameterList[nIdx].PlantField);
                // Width is ten pixels per header character, so a 12-character header gets a
                // 120-pixel column.
                m_PlantListView.Columns.Add(strTmp, strTmp.Length * 10, HorizontalAlignment.Left);
            }
        }

        // SaveSettings
        //
        private void SaveSettings()
        {
            int nTmp = 0;

            // Converts the inverted single-file flag to an int: single file gives 0, directory
            // gives 1.
            nTmp = Convert.ToInt32(!m_SingleFileRadioButton.Checked);
            ApplicationUtility.Settings.eplSetE_SetSetting("PlantViewSourceOption", nTmp);

            // Encodes the file type as 0, 1 or 2 in the same order InitializeControls decodes it.
            if (m_RFASingleFileRadioButton.Checked)
            {
                nTmp = 0;
            }
            else if (m_CommaSingleFileRadioButton.Checked)
            {
                nTmp = 1;
            }
            else
            {
                nTmp = 2;
            }
            ApplicationUtility.Settings.eplSetE_SetSetting("PlantViewSingleFileOption", nTmp);

            if (m_CreateSymbolFromDWGCheckBox.Checked)
            {
                nTmp = 1;
            }
            else
            {
                nTmp = 0;
            }
            ApplicationUtility.Settings.eplSetE_SetSetting("PlantViewCreateSymbolFromDWGCheck", nTmp);

            // Empty paths are not written, so clearing a box never erases the previously saved
            // path.
            if (m_DirectoryTextBox.Text != string.Empty)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlantViewDirectoryName", m_DirectoryTextBox.Text);
            }

            if (m_SingleFileTextBox.Text != string.Empty)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlantViewSingleFileName", m_SingleFileTextBox.Text);
            }

            if (m_FamilySymbolFileTextBox.Text != string.Empty)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlantViewFamilySymbolFileName", m_FamilySymbolFileTextBox.Text);
            }

            if (m_DestinationFileTextBox.Text != string.Empty)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlantViewDestinationFileName", m_DestinationFileTextBox.Text);
            }

            // Stores each column's Order under a key built from its field name, for example
            // "PlantView" + "PlantHeight" + "ColumnOrder".
            for (int nIdx = 0; nIdx < m_ParameterList.Count; nIdx++ )
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlantView" + m_ParameterList[nIdx].PlantField.ToString() + "ColumnOrder",
                                                                m_ParameterList[nIdx].Order);
            }
        }

        // EnableDisableDialogFields
        //
        private void EnableDisableDialogFields()
        {
            // Default overload, which also updates the four list buttons.
            EnableDisableDialogFields(true);
        }

        // EnableDisableDialogFields
        //
        private void EnableDisableDialogFields(bool _bApplyToListButtons)
        {
            // Everything depends on whether the list view currently has rows. Callers pass false
            // after search, show-all and delete, so Search, Use Parameters, Column Display and
            // Show All keep their state even when those actions change the row count; Delete and
            // the lower groups always follow it.
            bool bListButtonsEnbl = false;

            if (m_PlantListView.Items.Count > 0)
            {
                bListButtonsEnbl = true;
            }

            m_PlantListView.Enabled = bListButtonsEnbl;

            if (_bApplyToListButtons)
            {
                m_SearchButton.Enabled = bListButtonsEnbl;
                m_UseParametersButton.Enabled = bListButtonsEnbl;
                m_ColumnDisplayButton.Enabled = bListButtonsEnbl;
                m_ShowAllFamiliesButton.Enabled = bListButtonsEnbl;
            }
            m_DeleteFamiliesButton.Enabled = bListButtonsEnbl;

            m_FamilySymbolGroupBox.Enabled = bListButtonsEnbl;
            // Symbol file controls and the DWG button are mutually exclusive: the file controls
            // need rows and the DWG box cleared, the DWG button needs rows and the box checked.
            if (bListButtonsEnbl && !m_CreateSymbolFromDWGCheckBox.Checked)
            {
                m_FamilySymbolFileLabel.Enabled = true;
                m_FamilySymbolFileTextBox.Enabled = true;
                m_FamilySymbolFileButton.Enabled = true;

                m_SymbolNameLabel.Enabled = true;
                m_SymbolNameComboBox.Enabled = true;
            }
            else
            {
                m_FamilySymbolFileLabel.Enabled = false;
                m_FamilySymbolFileTextBox.Enabled = false;
                m_FamilySymbolFileButton.Enabled = false;

                m_SymbolNameLabel.Enabled = false;
                m_SymbolNameComboBox.Enabled = false;
            }
            m_CreateSymbolFromDWGCheckBox.Enabled = bListButtonsEnbl;
            if (bListButtonsEnbl && m_CreateSymbolFromDWGCheckBox.Checked)
            {
                m_DWGSymbolBaseButton.Enabled = bListButtonsEnbl;
            }
            else
            {
                m_DWGSymbolBaseButton.Enabled = false;
            }

            m_DestinationGroupBox.Enabled = bListButtonsEnbl;
            m_DestinationFileLabel.Enabled = bListButtonsEnbl;
            m_DestinationFileTextBox.Enabled = bListButtonsEnbl;
            m_DestinationFileButton.Enabled = bListButtonsEnbl;

            m_ExportButton.Enabled = bListButtonsEnbl;
            m_SaveFamilyButton.Enabled = bListButtonsEnbl;
        }

        // PopulateFamilyTypeSetList
        //
        private List<DraviLix.FamilyTypeContainer> PopulateFamilyTypeSetList(FamilyManager _FamilyManager,
                                                                                List<ExternalDefinitionContainer> _ExternalDefinitionList)
        {
            // Returns null, not an empty list, when the family has no new named types;
            // VerifyFileAndPopulateFamilyTypeSetList uses that null to close a document it opened.
            List<DraviLix.FamilyTypeContainer> lstRetVal = null;
            string strPlantField = string.Empty;
            string strFamilyTypeName = string.Empty;
            // bProcess marks a type name already present in m_PlantListFamilyTypeList; it is reset
            // after each skipped type so the next type starts unmarked.
            bool bProcess = false;
            ProgressBarForm pbar = null;

            // create one form and show it as the type is being processed
            // this has to be done only for the single rfa file, because all other
            // proceses have their progress bar forms already created
            if (m_RFASingleFileRadioButton.Checked && m_SingleFileRadioButton.Checked)
            {
                // The fixed maximum of 10000 is not tied to the number of types; SetMaxValue below
                // fills the bar at the end whatever count was reached.
                pbar = new ProgressBarForm();
                // now setting the progress bar minimum and maximum values
                pbar.MinValue = 0;
                pbar.MaxValue = 10000;
                pbar.Message = EPShared.LocalRM.GetString("ProgressbarImportMessage");
                pbar.ShowForm();
                pbar.Refresh();
            }

            // Each type with a non-blank trimmed name and not yet listed adds one progress step
            // per column plus one for the type, so with 6 columns a new type advances the bar by 7
            // and a skipped type by 1.
            foreach (FamilyType type in _FamilyManager.Types)
            {
                strFamilyTypeName = type.Name.Trim();
                if (strFamilyTypeName != string.Empty)
                {
                    // first verify if FamilyType is already in the list
                    foreach (DraviLix.FamilyTypeContainer famtype in m_PlantListFamilyTypeList)
                    {
                        // Case-insensitive match on the trimmed name, so "Oak" and "oak" count as
                        // the same type and only the first one read is kept.
                        if (string.Compare(strFamilyTypeName, famtype.FamilyTypeWrapper.FamilyTypeName, true) == 0)
                        {
                            bProcess = true;
                            break;
                        }
                    }

                    if (!(bProcess))
                    {
                        ListViewItem item = new ListViewItem();
                        for (int nIdx = 0; nIdx < m_ParameterList.Count; nIdx++ )
                        {
                            strPlantField = string.Empty;

                            // The parameter name comes from the column's PlantField; when the
                            // family lacks it or the value cannot be read, strPlantField stays
                            // empty and the cell is blank, except for length columns.
                            FindParamenterValue(_FamilyManager, type, ManagePlants.GetPlantParamenterName(m_ParameterList[nIdx].PlantField), ref strPlantField);

                            // Length columns are always formatted: an empty value becomes 1.0
                            // before conversion, otherwise the raw double string is parsed back
                            // and converted with the document's display units and accuracy.
                            if (m_ParameterList[nIdx].PlantField == PlantField.Height ||
                                m_ParameterList[nIdx].PlantField == PlantField.PlantHeight ||
                                m_ParameterList[nIdx].PlantField == PlantField.PlantWidth ||
                                m_ParameterList[nIdx].PlantField == PlantField.CharacteristicsFoliageSize ||
                                m_ParameterList[nIdx].PlantField == PlantField.PlantSpacing)
                            {
                                double dValue = 1.0;
                                if (strPlantField != string.Empty)
                                {
                                    dValue = ValueConversion.ToDouble(strPlantField);
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
                                                                            m_FormatOptions.Accuracy, m_UnitSymbolType,
                                                                            m_Units, ref strPlantField, true);
                            }

                            // Column 0 creates the row, using the type name as item key for the
                            // IndexOfKey lookup in OnDeleteFamiliesButtonClick and as Tag for the
                            // selection lookups; later columns append subitems in column order.
                            if (nIdx == 0)
                            {
                                item = m_PlantListView.Items.Add(strFamilyTypeName, strPlantField, string.Empty);
                                item.Tag = strFamilyTypeName;
                            }
                            else
                            {
                                item.SubItems.Add(strPlantField);
                            }
                            if (m_RFASingleFileRadioButton.Checked && m_SingleFileRadioButton.Checked)
                            {
                                pbar.UpdateProgressBar(1);
                            }
                        }
                        // The record is added even if m_ParameterList is empty and no row was
                        // created; its parameter set is read from the external definitions passed
                        // in.
                        if (lstRetVal == null) lstRetVal = new List<DraviLix.FamilyTypeContainer>();
                        lstRetVal.Add(new DraviLix.FamilyTypeContainer(new FamilyTypeWrapper(type),
                            ManagePlants.GetFamilyParameterSetForType(type, _FamilyManager, _ExternalDefinitionList)));
                    }
                    else
                    {
                        bProcess = false;
                    }
                }
                if (m_RFASingleFileRadioButton.Checked && m_SingleFileRadioButton.Checked)
                {
                    pbar.UpdateProgressBar(1);
                }
            }

            //closing and disposign the dialog after procesing every selected type
            if (m_RFASingleFileRadioButton.Checked && m_SingleFileRadioButton.Checked)
            {
                pbar.SetMaxValue();
                // Short pause with the bar full before the progress form closes.
                System.Threading.Thread.Sleep(300);
                pbar.Close();
            }


            return lstRetVal;
        }

        // FindParamenterValue
        //
        private bool FindParamenterValue(FamilyManager FamilyManager, FamilyType type, string _strParamter, ref string _strValue)
        {
            // Returns true only when the named family parameter exists, maps back to a PlantField
            // other than None, has a value for this type, and is stored as Double, Integer or
            // String; other storage types leave _strValue unchanged.
            PlantField lPlantField = PlantField.None;
            bool bRetVal = false;

            FamilyParameter famParameter = FamilyManager.get_Parameter(_strParamter);
            if (famParameter != null)
            {
                lPlantField = ManagePlants.GetPlantFieldFromParamenter(famParameter.Definition.Name);
                if (lPlantField != PlantField.None && type.HasValue(famParameter))
                {
                    switch (famParameter.StorageType)
                    {
                        case StorageType.Double:
                            // FamilyType.AsDouble and AsInteger return nullable values; the
                            // is-check is false when no value is held.
                            if (type.AsDouble(famParameter) is double)
                            {
                                bRetVal = true;
                                _strValue = ValueConversion.ToString((double)type.AsDouble(famParameter));
                            }
                            break;
                        case StorageType.Integer:
                            if (type.AsInteger(famParameter) is int)
                            {
                                bRetVal = true;
                                _strValue = Convert.ToString(type.AsInteger(famParameter));
                            }
                            break;
                        case StorageType.String:
                            if (type.AsString(famParameter) != null)
                            {
                                bRetVal = true;
                                _strValue = type.AsString(famParameter);
                            }
                            break;
                    }
                }
            }

            return bRetVal;
        }

        // OnSearchButton
        //
        private void OnSearchButton(object sender, System.EventArgs e)
        {

            // Marks the records of highlighted rows as Selected before the search runs.
            SetSelectedPlantList();

            // The search works on the record list by reference; when it returns false the rows are
            // left as they are.
            if (ManagePlants.FindFamilyTypes(EPShared.LocalRM.GetString("PlantViewSearchTitle"), m_CurDocument, ref m_PlantListFamilyTypeList))
            {
                int nIdx = -1;

                //remove all items that are not selected
                for (nIdx = 0; nIdx < m_PlantListView.Items.Count; nIdx++)
                {
                    // Keeps only highlighted rows; after RemoveAt the index steps back so the row
                    // that moved into this slot is checked too. Example: rows A, B, C with only C
                    // highlighted removes A at 0, then B at 0, and stops with C at 0.
                    if (!(m_PlantListView.SelectedIndices.Contains(nIdx)))
                    {
                        m_PlantListView.Items.RemoveAt(nIdx);
                        nIdx--;
                    }
                }

                // Sorting is cleared so re-added rows follow the kept rows in record order.
                m_nPlantListViewSortColumn = -1;
                m_PlantListView.Sorting = SortOrder.None;
                string strValue = string.Empty;
                foreach (DraviLix.FamilyTypeContainer FamilyTypeContainer in m_PlantListFamilyTypeList)
                {
                    // Only Included records are added back; Selected ones are already shown by the
                    // kept rows and Excluded ones stay hidden.
                    if (FamilyTypeContainer.Status == FamilyParameterWrapperStatus.Included)
                    {
                        PopulatePlantListView(FamilyTypeContainer);
                    }
                }
            }
            EnableDisableDialogFields(false);
        }

        // ValidateFields
        //
        private bool ValidateFields()
        {
            //symbol file validation
            string strFileName = m_FamilySymbolFileTextBox.Text;
            // Checks run in order and stop at the first failure with an error box, returning
            // false: symbol file path first, then destination path. An empty symbol path fails at
            // once.
            if (string.IsNullOrEmpty(strFileName))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("SpecifySymbolFileNameMessage"),
                                     EPShared.LocalRM.GetString("Error"),
                                     MessageBoxIcon.Error);
                m_FamilySymbolFileTextBox.Focus();
                return false;
            }

            string strExtension = string.Empty;
            strExtension = ".rfa";
            // No ".rfa" anywhere in the text (case-sensitive search): the path must contain a
            // separator after its first character and the part before the last separator must be
            // an existing directory, then ".rfa" is appended. Example: C:\Plants\Oak checks
            // C:\Plants and becomes C:\Plants\Oak.rfa.
            if (strFileName.IndexOf(strExtension) < 0)
            {
                // A bare name such as Oak, or a path whose only separator is its first character,
                // fails as an invalid directory.
                if (strFileName.IndexOf(@"\") > 0 || strFileName.IndexOf("/") > 0)
                {
                    int nTmp = -1;
                    if (strFileName.IndexOf(@"\") > 0)
                    {
                        nTmp = strFileName.LastIndexOf(@"\");
                    }
                    else if (strFileName.IndexOf("/") > 0)
                    {
                        nTmp = strFileName.LastIndexOf("/");
                    }

                    if (Directory.Exists(strFileName.Substring(0, nTmp)))
                    {
                        strFileName += ".rfa";
                    }
                    else
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"),
                                             EPShared.LocalRM.GetString("Error"),
                                             MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"),
                                         EPShared.LocalRM.GetString("Error"),
                                         MessageBoxIcon.Error);
                    return false;
                }
            }
            else if (strFileName.IndexOf(@"\") > 0 || strFileName.IndexOf("/") > 0)
            {
                // Text already containing ".rfa" only has its directory part checked here.
                int nTmp = -1;
                if (strFileName.IndexOf(@"\") > 0)
                {
                    nTmp = strFileName.LastIndexOf(@"\");
                }
                else if (strFileName.IndexOf("/") > 0)
                {
                    nTmp = strFileName.LastIndexOf("/");
                }

                if (!(Directory.Exists(strFileName.Substring(0, nTmp))))
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"),
                                         EPShared.LocalRM.GetString("Error"),
                                         MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // A name with ".rfa" but no directory part, such as Oak.rfa, is rejected as well.
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"),
                                     EPShared.LocalRM.GetString("Error"),
                                     MessageBoxIcon.Error);
                return false;
            }

            // Writes back any appended extension so the box shows the path that is checked and
            // later used for the new family.
            m_FamilySymbolFileTextBox.Text = strFileName;

            // The file must then exist and its real extension must be .rfa, ignoring case; text
            // like C:\x.rfa\Oak passes the substring test above but fails here.
            if (!(File.Exists(strFileName)))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("ExistingSymbolFileName"),
                                    EPShared.LocalRM.GetString("Error"),
                                    MessageBoxIcon.Error);
                m_FamilySymbolFileTextBox.Focus();
                return false;
            }

            FileInfo fi = new FileInfo(strFileName);
            if (string.Compare(fi.Extension, ".rfa", true) != 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("SymbolNoRFAExtension"),
                                    EPShared.LocalRM.GetString("Error"),
                                    MessageBoxIcon.Error);
                m_FamilySymbolFileTextBox.Focus();
                return false;
            }

            //destination file validation
            strFileName = m_DestinationFileTextBox.Text;
            // Destination must be non-empty and end in .rfa; no extension is appended here,
            // AddExtensionToDestination does that when the box loses focus.
            if (string.IsNullOrEmpty(strFileName))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("SpecifyDestinationFileMessage"),
                                     EPShared.LocalRM.GetString("Error"),
                                     MessageBoxIcon.Error);
                m_DestinationFileTextBox.Focus();
                return false;
            }

            fi = new FileInfo(strFileName);
            if (string.Compare(fi.Extension, ".rfa", true) != 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoRFAExtforDestinationMessage"),
                                    EPShared.LocalRM.GetString("Error"),
                                    MessageBoxIcon.Error);
                m_DestinationFileTextBox.Focus();
                return false;
            }

            // In single-file mode the destination may not be the source file;
            // RevitUtility.CompareFileNames returns 0 for a match.
            if (m_SingleFileRadioButton.Checked && RevitUtility.CompareFileNames(m_SingleFileTextBox.Text, strFileName) == 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("SameSourceAndDestinationFileMessage"),
                                     EPShared.LocalRM.GetString("Error"),
                                     MessageBoxIcon.Error);
                m_DestinationFileTextBox.Focus();
                return false;
            }

            // An existing destination needs confirmation. For a file other than the host document:
            // Yes closes the copy open in the session, preferring this form's own open document,
            // then deletes the file; No keeps the file and continues; Cancel aborts.
            if (File.Exists(strFileName))
            {
                if (RevitUtility.CompareFileNames(m_CurDocument.PathName, strFileName) != 0)
                {
                    DialogResult res = RevitMessageBox.Show(EPShared.LocalRM.GetString("DestinationOverWrite"),
                                                            EPShared.LocalRM.GetString("Warning"),
                                                            MessageBoxButtons.YesNoCancel,
                                                            MessageBoxIcon.Warning);
                    if (res == DialogResult.Yes)
                    {
                        Document curOpenedDoc = null;
                        bool bIsOpened = ManagePlants.IsDocumentOpen(m_CurDocument.Application, strFileName, ref curOpenedDoc);
                        if (bIsOpened)
                        {
                            bool bFound = false;
                            if (m_OpenDocumentList != null && m_OpenDocumentList.Count > 0)
                            {
                                // Walks backwards so RemoveAt does not shift entries still to be
                                // visited; the matched document is closed unsaved and dropped from
                                // the list so CloseOpenDocuments does not close it again.
                                for (int nIdx = (m_OpenDocumentList.Count - 1); nIdx >= 0; nIdx--)
                                {
                                    if (RevitUtility.CompareFileNames(m_OpenDocumentList[nIdx].PathName, curOpenedDoc.PathName) == 0)
                                    {
                                        m_OpenDocumentList[nIdx].Close(false);
                                        m_OpenDocumentList.RemoveAt(nIdx);
                                        bFound = true;
                                        break;
                                    }
                                }
                            }

                            // A document open in the session but not opened by this form is closed
                            // without saving too.
                            if (!bFound)
                            {
                                curOpenedDoc.Close(false);
                            }
                        }

                        File.Delete(strFileName);
                    }
                    else if (res == DialogResult.Cancel)
                    {
                        return false;
                    }
                }
                else
                {
                    // When the destination is the host document's own file only Yes or No is
                    // offered; No aborts, and nothing is closed or deleted.
                    DialogResult res = RevitMessageBox.Show(EPShared.LocalRM.GetString("DestinationOverWrite"),
                                            EPShared.LocalRM.GetString("Warning"),
                                            MessageBoxButtons.YesNo,
                                            MessageBoxIcon.Warning);
                    if (res == DialogResult.No)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        // SetSelectedPlantList
        //
        private void SetSelectedPlantList()
        {
            // For each highlighted row, finds the first non-Excluded record whose type name
            // matches the row Tag ignoring case and marks it Selected; records of other rows keep
            // their status, and nothing changes when no row is highlighted.
            int nListViewCount = -1;
            int nPlantCtr = 0;
            int nIdx = -1;

            if ((nListViewCount = m_PlantListView.SelectedItems.Count) >= 1)
            {
                for (nPlantCtr = 0; nPlantCtr < nListViewCount; nPlantCtr++)
                {
                    for (nIdx = 0; nIdx < m_PlantListFamilyTypeList.Count; nIdx++)
                    {
                        if (m_PlantListFamilyTypeList[nIdx].Status != FamilyParameterWrapperStatus.Excluded &&
                            string.Compare((string)(m_PlantListView.SelectedItems[nPlantCtr]).Tag, m_PlantListFamilyTypeList[nIdx].FamilyTypeWrapper.FamilyTypeName, true) == 0)
                        {
                            m_PlantListFamilyTypeList[nIdx].Status = FamilyParameterWrapperStatus.Selected;
                            break;
                        }
                    }
                }
            }
        }

        // FindSelectedPlantList
        //
        private bool FindSelectedPlantList(ref List<DraviLix.FamilyTypeContainer> _SelectedPlantList)
        {
            // Same matching as SetSelectedPlantList, but appends the records to the caller's list
            // without changing status. Returns false with an error box only when nothing is
            // highlighted; highlighted rows with no matching record are skipped and it still
            // returns true.
            int nListViewCount = -1;
            int nPlantCtr = 0;
            int nIdx = -1;

            if ((nListViewCount = m_PlantListView.SelectedItems.Count) >= 1)
            {
                for (nPlantCtr = 0; nPlantCtr < nListViewCount; nPlantCtr++)
                {
                    for (nIdx = 0; nIdx < m_PlantListFamilyTypeList.Count; nIdx++)
                    {
                        if (m_PlantListFamilyTypeList[nIdx].Status != FamilyParameterWrapperStatus.Excluded &&
                            string.Compare((string)(m_PlantListView.SelectedItems[nPlantCtr]).Tag, m_PlantListFamilyTypeList[nIdx].FamilyTypeWrapper.FamilyTypeName, true) == 0)
                        {
                            _SelectedPlantList.Add(m_PlantListFamilyTypeList[nIdx]);
                            break;
                        }
                    }
                }
            }
            else
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantsSelected"),
                                     EPShared.LocalRM.GetString("Error"),
                                     MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        // OnSaveFamilyButton
        //
        private void OnSaveFamilyButton(object sender, System.EventArgs e)
        {
            // Validation runs only after a selection is found, because && short-circuits, so with
            // no rows highlighted no path error is shown.
            List<DraviLix.FamilyTypeContainer> SelectedPlantList = new List<DraviLix.FamilyTypeContainer>();

            if (FindSelectedPlantList(ref SelectedPlantList) && ValidateFields())
            {
                // get the full name
                FileInfo fi = new FileInfo(RevitUtility.GetFormattedFileName(m_DestinationFileTextBox.Text, true));

                // create the new family file and save it into the specified location
                if (ManagePlants.CreateNewFamilyDocument(m_CurDocument, SelectedPlantList,
                                                            m_FamilySymbolFileTextBox.Text,
                                                            (string)m_SymbolNameComboBox.SelectedItem,
                                                            fi.FullName))
                {
                    // create a new transaction
                    m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantFamilyTransaction") + fi.Name);

                    // The new file is loaded into the host document inside a transaction named
                    // with the file name; it runs only when CreateNewFamilyDocument reported
                    // success.
                    RevitUtility.LoadFamily(m_CurDocument, fi.FullName, true, ref m_TransactionContainer);

                    m_TransactionContainer.Commit();
                }
                // Settings are saved whenever validation passed, even if creating the family file
                // failed.
                SaveSettings();
            }
        }

        // OnSingleFileButton
        //
        private void OnSingleFileButton(object sender, System.EventArgs e)
        {
            // The filter follows the chosen single-file type; after OK the new path is loaded at
            // once instead of waiting for focus to leave the box.
            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();

            if (m_RFASingleFileRadioButton.Checked)
            {
                openFileDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
            }
            else if (m_CommaSingleFileRadioButton.Checked)
            {
                openFileDlg.Filter = ApplicationUtility.GetString("CSVAndTxtFilePickerFilter");
            }
            else
            {
                openFileDlg.Filter = ApplicationUtility.GetString("TxtFilePickerFilter");
            }
            openFileDlg.FilterIndex = 1;
            openFileDlg.RestoreDirectory = true;

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                m_SingleFileTextBox.Text = openFileDlg.FileName;
                LoadFileFamilyInformation();
            }
        }

        // OnFamilySymbolFileButton
        //
        private void OnFamilySymbolFileButton(object sender, System.EventArgs e)
        {
            // After OK the symbol names are rebuilt for the chosen file.
            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();
            openFileDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
            openFileDlg.FilterIndex = 1;
            openFileDlg.RestoreDirectory = true;

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                m_FamilySymbolFileTextBox.Text = openFileDlg.FileName;
                LoadFamilySymbolInformation();
            }
        }

        // OnDestinationFileButton
        //
        private void OnDestinationFileButton(object sender, System.EventArgs e)
        {
            // A save dialog is used because the destination may not exist yet; choosing a path
            // only fills the box, and focusing it means that leaving it later runs
            // AddExtensionToDestination.
            System.Windows.Forms.SaveFileDialog openFileDlg = new System.Windows.Forms.SaveFileDialog();
            openFileDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
            openFileDlg.FilterIndex = 1;
            openFileDlg.RestoreDirectory = true;

            if (openFileDlg.ShowDialog() == DialogResult.OK)
            {
                m_DestinationFileTextBox.Text = openFileDlg.FileName;
                m_DestinationFileTextBox.Focus();
            }
        }

        // OnDirectoryPickerButton
        //
        private void OnDirectoryPickerButton(object sender, System.EventArgs e)
        {
            // Starts at the parent of the stored path, so C:\Plants\Trees opens at C:\Plants; the
            // new folder is loaded only after OK.
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            folderBrowserDialog1.Description = EPShared.LocalRM.GetString("SelectRFADir");
            folderBrowserDialog1.ShowNewFolderButton = false;
            if (m_DirectoryTextBox.Text != string.Empty)
            {
                folderBrowserDialog1.SelectedPath = Path.GetDirectoryName(m_DirectoryTextBox.Text);
            }
            if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                m_DirectoryTextBox.Text = folderBrowserDialog1.SelectedPath;
                LoadDirectoryFamilyInformation();
            }
        }

        // OnDirectoryTextBoxLeaveFocus
        //
        private void OnDirectoryTextBoxLeaveFocus(object sender, System.EventArgs e)
        {
            // Leaving the box reloads only when the text differs from the directory last loaded.
            LoadDirectoryFamilyInformation();
        }

        // LoadDirectoryFamilyInformation
        //
        private void LoadDirectoryFamilyInformation()
        {
            // Reload happens only when the text names a different directory than
            // m_strSourceDirectory, so tabbing through the box does not reopen files.
            if (RevitUtility.CompareDirectoryNames(m_strSourceDirectory, m_DirectoryTextBox.Text) != 0)
            {
                // Closing first writes back the recent file list captured at the previous load; a
                // new snapshot is then taken before new documents are opened.
                CloseOpenDocuments();

                //now reloading information from directory provided
                FindRecentFileList();
                m_strSourceDirectory = m_DirectoryTextBox.Text;
                m_PlantListView.Items.Clear();
                // Fresh record list and empty view, so records from the previous source never mix
                // with the new ones.
                m_PlantListFamilyTypeList = new List<DraviLix.FamilyTypeContainer>();
                if (m_OpenDocumentList != null) m_OpenDocumentList.Clear();
                // An empty or missing directory leaves the list empty, which disables the list
                // controls below.
                if (m_strSourceDirectory != string.Empty)
                {
                    DirectoryInfo CurrentDirectory = new DirectoryInfo(m_strSourceDirectory);
                    if (Directory.Exists(m_strSourceDirectory))
                    {
                        // Only the top folder is searched. Progress advances one step per file,
                        // including backup copies that VerifyFileAndPopulateFamilyTypeSetList
                        // skips.
                        FileInfo[] NewFiles = CurrentDirectory.GetFiles("*.rfa");

                        ProgressBarForm pbar = new ProgressBarForm();
                        // now setting the progress bar minimum and maximum values
                        pbar.MinValue = 0;
                        pbar.MaxValue = NewFiles.Length;
                        pbar.Message = EPShared.LocalRM.GetString("ProgressbarLoadingFilesMessage");
                        pbar.ShowForm();
                        pbar.Refresh();

                        foreach (FileInfo CurrentFile in NewFiles)
                        {
                            VerifyFileAndPopulateFamilyTypeSetList(CurrentFile);
                            // now calling the progress bar updating
                            pbar.UpdateProgressBar(1);
                        }
                        //closing and disposign the dialog after procesing every selected type
                        pbar.SetMaxValue();
                        System.Threading.Thread.Sleep(300);
                        pbar.Close();

                    }
                }
                EnableDisableDialogFields();
                // Runs after loading because the first family read may have filled an empty symbol
                // file box.
                LoadFamilySymbolInformation();
            }
        }

        // FindRecentFileList
        //
        private void FindRecentFileList()
        {
            // Snapshot of the "Recent File List" section of the Revit ini file, taken before this
            // form opens any documents.
            m_RecenFilesList = Settings.eplSetE_GetSectionValuesAsList("Recent File List", ApplicationUtility.RevitIniFilename);
        }

        // ResetRecentFileList
        //
        private void ResetRecentFileList()
        {
            // Rewrites the section from the snapshot by deleting it and writing back each
            // key/value pair, but only if the snapshot has entries and the delete succeeded; an
            // empty or null snapshot leaves the ini file as it is.
            if (m_RecenFilesList != null && m_RecenFilesList.Count > 0)
            {
                if (Settings.eplSetE_DeleteSection("Recent File List", ApplicationUtility.RevitIniFilename))
                {
                    foreach (KeyValuePair<string, string> keypair in m_RecenFilesList)
                    {
                        Settings.eplSetE_SetSetting("Recent File List", keypair.Key, keypair.Value, ApplicationUtility.RevitIniFilename);
                    }
                }
            }
        }

        //CloseOpenDocuments
        //
        private void CloseOpenDocuments()
        {
            // Closes, without saving, only documents this form opened itself; documents already
            // open before a load were never added. Walking backwards lets RemoveAt run inside the
            // loop.
            if (m_OpenDocumentList != null && m_OpenDocumentList.Count > 0)
            {
                for (int nIdx = (m_OpenDocumentList.Count - 1); nIdx >= 0; nIdx--)
                {
                    m_OpenDocumentList[nIdx].Close(false);
                    m_OpenDocumentList.RemoveAt(nIdx);
                }
            }
            // Runs even when no documents were open, so the recent list is written back on every
            // reload and on closing.
            ResetRecentFileList();
        }

        // OnPlantViewFormClosing
        //
        private void OnPlantViewFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Releases opened family documents and stores the window position; dialog options are
            // saved only by OnSaveFamilyButton.
            CloseOpenDocuments();
            SetDialogPosition();
        }

        // OnSymbolBaseButton
        //
        private void OnSymbolBaseButton(object sender, System.EventArgs e)
        {
            // The DWG viewer shares this form's transaction container; any result except Cancel
            // puts the saved file name into the symbol file box.
            PlantDWGViewer DWGViewer = new PlantDWGViewer(m_CurDocument, m_TransactionContainer);
            using (PlantDWGCreatorForm dlg = new PlantDWGCreatorForm(DWGViewer))
            {
                if (!(dlg.ShowDialog() == DialogResult.Cancel))
                {
                    m_FamilySymbolFileTextBox.Text = dlg.SaveAsFileName;
                }
            }
        }

        // OnSourceChecked
        //
        private void OnSourceChecked(object sender, System.EventArgs e)
        {
            // Both source radio buttons are wired here, so it runs twice per switch; the outcome
            // depends only on the single-file button, making the second call harmless. The file
            // and directory controls share one position and only one set is visible.
            m_DirectoryLabel.Visible = !m_SingleFileRadioButton.Checked;
            m_DirectoryTextBox.Visible = !m_SingleFileRadioButton.Checked;
            m_DirectoryButton.Visible = !m_SingleFileRadioButton.Checked;

            m_SingleFileLabel.Visible = m_SingleFileRadioButton.Checked;
            m_SingleFileTextBox.Visible = m_SingleFileRadioButton.Checked;
            m_SingleFileButton.Visible = m_SingleFileRadioButton.Checked;
            m_RFASingleFileRadioButton.Enabled = m_SingleFileRadioButton.Checked;
            m_CommaSingleFileRadioButton.Enabled = m_SingleFileRadioButton.Checked;
            m_TabSingleFileRadioButton.Enabled = m_SingleFileRadioButton.Checked;
        }

        // FileRadioButtonCheckedChanged
        //
        private void FileRadioButtonCheckedChanged(object sender, System.EventArgs e)
        {
            // Same tooltip choice as in the constructor, made again whenever a file type button
            // changes.
            if (m_SingleFileRadioButton.Checked && m_RFASingleFileRadioButton.Checked)
            {
                EPToolTip.SetToolTip(m_SingleFileButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));
            }
            else if ((m_SingleFileRadioButton.Checked && m_CommaSingleFileRadioButton.Checked) ||
                    m_TabSingleFileRadioButton.Checked)
            {
                EPToolTip.SetToolTip(m_SingleFileButton, EPShared.LocalRM.GetString("LoadFileToolTip"));
            }
        }

        // LoadFileFamilyInformation
        //
        private void LoadFileFamilyInformation()
        {
            // Reloads only when the path differs from the last loaded file, with the same close,
            // snapshot and reset steps as LoadDirectoryFamilyInformation.
            if (RevitUtility.CompareFileNames(m_strSourceFile, m_SingleFileTextBox.Text) != 0)
            {
                CloseOpenDocuments();

                //now reloading information from rfa file provided
                FindRecentFileList();
                m_strSourceFile = m_SingleFileTextBox.Text;
                m_PlantListView.Items.Clear();
                m_PlantListFamilyTypeList = new List<DraviLix.FamilyTypeContainer>();
                if (m_OpenDocumentList != null) m_OpenDocumentList.Clear();

                if (!(string.IsNullOrEmpty(m_strSourceFile)))
                {
                    FileInfo CurrentFile = new FileInfo (m_strSourceFile);
                    if (File.Exists(m_strSourceFile))
                    {
                        // Family files go through the same open-and-read path as directory loads;
                        // only the .rfa extension is accepted, ignoring case.
                        if (m_RFASingleFileRadioButton.Checked)
                        {
                            if (string.Compare(CurrentFile.Extension, ".rfa", true) != 0)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("SingleFileNoRFAMessage"),
                                                        EPShared.LocalRM.GetString("Error"),
                                                        MessageBoxIcon.Error);
                                return;
                            }

                            VerifyFileAndPopulateFamilyTypeSetList(CurrentFile);
                        }
                        else //Comma Delimited or Tab Delimited
                        {
                            // Text modes accept .txt or .csv for either separator; the radio
                            // button, not the extension, decides the separator.
                            if (string.Compare(CurrentFile.Extension, ".txt", true) != 0 &&
                                string.Compare(CurrentFile.Extension, ".csv", true) != 0)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("SingleFileNoCSVTXTMessage"),
                                                        EPShared.LocalRM.GetString("Error"),
                                                        MessageBoxIcon.Error);
                                return;
                            }

                            string strSeparator = string.Empty;

                            if (m_CommaSingleFileRadioButton.Checked)
                            {
                                strSeparator = ",";
                            }
                            else if (m_TabSingleFileRadioButton.Checked)
                            {
                                strSeparator = "\t";
                            }

                            List<DraviLix.FamilyTypeContainer> lstFamily = new List<DraviLix.FamilyTypeContainer>();

                            // The import fills m_PlantListFamilyTypeList directly, and every
                            // record it produces is shown whatever its status.
                            ImportExport.ImportFileWithSeparator(
                                m_CurDocument, m_strSourceFile, strSeparator, ref m_PlantListFamilyTypeList);
                            foreach (DraviLix.FamilyTypeContainer famType in m_PlantListFamilyTypeList)
                            {
                                PopulatePlantListView(famType);
                            }
                        }
                    }
                }

                EnableDisableDialogFields();
                LoadFamilySymbolInformation();
            }
        }

        // OnSingleFileTextBoxLeaveFocus
        //
        private void OnSingleFileTextBoxLeaveFocus(object sender, System.EventArgs e)
        {
            LoadFileFamilyInformation();
        }

        // PopulatePlantListView
        //
        private void PopulatePlantListView(DraviLix.FamilyTypeContainer _CurFamilyTypeContainer)
        {
            // Builds one row per record, one cell per column in m_ParameterList order, matching
            // parameter names ignoring case. A missing parameter still adds an empty cell so later
            // values stay under their headers; with columns Name, Height, Spacing and no Height
            // parameter the row reads the name value, an empty cell, then the spacing.
            bool isFound = false;
            string strField = string.Empty;

            ListViewItem item = new ListViewItem();

            for (int nIdx = 0; nIdx < m_ParameterList.Count; nIdx++)
            {
                strField = ManagePlants.GetPlantParamenterName(m_ParameterList[nIdx].PlantField);

                for (int nIdx1 = 0; nIdx1 < _CurFamilyTypeContainer.FamilyParameterList.Count; nIdx1++)
                {
                    if (string.Compare(strField, _CurFamilyTypeContainer.FamilyParameterList[nIdx1].ParameterName, true) == 0)
                    {
                        isFound = true;

                        string strValue = _CurFamilyTypeContainer.FamilyParameterList[nIdx1].Value;

                        if (m_ParameterList[nIdx].PlantField == PlantField.Height ||
                            m_ParameterList[nIdx].PlantField == PlantField.PlantHeight ||
                            m_ParameterList[nIdx].PlantField == PlantField.PlantWidth ||
                            m_ParameterList[nIdx].PlantField == PlantField.CharacteristicsFoliageSize ||
                            m_ParameterList[nIdx].PlantField == PlantField.PlantSpacing)
                        {
                            // A null or empty length shows as 1.0 converted to display units, not
                            // as a blank cell.
                            double dValue = 1.0;
                            if (strValue != null && strValue != string.Empty)
                            {
                                dValue = ValueConversion.ToDouble(strValue);
                            }

                            RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                                        m_UnitSymbolType, m_Units, ref strValue, true);
                        }

                        // The first column creates the row keyed and tagged by family type name,
                        // as PopulateFamilyTypeSetList does.
                        if (nIdx == 0)
                        {
                            item = m_PlantListView.Items.Add(_CurFamilyTypeContainer.FamilyTypeWrapper.FamilyTypeName,
                                                                strValue,
                                                                string.Empty);
                            item.Tag = _CurFamilyTypeContainer.FamilyTypeWrapper.FamilyTypeName;
                        }
                        else
                        {
                            item.SubItems.Add(strValue);
                        }

                        break;
                    }
                }

                if (!(isFound))
                {
                    if (nIdx == 0)
                    {
                        item = m_PlantListView.Items.Add(_CurFamilyTypeContainer.FamilyTypeWrapper.FamilyTypeName,
                                                            string.Empty,
                                                            string.Empty);
                        item.Tag = _CurFamilyTypeContainer.FamilyTypeWrapper.FamilyTypeName;
                    }
                    else
                    {
                        item.SubItems.Add(string.Empty);
                    }
                }
                else
                {
                    // Reset so the next column starts unmatched.
                    isFound = false;
                }
            }
        }

        // VerifyFileAndPopulateFamilyTypeSetList
        //
        private void VerifyFileAndPopulateFamilyTypeSetList(FileInfo _CurrentFile)
        {
            Document curDoc = null;
            List<DraviLix.FamilyTypeContainer> lstFamily = null;

            // Example: Oak.0005.rfa gives Oak.0005, whose last dot is at index 3 with exactly four
            // characters after it, and 0005 parses, so the file is skipped; Oak.rfa gives Oak with
            // no dot and is read; Oak.v1.rfa has two characters after its dot and is read.
            string strTmpFileName = _CurrentFile.Name.Substring(0, _CurrentFile.Name.Length - _CurrentFile.Extension.Length);
            int nIdxRevIncSeparator = strTmpFileName.LastIndexOf('.');
            if (nIdxRevIncSeparator >= 0 && ((strTmpFileName.Length - 1) == (nIdxRevIncSeparator + 4)))
            {
                //Since Revit 2019 -- Revit saves backup files as filename.0005.rfa (the prev one is filename.0004.rfa)
                //while the latest saved file will be filename.rfa
                //In this version, we skip backup files (ending with .####) and proceed with the latest one (no .#### as part of the filename)
                int nValue = -1;
                if (int.TryParse(strTmpFileName.Substring(nIdxRevIncSeparator + 1), out nValue))
                {
                    return;
                }
            }

            // A document already open in the session is reused and later left open; otherwise the
            // file is opened here and ends up either in m_OpenDocumentList or closed below.
            bool isDocOpen = ManagePlants.IsDocumentOpen(m_CurDocument.Application, _CurrentFile.FullName, ref curDoc);
            if (!isDocOpen)
            {
                curDoc = m_CurDocument.Application.OpenDocumentFile(_CurrentFile.FullName);
            }

            TransactionContainer localTransContainer = new TransactionContainer(curDoc);

            // Types are read inside a transaction on the family document that is always rolled
            // back, so nothing done while reading is kept.
            localTransContainer.Start(EPShared.LocalRM.GetString("GetFamilyTypesTransaction"));
            localTransContainer.BeginTransaction();

            try
            {
                // Shared parameter definitions come from the host application's planting shared
                // parameters; an exception leaves lstFamily null, which the code below treats like
                // a family with no new types.
                lstFamily = PopulateFamilyTypeSetList(curDoc.FamilyManager, ManagePlants.PopulateExternalDefinitionList(ManagePlants.GetAllCurPlantingSharedParameters(m_CurDocument.Application)));
            }
            catch { }

            localTransContainer.EndTransaction();
            localTransContainer.Rollback();

            if (lstFamily != null)
            {
                if (m_OpenDocumentList == null) m_OpenDocumentList = new List<Document>();
                // While no opened document has been kept yet, the first file with types fills an
                // empty symbol file box with its own path and an empty destination box with the
                // source directory.
                if (m_OpenDocumentList.Count == 0)
                {
                    if (m_FamilySymbolFileTextBox.Text == string.Empty)
                    {
                        m_FamilySymbolFileTextBox.Text = _CurrentFile.FullName;
                    }

                    if (m_DestinationFileTextBox.Text == string.Empty)
                    {
                        m_DestinationFileTextBox.Text = m_strSourceDirectory;
                    }
                }

                // Only documents opened here are kept, so CloseOpenDocuments never closes a
                // document the user already had open.
                if (!(isDocOpen))
                {
                    m_OpenDocumentList.Add(curDoc);
                }

                foreach (DraviLix.FamilyTypeContainer famType in lstFamily)
                {
                    m_PlantListFamilyTypeList.Add(famType);
                }
            }
            else
            {
                // No new types: a document opened here is closed unsaved at once.
                if (!(isDocOpen))
                {
                    curDoc.Close(false);
                }
            }
        }

        // OnFamilySymbolFileTextBoxLeave
        //
        private void OnFamilySymbolFileTextBoxLeave(object sender, System.EventArgs e)
        {
            LoadFamilySymbolInformation();
        }

        // LoadFamilySymbolInformation
        //
        private void LoadFamilySymbolInformation()
        {
            // Appends .rfa when the text has no extension, so Oak becomes Oak.rfa; this runs
            // before the change check, so the stored name includes it.
            if (!(string.IsNullOrEmpty(m_FamilySymbolFileTextBox.Text)))
            {
                FileInfo CurrentFile = new FileInfo(m_FamilySymbolFileTextBox.Text);
                if (CurrentFile.Extension == string.Empty)
                {
                    m_FamilySymbolFileTextBox.Text = m_FamilySymbolFileTextBox.Text + ".rfa";
                }
            }

            // Rebuilds the symbol names only when the path changed; a blank or missing file leaves
            // just the all-geometry entry.
            if (RevitUtility.CompareFileNames(m_strSymbolFile, m_FamilySymbolFileTextBox.Text) != 0)
            {
                m_strSymbolFile = m_FamilySymbolFileTextBox.Text;
                m_SymbolNameComboBox.Items.Clear();
                if (string.IsNullOrEmpty(m_FamilySymbolFileTextBox.Text) || !(File.Exists(m_FamilySymbolFileTextBox.Text)))
                {
                    m_SymbolNameComboBox.Items.Add(EPShared.LocalRM.GetString("AllGeometryString"));
                    m_SymbolNameComboBox.SelectedIndex = 0;
                    return;
                }

                // The symbol family is loaded into the host document in a transaction that is
                // aborted and rolled back below, so it stays loaded only long enough to read its
                // symbols.
                m_TransactionContainer.Start(EPShared.LocalRM.GetString("GetPlantSymbolTransaction"));
                m_TransactionContainer.BeginTransaction();

                Autodesk.Revit.DB.Family family = null;
                string strFamilyName = string.Empty;

                bool bFamilyLoaded = RevitUtility.LoadFamily(m_CurDocument, m_FamilySymbolFileTextBox.Text, out family, true, ref m_TransactionContainer);
                // When the load gives no family, the name is taken from the file name without
                // extension, e.g. Oak Tree.rfa gives Oak Tree, so symbols of a family already in
                // the document can still be matched.
                if (bFamilyLoaded && family != null)
                {
                    strFamilyName = family.Name;
                }
                else
                {
                    FileInfo fi = new FileInfo(m_FamilySymbolFileTextBox.Text);
                    if (fi.Extension != string.Empty)
                    {
                        strFamilyName = fi.Name.Substring(0, fi.Name.LastIndexOf(fi.Extension));
                    }
                    else
                    {
                        strFamilyName = fi.Name;
                    }
                }


                // First looks for Planting symbols of that family name, ignoring case; any found
                // are listed after an all-symbols entry.
                FilteredElementCollector PlantLevelCollector = new FilteredElementCollector(m_CurDocument);
                ICollection<Element> curSymbols = PlantLevelCollector.OfClass(
                    typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Planting).ToElements();

                foreach (Element symbol in curSymbols)
                {
                    FamilySymbol fs = symbol as FamilySymbol;
                    if (fs != null && fs.Category != null)
                    {
                        if ((fs.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting) &&
                            string.Compare(fs.Family.Name, strFamilyName ,true) == 0)
                        {
                            m_SymbolNameComboBox.Items.Add(fs.Name);
                        }
                    }
                }

                if (m_SymbolNameComboBox.Items.Count > 0)
                {
                    m_SymbolNameComboBox.Items.Insert(0, EPShared.LocalRM.GetString("AllSymbolsString"));
                }
                else
                {
                    // Otherwise looks at Generic Model symbols of the same family that carry the
                    // ID parameter. Each one is listed, but the list is kept only if at least one
                    // has the parameter value equal to the Planting ID written as three digits, so
                    // an enum value of 7 would compare as "007".
                    PlantLevelCollector = new FilteredElementCollector(m_CurDocument);
                    curSymbols = PlantLevelCollector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel).ToElements();

                    bool bFound = false;
                    Parameter param = null;
                    foreach (Element symbol in curSymbols)
                    {
                        FamilySymbol fs = symbol as FamilySymbol;
                        if (fs != null && fs.Category != null)
                        {
                            if ((fs.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel) &&
                                string.Compare(fs.Family.Name, strFamilyName, true) == 0)
                            {
                                param = fs.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                                if (param != null)
                                {
                                    if (string.Compare(param.AsString(), Convert.ToInt32(IxnelixID.Planting).ToString("000"), true) == 0)
                                    {
                                        bFound = true;
                                    }
                                    m_SymbolNameComboBox.Items.Add(fs.Name);
                                }
                            }
                        }
                    }

                    if (!bFound)
                    {
                        m_SymbolNameComboBox.Items.Clear();
                    }

                    if (m_SymbolNameComboBox.Items.Count > 0)
                    {
                        m_SymbolNameComboBox.Items.Insert(0, EPShared.LocalRM.GetString("AllSymbolsString"));
                    }
                    else
                    {
                        // With nothing found the single all-geometry entry is offered instead.
                        m_SymbolNameComboBox.Items.Add(EPShared.LocalRM.GetString("AllGeometryString"));
                    }
                }

                m_TransactionContainer.AbortTransaction();
                m_TransactionContainer.Rollback();
                // Index 0 is valid here because each branch leaves at least one entry.
                m_SymbolNameComboBox.SelectedIndex = 0;
            }
        }

        // OnUseParametersButtonClick
        //
        private void OnUseParametersButtonClick(object sender, System.EventArgs e)
        {
            // Opens the field list stored under "PlantFields" for editing; the result is ignored
            // and the current view is not rebuilt.
            using (PlantFieldsForm plantFieldsForm = new PlantFieldsForm(false, "PlantFields"))
            {
                plantFieldsForm.ShowDialog();
            }
        }

        // OnColumnDisplayButtonClick
        //
        private void OnColumnDisplayButtonClick(object sender, System.EventArgs e)
        {
            // Edits the "PlantView" list that LoadColumnSettings reads; Cancel leaves columns and
            // rows unchanged.
            using (PlantFieldsForm plantFieldsForm = new PlantFieldsForm(true, "PlantView"))
            {
                if (!(plantFieldsForm.ShowDialog() == DialogResult.Cancel))
                {
                    // Columns are rebuilt from the saved settings, then every Included or Selected
                    // row is re-added in list order. Any sort order is not re-applied.
                    LoadColumnSettings();
                    m_PlantListView.Items.Clear();
                    foreach (DraviLix.FamilyTypeContainer FamilyTypeContainer in m_PlantListFamilyTypeList)
                    {
                        if (FamilyTypeContainer.Status == FamilyParameterWrapperStatus.Included ||
                            FamilyTypeContainer.Status == FamilyParameterWrapperStatus.Selected)
                        {
                            // Selected records are set back to Included, so an earlier highlight
                            // no longer keeps them through a later Search or Show All.
                            FamilyTypeContainer.Status = FamilyParameterWrapperStatus.Included;
                            PopulatePlantListView(FamilyTypeContainer);
                        }
                    }
                }
            }
        }

        // OnCreateSymbolFromDWGCheckBoxChecked
        //
        private void OnCreateSymbolFromDWGCheckBoxChecked(object sender, System.EventArgs e)
        {
            // Same rule as EnableDisableDialogFields without the row-count condition; with an
            // empty list the whole group box is disabled anyway.
            m_DWGSymbolBaseButton.Enabled = m_CreateSymbolFromDWGCheckBox.Checked;

            m_FamilySymbolFileLabel.Enabled = !(m_CreateSymbolFromDWGCheckBox.Checked);
            m_FamilySymbolFileTextBox.Enabled = !(m_CreateSymbolFromDWGCheckBox.Checked);
            m_FamilySymbolFileButton.Enabled = !(m_CreateSymbolFromDWGCheckBox.Checked);

            m_SymbolNameLabel.Enabled = !(m_CreateSymbolFromDWGCheckBox.Checked);
            m_SymbolNameComboBox.Enabled = !(m_CreateSymbolFromDWGCheckBox.Checked);
        }

        // OnExportButtonClick
        //
        private void OnExportButtonClick(object sender, System.EventArgs e)
        {
            List<DraviLix.FamilyTypeContainer> SelectedPlantList = new List<DraviLix.FamilyTypeContainer>();

            //Get the list with the selection
            if (FindSelectedPlantList(ref SelectedPlantList))
            {
                // Exports the highlighted records with the parameter list read under
                // "PlantFields", independent of the columns shown in the view.
                using (PlantExportForm dlg = new PlantExportForm(m_CurDocument, SelectedPlantList, 
                                                    ManagePlants.GetParameterList("PlantFields", true)))
                {
                    dlg.ShowDialog();
                }
            }
        }

        // OnPlantListViewColumnClick
        //
        private void OnPlantListViewColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // A new column starts ascending; clicking the same column again flips between
            // ascending and descending. Example: clicking column 2 sorts ascending, clicking 2
            // again descending, then clicking 1 sorts column 1 ascending.
            if (e.Column != m_nPlantListViewSortColumn)
            {
                m_nPlantListViewSortColumn = e.Column;
                m_PlantListView.Sorting = SortOrder.Ascending;
            }
            else if (m_PlantListView.Sorting == SortOrder.Ascending)
            {
                m_PlantListView.Sorting = SortOrder.Descending;
            }
            else
            {
                m_PlantListView.Sorting = SortOrder.Ascending;
            }

            m_PlantListView.Sort();

            // Assigning ListViewItemSorter makes the ListView sort again with a comparer for the
            // clicked column and the new order.
            m_PlantListView.ListViewItemSorter = new ListViewItemComparer(e.Column,
                                                    m_PlantListView.Sorting);
        }

        // OnShowAllFamiliesButtonClick
        //
        private void OnShowAllFamiliesButtonClick(object sender, System.EventArgs e)
        {
            int nIdx = -1;

            // The current sort is saved because the rebuild below clears it, and restored at the
            // end only if there was one.
            int nBkpColumn = m_nPlantListViewSortColumn;
            SortOrder bkpSortOrder = m_PlantListView.Sorting;

            // set selected items
            SetSelectedPlantList();

            //remove all items that are not selected
            for (nIdx = 0; nIdx < m_PlantListView.Items.Count; nIdx++)
            {
                if (!(m_PlantListView.SelectedIndices.Contains(nIdx)))
                {
                    m_PlantListView.Items.RemoveAt(nIdx);
                    nIdx--;
                }
            }

            m_nPlantListViewSortColumn = -1;
            m_PlantListView.Sorting = SortOrder.None;
            string strValue = string.Empty;
            foreach (DraviLix.FamilyTypeContainer FamilyTypeContainer in m_PlantListFamilyTypeList)
            {
                // Every record not Selected, including Excluded ones removed with Delete From
                // List, becomes Included and gets a new row; Selected records keep their existing
                // rows.
                if (FamilyTypeContainer.Status != FamilyParameterWrapperStatus.Selected)
                {
                    FamilyTypeContainer.Status = FamilyParameterWrapperStatus.Included;
                    PopulatePlantListView(FamilyTypeContainer);
                }
            }
            EnableDisableDialogFields(false);

            if (bkpSortOrder != SortOrder.None)
            {
                m_nPlantListViewSortColumn = nBkpColumn;
                m_PlantListView.Sorting = bkpSortOrder;
                m_PlantListView.Sort();
                m_PlantListView.ListViewItemSorter = new ListViewItemComparer(m_nPlantListViewSortColumn,
                                                            m_PlantListView.Sorting);
            }
        }

        // OnDeleteFamiliesButtonClick
        //
        private void OnDeleteFamiliesButtonClick(object sender, System.EventArgs e)
        {
            int nIdx1 = -1;
            int nIdx2 = -1;

            if (m_PlantListView.SelectedItems.Count >= 1)
            {
                // For each non-Excluded record, looks for a highlighted row whose key equals its
                // type name; matches become Excluded and their rows are removed. The loop ends
                // early once no highlighted row remains.
                for (nIdx2 = 0; nIdx2 < m_PlantListFamilyTypeList.Count; nIdx2++)
                {
                    if (m_PlantListFamilyTypeList[nIdx2].Status != FamilyParameterWrapperStatus.Excluded)
                    {
                        nIdx1 = m_PlantListView.SelectedItems.IndexOfKey(m_PlantListFamilyTypeList[nIdx2].FamilyTypeWrapper.FamilyTypeName);
                        if (nIdx1 >= 0)
                        {
                            m_PlantListFamilyTypeList[nIdx2].Status = FamilyParameterWrapperStatus.Excluded;
                            m_PlantListView.SelectedItems[nIdx1].Remove();
                            if (m_PlantListView.SelectedItems.Count == 0)
                            {
                                break;
                            }
                        }
                    }
                }

                EnableDisableDialogFields(false);
            }
            else
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantsSelected"),
                                        EPShared.LocalRM.GetString("Error"),
                                        MessageBoxIcon.Error);
            }
        }

        // OnDirectoryTextBoxKeyDown
        //
        private void OnDirectoryTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Return loads the directory at once, with the same change check as leaving the box;
            // marking the key handled stops further processing of it.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                LoadDirectoryFamilyInformation();
            }
        }

        // OnSingleFileTextBoxKeyDown
        //
        private void OnSingleFileTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Return loads the single file at once, with the same change check as leaving the box.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                LoadFileFamilyInformation();
            }
        }

        // OnFamilySymbolFileTextBoxKeyDown
        //
        private void OnFamilySymbolFileTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Return rebuilds the symbol names at once, with the same change check as leaving the
            // box.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                LoadFamilySymbolInformation();
            }
        }

        // AddExtensionToDestination
        //
        private void AddExtensionToDestination()
        {
            // Adds .rfa only when there is no extension at all: Oak becomes Oak.rfa, while Oak.txt
            // is left for ValidateFields to reject.
            if (!(string.IsNullOrEmpty(m_DestinationFileTextBox.Text)))
            {
                FileInfo CurrentFile = new FileInfo(m_DestinationFileTextBox.Text);
                if (CurrentFile.Extension == string.Empty)
                {
                    m_DestinationFileTextBox.Text = m_DestinationFileTextBox.Text + ".rfa";
                }
            }
        }

        // OnDestinationFileTextBoxLeave
        //
        private void OnDestinationFileTextBoxLeave(object sender, System.EventArgs e)
        {
            AddExtensionToDestination();
        }

        // OnDestinationFileTextBoxKeyDown
        //
        private void OnDestinationFileTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                AddExtensionToDestination();
            }
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer components only on explicit disposal, then lets the base dialog
        /// release its own resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) {
                    components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_SaveFamilyButton = new System.Windows.Forms.Button();
            this.m_DWGSymbolBaseButton = new System.Windows.Forms.Button();
            this.m_SourceGroupBox = new System.Windows.Forms.GroupBox();
            this.m_DirectoryTextBox = new System.Windows.Forms.TextBox();
            this.m_DirectoryButton = new System.Windows.Forms.Button();
            this.m_SingleFileTextBox = new System.Windows.Forms.TextBox();
            this.m_SingleFileButton = new System.Windows.Forms.Button();
            this.m_DirectoryLabel = new System.Windows.Forms.Label();
            this.m_SingleFileLabel = new System.Windows.Forms.Label();
            this.m_SingleFileRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DirectoryRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SingleFileGroupBox = new System.Windows.Forms.GroupBox();
            this.m_TabSingleFileRadioButton = new System.Windows.Forms.RadioButton();
            this.m_CommaSingleFileRadioButton = new System.Windows.Forms.RadioButton();
            this.m_RFASingleFileRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DestinationGroupBox = new System.Windows.Forms.GroupBox();
            this.m_DestinationFileTextBox = new System.Windows.Forms.TextBox();
            this.m_DestinationFileButton = new System.Windows.Forms.Button();
            this.m_DestinationFileLabel = new System.Windows.Forms.Label();
            this.m_FamilySymbolGroupBox = new System.Windows.Forms.GroupBox();
            this.m_CreateSymbolFromDWGCheckBox = new System.Windows.Forms.CheckBox();
            this.m_SymbolNameLabel = new System.Windows.Forms.Label();
            this.m_SymbolNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_FamilySymbolFileTextBox = new System.Windows.Forms.TextBox();
            this.m_FamilySymbolFileButton = new System.Windows.Forms.Button();
            this.m_FamilySymbolFileLabel = new System.Windows.Forms.Label();
            this.m_ExportButton = new System.Windows.Forms.Button();
            this.m_PlantCollectionGroupBox = new System.Windows.Forms.GroupBox();
            this.m_ShowAllFamiliesButton = new System.Windows.Forms.Button();
            this.m_DeleteFamiliesButton = new System.Windows.Forms.Button();
            this.m_ColumnDisplayButton = new System.Windows.Forms.Button();
            this.m_UseParametersButton = new System.Windows.Forms.Button();
            this.m_SearchButton = new System.Windows.Forms.Button();
            this.m_PlantListView = new System.Windows.Forms.ListView();
            this.m_SourceGroupBox.SuspendLayout();
            this.m_SingleFileGroupBox.SuspendLayout();
            this.m_DestinationGroupBox.SuspendLayout();
            this.m_FamilySymbolGroupBox.SuspendLayout();
            this.m_PlantCollectionGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(523, 538);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(77, 23);
            this.m_CancelButton.TabIndex = 6;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            // 
            // m_SaveFamilyButton
            // 
            this.m_SaveFamilyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SaveFamilyButton.Location = new System.Drawing.Point(432, 538);
            this.m_SaveFamilyButton.Name = "m_SaveFamilyButton";
            this.m_SaveFamilyButton.Size = new System.Drawing.Size(85, 23);
            this.m_SaveFamilyButton.TabIndex = 5;
            this.m_SaveFamilyButton.Text = "Sa&ve Family";
            this.m_SaveFamilyButton.UseVisualStyleBackColor = true;
            this.m_SaveFamilyButton.Click += new System.EventHandler(this.OnSaveFamilyButton);
            // 
            // m_DWGSymbolBaseButton
            // 
            this.m_DWGSymbolBaseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_DWGSymbolBaseButton.Enabled = false;
            this.m_DWGSymbolBaseButton.Location = new System.Drawing.Point(221, 72);
            this.m_DWGSymbolBaseButton.Name = "m_DWGSymbolBaseButton";
            this.m_DWGSymbolBaseButton.Size = new System.Drawing.Size(110, 23);
            this.m_DWGSymbolBaseButton.TabIndex = 6;
            this.m_DWGSymbolBaseButton.Text = "D&WG Symbol";
            this.m_DWGSymbolBaseButton.UseVisualStyleBackColor = true;
            this.m_DWGSymbolBaseButton.Click += new System.EventHandler(this.OnSymbolBaseButton);
            // 
            // m_SourceGroupBox
            // 
            this.m_SourceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SourceGroupBox.Controls.Add(this.m_DirectoryTextBox);
            this.m_SourceGroupBox.Controls.Add(this.m_DirectoryButton);
            this.m_SourceGroupBox.Controls.Add(this.m_SingleFileTextBox);
            this.m_SourceGroupBox.Controls.Add(this.m_SingleFileButton);
            this.m_SourceGroupBox.Controls.Add(this.m_DirectoryLabel);
            this.m_SourceGroupBox.Controls.Add(this.m_SingleFileLabel);
            this.m_SourceGroupBox.Controls.Add(this.m_SingleFileRadioButton);
            this.m_SourceGroupBox.Controls.Add(this.m_DirectoryRadioButton);
            this.m_SourceGroupBox.Controls.Add(this.m_SingleFileGroupBox);
            this.m_SourceGroupBox.Location = new System.Drawing.Point(12, 12);
            this.m_SourceGroupBox.Name = "m_SourceGroupBox";
            this.m_SourceGroupBox.Size = new System.Drawing.Size(587, 128);
            this.m_SourceGroupBox.TabIndex = 0;
            this.m_SourceGroupBox.TabStop = false;
            this.m_SourceGroupBox.Text = "Source";
            // 
            // m_DirectoryTextBox
            // 
            this.m_DirectoryTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DirectoryTextBox.Location = new System.Drawing.Point(80, 99);
            this.m_DirectoryTextBox.Name = "m_DirectoryTextBox";
            this.m_DirectoryTextBox.Size = new System.Drawing.Size(471, 20);
            this.m_DirectoryTextBox.TabIndex = 4;
            this.m_DirectoryTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDirectoryTextBoxKeyDown);
            this.m_DirectoryTextBox.Leave += new System.EventHandler(this.OnDirectoryTextBoxLeaveFocus);
            // 
            // m_DirectoryButton
            // 
            this.m_DirectoryButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DirectoryButton.Location = new System.Drawing.Point(557, 98);
            this.m_DirectoryButton.Name = "m_DirectoryButton";
            this.m_DirectoryButton.Size = new System.Drawing.Size(24, 20);
            this.m_DirectoryButton.TabIndex = 5;
            this.m_DirectoryButton.TabStop = false;
            this.m_DirectoryButton.Text = "...";
            this.m_DirectoryButton.UseVisualStyleBackColor = true;
            this.m_DirectoryButton.Click += new System.EventHandler(this.OnDirectoryPickerButton);
            // 
            // m_SingleFileTextBox
            // 
            this.m_SingleFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SingleFileTextBox.Location = new System.Drawing.Point(80, 99);
            this.m_SingleFileTextBox.Name = "m_SingleFileTextBox";
            this.m_SingleFileTextBox.Size = new System.Drawing.Size(471, 20);
            this.m_SingleFileTextBox.TabIndex = 4;
            this.m_SingleFileTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSingleFileTextBoxKeyDown);
            this.m_SingleFileTextBox.Leave += new System.EventHandler(this.OnSingleFileTextBoxLeaveFocus);
            // 
            // m_SingleFileButton
            // 
            this.m_SingleFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SingleFileButton.Location = new System.Drawing.Point(557, 99);
            this.m_SingleFileButton.Name = "m_SingleFileButton";
            this.m_SingleFileButton.Size = new System.Drawing.Size(24, 20);
            this.m_SingleFileButton.TabIndex = 5;
            this.m_SingleFileButton.TabStop = false;
            this.m_SingleFileButton.Text = "...";
            this.m_SingleFileButton.UseVisualStyleBackColor = true;
            this.m_SingleFileButton.Click += new System.EventHandler(this.OnSingleFileButton);
            // 
            // m_DirectoryLabel
            // 
            this.m_DirectoryLabel.AutoSize = true;
            this.m_DirectoryLabel.Location = new System.Drawing.Point(9, 102);
            this.m_DirectoryLabel.Name = "m_DirectoryLabel";
            this.m_DirectoryLabel.Size = new System.Drawing.Size(52, 13);
            this.m_DirectoryLabel.TabIndex = 3;
            this.m_DirectoryLabel.Text = "Direct&ory:";
            // 
            // m_SingleFileLabel
            // 
            this.m_SingleFileLabel.AutoSize = true;
            this.m_SingleFileLabel.Location = new System.Drawing.Point(9, 102);
            this.m_SingleFileLabel.Name = "m_SingleFileLabel";
            this.m_SingleFileLabel.Size = new System.Drawing.Size(26, 13);
            this.m_SingleFileLabel.TabIndex = 3;
            this.m_SingleFileLabel.Text = "&File:";
            // 
            // m_SingleFileRadioButton
            // 
            this.m_SingleFileRadioButton.AutoSize = true;
            this.m_SingleFileRadioButton.Location = new System.Drawing.Point(12, 19);
            this.m_SingleFileRadioButton.Name = "m_SingleFileRadioButton";
            this.m_SingleFileRadioButton.Size = new System.Drawing.Size(73, 17);
            this.m_SingleFileRadioButton.TabIndex = 0;
            this.m_SingleFileRadioButton.TabStop = true;
            this.m_SingleFileRadioButton.Text = "&Single File";
            this.m_SingleFileRadioButton.UseVisualStyleBackColor = true;
            this.m_SingleFileRadioButton.CheckedChanged += new System.EventHandler(this.OnSourceChecked);
            // 
            // m_DirectoryRadioButton
            // 
            this.m_DirectoryRadioButton.AutoSize = true;
            this.m_DirectoryRadioButton.Location = new System.Drawing.Point(164, 19);
            this.m_DirectoryRadioButton.Name = "m_DirectoryRadioButton";
            this.m_DirectoryRadioButton.Size = new System.Drawing.Size(168, 17);
            this.m_DirectoryRadioButton.TabIndex = 1;
            this.m_DirectoryRadioButton.TabStop = true;
            this.m_DirectoryRadioButton.Text = "&Directory (Multiple Family Files)";
            this.m_DirectoryRadioButton.UseVisualStyleBackColor = true;
            this.m_DirectoryRadioButton.CheckedChanged += new System.EventHandler(this.OnSourceChecked);
            // 
            // m_SingleFileGroupBox
            // 
            this.m_SingleFileGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SingleFileGroupBox.Controls.Add(this.m_TabSingleFileRadioButton);
            this.m_SingleFileGroupBox.Controls.Add(this.m_CommaSingleFileRadioButton);
            this.m_SingleFileGroupBox.Controls.Add(this.m_RFASingleFileRadioButton);
            this.m_SingleFileGroupBox.Location = new System.Drawing.Point(6, 42);
            this.m_SingleFileGroupBox.Name = "m_SingleFileGroupBox";
            this.m_SingleFileGroupBox.Size = new System.Drawing.Size(575, 51);
            this.m_SingleFileGroupBox.TabIndex = 2;
            this.m_SingleFileGroupBox.TabStop = false;
            this.m_SingleFileGroupBox.Text = "Single File Options";
            // 
            // m_TabSingleFileRadioButton
            // 
            this.m_TabSingleFileRadioButton.AutoSize = true;
            this.m_TabSingleFileRadioButton.Location = new System.Drawing.Point(362, 23);
            this.m_TabSingleFileRadioButton.Name = "m_TabSingleFileRadioButton";
            this.m_TabSingleFileRadioButton.Size = new System.Drawing.Size(139, 17);
            this.m_TabSingleFileRadioButton.TabIndex = 2;
            this.m_TabSingleFileRadioButton.TabStop = true;
            this.m_TabSingleFileRadioButton.Text = "&Tab Delimited (Text File)";
            this.m_TabSingleFileRadioButton.UseVisualStyleBackColor = true;
            this.m_TabSingleFileRadioButton.CheckedChanged += new System.EventHandler(this.FileRadioButtonCheckedChanged);
            // 
            // m_CommaSingleFileRadioButton
            // 
            this.m_CommaSingleFileRadioButton.AutoSize = true;
            this.m_CommaSingleFileRadioButton.Location = new System.Drawing.Point(158, 23);
            this.m_CommaSingleFileRadioButton.Name = "m_CommaSingleFileRadioButton";
            this.m_CommaSingleFileRadioButton.Size = new System.Drawing.Size(155, 17);
            this.m_CommaSingleFileRadioButton.TabIndex = 1;
            this.m_CommaSingleFileRadioButton.TabStop = true;
            this.m_CommaSingleFileRadioButton.Text = "&Comma Delimited (CSV File)";
            this.m_CommaSingleFileRadioButton.UseVisualStyleBackColor = true;
            this.m_CommaSingleFileRadioButton.CheckedChanged += new System.EventHandler(this.FileRadioButtonCheckedChanged);
            // 
            // m_RFASingleFileRadioButton
            // 
            this.m_RFASingleFileRadioButton.AutoSize = true;
            this.m_RFASingleFileRadioButton.Location = new System.Drawing.Point(6, 23);
            this.m_RFASingleFileRadioButton.Name = "m_RFASingleFileRadioButton";
            this.m_RFASingleFileRadioButton.Size = new System.Drawing.Size(103, 17);
            this.m_RFASingleFileRadioButton.TabIndex = 0;
            this.m_RFASingleFileRadioButton.TabStop = true;
            this.m_RFASingleFileRadioButton.Text = "&RFA (Family File)";
            this.m_RFASingleFileRadioButton.UseVisualStyleBackColor = true;
            this.m_RFASingleFileRadioButton.CheckedChanged += new System.EventHandler(this.FileRadioButtonCheckedChanged);
            // 
            // m_DestinationGroupBox
            // 
            this.m_DestinationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DestinationGroupBox.Controls.Add(this.m_DestinationFileTextBox);
            this.m_DestinationGroupBox.Controls.Add(this.m_DestinationFileButton);
            this.m_DestinationGroupBox.Controls.Add(this.m_DestinationFileLabel);
            this.m_DestinationGroupBox.Location = new System.Drawing.Point(13, 489);
            this.m_DestinationGroupBox.Name = "m_DestinationGroupBox";
            this.m_DestinationGroupBox.Size = new System.Drawing.Size(587, 42);
            this.m_DestinationGroupBox.TabIndex = 3;
            this.m_DestinationGroupBox.TabStop = false;
            this.m_DestinationGroupBox.Text = "Destination";
            // 
            // m_DestinationFileTextBox
            // 
            this.m_DestinationFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DestinationFileTextBox.Location = new System.Drawing.Point(58, 16);
            this.m_DestinationFileTextBox.Name = "m_DestinationFileTextBox";
            this.m_DestinationFileTextBox.Size = new System.Drawing.Size(492, 20);
            this.m_DestinationFileTextBox.TabIndex = 1;
            this.m_DestinationFileTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDestinationFileTextBoxKeyDown);
            this.m_DestinationFileTextBox.Leave += new System.EventHandler(this.OnDestinationFileTextBoxLeave);
            // 
            // m_DestinationFileButton
            // 
            this.m_DestinationFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DestinationFileButton.Location = new System.Drawing.Point(556, 15);
            this.m_DestinationFileButton.Name = "m_DestinationFileButton";
            this.m_DestinationFileButton.Size = new System.Drawing.Size(24, 20);
            this.m_DestinationFileButton.TabIndex = 2;
            this.m_DestinationFileButton.TabStop = false;
            this.m_DestinationFileButton.Text = "...";
            this.m_DestinationFileButton.UseVisualStyleBackColor = true;
            this.m_DestinationFileButton.Click += new System.EventHandler(this.OnDestinationFileButton);
            // 
            // m_DestinationFileLabel
            // 
            this.m_DestinationFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_DestinationFileLabel.AutoSize = true;
            this.m_DestinationFileLabel.Location = new System.Drawing.Point(6, 19);
            this.m_DestinationFileLabel.Name = "m_DestinationFileLabel";
            this.m_DestinationFileLabel.Size = new System.Drawing.Size(26, 13);
            this.m_DestinationFileLabel.TabIndex = 0;
            this.m_DestinationFileLabel.Text = "Fi&le:";
            // 
            // m_FamilySymbolGroupBox
            // 
            this.m_FamilySymbolGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FamilySymbolGroupBox.Controls.Add(this.m_CreateSymbolFromDWGCheckBox);
            this.m_FamilySymbolGroupBox.Controls.Add(this.m_SymbolNameLabel);
            this.m_FamilySymbolGroupBox.Controls.Add(this.m_SymbolNameComboBox);
            this.m_FamilySymbolGroupBox.Controls.Add(this.m_FamilySymbolFileTextBox);
            this.m_FamilySymbolGroupBox.Controls.Add(this.m_FamilySymbolFileButton);
            this.m_FamilySymbolGroupBox.Controls.Add(this.m_DWGSymbolBaseButton);
            this.m_FamilySymbolGroupBox.Controls.Add(this.m_FamilySymbolFileLabel);
            this.m_FamilySymbolGroupBox.Location = new System.Drawing.Point(12, 382);
            this.m_FamilySymbolGroupBox.Name = "m_FamilySymbolGroupBox";
            this.m_FamilySymbolGroupBox.Size = new System.Drawing.Size(588, 101);
            this.m_FamilySymbolGroupBox.TabIndex = 2;
            this.m_FamilySymbolGroupBox.TabStop = false;
            this.m_FamilySymbolGroupBox.Text = "Family Symbol Options";
            // 
            // m_CreateSymbolFromDWGCheckBox
            // 
            this.m_CreateSymbolFromDWGCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_CreateSymbolFromDWGCheckBox.AutoSize = true;
            this.m_CreateSymbolFromDWGCheckBox.Location = new System.Drawing.Point(9, 76);
            this.m_CreateSymbolFromDWGCheckBox.Name = "m_CreateSymbolFromDWGCheckBox";
            this.m_CreateSymbolFromDWGCheckBox.Size = new System.Drawing.Size(161, 17);
            this.m_CreateSymbolFromDWGCheckBox.TabIndex = 5;
            this.m_CreateSymbolFromDWGCheckBox.Text = "Cr&eate Symbol From DWG(s)";
            this.m_CreateSymbolFromDWGCheckBox.UseVisualStyleBackColor = true;
            this.m_CreateSymbolFromDWGCheckBox.CheckedChanged += new System.EventHandler(this.OnCreateSymbolFromDWGCheckBoxChecked);
            // 
            // m_SymbolNameLabel
            // 
            this.m_SymbolNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_SymbolNameLabel.AutoSize = true;
            this.m_SymbolNameLabel.Location = new System.Drawing.Point(6, 48);
            this.m_SymbolNameLabel.Name = "m_SymbolNameLabel";
            this.m_SymbolNameLabel.Size = new System.Drawing.Size(75, 13);
            this.m_SymbolNameLabel.TabIndex = 3;
            this.m_SymbolNameLabel.Text = "Sym&bol Name:";
            // 
            // m_SymbolNameComboBox
            // 
            this.m_SymbolNameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SymbolNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_SymbolNameComboBox.FormattingEnabled = true;
            this.m_SymbolNameComboBox.Location = new System.Drawing.Point(141, 45);
            this.m_SymbolNameComboBox.Name = "m_SymbolNameComboBox";
            this.m_SymbolNameComboBox.Size = new System.Drawing.Size(411, 21);
            this.m_SymbolNameComboBox.TabIndex = 4;
            // 
            // m_FamilySymbolFileTextBox
            // 
            this.m_FamilySymbolFileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FamilySymbolFileTextBox.Location = new System.Drawing.Point(141, 19);
            this.m_FamilySymbolFileTextBox.Name = "m_FamilySymbolFileTextBox";
            this.m_FamilySymbolFileTextBox.Size = new System.Drawing.Size(411, 20);
            this.m_FamilySymbolFileTextBox.TabIndex = 1;
            this.m_FamilySymbolFileTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFamilySymbolFileTextBoxKeyDown);
            this.m_FamilySymbolFileTextBox.Leave += new System.EventHandler(this.OnFamilySymbolFileTextBoxLeave);
            // 
            // m_FamilySymbolFileButton
            // 
            this.m_FamilySymbolFileButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FamilySymbolFileButton.Location = new System.Drawing.Point(558, 19);
            this.m_FamilySymbolFileButton.Name = "m_FamilySymbolFileButton";
            this.m_FamilySymbolFileButton.Size = new System.Drawing.Size(24, 20);
            this.m_FamilySymbolFileButton.TabIndex = 2;
            this.m_FamilySymbolFileButton.TabStop = false;
            this.m_FamilySymbolFileButton.Text = "...";
            this.m_FamilySymbolFileButton.UseVisualStyleBackColor = true;
            this.m_FamilySymbolFileButton.Click += new System.EventHandler(this.OnFamilySymbolFileButton);
            // 
            // m_FamilySymbolFileLabel
            // 
            this.m_FamilySymbolFileLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_FamilySymbolFileLabel.AutoSize = true;
            this.m_FamilySymbolFileLabel.Location = new System.Drawing.Point(6, 22);
            this.m_FamilySymbolFileLabel.Name = "m_FamilySymbolFileLabel";
            this.m_FamilySymbolFileLabel.Size = new System.Drawing.Size(63, 13);
            this.m_FamilySymbolFileLabel.TabIndex = 0;
            this.m_FamilySymbolFileLabel.Text = "S&ymbol File:";
            // 
            // m_ExportButton
            // 
            this.m_ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExportButton.Location = new System.Drawing.Point(351, 538);
            this.m_ExportButton.Name = "m_ExportButton";
            this.m_ExportButton.Size = new System.Drawing.Size(75, 23);
            this.m_ExportButton.TabIndex = 4;
            this.m_ExportButton.Text = "E&xport";
            this.m_ExportButton.UseVisualStyleBackColor = true;
            this.m_ExportButton.Click += new System.EventHandler(this.OnExportButtonClick);
            // 
            // m_PlantCollectionGroupBox
            // 
            this.m_PlantCollectionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PlantCollectionGroupBox.Controls.Add(this.m_ShowAllFamiliesButton);
            this.m_PlantCollectionGroupBox.Controls.Add(this.m_DeleteFamiliesButton);
            this.m_PlantCollectionGroupBox.Controls.Add(this.m_ColumnDisplayButton);
            this.m_PlantCollectionGroupBox.Controls.Add(this.m_UseParametersButton);
            this.m_PlantCollectionGroupBox.Controls.Add(this.m_SearchButton);
            this.m_PlantCollectionGroupBox.Controls.Add(this.m_PlantListView);
            this.m_PlantCollectionGroupBox.Location = new System.Drawing.Point(12, 146);
            this.m_PlantCollectionGroupBox.Name = "m_PlantCollectionGroupBox";
            this.m_PlantCollectionGroupBox.Size = new System.Drawing.Size(588, 230);
            this.m_PlantCollectionGroupBox.TabIndex = 1;
            this.m_PlantCollectionGroupBox.TabStop = false;
            this.m_PlantCollectionGroupBox.Text = "Plant Collection";
            // 
            // m_ShowAllFamiliesButton
            // 
            this.m_ShowAllFamiliesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ShowAllFamiliesButton.Location = new System.Drawing.Point(473, 136);
            this.m_ShowAllFamiliesButton.Name = "m_ShowAllFamiliesButton";
            this.m_ShowAllFamiliesButton.Size = new System.Drawing.Size(109, 23);
            this.m_ShowAllFamiliesButton.TabIndex = 5;
            this.m_ShowAllFamiliesButton.Text = "Show &All";
            this.m_ShowAllFamiliesButton.UseVisualStyleBackColor = true;
            this.m_ShowAllFamiliesButton.Click += new System.EventHandler(this.OnShowAllFamiliesButtonClick);
            // 
            // m_DeleteFamiliesButton
            // 
            this.m_DeleteFamiliesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DeleteFamiliesButton.Location = new System.Drawing.Point(473, 107);
            this.m_DeleteFamiliesButton.Name = "m_DeleteFamiliesButton";
            this.m_DeleteFamiliesButton.Size = new System.Drawing.Size(109, 23);
            this.m_DeleteFamiliesButton.TabIndex = 4;
            this.m_DeleteFamiliesButton.Text = "Delete From L&ist";
            this.m_DeleteFamiliesButton.UseVisualStyleBackColor = true;
            this.m_DeleteFamiliesButton.Click += new System.EventHandler(this.OnDeleteFamiliesButtonClick);
            // 
            // m_ColumnDisplayButton
            // 
            this.m_ColumnDisplayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ColumnDisplayButton.Location = new System.Drawing.Point(473, 77);
            this.m_ColumnDisplayButton.Name = "m_ColumnDisplayButton";
            this.m_ColumnDisplayButton.Size = new System.Drawing.Size(110, 23);
            this.m_ColumnDisplayButton.TabIndex = 3;
            this.m_ColumnDisplayButton.Text = "Colu&mn Display";
            this.m_ColumnDisplayButton.UseVisualStyleBackColor = true;
            this.m_ColumnDisplayButton.Click += new System.EventHandler(this.OnColumnDisplayButtonClick);
            // 
            // m_UseParametersButton
            // 
            this.m_UseParametersButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_UseParametersButton.Location = new System.Drawing.Point(473, 48);
            this.m_UseParametersButton.Name = "m_UseParametersButton";
            this.m_UseParametersButton.Size = new System.Drawing.Size(110, 23);
            this.m_UseParametersButton.TabIndex = 2;
            this.m_UseParametersButton.Text = "&Use Parameters";
            this.m_UseParametersButton.UseVisualStyleBackColor = true;
            this.m_UseParametersButton.Click += new System.EventHandler(this.OnUseParametersButtonClick);
            // 
            // m_SearchButton
            // 
            this.m_SearchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SearchButton.Location = new System.Drawing.Point(473, 19);
            this.m_SearchButton.Name = "m_SearchButton";
            this.m_SearchButton.Size = new System.Drawing.Size(109, 23);
            this.m_SearchButton.TabIndex = 1;
            this.m_SearchButton.Text = "Searc&h";
            this.m_SearchButton.UseVisualStyleBackColor = true;
            this.m_SearchButton.Click += new System.EventHandler(this.OnSearchButton);
            // 
            // m_PlantListView
            // 
            this.m_PlantListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PlantListView.FullRowSelect = true;
            this.m_PlantListView.HideSelection = false;
            this.m_PlantListView.Location = new System.Drawing.Point(9, 19);
            this.m_PlantListView.Name = "m_PlantListView";
            this.m_PlantListView.Size = new System.Drawing.Size(458, 205);
            this.m_PlantListView.TabIndex = 0;
            this.m_PlantListView.UseCompatibleStateImageBehavior = false;
            this.m_PlantListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnPlantListViewColumnClick);
            // 
            // PlantViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 573);
            this.Controls.Add(this.m_PlantCollectionGroupBox);
            this.Controls.Add(this.m_ExportButton);
            this.Controls.Add(this.m_FamilySymbolGroupBox);
            this.Controls.Add(this.m_DestinationGroupBox);
            this.Controls.Add(this.m_SourceGroupBox);
            this.Controls.Add(this.m_SaveFamilyButton);
            this.Controls.Add(this.m_CancelButton);
            this.MinimumSize = new System.Drawing.Size(620, 600);
            this.Name = "PlantViewForm";
            this.Text = "Plant Family Manager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlantViewFormClosing);
            this.m_SourceGroupBox.ResumeLayout(false);
            this.m_SourceGroupBox.PerformLayout();
            this.m_SingleFileGroupBox.ResumeLayout(false);
            this.m_SingleFileGroupBox.PerformLayout();
            this.m_DestinationGroupBox.ResumeLayout(false);
            this.m_DestinationGroupBox.PerformLayout();
            this.m_FamilySymbolGroupBox.ResumeLayout(false);
            this.m_FamilySymbolGroupBox.PerformLayout();
            this.m_PlantCollectionGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.AcceptButton = this.m_SaveFamilyButton;
            this.CancelButton = this.m_CancelButton;

        }
        #endregion

        #region windows forms codes

        // ok, cancel
        private System.Windows.Forms.Button m_CancelButton;
        /// <summary>
        /// Set as the form's AcceptButton in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Button m_SaveFamilyButton;
        /// <summary>
        /// Starts disabled in the designer; later enabled only with rows present and the DWG box
        /// checked.
        /// </summary>
        private System.Windows.Forms.Button m_DWGSymbolBaseButton;

        private System.Windows.Forms.GroupBox m_SourceGroupBox;
        private System.Windows.Forms.GroupBox m_SingleFileGroupBox;
        private System.Windows.Forms.RadioButton m_TabSingleFileRadioButton;
        private System.Windows.Forms.RadioButton m_CommaSingleFileRadioButton;
        private System.Windows.Forms.RadioButton m_RFASingleFileRadioButton;

        private System.Windows.Forms.GroupBox m_DestinationGroupBox;
        private System.Windows.Forms.TextBox m_DestinationFileTextBox;
        private System.Windows.Forms.Button m_DestinationFileButton;
        private System.Windows.Forms.Label m_DestinationFileLabel;

        private System.Windows.Forms.RadioButton m_SingleFileRadioButton;
        /// <summary>
        /// Shares its position with m_DirectoryTextBox; OnSourceChecked shows one of the two.
        /// </summary>
        private System.Windows.Forms.TextBox m_SingleFileTextBox;
        private System.Windows.Forms.Button m_SingleFileButton;
        private System.Windows.Forms.Label m_SingleFileLabel;
        private System.Windows.Forms.RadioButton m_DirectoryRadioButton;
        private System.Windows.Forms.TextBox m_DirectoryTextBox;
        private System.Windows.Forms.Button m_DirectoryButton;
        private System.Windows.Forms.Label m_DirectoryLabel;

        private System.Windows.Forms.GroupBox m_FamilySymbolGroupBox;
        private System.Windows.Forms.Label m_SymbolNameLabel;
        /// <summary>
        /// Drop-down list style, so only entries added in code can be chosen; the chosen text is
        /// passed to CreateNewFamilyDocument.
        /// </summary>
        private System.Windows.Forms.ComboBox m_SymbolNameComboBox;
        private System.Windows.Forms.TextBox m_FamilySymbolFileTextBox;
        private System.Windows.Forms.Button m_FamilySymbolFileButton;
        private System.Windows.Forms.Label m_FamilySymbolFileLabel;
        private System.Windows.Forms.CheckBox m_CreateSymbolFromDWGCheckBox;
        private System.Windows.Forms.Button m_ExportButton;

        private System.Windows.Forms.GroupBox m_PlantCollectionGroupBox;
        private System.Windows.Forms.Button m_ShowAllFamiliesButton;
        private System.Windows.Forms.Button m_DeleteFamiliesButton;
        private System.Windows.Forms.Button m_ColumnDisplayButton;
        private System.Windows.Forms.Button m_UseParametersButton;
        private System.Windows.Forms.Button m_SearchButton;
        /// <summary>
        /// Full-row selection with HideSelection off keeps highlighted rows visible while the user
        /// works in other controls, and the selection-based buttons act on those rows.
        /// </summary>
        private System.Windows.Forms.ListView m_PlantListView;

        // required by VSDesigner
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
