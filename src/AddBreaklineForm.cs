/*
 * A modal dialog that gathers the settings for a new breakline: a linear point interval, one of
 * three elevation modes (relative, constant or grade), beginning and ending elevations or a grade,
 * a host line choice with an optional radius, and segment or chain use. The constructor reads the
 * document's units and format options, then InitializeControls fills every box from stored
 * settings and loads a shared-elevation offset. Each text box is parsed and reformatted when the
 * user presses Return or leaves it, and OK writes the values back to settings. The pick button
 * closes the dialog with Retry, and m_CurrentElevationFocus records which elevation box a later
 * SetFocusedElevation call fills and which box gets focus when the dialog is shown again. The
 * public properties parse the box texts back into numbers and remove the shared-elevation offset
 * where it was added.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

namespace DraviLix
{
    /// <summary>
    /// A form used for creating a Breakline object.
    /// </summary>
    public partial class AddBreaklineForm : BaseDialog
    {
        /// <summary>
        /// Document units used by every string-to-number parse in the properties and by every
        /// number-to-string format call.
        /// </summary>
        Units m_Units = null;
        /// <summary>
        /// Unit types passed to the format-option lookups and to the parsing calls, so length and
        /// slope boxes are read with the right units.
        /// </summary>
        const UnitType m_LengthUnitType = UnitType.UT_Length;
        const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        const UnitType m_AngularUnitType = UnitType.UT_Angle;
        /// <summary>
        /// Read once in the constructor; their display units and accuracy control how each slope
        /// box and each length box is formatted.
        /// </summary>
        private FormatOptions m_SlopeFormatOptions;
        private FormatOptions m_LengthFormatOptions;
        /// <summary>
        /// Symbols appended when formatting, or UST_NONE when the constructor could not read them.
        /// </summary>
        UnitSymbolType m_LengthUnitSymbolType;
        UnitSymbolType m_SlopeUnitSymbolType;
        DisplayUnit m_DisplayUnitSystem;
        Document m_Document;
        DecimalSymbol m_DecimalSymbolType;
        /// <summary>
        /// Shared-elevation offset. It stays zero unless the per-document UseSharedElevation
        /// setting is 1. It is added when a picked elevation is shown and subtracted when constant
        /// elevations are read back.
        /// </summary>
        double m_dAdjustConstElevation = 0;

        /// <summary>
        /// Set only when an elevation box loses focus. It decides which box SetFocusedElevation
        /// writes to and which box OnAddBreaklineFormShown focuses.
        /// </summary>
        CurrentElevationFocus m_CurrentElevationFocus;

        public AddBreaklineForm( Autodesk.Revit.DB.Document _Document )
        {
            // Must run first so the controls exist before their designer texts are replaced with
            // localized strings below.
            InitializeComponent();

            m_Document = _Document;

            // Localized resource strings override every caption the designer set.
            Text = EPShared.LocalRM.GetString( "AddBreaklineDialog" );
            m_LinearIntervalLabel.Text = EPShared.LocalRM.GetString( "Linear_AMP_PointIntervalDialog" );
            m_RelativeElevationRadioButton.Text = EPShared.LocalRM.GetString( "Re_AMP_lativeElevationsDialog" );
            m_ConstantElevationsRadioButton.Text = EPShared.LocalRM.GetString( "Constant_AMP_ElevationsDialog" );
            m_GradeRadioButton.Text = EPShared.LocalRM.GetString( "AMP_GradeDialog" );
            m_BeginningValueLabel.Text = EPShared.LocalRM.GetString( "AMP_BeginningElevationDialog" );
            m_SegmentRadioButton.Text = EPShared.LocalRM.GetString( "AMP_SegmentDialog" );
            m_ChainRadioButton.Text = EPShared.LocalRM.GetString( "AMP_ChainDialog" );
            m_DisplayAndUseExistingHostLineRadioButton.Text = EPShared.LocalRM.GetString( "DisplayAnd_AMP_UseExistingHostLineDialog" );
            m_DrawHostLineRadioButton.Text = EPShared.LocalRM.GetString( "AMP_DrawHostLineDialog" );
            m_RadiusLabel.Text = EPShared.LocalRM.GetString( "AMP_RadiusDialog" );
            m_OKButton.Text = EPShared.LocalRM.GetString( "AMP_OKDialog" );
            m_CancelButton.Text = EPShared.LocalRM.GetString( "AMP_CancelDialog" );
            EPToolTip.SetToolTip( m_PickInRevitButton, EPShared.LocalRM.GetString( "PickPointElevationToolTip" ) );



            m_DisplayUnitSystem = m_Document.DisplayUnitSystem;

            // Length format options supply the display units and accuracy for the interval,
            // elevation and radius boxes.
            m_LengthFormatOptions = m_Document.GetUnits().GetFormatOptions( m_LengthUnitType );

            m_Units = m_Document.GetUnits();

            // Reading UnitSymbol can throw InvalidOperationException; in that case values are
            // formatted with no symbol.
            try
            {
                m_LengthUnitSymbolType = m_LengthFormatOptions.UnitSymbol;
            }
            catch ( Autodesk.Revit.Exceptions.InvalidOperationException )
            {
                m_LengthUnitSymbolType = UnitSymbolType.UST_NONE;
            }

            // Slope format options are used only for the grade box.
            m_SlopeFormatOptions = m_Document.GetUnits().GetFormatOptions( m_SlopeUnitType );

            try
            {
                m_SlopeUnitSymbolType = m_SlopeFormatOptions.UnitSymbol;
            }
            catch ( Autodesk.Revit.Exceptions.InvalidOperationException )
            {
                m_SlopeUnitSymbolType = UnitSymbolType.UST_NONE;
            }

            m_DecimalSymbolType = m_Document.GetUnits().DecimalSymbol;

            // Reset before InitializeControls, which sets the offset only when the document uses
            // shared elevations.
            m_dAdjustConstElevation = 0;

            // Runs last because it needs the format options and symbol types set above.
            InitializeControls();
        }

        /// <summary>
        /// Loads stored settings into the controls. A missing numeric setting falls back to a
        /// default (5 for the interval, 0 for every other value), and a missing option keeps the
        /// default radio choice set just before it.
        /// </summary>
        private void InitializeControls()
        {
            int iOption = 0;
            double dValue = 0;
            string sValueString = string.Empty;

            // Restores the stored window position; the closing handler saves it again with
            // SetDialogPosition.
            GetDialogPosition();

            if ( !ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineLinearInterval", ref dValue ) )
            {
                dValue = 5;
            }
            // The same dValue is reused for each setting, so each read must either succeed or be
            // followed by a default before the value is formatted.
            RevitGeometry.Units_ConvertDoubleToString( dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );
            m_LinearIntervalTextBox.Text = sValueString;

            if ( !ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineBeginningElevation", ref dValue ) )
            {
                dValue = 0;
            }
            RevitGeometry.Units_ConvertDoubleToString( dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );
            m_BeginningElevationTextBox.Text = sValueString;

            // Relative is checked first so the mode still has a value when no option is stored.
            // Stored 0 selects relative, 1 selects constant, and any other value selects grade,
            // which matches the 0/1/2 codes written by SaveSettings.
            m_RelativeElevationRadioButton.Checked = true;
            if ( ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineElevationOption", ref iOption ) )
            {
                if ( iOption == 0 )
                {
                    m_RelativeElevationRadioButton.Checked = true;
                }
                else if ( iOption == 1 )
                {
                    // Checking a different mode fires OnElevationGradeOptionChecked, which updates
                    // the ending box, the grade box and the label text.
                    m_ConstantElevationsRadioButton.Checked = true;
                }
                else
                {
                    m_GradeRadioButton.Checked = true;
                }
            }

            if ( !ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineEndingElevation", ref dValue ) )
            {
                dValue = 0;
            }
            RevitGeometry.Units_ConvertDoubleToString( dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );
            m_EndingElevationTextBox.Text = sValueString;

            if ( !ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineGrade", ref dValue ) )
            {
                dValue = 0;
            }
            RevitGeometry.Units_ConvertDoubleToString( dValue, m_SlopeFormatOptions.DisplayUnits, m_SlopeFormatOptions.Accuracy, m_SlopeUnitSymbolType, m_Units, ref sValueString, true );
            m_GradeTextBox.Text = sValueString;

            // Default is to use existing host line
            m_DisplayAndUseExistingHostLineRadioButton.Checked = true;
            // Stored 0 keeps the existing host line; any other value selects drawing, and that
            // change fires OnHostLineSelectionOptionChecked to enable the radius controls.
            if ( ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineHostLineSelectionOption", ref iOption ) )
            {
                if ( iOption == 0 )
                {
                    m_DisplayAndUseExistingHostLineRadioButton.Checked = true;
                }
                else
                {
                    m_DrawHostLineRadioButton.Checked = true;
                }
            }

            if ( !ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineRadius", ref dValue ) )
            {
                dValue = 0;
            }
            RevitGeometry.Units_ConvertDoubleToString( dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );
            m_RadiusTextBox.Text = sValueString;

            // Default is to use chain
            m_ChainRadioButton.Checked = true;
            // Unlike the other options, stored 0 here means segment and any other value means
            // chain.
            if ( ApplicationUtility.Settings.eplSetE_GetSetting( "AddBreaklineSegmentChainOption", ref iOption ) )
            {
                if ( iOption == 0 )
                {
                    m_SegmentRadioButton.Checked = true;
                }
                else
                {
                    m_ChainRadioButton.Checked = true;
                }
            }

            // The shared-elevation flag is stored per document, keyed by its path name.
            if ( ApplicationUtility.Settings.eplSetE_GetSetting( m_Document.PathName, "UseSharedElevation", ref iOption ) )
            {
                if ( iOption == 1 )
                {
                    // The offset is the elevation of the active project location at the origin
                    // (new XYZ() is 0,0,0). For example, a project base elevation of 100 makes the
                    // offset 100.
                    ProjectLocation ProjLocation = m_Document.ActiveProjectLocation;
                    XYZ NoNorthEast = new XYZ();
                    ProjectPosition ProjPos = ProjLocation.GetProjectPosition( NoNorthEast );
                    m_dAdjustConstElevation = ProjPos.Elevation;
                }
            }
        }

        /// <summary>
        /// Writes the dialog's values back to settings. A numeric box is stored only when its text
        /// parses, so an unparsable entry keeps the previously stored value. The radio options are
        /// always written.
        /// </summary>
        private void SaveSettings()
        {
            double dValue = 0;
            if ( RevitGeometry.Units_ConvertStringToDouble( m_LinearIntervalTextBox.Text, m_Document.GetUnits(), m_LengthUnitType, ref dValue, false ) )
            {
                ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineLinearInterval", dValue );
            }

            if ( RevitGeometry.Units_ConvertStringToDouble( m_BeginningElevationTextBox.Text, m_Document.GetUnits(), m_LengthUnitType, ref dValue, false ) )
            {
                ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineBeginningElevation", dValue );
            }

            // The grade is parsed in slope units; the other numeric boxes use length units.
            if ( RevitGeometry.Units_ConvertStringToDouble( m_GradeTextBox.Text, m_Document.GetUnits(), m_SlopeUnitType, ref dValue, false ) )
            {
                ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineGrade", dValue );
            }

            if ( RevitGeometry.Units_ConvertStringToDouble( m_EndingElevationTextBox.Text, m_Document.GetUnits(), m_LengthUnitType, ref dValue, false ) )
            {
                ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineEndingElevation", dValue );
            }

            int iValue = 0;

            // Mode codes: relative 0, constant 1, grade 2, read back by InitializeControls.
            if ( m_RelativeElevationRadioButton.Checked )
            {
                iValue = 0;
            }
            else if ( m_ConstantElevationsRadioButton.Checked )
            {
                iValue = 1;
            }
            else
            {
                iValue = 2;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineElevationOption", iValue );

            if ( m_DisplayAndUseExistingHostLineRadioButton.Checked )
            {
                iValue = 0;
            }
            else
            {
                iValue = 1;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineHostLineSelectionOption", iValue );

            if ( RevitGeometry.Units_ConvertStringToDouble( m_RadiusTextBox.Text, m_Document.GetUnits(), m_LengthUnitType, ref dValue, false ) )
            {
                ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineRadius", dValue );
            }

            // Segment is 0 and chain is 1, matching the decoding in InitializeControls.
            if ( m_SegmentRadioButton.Checked )
            {
                iValue = 0;
            }
            else
            {
                iValue = 1;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting( "AddBreaklineSegmentChainOption", iValue );
        }

        /// <summary>
        /// Handles the Click event of the OK button. Performs logic to create the new Breakline.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOKButtonClick( object sender, EventArgs e )
        {
            // Settings are saved only on OK; Cancel and the pick button close the dialog without
            // saving.
            SaveSettings();

            DialogResult = DialogResult.OK;

            Close();
        }

        /// <summary>
        /// Handles the Click event of the Cancel button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelClick( object sender, EventArgs e )
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the radio button selections for 
        /// elevation picker mode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnElevationGradeOptionChecked( object sender, EventArgs e )
        {
            m_EndingValueLabel.Enabled = ( !m_RelativeElevationRadioButton.Checked );
            m_EndingElevationTextBox.Enabled = ( m_ConstantElevationsRadioButton.Checked == true );
            m_EndingElevationTextBox.Visible = ( m_GradeRadioButton.Checked == false );
            m_GradeTextBox.Visible = ( m_GradeRadioButton.Checked == true );
            m_GradeTextBox.Enabled = ( m_GradeRadioButton.Checked == true );
            if ( m_GradeRadioButton.Checked )
            {
                m_EndingValueLabel.Text = EPShared.LocalRM.GetString( "AMP_GradeDialog" ) + ":";
            }
            else
            {
                m_EndingValueLabel.Text = EPShared.LocalRM.GetString( "EndingEle_AMP_vationDialog" );
            }

        }

        /// <summary>
        /// Runs for every way the dialog closes (OK, Cancel, pick or the title bar), so the window
        /// position is always stored.
        /// </summary>
        private void OnAddBreaklineFormClosing( object sender, FormClosingEventArgs e )
        {
            SetDialogPosition();
        }

        /// <summary>
        /// Parses the interval box and rewrites it in the standard display format with units. When
        /// parsing fails, the text is left as typed and focus goes back to the box so the user can
        /// correct it.
        /// </summary>
        private void FormatLinearIntervalValue()
        {
            string sValueString = string.Empty;
            double dValue = 0;
            if ( RevitGeometry.Units_ConvertStringToDouble( m_LinearIntervalTextBox.Text, m_Document.GetUnits(), m_LengthUnitType, ref dValue ) )
            {
                RevitGeometry.Units_ConvertDoubleToString( dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );
                m_LinearIntervalTextBox.Text = sValueString;
            }
            else
            {
                m_LinearIntervalTextBox.Focus();
            }
        }

        private void OnLinearIntervalKeyDown( object sender, KeyEventArgs e )
        {
            // KeyData equals Keys.Return only when no modifier key is held, so Shift+Return and
            // similar combinations do not reformat.
            if ( ( e.KeyData == Keys.Return ) )
            {
                FormatLinearIntervalValue();
            }
        }

        private void OnLinearIntervalTextBoxLeave( object sender, EventArgs e )
        {
            FormatLinearIntervalValue();
        }

        /// <summary>
        /// Same parse-and-reformat steps as the interval box, applied to the beginning elevation.
        /// </summary>
        private void FormatBeginningElevationValue()
        {
            string sValueString = string.Empty;
            double dValue = 0;
            if ( RevitGeometry.Units_ConvertStringToDouble( m_BeginningElevationTextBox.Text, m_Document.GetUnits(), m_LengthUnitType, ref dValue ) )
            {
                RevitGeometry.Units_ConvertDoubleToString( dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );
                m_BeginningElevationTextBox.Text = sValueString;
            }
            else
            {
                m_BeginningElevationTextBox.Focus();
            }
        }

        private void FormatEndingElevationValue()
        {
            string sValueString = string.Empty;
            double dValue = 0;
            if ( RevitGeometry.Units_ConvertStringToDouble( m_EndingElevationTextBox.Text, m_Document.GetUnits(), m_LengthUnitType, ref dValue ) )
            {
                RevitGeometry.Units_ConvertDoubleToString( dValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );
                m_EndingElevationTextBox.Text = sValueString;
            }
            else
            {
                m_EndingElevationTextBox.Focus();
            }
        }

        /// <summary>
        /// Same pattern, but in slope units with the slope accuracy and symbol.
        /// </summary>
        private void FormatGradeValue()
        {
            string sValueString = string.Empty;
            double dValue = 0;
            if ( RevitGeometry.Units_ConvertStringToDouble( m_GradeTextBox.Text, m_Document.GetUnits(), m_SlopeUnitType, ref dValue ) )
            {
                RevitGeometry.Units_ConvertDoubleToString( dValue, m_SlopeFormatOptions.DisplayUnits, m_SlopeFormatOptions.Accuracy, m_SlopeUnitSymbolType, m_Units, ref sValueString, true );
                m_GradeTextBox.Text = sValueString;
            }
            else
            {
                m_GradeTextBox.Focus();
            }
        }

        private void OnBeginningElevationTextBoxLeave( object sender, EventArgs e )
        {
            FormatBeginningElevationValue();

            // Recorded after formatting on Leave. Clicking the pick button moves focus off this
            // box, so the box just left is the one a picked elevation later fills. It is recorded
            // even when parsing failed.
            m_CurrentElevationFocus = CurrentElevationFocus.BeginningElevationRange;
        }

        private void OnBeginningElevationTextBoxKeyDown( object sender, KeyEventArgs e )
        {
            if ( ( e.KeyData == Keys.Return ) )
            {
                FormatBeginningElevationValue();
            }
        }

        private void OnEndingElevationTextBoxKeyDown( object sender, KeyEventArgs e )
        {
            if ( ( e.KeyData == Keys.Return ) )
            {
                FormatEndingElevationValue();
            }
        }

        private void OnEndingElevationTextBoxLeave( object sender, EventArgs e )
        {
            FormatEndingElevationValue();

            // Marks the ending box as the target of the next picked elevation.
            m_CurrentElevationFocus = CurrentElevationFocus.EndingElevationRange;
        }

        private void OnGradeTextBoxKeyDown( object sender, KeyEventArgs e )
        {
            if ( ( e.KeyData == Keys.Return ) )
            {
                FormatGradeValue();
            }
        }

        private void OnGradeTextBoxLeave( object sender, EventArgs e )
        {
            FormatGradeValue();
        }

        private void OnHostLineSelectionOptionChecked( object sender, EventArgs e )
        {
            // Radius applies only to a drawn host line, so its label and box follow the Draw
            // option.
            m_RadiusLabel.Enabled = m_DrawHostLineRadioButton.Checked;
            m_RadiusTextBox.Enabled = m_DrawHostLineRadioButton.Checked;
        }

        private void OnPickInRevitButtonClick( object sender, EventArgs e )
        {
            // Retry lets the caller tell a pick request apart from OK and Cancel.
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Writes a picked elevation into whichever elevation box was last left. The offset is
        /// added so the box shows the shared elevation. For example, a pick at 10 with an offset of
        /// 100 shows 110, and BeginningElevation in a non-relative mode subtracts the 100 again to
        /// return 10. When no box has been recorded, neither box changes.
        /// </summary>
        public void SetFocusedElevation( double _dElevation )
        {
            string sValueString = string.Empty;

            _dElevation += m_dAdjustConstElevation;
            RevitGeometry.Units_ConvertDoubleToString( _dElevation, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_Units, ref sValueString, true );

            switch ( m_CurrentElevationFocus )
            {
                case CurrentElevationFocus.BeginningElevationRange:
                    m_BeginningElevationTextBox.Text = sValueString;
                    // Re-enables picking, because a box remains the active target.
                    m_PickInRevitButton.Enabled = true;
                    break;

                case CurrentElevationFocus.EndingElevationRange:
                    m_EndingElevationTextBox.Text = sValueString;
                    m_PickInRevitButton.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// When the dialog is shown again after a pick, focus returns to the box that was being
        /// filled, so the user can keep editing or pick again. With no recorded box, picking stays
        /// disabled.
        /// </summary>
        private void OnAddBreaklineFormShown( object sender, EventArgs e )
        {
            switch ( m_CurrentElevationFocus )
            {
                case CurrentElevationFocus.None:
                    m_PickInRevitButton.Enabled = false;
                    break;

                case CurrentElevationFocus.BeginningElevationRange:
                    m_BeginningElevationTextBox.Focus();
                    m_PickInRevitButton.Enabled = true;
                    break;

                case CurrentElevationFocus.EndingElevationRange:
                    m_EndingElevationTextBox.Focus();
                    m_PickInRevitButton.Enabled = true;
                    break;
            }
        }

        private void OnElevationTextBoxEnter( object sender, EventArgs e )
        {
            // Picking a point elevation is offered only for the constant and grade modes, not for
            // relative elevations.
            m_PickInRevitButton.Enabled = !m_RelativeElevationRadioButton.Checked;
        }

        private void OnElevationTextBoxLostFocus( object sender, EventArgs e )
        {
            // Picking stays enabled while focus moves between the two elevation boxes or onto the
            // pick button itself; any other focus target disables it.
            if ( !m_PickInRevitButton.Focused && !m_BeginningElevationTextBox.Focused && !m_EndingElevationTextBox.Focused )
            {
                m_PickInRevitButton.Enabled = false;
            }
        }

        /// <summary>
        /// Gets the value entered in the linear interval text box.
        /// </summary>
        public double LinearInterval
        {
            // Empty text returns 0. Any other text is parsed in length units with the document
            // units.
            get
            {
                double dValue = 0;
                if ( m_LinearIntervalTextBox.Text != string.Empty )
                {
                    RevitGeometry.Units_ConvertStringToDouble( m_LinearIntervalTextBox.Text, m_Units, m_LengthUnitType, ref dValue );
                }
                return dValue;
            }
        }

        /// <summary>
        /// Gets the value entered in the beginning value text box.
        /// </summary>
        public double BeginningElevation
        {
            get
            {
                double dValue = 0;
                if ( m_BeginningElevationTextBox.Text != string.Empty )
                {
                    RevitGeometry.Units_ConvertStringToDouble( m_BeginningElevationTextBox.Text, m_Units, m_LengthUnitType, ref dValue );

                    // Relative values are not shifted. Constant and grade values have the
                    // shared-elevation offset removed, which undoes the offset SetFocusedElevation
                    // added.
                    if ( !m_RelativeElevationRadioButton.Checked )
                    {
                        dValue -= m_dAdjustConstElevation;
                    }
                }
                return dValue;
            }
        }

        /// <summary>
        /// Gets the value entered in the ending value text box.
        /// </summary>
        public double EndingElevation
        {
            get
            {
                double dValue = 0;
                if ( m_EndingElevationTextBox.Text != string.Empty )
                {
                    // The offset is subtracted whenever the box has text, whatever the elevation
                    // mode.
                    RevitGeometry.Units_ConvertStringToDouble( m_EndingElevationTextBox.Text, m_Units, m_LengthUnitType, ref dValue );
                    dValue -= m_dAdjustConstElevation;
                }
                return dValue;
            }
        }

        /// <summary>
        /// Gets the grade value entered in the grade text box.
        /// </summary>
        public double Grade
        {
            get
            {
                double dValue = 0;
                if ( m_GradeTextBox.Text != string.Empty )
                {
                    // Parsed in slope units; no elevation offset applies to a grade.
                    RevitGeometry.Units_ConvertStringToDouble( m_GradeTextBox.Text, m_Units, m_SlopeUnitType, ref dValue );
                }
                return dValue;
            }
        }

        /// <summary>
        /// Gets the Relative Elevations Radio button State.
        /// </summary>
        public bool RelativeElevationChecked
        {
            get
            {
                return m_RelativeElevationRadioButton.Checked;
            }
        }

        /// <summary>
        ///  Gets the Constant Elevations Radio button State.
        /// </summary>
        public bool ConstantElevationsChecked
        {
            get
            {
                return m_ConstantElevationsRadioButton.Checked;
            }
        }

        /// <summary>
        ///  Gets the Grade Radio button State.
        /// </summary>
        public bool GradeChecked
        {
            get
            {
                return m_GradeRadioButton.Checked;
            }
        }

        /// <summary>
        ///  Gets the Existing Host Line Radio button State.
        /// </summary>
        public bool ExistingHostLineChecked
        {
            get
            {
                return m_DisplayAndUseExistingHostLineRadioButton.Checked;
            }
        }

        /// <summary>
        /// Gets the radius value entered in the Radius text box,
        /// if the Existing Host Line check box is not checked.
        /// </summary>
        public double Radius
        {
            // Returns 0 whenever the existing host line option is selected, even if the radius box
            // holds text.
            get
            {
                // If the existing host line check box is checked, no radius value should
                // be used.
                if ( m_DisplayAndUseExistingHostLineRadioButton.Checked )
                {
                    return 0;
                }

                double dValue = 0;
                if ( m_RadiusTextBox.Text != string.Empty )
                {
                    RevitGeometry.Units_ConvertStringToDouble( m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dValue );
                }
                return dValue;
            }
        }

        /// <summary>
        ///  Gets the Segment Radio button State.
        /// </summary>
        public bool SegmentChecked
        {
            get
            {
                return m_SegmentRadioButton.Checked;
            }
        }

        /// <summary>
        ///  Gets the Chain Radio button State.
        /// </summary>
        public bool ChainChecked
        {
            get
            {
                return m_ChainRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns the grade for the chosen mode. In constant mode, the ending elevation minus the
        /// beginning elevation is divided by _dLegListLength. In grade mode, the entered slope is
        /// returned. Relative mode, or an empty box, returns 0. Because this is double division, a
        /// length of zero gives infinity or NaN.
        /// </summary>
        public double GetGrade( double _dLegListLength )
        {
            double dValue = 0;

            if ( m_ConstantElevationsRadioButton.Checked ) // constant
            {
                if ( m_EndingElevationTextBox.Text != string.Empty )
                {
                    RevitGeometry.Units_ConvertStringToDouble( m_EndingElevationTextBox.Text, m_Units, m_LengthUnitType, ref dValue );
                    // The offset is removed from both ends, since BeginningElevation subtracts it
                    // too outside relative mode, so it cancels out. For example, an ending of 110
                    // and a beginning of 100 with an offset of 50 give 60 - 50 = 10; over a length
                    // of 20 the grade is 0.5.
                    double dNewElevation = dValue - m_dAdjustConstElevation;
                    double dNewValue = dNewElevation - this.BeginningElevation;
                    dValue = dNewValue / _dLegListLength;
                }
            }
            else if ( m_GradeRadioButton.Checked ) // grade
            {
                if ( m_GradeTextBox.Text != string.Empty )
                {
                    // The grade text is returned as parsed, with no division by the length.
                    RevitGeometry.Units_ConvertStringToDouble( m_GradeTextBox.Text, m_Units, m_SlopeUnitType, ref dValue );
                }
            }
            return dValue;
        }
    }
}
