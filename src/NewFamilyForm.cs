/*
 * Asks for the file path of a new family of one site element type, checks it, and records the name
 * and path in a FamilyBinder. The constructor localizes the texts and picks a help topic from the
 * type. On OK, a bare name gets a default folder prefix, and VerifyFileNameAndPath adds a missing
 * .rfa extension. If the file already exists, it is opened to confirm that its types carry the ID
 * code of the current type. Only then does the binder get the name, path and modified flag, and
 * the dialog closes with OK. The browse button fills the path box from a save dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SITES.Utilities;
using Autodesk.Revit.DB;
using System.IO;

namespace DraviLix
{
    public class NewFamilyForm : BaseDialog
    {
        /// <summary>
        /// The binder receives the results. It is created on demand if the caller passed null, and
        /// a binder created here is not written back through the constructor's ref argument.
        /// </summary>
        private FamilyBinder m_NewFamilyBinder;
        private Autodesk.Revit.DB.Document m_CurrentDocument;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_CancelButton;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.Button m_FileBtn;
        private System.Windows.Forms.Label m_PathLbl;
        private System.Windows.Forms.TextBox m_FileTxt;
        /// <summary>
        /// Selects the title text, the help topic and the ID code that an existing family file must
        /// match. The constructor always overwrites this default.
        /// </summary>
        private IxnelixID m_CurrentFamilyType = IxnelixID.Street;
        private string m_strOriginalName = string.Empty;
        public NewFamilyForm(ref FamilyBinder _NewFamily,
                             Autodesk.Revit.DB.Document _CurDocument, IxnelixID _CurrentFamilyType)
        {
            InitializeComponent();
            m_NewFamilyBinder = _NewFamily;
            m_CurrentDocument = _CurDocument;
            m_CurrentFamilyType = _CurrentFamilyType;
            m_OkButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");

            string strFamilyTP = string.Empty;
            // PlantMix, PatioWalk and Steps get a title text but no ContextualHelpID, so the help
            // topic inherited from BaseDialog stays in place for them.
            switch (m_CurrentFamilyType)
            {
                case IxnelixID.PlantMix:
                    strFamilyTP = EPShared.LocalRM.GetString("PlantMixString");
                    break;
                case IxnelixID.PatioWalk:
                    strFamilyTP = EPShared.LocalRM.GetString("PatioWalkString");
                    break;
                case IxnelixID.Street:
                    strFamilyTP = EPShared.LocalRM.GetString("StreetTypeManagerString");
                    ContextualHelpID = "HID_SDfamilyNewStreet";
                    break;
                case IxnelixID.Curb:
                    strFamilyTP = EPShared.LocalRM.GetString("CurbTypeManagerString");
                    ContextualHelpID = "HID_SDfamilyNewCurb";
                    break;
                case IxnelixID.Sidewalk:
                    strFamilyTP = EPShared.LocalRM.GetString("SidewalkTypeManagerString");
                    ContextualHelpID = "HID_SDfamilyNewSidewalk";
                    break;
                case IxnelixID.RetainingWall:
                    strFamilyTP = EPShared.LocalRM.GetString("RetainingWallManagerString");
                    ContextualHelpID = "HID_SDfamilyNewRetainingWall";
                    break;
                case IxnelixID.Steps:
                    strFamilyTP = EPShared.LocalRM.GetString("StepsManagerString");
                    break;
                case IxnelixID.ParkingLot:
                    strFamilyTP = EPShared.LocalRM.GetString("ParkingLotManagerString");
                    ContextualHelpID = "HID_SDfamilyNewParkinglot";
                    break;
                case IxnelixID.SoftTerrain:
                    strFamilyTP = EPShared.LocalRM.GetString("SoftTerrainManagerString");
                    ContextualHelpID = "HID_SDfamilyNewSoftTerrain";
                    break;
            }

            // The title is built as New_ text, then the type text, a space, and FamilyString. For
            // a type with no case, the type text stays empty.
            this.Text = EPShared.LocalRM.GetString("New_") + strFamilyTP + " " + EPShared.LocalRM.GetString("FamilyString");

            m_PathLbl.Text = EPShared.LocalRM.GetString("Family_AMP_Name_NewFamilyDialog");

            // Pairs with SetDialogPosition in OnFormClosing, which stores the position that this
            // call restores.
            GetDialogPosition();
        }

        /// <summary>
        /// Invokes when OK button on the form has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OkButtonClicked(object sender, EventArgs e)
        {
            // A path with no backslash counts as a bare file name. It is prefixed with the folder
            // that GetFullFamilyFilenameIfExist returns through its ref argument when given an
            // empty name. No separator is inserted, so Curb.rfa becomes that folder string
            // followed directly by Curb.rfa.
            if (!string.IsNullOrEmpty(m_FileTxt.Text) && m_FileTxt.Text.LastIndexOf("\\") < 0)
            {
                string strFolderPath = string.Empty;
                RevitUtility.GetFullFamilyFilenameIfExist(string.Empty, ref strFolderPath);
                string str = m_FileTxt.Text;
                m_FileTxt.Text = strFolderPath + str;
            }

            // VerifyFileNameAndPath may change the text by appending .rfa, so the name and path
            // below are read only after it runs.
            if (VerifyFileNameAndPath())
            {
                if (m_NewFamilyBinder == null)
                {
                    m_NewFamilyBinder = new FamilyBinder();
                }

                // Takes the text after the last backslash, then drops everything from the last
                // dot. For example, C:\Fam\Curb A.rfa gives Curb A.rfa and then Curb A.
                string strFileName = m_FileTxt.Text.Substring(m_FileTxt.Text.LastIndexOf("\\") + 1);
                strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));
                m_NewFamilyBinder.FamilyName = strFileName;

                m_NewFamilyBinder.FamilyPath = m_FileTxt.Text;
                m_NewFamilyBinder.IsModified = true;

                // The binder is filled and DialogResult is set only on success. On a failed check,
                // the dialog stays open with the error already shown.
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns false after showing an error message. Returns true for a new file, or for an
        /// existing family that passes the ID check. It may rewrite m_FileTxt by adding an
        /// extension.
        /// </summary>
        private bool VerifyFileNameAndPath()
        {
            if (string.IsNullOrEmpty(m_FileTxt.Text))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidFamilyNameMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);

                return false;
            }

            if (string.IsNullOrEmpty(m_FileTxt.Text))
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("Source") + " " + EPShared.LocalRM.GetString("NoRFAExtension"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }

            //check if RFA extension exists
            FileInfo file = new FileInfo(m_FileTxt.Text);
            // The extension is read from the path as it was before any change. C:\Fam\Curb becomes
            // C:\Fam\Curb.rfa, while a path with any other extension is kept as typed.
            if (file.Extension == string.Empty)
                m_FileTxt.Text += ".rfa";
            if (File.Exists(m_FileTxt.Text))
            {
                // A family already open in the session is left open after the check.
                Document pFamilyDoc = null;
                bool bAlreadyOpen = ManagePlants.IsDocumentOpen(m_CurrentDocument.Application, m_FileTxt.Text, ref pFamilyDoc);
                pFamilyDoc = m_CurrentDocument.Application.OpenDocumentFile(m_FileTxt.Text);
                if (pFamilyDoc != null)
                {
                    bool invalidPath = false;
                    // Each family type must hold a value for the Siteworks ID parameter equal to
                    // the current type code. The first missing or different value marks the file
                    // invalid and stops the loop. If the family has no such parameter at all,
                    // nothing is flagged.
                    foreach (FamilyType ft in pFamilyDoc.FamilyManager.Types)
                    {
                        FamilyParameter siteWorksIDFamilyParamter = pFamilyDoc.FamilyManager.get_Parameter(RevitParameters.SiteworksIDFamilyParameter);
                        if (siteWorksIDFamilyParamter != null)
                        {
                            if (ft.HasValue(siteWorksIDFamilyParamter))
                            {
                                // The enum value is formatted as three digits and compared without
                                // regard to case, so an enum value of 7 must match the stored text
                                // 007.
                                if (String.Compare(ft.AsString(siteWorksIDFamilyParamter), Convert.ToInt32(m_CurrentFamilyType).ToString("000"), true) != 0)
                                {
                                    invalidPath = true;
                                    break;
                                }
                            }
                            else
                            {
                                invalidPath = true;
                                break;
                            }
                        }
                    }
                    // The document is closed without saving only when it was not already open in
                    // the session.
                    if (!bAlreadyOpen)
                        pFamilyDoc.Close(false);
                    if (invalidPath)
                    {
                        string strFamilyTP = string.Empty;
                        // This picks the wording that names the correct type for the error
                        // message. PlantMix and PatioWalk have no case here, so their message has
                        // an empty type part.
                        switch (m_CurrentFamilyType)
                        {
                            case IxnelixID.Street:
                                strFamilyTP += EPShared.LocalRM.GetString("StreetFamilyManagerRibbonButton");
                                break;
                            case IxnelixID.Curb:
                                strFamilyTP += EPShared.LocalRM.GetString("CurbFamilyManagerRibbonButton");
                                break;
                            case IxnelixID.Sidewalk:
                                strFamilyTP += EPShared.LocalRM.GetString("LocateSidewalkRibbonButton");
                                break;
                            case IxnelixID.RetainingWall:
                                strFamilyTP += EPShared.LocalRM.GetString("LocateRetainingWallRibbonButton");
                                break;
                            case IxnelixID.Steps:
                                strFamilyTP += EPShared.LocalRM.GetString("StepsManagerString");
                                break;
                            case IxnelixID.ParkingLot:
                                strFamilyTP += EPShared.LocalRM.GetString("ParkingLotFamilyManagerRibbonButton");
                                break;
                            case IxnelixID.SoftTerrain:
                                strFamilyTP += EPShared.LocalRM.GetString("ModifySoftTerrainRibbonButton");
                                break;
                        }
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("InValidNewFamily_Message") + strFamilyTP + " " + EPShared.LocalRM.GetString("FamilyString"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        return false;
                    }
                }
            }

            return true;
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void OnFileBtnClicked(object sender, EventArgs e)
        {
            // FilterIndex 1 preselects the first filter entry in the localized filter string.
            // RestoreDirectory puts the working directory back after the dialog closes.
            SaveFileDialog fileDlg = new SaveFileDialog();
            fileDlg.FilterIndex = 1;
            fileDlg.RestoreDirectory = true;
            fileDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");

            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                m_FileTxt.Text = fileDlg.FileName;

                string strFileName = m_FileTxt.Text.Substring(m_FileTxt.Text.LastIndexOf("\\") + 1);
                strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));
            }
        }

        /// <summary>
        /// Runs the same check as OK, which may open the family file and show errors. On success,
        /// it updates only FamilyPath and IsModified, not FamilyName, and it does not close the
        /// dialog.
        /// </summary>
        private void OnFocusLost(object sender, EventArgs e)
        {
            if (VerifyFileNameAndPath())
            {
                if (m_NewFamilyBinder == null)
                {
                    m_NewFamilyBinder = new FamilyBinder();
                }

                //Build the Family Path
                m_NewFamilyBinder.FamilyPath = m_FileTxt.Text;
                string strFileName = m_FileTxt.Text.Substring(m_FileTxt.Text.LastIndexOf("\\") + 1);
                strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));
                m_NewFamilyBinder.IsModified = true;
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            this.SetDialogPosition();
        }

        public string OriginalFileName
        {
            get
            {
                return m_strOriginalName;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout for the controls. The constructor replaces the OK, Cancel, label and title texts
        /// with localized ones. AcceptButton and CancelButton make Enter and Escape act like the OK
        /// and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_FileBtn = new System.Windows.Forms.Button();
            this.m_PathLbl = new System.Windows.Forms.Label();
            this.m_FileTxt = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(414, 38);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 4;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // m_OkButton
            // 
            this.m_OkButton.Location = new System.Drawing.Point(333, 38);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 3;
            this.m_OkButton.Text = "Ok";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.OkButtonClicked);
            // 
            // m_FileBtn
            // 
            this.m_FileBtn.Location = new System.Drawing.Point(466, 12);
            this.m_FileBtn.Name = "m_FileBtn";
            this.m_FileBtn.Size = new System.Drawing.Size(24, 20);
            this.m_FileBtn.TabIndex = 2;
            this.m_FileBtn.Text = "...";
            this.m_FileBtn.UseVisualStyleBackColor = true;
            this.m_FileBtn.Click += new System.EventHandler(this.OnFileBtnClicked);
            // 
            // m_PathLbl
            // 
            this.m_PathLbl.AutoSize = true;
            this.m_PathLbl.Location = new System.Drawing.Point(12, 15);
            this.m_PathLbl.Name = "m_PathLbl";
            this.m_PathLbl.Size = new System.Drawing.Size(67, 13);
            this.m_PathLbl.TabIndex = 0;
            this.m_PathLbl.Text = "Family Name";
            // 
            // m_FileTxt
            // 
            this.m_FileTxt.Location = new System.Drawing.Point(122, 12);
            this.m_FileTxt.Name = "m_FileTxt";
            this.m_FileTxt.Size = new System.Drawing.Size(338, 20);
            this.m_FileTxt.TabIndex = 1;
            // 
            // NewFamilyForm
            // 
            this.AcceptButton = this.m_OkButton;
            this.CancelButton = this.m_CancelButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 66);
            this.Controls.Add(this.m_FileBtn);
            this.Controls.Add(this.m_PathLbl);
            this.Controls.Add(this.m_FileTxt);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "NewFamilyForm";
            this.Text = "NewFamilyForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
