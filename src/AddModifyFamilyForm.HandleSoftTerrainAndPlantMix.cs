/*
 * Validates and normalizes one edited row of the parameter list view in the add/modify family
 * dialog. Each handler takes the row index, reads the parameter name from column 0 and the typed
 * value from column 1, and picks a branch by comparing the name, ignoring case, with localized
 * resource strings. Accepted values are parsed and rewritten into the cell in canonical display
 * form, using the dialog's unit, format, angular and slope settings held in fields. Rejected
 * values bring up an error box, then clear or replace the cell, make it the current item and
 * refocus it so it can be edited again. HandleSoftTerrain covers soft-terrain rows;
 * HandlePlantMixPatio first branches on m_FamilyType and ignores rows of any other family type.
 */
namespace DraviLix
{
    using Autodesk.Revit.DB;
    using System;
    using System.Windows.Forms;

    public partial class AddModifyFamilyForm : BaseDialog
    {
        /// <summary>
        /// Validates the edited soft-terrain row at _nChangedIndex, which must be a valid row index
        /// in m_ParameterListView. Only the first branch whose localized name matches is run, and a
        /// name that matches none leaves the cell unchanged.
        /// </summary>
        private void HandleSoftTerrain(int _nChangedIndex)
        {
            // Shared numeric output for whichever branch runs; the parse helpers fill it by ref.
            double result = 0;
            // Column 0 holds the display name that selects the branch, and column 1 holds the
            // value to validate and rewrite.
            string strPropertyName = m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;
            string strPropertyValue = m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;
            // The third argument of string.Compare makes the match case-insensitive, and both
            // sides come from the same resource manager, so matching follows the current UI
            // language.
            if (0 == string.Compare(EPShared.LocalRM.GetString("TypeNameGenericModelFamilyParameter"), strPropertyName, true))
            {
                // The type name is only checked for special characters; it is never reformatted,
                // so a valid name stays exactly as typed.
                if (CheckForSpecialCharacter(strPropertyValue))
                {
                    // The message places the literal list of forbidden characters between two
                    // localized fragments, each on its own line.
                    string sMessage = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") + "\n\":{}[]|;<>?`~\n" + EPShared.LocalRM.GetString("_InvalidTypeNameMessage");
                    RevitMessageBox.Show(sMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                    // Clearing the cell, making it the current item and setting focus, in that
                    // order, returns the user to the rejected row.
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                    m_ParameterListView.SetFocus(_nChangedIndex);
                    return;
                }
            }
            else if (0 == string.Compare(EPShared.LocalRM.GetString("SoftTerrainCutSlopeParameter"), strPropertyName, true)
              || 0 == string.Compare(EPShared.LocalRM.GetString("SoftTerrainFillSlopeParameter"), strPropertyName, true))
            {
                // Only space characters are trimmed from both ends; tabs and other whitespace
                // stay.
                strPropertyValue = strPropertyValue.Trim(new char[] { ' ' });
                // Seeded with the trimmed input so the cell still gets the trimmed text if parsing
                // as a slope fails.
                string strSlope = strPropertyValue;

                // The text is parsed as a slope; the slope formatter then rewrites it with the
                // current slope display unit, accuracy and symbol.
                if (RevitGeometry.Units_ConvertStringToDouble(strPropertyValue, m_Units, Autodesk.Revit.DB.UnitType.UT_Slope, ref result))
                {
                    RevitGeometry.Units_ConvertDoubleToString(result, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy, m_SlopeUnitSymbolType, m_Units, ref strSlope);
                }

                strPropertyValue = strSlope;
                // Written back on every path through this branch, formatted or just trimmed.
                m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
            }
            else if (0 == string.Compare(EPShared.LocalRM.GetString("SoftTerrainLeftOffsetWidthParameter"), strPropertyName, true)
              || 0 == string.Compare(EPShared.LocalRM.GetString("SoftTerrainRightOffsetWidthParameter"), strPropertyName, true))
            {
                // Any exception thrown while converting is caught below, and the cell is cleared
                // and refocused.
                try
                {
                    result = 0;
                    // result is reset to 0 just before the parse, so if nothing is written into it
                    // the check below sees 0.
                    RevitGeometry.Units_ConvertStringToDouble(strPropertyValue, m_Units, Autodesk.Revit.DB.UnitType.UT_Length, ref result);

                    // Negative offsets are rejected; zero is accepted.
                    if (0 > result)
                    {
                        string strValue = string.Empty;
                        // Zero is formatted with the length display options so the cell can be
                        // reset to a proper zero value, not left blank.
                        RevitGeometry.Units_ConvertDoubleToString(0.0,
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                            m_Units, ref strValue);
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidOffsetMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strValue;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                        return;
                    }

                    // An accepted offset is rewritten in length display units and accuracy so all
                    // rows show the same format.
                    RevitGeometry.Units_ConvertDoubleToString(result,
                        m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                        m_Units, ref strPropertyValue);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
                }
                catch
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                    m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
            else if (0 == string.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), strPropertyName, true))
            {
                try
                {
                    // If the text is not a real number, the cell is cleared and the method returns
                    // without refocusing the row.
                    if (!RevitGeometry.StrE_GetValidRealNumber(strPropertyValue, ref result))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        return;
                    }

                    // Negative costs are clamped to zero instead of rejected; with the f2 pattern
                    // "12.5" shows as 12.50 and "-3" as 0.00.
                    if (0 <= result)
                    {
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", result);
                    }
                    else
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
                }
                catch
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                    m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
            else if (0 == string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("LinearIncrementParameter"), strPropertyName, true))
            {
                try
                {
                    result = 0;
                    // Parsed as a length, so result is in the same internal unit as the
                    // EPC_FOOT_PER_INCH constant it is compared with.
                    RevitGeometry.Units_ConvertStringToDouble(strPropertyValue, m_Units, Autodesk.Revit.DB.UnitType.UT_Length, ref result);

                    //Linear increment should not be smaller than 1 inch
                    if (RevitDefines.LT(result, RevitDefines.EPC_FOOT_PER_INCH))
                    {
                        string strValue = string.Empty;
                        // The minimum is formatted once and used twice: it is quoted in the error
                        // message and then written into the cell, which raises the value to the
                        // minimum.
                        RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH,
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                            m_Units, ref strValue);

                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("LinearIncrementParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + strValue, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strValue;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                        return;
                    }

                    RevitGeometry.Units_ConvertDoubleToString(result,
                        m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                        m_Units, ref strPropertyValue);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
                }
                catch
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                    m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
            else if (0 == string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), strPropertyName, true))
            {
                try
                {
                    result = RevitDefines.EPC_RADIANS_PER_DEGREE;
                    // The angle text is converted to radians, the unit that the minimum check and
                    // the formatter below both use.
                    result = RevitGeometry.eplGeoE_ConvertAngleToRadians(strPropertyValue);

                    //Curve increment should not be smaller than 1 degree
                    if (RevitDefines.LT(result, RevitDefines.EPC_RADIANS_PER_DEGREE))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        // A value below the minimum is replaced by nine times the minimum, not by
                        // the minimum itself, and processing goes on so the replacement is
                        // formatted and shown.
                        result = RevitDefines.EPC_RADIANS_PER_DEGREE * 9;
                    }

                    // Formats the radians back to text with the angular display units, rounding,
                    // angle symbol and decimal symbol settings.
                    RevitGeometry.eplStrE_ConvertRadiansToAngleStr(
                        m_AngularOptions.DisplayUnits,
                        result,
                        m_dAngularRounding,
                        m_AngularSymbolType,
                        m_DecimalSymbolType,
                        ref strPropertyValue);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
                }
                catch
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                    m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
        }

        /// <summary>
        /// Validates the edited plant mix or patio walk row at _nChangedIndex, which must be a
        /// valid row index. The branches depend on m_FamilyType, and for any other family type
        /// nothing is done.
        /// </summary>
        private void HandlePlantMixPatio(int _nChangedIndex)
        {
            double result = 0;
            string strPropertyName = m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;
            string strPropertyValue = m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;

            // Plant mix rows: the name branches have no effect, spacing method updates the row
            // after it, and cost, percentage and spacing are checked or normalized.
            if (IxnelixID.PlantMix == m_FamilyType)
            {
                if (0 == string.Compare(EPShared.LocalRM.GetString("TypeNameGenericModelFamilyParameter"), strPropertyName, true))
                {
                    // Same rule as the soft-terrain type name: reject forbidden characters, then
                    // clear the cell and refocus it.
                    if (CheckForSpecialCharacter(strPropertyValue))
                    {
                        string sMessage = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") + "\n\":{}[]|;<>?`~\n" + EPShared.LocalRM.GetString("_InvalidTypeNameMessage");
                        RevitMessageBox.Show(sMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                        return;
                    }
                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("CommonNamePlantMixFamilyParameter"), strPropertyName, true))
                {
                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("ScientificNamePlantMixFamilyParameter"), strPropertyName, true))
                {
                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("PlantSizePlantMixFamilyParameter"), strPropertyName, true))
                {
                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("SpacingMethodPlantMixFamilyParameter"), strPropertyName, true))
                {
                    // if user select area then Plant Count is Not Available
                    if (0 == string.Compare(strPropertyValue, EPShared.LocalRM.GetString("AreaPlantMixFamilyParameter"), true))
                    {
                        // Expects the plant count row to come right after the spacing method row
                        // at _nChangedIndex + 1; choosing area marks that row as not available.
                        m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text = EPShared.LocalRM.GetString("NotAvailableString");
                    }
                    else if (0 == string.Compare(m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text, EPShared.LocalRM.GetString("NotAvailableString"), true)
                             || string.Empty == m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text)
                    {
                        // With a spacing method other than area, a count row that reads not
                        // available or is empty gets a default of 1, formatted with the length
                        // format options; any other count is kept.
                        strPropertyValue = string.Empty;
                        RevitGeometry.Units_ConvertDoubleToString(1,
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                            m_Units, ref strPropertyValue);
                        m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text = strPropertyValue;
                    }
                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), strPropertyName, true))
                {
                    try
                    {
                        // Unlike the soft-terrain cost branch, invalid input only clears the cell
                        // here, with no return and no refocus, since nothing follows.
                        if (!RevitGeometry.StrE_GetValidRealNumber(strPropertyValue, ref result))
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        }
                        else if (0 <= result)
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", result);
                        else
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
                    }
                    catch
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("PercentagePlantMixFamilyParameter"), strPropertyName, true))
                {
                    try
                    {
                        // Valid percentages are in the range (0, 100]: 0 and -5 are rejected, 100
                        // is accepted, 100.5 is rejected, and an accepted value goes back into the
                        // cell exactly as typed.
                        if (!RevitGeometry.StrE_GetValidRealNumber(strPropertyValue, ref result)
                            || 0 >= result || 100.0 < result)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("PercentagePlantMixFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                            // A rejected percentage is replaced by the text "1", not cleared.
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = "1";
                        }
                        else
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
                    }
                    catch
                    {
                        // The thrown-exception path clears the cell, unlike the "1" written for an
                        // out-of-range value.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage") + EPShared.LocalRM.GetString("PercentagePlantMixFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                    }

                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"), strPropertyName, true))
                {
                    try
                    {
                        result = 0;
                        // Plant spacing has no range check; it is parsed as a length and rewritten
                        // in display units and accuracy.
                        RevitGeometry.Units_ConvertStringToDouble(strPropertyValue, m_Units, Autodesk.Revit.DB.UnitType.UT_Length, ref result);
                        RevitGeometry.Units_ConvertDoubleToString(result,
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                            m_Units, ref strPropertyValue);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
                    }
                    catch
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                }
            }
            else if (IxnelixID.PatioWalk == m_FamilyType)
            {
                // Patio walk rows: thickness is normalized, and edge width is normalized and
                // capped.
                if (0 == string.Compare(EPShared.LocalRM.GetString("ThicknessPathWalkFamilyParameter"), strPropertyName, true))
                {
                    try
                    {
                        result = 0;
                        // Thickness is normalized the same way as plant spacing, parsed as a
                        // length and redisplayed, with no bounds.
                        RevitGeometry.Units_ConvertStringToDouble(strPropertyValue, m_Units, Autodesk.Revit.DB.UnitType.UT_Length, ref result);
                        RevitGeometry.Units_ConvertDoubleToString(result,
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                            m_Units, ref strPropertyValue);

                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
                    }
                    catch
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("ThicknessPathWalkFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                }
                else if (0 == string.Compare(EPShared.LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"), strPropertyName, true))
                {
                    try
                    {
                        result = 0;
                        RevitGeometry.Units_ConvertStringToDouble(strPropertyValue, m_Units, Autodesk.Revit.DB.UnitType.UT_Length, ref result);
                        // The parsed length in internal units is compared with the constant 3, and
                        // the test is strict, so exactly 3 is also rejected.
                        double dTempValue = result;
                        if (dTempValue < 3)//avoid Width greater than 3 ft
                        {
                            RevitGeometry.Units_ConvertDoubleToString(result,
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                            m_Units, ref strPropertyValue);
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strPropertyValue;
                        }
                        else
                        {
                            // The limit 3 is formatted only to quote it in the error message; the
                            // cell itself is cleared, not set to the limit.
                            RevitGeometry.Units_ConvertDoubleToString(3,
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                            m_Units, ref strPropertyValue);
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("ValidEdgeWidth") + " " + strPropertyValue, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                            m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                            m_ParameterListView.SetFocus(_nChangedIndex);
                        }                        
                    }
                    catch
                    {
                        // Any exception while converting an edge width clears and refocuses the
                        // row, the same as the other length branches.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                }
            }
        }
    }
}
