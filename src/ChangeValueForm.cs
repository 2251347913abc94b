/*
 * Shows a small dialog where the user sees a current value and types a replacement. The value is
 * either a unit value (length, angle or plain number) formatted with the document's unit settings,
 * or a plain integer. Each constructor fills the labels, records the value kind, and calls the
 * matching InitializeControls overload, which writes the current value into both the read-only
 * label and the edit box. While editing, leaving the box or pressing Enter reformats unit text
 * through the RevitGeometry conversions. After an OK close, the caller reads NewUnitFieldValue or
 * NewIntegerFieldValue, which parse the box text again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;

namespace DraviLix
{
    public partial class ChangeValueForm : BaseDialog
    {
        /// <summary>
        /// Unit settings come from the document in the unit-value constructor. The integer
        /// constructor sets only m_Units, so the members that read the other fields are reached
        /// only in unit mode: the double overload of InitializeControls and FormatNewFieldValue
        /// past its early return.
        /// </summary>
        private Units m_Units;
        private FormatOptions m_FormatOptions;
        private DisplayUnit m_DisplayUnitSystem;
        private UnitSymbolType m_UnitSymbolType;
        private UnitType m_UnitType;
        private DecimalSymbol m_DecimalSymbolType;
        /// <summary>
        /// m_bIsUnitValue decides whether FormatNewFieldValue reformats the text. m_bIsRatioValue
        /// shows or hides the "1 :" prefix labels and, in unit mode, decides whether the layout is
        /// shifted left.
        /// </summary>
        private bool m_bIsUnitValue;
        private bool m_bIsRatioValue;

        /// <summary>
        /// Unit-value constructor: looks up the format options for _UnitType and the decimal
        /// symbol, then shows _dCurrentValue formatted with them. It always clears m_bIsRatioValue,
        /// so unit values always get the narrowed layout.
        /// </summary>
        public ChangeValueForm(Document _Document, String _strFormTitle, String _strCurrentValueLabel, 
                                String _strNewValueLabel, Double _dCurrentValue, UnitType _UnitType, String _contextID)
        {
            InitializeComponent();

            this.Text = _strFormTitle;
            m_CurrentValueLabel.Text = _strCurrentValueLabel;
            m_NewValueLabel.Text = _strNewValueLabel;
            m_UnitType = _UnitType;
            m_FormatOptions = _Document.GetUnits().GetFormatOptions(m_UnitType);
            m_DisplayUnitSystem = _Document.DisplayUnitSystem;

            try
            {
                // gets the UnitSymbol - the unit symbol can be undefined.  If undefined, an exception
                // is thrown.  Then set the symbol to no_symbol
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }
            
            m_DecimalSymbolType = _Document.GetUnits().DecimalSymbol;
            ContextualHelpID = _contextID;
            m_bIsUnitValue = true;
            m_bIsRatioValue = false;
            m_Units = _Document.GetUnits();
            // Must run last, because the formatting it does reads m_FormatOptions,
            // m_UnitSymbolType and m_Units, which are set above.
            InitializeControls(_dCurrentValue);
        }

        /// <summary>
        /// Integer constructor: no format options are read, and m_bIsUnitValue is false, so edits
        /// are never reformatted. The text is only parsed later by NewIntegerFieldValue.
        /// </summary>
        public ChangeValueForm(Document _Document, String _strFormTitle, String _strCurrentValueLabel,
                                String _strNewValueLabel, Int32 _nCurrentValue, Boolean _bIsRatioValue, String _contextID)
        {
            InitializeComponent();

            this.Text = _strFormTitle;
            m_CurrentValueLabel.Text = _strCurrentValueLabel;
            m_NewValueLabel.Text = _strNewValueLabel;
            ContextualHelpID = _contextID;
            m_bIsUnitValue = false;
            m_bIsRatioValue = _bIsRatioValue;
            m_Units = _Document.GetUnits();
            InitializeControls(_nCurrentValue);
        }

        private void InitializeControls(Double _dCurrentValue)
        {
            String strCurrentValue = String.Empty;
            this.GetDialogPosition();

            // The current value is formatted once and copied into both the label and the edit box,
            // so the box starts with the same text the user sees as current.
            RevitGeometry.Units_ConvertDoubleToString(_dCurrentValue, m_FormatOptions.DisplayUnits,
                                                m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units,
                                                ref strCurrentValue, true);

            m_CurrentFieldLabel.Text = strCurrentValue;
            m_NewFieldTextBox.Text = strCurrentValue;

            m_CurrentValueRatioLabel.Visible = m_bIsRatioValue;
            m_NewValueRatioLabel.Visible = m_bIsRatioValue;

            
            // Without the ratio prefix, the value label, the text box and both buttons slide left
            // by the ratio label's width, and the form narrows by the same amount. If that width
            // stays at its designer size of 19, the value label moves from x 133 to 114, the text
            // box from 136 to 117, OK from 200 to 181 and Cancel from 281 to 262.
            if (m_bIsRatioValue == false)
            {
                // Need to move the current and new labels and text box to the left
                // and resize the dialog


                Point CurrentLocation;
                Point NewTextLocation;
                Point OKLocation;
                Point CancelLocation;

                CurrentLocation = m_CurrentFieldLabel.Location;
                CurrentLocation.X -= m_CurrentValueRatioLabel.Width;
                m_CurrentFieldLabel.Location = CurrentLocation;

                NewTextLocation = m_NewFieldTextBox.Location;
                NewTextLocation.X -= m_CurrentValueRatioLabel.Width;
                m_NewFieldTextBox.Location = NewTextLocation;

                OKLocation = m_OKButton.Location;
                OKLocation.X -= m_CurrentValueRatioLabel.Width;
                m_OKButton.Location = OKLocation;

                CancelLocation = m_CancelButton.Location;
                CancelLocation.X -= m_CurrentValueRatioLabel.Width;
                m_CancelButton.Location = CancelLocation;

                // Set the Change Value to not include the ratioLabel
                Size MyNewSize = this.Size;
                // Cancel's right edge moves left by the same amount the form narrows, so the 12
                // pixel margin beside it is kept: 262 + 75 = 337 against a client width of 349.
                MyNewSize.Width -= m_CurrentValueRatioLabel.Width;
                Size = MyNewSize;

            }
            
        }

        private void InitializeControls(Int32 _nCurrentValue)
        {
            this.GetDialogPosition();

            // The integer is shown as plain digits, with no unit formatting and no change to the
            // layout.
            m_CurrentFieldLabel.Text = Convert.ToString(_nCurrentValue);

            m_NewFieldTextBox.Text = Convert.ToString(_nCurrentValue);
        }

        private void OnOKButtonClick(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller of ShowDialog tell OK from Cancel.
            // OnChangeValueClosing still runs on either path.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void OnNewFieldTextBoxLeave(object sender, EventArgs e)
        {
            // Runs whenever focus moves off the box, such as to another control, so the typed text
            // is put back into display format.
            FormatNewFieldValue();
        }

        private void OnNewFieldTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a bare Enter reformats. Shift+Enter or
            // Ctrl+Enter do not.
            if (e.KeyData == Keys.Enter)
            {
                FormatNewFieldValue();
            }
        }

        /// <summary>
        /// Parses the box text for the current unit type and, on success, writes it back using the
        /// document's display units, accuracy and symbol. On failure, or for any unit type other
        /// than length, angle or number, the text is left as typed and focus returns to the box.
        /// </summary>
        private void FormatNewFieldValue()
        {
            // only handle unit values - integer values are just returned from the form
            if (m_bIsUnitValue == false)
            {
                return;
            }

            String strNewValue = String.Empty;
            Double dNewValue = 0.0;
            bool bValueOK = false;


            switch (m_UnitType)
            {
                case UnitType.UT_Length:
                    bValueOK = RevitGeometry.Units_ConvertStringToDouble(m_NewFieldTextBox.Text, m_Units,
                                                        m_UnitType, ref dNewValue);
                    if (bValueOK == true)
                    {
                        RevitGeometry.Units_ConvertDoubleToString(dNewValue, m_FormatOptions.DisplayUnits,
                                                            m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units,
                                                            ref strNewValue, true);
                    }
                    break;

                // Angles take their own route: the text is converted to radians and then back to
                // an angle string. Only a zero return from the string conversion marks the value
                // as good.
                case UnitType.UT_Angle:
                    dNewValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_NewFieldTextBox.Text);
                    if (RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_FormatOptions.DisplayUnits, dNewValue,
                                                                    m_FormatOptions.Accuracy, m_UnitSymbolType, m_DecimalSymbolType, 
                                                                    ref strNewValue) == 0)
                    {
                        bValueOK = true;
                    }
                    break;

                case UnitType.UT_Number:
                    bValueOK = RevitGeometry.Units_ConvertStringToDouble(m_NewFieldTextBox.Text, m_Units,
                                                        m_UnitType, ref dNewValue);
                    if (bValueOK == true)
                    {
                        RevitGeometry.Units_ConvertDoubleToString(dNewValue, m_FormatOptions.DisplayUnits,
                                                            m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units,
                                                            ref strNewValue, true);
                    }
                    break;

                default:
                    break;
            }



            if (bValueOK == true)
            {
                m_NewFieldTextBox.Text = strNewValue;
            }
            else
            {
                m_NewFieldTextBox.Focus();
            }
            
        }

        /// <summary>
        /// Fires for OK, Cancel and the window's close box alike, so the dialog position is stored
        /// however the form is dismissed.
        /// </summary>
        private void OnChangeValueClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }


        /// <summary>
        /// Parses the box text again rather than reusing a stored result, so it reflects whatever
        /// the box holds when it is read. An empty box, or a unit type other than length, angle or
        /// number, yields 0.0.
        /// </summary>
        public Double NewUnitFieldValue
        {
            get
            {
                Double dNewValue = 0.0;

                if (m_NewFieldTextBox.Text != String.Empty)
                {
                    switch (m_UnitType)
                    {
                        case UnitType.UT_Length:
                            RevitGeometry.Units_ConvertStringToDouble(m_NewFieldTextBox.Text, m_Units,
                                                                m_UnitType, ref dNewValue);
                            break;

                        case UnitType.UT_Angle:
                            dNewValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_NewFieldTextBox.Text);
                            break;

                        case UnitType.UT_Number:
                            RevitGeometry.Units_ConvertStringToDouble(m_NewFieldTextBox.Text, m_Units,
                                                                m_UnitType, ref dNewValue);
                            break;

                        default:
                            break;

                    }
                }

                return dNewValue;
            }
        }

        /// <summary>
        /// An empty box gives 0. Any other text goes through Convert.ToInt32, which throws
        /// FormatException for text that is not an integer and OverflowException for a value
        /// outside the Int32 range, since integer input is never checked while editing.
        /// </summary>
        public Int32 NewIntegerFieldValue
        {
            get
            {

                Int32 nNewValue = 0;

                if (m_NewFieldTextBox.Text != String.Empty)
                {
                    nNewValue = Convert.ToInt32(m_NewFieldTextBox.Text);
                }
                return nNewValue;
            }


        }
    }
}
