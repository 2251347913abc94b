/*
 * Shows a modal dialog that lists plant family types with their service life and maximum height
 * and width. The user can edit one type through a sub-dialog, pick a selection method and enter a
 * simulation age. The constructor first reads the document's length formatting, then restores
 * saved settings and fills the list. Each row's Tag is the index of its entry in m_LocalList, and
 * editing, refreshing and the FamilySymbolLocalList property all rely on it. Apply validates the
 * input, saves the settings and closes with OK. The caller then reads the radio-button flags, the
 * selected entries and Age.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using View = System.Windows.Forms.View;
using System.Linq;

// Local Directives 

using PlantSymbol = DraviLix.FamilySymbolContainer;

namespace DraviLix
{
    /// <summary>
    /// Dialog over a GrowthSimulation buffer. It keeps the plant list, the length unit formatting
    /// used for display, and the current sort column.
    /// </summary>
    public class GrowthSimulationForm : BaseDialog
    {
        /// <summary>
        /// Document units, passed to every length-to-text conversion for the height and width
        /// columns.
        /// </summary>
        Units m_Units = null;
        /// <summary>
        /// Length format options, whose display units and accuracy format the maximum height and
        /// width.
        /// </summary>
        protected FormatOptions m_FormatOptions = null;
        protected DisplayUnit m_DisplayUnitSystem;
        /// <summary>
        /// Unit symbol used when formatting lengths; it falls back to UST_NONE when the format
        /// options have no symbol.
        /// </summary>
        UnitSymbolType m_UnitSymbolType;

        private GrowthSimulation m_dataBuffer = null;
        protected DecimalSymbol m_DecimalSymbolType;

        /// <summary>
        /// Column last clicked for sorting; -1 means no column yet, so the first click on any
        /// column sorts ascending.
        /// </summary>
        int m_nMixtListViewSortColumn = -1;
        /// <summary>
        /// Plant entries behind the list rows, replaced by the data buffer's list in SetupListView;
        /// row Tags index into it.
        /// </summary>
        List<PlantSymbol> m_LocalList = new List<PlantSymbol>();

        /// <summary>
        /// Builds the dialog from the data buffer. The localized captions replace the texts set in
        /// InitializeComponent, so InitializeComponent must run first.
        /// </summary>
        public GrowthSimulationForm(GrowthSimulation _dataBuffer)
        {
            InitializeComponent();

            this.Text = EPShared.LocalRM.GetString("PlantGrowthSimulationDialog");
            m_DynGroupBox.Text = EPShared.LocalRM.GetString("PlantGrowthDialog");
            m_ModifyButton.Text = EPShared.LocalRM.GetString("AMP_ModifyDialog");
            m_PlantGrowthAgeGroupBox.Text = EPShared.LocalRM.GetString("PlantGrowthAgeDialog");
            m_SimulationAge.Text = EPShared.LocalRM.GetString("A_AMP_geDialog");
            m_SelectionMethodsGroupBox.Text = EPShared.LocalRM.GetString("SelectionMethodsDialog");
            m_SelectionSetRadioButton.Text = EPShared.LocalRM.GetString("AMP_SelectionSetDialog");
            m_WindowSelectRadioButton.Text = EPShared.LocalRM.GetString("AMP_WindowSelectDialog");
            m_AllInstancesRadioButton.Text = EPShared.LocalRM.GetString("All_AMP_InstancesDialog");
            m_PlantGrowthApply.Text = EPShared.LocalRM.GetString("AMP_ApplyDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            m_dataBuffer = _dataBuffer;

            // Length is the only unit type read, so both the height and width columns use the
            // length format.
            m_FormatOptions = m_dataBuffer.Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
            m_DisplayUnitSystem = m_dataBuffer.Document.DisplayUnitSystem;
            m_Units = m_dataBuffer.Document.GetUnits();
            try
            {
                m_UnitSymbolType = m_FormatOptions.UnitSymbol;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException)
            {
                // Unit symbol type is NONE.
                m_UnitSymbolType = UnitSymbolType.UST_NONE;
            }
            // Decimal symbol, passed only to the Modify sub-dialog so it can parse and show
            // numbers consistently.
            m_DecimalSymbolType = m_dataBuffer.Document.GetUnits().DecimalSymbol;
        
            // Must come after the unit fields are set, because SetupListView formats heights and
            // widths with m_FormatOptions, m_UnitSymbolType and m_Units.
            InitializeControls();

            ManagePlants.VerifySharedParameters(m_dataBuffer.Document, m_dataBuffer.TransactionContainer);
        }

        /// <summary>
        /// Restores the saved selection method and age, then builds the list. Saved values are read
        /// here and written only by SaveSettings on Apply.
        /// </summary>
        private void InitializeControls()
        {
            int nValue = 0;

            GetDialogPosition();

            // Set the initial radio button
            m_SelectionSetRadioButton.Checked = true;
            // Stored codes are 0 for Selection Set and 1 for Window Select; any other stored
            // value, such as 2, checks All Instances. If nothing is stored, Selection Set from the
            // line above stays checked.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("GrowthSimulationSelectMethodOption", ref nValue))
            {
                if (nValue == 0)
                    m_SelectionSetRadioButton.Checked = true;
                else if (nValue == 1)
                    m_WindowSelectRadioButton.Checked = true;
                else
                    m_AllInstancesRadioButton.Checked = true;
            }

            // Set the initial age textbox value
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("GrowthSimulationAge", ref nValue))
            {
                // nValue was reused from the selection-method read. Setting it to 0 when no age is
                // stored keeps whatever that read left from showing as the age.
                nValue = 0;
            }
            // The box shows a whole number, since the age setting is stored as an int by
            // SaveSettings.
            m_AgeTextBox.Text = nValue.ToString();

            SetupListView();
        }

        // Setup plant growth list view
        private void SetupListView()
        {
            // The rows are built from this list, and each row keeps its position here in its Tag.
            m_LocalList = m_dataBuffer.ExistingPlantSymbolList;
            m_TypeListView.View = View.Details;

                m_TypeListView.Columns.Add(EPShared.LocalRM.GetString("FamilyString"));
                m_TypeListView.Columns.Add(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"));
                m_TypeListView.Columns.Add(EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter"));
                m_TypeListView.Columns.Add(EPShared.LocalRM.GetString("MaximumString") + " " + EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"));
                m_TypeListView.Columns.Add(EPShared.LocalRM.GetString("MaximumString") + " " + EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"));

            // Splits the width evenly over the five columns, less a 5 pixel margin. For example,
            // at the list's initial width of 372: (372 - 5) / 5 = 73 pixels each, using integer
            // division.
            int viewWidth = (m_TypeListView.Width - 5) / m_TypeListView.Columns.Count;
            for (int i = 0; i < m_TypeListView.Columns.Count; i++)
                m_TypeListView.Columns[i].Width = viewWidth;
                    
            // Create and insert the item we are going to work with
            ListViewItem item = new ListViewItem();
            // sValue is reset to the not-available text before every column, so a missing value
            // never shows the previous column's value.
            string sValue = String.Empty;
                    
            // One row per entry, in list order. Column 0 is the family name, then type name,
            // service life, maximum height and maximum width, in the same order UpdateList
            // rebuilds them.
            for (int i = 0; i < m_LocalList.Count; i++)
            {
                // Set a default value
                sValue = EPShared.LocalRM.GetString("NotAvailableString");
                        
                 // Each row's Tag holds its index in m_LocalList. Modify, UpdateList and
                 // FamilySymbolLocalList read m_LocalList through the Tag, so the mapping
                 // still holds after the rows are sorted.
                 item = m_TypeListView.Items.Insert(i, m_LocalList[i].FamilySymbol.Family.Name,
                     m_LocalList[i].FamilySymbol.Family.Name, 
                         String.Empty);

                        item.Tag = i;

                // Case-insensitive match: a field whose text equals the not-available string, in
                // any case, is shown as the localized not-available text.
                if (String.Compare(m_LocalList[i].FamilySymbol.Name,
                                  EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
                    sValue = m_LocalList[i].FamilySymbol.Name;

                          item.SubItems.Add(sValue);
                          sValue = EPShared.LocalRM.GetString("NotAvailableString");

                if (String.Compare(m_LocalList[i].ServiceLife, 
                                  EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
                    sValue = m_LocalList[i].ServiceLife;

                          item.SubItems.Add(sValue);
                          sValue = EPShared.LocalRM.GetString("NotAvailableString");

                if (String.Compare(m_LocalList[i].MaxHeight, 
                                EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
            {
                            // MaxHeight is held as text. It is parsed to a double and written back
                            // into sValue, by ref, in the document's length display units and
                            // accuracy.
                            RevitGeometry.Units_ConvertDoubleToString(ValueConversion.ToDouble(m_LocalList[i].MaxHeight),
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
                                                m_UnitSymbolType, m_Units, ref sValue, true);
                        }

                         item.SubItems.Add(sValue);
                         sValue = EPShared.LocalRM.GetString("NotAvailableString");

                if (String.Compare(m_LocalList[i].MaxWidth, 
                                EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
                    {
                            // Same conversion as the height column, applied to MaxWidth.
                            RevitGeometry.Units_ConvertDoubleToString(ValueConversion.ToDouble(m_LocalList[i].MaxWidth), 
                                    m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, 
                                            m_UnitSymbolType, m_Units, ref sValue, true);
                        }
                        
                          item.SubItems.Add(sValue);
                      }
        }

        #region Plant Growth Events
        // Apply events
        private void OnApplyPlantGrowthButtonClicked(object sender, EventArgs e)
        {
            // An age of zero or below, or an empty box, shows an error and leaves the dialog open,
            // so Apply never saves or returns such an age.
            if ((ValueConversion.ToDouble(m_AgeTextBox.Text)) <= 0 || m_AgeTextBox.Text == String.Empty)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidAgeMessage"),
                                     EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            // Every selected row's column 2, the service life, is checked; one not-available value
            // blocks Apply. With no row selected the check is skipped and Apply goes ahead.
            if (m_TypeListView.SelectedItems.Count >= 1)
            {
                for (int i = 0; i < m_TypeListView.SelectedItems.Count; i++)
                {
                    if (String.Compare(m_TypeListView.SelectedItems[i].SubItems[2].Text,
                                       EPShared.LocalRM.GetString("NotAvailableString"), true) == 0)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidServiceLifeMessage"),
                                            EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return;
                    }
                }
            }

            // Settings are saved only on a valid Apply; Cancel and closing the window leave the
            // stored values unchanged.
            SaveSettings();

            DialogResult = DialogResult.OK;

            // Closing raises FormClosing, which stores the dialog position.
            Close();
        }

        private void CancelButtonClicked(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes it. This handler also runs for Esc,
            // because the form's CancelButton is this button.
            DialogResult = DialogResult.Cancel;
        }

        private void OnGrowthSimulationFormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, whether Apply, Cancel, Esc or the title bar, so the
            // position is kept however the dialog ends.
            SetDialogPosition();
        }

        /// <summary>
        /// Writes the selection method code and the age. The codes 0, 1 and 2 match the mapping
        /// InitializeControls reads back.
        /// </summary>
        private void SaveSettings()
        {
            int nValue = 0;

            // Set Select method settings
            if (m_SelectionSetRadioButton.Checked)
                nValue = 0;
            else if (m_WindowSelectRadioButton.Checked)
                nValue = 1;
            else
                nValue = 2;
            ApplicationUtility.Settings.eplSetE_SetSetting("GrowthSimulationSelectMethodOption", nValue);

            // Save Age
            if (m_AgeTextBox.Text != String.Empty)
            {
                int Age = 0;
                // The age is stored as a whole number, while the Age property parses the box as a
                // real number.
                RevitGeometry.StrE_GetValidWholeNumber(m_AgeTextBox.Text, ref Age);

                ApplicationUtility.Settings.eplSetE_SetSetting("GrowthSimulationAge", Age);
            }
        }

        private void OnModifyButtonClicked(object sender, EventArgs e)
        {
            // An empty list does nothing. A list with no selected row goes on to Modify, which
            // shows the no-selection error.
            if(m_TypeListView.Items.Count > 0)
                Modify();
        }

        /// <summary>
        /// Opens the edit sub-dialog for the first selected row. On OK it redraws that row and
        /// selects it again.
        /// </summary>
        private void Modify()
        {
            if (m_TypeListView.SelectedItems.Count >= 1)
            {
                // The list is passed by ref together with the list index of the first selected row, so edits land
                // in the shared m_LocalList entry. The row is rebuilt from that entry afterwards.
                using (PlantGrowthModify dlg = new PlantGrowthModify(ref m_LocalList, m_dataBuffer.Document.GetUnits(),
                                                                        m_DisplayUnitSystem, m_FormatOptions,
                                                                            m_UnitSymbolType, m_DecimalSymbolType,
                                                                                    (int)m_TypeListView.SelectedItems[0].Tag))
                {
                    dlg.ShowDialog();
                    if (dlg.DialogResult == DialogResult.OK)
                    {
                        // SelectedIndices gives the row's position in the view, which may differ
                        // from its list index after sorting. UpdateList maps it back through the
                        // Tag.
                        int nIndex = m_TypeListView.SelectedIndices[0];
                        if (nIndex >= 0 && nIndex < m_TypeListView.Items.Count)
                        {
                            UpdateList(nIndex);

                            //Reselect the updated item
                            m_TypeListView.Items[nIndex].Selected = true;
                        }
                    }
                }
            }
            else
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantSymbolSelectedMessage"),
                                    EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
        }

        /// <summary>
        /// A double-click takes the same path as the Modify button, including the error when no row
        /// is selected.
        /// </summary>
        private void MixListViewDoubleClicked(object sender, EventArgs e)
        {
            Modify();
        }

        private void OnMixListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking a new column sorts it ascending; clicking the same column again flips the
            // order. For example, column 2 gives ascending, column 2 again gives descending, then
            // column 3 gives ascending.
            if (e.Column != m_nMixtListViewSortColumn)
            {
                //Sort the selected column in ascending order
                m_nMixtListViewSortColumn = e.Column;
                m_TypeListView.Sorting = SortOrder.Ascending;
            }
            else
            {
                // Determine the sort order based on the current order;
                if (m_TypeListView.Sorting == SortOrder.Ascending)
                {
                    //Sort the selected column in Descending order
                    m_TypeListView.Sorting = SortOrder.Descending;
                }
                else
                {
                    //Sort the selected column in ascending order
                    m_TypeListView.Sorting = SortOrder.Ascending;
                }
            }

            //Sort the list with the given column and sort order.
            m_TypeListView.Sort();
            //set the listitem sorter to the new ListViewItemComparer object.
            m_TypeListView.ListViewItemSorter = new ListViewItemComparer(e.Column, m_TypeListView.Sorting);
        }
                    
        /// <summary>
        /// Redraws one row from its entry in m_LocalList. The parameter is the row's view position,
        /// and the Tag on that row gives the list index.
        /// </summary>
        private void UpdateList(int _nSelectedListIndex)
        {
            // Update the selected list item in place with the modified plant symbol. A row inserted
            // again into a sorted list would be sorted before its columns exist.
            int nViewIndex = _nSelectedListIndex;
            _nSelectedListIndex = (int)m_TypeListView.Items[nViewIndex].Tag;

                // Clear the item's columns and fill them again

                ListViewItem item = null;
                string sValue = EPShared.LocalRM.GetString("NotAvailableString");

                item = m_TypeListView.Items[nViewIndex];
                // Clearing the sub-items and then setting Text rebuilds the row from the family
                // name. The four values added below then fall in columns 1 to 4.
                item.SubItems.Clear();
                item.Text = m_LocalList[_nSelectedListIndex].FamilySymbol.Family.Name;

                if (String.Compare(m_LocalList[_nSelectedListIndex].FamilySymbol.Name, 
                                           EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
                    sValue = m_LocalList[_nSelectedListIndex].FamilySymbol.Name;

            item.SubItems.Add(sValue);
                 sValue = EPShared.LocalRM.GetString("NotAvailableString");

                if (String.Compare(m_LocalList[_nSelectedListIndex].ServiceLife, 
                                           EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
                    sValue = m_LocalList[_nSelectedListIndex].ServiceLife;

            item.SubItems.Add(sValue);
                 sValue = EPShared.LocalRM.GetString("NotAvailableString");

                if (String.Compare(m_LocalList[_nSelectedListIndex].MaxHeight, 
                                           EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
                {
                    RevitGeometry.Units_ConvertDoubleToString(ValueConversion.ToDouble(m_LocalList[_nSelectedListIndex].MaxHeight),
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValue, true);
                }

                item.SubItems.Add(sValue);
                     sValue = EPShared.LocalRM.GetString("NotAvailableString");

                if (String.Compare(m_LocalList[_nSelectedListIndex].MaxWidth, 
                                              EPShared.LocalRM.GetString("NotAvailableString"), true) != 0)
                {
                    RevitGeometry.Units_ConvertDoubleToString(ValueConversion.ToDouble(m_LocalList[_nSelectedListIndex].MaxWidth),
                            m_FormatOptions.DisplayUnits, m_FormatOptions.Accuracy, m_UnitSymbolType, m_Units, ref sValue, true);
                }
                            
                 item.SubItems.Add(sValue);
        }
        #endregion
                    
        #region Properties
        /// <summary>
        /// Read by the caller after OK to choose how plant instances are collected. The three radio
        /// buttons share one group box, so only one is checked at a time.
        /// </summary>
        public bool SelectionSetChecked {
            get { return m_SelectionSetRadioButton.Checked; } }

        public bool WindowSelectChecked {
            get { return m_WindowSelectRadioButton.Checked; } }

        public bool AllInstancesChecked {
            get { return m_AllInstancesRadioButton.Checked; } }

        /// <summary>
        /// Maps each selected row through its Tag to its m_LocalList entry, in selection order.
        /// With no selection it shows a message and returns an empty list, never null.
        /// </summary>
        public List<PlantSymbol> FamilySymbolLocalList
        {
            get
            {
                List<PlantSymbol> selectedList = new List<PlantSymbol>();
                if (m_TypeListView.SelectedItems.Count >= 1)
                {
                    for (int i = 0; i < m_TypeListView.SelectedIndices.Count; i++)
                    {
                        selectedList.Add(m_LocalList[(int)m_TypeListView.SelectedItems[i].Tag]);
                    }
                }
                else
                {
                    MessageBox.Show(ApplicationUtility.RevitWindowWrapper,
                                                  EPShared.LocalRM.GetString("NoPlantSymbolSelectedMessage"),
                                                                        EPShared.LocalRM.GetString("Revit"));
                }
                return selectedList;
            }
        }

        /// <summary>
        /// Parses the age box again as a real number each time it is read, starting from 0.
        /// </summary>
        public double Age
        { 
            get {
                    double Age = 0.000;
                    RevitGeometry.StrE_GetValidRealNumber(m_AgeTextBox.Text, ref Age);

                    return Age;
                } 
        }
        #endregion

        #region Component Design

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.m_PlantGrowthApply = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_ModifyButton = new System.Windows.Forms.Button();
            this.m_DynGroupBox = new System.Windows.Forms.GroupBox();
            this.m_TypeListView = new System.Windows.Forms.ListView();
            this.m_SimulationAge = new System.Windows.Forms.Label();
            this.m_PlantGrowthAgeGroupBox = new System.Windows.Forms.GroupBox();
            this.m_AgeTextBox = new System.Windows.Forms.TextBox();
            this.m_AllInstancesRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SelectionMethodsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_WindowSelectRadioButton = new System.Windows.Forms.RadioButton();
            this.m_SelectionSetRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DynGroupBox.SuspendLayout();
            this.m_PlantGrowthAgeGroupBox.SuspendLayout();
            this.m_SelectionMethodsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PlantGrowthApply
            // 
            this.m_PlantGrowthApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PlantGrowthApply.Location = new System.Drawing.Point(320, 377);
            this.m_PlantGrowthApply.Name = "m_PlantGrowthApply";
            this.m_PlantGrowthApply.Size = new System.Drawing.Size(77, 23);
            this.m_PlantGrowthApply.TabIndex = 3;
            this.m_PlantGrowthApply.Text = "&Apply";
            this.m_PlantGrowthApply.UseVisualStyleBackColor = true;
            this.m_PlantGrowthApply.Click += new System.EventHandler(this.OnApplyPlantGrowthButtonClicked);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CancelButton.Location = new System.Drawing.Point(403, 377);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 4;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.CancelButtonClicked);
            // 
            // m_ModifyButton
            // 
            this.m_ModifyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ModifyButton.Location = new System.Drawing.Point(385, 15);
            this.m_ModifyButton.Name = "m_ModifyButton";
            this.m_ModifyButton.Size = new System.Drawing.Size(75, 23);
            this.m_ModifyButton.TabIndex = 1;
            this.m_ModifyButton.Text = "Modify";
            this.m_ModifyButton.UseVisualStyleBackColor = true;
            this.m_ModifyButton.Click += new System.EventHandler(this.OnModifyButtonClicked);
            // 
            // m_DynGroupBox
            // 
            this.m_DynGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_DynGroupBox.Controls.Add(this.m_ModifyButton);
            this.m_DynGroupBox.Controls.Add(this.m_TypeListView);
            this.m_DynGroupBox.Location = new System.Drawing.Point(12, 11);
            this.m_DynGroupBox.Name = "m_DynGroupBox";
            this.m_DynGroupBox.Size = new System.Drawing.Size(466, 255);
            this.m_DynGroupBox.TabIndex = 0;
            this.m_DynGroupBox.TabStop = false;
            this.m_DynGroupBox.Text = "Plant Growth";
            // 
            // m_TypeListView
            // 
            this.m_TypeListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TypeListView.FullRowSelect = true;
            this.m_TypeListView.HideSelection = false;
            this.m_TypeListView.Location = new System.Drawing.Point(7, 15);
            this.m_TypeListView.Name = "m_TypeListView";
            this.m_TypeListView.Size = new System.Drawing.Size(372, 235);
            this.m_TypeListView.TabIndex = 0;
            this.m_TypeListView.UseCompatibleStateImageBehavior = false;
            this.m_TypeListView.DoubleClick += new System.EventHandler(this.MixListViewDoubleClicked);
            this.m_TypeListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnMixListViewColumnClick);
            // 
            // m_SimulationAge
            // 
            this.m_SimulationAge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_SimulationAge.AutoSize = true;
            this.m_SimulationAge.Location = new System.Drawing.Point(6, 23);
            this.m_SimulationAge.Name = "m_SimulationAge";
            this.m_SimulationAge.Size = new System.Drawing.Size(26, 13);
            this.m_SimulationAge.TabIndex = 0;
            this.m_SimulationAge.Text = "Age";
            // 
            // m_PlantGrowthAgeGroupBox
            // 
            this.m_PlantGrowthAgeGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PlantGrowthAgeGroupBox.Controls.Add(this.m_AgeTextBox);
            this.m_PlantGrowthAgeGroupBox.Controls.Add(this.m_SimulationAge);
            this.m_PlantGrowthAgeGroupBox.Location = new System.Drawing.Point(12, 272);
            this.m_PlantGrowthAgeGroupBox.Name = "m_PlantGrowthAgeGroupBox";
            this.m_PlantGrowthAgeGroupBox.Size = new System.Drawing.Size(466, 50);
            this.m_PlantGrowthAgeGroupBox.TabIndex = 1;
            this.m_PlantGrowthAgeGroupBox.TabStop = false;
            this.m_PlantGrowthAgeGroupBox.Text = "Plant Growth Age";
            // 
            // m_AgeTextBox
            // 
            this.m_AgeTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_AgeTextBox.Location = new System.Drawing.Point(38, 19);
            this.m_AgeTextBox.Name = "m_AgeTextBox";
            this.m_AgeTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_AgeTextBox.TabIndex = 1;
            // 
            // m_AllInstancesRadioButton
            // 
            this.m_AllInstancesRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_AllInstancesRadioButton.AutoSize = true;
            this.m_AllInstancesRadioButton.Location = new System.Drawing.Point(308, 19);
            this.m_AllInstancesRadioButton.Name = "m_AllInstancesRadioButton";
            this.m_AllInstancesRadioButton.Size = new System.Drawing.Size(85, 17);
            this.m_AllInstancesRadioButton.TabIndex = 2;
            this.m_AllInstancesRadioButton.TabStop = true;
            this.m_AllInstancesRadioButton.Text = "All &Instances";
            this.m_AllInstancesRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SelectionMethodsGroupBox
            // 
            this.m_SelectionMethodsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_AllInstancesRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_WindowSelectRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_SelectionSetRadioButton);
            this.m_SelectionMethodsGroupBox.Location = new System.Drawing.Point(12, 328);
            this.m_SelectionMethodsGroupBox.Name = "m_SelectionMethodsGroupBox";
            this.m_SelectionMethodsGroupBox.Size = new System.Drawing.Size(466, 43);
            this.m_SelectionMethodsGroupBox.TabIndex = 2;
            this.m_SelectionMethodsGroupBox.TabStop = false;
            this.m_SelectionMethodsGroupBox.Text = "Selection Methods";
            // 
            // m_WindowSelectRadioButton
            // 
            this.m_WindowSelectRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_WindowSelectRadioButton.AutoSize = true;
            this.m_WindowSelectRadioButton.Location = new System.Drawing.Point(159, 19);
            this.m_WindowSelectRadioButton.Name = "m_WindowSelectRadioButton";
            this.m_WindowSelectRadioButton.Size = new System.Drawing.Size(97, 17);
            this.m_WindowSelectRadioButton.TabIndex = 1;
            this.m_WindowSelectRadioButton.TabStop = true;
            this.m_WindowSelectRadioButton.Text = "Window S&elect";
            this.m_WindowSelectRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_SelectionSetRadioButton
            // 
            this.m_SelectionSetRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_SelectionSetRadioButton.AutoSize = true;
            this.m_SelectionSetRadioButton.Location = new System.Drawing.Point(6, 19);
            this.m_SelectionSetRadioButton.Name = "m_SelectionSetRadioButton";
            this.m_SelectionSetRadioButton.Size = new System.Drawing.Size(88, 17);
            this.m_SelectionSetRadioButton.TabIndex = 0;
            this.m_SelectionSetRadioButton.TabStop = true;
            this.m_SelectionSetRadioButton.Text = "&Selection Set";
            this.m_SelectionSetRadioButton.UseVisualStyleBackColor = true;
            // 
            // GrowthSimulationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 419);
            this.Controls.Add(this.m_SelectionMethodsGroupBox);
            this.Controls.Add(this.m_PlantGrowthAgeGroupBox);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_PlantGrowthApply);
            this.Controls.Add(this.m_DynGroupBox);
            this.MinimumSize = new System.Drawing.Size(498, 446);
            this.Name = "GrowthSimulationForm";
            this.Text = "Plant Growth Simulation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnGrowthSimulationFormClosing);
            this.m_DynGroupBox.ResumeLayout(false);
            this.m_PlantGrowthAgeGroupBox.ResumeLayout(false);
            this.m_PlantGrowthAgeGroupBox.PerformLayout();
            this.m_SelectionMethodsGroupBox.ResumeLayout(false);
            this.m_SelectionMethodsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.AcceptButton = this.m_PlantGrowthApply;
            this.CancelButton = this.m_CancelButton;
        }
        #endregion

        /// <summary>
        /// Controls created in InitializeComponent; their captions are replaced with localized
        /// strings in the constructor.
        /// </summary>
        private Button m_PlantGrowthApply;
        private Button m_CancelButton;
        private Button m_ModifyButton;
        private GroupBox m_DynGroupBox;
        private ListView m_TypeListView;
        private Label m_SimulationAge;
        private GroupBox m_PlantGrowthAgeGroupBox;
        private TextBox m_AgeTextBox;
        private RadioButton m_AllInstancesRadioButton;
        private GroupBox m_SelectionMethodsGroupBox;
        private RadioButton m_WindowSelectRadioButton;
        private RadioButton m_SelectionSetRadioButton;
    }
}
