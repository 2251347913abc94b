namespace DraviLix
{
    partial class ChangeIntersectionRadiusForm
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
            this.m_RadiusGroupBox = new System.Windows.Forms.GroupBox();
            this.m_NewRadiusTextBox = new System.Windows.Forms.TextBox();
            this.m_CurrentRadiusValueLbl = new System.Windows.Forms.Label();
            this.m_ApplyButton = new System.Windows.Forms.Button();
            this.m_EditRadiusButton = new System.Windows.Forms.Button();
            this.m_NewRadiusLbl = new System.Windows.Forms.Label();
            this.m_CurrentRadiusLbl = new System.Windows.Forms.Label();
            this.m_FinishButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_RadiusGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_RadiusGroupBox
            // 
            this.m_RadiusGroupBox.Controls.Add(this.m_FinishButton);
            this.m_RadiusGroupBox.Controls.Add(this.m_CancelButton);
            this.m_RadiusGroupBox.Controls.Add(this.m_NewRadiusTextBox);
            this.m_RadiusGroupBox.Controls.Add(this.m_CurrentRadiusValueLbl);
            this.m_RadiusGroupBox.Controls.Add(this.m_ApplyButton);
            this.m_RadiusGroupBox.Controls.Add(this.m_EditRadiusButton);
            this.m_RadiusGroupBox.Controls.Add(this.m_NewRadiusLbl);
            this.m_RadiusGroupBox.Controls.Add(this.m_CurrentRadiusLbl);
            this.m_RadiusGroupBox.Location = new System.Drawing.Point(12, 12);
            this.m_RadiusGroupBox.Name = "m_RadiusGroupBox";
            this.m_RadiusGroupBox.Size = new System.Drawing.Size(334, 101);
            this.m_RadiusGroupBox.TabIndex = 0;
            this.m_RadiusGroupBox.TabStop = false;
            this.m_RadiusGroupBox.Text = "Radius Settings";
            // 
            // m_NewRadiusTextBox
            // 
            this.m_NewRadiusTextBox.Location = new System.Drawing.Point(113, 45);
            this.m_NewRadiusTextBox.Name = "m_NewRadiusTextBox";
            this.m_NewRadiusTextBox.Size = new System.Drawing.Size(137, 20);
            this.m_NewRadiusTextBox.TabIndex = 3;
            this.m_NewRadiusTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnNewRadiusKeyDown);
            this.m_NewRadiusTextBox.Leave += new System.EventHandler(this.OnNewRadiusTextBoxLeave);
            // 
            // m_CurrentRadiusValueLbl
            // 
            this.m_CurrentRadiusValueLbl.AutoSize = true;
            this.m_CurrentRadiusValueLbl.Location = new System.Drawing.Point(110, 19);
            this.m_CurrentRadiusValueLbl.Name = "m_CurrentRadiusValueLbl";
            this.m_CurrentRadiusValueLbl.Size = new System.Drawing.Size(27, 13);
            this.m_CurrentRadiusValueLbl.TabIndex = 1;
            this.m_CurrentRadiusValueLbl.Text = "N/A";
            // 
            // m_ApplyButton
            // 
            this.m_ApplyButton.Location = new System.Drawing.Point(253, 43);
            this.m_ApplyButton.Name = "m_ApplyButton";
            this.m_ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.m_ApplyButton.TabIndex = 5;
            this.m_ApplyButton.Text = "Apply";
            this.m_ApplyButton.UseVisualStyleBackColor = true;
            this.m_ApplyButton.Click += new System.EventHandler(this.OnApplyButtonClicked);
            // 
            // m_EditRadiusButton
            // 
            this.m_EditRadiusButton.Location = new System.Drawing.Point(253, 14);
            this.m_EditRadiusButton.Name = "m_EditRadiusButton";
            this.m_EditRadiusButton.Size = new System.Drawing.Size(75, 23);
            this.m_EditRadiusButton.TabIndex = 4;
            this.m_EditRadiusButton.UseVisualStyleBackColor = true;
            this.m_EditRadiusButton.Click += new System.EventHandler(this.OnEditArcClicked);
            // 
            // m_NewRadiusLbl
            // 
            this.m_NewRadiusLbl.AutoSize = true;
            this.m_NewRadiusLbl.Location = new System.Drawing.Point(6, 48);
            this.m_NewRadiusLbl.Name = "m_NewRadiusLbl";
            this.m_NewRadiusLbl.Size = new System.Drawing.Size(65, 13);
            this.m_NewRadiusLbl.TabIndex = 2;
            this.m_NewRadiusLbl.Text = "New Radius";
            // 
            // m_CurrentRadiusLbl
            // 
            this.m_CurrentRadiusLbl.AutoSize = true;
            this.m_CurrentRadiusLbl.Location = new System.Drawing.Point(6, 19);
            this.m_CurrentRadiusLbl.Name = "m_CurrentRadiusLbl";
            this.m_CurrentRadiusLbl.Size = new System.Drawing.Size(77, 13);
            this.m_CurrentRadiusLbl.TabIndex = 0;
            this.m_CurrentRadiusLbl.Text = "Current Radius";
            // 
            // m_FinishButton
            // 
            this.m_FinishButton.Location = new System.Drawing.Point(172, 72);
            this.m_FinishButton.Name = "m_FinishButton";
            this.m_FinishButton.Size = new System.Drawing.Size(75, 23);
            this.m_FinishButton.TabIndex = 6;
            this.m_FinishButton.Text = "Done";
            this.m_FinishButton.UseVisualStyleBackColor = true;
            this.m_FinishButton.Click += new System.EventHandler(this.OnFinishButtonClicked);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(253, 72);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 7;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // ChangeIntersectionRadiusForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 125);
            this.Controls.Add(this.m_RadiusGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ChangeIntersectionRadiusForm";
            this.Text = "ChangeIntersectionRadiusForm";
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.m_RadiusGroupBox.ResumeLayout(false);
            this.m_RadiusGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.AcceptButton = m_ApplyButton;
            this.CancelButton = m_CancelButton;
        }
        #endregion

        private System.Windows.Forms.GroupBox m_RadiusGroupBox;
        private System.Windows.Forms.Button m_ApplyButton;
        private System.Windows.Forms.Button m_EditRadiusButton;
        private System.Windows.Forms.Label m_NewRadiusLbl;
        private System.Windows.Forms.Label m_CurrentRadiusLbl;
        private System.Windows.Forms.Button m_FinishButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Label m_CurrentRadiusValueLbl;
        private System.Windows.Forms.TextBox m_NewRadiusTextBox;
    }
}
