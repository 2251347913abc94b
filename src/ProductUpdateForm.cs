/*
 * Shows a fixed-size dialog saying that a newer product version can be downloaded, with localized
 * texts and a Download Now button that starts the download client. A daily-check flag passed to
 * the constructor picks the variant. With the flag off, the 'do not show again' checkbox is hidden
 * and the buttons and form move up to close its gap. With it on, the checkbox is loaded from and
 * saved to a stored setting. Every close runs the closing handler, which saves that setting and
 * the dialog position through BaseDialog helpers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using static DraviLix.EPShared;
using DraviLix;

namespace DraviLix
{
	public class ProductUpdateForm : BaseDialog
    {
        #region Member Variables

        /// <summary>
        /// Chooses the variant; read by the constructor, InitializeControls and SaveSettings.
        /// </summary>
        private bool m_bDailyVersionCheck = false;

        private System.ComponentModel.IContainer components;
        private TextBox m_InstructionTextBox;
        private TextBox m_MessageTextBox;
        private Button m_CloseButton;
        private Button m_DownloadNowButton;
        private CheckBox m_DoNotShowMessageAgainCheckBox;

        #endregion

        #region Initialization And Clean-Up Public Methods
        
        public ProductUpdateForm(bool _bDailyVersionCheck)
        {
            InitializeComponent();

            // Set the member's daily version check flag
            m_bDailyVersionCheck = _bDailyVersionCheck;

            // Initialize the form's text values
            this.Text = LocalRM.GetString("ProductUpdateAvailableTitle");
            m_MessageTextBox.Text = LocalRM.GetString("NewerVersionAvailableForDownloadDialog");
            m_InstructionTextBox.Text = LocalRM.GetString("ProductDownloadIntructionsDialog");
            m_DoNotShowMessageAgainCheckBox.Text = LocalRM.GetString("AMP_DoNotShowMessageDialog");
            m_DownloadNowButton.Text = LocalRM.GetString("AMP_DownloadNow");
            m_CloseButton.Text = LocalRM.GetString("AMP_CloseDialog");

            // If not using the "daily version check dialog", move buttons up (to hide "do not show" checkbox)
            if (m_bDailyVersionCheck == false)
            {
                // Shrink the form's height by the height of the checkbox + distance between checkbox and buttons
                Point TempPoint = m_DownloadNowButton.Location;
                // If the checkbox keeps its designer height of 17, the offset is 22, so a button
                // at y=269 moves to 247.
                TempPoint.Y -= (m_DoNotShowMessageAgainCheckBox.Size.Height + 5);
                // Lowering tab indexes 3 and 4 to 2 and 3 fills the slot left by the hidden
                // checkbox.
                m_DownloadNowButton.TabIndex -= 1;
                m_DownloadNowButton.Location = TempPoint;

                TempPoint = m_CloseButton.Location;
                TempPoint.Y -= (m_DoNotShowMessageAgainCheckBox.Size.Height + 5);
                m_CloseButton.TabIndex -= 1;
                m_CloseButton.Location = TempPoint;

                Size TempSize = Size;
                TempSize.Height -= (m_DoNotShowMessageAgainCheckBox.Size.Height + 5);
                Size = TempSize;
            }

            // Hide the checkbox if the dlg isn't a daily version check dlg
            m_DoNotShowMessageAgainCheckBox.Visible = m_bDailyVersionCheck;

            // This runs after the resize. A saved dialog position is applied here; a saved size
            // is not, as the dialog is not sizable, so the shrunk size stays.
            InitializeControls();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Implementation

        void InitializeControls()
        {
            int nSetting = 0;

            // Resize and position the dialog
            GetDialogPosition();

            m_DoNotShowMessageAgainCheckBox.Checked = false;
            if (m_bDailyVersionCheck == true)
            {
                // The setting is stored as an int, and any nonzero value checks the box. If the
                // read fails, the box stays unchecked.
                if (ApplicationUtility.Settings.eplSetE_GetSetting("CheckForUpdateNotificationDoNotShowAgainOption", ref nSetting) == true)
                {
                    m_DoNotShowMessageAgainCheckBox.Checked = Convert.ToBoolean(nSetting);
                }
            }
        }
        void SaveSettings()
        {
            // Only the daily-check variant writes the setting, as 1 for checked and 0 for
            // unchecked, so the other variant never changes a stored choice.
            if(m_bDailyVersionCheck == true)
            {
                // Save the state of this check box
                ApplicationUtility.Settings.eplSetE_SetSetting("CheckForUpdateNotificationDoNotShowAgainOption", Convert.ToInt32(m_DoNotShowMessageAgainCheckBox.Checked));
            }
        }
        void OnCancelButtton(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        void OnDownloadNowButtton(object sender, EventArgs e)
        {
            // The download client is started before the dialog closes with OK.
            ApplicationUtility.StartWebClient();
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// FormClosing fires for both buttons, Esc and the title-bar close alike, so the setting
        /// and position are saved on every exit.
        /// </summary>
        void OnProductUpdateClosing(object sender, FormClosingEventArgs e)
        {
            SaveSettings();

            // Save the dialog's position and size
            SetDialogPosition();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The final two assignments make Enter trigger Download Now and Esc the
        /// Close button, whose DialogResult is Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_InstructionTextBox = new TextBox();
            this.m_MessageTextBox = new TextBox();
            this.m_CloseButton = new Button();
            this.m_DownloadNowButton = new Button();
            this.m_DoNotShowMessageAgainCheckBox = new CheckBox();
            this.SuspendLayout();
            // 
            // m_InstructionTextBox
            // 
            this.m_InstructionTextBox.Location = new Point(12, 61);
            this.m_InstructionTextBox.Multiline = true;
            this.m_InstructionTextBox.Name = "m_InstructionTextBox";
            this.m_InstructionTextBox.ReadOnly = true;
            this.m_InstructionTextBox.ScrollBars = ScrollBars.Vertical;
            this.m_InstructionTextBox.Size = new Size(268, 179);
            this.m_InstructionTextBox.TabIndex = 1;
            // 
            // m_MessageTextBox
            // 
            this.m_MessageTextBox.BackColor = SystemColors.Control;
            this.m_MessageTextBox.BorderStyle = BorderStyle.None;
            this.m_MessageTextBox.Location = new Point(12, 12);
            this.m_MessageTextBox.Multiline = true;
            this.m_MessageTextBox.Name = "m_MessageTextBox";
            this.m_MessageTextBox.Size = new Size(268, 43);
            this.m_MessageTextBox.TabIndex = 0;
            this.m_MessageTextBox.TabStop = false;
            this.m_MessageTextBox.Text = "A newer version is available for download.  Please follow the instructions below and click the Download Now button to get the latest version. ";
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.DialogResult = DialogResult.Cancel;
            this.m_CloseButton.Location = new Point(204, 269);
            this.m_CloseButton.Name = "m_CancelButton";
            this.m_CloseButton.Size = new Size(76, 23);
            this.m_CloseButton.TabIndex = 4;
            this.m_CloseButton.Text = "&Cancel";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new EventHandler(this.OnCancelButtton);
            // 
            // m_DownloadNowButton
            // 
            this.m_DownloadNowButton.Location = new Point(83, 269);
            this.m_DownloadNowButton.Name = "m_DownloadNowButton";
            this.m_DownloadNowButton.Size = new Size(115, 23);
            this.m_DownloadNowButton.TabIndex = 3;
            this.m_DownloadNowButton.Text = "&Download Now";
            this.m_DownloadNowButton.UseVisualStyleBackColor = true;
            this.m_DownloadNowButton.Click += new EventHandler(this.OnDownloadNowButtton);
            // 
            // m_DoNotShowMessageAgainCheckBox
            // 
            this.m_DoNotShowMessageAgainCheckBox.AutoSize = true;
            this.m_DoNotShowMessageAgainCheckBox.Location = new Point(12, 246);
            this.m_DoNotShowMessageAgainCheckBox.Name = "m_DoNotShowMessageAgainCheckBox";
            this.m_DoNotShowMessageAgainCheckBox.Size = new Size(160, 17);
            this.m_DoNotShowMessageAgainCheckBox.TabIndex = 2;
            this.m_DoNotShowMessageAgainCheckBox.Text = "&Do not show message again";
            this.m_DoNotShowMessageAgainCheckBox.UseVisualStyleBackColor = true;
            // 
            // ProductUpdateForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 304);
            this.Controls.Add(this.m_DoNotShowMessageAgainCheckBox);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_DownloadNowButton);
            this.Controls.Add(this.m_MessageTextBox);
            this.Controls.Add(this.m_InstructionTextBox);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProductUpdateForm";
            this.Text = "ProductUpdateForm";
            this.FormClosing += new FormClosingEventHandler(this.OnProductUpdateClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = this.m_DownloadNowButton;
            this.CancelButton = this.m_CloseButton;
        }

        #endregion
    }
}
