/*
 * Shows a fixed-size dialog that lets the user pick one edit operation for a parking lot site
 * component, or apply or cancel. Each edit button records its choice in m_PerformAction, sets
 * DialogResult to Retry and closes, so the caller checks DialogResult first and reads
 * PerformAction when it is Retry. Apply closes with OK; the Cancel button and ESC close with
 * Cancel, and Enter triggers Apply because it is the accept button. The window position is
 * restored when the form is built and stored again in the FormClosing handler, so the dialog
 * reopens where it was left.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DraviLix
{
    /// <summary>
    /// Modify site parking lot component form class
    /// </summary>
    public class ModifySiteParkingLotComponentForm : BaseDialog
    {
        // MEMBER VARIABLES

        #region member variables
		private SiteAlignmentAction m_PerformAction;
        #endregion

        // CONTROLS

        #region controls
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each edit button is wired in InitializeComponent to a handler that sets one
        /// SiteAlignmentAction; tab order runs Move, Rotate, Add Vertex, Delete Vertex, Change
        /// Elevation, Change Type, Add Breakline, Delete Breakline, Delete, Change View Scale, then
        /// Apply and Cancel.
        /// </summary>
        private Button m_MoveButton;
        private Button m_RotateButton;
        /// <summary>
        /// Cancel is the form's CancelButton, so ESC clicks it, and it also carries
        /// DialogResult.Cancel on the button itself.
        /// </summary>
        private Button m_CancelButton;
        private Button m_ApplyButton;
        private Button m_ChangeElevationButton;
        private Button m_AddVertexButton;
        private Button m_DeleteVertexButton;
        private Button m_DeleteButton;
        private Button m_ChangeTypeButton;
        /// <summary>
        /// Borderless multi-line text box with the control background colour, used as a label;
        /// TabStop is off so keyboard focus skips it.
        /// </summary>
        private TextBox m_MessageTextBox;
        private Button m_DeleteBreaklineButton;
        private Button m_AddBreaklineButton;
        private Button m_ChangeViewScaleButton;
        #endregion

        // CONSTRUCTOR

        #region constructor
		/// <summary>
		/// A public constructor. It creates a Modify Site Component form and sets the 
		/// localized texts of the user interface. 
		/// </summary>
        public ModifySiteParkingLotComponentForm()
        {
            // InitializeComponent must run first because it creates every control; the text
            // assignments below would hit null fields otherwise.
            InitializeComponent();
            // Localized strings from EPShared.LocalRM replace the English captions set at design
            // time in InitializeComponent.
            Text = EPShared.LocalRM.GetString("ModifyParkingLotDialog");
			m_MessageTextBox.Text = EPShared.LocalRM.GetString("ModifySiteComponentInformationDialog");
			m_MoveButton.Text = EPShared.LocalRM.GetString("AMP_MoveDialog");
			m_RotateButton.Text = EPShared.LocalRM.GetString("AMP_RotateDialog");
			m_AddVertexButton.Text = EPShared.LocalRM.GetString("Add_AMP_VertexDialog");
			m_DeleteVertexButton.Text = EPShared.LocalRM.GetString("D_AMP_eleteVertexDialog");
			m_ChangeElevationButton.Text = EPShared.LocalRM.GetString("AMP_ChangeElevationDialog");
			m_ChangeTypeButton.Text = EPShared.LocalRM.GetString("C_AMP_hangeTypeDialog");
			m_AddBreaklineButton.Text = EPShared.LocalRM.GetString("Add_AMP_BreaklineDialog");
			m_DeleteBreaklineButton.Text = EPShared.LocalRM.GetString("De_AMP_leteBreaklineDialog");
			m_DeleteButton.Text = EPShared.LocalRM.GetString("AMP_DeleteDialog");
			m_ChangeViewScaleButton.Text = EPShared.LocalRM.GetString("ChangeView_AMP_ScaleDialog");
			m_ApplyButton.Text = EPShared.LocalRM.GetString("AMP_ApplyDialog");
			m_CancelButton.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
			this.ContextualHelpID = "HID_SDparkinglotModify";
            // Runs after all controls exist so the restored position applies to the fully built
            // form.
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
			// redraw dialog boxes at the privious position
			GetDialogPosition();
		}  

		/// <summary>
		/// Function that handles the Move button click event
		/// </summary>
		private void OnMoveButtonClick(System.Object sender, System.EventArgs e)
		{
			// PerformAction keeps this value after the form closes, so the caller can read it once
			// the dialog returns Retry.
			m_PerformAction = SiteAlignmentAction.Move;
			// Retry, not OK, marks that an edit operation was chosen rather than applied or
			// cancelled.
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
		/// Function that handles the Change Elevation button click event
		/// </summary>
		private void OnChangeElevationButtonClick(System.Object sender, System.EventArgs e)
		{
			// The Change Elevation button maps to ChangeElevationGrade.
			m_PerformAction = SiteAlignmentAction.ChangeElevationGrade;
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
		/// Function that handles the Change Type button click event
		/// </summary>
		private void OnChangeTypeButtonClick(System.Object sender, System.EventArgs e)
		{
			m_PerformAction = SiteAlignmentAction.ChangeType;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Add Breakline button click event
		/// </summary>
		private void OnAddBreaklineButtonClick(System.Object sender, System.EventArgs e)
		{
            m_PerformAction = SiteAlignmentAction.AddBreakline;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Delete Breakline button click event
		/// </summary>
		private void OnDeleteBreaklineButtonClick(System.Object sender, System.EventArgs e)
		{
            m_PerformAction = SiteAlignmentAction.DeleteBreakline;
			this.DialogResult = DialogResult.Retry;		           
			// close the dialog
			this.Close();
		}

		/// <summary>
		/// Function that handles the Apply button click event
		/// </summary>
        private void OnApplyButtonClick(System.Object sender, System.EventArgs e)
        {
			// Apply leaves m_PerformAction untouched, so after OK it holds its previous value, the
			// enum default on a new instance.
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
            // Cancel also leaves m_PerformAction untouched; only the Retry path sets it.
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
				// Meaningful only when the dialog closed with DialogResult.Retry; after OK or
				// Cancel it returns whatever was stored before.
				return m_PerformAction;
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
            // The container is disposed only on an explicit Dispose call, not from a finalizer,
            // and only if it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base call releases the form itself and its child controls.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create and lay out the controls of the form
        /// </summary>
        private void InitializeComponent()
        {
            this.m_MoveButton = new Button();
            this.m_RotateButton = new Button();
            this.m_CancelButton = new Button();
            this.m_ApplyButton = new Button();
            this.m_ChangeElevationButton = new Button();
            this.m_AddVertexButton = new Button();
            this.m_DeleteVertexButton = new Button();
            this.m_DeleteButton = new Button();
            this.m_ChangeTypeButton = new Button();
            this.m_MessageTextBox = new TextBox();
            this.m_DeleteBreaklineButton = new Button();
            this.m_AddBreaklineButton = new Button();
            this.m_ChangeViewScaleButton = new Button();
            this.SuspendLayout();
            // 
            // m_MoveButton
            // 
            this.m_MoveButton.Location = new Point(12, 59);
            this.m_MoveButton.Name = "m_MoveButton";
            this.m_MoveButton.Size = new Size(132, 23);
            this.m_MoveButton.TabIndex = 1;
            this.m_MoveButton.Text = "&Move";
            this.m_MoveButton.UseVisualStyleBackColor = true;
            this.m_MoveButton.Click += new EventHandler(this.OnMoveButtonClick);
            // 
            // m_RotateButton
            // 
            this.m_RotateButton.Location = new Point(150, 59);
            this.m_RotateButton.Name = "m_RotateButton";
            this.m_RotateButton.Size = new Size(132, 23);
            this.m_RotateButton.TabIndex = 2;
            this.m_RotateButton.Text = "&Rotate";
            this.m_RotateButton.UseVisualStyleBackColor = true;
            this.m_RotateButton.Click += new EventHandler(this.OnRotateButtonClick);
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.DialogResult = DialogResult.Cancel;
            this.m_CancelButton.Location = new Point(206, 204);
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new Size(76, 23);
            this.m_CancelButton.TabIndex = 12;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new EventHandler(this.OnCancelButtonClick);
            // 
            // m_ApplyButton
            // 
            this.m_ApplyButton.Location = new Point(125, 204);
            this.m_ApplyButton.Name = "m_ApplyButton";
            this.m_ApplyButton.Size = new Size(75, 23);
            this.m_ApplyButton.TabIndex = 11;
            this.m_ApplyButton.Text = "&Apply";
            this.m_ApplyButton.UseVisualStyleBackColor = true;
            this.m_ApplyButton.Click += new EventHandler(this.OnApplyButtonClick);
            // 
            // m_ChangeElevationButton
            // 
            this.m_ChangeElevationButton.Location = new Point(12, 117);
            this.m_ChangeElevationButton.Name = "m_ChangeElevationButton";
            this.m_ChangeElevationButton.Size = new Size(132, 23);
            this.m_ChangeElevationButton.TabIndex = 5;
            this.m_ChangeElevationButton.Text = "Change Elevation";
            this.m_ChangeElevationButton.UseVisualStyleBackColor = true;
            this.m_ChangeElevationButton.Click += new EventHandler(this.OnChangeElevationButtonClick);
            // 
            // m_AddVertexButton
            // 
            this.m_AddVertexButton.Location = new Point(13, 88);
            this.m_AddVertexButton.Name = "m_AddVertexButton";
            this.m_AddVertexButton.Size = new Size(131, 23);
            this.m_AddVertexButton.TabIndex = 3;
            this.m_AddVertexButton.Text = "Add Vertex";
            this.m_AddVertexButton.UseVisualStyleBackColor = true;
            this.m_AddVertexButton.Click += new EventHandler(this.OnAddVertexButtonClick);
            // 
            // m_DeleteVertexButton
            // 
            this.m_DeleteVertexButton.Location = new Point(150, 88);
            this.m_DeleteVertexButton.Name = "m_DeleteVertexButton";
            this.m_DeleteVertexButton.Size = new Size(132, 23);
            this.m_DeleteVertexButton.TabIndex = 4;
            this.m_DeleteVertexButton.Text = "Delete Vertex";
            this.m_DeleteVertexButton.UseVisualStyleBackColor = true;
            this.m_DeleteVertexButton.Click += new EventHandler(this.OnDeleteVertexButtonClick);
            // 
            // m_DeleteButton
            // 
            this.m_DeleteButton.Location = new Point(13, 175);
            this.m_DeleteButton.Name = "m_DeleteButton";
            this.m_DeleteButton.Size = new Size(131, 23);
            this.m_DeleteButton.TabIndex = 9;
            this.m_DeleteButton.Text = "Delete";
            this.m_DeleteButton.UseVisualStyleBackColor = true;
            this.m_DeleteButton.Click += new EventHandler(this.OnDeleteButtonClick);
            // 
            // m_ChangeTypeButton
            // 
            this.m_ChangeTypeButton.Location = new Point(150, 117);
            this.m_ChangeTypeButton.Name = "m_ChangeTypeButton";
            this.m_ChangeTypeButton.Size = new Size(132, 23);
            this.m_ChangeTypeButton.TabIndex = 6;
            this.m_ChangeTypeButton.Text = "Change Type";
            this.m_ChangeTypeButton.UseVisualStyleBackColor = true;
            this.m_ChangeTypeButton.Click += new EventHandler(this.OnChangeTypeButtonClick);
            // 
            // m_MessageTextBox
            // 
            this.m_MessageTextBox.BackColor = SystemColors.Control;
            this.m_MessageTextBox.BorderStyle = BorderStyle.None;
            this.m_MessageTextBox.Location = new Point(13, 11);
            this.m_MessageTextBox.Multiline = true;
            this.m_MessageTextBox.Name = "m_MessageTextBox";
            this.m_MessageTextBox.Size = new Size(269, 42);
            this.m_MessageTextBox.TabIndex = 0;
            this.m_MessageTextBox.TabStop = false;
            this.m_MessageTextBox.Text = "Please select the edit type you want to do. Press ESC or right-click and Cancel to complete the action.";
            // 
            // m_DeleteBreaklineButton
            // 
            this.m_DeleteBreaklineButton.Location = new Point(150, 146);
            this.m_DeleteBreaklineButton.Name = "m_DeleteBreaklineButton";
            this.m_DeleteBreaklineButton.Size = new Size(132, 23);
            this.m_DeleteBreaklineButton.TabIndex = 8;
            this.m_DeleteBreaklineButton.Text = "Delete Breakline";
            this.m_DeleteBreaklineButton.UseVisualStyleBackColor = true;
            this.m_DeleteBreaklineButton.Click += new EventHandler(this.OnDeleteBreaklineButtonClick);
            // 
            // m_AddBreaklineButton
            // 
            this.m_AddBreaklineButton.Location = new Point(12, 146);
            this.m_AddBreaklineButton.Name = "m_AddBreaklineButton";
            this.m_AddBreaklineButton.Size = new Size(132, 23);
            this.m_AddBreaklineButton.TabIndex = 7;
            this.m_AddBreaklineButton.Text = "Add Breakline";
            this.m_AddBreaklineButton.UseVisualStyleBackColor = true;
            this.m_AddBreaklineButton.Click += new EventHandler(this.OnAddBreaklineButtonClick);
            // 
            // m_ChangeViewScaleButton
            // 
            this.m_ChangeViewScaleButton.Location = new Point(150, 175);
            this.m_ChangeViewScaleButton.Name = "m_ChangeViewScaleButton";
            this.m_ChangeViewScaleButton.Size = new Size(132, 23);
            this.m_ChangeViewScaleButton.TabIndex = 10;
            this.m_ChangeViewScaleButton.Text = "Change View Scale";
            this.m_ChangeViewScaleButton.UseVisualStyleBackColor = true;
            this.m_ChangeViewScaleButton.Click += new EventHandler(this.OnChangeViewScaleButtonClick);
            // 
            // ModifySiteParkingLotComponentForm
            // 
            this.AcceptButton = this.m_ApplyButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_CancelButton;
            this.ClientSize = new Size(294, 239);
            this.Controls.Add(this.m_ChangeViewScaleButton);
            this.Controls.Add(this.m_DeleteBreaklineButton);
            this.Controls.Add(this.m_AddBreaklineButton);
            this.Controls.Add(this.m_MessageTextBox);
            this.Controls.Add(this.m_ChangeTypeButton);
            this.Controls.Add(this.m_DeleteButton);
            this.Controls.Add(this.m_DeleteVertexButton);
            this.Controls.Add(this.m_AddVertexButton);
            this.Controls.Add(this.m_ChangeElevationButton);
            this.Controls.Add(this.m_CancelButton);
            this.Controls.Add(this.m_ApplyButton);
            this.Controls.Add(this.m_RotateButton);
            this.Controls.Add(this.m_MoveButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ModifySiteParkingLotComponentForm";
            this.Text = "Modify Site Component";
            this.FormClosing += new FormClosingEventHandler(this.OnModifySiteComponentClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
