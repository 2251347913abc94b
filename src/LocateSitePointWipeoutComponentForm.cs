/*
 * Collects the options for locating a point wipeout: reuse an existing host line or draw one, a
 * radius that applies only when drawing, and two check boxes for creating a copy and showing
 * affected points. The constructor reads the document's length format options and units from the
 * data buffer before InitializeControls runs, because that method formats the stored radius with
 * them. Earlier choices are loaded from application settings when the dialog opens and written
 * back only by the Insert button. Callers read the results through the public properties after the
 * dialog closes.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace DraviLix
{
    public partial class LocateSitePointWipeoutComponentForm : BaseDialog
    {
        #region Member Variables

        /// <summary>
        /// Cached document units, used by every string-to-double and double-to-string conversion of
        /// the radius.
        /// </summary>
        private Units m_Units = null;
        private const UnitType m_LengthUnitType = UnitType.UT_Length;
        private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        private const UnitType m_AngularUnitType = UnitType.UT_Angle;

        private SiteComponentCreation m_dataBuffer;

        /// <summary>
        /// Length format options whose DisplayUnits and Accuracy decide how the radius text is
        /// shown.
        /// </summary>
        private FormatOptions m_FormatOptions;
        private DisplayUnit m_DisplayUnitSystem;
        private UnitSymbolType m_UnitSymbolType;
        private DecimalSymbol m_DecimalSymbolType;

        #endregion Member Variables


        
        public LocateSitePointWipeoutComponentForm(SiteComponentCreation dataBuffer)
        {
            InitializeComponent();
            SetStrings();
            ContextualHelpID = "HID_SDpointWipeoutCreate";

            m_dataBuffer = dataBuffer;

            m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
            m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
            m_Units = m_dataBuffer.Document.GetUnits();
            // Reading UnitSymbol can throw Revit's InvalidOperationException, so the catch falls
            // back to no symbol and formatting can still go ahead.
            try
            {
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }
            m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;
            
            // Must come after the unit fields are assigned, since InitializeControls formats the
            // saved radius with them.
            InitializeControls();
        }

        private void SetStrings()
        {
            this.Text = EPShared.LocalRM.GetString("LocatePointWipeoutDialog");
            m_CreateCopyCheckBox.Text = EPShared.LocalRM.GetString("Create_AMP_ACopyDialog");
            m_UseExistingHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_UseExistingHostLineDialog");
            m_DrawHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_DrawHostLineDialog");
            m_RadiusLabel.Text = EPShared.LocalRM.GetString("AMP_RadiusDialog");
            m_ShowAffectedPointsCheckBox.Text = EPShared.LocalRM.GetString("S_AMP_howAffectedPointsDialog");
            m_InsertButton.Text = EPShared.LocalRM.GetString("AMP_InsertDialog");
            m_CloseButton.Text = EPShared.LocalRM.GetString("AMP_CloseDialog");
        }
        
        /// <summary>
        /// Both radio buttons share this handler, so it runs for the button being checked and for
        /// the one being cleared. The radius label and box are enabled only while drawing a host
        /// line is selected.
        /// </summary>
        private void OnHostLineSelectionOptionChecked(object sender, EventArgs e)
        {
            m_RadiusLabel.Enabled = m_DrawHostLineRadioButton.Checked;
            m_RadiusTextBox.Enabled = m_DrawHostLineRadioButton.Checked;
        }

        private void InitializeControls()
        {
            int theValue = 0;
            double theLengthValue = 0;
            String displayString = String.Empty;

            GetDialogPosition();

            // Sets a valid default before reading the stored option, so one button is checked even
            // when the setting is missing.
            m_UseExistingHostLineRadioButton.Checked = true;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocatePointWipeoutHostLineSelectionOption", ref theValue))
            {
                // Any stored value other than 0 selects drawing, matching SaveSettings, which
                // writes 0 or 1.
                if (theValue == 0)
                {
                    m_UseExistingHostLineRadioButton.Checked = true;
                }
                else
                {
                    m_DrawHostLineRadioButton.Checked = true;
                }
            }

            // With no stored radius the box shows zero, formatted in the document's current length
            // units.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocatePointWipeoutRadius", ref theLengthValue))
            {
                theLengthValue = 0;
            }
            RevitGeometry.Units_ConvertDoubleToString(
                theLengthValue, 
                m_FormatOptions.DisplayUnits, 
                m_FormatOptions.Accuracy, 
                m_UnitSymbolType, 
                m_Units, 
                ref displayString,
                true);

            m_RadiusTextBox.Text = displayString;

            m_CreateCopyCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocatePointWipeoutCreateVisibleCopy", ref theValue))
            {
                // A nonzero stored value checks the box; SaveSettings writes 0 or 1.
                m_CreateCopyCheckBox.Checked = Convert.ToBoolean(theValue);
            }

            m_ShowAffectedPointsCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocatePointWipeoutShowAffectedPoints", ref theValue))
            {
                m_ShowAffectedPointsCheckBox.Checked = Convert.ToBoolean(theValue);
            }

        }
        /// <summary>
        /// These settings don't apply unless the OK button is
        /// clicked
        /// </summary>
        private void SaveSettings()
        {
            int theValue = 0;
            double theDoubleValue = 0;
            // Encodes the host line choice as 0 for existing and 1 for drawing, the values
            // InitializeControls reads back.
            if (m_UseExistingHostLineRadioButton.Checked)
            {
                theValue = 0;
            }
            else
            {
                theValue = 1;
            }
            ApplicationUtility.Settings.eplSetE_SetSetting("LocatePointWipeoutHostLineSelectionOption", theValue);

            // The radius is stored only if the text parses. Otherwise the earlier saved radius
            // stays in the settings.
            if (RevitGeometry.Units_ConvertStringToDouble(
                            m_RadiusTextBox.Text,
                            m_Units, UnitType.UT_Length,
                            ref theDoubleValue,
                            false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocatePointWipeoutRadius", theDoubleValue);
            }
            // Booleans are stored as 0 or 1 integers so InitializeControls can restore them with
            // Convert.ToBoolean.
            ApplicationUtility.Settings.eplSetE_SetSetting("LocatePointWipeoutCreateVisibleCopy", Convert.ToInt32(m_CreateCopyCheckBox.Checked));
            ApplicationUtility.Settings.eplSetE_SetSetting("LocatePointWipeoutShowAffectedPoints", Convert.ToInt32(m_ShowAffectedPointsCheckBox.Checked));
        }

        private void OnOKButtonClick(object sender, EventArgs e)
        {
            // Saving before closing means only Insert keeps the choices; Cancel and the window
            // close box leave the stored settings as they were.
            SaveSettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            // Closes without saving settings. FormClosing still fires, so the dialog position is
            // saved.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Public Properties

        public bool ExistingHostLineChecked
        {
            get
            {
                return m_UseExistingHostLineRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns 0 whenever the existing host line option is checked, whatever the text box
        /// holds. An empty box also gives 0.
        /// </summary>
        public double Radius
        {
            get
            {
                if (m_UseExistingHostLineRadioButton.Checked)
                {
                    return 0;
                }

                double retVal = 0;
                if (m_RadiusTextBox.Text != String.Empty)
                {
                    //Internal database units are in feet so convert edit view
                    // unit to feet.
                    RevitGeometry.Units_ConvertStringToDouble(
                            m_RadiusTextBox.Text,
                            m_Units, UnitType.UT_Length,
                            ref retVal);
                }
                return retVal;
            }
        }

        public bool CreateCopyChecked
        {
            get
            {
                return m_CreateCopyCheckBox.Checked;
            }
        }

        public bool ShowAffectedPointsChecked
        {
            get
            {
                return m_ShowAffectedPointsCheckBox.Checked;
            }
        }
        #endregion Public Properties

        /// <summary>
        /// Parses the radius text and rejects negative values: it shows an error and clears the
        /// box. Zero and positive values are rewritten in display units and accuracy, so the text
        /// stays uniform. If the text does not parse, it is left as typed and focus returns to the
        /// box.
        /// </summary>
        private void FormatRadiusValue()
        {
            String displayString = String.Empty;
            double numValue = 0;
            if (RevitGeometry.Units_ConvertStringToDouble(
                            m_RadiusTextBox.Text,
                            m_Units, UnitType.UT_Length,
                            ref numValue))
            {
                // For example, an entry that parses to -2 is cleared here, while 0 is reformatted
                // and kept.
                if(numValue < 0)
                {
                    RevitMessageBox.Show(
                        EPShared.LocalRM.GetString("InvalidRadiusValueString"), 
                        EPShared.LocalRM.GetString("Error"), 
                        MessageBoxIcon.Error);
                    m_RadiusTextBox.Text = String.Empty;
                    return;
                }
                RevitGeometry.Units_ConvertDoubleToString(
                    numValue, 
                    m_FormatOptions.DisplayUnits, 
                    m_FormatOptions.Accuracy, 
                    m_UnitSymbolType, 
                    m_Units, 
                    ref displayString, 
                    true);

                m_RadiusTextBox.Text = displayString;
            }
            else
            {
                m_RadiusTextBox.Focus();
            }
        }

        private void OnRadiusKeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only Enter with no modifiers reformats;
            // Shift+Enter does not.
            if (e.KeyData == Keys.Return)
            {
                FormatRadiusValue();
            }
        }

        private void OnRadiusTextBoxLeave(object sender, EventArgs e)
        {
            // Reformatting on leave makes the text valid and in display units before focus moves
            // on, for example to the Insert button.
            FormatRadiusValue();
        }

        private void OnLocateSitePointWipeoutComponentClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every closing path, Insert, Cancel or the window close box, so the last
            // dialog position is always recorded.
            SetDialogPosition();
        }
    }
}
