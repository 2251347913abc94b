namespace DraviLix
{
    partial class LocateSitePointWipeoutComponentForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CreateCopyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_HostLineSelectionPanel = new System.Windows.Forms.Panel();
            this.m_UseExistingHostLineRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DrawHostLineRadioButton = new System.Windows.Forms.RadioButton();
            this.m_RadiusLabel = new System.Windows.Forms.Label();
            this.m_RadiusTextBox = new System.Windows.Forms.TextBox();
            this.m_MoveablePanel = new System.Windows.Forms.Panel();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.m_InsertButton = new System.Windows.Forms.Button();
            this.m_ShowAffectedPointsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_HostLineSelectionPanel.SuspendLayout();
            this.m_MoveablePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_CreateCopyCheckBox
            // 
            this.m_CreateCopyCheckBox.AutoSize = true;
            this.m_CreateCopyCheckBox.Location = new System.Drawing.Point(12, 12);
            this.m_CreateCopyCheckBox.Name = "m_CreateCopyCheckBox";
            this.m_CreateCopyCheckBox.Size = new System.Drawing.Size(94, 17);
            this.m_CreateCopyCheckBox.TabIndex = 0;
            this.m_CreateCopyCheckBox.Text = "Create A Copy";
            this.m_CreateCopyCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_HostLineSelectionPanel
            // 
            this.m_HostLineSelectionPanel.Controls.Add(this.m_UseExistingHostLineRadioButton);
            this.m_HostLineSelectionPanel.Controls.Add(this.m_DrawHostLineRadioButton);
            this.m_HostLineSelectionPanel.Location = new System.Drawing.Point(12, 35);
            this.m_HostLineSelectionPanel.Name = "m_HostLineSelectionPanel";
            this.m_HostLineSelectionPanel.Size = new System.Drawing.Size(304, 41);
            this.m_HostLineSelectionPanel.TabIndex = 1;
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
            // m_RadiusLabel
            // 
            this.m_RadiusLabel.AutoSize = true;
            this.m_RadiusLabel.Enabled = false;
            this.m_RadiusLabel.Location = new System.Drawing.Point(27, 84);
            this.m_RadiusLabel.Name = "m_RadiusLabel";
            this.m_RadiusLabel.Size = new System.Drawing.Size(43, 13);
            this.m_RadiusLabel.TabIndex = 2;
            this.m_RadiusLabel.Text = "Radius:";
            // 
            // m_RadiusTextBox
            // 
            this.m_RadiusTextBox.Enabled = false;
            this.m_RadiusTextBox.Location = new System.Drawing.Point(216, 81);
            this.m_RadiusTextBox.Name = "m_RadiusTextBox";
            this.m_RadiusTextBox.Size = new System.Drawing.Size(100, 20);
            this.m_RadiusTextBox.TabIndex = 3;
            this.m_RadiusTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnRadiusKeyDown);
            this.m_RadiusTextBox.Leave += new System.EventHandler(this.OnRadiusTextBoxLeave);
            // 
            // m_MoveablePanel
            // 
            this.m_MoveablePanel.Controls.Add(this.m_CloseButton);
            this.m_MoveablePanel.Controls.Add(this.m_InsertButton);
            this.m_MoveablePanel.Location = new System.Drawing.Point(9, 130);
            this.m_MoveablePanel.Name = "m_MoveablePanel";
            this.m_MoveablePanel.Size = new System.Drawing.Size(307, 23);
            this.m_MoveablePanel.TabIndex = 5;
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CloseButton.Location = new System.Drawing.Point(231, 0);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(76, 23);
            this.m_CloseButton.TabIndex = 1;
            this.m_CloseButton.Text = "&Cancel";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClick);
            // 
            // m_InsertButton
            // 
            this.m_InsertButton.Location = new System.Drawing.Point(150, 0);
            this.m_InsertButton.Name = "m_InsertButton";
            this.m_InsertButton.Size = new System.Drawing.Size(75, 23);
            this.m_InsertButton.TabIndex = 0;
            this.m_InsertButton.Text = "&Insert";
            this.m_InsertButton.UseVisualStyleBackColor = true;
            this.m_InsertButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_ShowAffectedPointsCheckBox
            // 
            this.m_ShowAffectedPointsCheckBox.AutoSize = true;
            this.m_ShowAffectedPointsCheckBox.Location = new System.Drawing.Point(12, 107);
            this.m_ShowAffectedPointsCheckBox.Name = "m_ShowAffectedPointsCheckBox";
            this.m_ShowAffectedPointsCheckBox.Size = new System.Drawing.Size(134, 17);
            this.m_ShowAffectedPointsCheckBox.TabIndex = 4;
            this.m_ShowAffectedPointsCheckBox.Text = "Show Affected Point(s)";
            this.m_ShowAffectedPointsCheckBox.UseVisualStyleBackColor = true;
            // 
            // LocateSitePointWipeoutComponentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 165);
            this.Controls.Add(this.m_ShowAffectedPointsCheckBox);
            this.Controls.Add(this.m_CreateCopyCheckBox);
            this.Controls.Add(this.m_HostLineSelectionPanel);
            this.Controls.Add(this.m_RadiusLabel);
            this.Controls.Add(this.m_RadiusTextBox);
            this.Controls.Add(this.m_MoveablePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LocateSitePointWipeoutComponentForm";
            this.Text = "Locate Point Wipeout";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLocateSitePointWipeoutComponentClosing);
            this.m_HostLineSelectionPanel.ResumeLayout(false);
            this.m_HostLineSelectionPanel.PerformLayout();
            this.m_MoveablePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

            this.AcceptButton = this.m_InsertButton;
            this.CancelButton = this.m_CloseButton;
        }

        #endregion

        private System.Windows.Forms.CheckBox m_CreateCopyCheckBox;
        private System.Windows.Forms.Panel m_HostLineSelectionPanel;
        private System.Windows.Forms.RadioButton m_UseExistingHostLineRadioButton;
        private System.Windows.Forms.RadioButton m_DrawHostLineRadioButton;
        private System.Windows.Forms.Label m_RadiusLabel;
        private System.Windows.Forms.TextBox m_RadiusTextBox;
        private System.Windows.Forms.Panel m_MoveablePanel;
        private System.Windows.Forms.Button m_CloseButton;
        private System.Windows.Forms.Button m_InsertButton;
        private System.Windows.Forms.CheckBox m_ShowAffectedPointsCheckBox;
    }
}
