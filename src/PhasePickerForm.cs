/*
 * Shows a modal dialog where the user names a new toposurface, picks the phase it is created in,
 * and chooses whether to hide the original surface. The constructor builds the controls, then
 * reads the document's phases into a list bound to the created-phase combo box and preselects a
 * default entry. Callers read the public properties once the dialog closes. The dialog position is
 * captured at construction and stored again on closing, through base-class helpers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using static DraviLix.EPShared;

namespace DraviLix
{
    // phase picker for topo editor
    public class PhasePickerForm : BaseDialog
    {
        /// <summary>
        /// Holds a phase name and integer id; both are set once in the constructor and exposed
        /// read-only.
        /// </summary>
        private class PhaseInformation
        {
            #region Properies
            public string PhaseName
            {
                get
                {
                    return m_PhaseName;
                }
            }

            public int PhaseID
            {
                get
                {
                    return m_PhaseID;
                }
            }
            #endregion

            #region Properties - private members
            private string m_PhaseName;
            private int m_PhaseID;
            #endregion

            #region Consructors
            public PhaseInformation(string _strPhaseName, int _nPhaseValue)
            {
                m_PhaseName = _strPhaseName;
                m_PhaseID = _nPhaseValue;
            }
            #endregion
        }

        #region private data
        private Document m_Document;
        /// <summary>
        /// Filled by InitializeDlg in the document's phase order, so an index into this list is
        /// also the matching combo box index.
        /// </summary>
        List<Phase> m_PhaseCreatedList = new System.Collections.Generic.List<Phase>();
        #endregion

        #region Constructors
        public PhasePickerForm(Document _CurrentDocument)
        {
            ContextualHelpID = "HID_SDselectSurfacePhase";
            InitializeComponent();
            this.Text = LocalRM.GetString("SelectSurfaceNameAndPhaseDialog");
            m_Document = _CurrentDocument;
            // Must run after InitializeComponent, which creates the controls, and after m_Document
            // is set, because it enumerates the document's phases.
            InitializeDlg();

            // Capture dialog position
            GetDialogPosition();
        }

        private void InitializeDlg()
        {
            // Configure the UI for currently displayed value then refresh
            int nDefaultIndex = 0;
            // Counts the phases already added, so it equals the current phase's index in
            // m_PhaseCreatedList.
            int nPhaseEnumeration = 0;
            int nValue = -1;

            foreach ( Phase curPhase in m_Document.Phases )
            {
                // A phase becomes the default if its id matches the value for the document's
                // display unit system or its name matches the localized string, ignoring case.
                // Later matches overwrite earlier ones: if phases 1 and 2 of three both match,
                // nDefaultIndex ends at 2. If nothing matches, it stays 0, the first phase.
                nValue = curPhase.Id.IntegerValue;
                // compare to international phase "New Construction"
                if ( m_Document.DisplayUnitSystem == DisplayUnit.METRIC && nValue == 118390 || 
                    m_Document.DisplayUnitSystem == DisplayUnit.IMPERIAL && nValue == 86961 || 
                    string.Compare(curPhase.Name, LocalRM.GetString("NewConstructionString"), true) == 0 )

                {
                    nDefaultIndex = nPhaseEnumeration; // get selected value to default to local version
                }

                // enumerate through the phases
                m_PhaseCreatedList.Add(curPhase);
                // Incremented after the match check, so the recorded index is this phase's own
                // position.
                nPhaseEnumeration++;
            }

            // The demolished-phase controls are hidden, so only the created phase can be chosen in
            // the UI.
            m_PhaseDemolishedLbl.Hide();
            m_PhaseDemolishedCmbBox.Hide();

            Text = LocalRM.GetString("SelectSurfaceNameAndPhaseDialog");
            m_ToposurfaceNameLabel.Text = LocalRM.GetString("AMP_ToposurfaceNameDialog");
            m_OkButton.Text = LocalRM.GetString("AMP_ApplyDialog");
            m_PhaseCreatedLbl.Text = LocalRM.GetString("AMP_PhaseCreatedFamilyParameterSurfaceInfoDialog");
            m_PhaseDemolishedLbl.Text = LocalRM.GetString("AMP_PhaseDemolishedFamilyParameterSurfaceInfoDialog");
            m_ToposurfaceNameTextBox.Text = LocalRM.GetString("ProposedToposurfaceString");

            // the combo boxes
            m_PhaseCreatedCmbBox.DataSource = m_PhaseCreatedList;
            // DisplayMember takes the Phase property that holds the phase name.
            m_PhaseCreatedCmbBox.DisplayMember = "Name";

            // With no phases the list is empty, and setting SelectedIndex to 0 would throw, so the
            // selection is left empty.
            if ( m_PhaseCreatedCmbBox.Items.Count > 0 )
            {
                m_PhaseCreatedCmbBox.SelectedIndex = nDefaultIndex;
            }
        }

        /// <summary>
        /// Stores the current location, pairing with GetDialogPosition in the constructor.
        /// </summary>
        void OnFormClosing( object sender, FormClosingEventArgs e )
        {
            SetDialogPosition(); // set the dialog location
        }

        private void OkButtonClicked( object sender, System.EventArgs e )
        {
            // Setting DialogResult on a modal form closes it and returns OK to the ShowDialog
            // caller.
            DialogResult = DialogResult.OK;
        }
        #endregion
        #region Properties

        /// <summary>
        /// SelectedItem is a Phase because the data source is the Phase list; the initial -1 is
        /// always overwritten.
        /// </summary>
        public int CreatedPhaseId
        {
            get
            {
                int nID = -1;

                Phase selectedPhase = (Phase)m_PhaseCreatedCmbBox.SelectedItem;
                nID = selectedPhase.Id.IntegerValue;

                return nID;
            }
        }


        public int DemolishedPhaseId
        {
            get
            {
                // Unboxes the demolished combo box's SelectedValue to an int.
                return (int)( m_PhaseDemolishedCmbBox.SelectedValue );
            }
        }

        public string ToposurfaceName
        {
            get
            {
                // Starts as the localized default name set in InitializeDlg.
                return m_ToposurfaceNameTextBox.Text;
            }
        }

        public bool HideOriginalTopoSurface
        {
            get
            {
                return m_HideOriginalCheckBox.Checked;
            }
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button m_OkButton;
        private System.Windows.Forms.TextBox m_ToposurfaceNameTextBox;
        private System.Windows.Forms.ComboBox m_PhaseDemolishedCmbBox;
        private System.Windows.Forms.Label m_PhaseDemolishedLbl;
        private System.Windows.Forms.ComboBox m_PhaseCreatedCmbBox;
        private System.Windows.Forms.Label m_PhaseCreatedLbl;
        private System.Windows.Forms.Label m_ToposurfaceNameLabel;
        private System.Windows.Forms.CheckBox m_HideOriginalCheckBox;

        /// <summary>
        /// The component container is disposed only when disposing is true, before the base class
        /// cleans up.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Creates and places the controls, wires the Ok click and FormClosing handlers, and makes
        /// Ok the AcceptButton so Enter confirms. InitializeDlg later replaces most of these texts
        /// with localized strings.
        /// </summary>
        void InitializeComponent() {
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_ToposurfaceNameTextBox = new System.Windows.Forms.TextBox();
            this.m_PhaseDemolishedCmbBox = new System.Windows.Forms.ComboBox();
            this.m_PhaseDemolishedLbl = new System.Windows.Forms.Label();
            this.m_PhaseCreatedCmbBox = new System.Windows.Forms.ComboBox();
            this.m_PhaseCreatedLbl = new System.Windows.Forms.Label();
            this.m_ToposurfaceNameLabel = new System.Windows.Forms.Label();
            this.m_HideOriginalCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_OkButton
            // 
            this.m_OkButton.Location = new System.Drawing.Point( 307, 87 );
            this.m_OkButton.Name = "m_OkButton";
            this.m_OkButton.Size = new System.Drawing.Size( 75, 23 );
            this.m_OkButton.TabIndex = 6;
            this.m_OkButton.Text = "Ok";
            this.m_OkButton.UseVisualStyleBackColor = true;
            this.m_OkButton.Click += new System.EventHandler(this.OkButtonClicked);
            // 
            // m_ToposurfaceNameTextBox
            // 
            this.m_ToposurfaceNameTextBox.Location = new System.Drawing.Point( 146, 12 );
            this.m_ToposurfaceNameTextBox.Name = "m_ToposurfaceNameTextBox";
            this.m_ToposurfaceNameTextBox.Size = new System.Drawing.Size( 236, 20 );
            this.m_ToposurfaceNameTextBox.TabIndex = 1;
            // 
            // m_PhaseDemolishedCmbBox
            // 
            this.m_PhaseDemolishedCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PhaseDemolishedCmbBox.FormattingEnabled = true;
            this.m_PhaseDemolishedCmbBox.Location = new System.Drawing.Point( 146, 54 );
            this.m_PhaseDemolishedCmbBox.Name = "m_PhaseDemolishedCmbBox";
            this.m_PhaseDemolishedCmbBox.Size = new System.Drawing.Size( 236, 21 );
            this.m_PhaseDemolishedCmbBox.TabIndex = 5;
            // 
            // m_PhaseDemolishedLbl
            // 
            this.m_PhaseDemolishedLbl.AutoSize = true;
            this.m_PhaseDemolishedLbl.Location = new System.Drawing.Point( 12, 57 );
            this.m_PhaseDemolishedLbl.Name = "m_PhaseDemolishedLbl";
            this.m_PhaseDemolishedLbl.Size = new System.Drawing.Size( 95, 13 );
            this.m_PhaseDemolishedLbl.TabIndex = 4;
            this.m_PhaseDemolishedLbl.Text = "Phase Demolished";
            // 
            // m_PhaseCreatedCmbBox
            // 
            this.m_PhaseCreatedCmbBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PhaseCreatedCmbBox.FormattingEnabled = true;
            this.m_PhaseCreatedCmbBox.Location = new System.Drawing.Point( 146, 38 );
            this.m_PhaseCreatedCmbBox.Name = "m_PhaseCreatedCmbBox";
            this.m_PhaseCreatedCmbBox.Size = new System.Drawing.Size( 236, 21 );
            this.m_PhaseCreatedCmbBox.TabIndex = 3;
            // 
            // m_PhaseCreatedLbl
            // 
            this.m_PhaseCreatedLbl.AutoSize = true;
            this.m_PhaseCreatedLbl.Location = new System.Drawing.Point( 12, 41 );
            this.m_PhaseCreatedLbl.Name = "m_PhaseCreatedLbl";
            this.m_PhaseCreatedLbl.Size = new System.Drawing.Size( 77, 13 );
            this.m_PhaseCreatedLbl.TabIndex = 2;
            this.m_PhaseCreatedLbl.Text = "Phase Created";
            // 
            // m_ToposurfaceNameLabel
            // 
            this.m_ToposurfaceNameLabel.AutoSize = true;
            this.m_ToposurfaceNameLabel.Location = new System.Drawing.Point( 12, 15 );
            this.m_ToposurfaceNameLabel.Name = "m_ToposurfaceNameLabel";
            this.m_ToposurfaceNameLabel.Size = new System.Drawing.Size( 101, 13 );
            this.m_ToposurfaceNameLabel.TabIndex = 0;
            this.m_ToposurfaceNameLabel.Text = "Toposurface Name:";
            // 
            // m_HideOriginalCheckBox
            // 
            this.m_HideOriginalCheckBox.Location = new System.Drawing.Point( 15, 73 );
            this.m_HideOriginalCheckBox.Name = "m_HideOriginalCheckBox";
            this.m_HideOriginalCheckBox.Size = new System.Drawing.Size( 98, 37 );
            this.m_HideOriginalCheckBox.TabIndex = 8;
            this.m_HideOriginalCheckBox.Text = "Hide Original Toposurface";
            this.m_HideOriginalCheckBox.UseVisualStyleBackColor = true;
            // 
            // PhasePickerForm
            // 
            this.AcceptButton = this.m_OkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 394, 118 );
            this.Controls.Add( this.m_HideOriginalCheckBox );
            this.Controls.Add( this.m_ToposurfaceNameLabel );
            this.Controls.Add( this.m_PhaseDemolishedCmbBox );
            this.Controls.Add( this.m_PhaseDemolishedLbl );
            this.Controls.Add( this.m_PhaseCreatedCmbBox );
            this.Controls.Add( this.m_PhaseCreatedLbl );
            this.Controls.Add( this.m_ToposurfaceNameTextBox );
            this.Controls.Add( this.m_OkButton );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "PhasePickerForm";
            this.Text = "PhasePickerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.ResumeLayout( false );
            this.PerformLayout();
        }
    }
}
