/*
 * Runs a modal placement dialog for one kind of site component inside a Revit document. The
 * constructor reads the document's length formatting, SetStrings localises the labels for the
 * chosen kind, and InitializeControls restores the previous choices from the settings store. Some
 * settings are keyed only by the per-kind prefix and others also by the document path; the dialog
 * then proposes a free numbered name. Length boxes are parsed and reformatted on Enter or on
 * leaving them. Insert runs ValidateFields, then SaveSettings, and closes with OK. The pick button
 * closes with Retry so the caller can pick a point, pass it to SetFocusedElevation and show the
 * dialog again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using Autodesk.Revit.DB;

namespace DraviLix
{
  /// <summary>
  /// Modal dialog that collects placement options for one kind of site component, chosen by the
  /// IxnelixID given to the constructor. It loads its last choices from the settings store on open
  /// and saves them only when Insert passes validation. Callers read the results through the public
  /// properties after it closes.
  /// </summary>
  public class LocateSiteComponentForm : BaseDialog
  {
    /// <summary>
    /// Document units used to parse typed text back into lengths; display formatting goes through
    /// m_FormatOptions instead.
    /// </summary>
    private Autodesk.Revit.DB.Units m_Units;
    private const Autodesk.Revit.DB.UnitType m_LengthUnitType = Autodesk.Revit.DB.UnitType.UT_Length;
    private const Autodesk.Revit.DB.UnitType m_SlopeUnitType = Autodesk.Revit.DB.UnitType.UT_Slope;
    private const Autodesk.Revit.DB.UnitType m_AngularUnitType = Autodesk.Revit.DB.UnitType.UT_Angle;

    /// <summary>
    /// Selects the per-kind strings, the settings prefix, which name lookup is used and how width
    /// is checked; the constructor overwrites this default.
    /// </summary>
    IxnelixID m_CurrentIxnelixID = IxnelixID.SoftTerrain;
    /// <summary>
    /// Prefix for every setting key this dialog reads or writes, for example prefix + "Radius"; set
    /// in InitializeControls and reused unchanged by SaveSettings.
    /// </summary>
    string m_strCurrentDlgType = string.Empty;

    /// <summary>
    /// Supplies the document, the family list, the transaction container and the name lookups used
    /// throughout the dialog.
    /// </summary>
    SiteComponentCreation m_dataBuffer;
    /// <summary>
    /// Stays null until ValidateFields (chain plus draw host line) or SaveSettings copies the
    /// selected type into it; the Type property returns it as is.
    /// </summary>
    Autodesk.Revit.DB.FamilySymbol m_CurType;
    private FormatOptions m_FormatOptions;
    private DisplayUnit m_DisplayUnitSystem;
    private UnitSymbolType m_UnitSymbolType;
    private DecimalSymbol m_DecimalSymbolType;
    /// <summary>
    /// Set to ConstantElevation when the constant elevation box is left; read on Shown and by
    /// SetFocusedElevation to decide where a picked elevation goes.
    /// </summary>
    private CurrentElevationFocus m_CurrentElevationFocus;
    /// <summary>
    /// Shared-elevation offset, zero unless the document setting UseSharedElevation is 1; added for
    /// display in SetFocusedElevation and subtracted again in the Elevation getter.
    /// </summary>
    private double m_dAdjustConstElevation;

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button m_LoadFamilyButton;
    private System.Windows.Forms.ComboBox m_TypeNameComboBox;
    private System.Windows.Forms.Label m_TypeNameLabel;
    private System.Windows.Forms.ComboBox m_FamilyComboBox;
    private System.Windows.Forms.Label m_FamilyLabel;
    private System.Windows.Forms.Label m_ConstantElevationLabel;
    private System.Windows.Forms.TextBox m_ConstantElevationTextBox;
    private System.Windows.Forms.Panel m_MoveablePanel;
    private System.Windows.Forms.CheckBox m_CreateCopyCheckBox;
    private System.Windows.Forms.Button m_CloseButton;
    private System.Windows.Forms.Button m_InsertButton;
    private System.Windows.Forms.Label m_RadiusLabel;
    private System.Windows.Forms.TextBox m_RadiusTextBox;
    private System.Windows.Forms.Label m_NameLabel;
    private System.Windows.Forms.TextBox m_NameTextBox;
    private System.Windows.Forms.RadioButton m_RelativeElevationRadioButton;
    private System.Windows.Forms.Label m_RelativeElevationLabel;
    private System.Windows.Forms.TextBox m_RelativeElevationTextBox;
    private System.Windows.Forms.RadioButton m_ConstantElevationRadioButton;
    private System.Windows.Forms.Panel m_UsePanel;
    private System.Windows.Forms.RadioButton m_SegmentRadioButton;
    private System.Windows.Forms.RadioButton m_ChainRadioButton;
    private System.Windows.Forms.Panel m_HostLineSelectionPanel;
    private System.Windows.Forms.RadioButton m_UseExistingHostLineRadioButton;
    private System.Windows.Forms.RadioButton m_DrawHostLineRadioButton;
    private System.Windows.Forms.Button m_PickInRevitButton;

    /// <summary>
    /// The order matters: controls must exist before SetStrings writes their texts, SetStrings
    /// needs the kind already assigned, and InitializeControls runs last because it needs the
    /// buffer and the format options.
    /// </summary>
    public LocateSiteComponentForm(SiteComponentCreation dataBuffer, IxnelixID _CurrentIxnelixID)
    {
      InitializeComponent();
      m_CurrentIxnelixID = _CurrentIxnelixID;
      SetStrings();

      // set the tool tips
      EPToolTip.SetToolTip(m_LoadFamilyButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));
      EPToolTip.SetToolTip(m_PickInRevitButton, 
                            EPShared.LocalRM.GetString("PickPointElevationToolTip"));
      m_dataBuffer = dataBuffer;

      // get unit format information
      m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
      m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
      m_Units = m_dataBuffer.Document.GetUnits();
      // Reading UnitSymbol throws InvalidOperationException for formats that have no symbol, so
      // this falls back to no symbol and formatting still works.
      try
      {
        m_UnitSymbolType = m_FormatOptions.UnitSymbol;
      }
      catch (Autodesk.Revit.Exceptions.InvalidOperationException)
      {
        m_UnitSymbolType = UnitSymbolType.UST_NONE;
      }

      // get decimal symbol
      m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;

      // initialize m_dAdjustConstElevation
      m_dAdjustConstElevation = 0.0;

      // initialize controls
      InitializeControls();
    }

    /// <summary>
    /// Picks the localised title, labels and contextual help id for the current kind. A kind not
    /// listed in the switch leaves the title and those labels as empty strings. The texts set after
    /// the switch are the same for every kind.
    /// </summary>
    private void SetStrings()
    {
      string strDlgTitle, strFamily, strType, strName, strRelativeElevation, strConstantElevation;
      strDlgTitle = strFamily = strType = strName = strRelativeElevation = strConstantElevation = string.Empty;

      switch (m_CurrentIxnelixID)
      {
        case IxnelixID.SoftTerrain:
          strDlgTitle = EPShared.LocalRM.GetString("LocateSoftTerrainDialog");
          strFamily = EPShared.LocalRM.GetString("SoftTerrainFamilyDialog");
          strType = EPShared.LocalRM.GetString("SoftTerrainTypeDialog");
          strName = EPShared.LocalRM.GetString("SoftTerrainNameDialog");
          strRelativeElevation = EPShared.LocalRM.GetString("RelativeElevationFromToposurfaceDialog");
          strConstantElevation = EPShared.LocalRM.GetString("ConstantElevationDialog");
					ContextualHelpID = "HID_SDsoftTerrainCreate";
          break;
        case IxnelixID.Sidewalk:
          strDlgTitle = EPShared.LocalRM.GetString("LocateSidewalkDialog");
          strFamily = EPShared.LocalRM.GetString("SideWalkFamilyDialog");
          strType = EPShared.LocalRM.GetString("SideWalkTypeDialog");
          strName = EPShared.LocalRM.GetString("SideWalkNameDialog");
          strRelativeElevation = EPShared.LocalRM.GetString("RelativeElevationFromToposurfaceDialog");
          strConstantElevation = EPShared.LocalRM.GetString("ConstantElevationDialog");
					ContextualHelpID = "HID_SDsidewalkCreate";
          break;
        case IxnelixID.RetainingWall:
          strDlgTitle = EPShared.LocalRM.GetString("LocateRetainingWallDialog");
          strFamily = EPShared.LocalRM.GetString("RetainingWallFamilyDialog");
          strType = EPShared.LocalRM.GetString("RetainingWallTypeDialog");
          strName = EPShared.LocalRM.GetString("RetainingWallNameDialog");
          strRelativeElevation = EPShared.LocalRM.GetString("RetainingwallRelativeElevationFromToposurfaceDialog");
          strConstantElevation = EPShared.LocalRM.GetString("RetainingwallConstantElevationDialog");
					ContextualHelpID = "HID_SDretainingWallCreate";
          break;
        case IxnelixID.Street:
          strDlgTitle = EPShared.LocalRM.GetString("LocateStreetDialog");
          strFamily = EPShared.LocalRM.GetString("StreetFamilyDialog");
          strType = EPShared.LocalRM.GetString("StreetTypeDialog");
          strName = EPShared.LocalRM.GetString("StreetNameDialog");
          strRelativeElevation = EPShared.LocalRM.GetString("RelativeElevationFromToposurfaceDialog");
          strConstantElevation = EPShared.LocalRM.GetString("ConstantElevationDialog");
					ContextualHelpID = "HID_SDstreetCreate";
            break;
        case IxnelixID.Curb:
          strDlgTitle = EPShared.LocalRM.GetString("LocateCurbDialog");
          strFamily = EPShared.LocalRM.GetString("CurbFamilyDialog");
          strType = EPShared.LocalRM.GetString("CurbTypeDialog");
          strName = EPShared.LocalRM.GetString("CurbNameDialog");
          strRelativeElevation = EPShared.LocalRM.GetString("RelativeElevationFromToposurfaceDialog");
          strConstantElevation = EPShared.LocalRM.GetString("ConstantElevationDialog");
					ContextualHelpID = "HID_SDcurbCreate";
            break;
        
      }
      Text = strDlgTitle;
      m_FamilyLabel.Text = strFamily;
      m_TypeNameLabel.Text = strType;
      m_NameLabel.Text = strName;
      m_RelativeElevationRadioButton.Text = strRelativeElevation;
      m_ConstantElevationRadioButton.Text = strConstantElevation;

      m_RelativeElevationLabel.Text = EPShared.LocalRM.GetString("AMP_ElevationDialog");
      m_ConstantElevationLabel.Text = EPShared.LocalRM.GetString("Ele_AMP_vationDialog");
      m_SegmentRadioButton.Text     = EPShared.LocalRM.GetString("AMP_SegmentDialog");
      m_ChainRadioButton.Text       = EPShared.LocalRM.GetString("AMP_ChainDialog");
      m_CreateCopyCheckBox.Text     = EPShared.LocalRM.GetString("Create_AMP_ACopyDialog");
      m_UseExistingHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_UseExistingHostLineDialog");
      m_DrawHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_DrawHostLineDialog");
      m_RadiusLabel.Text            = EPShared.LocalRM.GetString("AMP_RadiusDialog");
      m_InsertButton.Text           = EPShared.LocalRM.GetString("AMP_InsertDialog");
      m_CloseButton.Text            = EPShared.LocalRM.GetString("AMP_CloseDialog");
    }

    /// <summary>
    /// Restores each control from the settings store, using a fixed default when a key is missing,
    /// then builds a starting name. The order matters because the type search depends on the family
    /// selection and the name depends on the selected family.
    /// </summary>
    private void InitializeControls()
    {
      int   iValue = 0;
      double dValue = 0;
      string strDisplayValue = string.Empty;

      // get the dialog position
      GetDialogPosition();

      // setting the m_strCurrentDlgType to corresponding ixnelixID
      switch (m_CurrentIxnelixID)
      {
        case IxnelixID.SoftTerrain:
          m_strCurrentDlgType = "LocateSoftTerrain";
          break;
        case IxnelixID.Sidewalk:
          m_strCurrentDlgType = "LocateSidewalk";
          break;
        case IxnelixID.RetainingWall:
          m_strCurrentDlgType = "LocateRetainingWall";
          break;
        case IxnelixID.Street:
          m_strCurrentDlgType = "LocateStreet";
          break;
        case IxnelixID.Curb:
          break;
      }

      // set the elevation value in the text box
      if (!ApplicationUtility.Settings.eplSetE_GetSetting(m_strCurrentDlgType + "RelativeElevation", ref dValue))
      {
        // Default used when no relative elevation was stored; it is formatted through the
        // document's length display units like a stored value.
        dValue = 15.0;
      }

      // strDisplayValue is reused for each conversion; every call overwrites it through the ref
      // argument.
      RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
        m_FormatOptions.Accuracy, m_UnitSymbolType, 
        m_dataBuffer.Document.GetUnits(), ref strDisplayValue, true);
      m_RelativeElevationTextBox.Text = strDisplayValue;

      if (!ApplicationUtility.Settings.eplSetE_GetSetting(m_strCurrentDlgType + "ConstantElevation", ref dValue))
      {
        dValue = 15.0;
      }

      RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
        m_FormatOptions.Accuracy, m_UnitSymbolType, 
        m_dataBuffer.Document.GetUnits(), ref strDisplayValue, true);
      m_ConstantElevationTextBox.Text = strDisplayValue;

      // initialize host line selection radio buttons
      m_UseExistingHostLineRadioButton.Checked = true;
      // Stored 0 means use an existing host line and any other value means draw one. Changing
      // Checked raises OnHostLineSelectionOptionChecked, which enables the radius box only for
      // drawing.
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strCurrentDlgType + "HostLineSelectionOption", ref iValue))
      {
        if (iValue == 0)
          m_UseExistingHostLineRadioButton.Checked = true;
        else
          m_DrawHostLineRadioButton.Checked = true;
      }

      // set the radius value in the text box
      if (!ApplicationUtility.Settings.eplSetE_GetSetting(m_strCurrentDlgType + "Radius", ref dValue))
      {
        // A zero radius is treated by ValidateFields as no radius given and is always accepted.
        dValue = 0.0;
      }

      RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
        m_FormatOptions.Accuracy, m_UnitSymbolType, 
        m_dataBuffer.Document.GetUnits(), ref strDisplayValue, true);
      m_RadiusTextBox.Text = strDisplayValue;

      m_CreateCopyCheckBox.Checked = false;
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strCurrentDlgType + "CreateVisibleCopy", ref iValue))
      {
        // Stored as 0 or 1 by SaveSettings; any nonzero value checks the box.
        m_CreateCopyCheckBox.Checked = Convert.ToBoolean(iValue);
      }

      // add the families to the combobox
      m_FamilyComboBox.DataSource = m_dataBuffer.FamilyList;
      // Changes to this combo's selection refill the type combo through
      // OnFamilyComboBoxSelectedIndexChanged, so the family must be chosen before the stored type
      // name is searched below.
      m_FamilyComboBox.DisplayMember = "FamilyName";

      // find the family name that was used last time
      string strValue = strDisplayValue;
      // Family name is keyed by document path plus prefix, so each project remembers its own
      // choice; matching ignores case, and with no match the binding's default selection stays.
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName,
                                                m_strCurrentDlgType + "FamilyName", ref strValue))
      {
        FamilyContainer FamilyObject = null;

        for (int iIndex = 0; iIndex < m_FamilyComboBox.Items.Count; iIndex++)
        {
          FamilyObject = (m_FamilyComboBox.Items[iIndex] as FamilyContainer);
          if (FamilyObject != null)
          {
            if (string.Compare(FamilyObject.FamilyName, strValue, true) == 0)
            {
              m_FamilyComboBox.SelectedIndex = iIndex;
              break;
            }
          }
        }
      }

      // Searches the type combo that the family selection has just refilled; a stored type that is
      // not in that family leaves the current type selection unchanged.
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, 
                                                          m_strCurrentDlgType + "TypeName", ref strValue))
      {
        Autodesk.Revit.DB.FamilySymbol FamilySymbolObject = null;

        for (int iIndex = 0; iIndex < m_TypeNameComboBox.Items.Count; iIndex++)
        {
          FamilySymbolObject = (m_TypeNameComboBox.Items[iIndex] as Autodesk.Revit.DB.FamilySymbol);
          if (FamilySymbolObject != null)
          {
            if (string.Compare(FamilySymbolObject.Name, strValue, true) == 0)
            {
              m_TypeNameComboBox.SelectedIndex = iIndex;
              break;
            }
          }
        }
      }

      // find the last name and add it to the number
      string strName = string.Empty;

      // Base name comes from the stored name for this document, else from the selected family's
      // name; if neither exists strName stays empty.
      if (!ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, 
                                                          m_strCurrentDlgType + "Name", ref strName))
      {
        FamilyContainer FamilyObject = (m_FamilyComboBox.SelectedItem as FamilyContainer);

        if (FamilyObject != null)
        {
          if (FamilyObject.FamilyName != string.Empty)
          {
            strName = FamilyObject.FamilyName;
          }
        }
      }

      bool bFindFlag = false;
      if (m_CurrentIxnelixID == IxnelixID.SoftTerrain)
      {
        // Soft terrain is checked against placement names and the other kinds against massing
        // family names. On true, iValue holds the number to append: base "Walk" with number 3
        // becomes "Walk" + NUMMERIC_SEPERATOR + "3".
        bFindFlag = m_dataBuffer.FindPlacementStartingNumberName(strName, ref iValue);
      }
      else
      {
        bFindFlag = m_dataBuffer.FindMassingFamilyStartingNumberName(strName, ref iValue);
      }

      if (bFindFlag == true)
      {
        m_NameTextBox.Text = strName + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(iValue);
      }
      else
      {
        m_NameTextBox.Text = strName;
      }

      // initiallize the use panel
      m_ChainRadioButton.Checked = true;
      // Stored 0 selects Segment and any other value selects Chain; Chain is also the default when
      // nothing is stored.
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strCurrentDlgType + "SegmentChainOption", ref iValue))
      {
        if (iValue == 0)
          m_SegmentRadioButton.Checked = true;
        else
          m_ChainRadioButton.Checked = true;
      }

      // initialize elevation selection radio buttons
      m_RelativeElevationRadioButton.Checked = true;
      // Stored 0 selects relative and any other value selects constant. The CheckedChanged handler
      // then enables the matching text box, since the designer starts both elevation boxes
      // disabled.
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strCurrentDlgType + "ElevationOption", ref iValue))
      {
        if (iValue == 0)
          m_RelativeElevationRadioButton.Checked = true;
        else
          m_ConstantElevationRadioButton.Checked = true;
      }

      // initialize the reference elevation from setting data
      if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "UseSharedElevation", ref iValue))
      {
        // When the document opts into shared elevation, the project position's elevation at the
        // internal origin becomes the offset applied to constant elevations.
        if (iValue == 1)
        {
          ProjectLocation projloc = m_dataBuffer.Document.ActiveProjectLocation;
          XYZ origin = new XYZ();
          ProjectPosition orig = projloc.GetProjectPosition(origin);
          m_dAdjustConstElevation = orig.Elevation;
        }
      }
    }

    /// <summary>
    /// Called only after ValidateFields succeeds. A length is stored only when its text parses, so
    /// an unparsable box leaves the previously stored value in place.
    /// </summary>
    private void SaveSettings()
    {
      // Read here because ValidateFields sets m_CurType only on the chain plus draw path; this
      // makes Type valid after every successful Insert.
      m_CurType = m_TypeNameComboBox.SelectedItem as FamilySymbol;

      // save the values to the registry
      int   iValue = 0;
      double dValue = 0;
      if (RevitGeometry.Units_ConvertStringToDouble(m_RelativeElevationTextBox.Text, 
                                                m_Units, UnitType.UT_Length,
                                                ref dValue, false))
      {
        ApplicationUtility.Settings.eplSetE_SetSetting(m_strCurrentDlgType + "RelativeElevation", dValue);
      }
        
      if (RevitGeometry.Units_ConvertStringToDouble(m_ConstantElevationTextBox.Text, 
                                                m_Units, UnitType.UT_Length,
                                                ref dValue, false))
      {
        ApplicationUtility.Settings.eplSetE_SetSetting(m_strCurrentDlgType + "ConstantElevation", dValue);

      }

      // save host line selection radion buttons
      if (m_UseExistingHostLineRadioButton.Checked == true)
        iValue = 0;
      else
        iValue = 1;
      // Same 0/1 encoding that InitializeControls decodes.
      ApplicationUtility.Settings.eplSetE_SetSetting(m_strCurrentDlgType + "HostLineSelectionOption", iValue);

      if (RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, 
                                                m_Units, UnitType.UT_Length,
                                                ref dValue, false))
      {
        ApplicationUtility.Settings.eplSetE_SetSetting(m_strCurrentDlgType + "Radius", dValue);

      }

      // The checkbox state is stored as 0 or 1 and read back with Convert.ToBoolean.
      ApplicationUtility.Settings.eplSetE_SetSetting(m_strCurrentDlgType + "CreateVisibleCopy", 
                                                        Convert.ToInt32(m_CreateCopyCheckBox.Checked));

      FamilyContainer CurFamily = m_FamilyComboBox.SelectedItem as FamilyContainer;
      if (CurFamily != null)
      {
        ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, 
                                                          m_strCurrentDlgType + "FamilyName", CurFamily.FamilyName);
      }

      // Dereferences m_CurType, relying on ValidateFields having rejected an empty type selection.
      ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, 
                                                        m_strCurrentDlgType + "TypeName", m_CurType.Name);

      // Stores the buffer's GetSitePlacementNameWithoutSeperator form of the name, which
      // InitializeControls later uses as the base for a new numbered name.
      ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, 
                                                m_strCurrentDlgType + "Name", m_dataBuffer.GetSitePlacementNameWithoutSeperator(m_NameTextBox.Text));

      // setting the to the settings
      if (m_SegmentRadioButton.Checked == true)
        iValue = 0;
      else
        iValue = 1;
      // Same 0/1 encoding as the segment/chain read in InitializeControls.
      ApplicationUtility.Settings.eplSetE_SetSetting(m_strCurrentDlgType + "SegmentChainOption", iValue);

      if (m_RelativeElevationRadioButton.Checked == true)
        iValue = 0;
      else
        iValue = 1;
      ApplicationUtility.Settings.eplSetE_SetSetting(m_strCurrentDlgType + "ElevationOption", iValue);
    }

    /// <summary>
    /// Rebinds the type combo to the symbols of the newly selected family; if the item is not a
    /// FamilyContainer the type list is left unchanged.
    /// </summary>
    private void OnFamilyComboBoxSelectedIndexChanged(object sender, EventArgs e)
    {
      FamilyContainer FamilyObject = m_FamilyComboBox.SelectedItem as FamilyContainer;

      if (FamilyObject != null)
      {
        m_TypeNameComboBox.DataSource = FamilyObject.FamilySymbolList;
        m_TypeNameComboBox.DisplayMember = "Name";
      }
    }

    /// <summary>
    /// Lets the user load a family file into the document inside a transaction and then reselects
    /// families and names. iFamilyCount is captured first so that a missing new entry can be
    /// detected at the end.
    /// </summary>
    private void OnLoadFamilyButtonClick(object sender, EventArgs e)
    {
      int iFamilyCount = m_FamilyComboBox.Items.Count;

      using (OpenFileDialog dlg = new OpenFileDialog())
      {
        string strLibraryPath = string.Empty;
        FamilyContainer FamilyObject = null;
        Autodesk.Revit.DB.Family loadedFamilyObj = null;
        string strStrBuf = string.Empty;
        switch (m_CurrentIxnelixID)
        {
          case IxnelixID.SoftTerrain:
            strStrBuf = EPShared.LocalRM.GetString("PleaseSelectSoftTerrainFamilyFileMessage");
            break;
          case IxnelixID.Sidewalk:
            strStrBuf = EPShared.LocalRM.GetString("PleaseSelectSidewalkFamilyFileMessage");
            break;
          case IxnelixID.RetainingWall:
            strStrBuf = EPShared.LocalRM.GetString("PleaseSelectRetainingWallFamilyFileMessage");
            break;
          case IxnelixID.Street:
            strStrBuf = EPShared.LocalRM.GetString("PleaseSelectStreetFamilyFileMessage");
            break;
          case IxnelixID.Curb:
            break;
        }
        dlg.Title = strStrBuf;
        dlg.RestoreDirectory = true;
        dlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
        // The library folder is used as the starting directory only when GetLibraryPath returns 0.
        if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref strLibraryPath) == 0)
          dlg.InitialDirectory = strLibraryPath;
        bool bFamilyLoaded = false;

        DialogResult dlgResult = DialogResult.OK;
        // Reopens the file dialog after a failed load; leaves the loop on Cancel or through the
        // break once a file has been handled.
        while (dlgResult != DialogResult.Cancel)
        {
          dlgResult = dlg.ShowDialog();
          if (dlgResult != DialogResult.Cancel)
          {
            try
            {
              string sTransactionName = string.Empty;
              switch (m_CurrentIxnelixID)
              {
                case IxnelixID.SoftTerrain :
                  sTransactionName = EPShared.LocalRM.GetString("LoadSoftTerrainFamilyTransaction");
                  break;
                case IxnelixID.Sidewalk:
                  sTransactionName = EPShared.LocalRM.GetString("LoadSidewalkFamilyTransaction");
                  break;
                case IxnelixID.RetainingWall:
                  sTransactionName = EPShared.LocalRM.GetString("LoadRetainingWallFamilyTransaction");
                  break;
                case IxnelixID.Street:
                  sTransactionName = EPShared.LocalRM.GetString("LoadStreetFamilyTransaction");
                  break;
                case IxnelixID.Curb:
                  break;
              }
              // load the family (if it exists already, then the family will not be opened)
              m_dataBuffer.TransactionContainer.Start(sTransactionName + dlg.SafeFileName);
              TransactionContainer transContainer = m_dataBuffer.TransactionContainer;
              bFamilyLoaded = RevitUtility.LoadFamily(m_dataBuffer.Document, dlg.FileName, out loadedFamilyObj, true, ref transContainer);
              m_dataBuffer.TransactionContainer = transContainer;

							string strDocName = string.Empty;
              // Commit transactions
              if (loadedFamilyObj != null)
              {
                // A returned family means a fresh load: commit and use the family's own name as
                // the base for the new component name.
                m_dataBuffer.TransactionContainer.Commit();
                strDocName = loadedFamilyObj.Name;
              }
              else
              {
                // Rollback transactions
                m_dataBuffer.TransactionContainer.Rollback();
                // No family returned: roll back, then look for an already loaded family from the
                // same file. Each family is opened with EditFamily, its PathName compared
                // case-insensitively, and closed without saving.
                Document loadedFamilyDoc = null;
								bool bFound = false;
								int iFamilyIndex = 0;
                // To check whether the file has already been loaded
                foreach (FamilyContainer fc in m_dataBuffer.FamilyList)
                {
                  loadedFamilyDoc = m_dataBuffer.Document.EditFamily(fc.FamilySymbolList[0].Family);
                  if (loadedFamilyDoc != null)
                  {
                    string strLoadedFilePath = loadedFamilyDoc.PathName;
                    loadedFamilyDoc.Close(false);
                    if (string.Compare(strLoadedFilePath, dlg.FileName, true) == 0)
                    {
                      strDocName = fc.FamilyName;
										  bFound = true;
										  break;
                    }
                  }
									// Counts positions in FamilyList, which is the combo's data
									// source, so the count doubles as the combo index.
									iFamilyIndex++;
                }
								if (bFound == true)
								{
									// Selecting the matching entry refills the type combo. When
									// nothing matches, strDocName stays empty and the name below
									// is built from an empty base.
									m_FamilyComboBox.SelectedIndex = iFamilyIndex;
								}
              }              

              // find those two names not associated with a family
              bool bFindFlag = false;
              int  iStartingNumber = 0;
              if (m_CurrentIxnelixID == IxnelixID.SoftTerrain)
              {
                bFindFlag = m_dataBuffer.FindPlacementStartingNumberName(strDocName, ref iStartingNumber);
              }
              else
              {
                bFindFlag = m_dataBuffer.FindMassingFamilyStartingNumberName(strDocName, ref iStartingNumber);
              }

              if (bFindFlag == true)
              {
                m_NameTextBox.Text = strDocName + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(iStartingNumber);
              }
              else
              {
                m_NameTextBox.Text = strDocName;
              }

              // Both the commit and rollback paths end the retry loop here.
              break;
            }
            catch (System.Runtime.InteropServices.SEHException)
            {
              // A native failure during loading rolls back, reports it, and the loop shows the
              // file dialog again.
              m_dataBuffer.TransactionContainer.Rollback();
              bFamilyLoaded = false;

              string strMessage = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
              RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
            }
          }  // dlgResult != DialogResult.Cancel
        }  // end while dlgResult != DialogResult.Cancel

        // Without a reported load the lists are not rebuilt. The warning appears only when the
        // family combo was already empty when the button was pressed.
        if (!bFamilyLoaded)
        {
          if (iFamilyCount == 0)
          {
            string strMessage = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
            RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
          }
          return;
        }

        // select the family that was just loaded            
        m_dataBuffer.PopulateFamilyAndSymbolLists();
        // Rebinds after PopulateFamilyAndSymbolLists rebuilds the buffer's lists, so the combo
        // sees the new family.
        m_FamilyComboBox.DataSource = m_dataBuffer.FamilyList;
        m_FamilyComboBox.DisplayMember = "FamilyName";

        // Selects the loaded family by case-insensitive name, which also refills the type combo.
        if (loadedFamilyObj != null)
        {
          for (int iIndex = 0; iIndex < m_FamilyComboBox.Items.Count; iIndex++)
          {
            FamilyObject = (m_FamilyComboBox.Items[iIndex] as FamilyContainer);
            if (FamilyObject != null)
            {
              if (string.Compare(FamilyObject.FamilyName, loadedFamilyObj.Name, true) == 0)
              {
                m_FamilyComboBox.SelectedIndex = iIndex;
                break;
              }
            }
          }
        }

        // show the warning message if no file was loaded
        if (m_FamilyComboBox.Items.Count == iFamilyCount)
        {
          // An unchanged count means no new entry appeared, for example when the file was already
          // loaded.
          string strMessage = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
          RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
        }
      }
    }

    /// <summary>
    /// When validation fails the dialog stays open with focus on the offending field.
    /// </summary>
    private void OnOKButtonClick(object sender, EventArgs e)
    {
      if (ValidateFields() == true)
      {
        // save the settings to the registry
        SaveSettings();
        
        DialogResult = DialogResult.OK;
        Close();
      }
    }

    /// <summary>
    /// Sets Cancel explicitly so callers can tell this apart from OK and Retry.
    /// </summary>
    private void OnCloseButtonClick(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Raised by both host line radio buttons; the radius can be edited only while drawing a host
    /// line.
    /// </summary>
    private void OnHostLineSelectionOptionChecked(object sender, EventArgs e)
    {
      m_RadiusLabel.Enabled = m_DrawHostLineRadioButton.Checked;
      m_RadiusTextBox.Enabled = m_DrawHostLineRadioButton.Checked;
    }

    /// <summary>
    /// Raised by both elevation radio buttons; exactly one label and box pair is enabled at a time.
    /// </summary>
    private void OnElevationSelectionOptionChecked(object sender, EventArgs e)
    {
      m_ConstantElevationLabel.Enabled = m_ConstantElevationRadioButton.Checked;
      m_ConstantElevationTextBox.Enabled = m_ConstantElevationRadioButton.Checked;
      m_RelativeElevationLabel.Enabled = !m_ConstantElevationRadioButton.Checked;
      m_RelativeElevationTextBox.Enabled = !m_ConstantElevationRadioButton.Checked;
    }

    /// <summary>
    /// Checks the fields in order and stops at the first failure, showing a message and usually
    /// focusing the name box. Passing requires a type selection and a non-empty name without a
    /// leading or trailing space that is not already used. With chain plus draw host line, it also
    /// requires a radius of zero or at least the component width.
    /// </summary>
    private bool ValidateFields()
    {
      if (m_TypeNameComboBox.SelectedItem == null)
      {
        string strMessage = EPShared.LocalRM.GetString("IncorrectFamilySymbolMessage");
        RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);

        return false;
      }

      string strObjectName = string.Empty;

      // determine which error message must be shown
      switch (m_CurrentIxnelixID)
      {
        case IxnelixID.SoftTerrain:
          strObjectName = EPShared.LocalRM.GetString("SoftTerrainString");
          break;
        case IxnelixID.Sidewalk:
          strObjectName = EPShared.LocalRM.GetString("SidewalkString");
          break;
        case IxnelixID.RetainingWall:
          strObjectName = EPShared.LocalRM.GetString("RetainingWallString");
          break;
        case IxnelixID.Street:
          strObjectName = EPShared.LocalRM.GetString("StreetString");
          break;
        case IxnelixID.Curb:
          break;
      }

      // make sure they name something
      if (string.IsNullOrEmpty(m_NameTextBox.Text))
      {
        // The message is built from three localised pieces; strObjectName is empty for kinds the
        // switch does not set.
        string strMessage = EPShared.LocalRM.GetString("Specify_Message") + strObjectName + EPShared.LocalRM.GetString("NameString");

        RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);

        m_NameTextBox.Focus();
        return false;
      }

      // make sure they didn't leave any starting or trailing spaces
      if (m_NameTextBox.Text.StartsWith(" ") || m_NameTextBox.Text.EndsWith(" "))
      {
        // Only a space character at either end is rejected; other whitespace passes this check.
        string strMessage = strObjectName + " " + EPShared.LocalRM.GetString("NameString") + 
                            EPShared.LocalRM.GetString("_LeadingAndTrailingSpacesMessage");

        RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);

        m_NameTextBox.Focus();
        return false;
      }

      // make sure we don't already have something with this name
      bool bFindFlag = false;
      // The duplicate check uses the full text, including any numeric suffix.
      if (m_CurrentIxnelixID == IxnelixID.SoftTerrain)
      {
        bFindFlag = m_dataBuffer.FindPlacementName(m_NameTextBox.Text);
      }
      else
      {
        bFindFlag = m_dataBuffer.FindFamilyName(m_NameTextBox.Text);
      }
      if (bFindFlag == true)
      {
        string strMessage = EPShared.LocalRM.GetString("MassingFamilyNameAlreadyUsedMessage");

        RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
        m_NameTextBox.Focus();
        return false;
      }

      // use chain and draw host line
      if (m_ChainRadioButton.Checked == true && m_DrawHostLineRadioButton.Checked == true)
      {
        // The width check applies only to chain plus draw host line, and m_CurType is set here as
        // well as in SaveSettings.
        m_CurType = m_TypeNameComboBox.SelectedItem as FamilySymbol;
        if (m_CurType != null)
        {
          // Soft terrain doesn't have width concept, no checking radius value
          if (m_CurrentIxnelixID != IxnelixID.SoftTerrain)
          {
            // Width comes from type parameters: sidewalk and retaining wall read one width, curb
            // adds curb and gutter widths, and street multiplies lane width by lane count. A
            // missing parameter contributes zero.
            Autodesk.Revit.DB.Parameter curParam = null;
            double dWidth = 0.0;
            switch (m_CurrentIxnelixID)
            {
              case IxnelixID.Sidewalk:
                curParam = m_CurType.LookupParameter(SITES.Utilities.RevitParameters.SideWalkWidthParameter);
                if (curParam != null)
                {
                  double dValue = curParam.AsDouble();
                  dWidth = dValue;
                }
                break;
              case IxnelixID.RetainingWall:
                curParam = m_CurType.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallWidthParameter);
                if (curParam != null)
                {
                  double dValue = curParam.AsDouble();
                  dWidth = dValue;
                }
                break;
              case IxnelixID.Curb:
                {
                  double dCurbWidth = 0.0, dGutterWidth = 0.0;
                  curParam = m_CurType.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbWidthParameter);
                  if (curParam != null)
                  {
                    dCurbWidth = curParam.AsDouble();
                  }
                  curParam = m_CurType.LookupParameter(SITES.Utilities.RevitParameters.StreetGutterWidthParameter);
                  if (curParam != null)
                  {
                    dGutterWidth = curParam.AsDouble();
                  }
                  dWidth = dCurbWidth + dGutterWidth;
                }
                break;

              case IxnelixID.Street:
                {
                  double dLaneWidth = 0.0;
                  int iNumLanes = 0;
                  curParam = m_CurType.LookupParameter(SITES.Utilities.RevitParameters.StreetLaneWidthParameter);
                  if (curParam != null)
                  {
                    dLaneWidth = curParam.AsDouble();
                  }
                  curParam = m_CurType.LookupParameter(SITES.Utilities.RevitParameters.StreetNumberOfLanesParameter);
                  if (curParam != null)
                  {
                    iNumLanes = curParam.AsInteger();
                    // Width is computed only when the lane count parameter exists; without it
                    // width stays 0 and any radius passes.
                    dWidth = dLaneWidth * iNumLanes;
                  }
                }
                break;
          
            }

            // check radius
            double dRadius = 0.0;
            // An empty radius box leaves dRadius at 0, which the check below accepts.
            if (m_RadiusTextBox.Text != string.Empty)
            {
              RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units,
                UnitType.UT_Length, ref dRadius, true);
            }

            // Rejects a nonzero radius smaller than the width. For a street with 12 lane width and
            // 2 lanes, width is 24: radius 20 fails, while 0, 24 and 30 pass.
            if (RevitDefines.LT(dRadius, dWidth)
              && !RevitDefines.EQ(dRadius, 0.0))
            {
              string strMessage = EPShared.LocalRM.GetString("InvalidRadiusString");
              RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
              return false;           // return false when an error occurs
            }
          }
        }
        else
        {
          // A selection that is not a FamilySymbol fails without a message.
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Normalises the typed text to the document's display format; on a parse failure the text is
    /// kept and focus returns to the box.
    /// </summary>
    private void FormatRelativeElevationValue()
    {
      string strDisplayValue = string.Empty;
      double dValue = 0.0;
      if (RevitGeometry.Units_ConvertStringToDouble(m_RelativeElevationTextBox.Text, m_Units,
        UnitType.UT_Length, ref dValue, true))
      {
        RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
          m_FormatOptions.Accuracy, m_UnitSymbolType, 
          m_dataBuffer.Document.GetUnits(), ref strDisplayValue, true);
        m_RelativeElevationTextBox.Text = strDisplayValue;
      }
      else
      {
        m_RelativeElevationTextBox.Focus();
      }
    }
    
    /// <summary>
    /// KeyData includes modifier keys, so only a plain Enter reformats.
    /// </summary>
    private void OnRelativeElevationKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData == Keys.Enter)
      {
        FormatRelativeElevationValue();
      }
    }

    private void OnRelativeElevationTextBoxLeave(object sender, EventArgs e)
    {
      FormatRelativeElevationValue();
    }

    private void FormatConstantElevationValue()
    {
      string strDisplayValue = string.Empty;
      double dValue = 0.0;
      if (RevitGeometry.Units_ConvertStringToDouble(
        m_ConstantElevationTextBox.Text, m_Units, UnitType.UT_Length, 
        ref dValue, true))
      {
        RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
          m_FormatOptions.Accuracy, m_UnitSymbolType, 
          m_dataBuffer.Document.GetUnits(), ref strDisplayValue, true);
        m_ConstantElevationTextBox.Text = strDisplayValue;
      }
      else
      {
        m_ConstantElevationTextBox.Focus();
      }
    }

    private void OnConstantElevationKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData == Keys.Enter)
      {
        FormatConstantElevationValue();
      }
    }

    /// <summary>
    /// Recording the focus lets a pick round trip refocus this box on Shown and direct
    /// SetFocusedElevation's value into it.
    /// </summary>
    private void OnConstantElevationTextBoxLeave(object sender, EventArgs e)
    {
      FormatConstantElevationValue();
      m_CurrentElevationFocus = CurrentElevationFocus.ConstantElevation;
    }

    /// <summary>
    /// Negative radii are rejected and the box is cleared; zero and positive values are
    /// reformatted.
    /// </summary>
    private void FormatRadiusValue()
    {
      string strDisplayValue = string.Empty;
      double dValue = 0.0;
      if (RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, 
        m_Units, UnitType.UT_Length, ref dValue, true))
      {
        if (dValue < 0.0)
        {
          string strMessage = EPShared.LocalRM.GetString("InvalidRadiusValueString");
          RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
          m_RadiusTextBox.Text = string.Empty;
        }
        else
        {
          RevitGeometry.Units_ConvertDoubleToString(dValue, m_FormatOptions.DisplayUnits,
            m_FormatOptions.Accuracy, m_UnitSymbolType,
            m_dataBuffer.Document.GetUnits(), ref strDisplayValue, true);
          m_RadiusTextBox.Text = strDisplayValue;
        }
      }
      else
      {
        m_RadiusTextBox.Focus();
      }
    }

    private void OnRadiusKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyData == Keys.Enter)
      {
        FormatRadiusValue();
      }
    }

    private void OnRadiusTextBoxLeave(object sender, EventArgs e)
    {
      FormatRadiusValue();
    }

    /// <summary>
    /// Saves the dialog position on every close, including OK, Cancel and Retry.
    /// </summary>
    private void OnLocateSiteComponentClosing(object sender, FormClosingEventArgs e)
    {
      // set the dialog position
      SetDialogPosition();
      return;
    }
    
    /// <summary>
    /// Recomputes the numbered name from the base part of the current text, using the same lookup
    /// rules as InitializeControls.
    /// </summary>
    public void ResetSiteComponentName()
    {
      // no validation done, therefore the special characters like "<" and ">" will be removed
      string strStartingName = m_dataBuffer.GetSitePlacementNameWithoutSeperator(m_NameTextBox.Text);
      int iStartingNumber = 0;
      bool bFindFlag = false;

      // only the ixnelixID is soft terrain than we have to check the placement name, otherwise we only have to check the menu for a massing family
      if (m_CurrentIxnelixID == IxnelixID.SoftTerrain)
      {
        bFindFlag = m_dataBuffer.FindPlacementStartingNumberName(strStartingName, ref iStartingNumber);
      }
      else
      {
        bFindFlag = m_dataBuffer.FindMassingFamilyStartingNumberName(strStartingName, ref iStartingNumber);
      }
      if (bFindFlag == true)
      {
        m_NameTextBox.Text = strStartingName + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(iStartingNumber);
      }
      else
      {
        m_NameTextBox.Text = strStartingName;
      }
    }

    /// <summary>
    /// Retry tells the caller that the user wants to pick an elevation in the model rather than
    /// accept or cancel.
    /// </summary>
    private void OnPickInRevitButtonClick(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Retry;
      Close();
    }

    /// <summary>
    /// Only the constant elevation box is wired to this handler.
    /// </summary>
    private void OnElevationTextBoxEnter(object sender, EventArgs e)
    {
      m_PickInRevitButton.Enabled = true;
    }

    /// <summary>
    /// Keeps the pick button enabled when focus moved onto the button itself, so its click can
    /// still happen.
    /// </summary>
    private void OnElevationTextBoxLostFocus(object sender, EventArgs e)
    {
      if (!m_PickInRevitButton.Focused && !m_ConstantElevationTextBox.Focused)
        m_PickInRevitButton.Enabled = false;
    }

    /// <summary>
    /// Adds the shared-elevation offset before display and writes the value only when the constant
    /// elevation box was the last one focused; otherwise the value is ignored. With offset 100 and
    /// a picked 5 the box shows 105, and Elevation later returns 105 - 100 = 5.
    /// </summary>
    public void SetFocusedElevation(double _dElevation)
    {
      string strElevation = string.Empty;
      _dElevation += m_dAdjustConstElevation;
      RevitGeometry.Units_ConvertDoubleToString(_dElevation, m_FormatOptions.DisplayUnits,
          m_FormatOptions.Accuracy, m_UnitSymbolType, 
          m_dataBuffer.Document.GetUnits(), ref strElevation, true);
      switch (m_CurrentElevationFocus)
      {
        case CurrentElevationFocus.ConstantElevation:
          m_ConstantElevationTextBox.Text = strElevation;
          m_PickInRevitButton.Enabled = true;
          break;
      }
    }

    /// <summary>
    /// Restores focus to the constant elevation box after a pick round trip; with no recorded focus
    /// the pick button stays disabled.
    /// </summary>
    private void OnLocateSiteComponentFormShown(object sender, EventArgs e)
    {
      switch(m_CurrentElevationFocus)
      {
        case CurrentElevationFocus.None :
          m_PickInRevitButton.Enabled = false;
          break;
        case CurrentElevationFocus.ConstantElevation:
          m_ConstantElevationTextBox.Focus();
          m_PickInRevitButton.Enabled = true;
          break;
      }
    }

    /// <summary>
    /// True when an existing host line is chosen rather than drawing one.
    /// </summary>
    public bool ExistingHostLineChecked
    {
      get
      {
        return m_UseExistingHostLineRadioButton.Checked;
      }
    }

    public bool CreateCopyChecked
    {
      get
      {
        return m_CreateCopyCheckBox.Checked;
      }
    }

    /// <summary>
    /// Returns 0 when an existing host line is used or the box is empty; otherwise returns the
    /// parsed length.
    /// </summary>
    public double Radius
    {
      get
      {
        if (m_UseExistingHostLineRadioButton.Checked == true)
          return 0.0;
        double dValue = 0;
        if (m_RadiusTextBox.Text != string.Empty)
        {
          RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text,
                                                    m_Units, UnitType.UT_Length,
                                                    ref dValue, true);
        }
        return dValue;
      }
    }

    /// <summary>
    /// Null until a successful Insert or the chain plus draw validation path has set it.
    /// </summary>
    public Autodesk.Revit.DB.FamilySymbol Type
    {
      get
      {
        return m_CurType;
      }
    }

    /// <summary>
    /// Returns the relative value as parsed, or the constant value minus the shared-elevation
    /// offset; an empty box gives 0.
    /// </summary>
    public double Elevation
    {
      get
      {
        double dValue = 0;
        if (m_RelativeElevationRadioButton.Checked == true)
        {
          if (m_RelativeElevationTextBox.Text != string.Empty)
          {
            RevitGeometry.Units_ConvertStringToDouble(m_RelativeElevationTextBox.Text,
                                                      m_Units, UnitType.UT_Length,
                                                      ref dValue, true);
          }
        }
        else
        {
          if (m_ConstantElevationTextBox.Text != string.Empty)
          {
            RevitGeometry.Units_ConvertStringToDouble(m_ConstantElevationTextBox.Text,
              m_Units, UnitType.UT_Length, ref dValue, true);
            dValue -= m_dAdjustConstElevation;
          }
        }
        return dValue;
      }
    }

    public bool SegmentChecked
    {
      get
      {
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

    public bool RelativeElevationChecked
    {
      get
      {
        return m_RelativeElevationRadioButton.Checked;
      }
    }

    /// <summary>
    /// Returns the full text, including any numeric suffix, exactly as validated.
    /// </summary>
    public string SitePlacementName
    {
      get
      {
        return m_NameTextBox.Text;
      }
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out the controls and wires their events. The elevation boxes, the radius box and the
    /// pick button start disabled until the radio handlers or focus events enable them. Insert is
    /// the AcceptButton, and Close is the CancelButton with result Cancel, so Escape closes with
    /// Cancel.
    /// </summary>
    private void InitializeComponent()
    {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LocateSiteComponentForm));
			this.m_LoadFamilyButton = new System.Windows.Forms.Button();
			this.m_TypeNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_TypeNameLabel = new System.Windows.Forms.Label();
			this.m_FamilyComboBox = new System.Windows.Forms.ComboBox();
			this.m_FamilyLabel = new System.Windows.Forms.Label();
			this.m_ConstantElevationLabel = new System.Windows.Forms.Label();
			this.m_ConstantElevationTextBox = new System.Windows.Forms.TextBox();
			this.m_MoveablePanel = new System.Windows.Forms.Panel();
			this.m_CloseButton = new System.Windows.Forms.Button();
			this.m_InsertButton = new System.Windows.Forms.Button();
			this.m_CreateCopyCheckBox = new System.Windows.Forms.CheckBox();
			this.m_RadiusLabel = new System.Windows.Forms.Label();
			this.m_RadiusTextBox = new System.Windows.Forms.TextBox();
			this.m_NameLabel = new System.Windows.Forms.Label();
			this.m_NameTextBox = new System.Windows.Forms.TextBox();
			this.m_RelativeElevationRadioButton = new System.Windows.Forms.RadioButton();
			this.m_RelativeElevationLabel = new System.Windows.Forms.Label();
			this.m_RelativeElevationTextBox = new System.Windows.Forms.TextBox();
			this.m_ConstantElevationRadioButton = new System.Windows.Forms.RadioButton();
			this.m_UsePanel = new System.Windows.Forms.Panel();
			this.m_SegmentRadioButton = new System.Windows.Forms.RadioButton();
			this.m_ChainRadioButton = new System.Windows.Forms.RadioButton();
			this.m_HostLineSelectionPanel = new System.Windows.Forms.Panel();
			this.m_UseExistingHostLineRadioButton = new System.Windows.Forms.RadioButton();
			this.m_DrawHostLineRadioButton = new System.Windows.Forms.RadioButton();
			this.m_PickInRevitButton = new System.Windows.Forms.Button();
			this.m_MoveablePanel.SuspendLayout();
			this.m_UsePanel.SuspendLayout();
			this.m_HostLineSelectionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LoadFamilyButton
			// 
			this.m_LoadFamilyButton.Location = new System.Drawing.Point(434, 12);
			this.m_LoadFamilyButton.Name = "m_LoadFamilyButton";
			this.m_LoadFamilyButton.Size = new System.Drawing.Size(24, 20);
			this.m_LoadFamilyButton.TabIndex = 2;
			this.m_LoadFamilyButton.TabStop = false;
			this.m_LoadFamilyButton.Text = "...";
			this.m_LoadFamilyButton.UseVisualStyleBackColor = true;
			this.m_LoadFamilyButton.Click += new System.EventHandler(this.OnLoadFamilyButtonClick);
			// 
			// m_TypeNameComboBox
			// 
			this.m_TypeNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_TypeNameComboBox.FormattingEnabled = true;
			this.m_TypeNameComboBox.Location = new System.Drawing.Point(189, 40);
			this.m_TypeNameComboBox.Name = "m_TypeNameComboBox";
			this.m_TypeNameComboBox.Size = new System.Drawing.Size(239, 21);
			this.m_TypeNameComboBox.TabIndex = 5;
			// 
			// m_TypeNameLabel
			// 
			this.m_TypeNameLabel.AutoSize = true;
			this.m_TypeNameLabel.Location = new System.Drawing.Point(12, 42);
			this.m_TypeNameLabel.Name = "m_TypeNameLabel";
			this.m_TypeNameLabel.Size = new System.Drawing.Size(92, 13);
			this.m_TypeNameLabel.TabIndex = 4;
			this.m_TypeNameLabel.Text = "Soft &Terrain Type:";
			// 
			// m_FamilyComboBox
			// 
			this.m_FamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_FamilyComboBox.FormattingEnabled = true;
			this.m_FamilyComboBox.Location = new System.Drawing.Point(189, 13);
			this.m_FamilyComboBox.Name = "m_FamilyComboBox";
			this.m_FamilyComboBox.Size = new System.Drawing.Size(239, 21);
			this.m_FamilyComboBox.TabIndex = 1;
			this.m_FamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFamilyComboBoxSelectedIndexChanged);
			// 
			// m_FamilyLabel
			// 
			this.m_FamilyLabel.AutoSize = true;
			this.m_FamilyLabel.Location = new System.Drawing.Point(12, 17);
			this.m_FamilyLabel.Name = "m_FamilyLabel";
			this.m_FamilyLabel.Size = new System.Drawing.Size(97, 13);
			this.m_FamilyLabel.TabIndex = 0;
			this.m_FamilyLabel.Text = "&Soft Terrain Family:";
			// 
			// m_ConstantElevationLabel
			// 
			this.m_ConstantElevationLabel.AutoSize = true;
			this.m_ConstantElevationLabel.Enabled = false;
			this.m_ConstantElevationLabel.Location = new System.Drawing.Point(30, 167);
			this.m_ConstantElevationLabel.Name = "m_ConstantElevationLabel";
			this.m_ConstantElevationLabel.Size = new System.Drawing.Size(54, 13);
			this.m_ConstantElevationLabel.TabIndex = 12;
			this.m_ConstantElevationLabel.Text = "Elevation:";
			// 
			// m_ConstantElevationTextBox
			// 
			this.m_ConstantElevationTextBox.Enabled = false;
			this.m_ConstantElevationTextBox.Location = new System.Drawing.Point(189, 164);
			this.m_ConstantElevationTextBox.Name = "m_ConstantElevationTextBox";
			this.m_ConstantElevationTextBox.Size = new System.Drawing.Size(100, 20);
			this.m_ConstantElevationTextBox.TabIndex = 13;
			this.m_ConstantElevationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnConstantElevationKeyDown);
			this.m_ConstantElevationTextBox.Leave += new System.EventHandler(this.OnConstantElevationTextBoxLeave);
			this.m_ConstantElevationTextBox.Enter += new System.EventHandler(this.OnElevationTextBoxEnter);
			this.m_ConstantElevationTextBox.LostFocus += new System.EventHandler(this.OnElevationTextBoxLostFocus);
			// 
			// m_MoveablePanel
			// 
			this.m_MoveablePanel.Controls.Add(this.m_CloseButton);
			this.m_MoveablePanel.Controls.Add(this.m_InsertButton);
			this.m_MoveablePanel.Location = new System.Drawing.Point(12, 308);
			this.m_MoveablePanel.Name = "m_MoveablePanel";
			this.m_MoveablePanel.Size = new System.Drawing.Size(476, 23);
			this.m_MoveablePanel.TabIndex = 19;
			// 
			// m_CloseButton
			// 
			this.m_CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_CloseButton.Location = new System.Drawing.Point(400, 0);
			this.m_CloseButton.Name = "m_CloseButton";
			this.m_CloseButton.Size = new System.Drawing.Size(76, 23);
			this.m_CloseButton.TabIndex = 1;
			this.m_CloseButton.Text = "&Cancel";
			this.m_CloseButton.UseVisualStyleBackColor = true;
			this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClick);
			// 
			// m_InsertButton
			// 
			this.m_InsertButton.Location = new System.Drawing.Point(319, 0);
			this.m_InsertButton.Name = "m_InsertButton";
			this.m_InsertButton.Size = new System.Drawing.Size(75, 23);
			this.m_InsertButton.TabIndex = 0;
			this.m_InsertButton.Text = "&Insert";
			this.m_InsertButton.UseVisualStyleBackColor = true;
			this.m_InsertButton.Click += new System.EventHandler(this.OnOKButtonClick);
			// 
			// m_CreateCopyCheckBox
			// 
			this.m_CreateCopyCheckBox.AutoSize = true;
			this.m_CreateCopyCheckBox.Location = new System.Drawing.Point(12, 213);
			this.m_CreateCopyCheckBox.Name = "m_CreateCopyCheckBox";
			this.m_CreateCopyCheckBox.Size = new System.Drawing.Size(94, 17);
			this.m_CreateCopyCheckBox.TabIndex = 15;
			this.m_CreateCopyCheckBox.Text = "Create A Copy";
			this.m_CreateCopyCheckBox.UseVisualStyleBackColor = true;
			// 
			// m_RadiusLabel
			// 
			this.m_RadiusLabel.AutoSize = true;
			this.m_RadiusLabel.Enabled = false;
			this.m_RadiusLabel.Location = new System.Drawing.Point(30, 285);
			this.m_RadiusLabel.Name = "m_RadiusLabel";
			this.m_RadiusLabel.Size = new System.Drawing.Size(43, 13);
			this.m_RadiusLabel.TabIndex = 17;
			this.m_RadiusLabel.Text = "Radius:";
			// 
			// m_RadiusTextBox
			// 
			this.m_RadiusTextBox.Enabled = false;
			this.m_RadiusTextBox.Location = new System.Drawing.Point(189, 282);
			this.m_RadiusTextBox.Name = "m_RadiusTextBox";
			this.m_RadiusTextBox.Size = new System.Drawing.Size(100, 20);
			this.m_RadiusTextBox.TabIndex = 18;
			this.m_RadiusTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRadiusKeyDown);
			this.m_RadiusTextBox.Leave += new System.EventHandler(this.OnRadiusTextBoxLeave);
			// 
			// m_NameLabel
			// 
			this.m_NameLabel.AutoSize = true;
			this.m_NameLabel.Location = new System.Drawing.Point(12, 69);
			this.m_NameLabel.Name = "m_NameLabel";
			this.m_NameLabel.Size = new System.Drawing.Size(96, 13);
			this.m_NameLabel.TabIndex = 6;
			this.m_NameLabel.Text = "Soft Terrain Name:";
			// 
			// m_NameTextBox
			// 
			this.m_NameTextBox.Location = new System.Drawing.Point(189, 67);
			this.m_NameTextBox.Name = "m_NameTextBox";
			this.m_NameTextBox.Size = new System.Drawing.Size(239, 20);
			this.m_NameTextBox.TabIndex = 7;
			// 
			// m_RelativeElevationRadioButton
			// 
			this.m_RelativeElevationRadioButton.AutoSize = true;
			this.m_RelativeElevationRadioButton.Location = new System.Drawing.Point(12, 92);
			this.m_RelativeElevationRadioButton.Name = "m_RelativeElevationRadioButton";
			this.m_RelativeElevationRadioButton.Size = new System.Drawing.Size(197, 17);
			this.m_RelativeElevationRadioButton.TabIndex = 8;
			this.m_RelativeElevationRadioButton.Text = "&Relative Elevation from Toposurface";
			this.m_RelativeElevationRadioButton.UseVisualStyleBackColor = true;
			this.m_RelativeElevationRadioButton.CheckedChanged += new System.EventHandler(this.OnElevationSelectionOptionChecked);
			// 
			// m_RelativeElevationLabel
			// 
			this.m_RelativeElevationLabel.AutoSize = true;
			this.m_RelativeElevationLabel.Enabled = false;
			this.m_RelativeElevationLabel.Location = new System.Drawing.Point(30, 118);
			this.m_RelativeElevationLabel.Name = "m_RelativeElevationLabel";
			this.m_RelativeElevationLabel.Size = new System.Drawing.Size(54, 13);
			this.m_RelativeElevationLabel.TabIndex = 9;
			this.m_RelativeElevationLabel.Text = "Elevation:";
			// 
			// m_RelativeElevationTextBox
			// 
			this.m_RelativeElevationTextBox.Enabled = false;
			this.m_RelativeElevationTextBox.Location = new System.Drawing.Point(189, 115);
			this.m_RelativeElevationTextBox.Name = "m_RelativeElevationTextBox";
			this.m_RelativeElevationTextBox.Size = new System.Drawing.Size(100, 20);
			this.m_RelativeElevationTextBox.TabIndex = 10;
			this.m_RelativeElevationTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRelativeElevationKeyDown);
			this.m_RelativeElevationTextBox.Leave += new System.EventHandler(this.OnRelativeElevationTextBoxLeave);
			// 
			// m_ConstantElevationRadioButton
			// 
			this.m_ConstantElevationRadioButton.AutoSize = true;
			this.m_ConstantElevationRadioButton.Location = new System.Drawing.Point(12, 141);
			this.m_ConstantElevationRadioButton.Name = "m_ConstantElevationRadioButton";
			this.m_ConstantElevationRadioButton.Size = new System.Drawing.Size(114, 17);
			this.m_ConstantElevationRadioButton.TabIndex = 11;
			this.m_ConstantElevationRadioButton.Text = "&Constant Elevation";
			this.m_ConstantElevationRadioButton.UseVisualStyleBackColor = true;
			this.m_ConstantElevationRadioButton.CheckedChanged += new System.EventHandler(this.OnElevationSelectionOptionChecked);
			// 
			// m_UsePanel
			// 
			this.m_UsePanel.Controls.Add(this.m_SegmentRadioButton);
			this.m_UsePanel.Controls.Add(this.m_ChainRadioButton);
			this.m_UsePanel.Location = new System.Drawing.Point(12, 190);
			this.m_UsePanel.Name = "m_UsePanel";
			this.m_UsePanel.Size = new System.Drawing.Size(476, 18);
			this.m_UsePanel.TabIndex = 14;
			// 
			// m_SegmentRadioButton
			// 
			this.m_SegmentRadioButton.AutoSize = true;
			this.m_SegmentRadioButton.Location = new System.Drawing.Point(0, 0);
			this.m_SegmentRadioButton.Name = "m_SegmentRadioButton";
			this.m_SegmentRadioButton.Size = new System.Drawing.Size(67, 17);
			this.m_SegmentRadioButton.TabIndex = 0;
			this.m_SegmentRadioButton.Text = "&Segment";
			this.m_SegmentRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_ChainRadioButton
			// 
			this.m_ChainRadioButton.AutoSize = true;
			this.m_ChainRadioButton.Checked = true;
			this.m_ChainRadioButton.Location = new System.Drawing.Point(207, 0);
			this.m_ChainRadioButton.Name = "m_ChainRadioButton";
			this.m_ChainRadioButton.Size = new System.Drawing.Size(52, 17);
			this.m_ChainRadioButton.TabIndex = 1;
			this.m_ChainRadioButton.TabStop = true;
			this.m_ChainRadioButton.Text = "&Chain";
			this.m_ChainRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_HostLineSelectionPanel
			// 
			this.m_HostLineSelectionPanel.Controls.Add(this.m_UseExistingHostLineRadioButton);
			this.m_HostLineSelectionPanel.Controls.Add(this.m_DrawHostLineRadioButton);
			this.m_HostLineSelectionPanel.Location = new System.Drawing.Point(12, 236);
			this.m_HostLineSelectionPanel.Name = "m_HostLineSelectionPanel";
			this.m_HostLineSelectionPanel.Size = new System.Drawing.Size(476, 41);
			this.m_HostLineSelectionPanel.TabIndex = 16;
			// 
			// m_UseExistingHostLineRadioButton
			// 
			this.m_UseExistingHostLineRadioButton.AutoSize = true;
			this.m_UseExistingHostLineRadioButton.Location = new System.Drawing.Point(0, 0);
			this.m_UseExistingHostLineRadioButton.Name = "m_UseExistingHostLineRadioButton";
			this.m_UseExistingHostLineRadioButton.Size = new System.Drawing.Size(146, 17);
			this.m_UseExistingHostLineRadioButton.TabIndex = 0;
			this.m_UseExistingHostLineRadioButton.Text = "&Use an Existing Host Line";
			this.m_UseExistingHostLineRadioButton.UseVisualStyleBackColor = true;
			this.m_UseExistingHostLineRadioButton.CheckedChanged += new System.EventHandler(this.OnHostLineSelectionOptionChecked);
			// 
			// m_DrawHostLineRadioButton
			// 
			this.m_DrawHostLineRadioButton.AutoSize = true;
			this.m_DrawHostLineRadioButton.Location = new System.Drawing.Point(0, 23);
			this.m_DrawHostLineRadioButton.Name = "m_DrawHostLineRadioButton";
			this.m_DrawHostLineRadioButton.Size = new System.Drawing.Size(228, 17);
			this.m_DrawHostLineRadioButton.TabIndex = 1;
			this.m_DrawHostLineRadioButton.Text = "&Draw Host Line (Click Escape to Complete)";
			this.m_DrawHostLineRadioButton.UseVisualStyleBackColor = true;
			this.m_DrawHostLineRadioButton.CheckedChanged += new System.EventHandler(this.OnHostLineSelectionOptionChecked);
			// 
			// m_PickInRevitButton
			// 
			this.m_PickInRevitButton.Enabled = false;
			this.m_PickInRevitButton.Image = ((System.Drawing.Image)(resources.GetObject("m_PickInRevitButton.Image")));
			this.m_PickInRevitButton.Location = new System.Drawing.Point(464, 12);
			this.m_PickInRevitButton.Name = "m_PickInRevitButton";
			this.m_PickInRevitButton.Size = new System.Drawing.Size(24, 20);
			this.m_PickInRevitButton.TabIndex = 3;
			this.m_PickInRevitButton.TabStop = false;
			this.m_PickInRevitButton.UseVisualStyleBackColor = true;
			this.m_PickInRevitButton.Click += new System.EventHandler(this.OnPickInRevitButtonClick);
			// 
			// LocateSiteComponentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(500, 343);
			this.Controls.Add(this.m_PickInRevitButton);
			this.Controls.Add(this.m_HostLineSelectionPanel);
			this.Controls.Add(this.m_UsePanel);
			this.Controls.Add(this.m_ConstantElevationRadioButton);
			this.Controls.Add(this.m_RelativeElevationLabel);
			this.Controls.Add(this.m_RelativeElevationTextBox);
			this.Controls.Add(this.m_RelativeElevationRadioButton);
			this.Controls.Add(this.m_NameLabel);
			this.Controls.Add(this.m_NameTextBox);
			this.Controls.Add(this.m_RadiusLabel);
			this.Controls.Add(this.m_RadiusTextBox);
			this.Controls.Add(this.m_CreateCopyCheckBox);
			this.Controls.Add(this.m_MoveablePanel);
			this.Controls.Add(this.m_ConstantElevationLabel);
			this.Controls.Add(this.m_ConstantElevationTextBox);
			this.Controls.Add(this.m_LoadFamilyButton);
			this.Controls.Add(this.m_TypeNameComboBox);
			this.Controls.Add(this.m_TypeNameLabel);
			this.Controls.Add(this.m_FamilyComboBox);
			this.Controls.Add(this.m_FamilyLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LocateSiteComponentForm";
			this.Text = "Locate Soft Terrain";
			this.Shown += new System.EventHandler(this.OnLocateSiteComponentFormShown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLocateSiteComponentClosing);
			this.m_MoveablePanel.ResumeLayout(false);
			this.m_UsePanel.ResumeLayout(false);
			this.m_UsePanel.PerformLayout();
			this.m_HostLineSelectionPanel.ResumeLayout(false);
			this.m_HostLineSelectionPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
			this.AcceptButton = this.m_InsertButton;
			this.CancelButton = this.m_CloseButton;
		}
  }
}
