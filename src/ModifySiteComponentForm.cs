/*
 * A modal dialog for choosing how to edit one site component. The constructor sets the caption and
 * help topic from the component type, then replaces the designer's button and message texts with
 * localized strings. Each edit button stores its SiteAlignmentAction and closes the dialog with
 * Retry. Apply closes with OK and Cancel closes with Cancel, and neither of them touches the
 * stored action. The caller checks DialogResult first and reads PerformAction only after Retry.
 * GetDialogPosition runs once during construction, and SetDialogPosition runs from the FormClosing
 * handler however the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace DraviLix
{
   /// <summary>
   /// Summary description for ModifySiteComponentForm.
   /// </summary>
   public class ModifySiteComponentForm : BaseDialog
   {
        #region Private Members

      /// <summary>
      /// The edit chosen by the last edit button pressed. After Apply or Cancel it still holds an
      /// earlier choice, or the enum's default if no edit button was pressed on this instance, so
      /// it only has meaning when DialogResult is Retry.
      /// </summary>
      private SiteAlignmentAction m_PerformAction;
      /// <summary>
      /// Disposed in Dispose when it is non-null.
      /// </summary>
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Button m_MoveButton;
      private System.Windows.Forms.Button m_RotateButton;
      private System.Windows.Forms.Button m_CancelButton;
      private System.Windows.Forms.Button m_ApplyButton;
      private System.Windows.Forms.Button m_ChangeElevationButton;
      private System.Windows.Forms.Button m_AddVertexButton;
      private System.Windows.Forms.Button m_DeleteVertexButton;
      private System.Windows.Forms.Button m_DeleteButton;
      private System.Windows.Forms.Button m_ChangeTypeButton;
      private System.Windows.Forms.TextBox m_MessageTextBox;
      private System.Windows.Forms.Button m_ChangeViewScaleButton;

        #endregion

        #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public ModifySiteComponentForm( IxnelixID _CurrType )
      {
         // Required for Windows Form Designer support
         InitializeComponent();

         // Any IxnelixID value not listed here keeps the designer caption "Modify Site Component"
         // and leaves ContextualHelpID as BaseDialog sets it.
         switch( _CurrType )
         {
            // Each case sets a localized caption and a help topic for one component type; for
            // example, Street gives the "ModifyStreetDialog" caption and the "HID_SDstreetModify"
            // topic.
            case IxnelixID.SoftTerrain:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifySoftTerrainDialog" );
                  ContextualHelpID = "HID_SDsoftTerrainModify";
               } break;
            case IxnelixID.Sidewalk:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifySidewalkDialog" );
                  ContextualHelpID = "HID_SDsidewalkModify";
               } break;
            case IxnelixID.Street:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifyStreetDialog" );
                  ContextualHelpID = "HID_SDstreetModify";
               } break;
            case IxnelixID.ParkingLot:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifyParkingLotDialog" );
                  ContextualHelpID = "HID_SDparkinglotModify";
               } break;
            case IxnelixID.Curb:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifyCurbDialog" );
                  ContextualHelpID = "HID_SDcurbModify";
               } break;
            // Steps sets only the caption, so ContextualHelpID keeps the value BaseDialog gave it.
            case IxnelixID.Steps:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifyStepsDialog" );
               } break;
            case IxnelixID.RetainingWall:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifyRetainingWallDialog" );
                  ContextualHelpID = "HID_SDretainingWallModify";
               } break;
            case IxnelixID.FeatureLine:
               {
                  this.Text = EPShared.LocalRM.GetString( "ModifyFeatureLineDialog" );
                  ContextualHelpID = "HID_SDfeatureLineModify";
               } break;
         }

         // These localized strings overwrite the texts set in InitializeComponent, so this step
         // must come after it and before the form is shown.
         m_MessageTextBox.Text = EPShared.LocalRM.GetString( "ModifySiteComponentInformationDialog" );
         m_MoveButton.Text = EPShared.LocalRM.GetString( "AMP_MoveDialog" );
         m_RotateButton.Text = EPShared.LocalRM.GetString( "AMP_RotateDialog" );
         m_AddVertexButton.Text = EPShared.LocalRM.GetString( "Add_AMP_VertexDialog" );
         m_DeleteVertexButton.Text = EPShared.LocalRM.GetString( "D_AMP_eleteVertexDialog" );
         m_ChangeElevationButton.Text = EPShared.LocalRM.GetString( "AMP_ChangeElevationDialog" );
                  
         // For FeatureLine the same button gets a different label, but its handler still stores
         // SiteAlignmentAction.ChangeType, so the caller must read that action according to the
         // component type.
         if( _CurrType != IxnelixID.FeatureLine )
                 m_ChangeTypeButton.Text = EPShared.LocalRM.GetString( "C_AMP_hangeTypeDialog" );
         else
                 m_ChangeTypeButton.Text = EPShared.LocalRM.GetString( "C_AMP_hangeIntervalDialog" );

         m_DeleteButton.Text = EPShared.LocalRM.GetString( "AMP_DeleteDialog" );
         m_ChangeViewScaleButton.Text = EPShared.LocalRM.GetString( "ChangeView_AMP_ScaleDialog" );
         m_ApplyButton.Text = EPShared.LocalRM.GetString( "AMP_ApplyDialog" );
         m_CancelButton.Text = EPShared.LocalRM.GetString( "AMP_CancelDialog" );

         // Called last so that all captions and texts are set before the saved position is
         // applied.
         InitializeControls();
      }

        #endregion

        #region Private Methods

        /// <summary>
        /// Initialize the Contols
        /// </summary>
        private void InitializeControls()
        {
         // Uses the inherited BaseDialog position logic; SetDialogPosition in the closing handler
         // is its counterpart.
         GetDialogPosition();
        }

      /// <summary>
      /// Close dialog with a result of retry
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnMoveButtonClick( object sender, System.EventArgs e )
      {
         // Retry marks a choice that needs more work from the caller, as opposed to OK (finish) or
         // Cancel (abandon); the caller tells the edits apart through PerformAction.
         m_PerformAction = SiteAlignmentAction.Move;
         DialogResult = DialogResult.Retry;
         // Closing goes through FormClosing, so the position is stored before the caller gets the
         // result.
         Close();
      }

      /// <summary>
      /// Close dialog with a result of retry
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      private void OnRotateButtonClick( object sender, System.EventArgs e )
      {
         // Same pattern as Move: store the action, return Retry, close.
         m_PerformAction = SiteAlignmentAction.Rotate;
         DialogResult = DialogResult.Retry;
         Close();
      }

        /// <summary>
        /// Close dialog with a result of retry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChangeElevationButtonClick(Object sender, EventArgs e)
        {
            // The stored action is ChangeElevationGrade, not a plain elevation value, so the
            // caller must match on that member.
            m_PerformAction = SiteAlignmentAction.ChangeElevationGrade;
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Close dialog with a result of retry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAddVertexButtonClick(Object sender, EventArgs e)
        {
            // Same pattern as Move: the action is AddVertex and the result is Retry.
            m_PerformAction = SiteAlignmentAction.AddVertex;
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Close dialog with a result of retry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteVertexButtonClick(Object sender, EventArgs e)
        {
            // Same pattern as Move: the action is DeleteVertex and the result is Retry.
            m_PerformAction = SiteAlignmentAction.DeleteVertex;
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Close dialog with a result of retry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnDeleteButtonClick(Object sender, EventArgs e)
        {
            // Deletes the whole component rather than a vertex, but it still returns Retry, so the
            // caller decides what follows the delete.
            m_PerformAction = SiteAlignmentAction.Delete;
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Close dialog with a result of retry
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void OnChangeTypeButtonClick(Object sender, EventArgs e)
        {
            // Handles both the "change type" and the "change interval" label that the constructor
            // chooses, and it stores ChangeType in both cases.
            m_PerformAction = SiteAlignmentAction.ChangeType;
            DialogResult = DialogResult.Retry;
            Close();
        }

        /// <summary>
        /// Close dialog with a result of OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnApplyButtonClick(Object sender, EventArgs e)
        {
            // OK leaves m_PerformAction as it was, so an earlier choice from this instance can
            // still be read but should not be acted on. The form's AcceptButton also points here,
            // so pressing Enter gives OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Close dialog with a result of Cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCancelButtonClick(Object sender, EventArgs e)
        {
            // The designer also sets this button's DialogResult to Cancel and makes it the form's
            // CancelButton, so Esc and a click both end with Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Store dialog position on close
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnModifySiteComponentClosing(Object sender, FormClosingEventArgs e)
        {
            // Runs on every way of closing, including the title bar close box, so the position is
            // saved even when no button handler ran.
            SetDialogPosition();
        }

        /// <summary>
        /// Close dialog with a result of retry
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChangeViewScaleButtonClick(Object sender, EventArgs e)
        {
            // Same pattern as Move: the action is ChangeViewScale and the result is Retry.
            m_PerformAction = SiteAlignmentAction.ChangeViewScale;
            DialogResult = DialogResult.Retry;
            Close();
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing)
            {
               if (components != null)
               {
                  components.Dispose();
               }
            }
            // Always called, so BaseDialog and Form free their own resources in both paths.
            base.Dispose(disposing);
        }
        
        #endregion

        #region Public Properties

      /// <summary>
      /// Returns the action to perform the selection
      /// </summary>
      public SiteAlignmentAction PerformAction
      {
         // Read-only, so only the button handlers can set the action.
         get { return m_PerformAction; }
      }
        #endregion

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.m_MoveButton = new System.Windows.Forms.Button();
         this.m_RotateButton = new System.Windows.Forms.Button();
         this.m_CancelButton = new System.Windows.Forms.Button();
         this.m_ApplyButton = new System.Windows.Forms.Button();
         this.m_ChangeElevationButton = new System.Windows.Forms.Button();
         this.m_AddVertexButton = new System.Windows.Forms.Button();
         this.m_DeleteVertexButton = new System.Windows.Forms.Button();
         this.m_DeleteButton = new System.Windows.Forms.Button();
         this.m_ChangeTypeButton = new System.Windows.Forms.Button();
         this.m_MessageTextBox = new System.Windows.Forms.TextBox();
         this.m_ChangeViewScaleButton = new System.Windows.Forms.Button();
         this.SuspendLayout();
         // 
         // m_MoveButton
         // 
         this.m_MoveButton.Location = new System.Drawing.Point(12, 59);
         this.m_MoveButton.Name = "m_MoveButton";
         this.m_MoveButton.Size = new System.Drawing.Size(132, 23);
         this.m_MoveButton.TabIndex = 1;
         this.m_MoveButton.Text = "&Move";
         this.m_MoveButton.UseVisualStyleBackColor = true;
         this.m_MoveButton.Click += new System.EventHandler(this.OnMoveButtonClick);
         // 
         // m_RotateButton
         // 
         this.m_RotateButton.Location = new System.Drawing.Point(150, 59);
         this.m_RotateButton.Name = "m_RotateButton";
         this.m_RotateButton.Size = new System.Drawing.Size(132, 23);
         this.m_RotateButton.TabIndex = 2;
         this.m_RotateButton.Text = "&Rotate";
         this.m_RotateButton.UseVisualStyleBackColor = true;
         this.m_RotateButton.Click += new System.EventHandler(this.OnRotateButtonClick);
         // 
         // m_CancelButton
         // 
         this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.m_CancelButton.Location = new System.Drawing.Point(206, 175);
         this.m_CancelButton.Name = "m_CancelButton";
         this.m_CancelButton.Size = new System.Drawing.Size(76, 23);
         this.m_CancelButton.TabIndex = 10;
         this.m_CancelButton.Text = "&Cancel";
         this.m_CancelButton.UseVisualStyleBackColor = true;
         this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
         // 
         // m_ApplyButton
         // 
         this.m_ApplyButton.Location = new System.Drawing.Point(125, 175);
         this.m_ApplyButton.Name = "m_ApplyButton";
         this.m_ApplyButton.Size = new System.Drawing.Size(75, 23);
         this.m_ApplyButton.TabIndex = 9;
         this.m_ApplyButton.Text = "&Apply";
         this.m_ApplyButton.UseVisualStyleBackColor = true;
         this.m_ApplyButton.Click += new System.EventHandler(this.OnApplyButtonClick);
         // 
         // m_ChangeElevationButton
         // 
         this.m_ChangeElevationButton.Location = new System.Drawing.Point(12, 117);
         this.m_ChangeElevationButton.Name = "m_ChangeElevationButton";
         this.m_ChangeElevationButton.Size = new System.Drawing.Size(132, 23);
         this.m_ChangeElevationButton.TabIndex = 5;
         this.m_ChangeElevationButton.Text = "Change Elevation";
         this.m_ChangeElevationButton.UseVisualStyleBackColor = true;
         this.m_ChangeElevationButton.Click += new System.EventHandler(this.OnChangeElevationButtonClick);
         // 
         // m_AddVertexButton
         // 
         this.m_AddVertexButton.Location = new System.Drawing.Point(13, 88);
         this.m_AddVertexButton.Name = "m_AddVertexButton";
         this.m_AddVertexButton.Size = new System.Drawing.Size(131, 23);
         this.m_AddVertexButton.TabIndex = 3;
         this.m_AddVertexButton.Text = "Add Vertex";
         this.m_AddVertexButton.UseVisualStyleBackColor = true;
         this.m_AddVertexButton.Click += new System.EventHandler(this.OnAddVertexButtonClick);
         // 
         // m_DeleteVertexButton
         // 
         this.m_DeleteVertexButton.Location = new System.Drawing.Point(150, 88);
         this.m_DeleteVertexButton.Name = "m_DeleteVertexButton";
         this.m_DeleteVertexButton.Size = new System.Drawing.Size(132, 23);
         this.m_DeleteVertexButton.TabIndex = 4;
         this.m_DeleteVertexButton.Text = "Delete Vertex";
         this.m_DeleteVertexButton.UseVisualStyleBackColor = true;
         this.m_DeleteVertexButton.Click += new System.EventHandler(this.OnDeleteVertexButtonClick);
         // 
         // m_DeleteButton
         // 
         this.m_DeleteButton.Location = new System.Drawing.Point(13, 146);
         this.m_DeleteButton.Name = "m_DeleteButton";
         this.m_DeleteButton.Size = new System.Drawing.Size(131, 23);
         this.m_DeleteButton.TabIndex = 7;
         this.m_DeleteButton.Text = "Delete";
         this.m_DeleteButton.UseVisualStyleBackColor = true;
         this.m_DeleteButton.Click += new System.EventHandler(this.OnDeleteButtonClick);
         // 
         // m_ChangeTypeButton
         // 
         this.m_ChangeTypeButton.Location = new System.Drawing.Point(150, 117);
         this.m_ChangeTypeButton.Name = "m_ChangeTypeButton";
         this.m_ChangeTypeButton.Size = new System.Drawing.Size(132, 23);
         this.m_ChangeTypeButton.TabIndex = 6;
         this.m_ChangeTypeButton.Text = "Change Type";
         this.m_ChangeTypeButton.UseVisualStyleBackColor = true;
         this.m_ChangeTypeButton.Click += new System.EventHandler(this.OnChangeTypeButtonClick);
         // 
         // m_MessageTextBox
         // 
         this.m_MessageTextBox.BackColor = System.Drawing.SystemColors.Control;
         this.m_MessageTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.m_MessageTextBox.Location = new System.Drawing.Point(13, 11);
         this.m_MessageTextBox.Multiline = true;
         this.m_MessageTextBox.Name = "m_MessageTextBox";
         this.m_MessageTextBox.Size = new System.Drawing.Size(269, 42);
         this.m_MessageTextBox.TabIndex = 0;
         this.m_MessageTextBox.TabStop = false;
         this.m_MessageTextBox.Text = "Please select the edit type you want to do. Press ESC or right-click and Cancel t" +
    "o complete the action.";
         // 
         // m_ChangeViewScaleButton
         // 
         this.m_ChangeViewScaleButton.Location = new System.Drawing.Point(150, 146);
         this.m_ChangeViewScaleButton.Name = "m_ChangeViewScaleButton";
         this.m_ChangeViewScaleButton.Size = new System.Drawing.Size(132, 23);
         this.m_ChangeViewScaleButton.TabIndex = 8;
         this.m_ChangeViewScaleButton.Text = "Change View Scale";
         this.m_ChangeViewScaleButton.UseVisualStyleBackColor = true;
         this.m_ChangeViewScaleButton.Click += new System.EventHandler(this.OnChangeViewScaleButtonClick);
         // 
         // ModifySiteComponentForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(294, 210);
         this.Controls.Add(this.m_ChangeViewScaleButton);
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
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name = "ModifySiteComponentForm";
         this.Text = "Modify Site Component";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnModifySiteComponentClosing);
         this.ResumeLayout(false);
         this.PerformLayout();
         this.AcceptButton = this.m_ApplyButton;
         this.CancelButton = this.m_CancelButton;

      }
      #endregion
   }
}
