/*
 * A dual-list dialog lets the user choose which plant parameters are used and in what order. The
 * left list holds available names and is sorted, while the right list holds the chosen names in
 * the user's order. The constructor flag picks the source list, either all parameters or only
 * shared ones. The string argument both seeds the right list through ManagePlants.GetParameterList
 * and begins every key that SaveSettings writes. The buttons move names between the lists or
 * reorder the right one, and only OK writes anything back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DraviLix
{
	public class PlantFieldsForm : BaseDialog
	{
		/// <summary>
		/// When true, every plant parameter is listed and the dialog gets the column-display title;
		/// when false, only shared parameters are listed.
		/// </summary>
		private bool m_bIsDisplayFields = false;
		/// <summary>
		/// Passed to GetParameterList, and used as the start of every key written or deleted in
		/// SaveSettings.
		/// </summary>
		private string m_strSettingValue = string.Empty;

		// Components
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListBox m_ExistingFieldsListBox;
		private System.Windows.Forms.ListBox m_OrderedFieldsListBox;
		private System.Windows.Forms.Button m_MoveUpButton;
		private System.Windows.Forms.Button m_MoveDownButton;
		private System.Windows.Forms.Button m_AddAllButton;
		private System.Windows.Forms.Button m_AddButton;
		private System.Windows.Forms.Button m_RemoveButton;
		private System.Windows.Forms.Button m_RemoveAllButton;
		private System.Windows.Forms.Button m_OKButton;
		private System.Windows.Forms.Button m_CancelButton;
		private System.Windows.Forms.Label m_AvailableParametersLabel;
		private System.Windows.Forms.Label m_ParametersUsedLabel;

		public PlantFieldsForm(bool _bIsDisplayFields, string _strSettingValue)
		{
			InitializeComponent();
			
			m_bIsDisplayFields = _bIsDisplayFields;
			m_strSettingValue = _strSettingValue;

			InitializeControls();
		}

		private void InitializeControls()
		{
			List<string> ExistingParameterList = null;
			
			if (m_bIsDisplayFields)
			{
				ExistingParameterList = ManagePlants.PlantAllParamenterList();
			}
			else
			{
				ExistingParameterList = ManagePlants.PlantSharedParamenterList();
			}

			for (int i = 0; i < ExistingParameterList.Count; i++)
			{
				// Four names are dropped by a case-insensitive comparison with localized strings;
				// the same filter is repeated in OnAddAllButtonClick and OnRemoveAllButtonClick,
				// so a change must be made in all three.
				if ((string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlacementIDFamilyParameter"), true) != 0))
				{
					m_ExistingFieldsListBox.Items.Add(ExistingParameterList[i]);
				}
			}

            // Set strings.
            if (m_bIsDisplayFields)
			{
				Text = EPShared.LocalRM.GetString("ColumnDisplayFormDialog");
			}
			else
			{
				Text = EPShared.LocalRM.GetString("DestinationPlantFamilyParametersFormDialog");
			}
            m_AvailableParametersLabel.Text = EPShared.LocalRM.GetString("AvailableParametersDialog");
            m_ParametersUsedLabel.Text = EPShared.LocalRM.GetString("ParametersUsedDialog");
            m_AddAllButton.Text = EPShared.LocalRM.GetString("AMP_AddAllDialog");
            m_AddButton.Text = EPShared.LocalRM.GetString("A_AMP_ddDialog");
            m_RemoveButton.Text = EPShared.LocalRM.GetString("AMP_RemoveDialog");
            m_RemoveAllButton.Text = EPShared.LocalRM.GetString("R_AMP_emoveAllDialog");
            m_MoveUpButton.Text = EPShared.LocalRM.GetString("AMP_MoveUpDialog");
            m_MoveDownButton.Text = EPShared.LocalRM.GetString("Mo_AMP_veDownDialog");
            m_OKButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            GetDialogPosition();

			// Each stored parameter is appended to the right list in the order returned and
			// removed from the left list if present; a stored name missing from the left list is
			// still added on the right.
			List<ParameterColumn> ParameterList = ManagePlants.GetParameterList(m_strSettingValue);

			string parameterName = string.Empty;
			int nIndex = -1;
			for (int i = 0; i < ParameterList.Count; i++)
			{
				parameterName = ManagePlants.GetPlantParamenterName(ParameterList[i].PlantField);
				m_OrderedFieldsListBox.Items.Add(parameterName);
				nIndex = m_ExistingFieldsListBox.Items.IndexOf(parameterName);
				if ((nIndex >= 0) && (nIndex < m_ExistingFieldsListBox.Items.Count))
				{
					m_ExistingFieldsListBox.Items.RemoveAt(nIndex);
				}
			}
		}

		/// <summary>
		/// Save the settings.
		/// </summary>
		private void SaveSettings()
		{
			int i = 0;
			PlantField plantField;

			// Save fields which are being displayed.
			for (i = 0; i < m_OrderedFieldsListBox.Items.Count; i++)
			{
				plantField = ManagePlants.GetPlantFieldFromParamenter((string)(m_OrderedFieldsListBox.Items[i]));
				// Each chosen field is stored with its 1-based position, so the top item is 1; the
				// key joins the setting value, the field's name and a localized suffix.
				ApplicationUtility.Settings.eplSetE_SetSetting(m_strSettingValue + plantField.ToString() + EPShared.LocalRM.GetString("ColumnOrderString"), i + 1);
			}

			// Delete fields which are NOT being displayed.
			for (i = 0; i < m_ExistingFieldsListBox.Items.Count; i++)
			{
				plantField = ManagePlants.GetPlantFieldFromParamenter((string)(m_ExistingFieldsListBox.Items[i]));
				// Every field left on the left has its key deleted, so a field moved back from the
				// right list loses its stored position.
				ApplicationUtility.Settings.eplSetE_DeleteIntegerSetting(m_strSettingValue + plantField.ToString() + EPShared.LocalRM.GetString("ColumnOrderString"));
			}
		}

		private void OnAddAllButtonClick(object sender, EventArgs e)
		{
			// Both lists are rebuilt from the source, which puts every allowed parameter on the
			// right in source order and discards any order the user had set.
			m_ExistingFieldsListBox.Items.Clear();
			m_OrderedFieldsListBox.Items.Clear();

			List<string> ExistingParameterList = null;
			if (m_bIsDisplayFields)
			{
				ExistingParameterList = ManagePlants.PlantAllParamenterList();
			}
			else
			{
				ExistingParameterList = ManagePlants.PlantSharedParamenterList();
			}

			for (int i = 0; i < ExistingParameterList.Count; i++)
			{
				if ((string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlacementIDFamilyParameter"), true) != 0))
				{
					m_OrderedFieldsListBox.Items.Add(ExistingParameterList[i]);
				}
			}
		}

		private void OnAddButtonClick(object sender, EventArgs e)
		{
			int nSelectedCount = -1;
			int i = -1;

			nSelectedCount = m_ExistingFieldsListBox.SelectedItems.Count;
			if (nSelectedCount >= 1)
			{
				i = 0;
				// Selected items are copied to the end of the right list in selection order, which
				// follows the sorted left list.
				for (i = 0; i < nSelectedCount; i++)
				{
					m_OrderedFieldsListBox.Items.Add(m_ExistingFieldsListBox.SelectedItems[i]);
				}

				i = nSelectedCount - 1;
				// Removal runs from the highest selected index down so that earlier removals don't
				// shift the indices still to be removed; for selected indices 1 and 3, index 3
				// goes first, then 1.
				for (i = nSelectedCount - 1; i >= 0; i--)
				{
					m_ExistingFieldsListBox.Items.RemoveAt(m_ExistingFieldsListBox.SelectedIndices[i]);
				}
			}
		}

		private void OnRemoveButtonClick(object sender, EventArgs e)
		{
			int nSelectedCount = -1;
			int i = -1;

			nSelectedCount = m_OrderedFieldsListBox.SelectedItems.Count;
			if (nSelectedCount >= 1)
			{
				i = 0;
				for (i = 0; i < nSelectedCount; i++)
				{
					// Items sent back land in alphabetical position because the left list is
					// sorted.
					m_ExistingFieldsListBox.Items.Add(m_OrderedFieldsListBox.SelectedItems[i]);
				}

				i = nSelectedCount - 1;
				for (i = nSelectedCount - 1; i >= 0; i--)
				{
					m_OrderedFieldsListBox.Items.RemoveAt(m_OrderedFieldsListBox.SelectedIndices[i]);
				}
			}
		}

		private void OnRemoveAllButtonClick(object sender, EventArgs e)
		{
			// Both lists are reset to the state with no chosen fields, with every allowed
			// parameter back on the left.
			m_ExistingFieldsListBox.Items.Clear();
			m_OrderedFieldsListBox.Items.Clear();

			List<string> ExistingParameterList = null;
			if (m_bIsDisplayFields)
			{
				ExistingParameterList = ManagePlants.PlantAllParamenterList();
			}
			else
			{
				ExistingParameterList = ManagePlants.PlantSharedParamenterList();
			}

			for (int i = 0; i < ExistingParameterList.Count; i++)
			{
				if ((string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter"), true) != 0) &&
					(string.Compare(ExistingParameterList[i], EPShared.LocalRM.GetString("PlacementIDFamilyParameter"), true) != 0))
				{
					m_ExistingFieldsListBox.Items.Add(ExistingParameterList[i]);
				}
			}
		}

		private void OnMoveUpButtonClick(object sender, EventArgs e)
		{
			string strItem = string.Empty;
			int nIndex = -1;
			// With several items selected, SelectedIndex is the lowest one, so only that item
			// moves; the top item cannot move up.
			if (m_OrderedFieldsListBox.SelectedIndex > 0)
			{
				// Swap indices.
				strItem = (string)(m_OrderedFieldsListBox.Items[m_OrderedFieldsListBox.SelectedIndex - 1]);
				nIndex = m_OrderedFieldsListBox.SelectedIndex;

				// For A, B, C with B selected at 1, removing A gives B, C, and inserting A at 1
				// gives B, A, C.
				m_OrderedFieldsListBox.Items.RemoveAt(nIndex - 1);
				m_OrderedFieldsListBox.Items.Insert(nIndex, strItem);
			}
		}

		private void OnMoveDownButtonClick(object sender, EventArgs e)
		{
			string strItem = string.Empty;
			int nIndex = -1;
			// Nothing happens when there is no selection (-1) or when the last item is selected.
			if ((m_OrderedFieldsListBox.SelectedIndex >= 0) && (m_OrderedFieldsListBox.SelectedIndex < (m_OrderedFieldsListBox.Items.Count - 1)))
			{
				// Swap indices.
				strItem = (string)(m_OrderedFieldsListBox.Items[m_OrderedFieldsListBox.SelectedIndex + 1]);
				nIndex = m_OrderedFieldsListBox.SelectedIndex;

				// For A, B, C with B selected at 1, removing C gives A, B, and inserting C at 1
				// gives A, C, B.
				m_OrderedFieldsListBox.Items.RemoveAt(nIndex + 1);
				m_OrderedFieldsListBox.Items.Insert(nIndex, strItem);
			}
		}

		private void OnOKButtonClick(object sender, EventArgs e)
		{
			// Settings are written before the result is set, and Cancel writes nothing; on a form
			// shown with ShowDialog, setting DialogResult closes it without a Close call.
			SaveSettings();
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void OnCancelButtonClick(object sender, EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Event handler for form closing event.
		/// </summary>
		/// <param name="sender">sender.</param>
		/// <param name="e">EventArgs.</param>
		private void OnPlantFieldsFormClosing(object sender, FormClosingEventArgs e)
		{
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
			this.m_ExistingFieldsListBox = new System.Windows.Forms.ListBox();
			this.m_OrderedFieldsListBox = new System.Windows.Forms.ListBox();
			this.m_MoveUpButton = new System.Windows.Forms.Button();
			this.m_MoveDownButton = new System.Windows.Forms.Button();
			this.m_AddAllButton = new System.Windows.Forms.Button();
			this.m_AddButton = new System.Windows.Forms.Button();
			this.m_RemoveButton = new System.Windows.Forms.Button();
			this.m_RemoveAllButton = new System.Windows.Forms.Button();
			this.m_OKButton = new System.Windows.Forms.Button();
			this.m_CancelButton = new System.Windows.Forms.Button();
			this.m_AvailableParametersLabel = new System.Windows.Forms.Label();
			this.m_ParametersUsedLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_ExistingFieldsListBox
			// 
			this.m_ExistingFieldsListBox.FormattingEnabled = true;
			this.m_ExistingFieldsListBox.Location = new System.Drawing.Point(14, 27);
			this.m_ExistingFieldsListBox.Name = "m_ExistingFieldsListBox";
			this.m_ExistingFieldsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.m_ExistingFieldsListBox.Size = new System.Drawing.Size(206, 290);
			this.m_ExistingFieldsListBox.Sorted = true;
			this.m_ExistingFieldsListBox.TabIndex = 2;
			// 
			// m_OrderedFieldsListBox
			// 
			this.m_OrderedFieldsListBox.FormattingEnabled = true;
			this.m_OrderedFieldsListBox.Location = new System.Drawing.Point(332, 27);
			this.m_OrderedFieldsListBox.Name = "m_OrderedFieldsListBox";
			this.m_OrderedFieldsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.m_OrderedFieldsListBox.Size = new System.Drawing.Size(206, 290);
			this.m_OrderedFieldsListBox.TabIndex = 7;
			// 
			// m_MoveUpButton
			// 
			this.m_MoveUpButton.Location = new System.Drawing.Point(332, 323);
			this.m_MoveUpButton.Name = "m_MoveUpButton";
			this.m_MoveUpButton.Size = new System.Drawing.Size(100, 23);
			this.m_MoveUpButton.TabIndex = 8;
			this.m_MoveUpButton.Text = "&Move Up";
			this.m_MoveUpButton.UseVisualStyleBackColor = true;
			this.m_MoveUpButton.Click += new System.EventHandler(this.OnMoveUpButtonClick);
			// 
			// m_MoveDownButton
			// 
			this.m_MoveDownButton.Location = new System.Drawing.Point(438, 323);
			this.m_MoveDownButton.Name = "m_MoveDownButton";
			this.m_MoveDownButton.Size = new System.Drawing.Size(100, 23);
			this.m_MoveDownButton.TabIndex = 9;
			this.m_MoveDownButton.Text = "Mo&ve Down";
			this.m_MoveDownButton.UseVisualStyleBackColor = true;
			this.m_MoveDownButton.Click += new System.EventHandler(this.OnMoveDownButtonClick);
			// 
			// m_AddAllButton
			// 
			this.m_AddAllButton.Location = new System.Drawing.Point(226, 64);
			this.m_AddAllButton.Name = "m_AddAllButton";
			this.m_AddAllButton.Size = new System.Drawing.Size(100, 23);
			this.m_AddAllButton.TabIndex = 3;
			this.m_AddAllButton.Text = "&Add All >>>";
			this.m_AddAllButton.UseVisualStyleBackColor = true;
			this.m_AddAllButton.Click += new System.EventHandler(this.OnAddAllButtonClick);
			// 
			// m_AddButton
			// 
			this.m_AddButton.Location = new System.Drawing.Point(226, 93);
			this.m_AddButton.Name = "m_AddButton";
			this.m_AddButton.Size = new System.Drawing.Size(100, 23);
			this.m_AddButton.TabIndex = 4;
			this.m_AddButton.Text = "A&dd -->";
			this.m_AddButton.UseVisualStyleBackColor = true;
			this.m_AddButton.Click += new System.EventHandler(this.OnAddButtonClick);
			// 
			// m_RemoveButton
			// 
			this.m_RemoveButton.Location = new System.Drawing.Point(226, 214);
			this.m_RemoveButton.Name = "m_RemoveButton";
			this.m_RemoveButton.Size = new System.Drawing.Size(100, 23);
			this.m_RemoveButton.TabIndex = 5;
			this.m_RemoveButton.Text = "<-- &Remove";
			this.m_RemoveButton.UseVisualStyleBackColor = true;
			this.m_RemoveButton.Click += new System.EventHandler(this.OnRemoveButtonClick);
			// 
			// m_RemoveAllButton
			// 
			this.m_RemoveAllButton.Location = new System.Drawing.Point(226, 243);
			this.m_RemoveAllButton.Name = "m_RemoveAllButton";
			this.m_RemoveAllButton.Size = new System.Drawing.Size(100, 23);
			this.m_RemoveAllButton.TabIndex = 6;
			this.m_RemoveAllButton.Text = "<<< R&emove All";
			this.m_RemoveAllButton.UseVisualStyleBackColor = true;
			this.m_RemoveAllButton.Click += new System.EventHandler(this.OnRemoveAllButtonClick);
			// 
			// m_OKButton
			// 
			this.m_OKButton.Location = new System.Drawing.Point(382, 352);
			this.m_OKButton.Name = "m_OKButton";
			this.m_OKButton.Size = new System.Drawing.Size(75, 23);
			this.m_OKButton.TabIndex = 10;
			this.m_OKButton.Text = "&OK";
			this.m_OKButton.UseVisualStyleBackColor = true;
			this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
			// 
			// m_CancelButton
			// 
			this.m_CancelButton.Location = new System.Drawing.Point(463, 352);
			this.m_CancelButton.Name = "m_CancelButton";
			this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
			this.m_CancelButton.TabIndex = 11;
			this.m_CancelButton.Text = "&Cancel";
			this.m_CancelButton.UseVisualStyleBackColor = true;
			this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
			// 
			// m_AvailableParametersLabel
			// 
			this.m_AvailableParametersLabel.AutoSize = true;
			this.m_AvailableParametersLabel.Location = new System.Drawing.Point(12, 9);
			this.m_AvailableParametersLabel.Name = "m_AvailableParametersLabel";
			this.m_AvailableParametersLabel.Size = new System.Drawing.Size(106, 13);
			this.m_AvailableParametersLabel.TabIndex = 0;
			this.m_AvailableParametersLabel.Text = "Available Parameters";
			// 
			// m_ParametersUsedLabel
			// 
			this.m_ParametersUsedLabel.AutoSize = true;
			this.m_ParametersUsedLabel.Location = new System.Drawing.Point(329, 9);
			this.m_ParametersUsedLabel.Name = "m_ParametersUsedLabel";
			this.m_ParametersUsedLabel.Size = new System.Drawing.Size(88, 13);
			this.m_ParametersUsedLabel.TabIndex = 1;
			this.m_ParametersUsedLabel.Text = "Parameters Used";
			// 
			// PlantFieldsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(550, 387);
			this.Controls.Add(this.m_ParametersUsedLabel);
			this.Controls.Add(this.m_AvailableParametersLabel);
			this.Controls.Add(this.m_CancelButton);
			this.Controls.Add(this.m_OKButton);
			this.Controls.Add(this.m_RemoveAllButton);
			this.Controls.Add(this.m_RemoveButton);
			this.Controls.Add(this.m_AddButton);
			this.Controls.Add(this.m_AddAllButton);
			this.Controls.Add(this.m_MoveDownButton);
			this.Controls.Add(this.m_MoveUpButton);
			this.Controls.Add(this.m_OrderedFieldsListBox);
			this.Controls.Add(this.m_ExistingFieldsListBox);
			this.Name = "PlantFieldsForm";
			this.Text = "Plant Parameters";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnPlantFieldsFormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

			AcceptButton = m_OKButton;
			CancelButton = m_CancelButton;
		}
	}
}
