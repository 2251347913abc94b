using System;
using System.Windows.Forms;

namespace DraviLix
{
    public class LocateSiteFeatureLineComponentForm : BaseDialog
    {
        private Autodesk.Revit.DB.Units m_Units = null;
        private const Autodesk.Revit.DB.UnitType m_LengthUnitType = Autodesk.Revit.DB.UnitType.UT_Length;
        private const Autodesk.Revit.DB.UnitType m_SlopeUnitType = Autodesk.Revit.DB.UnitType.UT_Slope;
        private const Autodesk.Revit.DB.UnitType m_AngularUnitType = Autodesk.Revit.DB.UnitType.UT_Angle;

        private SiteComponentCreation m_dataBuffer;
        private Autodesk.Revit.DB.DisplayUnit m_DisplayUnitSystem;
        private Autodesk.Revit.DB.FormatOptions m_LengthFormatOptions = null;
        private Autodesk.Revit.DB.FormatOptions m_SlopeFormatOptions = null;
        private Autodesk.Revit.DB.UnitSymbolType m_LengthUnitSymbolType = Autodesk.Revit.DB.UnitSymbolType.UST_NONE;
        private Autodesk.Revit.DB.UnitSymbolType m_SlopeUnitSymbolType = Autodesk.Revit.DB.UnitSymbolType.UST_NONE;
        private Autodesk.Revit.DB.DecimalSymbol m_DecimalSymbolType;
        private CurrentElevationFocus m_CurrentElevationFocus;
        private double m_dAdjustConstElevation;
        public LocateSiteFeatureLineComponentForm(SiteComponentCreation dataBuffer)
        {
            InitializeComponent();

            SetStrings();
            EPToolTip.SetToolTip(m_PickInRevitButton, EPShared.LocalRM.GetString("PickPointElevationToolTip"));

            ContextualHelpID = "HID_SDfeatureLineCreate";
            m_dataBuffer = dataBuffer;

            m_LengthFormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(m_LengthUnitType);
            m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
            m_Units = m_dataBuffer.Document.GetUnits();
            try
            {
                m_LengthUnitSymbolType = m_LengthFormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_LengthUnitSymbolType = Autodesk.Revit.DB.UnitSymbolType.UST_NONE;
            }

            m_SlopeFormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(m_SlopeUnitType);
            try
            {
                m_SlopeUnitSymbolType = m_SlopeFormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_SlopeUnitSymbolType = Autodesk.Revit.DB.UnitSymbolType.UST_NONE;
            }
            m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;

            m_dAdjustConstElevation = 0;
            InitializeControls();
        }
        private void SetStrings()
        {
            this.Text = EPShared.LocalRM.GetString("LocateFeatureLineDialog");

            m_LinearIntervalLabel.Text = EPShared.LocalRM.GetString("Linear_AMP_PointIntervalDialog");

            m_RelativeElevationRadioButton.Text = EPShared.LocalRM.GetString("Re_AMP_lativeElevationFromToposurfaceDialog");
            m_RelativeElevationLabel.Text = EPShared.LocalRM.GetString("AMP_ElevationDialog");

            m_ElevationRangeRadioButton.Text = EPShared.LocalRM.GetString("Elevatio_AMP_nRangeDialog");
            m_BeginningElevationRangeLabel.Text = EPShared.LocalRM.GetString("AMP_BeginningElevationDialog");
            m_EndingElevationRangeLabel.Text = EPShared.LocalRM.GetString("EndingEle_AMP_vationDialog");

            m_GradeBeginningElevationLabel.Text = EPShared.LocalRM.GetString("AMP_BeginningElevationDialog");
            m_GradeLabel.Text = EPShared.LocalRM.GetString("AMP_GradeDialog");

            m_SegmentRadioButton.Text = EPShared.LocalRM.GetString("AMP_SegmentDialog");
            m_ChainRadioButton.Text = EPShared.LocalRM.GetString("AMP_ChainDialog");

            m_CreateCopyCheckBox.Text = EPShared.LocalRM.GetString("Create_AMP_ACopyDialog");

            m_UseExistingHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_UseExistingHostLineDialog");
            m_DrawHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_DrawHostLineDialog");

            m_RadiusLabel.Text = EPShared.LocalRM.GetString("AMP_RadiusDialog");

            m_InsertButton.Text = EPShared.LocalRM.GetString("AMP_InsertDialog");
            m_CloseButton.Text = EPShared.LocalRM.GetString("AMP_CloseDialog");
        }
        private void InitializeControls()
        {
            // Get last saved values from settings
            // Linear Interval
            int nVal = 0;
            double dVal = 0.0;
            string sVal = string.Empty;

            GetDialogPosition();

            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineLinearInterval", ref dVal) == false)
            {
                dVal = 5.0;
            }
            RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            m_LinearIntervalTextBox.Text = sVal;

            // Relative Elevation
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineRelativeElevation", ref dVal) == false)
            {
                dVal = 15.0;
            }
            RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            m_RelativeElevationTextBox.Text = sVal;

            // Elevation Range Beginning
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineBeginningElevationRange", ref dVal) == false)
            {
                dVal = 15.0;
            }
            RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            m_BeginningElevationRangeTextBox.Text = sVal;

            // Elevation Range Ending
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineEndingElevationRange", ref dVal) == false)
            {
                dVal = 15.0;
            }
            RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            m_EndingElevationRangeTextBox.Text = sVal;

            // Grade BeginningElevation
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineGradeBeginningElevation", ref dVal) == false)
            {
                dVal = 15.0;
            }
            RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            m_GradeBeginningElevationTextBox.Text = sVal;

            // Grade
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineGrade", ref dVal) == false)
            {
                dVal = 0.0;
            }
            RevitGeometry.Units_ConvertDoubleToString(dVal, m_SlopeFormatOptions.DisplayUnits, m_SlopeFormatOptions.Accuracy, m_SlopeUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            m_GradeTextBox.Text = sVal;

            // Host Line Option
            m_UseExistingHostLineRadioButton.Checked = true;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineHostLineSelectionOption", ref nVal))
            {
                if (nVal == 0)
                {
                    m_UseExistingHostLineRadioButton.Checked = true;
                }
                else
                {
                    m_DrawHostLineRadioButton.Checked = true;
                }
            }

            // Radius
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineRadius", ref dVal) == false)
            {
                dVal = 0.0;
            }
            RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            m_RadiusTextBox.Text = sVal;

            // Create Copy Checkbox
            m_CreateCopyCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineCreateVisibleCopy", ref nVal))
            {
                m_CreateCopyCheckBox.Checked = Convert.ToBoolean(nVal);
            }
            // Segment / Chain option
            m_ChainRadioButton.Checked = true;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineSegmentChainOption", ref nVal))
            {
                if (nVal == 0)
                {
                    m_SegmentRadioButton.Checked = true;
                }
                else
                {
                    m_ChainRadioButton.Checked = true;
                }
            }

            // Elevation option
            m_RelativeElevationRadioButton.Checked = true;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFeatureLineElevationOption", ref nVal))
            {
                if (nVal == 0)
                {
                    m_RelativeElevationRadioButton.Checked = true;
                }
                else if (nVal == 1)
                {
                    m_ElevationRangeRadioButton.Checked = true;
                }
                else
                {
                    m_GradeRadioButton.Checked = true;
                }
            }

            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "UseSharedElevation", ref nVal))
            {
                if (nVal == 1)
                {
                    Autodesk.Revit.DB.ProjectLocation projLocation = m_dataBuffer.Document.ActiveProjectLocation;
                    Autodesk.Revit.DB.XYZ orig = new Autodesk.Revit.DB.XYZ();
                    Autodesk.Revit.DB.ProjectPosition pos = projLocation.GetProjectPosition(orig);
                    m_dAdjustConstElevation = pos.Elevation;
                }
            }
        }

        private void SaveSettings()
        {
            int nVal = 0;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_LinearIntervalTextBox.Text, m_Units, m_LengthUnitType, ref dVal, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineLinearInterval", dVal);
            }
            if (RevitGeometry.Units_ConvertStringToDouble(m_RelativeElevationTextBox.Text, m_Units, m_LengthUnitType, ref dVal, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineRelativeElevation", dVal);
            }
            if (RevitGeometry.Units_ConvertStringToDouble(m_BeginningElevationRangeTextBox.Text, m_Units, m_LengthUnitType, ref dVal, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineBeginningElevationRange", dVal);
            }
            if (RevitGeometry.Units_ConvertStringToDouble(m_EndingElevationRangeTextBox.Text, m_Units, m_LengthUnitType, ref dVal, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineEndingElevationRange", dVal);
            }
            if (RevitGeometry.Units_ConvertStringToDouble(m_GradeBeginningElevationTextBox.Text, m_Units, m_LengthUnitType, ref dVal, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineGradeBeginningElevation", dVal);
            }
            if (RevitGeometry.Units_ConvertStringToDouble(m_GradeTextBox.Text, m_Units, m_SlopeUnitType, ref dVal, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineGrade", dVal);
            }

            if (m_UseExistingHostLineRadioButton.Checked)
            {
                nVal = 0;
            }
            else
            {
                nVal = 1;
            }
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineHostLineSelectionOption", nVal);

            if (RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dVal, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineRadius", dVal);
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineCreateVisibleCopy", Convert.ToInt32(m_CreateCopyCheckBox.Checked));

            if (m_SegmentRadioButton.Checked)
            {
                nVal = 0;
            }
            else
            {
                nVal = 1;
            }
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineSegmentChainOption", nVal);

            if (m_RelativeElevationRadioButton.Checked)
            {
                nVal = 0;
            }
            else if (m_ElevationRangeRadioButton.Checked)
            {
                nVal = 1;
            }
            else
            {
                nVal = 2;
            }
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateFeatureLineElevationOption", nVal);
        }

        private void OnOKButtonClick(object sender, EventArgs e)
        {
            if (ValidateFields())
            {
                SaveSettings();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        private void OnCloseButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        private void OnHostLineSelectionOptionChecked(object sender, EventArgs e)
        {
            m_RadiusLabel.Enabled = m_DrawHostLineRadioButton.Checked;
            m_RadiusTextBox.Enabled = m_DrawHostLineRadioButton.Checked;
        }
        private void OnElevationSelectionOptionChecked(object sender, EventArgs e)
        {
            m_RelativeElevationLabel.Enabled = m_RelativeElevationRadioButton.Checked;
            m_RelativeElevationTextBox.Enabled = m_RelativeElevationRadioButton.Checked;

            m_BeginningElevationRangeLabel.Enabled = m_ElevationRangeRadioButton.Checked;
            m_BeginningElevationRangeTextBox.Enabled = m_ElevationRangeRadioButton.Checked;
            m_EndingElevationRangeLabel.Enabled = m_ElevationRangeRadioButton.Checked;
            m_EndingElevationRangeTextBox.Enabled = m_ElevationRangeRadioButton.Checked;

            m_GradeBeginningElevationLabel.Enabled = m_GradeRadioButton.Checked;
            m_GradeBeginningElevationTextBox.Enabled = m_GradeRadioButton.Checked;
            m_GradeLabel.Enabled = m_GradeRadioButton.Checked;
            m_GradeTextBox.Enabled = m_GradeRadioButton.Checked;
        }
        private bool ValidateFields()
        {
            return true;
        }
        private void FormatRelativeElevationValue()
        {
            string sVal = string.Empty;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_RelativeElevationTextBox.Text, m_Units, m_LengthUnitType, ref dVal))
            {
                RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
                m_RelativeElevationTextBox.Text = sVal;
            }
            else
            {
                m_RelativeElevationTextBox.Focus();
            }
        }
        private void OnRelativeElevationKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                FormatRelativeElevationValue();
            }
        }
        private void OnRelativeElevationTextBoxLeave(object sender, EventArgs e)
        {
            FormatRelativeElevationValue();
        }
        private void FormatBeginningElevationRangeValue()
        {
            string sVal = string.Empty;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_BeginningElevationRangeTextBox.Text, m_Units, m_LengthUnitType, ref dVal))
            {
                RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
                m_BeginningElevationRangeTextBox.Text = sVal;
            }
            else
            {
                m_BeginningElevationRangeTextBox.Focus();
            }
        }
        private void OnBeginningElevationRangeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                FormatBeginningElevationRangeValue();
            }
        }
        private void OnBeginningElevationRangeTextBoxLeave(object sender, EventArgs e)
        {
            FormatBeginningElevationRangeValue();
            m_CurrentElevationFocus = CurrentElevationFocus.BeginningElevationRange;
        }
        private void FormatEndingElevationRangeValue()
        {
            string sVal = string.Empty;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_EndingElevationRangeTextBox.Text, m_Units, m_LengthUnitType, ref dVal))
            {
                RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
                m_EndingElevationRangeTextBox.Text = sVal;
            }
            else
            {
                m_EndingElevationRangeTextBox.Focus();
            }
        }
        private void OnEndingElevationRangeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                FormatEndingElevationRangeValue();
            }
        }
        private void OnEndingElevationRangeTextBoxLeave(object sender, EventArgs e)
        {
            FormatEndingElevationRangeValue();
            m_CurrentElevationFocus = CurrentElevationFocus.EndingElevationRange;
        }
        private void FormatGradeBeginningElevationValue()
        {
            string sVal = string.Empty;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_GradeBeginningElevationTextBox.Text, m_Units, m_LengthUnitType, ref dVal))
            {
                RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(),  ref sVal, true);
                m_GradeBeginningElevationTextBox.Text = sVal;
            }
            else
            {
                m_GradeBeginningElevationTextBox.Focus();
            }
        }
        private void OnGradeBeginningElevationKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                FormatGradeBeginningElevationValue();
            }
        }
        private void OnGradeBeginningElevationTextBoxLeave(object sender, EventArgs e)
        {
            FormatGradeBeginningElevationValue();
            m_CurrentElevationFocus = CurrentElevationFocus.GradeBeginningElevation;
        }
        private void FormatGradeValue()
        {
            string sVal = string.Empty;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_GradeTextBox.Text, m_Units, m_SlopeUnitType, ref dVal))
            {
                RevitGeometry.Units_ConvertDoubleToString(dVal, m_SlopeFormatOptions.DisplayUnits, m_SlopeFormatOptions.Accuracy, m_SlopeUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
                m_GradeTextBox.Text = sVal;
            }
            else
            {
                m_GradeTextBox.Focus();
            }
        }
        private void OnGradeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                FormatGradeValue();
            }
        }
        private void OnGradeTextBoxLeave(object sender, EventArgs e)
        {
            FormatGradeValue();
        }
        private void FormatRadiusValue()
        {
            string sVal = string.Empty;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dVal))
            {
                if (dVal < 0.0)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusValueString"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                    m_RadiusTextBox.Text = string.Empty;
                }
                else
                {

                    RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
                    m_RadiusTextBox.Text = sVal;
                }
            }
            else
            {
                m_RadiusTextBox.Focus();
            }
        }
        private void OnRadiusKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                FormatRadiusValue();
            }
        }
        private void OnRadiusTextBoxLeave(object sender, EventArgs e)
        {
            FormatRadiusValue();
        }
        private void FormatLinearIntervalValue()
        {
            string sVal = string.Empty;
            double dVal = 0.0;

            if (RevitGeometry.Units_ConvertStringToDouble(m_LinearIntervalTextBox.Text, m_Units, m_LengthUnitType, ref dVal))
            {
                RevitGeometry.Units_ConvertDoubleToString(dVal, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
                m_LinearIntervalTextBox.Text = sVal;
            }
            else
            {
                m_LinearIntervalTextBox.Focus();
            }
        }
        private void OnLinearIntervalKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Return)
            {
                FormatLinearIntervalValue();
            }
        }
        private void OnLinearIntervalTextBoxLeave(object sender, EventArgs e)
        {
            FormatLinearIntervalValue();
        }
        private void OnLocateSiteComponentClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }
        public double GetGrade(double _dLegListLength)
        {
            // Compute and return grade

            double dVal = 0.0;
            if (m_ElevationRangeRadioButton.Checked)
            {
                if (m_EndingElevationRangeTextBox.Text != string.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_EndingElevationRangeTextBox.Text, m_Units, m_LengthUnitType, ref dVal);

                    double dVal1 = dVal - m_dAdjustConstElevation;

                    dVal = (dVal1 - this.Elevation) / _dLegListLength;
                }
            }
            else if (m_GradeRadioButton.Checked)
            {
                if (m_GradeTextBox.Text != string.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_GradeTextBox.Text, m_Units, m_SlopeUnitType, ref dVal);
                }
            }
            return dVal;
        }
        private void OnPickInRevitButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Retry;
            this.Close();
        }
        private void OnElevationTextBoxEnter(object sender, EventArgs e)
        {
            m_PickInRevitButton.Enabled = true;
        }
        private void OnElevationTextBoxLostFocus(object sender, EventArgs e)
        {
            if (!(m_PickInRevitButton.Focused) &&
                !(m_BeginningElevationRangeTextBox.Focused) &&
                !(m_EndingElevationRangeTextBox.Focused) &&
                !(m_GradeBeginningElevationTextBox.Focused))
            {
                m_PickInRevitButton.Enabled = false;
            }
        }
        public void SetFocusedElevation(double _dElevation)
        {
            string sVal = string.Empty;
            _dElevation += m_dAdjustConstElevation;
            RevitGeometry.Units_ConvertDoubleToString(_dElevation, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy, m_LengthUnitSymbolType, m_dataBuffer.Document.GetUnits(), ref sVal, true);
            switch (m_CurrentElevationFocus)
            {
                case CurrentElevationFocus.BeginningElevationRange:
                    m_BeginningElevationRangeTextBox.Text = sVal;
                    m_PickInRevitButton.Enabled = true;
                    break;
                case CurrentElevationFocus.EndingElevationRange:
                    m_EndingElevationRangeTextBox.Text = sVal;
                    m_PickInRevitButton.Enabled = true;
                    break;
                case CurrentElevationFocus.GradeBeginningElevation:
                    m_GradeBeginningElevationTextBox.Text = sVal;
                    m_PickInRevitButton.Enabled = true;
                    break;
                default:
                    break;
            }
        }
        private void OnLocateSiteFeatureLineComponentFormShown(object sender, EventArgs e)
        {

            switch (m_CurrentElevationFocus)
            {
                case CurrentElevationFocus.None:
                    m_PickInRevitButton.Enabled = false;
                    break;
                case CurrentElevationFocus.BeginningElevationRange:
                    m_BeginningElevationRangeTextBox.Focus();
                    m_PickInRevitButton.Enabled = true;
                    break;
                case CurrentElevationFocus.EndingElevationRange:
                    m_EndingElevationRangeTextBox.Focus();
                    m_PickInRevitButton.Enabled = true;
                    break;
                case CurrentElevationFocus.GradeBeginningElevation:
                    m_GradeBeginningElevationTextBox.Focus();
                    m_PickInRevitButton.Enabled = true;
                    break;
                default:
                    break;
            }
            
        }
        public bool ExistingHostLineChecked
        {
            get
            {
                return m_UseExistingHostLineRadioButton.Checked;
            }
        }
        public bool CreateCopyChecked
        {
            get
            {
                return m_CreateCopyCheckBox.Checked;
            }
        }

        public double Radius
        {
            get
            {
                if (m_UseExistingHostLineRadioButton.Checked)
                {
                    return 0.0;
                }

                double dVal = 0.0;
                if (m_RadiusTextBox.Text != string.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dVal);
                }
                return dVal;
            }
        }
        public double Elevation
        {
            get
            {
                double dVal = 0.0;
                if (m_RelativeElevationRadioButton.Checked)
                {
                    if (m_RelativeElevationTextBox.Text != string.Empty)
                    {
                        RevitGeometry.Units_ConvertStringToDouble(m_RelativeElevationTextBox.Text, m_Units, m_LengthUnitType, ref dVal);
                    }
                }
                else if (m_ElevationRangeRadioButton.Checked)
                {
                    if (m_BeginningElevationRangeTextBox.Text != string.Empty)
                    {
                        RevitGeometry.Units_ConvertStringToDouble(m_BeginningElevationRangeTextBox.Text, m_Units, m_LengthUnitType, ref dVal);
                        dVal -= m_dAdjustConstElevation;
                    }
                }
                else
                {
                    if (m_GradeBeginningElevationTextBox.Text != string.Empty)
                    {
                        RevitGeometry.Units_ConvertStringToDouble(m_GradeBeginningElevationTextBox.Text, m_Units, m_LengthUnitType, ref dVal);
                        dVal -= m_dAdjustConstElevation;
                    }
                }
                return dVal;
            }
        }
        public double LinearInterval
        {
            get
            {
                double dVal = 0.0;
                if (m_LinearIntervalTextBox.Text != string.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_LinearIntervalTextBox.Text, m_Units, m_LengthUnitType, ref dVal);
                }
                return dVal;
            }
        }
        public bool SegmentChecked
        {
            get
            {
                return m_SegmentRadioButton.Checked;
            }
        }
        public bool ChainChecked
        {
            get
            {
                return m_ChainRadioButton.Checked;
            }
        }
        public bool RelativeElevationChecked
        {
            get
            {
                return m_RelativeElevationRadioButton.Checked;
            }
        }

        // Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label m_BeginningElevationRangeLabel;
        private System.Windows.Forms.TextBox m_BeginningElevationRangeTextBox;
        private System.Windows.Forms.Panel m_MoveablePanel;
        private System.Windows.Forms.CheckBox m_CreateCopyCheckBox;
        private System.Windows.Forms.Button m_CloseButton;
        private System.Windows.Forms.Button m_InsertButton;
        private System.Windows.Forms.Label m_RadiusLabel;
        private System.Windows.Forms.TextBox m_RadiusTextBox;
        private System.Windows.Forms.RadioButton m_RelativeElevationRadioButton;
        private System.Windows.Forms.Label m_RelativeElevationLabel;
        private System.Windows.Forms.TextBox m_RelativeElevationTextBox;
        private System.Windows.Forms.RadioButton m_ElevationRangeRadioButton;
        private System.Windows.Forms.Panel m_UsePanel;
        private System.Windows.Forms.RadioButton m_SegmentRadioButton;
        private System.Windows.Forms.RadioButton m_ChainRadioButton;
        private System.Windows.Forms.Panel m_HostLineSelectionPanel;
        private System.Windows.Forms.RadioButton m_UseExistingHostLineRadioButton;
        private System.Windows.Forms.RadioButton m_DrawHostLineRadioButton;
        private System.Windows.Forms.Label m_EndingElevationRangeLabel;
        private System.Windows.Forms.TextBox m_EndingElevationRangeTextBox;
        private System.Windows.Forms.Label m_GradeLabel;
        private System.Windows.Forms.TextBox m_GradeTextBox;
        private System.Windows.Forms.RadioButton m_GradeRadioButton;
        private System.Windows.Forms.Label m_GradeBeginningElevationLabel;
        private System.Windows.Forms.TextBox m_GradeBeginningElevationTextBox;
        private System.Windows.Forms.Label m_LinearIntervalLabel;
        private System.Windows.Forms.TextBox m_LinearIntervalTextBox;
        private System.Windows.Forms.Button m_PickInRevitButton;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocateSiteFeatureLineComponentForm));
            m_BeginningElevationRangeLabel = new System.Windows.Forms.Label();
            m_BeginningElevationRangeTextBox = new System.Windows.Forms.TextBox();
            m_MoveablePanel = new System.Windows.Forms.Panel();
            m_CloseButton = new System.Windows.Forms.Button();
            m_InsertButton = new System.Windows.Forms.Button();
            m_CreateCopyCheckBox = new System.Windows.Forms.CheckBox();
            m_RadiusLabel = new System.Windows.Forms.Label();
            m_RadiusTextBox = new System.Windows.Forms.TextBox();
            m_RelativeElevationRadioButton = new System.Windows.Forms.RadioButton();
            m_RelativeElevationLabel = new System.Windows.Forms.Label();
            m_RelativeElevationTextBox = new System.Windows.Forms.TextBox();
            m_ElevationRangeRadioButton = new System.Windows.Forms.RadioButton();
            m_UsePanel = new System.Windows.Forms.Panel();
            m_SegmentRadioButton = new System.Windows.Forms.RadioButton();
            m_ChainRadioButton = new System.Windows.Forms.RadioButton();
            m_HostLineSelectionPanel = new System.Windows.Forms.Panel();
            m_UseExistingHostLineRadioButton = new System.Windows.Forms.RadioButton();
            m_DrawHostLineRadioButton = new System.Windows.Forms.RadioButton();
            m_EndingElevationRangeLabel = new System.Windows.Forms.Label();
            m_EndingElevationRangeTextBox = new System.Windows.Forms.TextBox();
            m_GradeLabel = new System.Windows.Forms.Label();
            m_GradeTextBox = new System.Windows.Forms.TextBox();
            m_GradeRadioButton = new System.Windows.Forms.RadioButton();
            m_GradeBeginningElevationLabel = new System.Windows.Forms.Label();
            m_GradeBeginningElevationTextBox = new System.Windows.Forms.TextBox();
            m_LinearIntervalLabel = new System.Windows.Forms.Label();
            m_LinearIntervalTextBox = new System.Windows.Forms.TextBox();
            m_PickInRevitButton = new System.Windows.Forms.Button();
            m_MoveablePanel.SuspendLayout();
            m_UsePanel.SuspendLayout();
            m_HostLineSelectionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BeginningElevationRangeLabel
            // 
            m_BeginningElevationRangeLabel.AutoSize = true;
            m_BeginningElevationRangeLabel.Enabled = false;
            m_BeginningElevationRangeLabel.Location = new System.Drawing.Point(30, 113);
            m_BeginningElevationRangeLabel.Name = "m_BeginningElevationRangeLabel";
            m_BeginningElevationRangeLabel.Size = new System.Drawing.Size(104, 13);
            m_BeginningElevationRangeLabel.TabIndex = 7;
            m_BeginningElevationRangeLabel.Text = "Beginning Elevation:";
            // 
            // m_BeginningElevationRangeTextBox
            // 
            m_BeginningElevationRangeTextBox.Enabled = false;
            m_BeginningElevationRangeTextBox.Location = new System.Drawing.Point(156, 110);
            m_BeginningElevationRangeTextBox.Name = "m_BeginningElevationRangeTextBox";
            m_BeginningElevationRangeTextBox.Size = new System.Drawing.Size(100, 20);
            m_BeginningElevationRangeTextBox.TabIndex = 8;
            m_BeginningElevationRangeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnBeginningElevationRangeKeyDown);
            m_BeginningElevationRangeTextBox.Leave += new System.EventHandler(this.OnBeginningElevationRangeTextBoxLeave);
            m_BeginningElevationRangeTextBox.Enter += new System.EventHandler(this.OnElevationTextBoxEnter);
            m_BeginningElevationRangeTextBox.LostFocus += new System.EventHandler(this.OnElevationTextBoxLostFocus);
            // 
            // m_MoveablePanel
            // 
            m_MoveablePanel.Controls.Add(m_CloseButton);
            m_MoveablePanel.Controls.Add(m_InsertButton);
            m_MoveablePanel.Location = new System.Drawing.Point(12, 304);
            m_MoveablePanel.Name = "m_MoveablePanel";
            m_MoveablePanel.Size = new System.Drawing.Size(476, 23);
            m_MoveablePanel.TabIndex = 21;
            // 
            // m_CloseButton
            // 
            m_CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_CloseButton.Location = new System.Drawing.Point(400, 0);
            m_CloseButton.Name = "m_CloseButton";
            m_CloseButton.Size = new System.Drawing.Size(76, 23);
            m_CloseButton.TabIndex = 1;
            m_CloseButton.Text = "&Cancel";
            m_CloseButton.UseVisualStyleBackColor = true;
            m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClick);
            // 
            // m_InsertButton
            // 
            m_InsertButton.Location = new System.Drawing.Point(319, 0);
            m_InsertButton.Name = "m_InsertButton";
            m_InsertButton.Size = new System.Drawing.Size(75, 23);
            m_InsertButton.TabIndex = 0;
            m_InsertButton.Text = "&Insert";
            m_InsertButton.UseVisualStyleBackColor = true;
            m_InsertButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_CreateCopyCheckBox
            // 
            m_CreateCopyCheckBox.AutoSize = true;
            m_CreateCopyCheckBox.Location = new System.Drawing.Point(12, 209);
            m_CreateCopyCheckBox.Name = "m_CreateCopyCheckBox";
            m_CreateCopyCheckBox.Size = new System.Drawing.Size(94, 17);
            m_CreateCopyCheckBox.TabIndex = 17;
            m_CreateCopyCheckBox.Text = "Create A Copy";
            m_CreateCopyCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_RadiusLabel
            // 
            m_RadiusLabel.AutoSize = true;
            m_RadiusLabel.Enabled = false;
            m_RadiusLabel.Location = new System.Drawing.Point(30, 281);
            m_RadiusLabel.Name = "m_RadiusLabel";
            m_RadiusLabel.Size = new System.Drawing.Size(43, 13);
            m_RadiusLabel.TabIndex = 19;
            m_RadiusLabel.Text = "Radius:";
            // 
            // m_RadiusTextBox
            // 
            m_RadiusTextBox.Enabled = false;
            m_RadiusTextBox.Location = new System.Drawing.Point(219, 278);
            m_RadiusTextBox.Name = "m_RadiusTextBox";
            m_RadiusTextBox.Size = new System.Drawing.Size(100, 20);
            m_RadiusTextBox.TabIndex = 20;
            m_RadiusTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRadiusKeyDown);
            m_RadiusTextBox.Leave += new System.EventHandler(this.OnRadiusTextBoxLeave);
            // 
            // m_RelativeElevationRadioButton
            // 
            m_RelativeElevationRadioButton.AutoSize = true;
            m_RelativeElevationRadioButton.Location = new System.Drawing.Point(12, 38);
            m_RelativeElevationRadioButton.Name = "m_RelativeElevationRadioButton";
            m_RelativeElevationRadioButton.Size = new System.Drawing.Size(197, 17);
            m_RelativeElevationRadioButton.TabIndex = 3;
            m_RelativeElevationRadioButton.Text = "&Relative Elevation from Toposurface";
            m_RelativeElevationRadioButton.UseVisualStyleBackColor = true;
            m_RelativeElevationRadioButton.CheckedChanged += new System.EventHandler(this.OnElevationSelectionOptionChecked);
            // 
            // m_RelativeElevationLabel
            // 
            m_RelativeElevationLabel.AutoSize = true;
            m_RelativeElevationLabel.Enabled = false;
            m_RelativeElevationLabel.Location = new System.Drawing.Point(30, 64);
            m_RelativeElevationLabel.Name = "m_RelativeElevationLabel";
            m_RelativeElevationLabel.Size = new System.Drawing.Size(54, 13);
            m_RelativeElevationLabel.TabIndex = 4;
            m_RelativeElevationLabel.Text = "Elevation:";
            // 
            // m_RelativeElevationTextBox
            // 
            m_RelativeElevationTextBox.Enabled = false;
            m_RelativeElevationTextBox.Location = new System.Drawing.Point(156, 61);
            m_RelativeElevationTextBox.Name = "m_RelativeElevationTextBox";
            m_RelativeElevationTextBox.Size = new System.Drawing.Size(100, 20);
            m_RelativeElevationTextBox.TabIndex = 5;
            m_RelativeElevationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRelativeElevationKeyDown);
            m_RelativeElevationTextBox.Leave += new System.EventHandler(this.OnRelativeElevationTextBoxLeave);
            // 
            // m_ElevationRangeRadioButton
            // 
            m_ElevationRangeRadioButton.AutoSize = true;
            m_ElevationRangeRadioButton.Location = new System.Drawing.Point(12, 87);
            m_ElevationRangeRadioButton.Name = "m_ElevationRangeRadioButton";
            m_ElevationRangeRadioButton.Size = new System.Drawing.Size(104, 17);
            m_ElevationRangeRadioButton.TabIndex = 6;
            m_ElevationRangeRadioButton.Text = "&Elevation Range";
            m_ElevationRangeRadioButton.UseVisualStyleBackColor = true;
            m_ElevationRangeRadioButton.CheckedChanged += new System.EventHandler(this.OnElevationSelectionOptionChecked);
            // 
            // m_UsePanel
            // 
            m_UsePanel.Controls.Add(m_SegmentRadioButton);
            m_UsePanel.Controls.Add(m_ChainRadioButton);
            m_UsePanel.Location = new System.Drawing.Point(12, 186);
            m_UsePanel.Name = "m_UsePanel";
            m_UsePanel.Size = new System.Drawing.Size(476, 18);
            m_UsePanel.TabIndex = 16;
            // 
            // m_SegmentRadioButton
            // 
            m_SegmentRadioButton.AutoSize = true;
            m_SegmentRadioButton.Location = new System.Drawing.Point(0, 0);
            m_SegmentRadioButton.Name = "m_SegmentRadioButton";
            m_SegmentRadioButton.Size = new System.Drawing.Size(67, 17);
            m_SegmentRadioButton.TabIndex = 0;
            m_SegmentRadioButton.Text = "&Segment";
            m_SegmentRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_ChainRadioButton
            // 
            m_ChainRadioButton.AutoSize = true;
            m_ChainRadioButton.Checked = true;
            m_ChainRadioButton.Location = new System.Drawing.Point(207, 0);
            m_ChainRadioButton.Name = "m_ChainRadioButton";
            m_ChainRadioButton.Size = new System.Drawing.Size(52, 17);
            m_ChainRadioButton.TabIndex = 1;
            m_ChainRadioButton.TabStop = true;
            m_ChainRadioButton.Text = "&Chain";
            m_ChainRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_HostLineSelectionPanel
            // 
            m_HostLineSelectionPanel.Controls.Add(m_UseExistingHostLineRadioButton);
            m_HostLineSelectionPanel.Controls.Add(m_DrawHostLineRadioButton);
            m_HostLineSelectionPanel.Location = new System.Drawing.Point(12, 232);
            m_HostLineSelectionPanel.Name = "m_HostLineSelectionPanel";
            m_HostLineSelectionPanel.Size = new System.Drawing.Size(476, 41);
            m_HostLineSelectionPanel.TabIndex = 18;
            // 
            // m_UseExistingHostLineRadioButton
            // 
            m_UseExistingHostLineRadioButton.AutoSize = true;
            m_UseExistingHostLineRadioButton.Location = new System.Drawing.Point(0, 0);
            m_UseExistingHostLineRadioButton.Name = "m_UseExistingHostLineRadioButton";
            m_UseExistingHostLineRadioButton.Size = new System.Drawing.Size(146, 17);
            m_UseExistingHostLineRadioButton.TabIndex = 0;
            m_UseExistingHostLineRadioButton.Text = "&Use an Existing Host Line";
            m_UseExistingHostLineRadioButton.UseVisualStyleBackColor = true;
            m_UseExistingHostLineRadioButton.CheckedChanged += new System.EventHandler(this.OnHostLineSelectionOptionChecked);
            // 
            // m_DrawHostLineRadioButton
            // 
            m_DrawHostLineRadioButton.AutoSize = true;
            m_DrawHostLineRadioButton.Location = new System.Drawing.Point(0, 23);
            m_DrawHostLineRadioButton.Name = "m_DrawHostLineRadioButton";
            m_DrawHostLineRadioButton.Size = new System.Drawing.Size(228, 17);
            m_DrawHostLineRadioButton.TabIndex = 1;
            m_DrawHostLineRadioButton.Text = "&Draw Host Line (Click Escape to Complete)";
            m_DrawHostLineRadioButton.UseVisualStyleBackColor = true;
            m_DrawHostLineRadioButton.CheckedChanged += new System.EventHandler(this.OnHostLineSelectionOptionChecked);
            // 
            // m_EndingElevationRangeLabel
            // 
            m_EndingElevationRangeLabel.AutoSize = true;
            m_EndingElevationRangeLabel.Enabled = false;
            m_EndingElevationRangeLabel.Location = new System.Drawing.Point(262, 113);
            m_EndingElevationRangeLabel.Name = "m_EndingElevationRangeLabel";
            m_EndingElevationRangeLabel.Size = new System.Drawing.Size(90, 13);
            m_EndingElevationRangeLabel.TabIndex = 9;
            m_EndingElevationRangeLabel.Text = "Ending Elevation:";
            // 
            // m_EndingElevationRangeTextBox
            // 
            m_EndingElevationRangeTextBox.Enabled = false;
            m_EndingElevationRangeTextBox.Location = new System.Drawing.Point(388, 110);
            m_EndingElevationRangeTextBox.Name = "m_EndingElevationRangeTextBox";
            m_EndingElevationRangeTextBox.Size = new System.Drawing.Size(100, 20);
            m_EndingElevationRangeTextBox.TabIndex = 10;
            m_EndingElevationRangeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEndingElevationRangeKeyDown);
            m_EndingElevationRangeTextBox.Leave += new System.EventHandler(this.OnEndingElevationRangeTextBoxLeave);
            m_EndingElevationRangeTextBox.Enter += new System.EventHandler(this.OnElevationTextBoxEnter);
            m_EndingElevationRangeTextBox.LostFocus += new System.EventHandler(this.OnElevationTextBoxLostFocus);
            // 
            // m_GradeLabel
            // 
            m_GradeLabel.AutoSize = true;
            m_GradeLabel.Enabled = false;
            m_GradeLabel.Location = new System.Drawing.Point(262, 163);
            m_GradeLabel.Name = "m_GradeLabel";
            m_GradeLabel.Size = new System.Drawing.Size(39, 13);
            m_GradeLabel.TabIndex = 14;
            m_GradeLabel.Text = "Grade:";
            // 
            // m_GradeTextBox
            // 
            m_GradeTextBox.Enabled = false;
            m_GradeTextBox.Location = new System.Drawing.Point(388, 160);
            m_GradeTextBox.Name = "m_GradeTextBox";
            m_GradeTextBox.Size = new System.Drawing.Size(100, 20);
            m_GradeTextBox.TabIndex = 15;
            m_GradeTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGradeKeyDown);
            m_GradeTextBox.Leave += new System.EventHandler(this.OnGradeTextBoxLeave);
            // 
            // m_GradeRadioButton
            // 
            m_GradeRadioButton.AutoSize = true;
            m_GradeRadioButton.Location = new System.Drawing.Point(12, 137);
            m_GradeRadioButton.Name = "m_GradeRadioButton";
            m_GradeRadioButton.Size = new System.Drawing.Size(54, 17);
            m_GradeRadioButton.TabIndex = 11;
            m_GradeRadioButton.Text = "&Grade";
            m_GradeRadioButton.UseVisualStyleBackColor = true;
            m_GradeRadioButton.CheckedChanged += new System.EventHandler(this.OnElevationSelectionOptionChecked);
            // 
            // m_GradeBeginningElevationLabel
            // 
            m_GradeBeginningElevationLabel.AutoSize = true;
            m_GradeBeginningElevationLabel.Enabled = false;
            m_GradeBeginningElevationLabel.Location = new System.Drawing.Point(30, 163);
            m_GradeBeginningElevationLabel.Name = "m_GradeBeginningElevationLabel";
            m_GradeBeginningElevationLabel.Size = new System.Drawing.Size(104, 13);
            m_GradeBeginningElevationLabel.TabIndex = 12;
            m_GradeBeginningElevationLabel.Text = "Beginning Elevation:";
            // 
            // m_GradeBeginningElevationTextBox
            // 
            m_GradeBeginningElevationTextBox.Enabled = false;
            m_GradeBeginningElevationTextBox.Location = new System.Drawing.Point(156, 160);
            m_GradeBeginningElevationTextBox.Name = "m_GradeBeginningElevationTextBox";
            m_GradeBeginningElevationTextBox.Size = new System.Drawing.Size(100, 20);
            m_GradeBeginningElevationTextBox.TabIndex = 13;
            m_GradeBeginningElevationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnGradeBeginningElevationKeyDown);
            m_GradeBeginningElevationTextBox.Leave += new System.EventHandler(this.OnGradeBeginningElevationTextBoxLeave);
            m_GradeBeginningElevationTextBox.Enter += new System.EventHandler(this.OnElevationTextBoxEnter);
            m_GradeBeginningElevationTextBox.LostFocus += new System.EventHandler(this.OnElevationTextBoxLostFocus);
            // 
            // m_LinearIntervalLabel
            // 
            m_LinearIntervalLabel.AutoSize = true;
            m_LinearIntervalLabel.Location = new System.Drawing.Point(9, 15);
            m_LinearIntervalLabel.Name = "m_LinearIntervalLabel";
            m_LinearIntervalLabel.Size = new System.Drawing.Size(104, 13);
            m_LinearIntervalLabel.TabIndex = 0;
            m_LinearIntervalLabel.Text = "Linear Point Interval:";
            // 
            // m_LinearIntervalTextBox
            // 
            m_LinearIntervalTextBox.Location = new System.Drawing.Point(156, 12);
            m_LinearIntervalTextBox.Name = "m_LinearIntervalTextBox";
            m_LinearIntervalTextBox.Size = new System.Drawing.Size(100, 20);
            m_LinearIntervalTextBox.TabIndex = 1;
            m_LinearIntervalTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnLinearIntervalKeyDown);
            m_LinearIntervalTextBox.Leave += new System.EventHandler(this.OnLinearIntervalTextBoxLeave);
            // 
            // m_PickInRevitButton
            // 
            m_PickInRevitButton.Enabled = false;
            m_PickInRevitButton.Image = (System.Drawing.Image)resources.GetObject("m_PickInRevitButton.Image");
            m_PickInRevitButton.Location = new System.Drawing.Point(464, 12);
            m_PickInRevitButton.Name = "m_PickInRevitButton";
            m_PickInRevitButton.Size = new System.Drawing.Size(24, 20);
            m_PickInRevitButton.TabIndex = 2;
            m_PickInRevitButton.TabStop = false;
            m_PickInRevitButton.UseVisualStyleBackColor = true;
            m_PickInRevitButton.Click += new System.EventHandler(this.OnPickInRevitButtonClick);
            // 
            // LocateSiteFeatureLineComponentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 335);
            this.Controls.Add(m_PickInRevitButton);
            this.Controls.Add(m_LinearIntervalLabel);
            this.Controls.Add(m_LinearIntervalTextBox);
            this.Controls.Add(m_GradeLabel);
            this.Controls.Add(m_GradeTextBox);
            this.Controls.Add(m_GradeRadioButton);
            this.Controls.Add(m_GradeBeginningElevationLabel);
            this.Controls.Add(m_GradeBeginningElevationTextBox);
            this.Controls.Add(m_EndingElevationRangeLabel);
            this.Controls.Add(m_EndingElevationRangeTextBox);
            this.Controls.Add(m_HostLineSelectionPanel);
            this.Controls.Add(m_UsePanel);
            this.Controls.Add(m_ElevationRangeRadioButton);
            this.Controls.Add(m_RelativeElevationLabel);
            this.Controls.Add(m_RelativeElevationTextBox);
            this.Controls.Add(m_RelativeElevationRadioButton);
            this.Controls.Add(m_RadiusLabel);
            this.Controls.Add(m_RadiusTextBox);
            this.Controls.Add(m_CreateCopyCheckBox);
            this.Controls.Add(m_MoveablePanel);
            this.Controls.Add(m_BeginningElevationRangeLabel);
            this.Controls.Add(m_BeginningElevationRangeTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LocateSiteFeatureLineComponentForm";
            this.Text = "Locate Feature Line";
            this.Shown += new System.EventHandler(this.OnLocateSiteFeatureLineComponentFormShown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLocateSiteComponentClosing);
            m_MoveablePanel.ResumeLayout(false);
            m_UsePanel.ResumeLayout(false);
            m_UsePanel.PerformLayout();
            m_HostLineSelectionPanel.ResumeLayout(false);
            m_HostLineSelectionPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            AcceptButton = m_InsertButton;
            CancelButton = m_CloseButton;
        }

        #endregion
    }
}
