/*
 * Shows a modal prompt with a caller-supplied title, message and field label above a single text
 * box, and closes with OK or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel;

namespace DraviLix
{
    /// <summary>
    /// The user input form
    /// </summary>
    public class InputValueForm : System.Windows.Forms.Form
    {
        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        //user interface items
        private System.Windows.Forms.Button m_OKButton;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.TextBox m_WarningMessageTextBox;
        private System.Windows.Forms.Label m_FieldLabel;
        private System.Windows.Forms.TextBox m_FieldTextBox;

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first because it creates the controls whose text is set
        /// here; the label argument replaces the designer default of "Name:".
        /// </summary>
        public InputValueForm(string _strFormTitle, string _strWarningText,
            string _strFieldLabel)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Text = _strFormTitle;
            m_WarningMessageTextBox.Text = _strWarningText;
            m_FieldLabel.Text = _strFieldLabel;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Setting DialogResult before closing makes ShowDialog return OK; Enter does the same
        /// because m_OKButton is the AcceptButton.
        /// </summary>
        private void OnOKButtonClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
      
        /// <summary>
        /// Escape also ends here because m_CancelButton is the form's CancelButton.
        /// </summary>
        private void OnCancelButtonClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes the text box directly, so callers can preset a value before showing the
        /// form and read the entry after ShowDialog returns.
        /// </summary>
        public string FieldValue
        {
            get { return m_FieldTextBox.Text; }
            set { m_FieldTextBox.Text = value; }
        }
        #endregion

        #region Dispose Method
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit dispose; the base class releases
            // the form itself either way.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources =
                new ComponentResourceManager(typeof(InputValueForm));
            m_OKButton = new System.Windows.Forms.Button();
            m_CancelButton = new System.Windows.Forms.Button();
            m_WarningMessageTextBox = new System.Windows.Forms.TextBox();
            m_FieldLabel = new System.Windows.Forms.Label();
            m_FieldTextBox = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // m_OKButton
            // 
            m_OKButton.Location = new System.Drawing.Point(181, 95);
            m_OKButton.Name = "m_OKButton";
            m_OKButton.Size = new System.Drawing.Size(75, 23);
            m_OKButton.TabIndex = 3;
            m_OKButton.Text = "&OK";
            m_OKButton.UseVisualStyleBackColor = true;
            m_OKButton.Click += new System.EventHandler(OnOKButtonClick);
            // 
            // m_CancelButton
            // 
            m_CancelButton.Location = new System.Drawing.Point(262, 95);
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.Size = new System.Drawing.Size(75, 23);
            m_CancelButton.TabIndex = 4;
            m_CancelButton.Text = "&Cancel";
            m_CancelButton.UseVisualStyleBackColor = true;
            m_CancelButton.Click += new System.EventHandler(OnCancelButtonClick);
            // 
            // m_WarningMessageTextBox
            // 
            m_WarningMessageTextBox.BackColor = System.Drawing.SystemColors.Control;
            m_WarningMessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_WarningMessageTextBox.Location = new System.Drawing.Point(12, 12);
            m_WarningMessageTextBox.Multiline = true;
            m_WarningMessageTextBox.Name = "m_WarningMessageTextBox";
            m_WarningMessageTextBox.Size = new System.Drawing.Size(324, 51);
            m_WarningMessageTextBox.TabIndex = 0;
            m_WarningMessageTextBox.TabStop = false;
            // 
            // m_FieldLabel
            // 
            m_FieldLabel.AutoSize = true;
            m_FieldLabel.Location = new System.Drawing.Point(12, 72);
            m_FieldLabel.Name = "m_FieldLabel";
            m_FieldLabel.Size = new System.Drawing.Size(38, 13);
            m_FieldLabel.TabIndex = 1;
            m_FieldLabel.Text = "Name:";
            // 
            // m_FieldTextBox
            // 
            m_FieldTextBox.Location = new System.Drawing.Point(117, 69);
            m_FieldTextBox.Name = "m_FieldTextBox";
            m_FieldTextBox.Size = new System.Drawing.Size(220, 20);
            m_FieldTextBox.TabIndex = 2;
            // 
            // InputValueForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(349, 130);
            Controls.Add(m_FieldLabel);
            Controls.Add(m_FieldTextBox);
            Controls.Add(m_WarningMessageTextBox); 
            Controls.Add(m_OKButton);
            Controls.Add(m_CancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InputValueForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "InputValueForm";
            ResumeLayout(false);
            PerformLayout();
            AcceptButton = m_OKButton;
            CancelButton = m_CancelButton;
        }
        #endregion
    }
}
