/*
 * Shows a dialog that asks where to save a copy of a family file and hands the chosen path back to
 * the caller. The constructor picks localized title text and a help topic from the family kind,
 * shows the current family name and proposes a "Copy of" file name in the source folder. Leaving
 * the path box or pressing OK runs VerifyFileNameAndPath, which adds ".rfa" when there is no
 * extension, and stores the text in m_strNewPath. The caller reads that value through NewPath
 * after an OK result. The dialog position is loaded in the constructor and saved on every close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI.Selection;
using SITES.Utilities;

namespace DraviLix
{
    public class CopyFamilyForm : BaseDialog
    {
        #region Constructor

        /// <summary>
        /// InitializeComponent must run first, because the statements after it set text on controls
        /// it creates.
        /// </summary>
        public CopyFamilyForm(FamilyBinder _CurrentFamily, Document _CurDocument, IxnelixID _CurrentFamilyType)
        {
            InitializeComponent();

            m_CurrentFamilyBinder = _CurrentFamily;
            m_CurrentDocument = _CurDocument;
            m_CurrentFamilyType = _CurrentFamilyType;

            // set the form strings
            m_OkButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            string _strFamilyType = string.Empty;
            // Only some kinds set ContextualHelpID; PlantMix, PatioWalk and Steps keep the
            // inherited value, and a kind not listed leaves the kind text empty in the titles.
            switch (m_CurrentFamilyType)
            {
                case IxnelixID.PlantMix:
                    _strFamilyType = EPShared.LocalRM.GetString("PlantMixString");
                    break;
                case IxnelixID.PatioWalk:
                    _strFamilyType = EPShared.LocalRM.GetString("PatioWalkString");
                    break;
                case IxnelixID.Street:
                    _strFamilyType = EPShared.LocalRM.GetString("StreetTypeManagerString");
                    ContextualHelpID = "HID_SDfamilyCopyStreet";
                    break;
                case IxnelixID.Curb:
                    _strFamilyType = EPShared.LocalRM.GetString("CurbTypeManagerString");
                    ContextualHelpID = "HID_SDfamilyCopyCurb";
                    break;
                case IxnelixID.Sidewalk:
                    _strFamilyType = EPShared.LocalRM.GetString("SidewalkTypeManagerString");
                    ContextualHelpID = "HID_SDfamilyCopySidewalk";
                    break;
                case IxnelixID.RetainingWall:
                    _strFamilyType = EPShared.LocalRM.GetString("RetainingWallManagerString");
                    ContextualHelpID = "HID_SDfamilyCopyRetainingWall";
                    break;
                case IxnelixID.Steps:
                    _strFamilyType = EPShared.LocalRM.GetString("StepsManagerString");
                    break;
                case IxnelixID.ParkingLot:
                    _strFamilyType = EPShared.LocalRM.GetString("ParkingLotManagerString");
                    ContextualHelpID = "HID_SDfamilyCopyParkinglot";
                    break;
                case IxnelixID.SoftTerrain:
                    _strFamilyType = EPShared.LocalRM.GetString("SoftTerrainManagerString");
                    ContextualHelpID = "HID_SDfamilyCopySoftTerrain";
                    break;
            }

            // The window title and the group box caption use different localized joining strings
            // around the kind name.
            this.Text = EPShared.LocalRM.GetString("Copy_") + _strFamilyType + " " + EPShared.LocalRM.GetString("FamilyString");
            m_AddFamilyGroupBox.Text = EPShared.LocalRM.GetString("Copy_") + _strFamilyType + EPShared.LocalRM.GetString("_Family_");
            m_PathLbl.Text = EPShared.LocalRM.GetString("Family_AMP_Name_CopyFamilyDialog");

            m_CurrentFamilyNameLbl.Text = EPShared.LocalRM.GetString("CurrentFamilyNameString");
            m_CurrentFamilyTextLbl.Text = _CurrentFamily.FamilyName;
            // Proposes the copy path built from the current family's file path.
            m_FileTxt.Text = GetPathString(_CurrentFamily.FamilyPath);

            GetDialogPosition();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Empty until a path passes validation, either on leaving the text box or on OK.
        /// </summary>
        public string NewPath
        {
            get { return m_strNewPath; }
        }

        #endregion

        #region Private methods

        //we need to output to path string as file name 
        private string GetPathString(string _strPath)
        {
            String strPath = _strPath;
            // An empty path is returned unchanged; "Families\\Curb.rfa" becomes "Families\\Copy of
            // Curb.rfa".
            if (strPath != string.Empty)
            {
                string strFileName = Path.GetFileName(_strPath);
                string strPathName = Path.GetDirectoryName(_strPath);

                strPath = strPathName + "\\Copy of " + strFileName;
            }

            return strPath;
        }

        #endregion

        #region Events

        private void OkButtonClicked(object sender, EventArgs e)
        {
            // Validation may append ".rfa", so the text is read again only after it.
            if (VerifyFileNameAndPath())
            {
                // Text with no backslash is a bare file name, so the folder string returned
                // through the ref argument is put in front of it.
                if (m_FileTxt.Text.LastIndexOf("\\") < 0)
                {
                    string _strFileLocation = string.Empty;
                    RevitUtility.GetFullFamilyFilenameIfExist(string.Empty, ref _strFileLocation);
                    m_FileTxt.Text = _strFileLocation + m_FileTxt.Text;
                }

                string strFileName = m_FileTxt.Text.Substring(m_FileTxt.Text.LastIndexOf("\\") + 1);
                strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));

                m_strNewPath = m_FileTxt.Text;
                // The dialog closes with OK only when validation passes; otherwise it stays open.
                DialogResult = DialogResult.OK;
            }
        }

        //User confirmation for NAME, PATH, FILE TYPE
        private bool VerifyFileNameAndPath()
        {
            // Empty text is rejected without a message and the dialog stays open.
            if (string.IsNullOrEmpty(m_FileTxt.Text))
                return false;

            if (string.IsNullOrEmpty(m_FileTxt.Text))
            {
                string _strErrMsg = EPShared.LocalRM.GetString("Source") + " " + EPShared.LocalRM.GetString("NoRFAExtension");
                RevitMessageBox.Show(_strErrMsg, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Hand);
                return false;
            }

            // FileInfo.Extension is empty when the last segment has no dot, so "Curb" becomes
            // "Curb.rfa" while "Curb.txt" is left as is.
            FileInfo fileInfo = new FileInfo(m_FileTxt.Text);
            if (fileInfo.Extension == string.Empty)
            {
                m_FileTxt.Text += ".rfa";
            }

            return true;
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void OnFileBtnClicked(object sender, EventArgs e)
        {
            // Only an OK result replaces the text; m_strNewPath is set later, when the box loses
            // focus or OK is pressed.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_FileTxt.Text = saveFileDialog.FileName;
                String strFileName = m_FileTxt.Text.Substring(m_FileTxt.Text.LastIndexOf("\\") + 1);
                strFileName = strFileName.Substring(0, strFileName.LastIndexOf('.'));
            }
        }

        /// <summary>
        /// Stores a validated path as soon as the user leaves the text box, so NewPath reflects
        /// typed text even before OK.
        /// </summary>
        private void OnFocusLost(object sender, EventArgs e)
        {
            if (VerifyFileNameAndPath())
            {
                m_strNewPath = m_FileTxt.Text;
            }
        }

        /// <summary>
        /// Saves the dialog position on every close, including Cancel.
        /// </summary>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }
        #endregion 

        #region WindowsDesignerForm

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the group box with its labels, path box and browse button, wires the Leave event
        /// of the path box to OnFocusLost, and makes Enter and Esc click OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_AddFamilyGroupBox = new System.Windows.Forms.GroupBox();
            this.m_CurrentFamilyTextLbl = new System.Windows.Forms.Label();
            this.m_CurrentFamilyNameLbl = new System.Windows.Forms.Label();
            this.m_FileBtn = new System.Windows.Forms.Button();
            this.m_PathLbl = new System.Windows.Forms.Label();
            this.m_FileTxt = new System.Windows.Forms.TextBox();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_AddFamilyGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_AddFamilyGroupBox
            // 
            this.m_AddFamilyGroupBox.Controls.Add(this.m_CurrentFamilyTextLbl);
            this.m_AddFamilyGroupBox.Controls.Add(this.m_CurrentFamilyNameLbl);
            this.m_AddFamilyGroupBox.Controls.Add(this.m_FileBtn);
            this.m_AddFamilyGroupBox.Controls.Add(this.m_PathLbl);
            this.m_AddFamilyGroupBox.Controls.Add(this.m_FileTxt);
            this.m_AddFamilyGroupBox.Location = new System.Drawing.Point(12, 12);
            this.m_AddFamilyGroupBox.Name = "m_AddFamilyGroupBox";
            this.m_AddFamilyGroupBox.Size = new System.Drawing.Size(476, 71);
            this.m_AddFamilyGroupBox.TabIndex = 0;
            this.m_AddFamilyGroupBox.TabStop = false;
            this.m_AddFamilyGroupBox.Text = "Copy Family";
            // 
            // m_CurrentFamilyTextLbl
            // 
            this.m_CurrentFamilyTextLbl.AutoSize = true;
            this.m_CurrentFamilyTextLbl.Location = new System.Drawing.Point(137, 25);
            this.m_CurrentFamilyTextLbl.Name = "m_CurrentFamilyTextLbl";
            this.m_CurrentFamilyTextLbl.Size = new System.Drawing.Size(35, 13);
            this.m_CurrentFamilyTextLbl.TabIndex = 1;
            this.m_CurrentFamilyTextLbl.Text = "label2";
            // 
            // m_CurrentFamilyNameLbl
            // 
            this.m_CurrentFamilyNameLbl.AutoSize = true;
            this.m_CurrentFamilyNameLbl.Location = new System.Drawing.Point(6, 25);
            this.m_CurrentFamilyNameLbl.Name = "m_CurrentFamilyNameLbl";
            this.m_CurrentFamilyNameLbl.Size = new System.Drawing.Size(104, 13);
            this.m_CurrentFamilyNameLbl.TabIndex = 0;
            this.m_CurrentFamilyNameLbl.Text = "Current Family Name";
            // 
            // m_FileBtn
            // 
            this.m_FileBtn.Location = new System.Drawing.Point(446, 45);
            this.m_FileBtn.Name = "m_FileBtn";
            this.m_FileBtn.Size = new System.Drawing.Size(24, 20);
            this.m_FileBtn.TabIndex = 4;
            this.m_FileBtn.Text = "...";
            this.m_FileBtn.UseVisualStyleBackColor = true;
            this.m_FileBtn.Click += new System.EventHandler(this.OnFileBtnClicked);
            // 
            // m_PathLbl
            // 
            this.m_PathLbl.AutoSize = true;
            this.m_PathLbl.Location = new System.Drawing.Point(6, 48);
            this.m_PathLbl.Name = "m_PathLbl";
            this.m_PathLbl.Size = new System.Drawing.Size(92, 13);
            this.m_PathLbl.TabIndex = 2;
            this.m_PathLbl.Text = "New Family Name";
            // 
            // m_FileTxt
            // 
            this.m_FileTxt.Location = new System.Drawing.Point(140, 45);
            this.m_FileTxt.Name = "m_FileTxt";
            this.m_FileTxt.Size = new System.Drawing.Size(300, 20);
            this.m_FileTxt.TabIndex = 3;
            this.m_FileTxt.Leave += new System.EventHandler(this.OnFocusLost);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point(413, 89);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.m_CancelButton.TabIndex = 2;
            this.m_CancelButton.Text = "Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // m_OkButton
            // 
            this.m_OkButton.Location = new System.Drawing.Point(332, 89);
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size(75, 23);
            this.m_OkButton.TabIndex = 1;
            this.m_OkButton.Text = "Ok";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.OkButtonClicked);
            // 
            // CopyFamilyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 120);
            this.Controls.Add(this.m_AddFamilyGroupBox);
            this.Controls.Add(this.m_OkButton);
            this.Controls.Add(this.m_CancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CopyFamilyForm";
            this.Text = "CopyFamilyForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.m_AddFamilyGroupBox.ResumeLayout(false);
            this.m_AddFamilyGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.AcceptButton = this.m_OkButton;
            this.CancelButton = this.m_CancelButton;

        }
        #endregion

        #region Data Memebers
        private IContainer components;
        private GroupBox m_AddFamilyGroupBox;
        private Button m_FileBtn;
        private Label m_PathLbl;
        private TextBox m_FileTxt;
        private Button m_CancelButton;
        private Button m_OkButton;
        private Label m_CurrentFamilyTextLbl;
        private Label m_CurrentFamilyNameLbl;

        private FamilyBinder m_CurrentFamilyBinder;
        private Document m_CurrentDocument;
        /// <summary>
        /// The Street default is always replaced by the kind passed to the constructor.
        /// </summary>
        private IxnelixID m_CurrentFamilyType = IxnelixID.Street;
        /// <summary>
        /// Starts empty so NewPath never returns null.
        /// </summary>
        private string m_strNewPath = string.Empty;
        #endregion
    }
}
