/*
 * Validates and normalizes one edited row of the dialog's parameter list for a street family. The
 * row's first subitem names the parameter and the second holds the typed text. The header is
 * compared case-insensitively against localized resource strings in a fixed order, and only the
 * first match decides the rule. Length values are parsed in the form's units (m_Units), checked
 * against a lower bound, and written back formatted with m_FormatOptions and m_UnitSymbolType; the
 * angle value uses the form's angular settings instead. Bad input raises an error box and either
 * clears the cell or substitutes a bound, and most rejections also make the row current and focus
 * it; unmatched headers are left untouched.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DraviLix
{
    /// <summary>
    /// This dialog displays a list of parameters and their values for a newly created or edited family. 
    /// </summary>
    public partial class AddModifyFamilyForm : BaseDialog
    {
        /// <summary>
        /// Handles various edge-cases when a street parameter is changed.
        /// </summary>
        private void HandleStreet(int _nChangedIndex)
        {
            // Only one branch runs per call, so every branch starts with this at 0.0. It is passed
            // by ref to the parsing helpers and then holds the parsed number that is checked and
            // reformatted.
            double dNewParam = 0.0;
            // These two reads sit outside every try block, so _nChangedIndex must be a valid row
            // index and the row must have at least two subitems, or the indexer throws straight to
            // the caller.
            string headerText = this.m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;
            // The raw text is kept in a local because most numeric branches reuse it as the ref
            // target of the formatting call, replacing the user's text with the normalized form
            // before it is written back.
            string paramValue = this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;

            // Type Name Check:
            if (string.Compare(EPShared.LocalRM.GetString("TypeNameGenericModelFamilyParameter"), headerText, true) == 0)
            {
                // When CheckForSpecialCharacter returns true the name is rejected outright;
                // nothing is trimmed or repaired, and the user must type a new name.
                if (CheckForSpecialCharacter(paramValue))
                {
                    // The message is built from two localized fragments with the literal list of
                    // disallowed characters on its own line between them, so translators only
                    // supply the text before and after the list.
                    string Msg = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") +
                        "\n\":{}[]|;<>?`~\n" +
                        EPShared.LocalRM.GetString("_InvalidTypeNameMessage");
                    // The same localized "Error" caption and error icon are used by most message
                    // boxes below, so all of the dialog's validation failures look alike.
                    RevitMessageBox.Show(Msg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    
                    // Clearing the cell, making the row current and then focusing it is the
                    // rejection pattern repeated through this method, so the user is placed back
                    // on the row with no stale value left in it.
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Number of Lanes Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetNumberOfLanesParameter"), headerText, true) == 0)
            {
                // Both failure paths below end the same way: the lanes message, a cleared cell and
                // a refocused row. They differ only in whether the text parsed at all.
                try
                {
                    // Convert.ToInt32 throws FormatException for text such as "2.5" or "abc" and
                    // OverflowException beyond the int range, and both end in the catch. A null
                    // string converts to 0, which the next check rejects.
                    int nValue = Convert.ToInt32(paramValue);
                    // Zero and negative counts are rejected, so "0" or "-1" clear the cell while
                    // "3" is accepted. An accepted count is left exactly as typed, with no
                    // reformatting.
                    if (nValue <= 0)
                    {
                        // Unlike most message boxes in this method, this call passes no icon.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidNumberOfLanesMessage"), EPShared.LocalRM.GetString("Error"));
                        
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                }
                catch (Exception)
                {
                    // This message is the same one used for a non-positive count, so the user
                    // cannot tell a parse failure from an out-of-range number.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidNumberOfLanesMessage"), EPShared.LocalRM.GetString("Error"));
                    
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
            
            // Lane Width Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetLaneWidthParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    // Text that cannot be read as a length is expected to surface as an exception,
                    // which the catch turns into the generic invalid-input message and an empty
                    // cell.
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // The bound is 1.0 in the units returned by the parse, compared with a plain
                    // less-than. A value exactly equal to 1.0 passes, and anything smaller is
                    // replaced.
                    if (dNewParam < 1.0)
                    {
                        string MinimumValue = string.Empty;
                        // The bound is formatted with the same display units, accuracy and symbol
                        // type as accepted values, so the message and the cell show it the way
                        // every other length in the list is shown.
                        RevitGeometry.Units_ConvertDoubleToString(1.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        // The message is assembled from the "need valid input for" fragment, the
                        // localized parameter name and the "minimum value is" fragment followed by
                        // the formatted bound.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetLaneWidthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // A too-small width is not cleared; the cell is set to the minimum, so the
                        // row still holds a usable value after the error.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = MinimumValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // An accepted value is round-tripped through number and back to text, so
                        // what the user typed is replaced by its canonical formatted form before
                        // it is stored in the cell.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // Any exception from parsing or formatting ends here with a generic message
                    // that does not name the parameter, unlike the bound violation above.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Pavement Depth Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetPavementDepthParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // The test is RevitDefines.LT against RevitDefines.EPC_FOOT_PER_INCH rather
                    // than the plain less-than used for lane width, so pavement depth has a
                    // different lower bound and comparison.
                    if (RevitDefines.LT(dNewParam, RevitDefines.EPC_FOOT_PER_INCH))
                    {
                        string MinimumValue = string.Empty;
                        // The bound passed for formatting is the same constant used in the test
                        // above, so the message names exactly the value the cell is reset to.
                        RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);
                        
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetPavementDepthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // As with lane width, the rejected depth is replaced by the formatted
                        // minimum rather than cleared.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = MinimumValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // The accepted depth is reformatted into paramValue and shown in the
                        // display units.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // Exceptions from either conversion clear the cell and refocus the row.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Base Surface Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetBaseSurfaceParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // Zero is allowed and only negative values fail, compared with a plain
                    // less-than against 0.0.
                    if (dNewParam < 0.0)
                    {
                        string MinimumValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetBaseSurfaceParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
 
                        // A negative value is clamped to zero and then falls through to the shared
                        // formatting below, so the cell shows a formatted zero. This path does not
                        // refocus the row, unlike the other bound checks.
                        dNewParam = 0.0;
                    }
                    // This formatting runs for both accepted and clamped values. For example, "-2"
                    // produces the error box and then a formatted zero in the cell.
                    RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                }
                catch (Exception)
                {
                    // A parse or format exception clears the cell instead of writing zero, so bad
                    // text and negative numbers leave different results.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Subbase Surface Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetSubbaseSurfaceParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // Same rule as base surface: negative values are reported, clamped to zero and
                    // written formatted without refocusing.
                    if (dNewParam < 0.0)
                    {
                        string MinimumValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetSubbaseSurfaceParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
 
                        dNewParam = 0.0;
                    }
                    // Shared tail for accepted and clamped values; only the catch below clears the
                    // cell.
                    RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                }
                catch (Exception)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Gutter Width Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetGutterWidthParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // Gutter width uses the same LT test and minimum as pavement depth.
                    if (RevitDefines.LT(dNewParam, RevitDefines.EPC_FOOT_PER_INCH))
                    {
                        // Here the minimum is formatted directly into paramValue rather than a
                        // separate local, so the user's typed text is gone and the same string
                        // feeds both the message and the cell.
                        RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetGutterWidthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + paramValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // The cell receives the formatted minimum held in paramValue by the call
                        // above.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // An accepted gutter width is normalized to the display format in place.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // Conversion failures clear the cell and refocus it.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Offset Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetCurbOffsetParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // Curb offset accepts zero and rejects only negatives. Unlike base and subbase
                    // surface, a rejection writes the formatted zero and refocuses the row instead
                    // of falling through.
                    if (dNewParam < 0.0)
                    {
                        string MinimumValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetCurbOffsetParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // The formatted zero from the call above replaces the negative entry.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = MinimumValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // Accepted offsets, including zero, are reformatted before being stored.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // A parse or format exception clears the cell.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Curb Width Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetCurbWidthParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // Curb width shares the LT test and EPC_FOOT_PER_INCH minimum with pavement
                    // depth and gutter width.
                    if (RevitDefines.LT(dNewParam, RevitDefines.EPC_FOOT_PER_INCH))
                    {
                        string MinimumValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetCurbWidthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // The rejected width is replaced by the formatted minimum and the row is
                        // refocused.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = MinimumValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // Accepted widths are normalized to the display format.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // A conversion exception clears the cell instead of writing the minimum.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Height Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetCurbHeightParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // Curb height follows the same bound and flow as curb width.
                    if (RevitDefines.LT(dNewParam, RevitDefines.EPC_FOOT_PER_INCH))
                    {
                        string MinimumValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetCurbHeightParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // The formatted minimum replaces the rejected height.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = MinimumValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // An accepted height is reformatted before being stored.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // A conversion exception clears the cell and refocuses the row.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Width Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetBoulevardWidthParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);
                    // Boulevard width follows the curb offset rule: zero is allowed, negatives are
                    // replaced by a formatted zero and the row is refocused.
                    if (dNewParam < 0.0)
                    {
                        string MinimumValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("StreetBoulevardWidthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // The formatted zero replaces the negative entry.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = MinimumValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // Accepted widths, including zero, are normalized to the display format.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // A parse or format exception clears the cell.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
            
            // Surface Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetPavementSurfaceParameter"), headerText, true) == 0)
            {
                // do nothing
            }

            // Curb Material Check:
            else if (string.Compare(EPShared.LocalRM.GetString("StreetCurbMaterialParameter"), headerText, true) == 0)
            {
                // do nothing
            }

            // Cost Check:
            else if (string.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), headerText, true) == 0)
            {
                try
                {
                    // Cost is read as a plain real number through StrE_GetValidRealNumber rather
                    // than as a length, so unit settings play no part. A false result means the
                    // text was not accepted.
                    if (!RevitGeometry.StrE_GetValidRealNumber(paramValue, ref dNewParam))
                    {
                        // The message names the cost parameter, but this path only clears the
                        // cell; it does not make the row current or focus it.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    }
                    else if (dNewParam < 0.0)
                    {
                        // A negative cost is replaced with zero and no message is shown.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
                    }
                    else
                    {
                        // The {0:f2} pattern passed here is .NET's fixed-point format with two
                        // decimal places, so costs are stored as text with two decimals instead of
                        // the display-unit formatting used for lengths.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", dNewParam);
                    }
                }
                catch (Exception)
                {
                    // Only exceptions thrown while validating or formatting reach here; they clear
                    // the cell and refocus the row.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Linear Increment Check:
            else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("LinearIncrementParameter"), headerText, true) == 0)
            {
                try
                {
                    dNewParam = 0.0;
                    // The increment is parsed as a length in the form's units, like the street
                    // dimensions above.
                    RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units, UnitType.UT_Length, ref dNewParam);

                    // The bound and comparison are the same LT test against EPC_FOOT_PER_INCH used
                    // for pavement depth and the curb sizes.
                    if (RevitDefines.LT(dNewParam, RevitDefines.EPC_FOOT_PER_INCH))
                    {
                        string MinimumValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref MinimumValue, true);

                        // The message uses the bare parameter name without the "Slope_" prefix
                        // that the header match required.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("LinearIncrementParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + MinimumValue,
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // A rejected increment is replaced by the formatted minimum and the row is
                        // refocused.
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = MinimumValue;
                        this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                        this.m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                    else
                    {
                        // An accepted increment is reformatted in place before being stored.
                        RevitGeometry.Units_ConvertDoubleToString(dNewParam, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref paramValue, true);
                        this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                    }
                }
                catch (Exception)
                {
                    // A conversion exception clears the cell and refocuses the row.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }

            // Curve Increment Check:
            else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), headerText, true) == 0)
            {
                try
                {
                    // This one-degree value is overwritten at once by the conversion on the next
                    // line, so it never reaches the cell.
                    dNewParam = RevitDefines.EPC_RADIANS_PER_DEGREE;    // one degree

                    // The text is converted to radians by eplGeoE_ConvertAngleToRadians, and any
                    // exception it throws goes to the catch.
                    dNewParam = RevitGeometry.eplGeoE_ConvertAngleToRadians(paramValue);
                    // The bound is one degree in radians, tested with the same LT helper used for
                    // the lengths.
                    if (RevitDefines.LT(dNewParam, RevitDefines.EPC_RADIANS_PER_DEGREE))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CurveIncrementParameter"),
                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);

                        // A too-small increment is replaced by nine degrees, not by the one-degree
                        // bound. For example, entering half a degree shows the error and then
                        // stores nine degrees, and the row is not refocused.
                        dNewParam = 9.0 * RevitDefines.EPC_RADIANS_PER_DEGREE;
                    }

                    // Angles are formatted with the angular settings
                    // (m_AngularOptions.DisplayUnits, m_dAngularRounding, m_AngularSymbolType,
                    // m_DecimalSymbolType) instead of the length format options, for both accepted
                    // and replaced values.
                    RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dNewParam, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref paramValue);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = paramValue;
                }
                catch (Exception)
                {
                    // An unparsable angle clears the cell and refocuses the row, while an angle
                    // that is merely too small keeps the nine-degree value set above.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    this.m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    this.m_ParameterListView.CurrListItem = this.m_ParameterListView.Items[_nChangedIndex];
                    this.m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
        }
    }
}
