/*
 * Dialog that collects the options for placing a curb: family and type, the curb name, segment or
 * chain mode, whether to use an existing host line or draw one, a radius for drawn lines, and a
 * copy flag. The constructor caches the document's length formatting and then restores the
 * last-used choices from persisted settings, some of them keyed by the document path. The family
 * combo drives the type combo. Insert validates the fields, writes the choices back to settings
 * and closes with OK, and the read-only properties then expose the selections. The load button
 * brings a family file into the document inside a transaction and rebinds the lists.
 */
using System;
using System.Windows.Forms;
using SITES.Utilities;
using Autodesk.Revit.DB;

namespace DraviLix
{
    public partial class LocateSiteCurbComponentForm : BaseDialog
    {
        private const UnitType m_LengthUnitType = UnitType.UT_Length;
        private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
        private const UnitType m_AngularUnitType = UnitType.UT_Angle;

        private Units m_Units;
        private SiteComponentCreation m_dataBuffer;
        private FamilySymbol m_CurType;
        /// <summary>
        /// Length format options from the document, used both to turn the stored radius into
        /// display text and to reformat the radius box after edits.
        /// </summary>
        private FormatOptions m_FormatOptions;
        private DisplayUnit m_DisplayUnitSystem;
        /// <summary>
        /// Unit symbol passed to the radius formatting; it falls back to UST_NONE when the format
        /// options cannot supply one.
        /// </summary>
        private UnitSymbolType m_UnitSymbolType;
        private DecimalSymbol m_DecimalSymbolType;

        /// <summary>
        /// The order matters: controls must exist before the localized text and tooltip are set,
        /// and every unit field must be cached before InitializeControls, because it formats the
        /// radius with them.
        /// </summary>
        public LocateSiteCurbComponentForm(SiteComponentCreation dataBuffer)
        {
            InitializeComponent();

            SetStrings();
            EPToolTip.SetToolTip(m_LoadFamilyButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));

            ContextualHelpID = "HID_SDcurbCreate";
            m_dataBuffer = dataBuffer;
            m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(m_LengthUnitType);
            m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
            m_Units = m_dataBuffer.Document.GetUnits();
            
            // Reading UnitSymbol can throw InvalidOperationException; catching it keeps the dialog
            // usable and formats the radius with no symbol instead.
            try
            {
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }
            
            m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;

            InitializeControls();
        }

        /// <summary>
        /// Replaces the designer's default captions with strings from the localized resource
        /// manager, so the texts in InitializeComponent are only placeholders.
        /// </summary>
        private void SetStrings()
        {
            Text = EPShared.LocalRM.GetString("LocateCurbDialog");

            m_FamilyLabel.Text = EPShared.LocalRM.GetString("AMP_CurbFamilyDialog");
            m_TypeNameLabel.Text = EPShared.LocalRM.GetString("CurbT_AMP_ypeDialog");
            m_NameLabel.Text = EPShared.LocalRM.GetString("CurbNa_AMP_meDialog");
            m_SegmentRadioButton.Text = EPShared.LocalRM.GetString("AMP_SegmentDialog");
            m_ChainRadioButton.Text = EPShared.LocalRM.GetString("AMP_ChainDialog");
            m_CreateCopyCheckBox.Text = EPShared.LocalRM.GetString("Create_AMP_ACopyDialog");
            m_UseExistingHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_UseExistingHostLineDialog");
            m_DrawHostLineRadioButton.Text = EPShared.LocalRM.GetString("AMP_DrawHostLineDialog");
            m_RadiusLabel.Text = EPShared.LocalRM.GetString("AMP_RadiusDialog");
            m_InsertButton.Text = EPShared.LocalRM.GetString("AMP_InsertDialog");
            m_CloseButton.Text = EPShared.LocalRM.GetString("AMP_CloseDialog");
        }

        private void InitializeControls()
        {
            int number = 0;
            double dRadius = 0.00;
            string strBuf = string.Empty;

            GetDialogPosition();

            // Checked by default so a missing setting still leaves one host-line option selected.
            // The designer leaves both radio buttons unchecked, so this raises CheckedChanged, and
            // OnHostLineSelectionOptionChecked then sets whether the radius controls are enabled.
            m_UseExistingHostLineRadioButton.Checked = true;

            // A stored value of 0 means the existing host line; any other value selects drawing.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateCurbHostLineSelectionOption", ref number))
            {
                if (number == 0)
                {
                    m_UseExistingHostLineRadioButton.Checked = true;
                }
                else
                {
                    m_DrawHostLineRadioButton.Checked = true;
                }
            }
            
            // With no stored radius, 0 is used, which ValidateFields accepts as a valid radius.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("LocateCurbRadius", ref dRadius))
            {
                dRadius = 0.00;
            }

            // Shows the stored radius, which is the value SaveSettings wrote, in the document's
            // length display units and accuracy.
            RevitGeometry.Units_ConvertDoubleToString(dRadius, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strBuf, true);
            m_RadiusTextBox.Text = strBuf;
            m_CreateCopyCheckBox.Checked = false;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateCurbCreateVisibleCopy", ref number))
            {
                // Convert.ToBoolean maps 0 to unchecked and any other stored integer to checked.
                m_CreateCopyCheckBox.Checked = Convert.ToBoolean(number);
            }

            //fill family combobox with family names
            m_FamilyComboBox.DataSource = m_dataBuffer.FamilyList;
            // Binding the data source normally selects the first family, which fills the type list
            // through OnFamilyComboBoxSelectedIndexChanged; the remembered-type lookup below needs
            // that list to be filled.
            m_FamilyComboBox.DisplayMember = "FamilyName";
            
            // The family name is remembered per document path, and the match ignores case. If no
            // family matches, the default selection from the binding stays.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateCurbFamilyName", ref strBuf))
            {
                FamilyContainer container = null;

                for (int index = 0; index < m_FamilyComboBox.Items.Count; index++)
                {
                    container = m_FamilyComboBox.Items[index] as FamilyContainer;

                    if (container != null && String.Compare(container.FamilyName, strBuf, true) == 0)
                    {
                        m_FamilyComboBox.SelectedIndex = index;
                        break;
                    }
                }
            }
            
            // Attempt to read the last used curb type and select it if
            // it appears in the curb type list.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateCurbTypeName", ref strBuf))
            {
                // Searches only the types of the family selected just above, so the stored type is
                // found only when it belongs to that family.
                FamilySymbol symbol = null;
                for (int index = 0; index < (m_TypeNameComboBox.Items.Count); index++)
                {
                    symbol = m_TypeNameComboBox.Items[index] as FamilySymbol;
                    if (symbol != null && System.String.Compare(symbol.Name, strBuf, true) == 0)
                    {
                        m_TypeNameComboBox.SelectedIndex = index;
                        break;
                    }
                }
            }

            //attempt to read last curb name used
            //if that fails use the selected family name
            string curbName = string.Empty;
            // With no stored name, the selected family's name is used. If nothing is selected,
            // curbName stays empty and ValidateFields will reject it.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "LocateCurbName", ref curbName))
            {
                FamilyContainer container = m_FamilyComboBox.SelectedItem as FamilyContainer;
                if (container != null)
                {
                    if (container.FamilyName != string.Empty)
                    {
                        curbName = container.FamilyName;
                    }
                }
            }

            // When a starting number is found, it is appended after NUMMERIC_SEPERATOR; for
            // example "Curb" with number 3 becomes "Curb", the separator, then "3".
            if (m_dataBuffer.FindMassingFamilyStartingNumberName(curbName, ref number))
            {
                m_NameTextBox.Text = curbName + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(number);
            }
            else
            {
                m_NameTextBox.Text = curbName;
            }

            // Chain is the default; a stored 0 switches to segment and any other value keeps
            // chain.
            m_ChainRadioButton.Checked = true;

            if (ApplicationUtility.Settings.eplSetE_GetSetting("LocateCurbSegmentChainOption", ref number))
            {
                if (number == 0)
                {
                    m_SegmentRadioButton.Checked = true;
                }
                else
                {
                    m_ChainRadioButton.Checked = true;
                }
            }
        }

        /// <summary>
        /// Runs only after ValidateFields has passed, which rejects a null type selection, and
        /// m_CurType.Name below relies on that. It also sets m_CurType, which the Type property
        /// returns.
        /// </summary>
        private void SaveSettings()
        {
            m_CurType = m_TypeNameComboBox.SelectedItem as FamilySymbol;

            int number = 0;
            double dRadius = 0.00;

            // Stored as 0 for the existing host line and 1 for drawing, the encoding
            // InitializeControls reads back.
            if (m_UseExistingHostLineRadioButton.Checked)
            {
                number = 0;
            }
            else
            {
                number = 1;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("LocateCurbHostLineSelectionOption", number);
            
            // The radius is saved only when the text parses, so an unreadable entry keeps the
            // previously stored radius.
            if (RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dRadius, false))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("LocateCurbRadius", dRadius);
            }

            // The checkbox is stored as 0 or 1, which InitializeControls converts back with
            // Convert.ToBoolean.
            ApplicationUtility.Settings.eplSetE_SetSetting("LocateCurbCreateVisibleCopy", Convert.ToInt32(m_CreateCopyCheckBox.Checked));

            FamilyContainer container = m_FamilyComboBox.SelectedItem as FamilyContainer;
            
            if (container != null)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateCurbFamilyName", container.FamilyName);
            }
            
            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateCurbTypeName", m_CurType.Name);
            // The name is stored after passing through GetSitePlacementNameWithoutSeperator, and
            // InitializeControls appends a fresh number after NUMMERIC_SEPERATOR when
            // FindMassingFamilyStartingNumberName succeeds.
            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "LocateCurbName", m_dataBuffer.GetSitePlacementNameWithoutSeperator(m_NameTextBox.Text));

            if (m_SegmentRadioButton.Checked)
            {
                number = 0;
            }
            else
            {
                number = 1;
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("LocateCurbSegmentChainOption", number);
          }

        /// <summary>
        /// Rebinds the type combo to the newly selected family's symbols. A null selection leaves
        /// the previous type list in place.
        /// </summary>
        private void OnFamilyComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            FamilyContainer newFamily = m_FamilyComboBox.SelectedItem as FamilyContainer;

            if (newFamily != null)
            {
                m_TypeNameComboBox.DataSource = newFamily.FamilySymbolList;
                m_TypeNameComboBox.DisplayMember = "Name";
            }
        }

        /// <summary>
        /// Shows the file picker repeatedly until the user cancels or one load attempt finishes
        /// without an exception. Each attempt runs in its own transaction, and itemCount records
        /// the family count beforehand so later steps can tell whether the list grew.
        /// </summary>
        private void OnLoadFamilyButtonClick(object sender, System.EventArgs e)
        {
            int itemCount = m_FamilyComboBox.Items.Count;
            
            using (System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog())
            {
                fileDialog.Title = EPShared.LocalRM.GetString("PleaseSelectCurbFamilyFileMessage");
                fileDialog.RestoreDirectory = true;
                fileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

                string path = string.Empty;

                // A return of 0 from GetLibraryPath is treated as success, and the picker then
                // opens in that folder.
                if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref path) == 0)
                {
                    fileDialog.InitialDirectory = path;
                }

                Family load = null;
                FamilyContainer newFamily = null;
                bool uLoaded = false;
                DialogResult result = DialogResult.OK;

                // result starts as OK so the picker is shown at least once; an SEHException keeps
                // the loop going and shows the picker again.
                while (result != DialogResult.Cancel)
                {
                    result = fileDialog.ShowDialog();

                    if (result != DialogResult.Cancel)
                    {
                        try
                        {
                            string tName = EPShared.LocalRM.GetString("LoadCurbFamilyTransaction");

                            m_dataBuffer.TransactionContainer.Start(tName + fileDialog.SafeFileName);

                            TransactionContainer transContainer = m_dataBuffer.TransactionContainer;

                            // LoadFamily takes the transaction container by reference and may
                            // replace it, so the result is written back to m_dataBuffer before it
                            // is committed or rolled back.
                            uLoaded = RevitUtility.LoadFamily(m_dataBuffer.Document, fileDialog.FileName, out load, true, ref transContainer);

                            m_dataBuffer.TransactionContainer = transContainer;

                            string mName = string.Empty;

                            // A loaded family commits and supplies the suggested name. Otherwise
                            // the transaction rolls back, and the existing families are searched
                            // for one whose file path matches the chosen file.
                            if (load != null)
                            {
                                m_dataBuffer.TransactionContainer.Commit();
                                mName = load.Name;
                            }
                            else
                            {
                                m_dataBuffer.TransactionContainer.Rollback();

                                //else annoying case of family imported HOWEVER it was not accepted
                                Document doc = null;
                                bool isIt = false;
                                int count = 0;

                                foreach (FamilyContainer pInfo in m_dataBuffer.FamilyList)
                                {
                                    // Opens each family only to read its PathName, then closes it
                                    // without saving. It uses the first symbol's family, so each
                                    // FamilyContainer is expected to hold at least one symbol.
                                    doc = m_dataBuffer.Document.EditFamily(pInfo.FamilySymbolList[0].Family);

                                    if (doc != null)
                                    {
                                        bool isMatch = String.Compare(doc.PathName, fileDialog.FileName, true) == 0;
                                        doc.Close(false);

                                        if (isMatch)
                                        {
                                            mName = pInfo.FamilyName;
                                            isIt = true;
                                            break;
                                        }
                                    }

                                    count++;
                                }

                                if (isIt)
                                {
                                    // count is the position in FamilyList, which matches the combo
                                    // index because the combo is bound to that list.
                                    m_FamilyComboBox.SelectedIndex = count;
                                }
                            }

                            bool isMassing = false;
                            int number = 0;

                            // If no family was loaded or matched, mName stays empty and the name
                            // box is cleared or gets only the number suffix.
                            isMassing = m_dataBuffer.FindMassingFamilyStartingNumberName(mName, ref number);

                            if (isMassing)
                            {
                                m_NameTextBox.Text = mName + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(number);
                            }
                            else
                            {
                                m_NameTextBox.Text = mName;
                            }
                            
                            // One completed attempt ends the loop whether or not a family was
                            // loaded.
                            break;
                        }
                        
                        catch (System.Runtime.InteropServices.SEHException)
                        {
                            // The failed attempt's transaction is rolled back and an error is
                            // shown before the picker opens again.
                            m_dataBuffer.TransactionContainer.Rollback();

                            uLoaded = false;
                            string message = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
                            RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        }
                    }
                }

                // Without a load, the lists are not refreshed. A warning appears only when the
                // dialog started with no families; otherwise any selection made above is kept.
                if (!uLoaded)
                {
                    if (itemCount == 0)
                    {
                        string message = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
                        RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                    }

                    return; //let them be
                }
  
                // Rebuilds the buffer's lists and rebinds them so the new family appears, then
                // selects it by name, ignoring case.
                m_dataBuffer.PopulateFamilyAndSymbolLists();
            
                m_FamilyComboBox.DataSource = m_dataBuffer.FamilyList;
                m_FamilyComboBox.DisplayMember = "FamilyName";
                
                if (load != null)
                {
                    for (int index = 0; index < m_FamilyComboBox.Items.Count; index++)
                    {
                        newFamily = m_FamilyComboBox.Items[index] as FamilyContainer;
                        
                        if (newFamily != null && String.Compare(newFamily.FamilyName, load.Name, true) == 0)
                        {
                            m_FamilyComboBox.SelectedIndex = index;
                            break;
                        }
                    }
                }

                // An unchanged count triggers the warning even when a load succeeded; for example,
                // 4 families before and 4 after means nothing new was added to the list.
                if (m_FamilyComboBox.Items.Count == itemCount)
                {
                    string message = EPShared.LocalRM.GetString("NoSelectionMadeMessage");
                    RevitMessageBox.Show(message, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// A failed validation leaves the dialog open with focus on the offending field. Settings
        /// are written only for an accepted Insert.
        /// </summary>
        private void OnOKButtonClick(object sender, System.EventArgs e)
        {
            if (ValidateFields())
            {
                SaveSettings();

                DialogResult = DialogResult.OK;

                Close();
            }
        }

        private void OnCloseButtonClick(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// Both host-line radio buttons share this handler, so the radius label and box are enabled
        /// only while drawing is selected.
        /// </summary>
        private void OnHostLineSelectionOptionChecked(object sender, System.EventArgs e)
        {
            m_RadiusLabel.Enabled = m_DrawHostLineRadioButton.Checked;
            m_RadiusTextBox.Enabled = m_DrawHostLineRadioButton.Checked;
        }

        /// <summary>
        /// Checks run in order, and the first failure shows its message and returns false: a type
        /// must be selected, and the name must be non-empty, have no leading or trailing space and
        /// not be found by FindFamilyName. The radius check applies only when chain mode and
        /// drawing are both selected.
        /// </summary>
        private bool ValidateFields()
        {
            if (m_TypeNameComboBox.SelectedItem == null)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("IncorrectFamilySymbolMessage"),
                                EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }

            if (string.IsNullOrEmpty(m_NameTextBox.Text))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("Specify_Message") + EPShared.LocalRM.GetString("CurbString") + EPShared.LocalRM.GetString("NameString"),
                                EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_NameTextBox.Focus();
                return false;
            }

            if (m_NameTextBox.Text.StartsWith(" ") || m_NameTextBox.Text.EndsWith(" "))
            {
                RevitMessageBox.Show((EPShared.LocalRM.GetString("CurbString") + " " + EPShared.LocalRM.GetString("NameString")) + EPShared.LocalRM.GetString("_LeadingAndTrailingSpacesMessage"),
                                EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_NameTextBox.Focus();
                return false;
            }

            if (m_dataBuffer.FindFamilyName(m_NameTextBox.Text))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("MassingFamilyNameAlreadyUsedMessage"),
                                EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                m_NameTextBox.Focus();
                return false;
            }

            //radius check
            if (m_ChainRadioButton.Checked && m_DrawHostLineRadioButton.Checked)
            {
                m_CurType = m_TypeNameComboBox.SelectedItem as FamilySymbol;

                if (m_CurType != null)
                {
                    Parameter currb = null;
                    double dCurbWidth = 0.00;
                    double dGutterWidth = 0.00;
                    double dStreetWidth = 0.00;

                    // A missing curb or gutter width parameter counts as 0. Their sum is the width
                    // the radius is compared with; for example, a curb of 0.5 and a gutter of 1.5
                    // give 2.0.
                    currb = m_CurType.LookupParameter(RevitParameters.StreetCurbWidthParameter);

                    if (currb != null)
                    {
                        dCurbWidth = currb.AsDouble();
                    }

                    currb = m_CurType.LookupParameter(RevitParameters.StreetGutterWidthParameter);

                    if (currb != null)
                    {
                        dGutterWidth = currb.AsDouble();
                    }

                    dStreetWidth = dCurbWidth + dGutterWidth;

                    double dRadius = 0.00;

                    // An empty radius box leaves dRadius at 0, and the radius test below never
                    // rejects 0.
                    if (m_RadiusTextBox.Text != string.Empty)
                    {
                        RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dRadius);
                    }

                    if (RevitDefines.LT(dRadius, dStreetWidth) && !RevitDefines.EQ(dRadius, 0.00))
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    // A selected item that is not a FamilySymbol fails validation without a
                    // message.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Called on Enter and when focus leaves the box. A parsed negative value clears the box
        /// with an error, a non-negative value is rewritten in the document's length format, and
        /// unparsable text returns focus to the box.
        /// </summary>
        private void FormatRadiusValue()
        {
            string strBuf = string.Empty;
            double dRadius = 0.00;

            if (RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dRadius))
            {
                if (dRadius < 0.00)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidRadiusValueString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    m_RadiusTextBox.Text = string.Empty;
                }
                else
                {
                    RevitGeometry.Units_ConvertDoubleToString(dRadius, m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref strBuf, true);
                    m_RadiusTextBox.Text = strBuf;
                }                
            }
            else
            {
                m_RadiusTextBox.Focus();
            }
        }

        private void OnRadiusKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // KeyData includes modifiers, so only a plain Return reformats; Shift+Return does not.
            if (e.KeyData == Keys.Return)
            {
                FormatRadiusValue();
            }
        }

        private void OnRadiusTextBoxLeave(object sender, System.EventArgs e)
        {
            FormatRadiusValue();
        }

        /// <summary>
        /// Runs on every close path, including Insert, Cancel and the window's close box, so the
        /// dialog position is always saved.
        /// </summary>
        private void OnLocateSiteComponentClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        /// <summary>
        /// Strips the current name to its base with GetSitePlacementNameWithoutSeperator and
        /// appends a new number when FindMassingFamilyStartingNumberName finds one, using the same
        /// rule as InitializeControls.
        /// </summary>
        public void ResetSiteComponentName()
        {
            int number = 0;
            string strBuf = m_dataBuffer.GetSitePlacementNameWithoutSeperator(m_NameTextBox.Text);
            
            if (m_dataBuffer.FindMassingFamilyStartingNumberName(strBuf, ref number))
            {
                m_NameTextBox.Text = strBuf + m_dataBuffer.NUMMERIC_SEPERATOR + Convert.ToString(number);
            }
            else
            {
                m_NameTextBox.Text = strBuf;
            }
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the existing hostline is used to place chains.
        /// </summary>
        /// <value>See summary.</value>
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
        /// Returns 0 when the existing host line is used, whatever the box contains. Otherwise it
        /// parses the box in the same length units SaveSettings stores, and empty text gives 0.
        /// </summary>
        public double Radius
        {
            get
            {
                if (m_UseExistingHostLineRadioButton.Checked)
                {
                    return 0.00;
                }
                else
                {
                    double dRadius = 0.00;

                    if (m_RadiusTextBox.Text != string.Empty)
                    {
                        RevitGeometry.Units_ConvertStringToDouble(m_RadiusTextBox.Text, m_Units, m_LengthUnitType, ref dRadius);
                    }
                    
                    return dRadius;
                }
            }
        }

        /// <summary>
        /// Set only by ValidateFields in chain-and-draw mode or by SaveSettings, so it stays null
        /// until Insert has been pressed.
        /// </summary>
        public FamilySymbol Type
        { 
            get
            { 
                return m_CurType;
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

        /// <summary>
        /// Returns the raw text, including any numeric suffix, unlike the separator-free form
        /// SaveSettings stores.
        /// </summary>
        public string SitePlacementName
        {
            get
            {
                return m_NameTextBox.Text;
            }
        }

        #endregion Properties
    }
}
