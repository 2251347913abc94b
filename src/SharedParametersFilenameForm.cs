/*
 * Asks the user for the path of a new shared parameters text file and returns it through
 * SharedParameterFileName once the dialog closes with OK. The constructor replaces the designer's
 * default captions with localized strings. The "..." button opens a save dialog seeded from the
 * current text. OK runs ValidateField, which closes the dialog only when the folder part exists;
 * it also appends ".txt" where needed and writes the result back to the text box. Enter and Esc
 * map to OK and Cancel through the designer's AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using static DraviLix.EPShared;

namespace DraviLix
{
    public class SharedParametersFilenameForm : BaseDialog
    {
        #region -  Member Variables -
        private System.Windows.Forms.TextBox m_SharedParameterFileTextBox;
        private System.Windows.Forms.Button m_SharedParameterFileButton;
        private System.Windows.Forms.Label m_SharedParameterFileLabel;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Read-only, borderless and multiline, so it shows the localized warning as wrapped text
        /// and Tab skips it.
        /// </summary>
        private System.Windows.Forms.TextBox m_SharedParameterWarningTextBox;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Button m_OKButton;
        #endregion

        #region -  Constructors -
        /// <summary>
        /// Class Constructor
        /// </summary>
        public SharedParametersFilenameForm()
        {
            InitializeComponent();
            Text = EPShared.LocalRM.GetString("CreateSharedParameterFileDialog");
            m_SharedParameterFileLabel.Text = EPShared.LocalRM.GetString("AMP_FileDialog");
            m_OKButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_SharedParameterWarningTextBox.Text = EPShared.LocalRM.GetString("SharedParametersDontExistDialog");

            m_SharedParameterFileTextBox.Focus();
        }
        #endregion

        #region -  Events -
        /// <summary>
        /// Event triggered when the OK button has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOKButtonClick(System.Object sender, System.EventArgs e)
        {
            // An invalid entry leaves the dialog open so the user can correct it.
            if (ValidateField() == true)
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void OnCancelClick(System.Object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Validates the text in the text fields and
        /// sets the private member variables
        /// </summary>
        /// <returns></returns>
        private bool ValidateField()
        {
            string curFilename = m_SharedParameterFileTextBox.Text;
            if (string.IsNullOrEmpty(curFilename))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("SpecifySharedParameterFileNameMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                m_SharedParameterFileTextBox.Focus();
                return false;
            }
            string strTxtExtn = ".txt";
            // The folder part is the text before the last backslash or, failing that, before the
            // last forward slash, and it must be an existing directory: "C:\Data\params" needs
            // "C:\Data". A bare name with neither separator is rejected.
            if (curFilename.LastIndexOf("\\") < 0 || !Directory.Exists(curFilename.Substring(0, curFilename.LastIndexOf("\\"))))
            {
                if (curFilename.LastIndexOf("/") < 0 || !Directory.Exists(curFilename.Substring(0, curFilename.LastIndexOf("/"))))
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                    return false;
                }
            }
            // The check is case-sensitive and matches anywhere in the text. So "C:\Data\params"
            // becomes "C:\Data\params.txt", "params.TXT" still gets ".txt" added, and "a.txt.bak"
            // is left as is.
            if (curFilename.IndexOf(strTxtExtn) < 0)
            {
                curFilename = curFilename + strTxtExtn;
            }
            // Writing back makes the normalized name the value SharedParameterFileName returns
            // after OK.
            m_SharedParameterFileTextBox.Text = curFilename;
            return true;
        }

        private void OnSharedParameterFileButtonClick(System.Object sender, System.EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = ApplicationUtility.GetString("TxtFilePickerFilter");
            saveFileDialog1.FilterIndex = 1 ;
            saveFileDialog1.RestoreDirectory = true;
            // Picking an existing file raises no overwrite prompt. RestoreDirectory puts the
            // process's current directory back after the dialog closes.
            saveFileDialog1.OverwritePrompt = false;
            string supportFolder = string.Empty;
            int lastIndx = -1;
            // Whichever separator appears last wins, so a mixed path like "C:\Data/sub/x" starts
            // the dialog in "C:\Data/sub".
            if (m_SharedParameterFileTextBox.Text.IndexOf("\\") >= 0)
            {
                lastIndx = m_SharedParameterFileTextBox.Text.LastIndexOf("\\");
            }

            if (m_SharedParameterFileTextBox.Text.LastIndexOf("/") > lastIndx)
            {
                lastIndx = m_SharedParameterFileTextBox.Text.LastIndexOf("/");
            }
            if (lastIndx >= 0 && Directory.Exists(m_SharedParameterFileTextBox.Text.Substring(0, lastIndx)))
            {
                saveFileDialog1.InitialDirectory = m_SharedParameterFileTextBox.Text.Substring(0, lastIndx);
            }
            else if (ApplicationUtility.RegistryPaths.GetSupportPath(string.Empty, ref supportFolder) == 0)
            {
                saveFileDialog1.InitialDirectory = supportFolder;
            }

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                m_SharedParameterFileTextBox.Text = saveFileDialog1.FileName;
                m_SharedParameterFileTextBox.Focus();
            }
        }
        #endregion

        #region -  Properties -
        /// <summary>
        /// Property to retrieve the shared parameter file name
        /// </summary>
        public string SharedParameterFileName
        {
            get { return m_SharedParameterFileTextBox.Text; }
            set { m_SharedParameterFileTextBox.Text = value; }
        }
        #endregion

        #region -  Overrides -
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on explicit disposal, not from a finalizer.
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

        #region - Windows Form Designer generated code -
        /// <summary>
        /// Required method for Designer support. 
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SharedParameterFileTextBox = new System.Windows.Forms.TextBox();
            this.m_SharedParameterFileButton = new System.Windows.Forms.Button();
            this.m_SharedParameterFileLabel = new System.Windows.Forms.Label();
            this.m_SharedParameterWarningTextBox = new System.Windows.Forms.TextBox();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_SharedParameterFileTextBox
            // 
            this.m_SharedParameterFileTextBox.Location = new System.Drawing.Point(74, 62);
            this.m_SharedParameterFileTextBox.Name = "m_SharedParameterFileTextBox";
            this.m_SharedParameterFileTextBox.Size = new System.Drawing.Size(392, 20);
            this.m_SharedParameterFileTextBox.TabIndex = 2;
            // 
            // m_SharedParameterFileButton
            // 
            this.m_SharedParameterFileButton.Location = new System.Drawing.Point(472, 62);
            this.m_SharedParameterFileButton.Name = "m_SharedParameterFileButton";
            this.m_SharedParameterFileButton.Size = new System.Drawing.Size(24, 20);
            this.m_SharedParameterFileButton.TabIndex = 3;
            this.m_SharedParameterFileButton.Text = "...";
            this.m_SharedParameterFileButton.UseVisualStyleBackColor = true;
            this.m_SharedParameterFileButton.Click += new System.EventHandler(this.OnSharedParameterFileButtonClick);
            // 
            // m_SharedParameterFileLabel
            // 
            this.m_SharedParameterFileLabel.AutoSize = true;
            this.m_SharedParameterFileLabel.Location = new System.Drawing.Point(10, 65);
            this.m_SharedParameterFileLabel.Name = "m_SharedParameterFileLabel";
            this.m_SharedParameterFileLabel.Size = new System.Drawing.Size(23, 13);
            this.m_SharedParameterFileLabel.TabIndex = 1;
            this.m_SharedParameterFileLabel.Text = "File";
            // 
            // m_SharedParameterWarningTextBox
            // 
            this.m_SharedParameterWarningTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_SharedParameterWarningTextBox.Location = new System.Drawing.Point(13, 13);
            this.m_SharedParameterWarningTextBox.Multiline = true;
            this.m_SharedParameterWarningTextBox.Name = "m_SharedParameterWarningTextBox";
            this.m_SharedParameterWarningTextBox.ReadOnly = true;
            this.m_SharedParameterWarningTextBox.Size = new System.Drawing.Size(483, 43);
            this.m_SharedParameterWarningTextBox.TabIndex = 0;
            this.m_SharedParameterWarningTextBox.TabStop = false;
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(421, 88);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 5;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point(340, 88);
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size(75, 23);
            this.m_OKButton.TabIndex = 4;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
            // 
            // SharedParametersFilenameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 119);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_OKButton);
            this.Controls.Add(this.m_SharedParameterWarningTextBox);
            this.Controls.Add(this.m_SharedParameterFileTextBox);
            this.Controls.Add(this.m_SharedParameterFileButton);
            this.Controls.Add(this.m_SharedParameterFileLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SharedParametersFilenameForm";
            this.Text = "Create Shared Parameters File";
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = m_OKButton;
            this.CancelButton = m_CancelButton;
        }
        #endregion

    }
}
