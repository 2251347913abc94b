namespace DraviLix
{
    partial class LocateSiteCurbComponentForm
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
            if (disposing
                    && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Button m_LoadFamilyButton;
        private System.Windows.Forms.ComboBox m_TypeNameComboBox;
        private System.Windows.Forms.Label m_TypeNameLabel;
        private System.Windows.Forms.ComboBox m_FamilyComboBox;
        private System.Windows.Forms.Label m_FamilyLabel;
        private System.Windows.Forms.Panel m_MoveablePanel;
        private System.Windows.Forms.CheckBox m_CreateCopyCheckBox;
        private System.Windows.Forms.Button m_CloseButton;
        private System.Windows.Forms.Button m_InsertButton;
        private System.Windows.Forms.Label m_RadiusLabel;
        private System.Windows.Forms.TextBox m_RadiusTextBox;
        private System.Windows.Forms.Label m_NameLabel;
        private System.Windows.Forms.TextBox m_NameTextBox;
        private System.Windows.Forms.Panel m_UsePanel;
        private System.Windows.Forms.RadioButton m_SegmentRadioButton;
        private System.Windows.Forms.RadioButton m_ChainRadioButton;
        private System.Windows.Forms.Panel m_HostLineSelectionPanel;
        private System.Windows.Forms.RadioButton m_UseExistingHostLineRadioButton;
        private System.Windows.Forms.RadioButton m_DrawHostLineRadioButton;
        
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            m_LoadFamilyButton = new System.Windows.Forms.Button();
            m_TypeNameComboBox = new System.Windows.Forms.ComboBox();
            m_TypeNameLabel = new System.Windows.Forms.Label();
            m_FamilyComboBox = new System.Windows.Forms.ComboBox();
            m_FamilyLabel = new System.Windows.Forms.Label();
            m_MoveablePanel = new System.Windows.Forms.Panel();
            m_CloseButton = new System.Windows.Forms.Button();
            m_InsertButton = new System.Windows.Forms.Button();
            m_CreateCopyCheckBox = new System.Windows.Forms.CheckBox();
            m_RadiusLabel = new System.Windows.Forms.Label();
            m_RadiusTextBox = new System.Windows.Forms.TextBox();
            m_NameLabel = new System.Windows.Forms.Label();
            m_NameTextBox = new System.Windows.Forms.TextBox();
            m_UsePanel = new System.Windows.Forms.Panel();
            m_SegmentRadioButton = new System.Windows.Forms.RadioButton();
            m_ChainRadioButton = new System.Windows.Forms.RadioButton();
            m_HostLineSelectionPanel = new System.Windows.Forms.Panel();
            m_UseExistingHostLineRadioButton = new System.Windows.Forms.RadioButton();
            m_DrawHostLineRadioButton = new System.Windows.Forms.RadioButton();
            m_MoveablePanel.SuspendLayout();
            m_UsePanel.SuspendLayout();
            m_HostLineSelectionPanel.SuspendLayout();
            SuspendLayout();
            // 
            // m_LoadFamilyButton
            // 
            m_LoadFamilyButton.Location = new System.Drawing.Point(464, 11);
            m_LoadFamilyButton.Name = "m_LoadFamilyButton";
            m_LoadFamilyButton.Size = new System.Drawing.Size(24, 20);
            m_LoadFamilyButton.TabIndex = 2;
            m_LoadFamilyButton.TabStop = false;
            m_LoadFamilyButton.Text = "...";
            m_LoadFamilyButton.UseVisualStyleBackColor = true;
            m_LoadFamilyButton.Click += new System.EventHandler(OnLoadFamilyButtonClick);
            // 
            // m_TypeNameComboBox
            // 
            m_TypeNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_TypeNameComboBox.FormattingEnabled = true;
            m_TypeNameComboBox.Location = new System.Drawing.Point(219, 39);
            m_TypeNameComboBox.Name = "m_TypeNameComboBox";
            m_TypeNameComboBox.Size = new System.Drawing.Size(239, 21);
            m_TypeNameComboBox.TabIndex = 4;
            // 
            // m_TypeNameLabel
            // 
            m_TypeNameLabel.AutoSize = true;
            m_TypeNameLabel.Location = new System.Drawing.Point(12, 42);
            m_TypeNameLabel.Name = "m_TypeNameLabel";
            m_TypeNameLabel.Size = new System.Drawing.Size(59, 13);
            m_TypeNameLabel.TabIndex = 3;
            m_TypeNameLabel.Text = "Curb &Type:";
            // 
            // m_FamilyComboBox
            // 
            m_FamilyComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_FamilyComboBox.FormattingEnabled = true;
            m_FamilyComboBox.Location = new System.Drawing.Point(219, 12);
            m_FamilyComboBox.Name = "m_FamilyComboBox";
            m_FamilyComboBox.Size = new System.Drawing.Size(239, 21);
            m_FamilyComboBox.TabIndex = 1;
            m_FamilyComboBox.SelectedIndexChanged += new System.EventHandler(OnFamilyComboBoxSelectedIndexChanged);
            // 
            // m_FamilyLabel
            // 
            m_FamilyLabel.AutoSize = true;
            m_FamilyLabel.Location = new System.Drawing.Point(12, 17);
            m_FamilyLabel.Name = "m_FamilyLabel";
            m_FamilyLabel.Size = new System.Drawing.Size(64, 13);
            m_FamilyLabel.TabIndex = 0;
            m_FamilyLabel.Text = "&Curb Family:";
            // 
            // m_MoveablePanel
            // 
            m_MoveablePanel.Controls.Add(m_CloseButton);
            m_MoveablePanel.Controls.Add(m_InsertButton);
            m_MoveablePanel.Location = new System.Drawing.Point(12, 217);
            m_MoveablePanel.Name = "m_MoveablePanel";
            m_MoveablePanel.Size = new System.Drawing.Size(476, 23);
            m_MoveablePanel.TabIndex = 12;
            // 
            // m_CloseButton
            // 
            m_CloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_CloseButton.Location = new System.Drawing.Point(400, 0);
            m_CloseButton.Name = "m_CloseButton";
            m_CloseButton.Size = new System.Drawing.Size(76, 23);
            m_CloseButton.TabIndex = 1;
            m_CloseButton.Text = "&Cancel";
            m_CloseButton.UseVisualStyleBackColor = true;
            m_CloseButton.Click += new System.EventHandler(OnCloseButtonClick);
            // 
            // m_InsertButton
            // 
            m_InsertButton.Location = new System.Drawing.Point(319, 0);
            m_InsertButton.Name = "m_InsertButton";
            m_InsertButton.Size = new System.Drawing.Size(75, 23);
            m_InsertButton.TabIndex = 0;
            m_InsertButton.Text = "&Insert";
            m_InsertButton.UseVisualStyleBackColor = true;
            m_InsertButton.Click += new System.EventHandler(OnOKButtonClick);
            // 
            // m_CreateCopyCheckBox
            // 
            m_CreateCopyCheckBox.AutoSize = true;
            m_CreateCopyCheckBox.Location = new System.Drawing.Point(12, 122);
            m_CreateCopyCheckBox.Name = "m_CreateCopyCheckBox";
            m_CreateCopyCheckBox.Size = new System.Drawing.Size(94, 17);
            m_CreateCopyCheckBox.TabIndex = 8;
            m_CreateCopyCheckBox.Text = "Create A Copy";
            m_CreateCopyCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_RadiusLabel
            // 
            m_RadiusLabel.AutoSize = true;
            m_RadiusLabel.Enabled = false;
            m_RadiusLabel.Location = new System.Drawing.Point(30, 194);
            m_RadiusLabel.Name = "m_RadiusLabel";
            m_RadiusLabel.Size = new System.Drawing.Size(43, 13);
            m_RadiusLabel.TabIndex = 10;
            m_RadiusLabel.Text = "Radius:";
            // 
            // m_RadiusTextBox
            // 
            m_RadiusTextBox.Enabled = false;
            m_RadiusTextBox.Location = new System.Drawing.Point(219, 191);
            m_RadiusTextBox.Name = "m_RadiusTextBox";
            m_RadiusTextBox.Size = new System.Drawing.Size(100, 20);
            m_RadiusTextBox.TabIndex = 11;
            m_RadiusTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(OnRadiusKeyDown);
            m_RadiusTextBox.Leave += new System.EventHandler(OnRadiusTextBoxLeave);
            // 
            // m_NameLabel
            // 
            m_NameLabel.AutoSize = true;
            m_NameLabel.Location = new System.Drawing.Point(12, 69);
            m_NameLabel.Name = "m_NameLabel";
            m_NameLabel.Size = new System.Drawing.Size(63, 13);
            m_NameLabel.TabIndex = 5;
            m_NameLabel.Text = "Curb &Name:";
            // 
            // m_NameTextBox
            // 
            m_NameTextBox.Location = new System.Drawing.Point(219, 66);
            m_NameTextBox.Name = "m_NameTextBox";
            m_NameTextBox.Size = new System.Drawing.Size(239, 20);
            m_NameTextBox.TabIndex = 6;
            // 
            // m_UsePanel
            // 
            m_UsePanel.Controls.Add(m_SegmentRadioButton);
            m_UsePanel.Controls.Add(m_ChainRadioButton);
            m_UsePanel.Location = new System.Drawing.Point(12, 99);
            m_UsePanel.Name = "m_UsePanel";
            m_UsePanel.Size = new System.Drawing.Size(476, 18);
            m_UsePanel.TabIndex = 7;
            // 
            // m_SegmentRadioButton
            // 
            m_SegmentRadioButton.AutoSize = true;
            m_SegmentRadioButton.Location = new System.Drawing.Point(0, 0);
            m_SegmentRadioButton.Name = "m_SegmentRadioButton";
            m_SegmentRadioButton.Size = new System.Drawing.Size(67, 17);
            m_SegmentRadioButton.TabIndex = 0;
            m_SegmentRadioButton.Text = "&Segment";
            m_SegmentRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_ChainRadioButton
            // 
            m_ChainRadioButton.AutoSize = true;
            m_ChainRadioButton.Checked = true;
            m_ChainRadioButton.Location = new System.Drawing.Point(207, 0);
            m_ChainRadioButton.Name = "m_ChainRadioButton";
            m_ChainRadioButton.Size = new System.Drawing.Size(52, 17);
            m_ChainRadioButton.TabIndex = 1;
            m_ChainRadioButton.TabStop = true;
            m_ChainRadioButton.Text = "&Chain";
            m_ChainRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_HostLineSelectionPanel
            // 
            m_HostLineSelectionPanel.Controls.Add(m_UseExistingHostLineRadioButton);
            m_HostLineSelectionPanel.Controls.Add(m_DrawHostLineRadioButton);
            m_HostLineSelectionPanel.Location = new System.Drawing.Point(12, 145);
            m_HostLineSelectionPanel.Name = "m_HostLineSelectionPanel";
            m_HostLineSelectionPanel.Size = new System.Drawing.Size(476, 41);
            m_HostLineSelectionPanel.TabIndex = 9;
            // 
            // m_UseExistingHostLineRadioButton
            // 
            m_UseExistingHostLineRadioButton.AutoSize = true;
            m_UseExistingHostLineRadioButton.Location = new System.Drawing.Point(0, 0);
            m_UseExistingHostLineRadioButton.Name = "m_UseExistingHostLineRadioButton";
            m_UseExistingHostLineRadioButton.Size = new System.Drawing.Size(146, 17);
            m_UseExistingHostLineRadioButton.TabIndex = 0;
            m_UseExistingHostLineRadioButton.Text = "&Use an Existing Host Line";
            m_UseExistingHostLineRadioButton.UseVisualStyleBackColor = true;
            m_UseExistingHostLineRadioButton.CheckedChanged += new System.EventHandler(OnHostLineSelectionOptionChecked);
            // 
            // m_DrawHostLineRadioButton
            // 
            m_DrawHostLineRadioButton.AutoSize = true;
            m_DrawHostLineRadioButton.Location = new System.Drawing.Point(0, 23);
            m_DrawHostLineRadioButton.Name = "m_DrawHostLineRadioButton";
            m_DrawHostLineRadioButton.Size = new System.Drawing.Size(228, 17);
            m_DrawHostLineRadioButton.TabIndex = 1;
            m_DrawHostLineRadioButton.Text = "&Draw Host Line (Click Escape to Complete)";
            m_DrawHostLineRadioButton.UseVisualStyleBackColor = true;
            m_DrawHostLineRadioButton.CheckedChanged += new System.EventHandler(OnHostLineSelectionOptionChecked);
            // 
            // LocateSiteCurbComponentForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(493, 249);
            Controls.Add(m_HostLineSelectionPanel);
            Controls.Add(m_UsePanel);
            Controls.Add(m_NameLabel);
            Controls.Add(m_NameTextBox);
            Controls.Add(m_RadiusLabel);
            Controls.Add(m_RadiusTextBox);
            Controls.Add(m_CreateCopyCheckBox);
            Controls.Add(m_MoveablePanel);
            Controls.Add(m_LoadFamilyButton);
            Controls.Add(m_TypeNameComboBox);
            Controls.Add(m_TypeNameLabel);
            Controls.Add(m_FamilyComboBox);
            Controls.Add(m_FamilyLabel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "LocateSiteCurbComponentForm";
            Text = "Locate Curb Terrain";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnLocateSiteComponentClosing);
            m_MoveablePanel.ResumeLayout(false);
            m_UsePanel.ResumeLayout(false);
            m_UsePanel.PerformLayout();
            m_HostLineSelectionPanel.ResumeLayout(false);
            m_HostLineSelectionPanel.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

            AcceptButton = m_InsertButton;
            CancelButton = m_CloseButton;
        }

        #endregion
    }
}
