/*
 * The dialog keeps one PlantBooklet and rebuilds its list and text from that booklet's InstanceSet
 * and Document each time UpdateListView runs. The constructor does this once, after localizing the
 * captions and restoring the saved position. Pick and Close only set DialogResult, so whoever
 * shows the form learns the outcome from that value and from the three Checked properties. The
 * position is saved again on every close.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using static DraviLix.EPShared;

namespace DraviLix
{
    /// <summary>
    /// The Plant Booklet dialog: Pick (Retry) hands the pick to PlantBooklet by the chosen
    /// selection method; the picked plants are listed and the booklet shows, for each of them,
    /// its instance and type parameters. Export saves the booklet as a text file; Close (Cancel)
    /// ends the command.
    /// </summary>
    public class PlantBookletForm : BaseDialog
    {
        /// <summary>
        /// Source of the picked elements and of the Document used to read their parameters; the
        /// form only reads it.
        /// </summary>
        private PlantBooklet m_dataBuffer = null;

        public PlantBookletForm(PlantBooklet _dataBuffer)
        {
            m_dataBuffer = _dataBuffer;
            // Must come before the caption lines, because the controls they set are created here.
            InitializeComponent();

            this.Text = LocalRM.GetString("PlantBookletDialog");
            m_SelectionMethodsGroupBox.Text = LocalRM.GetString("SelectionMethodsDialog");
            m_SelectionSetRadioButton.Text = LocalRM.GetString("AMP_SelectionSetDialog");
            m_WindowSelectRadioButton.Text = LocalRM.GetString("AMP_WindowSelectDialog");
            m_AllInstancesRadioButton.Text = LocalRM.GetString("All_AMP_InstancesDialog");
            m_PickButton.Text = LocalRM.GetString("AMP_PickDialog");
            m_ExportButton.Text = LocalRM.GetString("AMP_ExportDialog");
            m_CloseButton.Text = LocalRM.GetString("AMP_CloseDialog");

            m_PlantListView.View = System.Windows.Forms.View.Details;
            m_PlantListView.Columns.Add(LocalRM.GetString("FamilyString"), 140);
            m_PlantListView.Columns.Add(LocalRM.GetString("TypeNamePlantFamilyType"), 140);
            m_PlantListView.Columns.Add(LocalRM.GetString("IDString"), 80);

            // Gives the group a checked method from the start, so one of the three Checked
            // properties is true.
            m_SelectionSetRadioButton.Checked = true;
            GetDialogPosition();
            UpdateListView();
        }

        /// <summary>
        /// Lists the plants of the last pick and writes their booklet.
        /// </summary>
        public void UpdateListView()
        {
            // Clearing first keeps rows from an earlier pick from piling up when this is called
            // again.
            m_PlantListView.Items.Clear();
            StringBuilder booklet = new StringBuilder();
            foreach (Element elem in m_dataBuffer.InstanceSet)
            {
                FamilyInstance plant = elem as FamilyInstance;
                // Elements that are not family instances are left out of both the list and the
                // booklet. An empty set gives an empty list and empty text.
                if (null == plant)
                    continue;
                ListViewItem item = m_PlantListView.Items.Add(plant.Symbol.Family.Name);
                item.SubItems.Add(plant.Symbol.Name);
                item.SubItems.Add(plant.Id.IntegerValue.ToString());

                // Each entry is a header, then the instance parameters, then the type parameters,
                // then a blank line. For example, family Oak, type Large and id 123 give "Oak :
                // Large (ID 123)" when IDString reads "ID".
                booklet.Append(plant.Symbol.Family.Name + " : " + plant.Symbol.Name + " (" + LocalRM.GetString("IDString") + " " + plant.Id.IntegerValue + ")\n");
                booklet.Append(ManagePlants.GetParameterInformation(plant, m_dataBuffer.Document));
                booklet.Append(ManagePlants.GetParameterInformation(plant.Symbol, m_dataBuffer.Document));
                booklet.Append("\n");
            }
            // The text is built with "\n" and converted here, because a multiline TextBox only
            // breaks lines on the platform newline. Export writes this same converted text.
            m_BookletTextBox.Text = booklet.ToString().Replace("\n", Environment.NewLine);
        }

        private void OnPickButtonClicked(object sender, EventArgs e)
        {
            // Retry marks a request for a new pick, kept apart from Cancel.
            DialogResult = DialogResult.Retry;
        }

        private void OnExportButtonClicked(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = LocalRM.GetString("PlantBookletDialog");
                dialog.Filter = LocalRM.GetString("TxtFilePickerFilter");
                dialog.RestoreDirectory = true;
                // Cancelling the file dialog writes nothing. An existing file is replaced with the
                // booklet text.
                if (dialog.ShowDialog() == DialogResult.OK)
                    File.WriteAllText(dialog.FileName, m_BookletTextBox.Text);
            }
        }

        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            // CancelButton is also this button, so Esc gives the same result.
            DialogResult = DialogResult.Cancel;
        }

        private void OnPlantBookletFormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, Pick included, so the next opening starts where this one ended.
            SetDialogPosition();
        }

        #region Properties
        public bool SelectionSetChecked
        {
            get { return m_SelectionSetRadioButton.Checked; }
        }

        public bool WindowSelectChecked
        {
            get { return m_WindowSelectRadioButton.Checked; }
        }

        public bool AllInstancesChecked
        {
            get { return m_AllInstancesRadioButton.Checked; }
        }
        #endregion

        #region Component Design

        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The anchors make the list and booklet stretch with the form while the method group and
        /// buttons stay at the bottom. MinimumSize keeps the layout from collapsing.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_PlantListView = new System.Windows.Forms.ListView();
            this.m_BookletTextBox = new System.Windows.Forms.TextBox();
            this.m_SelectionMethodsGroupBox = new System.Windows.Forms.GroupBox();
            this.m_SelectionSetRadioButton = new System.Windows.Forms.RadioButton();
            this.m_WindowSelectRadioButton = new System.Windows.Forms.RadioButton();
            this.m_AllInstancesRadioButton = new System.Windows.Forms.RadioButton();
            this.m_PickButton = new System.Windows.Forms.Button();
            this.m_ExportButton = new System.Windows.Forms.Button();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.m_SelectionMethodsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_PlantListView
            // 
            this.m_PlantListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PlantListView.FullRowSelect = true;
            this.m_PlantListView.HideSelection = false;
            this.m_PlantListView.Location = new System.Drawing.Point(12, 12);
            this.m_PlantListView.Name = "m_PlantListView";
            this.m_PlantListView.Size = new System.Drawing.Size(466, 130);
            this.m_PlantListView.TabIndex = 0;
            this.m_PlantListView.UseCompatibleStateImageBehavior = false;
            // 
            // m_BookletTextBox
            // 
            this.m_BookletTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_BookletTextBox.Location = new System.Drawing.Point(12, 148);
            this.m_BookletTextBox.Multiline = true;
            this.m_BookletTextBox.Name = "m_BookletTextBox";
            this.m_BookletTextBox.ReadOnly = true;
            this.m_BookletTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.m_BookletTextBox.Size = new System.Drawing.Size(466, 170);
            this.m_BookletTextBox.TabIndex = 1;
            this.m_BookletTextBox.WordWrap = false;
            // 
            // m_SelectionMethodsGroupBox
            // 
            this.m_SelectionMethodsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_AllInstancesRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_WindowSelectRadioButton);
            this.m_SelectionMethodsGroupBox.Controls.Add(this.m_SelectionSetRadioButton);
            this.m_SelectionMethodsGroupBox.Location = new System.Drawing.Point(12, 324);
            this.m_SelectionMethodsGroupBox.Name = "m_SelectionMethodsGroupBox";
            this.m_SelectionMethodsGroupBox.Size = new System.Drawing.Size(466, 43);
            this.m_SelectionMethodsGroupBox.TabIndex = 2;
            this.m_SelectionMethodsGroupBox.TabStop = false;
            // 
            // m_SelectionSetRadioButton
            // 
            this.m_SelectionSetRadioButton.AutoSize = true;
            this.m_SelectionSetRadioButton.Location = new System.Drawing.Point(6, 19);
            this.m_SelectionSetRadioButton.Name = "m_SelectionSetRadioButton";
            this.m_SelectionSetRadioButton.TabIndex = 0;
            this.m_SelectionSetRadioButton.TabStop = true;
            this.m_SelectionSetRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_WindowSelectRadioButton
            // 
            this.m_WindowSelectRadioButton.AutoSize = true;
            this.m_WindowSelectRadioButton.Location = new System.Drawing.Point(159, 19);
            this.m_WindowSelectRadioButton.Name = "m_WindowSelectRadioButton";
            this.m_WindowSelectRadioButton.TabIndex = 1;
            this.m_WindowSelectRadioButton.TabStop = true;
            this.m_WindowSelectRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_AllInstancesRadioButton
            // 
            this.m_AllInstancesRadioButton.AutoSize = true;
            this.m_AllInstancesRadioButton.Location = new System.Drawing.Point(308, 19);
            this.m_AllInstancesRadioButton.Name = "m_AllInstancesRadioButton";
            this.m_AllInstancesRadioButton.TabIndex = 2;
            this.m_AllInstancesRadioButton.TabStop = true;
            this.m_AllInstancesRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_PickButton
            // 
            this.m_PickButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_PickButton.Location = new System.Drawing.Point(237, 377);
            this.m_PickButton.Name = "m_PickButton";
            this.m_PickButton.Size = new System.Drawing.Size(77, 23);
            this.m_PickButton.TabIndex = 3;
            this.m_PickButton.UseVisualStyleBackColor = true;
            this.m_PickButton.Click += new System.EventHandler(this.OnPickButtonClicked);
            // 
            // m_ExportButton
            // 
            this.m_ExportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExportButton.Location = new System.Drawing.Point(320, 377);
            this.m_ExportButton.Name = "m_ExportButton";
            this.m_ExportButton.Size = new System.Drawing.Size(77, 23);
            this.m_ExportButton.TabIndex = 4;
            this.m_ExportButton.UseVisualStyleBackColor = true;
            this.m_ExportButton.Click += new System.EventHandler(this.OnExportButtonClicked);
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CloseButton.Location = new System.Drawing.Point(403, 377);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(75, 23);
            this.m_CloseButton.TabIndex = 5;
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClicked);
            // 
            // PlantBookletForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 412);
            this.Controls.Add(this.m_PlantListView);
            this.Controls.Add(this.m_BookletTextBox);
            this.Controls.Add(this.m_SelectionMethodsGroupBox);
            this.Controls.Add(this.m_PickButton);
            this.Controls.Add(this.m_ExportButton);
            this.Controls.Add(this.m_CloseButton);
            this.MinimumSize = new System.Drawing.Size(498, 446);
            this.Name = "PlantBookletForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlantBookletFormClosing);
            this.m_SelectionMethodsGroupBox.ResumeLayout(false);
            this.m_SelectionMethodsGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            this.CancelButton = this.m_CloseButton;
        }
        #endregion

        private ListView m_PlantListView;
        private TextBox m_BookletTextBox;
        private GroupBox m_SelectionMethodsGroupBox;
        private RadioButton m_SelectionSetRadioButton;
        private RadioButton m_WindowSelectRadioButton;
        private RadioButton m_AllInstancesRadioButton;
        private Button m_PickButton;
        private Button m_ExportButton;
        private Button m_CloseButton;
    }
}
