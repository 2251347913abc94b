/*
 * A modal dialog that gathers the choices for placing a parking lot site component: family and
 * type, placement name, whether to create a copy, and whether to use an existing host line or draw
 * one with a radius. The constructor reads the document's length format options and units from the
 * SiteComponentCreation buffer. InitializeControls then restores the last-used values from the
 * application settings, some of them keyed by the document path. Choosing a family rebinds the
 * type list, and the load button can add a family file to the document inside the buffer's
 * transaction and rebuild both lists. Insert validates the fields, saves the settings and closes
 * with OK, after which the caller reads the public properties.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;

namespace DraviLix
{
	public class LocateSiteParkingLotComponentForm : BaseDialog
	{
		/// <summary>
		/// The document's units, used with UT_Length for every conversion of radius text to and
		/// from a number.
		/// </summary>
		Units m_Units;
		const UnitType m_LengthUnitType = UnitType.UT_Length;
		const UnitType m_AngularUnitType = UnitType.UT_Angle;
		/// <summary>
		/// The buffer shared with the caller: it supplies the document, the family list, the
		/// transaction container and the placement-name numbering helpers.
		/// </summary>
		private SiteComponentCreation m_dataBuffer;
		/// <summary>
		/// Assigned only in SaveSettings, so Type stays null unless Insert passed validation.
		/// </summary>
		private FamilySymbol m_CurType;		
		private FormatOptions m_FormatOptions;
		private DisplayUnit m_DisplayUnitSystem;
		/// <summary>
		/// Falls back to UST_NONE when reading the unit symbol throws, so the radius is then
		/// formatted without a symbol.
		/// </summary>
		private UnitSymbolType m_UnitSymbolType;
		private DecimalSymbol m_DecimalSymbolType;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_LoadFamilyButton;
		private System.Windows.Forms.ComboBox m_TypeNameComboBox;
		private System.Windows.Forms.Label m_TypeNameLabel;
		private System.Windows.Forms.ComboBox m_FamilyComboBox;
		private System.Windows.Forms.Label m_FamilyLabel;
		private System.Windows.Forms.Panel m_MoveablePanel;
		private System.Windows.Forms.Button m_CloseButton;
		private System.Windows.Forms.Button m_InsertButton;
		private System.Windows.Forms.Label m_RadiusLabel;
		private System.Windows.Forms.TextBox m_RadiusTextBox;
		private System.Windows.Forms.Label m_NameLabel;
		private System.Windows.Forms.TextBox m_NameTextBox;
		private System.Windows.Forms.Panel m_HostLineSelectionPanel;
		private System.Windows.Forms.RadioButton m_UseExistingHostLineRadioButton;
		private System.Windows.Forms.RadioButton m_DrawHostLineRadioButton;
		private System.Windows.Forms.CheckBox m_CreateCopyCheckBox;

		public bool ExistingHostLineChecked
		{
			get { return this.m_UseExistingHostLineRadioButton.Checked; }
		}

		/// <summary>
		/// The radius is 0 when an existing host line is chosen and also when the text box is
		/// empty; otherwise the text is parsed in the document's length units.
		/// </summary>
		public double Radius
		{
			get 
			{
				if (this.m_UseExistingHostLineRadioButton.Checked)
					return 0.0;

				double radiusValue = 0.0;
				if (m_RadiusTextBox.Text != string.Empty)
					RevitGeometry.Units_ConvertStringToDouble(this.m_RadiusTextBox.Text, m_Units, UnitType.UT_Length, ref radiusValue);	
				
				return radiusValue;
			}
		}

		public bool CreateCopyChecked
		{
			get { return this.m_CreateCopyCheckBox.Checked; }
		}

		public FamilySymbol Type
		{
			get { return m_CurType; }
		}

		public string SitePlacementName
		{
			get { return m_NameTextBox.Text; }
		}

		/// <summary>
		/// The order matters here: InitializeComponent must create the controls before SetStrings
		/// and InitializeControls touch them, and the format options, units and symbol type must be
		/// read before InitializeControls formats the stored radius.
		/// </summary>
		public LocateSiteParkingLotComponentForm(SiteComponentCreation dataBuffer)
		{
			InitializeComponent();
			// set UI strings
			SetStrings();
			// set the tool tip
			EPToolTip.SetToolTip(this.m_LoadFamilyButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));
			// turn on contextual help
			ContextualHelpID = "HID_SDparkinglotCreate";

			m_dataBuffer = dataBuffer;
			// get format options
			m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
			// get display system
			m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
			// get units
			m_Units = m_dataBuffer.Document.GetUnits();
			// attempt to get long digit unit symbol, if an error happens, resort to short digit symbols
			try
			{
				m_UnitSymbolType = m_FormatOptions.UnitSymbol;
			}
			catch(Autodesk.Revit.Exceptions.InvalidOperationException)
			{
				m_UnitSymbolType = UnitSymbolType.UST_NONE;
			}
			// get decimal symbol type
			m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;
			// initialize controls
			InitializeControls();
		}

		/// <summary>
		/// Replaces the designer's default texts with localized resource strings, using the keys
		/// exactly as they stand.
		/// </summary>
		private void SetStrings()
		{
			this.Text = EPShared.LocalRM.GetString("LocateParkingLotDialog");
			this.m_FamilyLabel.Text = EPShared.LocalRM.GetString("AMP_ParkingLotFamilyDialog");
			this.m_TypeNameLabel.Text = EPShared.LocalRM.GetString("Par_AMP_kingLotTypeDialog");
			this.m_NameLabel.Text = EPShared.LocalRM.GetString("Parki_AMP_ngLotNameDialog");
			this.m_CreateCopyCheckBox.Text = EPShared.LocalRM.GetString("Create_AMP_ACopyDialog");
			this.m_UseExistingHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_UseExistingHostLineDialog");
			this.m_DrawHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_DrawHostLineDialog");
			this.m_RadiusLabel.Text = EPShared.LocalRM.GetString("AMP_RadiusDialog");
			this.m_InsertButton.Text = EPShared.LocalRM.GetString("AMP_InsertDialog");
			this.m_CloseButton.Text = EPShared.LocalRM.GetString("AMP_CloseDialog");
			
		}

		/// <summary>
		/// This methods will initialize all the controls in the dialog
		/// </summary>
		private void InitializeControls()
		{
			// These three locals are reused by several setting lookups. Each lookup returns false
			// when nothing is stored, and the code then keeps the default it set just before.
			int intValue = 0;
			double doubleValue = 0.0;
			string stringValue = string.Empty;	

			// set the last position
			GetDialogPosition();	

			// init
			this.m_UseExistingHostLineRadioButton.Checked = true;
			// retrieve the setting for the host line selection options
			if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateParkingLotHostLineSelectionOption", ref intValue))
			{
				// SaveSettings writes 0 for an existing host line and 1 for drawing, so any
				// non-zero value selects drawing.
				if (intValue == 0)
					this.m_UseExistingHostLineRadioButton.Checked = true;
				else
					this.m_DrawHostLineRadioButton.Checked = true;
			}

			// retrieve the radius
			if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateParkingLotRadius", ref doubleValue))
				doubleValue = 0.0;

			// A stored radius, or 0 when none is stored, is shown in the document's display units
			// and accuracy, the same format FormatRadiusValue produces after editing.
			RevitGeometry.Units_ConvertDoubleToString(doubleValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringValue, true);
			this.m_RadiusTextBox.Text = stringValue;

			// The box is cleared first so that a missing setting leaves it off; any non-zero
			// stored value checks it.
			this.m_CreateCopyCheckBox.Checked = false;
			// get whether to create a visible copy
			if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateParkingLotCreateVisibleCopy", ref intValue))
				this.m_CreateCopyCheckBox.Checked = Convert.ToBoolean(intValue);

			// initialize the Site component family drop down box			
			this.m_FamilyComboBox.DataSource = this.m_dataBuffer.FamilyList;
			// Binding the family list changes the selection, and
			// OnFamilyComboBoxSelectedIndexChanged then fills the type combo box. For this reason
			// the family must be restored before the type, so the type search runs over the
			// restored family's types.
			this.m_FamilyComboBox.DisplayMember = "FamilyName";

			// verify if the current setting is available again the current loaded family names, if it is, restore
			if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateParkingLotFamilyName", ref stringValue))
			{
				FamilyContainer familyContainer = null;
				// The match is case-insensitive and the first match wins. When no name matches,
				// the selection made by binding stays.
				for (int i = 0; i < m_FamilyComboBox.Items.Count; i++)
				{
					familyContainer = m_FamilyComboBox.Items[i] as FamilyContainer;
					if (familyContainer != null)
					{
						if (string.Compare(familyContainer.FamilyName, stringValue, true) == 0)
						{
							m_FamilyComboBox.SelectedIndex = i;
							break;
						}
					}
				}
			}

			// verify if the current setting is available again the current loaded family symbols, if it is, restore
			if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateParkingLotTypeName", ref stringValue))
			{
				FamilySymbol familySymbol = null;
				// Only the types of the family that is currently selected are searched.
				for (int i = 0; i < m_TypeNameComboBox.Items.Count; i++)
				{
					familySymbol = m_TypeNameComboBox.Items[i] as FamilySymbol;
					if (familySymbol != null)
					{
						if (string.Compare(familySymbol.Name, stringValue, true) == 0)
						{
							m_TypeNameComboBox.SelectedIndex = i;
							break;
						}
					}
				}
			}

			// initialize the name - look up the current family name
			string siteComponentNameWithoutSeperator = string.Empty;
			// The name is stored without its numeric suffix and falls back to the selected
			// family's name. For example, a stored "Lot" for which FindPlacementStartingNumberName
			// reports 3 becomes "Lot" plus NUMMERIC_SEPERATOR plus "3"; if no number is found, the
			// bare name is used.
			if (!ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateParkingLotName", ref siteComponentNameWithoutSeperator))
			{
				// didn't finding anything, set this to the family name
				FamilyContainer familyContainer = m_FamilyComboBox.SelectedItem as FamilyContainer; 
				if ((familyContainer != null) && (familyContainer.FamilyName != string.Empty))
					siteComponentNameWithoutSeperator = familyContainer.FamilyName;
			}
			if (m_dataBuffer.FindPlacementStartingNumberName(siteComponentNameWithoutSeperator, ref intValue))
				this.m_NameTextBox.Text = siteComponentNameWithoutSeperator + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(intValue);
			else
				this.m_NameTextBox.Text = siteComponentNameWithoutSeperator;
		}

		/// <summary>
		/// This is called only after ValidateFields has passed, so a type is selected and
		/// m_CurType.Name can be read. The radius is written only when its text parses. The family,
		/// type and name settings are keyed by document path.
		/// </summary>
		private void SaveSettings()
		{
			// get the selected type
			m_CurType = m_TypeNameComboBox.SelectedItem as FamilySymbol;

			int intValue = 0;
			if (this.m_UseExistingHostLineRadioButton.Checked)
				intValue = 0;
			else
				intValue = 1;
			ApplicationUtility.Settings.eplSetE_SetSetting("LocateParkingLotHostLineSelectionOption", intValue);

			double doubleValue = 0.0;
			if (RevitGeometry.Units_ConvertStringToDouble(this.m_RadiusTextBox.Text, m_Units, UnitType.UT_Length, ref doubleValue, false))
				ApplicationUtility.Settings.eplSetE_SetSetting("LocateParkingLotRadius", doubleValue);

			FamilyContainer familyContainer = m_FamilyComboBox.SelectedItem as FamilyContainer;
			if (familyContainer != null)
				ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateParkingLotFamilyName", familyContainer.FamilyName);
			ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateParkingLotTypeName", m_CurType.Name);
			ApplicationUtility.Settings.eplSetE_SetSetting("LocateParkingLotCreateVisibleCopy", Convert.ToInt32(this.m_CreateCopyCheckBox.Checked));
			// The name is saved without its numeric suffix so that the next dialog can work out a
			// fresh number from it.
			ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateParkingLotName", m_dataBuffer.GetSitePlacementNameWithoutSeperator(m_NameTextBox.Text));
		}

		/// <summary>
		/// The type combo box is rebound to the selected family's symbols; a null selection leaves
		/// the previous list in place.
		/// </summary>
		private void OnFamilyComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			FamilyContainer familyContainer = this.m_FamilyComboBox.SelectedItem as FamilyContainer;
			if (familyContainer != null)
			{
				this.m_TypeNameComboBox.DataSource = familyContainer.FamilySymbolList;
				this.m_TypeNameComboBox.DisplayMember = "Name";
			}
		}

		/// <summary>
		/// The family count is taken before loading so that the end of the method can tell whether
		/// the load added a family.
		/// </summary>
		private void OnLoadFamilyButtonClick(object sender, EventArgs e)
		{		
			int previousFamilyCount = m_FamilyComboBox.Items.Count;
			using(OpenFileDialog openFileDlg = new OpenFileDialog())
			{
				Document document = null;
				string libraryPath = string.Empty;
				FamilyContainer selectedFamilyContainer = null;
				Family loadedFamily = null;
				bool success = false;

				openFileDlg.Title = EPShared.LocalRM.GetString("PleaseSelectParkingLotFamilyFileMessage");
				openFileDlg.RestoreDirectory	= true;
				openFileDlg.Filter				= ApplicationUtility.GetString("FamilyFilePickerFilter");
				// get the library folder.
				if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref libraryPath) == 0)
					openFileDlg.InitialDirectory = libraryPath;
				success = false;		
				// keep opening the file manager if init failed and the user didn't cancel the open action
				DialogResult result = DialogResult.OK;
				// The file picker reopens after a failed load and stops on Cancel or on the break
				// that follows a completed attempt.
				while(result != DialogResult.Cancel)
				{
					result = openFileDlg.ShowDialog();
					if (result != DialogResult.Cancel)
					{
						try
						{
							// open the family							
							string tranName		 = EPShared.LocalRM.GetString("LoadParkingLotFamilyTransaction");
							m_dataBuffer.TransactionContainer.Start(tranName + openFileDlg.SafeFileName);
							// A property can't be passed by ref in C#, so the container is copied
							// to a local and then assigned back, in case LoadFamily replaced it.
							TransactionContainer tc = m_dataBuffer.TransactionContainer;
							success = RevitUtility.LoadFamily(m_dataBuffer.Document, openFileDlg.FileName, out loadedFamily, true, ref tc);
							m_dataBuffer.TransactionContainer = tc;
							string siteComponentNameWithoutSeperator = string.Empty;
							// A non-null family means a new load, so the transaction is committed.
							// Otherwise the transaction is rolled back and the chosen file is
							// compared with the path of each family already in the document.
							if (loadedFamily != null)
							{
								m_dataBuffer.TransactionContainer.Commit();
								// set the site family name
								siteComponentNameWithoutSeperator = loadedFamily.Name;
							}
							else
							{
								// no need to commit the transaction since no document was opened
								// verify if the file is already loaded previously and use that file
								m_dataBuffer.TransactionContainer.Rollback();	
								bool found = false;
								int currentIndex = 0;
								foreach (FamilyContainer familyContainer in m_dataBuffer.FamilyList)
								{
									// Each family is opened through its first symbol, so each
									// container is expected to hold at least one symbol. The
									// opened family document is closed without saving.
									document = m_dataBuffer.Document.EditFamily(familyContainer.FamilySymbolList[0].Family);
									string familyPath = (document != null) ? document.PathName : null;
									if (document != null)
										document.Close(false);
									if ((familyPath != null) && string.Compare(familyPath, openFileDlg.FileName, true) == 0)
									{
										siteComponentNameWithoutSeperator= familyContainer.FamilyName;										
										found = true;
										break;
									}
									// currentIndex matches the combo box index because the combo
									// box is bound to this same FamilyList.
									currentIndex++;
								}
								if (found)
									m_FamilyComboBox.SelectedIndex = currentIndex;
							}
							int siteComponentNameNumber = 0;
							bool findSiteComponentNumber = false;
							// The placement name is rebuilt from the new or matched family name;
							// if no family matched, the base name is empty.
							findSiteComponentNumber = m_dataBuffer.FindPlacementStartingNumberName(siteComponentNameWithoutSeperator, ref siteComponentNameNumber);
							if (findSiteComponentNumber)
								m_NameTextBox.Text = siteComponentNameWithoutSeperator + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(siteComponentNameNumber);
							else
								m_NameTextBox.Text = siteComponentNameWithoutSeperator;
							// loading was either successful or the user selected a previously loaded family file, no need to keep asking
							break;
						}
						catch(System.Runtime.InteropServices.SEHException)
						{
							// no need to commit the transaction since no document was opened
							m_dataBuffer.TransactionContainer.Rollback();
							// After the error the loop reopens the picker, so the user can choose
							// another file.
							success = false;
							string message = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
							// keep going
							RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
						}
					}
				}
				// if no load happened and a new family was not chosen, warn the user
				if (!success)
				{
					// If the user cancels at once, success stays false. A warning then appears
					// only when the dialog had no families at all, and the lists are not rebuilt.
					if (previousFamilyCount == 0)
					{
						string message = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
						RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);						
					}
					return;
				}
				// The buffer's lists are rebuilt first and then rebound, so the combo box shows
				// the newly loaded family.
				m_dataBuffer.PopulateFamilyAndSymbolLists();
				// reload the family list
				m_FamilyComboBox.DataSource = m_dataBuffer.FamilyList;
				m_FamilyComboBox.DisplayMember = "FamilyName";
				// select the newly loaded family only if a new family was loaded
				if (loadedFamily != null)
				{
					for (int i = 0; i < m_FamilyComboBox.Items.Count; i++)
					{
						selectedFamilyContainer = m_FamilyComboBox.Items[i] as FamilyContainer;
						if (selectedFamilyContainer != null)
						{
							if (string.Compare(selectedFamilyContainer.FamilyName, loadedFamily.Name, true) == 0)
							{
								m_FamilyComboBox.SelectedIndex = i;
								break;
							}
						}
					}
				}
				// warn the user if the number of loaded families did not change
				if (m_FamilyComboBox.Items.Count == previousFamilyCount)
				{
					string message = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
					RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);					
				}
			}	
		}

		private void OnOKButtonClick(object sender, EventArgs e)
		{	
			// Nothing is saved and the dialog stays open when any check fails; ValidateFields has
			// already shown the message.
			if (ValidateFields())
			{
				// save settings
				SaveSettings();		
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void OnCloseButtonClick(object sender, EventArgs e)
		{
			// The form result is Cancel, so the caller's public properties must not be relied on.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void OnHostLineSelectionOptionChecked(object sender, EventArgs e)
		{
		    // Both radio buttons are wired to this handler, which fires for the button being
		    // unchecked as well as the one being checked. The radius controls are enabled only
		    // while drawing is chosen.
		    m_RadiusLabel.Enabled = this.m_DrawHostLineRadioButton.Checked;
			m_RadiusTextBox.Enabled = this.m_DrawHostLineRadioButton.Checked;
		}

		/// <summary>
		/// The checks run in order and the first failure shows its message and returns false. Only
		/// the name checks move focus back to the name box.
		/// </summary>
		private bool ValidateFields()
		{
			// validate the combo boxes first
			if (m_TypeNameComboBox.SelectedItem == null)
			{
				RevitMessageBox.Show(EPShared.LocalRM.GetString("IncorrectFamilySymbolMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
				return false;
			}

			// now validate the component name
			if (string.IsNullOrEmpty(m_NameTextBox.Text))
			{								
				RevitMessageBox.Show(EPShared.LocalRM.GetString("Specify_Message") + EPShared.LocalRM.GetString("ParkingLotString") + EPShared.LocalRM.GetString("NameString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
				this.m_NameTextBox.Focus();
				return false;
			}
			
			// A name such as " Lot" or "Lot " is rejected. Spaces inside the name are allowed.
			if( this.m_NameTextBox.Text.StartsWith(" ") || this.m_NameTextBox.Text.EndsWith(" ") )
			{
				RevitMessageBox.Show( EPShared.LocalRM.GetString("ParkingLotString") + " " + EPShared.LocalRM.GetString("NameString") + EPShared.LocalRM.GetString("_LeadingAndTrailingSpacesMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
				this.m_NameTextBox.Focus();
				return false;
			}			
			
			// A name already used by an existing placement is rejected, so each placement name
			// stays unique.
			if (m_dataBuffer.FindPlacementName(this.m_NameTextBox.Text))
			{
				RevitMessageBox.Show(EPShared.LocalRM.GetString("MassingFamilyNameAlreadyUsedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);											
				this.m_NameTextBox.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Parsed text is normalized to the display format; for example, typing 10 is rewritten
		/// with the document's units and accuracy. A negative value clears the box after an error.
		/// Text that does not parse is left unchanged and keeps the focus.
		/// </summary>
		private void FormatRadiusValue()
		{
			double radiusValue = 0.0;
			string stringValue = string.Empty;
			if (RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, UnitType.UT_Length, ref radiusValue))
			{
				if (radiusValue < 0.0)
				{
					RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusValueString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
					m_RadiusTextBox.Text = string.Empty;
					return;
				}
				RevitGeometry.Units_ConvertDoubleToString(radiusValue, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref stringValue, true);
				m_RadiusTextBox.Text = stringValue;
				return;
			}
			m_RadiusTextBox.Focus();
		}

		private void OnRadiusKeyDown(object sender, KeyEventArgs e)
		{
			// Only the plain Return key reformats here; leaving the box reformats through
			// OnRadiusTextBoxLeave.
			if (e.KeyData == Keys.Return)
				FormatRadiusValue();
		}
		private void OnRadiusTextBoxLeave(object sender, EventArgs e)
		{
			FormatRadiusValue();
		}

		private void OnLocateSiteComponentClosing(object sender, FormClosingEventArgs e)
		{
			// The dialog position is stored on every close, whether the user clicked Insert or
			// Cancel.
			SetDialogPosition();
		}

		public void ResetSiteComponentName()
		{
			// The current numeric suffix is stripped and the next free number is looked up again,
			// so the name keeps following the numbering after placements change.
			string newName = m_dataBuffer.GetSitePlacementNameWithoutSeperator(m_NameTextBox.Text);
			int extractedNumber = 0;
			if (m_dataBuffer.FindPlacementStartingNumberName(newName, ref extractedNumber))
				m_NameTextBox.Text = newName + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(extractedNumber);
			else
				m_NameTextBox.Text = newName;
		}

		/// <summary>
		/// Releases the designer component container, if one was created, before the base dialog
		/// disposes.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The radius controls start disabled, and InitializeControls checking a
		/// radio button fires OnHostLineSelectionOptionChecked, which enables or disables them.
		/// AcceptButton makes Enter run OnOKButtonClick, and CancelButton makes Escape act as the
		/// Cancel button.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_LoadFamilyButton = new System.Windows.Forms.Button();
			this.m_TypeNameComboBox = new System.Windows.Forms.ComboBox();
			this.m_TypeNameLabel = new System.Windows.Forms.Label();
			this.m_FamilyComboBox = new System.Windows.Forms.ComboBox();
			this.m_FamilyLabel = new System.Windows.Forms.Label();
			this.m_MoveablePanel = new System.Windows.Forms.Panel();
			this.m_CloseButton = new System.Windows.Forms.Button();
			this.m_InsertButton = new System.Windows.Forms.Button();
			this.m_RadiusLabel = new System.Windows.Forms.Label();
			this.m_RadiusTextBox = new System.Windows.Forms.TextBox();
			this.m_NameLabel = new System.Windows.Forms.Label();
			this.m_NameTextBox = new System.Windows.Forms.TextBox();
			this.m_HostLineSelectionPanel = new System.Windows.Forms.Panel();
			this.m_UseExistingHostLineRadioButton = new System.Windows.Forms.RadioButton();
			this.m_DrawHostLineRadioButton = new System.Windows.Forms.RadioButton();
			this.m_CreateCopyCheckBox = new System.Windows.Forms.CheckBox();
			this.m_MoveablePanel.SuspendLayout();
			this.m_HostLineSelectionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_LoadFamilyButton
			// 
			this.m_LoadFamilyButton.Location = new System.Drawing.Point(464, 11);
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
			this.m_TypeNameComboBox.Location = new System.Drawing.Point(219, 39);
			this.m_TypeNameComboBox.Name = "m_TypeNameComboBox";
			this.m_TypeNameComboBox.Size = new System.Drawing.Size(239, 21);
			this.m_TypeNameComboBox.TabIndex = 4;
			// 
			// m_TypeNameLabel
			// 
			this.m_TypeNameLabel.AutoSize = true;
			this.m_TypeNameLabel.Location = new System.Drawing.Point(12, 42);
			this.m_TypeNameLabel.Name = "m_TypeNameLabel";
			this.m_TypeNameLabel.Size = new System.Drawing.Size(91, 13);
			this.m_TypeNameLabel.TabIndex = 3;
			this.m_TypeNameLabel.Text = "Parking Lot Type:";
			// 
			// m_FamilyComboBox
			// 
			this.m_FamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_FamilyComboBox.FormattingEnabled = true;
			this.m_FamilyComboBox.Location = new System.Drawing.Point(219, 12);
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
			this.m_FamilyLabel.Size = new System.Drawing.Size(96, 13);
			this.m_FamilyLabel.TabIndex = 0;
			this.m_FamilyLabel.Text = "&Parking Lot Family:";
			// 
			// m_MoveablePanel
			// 
			this.m_MoveablePanel.Controls.Add(this.m_CloseButton);
			this.m_MoveablePanel.Controls.Add(this.m_InsertButton);
			this.m_MoveablePanel.Location = new System.Drawing.Point(12, 187);
			this.m_MoveablePanel.Name = "m_MoveablePanel";
			this.m_MoveablePanel.Size = new System.Drawing.Size(476, 23);
			this.m_MoveablePanel.TabIndex = 11;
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
			// m_RadiusLabel
			// 
			this.m_RadiusLabel.AutoSize = true;
			this.m_RadiusLabel.Enabled = false;
			this.m_RadiusLabel.Location = new System.Drawing.Point(30, 164);
			this.m_RadiusLabel.Name = "m_RadiusLabel";
			this.m_RadiusLabel.Size = new System.Drawing.Size(43, 13);
			this.m_RadiusLabel.TabIndex = 9;
			this.m_RadiusLabel.Text = "Radius:";
			// 
			// m_RadiusTextBox
			// 
			this.m_RadiusTextBox.Enabled = false;
			this.m_RadiusTextBox.Location = new System.Drawing.Point(219, 161);
			this.m_RadiusTextBox.Name = "m_RadiusTextBox";
			this.m_RadiusTextBox.Size = new System.Drawing.Size(100, 20);
			this.m_RadiusTextBox.TabIndex = 10;
			this.m_RadiusTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRadiusKeyDown);
			this.m_RadiusTextBox.Leave += new System.EventHandler(this.OnRadiusTextBoxLeave);
			// 
			// m_NameLabel
			// 
			this.m_NameLabel.AutoSize = true;
			this.m_NameLabel.Location = new System.Drawing.Point(12, 69);
			this.m_NameLabel.Name = "m_NameLabel";
			this.m_NameLabel.Size = new System.Drawing.Size(95, 13);
			this.m_NameLabel.TabIndex = 5;
			this.m_NameLabel.Text = "Parking Lot &Name:";
			// 
			// m_NameTextBox
			// 
			this.m_NameTextBox.Location = new System.Drawing.Point(219, 66);
			this.m_NameTextBox.Name = "m_NameTextBox";
			this.m_NameTextBox.Size = new System.Drawing.Size(239, 20);
			this.m_NameTextBox.TabIndex = 6;
			// 
			// m_HostLineSelectionPanel
			// 
			this.m_HostLineSelectionPanel.Controls.Add(this.m_UseExistingHostLineRadioButton);
			this.m_HostLineSelectionPanel.Controls.Add(this.m_DrawHostLineRadioButton);
			this.m_HostLineSelectionPanel.Location = new System.Drawing.Point(15, 115);
			this.m_HostLineSelectionPanel.Name = "m_HostLineSelectionPanel";
			this.m_HostLineSelectionPanel.Size = new System.Drawing.Size(476, 41);
			this.m_HostLineSelectionPanel.TabIndex = 8;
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
			// m_CreateCopyCheckBox
			// 
			this.m_CreateCopyCheckBox.AutoSize = true;
			this.m_CreateCopyCheckBox.Location = new System.Drawing.Point(15, 92);
			this.m_CreateCopyCheckBox.Name = "m_CreateCopyCheckBox";
			this.m_CreateCopyCheckBox.Size = new System.Drawing.Size(94, 17);
			this.m_CreateCopyCheckBox.TabIndex = 7;
			this.m_CreateCopyCheckBox.Text = "Create A Copy";
			this.m_CreateCopyCheckBox.UseVisualStyleBackColor = true;
			// 
			// LocateSiteParkingLotComponentForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(493, 222);
			this.Controls.Add(this.m_CreateCopyCheckBox);
			this.Controls.Add(this.m_HostLineSelectionPanel);
			this.Controls.Add(this.m_NameLabel);
			this.Controls.Add(this.m_NameTextBox);
			this.Controls.Add(this.m_RadiusLabel);
			this.Controls.Add(this.m_RadiusTextBox);
			this.Controls.Add(this.m_MoveablePanel);
			this.Controls.Add(this.m_LoadFamilyButton);
			this.Controls.Add(this.m_TypeNameComboBox);
			this.Controls.Add(this.m_TypeNameLabel);
			this.Controls.Add(this.m_FamilyComboBox);
			this.Controls.Add(this.m_FamilyLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LocateSiteParkingLotComponentForm";
			this.Text = "Locate Parking Lot";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLocateSiteComponentClosing);
			this.m_MoveablePanel.ResumeLayout(false);
			this.m_HostLineSelectionPanel.ResumeLayout(false);
			this.m_HostLineSelectionPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
			this.AcceptButton = this.m_InsertButton;
			this.CancelButton = this.m_CloseButton;
		}
	}
}
