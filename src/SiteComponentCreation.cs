/*
 * Runs the placement of one kind of site component in Revit, from a repeating dialog to graded
 * topography built through TopographySurfaceManagement. The constructor finds the base surface
 * when none is given, groups the component's site family symbols and finds or loads the placement
 * family; without a placement symbol, Run never opens a dialog. Each accepted dialog turns a drawn
 * or picked leg of lines and arcs into hidden host lines, then elevations, then a surface update,
 * all inside one transaction group. Every step reads the shared m_DisplayForm for its input and
 * m_TransactionContainer for its transactions, so both must be set before a placement starts. The
 * name methods at the end let the dialogs find free numbered names among placements and families.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// Places one kind of site component (soft terrain, sidewalk, street, retaining wall, curb,
    /// parking lot, feature line or point wipeout). It is the data buffer of the Locate dialogs:
    /// it holds the document, the families of the component's kind and the placement symbol, and
    /// answers the dialogs' name questions. Run shows the dialog until it is closed; each Insert
    /// takes a host line, places the markers, grades the proposed surface and builds the form.
    /// </summary>
    public class SiteComponentCreation
    {
        /// <summary>
        /// The document every collector, transaction and model curve in this class works on.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// Filled from the document in the constructor when the caller passes null; otherwise kept
        /// as passed.
        /// </summary>
        private TopographySurfaceContainer m_BaseSurface;
        private FamilyInstance m_BasePlacementFamilyInstance;
        /// <summary>
        /// Passed by ref to the surface update, so after a placement it holds whatever surface the
        /// update produced; elevation picks and wipeout previews read it.
        /// </summary>
        private TopographySurfaceContainer m_ProposedSurface;
        private FamilyInstance m_ProposedPlacementFamilyInstance;
        /// <summary>
        /// Decides the families collected, the dialog class, the transaction name and the special
        /// cases in placement.
        /// </summary>
        private IxnelixID m_CurrentIxnelixID;
        /// <summary>
        /// One container per family name, each holding that family's matching symbols; rebuilt from
        /// scratch by PopulateFamilyAndSymbolLists.
        /// </summary>
        private List<FamilyContainer> m_FamilyList;
        /// <summary>
        /// Stays null when neither the project nor the family file gives a placement symbol, which
        /// also turns m_bShowUI off.
        /// </summary>
        private FamilySymbol m_PlacementSymbol = null;
        /// <summary>
        /// Replaced after each placement by the container the placement settings hand back, so
        /// later transactions use the same object the surface update used.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        /// <summary>
        /// Set only in DisplayUI; the placement, elevation and name methods test its runtime class
        /// to decide which fields to read, so they rely on a dialog already being open.
        /// </summary>
        private BaseDialog m_DisplayForm = null;
        /// <summary>
        /// Looked up again at the start of every placement and used as the line style of the host
        /// lines.
        /// </summary>
        private Category m_MassLineSubCategory = null;
        /// <summary>
        /// Read from settings in Run and passed to the surface update; 1.0 is stored as the default
        /// when the setting is missing.
        /// </summary>
        private double m_dArcPointInterval = 0.0;
        /// <summary>
        /// Set false when no placement symbol could be found, which makes Run return before any
        /// dialog.
        /// </summary>
        private bool m_bShowUI = true;
        /// <summary>
        /// Separates a base name from its number, as in "Walk - 3"; every name method splits on
        /// this exact string.
        /// </summary>
        private string m_strNummericSeperator = " - ";

        /// <summary>
        /// The surfaces come in the order the Locate commands fill them: the base surface and its
        /// placement instance, then the proposed surface and its placement instance.
        /// </summary>
        public SiteComponentCreation(Document _CurDocument, TopographySurfaceContainer _BaseSurface, FamilyInstance _BasePlacementFamilyInstance,
            TopographySurfaceContainer _ProposedSurface, FamilyInstance _ProposedPlacementFamilyInstance, IxnelixID _CurrentIxnelixID)
        {
            m_Document = _CurDocument;
            m_BaseSurface = _BaseSurface;
            m_BasePlacementFamilyInstance = _BasePlacementFamilyInstance;
            m_ProposedSurface = _ProposedSurface;
            m_ProposedPlacementFamilyInstance = _ProposedPlacementFamilyInstance;
            m_CurrentIxnelixID = _CurrentIxnelixID;
            // Created before FindPlacementSymbol runs, because loading the placement family needs
            // a transaction.
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_FamilyList = new List<FamilyContainer>();

            // The commands do not look the base surface up again after the base surface dialog.
            if (m_BaseSurface == null)
            {
                // The lookup fills both the surface and its placement instance through ref
                // parameters.
                TopographySurfaceManagement.FindBaseIxnelixTopographySurface(m_Document, false, ref m_BaseSurface, ref m_BasePlacementFamilyInstance);
            }

            // The family lists depend only on m_CurrentIxnelixID, already set above.
            PopulateFamilyAndSymbolLists();
            // Last in the constructor, because it may turn off m_bShowUI and show a warning.
            FindPlacementSymbol();
        }

        #region Properties
        public Document Document
        {
            // Read-only; the document cannot change during the object's life.
            get { return m_Document; }
        }

        public ReadOnlyCollection<FamilyContainer> FamilyList
        {
            // A read-only view over the live list, so it shows the result of any later
            // PopulateFamilyAndSymbolLists call.
            get { return m_FamilyList.AsReadOnly(); }
        }

        public TransactionContainer TransactionContainer
        {
            // Settable from outside, replacing the container every later transaction in this class
            // uses.
            get { return m_TransactionContainer; }
            set { m_TransactionContainer = value; }
        }

        public string NUMMERIC_SEPERATOR
        {
            // Lets callers build names with the same separator the name methods split on.
            get { return m_strNummericSeperator; }
        }
        #endregion

        /// <summary>
        /// Site family symbols whose ID parameter is the component's id as three digits, grouped
        /// by family name and sorted by type name.
        /// </summary>
        public void PopulateFamilyAndSymbolLists()
        {
            // The enum's numeric value padded to three digits, so a value of 7 becomes "007"; that
            // is the form the ID parameter is compared against.
            string strCurrentFamilyType = Convert.ToInt32(m_CurrentIxnelixID).ToString("000");
            // Clearing first makes repeated calls rebuild the lists instead of adding duplicates.
            m_FamilyList.Clear();

            FilteredElementCollector FamilySymbols = new FilteredElementCollector(m_Document);
            // Site category only, so symbols of other categories with the same ID never join the
            // list.
            FamilySymbols.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Site);
            Parameter CurLanddCadID = null;
            // The where clause assigns CurLanddCadID for each element before comparing its string,
            // so elements lacking the parameter drop out; the comparison ignores case.
            var CurFamilySymbols = from CurrentElement in FamilySymbols where (CurLanddCadID = CurrentElement.LookupParameter(RevitParameters.SiteworksIDFamilyParameter)) != null && string.Compare(CurLanddCadID.AsString(), strCurrentFamilyType, true) == 0 select CurrentElement;
            foreach (Element CurrentElement in CurFamilySymbols.ToList())
            {
                FamilySymbol CurFamilySymbol = CurrentElement as FamilySymbol;
                // Elements that are not family symbols, or have no family, are skipped.
                if (CurFamilySymbol == null || CurFamilySymbol.Family == null)
                {
                    continue;
                }
                // Symbols are grouped by family name, ignoring case, so "Curb" and "curb" share
                // one container.
                FamilyContainer CurFamilyContainer = m_FamilyList.FirstOrDefault(fc => string.Compare(fc.FamilyName, CurFamilySymbol.Family.Name, true) == 0);
                if (CurFamilyContainer == null)
                {
                    CurFamilyContainer = new FamilyContainer(CurFamilySymbol.Family.Name);
                    // Families keep the order in which their first symbol was met; only the
                    // symbols inside each family are sorted.
                    m_FamilyList.Add(CurFamilyContainer);
                }
                CurFamilyContainer.FamilySymbolList.Add(CurFamilySymbol);
            }

            FamilySymbolComparer comparison = new FamilySymbolComparer();
            for (int i = 0; i < m_FamilyList.Count; i++)
            {
                m_FamilyList[i].FamilySymbolList.Sort(comparison);
            }
        }

        /// <summary>
        /// The generic model symbol with the site component placement id. The placement family the
        /// add-in ships is loaded when the project lacks it; without it nothing can be placed.
        /// </summary>
        private void FindPlacementSymbol()
        {
            // The ID that marks the placement family, padded to three digits like the component
            // IDs.
            string strPlacementID = Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000");
            FilteredElementCollector PlacementSymbols = new FilteredElementCollector(m_Document);
            // Placement symbols are searched among generic models, not site elements.
            PlacementSymbols.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel);
            Parameter CurLanddCadID = null;
            // Only the first match is taken when several symbols carry the placement ID.
            m_PlacementSymbol = (from CurrentElement in PlacementSymbols where (CurLanddCadID = CurrentElement.LookupParameter(RevitParameters.SiteworksIDFamilyParameter)) != null && string.Compare(CurLanddCadID.AsString(), strPlacementID, true) == 0 select CurrentElement).FirstOrDefault() as FamilySymbol;
            if (m_PlacementSymbol != null)
            {
                // A symbol already in the project ends the search without loading anything.
                return;
            }

            string strPlacementFamilyFilename = string.Empty;
            Family LoadedFamily = null;
            // The family file is loaded only when this call reports it as found and hands back its
            // full name.
            if (RevitUtility.GetFullFamilyFilenameIfExist(m_strPlacementFamilyFileName, ref strPlacementFamilyFilename))
            {
                // The transaction name is the localized text followed by the file name, without
                // its folder.
                m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocatePlacementFamilyTransaction") + System.IO.Path.GetFileName(strPlacementFamilyFilename));
                RevitUtility.LoadFamily(m_Document, strPlacementFamilyFilename, out LoadedFamily, true, ref m_TransactionContainer);
                // The load is committed on its own, outside any placement group, so the family
                // stays even if a later placement is rolled back.
                m_TransactionContainer.Commit();
                if (LoadedFamily != null)
                {
                    // The first symbol of the loaded family is taken; the loop stops after one id.
                    foreach (ElementId CurSymbolId in LoadedFamily.GetFamilySymbolIds())
                    {
                        m_PlacementSymbol = m_Document.GetElement(CurSymbolId) as FamilySymbol;
                        break;
                    }
                }
            }
            if (m_PlacementSymbol == null)
            {
                // Turning off the UI here keeps Run from opening a dialog that could place
                // nothing.
                m_bShowUI = false;
                RevitMessageBox.Show(EPShared.LocalRM.GetString("PlacementFamilyNotLoadedMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// File name of the placement family that FindPlacementSymbol loads when the project has no
        /// symbol with the placement ID.
        /// </summary>
        private const string m_strPlacementFamilyFileName = "Site Component Placement.rfa";

        public void Run()
        {
            // Components that have no form of their own cannot be placed while only masses are
            // created, as ModifySiteComponent.Run refuses to modify them.
            int nMassCreationOnlyMode = 0;
            if (m_CurrentIxnelixID == IxnelixID.SoftTerrain || m_CurrentIxnelixID == IxnelixID.ParkingLot ||
                m_CurrentIxnelixID == IxnelixID.FeatureLine || m_CurrentIxnelixID == IxnelixID.PointWipeout)
            {
                // The setting is read into nMassCreationOnlyMode; any non-zero value stops these
                // four kinds with a warning, while the others go on.
                if (ApplicationUtility.Settings.eplSetE_GetSetting("MassCreationOnlyMode", ref nMassCreationOnlyMode) && nMassCreationOnlyMode != 0)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("MassCreationOnlyModeOnMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                    return;
                }
            }
            // Checked after the mode test, so the mode warning can show even when no placement
            // symbol exists.
            if (!m_bShowUI)
            {
                return;
            }
            // A missing setting is written back with the default, so later runs find it.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("TopographySurfaceArcPointInterval", ref m_dArcPointInterval))
            {
                m_dArcPointInterval = 1.0;
                ApplicationUtility.Settings.eplSetE_SetSetting("TopographySurfaceArcPointInterval", m_dArcPointInterval);
            }
            // Blocks until the dialog is closed for good.
            DisplayUI();
        }

        /// <summary>
        /// The dialog comes back after each placement and after each elevation pick, until it is
        /// closed with anything other than OK or Retry.
        /// </summary>
        private void DisplayUI()
        {
            // Curb, parking lot, feature line and point wipeout have their own dialogs; soft
            // terrain, sidewalk, street and retaining wall share the general one, which is told
            // the kind.
            switch (m_CurrentIxnelixID)
            {
                case IxnelixID.Curb:
                    m_DisplayForm = new LocateSiteCurbComponentForm(this);
                    break;
                case IxnelixID.ParkingLot:
                    m_DisplayForm = new LocateSiteParkingLotComponentForm(this);
                    break;
                case IxnelixID.FeatureLine:
                    m_DisplayForm = new LocateSiteFeatureLineComponentForm(this);
                    break;
                case IxnelixID.PointWipeout:
                    m_DisplayForm = new LocateSitePointWipeoutComponentForm(this);
                    break;
                default:
                    m_DisplayForm = new LocateSiteComponentForm(this, m_CurrentIxnelixID);
                    break;
            }
            // The form is disposed once the loop ends, however it ends.
            using (m_DisplayForm)
            {
                // Starting at OK makes the loop run at least once.
                DialogResult CurDialogResult = DialogResult.OK;
                while (CurDialogResult == DialogResult.OK || CurDialogResult == DialogResult.Retry)
                {
                    // The same form is shown again on each pass, so its fields keep the user's
                    // last entries.
                    m_DisplayForm.ShowDialog();
                    CurDialogResult = m_DisplayForm.DialogResult;
                    if (CurDialogResult == DialogResult.Retry)
                    {
                        // After an elevation pick the loop shows the dialog again with the picked
                        // value filled in.
                        PickElevation();
                    }
                    else if (CurDialogResult == DialogResult.OK)
                    {
                        // Whether or not placement succeeds, the dialog comes back; only the name
                        // is reset after a success.
                        if (PlaceSiteComponent())
                        {
                            ResetSiteComponentName();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The elevation of the proposed surface at a picked point goes to the dialog's focused
        /// elevation box.
        /// </summary>
        private void PickElevation()
        {
            Eps_Point PickPoint = new Eps_Point();
            // A cancelled pick leaves the dialog unchanged.
            if (!RevitUtility.GetPointFromProject(m_Document, EPShared.LocalRM.GetString("PickPointPrompt"), ref PickPoint, false))
            {
                return;
            }
            double dElevation = 0.0;
            // A missing proposed surface and a point outside it give the same warning; otherwise
            // dElevation holds the surface height at the point.
            if (m_ProposedSurface == null || m_ProposedSurface.GetSurfaceContainingPoint(PickPoint, ref dElevation) == null)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("PointNotInProposedBoundaryMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Only the general and feature line dialogs take an elevation; other dialogs ignore
            // the pick.
            if (m_DisplayForm is LocateSiteComponentForm)
            {
                ((LocateSiteComponentForm)m_DisplayForm).SetFocusedElevation(dElevation);
            }
            else if (m_DisplayForm is LocateSiteFeatureLineComponentForm)
            {
                ((LocateSiteFeatureLineComponentForm)m_DisplayForm).SetFocusedElevation(dElevation);
            }
        }

        /// <summary>
        /// Runs after each successful placement so the next one gets a fresh name; feature line and
        /// point wipeout dialogs are not reset because their names come from resources.
        /// </summary>
        private void ResetSiteComponentName()
        {
            if (m_DisplayForm is LocateSiteComponentForm)
            {
                ((LocateSiteComponentForm)m_DisplayForm).ResetSiteComponentName();
            }
            else if (m_DisplayForm is LocateSiteCurbComponentForm)
            {
                ((LocateSiteCurbComponentForm)m_DisplayForm).ResetSiteComponentName();
            }
            else if (m_DisplayForm is LocateSiteParkingLotComponentForm)
            {
                ((LocateSiteParkingLotComponentForm)m_DisplayForm).ResetSiteComponentName();
            }
        }

        /// <summary>
        /// One Insert: the host line, the side, the elevations, the host line elements, the markers
        /// and the graded surface with the component's form, all in one transaction group that is
        /// rolled back when any step fails or is cancelled.
        /// </summary>
        private bool PlaceSiteComponent()
        {
            // CurType stays null for feature lines and point wipeouts, which have no type to
            // choose.
            FamilySymbol CurType = null;
            string strName = string.Empty, strTransactionName = string.Empty;
            // Curb, parking lot and point wipeout dialogs leave bRelativeElevation true and
            // dElevation 0, so they are graded onto the proposed surface with no offset.
            bool bExistingHostLine = false, bSegment = false, bCreateCopy = false, bRelativeElevation = true;
            double dRadius = 0.0, dElevation = 0.0;
            if (m_DisplayForm is LocateSiteComponentForm)
            {
                LocateSiteComponentForm Form = (LocateSiteComponentForm)m_DisplayForm;
                CurType = Form.Type; strName = Form.SitePlacementName; bExistingHostLine = Form.ExistingHostLineChecked;
                bSegment = Form.SegmentChecked; bCreateCopy = Form.CreateCopyChecked; dRadius = Form.Radius;
                bRelativeElevation = Form.RelativeElevationChecked; dElevation = Form.Elevation;
            }
            else if (m_DisplayForm is LocateSiteCurbComponentForm)
            {
                LocateSiteCurbComponentForm Form = (LocateSiteCurbComponentForm)m_DisplayForm;
                CurType = Form.Type; strName = Form.SitePlacementName; bExistingHostLine = Form.ExistingHostLineChecked;
                // The curb dialog has no elevation fields, so its component follows the proposed
                // surface.
                bSegment = Form.SegmentChecked; bCreateCopy = Form.CreateCopyChecked; dRadius = Form.Radius;
            }
            else if (m_DisplayForm is LocateSiteParkingLotComponentForm)
            {
                LocateSiteParkingLotComponentForm Form = (LocateSiteParkingLotComponentForm)m_DisplayForm;
                CurType = Form.Type; strName = Form.SitePlacementName; bExistingHostLine = Form.ExistingHostLineChecked;
                // Parking lots never use segment mode, so a picked host line is always taken as a
                // whole chain.
                bCreateCopy = Form.CreateCopyChecked; dRadius = Form.Radius;
            }
            else if (m_DisplayForm is LocateSiteFeatureLineComponentForm)
            {
                LocateSiteFeatureLineComponentForm Form = (LocateSiteFeatureLineComponentForm)m_DisplayForm;
                strName = EPShared.LocalRM.GetString("FeatureLineString"); bExistingHostLine = Form.ExistingHostLineChecked;
                bSegment = Form.SegmentChecked; bCreateCopy = Form.CreateCopyChecked; dRadius = Form.Radius;
                bRelativeElevation = Form.RelativeElevationChecked; dElevation = Form.Elevation;
            }
            else if (m_DisplayForm is LocateSitePointWipeoutComponentForm)
            {
                LocateSitePointWipeoutComponentForm Form = (LocateSitePointWipeoutComponentForm)m_DisplayForm;
                strName = EPShared.LocalRM.GetString("PointWipeoutString"); bExistingHostLine = Form.ExistingHostLineChecked;
                bCreateCopy = Form.CreateCopyChecked; dRadius = Form.Radius;
            }

            // Each kind maps to a resource key for the undo name; an unlisted kind leaves the key
            // empty.
            switch (m_CurrentIxnelixID)
            {
                case IxnelixID.SoftTerrain: strTransactionName = "LocateSoftTerrainTransaction"; break;
                case IxnelixID.Sidewalk: strTransactionName = "LocateSidewalkTransaction"; break;
                case IxnelixID.Street: strTransactionName = "LocateStreetTransaction"; break;
                case IxnelixID.RetainingWall: strTransactionName = "LocateRetainingWallTransaction"; break;
                case IxnelixID.Curb: strTransactionName = "LocateCurbTransaction"; break;
                case IxnelixID.ParkingLot: strTransactionName = "LocateParkingLotTransaction"; break;
                case IxnelixID.FeatureLine: strTransactionName = "LocateFeatureLineTransaction"; break;
                case IxnelixID.PointWipeout: strTransactionName = "LocatePointWipeoutTransaction"; break;
            }
            // The group is opened before the transaction so both can be closed together at the end
            // of this method.
            m_TransactionContainer.StartTransactionGroup(EPShared.LocalRM.GetString(strTransactionName));
            m_TransactionContainer.Start(EPShared.LocalRM.GetString(strTransactionName));
            List<FailureDefinitionId> failureIdList = new List<FailureDefinitionId>();
            // These two failure kinds are passed to the container's failure handling for the
            // placement transaction.
            failureIdList.Add(BuiltInFailures.InaccurateFailures.InaccurateLine);
            failureIdList.Add(BuiltInFailures.MassFailures.TooManyGeometries);
            m_TransactionContainer.FailureHandlingOptions(failureIdList);

            // The line subcategory lookup runs inside its own Begin/End pair, like every other
            // model change in this class.
            m_TransactionContainer.BeginTransaction();
            m_MassLineSubCategory = RevitUtility.GetSiteComponentLineSubCategory(m_Document, m_CurrentIxnelixID);
            m_TransactionContainer.EndTransaction();

            bool bPlaced = false;
            ElementSet PickedElementSet = new ElementSet();
            // With an existing host line, segment mode off means the whole chain through the
            // picked line is used; otherwise the line is drawn, with corners filleted at dRadius.
            Eps_Leg CurrentLeg = bExistingHostLine ? PickHostLine(!bSegment, ref PickedElementSet) : DrawHostLine(dRadius, bSegment);
            // A cancelled pick or draw gives null, which leaves bPlaced false and rolls everything
            // back.
            if (CurrentLeg != null)
            {
                bPlaced = PlaceOnLeg(CurrentLeg, PickedElementSet, CurType, strName, bCreateCopy, bRelativeElevation, dElevation);
            }

            if (bPlaced)
            {
                // On success the transaction is committed and the group assimilated; any failure
                // or cancel rolls both back, including the host lines created on the way.
                m_TransactionContainer.Commit();
                m_TransactionContainer.AssimilateTransactionGroup();
            }
            else
            {
                m_TransactionContainer.Rollback();
                m_TransactionContainer.RollbackTransactionGroup();
            }
            return bPlaced;
        }

        /// <summary>
        /// Turns a leg into a component; returns false as soon as any check or pick is refused,
        /// leaving the caller to roll back.
        /// </summary>
        private bool PlaceOnLeg(Eps_Leg _CurrentLeg, ElementSet _PickedElementSet, FamilySymbol _Type, string _strName, bool _bCreateCopy, bool _bRelativeElevation, double _dElevation)
        {
            // Parking lots and point wipeouts are areas, so their boundary must close.
            if ((m_CurrentIxnelixID == IxnelixID.ParkingLot || m_CurrentIxnelixID == IxnelixID.PointWipeout) && !_CurrentLeg.IsLegClosed())
            {
                // Both kinds share one check but each has its own message.
                string strMessage = EPShared.LocalRM.GetString(m_CurrentIxnelixID == IxnelixID.ParkingLot ? "ParkingLotBoundaryClosedChainMessage" : "PointWipeoutBoundaryClosedChainMessage");
                RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return false;
            }

            // A curb is placed on the side of its face; a retaining wall that projects its slopes
            // to the inside asks for the side to grade.
            bool bUseRightSide = false;
            // A curb always asks for a side; cancelling the pick cancels the placement.
            if (m_CurrentIxnelixID == IxnelixID.Curb)
            {
                if (!RevitUtility.PickSideLeg(m_Document, _CurrentLeg, ref bUseRightSide, EPShared.LocalRM.GetString("PickSideForFaceOfCurbMessage")))
                {
                    return false;
                }
            }
            else if (m_CurrentIxnelixID == IxnelixID.RetainingWall && _Type != null)
            {
                // Only a retaining wall type whose slope projection parameter is 1 asks for a
                // side; any other value, or no parameter, keeps the left side.
                Parameter SlopeProjection = _Type.LookupParameter(RevitParameters.RetainingWallSlopeProjectionParameter);
                if (SlopeProjection != null && SlopeProjection.AsInteger() == 1)
                {
                    // Set true before the pick as the value the pick starts from; the pick
                    // overwrites it by ref.
                    bUseRightSide = true;
                    if (!RevitUtility.PickSideLeg(m_Document, _CurrentLeg, ref bUseRightSide, EPShared.LocalRM.GetString("PickSideForGradeToPlaceMessage")))
                    {
                        return false;
                    }
                }
            }

            // point wipeout with "show affected points": the proposed points inside the boundary
            // are marked and the user confirms their removal.
            LocateSitePointWipeoutComponentForm WipeoutForm = m_DisplayForm as LocateSitePointWipeoutComponentForm;
            // Confirmation is asked only when the dialog's box is checked; a refusal cancels the
            // placement.
            if (WipeoutForm != null && WipeoutForm.ShowAffectedPointsChecked && !ConfirmAffectedPoints(_CurrentLeg))
            {
                return false;
            }

            // The host lines: drawn ones are new; picked ones become the host lines unless a copy
            // is asked for, in which case they stay as they are. Host lines are hidden.
            List<Element> LineElementList = new List<Element>();
            ElementSet HostLineSet = new ElementSet();
            m_TransactionContainer.BeginTransaction();
            // Three cases: picked lines without copy are used as they are; otherwise new model
            // curves are drawn from the leg.
            if (_PickedElementSet.Size > 0 && !_bCreateCopy)
            {
                foreach (Element CurrentElement in _PickedElementSet)
                {
                    LineElementList.Add(CurrentElement);
                }
            }
            else
            {
                foreach (ModelCurve CurrentCurve in RevitUtility.NewModelCurveArray(m_Document, _CurrentLeg))
                {
                    LineElementList.Add(CurrentCurve);
                }
                if (_PickedElementSet.Size == 0 && _bCreateCopy)
                {
                    // A second set of model curves is drawn from the same leg; it is not added to
                    // LineElementList, so it is neither restyled nor hidden.
                    RevitUtility.NewModelCurveArray(m_Document, _CurrentLeg);
                }
            }
            foreach (Element CurrentElement in LineElementList)
            {
                CurveElement CurrentCurve = CurrentElement as CurveElement;
                // The style is set only on curve elements and only when a subcategory was found.
                if (CurrentCurve != null && m_MassLineSubCategory != null)
                {
                    CurrentCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                }
                HostLineSet.Insert(CurrentElement);
            }
            // Hidden in the active view only, after the style change.
            m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(HostLineSet));
            // Regenerating makes the new curves and the hiding take effect before the surface
            // update reads the model.
            m_Document.Regenerate();
            m_TransactionContainer.EndTransaction();

            // elevations
            LocateSiteFeatureLineComponentForm FeatureLineForm = m_DisplayForm as LocateSiteFeatureLineComponentForm;
            double dGrade = 0.0;
            if (FeatureLineForm != null)
            {
                // The grade comes from the feature line dialog and depends on the leg's total
                // length; every other kind keeps a grade of 0.
                dGrade = FeatureLineForm.GetGrade(RevitGeometry.eplGeoE_CalcLegListLength(_CurrentLeg));
            }
            Eps_Leg PlacementLeg = null;
            if (_bRelativeElevation)
            {
                // Relative elevations take their heights from the proposed surface, offset by
                // _dElevation.
                PlacementLeg = _CurrentLeg.ApplyElevationsToLeg(m_ProposedSurface, true, false, _dElevation);
            }
            else
            {
                // Absolute elevations start at _dElevation and change along the leg by dGrade.
                PlacementLeg = _CurrentLeg.ApplyElevationsToLeg(_dElevation, dGrade);
            }

            // The -1 argument is passed as given; the settings carry the type, the placement
            // symbol, the name and the transaction container into the surface update.
            SitePlacementSettings CurSettings = new SitePlacementSettings(m_CurrentIxnelixID, m_Document.ActiveView.GenLevel, _Type, m_PlacementSymbol, _strName, -1, m_TransactionContainer);
            CurSettings.Elevation = _dElevation;
            CurSettings.IsRelativeElevation = _bRelativeElevation;
            CurSettings.Grade = dGrade;
            CurSettings.UseRightSide = bUseRightSide;
            if (FeatureLineForm != null)
            {
                // Only feature lines set a linear point interval.
                CurSettings.LinearPointInterval = FeatureLineForm.LinearInterval;
            }

            int nTopoDrawOrder = -1;
            // The update may replace the proposed surface and its placement instance through ref,
            // and m_ProposedSurface then refers to the new one for later placements.
            bool bPlaced = TopographySurfaceManagement.CreateTopographySurfaceUpdate(m_Document, PlacementLeg, CurSettings, m_dArcPointInterval, LineElementList,
                ref m_ProposedSurface, ref m_ProposedPlacementFamilyInstance, ref nTopoDrawOrder);
            // The container is taken back from the settings so the caller commits or rolls back
            // the one the update used.
            m_TransactionContainer = CurSettings.TransactionContainer;
            return bPlaced;
        }

        /// <summary>
        /// Draws a cross on each proposed surface point inside the boundary and asks whether they
        /// may be removed; the crosses are deleted again.
        /// </summary>
        private bool ConfirmAffectedPoints(Eps_Leg _BoundaryLeg)
        {
            // The vertex list is filtered in place, leaving only the points inside the boundary
            // leg.
            List<Eps_Point> PointsToBeRemoved = m_ProposedSurface.GetAllVertices();
            RevitGeometry.GetAllPointsInBoundary(ref PointsToBeRemoved, _BoundaryLeg, null);
            if (PointsToBeRemoved.Count == 0)
            {
                // With nothing inside the boundary there is no question to ask, and the placement
                // goes on.
                return true;
            }
            ElementSet AffectedPointElementSet = new ElementSet();
            m_TransactionContainer.BeginTransaction();
            for (int j = 0; j < PointsToBeRemoved.Count; j++)
            {
                Eps_Line CenterMarker = new Eps_Line();
                // Each cross is two 10-unit lines at height 0; a point at (20, 30) gets lines from
                // (25, 30) to (15, 30) and from (20, 35) to (20, 25).
                CenterMarker.StartPnt = new Eps_Point(PointsToBeRemoved[j].x + 5.0, PointsToBeRemoved[j].y, 0.0);
                CenterMarker.EndPnt = new Eps_Point(PointsToBeRemoved[j].x - 5.0, PointsToBeRemoved[j].y, 0.0);
                AffectedPointElementSet.Insert(RevitUtility.NewModelCurve(m_Document, CenterMarker));
                CenterMarker.StartPnt = new Eps_Point(PointsToBeRemoved[j].x, PointsToBeRemoved[j].y + 5.0, 0.0);
                CenterMarker.EndPnt = new Eps_Point(PointsToBeRemoved[j].x, PointsToBeRemoved[j].y - 5.0, 0.0);
                AffectedPointElementSet.Insert(RevitUtility.NewModelCurve(m_Document, CenterMarker));
            }
            // Regenerating before the message box makes the crosses visible while the user
            // decides.
            m_Document.Regenerate();
            m_TransactionContainer.EndTransaction();
            DialogResult Answer = RevitMessageBox.Show(EPShared.LocalRM.GetString("PointsInBoundaryWillBeRemovedMessage"),
                EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            // The crosses are removed whatever the answer is.
            m_TransactionContainer.BeginTransaction();
            m_Document.Delete(ElementSetConverter.ToIDList(AffectedPointElementSet));
            m_TransactionContainer.EndTransaction();
            // Any answer other than No counts as consent.
            return Answer != DialogResult.No;
        }

        /// <summary>
        /// The host line is drawn point by point until the pick is cancelled, the line closes on
        /// its start, or one segment is drawn in segment mode. Corners are filleted at the radius.
        /// </summary>
        private Eps_Leg DrawHostLine(double _dRadius, bool _bSegment)
        {
            Eps_Leg CurrentLeg = null;
            Eps_Point PreviousPoint = null, CurrentPoint = null;
            ModelCurveArray PreviewCurves = null;
            // The first pick asks for a start point; from the second pick on, the prompt asks for
            // end points.
            string strPrompt = EPShared.LocalRM.GetString("PickStartPointPrompt");
            bool bKeepGoing = true;
            while (bKeepGoing)
            {
                // A cancelled pick ends the loop; after fewer than two points CurrentLeg is still
                // null.
                bKeepGoing = RevitUtility.GetPointFromProject(m_Document, strPrompt, ref CurrentPoint, false);
                if (!bKeepGoing)
                {
                    break;
                }
                if (PreviousPoint != null)
                {
                    Eps_Line Line = new Eps_Line();
                    Line.StartPnt = new Eps_Point(PreviousPoint);
                    Line.EndPnt = new Eps_Point(CurrentPoint);
                    if (CurrentLeg == null)
                    {
                        // The first line starts the leg unfilleted; later lines go through
                        // AddFilletedLine.
                        CurrentLeg = new Eps_Leg();
                        CurrentLeg.Line = Line;
                    }
                    else
                    {
                        AddFilletedLine(CurrentLeg, Line, _dRadius);
                    }
                    // Segment mode stops after the first line; otherwise the drawing ends when the
                    // last end lands on the start in 2D, closing the line.
                    if (_bSegment || EPShared.eplGeoE_ArePntsDuplicates2D(CurrentLeg.LegStartPnt, CurrentLeg.LegEndPnt))
                    {
                        bKeepGoing = false;
                    }
                    // The preview is redrawn from the whole leg, since a fillet shortens the
                    // previous line.
                    m_TransactionContainer.BeginTransaction();
                    // Earlier preview curves are deleted before the new ones are drawn, so only
                    // one preview shows at a time.
                    if (PreviewCurves != null)
                    {
                        foreach (ModelCurve CurrentCurve in PreviewCurves)
                        {
                            m_Document.Delete(CurrentCurve.Id);
                        }
                    }
                    PreviewCurves = RevitUtility.NewModelCurveArray(m_Document, CurrentLeg);
                    m_Document.Regenerate();
                    m_TransactionContainer.EndTransaction();
                }
                else
                {
                    strPrompt = EPShared.LocalRM.GetString("PickEndPointPrompt");
                }
                PreviousPoint = CurrentPoint;
            }

            // The preview is removed once drawing ends; the real host lines are made later in
            // PlaceOnLeg.
            if (PreviewCurves != null)
            {
                m_TransactionContainer.BeginTransaction();
                foreach (ModelCurve CurrentCurve in PreviewCurves)
                {
                    m_Document.Delete(CurrentCurve.Id);
                }
                m_TransactionContainer.EndTransaction();
            }

            // A closed line is filleted at its start corner too.
            if (CurrentLeg != null && CurrentLeg.Next != null && CurrentLeg.IsLegClosed() && RevitDefines.GT(_dRadius, 0.0) &&
                CurrentLeg.Line != null && CurrentLeg.Last.Line != null)
            {
                Eps_Arc NewCurve = new Eps_Arc();
                if (RevitGeometry.SolveArcFromTangentLines(CurrentLeg.Last.Line, CurrentLeg.Line, _dRadius, ref NewCurve, true) == (int)ReturnCodes.SUCCESS)
                {
                    // The last line is shortened to the arc start and the first line starts at the
                    // arc end, so the arc is appended after the last leg and the chain stays
                    // joined.
                    CurrentLeg.Last.Line.EndPnt = new Eps_Point(NewCurve.StartPnt);
                    CurrentLeg.Line.StartPnt = new Eps_Point(NewCurve.EndPnt);
                    Eps_Leg ArcLeg = new Eps_Leg();
                    ArcLeg.Arc = new Eps_Arc(NewCurve);
                    CurrentLeg.Last.Next = ArcLeg;
                }
            }
            return CurrentLeg;
        }

        /// <summary>
        /// Appends a line to the leg; with a radius, the corner it makes with the leg's last line
        /// is replaced by an arc tangent to both.
        /// </summary>
        private void AddFilletedLine(Eps_Leg _CurrentLeg, Eps_Line _Line, double _dRadius)
        {
            // Last is the current end of the chain, which may be an arc from an earlier fillet.
            Eps_Leg LastLeg = _CurrentLeg.Last;
            Eps_Arc NewCurve = new Eps_Arc();
            // No fillet is made with no radius, after an arc, or when no tangent arc is found; the
            // line is then appended as drawn.
            if (RevitDefines.GT(_dRadius, 0.0) && LastLeg.Line != null &&
                RevitGeometry.SolveArcFromTangentLines(LastLeg.Line, _Line, _dRadius, ref NewCurve, true) == (int)ReturnCodes.SUCCESS)
            {
                // For a right-angle corner at (10, 0) between a line from (0, 0) and one going to
                // (10, 10), a radius of 2 gives an arc from (8, 0) to (10, 2); the first line now
                // ends at (8, 0).
                LastLeg.Line.EndPnt = new Eps_Point(NewCurve.StartPnt);
                Eps_Leg ArcLeg = new Eps_Leg();
                ArcLeg.Arc = new Eps_Arc(NewCurve);
                LastLeg.Next = ArcLeg;
                // The new line starts where the arc ends, so the corner point itself is no longer
                // on the leg.
                _Line.StartPnt = new Eps_Point(NewCurve.EndPnt);
            }
            Eps_Leg LineLeg = new Eps_Leg();
            LineLeg.Line = _Line;
            // Last is read again here, so the line follows the arc when one was added.
            _CurrentLeg.Last.Next = LineLeg;
        }

        /// <summary>
        /// The host line is an existing line: the whole chain through the picked line, or the
        /// picked lines and arcs themselves joined end to end.
        /// </summary>
        private Eps_Leg PickHostLine(bool _bChain, ref ElementSet _PickedElementSet)
        {
            ElementSet SelectedElementSet = null;
            // A cancelled selection gives null and the placement is dropped.
            if (!RevitUtility.GetElementsFromProject(m_Document, EPShared.LocalRM.GetString("PickObjectMessage"), ref SelectedElementSet))
            {
                return null;
            }
            Eps_Leg CurrentLeg = null;
            foreach (Element CurrentElement in SelectedElementSet)
            {
                LocationCurve CurrentLocationCurve = CurrentElement.Location as LocationCurve;
                Curve CurrentCurve = (CurrentLocationCurve != null) ? CurrentLocationCurve.Curve : null;
                // In chain mode the first selected element with a curve decides the chain, and the
                // rest of the selection is ignored.
                if (CurrentCurve != null && _bChain)
                {
                    CurrentLeg = RevitGeometry.GetLegFromElementList(null, CurrentElement);
                    if (CurrentLeg != null)
                    {
                        // The chain's own element set replaces the picked set, so every element in
                        // the chain can become a host line.
                        _PickedElementSet = CurrentLeg.ElementSet;
                        return CurrentLeg;
                    }
                }
                // When no chain is found the element is taken by itself, like in segment mode.
                if (CurrentCurve is Arc)
                {
                    // The insert methods take the leg by ref, so the first segment creates it.
                    Eps_Leg.InsertArcLegSegment(ref CurrentLeg, new Eps_Arc((Arc)CurrentCurve));
                }
                else if (CurrentCurve is Line)
                {
                    Eps_Leg.InsertLineLegSegment(ref CurrentLeg, new Eps_Line((Line)CurrentCurve));
                }
                else
                {
                    // Elements without a line or arc location stop the whole pick with an error.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    return null;
                }
                _PickedElementSet.Insert(CurrentElement);
            }
            return CurrentLeg;
        }

        #region Names
        /// <summary>
        /// Removes a trailing separator followed only by digits: "Walk - 12" gives "Walk".
        /// </summary>
        public string GetSitePlacementNameWithoutSeperator(string _strValue)
        {
            // Only the last separator counts, so "A - B - 5" gives "A - B".
            int LastSeperatorIndex = _strValue.LastIndexOf(m_strNummericSeperator);
            if (LastSeperatorIndex >= 0)
            {
                string strNumber = _strValue.Substring(LastSeperatorIndex + m_strNummericSeperator.Length);
                // Anything after the separator other than one or more digits leaves the name as it
                // is: "Walk - " and "Walk - 3a" stay unchanged.
                if (strNumber.Length > 0 && strNumber.All(Char.IsDigit))
                {
                    _strValue = _strValue.Substring(0, LastSeperatorIndex);
                }
            }
            return _strValue;
        }

        /// <summary>
        /// The names of the site component placements in the document.
        /// </summary>
        private List<string> GetPlacementNames()
        {
            // Placements are found by the ID on their symbol and their name on the instance.
            string strPlacementID = Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000");
            List<string> NameList = new List<string>();
            FilteredElementCollector Placements = new FilteredElementCollector(m_Document);
            Placements.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            foreach (FamilyInstance CurInstance in Placements.OfType<FamilyInstance>())
            {
                Parameter IDParameter = CurInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                Parameter NameParameter = CurInstance.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter);
                // Instances without the name parameter or with an empty name are left out;
                // duplicate names are kept.
                if (IDParameter != null && string.Compare(IDParameter.AsString(), strPlacementID, true) == 0 &&
                    NameParameter != null && !string.IsNullOrEmpty(NameParameter.AsString()))
                {
                    NameList.Add(NameParameter.AsString());
                }
            }
            return NameList;
        }

        /// <summary>
        /// The names of the families in the document (a mass family is named after its component)
        /// and of the components placed, whose forms are not families unless built as masses.
        /// </summary>
        private List<string> GetFamilyNames()
        {
            FilteredElementCollector Families = new FilteredElementCollector(m_Document);
            // Family names and placement names go into one list, so a name taken by either counts
            // as used.
            return Families.OfClass(typeof(Family)).Select(CurElement => CurElement.Name).Concat(GetPlacementNames()).ToList();
        }

        /// <summary>
        /// True when the base name is used, as itself or numbered; _nStartingNumber is then the
        /// number after the highest one used. With "Walk" and "Walk - 3" used, "Walk" gives 4.
        /// </summary>
        private bool FindStartingNumberName(List<string> _NameList, string _strName, ref int _nStartingNumber)
        {
            string strBaseName = GetSitePlacementNameWithoutSeperator(_strName);
            bool bFound = false;
            int nHighestNumber = 0;
            // Names are compared by base name, ignoring case; for "Walk - 7" the base is "Walk",
            // so "walk" and "Walk - 3" both match.
            foreach (string strCurName in _NameList)
            {
                if (string.Compare(GetSitePlacementNameWithoutSeperator(strCurName), strBaseName, true) != 0)
                {
                    continue;
                }
                bFound = true;
                // A matched name longer than the base carries a number after the separator; a name
                // equal to the base only marks the base as used.
                if (strCurName.Length > strBaseName.Length)
                {
                    nHighestNumber = Math.Max(nHighestNumber, Convert.ToInt32(strCurName.Substring(strBaseName.Length + m_strNummericSeperator.Length)));
                }
            }
            // When nothing matches, the starting number is 1 and the result is false.
            _nStartingNumber = nHighestNumber + 1;
            return bFound;
        }

        public bool FindPlacementStartingNumberName(string _strName, ref int _nStartingNumber)
        {
            // Counts numbers among placement names only.
            return FindStartingNumberName(GetPlacementNames(), _strName, ref _nStartingNumber);
        }

        public bool FindMassingFamilyStartingNumberName(string _strName, ref int _nStartingNumber)
        {
            // Counts numbers among family and placement names together.
            return FindStartingNumberName(GetFamilyNames(), _strName, ref _nStartingNumber);
        }

        public bool FindPlacementName(string _strName)
        {
            // An exact match, ignoring case; "Walk" does not match "Walk - 1".
            return GetPlacementNames().Any(strCurName => string.Compare(strCurName, _strName, true) == 0);
        }

        public bool FindFamilyName(string _strName)
        {
            // Same exact check over family and placement names.
            return GetFamilyNames().Any(strCurName => string.Compare(strCurName, _strName, true) == 0);
        }
        #endregion
    }
}
