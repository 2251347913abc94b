namespace DraviLix
{
    partial class ChangeValueForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeValueForm));
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_NewValueLabel = new System.Windows.Forms.Label();
            this.m_NewFieldTextBox = new System.Windows.Forms.TextBox();
            this.m_CurrentValueLabel = new System.Windows.Forms.Label();
            this.m_CurrentFieldLabel = new System.Windows.Forms.Label();
            this.m_CurrentValueRatioLabel = new System.Windows.Forms.Label();
            this.m_NewValueRatioLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(200, 64);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 6;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(281, 64);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 7;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
            // 
            // m_NewValueLabel
            // 
            this.m_NewValueLabel.AutoSize = true;
            this.m_NewValueLabel.Location = new System.Drawing.Point(12, 41);
            this.m_NewValueLabel.Name = "m_NewValueLabel";
            this.m_NewValueLabel.Size = new System.Drawing.Size(62, 13);
            this.m_NewValueLabel.TabIndex = 3;
            this.m_NewValueLabel.Text = "New Value:";
            // 
            // m_NewFieldTextBox
            // 
            this.m_NewFieldTextBox.Location = new System.Drawing.Point(136, 38);
            this.m_NewFieldTextBox.Name = "m_NewFieldTextBox";
            this.m_NewFieldTextBox.Size = new System.Drawing.Size(220, 20);
            this.m_NewFieldTextBox.TabIndex = 5;
            this.m_NewFieldTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnNewFieldTextBoxKeyDown);
            this.m_NewFieldTextBox.Leave += new System.EventHandler(this.OnNewFieldTextBoxLeave);
            // 
            // m_CurrentValueLabel
            // 
            this.m_CurrentValueLabel.AutoSize = true;
            this.m_CurrentValueLabel.Location = new System.Drawing.Point(12, 15);
            this.m_CurrentValueLabel.Name = "m_CurrentValueLabel";
            this.m_CurrentValueLabel.Size = new System.Drawing.Size(74, 13);
            this.m_CurrentValueLabel.TabIndex = 0;
            this.m_CurrentValueLabel.Text = "Current Value:";
            // 
            // m_CurrentFieldLabel
            // 
            this.m_CurrentFieldLabel.AutoSize = true;
            this.m_CurrentFieldLabel.Location = new System.Drawing.Point(133, 15);
            this.m_CurrentFieldLabel.Name = "m_CurrentFieldLabel";
            this.m_CurrentFieldLabel.Size = new System.Drawing.Size(34, 13);
            this.m_CurrentFieldLabel.TabIndex = 2;
            this.m_CurrentFieldLabel.Text = "Value";
            // 
            // m_CurrentValueRatioLabel
            // 
            this.m_CurrentValueRatioLabel.AutoSize = true;
            this.m_CurrentValueRatioLabel.Location = new System.Drawing.Point(117, 15);
            this.m_CurrentValueRatioLabel.Name = "m_CurrentValueRatioLabel";
            this.m_CurrentValueRatioLabel.Size = new System.Drawing.Size(19, 13);
            this.m_CurrentValueRatioLabel.TabIndex = 1;
            this.m_CurrentValueRatioLabel.Text = "1 :";
            // 
            // m_NewValueRatioLabel
            // 
            this.m_NewValueRatioLabel.AutoSize = true;
            this.m_NewValueRatioLabel.Location = new System.Drawing.Point(117, 41);
            this.m_NewValueRatioLabel.Name = "m_NewValueRatioLabel";
            this.m_NewValueRatioLabel.Size = new System.Drawing.Size(19, 13);
            this.m_NewValueRatioLabel.TabIndex = 4;
            this.m_NewValueRatioLabel.Text = "1 :";
            // 
            // ChangeValueForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 99);
            this.Controls.Add(this.m_NewValueRatioLabel);
            this.Controls.Add(this.m_CurrentValueRatioLabel);
            this.Controls.Add(this.m_CurrentFieldLabel);
            this.Controls.Add(this.m_CurrentValueLabel);
            this.Controls.Add(this.m_NewValueLabel);
            this.Controls.Add(this.m_NewFieldTextBox);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChangeValueForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Change Value";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnChangeValueClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = this.m_OKButton;
            this.CancelButton = this.m_CancelButton;
        }

        #endregion

        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Label m_NewValueLabel;
        private System.Windows.Forms.TextBox m_NewFieldTextBox;
        private System.Windows.Forms.Label m_CurrentValueLabel;
        private System.Windows.Forms.Label m_CurrentFieldLabel;
        private System.Windows.Forms.Label m_CurrentValueRatioLabel;
        private System.Windows.Forms.Label m_NewValueRatioLabel;
    }
}
