using System.Windows.Forms;

namespace DraviLix
{
    partial class AddBreaklineForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager( typeof( AddBreaklineForm ) );
            this.m_BeginningValueLabel = new System.Windows.Forms.Label();
            this.m_BeginningElevationTextBox = new System.Windows.Forms.TextBox();
            this.m_OKButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_EndingValueLabel = new System.Windows.Forms.Label();
            this.m_EndingElevationTextBox = new System.Windows.Forms.TextBox();
            this.m_RelativeElevationRadioButton = new System.Windows.Forms.RadioButton();
            this.m_ConstantElevationsRadioButton = new System.Windows.Forms.RadioButton();
            this.m_GradeRadioButton = new System.Windows.Forms.RadioButton();
            this.m_GradeTextBox = new System.Windows.Forms.TextBox();
            this.m_ChainRadioButton = new System.Windows.Forms.RadioButton();
            this.m_DisplayAndUseExistingHostLineRadioButton = new System.Windows.Forms.RadioButton();
            this.m_HostLineSelectionPanel = new System.Windows.Forms.Panel();
            this.m_DrawHostLineRadioButton = new System.Windows.Forms.RadioButton();
            this.m_UsePanel = new System.Windows.Forms.Panel();
            this.m_SegmentRadioButton = new System.Windows.Forms.RadioButton();
            this.m_RadiusLabel = new System.Windows.Forms.Label();
            this.m_RadiusTextBox = new System.Windows.Forms.TextBox();
            this.m_PickInRevitButton = new System.Windows.Forms.Button();
            this.m_LinearIntervalLabel = new System.Windows.Forms.Label();
            this.m_LinearIntervalTextBox = new System.Windows.Forms.TextBox();
            this.m_HostLineSelectionPanel.SuspendLayout();
            this.m_UsePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_BeginningValueLabel
            // 
            this.m_BeginningValueLabel.AutoSize = true;
            this.m_BeginningValueLabel.Location = new System.Drawing.Point( 10, 110 );
            this.m_BeginningValueLabel.Name = "m_BeginningValueLabel";
            this.m_BeginningValueLabel.Size = new System.Drawing.Size( 104, 13 );
            this.m_BeginningValueLabel.TabIndex = 6;
            this.m_BeginningValueLabel.Text = "Beginning Elevation:";
            // 
            // m_BeginningElevationTextBox
            // 
            this.m_BeginningElevationTextBox.Location = new System.Drawing.Point( 171, 107 );
            this.m_BeginningElevationTextBox.Name = "m_BeginningElevationTextBox";
            this.m_BeginningElevationTextBox.Size = new System.Drawing.Size( 176, 20 );
            this.m_BeginningElevationTextBox.TabIndex = 7;
            this.m_BeginningElevationTextBox.KeyDown += new KeyEventHandler( this.OnBeginningElevationTextBoxKeyDown );
            this.m_BeginningElevationTextBox.Leave += new System.EventHandler( this.OnBeginningElevationTextBoxLeave );
            this.m_BeginningElevationTextBox.Enter += new System.EventHandler( this.OnElevationTextBoxEnter );
            this.m_BeginningElevationTextBox.LostFocus += new System.EventHandler( this.OnElevationTextBoxLostFocus );
            // 
            // m_OKButton
            // 
            this.m_OKButton.Location = new System.Drawing.Point( 191, 255 );
            this.m_OKButton.Name = "m_OKButton";
            this.m_OKButton.Size = new System.Drawing.Size( 75, 23 );
            this.m_OKButton.TabIndex = 15;
            this.m_OKButton.Text = "&OK";
            this.m_OKButton.UseVisualStyleBackColor = true;
            this.m_OKButton.Click += new System.EventHandler( this.OnOKButtonClick );
            // 
            // m_CancelButton
            // 
            this.m_CancelButton.Location = new System.Drawing.Point( 272, 255 );
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_CancelButton.Size = new System.Drawing.Size( 75, 23 );
            this.m_CancelButton.TabIndex = 16;
            this.m_CancelButton.Text = "&Cancel";
            this.m_CancelButton.UseVisualStyleBackColor = true;
            this.m_CancelButton.Click += new System.EventHandler( this.OnCancelClick );
            // 
            // m_EndingValueLabel
            // 
            this.m_EndingValueLabel.AutoSize = true;
            this.m_EndingValueLabel.Enabled = false;
            this.m_EndingValueLabel.Location = new System.Drawing.Point( 10, 136 );
            this.m_EndingValueLabel.Name = "m_EndingValueLabel";
            this.m_EndingValueLabel.Size = new System.Drawing.Size( 90, 13 );
            this.m_EndingValueLabel.TabIndex = 8;
            this.m_EndingValueLabel.Text = "Ending Elevation:";
            // 
            // m_EndingElevationTextBox
            // 
            this.m_EndingElevationTextBox.Location = new System.Drawing.Point( 171, 133 );
            this.m_EndingElevationTextBox.Name = "m_EndingElevationTextBox";
            this.m_EndingElevationTextBox.Size = new System.Drawing.Size( 176, 20 );
            this.m_EndingElevationTextBox.TabIndex = 7;
            this.m_EndingElevationTextBox.KeyDown += new KeyEventHandler( this.OnEndingElevationTextBoxKeyDown );
            this.m_EndingElevationTextBox.Leave += new System.EventHandler( this.OnEndingElevationTextBoxLeave );
            this.m_EndingElevationTextBox.Enter += new System.EventHandler( this.OnElevationTextBoxEnter );
            this.m_EndingElevationTextBox.LostFocus += new System.EventHandler( this.OnElevationTextBoxLostFocus );
            // 
            // m_RelativeElevationRadioButton
            // 
            this.m_RelativeElevationRadioButton.AutoSize = true;
            this.m_RelativeElevationRadioButton.Checked = true;
            this.m_RelativeElevationRadioButton.Location = new System.Drawing.Point( 13, 38 );
            this.m_RelativeElevationRadioButton.Name = "m_RelativeElevationRadioButton";
            this.m_RelativeElevationRadioButton.Size = new System.Drawing.Size( 111, 17 );
            this.m_RelativeElevationRadioButton.TabIndex = 3;
            this.m_RelativeElevationRadioButton.TabStop = true;
            this.m_RelativeElevationRadioButton.Text = "Relative Elevation";
            this.m_RelativeElevationRadioButton.UseVisualStyleBackColor = true;
            this.m_RelativeElevationRadioButton.CheckedChanged += new System.EventHandler( this.OnElevationGradeOptionChecked );
            // 
            // m_ConstantElevationsRadioButton
            // 
            this.m_ConstantElevationsRadioButton.AutoSize = true;
            this.m_ConstantElevationsRadioButton.Location = new System.Drawing.Point( 13, 61 );
            this.m_ConstantElevationsRadioButton.Name = "m_ConstantElevationsRadioButton";
            this.m_ConstantElevationsRadioButton.Size = new System.Drawing.Size( 119, 17 );
            this.m_ConstantElevationsRadioButton.TabIndex = 4;
            this.m_ConstantElevationsRadioButton.Text = "Constant Elevations";
            this.m_ConstantElevationsRadioButton.UseVisualStyleBackColor = true;
            this.m_ConstantElevationsRadioButton.CheckedChanged += new System.EventHandler( this.OnElevationGradeOptionChecked );
            // 
            // m_GradeRadioButton
            // 
            this.m_GradeRadioButton.AutoSize = true;
            this.m_GradeRadioButton.Location = new System.Drawing.Point( 13, 84 );
            this.m_GradeRadioButton.Name = "m_GradeRadioButton";
            this.m_GradeRadioButton.Size = new System.Drawing.Size( 54, 17 );
            this.m_GradeRadioButton.TabIndex = 5;
            this.m_GradeRadioButton.Text = "Grade";
            this.m_GradeRadioButton.UseVisualStyleBackColor = true;
            this.m_GradeRadioButton.CheckedChanged += new System.EventHandler( this.OnElevationGradeOptionChecked );
            // 
            // m_GradeTextBox
            // 
            this.m_GradeTextBox.Enabled = false;
            this.m_GradeTextBox.Location = new System.Drawing.Point( 171, 133 );
            this.m_GradeTextBox.Name = "m_GradeTextBox";
            this.m_GradeTextBox.Size = new System.Drawing.Size( 176, 20 );
            this.m_GradeTextBox.TabIndex = 10;
            this.m_GradeTextBox.KeyDown += new KeyEventHandler( this.OnGradeTextBoxKeyDown );
            this.m_GradeTextBox.Leave += new System.EventHandler( this.OnGradeTextBoxLeave );
            // 
            // m_ChainRadioButton
            // 
            this.m_ChainRadioButton.AutoSize = true;
            this.m_ChainRadioButton.Checked = true;
            this.m_ChainRadioButton.Location = new System.Drawing.Point( 158, 0 );
            this.m_ChainRadioButton.Name = "m_ChainRadioButton";
            this.m_ChainRadioButton.Size = new System.Drawing.Size( 52, 17 );
            this.m_ChainRadioButton.TabIndex = 1;
            this.m_ChainRadioButton.TabStop = true;
            this.m_ChainRadioButton.Text = "&Chain";
            this.m_ChainRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_DisplayAndUseExistingHostLineRadioButton
            // 
            this.m_DisplayAndUseExistingHostLineRadioButton.AutoSize = true;
            this.m_DisplayAndUseExistingHostLineRadioButton.Location = new System.Drawing.Point( 0, 0 );
            this.m_DisplayAndUseExistingHostLineRadioButton.Name = "m_DisplayAndUseExistingHostLineRadioButton";
            this.m_DisplayAndUseExistingHostLineRadioButton.Size = new System.Drawing.Size( 204, 17 );
            this.m_DisplayAndUseExistingHostLineRadioButton.TabIndex = 0;
            this.m_DisplayAndUseExistingHostLineRadioButton.Text = "Display and &Use an Existing Host Line";
            this.m_DisplayAndUseExistingHostLineRadioButton.UseVisualStyleBackColor = true;
            this.m_DisplayAndUseExistingHostLineRadioButton.CheckedChanged += new System.EventHandler( this.OnHostLineSelectionOptionChecked );
            // 
            // m_HostLineSelectionPanel
            // 
            this.m_HostLineSelectionPanel.Controls.Add( this.m_DisplayAndUseExistingHostLineRadioButton );
            this.m_HostLineSelectionPanel.Controls.Add( this.m_DrawHostLineRadioButton );
            this.m_HostLineSelectionPanel.Location = new System.Drawing.Point( 12, 182 );
            this.m_HostLineSelectionPanel.Name = "m_HostLineSelectionPanel";
            this.m_HostLineSelectionPanel.Size = new System.Drawing.Size( 334, 41 );
            this.m_HostLineSelectionPanel.TabIndex = 12;
            // 
            // m_DrawHostLineRadioButton
            // 
            this.m_DrawHostLineRadioButton.AutoSize = true;
            this.m_DrawHostLineRadioButton.Location = new System.Drawing.Point( 0, 23 );
            this.m_DrawHostLineRadioButton.Name = "m_DrawHostLineRadioButton";
            this.m_DrawHostLineRadioButton.Size = new System.Drawing.Size( 228, 17 );
            this.m_DrawHostLineRadioButton.TabIndex = 1;
            this.m_DrawHostLineRadioButton.Text = "&Draw Host Line (Click Escape to Complete)";
            this.m_DrawHostLineRadioButton.UseVisualStyleBackColor = true;
            this.m_DrawHostLineRadioButton.CheckedChanged += new System.EventHandler( this.OnHostLineSelectionOptionChecked );
            // 
            // m_UsePanel
            // 
            this.m_UsePanel.Controls.Add( this.m_SegmentRadioButton );
            this.m_UsePanel.Controls.Add( this.m_ChainRadioButton );
            this.m_UsePanel.Location = new System.Drawing.Point( 13, 159 );
            this.m_UsePanel.Name = "m_UsePanel";
            this.m_UsePanel.Size = new System.Drawing.Size( 333, 18 );
            this.m_UsePanel.TabIndex = 11;
            // 
            // m_SegmentRadioButton
            // 
            this.m_SegmentRadioButton.AutoSize = true;
            this.m_SegmentRadioButton.Location = new System.Drawing.Point( -1, 0 );
            this.m_SegmentRadioButton.Name = "m_SegmentRadioButton";
            this.m_SegmentRadioButton.Size = new System.Drawing.Size( 67, 17 );
            this.m_SegmentRadioButton.TabIndex = 0;
            this.m_SegmentRadioButton.Text = "&Segment";
            this.m_SegmentRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_RadiusLabel
            // 
            this.m_RadiusLabel.AutoSize = true;
            this.m_RadiusLabel.Enabled = false;
            this.m_RadiusLabel.Location = new System.Drawing.Point( 12, 232 );
            this.m_RadiusLabel.Name = "m_RadiusLabel";
            this.m_RadiusLabel.Size = new System.Drawing.Size( 43, 13 );
            this.m_RadiusLabel.TabIndex = 13;
            this.m_RadiusLabel.Text = "Radius:";
            // 
            // m_RadiusTextBox
            // 
            this.m_RadiusTextBox.Enabled = false;
            this.m_RadiusTextBox.Location = new System.Drawing.Point( 171, 229 );
            this.m_RadiusTextBox.Name = "m_RadiusTextBox";
            this.m_RadiusTextBox.Size = new System.Drawing.Size( 100, 20 );
            this.m_RadiusTextBox.TabIndex = 14;
            // 
            // m_PickInRevitButton
            // 
            this.m_PickInRevitButton.Enabled = false;
            this.m_PickInRevitButton.Image = ( (System.Drawing.Image)( componentResourceManager.GetObject( "m_PickInRevitButton.Image" ) ) );
            this.m_PickInRevitButton.Location = new System.Drawing.Point( 323, 12 );
            this.m_PickInRevitButton.Name = "m_PickInRevitButton";
            this.m_PickInRevitButton.Size = new System.Drawing.Size( 24, 20 );
            this.m_PickInRevitButton.TabIndex = 2;
            this.m_PickInRevitButton.TabStop = false;
            this.m_PickInRevitButton.UseVisualStyleBackColor = true;
            this.m_PickInRevitButton.Click += new System.EventHandler( this.OnPickInRevitButtonClick );
            // 
            // m_LinearIntervalLabel
            // 
            this.m_LinearIntervalLabel.AutoSize = true;
            this.m_LinearIntervalLabel.Location = new System.Drawing.Point( 12, 15 );
            this.m_LinearIntervalLabel.Name = "m_LinearIntervalLabel";
            this.m_LinearIntervalLabel.Size = new System.Drawing.Size( 104, 13 );
            this.m_LinearIntervalLabel.TabIndex = 0;
            this.m_LinearIntervalLabel.Text = "Linear Point Interval:";
            // 
            // m_LinearIntervalTextBox
            // 
            this.m_LinearIntervalTextBox.Location = new System.Drawing.Point( 171, 12 );
            this.m_LinearIntervalTextBox.Name = "m_LinearIntervalTextBox";
            this.m_LinearIntervalTextBox.Size = new System.Drawing.Size( 100, 20 );
            this.m_LinearIntervalTextBox.TabIndex = 1;
            this.m_LinearIntervalTextBox.KeyDown += new KeyEventHandler( this.OnLinearIntervalKeyDown );
            this.m_LinearIntervalTextBox.Leave += new System.EventHandler( this.OnLinearIntervalTextBoxLeave );
            // 
            // AddBreaklineForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 359, 290 );
            this.Controls.Add( this.m_LinearIntervalLabel );
            this.Controls.Add( this.m_LinearIntervalTextBox );
            this.Controls.Add( this.m_PickInRevitButton );
            this.Controls.Add( this.m_HostLineSelectionPanel );
            this.Controls.Add( this.m_UsePanel );
            this.Controls.Add( this.m_RadiusLabel );
            this.Controls.Add( this.m_RadiusTextBox );
            this.Controls.Add( this.m_GradeTextBox );
            this.Controls.Add( this.m_GradeRadioButton );
            this.Controls.Add( this.m_ConstantElevationsRadioButton );
            this.Controls.Add( this.m_RelativeElevationRadioButton );
            this.Controls.Add( this.m_EndingValueLabel );
            this.Controls.Add( this.m_EndingElevationTextBox );
            this.Controls.Add( this.m_BeginningValueLabel );
            this.Controls.Add( this.m_BeginningElevationTextBox );
            this.Controls.Add( this.m_OKButton );
            this.Controls.Add( this.m_CancelButton );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AddBreaklineForm";
            this.Text = "AddBreaklineForm";
            this.Shown += new System.EventHandler( this.OnAddBreaklineFormShown );
            this.FormClosing += new FormClosingEventHandler( this.OnAddBreaklineFormClosing );
            this.m_HostLineSelectionPanel.ResumeLayout( false );
            this.m_HostLineSelectionPanel.PerformLayout();
            this.m_UsePanel.ResumeLayout( false );
            this.m_UsePanel.PerformLayout();
            this.ResumeLayout( false );
            this.PerformLayout();

            this.AcceptButton = this.m_OKButton;
            this.CancelButton = this.m_CancelButton;

        }

        #endregion

        private Label m_BeginningValueLabel;
        private TextBox m_BeginningElevationTextBox;
        private Button m_OKButton;
        private Button m_CancelButton;
        private Label m_EndingValueLabel;
        private TextBox m_EndingElevationTextBox;
        private RadioButton m_RelativeElevationRadioButton;
        private RadioButton m_ConstantElevationsRadioButton;
        private RadioButton m_GradeRadioButton;
        private TextBox m_GradeTextBox;
        private RadioButton m_ChainRadioButton;
        private RadioButton m_DisplayAndUseExistingHostLineRadioButton;
        private Panel m_HostLineSelectionPanel;
        private RadioButton m_DrawHostLineRadioButton;
        private Panel m_UsePanel;
        private RadioButton m_SegmentRadioButton;
        private Label m_RadiusLabel;
        private TextBox m_RadiusTextBox;
        private System.Windows.Forms.Button m_PickInRevitButton;
        private System.Windows.Forms.Label m_LinearIntervalLabel;
        private System.Windows.Forms.TextBox m_LinearIntervalTextBox;
    }

}
