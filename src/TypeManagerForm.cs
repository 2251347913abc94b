using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// Dialog that lists the types of one family of a site element kind and lets the user add,
    /// modify, copy and delete them. On OK the types and their values are written into the family
    /// document, and the binder is marked modified so that Save stores and reloads the family.
    /// </summary>
    public class TypeManagerForm : BaseDialog
    {
        #region Private Members

        private FamilyBinder m_Binder;
        private Document m_FamilyDocument;
        private Document m_ProjectDocument;
        private IxnelixID m_FamilyType;
        /// <summary>
        /// Works on a copy of the binder's list, so a cancelled dialog adds or drops no type.
        /// </summary>
        private List<FamilyTypeContainer> m_FamilyTypeList;

        private IContainer components;
        private ListView m_TypeListView;
        private Button m_AddButton;
        private Button m_ModifyButton;
        private Button m_CopyButton;
        private Button m_DeleteButton;
        private Button m_OkButton;
        private Button m_CancelButton;

        #endregion

        /// <summary>
        /// Happens when Modify is chosen in the family manager
        /// </summary>
        /// <param name="_Binder">The family whose types are managed</param>
        /// <param name="_FamilyDocument">The family document the types are written into</param>
        /// <param name="_FamilyType">The site element kind</param>
        /// <param name="_ProjectDocument">The project, whose units the values are shown in</param>
        public TypeManagerForm(ref FamilyBinder _Binder, Document _FamilyDocument, IxnelixID _FamilyType, Document _ProjectDocument)
        {
            InitializeComponent();
            m_Binder = _Binder;
            m_FamilyDocument = _FamilyDocument;
            m_FamilyType = _FamilyType;
            m_ProjectDocument = _ProjectDocument;
            m_FamilyTypeList = new List<FamilyTypeContainer>();
            if (m_Binder.FamilyTypeList != null)
            {
                m_FamilyTypeList.AddRange(m_Binder.FamilyTypeList);
            }

            Text = EPShared.LocalRM.GetString("TypeManagerDialog") + " - " + m_Binder.FamilyName;
            m_AddButton.Text = EPShared.LocalRM.GetString("AMP_AddDialog");
            m_ModifyButton.Text = EPShared.LocalRM.GetString("AMP_ModifyDialog");
            m_CopyButton.Text = EPShared.LocalRM.GetString("AMP_CopyDialog");
            m_DeleteButton.Text = EPShared.LocalRM.GetString("AMP_DeleteDialog");
            m_OkButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_TypeListView.Columns.Add(EPShared.LocalRM.GetString("FamilyTypeString"), m_TypeListView.Width - 6);

            UpdateListView(0);
            GetDialogPosition();
        }

        /// <summary>
        /// Rebuilds the rows from the type list, in the same order, and selects one row.
        /// </summary>
        private void UpdateListView(int _nSelectedIndex)
        {
            m_TypeListView.Items.Clear();
            foreach (FamilyTypeContainer Container in m_FamilyTypeList)
            {
                m_TypeListView.Items.Add(Container.FamilyTypeWrapper.FamilyTypeName);
            }
            if (_nSelectedIndex >= 0 && _nSelectedIndex < m_TypeListView.Items.Count)
            {
                m_TypeListView.Items[_nSelectedIndex].Selected = true;
            }
        }

        /// <summary>
        /// Returns the list index of the selected row, or -1 after telling the user that no type
        /// is selected.
        /// </summary>
        private int FindSelectedTypeIndex()
        {
            if (m_TypeListView.SelectedIndices.Count <= 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoTypeSelectedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return -1;
            }
            return m_TypeListView.SelectedIndices[0];
        }

        /// <summary>
        /// Opens the type dialog on the type list: -1 adds a type, an index modifies that type.
        /// </summary>
        private bool ShowAddModifyFamilyForm(int _nSelectedIndex)
        {
            List<FamilyParameterTypeWrapper> ParameterList = null;
            switch (m_FamilyType)
            {
                case IxnelixID.Street:
                    ParameterList = ManageFamily.StreetParamenterList();
                    break;
                case IxnelixID.Curb:
                    ParameterList = ManageFamily.CurbParameterList();
                    break;
                case IxnelixID.Sidewalk:
                    ParameterList = ManageFamily.SideWalkParamterList();
                    break;
                case IxnelixID.RetainingWall:
                    ParameterList = ManageFamily.RetainingWallParameterList();
                    break;
                case IxnelixID.Steps:
                    ParameterList = ManageFamily.StepsParameterList();
                    break;
                case IxnelixID.ParkingLot:
                    ParameterList = ManageFamily.ParkingLotParameterList();
                    break;
                case IxnelixID.SoftTerrain:
                    ParameterList = ManageFamily.SoftTerrainParameterList();
                    break;
            }

            Units ProjectUnits = m_ProjectDocument.GetUnits();
            FormatOptions LengthOptions = ProjectUnits.GetFormatOptions(UnitType.UT_Length);
            FormatOptions SlopeOptions = ProjectUnits.GetFormatOptions(UnitType.UT_Slope);
            FormatOptions AngleOptions = ProjectUnits.GetFormatOptions(UnitType.UT_Angle);
            UnitSymbolType LengthSymbol = UnitSymbolType.UST_NONE;
            UnitSymbolType SlopeSymbol = UnitSymbolType.UST_NONE;
            UnitSymbolType AngleSymbol = UnitSymbolType.UST_NONE;
            // Some units have no symbol, and reading it throws. Such units are shown with none.
            try { LengthSymbol = LengthOptions.UnitSymbol; } catch (Autodesk.Revit.Exceptions.InvalidOperationException) { }
            try { SlopeSymbol = SlopeOptions.UnitSymbol; } catch (Autodesk.Revit.Exceptions.InvalidOperationException) { }
            try { AngleSymbol = AngleOptions.UnitSymbol; } catch (Autodesk.Revit.Exceptions.InvalidOperationException) { }

            // The values are material ids of the family document, so its materials are offered.
            List<Material> MaterialList = new FilteredElementCollector(m_FamilyDocument).OfClass(typeof(Material)).Cast<Material>().ToList();

            using (AddModifyFamilyForm Dialog = new AddModifyFamilyForm(ParameterList, ref m_FamilyTypeList, ProjectUnits, m_ProjectDocument.DisplayUnitSystem,
                LengthOptions, LengthSymbol, SlopeOptions, SlopeSymbol, AngleOptions, AngleSymbol, MaterialList, ProjectUnits.DecimalSymbol,
                _nSelectedIndex, m_FamilyType, m_Binder.FamilyName))
            {
                return Dialog.ShowDialog() == DialogResult.OK;
            }
        }

        #region Control_Events

        private void OnAddButtonClicked(object sender, EventArgs e)
        {
            if (ShowAddModifyFamilyForm(-1))
            {
                // The dialog appends the new type, so it is the last row.
                UpdateListView(m_FamilyTypeList.Count - 1);
            }
        }

        private void OnModifyButtonClicked(object sender, EventArgs e)
        {
            int nIndex = FindSelectedTypeIndex();
            if (nIndex >= 0 && ShowAddModifyFamilyForm(nIndex))
            {
                UpdateListView(nIndex);
            }
        }

        /// <summary>
        /// Adds a copy of the selected type with its values and opens it in Modify to be named.
        /// The copy is dropped again when that dialog is cancelled.
        /// </summary>
        private void OnCopyButtonClicked(object sender, EventArgs e)
        {
            int nIndex = FindSelectedTypeIndex();
            if (nIndex < 0)
            {
                return;
            }
            FamilyTypeContainer From = m_FamilyTypeList[nIndex];
            FamilyTypeContainer To = new FamilyTypeContainer();
            To.FamilyTypeWrapper = new FamilyTypeWrapper(EPShared.LocalRM.GetString("Copy_") + From.FamilyTypeWrapper.FamilyTypeName);
            To.FamilyParameterList = new List<FamilyParameterWrapper>();
            foreach (FamilyParameterWrapper Wrapper in From.FamilyParameterList)
            {
                // The type name parameter is left out; Modify puts it back with the copy's name.
                if (string.Compare(Wrapper.ParameterName, SITES.Utilities.RevitParameters.TypeNamePlantFamilyType, true) != 0)
                {
                    To.FamilyParameterList.Add(new FamilyParameterWrapper(Wrapper.DisplayName, Wrapper.ParameterName, Wrapper.Value, Wrapper.StorageType));
                }
            }
            m_FamilyTypeList.Add(To);
            if (!ShowAddModifyFamilyForm(m_FamilyTypeList.Count - 1))
            {
                m_FamilyTypeList.Remove(To);
            }
            UpdateListView(m_FamilyTypeList.Count - 1);
        }

        private void OnDeleteButtonClicked(object sender, EventArgs e)
        {
            int nIndex = FindSelectedTypeIndex();
            if (nIndex >= 0)
            {
                m_FamilyTypeList.RemoveAt(nIndex);
                UpdateListView(nIndex - 1 >= 0 ? nIndex - 1 : 0);
            }
        }

        /// <summary>
        /// Writes the types and their values into the family document as a new family's are
        /// written, then deletes the types that are no longer listed.
        /// </summary>
        private void OnOkButtonClicked(object sender, EventArgs e)
        {
            if (m_FamilyTypeList.Count <= 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("ValidTypeMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return;
            }
            // The family document stands as the active one with its own path, so it is used as
            // it is instead of being made again from the template.
            Document FamilyDocument = m_FamilyDocument;
            if (!ManageFamily.CreateNewFamilyDocument(m_FamilyDocument, m_FamilyTypeList, m_FamilyType, m_FamilyDocument.PathName, ref FamilyDocument))
            {
                return;
            }

            TransactionContainer TransactionContainer = new TransactionContainer(FamilyDocument);
            TransactionContainer.Start(EPShared.LocalRM.GetString("TypeManagerDialog"));
            TransactionContainer.BeginTransaction();
            foreach (FamilyType RemovedType in ManageFamily.RemoveTypesFromDocument(FamilyDocument.FamilyManager.Types, m_FamilyTypeList))
            {
                FamilyDocument.FamilyManager.CurrentType = RemovedType;
                FamilyDocument.FamilyManager.DeleteCurrentType();
            }
            TransactionContainer.EndTransaction();
            TransactionContainer.Commit();

            m_Binder.FamilyTypeList = m_FamilyTypeList;
            m_Binder.FamilyDocument = FamilyDocument;
            m_Binder.IsModified = true;
            DialogResult = DialogResult.OK;
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_TypeListView = new System.Windows.Forms.ListView();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_ModifyButton = new System.Windows.Forms.Button();
            this.m_CopyButton = new System.Windows.Forms.Button();
            this.m_DeleteButton = new System.Windows.Forms.Button();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_TypeListView
            // 
            this.m_TypeListView.FullRowSelect = true;
            this.m_TypeListView.HideSelection = false;
            this.m_TypeListView.Location = new System.Drawing.Point(12, 12);
            this.m_TypeListView.MultiSelect = false;
            this.m_TypeListView.Name = "m_TypeListView";
            this.m_TypeListView.Size = new System.Drawing.Size(300, 220);
            this.m_TypeListView.TabIndex = 0;
            this.m_TypeListView.UseCompatibleStateImageBehavior = false;
            this.m_TypeListView.View = System.Windows.Forms.View.Details;
            this.m_TypeListView.DoubleClick += new System.EventHandler(this.OnModifyButtonClicked);
            // 
            // m_AddButton
            // 
            this.m_AddButton.Location = new System.Drawing.Point(318, 12);
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.Size = new System.Drawing.Size(75, 23);
            this.m_AddButton.TabIndex = 1;
            this.m_AddButton.Text = "Add";
            this.m_AddButton.Click += new System.EventHandler(this.OnAddButtonClicked);
            // 
            // m_ModifyButton
            // 
            this.m_ModifyButton.Location = new System.Drawing.Point(318, 41);
            this.m_ModifyButton.Name = "m_ModifyButton";
            this.m_ModifyButton.Size = new System.Drawing.Size(75, 23);
            this.m_ModifyButton.TabIndex = 2;
            this.m_ModifyButton.Text = "Modify";
            this.m_ModifyButton.Click += new System.EventHandler(this.OnModifyButtonClicked);
            // 
            // m_CopyButton
            // 
            this.m_CopyButton.Location = new System.Drawing.Point(318, 70);
            this.m_CopyButton.Name = "m_CopyButton";
            this.m_CopyButton.Size = new System.Drawing.Size(75, 23);
            this.m_CopyButton.TabIndex = 3;
            this.m_CopyButton.Text = "Copy";
            this.m_CopyButton.Click += new System.EventHandler(this.OnCopyButtonClicked);
            // 
            // m_DeleteButton
            // 
            this.m_DeleteButton.Location = new System.Drawing.Point(318, 99);
            this.m_DeleteButton.Name = "m_DeleteButton";
            this.m_DeleteButton.Size = new System.Drawing.Size(75, 23);
            this.m_DeleteButton.TabIndex = 4;
            this.m_DeleteButton.Text = "Delete";
            this.m_DeleteButton.Click += new System.EventHandler(this.OnDeleteButtonClicked);
            // 
            // m_OkButton
            // 
            this.m_OkButton.Location = new System.Drawing.Point(237, 238);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 5;
            this.m_OkButton.Text = "OK";
            this.m_OkButton.Click += new System.EventHandler(this.OnOkButtonClicked);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(318, 238);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 6;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // TypeManagerForm
            // 
            this.AcceptButton = this.m_OkButton;
            this.CancelButton = this.m_CancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 273);
            this.Controls.Add(this.m_TypeListView);
            this.Controls.Add(this.m_AddButton);
            this.Controls.Add(this.m_ModifyButton);
            this.Controls.Add(this.m_CopyButton);
            this.Controls.Add(this.m_DeleteButton);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "TypeManagerForm";
            this.Text = "TypeManager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
