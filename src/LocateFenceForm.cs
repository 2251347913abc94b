/*
 * Collects fence placement options in a modal Windows Forms dialog built over a FenceCreation
 * buffer: fence family and type, a view whose level is reported, height, span, setback, segment or
 * chain mode, an optional toposurface, and existing-element options. The constructor caches the
 * document's length format options and units, then InitializeControls fills the lists from the
 * buffer and restores earlier values from the application settings store, some of them keyed by
 * the document's path. Each length box is parsed and redisplayed in document units when the user
 * leaves it or presses Enter. Insert runs ValidateFields and then SaveSettings, which writes the
 * values back and captures the chosen view and type; the dialog closes with OK only when both were
 * captured. The caller then reads the public properties, which parse the text boxes again on every
 * read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;

using View = Autodesk.Revit.DB.View;
using Panel = System.Windows.Forms.Panel;

namespace DraviLix
{
/// <summary>
/// Summary description for LocateFenceForm.
/// </summary>
public class LocateFenceForm : BaseDialog
{
   /// <summary>
   /// Passed to every string-to-length conversion, so typed text is read in the document's own unit
   /// settings.
   /// </summary>
   private Units m_Units;                                  // Units stored in drawing
   private const UnitType m_LengthUnitType = UnitType.UT_Length;
   private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
   private const UnitType m_AngularUnitType = UnitType.UT_Angle;
												  
   // Various member variables used to facilitate the conversion between metric and English unistypes
   FenceCreation       m_dataBuffer;  
   /// <summary>
   /// Set only by SaveSettings from the level combo's selection; it stays null until Insert has
   /// been pressed at least once.
   /// </summary>
   private View        m_CurView;
   /// <summary>
   /// Set only by SaveSettings from the fence name combo's selection; OnOKButtonClick will not
   /// close with OK while it is null.
   /// </summary>
   private FamilySymbol m_CurType;
   /// <summary>
   /// Length format options cached once in the constructor; their display units and accuracy drive
   /// every value shown in the length text boxes.
   /// </summary>
   private FormatOptions m_FormatOptions;
   private DisplayUnit m_DisplayUnitSystem;
   private UnitSymbolType   m_UnitSymbolType;
   private DecimalSymbol    m_DecimalSymbolType;

   /// <summary>
   /// Disposed together with the form in Dispose when it is non-null.
   /// </summary>
   private System.ComponentModel.IContainer components;
   private Label         m_FenceFamilyLabel;
   private ComboBox      m_FenceFamilyComboBox;
   private ComboBox      m_LevelComboBox;
   private Label         m_LevelLabel;
   private Label         m_FenceNameLabel;
   private ComboBox      m_FenceNameComboBox;
   private Label         m_SetbackLabel;
   private TextBox       m_SetbackTextBox;
   private Label         m_FenceHeightLabel;
   private TextBox       m_FenceHeightTextBox;
   private Label         m_FenceSpanLabel;
   private TextBox       m_FenceSpanTextBox;
   private Button        m_LoadFamilyButton;
   private CheckBox      m_ExistingElementCheckBox;
   private Panel         m_MoveablePanel;
   private CheckBox      m_DeleteExistingCheckBox;
   private Button        m_CancelButton;
   private Button        m_InsertButton;
   private RadioButton   m_ChainRadioButton;
   private RadioButton   m_SegmentRadioButton;
   private Label         m_StartingDistanceLabel;
   private TextBox       m_StartingDistanceTextBox;
   private Panel m_ToposurfacePane;
   private ComboBox m_SurfaceList;
   private Label m_SelectedSurfaceLabel;
   private CheckBox m_ToposurfaceCheckBox;

   //----------------------------------------------------------------------
   // Constructor
   //----------------------------------------------------------------------
   public LocateFenceForm(FenceCreation dataBuffer)
      {
      // Must run first, because the designer code creates the controls that the following lines
      // relabel and fill.
      InitializeComponent();

      // Localized resource strings replace the designer's default English captions, including
      // their access-key ampersands.
      this.Text = EPShared.LocalRM.GetString("LocateFenceDialog");
      m_FenceFamilyLabel.Text = EPShared.LocalRM.GetString("AMP_FenceFamilyDialog");
      m_FenceNameLabel.Text = EPShared.LocalRM.GetString("F_AMP_enceNameDialog");
      m_FenceHeightLabel.Text = EPShared.LocalRM.GetString("Fence_AMP_HeightDialog");
      m_FenceSpanLabel.Text = EPShared.LocalRM.GetString("FenceS_AMP_panDialog"); 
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

      EPToolTip.SetToolTip(m_LoadFamilyButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));

      // Starts unchecked with the surface list disabled; InitializeControls may re-check it from
      // settings, and the CheckStateChanged handler then enables the list again.
      m_ToposurfaceCheckBox.Checked = false;
      m_SurfaceList.Enabled = false;

      // Stored before the unit lookups below and before InitializeControls, since both read the
      // document and lists from this buffer.
      m_dataBuffer = dataBuffer;

      // Cache off the current format options and display unitsystem settings.
      m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions( UnitType.UT_Length );
      m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;

      m_Units = m_dataBuffer.Document.GetUnits();

      // This is a 2012 API change. Length unit type is distinct from other measurements.
      try
         {
         m_UnitSymbolType = m_FormatOptions.UnitSymbol;
         }
      catch (Autodesk.Revit.Exceptions.InvalidOperationException)
         {
         // If reading the unit symbol raises Revit's InvalidOperationException, the dialog falls
         // back to showing lengths with no unit symbol.
         m_UnitSymbolType = UnitSymbolType.UST_NONE;
         }

      m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;
      
      // Runs last, after the format options, units and symbol settings are cached, because it
      // formats saved values with them.
      InitializeControls();
      }

   //----------------------------------------------------------------------
   // Call once on creation to initialize the dialog.
   //----------------------------------------------------------------------
   private void InitializeControls()
      {
      // Scratch values reused for every settings read; a failed read leaves whatever the previous
      // read stored, so each read is followed by its own default or guarded assignment.
      int intDummy = 0;
      double dblDummy = 0;

      // Initialize display strings to empty.
      string stringDisplay = String.Empty;

      // Retrieve the dialog's position (will be overwritten if none is found in the settings file)
      GetDialogPosition();

      // Initial the edit box with values based on the application's current default unit settings.
      // Check registry for saved values.
      if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateFenceSetback", ref dblDummy))
         dblDummy = 0;
      // Saved lengths are stored as raw numbers and formatted here for display; with no saved
      // value the defaults are setback 0, height 4.0, span 6.0 and starting distance 0.
      RevitGeometry.Units_ConvertDoubleToString(dblDummy, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
      m_SetbackTextBox.Text = stringDisplay;

      if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateFenceHeight", ref dblDummy))
         dblDummy = 4.0;
      RevitGeometry.Units_ConvertDoubleToString(dblDummy, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
      m_FenceHeightTextBox.Text = stringDisplay;

      if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateFenceSpan", ref dblDummy))
         dblDummy = 6.0;
      RevitGeometry.Units_ConvertDoubleToString(dblDummy, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
      m_FenceSpanTextBox.Text = stringDisplay;
      
      // Existing Element
      m_ExistingElementCheckBox.Checked = false;
      // Integer flags are stored as 0 or 1; any non-zero value reads back as checked. Checking
      // this box fires OnExistingElementCheckBoxChecked, which enables the dependent controls.
      if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFenceExistingElement", ref intDummy))
         m_ExistingElementCheckBox.Checked = Convert.ToBoolean(intDummy);

      // Delete existing check box
      m_DeleteExistingCheckBox.Checked = false;
      if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFenceDeleteExisting", ref intDummy))
         m_DeleteExistingCheckBox.Checked = Convert.ToBoolean(intDummy);

      // Pick toposurface check box
      m_ToposurfaceCheckBox.Checked = false;
      // Restored before the surface list is filled; if the document has no surfaces, the else
      // branch further down clears and disables it again, so that branch wins.
      if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFencePickToposurface", ref intDummy))
         m_ToposurfaceCheckBox.Checked = Convert.ToBoolean(intDummy);

      // Distance from the end of the drawn fence that the "existing element" fencing
      // should extend.
      if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateFenceStartingDistance", ref dblDummy))
         dblDummy = 0.0;
      RevitGeometry.Units_ConvertDoubleToString(dblDummy, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
      m_StartingDistanceTextBox.Text = stringDisplay;

      // Initialize the component family listbox with the previous listing.
      m_FenceFamilyComboBox.DataSource = m_dataBuffer.FamilyList;
      // DisplayMember names the FamilyContainer property that holds the family name.
      m_FenceFamilyComboBox.DisplayMember = "FamilyName";
      //
      // Retrieve the previous name and select that entry.
      //
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateFenceFamilyName", ref stringDisplay))
         {
         // The family and name combos compare case-insensitively and take the first match; with no
         // match, the selection made by data binding is kept.
         FamilyContainer family = null;
         for (int i=0; i<m_FenceFamilyComboBox.Items.Count; i++)
            {
            family = m_FenceFamilyComboBox.Items[i] as FamilyContainer;
            if (family is FamilyContainer && String.Compare(family.FamilyName, stringDisplay, true) == 0) 
               {
               m_FenceFamilyComboBox.SelectedIndex = i;
               break;
               }
            }
         }
      // The name combo only has items after the family selection handler has bound a family's
      // symbol list, so this lookup searches the symbols of the family selected just above.
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateFencePlantName", ref stringDisplay))
         {
         FamilySymbol element = null;
         for (int i=0; i<m_FenceNameComboBox.Items.Count; i++)
            {
            element = m_FenceNameComboBox.Items[i] as FamilySymbol;
            if (element is FamilySymbol && String.Compare(element.Name, stringDisplay, true) == 0) 
               {
               m_FenceNameComboBox.SelectedIndex = i;
               break;
               }
            }
         }

      // The level combo is bound to the buffer's views; the saved entry is matched against each
      // view's Name.
      m_LevelComboBox.DataSource = m_dataBuffer.Views;
      m_LevelComboBox.DisplayMember = "ViewName";
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateFenceViewName", ref stringDisplay))
         {
         View view = null;
         for (int i=0; i<m_LevelComboBox.Items.Count; i++)
            {
            view = m_LevelComboBox.Items[i] as View;
            if (view is View && String.Compare(view.Name, stringDisplay, true) == 0) 
               {
               m_LevelComboBox.SelectedIndex = i;
               break;
               }
            }
         }

      // Populate the list control with the toposurfaces contained in the dataBuffer
      Parameter param = null;
      string paramName = string.Empty;

      // Surfaces are listed under their TOPSURFACE_MODEL parameter text; unnamed ones get a
      // localized placeholder with a running counter, so the first two unnamed surfaces get the
      // numbers 1 and 2.
      if (m_dataBuffer.SurfaceList.Count > 0)
         {
         int i = 1;
         foreach (TopographySurfaceContainer surface in m_dataBuffer.SurfaceList)
            {
            param = surface.TopographySurface.get_Parameter(BuiltInParameter.TOPSURFACE_MODEL);
            if (param != null)
               paramName = param.AsString();

            if ((paramName == null) || (paramName == string.Empty))
               {
               paramName = "<" + EPShared.LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(i) + ">";
               i++;
               }

            m_SurfaceList.Items.Add(new ToposurfaceItem(paramName, surface));
            }
         }
      else
         {
         // With no surfaces, the toposurface option is forced off and locked so the caller cannot
         // get a picked-surface request with nothing to pick.
         m_ToposurfaceCheckBox.Checked = false;
         m_ToposurfaceCheckBox.Enabled = false;
         m_SurfaceList.Enabled = false;
         }

      // Retrieve the previously selected value
      param = null;
      paramName = string.Empty;

      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateFenceSurfaceName", ref stringDisplay))
         {
         ToposurfaceItem surfaceItem = null;
         for (int i = 0; i < m_SurfaceList.Items.Count; i++)
            {
            surfaceItem = m_SurfaceList.Items[i] as ToposurfaceItem;
            if (surfaceItem is ToposurfaceItem && String.Compare(surfaceItem.Name, stringDisplay, true) == 0)
               {
               m_SurfaceList.SelectedIndex = i;
               break;
               }
            }
         }
      // With surfaces present but no saved match, the first surface is preselected so Surface
      // returns a value whenever the list has items.
      if ((m_SurfaceList.Items.Count > 0) && (m_SurfaceList.SelectedIndex == -1))
         m_SurfaceList.SelectedIndex = 0;

      // Segment chain option
      m_SegmentRadioButton.Checked = true;
      // A stored 0 selects Segment and any other value selects Chain; Segment stays selected when
      // no setting exists.
      if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateFenceSegmentChainOption", ref intDummy))
      {
         if (intDummy == 0)
            m_SegmentRadioButton.Checked = true;
         else
            m_ChainRadioButton.Checked = true;
      }
   }

   //----------------------------------------------------------
   //----------------------------------------------------------
   private void SaveSettings()
      {
      // Writes the dialog state back to the settings store and captures m_CurView and m_CurType.
      // Missing view or type shows an error and returns before anything is saved. Each length is
      // saved only when its text converts; the document-scoped keys also include the document
      // path.
      double lengthConvert = 0;

      // Check that a view has been selected.
      m_CurView = m_LevelComboBox.SelectedItem as View;
      if (m_CurView == null )
         {
         RevitMessageBox.Show(
         EPShared.LocalRM.GetString("IncorrectLevelMessage"),
         EPShared.LocalRM.GetString("Error"),
            MessageBoxIcon.Error);
         return;
         }

      // The fence name combo is bound to FamilySymbol objects, so a null here means no type is
      // selected or the list is empty.
      m_CurType = m_FenceNameComboBox.SelectedItem as FamilySymbol;

      if (m_CurType == null)
         {
         RevitMessageBox.Show(
            EPShared.LocalRM.GetString("IncorrectFamilySymbolMessage"),
            EPShared.LocalRM.GetString("Error"),
            MessageBoxIcon.Error);
         return;
         }

      // Store the setback text box. It's okay if it is empty
      if (RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref lengthConvert, false))
         ApplicationUtility.Settings.eplSetE_SetSetting("LocateFenceSetback", lengthConvert);

      if (RevitGeometry.Units_ConvertStringToDouble(m_FenceHeightTextBox.Text, m_Units, UnitType.UT_Length, ref lengthConvert, false))
         ApplicationUtility.Settings.eplSetE_SetSetting("LocateFenceHeight", lengthConvert);

      if (RevitGeometry.Units_ConvertStringToDouble(m_FenceSpanTextBox.Text, m_Units, UnitType.UT_Length, ref lengthConvert, false))
         ApplicationUtility.Settings.eplSetE_SetSetting("LocateFenceSpan", lengthConvert);
      // Booleans are stored as 1 or 0 for InitializeControls to read back with Convert.ToBoolean.
      ApplicationUtility.Settings.eplSetE_SetSetting("LocateFenceExistingElement", Convert.ToInt32( m_ExistingElementCheckBox.Checked ));
      ApplicationUtility.Settings.eplSetE_SetSetting("LocateFenceDeleteExisting", Convert.ToInt32( m_DeleteExistingCheckBox.Checked ));
      ApplicationUtility.Settings.eplSetE_SetSetting("LocateFencePickToposurface", Convert.ToInt32(m_ToposurfaceCheckBox.Checked));
      if (RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref lengthConvert, false))
         ApplicationUtility.Settings.eplSetE_SetSetting("LocateFenceStartingDistance", lengthConvert);
      // The family name is saved only when a family is selected; the type name is always saved,
      // because m_CurType was checked above.
      FamilyContainer family = m_FenceFamilyComboBox.SelectedItem as FamilyContainer;
      if (family is FamilyContainer)
         ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateFenceFamilyName", family.FamilyName);
      ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateFencePlantName", m_CurType.Name);
      // Convert.ToString stores the selected item's string form, and an empty string when nothing
      // is selected.
      ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateFenceViewName", Convert.ToString(m_LevelComboBox.SelectedItem));
      ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateFenceSurfaceName", Convert.ToString(m_SurfaceList.SelectedItem));

      int intDummy = 0;
      // Stored as 0 for Segment and 1 for Chain, matching the read in InitializeControls.
      if (m_SegmentRadioButton.Checked)
         intDummy = 0;
      else
         intDummy = 1;
      ApplicationUtility.Settings.eplSetE_SetSetting("LocateFenceSegmentChainOption", intDummy);
      }

   //----------------------------------------------------------------------
   // Insert button click event handler
   //----------------------------------------------------------------------
   private void OnOKButtonClick(object sender, System.EventArgs e)
      {
      // make sure we got appropriate stuff from the user
      if (ValidateFields())
         {
         // Settings are saved even when the dialog then stays open; a null view or type after
         // SaveSettings means it already showed an error, so the user can correct the choice.
         SaveSettings();
         if (m_CurView == null || m_CurType == null)
            return;
         DialogResult = DialogResult.OK;
         Close();
         }
      }

   //----------------------------------------------------------------------
   // Return wheter the dialog is able to proceed
   //----------------------------------------------------------------------
   private bool ValidateFields()
      {
      // Checks setback, height and span in that order and stops at the first failure, showing a
      // message and focusing the box. Setback may be zero but not negative; height and span must
      // be greater than zero, so a height of 0 converts but is still rejected. Starting distance
      // is not checked.
      double lengthConvert = 0;

      // Validate Setback
      if (!RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref lengthConvert))
         {
         RevitMessageBox.Show(
            EPShared.LocalRM.GetString("NoSetbackMessage"),
            EPShared.LocalRM.GetString("Error"),
            MessageBoxIcon.Error);
         m_SetbackTextBox.Focus();
         return false;
         }
      if (lengthConvert < 0)
         {  
         RevitMessageBox.Show(
         EPShared.LocalRM.GetString("InvalidSetbackMessage"),
         EPShared.LocalRM.GetString("Error"),
         MessageBoxIcon.Error);
         m_SetbackTextBox.Focus();
         return false;
         }

      // Validate Fence height
      if (!RevitGeometry.Units_ConvertStringToDouble(m_FenceHeightTextBox.Text, m_Units, UnitType.UT_Length, ref lengthConvert))
         {
         RevitMessageBox.Show(
            EPShared.LocalRM.GetString("NoFenceHeightMessage"),
            EPShared.LocalRM.GetString("Error"),
            MessageBoxIcon.Error);
         m_FenceHeightTextBox.Focus();
         return false;
         }
      
      if (lengthConvert <= 0)
         {  
         RevitMessageBox.Show(
            EPShared.LocalRM.GetString("InvalidFenceHeightMessage"),
            EPShared.LocalRM.GetString("Error"),
            MessageBoxIcon.Error);
         m_FenceHeightTextBox.Focus();
         return false;
         }

      // Validate Fence span
      if (!RevitGeometry.Units_ConvertStringToDouble(m_FenceSpanTextBox.Text, m_Units, UnitType.UT_Length, ref lengthConvert))
         {
         RevitMessageBox.Show(
            EPShared.LocalRM.GetString("NoFenceSpanMessage"),
            EPShared.LocalRM.GetString("Error"),
            MessageBoxIcon.Error);
         m_FenceSpanTextBox.Focus();
         return false;
         }
      if (lengthConvert <= 0)
         {
         RevitMessageBox.Show(
            EPShared.LocalRM.GetString("InvalidSpenceSpanMessage"),
            EPShared.LocalRM.GetString("Error"),
            MessageBoxIcon.Error);
         m_FenceSpanTextBox.Focus();
         return false;
         }

      return true;
      }

   //----------------------------------------------------------------------
   // Cancel button click event handler
   //----------------------------------------------------------------------
   private void OnCancelButtonClick(object sender, System.EventArgs e)
      {
      // Closes without saving settings; the caller sees DialogResult.Cancel.
      DialogResult = DialogResult.Cancel;
      Close();
      }

   /// <summary>
   /// Converts the setback text and writes it back in document format, so the displayed precision
   /// and symbol follow the document's settings. If conversion fails, the text is left as typed and
   /// focus returns to the box.
   /// </summary>
   private void FormatSetbackValue()
      {
      string stringDisplay = string.Empty;
      double val = 0.0;

      // Reformat the text box to the correct value
      if (RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref val))
         {
         RevitGeometry.Units_ConvertDoubleToString(val, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
         m_SetbackTextBox.Text = stringDisplay  ;
         }
      else
         m_SetbackTextBox.Focus();
      return;
      }

   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnSetbackTextBoxLeave(object sender, System.EventArgs e)
      {
      FormatSetbackValue();
      }

   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnSetbackTextBoxKeyDown(object sender, KeyEventArgs e)
      {
      // KeyCode matches Enter whatever modifier keys are held, and the key is marked handled
      // before the value is reformatted.
      if (e.KeyCode == Keys.Return)
         {
         e.Handled = true;
         FormatSetbackValue();
         }
      }

   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnComponentNameComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
      {
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnComponentFamilyComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
      {
      // Rebinds the fence name combo to the selected family's types, so the type choice always
      // belongs to the chosen family; with no selection, the previous binding stays.
      FamilyContainer family = m_FenceFamilyComboBox.SelectedItem as FamilyContainer;
      if (family != null)
         {
         m_FenceNameComboBox.DataSource = family.FamilySymbolList;
         m_FenceNameComboBox.DisplayMember = "Name";
         }
      }

   /// <summary>
   /// Same parse-then-redisplay step as FormatSetbackValue, applied to the span box.
   /// </summary>
   private void FormatFenceSpanValue()
      {
      string stringDisplay = string.Empty;
      double val = 0.0;

      // Reformat the text box to the correct value
      if (RevitGeometry.Units_ConvertStringToDouble(m_FenceSpanTextBox.Text, m_Units, UnitType.UT_Length, ref val))
         {
         RevitGeometry.Units_ConvertDoubleToString(val, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
         m_FenceSpanTextBox.Text = stringDisplay;
         }
      else
         m_FenceSpanTextBox.Focus();
      return;
      }

   /// <summary>
   /// Same parse-then-redisplay step as FormatSetbackValue, applied to the height box.
   /// </summary>
   private void FormatFenceHeightValue()
      {
      string stringDisplay = string.Empty;
      double val = 0.0;

      // Reformat the text box to the correct value
      if (RevitGeometry.Units_ConvertStringToDouble(m_FenceHeightTextBox.Text, m_Units, UnitType.UT_Length, ref val))
         {
         RevitGeometry.Units_ConvertDoubleToString(val, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
         m_FenceHeightTextBox.Text = stringDisplay;
         }
      else
         m_FenceHeightTextBox.Focus();
      return;
      }

   private void OnFenceHeightKeyDown(object sender, KeyEventArgs e)
      {
      // KeyData must equal Return exactly, so Enter with a modifier held does not reformat; unlike
      // the setback box, the key is not marked handled.
      if (e.KeyData == Keys.Return)          // Enter pressed, re-format value
         FormatFenceHeightValue();
      }

   private void OnFenceSpanTextBoxKeyDown(object sender, KeyEventArgs e)
      {
      if (e.KeyData == Keys.Return)          // Enter pressed, re-format value
         FormatFenceSpanValue();
      }

   private void OnFenceHeightTextBoxLeave(object sender, System.EventArgs e)
      {
      FormatFenceHeightValue();
      }

   private void OnFenceSpanTextBoxLeave(object sender, System.EventArgs e)
      {
      FormatFenceSpanValue();
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnLocateFenceFormClosing(object sender, FormClosingEventArgs e)
      {
      // Stores the dialog position on every close path, including cancel, and pairs with the
      // GetDialogPosition call in InitializeControls.
      SetDialogPosition();
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnLoadFamilyButtonClick(object sender, System.EventArgs e)
      {
      // The family count taken before any load is compared afterwards to tell whether the loaded
      // family joined the fence list.
      int familyCount = m_FenceFamilyComboBox.Items.Count;
      
      // If a fence family is loaded while this form is already up, then it
      // will have to be inserted into the list of loaded family container
      // objects. The form is already initialized with an initial list from the database.
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
         {
         string strPath = string.Empty;
         FamilyContainer family = null;
         Family typeOut = null;

         // Get datadir
         openFileDialog.Title = EPShared.LocalRM.GetString("PleaseSelectFenceFamilyFileMessage");
         openFileDialog.RestoreDirectory = true;
         openFileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

         // The library path becomes the starting folder only when GetLibraryPath returns 0.
         if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref strPath) == 0)
            openFileDialog.InitialDirectory = strPath;

         // Loop to load a fence family
         bool familyLoaded = false;
         // Starts as OK so the loop runs at least once; the loop ends on Cancel or on the break
         // after a successful load.
         DialogResult result = DialogResult.OK;

         // Loop until we load something of the right family category.
         // The filter on the OpenFileDialog should restrict to family files.
         while (result != DialogResult.Cancel)
         {
            result = openFileDialog.ShowDialog();
            if (result != DialogResult.Cancel)
            {
               try
               {
                  // Each load attempt runs in its own named transaction that includes the file
                  // name, so a successful load can be undone on its own.
                  m_dataBuffer.TransactionContainer.Start(EPShared.LocalRM.GetString("LoadFenceFamilyTransaction") + openFileDialog.SafeFileName); // Want to Undo this load

                  // The container is passed by reference and written back afterwards, so the
                  // buffer keeps whatever container LoadFamily leaves behind.
                  TransactionContainer tc = m_dataBuffer.TransactionContainer;
                  familyLoaded = RevitUtility.LoadFamily(m_dataBuffer.Document, openFileDialog.FileName, out typeOut, true, ref tc);
                  m_dataBuffer.TransactionContainer = tc;

                  m_dataBuffer.TransactionContainer.Commit();

                  // We successfully loaded a family.
                  break;
               }
               catch (System.Runtime.InteropServices.SEHException)
               {
                  // A failed load rolls back its transaction and shows an error, then the loop
                  // reopens the file picker. The numeric ID is formatted with "000", so 7 would
                  // show as 007.
                  m_dataBuffer.TransactionContainer.Rollback();
                  familyLoaded = false;

                  RevitMessageBox.Show(
                     EPShared.LocalRM.GetString("FenceFamilyCantBeLoadedMessage") + ((int)IxnelixID.Fence).ToString("000") + EPShared.LocalRM.GetString("TypeParameterFamilyFileMessage"),
                     EPShared.LocalRM.GetString("Error"),
                     MessageBoxIcon.Error);
               }
            }
         }

         // The no-fence-loaded warning appears only if the list was empty before; with families
         // already listed, cancelling returns quietly.
         if (!familyLoaded)
         {
            if (familyCount == 0)
               RevitMessageBox.Show(
                  EPShared.LocalRM.GetString("FenceFamilyNotLoadedWithIDMessage") + ((int)IxnelixID.Fence).ToString("000") + EPShared.LocalRM.GetString("TypeParameterFamilyNotLoadedMessage"),
                  EPShared.LocalRM.GetString("Warning"),
                  MessageBoxIcon.Exclamation);
            return;
         }

         // Repopulate the item arrays with refreshed data.
         m_dataBuffer.PopulateFamilyAndSymbolLists();
         // After the buffer rebuilds its lists, the combo is rebound so it shows the refreshed
         // family list.
         m_FenceFamilyComboBox.DataSource = m_dataBuffer.FamilyList;
         m_FenceFamilyComboBox.DisplayMember = "FamilyName";

         // The newly loaded family is selected by case-insensitive name match, which also rebinds
         // the fence name combo through its selection handler.
         if (typeOut != null)
         {
            for (int i = 0; i < m_FenceFamilyComboBox.Items.Count; i++)
            {
               family = m_FenceFamilyComboBox.Items[i] as FamilyContainer;
               if (family is FamilyContainer && String.Compare(family.FamilyName, typeOut.Name, true) == 0)
               {
                  m_FenceFamilyComboBox.SelectedIndex = i;
                  break;
               }
            }
         }
         // An unchanged count means the loaded family did not appear among the listed families, so
         // a warning is shown instead.
         if (m_FenceFamilyComboBox.Items.Count == familyCount)
            RevitMessageBox.Show(
               EPShared.LocalRM.GetString("FamilyNotFenceMessage") + ((int)IxnelixID.Fence).ToString("000") + EPShared.LocalRM.GetString("TypeParameterFamilyMessage"),
               EPShared.LocalRM.GetString("Warning"),
               MessageBoxIcon.Exclamation);
         }
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnExistingElementCheckBoxChecked(object sender, System.EventArgs e)
      {
      // Delete-existing and starting distance only apply when the existing-element option is on,
      // so their enabled state follows that box.
      m_DeleteExistingCheckBox.Enabled = m_ExistingElementCheckBox.Checked;
      m_StartingDistanceLabel.Enabled = m_ExistingElementCheckBox.Checked;
      m_StartingDistanceTextBox.Enabled = m_ExistingElementCheckBox.Checked;
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnStartingDistanceTextBoxKeyDown(object sender, KeyEventArgs e)
      {
      if (e.KeyData == Keys.Return)          // Enter pressed, re-format value
         FormatStartingDistanceValue();
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnStartingDistanceTextBoxLeave(object sender, System.EventArgs e)
      {
      FormatStartingDistanceValue();
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void FormatStartingDistanceValue()
      {
      string stringDisplay = string.Empty;
      double val = 0.0;

      // Reformat the text box to the correct value
      if (RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref val))
         {
         RevitGeometry.Units_ConvertDoubleToString(val, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringDisplay, true);
         m_StartingDistanceTextBox.Text = stringDisplay;
         }
      else
         m_StartingDistanceTextBox.Focus();
      return;
      }
   //----------------------------------------------------------------------
   //----------------------------------------------------------------------
   private void OnToposurfaceCheckBoxCheckedChanged(object sender, System.EventArgs e)
      {
      // The surface list and its label are usable only while the toposurface box is checked.
      m_SurfaceList.Enabled = m_ToposurfaceCheckBox.Checked;
      m_SelectedSurfaceLabel.Enabled = m_ToposurfaceCheckBox.Checked;
      }

   //----------------------------------------------------------------------
   // Public properties that other methods in the command and Sitework.cs can use.
   //----------------------------------------------------------------------
   public bool ExistingElementChecked
      {
      get 
         {
         // Reads the checkbox live, so it reflects the state when the dialog closed, not the saved
         // setting.
         return m_ExistingElementCheckBox.Checked;
         }
      }
   public bool DeleteExistingChecked
      {
      get 
         {
         // Reports false whenever the existing-element box is off, even if the delete box stayed
         // checked.
         if (m_ExistingElementCheckBox.Checked == false)
            return false;
         return m_DeleteExistingCheckBox.Checked;
         }
      }
   public double StartingDistance
      {
      get 
         {
         double dReturn = 0.0;
         // Returns 0 when the existing-element option is off, regardless of the text.
         if (m_ExistingElementCheckBox.Checked == false)
            return dReturn;
         // Empty text yields 0; otherwise the conversion's boolean result is ignored and whatever
         // it leaves in dReturn is returned.
         if (m_StartingDistanceTextBox.Text != string.Empty)
            RevitGeometry.Units_ConvertStringToDouble(m_StartingDistanceTextBox.Text, m_Units, UnitType.UT_Length, ref dReturn);
         return dReturn;
         }
      }

   public Level Level
      {
      get 
         {
         // m_CurView is set only by SaveSettings, so this must be read after Insert; before that
         // it is null and this line throws.
         return m_CurView.GenLevel;     // Not sure why we emit the 'Level' so we'll send back a GenLevel...
         }
      }

   public View View
      {
      get 
         {
         // Null until SaveSettings has run; after an OK result it holds the view chosen in the
         // level combo.
         return m_CurView;     
         }
      }

   public FamilySymbol Type
      {
      get 
         {
         // Null until SaveSettings has run; after an OK result it holds the chosen fence type.
         return m_CurType;     
         }
      }

   public TopographySurfaceContainer Surface
      {
         get
         {
            TopographySurfaceContainer surface = null;

            // Returns the surface of the selected list entry, or null when the list is empty or
            // nothing is selected; it does not check PickToposurface.
            ToposurfaceItem surfaceItem = m_SurfaceList.SelectedItem as ToposurfaceItem;

            if (surfaceItem != null)
               surface = surfaceItem.Value;

            return surface;
         }
      }

   public double SetbackSpacing 
      {
      get 
         {
         double dReturn = 0.0;
         // Parses the text again on each read in document units; empty text gives 0. After a
         // successful Insert, ValidateFields has already accepted this value as zero or more.
         if (m_SetbackTextBox.Text != string.Empty)
            RevitGeometry.Units_ConvertStringToDouble(m_SetbackTextBox.Text, m_Units, UnitType.UT_Length, ref dReturn);
         return dReturn;
         }
      }

   public double FenceSpan
      {
      get 
         {
         double dReturn = 0.0;
         // Empty text gives 0; after a successful Insert the span was already checked to be
         // greater than zero.
         if (m_FenceSpanTextBox.Text != string.Empty)
            RevitGeometry.Units_ConvertStringToDouble(m_FenceSpanTextBox.Text, m_Units, UnitType.UT_Length, ref dReturn);
         return dReturn;
         }
      }

   public double FenceHeight
      {
      get 
         {
         double dReturn = 0.0;
         // Empty text gives 0; after a successful Insert the height was already checked to be
         // greater than zero.
         if (m_FenceHeightTextBox.Text != string.Empty)
            RevitGeometry.Units_ConvertStringToDouble(m_FenceHeightTextBox.Text, m_Units, UnitType.UT_Length, ref dReturn);
         return dReturn;
         }
      }

   public bool SegmentChecked
      {
      get 
         {
         // Segment and Chain are radio buttons in the same container, so at most one of
         // SegmentChecked and ChainChecked is true.
         return m_SegmentRadioButton.Checked;     
         }
      }

   public bool ChainChecked
      {
      get 
         {
         return m_ChainRadioButton.Checked;     
         }
      }

   public bool PickToposurface
      {
      get
         {
         // Reads the checkbox directly; it is disabled and false when the document has no
         // surfaces.
         return m_ToposurfaceCheckBox.Checked;
         }
      }

   #region Windows Form Designer generated code
   /// <summary>
   /// Clean up any resources being used.
   /// </summary>
   protected override void Dispose( bool disposing )
   {
      // Only managed disposal releases the component container; the base class then disposes the
      // controls.
      if( disposing )
      {
         if (components != null) 
         {
            components.Dispose();
         }
      }
      base.Dispose( disposing );
   }

   /// <summary>
   /// Required method for Designer support - do not modify
   /// the contents of this method with the code editor.
   /// </summary>
   private void InitializeComponent()
   {
      this.m_FenceFamilyLabel = new System.Windows.Forms.Label();
      this.m_FenceFamilyComboBox = new System.Windows.Forms.ComboBox();
      this.m_LevelComboBox = new System.Windows.Forms.ComboBox();
      this.m_LevelLabel = new System.Windows.Forms.Label();
      this.m_FenceNameLabel = new System.Windows.Forms.Label();
      this.m_FenceNameComboBox = new System.Windows.Forms.ComboBox();
      this.m_SetbackLabel = new System.Windows.Forms.Label();
      this.m_SetbackTextBox = new System.Windows.Forms.TextBox();
      this.m_FenceHeightLabel = new System.Windows.Forms.Label();
      this.m_FenceHeightTextBox = new System.Windows.Forms.TextBox();
      this.m_FenceSpanLabel = new System.Windows.Forms.Label();
      this.m_FenceSpanTextBox = new System.Windows.Forms.TextBox();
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
      this.m_ToposurfacePane = new System.Windows.Forms.Panel();
      this.m_SurfaceList = new System.Windows.Forms.ComboBox();
      this.m_SelectedSurfaceLabel = new System.Windows.Forms.Label();
      this.m_ToposurfaceCheckBox = new System.Windows.Forms.CheckBox();
      this.m_MoveablePanel.SuspendLayout();
      this.m_ToposurfacePane.SuspendLayout();
      this.SuspendLayout();
      // 
      // m_FenceFamilyLabel
      // 
      this.m_FenceFamilyLabel.AutoSize = true;
      this.m_FenceFamilyLabel.Location = new System.Drawing.Point(9, 15);
      this.m_FenceFamilyLabel.Name = "m_FenceFamilyLabel";
      this.m_FenceFamilyLabel.Size = new System.Drawing.Size(72, 13);
      this.m_FenceFamilyLabel.TabIndex = 0;
      this.m_FenceFamilyLabel.Text = "&Fence Family:";
      // 
      // m_FenceFamilyComboBox
      // 
      this.m_FenceFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_FenceFamilyComboBox.FormattingEnabled = true;
      this.m_FenceFamilyComboBox.Location = new System.Drawing.Point(130, 12);
      this.m_FenceFamilyComboBox.Name = "m_FenceFamilyComboBox";
      this.m_FenceFamilyComboBox.Size = new System.Drawing.Size(215, 21);
      this.m_FenceFamilyComboBox.TabIndex = 1;
      this.m_FenceFamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComponentFamilyComboBoxSelectedIndexChanged);
      // 
      // m_LevelComboBox
      // 
      this.m_LevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_LevelComboBox.FormattingEnabled = true;
      this.m_LevelComboBox.Location = new System.Drawing.Point(130, 144);
      this.m_LevelComboBox.Name = "m_LevelComboBox";
      this.m_LevelComboBox.Size = new System.Drawing.Size(215, 21);
      this.m_LevelComboBox.TabIndex = 12;
      // 
      // m_LevelLabel
      // 
      this.m_LevelLabel.AutoSize = true;
      this.m_LevelLabel.Location = new System.Drawing.Point(9, 147);
      this.m_LevelLabel.Name = "m_LevelLabel";
      this.m_LevelLabel.Size = new System.Drawing.Size(36, 13);
      this.m_LevelLabel.TabIndex = 11;
      this.m_LevelLabel.Text = "&Level:";
      // 
      // m_FenceNameLabel
      // 
      this.m_FenceNameLabel.AutoSize = true;
      this.m_FenceNameLabel.Location = new System.Drawing.Point(9, 42);
      this.m_FenceNameLabel.Name = "m_FenceNameLabel";
      this.m_FenceNameLabel.Size = new System.Drawing.Size(68, 13);
      this.m_FenceNameLabel.TabIndex = 3;
      this.m_FenceNameLabel.Text = "F&ence Name";
      // 
      // m_FenceNameComboBox
      // 
      this.m_FenceNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_FenceNameComboBox.FormattingEnabled = true;
      this.m_FenceNameComboBox.Location = new System.Drawing.Point(130, 39);
      this.m_FenceNameComboBox.Name = "m_FenceNameComboBox";
      this.m_FenceNameComboBox.Size = new System.Drawing.Size(215, 21);
      this.m_FenceNameComboBox.TabIndex = 4;
      this.m_FenceNameComboBox.SelectedIndexChanged += new System.EventHandler(this.OnComponentNameComboBoxSelectedIndexChanged);
      // 
      // m_SetbackLabel
      // 
      this.m_SetbackLabel.AutoSize = true;
      this.m_SetbackLabel.Location = new System.Drawing.Point(9, 121);
      this.m_SetbackLabel.Name = "m_SetbackLabel";
      this.m_SetbackLabel.Size = new System.Drawing.Size(50, 13);
      this.m_SetbackLabel.TabIndex = 9;
      this.m_SetbackLabel.Text = "Set&back:";
      // 
      // m_SetbackTextBox
      // 
      this.m_SetbackTextBox.Location = new System.Drawing.Point(130, 118);
      this.m_SetbackTextBox.Name = "m_SetbackTextBox";
      this.m_SetbackTextBox.Size = new System.Drawing.Size(100, 20);
      this.m_SetbackTextBox.TabIndex = 10;
      this.m_SetbackTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSetbackTextBoxKeyDown);
      this.m_SetbackTextBox.Leave += new System.EventHandler(this.OnSetbackTextBoxLeave);
      // 
      // m_FenceHeightLabel
      // 
      this.m_FenceHeightLabel.AutoSize = true;
      this.m_FenceHeightLabel.Location = new System.Drawing.Point(9, 69);
      this.m_FenceHeightLabel.Name = "m_FenceHeightLabel";
      this.m_FenceHeightLabel.Size = new System.Drawing.Size(74, 13);
      this.m_FenceHeightLabel.TabIndex = 5;
      this.m_FenceHeightLabel.Text = "Fence &Height:";
      // 
      // m_FenceHeightTextBox
      // 
      this.m_FenceHeightTextBox.Location = new System.Drawing.Point(130, 66);
      this.m_FenceHeightTextBox.Name = "m_FenceHeightTextBox";
      this.m_FenceHeightTextBox.Size = new System.Drawing.Size(100, 20);
      this.m_FenceHeightTextBox.TabIndex = 6;
      this.m_FenceHeightTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFenceHeightKeyDown);
      this.m_FenceHeightTextBox.Leave += new System.EventHandler(this.OnFenceHeightTextBoxLeave);
      // 
      // m_FenceSpanLabel
      // 
      this.m_FenceSpanLabel.AutoSize = true;
      this.m_FenceSpanLabel.Location = new System.Drawing.Point(9, 95);
      this.m_FenceSpanLabel.Name = "m_FenceSpanLabel";
      this.m_FenceSpanLabel.Size = new System.Drawing.Size(68, 13);
      this.m_FenceSpanLabel.TabIndex = 7;
      this.m_FenceSpanLabel.Text = "Fence &Span:";
      // 
      // m_FenceSpanTextBox
      // 
      this.m_FenceSpanTextBox.Location = new System.Drawing.Point(130, 92);
      this.m_FenceSpanTextBox.Name = "m_FenceSpanTextBox";
      this.m_FenceSpanTextBox.Size = new System.Drawing.Size(100, 20);
      this.m_FenceSpanTextBox.TabIndex = 8;
      this.m_FenceSpanTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFenceSpanTextBoxKeyDown);
      this.m_FenceSpanTextBox.Leave += new System.EventHandler(this.OnFenceSpanTextBoxLeave);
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
      this.m_ExistingElementCheckBox.Location = new System.Drawing.Point(12, 244);
      this.m_ExistingElementCheckBox.Name = "m_ExistingElementCheckBox";
      this.m_ExistingElementCheckBox.Size = new System.Drawing.Size(103, 17);
      this.m_ExistingElementCheckBox.TabIndex = 16;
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
      this.m_MoveablePanel.Location = new System.Drawing.Point(12, 268);
      this.m_MoveablePanel.Name = "m_MoveablePanel";
      this.m_MoveablePanel.Size = new System.Drawing.Size(363, 72);
      this.m_MoveablePanel.TabIndex = 17;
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
      this.m_ChainRadioButton.Location = new System.Drawing.Point(130, 221);
      this.m_ChainRadioButton.Name = "m_ChainRadioButton";
      this.m_ChainRadioButton.Size = new System.Drawing.Size(52, 17);
      this.m_ChainRadioButton.TabIndex = 15;
      this.m_ChainRadioButton.Text = "&Chain";
      this.m_ChainRadioButton.UseVisualStyleBackColor = true;
      // 
      // m_SegmentRadioButton
      // 
      this.m_SegmentRadioButton.AutoSize = true;
      this.m_SegmentRadioButton.Checked = true;
      this.m_SegmentRadioButton.Location = new System.Drawing.Point(12, 221);
      this.m_SegmentRadioButton.Name = "m_SegmentRadioButton";
      this.m_SegmentRadioButton.Size = new System.Drawing.Size(67, 17);
      this.m_SegmentRadioButton.TabIndex = 14;
      this.m_SegmentRadioButton.TabStop = true;
      this.m_SegmentRadioButton.Text = "&Segment";
      this.m_SegmentRadioButton.UseVisualStyleBackColor = true;
      // 
      // m_ToposurfacePane
      // 
      this.m_ToposurfacePane.Controls.Add(this.m_SurfaceList);
      this.m_ToposurfacePane.Controls.Add(this.m_SelectedSurfaceLabel);
      this.m_ToposurfacePane.Controls.Add(this.m_ToposurfaceCheckBox);
      this.m_ToposurfacePane.Location = new System.Drawing.Point(12, 171);
      this.m_ToposurfacePane.Name = "m_ToposurfacePane";
      this.m_ToposurfacePane.Size = new System.Drawing.Size(363, 44);
      this.m_ToposurfacePane.TabIndex = 13;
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
      this.m_ToposurfaceCheckBox.Size = new System.Drawing.Size(86, 17);
      this.m_ToposurfaceCheckBox.TabIndex = 0;
      this.m_ToposurfaceCheckBox.Text = "Toposurface";
      this.m_ToposurfaceCheckBox.UseVisualStyleBackColor = true;
      this.m_ToposurfaceCheckBox.CheckStateChanged += new System.EventHandler(this.OnToposurfaceCheckBoxCheckedChanged);
      // 
      // LocateFenceForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(387, 352);
      this.Controls.Add(this.m_ToposurfacePane);
      this.Controls.Add(this.m_ChainRadioButton);
      this.Controls.Add(this.m_SegmentRadioButton);
      this.Controls.Add(this.m_MoveablePanel);
      this.Controls.Add(this.m_ExistingElementCheckBox);
      this.Controls.Add(this.m_LoadFamilyButton);
      this.Controls.Add(this.m_FenceSpanLabel);
      this.Controls.Add(this.m_FenceSpanTextBox);
      this.Controls.Add(this.m_FenceHeightLabel);
      this.Controls.Add(this.m_FenceHeightTextBox);
      this.Controls.Add(this.m_SetbackLabel);
      this.Controls.Add(this.m_SetbackTextBox);
      this.Controls.Add(this.m_FenceNameComboBox);
      this.Controls.Add(this.m_FenceNameLabel);
      this.Controls.Add(this.m_LevelComboBox);
      this.Controls.Add(this.m_LevelLabel);
      this.Controls.Add(this.m_FenceFamilyComboBox);
      this.Controls.Add(this.m_FenceFamilyLabel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "LocateFenceForm";
      this.Text = "Locate Fence";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLocateFenceFormClosing);
      this.m_MoveablePanel.ResumeLayout(false);
      this.m_MoveablePanel.PerformLayout();
      this.m_ToposurfacePane.ResumeLayout(false);
      this.m_ToposurfacePane.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
      this.AcceptButton = this.m_InsertButton;
      this.CancelButton = this.m_CancelButton;

   }
   #endregion
   }
}
