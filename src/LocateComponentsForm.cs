/*
 * Dialog that collects settings for laying out family symbols: the family and type, spacing,
 * setback, grove rotation, target view, line or area mode, segment or chain, and an optional
 * toposurface. These values are read from and written back to ApplicationUtility.Settings. The
 * constructor caches the document's unit format options, and InitializeControls then fills the
 * controls from stored settings; some keys are scoped by the document's PathName. Length and angle
 * text boxes are reformatted in display units on Enter or when focus leaves them. Insert runs
 * ValidateFields and then SaveSettings, which also caches the chosen view and type. Callers read
 * the outcome through the read-only properties, which parse the text boxes again on each access.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.DB.Analysis;

namespace DraviLix
{
    /// <summary>
    /// Works against a ComponentCreation buffer that supplies the document, family and symbol
    /// lists, views, toposurfaces and the transaction container. The form reads from the buffer
    /// and, after loading a family, asks it to rebuild its lists.
    /// </summary>
    public class LocateComponentsForm : BaseDialog
    {
        /// <summary>
        /// Unit settings of the document, passed to every string-to-double and double-to-string
        /// conversion of the spacing, setback and starting distance boxes.
        /// </summary>
        private Autodesk.Revit.DB.Units m_Units;
        /// <summary>
        /// Length unit type handed to each parse of the spacing, setback and starting distance
        /// text.
        /// </summary>
        private const UnitType m_LengthUnitType = UnitType.UT_Length;
        private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        /// <summary>
        /// Used only to fetch the angular format options in the constructor; rotation text itself
        /// is parsed by eplGeoE_ConvertAngleToRadians.
        /// </summary>
        private const UnitType m_AngularUnitType = UnitType.UT_Angle;

        /// <summary>
        /// Caller-supplied buffer; it must be set before any unit lookup or list filling, because
        /// both read its Document and lists.
        /// </summary>
        ComponentCreation m_dataBuffer;
        /// <summary>
        /// Set only by SaveSettings, together with m_CurType. The View, Level and Type properties
        /// return these two fields, so they stay null until Insert has been pressed with a view and
        /// a type chosen.
        /// </summary>
        Autodesk.Revit.DB.View m_CurView;
        FamilySymbol m_CurType;
        /// <summary>
        /// Length format options cached once in the constructor; every reformatting of a length box
        /// uses their DisplayUnits and Accuracy.
        /// </summary>
        FormatOptions m_FormatOptions;
        FormatOptions m_AngularOptions;
        DisplayUnit m_DisplayUnitSystem;
        UnitSymbolType m_UnitSymbolType;
        UnitSymbolType m_AngularSymbolType;
        DecimalSymbol m_DecimalSymbolType;
        /// <summary>
        /// Rounding passed when radians are turned back into angle text; it falls back to 1.0 when
        /// reading Accuracy throws.
        /// </summary>
        double m_dAngularRounding;

        #region window handles

        private System.ComponentModel.IContainer components;
        private Label m_ComponentFamilyLabel;
        private ComboBox m_ComponentFamilyComboBox;
        private ComboBox m_LevelComboBox;
        private Label m_LevelLabel;
        private RadioButton m_HedgeRowRadioButton;
        private Label m_ComponentNameLabel;
        private ComboBox m_ComponentNameComboBox;
        private Label m_ComponentSpacingLabel;
        private TextBox m_PlantSpacingTextBox;
        private Label m_SetbackLabel;
        private TextBox m_SetbackTextBox;
        private RadioButton m_GroveRadioButton;
        private System.Windows.Forms.Panel m_HedgeRowPanel;
        private RadioButton m_SideHedgeRadioButton;
        private RadioButton m_AlternateHedgeRadioButton;
        private RadioButton m_CenterHedgeRadioButton;
        private System.Windows.Forms.Panel m_GrovePanel;
        private RadioButton m_SquareRadioButton;
        private RadioButton m_TriangularRadioButton;
        private Label m_RotationLabel;
        private TextBox m_RotationTextBox;
        private CheckBox m_AlignToCheckBox;
        private Button m_LoadFamilyButton;
        private CheckBox m_ExistingElementCheckBox;
        private System.Windows.Forms.Panel m_MoveablePanel;
        private CheckBox m_DeleteExistingCheckBox;
        private Button m_CancelButton;
        private Button m_InsertButton;
        private RadioButton m_ChainRadioButton;
        private RadioButton m_SegmentRadioButton;
        private Label m_StartingDistanceLabel;
        private TextBox m_StartingDistanceTextBox;
        private System.Windows.Forms.Panel m_ToposurfacePickerPanel;
        private Label m_SelectedSurfaceLabel;
        private CheckBox m_ToposurfaceCheckBox;
        private ComboBox m_SurfaceList;
        private System.Windows.Forms.Panel m_SegmentChainPanel;

        #endregion

        public LocateComponentsForm(ComponentCreation dataBuffer)
        {
            // Must run first so the controls exist before their texts are localized and before
            // InitializeControls loads stored values into them.
            InitializeComponent();

            // Every visible caption is replaced from the localized resource manager, overriding
            // the English texts set by the designer.
            Text = EPShared.LocalRM.GetString("LocateComponentsDialog");

            #region Initialize local strings
            m_ComponentFamilyLabel.Text = EPShared.LocalRM.GetString("AMP_ComponentFamilyDialog");
            m_ComponentNameLabel.Text = EPShared.LocalRM.GetString("C_AMP_omponentNameDialog");
            m_ComponentSpacingLabel.Text = EPShared.LocalRM.GetString("Component_AMP_SpacingDialog");
            m_HedgeRowRadioButton.Text = EPShared.LocalRM.GetString("AMP_PlaceAlongDialog");
            m_CenterHedgeRadioButton.Text = EPShared.LocalRM.GetString("C_AMP_enterDialog");
            m_AlternateHedgeRadioButton.Text = EPShared.LocalRM.GetString("AMP_AlternateDialog");
            m_SideHedgeRadioButton.Text = EPShared.LocalRM.GetString("AMP_SideDialog");
            m_AlignToCheckBox.Text = EPShared.LocalRM.GetString("Ali_AMP_gnToDialog");
            m_GroveRadioButton.Text = EPShared.LocalRM.GetString("PlaceIn_AMP_AreaDialog");
            m_TriangularRadioButton.Text = EPShared.LocalRM.GetString("Triang_AMP_ularDialog");
            m_SquareRadioButton.Text = EPShared.LocalRM.GetString("S_AMP_quareDialog");
            m_RotationLabel.Text = EPShared.LocalRM.GetString("R_AMP_otationDialog");
            m_SetbackLabel.Text = EPShared.LocalRM.GetString("Set_AMP_backDialog");
            m_LevelLabel.Text = EPShared.LocalRM.GetString("AMP_LevelDialog");
            m_SegmentRadioButton.Text = EPShared.LocalRM.GetString("AMP_SegmentDialog");
            m_ChainRadioButton.Text = EPShared.LocalRM.GetString("AMP_ChainDialog");
            m_ExistingElementCheckBox.Text = EPShared.LocalRM.GetString("ExistingEle_AMP_mentDialog");
            m_DeleteExistingCheckBox.Text = EPShared.LocalRM.GetString("DeleteE_AMP_xistingElementDialog");
            m_StartingDistanceLabel.Text = EPShared.LocalRM.GetString("S_AMP_tartingDistanceDialog");
            m_InsertButton.Text = EPShared.LocalRM.GetString("AMP_InsertDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_ToposurfaceCheckBox.Text = EPShared.LocalRM.GetString("Pick_AMP_Toposurface");
            m_SelectedSurfaceLabel.Text = EPShared.LocalRM.GetString("S_AMP_urfaceDialog");
            #endregion

            //defaults
            m_ToposurfaceCheckBox.Checked = false;
            // The surface list starts disabled. Checking the toposurface box later enables it
            // through OnToposurfaceCheckBoxCheckedChanged.
            m_SurfaceList.Enabled = false;

            EPToolTip.SetToolTip(this.m_LoadFamilyButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));

            ContextualHelpID = "HID_SDaaa";

            m_dataBuffer = dataBuffer;
            // Length and angle options, display unit system and Units are all taken from the
            // buffer's document, so m_dataBuffer has to be assigned on the line above first.
            m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(m_LengthUnitType);
            m_AngularOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(m_AngularUnitType);
            m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
            m_Units = m_dataBuffer.Document.GetUnits();
            // Reading UnitSymbol can throw InvalidOperationException for some format options; in
            // that case the symbol type falls back to UST_NONE, which is then passed to every
            // conversion.
            try
            {
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex1)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }
            try
            {
                m_AngularSymbolType = m_AngularOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex2)
            {
                m_AngularSymbolType = UnitSymbolType.UST_NONE;
            }
            // Angular Accuracy is guarded the same way; a throw leaves a rounding of 1.0 for
            // rotation formatting.
            try
            {
                m_dAngularRounding = m_AngularOptions.Accuracy;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException ex3)
            {
                m_dAngularRounding = 1.0;
            }
            m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;
            // Runs last because it formats stored values with the options cached above.
            InitializeControls();
        }

        private void InitializeControls()
        {
            // Shared scratch values reused by every settings read below. A missing key leaves the
            // previous contents in place, so each read is preceded or followed by its own default.
            int nValue = 0;
            double dValue = 0.0;
            string strValue = string.Empty;

            // Paired with SetDialogPosition in OnLocateComponentsClosing, so the dialog reopens
            // where it was last closed.
            GetDialogPosition();

            //initialize controls with previoius user selected settings
            m_HedgeRowRadioButton.Checked = true;
            // A stored 0 selects line placement and any other value selects area placement. This
            // matches the 0 or 1 that SaveSettings writes. Checking a radio button fires
            // OnHedgeRowGroveOptionChecked, which sets which controls are enabled.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsPlacementOption", ref nValue))
            {
                if (0 == nValue)
                    m_HedgeRowRadioButton.Checked = true;
                else
                    m_GroveRadioButton.Checked = true;
            }

            m_CenterHedgeRadioButton.Checked = true;
            // 0 maps to center, 1 to alternate and any other value to side, in the same order
            // SaveSettings writes (0, 1, 2).
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsHedgeRowOption", ref nValue))
            {
                if (0 == nValue)
                    m_CenterHedgeRadioButton.Checked = true;
                else if (1 == nValue)
                    m_AlternateHedgeRadioButton.Checked = true;
                else
                    m_SideHedgeRadioButton.Checked = true;
            }

            m_TriangularRadioButton.Checked = true;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsGroveRowOption", ref nValue))
            {
                if (0 == nValue)
                    m_TriangularRadioButton.Checked = true;
                else
                    m_SquareRadioButton.Checked = true;
            }

            // Rotation is stored in radians and shown with the document's angular display units; a
            // missing key gives 0.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsGroveRotation", ref dValue))
                dValue = 0.0f;
            DraviLix.RevitGeometry.eplStrE_ConvertRadiansToAngleStr(
                m_AngularOptions.DisplayUnits,
                dValue,
                m_dAngularRounding,
                m_AngularSymbolType,
                m_DecimalSymbolType,
                ref strValue);
            m_RotationTextBox.Text = strValue;

            // Spacing defaults to 5.0 when the key is missing. The stored double is formatted with
            // the length options, the inverse of the parse SaveSettings applies before storing.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsSpacing", ref dValue))
                dValue = 5.0f;
            DraviLix.RevitGeometry.Units_ConvertDoubleToString(dValue,
                m_FormatOptions.DisplayUnits,
                m_FormatOptions.Accuracy,
                m_UnitSymbolType,
                m_Units,
                ref strValue);
            m_PlantSpacingTextBox.Text = strValue;

            if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsSetback", ref dValue))
                dValue = 0.0f;
            DraviLix.RevitGeometry.Units_ConvertDoubleToString(dValue,
                m_FormatOptions.DisplayUnits,
                m_FormatOptions.Accuracy,
                m_UnitSymbolType,
                m_Units,
                ref strValue);
            m_SetbackTextBox.Text = strValue;

            m_ExistingElementCheckBox.Checked = false;
            // Boolean options are stored as integers. Convert.ToBoolean maps 0 to false and any
            // non-zero value to true.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsExistingElement", ref nValue))
                m_ExistingElementCheckBox.Checked = System.Convert.ToBoolean(nValue);

            m_DeleteExistingCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsDeleteExisting", ref nValue))
                m_DeleteExistingCheckBox.Checked = System.Convert.ToBoolean(nValue);

            if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsStartingDistance", ref dValue))
                dValue = 0.0f;
            DraviLix.RevitGeometry.Units_ConvertDoubleToString(dValue,
                m_FormatOptions.DisplayUnits,
                m_FormatOptions.Accuracy,
                m_UnitSymbolType,
                m_Units,
                ref strValue);
            m_StartingDistanceTextBox.Text = strValue;

            m_AlignToCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsAllignTo", ref nValue))
                m_AlignToCheckBox.Checked = System.Convert.ToBoolean(nValue);

            //initialize family component source list
            m_ComponentFamilyComboBox.DataSource = m_dataBuffer.FamilyList;
            // Shows each FamilyContainer by its FamilyName. The saved family is then looked up by
            // case-insensitive name under the document's path, so each project remembers its own
            // choice.
            m_ComponentFamilyComboBox.DisplayMember = "FamilyName";
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName,
                "LocateComponentsFamilyName", ref strValue))
            {
                FamilyContainer newFamily = null;
                for (int i = 0; i < m_ComponentFamilyComboBox.Items.Count; i++)
                {
                    newFamily = m_ComponentFamilyComboBox.Items[i] as FamilyContainer;
                    if (null != newFamily && 0 == String.Compare(newFamily.FamilyName, strValue, true))
                    {
                        // Changing SelectedIndex fires
                        // OnComponentFamilyComboBoxSelectedIndexChanged, which rebinds the type
                        // combo box. The type lookup below searches that rebound list, so it must
                        // follow this step.
                        m_ComponentFamilyComboBox.SelectedIndex = i;
                        break;
                        //component name will be updated by the ComponentFamily SelectionChanged
                    }
                }
            }

            //initialize family instance name/type selection
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName,
                "LocateComponentsPlantName", ref strValue))
            {
                FamilySymbol elemType = null;
                for (int i = 0; i < m_ComponentNameComboBox.Items.Count; i++)
                {
                    elemType = m_ComponentNameComboBox.Items[i] as FamilySymbol;
                    // Types are matched by symbol Name, ignoring case. With no match the selection
                    // stays as the binding left it.
                    if (null != elemType && 0 == String.Compare(elemType.Name, strValue, true))
                    {
                        m_ComponentNameComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            //initialize views
            for (int j = 0; j < m_dataBuffer.Views.Count; j++)
                m_LevelComboBox.Items.Add(m_dataBuffer.Views[j].ViewType.ToString() + "-" + m_dataBuffer.Views[j].Name);
            
            // Entries are built as ViewType-Name, e.g. a floor plan called Level 1 appears as
            // FloorPlan-Level 1. GetCurrentView rebuilds the same text to map the selection back
            // to a View, so the two formats must stay identical. The first entry is preselected
            // whenever any view exists.
            if (0 < m_LevelComboBox.Items.Count)
                m_LevelComboBox.SelectedIndex = 0;

            
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName,
                "LocateComponentsViewName", ref strValue))
            {
                for (int k = 0; k < m_LevelComboBox.Items.Count; k++)
                {
                    // The saved view text is compared with each combo entry as a whole label,
                    // ignoring case.
                    if (0 == String.Compare(Convert.ToString(m_LevelComboBox.Items[k]), strValue, true))
                    {
                        m_LevelComboBox.SelectedIndex = k;
                        break;
                    }
                }
            }

            m_SegmentRadioButton.Checked = true;
            // 0 selects segment and any other value selects chain, mirroring SaveSettings.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsSegmentChainOption", ref nValue))
            {
                if (0 == nValue)
                    m_SegmentRadioButton.Checked = true;
                else
                    m_ChainRadioButton.Checked = true;
            }

            m_ToposurfaceCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateComponentsPickToposurface", ref nValue))
                m_ToposurfaceCheckBox.Checked = System.Convert.ToBoolean(nValue);

            Parameter topoNameParam = null;
            string topoName = String.Empty;
            // Each toposurface is listed under the string value of a built-in parameter fetched by
            // its numeric id.
            if (0 < m_dataBuffer.SurfaceList.Count)
            {
                int iCount = 1;
                foreach (TopographySurfaceContainer tstData in m_dataBuffer.SurfaceList)
                {
                    topoNameParam = tstData.TopographySurface.get_Parameter((BuiltInParameter)(-1006900));
                    if (null != topoNameParam)
                        topoName = topoNameParam.AsString();
                    // Surfaces without a name get a localized label with a running counter, so the
                    // first two unnamed surfaces become numbered 1 and 2 inside angle brackets.
                    // The counter only advances for unnamed ones.
                    if (null == topoName || topoName == String.Empty)
                    {
                        topoName = "<" + EPShared.LocalRM.GetString("UnnamedSurfaceDialog") +
                            " " + Convert.ToString(iCount) + ">";
                        iCount++;
                    }

                    m_SurfaceList.Items.Add(new ToposurfaceItem(topoName, tstData));
                }
            }
            else
            {
                // With no surfaces the picker is unchecked and disabled, so PickToposurface
                // reports false and Surface returns null.
                m_ToposurfaceCheckBox.Checked = false;
                m_ToposurfaceCheckBox.Enabled = false;
                m_SurfaceList.Enabled = false;
            }

            topoNameParam = null;
            topoName = String.Empty;
            if (ApplicationUtility.Settings.eplSetE_GetSetting(
                m_dataBuffer.Document.PathName, "LocateComponentsSurfaceName", ref strValue))
            {
                ToposurfaceItem topoItem;
                for (int k = 0; k < m_SurfaceList.Items.Count; k++)
                {
                    topoItem = m_SurfaceList.Items[k] as ToposurfaceItem;
                    // The saved surface name is compared with ToposurfaceItem.Name, ignoring case,
                    // under the document's path.
                    if (null != topoItem && 0 == String.Compare(topoItem.Name, strValue, true))
                    {
                        m_SurfaceList.SelectedIndex = k;
                        break;
                    }
                }
            }
            // Falls back to the first surface when no saved name matched, so Surface yields an
            // item whenever the list is non-empty.
            if (0 < m_SurfaceList.Items.Count && -1 == m_SurfaceList.SelectedIndex)
                m_SurfaceList.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps the level combo selection back to a View by rebuilding each view's ViewType-Name
        /// label and comparing it case-insensitively. It returns null when the buffer holds no
        /// views.
        /// </summary>
        Autodesk.Revit.DB.View GetCurrentView()
        {
            Autodesk.Revit.DB.View curView = null;
            string strCurView;

            //ok-to-null curView
            for (int i = 0; i < m_dataBuffer.Views.Count; i++)
            {
                curView = m_dataBuffer.Views[i];
                strCurView = curView.ViewType.ToString() + "-" + curView.Name;
                if (null != curView && 0 == String.Compare(Convert.ToString(m_LevelComboBox.Items[m_LevelComboBox.SelectedIndex]), strCurView, true))
                    break;
            }

            return curView;
        }
        /// <summary>
        /// Caches the chosen view and type and then stores every option. If either is missing it
        /// shows an error and returns before writing anything; OnOKButtonClick detects that through
        /// the still-null fields.
        /// </summary>
        private void SaveSettings()
        {
            int nValue = 0;
            double dValue = 0.0;

            // Cached here so the View, Level and Type properties do not have to search again after
            // the dialog closes.
            m_CurView = GetCurrentView(); //saved for performance issues
            if (null == m_CurView)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("IncorrectLevelMessage"),
                    EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            m_CurType = m_ComponentNameComboBox.SelectedItem as FamilySymbol; //saved for performance issues
            if (null == m_CurType)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("IncorrectFamilySymbolMessage"),
                    EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            // Radio groups are stored as indices, and the order must match the reads in
            // InitializeControls.
            if (m_HedgeRowRadioButton.Checked)
                nValue = 0;
            else
                nValue = 1;
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsPlacementOption", nValue);

            if (m_CenterHedgeRadioButton.Checked)
                nValue = 0;
            else if (m_AlternateHedgeRadioButton.Checked)
                nValue = 1;
            else
                nValue = 2;
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsHedgeRowOption", nValue);

            if (m_TriangularRadioButton.Checked)
                nValue = 0;
            else
                nValue = 1;
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsGroveRowOption", nValue);

            // Length fields are stored only when their text parses, so an unparsable entry keeps
            // the previously stored value for that key.
            dValue = 0.0f;
            if (DraviLix.RevitGeometry.Units_ConvertStringToDouble(
                m_PlantSpacingTextBox.Text, m_Units, m_LengthUnitType, ref dValue, false))
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsSpacing", dValue);

            if (DraviLix.RevitGeometry.Units_ConvertStringToDouble(
                m_SetbackTextBox.Text, m_Units, m_LengthUnitType, ref dValue, false))
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsSetback", dValue);

            // Rotation is stored unconditionally as whatever eplGeoE_ConvertAngleToRadians returns
            // for the current text.
            dValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_RotationTextBox.Text);
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsGroveRotation", dValue);

            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsExistingElement",
                System.Convert.ToInt32(m_ExistingElementCheckBox.Checked));
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsDeleteExisting",
                System.Convert.ToInt32(m_DeleteExistingCheckBox.Checked));

            if (DraviLix.RevitGeometry.Units_ConvertStringToDouble(
                m_StartingDistanceTextBox.Text, m_Units, m_LengthUnitType, ref dValue, false))
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsStartingDistance", dValue);

            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsAllignTo",
                System.Convert.ToInt32(m_AlignToCheckBox.Checked));

            // Family, type, view and surface names are stored under the document's PathName, while
            // the layout options above are stored globally.
            FamilyContainer newFamily = m_ComponentFamilyComboBox.SelectedItem as FamilyContainer;
            if (null != newFamily)
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName,
                    "LocateComponentsFamilyName", newFamily.FamilyName);
            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName,
                "LocateComponentsPlantName", m_CurType.Name);

            // Stored as the combo's full ViewType-Name text, which is the form InitializeControls
            // compares against.
            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName,
                "LocateComponentsViewName", Convert.ToString(m_LevelComboBox.SelectedItem));

            if (m_SegmentRadioButton.Checked)
                nValue = 0;
            else
                nValue = 1;
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsSegmentChainOption", nValue);

            ApplicationUtility.Settings.eplSetE_SetSetting("LocateComponentsPickToposurface",
                Convert.ToInt32(m_ToposurfaceCheckBox.Checked));
            // Convert.ToString of a null selection gives an empty string, so an empty surface list
            // stores an empty name.
            ApplicationUtility.Settings.eplSetE_SetSetting(
                m_dataBuffer.Document.PathName, "LocateComponentsSurfaceName",
                Convert.ToString(m_SurfaceList.SelectedItem));
        }

        /// <summary>
        /// Checks only the spacing, and the setback when the chosen line placement uses it. Each
        /// failure shows an error, puts focus in the offending box and returns false.
        /// </summary>
        private bool ValidateFields()
        {
            double elemThickness = 0, dKeepnessFactor = 0.0;

            string boxValue = m_PlantSpacingTextBox.Text;
            if (string.IsNullOrEmpty(boxValue))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoComponentSpacingMessage"),
                    EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_PlantSpacingTextBox.Focus();
                return false;
            }
            // Both unparsable text and values at or below 0.00001 are rejected, so a spacing of 0
            // fails while 0.5 passes.
            if (!(DraviLix.RevitGeometry.Units_ConvertStringToDouble(m_PlantSpacingTextBox.Text,
                m_Units, m_LengthUnitType, ref elemThickness)) || elemThickness <= 0.00001)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidComponentSpacingMessage"),
                    EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_PlantSpacingTextBox.Focus();
                return false;
            }

            // Setback is validated only for line placement with alternate or side selected; center
            // and area placement skip it.
            if (m_HedgeRowRadioButton.Checked && !m_CenterHedgeRadioButton.Checked)
            {
                if (!(DraviLix.RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text,
                    m_Units, m_LengthUnitType, ref dKeepnessFactor)) || dKeepnessFactor <= 0.00001)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ValidSetbackMessage"),
                        EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    m_SetbackTextBox.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Validation runs before SaveSettings, so rejected text is never stored. The null check
        /// then catches SaveSettings' early return and leaves the dialog open.
        /// </summary>
        private void OnOKButtonClick(object sender, EventArgs e)
        {
            if (ValidateFields())
            {
                SaveSettings();
                if (null == m_CurView || null == m_CurType)
                    return;
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Closes with Cancel without saving any settings.
        /// </summary>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Shared CheckedChanged handler for both placement buttons. Line placement enables the
        /// center, alternate and side choices, align-to, and segment and chain. Area placement
        /// enables triangular, square and rotation instead.
        /// </summary>
        private void OnHedgeRowGroveOptionChecked(object sender, EventArgs e)
        {
            m_CenterHedgeRadioButton.Enabled = m_HedgeRowRadioButton.Checked;
            m_AlternateHedgeRadioButton.Enabled = m_HedgeRowRadioButton.Checked;
            m_SideHedgeRadioButton.Enabled = m_HedgeRowRadioButton.Checked;
            m_AlignToCheckBox.Enabled = m_HedgeRowRadioButton.Checked;

            m_TriangularRadioButton.Enabled = !m_HedgeRowRadioButton.Checked;
            m_SquareRadioButton.Enabled = !m_HedgeRowRadioButton.Checked;
            m_RotationLabel.Enabled = !m_HedgeRowRadioButton.Checked;
            m_RotationTextBox.Enabled = !m_HedgeRowRadioButton.Checked;

            m_SegmentRadioButton.Enabled = m_HedgeRowRadioButton.Checked;
            m_ChainRadioButton.Enabled = m_HedgeRowRadioButton.Checked;

            // Starting distance needs both line placement and the existing-element box, the same
            // rule OnExistingElementCheckBoxChecked applies.
            m_StartingDistanceLabel.Enabled = m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked;
            m_StartingDistanceTextBox.Enabled = m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked;

            // Ends by recomputing the setback state, which depends on the line option as well as
            // the placement mode.
            OnHedgeRowOptionChecked(sender, e);
        }

        /// <summary>
        /// Setback is disabled only for centered line placement; in area placement it is always
        /// enabled.
        /// </summary>
        private void OnHedgeRowOptionChecked(object sender, EventArgs e)
        {
            if (m_HedgeRowRadioButton.Checked)
            {
                m_SetbackLabel.Enabled = !m_CenterHedgeRadioButton.Checked;
                m_SetbackTextBox.Enabled = !m_CenterHedgeRadioButton.Checked;
            }
            else
            {
                m_SetbackLabel.Enabled = true;
                m_SetbackTextBox.Enabled = true;
            }
        }

        /// <summary>
        /// Parses the spacing text and writes it back in display format. On a failed parse the text
        /// is left as typed and focus returns to the box.
        /// </summary>
        private void FormatPlantSpacingValue()
        {
            string strValue = string.Empty;
            double dValue = 0.0f;

            if (DraviLix.RevitGeometry.Units_ConvertStringToDouble(m_PlantSpacingTextBox.Text,
                m_Units, m_LengthUnitType, ref dValue))
            {
                DraviLix.RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
                    m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strValue);
                m_PlantSpacingTextBox.Text = strValue;
            }
            else
                m_PlantSpacingTextBox.Focus();
        }

        private void OnPlantSpacingTextBoxLeave(object sender, EventArgs e)
        {
            FormatPlantSpacingValue();
        }

        /// <summary>
        /// Same parse-and-reformat cycle as spacing, applied to the setback box.
        /// </summary>
        private void FormatSetbackValue()
        {
            string strValue = string.Empty;
            double dValue = 0.0f;

            if (DraviLix.RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text,
                m_Units, m_LengthUnitType, ref dValue))
            {
                DraviLix.RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
                    m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strValue);
                m_SetbackTextBox.Text = strValue;
            }
            else
                m_SetbackTextBox.Focus();
        }

        private void OnSetbackTextBoxLeave(object sender, EventArgs e)
        {
            FormatSetbackValue();
        }

        /// <summary>
        /// The angle text goes through eplGeoE_ConvertAngleToRadians, which returns a plain double.
        /// The formatter's return code then decides the outcome: 0 writes the formatted string
        /// back, and anything else refocuses the box.
        /// </summary>
        private void FormatRotationValue()
        {
            string strValue = string.Empty;
            double dValue = 0.0f;

            dValue = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_RotationTextBox.Text);
            if (0 == DraviLix.RevitGeometry.eplStrE_ConvertRadiansToAngleStr(
                m_AngularOptions.DisplayUnits,
                dValue,
                m_dAngularRounding,
                m_AngularSymbolType,
                m_DecimalSymbolType,
                ref strValue))
                m_RotationTextBox.Text = strValue;
            else
                m_RotationTextBox.Focus();
        }

        private void OnRotationTextBoxLeave(object sender, EventArgs e)
        {
            FormatRotationValue();
        }

        /// <summary>
        /// Marks Enter as handled and reformats the value in place, without waiting for focus to
        /// leave.
        /// </summary>
        private void OnPlantSpacingTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                FormatPlantSpacingValue();
            }
        }

        private void OnRotationTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                FormatRotationValue();
            }
        }

        private void OnSetbackTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                FormatSetbackValue();
            }
        }


        private void OnComponentNameComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stores the dialog position on every close, whether by Insert, Cancel or the window
        /// frame.
        /// </summary>
        private void OnLocateComponentsClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        /// <summary>
        /// Rebinds the type combo box to the selected family's symbol list and shows each symbol's
        /// Name. InitializeControls and OnLoadFamilyButtonClick rely on this running when they
        /// change the family selection.
        /// </summary>
        private void OnComponentFamilyComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            FamilyContainer curFamily = m_ComponentFamilyComboBox.SelectedItem as FamilyContainer;
            if (null != curFamily)
            {
                m_ComponentNameComboBox.DataSource = curFamily.FamilySymbolList;
                m_ComponentNameComboBox.DisplayMember = "Name";
            }
        }

        /// <summary>
        /// Lets the user pick a family file and loads it inside a transaction on the buffer's
        /// container. After a load that throws SEHException, the transaction is rolled back and the
        /// file dialog opens again. The loop ends on success or Cancel.
        /// </summary>
        private void OnLoadFamilyButtonClick(object sender, EventArgs e)
        {
            // The family count before loading is kept so the end of the method can tell whether
            // the load added an entry to the list.
            int iCount = m_ComponentFamilyComboBox.Items.Count;
            FamilyContainer newFamily = null;
            DraviLix.TransactionContainer curTransactionContainer;

            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                Family newRFAFamily = null;
                String strPath = String.Empty;

                dialog.Title = EPShared.LocalRM.GetString("PleaseSelectComponentFamilyFileMessage");
                dialog.RestoreDirectory = true;
                dialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
                // Starts browsing in the library folder when GetLibraryPath returns 0.
                if (DraviLix.ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref strPath) == 0)
                    dialog.InitialDirectory = strPath;

                bool bLoaded = false;
                DialogResult result = System.Windows.Forms.DialogResult.OK;

                while (result != DialogResult.Cancel)
                {
                    result = dialog.ShowDialog();
                    if (DialogResult.Cancel != result)
                    {
                        try
                        {
                            m_dataBuffer.TransactionContainer.Start(EPShared.LocalRM.GetString("LoadComponentFamilyTransaction") +
                                dialog.SafeFileName);
                            // LoadFamily takes the container by ref and may hand back a different
                            // one. It is copied to a local, passed in, stored back on the buffer,
                            // and only then committed.
                            curTransactionContainer = m_dataBuffer.TransactionContainer;

                            bLoaded = DraviLix.RevitUtility.LoadFamily(m_dataBuffer.Document, dialog.FileName,
                                out newRFAFamily, true, ref curTransactionContainer);

                            m_dataBuffer.TransactionContainer = curTransactionContainer;
                            m_dataBuffer.TransactionContainer.Commit();
                            // Leaves the loop after the commit, whatever LoadFamily returned.
                            break;
                        }
                        catch (System.Runtime.InteropServices.SEHException)
                        {
                            //Revit load family will not work if the component has bad symbol list
                            m_dataBuffer.TransactionContainer.Rollback();
                            bLoaded = false;
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("ComponentFamilyCantBeLoadedMessage"),
                                EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        }
                    }
                }

                // When nothing was loaded, the warning appears only if the list was empty
                // beforehand, meaning the form still has no family to offer.
                if (false == bLoaded)
                {
                    if (0 == iCount)
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("ComponentFamilyNotLoadedMessage"),
                            EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                    return;
                }

                // The buffer rebuilds its lists and the combo box is rebound. The newly loaded
                // family is then selected by case-insensitive name, which also refreshes the type
                // list.
                m_dataBuffer.PopulateFamilyAndSymbolLists();
                m_ComponentFamilyComboBox.DataSource = m_dataBuffer.FamilyList;
                m_ComponentFamilyComboBox.DisplayMember = "FamilyName";
                if (null != newRFAFamily)
                {
                    for (int i = 0; i < m_ComponentFamilyComboBox.Items.Count; i++)
                    {
                        newFamily = m_ComponentFamilyComboBox.Items[i] as FamilyContainer;
                        if (null != newFamily && 0 == String.Compare(newFamily.FamilyName, newRFAFamily.Name, true))
                        {
                            m_ComponentFamilyComboBox.SelectedIndex = i;
                            break;
                            //component name will be updated by the ComponentFamily SelectionChanged
                        }
                    }
                }

                // An unchanged count, e.g. 3 families before and 3 after, shows the warning that
                // the file did not add a usable family.
                if (m_ComponentFamilyComboBox.Items.Count == iCount)
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("FamilyNotComponentMessage"),
                        EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Delete-existing needs the existing-element box. Starting distance also needs line
        /// placement, matching OnHedgeRowGroveOptionChecked.
        /// </summary>
        private void OnExistingElementCheckBoxChecked(object sender, EventArgs e)
        {
            m_DeleteExistingCheckBox.Enabled = m_ExistingElementCheckBox.Checked;
            m_StartingDistanceLabel.Enabled = m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked;
            m_StartingDistanceTextBox.Enabled = m_ExistingElementCheckBox.Checked && m_HedgeRowRadioButton.Checked;
        }

        private void OnStartingDistanceTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Return without Shift, Ctrl or Alt
            // triggers the reformat.
            if(Keys.Return == e.KeyData)
            {
                FormatStartingDistanceValue();
            }
        }
        private void OnStartingDistanceTextBoxLeave(object sender, EventArgs e)
        {
            FormatStartingDistanceValue();
        }

        /// <summary>
        /// Same parse-and-reformat cycle as spacing, applied to the starting distance box.
        /// </summary>
        private void FormatStartingDistanceValue()
        {
            string strValue = string.Empty;
            double dValue = 0.0f;

            if (DraviLix.RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text,
                m_Units, m_LengthUnitType, ref dValue))
            {
                DraviLix.RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
                    m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strValue);

                m_StartingDistanceTextBox.Text = strValue;
            }
            else
                m_StartingDistanceTextBox.Focus();
        }

        /// <summary>
        /// Wired to CheckStateChanged; the surface list and its label follow the box.
        /// </summary>
        private void OnToposurfaceCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            m_SurfaceList.Enabled = m_ToposurfaceCheckBox.Checked;
            m_SelectedSurfaceLabel.Enabled = m_ToposurfaceCheckBox.Checked;
        }





        // Properties
        public bool HedgeRowChecked
        {
            get{ return m_HedgeRowRadioButton.Checked; }
        }
        public bool GroveChecked
        {
            get { return m_GroveRadioButton.Checked; }
        }
        public bool TriangularGroveChecked
        {
            get { return m_TriangularRadioButton.Checked; }
        }
        public bool SquareGroveChecked
        {
            get { return m_SquareRadioButton.Checked; }
        }
        public bool CenteredHedgeRowChecked
        {
            get { return m_CenterHedgeRadioButton.Checked; }
        }
        public bool AlternateHedgeRowChecked
        {
            get { return m_AlternateHedgeRadioButton.Checked; }
        }
        public bool SideHedgeRadioButton
        {
            get { return m_SideHedgeRadioButton.Checked; }
        }
        public bool ExistingElementChecked
        {
            get { return m_ExistingElementCheckBox.Checked; }
        }
        public bool DeleteExistingChecked
        {
            get
            {
                // Delete counts only while the existing-element option is on, even if its own box
                // stayed checked while disabled.
                if (!m_ExistingElementCheckBox.Checked)
                    return false;

                return m_DeleteExistingCheckBox.Checked;
            }
        }
        public double StartingDistance
        {
            get
            {
                // Returns 0.0 unless line placement and existing element are both on; empty text
                // also gives 0.0, because dResult starts there.
                if (!m_HedgeRowRadioButton.Checked || !m_ExistingElementCheckBox.Checked)
                    return 0.0;
                
                double dResult = 0.0;
                if (m_StartingDistanceTextBox.Text != string.Empty)
                    RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text, m_Units, m_LengthUnitType, ref dResult);
                return dResult;
            }
        }
        public bool AlignTo
        {
            get { return m_AlignToCheckBox.Checked; }
        }
        public Autodesk.Revit.DB.Level Level
        {
            // Level is the GenLevel of the view cached by SaveSettings, so this and View reflect
            // the selection at the moment Insert succeeded.
            get { return m_CurView.GenLevel; }
        }
        public Autodesk.Revit.DB.View View
        {
            get { return m_CurView; }
        }
        public FamilySymbol Type
        {
            get { return m_CurType; }
        }
        public double RotationAngle
        {
            get
            {
                double dResult = 0.0;
                // Empty rotation text gives 0 radians; other text is converted on every read.
                if (m_RotationTextBox.Text != string.Empty)
                    dResult = RevitGeometry.eplGeoE_ConvertAngleToRadians(m_RotationTextBox.Text);
                return dResult;
            }
        }
        public double ComponentSpacing
        {
            get
            {
                double dResult = 0.0;
                // Parsed from the text box on each read in the document's length units; empty text
                // gives 0.0.
                if (m_PlantSpacingTextBox.Text != string.Empty)
                    RevitGeometry.Units_ConvertStringToDouble(m_PlantSpacingTextBox.Text, m_Units, m_LengthUnitType, ref dResult);
                return dResult;
            }
        }
        public double SetbackSpacing
        {
            get
            {
                double dResult = 0.0;
                // Parsed on each read like ComponentSpacing, even when the setback box is
                // disabled.
                if (m_SetbackTextBox.Text != string.Empty)
                    RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, m_LengthUnitType, ref dResult);
                return dResult;
            }
        }
        public bool SegmentChecked
        {
            get { return m_SegmentRadioButton.Checked; }
        }
        public bool ChainChecked
        {
            get { return m_ChainRadioButton.Checked; }
        }
        public PlacementType PlacementType
        {
            get
            {
                // Line placement maps to center, alternate or side according to the chosen option.
                // Otherwise triangular maps to GroveTrianglular and anything else to GroveSquare.
                if (m_HedgeRowRadioButton.Checked)
                    if (m_CenterHedgeRadioButton.Checked)
                        return PlacementType.HedgeRowCenter;
                    else  if (m_AlternateHedgeRadioButton.Checked)
                        return PlacementType.HedgeRowAlternate;
                    else
                        return PlacementType.HedgeRowSide;
                else if (m_TriangularRadioButton.Checked)
                    return PlacementType.GroveTrianglular;
                return PlacementType.GroveSquare;
            }
        }
        public TopographySurfaceContainer Surface
        {
            get
            {
                TopographySurfaceContainer tst = null;
                // Returns the container behind the selected list item, or null when nothing is
                // selected.
                ToposurfaceItem topoItem = m_SurfaceList.SelectedItem as ToposurfaceItem;
                if (null != topoItem)
                    tst = topoItem.Value;

                return tst;
            }
        }
        public bool PickToposurface
        {
            get { return m_ToposurfaceCheckBox.Checked; }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ComponentFamilyLabel = new System.Windows.Forms.Label();
            this.m_ComponentFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.m_LevelComboBox = new System.Windows.Forms.ComboBox();
            this.m_LevelLabel = new System.Windows.Forms.Label();
            this.m_HedgeRowRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ComponentNameLabel = new System.Windows.Forms.Label();
            this.m_ComponentNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_ComponentSpacingLabel = new System.Windows.Forms.Label();
            this.m_PlantSpacingTextBox = new System.Windows.Forms.TextBox();
            this.m_SetbackLabel = new System.Windows.Forms.Label();
            this.m_SetbackTextBox = new System.Windows.Forms.TextBox();
            this.m_GroveRadioButton = new System.Windows.Forms.RadioButton();
            this.m_HedgeRowPanel = new System.Windows.Forms.Panel();
            this.m_SideHedgeRadioButton = new System.Windows.Forms.RadioButton();
            this.m_AlternateHedgeRadioButton = new System.Windows.Forms.RadioButton();
            this.m_CenterHedgeRadioButton = new System.Windows.Forms.RadioButton();
            this.m_GrovePanel = new System.Windows.Forms.Panel();
            this.m_SquareRadioButton = new System.Windows.Forms.RadioButton();
            this.m_TriangularRadioButton = new System.Windows.Forms.RadioButton();
            this.m_RotationLabel = new System.Windows.Forms.Label();
            this.m_RotationTextBox = new System.Windows.Forms.TextBox();
            this.m_AlignToCheckBox = new System.Windows.Forms.CheckBox();
            this.m_LoadFamilyButton = new System.Windows.Forms.Button();
            this.m_ExistingElementCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MoveablePanel = new System.Windows.Forms.Panel();
            this.m_StartingDistanceLabel = new System.Windows.Forms.Label();
            this.m_StartingDistanceTextBox = new System.Windows.Forms.TextBox();
            this.m_DeleteExistingCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_InsertButton = new System.Windows.Forms.Button();
            this.m_ChainRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SegmentRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ToposurfacePickerPanel = new System.Windows.Forms.Panel();
            this.m_SurfaceList = new System.Windows.Forms.ComboBox();
            this.m_SelectedSurfaceLabel = new System.Windows.Forms.Label();
            this.m_ToposurfaceCheckBox = new System.Windows.Forms.CheckBox();
            this.m_SegmentChainPanel = new System.Windows.Forms.Panel();
            this.m_HedgeRowPanel.SuspendLayout();
            this.m_GrovePanel.SuspendLayout();
            this.m_MoveablePanel.SuspendLayout();
            this.m_ToposurfacePickerPanel.SuspendLayout();
            this.m_SegmentChainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_ComponentFamilyLabel
            // 
            this.m_ComponentFamilyLabel.AutoSize = true;
            this.m_ComponentFamilyLabel.Location = new System.Drawing.Point(12, 15);
            this.m_ComponentFamilyLabel.Name = "m_ComponentFamilyLabel";
            this.m_ComponentFamilyLabel.Size = new System.Drawing.Size(96, 13);
            this.m_ComponentFamilyLabel.TabIndex = 0;
            this.m_ComponentFamilyLabel.Text = "&Component Family:";
            // 
            // m_ComponentFamilyComboBox
            // 
            this.m_ComponentFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ComponentFamilyComboBox.FormattingEnabled = true;
            this.m_ComponentFamilyComboBox.Location = new System.Drawing.Point(130, 12);
            this.m_ComponentFamilyComboBox.Name = "m_ComponentFamilyComboBox";
            this.m_ComponentFamilyComboBox.Size = new System.Drawing.Size(215, 21);
            this.m_ComponentFamilyComboBox.TabIndex = 1;
            this.m_ComponentFamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComponentFamilyComboBoxSelectedIndexChanged);
            // 
            // m_LevelComboBox
            // 
            this.m_LevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_LevelComboBox.FormattingEnabled = true;
            this.m_LevelComboBox.Location = new System.Drawing.Point(130, 276);
            this.m_LevelComboBox.Name = "m_LevelComboBox";
            this.m_LevelComboBox.Size = new System.Drawing.Size(215, 21);
            this.m_LevelComboBox.TabIndex = 17;
            // 
            // m_LevelLabel
            // 
            this.m_LevelLabel.AutoSize = true;
            this.m_LevelLabel.Location = new System.Drawing.Point(12, 279);
            this.m_LevelLabel.Name = "m_LevelLabel";
            this.m_LevelLabel.Size = new System.Drawing.Size(36, 13);
            this.m_LevelLabel.TabIndex = 16;
            this.m_LevelLabel.Text = "&Level:";
            // 
            // m_HedgeRowRadioButton
            // 
            this.m_HedgeRowRadioButton.AutoSize = true;
            this.m_HedgeRowRadioButton.Location = new System.Drawing.Point(12, 97);
            this.m_HedgeRowRadioButton.Name = "m_HedgeRowRadioButton";
            this.m_HedgeRowRadioButton.Size = new System.Drawing.Size(82, 17);
            this.m_HedgeRowRadioButton.TabIndex = 7;
            this.m_HedgeRowRadioButton.TabStop = true;
            this.m_HedgeRowRadioButton.Text = "&Place Along";
            this.m_HedgeRowRadioButton.UseVisualStyleBackColor = true;
            this.m_HedgeRowRadioButton.CheckedChanged += new System.EventHandler(this.OnHedgeRowGroveOptionChecked);
            // 
            // m_ComponentNameLabel
            // 
            this.m_ComponentNameLabel.AutoSize = true;
            this.m_ComponentNameLabel.Location = new System.Drawing.Point(12, 43);
            this.m_ComponentNameLabel.Name = "m_ComponentNameLabel";
            this.m_ComponentNameLabel.Size = new System.Drawing.Size(95, 13);
            this.m_ComponentNameLabel.TabIndex = 3;
            this.m_ComponentNameLabel.Text = "C&omponent Name:";
            // 
            // m_ComponentNameComboBox
            // 
            this.m_ComponentNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ComponentNameComboBox.FormattingEnabled = true;
            this.m_ComponentNameComboBox.Location = new System.Drawing.Point(130, 39);
            this.m_ComponentNameComboBox.Name = "m_ComponentNameComboBox";
            this.m_ComponentNameComboBox.Size = new System.Drawing.Size(215, 21);
            this.m_ComponentNameComboBox.TabIndex = 4;
            this.m_ComponentNameComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComponentNameComboBoxSelectedIndexChanged);
            // 
            // m_ComponentSpacingLabel
            // 
            this.m_ComponentSpacingLabel.AutoSize = true;
            this.m_ComponentSpacingLabel.Location = new System.Drawing.Point(12, 69);
            this.m_ComponentSpacingLabel.Name = "m_ComponentSpacingLabel";
            this.m_ComponentSpacingLabel.Size = new System.Drawing.Size(106, 13);
            this.m_ComponentSpacingLabel.TabIndex = 5;
            this.m_ComponentSpacingLabel.Text = "Component &Spacing:";
            // 
            // m_PlantSpacingTextBox
            // 
            this.m_PlantSpacingTextBox.Location = new System.Drawing.Point(130, 66);
            this.m_PlantSpacingTextBox.Name = "m_PlantSpacingTextBox";
            this.m_PlantSpacingTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_PlantSpacingTextBox.TabIndex = 6;
            this.m_PlantSpacingTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPlantSpacingTextBoxKeyDown);
            this.m_PlantSpacingTextBox.Leave += new System.EventHandler(this.OnPlantSpacingTextBoxLeave);
            // 
            // m_SetbackLabel
            // 
            this.m_SetbackLabel.AutoSize = true;
            this.m_SetbackLabel.Location = new System.Drawing.Point(12, 253);
            this.m_SetbackLabel.Name = "m_SetbackLabel";
            this.m_SetbackLabel.Size = new System.Drawing.Size(50, 13);
            this.m_SetbackLabel.TabIndex = 14;
            this.m_SetbackLabel.Text = "Set&back:";
            // 
            // m_SetbackTextBox
            // 
            this.m_SetbackTextBox.Location = new System.Drawing.Point(130, 250);
            this.m_SetbackTextBox.Name = "m_SetbackTextBox";
            this.m_SetbackTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_SetbackTextBox.TabIndex = 15;
            this.m_SetbackTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSetbackTextBoxKeyDown);
            this.m_SetbackTextBox.Leave += new System.EventHandler(this.OnSetbackTextBoxLeave);
            // 
            // m_GroveRadioButton
            // 
            this.m_GroveRadioButton.AutoSize = true;
            this.m_GroveRadioButton.Location = new System.Drawing.Point(12, 171);
            this.m_GroveRadioButton.Name = "m_GroveRadioButton";
            this.m_GroveRadioButton.Size = new System.Drawing.Size(88, 17);
            this.m_GroveRadioButton.TabIndex = 10;
            this.m_GroveRadioButton.TabStop = true;
            this.m_GroveRadioButton.Text = "Place in &Area";
            this.m_GroveRadioButton.UseVisualStyleBackColor = true;
            this.m_GroveRadioButton.CheckedChanged += new System.EventHandler(this.OnHedgeRowGroveOptionChecked);
            // 
            // m_HedgeRowPanel
            // 
            this.m_HedgeRowPanel.Controls.Add(this.m_SideHedgeRadioButton);
            this.m_HedgeRowPanel.Controls.Add(this.m_AlternateHedgeRadioButton);
            this.m_HedgeRowPanel.Controls.Add(this.m_CenterHedgeRadioButton);
            this.m_HedgeRowPanel.Location = new System.Drawing.Point(29, 120);
            this.m_HedgeRowPanel.Name = "m_HedgeRowPanel";
            this.m_HedgeRowPanel.Size = new System.Drawing.Size(316, 24);
            this.m_HedgeRowPanel.TabIndex = 8;
            // 
            // m_SideHedgeRadioButton
            // 
            this.m_SideHedgeRadioButton.AutoSize = true;
            this.m_SideHedgeRadioButton.Location = new System.Drawing.Point(253, 4);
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
            this.m_AlternateHedgeRadioButton.Location = new System.Drawing.Point(119, 3);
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
            this.m_GrovePanel.Location = new System.Drawing.Point(29, 194);
            this.m_GrovePanel.Name = "m_GrovePanel";
            this.m_GrovePanel.Size = new System.Drawing.Size(316, 24);
            this.m_GrovePanel.TabIndex = 11;
            // 
            // m_SquareRadioButton
            // 
            this.m_SquareRadioButton.AutoSize = true;
            this.m_SquareRadioButton.Location = new System.Drawing.Point(119, 4);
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
            this.m_RotationLabel.Location = new System.Drawing.Point(31, 227);
            this.m_RotationLabel.Name = "m_RotationLabel";
            this.m_RotationLabel.Size = new System.Drawing.Size(50, 13);
            this.m_RotationLabel.TabIndex = 12;
            this.m_RotationLabel.Text = "R&otation:";
            // 
            // m_RotationTextBox
            // 
            this.m_RotationTextBox.Enabled = false;
            this.m_RotationTextBox.Location = new System.Drawing.Point(130, 224);
            this.m_RotationTextBox.Name = "m_RotationTextBox";
            this.m_RotationTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_RotationTextBox.TabIndex = 13;
            this.m_RotationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRotationTextBoxKeyDown);
            this.m_RotationTextBox.Leave += new System.EventHandler(this.OnRotationTextBoxLeave);
            // 
            // m_AlignToCheckBox
            // 
            this.m_AlignToCheckBox.AutoSize = true;
            this.m_AlignToCheckBox.Location = new System.Drawing.Point(32, 150);
            this.m_AlignToCheckBox.Name = "m_AlignToCheckBox";
            this.m_AlignToCheckBox.Size = new System.Drawing.Size(65, 17);
            this.m_AlignToCheckBox.TabIndex = 9;
            this.m_AlignToCheckBox.Text = "Ali&gn To";
            this.m_AlignToCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_LoadFamilyButton
            // 
            this.m_LoadFamilyButton.Location = new System.Drawing.Point(351, 13);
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
            this.m_ExistingElementCheckBox.Location = new System.Drawing.Point(12, 376);
            this.m_ExistingElementCheckBox.Name = "m_ExistingElementCheckBox";
            this.m_ExistingElementCheckBox.Size = new System.Drawing.Size(103, 17);
            this.m_ExistingElementCheckBox.TabIndex = 20;
            this.m_ExistingElementCheckBox.Text = "Existing Ele&ment";
            this.m_ExistingElementCheckBox.UseVisualStyleBackColor = true;
            this.m_ExistingElementCheckBox.CheckedChanged += new System.EventHandler(this.OnExistingElementCheckBoxChecked);
            // 
            // m_MoveablePanel
            // 
            this.m_MoveablePanel.Controls.Add(this.m_StartingDistanceLabel);
            this.m_MoveablePanel.Controls.Add(this.m_StartingDistanceTextBox);
            this.m_MoveablePanel.Controls.Add(this.m_DeleteExistingCheckBox);
            this.m_MoveablePanel.Controls.Add(this.m_CancelButton);
            this.m_MoveablePanel.Controls.Add(this.m_InsertButton);
            this.m_MoveablePanel.Location = new System.Drawing.Point(12, 399);
            this.m_MoveablePanel.Name = "m_MoveablePanel";
            this.m_MoveablePanel.Size = new System.Drawing.Size(363, 72);
            this.m_MoveablePanel.TabIndex = 21;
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
            this.m_StartingDistanceTextBox.Location = new System.Drawing.Point(118, 23);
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
            this.m_CancelButton.Location = new System.Drawing.Point(287, 49);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(76, 23);
            this.m_CancelButton.TabIndex = 4;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_InsertButton
            // 
            this.m_InsertButton.Location = new System.Drawing.Point(206, 49);
            this.m_InsertButton.Name = "m_InsertButton";
            this.m_InsertButton.Size = new System.Drawing.Size(75, 23);
            this.m_InsertButton.TabIndex = 3;
            this.m_InsertButton.Text = "&Insert";
            this.m_InsertButton.UseVisualStyleBackColor = true;
            this.m_InsertButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_ChainRadioButton
            // 
            this.m_ChainRadioButton.AutoSize = true;
            this.m_ChainRadioButton.Location = new System.Drawing.Point(118, 0);
            this.m_ChainRadioButton.Name = "m_ChainRadioButton";
            this.m_ChainRadioButton.Size = new System.Drawing.Size(52, 17);
            this.m_ChainRadioButton.TabIndex = 1;
            this.m_ChainRadioButton.Text = "&Chain";
            this.m_ChainRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SegmentRadioButton
            // 
            this.m_SegmentRadioButton.AutoSize = true;
            this.m_SegmentRadioButton.Checked = true;
            this.m_SegmentRadioButton.Location = new System.Drawing.Point(0, 0);
            this.m_SegmentRadioButton.Name = "m_SegmentRadioButton";
            this.m_SegmentRadioButton.Size = new System.Drawing.Size(67, 17);
            this.m_SegmentRadioButton.TabIndex = 0;
            this.m_SegmentRadioButton.TabStop = true;
            this.m_SegmentRadioButton.Text = "&Segment";
            this.m_SegmentRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_ToposurfacePickerPanel
            // 
            this.m_ToposurfacePickerPanel.Controls.Add(this.m_SurfaceList);
            this.m_ToposurfacePickerPanel.Controls.Add(this.m_SelectedSurfaceLabel);
            this.m_ToposurfacePickerPanel.Controls.Add(this.m_ToposurfaceCheckBox);
            this.m_ToposurfacePickerPanel.Location = new System.Drawing.Point(12, 303);
            this.m_ToposurfacePickerPanel.Name = "m_ToposurfacePickerPanel";
            this.m_ToposurfacePickerPanel.Size = new System.Drawing.Size(363, 44);
            this.m_ToposurfacePickerPanel.TabIndex = 18;
            // 
            // m_SurfaceList
            // 
            this.m_SurfaceList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_SurfaceList.Enabled = false;
            this.m_SurfaceList.FormattingEnabled = true;
            this.m_SurfaceList.Location = new System.Drawing.Point(118, 23);
            this.m_SurfaceList.Name = "m_SurfaceList";
            this.m_SurfaceList.Size = new System.Drawing.Size(215, 21);
            this.m_SurfaceList.TabIndex = 2;
            // 
            // m_SelectedSurfaceLabel
            // 
            this.m_SelectedSurfaceLabel.AutoSize = true;
            this.m_SelectedSurfaceLabel.Enabled = false;
            this.m_SelectedSurfaceLabel.Location = new System.Drawing.Point(0, 26);
            this.m_SelectedSurfaceLabel.Name = "m_SelectedSurfaceLabel";
            this.m_SelectedSurfaceLabel.Size = new System.Drawing.Size(44, 13);
            this.m_SelectedSurfaceLabel.TabIndex = 1;
            this.m_SelectedSurfaceLabel.Text = "Surface";
            // 
            // m_ToposurfaceCheckBox
            // 
            this.m_ToposurfaceCheckBox.AutoSize = true;
            this.m_ToposurfaceCheckBox.Location = new System.Drawing.Point(0, 0);
            this.m_ToposurfaceCheckBox.Name = "m_ToposurfaceCheckBox";
            this.m_ToposurfaceCheckBox.Size = new System.Drawing.Size(119, 17);
            this.m_ToposurfaceCheckBox.TabIndex = 0;
            this.m_ToposurfaceCheckBox.Text = "Toposurface Picker";
            this.m_ToposurfaceCheckBox.UseVisualStyleBackColor = true;
            this.m_ToposurfaceCheckBox.CheckStateChanged += new System.EventHandler(this.OnToposurfaceCheckBoxCheckedChanged);
            // 
            // m_SegmentChainPanel
            // 
            this.m_SegmentChainPanel.Controls.Add(this.m_SegmentRadioButton);
            this.m_SegmentChainPanel.Controls.Add(this.m_ChainRadioButton);
            this.m_SegmentChainPanel.Location = new System.Drawing.Point(12, 353);
            this.m_SegmentChainPanel.Name = "m_SegmentChainPanel";
            this.m_SegmentChainPanel.Size = new System.Drawing.Size(363, 17);
            this.m_SegmentChainPanel.TabIndex = 19;
            // 
            // LocateComponentsForm
            // 
            this.AcceptButton = this.m_InsertButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(387, 483);
            this.Controls.Add(this.m_SegmentChainPanel);
            this.Controls.Add(this.m_ToposurfacePickerPanel);
            this.Controls.Add(this.m_MoveablePanel);
            this.Controls.Add(this.m_ExistingElementCheckBox);
            this.Controls.Add(this.m_LoadFamilyButton);
            this.Controls.Add(this.m_AlignToCheckBox);
            this.Controls.Add(this.m_RotationLabel);
            this.Controls.Add(this.m_RotationTextBox);
            this.Controls.Add(this.m_GrovePanel);
            this.Controls.Add(this.m_HedgeRowPanel);
            this.Controls.Add(this.m_GroveRadioButton);
            this.Controls.Add(this.m_SetbackLabel);
            this.Controls.Add(this.m_SetbackTextBox);
            this.Controls.Add(this.m_ComponentSpacingLabel);
            this.Controls.Add(this.m_PlantSpacingTextBox);
            this.Controls.Add(this.m_ComponentNameComboBox);
            this.Controls.Add(this.m_ComponentNameLabel);
            this.Controls.Add(this.m_HedgeRowRadioButton);
            this.Controls.Add(this.m_LevelComboBox);
            this.Controls.Add(this.m_LevelLabel);
            this.Controls.Add(this.m_ComponentFamilyComboBox);
            this.Controls.Add(this.m_ComponentFamilyLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LocateComponentsForm";
            this.Text = "Locate Components";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLocateComponentsClosing);
            this.m_HedgeRowPanel.ResumeLayout(false);
            this.m_HedgeRowPanel.PerformLayout();
            this.m_GrovePanel.ResumeLayout(false);
            this.m_GrovePanel.PerformLayout();
            this.m_MoveablePanel.ResumeLayout(false);
            this.m_MoveablePanel.PerformLayout();
            this.m_ToposurfacePickerPanel.ResumeLayout(false);
            this.m_ToposurfacePickerPanel.PerformLayout();
            this.m_SegmentChainPanel.ResumeLayout(false);
            this.m_SegmentChainPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
