using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
	/// Summary description for AnnotationForm.
	/// </summary>
	public partial class AnnotateForm : BaseDialog
    {
		private Annotation              m_dataBuffer;

		#region Constructors
		/// <summary>
		/// constructor
		/// </summary>
		public AnnotateForm(Annotation _dataBuffer)
		{
			// Required for designer support.
			InitializeComponent();
            // The help ID is set before the strings and controls so the form has its contextual
            // help from the start.
            ContextualHelpID = "HID_SDannotate";

			// set members
            m_dataBuffer = _dataBuffer;

			// Localized texts replace the designer texts. This must run after InitializeComponent,
			// which creates the controls.
			SetupString();
			// control initialization
			InitializeControls();
		}

		#endregion

        /// <summary>
        /// setup strings
        /// </summary>
        private void SetupString()
        {
            // Resource manager
            this.Text = EPShared.LocalRM.GetString("AnnotateTitleDialog");
            m_OKButton.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_AnnotateElevCheckBox.Text = EPShared.LocalRM.GetString("AMP_ElevationsDialog");
            m_AnnotateGradeCheckBox.Text = EPShared.LocalRM.GetString("AMP_GradesDialog");
            m_TextTypeLabel.Text = EPShared.LocalRM.GetString("AMP_TextTypeDialog");
            m_BySharedCoordinatesCheckBox.Text = EPShared.LocalRM.GetString("B_AMP_ySurveyPointsDialog");
        }

		/// <summary>
		/// Initialisation of controls
		/// </summary>
		private void InitializeControls()
		{
            // This value is reused across several reads. Each checkbox is first set to false and
            // changes only when its own read succeeds.
            int iCheckValue = Convert.ToInt32(false);
            String strComboValue = String.Empty;

            // Load Genral message dialog position 
            GetDialogPosition();

            // text type
            m_TextTypeComboBox.DataSource = m_dataBuffer.TextTypeList;
            // Combo items are TextNoteType objects shown by Name. The stored name is matched
            // case-insensitively. When nothing matches, the default selection of the data binding
            // is kept.
            m_TextTypeComboBox.DisplayMember = "Name";
            if (ApplicationUtility.Settings.eplSetE_GetSetting(
                                                m_dataBuffer.Document.PathName,
                                                "AnnotationTextTypeName",
                                                ref strComboValue))
            {
                TextNoteType          textType = null;
                for (int i = 0; i < m_TextTypeComboBox.Items.Count; i++)
                {
                    textType = m_TextTypeComboBox.Items[i] as TextNoteType;
                    if ((textType != null) && (String.Compare(textType.Name, strComboValue, true) == 0))
                    {
                        m_TextTypeComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            // annotate elevation
            m_AnnotateElevCheckBox.Checked = false;
            // The elevation and grade options are not keyed by the document path, so they are
            // shared across projects. The text type and the shared coordinates option are stored
            // per project path.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("AnnotateElevations",
                                                    ref iCheckValue))
            {
                m_AnnotateElevCheckBox.Checked = Convert.ToBoolean(iCheckValue);
            }

            // annotate grade
            m_AnnotateGradeCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting("AnnotateGrades",
                                                    ref iCheckValue))
            {
                m_AnnotateGradeCheckBox.Checked = Convert.ToBoolean(iCheckValue);
            }

            // shared coordinate
            m_BySharedCoordinatesCheckBox.Checked = false;
            if (ApplicationUtility.Settings.eplSetE_GetSetting(
                                                    m_dataBuffer.Document.PathName,
                                                    "AnnotateUsingSharedCoordinates",
                                                    ref iCheckValue))
            {
                m_BySharedCoordinatesCheckBox.Checked = Convert.ToBoolean(iCheckValue);
            }
            else if (ApplicationUtility.Settings.eplSetE_GetSetting(
                                                        m_dataBuffer.Document.PathName,
                                                        "UseSharedElevation",
                                                        ref iCheckValue))
            {
                m_BySharedCoordinatesCheckBox.Checked = Convert.ToBoolean(iCheckValue);

                // Save the value for the new parameter.
                ApplicationUtility.Settings.eplSetE_SetSetting(
                                                    m_dataBuffer.Document.PathName,
                                                    "AnnotateUsingSharedCoordinates",
                                                    Convert.ToInt32(m_BySharedCoordinatesCheckBox.Checked));
            }
		}

        /// <summary>
        /// Save change setting of the dialog box.
        /// </summary>
        private void SaveSettings()
        {
            // Save the setting
            TextNoteType            textType = m_TextTypeComboBox.SelectedItem as TextNoteType;
            // With no text type selected, the stored name is left unchanged.
            if (textType != null)
            {
                ApplicationUtility.Settings.eplSetE_SetSetting(
                                                    m_dataBuffer.Document.PathName,
                                                    "AnnotationTextTypeName",
                                                    textType.Name);
            }

            ApplicationUtility.Settings.eplSetE_SetSetting("AnnotateElevations",
                                                Convert.ToInt32(m_AnnotateElevCheckBox.Checked));
            ApplicationUtility.Settings.eplSetE_SetSetting("AnnotateGrades",
                                                Convert.ToInt32(m_AnnotateGradeCheckBox.Checked));
            ApplicationUtility.Settings.eplSetE_SetSetting(
                                                m_dataBuffer.Document.PathName,
                                                "AnnotateUsingSharedCoordinates",
                                                Convert.ToInt32(m_BySharedCoordinatesCheckBox.Checked));
        }


        #region UI register

        /// <summary>
        /// Event handler for form closing event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Save General message dialog size and position
            SetDialogPosition();
        }

        /// <summary>
        /// Is checked the atleast on of the available checkbox.
        /// </summary>
        /// <returns></returns>
        private bool CheckBoxStatus()
        {
            // At least one of elevations or grades must be checked. The shared coordinates option
            // alone does not count.
            if (!m_AnnotateElevCheckBox.Checked && !m_AnnotateGradeCheckBox.Checked)
                return false;

            return true;
        }

        /// <summary>
        /// Event handler for Ok button click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOkButtonClicked(object sender, EventArgs e)
        {
            // Verify the option selected in grid check box
            if (!CheckBoxStatus())
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoOptionsSelectedMessage"),
                                    EPShared.LocalRM.GetString("Error"),
                                    MessageBoxIcon.Error);
                // Returning without setting DialogResult keeps the dialog open after the error
                // message.
                return;
            }

            // Settings are saved only on a valid OK and never on Cancel or when the form is
            // closed.
            SaveSettings();

            // return to the caller with proper return
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Event handler for cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // Return to the caller with Cancel option
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region Property/member

        /// <summary>
        /// Annotate elevations flag from the UI
        /// </summary>
        public bool AnnotateElevations
        {
            get
            {
                return m_AnnotateElevCheckBox.Checked;
            }
        }

        /// <summary>
        /// Annotate grades flag from the UI.
        /// </summary>
        public bool AnnotateGrades
        {
            get
            {
                return m_AnnotateGradeCheckBox.Checked;
            }
        }

        /// <summary>
        /// TextNoteType from the UI
        /// </summary>
        public TextNoteType TextNoteType
        {
            get
            {
                // This is null when the combo has no selection, for example when the document has
                // no text note types.
                return m_TextTypeComboBox.SelectedItem as TextNoteType;
            }
        }

        #endregion
    }
}
