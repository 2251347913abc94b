using Autodesk.Revit.DB;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using SITES.Utilities;
using RevitMaterial = Autodesk.Revit.DB.Material;

namespace DraviLix
{   /// <summary>
    /// Form to add or modify a family type.
    /// </summary>
    public partial class AddModifyFamilyForm : BaseDialog
    {
        /// <summary>
        /// Reads m_FamilyType, m_nSeletedIndex, m_FamilyTypeContainerList, m_AllMaterialList, the
        /// length, slope and angular format options and the unit symbol types, so all of these must
        /// be assigned before it is called. Nothing is returned; the result is the content of the
        /// controls and fields. Every collection here is appended to and none is cleared, including
        /// the slope lists, combo items, tab pages and list rows, and the slope handler is attached
        /// with +=, so a second call would duplicate all entries and subscribe OnSlopeUnitsChanged
        /// twice.
        /// </summary>
        private void InitializeData()
        {
            int nAlign1;
            int nAlign2;
            int nAlign3;
            // Street lays out its controls later through m_StreetTabControl and
            // SetupStreetViewInfo, so SetupDlg and its three out values are used only for the
            // other family types.
            if (m_FamilyType != IxnelixID.Street)
            {       
                SetupDlg(out nAlign1, out nAlign2, out nAlign3);
            }

            // The captions come from the localized resource manager EPShared.LocalRM. Every
            // user-visible string in this method is looked up the same way, except the literal
            // "Default" material fallback and the literal "1.0" percentage default further down.
            m_ButtonOk.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_ButtonCancel.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            // The label text is set once here and is not changed by this method when the slope
            // unit is later picked in the dropdown.
            m_UnitLabel.Text =  EPShared.LocalRM.GetString("CurrentSlopeUnitString");
            //Set and add the slope units here.

            string strCurrentSlope = String.Empty;
            // nCurrentSlopeUnit must equal the position of the same unit in m_SlopeUnits and in
            // the combo box, which are filled below in the order ratio 10, ratio 12, rise over
            // foot, rise over inches, rise over millimetres, degrees, percentage (0 to 6). For
            // example, a project that shows slopes as DUT_RISE_OVER_FOOT yields 2, so the combo's
            // third entry is selected. Any other display unit matches no case, leaving the index
            // at -1 and strCurrentSlope empty.
            int nCurrentSlopeUnit = -1;

            // Maps the project's slope display unit to its localized label and list position. The
            // case order and the resource keys are the same as in the Add calls that follow, which
            // is what keeps label, index and unit in step.
            switch (m_SlopeFormatOptions.DisplayUnits)
            {
                case DisplayUnitType.DUT_RATIO_10:
                    strCurrentSlope = EPShared.LocalRM.GetString("SlopeUnitRatio10");
                    nCurrentSlopeUnit = 0;
                    break;
                case DisplayUnitType.DUT_RATIO_12:
                    strCurrentSlope = EPShared.LocalRM.GetString("SlopeUnitRatio12");
                    nCurrentSlopeUnit = 1;
                    break;
                case DisplayUnitType.DUT_RISE_OVER_FOOT:
                    strCurrentSlope = EPShared.LocalRM.GetString("SlopeUnitRiseFeet");
                    nCurrentSlopeUnit = 2;
                    break;
                case DisplayUnitType.DUT_RISE_OVER_INCHES:
                    strCurrentSlope = EPShared.LocalRM.GetString("SlopeUnitRiseInches");
                    nCurrentSlopeUnit = 3;
                    break;
                case DisplayUnitType.DUT_RISE_OVER_MMS:
                    strCurrentSlope = EPShared.LocalRM.GetString("SlopeUnitRiseMM");
                    nCurrentSlopeUnit = 4;
                    break;
                case DisplayUnitType.DUT_SLOPE_DEGREES:
                    strCurrentSlope = EPShared.LocalRM.GetString("SlopeUnitDegrees");
                    nCurrentSlopeUnit = 5;
                    break;
                case DisplayUnitType.DUT_PERCENTAGE:
                    strCurrentSlope = EPShared.LocalRM.GetString("SlopeUnitPercentage");
                    nCurrentSlopeUnit = 6;
                    break;
            }

            //Add the Slope Units in order to be shown in the dropdown in
            //the same order as showing in "Project Settings->Slope"
            m_SlopeUnits.Add(DisplayUnitType.DUT_RATIO_10);
            // m_SlopeUnits and m_SlopeDisplayUnits are parallel lists: index n gives a unit and
            // its label, and n is also the combo-box index of that label. Adding, removing or
            // reordering an entry here needs the same change in the other list and in the switch
            // above, or the dropdown would select and report the wrong unit.
            m_SlopeUnits.Add(DisplayUnitType.DUT_RATIO_12);
            m_SlopeUnits.Add(DisplayUnitType.DUT_RISE_OVER_FOOT);
            m_SlopeUnits.Add(DisplayUnitType.DUT_RISE_OVER_INCHES);
            m_SlopeUnits.Add(DisplayUnitType.DUT_RISE_OVER_MMS);
            m_SlopeUnits.Add(DisplayUnitType.DUT_SLOPE_DEGREES);
            m_SlopeUnits.Add(DisplayUnitType.DUT_PERCENTAGE);


            // The labels use the same resource keys as the switch, so the label at index n equals
            // strCurrentSlope whenever nCurrentSlopeUnit is n.
            m_SlopeDisplayUnits.Add(EPShared.LocalRM.GetString("SlopeUnitRatio10"));
            m_SlopeDisplayUnits.Add(EPShared.LocalRM.GetString("SlopeUnitRatio12"));
            m_SlopeDisplayUnits.Add(EPShared.LocalRM.GetString("SlopeUnitRiseFeet"));
            m_SlopeDisplayUnits.Add(EPShared.LocalRM.GetString("SlopeUnitRiseInches"));
            m_SlopeDisplayUnits.Add(EPShared.LocalRM.GetString("SlopeUnitRiseMM"));
            m_SlopeDisplayUnits.Add(EPShared.LocalRM.GetString("SlopeUnitDegrees"));
            m_SlopeDisplayUnits.Add(EPShared.LocalRM.GetString("SlopeUnitPercentage"));

            // Copies the labels into the dropdown one by one in list order, so combo index n shows
            // label n and refers to m_SlopeUnits[n].
            for (int nIndex = 0; nIndex < m_SlopeDisplayUnits.Count; nIndex++)
            {
                m_SlopeComboBox.Items.Add(m_SlopeDisplayUnits[nIndex]);
            }

            //Set the DisplayUnitType and Accuracy for Current Slope.
            m_CurrentSlopeDisplayUnitType = m_SlopeFormatOptions.DisplayUnits;
            // The previous unit starts equal to the current one, both taken from the project's
            // slope format options, so before any change in the dropdown there is no difference
            // between them.
            m_PreviousSlopeDisplayUnitType = m_CurrentSlopeDisplayUnitType;
            // Slope accuracy comes from RevitGeometry.GetSlopeAccuracy for the chosen unit rather
            // than from m_SlopeFormatOptions. Every slope value shown in modify mode is formatted
            // with this unit and accuracy pair, while lengths use m_FormatOptions instead.
            m_dCurrentSlopeAccuracy = RevitGeometry.GetSlopeAccuracy(m_CurrentSlopeDisplayUnitType);

            // SelectedIndex is set before the handler is attached, so this first selection does
            // not call OnSlopeUnitsChanged; only changes made afterwards do. When the project's
            // unit matched no case the index is -1 and no entry is selected.
            m_SlopeComboBox.SelectedIndex = nCurrentSlopeUnit;
            m_SlopeComboBox.SelectedIndexChanged += new System.EventHandler(OnSlopeUnitsChanged);

            FamilyTypeContainer TypeItem;
            //Add Function
            if (m_nSeletedIndex < 0)
            {
                // A negative m_nSeletedIndex means a new type is being added. The title starts
                // from the localized add text and each case appends a space and a family name, so
                // for Curb it reads the AddDialog text, a space, then CurbTypeManagerString
                // followed directly by _TypeString.
                Text = EPShared.LocalRM.GetString("AddDialog");
                TypeItem = new FamilyTypeContainer();

                // PatioWalk and PlantMix have no case in this switch, so in add mode they keep the
                // base title and receive no controls, dropdown entries or help ID from here.
                switch (m_FamilyType)
                {
                    //Street editing is a totally different set of events when compared to others.
                    case IxnelixID.Street:
                        // Street uses a new QuantumListView stored in m_GlobalListView and
                        // prepared for adding by SetupGlobalListViewInfoForAdd, instead of the
                        // rows of m_ParameterListView that the other family types use.
                        m_GlobalListView = new QuantumListView();

                        SetupGlobalListViewInfoForAdd();

                        // Selects by label the same entry that nCurrentSlopeUnit already chose by
                        // index. The handler is attached at this point, so it would run only if
                        // this assignment moved the selection.
                        m_SlopeComboBox.SelectedItem = strCurrentSlope;

                        //Set the TabControl for Street Type
                        m_StreetTabControl.SelectedIndex = 0;
                        // Page 0 is made current and the control is given the first tab-order
                        // position before any page exists; the pages themselves are added next.
                        m_StreetTabControl.TabIndex = 0;

                        // The four pages are added in a fixed order and page 0 is the street
                        // information page. Its text is what SetupStreetViewInfo receives below,
                        // so changing the order here changes which page that setup is given.
                        m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("StreetInfoTabString"));
                        m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("CurbGutterTabString"));
                        m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("SlopeProjectionTabString"));
                        m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("GeneralParametersTabString"));

                        // The mode flag is assigned before SetupStreetViewInfo runs, so the flag
                        // already reads Add during that call.
                        m_AddOrModify = FormForAddOrModify.Add;

                        // Only the text of the first tab page is passed to the setup call; the
                        // other three pages are not named in this method.
                        SetupStreetViewInfo(m_StreetTabControl.TabPages[0].Text);
                        Text += " " + EPShared.LocalRM.GetString("StreetTypeManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        // Street add and street modify use different help IDs, the modify one
                        // being set in the modify switch below.
                        ContextualHelpID = "HID_SDtypeStreetAddInfo";

                        break;
                    case IxnelixID.Curb:
                        // Non-street types show their parameters in m_ParameterListView with the
                        // OK and Cancel buttons beside it. In this method only the add path puts
                        // these three controls on the form; the modify cases only fill dropdowns.
                        Controls.AddRange(new Control[] { m_ParameterListView, m_ButtonOk, m_ButtonCancel });

                        // Every material name from m_AllMaterialList goes into the material
                        // dropdown in list order, before the family's view setup runs. With an
                        // empty material list the dropdown stays empty.
                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        // SetupCurbViewInfo is called after the material names are in place, so
                        // the dropdown is already filled while the curb view is being set up.
                        SetupCurbViewInfo();
                        Text += " " + EPShared.LocalRM.GetString("CurbTypeManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        ContextualHelpID = "HID_SDtypeCurbAdd";
                        break;

                    case IxnelixID.Sidewalk:
                        Controls.AddRange(new Control[] { m_ParameterListView, m_ButtonOk, m_ButtonCancel });
                        // Center is added before Side, so index 0 is Center and index 1 is Side.
                        // Modify mode uses the same order, and the stored location line comment
                        // further down also reads 0 as center and 1 as side.
                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("CenterString"));
                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("SideString"));
                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        SetupSideWalkViewInfo();

                        Text += " " + EPShared.LocalRM.GetString("SidewalkTypeManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        ContextualHelpID = "HID_SDtypeSidewalkAdd";
                        break;

                    case IxnelixID.RetainingWall:
                        Controls.AddRange(new Control[] { m_ParameterListView, m_ButtonOk, m_ButtonCancel });
                        // No is added before Yes, giving No index 0 and Yes index 1, the same
                        // pairing as the stored flag values 0 and 1 that modify mode turns into
                        // these labels.
                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("NoString"));
                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("YesString"));

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        SetupRetainingWallsViewInfo();

                        Text += " " + EPShared.LocalRM.GetString("RetainingWallManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        ContextualHelpID = "HID_SDtypeRetainingWallAdd";
                        break;

                    case IxnelixID.Steps:
                        // Steps adds the same three controls and the material names as the other
                        // types but sets no ContextualHelpID, here or in modify, so whatever value
                        // the property already held is kept.
                        Controls.AddRange(new Control[] { m_ParameterListView, m_ButtonOk, m_ButtonCancel });

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        SetupStepsViewInfo();

                        Text += " " + EPShared.LocalRM.GetString("StepsManagerString") + EPShared.LocalRM.GetString("_TypeString");
                        break;

                    case IxnelixID.ParkingLot:
                        // Parking lot has no extra choices in CmbBox; only the material dropdown
                        // is filled before its view setup.
                        Controls.AddRange(new Control[] { m_ParameterListView, m_ButtonOk, m_ButtonCancel });
                    
                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        SetupParkingLotViewInfo();

                        Text += " " + EPShared.LocalRM.GetString("ParkingLotManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        ContextualHelpID = "HID_SDtypeParkinglotAdd";
                        break;

                    case IxnelixID.SoftTerrain:
                        // Soft terrain follows the same steps as parking lot: controls, material
                        // names, view setup, title and help ID, in that order.
                        Controls.AddRange(new Control[] { m_ParameterListView, m_ButtonOk, m_ButtonCancel });

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        SetupSoftTerrainViewInfo();

                        Text += " " + EPShared.LocalRM.GetString("SoftTerrainManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        ContextualHelpID = "HID_SDtypeSoftTerrainAdd";
                        break;
                }
            }

            //Modify Function
            if (m_nSeletedIndex >= 0)
            {
                // InputItem is replaced by every row added in the loop below; the instance created
                // here is only its starting value.
                ListViewItem InputItem = new ListViewItem();
                string strDisplayName, strParameterName, strValue;

                // Modify mode: the title is reset to the localized modify text, which drops
                // anything assigned to Text earlier, and each case below appends its family name.
                Text = EPShared.LocalRM.GetString("ModifyDialog");


                // Unlike add mode, none of these cases adds controls to the form. They fill the
                // CmbBox and MaterialCmbBox of m_ParameterListView and set the title and help ID;
                // the rows themselves come from the loop further down.
                switch (m_FamilyType)
                {
                    case IxnelixID.PatioWalk:
                        // PatioWalk and PlantMix get only a trailing space in the title and add
                        // nothing to either dropdown.
                        Text += " ";
                        break;
                    case IxnelixID.PlantMix:
                        Text += " ";
                        break;
                    //Deal with Street Type Family Modify
                    case IxnelixID.Street:
                        {
                            //Context help designed for street type
                            ContextualHelpID = "HID_SDtypeStreetModifyInfo";
                        }
                        // Street sets only its help ID in this switch; its title, tabs and list
                        // view are set in the else branch at the end of this method.
                        break;
                    case IxnelixID.Curb:
                        Text += " " + EPShared.LocalRM.GetString("CurbTypeManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        //Context help designed for Curb type
                        ContextualHelpID = "HID_SDtypeCurbModify";
                        break;

                    case IxnelixID.Sidewalk:
                        // Same Center then Side order as in add mode, so the dropdown indexes mean
                        // the same in both modes.
                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("CenterString"));
                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("SideString"));

                        Text += " " + EPShared.LocalRM.GetString("SidewalkTypeManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        //Context help designed for SIDEWALK type
                        ContextualHelpID = "HID_SDtypeSidewalkModify";
                        break;

                    case IxnelixID.RetainingWall:
                        // Same No then Yes order as in add mode.
                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("NoString"));

                        m_ParameterListView.CmbBox.Items.Add(EPShared.LocalRM.GetString("YesString"));

                        Text += " " + EPShared.LocalRM.GetString("RetainingWallManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        //Context help designed for Retaining Wall type
                        ContextualHelpID = "HID_SDtypeRetainingWallModify";
                        break;

                    case IxnelixID.Steps:
                        // Steps again sets no help ID; only the title and the material names are
                        // filled.
                        Text += " " + EPShared.LocalRM.GetString("StepsManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }
                        break;

                    case IxnelixID.ParkingLot:
                        // Parking lot takes the title, material names and help ID, with no entries
                        // for CmbBox.
                        Text += " " + EPShared.LocalRM.GetString("ParkingLotManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        //Context help designed for Parking lot type
                        ContextualHelpID = "HID_SDtypeParkinglotModify";
                        break;

                    case IxnelixID.SoftTerrain:
                        // Soft terrain takes the title, material names and help ID, with no
                        // entries for CmbBox.
                        Text += " " + EPShared.LocalRM.GetString("SoftTerrainManagerString") + EPShared.LocalRM.GetString("_TypeString");

                        foreach (RevitMaterial SelectedMaterial in m_AllMaterialList)
                        {
                            m_ParameterListView.MaterialCmbBox.Items.Add(SelectedMaterial.Name);
                        }

                        //Context help designed for SoftTerrain type
                        ContextualHelpID = "HID_SDtypeSoftTerrainModify";
                        break;
                }

                //Regardless of the family time, there's always a general index of
                //where the "TypeName" parameter is. Find it and extract it out,
                //put it at the top.
                int nIndex = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList.FindIndex(CheckTypeNameParameter);

                //The lack of 'type name' parameter implies an error. Therefore here
                //we create a parameter that just belongs to us.
                if (nIndex < 0)
                {
                    // CheckTypeNameParameter decides what counts as the type name parameter, and
                    // FindIndex returns -1 when nothing in the list matches. Only then is a new
                    // string parameter built, named RevitParameters.TypeNamePlantFamilyType and
                    // holding the FamilyTypeName of the selected type's wrapper. A parameter that
                    // is found keeps the position it already has.
                    FamilyParameterWrapper TypeNameParameter = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"),
                        RevitParameters.TypeNamePlantFamilyType, m_FamilyTypeContainerList[m_nSeletedIndex].FamilyTypeWrapper.FamilyTypeName, StorageType.String);

                    // The insert changes the shared container inside m_FamilyTypeContainerList
                    // rather than a copy made here, so the new parameter stays in that list after
                    // the dialog closes and becomes the first row listed below.
                    m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList.Insert(0, TypeNameParameter);
                }

                //Street Type doesn't need it since it's technically a type of Family itself.
                if (m_FamilyType != IxnelixID.Street)
                {
                    // Each parameter of the selected type becomes at most one row, in list order.
                    // Skipped names and the sidewalk location line produce no row, so the row
                    // count can be lower than the parameter count.
                    for (int nCounter = 0; nCounter < m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList.Count; nCounter++)
                    {
                        //FamilyParameterList stores all modifiable parameters
                        strDisplayName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].DisplayName;
                        // These are working copies: strValue and the two names are rewritten below
                        // for display, but this loop never writes to the stored
                        // FamilyParameterList entries.
                        strParameterName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName;
                        strValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value;

                        //Exception, Ignore those Parameters
                        if ((string.Compare(strParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) == 0) ||
                            (string.Compare(strParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) == 0)||
                            (string.Compare(strParameterName, SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter, true) == 0)
                            )
                        {
                            // The region name, unique ID and SiteworksID parameters are compared
                            // without regard to case and are never shown, for every family type.
                            continue;
                        }

                        #region PlantMix
                        // PlantMix converts spacing to a length, fills in a missing spacing
                        // method, and gives a missing percentage a default of 1.0.
                        if (m_FamilyType == IxnelixID.PlantMix)
                        {
                            //Plant Mix spacing parameter
                            if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
                            {
                                // Spacing starts at 1.0 and is replaced by the parsed number only
                                // when strValue is not null. The result is then rendered as a
                                // length using the display units and accuracy of m_FormatOptions.
                                double dOldValue = 1.0;

                                if ((strParameterName != string.Empty) && (strValue != null))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                // Units_ConvertDoubleToString writes the formatted text back into
                                // strValue through ref, so the display string replaces the raw
                                // stored number before the row is added.
                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SpacingMethodPlantMixFamilyParameter, true) == 0)
                            {
                                //just show the old Parameter defined in file, if empty, show the first
                                strValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value;
                                // A null or empty spacing method is shown as the localized
                                // triangular label; any stored text is shown as it is.
                                if (strValue == string.Empty || strValue == null)
                                {                                  
                                    strValue = EPShared.LocalRM.GetString("PlantMixSpacingMethodTriangular");
                                }
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
                            {
                                //just show the old Parameter defined in file, if empty, show the first
                                if (strValue == null)
                                {
                                    // Null and empty percentages both become the literal "1.0",
                                    // which is shown directly and not passed through unit
                                    // formatting.
                                    strValue = "1.0";
                                }
                                else if ((strValue != null) && (strValue == string.Empty))
                                {
                                    strValue = "1.0";
                                }
                            }
                        }
                        #endregion

                        #region PatioPath Walk
                        else if (m_FamilyType == IxnelixID.PatioWalk)
                        {
                            // Thickness and edge width are lengths: a null or empty value falls
                            // back to 1.0, and any other value is parsed, and either result is
                            // then formatted with m_FormatOptions.
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0))
                            {
                                double dOldValue = 1.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }
                                //Exception End

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0) ||
                               (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0))
                            {
                                // Edge and mowing strip hold a 0/1 flag: null, empty or "0" show
                                // the localized No, "1" shows Yes, and any other stored value, for
                                // example "2", is shown unchanged.
                                strValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value;
                                if((strValue == string.Empty) || (strValue == null))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "0", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "1", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("YesString");
                                }
                            }
                        }
                        #endregion

                        #region SoftTerrain
                        else if (m_FamilyType == IxnelixID.SoftTerrain)
                        {
                            // Left and right offset widths are lengths with a 0.0 fallback for a
                            // null or empty value, formatted with m_FormatOptions.
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SoftTerrainLeftOffsetWidthParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SoftTerrainRightOffsetWidthParameter, true) == 0))
                            {
                                double dOldValue = 0.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            //SoftTerrain Cut Slope and Fill Slope
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SoftTerrainCutSlopeParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SoftTerrainFillSlopeParameter, true) == 0))
                            {
                                // Cut and fill slopes use the current slope unit, its accuracy and
                                // m_SlopeUnitSymbolType instead of the length options. Any
                                // exception while parsing leaves the slope at 0, so an unreadable
                                // stored value is shown as a zero slope rather than ending the
                                // method.
                                double dOldSlope = 0.0;

                                //Exception
                                
                                    try
                                    {
                                        if (!string.IsNullOrEmpty(strValue))
                                        {
                                            dOldSlope = strValue.ToDouble();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        dOldSlope = 0;
                                    }
                                //Exception End

                                RevitGeometry.Units_ConvertDoubleToString(dOldSlope,
                                    m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                    m_SlopeUnitSymbolType, m_Units, ref strValue, true);
                            }
                        }
                        #endregion
                        #region Street Add
                        else if (m_FamilyType == IxnelixID.Street)
                        {
                            //The three numeric parameters (offset/height/boulevard) in Street Type parameter need to be modified
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbOffsetParameter, true) == 0) ||
                                ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbHeightParameter, true) == 0)) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetBoulevardWidthParameter, true) == 0))
                            {
                                double dOldValue = 0.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }
                                //Exception End

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetGutterWidthParameter, true) == 0) ||
                              ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbWidthParameter, true) == 0)))
                            {
                                //A default of 0 produces errors in the unit conversion, so 0.0833333 is used instead.
                                double dOldValue = RevitDefines.EPC_FOOT_PER_INCH;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }
                                //Exception End

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbDisplayParameter, true) == 0))
                            {
                                strValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value;
                                if ((strValue == string.Empty) || (strValue == null))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "0", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "1", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("YesString");
                                }
                            }
                            //The numeric parameter in Street Type parameter need to be modified: cross/gutter/Cut/Fill, need to change the slope's ratio
                            else if (
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCrossSlopeParameter, true) == 0) ||
                                ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetGutterSlopeParameter, true) == 0)) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCutSlopeParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetFillSlopeParameter, true) == 0)
                                )
                            {
                                //Ratio to Slope
                                double dOldSlope = 0.0;

                                //Exception
                                try
                                {
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        dOldSlope = strValue.ToDouble();
                                    }
                                }
                                catch (Exception)
                                {
                                    dOldSlope = 0;
                                }
                                //Exception End

                                RevitGeometry.Units_ConvertDoubleToString(dOldSlope,
                                    m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                    m_SlopeUnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbDisplayParameter, true) == 0))
                            {
                                strValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value;
                                if ((strValue == string.Empty) || (strValue == null))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "0", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "1", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("YesString");
                                }
                            }


                                //if old value has been null, set it as Default if it's street type, 
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetPavementSurfaceParameter, true) == 0) ||
                                    (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbMaterialParameter, true) == 0))
                            {
                                //Exception
                                if (strValue != string.Empty)
                                {
                                    string stringToFind = strValue;

                                    var SelectedMaterials = from SelectedMaterial in m_AllMaterialList
                                                            where SelectedMaterial.Id.IntegerValue == Convert.ToInt32(stringToFind)
                                                            select SelectedMaterial;
                                    var SelectedMaterialsList = SelectedMaterials.ToList<RevitMaterial>();

                                    if (SelectedMaterialsList.Count >= 1)
                                    {
                                        strValue = SelectedMaterialsList.ElementAt(0).Name;
                                    }
                                    else
                                    {
                                        strValue = "Default";
                                    }
                                }
                                //Exception End
                            }
                        }
                        #endregion

                        #region Curb
                        else if (m_FamilyType == IxnelixID.Curb)
                        {
                            // Seven curb values, including the base and subbase depths, are
                            // lengths with a 0.0 fallback. Four of the names are
                            // RevitParameters.Street* constants, so a curb type is read through
                            // the same parameter names as a street type.
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbHeightParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.CurbGutterHeightParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbOffsetParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbWidthParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetGutterWidthParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.CurbBaseSurfaceParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.CurbSubbaseSurfaceParameter, true) == 0))
                            {
                                double dOldValue = 0.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue, 
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetGutterSlopeParameter, true) == 0)
                            {
                                // The gutter slope follows the slope path: it is parsed inside
                                // try/catch with 0 on failure and formatted in the current slope
                                // unit and accuracy.
                                double dOldSlope = 0.0;

                                //Exception
                                try
                                {
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        dOldSlope = strValue.ToDouble();
                                    }
                                }
                                catch (Exception)
                                {
                                    dOldSlope = 0;
                                }
                                //Exception End

                                RevitGeometry.Units_ConvertDoubleToString(dOldSlope,
                                    m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                    m_SlopeUnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StreetCurbMaterialParameter, true) == 0)
                            {
                                //Exception
                                if (strValue != string.Empty)
                                {
                                    // The stored value is a material element id as text. The query
                                    // compares it with each material's Id.IntegerValue; the first
                                    // match in m_AllMaterialList order supplies the shown name,
                                    // and no match gives the literal "Default". The query only
                                    // runs at ToList, so with an empty material list
                                    // Convert.ToInt32 is never called and the result is "Default",
                                    // while with materials present a non-numeric value makes
                                    // Convert.ToInt32 throw, and nothing in this method catches
                                    // it.
                                    string stringToFind = strValue;

                                    var SelectedMaterials = from SelectedMaterial in m_AllMaterialList
                                                            where SelectedMaterial.Id.IntegerValue == Convert.ToInt32(stringToFind)
                                                            select SelectedMaterial;
                                    var SelectedMaterialsList = SelectedMaterials.ToList<RevitMaterial>();

                                    if (SelectedMaterialsList.Count >= 1)
                                    {
                                        strValue = SelectedMaterialsList.ElementAt(0).Name;
                                    }
                                    else
                                    {
                                        strValue = "Default";
                                    }
                                }
                                //Exception End
                            }
                        }
                        #endregion

                        #region Sidewalk
                        else if (m_FamilyType == IxnelixID.Sidewalk)
                        {
                            // Sidewalk width is a length with a 0.0 fallback for a null or empty
                            // value.
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkWidthParameter, true) == 0)) 
                            {
                                double dOldValue = 0.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkLocationLineParameter, true) == 0)
                            {
                                // The location line is left out of the list entirely: continuing
                                // here skips the row, so a sidewalk type never shows this
                                // parameter in modify mode, even though its Center and Side
                                // entries were added to CmbBox above.
                                continue;
                            }
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkPavementDepthParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkBaseSurfaceParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkSubbaseSurfaceParameter, true) == 0))
                            {
                                // Pavement depth, base and subbase are lengths. Unlike most length
                                // cases in this loop, the parsing sits inside try/catch, so a
                                // failed parse shows 0.0 instead of leaving the method.
                                double dOldValue = 0.0;
                                //Exception
                                try
                                {
                                    if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                    {
                                        dOldValue = strValue.ToDouble();
                                    }
                                }
                                catch (Exception)
                                {
                                    dOldValue = 0;
                                }
                                

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkCutSlopeParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkFillSlopeParameter, true) == 0))
                            {
                                // Sidewalk cut and fill slopes use the slope unit and accuracy,
                                // with 0 on any parsing exception.
                                double dOldSlope = 0.0;

                                //Exception
                                try
                                {
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        dOldSlope = strValue.ToDouble();
                                    }
                                }
                                catch (Exception)
                                {
                                    dOldSlope = 0;
                                }
                                //Exception End

                                

                                RevitGeometry.Units_ConvertDoubleToString(dOldSlope,
                                    m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                    m_SlopeUnitSymbolType, m_Units, ref strValue, true);
                            }
                            //LocationLine 0-Center  1-Side
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkLocationLineParameter, true) == 0)
                            {
                                strValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value;

                                if ((strValue == null) || (strValue == string.Empty))
                                {
                                    strValue = EPShared.LocalRM.GetString("CenterString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "0", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("CenterString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "1", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("SideString");
                                }
                            }
                            //if old value has been null, set it as "Default"   
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.SideWalkPavementSurfaceParameter, true) == 0))
                            {
                                //Exception
                                if (strValue != string.Empty)
                                {
                                    // Same id-to-name lookup as for curb material: the first
                                    // material with a matching integer id supplies the name, no
                                    // match gives "Default", and a non-numeric value throws only
                                    // when the material list is not empty.
                                    string stringToFind = strValue;

                                    var SelectedMaterials = from SelectedMaterial in m_AllMaterialList
                                                            where SelectedMaterial.Id.IntegerValue == Convert.ToInt32(stringToFind)
                                                            select SelectedMaterial;
                                    var SelectedMaterialsList = SelectedMaterials.ToList<RevitMaterial>();

                                    if (SelectedMaterialsList.Count >= 1)
                                    {
                                        strValue = SelectedMaterialsList.ElementAt(0).Name;
                                    }
                                    else
                                    {
                                        strValue = "Default";
                                    }
                                }
                                //Exception End
                            }
                        }
                        #endregion
                        #region RetainingWall Add
                        else if (m_FamilyType == IxnelixID.RetainingWall)
                        {
                            //Add for RetainingWall Width Height BaseSurface SubbaseSurface
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallWidthParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallHeightParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallBaseSurfaceParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallSubbaseSurfaceParameter, true) == 0))
                            {
                                // Width, height, base and subbase of the retaining wall are
                                // lengths with a 0.0 fallback, formatted with m_FormatOptions.
                                double dOldValue = 0.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }

                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallCutSlopeParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallFillSlopeParameter, true) == 0))
                            {
                                // Retaining-wall cut and fill slopes are parsed inside try/catch
                                // and formatted in the current slope unit and accuracy.
                                double dOldSlope = 0.0;

                                //Exception
                                try
                                {
                                    if (!string.IsNullOrEmpty(strValue))
                                    {
                                        dOldSlope = strValue.ToDouble();
                                    }
                                }
                                catch (Exception)
                                {
                                    dOldSlope = 0;
                                }
                                //Exception End

                                RevitGeometry.Units_ConvertDoubleToString(dOldSlope,
                                    m_CurrentSlopeDisplayUnitType, m_dCurrentSlopeAccuracy,
                                    m_SlopeUnitSymbolType, m_Units, ref strValue, true);
                            }

                            //Add for Slope Projection 0-no 1-yes
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallSlopeProjectionParameter, true) == 0)
                            {
                                //just show the old Parameter defined in file, if empty or null, show No
                                strValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value;
                                // Slope projection is a 0/1 flag: null, empty or "0" show No, "1"
                                // shows Yes, and any other value is shown unchanged. These labels
                                // are the same strings placed in CmbBox for this family.
                                if((strValue == string.Empty) || (strValue == null))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "0", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("NoString");
                                }
                                else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].Value, "1", true) == 0))
                                {
                                    strValue = EPShared.LocalRM.GetString("YesString");
                                }
                            }

                            //Add for material
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.RetainingWallMaterialParameter, true) == 0))
                            {
                                //Exception
                                if (strValue != string.Empty)
                                {
                                    // The material id is turned into a name from
                                    // m_AllMaterialList, or "Default" when no material has that
                                    // id.
                                    string stringToFind = strValue;

                                    var SelectedMaterials = from SelectedMaterial in m_AllMaterialList
                                                            where SelectedMaterial.Id.IntegerValue == Convert.ToInt32(stringToFind)
                                                            select SelectedMaterial;
                                    var SelectedMaterialsList = SelectedMaterials.ToList<RevitMaterial>();

                                    if (SelectedMaterialsList.Count >= 1)
                                    {
                                        strValue = SelectedMaterialsList.ElementAt(0).Name;
                                    }
                                    else
                                    {
                                        strValue = "Default";
                                    }
                                }
                                //Exception End
                            }
                        }
                        #endregion

                        #region Steps
                        else if (m_FamilyType == IxnelixID.Steps)
                        {
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StepsHeightParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StepsTreadParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StepsWidthParameter, true) == 0))
                            {
                                // Height, tread and width of steps are lengths with a 0.0 fallback
                                // for a null or empty value.
                                double dOldValue = 0.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }

                            //if old value has been null, set it as Default
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.StepsMaterialParameter, true) == 0))
                            {
                                //Exception
                                if (strValue != string.Empty)
                                {
                                    // The steps material id is looked up the same way as the other
                                    // materials, with "Default" when no material has that id.
                                    string stringToFind = strValue;

                                    var SelectedMaterials = from SelectedMaterial in m_AllMaterialList
                                                            where SelectedMaterial.Id.IntegerValue == Convert.ToInt32(stringToFind)
                                                            select SelectedMaterial;
                                    var SelectedMaterialsList = SelectedMaterials.ToList<RevitMaterial>();

                                    if (SelectedMaterialsList.Count >= 1)
                                    {
                                        strValue = SelectedMaterialsList.ElementAt(0).Name;
                                    }
                                    else
                                    {
                                        strValue = "Default";
                                    }
                                }
                                //Exception End
                            }
                        }
                        #endregion

                        #region ParkingLot Add
                        else if (m_FamilyType == IxnelixID.ParkingLot)
                        {
                            //Add for ParkingLot PavementDepth ParkingBaseDepth ParkingSubBaseDepth
                            if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.ParkingLotPavementDepthParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.ParkingLotParkingBaseDepthParameter, true) == 0) ||
                                (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.ParkingLotParkingSubBaseDepthParameter, true) == 0))
                            {
                                // The three parking-lot depths are lengths with a 0.0 fallback for
                                // a null or empty value.
                                double dOldValue = 0.0;

                                //Exception
                                if ((strParameterName != string.Empty) && (strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }

                            //Add for pavement surface
                            else if ((string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[nCounter].ParameterName, RevitParameters.ParkingLotParkingPavementSurfaceParameter, true) == 0))
                            {
                                //Exception
                                if (strValue != string.Empty)
                                {
                                    // The pavement surface id is turned into a material name, or
                                    // "Default" when nothing in m_AllMaterialList matches.
                                    string stringToFind = strValue;

                                    var SelectedMaterials = from SelectedMaterial in m_AllMaterialList
                                                            where SelectedMaterial.Id.IntegerValue == Convert.ToInt32(stringToFind)
                                                            select SelectedMaterial;
                                    var SelectedMaterialsList = SelectedMaterials.ToList<RevitMaterial>();

                                    if (SelectedMaterialsList.Count >= 1)
                                    {
                                        strValue = SelectedMaterialsList.ElementAt(0).Name;
                                    }
                                    else
                                    {
                                        strValue = "Default";
                                    }
                                }
                                //Exception End
                            }
                        }
                        #endregion

                        //Do These to all
                        if (string.Compare(strParameterName, RevitParameters.LinearIncrementParameter, true) == 0)
                        {
                            //PropertyName at the moment is the same.
                            string temp = strParameterName;
                            // This part runs after the family-specific part for every non-street
                            // type. The row key becomes RevitParameters.Slope_ joined in front of
                            // the stored name, and the visible label gets the localized Slope_
                            // prefix, so the row no longer carries the plain stored name as its
                            // key.
                            strParameterName = RevitParameters.Slope_ + temp;

                            //But the name displayed are different
                            temp = strDisplayName;
                            strDisplayName = EPShared.LocalRM.GetString("Slope_") + temp;

                            try
                            {
                                // The linear increment is formatted as a length with
                                // m_FormatOptions. If parsing or formatting throws, the row shows
                                // m_strLinearIncrement instead of the stored value.
                                double dOldValue = 0.0;

                                //Exception
                                if ((strValue != null) && (strValue != string.Empty))
                                {
                                    dOldValue = strValue.ToDouble();
                                }

                                RevitGeometry.Units_ConvertDoubleToString(dOldValue,
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                    m_UnitSymbolType, m_Units, ref strValue, true);
                            }
                            catch (Exception)
                            {
                                strValue = m_strLinearIncrement;
                            }
                        }
                        else if (string.Compare(strParameterName, RevitParameters.CurveIncrementParameter, true) == 0)
                        {
                            //PropertyName at the moment is the same.
                            string temp = strParameterName;
                            // The curve increment is renamed the same way: RevitParameters.Slope_
                            // in front of the key and the localized Slope_ prefix in front of the
                            // label.
                            strParameterName = RevitParameters.Slope_ + temp;

                            temp = strDisplayName;
                            strDisplayName = EPShared.LocalRM.GetString("Slope_") + temp;

                            try
                            {
                                // The stored number is treated as radians and converted to an
                                // angle string using the angular display unit, m_dAngularRounding
                                // and the angular and decimal symbol types. Any exception shows
                                // m_strCircularIncrement instead.
                                double dOldValue = 0.0;

                                //Exception
                                if (!string.IsNullOrEmpty(strValue))
                                {
                                    dOldValue = strValue.ToDouble();
                                }
                                //Exception End

                                RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits,
                                    dOldValue, m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strValue);
                            }
                            catch (Exception)
                            {
                                strValue = m_strCircularIncrement;
                            }
                        }

                        //This is the default setting for all FamilyTypes
                        InputItem = m_ParameterListView.Items.Add(strParameterName,
                            strDisplayName, string.Empty);

                        // A null strValue becomes empty text, so every row always gets a value
                        // column, even for parameters that no branch above handled.
                        if (strValue == null)
                        {
                            strValue = string.Empty;
                        }

                        // The value becomes the row's second sub-item; a ListViewItem's first
                        // sub-item is its own text, so this is the second column. The next line
                        // writes the same text to that last sub-item again.
                        InputItem.SubItems.Add(strValue);

                        InputItem.SubItems[InputItem.SubItems.Count - 1].Text = strValue;
                    }
                }
                // Values for Street
                else
                {
                    // Street modify follows the add path: a new m_GlobalListView set up by
                    // SetupGlobalListViewInfoForModify, the same four tab pages in the same order,
                    // and SetupStreetViewInfo given page 0's text. Unlike add, it does not set the
                    // tab control's SelectedIndex or TabIndex and does not select the slope entry
                    // by label.
                    m_GlobalListView = new QuantumListView();

                    SetupGlobalListViewInfoForModify();

                    m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("StreetInfoTabString"));
                    m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("CurbGutterTabString"));
                    m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("SlopeProjectionTabString"));
                    m_StreetTabControl.TabPages.Add(EPShared.LocalRM.GetString("GeneralParametersTabString"));

                    Text += " " + EPShared.LocalRM.GetString("StreetTypeManagerString") + EPShared.LocalRM.GetString("_TypeString");
                    // The mode flag is set to Modify before SetupStreetViewInfo runs, so the flag
                    // already reads Modify during that call, just as it reads Add on the add path.
                    m_AddOrModify = FormForAddOrModify.Modify;

                    SetupStreetViewInfo(m_StreetTabControl.TabPages[0].Text);
                }
            }
        }
    }
}
