/*
 * Builds the parameter rows shown on the tabs of the street type dialog and keeps them in step.
 * For an existing type, SetupGlobalListViewInfoForModify first copies each kept stored parameter
 * into a hidden global list as display text. It turns raw numbers into formatted lengths, slopes
 * and angles, material ids into material names, and yes/no flags into localized words. Each time a
 * tab is shown, SetupStreetViewInfo saves the visible rows into the global list through
 * UpdateGlobalListView, then refills one shared list view with the new tab's parameters, taking
 * values from defaults or from the global list. Every sync step matches rows by display text, so
 * the global list, the tab rows and the Slope_ prefix on the increment rows must agree exactly,
 * and the global list must be filled before a tab is set up for a modify.
 */
namespace DraviLix
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.DB;
    using SITES.Utilities;
    using System.Linq;

    /// <summary>
    /// Summary description for AddModifyFamilyForm.
    /// </summary>
    public partial class AddModifyFamilyForm : DraviLix.BaseDialog
    {
        /// <summary>
        /// Fills the hidden global list with every stored parameter of the selected type,
        /// converting raw stored values into display text. Each tab later copies its values from
        /// this list by display name, so a row whose display name differs from the one the tab
        /// builds will never be matched.
        /// </summary>
        private void SetupGlobalListViewInfoForModify()
        {
            // The loop walks the selected type's stored parameters in list order and adds one
            // global row per kept parameter, so the global rows follow that order. m_nSeletedIndex
            // must name an existing entry of m_FamilyTypeContainerList; the add path in
            // SetupStreetViewInfo uses a negative index and never looks values up in the global
            // list.
            ListViewItem newItem = new ListViewItem();
            string strCurrentDisplayName = string.Empty;
            string strCurrentParameterName = string.Empty;
            string strCurrentParameterValue = string.Empty;
            for (int itr = 0; itr < m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList.Count; itr++)
            {
                // Display name, parameter name and raw value are read fresh for each parameter;
                // the branches below may rewrite all three before the row is added.
                strCurrentDisplayName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[itr].DisplayName;
                strCurrentParameterName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[itr].ParameterName;
                strCurrentParameterValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[itr].Value;


                // The region name, unique ID and siteworks ID parameters are never added, so they
                // cannot appear on any tab.
                if (string.Compare(strCurrentParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0 &&
                   string.Compare(strCurrentParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0 &&
                   string.Compare(strCurrentParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                {
                    // These parameters are stored as raw numbers and shown as lengths in the
                    // project's length format. The base and subbase surface parameters are
                    // included because the tab declares them as lengths too.
                    if (string.Compare(strCurrentParameterName, RevitParameters.StreetGutterWidthParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetLaneWidthParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetPavementDepthParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetCurbOffsetParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetCurbWidthParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetCurbHeightParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetBoulevardWidthParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetBaseSurfaceParameter, true) == 0 ||
                        string.Compare(strCurrentParameterName, RevitParameters.StreetSubbaseSurfaceParameter, true) == 0)
                    {
                        double dNumericValue = 0.0;

                        // An empty or null stored value is shown as zero rather than left blank.
                        // This branch has no try/catch, so a value that fails to parse throws out
                        // of the whole loop.
                        if (strCurrentParameterName != string.Empty && strCurrentParameterValue != null && strCurrentParameterValue != string.Empty)
                        {
                            // The parsed number goes to the formatter as it is, with no scaling in
                            // this method.
                            dNumericValue = ValueConversion.ToDouble(strCurrentParameterValue);
                        }

                        // The formatter writes the display text back through the ref argument,
                        // replacing the raw stored value in the same variable that later fills the
                        // row's second column. It uses the project's length display units and
                        // accuracy, the same settings the add path uses for its length defaults,
                        // so both paths produce text in the same form.
                        RevitGeometry.Units_ConvertDoubleToString(dNumericValue, m_FormatOptions.DisplayUnits,
                           m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strCurrentParameterValue, true);
                    }
                    else if (string.Compare(strCurrentParameterName, RevitParameters.StreetCrossSlopeParameter, true) == 0 ||
                             string.Compare(strCurrentParameterName, RevitParameters.StreetGutterSlopeParameter, true) == 0 ||
                             string.Compare(strCurrentParameterName, RevitParameters.StreetCutSlopeParameter, true) == 0 ||
                             string.Compare(strCurrentParameterName, RevitParameters.StreetFillSlopeParameter, true) == 0)
                    {
                        double dSlope = 0.0;

                        try
                        {

                            if (!string.IsNullOrEmpty(strCurrentParameterValue))
                            {
                                // Unlike the length branch, a parse failure here is caught, so a
                                // bad stored slope shows as a zero slope instead of stopping the
                                // loop.
                                dSlope = ValueConversion.ToDouble(strCurrentParameterValue);
                            }
                        }
                        catch (System.Exception)
                        {
                            dSlope = 0.0;
                        }

                        // Slopes use the slope display unit type and slope accuracy fields rather
                        // than m_FormatOptions, so slope rows and length rows can be shown in
                        // different formats.
                        RevitGeometry.Units_ConvertDoubleToString(dSlope, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                                                 m_SlopeUnitSymbolType, m_Units, ref strCurrentParameterValue, true);
                    }

                    else if (string.Compare(strCurrentParameterName, RevitParameters.StreetPavementSurfaceParameter, true) == 0 ||
                            (string.Compare(strCurrentParameterName, RevitParameters.StreetCurbMaterialParameter, true) == 0))
                    {
                        // A null value passes this check, and the conversion in the lambda can
                        // throw on text that is not an integer. Both reach the conversion only
                        // when the list has at least one material, because the lambda runs per
                        // element.
                        if (strCurrentParameterValue != string.Empty)
                        {
                            // The value is copied into a local that the lambda captures. The Where
                            // filter converts this text to an integer and compares it with each
                            // material's element id; for example, stored text 345 selects the
                            // material whose Id.IntegerValue is 345.
                            string strStringToFind = strCurrentParameterValue;
                            IEnumerable<Material> result = m_AllMaterialList
                               .Where(SelectedMaterial => SelectedMaterial.Id.IntegerValue == System.Convert.ToInt32(strStringToFind));
                            // ToList runs the filter over the whole material list at once; if
                            // several materials shared an id, the first one in m_AllMaterialList
                            // order is taken at the next step.
                            List<Material> results = result.ToList();
                            if (results.Count >= 1)
                            {
                                // The row shows the material name, the same text the material
                                // combo box lists, so the cell matches one of the combo box
                                // entries.
                                strCurrentParameterValue = results.ElementAt(0).Name;
                            }
                            else
                            {
                                // An id with no matching material is shown as "Default".
                                strCurrentParameterValue = "Default";
                            }
                        }
                    }
                    else if (string.Compare(strCurrentParameterName, RevitParameters.StreetCurbDisplayParameter, true) == 0)
                    {
                        // Stored yes/no values are "1" or "0". Empty, null and "0" all show the
                        // localized No, and "1" shows Yes. Any other text is shown unchanged.
                        strCurrentParameterValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[itr].Value;

                        if (strCurrentParameterValue == string.Empty || strCurrentParameterValue == null)
                        {
                            strCurrentParameterValue = EPShared.LocalRM.GetString("NoString");
                        }
                        else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[itr].Value, "0", true) == 0)
                        {
                            strCurrentParameterValue = EPShared.LocalRM.GetString("NoString");
                        }
                        else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[itr].Value, "1", true) == 0)
                        {
                            strCurrentParameterValue = EPShared.LocalRM.GetString("YesString");
                        }
                    }
                    else if (string.Compare(strCurrentParameterName, RevitParameters.LinearIncrementParameter, true) == 0)
                    {
                        // Both the parameter name and the display name gain the Slope_ prefix, so
                        // this global row is keyed and labeled by the prefixed names.
                        // SetupStreetViewInfo adds the same prefix before its display-name lookup;
                        // if only one side changes the prefix, the increment rows stop matching
                        // and their cells stay empty.
                        string strTemporary = strCurrentParameterName;
                        strCurrentParameterName = RevitParameters.Slope_ + strTemporary;
                        strTemporary = strCurrentDisplayName;
                        strCurrentDisplayName = EPShared.LocalRM.GetString("Slope_") + strTemporary;
                        try
                        {
                            // The try block covers both parsing and formatting, so a failure in
                            // either leads to the fallback below.
                            double dLength = 0.0;
                            if (strCurrentParameterValue != null && strCurrentParameterValue != string.Empty)
                            {
                                dLength = ValueConversion.ToDouble(strCurrentParameterValue);
                            }
                            // The increment is formatted with the same length settings as the
                            // other length rows, so it reads like them.
                            RevitGeometry.Units_ConvertDoubleToString(dLength, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                         m_UnitSymbolType, m_Units, ref strCurrentParameterValue, true);
                        }
                        catch (System.Exception)
                        {
                            // If the conversion throws, the form's stored linear increment text is
                            // shown instead.
                            strCurrentParameterValue = m_strLinearIncrement;

                        }
                    }
                    else if (string.Compare(strCurrentParameterName, RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        // This is the same prefixing as for the linear increment and must stay in
                        // step with SetupStreetViewInfo in the same way.
                        string strTemporary = strCurrentParameterName;
                        strCurrentParameterName = RevitParameters.Slope_ + strTemporary;
                        strTemporary = strCurrentDisplayName;
                        strCurrentDisplayName = EPShared.LocalRM.GetString("Slope_") + strTemporary;

                        try
                        {
                            double dRadians = 0.0;

                            if (!string.IsNullOrEmpty(strCurrentParameterValue))
                            {
                                // The stored curve increment is passed to a radians-to-angle
                                // conversion, so it is treated as radians; for example, a stored
                                // 0.15707963 is the same 9 degree angle that the add path uses as
                                // its default.
                                dRadians = ValueConversion.ToDouble(strCurrentParameterValue);
                            }

                            // Formatting uses the angular display units, rounding and symbol
                            // settings and the decimal symbol type, so the text follows the
                            // project's angle format rather than the length format.
                            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dRadians,
                                                            m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType,
                                                            ref strCurrentParameterValue);
                        }
                        catch (System.Exception)
                        {
                            // A failure falls back to the form's stored circular increment text,
                            // in the same way as the linear increment branch.
                            strCurrentParameterValue = m_strCircularIncrement;
                        }
                    }

                    //Add Item to QuantumListView
                    newItem = m_GlobalListView.Items.Add(strCurrentParameterName, strCurrentDisplayName, string.Empty);
                    // A branch may leave the value null. Replacing null with an empty string keeps
                    // every row at two subitems, because the sync methods read SubItems[1] by
                    // index.
                    if (strCurrentParameterValue == null) strCurrentParameterValue = string.Empty;
                    // The display name is the item's first column and the value becomes the
                    // second; the parameter name is only the item key, which the sync methods
                    // never compare.
                    newItem.SubItems.Add(strCurrentParameterValue);
                    newItem.SubItems[newItem.SubItems.Count - 1].Text = strCurrentParameterValue;
                }
            }
        }

        /// <summary>
        /// Rebuilds the parameter list view for the tab whose text is passed in. The steps run in a
        /// fixed order: first save the edits from the previous tab into the global list, then swap
        /// the view into the newly selected tab and fill it. For a new type the rows get defaults;
        /// for an existing type they get the values in the global list.
        /// </summary>
        private void SetupStreetViewInfo(string _strCurrentTabText)
        {
            // This must run before the rows are rebuilt, or the edits made on the tab being left
            // are lost.
            UpdateGlobalListView();

            // Only the first control of the selected tab is removed, and only when the tab hosts
            // one; a tab shown for the first time has nothing to remove.
            if (m_StreetTabControl.SelectedTab.Controls.Count > 0)
            {
                // Removes the list view hosted by the previous tab. The same view is added to the
                // selected tab at the end of this method.
                m_StreetTabControl.SelectedTab.Controls.RemoveAt(0);
            }

            // Tab names are compared, ignoring case, against localized resource strings. If a
            // tab's text matches none of them, the list stays empty and the view shows no rows.
            m_ParameterList.Clear();

            //Get Parameter List for the particular section
            if (string.Compare(_strCurrentTabText, EPShared.LocalRM.GetString("StreetInfoTabString"), true) == 0)
            {
                // The help topic depends on both the tab and whether the form adds or modifies a
                // type; for any other mode value the previous ContextualHelpID stays in place.
                if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Add)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetAddInfo";
                }

                else if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Modify)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetModifyInfo";
                }

                // Rows appear in the order they are added here. The pavement surface is declared
                // as an integer because it holds a material element id, which the global
                // conversion turns into a material name for display.
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetNumberOfLanesParameter"), RevitParameters.StreetNumberOfLanesParameter, ParameterType.Integer));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetLaneWidthParameter"), RevitParameters.StreetLaneWidthParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetPavementDepthParameter"), RevitParameters.StreetPavementDepthParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCrossSlopeParameter"), RevitParameters.StreetCrossSlopeParameter, ParameterType.Slope));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetPavementSurfaceParameter"), RevitParameters.StreetPavementSurfaceParameter, ParameterType.Integer));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbDisplayParameter"), RevitParameters.StreetCurbDisplayParameter, ParameterType.YesNo));
            }
            else if (string.Compare(_strCurrentTabText, EPShared.LocalRM.GetString("CurbGutterTabString"), true) == 0)
            {
                if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Add)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetAddCurbGutter";
                }

                else if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Modify)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetModifyCurbGutter";
                }

                // The lengths, the slope and the curb material on this tab are among the
                // parameters the global conversion formats, so their modify values arrive already
                // as display text.
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetGutterWidthParameter"), RevitParameters.StreetGutterWidthParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetGutterSlopeParameter"), RevitParameters.StreetGutterSlopeParameter, ParameterType.Slope));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbOffsetParameter"), RevitParameters.StreetCurbOffsetParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbWidthParameter"), RevitParameters.StreetCurbWidthParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbHeightParameter"), RevitParameters.StreetCurbHeightParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbMaterialParameter"), RevitParameters.StreetCurbMaterialParameter, ParameterType.Integer));
            }
            else if (string.Compare(_strCurrentTabText, EPShared.LocalRM.GetString("SlopeProjectionTabString"), true) == 0)
            {
                if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Add)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetAddSlope";
                }

                else if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Modify)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetModifySlope";
                }

                // The linear and curve increment rows get the Slope_ prefix later, while rows are
                // built, because the default and lookup branches compare against the unprefixed
                // names held in m_ParameterList.
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetBoulevardWidthParameter"), RevitParameters.StreetBoulevardWidthParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCutSlopeParameter"), RevitParameters.StreetCutSlopeParameter, ParameterType.Slope));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetFillSlopeParameter"), RevitParameters.StreetFillSlopeParameter, ParameterType.Slope));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, ParameterType.Angle));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetBaseSurfaceParameter"), RevitParameters.StreetBaseSurfaceParameter, ParameterType.Length));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetSubbaseSurfaceParameter"), RevitParameters.StreetSubbaseSurfaceParameter, ParameterType.Length));
            }

            //GenericModelHandling
            else if (string.Compare(_strCurrentTabText, EPShared.LocalRM.GetString("GeneralParametersTabString"), true) == 0)
            {
                if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Add)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetAddGeneralParams";
                }

                else if (m_AddOrModify == AddModifyFamilyForm.FormForAddOrModify.Modify)
                {
                    this.ContextualHelpID = "HID_SDtypeStreetModifyGeneralParams";
                }

                // The general parameters are also mapped to Revit built-in parameters. All of them
                // except cost are plain text.
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("KeynoteGenericFamilyParameter"), RevitParameters.KeynoteGenericFamilyParameter, ParameterType.Text, BuiltInParameter.KEYNOTE_PARAM));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ModelGenericFamilyParameter"), RevitParameters.ModelGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_MODEL));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ManufacturerGenericFamilyParameter"), RevitParameters.ManufacturerGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_MANUFACTURER));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeCommentsGenericFamilyParameter"), RevitParameters.TypeCommentsGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_TYPE_COMMENTS));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("URLGenericFamilyParameter"), RevitParameters.URLGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_URL));
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("DescriptionGenericFamilyParameter"), RevitParameters.DescriptionGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_DESCRIPTION));
                // Cost is the only general parameter declared as currency; this file applies no
                // unit formatting to it, and on the add path it gets an empty value.
                m_ParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), RevitParameters.CostGenericFamilyParameter, ParameterType.Currency, BuiltInParameter.ALL_MODEL_COST));
            }

            int nListBoxWidth;
            int nListBoxHeight;
            int nCurrentY;

            // SetupStreetDlg runs before m_ParameterListView is used below.
            SetupStreetDlg(out nListBoxWidth, out nListBoxHeight, out nCurrentY);

            // The handler is added again each time a tab is set up. If m_ParameterListView is the
            // same object on every call, the handlers pile up. The same applies to the combo box
            // items added below.
            m_ParameterListView.OnListViewItemChanged += new ListViewItemChanged(ParameterListViewOnListViewItemChanged);

            // Material names are listed in m_AllMaterialList order, the same list that the
            // default-material and id lookups search.
            foreach (Material material in m_AllMaterialList)
            {
                m_ParameterListView.MaterialCmbBox.Items.Add(material.Name);
            }
            // The No/Yes order is fixed here. A selection index of 0 means No and 1 means Yes.
            m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("NoString"));
            m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("YesString"));

            string strSelectedValue = string.Empty;
            ListViewItem newItem = new ListViewItem();

            // A negative selected index means a new type is being added, so every row gets a
            // default value instead of a stored one.
            if (m_nSeletedIndex < 0)
            {
                string strDisplayName;
                string strParameterName;
                // Every declared parameter except the siteworks id gets a row; a parameter with no
                // matching branch below keeps an empty value, as every general parameter does.
                for (int nParamTypeIdx = 0; nParamTypeIdx < m_ParameterList.Count; nParamTypeIdx++)
                {
                    strDisplayName = m_ParameterList[nParamTypeIdx].ParameterDisplayName;
                    strParameterName = m_ParameterList[nParamTypeIdx].ParameterName;
                    // The value is reset for each parameter, so a branch that sets nothing leaves
                    // the row blank rather than repeating the previous row's value.
                    strSelectedValue = "";
                    if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                    {
                        if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) == 0)
                        {
                            // Defaults are in project internal units, which are feet and radians.
                            // For example, 8.0/12.0 is 8 inches and 0.5 is 6 inches. Slopes are
                            // rise over run, so 2.0/100.0 is 2 percent.
                            strSelectedValue = EPShared.LocalRM.GetString("NewStreet");
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetNumberOfLanesParameter, true) == 0)
                        {
                            // The lane count is plain integer text with no unit formatting.
                            strSelectedValue = 2.ToString();
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetLaneWidthParameter, true) == 0)
                        {

                            // 15.0 is a 15 foot lane width; the formatter turns it into text in
                            // the project's length units and accuracy and writes it back through
                            // the ref argument.
                            double dLaneWidth = 15.0;
                            RevitGeometry.Units_ConvertDoubleToString(dLaneWidth, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                         m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetPavementDepthParameter, true) == 0)
                        {
                            double dPavementDepth = 0.5;
                            RevitGeometry.Units_ConvertDoubleToString(dPavementDepth, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                         m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetBaseSurfaceParameter, true) == 0)
                        {
                            double dBaseSurface = 8.0 / 12.0;
                            RevitGeometry.Units_ConvertDoubleToString(dBaseSurface, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetSubbaseSurfaceParameter, true) == 0)
                        {
                            // 12.0/12.0 is 1.0, a one foot subbase.
                            double dSubbaseSurface = 12.0 / 12.0;
                            RevitGeometry.Units_ConvertDoubleToString(dSubbaseSurface, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetGutterSlopeParameter, true) == 0)
                        {
                            // 3.0/100.0 is 0.03, a 3 percent gutter slope, formatted with the
                            // slope settings rather than the length settings.
                            double dGutterSlope = 3.0 / 100.0;
                            RevitGeometry.Units_ConvertDoubleToString(dGutterSlope, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                                                  m_SlopeUnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetCrossSlopeParameter, true) == 0)
                        {
                            double dCrossSlope = 2.0 / 100.0;
                            RevitGeometry.Units_ConvertDoubleToString(dCrossSlope, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                                                  m_SlopeUnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if ((string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetCutSlopeParameter, true) == 0) ||
                                 (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetFillSlopeParameter, true) == 0))
                        {
                            // 0.333 is roughly one unit of rise per three units of run.
                            double dCutFillSlope = 0.333;
                            // The cut slope and the fill slope share one default and one
                            // formatting call.
                            RevitGeometry.Units_ConvertDoubleToString(dCutFillSlope, m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                                              m_SlopeUnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetCurbDisplayParameter, true) == 0)
                        {
                            // This is the literal "Yes", not the localized YesString offered in
                            // the combo box, so the two can differ in a non-English interface.
                            strSelectedValue = "Yes";
                        }

                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetPavementSurfaceParameter, true) == 0)
                        {
                            // The default material is the project material named "Default",
                            // matched ignoring case. If no such material exists, the cell is left
                            // blank.
                            strSelectedValue = "Default";
                            // The name is matched ignoring case, but the cell gets the material's
                            // own spelling, so it matches a material combo box entry exactly.
                            string strStringToFind = strSelectedValue;
                            IEnumerable<Material> result = m_AllMaterialList
                               .Where(SelectedMaterial => string.Compare(SelectedMaterial.Name, strStringToFind, true) == 0);
                            List<Material> results = result.ToList();
                            if (results.Count >= 1)
                            {
                                strSelectedValue = results.ElementAt(0).Name;
                            }
                            else
                            {
                                strSelectedValue = "";
                            }
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetCurbMaterialParameter, true) == 0)
                        {
                            // The curb material uses the same lookup as the pavement surface and
                            // is likewise left blank when no material is named Default.
                            strSelectedValue = "Default";
                            string strStringToFind = strSelectedValue;
                            IEnumerable<Material> result = m_AllMaterialList
                               .Where(SelectedMaterial => string.Compare(SelectedMaterial.Name, strStringToFind, true) == 0);
                            List<Material> results = result.ToList();
                            if (results.Count >= 1)
                            {

                                strSelectedValue = results.ElementAt(0).Name;
                            }
                            else
                            {
                                strSelectedValue = "";
                            }
                        }
                        //Add this so the Assembly Code is Empty.
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) == 0)
                        {
                            strSelectedValue = "";
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetCurbHeightParameter, true) == 0)
                        {
                            double dCurbHeight = 6.0 / 12.0;
                            RevitGeometry.Units_ConvertDoubleToString(dCurbHeight, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetBoulevardWidthParameter, true) == 0)
                        {
                            // 7.5 is a boulevard width of seven and a half feet.
                            double dBoulevardWidth = 7.5;
                            RevitGeometry.Units_ConvertDoubleToString(dBoulevardWidth, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetGutterWidthParameter, true) == 0)
                        {
                            // 2.0 is a two foot gutter width.
                            double dGutterWidth = 2.0;
                            RevitGeometry.Units_ConvertDoubleToString(dGutterWidth, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetCurbWidthParameter, true) == 0)
                        {
                            // 5.0/12.0 is about 0.417, a 5 inch curb width.
                            double dCurbWidth = 5.0 / 12.0;
                            RevitGeometry.Units_ConvertDoubleToString(dCurbWidth, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.StreetCurbOffsetParameter, true) == 0)
                        {
                            // 1.0/12.0 is about 0.083, a 1 inch curb offset.
                            double dCurbOffset = 1.0 / 12.0;
                            RevitGeometry.Units_ConvertDoubleToString(dCurbOffset, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.LinearIncrementParameter, true) == 0)
                        {
                            // The form's current linear increment text is parsed and reformatted
                            // in the length format. If parsing fails, the raw text is kept.
                            strSelectedValue = m_strLinearIncrement;
                            // The try block covers both parsing and formatting; if either throws,
                            // the catch puts the raw text back in the cell.
                            try
                            {
                                double dLinearIncrement = 0.0;
                                if (strSelectedValue != null && strSelectedValue != string.Empty)
                                {
                                    dLinearIncrement = ValueConversion.ToDouble(strSelectedValue);
                                }
                                RevitGeometry.Units_ConvertDoubleToString(dLinearIncrement, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                                  m_UnitSymbolType, m_Units, ref strSelectedValue, true);
                            }
                            catch (System.Exception)
                            {
                                strSelectedValue = m_strLinearIncrement;
                            }
                        }
                        else if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.CurveIncrementParameter, true) == 0)
                        {
                            // The raw circular increment text is set first and then overwritten
                            // through the ref argument. Unless formatting throws, the cell shows
                            // the fixed angle below, not a parsed form of m_strCircularIncrement.
                            strSelectedValue = m_strCircularIncrement;
                            try
                            {
                                // This is about 0.157 radians, which is 9 degrees. If formatting
                                // fails, the form's stored circular increment text is shown
                                // instead.
                                double dCurveIncrement = 0.15707963249999998;

                                RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dCurveIncrement,
                                                                  m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType,
                                                                  ref strSelectedValue);
                            }
                            catch (System.Exception)
                            {
                                strSelectedValue = m_strCircularIncrement;
                            }
                        }
                        // The Slope_ prefix is added after the value is chosen, because the
                        // comparisons above test the unprefixed name.
                        if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.LinearIncrementParameter, true) == 0 ||
                        string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.CurveIncrementParameter, true) == 0)
                        {
                            // Only the local names change; m_ParameterList keeps the unprefixed
                            // names, so the next call compares in the same way.
                            string strTemporary = strParameterName;
                            strParameterName = RevitParameters.Slope_ + strTemporary;
                            strTemporary = strDisplayName;
                            strDisplayName = EPShared.LocalRM.GetString("Slope_") + strTemporary;
                        }

                        // The row stores the parameter name as its key, the display name as its
                        // first column and the chosen value as its second column, which is the
                        // same layout SetupGlobalListViewInfoForModify gives global rows.
                        newItem = m_ParameterListView.Items.Add(strParameterName, strDisplayName, string.Empty);
                        newItem.SubItems.Add(strSelectedValue);
                        newItem.SubItems[newItem.SubItems.Count - 1].Text = strSelectedValue;

                    }
                }
            }
            else
            {
                // For an existing type, each value is taken from the global list. The match is on
                // display name and is case-sensitive. If no row matches, the cell is left empty.
                string strDisplayName;
                string strParameterName;
                // Rows are built in m_ParameterList order, so the tab shows rows in declaration
                // order, not in global list order.
                for (int nParamTypeIdx = 0; nParamTypeIdx < m_ParameterList.Count; nParamTypeIdx++)
                {
                    strDisplayName = m_ParameterList[nParamTypeIdx].ParameterDisplayName;
                    strParameterName = m_ParameterList[nParamTypeIdx].ParameterName;
                    // The value is reset for each row, so a failed lookup leaves the cell empty
                    // rather than repeating the previous row's value.
                    strSelectedValue = "";

                    // The prefix is added before the lookup so the display name matches the
                    // prefixed name stored by SetupGlobalListViewInfoForModify.
                    if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.LinearIncrementParameter, true) == 0 ||
                    string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.CurveIncrementParameter, true) == 0)
                    {
                        string strTemporary = strParameterName;
                        strParameterName = RevitParameters.Slope_ + strTemporary;
                        strTemporary = strDisplayName;
                        strDisplayName = EPShared.LocalRM.GetString("Slope_") + strTemporary;
                    }


                    // The global list never holds the siteworks id either, so a row for it would
                    // find no match and stay empty.
                    if (string.Compare(m_ParameterList[nParamTypeIdx].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) != 0)
                    {
                        string strListViewDisplayName = string.Empty;
                        string strListViewParameterValue = string.Empty;
                        // This is a linear search: the first global row whose first column equals
                        // the display name wins, so when display names repeat, the later rows are
                        // never read. A tab of n rows against m global rows costs up to n times m
                        // comparisons.
                        for (int nSelectedParamIndex = 0;
                             nSelectedParamIndex < m_GlobalListView.Items.Count;
                             nSelectedParamIndex++)
                        {
                            strListViewDisplayName = m_GlobalListView.Items[nSelectedParamIndex].SubItems[0].Text;
                            // Reading SubItems[1] relies on every global row having a second
                            // column, which SetupGlobalListViewInfoForModify adds for each row.
                            strListViewParameterValue = m_GlobalListView.Items[nSelectedParamIndex].SubItems[1].Text;
                            if (string.Compare(strListViewDisplayName, strDisplayName, false) == 0)
                            {
                                strSelectedValue = strListViewParameterValue;
                                break;
                            }
                        }

                        // If the global list was never filled, every lookup fails and each row is
                        // added with an empty value.
                        newItem = m_ParameterListView.Items.Add(strParameterName, strDisplayName, string.Empty);
                        newItem.SubItems.Add(strSelectedValue);
                        newItem.SubItems[newItem.SubItems.Count - 1].Text = strSelectedValue;

                    }
                }
            }

            // The shared list view is placed on the selected tab. A WinForms control can have only
            // one parent, so adding it here also detaches it from any tab that still held it.
            m_StreetTabControl.SelectedTab.Controls.AddRange(new System.Windows.Forms.Control[] { m_ParameterListView });
        }

        /// <summary>
        /// Writes each row's value on the current tab back into the matching row of the global
        /// list, matched by display name. Rows with no match in the global list are dropped. It
        /// does nothing before the view first exists.
        /// </summary>
        private void UpdateGlobalListView()
        {
            // Before the first tab is set up there is no tab list view, so there are no edits to
            // save.
            if (m_ParameterListView == null)
            {
                return;
            }

            string strCurrentDisplayName = string.Empty;
            string strCurrentParameterValue = string.Empty;
            // Rows are copied in tab order, and each tab row needs a second column; rows built by
            // SetupStreetViewInfo always have one.
            for (int itr = 0; itr < m_ParameterListView.Items.Count; itr++)
            {
                strCurrentDisplayName = m_ParameterListView.Items[itr].SubItems[0].Text;
                strCurrentParameterValue = m_ParameterListView.Items[itr].SubItems[1].Text;
                // Only the first global row with the same display name, compared case-sensitively,
                // receives the value; the inner loop stops there.
                for (int gitr = 0; gitr < m_GlobalListView.Items.Count; gitr++)
                {
                    if (string.Compare(m_GlobalListView.Items[gitr].SubItems[0].Text, strCurrentDisplayName, false) == 0)
                    {
                        // Only the text changes; the global row keeps its key and position, so
                        // SetupStreetViewInfo finds it again on the next tab change.
                        m_GlobalListView.Items[gitr].SubItems[1].Text = strCurrentParameterValue;
                        break;
                    }
                }
            }
        }
        //This procedure just syncronizes the current tab to the Global List View
        private void UpdateCurrentTabListView()
        {
            // This copies in the opposite direction to UpdateGlobalListView. Each global row's
            // value goes onto the first tab row with the same display name, compared
            // case-sensitively. Tab rows with no matching global row keep their text, and global
            // rows that belong to other tabs find no match and change nothing.
            string strCurrentDisplayName = string.Empty;
            string strCurrentParameterValue = string.Empty;
            for (int gitr = 0; gitr < m_GlobalListView.Items.Count; gitr++)
            {
                strCurrentDisplayName = m_GlobalListView.Items[gitr].SubItems[0].Text;
                strCurrentParameterValue = m_GlobalListView.Items[gitr].SubItems[1].Text;
                // The whole tab list is scanned for every global row, so the cost is the product
                // of the two row counts.
                for (int pitr = 0; pitr < m_ParameterListView.Items.Count; pitr++)
                {
                    if (string.Compare(m_ParameterListView.Items[pitr].SubItems[0].Text, strCurrentDisplayName, false) == 0)
                    {
                        // Writing SubItems[1] assumes each tab row has a second column, which row
                        // building in SetupStreetViewInfo provides.
                        m_ParameterListView.Items[pitr].SubItems[1].Text = strCurrentParameterValue;
                        break;
                    }
                }
            }
        }

    }
}
