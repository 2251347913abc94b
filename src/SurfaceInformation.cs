/*
 * Dialog that decides how an imported LandXML surface lands in a Revit document: as a new
 * toposurface with a typed name and creation phase, or in place of an existing toposurface. The
 * constructor gathers the document's topography surfaces and phases and fills the controls from
 * them. SetCurrentSurface must be called before OK is pressed, because the OK handler writes the
 * final name into that surface. On OK, a name clash within the chosen phase is found by
 * FindTopographySurfaceStartingNumberName, and the user picks between overwriting and a numbered
 * new name. Any surface being replaced is deleted inside a transaction and its UniqueId is kept,
 * so after DialogResult.OK the caller can read SurfaceName, Phase and OverwriteSurfaceID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace DraviLix
{
    public class SurfaceInformation : BaseDialog
    {
        #region Private member variables

        /// <summary>
        /// Surface being imported; stays null until SetCurrentSurface runs, and both the OK handler
        /// and the SurfaceName property dereference it.
        /// </summary>
        LandXMLSurface m_SelectedSurface;
        Document m_CurrentDocument;
        TransactionContainer m_TransactionConatiner;
        /// <summary>
        /// Filled once at construction; its order also fixes the numbering of the unnamed-surface
        /// labels in the existing-surface combo.
        /// </summary>
        List<TopographySurface> m_ExistingTopoSurfaces = new List<TopographySurface>();
        List<Phase> m_PhaseList = new List<Phase>();
        /// <summary>
        /// Stays empty unless OK deletes a surface, in which case it holds that surface's UniqueId.
        /// </summary>
        string m_strOverwriteSurfaceID = string.Empty;
        /// <summary>
        /// Joins a base name to a numeric suffix, as in "Site - 3", and is also the marker that
        /// parsing looks for.
        /// </summary>
        private const string m_strNummericSeperator = " - ";

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent has to run first because the later steps fill its controls, and
        /// LoadExistingSurface must precede SetupStrings, which binds and lists the collections it
        /// fills.
        /// </summary>
        public SurfaceInformation(Document _CurrentDocument, TransactionContainer _TransactionConatiner)
        {
            m_CurrentDocument = _CurrentDocument;
            m_TransactionConatiner = _TransactionConatiner;
            InitializeComponent();
            ContextualHelpID = "HID_SDimportLandXMLinfo";
            LoadExistingSurface();
            SetupStrings();
            GetDialogPosition();
        }

        #endregion

        #region Private helper methods
        private void LoadExistingSurface()
        {
            FilteredElementCollector topoSurfaceCollector = new FilteredElementCollector(m_CurrentDocument);
            topoSurfaceCollector = new FilteredElementCollector(m_CurrentDocument);
            // Narrows the collector to TopographySurface elements in the topography category.
            IList<Element> SortedPhaseTopoSurfaces = topoSurfaceCollector.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();
            foreach (Element CurrElement in SortedPhaseTopoSurfaces)
            {
                TopographySurface CurrentSurface = CurrElement as TopographySurface;
                m_ExistingTopoSurfaces.Add(CurrentSurface);
            }

            foreach (Phase CurrPhase in m_CurrentDocument.Phases)
            {
                m_PhaseList.Add(CurrPhase);
            }
        }

        /// <summary>
        /// Apart from setting the localized texts, this binds the phase list and lists every
        /// existing surface by its Mark, or by a numbered placeholder when the Mark is missing or
        /// empty.
        /// </summary>
        private void SetupStrings()
        {
            m_ButtonCancel.Text = EPShared.LocalRM.GetString("AMP_CancelDialog");
            m_ButtonOk.Text = EPShared.LocalRM.GetString("AMP_OKDialog");
            string TitleString = string.Empty;
            TitleString = EPShared.LocalRM.GetString("ToposurfaceString") + " " + EPShared.LocalRM.GetString("InformationString");
            Text = TitleString;
            m_SurfaceInfoGroupBox.Text = TitleString;
            m_NewSurfaceRadio.Text = EPShared.LocalRM.GetString("Add_AMP_NewSurfaceSurfaceInfoDialog");
            m_NameLbl.Text = EPShared.LocalRM.GetString("Toposurface_AMP_NameSurfaceInfoDialog");
            m_PhaseLbl.Text = EPShared.LocalRM.GetString("AMP_PhaseCreatedFamilyParameterSurfaceInfoDialog");
            m_OverwriteSurfaceRadio.Text = EPShared.LocalRM.GetString("AMP_OverwriteExistingSurfaceSurfaceInfoDialog");
            m_ExistingSurfaceLbl.Text = EPShared.LocalRM.GetString("AMP_ToposurfaceToOverwriteSurfaceInfoDialog");
            m_NumberPntLbl.Text = EPShared.LocalRM.GetString("NumberOfPntsString");
            // The combo holds the Phase objects themselves and shows their Name, so SelectedItem
            // can be cast straight back to Phase.
            m_PhaseComboBox.DataSource = m_PhaseList;
            m_PhaseComboBox.DisplayMember = "Name";
            if (m_PhaseComboBox.Items.Count > 0)
            {
                m_PhaseComboBox.SelectedIndex = 0;
            }

            // Counts unnamed surfaces only, so with surfaces [unnamed, "Pad", unnamed] the entries
            // are "<… 1>", "Pad", "<… 2>"; OnOkButtonClicked rebuilds the same labels in the same
            // order to map a selection back to its element.
            int nNameIndex = 1;
            Parameter SurfaceName = null;
            foreach (TopographySurface CurrExistingSurface in m_ExistingTopoSurfaces)
            {
                SurfaceName = CurrExistingSurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                if (SurfaceName != null && SurfaceName.AsString() != null && SurfaceName.AsString() != string.Empty)
                {
                    m_ExistingSurfaceCombo.Items.Add(SurfaceName.AsString());
                }
                else
                {
                    m_ExistingSurfaceCombo.Items.Add("<" + EPShared.LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(nNameIndex) + ">");
                    ++nNameIndex;
                }
            }

            if (m_ExistingSurfaceCombo.Items.Count > 0)
            {
                m_ExistingSurfaceCombo.SelectedIndex = 0;
            }

            // The designer leaves both radios unchecked, so this raises CheckedChanged and sets
            // the first enabled and disabled states of the inputs.
            m_NewSurfaceRadio.Checked = true;
        }

        /// <summary>
        /// Wired only to the new-surface radio, yet it fires both when that radio is checked and
        /// when it is unchecked; because the two radios share a panel, unchecking it means the
        /// overwrite radio is now checked.
        /// </summary>
        private void NewSurfaceRadioCheckedChanged(object sender, EventArgs e)
        {
            if (m_NewSurfaceRadio.Checked == true)
            {
                m_NameTextBox.Enabled = true;
                m_PhaseComboBox.Enabled = true;
                m_ExistingSurfaceCombo.Enabled = false;
            }
            else if (m_OverwriteSurfaceRadio.Checked == true)
            {
                // Overwrite mode cannot work without candidates, so the selection snaps back to
                // new-surface, which raises this handler again and re-enables the name and phase
                // inputs.
                if (m_ExistingTopoSurfaces.Count <= 0)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NoExistingSurfacesString"),
                                      EPShared.LocalRM.GetString("Error"),
                                      MessageBoxIcon.Error);

                    m_NewSurfaceRadio.Checked = true;
                }
                else
                {
                    m_NameTextBox.Enabled = false;
                    m_PhaseComboBox.Enabled = false;
                    m_ExistingSurfaceCombo.Enabled = true;
                }
            }
        }

        /// <summary>
        /// A return before DialogResult is set keeps the dialog open, so the empty-name error and a
        /// cancelled warning both let the user edit again.
        /// </summary>
        private void OnOkButtonClicked(object sender, EventArgs e)
        {
            Parameter SurfaceName = null;
            if (m_NewSurfaceRadio.Checked == true)
            {
                bool bReplaceExistingTopoWithSameName = false;
                TopographySurface TopoWithDuplicateName = null;
                // Only an exactly empty string is rejected; a name made of whitespace gets
                // through.
                if (m_NameTextBox.Text == string.Empty)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("InvalidSurfaceNameString"),
                                         EPShared.LocalRM.GetString("Error"),
                                         MessageBoxIcon.Error);
                    return;
                }
                Phase SelectedPhase = m_PhaseComboBox.SelectedItem as Phase;
                int nBeginningIndex = 0;
                // Returns the same-phase surface whose name matches exactly, and sets
                // nBeginningIndex to one past the highest numeric suffix already used with this
                // base name.
                TopoWithDuplicateName = FindTopographySurfaceStartingNumberName(m_NameTextBox.Text, SelectedPhase, ref nBeginningIndex);
                if (TopoWithDuplicateName != null)
                {
                    List<string> Options = new List<string>();
                    Options.Add(EPShared.LocalRM.GetString("OverwriteToposurfaceOption"));
                    Options.Add(EPShared.LocalRM.GetString("CreateNewToposurfaceOption"));

                    WarningOptionsForm ImportWarningOptions = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                      m_CurrentDocument.PathName,
                                                                      "ImportLandXML",
                                                                      EPShared.LocalRM.GetString("ToposurfaceSameNameAndPhaseMessage"),
                                                                      Options,
                                                                      0,
                                                                      true,
                                                                      false);

                    ImportWarningOptions.ShowDialog();
                    if (ImportWarningOptions.DialogResult == DialogResult.OK)
                    {
                        // Options are matched by their localized text, case-insensitively, so
                        // these strings must stay the same as the ones placed in Options above.
                        if (string.Compare(ImportWarningOptions.WarningOption, EPShared.LocalRM.GetString("OverwriteToposurfaceOption"), true) == 0)
                        {
                            bReplaceExistingTopoWithSameName = true;
                            m_SelectedSurface.SurfaceName = m_NameTextBox.Text;
                        }
                        else if (string.Compare(ImportWarningOptions.WarningOption, EPShared.LocalRM.GetString("CreateNewToposurfaceOption"), true) == 0)
                        {
                            // The suffix is stripped first so that typing "Site - 2" yields "Site
                            // - 6" rather than "Site - 2 - 6" when "Site - 5" is the highest
                            // existing suffix.
                            m_SelectedSurface.SurfaceName = GetNameWithoutSeperator(m_NameTextBox.Text) +
                                                            m_strNummericSeperator +
                                                            Convert.ToString(nBeginningIndex);
                        }
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    m_SelectedSurface.SurfaceName = m_NameTextBox.Text;
                }

                // Revit allows document edits only inside a transaction; it is opened even when
                // nothing ends up deleted.
                m_TransactionConatiner.BeginTransaction();

                if (TopoWithDuplicateName != null)
                {
                    if (bReplaceExistingTopoWithSameName == true)
                    {
                        // The UniqueId is read before the delete, because the element can no
                        // longer be queried once it is gone.
                        m_strOverwriteSurfaceID = TopoWithDuplicateName.UniqueId;
                        m_CurrentDocument.Delete(TopoWithDuplicateName.Id);
                    }
                }
                m_TransactionConatiner.EndTransaction();
            }
            else if (m_OverwriteSurfaceRadio.Checked == true)
            {
                m_TransactionConatiner.BeginTransaction();

                Element ToposurfaceToUse = null;
                int nNameIndex = 1;
                // Names are matched case-insensitively and the first hit wins, so when two
                // surfaces share a Mark the earlier one in collection order is replaced.
                foreach (TopographySurface CurrExistingSurface in m_ExistingTopoSurfaces)
                {
                    SurfaceName = CurrExistingSurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                    if (SurfaceName != null && SurfaceName.AsString() != null && SurfaceName.AsString() != string.Empty)
                    {
                        if (string.Compare(SurfaceName.AsString(), m_ExistingSurfaceCombo.SelectedItem.ToString(), true) != 0)
                        {
                            continue;
                        }
                        ToposurfaceToUse = CurrExistingSurface;
                        break;
                    }
                    else
                    {
                        // The counter advances only over unnamed surfaces, in the same way as in
                        // SetupStrings, so the rebuilt label points at the same element that the
                        // combo entry stood for.
                        if (string.Compare("<" + EPShared.LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(nNameIndex) + ">",
                                           m_ExistingSurfaceCombo.SelectedItem.ToString(), true) == 0)
                        {
                            ToposurfaceToUse = CurrExistingSurface;
                            break;
                        }
                        ++nNameIndex;
                    }
                }

                // When no element matches, nothing is deleted and OverwriteSurfaceID stays empty.
                if (ToposurfaceToUse != null)
                {
                    m_strOverwriteSurfaceID = ToposurfaceToUse.UniqueId;
                    m_CurrentDocument.Delete(ToposurfaceToUse.Id);
                }

                m_TransactionConatiner.EndTransaction();
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Removes a trailing separator followed only by digits: "Site - 3" gives "Site", "A - 1 -
        /// 2" gives "A - 1", while "Site - 3a" and "Site - " come back unchanged.
        /// </summary>
        public string GetNameWithoutSeperator(string _strValue)
        {
            int LastSeperatorIndex = _strValue.LastIndexOf(m_strNummericSeperator);
            if (LastSeperatorIndex >= 0 && LastSeperatorIndex < _strValue.Length)
            {
                String UpdatedIndexString = _strValue.Substring(LastSeperatorIndex);
                if (UpdatedIndexString.StartsWith(m_strNummericSeperator) &&
                    UpdatedIndexString.Length > m_strNummericSeperator.Length)
                {
                    bool bValidNumber = true;
                    // Takes what follows the separator; every character must pass Char.IsDigit for
                    // the suffix to be stripped.
                    string UpdatedIntegerString = UpdatedIndexString.Substring(m_strNummericSeperator.Length);
                    for (int i = 0; i < UpdatedIntegerString.Length; ++i)
                    {
                        if (!Char.IsDigit(UpdatedIntegerString[i]))
                        {
                            bValidNumber = false;
                            break;
                        }
                    }

                    if (bValidNumber == true)
                    {
                        _strValue = _strValue.Substring(0, LastSeperatorIndex);
                    }
                }
            }

            return _strValue;
        }

        /// <summary>
        /// Only surfaces whose created phase is SelectedPhase are considered, and names are
        /// compared case-insensitively against the typed name with its numeric suffix removed.
        /// </summary>
        public TopographySurface FindTopographySurfaceStartingNumberName(string _strFindName, Phase SelectedPhase, ref int nBeginningIndex)
        {
            TopographySurface SurfaceToUse = null;
            FilteredElementCollector TopoSurfaceCollector = new FilteredElementCollector(m_CurrentDocument);
            List<Element> SortedPhaseTopoSurfaces = TopoSurfaceCollector.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToList();

            Parameter SurfaceName = null;
            TopographySurface FoundTopoSurface = null;

            nBeginningIndex = 0;
            int nPosibleIndex = -1;
            bool bPosibleIndexValid = true;
            string strPosibleIndexString = string.Empty;
            string strPosibleIndex = string.Empty;
            string strCurrentTopoSurfaceName = string.Empty;
            // With "Site - 4" typed, the comparison base is "Site", so the existing surfaces
            // "Site", "Site - 2" and "Site - 5" all count.
            string strCompareName = GetNameWithoutSeperator(_strFindName);
            // Unlike the dialog's combo, this counter advances only over unnamed surfaces in the
            // chosen phase, so the placeholder numbers here can differ from the ones on screen.
            int nNameIndex = 1;

            foreach (Element ElementTopoSurface in SortedPhaseTopoSurfaces)
            {
                SurfaceToUse = ElementTopoSurface as TopographySurface;
                if(SurfaceToUse != null)
                {
                    Parameter CreatedPhaseParameter = SurfaceToUse.get_Parameter(BuiltInParameter.PHASE_CREATED);
                    if(CreatedPhaseParameter != null &&
                        CreatedPhaseParameter.AsElementId() == SelectedPhase.Id)
                    {
                        SurfaceName = SurfaceToUse.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                        strCurrentTopoSurfaceName = string.Empty;
                        if (SurfaceName != null && SurfaceName.AsString() != null && SurfaceName.AsString() != string.Empty)
                        {
                            strCurrentTopoSurfaceName = SurfaceName.AsString();
                        }
                        else
                        {
                            strCurrentTopoSurfaceName = "<" + EPShared.LocalRM.GetString("UnnamedSurfaceDialog") + " " + Convert.ToString(nNameIndex) + ">";
                            ++nNameIndex;
                        }
                        // A prefix test, so "Siteplan - 9" also adds to the suffix count when the
                        // base is "Site".
                        if (strCurrentTopoSurfaceName != string.Empty &&
                            strCurrentTopoSurfaceName.ToUpper().StartsWith(strCompareName.ToUpper()))
                        {
                            int LastSeperatorIndex = strCurrentTopoSurfaceName.LastIndexOf(m_strNummericSeperator);
                            // A name with the separator only feeds the highest index and is never
                            // returned as the match; only a name without one, equal to the typed
                            // text, is reported.
                            if (LastSeperatorIndex >= 0 && LastSeperatorIndex < strCurrentTopoSurfaceName.Length)
                            {
                                strPosibleIndexString = strCurrentTopoSurfaceName.Substring(LastSeperatorIndex);
                                if (strPosibleIndexString.StartsWith(m_strNummericSeperator) &&
                                    strPosibleIndexString.Length > m_strNummericSeperator.Length)
                                {
                                    strPosibleIndex = strPosibleIndexString.Substring(m_strNummericSeperator.Length);
                                    for (int i = 0; i < strPosibleIndex.Length; ++i)
                                    {
                                        if (!Char.IsDigit(strPosibleIndex[i]))
                                        {
                                            bPosibleIndexValid = false;
                                            break;
                                        }
                                    }

                                    if (bPosibleIndexValid == true)
                                    {
                                        // A digit run too long for an int makes Convert.ToInt32
                                        // throw.
                                        nPosibleIndex = Convert.ToInt32(strPosibleIndex);
                                        if (nPosibleIndex > nBeginningIndex)
                                        {
                                            nBeginningIndex = nPosibleIndex;
                                        }
                                    }
                                    else
                                    {
                                        // Reset before moving on, so a non-numeric suffix on one
                                        // surface does not spoil the check for the next.
                                        bPosibleIndexValid = true;
                                        continue;
                                    }
                                }
                            }
                            else 
                            {
                                if (string.Compare(strCurrentTopoSurfaceName, _strFindName, true) == 0)
                                {
                                    FoundTopoSurface = SurfaceToUse;
                                }
                            }
                        }
                    }
                }
            }

            // Makes this the next free suffix: with "Site", "Site - 2" and "Site - 5" present it
            // ends as 6, and with no suffixed names it ends as 1.
            nBeginningIndex = nBeginningIndex + 1;
            return FoundTopoSurface;
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Saves the dialog position on every close, paired with GetDialogPosition in the
        /// constructor.
        /// </summary>
        private void OnSurfaceInformationClosing(object sender, FormClosingEventArgs e)
        {
            SetDialogPosition();
        }

        /// <summary>
        /// Puts the imported name into the name box, so the new-surface path starts from the
        /// LandXML name unless the user edits it.
        /// </summary>
        private void UpdateSurfaceDisplayInformation()
        {
            m_NumberPntValueLbl.Text = m_SelectedSurface.SurfacePointCount.ToString();
            m_NameTextBox.Text = m_SelectedSurface.SurfaceName;
        }

        #endregion

        #region Public interface

        public void SetCurrentSurface(LandXMLSurface _SelectedSurface)
        {
            m_SelectedSurface = _SelectedSurface;
            UpdateSurfaceDisplayInformation();
        }

        public string SurfaceName
        {
            get
            {
                return m_SelectedSurface.SurfaceName;
            }
        }

        /// <summary>
        /// Reads the phase combo even after an overwrite, where that combo was disabled and still
        /// holds whatever was selected last.
        /// </summary>
        public Phase Phase
        {
            get
            {
                return m_PhaseComboBox.SelectedItem as Phase;
            }
        }

        public string OverwriteSurfaceID
        {
            get
            {
                return m_strOverwriteSurfaceID;
            }
        }
        #endregion

        #region cleanup

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_SurfaceInfoGroupBox = new System.Windows.Forms.GroupBox();
            this.m_NumberPntValueLbl = new System.Windows.Forms.Label();
            this.m_NumberPntLbl = new System.Windows.Forms.Label();
            this.m_ButtonCancel = new System.Windows.Forms.Button();
            this.m_ButtonOk = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_ExistingSurfaceCombo = new System.Windows.Forms.ComboBox();
            this.m_ExistingSurfaceLbl = new System.Windows.Forms.Label();
            this.m_OverwriteSurfaceRadio = new System.Windows.Forms.RadioButton();
            this.m_PhaseComboBox = new System.Windows.Forms.ComboBox();
            this.m_PhaseLbl = new System.Windows.Forms.Label();
            this.m_NameLbl = new System.Windows.Forms.Label();
            this.m_NameTextBox = new System.Windows.Forms.TextBox();
            this.m_NewSurfaceRadio = new System.Windows.Forms.RadioButton();
            this.m_SurfaceInfoGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_SurfaceInfoGroupBox
            // 
            this.m_SurfaceInfoGroupBox.Controls.Add(this.m_NumberPntValueLbl);
            this.m_SurfaceInfoGroupBox.Controls.Add(this.m_NumberPntLbl);
            this.m_SurfaceInfoGroupBox.Location = new System.Drawing.Point(13, 8);
            this.m_SurfaceInfoGroupBox.Name = "m_SurfaceInfoGroupBox";
            this.m_SurfaceInfoGroupBox.Size = new System.Drawing.Size(455, 49);
            this.m_SurfaceInfoGroupBox.TabIndex = 0;
            this.m_SurfaceInfoGroupBox.TabStop = false;
            this.m_SurfaceInfoGroupBox.Text = "groupBox1";
            // 
            // m_NumberPntValueLbl
            // 
            this.m_NumberPntValueLbl.AutoSize = true;
            this.m_NumberPntValueLbl.Location = new System.Drawing.Point(120, 20);
            this.m_NumberPntValueLbl.Name = "m_NumberPntValueLbl";
            this.m_NumberPntValueLbl.Size = new System.Drawing.Size(35, 13);
            this.m_NumberPntValueLbl.TabIndex = 1;
            this.m_NumberPntValueLbl.Text = "label3";
            // 
            // m_NumberPntLbl
            // 
            this.m_NumberPntLbl.AutoSize = true;
            this.m_NumberPntLbl.Location = new System.Drawing.Point(6, 20);
            this.m_NumberPntLbl.Name = "m_NumberPntLbl";
            this.m_NumberPntLbl.Size = new System.Drawing.Size(88, 13);
            this.m_NumberPntLbl.TabIndex = 0;
            this.m_NumberPntLbl.Text = "Number of Points";
            // 
            // m_ButtonCancel
            // 
            this.m_ButtonCancel.Location = new System.Drawing.Point(395, 224);
            this.m_ButtonCancel.Name = "m_ButtonCancel";
            this.m_ButtonCancel.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonCancel.TabIndex = 2;
            this.m_ButtonCancel.Text = "Cancel";
            this.m_ButtonCancel.UseVisualStyleBackColor = true;
            this.m_ButtonCancel.Click += new System.EventHandler(this.OnCancelButtonClicked);
            // 
            // m_ButtonOk
            // 
            this.m_ButtonOk.Location = new System.Drawing.Point(314, 224);
            this.m_ButtonOk.Name = "m_ButtonOk";
            this.m_ButtonOk.Size = new System.Drawing.Size(75, 23);
            this.m_ButtonOk.TabIndex = 1;
            this.m_ButtonOk.Text = "Ok";
            this.m_ButtonOk.UseVisualStyleBackColor = true;
            this.m_ButtonOk.Click += new System.EventHandler(this.OnOkButtonClicked);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_ExistingSurfaceCombo);
            this.panel1.Controls.Add(this.m_ExistingSurfaceLbl);
            this.panel1.Controls.Add(this.m_OverwriteSurfaceRadio);
            this.panel1.Controls.Add(this.m_PhaseComboBox);
            this.panel1.Controls.Add(this.m_PhaseLbl);
            this.panel1.Controls.Add(this.m_NameLbl);
            this.panel1.Controls.Add(this.m_NameTextBox);
            this.panel1.Controls.Add(this.m_NewSurfaceRadio);
            this.panel1.Location = new System.Drawing.Point(14, 63);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(454, 155);
            this.panel1.TabIndex = 1;
            // 
            // m_ExistingSurfaceCombo
            // 
            this.m_ExistingSurfaceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_ExistingSurfaceCombo.FormattingEnabled = true;
            this.m_ExistingSurfaceCombo.Location = new System.Drawing.Point(190, 120);
            this.m_ExistingSurfaceCombo.Name = "m_ExistingSurfaceCombo";
            this.m_ExistingSurfaceCombo.Size = new System.Drawing.Size(129, 21);
            this.m_ExistingSurfaceCombo.TabIndex = 7;
            // 
            // m_ExistingSurfaceLbl
            // 
            this.m_ExistingSurfaceLbl.AutoSize = true;
            this.m_ExistingSurfaceLbl.Location = new System.Drawing.Point(20, 123);
            this.m_ExistingSurfaceLbl.Name = "m_ExistingSurfaceLbl";
            this.m_ExistingSurfaceLbl.Size = new System.Drawing.Size(160, 13);
            this.m_ExistingSurfaceLbl.TabIndex = 6;
            this.m_ExistingSurfaceLbl.Text = "Select Toposurface to Overwrite";
            // 
            // m_OverwriteSurfaceRadio
            // 
            this.m_OverwriteSurfaceRadio.AutoSize = true;
            this.m_OverwriteSurfaceRadio.Location = new System.Drawing.Point(4, 97);
            this.m_OverwriteSurfaceRadio.Name = "m_OverwriteSurfaceRadio";
            this.m_OverwriteSurfaceRadio.Size = new System.Drawing.Size(149, 17);
            this.m_OverwriteSurfaceRadio.TabIndex = 5;
            this.m_OverwriteSurfaceRadio.TabStop = true;
            this.m_OverwriteSurfaceRadio.Text = "Overwrite Existing Surface";
            this.m_OverwriteSurfaceRadio.UseVisualStyleBackColor = true;
            // 
            // m_PhaseComboBox
            // 
            this.m_PhaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_PhaseComboBox.FormattingEnabled = true;
            this.m_PhaseComboBox.Location = new System.Drawing.Point(190, 53);
            this.m_PhaseComboBox.Name = "m_PhaseComboBox";
            this.m_PhaseComboBox.Size = new System.Drawing.Size(129, 21);
            this.m_PhaseComboBox.TabIndex = 4;
            // 
            // m_PhaseLbl
            // 
            this.m_PhaseLbl.AutoSize = true;
            this.m_PhaseLbl.Location = new System.Drawing.Point(20, 56);
            this.m_PhaseLbl.Name = "m_PhaseLbl";
            this.m_PhaseLbl.Size = new System.Drawing.Size(37, 13);
            this.m_PhaseLbl.TabIndex = 3;
            this.m_PhaseLbl.Text = "Phase";
            // 
            // m_NameLbl
            // 
            this.m_NameLbl.AutoSize = true;
            this.m_NameLbl.Location = new System.Drawing.Point(20, 29);
            this.m_NameLbl.Name = "m_NameLbl";
            this.m_NameLbl.Size = new System.Drawing.Size(35, 13);
            this.m_NameLbl.TabIndex = 1;
            this.m_NameLbl.Text = "Name";
            // 
            // m_NameTextBox
            // 
            this.m_NameTextBox.Location = new System.Drawing.Point(190, 26);
            this.m_NameTextBox.Name = "m_NameTextBox";
            this.m_NameTextBox.Size = new System.Drawing.Size(261, 20);
            this.m_NameTextBox.TabIndex = 2;
            // 
            // m_NewSurfaceRadio
            // 
            this.m_NewSurfaceRadio.AutoSize = true;
            this.m_NewSurfaceRadio.Location = new System.Drawing.Point(4, 4);
            this.m_NewSurfaceRadio.Name = "m_NewSurfaceRadio";
            this.m_NewSurfaceRadio.Size = new System.Drawing.Size(132, 17);
            this.m_NewSurfaceRadio.TabIndex = 0;
            this.m_NewSurfaceRadio.TabStop = true;
            this.m_NewSurfaceRadio.Text = "Add as a New Surface";
            this.m_NewSurfaceRadio.UseVisualStyleBackColor = true;
            this.m_NewSurfaceRadio.CheckedChanged += new System.EventHandler(this.NewSurfaceRadioCheckedChanged);
            // 
            // SurfaceInformation
            // 
            this.AcceptButton = this.m_ButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_ButtonCancel;
            this.ClientSize = new System.Drawing.Size(484, 257);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_ButtonOk);
            this.Controls.Add(this.m_ButtonCancel);
            this.Controls.Add(this.m_SurfaceInfoGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimumSize = new System.Drawing.Size(490, 289);
            this.Name = "SurfaceInformation";
            this.Text = "SurfaceInformation";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnSurfaceInformationClosing);
            this.m_SurfaceInfoGroupBox.ResumeLayout(false);
            this.m_SurfaceInfoGroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region Member Variables

        private IContainer components;

        /// <summary>
        /// These controls are created and laid out in InitializeComponent; panel1 holds both radio
        /// buttons, which makes them one mutually exclusive group.
        /// </summary>
        private GroupBox m_SurfaceInfoGroupBox;
        private Button m_ButtonCancel;
        private Button m_ButtonOk;
        private Panel panel1;
        private RadioButton m_NewSurfaceRadio;
        private ComboBox m_ExistingSurfaceCombo;
        private Label m_ExistingSurfaceLbl;
        private RadioButton m_OverwriteSurfaceRadio;
        private ComboBox m_PhaseComboBox;
        private Label m_PhaseLbl;
        private Label m_NameLbl;
        private TextBox m_NameTextBox;
        private Label m_NumberPntValueLbl;
        private Label m_NumberPntLbl;

        #endregion
    }
}
