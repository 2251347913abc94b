namespace DraviLix
{
    partial class AnnotateForm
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
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_AnnotateElevCheckBox = new System.Windows.Forms.CheckBox();
            this.m_AnnotateGradeCheckBox = new System.Windows.Forms.CheckBox();
            this.m_TextTypeComboBox = new System.Windows.Forms.ComboBox();
            this.m_TextTypeLabel = new System.Windows.Forms.Label();
            this.m_BySharedCoordinatesCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(207, 108);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 6;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(126, 108);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 5;
            this.m_OKButton.Text = "Ok";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOkButtonClicked);
            // 
            // m_AnnotateElevCheckBox
            // 
            this.m_AnnotateElevCheckBox.AutoSize = true;
            this.m_AnnotateElevCheckBox.Location = new System.Drawing.Point(12, 62);
            this.m_AnnotateElevCheckBox.Name = "m_AnnotateElevCheckBox";
            this.m_AnnotateElevCheckBox.Size = new System.Drawing.Size(121, 17);
            this.m_AnnotateElevCheckBox.TabIndex = 3;
            this.m_AnnotateElevCheckBox.Text = "Annotate Elevations";
            this.m_AnnotateElevCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_AnnotateGradeCheckBox
            // 
            this.m_AnnotateGradeCheckBox.AutoSize = true;
            this.m_AnnotateGradeCheckBox.Location = new System.Drawing.Point(12, 39);
            this.m_AnnotateGradeCheckBox.Name = "m_AnnotateGradeCheckBox";
            this.m_AnnotateGradeCheckBox.Size = new System.Drawing.Size(101, 17);
            this.m_AnnotateGradeCheckBox.TabIndex = 2;
            this.m_AnnotateGradeCheckBox.Text = "Annotate Grade";
            this.m_AnnotateGradeCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_TextTypeComboBox
            // 
            this.m_TextTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_TextTypeComboBox.FormattingEnabled = true;
            this.m_TextTypeComboBox.Location = new System.Drawing.Point(130, 12);
            this.m_TextTypeComboBox.Name = "m_TextTypeComboBox";
            this.m_TextTypeComboBox.Size = new System.Drawing.Size(152, 21);
            this.m_TextTypeComboBox.TabIndex = 1;
            // 
            // m_TextTypeLabel
            // 
            this.m_TextTypeLabel.AutoSize = true;
            this.m_TextTypeLabel.Location = new System.Drawing.Point(12, 16);
            this.m_TextTypeLabel.Name = "m_TextTypeLabel";
            this.m_TextTypeLabel.Size = new System.Drawing.Size(58, 13);
            this.m_TextTypeLabel.TabIndex = 0;
            this.m_TextTypeLabel.Text = "&Text Type:";
            // 
            // m_BySharedCoordinatesCheckBox
            // 
            this.m_BySharedCoordinatesCheckBox.AutoSize = true;
            this.m_BySharedCoordinatesCheckBox.Location = new System.Drawing.Point(12, 85);
            this.m_BySharedCoordinatesCheckBox.Name = "m_UseSharedCoordinatesCheckBox";
            this.m_BySharedCoordinatesCheckBox.Size = new System.Drawing.Size(141, 17);
            this.m_BySharedCoordinatesCheckBox.TabIndex = 4;
            this.m_BySharedCoordinatesCheckBox.Text = "Use Shared Coordinates";
            this.m_BySharedCoordinatesCheckBox.UseVisualStyleBackColor = true;
            // 
            // AnnotateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 143);
            this.Controls.Add(this.m_BySharedCoordinatesCheckBox);
            this.Controls.Add(this.m_TextTypeComboBox);
            this.Controls.Add(this.m_TextTypeLabel);
            this.Controls.Add(this.m_AnnotateElevCheckBox);
            this.Controls.Add(this.m_AnnotateGradeCheckBox);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "AnnotateForm";
            this.Text = "Annotate Site Components";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = m_OKButton;
            this.CancelButton = m_CancelButton;

        }

        #endregion

        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.CheckBox m_AnnotateElevCheckBox;
        private System.Windows.Forms.CheckBox m_AnnotateGradeCheckBox;
        private System.Windows.Forms.ComboBox m_TextTypeComboBox;
        private System.Windows.Forms.Label m_TextTypeLabel;
        private System.Windows.Forms.CheckBox m_BySharedCoordinatesCheckBox;
    }
}
