/*
 * Validates one edited row of m_ParameterListView and rewrites its value cell, with a separate
 * handler for each of three family kinds that all follow the same pattern. Each handler reads the
 * row's label from sub-item 0 and its typed text from sub-item 1. It compares the label
 * case-insensitively against localized resource strings in an if/else-if chain and runs only the
 * first branch that matches; a label that matches nothing leaves the row untouched. Lengths are
 * parsed with m_Units and written back through m_FormatOptions, angles through m_AngularOptions,
 * and cost with a two-decimal pattern; input out of range is clamped with an error box, while
 * input that makes conversion throw clears the cell and refocuses the row.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using System.Resources;
using System.Text;
using Autodesk.Revit.UI.Selection;
using DraviLix;
using Autodesk.Revit.UI;

using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using FormListViewItem = System.Windows.Forms.ListViewItem;


namespace DraviLix
{
   public partial class AddModifyFamilyForm : BaseDialog
   {
      /// <summary>
      /// Handles an edit in a retaining-wall row: type name, height, base and subbase surface,
      /// width, cost and the two slope increments. Height, width and linear increment have a
      /// one-inch floor, the two surfaces a floor of zero, and the curve increment a floor of one
      /// degree.
      /// </summary>
      private void HandleRetainingWall(int _nChangedIndex)
      {
         double dValue = 0.0;
         // Sub-item 0 holds the parameter label that selects the branch; sub-item 1 holds the text
         // the user typed, which is also the cell each branch rewrites.
         string sLabelName = ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[0].Text;
         string sValidParameter = ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text;
         // Each comparison passes true for ignoreCase, so a label that differs only in letter case
         // from the resource string still matches.
         if (string.Compare(EPShared.LocalRM.GetString("TypeNameGenericModelFamilyParameter"), sLabelName, true) == 0)
         {
            // When CheckForSpecialCharacter returns false the typed name is left exactly as
            // entered; only a true result clears it.
            if (this.CheckForSpecialCharacter(sValidParameter))
            {
               // A literal line of characters sits between the two localized fragments, each on
               // its own line, so the characters are shown inside the error text.
               string sErrorMsg = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") + "\n\":{}[]|;<>?`~\n" + EPShared.LocalRM.GetString("_InvalidTypeNameMessage"); //InvalidTypeNameMessage
               RevitMessageBox.Show(sErrorMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               // Making the cleared row the current item and giving it focus puts the user back on
               // that row to type a new name.
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("RetainingWallHeightParameter"), sLabelName, true) == 0)
         {
            try
            {
               // Starting from zero gives the ref argument a known value before the text is
               // converted to a length.
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);

               // A height that fails this test against the one-inch floor is not rejected; the
               // branch reports the minimum and then clamps to it. Example: 0.5 in is about 0.0417
               // ft, below EPC_FOOT_PER_INCH, so the cell ends up showing the formatted one-inch
               // value.
               if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH)) //1inch = 0.08333 feet
               {
                  string sMsg = string.Empty;
                  // The floor is formatted with the same display units, accuracy and unit symbol
                  // as the cell, so the message states the minimum in the user's units rather than
                  // in internal feet.
                  RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sMsg, true); //1inch = 0.08333 feet
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("RetainingWallHeightParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor //MinimumValueIsMessage
                  // Clamping here lets the shared write-back below show the minimum instead of the
                  // rejected value.
                  dValue = RevitDefines.EPC_FOOT_PER_INCH; //1inch = 0.08333 feet
               }
               // Whether clamped or not, the value is reformatted and written back, so the cell
               // holds the display-unit form rather than the raw typed text.
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // Any exception from converting or formatting the length lands here; the cell is
               // emptied instead of keeping the typed text, and the row is refocused.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("RetainingWallBaseSurfaceParameter"), sLabelName, true) == 0)
         {
            // Base surface accepts zero; only a negative length triggers the clamp, tested with a
            // plain less-than.
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);
               if (dValue < 0)
               {
                  // The zero floor is formatted into sValidParameter first, so one string serves
                  // both as the message text and as the interim cell text.
                  RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("RetainingWallBaseSurfaceParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sValidParameter, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor //MinimumValueIsMessage

                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
                  dValue = 0.0;
               }
               // With dValue now either the parsed value or zero, this reformat writes the final
               // text; in the clamped case it yields the same zero string already put in the cell.
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("RetainingWallSubbaseSurfaceParameter"), sLabelName, true) == 0)
         {
            // Subbase surface repeats the base-surface rule with its own resource label in the
            // message.
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);
               if (dValue < 0)
               {
                  RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("RetainingWallSubbaseSurfaceParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sValidParameter, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor //MinimumValueIsMessage

                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
                  dValue = 0.0;
               }
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("RetainingWallWidthParameter"), sLabelName, true) == 0)
         {
            // Width shares the height rule: a value below one inch is reported with the formatted
            // minimum and clamped to it.
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);

               if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH)) //1 inch = 1/12 feet
               {
                  string sMsg = string.Empty;
                  RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sMsg, true); //1 inch = 1/12 feet
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("RetainingWallWidthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor //MinimumValueIsMessage
                  dValue = RevitDefines.EPC_FOOT_PER_INCH; //1 inch = 1/12 feet
               }
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // A width that cannot be converted empties the cell and refocuses the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), sLabelName, true) == 0)
         {
            // Cost keeps a floor of zero: invalid text clears the cell, a negative number is
            // replaced by 0, and a valid non-negative number is rewritten with the f2 pattern, so
            // 12.5 is shown as 12.50.
            try
            {
               double dCost = 0.0;
               // Cost is read as a plain real number rather than a length, so no unit conversion
               // or unit symbol applies; a false return is treated as invalid input.
               if (!RevitGeometry.StrE_GetValidRealNumber(sValidParameter, ref dCost))
               {
                  // This path clears the cell but, unlike the catch below, does not set the
                  // current item or focus.
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               }
               else if (dCost >= 0.0)
               {
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = ValueConversion.Format("{0:f2}", dCost);
               }
               else
               {
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
               }
            }
            catch (Exception)
            {
               // An exception while reading or formatting the cost ends here and, unlike the
               // invalid-number path, also refocuses the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("LinearIncrementParameter"), sLabelName, true) == 0)
         {
            // The label tested is the Slope_ resource joined to LinearIncrementParameter, so only
            // rows whose label carries that prefix match.
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);
               // A too-small linear increment does not pass through a shared write-back; the if
               // and else each write their own text to the cell.
               if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))//1in or 0.0833333 feet
               {
                  string sMsg = string.Empty;
                  // The formatted one-inch minimum is used twice, in the message and as the new
                  // cell text; the message names only LinearIncrementParameter, without the Slope_
                  // prefix.
                  RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sMsg, true);//1in or 0.0833333 feet
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("LinearIncrementParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor  //MinimumValueIsMessage

                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sMsg;
                  // The row is refocused only in this clamped case, so the user lands on the
                  // corrected value.
                  m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
                  m_ParameterListView.SetFocus(_nChangedIndex);
               }
               else
               {
                  // A value that passes the floor is reformatted into display units and written
                  // back.
                  RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
               }
            }
            catch (Exception)
            {
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), sLabelName, true) == 0)
         {
            try
            {
               dValue = 0.0;
               // The text is read as an angle and returned in radians, so the check below compares
               // radians, with EPC_RADIANS_PER_DEGREE as a one-degree floor.
               dValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(sValidParameter);
               // Example: 0.5° is about 0.0087 rad, below one degree at about 0.0175 rad, so it is
               // reported and raised to 1°. The message names the parameter but does not state the
               // minimum.
               if (dValue < RevitDefines.EPC_RADIANS_PER_DEGREE)
               {
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor
                  dValue = RevitDefines.EPC_RADIANS_PER_DEGREE;
               }

               // The angle is written back with the angular display units, m_dAngularRounding and
               // the angle and decimal symbol types, so the cell follows the angular settings
               // rather than the length ones.
               RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dValue, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref sValidParameter);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // An exception from reading or formatting the angle clears the cell and refocuses
               // the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
      }

      /// <summary>
      /// Handles an edit in a steps row: type name, height, tread, width, cost and the two slope
      /// increments. The three dimension parameters share one branch with no range check, and the
      /// curve increment replaces bad input differently from the other two handlers.
      /// </summary>
      private void HandleSteps(int _nChangedIndex)
      {
         double dValue = 0.0;
         string sLabelName = ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[0].Text;
         string sValidParameter = ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text;
         // Type-name handling matches the retaining-wall handler: a name flagged by
         // CheckForSpecialCharacter is cleared and refocused, and any other name stays as typed.
         if (string.Compare(EPShared.LocalRM.GetString("TypeNameGenericModelFamilyParameter"), sLabelName, true) == 0)
         {
            if (this.CheckForSpecialCharacter(sValidParameter))
            {
               string sErrorMsg = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") + "\n\":{}[]|;<>?`~\n" + EPShared.LocalRM.GetString("_InvalidTypeNameMessage"); //InvalidTypeNameMessage
               RevitMessageBox.Show(sErrorMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("StepsHeightParameter"), sLabelName, true) == 0 ||
                  string.Compare(EPShared.LocalRM.GetString("StepsTreadParameter"), sLabelName, true) == 0 ||
                  string.Compare(EPShared.LocalRM.GetString("StepsWidthParameter"), sLabelName, true) == 0)
         {
            try
            {
               dValue = 0.0;
               // Height, tread and width are only parsed and reformatted; any value that converts
               // without throwing is kept, including zero or a negative length.
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // Text that makes the conversion throw empties the cell and refocuses the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), sLabelName, true) == 0)
         {
            // Cost follows the same rule as in the other handlers: invalid text clears the cell, a
            // negative number becomes 0.00, and anything else is shown with two decimals.
            try
            {
               double dCost = 0.0;
               if (!RevitGeometry.StrE_GetValidRealNumber(sValidParameter, ref dCost))
               {
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               }
               else if (dCost >= 0.0)
               {
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = ValueConversion.Format("{0:f2}", dCost);
               }
               else
               {
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
               }
            }
            catch (Exception)
            {
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("LinearIncrementParameter"), sLabelName, true) == 0)
         {
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);
               // The linear increment keeps the one-inch floor used by the other handlers; input
               // that is too small is replaced in the cell by the formatted minimum, and the row
               // is refocused.
               if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))//1in or 0.0833333 feet
               {
                  string sMsg = string.Empty;
                  RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sMsg, true);//1in or 0.0833333 feet
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("LinearIncrementParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor  //MinimumValueIsMessage

                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sMsg;
                  m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
                  m_ParameterListView.SetFocus(_nChangedIndex);
               }
               else
               {
                  RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
               }
            }
            catch (Exception)
            {
               // A linear increment that cannot be converted clears the cell and refocuses the
               // row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), sLabelName, true) == 0)
         {
            try
            {
               dValue = 0.0;
               dValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(sValidParameter);
               // Only zero or negative angles are rejected here, so a positive angle below one
               // degree, such as 0.5°, is kept, whereas the retaining-wall and parking-lot
               // handlers raise it to 1°.
               if (dValue <= 0.0)
               {
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor
                  // The replacement is 9 degrees in radians, not the one-degree floor. For
                  // example, an entry of 0° or -5° ends up displayed as 9° in the angular display
                  // units.
                  dValue = 9.0 * RevitDefines.EPC_RADIANS_PER_DEGREE;
               }

               RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dValue, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref sValidParameter);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // An exception from reading or formatting the angle clears the cell and refocuses
               // the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
      }

      /// <summary>
      /// Handles an edit in a parking-lot row: type name, pavement depth, base and subbase depths,
      /// cost and the two slope increments. Pavement depth has a one-inch floor and the two other
      /// depths a floor of zero.
      /// </summary>
      private void HandleParkingLots(int _nChangedIndex)
      {
         double dValue = 0.0;
         string sLabelName = ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[0].Text;
         string sValidParameter = ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text;
         // Type-name handling matches the other two handlers: only a name flagged by
         // CheckForSpecialCharacter is cleared and refocused.
         if (string.Compare(EPShared.LocalRM.GetString("TypeNameGenericModelFamilyParameter"), sLabelName, true) == 0)
         {
            if (this.CheckForSpecialCharacter(sValidParameter))
            {
               string sErrorMsg = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") + "\n\":{}[]|;<>?`~\n" + EPShared.LocalRM.GetString("_InvalidTypeNameMessage"); //InvalidTypeNameMessage
               RevitMessageBox.Show(sErrorMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("ParkingLotPavementDepthParameter"), sLabelName, true) == 0)
         {
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);

               // Pavement depth below one inch is clamped like retaining-wall height, but the
               // formatted minimum goes straight into sValidParameter instead of a separate sMsg.
               if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH)) //1 inch = 1/12 feet
               {
                  // This text serves only the message; the write-back after the if overwrites
                  // sValidParameter with the formatted clamped value, which is the same minimum.
                  RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true); //1 inch = 1/12 feet

                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("ParkingLotPavementDepthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sValidParameter, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor //MinimumValueIsMessage
                  dValue = RevitDefines.EPC_FOOT_PER_INCH; //1 inch = 1/12 feet
               }
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // Depth text that makes the conversion throw empties the cell and refocuses the
               // row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("ParkingLotParkingBaseDepthParameter"), sLabelName, true) == 0)
         {
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);

               // Only negative depths are clamped; a base depth of zero passes unchanged to the
               // write-back.
               if (RevitDefines.LT(dValue, 0.0))
               {
                  RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("ParkingLotParkingBaseDepthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sValidParameter, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor //MinimumValueIsMessage
                  dValue = 0.0;
               }
               // The parsed or clamped depth is reformatted into display units and written back.
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // A base depth that cannot be converted clears the cell and refocuses the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("ParkingLotParkingSubBaseDepthParameter"), sLabelName, true) == 0)
         {
            // Subbase depth repeats the base-depth rule, with its own resource label in the
            // message.
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);

               if (RevitDefines.LT(dValue, 0.0))
               {
                  RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("ParkingLotParkingSubBaseDepthParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sValidParameter, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor //MinimumValueIsMessage
                  dValue = 0.0;
               }
               RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // A subbase depth that cannot be converted clears the cell and refocuses the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), sLabelName, true) == 0)
         {
            // Cost is handled the same way as in the other handlers, with a floor of zero and two
            // decimals.
            try
            {
               double dCost = 0.0;
               if (!RevitGeometry.StrE_GetValidRealNumber(sValidParameter, ref dCost))
               {
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               }
               else if (dCost >= 0.0)
               {
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = ValueConversion.Format("{0:f2}", dCost);
               }
               else
               {
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
               }
            }
            catch (Exception)
            {
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("LinearIncrementParameter"), sLabelName, true) == 0)
         {
            // The linear increment here also uses the one-inch floor, writing the formatted
            // minimum into the cell and refocusing the row when the input is too small.
            try
            {
               dValue = 0.0;
               RevitGeometry.Units_ConvertStringToDouble(sValidParameter, m_Units, UnitType.UT_Length, ref dValue);
               if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))//1in or 0.0833333 feet
               {
                  string sMsg = string.Empty;
                  RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sMsg, true);//1in or 0.0833333 feet
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("LinearIncrementParameter") + ". " + EPShared.LocalRM.GetString("MinimumValueIsMessage_") + sMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor  //MinimumValueIsMessage

                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sMsg;
                  m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
                  m_ParameterListView.SetFocus(_nChangedIndex);
               }
               else
               {
                  RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValidParameter, true);
                  ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
               }
            }
            catch (Exception)
            {
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
         else if (string.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), sLabelName, true) == 0)
         {
            try
            {
               dValue = 0.0;
               dValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(sValidParameter);
               // The curve increment uses the one-degree floor, as in the retaining-wall handler,
               // rather than the steps handler's 9-degree replacement for non-positive input.
               if (dValue < RevitDefines.EPC_RADIANS_PER_DEGREE)
               {
                  RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand); //NeedValidInputFor
                  dValue = RevitDefines.EPC_RADIANS_PER_DEGREE;
               }

               RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dValue, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref sValidParameter);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = sValidParameter;
            }
            catch (Exception)
            {
               // An exception from reading or formatting the angle clears the cell and refocuses
               // the row.
               RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
               ((FormListViewItem)m_ParameterListView.Items[_nChangedIndex]).SubItems[1].Text = string.Empty;
               m_ParameterListView.CurrListItem = (FormListViewItem)m_ParameterListView.Items[_nChangedIndex];
               m_ParameterListView.SetFocus(_nChangedIndex);
            }
         }
      }
   }
}
