/*
 * Validates and normalises one edited row of the parameter list for curb and sidewalk families,
 * given the index of the row whose value changed. Each method reads the row's name from the first
 * subitem and its value from the second. It picks a branch by comparing the name, ignoring case,
 * against localized resource strings. It then parses the value as a length, an angle, a plain real
 * number or a type name, enforces a lower bound, and writes the reformatted text back into the
 * same cell. Errors are shown with RevitMessageBox, and most error paths make the row current and
 * focused again so the user can correct it. Formatting relies on the form's shared unit fields
 * (m_Units, m_FormatOptions, m_UnitSymbolType and the angular options), so these must be set
 * before an edit is handled.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Linq;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;


namespace DraviLix
{
	public partial class AddModifyFamilyForm : BaseDialog
	{
		/// <summary>
		/// Curb rows. Length parameters have a lower bound of either RevitDefines.EPC_FOOT_PER_INCH
		/// or zero. The cost is clamped to zero and shown with two decimals. The curve increment is
		/// an angle with a lower bound of EPC_RADIANS_PER_DEGREE. The else-if chain stops at the
		/// first matching name, and a name that matches no branch leaves the cell exactly as typed.
		/// </summary>
		private void HandleCurb(
			int _nChangedIndex)
		{

			// Shared by all branches. Each branch that parses a length or angle first resets it to
			// 0, so the ref argument starts from a known value rather than one left by an earlier
			// edit.
			double
				dValue = 0.0;
			String
				svParameter,
				svParameterValue;

			// These indexers run before any try block, so an index outside the list or a row with
			// fewer than two subitems is not caught in this method.
			svParameter = m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;	
			svParameterValue = m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;

			// Type manager and material rows reach an empty branch: their text is kept as typed.
			// Because they are tested first, they never fall through to the length checks below.
			if ((String.Compare(EPShared.LocalRM.GetString("CurbTypeManagerString"), svParameter, true) == 0) ||
				(String.Compare(EPShared.LocalRM.GetString("CurbMaterialParameter"), svParameter, true) == 0))
			{
			}	
			else if (String.Compare(EPShared.LocalRM.GetString("StreetCurbHeightParameter"), svParameter, true) == 0)
			{
				// The try covers parsing, formatting and the message box. Any exception goes to
				// the catch block, which clears the cell instead of keeping unparsable text.
				try
				{
					dValue = 0;
					// Parses the typed text as a length in the document units held by m_Units and
					// writes the result into dValue through the ref argument.
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Only a value strictly below the bound is rejected. A value that parses to
					// exactly EPC_FOOT_PER_INCH makes LT false and is accepted and reformatted.
					if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))
					{
						String
							svMinValue = String.Empty;

						// Formats the bound with the same display units and accuracy as ordinary
						// values, so the message and the cell show the minimum in the user's own
						// units.
						RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svMinValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("StreetCurbHeightParameter"), ". ", 
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svMinValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						// The rejected value is replaced by the formatted minimum, not cleared.
						// The row is then made current and focused so the user sees the corrected
						// cell.
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svMinValue;
						m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
						m_ParameterListView.SetFocus(_nChangedIndex);
						return;
					}
					else
					{
						// An accepted value is written back in normalised form: the ref argument
						// overwrites the typed text with dValue formatted under m_FormatOptions,
						// so different spellings of the same length end up as one display string.
						RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
					}

				}
				catch (System.Exception)
				{
					// Parse or format failure: a generic invalid-input message, then the cell is
					// emptied and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("CurbGutterHeightParameter"), svParameter, true) == 0)
			{
				// Gutter height follows the same rule as curb height: a value strictly below
				// EPC_FOOT_PER_INCH is replaced by the formatted minimum and the method returns.
				try
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);

					// The bound is tested with RevitDefines.LT, so a value equal to
					// EPC_FOOT_PER_INCH is accepted.
					if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))
					{
						String
							svMinValue = String.Empty;

						RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svMinValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("CurbGutterHeightParameter"), ". ", 
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svMinValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svMinValue;
						m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
						m_ParameterListView.SetFocus(_nChangedIndex);
						return;
					}
					else
					{
						RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
					}
				}
				catch (System.Exception)
				{
					// Same failure handling as the other length branches: message, empty cell,
					// refocus.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("CurbBaseSurfaceParameter"), svParameter, true) == 0)
			{
				// Base surface uses a zero bound and a different flow from the height branches. A
				// negative value is clamped and then falls through to the common formatting below,
				// instead of being written and returned early.
				try 
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Plain < rather than RevitDefines.LT, so an exact zero passes and any parsed
					// negative is clamped.
					if (dValue < 0.0)
					{
						// svParameterValue is borrowed here to hold the formatted zero for the
						// message text; it is overwritten again by the formatting call after the
						// if.
						RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("CurbBaseSurfaceParameter"), ". ", 
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svParameterValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						// Resetting dValue makes the fall-through format and write zero. For
						// example, typing a negative length shows the minimum message, and the
						// cell then reads the formatted zero.
						dValue = 0;
					}
					RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
						m_UnitSymbolType,  m_Units, ref svParameterValue, true);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("CurbSubbaseSurfaceParameter"), svParameter, true) == 0)
			{
				// Subbase surface follows the same clamp-to-zero-and-fall-through steps as the
				// base surface branch.
				try 
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Negative input is clamped to 0; exact zero is kept.
					if (dValue < 0.0)
					{
						RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("CurbSubbaseSurfaceParameter"), ". ", 
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svParameterValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						dValue = 0;
					}
					// Runs for both accepted and clamped values, so the cell always ends up
					// holding dValue in display form.
					RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
						m_UnitSymbolType,  m_Units, ref svParameterValue, true);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("StreetCurbOffsetParameter"), svParameter, true) == 0)
			{
				// Curb offset has a zero bound but the early-return flow of the height branches: a
				// negative value is replaced by the formatted zero, and the row is refocused.
				try 
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Plain < comparison, so zero itself is a valid offset.
					if (dValue < 0.0)
					{
						String
							svMinValue = String.Empty;

						RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svMinValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("StreetCurbOffsetParameter"), ". ", 
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svMinValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svMinValue;
						m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
						m_ParameterListView.SetFocus(_nChangedIndex);
						return;
					}
					else
					{
						// A non-negative offset is reformatted into display units and written
						// back.
						RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
					}

				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("StreetCurbWidthParameter"), svParameter, true) == 0)
			{
				// Curb width uses the EPC_FOOT_PER_INCH bound with the early-return flow, like
				// curb height.
				try
				{
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Strictly-below test through RevitDefines.LT; a value equal to the bound is
					// accepted.
					if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))
					{
						String
							svMinValue = String.Empty;

						RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, 
							m_FormatOptions.Accuracy, m_UnitSymbolType,  m_Units, ref svMinValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("StreetCurbWidthParameter"), ". ", 
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svMinValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svMinValue;
						m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
						m_ParameterListView.SetFocus(_nChangedIndex);
						return;
					}
					else
					{
						RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
					}

				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("StreetGutterWidthParameter"), svParameter, true) == 0)
			{
				// Gutter width has a zero bound with the early-return flow: negative input becomes
				// the formatted zero.
				try
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);

					if (dValue < 0.0)
					{
						String
							svMinValue = String.Empty;

						RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svMinValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("StreetGutterWidthParameter"), ". ", 
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svMinValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svMinValue;
						m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
						m_ParameterListView.SetFocus(_nChangedIndex);
						return;
					}
					else
					{
						RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
					}
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), svParameter, true) == 0)
			{
				// The cost is a plain real number, not a length, so no unit conversion is
				// involved.
				try
				{
					// The validity check returns a bool and fills dValue by ref. dValue is only
					// read when it returns true.
					if (RevitGeometry.StrE_GetValidRealNumber(svParameterValue, ref dValue) == false)
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + 
							EPShared.LocalRM.GetString("CostGenericFamilyParameter"), 
							EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
						// Invalid text is cleared. A valid number is written with two decimals
						// ("{0:f2}"), so 7.5 shows as 7.50, and any negative number is written as
						// 0.00.
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					}
					else if (dValue >= 0)
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", dValue);
					else
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
				}
				catch (System.Exception)
				{
					// This catch names the cost parameter in its message, unlike the generic
					// message used by the length branches.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), 
						EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("LinearIncrementParameter"), 
				svParameter, true) == 0)
			{
				// Matches the row named by concatenating the Slope_ prefix with
				// LinearIncrementParameter. The messages below use only the
				// LinearIncrementParameter text.
				try
				{
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Same strictly-below EPC_FOOT_PER_INCH bound and early return as curb height.
					if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))
					{
						String
							svMinValue = String.Empty;

						RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, 
							m_FormatOptions.Accuracy, m_UnitSymbolType,  m_Units, ref svMinValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("LinearIncrementParameter"), ". ",
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svMinValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						// The rejected increment is replaced by the formatted minimum, and the row
						// is refocused.
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svMinValue;
						m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
						m_ParameterListView.SetFocus(_nChangedIndex);
						return;
					}
					else
					{
						// An accepted increment is normalised to display units and written back.
						RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
					}
				}
				catch (System.Exception)
				{
					// This catch shows the NeedValidInputFor_ text on its own, with no parameter
					// name appended.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), 
				svParameter, true) == 0)
			{
				// Curve increment is parsed as an angle, not a length, and formatted with the
				// angular display settings instead of m_FormatOptions.
				try
				{
					dValue = 0;
					// The return value replaces dValue directly, so the earlier reset only matters
					// if the conversion throws.
					dValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(svParameterValue);	
					// An angle strictly below EPC_RADIANS_PER_DEGREE is reported, then replaced by
					// the fixed radian value below. There is no early return, so the replacement
					// is formatted and written like an accepted value.
					if (RevitDefines.LT(dValue, RevitDefines.EPC_RADIANS_PER_DEGREE))
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + 
							EPShared.LocalRM.GetString("CurveIncrementParameter"), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						dValue = 0.15707963249999998;
					}
					// Converts radians back to angle text using m_AngularOptions.DisplayUnits,
					// m_dAngularRounding and the angular and decimal symbol types, overwriting
					// svParameterValue.
					RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, 
						dValue, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref svParameterValue);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
		}


		/// <summary>
		/// Sidewalk rows, handled with the same dispatch-by-name steps as curbs. A type name is
		/// checked for forbidden characters. Pavement depth and width are clamped up to
		/// EPC_FOOT_PER_INCH, surface depths are clamped to zero, and the cost and slope increments
		/// follow the curb rules, except that an angle below the bound falls back to
		/// EPC_RADIANS_PER_DEGREE itself.
		/// </summary>
		private void HandleSideWalk(
			int _nChangedIndex)
		{
			double
				dValue = 0.0;
			String
				svParameter,
				svParameterValue;

			// As in HandleCurb, these indexers run outside any try block.
			svParameter = m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;	
			svParameterValue = m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;

			// Type name row: it is only rejected or left alone. An accepted name is never
			// rewritten.
			if (String.Compare(EPShared.LocalRM.GetString("TypeNameGenericModelFamilyParameter"), svParameter, true) == 0)
			{
				// When CheckForSpecialCharacter returns true, the name is rejected and the cell
				// cleared.
				if (CheckForSpecialCharacter(svParameterValue))
				{
					// In the verbatim literal the doubled quote is a single quote character, so
					// the message lists a double quote followed by :{}[]|;<>?`~, on its own line
					// between the two resource texts.
					String
						svError = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") + "\n" + 
								@""":{}[]|;<>?`~" + "\n" + 
								EPShared.LocalRM.GetString("_InvalidTypeNameMessage");

					RevitMessageBox.Show(svError, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					// The rejected name is cleared rather than trimmed, and the row is refocused
					// for re-entry.
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
					return;
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("SideWalkPavementDepthParameter"), svParameter, true) == 0)
			{
				// Pavement depth: a value strictly below EPC_FOOT_PER_INCH is clamped and falls
				// through to the common formatting, instead of returning early as the curb
				// branches do.
				try
				{
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))
					{
						// svParameterValue first holds the formatted minimum for the message; it
						// is recomputed from dValue after the if.
						RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("SideWalkPavementDepthParameter"), ". ",
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svParameterValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						// Clamping dValue means the cell ends with the formatted minimum. On this
						// path the row is not made current again.
						dValue = RevitDefines.EPC_FOOT_PER_INCH;
					}
					RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
						m_UnitSymbolType,  m_Units, ref svParameterValue, true);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("SideWalkBaseSurfaceParameter"), svParameter, true) == 0)
			{
				// Base surface: zero bound with clamp and fall-through, the same as the curb base
				// surface.
				try 
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Plain < comparison: zero passes, and negatives become zero.
					if (dValue < 0.0)
					{
						RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("SideWalkBaseSurfaceParameter"), ". ",
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svParameterValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						dValue = 0;
					}
					RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
						m_UnitSymbolType,  m_Units, ref svParameterValue, true);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("SideWalkSubbaseSurfaceParameter"), svParameter, true) == 0)
			{
				// Subbase surface: the same zero clamp as the base surface.
				try 
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					if (dValue < 0.0)
					{
						RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("SideWalkSubbaseSurfaceParameter"), ". ",
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svParameterValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						dValue = 0;
					}
					// Writes either the parsed value or the clamped zero in display form.
					RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
						m_UnitSymbolType,  m_Units, ref svParameterValue, true);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("SideWalkWidthParameter"), svParameter, true) == 0)
			{
				// Sidewalk width uses the same clamp to EPC_FOOT_PER_INCH with fall-through as
				// pavement depth.
				try 
				{ 
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))
					{
						RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("SideWalkWidthParameter"), ". ",
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svParameterValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						// The minimum becomes the value written by the common formatting below.
						dValue = RevitDefines.EPC_FOOT_PER_INCH;
					}
					RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
						m_UnitSymbolType,  m_Units, ref svParameterValue, true);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), svParameter, true) == 0)
			{
				// Cost handling matches the curb cost branch: invalid text is cleared, negatives
				// become 0.00, and other values are written with two decimals.
				try
				{
					if (RevitGeometry.StrE_GetValidRealNumber(svParameterValue, ref dValue) == false)
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + 
							EPShared.LocalRM.GetString("CostGenericFamilyParameter"), 
							EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					}
					else if (dValue >= 0)
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", dValue);
					else
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", 0.0);
				}
				catch (System.Exception)
				{
					// The failure message names the cost parameter, and the row is refocused after
					// clearing.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_")  + EPShared.LocalRM.GetString("CostGenericFamilyParameter"), 
						EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("LinearIncrementParameter"), 
				svParameter, true) == 0)
			{
				// Slope linear increment: the row name is the Slope_ prefix plus
				// LinearIncrementParameter, with the early-return minimum rule used by the curb
				// branch.
				try
				{
					dValue = 0;
					RevitGeometry.Units_ConvertStringToDouble(svParameterValue, m_Units, UnitType.UT_Length, ref dValue);	
					// Strictly-below test through RevitDefines.LT; a value equal to
					// EPC_FOOT_PER_INCH is kept.
					if (RevitDefines.LT(dValue, RevitDefines.EPC_FOOT_PER_INCH))
					{
						String
							svMinValue = String.Empty;

						RevitGeometry.Units_ConvertDoubleToString(RevitDefines.EPC_FOOT_PER_INCH, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svMinValue, true);
						RevitMessageBox.Show(String.Concat(EPShared.LocalRM.GetString("NeedValidInputFor_"), 
							EPShared.LocalRM.GetString("LinearIncrementParameter"), ". ",
							EPShared.LocalRM.GetString("MinimumValueIsMessage_"), svMinValue), EPShared.LocalRM.GetString("Error"), 
							MessageBoxIcon.Error);
						// The cell gets the formatted minimum, and the row is made current and
						// focused before returning.
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svMinValue;
						m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
						m_ParameterListView.SetFocus(_nChangedIndex);
						return;
					}
					else
					{
						RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
							m_UnitSymbolType,  m_Units, ref svParameterValue, true);
						m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
					}
				}
				catch (System.Exception)
				{
					// Unlike the curb slope branch, this catch uses the full invalid-input
					// message.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}
			else if (String.Compare(EPShared.LocalRM.GetString("Slope_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), 
				svParameter, true) == 0)
			{
				// Slope curve increment, parsed as an angle in radians and formatted with the
				// angular settings.
				try
				{
					dValue = 0;
					dValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(svParameterValue);	
					// An angle strictly below EPC_RADIANS_PER_DEGREE is reported and then
					// corrected, with no early return.
					if (RevitDefines.LT(dValue, RevitDefines.EPC_RADIANS_PER_DEGREE))
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputFor_") + EPShared.LocalRM.GetString("CurveIncrementParameter"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
						// The replacement is the bound itself, so after correction the cell shows
						// exactly the minimum angle in the current angular display units.
						dValue = RevitDefines.EPC_RADIANS_PER_DEGREE;
					}
					// Formats the accepted or corrected radians back into angle text for the cell.
					RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dValue, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref svParameterValue);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = svParameterValue;
				}
				catch (System.Exception)
				{
					// Failure path: the cell is cleared and the row refocused.
					RevitMessageBox.Show(EPShared.LocalRM.GetString("NeedValidInputMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = String.Empty;
					m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
					m_ParameterListView.SetFocus(_nChangedIndex);
				}
			}

		}
	}
}
