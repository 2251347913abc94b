/*
 * Edits one family type's parameters in a modal dialog, either as a plant mix or as a path/walk,
 * depending on the dialog type. The constructor stores the caller's parameter templates, the
 * shared container list, the unit formatting settings and a selected index. InitializeData then
 * fills a two-column list view, with defaults for a new type (negative index) or with the selected
 * container's stored values turned into display text. ParameterListViewOnListViewItemChanged
 * checks and reformats each edited cell. OnButtonOkClicked validates all rows together, then
 * appends a new FamilyTypeContainer or writes values back into the selected one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using Autodesk.Revit.DB;

using static DraviLix.EPShared;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// DialogResult becomes OK only after the OK handler's checks pass and its data is written into
    /// the shared list. Each failed check returns before that point, so the form stays open for
    /// correction.
    /// </summary>
    public class AddModifyMix : BaseDialog
    {
        /// <summary>
        /// Revit Units object handed to every parse and format call, so typed lengths are read and
        /// shown with the same settings.
        /// </summary>
        private Units m_Units;
        private const UnitType m_LengthUnitType = UnitType.UT_Length;
        private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        private const UnitType m_AngularUnitType = UnitType.UT_Angle;
        private Autodesk.Revit.DB.DisplayUnit m_DisplayUnitSystem;
        /// <summary>
        /// Its DisplayUnits and Accuracy drive every length shown in the list view. That covers
        /// default thickness and edge width, the restored plant spacing, reformatted input and the
        /// edge width limit quoted in the error message.
        /// </summary>
        private FormatOptions m_FormatOptions;
        /// <summary>
        /// Passed with the format options to each length formatting call, so every formatted value
        /// in the dialog uses the same symbol style.
        /// </summary>
        private UnitSymbolType m_UnitSymbolType;

        /// <summary>
        /// Index into m_FamilyTypeContainerList of the type being modified. Any negative value,
        /// such as the default -1, puts both InitializeData and the OK handler in add mode, which
        /// builds a new container instead of editing one.
        /// </summary>
        private int m_nSeletedIndex = -1;

        /// <summary>
        /// Holds the same list object the caller passed by reference. In add mode OK appends a
        /// container to it, and in modify mode OK edits the selected entry in place, so the caller
        /// sees every change through its own reference.
        /// </summary>
        private List<FamilyTypeContainer> m_FamilyTypeContainerList;
        /// <summary>
        /// Parameter templates, read only in add mode. Each template's ParameterName becomes the
        /// row key and its ParameterDisplayName the visible label.
        /// </summary>
        private List<FamilyParameterTypeWrapper> m_ParameterList = new List<FamilyParameterTypeWrapper>();
        /// <summary>
        /// Editable two-column grid. Each row's Name holds the internal parameter name, subitem 0
        /// the display name and subitem 1 the value text. Validation and saving mostly match rows
        /// by the display text, so labels must equal the localized resource strings used in the
        /// comparisons.
        /// </summary>
        private QuantumListView m_ParameterListView = new QuantumListView();
        /// <summary>
        /// DialogType.PlantMix selects the plant mix rules. Any other value gets the path/walk
        /// rules in InitializeData, the change handler and the OK handler.
        /// </summary>
        private DialogType m_DlgType;
        /// <summary>
        /// Passed to ValueConversion.ToString whenever a number is turned into stored text. Saved
        /// values use this separator rather than the display formatting shown in the grid.
        /// </summary>
        private DecimalSymbol m_DecimalSymbolType;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_ButtonOk;
        private System.Windows.Forms.Button m_ButtonCancel;

        /// <summary>
        /// Every field is assigned before InitializeData, because that method reads them to build
        /// the rows. The cell-change handler is attached only after the rows have been filled.
        /// </summary>
        public AddModifyMix(List<FamilyParameterTypeWrapper> _ParameterList,
                            ref List<FamilyTypeContainer> _FamilyTypeContainerList,
                            Units _Units,
                            DisplayUnit _UnitType,
                            FormatOptions _FormatOption,
                            UnitSymbolType _UnitSymbolType,
                            DecimalSymbol _DecimalSymbolType,
                            int _nSelectedIndex,
                            DialogType _DlgType)
        {
            // Creates the OK and Cancel buttons. InitializeData later overwrites their text and
            // adds the list view to Controls, so this call has to run first.
            InitializeComponent();

            m_ParameterList = _ParameterList;
            m_FamilyTypeContainerList = _FamilyTypeContainerList;
            m_DisplayUnitSystem = _UnitType;
            m_FormatOptions = _FormatOption;
            m_UnitSymbolType = _UnitSymbolType;
            m_DecimalSymbolType = _DecimalSymbolType;
            m_nSeletedIndex = _nSelectedIndex;
            m_DlgType = _DlgType;
            m_Units = _Units;

            // Builds the columns, combo choices and rows. It needs m_ParameterList or the selected
            // container, plus the format settings, to be assigned already.
            InitializeData();
            GetDialogPosition();

            m_ParameterListView.OnListViewItemChanged += ParameterListViewOnListViewItemChanged;
            // FormClosing fires for OK, for Cancel and for closing the window frame, so
            // SetDialogPosition runs on every way out of the dialog.
            this.FormClosing += AddModifyMixFormClosing;
        }

        /// <summary>
        /// Runs on any close, whether or not the OK handler committed data.
        /// </summary>
        private void AddModifyMixFormClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        /// <summary>
        /// Handles an edit to the value cell of row _nChangedIndex. The row is identified by its
        /// visible label in subitem 0, and the new text in subitem 1 is checked or reformatted in
        /// place. Invalid input shows an error, then either clears the cell or replaces it with a
        /// default, leaving the OK handler to catch required fields left empty.
        /// </summary>
        void ParameterListViewOnListViewItemChanged(int _nChangedIndex)
        {
            // Reused as the output of each parse call. Every length branch resets it to zero
            // before parsing.
            double dInput = 0.0;
            // Labels are compared case-insensitively with localized resource strings, so the
            // branches below depend on the labels having been built from the same resources.
            string displayName = m_ParameterListView.Items[_nChangedIndex].SubItems[0].Text;
            string strValue = m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text;

            // On plant mix rows, the type name, common name, scientific name and plant size labels
            // are free text and skip every check. Only spacing method, cost, percentage and plant
            // spacing are handled below.
            if (m_DlgType == DialogType.PlantMix)
            {
                if (string.Compare(LocalRM.GetString("TypeNameGenericModelFamilyParameter"), displayName, true) != 0 &&
                    string.Compare(LocalRM.GetString("CommonNamePlantMixFamilyParameter"), displayName, true) != 0 &&
                    string.Compare(LocalRM.GetString("ScientificNamePlantMixFamilyParameter"), displayName, true) != 0 &&
                    string.Compare(LocalRM.GetString("PlantSizePlantMixFamilyParameter"), displayName, true) != 0)
                {
                    // Choosing the area method puts the not-available text into the row directly
                    // after this one. Switching to another method when that cell is not-available
                    // or empty restores a spacing of 1 in display format. The spacing method row
                    // must therefore be followed by the value it controls.
                    if (string.Compare(LocalRM.GetString("SpacingMethodPlantMixFamilyParameter"), displayName, true) == 0)
                    {
                        if (string.Compare(strValue, LocalRM.GetString("AreaPlantMixFamilyParameter"), true) == 0)
                        {
                            m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text = LocalRM.GetString("NotAvailableString");
                        }
                        else if (string.Compare(m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text, LocalRM.GetString("NotAvailableString"), true) == 0 || 
                                 m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text == string.Empty)
                        {
                            // Cleared because it is the ref output of the formatter, which writes
                            // the formatted default into it.
                            strValue = string.Empty;
                            // Formats the number 1 with the dialog's display units and accuracy.
                            // The result is the spacing restored after leaving the area method.
                            RevitGeometry.Units_ConvertDoubleToString(1, m_FormatOptions.DisplayUnits,
                                                                      m_FormatOptions.Accuracy,
                                                                      m_UnitSymbolType, m_Units, ref strValue, true);

                            m_ParameterListView.Items[_nChangedIndex + 1].SubItems[1].Text = strValue;
                        }
                    }
                    else if (string.Compare(LocalRM.GetString("CostGenericFamilyParameter"), displayName, true) == 0)
                    {
                        try
                        {
                            // StrE_GetValidRealNumber reports parse failure through its return
                            // value. The catch below handles exceptions raised during parsing or
                            // formatting.
                            if (!RevitGeometry.StrE_GetValidRealNumber(strValue, ref dInput))
                            {
                                RevitMessageBox.Show(LocalRM.GetString("NeedValidInputFor_") + LocalRM.GetString("CostGenericFamilyParameter"),
                                              LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                            }
                            else
                            {
                                // Valid costs are rewritten with two decimals, and negative ones
                                // are raised to zero. For example, "7.5" becomes "7.50" and "-4"
                                // becomes "0.00".
                                if (dInput >= 0)
                                {
                                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", new object[] { dInput });
                                }
                                else
                                {
                                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = ValueConversion.Format("{0:f2}", new object[] { 0.0 });
                                }
                            }
                        }
                        catch (Exception)
                        {
                            RevitMessageBox.Show(LocalRM.GetString("NeedValidInputFor_") + LocalRM.GetString("CostGenericFamilyParameter"),
                                              LocalRM.GetString("Error"), MessageBoxIcon.Error);

                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                            // Makes the cleared row current and gives it focus, so the user can
                            // re-enter the value straight away. The same pattern follows every
                            // exception in this handler.
                            m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                            m_ParameterListView.SetFocus(_nChangedIndex);
                        }
                    }
                    else if (string.Compare(LocalRM.GetString("PercentagePlantMixFamilyParameter"), displayName, true) == 0)
                    {
                        try
                        {
                            // The parse and range tests are joined by short-circuit OR, so the
                            // range is only checked on a number that parsed.
                            if (!RevitGeometry.StrE_GetValidRealNumber(strValue, ref dInput) || dInput <= 0.0 || dInput > 100.0)
                            {
                                RevitMessageBox.Show(
                                    LocalRM.GetString("NeedValidInputFor_") + LocalRM.GetString("PercentagePlantMixFamilyParameter"),
                                    LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                // Out-of-range or unparsable input is replaced with "1" rather
                                // than cleared. For example, 0 and 150 become "1", while 100 and
                                // 0.5 stay as typed.
                                m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = "1";
                            }
                            else
                            {
                                // Valid text is kept exactly as typed, without reformatting.
                                m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strValue;
                            }
                        }
                        catch (Exception)
                        {
                            RevitMessageBox.Show(LocalRM.GetString("NeedValidInputFor_") + LocalRM.GetString("PercentagePlantMixFamilyParameter"),
                                          LocalRM.GetString("Error"), MessageBoxIcon.Error);

                            // Only an exception empties the percentage cell; a simple range
                            // failure leaves "1".
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                            m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                            m_ParameterListView.SetFocus(_nChangedIndex);
                        }
                    }
                    else if (string.Compare(LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"), displayName, true) == 0)
                    {
                        try
                        {
                            dInput = 0.0;
                            // Parse first, then format the internal value back into strValue. A
                            // conversion that throws lands in the catch, which clears the cell and
                            // refocuses it.
                            RevitGeometry.Units_ConvertStringToDouble(strValue, m_Units,
                                                                 UnitType.UT_Length, ref dInput);
                            RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits,
                                                                               m_FormatOptions.Accuracy,
                                                                               m_UnitSymbolType, m_Units, ref strValue, true);
                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strValue;
                        }
                        catch (Exception)
                        {
                            RevitMessageBox.Show(LocalRM.GetString("NeedValidInputFor_") + LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"),
                                          LocalRM.GetString("Error"), MessageBoxIcon.Error);

                            m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                            m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                            m_ParameterListView.SetFocus(_nChangedIndex);
                        }
                    }
                }
            }
            else if (string.Compare(LocalRM.GetString("ThicknessPathWalkFamilyParameter"), displayName, true) == 0)
            {
                try
                {
                    dInput = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(strValue, m_Units,
                                                                 UnitType.UT_Length, ref dInput);
                    RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits,
                                                                       m_FormatOptions.Accuracy,
                                                                       m_UnitSymbolType, m_Units, ref strValue, true);
                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strValue;
                }
                catch (Exception)
                {
                    RevitMessageBox.Show(LocalRM.GetString("NeedValidInputFor_") + LocalRM.GetString("ThicknessPathWalkFamilyParameter"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);

                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                    m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
            else if (string.Compare(LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"), displayName, true) == 0)
            {
                try
                {
                    dInput = 0.0;
                    RevitGeometry.Units_ConvertStringToDouble(strValue, m_Units,
                                                                 UnitType.UT_Length, ref dInput);
                    // For example, a value converting to 2.5 is reformatted and kept, while one
                    // converting to 3.5 is rejected and its cell cleared. Zero and negative widths
                    // pass this check; the OK handler then treats them as no width.
                    if (dInput <= 3.0)
                    {
                        RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits,
                                                                       m_FormatOptions.Accuracy,
                                                                       m_UnitSymbolType, m_Units, ref strValue, true);
                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = strValue;
                    }
                    else
                    {
                        // Formats the 3.0 limit with the display settings so the message shows the
                        // maximum in the user's format. strValue here feeds only the message, not
                        // the cell.
                        RevitGeometry.Units_ConvertDoubleToString(3.0, m_FormatOptions.DisplayUnits,
                                                                       m_FormatOptions.Accuracy,
                                                                       m_UnitSymbolType, m_Units, ref strValue, true);
                        RevitMessageBox.Show(LocalRM.GetString("ValidEdgeWidth") + " " + strValue,
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);

                        m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                        m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                        m_ParameterListView.SetFocus(_nChangedIndex);
                    }
                }
                catch (Exception)
                {
                    RevitMessageBox.Show(LocalRM.GetString("NeedValidInputFor_") + LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);

                    m_ParameterListView.Items[_nChangedIndex].SubItems[1].Text = string.Empty;
                    m_ParameterListView.CurrListItem = m_ParameterListView.Items[_nChangedIndex];
                    m_ParameterListView.SetFocus(_nChangedIndex);
                }
            }
        }

        /// <summary>
        /// Sets the localized button text and columns, then fills the combo choices for the dialog
        /// type. It then adds one row per visible parameter: add mode uses m_ParameterList with
        /// defaults, and modify mode uses the selected container's stored values converted for
        /// display. Finally it builds the window title from the mode and the dialog type.
        /// </summary>
        private void InitializeData()
        {
            m_ButtonOk.Text = LocalRM.GetString("AMP_OKDialog");
            m_ButtonCancel.Text = LocalRM.GetString("AMP_CancelDialog");

            m_ParameterListView.View = System.Windows.Forms.View.Details;
            m_ParameterListView.Columns.Add(LocalRM.GetString("Parameter"));
            m_ParameterListView.Columns.Add(LocalRM.GetString("Value"));

            // The list view joins the form here rather than in InitializeComponent, so it exists
            // on the form only after this method runs.
            Controls.AddRange(new System.Windows.Forms.Control[] { m_ParameterListView });

            // Two equal columns of 215 pixels fill most of the 456-pixel client width set in
            // InitializeComponent.
            m_ParameterListView.Columns[0].Width = 215;
            m_ParameterListView.Columns[1].Width = 215;

            // Fills the CmbBox choices. Plant mixes get the three spacing methods and path/walks
            // get the No/Yes pair. The change handler and the OK handler compare against these
            // same strings.
            if (m_DlgType == DialogType.PlantMix)
            {
                m_ParameterListView.CmbBox.Items.Add(LocalRM.GetString("PlantMixSpacingMethodTriangular"));
                m_ParameterListView.CmbBox.Items.Add(LocalRM.GetString("PlantMixSpacingMethodSquare"));
                m_ParameterListView.CmbBox.Items.Add(LocalRM.GetString("AreaPlantMixFamilyParameter"));
            }
            else
            {
                m_ParameterListView.CmbBox.Items.Add(LocalRM.GetString("NoString"));
                m_ParameterListView.CmbBox.Items.Add(LocalRM.GetString("YesString"));
            }

            string displayName = string.Empty;
            string parameterName = string.Empty;
            string parameterValue = string.Empty;

            ListViewItem item = new ListViewItem();
            // A negative index selects add mode, where rows come from the templates rather than
            // from a stored container.
            if (m_nSeletedIndex < 0)
            {
                this.Text = LocalRM.GetString("AddDialog");
                FamilyTypeContainer container = new FamilyTypeContainer();
                for (int i = 0; i < m_ParameterList.Count; i++)
                {
                    displayName = m_ParameterList[i].ParameterDisplayName;
                    parameterName = m_ParameterList[i].ParameterName;
                    parameterValue = string.Empty;
                    // Region name, unique ID, IxneLix ID and assembly code are never shown. OK
                    // recreates them with empty values, so the user cannot enter them here.
                    if (string.Compare(m_ParameterList[i].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0 &&
                        string.Compare(m_ParameterList[i].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0 &&
                        string.Compare(m_ParameterList[i].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) != 0 && 
                        string.Compare(m_ParameterList[i].ParameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) != 0 )
                    {
                        // Defaults for a new type: triangular spacing, plant spacing 1, percentage
                        // "1", and No for edge and mowing strip. Thickness and edge width start at
                        // 0 formatted as lengths. Any other parameter starts empty.
                        if (string.Compare(m_ParameterList[i].ParameterName, RevitParameters.SpacingMethodPlantMixFamilyParameter, true) == 0)
                        {
                            parameterValue = LocalRM.GetString("PlantMixSpacingMethodTriangular");
                        }
                        else if (string.Compare(m_ParameterList[i].ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
                        {
                            double Value = 1.0;
                            // The default plant spacing is written through
                            // ValueConversion.ToString with the decimal symbol, not through the
                            // length formatter used for thickness and edge width below.
                            parameterValue = ValueConversion.ToString(m_DecimalSymbolType, Value);
                        }
                        else if (string.Compare(m_ParameterList[i].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
                        {
                            parameterValue = "1";
                        }
                        else if(string.Compare(m_ParameterList[i].ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0 ||
                                string.Compare(m_ParameterList[i].ParameterName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0)
                        {
                            parameterValue = LocalRM.GetString("NoString");
                        }
                        else if (string.Compare(m_ParameterList[i].ParameterName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0 || 
                                string.Compare(m_ParameterList[i].ParameterName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0)
                        {
                            RevitGeometry.Units_ConvertDoubleToString(0.0,
                                                                       m_FormatOptions.DisplayUnits,
                                                                       m_FormatOptions.Accuracy,
                                                                       m_UnitSymbolType, m_Units, ref parameterValue, true);
                        }

                        // Items.Add(key, text, imageKey) sets the row's Name to the internal
                        // parameter name and its first column to the display name. The OK handler
                        // reads that Name back as the parameter key of new containers.
                        item = m_ParameterListView.Items.Add(parameterName, displayName, string.Empty);
                        item.SubItems.Add(parameterValue);
                        item.SubItems[item.SubItems.Count - 1].Text = parameterValue;
                    }
                }
            }
            else
            {
                // In modify mode, rows come from the selected container's FamilyParameterList in
                // stored order, with stored text turned into display text per parameter.
                this.Text = LocalRM.GetString("ModifyDialog");
                for (int i = 0; i < m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList.Count; i++)
                {
                    displayName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].DisplayName;
                    parameterName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName;
                    parameterValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value;

                    // Filters out the same four parameters as add mode, matched by internal name
                    // ignoring case.
                    if (string.Compare(parameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) != 0 &&
                        string.Compare(parameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) != 0 &&
                        string.Compare(parameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) != 0 && 
                        string.Compare(parameterName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) != 0)
                    {
                        if (m_DlgType == DialogType.PlantMix)
                        {
                            if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
                            {
                                double Value = 1.0;
                                if (parameterName != string.Empty && parameterValue != null)
                                {
                                    Value = ValueConversion.ToDouble(parameterValue);
                                }
                                RevitGeometry.Units_ConvertDoubleToString(Value,
                                                                       m_FormatOptions.DisplayUnits,
                                                                       m_FormatOptions.Accuracy,
                                                                       m_UnitSymbolType, m_Units, ref parameterValue, true);

                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName, RevitParameters.SpacingMethodPlantMixFamilyParameter, true) == 0)
                            {
                                // An empty or null spacing method falls back to triangular,
                                // matching the add-mode default.
                                parameterValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value;
                                if (parameterValue == string.Empty || parameterValue == null)
                                {
                                    parameterValue = LocalRM.GetString("PlantMixSpacingMethodTriangular");
                                }
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName, RevitParameters.PercentagePlantMixFamilyParameter, true) == 0)
                            {
                                // A null or empty stored percentage is shown as "1.0". Any other
                                // stored text is shown unchanged, without a range check.
                                if (parameterValue == null)
                                {
                                    parameterValue = "1.0";
                                }
                                else if (parameterValue != null && parameterValue == string.Empty)
                                {
                                    parameterValue = "1.0";
                                }
                            }
                        }
                        else if(string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0 ||
                                string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0)
                        {
                            double Value = 1.0;
                            if (parameterName != string.Empty && parameterValue != null && parameterValue != string.Empty)
                            {
                                Value = ValueConversion.ToDouble(parameterValue);
                            }
                            RevitGeometry.Units_ConvertDoubleToString(Value,
                                                                       m_FormatOptions.DisplayUnits,
                                                                       m_FormatOptions.Accuracy,
                                                                       m_UnitSymbolType, m_Units, ref parameterValue, true);

                        }
                        else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0 ||
                                 string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0)
                        {
                            parameterValue = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value;
                            if (parameterValue == string.Empty || parameterValue == null)
                            {
                                parameterValue = LocalRM.GetString("NoString");
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value, "0", true) == 0)
                            {
                                parameterValue = LocalRM.GetString("NoString");
                            }
                            else if (string.Compare(m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value, "1", true) == 0)
                            {
                                parameterValue = LocalRM.GetString("YesString");
                            }
                        }

                        item = m_ParameterListView.Items.Add(parameterName, displayName, string.Empty);
                        // Replaces a null stored value with an empty string before it reaches the
                        // cell, so later text comparisons in both handlers see an empty string.
                        if (parameterValue == null)
                        {
                            parameterValue = string.Empty;
                        }

                        item.SubItems.Add(parameterValue);
                        item.SubItems[item.SubItems.Count - 1].Text = parameterValue;
                    }
                }
            }
            // The title is the mode text followed by a space and the dialog type text, for example
            // the add title followed by the plant mix title.
            if (m_DlgType == DialogType.PlantMix)
            {
                this.Text = this.Text + " " + LocalRM.GetString("PlantMixDialog");
            }
            else
            {
                this.Text = this.Text + " " + LocalRM.GetString("PathWalkDialog");
            }
        }

        /// <summary>
        /// Validates the whole list, then commits it. Plant mixes and path/walks take separate
        /// branches. Each has an add path that builds and appends a new container and a modify path
        /// that updates the selected one in place.
        /// </summary>
        private void OnButtonOkClicked(object sender, EventArgs e)
        {
            bool bHasCommonName = false;
            bool bHasScientificName = false;
            bool bHasPercentage = false;
            bool bHasSpacing = false;

            string parameterName = string.Empty;
            string parameterValue = string.Empty;

            string commonNameValue = string.Empty;
            string scientificName = string.Empty;
            if (m_DlgType == DialogType.PlantMix)
            {
                // First pass looks for a non-empty common name and scientific name, stopping early
                // once both are found. Their values later form the type name.
                for (int i = 0; i < m_ParameterListView.Items.Count; i++)
                {
                    parameterName = m_ParameterListView.Items[i].SubItems[0].Text;
                    parameterValue = m_ParameterListView.Items[i].SubItems[1].Text;

                    if (string.Compare(parameterName, LocalRM.GetString("ScientificNamePlantMixFamilyParameter"), true) == 0)
                    {
                        if (string.IsNullOrEmpty(parameterValue) == true)
                        {
                            continue;
                        }
                        else
                        {
                            bHasScientificName = true;
                            scientificName = parameterValue;
                            if (bHasCommonName)
                            {
                                break;
                            }
                        }
                    }
                    else if (string.Compare(parameterName, LocalRM.GetString("CommonNamePlantMixFamilyParameter"), true) == 0)
                    {
                        if (string.IsNullOrEmpty(parameterValue) == true)
                        {
                            continue;
                        }
                        else
                        {
                            bHasCommonName = true;
                            commonNameValue = parameterValue;

                            if (bHasScientificName)
                            {
                                break;
                            }
                        }
                    }
                }

                // A plant mix needs at least one of the two names. Without either, nothing is
                // written and the dialog stays open.
                if (bHasScientificName == false && bHasCommonName == false)
                {
                    RevitMessageBox.Show(LocalRM.GetString("ValidTypeCommonOrScientificName"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return;
                }

                // Second pass requires both percentage and plant spacing to be non-empty. The
                // not-available text left by the area method is non-empty, so it passes here and
                // is stored as 0.0 later.
                for (int i = 0; i < m_ParameterListView.Items.Count; i++)
                {
                    parameterName = m_ParameterListView.Items[i].SubItems[0].Text;
                    parameterValue = m_ParameterListView.Items[i].SubItems[1].Text;
                    if (string.Compare(parameterName, LocalRM.GetString("PercentagePlantMixFamilyParameter"), true) == 0)
                    {
                        if (parameterValue != string.Empty)
                        {
                            bHasPercentage = true;
                        }
                    }
                    else if (string.Compare(parameterName, LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"), true) == 0)
                    {
                        if (parameterValue != string.Empty)
                        {
                            bHasSpacing = true;
                        }
                    }
                }
                // Reports which of the two is missing, naming both when both are empty.
                if (bHasPercentage == false && bHasSpacing == false)
                {
                    RevitMessageBox.Show(LocalRM.GetString("PercentagePlantMixFamilyParameter") + " " + 
                                         LocalRM.GetString("PlantSpacingPlantMixFamilyParameter") + LocalRM.GetString("_And_") + 
                                         LocalRM.GetString("ValidFields"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return;
                }
                else if (bHasPercentage == false)
                {
                    RevitMessageBox.Show(LocalRM.GetString("PercentagePlantMixFamilyParameter") + LocalRM.GetString("ValidFields"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return;
                }
                else if (bHasSpacing == false)
                {
                    RevitMessageBox.Show(LocalRM.GetString("PlantSpacingPlantMixFamilyParameter") + LocalRM.GetString("ValidFields"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return;
                }
                // Add mode: the new container is filled from the visible rows, then padded with
                // the hidden parameters.
                if (m_nSeletedIndex < 0)
                {
                    FamilyTypeContainer container = new FamilyTypeContainer();
                    container.FamilyParameterList = new List<FamilyParameterWrapper>();

                    StorageType paramType = StorageType.String;
                    string tempDisplayName = string.Empty;
                    string tempValue = string.Empty;
                    string tempParameterName = string.Empty;

                    // The type name is "common/scientific" when both names exist, otherwise
                    // whichever one exists. For example, common "Oak" and scientific "Quercus"
                    // give "Oak/Quercus". The container is new, so its FamilyTypeWrapper is
                    // created through the constructor.
                    if (bHasCommonName || bHasScientificName)
                    {
                        if (tempDisplayName == string.Empty)
                        {
                            if (bHasCommonName && bHasScientificName != false)
                            {
                                tempDisplayName = commonNameValue + "/" + scientificName;
                            }
                            else if (bHasCommonName)
                            {
                                tempDisplayName = commonNameValue;
                            }
                            else if (bHasScientificName)
                            {
                                tempDisplayName = scientificName;
                            }
                            if (container.FamilyTypeWrapper == null)
                            {
                                container.FamilyTypeWrapper = new FamilyTypeWrapper(tempDisplayName);
                            }
                            else
                            {
                                container.FamilyTypeWrapper.FamilyTypeName = tempDisplayName;
                            }
                        }
                    }

                    // Every visible row becomes one FamilyParameterWrapper, with String storage
                    // unless a branch below changes it.
                    for (int count = 0; count < m_ParameterListView.Items.Count; count++)
                    {
                        paramType = StorageType.String;
                        // The item's Name is the key the row was added with (Windows keeps it on
                        // the first subitem, Mono on the item only).
                        tempParameterName = m_ParameterListView.Items[count].Name;
                        tempDisplayName = m_ParameterListView.Items[count].SubItems[0].Text;
                        tempValue = m_ParameterListView.Items[count].SubItems[1].Text;

                        // Percentage and plant spacing are stored as Double, and the not-available
                        // text becomes "0.0". Plant spacing is then parsed as a length and written
                        // as a plain number with the decimal symbol, so display formatting is
                        // never saved.
                        if (string.Compare(tempDisplayName, LocalRM.GetString("PercentagePlantMixFamilyParameter"), true) == 0 ||
                            string.Compare(tempDisplayName, LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"), true) == 0)
                        {
                            string Value = m_ParameterListView.Items[count].SubItems[1].Text;

                            if (string.Compare(Value, LocalRM.GetString("NotAvailableString"), true) == 0)
                            {
                                Value = "0.0";
                            }

                            paramType = StorageType.Double;

                            if (string.Compare(tempDisplayName, LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"), true) == 0)
                            {
                                double inputValue = 0.0;
                                RevitGeometry.Units_ConvertStringToDouble(Value, m_Units,
                                                                     UnitType.UT_Length, ref inputValue);
                                tempValue = ValueConversion.ToString(m_DecimalSymbolType, inputValue);
                            }
                            else
                            {
                                tempValue = Value;
                            }
                        }
                        else if (string.Compare(tempDisplayName, LocalRM.GetString("CostGenericFamilyParameter"), true) == 0)
                        {
                            paramType = StorageType.Double;
                            tempValue = m_ParameterListView.Items[count].SubItems[1].Text;
                        }
                        // Rows labelled with any of the four hidden parameters are stored empty.
                        // This check matches by localized label, unlike the checks below, which
                        // match by internal name.
                        if (string.Compare(tempDisplayName, LocalRM.GetString("RegionNameGenericModelFamilyParameter"), true) == 0 ||
                            string.Compare(tempDisplayName, LocalRM.GetString("UniqueIDGenericModelFamilyParameter"), true) == 0 ||
                            string.Compare(tempDisplayName, LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"), true) == 0 || 
                            string.Compare(tempDisplayName, LocalRM.GetString("AssemblyCodeGenericFamilyParameter"), true) == 0)
                        {
                            tempValue = string.Empty;
                        }

                        FamilyParameterWrapper param = new FamilyParameterWrapper(tempDisplayName, tempParameterName,
                                                                                  tempValue, paramType);
                        container.FamilyParameterList.Add(param);
                    }

                    // Each of the four hidden parameters is appended with an empty value if no row
                    // produced it, so every new container carries them. FindParameter matches the
                    // internal name ignoring case, which keeps them from being added twice.
                    if (FindParameter(RevitParameters.RegionNameGenericModelFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("RegionNameGenericModelFamilyParameter"),
                                                                                  RevitParameters.RegionNameGenericModelFamilyParameter,
                                                                                  "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }

                    if (FindParameter(RevitParameters.UniqueIDGenericModelFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("UniqueIDGenericModelFamilyParameter"),
                                                                                  RevitParameters.UniqueIDGenericModelFamilyParameter,
                                                                                  "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }

                    if (FindParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"),
                                                                                  RevitParameters.IxnelixIDGenericModelFamilyParameter,
                                                                                  "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }

                    if(FindParameter(RevitParameters.AssemblyCodeGenericFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("AssemblyCodeGenericFamilyParameter"),
                                                                                  RevitParameters.AssemblyCodeGenericFamilyParameter,
                                                                                 "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }
                    // Appending to the shared list is what makes the new type reach the caller's
                    // list.
                    m_FamilyTypeContainerList.Add(container);
                }
                else
                {
                    // Modify mode: renames the selected type, then copies row values back into its
                    // existing parameters.
                    string displayName, paramName, paramValue;
                    string tempDisplayName = string.Empty;

                    if (bHasCommonName || bHasScientificName)
                    {
                        if (tempDisplayName == string.Empty)
                        {
                            if (bHasCommonName && bHasScientificName != false)
                            {
                                tempDisplayName = commonNameValue + "/" + scientificName;
                            }
                            else if (bHasCommonName)
                            {
                                tempDisplayName = commonNameValue;
                            }
                            else if (bHasScientificName)
                            {
                                tempDisplayName = scientificName;
                            }
                            // Relies on the selected container already having a FamilyTypeWrapper;
                            // only its name is changed.
                            m_FamilyTypeContainerList[m_nSeletedIndex].FamilyTypeWrapper.FamilyTypeName = tempDisplayName;
                        }
                    }
                    // Walks the stored parameters rather than the rows. Each one is matched to the
                    // first row whose label equals its DisplayName, ignoring case. Stored
                    // parameters with no matching row keep their old value.
                    for (int i = 0; i < m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList.Count; ++i)
                    {
                        displayName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].DisplayName;
                        paramName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName;

                        // The four hidden parameters are reset to empty on every modify, whatever
                        // they held before.
                        if (string.Compare(paramName, RevitParameters.RegionNameGenericModelFamilyParameter, true) == 0 ||
                            string.Compare(paramName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) == 0 ||
                            string.Compare(paramName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) == 0 || 
                            string.Compare(paramName, RevitParameters.AssemblyCodeGenericFamilyParameter, true) == 0)
                        {
                            paramValue = string.Empty;
                            m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value = paramValue;
                        }
                        else
                        {
                            for (int lCount = 0; lCount < m_ParameterListView.Items.Count; lCount++)
                            {
                                if (string.Compare(displayName, m_ParameterListView.Items[lCount].SubItems[0].Text, true) == 0)
                                {
                                    paramValue = m_ParameterListView.Items[lCount].SubItems[1].Text;

                                    // For plant spacing, not-available and empty both give 0, and
                                    // other text is parsed as a length. The result is stored as a
                                    // plain number with the decimal symbol.
                                    if (string.Compare(paramName, RevitParameters.PlantSpacingPlantMixFamilyParameter, true) == 0)
                                    {
                                        double dValue = 0.0;
                                        if (paramValue != null && paramValue != string.Empty &&
                                            string.Compare(LocalRM.GetString("NotAvailableString"), paramValue, true) == 0)
                                        {
                                            dValue = 0.0;
                                        }
                                        else if (paramValue != null && paramValue != string.Empty)
                                        {
                                            RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units,
                                                                                UnitType.UT_Length, ref dValue);
                                        }
                                        paramValue = ValueConversion.ToString(m_DecimalSymbolType, dValue);
                                    }

                                    if (paramValue == null)
                                    {
                                        paramValue = string.Empty;
                                    }
                                    m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value = paramValue;
                                    // Stops at the first matching row, so if a label appears twice
                                    // only the first row's value is saved.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Path/walk branch. The duplicate edge check runs only in add mode, so editing an
                // existing type never triggers it.
                bool dupicateItem = false;

                if (m_nSeletedIndex < 0)
                {
                    dupicateItem = IsDuplicateEdiging();
                }

                bool hasAnEdge = false;
                bool hasAMowingStrip = false;
                bool hasAEdgeWidth = false;
                bool hasAType = false;
                int edgeWidthIndex = -1;

                // One pass collects the material, which becomes the type name, and whether edge
                // and mowing strip are Yes. It also checks whether the edge width converts to a
                // value above zero.
                for (int i = 0; i < m_ParameterListView.Items.Count; i++)
                {
                    parameterName = m_ParameterListView.Items[i].SubItems[0].Text;
                    parameterValue = m_ParameterListView.Items[i].SubItems[1].Text;

                    if (string.Compare(parameterName, LocalRM.GetString("MaterialPathWalkFamilyParameter"), true) == 0)
                    {
                        if (parameterValue != string.Empty)
                        {
                            commonNameValue = parameterValue;
                            hasAType = true;
                        }
                    }
                    else if (string.Compare(parameterName, LocalRM.GetString("EdgePathWalkFamilyParameter"), true) == 0)
                    {
                        if (parameterValue != string.Empty &&
                           string.Compare(parameterValue, LocalRM.GetString("YesString"), true) == 0)
                        {
                            hasAnEdge = true;
                        }
                    }
                    else if (string.Compare(parameterName, LocalRM.GetString("MowingStripPathWalkFamilyParameter"), true) == 0)
                    {
                        if (parameterValue != string.Empty &&
                           string.Compare(parameterValue, LocalRM.GetString("YesString"), true) == 0)
                        {
                            hasAMowingStrip = true;
                        }
                    }
                    else if (string.Compare(parameterName, LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"), true) == 0)
                    {
                        if (parameterValue != string.Empty)
                        {
                            try
                            {
                                double inputValue = 0.0;
                                // A width that converts to zero or less leaves hasAEdgeWidth
                                // false. A conversion exception does the same.
                                if (RevitGeometry.Units_ConvertStringToDouble(parameterValue, m_Units,
                                                        UnitType.UT_Length, ref inputValue))
                                {
                                    if (inputValue > 0.0)
                                    {
                                        parameterValue = ValueConversion.ToString(m_DecimalSymbolType, inputValue);
                                        hasAEdgeWidth = true;
                                    }
                                }
                                // edgeWidthIndex is set only when the edge width cell is
                                // non-empty. An empty cell keeps -1, and the reset below then
                                // skips writing the cell.
                                edgeWidthIndex = i;
                            }
                            catch (Exception)
                            {
                                hasAEdgeWidth = false;
                                edgeWidthIndex = i;
                            }
                        }
                    }
                }

                // Material is required because it supplies the type name of a new container.
                if (hasAType == false)
                {
                    RevitMessageBox.Show(LocalRM.GetString("NeedValidTypeName"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return;
                }

                // Together, the checks below accept three combinations: edge and mowing strip both
                // No with no width; both Yes with a positive width; or edge Yes and mowing strip
                // No with no width. Edge No with mowing strip Yes is rejected whatever the width.
                // In add mode, an accepted edged type must also pass the duplicate check.
                if (hasAnEdge)
                {
                    if (hasAMowingStrip && !hasAEdgeWidth)
                    {
                        string tValue = string.Empty;
                        RevitMessageBox.Show(LocalRM.GetString("NeedValidEdgeWidth"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        // Puts 0, formatted in display units, into the edge width cell before
                        // returning, so the cell shows the value that needs replacing.
                        RevitGeometry.Units_ConvertDoubleToString(0.0, m_FormatOptions.DisplayUnits,
                                                                       m_FormatOptions.Accuracy,
                                                                       m_UnitSymbolType, m_Units, ref tValue, true);
                        if (edgeWidthIndex >= 0)
                        {
                            m_ParameterListView.Items[edgeWidthIndex].SubItems[1].Text = tValue;
                        }
                        return;
                    }
                }

                // With neither edge nor mowing strip chosen, a positive width is refused.
                if (hasAnEdge == false && hasAMowingStrip == false)
                {
                    if (hasAEdgeWidth)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("NeedEdgeMowingYes"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }

                if (hasAnEdge == false && hasAMowingStrip == true)
                {
                    RevitMessageBox.Show(LocalRM.GetString("NoEdgingYesMowingMessage"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return;
                }

                // An edge without a mowing strip must not carry a positive width.
                if (hasAnEdge == true && hasAMowingStrip == false)
                {
                    if (hasAEdgeWidth)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("NeedEdgeMowingYes"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }

                if (hasAnEdge == false && hasAMowingStrip == true)
                {
                    if (hasAEdgeWidth)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("NoEdgingYesMowingMessage"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }

                // In add mode, a new edged type is refused when any existing container already has
                // edge stored as "1".
                if (hasAnEdge == true)
                {
                    if (dupicateItem == true)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("DuplicateEdgeString"),
                                  LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }

                // Add mode: builds the new container from the rows, then pads it with the hidden
                // parameters as in the plant mix branch.
                if (m_nSeletedIndex < 0)
                {
                    FamilyTypeContainer container = new FamilyTypeContainer();
                    container.FamilyParameterList = new List<FamilyParameterWrapper>();

                    StorageType paramType = StorageType.String;
                    string tempDisplayName = string.Empty;
                    string tempValue = string.Empty;
                    string tempParameterName = string.Empty;

                    for (int count = 0; count < m_ParameterListView.Items.Count; count++)
                    {
                        paramType = StorageType.String;
                        tempParameterName = m_ParameterListView.Items[count].Name;
                        tempDisplayName = m_ParameterListView.Items[count].SubItems[0].Text;
                        tempValue = m_ParameterListView.Items[count].SubItems[1].Text;

                        // The material row supplies the type name. Its own value is also stored,
                        // as a String like the other text rows.
                        if (string.Compare(tempDisplayName, LocalRM.GetString("MaterialPathWalkFamilyParameter"), true) == 0)
                        {
                            container.FamilyTypeWrapper = new FamilyTypeWrapper(commonNameValue);
                        }
                        else if (string.Compare(tempDisplayName, LocalRM.GetString("ThicknessPathWalkFamilyParameter"), true) == 0 ||
                                 string.Compare(tempDisplayName, LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"), true) == 0)
                        {
                            paramType = StorageType.Double;
                            double inputValue = 0.0;
                            if (tempValue != null && tempValue != string.Empty)
                            {
                                RevitGeometry.Units_ConvertStringToDouble(tempValue, m_Units,
                                                                UnitType.UT_Length, ref inputValue);
                            }
                            tempValue = ValueConversion.ToString(m_DecimalSymbolType, inputValue);
                        }
                        else if (string.Compare(tempDisplayName, LocalRM.GetString("EdgePathWalkFamilyParameter"), true) == 0 ||
                                 string.Compare(tempDisplayName, LocalRM.GetString("MowingStripPathWalkFamilyParameter"), true) == 0)
                        {
                            paramType = StorageType.Integer;
                            if (string.Compare(tempValue, LocalRM.GetString("YesString"), true) == 0)
                            {
                                tempValue = "1";
                            }
                            else if (string.Compare(tempValue, LocalRM.GetString("NoString"), true) == 0)
                            {
                                tempValue = "0";
                            }
                        }
                        // Hidden-parameter rows, matched by localized label, are stored empty.
                        if (string.Compare(tempDisplayName, LocalRM.GetString("RegionNameGenericModelFamilyParameter"), true) == 0 ||
                            string.Compare(tempDisplayName, LocalRM.GetString("UniqueIDGenericModelFamilyParameter"), true) == 0 ||
                            string.Compare(tempDisplayName, LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"), true) == 0 || 
                            string.Compare(tempDisplayName, LocalRM.GetString("AssemblyCodeGenericFamilyParameter"), true) == 0)
                        {
                            tempValue = string.Empty;
                        }
                        FamilyParameterWrapper param = new FamilyParameterWrapper(tempDisplayName, tempParameterName,
                                                                                  tempValue, paramType);
                        container.FamilyParameterList.Add(param);
                    }

                    // Hidden parameters missing from the rows are appended empty, matched by
                    // internal name ignoring case.
                    if (FindParameter(RevitParameters.RegionNameGenericModelFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("RegionNameGenericModelFamilyParameter"),
                                                                                  RevitParameters.RegionNameGenericModelFamilyParameter,
                                                                                  "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }
                    if (FindParameter(RevitParameters.UniqueIDGenericModelFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("UniqueIDGenericModelFamilyParameter"),
                                                                                  RevitParameters.UniqueIDGenericModelFamilyParameter,
                                                                                  "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }

                    if (FindParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"),
                                                                                  RevitParameters.IxnelixIDGenericModelFamilyParameter,
                                                                                  "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }

                    if(FindParameter(RevitParameters.AssemblyCodeGenericFamilyParameter, container) == false)
                    {
                        FamilyParameterWrapper param = new FamilyParameterWrapper(LocalRM.GetString("AssemblyCodeGenericFamilyParameter"),
                                                                                  RevitParameters.AssemblyCodeGenericFamilyParameter,
                                                                                  "", StorageType.String);
                        container.FamilyParameterList.Add(param);
                    }
                    // Appending to the shared list makes the new path/walk type reach the caller's
                    // list.
                    m_FamilyTypeContainerList.Add(container);
                }
                else
                {
                    // Modify mode: each stored parameter takes the value of the first row with the
                    // same label, ignoring case. Parameters with no matching row keep their value.
                    string displayName, paramName, paramValue;
                    for (int i = 0; i < m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList.Count; ++i)
                    {
                        displayName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].DisplayName;
                        paramName = m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].ParameterName;

                        for (int lCount = 0; lCount < m_ParameterListView.Items.Count; lCount++)
                        {
                            if (string.Compare(displayName, m_ParameterListView.Items[lCount].SubItems[0].Text, true) == 0)
                            {
                                paramValue = m_ParameterListView.Items[lCount].SubItems[1].Text;
                                // Region name is written empty when a row matches it; no other
                                // conversion applies to it.
                                if (string.Compare(paramName, RevitParameters.RegionNameGenericModelFamilyParameter, true) == 0)
                                {
                                    paramValue = string.Empty;
                                    m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value = paramValue;
                                }
                                else
                                {

                                    // For thickness and edge width, an empty cell falls back to
                                    // 1.0 here, whereas the add path stores 0. Other text is
                                    // parsed as a length and stored as a plain number.
                                    if (string.Compare(paramName, RevitParameters.ThicknessPathWalkFamilyParameter, true) == 0 || 
                                        string.Compare(paramName, RevitParameters.EdgeWidthPathWalkFamilyParameter, true) == 0)
                                    {
                                        double dValue = 1.0;
                                        if (paramValue != null && paramValue != string.Empty)
                                        {
                                            RevitGeometry.Units_ConvertStringToDouble(paramValue, m_Units,
                                                                    UnitType.UT_Length, ref dValue);
                                        }
                                        paramValue = ValueConversion.ToString(m_DecimalSymbolType, dValue);
                                    }

                                    // Converts Yes and No back to "1" and "0" as the add path
                                    // does. Other text passes through unchanged.
                                    if (string.Compare(paramName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0 ||
                                        string.Compare(paramName, RevitParameters.MowingStripPathWalkFamilyParameter, true) == 0)
                                    {
                                        if (string.Compare(paramValue, LocalRM.GetString("YesString"), true) == 0)
                                        {
                                            paramValue = "1";
                                        }
                                        else if (string.Compare(paramValue, LocalRM.GetString("NoString"), true) == 0)
                                        {
                                            paramValue = "0";
                                        }
                                    }

                                    if (paramValue == null)
                                    {
                                        paramValue = string.Empty;
                                    }

                                    // A non-empty material renames the selected type. An empty
                                    // material leaves the old type name but is still stored as an
                                    // empty parameter value.
                                    if (string.Compare(paramName, RevitParameters.MaterialPathWalkFamilyParameter, true) == 0)
                                    {
                                        if (paramValue != string.Empty)
                                        {
                                            m_FamilyTypeContainerList[m_nSeletedIndex].FamilyTypeWrapper.FamilyTypeName = paramValue;
                                        }
                                    }
                                    m_FamilyTypeContainerList[m_nSeletedIndex].FamilyParameterList[i].Value = paramValue;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Reached only when every check has passed. Setting DialogResult closes a form shown
            // with ShowDialog and reports OK.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns true as soon as any container in the shared list has the edge parameter, matched
        /// by internal name ignoring case, with the value "1". Returns false for an empty list or
        /// when no container matches. Each container's FamilyParameterList must be non-null.
        /// </summary>
        private bool IsDuplicateEdiging()
        {
            for (int i = 0; i < m_FamilyTypeContainerList.Count; i++)
            {
                int count = m_FamilyTypeContainerList[i].FamilyParameterList.Count;
                for (int j = 0; j < count; j++)
                {
                    if ((string.Compare(m_FamilyTypeContainerList[i].FamilyParameterList[j].ParameterName,
                                       RevitParameters.EdgePathWalkFamilyParameter, true) == 0) &&
                       (string.Compare(m_FamilyTypeContainerList[i].FamilyParameterList[j].Value,
                                         "1", true) == 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            // Leaves the container list untouched; only the OK handler writes to it.
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Case-insensitive linear search for a parameter whose internal name equals _strValue.
        /// Returns false when the container's list is empty.
        /// </summary>
        private bool FindParameter(string _strValue, FamilyTypeContainer _Container)
        {
            string parameterName = string.Empty;
            for (int i = 0; i < _Container.FamilyParameterList.Count; i++)
            {
                parameterName = _Container.FamilyParameterList[i].ParameterName;
                if (string.Compare(parameterName, _strValue, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container when one exists and disposal is explicit,
            // then lets the base class dispose the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout for the fixed-size form and its two buttons. InitializeData replaces the
        /// button text set here with localized strings. AcceptButton and CancelButton map Enter to
        /// OK and Escape to Cancel, so both keys go through the same handlers as the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ButtonOk = new System.Windows.Forms.Button();
            this.m_ButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();

            this.m_ButtonOk.Location = new System.Drawing.Point(298, 303);
            this.m_ButtonOk.Name = "m_ButtonOk";
            this.m_ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonOk.TabIndex = 0;
            this.m_ButtonOk.Text = "&OK";
            this.m_ButtonOk.UseVisualStyleBackColor = true;
            this.m_ButtonOk.Click += new System.EventHandler(this.OnButtonOkClicked);

            this.m_ButtonCancel.Location = new System.Drawing.Point(379, 303);
            this.m_ButtonCancel.Name = "m_ButtonCancel";
            this.m_ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonCancel.TabIndex = 1;
            this.m_ButtonCancel.Text = "&Cancel";
            this.m_ButtonCancel.UseVisualStyleBackColor = true;
            this.m_ButtonCancel.Click += new System.EventHandler(this.OnButtonCancelClicked);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 332);
            this.Controls.Add(this.m_ButtonCancel);
            this.Controls.Add(this.m_ButtonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;

            this.Name = "AddModifyMix";
            this.Text = "AddModifyMix";
            this.ResumeLayout(false);

            this.AcceptButton = this.m_ButtonOk;
            this.CancelButton = this.m_ButtonCancel;
        }
        #endregion
    }
}
