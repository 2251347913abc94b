/*
 * Fills the form's parameter list view with starting values for a new family of one of six kinds:
 * curb, sidewalk, retaining wall, steps, parking lot or soft terrain. Each Setup method walks
 * m_ParameterList in order, skips the SiteworksID parameter, picks a default by a case-insensitive
 * match on the parameter name, turns it into display text with the form's length, slope or angle
 * settings, and appends one ListView row keyed by the parameter name with the value in its second
 * column. All six read shared form state (m_ParameterList, m_ParameterListView, m_FormatOptions,
 * m_AngularOptions, m_Units, m_AllMaterialList and the stored increment strings), so that state
 * must be filled before a Setup method runs. No method here clears the list view, so each call
 * only appends rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using static DraviLix.EPShared;
using SITES.Utilities;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Linq;

namespace DraviLix
{
    /// <summary>
    /// Extended Description: AddModifyFamilyForm class, inherited from EssentialPlant's base form named BaseDialog,used for all Add or Modify family forms' base form.
    /// </summary>
    public partial class AddModifyFamilyForm : BaseDialog
    {
        /// <summary>
        /// Retrieves and sets information to construct the regions parameter list of Curb family
        /// </summary>
        private void SetupCurbViewInfo()
        {
            // Name, display name and value are reset for every parameter so that a name matching
            // no branch below still gets a row, with an empty value.
            string strParameterDisplayName = string.Empty;
            string strParameterName = string.Empty;
            string strParameterValue = string.Empty;
            // This placeholder item is never shown; it is replaced by the item that Items.Add
            // returns for each parameter.
            ListViewItem NewListViewItem = new ListViewItem();
            // Rows are added in the order of m_ParameterList, so that list alone sets the row
            // order in the view.
            for (int iIndex = 0; iIndex < m_ParameterList.Count; iIndex++)
            {
                strParameterDisplayName = m_ParameterList[iIndex].ParameterDisplayName;
                strParameterName = m_ParameterList[iIndex].ParameterName;
                strParameterValue = "";
                // The SiteworksID parameter gets no row at all; every other parameter gets exactly
                // one row, even when no branch below sets a value for it. Every name test here
                // passes true, so the match ignores case.
                if (string.Compare(m_ParameterList[iIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                {
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.TypeNamePlantFamilyType, true) == 0)
                    {
                        // The new type name comes from the LocalRM resource set rather than a
                        // literal, so it follows the UI language.
                        strParameterValue = LocalRM.GetString("NewCurb");
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StreetCurbHeightParameter, true) == 0)
                    {
                        // Length defaults are held in decimal feet and passed with the form's
                        // length display units, accuracy, unit symbol type and m_Units; the
                        // converter writes its display text into strParameterValue through the ref
                        // argument.
                        double dParamDefaultFeet = 0.5;//6 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StreetCurbWidthParameter, true) == 0)
                    {
                        // Five twelfths of a foot: 5.0 / 12.0 gives about 0.41667 ft before it is
                        // formatted in the current length units.
                        double dParamDefaultFeet = 5.0 * 1.0 / 12.0;//5 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StreetCurbOffsetParameter, true) == 0)
                    {
                        // 1.0 / 12.0 gives about 0.08333 ft.
                        double dParamDefaultFeet = 1.0 * 1.0 / 12.0;//1 inch
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurbGutterHeightParameter, true) == 0)
                    {
                        // Gutter height is given directly in feet, 1.0 ft.
                        double dParamDefaultFeet = 1.0;//12 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurbBaseSurfaceParameter, true) == 0)
                    {
                        // 2.0 / 12.0 gives about 0.16667 ft.
                        double dParamDefaultFeet = 2.0 * 1.0 / 12.0;//2 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurbSubbaseSurfaceParameter, true) == 0)
                    {
                        // Subbase depth is also given directly as 1.0 ft.
                        double dParamDefaultFeet = 1.0;//12 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StreetGutterWidthParameter, true) == 0)
                    {
                        // Gutter width is 2.0 ft, written without the division by 12 the
                        // inch-based defaults use.
                        double dParamDefaultFeet = 2.0;//24 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StreetGutterSlopeParameter, true) == 0)
                    {
                        // The gutter slope is held as a plain ratio: 3.0 / 100.0 = 0.03, a rise of
                        // 0.03 ft per foot of run. It is formatted with the slope display unit
                        // type, slope accuracy and slope symbol type instead of the length
                        // settings.
                        double dSlopeValue = 3.0000 * 1.0 / 100.0;
                        RevitGeometry.Units_ConvertDoubleToString(dSlopeValue, m_CurrentSlopeDisplayUnitType,
                            m_dCurrentSlopeAccuracy, m_SlopeUnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StreetCurbMaterialParameter, true) == 0)
                    {
                        // The default material is looked up by the literal name "Default" in
                        // m_AllMaterialList.
                        strParameterValue = "Default";
                        // The search text is copied into its own local before the query so the
                        // query compares against that fixed value and not against
                        // strParameterValue, which is overwritten right after.
                        string strStringToFind = strParameterValue;
                        var enumerableSelectedMaterials =
                            from SelectedMaterial in m_AllMaterialList
                            where string.Compare(SelectedMaterial.Name, strStringToFind, true) == 0
                            select SelectedMaterial;
                        // ToList runs the query once; the list is empty when no material name
                        // matches "Default" ignoring case.
                        List<Material> SelectedMaterials = enumerableSelectedMaterials.ToList();
                        // When several materials match, the first in m_AllMaterialList order wins,
                        // and its own spelling of the name is shown; for example a material named
                        // "DEFAULT" is shown as "DEFAULT".
                        if (SelectedMaterials.Count >= 1)
                        {
                            strParameterValue = SelectedMaterials.ElementAt(0).Name;
                        }
                        else
                        {
                            // With no matching material the value cell is left blank instead of
                            // showing a name that does not exist in the material list.
                            strParameterValue = "";
                        }
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0)
                    {
                        // The linear increment starts as the stored string m_strLinearIncrement
                        // and is shown in the current length units.
                        strParameterValue = m_strLinearIncrement;
                        try
                        {
                            // A null or empty stored increment is formatted as zero instead of
                            // being parsed.
                            double dParamUnitValue = 0.0;
                            if (strParameterValue != null && strParameterValue != string.Empty)
                            {
                                // The stored text is parsed as a plain number here; the length
                                // branch formats it the same way as the foot-based defaults above.
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            // The converter overwrites strParameterValue through ref, replacing
                            // the raw stored text with formatted text.
                            RevitGeometry.Units_ConvertDoubleToString(dParamUnitValue, m_FormatOptions.DisplayUnits,
                              m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                        }
                        catch (Exception)
                        {
                            // If parsing or formatting throws, the raw stored increment string is
                            // shown as it is, so the row still gets a value.
                            strParameterValue = m_strLinearIncrement;
                        }

                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // The curve increment comes from m_strCircularIncrement and is formatted
                        // as an angle, not as a length.
                        strParameterValue = m_strCircularIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            // Empty or null text falls back to an angle of zero.
                            if (!string.IsNullOrEmpty(strParameterValue))
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            // The parsed number is passed as radians together with the angular
                            // display units, m_dAngularRounding, the angular symbol type and the
                            // decimal symbol type; the angle text comes back through the ref
                            // argument.
                            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dParamUnitValue,
                               m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strParameterValue);
                        }
                        catch (Exception)
                        {
                            // On any exception the unformatted stored circular increment is shown
                            // instead.
                            strParameterValue = m_strCircularIncrement;
                        }
                    }
                    // Both increment parameters are renamed after their value is worked out. The
                    // row key gets the RevitParameters.Slope_ prefix and the visible label gets
                    // the localized "Slope_" text, so the key of these two rows differs from the
                    // raw parameter name.
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // strSlopeText is a scratch variable reused for both prefixes: first it
                        // holds the original name, then the original display name.
                        string strSlopeText = strParameterName;
                        strParameterName = RevitParameters.Slope_ + strSlopeText;
                        strSlopeText = strParameterDisplayName;
                        strParameterDisplayName = LocalRM.GetString("Slope_") + strSlopeText;
                    }

                    // This Items.Add overload takes key, text and image key: the key is the
                    // internal parameter name, possibly prefixed, which the ListView lets callers
                    // look up by key; the text is the display name, and no image is used.
                    NewListViewItem = m_ParameterListView.Items.Add(strParameterName, strParameterDisplayName, string.Empty);
                    // The value goes into the second column as a new sub-item; the first sub-item
                    // of an item is its own text, the display name.
                    NewListViewItem.SubItems.Add(strParameterValue);
                    // The last sub-item is the one just added, so its text is set to the same
                    // value again.
                    NewListViewItem.SubItems[NewListViewItem.SubItems.Count - 1].Text = strParameterValue;
                }
            }
        }

        /// <summary>
        /// Retrieves and sets information to construct the regions parameter list of Sidewalk family
        /// </summary>
        private void SetupSideWalkViewInfo()
        {
            // Same per-row layout as the curb method; only the skipped names, the type name
            // resource and the defaults differ.
            string strParameterDisplayName = string.Empty;
            string strParameterName = string.Empty;
            string strParameterValue = string.Empty;
            // Placeholder only; each Items.Add result replaces it.
            ListViewItem NewListViewItem = new ListViewItem();
            // One pass over m_ParameterList, in list order, one row per kept parameter.
            for (int iIndex = 0; iIndex < m_ParameterList.Count; iIndex++)
            {
                strParameterDisplayName = m_ParameterList[iIndex].ParameterDisplayName;
                strParameterName = m_ParameterList[iIndex].ParameterName;
                strParameterValue = "";
                // Here two names are skipped: SiteworksID and the sidewalk location line. Neither
                // gets a row in the sidewalk list, while all other names do.
                if (string.Compare(m_ParameterList[iIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0 &&
                    string.Compare(m_ParameterList[iIndex].ParameterName, RevitParameters.SideWalkLocationLineParameter, true) != 0)
                {

                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.TypeNamePlantFamilyType, true) == 0)
                    {
                        // The localized "NewSidewalk" text is the suggested type name.
                        strParameterValue = LocalRM.GetString("NewSidewalk");
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkLocationLineParameter, true) == 0)
                    {
                        strParameterValue = LocalRM.GetString("CenterString");
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkWidthParameter, true) == 0)
                    {
                        // Sidewalk width is set directly as 4.0 ft rather than as a fraction of a
                        // foot.
                        double dParamDefaultFeet = 4.0;//4 feet
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkPavementDepthParameter, true) == 0)
                    {
                        // 3.0 / 12.0 = 0.25 ft of pavement depth.
                        double dParamDefaultFeet = 3.0 * 1.0 / 12.0;//3 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkBaseSurfaceParameter, true) == 0)
                    {
                        // 2.0 / 12.0 gives about 0.16667 ft, the same base depth the curb method
                        // uses.
                        double dParamDefaultFeet = 2.0 * 1.0 / 12.0;//2 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkSubbaseSurfaceParameter, true) == 0)
                    {
                        // The subbase defaults to zero but still goes through the converter, so
                        // the row shows zero in the current length units and accuracy rather than
                        // an empty cell.
                        double dParamDefaultFeet = 0.0;
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkCutSlopeParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkFillSlopeParameter, true) == 0)
                    {
                        // Cut and fill slopes share one branch and one value: 1.0 / 100.0 = 0.01,
                        // a third of the curb gutter's 0.03, formatted with the slope settings.
                        double dSlopeValue = 1.0000 * 1.0 / 100.0;
                        RevitGeometry.Units_ConvertDoubleToString(dSlopeValue, m_CurrentSlopeDisplayUnitType,
                            m_dCurrentSlopeAccuracy, m_SlopeUnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SideWalkPavementSurfaceParameter, true) == 0)
                    {
                        // The pavement surface material uses the same "Default" lookup as the curb
                        // material: first case-insensitive match in m_AllMaterialList, or blank if
                        // none.
                        strParameterValue = "Default";
                        string strStringToFind = strParameterValue;
                        var enumerableSelectedMaterials =
                            from SelectedMaterial in m_AllMaterialList
                            where string.Compare(SelectedMaterial.Name, strStringToFind, true) == 0
                            select SelectedMaterial;
                        // An empty result leads to an empty value cell below.
                        List<Material> SelectedMaterials = enumerableSelectedMaterials.ToList();
                        if (SelectedMaterials.Count >= 1)
                        {
                            strParameterValue = SelectedMaterials.ElementAt(0).Name;
                        }
                        else
                        {
                            strParameterValue = "";
                        }
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0)
                    {
                        // Linear increment handling matches the curb method: parse the stored
                        // text, zero when empty, format as length, and show the raw text if
                        // anything throws.
                        strParameterValue = m_strLinearIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (strParameterValue != null && strParameterValue != string.Empty)
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            // The formatted text replaces the raw increment string through the ref
                            // argument.
                            RevitGeometry.Units_ConvertDoubleToString(dParamUnitValue, m_FormatOptions.DisplayUnits,
                              m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strLinearIncrement;
                        }

                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // Curve increment handling matches the curb method: the stored number is
                        // treated as radians and shown as an angle.
                        strParameterValue = m_strCircularIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (!string.IsNullOrEmpty(strParameterValue))
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            // Any exception from parsing or from this call leaves the raw
                            // m_strCircularIncrement text in the cell.
                            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dParamUnitValue,
                               m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strParameterValue);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strCircularIncrement;
                        }
                    }
                    // Only the two increment parameters get the Slope_ prefixes on their key and
                    // label; all other rows keep their own name.
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        string strSlopeText = strParameterName;
                        strParameterName = RevitParameters.Slope_ + strSlopeText;
                        strSlopeText = strParameterDisplayName;
                        strParameterDisplayName = LocalRM.GetString("Slope_") + strSlopeText;
                    }

                    // Row key is the possibly prefixed parameter name, the text is the display
                    // name, and the value goes into the second column.
                    NewListViewItem = m_ParameterListView.Items.Add(strParameterName, strParameterDisplayName, string.Empty);
                    NewListViewItem.SubItems.Add(strParameterValue);
                    NewListViewItem.SubItems[NewListViewItem.SubItems.Count - 1].Text = strParameterValue;
                }
            }
        }

        /// <summary>
        /// Retrieves and sets information to construct the regions parameter list of Retaining Walls family
        /// </summary>
        private void SetupRetainingWallsViewInfo()
        {
            // Retaining wall rows follow the same pattern, with the SiteworksID parameter as the
            // only skipped name.
            string strParameterDisplayName = string.Empty;
            string strParameterName = string.Empty;
            string strParameterValue = string.Empty;
            ListViewItem NewListViewItem = new ListViewItem();
            // Rows come out in the order of m_ParameterList.
            for (int iIndex = 0; iIndex < m_ParameterList.Count; iIndex++)
            {
                strParameterDisplayName = m_ParameterList[iIndex].ParameterDisplayName;
                strParameterName = m_ParameterList[iIndex].ParameterName;
                strParameterValue = "";
                // Every other parameter, matched or not, gets a row.
                if (string.Compare(m_ParameterList[iIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                {
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.TypeNamePlantFamilyType, true) == 0)
                    {
                        // The suggested type name is the localized "NewRetainingWall" text.
                        strParameterValue = LocalRM.GetString("NewRetainingWall");
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallWidthParameter, true) == 0)
                    {
                        // 8.0 / 12.0 gives about 0.66667 ft of wall width.
                        double dParamDefaultFeet = 8.0 * 1.0 / 12.0;//8 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallCutSlopeParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallFillSlopeParameter, true) == 0)
                    {
                        // Cut and fill slope share the value 0.01, the same as the sidewalk
                        // slopes.
                        double dSlopeValue = 1.0000 * 1.0 / 100.0;
                        RevitGeometry.Units_ConvertDoubleToString(dSlopeValue, m_CurrentSlopeDisplayUnitType,
                            m_dCurrentSlopeAccuracy, m_SlopeUnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallHeightParameter, true) == 0)
                    {
                        // 120.0 / 12.0 = 10.0 ft, so the wall height is written as inches divided
                        // by 12 even though it comes out to whole feet.
                        double dParamDefaultFeet = 120.0 * 1.0 / 12.0;//10 feet = 120 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallBaseSurfaceParameter, true) == 0)
                    {
                        // Base depth is the same 8.0 / 12.0, about 0.66667 ft, as the wall width.
                        double dParamDefaultFeet = (8.0 * 1.0 / 12.0);//8 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallSubbaseSurfaceParameter, true) == 0)
                    {
                        // Subbase depth is given directly as 1.0 ft.
                        double dParamDefaultFeet = 1.0;//12 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallMaterialParameter, true) == 0)
                    {
                        // The wall material uses the "Default" name lookup in m_AllMaterialList;
                        // the first match's own name is shown, otherwise the cell is blank.
                        strParameterValue = "Default";
                        string strStringToFind = strParameterValue;
                        var enumerableSelectedMaterials =
                            from SelectedMaterial in m_AllMaterialList
                            where string.Compare(SelectedMaterial.Name, strStringToFind, true) == 0
                            select SelectedMaterial;
                        List<Material> SelectedMaterials = enumerableSelectedMaterials.ToList();
                        if (SelectedMaterials.Count >= 1)
                        {
                            strParameterValue = SelectedMaterials.ElementAt(0).Name;
                        }
                        else
                        {
                            strParameterValue = "";
                        }
                    }

                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.RetainingWallSlopeProjectionParameter, true) == 0)
                    {
                        // Slope projection is a yes/no setting whose default is the literal text
                        // "No"; it is not read from the resource set and not passed through any
                        // unit converter.
                        strParameterValue = "No";
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0)
                    {
                        // Linear increment: parsed from m_strLinearIncrement, zero if empty,
                        // formatted as length, raw text kept on failure.
                        strParameterValue = m_strLinearIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (strParameterValue != null && strParameterValue != string.Empty)
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            // The formatted string is written back into strParameterValue through
                            // ref.
                            RevitGeometry.Units_ConvertDoubleToString(dParamUnitValue, m_FormatOptions.DisplayUnits,
                              m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strLinearIncrement;
                        }

                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // Curve increment: parsed as radians and formatted as an angle with the
                        // angular options; the raw text is kept on failure.
                        strParameterValue = m_strCircularIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (!string.IsNullOrEmpty(strParameterValue))
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dParamUnitValue,
                               m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strParameterValue);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strCircularIncrement;
                        }
                    }
                    // The increment rows get the Slope_ prefix on their key and the localized
                    // "Slope_" text on their label before they are added.
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        string strSlopeText = strParameterName;
                        strParameterName = RevitParameters.Slope_ + strSlopeText;
                        strSlopeText = strParameterDisplayName;
                        strParameterDisplayName = LocalRM.GetString("Slope_") + strSlopeText;
                    }
                    // One ListView row per kept parameter: key, display name and a single value
                    // column.
                    NewListViewItem = m_ParameterListView.Items.Add(strParameterName, strParameterDisplayName, string.Empty);
                    NewListViewItem.SubItems.Add(strParameterValue);
                    NewListViewItem.SubItems[NewListViewItem.SubItems.Count - 1].Text = strParameterValue;
                }
            }
        }

        /// <summary>
        /// Retrieves and sets information to construct the regions parameter list of Steps and Stairs family
        /// </summary>
        private void SetupStepsViewInfo()
        {
            // Steps rows follow the same pattern, but this method has no branch for the type name,
            // so that row, if present, gets an empty value.
            string strParameterDisplayName = string.Empty;
            string strParameterName = string.Empty;
            string strParameterValue = string.Empty;
            ListViewItem NewListViewItem = new ListViewItem();
            // Parameters are visited in m_ParameterList order.
            for (int iIndex = 0; iIndex < m_ParameterList.Count; iIndex++)
            {
                strParameterDisplayName = m_ParameterList[iIndex].ParameterDisplayName;
                strParameterName = m_ParameterList[iIndex].ParameterName;
                strParameterValue = "";
                // Only SiteworksID is skipped.
                if (string.Compare(m_ParameterList[iIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                {
                    // Step height and tread share one branch and therefore one default.
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StepsHeightParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StepsTreadParameter, true) == 0)
                    {
                        // The default starts as the text "0.66"; because that text is not empty it
                        // is parsed to 0.66 ft, about 7.92 inches, and then replaced by the
                        // formatted length.
                        strParameterValue = "0.66";
                        double dParamValue = 0.66;
                        if (strParameterValue != string.Empty)
                        {
                            // The parsed value overrides the 0.66 initial value of dParamValue;
                            // both hold the same number.
                            dParamValue = ValueConversion.ToDouble(strParameterValue);
                        }
                        RevitGeometry.Units_ConvertDoubleToString(dParamValue, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StepsWidthParameter, true) == 0)
                    {
                        // Width starts as the text "4.0", is parsed to 4.0 ft and is then shown in
                        // the current length units.
                        strParameterValue = "4.0";
                        double dParamValue = 4.0;
                        if (strParameterValue != string.Empty)
                        {
                            dParamValue = ValueConversion.ToDouble(strParameterValue);
                        }
                        RevitGeometry.Units_ConvertDoubleToString(dParamValue, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.StepsMaterialParameter, true) == 0)
                    {
                        // The steps material is set to the literal "Default" directly, without
                        // checking whether m_AllMaterialList holds a material of that name.
                        strParameterValue = "Default";
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0)
                    {
                        // Linear increment handling matches the other methods: parse, zero if
                        // empty, format as length, raw text on failure.
                        strParameterValue = m_strLinearIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (strParameterValue != null && strParameterValue != string.Empty)
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            RevitGeometry.Units_ConvertDoubleToString(dParamUnitValue, m_FormatOptions.DisplayUnits,
                              m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strLinearIncrement;
                        }
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // Curve increment: radians in, angle text out, raw stored text if anything
                        // throws.
                        strParameterValue = m_strCircularIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (!string.IsNullOrEmpty(strParameterValue))
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dParamUnitValue,
                               m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strParameterValue);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strCircularIncrement;
                        }
                    }
                    // The increment rows get the Slope_ prefix on their key and the localized
                    // prefix on their label.
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        string strSlopeText = strParameterName;
                        strParameterName = RevitParameters.Slope_ + strSlopeText;
                        strSlopeText = strParameterDisplayName;
                        strParameterDisplayName = LocalRM.GetString("Slope_") + strSlopeText;
                    }
                    // The row is added with the parameter name as key and the value in the second
                    // column.
                    NewListViewItem = m_ParameterListView.Items.Add(strParameterName, strParameterDisplayName, string.Empty);
                    NewListViewItem.SubItems.Add(strParameterValue);
                    NewListViewItem.SubItems[NewListViewItem.SubItems.Count - 1].Text = strParameterValue;
                }
            }
        }

        /// <summary>
        /// Retrieves and sets information to construct the regions parameter list of Parking Lot family
        /// </summary>
        private void SetupParkingLotViewInfo()
        {
            // Parking lot rows follow the same pattern, with SiteworksID as the only skipped name.
            string strParameterDisplayName = string.Empty;
            string strParameterName = string.Empty;
            string strParameterValue = string.Empty;
            ListViewItem NewListViewItem = new ListViewItem();
            // Rows appear in the order of m_ParameterList.
            for (int iIndex = 0; iIndex < m_ParameterList.Count; iIndex++)
            {
                strParameterDisplayName = m_ParameterList[iIndex].ParameterDisplayName;
                strParameterName = m_ParameterList[iIndex].ParameterName;
                strParameterValue = "";
                // Every parameter except SiteworksID gets a row, with an empty value when no
                // branch matches.
                if (string.Compare(m_ParameterList[iIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                {
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.TypeNamePlantFamilyType, true) == 0)
                    {
                        // The suggested type name is the localized "NewParkingLot" text.
                        strParameterValue = LocalRM.GetString("NewParkingLot");
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.ParkingLotPavementDepthParameter, true) == 0)
                    {
                        // 6.0 / 12.0 = 0.5 ft of pavement depth.
                        double dParamDefaultFeet = 6.0 * 1.0 / 12.0;//6 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.ParkingLotParkingBaseDepthParameter, true) == 0)
                    {
                        // 8.0 / 12.0 gives about 0.66667 ft of base depth.
                        double dParamDefaultFeet = 8.0 * 1.0 / 12.0;//8 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.ParkingLotParkingSubBaseDepthParameter, true) == 0)
                    {
                        // 6.0 * 2.0 / 12.0 = 1.0 ft, that is twice 6 inches.
                        double dParamDefaultFeet = 6.0 * 2.0 / 12.0;//couple 6 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.ParkingLotParkingPavementSurfaceParameter, true) == 0)
                    {
                        // The pavement surface gets the literal "Default" with no lookup in
                        // m_AllMaterialList, unlike the curb, sidewalk and retaining wall
                        // materials.
                        strParameterValue = "Default";
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0)
                    {
                        // Linear increment: the stored text is parsed, zero when empty, formatted
                        // in length units, raw text kept if anything throws.
                        strParameterValue = m_strLinearIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (strParameterValue != null && strParameterValue != string.Empty)
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            RevitGeometry.Units_ConvertDoubleToString(dParamUnitValue, m_FormatOptions.DisplayUnits,
                              m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strLinearIncrement;
                        }
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // Curve increment: the stored number is taken as radians and shown as an
                        // angle; raw text on failure.
                        strParameterValue = m_strCircularIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (!string.IsNullOrEmpty(strParameterValue))
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dParamUnitValue,
                               m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strParameterValue);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strCircularIncrement;
                        }
                    }
                    // Only the two increment parameters are renamed with the Slope_ prefixes.
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        string strSlopeText = strParameterName;
                        strParameterName = RevitParameters.Slope_ + strSlopeText;
                        strSlopeText = strParameterDisplayName;
                        strParameterDisplayName = LocalRM.GetString("Slope_") + strSlopeText;
                    }

                    // The row is keyed by the possibly prefixed parameter name, with the value in
                    // its second column.
                    NewListViewItem = m_ParameterListView.Items.Add(strParameterName, strParameterDisplayName, string.Empty);
                    NewListViewItem.SubItems.Add(strParameterValue);
                    NewListViewItem.SubItems[NewListViewItem.SubItems.Count - 1].Text = strParameterValue;
                }
            }
        }

        /// <summary>
        /// Retrieves and sets information to construct the regions parameter list of Soft Terrain family
        /// </summary>
        private void SetupSoftTerrainViewInfo()
        {
            // Soft terrain rows follow the same pattern, with SiteworksID as the only skipped
            // name.
            string strParameterDisplayName = string.Empty;
            string strParameterName = string.Empty;
            string strParameterValue = string.Empty;
            ListViewItem NewListViewItem = new ListViewItem();
            // Rows keep the order of m_ParameterList.
            for (int iIndex = 0; iIndex < m_ParameterList.Count; iIndex++)
            {
                strParameterDisplayName = m_ParameterList[iIndex].ParameterDisplayName;
                strParameterName = m_ParameterList[iIndex].ParameterName;
                strParameterValue = "";
                // All other parameters get a row, with an empty value if no branch below matches.
                if (string.Compare(m_ParameterList[iIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                {
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.TypeNamePlantFamilyType, true) == 0)
                    {
                        // The suggested type name is the localized "NewSoftTerrain" text.
                        strParameterValue = LocalRM.GetString("NewSoftTerrain");
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SoftTerrainLeftOffsetWidthParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SoftTerrainRightOffsetWidthParameter, true) == 0)
                    {
                        // Left and right offset widths share one default: 24.0 / 12.0 = 2.0 ft
                        // each.
                        double dParamDefaultFeet = 24.0 * 1.0 / 12.0;//24 inches
                        RevitGeometry.Units_ConvertDoubleToString(dParamDefaultFeet, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SoftTerrainCutSlopeParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.SoftTerrainFillSlopeParameter, true) == 0)
                    {
                        // Cut and fill slopes here use a ratio of 1.0, rise equal to run, a
                        // hundred times the 0.01 that the sidewalk and retaining wall methods use.
                        double dSlopeValue = 1.0000;
                        RevitGeometry.Units_ConvertDoubleToString(dSlopeValue, m_CurrentSlopeDisplayUnitType,
                            m_dCurrentSlopeAccuracy, m_SlopeUnitSymbolType, m_Units, ref strParameterValue, true);
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0)
                    {
                        // Linear increment: parse m_strLinearIncrement, zero when empty, format as
                        // length, show the raw text if anything throws.
                        strParameterValue = m_strLinearIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (strParameterValue != null && strParameterValue != string.Empty)
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            RevitGeometry.Units_ConvertDoubleToString(dParamUnitValue, m_FormatOptions.DisplayUnits,
                              m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strParameterValue, true);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strLinearIncrement;
                        }
                    }
                    else if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // Curve increment: the stored number is treated as radians and formatted
                        // as an angle; on failure the raw text is shown.
                        strParameterValue = m_strCircularIncrement;
                        try
                        {
                            double dParamUnitValue = 0.0;
                            if (!string.IsNullOrEmpty(strParameterValue))
                            {
                                dParamUnitValue = ValueConversion.ToDouble(strParameterValue);
                            }
                            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dParamUnitValue,
                               m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strParameterValue);
                        }
                        catch (Exception)
                        {
                            strParameterValue = m_strCircularIncrement;
                        }
                    }
                    // The two increment parameters get the Slope_ prefix on their key and the
                    // localized prefix on their label.
                    if (string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.LinearIncrementParameter, true) == 0 ||
                       string.Compare(m_ParameterList[iIndex].ParameterName,
                       RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        string strSlopeText = strParameterName;
                        strParameterName = RevitParameters.Slope_ + strSlopeText;
                        strSlopeText = strParameterDisplayName;
                        strParameterDisplayName = LocalRM.GetString("Slope_") + strSlopeText;
                    }

                    // The final row is added with its key, display name and single value column,
                    // as in the other five methods.
                    NewListViewItem = m_ParameterListView.Items.Add(strParameterName, strParameterDisplayName, string.Empty);
                    NewListViewItem.SubItems.Add(strParameterValue);
                    NewListViewItem.SubItems[NewListViewItem.SubItems.Count - 1].Text = strParameterValue;
                }
            }
        }
    }
}
