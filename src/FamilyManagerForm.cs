/*
 * Lists the families in a Revit project whose site ID parameter matches one family kind, and lets
 * the user add, copy, load, modify and save them from a modal dialog. The constructor reads
 * matching family symbols, opens each family for editing and builds one FamilyBinder per family
 * name. UpdateListView turns those binders into rows tagged with the family name. Add, Copy and
 * Load each create a family document, append a binder to m_FamilyList, select its row and hand it
 * to Modify, which opens TypeManagerForm on that binder. Save writes modified families to disk and
 * loads them back into the project, and a completed Save or Close closes every document that was
 * not open when the dialog was built. Rows map to binders only by family name, so m_FamilyList and
 * the list view must be kept in step through UpdateListView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using static DraviLix.EPShared;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// The dialog's state is m_FamilyList, the list view rows rebuilt from it, and the Revit
    /// documents opened while the dialog runs.
    /// </summary>
    public class FamilyManagerForm : BaseDialog
    {
        #region Private Members

        /// <summary>
        /// The host project passed to the constructor; its Application is used to open family files
        /// and to list the open documents.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// Holds one binder per family. Rows are matched to entries by family name, not by row
        /// position, so sorting the list view does not break the mapping.
        /// </summary>
        private List<FamilyBinder> m_FamilyList;
        /// <summary>
        /// The kind of family this dialog manages. Its integer value, formatted as three digits, is
        /// compared with the site ID parameter of symbols and types. The Street default is replaced
        /// in the constructor.
        /// </summary>
        private IxnelixID m_CurrentFamilyType = IxnelixID.Street;
        /// <summary>
        /// Replaced by a new container for each family that OnSaveButtonClicked loads; the
        /// TransactionContainer property exposes it.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        /// <summary>
        /// The last column clicked for sorting; -1 means none yet, so the first click on any column
        /// sorts ascending.
        /// </summary>
        private int m_nMixtListViewSortColumn = -1;
        /// <summary>
        /// Paths of the documents that were open when the binders were read; CloseDocuments closes
        /// any document whose path is not in this list.
        /// </summary>
        private List<string> m_OpenedFileList = new List<string>();

        private IContainer components;
        private GroupBox m_FamilyManagerGrpBox;
        private ListView m_FamilyManagerListView;
        private Button m_CopyButton;
        private Button m_ModifyButton;
        private Button m_AddButton;
        private Button m_CloseButton;
        private Button m_SaveButton;
        private Label m_FamilyManagerLbl;
        private Button m_LoadButton;

        #endregion

        #region Public Members
        public Document Document { get { return m_Document; } }
        /// <summary>
        /// Wraps the live list, so callers see later additions and removals but cannot make them.
        /// </summary>
        public ReadOnlyCollection<FamilyBinder> FamilyList { get { return new ReadOnlyCollection<FamilyBinder>(m_FamilyList); } }
        public TransactionContainer TransactionContainer { get { return m_TransactionContainer; } }
        #endregion

        /// <summary>
        /// Happens when Family Manager dialog is called
        /// </summary>
        /// <param name="_CurDocument">.rvt Document</param>
        /// <param name="_CurrType">Current calling family type</param>
        public FamilyManagerForm(Document _CurDocument, IxnelixID _CurrType)
        {
            // The controls must exist before SetStringValues writes their texts, and
            // m_CurrentFamilyType must be set first because SetStringValues switches on it to
            // choose labels.
            InitializeComponent();
            m_CurrentFamilyType = _CurrType;
            SetStringValues();
            m_Document = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_FamilyList = new List<FamilyBinder>();
            // Fills m_FamilyList from the project and records the open documents; only after that
            // can UpdateListView build rows.
            PopulateFamilyAndSymbolLists(true);
            UpdateListView();
            // Paired with SetDialogPosition, which OnFormClosing calls.
            GetDialogPosition();
        }

        /// <summary>
        /// updating family and path strings in listview
        /// </summary>
        private void UpdateListView()
        {
            // Rebuilds every row from m_FamilyList, so any change to the list shows only after a
            // call here.
            m_FamilyManagerListView.Items.Clear();
            foreach (FamilyBinder CurrentBinder in m_FamilyList)
            {
                ListViewItem CurrentListViewItem = new ListViewItem();
                CurrentListViewItem = m_FamilyManagerListView.Items.Add(CurrentBinder.FamilyName);
                // The Tag holds the family name, which FindSelectedFamilyIndex and
                // SelectRowOfBinder use to map a row back to its binder.
                CurrentListViewItem.Tag = CurrentBinder.FamilyName;
                // Second column, under the Path header added in SetStringValues.
                CurrentListViewItem.SubItems.Add(CurrentBinder.FamilyPath);
            }
            // Selecting the first row gives Modify and Copy a default target. With no binders no
            // row is selected, and those actions show NoFamilySelectedMessage.
            if (m_FamilyManagerListView.Items.Count > 0)
            {
                m_FamilyManagerListView.Items[0].Selected = true;
            }
        }//end of UpdateListView

        /// <summary>
        // Happens when Family Manager dialog is called, In this 
        // fucnction we get all currently loaded types for a specific
        // category. From these types we get styles and their path name,
        // load those families in a hidden document and get info of
        // its styles
        /// </summary>
        /// <param name="_bCheckForFamily">Check who is calling this function. If true it's FamilyManager</param>
        private void PopulateFamilyAndSymbolLists(bool _bCheckForFamily)
        {
            Parameter CurLanddCadID = null;
            Document FamilyManagerFilterDocument = null;
            string strCurrentFamilyType;
            // Formats the enum's integer value with at least three digits, so a value of 7 becomes
            // "007". The site ID parameter text is compared with this ignoring case.
            strCurrentFamilyType = Convert.ToInt32(m_CurrentFamilyType).ToString("000");

            // Starts empty so that repeated calls do not duplicate binders.
            m_FamilyList.Clear();
            
            // The paths are recorded before any family is opened by EditFamily below, so
            // CloseDocuments later keeps only documents that were already open.
            foreach (Document OpenDocument in m_Document.Application.Documents)
            {
                m_OpenedFileList.Add(OpenDocument.PathName);
            }
            
            CurLanddCadID       = null;
            FamilySymbol Family = null;
            FilteredElementCollector FamilySymbols = new FilteredElementCollector(m_Document);
            FamilySymbols.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Site);
            // Keeps family symbols in the site category whose site ID parameter equals the
            // formatted kind. The query is deferred and runs once, at ToList.
            var CurFamilySymbols = from CurrentElement in FamilySymbols where (CurLanddCadID = CurrentElement.LookupParameter(RevitParameters.SiteworksIDFamilyParameter)) != null && string.Compare(CurLanddCadID.AsString(), strCurrentFamilyType, true) == 0 select CurrentElement;
            var CurrentFamilySymbols = CurFamilySymbols.ToList();
            Family = null;
            string familyname;
            foreach (Autodesk.Revit.DB.Element Element in CurrentFamilySymbols)
            {
                Family = Element as FamilySymbol;
                if (Family != null && Family.Category != null)
                {
                    // The ID is read again for each symbol, so a symbol without the parameter or
                    // with another value is skipped.
                    CurLanddCadID = Family.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                    if (CurLanddCadID != null)
                    {
                        if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(m_CurrentFamilyType).ToString("000"), true) == 0)
                        {
                            // Prevent creation of additional Types that are equal but with different casing
                            familyname = Family.Family.Name;
                            // Several symbols of one family reach this point. Only the first
                            // creates a binder; later ones find an existing binder with that name,
                            // compared ignoring case.
                            var q = from CurrentBinder in m_FamilyList where string.Compare(CurrentBinder.FamilyName, familyname, true) == 0 select CurrentBinder;
                            if (q.FirstOrDefault() == null)
                            {
                                FamilyBinder CurrentBinder = null;
                                string path = string.Empty;
                                // EditFamily opens the family as its own document. Its PathName
                                // becomes the binder path, and the binder keeps the document for
                                // Modify and Save.
                                FamilyManagerFilterDocument = m_Document.EditFamily(Family.Family);
                                if (FamilyManagerFilterDocument != null)
                                {
                                    path = FamilyManagerFilterDocument.PathName;
                                    CurrentBinder = new FamilyBinder(Family.Family.Name, path, null, Family.Family);
                                    CurrentBinder.FamilyTypeList = PopulateFamilyTypeSetList(FamilyManagerFilterDocument, Family.Family.Name);
                                    CurrentBinder.FamilyDocument = FamilyManagerFilterDocument;
                                    // Marks families that came from the project; Save does not
                                    // load an unmodified Loaded binder again.
                                    CurrentBinder.Loaded = true;
                                    m_FamilyList.Add(CurrentBinder);
                                }
                            }
                        }
                    }
                }
            }
        }//end of PopulateFamilyAndSymbols

        /// <summary>
        /// Returns the index of the first binder whose name and path both equal _Binder's, or -1
        /// when nothing matches or the binder is null. The comparison is case-sensitive, so "Curb
        /// A" does not match "curb a" even at the same path.
        /// </summary>
        private int CheckForDuplicates(FamilyBinder _Binder)
        {
            if (_Binder == null)
            {
                return -1;
            }
            FamilyBinder CurrentBinder = null;
            for (int i = 0; i < m_FamilyList.Count; i++)
            {
                CurrentBinder = m_FamilyList[i];
                if (string.Compare(CurrentBinder.FamilyName, _Binder.FamilyName, false) == 0 && string.Compare(CurrentBinder.FamilyPath, _Binder.FamilyPath, false) == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Runs after the Load dialog. It assumes the binder just added is the last entry of
        /// m_FamilyList.
        /// </summary>
        private void CheckForDuplicates(DialogResult _CurrentResult)
        {
            // Does nothing when the Load dialog was cancelled or when no binder exists.
            if (_CurrentResult != DialogResult.OK || m_FamilyList.Count == 0)
            {
                return;
            }
            // Get current binder
            FamilyBinder CurrentBinder = m_FamilyList[m_FamilyList.Count - 1];
            string strName = CurrentBinder.FamilyName;
            string strPath = CurrentBinder.FamilyPath;
            bool bIsDuplicate = false;
            // Stops one short of the last entry because that entry is the new binder itself, which
            // would always match.
            for (int i = 0; i < m_FamilyList.Count - 1; i++)
            {
                // compare name and path
                if (string.Compare(m_FamilyList[i].FamilyName, strName, false) == 0 && string.Compare(m_FamilyList[i].FamilyPath, strPath, false) == 0)
                {
                    bIsDuplicate = true;
                    break;
                }
            }
            // The duplicate is the newest entry, so removing the last element drops it and keeps
            // the earlier binder; the rows are then rebuilt to match.
            if (bIsDuplicate)
            {
                RevitMessageBox.Show(LocalRM.GetString("DuplicateFamilyInFamilyManagerMessage"), LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                m_FamilyList.RemoveAt(m_FamilyList.Count - 1);
                UpdateListView();
            }
        }

        /// <summary>
        /// Selects the row whose Tag holds the binder's family name.
        /// </summary>
        private void SelectRowOfBinder(FamilyBinder _Binder)
        {
            // Matches the Tag case-sensitively and stops at the first hit. With MultiSelect off,
            // selecting that row clears any other selection; if no row matches, the selection is
            // left as it is.
            foreach (ListViewItem CurrentItem in m_FamilyManagerListView.Items)
            {
                if (string.Compare((string)CurrentItem.Tag, _Binder.FamilyName, false) == 0)
                {
                    CurrentItem.Selected = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Sets the dialog's texts, help ID and list view columns from m_CurrentFamilyType. The
        /// constructor calls it once; a second call would add the two columns again.
        /// </summary>
        private void SetStringValues()
        {
            m_LoadButton.Text = LocalRM.GetString("AMP_LoadDialog");
            m_AddButton.Text = LocalRM.GetString("AMP_New_NewFamilyDialog");
            m_ModifyButton.Text = LocalRM.GetString("AMP_ModifyDialog");
            m_CopyButton.Text = LocalRM.GetString("AMP_CopyDialog");

            string MgrPanelString = string.Empty;
            string FamilyTypeManagerString = string.Empty;
            MgrPanelString = LocalRM.GetString("FamilyManagerRibbonPanel");

                    // Street, Curb, Sidewalk, RetainingWall, Steps, ParkingLot and SoftTerrain set
                    // the label. PlantMix and PatioWalk keep the designer label text, and they and
                    // Steps set no ContextualHelpID. A kind without a case leaves
                    // FamilyTypeManagerString empty, so the title is only the suffix.
                    switch(m_CurrentFamilyType)
                    {
                        case IxnelixID.PlantMix:
                            FamilyTypeManagerString = LocalRM.GetString("PlantMixString");
                            break;
                        case IxnelixID.PatioWalk:
                            FamilyTypeManagerString = LocalRM.GetString("PatioWalkString");
                            break;
                        case IxnelixID.Street:
                            FamilyTypeManagerString = LocalRM.GetString("StreetTypeManagerString");
                            m_FamilyManagerLbl.Text = LocalRM.GetString("FamilyManagerLblStreetText");
                            ContextualHelpID = "HID_SDfamilyMgrStreet";
                            break;
                        case IxnelixID.Curb:
                            FamilyTypeManagerString = LocalRM.GetString("CurbTypeManagerString");
                            m_FamilyManagerLbl.Text = LocalRM.GetString("FamilyManagerLblCurbText");
                            ContextualHelpID = "HID_SDfamilyMgrCurb";
                            break;
                        case IxnelixID.Sidewalk:
                            FamilyTypeManagerString = LocalRM.GetString("SidewalkTypeManagerString");
                            m_FamilyManagerLbl.Text = LocalRM.GetString("FamilyManagerLblSidewalkText");
                            ContextualHelpID = "HID_SDfamilyMgrSidewalk";
                            break;
                        case IxnelixID.RetainingWall:
                            FamilyTypeManagerString = LocalRM.GetString("RetainingWallManagerString");
                            m_FamilyManagerLbl.Text = LocalRM.GetString("FamilyManagerLblRetainingWallText");
                            ContextualHelpID = "HID_SDfamilyMgrRetainingWall";
                            break;
                        case IxnelixID.Steps:
                            FamilyTypeManagerString = LocalRM.GetString("StepsManagerString");
                            m_FamilyManagerLbl.Text = LocalRM.GetString("FamilyManagerLblStepsText");
                            break;
                        case IxnelixID.ParkingLot:
                            FamilyTypeManagerString = LocalRM.GetString("ParkingLotManagerString");
                            m_FamilyManagerLbl.Text = LocalRM.GetString("FamilyManagerLblParkingLotText");
                            ContextualHelpID = "HID_SDfamilyMgrParkinglot";
                            break;
                        case IxnelixID.SoftTerrain:
                            FamilyTypeManagerString = LocalRM.GetString("SoftTerrainManagerString");
                            m_FamilyManagerLbl.Text = LocalRM.GetString("FamilyManagerLblSoftTerrainText");
                            ContextualHelpID = "HID_SDfamilyMgrSoftTerrain";
                            break;
                    }
            // The title and the group box caption are the kind's name followed by a fixed suffix.
            this.Text = FamilyTypeManagerString + LocalRM.GetString("_FamilyManagerString");
            m_FamilyManagerGrpBox.Text = FamilyTypeManagerString + LocalRM.GetString("_FamiliesInModelString");

            // populating Column names
            List<string> ColumnTitles = new List<string>();
            ColumnTitles.Add(LocalRM.GetString("FamilyString"));
            ColumnTitles.Add(LocalRM.GetString("Path"));

            // Initializing List View Section;
            m_FamilyManagerListView.View = System.Windows.Forms.View.Details;
            m_FamilyManagerListView.MultiSelect = false;

            // adding Style column names
            for (int i = 0; i < ColumnTitles.Count; i++)
            {
                // Each column takes half the list view width less 6. At the designer width of 407
                // that is (407 - 6) / 2 = 200 pixels, using integer division.
                m_FamilyManagerListView.Columns.Add(ColumnTitles[i], (m_FamilyManagerListView.Width - 6) / 2, HorizontalAlignment.Center);
            }
            // justify list view column
            m_FamilyManagerListView.Columns[1].TextAlign = HorizontalAlignment.Left;
        }

        #region Control_Events

        private void OnFamilyManagerModifyClicked(object sender, EventArgs e)
        {
            Modify();
        }

        /// <summary>
        /// Finds a family document for the selected binder and opens TypeManagerForm on it. Add,
        /// Copy and Load call this right after appending and selecting a new binder, so in that
        /// case it edits the new one.
        /// </summary>
        private void Modify()
        {
            int Index = -1;
            List<FamilyBinder> CurrentFamilyBinderList = new List<FamilyBinder>();
                  
            // The return value is not used. Index stays -1 when no row is selected, which skips
            // all work after the error message.
            FindSelectedFamilyIndex(ref Index);
            Document FamilyDocument = null;
            if (Index >= 0)
            {
                FamilyBinder CurrentBinder = m_FamilyList[Index];
                try
                {
                    // The document comes from one of three places. When the binder has none, the
                    // file at its path is opened. When the binder's document file exists on disk,
                    // the document already open at the binder path is reused, or the file is
                    // opened. Otherwise the binder's document is used as is.
                    if (CurrentBinder.FamilyDocument == null)
                    {
                        FamilyDocument = m_Document.Application.OpenDocumentFile(CurrentBinder.FamilyPath);
                    }
                    else if (File.Exists(CurrentBinder.FamilyDocument.PathName))
                    {
                        if (!ManagePlants.IsDocumentOpen(CurrentBinder.FamilyDocument.Application, CurrentBinder.FamilyPath, ref FamilyDocument))
                        {
                            FamilyDocument = m_Document.Application.OpenDocumentFile(CurrentBinder.FamilyPath);
                        }
                    }
                    else
                    {
                        FamilyDocument = CurrentBinder.FamilyDocument;
                    }
                }
                catch (Exception)
                {
                    // If opening throws, the code tries again to find the document open at the
                    // binder path through the binder document's Application, and opens the file if
                    // it is not open.
                    if (!ManagePlants.IsDocumentOpen(CurrentBinder.FamilyDocument.Application, CurrentBinder.FamilyPath, ref FamilyDocument))
                    {
                        FamilyDocument = m_Document.Application.OpenDocumentFile(CurrentBinder.FamilyPath);
                    }
                }                       
                // The binder is passed by ref, so the form can replace it. The replacement is
                // written back to the list only when the form returns OK.
                TypeManagerForm TypeManager = new TypeManagerForm(ref CurrentBinder, FamilyDocument, m_CurrentFamilyType, m_Document);
                
                if (TypeManager.ShowDialog() == DialogResult.OK)
                {
                    m_FamilyList[Index] = CurrentBinder;
                }
                // Reselects the edited row by the binder's family name.
                SelectRowOfBinder(m_FamilyList[Index]);
            }
        }

        private void OnFamilyManagerAddClicked(object sender, EventArgs e)
        {
            AddFamily();
        }

        /// <summary>
        /// Gets a new binder from NewFamilyForm, creates its family document, adds it to the list
        /// and opens it in Modify.
        /// </summary>
        private void AddFamily()
        {
            FamilyBinder CurrentBinder = new FamilyBinder();
            Document FamilyDocument = null;
            List<FamilyTypeContainer> ListOfFamilyTypes = new List<FamilyTypeContainer>();
            // NewFamilyForm fills CurrentBinder through the ref parameter.
            NewFamilyForm CurrentTypeAfterCopy = new NewFamilyForm(ref CurrentBinder, m_Document, m_CurrentFamilyType);
            CurrentTypeAfterCopy.ShowDialog();
            if (CurrentTypeAfterCopy.DialogResult == DialogResult.OK)
            {
                // A binder with the same name and path as an existing one is rejected before any
                // document is created.
                if (CheckForDuplicates(CurrentBinder) >= 0)
                {
                    RevitMessageBox.Show(LocalRM.GetString("DuplicateFamilyInFamilyManagerMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return;
                }
                // Nothing is created unless the binder comes back from the form with IsModified
                // set.
                if (CurrentBinder.IsModified)
                {
                    CurrentBinder.IsModified = true;
                    // Builds the family document from the binder's type list and path. If that
                    // fails, nothing is added and an error is shown.
                    if (ManageFamily.CreateNewFamilyDocument(m_Document, CurrentBinder.FamilyTypeList, m_CurrentFamilyType, CurrentBinder.FamilyPath, ref FamilyDocument))
                    {
                        CurrentBinder.FamilyDocument = FamilyDocument;
                        if (FamilyDocument != null)
                        {
                            // The types are read back from the new document. This stays null if no
                            // type there matches the kind, which later makes Save refuse to
                            // proceed.
                            CurrentBinder.FamilyTypeList = PopulateFamilyTypeSetList(FamilyDocument, CurrentBinder.FamilyName);
                        }                            
                        // The binder goes last, and UpdateListView then selects the first row, so
                        // the new row is selected explicitly before Modify runs.
                        m_FamilyList.Add(CurrentBinder);
                        UpdateListView();                        
                        if (m_FamilyManagerListView.Items.Count > 0)
                        {
                            // The new binder is last in m_FamilyList; its row is selected and
                            // Modify edits it.
                            SelectRowOfBinder(CurrentBinder);
                            Modify();
                        }
                    }
                    else
                    {
                        string strError = LocalRM.GetString("UnableCreateFamilyString");
                        RevitMessageBox.Show(strError, LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    }
                }
            }
        }

        /// <summary>
        /// Writes to the ref parameter the m_FamilyList index of the binder whose name matches the
        /// selected row's Tag, ignoring case, and returns true. With nothing selected it shows an
        /// error, leaves the index at -1 and returns false. The index can also stay -1 when a row
        /// is selected but no binder name matches.
        /// </summary>
        private bool FindSelectedFamilyIndex(ref int _nSelectedIndex)
        {
            int CntOfSelectedItems = -1;
            int i = -1, j = -1;
            int nSelectedIndex = -1;
            _nSelectedIndex = nSelectedIndex;

            //check if any of the current items in listview are selected
            if ((CntOfSelectedItems = m_FamilyManagerListView.SelectedItems.Count) >= 1)
            {
                // MultiSelect is off, so at most one row is checked. If several binders share the
                // name, the last one wins.
                for (i = 0; i < CntOfSelectedItems; i++)
                {
                    for (j = 0; j < m_FamilyList.Count; j++)
                    {
                        FamilyBinder CurrentBinder = m_FamilyList[j];
                        if (string.Compare((string)m_FamilyManagerListView.SelectedItems[i].Tag, CurrentBinder.FamilyName, true) == 0)
                        {
                            _nSelectedIndex = j;
                        }

                    }
                }
            }
            else
            {
                string strError = string.Empty;
                strError = LocalRM.GetString("NoFamilySelectedMessage");
                RevitMessageBox.Show(strError, LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the types of a family document that carry the current kind's site ID and pairs
        /// each with its parameter set. All work runs inside a transaction that is rolled back at
        /// the end, so this read leaves the family document unchanged. Returns null, not an empty
        /// list, when no type matches.
        /// </summary>
        private List<FamilyTypeContainer> PopulateFamilyTypeSetList(Document _FamilyDocument, string _strFamilyName)
        {
            TransactionContainer TransContainer = new TransactionContainer(_FamilyDocument);
            TransContainer.Start(LocalRM.GetString("GetFamilyTypesTransaction"));
            TransContainer.BeginTransaction();

            FamilyManager CurFamilymanager = _FamilyDocument.FamilyManager;

            List<FamilyTypeContainer> ListOfFamilyTypes = null;
            string strParamterValue = string.Empty;
            string strOrientation = string.Empty;
            List<FamilyParameterTypeWrapper> FamilyParameterList = null;
            switch (m_CurrentFamilyType)
            {
                case IxnelixID.PlantMix:
                    FamilyParameterList = ManagePlants.PlantMixParamenterList();
                    break;
                case IxnelixID.PatioWalk:
                    FamilyParameterList = ManagePlants.PatioWalkParamenterList();
                    break;
                case IxnelixID.Street:
                    FamilyParameterList = ManageFamily.StreetParamenterList();
                    break;
                case IxnelixID.Curb:
                    FamilyParameterList = ManageFamily.CurbParameterList();
                    break;
                case IxnelixID.Sidewalk:
                    FamilyParameterList = ManageFamily.SideWalkParamterList();
                    break;
                case IxnelixID.RetainingWall:
                    FamilyParameterList = ManageFamily.RetainingWallParameterList();
                    break;
                case IxnelixID.Steps:
                    FamilyParameterList = ManageFamily.StepsParameterList();
                    break;
                case IxnelixID.ParkingLot:
                    FamilyParameterList = ManageFamily.ParkingLotParameterList();
                    break;
                case IxnelixID.SoftTerrain:
                    FamilyParameterList = ManageFamily.SoftTerrainParameterList();
                    break;
            }

            ProgressBarForm LoadProgressBar;

            LoadProgressBar = new ProgressBarForm();
            LoadProgressBar.MinValue = 0;
            // The bar's maximum is the count of all types, but it advances only for matching
            // types; SetMaxValue below fills it before it closes.
            LoadProgressBar.MaxValue = CurFamilymanager.Types.Size;
            LoadProgressBar.Message = LocalRM.GetString("ProgressbarLoadingFamilyMessage");
            LoadProgressBar.ShowForm();
            LoadProgressBar.Refresh();

            foreach (FamilyType CurrentType in CurFamilymanager.Types)
            {
                // The parameter is looked up on the family, so each type is first checked for a
                // value before its text is compared.
                FamilyParameter CurrentLanddCadIDParam = CurFamilymanager.get_Parameter(RevitParameters.SiteworksIDFamilyParameter);
                if (CurrentLanddCadIDParam != null && CurrentType.HasValue(CurrentLanddCadIDParam))
                {
                    // Uses the same three-digit, case-insensitive comparison as
                    // PopulateFamilyAndSymbolLists, for example "007" for a kind whose value is 7.
                    if (string.Compare(CurrentType.AsString(CurrentLanddCadIDParam), Convert.ToInt32(m_CurrentFamilyType).ToString("000"), true) == 0)
                    {
                        if (ListOfFamilyTypes == null)
                        {
                            ListOfFamilyTypes = new List<FamilyTypeContainer>();
                        }
                        FamilyTypeWrapper NewITEMTYPE = new FamilyTypeWrapper(CurrentType);
                        // A type with a blank or whitespace-only name takes the family name, so
                        // every container shows a name.
                        if (NewITEMTYPE.FamilyTypeName.Trim() == string.Empty)
                        {
                            NewITEMTYPE.FamilyTypeName = _strFamilyName;
                        }

                        // GETTING CURRENT FAMILY - Paramenter tyPE'S ListOfFamilyTypes 
                        switch (m_CurrentFamilyType)
                        {
                            case IxnelixID.PlantMix:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManagePlants.GetPlantMixFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.PatioWalk:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManagePlants.GetPatioWalkFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.Street:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManageFamily.GetStreetFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.Curb:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManageFamily.GetCurbFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.Sidewalk:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManageFamily.GetSidewalkFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.RetainingWall:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManageFamily.GetRetainingWallFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.Steps:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManageFamily.GetStepsFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.ParkingLot:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManageFamily.GetParkingLotFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                            case IxnelixID.SoftTerrain:
                                ListOfFamilyTypes.Add(new FamilyTypeContainer(NewITEMTYPE, ManageFamily.GetSoftTerrainFamilyParameterSetForType(CurrentType, CurFamilymanager)));
                                break;
                        }                        
                        LoadProgressBar.UpdateProgressBar(1);
                    }
                }
            }

            // Fills the bar and waits 300 ms, so the full bar is visible before the progress form
            // closes.
            LoadProgressBar.SetMaxValue();
            System.Threading.Thread.Sleep(300);            
            LoadProgressBar.Close();            
            TransContainer.EndTransaction();            
            // Discards whatever the transaction held, leaving the family document as it was before
            // the read.
            TransContainer.Rollback();
           
            return ListOfFamilyTypes;
        }

        /// <summary>
        /// Formats one type's value of a named family parameter according to its storage type:
        /// doubles through ValueConversion.ToString, integers through Convert.ToString, and strings
        /// as they are. Returns false and leaves _strValue unchanged when the parameter is missing,
        /// has no value for the type, has another storage type, or holds a null string.
        /// </summary>
        private bool FindParamenterValue(FamilyManager FamilyManager, FamilyType type, string _strParamter, ref string _strValue)
        {
            bool bIsFound = false;
            FamilyParameter CurrentFamilyParamenter = FamilyManager.get_Parameter(_strParamter);
            if (CurrentFamilyParamenter != null && type.HasValue(CurrentFamilyParamenter))
            {
                switch (CurrentFamilyParamenter.StorageType)
                {
                    case (StorageType.Double):
                        if (type.AsDouble(CurrentFamilyParamenter) is double)
                        {
                            bIsFound = true;
                            _strValue = ValueConversion.ToString((double)type.AsDouble(CurrentFamilyParamenter));
                        }
                        break;
                    case (StorageType.Integer):
                        if (type.AsInteger(CurrentFamilyParamenter) is int)
                        {
                            bIsFound = true;
                            _strValue = Convert.ToString(type.AsInteger(CurrentFamilyParamenter));
                        }
                        break;
                    case (StorageType.String):
                        if (type.AsString(CurrentFamilyParamenter) != null)
                        {
                            bIsFound = true;
                            _strValue = type.AsString(CurrentFamilyParamenter);
                        }
                        break;
                }
            }
            return bIsFound;
        }

        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            bool bCheck = false;
            // Dirty Check
            // If at least one binder is modified, check if user wants to save, otherwise return OK
            foreach (FamilyBinder CurrentBinder in m_FamilyList)
            {
                if (CurrentBinder.IsModified)
                {
                    bCheck = true;
                    break;
                }
            }
            // If any binder is modified, the user gets a Yes/No prompt. Yes closes the extra
            // documents and ends the dialog with OK; No leaves the dialog open with nothing
            // closed. With no modified binder, the dialog closes at once.
            if (bCheck)
            {
                DialogResult MessageResult = RevitMessageBox.Show(LocalRM.GetString("SaveFamilyMessage"), LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (MessageResult == DialogResult.Yes)
                {
                    CloseDocuments();
                    // Setting DialogResult on the modal form closes it.
                    this.DialogResult = DialogResult.OK;
                }
                //else User is cancelling out
            }
            else
            {
                CloseDocuments();
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// For kinds other than PlantMix and PatioWalk, writes families to disk and loads them into
        /// the project; those two kinds go straight to closing documents and returning OK. Binders
        /// are handled in list order, so an early return leaves earlier binders already saved and
        /// loaded while the dialog stays open.
        /// </summary>
        private void OnSaveButtonClicked(object sender, EventArgs e)
        {
            List<FamilyTypeContainer> ListOfFamilyTypes = new List<FamilyTypeContainer>();
            switch(m_CurrentFamilyType)
            {
                case IxnelixID.PlantMix:
                case IxnelixID.PatioWalk:
                    break;
                case IxnelixID.Street:
                 case IxnelixID.Curb:
                 case IxnelixID.Sidewalk:
                 case IxnelixID.RetainingWall:
                case IxnelixID.ParkingLot:
                 case IxnelixID.Steps:
                 case IxnelixID.SoftTerrain:

                    foreach (FamilyBinder CurrentBinder in m_FamilyList)
                    {
                        // A binder with no types stops the whole save with an error, whether or
                        // not earlier binders were already processed.
                        if (CurrentBinder.FamilyTypeList == null || CurrentBinder.FamilyTypeList.Count <= 0)
                        {
                            RevitMessageBox.Show(LocalRM.GetString("ValidTypeMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                            return;
                        }
                        if (CurrentBinder.IsModified)
                        {
                            bool IsSave = true;
                            // A binder without a path asks for one. Cancelling clears IsSave, so
                            // this binder is skipped, but the loop goes on to the next binder.
                            if (CurrentBinder.FamilyPath == string.Empty)
                            {
                                SaveFileDialog SaveFileDlg = new SaveFileDialog();
                                SaveFileDlg.FilterIndex = 1;
                                SaveFileDlg.RestoreDirectory = true;
                                SaveFileDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
                                if (SaveFileDlg.ShowDialog() == DialogResult.OK)
                                {
                                    CurrentBinder.FamilyPath = SaveFileDlg.FileName;
                                }
                                else
                                {
                                    IsSave = false;
                                }
                            }

                            // A read-only family file can only be saved under a new path.
                            // Declining or cancelling stops the save for all remaining binders.
                            if (CurrentBinder.FamilyDocument.IsReadOnlyFile)
                            {
                                DialogResult CurrentDialogResult = RevitMessageBox.Show(LocalRM.GetString("ReadOnlySaveAsMessage"), LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                                if (CurrentDialogResult == DialogResult.Yes)
                                {
                                    SaveFileDialog SaveFileDlg = new SaveFileDialog();
                                    SaveFileDlg.FilterIndex = 1;
                                    SaveFileDlg.RestoreDirectory = true;
                                    SaveFileDlg.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
                                    if (SaveFileDlg.ShowDialog() == DialogResult.OK)
                                    {
                                        CurrentBinder.FamilyPath = SaveFileDlg.FileName;
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }

                            if (IsSave)
                            {
                                // The family already in the project is deleted in its own
                                // committed transaction before the saved file is loaded in its
                                // place.
                                if (CurrentBinder.BinderFamily != null)
                                {
                                    TransactionContainer CurContainer = new TransactionContainer(m_Document);
                                    CurContainer.Start(LocalRM.GetString("UpdatingFamilyTransaction"));
                                    CurContainer.BeginTransaction();
                                    m_Document.Delete(CurrentBinder.BinderFamily.Id);
                                    CurContainer.EndTransaction();
                                    CurContainer.Commit();
                                }

                                if (CurrentBinder.FamilyPath != string.Empty)
                                {
                                    SaveAsOptions Options = new SaveAsOptions();
                                    // Overwrites any file at the path, including the file the
                                    // family was read from.
                                    Options.OverwriteExistingFile = true;
                                    CurrentBinder.FamilyDocument.SaveAs(CurrentBinder.FamilyPath, Options);
                                    // A container's transaction starts only once, so each family
                                    // is loaded in a new one.
                                    m_TransactionContainer = new TransactionContainer(m_Document);
                                    m_TransactionContainer.Start(LocalRM.GetString("LoadFamilyToolTip") + CurrentBinder.FamilyPath);
                                    // The new container is passed by ref to LoadFamily, and the
                                    // load happens inside the transaction started just above.
                                    RevitUtility.LoadFamily(m_Document, CurrentBinder.FamilyPath, true, ref m_TransactionContainer);
                                    m_TransactionContainer.Commit();
                                }
                            }
                        }
                        else
                        {
                            // An unmodified binder is loaded only if it did not come from the
                            // project at construction and it has a path.
                            if (!CurrentBinder.Loaded)
                            {
                                if (CurrentBinder.FamilyPath != string.Empty)
                                {
                                    m_TransactionContainer = new TransactionContainer(m_Document);
                                    m_TransactionContainer.Start(LocalRM.GetString("LoadFamilyToolTip") + CurrentBinder.FamilyPath);
                                    m_TransactionContainer.BeginTransaction();
                                    RevitUtility.LoadFamily(m_Document, CurrentBinder.FamilyPath, true, ref m_TransactionContainer);
                                    m_TransactionContainer.EndTransaction();
                                    m_TransactionContainer.Commit();
                                }
                            }
                        }
                    }
                    break;
            }
            // Reached after all binders are handled, or directly for PlantMix and PatioWalk.
            CloseDocuments();
            this.DialogResult = DialogResult.OK;
        }

        private void OnRowSelected(object sender, EventArgs e)
        {
            // Double-clicking a row edits its binder.
            Modify();
        }

        // Sort column when column is clicked
        private void OnListViewColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking a new column sorts ascending; clicking the same column again toggles
            // between ascending and descending.
            if (e.Column != m_nMixtListViewSortColumn)
            {
                m_nMixtListViewSortColumn = e.Column;
                m_FamilyManagerListView.Sorting = SortOrder.Ascending;
            }
            else if (m_FamilyManagerListView.Sorting == SortOrder.Ascending)
            {
                m_FamilyManagerListView.Sorting = SortOrder.Descending;
            }
            else
            {
                m_FamilyManagerListView.Sorting = SortOrder.Ascending;
            }
            m_FamilyManagerListView.Sort();
            // The comparer is built from the clicked column and the order just chosen.
            m_FamilyManagerListView.ListViewItemSorter = new ListViewItemComparer(e.Column, m_FamilyManagerListView.Sorting);
        }

        private void CloseDocuments()
        {
            // Closes, without saving, each open document whose path matches none of the paths in
            // m_OpenedFileList, using RevitUtility.CompareFileNames for the match. This closes the
            // family documents opened or created by this dialog, so family edits not written by
            // OnSaveButtonClicked are discarded.
            foreach (Document OpenDocument in m_Document.Application.Documents)
            {
                bool isopened = false;
                foreach (string path in m_OpenedFileList)
                {
                    if (RevitUtility.CompareFileNames(path, OpenDocument.PathName) == 0)
                    {
                        isopened = true;
                        break;
                    }
                }
                if (!isopened)
                {
                    OpenDocument.Close(false);
                }
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Paired with GetDialogPosition, which is called at the end of the constructor.
            SetDialogPosition();
        }

        private void OnCopyButtonClicked(object sender, EventArgs e)
        {
            // Copies the selected binder into a new family at the path returned by CopyFamilyForm,
            // then opens the copy in Modify.
            int copyFromIndex = -1;
            List<FamilyBinder> CurrentFamilyBinderList = new List<FamilyBinder>();

            FindSelectedFamilyIndex(ref copyFromIndex);
            if (copyFromIndex >= 0)
            {
                FamilyBinder From = m_FamilyList[copyFromIndex];
                CopyFamilyForm CurrentTypeAfterCopy = new CopyFamilyForm(From, m_Document, m_CurrentFamilyType);
                DialogResult Cntns = CurrentTypeAfterCopy.ShowDialog();

                if (Cntns == DialogResult.OK)
                {
                    FamilyBinder To = new FamilyBinder();
                    Document FamilyDocument = null;
                    string NewPath = CurrentTypeAfterCopy.NewPath;
                    // An empty NewPath leaves the new binder unmodified, so nothing is created.
                    // Otherwise the name is the file name without its extension, so a path ending
                    // in "Curb B.rfa" gives "Curb B".
                    if (NewPath != string.Empty)
                    {
                        To.FamilyName = System.IO.Path.GetFileNameWithoutExtension(NewPath);
                        To.FamilyPath = NewPath;
                        To.IsModified = true;
                    }

                    if (To.IsModified)
                    {
                        List<FamilyTypeContainer> currentTypes = new List<FamilyTypeContainer>();
                        currentTypes = From.FamilyTypeList;
                        if (ManageFamily.CreateNewFamilyDocument(m_Document, To.FamilyTypeList, m_CurrentFamilyType, To.FamilyPath, ref FamilyDocument))
                        {
                            To.FamilyDocument = FamilyDocument;
                            if (FamilyDocument != null)
                            {
                                // The source binder's type containers are appended to the new
                                // binder's list, which is created first if it is null.
                                if (To.FamilyTypeList == null)
                                {
                                    To.FamilyTypeList = new List<FamilyTypeContainer>();
                                }
                                if (currentTypes != null)
                                {
                                    foreach (FamilyTypeContainer currentType in currentTypes)
                                    {
                                        To.FamilyTypeList.Add(currentType);
                                    } 
                                }                                
                            }
                            
                            
                            // The new binder goes last and its row is selected below.
                            m_FamilyList.Add(To);
                            UpdateListView();

                            if (m_FamilyManagerListView.Items.Count > 0)
                            {
                                SelectRowOfBinder(To);
                                Modify();
                            }
                          
                        }
                        else
                        {
                            string strError = LocalRM.GetString("UnableCreateFamilyString");
                            RevitMessageBox.Show(strError, LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void OnLoadButtonClicked(object sender, EventArgs e)
        {
            // Lets the user pick a single family file and passes it to LoadFamily.
            OpenFileDialog LoadFileDialog = new OpenFileDialog();
            DialogResult Result;

            LoadFileDialog.Filter = ApplicationUtility.GetString("FamilyFilePickerFilter");
            LoadFileDialog.FilterIndex = 1;
            LoadFileDialog.RestoreDirectory = true;
            LoadFileDialog.Multiselect = false;
            
            Result = LoadFileDialog.ShowDialog();

            if (Result == DialogResult.OK)
            {
                LoadFamily(LoadFileDialog.FileName);
            }

            // Runs on both OK and Cancel; CheckForDuplicates returns at once unless the result is
            // OK.
            CheckForDuplicates(Result);
        }

        private void LoadFamily(string _strFilePath)
        {
            // Builds a binder for a family file and resolves a clash with any binder of the same
            // name and path. It then creates the family document, reads its types, adds the binder
            // and opens it in Modify.
            FamilyBinder From = new FamilyBinder();
            Document FamilyDocument = null;
            string strPath = _strFilePath;
            // Takes the text after the last backslash and drops the extension, so a path ending in
            // "\Curb A.rfa" gives "Curb A". The file name must contain a '.', because LastIndexOf
            // returns -1 otherwise and Substring rejects a negative length.
            string strName = strPath.Substring(strPath.LastIndexOf("\\") + 1);
            strName = strName.Substring(0, strName.LastIndexOf('.'));
            From.FamilyName = strName;
            From.FamilyPath = _strFilePath;
            From.IsModified = true;

            if (From.IsModified)
            {
                int OccurrenceOfName = CheckForDuplicates(From);
                // On a match the user chooses: Yes removes the old binder so the new one replaces
                // it, and No abandons the load.
                if (OccurrenceOfName >= 0)
                {
                    DialogResult Result = RevitMessageBox.Show(LocalRM.GetString("DuplicateFamilyInFamilyManagerMessage")+" "+LocalRM.GetString("OverwriteMessage"), LocalRM.GetString("Error"), MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (Result == DialogResult.Yes)
                    {  
                        m_FamilyList.RemoveAt(OccurrenceOfName);                        
                    }
                    else
                    {
                        return;
                    }
                }
                if (ManageFamily.CreateNewFamilyDocument(m_Document, From.FamilyTypeList, m_CurrentFamilyType, From.FamilyPath, ref FamilyDocument))
                {
                    From.IsModified = true;
                    From.FamilyDocument = FamilyDocument;
                    if (FamilyDocument != null)
                    {
                        From.FamilyTypeList = PopulateFamilyTypeSetList(FamilyDocument, From.FamilyName);
                    }                    
                    // The binder goes last, and UpdateListView selects the first row, so the new
                    // row is selected explicitly before Modify runs.
                    m_FamilyList.Add(From);
                    
                    UpdateListView();

                    if (m_FamilyManagerListView.Items.Count > 0)
                    {
                        SelectRowOfBinder(From);
                        Modify();
                    }
                }
                else
                {
                    string strError = LocalRM.GetString("UnableCreateFamilyString");
                    RevitMessageBox.Show(strError, LocalRM.GetString("Error"), MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Close the form when pressing the escape key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFamilyManagerFormKeyDown(object sender, KeyEventArgs e)
        {
            // Escape goes through the Close handler, so the unsaved-changes prompt still applies.
            if (e.KeyCode == Keys.Escape)
            {
                OnCloseButtonClicked(null, null);
            }
        }

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components together with the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. SetStringValues later replaces the Load, Add, Modify and Copy texts,
        /// the title, the group caption and, for most kinds, the label text. AcceptButton makes
        /// Enter run Save.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_FamilyManagerGrpBox = new System.Windows.Forms.GroupBox();
            this.m_LoadButton = new System.Windows.Forms.Button();
            this.m_CopyButton = new System.Windows.Forms.Button();
            this.m_ModifyButton = new System.Windows.Forms.Button();
            this.m_AddButton = new System.Windows.Forms.Button();
            this.m_FamilyManagerListView = new System.Windows.Forms.ListView();
            this.m_CloseButton = new System.Windows.Forms.Button();
            this.m_SaveButton = new System.Windows.Forms.Button();
            this.m_FamilyManagerLbl = new System.Windows.Forms.Label();
            this.m_FamilyManagerGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_FamilyManagerGrpBox
            // 
            this.m_FamilyManagerGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FamilyManagerGrpBox.Controls.Add(this.m_LoadButton);
            this.m_FamilyManagerGrpBox.Controls.Add(this.m_CopyButton);
            this.m_FamilyManagerGrpBox.Controls.Add(this.m_ModifyButton);
            this.m_FamilyManagerGrpBox.Controls.Add(this.m_AddButton);
            this.m_FamilyManagerGrpBox.Controls.Add(this.m_FamilyManagerListView);
            this.m_FamilyManagerGrpBox.Location = new System.Drawing.Point(12, 43);
            this.m_FamilyManagerGrpBox.Name = "m_FamilyManagerGrpBox";
            this.m_FamilyManagerGrpBox.Size = new System.Drawing.Size(500, 289);
            this.m_FamilyManagerGrpBox.TabIndex = 1;
            this.m_FamilyManagerGrpBox.TabStop = false;
            this.m_FamilyManagerGrpBox.Text = "Family Manager";
            // 
            // m_LoadButton
            // 
            this.m_LoadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LoadButton.Location = new System.Drawing.Point(419, 106);
            this.m_LoadButton.Name = "m_LoadButton";
            this.m_LoadButton.Size = new System.Drawing.Size(75, 23);
            this.m_LoadButton.TabIndex = 4;
            this.m_LoadButton.Text = "Load";
            this.m_LoadButton.UseVisualStyleBackColor = true;
            this.m_LoadButton.Click += new System.EventHandler(this.OnLoadButtonClicked);
            // 
            // m_CopyButton
            // 
            this.m_CopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_CopyButton.Location = new System.Drawing.Point(419, 77);
            this.m_CopyButton.Name = "m_CopyButton";
            this.m_CopyButton.Size = new System.Drawing.Size(75, 23);
            this.m_CopyButton.TabIndex = 3;
            this.m_CopyButton.Text = "Copy";
            this.m_CopyButton.UseVisualStyleBackColor = true;
            this.m_CopyButton.Click += new System.EventHandler(this.OnCopyButtonClicked);
            // 
            // m_ModifyButton
            // 
            this.m_ModifyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ModifyButton.Location = new System.Drawing.Point(419, 48);
            this.m_ModifyButton.Name = "m_ModifyButton";
            this.m_ModifyButton.Size = new System.Drawing.Size(75, 23);
            this.m_ModifyButton.TabIndex = 2;
            this.m_ModifyButton.Text = "Modify";
            this.m_ModifyButton.UseVisualStyleBackColor = true;
            this.m_ModifyButton.Click += new System.EventHandler(this.OnFamilyManagerModifyClicked);
            // 
            // m_AddButton
            // 
            this.m_AddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_AddButton.Location = new System.Drawing.Point(419, 19);
            this.m_AddButton.Name = "m_AddButton";
            this.m_AddButton.Size = new System.Drawing.Size(75, 23);
            this.m_AddButton.TabIndex = 1;
            this.m_AddButton.Text = "Add";
            this.m_AddButton.UseVisualStyleBackColor = true;
            this.m_AddButton.Click += new System.EventHandler(this.OnFamilyManagerAddClicked);
            // 
            // m_FamilyManagerListView
            // 
            this.m_FamilyManagerListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_FamilyManagerListView.FullRowSelect = true;
            this.m_FamilyManagerListView.Location = new System.Drawing.Point(6, 19);
            this.m_FamilyManagerListView.MultiSelect = false;
            this.m_FamilyManagerListView.Name = "m_FamilyManagerListView";
            this.m_FamilyManagerListView.Size = new System.Drawing.Size(407, 264);
            this.m_FamilyManagerListView.TabIndex = 0;
            this.m_FamilyManagerListView.UseCompatibleStateImageBehavior = false;
            this.m_FamilyManagerListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.OnListViewColumnClick);
            this.m_FamilyManagerListView.DoubleClick += new System.EventHandler(this.OnRowSelected);
            // 
            // m_CloseButton
            // 
            this.m_CloseButton.Location = new System.Drawing.Point(435, 338);
            this.m_CloseButton.Name = "m_CloseButton";
            this.m_CloseButton.Size = new System.Drawing.Size(75, 23);
            this.m_CloseButton.TabIndex = 3;
            this.m_CloseButton.Text = "Close";
            this.m_CloseButton.UseVisualStyleBackColor = true;
            this.m_CloseButton.Click += new System.EventHandler(this.OnCloseButtonClicked);
            // 
            // m_SaveButton
            // 
            this.m_SaveButton.Location = new System.Drawing.Point(354, 338);
            this.m_SaveButton.Name = "m_SaveButton";
            this.m_SaveButton.Size = new System.Drawing.Size(75, 23);
            this.m_SaveButton.TabIndex = 2;
            this.m_SaveButton.Text = "Save";
            this.m_SaveButton.UseVisualStyleBackColor = true;
            this.m_SaveButton.Click += new System.EventHandler(this.OnSaveButtonClicked);
            // 
            // m_FamilyManagerLbl
            // 
            this.m_FamilyManagerLbl.AutoSize = true;
            this.m_FamilyManagerLbl.Location = new System.Drawing.Point(18, 13);
            this.m_FamilyManagerLbl.Name = "m_FamilyManagerLbl";
            this.m_FamilyManagerLbl.Size = new System.Drawing.Size(35, 13);
            this.m_FamilyManagerLbl.TabIndex = 0;
            this.m_FamilyManagerLbl.Text = "label1";
            // 
            // FamilyManagerForm
            // 
            this.AcceptButton = this.m_SaveButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 373);
            this.Controls.Add(this.m_FamilyManagerLbl);
            this.Controls.Add(this.m_SaveButton);
            this.Controls.Add(this.m_CloseButton);
            this.Controls.Add(this.m_FamilyManagerGrpBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MinimumSize = new System.Drawing.Size(530, 337);
            this.Name = "FamilyManagerForm";
            this.Text = "FamilyManager";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnFamilyManagerFormKeyDown);
            this.m_FamilyManagerGrpBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }//FamilyManagerForm
}//DraviLix
