/*
 * Modal Revit dialog that lets the user pick a loaded plant-mix or patio-walk family, type a
 * region name and choose assign or unassign; the caller reads the choices through the public
 * properties once the dialog closes. The constructor takes everything from the CreatePlantMix
 * buffer and restores earlier choices from the settings store, and OK and Apply write them back.
 * The Load Family button loads a family file inside a transaction on the buffer's container, and
 * the Family Manager button opens a manager dialog. Both then refresh the buffer's symbol list and
 * rebuild or extend the family combo.
 */
using System;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using SITES.Sites_Core;
using System.Drawing;

namespace DraviLix
{
    /// <summary>
    /// PlantMixForm Class
    /// </summary>
    public class PlantMixForm : BaseDialog
    {
        /// <summary>
        /// Set by whichever button closes the dialog: true only after Apply, false after OK or
        /// Cancel. OK and Apply both return DialogResult.OK, so the caller tells them apart through
        /// ApplyStatus.
        /// </summary>
        private bool                                  m_bApply                    = false;
        /// <summary>
        /// Family name restored from the per-document setting. The constructor uses it to preselect
        /// a combo entry once the combo is filled.
        /// </summary>
        private string                                m_strCurrentInstance        = string.Empty;
        /// <summary>
        /// Upper-cased dialog type name that prefixes every settings key, so plant-mix and
        /// patio-walk choices are stored apart.
        /// </summary>
        private string                                m_strSetttingName           = string.Empty;
        /// <summary>
        /// Symbol list from the buffer. It can hold several symbols of one family, while the combo
        /// shows each family name only once.
        /// </summary>
        private ReadOnlyCollection<FamilySymbol>      m_ListOfPlantMixInstances   = null;
        /// <summary>
        /// Supplies the dialog mode, document, transaction container, symbol list and the texts
        /// used in messages.
        /// </summary>
        private CreatePlantMix                        m_dataBuffer                = null ;

        public PlantMixForm(CreatePlantMix _dataBuffer)
        {
            InitializeComponent();
            EPToolTip.SetToolTip(m_LoadFamilyButton, EPShared.LocalRM.GetString("LoadFamilyToolTip"));
            m_dataBuffer   = _dataBuffer;
            // The dialog mode only changes the manager button's icon and tooltip here. The rest of
            // the setup is shared.
            if(m_dataBuffer.CreateDialogType == CreateDialogType.PlantMix)
            {
                m_FamilyManagerButton.Image = SITES.Sites_Core.Resources.PlantMixManager;
                 EPToolTip.SetToolTip(m_FamilyManagerButton, EPShared.LocalRM.GetString("PlantMixFamilyManagerRibbonButton"));
            }
            else
            {
                m_FamilyManagerButton.Image = SITES.Sites_Core.Resources.PatioWalkManager;
                 EPToolTip.SetToolTip(m_FamilyManagerButton, EPShared.LocalRM.GetString("PatioWalkFamilyManagerRibbonButton"));
            }
            this.Text                           = m_dataBuffer.FormText  ;
            m_FamilyLabel.Text                  = EPShared.LocalRM.GetString("AMP_FamilyDialog");
            m_RegionNameLabel.Text              = EPShared.LocalRM.GetString("AMP_RegionNameDialog");
            m_AssignRadioButton.Text            = EPShared.LocalRM.GetString("AssignDialog");
            m_UnassignRadioButton.Text          = EPShared.LocalRM.GetString("UnassignDialog");
            m_OKButton.Text                     = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text                 = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_ApplyButton.Text                  = EPShared.LocalRM.GetString("AMP_ApplyDialog");

            // Takes the enum member name for the current dialog type and upper-cases it. For
            // example, PlantMix gives PLANTMIX, so the saved family key becomes
            // PLANTMIXPickCurrentInstance.
            m_strSetttingName = CreateDialogType.GetName(typeof(CreateDialogType), m_dataBuffer.CreateDialogType.GetHashCode()).ToUpper();
            // Must run after the prefix is built, because every key read in GetSettings depends on
            // it.
            GetSettings();
            m_ListOfPlantMixInstances = m_dataBuffer.PlantMixFamilyList;
            if (m_ListOfPlantMixInstances.Count > 0 )
            {
                // Adds each family name once. For symbols [A:1, A:2, B:1] the combo gets A and B.
                for (int ictr = 0; ictr < m_ListOfPlantMixInstances.Count;ictr++)
                {
                    if (m_PlantMixComboBox.Items.Contains(m_ListOfPlantMixInstances[ictr].Family.Name) == false)
                    {
                        m_PlantMixComboBox.Items.Add(m_ListOfPlantMixInstances[ictr].Family.Name);
                    }
                }
            }
            // FindString picks the first item that begins with the saved name, not only an exact
            // match. A negative result leaves nothing selected.
            int indx = m_PlantMixComboBox.FindString(m_strCurrentInstance); 
            if  (indx >= 0)
            {
                m_PlantMixComboBox.SelectedIndex = indx;
            }           
        }

        /// <summary>
        /// Get Settings
        /// </summary>
        private void GetSettings()
        {
            int valueID = 0 ;
            string strVal   = string.Empty;
            // The family setting is keyed by the document path, so each project remembers its own
            // family. The assign option and region name are stored without a path and are shared.
            GetDialogPosition();
            ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, m_strSetttingName+"PickCurrentInstance", ref m_strCurrentInstance);
            // Assign is the default. It is overridden only when an AssignOption value was found.
            m_AssignRadioButton.Checked = true;
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSetttingName + "AssignOption", ref valueID))
            {
                // 0 means assign, and any other stored value means unassign, matching the 0/1
                // written by SaveSettings.
                if (valueID == 0)
                {
                    m_AssignRadioButton.Checked = true;
                }
                else
                {
                    m_UnassignRadioButton.Checked = true;
                }
            }
            // The region name box is filled only when a saved value exists.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_strSetttingName + "PickCurrentType", ref strVal))
            {
                m_RegionName.Text = strVal;
            }
        }

        /// <summary>
        /// Save Settings
        /// </summary>
        private void SaveSettings()
        {
            // The selected combo item is the family name that is saved.
            if (m_PlantMixComboBox.SelectedIndex >= 0 && m_PlantMixComboBox.SelectedIndex < m_ListOfPlantMixInstances.Count)
            {
                string strInstance = m_PlantMixComboBox.SelectedItem.ToString();
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, m_strSetttingName + "PickCurrentInstance", strInstance);  
            }
            // Encodes the radio choice as 0 for Assign and 1 for Unassign, the values GetSettings
            // decodes.
            int valueID = 0;
            if (m_AssignRadioButton.Checked == true)
            {
                valueID = 0;
            }
            else 
            {
                valueID = 1;
            }
            ApplicationUtility.Settings.eplSetE_SetSetting(m_strSetttingName + "AssignOption", valueID);
            // An empty region name is not saved, so the previously stored name stays in the
            // settings.
            if (m_RegionName.Text != string.Empty)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting(m_strSetttingName + "PickCurrentType", m_RegionName.Text);
            }

        }

        /// <summary>
        /// On OK button Click 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event Object</param>
        private void OnOKButtonClick(object sender, EventArgs e)
        {
            // OK saves the choices but marks the result as not an apply.
            m_bApply = false;
            SaveSettings();
            // Setting DialogResult closes this modal form and triggers the FormClosing handler.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// On Cancel button Click 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event Object</param>
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // Cancel closes without calling SaveSettings, so the stored choices are left as they
            // were.
            m_bApply = false;
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// On Apply button Click 
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event Object</param>
        private void OnApplyButtonClick(object sender, EventArgs e)
        {
            // Apply saves like OK but sets m_bApply. Apply is also the form's AcceptButton, so
            // pressing Enter takes this path.
            m_bApply = true;
            SaveSettings();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// On FormClosing
        /// </summary>
        /// <param name="sender">Object type sender</param>
        /// <param name="e">FormClosing event argument</param>
        private void OnAssignPlantMixFormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every way of closing, so the dialog position is stored even on Cancel.
            SetDialogPosition();
        }
 
        /// <summary>
        /// On Load Family button Click
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event Object</param>
        private void OnLoadFamilyButtonClick(object sender, EventArgs e)
        {
            // The item count taken here is compared after loading to see whether a new family name
            // appeared.
            int countBeforeLoad = m_PlantMixComboBox.Items.Count;
            using (OpenFileDialog dlgOpenFile = new OpenFileDialog())
            {
                string dirName = string.Empty;
                Family currLoadedFamily = null;
                dlgOpenFile.Title               = EPShared.LocalRM.GetString("Select__String") + m_dataBuffer.PlantOrPatioWalkText + EPShared.LocalRM.GetString("__GenericModelFamilyString");
                dlgOpenFile.RestoreDirectory    = true;
                dlgOpenFile.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
                // The library path becomes the start folder only when the lookup returns 0.
                if (ApplicationUtility.RegistryPaths.GetLibraryPath("", ref dirName) == 0)
                {
                    dlgOpenFile.InitialDirectory = dirName;
                }
                DialogResult result = DialogResult.OK;
                bool fileOpenStatus = false;
                // Shows the file picker again until the user cancels or a load completes without
                // throwing.
                while (result != DialogResult.Cancel)
                {
                    result = dlgOpenFile.ShowDialog();
                    if (result != DialogResult.Cancel)
                    {
                        try
                        {
                            if (m_dataBuffer.CreateDialogType == CreateDialogType.PlantMix)
                            {
                                // The transaction name combines the mode-specific text with the
                                // chosen file name.
                                m_dataBuffer.TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantMixFamilyTransaction") + dlgOpenFile.SafeFileName);
                            }
                            else
                            {
                                m_dataBuffer.TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPatioWalkFamilyTransaction") + dlgOpenFile.SafeFileName);
                            }
                            TransactionContainer transactionContainer_Passed = m_dataBuffer.TransactionContainer;
                            // The container is passed by ref and written back before Commit, so a
                            // container replaced inside LoadFamily is the one committed.
                            fileOpenStatus = RevitUtility.LoadFamily(m_dataBuffer.Document, dlgOpenFile.FileName, out currLoadedFamily, true, ref transactionContainer_Passed);
                            m_dataBuffer.TransactionContainer = transactionContainer_Passed;
                            m_dataBuffer.TransactionContainer.Commit();
                            // Leaves the loop whatever LoadFamily returned. A false result is
                            // handled by the check after the loop.
                            break;
                        }
                        catch (System.Runtime.InteropServices.SEHException seConvertException)
                        {
                            fileOpenStatus = false;
                            // The error box appears only when the exception text matches the
                            // localized external-component message. Other SEH exceptions just
                            // reopen the picker, and other exception types are not caught here.
                            if (String.Compare(seConvertException.Message, EPShared.LocalRM.GetString("ExternalComponentExceptionMessage"), true) == 0)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("FamilyCannotbeLoadedPickanother_Message") + m_dataBuffer.PlantOrPatioWalkText + EPShared.LocalRM.GetString("GenericModelIxnelixID_String") + m_dataBuffer.IxnelixIDValue + EPShared.LocalRM.GetString("_TypeParameterString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                            }
                        }      
                    }                    
                }
                // Reached after a cancel or a failed load. The warning appears only when the combo
                // was empty before the attempt.
                if (!fileOpenStatus)
                {
                    //If the family wasn't loaded and if the existing list is empty
                    if (countBeforeLoad == 0)
                    {
                        RevitMessageBox.Show(m_dataBuffer.PlantOrPatioWalkText + EPShared.LocalRM.GetString("GenericModelIxnelixID_String") + m_dataBuffer.IxnelixIDValue + EPShared.LocalRM.GetString("_TypeParameterPFamilyNotLoadedMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                    }
                    return;
                }
                // The buffer's list is refreshed from the document so it includes the newly loaded
                // family.
                m_dataBuffer.PopulateFamilySymbolList();
                // Clearing the combo resets SelectedIndex to -1. The fallback below therefore
                // selects item 0 when the loaded family's name is not found.
                m_PlantMixComboBox.Items.Clear();
                m_ListOfPlantMixInstances = m_dataBuffer.PlantMixFamilyList;
                if (m_ListOfPlantMixInstances.Count > 0)
                {
                    for (int ictr = 0; ictr < m_ListOfPlantMixInstances.Count; ictr++)
                    {
                        if (m_PlantMixComboBox.Items.Contains(m_ListOfPlantMixInstances[ictr].Family.Name) == false)
                        {
                            m_PlantMixComboBox.Items.Add(m_ListOfPlantMixInstances[ictr].Family.Name);
                            if (currLoadedFamily != null )
                            {
                                if(String.Compare(m_ListOfPlantMixInstances[ictr].Family.Name,currLoadedFamily.Name,true) == 0)
                                {                                
                                    // When the family just loaded is found, it is selected by its
                                    // index in the combo.
                                    m_PlantMixComboBox.SelectedIndex = m_PlantMixComboBox.Items.Count - 1;
                                }
                            }
                        }
                    }
                    if (m_PlantMixComboBox.SelectedIndex < 0)
                    {
                        m_PlantMixComboBox.SelectedIndex = 0;
                    }
                }
                // Equal counts mean the refreshed list added no new family name. For example, 3
                // names before and 3 after gives the warning that the loaded family is not a
                // usable one.
                if (m_PlantMixComboBox.Items.Count == countBeforeLoad)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("FamilyLoadedNotA_Message") + m_dataBuffer.PlantOrPatioWalkText + EPShared.LocalRM.GetString("GenericModelIxnelixID_String") + m_dataBuffer.IxnelixIDValue + EPShared.LocalRM.GetString("_TypeParameterString"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);                    
                }                
            }
        }

        /// <summary>
        /// On Family Manager Button Click
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event Object</param>
        private void OnFamilyManagerButtonClick(object sender, EventArgs e)
        {
            // Maps the create-dialog mode to the manager's own dialog type, with PlantMix as the
            // default.
            DialogType dgType = DialogType.PlantMix;
            if(m_dataBuffer.CreateDialogType == CreateDialogType.PatioWalk)
            {
                dgType = DialogType.Patio;
            }
            using (PlantMixFamilyManager dlgPlantMix_FamilyManager = new PlantMixFamilyManager(dgType, m_dataBuffer.Document))
            {
                // The manager runs modally, and the list is refreshed only after it closes.
                dlgPlantMix_FamilyManager.ShowDialog();
                m_dataBuffer.PopulateFamilySymbolList();
                m_ListOfPlantMixInstances = m_dataBuffer.PlantMixFamilyList;
                if (m_ListOfPlantMixInstances.Count > 0)
                {
                    for (int ictr = 0; ictr < m_ListOfPlantMixInstances.Count; ictr++)
                    {
                        // Only appends names not already in the combo and selects each one it
                        // adds, so the last new name ends up selected.
                        if (m_PlantMixComboBox.Items.Contains(m_ListOfPlantMixInstances[ictr].Family.Name) == false)
                        {
                            m_PlantMixComboBox.Items.Add(m_ListOfPlantMixInstances[ictr].Family.Name);
                            m_PlantMixComboBox.SelectedIndex = m_PlantMixComboBox.Items.Count - 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Property to get the Assign Option
        /// </summary>
        public bool AssignRegion
        {
            // Reads the radio button directly, so it reflects the state when the dialog closed.
            get { return m_AssignRadioButton.Checked; }
        }
        /// <summary>
        /// Property to Get The Region Name
        /// </summary>
        public string RegionName
        {
            // Returns the raw text box text, which can be empty.
            get { return m_RegionName.Text; }
        }
        /// <summary>
        /// Proporty to get apply status
        /// </summary>
        public bool ApplyStatus
        {
            // Lets the caller tell Apply from OK, since both return DialogResult.OK.
            get { return m_bApply; }
        }
        /// <summary>
        /// Property to get the selected Family
        /// </summary>
        public FamilySymbol SelectedFamilySymbol
        {
            // Returns the first symbol in list order whose family name equals the selected text
            // (case-sensitive). When a family has several symbols, only the first is returned.
            // Returns null when nothing is selected or no name matches.
            get 
            {
                // Guards against SelectedIndex -1 before SelectedItem is read.
                if (m_PlantMixComboBox.SelectedIndex >= 0 && m_PlantMixComboBox.SelectedIndex < m_ListOfPlantMixInstances.Count)
                {
                   string strSelected = m_PlantMixComboBox.SelectedItem.ToString();
                   for (int ictr = 0; ictr < m_ListOfPlantMixInstances.Count; ictr++)
                   {
                       if (m_ListOfPlantMixInstances[ictr].Family.Name == strSelected)
                       {
                           return m_ListOfPlantMixInstances[ictr];
                       }
                   }
                }
                return null;                
            }            
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, not from a finalizer,
            // then lets the base class release the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Button m_ApplyButton;
        /// <summary>
        /// Set to DropDownList in the designer, so only family names added by code can be chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox m_PlantMixComboBox;
        private System.Windows.Forms.Label m_FamilyLabel;
        /// <summary>
        /// Its text is restored from and saved to the PickCurrentType setting and exposed through
        /// RegionName.
        /// </summary>
        private System.Windows.Forms.TextBox m_RegionName;
        private System.Windows.Forms.Label m_RegionNameLabel;
        private System.Windows.Forms.RadioButton m_UnassignRadioButton;
        /// <summary>
        /// Assign and Unassign share a container, so checking one clears the other.
        /// </summary>
        private System.Windows.Forms.RadioButton m_AssignRadioButton;
        /// <summary>
        /// Opens the file picker that loads a family into the document.
        /// </summary>
        private System.Windows.Forms.Button m_LoadFamilyButton;
        /// <summary>
        /// Its image and tooltip are set in the constructor according to the dialog mode.
        /// </summary>
        private System.Windows.Forms.Button m_FamilyManagerButton;

        /// <summary>
        /// Initialize the components
        /// </summary>
        /// <remarks>
        /// THIS METHOD IS REQUIRED FOR THE FORM DESIGNER
        /// DO NOT ATTEMPT TO MODIFY IT USING THE CODE EDITOR!
        /// </remarks>
        private void InitializeComponent()
        {
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_ApplyButton = new System.Windows.Forms.Button();
            this.m_PlantMixComboBox = new System.Windows.Forms.ComboBox();
            this.m_FamilyLabel = new System.Windows.Forms.Label();
            this.m_RegionName = new System.Windows.Forms.TextBox();
            this.m_RegionNameLabel = new System.Windows.Forms.Label();
            this.m_UnassignRadioButton = new System.Windows.Forms.RadioButton();
            this.m_AssignRadioButton = new System.Windows.Forms.RadioButton();
            this.m_LoadFamilyButton = new System.Windows.Forms.Button();
            this.m_FamilyManagerButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(147, 91);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 8;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(228, 91);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 9;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_ApplyButton
            // 
            this.m_ApplyButton.Location = new System.Drawing.Point(310, 91);
            this.m_ApplyButton.Name = "m_ApplyButton";
            this.m_ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.m_ApplyButton.TabIndex = 10;
            this.m_ApplyButton.Text = "&Apply";
            this.m_ApplyButton.UseVisualStyleBackColor = true;
            this.m_ApplyButton.Click += new System.EventHandler(this.OnApplyButtonClick);
            // 
            // m_PlantMixComboBox
            // 
            this.m_PlantMixComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PlantMixComboBox.FormattingEnabled = true;
            this.m_PlantMixComboBox.Location = new System.Drawing.Point(110, 12);
            this.m_PlantMixComboBox.Name = "m_PlantMixComboBox";
            this.m_PlantMixComboBox.Size = new System.Drawing.Size(215, 21);
            this.m_PlantMixComboBox.TabIndex = 1;
            // 
            // m_FamilyLabel
            // 
            this.m_FamilyLabel.AutoSize = true;
            this.m_FamilyLabel.Location = new System.Drawing.Point(12, 15);
            this.m_FamilyLabel.Name = "m_FamilyLabel";
            this.m_FamilyLabel.Size = new System.Drawing.Size(39, 13);
            this.m_FamilyLabel.TabIndex = 0;
            this.m_FamilyLabel.Text = "&Family:";
            // 
            // m_RegionName
            // 
            this.m_RegionName.Location = new System.Drawing.Point(110, 39);
            this.m_RegionName.Name = "m_RegionName";
            this.m_RegionName.Size = new System.Drawing.Size(215, 20);
            this.m_RegionName.TabIndex = 5;
            // 
            // m_RegionNameLabel
            // 
            this.m_RegionNameLabel.AutoSize = true;
            this.m_RegionNameLabel.Location = new System.Drawing.Point(12, 42);
            this.m_RegionNameLabel.Name = "m_RegionNameLabel";
            this.m_RegionNameLabel.Size = new System.Drawing.Size(78, 13);
            this.m_RegionNameLabel.TabIndex = 4;
            this.m_RegionNameLabel.Text = "&Region Name :";
            // 
            // m_UnassignRadioButton
            // 
            this.m_UnassignRadioButton.AutoSize = true;
            this.m_UnassignRadioButton.Location = new System.Drawing.Point(110, 65);
            this.m_UnassignRadioButton.Name = "m_UnassignRadioButton";
            this.m_UnassignRadioButton.Size = new System.Drawing.Size(69, 17);
            this.m_UnassignRadioButton.TabIndex = 7;
            this.m_UnassignRadioButton.TabStop = true;
            this.m_UnassignRadioButton.Text = "&Unassign";
            this.m_UnassignRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_AssignRadioButton
            // 
            this.m_AssignRadioButton.AutoSize = true;
            this.m_AssignRadioButton.Location = new System.Drawing.Point(15, 65);
            this.m_AssignRadioButton.Name = "m_AssignRadioButton";
            this.m_AssignRadioButton.Size = new System.Drawing.Size(56, 17);
            this.m_AssignRadioButton.TabIndex = 6;
            this.m_AssignRadioButton.TabStop = true;
            this.m_AssignRadioButton.Text = "A&ssign";
            this.m_AssignRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_LoadFamilyButton
            // 
            this.m_LoadFamilyButton.Location = new System.Drawing.Point(331, 12);
            this.m_LoadFamilyButton.Name = "m_LoadFamilyButton";
            this.m_LoadFamilyButton.Size = new System.Drawing.Size(24, 21);
            this.m_LoadFamilyButton.TabIndex = 2;
            this.m_LoadFamilyButton.TabStop = false;
            this.m_LoadFamilyButton.Text = "...";
            this.m_LoadFamilyButton.UseVisualStyleBackColor = true;
            this.m_LoadFamilyButton.Click += new System.EventHandler(this.OnLoadFamilyButtonClick);
            // 
            // m_FamilyManagerButton
            // 
            this.m_FamilyManagerButton.Location = new System.Drawing.Point(361, 12);
            this.m_FamilyManagerButton.Name = "m_FamilyManagerButton";
            this.m_FamilyManagerButton.Size = new System.Drawing.Size(23, 21);
            this.m_FamilyManagerButton.TabIndex = 3;
            this.m_FamilyManagerButton.TabStop = false;
            this.m_FamilyManagerButton.UseVisualStyleBackColor = true;
            this.m_FamilyManagerButton.Click += new System.EventHandler(this.OnFamilyManagerButtonClick);
            // 
            // PlantMixForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 126);
            this.Controls.Add(this.m_FamilyManagerButton);
            this.Controls.Add(this.m_LoadFamilyButton);
            this.Controls.Add(this.m_AssignRadioButton);
            this.Controls.Add(this.m_UnassignRadioButton);
            this.Controls.Add(this.m_PlantMixComboBox);
            this.Controls.Add(this.m_FamilyLabel);
            this.Controls.Add(this.m_RegionName);
            this.Controls.Add(this.m_RegionNameLabel);
            this.Controls.Add(this.m_ApplyButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OKButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PlantMixForm";
            this.Text = "Assign Plant Mix";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnAssignPlantMixFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = this.m_ApplyButton;
            this.CancelButton = this.m_CancelButton;
        }

        #endregion

    }
}
