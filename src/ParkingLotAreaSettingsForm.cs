/*
 * Holds a Windows Forms dialog that edits parking lot area settings: a row spacing option, one of
 * two spacing lengths, bi-directional aisles and a number of rows. The constructor builds the
 * controls, replaces their captions with localized strings, reads the document's length format
 * options and fills the option combo. The two length boxes sit at the same spot, and the combo's
 * index decides which one is visible. Each length box reparses its text and rewrites it in the
 * document's display format when it loses focus or gets Return. OK saves every value that parses
 * into ApplicationUtility.Settings, then closes the dialog.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using static DraviLix.EPShared;

namespace DraviLix
{
   /// <summary>
   /// Summary description for ParkingLotAreaSettings.
   /// </summary>
   public class ParkingLotAreaSettingsForm : BaseDialog
   {
      // The displayed text from the controls on this form should be stored and read from
      // these controls rather than stroing values and having a central place to update
      // the values which is error-prone.

      #region Class member variables

      // Various category/UnitType variables.
      private Units m_Units;
      /// <summary>
      /// Passed as the unit type when the two Format methods parse length text; SaveSettings passes
      /// UnitType.UT_Length directly instead.
      /// </summary>
      private const UnitType m_LengthUnitType = UnitType.UT_Length;
      private const UnitType m_SlopeUnitType = UnitType.UT_Slope;
      private const UnitType m_AngularUnitType = UnitType.UT_Angle;

      // Database variables.
      private Document m_Document;
      /// <summary>
      /// Read once in the constructor. Its DisplayUnits and Accuracy decide how a reformatted
      /// length is written back into a box.
      /// </summary>
      private FormatOptions m_LengthFormatOptions;

      // Revit-specific uneditable values from the document
      private DisplayUnit m_DisplayUnitSystem;
      /// <summary>
      /// Becomes UST_NONE when reading the symbol throws, so reformatted lengths then carry that
      /// symbol type.
      /// </summary>
      private UnitSymbolType m_LengthUnitSymbolType;
      private DecimalSymbol m_DecimalSymbolType;
      
      private System.ComponentModel.IContainer components;
      /// <summary>
      /// Shares location (231, 20) with the centerline box; the combo handler shows only one of the
      /// two.
      /// </summary>
      private System.Windows.Forms.TextBox m_AisleWidthTextBox;
      private System.Windows.Forms.GroupBox m_RowSpacingGroupBox;
      private System.Windows.Forms.ComboBox m_RowSpacingOptionsComboBox;
      private System.Windows.Forms.Label m_ParkingFamilyLabel;
      private System.Windows.Forms.CheckBox m_BiDirectionalAislesCheckBox;
      private System.Windows.Forms.TextBox m_DistanceBetweenCenterlinesTextBox;
      private System.Windows.Forms.Button m_OKButton;
      private System.Windows.Forms.Button m_CancelButton;
      private System.Windows.Forms.TextBox m_ParkingNumberOfRowsTextBox;
      private Label m_ParkingNumberOfRowsLabel;
      #endregion Class member variables

      #region Constructors

      /// <summary>
      /// InitializeComponent must run first, because the localized captions and the combo items are
      /// set on controls that it creates.
      /// </summary>
      public ParkingLotAreaSettingsForm( Document _Document )
      {
         InitializeComponent();
         
         // Name
         Text = LocalRM.GetString( "ParkingLotAreaSettingsDialog" );

         m_RowSpacingGroupBox.Text = LocalRM.GetString( "RowSpacingDialog" );
         m_ParkingNumberOfRowsLabel.Text =LocalRM.GetString("AMP_NumberOfRowsDialog");
         m_BiDirectionalAislesCheckBox.Text = LocalRM.GetString("AMP_UseBiDirectionalAislesDialog");
         m_OKButton.Text = LocalRM.GetString("AMP_OKDialog");
         m_CancelButton.Text = LocalRM.GetString("AMP_CancelDialog");

         m_Document = _Document;

         m_DisplayUnitSystem = m_Document.DisplayUnitSystem;
         // Read before the try block below, which depends on this object to get the unit symbol.
         m_LengthFormatOptions = m_Document.GetUnits().GetFormatOptions(UnitType.UT_Length);
         m_Units = m_Document.GetUnits();

         // Reading UnitSymbol can raise Revit's InvalidOperationException; the catch keeps
         // construction going with a fallback.
         try
         {
            m_LengthUnitSymbolType = m_LengthFormatOptions.UnitSymbol;
         }
         catch (Autodesk.Revit.Exceptions.InvalidOperationException)
         {
            m_LengthUnitSymbolType = UnitSymbolType.UST_NONE;
         }

         m_DecimalSymbolType = m_Document.GetUnits().DecimalSymbol;
         
         // Options combo box
         m_RowSpacingOptionsComboBox.Items.Add(LocalRM.GetString("DistBetweenLinesString"));
         // Item order is relied on elsewhere: index 0 means distance between centerlines and index
         // 1 means aisle width. No item is selected here, so SelectedIndex stays -1 until a caller
         // sets RowSpacingOptions.
         m_RowSpacingOptionsComboBox.Items.Add(LocalRM.GetString("AisleWidthString"));

         // Only restores the saved dialog position; control values are expected to come from the
         // public properties.
         InitializeControls();
      }

      #endregion Constructors

      #region Dialog methods

      // Initialize all the dialog controls.
      private void InitializeControls()
      {
         // Init the sizing and position.
         GetDialogPosition();
      }

      /// <summary>
      /// Writes the combo index as is (-1 if nothing was selected) and the check box as 1 or 0.
      /// Each length, and the row count, is written only when its text parses. Both lengths are
      /// saved whatever box is visible, and a failed parse writes nothing for that key.
      /// </summary>
      private void SaveSettings()
      {
         int numRows = 0;
         double lengthValue = 0.0;

         // Combo box row spacing choices.
         ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotAreaSettingsRowSpacingOption", m_RowSpacingOptionsComboBox.SelectedIndex );
         
         // Bi-directional aisles check box.
         ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotAreaSettingsBiDirectionalAisles",
                                                         Convert.ToInt32( m_BiDirectionalAislesCheckBox.Checked ) );

         // Distance between centerlines.
         if (RevitGeometry.Units_ConvertStringToDouble(m_DistanceBetweenCenterlinesTextBox.Text, m_Units,
                                                       UnitType.UT_Length, ref lengthValue, false))
            ApplicationUtility.Settings.eplSetE_SetSetting("ParkingLotAreaSettingsDistanceBetweenCenterlines", lengthValue); 

         // Aisle width.
         if (RevitGeometry.Units_ConvertStringToDouble(m_AisleWidthTextBox.Text, m_Units,
                                                       UnitType.UT_Length, ref lengthValue, false))
            ApplicationUtility.Settings.eplSetE_SetSetting("ParkingLotAreaSettingsAisleWidth", lengthValue);

         // # of rows.
         if ( RevitGeometry.StrE_GetValidWholeNumber( m_ParkingNumberOfRowsTextBox.Text, ref numRows ) )
            ApplicationUtility.Settings.eplSetE_SetSetting( "ParkingLotAreaSettingsNumberOfRows", numRows );
      }

      // Format the distance between centerlines value.
      private void FormatDistanceBetweenCenterlinesValue()
      {
         string allowableLengthString = string.Empty;
         double lengthValue = 0.0;

         // On success the parsed value is written back using the display units, accuracy and
         // symbol. On failure the typed text is left unchanged and focus goes back to the box so
         // it can be corrected.
         if ( RevitGeometry.Units_ConvertStringToDouble( m_DistanceBetweenCenterlinesTextBox.Text, m_Units, m_LengthUnitType, ref lengthValue ) )
         {
            RevitGeometry.Units_ConvertDoubleToString( lengthValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy,
                                           m_LengthUnitSymbolType, m_Units, ref allowableLengthString, true );

            m_DistanceBetweenCenterlinesTextBox.Text = allowableLengthString;
         }
         else
            m_DistanceBetweenCenterlinesTextBox.Focus(); 
      }

      // Format the aisle width value.
      private void FormatAisleWidthValue()
      {
         string allowableLengthString = string.Empty;
         double lengthValue = 0.0;

         // Same steps as the centerline formatter, applied to the aisle width box.
         if ( RevitGeometry.Units_ConvertStringToDouble( m_AisleWidthTextBox.Text, m_Units, m_LengthUnitType, ref lengthValue ) )
         {
            RevitGeometry.Units_ConvertDoubleToString( lengthValue, m_LengthFormatOptions.DisplayUnits, m_LengthFormatOptions.Accuracy,
                                           m_LengthUnitSymbolType, m_Units, ref allowableLengthString, true );

            m_AisleWidthTextBox.Text = allowableLengthString;
         }
         else
            m_AisleWidthTextBox.Focus();
      }

      /// <summary>
      /// Saving happens before DialogResult is set, so a caller that sees OK finds the settings
      /// already written. The Cancel path writes nothing.
      /// </summary>
      private void OnOKButtonClick( object sender, EventArgs e )
      {
         SaveSettings();

         DialogResult = DialogResult.OK;

         Close();
      }

      private void OnCancelButtonClick( object sender, EventArgs e )
      {
         DialogResult = DialogResult.Cancel;

         Close();
      }

      /// <summary>
      /// Index 0 shows the centerline box; any other index, including -1, shows the aisle width
      /// box. Setting RowSpacingOptions to a valid index also reaches this handler.
      /// </summary>
      private void OnRowSpacingOptionsComboBoxSelectedIndexChanged( object sender, EventArgs e )
      {
         if ( m_RowSpacingOptionsComboBox.SelectedIndex == 0 )
         {
            m_DistanceBetweenCenterlinesTextBox.Visible = true;
            m_AisleWidthTextBox.Visible = false;
         }
         else
         {
            m_DistanceBetweenCenterlinesTextBox.Visible = false;
            m_AisleWidthTextBox.Visible = true;
         }
      }

      private void OnDistanceBetweenCenterlinesTextBoxLeave( object sender, EventArgs e )
      {
         FormatDistanceBetweenCenterlinesValue();
      }

      private void OnDistanceBetweenCenterlinesTextBoxKeyDown( object sender, KeyEventArgs e )
      {
         if ( e.KeyCode == Keys.Return )
         {
            // Marks Return as consumed, so the box does not go on to process the key itself.
            e.Handled = true;
            FormatDistanceBetweenCenterlinesValue();
         }
      }

      private void OnAisleWidthTextBoxLeave( object sender, EventArgs e )
      {
         FormatAisleWidthValue();
      }

      private void OnAisleWidthTextBoxKeyDown( object sender, KeyEventArgs e )
      {
         if ( e.KeyCode == Keys.Return )
         {
            e.Handled = true;
            FormatAisleWidthValue();
         }
      }

      // Return in a length box reaches its KeyDown handler instead of the accept button.
      protected override bool ProcessDialogKey( Keys keyData )
      {
         // Return elsewhere, and every other key, goes to the base handling, so the AcceptButton
         // (OK) still fires outside the length boxes.
         if ( keyData == Keys.Return && ( m_DistanceBetweenCenterlinesTextBox.Focused || m_AisleWidthTextBox.Focused ) )
            return false;
         return base.ProcessDialogKey( keyData );
      }

      /// <summary>
      /// Event raised when the form is closing
      /// </summary>
      /// <param name="sender">Can be null</param>
      /// <param name="e">Can be null</param>
      private void ParkingLotAreaSettingsFormClosing( object sender, FormClosingEventArgs e )
      {
         // Stores the position that GetDialogPosition restores when the dialog is next built.
         SetDialogPosition();
      }
      #endregion Dialog methods

      #region Properties

      /// <summary>
      /// Reads and writes the control text directly, so a caller gets whatever was typed until
      /// Leave or Return has reformatted it.
      /// </summary>
      public string DistanceBetweenCenterlines
      {
         get { return m_DistanceBetweenCenterlinesTextBox.Text; }
         set { m_DistanceBetweenCenterlinesTextBox.Text = value; }
      }
      
      public string AisleWidth
      {
         get { return m_AisleWidthTextBox.Text; }
         set { m_AisleWidthTextBox.Text = value; }
      }

      public bool BiDirectionalAisles
      {
         get { return m_BiDirectionalAislesCheckBox.Checked; }
         set { m_BiDirectionalAislesCheckBox.Checked = value; }
      }

      /// <summary>
      /// Out-of-range values are ignored and the current selection is kept. For example, with the
      /// two items, a value of 2 or -1 changes nothing.
      /// </summary>
      public int RowSpacingOptions
      {
         get { return m_RowSpacingOptionsComboBox.SelectedIndex; }
         set
         {
            int index = value;

            if ( ( index >= 0 ) && ( index < m_RowSpacingOptionsComboBox.Items.Count ) )
               m_RowSpacingOptionsComboBox.SelectedIndex = index;
         }
      }

      public int ParkingNumberOfRows
      {
         get
         {
            int numRows = 0;
            // The helper's result flag is discarded; the getter returns whatever numRows holds
            // after the call, starting from 0.
            RevitGeometry.StrE_GetValidWholeNumber( m_ParkingNumberOfRowsTextBox.Text, ref numRows );
            return numRows;
         }
         set
         {
            // The value is converted with the current culture's formatting, which is the text the
            // getter later parses.
            m_ParkingNumberOfRowsTextBox.Text = Convert.ToString( value );
         }
      }

      #endregion Properties

      #region Dispose and Designer methods

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // The components container is disposed only on an explicit Dispose(true). The base class
         // always gets the call, so it can release its own resources.
         if ( disposing )
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose( disposing );
      }

      #region Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.m_AisleWidthTextBox = new System.Windows.Forms.TextBox();
         this.m_RowSpacingGroupBox = new System.Windows.Forms.GroupBox();
         this.m_ParkingNumberOfRowsTextBox = new System.Windows.Forms.TextBox();
         this.m_ParkingNumberOfRowsLabel = new System.Windows.Forms.Label();
         this.m_DistanceBetweenCenterlinesTextBox = new System.Windows.Forms.TextBox();
         this.m_BiDirectionalAislesCheckBox = new System.Windows.Forms.CheckBox();
         this.m_RowSpacingOptionsComboBox = new System.Windows.Forms.ComboBox();
         this.m_ParkingFamilyLabel = new System.Windows.Forms.Label();
         this.m_OKButton = new System.Windows.Forms.Button();
         this.m_CancelButton = new System.Windows.Forms.Button();
         this.m_RowSpacingGroupBox.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_AisleWidthTextBox
         // 
         this.m_AisleWidthTextBox.Location = new System.Drawing.Point(231, 20);
         this.m_AisleWidthTextBox.Name = "m_AisleWidthTextBox";
         this.m_AisleWidthTextBox.Size = new System.Drawing.Size(100, 20);
         this.m_AisleWidthTextBox.TabIndex = 2;
         this.m_AisleWidthTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnAisleWidthTextBoxKeyDown);
         this.m_AisleWidthTextBox.Leave += new System.EventHandler(this.OnAisleWidthTextBoxLeave);
         // 
         // m_RowSpacingGroupBox
         // 
         this.m_RowSpacingGroupBox.Controls.Add(this.m_ParkingNumberOfRowsTextBox);
         this.m_RowSpacingGroupBox.Controls.Add(this.m_ParkingNumberOfRowsLabel);
         this.m_RowSpacingGroupBox.Controls.Add(this.m_DistanceBetweenCenterlinesTextBox);
         this.m_RowSpacingGroupBox.Controls.Add(this.m_BiDirectionalAislesCheckBox);
         this.m_RowSpacingGroupBox.Controls.Add(this.m_RowSpacingOptionsComboBox);
         this.m_RowSpacingGroupBox.Controls.Add(this.m_AisleWidthTextBox);
         this.m_RowSpacingGroupBox.Controls.Add(this.m_ParkingFamilyLabel);
         this.m_RowSpacingGroupBox.Location = new System.Drawing.Point(12, 12);
         this.m_RowSpacingGroupBox.Name = "m_RowSpacingGroupBox";
         this.m_RowSpacingGroupBox.Size = new System.Drawing.Size(340, 99);
         this.m_RowSpacingGroupBox.TabIndex = 0;
         this.m_RowSpacingGroupBox.TabStop = false;
         this.m_RowSpacingGroupBox.Text = "Row Spacing";
         // 
         // m_ParkingNumberOfRowsTextBox
         // 
         this.m_ParkingNumberOfRowsTextBox.Location = new System.Drawing.Point(125, 46);
         this.m_ParkingNumberOfRowsTextBox.Name = "m_ParkingNumberOfRowsTextBox";
         this.m_ParkingNumberOfRowsTextBox.Size = new System.Drawing.Size(100, 20);
         this.m_ParkingNumberOfRowsTextBox.TabIndex = 3;
         // 
         // m_ParkingNumberOfRowsLabel
         // 
         this.m_ParkingNumberOfRowsLabel.AutoSize = true;
         this.m_ParkingNumberOfRowsLabel.Location = new System.Drawing.Point(6, 49);
         this.m_ParkingNumberOfRowsLabel.Name = "m_ParkingNumberOfRowsLabel";
         this.m_ParkingNumberOfRowsLabel.Size = new System.Drawing.Size(89, 13);
         this.m_ParkingNumberOfRowsLabel.TabIndex = 2;
         this.m_ParkingNumberOfRowsLabel.Text = "&Number of Rows:";
         // 
         // m_DistanceBetweenCenterlinesTextBox
         // 
         this.m_DistanceBetweenCenterlinesTextBox.Location = new System.Drawing.Point(231, 20);
         this.m_DistanceBetweenCenterlinesTextBox.Name = "m_DistanceBetweenCenterlinesTextBox";
         this.m_DistanceBetweenCenterlinesTextBox.Size = new System.Drawing.Size(100, 20);
         this.m_DistanceBetweenCenterlinesTextBox.TabIndex = 1;
         this.m_DistanceBetweenCenterlinesTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnDistanceBetweenCenterlinesTextBoxKeyDown);
         this.m_DistanceBetweenCenterlinesTextBox.Leave += new System.EventHandler(this.OnDistanceBetweenCenterlinesTextBoxLeave);
         // 
         // m_BiDirectionalAislesCheckBox
         // 
         this.m_BiDirectionalAislesCheckBox.AutoSize = true;
         this.m_BiDirectionalAislesCheckBox.Location = new System.Drawing.Point(6, 72);
         this.m_BiDirectionalAislesCheckBox.Name = "m_BiDirectionalAislesCheckBox";
         this.m_BiDirectionalAislesCheckBox.Size = new System.Drawing.Size(140, 17);
         this.m_BiDirectionalAislesCheckBox.TabIndex = 4;
         this.m_BiDirectionalAislesCheckBox.Text = "&Use Bi-Directional Aisles";
         this.m_BiDirectionalAislesCheckBox.UseVisualStyleBackColor = true;
         // 
         // m_RowSpacingOptionsComboBox
         // 
         this.m_RowSpacingOptionsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_RowSpacingOptionsComboBox.FormattingEnabled = true;
         this.m_RowSpacingOptionsComboBox.Location = new System.Drawing.Point(6, 19);
         this.m_RowSpacingOptionsComboBox.Name = "m_RowSpacingOptionsComboBox";
         this.m_RowSpacingOptionsComboBox.Size = new System.Drawing.Size(219, 21);
         this.m_RowSpacingOptionsComboBox.TabIndex = 0;
         this.m_RowSpacingOptionsComboBox.SelectedIndexChanged += new System.EventHandler(this.OnRowSpacingOptionsComboBoxSelectedIndexChanged);
         // 
         // m_ParkingFamilyLabel
         // 
         this.m_ParkingFamilyLabel.AutoSize = true;
         this.m_ParkingFamilyLabel.Location = new System.Drawing.Point(-93, 38);
         this.m_ParkingFamilyLabel.Name = "m_ParkingFamilyLabel";
         this.m_ParkingFamilyLabel.Size = new System.Drawing.Size(39, 13);
         this.m_ParkingFamilyLabel.TabIndex = 3;
         this.m_ParkingFamilyLabel.Text = "&Family:";
         // 
         // m_OKButton
         // 
         this.m_OKButton.Location = new System.Drawing.Point(196, 117);
         this.m_OKButton.Name = "m_OKButton";
         this.m_OKButton.Size = new System.Drawing.Size(75, 23);
         this.m_OKButton.TabIndex = 1;
         this.m_OKButton.Text = "&OK";
         this.m_OKButton.UseVisualStyleBackColor = true;
         this.m_OKButton.Click += new System.EventHandler(this.OnOKButtonClick);
         // 
         // m_CancelButton
         // 
         this.m_CancelButton.Location = new System.Drawing.Point(277, 117);
         this.m_CancelButton.Name = "m_CancelButton";
         this.m_CancelButton.Size = new System.Drawing.Size(75, 23);
         this.m_CancelButton.TabIndex = 2;
         this.m_CancelButton.Text = "&Cancel";
         this.m_CancelButton.UseVisualStyleBackColor = true;
         this.m_CancelButton.Click += new System.EventHandler(this.OnCancelButtonClick);
         // 
         // ParkingLotAreaSettingsForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(364, 151);
         this.Controls.Add(this.m_OKButton);
         this.Controls.Add(this.m_CancelButton);
         this.Controls.Add(this.m_RowSpacingGroupBox);
         this.Name = "ParkingLotAreaSettingsForm";
         this.Text = "Parking Lot Area Settings";
         this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ParkingLotAreaSettingsFormClosing);
         this.m_RowSpacingGroupBox.ResumeLayout(false);
         this.m_RowSpacingGroupBox.PerformLayout();
         this.ResumeLayout(false);
         this.AcceptButton = this.m_OKButton;
         this.CancelButton = this.m_CancelButton;

      }

      #endregion Designer generated code

      #endregion Dispose and Designer methods
   }
}
