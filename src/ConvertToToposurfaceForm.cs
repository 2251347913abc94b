/*
 * Modal dialog that collects the surface name, the phase and the hide-original choice for
 * ConvertToToposurface. It tells the caller how it closed through DialogResult: OK for Convert
 * after validation, Cancel, or Retry for Pick, so the caller can run a selection and reopen it.
 * Convert starts disabled, and only the caller enables it through EnableConvertButton. Read-only
 * properties expose the control values after the dialog closes, and the window position is
 * restored on creation and saved on closing.
 */
using System;
using System.Windows.Forms;
using System.Windows;

using Autodesk.Revit.DB;

namespace DraviLix
{
    public class ConvertToToposurfaceForm : BaseDialog
    {
        private Autodesk.Revit.DB.Document m_Document;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_ConvertButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Label m_ToposurfaceNameLabel;
        private System.Windows.Forms.TextBox m_ToposurfaceNameTextBox;
        private System.Windows.Forms.Button m_PickButton;
        private System.Windows.Forms.ComboBox m_PhaseComboBox;
        private System.Windows.Forms.Label m_PhaseLabel;
        private System.Windows.Forms.CheckBox m_HideOriginalCheckBox;

        #region Constructor/Destructor

        /// <summary>
        /// InitializeComponent must run first because it creates the controls; the localized texts
        /// then replace its designer texts.
        /// </summary>
        public ConvertToToposurfaceForm(Autodesk.Revit.DB.Document _CurDocument)
        {
            InitializeComponent();

            ContextualHelpID = "HID_SDtopoConversion";


            this.Text = EPShared.LocalRM.GetString("ConvertObjectToToposurfaceTitle");
            m_ToposurfaceNameLabel.Text = EPShared.LocalRM.GetString("AMP_ToposurfaceNameDialog");
            m_PhaseLabel.Text = EPShared.LocalRM.GetString("AMP_PhaseCreatedFamilyParameterSurfaceInfoDialog");
            m_PickButton.Text = EPShared.LocalRM.GetString("AMP_PickDialog");
            m_ConvertButton.Text = EPShared.LocalRM.GetString("AMP_ConvertDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_HideOriginalCheckBox.Checked = false;

            m_Document = _CurDocument;
            LoadPhases();
            GetDialogPosition();
        }

        /// <summary>
        /// Binds the document's phases and shows each by Name; selecting the first one keeps
        /// SelectedPhase non-null whenever the document has phases.
        /// </summary>
        private void LoadPhases()
        {
            System.Collections.Generic.List<Phase> planPhaseList = new System.Collections.Generic.List<Phase>();
            foreach (Phase planPhase in m_Document.Phases)
            {
                planPhaseList.Add(planPhase);
            }
                        
            this.m_PhaseComboBox.DataSource = planPhaseList;
            this.m_PhaseComboBox.DisplayMember = "Name";
            if (this.m_PhaseComboBox.Items.Count > 0)
            {
                this.m_PhaseComboBox.SelectedIndex = 0;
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

        #endregion Constructor/Destructor

        #region Interface Event Handlers

        /// <summary>
        /// On invalid input the dialog stays open and DialogResult stays unset.
        /// </summary>
        private void OnConvertButtonClick(object sender, EventArgs e)
        {
            if (ValidateFields())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OnCancelButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// Retry closes the dialog so the caller can run a selection and show it again.
        /// </summary>
        private void OnPickButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Saves the position that GetDialogPosition reads back in the constructor.
        /// </summary>
        private void OnConvertToToposurfaceFormClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        #endregion Interface Event Handlers

        /// <summary>
        /// Rejects a null or empty name with a message and puts focus back on the text box; a name
        /// of only spaces passes.
        /// </summary>
        private bool ValidateFields()
        {
            string strMessage = m_ToposurfaceNameTextBox.Text;

            if (String.IsNullOrEmpty(strMessage))
            {
                // empty name
                RevitMessageBox.Show(EPShared.LocalRM.GetString("Specify_Message") + EPShared.LocalRM.GetString("ToposurfaceString") + EPShared.LocalRM.GetString("NameString") + " ",
                                        EPShared.LocalRM.GetString("Error"),
                                        System.Windows.Forms.MessageBoxIcon.Hand);
                m_ToposurfaceNameTextBox.Focus();
                return false;
            }

            return true;
        }

        public void EnableConvertButton()
        {
            m_ConvertButton.Enabled = true;
        }

        public string ToposurfaceName
        {
            get { return m_ToposurfaceNameTextBox.Text; }
        }

        /// <summary>
        /// Returns null when no item is selected, which is index -1.
        /// </summary>
        public Phase SelectedPhase
        {
            get
            {
                if (m_PhaseComboBox.SelectedIndex >= 0)
                {
                    return (m_PhaseComboBox.SelectedItem as Phase);
                }
                return null;
            }
        }

        public bool HideOriginalTopoSurface
        {
            get
            {
                return m_HideOriginalCheckBox.Checked;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Convert starts disabled; Enter maps to Convert through AcceptButton, and Esc maps to
        /// Cancel through CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ConvertButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_ToposurfaceNameLabel = new System.Windows.Forms.Label();
            this.m_ToposurfaceNameTextBox = new System.Windows.Forms.TextBox();
            this.m_PickButton = new System.Windows.Forms.Button();
            this.m_PhaseComboBox = new System.Windows.Forms.ComboBox();
            this.m_PhaseLabel = new System.Windows.Forms.Label();
            this.m_HideOriginalCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_ConvertButton
            // 
            this.m_ConvertButton.Enabled = false;
            this.m_ConvertButton.Location = new System.Drawing.Point(196, 65);
            this.m_ConvertButton.Name = "m_ConvertButton";
            this.m_ConvertButton.Size = new System.Drawing.Size(75, 23);
            this.m_ConvertButton.TabIndex = 5;
            this.m_ConvertButton.Text = "&Convert";
            this.m_ConvertButton.UseVisualStyleBackColor = true;
            this.m_ConvertButton.Click += new System.EventHandler(this.OnConvertButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Location = new System.Drawing.Point(273, 65);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 6;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_ToposurfaceNameLabel
            // 
            this.m_ToposurfaceNameLabel.AutoSize = true;
            this.m_ToposurfaceNameLabel.Location = new System.Drawing.Point(12, 15);
            this.m_ToposurfaceNameLabel.Name = "m_ToposurfaceNameLabel";
            this.m_ToposurfaceNameLabel.Size = new System.Drawing.Size(101, 13);
            this.m_ToposurfaceNameLabel.TabIndex = 0;
            this.m_ToposurfaceNameLabel.Text = "Toposurface Name:";
            // 
            // m_ToposurfaceNameTextBox
            // 
            this.m_ToposurfaceNameTextBox.Location = new System.Drawing.Point(151, 12);
            this.m_ToposurfaceNameTextBox.Name = "m_ToposurfaceNameTextBox";
            this.m_ToposurfaceNameTextBox.Size = new System.Drawing.Size(197, 20);
            this.m_ToposurfaceNameTextBox.TabIndex = 1;
            // 
            // m_PickButton
            // 
            this.m_PickButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.m_PickButton.Location = new System.Drawing.Point(119, 65);
            this.m_PickButton.Name = "m_PickButton";
            this.m_PickButton.Size = new System.Drawing.Size(75, 23);
            this.m_PickButton.TabIndex = 4;
            this.m_PickButton.Text = "&Pick";
            this.m_PickButton.UseVisualStyleBackColor = true;
            this.m_PickButton.Click += new System.EventHandler(this.OnPickButtonClick);
            // 
            // m_PhaseComboBox
            // 
            this.m_PhaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PhaseComboBox.FormattingEnabled = true;
            this.m_PhaseComboBox.Location = new System.Drawing.Point(151, 38);
            this.m_PhaseComboBox.Name = "m_PhaseComboBox";
            this.m_PhaseComboBox.Size = new System.Drawing.Size(197, 21);
            this.m_PhaseComboBox.TabIndex = 3;
            // 
            // m_PhaseLabel
            // 
            this.m_PhaseLabel.AutoSize = true;
            this.m_PhaseLabel.Location = new System.Drawing.Point(12, 41);
            this.m_PhaseLabel.Name = "m_PhaseLabel";
            this.m_PhaseLabel.Size = new System.Drawing.Size(37, 13);
            this.m_PhaseLabel.TabIndex = 2;
            this.m_PhaseLabel.Text = "Phase";
            // 
            // m_HideOriginalCheckBox
            // 
            this.m_HideOriginalCheckBox.Location = new System.Drawing.Point(15, 57);
            this.m_HideOriginalCheckBox.Name = "m_HideOriginalCheckBox";
            this.m_HideOriginalCheckBox.Size = new System.Drawing.Size(98, 37);
            this.m_HideOriginalCheckBox.TabIndex = 7;
            this.m_HideOriginalCheckBox.Text = "Hide Original Toposurface";
            this.m_HideOriginalCheckBox.UseVisualStyleBackColor = true;
            // 
            // ConvertToToposurfaceForm
            // 
            this.AcceptButton = this.m_ConvertButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new System.Drawing.Size(364, 100);
            this.Controls.Add(this.m_HideOriginalCheckBox);
            this.Controls.Add(this.m_PhaseComboBox);
            this.Controls.Add(this.m_PhaseLabel);
            this.Controls.Add(this.m_PickButton);
            this.Controls.Add(this.m_ToposurfaceNameLabel);
            this.Controls.Add(this.m_ToposurfaceNameTextBox);
            this.Controls.Add(this.m_ConvertButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ConvertToToposurfaceForm";
            this.Text = "ConvertToToposurfaceForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnConvertToToposurfaceFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
