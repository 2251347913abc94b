/*
 * Lets the user build a list of plant search criteria (parameter, comparison, filter value), saves
 * them under setting keys derived from the dialog title, and returns them as name/criterion pairs.
 * The constructor reads unit and format settings from the Revit document, then InitializeControls
 * fills the combo boxes and reloads saved rows. Add, Modify and Delete edit rows, and selecting a
 * row copies it back into the editors. Find saves and closes with OK; SearchParameterResults then
 * turns each row into a SearchPlantParameter. Five length parameters are stored as doubles but
 * shown in the document's length format, so they pass through unit conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Text;

using Autodesk.Revit.DB;

namespace DraviLix
{
  public class PlantSearchForm : BaseDialog
  {
    #region Private Class Member Variables

    /// <summary>
    /// Document units, used by every string-to-length and length-to-string conversion in this form.
    /// </summary>
    private Units m_Units;
    private const UnitType m_LengthUnitType = UnitType.UT_Length;
    private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
    private const UnitType m_AngularUnitType = UnitType.UT_Angle;

    /// <summary>
    /// Number of consecutive numbered rows found in settings at load time; SaveSettings deletes
    /// rows above the current count up to this number, so a shorter list leaves no stale entries
    /// behind.
    /// </summary>
    private int m_nInitialSettingsCount;

    /// <summary>
    /// Dialog title with spaces removed, used as the start of every settings key, so dialogs with
    /// different titles keep separate saved lists; for example "Plant Search" gives keys such as
    /// "PlantSearchParameterName1".
    /// </summary>
    private string m_strSettingsPrefix;

    /// <summary>
    /// Length format options (display units and accuracy) used to render the five length
    /// parameters' filter values.
    /// </summary>
    private FormatOptions m_FormatOptions;

    private DisplayUnit m_DisplayUnitSystem;
    private UnitSymbolType m_UnitSymbolType;
    private DecimalSymbol m_DecimalSymbolType;

    private System.ComponentModel.IContainer components;
    private Button m_CancelButton;
    private Button m_FindButton;
    private ComboBox m_ParameterComboBox;
    private ComboBox m_FilterComboBox;
    private Label m_ParameterLabel;
    private ListView m_SearchPlantListView;
    private Button m_ModifyButton;
    private Button m_AddButton;
    private TextBox m_FilterTextBox;
    private Label m_FilterLabel;
    private Button m_DeleteButton;
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="_strFormName"> Dialog box name</param>
    /// <param name="_Document"> Current Document</param>
    public PlantSearchForm(string _strFormName, Document _Document)
    {
      // Must run first: every control field used below is created here.
      InitializeComponent();

      // Initialize Variables
      m_nInitialSettingsCount = 0;
      this.Text = _strFormName;

      // Initialize Labels
      m_ParameterLabel.Text = EPShared.LocalRM.GetString("AMP_ParameterDialog");
      m_FilterLabel.Text = EPShared.LocalRM.GetString("Fi_AMP_lterDialog");
      m_AddButton.Text = EPShared.LocalRM.GetString("AMP_AddDialog");
      m_ModifyButton.Text = EPShared.LocalRM.GetString("AMP_ModifyDialog");
      m_DeleteButton.Text = EPShared.LocalRM.GetString("AMP_DeleteDialog");
      m_FindButton.Text = EPShared.LocalRM.GetString("AMP_FindDialog");
      m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

      // Initialize Strings;
      m_strSettingsPrefix = _strFormName.Replace(" ", "");

      // Initialize Format Options
      m_FormatOptions = _Document.GetUnits().GetFormatOptions(UnitType.UT_Length);

      // Initialize Display Unit System
      m_DisplayUnitSystem = _Document.DisplayUnitSystem;

      // Get Units
      m_Units = _Document.GetUnits();

      // Get UnitSymbol Type
      try
      {
        // Reading UnitSymbol can throw InvalidOperationException for some format options; the
        // catch falls back to no unit symbol so construction still completes.
        m_UnitSymbolType = m_FormatOptions.UnitSymbol;
      }
      catch (Autodesk.Revit.Exceptions.InvalidOperationException)
      {
        m_UnitSymbolType = UnitSymbolType.UST_NONE;
      }

      // Get DecimalSymbol Type
      m_DecimalSymbolType = _Document.GetUnits().DecimalSymbol;

      // Called last because it reads m_strSettingsPrefix, m_FormatOptions, m_Units and
      // m_UnitSymbolType, which are all set above.
      InitializeControls();
    }

    /// <summary>
    /// Initialize Controls from settings
    /// </summary>
    private void InitializeControls()
    {
      int nControlCount = 0;
      string strLengthValue = string.Empty;

      // Paired with SetDialogPosition, which OnPlantSearchFormClosing calls.
      GetDialogPosition();

      // Add plant parameter entries to combo box
      foreach (string strParameterName in ManagePlants.PlantAllParamenterList())
      {
        // The four excluded names are compared case-insensitively and kept out of the combo, so
        // they can never be chosen as search criteria.
        if ((string.Compare(strParameterName,
          EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter"), true) != 0) &&
          (string.Compare(strParameterName,
          EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter"), true) != 0) &&
          (string.Compare(strParameterName,
          EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter"), true) != 0) &&
          (string.Compare(strParameterName,
          EPShared.LocalRM.GetString("PlacementIDFamilyParameter"), true) != 0))
        {
          m_ParameterComboBox.Items.Add(strParameterName);
        }
      }

      // Preselecting the first entry keeps SelectedItem non-null, so Add and Modify have a value
      // to copy; with an empty list it stays unselected.
      if (m_ParameterComboBox.Items.Count > 0)
        m_ParameterComboBox.SelectedIndex = 0;

      // Add PlantComparison entries to combo box
      foreach (string strComparisonType in ManagePlants.ComparisonList())
      {
        m_FilterComboBox.Items.Add(strComparisonType);
      }

      // Same preselection for the comparison combo, which fills SubItems[1] on Add and Modify.
      if (m_FilterComboBox.Items.Count > 0)
        m_FilterComboBox.SelectedIndex = 0;

      // Add column headers
      m_SearchPlantListView.View = System.Windows.Forms.View.Details;
      // Column order fixes the row layout used throughout the form: Text is the parameter name,
      // SubItems[1] the comparison type and SubItems[2] the filter value.
      m_SearchPlantListView.Columns.Add(EPShared.LocalRM.GetString("ParameterString"), 140, HorizontalAlignment.Left);
      m_SearchPlantListView.Columns.Add(EPShared.LocalRM.GetString("ComparisonTypeString"), 140, HorizontalAlignment.Left);
      m_SearchPlantListView.Columns.Add(EPShared.LocalRM.GetString("FilterString"), 140, HorizontalAlignment.Left);

      // Populate list view with search parameters
      string strParamName = string.Empty;
      string strPlantComparisonType = string.Empty;
      string strPlantFilter = string.Empty;

      // Reads numbered rows 1, 2, 3, ... until one is incomplete; rows are never skipped, so a gap
      // ends the list.
      while (true)
      {
        ++nControlCount;

        // Short-circuit && stops at the first missing key, and a row is kept only when all three
        // keys exist; for example with rows 1 to 3 stored, the check fails at 4.
        if ((ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ParameterName" + Convert.ToString(nControlCount), ref strParamName)) &&
            (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "ComparisionType" + Convert.ToString(nControlCount), ref strPlantComparisonType)) &&
            (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSettingsPrefix + "Filter" + Convert.ToString(nControlCount), ref strPlantFilter)))
        {
          ListViewItem searchParameterListViewItem = new ListViewItem(strParamName);
          searchParameterListViewItem.SubItems.Add(strPlantComparisonType);

          // Convert Doubles stored in XML files
          if ((string.Compare(strParamName, EPShared.LocalRM.GetString("HeightPlantFamilyParameter"), true) == 0) ||
            (string.Compare(strParamName, EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter"), true) == 0) ||
            (string.Compare(strParamName, EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), true) == 0) ||
            (string.Compare(strParamName, EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), true) == 0) ||
            (string.Compare(strParamName, EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter"), true) == 0))
          {
            // Convert Decimal Value to String based on current format option.
            RevitGeometry.Units_ConvertDoubleToString(ValueConversion.ToDouble(strPlantFilter), m_FormatOptions.DisplayUnits,
              m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strLengthValue, true);

            // strLengthValue is reused across iterations and overwritten by the conversion through
            // its ref argument.
            searchParameterListViewItem.SubItems.Add(strLengthValue);
          }
          else
          {
            searchParameterListViewItem.SubItems.Add(strPlantFilter);
          }
          m_SearchPlantListView.Items.Add(searchParameterListViewItem);
        }
        else
        {
          // nControlCount is the first missing index, so the loaded count is one less; in the
          // three-row example it is 3.
          m_nInitialSettingsCount = nControlCount - 1;
          break;
        }
      }

      // Selecte first item in list
      if (m_SearchPlantListView.Items.Count > 0)
        m_SearchPlantListView.Items[0].Selected = true;
    }

    /// <summary>
    /// Save Settings
    /// </summary>
    private void SaveSettings()
    {
      // Row i of the list view is written under key number i + 1, matching the 1-based numbering
      // InitializeControls reads.
      int nControlCount = 0;

      nControlCount = 0;

      for (; nControlCount < m_SearchPlantListView.Items.Count; ++nControlCount)
      {
        ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix +
          "ParameterName" + Convert.ToString(nControlCount + 1), m_SearchPlantListView.Items[nControlCount].Text);
        ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix +
          "ComparisionType" + Convert.ToString(nControlCount + 1), m_SearchPlantListView.Items[nControlCount].SubItems[1].Text);

        // Convert Doubles for storing in XML files
        if ((string.Compare(m_SearchPlantListView.Items[nControlCount].Text, EPShared.LocalRM.GetString("HeightPlantFamilyParameter"), true) == 0) ||
          (string.Compare(m_SearchPlantListView.Items[nControlCount].Text, EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter"), true) == 0) ||
          (string.Compare(m_SearchPlantListView.Items[nControlCount].Text, EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), true) == 0) ||
          (string.Compare(m_SearchPlantListView.Items[nControlCount].Text, EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), true) == 0) ||
          (string.Compare(m_SearchPlantListView.Items[nControlCount].Text, EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter"), true) == 0))
        {
          double dblLengthValue = 0.0;
          RevitGeometry.Units_ConvertStringToDouble(m_SearchPlantListView.Items[nControlCount].SubItems[2].Text, m_Units,
                        UnitType.UT_Length, ref dblLengthValue, false);

          ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix + "Filter" + Convert.ToString(nControlCount + 1), ValueConversion.ToString(dblLengthValue));
        }
        else
        {
          ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingsPrefix +
            "Filter" + Convert.ToString(nControlCount + 1), m_SearchPlantListView.Items[nControlCount].SubItems[2].Text);
        }
      }

      // Continues from the row count and deletes higher-numbered keys left from the load; for
      // example 5 rows loaded and 3 remaining writes keys 1 to 3 and deletes 4 and 5. If the list
      // grew, this loop does not run.
      for (; nControlCount < m_nInitialSettingsCount; ++nControlCount)
      {
        ApplicationUtility.Settings.eplSetE_DeleteStringSetting(m_strSettingsPrefix + "ParameterName" + Convert.ToString(nControlCount + 1));
        ApplicationUtility.Settings.eplSetE_DeleteStringSetting(m_strSettingsPrefix + "ComparisionType" + Convert.ToString(nControlCount + 1));
        ApplicationUtility.Settings.eplSetE_DeleteStringSetting(m_strSettingsPrefix + "Filter" + Convert.ToString(nControlCount + 1));
      }
    }

    #region Events

    /// <summary>
    /// Executes when Find button is clicked.
    /// </summary>
    private void OnFindButtonClick(object sender, EventArgs e)
    {
      // Save Settings
      SaveSettings();

      // Settings are written before closing, so the rows reappear the next time a dialog with the
      // same title opens.
      DialogResult = DialogResult.OK;
      Close();
    }

    /// <summary>
    /// Executes when Cancel button is clicked.
    /// </summary>
    private void OnCancelButtonClick(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Executes when Add button is clicked.
    /// </summary>
    private void OnAddButtonClick(object sender, EventArgs e)
    {
      // Copies the current editor values into a new row; duplicate parameter names are allowed,
      // since rows are kept in a list.
      ListViewItem searchParameterListViewItem = new ListViewItem((string)m_ParameterComboBox.SelectedItem);
      searchParameterListViewItem.SubItems.Add((string)m_FilterComboBox.SelectedItem);
      searchParameterListViewItem.SubItems.Add(m_FilterTextBox.Text);
      m_SearchPlantListView.Items.Add(searchParameterListViewItem);
    }

    /// <summary>
    /// Executes when Delete button is clicked.
    /// </summary>
    private void OnDeleteButtonClick(object sender, EventArgs e)
    {
      // Walks the selected indices from last to first, so each removal only shifts rows after it
      // and the lower indices still to be removed stay valid.
      for (int searchIndexCount = m_SearchPlantListView.SelectedIndices.Count - 1; searchIndexCount >= 0;
                searchIndexCount--)
      {
        m_SearchPlantListView.Items.RemoveAt(m_SearchPlantListView.SelectedIndices[searchIndexCount]);
      }
    }

    /// <summary>
    /// Executes when Modify button is clicked.
    /// </summary>
    private void OnModifyButtonClick(object sender, EventArgs e)
    {
      // Only the first selected row is changed; with nothing selected a warning is shown and the
      // list is untouched.
      if (m_SearchPlantListView.SelectedItems.Count > 0)
      {
        ListViewItem searchParameterListViewItem = m_SearchPlantListView.SelectedItems[0];
        searchParameterListViewItem.Text = (string)m_ParameterComboBox.SelectedItem;
        searchParameterListViewItem.SubItems[1].Text = (string)m_FilterComboBox.SelectedItem;
        searchParameterListViewItem.SubItems[2].Text = m_FilterTextBox.Text;
      }
      else
      {
        RevitMessageBox.Show(EPShared.LocalRM.GetString("ParameterNotSelectedMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// Executes when SelectedItems in list are changed.
    /// </summary>
    private void SearchPlantListViewIndexChanged(object sender, EventArgs e)
    {
      if (m_SearchPlantListView.SelectedItems.Count > 0)
      {
        ListViewItem searchParameterListViewItem = m_SearchPlantListView.SelectedItems[0];
        // FindString matches the first entry that begins with the given text, ignoring case; on no
        // match (-1) the combo keeps its current selection.
        int nIndex = m_ParameterComboBox.FindString(searchParameterListViewItem.Text);

        if (nIndex >= 0)
          m_ParameterComboBox.SelectedIndex = nIndex;

        nIndex = m_FilterComboBox.FindString(searchParameterListViewItem.SubItems[1].Text);

        if (nIndex >= 0)
          m_FilterComboBox.SelectedIndex = nIndex;

        // The filter text is copied as shown in the list, already in display format for length
        // parameters.
        m_FilterTextBox.Text = searchParameterListViewItem.SubItems[2].Text;
      }
    }

    /// <summary>
    /// Executes when PlantSearch form is closed
    /// </summary>
    private void OnPlantSearchFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
    {
      SetDialogPosition();
    }

    /// <summary>
    /// Execute when value is entered in filter text box
    /// </summary>
    private void OnFilterTextBoxKeyDown(object sender, KeyEventArgs e)
    {
      // Return reformats the value in place; Handled stops further processing of the key by the
      // text box.
      if (e.KeyCode == Keys.Return)
      {
        e.Handled = true;
        FormatFilterValue();
      }
    }

    /// <summary>
    /// Execute when Focus moves out of filter textbox
    /// </summary>
    private void OnFilterTextBoxLeave(object sender, EventArgs e)
    {
      // Leaving the box also reformats, so a length filter is normalized before Add or Modify
      // reads it.
      FormatFilterValue();
    }

    #endregion

    #region Helper Methods
    /// <summary>
    /// Format the filter value based on the current settings for displaying Length.
    /// </summary>
    private void FormatFilterValue()
    {
      // The decision uses the parameter currently chosen in the combo, not the row selected in the
      // list.
      string strPlantParameter = (string)m_ParameterComboBox.SelectedItem;

      if ((string.Compare(strPlantParameter, EPShared.LocalRM.GetString("HeightPlantFamilyParameter"), true) == 0) ||
      (string.Compare(strPlantParameter, EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter"), true) == 0) ||
      (string.Compare(strPlantParameter, EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), true) == 0) ||
      (string.Compare(strPlantParameter, EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), true) == 0) ||
      (string.Compare(strPlantParameter, EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter"), true) == 0))
      {
        string strLengthValue = string.Empty;

        // Convert String To Decimal
        double dblLengthValue = 0.0;

        // On success the typed value is re-rendered in the document's length format with its
        // accuracy; other parameters' text is left as typed.
        if (RevitGeometry.Units_ConvertStringToDouble(m_FilterTextBox.Text, m_Units, UnitType.UT_Length, ref dblLengthValue))
        {
          // Convert Decimal Value to String based on current format option.
          RevitGeometry.Units_ConvertDoubleToString(dblLengthValue, m_FormatOptions.DisplayUnits,
            m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strLengthValue, true);

          m_FilterTextBox.Text = strLengthValue;
        }
        else
        {
          // When the text does not parse as a length, focus goes back to the box so the user can
          // correct it.
          m_FilterTextBox.Focus();
        }
      }
    }
    #endregion

    #region Properties

    /// <summary>
    /// Returns Search Plant Parameter results
    /// </summary>
    public List<KeyValuePair<string, SearchPlantParameter>> SearchParameterResults
    {
      // Each access rebuilds the list from the current rows and shows a progress bar, so callers
      // should read it once.
      get
      {
        // Initialize Progress bar
        ProgressBarForm barForm = new ProgressBarForm();
        barForm.MinValue = 0;
        // The bar range equals the row count and advances by one per row at the end of each
        // iteration.
        barForm.MaxValue = m_SearchPlantListView.Items.Count;
        barForm.Message = EPShared.LocalRM.GetString("ProgressbarSearchingMessage");
        barForm.ShowForm();
        barForm.Refresh();

        List<KeyValuePair<string, SearchPlantParameter>> listSearchParameters = new List<KeyValuePair<string, SearchPlantParameter>>();
        SearchPlantParameter searchPlantParameter = null;

        for (int searchIndexCount = 0; searchIndexCount < m_SearchPlantListView.Items.Count; searchIndexCount++)
        {
          // Condition is negated: rows that are not one of the five length parameters take the
          // first branch and pass their filter text through unchanged.
          if ((string.Compare(m_SearchPlantListView.Items[searchIndexCount].Text,
            EPShared.LocalRM.GetString("HeightPlantFamilyParameter"), true) != 0) &&
            (string.Compare(m_SearchPlantListView.Items[searchIndexCount].Text,
            EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter"), true) != 0) &&
            (string.Compare(m_SearchPlantListView.Items[searchIndexCount].Text,
            EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), true) != 0) &&
            (string.Compare(m_SearchPlantListView.Items[searchIndexCount].Text,
            EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), true) != 0) &&
            (string.Compare(m_SearchPlantListView.Items[searchIndexCount].Text,
            EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter"), true) != 0))
          {
            // The displayed comparison text is mapped to its comparison type by
            // ManagePlants.FindPlantComparisonType.
            searchPlantParameter = new SearchPlantParameter(ManagePlants.FindPlantComparisonType(m_SearchPlantListView.Items[searchIndexCount].SubItems[1].Text),
              m_SearchPlantListView.Items[searchIndexCount].SubItems[2].Text);
          }
          else
          {
            double dblLengthValue = 0.0;
            // Length filters go from display format to a double and then to the same string form
            // SaveSettings stores, so the search gets a unit-independent value.
            RevitGeometry.Units_ConvertStringToDouble(m_SearchPlantListView.Items[searchIndexCount].SubItems[2].Text,
              m_Units, UnitType.UT_Length, ref dblLengthValue, false);

            searchPlantParameter = new SearchPlantParameter(ManagePlants.FindPlantComparisonType(m_SearchPlantListView.Items[searchIndexCount].SubItems[1].Text),
              ValueConversion.ToString(dblLengthValue));
          }
          // The pair key is the parameter name; the list keeps row order and any duplicates.
          listSearchParameters.Add(new KeyValuePair<string, SearchPlantParameter>(m_SearchPlantListView.Items[searchIndexCount].Text,
                                                                                  searchPlantParameter));

          barForm.UpdateProgressBar(1);
        }

        barForm.SetMaxValue();
        // The bar is filled and left on screen for 300 ms before closing, so it is visible even
        // when there are few rows.
        System.Threading.Thread.Sleep(300);
        barForm.Close();

        return listSearchParameters;
      }
    }
    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Managed components are disposed only on an explicit Dispose, not during finalization.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.m_CancelButton = new System.Windows.Forms.Button();
      this.m_FindButton = new System.Windows.Forms.Button();
      this.m_ParameterComboBox = new System.Windows.Forms.ComboBox();
      this.m_FilterComboBox = new System.Windows.Forms.ComboBox();
      this.m_ParameterLabel = new System.Windows.Forms.Label();
      this.m_SearchPlantListView = new System.Windows.Forms.ListView();
      this.m_ModifyButton = new System.Windows.Forms.Button();
      this.m_AddButton = new System.Windows.Forms.Button();
      this.m_FilterTextBox = new System.Windows.Forms.TextBox();
      this.m_FilterLabel = new System.Windows.Forms.Label();
      this.m_DeleteButton = new System.Windows.Forms.Button();
      this.SuspendLayout();
      //
      // m_CancelButton
      //
      this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.m_CancelButton.Location = new System.Drawing.Point(459, 231);
      this.m_CancelButton.Name = "m_CancelButton";
      this.m_CancelButton.Size = new System.Drawing.Size(77, 23);
      this.m_CancelButton.TabIndex = 10;
      this.m_CancelButton.Text = "&Cancel";
      this.m_CancelButton.UseVisualStyleBackColor = true;
      this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
      //
      // m_FindButton
      //
      this.m_FindButton.Location = new System.Drawing.Point(376, 231);
      this.m_FindButton.Name = "m_FindButton";
      this.m_FindButton.Size = new System.Drawing.Size(79, 23);
      this.m_FindButton.TabIndex = 9;
      this.m_FindButton.Text = "&Find";
      this.m_FindButton.UseVisualStyleBackColor = true;
      this.m_FindButton.Click += new System.EventHandler(this.OnFindButtonClick);
      //
      // m_ParameterComboBox
      //
      this.m_ParameterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_ParameterComboBox.FormattingEnabled = true;
      this.m_ParameterComboBox.Location = new System.Drawing.Point(95, 12);
      this.m_ParameterComboBox.Name = "m_ParameterComboBox";
      this.m_ParameterComboBox.Size = new System.Drawing.Size(242, 21);
      this.m_ParameterComboBox.Sorted = true;
      this.m_ParameterComboBox.TabIndex = 1;
      //
      // m_FilterComboBox
      //
      this.m_FilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_FilterComboBox.FormattingEnabled = true;
      this.m_FilterComboBox.Location = new System.Drawing.Point(346, 12);
      this.m_FilterComboBox.Name = "m_FilterComboBox";
      this.m_FilterComboBox.Size = new System.Drawing.Size(190, 21);
      this.m_FilterComboBox.TabIndex = 2;
      //
      // m_ParameterLabel
      //
      this.m_ParameterLabel.AutoSize = true;
      this.m_ParameterLabel.Location = new System.Drawing.Point(9, 15);
      this.m_ParameterLabel.Name = "m_ParameterLabel";
      this.m_ParameterLabel.Size = new System.Drawing.Size(58, 13);
      this.m_ParameterLabel.TabIndex = 0;
      this.m_ParameterLabel.Text = "&Parameter:";
      //
      // m_SearchPlantListView
      //
      this.m_SearchPlantListView.FullRowSelect = true;
      this.m_SearchPlantListView.HideSelection = false;
      this.m_SearchPlantListView.Location = new System.Drawing.Point(12, 73);
      this.m_SearchPlantListView.Name = "m_SearchPlantListView";
      this.m_SearchPlantListView.Size = new System.Drawing.Size(443, 152);
      this.m_SearchPlantListView.TabIndex = 5;
      this.m_SearchPlantListView.UseCompatibleStateImageBehavior = false;
      this.m_SearchPlantListView.SelectedIndexChanged += new System.EventHandler(this.SearchPlantListViewIndexChanged);
      //
      // m_ModifyButton
      //
      this.m_ModifyButton.Location = new System.Drawing.Point(461, 102);
      this.m_ModifyButton.Name = "m_ModifyButton";
      this.m_ModifyButton.Size = new System.Drawing.Size(75, 23);
      this.m_ModifyButton.TabIndex = 7;
      this.m_ModifyButton.Text = "&Modify";
      this.m_ModifyButton.UseVisualStyleBackColor = true;
      this.m_ModifyButton.Click += new System.EventHandler(this.OnModifyButtonClick);
      //
      // m_AddButton
      //
      this.m_AddButton.Location = new System.Drawing.Point(461, 73);
      this.m_AddButton.Name = "m_AddButton";
      this.m_AddButton.Size = new System.Drawing.Size(75, 23);
      this.m_AddButton.TabIndex = 6;
      this.m_AddButton.Text = "&Add";
      this.m_AddButton.UseVisualStyleBackColor = true;
      this.m_AddButton.Click += new System.EventHandler(this.OnAddButtonClick);
      //
      // m_FilterTextBox
      //
      this.m_FilterTextBox.Location = new System.Drawing.Point(95, 40);
      this.m_FilterTextBox.Name = "m_FilterTextBox";
      this.m_FilterTextBox.Size = new System.Drawing.Size(242, 20);
      this.m_FilterTextBox.TabIndex = 4;
      this.m_FilterTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFilterTextBoxKeyDown);
      this.m_FilterTextBox.Leave += new System.EventHandler(this.OnFilterTextBoxLeave);
      //
      // m_FilterLabel
      //
      this.m_FilterLabel.AutoSize = true;
      this.m_FilterLabel.Location = new System.Drawing.Point(12, 43);
      this.m_FilterLabel.Name = "m_FilterLabel";
      this.m_FilterLabel.Size = new System.Drawing.Size(32, 13);
      this.m_FilterLabel.TabIndex = 3;
      this.m_FilterLabel.Text = "Fil&ter:";
      //
      // m_DeleteButton
      //
      this.m_DeleteButton.Location = new System.Drawing.Point(461, 131);
      this.m_DeleteButton.Name = "m_DeleteButton";
      this.m_DeleteButton.Size = new System.Drawing.Size(75, 23);
      this.m_DeleteButton.TabIndex = 8;
      this.m_DeleteButton.Text = "&Delete";
      this.m_DeleteButton.UseVisualStyleBackColor = true;
      this.m_DeleteButton.Click += new System.EventHandler(this.OnDeleteButtonClick);
      //
      // PlantSearchForm
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(547, 266);
      this.Controls.Add(this.m_DeleteButton);
      this.Controls.Add(this.m_FilterLabel);
      this.Controls.Add(this.m_FilterTextBox);
      this.Controls.Add(this.m_AddButton);
      this.Controls.Add(this.m_ModifyButton);
      this.Controls.Add(this.m_SearchPlantListView);
      this.Controls.Add(this.m_ParameterLabel);
      this.Controls.Add(this.m_FilterComboBox);
      this.Controls.Add(this.m_ParameterComboBox);
      this.Controls.Add(this.m_CancelButton);
      this.Controls.Add(this.m_FindButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "PlantSearchForm";
      this.Text = "Plant Search";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlantSearchFormClosing);
      this.ResumeLayout(false);
      this.PerformLayout();
      this.AcceptButton = this.m_FindButton;
      this.CancelButton = this.m_CancelButton;
    }
    #endregion
  }
}
