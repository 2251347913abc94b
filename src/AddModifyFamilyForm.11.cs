using System;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using SITES.Utilities;

namespace DraviLix
{
    public partial class AddModifyFamilyForm : VelraRio
    {
        enum FormForAddOrModify
        {
            Add,
            Modify,
        };

        /// <summary>
        /// Case-sensitive comparison, so a type name that differs from the family name only in
        /// letter case is not treated as the same.
        /// </summary>
        private bool IsFamilyAndTypeNameSame(string _strTypeName)
        {
            if (string.Compare(_strTypeName, m_strFamilyName, false) == 0)
               return true;
            return false;
        }

        // This function cycles through all the containers to check for the same Type name
        private bool CheckForDuplicateTypeName(string _strTypeName)
        {
            int i = 0;

            // The index i tracks the position in the container list so the entry being modified
            // can be skipped; it must advance on every path, including the skip.
            foreach (FamilyTypeContainer FamilyType in m_FamilyTypeContainerList)
            {
                if (string.Compare(_strTypeName, FamilyType.FamilyTypeWrapper.FamilyTypeName, true) == 0)
                {
                    // A negative selected index means a new type is being added, so any
                    // case-insensitive match is a duplicate.
                    if (m_nSeletedIndex < 0)
                    {
                        return true;
                    }

                    // A match at the selected index is the type being edited matching its own
                    // name, which does not count as a duplicate.
                    if (i == m_nSeletedIndex)
                    {
                        ++i;
                        continue;
                    }
                    else
                    {
                        return true;
                    }
                }

                ++i;
            }
            return false;
        }

        // This function cycles through all the containers to check edging type status, as more than one container 
        // should not have an edging type
        private bool IsDuplicateEdiging()
        {
            // Returns true as soon as any container has the edging parameter set to "1"; with an
            // empty list or no such parameter the result is false.
            for (int i = 0; i < m_FamilyTypeContainerList.Count; i++)
            {
                int nCount = m_FamilyTypeContainerList[i].FamilyParameterList.Count;
                for (int j = 0; j < nCount; j++)
                {
                    if (string.Compare(m_FamilyTypeContainerList[i].FamilyParameterList[j].ParameterName, RevitParameters.EdgePathWalkFamilyParameter, true) == 0
                        && string.Compare(m_FamilyTypeContainerList[i].FamilyParameterList[j].Value, "1", true) == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Case-insensitive search of the container's parameter names; an empty parameter list
        /// gives false.
        /// </summary>
        private bool FindParameter(string _strValue, FamilyTypeContainer _Container)
        {
            String strParamName = String.Empty;
            for( int i = 0; i < _Container.FamilyParameterList.Count; i++ )
            {
                strParamName = _Container.FamilyParameterList[i].ParameterName;
                if (string.Compare(strParamName, _strValue, true) == 0)
                    return true;
            }
            return false;
        }

        #region WindowsDesignerForm

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_ButtonOk = new System.Windows.Forms.Button();
            this.m_ButtonCancel = new System.Windows.Forms.Button();
            this.m_UnitLabel = new System.Windows.Forms.Label();
            this.m_StreetTabControl = new System.Windows.Forms.TabControl();
            this.m_SlopeComboBox = new System.Windows.Forms.ComboBox();

            this.SuspendLayout();

            // 
            // m_ButtonOk
            // 
            this.m_ButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ButtonOk.Location = new System.Drawing.Point(299, 344);
            this.m_ButtonOk.Name = "m_ButtonOk";
            this.m_ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonOk.TabIndex = 0;
            this.m_ButtonOk.Text = "&OK";
            this.m_ButtonOk.UseVisualStyleBackColor = true;
            this.m_ButtonOk.Click += new System.EventHandler(this.OnButtonOkClicked);

            // 
            // m_ButtonCancel
            // 
            this.m_ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ButtonCancel.Location = new System.Drawing.Point(380, 344);
            this.m_ButtonCancel.Name = "m_ButtonCancel";
            this.m_ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonCancel.TabIndex = 1;
            this.m_ButtonCancel.Text = "&Cancel";
            this.m_ButtonCancel.UseVisualStyleBackColor = true;
            this.m_ButtonCancel.Click += new System.EventHandler(this.OnButtonCancelClicked);

            // 
            // m_UnitLabel
            // 
            this.m_UnitLabel.Location = new System.Drawing.Point(0, 0);
            this.m_UnitLabel.Name = "m_UnitLabel";
            this.m_UnitLabel.Size = new System.Drawing.Size(100, 23);
            this.m_UnitLabel.TabIndex = 0;

            // 
            // m_SlopeComboBox
            // 
            this.m_SlopeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_SlopeComboBox.FormattingEnabled = true;
            this.m_SlopeComboBox.Location = new System.Drawing.Point(190, 53);
            this.m_SlopeComboBox.Name = "m_PhaseComboBox";
            this.m_SlopeComboBox.Size = new System.Drawing.Size(129, 21);
            this.m_SlopeComboBox.TabIndex = 4;

            // 
            // m_StreetTabControl
            // 
            this.m_StreetTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_StreetTabControl.Location = new System.Drawing.Point(0, 0);
            this.m_StreetTabControl.Name = "m_StreetTabControl";
            this.m_StreetTabControl.SelectedIndex = 0;
            this.m_StreetTabControl.Size = new System.Drawing.Size(200, 100);
            this.m_StreetTabControl.TabIndex = 0;
            this.m_StreetTabControl.SelectedIndexChanged += new System.EventHandler(this.StreetTabControlTabIndexChanged);


            // 
            // AddModifyFamilyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 379);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "AddModifyFamilyForm";
            this.Text = "AddModifyFamily";

            this.ResumeLayout(false);
            this.AcceptButton = this.m_ButtonOk;
            this.CancelButton = this.m_ButtonCancel;

        }
        #endregion
    }
}
