/*
 * A modal dialog lets the user pick comma or tab delimiting and a target file. It then passes the
 * document, the chosen delimiter, the path and the two lists it was built with to
 * ImportExport.ExportToFile. The form only holds the document and lists for that call and reads
 * none of them itself. The delimiter choice and file name are restored from application settings
 * when the dialog opens. They are written back only when OK passes ValidateFields, and before the
 * export runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace DraviLix
{
	public class PlantExportForm : BaseDialog
	{
		/// <summary>
		/// These three fields are set in the constructor and are only read in OnOKButtonClick,
		/// where they are forwarded to the export.
		/// </summary>
		private List<FamilyTypeContainer> m_PlantListFamilyTypeList = null;
		private List<ParameterColumn> m_ParameterList = null;
		private Document m_Document = null;

		// Components
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TextBox m_ExportFileTextBox;
		private System.Windows.Forms.Button m_ExportFileButton;
		private System.Windows.Forms.Label m_ExportFileLabel;
		private System.Windows.Forms.RadioButton m_TabExportRadioButton;
		private System.Windows.Forms.RadioButton m_CommaExportRadioButton;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.Button m_OKButton;

		public PlantExportForm(Document _Document, List<FamilyTypeContainer> _PlantListFamilyTypeList, 
								List<ParameterColumn> _ParameterList)
		{
			InitializeComponent();
            // Set strings.
            Text = EPShared.LocalRM.GetString("PlantExportDialog");
            m_CommaExportRadioButton.Text = EPShared.LocalRM.GetString("AMP_CSVFileDialog");
            m_TabExportRadioButton.Text = EPShared.LocalRM.GetString("AMP_TabFileDialog");
            m_ExportFileLabel.Text = EPShared.LocalRM.GetString("AMP_FileDialog");
            m_OKButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

			m_PlantListFamilyTypeList = _PlantListFamilyTypeList;
			m_ParameterList = _ParameterList;
			m_Document = _Document;

			InitializeControls();
		}

		private void InitializeControls()
		{
			int nValue = 0;
			string strValue = string.Empty;

			GetDialogPosition();

			// Comma is checked first so one option is selected even when no stored setting exists;
			// a stored 0 keeps comma and any other number selects tab.
			m_CommaExportRadioButton.Checked = true;
			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantExportOption", ref nValue))
			{
				if (nValue == 0)
				{
					m_CommaExportRadioButton.Checked = true;
				}
				else
				{
					m_TabExportRadioButton.Checked = true;
				}
			}

			if (ApplicationUtility.Settings.eplSetE_GetSetting("PlantExportFileName", ref strValue))
			{
				m_ExportFileTextBox.Text = strValue;
			}
		}

		/// <summary>
		/// Save the settings.
		/// </summary>
		private void SaveSettings()
		{
			int nValue = 0;

			if (m_CommaExportRadioButton.Checked)
			{
				nValue = 0;
			}
			else
			{
				nValue = 1;
			}

			// Comma is stored as 0 and tab as 1, matching how InitializeControls reads the value
			// back.
			ApplicationUtility.Settings.eplSetE_SetSetting("PlantExportOption", nValue);
			
			// An empty box leaves the previously stored file name as it was.
			if (m_ExportFileTextBox.Text != string.Empty)
			{
				ApplicationUtility.Settings.eplSetE_SetSetting("PlantExportFileName", m_ExportFileTextBox.Text);
			}
		}

		private void OnExportFileButtonClick(object sender, EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			// The filter list depends on the delimiter selected when the button is clicked, and
			// FilterIndex 1 picks the first entry of whichever list was set.
			if (m_CommaExportRadioButton.Checked)
			{
				dlg.Filter = ApplicationUtility.GetString("CSVAndTxtFilePickerFilter");
			}
			else
			{
				dlg.Filter = ApplicationUtility.GetString("TxtFilePickerFilter");
			}
			
			dlg.FilterIndex = 1;
			// RestoreDirectory makes the dialog put the process's current directory back after it
			// closes.
			dlg.RestoreDirectory = true;
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				m_ExportFileTextBox.Text = dlg.FileName;
				m_ExportFileTextBox.Focus();
			}
		}

		/// <summary>
		/// Validate fields.
		/// </summary>
		/// <returns>True or false.</returns>
		private bool ValidateFields()
		{
			string strValue = m_ExportFileTextBox.Text;
			if (string.IsNullOrEmpty(strValue))
			{
				RevitMessageBox.Show(EPShared.LocalRM.GetString("SpecifyFolderFileNameMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
				m_ExportFileTextBox.Focus();
				return false;
			}

			string strDefaultExtension = string.Empty;
			if (m_CommaExportRadioButton.Checked)
			{
				strDefaultExtension = ".csv";
			}
			else
			{
				strDefaultExtension = ".txt";
			}

			// When the text lacks the expected extension, the folder part is checked and the
			// extension appended; for example "C:\out\plants" with comma selected finds the last
			// backslash at 6, checks that "C:\out" exists and becomes "C:\out\plants.csv".
			if (m_ExportFileTextBox.Text.IndexOf(strDefaultExtension) < 0)
			{
				// Text with no backslash or slash after its first character, such as a bare file
				// name, is reported as an invalid directory.
				if ((m_ExportFileTextBox.Text.IndexOf("\\") > 0) || (m_ExportFileTextBox.Text.IndexOf("/") > 0))
				{
					int nIndex = -1;
					// A backslash takes precedence, and a slash is only used to split the path
					// when no backslash appears after the first character.
					if (m_ExportFileTextBox.Text.IndexOf("\\") > 0)
					{
						nIndex = m_ExportFileTextBox.Text.LastIndexOf("\\");
					}
					else if (m_ExportFileTextBox.Text.IndexOf("/") > 0)
					{
						nIndex = m_ExportFileTextBox.Text.LastIndexOf("/");
					}

					if (Directory.Exists(m_ExportFileTextBox.Text.Substring(0, nIndex)))
					{
						m_ExportFileTextBox.Text += strDefaultExtension;
					}
					else
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
						return false;
					}
				}
				else
				{
					RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					return false;
				}
			}
			else
			{
				// When the extension is already present, only the folder's existence is checked
				// and the text is left unchanged.
				if ((m_ExportFileTextBox.Text.IndexOf("\\") > 0) || (m_ExportFileTextBox.Text.IndexOf("/") > 0))
				{
					int nIndex = -1;
					if (m_ExportFileTextBox.Text.IndexOf("\\") > 0)
					{
						nIndex = m_ExportFileTextBox.Text.LastIndexOf("\\");
					}
					else if (m_ExportFileTextBox.Text.IndexOf("/") > 0)
					{
						nIndex = m_ExportFileTextBox.Text.LastIndexOf("/");
					}

					if (!Directory.Exists(m_ExportFileTextBox.Text.Substring(0, nIndex)))
					{
						RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
						return false;
					}
				}
				else
				{
					RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidDirectoryMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
					return false;
				}
			}

			return true;
		}

		// Event handler OK button click.
		private void OnOKButtonClick(object sender, EventArgs e)
		{
			if (ValidateFields())
			{
				// Settings are saved before the export runs, so they are kept even if ExportToFile
				// does not finish.
				SaveSettings();

				string delimiter = string.Empty;
				if (m_CommaExportRadioButton.Checked)
				{
					delimiter = ",";
				}
				else
				{
					delimiter = "\t";
				}
				
				// The path is read from the text box, which ValidateFields may have just extended
				// with ".csv" or ".txt".
				ImportExport.ExportToFile(m_Document, delimiter, m_ExportFileTextBox.Text, m_PlantListFamilyTypeList, m_ParameterList);
	
				// This is reached only after validation succeeds; on failure the dialog stays open
				// with the error already shown.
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
		/// Event handler for form closing event.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">EventArgs.</param>
		private void OnPlantExportFormClosing(object sender, FormClosingEventArgs e)
		{
			// This runs on every close path, whether OK, Cancel or the title bar, so
			// SetDialogPosition is called however the dialog ends.
			SetDialogPosition();
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_ExportFileTextBox = new System.Windows.Forms.TextBox();
			this.m_ExportFileButton = new System.Windows.Forms.Button();
			this.m_ExportFileLabel = new System.Windows.Forms.Label();
			this.m_TabExportRadioButton = new System.Windows.Forms.RadioButton();
			this.m_CommaExportRadioButton = new System.Windows.Forms.RadioButton();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_ExportFileTextBox
			// 
			this.m_ExportFileTextBox.Location = new System.Drawing.Point(60, 35);
			this.m_ExportFileTextBox.Name = "m_ExportFileTextBox";
			this.m_ExportFileTextBox.Size = new System.Drawing.Size(361, 20);
			this.m_ExportFileTextBox.TabIndex = 3;
			// 
			// m_ExportFileButton
			// 
			this.m_ExportFileButton.Location = new System.Drawing.Point(427, 35);
			this.m_ExportFileButton.Name = "m_ExportFileButton";
			this.m_ExportFileButton.Size = new System.Drawing.Size(24, 20);
			this.m_ExportFileButton.TabIndex = 4;
			this.m_ExportFileButton.TabStop = false;
			this.m_ExportFileButton.Text = "...";
			this.m_ExportFileButton.UseVisualStyleBackColor = true;
			this.m_ExportFileButton.Click += new System.EventHandler(this.OnExportFileButtonClick);
			// 
			// m_ExportFileLabel
			// 
			this.m_ExportFileLabel.AutoSize = true;
			this.m_ExportFileLabel.Location = new System.Drawing.Point(12, 38);
			this.m_ExportFileLabel.Name = "m_ExportFileLabel";
			this.m_ExportFileLabel.Size = new System.Drawing.Size(26, 13);
			this.m_ExportFileLabel.TabIndex = 2;
			this.m_ExportFileLabel.Text = "Fi&le:";
			// 
			// m_TabExportRadioButton
			// 
			this.m_TabExportRadioButton.AutoSize = true;
			this.m_TabExportRadioButton.Location = new System.Drawing.Point(243, 12);
			this.m_TabExportRadioButton.Name = "m_TabExportRadioButton";
			this.m_TabExportRadioButton.Size = new System.Drawing.Size(139, 17);
			this.m_TabExportRadioButton.TabIndex = 1;
			this.m_TabExportRadioButton.TabStop = true;
			this.m_TabExportRadioButton.Text = "&Tab Delimited (Text File)";
			this.m_TabExportRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_CommaExportRadioButton
			// 
			this.m_CommaExportRadioButton.AutoSize = true;
			this.m_CommaExportRadioButton.Location = new System.Drawing.Point(12, 12);
			this.m_CommaExportRadioButton.Name = "m_CommaExportRadioButton";
			this.m_CommaExportRadioButton.Size = new System.Drawing.Size(155, 17);
			this.m_CommaExportRadioButton.TabIndex = 0;
			this.m_CommaExportRadioButton.TabStop = true;
			this.m_CommaExportRadioButton.Text = "&Comma Delimited (Text File)";
			this.m_CommaExportRadioButton.UseVisualStyleBackColor = true;
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.Location = new System.Drawing.Point(376, 61);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 6;
			this.m_CancelButton.Text = "&Cancel";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// m_OKButton
			// 
			this.m_OKButton.Location = new System.Drawing.Point(295, 61);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 23);
			this.m_OKButton.TabIndex = 5;
			this.m_OKButton.Text = "&OK";
			this.m_OKButton.UseVisualStyleBackColor = true;
			this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
			// 
			// PlantExportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(463, 96);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_TabExportRadioButton);
			this.Controls.Add(this.m_CommaExportRadioButton);
			this.Controls.Add(this.m_ExportFileTextBox);
			this.Controls.Add(this.m_ExportFileButton);
			this.Controls.Add(this.m_ExportFileLabel);
			this.Name = "PlantExportForm";
			this.Text = "Plant Export";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlantExportFormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

			AcceptButton = m_OKButton;
			CancelButton = m_CancelButton;
		}
	}
}
