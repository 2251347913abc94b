/*
 * A WinForms dialog that parses LandXML surfaces or alignments for import into a Revit document
 * and lets the user choose which ones to import. The constructor records which kind of element is
 * wanted, because SetupStrings and UpdateListView branch on it. It then runs the matching parse
 * call, stores the resulting list and count, and fills the list view. On OK, selected rows are
 * mapped back to parsed objects through the name stored in each row's Tag. For surfaces, a
 * SurfaceInformation dialog also runs per surface, and only the confirmed surfaces are kept. The
 * caller reads the selections, the chosen level view and the parse flags through the properties
 * once the dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Autodesk;
using Autodesk.Revit;
using Autodesk.Revit.DB;

namespace DraviLix
{
    public class LandXMLTypeList : BaseDialog
    {
        /// <summary>
        /// m_CurrentType must be assigned before SetupStrings, which switches on it, and
        /// InitializeComponent must run first because SetupStrings writes to the controls it
        /// creates. If the parse call throws, the flag is set and the list keeps its initial empty
        /// value, so UpdateListView shows no rows and ElementCount stays 0.
        /// </summary>
        public LandXMLTypeList(LandXMLElementType _CurrentType, Document _CurrentDocument, TransactionContainer _TransactionContainer,
                                LandXMLImportOptions _CurrentLandXMLOptions, Eps_Point _ManualCenterBasePoint, LandXMLParser _XMLParser)
        {
            m_CurrentLandXMLOption = _CurrentLandXMLOptions;
            m_ManualCenterBasePoint = _ManualCenterBasePoint;
            m_CurrentType = _CurrentType;
            m_CurrentDocument = _CurrentDocument;
            m_TransactionContainer = _TransactionContainer;
            InitializeComponent();
            ContextualHelpID = "HID_SDimportLandXMLinfo";
            SetupStrings();
            m_XMLParser = _XMLParser;
            if (m_CurrentType == LandXMLElementType.Surface)
            {
                try
                {
                    m_bInvalidXMLFile = false;
                    m_XMLParser.ParseLandXMLSurfaces();
                    m_SurfaceList = m_XMLParser.Surfaces;
                    m_nElementCount = m_SurfaceList.Count;
                }
                catch (System.Exception)
                {
                    m_bInvalidXMLFile = true;
                }
            }
            else
            {
                try
                {
                    m_bInvalidXMLFile = false;
                    m_XMLParser.ParseLandXMLAlignments();
                    m_AlignmentList = m_XMLParser.Allignments;
                    m_nElementCount = m_AlignmentList.Count;
                    // Only alignments report spirals; for surfaces HasSpiral stays false.
                    m_bHasSpiral = m_XMLParser.HasSpiral;
                }
                catch (System.Exception)
                {
                    m_bInvalidXMLFile = true; 
                }
            }
            // Paired with SetDialogPosition, which the FormClosing handler calls.
            GetDialogPosition();
            UpdateListView();
        }
        
        /// <summary>
        /// Applies localized texts to the window, buttons and prompt label, then builds the list
        /// columns. For alignments it also shows the level combo and fills it from the document's
        /// views.
        /// </summary>
        private void SetupStrings()
        {
            m_ButtonCancel.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_ButtonOk.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            switch (m_CurrentType)
            {
                case LandXMLElementType.Surface:
                    {
                        this.Text = EPShared.LocalRM.GetString("ToposurfaceSelectionDialog");
                        m_strCurrentType = EPShared.LocalRM.GetString("ToposurfacesString"); 
                        m_SelectSurfaceLabel.Text = EPShared.LocalRM.GetString("SelectTopoSurfaceLabelString");
                    }
                    break;
              
                case LandXMLElementType.Allignment:
                    {
                        this.Text = EPShared.LocalRM.GetString("AlignmentSelectionDialog");
                        m_strCurrentType = EPShared.LocalRM.GetString("AllignmentString");
                        m_SelectSurfaceLabel.Text = EPShared.LocalRM.GetString("SelectTopoAlignmentLabelString");
                    }
                    break;
             }
            m_LandXMLTypeListView.View = System.Windows.Forms.View.Details;
            m_LandXMLTypeListView.MultiSelect = true;
            List<String> Headers = new List<String>();
            int index;
            if (m_CurrentType == LandXMLElementType.Surface)
            {
                Headers.Add(EPShared.LocalRM.GetString("NameSubRegionParameter"));
                Headers.Add(EPShared.LocalRM.GetString("DescriptionPlantFamilyParameter"));
                for (index = 0; index < Headers.Count; ++index)
                {
                    // Both columns share the list width; at the designer width of 332, each is
                    // (332 - 6) / 2 = 163 pixels.
                    m_LandXMLTypeListView.Columns.Add(Headers[index], (m_LandXMLTypeListView.Width - 6) / 2, HorizontalAlignment.Center);
                }
                // The name column stays centered while descriptions read from the left.
                m_LandXMLTypeListView.Columns[1].TextAlign = HorizontalAlignment.Left;
                m_LevelLbl.Hide();
                m_ViewCombo.Hide();
            }
            else
            {
                m_LandXMLTypeListView.Columns.Add(EPShared.LocalRM.GetString("NameSubRegionParameter"));
                // Alignments have a single name column that spans the list, 332 - 4 = 328 pixels
                // at the designer width.
                m_LandXMLTypeListView.Columns[0].Width = m_LandXMLTypeListView.Width - 4;
                m_LevelLbl.Text = EPShared.LocalRM.GetString("RevitLevelString");
                m_LevelLbl.Show();
                m_ViewCombo.Show();
                // Keeps floor, engineering and area plan views that have a level and are not named
                // like the localized site string, compared case-insensitively. Only the first such
                // view found for each level is kept.
                FilteredElementCollector Collector = new FilteredElementCollector(m_CurrentDocument);
                IList<Element> Views = Collector.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
                foreach (Autodesk.Revit.DB.View CurrentView in Views)
                {
                    if (CurrentView.GenLevel != null)
                    {
                        if (!m_ViewList.Contains(CurrentView))
                        {
                            if (CurrentView.ViewType == ViewType.FloorPlan || CurrentView.ViewType == ViewType.EngineeringPlan || CurrentView.ViewType == ViewType.AreaPlan)
                            {
                                if (string.Compare(CurrentView.Name, EPShared.LocalRM.GetString("SiteString"), true) != 0)
                                {
                                    bool bViewExists = false;
                                    // Level UniqueIds are compared case-insensitively, so a second
                                    // plan on an already listed level is skipped.
                                    for (int i = 0; i < m_ViewList.Count; ++i)
                                    {
                                        if (string.Compare(m_ViewList[i].GenLevel.UniqueId, CurrentView.GenLevel.UniqueId, true) == 0)
                                        {
                                            bViewExists = true;
                                            break;
                                        }
                                    }
                                    if (!bViewExists)
                                    {
                                        m_ViewList.Add(CurrentView);
                                    }
                                }
                            }
                        }
                    }
                }

                // Binding the list makes each combo item a View, which the CurrentView property
                // casts back.
                m_ViewCombo.DataSource = m_ViewList;
                // The display member is the View property that holds the view name.
                m_ViewCombo.DisplayMember = "Name";

                // select first index assuming at least one exists
                if (m_ViewList.Count > 0)
                {
                    m_ViewCombo.SelectedIndex = 0;
                }
            }
        }
 
        /// <summary>
        /// Rebuilds the rows from the parsed list. Each row's Tag holds the element name that
        /// FindSelectedIndices later matches against.
        /// </summary>
        private void UpdateListView()
        {
            m_LandXMLTypeListView.Items.Clear();
            
            if (m_CurrentType == LandXMLElementType.Surface)
            {
                foreach (LandXMLSurface CurrenSurface in m_SurfaceList)
                {
                    ListViewItem LXMLElement = new ListViewItem();
                    LXMLElement = m_LandXMLTypeListView.Items.Add(CurrenSurface.SurfaceName);
                    LXMLElement.Tag = CurrenSurface.SurfaceName;
                    // An empty description is shown as the localized not-available text rather
                    // than as a blank cell.
                    if (CurrenSurface.SurfaceDescription == String.Empty)
                    {
                        LXMLElement.SubItems.Add(EPShared.LocalRM.GetString("NotAvailableString"));
                    }
                    else
                    {
                        LXMLElement.SubItems.Add(CurrenSurface.SurfaceDescription);
                    }
                }
                if (m_LandXMLTypeListView.Items.Count > 0)
                {
                    // Preselecting the first row lets OK succeed without a click when the file
                    // holds any element.
                    m_LandXMLTypeListView.Items[0].Selected = true;
                }
            }
            else
            {
                foreach (LandXMLAlignment CurrenAllignment in m_AlignmentList)
                {
                    ListViewItem LXMLElement = new ListViewItem();
                    LXMLElement = m_LandXMLTypeListView.Items.Add(CurrenAllignment.Name);
                    LXMLElement.Tag = CurrenAllignment.Name;
                }
                if (m_LandXMLTypeListView.Items.Count > 0)
                {
                    m_LandXMLTypeListView.Items[0].Selected = true;
                }
            }                    
        }
        
        /// <summary>
        /// Maps the selected rows back to surfaces by name, with case respected as the parser
        /// names them. With no selection it shows an error and returns false, so the dialog stays
        /// open.
        /// </summary>
        private bool FindSelectedIndices(ref List<LandXMLSurface> _SelectedSurfaces)
        {
            int nNumSelected = -1;
            int nListIndex = -1;
            int nSurfaceListIndex = -1;
            if ((nNumSelected = m_LandXMLTypeListView.SelectedItems.Count) >= 1)
            {
                for (nListIndex = 0; nListIndex < nNumSelected; ++nListIndex)
                {
                    // The first surface whose name matches wins and the search stops. If two
                    // surfaces share a name, both rows map to that first surface, and it is added
                    // twice when both rows are selected.
                    for (nSurfaceListIndex = 0; nSurfaceListIndex < m_SurfaceList.Count; ++nSurfaceListIndex)
                    {
                        if (string.Compare((String)m_LandXMLTypeListView.SelectedItems[nListIndex].Tag, m_SurfaceList[nSurfaceListIndex].SurfaceName, false) == 0)
                        {
                            _SelectedSurfaces.Add(m_SurfaceList[nSurfaceListIndex]);
                            break;
                        }
                    }
                }
            }
            else
            {
                String strError = EPShared.LocalRM.GetString("SurfaceNotSelectedString");
                RevitMessageBox.Show(strError, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The alignment counterpart of the surface lookup: the same case-sensitive name match with
        /// the first match winning, and a no-selection error that keeps the dialog open.
        /// </summary>
        private bool FindSelectedIndices(ref List<LandXMLAlignment> _SelectedAlignment)
        {
            int nNumSelected = -1;
            int nListIndex = -1;
            int nAlignmentListIndex = -1;
            if ((nNumSelected = m_LandXMLTypeListView.SelectedItems.Count) >= 1)
            {
                for (nListIndex = 0; nListIndex < nNumSelected; ++nListIndex)
                {
                    for (nAlignmentListIndex = 0; nAlignmentListIndex < m_AlignmentList.Count; ++nAlignmentListIndex)
                    {
                        if (string.Compare((String)m_LandXMLTypeListView.SelectedItems[nListIndex].Tag, m_AlignmentList[nAlignmentListIndex].Name, false) == 0)
                        {
                            _SelectedAlignment.Add(m_AlignmentList[nAlignmentListIndex]);
                            break;
                        }
                    }
                }
            }
            else
            {
                String strError = EPShared.LocalRM.GetString("AlignmentNotSelectedString");
                RevitMessageBox.Show(strError, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #region EventHandlers

        /// <summary>
        /// The result starts as Cancel and becomes OK only when at least one element survives. For
        /// alignments, any non-empty selection is enough. For surfaces, at least one
        /// SurfaceInformation dialog must be confirmed.
        /// </summary>
        private void OnButtonOkClicked(object sender, EventArgs e)
        {
            DialogResult CloseAction = DialogResult.Cancel;
            if (m_CurrentType == LandXMLElementType.Surface)
            {
                if (!FindSelectedIndices(ref m_SelectedSurfaceList))
                {
                    return; // will return false if no element in view element selected
                }
                // user will enter the new surface name and Phase for imported snapshot
                using (SurfaceInformation SurfaceInfo = new SurfaceInformation(m_CurrentDocument, m_TransactionContainer))
                {
                    // A single SurfaceInformation instance is reused for every selected surface
                    // and disposed once the loop ends.
                    for (int index = 0; index < m_SelectedSurfaceList.Count; ++index)
                    {
                        SurfaceInfo.SetCurrentSurface(m_SelectedSurfaceList[index]);
                        if (SurfaceInfo.ShowDialog() == DialogResult.OK)
                        {
                            // The confirmed name, phase and overwrite ID are written into the
                            // parsed surface object itself, so the returned list carries the
                            // user's edits.
                            m_SelectedSurfaceList[index].SurfaceName = SurfaceInfo.SurfaceName;
                            m_SelectedSurfaceList[index].Phase = SurfaceInfo.Phase;
                            m_SelectedSurfaceList[index].OverwriteSurfaceID = SurfaceInfo.OverwriteSurfaceID;
                            CloseAction = DialogResult.OK;
                        }
                        else
                        {
                            // A declined surface is dropped, and the index steps back so the
                            // element that shifts into this slot is not skipped. For example, with
                            // [A, B, C] and A declined, the list becomes [B, C] and the loop next
                            // shows B at index 0.
                            m_SelectedSurfaceList.RemoveAt(index);
                            index--;
                        }
                    }
                }
            }
            else
            {
                if (!FindSelectedIndices(ref m_SelectedAlignmentList))
                {
                    return; // will return false if no element in view element selected
                }
                CloseAction = DialogResult.OK;
            }
            // Assigning DialogResult closes the modal form. If every surface dialog was declined,
            // the form closes with Cancel and SelectedSurfaceList is empty.
            DialogResult = CloseAction;
        }
        
        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs on every close path (OK, Cancel, Escape or the window button), so the position is
        /// always saved.
        /// </summary>
        private void OnLandXMLTypeListClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        #endregion // EventHandlers

        #region Properties
        
        /// <summary>
        /// The count of parsed elements. It stays 0 when parsing threw, and callers may overwrite
        /// it through the setter.
        /// </summary>
        public int ElementCount
        {
            get { return m_nElementCount; }
            set { m_nElementCount = value; }
        }

        /// <summary>
        /// True when the parse call in the constructor threw. The element lists are then empty.
        /// </summary>
        public bool InvalidXMLFile
        {
            get { return m_bInvalidXMLFile; }
        }

        public bool HasSpiral
        {
            get { return m_bHasSpiral; }
        }

        /// <summary>
        /// Holds only the surfaces the user confirmed, with their edited names.
        /// </summary>
        public List<LandXMLSurface> SelectedSurfaceList
        {
            get { return m_SelectedSurfaceList; }
        }

        public List<LandXMLAlignment> SelectedAlignmentList
        {
            get { return m_SelectedAlignmentList; }
        }

        /// <summary>
        /// Returns null when the combo holds no views, which includes surface mode, where the combo
        /// is hidden and has no items.
        /// </summary>
        public Autodesk.Revit.DB.View CurrentView
        {
            get
            {
                return (m_ViewCombo.SelectedItem as Autodesk.Revit.DB.View);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the fixed-size layout. The label and button texts set here are overwritten by
        /// SetupStrings. AcceptButton routes Enter through the OK handler, and Escape triggers the
        /// Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_LandXMLTypeListView = new System.Windows.Forms.ListView();
            this.m_ButtonOk = new System.Windows.Forms.Button();
            this.m_ButtonCancel = new System.Windows.Forms.Button();
            this.m_ViewCombo = new System.Windows.Forms.ComboBox();
            this.m_LevelLbl = new System.Windows.Forms.Label();
            this.m_SelectSurfaceLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_LandXMLTypeListView
            // 
            this.m_LandXMLTypeListView.FullRowSelect = true;
            this.m_LandXMLTypeListView.Location = new System.Drawing.Point(14, 35);
            this.m_LandXMLTypeListView.Name = "m_LandXMLTypeListView";
            this.m_LandXMLTypeListView.Size = new System.Drawing.Size(332, 186);
            this.m_LandXMLTypeListView.TabIndex = 1;
            this.m_LandXMLTypeListView.UseCompatibleStateImageBehavior = false;
            // 
            // m_ButtonOk
            // 
            this.m_ButtonOk.Location = new System.Drawing.Point(190, 254);
            this.m_ButtonOk.Name = "m_ButtonOk";
            this.m_ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonOk.TabIndex = 4;
            this.m_ButtonOk.Text = "Ok";
            this.m_ButtonOk.UseVisualStyleBackColor = true;
            this.m_ButtonOk.Click += new System.EventHandler(this.OnButtonOkClicked);
            // 
            // m_ButtonCancel
            // 
            this.m_ButtonCancel.Location = new System.Drawing.Point(271, 254);
            this.m_ButtonCancel.Name = "m_ButtonCancel";
            this.m_ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonCancel.TabIndex = 5;
            this.m_ButtonCancel.Text = "Cancel";
            this.m_ButtonCancel.UseVisualStyleBackColor = true;
            this.m_ButtonCancel.Click += new System.EventHandler(this.OnButtonCancelClicked);
            // 
            // m_ViewCombo
            // 
            this.m_ViewCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ViewCombo.FormattingEnabled = true;
            this.m_ViewCombo.Location = new System.Drawing.Point(101, 230);
            this.m_ViewCombo.Name = "m_ViewCombo";
            this.m_ViewCombo.Size = new System.Drawing.Size(245, 21);
            this.m_ViewCombo.TabIndex = 3;
            // 
            // m_LevelLbl
            // 
            this.m_LevelLbl.AutoSize = true;
            this.m_LevelLbl.Location = new System.Drawing.Point(12, 233);
            this.m_LevelLbl.Name = "m_LevelLbl";
            this.m_LevelLbl.Size = new System.Drawing.Size(33, 13);
            this.m_LevelLbl.TabIndex = 2;
            this.m_LevelLbl.Text = "Level";
            // 
            // m_SelectSurfaceLabel
            // 
            this.m_SelectSurfaceLabel.AutoSize = true;
            this.m_SelectSurfaceLabel.Location = new System.Drawing.Point(12, 9);
            this.m_SelectSurfaceLabel.Name = "m_SelectSurfaceLabel";
            this.m_SelectSurfaceLabel.Size = new System.Drawing.Size(315, 13);
            this.m_SelectSurfaceLabel.TabIndex = 0;
            this.m_SelectSurfaceLabel.Text = "Click on the toposurface(s) that you wish to import into your model";
            // 
            // LandXMLTypeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(358, 289);
            this.Controls.Add(this.m_SelectSurfaceLabel);
            this.Controls.Add(this.m_LevelLbl);
            this.Controls.Add(this.m_ViewCombo);
            this.Controls.Add(this.m_ButtonCancel);
            this.Controls.Add(this.m_ButtonOk);
            this.Controls.Add(this.m_LandXMLTypeListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimumSize = new System.Drawing.Size(364, 310);
            this.Name = "LandXMLTypeList";
            this.Text = "LandXMLTypeList";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnLandXMLTypeListClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.AcceptButton = this.m_ButtonOk;
            this.CancelButton = this.m_ButtonCancel;
        }

        #endregion
        private IContainer components;

        private ListView m_LandXMLTypeListView;
        private Button m_ButtonOk;
        private Button m_ButtonCancel;
        private ComboBox m_ViewCombo; 
        private Label m_LevelLbl;
        private System.Windows.Forms.Label m_SelectSurfaceLabel;
        
        private LandXMLElementType m_CurrentType;        
        private Document m_CurrentDocument;
        /// <summary>
        /// These lists start empty rather than null, so UpdateListView can run safely after a
        /// failed parse.
        /// </summary>
        private List<LandXMLSurface> m_SurfaceList = new List<LandXMLSurface>();
        /// <summary>
        /// Appended to by FindSelectedIndices, then pruned by the OK handler as surface dialogs are
        /// declined.
        /// </summary>
        private List<LandXMLSurface> m_SelectedSurfaceList = new List<LandXMLSurface>();
        private List<LandXMLAlignment> m_AlignmentList = new List<LandXMLAlignment>();
        private List<LandXMLAlignment> m_SelectedAlignmentList = new List<LandXMLAlignment>();
        private String m_strCurrentType = String.Empty;

        /// <summary>
        /// Holds at most one plan view per level; it is the data source for the level combo.
        /// </summary>
        private List<Autodesk.Revit.DB.View> m_ViewList = new List<Autodesk.Revit.DB.View>();
        private int m_nElementCount;
        private TransactionContainer m_TransactionContainer;       
        /// <summary>
        /// Set to false before each parse attempt and to true only when that attempt throws.
        /// </summary>
        private bool m_bInvalidXMLFile;
        private bool m_bHasSpiral;
        private LandXMLImportOptions m_CurrentLandXMLOption;
        private Eps_Point m_ManualCenterBasePoint = new Eps_Point();
        private LandXMLParser m_XMLParser;
    }
}
