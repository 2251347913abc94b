/*
 * Shows a dialog that gathers options for changing plant instances in a Revit document: the
 * existing plant type to match, an optional new family type, an optional width and height, and how
 * instances are selected. The constructor localizes the captions and reads the document's length
 * formatting. InitializeControls then restores the last-used choices from the settings store.
 * Family and type choices are keyed by the document's path; the other options are shared across
 * documents. Picking a family in either family combo rebinds its paired name combo through a
 * SelectedIndexChanged handler. Apply saves the settings and closes with OK, Pick Plant closes
 * with Retry, and the caller reads the results through the public properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using static DraviLix.EPShared;

namespace DraviLix
{
    /// <summary>
    /// Modal form built on BaseDialog. Its results are only meaningful after it closes, because
    /// Type and ExistingType are filled in by SaveSettings during Apply.
    /// </summary>
    public class ModifyPlantForm : BaseDialog
    {
        #region Instance variables

        #region form unit variables

        /// <summary>
        /// Document units, used both to parse the width and height text and to format values back
        /// into that text.
        /// </summary>
        private Units m_Units;

        /// <summary>
        /// The unit type passed when parsing the width and height boxes, so both are read as
        /// lengths.
        /// </summary>
        private const UnitType m_LengthUnitType = UnitType.UT_Length;
        private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        private const UnitType m_AngularUnitType = UnitType.UT_Angle;

        #endregion

        #region form data variables

        /// <summary>
        /// Caller-supplied buffer that provides the Document, the TransactionContainer and the
        /// family lists bound to the combos. It is rebuilt in place after a family file is loaded.
        /// </summary>
        private ModifyPlant m_dataBuffer;

        /// <summary>
        /// Set by SaveSettings from the plant name combo. While it is null, Apply leaves the dialog
        /// open.
        /// </summary>
        private FamilySymbol m_CurType;
        /// <summary>
        /// Set by SaveSettings from the existing plant name combo. It may stay null if nothing is
        /// selected there.
        /// </summary>
        private FamilySymbol m_ExistingType;

        /// <summary>
        /// Length format options, which supply the display units and accuracy for every value
        /// written into the width and height boxes.
        /// </summary>
        private FormatOptions m_FormatOptions;

        /// <summary>
        /// Unit symbol appended when lengths are formatted. It falls back to UST_NONE when it
        /// cannot be read.
        /// </summary>
        private UnitSymbolType m_UnitSymbolType;
        private DisplayUnit m_DisplayUnitSystem;
        private DecimalSymbol m_DecimalSymbolType;

        #endregion

        #region wizard controls

        private IContainer components;
        private GroupBox m_ExistingGroupBox;
        private Button m_PickPlantButton;
        private ComboBox m_ExistingPlantNameComboBox;
        private Label m_ExistingPlantNameLabel;
        private ComboBox m_ExistingPlantFamilyComboBox;
        private Label m_ExistingPlantFamilyLabel;
        private GroupBox m_ModifyPlantGroupBox;
        private Button m_SearchButton;
        private ComboBox m_PlantNameComboBox;
        private Label m_PlantNameLabel;
        private ComboBox m_PlantFamilyComboBox;
        private Label m_PlantFamilyLabel;
        private TextBox m_PlantHeightTextBox;
        private Label m_PlantHeightLabel;
        private TextBox m_PlantWidthTextBox;
        private Label m_PlantWidthLabel;
        private RadioButton m_AllInstancesRadioButton;
        private GroupBox m_SelectionMethodsGroupBox;
        private RadioButton m_WindowSelectRadioButton;
        private RadioButton m_SelectionSetRadioButton;
        private CheckBox m_ModifyPlantHeightCheckBox;
        private CheckBox m_ModifyPlantWidthCheckBox;
        private CheckBox m_ModifyPlantTypeCheckBox;
        private Button m_ApplyButton;
        private Button m_CancelButton;
        private Button m_LoadFamilyButton;

        #endregion

        #endregion

        /// <summary>
        /// InitializeComponent must run first, because every caption and binding below targets the
        /// controls it creates. The data buffer must be stored before the unit fields are read, and
        /// those fields must exist before InitializeControls formats the saved lengths.
        /// </summary>
        public ModifyPlantForm(ModifyPlant _dataBuffer)
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // set dialog title
            this.Text = LocalRM.GetString("ModifyPlantsDialog");

            // Localized strings replace the designer captions, so the text set in
            // InitializeComponent serves only as a fallback.
            m_ExistingGroupBox.Text = LocalRM.GetString("ExistingPlantsInProjDialog");
            m_ExistingPlantFamilyLabel.Text = LocalRM.GetString("AMP_PlantFamilyDialog");
            m_ExistingPlantNameLabel.Text = LocalRM.GetString("P_AMP_lantNameDialog");
            m_PickPlantButton.Text = LocalRM.GetString("Pic_AMP_kPlantDialog");

            m_ModifyPlantGroupBox.Text = LocalRM.GetString("ModifyPlantsInProjDialog");
            m_ModifyPlantTypeCheckBox.Text = LocalRM.GetString("AMP_ModifyPlantTypeDialog");
            m_PlantFamilyLabel.Text = LocalRM.GetString("Plant_AMP_FamilyDialog");
            m_PlantNameLabel.Text = LocalRM.GetString("Plant_AMP_NameDialog");
            m_SearchButton.Text = LocalRM.GetString("Sea_AMP_rchDialog");

            m_ModifyPlantWidthCheckBox.Text = LocalRM.GetString("M_AMP_odifyPlantWidthDialog");
            m_PlantWidthLabel.Text = LocalRM.GetString("Plant_AMP_WidthDialog");
            m_ModifyPlantHeightCheckBox.Text = LocalRM.GetString("Mo_AMP_difyPlantWidthDialog");
            m_PlantHeightLabel.Text = LocalRM.GetString("Plant_AMP_HeightDialog");

            m_SelectionMethodsGroupBox.Text = LocalRM.GetString("SelectionMethodsDialog");
            m_SelectionSetRadioButton.Text = LocalRM.GetString("AMP_SelectionSetDialog");
            m_WindowSelectRadioButton.Text = LocalRM.GetString("AMP_WindowSelectDialog");
            m_AllInstancesRadioButton.Text = LocalRM.GetString("All_AMP_InstancesDialog");

            m_ApplyButton.Text = LocalRM.GetString("AMP_ApplyDialog");
            m_CancelButton.Text = LocalRM.GetString("AMP_CancelDialog");

            // The load-family button shows only "...", so the tooltip is its sole description.
            EPToolTip.SetToolTip(m_LoadFamilyButton, LocalRM.GetString("LoadFamilyToolTip"));

            m_dataBuffer = _dataBuffer;

            // Only the length format options are fetched; both width and height use them.
            m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(m_LengthUnitType);

            m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;

            m_Units = m_dataBuffer.Document.GetUnits();

            // Reading UnitSymbol can throw Revit's InvalidOperationException. The catch
            // substitutes UST_NONE so construction continues and values are formatted without a
            // symbol.
            try
            {
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }

            m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;
            
            // Set the value of our controls based upon
            // the values stored in our settings subsystem

            InitializeControls();
            // Runs after the controls are filled. It receives the same transaction container that
            // OnLoadFamilyButtonClick later uses.
            ManagePlants.VerifySharedParameters(m_dataBuffer.Document, m_dataBuffer.TransactionContainer);
        }

        /// <summary>
        /// Each lookup overwrites a default only when the setting is found. A missing key keeps the
        /// hard-coded state set just before it, such as Selection Set or an unchecked box.
        /// </summary>
        private void InitializeControls()
        {
            int iValue = 0;
            double fValue = 0.0;
            string szText = string.Empty;

            // Form Position

            GetDialogPosition();

            // selection methods

            m_SelectionSetRadioButton.Checked = true;

            // The stored int is compared against the enum values. Any value other than
            // SelectionSetOption or WindowSelectOption, including an unknown one, checks All
            // Instances.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("ModifyPlantsSelectMethodOption", ref iValue))
            {
                if (iValue == (int)PlantingSelectOption.SelectionSetOption) m_SelectionSetRadioButton.Checked = true;
                else if (iValue == (int)PlantingSelectOption.WindowSelectOption) m_WindowSelectRadioButton.Checked = true;
                else
                    m_AllInstancesRadioButton.Checked = true; // default
            }

            // modify plant type

            m_ModifyPlantTypeCheckBox.Checked = false;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("ModifyPlantsModifyPlantType", ref iValue))
            {
                // Convert.ToBoolean maps 0 to false and any nonzero int to true. Setting Checked
                // raises CheckStateChanged, so the type controls become enabled to match.
                m_ModifyPlantTypeCheckBox.Checked = Convert.ToBoolean(iValue);
            }

            // modify plant width

            m_ModifyPlantWidthCheckBox.Checked = false;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("ModifyPlantsModifyPlantWidth", ref iValue))
            {
                m_ModifyPlantWidthCheckBox.Checked = Convert.ToBoolean(iValue);
            }

            // plant width

            if (!ApplicationUtility.Settings.eplSetE_GetSetting("ModifyPlantsPlantWidth", ref fValue)) fValue = 0.0;

            // A missing width setting leaves fValue at 0.0, and that zero is still formatted into
            // the box with the document's length units and accuracy.
            RevitGeometry.Units_ConvertDoubleToString(fValue, m_FormatOptions.DisplayUnits,
                m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref szText, true);

            m_PlantWidthTextBox.Text = szText;

            // modify plant height

            m_ModifyPlantHeightCheckBox.Checked = false;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("ModifyPlantsModifyPlantHeight", ref iValue))
            {
                m_ModifyPlantHeightCheckBox.Checked = Convert.ToBoolean(iValue) ;
            }

            // plant height

            if (!ApplicationUtility.Settings.eplSetE_GetSetting("ModifyPlantsPlantHeight", ref fValue)) fValue = 0.0;

            // szText is reused here; the width text has already been copied into its box, so
            // overwriting it is harmless.
            RevitGeometry.Units_ConvertDoubleToString(fValue, m_FormatOptions.DisplayUnits,
                m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref szText, true);

            m_PlantHeightTextBox.Text = szText;

            // plant family

            m_PlantFamilyComboBox.DataSource = m_dataBuffer.PlantFamilyList;
            // Binding the family list selects its first entry and raises SelectedIndexChanged.
            // OnPlantFamilyComboBoxSelectedIndexChanged then fills the plant name combo before the
            // saved names are searched.
            m_PlantFamilyComboBox.DisplayMember = "FamilyName";

            // set the plant family

            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsFamilyName", ref szText))
            {
                FamilyContainer container = null;

                // Linear, case-insensitive search for the saved family name; the first match wins.
                // With no match, the first family bound above stays selected.
                for (int it = 0; it < m_PlantFamilyComboBox.Items.Count; ++it)
                {
                    container = m_PlantFamilyComboBox.Items[it] as FamilyContainer;

                    if (container != null)
                    {
                        if (String.Compare(container.FamilyName, szText, true) == 0)
                        {
                            // Changing SelectedIndex rebinds the plant name combo to this family's
                            // types. That is why the plant name search comes after this loop.
                            m_PlantFamilyComboBox.SelectedIndex = it;
                            break;
                        }
                    }
                }
            }

            // set the plant name

            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsPlantName", ref szText))
            {
                FamilySymbol symbol = null;

                // This loop only sees the types of whichever family is now selected. A saved name
                // from a different family finds no match, and the first type stays selected.
                for (int it = 0; it < m_PlantNameComboBox.Items.Count; ++it)
                {
                    symbol = m_PlantNameComboBox.Items[it] as FamilySymbol;

                    if (symbol != null)
                    {
                        if (String.Compare(symbol.Name, szText, true) == 0)
                        {
                            m_PlantNameComboBox.SelectedIndex = it;
                            break;
                        }
                    }
                }
            }

            // existing plant family

            m_ExistingPlantFamilyComboBox.DataSource = m_dataBuffer.ExistingPlantFamilyList;
            // Binding raises OnExistingPlantFamilyComboBoxSelectedIndexChanged, which fills the
            // existing name combo from the first family.
            m_ExistingPlantFamilyComboBox.DisplayMember = "FamilyName";

            // set the existing plant family

            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsExistingFamilyName", ref szText))
            {
                // Restores the family before the name, because selecting a family rebinds the name
                // list.
                SetExistingPlantFamilyComboBox(szText);
            }

            // set the existing plant name

            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsExistingPlantName", ref szText))
            {
                SetExistingPlantNameComboBox(szText);
            }
        }

        /// <summary>
        /// Rebinds the name combo to the selected family's FamilySymbolList. When nothing is
        /// selected, the previous name list is left as it was.
        /// </summary>
        private void OnPlantFamilyComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            FamilyContainer container = m_PlantFamilyComboBox.SelectedItem as FamilyContainer;

            if (container != null)
            {
                m_PlantNameComboBox.DataSource = container.FamilySymbolList;
                m_PlantNameComboBox.DisplayMember = "Name";
            }
        }

        /// <summary>
        /// Same pairing as the plant family handler, applied to the existing-plant combos.
        /// </summary>
        private void OnExistingPlantFamilyComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            FamilyContainer container = m_ExistingPlantFamilyComboBox.SelectedItem as FamilyContainer;

            if (container != null)
            {
                m_ExistingPlantNameComboBox.DataSource = container.FamilySymbolList;
                m_ExistingPlantNameComboBox.DisplayMember = "Name";
            }
        }

        /// <summary>
        /// Passes the selected family's full type list to ManagePlants.FindFamilySymbols. Only when
        /// that call returns true is the name combo narrowed to the results. The family combo is
        /// not touched, and picking a family again restores its full list.
        /// </summary>
        private void OnSearchButtonClick(object sender, System.EventArgs e)
        {
            FamilyContainer container = m_PlantFamilyComboBox.SelectedItem as FamilyContainer;

            if (container != null)
            {
                // A new list on each click, so earlier search results are never merged into the
                // new ones.
                List<FamilySymbol> results = new List<FamilySymbol>();

                if(ManagePlants.FindFamilySymbols(
                    LocalRM.GetString("ModifyPlantSearchTitle"),
                    m_dataBuffer.Document, m_dataBuffer.TransactionContainer, 
                    container.FamilySymbolList, ref results))
                {
                    m_PlantNameComboBox.DataSource = results;
                    m_PlantNameComboBox.DisplayMember = "Name";
                }
            }
        }

        /// <summary>
        /// Reads the selected replacement type first. If none is selected, it shows an error and
        /// returns before any setting is written. This holds even when Modify Plant Type is
        /// unchecked.
        /// </summary>
        private void SaveSettings()
        {
            // cast the types to the specific Revit type
            m_CurType = m_PlantNameComboBox.SelectedItem as FamilySymbol;

            if (m_CurType == null)
            {
                RevitMessageBox.Show(LocalRM.GetString("IncorrectFamilySymbolMessage"),
                    LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            // Maps the radio buttons back to the enum that InitializeControls decodes. If neither
            // of the first two buttons is checked, All Instances is stored.
            int iData = 0;

            // selection method
            
            if (m_SelectionSetRadioButton.Checked) iData = (int)PlantingSelectOption.SelectionSetOption;
            else if (m_WindowSelectRadioButton.Checked) iData = (int)PlantingSelectOption.WindowSelectOption;
            else iData = (int)PlantingSelectOption.AllInstancesOption;

            ApplicationUtility.Settings.eplSetE_SetSetting("ModifyPlantsSelectMethodOption", iData);

            // store the family name

            FamilyContainer container = m_PlantFamilyComboBox.SelectedItem as FamilyContainer;

            // Stored under the document path, so each project remembers its own family choice.
            if (container != null)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsFamilyName", container.FamilyName);

            // modify instance options

            ApplicationUtility.Settings.eplSetE_SetSetting("ModifyPlantsModifyPlantType", Convert.ToInt32(m_ModifyPlantTypeCheckBox.Checked));
            // Checkboxes are stored as 0 or 1, which InitializeControls reads back with
            // Convert.ToBoolean.
            ApplicationUtility.Settings.eplSetE_SetSetting("ModifyPlantsModifyPlantWidth", Convert.ToInt32(m_ModifyPlantWidthCheckBox.Checked));

            double fData = 0.0;

            // The width is stored only when the text parses. Otherwise the previously stored width
            // stays in the settings.
            if (RevitGeometry.Units_ConvertStringToDouble(m_PlantWidthTextBox.Text, m_Units, m_LengthUnitType, ref fData, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("ModifyPlantsPlantWidth", fData);
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("ModifyPlantsModifyPlantHeight", Convert.ToInt32(m_ModifyPlantHeightCheckBox.Checked));

            // fData may still hold the width here, but it is written only if the height text
            // parses, so the width is never stored as the height.
            if (RevitGeometry.Units_ConvertStringToDouble(m_PlantHeightTextBox.Text, m_Units, m_LengthUnitType, ref fData, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("ModifyPlantsPlantHeight", fData);
            }

            // store the plant name

            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsPlantName", m_CurType.Name);

            // store existing plant family name

            container = m_ExistingPlantFamilyComboBox.SelectedItem as FamilyContainer;

            if (container != null)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsExistingFamilyName", container.FamilyName);

            // store existing plant name

            m_ExistingType = m_ExistingPlantNameComboBox.SelectedItem as FamilySymbol;

            // A null existing type leaves the previously stored name unchanged.
            if (m_ExistingType != null)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "ModifyPlantsExistingPlantName", m_ExistingType.Name);
        }

        /// <summary>
        /// Wired to CheckStateChanged, so this runs both for user clicks and for programmatic
        /// Checked changes in InitializeControls. The designer starts these controls disabled,
        /// which matches the unchecked default.
        /// </summary>
        private void OnModifyPlantTypeCheckBoxChecked(object sender, System.EventArgs e)
        {
            m_PlantFamilyLabel.Enabled = m_ModifyPlantTypeCheckBox.Checked;
            m_PlantFamilyComboBox.Enabled = m_ModifyPlantTypeCheckBox.Checked;
            m_PlantNameLabel.Enabled = m_ModifyPlantTypeCheckBox.Checked;
            m_PlantNameComboBox.Enabled = m_ModifyPlantTypeCheckBox.Checked;
            m_SearchButton.Enabled = m_ModifyPlantTypeCheckBox.Checked;
        }

        /// <summary>
        /// Enables the width label and box only while Modify Plant Width is checked.
        /// </summary>
        private void OnModifyPlantWidthCheckBoxChecked(object sender, System.EventArgs e)
        {
            m_PlantWidthLabel.Enabled = m_ModifyPlantWidthCheckBox.Checked;
            m_PlantWidthTextBox.Enabled = m_ModifyPlantWidthCheckBox.Checked;
        }

        /// <summary>
        /// Enables the height label and box only while Modify Plant Height is checked.
        /// </summary>
        private void OnModifyPlantHeightCheckBoxChecked(object sender, System.EventArgs e)
        {
            m_PlantHeightLabel.Enabled = m_ModifyPlantHeightCheckBox.Checked;
            m_PlantHeightTextBox.Enabled = m_ModifyPlantHeightCheckBox.Checked;
        }

        /// <summary>
        /// Closes with Retry without calling SaveSettings, so nothing chosen in this session is
        /// stored, and Type and ExistingType stay null.
        /// </summary>
        private void OnPickPlantButtonClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }

        /// <summary>
        /// Parses the width text as a length and writes it back in the document's display format.
        /// On a parse failure, the text is left as typed and focus returns to the box.
        /// </summary>
        private void FormatPlantWidthValue()
        {
            string szText = string.Empty;
            double fData = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_PlantWidthTextBox.Text, m_Units, m_LengthUnitType, ref fData))
            {
                RevitGeometry.Units_ConvertDoubleToString(fData, m_FormatOptions.DisplayUnits,
                    m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref szText, true);

                m_PlantWidthTextBox.Text = szText;
            }
            else
            {
                m_PlantWidthTextBox.Focus();
            }
        }

        /// <summary>
        /// Normalizes the width text whenever focus moves away from the box.
        /// </summary>
        private void OnPlantWidthTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatPlantWidthValue();
        }

        /// <summary>
        /// Mirrors FormatPlantWidthValue for the height box.
        /// </summary>
        private void FormatPlantHeightValue()
        {
            string szText = string.Empty;
            double fData = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_PlantHeightTextBox.Text, m_Units, m_LengthUnitType, ref fData))
            {

                RevitGeometry.Units_ConvertDoubleToString(fData, m_FormatOptions.DisplayUnits,
                    m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref szText, true);

                m_PlantHeightTextBox.Text = szText;
            }
            else
            {
                m_PlantHeightTextBox.Focus();
            }
        }

        /// <summary>
        /// Normalizes the height text whenever focus moves away from the box.
        /// </summary>
        private void OnPlantHeightTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatPlantHeightValue();
        }

        /// <summary>
        /// Return reformats the width in place. Handled marks the key as consumed by this handler.
        /// </summary>
        private void OnPlantWidthTextBoxKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatPlantWidthValue();
            }
        }

        /// <summary>
        /// Return reformats the height in place, the same way as the width box.
        /// </summary>
        private void OnPlantHeightTextBoxKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatPlantHeightValue();
            }
        }

        /// <summary>
        /// SaveSettings sets m_CurType, so the null check must come after it.
        /// </summary>
        private void OnApplyButtonClick(object sender, System.EventArgs e)
        {
            SaveSettings();

            // A null type means SaveSettings already showed its error, so the dialog stays open
            // for another choice.
            if (m_CurType == null) return;

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Closes with Cancel without saving settings.
        /// </summary>
        private void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        // utility methods

        public void SetExistingPlantFamilyComboBox( string _strFamilyName)
        {
            FamilyContainer container;

            // Case-insensitive linear search that selects the first matching family and returns.
            // With no match, the current selection is kept. The selection change rebinds the
            // existing name combo, so call this before SetExistingPlantNameComboBox.
            for (int it = 0; it < m_ExistingPlantFamilyComboBox.Items.Count; ++it)
            {
                container = m_ExistingPlantFamilyComboBox.Items[it] as FamilyContainer;

                if (container != null)
                {
                    if (String.Compare(container.FamilyName, _strFamilyName, true) == 0)
                    {
                        m_ExistingPlantFamilyComboBox.SelectedIndex = it;
                        return;
                    }
                }
            }
        }

        public void SetExistingPlantNameComboBox(string _strPlantName)
        {
            FamilySymbol symbol;

            // Searches only the names of the currently selected existing family. With no match,
            // the selection is left unchanged.
            for (int it = 0; it < m_ExistingPlantNameComboBox.Items.Count; ++it)
            {
                symbol = m_ExistingPlantNameComboBox.Items[it] as FamilySymbol;

                if (symbol != null)
                {
                    if (String.Compare(symbol.Name, _strPlantName, true) == 0)
                    {
                        m_ExistingPlantNameComboBox.SelectedIndex = it;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs on every close, including Cancel and Retry, so the dialog position is saved
        /// whatever the result.
        /// </summary>
        private void OnModifyPlantFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        private void OnLoadFamilyButtonClick(object sender, System.EventArgs e)
        {
            // The family count taken before loading. Comparing against it later shows whether the
            // load added a family entry.
            int iStartFamilyElementsCount = m_PlantFamilyComboBox.Items.Count;

            using(OpenFileDialog dialog = new OpenFileDialog()) 
            {
                string szDirectory = string.Empty;
                FamilyContainer container = null;
                Family family = null;

                dialog.Title = LocalRM.GetString("PleaseSelectPlantingFamilyFileMessage");
                dialog.RestoreDirectory = true;
                dialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

                // The library path is used as the starting folder only when GetLibraryPath returns
                // 0.
                if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref szDirectory) == 0)
                {
                    dialog.InitialDirectory = szDirectory;
                }

                bool bWasFileLoaded = false;
                DialogResult status = DialogResult.OK;

                // Shows the file picker again after each failed load. It leaves the loop on
                // Cancel, or via break after an attempt that did not throw.
                while (status != DialogResult.Cancel)
                {
                    // in C# the show method as of .Net 2.0 now returns an enum
                    status = dialog.ShowDialog();

                    if (status != DialogResult.Cancel)
                    {
                        try
                        {
                            // The transaction name is the localized prefix followed by the chosen
                            // file name.
                            m_dataBuffer.TransactionContainer.Start(LocalRM.GetString("LoadPlantFamilyTransaction") + dialog.SafeFileName);

                            // The container is copied to a local so it can be passed by ref.
                            // Whatever LoadFamily leaves in it is written back to the buffer
                            // before Commit.
                            TransactionContainer transactionDummy = m_dataBuffer.TransactionContainer;
                            bWasFileLoaded = RevitUtility.LoadFamily(m_dataBuffer.Document, dialog.FileName, out family, true, ref transactionDummy);
                            m_dataBuffer.TransactionContainer = transactionDummy;

                            // Commits even when LoadFamily returned false. That case then takes
                            // the not-loaded path below.
                            m_dataBuffer.TransactionContainer.Commit();

                            break; // jump out of the while loop
                        }
                        catch (System.Runtime.InteropServices.SEHException)
                        {
                            // Rolls back the transaction started above. The error message follows,
                            // and the loop reopens the picker.
                            m_dataBuffer.TransactionContainer.Rollback();

                            // the attempt to load the family failed and the error must be
                            // reported to the user and we should enable them to select
                            // a different file name
                            bWasFileLoaded = false;

                            RevitMessageBox.Show(LocalRM.GetString("PlantingFamilyCantBeLoadedMessage"),
                                LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        }
                    }
                }

                // With nothing loaded, a warning appears only when the project started with no
                // plant families. Either way the lists are not rebuilt.
                if (bWasFileLoaded == false)
                {
                    // now check the initial start element count
                    // if it is equal to zero warn the user that
                    // plantings can not be placed into the current project
                    // unless a planting family is loaded
                    if (iStartFamilyElementsCount == 0)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("PlantingFamilyNotLoadedMessage"),
                            LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                    }

                    return;
                }

                // the family was loaded so we must update the data buffer collections
                // and the display 

                // update data buffer
                m_dataBuffer.PopulateFamilyAndSymbolLists();

                // update combobox
                m_PlantFamilyComboBox.DataSource = m_dataBuffer.PlantFamilyList;
                // DisplayMember is set again after rebinding to the refreshed PlantFamilyList.
                m_PlantFamilyComboBox.DisplayMember = "FamilyName";

                // now find the newly loaded family
                // by name with a linear search
                if (family != null)
                {
                    // Case-insensitive search for the loaded family's name. Selecting it rebinds
                    // the plant name combo to that family's types.
                    for (int it = 0; it < m_PlantFamilyComboBox.Items.Count; ++it)
                    {
                        container = m_PlantFamilyComboBox.Items[it] as FamilyContainer;

                        if (container != null)
                        {
                            if (String.Compare(container.FamilyName, family.Name, true) == 0)
                            {
                                m_PlantFamilyComboBox.SelectedIndex = it;
                                break;
                            }
                        }
                    }
                }

                // if the count is the same as the initial start count
                // warn the user the family did not have planting types in it

                if (m_PlantFamilyComboBox.Items.Count == iStartFamilyElementsCount)
                {
                    // Example: the combo held 3 families before loading and still holds 3 after
                    // the rebuild, so the loaded file added no entry to PlantFamilyList, and this
                    // warning is shown.
                    RevitMessageBox.Show(LocalRM.GetString("FamilyNotPlantingMessage"),
                        LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                }
            }
        }
        #region properties

        // selection method properties

        public bool SelectionSetChecked { get { return m_SelectionSetRadioButton.Checked; } }
        /// <summary>
        /// The selection properties read the live radio state, so they reflect the last choice even
        /// after the form closes.
        /// </summary>
        public bool WindowSelectChecked { get { return m_WindowSelectRadioButton.Checked; } }
        public bool AllInstancesChecked { get { return m_AllInstancesRadioButton.Checked; } }

        /// <summary>
        /// Holds null unless Apply got past the check in SaveSettings.
        /// </summary>
        public FamilySymbol Type { get { return m_CurType; } }
        public FamilySymbol ExistingType { get { return m_ExistingType; } }

        // modify plant instances properties

        public bool ModifyPlantTypeChecked { get { return m_ModifyPlantTypeCheckBox.Checked; } }
        public bool ModifyPlantWidthChecked { get { return m_ModifyPlantWidthCheckBox.Checked; } }
        public bool ModifyPlantHeightChecked { get { return m_ModifyPlantHeightCheckBox.Checked; } }
        /// <summary>
        /// Parses the height text each time it is read. Empty text returns 0.0 without calling the
        /// converter.
        /// </summary>
        public double PlantHeight
        {
            get
            {
                double fData = 0.0;

                if (m_PlantHeightTextBox.Text != string.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_PlantHeightTextBox.Text, m_Units, m_LengthUnitType, ref fData);
                }

                return fData;
            }
        }

        /// <summary>
        /// Same conversion as PlantHeight, applied to the width text.
        /// </summary>
        public double PlantWidth
        {
            get
            {
                double fData = 0.0;

                if (m_PlantWidthTextBox.Text != string.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_PlantWidthTextBox.Text, m_Units, m_LengthUnitType, ref fData);
                }

                return fData;
            }
        }

        #endregion

        #region dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container only for an explicit Dispose, then lets the base
            // class release the form itself.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region code generated by the Windows Forms Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ExistingGroupBox = new System.Windows.Forms.GroupBox();
            this.m_PickPlantButton = new System.Windows.Forms.Button();
            this.m_ExistingPlantNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_ExistingPlantNameLabel = new System.Windows.Forms.Label();
            this.m_ExistingPlantFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.m_ExistingPlantFamilyLabel = new System.Windows.Forms.Label();
            this.m_ModifyPlantGroupBox = new System.Windows.Forms.GroupBox();
            this.m_LoadFamilyButton = new System.Windows.Forms.Button();
            this.m_ModifyPlantTypeCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ModifyPlantHeightCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ModifyPlantWidthCheckBox = new System.Windows.Forms.CheckBox();
            this.m_PlantHeightTextBox = new System.Windows.Forms.TextBox();
            this.m_PlantHeightLabel = new System.Windows.Forms.Label();
            this.m_PlantWidthTextBox = new System.Windows.Forms.TextBox();
            this.m_PlantWidthLabel = new System.Windows.Forms.Label();
            this.m_SearchButton = new System.Windows.Forms.Button();
            this.m_PlantNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_PlantNameLabel = new System.Windows.Forms.Label();
            this.m_PlantFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.m_PlantFamilyLabel = new System.Windows.Forms.Label();
            this.m_AllInstancesRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SelectionMethodsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_WindowSelectRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SelectionSetRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ApplyButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_ExistingGroupBox.SuspendLayout();
            this.m_ModifyPlantGroupBox.SuspendLayout();
            this.m_SelectionMethodsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ExistingGroupBox
            // 
            this.m_ExistingGroupBox.Controls.Add(this.m_PickPlantButton);
            this.m_ExistingGroupBox.Controls.Add(this.m_ExistingPlantNameComboBox);
            this.m_ExistingGroupBox.Controls.Add(this.m_ExistingPlantNameLabel);
            this.m_ExistingGroupBox.Controls.Add(this.m_ExistingPlantFamilyComboBox);
            this.m_ExistingGroupBox.Controls.Add(this.m_ExistingPlantFamilyLabel);
            this.m_ExistingGroupBox.Location = new System.Drawing.Point(12, 12);
            this.m_ExistingGroupBox.Name = "m_ExistingGroupBox";
            this.m_ExistingGroupBox.Size = new System.Drawing.Size(453, 78);
            this.m_ExistingGroupBox.TabIndex = 0;
            this.m_ExistingGroupBox.TabStop = false;
            this.m_ExistingGroupBox.Text = "Existing Plant(s) in Project";
            // 
            // m_PickPlantButton
            // 
            this.m_PickPlantButton.Location = new System.Drawing.Point(372, 44);
            this.m_PickPlantButton.Name = "m_PickPlantButton";
            this.m_PickPlantButton.Size = new System.Drawing.Size(75, 23);
            this.m_PickPlantButton.TabIndex = 4;
            this.m_PickPlantButton.Text = "&Pick Plant";
            this.m_PickPlantButton.UseVisualStyleBackColor = true;
            this.m_PickPlantButton.Click += new System.EventHandler(this.OnPickPlantButtonClick);
            // 
            // m_ExistingPlantNameComboBox
            // 
            this.m_ExistingPlantNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ExistingPlantNameComboBox.FormattingEnabled = true;
            this.m_ExistingPlantNameComboBox.Location = new System.Drawing.Point(124, 46);
            this.m_ExistingPlantNameComboBox.Name = "m_ExistingPlantNameComboBox";
            this.m_ExistingPlantNameComboBox.Size = new System.Drawing.Size(242, 21);
            this.m_ExistingPlantNameComboBox.TabIndex = 3;
            // 
            // m_ExistingPlantNameLabel
            // 
            this.m_ExistingPlantNameLabel.AutoSize = true;
            this.m_ExistingPlantNameLabel.Location = new System.Drawing.Point(6, 50);
            this.m_ExistingPlantNameLabel.Name = "m_ExistingPlantNameLabel";
            this.m_ExistingPlantNameLabel.Size = new System.Drawing.Size(65, 13);
            this.m_ExistingPlantNameLabel.TabIndex = 2;
            this.m_ExistingPlantNameLabel.Text = "Plan&t Name:";
            // 
            // m_ExistingPlantFamilyComboBox
            // 
            this.m_ExistingPlantFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ExistingPlantFamilyComboBox.FormattingEnabled = true;
            this.m_ExistingPlantFamilyComboBox.Location = new System.Drawing.Point(124, 19);
            this.m_ExistingPlantFamilyComboBox.Name = "m_ExistingPlantFamilyComboBox";
            this.m_ExistingPlantFamilyComboBox.Size = new System.Drawing.Size(242, 21);
            this.m_ExistingPlantFamilyComboBox.TabIndex = 1;
            this.m_ExistingPlantFamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnExistingPlantFamilyComboBoxSelectedIndexChanged);
            // 
            // m_ExistingPlantFamilyLabel
            // 
            this.m_ExistingPlantFamilyLabel.AutoSize = true;
            this.m_ExistingPlantFamilyLabel.Location = new System.Drawing.Point(6, 22);
            this.m_ExistingPlantFamilyLabel.Name = "m_ExistingPlantFamilyLabel";
            this.m_ExistingPlantFamilyLabel.Size = new System.Drawing.Size(66, 13);
            this.m_ExistingPlantFamilyLabel.TabIndex = 0;
            this.m_ExistingPlantFamilyLabel.Text = "P&lant Family:";
            // 
            // m_ModifyPlantGroupBox
            // 
            this.m_ModifyPlantGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_LoadFamilyButton);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_ModifyPlantTypeCheckBox);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_ModifyPlantHeightCheckBox);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_ModifyPlantWidthCheckBox);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantHeightTextBox);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantHeightLabel);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantWidthTextBox);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantWidthLabel);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_SearchButton);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantNameComboBox);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantNameLabel);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantFamilyComboBox);
            this.m_ModifyPlantGroupBox.Controls.Add(this.m_PlantFamilyLabel);
            this.m_ModifyPlantGroupBox.Location = new System.Drawing.Point(12, 96);
            this.m_ModifyPlantGroupBox.Name = "m_ModifyPlantGroupBox";
            this.m_ModifyPlantGroupBox.Size = new System.Drawing.Size(453, 202);
            this.m_ModifyPlantGroupBox.TabIndex = 1;
            this.m_ModifyPlantGroupBox.TabStop = false;
            this.m_ModifyPlantGroupBox.Text = "Modify Plant(s) in Project";
            // 
            // m_LoadFamilyButton
            // 
            this.m_LoadFamilyButton.Location = new System.Drawing.Point(372, 44);
            this.m_LoadFamilyButton.Name = "m_LoadFamilyButton";
            this.m_LoadFamilyButton.Size = new System.Drawing.Size(24, 20);
            this.m_LoadFamilyButton.TabIndex = 3;
            this.m_LoadFamilyButton.TabStop = false;
            this.m_LoadFamilyButton.Text = "...";
            this.m_LoadFamilyButton.UseVisualStyleBackColor = true;
            this.m_LoadFamilyButton.Click += new System.EventHandler(this.OnLoadFamilyButtonClick);
            // 
            // m_ModifyPlantTypeCheckBox
            // 
            this.m_ModifyPlantTypeCheckBox.AutoSize = true;
            this.m_ModifyPlantTypeCheckBox.Location = new System.Drawing.Point(7, 20);
            this.m_ModifyPlantTypeCheckBox.Name = "m_ModifyPlantTypeCheckBox";
            this.m_ModifyPlantTypeCheckBox.Size = new System.Drawing.Size(111, 17);
            this.m_ModifyPlantTypeCheckBox.TabIndex = 0;
            this.m_ModifyPlantTypeCheckBox.Text = "&Modify Plant Type";
            this.m_ModifyPlantTypeCheckBox.UseVisualStyleBackColor = true;
            this.m_ModifyPlantTypeCheckBox.CheckStateChanged += new System.EventHandler(this.OnModifyPlantTypeCheckBoxChecked);
            // 
            // m_ModifyPlantHeightCheckBox
            // 
            this.m_ModifyPlantHeightCheckBox.AutoSize = true;
            this.m_ModifyPlantHeightCheckBox.Location = new System.Drawing.Point(6, 148);
            this.m_ModifyPlantHeightCheckBox.Name = "m_ModifyPlantHeightCheckBox";
            this.m_ModifyPlantHeightCheckBox.Size = new System.Drawing.Size(118, 17);
            this.m_ModifyPlantHeightCheckBox.TabIndex = 10;
            this.m_ModifyPlantHeightCheckBox.Text = "Mo&dify Plant Height";
            this.m_ModifyPlantHeightCheckBox.UseVisualStyleBackColor = true;
            this.m_ModifyPlantHeightCheckBox.CheckStateChanged += new System.EventHandler(this.OnModifyPlantHeightCheckBoxChecked);
            // 
            // m_ModifyPlantWidthCheckBox
            // 
            this.m_ModifyPlantWidthCheckBox.AutoSize = true;
            this.m_ModifyPlantWidthCheckBox.Location = new System.Drawing.Point(9, 97);
            this.m_ModifyPlantWidthCheckBox.Name = "m_ModifyPlantWidthCheckBox";
            this.m_ModifyPlantWidthCheckBox.Size = new System.Drawing.Size(115, 17);
            this.m_ModifyPlantWidthCheckBox.TabIndex = 7;
            this.m_ModifyPlantWidthCheckBox.Text = "M&odify Plant Width";
            this.m_ModifyPlantWidthCheckBox.UseVisualStyleBackColor = true;
            this.m_ModifyPlantWidthCheckBox.CheckStateChanged += new System.EventHandler(this.OnModifyPlantWidthCheckBoxChecked);
            // 
            // m_PlantHeightTextBox
            // 
            this.m_PlantHeightTextBox.Enabled = false;
            this.m_PlantHeightTextBox.Location = new System.Drawing.Point(124, 167);
            this.m_PlantHeightTextBox.Name = "m_PlantHeightTextBox";
            this.m_PlantHeightTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_PlantHeightTextBox.TabIndex = 12;
            this.m_PlantHeightTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPlantHeightTextBoxKeyDown);
            this.m_PlantHeightTextBox.Leave += new System.EventHandler(this.OnPlantHeightTextBoxLeave);
            // 
            // m_PlantHeightLabel
            // 
            this.m_PlantHeightLabel.AutoSize = true;
            this.m_PlantHeightLabel.Enabled = false;
            this.m_PlantHeightLabel.Location = new System.Drawing.Point(24, 170);
            this.m_PlantHeightLabel.Name = "m_PlantHeightLabel";
            this.m_PlantHeightLabel.Size = new System.Drawing.Size(68, 13);
            this.m_PlantHeightLabel.TabIndex = 11;
            this.m_PlantHeightLabel.Text = "Plant &Height:";
            // 
            // m_PlantWidthTextBox
            // 
            this.m_PlantWidthTextBox.Enabled = false;
            this.m_PlantWidthTextBox.Location = new System.Drawing.Point(124, 120);
            this.m_PlantWidthTextBox.Name = "m_PlantWidthTextBox";
            this.m_PlantWidthTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_PlantWidthTextBox.TabIndex = 9;
            this.m_PlantWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPlantWidthTextBoxKeyDown);
            this.m_PlantWidthTextBox.Leave += new System.EventHandler(this.OnPlantWidthTextBoxLeave);
            // 
            // m_PlantWidthLabel
            // 
            this.m_PlantWidthLabel.AutoSize = true;
            this.m_PlantWidthLabel.Enabled = false;
            this.m_PlantWidthLabel.Location = new System.Drawing.Point(24, 123);
            this.m_PlantWidthLabel.Name = "m_PlantWidthLabel";
            this.m_PlantWidthLabel.Size = new System.Drawing.Size(65, 13);
            this.m_PlantWidthLabel.TabIndex = 8;
            this.m_PlantWidthLabel.Text = "Plant &Width:";
            // 
            // m_SearchButton
            // 
            this.m_SearchButton.Enabled = false;
            this.m_SearchButton.Location = new System.Drawing.Point(372, 69);
            this.m_SearchButton.Name = "m_SearchButton";
            this.m_SearchButton.Size = new System.Drawing.Size(75, 23);
            this.m_SearchButton.TabIndex = 6;
            this.m_SearchButton.Text = "Sea&rch";
            this.m_SearchButton.UseVisualStyleBackColor = true;
            this.m_SearchButton.Click += new System.EventHandler(this.OnSearchButtonClick);
            // 
            // m_PlantNameComboBox
            // 
            this.m_PlantNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PlantNameComboBox.Enabled = false;
            this.m_PlantNameComboBox.FormattingEnabled = true;
            this.m_PlantNameComboBox.Location = new System.Drawing.Point(124, 70);
            this.m_PlantNameComboBox.Name = "m_PlantNameComboBox";
            this.m_PlantNameComboBox.Size = new System.Drawing.Size(242, 21);
            this.m_PlantNameComboBox.TabIndex = 5;
            // 
            // m_PlantNameLabel
            // 
            this.m_PlantNameLabel.AutoSize = true;
            this.m_PlantNameLabel.Enabled = false;
            this.m_PlantNameLabel.Location = new System.Drawing.Point(24, 74);
            this.m_PlantNameLabel.Name = "m_PlantNameLabel";
            this.m_PlantNameLabel.Size = new System.Drawing.Size(65, 13);
            this.m_PlantNameLabel.TabIndex = 4;
            this.m_PlantNameLabel.Text = "Plant &Name:";
            // 
            // m_PlantFamilyComboBox
            // 
            this.m_PlantFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PlantFamilyComboBox.Enabled = false;
            this.m_PlantFamilyComboBox.FormattingEnabled = true;
            this.m_PlantFamilyComboBox.Location = new System.Drawing.Point(124, 43);
            this.m_PlantFamilyComboBox.Name = "m_PlantFamilyComboBox";
            this.m_PlantFamilyComboBox.Size = new System.Drawing.Size(242, 21);
            this.m_PlantFamilyComboBox.TabIndex = 2;
            this.m_PlantFamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPlantFamilyComboBoxSelectedIndexChanged);
            // 
            // m_PlantFamilyLabel
            // 
            this.m_PlantFamilyLabel.AutoSize = true;
            this.m_PlantFamilyLabel.Enabled = false;
            this.m_PlantFamilyLabel.Location = new System.Drawing.Point(24, 46);
            this.m_PlantFamilyLabel.Name = "m_PlantFamilyLabel";
            this.m_PlantFamilyLabel.Size = new System.Drawing.Size(66, 13);
            this.m_PlantFamilyLabel.TabIndex = 1;
            this.m_PlantFamilyLabel.Text = "Plant &Family:";
            // 
            // m_AllInstancesRadioButton
            // 
            this.m_AllInstancesRadioButton.AutoSize = true;
            this.m_AllInstancesRadioButton.Location = new System.Drawing.Point(308, 19);
            this.m_AllInstancesRadioButton.Name = "m_AllInstancesRadioButton";
            this.m_AllInstancesRadioButton.Size = new System.Drawing.Size(85, 17);
            this.m_AllInstancesRadioButton.TabIndex = 2;
            this.m_AllInstancesRadioButton.TabStop = true;
            this.m_AllInstancesRadioButton.Text = "All &Instances";
            this.m_AllInstancesRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SelectionMethodsGroupBox
            // 
            this.m_SelectionMethodsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_AllInstancesRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_WindowSelectRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_SelectionSetRadioButton);
            this.m_SelectionMethodsGroupBox.Location = new System.Drawing.Point(12, 304);
            this.m_SelectionMethodsGroupBox.Name = "m_SelectionMethodsGroupBox";
            this.m_SelectionMethodsGroupBox.Size = new System.Drawing.Size(453, 43);
            this.m_SelectionMethodsGroupBox.TabIndex = 2;
            this.m_SelectionMethodsGroupBox.TabStop = false;
            this.m_SelectionMethodsGroupBox.Text = "Selection Methods";
            // 
            // m_WindowSelectRadioButton
            // 
            this.m_WindowSelectRadioButton.AutoSize = true;
            this.m_WindowSelectRadioButton.Location = new System.Drawing.Point(152, 19);
            this.m_WindowSelectRadioButton.Name = "m_WindowSelectRadioButton";
            this.m_WindowSelectRadioButton.Size = new System.Drawing.Size(97, 17);
            this.m_WindowSelectRadioButton.TabIndex = 1;
            this.m_WindowSelectRadioButton.TabStop = true;
            this.m_WindowSelectRadioButton.Text = "Window S&elect";
            this.m_WindowSelectRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SelectionSetRadioButton
            // 
            this.m_SelectionSetRadioButton.AutoSize = true;
            this.m_SelectionSetRadioButton.Location = new System.Drawing.Point(6, 19);
            this.m_SelectionSetRadioButton.Name = "m_SelectionSetRadioButton";
            this.m_SelectionSetRadioButton.Size = new System.Drawing.Size(88, 17);
            this.m_SelectionSetRadioButton.TabIndex = 0;
            this.m_SelectionSetRadioButton.TabStop = true;
            this.m_SelectionSetRadioButton.Text = "&Selection Set";
            this.m_SelectionSetRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_ApplyButton
            // 
            this.m_ApplyButton.Location = new System.Drawing.Point(309, 353);
            this.m_ApplyButton.Name = "m_ApplyButton";
            this.m_ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.m_ApplyButton.TabIndex = 3;
            this.m_ApplyButton.Text = "&Apply";
            this.m_ApplyButton.UseVisualStyleBackColor = true;
            this.m_ApplyButton.Click += new System.EventHandler(this.OnApplyButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(390, 353);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 4;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // ModifyPlantForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(477, 388);
            this.Controls.Add(this.m_ApplyButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_SelectionMethodsGroupBox);
            this.Controls.Add(this.m_ModifyPlantGroupBox);
            this.Controls.Add(this.m_ExistingGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ModifyPlantForm";
            this.Text = "Modify Plants";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnModifyPlantFormClosing);
            this.m_ExistingGroupBox.ResumeLayout(false);
            this.m_ExistingGroupBox.PerformLayout();
            this.m_ModifyPlantGroupBox.ResumeLayout(false);
            this.m_ModifyPlantGroupBox.PerformLayout();
            this.m_SelectionMethodsGroupBox.ResumeLayout(false);
            this.m_SelectionMethodsGroupBox.PerformLayout();
            this.ResumeLayout(false);

            AcceptButton = m_ApplyButton;
            CancelButton = m_CancelButton;
        }
        #endregion

        #endregion
    }
}
