/*
 * Shows a fixed-size dialog offering edit operations for a point wipeout site component, plus a
 * Show Affected Point(s) check box whose state persists in application settings. Edit buttons
 * store a SiteAlignmentAction and close with DialogResult.Retry for the caller to read through
 * PerformAction; Apply closes with OK, while Cancel or ESC close with Cancel. The check box is
 * loaded from settings when the form is built and written back only by Apply, so changes followed
 * by an edit button or Cancel are not stored, though ShowAffectedPointsChecked still reports the
 * live state. The dialog position is restored on construction and saved on closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DraviLix
{
    /// <summary>
    /// Modify site point wipeout component form class
    /// </summary>
    public class ModifySitePointWipeoutComponentForm : BaseDialog
    {
        // MEMBER VARIABLES

        #region member variables
		private SiteAlignmentAction m_PerformAction;
        #endregion

        // CONTROLS

        #region controls
        private System.ComponentModel.IContainer components;
        private Button m_ChangeViewScaleButton;
        private TextBox m_MessageTextBox;
        private Button m_DeleteButton;
        private Button m_DeleteVertexButton;
        private Button m_AddVertexButton;
        private Button m_CancelButton;
        private Button m_ApplyButton;
        private Button m_RotateButton;
        private Button m_MoveButton;
        /// <summary>
        /// Has no event handler; its value is read through ShowAffectedPointsChecked and persisted
        /// by SaveSettings.
        /// </summary>
        private CheckBox m_ShowAffectedPointsCheckBox;
        #endregion

        // CONSTRUCTOR

        #region constructor
		/// <summary>
		/// A public constructor. It creates a Modify Site Component form and sets the 
		/// localized texts of the user interface. 
		/// </summary>
        public ModifySitePointWipeoutComponentForm()
        {
            // InitializeComponent must come first because it creates the controls that the
            // following lines and InitializeControls use.
            InitializeComponent();
            Text = EPShared.LocalRM.GetString("ModifyPointWipeoutDialog");
			m_MessageTextBox.Text = EPShared.LocalRM.GetString("ModifySiteComponentInformationDialog");
			m_MoveButton.Text = EPShared.LocalRM.GetString("AMP_MoveDialog");
			m_RotateButton.Text = EPShared.LocalRM.GetString("AMP_RotateDialog");
			m_AddVertexButton.Text = EPShared.LocalRM.GetString("Add_AMP_VertexDialog");
			m_DeleteVertexButton.Text = EPShared.LocalRM.GetString("D_AMP_eleteVertexDialog");
			m_DeleteButton.Text = EPShared.LocalRM.GetString("AMP_DeleteDialog");
			m_ChangeViewScaleButton.Text = EPShared.LocalRM.GetString("ChangeView_AMP_ScaleDialog");
			// The check box caption is localized like the buttons, replacing the design-time
			// English text.
			m_ShowAffectedPointsCheckBox.Text = EPShared.LocalRM.GetString("S_AMP_howAffectedPointsDialog");
			m_ApplyButton.Text = EPShared.LocalRM.GetString("AMP_ApplyDialog");
			m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
			this.ContextualHelpID = "HID_SDpointWipeoutModify";
            // Also loads the stored check box state, so it has to run after every control exists.
            InitializeControls();
        }
        #endregion

        // MEMBER FUNCTIONS

        #region member functions
		/// <summary>
		/// Function to initialize the controls and window placements in the form
		/// </summary>
		private void InitializeControls()
		{
            // Filled through ref by the settings lookup below.
            int checked_state = 0;

			// redraw dialog boxes at the privious position
			GetDialogPosition();

            // get the "Show Affected Point(s)" check box state
            m_ShowAffectedPointsCheckBox.Checked = false;
            // The check box starts unchecked and takes the stored value only when the getter
            // returns true.
            if (ApplicationUtility.Settings.eplSetE_GetSetting("ModifyPointWipeoutShowAffectedPoints", ref checked_state))
            {
                // Any nonzero stored value counts as checked, for example 1 gives true and 0 gives
                // false; SaveSettings writes back 1 or 0.
                m_ShowAffectedPointsCheckBox.Checked = Convert.ToBoolean(checked_state);
            }        
		}  

        /// <summary>
        /// Save dialog settings
        /// </summary>
        private void SaveSettings()
        {
            // save the "Show Affected Point(s)" check box state
            ApplicationUtility.Settings.eplSetE_SetSetting("ModifyPointWipeoutShowAffectedPoints", Convert.ToInt32(m_ShowAffectedPointsCheckBox.Checked));
        }

		/// <summary>
		/// Function that handles the Move button click event
		/// </summary>
		private void OnMoveButtonClick(System.Object sender, System.EventArgs e)
		{
			// Like the other edit buttons, this path closes without calling SaveSettings, so check
			// box changes are not persisted here.
			m_PerformAction = SiteAlignmentAction.Move;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Rotate button click event
		/// </summary>
		private void OnRotateButtonClick(System.Object sender, System.EventArgs e)
		{
			m_PerformAction = SiteAlignmentAction.Rotate;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Add Vertex button click event
		/// </summary>
		private void OnAddVertexButtonClick(System.Object sender, System.EventArgs e)
		{
			m_PerformAction = SiteAlignmentAction.AddVertex;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Delete Vertex button click event
		/// </summary>
		private void OnDeleteVertexButtonClick(System.Object sender, System.EventArgs e)
		{
			m_PerformAction = SiteAlignmentAction.DeleteVertex;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Delete button click event
		/// </summary>
		private void OnDeleteButtonClick(System.Object sender, System.EventArgs e)
		{
			m_PerformAction = SiteAlignmentAction.Delete;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Apply button click event
		/// </summary>
        private void OnApplyButtonClick(System.Object sender, System.EventArgs e)
        {
            // save the "Show Affected Point(s)" check box state
            SaveSettings();

			// SaveSettings has already run, so the check box state is stored before the form
			// closes; PerformAction keeps its previous value after OK.
			DialogResult = DialogResult.OK;
			// close the dialog
			this.Close();
		}

        /// <summary>
        /// Function that handles the Cancel button click event
        /// </summary>
        private void OnCancelButtonClick(System.Object sender, System.EventArgs e)
        {
			// close the dialog
			this.DialogResult = DialogResult.Cancel;
            // Nothing is written to settings on Cancel, so the next open shows the previously
            // saved check box state.
            this.Close();
        }

		/// <summary>
		/// Function that handles the Closing event
		/// </summary>
        private void OnModifySiteComponentClosing(object sender, FormClosingEventArgs e)
        {
            // save the parameters value as start value for the next dialog open
			SetDialogPosition();
		}

		/// <summary>
		/// Function that handles the Change View Scale button click event
		/// </summary>
		private void OnChangeViewScaleButtonClick(System.Object sender, System.EventArgs e)
		{
            m_PerformAction = SiteAlignmentAction.ChangeViewScale;
			// Retry tells the caller an edit operation was chosen; PerformAction then holds
			// ChangeViewScale.
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}
        #endregion 

        // PROPERTIES

        #region properties
		public SiteAlignmentAction PerformAction
		{
			get
			{
				// Meaningful only after a Retry result; OK and Cancel do not set it.
				return m_PerformAction;
			}
		}

        public bool ShowAffectedPointsChecked
        {
            get
            {
                // Reads the control directly, so it reflects the user's last click on every close
                // path, including those where the setting was not saved.
                return m_ShowAffectedPointsCheckBox.Checked;
            }
        }
        #endregion

        // FORM DESIGNER

        #region form designer
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call and only if it was
            // created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create and lay out the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            this.m_ChangeViewScaleButton = new Button();
            this.m_MessageTextBox = new TextBox();
            this.m_DeleteButton = new Button();
            this.m_DeleteVertexButton = new Button();
            this.m_AddVertexButton = new Button();
            this.m_CancelButton = new Button();
            this.m_ApplyButton = new Button();
            this.m_RotateButton = new Button();
            this.m_MoveButton = new Button();
            this.m_ShowAffectedPointsCheckBox = new CheckBox();
            this.SuspendLayout();
            // 
            // m_ChangeViewScaleButton
            // 
            this.m_ChangeViewScaleButton.Location = new Point(149, 118);
            this.m_ChangeViewScaleButton.Name = "m_ChangeViewScaleButton";
            this.m_ChangeViewScaleButton.Size = new Size(132, 23);
            this.m_ChangeViewScaleButton.TabIndex = 6;
            this.m_ChangeViewScaleButton.Text = "Change View Scale";
            this.m_ChangeViewScaleButton.UseVisualStyleBackColor = true;
            this.m_ChangeViewScaleButton.Click += new EventHandler(this.OnChangeViewScaleButtonClick);
            // 
            // m_MessageTextBox
            // 
            this.m_MessageTextBox.BackColor = SystemColors.Control;
            this.m_MessageTextBox.BorderStyle = BorderStyle.None;
            this.m_MessageTextBox.Location = new Point(12, 12);
            this.m_MessageTextBox.Multiline = true;
            this.m_MessageTextBox.Name = "m_MessageTextBox";
            this.m_MessageTextBox.Size = new Size(269, 42);
            this.m_MessageTextBox.TabIndex = 0;
            this.m_MessageTextBox.TabStop = false;
            this.m_MessageTextBox.Text = "Please select the edit type you want to do. Press ESC or right-click and Cancel to complete the action.";
            // 
            // m_DeleteButton
            // 
            this.m_DeleteButton.Location = new Point(12, 118);
            this.m_DeleteButton.Name = "m_DeleteButton";
            this.m_DeleteButton.Size = new Size(131, 23);
            this.m_DeleteButton.TabIndex = 5;
            this.m_DeleteButton.Text = "Delete";
            this.m_DeleteButton.UseVisualStyleBackColor = true;
            this.m_DeleteButton.Click += new EventHandler(this.OnDeleteButtonClick);
            // 
            // m_DeleteVertexButton
            // 
            this.m_DeleteVertexButton.Location = new Point(149, 89);
            this.m_DeleteVertexButton.Name = "m_DeleteVertexButton";
            this.m_DeleteVertexButton.Size = new Size(132, 23);
            this.m_DeleteVertexButton.TabIndex = 4;
            this.m_DeleteVertexButton.Text = "Delete Vertex";
            this.m_DeleteVertexButton.UseVisualStyleBackColor = true;
            this.m_DeleteVertexButton.Click += new EventHandler(this.OnDeleteVertexButtonClick);
            // 
            // m_AddVertexButton
            // 
            this.m_AddVertexButton.Location = new Point(12, 89);
            this.m_AddVertexButton.Name = "m_AddVertexButton";
            this.m_AddVertexButton.Size = new Size(131, 23);
            this.m_AddVertexButton.TabIndex = 3;
            this.m_AddVertexButton.Text = "Add Vertex";
            this.m_AddVertexButton.UseVisualStyleBackColor = true;
            this.m_AddVertexButton.Click += new EventHandler(this.OnAddVertexButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = DialogResult.Cancel;
            this.m_CancelButton.Location = new Point(205, 170);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new Size(76, 23);
            this.m_CancelButton.TabIndex = 9;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new EventHandler(this.OnCancelButtonClick);
            // 
            // m_ApplyButton
            // 
            this.m_ApplyButton.Location = new Point(124, 170);
            this.m_ApplyButton.Name = "m_ApplyButton";
            this.m_ApplyButton.Size = new Size(75, 23);
            this.m_ApplyButton.TabIndex = 8;
            this.m_ApplyButton.Text = "&Apply";
            this.m_ApplyButton.UseVisualStyleBackColor = true;
            this.m_ApplyButton.Click += new EventHandler(this.OnApplyButtonClick);
            // 
            // m_RotateButton
            // 
            this.m_RotateButton.Location = new Point(149, 60);
            this.m_RotateButton.Name = "m_RotateButton";
            this.m_RotateButton.Size = new Size(132, 23);
            this.m_RotateButton.TabIndex = 2;
            this.m_RotateButton.Text = "&Rotate";
            this.m_RotateButton.UseVisualStyleBackColor = true;
            this.m_RotateButton.Click += new EventHandler(this.OnRotateButtonClick);
            // 
            // m_MoveButton
            // 
            this.m_MoveButton.Location = new Point(11, 60);
            this.m_MoveButton.Name = "m_MoveButton";
            this.m_MoveButton.Size = new Size(132, 23);
            this.m_MoveButton.TabIndex = 1;
            this.m_MoveButton.Text = "&Move";
            this.m_MoveButton.UseVisualStyleBackColor = true;
            this.m_MoveButton.Click += new EventHandler(this.OnMoveButtonClick);
            // 
            // m_ShowAffectedPointsCheckBox
            // 
            this.m_ShowAffectedPointsCheckBox.AutoSize = true;
            this.m_ShowAffectedPointsCheckBox.Location = new Point(12, 147);
            this.m_ShowAffectedPointsCheckBox.Name = "m_ShowAffectedPointsCheckBox";
            this.m_ShowAffectedPointsCheckBox.Size = new Size(134, 17);
            this.m_ShowAffectedPointsCheckBox.TabIndex = 7;
            this.m_ShowAffectedPointsCheckBox.Text = "Show Affected Point(s)";
            this.m_ShowAffectedPointsCheckBox.UseVisualStyleBackColor = true;
            // 
            // ModifySitePointWipeoutComponentForm
            // 
            this.AcceptButton = this.m_ApplyButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new Size(292, 205);
            this.Controls.Add(this.m_ShowAffectedPointsCheckBox);
            this.Controls.Add(this.m_ChangeViewScaleButton);
            this.Controls.Add(this.m_MessageTextBox);
            this.Controls.Add(this.m_DeleteButton);
            this.Controls.Add(this.m_DeleteVertexButton);
            this.Controls.Add(this.m_AddVertexButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_ApplyButton);
            this.Controls.Add(this.m_RotateButton);
            this.Controls.Add(this.m_MoveButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ModifySitePointWipeoutComponentForm";
            this.Text = "Modify Site Component";
            this.FormClosing += new FormClosingEventHandler(this.OnModifySiteComponentClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
