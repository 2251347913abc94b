/*
 * Shows a dialog that collects the inputs for converting plants in a Revit document: a plant
 * family and type, a view whose level is used, a selection method, tag options and whether
 * existing elements are deleted. The constructor localizes the texts, keeps the ConvertPlant
 * buffer, restores earlier choices from the settings store and verifies shared parameters. The
 * Insert button runs SaveSettings, which captures the chosen view and type and writes every choice
 * back to the settings. The dialog closes with OK only when both were captured, and the caller
 * then reads the choices through the read-only properties. The load-family button loads a family
 * file inside a transaction and rebinds the family list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace DraviLix
{
    public class ConvertPlantForm : BaseDialog
    {
        #region Fields

        /// <summary>
        /// Buffer passed to the constructor: it supplies the document, the transaction container,
        /// the plant family list and the views, and it is repopulated after a family is loaded.
        /// </summary>
        private ConvertPlant m_dataBuffer = null;
        /// <summary>
        /// Set by SaveSettings from the level combo; it stays null until Insert is pressed with a
        /// view selected, so the View and Level properties are meaningful only after the dialog
        /// returned OK.
        /// </summary>
        private View m_CurView = null;
        /// <summary>
        /// Set by SaveSettings from the plant name combo; it is null until Insert succeeds, and the
        /// Type property returns it as it stands.
        /// </summary>
        private FamilySymbol m_CurType = null;

        #endregion


        #region Windows Form Designer Fields

        private global::System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_SearchButton;
        private System.Windows.Forms.ComboBox m_PlantNameComboBox;
        private System.Windows.Forms.Label m_PlantNameLabel;
        private System.Windows.Forms.ComboBox m_PlantFamilyComboBox;
        private System.Windows.Forms.Label m_PlantFamilyLabel;
        private System.Windows.Forms.GroupBox m_SelectionMethodsGroupBox;
        private System.Windows.Forms.RadioButton m_AllCirclesRadioButton;
        private System.Windows.Forms.RadioButton m_WindowSelectRadioButton;
        private System.Windows.Forms.RadioButton m_SelectionSetRadioButton;
        private System.Windows.Forms.GroupBox m_PlaceTagGroupBox;
        private System.Windows.Forms.CheckBox m_LeaderedTagCheckBox;
        private System.Windows.Forms.CheckBox m_CreatePlantGroupTagCheckBox;
        private System.Windows.Forms.CheckBox m_DeleteExistingCheckBox;
        private System.Windows.Forms.Button m_InsertButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.ComboBox m_LevelComboBox;
        private System.Windows.Forms.Label m_LevelLabel;
        private System.Windows.Forms.Button m_LoadFamilyButton;

        #endregion


        #region Contructor

        /// <summary>
        /// Order matters here: the controls must exist before their texts are set, and the buffer
        /// must be stored before InitializeControls reads its lists, views and document path.
        /// </summary>
        public ConvertPlantForm(ConvertPlant _dataBuffer)
        {
            InitializeComponent();
            //
            // set the text
            //
            Text = EPShared.LocalRM.GetString("ConvertPlantsDialog");
            m_PlantFamilyLabel.Text = EPShared.LocalRM.GetString("AMP_PlantFamilyDialog");
            m_PlantNameLabel.Text = EPShared.LocalRM.GetString("P_AMP_lantNameDialog");
            m_SearchButton.Text = EPShared.LocalRM.GetString("Sea_AMP_rchDialog");
            m_SelectionMethodsGroupBox.Text = EPShared.LocalRM.GetString("SelectionMethodsDialog");
            m_SelectionSetRadioButton.Text = EPShared.LocalRM.GetString("AMP_SelectionSetDialog");
            m_WindowSelectRadioButton.Text = EPShared.LocalRM.GetString("AMP_WindowSelectDialog");
            m_AllCirclesRadioButton.Text = EPShared.LocalRM.GetString("AMP_AllCirclesDialog");
            m_LevelLabel.Text = EPShared.LocalRM.GetString("AMP_LevelDialog");
            m_PlaceTagGroupBox.Text = EPShared.LocalRM.GetString("PlaceTagDialog");
            m_CreatePlantGroupTagCheckBox.Text = EPShared.LocalRM.GetString("CreatePlant_AMP_GroupTagDialog");
            m_LeaderedTagCheckBox.Text = EPShared.LocalRM.GetString("Lea_AMP_deredTagDialog");
            m_DeleteExistingCheckBox.Text = EPShared.LocalRM.GetString("DeleteE_AMP_xistingElementDialog");
            m_InsertButton.Text = EPShared.LocalRM.GetString("AMP_InsertDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            //
            // set the tooltips
            //
            EPToolTip.SetToolTip( m_LoadFamilyButton, EPShared.LocalRM.GetString("LoadFamilyToolTip") );

            // Stored before InitializeControls, which binds the combo boxes to this buffer's
            // lists.
            m_dataBuffer = _dataBuffer;
            //
            // initialize the controls
            //
            InitializeControls();
            //
            // see the shared parameters are correct
            //
            ManagePlants.VerifySharedParameters(m_dataBuffer.Document, m_dataBuffer.TransactionContainer);
        }

        /// <summary>
        /// initialize the window controls
        /// </summary>
        private void InitializeControls()
        {
            // Shared by every settings lookup; its value is used only inside the branch where the
            // lookup returned true.
            int iValue = 0;
            string sValue = string.Empty;
            //
            // retrieve the dialog position
            //
            GetDialogPosition();
            //
            // set the selection check button
            //
            m_SelectionSetRadioButton.Checked = true;
            // Decodes the value that SaveSettings writes: 0 is selection set, 1 is window select,
            // and any other value falls to all circles; if no value is stored, the default
            // selection set stays checked.
            if (ApplicationUtility.Settings.eplSetE_GetSetting( "ConvertPlantsSelectMethodOption", ref iValue))
            {
                if (iValue == 0)
                {
                    m_SelectionSetRadioButton.Checked = true;
                }
                else if (iValue == 1)
                {
                    m_WindowSelectRadioButton.Checked = true;
                }
                else
                {
                    m_AllCirclesRadioButton.Checked = true;
                }
            }

            // Setting Checked to true raises CheckStateChanged, which enables the leadered tag
            // box; a stored 0 leaves the state false, so no event fires and the box stays disabled
            // as in the designer. Convert.ToBoolean maps 0 to false and any other number to true.
            m_CreatePlantGroupTagCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("ConvertPlantsCreatePlantGroupTag", ref iValue))
            {
                m_CreatePlantGroupTagCheckBox.Checked = Convert.ToBoolean(iValue);
            }

            m_LeaderedTagCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("ConvertPlantsCreateLeaderedTag", ref iValue))
            {
                m_LeaderedTagCheckBox.Checked = Convert.ToBoolean(iValue);
            }

            m_DeleteExistingCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("ConvertPlantsDeleteExisting", ref iValue))
            {
                m_DeleteExistingCheckBox.Checked = Convert.ToBoolean(iValue);
            }

            //
            // fill in the combo boxes
            //
            m_PlantFamilyComboBox.DataSource = m_dataBuffer.PlantFamilyList;
            // Binding a non-empty list selects its first item and raises SelectedIndexChanged,
            // which fills the plant name combo with that family's types before the name lookup
            // below runs.
            m_PlantFamilyComboBox.DisplayMember = "FamilyName";
            //
            // select the correct family
            //
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "ConvertPlantsFamilyName", ref sValue))
            {
                // Family, plant and view names are stored per document path, while the selection
                // method and the check boxes are stored without a path and shared by all
                // documents.
                FamilyContainer familyContainer = null;

                // Case-insensitive match on the stored family name; the first match wins, and if
                // none matches, the current selection stays. Changing the index refills the plant
                // name combo for that family.
                for (int i = 0; i < m_PlantFamilyComboBox.Items.Count; i++)
                {
                    familyContainer = m_PlantFamilyComboBox.Items[i] as FamilyContainer;
                    if (familyContainer != null)
                    {
                        if (string.Compare(familyContainer.FamilyName, sValue, true) == 0)
                        {
                            m_PlantFamilyComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            //
            // select the correct family symbol
            //
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "ConvertPlantsPlantName", ref sValue))
            {
                FamilySymbol symbol = null;

                // Searches the list that the family selection just bound, so this lookup must come
                // after the family lookup; a stored name missing from that family leaves the first
                // type selected.
                for (int i = 0; i < m_PlantNameComboBox.Items.Count; i++)
                {
                    symbol = m_PlantNameComboBox.Items[i] as FamilySymbol;
                    if (symbol != null)
                    {
                        if (string.Compare(symbol.Name, sValue, true) == 0)
                        {
                            m_PlantNameComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            //
            // set the views list
            //
            m_LevelComboBox.DataSource = m_dataBuffer.Views;
            // DisplayMember names the property of the list items that holds the view name.
            m_LevelComboBox.DisplayMember = "ViewName";
            //
            // select the correct view
            //
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_dataBuffer.Document.PathName, "ConvertPlantsViewName", ref sValue))
            {
                View view = null;

                // Same case-insensitive first-match rule, applied to the names of the bound views.
                for (int i = 0; i < m_LevelComboBox.Items.Count; i++)
                {
                    view = m_LevelComboBox.Items[i] as View;
                    if (view != null)
                    {
                        if (string.Compare(view.Name, sValue, true) == 0)
                        {
                            m_LevelComboBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        #endregion


        #region Event Handlers

        /// <summary>
        /// Plant family combo box event handler to update 
        /// the family symbol list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPlantFamilyComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinds the plant name combo to the types of the selected family; with no family
            // selected, the list is left as it was.
            FamilyContainer curFamilyContainer =
                m_PlantFamilyComboBox.SelectedItem as FamilyContainer;
            if (curFamilyContainer != null)
            {
                m_PlantNameComboBox.DataSource = curFamilyContainer.FamilySymbolList;
                m_PlantNameComboBox.DisplayMember = "Name";
            }
        }


        /// <summary>
        /// Replaces the plant name list with the list that FindFamilySymbols filled, and only when
        /// that call returns true; choosing a family again restores that family's full type list.
        /// </summary>
        private void OnSearchButtonClick(object sender, EventArgs e)
        {
            FamilyContainer curFamilyContainer =
                m_PlantFamilyComboBox.SelectedItem as FamilyContainer;
            if (curFamilyContainer != null)
            {
                List<FamilySymbol> newPlantNameList = new List<FamilySymbol>();

                if (ManagePlants.FindFamilySymbols(EPShared.LocalRM.GetString("ConvertPlantSearchTitle"), 
                                                   m_dataBuffer.Document,
                                                   m_dataBuffer.TransactionContainer,
                                                   curFamilyContainer.FamilySymbolList,
                                                   ref newPlantNameList))
                {
                    m_PlantNameComboBox.DataSource = newPlantNameList;
                    m_PlantNameComboBox.DisplayMember = "Name";
                }
            }
        }

        private void OnCreatePlantGroupCheckBoxChecked(object sender, EventArgs e)
        {
            // Enabled follows the group tag box, but Checked is not cleared, so LeaderedTagChecked
            // can be true while the box is disabled.
            m_LeaderedTagCheckBox.Enabled = m_CreatePlantGroupTagCheckBox.Checked;
        }

        /// <summary>
        /// SaveSettings captures the view and the type; when either is missing it has already shown
        /// a message, and returning here keeps the dialog open so the user can correct the choice.
        /// </summary>
        private void OnInsertButtonClick(object sender, EventArgs e)
        {
            SaveSettings();
            if (m_CurView == null || m_CurType == null)
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel, so the result is Cancel
            // either way.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void SaveSettings()
        {
            // The view is checked first, then the type; only the first missing one is reported,
            // and no setting is written unless both are present.
            m_CurView = m_LevelComboBox.SelectedItem as View;
            if (m_CurView == null)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("IncorrectLevelMessage"),
                                EPShared.LocalRM.GetString("Error"),
                                MessageBoxIcon.Stop);
                return;
            }

            m_CurType = m_PlantNameComboBox.SelectedItem as FamilySymbol;
            if (m_CurType == null)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("IncorrectFamilySymbolMessage"),
                                EPShared.LocalRM.GetString("Revit"),
                                MessageBoxIcon.Stop);
                return;
            }

            // Encodes the radio buttons as 0, 1 or 2, the codes InitializeControls decodes; all
            // circles is the fallback when neither of the first two is checked.
            int iValue = 0;
            if (m_SelectionSetRadioButton.Checked)
            {
                iValue = 0;
            }
            else if (m_WindowSelectRadioButton.Checked)
            {
                iValue = 1;
            }
            else
            {
                iValue = 2;
            }
            // The integer settings have no document path, so they carry over between documents;
            // the check boxes are stored as 0 or 1.
            ApplicationUtility.Settings.eplSetE_SetSetting( "ConvertPlantsSelectMethodOption", iValue);

            ApplicationUtility.Settings.eplSetE_SetSetting( "ConvertPlantsCreatePlantGroupTag", Convert.ToInt32(m_CreatePlantGroupTagCheckBox.Checked));

            ApplicationUtility.Settings.eplSetE_SetSetting( "ConvertPlantsCreateLeaderedTag", Convert.ToInt32(m_LeaderedTagCheckBox.Checked));

            ApplicationUtility.Settings.eplSetE_SetSetting("ConvertPlantsDeleteExisting", Convert.ToInt32(m_DeleteExistingCheckBox.Checked));

            FamilyContainer curFamilyContainer =
                    m_PlantFamilyComboBox.SelectedItem as FamilyContainer;
            if (curFamilyContainer != null)
            {
                // The family name is saved only when the selected item is a FamilyContainer; the
                // type and view names below are always saved once validation has passed.
                ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "ConvertPlantsFamilyName", curFamilyContainer.FamilyName);
            }

            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "ConvertPlantsPlantName", m_CurType.Name);

            ApplicationUtility.Settings.eplSetE_SetSetting(m_dataBuffer.Document.PathName, "ConvertPlantsViewName", m_CurView.Name);
        }

        /// <summary>
        /// Runs on every close, whether through OK, Cancel or the window frame, so the position is
        /// saved each time.
        /// </summary>
        private void OnConvertPlantFormClosing(object sender, FormClosingEventArgs e)
        {
            //
            // save the dialog position
            //
            SetDialogPosition();
        }

        private void OnLoadFamilyButtonClick(object sender, EventArgs e)
        {
            // Count before loading; if the count is the same after repopulating, the loaded file
            // added no planting family (for example 3 before and 3 after gives the warning below).
            int iCurFamilyCount = m_PlantFamilyComboBox.Items.Count;

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                string sLibraryPath = string.Empty;
                FamilyContainer curFamilyContainer = null;
                Family loadedFamily = null;
                //
                // display the dialog window
                //
                openFileDialog.Title = EPShared.LocalRM.GetString("PleaseSelectPlantingFamilyFileMessage");
                openFileDialog.RestoreDirectory = true;
                openFileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
                // A return of 0 is taken as success, and only then does the picker open in the
                // library folder.
                if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref sLibraryPath) == 0)
                {
                    openFileDialog.InitialDirectory = sLibraryPath;
                }

                bool bFamilyLoaded = false;
                DialogResult dialogResult = DialogResult.OK;
                // Shows the picker again after a failed load. The loop ends when the user cancels
                // or when a load finishes without an SEHException.
                while(dialogResult != DialogResult.Cancel)
                {
                    dialogResult = openFileDialog.ShowDialog();
                    //
                    // see if they want to load a family file
                    //
                    if (dialogResult != DialogResult.Cancel)
                    {
                        try
                        {
                            // The transaction name is the localized prefix followed by the file
                            // name. It is started before LoadFamily, which gets the container by
                            // reference.
                            m_dataBuffer.TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantFamilyTransaction") + openFileDialog.SafeFileName);

                            TransactionContainer transactionContainer = m_dataBuffer.TransactionContainer;
                            // LoadFamily may replace the container, so the returned one is written
                            // back to the buffer before Commit. The loop breaks even when the
                            // result is false.
                            bFamilyLoaded = RevitUtility.LoadFamily(m_dataBuffer.Document, openFileDialog.FileName, out loadedFamily, true, 
                                                                    ref transactionContainer);

                            m_dataBuffer.TransactionContainer = transactionContainer;
                            m_dataBuffer.TransactionContainer.Commit();
                            break;
                        }
                        catch (System.Runtime.InteropServices.SEHException)
                        {
                            // Rolls back the transaction started for this file so the document is
                            // left unchanged, then shows an error and reopens the picker.
                            m_dataBuffer.TransactionContainer.Rollback();
                            bFamilyLoaded = false;
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("PlantingFamilyCantBeLoadedMessage"),
                                                 EPShared.LocalRM.GetString("Error"),
                                                 MessageBoxIcon.Error);
                        }
                    }
                }

                // With nothing loaded, the user is warned only when the family list was empty to
                // start with; otherwise the dialog keeps its current lists.
                if (bFamilyLoaded == false)
                {
                    if (iCurFamilyCount == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("PlantingFamilyNotLoadedMessage"),
                                             EPShared.LocalRM.GetString("Warning"),
                                             MessageBoxIcon.Warning);
                    }
                    return;
                }

                //
                // get a new list of plants types
                //
                m_dataBuffer.PopulateFamilyAndSymbolLists();
                // Rebinding selects the first family and refreshes the plant name list before the
                // loaded family is looked up below.
                m_PlantFamilyComboBox.DataSource = m_dataBuffer.PlantFamilyList;
                m_PlantFamilyComboBox.DisplayMember = "FamilyName";

                //
                // select the newly loaded family
                //
                if (loadedFamily != null)
                {
                    // Selects the loaded family by case-insensitive name, which in turn rebinds
                    // the plant name combo to its types.
                    for (int i = 0; i < m_PlantFamilyComboBox.Items.Count; i++)
                    {
                        curFamilyContainer = m_PlantFamilyComboBox.Items[i] as FamilyContainer;
                        if (curFamilyContainer != null)
                        {
                            if (string.Compare(curFamilyContainer.FamilyName, loadedFamily.Name, true) == 0)
                            {
                                m_PlantFamilyComboBox.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }

                //
                // see if they loaded the wrong family type
                //
                if (m_PlantFamilyComboBox.Items.Count == iCurFamilyCount)
                {
                    // Shown when the count did not grow, meaning the family did not appear in the
                    // planting list.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("FamilyNotPlantingMessage"),
                                         EPShared.LocalRM.GetString("Warning"),
                                         MessageBoxIcon.Warning);
                }
            }
        }



        #endregion


        #region Properties

        /// <summary>
        /// Reads the live control state; the same holds for the other check properties, which are
        /// valid after the dialog closes as long as the form has not been disposed.
        /// </summary>
        public bool SelectionSetChecked
        {
            get { return m_SelectionSetRadioButton.Checked; }
        }

        public bool WindowSelectChecked
        {
            get { return m_WindowSelectRadioButton.Checked; }
        }

        public bool AllCirclesChecked
        {
            get { return m_AllCirclesRadioButton.Checked; }
        }

        public bool DeleteExistingChecked
        {
            get { return m_DeleteExistingCheckBox.Checked; }
        }

        public bool PlaceGroupTagChecked
        {
            get { return m_CreatePlantGroupTagCheckBox.Checked; }
        }

        public bool LeaderedTagChecked
        {
            get { return m_LeaderedTagCheckBox.Checked; }
        }

        /// <summary>
        /// Returns the level of the chosen view through GenLevel. It needs m_CurView to be set, so
        /// it should be read only after an OK result, and it is null for views that have no level.
        /// </summary>
        public Level Level
        {
            get { return m_CurView.GenLevel; }
        }

        /// <summary>
        /// Null unless Insert validated a view.
        /// </summary>
        public View View
        {
            get { return m_CurView; }
        }

        /// <summary>
        /// The plant type picked in the name combo, captured by SaveSettings; it is null unless
        /// Insert validated it.
        /// </summary>
        public FamilySymbol Type
        {
            get { return m_CurType; }
        }

        #endregion


        #region Windows Form Designer generated code.

        /// <summary>
        /// Disposes the designer container when present, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// initialize the controls on the form
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SearchButton = new System.Windows.Forms.Button();
            this.m_PlantNameComboBox = new System.Windows.Forms.ComboBox();
            this.m_PlantNameLabel = new System.Windows.Forms.Label();
            this.m_PlantFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.m_PlantFamilyLabel = new System.Windows.Forms.Label();
            this.m_SelectionMethodsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_AllCirclesRadioButton = new System.Windows.Forms.RadioButton();
            this.m_WindowSelectRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SelectionSetRadioButton = new System.Windows.Forms.RadioButton();
            this.m_PlaceTagGroupBox = new System.Windows.Forms.GroupBox();
            this.m_LeaderedTagCheckBox = new System.Windows.Forms.CheckBox();
            this.m_CreatePlantGroupTagCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DeleteExistingCheckBox = new System.Windows.Forms.CheckBox();
            this.m_InsertButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_LevelComboBox = new System.Windows.Forms.ComboBox();
            this.m_LevelLabel = new System.Windows.Forms.Label();
            this.m_LoadFamilyButton = new System.Windows.Forms.Button();
            this.m_SelectionMethodsGroupBox.SuspendLayout();
            this.m_PlaceTagGroupBox.SuspendLayout();
            this.SuspendLayout();

            // 
            // m_SearchButton
            // 
            this.m_SearchButton.Location = new System.Drawing.Point(335, 37);
            this.m_SearchButton.Name = "m_SearchButton";
            this.m_SearchButton.Size = new System.Drawing.Size(75, 23);
            this.m_SearchButton.TabIndex = 5;
            this.m_SearchButton.Text = "Sea&rch";
            this.m_SearchButton.UseVisualStyleBackColor = true;
            this.m_SearchButton.Click += new System.EventHandler(this.OnSearchButtonClick);
            // 
            // m_PlantNameComboBox
            // 
            this.m_PlantNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PlantNameComboBox.FormattingEnabled = true;
            this.m_PlantNameComboBox.Location = new System.Drawing.Point(115, 39);
            this.m_PlantNameComboBox.Name = "m_PlantNameComboBox";
            this.m_PlantNameComboBox.Size = new System.Drawing.Size(214, 21);
            this.m_PlantNameComboBox.TabIndex = 4;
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
            // m_PlantFamilyComboBox
            // 
            this.m_PlantFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PlantFamilyComboBox.FormattingEnabled = true;
            this.m_PlantFamilyComboBox.Location = new System.Drawing.Point(115, 12);
            this.m_PlantFamilyComboBox.Name = "m_PlantFamilyComboBox";
            this.m_PlantFamilyComboBox.Size = new System.Drawing.Size(214, 21);
            this.m_PlantFamilyComboBox.TabIndex = 1;
            this.m_PlantFamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnPlantFamilyComboBoxSelectedIndexChanged);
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
            // m_SelectionMethodsGroupBox
            // 
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_AllCirclesRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_WindowSelectRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_SelectionSetRadioButton);
            this.m_SelectionMethodsGroupBox.Location = new System.Drawing.Point(12, 66);
            this.m_SelectionMethodsGroupBox.Name = "m_SelectionMethodsGroupBox";
            this.m_SelectionMethodsGroupBox.Size = new System.Drawing.Size(398, 43);
            this.m_SelectionMethodsGroupBox.TabIndex = 6;
            this.m_SelectionMethodsGroupBox.TabStop = false;
            this.m_SelectionMethodsGroupBox.Text = "Selection Methods";
            // 
            // m_AllCirclesRadioButton
            // 
            this.m_AllCirclesRadioButton.AutoSize = true;
            this.m_AllCirclesRadioButton.Location = new System.Drawing.Point(286, 19);
            this.m_AllCirclesRadioButton.Name = "m_AllCirclesRadioButton";
            this.m_AllCirclesRadioButton.Size = new System.Drawing.Size(70, 17);
            this.m_AllCirclesRadioButton.TabIndex = 2;
            this.m_AllCirclesRadioButton.TabStop = true;
            this.m_AllCirclesRadioButton.Text = "&All Circles";
            this.m_AllCirclesRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_WindowSelectRadioButton
            // 
            this.m_WindowSelectRadioButton.AutoSize = true;
            this.m_WindowSelectRadioButton.Location = new System.Drawing.Point(144, 19);
            this.m_WindowSelectRadioButton.Name = "m_WindowSelectRadioButton";
            this.m_WindowSelectRadioButton.Size = new System.Drawing.Size(97, 17);
            this.m_WindowSelectRadioButton.TabIndex = 1;
            this.m_WindowSelectRadioButton.TabStop = true;
            this.m_WindowSelectRadioButton.Text = "&Window Select";
            this.m_WindowSelectRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SelectionSetRadioButton
            // 
            this.m_SelectionSetRadioButton.AutoSize = true;
            this.m_SelectionSetRadioButton.Location = new System.Drawing.Point(6, 19);
            this.m_SelectionSetRadioButton.Name = "m_SelectionSetRadioButton";
            this.m_SelectionSetRadioButton.Size = new System.Drawing.Size(88, 17);
            this.m_SelectionSetRadioButton.TabIndex = 0;
            this.m_SelectionSetRadioButton.TabStop = true;
            this.m_SelectionSetRadioButton.Text = "&Selection Set";
            this.m_SelectionSetRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_PlaceTagGroupBox
            // 
            this.m_PlaceTagGroupBox.Controls.Add(this.m_LeaderedTagCheckBox);
            this.m_PlaceTagGroupBox.Controls.Add(this.m_CreatePlantGroupTagCheckBox);
            this.m_PlaceTagGroupBox.Location = new System.Drawing.Point(12, 142);
            this.m_PlaceTagGroupBox.Name = "m_PlaceTagGroupBox";
            this.m_PlaceTagGroupBox.Size = new System.Drawing.Size(399, 66);
            this.m_PlaceTagGroupBox.TabIndex = 9;
            this.m_PlaceTagGroupBox.TabStop = false;
            this.m_PlaceTagGroupBox.Text = "Place Tag";
            // 
            // m_LeaderedTagCheckBox
            // 
            this.m_LeaderedTagCheckBox.AutoSize = true;
            this.m_LeaderedTagCheckBox.Enabled = false;
            this.m_LeaderedTagCheckBox.Location = new System.Drawing.Point(22, 42);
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
            this.m_CreatePlantGroupTagCheckBox.CheckStateChanged += new System.EventHandler(this.OnCreatePlantGroupCheckBoxChecked);
            // 
            // m_DeleteExistingCheckBox
            // 
            this.m_DeleteExistingCheckBox.AutoSize = true;
            this.m_DeleteExistingCheckBox.Location = new System.Drawing.Point(12, 214);
            this.m_DeleteExistingCheckBox.Name = "m_DeleteExistingCheckBox";
            this.m_DeleteExistingCheckBox.Size = new System.Drawing.Size(137, 17);
            this.m_DeleteExistingCheckBox.TabIndex = 10;
            this.m_DeleteExistingCheckBox.Text = "Delete E&xisting Element";
            this.m_DeleteExistingCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_InsertButton
            // 
            this.m_InsertButton.Location = new System.Drawing.Point(254, 237);
            this.m_InsertButton.Name = "m_InsertButton";
            this.m_InsertButton.Size = new System.Drawing.Size(75, 23);
            this.m_InsertButton.TabIndex = 11;
            this.m_InsertButton.Text = "&Insert";
            this.m_InsertButton.UseVisualStyleBackColor = true;
            this.m_InsertButton.Click += new System.EventHandler(this.OnInsertButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(335, 237);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 12;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_LevelComboBox
            // 
            this.m_LevelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_LevelComboBox.FormattingEnabled = true;
            this.m_LevelComboBox.Location = new System.Drawing.Point(115, 115);
            this.m_LevelComboBox.Name = "m_LevelComboBox";
            this.m_LevelComboBox.Size = new System.Drawing.Size(214, 21);
            this.m_LevelComboBox.TabIndex = 8;
            // 
            // m_LevelLabel
            // 
            this.m_LevelLabel.AutoSize = true;
            this.m_LevelLabel.Location = new System.Drawing.Point(12, 118);
            this.m_LevelLabel.Name = "m_LevelLabel";
            this.m_LevelLabel.Size = new System.Drawing.Size(36, 13);
            this.m_LevelLabel.TabIndex = 7;
            this.m_LevelLabel.Text = "&Level:";
            // 
            // m_LoadFamilyButton
            // 
            this.m_LoadFamilyButton.Location = new System.Drawing.Point(335, 13);
            this.m_LoadFamilyButton.Name = "m_LoadFamilyButton";
            this.m_LoadFamilyButton.Size = new System.Drawing.Size(24, 20);
            this.m_LoadFamilyButton.TabIndex = 2;
            this.m_LoadFamilyButton.TabStop = false;
            this.m_LoadFamilyButton.Text = "...";
            this.m_LoadFamilyButton.UseVisualStyleBackColor = true;
            this.m_LoadFamilyButton.Click += new System.EventHandler(this.OnLoadFamilyButtonClick);
            // 
            // ConvertPlantForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(422, 272);
            this.Controls.Add(this.m_LoadFamilyButton);
            this.Controls.Add(this.m_LevelComboBox);
            this.Controls.Add(this.m_LevelLabel);
            this.Controls.Add(this.m_PlaceTagGroupBox);
            this.Controls.Add(this.m_DeleteExistingCheckBox);
            this.Controls.Add(this.m_InsertButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_SelectionMethodsGroupBox);
            this.Controls.Add(this.m_SearchButton);
            this.Controls.Add(this.m_PlantNameComboBox);
            this.Controls.Add(this.m_PlantNameLabel);
            this.Controls.Add(this.m_PlantFamilyComboBox);
            this.Controls.Add(this.m_PlantFamilyLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ConvertPlantForm";
            this.Text = "Convert Plants";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnConvertPlantFormClosing);
            this.m_SelectionMethodsGroupBox.ResumeLayout(false);
            this.m_SelectionMethodsGroupBox.PerformLayout();
            this.m_PlaceTagGroupBox.ResumeLayout(false);
            this.m_PlaceTagGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = m_InsertButton;
            this.CancelButton = m_CancelButton;
        }       

        #endregion

        #endregion
    }
}
