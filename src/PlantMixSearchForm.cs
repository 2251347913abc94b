/*
 * Runs a dialog that loads plant family types from one family file, a folder of family files, or a
 * comma- or tab-separated text file, shows them with one column per configured plant parameter,
 * and returns the rows the user picks. LoadData reacts to the source path, opens family documents
 * through the Revit application, reads their types inside a rolled-back transaction, and fills
 * both m_PlantListFamilyTypeList and m_PlantListView. The two are linked only by the type name
 * stored in each row's Tag. Each container's Status (Included, Selected or Excluded) decides which
 * rows Search, Show All and Column Display rebuild. Documents the dialog opened stay open until
 * the source changes or the form closes, when they are closed unsaved and the Revit recent-file
 * section is restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Windows.Forms;
using System.IO;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using static DraviLix.EPShared;
using SITES.Utilities;

namespace DraviLix
{
  public partial class PlantMixSearchForm : BaseDialog
  {
    #region Constructors
    /// <summary>
    /// The primary constructor for an object of type PlantMixSearchForm.
    /// </summary>
    /// <param name="_CurDocument">Current document</param>
    public PlantMixSearchForm(Document _CurDocument)
    {
      // InitializeComponent must run first because every later step, InitializeControls included,
      // writes to the designer-created controls.
      InitializeComponent();
      m_CurDocument = _CurDocument;
      // Only the length format options are kept; the list view uses them to format the height,
      // width, foliage size and spacing columns.
      m_FormatOptions = m_CurDocument.GetUnits().GetFormatOptions(UnitType.UT_Length);
      m_DisplayUnitSystem = m_CurDocument.DisplayUnitSystem;
      m_Units = m_CurDocument.GetUnits();
      // Reading UnitSymbol can throw InvalidOperationException for some format options; the dialog
      // then formats lengths with no unit symbol instead of failing to open.
      try { m_UnitSymbolType = m_FormatOptions.UnitSymbol; }
      catch (Autodesk.Revit.Exceptions.InvalidOperationException ioe) { ioe = null; m_UnitSymbolType = UnitSymbolType.UST_NONE; }
      m_DecimalSymbolType = m_CurDocument.GetUnits().DecimalSymbol;
      // Runs before the plant lists below are created, but nothing InitializeControls reaches in
      // this file reads those lists.
      InitializeControls();

      // This list holds every loaded family type, including rows later hidden as Excluded.
      // LoadData replaces it with a new list whenever the source changes.
      m_PlantListFamilyTypeList = new List<FamilyTypeContainer>();
      m_PlantListView.View = System.Windows.Forms.View.Details;
      // Receives the confirmed selection from FindSelectedPlantList and is exposed through
      // SelectedPlantListFamilyTypeList after the dialog returns OK.
      m_SelectedPlantListFamilyTypeList = new List<FamilyTypeContainer>();
    }
    #endregion

    #region Set Up Strings
    /// <summary>
    /// Replaces the designer's fixed captions with localized resource strings. The collection and
    /// title captions are each joined from two resource strings.
    /// </summary>
    private void SetupString()
    {
      m_SourceGroupBox.Text = LocalRM.GetString("SourceDialog");
      m_SingleFileRadioButton.Text = LocalRM.GetString("AMP_SingleFileDialog");
      m_DirectoryRadioButton.Text = LocalRM.GetString("AMP_DirectoryMultipleFilesDialog");
      m_SingleFileGroupBox.Text = LocalRM.GetString("SingleFileDialog");
      m_RFASingleFileRadioButton.Text = LocalRM.GetString("AMP_RFAFileDialog");
      m_CommaSingleFileRadioButton.Text = LocalRM.GetString("AMP_CSVFileDialog");
      m_TabSingleFileRadioButton.Text = LocalRM.GetString("AMP_TabFileDialog");
      m_SingleFileLabel.Text = LocalRM.GetString("AMP_FileDialog");
      m_CollectionGroupBox.Text = LocalRM.GetString("PlantDialog") + " " + LocalRM.GetString("CollectionDialog");
      m_SearchButton.Text = LocalRM.GetString("Searc_AMP_hDialog");
      m_ColumnDisplayButton.Text = LocalRM.GetString("Column_AMP_DisplayDialog");
      m_ShowAllFamiliesButton.Text = LocalRM.GetString("Sho_AMP_wAllDialog");
      m_SaveFamilyButton.Text = LocalRM.GetString("AMP_AddToFamilyDialog");
      m_CancelButton.Text = LocalRM.GetString("AMP_CancelDialog");
      this.Text = LocalRM.GetString("PlantSearchDialog") + "  " + LocalRM.GetString("ManagerDialog");
    }
    #endregion

    /// <summary>
    /// Restores the source mode, file format, and last file or folder from saved settings, then
    /// builds the list view columns.
    /// </summary>
    private void InitializeControls()
    {
      int nValue = 0;
      string strValue = string.Empty;
      // Empty last-loaded paths make the first LoadData call always differ from any non-empty path
      // in the text box, so the first load always runs.
      m_strSourceDirectory = string.Empty;
      m_strSourceFile = string.Empty;
      
      GetDialogPosition();

      // Defaults are set before each settings lookup so they stand when a setting is missing.
      // Setting this radio button raises its CheckedChanged handler, which calls SetValues and
      // overwrites the text box, so the stored path is written to the text box only after the
      // radio buttons are settled.
      m_SingleFileRadioButton.Checked = true;
      // A stored 0 selects Single File; any other value selects Directory. This matches
      // SaveSettings, which writes 0 for single file and 1 otherwise.
      if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixSearchSourceOption", ref nValue))
      {
        if (nValue == 0)
        {
          m_SingleFileRadioButton.Checked = true;
        }
        else
        {
          m_DirectoryRadioButton.Checked = true;
        }
      }

      m_RFASingleFileRadioButton.Checked = true;
      // The format code is 0 for RFA, 1 for CSV, and anything else for tab-delimited, mirroring
      // the values SaveSettings writes.
      if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixSearchSingleFileOption", ref nValue))
      {
        if (nValue == 0)
        {
          m_RFASingleFileRadioButton.Checked = true;
        }
        else if (nValue == 1)
        {
          m_CommaSingleFileRadioButton.Checked = true;
        }
        else
        {
          m_TabSingleFileRadioButton.Checked = true;
        }
      }

      // Only the text box receives the stored file name. The per-format fields m_strRFAFileName
      // and the others stay empty until the user browses, edits the text box or leaves it.
      if (m_SingleFileRadioButton.Checked)
      {
        if (m_RFASingleFileRadioButton.Checked)
        {
          ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixSearchRFASingleFileName", ref strValue);
        }
        else if (m_CommaSingleFileRadioButton.Checked)
        {
          ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixSearchCSVSingleFileName", ref strValue);
        }
        else if (m_TabSingleFileRadioButton.Checked)
        {
          ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixSearchTABSingleFileName", ref strValue);
        }

        m_SingleFileTextBox.Text = strValue;
      }

      // The saved folder is always kept in m_strCurrentDir so switching to Directory mode can show
      // it later, but it is put in the text box only when Directory mode is already active.
      if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantMixSearchDirectory", ref strValue))
      {
        m_strCurrentDir = strValue;

        if (m_DirectoryRadioButton.Checked)
        {
          m_SingleFileTextBox.Text = strValue;
        }
      }

      // Nothing is loaded here; the list fills only when LoadData runs from a browse, an Enter key
      // press or the text box losing focus.
      LoadColumnSettings();
    }

    #region Load Column Settings
    /// <summary>
    /// Rebuilds the list view columns in the order given by the "PlantMixSearch" parameter list.
    /// The column order must match the order in which PopulatePlantListView and
    /// PopulateFamilyTypeSetList add sub-items.
    /// </summary>
    private void LoadColumnSettings()
    {
      m_ParameterList = ManagePlants.GetParameterList("PlantMixSearch");

      //create column headers
      m_PlantListView.Columns.Clear();

      string strTempParamName = string.Empty;
      for (int nIndex = 0; nIndex < m_ParameterList.Count; nIndex++)
      {
        strTempParamName = ManagePlants.GetPlantParamenterName(m_ParameterList[nIndex].PlantField);
        // The width is derived from the header text, ten pixels per character; for example, a
        // six-character parameter name gives a 60-pixel column.
        m_PlantListView.Columns.Add(strTempParamName, strTempParamName.Length * 10, HorizontalAlignment.Left);
      }
    }
    #endregion Load Column Settings

    #region SaveSettings
    /// <summary>
		/// Save settings such as checkbox selections to the .ini file
		/// </summary>
    private void SaveSettings()
    {
      // Writes the dialog choices back with the same keys and codes InitializeControls reads.
      int nValue = 0;

      //  Save settings values to .ini file.
      nValue = Convert.ToInt32(!m_SingleFileRadioButton.Checked);
      // The negated check converts to 0 when Single File is checked and to 1 when Directory is
      // checked.
      ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearchSourceOption", nValue);

      if (m_RFASingleFileRadioButton.Checked)
      {
        nValue = 0;
      }
      else if (m_CommaSingleFileRadioButton.Checked)
      {
        nValue = 1;
      }
      else
      {
        nValue = 2;
      }
      ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearchSingleFileOption", nValue);
      ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearchCreateSymbolFromDWGCheck", nValue);

      // File names come from the per-format fields, not the text box, and are saved only in
      // single-file mode with a non-empty box. Otherwise the folder is saved, again only when the
      // box is not empty.
      if (m_SingleFileTextBox.Text != string.Empty && m_SingleFileRadioButton.Checked)
      {
        if (m_RFASingleFileRadioButton.Checked)
        {
          ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearchRFASingleFileName", m_strRFAFileName);
        }
        else if (m_CommaSingleFileRadioButton.Checked)
        {
          ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearchCSVSingleFileName", m_strCSVFileName);
        }
        else if (m_TabSingleFileRadioButton.Checked)
        {
          ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearchTABSingleFileName", m_strTABFileName);
        }
      }
      else if (m_SingleFileTextBox.Text != string.Empty)
      {
        ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearchDirectory", m_strCurrentDir);
      }

      // Each column's order is stored under a key built from the field name, for example
      // "PlantMixSearchHeightColumnOrder" for the Height field.
      for (int nIndex = 0; nIndex < m_ParameterList.Count; nIndex++)
      {
        ApplicationUtility.Settings.eplSetE_SetSetting("PlantMixSearch" + m_ParameterList[nIndex].PlantField.ToString() + "ColumnOrder", m_ParameterList[nIndex].Order);
      }
    }
    #endregion SaveSettings

    #region Populate Family Type Set List
    /// <summary>
    /// Collect the family types of the given family that are not yet in the plant list,
    /// add a row for each of them to the plant list view and wrap them, together with
    /// their family parameters, in FamilyTypeContainer objects.
    /// </summary>
    /// <param name="_FamilyManager">The Revit FamilyManager object related to the 
    /// currently-loaded family.</param>
    /// <param name="_ExternalDefinitionList">The ExternalDefinition objects used to
    /// build the family parameter set of each family type.</param>
    /// <return>A list of FamilyTypeContainer objects, or null if no new family type was found</return>
    private List<FamilyTypeContainer> PopulateFamilyTypeSetList(FamilyManager _FamilyManager, List<ExternalDefinitionContainer> _ExternalDefinitionList)
    {
      // The list of new family types found in the family.

      List<FamilyTypeContainer> FamilyTypeSetList = null;

      // Loop through the types in the family and skip those already in the plant list.
      string strValue = string.Empty;
      // The flag is true only while the current type has matched an existing entry. It is cleared
      // in the else branch below, so it is false again before the next type is checked.
      string strFamilyTypeName = string.Empty;
      bool bPlantTypeAlreadyInList = false;

      // New rows are added straight to the list view here. The matching containers are only
      // returned, so the caller must append them to m_PlantListFamilyTypeList.
      foreach (FamilyType familyType in _FamilyManager.Types)
      {
        strFamilyTypeName = familyType.Name.Trim();
        // Types whose trimmed name is blank are skipped entirely, with neither a row nor a
        // container.
        if (strFamilyTypeName != string.Empty)
        {
          // Duplicates are detected by case-insensitive name against the master list only, so
          // "Oak" and "OAK" from two files produce a single row.
          foreach (FamilyTypeContainer PlanttListType in m_PlantListFamilyTypeList)
          {
            if (string.Compare(strFamilyTypeName, PlanttListType.FamilyTypeWrapper.FamilyTypeName, true) == 0)
            {
              bPlantTypeAlreadyInList = true;
              break;
            }
          }

          if (!bPlantTypeAlreadyInList)
          {
            ListViewItem lvi = new ListViewItem();
            // The Tag holds the trimmed type name, which SetSelectedPlantList,
            // FindSelectedPlantList and the delete handler later compare against FamilyTypeName.
            lvi.Tag = strFamilyTypeName;

            for (int nIndex = 0; nIndex < m_ParameterList.Count; nIndex++)
            {
              strValue = string.Empty;
              // A parameter that is missing or has no value leaves strValue empty, so the row
              // still gets one cell per column and later columns stay aligned.
              FindParamenterValue(_FamilyManager, familyType, ManagePlants.GetPlantParamenterName(m_ParameterList[nIndex].PlantField), ref strValue);
              // Length fields are stored as raw doubles; they are parsed back and reformatted in
              // the document's display units and accuracy. An empty value is formatted as zero.
              if ((m_ParameterList[nIndex].PlantField == PlantField.Height) ||
                (m_ParameterList[nIndex].PlantField == PlantField.PlantHeight) ||
                (m_ParameterList[nIndex].PlantField == PlantField.PlantWidth) ||
                (m_ParameterList[nIndex].PlantField == PlantField.CharacteristicsFoliageSize) ||
                (m_ParameterList[nIndex].PlantField == PlantField.PlantSpacing))
              {
                double nValue = 0;
                if (strValue != string.Empty)
                {
                  nValue = ValueConversion.ToDouble(strValue);
                }
                
                RevitGeometry.Units_ConvertDoubleToString(nValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strValue, true);
              }
              // The first column goes into the item's own Text; each later column is a sub-item.
              if (nIndex == 0)
              {
                lvi.Text = strValue;
              }
              else
              {
                lvi.SubItems.Add(strValue); 
              }
            }
            m_PlantListView.Items.Add(lvi);

            // The list is created lazily, so the caller gets null when the family has no new named
            // types. VerifyFileAndPopulateFamilyTypeSetList uses that null to close the document
            // again.
            if (FamilyTypeSetList == null)
            {
              // If the list has not been created yet, create it.
              FamilyTypeSetList = new List<FamilyTypeContainer>();
            }

            // The container pairs the type with its parameter set, built against the supplied
            // external definitions.
            FamilyTypeSetList.Add( new FamilyTypeContainer( new FamilyTypeWrapper(familyType),
                                                            ManagePlants.GetFamilyParameterSetForType(familyType, _FamilyManager, _ExternalDefinitionList)));
          }
          else
          {
            bPlantTypeAlreadyInList = false;
          }
        }
      }

      return FamilyTypeSetList;
    }
    #endregion Populate Family Type Set List

    #region Find Paramter Value
    /// <summary>
    /// Find the value of a plant parameter for the given family type.
    /// </summary>
    /// <param name="FamilyManager">FamilyManager object associated with the passed family type.</param>
    /// <param name="type">FamilyType object whose value is read.</param>
    /// <param name="_strParamter">Name of the parameter.</param>
    /// <param name="_strValue">Receives the parameter value as a string.</param>
    /// <return>True if a value was found.</return>
    private bool FindParamenterValue(FamilyManager FamilyManager, FamilyType type, string _strParamter, ref string _strValue)
    {
      // Looks up the parameter by name and reads it only if the name maps back to a known plant
      // field and the type has a value. On any miss it returns false and leaves _strValue
      // unchanged.
      PlantField ParameterColumn = PlantField.None;
      bool bParamValueFound = false;

      // A null result means the family has no parameter with this name; the method then reports no
      // value.
      FamilyParameter _FamilyParameter = FamilyManager.get_Parameter(_strParamter);
      if (_FamilyParameter != null)
      {
        ParameterColumn = ManagePlants.GetPlantFieldFromParamenter(_FamilyParameter.Definition.Name);

        if (ParameterColumn != PlantField.None)
        {
          if (type.HasValue(_FamilyParameter))
          {
            // Only double, integer and string storage are read. Any other storage type leaves the
            // value unchanged and returns false.
            switch (_FamilyParameter.StorageType)
            {
              case StorageType.Double:
                if (type.AsDouble(_FamilyParameter) is double)
                {
                  bParamValueFound = true;
                  _strValue = ValueConversion.ToString((double)type.AsDouble(_FamilyParameter));
                }
                break;
              case StorageType.Integer:
                if (type.AsInteger(_FamilyParameter) is int)
                {
                  bParamValueFound = true;
                  _strValue = System.Convert.ToString(type.AsInteger(_FamilyParameter));
                }
                break;
              case StorageType.String:
                if (type.AsString(_FamilyParameter) != null)
                {
                  bParamValueFound = true;
                  _strValue = type.AsString(_FamilyParameter);
                }
                break;
            }
          }
        }
      }

      return bParamValueFound;
    }
    #endregion Find Paramter Value

    #region Search
    /// <summary>
		/// Enable or disable the dialog fields depending on whether the plant list has items
		/// </summary>
    private void EnableDisableDialogFields(bool _bApplyToListButtons)
    {
      // Row-dependent controls are enabled only when the list view has at least one row.
      bool  bPlantListCount = false;

      if (m_PlantListView.Items.Count > 0)
      {
        bPlantListCount = true;
      }

      m_PlantListView.Enabled = bPlantListCount;
      // Callers pass false after Search and Show All so the Search and Column Display buttons keep
      // their state. LoadData passes true, and only when rows exist, so that path only enables.
      if (_bApplyToListButtons)
      {
        m_SearchButton.Enabled = bPlantListCount;
        m_ColumnDisplayButton.Enabled = bPlantListCount;
      }
      m_SaveFamilyButton.Enabled = bPlantListCount;
    }
    #endregion Search

    #region OnSearchButton
    /// <summary>
		/// Search for plant family types and refresh the plant list
		/// </summary>
    private void OnSearchButton(object sender, EventArgs e)
    {
      // Set the selected plants to be passed to the family manager
      SetSelectedPlantList();

      // Same flow as OnSearchButtonClicked but with a different title resource, and without
      // restoring the sort order or updating the enabled controls.
      if (ManagePlants.FindFamilyTypes(LocalRM.GetString("PlantMixPlantSearchTitle"), m_CurDocument, ref m_PlantListFamilyTypeList) == true)
      {
        int nIndex = -1;

        // Remove everything that isn't selected
        nIndex = 0;
        // Removing at nIndex shifts the next row into that slot, so nIndex is decremented to check
        // the same position again. Because selected indices shift with the removals, the check
        // always uses current positions.
        while (nIndex < m_PlantListView.Items.Count)
        {
          if (!m_PlantListView.SelectedIndices.Contains(nIndex))
          {
            m_PlantListView.Items.RemoveAt(nIndex);
            nIndex--;
          }
          nIndex++;
        }
        m_nPlantListViewSortColumn = -1;
        m_PlantListView.Sorting = SortOrder.None;

        // Rows that stayed selected are marked Selected by SetSelectedPlantList, so adding only
        // Included containers here keeps them from appearing twice.
        foreach (FamilyTypeContainer FamilyTypeContain in m_PlantListFamilyTypeList)
        {
          if (FamilyTypeContain.Status == FamilyParameterWrapperStatus.Included)
          {
            PopulatePlantListView(FamilyTypeContain);
          }
        }
      }
    }
    #endregion OnSearchButton

    #region ValidateFields
    /// <summary>
		/// Make sure the user entered the correct fields
		/// </summary>
    private bool ValidateFields()
    {
      // Checks existence first, then a case-insensitive ".rfa" extension, showing an error message
      // and returning false at the first failure.
      string strFamPath = "";
      if (!File.Exists(strFamPath))
      {
        RevitMessageBox.Show(LocalRM.GetString("ExistingSymbolFileName"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
        return false;
      }
      else
      {
        FileInfo TempInfo = new FileInfo(strFamPath);
        if (string.Compare(TempInfo.Extension, ".rfa", true) != 0)
        {
          RevitMessageBox.Show(LocalRM.GetString("SymbolNoRFAExtension"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
          return false;
        }
      }
      
      return true;
    }
    #endregion ValidateFields
    
    #region SetSelectedPlantList
    /// <summary>
		/// Set the selected plants
		/// </summary>
    private void SetSelectedPlantList()
    {
      // Marks the container behind each selected row as Selected so the search and show-all
      // rebuilds skip it while its row stays in the view.
      int nSelectedPlantListViewItems = -1;
      int nIndex = -1;
      int nIndex1 = -1;

      nSelectedPlantListViewItems = m_PlantListView.SelectedItems.Count;
      if (nSelectedPlantListViewItems >= 1)
      {
        nIndex = 0;
        while (nIndex < nSelectedPlantListViewItems)
        {
          nIndex1 = 0;
          while (nIndex1 < m_PlantListFamilyTypeList.Count)
          {
            // Excluded containers are ignored, and only the first case-insensitive name match is
            // marked for each selected row.
            if (m_PlantListFamilyTypeList[nIndex1].Status != FamilyParameterWrapperStatus.Excluded &&
              string.Compare((string)m_PlantListView.SelectedItems[nIndex].Tag, m_PlantListFamilyTypeList[nIndex1].FamilyTypeWrapper.FamilyTypeName, true) == 0)
            {
              m_PlantListFamilyTypeList[nIndex1].Status = FamilyParameterWrapperStatus.Selected;
              break;
            }
            nIndex1++;
          }
          nIndex++;
        }
      }
    }
    #endregion SetSelectedPlantList

    #region FindSelectedPlantList
    /// <summary>
		/// Process the user selected items in the plant list view
		/// </summary>
    private bool FindSelectedPlantList(ref List<FamilyTypeContainer> _SelectedPlantList)
    {
      // Copies the containers behind the selected rows into _SelectedPlantList and fills an empty
      // type-name parameter from the plant's names. It returns false after showing an error when
      // nothing is selected or a row lacks the names it needs.
      int nSelectedPlantListViewItems = -1;
      int nIndex = -1;
      int nIndex1 = -1;
      // These flags are reset for each selected item, so values found for one item do not carry
      // into the checks for the next.
      bool bMissingCommonName = false;
      string strName = string.Empty;
      string strValue = string.Empty;
      bool bScientificNameDefined = false;
      bool bCommonNameDefined = false;
      int nTypeNameIndex = -1;
      string strScientificName = string.Empty;
      string strCommonName = string.Empty;
      string strTypeNameList = string.Empty;

      nSelectedPlantListViewItems = m_PlantListView.SelectedItems.Count;

      if (nSelectedPlantListViewItems >= 1)
      {
        nIndex = 0;
        // A selected row with no non-excluded container of the same name is skipped without an
        // error.
        while (nIndex < nSelectedPlantListViewItems)
        {
          nIndex1 = 0;
          while (nIndex1 < m_PlantListFamilyTypeList.Count)
          {
            if (m_PlantListFamilyTypeList[nIndex1].Status != FamilyParameterWrapperStatus.Excluded &&
              string.Compare((string)m_PlantListView.SelectedItems[nIndex].Tag, m_PlantListFamilyTypeList[nIndex1].FamilyTypeWrapper.FamilyTypeName, true) == 0)
            {
              bMissingCommonName = false;
              bScientificNameDefined = false;
              bCommonNameDefined = false;
              nTypeNameIndex = -1;
              strScientificName = string.Empty;
              strCommonName = string.Empty;
              strTypeNameList = string.Empty;
              // The parameter scan stops at a type-name parameter that has a value, so scientific
              // or common names listed after it are not read for that type.
              for (int nIndex2 = 0; nIndex2 < m_PlantListFamilyTypeList[nIndex1].FamilyParameterList.Count; nIndex2++)
              {
                strName = m_PlantListFamilyTypeList[nIndex1].FamilyParameterList[nIndex2].ParameterName;
                strValue = m_PlantListFamilyTypeList[nIndex1].FamilyParameterList[nIndex2].Value;

                if (string.Compare(strName, RevitParameters.ScientificNamePlantMixFamilyParameter, true) == 0)
                {
                  if ((strValue != null) && (strValue != string.Empty))
                  {
                    bScientificNameDefined = true;
                    strScientificName = strValue;
                  }
                }
                else if (string.Compare(strName, RevitParameters.CommonNamePlantMixFamilyParameter, true) == 0)
                {
                  if ((strValue != null) && (strValue != string.Empty))
                  {
                    bCommonNameDefined = true;
                    strCommonName = strValue;
                  }
                }
                else if (string.Compare(strName, LocalRM.GetString("TypeNameGenericModelFamilyParameter"), true) == 0)
                {
                  // The index of the type-name parameter is kept even when it is empty, so the
                  // branch below can write into it.
                  nTypeNameIndex = nIndex2;
                  if ((strValue != null) && (strValue != string.Empty))
                  {
                    bMissingCommonName = true;
                    strTypeNameList = strValue;
                    break;
                  }
                }
              }

              // With no type name set, both the scientific and the common name are required;
              // otherwise the item is reported and the dialog stays open.
              if (!bMissingCommonName)
              {
                // Clearing the output list on failure keeps containers added for earlier rows from
                // lingering when the user fixes the selection and tries again.
                if ((bScientificNameDefined == false) || (bCommonNameDefined == false))
                {
                  RevitMessageBox.Show(LocalRM.GetString("ValidTypeCommonOrScientificName"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                  _SelectedPlantList.Clear();
                  return false;
                }
              }

              if ((bMissingCommonName == false) && (bScientificNameDefined != false) && (bCommonNameDefined != false))
              {
                if ((nTypeNameIndex != -1) && (strScientificName != string.Empty) && (strCommonName != string.Empty))
                {
                  // Builds the type name as scientific, then common, joined by a slash; for
                  // example, "Quercus alba" and "White Oak" give "Quercus alba/White Oak". The
                  // value is written into the shared container itself, not a copy.
                  m_PlantListFamilyTypeList[nIndex1].FamilyParameterList[nTypeNameIndex].Value = strScientificName + "/" + strCommonName;
                }
              }
              else if ((bMissingCommonName == true) && (strTypeNameList == null))
              {
                if (bScientificNameDefined)
                {
                  if (bCommonNameDefined)
                  {
                    if ((nTypeNameIndex != -1) && (strScientificName != string.Empty) && (strCommonName != string.Empty))
                    {
                      m_PlantListFamilyTypeList[nIndex1].FamilyParameterList[nTypeNameIndex].Value = strScientificName + "/" + strCommonName;
                    }
                  }
                }
              }

              // The list passed in is only appended to; apart from the failure path above it is
              // never cleared here.
              _SelectedPlantList.Add(m_PlantListFamilyTypeList[nIndex1]);
              break;
            }
            nIndex1++;
          }
          nIndex++;
        }
      }
      else
      {
        RevitMessageBox.Show(LocalRM.GetString("NoPlantsSelected"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
        return false;
      }
      // Rows only reach this point when their checks passed, so true means every matched row was
      // added.
      return true;
    }
    #endregion FindSelectedPlantList

    #region FindRecentFileList
    private void FindRecentFileList()
    {
      // Takes a snapshot of the Revit ini file's "Recent File List" section before the dialog
      // opens any family documents, so the section can be put back afterward.
      m_RecenFilesList = Settings.eplSetE_GetSectionValuesAsList("Recent File List", ApplicationUtility.RevitIniFilename);
    }
    #endregion FindRecentFileList

    #region ResetRecentFileList
    private void ResetRecentFileList()
    {
      // Does nothing before the first snapshot or when it was empty. Otherwise it deletes the
      // section and rewrites each saved key and value, undoing entries written since the snapshot.
      if ((m_RecenFilesList != null) && (m_RecenFilesList.Count > 0))
      {
        if (Settings.eplSetE_DeleteSection("Recent File List", ApplicationUtility.RevitIniFilename) == true)
        {
          foreach (KeyValuePair<string, string> KeyValue in m_RecenFilesList)
          {
            Settings.eplSetE_SetSetting("Recent File List", KeyValue.Key, KeyValue.Value, ApplicationUtility.RevitIniFilename);
          }
        }
      }
    }
    #endregion ResetRecentFileList

    #region CloseOpenDocuments
    private void CloseOpenDocuments()
    {
      // Only documents this dialog opened are in the list; documents the user already had open are
      // never added, so they are never closed here.
      if ((m_OpenDocumentList != null) && (m_OpenDocumentList.Count > 0))
      {
        // Walks backward so RemoveAt does not shift entries still to be visited. Passing false to
        // Close closes without saving.
        for (int nIndex = m_OpenDocumentList.Count - 1; nIndex >= 0; nIndex--)
        {
          m_OpenDocumentList[nIndex].Close(false);
          m_OpenDocumentList.RemoveAt(nIndex);
        }
      }

      // Reset file recent list
      ResetRecentFileList();
    }
    #endregion CloseOpenDocuments

    #region PopulatePlantListView
    /// <summary>
    /// Adds one list view row for a container, with the Tag set to its type name and one cell per
    /// configured column. It is used when rows come from existing containers rather than open
    /// family documents.
    /// </summary>
    private void PopulatePlantListView(FamilyTypeContainer _CurFamilyTypeContainer)
    {
      bool bListLoaded = false;
      string strValue = string.Empty;

      ListViewItem lvi = new ListViewItem();
      lvi.Tag = _CurFamilyTypeContainer.FamilyTypeWrapper.FamilyTypeName;

      for (int nIndex = 0; nIndex < m_ParameterList.Count; nIndex++)
      {
        // strValue first holds the column's parameter name for matching and is then replaced by
        // the matched value.
        strValue = ManagePlants.GetPlantParamenterName(m_ParameterList[nIndex].PlantField);
        for (int nIndex1 = 0; nIndex1 < _CurFamilyTypeContainer.FamilyParameterList.Count; nIndex1++)
        {
          // Parameter names are matched case-insensitively, and only the first match fills the
          // cell.
          if (string.Compare(strValue, _CurFamilyTypeContainer.FamilyParameterList[nIndex1].ParameterName, true) == 0)
          {
            bListLoaded = true;
            strValue = _CurFamilyTypeContainer.FamilyParameterList[nIndex1].Value;
            if ((m_ParameterList[nIndex].PlantField == PlantField.Height) ||
              (m_ParameterList[nIndex].PlantField == PlantField.PlantHeight) ||
              (m_ParameterList[nIndex].PlantField == PlantField.PlantWidth) ||
              (m_ParameterList[nIndex].PlantField == PlantField.CharacteristicsFoliageSize) ||
              (m_ParameterList[nIndex].PlantField == PlantField.PlantSpacing))
            {
              double nValue = 0;
              // A null or empty stored value for a length field is formatted as zero, just as in
              // PopulateFamilyTypeSetList.
              if (strValue != null && strValue != string.Empty)
              {
                nValue = ValueConversion.ToDouble(strValue);
              }
              
              RevitGeometry.Units_ConvertDoubleToString(nValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strValue, true);
            }

            if (nIndex == 0)
            {
              lvi.Text = strValue;
            }
            else
            {
              lvi.SubItems.Add(strValue);
            }
            break;
          }
        }

        // A column with no matching parameter gets an empty cell, so the sub-item count always
        // equals the column count. The flag is reset for the next column.
        if (!bListLoaded)
        {
          if (nIndex == 0)
          {
            lvi.Text = string.Empty;
          }
          else
          {
            lvi.SubItems.Add(string.Empty);
          }
        }
        else
        {
          bListLoaded = false;
        }
      }

      // Add item to the Plant List
      m_PlantListView.Items.Add(lvi);
    }
    #endregion PopulatePlantListView

    #region VerifyFileAndPopulateFamilyTypeSetList
    /// <summary>
    /// Skips backup versions of a family file; otherwise loads the family types of the file into the plant list.
    /// </summary>
    private void VerifyFileAndPopulateFamilyTypeSetList(FileInfo _CurrentFile)
    {
      // Skips files whose name looks like a numbered backup; otherwise it reads the family's types
      // into the plant list, reusing the document if it is already open.
      Document DocumentToPopulate = null;
      List<FamilyTypeContainer> Family = null;
      // Strips the extension; for example, "Oak.0001.rfa" gives "Oak.0001".
      string strFamilyTemp = _CurrentFile.Name.Substring(0, _CurrentFile.Name.Length - _CurrentFile.Extension.Length);
      int nIndex = strFamilyTemp.LastIndexOf('.');
      // Matches when exactly four characters follow the last dot: in "Oak.0001" the dot is at 3
      // and the length is 8, so 8 - 1 == 3 + 4. If those four characters parse as an integer, the
      // file is skipped.
      if (nIndex >= 0 && (strFamilyTemp.Length - 1 == nIndex + 4))
      {
        int nTempValue = -1;
        if (Int32.TryParse(strFamilyTemp.Substring(nIndex + 1), out nTempValue))
          return; // Maybe is a family version
      }

      // Verify if file is already open
      bool bFilePathFound = ManagePlants.IsDocumentOpen(m_CurDocument.Application, _CurrentFile.FullName, ref DocumentToPopulate);
      // A document found already open is used as is and is never tracked for closing.
      if (bFilePathFound == false)
      {
        DocumentToPopulate = m_CurDocument.Application.OpenDocumentFile(_CurrentFile.FullName);
      }


      // The types are read inside a transaction that is then rolled back, so nothing done while
      // collecting them is kept in the family document.
      TransactionContainer Transaction = new TransactionContainer(DocumentToPopulate);

      Transaction.Start(LocalRM.GetString("GetFamilyTypesTransaction"));
      Transaction.BeginTransaction();
      // The external definitions come from all current planting shared parameters, and each
      // container's parameter set is built against them.
      Family = PopulateFamilyTypeSetList(DocumentToPopulate.FamilyManager, ManagePlants.PopulateExternalDefinitionList(ManagePlants.GetAllCurPlantingSharedParameters(m_CurDocument.Application)));

      Transaction.EndTransaction();
      Transaction.Rollback();

      if (Family != null)
      {
        if (m_OpenDocumentList == null)
        {
          m_OpenDocumentList = new List<Document>();
        }
        // Only documents opened here are tracked, so CloseOpenDocuments later closes just those.
        if (bFilePathFound == false)
        {
          m_OpenDocumentList.Add(DocumentToPopulate);
        }

        foreach (FamilyTypeContainer CurFamilyConatiner in Family)
        {
          m_PlantListFamilyTypeList.Add(CurFamilyConatiner);
        }
      }
      else
      {
        // When no new type was found, a document opened here is closed again unsaved instead of
        // staying open.
        if (bFilePathFound == false)
        {
          DocumentToPopulate.Close(false);
        }
      }
    }
    #endregion VerifyFileAndPopulateFamilyTypeSetList

    #region OnPlantListViewColumnClick
    /// <summary>
    /// Clicking a new column sorts ascending; clicking the same column again flips between
    /// ascending and descending.
    /// </summary>
    private void OnPlantListViewColumnClick(object sender, ColumnClickEventArgs e)
    {
      // m_nPlantListViewSortColumn is -1 when no column is sorted, for example after a search
      // clears the sort, so the next click always counts as a new column.
      if (e.Column != m_nPlantListViewSortColumn)
      {
        // Set the sort column to the new column.
        m_nPlantListViewSortColumn = e.Column;
        // Set the sort order to ascending by default.
        m_PlantListView.Sorting = SortOrder.Ascending;
      }
      else
      {
        // Determine what the last sort order was and change it.
        if (m_PlantListView.Sorting == SortOrder.Ascending)
        {
          m_PlantListView.Sorting = SortOrder.Descending;
        }
        else
        {
          m_PlantListView.Sorting = SortOrder.Ascending;
        }
      }

      // Call the sort method to manually sort.
      m_PlantListView.Sort();

      // Set the ListViewItemSorter property to a new ListViewItemComparer object.
      m_PlantListView.ListViewItemSorter = new ListViewItemComparer(e.Column, m_PlantListView.Sorting);
    }
    #endregion OnPlantListViewColumnClick

    #region OnDeleteFamiliesButtonClick
    /// <summary>
    /// Marks each selected row's container Excluded and removes the row, so later rebuilds skip it
    /// until Show All sets it back to Included.
    /// </summary>
    private void OnDeleteFamiliesButtonClick(object sender, EventArgs e)
    {
      int nSelectedPlantListViewItems = -1;
      int nIndex = -1;
      int nIndex1 = -1;

      nSelectedPlantListViewItems = m_PlantListView.SelectedItems.Count;
      if (nSelectedPlantListViewItems >= 1)
      {
        // Goes from the last selected row to the first so removing a row does not shift the
        // positions still to be visited in SelectedItems.
        nIndex = nSelectedPlantListViewItems - 1;
        while (nIndex >= 0)
        {
          nIndex1 = 0;
          while (nIndex1 < m_PlantListFamilyTypeList.Count)
          {
            if (m_PlantListFamilyTypeList[nIndex1].Status != FamilyParameterWrapperStatus.Excluded && 
              string.Compare((string)m_PlantListView.SelectedItems[nIndex].Tag, m_PlantListFamilyTypeList[nIndex1].FamilyTypeWrapper.FamilyTypeName, true) == 0)
            {
              m_PlantListFamilyTypeList[nIndex1].Status = FamilyParameterWrapperStatus.Excluded;
              // Remove the excluded item from the list view
              m_PlantListView.SelectedItems[nIndex].Remove();
              break;
            }
            nIndex1++;
          }
          nIndex--;
        }
      }
      else
      {
        RevitMessageBox.Show(LocalRM.GetString("NoPlantsSelected"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
      }
    }
    #endregion OnDeleteFamiliesButtonClick

    #region OnSearchButtonClicked
    /// <summary>
    /// Marks the rows still selected, lets the user search, then keeps only the selected rows and
    /// appends every container still Included, restoring the previous sort afterward.
    /// </summary>
    private void OnSearchButtonClicked(object sender, EventArgs e)
    {
      // Set the selected plants to be passed to the family manager
      SetSelectedPlantList();

      // The master list is passed by reference and the rows are rebuilt only when the search call
      // returns true.
      if (ManagePlants.FindFamilyTypes(LocalRM.GetString("PlantSearchDialog"), m_CurDocument, ref m_PlantListFamilyTypeList) == true)
      {
        int nIndex = -1;
        // Save sort settings
        int nSortedColumn = m_nPlantListViewSortColumn;
        // The sort state is saved before the rebuild resets it, because appended rows would
        // otherwise stay unsorted.
        SortOrder nSortedOrder = m_PlantListView.Sorting;

        // Remove everything that isn't selected
        nIndex = 0;
        while (nIndex < m_PlantListView.Items.Count)
        {
          if (!m_PlantListView.SelectedIndices.Contains(nIndex))
          {
            m_PlantListView.Items.RemoveAt(nIndex);
            nIndex--;
          }
          nIndex++;
        }
        m_nPlantListViewSortColumn = -1;
        m_PlantListView.Sorting = SortOrder.None;

        foreach (FamilyTypeContainer FamilyTypeContain in m_PlantListFamilyTypeList)
        {
          if (FamilyTypeContain.Status == FamilyParameterWrapperStatus.Included)
          {
            PopulatePlantListView(FamilyTypeContain);
          }
        }
        // SortOrder.None means no sort was active, so there is nothing to restore.
        if (nSortedOrder != SortOrder.None)
        {
          // Retrieve sort settings
          m_nPlantListViewSortColumn = nSortedColumn;
          m_PlantListView.Sorting = nSortedOrder;
          m_PlantListView.Sort();
          m_PlantListView.ListViewItemSorter = new ListViewItemComparer(m_nPlantListViewSortColumn, m_PlantListView.Sorting);
        }
      }

      // Passing false leaves the Search and Column Display buttons as they are, even when the
      // search left the list empty.
      EnableDisableDialogFields(false);
    }
    #endregion OnSearchButtonClicked

    #region OnColumnDisplayButtonClicked
    private void OnColumnDisplayButtonClicked(object sender, EventArgs e)
    {
      // Any result other than Cancel rebuilds the columns from the possibly changed parameter list
      // and refills every row.
      using (PlantFieldsForm Fields = new PlantFieldsForm(true, "PlantMixSearch"))
      {
        if (Fields.ShowDialog() != DialogResult.Cancel)
        {
          LoadColumnSettings();
          // Rows must be cleared because their sub-items follow the old column order.
          m_PlantListView.Items.Clear();

          foreach (FamilyTypeContainer FamilyTypeContain in m_PlantListFamilyTypeList)
          {
            if (FamilyTypeContain.Status == FamilyParameterWrapperStatus.Included ||
              FamilyTypeContain.Status == FamilyParameterWrapperStatus.Selected)
            {
              // Selected containers drop back to Included, since their rows are recreated and the
              // list view selection is lost.
              FamilyTypeContain.Status = FamilyParameterWrapperStatus.Included;
              PopulatePlantListView(FamilyTypeContain);
            }
          }
        }
      }
    }
    #endregion OnColumnDisplayButtonClicked

    #region OnSaveFamilyButton
    private void OnSaveFamilyButton(object sender, EventArgs e)
    {
      // Settings are saved and the dialog closes with OK only when the selection passed its
      // checks; otherwise the dialog stays open after the error message.
      if (FindSelectedPlantList(ref m_SelectedPlantListFamilyTypeList))
      {
        SaveSettings();
        this.DialogResult = DialogResult.OK;
      }
    }
    #endregion OnSaveFamilyButton

    #region OnCancelButtonClicked
    private void OnCancelButtonClicked(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
    }
    #endregion OnCancelButtonClicked

    #region OnSingleFileDirectoryChecked
    /// <summary>
    /// Both source radio buttons use this handler, so it runs for the button being checked and the
    /// one being cleared. Each run produces the same state, so the double call is harmless.
    /// </summary>
    private void OnSingleFileDirectoryChecked(object sender, EventArgs e)
    {
      if (m_SingleFileRadioButton.Checked)
      {
        m_SingleFileLabel.Text = LocalRM.GetString("AMP_FileDialog");
      }
      else
      {
        m_SingleFileLabel.Text = LocalRM.GetString("AMP_DirectoryDialog");
      }

      // The format choices apply only to single-file mode, so they are disabled while Directory is
      // checked.
      m_RFASingleFileRadioButton.Enabled = m_SingleFileRadioButton.Checked;
      m_CommaSingleFileRadioButton.Enabled = m_SingleFileRadioButton.Checked;
      m_TabSingleFileRadioButton.Enabled = m_SingleFileRadioButton.Checked;

      // Display values
      SetValues();
    }
    #endregion OnSingleFileDirectoryChecked

    #region SetValues
    /// <summary>
    /// Shows the path kept for the current mode and format without loading it; loading waits for a
    /// browse, an Enter key press or a focus change.
    /// </summary>
    private void SetValues()
    {
      if (m_DirectoryRadioButton.Checked)
      {
        m_SingleFileTextBox.Text = m_strCurrentDir;
      }
      else if (m_SingleFileRadioButton.Checked)
      {
        if (m_RFASingleFileRadioButton.Checked)
        {
          m_SingleFileTextBox.Text = m_strRFAFileName;
        }
        else if (m_CommaSingleFileRadioButton.Checked)
        {
          m_SingleFileTextBox.Text = m_strCSVFileName;
        }
        else if (m_TabSingleFileRadioButton.Checked)
        {
          m_SingleFileTextBox.Text = m_strTABFileName;
        }
      }
    }
    #endregion SetValues

    #region SingleFileDirectoryButtonClick
    /// <summary>
    /// Lets the user pick a file or a folder, stores the choice for the current mode and format,
    /// and loads it right away.
    /// </summary>
    private void SingleFileDirectoryButtonClick(object sender, EventArgs e)
    {
      if (m_SingleFileRadioButton.Checked)
      {
        //  Open a single file.
        OpenFileDialog openDlg = new OpenFileDialog();
        if (m_RFASingleFileRadioButton.Checked)
        {
          // The picker filter follows the chosen format. The comma choice's filter is named for
          // both CSV and text files, matching LoadData, which accepts .csv and .txt for either
          // delimiter.
          openDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
        }
        else if (m_CommaSingleFileRadioButton.Checked)
        {
          openDlg.Filter = ApplicationUtility.GetString("CSVAndTxtFilePickerFilter");
        }
        else
        {
          openDlg.Filter = ApplicationUtility.GetString("TxtFilePickerFilter");
        }

        // The dialog starts on the first filter entry, and RestoreDirectory puts the working
        // directory back after the picker closes.
        openDlg.FilterIndex = 1;
        openDlg.RestoreDirectory = true;

        if (openDlg.ShowDialog() == DialogResult.OK)
        {
          m_SingleFileTextBox.Text = openDlg.FileName;

          if (m_RFASingleFileRadioButton.Checked)
          {
            m_strRFAFileName = openDlg.FileName;
          }
          else if (m_CommaSingleFileRadioButton.Checked)
          {
            m_strCSVFileName = openDlg.FileName;
          }
          else if (m_TabSingleFileRadioButton.Checked)
          {
            m_strTABFileName = openDlg.FileName;
          }

          LoadData();
        }

      }
      else if (m_DirectoryRadioButton.Checked)
      {
        //  Browse for a directory.
        FolderBrowserDialog  folderBrowserDlg = new FolderBrowserDialog();
        folderBrowserDlg.Description = LocalRM.GetString("SelectRFADir");
        folderBrowserDlg.ShowNewFolderButton = false;
       
        // Use currently specified directory, if valid, to initialize the directory 
        // browser selection path
        if (m_SingleFileTextBox.Text != string.Empty)
        {
          // The browser starts at the directory that contains the typed path, that is, one level
          // above the folder shown in the box.
          folderBrowserDlg.SelectedPath = Path.GetDirectoryName(m_SingleFileTextBox.Text);
        }

        if (folderBrowserDlg.ShowDialog() == DialogResult.OK)
        {
          m_SingleFileTextBox.Text = folderBrowserDlg.SelectedPath;
          m_strCurrentDir = folderBrowserDlg.SelectedPath;
          LoadData();
        }
      }
    }
    #endregion SingleFileDirectoryButtonClick

    #region SetValuesFromText
    /// <summary>
    /// Copies the typed text into the field for the active mode and format, so SetValues and
    /// SaveSettings later see what was typed.
    /// </summary>
    private void SetValuesFromText()
    {
      if (m_SingleFileRadioButton.Checked)
      {
        if (m_RFASingleFileRadioButton.Checked)
        {
          m_strRFAFileName = m_SingleFileTextBox.Text;
        }
        else if (m_CommaSingleFileRadioButton.Checked)
        {
          m_strCSVFileName = m_SingleFileTextBox.Text;
        }
        else if (m_TabSingleFileRadioButton.Checked)
        {
          m_strTABFileName = m_SingleFileTextBox.Text;
        }
      }
      else
      {
        m_strCurrentDir = m_SingleFileTextBox.Text;
      }
    }
    #endregion SetValuesFromText

    #region OnSingleFileDirectoryTextBoxLeaveFocus
    /// <summary>
    /// Leaving the box loads the typed path. LoadData compares it with the last loaded path, so
    /// leaving without a change does not reload.
    /// </summary>
    private void OnSingleFileDirectoryTextBoxLeaveFocus(object sender, EventArgs e)
    {
      SetValuesFromText();
      LoadData();
    }
    #endregion OnSingleFileDirectoryTextBoxLeaveFocus

    #region OnSingleFileDirectoryTextBoxEnter
    private void OnSingleFileDirectoryTextBoxEnter(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter)
      {
        // The Enter key is marked handled before the typed path is stored and loaded. If focus
        // then leaves the box, LoadData finds the same path and does nothing.
        e.Handled = true;

        SetValuesFromText();
        LoadData();
      }
    }
    #endregion OnSingleFileDirectoryTextBoxEnter

    #region LoadData
    /// <summary>
    /// Reloads the plant list only when the path in the text box differs from the last loaded one,
    /// using the directory or file name comparison for the current mode.
    /// </summary>
    private void LoadData()
    {
      if (m_DirectoryRadioButton.Checked)
      {
        if (RevitUtility.CompareDirectoryNames(m_strSourceDirectory, m_SingleFileTextBox.Text) != 0)
        {
          // Documents from the previous source are closed and the recent-file section restored
          // before a new snapshot is taken for this load.
          CloseOpenDocuments();

          FindRecentFileList();

          // The last-loaded path is updated before any validation, so an invalid path is not
          // retried until the text changes.
          m_strSourceDirectory = m_SingleFileTextBox.Text;

          m_PlantListView.Items.Clear();
          m_PlantListFamilyTypeList = new List<FamilyTypeContainer>();
          if (m_OpenDocumentList != null)
          {
            m_OpenDocumentList.Clear();
          }

          // An empty, missing or invalid path leaves the list empty instead of reporting an error.
          if (!string.IsNullOrEmpty(m_strSourceDirectory))
          {
            DirectoryInfo CurDir = new DirectoryInfo(m_strSourceDirectory);
	        
            if (Directory.Exists(m_strSourceDirectory))
            {
              // Only .rfa files directly in the folder are read; subfolders are not searched. Each
              // file adds its rows through PopulateFamilyTypeSetList.
              FileInfo[] FamilyList = CurDir.GetFiles("*.rfa");

              foreach (FileInfo CurRFAFile in FamilyList)
              {
                // Skip backup versions and load the family types of the file
                VerifyFileAndPopulateFamilyTypeSetList(CurRFAFile);
              }
            }
          }
        }
      }
      else if (m_SingleFileRadioButton.Checked)
      {
        if (RevitUtility.CompareFileNames(m_strSourceFile, m_SingleFileTextBox.Text) != 0)
        {
          CloseOpenDocuments();

          FindRecentFileList();

          m_strSourceFile = m_SingleFileTextBox.Text;

          m_PlantListView.Items.Clear();
          m_PlantListFamilyTypeList = new List<FamilyTypeContainer>();
          if (m_OpenDocumentList != null)
          {
            m_OpenDocumentList.Clear();
          }

          if (!string.IsNullOrEmpty(m_strSourceFile))
          {
            FileInfo CurSingleFile = new FileInfo(m_strSourceFile);

            if (File.Exists(m_strSourceFile))
            {
              if (m_RFASingleFileRadioButton.Checked)
              {
                // The extension check is case-insensitive, so ".RFA" is accepted.
                if (string.Compare(CurSingleFile.Extension, ".rfa", true) != 0)
                {
                  RevitMessageBox.Show(LocalRM.GetString("NoRFAExtension"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                  return;
                }

                // Skip backup versions and load the family types of the file
                VerifyFileAndPopulateFamilyTypeSetList(CurSingleFile);
              }
              else
              {
                // Either .txt or .csv is accepted for both delimited formats; the radio button
                // alone picks the separator.
                if (string.Compare(CurSingleFile.Extension, ".txt", true) != 0 && 
                  string.Compare(CurSingleFile.Extension, ".csv", true) != 0)
                {
                  RevitMessageBox.Show(LocalRM.GetString("NoCSVTXT"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                  return;
                }

                string strSeparation = string.Empty;
                if (m_CommaSingleFileRadioButton.Checked)
                {
                  strSeparation = ",";
                }
                else if (m_TabSingleFileRadioButton.Checked)
                {
                  strSeparation = "\t";
                }

                // The import fills the freshly created master list by reference, and every
                // resulting container gets a row.
                ImportExport.ImportFileWithSeparator(m_CurDocument, m_strSourceFile, strSeparation, ref m_PlantListFamilyTypeList);

                foreach (FamilyTypeContainer FamilyTypeContain in m_PlantListFamilyTypeList)
                {
                  PopulatePlantListView(FamilyTypeContain);
                }
              }
            }
          }

          // Row-dependent controls are enabled only when the single-file load produced rows.
          if (m_PlantListView.Items.Count > 0)
          {
            EnableDisableDialogFields(true);
          }
        }
      }
    }
    #endregion LoadData

    #region OnPlantMixSearchFormClosing
    /// <summary>
    /// Any documents still held are closed unsaved, and the recent-file section is restored on
    /// every close path, whether OK, Cancel or the window frame.
    /// </summary>
    private void OnPlantMixSearchFormClosing(object sender, FormClosingEventArgs e)
    {
      CloseOpenDocuments();

      SetDialogPosition();
    }
    #endregion OnPlantMixSearchFormClosing

    #region OnShowAllFamiliesButtonClicked
    /// <summary>
    /// Keeps the selected rows and re-adds every other container, resetting Excluded ones to
    /// Included so deleted rows come back.
    /// </summary>
    private void OnShowAllFamiliesButtonClicked(object sender, EventArgs e)
    {
      int nIndex = -1;

      // Set the selected plants to be passed to the family manager
      SetSelectedPlantList();

      // Remove everything that isn't selected
      nIndex = 0;
      while (nIndex < m_PlantListView.Items.Count)
      {
        if (!m_PlantListView.SelectedIndices.Contains(nIndex))
        {
          m_PlantListView.Items.RemoveAt(nIndex);
          nIndex--;
        }
        nIndex++;
      }

      foreach (FamilyTypeContainer FamilyTypeContain in m_PlantListFamilyTypeList)
      {
        // Selected containers already have a row, so only non-selected ones are re-added.
        if (FamilyTypeContain.Status != FamilyParameterWrapperStatus.Selected)
        {
          FamilyTypeContain.Status = FamilyParameterWrapperStatus.Included;
          PopulatePlantListView(FamilyTypeContain);
        }
      }

      EnableDisableDialogFields(false);
    }
    #endregion OnShowAllFamiliesButtonClicked

    #region Properties
    /// <summary>
    /// Wraps selected family types supplied by user
    /// </summary>
    public List<FamilyTypeContainer> SelectedPlantListFamilyTypeList
    {
      // Holds the containers FindSelectedPlantList collected; it is filled only after Add to
      // Family succeeds.
      get { return m_SelectedPlantListFamilyTypeList; }
    }
    #endregion Properties

    #region Members
    /// <summary>
    /// The last directory and file actually loaded; LoadData compares the text box against these to
    /// decide whether to reload.
    /// </summary>
    private string      m_strSourceDirectory = string.Empty;
    private string      m_strSourceFile = string.Empty;
    private Units       m_Units;
    private Document    m_CurDocument;
    /// <summary>
    /// The master list of loaded containers. The list view rows refer to it only through the type
    /// name in each row's Tag.
    /// </summary>
    private List<FamilyTypeContainer> m_PlantListFamilyTypeList;
    private List<FamilyTypeContainer> m_SelectedPlantListFamilyTypeList;

    /// <summary>
    /// Documents opened by this dialog that must be closed unsaved when the source changes or the
    /// form closes.
    /// </summary>
    private List<Document> m_OpenDocumentList;

    /// <summary>
    /// The "Recent File List" section snapshot that ResetRecentFileList writes back.
    /// </summary>
    private List<KeyValuePair<string, string>> m_RecenFilesList;

    /// <summary>
    /// The column currently used for sorting, or -1 when none is.
    /// </summary>
    private int m_nPlantListViewSortColumn = -1;

    /// <summary>
    /// The configured plant columns in display order, loaded by LoadColumnSettings and indexed in
    /// step with the list view columns.
    /// </summary>
    private List<ParameterColumn> m_ParameterList;

    /// <summary>
    /// The folder kept for Directory mode, separate from the per-format file names below, so
    /// switching modes shows the right path.
    /// </summary>
    private string m_strCurrentDir = string.Empty;

    private FormatOptions m_FormatOptions;
    private DisplayUnit m_DisplayUnitSystem;
    private UnitSymbolType m_UnitSymbolType;
    private DecimalSymbol m_DecimalSymbolType;
    /// <summary>
    /// One file name per single-file format, so switching formats shows the file last used for that
    /// format.
    /// </summary>
    private string m_strRFAFileName = string.Empty;
    private string m_strCSVFileName = string.Empty;
    private string m_strTABFileName = string.Empty;
    #endregion Members
  }
}
