/*
 * Implements the OK and Cancel handlers of the add/modify family type dialog, plus its designer
 * setup. OnButtonOkClicked reads the type name and edge flag from the parameter rows and validates
 * them with the helper checks. It then either builds a new FamilyTypeContainer and appends it to
 * m_FamilyTypeContainerList, or rewrites the container at m_nSeletedIndex in place. A negative
 * m_nSeletedIndex means Add mode and any other value means Modify mode, and every helper reads
 * that shared index and list. Each row is matched by name against m_AllParameterList to learn its
 * parameter type, which decides how the shown text is converted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using SITES.Utilities;

namespace DraviLix
{
    public partial class AddModifyFamilyForm : BaseDialog
    {
        /// <summary>
        /// Uses a case-sensitive compare against m_strFamilyName, so "Curb" and "curb" count as
        /// different here, while the duplicate check below ignores case.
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
            // Counts container positions so the one being edited can be recognised and skipped.
            int i = 0;

            foreach (FamilyTypeContainer FamilyType in m_FamilyTypeContainerList)
            {
                if (string.Compare(_strTypeName, FamilyType.FamilyTypeWrapper.FamilyTypeName, true) == 0)
                {
                    // In Add mode every name match is a duplicate.
                    if (m_nSeletedIndex < 0)
                    {
                        return true;
                    }

                    // In Modify mode the edited container matches its own name, so it is skipped;
                    // editing index 2 named "A" and keeping "A" matches only at i == 2 and the
                    // method returns false.
                    if (i == m_nSeletedIndex)
                    {
                        // The index must be advanced here too, because continue jumps past the
                        // increment at the end of the loop.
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
            // Looks at stored values, so an edge type is recognised by the value "1" that
            // OnButtonOkClicked writes for Yes, not by the shown Yes text.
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

        /// <summary>
        /// Checks the type name, turns each row's shown value back into the value stored in the
        /// family (internal lengths, slopes and radians, material ids, 1 or 0 for yes and no) and
        /// writes it into a new container (Add) or the selected one (Modify), then closes with OK.
        /// </summary>
        private void OnButtonOkClicked(object sender, EventArgs e)
        {
            // Street keeps its values in the global list; the current tab is copied into it first.
            ListView RowListView = m_ParameterListView;
            if (m_FamilyType == IxnelixID.Street)
            {
                UpdateGlobalListView();
                RowListView = m_GlobalListView;
            }

            string strTypeName = string.Empty;
            bool bHasAnEdge = false;
            // Picks out the type name row and the edge row by row key; if a key appeared twice the
            // last row would win.
            foreach (ListViewItem Row in RowListView.Items)
            {
                if (string.Compare(Row.Name, RevitParameters.TypeNamePlantFamilyType, true) == 0)
                {
                    strTypeName = Row.SubItems[1].Text.Trim();
                }
                else if (string.Compare(Row.Name, RevitParameters.EdgePathWalkFamilyParameter, true) == 0)
                {
                    // The edge row shows localized Yes or No, so it is compared case-insensitively
                    // with the localized Yes string.
                    bHasAnEdge = string.Compare(Row.SubItems[1].Text, EPShared.LocalRM.GetString("YesString"), true) == 0;
                }
            }

            string strMessage = string.Empty;
            // The checks run in this order and only the first failing one is reported.
            if (strTypeName == string.Empty)
            {
                strMessage = EPShared.LocalRM.GetString("TypeNameMissing");
            }
            else if (CheckForSpecialCharacter(strTypeName))
            {
                // The message puts the character set between two localized halves of the sentence.
                strMessage = EPShared.LocalRM.GetString("InvalidTypeNameMessage_") + "\n\":{}[]|;<>?`~\n" + EPShared.LocalRM.GetString("_InvalidTypeNameMessage");
            }
            else if (IsFamilyAndTypeNameSame(strTypeName))
            {
                strMessage = EPShared.LocalRM.GetString("SameTypeNameAsFamilyNameMessage");
            }
            else if (CheckForDuplicateTypeName(strTypeName))
            {
                strMessage = EPShared.LocalRM.GetString("DuplicateTypeNameMessage");
            }
            // Only one path/walk type may have an edge, as AddModifyMix checks it.
            else if (m_nSeletedIndex < 0 && bHasAnEdge && IsDuplicateEdiging())
            {
                strMessage = EPShared.LocalRM.GetString("DuplicateEdgeString");
            }
            // On any error the dialog stays open and no container has been created or changed.
            if (strMessage != string.Empty)
            {
                RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }

            FamilyTypeContainer Container;
            // A new container starts with an empty parameter list that the loop below fills; in
            // Modify mode the selected container is edited directly, so the caller's list sees the
            // changes.
            if (m_nSeletedIndex < 0)
            {
                Container = new FamilyTypeContainer();
                Container.FamilyTypeWrapper = new FamilyTypeWrapper(strTypeName);
                Container.FamilyParameterList = new List<FamilyParameterWrapper>();
            }
            else
            {
                Container = m_FamilyTypeContainerList[m_nSeletedIndex];
                Container.FamilyTypeWrapper.FamilyTypeName = strTypeName;
            }

            foreach (ListViewItem Row in RowListView.Items)
            {
                // The increment rows are keyed with the Slope_ prefix.
                string strParameterName = Row.Name;
                // Only the two increment parameters lose the prefix; "Slope_" followed by
                // LinearIncrementParameter becomes LinearIncrementParameter, while any other
                // Slope_ row keeps its full name.
                if (strParameterName.StartsWith(RevitParameters.Slope_) &&
                    (string.Compare(strParameterName.Substring(RevitParameters.Slope_.Length), RevitParameters.LinearIncrementParameter, true) == 0 ||
                     string.Compare(strParameterName.Substring(RevitParameters.Slope_.Length), RevitParameters.CurveIncrementParameter, true) == 0))
                {
                    strParameterName = strParameterName.Substring(RevitParameters.Slope_.Length);
                }
                // Case-insensitive lookup; a row whose name has no entry in m_AllParameterList is
                // skipped and stored nowhere.
                FamilyParameterTypeWrapper ParameterInfo = m_AllParameterList.Find(Parameter => string.Compare(Parameter.ParameterName, strParameterName, true) == 0);
                if (ParameterInfo == null)
                {
                    continue;
                }

                string strValue = Row.SubItems[1].Text.Trim();
                // Double is kept for Length, Slope, Angle and any parameter type the switch does
                // not list.
                StorageType ValueStorageType = StorageType.Double;
                double dValue = 0.0;
                switch (ParameterInfo.ParameterType)
                {
                    case Autodesk.Revit.DB.ParameterType.Length:
                        // If the unit conversion fails, the shown text is stored unchanged.
                        if (strValue != string.Empty && RevitGeometry.Units_ConvertStringToDouble(strValue, m_Units, UnitType.UT_Length, ref dValue))
                            strValue = ValueConversion.ToString(dValue);
                        break;
                    case Autodesk.Revit.DB.ParameterType.Slope:
                        if (strValue != string.Empty && RevitGeometry.Units_ConvertStringToDouble(strValue, m_Units, UnitType.UT_Slope, ref dValue))
                            strValue = ValueConversion.ToString(dValue);
                        break;
                    case Autodesk.Revit.DB.ParameterType.Angle:
                        // The angle text is converted to radians without a success check.
                        if (strValue != string.Empty)
                            strValue = ValueConversion.ToString(RevitGeometry.eplGeoE_ConvertAngleToRadians(strValue));
                        break;
                    case Autodesk.Revit.DB.ParameterType.YesNo:
                        ValueStorageType = StorageType.Integer;
                        if (strValue != string.Empty)
                            strValue = string.Compare(strValue, EPShared.LocalRM.GetString("YesString"), true) == 0 ? "1" : "0";
                        break;
                    case Autodesk.Revit.DB.ParameterType.Integer:
                        // Material rows show the material's name and store its id.
                        ValueStorageType = StorageType.Integer;
                        // Case-insensitive match on material name; when nothing matches, the shown
                        // text is stored as is.
                        Material RowMaterial = m_AllMaterialList.Find(SelectedMaterial => string.Compare(SelectedMaterial.Name, strValue, true) == 0);
                        if (RowMaterial != null)
                            strValue = Convert.ToString(RowMaterial.Id.IntegerValue);
                        break;
                    case Autodesk.Revit.DB.ParameterType.Text:
                        ValueStorageType = StorageType.String;
                        break;
                }

                // Add mode appends a wrapper with the row's display text as label; Modify mode
                // only overwrites the value of an existing wrapper of the same name, keeping its
                // storage type, and drops rows with no such wrapper.
                if (m_nSeletedIndex < 0)
                {
                    Container.FamilyParameterList.Add(new FamilyParameterWrapper(Row.SubItems[0].Text, strParameterName, strValue, ValueStorageType));
                }
                else
                {
                    foreach (FamilyParameterWrapper Wrapper in Container.FamilyParameterList)
                    {
                        if (string.Compare(Wrapper.ParameterName, strParameterName, true) == 0)
                        {
                            Wrapper.Value = strValue;
                            break;
                        }
                    }
                }
            }

            // Only a new container is appended; a modified one is already in the list.
            if (m_nSeletedIndex < 0)
            {
                // The Siteworks ID has no row; an empty value makes the family writer set it to
                // the kind's code.
                if (FindParameter(RevitParameters.SiteworksIDFamilyParameter, Container) == false)
                {
                    Container.FamilyParameterList.Add(new FamilyParameterWrapper(EPShared.LocalRM.GetString("SiteworksIDFamilyParameter"),
                                                                                 RevitParameters.SiteworksIDFamilyParameter, "", StorageType.String));
                }
                m_FamilyTypeContainerList.Add(Container);
            }

            // Setting DialogResult closes the modal dialog and reports success to the caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closes without touching the container list, since all changes are made only on OK.
        /// </summary>
        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Case-insensitive search of the container's parameter names for the given name.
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

        /// <summary>
        /// Releases the designer component container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the buttons, label, tab control and combo box, and wires OK, Cancel and the tab
        /// change handler; AcceptButton and CancelButton make Enter and Esc click OK and Cancel.
        /// </summary>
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
