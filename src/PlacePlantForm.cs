/*
 * Collects the plant type, layout pattern, sizes, level, tag options and toposurface for placing
 * planting instances in a Revit document, and exposes those choices through read-only properties
 * once the dialog closes. The constructor reads length and angle format options from the document
 * held by the PlantCreation buffer. InitializeControls then restores every control from stored
 * settings; family, type, view and surface names are keyed by the document path. Whenever a plant
 * type is selected, GetPlantParameters places a hidden temporary instance inside a transaction,
 * reads its height, width and spacing, and rolls the transaction back. Insert validates the
 * fields, saves the settings, and closes the dialog only when both a view and a type are chosen.
 */
namespace DraviLix
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Autodesk.Revit.DB;
    using View = Autodesk.Revit.DB.View;
    using Autodesk.Revit.DB.Structure;
    using static DraviLix.EPShared;
    using SITES.Utilities;

    /// <summary>
    /// The Place Plants dialog box.
    /// </summary>
    public class PlacePlantForm : BaseDialog
    {
        /// <summary>
        /// Document units used to parse text into length values and to format them back. Every
        /// parse and format call in the class passes this object, so text boxes and stored settings
        /// share one unit system.
        /// </summary>
        private Units m_Units;
        private const UnitType m_LengthUnitType = UnitType.UT_Length;
        private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        private const UnitType m_AngularUnitType = UnitType.UT_Angle;
        /// <summary>
        /// Shared buffer that supplies the Document, the TransactionContainer, the family, view and
        /// surface lists and the current element list. It is assigned once in the constructor and
        /// read by almost every method, so it must be non-null before InitializeControls runs.
        /// </summary>
        private PlantCreation m_dataBuffer = null;
        /// <summary>
        /// Plant type captured by SaveSettings from the plant name combo box. It stays null until
        /// Insert is pressed with a type selected, and the Type property returns it unchanged.
        /// </summary>
        private FamilySymbol m_CurType = null;
        /// <summary>
        /// Length format options from the document. Their DisplayUnits and Accuracy decide how each
        /// length text box is rendered after parsing.
        /// </summary>
        private FormatOptions m_FormatOptions = null;
        /// <summary>
        /// Angle format options from the document, used only to render the grove rotation text.
        /// </summary>
        private FormatOptions m_AngularOptions = null;
        /// <summary>
        /// View captured by SaveSettings from the level combo box. The Level property dereferences
        /// it with no null check, so callers must read Level only after the dialog has closed with
        /// OK.
        /// </summary>
        private View m_CurView = null;
        private DisplayUnit m_DisplayUnitSystem;
        /// <summary>
        /// Length unit symbol shown after values. It falls back to UST_NONE when reading it from
        /// the format options throws.
        /// </summary>
        private UnitSymbolType m_UnitSymbolType;
        /// <summary>
        /// Angle unit symbol, with the same UST_NONE fallback as the length symbol.
        /// </summary>
        private UnitSymbolType m_AngularSymbolType;
        private DecimalSymbol m_DecimalSymbolType;
        /// <summary>
        /// Rounding passed to every radians-to-text conversion for the rotation box. It falls back
        /// to 1.0 when the format options can't report an accuracy.
        /// </summary>
        private double m_dAngularRounding;
        private Label m_PlantFamilyLabel;
        private ComboBox m_PlantFamilyComboBox;
        private RadioButton m_HedgeRowRadioButton;
        private Label m_PlantNameLabel;
        private ComboBox m_PlantNameComboBox;
        private Label m_PlantWidthLabel;
        private TextBox m_PlantWidthTextBox;
        private Label m_VarianceWidthLabel;
        private TextBox m_VarianceWidthTextBox;
        private TextBox m_VarianceHeightTextBox;
        private Label m_VarianceHeightLabel;
        private TextBox m_PlantHeightTextBox;
        private Label m_PlantHeightLabel;
        private Label m_PlantSpacingLabel;
        private TextBox m_PlantSpacingTextBox;
        private RadioButton m_GroveRadioButton;
        private Button m_SearchButton;
        private Panel m_HedgeRowPanel;
        private RadioButton m_SideHedgeRadioButton;
        private RadioButton m_AlternateHedgeRadioButton;
        private RadioButton m_CenterHedgeRadioButton;
        private Panel m_GrovePanel;
        private RadioButton m_SquareRadioButton;
        private RadioButton m_TriangularRadioButton;
        private Label m_RotationLabel;
        private TextBox m_RotationTextBox;
        private Button m_LoadFamilyButton;
        private CheckBox m_ExistingElementCheckBox;
        private RadioButton m_SingleRadioButton;
        private Panel m_FirstMoveablePanel;
        private GroupBox m_PlaceTagGroupBox;
        private CheckBox m_LeaderedTagCheckBox;
        private CheckBox m_CreatePlantGroupTagCheckBox;
        private ComboBox m_LevelComboBox;
        private Label m_LevelLabel;
        private Panel m_SecondMoveablePanel;
        private CheckBox m_DeleteExistingCheckBox;
        private Button m_CancelButton;
        private Button m_InsertButton;
        private Label m_SetbackLabel;
        private TextBox m_SetbackTextBox;
        private RadioButton m_ChainRadioButton;
        private RadioButton m_SegmentRadioButton;
        private System.ComponentModel.IContainer components = null; // Required designer variable.
        private Label m_StartingDistanceLabel;
        private TextBox m_StartingDistanceTextBox;
        private ComboBox m_SurfaceList;
        private Label m_SelectedSurfaceLabel;
        private CheckBox m_ToposurfaceCheckBox;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dataBuffer">Need to interface back to Main Thread</param>
        public PlacePlantForm(PlantCreation dataBuffer)
        {
            // Must run first, because every line below sets properties on controls that this call
            // creates.
            InitializeComponent();

            // Localize this dialog
            this.Text = LocalRM.GetString("LocatePlantsDialog");
            // Localized text replaces the layout defaults on each label, button and check box, so
            // the strings set in InitializeComponent only show when a resource is missing.
            m_PlantFamilyLabel.Text = LocalRM.GetString("AMP_PlantFamilyDialog");
            m_PlantNameLabel.Text = LocalRM.GetString("P_AMP_lantNameDialog");
            m_SearchButton.Text = LocalRM.GetString("Sea_AMP_rchDialog");
            m_PlantWidthLabel.Text = LocalRM.GetString("Plant_AMP_WidthDialog");
            m_VarianceWidthLabel.Text = LocalRM.GetString("AMP_VarianceDialog");
            m_PlantHeightLabel.Text = LocalRM.GetString("Plant_AMP_HeightDialog");
            m_VarianceHeightLabel.Text = LocalRM.GetString("Varianc_AMP_eDialog");
            m_PlantSpacingLabel.Text = LocalRM.GetString("Plan_AMP_tSpacingDialog");
            m_SetbackLabel.Text = LocalRM.GetString("Set_AMP_backDialog");
            m_HedgeRowRadioButton.Text = LocalRM.GetString("AMP_HedgeRowDialog");
            m_CenterHedgeRadioButton.Text = LocalRM.GetString("C_AMP_enterDialog");
            m_AlternateHedgeRadioButton.Text = LocalRM.GetString("AMP_AlternateDialog");
            m_SideHedgeRadioButton.Text = LocalRM.GetString("AMP_SideDialog");
            m_GroveRadioButton.Text = LocalRM.GetString("AMP_GroveDialog");
            m_TriangularRadioButton.Text = LocalRM.GetString("Triang_AMP_ularDialog");
            m_SquareRadioButton.Text = LocalRM.GetString("S_AMP_quareDialog");
            m_RotationLabel.Text = LocalRM.GetString("R_AMP_otationDialog");
            m_SingleRadioButton.Text = LocalRM.GetString("AMP_SingleDialog");
            m_LevelLabel.Text = LocalRM.GetString("AMP_LevelDialog");
            m_PlaceTagGroupBox.Text = LocalRM.GetString("PlaceTagDialog");
            m_CreatePlantGroupTagCheckBox.Text = LocalRM.GetString("CreatePlant_AMP_GroupTagDialog");
            m_LeaderedTagCheckBox.Text = LocalRM.GetString("CreatePlant_AMP_GroupTagDialog");
            m_SegmentRadioButton.Text = LocalRM.GetString("AMP_SegmentDialog");
            m_ChainRadioButton.Text = LocalRM.GetString("AMP_ChainDialog");
            m_LeaderedTagCheckBox.Text = LocalRM.GetString("Lea_AMP_deredTagDialog");
            m_DeleteExistingCheckBox.Text = LocalRM.GetString("DeleteE_AMP_xistingElementDialog");
            m_StartingDistanceLabel.Text = LocalRM.GetString("S_AMP_tartingDistanceDialog");
            m_InsertButton.Text = LocalRM.GetString("AMP_InsertDialog");
            m_CancelButton.Text = LocalRM.GetString("AMP_CancelDialog");
            m_ToposurfaceCheckBox.Text = LocalRM.GetString("Pick_AMP_Toposurface");
            m_SelectedSurfaceLabel.Text = LocalRM.GetString("S_AMP_urfaceDialog");

            // The surface list starts disabled. InitializeControls may later check the box from a
            // stored setting, and its CheckStateChanged handler then enables the list and its
            // label.
            m_ToposurfaceCheckBox.Checked = false;
            m_SurfaceList.Enabled = false;

            // Only the load-family button gets a tooltip, because its visible text is just an
            // ellipsis.
            EPToolTip.SetToolTip(m_LoadFamilyButton, LocalRM.GetString("LoadFamilyToolTip"));

            // The buffer is dereferenced at once on the next lines, so a null buffer or a buffer
            // with no document throws here.
            m_dataBuffer = dataBuffer;
            // Length and angle options are both taken from the document's own units, so values
            // shown in the dialog follow the project settings rather than any per-user format.
            m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
            m_AngularOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(UnitType.UT_Angle);
            m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
            m_Units = m_dataBuffer.Document.GetUnits();

            // Reading UnitSymbol can raise the Revit InvalidOperationException caught here. In
            // that case no symbol is appended to formatted lengths.
            try
            {
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }

            // Same guarded read as for lengths, for the angle symbol used in the rotation box.
            try
            {
                m_AngularSymbolType = m_AngularOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_AngularSymbolType = UnitSymbolType.UST_NONE;
            }

            // Accuracy is guarded the same way. The fallback of 1.0 is what InitializeControls and
            // FormatRotationValue then pass as the angular rounding.
            try
            {
                m_dAngularRounding = m_AngularOptions.Accuracy;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_dAngularRounding = 1.0;
            }

            // Decimal symbol used only by the rotation conversions. Length conversions receive
            // m_Units and take their formatting from it.
            m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;

            // Runs only after every unit field above is set, because it formats stored values with
            // them.
            InitializeControls();

            // Runs after the controls are filled. Any GetPlantParameters calls triggered while
            // populating the combo boxes have therefore already finished before this call.
            ManagePlants.VerifySharedParameters(m_dataBuffer.Document, m_dataBuffer.TransactionContainer);
        }

        /// <summary>
        /// Function:InitiailzeControls() intializes the controls in the dialog.
        /// </summary>
        private void InitializeControls()
        {
            // These locals are reused for every setting below. Each read is checked through its
            // return value, so a value left over from the previous read is never used as if it had
            // just been loaded.
            int iInitData = 0;
            double dInitData = 0.0;
            string strInitData = String.Empty;

            GetDialogPosition();

            // The default is set before the lookup so a missing setting still leaves one placement
            // option checked. The stored code is 0 for hedge row, 1 for grove, and any other value
            // for single; a stored 5 selects Single.
            m_HedgeRowRadioButton.Checked = true;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantPlacementOption", ref iInitData))
            {
                if (iInitData == 0)
                {
                    m_HedgeRowRadioButton.Checked = true;
                }
                else if (iInitData == 1)
                {
                    m_GroveRadioButton.Checked = true;
                }
                else
                {
                    m_SingleRadioButton.Checked = true;
                }
            }

            // Hedge row style codes are 0 for center, 1 for alternate, and anything else for side,
            // matching what SaveSettings writes.
            m_CenterHedgeRadioButton.Checked = true;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantHedgeRowOption", ref iInitData))
            {
                if (iInitData == 0)
                {
                    m_CenterHedgeRadioButton.Checked = true;
                }
                else if (iInitData == 1)
                {
                    m_AlternateHedgeRadioButton.Checked = true;
                }
                else
                {
                    m_SideHedgeRadioButton.Checked = true;
                }
            }

            // Grove style codes are 0 for triangular and any other value for square.
            m_TriangularRadioButton.Checked = true;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantGroveRowOption", ref iInitData))
            {
                if (iInitData == 0)
                {
                    m_TriangularRadioButton.Checked = true;
                }
                else
                {
                    m_SquareRadioButton.Checked = true;
                }
            }

            // Rotation is stored in radians and shown in the document's angle units. A missing
            // setting gives 0.0, which is then formatted as a zero angle with the current symbol
            // and rounding.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantGroveRotation", ref dInitData))
            {
                dInitData = 0.0;
            }

            RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dInitData, m_dAngularRounding,
                                                            m_AngularSymbolType, m_DecimalSymbolType, ref strInitData);
            m_RotationTextBox.Text = strInitData;

            // Spacing defaults to 5.0, in the same length units that Units_ConvertStringToDouble
            // returns and SaveSettings stores. It is then formatted with the project display
            // units.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantPlantSpacing", ref dInitData))
            {
                dInitData = 5.0;
            }

            RevitGeometry.Units_ConvertDoubleToString(dInitData, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strInitData);
            m_PlantSpacingTextBox.Text = strInitData;

            // Setback, the two variances and the starting distance all default to 0.0 when no
            // setting exists.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantSetback", ref dInitData))
            {
                dInitData = 0.0;
            }

            RevitGeometry.Units_ConvertDoubleToString(dInitData, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strInitData);
            m_SetbackTextBox.Text = strInitData;

            if (!ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantHeightVariance", ref dInitData))
            {
                dInitData = 0.0;
            }

            RevitGeometry.Units_ConvertDoubleToString(dInitData, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strInitData);
            m_VarianceHeightTextBox.Text = strInitData;

            if (!ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantWidthVariance", ref dInitData))
            {
                dInitData = 0.0;
            }

            RevitGeometry.Units_ConvertDoubleToString(dInitData, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strInitData);
            m_VarianceWidthTextBox.Text = strInitData;

            // Check boxes are stored as integers. Convert.ToBoolean turns any non-zero value into
            // true, so a stored 1 or 7 both check the box.
            m_CreatePlantGroupTagCheckBox.Checked = false;

            // Checking this box raises its CheckedChanged handler, which enables the leadered tag
            // box before that box's own setting is restored.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantCreatePlantGroupTag", ref iInitData))
            {
                m_CreatePlantGroupTagCheckBox.Checked = Convert.ToBoolean(iInitData);
            }

            m_LeaderedTagCheckBox.Checked = false;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantCreateLeaderedTag", ref iInitData))
            {
                m_LeaderedTagCheckBox.Checked = Convert.ToBoolean(iInitData);
            }

            // Checking this box triggers OnExistingElementCheckBoxChecked, which enables the
            // delete box and, for hedge rows, the starting distance fields.
            m_ExistingElementCheckBox.Checked = false;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantExistingElement", ref iInitData))
            {
                m_ExistingElementCheckBox.Checked = Convert.ToBoolean(iInitData);
            }

            m_DeleteExistingCheckBox.Checked = false;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantDeleteExisting", ref iInitData))
            {
                m_DeleteExistingCheckBox.Checked = Convert.ToBoolean(iInitData);
            }

            if (!ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantStartingDistance", ref dInitData))
            {
                dInitData = 0.0;
            }

            RevitGeometry.Units_ConvertDoubleToString(dInitData, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                        m_UnitSymbolType, m_Units, ref strInitData);
            m_StartingDistanceTextBox.Text = strInitData;

            // Populate all the controls in the Plant Family combo box
            m_PlantFamilyComboBox.DataSource = m_dataBuffer.PlantFamilyList;
            // DisplayMember names the FamilyContainer property that holds the family name.
            m_PlantFamilyComboBox.DisplayMember = "FamilyName";

            // Select the previously chosen Plant Family
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "PlacePlantFamilyName", ref strInitData))
            {
                FamilyContainer found = null;
                for (int i = 0; i < m_PlantFamilyComboBox.Items.Count; i++)
                {
                    found = m_PlantFamilyComboBox.Items[i] as FamilyContainer;
                    if (found != null)
                    {
                        if (String.Compare(found.FamilyName, strInitData, true) == 0)
                        {
                            m_PlantFamilyComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            // Select the previously chosen Plant Type
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "PlacePlantPlantName", ref strInitData))
            {
                FamilySymbol found = null;
                for (int i = 0; i < m_PlantNameComboBox.Items.Count; i++)
                {
                    found = m_PlantNameComboBox.Items[i] as FamilySymbol;
                    if (found != null)
                    {
                        if (String.Compare(found.Name, strInitData, true) == 0)
                        {
                            m_PlantNameComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            // Called explicitly so the size fields reflect the type now selected, even if no
            // selection change fired. It does nothing when no type is selected.
            GetPlantParameters();

            // Populate all the controls in the Level combo box
            // This will not reset the view as the data sources are the same 
            m_LevelComboBox.DataSource = m_dataBuffer.Views;
            // Views are matched by View.Name, which is the name SaveSettings stores under the
            // document path.
            m_LevelComboBox.DisplayMember = "ViewName";

            // Select the previously chosen level
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "PlacePlantViewName", ref strInitData))
            {
                View found = null;
                for (int i = 0; i < m_LevelComboBox.Items.Count; i++)
                {
                    found = m_LevelComboBox.Items[i] as View;
                    if (found != null)
                    {
                        if (String.Compare(found.Name, strInitData, true) == 0)
                        {
                            m_LevelComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }

            //get segment and chain radio options
            m_SegmentRadioButton.Checked = true;
            // Segment/chain codes are 0 for segment and any other value for chain.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantSegmentChainOption", ref iInitData))
            {
                if (iInitData == 0)
                {
                    m_SegmentRadioButton.Checked = true;
                }
                else
                {
                    m_ChainRadioButton.Checked = true;
                }
            }

            m_ToposurfaceCheckBox.Checked = false;

            // Restoring this flag can enable the surface list. The block below disables everything
            // again when the document has no surfaces.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("PlacePlantPickToposurface", ref iInitData))
            {
                m_ToposurfaceCheckBox.Checked = Convert.ToBoolean(iInitData);
            }

            Parameter surfaceNameParameter = null;
            string surfaceName = string.Empty;

            // Each surface is labelled with its type name parameter. A missing or empty name gets
            // a numbered placeholder, and the counter grows only for those: with names "A", "", ""
            // the labels are "A", then placeholders numbered 1 and 2.
            if (m_dataBuffer.SurfaceList.Count > 0)
            {
                int unnamedSurfaceCounter = 1;
                foreach (TopographySurfaceContainer topoSurfaceContainer in m_dataBuffer.SurfaceList)
                {
                    surfaceNameParameter = topoSurfaceContainer.TopographySurface.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_NAME);

                    if (surfaceNameParameter != null)
                    {
                        surfaceName = surfaceNameParameter.AsString();
                    }

                    if (surfaceName == null || surfaceName == string.Empty)
                    {
                        surfaceName = "<" + LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(unnamedSurfaceCounter) + ">";
                        unnamedSurfaceCounter++;
                    }

                    // The item pairs the display label with its container, and the Surface
                    // property later reads the container back through the item's Value.
                    m_SurfaceList.Items.Add(new ToposurfaceItem(surfaceName, topoSurfaceContainer));
                }
            }
            else
            {
                // With no surfaces, picking a toposurface is turned off and locked, overriding
                // whatever setting was restored just above.
                m_ToposurfaceCheckBox.Checked = false;
                m_ToposurfaceCheckBox.Enabled = false;
                m_SurfaceList.Enabled = false;
            }

            surfaceNameParameter = null;
            surfaceName = string.Empty;

            // Select the previously chosen surface
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "PlacePlantSurfaceName", ref strInitData))
            {
                for (int i = 0; i < m_SurfaceList.Items.Count; i++)
                {
                    ToposurfaceItem foundSurface = m_SurfaceList.Items[i] as ToposurfaceItem;
                    if ((foundSurface != null) &&
                        (String.Compare(foundSurface.Name, strInitData, true) == 0))
                    {
                        m_SurfaceList.SelectedIndex = i;
                        break;
                    }
                }
            }

            // When surfaces exist but none was restored, the first one is selected, so the Surface
            // property returns a container whenever the list is non-empty.
            if (m_SurfaceList.Items.Count > 0 && m_SurfaceList.SelectedIndex == -1)
            {
                m_SurfaceList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Save the user's preferences.
        /// </summary>
        private void SaveSettings()
        {
            // Settings are written one by one as they are read. A failure of either early check
            // below therefore leaves every stored value untouched.
            int iInitData = 0;
            double dInitData = 0.0;

            // Store the current level and plant
            m_CurView = m_LevelComboBox.SelectedItem as View;

            // Without a view the error is shown and the method returns. m_CurView stays null, so
            // OnOKButtonClick keeps the dialog open.
            if (m_CurView == null)
            {
                RevitMessageBox.Show(LocalRM.GetString("IncorrectLevelMessage"), LocalRM.GetString("Error"),
                    MessageBoxIcon.Error);
                return;
            }

            m_CurType = m_PlantNameComboBox.SelectedItem as FamilySymbol;

            // Same check for the plant type. At this point m_CurView is already set, but
            // OnOKButtonClick still refuses to close because m_CurType is null.
            if (m_CurType == null)
            {
                RevitMessageBox.Show(LocalRM.GetString("IncorrectFamilySymbolMessage"), LocalRM.GetString("Error"),
                    MessageBoxIcon.Error);
                return;
            }

            // These codes must match the decoding in InitializeControls: 0 for hedge row, 1 for
            // grove, 2 for single.
            if (m_HedgeRowRadioButton.Checked)
            {
                iInitData = 0;
            }
            else if (m_GroveRadioButton.Checked)
            {
                iInitData = 1;
            }
            else
            {
                iInitData = 2;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantPlacementOption", iInitData);

            if (m_CenterHedgeRadioButton.Checked)
            {
                iInitData = 0;
            }
            else if (m_AlternateHedgeRadioButton.Checked)
            {
                iInitData = 1;
            }
            else
            {
                iInitData = 2;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantHedgeRowOption", iInitData);

            if (m_TriangularRadioButton.Checked)
            {
                iInitData = 0;
            }
            else
            {
                iInitData = 1;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantGroveRowOption", iInitData);

            // Lengths are stored only when the text parses. Unparseable text leaves the previously
            // stored value in place.
            if (RevitGeometry.Units_ConvertStringToDouble(m_PlantSpacingTextBox.Text, m_Units, UnitType.UT_Length, ref dInitData, false) == true)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantPlantSpacing", dInitData);
            }

            // Get and save setback
            if (RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dInitData, false) == true)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantSetback", dInitData);
            }

            if (RevitGeometry.Units_ConvertStringToDouble(m_VarianceHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dInitData, false) == true)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantHeightVariance", dInitData);
            }

            if (RevitGeometry.Units_ConvertStringToDouble(m_VarianceWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dInitData, false) == true)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantWidthVariance", dInitData);
            }

            // Rotation is converted to radians and stored with no success check, so whatever the
            // converter returns for the current text is saved.
            dInitData = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_RotationTextBox.Text);
            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantGroveRotation", dInitData);

            // Booleans are saved as 0 or 1, which Convert.ToBoolean reads back in
            // InitializeControls.
            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantCreatePlantGroupTag",
                Convert.ToInt32(m_CreatePlantGroupTagCheckBox.Checked));

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantCreateLeaderedTag",
                Convert.ToInt32(m_LeaderedTagCheckBox.Checked));

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantExistingElement",
                Convert.ToInt32(m_ExistingElementCheckBox.Checked));

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantDeleteExisting",
                Convert.ToInt32(m_DeleteExistingCheckBox.Checked));

            // Get and save the starting distance
            if (RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text, m_Units,
                                                    UnitType.UT_Length, ref dInitData, false) == true)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantStartingDistance", dInitData);
            }

            // The family name is written only when a family is selected, while the type and view
            // names are always written. All three are keyed by the document path, matching the
            // lookups in InitializeControls.
            FamilyContainer SelectedFamily = m_PlantFamilyComboBox.SelectedItem as FamilyContainer;
            if (SelectedFamily != null)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName,
                    "PlacePlantFamilyName", SelectedFamily.FamilyName);
            }
            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName,
                "PlacePlantPlantName", m_CurType.Name);
            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName,
                "PlacePlantViewName", m_CurView.Name);

            if (m_SegmentRadioButton.Checked)
            {
                iInitData = 0;
            }
            else
            {
                iInitData = 1;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantSegmentChainOption", iInitData);

            ApplicationUtility.Settings.eplSetE_SetSetting("PlacePlantPickToposurface",
                Convert.ToInt32(m_ToposurfaceCheckBox.Checked));

            // Convert.ToString gives an empty string when no surface is selected, and an empty
            // string matches no item on the next load.
            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "PlacePlantSurfaceName",
                Convert.ToString(m_SurfaceList.SelectedItem));
        }

        /// <summary>
        /// Function:ValidateFields() makes sure all of the fields have valid information
        /// </summary>
        /// <returns>Returns true is all fields are validated correctly</returns>
        private bool ValidateFields()
        {
            // Fields are checked in a fixed order. The first failure shows a message, moves focus
            // to the offending box and returns false, so only one error appears per Insert.
            double dInput = 0.0;
            string strInput = m_PlantSpacingTextBox.Text;

            // Validate the plant spacing
            if (String.IsNullOrEmpty(strInput))
            {
                RevitMessageBox.Show(LocalRM.GetString("SpecifyPlantSpacingMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_PlantSpacingTextBox.Focus();
                return false;
            }
            else if (!RevitGeometry.Units_ConvertStringToDouble(strInput, m_Units, UnitType.UT_Length, ref dInput) ||
                dInput <= 1e-05)
            {
                RevitMessageBox.Show(LocalRM.GetString("ValidPlantSpacingMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_PlantSpacingTextBox.Focus();
                return false;
            }

            // A setback is required only for alternate or side hedge rows, which are exactly the
            // cases where OnHedgeRowOptionChecked enables the setback box. For those it must
            // exceed 1e-05.
            if ((m_HedgeRowRadioButton.Checked) && (m_CenterHedgeRadioButton.Checked == false))
            {
                // Validate the setback
                if (!RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dInput) ||
                (dInput <= 1e-05))
                {
                    RevitMessageBox.Show(LocalRM.GetString("ValidSetbackMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    m_SetbackTextBox.Focus();
                    return false;
                }
            }

            // The width box is enabled only when GetPlantParameters found a width parameter on the
            // type, so types without one skip these checks.
            if (m_PlantWidthTextBox.Enabled)
            {
                // Validate the plant width
                strInput = m_PlantWidthTextBox.Text;
                if (String.IsNullOrEmpty(strInput))
                {
                    RevitMessageBox.Show(LocalRM.GetString("SpecifyPlantWidthMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    m_PlantWidthTextBox.Focus();
                    return false;
                }
                else if (!RevitGeometry.Units_ConvertStringToDouble(strInput, m_Units, UnitType.UT_Length, ref dInput) ||
                    dInput <= 1e-05)
                {
                    RevitMessageBox.Show(LocalRM.GetString("ValidPlantWidthMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    m_PlantWidthTextBox.Focus();
                    return false;
                }

                // Validate the width variance
                strInput = m_VarianceWidthTextBox.Text;
                // The variance is optional. When given, it must parse, be non-negative and stay
                // below the width still held in dInput: with a width of 4, a variance of 4 is
                // rejected and 3.9 passes.
                if (!String.IsNullOrEmpty(strInput))
                {
                    double dVarInput = 0.0;
                    if (!RevitGeometry.Units_ConvertStringToDouble(strInput, m_Units, UnitType.UT_Length, ref dVarInput) ||
                        dVarInput < 0.0)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("ValidPlantWidthVarianceMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        m_VarianceWidthTextBox.Focus();
                        return false;
                    }
                    else if (RevitDefines.GE(dVarInput, dInput))
                    {
                        RevitMessageBox.Show(LocalRM.GetString("VarianceMoreThanPlantWidthMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        m_VarianceWidthTextBox.Focus();
                        return false;
                    }
                }
            }

            // Same rules for height: checked only when enabled, must exceed 1e-05, and any
            // variance must be at least 0 and below the height.
            if (m_PlantHeightTextBox.Enabled)
            {
                // Validate the plant height
                strInput = m_PlantHeightTextBox.Text;
                if (String.IsNullOrEmpty(strInput))
                {
                    RevitMessageBox.Show(LocalRM.GetString("SpecifyPlantHeightMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    m_PlantHeightTextBox.Focus();
                    return false;
                }
                else if (!RevitGeometry.Units_ConvertStringToDouble(strInput, m_Units, UnitType.UT_Length, ref dInput) ||
                    dInput <= 1e-05)
                {
                    RevitMessageBox.Show(LocalRM.GetString("ValidPlantHeightMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    m_PlantHeightTextBox.Focus();
                    return false;
                }

                // Validate the height variance
                strInput = m_VarianceHeightTextBox.Text;
                if (!String.IsNullOrEmpty(strInput))
                {
                    double dVarInput = 0.0;
                    if (!RevitGeometry.Units_ConvertStringToDouble(strInput, m_Units, UnitType.UT_Length, ref dVarInput) ||
                        dVarInput < 0.0)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("ValidPlantHeightVarianceMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        m_VarianceHeightTextBox.Focus();
                        return false;
                    }
                    else if (RevitDefines.GE(dVarInput, dInput))
                    {
                        RevitMessageBox.Show(LocalRM.GetString("VarianceMoreThanPlantHeightMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        m_VarianceHeightTextBox.Focus();
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Function:OnOKButtonClick() capture the OK button click.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnOKButtonClick(object sender, EventArgs e)
        {
            // The order matters. Validation runs first, SaveSettings then captures the view and
            // type, and the null check catches the cases where SaveSettings reported an error
            // instead.
            if (ValidateFields())
            {
                SaveSettings();

                if (m_CurView == null || m_CurType == null)
                {
                    return;
                }

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Function:OnCancelButtonClick() capture the Cancel button click.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Closes without saving settings. m_CurView and m_CurType keep whatever they held
            // before.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Function:OnSearchButtonClick() is called when search button is pressed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnSearchButtonClick(object sender, System.EventArgs e)
        {
            // The search result replaces the plant name list only when FindFamilySymbols reports
            // success. Rebinding can change the selected type and so rerun GetPlantParameters.
            FamilyContainer SelectedPlantFamily = m_PlantFamilyComboBox.SelectedItem as FamilyContainer;
            if (SelectedPlantFamily != null)
            {
                List<FamilySymbol> FoundSymbols = new List<FamilySymbol>();
                if (ManagePlants.FindFamilySymbols(LocalRM.GetString("LocatePlantSearchTitle"), m_dataBuffer.Document,
                    m_dataBuffer.TransactionContainer, SelectedPlantFamily.FamilySymbolList, ref FoundSymbols))
                {
                    m_PlantNameComboBox.DataSource = FoundSymbols;
                    m_PlantNameComboBox.DisplayMember = "Name";
                }
            }
        }

        /// <summary>
        /// Function:OnSingleHedgeRowGroveOptionChecked() is called when single, hedgerow or grove radio options is
        /// checked.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnSingleHedgeRowGroveOptionChecked(object sender, System.EventArgs e)
        {
            // Wired to all three placement buttons, so it runs for both the button that unchecks
            // and the one that checks. Hedge styles need hedge row; triangle, square and rotation
            // need grove; spacing is disabled for single; segment/chain are disabled for grove.
            m_CenterHedgeRadioButton.Enabled = m_HedgeRowRadioButton.Checked;
            m_AlternateHedgeRadioButton.Enabled = m_HedgeRowRadioButton.Checked;
            m_SideHedgeRadioButton.Enabled = m_HedgeRowRadioButton.Checked;
            m_TriangularRadioButton.Enabled = m_GroveRadioButton.Checked;
            m_SquareRadioButton.Enabled = m_GroveRadioButton.Checked;
            m_RotationLabel.Enabled = m_GroveRadioButton.Checked;
            m_RotationTextBox.Enabled = m_GroveRadioButton.Checked;
            m_PlantSpacingLabel.Enabled = (!m_SingleRadioButton.Checked);
            m_PlantSpacingTextBox.Enabled = (!m_SingleRadioButton.Checked);
            m_SegmentRadioButton.Enabled = (!m_GroveRadioButton.Checked);
            m_ChainRadioButton.Enabled = (!m_GroveRadioButton.Checked);
            // The starting distance needs both an existing element and the hedge row option.
            // OnExistingElementCheckBoxChecked applies the same rule when the check box changes.
            m_StartingDistanceLabel.Enabled = (m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked);
            m_StartingDistanceTextBox.Enabled = (m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked);

            // Setback enabling depends on the hedge style too, so that logic is shared rather than
            // repeated here.
            OnHedgeRowOptionChecked(sender, e);
        }

        /// <summary>
        /// Function:OnHedgeRowOptionChecked() is called when the hedgerow option is checked or grove option is checked
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnHedgeRowOptionChecked(object sender, System.EventArgs e)
        {
            // Within a hedge row the setback is enabled for alternate or side and disabled for
            // center. Outside hedge rows it is enabled for grove and disabled for single.
            if (m_HedgeRowRadioButton.Checked)
            {
                m_SetbackLabel.Enabled = (!m_CenterHedgeRadioButton.Checked);
                m_SetbackTextBox.Enabled = (!m_CenterHedgeRadioButton.Checked);
            }
            else
            {
                m_SetbackLabel.Enabled = (!m_SingleRadioButton.Checked);
                m_SetbackTextBox.Enabled = (!m_SingleRadioButton.Checked);
            }
        }

        /// <summary>
        /// Function:FormatPlantSpacingValue() is a helper to OnPlantSpacingTextBox functions.
        /// </summary>
        private void FormatPlantSpacingValue()
        {
            // Rewrites the box in project display format when the text parses. Otherwise the text
            // is left as typed and focus returns to the box so the user can correct it.
            string strInput = String.Empty;
            double dInput = 0.0;
            bool bGotValue = RevitGeometry.Units_ConvertStringToDouble(m_PlantSpacingTextBox.Text, m_Units, UnitType.UT_Length, ref dInput);

            if (bGotValue == true)
            {
                RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                                                     m_Units, ref strInput, true);
                m_PlantSpacingTextBox.Text = strInput;
            }
            else
            {
                m_PlantSpacingTextBox.Focus();
            }
        }

        /// <summary>
        /// Function:OnPlantSpacingTextBoxLeave() is called when the plant spacing loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantSpacingTextBoxLeave(object sender, System.EventArgs e)
        {
            // Each Leave handler just delegates to its format helper, so tabbing out and pressing
            // Return give the same result.
            FormatPlantSpacingValue();
        }

        /// <summary>
        /// Function:FormatPlantWidthValue() is a helper to OnPlantWidthTextBox functions.
        /// </summary>
        private void FormatPlantWidthValue()
        {
            // Same parse-and-reformat pattern as the spacing helper, applied to the plant width
            // box.
            string strInput = String.Empty;
            double dInput = 0.0;
            bool bGotValue = RevitGeometry.Units_ConvertStringToDouble(m_PlantWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dInput);

            if (bGotValue == true)
            {
                RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                                                     m_Units, ref strInput, true);
                m_PlantWidthTextBox.Text = strInput;
            }
            else
            {
                m_PlantWidthTextBox.Focus();
            }
        }

        /// <summary>
        /// Function:OnPlantWidthTextBoxLeave() is called when the plant width loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantWidthTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatPlantWidthValue();
        }

        /// <summary>
        /// Function:FormatVarianceWidthValue() is a helper to OnVarianceWidthTextBox functions.
        /// </summary>
        private void FormatVarianceWidthValue()
        {
            // Same pattern for the width variance box.
            string strInput = String.Empty;
            double dInput = 0.0;
            bool bGotValue = RevitGeometry.Units_ConvertStringToDouble(m_VarianceWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dInput);

            if (bGotValue == true)
            {
                RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                                                     m_Units, ref strInput, true);
                m_VarianceWidthTextBox.Text = strInput;
            }
            else
            {
                m_VarianceWidthTextBox.Focus();
            }
        }

        /// <summary>
        /// Function:OnVarianceWidthTextBoxLeave() is called when the width variance loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnVarianceWidthTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatVarianceWidthValue();
        }

        /// <summary>
        /// Function:FormatPlantHeightValue() is a helper to OnPlantHeightTextBox functions.
        /// </summary>
        private void FormatPlantHeightValue()
        {
            // Same pattern for the plant height box.
            string strInput = String.Empty;
            double dInput = 0.0;
            bool bGotValue = RevitGeometry.Units_ConvertStringToDouble(m_PlantHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dInput);

            if (bGotValue == true)
            {
                RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                                                     m_Units, ref strInput, true);
                m_PlantHeightTextBox.Text = strInput;
            }
            else
            {
                m_PlantHeightTextBox.Focus();
            }
        }

        /// <summary>
        /// Function:OnPlantHeightTextBoxLeave() is called when the plant height loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantHeightTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatPlantHeightValue();
        }

        /// <summary>
        /// Function:FormatVarianceHeightValue() is a helper to OnVarianceHeightTextBox functions.
        /// </summary>
        private void FormatVarianceHeightValue()
        {
            // Same pattern for the height variance box.
            string strInput = String.Empty;
            double dInput = 0.0;
            bool bGotValue = RevitGeometry.Units_ConvertStringToDouble(m_VarianceHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dInput);

            if (bGotValue == true)
            {
                RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                                                     m_Units, ref strInput, true);
                m_VarianceHeightTextBox.Text = strInput;
            }
            else
            {
                m_VarianceHeightTextBox.Focus();
            }
        }

        /// <summary>
        /// Function:OnVarianceHeightTextBoxLeave() is called when the height variance loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnVarianceHeightTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatVarianceHeightValue();
        }

        /// <summary>
        /// Function:FormatSetbackValue() is a helper to OnSetbackTextBox functions.
        /// </summary>
        private void FormatSetbackValue()
        {
            // Same pattern for the setback box.
            string strInput = String.Empty;
            double dInput = 0.0;
            bool bGotValue = RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dInput);

            if (bGotValue == true)
            {
                RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType,
                                                     m_Units, ref strInput, true);
                m_SetbackTextBox.Text = strInput;
            }
            else
            {
                m_SetbackTextBox.Focus();
            }
        }

        /// <summary>
        /// Function:OnSetbackTextBoxLeave() is called when the setback loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnSetbackTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatSetbackValue();
        }

        /// <summary>
        /// Function:FormatRotationValue() is a helper to OnRotationTextBox functions.
        /// </summary>
        private void FormatRotationValue()
        {
            // Rotation text is converted to radians and back to an angle string. A return code of
            // 0 means the string was built, and any other code refocuses the box with the text
            // unchanged.
            string strInput = String.Empty;
            double dInput = 0.0;

            dInput = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_RotationTextBox.Text);
            int iResult = RevitGeometry.eplStrE_ConvertRadiansToAngleStr(m_AngularOptions.DisplayUnits, dInput,
                                m_dAngularRounding, m_AngularSymbolType, m_DecimalSymbolType, ref strInput);

            if (iResult == 0)
            {
                m_RotationTextBox.Text = strInput;
            }
            else
            {
                m_RotationTextBox.Focus();
            }
        }

        /// <summary>
        /// Function:OnRotationTextBoxLeave() is called when the rotation loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnRotationTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatRotationValue();
        }

        /// <summary>
        /// Function:OnPlantWidthTextBoxKeyDown() is called when a key is pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantWidthTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Return is marked handled and reformats the box in place instead of being passed on.
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatPlantWidthValue();
            }
        }

        /// <summary>
        /// Function:OnPlantHeightTextBoxKeyDown() is called when a key is pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantHeightTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatPlantHeightValue();
            }
        }

        /// <summary>
        /// Function:OnPlantSpacingTextBoxKeyDown() is called when a key is pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantSpacingTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatPlantSpacingValue();
            }
        }

        /// <summary>
        /// Function:OnVarianceWidthTextBoxKeyDown() is called when a key is pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnVarianceWidthTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatVarianceWidthValue();
            }
        }

        /// <summary>
        /// Function:OnVarianceHeightTextBoxKeyDown() is called when a key is pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnVarianceHeightTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatVarianceHeightValue();
            }
        }

        /// <summary>
        /// Function:OnRotationTextBoxKeyDown() is called when a key is pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnRotationTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatRotationValue();
            }
        }

        /// <summary>
        /// Function:OnSetbackTextBoxKeyDown() is called when a key is pressed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnSetbackTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                FormatSetbackValue();
            }
        }

        /// <summary>
        /// Function:OnCreatePlantGroupCheckBoxChecked() is called when the create plant group tag is checked.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnCreatePlantGroupCheckBoxChecked(object sender, System.EventArgs e)
        {
            // The leadered tag option only makes sense with a group tag. Disabling it keeps its
            // checked state, and LeaderedTagChecked still reports that state.
            m_LeaderedTagCheckBox.Enabled = m_CreatePlantGroupTagCheckBox.Checked;
        }

        /// <summary>
        /// Function:GetPlantParameters() will only get the parameters from the selected plant symbol.
        /// </summary>
        private void GetPlantParameters()
        {
            // Places a temporary instance of the selected type to read its size parameters, then
            // rolls back the transaction opened here so the document is left as it was. Nothing
            // happens when no type is selected.
            List<Eps_Point> ptArray = null;
            LocationPoint locationPoint = null;
            Eps_Point ptInsert = new Eps_Point();
            Eps_Point ptElement = null;
            FamilyInstance newInstance = null;
            FamilySymbol SelectedSymbol = m_PlantNameComboBox.SelectedItem as FamilySymbol;

            if (SelectedSymbol != null)
            {
                m_dataBuffer.TransactionContainer.Start(LocalRM.GetString("GetFamilyInformationTransaction"));

                ptArray = null;

                // Collects the distinct location points of existing planting instances of this
                // exact type. UniqueId is compared case-insensitively, and other categories or
                // types are ignored.
                foreach (Element element in m_dataBuffer.CurrentElementList)
                {
                    newInstance = element as FamilyInstance;
                    if ((newInstance != null) && (newInstance.Symbol != null) && (newInstance.Symbol.Category != null))
                    {
                        if ((newInstance.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting) &&
                            String.Compare(SelectedSymbol.UniqueId, newInstance.Symbol.UniqueId, true) == 0)
                        {
                            if (ptArray == null)
                            {
                                ptArray = new List<Eps_Point>();
                            }

                            locationPoint = newInstance.Location as LocationPoint;
                            ptElement = new Eps_Point(locationPoint.Point);
                            // Duplicate points are skipped so the search below checks each
                            // occupied spot only once.
                            if (!RevitUtility.IsPointInPointList(ptElement, ptArray))
                            {
                                ptArray.Add(ptElement);
                            }
                        }
                    }
                }

                if ((ptArray != null) && (ptArray.Count > 0))
                {
                    // Starting at the origin, the insertion point is raised by 1.0 in z whenever
                    // it duplicates an existing point, rescanning after each move. With instances
                    // at z = 0 and z = 1, it ends at z = 2.
                    bool bDone = true;

                    while (bDone)
                    {
                        bDone = false;

                        for (int i = 0; i < ptArray.Count; i++)
                        {
                            if (EPShared.eplGeoE_ArePntsDuplicates3D(ptArray[i], ptInsert))
                            {
                                ptInsert.z += 1.0;
                                bDone = true;
                                break;
                            }
                        }
                    }
                }

                TransactionContainer tCvar = m_dataBuffer.TransactionContainer;
                // The container is passed by reference and may be replaced, so the possibly
                // updated copy is written back to the buffer.
                newInstance = RevitUtility.NewFamilyInstance(m_dataBuffer.Document, ptInsert.XYZ, SelectedSymbol, (Element)null, (Level)null, StructuralType.NonStructural,
                    ref tCvar);
                m_dataBuffer.TransactionContainer = tCvar;

                ElementSet newElements = new ElementSet();
                newElements.Insert(newInstance);
                // The temporary instance is hidden in the active view while it exists inside the
                // transaction.
                m_dataBuffer.Document.ActiveView.HideElements(ElementSetConverter.ToIDList(newElements));

                if ((newInstance != null) && (newInstance.Symbol != null))
                {
                    double nTemp = 0.0;
                    string strVal = String.Empty;
                    Parameter param = null;

                    // height
                    param = newInstance.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);

                    // Height is read from the instance. When the parameter is missing, the fields
                    // are cleared and disabled, so ValidateFields skips them and PlantHeight
                    // returns 0.0.
                    if (param != null)
                    {
                        m_PlantHeightLabel.Enabled = true;
                        m_PlantHeightTextBox.Enabled = true;
                        m_VarianceHeightLabel.Enabled = true;
                        m_VarianceHeightTextBox.Enabled = true;
                        nTemp = param.AsDouble();
                        RevitGeometry.Units_ConvertDoubleToString(nTemp, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                                    m_UnitSymbolType, m_Units, ref strVal, true);
                        m_PlantHeightTextBox.Text = strVal;
                    }
                    else
                    {
                        m_PlantHeightTextBox.Text = String.Empty;
                        m_PlantHeightLabel.Enabled = false;
                        m_PlantHeightTextBox.Enabled = false;
                        m_VarianceHeightLabel.Enabled = false;
                        m_VarianceHeightTextBox.Enabled = false;
                    }

                    // width
                    param = newInstance.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);

                    // Width follows the same rule as height, including disabling the width
                    // variance fields when the parameter is missing.
                    if (param != null)
                    {
                        m_PlantWidthLabel.Enabled = true;
                        m_PlantWidthTextBox.Enabled = true;
                        m_VarianceWidthLabel.Enabled = true;
                        m_VarianceWidthTextBox.Enabled = true;
                        nTemp = param.AsDouble();
                        RevitGeometry.Units_ConvertDoubleToString(nTemp, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                                    m_UnitSymbolType, m_Units, ref strVal, true);
                        m_PlantWidthTextBox.Text = strVal;
                    }
                    else
                    {
                        m_PlantWidthTextBox.Text = String.Empty;
                        m_PlantWidthLabel.Enabled = false;
                        m_PlantWidthTextBox.Enabled = false;
                        m_VarianceWidthLabel.Enabled = false;
                        m_VarianceWidthTextBox.Enabled = false;
                    }

                    // spacing
                    param = newInstance.Symbol.LookupParameter(RevitParameters.PlantSpacingPlantFamilyParameter);

                    if (param != null)
                    {
                        nTemp = param.AsDouble();

                        if (RevitDefines.GT(nTemp, 0.0))
                        {
                            RevitGeometry.Units_ConvertDoubleToString(nTemp, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                                    m_UnitSymbolType, m_Units, ref strVal, true);
                            m_PlantSpacingTextBox.Text = strVal;
                        }
                    }

                    // The instance is deleted in an inner transaction, and the rollback below then
                    // undoes the creation as well. The rollback runs even when no instance was
                    // created.
                    m_dataBuffer.TransactionContainer.BeginTransaction();
                    m_dataBuffer.Document.Delete(newInstance.Id);
                    m_dataBuffer.TransactionContainer.EndTransaction();
                }

                m_dataBuffer.TransactionContainer.Rollback();
            }
        }

        /// <summary>
        /// Function:OnPlantNameComboBoxSelectedIndexChanged() is called when the plant selection is changed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantNameComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Every change of plant type refreshes the size fields from that type, replacing
            // whatever the user typed.
            GetPlantParameters();
        }

        private void OnPlacePlantFormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether by Insert, Cancel or the window frame.
            SetDialogPosition();
        }

        /// <summary>
        /// Method to handle the selected index change event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnPlantFamilyComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Replaces the type list with the chosen family's types. The rebinding can select a
            // new type and so rerun GetPlantParameters.
            FamilyContainer SelectedPlantFamily = m_PlantFamilyComboBox.SelectedItem as FamilyContainer;
            if (SelectedPlantFamily != null)
            {
                m_PlantNameComboBox.DataSource = SelectedPlantFamily.FamilySymbolList;
                m_PlantNameComboBox.DisplayMember = "Name";
            }
        }

        /// <summary>
        /// Handles the click event of the load family button
        /// </summary>
        /// <param name="sender">The button being clicked</param>
        /// <param name="e">Event Args</param>
        private void OnLoadFamilyButtonClick(object sender, EventArgs e)
        {
            // Family count before loading. Comparing against it afterwards shows whether the load
            // added anything to the list.
            int iOriginalCount = m_PlantFamilyComboBox.Items.Count;

            using (OpenFileDialog FamilyOpenDialog = new OpenFileDialog())
            {
                string strLibPath = string.Empty;
                FamilyContainer Selected = null;
                Family family = null;

                FamilyOpenDialog.Title = LocalRM.GetString("PleaseSelectPlantingFamilyFileMessage");
                FamilyOpenDialog.RestoreDirectory = true;
                FamilyOpenDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

                // Check to see if there is a site designer Library folder
                if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref strLibPath) ==
                    0)
                {
                    FamilyOpenDialog.InitialDirectory = strLibPath;
                }

                bool bResult = false;
                DialogResult dlgResult = DialogResult.OK;
                // Keeps reopening the file dialog until the user cancels or a load attempt
                // completes without an SEHException. That exception rolls back the transaction,
                // shows an error and loops again.
                while (dlgResult != DialogResult.Cancel)
                {
                    dlgResult = FamilyOpenDialog.ShowDialog();
                    if (dlgResult != DialogResult.Cancel)
                    {
                        try
                        {
                            m_dataBuffer.TransactionContainer.Start(LocalRM.GetString("LoadPlantFamilyTransaction") +
                                FamilyOpenDialog.SafeFileName);
                            TransactionContainer tCvar = m_dataBuffer.TransactionContainer;
                            // The load runs inside its own named transaction. It is committed even
                            // when LoadFamily returns false, and the loop then ends with bResult
                            // false.
                            bResult = RevitUtility.LoadFamily(m_dataBuffer.Document, FamilyOpenDialog.FileName, out family, true, 
                                ref tCvar);
                            m_dataBuffer.TransactionContainer = tCvar;
                            m_dataBuffer.TransactionContainer.Commit();
                            break;
                        }
                        catch (System.Runtime.InteropServices.SEHException)
                        {
                            m_dataBuffer.TransactionContainer.Rollback();
                            bResult = false;
                            RevitMessageBox.Show(LocalRM.GetString("PlantingFamilyCantBeLoadedMessage"), LocalRM.GetString("Error"),
                                MessageBoxIcon.Error);
                        }
                    }
                }

                if (!bResult)
                {
                    // The warning appears only when the dialog had no families to begin with.
                    // Otherwise the existing list stays usable.
                    if (iOriginalCount == 0)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("PlantingFamilyNotLoadedMessage"), LocalRM.GetString("Warning"),
                            MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // The buffer's lists are rebuilt and rebound so the new family appears.
                    // Rebinding may change the selection before the loop below picks the loaded
                    // family by name.
                    m_dataBuffer.PopulateFamilyAndSymbolLists();

                    // Populate all the controls in the Plant Family combo box
                    m_PlantFamilyComboBox.DataSource = m_dataBuffer.PlantFamilyList;
                    m_PlantFamilyComboBox.DisplayMember = "FamilyName";

                    // Select the newly loaded Plant Family
                    if (family != null)
                    {
                        for (int i = 0; i < m_PlantFamilyComboBox.Items.Count; i++)
                        {
                            Selected = m_PlantFamilyComboBox.Items[i] as FamilyContainer;
                            if (Selected != null)
                            {
                                if (String.Compare(Selected.FamilyName, family.Name, true) == 0)
                                {
                                    m_PlantFamilyComboBox.SelectedIndex = i;
                                    break;
                                }
                            }
                        }
                    }
                    // An unchanged count means the load added nothing to the list, which also
                    // happens when the chosen family was already present. The user is warned in
                    // both cases.
                    if (m_PlantFamilyComboBox.Items.Count == iOriginalCount)
                    {
                        RevitMessageBox.Show(LocalRM.GetString("FamilyNotPlantingMessage"), LocalRM.GetString("Warning"),
                            MessageBoxIcon.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Function:OnExistingElementCheckBoxChecked() is called when the existing element check box changes.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnExistingElementCheckBoxChecked(object sender, System.EventArgs e)
        {
            // Delete is enabled only when an existing element is used. Starting distance also
            // needs the hedge row option, matching OnSingleHedgeRowGroveOptionChecked.
            m_DeleteExistingCheckBox.Enabled = m_ExistingElementCheckBox.Checked;
            m_StartingDistanceLabel.Enabled = (m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked);
            m_StartingDistanceTextBox.Enabled = (m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked);
        }

        /// <summary>
        /// Function:OnStartingDistanceTextBoxKeyDown() checks return key is entered.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnStartingDistanceTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // Compares KeyData, so Return with a modifier key is ignored. Unlike the other boxes,
            // the key is not marked handled.
            if (e.KeyData == Keys.Return)
            {
                FormatStartingDistanceValue();
            }
        }

        /// <summary>
        /// Function:OnStartingDistanceTextBoxLeave() is called when the starting distance textbox loses focus.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Data</param>
        private void OnStartingDistanceTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatStartingDistanceValue();
        }

        /// <summary>
        /// Helper function for starting distance text box.
        /// </summary>
        private void FormatStartingDistanceValue()
        {
            // Same parse-and-reformat pattern as the other length helpers, for the starting
            // distance box.
            string strInput = String.Empty;
            double dInput = 0.0;
            bool bGotValue = RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref dInput);

            if (bGotValue == true)
            {
                RevitGeometry.Units_ConvertDoubleToString(dInput, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy,
                                                    m_UnitSymbolType, m_Units, ref strInput, true);
                m_StartingDistanceTextBox.Text = strInput;
            }
            else
            {
                m_StartingDistanceTextBox.Focus();
            }
        }

        /// <summary>
        /// Check box for enabling the selected surface combo box and label
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnToposurfaceCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            // The list and its label follow the check box. InitializeControls disables the check
            // box itself when there are no surfaces.
            m_SurfaceList.Enabled = m_ToposurfaceCheckBox.Checked;
            m_SelectedSurfaceLabel.Enabled = m_ToposurfaceCheckBox.Checked;
        }
        #region Public Accessors

        /// <summary>
        /// Returns whether is existing Element checkbox is checked.
        /// </summary>
        public bool ExistingElementChecked
        {
            get
            {
                return m_ExistingElementCheckBox.Checked;
            }
        }

        /// <summary>
        /// Returns what type of plant placement is selected.
        /// </summary>
        public PlacementType PlacementType
        {
            get
            {
                // Hedge row maps to center or alternate, and to side when neither is checked.
                // Grove maps to triangular or square. Any other state returns Single.
                if (m_HedgeRowRadioButton.Checked)
                {
                    if (m_CenterHedgeRadioButton.Checked)
                    {
                        return PlacementType.HedgeRowCenter;
                    }
                    else if (m_AlternateHedgeRadioButton.Checked)
                    {
                        return PlacementType.HedgeRowAlternate;
                    }
                    else
                    {
                        return PlacementType.HedgeRowSide;
                    }
                }
                else if (m_GroveRadioButton.Checked)
                {
                    if (m_TriangularRadioButton.Checked)
                    {
                        return PlacementType.GroveTrianglular;
                    }
                    else
                    {
                        return PlacementType.GroveSquare;
                    }
                }
                else
                {
                    return PlacementType.Single;
                }
            }
        }

        /// <summary>
        /// Returns whether Single radio button is checked.
        /// </summary>
        public bool SingleChecked
        {
            get
            {
                return m_SingleRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether HedgeRow radio button is checked.
        /// </summary>
        public bool HedgeRowChecked
        {
            get
            {
                return m_HedgeRowRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether Grove radio button is checked.
        /// </summary>
        public bool GroveChecked
        {
            get
            {
                return m_GroveRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether Triangular radio button is checked.
        /// </summary>
        public bool TriangularGroveChecked
        {
            get
            {
                return m_TriangularRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether Square radio button is checked.
        /// </summary>
        public bool SquareGroveChecked
        {
            get
            {
                return m_SquareRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether the Centered hedge row button is checked.
        /// </summary>
        public bool CenteredHedgeRowChecked
        {
            get
            {
                return m_CenterHedgeRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether the Alternate hedge row button is checked.
        /// </summary>
        public bool AlternateHedgeRowChecked
        {
            get
            {
                return m_AlternateHedgeRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether the Side hedge row button is checked.
        /// </summary>
        public bool SideHedgeRadioButton
        {
            get
            {
                return m_SideHedgeRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether the Delete Existing check box is checked.
        /// </summary>
        public bool DeleteExistingChecked
        {
            get
            {
                // Reports false whenever the existing element box is off, even if the disabled
                // delete box still holds a check.
                if (!m_ExistingElementCheckBox.Checked)
                {
                    return false;
                }

                return m_DeleteExistingCheckBox.Checked;
            }
        }

        /// <summary>
        /// Returns the Starting Distance.
        /// </summary>
        public double StartingDistance
        {
            get
            {
                // Returns 0.0 unless both the hedge row option and the existing element box are
                // on, the same condition that enables the box. Empty text also gives 0.0.
                if (!m_HedgeRowRadioButton.Checked || !m_ExistingElementCheckBox.Checked)
                {
                    return 0.0;
                }

                double dTemp = 0.0;
                if (m_StartingDistanceTextBox.Text != String.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref dTemp);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns whether the "Create Plant Group Tag" check box is checked.
        /// </summary>
        public bool PlaceGroupTagChecked
        {
            get
            {
                return m_CreatePlantGroupTagCheckBox.Checked;
            }
        }

        /// <summary>
        /// Returns whether the Lead tag check box is checked.
        /// </summary>
        public bool LeaderedTagChecked
        {
            get
            {
                return m_LeaderedTagCheckBox.Checked;
            }
        }

        /// <summary>
        /// Returns the Level / View.
        /// </summary>
        public Level Level
        {
            get
            {
                // Reads m_CurView with no null check, so it throws a NullReferenceException before
                // SaveSettings has stored a view.
                return m_CurView.GenLevel;
            }
        }

        /// <summary>
        /// Returns the View.
        /// </summary>
        public View View
        {
            get
            {
                return m_CurView;
            }
        }

        /// <summary>
        /// Returns the rotation value.
        /// </summary>
        public double RotationAngle
        {
            get
            {
                // Converted from the current text on each read, returning radians. Empty text
                // gives 0.0.
                double dTemp = 0.0;
                if (m_RotationTextBox.Text != String.Empty)
                {
                    dTemp = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_RotationTextBox.Text);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns the Type.
        /// </summary>
        public FamilySymbol Type
        {
            get
            {
                return m_CurType;
            }
        }

        /// <summary>
        /// Returns the plant spacing value.
        /// </summary>
        public double PlantSpacing
        {
            get
            {
                // Parsed from the current text on each read rather than cached, so it reflects any
                // edit made after validation. Empty text gives 0.0.
                double dTemp = 0.0;
                if (m_PlantSpacingTextBox.Text != String.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_PlantSpacingTextBox.Text, m_Units, UnitType.UT_Length, ref dTemp);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns the setback spacing value.
        /// </summary>
        public double SetbackSpacing
        {
            get
            {
                // Parsed on each read, even when the setback box is disabled for center hedge rows
                // or single placement.
                double dTemp = 0.0;
                if (m_SetbackTextBox.Text != String.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dTemp);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns the plant height value.
        /// </summary>
        public double PlantHeight
        {
            get
            {
                // Empty when the type has no height parameter, because GetPlantParameters clears
                // the box, so this then returns 0.0.
                double dTemp = 0.0;
                if (m_PlantHeightTextBox.Text != String.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_PlantHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTemp);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns the height variance value.
        /// </summary>
        public double HeightVariance
        {
            get
            {
                // Parsed on each read. Empty text gives 0.0.
                double dTemp = 0.0;
                if (m_VarianceHeightTextBox.Text != String.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_VarianceHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dTemp);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns the plan width value.
        /// </summary>
        public double PlantWidth
        {
            get
            {
                // Empty when the type has no width parameter, so this then returns 0.0.
                double dTemp = 0.0;
                if (m_PlantWidthTextBox.Text != String.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_PlantWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTemp);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns the width variance value.
        /// </summary>
        public double WidthVariance
        {
            get
            {
                // Parsed on each read. Empty text gives 0.0.
                double dTemp = 0.0;
                if (m_VarianceWidthTextBox.Text != String.Empty)
                {
                    RevitGeometry.Units_ConvertStringToDouble(m_VarianceWidthTextBox.Text, m_Units, UnitType.UT_Length, ref dTemp);
                }

                return dTemp;
            }
        }

        /// <summary>
        /// Returns whether Segment radio button is checked.
        /// </summary>
        public bool SegmentChecked
        {
            get
            {
                // Grove placement forces false here and true in ChainChecked, ignoring the
                // disabled radio buttons, so callers always see chain mode for groves.
                if (m_GroveRadioButton.Checked)
                {
                    return false;
                }
                return m_SegmentRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns whether Chain radio button is checked.
        /// </summary>
        public bool ChainChecked
        {
            get
            {
                if (m_GroveRadioButton.Checked)
                {
                    return true;
                }
                return m_ChainRadioButton.Checked;
            }
        }

        /// <summary>
        /// Returns the Toposurface container
        /// </summary>
        public TopographySurfaceContainer Surface
        {
            get
            {
                TopographySurfaceContainer surfaceContainer = null;

                // Returns null when no surface item is selected. Otherwise it returns the
                // container stored in that item.
                ToposurfaceItem selectedSurface = m_SurfaceList.SelectedItem as ToposurfaceItem;

                if (selectedSurface != null)
                {
                    surfaceContainer = selectedSurface.Value;
                }

                return surfaceContainer;
            }
        }

        /// <summary>
        /// Returns whether the "Pick Toposuface" check box is checked
        /// </summary>
        public bool PickToposurface
        {
            get
            {
                return m_ToposurfaceCheckBox.Checked;
            }
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here. The base call handles the form's own
            // controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires each event handler that the methods above
        /// rely on. Segment starts checked, and rotation, starting distance, delete existing,
        /// leadered tag and the surface list and label start disabled. Insert and Cancel are set as
        /// the accept and cancel buttons, so Enter and Escape trigger them when no box consumes the
        /// key.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PlantFamilyLabel = new System.Windows.Forms.Label();
            this.m_PlantFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.m_HedgeRowRadioButton = new System.Windows.Forms.RadioButton();
            this.m_PlantNameLabel = new System.Windows.Forms.Label();
            this.m_PlantNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_PlantWidthLabel = new System.Windows.Forms.Label();
            this.m_PlantWidthTextBox = new System.Windows.Forms.TextBox();
            this.m_VarianceWidthLabel = new System.Windows.Forms.Label();
            this.m_VarianceWidthTextBox = new System.Windows.Forms.TextBox();
            this.m_VarianceHeightTextBox = new System.Windows.Forms.TextBox();
            this.m_VarianceHeightLabel = new System.Windows.Forms.Label();
            this.m_PlantHeightTextBox = new System.Windows.Forms.TextBox();
            this.m_PlantHeightLabel = new System.Windows.Forms.Label();
            this.m_PlantSpacingLabel = new System.Windows.Forms.Label();
            this.m_PlantSpacingTextBox = new System.Windows.Forms.TextBox();
            this.m_GroveRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SearchButton = new System.Windows.Forms.Button();
            this.m_HedgeRowPanel = new System.Windows.Forms.Panel();
            this.m_SideHedgeRadioButton = new System.Windows.Forms.RadioButton();
            this.m_AlternateHedgeRadioButton = new System.Windows.Forms.RadioButton();
            this.m_CenterHedgeRadioButton = new System.Windows.Forms.RadioButton();
            this.m_GrovePanel = new System.Windows.Forms.Panel();
            this.m_SquareRadioButton = new System.Windows.Forms.RadioButton();
            this.m_TriangularRadioButton = new System.Windows.Forms.RadioButton();
            this.m_RotationLabel = new System.Windows.Forms.Label();
            this.m_RotationTextBox = new System.Windows.Forms.TextBox();
            this.m_LoadFamilyButton = new System.Windows.Forms.Button();
            this.m_ExistingElementCheckBox = new System.Windows.Forms.CheckBox();
            this.m_SingleRadioButton = new System.Windows.Forms.RadioButton();
            this.m_FirstMoveablePanel = new System.Windows.Forms.Panel();
            this.m_SurfaceList = new System.Windows.Forms.ComboBox();
            this.m_SelectedSurfaceLabel = new System.Windows.Forms.Label();
            this.m_ToposurfaceCheckBox = new System.Windows.Forms.CheckBox();
            this.m_ChainRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SegmentRadioButton = new System.Windows.Forms.RadioButton();
            this.m_PlaceTagGroupBox = new System.Windows.Forms.GroupBox();
            this.m_LeaderedTagCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CreatePlantGroupTagCheckBox = new System.Windows.Forms.CheckBox();
            this.m_LevelComboBox = new System.Windows.Forms.ComboBox();
            this.m_LevelLabel = new System.Windows.Forms.Label();
            this.m_SecondMoveablePanel = new System.Windows.Forms.Panel();
            this.m_StartingDistanceLabel = new System.Windows.Forms.Label();
            this.m_StartingDistanceTextBox = new System.Windows.Forms.TextBox();
            this.m_DeleteExistingCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_InsertButton = new System.Windows.Forms.Button();
            this.m_SetbackLabel = new System.Windows.Forms.Label();
            this.m_SetbackTextBox = new System.Windows.Forms.TextBox();
            this.m_HedgeRowPanel.SuspendLayout();
            this.m_GrovePanel.SuspendLayout();
            this.m_FirstMoveablePanel.SuspendLayout();
            this.m_PlaceTagGroupBox.SuspendLayout();
            this.m_SecondMoveablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PlantFamilyLabel
            // 
            this.m_PlantFamilyLabel.AutoSize = true;
            this.m_PlantFamilyLabel.Location = new System.Drawing.Point(12, 15);
            this.m_PlantFamilyLabel.Name = "m_PlantFamilyLabel";
            this.m_PlantFamilyLabel.Size = new System.Drawing.Size(66, 13);
            this.m_PlantFamilyLabel.TabIndex = 0;
            this.m_PlantFamilyLabel.Text = "&Plant Family:";
            // 
            // m_PlantFamilyComboBox
            // 
            this.m_PlantFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PlantFamilyComboBox.FormattingEnabled = true;
            this.m_PlantFamilyComboBox.Location = new System.Drawing.Point(116, 12);
            this.m_PlantFamilyComboBox.Name = "m_PlantFamilyComboBox";
            this.m_PlantFamilyComboBox.Size = new System.Drawing.Size(214, 21);
            this.m_PlantFamilyComboBox.TabIndex = 1;
            this.m_PlantFamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPlantFamilyComboBoxSelectedIndexChanged);
            // 
            // m_HedgeRowRadioButton
            // 
            this.m_HedgeRowRadioButton.AutoSize = true;
            this.m_HedgeRowRadioButton.Location = new System.Drawing.Point(12, 146);
            this.m_HedgeRowRadioButton.Name = "m_HedgeRowRadioButton";
            this.m_HedgeRowRadioButton.Size = new System.Drawing.Size(82, 17);
            this.m_HedgeRowRadioButton.TabIndex = 18;
            this.m_HedgeRowRadioButton.TabStop = true;
            this.m_HedgeRowRadioButton.Text = "&Hedge Row";
            this.m_HedgeRowRadioButton.UseVisualStyleBackColor = true;
            this.m_HedgeRowRadioButton.CheckedChanged += new System.EventHandler(this.OnSingleHedgeRowGroveOptionChecked);
            // 
            // m_PlantNameLabel
            // 
            this.m_PlantNameLabel.AutoSize = true;
            this.m_PlantNameLabel.Location = new System.Drawing.Point(12, 43);
            this.m_PlantNameLabel.Name = "m_PlantNameLabel";
            this.m_PlantNameLabel.Size = new System.Drawing.Size(65, 13);
            this.m_PlantNameLabel.TabIndex = 3;
            this.m_PlantNameLabel.Text = "P&lant Name:";
            // 
            // m_PlantNameComboBox
            // 
            this.m_PlantNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PlantNameComboBox.FormattingEnabled = true;
            this.m_PlantNameComboBox.Location = new System.Drawing.Point(116, 39);
            this.m_PlantNameComboBox.Name = "m_PlantNameComboBox";
            this.m_PlantNameComboBox.Size = new System.Drawing.Size(214, 21);
            this.m_PlantNameComboBox.TabIndex = 4;
            this.m_PlantNameComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPlantNameComboBoxSelectedIndexChanged);
            // 
            // m_PlantWidthLabel
            // 
            this.m_PlantWidthLabel.AutoSize = true;
            this.m_PlantWidthLabel.Location = new System.Drawing.Point(12, 71);
            this.m_PlantWidthLabel.Name = "m_PlantWidthLabel";
            this.m_PlantWidthLabel.Size = new System.Drawing.Size(65, 13);
            this.m_PlantWidthLabel.TabIndex = 6;
            this.m_PlantWidthLabel.Text = "Plant &Width:";
            // 
            // m_PlantWidthTextBox
            // 
            this.m_PlantWidthTextBox.Location = new System.Drawing.Point(116, 68);
            this.m_PlantWidthTextBox.Name = "m_PlantWidthTextBox";
            this.m_PlantWidthTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_PlantWidthTextBox.TabIndex = 7;
            this.m_PlantWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPlantWidthTextBoxKeyDown);
            this.m_PlantWidthTextBox.Leave += new System.EventHandler(this.OnPlantWidthTextBoxLeave);
            // 
            // m_VarianceWidthLabel
            // 
            this.m_VarianceWidthLabel.AutoSize = true;
            this.m_VarianceWidthLabel.Location = new System.Drawing.Point(234, 71);
            this.m_VarianceWidthLabel.Name = "m_VarianceWidthLabel";
            this.m_VarianceWidthLabel.Size = new System.Drawing.Size(52, 13);
            this.m_VarianceWidthLabel.TabIndex = 8;
            this.m_VarianceWidthLabel.Text = "&Variance:";
            // 
            // m_VarianceWidthTextBox
            // 
            this.m_VarianceWidthTextBox.Location = new System.Drawing.Point(311, 68);
            this.m_VarianceWidthTextBox.Name = "m_VarianceWidthTextBox";
            this.m_VarianceWidthTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_VarianceWidthTextBox.TabIndex = 9;
            this.m_VarianceWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnVarianceWidthTextBoxKeyDown);
            this.m_VarianceWidthTextBox.Leave += new System.EventHandler(this.OnVarianceWidthTextBoxLeave);
            // 
            // m_VarianceHeightTextBox
            // 
            this.m_VarianceHeightTextBox.Location = new System.Drawing.Point(311, 94);
            this.m_VarianceHeightTextBox.Name = "m_VarianceHeightTextBox";
            this.m_VarianceHeightTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_VarianceHeightTextBox.TabIndex = 13;
            this.m_VarianceHeightTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnVarianceHeightTextBoxKeyDown);
            this.m_VarianceHeightTextBox.Leave += new System.EventHandler(this.OnVarianceHeightTextBoxLeave);
            // 
            // m_VarianceHeightLabel
            // 
            this.m_VarianceHeightLabel.AutoSize = true;
            this.m_VarianceHeightLabel.Location = new System.Drawing.Point(234, 97);
            this.m_VarianceHeightLabel.Name = "m_VarianceHeightLabel";
            this.m_VarianceHeightLabel.Size = new System.Drawing.Size(52, 13);
            this.m_VarianceHeightLabel.TabIndex = 12;
            this.m_VarianceHeightLabel.Text = "Varianc&e:";
            // 
            // m_PlantHeightTextBox
            // 
            this.m_PlantHeightTextBox.Location = new System.Drawing.Point(116, 94);
            this.m_PlantHeightTextBox.Name = "m_PlantHeightTextBox";
            this.m_PlantHeightTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_PlantHeightTextBox.TabIndex = 11;
            this.m_PlantHeightTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPlantHeightTextBoxKeyDown);
            this.m_PlantHeightTextBox.Leave += new System.EventHandler(this.OnPlantHeightTextBoxLeave);
            // 
            // m_PlantHeightLabel
            // 
            this.m_PlantHeightLabel.AutoSize = true;
            this.m_PlantHeightLabel.Location = new System.Drawing.Point(12, 97);
            this.m_PlantHeightLabel.Name = "m_PlantHeightLabel";
            this.m_PlantHeightLabel.Size = new System.Drawing.Size(68, 13);
            this.m_PlantHeightLabel.TabIndex = 10;
            this.m_PlantHeightLabel.Text = "Pla&nt Height:";
            // 
            // m_PlantSpacingLabel
            // 
            this.m_PlantSpacingLabel.AutoSize = true;
            this.m_PlantSpacingLabel.Location = new System.Drawing.Point(12, 123);
            this.m_PlantSpacingLabel.Name = "m_PlantSpacingLabel";
            this.m_PlantSpacingLabel.Size = new System.Drawing.Size(76, 13);
            this.m_PlantSpacingLabel.TabIndex = 14;
            this.m_PlantSpacingLabel.Text = "Plan&t Spacing:";
            // 
            // m_PlantSpacingTextBox
            // 
            this.m_PlantSpacingTextBox.Location = new System.Drawing.Point(116, 120);
            this.m_PlantSpacingTextBox.Name = "m_PlantSpacingTextBox";
            this.m_PlantSpacingTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_PlantSpacingTextBox.TabIndex = 15;
            this.m_PlantSpacingTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPlantSpacingTextBoxKeyDown);
            this.m_PlantSpacingTextBox.Leave += new System.EventHandler(this.OnPlantSpacingTextBoxLeave);
            // 
            // m_GroveRadioButton
            // 
            this.m_GroveRadioButton.AutoSize = true;
            this.m_GroveRadioButton.Location = new System.Drawing.Point(12, 197);
            this.m_GroveRadioButton.Name = "m_GroveRadioButton";
            this.m_GroveRadioButton.Size = new System.Drawing.Size(54, 17);
            this.m_GroveRadioButton.TabIndex = 20;
            this.m_GroveRadioButton.TabStop = true;
            this.m_GroveRadioButton.Text = "&Grove";
            this.m_GroveRadioButton.UseVisualStyleBackColor = true;
            this.m_GroveRadioButton.CheckedChanged += new System.EventHandler(this.OnSingleHedgeRowGroveOptionChecked);
            // 
            // m_SearchButton
            // 
            this.m_SearchButton.Location = new System.Drawing.Point(336, 38);
            this.m_SearchButton.Name = "m_SearchButton";
            this.m_SearchButton.Size = new System.Drawing.Size(75, 23);
            this.m_SearchButton.TabIndex = 5;
            this.m_SearchButton.Text = "Sea&rch";
            this.m_SearchButton.UseVisualStyleBackColor = true;
            this.m_SearchButton.Click += new System.EventHandler(this.OnSearchButtonClick);
            // 
            // m_HedgeRowPanel
            // 
            this.m_HedgeRowPanel.Controls.Add(this.m_SideHedgeRadioButton);
            this.m_HedgeRowPanel.Controls.Add(this.m_AlternateHedgeRadioButton);
            this.m_HedgeRowPanel.Controls.Add(this.m_CenterHedgeRadioButton);
            this.m_HedgeRowPanel.Location = new System.Drawing.Point(29, 169);
            this.m_HedgeRowPanel.Name = "m_HedgeRowPanel";
            this.m_HedgeRowPanel.Size = new System.Drawing.Size(382, 24);
            this.m_HedgeRowPanel.TabIndex = 19;
            // 
            // m_SideHedgeRadioButton
            // 
            this.m_SideHedgeRadioButton.AutoSize = true;
            this.m_SideHedgeRadioButton.Location = new System.Drawing.Point(270, 4);
            this.m_SideHedgeRadioButton.Name = "m_SideHedgeRadioButton";
            this.m_SideHedgeRadioButton.Size = new System.Drawing.Size(46, 17);
            this.m_SideHedgeRadioButton.TabIndex = 2;
            this.m_SideHedgeRadioButton.TabStop = true;
            this.m_SideHedgeRadioButton.Text = "&Side";
            this.m_SideHedgeRadioButton.UseVisualStyleBackColor = true;
            this.m_SideHedgeRadioButton.CheckedChanged += new System.EventHandler(this.OnHedgeRowOptionChecked);
            // 
            // m_AlternateHedgeRadioButton
            // 
            this.m_AlternateHedgeRadioButton.AutoSize = true;
            this.m_AlternateHedgeRadioButton.Location = new System.Drawing.Point(139, 4);
            this.m_AlternateHedgeRadioButton.Name = "m_AlternateHedgeRadioButton";
            this.m_AlternateHedgeRadioButton.Size = new System.Drawing.Size(67, 17);
            this.m_AlternateHedgeRadioButton.TabIndex = 1;
            this.m_AlternateHedgeRadioButton.TabStop = true;
            this.m_AlternateHedgeRadioButton.Text = "&Alternate";
            this.m_AlternateHedgeRadioButton.UseVisualStyleBackColor = true;
            this.m_AlternateHedgeRadioButton.CheckedChanged += new System.EventHandler(this.OnHedgeRowOptionChecked);
            // 
            // m_CenterHedgeRadioButton
            // 
            this.m_CenterHedgeRadioButton.AutoSize = true;
            this.m_CenterHedgeRadioButton.Location = new System.Drawing.Point(3, 4);
            this.m_CenterHedgeRadioButton.Name = "m_CenterHedgeRadioButton";
            this.m_CenterHedgeRadioButton.Size = new System.Drawing.Size(56, 17);
            this.m_CenterHedgeRadioButton.TabIndex = 0;
            this.m_CenterHedgeRadioButton.TabStop = true;
            this.m_CenterHedgeRadioButton.Text = "C&enter";
            this.m_CenterHedgeRadioButton.UseVisualStyleBackColor = true;
            this.m_CenterHedgeRadioButton.CheckedChanged += new System.EventHandler(this.OnHedgeRowOptionChecked);
            // 
            // m_GrovePanel
            // 
            this.m_GrovePanel.Controls.Add(this.m_SquareRadioButton);
            this.m_GrovePanel.Controls.Add(this.m_TriangularRadioButton);
            this.m_GrovePanel.Location = new System.Drawing.Point(29, 220);
            this.m_GrovePanel.Name = "m_GrovePanel";
            this.m_GrovePanel.Size = new System.Drawing.Size(382, 24);
            this.m_GrovePanel.TabIndex = 21;
            // 
            // m_SquareRadioButton
            // 
            this.m_SquareRadioButton.AutoSize = true;
            this.m_SquareRadioButton.Location = new System.Drawing.Point(139, 3);
            this.m_SquareRadioButton.Name = "m_SquareRadioButton";
            this.m_SquareRadioButton.Size = new System.Drawing.Size(59, 17);
            this.m_SquareRadioButton.TabIndex = 1;
            this.m_SquareRadioButton.TabStop = true;
            this.m_SquareRadioButton.Text = "S&quare";
            this.m_SquareRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_TriangularRadioButton
            // 
            this.m_TriangularRadioButton.AutoSize = true;
            this.m_TriangularRadioButton.Location = new System.Drawing.Point(3, 3);
            this.m_TriangularRadioButton.Name = "m_TriangularRadioButton";
            this.m_TriangularRadioButton.Size = new System.Drawing.Size(72, 17);
            this.m_TriangularRadioButton.TabIndex = 0;
            this.m_TriangularRadioButton.TabStop = true;
            this.m_TriangularRadioButton.Text = "Triang&ular";
            this.m_TriangularRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_RotationLabel
            // 
            this.m_RotationLabel.AutoSize = true;
            this.m_RotationLabel.Enabled = false;
            this.m_RotationLabel.Location = new System.Drawing.Point(31, 253);
            this.m_RotationLabel.Name = "m_RotationLabel";
            this.m_RotationLabel.Size = new System.Drawing.Size(50, 13);
            this.m_RotationLabel.TabIndex = 22;
            this.m_RotationLabel.Text = "R&otation:";
            // 
            // m_RotationTextBox
            // 
            this.m_RotationTextBox.Enabled = false;
            this.m_RotationTextBox.Location = new System.Drawing.Point(116, 250);
            this.m_RotationTextBox.Name = "m_RotationTextBox";
            this.m_RotationTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_RotationTextBox.TabIndex = 23;
            this.m_RotationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRotationTextBoxKeyDown);
            this.m_RotationTextBox.Leave += new System.EventHandler(this.OnRotationTextBoxLeave);
            // 
            // m_LoadFamilyButton
            // 
            this.m_LoadFamilyButton.Location = new System.Drawing.Point(336, 12);
            this.m_LoadFamilyButton.Name = "m_LoadFamilyButton";
            this.m_LoadFamilyButton.Size = new System.Drawing.Size(24, 20);
            this.m_LoadFamilyButton.TabIndex = 2;
            this.m_LoadFamilyButton.TabStop = false;
            this.m_LoadFamilyButton.Text = "...";
            this.m_LoadFamilyButton.UseVisualStyleBackColor = true;
            this.m_LoadFamilyButton.Click += new System.EventHandler(this.OnLoadFamilyButtonClick);
            // 
            // m_ExistingElementCheckBox
            // 
            this.m_ExistingElementCheckBox.AutoSize = true;
            this.m_ExistingElementCheckBox.Location = new System.Drawing.Point(12, 473);
            this.m_ExistingElementCheckBox.Name = "m_ExistingElementCheckBox";
            this.m_ExistingElementCheckBox.Size = new System.Drawing.Size(103, 17);
            this.m_ExistingElementCheckBox.TabIndex = 26;
            this.m_ExistingElementCheckBox.Text = "Existing Ele&ment";
            this.m_ExistingElementCheckBox.UseVisualStyleBackColor = true;
            this.m_ExistingElementCheckBox.CheckedChanged += new System.EventHandler(this.OnExistingElementCheckBoxChecked);
            // 
            // m_SingleRadioButton
            // 
            this.m_SingleRadioButton.AutoSize = true;
            this.m_SingleRadioButton.Location = new System.Drawing.Point(12, 276);
            this.m_SingleRadioButton.Name = "m_SingleRadioButton";
            this.m_SingleRadioButton.Size = new System.Drawing.Size(54, 17);
            this.m_SingleRadioButton.TabIndex = 24;
            this.m_SingleRadioButton.TabStop = true;
            this.m_SingleRadioButton.Text = "Single";
            this.m_SingleRadioButton.UseVisualStyleBackColor = true;
            this.m_SingleRadioButton.CheckedChanged += new System.EventHandler(this.OnSingleHedgeRowGroveOptionChecked);
            // 
            // m_FirstMoveablePanel
            // 
            this.m_FirstMoveablePanel.Controls.Add(this.m_SurfaceList);
            this.m_FirstMoveablePanel.Controls.Add(this.m_SelectedSurfaceLabel);
            this.m_FirstMoveablePanel.Controls.Add(this.m_ToposurfaceCheckBox);
            this.m_FirstMoveablePanel.Controls.Add(this.m_ChainRadioButton);
            this.m_FirstMoveablePanel.Controls.Add(this.m_SegmentRadioButton);
            this.m_FirstMoveablePanel.Controls.Add(this.m_PlaceTagGroupBox);
            this.m_FirstMoveablePanel.Controls.Add(this.m_LevelComboBox);
            this.m_FirstMoveablePanel.Controls.Add(this.m_LevelLabel);
            this.m_FirstMoveablePanel.Location = new System.Drawing.Point(12, 299);
            this.m_FirstMoveablePanel.Name = "m_FirstMoveablePanel";
            this.m_FirstMoveablePanel.Size = new System.Drawing.Size(399, 168);
            this.m_FirstMoveablePanel.TabIndex = 25;
            // 
            // m_SurfaceList
            // 
            this.m_SurfaceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_SurfaceList.Enabled = false;
            this.m_SurfaceList.FormattingEnabled = true;
            this.m_SurfaceList.Location = new System.Drawing.Point(104, 53);
            this.m_SurfaceList.Name = "m_SurfaceList";
            this.m_SurfaceList.Size = new System.Drawing.Size(214, 21);
            this.m_SurfaceList.TabIndex = 4;
            // 
            // m_SelectedSurfaceLabel
            // 
            this.m_SelectedSurfaceLabel.AutoSize = true;
            this.m_SelectedSurfaceLabel.Enabled = false;
            this.m_SelectedSurfaceLabel.Location = new System.Drawing.Point(0, 55);
            this.m_SelectedSurfaceLabel.Name = "m_SelectedSurfaceLabel";
            this.m_SelectedSurfaceLabel.Size = new System.Drawing.Size(44, 13);
            this.m_SelectedSurfaceLabel.TabIndex = 3;
            this.m_SelectedSurfaceLabel.Text = "Surface";
            // 
            // m_ToposurfaceCheckBox
            // 
            this.m_ToposurfaceCheckBox.AutoSize = true;
            this.m_ToposurfaceCheckBox.Location = new System.Drawing.Point(0, 30);
            this.m_ToposurfaceCheckBox.Name = "m_ToposurfaceCheckBox";
            this.m_ToposurfaceCheckBox.Size = new System.Drawing.Size(110, 17);
            this.m_ToposurfaceCheckBox.TabIndex = 2;
            this.m_ToposurfaceCheckBox.Text = "Pick Toposurface";
            this.m_ToposurfaceCheckBox.UseVisualStyleBackColor = true;
            this.m_ToposurfaceCheckBox.CheckStateChanged += new System.EventHandler(this.OnToposurfaceCheckBoxCheckedChanged);
            // 
            // m_ChainRadioButton
            // 
            this.m_ChainRadioButton.AutoSize = true;
            this.m_ChainRadioButton.Location = new System.Drawing.Point(151, 151);
            this.m_ChainRadioButton.Name = "m_ChainRadioButton";
            this.m_ChainRadioButton.Size = new System.Drawing.Size(52, 17);
            this.m_ChainRadioButton.TabIndex = 7;
            this.m_ChainRadioButton.Text = "&Chain";
            this.m_ChainRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SegmentRadioButton
            // 
            this.m_SegmentRadioButton.AutoSize = true;
            this.m_SegmentRadioButton.Checked = true;
            this.m_SegmentRadioButton.Location = new System.Drawing.Point(0, 151);
            this.m_SegmentRadioButton.Name = "m_SegmentRadioButton";
            this.m_SegmentRadioButton.Size = new System.Drawing.Size(67, 17);
            this.m_SegmentRadioButton.TabIndex = 6;
            this.m_SegmentRadioButton.TabStop = true;
            this.m_SegmentRadioButton.Text = "&Segment";
            this.m_SegmentRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_PlaceTagGroupBox
            // 
            this.m_PlaceTagGroupBox.Controls.Add(this.m_LeaderedTagCheckBox);
            this.m_PlaceTagGroupBox.Controls.Add(this.m_CreatePlantGroupTagCheckBox);
            this.m_PlaceTagGroupBox.Location = new System.Drawing.Point(0, 80);
            this.m_PlaceTagGroupBox.Name = "m_PlaceTagGroupBox";
            this.m_PlaceTagGroupBox.Size = new System.Drawing.Size(399, 65);
            this.m_PlaceTagGroupBox.TabIndex = 5;
            this.m_PlaceTagGroupBox.TabStop = false;
            this.m_PlaceTagGroupBox.Text = "Place Tag";
            // 
            // m_LeaderedTagCheckBox
            // 
            this.m_LeaderedTagCheckBox.AutoSize = true;
            this.m_LeaderedTagCheckBox.Enabled = false;
            this.m_LeaderedTagCheckBox.Location = new System.Drawing.Point(20, 42);
            this.m_LeaderedTagCheckBox.Name = "m_LeaderedTagCheckBox";
            this.m_LeaderedTagCheckBox.Size = new System.Drawing.Size(93, 17);
            this.m_LeaderedTagCheckBox.TabIndex = 1;
            this.m_LeaderedTagCheckBox.Text = "Lea&dered Tag";
            this.m_LeaderedTagCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_CreatePlantGroupTagCheckBox
            // 
            this.m_CreatePlantGroupTagCheckBox.AutoSize = true;
            this.m_CreatePlantGroupTagCheckBox.Location = new System.Drawing.Point(6, 19);
            this.m_CreatePlantGroupTagCheckBox.Name = "m_CreatePlantGroupTagCheckBox";
            this.m_CreatePlantGroupTagCheckBox.Size = new System.Drawing.Size(138, 17);
            this.m_CreatePlantGroupTagCheckBox.TabIndex = 0;
            this.m_CreatePlantGroupTagCheckBox.Text = "Create Plant Group Tag";
            this.m_CreatePlantGroupTagCheckBox.UseVisualStyleBackColor = true;
            this.m_CreatePlantGroupTagCheckBox.CheckedChanged += new System.EventHandler(this.OnCreatePlantGroupCheckBoxChecked);
            // 
            // m_LevelComboBox
            // 
            this.m_LevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_LevelComboBox.FormattingEnabled = true;
            this.m_LevelComboBox.Location = new System.Drawing.Point(104, 3);
            this.m_LevelComboBox.Name = "m_LevelComboBox";
            this.m_LevelComboBox.Size = new System.Drawing.Size(214, 21);
            this.m_LevelComboBox.TabIndex = 1;
            // 
            // m_LevelLabel
            // 
            this.m_LevelLabel.AutoSize = true;
            this.m_LevelLabel.Location = new System.Drawing.Point(0, 3);
            this.m_LevelLabel.Name = "m_LevelLabel";
            this.m_LevelLabel.Size = new System.Drawing.Size(36, 13);
            this.m_LevelLabel.TabIndex = 0;
            this.m_LevelLabel.Text = "&Level:";
            // 
            // m_SecondMoveablePanel
            // 
            this.m_SecondMoveablePanel.Controls.Add(this.m_StartingDistanceLabel);
            this.m_SecondMoveablePanel.Controls.Add(this.m_StartingDistanceTextBox);
            this.m_SecondMoveablePanel.Controls.Add(this.m_DeleteExistingCheckBox);
            this.m_SecondMoveablePanel.Controls.Add(this.m_CancelButton);
            this.m_SecondMoveablePanel.Controls.Add(this.m_InsertButton);
            this.m_SecondMoveablePanel.Location = new System.Drawing.Point(12, 496);
            this.m_SecondMoveablePanel.Name = "m_SecondMoveablePanel";
            this.m_SecondMoveablePanel.Size = new System.Drawing.Size(399, 72);
            this.m_SecondMoveablePanel.TabIndex = 27;
            // 
            // m_StartingDistanceLabel
            // 
            this.m_StartingDistanceLabel.AutoSize = true;
            this.m_StartingDistanceLabel.Enabled = false;
            this.m_StartingDistanceLabel.Location = new System.Drawing.Point(20, 26);
            this.m_StartingDistanceLabel.Name = "m_StartingDistanceLabel";
            this.m_StartingDistanceLabel.Size = new System.Drawing.Size(91, 13);
            this.m_StartingDistanceLabel.TabIndex = 1;
            this.m_StartingDistanceLabel.Text = "Starting Distance:";
            // 
            // m_StartingDistanceTextBox
            // 
            this.m_StartingDistanceTextBox.Enabled = false;
            this.m_StartingDistanceTextBox.Location = new System.Drawing.Point(156, 23);
            this.m_StartingDistanceTextBox.Name = "m_StartingDistanceTextBox";
            this.m_StartingDistanceTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_StartingDistanceTextBox.TabIndex = 2;
            this.m_StartingDistanceTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnStartingDistanceTextBoxKeyDown);
            this.m_StartingDistanceTextBox.Leave += new System.EventHandler(this.OnStartingDistanceTextBoxLeave);
            // 
            // m_DeleteExistingCheckBox
            // 
            this.m_DeleteExistingCheckBox.AutoSize = true;
            this.m_DeleteExistingCheckBox.Enabled = false;
            this.m_DeleteExistingCheckBox.Location = new System.Drawing.Point(20, 0);
            this.m_DeleteExistingCheckBox.Name = "m_DeleteExistingCheckBox";
            this.m_DeleteExistingCheckBox.Size = new System.Drawing.Size(137, 17);
            this.m_DeleteExistingCheckBox.TabIndex = 0;
            this.m_DeleteExistingCheckBox.Text = "Delete E&xisting Element";
            this.m_DeleteExistingCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(324, 49);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 4;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_InsertButton
            // 
            this.m_InsertButton.Location = new System.Drawing.Point(243, 49);
            this.m_InsertButton.Name = "m_InsertButton";
            this.m_InsertButton.Size = new System.Drawing.Size(75, 23);
            this.m_InsertButton.TabIndex = 3;
            this.m_InsertButton.Text = "&Insert";
            this.m_InsertButton.UseVisualStyleBackColor = true;
            this.m_InsertButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_SetbackLabel
            // 
            this.m_SetbackLabel.AutoSize = true;
            this.m_SetbackLabel.Location = new System.Drawing.Point(234, 123);
            this.m_SetbackLabel.Name = "m_SetbackLabel";
            this.m_SetbackLabel.Size = new System.Drawing.Size(50, 13);
            this.m_SetbackLabel.TabIndex = 16;
            this.m_SetbackLabel.Text = "Set&back:";
            // 
            // m_SetbackTextBox
            // 
            this.m_SetbackTextBox.Location = new System.Drawing.Point(311, 120);
            this.m_SetbackTextBox.Name = "m_SetbackTextBox";
            this.m_SetbackTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_SetbackTextBox.TabIndex = 17;
            this.m_SetbackTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSetbackTextBoxKeyDown);
            this.m_SetbackTextBox.Leave += new System.EventHandler(this.OnSetbackTextBoxLeave);
            // 
            // PlacePlantForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 580);
            this.Controls.Add(this.m_SetbackLabel);
            this.Controls.Add(this.m_SetbackTextBox);
            this.Controls.Add(this.m_SecondMoveablePanel);
            this.Controls.Add(this.m_FirstMoveablePanel);
            this.Controls.Add(this.m_SingleRadioButton);
            this.Controls.Add(this.m_ExistingElementCheckBox);
            this.Controls.Add(this.m_LoadFamilyButton);
            this.Controls.Add(this.m_RotationLabel);
            this.Controls.Add(this.m_RotationTextBox);
            this.Controls.Add(this.m_GrovePanel);
            this.Controls.Add(this.m_HedgeRowPanel);
            this.Controls.Add(this.m_SearchButton);
            this.Controls.Add(this.m_GroveRadioButton);
            this.Controls.Add(this.m_PlantSpacingLabel);
            this.Controls.Add(this.m_PlantSpacingTextBox);
            this.Controls.Add(this.m_VarianceHeightTextBox);
            this.Controls.Add(this.m_VarianceHeightLabel);
            this.Controls.Add(this.m_PlantHeightTextBox);
            this.Controls.Add(this.m_PlantHeightLabel);
            this.Controls.Add(this.m_VarianceWidthTextBox);
            this.Controls.Add(this.m_VarianceWidthLabel);
            this.Controls.Add(this.m_PlantWidthTextBox);
            this.Controls.Add(this.m_PlantWidthLabel);
            this.Controls.Add(this.m_PlantNameComboBox);
            this.Controls.Add(this.m_PlantNameLabel);
            this.Controls.Add(this.m_HedgeRowRadioButton);
            this.Controls.Add(this.m_PlantFamilyComboBox);
            this.Controls.Add(this.m_PlantFamilyLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PlacePlantForm";
            this.Text = "Locate Plants";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlacePlantFormClosing);
            this.m_HedgeRowPanel.ResumeLayout(false);
            this.m_HedgeRowPanel.PerformLayout();
            this.m_GrovePanel.ResumeLayout(false);
            this.m_GrovePanel.PerformLayout();
            this.m_FirstMoveablePanel.ResumeLayout(false);
            this.m_FirstMoveablePanel.PerformLayout();
            this.m_PlaceTagGroupBox.ResumeLayout(false);
            this.m_PlaceTagGroupBox.PerformLayout();
            this.m_SecondMoveablePanel.ResumeLayout(false);
            this.m_SecondMoveablePanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

            this.AcceptButton = m_InsertButton;
            this.CancelButton = m_CancelButton;
        }
    }
}
