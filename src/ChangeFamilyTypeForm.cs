/*
 * Builds a modal picker for a replacement Site family type. The constructor stores the document,
 * transaction container and IxnelixID, then InitializeControls fills m_FamilyList from the
 * document and preselects the current family and type by name. Picking a family rebinds the type
 * combo box to that family's symbols. The file button loads a family inside a transaction and
 * rebuilds the same list. The caller reads NewTypeValue after the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// Dialog for choosing a new family and type for an element. It only offers Site
    /// symbols whose SiteworksID parameter equals the current IxnelixID as three digits. The
    /// choice is read through NewTypeValue after OK.
    /// </summary>
    public class ChangeFamilyTypeForm : BaseDialog
    {
        #region Private Vars
        private System.ComponentModel.IContainer components;
        private Button m_OKButton;
        private Button m_CancelButton;
        private Label m_CurrentTypeLabel;
        private Label m_CurrentFamilyLabel;
        private Label m_CurrentFamilyValueLabel;
        private Button m_LoadFamilyButton;
        private ComboBox m_NewTypeComboBox;
        private Label m_NewTypeLabel;
        private ComboBox m_NewFamilyComboBox;
        private Label m_NewFamilyLabel;
        private Label m_CurrentTypeValueLabel;
        private Document m_Document;
        /// <summary>
        /// Started, committed or rolled back here only around a family load, and passed by ref to
        /// RevitUtility.LoadFamily.
        /// </summary>
        private TransactionContainer m_TransactionContainer;

        /// <summary>
        /// Holds one entry per family name with its matching symbols. The same list object is the
        /// family combo box's DataSource and is cleared and refilled in place by
        /// PopulateFamilyList.
        /// </summary>
        private List<FamilyContainer> m_FamilyList;

        // Indicates which IxnelixID the current value is associated with.
        private IxnelixID m_CurrentIxnelixId = IxnelixID.SoftTerrain;
        #endregion // Private Vars

        #region Accessors
        #region NewTypeValue
        /// <summary>
        /// This is null when nothing is selected, e.g. when no family matches the IxnelixID, so
        /// callers must check before use.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol NewTypeValue
        {
            get
            {
                if (m_NewTypeComboBox.SelectedItem != null)
                {
                    // Items are the symbols of the selected FamilyContainer, bound in
                    // OnFamilyComboBoxSelectedIndexChanged.
                    return m_NewTypeComboBox.SelectedItem as Autodesk.Revit.DB.FamilySymbol;
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion // NewTypeValue
        #endregion // Accessors

        public ChangeFamilyTypeForm(Document _Document, TransactionContainer _TransactionContainer, string _strCurrentFamilyValue, string _strCurrentTypeValue, IxnelixID _CurrentIxnelixID)
        {
            InitializeComponent();

            this.Text = EPShared.LocalRM.GetString("ChangeFamilyTypeDialog");
            m_CurrentFamilyLabel.Text = EPShared.LocalRM.GetString("CurrentFamilyDialog");
            m_CurrentTypeLabel.Text = EPShared.LocalRM.GetString("CurrentTypeDialog");
            m_NewFamilyLabel.Text = EPShared.LocalRM.GetString("AMP_NewFamilyDialog");
            m_NewTypeLabel.Text = EPShared.LocalRM.GetString("New_AMP_TypeDialog");

            // InitializeControls later matches the combo box items against these value labels, so
            // they must be set before it runs.
            m_CurrentFamilyValueLabel.Text = _strCurrentFamilyValue;
            m_CurrentTypeValueLabel.Text = _strCurrentTypeValue;

            // Only an empty string greys out the caption; a null value leaves it enabled.
            if (_strCurrentFamilyValue == string.Empty)
            {
                m_CurrentFamilyLabel.Enabled = false;
            }
            if (_strCurrentTypeValue == string.Empty)
            {
                m_CurrentTypeLabel.Enabled = false;
            }
            ContextualHelpID = "HID_SDchangeFamilyType";

            m_FamilyList = new List<FamilyContainer>();
            m_Document = _Document;
            m_TransactionContainer = _TransactionContainer;
            m_CurrentIxnelixId = _CurrentIxnelixID;

            // This has to run after the fields above are set, because PopulateFamilyList reads
            // m_Document and m_CurrentIxnelixId.
            InitializeControls();
        }

        #region InitializeControls
        private void InitializeControls()
        {
            // Paired with SetDialogPosition, which OnChangeValueClosing calls.
            GetDialogPosition();

            PopulateFamilyList();

            // Binding a non-empty list selects its first entry and raises SelectedIndexChanged,
            // which fills the type combo box before the loops below run.
            m_NewFamilyComboBox.DataSource = m_FamilyList;
            m_NewFamilyComboBox.DisplayMember = "FamilyName";

            FamilyContainer CurrentFamilyContainer = null;

            // Searches for the current family name, ignoring case. For example, the label "Grass"
            // matches the container "GRASS" at index 2, so SelectedIndex becomes 2 and the handler
            // binds that family's symbols. With no match the default selection stays.
            for (int i = 0; i < m_NewFamilyComboBox.Items.Count; i++)
            {
                CurrentFamilyContainer = m_NewFamilyComboBox.Items[i] as FamilyContainer;

                if (CurrentFamilyContainer != null)
                {
                    if (string.Compare(CurrentFamilyContainer.FamilyName, m_CurrentFamilyValueLabel.Text, true) == 0)
                    {
                        m_NewFamilyComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            Autodesk.Revit.DB.FamilySymbol CurrentFamilyType = null;

            // Searches only the types bound for the selected family. If the family list is empty,
            // the type combo box has no items and NewTypeValue stays null.
            for (int i = 0; i < m_NewTypeComboBox.Items.Count; i++)
            {
                CurrentFamilyType = m_NewTypeComboBox.Items[i] as Autodesk.Revit.DB.FamilySymbol;

                if (CurrentFamilyType != null)
                {
                    if (string.Compare(CurrentFamilyType.Name, m_CurrentTypeValueLabel.Text, true) == 0)
                    {
                        m_NewTypeComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        #endregion // InitializeControls

        #region PopulateFamilyList
        private void PopulateFamilyList()
        {
            int MinimumNumberOfOverrides = 0;
            Parameter CurSiteworksID = null;

            // Clearing the list, rather than replacing it, keeps the object the family combo box
            // is bound to.
            m_FamilyList.Clear();

            CurSiteworksID = null;
            Autodesk.Revit.DB.FamilySymbol CurrentFamilyType = null;
            // The ID is the IxnelixID's integer value padded to three digits, e.g. 7 becomes
            // "007". It is compared with the parameter string, ignoring case. The lambda also
            // assigns CurSiteworksID as a side effect.
            List<Element> FamilySymbols = 
                new FilteredElementCollector(m_Document)
                .OfClass(typeof(Autodesk.Revit.DB.FamilySymbol))
                .OfCategory(BuiltInCategory.OST_Site)
                .Where(CurrentElement => 
                    (CurSiteworksID = CurrentElement.LookupParameter(RevitParameters.SiteworksIDFamilyParameter)) != null && 
                    string.Compare(CurSiteworksID.AsString(), Convert.ToInt32(m_CurrentIxnelixId).ToString("000"), true) == 0)
                .ToList();

            bool bAdded = false;
            // Groups the symbols by family name, ignoring case, in the order the collector returns
            // them. For example, symbols A:T1, B:T1 and A:T2 give containers A [T1, T2] and B
            // [T1].
            foreach (Element e in FamilySymbols)
            {
                CurrentFamilyType = e as Autodesk.Revit.DB.FamilySymbol;

                if (CurrentFamilyType != null && CurrentFamilyType.Category != null)
                {
                    CurSiteworksID = CurrentFamilyType.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);

                    if (CurSiteworksID != null)
                    {
                        if (string.Compare(CurSiteworksID.AsString(), Convert.ToInt32(m_CurrentIxnelixId).ToString("000"), true) == 0)
                        {
                            // Reset for each symbol. It stays false when no existing container has
                            // the same family name, and then a new container is created.
                            bAdded = false;
                            for (int i = MinimumNumberOfOverrides; i < m_FamilyList.Count; i++)
                            {
                                if (string.Compare(m_FamilyList[i].FamilyName, CurrentFamilyType.Family.Name, true) == 0)
                                {
                                    m_FamilyList[i].FamilySymbolList.Add(CurrentFamilyType);
                                    bAdded = true;
                                    break;
                                }
                            }
                            if (bAdded == false)
                            {
                                FamilyContainer NewFamilyContainer =
                                    new FamilyContainer(CurrentFamilyType.Family.Name);
                                NewFamilyContainer.FamilySymbolList.Add(CurrentFamilyType);
                                m_FamilyList.Add(NewFamilyContainer);
                            }
                        }
                    }
                }
            }

            // Only the symbols inside each family are sorted; the families keep the order in which
            // they were first found.
            FamilySymbolComparer CurrentFamilyComparer =
                new FamilySymbolComparer();

            for (int i = 0; i < m_FamilyList.Count; i++)
            {
                m_FamilyList[i].FamilySymbolList.Sort(CurrentFamilyComparer);
            }
        }
        #endregion // PopulateFamilyList
        
        #region Event Handlers
        #region OnOKButtonClick
        private void OnOKButtonClick(object sender, EventArgs e)
        {
            // Setting DialogResult before Close lets the caller of ShowDialog see OK; FormClosing
            // then stores the position.
            DialogResult = DialogResult.OK;
            Close();
        }
        #endregion // OnOKButtonClick
        
        #region OnCancelButtonClick
        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion // OnCancelButtonClick
        
        #region OnChangeValueClosing
        /// <summary>
        /// Runs on every way of closing, including the title bar button, so the position is stored
        /// each time.
        /// </summary>
        private void OnChangeValueClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }
        #endregion // OnChangeValueClosing
        
        #region OnLoadFamilyButtonClick
        private void OnLoadFamilyButtonClick(object sender, EventArgs e)
        {
            // Taken before any load so the end of the method can tell whether the load added a
            // family to the list.
            int PreviousCount = m_NewFamilyComboBox.Items.Count;

            using (OpenFileDialog MyOpenFileDialog = new OpenFileDialog())
            {
                string strInitialDirectory = string.Empty;
                FamilyContainer NewFamilyContainer = null;
                Family LoadedFamily = null;

                MyOpenFileDialog.Title = EPShared.LocalRM.GetString("PleaseSelectSoftTerrainFamilyFileMessage");
                MyOpenFileDialog.RestoreDirectory = true;
                MyOpenFileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

                // The library folder becomes the start folder only when GetLibraryPath returns 0.
                if (ApplicationUtility.RegistryPaths.GetLibraryPath(string.Empty, ref strInitialDirectory) == 0)
                {
                    MyOpenFileDialog.InitialDirectory = strInitialDirectory;
                }

                bool bFamilyLoaded = false;
                DialogResult CurrentDialogResult = DialogResult.OK;
                // Shows the file picker again after each load that raises an SEHException, until
                // the user cancels. The first load without that exception leaves the loop,
                // whatever LoadFamily returned.
                while (CurrentDialogResult != DialogResult.Cancel)
                {
                    CurrentDialogResult = MyOpenFileDialog.ShowDialog();
                    if (CurrentDialogResult != DialogResult.Cancel)
                    {
                        try
                        {
                            // The transaction name ends with the chosen file's name, without its
                            // folder.
                            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadSoftTerrainFamilyTransaction") + MyOpenFileDialog.SafeFileName);
                            bFamilyLoaded = RevitUtility.LoadFamily(m_Document, MyOpenFileDialog.FileName, out LoadedFamily, true, ref m_TransactionContainer);
                            m_TransactionContainer.Commit();
                            break;
                        }
                        catch (System.Runtime.InteropServices.SEHException)
                        {
                            // Rolls back the started transaction before the error message and the
                            // next picker.
                            m_TransactionContainer.Rollback();
                            bFamilyLoaded = false;
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("SoftTerrainFamilyCantBeLoadedMessage")
                                + Convert.ToInt32(m_CurrentIxnelixId).ToString("000")
                                + EPShared.LocalRM.GetString("TypeParameterFamilyFileMessage"),
                                EPShared.LocalRM.GetString("Error"),
                                MessageBoxIcon.Error);
                        }
                    }
                }
                // With no family loaded the dialog stays as it was. The warning appears only when
                // the family list was already empty.
                if (bFamilyLoaded == false)
                {
                    if (PreviousCount == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("SoftTerrainFamilyNotLoadedWithIDMessage")
                            + Convert.ToInt32(m_CurrentIxnelixId).ToString("000")
                            + EPShared.LocalRM.GetString("TypeParameterFamilyNotLoadedMessage"),
                            EPShared.LocalRM.GetString("Warning"),
                            MessageBoxIcon.Warning);
                    }
                    return;
                }

                // Rebuilds the list from the document so a newly loaded matching family and its
                // types appear.
                PopulateFamilyList();

                // m_FamilyList is the same object as before, so the binding is cleared first to
                // make the combo box read the refilled list.
                m_NewFamilyComboBox.DataSource = null;
                m_NewFamilyComboBox.DataSource = m_FamilyList;
                m_NewFamilyComboBox.DisplayMember = "FamilyName";

                if (LoadedFamily != null)
                {
                    // Search through the combo box to find the familycontainer with that family name. Set the combo box index to that and start the display of values labels.
                    for (int i = 0; i < m_NewFamilyComboBox.Items.Count; i++)
                    {
                        NewFamilyContainer = m_NewFamilyComboBox.Items[i] as FamilyContainer;

                        if (NewFamilyContainer != null)
                        {
                            if (string.Compare(NewFamilyContainer.FamilyName, LoadedFamily.Name, true) == 0)
                            {
                                m_NewFamilyComboBox.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                }

                // An unchanged count means the load added no entry, for example because the
                // family's symbols lack the matching SiteworksID value or the family was already
                // listed.
                if (PreviousCount == m_NewFamilyComboBox.Items.Count)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("FamilyNotSoftTerrainMessage")
                        + Convert.ToInt32(m_CurrentIxnelixId).ToString("000")
                        + EPShared.LocalRM.GetString("TypeParameterFamilyMessage"),
                        EPShared.LocalRM.GetString("Warning"),
                        MessageBoxIcon.Warning);
                }
            }
        }
        #endregion // OnLoadFamilyButtonClick
        
        #region OnFamilyComboBoxSelectedIndexChanged
        private void OnFamilyComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection, as while the DataSource is reset to null, leaves the type combo
            // box bound to its previous list.
            FamilyContainer SelectedFamilyContainer = m_NewFamilyComboBox.SelectedItem as FamilyContainer;

            if (SelectedFamilyContainer != null)
            {
                m_NewTypeComboBox.DataSource = SelectedFamilyContainer.FamilySymbolList;
                // Shows each FamilySymbol by its Name.
                m_NewTypeComboBox.DisplayMember = "Name";
            }
        }
        #endregion // OnFamilyComboBoxSelectedIndexChanged
        #endregion // Event Handlers
        
        #region InitializeComponent
        /// <summary>
        /// Creates and places the controls and wires the handlers. The constructor replaces the
        /// captions set here with localized texts. AcceptButton and CancelButton map Enter to OK
        /// and Esc to Cancel, and their click handlers set DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeFamilyTypeForm));
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_CurrentTypeLabel = new System.Windows.Forms.Label();
            this.m_CurrentFamilyLabel = new System.Windows.Forms.Label();
            this.m_CurrentFamilyValueLabel = new System.Windows.Forms.Label();
            this.m_LoadFamilyButton = new System.Windows.Forms.Button();
            this.m_NewTypeComboBox = new System.Windows.Forms.ComboBox();
            this.m_NewTypeLabel = new System.Windows.Forms.Label();
            this.m_NewFamilyComboBox = new System.Windows.Forms.ComboBox();
            this.m_NewFamilyLabel = new System.Windows.Forms.Label();
            this.m_CurrentTypeValueLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(222, 118);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 9;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(303, 118);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 10;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_CurrentTypeLabel
            // 
            this.m_CurrentTypeLabel.AutoSize = true;
            this.m_CurrentTypeLabel.Location = new System.Drawing.Point(12, 41);
            this.m_CurrentTypeLabel.Name = "m_CurrentTypeLabel";
            this.m_CurrentTypeLabel.Size = new System.Drawing.Size(71, 13);
            this.m_CurrentTypeLabel.TabIndex = 2;
            this.m_CurrentTypeLabel.Text = "Current Type:";
            // 
            // m_CurrentFamilyLabel
            // 
            this.m_CurrentFamilyLabel.AutoSize = true;
            this.m_CurrentFamilyLabel.Location = new System.Drawing.Point(12, 15);
            this.m_CurrentFamilyLabel.Name = "m_CurrentFamilyLabel";
            this.m_CurrentFamilyLabel.Size = new System.Drawing.Size(76, 13);
            this.m_CurrentFamilyLabel.TabIndex = 0;
            this.m_CurrentFamilyLabel.Text = "Current Family:";
            // 
            // m_CurrentFamilyValueLabel
            // 
            this.m_CurrentFamilyValueLabel.AutoSize = true;
            this.m_CurrentFamilyValueLabel.Location = new System.Drawing.Point(130, 15);
            this.m_CurrentFamilyValueLabel.Name = "m_CurrentFamilyValueLabel";
            this.m_CurrentFamilyValueLabel.Size = new System.Drawing.Size(34, 13);
            this.m_CurrentFamilyValueLabel.TabIndex = 1;
            this.m_CurrentFamilyValueLabel.Text = "Value";
            // 
            // m_LoadFamilyButton
            // 
            this.m_LoadFamilyButton.Location = new System.Drawing.Point(354, 64);
            this.m_LoadFamilyButton.Name = "m_LoadFamilyButton";
            this.m_LoadFamilyButton.Size = new System.Drawing.Size(24, 20);
            this.m_LoadFamilyButton.TabIndex = 6;
            this.m_LoadFamilyButton.TabStop = false;
            this.m_LoadFamilyButton.Text = "...";
            this.m_LoadFamilyButton.UseVisualStyleBackColor = true;
            this.m_LoadFamilyButton.Click += new System.EventHandler(this.OnLoadFamilyButtonClick);
            // 
            // m_NewTypeComboBox
            // 
            this.m_NewTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_NewTypeComboBox.FormattingEnabled = true;
            this.m_NewTypeComboBox.Location = new System.Drawing.Point(133, 91);
            this.m_NewTypeComboBox.Name = "m_NewTypeComboBox";
            this.m_NewTypeComboBox.Size = new System.Drawing.Size(215, 21);
            this.m_NewTypeComboBox.TabIndex = 8;
            // 
            // m_NewTypeLabel
            // 
            this.m_NewTypeLabel.AutoSize = true;
            this.m_NewTypeLabel.Location = new System.Drawing.Point(12, 94);
            this.m_NewTypeLabel.Name = "m_NewTypeLabel";
            this.m_NewTypeLabel.Size = new System.Drawing.Size(59, 13);
            this.m_NewTypeLabel.TabIndex = 7;
            this.m_NewTypeLabel.Text = "New Type:";
            // 
            // m_NewFamilyComboBox
            // 
            this.m_NewFamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_NewFamilyComboBox.FormattingEnabled = true;
            this.m_NewFamilyComboBox.Location = new System.Drawing.Point(133, 64);
            this.m_NewFamilyComboBox.Name = "m_NewFamilyComboBox";
            this.m_NewFamilyComboBox.Size = new System.Drawing.Size(215, 21);
            this.m_NewFamilyComboBox.TabIndex = 5;
            this.m_NewFamilyComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFamilyComboBoxSelectedIndexChanged);
            // 
            // m_NewFamilyLabel
            // 
            this.m_NewFamilyLabel.AutoSize = true;
            this.m_NewFamilyLabel.Location = new System.Drawing.Point(12, 67);
            this.m_NewFamilyLabel.Name = "m_NewFamilyLabel";
            this.m_NewFamilyLabel.Size = new System.Drawing.Size(64, 13);
            this.m_NewFamilyLabel.TabIndex = 4;
            this.m_NewFamilyLabel.Text = "&New Family:";
            // 
            // m_CurrentTypeValueLabel
            // 
            this.m_CurrentTypeValueLabel.AutoSize = true;
            this.m_CurrentTypeValueLabel.Location = new System.Drawing.Point(130, 41);
            this.m_CurrentTypeValueLabel.Name = "m_CurrentTypeValueLabel";
            this.m_CurrentTypeValueLabel.Size = new System.Drawing.Size(34, 13);
            this.m_CurrentTypeValueLabel.TabIndex = 3;
            this.m_CurrentTypeValueLabel.Text = "Value";
            // 
            // ChangeFamilyTypeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 153);
            this.Controls.Add(this.m_CurrentTypeValueLabel);
            this.Controls.Add(this.m_LoadFamilyButton);
            this.Controls.Add(this.m_NewTypeComboBox);
            this.Controls.Add(this.m_NewTypeLabel);
            this.Controls.Add(this.m_NewFamilyComboBox);
            this.Controls.Add(this.m_NewFamilyLabel);
            this.Controls.Add(this.m_CurrentFamilyValueLabel);
            this.Controls.Add(this.m_CurrentFamilyLabel);
            this.Controls.Add(this.m_CurrentTypeLabel);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChangeFamilyTypeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Family Type";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnChangeValueClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = this.m_OKButton;
            this.CancelButton = this.m_CancelButton;
        }
        #endregion // InitializeComponent

        #region Dispose
        /// <summary>
        /// Disposes the component container, when there is one, before the base form releases its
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
        #endregion // Dispose
    }
}  // End of namespace DraviLix
