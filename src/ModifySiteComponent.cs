/*
 * Lets the user pick one existing site component of the kind held in m_CurrentFamilyType, edit its
 * proposed alignment leg interactively, and then re-grade the proposed topography surface from the
 * site components. The constructor's InitializeData finds the base and proposed surfaces and loads
 * the component chains. Run opens a transaction group and a transaction, and PromptPick stores the
 * chosen chain in m_FamilyInstanceComponentWrapper. DisplayUI then reopens a form while it answers
 * Retry and dispatches each edit through ShowDialog; each edit replaces the wrapper's ProposedLeg,
 * its drawn curves and the temporary annotation sets. OK after a change runs
 * ApplySiteAlignmentElementUpdate, and Run commits only when the last round reports a change or a
 * deletion.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Events;

namespace DraviLix {
    /// <summary>
    /// One instance serves one command run: construct it with the document and the component kind,
    /// then call Run once. All working state lives in the private fields below and is shared by the
    /// helper methods, so the order Run uses matters: pick first, then the edit actions, then
    /// apply. The edit actions assume a successful pick has already set
    /// m_FamilyInstanceComponentWrapper, and they dereference it without checking for null.
    /// </summary>
    public class ModifySiteComponent {
        #region Private Data Members

        /// <summary>
        /// Document that every collector, edit and deletion in this class runs against. Its active
        /// view is where lines are hidden, unhidden and picked, where cross markers are drawn, and
        /// whose scale ChangeViewScale changes.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// One container serves the whole command. Run starts the transaction group and the outer
        /// transaction on it. The helpers wrap smaller steps in its BeginTransaction and
        /// EndTransaction calls, and ApplySiteAlignmentElementUpdate commits it and starts it again
        /// around the topography edit scope. Because everything goes through this one object, the
        /// final commit or rollback in Run covers every step.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        /// <summary>
        /// Filled by InitializeData through FindBaseIxnelixTopographySurface. When either stays
        /// null, Run removes all site components and stops before any picking. m_ProposedSurface is
        /// the default surface for building proposed legs, and it is the surface re-graded on apply
        /// unless a distinct parent surface is found. m_BaseSurface supplies the starting vertex
        /// list for that re-grade.
        /// </summary>
        private TopographySurfaceContainer m_BaseSurface, m_ProposedSurface;
        /// <summary>
        /// PopulateSiteComponentLists fills these lists. m_SiteCategoryComponentList holds only
        /// chains whose locate type matches m_CurrentFamilyType, and the user picks from it.
        /// m_AllSiteComponentList holds every chain, and the apply step rebuilds from it. A chain
        /// found in both lists is two separate wrapper objects, which is why
        /// ApplySiteAlignmentElementUpdate copies the breakline data from the picked wrapper into
        /// its counterpart. m_ParkingLotCurbSiteCompList stays null until a parking lot pick moves
        /// its curbs out of the full list.
        /// </summary>
        private List<FamilyInstanceComponentWrapper> m_SiteCategoryComponentList, m_AllSiteComponentList,
                                                     m_ParkingLotCurbSiteCompList;
        /// <summary>
        /// Component kind being edited. It is matched against the locate type parameter by
        /// formatting the enum value as a three-digit string, so a value of 5 is compared as "005",
        /// ignoring case.
        /// </summary>
        private IxnelixID m_CurrentFamilyType;
        /// <summary>
        /// The chain the user picked. PickSiteAlignmentElement sets it, either from
        /// m_SiteCategoryComponentList or by building it in FindFamilyInstanceComponentWrapper.
        /// Every edit action begins by returning false when its ProposedLeg is null.
        /// </summary>
        private FamilyInstanceComponentWrapper m_FamilyInstanceComponentWrapper;
        /// <summary>
        /// m_LineElementSet holds the ordinary model lines that were visible in the active view
        /// when the command started. They are hidden while the user picks, so only site alignment
        /// lines show, and Run unhides them at the end. m_SiteCategoryLineElementSet holds the
        /// lines drawn in the component's line sub-category when that sub-category already existed,
        /// and it drives the per-pick chain lookup.
        /// </summary>
        private ElementSet m_LineElementSet, m_SiteCategoryLineElementSet;
        /// <summary>
        /// DisplayUI creates only one of the three forms per run, chosen by m_CurrentFamilyType.
        /// ShowDialog reads the same field, and so does the point wipeout branch of
        /// ApplySiteAlignmentElementUpdate, so each field is non-null only for its own component
        /// kind.
        /// </summary>
        private ModifySiteComponentForm m_DisplayForm;
        private ModifySiteParkingLotComponentForm m_ParkingLotDisplayForm;
        private ModifySitePointWipeoutComponentForm m_PointWipeoutDisplayForm;
        /// <summary>
        /// Becomes true after any edit action succeeds and stays true for the rest of the run.
        /// Pressing OK triggers ApplySiteAlignmentElementUpdate only when it is set.
        /// </summary>
        private bool m_ModifyStatus;
        /// <summary>
        /// Placement instance found together with the surfaces. After a re-grade that rebuilt the
        /// outer components, its unique-ID parameter is pointed at the proposed surface.
        /// </summary>
        private FamilyInstance m_TopoPlacementFamilyInstance;
        /// <summary>
        /// Both default to true. PickSiteAlignmentElement overwrites them from the picked
        /// component's instances, and Run passes them to the final annotation call after a change.
        /// </summary>
        private bool m_bHasElevationAnnotation = true;
        private bool m_bHasGradeAnnotation = true;
        /// <summary>
        /// Temporary text notes showing elevations and grades along the proposed leg. Every edit
        /// deletes the current sets and draws them again; null means nothing is drawn.
        /// </summary>
        private ElementSet m_AnnotationElevationTextSet, m_AnnotationGradeTextSet;
        /// <summary>
        /// Length of each arm of the cross markers drawn by Move and Rotate. It is also the marker
        /// size passed to the leg-splitting and vertex-removal prompts. ShowDialog recomputes it on
        /// every Retry round from the proposed type's size parameters and uses 10.0 when the result
        /// is zero.
        /// </summary>
        private double m_dMarkerHeight;
        /// <summary>
        /// Which side of the leg a retaining wall grades toward. PickSideLeg updates it when a
        /// newly chosen type needs a side, and for retaining walls the apply step copies it into
        /// the placement settings.
        /// </summary>
        private bool m_bRetainingWallUseRightLeg = true;
        /// <summary>
        /// Set when picking ends by deleting the component. PromptPick then returns false, and Run
        /// checks this flag so the deletion is committed instead of rolled back.
        /// </summary>
        private bool m_bDeleteSiteComponent;
        /// <summary>
        /// True only when PromptPick had to make the Lines category visible. Run then hides the
        /// category again, so the view ends as it started.
        /// </summary>
        private bool m_bResetLineVisibilityCategory;
        /// <summary>
        /// Raised after a move, rotate or type change. It is passed to the intersection-station
        /// routines so that they search again instead of reusing stations that no longer match the
        /// geometry.
        /// </summary>
        private bool m_bFindIntersectionStations;
        private string m_strParentTopoSurfaceID = string.Empty;
        /// <summary>
        /// Reported through ref by the RevitUtility sub-category calls. When true, lines are found
        /// by their line style and the chain for a pick is built when it is picked. When false,
        /// every model line is scanned, and matching lines are restyled into the sub-category.
        /// </summary>
        private bool m_bDoesMassLineSubCategoryExist;
        /// <summary>
        /// Spacing handed to the surface rebuild as the arc point interval. Run reads it from the
        /// settings and stores 1.0 as the default when no setting exists.
        /// </summary>
        private double m_dArcPointInterval;
        /// <summary>
        /// Sub-category whose projection graphics style is given to every curve this class draws
        /// for breaklines and affected-point markers. When it is null, those curves keep their
        /// default style.
        /// </summary>
        private Category m_MassLineSubCategory;
        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the inputs and creates empty collections; the heavy work happens in
        /// InitializeData, which may leave the surfaces null. Callers must still call Run, which is
        /// the only place that reacts to missing surfaces.
        /// </summary>
        public ModifySiteComponent(Document _CurDocument, IxnelixID _CurrType) {
            m_Document = _CurDocument;
            m_CurrentFamilyType = _CurrType;
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_BaseSurface = null;
            m_ProposedSurface = null;
            m_TopoPlacementFamilyInstance = null;
            m_SiteCategoryComponentList = new List<FamilyInstanceComponentWrapper>();
            m_AllSiteComponentList = new List<FamilyInstanceComponentWrapper>();
            m_ParkingLotCurbSiteCompList = null;
            m_LineElementSet = new ElementSet();
            m_SiteCategoryLineElementSet = new ElementSet();
            m_DisplayForm = null;
            m_ParkingLotDisplayForm = null;
            m_PointWipeoutDisplayForm = null;
            m_ModifyStatus = false;
            m_AnnotationElevationTextSet = null;
            m_AnnotationGradeTextSet = null;
            m_dMarkerHeight = 0.0;
            m_dArcPointInterval = 0.0;
            m_MassLineSubCategory = null;

            // Must come after the element sets above are created, because InitializeData inserts
            // into m_LineElementSet and GetMassAndLineElements reads and fills
            // m_SiteCategoryLineElementSet.
            InitializeData();
        }
         #endregion

        /// <summary>
        /// Drives the whole command. After the transaction group starts, every path ends in exactly
        /// one of two pairs: commit and assimilate, or rollback and group rollback. So the edits
        /// made during the dialog rounds reach the model together or not at all. The choice depends
        /// on the last dialog round's result, or on m_bDeleteSiteComponent when picking ended in a
        /// deletion.
        /// </summary>
        public void Run() {
            int nMassCreationOnlyMode = 0;
            // For these four kinds only, a nonzero MassCreationOnlyMode setting stops the command
            // with a warning before any transaction is opened. When the setting cannot be read,
            // the command continues.
            if (m_CurrentFamilyType == IxnelixID.SoftTerrain || m_CurrentFamilyType == IxnelixID.ParkingLot ||
                m_CurrentFamilyType == IxnelixID.FeatureLine || m_CurrentFamilyType == IxnelixID.PointWipeout) {
                if (ApplicationUtility.Settings.eplSetE_GetSetting("MassCreationOnlyMode", ref nMassCreationOnlyMode)) {
                    if (nMassCreationOnlyMode != 0) {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("MassCreationOnlyModeOnMessage"), EPShared.LocalRM.GetString("Warning"),
                            MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            // The group wraps the outer transaction and every nested step. The final assimilate or
            // group rollback therefore decides the whole command as one unit.
            m_TransactionContainer.StartTransactionGroup(EPShared.LocalRM.GetString("ModifySiteComponentTransaction"));
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("ModifySiteComponentTransaction"));

            // Hands the inaccurate-line and too-many-geometries failure definitions to the
            // container's failure handling before any geometry is created. All the curves, forms
            // and surfaces made later then run under those options.
            List<FailureDefinitionId> failureIdList = new List<FailureDefinitionId>();
            failureIdList.Add(BuiltInFailures.InaccurateFailures.InaccurateLine);
            failureIdList.Add(BuiltInFailures.MassFailures.TooManyGeometries);
            m_TransactionContainer.FailureHandlingOptions(failureIdList);
            // Without both surfaces nothing can be edited. The result of RemoveAllSiteComponents
            // decides whether its changes are committed or rolled back, and the warning appears in
            // either case.
            if (m_BaseSurface == null || m_ProposedSurface == null) {
                if (RevitUtility.RemoveAllSiteComponents(m_Document, m_TransactionContainer)) {
                    m_TransactionContainer.Commit();
                    m_TransactionContainer.AssimilateTransactionGroup();
                }
                else {
                    m_TransactionContainer.Rollback();
                    m_TransactionContainer.RollbackTransactionGroup();
                }
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoToposurfaceCanBeModifiedMessage"),
                    EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                return;
            }
            // When no interval is stored, 1.0 is used and written back, so later runs read the
            // same value.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("TopographySurfaceArcPointInterval", ref m_dArcPointInterval)) {
                m_dArcPointInterval = 1.0;
                ApplicationUtility.Settings.eplSetE_SetSetting("TopographySurfaceArcPointInterval", m_dArcPointInterval);
            }
            // True only when a chain with a proposed element set was picked. False covers a
            // cancelled prompt, a model with no components of this kind, a rejected type, and a
            // deletion made during picking.
            if (PromptPick()) {
                // Holds only the last dialog round's result, so edits from earlier Retry rounds
                // survive only if the final round reports a change.
                bool bModified = DisplayUI();
                // Restores the ordinary lines hidden during picking. Any exception here is
                // swallowed, so a failed unhide cannot stop the commit or rollback below.
                if (m_LineElementSet != null && m_LineElementSet.Size > 0) {
                    try {
                        m_TransactionContainer.BeginTransaction();
                        m_Document.ActiveView.UnhideElements(ElementSetConverter.ToIDList(m_LineElementSet));
                        m_TransactionContainer.EndTransaction();
                    }
                    catch { }
                }
                // Undoes the Lines category change made by PromptPick. The category is hidden only
                // while it is still visible.
                if (m_bResetLineVisibilityCategory) {
                    Category curCategory = m_Document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
                    if (curCategory != null) {
                        if (curCategory.get_Visible(m_Document.ActiveView)) {
                            curCategory.set_Visible(m_Document.ActiveView, false);
                        }
                    }
                }
                // On success, the temporary annotation text from the editing rounds is deleted and
                // drawn once more through the longer overload, with the component's stored
                // elevation and grade flags. Only then are the transaction and group committed.
                if (bModified) {
                    if (m_AnnotationElevationTextSet != null) {
                        ICollection<ElementId> idCollection = m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                        m_AnnotationElevationTextSet = null;
                    }
                    if (m_AnnotationGradeTextSet != null) {
                        m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                        m_AnnotationGradeTextSet = null;
                    }
                    if ((m_bHasElevationAnnotation == true) || (m_bHasGradeAnnotation == true)) {
                        RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                            m_FamilyInstanceComponentWrapper, 
                            m_bHasElevationAnnotation, m_bHasGradeAnnotation, false, null, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet, true);
                    }
                    m_TransactionContainer.Commit();
                    m_TransactionContainer.AssimilateTransactionGroup();
                }
                else {
                    m_TransactionContainer.Rollback();
                    m_TransactionContainer.RollbackTransactionGroup();
                }
            }
            else {
                // Picking can end by deleting the component inside PickSiteAlignmentElement. That
                // deletion is kept by committing, after any annotation text drawn for the deleted
                // leg is cleared.
                if (m_bDeleteSiteComponent) {
                    if (m_AnnotationElevationTextSet != null) {
                        m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                        m_AnnotationElevationTextSet = null;
                    }
                    if (m_AnnotationGradeTextSet != null) {
                        m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                        m_AnnotationGradeTextSet = null;
                    }
                    m_TransactionContainer.Commit();
                    m_TransactionContainer.AssimilateTransactionGroup();
                }
                else {
                    m_TransactionContainer.Rollback();
                    m_TransactionContainer.RollbackTransactionGroup();
                }
            }
        }

        /// <summary>
        /// Creates the form for the current kind and keeps it in the matching field so ShowDialog
        /// can reach it, then reopens it while the result is Retry. Only the last round's value is
        /// returned. For example, a Move in one round returns true, but if the next round is
        /// Cancel, false is returned and Run rolls back the move. The using block disposes the form
        /// when the loop ends.
        /// </summary>
        private bool DisplayUI() {
            bool bModified = false;
            DialogResult diaResult = DialogResult.Retry;
            if (m_CurrentFamilyType == IxnelixID.ParkingLot) {
                m_ParkingLotDisplayForm = new ModifySiteParkingLotComponentForm();
                using (ModifySiteParkingLotComponentForm displayForm = m_ParkingLotDisplayForm) {
                    while (diaResult == DialogResult.Retry) {
                        bModified = ShowDialog(ref diaResult);
                    } //while (diaResult == DialogResult.Retry)
                } //using (ModifySiteParkingLotComponentForm displayForm = m_ParkingLotDisplayForm)
            }
            else if (m_CurrentFamilyType == IxnelixID.PointWipeout) {
                m_PointWipeoutDisplayForm = new ModifySitePointWipeoutComponentForm();
                using (ModifySitePointWipeoutComponentForm displayForm = m_PointWipeoutDisplayForm) {
                    while (diaResult == DialogResult.Retry) {
                        bModified = ShowDialog(ref diaResult);
                    } //while (diaResult == DialogResult.Retry)
                } //using (ModifySitePointWipeoutComponentForm displayForm = m_PointWipeoutDisplayForm)
            }

            else {
                // Every kind other than parking lot and point wipeout uses the general form, which
                // receives the kind when it is constructed.
                m_DisplayForm = new ModifySiteComponentForm(m_CurrentFamilyType);
                using (ModifySiteComponentForm displayForm = m_DisplayForm) {
                    while (diaResult == DialogResult.Retry) {
                        bModified = ShowDialog(ref diaResult);
                    } //while (diaResult == DialogResult.Retry)
                } //using (ModifySiteComponentForm displayForm = m_DisplayForm)
            }
            return bModified;
        }

        /// <summary>
        /// Shows the active form once, stores its DialogResult in the ref argument that DisplayUI
        /// loops on, and acts on it. OK applies the accumulated edits when there are any, Cancel
        /// changes nothing, and Retry runs the action the form reports. A successful Delete
        /// switches the result to OK so the loop ends after the apply.
        /// </summary>
        private bool ShowDialog(ref DialogResult _DialogResult) {
            bool bModified = false;
            if (m_CurrentFamilyType == IxnelixID.ParkingLot) {
                m_ParkingLotDisplayForm.ShowDialog();
                // The result is read from the form after ShowDialog returns, so whichever button
                // closed the form decides the next step.
                _DialogResult = m_ParkingLotDisplayForm.DialogResult;
            }
            else if (m_CurrentFamilyType == IxnelixID.PointWipeout) {
                m_PointWipeoutDisplayForm.ShowDialog();
                _DialogResult = m_PointWipeoutDisplayForm.DialogResult;
            }
            else {
                m_DisplayForm.ShowDialog();
                _DialogResult = m_DisplayForm.DialogResult;
            }
            // The value returned is whatever ApplySiteAlignmentElementUpdate reports. OK with no
            // earlier edit returns false, and Run then rolls back.
            if (_DialogResult == DialogResult.OK) { //apply and save data
                if (m_ModifyStatus) {
                    bModified = ApplySiteAlignmentElementUpdate();
                }
            }
            else if (_DialogResult == DialogResult.Cancel) {
                bModified = false; //do nothing, just exit form
            }
            else if (_DialogResult == DialogResult.Retry) { //perform component operation selected by user
                // Marker size comes from the proposed type's dimensions and is then doubled. Soft
                // terrain sums the left and right offset widths, so 3 and 2 give 10. Sidewalk uses
                // its width, so 4 gives 8. Street multiplies lane width by lane count, so 12 and 2
                // give 48. Curb multiplies curb width by gutter width, so 0.5 and 1.5 give 1.5.
                // Kinds without a case keep the current value.
                Parameter SiteParam = null;
                if (m_FamilyInstanceComponentWrapper.ProposedFamilySymbol != null) {
                    switch (m_CurrentFamilyType) {
                        case IxnelixID.SoftTerrain:
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.SoftTerrainLeftOffsetWidthParameter);
                            // SiteParam is reused for each lookup. A missing parameter leaves the
                            // running value as it was before the doubling step.
                            if (SiteParam != null) { m_dMarkerHeight = SiteParam.AsDouble(); }

                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.SoftTerrainRightOffsetWidthParameter);
                            if (SiteParam != null) { m_dMarkerHeight += SiteParam.AsDouble(); }
                            m_dMarkerHeight *= 2.0;
                            break;
                        case IxnelixID.Sidewalk:
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.SideWalkWidthParameter);
                            if (SiteParam != null) { m_dMarkerHeight = SiteParam.AsDouble(); }
                            m_dMarkerHeight *= 2.0;
                            break;
                        case IxnelixID.RetainingWall:
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.RetainingWallHeightParameter);
                            if (SiteParam != null) { m_dMarkerHeight = SiteParam.AsDouble(); }
                            m_dMarkerHeight *= 2.0;
                            break;
                        case IxnelixID.Street:
                            double dTemp = 0.0D;
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetLaneWidthParameter);
                            if (SiteParam != null) { dTemp = SiteParam.AsDouble(); }
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetNumberOfLanesParameter);
                            if (SiteParam != null) { m_dMarkerHeight = dTemp * SiteParam.AsInteger(); }
                            m_dMarkerHeight *= 2.0;
                            break;
                        case IxnelixID.Curb:
                            double dTemp2 = 0.0D;
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetCurbWidthParameter);
                            if (SiteParam != null) { dTemp2 = SiteParam.AsDouble(); }
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetGutterWidthParameter);
                            if (SiteParam != null) { m_dMarkerHeight = dTemp2 * SiteParam.AsDouble(); }
                            m_dMarkerHeight *= 2.0;
                            break;
                    } //switch ()
                }
                // A zero size becomes 10.0, so each marker arm reaches 5 units on each side of the
                // click. This happens, for example, in the first round for a parking lot or
                // feature line, whose kinds have no case above.
                if (RevitDefines.EQ(m_dMarkerHeight, 0.0)) {
                    m_dMarkerHeight = 10.0;
                }
                // The action is read from the form that DisplayUI created for the current kind.
                SiteAlignmentAction action = SiteAlignmentAction.AddVertex;
                if (m_CurrentFamilyType == IxnelixID.ParkingLot) {
                    action = m_ParkingLotDisplayForm.PerformAction;
                }
                else if (m_CurrentFamilyType == IxnelixID.PointWipeout) {
                    action = m_PointWipeoutDisplayForm.PerformAction;
                }
                else {
                    action = m_DisplayForm.PerformAction;
                }
                switch(action) {
                    // Moving or rotating changes where this leg crosses other components. So the
                    // stored intersection stations of all components are cleared, and
                    // m_bFindIntersectionStations makes the apply step search again.
                    case SiteAlignmentAction.Move:
                        bModified = MoveSiteAlignmentElement();
                        if (bModified) {
                            m_bFindIntersectionStations = true;
                            TopographySurfaceManagement.RemoveAllIntersectionStationsForCommonSiteComponents(ref m_AllSiteComponentList);
                            m_ModifyStatus = true;
                        }
                        break;
                    case SiteAlignmentAction.Rotate:
                        bModified = RotateSiteAlignmentElement();
                        if (bModified) {
                            m_bFindIntersectionStations = true;
                            TopographySurfaceManagement.RemoveAllIntersectionStationsForCommonSiteComponents(ref m_AllSiteComponentList);
                            m_ModifyStatus = true;
                        }
                        break;
                    case SiteAlignmentAction.ChangeElevationGrade:
                        bModified = ChangeGradeAndElevationSiteAlignmentElement();
                        if (bModified) {
                            m_ModifyStatus = true;
                        }
                        break;
                    case SiteAlignmentAction.AddVertex:
                        bModified = AddVertexSiteAlignmentElement();
                        if (bModified) {
                            m_ModifyStatus = true;
                        }
                        break;
                    case SiteAlignmentAction.DeleteVertex:
                        bModified = DeleteVertexSiteAlignmentElement();
                        if (bModified) {
                            m_ModifyStatus = true;
                        }
                        break;
                    // A successful delete applies at once, because the leg is already gone, and it
                    // forces the result to OK so DisplayUI stops looping. The apply result is not
                    // used as the return value here.
                    case SiteAlignmentAction.Delete:
                        bModified = DeleteSiteAlignmentElement();
                        if (bModified) {
                            m_ModifyStatus = true;
                            ApplySiteAlignmentElementUpdate();
                            _DialogResult = DialogResult.OK;
                        }
                        break;
                    // A type change only requests a new station search. Unlike move and rotate, it
                    // does not clear the existing stations.
                    case SiteAlignmentAction.ChangeType:
                        bModified = ChangeTypeSiteAlignmentElement();
                        if (bModified) {
                            m_bFindIntersectionStations = true;
                            m_ModifyStatus = true;
                        }
                        break;
                    // Adding breaklines from existing lines unhides the ordinary lines so they can
                    // be selected. They are therefore hidden again here, whether or not a
                    // breakline was added.
                    case SiteAlignmentAction.AddBreakline:
                        bModified = AddBreaklinesToSiteAlignmentElement();
                        if (m_LineElementSet != null && m_LineElementSet.Size > 0) {
                            m_TransactionContainer.BeginTransaction();
                            m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(m_LineElementSet));
                            m_TransactionContainer.EndTransaction();
                        }
                        // Regenerates whether or not anything was added, so the re-hidden lines
                        // leave the view.
                        m_Document.Regenerate();
                        if (bModified) {
                            m_ModifyStatus = true;
                        }
                        break;
                    case SiteAlignmentAction.DeleteBreakline:
                        bModified = DeleteBreaklinesFromSiteAlignmentElement();
                        if (bModified) {
                            m_ModifyStatus = true;
                        }
                        break;
                    // A changed view scale counts as a modification, so Run commits it together
                    // with the other edits.
                    case SiteAlignmentAction.ChangeViewScale:
                        bModified = ChangeViewScale();
                        if (bModified) {
                            m_ModifyStatus = true;
                        }
                        break;
                } //switch (_DialogResult)
            }
            return bModified;
        }

        #region Support Functions

        /// <summary>
        /// Prepares the view and lets the user pick. It turns on the Lines category if needed,
        /// hides the ordinary lines, shows the site alignment lines and prompts. It returns false
        /// with a warning when the model has no component of this kind. It also returns false when
        /// picking is cancelled or ends in a deletion, and when no chain with a proposed element
        /// set results.
        /// </summary>
        private bool PromptPick() {
            Category curCategory = m_Document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            if (curCategory != null) {
                // Site alignment lines are curve elements in the Lines category, so that category
                // must be visible in the active view before they can be shown and picked. The flag
                // lets Run restore the setting afterwards.
                if (!curCategory.get_Visible(m_Document.ActiveView)) {
                    m_TransactionContainer.BeginTransaction();
                    curCategory.set_Visible(m_Document.ActiveView, true);
                    m_TransactionContainer.EndTransaction();
                    m_bResetLineVisibilityCategory = true;
                }
            }
            // Hides the ordinary lines collected by InitializeData, so only the component lines
            // remain to pick from.
            if (m_LineElementSet != null && m_LineElementSet.Size > 0) {
                m_TransactionContainer.BeginTransaction();
                m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(m_LineElementSet));
                m_TransactionContainer.EndTransaction();
            }
            // A loaded chain list is enough to pick from, and so is a recorded set of sub-category
            // lines when chains are built per pick.
            if (((m_SiteCategoryComponentList != null) && (m_SiteCategoryComponentList.Count > 0)) ||
                ((m_SiteCategoryLineElementSet != null) && (m_SiteCategoryLineElementSet.Size > 0))) {
                // DisplaySiteAlignmentLines also builds each chain's proposed leg, so it must run
                // before the pick. The regenerate calls make the unhidden lines appear before the
                // prompt, and the hidden state apply after it.
                DisplaySiteAlignmentLines();
                m_Document.Regenerate();
                if (!PickSiteAlignmentElement()) {
                    return false;
                }
                // Regenerates after the pick, so the re-hidden pick lines and the redrawn proposed
                // curves show before the dialog opens.
                m_Document.Regenerate();
            }
            else {
                // The warning is put together from three localized pieces: a leading phrase, the
                // ribbon label for the kind, and a trailing phrase. A kind without a case gets no
                // label in the middle.
                string Message = EPShared.LocalRM.GetString("ThereAreNoString_");
                switch (m_CurrentFamilyType) {
                    case IxnelixID.Street:
                        Message += EPShared.LocalRM.GetString("StreetFamilyManagerRibbonButton");
                        break;
                    case IxnelixID.Curb:
                        Message += EPShared.LocalRM.GetString("CurbFamilyManagerRibbonButton");
                        break;
                    case IxnelixID.Sidewalk:
                        Message += EPShared.LocalRM.GetString("LocateSidewalkRibbonButton");
                        break;
                    case IxnelixID.RetainingWall:
                        Message += EPShared.LocalRM.GetString("LocateRetainingWallRibbonButton");
                        break;
                    case IxnelixID.Steps:
                        Message += EPShared.LocalRM.GetString("StepsManagerString");
                        break;
                    case IxnelixID.ParkingLot:
                        Message += EPShared.LocalRM.GetString("ParkingLotFamilyManagerRibbonButton");
                        break;
                    case IxnelixID.SoftTerrain:
                        Message += EPShared.LocalRM.GetString("ModifySoftTerrainRibbonButton");
                        break;
                    case IxnelixID.FeatureLine:
                        Message += EPShared.LocalRM.GetString("FeatureLineRibbonButton");
                        break;
                    case IxnelixID.PointWipeout:
                        Message += EPShared.LocalRM.GetString("PointWipeoutRibbonButton");
                        break;
                }
                Message += EPShared.LocalRM.GetString("_FeaturesInThisModelString");
                RevitMessageBox.Show(Message, EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                return false;
            }
            // Reached only after a successful pick. It still rejects a chain whose
            // ProposedElementSet is null, because every edit action deletes and redraws that set.
            if ((m_FamilyInstanceComponentWrapper == null) || (m_FamilyInstanceComponentWrapper.ProposedElementSet == null)) {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("PickSiteComponentLineMessage"),
                    EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the base and proposed surfaces, loads the site component lines and chains, and
        /// records the visible ordinary model lines. When a surface is missing, nothing else is
        /// loaded, and the lists stay empty for Run's early exit.
        /// </summary>
        private void InitializeData() {
            FamilyInstance baseSite = null;
            // The base placement instance that this lookup returns in baseSite is not kept after
            // the method ends.
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(m_Document, ref m_BaseSurface, ref baseSite,
                ref m_ProposedSurface, ref m_TopoPlacementFamilyInstance);
            if ((m_BaseSurface == null) || (m_ProposedSurface == null)) {
                return;
            }
            TransactionContainer tempContainer = null;
            tempContainer = new TransactionContainer(m_Document);
            // Loading may change the model: PopulateSiteComponentLists restyles matched lines when
            // the sub-category did not exist before. The temporary transaction is committed in
            // that case, keeping those changes. When the sub-category already existed, the pass
            // makes no line-style changes of its own and the transaction is rolled back.
            tempContainer.Start(EPShared.LocalRM.GetString("CreateLineSubCategoriesTransaction"));
            // Passing true asks for the lighter load. For kinds other than parking lot whose
            // sub-category already exists, it only records the lines, and chains are built per
            // pick.
            GetMassAndLineElements(true);
            if (!m_bDoesMassLineSubCategoryExist) {
                tempContainer.Commit();
            }
            else {
                tempContainer.Rollback();
            }

            // Get Lines Elements
            FilteredElementCollector LineElementCollector = new FilteredElementCollector(m_Document);
            // Collects model curves in the plain Lines category. The category test in the loop
            // repeats the collector's filter and also skips elements with no category. Lines
            // already hidden in the active view are left out, so Run never unhides a line that was
            // hidden before the command.
            LineElementCollector.OfClass(typeof(CurveElement)).OfCategory(BuiltInCategory.OST_Lines);
            List<Element> LineList = LineElementCollector.ToList();
            for (int i = 0; i < LineList.Count; i++) {
                Element CurrentElement = LineList[i];
                if (CurrentElement != null && CurrentElement.Category != null) {
                    if (((CurrentElement.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Lines))
                        && !CurrentElement.IsHidden(m_Document.ActiveView)) {
                        m_LineElementSet.Insert(CurrentElement);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the chain lists from generic model placement instances. Each qualifying instance
        /// names a line through its unique-ID parameter. That line is looked up in LineElementList,
        /// restyled if needed, and then either queued as a parking lot breakline or added to the
        /// chain given by its ChainID. Matched lines are removed from the caller's list, so each
        /// line joins at most one chain and later searches get shorter.
        /// </summary>
        private void PopulateSiteComponentLists(List<KeyValuePair<string, Category>> MassLineSubCategoryList, 
                                                List<Element> LineElementList) {
            FamilyInstance FindFamilyInstance = null; string strSearch = string.Empty;
            List<Element> FamilyInstanceElementList = new List<Element>();
            List<KeyValuePair<string, FamilyInstanceComponentContainer>> ParkingLotBreaklineFamilyInstanceList = 
                new List<KeyValuePair<string, FamilyInstanceComponentContainer>>();
            Parameter SiteworksIDParameter = null, LocateTypeParameter = null, ChainIDParameter = null,
                      UniqueIDParameter = null, DrawOrderParameter = null, IsBreaklineParameter = null;
            bool bFound = false; ModelCurve CurrentModelCurve = null;
            FilteredElementCollector FamilyInstanceCollector = new FilteredElementCollector(m_Document);
            FamilyInstanceCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            // Keeps generic models whose type's Siteworks ID equals SiteComponentPlacement
            // formatted as three digits and that carry both the locate-type and unique-ID
            // parameters. The lambda also assigns outer variables. ToList runs it at once, and the
            // loop below reassigns those variables before using them.
            FamilyInstanceElementList = FamilyInstanceCollector.Where(CurrentElement => {
                if ((FindFamilyInstance = CurrentElement as FamilyInstance) != null) {
                    if ((SiteworksIDParameter = FindFamilyInstance.Symbol.LookupParameter(
                        SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter)) != null) {
                        if (string.Compare(SiteworksIDParameter.AsString(), ((int)IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0) {
                            if ((LocateTypeParameter = FindFamilyInstance.LookupParameter(
                                SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter)) != null) {
                                if (CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter)
                                    != null) {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }).ToList();
            
            // One progress step per candidate instance, including those skipped for a missing
            // chain ID, so the bar reaches its maximum at the end of the loop.
            ProgressBarForm BarForm = new ProgressBarForm();
            BarForm.ShowForm();
            BarForm.Refresh();
            BarForm.MinValue = 0;
            BarForm.MaxValue = FamilyInstanceElementList.Count;
            BarForm.Message = EPShared.LocalRM.GetString("ProgressBarObtainingSiteComponentsMessage");
            foreach (Element CurrentElement in FamilyInstanceElementList) {
                if ((CurrentElement as FamilyInstance) != null && CurrentElement.Category != null) {
                    if (CurrentElement.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel) {
                        UniqueIDParameter = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                        if (UniqueIDParameter == null) {
                            continue;
                        }
                        LocateTypeParameter = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                        if (LocateTypeParameter == null) {
                            continue;
                        }
                        ChainIDParameter = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.ChainIDGenericFamilyParameter);
                        // Instances without a chain ID are never grouped, and their lines stay in
                        // LineElementList for later instances.
                        if (ChainIDParameter != null && ChainIDParameter.AsString() != string.Empty) {
                            for (int i = 0; i < LineElementList.Count; i++) {
                                Element CurrentChildElement = LineElementList[i];
                                if (CurrentChildElement != null && CurrentChildElement.Category != null) {
                                    if (CurrentChildElement.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Lines) {
                                        if (string.Compare(UniqueIDParameter.AsString(), CurrentChildElement.UniqueId, true) == 0) {
                                            // Restyling happens only when the sub-category was
                                            // just created. The matched line gets the style of the
                                            // entry whose key equals the instance's locate type. A
                                            // null category, or a curve that is not a ModelCurve,
                                            // ends the search without restyling.
                                            if ((MassLineSubCategoryList != null) && (!m_bDoesMassLineSubCategoryExist)) {
                                                for (int j = 0; j < MassLineSubCategoryList.Count; j++) {
                                                    if (string.Compare(MassLineSubCategoryList[j].Key, 
                                                        LocateTypeParameter.AsString(), true) == 0) {
                                                        if (MassLineSubCategoryList[j].Value == null) { break; }
                                                        CurrentModelCurve = CurrentChildElement as ModelCurve;
                                                        if (CurrentModelCurve == null) { break; }
                                                        CurrentModelCurve.LineStyle = MassLineSubCategoryList[j].Value.
                                                            GetGraphicsStyle(GraphicsStyleType.Projection);
                                                        break;
                                                    }
                                                }
                                            }

                                            IsBreaklineParameter = CurrentElement.LookupParameter(
                                                SITES.Utilities.RevitParameters.IsBreaklineFamilyParameter);
                                            // An IsBreakline value of 1 marks a parking lot
                                            // breakline. These are held back with their chain ID
                                            // and attached after the loop, so a breakline is
                                            // attached whether its chain's other instances come
                                            // before or after it.
                                            if ((IsBreaklineParameter != null) && (IsBreaklineParameter.AsInteger() == 1)) {
                                                ParkingLotBreaklineFamilyInstanceList.Add(new KeyValuePair<string, FamilyInstanceComponentContainer>(
                                                    ChainIDParameter.AsString(), new FamilyInstanceComponentContainer(
                                                        CurrentChildElement, (FamilyInstance)CurrentElement)));
                                            }
                                            else { //not a parking lot breakline

                                                // For an existing chain, the pair always joins the
                                                // full-list wrapper. When the locate type matches
                                                // the current kind, it also joins the category-list
                                                // wrapper with the same chain ID. The category
                                                // search has no break, so every category wrapper
                                                // with that ID receives the pair.
                                                for (int j = 0; j < m_AllSiteComponentList.Count; j++) {
                                                    if (string.Compare(ChainIDParameter.AsString(), 
                                                        m_AllSiteComponentList[j].ChainID, true) == 0) {
                                                        bFound = true;
                                                        if (string.Compare(LocateTypeParameter.AsString(), 
                                                            Convert.ToInt32(m_CurrentFamilyType).ToString("000"), true) == 0) {
                                                            for (int k = 0; k < m_SiteCategoryComponentList.Count; k++) {
                                                                if (string.Compare(ChainIDParameter.AsString(),
                                                                    m_SiteCategoryComponentList[k].ChainID, true) == 0) {
                                                                    m_SiteCategoryComponentList[k].FamilyContainerList.Add(new FamilyInstanceComponentContainer(
                                                                        CurrentChildElement, (FamilyInstance)CurrentElement));
                                                                }
                                                            }
                                                        }
                                                        m_AllSiteComponentList[j].FamilyContainerList.Add(new FamilyInstanceComponentContainer(
                                                                        CurrentChildElement, (FamilyInstance)CurrentElement));
                                                        break;
                                                    }
                                                }

                                                // For the first instance of a new chain, its draw
                                                // order is stored on the new wrapper, with 0 used
                                                // when the parameter is missing. A wrapper is added
                                                // to the category list only when the locate type
                                                // matches. The full list always gets its own
                                                // wrapper, built from a separate container list.
                                                if (!bFound) { //not a parking lot breakline or a site component in SiteCategoryComponentList
                                                    List<FamilyInstanceComponentContainer> ElementPairList = null;
                                                    int nDrawOrder = 0;
                                                    DrawOrderParameter = CurrentElement.LookupParameter(
                                                        SITES.Utilities.RevitParameters.TopoDrawOrderFamilyParameter);
                                                    if (DrawOrderParameter != null) {
                                                        nDrawOrder = DrawOrderParameter.AsInteger();
                                                    }
                                                    if (string.Compare(LocateTypeParameter.AsString(), 
                                                        Convert.ToInt32(m_CurrentFamilyType).ToString("000"), true) == 0) {
                                                        ElementPairList = new List<FamilyInstanceComponentContainer>();
                                                        ElementPairList.Add(new FamilyInstanceComponentContainer(
                                                            CurrentChildElement, (FamilyInstance)CurrentElement));
                                                        m_SiteCategoryComponentList.Add(new FamilyInstanceComponentWrapper(
                                                            ChainIDParameter.AsString(), ElementPairList, nDrawOrder));
                                                    }
                                                    ElementPairList = new List<FamilyInstanceComponentContainer>();
                                                    ElementPairList.Add(new FamilyInstanceComponentContainer(
                                                        CurrentChildElement, (FamilyInstance)CurrentElement));
                                                    m_AllSiteComponentList.Add(new FamilyInstanceComponentWrapper(
                                                        ChainIDParameter.AsString(), ElementPairList, nDrawOrder));
                                                }
                                                else {
                                                    // bFound is shared by all instances, so it is
                                                    // cleared here for the next one.
                                                    bFound = false;
                                                }
                                            }
                                            // Removing at i and breaking at once keeps the index
                                            // loop valid and stops this line from matching a
                                            // second instance.
                                            LineElementList.RemoveAt(i);
                                            break;
                                        }
                                    }
                                }
                            }
                            // Once every line is used up no further instance can match, so the
                            // outer scan stops early.
                            if (LineElementList.Count == 0)
                                break;
                        }
                    }
                }
                // Advances once per instance, whether or not it matched a line.
                BarForm.UpdateProgressBar(1);
            }

            //add in the parking lot breaklines
            for (int i = 0; i < ParkingLotBreaklineFamilyInstanceList.Count; i++) {
                for (int j = 0; j < m_SiteCategoryComponentList.Count; j++) {
                    if (string.Compare(ParkingLotBreaklineFamilyInstanceList[i].Key, 
                        m_SiteCategoryComponentList[j].ChainID, true) == 0) {
                        m_SiteCategoryComponentList[j].ParkingLotBreaklineElementList.Add(
                            ParkingLotBreaklineFamilyInstanceList[i].Value.Element);
                        m_SiteCategoryComponentList[j].ParkingLotBreaklineFamilyInstanceList.Add(
                            ParkingLotBreaklineFamilyInstanceList[i].Value.FamilyInstance);
                        break;
                    }
                }
                for (int j = 0; j < m_AllSiteComponentList.Count; j++) {
                    if (string.Compare(ParkingLotBreaklineFamilyInstanceList[i].Key,
                        m_AllSiteComponentList[j].ChainID, true) == 0) {
                        m_AllSiteComponentList[j].ParkingLotBreaklineElementList.Add(
                            ParkingLotBreaklineFamilyInstanceList[i].Value.Element);
                        m_AllSiteComponentList[j].ParkingLotBreaklineFamilyInstanceList.Add(
                            ParkingLotBreaklineFamilyInstanceList[i].Value.FamilyInstance);
                        break;
                    }
                }
            }
            BarForm.SetMaxValue();
            System.Threading.Thread.Sleep(300); // pause so user can see that all progress items completed
            BarForm.Close();
        }

        /// <summary>
        /// Chooses which line sub-categories to search, gathers the matching model lines, and then
        /// either fills the chain lists or, in the light mode, only records the lines. With
        /// _bOnlyFindSelSiteComponent true and a kind other than parking lot, only the current
        /// kind's sub-category is used. Parking lots always use every sub-category. Otherwise every
        /// sub-category is read, and the current kind's key is passed along.
        /// </summary>
        private void GetMassAndLineElements(bool _bOnlyFindSelSiteComponent) {
            FilteredElementCollector MassLineCollector = new FilteredElementCollector(m_Document);
            MassLineCollector.OfClass(typeof(CurveElement)).OfCategory(BuiltInCategory.OST_Lines);
            // Model lines are view independent, so view-specific detail lines are left out.
            MassLineCollector.WhereElementIsViewIndependent();

            List<KeyValuePair<string, Category>> MassLineSubCategoryList = new List<KeyValuePair<string, Category>>();
            if (_bOnlyFindSelSiteComponent && m_CurrentFamilyType != IxnelixID.ParkingLot) {
                Category MassLineSubCategory = RevitUtility.GetSiteComponentLineSubCategory(m_Document,
                    m_CurrentFamilyType, ref m_bDoesMassLineSubCategoryExist);
                if (MassLineSubCategory != null) {
                    // Keys use the same three-digit form as the locate type parameter, for example
                    // "005" for an enum value of 5.
                    MassLineSubCategoryList.Add(new KeyValuePair<string, Category>(
                        Convert.ToInt32(m_CurrentFamilyType).ToString("000"), MassLineSubCategory));
                }
            }
            else if (m_CurrentFamilyType == IxnelixID.ParkingLot) {
                MassLineSubCategoryList = RevitUtility.GetAllMassLineSubCategories(m_Document, ref m_bDoesMassLineSubCategoryExist);
            }
            else {
                MassLineSubCategoryList = RevitUtility.GetAllMassLineSubCategories(m_Document,
                    ref m_bDoesMassLineSubCategoryExist, Convert.ToInt32(m_CurrentFamilyType).ToString("000"));
            }
            List<Element> MassLineList = null;
            if ((MassLineSubCategoryList != null) && (MassLineSubCategoryList.Count > 0)) {
                for (int i = 0; i < MassLineSubCategoryList.Count; i++) {
                    if (MassLineSubCategoryList[i].Value != null) {
                        if (m_bDoesMassLineSubCategoryExist) {
                            Parameter LineStyleParameter = null;
                            // Keeps curves whose line style equals this sub-category's projection
                            // graphics style. The lambda captures the loop index i, which works
                            // because ToList runs it straight away, within the same iteration.
                            var LineStyleElement = MassLineCollector.Where(CurrentElement => {
                                if ((CurrentElement as CurveElement) != null) {
                                    LineStyleParameter = CurrentElement.get_Parameter(BuiltInParameter.CURVE_ELEM_LINE_STYLE);
                                    if (LineStyleParameter != null) {
                                        return (LineStyleParameter.AsElementId() ==
                                            MassLineSubCategoryList[i].Value.GetGraphicsStyle(GraphicsStyleType.Projection).Id);
                                    }
                                }
                                return false;
                            });
                            // The first entry creates MassLineList, and later entries append to
                            // it.
                            if (i == 0) {
                                MassLineList = LineStyleElement.ToList<Element>();
                            }
                            else {
                                MassLineList.AddRange(LineStyleElement.ToList<Element>());
                            }
                        }
                        // Records the current kind's sub-category for styling new curves. When the
                        // sub-category did not exist, no line filtering is needed, so the search
                        // ends as soon as it is found.
                        if (string.Compare(MassLineSubCategoryList[i].Key, 
                            Convert.ToInt32(m_CurrentFamilyType).ToString("000"), true) == 0) {
                            m_MassLineSubCategory = MassLineSubCategoryList[i].Value;
                            if (!m_bDoesMassLineSubCategoryExist) { break; }
                        }
                    }
                }
            }
            // Without an existing sub-category, every model line is handed over, and
            // PopulateSiteComponentLists restyles the lines that match.
            if (!m_bDoesMassLineSubCategoryExist) {
                MassLineList = MassLineCollector.ToList<Element>();
                PopulateSiteComponentLists(MassLineSubCategoryList, MassLineList);
            }
            else { // m_bDoesMassLineSubCategoryExist == true
                // A parking lot, or a full load (the apply step passes false), needs complete
                // chains. The lines recorded earlier are merged in and the lists are built.
                // Otherwise only m_SiteCategoryLineElementSet is filled.
                if (m_CurrentFamilyType == IxnelixID.ParkingLot || !_bOnlyFindSelSiteComponent) {
                    foreach (Element CurrentElement in m_SiteCategoryLineElementSet) {
                        MassLineList.Add(CurrentElement);
                    }
                    PopulateSiteComponentLists(MassLineSubCategoryList, MassLineList);
                }
                else {
                    for (int i = 0; i < MassLineList.Count; i++) {
                        // The lines are only recorded. DisplaySiteAlignmentLines shows them for
                        // picking, and FindFamilyInstanceComponentWrapper builds a chain from the
                        // one the user picks.
                        m_SiteCategoryLineElementSet.Insert(MassLineList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Scans every generic model instance and returns those whose unique-ID parameter equals
        /// _strID, ignoring case. When _bIsChainID is true, the chain-ID parameter is compared
        /// instead. Each call runs a fresh collector, so repeated calls rescan the model.
        /// </summary>
        private List<Element> FindSiteFamilyList(string _strID, bool _bIsChainID) {
            Parameter IDParameter = null;
            FilteredElementCollector FamilyInstanceCollector = new FilteredElementCollector(m_Document);
            FamilyInstanceCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            if (!_bIsChainID) {
                var CurveElement = FamilyInstanceCollector.Where(CurrentElement => {
                    if ((IDParameter = CurrentElement.LookupParameter(
                        SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter)) != null) {
                        if (string.Compare(IDParameter.AsString(), _strID, true) == 0) {
                            return true;
                        }
                    }
                    return false;
                });
                return CurveElement.ToList<Element>();
            }
            var FamilyInstanceElement = FamilyInstanceCollector.Where(CurrentElement => {
                if ((IDParameter = CurrentElement.LookupParameter(
                        SITES.Utilities.RevitParameters.ChainIDGenericFamilyParameter)) != null) {
                    if (string.Compare(IDParameter.AsString(), _strID, true) == 0) {
                        return true;
                    }
                }
                return false;
            });
            return FamilyInstanceElement.ToList<Element>();
        }

        /// <summary>
        /// Builds a chain for a picked line. It finds the placement instance that refers to the
        /// line, then all other instances sharing its chain ID whose lines are in
        /// m_SiteCategoryLineElementSet. From these it builds m_FamilyInstanceComponentWrapper,
        /// with the picked pair last, and builds the proposed leg on m_ProposedSurface. If several
        /// instances qualify, each one rebuilds the field and the last one remains.
        /// </summary>
        private void FindFamilyInstanceComponentWrapper(Element _CurElement) {
            Parameter SiteworksIDParameter = null, LocateTypeParameter = null, ChainIDParameter = null,
                      ChainedElementIDParameter = null, DrawOrderParameter = null;
            List<Element> FamilyInstanceList = FindSiteFamilyList(_CurElement.UniqueId, false);
            foreach (Element CurrentElement in FamilyInstanceList) {
                FamilyInstance FindFamilyInstance = CurrentElement as FamilyInstance;
                if ((FindFamilyInstance != null) && (FindFamilyInstance.Category != null)) {
                    if (FindFamilyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel) {
                        SiteworksIDParameter = FindFamilyInstance.Symbol.LookupParameter(
                            SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter);
                        if (SiteworksIDParameter != null) {
                            if (string.Compare(SiteworksIDParameter.AsString(), 
                                Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0) {
                                LocateTypeParameter = FindFamilyInstance.LookupParameter(
                                    SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                                if (LocateTypeParameter != null) {
                                    ChainIDParameter = FindFamilyInstance.LookupParameter(
                                        SITES.Utilities.RevitParameters.ChainIDGenericFamilyParameter);
                                    if ((ChainIDParameter != null) && (ChainIDParameter.AsString() != string.Empty)) {
                                        int nDrawOrder = 0;
                                        // Draw order is read from the picked instance only and
                                        // applies to the whole chain; it is 0 when the parameter
                                        // is missing.
                                        DrawOrderParameter = CurrentElement.LookupParameter(
                                            SITES.Utilities.RevitParameters.TopoDrawOrderFamilyParameter);
                                        if (DrawOrderParameter != null) {
                                            nDrawOrder = DrawOrderParameter.AsInteger();
                                        }
                                        List<FamilyInstanceComponentContainer> ComponentList = new List<FamilyInstanceComponentContainer>();
                                        // A second model scan fetches every instance of the chain,
                                        // across all of its lines.
                                        List<Element> ElementList = FindSiteFamilyList(ChainIDParameter.AsString(), true);
                                        foreach (Element CurrentChildElement in ElementList) {
                                            FamilyInstance FamilyInstanceChild = CurrentChildElement as FamilyInstance;
                                            if ((FamilyInstanceChild != null) && (FamilyInstanceChild.Category != null)) {
                                                if (FamilyInstanceChild.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel) {
                                                    ChainedElementIDParameter = FamilyInstanceChild.LookupParameter(
                                                        SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                                                    // The picked line's own instance is skipped here
                                                    // because it is added after the loop.
                                                    if ((ChainedElementIDParameter != null) && 
                                                        (string.Compare(ChainedElementIDParameter.AsString(), 
                                                        _CurElement.UniqueId, true) != 0)) {
                                                        SiteworksIDParameter = FamilyInstanceChild.Symbol.LookupParameter(
                                                            SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter);
                                                        if (SiteworksIDParameter != null) {
                                                            if (string.Compare(SiteworksIDParameter.AsString(), 
                                                                Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0) {
                                                                LocateTypeParameter = FamilyInstanceChild.LookupParameter(
                                                                    SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                                                                if (LocateTypeParameter != null) {
                                                                    // Only lines already recorded for this kind are
                                                                    // paired. An instance whose line is not in the set
                                                                    // is left out of the chain.
                                                                    foreach (Element ChildLine in m_SiteCategoryLineElementSet) {
                                                                        if (string.Compare(ChainedElementIDParameter.AsString(), 
                                                                            ChildLine.UniqueId, true) == 0) {
                                                                            ComponentList.Add(new FamilyInstanceComponentContainer(
                                                                                ChildLine, FamilyInstanceChild));
                                                                            break;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // The picked pair is added last, so it is the final
                                        // container of the new chain.
                                        ComponentList.Add(new FamilyInstanceComponentContainer(_CurElement, FindFamilyInstance));
                                        m_FamilyInstanceComponentWrapper = new FamilyInstanceComponentWrapper(ChainIDParameter.AsString(), ComponentList, nDrawOrder);
                                        m_FamilyInstanceComponentWrapper.CreateProposedLeg(m_ProposedSurface);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides the site alignment lines again after picking: the original lines of every loaded
        /// chain, or the recorded sub-category lines when chains are built per pick. It is the
        /// reverse of DisplaySiteAlignmentLines.
        /// </summary>
        private void HideSiteAlignmentLines() {
            if (m_SiteCategoryComponentList != null && m_SiteCategoryComponentList.Count > 0) {
                ElementSet TempElementSet = new ElementSet();
                for (int i = 0; i < m_SiteCategoryComponentList.Count; i++) {
                    foreach (Element CurrentElement in m_SiteCategoryComponentList[i].GetOriginalElementSet()) {
                        TempElementSet.Insert(CurrentElement);
                    }
                }
                if (TempElementSet.Size > 0) {
                    m_TransactionContainer.BeginTransaction();
                    m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(TempElementSet));
                    m_TransactionContainer.EndTransaction();
                }
            }
            else if (m_SiteCategoryLineElementSet != null && m_SiteCategoryLineElementSet.Size > 0) {
                m_TransactionContainer.BeginTransaction();
                m_Document.ActiveView.HideElements(ElementSetConverter.ToIDList(m_SiteCategoryLineElementSet));
                m_TransactionContainer.EndTransaction();
            }
        }

        /// <summary>
        /// Builds every loaded chain's proposed leg and unhides the chains' original lines so the
        /// user can pick one. For parking lots, the leg is built on the parking lot's own surface,
        /// found from the first instance with a nonempty surface-ID parameter. When no such surface
        /// is found, or for other kinds, m_ProposedSurface is used.
        /// </summary>
        private void DisplaySiteAlignmentLines() {
            if (m_SiteCategoryComponentList != null && m_SiteCategoryComponentList.Count > 0) {
                ElementSet TempElementSet = new ElementSet();
                ElementSet ElementSet = null;
                for (int i = 0; i < m_SiteCategoryComponentList.Count; i++) {
                    TopographySurfaceContainer Surface = null;
                    if (m_CurrentFamilyType == IxnelixID.ParkingLot) {
                        ElementSet = m_SiteCategoryComponentList[i].GetFamilyInstanceElementSet();
                        if ((ElementSet != null) && (ElementSet.Size > 0)) {
                            string strTopoID = string.Empty;
                            foreach (Element GenericModel in ElementSet) {
                                Parameter SurfaceIDParameter = GenericModel.LookupParameter(
                                    SITES.Utilities.RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                                if ((SurfaceIDParameter != null) && (SurfaceIDParameter.AsString() != string.Empty)) {
                                    strTopoID = SurfaceIDParameter.AsString();
                                    break;
                                }
                            }
                            // An empty or unknown ID finds no surface, and the fallback to
                            // m_ProposedSurface below applies.
                            TopographySurface CurSurface = TopographySurfaceManagement.FindTopoSurfaceInstance(m_Document, strTopoID);
                            if (CurSurface != null) {
                                Surface = new TopographySurfaceContainer(m_Document.Application, CurSurface, true);
                            }
                        }
                        // Stored even when it is null, so later code can test
                        // ParkingLotTopographySurface to learn whether a parking lot surface
                        // exists.
                        m_SiteCategoryComponentList[i].ParkingLotTopographySurface = Surface;
                    }
                    if (Surface == null) {
                        Surface = m_ProposedSurface;
                    }
                    // Proposed legs are built for every chain up front, before the user has picked
                    // one.
                    m_SiteCategoryComponentList[i].CreateProposedLeg(Surface);
                    foreach (Element CurrentElement in m_SiteCategoryComponentList[i].GetOriginalElementSet()) {
                        TempElementSet.Insert(CurrentElement);
                    }
                }
                if (TempElementSet.Size > 0) {
                    m_TransactionContainer.BeginTransaction();
                    m_Document.ActiveView.UnhideElements(ElementSetConverter.ToIDList(TempElementSet));
                    m_TransactionContainer.EndTransaction();
                }
            }
            else if (m_SiteCategoryLineElementSet != null && m_SiteCategoryLineElementSet.Size > 0) {
                m_TransactionContainer.BeginTransaction();
                m_Document.ActiveView.UnhideElements(ElementSetConverter.ToIDList(m_SiteCategoryLineElementSet));
                m_TransactionContainer.EndTransaction();
            }
        }

        /// <summary>
        /// Prompts for a selection, resolves it to a chain, and prepares that chain for editing. It
        /// checks the family type, hides the pick lines, redraws the proposed curves, gathers
        /// intersection data, and replaces old annotation text with temporary text. For parking
        /// lots it also draws the breaklines and detaches attached curbs. A selection that resolves
        /// to no chain shows an error and prompts again by recursion, until a chain is picked or
        /// the prompt is cancelled.
        /// </summary>
        private bool PickSiteAlignmentElement() {
            bool bPicked = false;
            ElementSet CurElementSet = null;
            string strPrompt = EPShared.LocalRM.GetString("PickObjectMessage"); //"Select Curve or Family that represents child feature to display";
            bool bGetElements = RevitUtility.GetElementsFromProject(m_Document, strPrompt, ref CurElementSet);
            // Cancelling hides the lines shown for picking and returns false, so Run rolls back.
            if (!bGetElements) {
                HideSiteAlignmentLines();
                return false;
            }

            Parameter SiteParam = null;
            List<string> AnnotationListID = new List<string>();
            // With several elements selected, the last one that belongs to a chain decides
            // m_FamilyInstanceComponentWrapper.
            foreach (Element CurrentGenericModel in CurElementSet) {
                if ((m_SiteCategoryComponentList != null) && (m_SiteCategoryComponentList.Count > 0)) {
                    for (int i = 0; i < m_SiteCategoryComponentList.Count; i++) {
                        // An index of 0 or more means the selected element is one of this chain's
                        // original lines.
                        if (m_SiteCategoryComponentList[i].IndexOfOriginalElementID(CurrentGenericModel.Id) >= 0) {
                            m_FamilyInstanceComponentWrapper = m_SiteCategoryComponentList[i];
                            break;
                        }
                    }
                }
                else if ((m_SiteCategoryLineElementSet != null) && (m_SiteCategoryLineElementSet.Size > 0)) {
                    foreach (Element CurrentElement in m_SiteCategoryLineElementSet) {
                        if (CurrentElement.Id == CurrentGenericModel.Id) {
                            FindFamilyInstanceComponentWrapper(CurrentGenericModel);
                            break;
                        }
                    }
                }
            }
            //NOTE: This could be kind of slow for lots of group data.
            //remove all the hidden intersection station points by creating the proposed leg again with new intersection stations
            if (m_FamilyInstanceComponentWrapper != null) {
                bool bFamilyPresent = false; bool bSetNewTRG = false;
                m_FamilyInstanceComponentWrapper.ProposedFamilySymbol =
                    SetInitialProposedFamilySymbol(m_FamilyInstanceComponentWrapper, ref bFamilyPresent);
                // A chain whose family type cannot be found is handled here, except for feature
                // lines and point wipeouts. When the family exists but the type does not, the user
                // may set a new type or delete the component. When the family is missing, deletion
                // is the only choice offered, and picking always ends.
                if ((m_FamilyInstanceComponentWrapper.ProposedFamilySymbol == null)
                    && (m_CurrentFamilyType != IxnelixID.FeatureLine)
                    && (m_CurrentFamilyType != IxnelixID.PointWipeout)) {
                    if (bFamilyPresent) {
                        List<string> MaskList = new List<string>();
                        MaskList.Add(EPShared.LocalRM.GetString("SetFamilyTypeForSiteComponentOption"));
                        MaskList.Add(EPShared.LocalRM.GetString("DeleteSiteComponentOption"));
                        string LocalString = EPShared.LocalRM.GetString("The_String");
                        LocalString += GetCurrentTypeString(m_CurrentFamilyType);
                        LocalString += EPShared.LocalRM.GetString("_FamilyTypeNotFoundMessage");
                        WarningOptionsForm _WarningForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                            m_Document.PathName, "ModifySiteComponent", LocalString, MaskList, 0,
                            true, false);
                        // If the form is cancelled, or deletion is chosen but then declined, none
                        // of the branches below returns, and the pick continues with no proposed
                        // type.
                        _WarningForm.ShowDialog();
                        if (_WarningForm.DialogResult == DialogResult.OK) {
                            if (string.Compare(_WarningForm.WarningOption,
                                EPShared.LocalRM.GetString("SetFamilyTypeForSiteComponentOption"), true) == 0) {
                                // A failed type change ends picking; a successful one counts as an
                                // edit, and the pick continues.
                                bSetNewTRG = ChangeTypeSiteAlignmentElement();
                                if (bSetNewTRG) {
                                    m_ModifyStatus = true;
                                }
                                else {
                                    return false;
                                }
                            }
                            else if (string.Compare(_WarningForm.WarningOption,
                                EPShared.LocalRM.GetString("DeleteSiteComponentOption"), true) == 0) {
                                bSetNewTRG = DeleteSiteAlignmentElement();
                                if (bSetNewTRG) {
                                    m_ModifyStatus = true;
                                    ApplySiteAlignmentElementUpdate();
                                    // The deletion applies at once and sets
                                    // m_bDeleteSiteComponent, so Run commits even though this
                                    // returns false.
                                    m_bDeleteSiteComponent = true;
                                    return false;
                                }
                            }
                        }
                    }
                    else {
                        string Message = string.Empty;
                        Message = EPShared.LocalRM.GetString("NoString") + " ";
                        Message = Message + GetCurrentTypeString(m_CurrentFamilyType) + " ";
                        Message += EPShared.LocalRM.GetString("_FamilyTypeNotFoundDeleteMessage");
                        DialogResult result = RevitMessageBox.Show(Message,
                            EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        if (result == DialogResult.Yes) {
                            bSetNewTRG = DeleteSiteAlignmentElement();
                            if (bSetNewTRG) {
                                m_ModifyStatus = true;
                                ApplySiteAlignmentElementUpdate();
                                m_bDeleteSiteComponent = true;
                            }
                        }
                        return false;
                    }
                }
                // From here the chain counts as picked, which also skips the re-prompt below.
                bPicked = true;
                HideSiteAlignmentLines();

                // Draws the proposed curves that the edit actions later delete and redraw.
                if (m_FamilyInstanceComponentWrapper.ProposedLeg != null) {
                    m_FamilyInstanceComponentWrapper.CreateNewProposedElementSet(m_Document, m_TransactionContainer);
                }
                ElementSet CurrentFamilyInstanceSet = m_FamilyInstanceComponentWrapper.GetFamilyInstanceElementSet();
                if ((CurrentFamilyInstanceSet != null) && (CurrentFamilyInstanceSet.Size > 0)) {
                    List<IntersectionStationContainer> leftOrigIntersectionStations = null;
                    List<IntersectionStationContainer> centerOrigIntersectionStations = null;
                    List<FamilyInstance> intersectionFamInstList = null;
                    foreach (Element CurrentElement in CurrentFamilyInstanceSet) {
                        // Intersection family instances and stations are looked up only for
                        // streets and sidewalks. The type of the first instance found becomes the
                        // chain's intersection symbol.
                        if ((m_CurrentFamilyType == IxnelixID.Street) ||
                            (m_CurrentFamilyType == IxnelixID.Sidewalk)) {
                            TopographySurfaceManagement.GetIntersections(m_Document, CurrentElement.UniqueId, 
                                ref intersectionFamInstList, ref leftOrigIntersectionStations, ref centerOrigIntersectionStations);
                        }
                        if (intersectionFamInstList != null && intersectionFamInstList.Count > 0) {
                            m_FamilyInstanceComponentWrapper.AddIntersectionFamilyInstances(intersectionFamInstList);
                            m_FamilyInstanceComponentWrapper.IntersectionFamilySymbol =
                                intersectionFamInstList[0].Symbol;
                        }
                        if (leftOrigIntersectionStations != null && leftOrigIntersectionStations.Count > 0) {
                            m_FamilyInstanceComponentWrapper.LeftIntersectionStations.AddRange(leftOrigIntersectionStations);
                        }
                        if (centerOrigIntersectionStations != null && centerOrigIntersectionStations.Count > 0) {
                            m_FamilyInstanceComponentWrapper.RightIntersectionStations.AddRange(centerOrigIntersectionStations);
                        }
                        // The annotation flags are read from each instance in turn. The last
                        // instance that has the parameter decides them, and 1 means on.
                        SiteParam = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.SiteComponentHasElevationAnnotationParameter);
                        if (SiteParam != null) {
                            m_bHasElevationAnnotation = ((SiteParam.AsInteger() == 1) ? true : false);
                        }
                        SiteParam = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.SiteComponentHasGradeAnnotationParameter);
                        if (SiteParam != null) {
                            m_bHasGradeAnnotation = ((SiteParam.AsInteger() == 1) ? true : false);
                        }
                        // Collects the unique IDs of text notes already placed for this component,
                        // from the grade parameter and the begin and end elevation parameters.
                        // RemoveAnnotationText can then delete them before the temporary text is
                        // drawn, so no text appears twice.
                        SiteParam = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.SiteComponentAnnotationGradeIDParameter);
                        if ((SiteParam != null) && (SiteParam.AsString() != string.Empty)) {
                            string CurAnnotationID = SiteParam.AsString();
                            if (CurAnnotationID != string.Empty) {
                                AnnotationListID.Add(CurAnnotationID);
                            }
                        }
                        SiteParam = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.SiteComponentAnnotationBeginElevationIDParameter);
                        if (SiteParam != null) {
                            string CurAnnotationID = SiteParam.AsString();
                            if (CurAnnotationID != string.Empty) {
                                AnnotationListID.Add(CurAnnotationID);
                            }
                        }
                        SiteParam = CurrentElement.LookupParameter(
                            SITES.Utilities.RevitParameters.SiteComponentAnnotationEndElevationIDParameter);
                        if (SiteParam != null) {
                            string CurAnnotationID = SiteParam.AsString();
                            if (CurAnnotationID != string.Empty) {
                                AnnotationListID.Add(CurAnnotationID);
                            }
                        }
                    }
                    if (AnnotationListID.Count > 0) {
                        RemoveAnnotationText(AnnotationListID);
                    }
                }
                // Draws the temporary annotation shown during editing into the two sets; each edit
                // later deletes and redraws them.
                RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                    m_FamilyInstanceComponentWrapper, 
                    false, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet);
                // For a parking lot with breaklines, the breakline legs are built on its surface
                // and their curves are unhidden, so that later edits can move and redraw them.
                if (m_FamilyInstanceComponentWrapper.ParkingLotTopographySurface != null &&
                    m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList != null && 
                    m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Count > 0) {
                    m_FamilyInstanceComponentWrapper.CreateParkingLotBreaklineLegs(
                        m_FamilyInstanceComponentWrapper.ParkingLotTopographySurface);
                    m_Document.ActiveView.UnhideElements(ElementSetConverter.ToIDList(
                        m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet));
                }
            }
            // Reached only when no selected element belonged to a chain. The recursive call
            // prompts again, and its result is returned directly.
            if (!bPicked) {
                string LocalString = EPShared.LocalRM.GetString("NotSiteComponentMessage_") + GetCurrentTypeString(m_CurrentFamilyType) +
                    EPShared.LocalRM.GetString("_HostLineString");
                RevitMessageBox.Show(LocalString, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                return PickSiteAlignmentElement();
            }
            // Every component is given the picked chain's intersection symbol for the rebuild in
            // the apply step.
            if (m_FamilyInstanceComponentWrapper != null && m_FamilyInstanceComponentWrapper.IntersectionFamilySymbol != null) {
                for (int i = 0; i < m_AllSiteComponentList.Count; i++) {
                    m_AllSiteComponentList[i].IntersectionFamilySymbol = m_FamilyInstanceComponentWrapper.IntersectionFamilySymbol;
                }
            }
            // For a parking lot, components whose first instance names this parking lot surface as
            // parent are moved into m_ParkingLotCurbSiteCompList and given proposed legs on that
            // surface. The loop runs backwards so RemoveAt skips nothing, and Insert(0) keeps the
            // original order: matches at indices 2 and 5 are moved as 5, then 2, giving [2, 5].
            // Only the first instance of each component is examined.
            if (m_FamilyInstanceComponentWrapper.ParkingLotTopographySurface != null) {
                for (int i = m_AllSiteComponentList.Count - 1; i >= 0; i--) {
                    ElementSet AllFamilyInstanceSet = m_AllSiteComponentList[i].GetFamilyInstanceElementSet();
                    if ((AllFamilyInstanceSet != null) && (AllFamilyInstanceSet.Size > 0)) {
                        foreach (Element CurrentElement in AllFamilyInstanceSet) {
                            Parameter SurfaceIDParameter = CurrentElement.LookupParameter(
                                SITES.Utilities.RevitParameters.ParentSurfaceIDFamilyParameter);
                            if ((SurfaceIDParameter == null) || (SurfaceIDParameter.AsString() == string.Empty)) {
                                break;
                            }
                            string strTopoID = SurfaceIDParameter.AsString();
                            m_strParentTopoSurfaceID = strTopoID;
                            if (string.Compare(strTopoID, m_FamilyInstanceComponentWrapper.ParkingLotTopographySurface.TopographySurface.UniqueId, true) != 0) {
                                break;
                            }
                            if (m_ParkingLotCurbSiteCompList == null) {
                                m_ParkingLotCurbSiteCompList = new List<FamilyInstanceComponentWrapper>();
                            }
                            m_ParkingLotCurbSiteCompList.Insert(0, m_AllSiteComponentList[i]);
                            m_AllSiteComponentList.RemoveAt(i);
                            m_ParkingLotCurbSiteCompList[0].CreateProposedLeg(m_FamilyInstanceComponentWrapper.ParkingLotTopographySurface);
                            if (m_ParkingLotCurbSiteCompList[0].ProposedLeg != null) {
                                m_ParkingLotCurbSiteCompList[0].CreateNewProposedElementSet(m_Document, m_TransactionContainer);
                            }
                            bool bFamilyPresent = false;
                            m_ParkingLotCurbSiteCompList[0].ProposedFamilySymbol =
                                SetInitialProposedFamilySymbol(m_ParkingLotCurbSiteCompList[0], ref bFamilyPresent);
                            break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Localized label for a kind, used in pick warnings. Kinds without a case, such as steps,
        /// give an empty string.
        /// </summary>
        private string GetCurrentTypeString(IxnelixID _Id) {
            string strFamilyType = string.Empty;
            switch (_Id) {
                case IxnelixID.SoftTerrain:
                    strFamilyType = EPShared.LocalRM.GetString("SoftTerrainString");
                    break;
                case IxnelixID.Curb:
                    strFamilyType = EPShared.LocalRM.GetString("CurbString");
                    break;
                case IxnelixID.ParkingLot:
                    strFamilyType = EPShared.LocalRM.GetString("ParkingLotString");
                    break;
                case IxnelixID.RetainingWall:
                    strFamilyType = EPShared.LocalRM.GetString("RetainingWallString");
                    break;
                case IxnelixID.Sidewalk:
                    strFamilyType = EPShared.LocalRM.GetString("SidewalkString");
                    break;
                case IxnelixID.Street:
                    strFamilyType = EPShared.LocalRM.GetString("StreetString");
                    break;
                case IxnelixID.FeatureLine:
                    strFamilyType = EPShared.LocalRM.GetString("FeatureLineString");
                    break;
                case IxnelixID.PointWipeout:
                    strFamilyType = EPShared.LocalRM.GetString("PointWipeoutString");
                    break;
            } //switch (_Id)
            return strFamilyType;
        }

        /// <summary>
        /// Deletes the text notes whose unique IDs are in the list. Unlike the other ID comparisons
        /// in this class, this one is case sensitive. Every text note in the model is checked
        /// against every ID, and the delete is skipped when nothing matched.
        /// </summary>
        private void RemoveAnnotationText(List<string> _AnnotationListID) {
            List<Element> textNoteList = null;

            ElementSet annotationElementSet = new ElementSet();
            FilteredElementCollector TextNoteElementCollector = new FilteredElementCollector(m_Document);
            TextNoteElementCollector.OfClass(typeof(TextNote)).OfCategory(BuiltInCategory.OST_TextNotes);
            textNoteList = TextNoteElementCollector.ToList<Element>();
            foreach (Element CurrentAnnotationText in textNoteList) {
                foreach (string strAnnotationID in _AnnotationListID) {
                    if (string.Compare(CurrentAnnotationText.UniqueId, strAnnotationID, false) == 0) {
                        annotationElementSet.Insert(CurrentAnnotationText);
                        break;
                    }
                }
            }
            m_TransactionContainer.BeginTransaction();
            if (!annotationElementSet.IsEmpty) {
                m_Document.Delete(ElementSetConverter.ToIDList(annotationElementSet));
            }
            m_TransactionContainer.EndTransaction();
        }

        /// <summary>
        /// Moves the proposed leg with two clicks. The first click draws a cross marker and keeps
        /// the point in EndPntBoxMarker. The second click measures horizontal distance and
        /// direction from the first point to the second; (0,0) to (3,4) gives a distance of 5. The
        /// leg, its breaklines and attached parking lot curbs then move by that vector. The cycle
        /// repeats until a prompt is cancelled, and true is returned once any move was made.
        /// </summary>
        private bool MoveSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) { return false; }
            string strPrompt = EPShared.LocalRM.GetString("PickStartPointPrompt");
            bool bModify = false;
            ElementSet TempElementSet = new ElementSet();
            Eps_Point StartPntBoxMarker = null, EndPntBoxMarker = null;
            Eps_Line Line = null; Eps_Leg postLeg = null;
            ModelCurve CurveElement = null;
            bool bKeepGoing = true; double _dAng = 0.0, _dDist = 0.0;
            while (bKeepGoing == true) {
                // A false return from the point prompt ends the loop after this round's
                // regenerate.
                bKeepGoing = RevitUtility.GetPointFromProject(m_Document, strPrompt, ref StartPntBoxMarker, false);
                if (bKeepGoing == true) {
                    if (EndPntBoxMarker != null) {
                        EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(EndPntBoxMarker, StartPntBoxMarker, ref _dDist);
                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(EndPntBoxMarker, StartPntBoxMarker, ref _dAng);
                        bModify = true;
                        m_TransactionContainer.BeginTransaction();
                        // The old proposed curves and the marker are deleted before redrawing, so
                        // no stale geometry is left in the model.
                        m_Document.Delete(ElementSetConverter.ToIDList(m_FamilyInstanceComponentWrapper.ProposedElementSet));
                        if (TempElementSet.Size > 0) {
                            m_Document.Delete(ElementSetConverter.ToIDList(TempElementSet));
                            TempElementSet.Clear();
                        }
                        // MoveLeg returns a new leg, which replaces the stored one before its
                        // curves are redrawn.
                        m_FamilyInstanceComponentWrapper.ProposedLeg = m_FamilyInstanceComponentWrapper.ProposedLeg.MoveLeg(_dAng, _dDist);
                        m_FamilyInstanceComponentWrapper.CreateNewProposedElementSet(m_Document);
                        // Breakline curves are deleted and recreated from the moved legs in the
                        // same order, and restyled when a sub-category is known.
                        if (m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList != null &&
                            m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Count > 0) {
                            m_Document.Delete(ElementSetConverter.ToIDList(
                                m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet));
                            m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Clear();
                            for (int i = 0; i < m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList.Count; i++) {
                                postLeg = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList[i];
                                postLeg = postLeg.MoveLeg(_dAng, _dDist);
                                m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList[i] = postLeg;
                                ModelCurveArray tempArray = RevitUtility.NewModelCurveArray(m_Document, postLeg);
                                foreach (ModelCurve CurrentCurve in tempArray) {
                                    if (m_MassLineSubCategory != null) {
                                        CurrentCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(
                                            GraphicsStyleType.Projection);
                                    }
                                    m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Add(CurrentCurve);
                                }
                            }
                        }
                        // Attached parking lot curbs move by the same vector, so they stay on the
                        // moved boundary.
                        if (m_ParkingLotCurbSiteCompList != null) {
                            for (int i = 0; i < m_ParkingLotCurbSiteCompList.Count; i++) {
                                m_Document.Delete(ElementSetConverter.ToIDList(
                                    m_ParkingLotCurbSiteCompList[i].ProposedElementSet));
                                m_ParkingLotCurbSiteCompList[i].ProposedLeg = m_ParkingLotCurbSiteCompList[i].ProposedLeg.MoveLeg(_dAng, _dDist);
                                m_ParkingLotCurbSiteCompList[i].CreateNewProposedElementSet(m_Document);
                            }
                        }
                        m_TransactionContainer.EndTransaction();
                        // The annotation text is removed and drawn again for the moved leg after
                        // the geometry step ends.
                        if (m_AnnotationElevationTextSet != null) {
                            m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                            m_AnnotationElevationTextSet = null;
                        }
                        if (m_AnnotationGradeTextSet != null) {
                            m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                            m_AnnotationGradeTextSet = null;
                        }
                        RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                            m_FamilyInstanceComponentWrapper, 
                            false, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet);
                        strPrompt = EPShared.LocalRM.GetString("PickStartPointPrompt"); //"Select line start point";
                        // Clearing the stored first point makes the next click start a new move.
                        EndPntBoxMarker = null;
                    }
                    else {
                        m_TransactionContainer.BeginTransaction();
                        Line = new Eps_Line();
                        // Cross marker of two arms, each m_dMarkerHeight long, centred on the
                        // click at z = 0. With a height of 10 the arms run from x-5 to x+5 and
                        // from y-5 to y+5.
                        Line.StartPnt = new Eps_Point(StartPntBoxMarker.x + (m_dMarkerHeight / 2.0), StartPntBoxMarker.y, 0.0);
                        Line.EndPnt = new Eps_Point(StartPntBoxMarker.x - (m_dMarkerHeight / 2.0), StartPntBoxMarker.y, 0.0);
                        CurveElement = RevitUtility.NewModelCurve(m_Document, Line);
                        TempElementSet.Insert(CurveElement);
                        Line.StartPnt = new Eps_Point(StartPntBoxMarker.x, StartPntBoxMarker.y + (m_dMarkerHeight / 2.0), 0.0);
                        Line.EndPnt = new Eps_Point(StartPntBoxMarker.x, StartPntBoxMarker.y - (m_dMarkerHeight / 2.0), 0.0);
                        CurveElement = RevitUtility.NewModelCurve(m_Document, Line);
                        TempElementSet.Insert(CurveElement);
                        m_TransactionContainer.EndTransaction();
                        strPrompt = EPShared.LocalRM.GetString("PickEndPointPrompt"); //"Select line end point";
                        EndPntBoxMarker = StartPntBoxMarker;
                    }
                }
                // Regenerating each round makes the markers and redrawn curves appear before the
                // next prompt.
                m_Document.Regenerate();
            }
            // Markers from an unfinished move, a first click with no second, are deleted here.
            if (TempElementSet.Size > 0) {
                m_TransactionContainer.BeginTransaction();
                m_Document.Delete(ElementSetConverter.ToIDList(TempElementSet));
                m_TransactionContainer.EndTransaction();
            }
            return bModify;
        }

        /// <summary>
        /// Rotates the proposed leg with three clicks: a centre, which gets a cross marker; a first
        /// point, with a guide line drawn from the centre; and a second point. The angle is the
        /// direction from the centre to the second point minus the direction to the first point,
        /// normalized by eplGeoE_NormalizeRadians; directions of 0.5 and 1.2 radians give 0.7. The
        /// leg, its breaklines and attached curbs rotate about the centre, then the cycle starts
        /// again.
        /// </summary>
        private bool RotateSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) { return false; }
            string strPrompt = EPShared.LocalRM.GetString("PickRotationPointPrompt");
            bool bModify = false, bKeepGoing = true;
            double dOldRotateAng = 0.0, dNewRotateAng = 0.0;
            ElementSet TempElementSet = new ElementSet();
            Eps_Point StartPntBoxMarker = null, EndPntBoxMarker = null;
            Eps_Point StartRotAngPnt = null, EndRotAngPnt = null;
            ModelCurve CurveElement = null;
            Eps_Line Line = null; Eps_Leg postLeg = null;

            while (bKeepGoing == true) {
                bKeepGoing = RevitUtility.GetPointFromProject(m_Document, strPrompt, ref StartPntBoxMarker, false);
                if (bKeepGoing == true) {
                    // When EndRotAngPnt is set, the centre and the first point exist, so this
                    // click is the second point.
                    if (EndRotAngPnt != null) {
                        bModify = true;
                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(EndPntBoxMarker, EndRotAngPnt, ref dOldRotateAng);
                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(EndPntBoxMarker, StartPntBoxMarker, ref dNewRotateAng);
                        m_TransactionContainer.BeginTransaction();
                        m_Document.Delete(ElementSetConverter.ToIDList(m_FamilyInstanceComponentWrapper.ProposedElementSet));
                        if (TempElementSet.Size > 0) {
                            m_Document.Delete(ElementSetConverter.ToIDList(TempElementSet));
                            TempElementSet.Clear();
                        }
                        m_FamilyInstanceComponentWrapper.ProposedLeg = m_FamilyInstanceComponentWrapper.ProposedLeg.RotateLeg(
                            EndPntBoxMarker, EPShared.eplGeoE_NormalizeRadians(dNewRotateAng - dOldRotateAng));
                        m_FamilyInstanceComponentWrapper.CreateNewProposedElementSet(m_Document);
                        if (m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList != null &&
                            m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Count > 0) {
                            m_Document.Delete(ElementSetConverter.ToIDList(
                                m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet));
                            m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Clear();
                            for (int i = 0; i < m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList.Count; i++) {
                                postLeg = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList[i];
                                postLeg = postLeg.RotateLeg(EndPntBoxMarker, EPShared.eplGeoE_NormalizeRadians(
                                    dNewRotateAng - dOldRotateAng));
                                m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList[i] = postLeg;
                                ModelCurveArray tempArray = RevitUtility.NewModelCurveArray(m_Document, postLeg);
                                foreach (ModelCurve CurrentCurve in tempArray) {
                                    if (m_MassLineSubCategory != null) {
                                        CurrentCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(
                                            GraphicsStyleType.Projection);
                                    }
                                    m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Add(CurrentCurve);
                                }
                            }
                        }
                        if (m_ParkingLotCurbSiteCompList != null) {
                            for (int i = 0; i < m_ParkingLotCurbSiteCompList.Count; i++) {
                                m_Document.Delete(ElementSetConverter.ToIDList(m_ParkingLotCurbSiteCompList[i].ProposedElementSet));
                                m_ParkingLotCurbSiteCompList[i].ProposedLeg = m_ParkingLotCurbSiteCompList[i].ProposedLeg.RotateLeg(
                                    EndPntBoxMarker, EPShared.eplGeoE_NormalizeRadians(dNewRotateAng - dOldRotateAng));
                                m_ParkingLotCurbSiteCompList[i].CreateNewProposedElementSet(m_Document);
                            }
                        }
                        m_TransactionContainer.EndTransaction();
                        if (m_AnnotationElevationTextSet != null) {
                            m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                            m_AnnotationElevationTextSet = null;
                        }
                        if (m_AnnotationGradeTextSet != null) {
                            m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                            m_AnnotationGradeTextSet = null;
                        }
                        RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                            m_FamilyInstanceComponentWrapper, 
                            false, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet);
                        strPrompt = EPShared.LocalRM.GetString("PickRotationPointPrompt"); //"Select point for center of rotation";
                        // Both stored points are cleared, so the next click starts a new rotation.
                        EndPntBoxMarker = null;
                        EndRotAngPnt = null;
                    }
                    else if (EndPntBoxMarker != null) {
                        // The centre is known but the first point is not, so this click fixes the
                        // reference direction, and a guide line is drawn from the centre to it.
                        m_TransactionContainer.BeginTransaction();
                        Line = new Eps_Line();
                        // The guide line runs from the stored centre to this click, and it is
                        // deleted with the centre marker when the rotation is done or abandoned.
                        Line.StartPnt = new Eps_Point(EndPntBoxMarker);
                        Line.EndPnt = new Eps_Point(StartPntBoxMarker);
                        CurveElement = RevitUtility.NewModelCurve(m_Document, Line);
                        TempElementSet.Insert(CurveElement);
                        m_TransactionContainer.EndTransaction();
                        strPrompt = EPShared.LocalRM.GetString("PickSecondPointForRotationPrompt"); //"Select second point to determine angle of rotation";
                        EndRotAngPnt = StartPntBoxMarker;
                    }
                    else {
                        m_TransactionContainer.BeginTransaction();
                        Line = new Eps_Line();
                        Line.StartPnt = new Eps_Point(StartPntBoxMarker.x + (m_dMarkerHeight / 2.0), StartPntBoxMarker.y, 0.0);
                        Line.EndPnt = new Eps_Point(StartPntBoxMarker.x - (m_dMarkerHeight / 2.0), StartPntBoxMarker.y, 0.0);
                        CurveElement = RevitUtility.NewModelCurve(m_Document, Line);
                        TempElementSet.Insert(CurveElement);
                        Line.StartPnt = new Eps_Point(StartPntBoxMarker.x, StartPntBoxMarker.y + (m_dMarkerHeight / 2.0), 0.0);
                        Line.EndPnt = new Eps_Point(StartPntBoxMarker.x, StartPntBoxMarker.y - (m_dMarkerHeight / 2.0), 0.0);
                        CurveElement = RevitUtility.NewModelCurve(m_Document, Line);
                        TempElementSet.Insert(CurveElement);
                        m_TransactionContainer.EndTransaction();
                        strPrompt = EPShared.LocalRM.GetString("PickFirstPointForRotationPrompt"); //"Select first point to determine angle of rotation";
                        EndPntBoxMarker = StartPntBoxMarker;
                    }
                }
                m_Document.Regenerate();
            }
            if (TempElementSet.Size > 0) {
                m_TransactionContainer.BeginTransaction();
                m_Document.Delete(ElementSetConverter.ToIDList(TempElementSet));
                m_TransactionContainer.EndTransaction();
            }
            return bModify;
        }

        /// <summary>
        /// Lets the user pick points on the proposed leg and either set a new elevation at a vertex
        /// or a new grade across an intersection station, rebuilding ProposedLeg each time.
        /// RevitUtility.BreakApartLeg splits the leg at the pick into postLeg, which the code
        /// treats as ending at the point, and newPostLeg, which starts there. bPntFromIntersection
        /// tells which mode applies, and the loop ends when the pick is cancelled.
        /// </summary>
        private bool ChangeGradeAndElevationSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) { return false; }
            int SharedElevSetting = 0; bool UsingSharedElevation = false;
            // With shared elevation on, values are shown relative to the project position's
            // elevation and converted back. With a shared elevation of 100 and a point z of 5, the
            // form shows 105, and entering 110 stores 10.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(m_Document.PathName, "UseSharedElevation", ref SharedElevSetting)) {
                UsingSharedElevation = Convert.ToBoolean(SharedElevSetting);
            }
            double Elevation = 0.0;
            if (UsingSharedElevation){
                ProjectLocation myProjectLocation = m_Document.ActiveProjectLocation;
                XYZ NullXYZ = new XYZ();
                ProjectPosition myProjectPosition = myProjectLocation.GetProjectPosition(NullXYZ);
                Elevation = myProjectPosition.Elevation;
            }

            List<Eps_Point> IntersectionStationPointList = new List<Eps_Point>();
            // Collects the intersection station points the pick may snap to; a pick on one of them
            // switches to the grade mode.
            TopographySurfaceManagement.FindAllGradeAndElevationPointsInIntersection(m_Document, m_ProposedSurface,
                m_TransactionContainer, m_bFindIntersectionStations, m_FamilyInstanceComponentWrapper, m_AllSiteComponentList,
                ref IntersectionStationPointList);

            string strPrompt = EPShared.LocalRM.GetString("PickElevationGradePointPrompt"); //"Pick line segment to set a new grade or a new elevation for line segment";
            Eps_Leg preLeg = null, postLeg = null, newPostLeg = null;
            bool bModified = false; Eps_Point GBMarker = null;
            bool bKeepGoing = true;
            bool bReversed = false;
            // A local copy of the marker size is passed to every BreakApartLeg call in the loop.
            double dMarkerHeight = m_dMarkerHeight;
            while (bKeepGoing == true) {
                bool bElevCurve = false, bPntFromIntersection = false;
                double _dLength = 0.0; double _dGrade = 0.0;
                postLeg = null; newPostLeg = null;
                bKeepGoing = RevitUtility.BreakApartLeg(m_Document, m_TransactionContainer, dMarkerHeight, 
                    m_FamilyInstanceComponentWrapper.ProposedLeg, ref postLeg, ref newPostLeg, ref bReversed, 
                    ref bPntFromIntersection, ref GBMarker, strPrompt, IntersectionStationPointList);

                m_Document.Regenerate();
                if (bKeepGoing == true) {
                    // Elevation mode: the picked vertex gets the new elevation on both sides of
                    // the split.
                    if (bPntFromIntersection == false) {
                        ChangeValueForm _changeValueForm = new ChangeValueForm(m_Document,
                            EPShared.LocalRM.GetString("ChangeElevationDialog"), EPShared.LocalRM.GetString("CurrentElevationDialog"),
                            EPShared.LocalRM.GetString("AMP_NewElevationDialog"), GBMarker.z + Elevation, UnitType.UT_Length,
                            "HID_SDchangeElevation");
                        _changeValueForm.ShowDialog();
                        if (_changeValueForm.DialogResult == DialogResult.OK) {
                            _dLength = _changeValueForm.NewUnitFieldValue - Elevation;
                            // ProposedLeg is cleared and rebuilt from postLeg and newPostLeg with
                            // the new elevation at the split point.
                            m_FamilyInstanceComponentWrapper.ProposedLeg = null;
                            bModified = true;
                            if (postLeg != null) {
                                // When the leg's start and end coincide in plan, the leg is
                                // closed. If the split falls on the seam, one part is null, so the
                                // opposite end is set as well and both ends of the loop keep the
                                // same elevation.
                                bElevCurve = EPShared.eplGeoE_ArePntsDuplicates2D(postLeg.LegStartPnt, postLeg.LegEndPnt);
                                if (postLeg.Last.Line != null) {
                                    postLeg.Last.Line.EndPnt.z = _dLength;
                                }
                                else if (postLeg.Last.Arc != null) {
                                    postLeg.Last.Arc.EndPnt.z = _dLength;
                                    // An arc's RadiusPnt takes the mean of its end elevations, so
                                    // ends at 10 and 14 give 12.
                                    postLeg.Last.Arc.RadiusPnt.z = (postLeg.Last.Arc.StartPnt.z + postLeg.Last.Arc.EndPnt.z) / 2.0;
                                }
                                if (newPostLeg == null) {
                                    if (bElevCurve) {
                                        if (postLeg.Line != null) {
                                            postLeg.Line.StartPnt.z = _dLength;
                                        }
                                        else if (postLeg.Arc != null) {
                                            postLeg.Arc.StartPnt.z = _dLength;
                                            postLeg.Arc.RadiusPnt.z = (postLeg.Arc.StartPnt.z + postLeg.Arc.EndPnt.z) / 2.0;
                                        }
                                    }
                                }
                                // A copy of postLeg becomes the head of the new leg.
                                m_FamilyInstanceComponentWrapper.ProposedLeg = Eps_Leg.CopyLeg(postLeg);
                            }
                            if (newPostLeg != null) {
                                bElevCurve = EPShared.eplGeoE_ArePntsDuplicates2D(newPostLeg.LegStartPnt, newPostLeg.LegEndPnt);
                                if (newPostLeg.Line != null) {
                                    newPostLeg.Line.StartPnt.z = _dLength;
                                }
                                else if (newPostLeg.Arc != null) {
                                    newPostLeg.Arc.StartPnt.z = _dLength;
                                    newPostLeg.Arc.RadiusPnt.z = (newPostLeg.Arc.StartPnt.z + newPostLeg.Arc.EndPnt.z) / 2.0;
                                }
                                if (postLeg == null) {
                                    if (bElevCurve) {
                                        if (newPostLeg.Last.Line != null) {
                                            newPostLeg.Last.Line.EndPnt.z = _dLength;
                                        }
                                        else if (newPostLeg.Last.Arc != null) {
                                            newPostLeg.Last.Arc.EndPnt.z = _dLength;
                                            newPostLeg.Last.Arc.RadiusPnt.z = (newPostLeg.Last.Arc.StartPnt.z + newPostLeg.Last.Arc.EndPnt.z) / 2.0;
                                        }
                                    }
                                }
                                // The segments of newPostLeg are added one at a time after
                                // postLeg's copy; when postLeg is null, the first of them starts
                                // the new leg.
                                preLeg = newPostLeg;
                                while (preLeg != null) {
                                    if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) {
                                        m_FamilyInstanceComponentWrapper.ProposedLeg = Eps_Leg.SingleLeg(preLeg);
                                    }
                                    else {
                                        m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Next = Eps_Leg.SingleLeg(preLeg);
                                    }
                                    preLeg = preLeg.Next;
                                }
                            }
                        }
                    }
                    else { //using a intersection station as the point
                        // Grade mode: the grade spans the segment before the station and the
                        // segment after it, as rise over run. For a line, the run is the
                        // horizontal distance from the start of postLeg's last segment to the end
                        // of newPostLeg's first segment. The rise is end minus start, or start
                        // minus end when bReversed. A run of 50 with a rise of 1 gives 0.02.
                        double _dStartLength = 0.0, _dEndLength = 0.0, _dNewLength = 0.0;
                        if (bReversed) {
                            if (postLeg.Last.Line != null) {
                                EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(postLeg.Last.Line.StartPnt,
                                    newPostLeg.Line.EndPnt, ref _dStartLength);
                                _dEndLength = postLeg.Last.Line.StartPnt.z - newPostLeg.Line.EndPnt.z;
                            }
                            else if (postLeg.Last.Arc != null) {
                                // An arc's run uses its radius with twice its stored Delta, the
                                // same doubling applied when the merged arc is rebuilt below.
                                _dStartLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(postLeg.Last.Arc.Radius,
                                    2.0 * postLeg.Last.Arc.Delta);
                                _dEndLength = postLeg.Last.Arc.StartPnt.z - newPostLeg.Arc.EndPnt.z;
                            }
                            // The grade is passed to the form as a plain number, not a length.
                            _dGrade = _dEndLength / _dStartLength;
                        }
                        else {
                            if (newPostLeg.Line != null) {
                                EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(postLeg.Last.Line.StartPnt,
                                    newPostLeg.Line.EndPnt, ref _dStartLength);
                                _dEndLength = newPostLeg.Line.EndPnt.z - postLeg.Last.Line.StartPnt.z;
                            }
                            else if (newPostLeg.Arc != null) {
                                _dStartLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(newPostLeg.Arc.Radius,
                                    2.0 * newPostLeg.Arc.Delta);
                                _dEndLength = newPostLeg.Arc.EndPnt.z - postLeg.Last.Arc.StartPnt.z;
                            }
                            _dGrade = _dEndLength / _dStartLength;
                        }
                        ChangeValueForm _changeValueForm = new ChangeValueForm(m_Document, EPShared.LocalRM.GetString("ChangeGradeDialog"),
                            EPShared.LocalRM.GetString("CurrentGradeDialog"), EPShared.LocalRM.GetString("AMP_NewGradeDialog"), _dGrade,
                            UnitType.UT_Number, "HID_SDchangeGrade");
                        _changeValueForm.ShowDialog();
                        if (_changeValueForm.DialogResult == DialogResult.OK) {
                            _dGrade = _changeValueForm.NewUnitFieldValue;
                            m_FamilyInstanceComponentWrapper.ProposedLeg = null;
                            bModified = true;
                            // The new rise is the new grade times the unchanged run: 0.03 over a
                            // run of 50 gives 1.5.
                            _dNewLength = _dGrade * _dStartLength;

                            Eps_Point NewStartPnt = new Eps_Point();
                            Eps_Point NewEndPnt = new Eps_Point();
                            // All of postLeg except its last segment is copied. That last segment
                            // is replaced by one merged segment reaching to the end of
                            // newPostLeg's first segment. The merged start keeps its point unless
                            // bReversed, in which case its z becomes the far end's z plus the new
                            // rise.
                            if (postLeg != null) {
                                preLeg = postLeg;
                                while (preLeg.Next != null) {
                                    if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) {
                                        m_FamilyInstanceComponentWrapper.ProposedLeg = Eps_Leg.SingleLeg(preLeg);
                                    }
                                    else {
                                        m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Next = Eps_Leg.SingleLeg(preLeg);
                                    }
                                    preLeg = preLeg.Next;
                                }
                                if (preLeg.Line != null) {
                                    if (bReversed) {
                                        NewStartPnt.x = preLeg.Line.StartPnt.x;
                                        NewStartPnt.y = preLeg.Line.StartPnt.y;
                                        NewStartPnt.z = newPostLeg.Line.EndPnt.z + _dNewLength;
                                    }
                                    else {
                                        NewStartPnt = new Eps_Point(preLeg.Line.StartPnt);
                                    }
                                }
                                else if (preLeg.Arc != null) {
                                    if (bReversed) {
                                        NewStartPnt.x = preLeg.Arc.StartPnt.x;
                                        NewStartPnt.y = preLeg.Arc.StartPnt.y;
                                        NewStartPnt.z = newPostLeg.Arc.EndPnt.z + _dNewLength;
                                    }
                                    else {
                                        NewStartPnt = new Eps_Point(preLeg.Arc.StartPnt);
                                    }
                                }
                                // When reversed, the previous segment's end is moved to the new
                                // start point, so the chain stays joined.
                                if (bReversed) {
                                    if ((m_FamilyInstanceComponentWrapper.ProposedLeg != null) &&
                                        (m_FamilyInstanceComponentWrapper.ProposedLeg.Last != null)) {
                                        if (m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Line != null) {
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Line.EndPnt = NewStartPnt;
                                        }
                                        else if (m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc != null) {
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.EndPnt = NewStartPnt;
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.RadiusPnt.z =
                                                (m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.StartPnt.z +
                                                m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.EndPnt.z) / 2.0;
                                        }
                                    }
                                }
                            }
                            // Not reversed, the merged end's z is the start z plus the new rise,
                            // so 100 plus 1.5 gives 101.5. When reversed, the end keeps its point
                            // and the start was adjusted above.
                            if (newPostLeg != null) {
                                if (newPostLeg.Line != null) {
                                    if (!bReversed) {
                                        NewEndPnt.x = newPostLeg.Line.EndPnt.x;
                                        NewEndPnt.y = newPostLeg.Line.EndPnt.y;
                                        NewEndPnt.z = _dNewLength + preLeg.Line.StartPnt.z;
                                    }
                                    else {
                                        NewEndPnt = new Eps_Point(newPostLeg.Line.EndPnt);
                                    }
                                    preLeg = new Eps_Leg();
                                    preLeg.Line = new Eps_Line();
                                    preLeg.Line.StartPnt = NewStartPnt;
                                    preLeg.Line.EndPnt = NewEndPnt;
                                }
                                else if (newPostLeg.Arc != null) {
                                    if (!bReversed) {
                                        NewEndPnt.x = newPostLeg.Arc.EndPnt.x;
                                        NewEndPnt.y = newPostLeg.Arc.EndPnt.y;
                                        NewEndPnt.z = _dNewLength + preLeg.Arc.StartPnt.z;
                                    }
                                    else {
                                        NewEndPnt = new Eps_Point(newPostLeg.Arc.EndPnt);
                                    }
                                    preLeg = new Eps_Leg();
                                    preLeg.Arc = new Eps_Arc(newPostLeg.Arc);
                                    // The merged arc covers both halves, so the delta copied from
                                    // one half is doubled.
                                    preLeg.Arc.Delta = preLeg.Arc.Delta * 2.0;
                                    preLeg.Arc.StartPnt = NewStartPnt;
                                    preLeg.Arc.EndPnt = NewEndPnt;
                                    preLeg.Arc.RadiusPnt.z = (preLeg.Arc.StartPnt.z + preLeg.Arc.EndPnt.z) / 2.0;
                                }
                                if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) {
                                    m_FamilyInstanceComponentWrapper.ProposedLeg = Eps_Leg.SingleLeg(preLeg);
                                }
                                else {
                                    m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Next = Eps_Leg.SingleLeg(preLeg);
                                }
                                // The segment after the merged one is made to start at the new
                                // end, so the chain has no gap.
                                if (!bReversed && (newPostLeg.Next != null)) {
                                    if (newPostLeg.Next.Line != null) {
                                        newPostLeg.Next.Line.StartPnt = NewEndPnt;
                                    }
                                    else if (newPostLeg.Next.Arc != null) {
                                        newPostLeg.Next.Arc.StartPnt = NewEndPnt;
                                        newPostLeg.Next.Arc.RadiusPnt.z = (newPostLeg.Next.Arc.StartPnt.z + newPostLeg.Next.Arc.EndPnt.z) / 2.0;
                                    }
                                }
                                // The rest of newPostLeg follows unchanged.
                                preLeg = newPostLeg.Next;
                                while (preLeg != null) {
                                    if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) {
                                        m_FamilyInstanceComponentWrapper.ProposedLeg = Eps_Leg.SingleLeg(preLeg);
                                    }
                                    else {
                                        m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Next = Eps_Leg.SingleLeg(preLeg);
                                    }
                                    preLeg = preLeg.Next;
                                }
                            }
                            // A leg closed in plan whose two ends now differ in elevation has its
                            // seam made level. Reversed edits copy the start z to the last end;
                            // the others copy the end z to the first start.
                            if (m_FamilyInstanceComponentWrapper.ProposedLeg != null && 
                                EPShared.eplGeoE_ArePntsDuplicates2D(m_FamilyInstanceComponentWrapper.ProposedLeg.LegStartPnt, 
                                m_FamilyInstanceComponentWrapper.ProposedLeg.LegEndPnt)) { //elevation curve
                                if (!EPShared.eplGeoE_ArePntsDuplicates3D(m_FamilyInstanceComponentWrapper.ProposedLeg.LegStartPnt, 
                                    m_FamilyInstanceComponentWrapper.ProposedLeg.LegEndPnt)) {
                                    if (bReversed) { //adjust the endpoint of the curve element to be equal to the 
                                        //starting point (since there is no head for arcs or lines in the legs we need to calculate the end point at the heads start)
                                        if (m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Line != null) {
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Line.EndPnt.z = 
                                                m_FamilyInstanceComponentWrapper.ProposedLeg.LegStartPnt.z;
                                        }
                                        else if (m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc != null) {
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.EndPnt.z =
                                                m_FamilyInstanceComponentWrapper.ProposedLeg.LegStartPnt.z;
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.RadiusPnt.z =
                                                (m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.StartPnt.z + 
                                                m_FamilyInstanceComponentWrapper.ProposedLeg.Last.Arc.EndPnt.z) / 2.0;
                                        }
                                    }
                                    else { //same as above, but for the tail
                                        if (m_FamilyInstanceComponentWrapper.ProposedLeg.Line != null) {
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Line.StartPnt.z = 
                                                m_FamilyInstanceComponentWrapper.ProposedLeg.LegEndPnt.z;
                                        }
                                        else if (m_FamilyInstanceComponentWrapper.ProposedLeg.Arc != null) {
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Arc.StartPnt.z =
                                                m_FamilyInstanceComponentWrapper.ProposedLeg.LegEndPnt.z;
                                            m_FamilyInstanceComponentWrapper.ProposedLeg.Arc.RadiusPnt.z =
                                                (m_FamilyInstanceComponentWrapper.ProposedLeg.Arc.StartPnt.z +
                                                m_FamilyInstanceComponentWrapper.ProposedLeg.Arc.EndPnt.z) / 2.0;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The annotation is redrawn after every pick, including picks whose value form
                    // was cancelled.
                    if (m_AnnotationElevationTextSet != null) {
                        ICollection<ElementId> idCollection = m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                        m_AnnotationElevationTextSet = null;
                    }
                    if (m_AnnotationGradeTextSet != null) {
                        m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                        m_AnnotationGradeTextSet = null;
                    }
                    RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                        m_FamilyInstanceComponentWrapper, 
                        false, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet);
                }
            }
            return bModified;
        }

        /// <summary>
        /// Adds a vertex at each clicked location until the prompt is cancelled. After each added
        /// vertex the curves and annotation are redrawn. For parking lots, any breakline that now
        /// crosses outside the boundary is removed, with a warning.
        /// </summary>
        private bool AddVertexSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) {
                return false;
            }
            string strPrompt = EPShared.LocalRM.GetString("PickAddVertexPointPrompt"); // "Pick a location to add a vertex";
            bool bModify = false;
            Eps_Point VertexPnt = null;
            Eps_Leg newL = null;
            bool bKeepGoing = true;
            while (bKeepGoing == true) {
                bKeepGoing = RevitUtility.GetPointFromProject(m_Document, strPrompt, ref VertexPnt, false);
                if (bKeepGoing == true) {
                    // A return of 1 means no place to insert the vertex was found; the click is
                    // ignored and the prompt repeats.
                    if (RevitGeometry.AddVertexToLegList(m_FamilyInstanceComponentWrapper.ProposedLeg, VertexPnt, ref newL) == 1) {
                        continue; //didn't find where to add the vertex
                    }
                    bModify = true;
                    m_TransactionContainer.BeginTransaction();
                    m_Document.Delete(ElementSetConverter.ToIDList(m_FamilyInstanceComponentWrapper.ProposedElementSet));
                    m_FamilyInstanceComponentWrapper.ProposedLeg = Eps_Leg.CopyLeg(newL);
                    m_FamilyInstanceComponentWrapper.CreateNewProposedElementSet(m_Document);

                    if (m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList != null &&
                        m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Count > 0) {
                        ElementSet RemoveSet = new ElementSet();
                        List<Eps_Point> LineMarkerList = new List<Eps_Point>();
                        int nOriginalMarkerCount = 0;
                        // Each breakline is sampled at interval 1.0 and filtered down to the
                        // points inside the proposed leg. Fewer points afterwards, for example 18
                        // of 20, means the breakline leaves the boundary, and it is removed. The
                        // loop runs backwards because removal is by index.
                        for (int i = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList.Count - 1; i >= 0; i--) {
                            Eps_Leg tempLeg = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList[i];
                            LineMarkerList = tempLeg.GetPointsAtIntervals(1.0, 1.0);
                            nOriginalMarkerCount = LineMarkerList.Count;
                            RevitGeometry.GetAllPointsInBoundary(ref LineMarkerList, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                            if (LineMarkerList.Count < nOriginalMarkerCount) {
                                ElementSet tempElementSet = m_FamilyInstanceComponentWrapper.RemoveBreaklineAndElementsFromList(i);
                                if (tempElementSet != null) {
                                    foreach (Element CurElement in tempElementSet) {
                                        RemoveSet.Insert(CurElement);
                                    }
                                }
                            }
                            LineMarkerList.Clear();
                        }
                        // The warning appears once, however many breaklines were removed in this
                        // round.
                        if (RemoveSet.Size > 0) {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("BreaklinesNotInParkingLotBoundaryMessage"),
                                EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                            m_Document.Delete(ElementSetConverter.ToIDList(RemoveSet));
                        }
                    }
                    m_TransactionContainer.EndTransaction();
                    if (m_AnnotationElevationTextSet != null) {
                        m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                        m_AnnotationElevationTextSet = null;
                    }
                    if (m_AnnotationGradeTextSet != null) {
                        m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                        m_AnnotationGradeTextSet = null;
                    }
                    RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                        m_FamilyInstanceComponentWrapper, 
                        false, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet);
                    // Cleared so the next vertex starts from a fresh result.
                    newL = null;
                }
                m_Document.Regenerate();
            }
            return bModify;
        }

        /// <summary>
        /// Removes picked vertices until the prompt is cancelled. A result that still has segments
        /// replaces the leg, is redrawn, and drops breaklines that now leave a parking lot
        /// boundary. An empty result means nothing of the leg would remain, so the whole component
        /// is offered for deletion, and a confirmed deletion ends the loop.
        /// </summary>
        private bool DeleteVertexSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) { return false; }
            string strPrompt = EPShared.LocalRM.GetString("PickDeleteVertexPointPrompt"); //"Pick a location to delete a vertex";
            bool bModify = false, bDeleted = false, bKeepGoing = true;
            Eps_Leg newLeg = null;
            while (bKeepGoing == true) {
                bKeepGoing = RevitUtility.RemoveLegFromLegList(m_Document, m_TransactionContainer, m_dMarkerHeight,
                    m_FamilyInstanceComponentWrapper.ProposedLeg, ref newLeg, false, strPrompt);
                if (bKeepGoing == true) {
                    // A result with at least one segment is a normal vertex removal.
                    if ((newLeg != null) && (newLeg.LegCount > 0)) {
                        bModify = true;
                        m_TransactionContainer.BeginTransaction();
                        m_Document.Delete(ElementSetConverter.ToIDList(m_FamilyInstanceComponentWrapper.ProposedElementSet));
                        m_FamilyInstanceComponentWrapper.ProposedLeg = Eps_Leg.CopyLeg(newLeg);
                        m_FamilyInstanceComponentWrapper.CreateNewProposedElementSet(m_Document);
                        if (m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList != null &&
                            m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.Count > 0) {
                            ElementSet RemoveSet = new ElementSet();
                            List<Eps_Point> LineMarkerList = new List<Eps_Point>();
                            int nOriginalMarkerCount = 0;
                            for (int i = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList.Count - 1; i >= 0; i--) {
                                Eps_Leg tempLeg = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList[i];
                                LineMarkerList = tempLeg.GetPointsAtIntervals(1.0, 1.0);
                                nOriginalMarkerCount = LineMarkerList.Count;
                                RevitGeometry.GetAllPointsInBoundary(ref LineMarkerList, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                                if (LineMarkerList.Count < nOriginalMarkerCount) {
                                    ElementSet tempElementSet = m_FamilyInstanceComponentWrapper.RemoveBreaklineAndElementsFromList(i);
                                    if (tempElementSet != null) {
                                        foreach (Element CurElement in tempElementSet) {
                                            RemoveSet.Insert(CurElement);
                                        }
                                    }
                                }
                                LineMarkerList.Clear();
                            }
                            if (RemoveSet.Size > 0) {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("BreaklinesNotInParkingLotBoundaryMessage"),
                                    EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                                m_Document.Delete(ElementSetConverter.ToIDList(RemoveSet));
                            }
                        }
                        m_TransactionContainer.EndTransaction();
                        if (m_AnnotationElevationTextSet != null) {
                            m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                            m_AnnotationElevationTextSet = null;
                        }
                        if (m_AnnotationGradeTextSet != null) {
                            m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                            m_AnnotationGradeTextSet = null;
                        }
                        RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                            m_FamilyInstanceComponentWrapper, false, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet);
                        newLeg = null;
                    }
                    else { //delete the entire leg
                        // Deleting the whole component asks for confirmation; declining leaves the
                        // loop running.
                        bDeleted = DeleteSiteAlignmentElement();
                        if (bDeleted) {
                            bModify = true;
                            bKeepGoing = false;
                        }
                    }
                    m_Document.Regenerate();
                }
                m_Document.Regenerate();
            }
            return bModify;
        }

        /// <summary>
        /// Asks for confirmation, deletes the proposed curves, and clears ProposedLeg and
        /// ProposedElementSet. The null leg is what makes the apply step drop this chain from the
        /// component list and lower the draw order of the components processed after it.
        /// </summary>
        private bool DeleteSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) { return false; }
            bool bModify = false;
            DialogResult Result = RevitMessageBox.Show(EPShared.LocalRM.GetString("DeleteSiteComponentLineMessage"),
                EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (Result == DialogResult.Yes) {
                m_TransactionContainer.BeginTransaction();
                m_Document.Delete(ElementSetConverter.ToIDList(m_FamilyInstanceComponentWrapper.ProposedElementSet));
                m_TransactionContainer.EndTransaction();
                // The leg and set are cleared only after the curves are deleted, because the
                // deletion reads ProposedElementSet.
                m_FamilyInstanceComponentWrapper.ProposedLeg = null;
                m_FamilyInstanceComponentWrapper.ProposedElementSet = null;
                if (m_AnnotationElevationTextSet != null) {
                    m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                    m_AnnotationElevationTextSet = null;
                }
                if (m_AnnotationGradeTextSet != null) {
                    m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                    m_AnnotationGradeTextSet = null;
                }
                bModify = true;
            }
            return bModify;
        }

        /// <summary>
        /// Changes what the chain is built from. Family-based kinds open ChangeFamilyTypeForm,
        /// seeded with the current family and type names, and store the chosen symbol. Feature
        /// lines and point wipeouts instead get a new linear point interval written to every
        /// instance. Returns false when there is no proposed leg, no existing instance, or nothing
        /// was chosen.
        /// </summary>
        private bool ChangeTypeSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) { return false; }

            FamilyInstance ExistingInst = m_FamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();
            if (ExistingInst == null) {
                return false;
            }
            bool bModify = false;

            Parameter LinearPointIntervalParameter = null;
            if (m_CurrentFamilyType != IxnelixID.FeatureLine && m_CurrentFamilyType != IxnelixID.PointWipeout) {
                FamilySymbol _FamilySymbol = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol;
                string strFamilyType = string.Empty, strFamilyName = string.Empty;
                if (_FamilySymbol != null) {
                    strFamilyType = _FamilySymbol.Name;
                    if (_FamilySymbol.Family != null) {
                        strFamilyName = _FamilySymbol.Family.Name;
                    }
                }
                ChangeFamilyTypeForm changeForm = new ChangeFamilyTypeForm(m_Document, m_TransactionContainer,
                    strFamilyName, strFamilyType, m_CurrentFamilyType);
                changeForm.ShowDialog();
                if ((changeForm.DialogResult == DialogResult.OK) && (changeForm.NewTypeValue != null)) {
                    bool bUseRightSideGenericParamValue = false;
                    if (m_CurrentFamilyType == IxnelixID.RetainingWall) {
                        // For retaining walls this variable holds the new type's slope-projection
                        // parameter. A value of 1 requires choosing which side of the leg to
                        // grade, and cancelling that choice abandons the type change.
                        LinearPointIntervalParameter = changeForm.NewTypeValue.LookupParameter(
                            SITES.Utilities.RevitParameters.RetainingWallSlopeProjectionParameter);
                        if (LinearPointIntervalParameter != null) {
                            bUseRightSideGenericParamValue = ((LinearPointIntervalParameter.AsInteger() == 1) ? true : false);
                        }
                        if (bUseRightSideGenericParamValue) {
                            // The initial true is overwritten by the side pick; only its result
                            // matters.
                            bool bModified = true;
                            bModified = RevitUtility.PickSideLeg(m_Document, m_FamilyInstanceComponentWrapper.ProposedLeg,
                                ref m_bRetainingWallUseRightLeg, EPShared.LocalRM.GetString("PickSideForGradeToPlaceMessage"));
                            if (!bModified) { return false; }
                        }
                    }
                    m_FamilyInstanceComponentWrapper.ProposedFamilySymbol = changeForm.NewTypeValue;
                    bModify = true;
                }
            }
            else {
                LinearPointIntervalParameter = ExistingInst.LookupParameter(SITES.Utilities.RevitParameters.LinearPointIntervalParameter);
                if (LinearPointIntervalParameter != null) {
                    ChangeValueForm Form = new ChangeValueForm(m_Document, EPShared.LocalRM.GetString("ChangeLinearIntervalDialog"),
                        EPShared.LocalRM.GetString("CurrentLinearDialog"), EPShared.LocalRM.GetString("AMP_NewLinearDialog"),
                        LinearPointIntervalParameter.AsDouble(), UnitType.UT_Length, "HID_SDaaa");
                    Form.ShowDialog();
                    if (Form.DialogResult == DialogResult.OK) {
                        // The new interval is written to every instance of the chain, and it
                        // counts as a change only when the chain has instances.
                        ElementSet ExistingSet = m_FamilyInstanceComponentWrapper.GetFamilyInstanceElementSet();
                        if ((ExistingSet != null) && (ExistingSet.Size > 0)) {
                            foreach (Element ExistingPoint in ExistingSet) {
                                LinearPointIntervalParameter = ExistingPoint.LookupParameter(
                                    SITES.Utilities.RevitParameters.LinearPointIntervalParameter);
                                if (LinearPointIntervalParameter != null) {
                                    LinearPointIntervalParameter.Set(Form.NewUnitFieldValue);
                                }
                            }
                            bModify = true;
                        }
                    }
                }
            }
            // Regenerates, so the parameter changes are in effect before the next round.
            m_Document.Regenerate();
            return bModify;
        }

        /// <summary>
        /// Adds one parking lot breakline per OK. Retry rounds let the user click a point to read
        /// its elevation into the form, from the parking lot surface, or from the proposed surface
        /// when there is none. On OK the breakline is either drawn by clicks, with corners filleted
        /// at the form's radius, or converted from selected existing lines. It must stay inside the
        /// proposed leg, gets its elevations from the form, and is stored on the wrapper with its
        /// curves and intervals.
        /// </summary>
        private bool AddBreaklinesToSiteAlignmentElement() {
            if (m_FamilyInstanceComponentWrapper.ProposedLeg == null) { return false; }
            Eps_Leg CurrentBreaklineLeg = null;
            List<Eps_Point> LineMarkerList = new List<Eps_Point>();
            string strPrompt = string.Empty;
            bool bModified = false;
            DialogResult DiaResult = DialogResult.Retry;
            AddBreaklineForm _AddBreaklineForm = new AddBreaklineForm(m_Document);
            while (DiaResult == DialogResult.Retry) {
                // The same form instance is reused across rounds, so values entered earlier,
                // including a picked elevation, remain in it.
                _AddBreaklineForm.ShowDialog();
                DiaResult = _AddBreaklineForm.DialogResult;
                if (DiaResult == DialogResult.Retry) {
                    string strMessage = EPShared.LocalRM.GetString("PointNotInParkingLotBoundaryMessage");
                    TopographySurfaceContainer Surface = m_FamilyInstanceComponentWrapper.ParkingLotTopographySurface;
                    if (Surface == null) {
                        strMessage = EPShared.LocalRM.GetString("PointNotInProposedBoundaryMessage");
                        Surface = m_ProposedSurface;
                    }
                    Eps_Point PickPoint = new Eps_Point();
                    RevitUtility.GetPointFromProject(m_Document, 
                        EPShared.LocalRM.GetString("PickPointPrompt"), ref PickPoint, false);
                    double _dElev = 0.0;
                    // A point off the surface only shows a warning, and the form opens again for
                    // another try.
                    if (Surface.GetSurfaceContainingPoint(PickPoint, ref _dElev) != null) {
                        _AddBreaklineForm.SetFocusedElevation(_dElev);
                    }
                    else
                        RevitMessageBox.Show(strMessage, EPShared.LocalRM.GetString("Warning"),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else if (DiaResult == DialogResult.OK) {
                    int nOriginalMarkerCount = 0;
                    List<Element> CurrentModelCurveArray = new List<Element>();
                    if (!_AddBreaklineForm.ExistingHostLineChecked) {
                        strPrompt = EPShared.LocalRM.GetString("PickStartPointPrompt");
                        Eps_Leg firstBreaklineLeg = null, breaklineLeg = null, tmpBreaklineLeg = null;
                        Eps_Point StartPntBoxMarker = null, EndPntBoxMarker = null;
                        Eps_Line Line = null;
                        bool bKeepGoing = true;
                        while (bKeepGoing == true) {
                            bKeepGoing = RevitUtility.GetPointFromProject(m_Document, strPrompt, ref StartPntBoxMarker, false);
                            if (bKeepGoing == true) {
                                // From the second click on, each click adds a segment. The first
                                // segment is a plain line; each later one tries to fillet its
                                // corner with the previous segment.
                                if (EndPntBoxMarker != null) {
                                    tmpBreaklineLeg = new Eps_Leg();
                                    if (CurrentBreaklineLeg == null) {
                                        tmpBreaklineLeg.Line = new Eps_Line();
                                        tmpBreaklineLeg.Line.StartPnt = EndPntBoxMarker;
                                        tmpBreaklineLeg.Line.EndPnt = StartPntBoxMarker;
                                        breaklineLeg = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                        CurrentBreaklineLeg = Eps_Leg.SingleLeg(breaklineLeg);
                                    }
                                    else {
                                        Line = new Eps_Line();
                                        Line.StartPnt = EndPntBoxMarker;
                                        Line.EndPnt = StartPntBoxMarker;
                                        double _dRadius = _AddBreaklineForm.Radius;
                                        Eps_Arc newCurve = new Eps_Arc();
                                        // When the fillet succeeds, the previous segment is
                                        // shortened to the arc start, the arc is added, and a line
                                        // runs from the arc end to the click. The chain is then
                                        // rebuilt from all earlier segments plus these three. When
                                        // it fails, the new line is added as it is.
                                        if (RevitGeometry.SolveArcFromTangentLines(CurrentBreaklineLeg.Last.Line, Line, _dRadius, ref newCurve, true) == (int)ReturnCodes.SUCCESS) {
                                            tmpBreaklineLeg.Line = new Eps_Line();
                                            tmpBreaklineLeg.Line.StartPnt = new Eps_Point(CurrentBreaklineLeg.Last.Line.StartPnt);
                                            tmpBreaklineLeg.Line.EndPnt = new Eps_Point(newCurve.StartPnt);
                                            breaklineLeg = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                            tmpBreaklineLeg = new Eps_Leg();
                                            tmpBreaklineLeg.Arc = new Eps_Arc(newCurve);
                                            breaklineLeg.Last.Next = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                            tmpBreaklineLeg = new Eps_Leg();
                                            tmpBreaklineLeg.Line = new Eps_Line();
                                            tmpBreaklineLeg.Line.StartPnt = new Eps_Point(newCurve.EndPnt);
                                            tmpBreaklineLeg.Line.EndPnt = StartPntBoxMarker;
                                            breaklineLeg.Last.Next = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                            firstBreaklineLeg = Eps_Leg.CopyLeg(CurrentBreaklineLeg);
                                            CurrentBreaklineLeg = null;
                                            while (firstBreaklineLeg.Next != null) {
                                                if (CurrentBreaklineLeg == null) {
                                                    CurrentBreaklineLeg = Eps_Leg.SingleLeg(firstBreaklineLeg);
                                                }
                                                else {
                                                    CurrentBreaklineLeg.Last.Next = Eps_Leg.SingleLeg(firstBreaklineLeg);
                                                }
                                                firstBreaklineLeg = firstBreaklineLeg.Next;
                                            }
                                            if (CurrentBreaklineLeg == null) { CurrentBreaklineLeg = Eps_Leg.CopyLeg(breaklineLeg); }
                                            else { CurrentBreaklineLeg.Last.Next = Eps_Leg.CopyLeg(breaklineLeg); }
                                        }
                                        else {
                                            tmpBreaklineLeg.Line = Line;
                                            breaklineLeg = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                            CurrentBreaklineLeg.Last.Next = Eps_Leg.SingleLeg(breaklineLeg);
                                        }
                                        // Coming back to the start point in plan closes the
                                        // breakline and ends the clicking.
                                        if (EPShared.eplGeoE_ArePntsDuplicates2D(CurrentBreaklineLeg.LegStartPnt, CurrentBreaklineLeg.LegEndPnt)) {
                                            bKeepGoing = false;
                                        }
                                    }
                                    m_TransactionContainer.BeginTransaction();
                                    // When the new piece includes a fillet, the last drawn preview
                                    // curve, the unshortened previous segment, is deleted before
                                    // the new pieces are drawn.
                                    if ((breaklineLeg.LegCount > 1) && (CurrentModelCurveArray.Count > 0)) {
                                        m_Document.Delete(CurrentModelCurveArray[CurrentModelCurveArray.Count - 1].Id);
                                        CurrentModelCurveArray.RemoveAt(CurrentModelCurveArray.Count - 1);
                                    }
                                    ModelCurveArray _ModelCurveArray = RevitUtility.NewModelCurveArray(m_Document, breaklineLeg);
                                    foreach (ModelCurve CurrentCurve in _ModelCurveArray) {
                                        if (m_MassLineSubCategory != null) {
                                            CurrentCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                                        }
                                        CurrentModelCurveArray.Add(CurrentCurve);
                                    }
                                    m_Document.Regenerate();
                                    m_TransactionContainer.EndTransaction();
                                    // With the single-segment option, drawing stops after the
                                    // first segment.
                                    if (_AddBreaklineForm.SegmentChecked) {
                                        bKeepGoing = false;
                                    }
                                }
                                else {
                                    strPrompt = EPShared.LocalRM.GetString("PickEndPointPrompt");
                                }
                                EndPntBoxMarker = StartPntBoxMarker;
                            }
                        }

                        // A closed breakline also gets its seam filleted. The first segment is
                        // shortened to start at the arc end and the last to end at the arc start,
                        // then all preview curves are deleted and the whole leg is drawn again in
                        // the active view.
                        if (CurrentBreaklineLeg != null && CurrentBreaklineLeg.IsLegClosed()) {
                            Eps_Arc newCurve = new Eps_Arc();
                            double _dRadius = _AddBreaklineForm.Radius;
                            if (RevitGeometry.SolveArcFromTangentLines(CurrentBreaklineLeg.Last.Line, CurrentBreaklineLeg.Line,
                                _dRadius, ref newCurve, true) == (int)ReturnCodes.SUCCESS) {
                                tmpBreaklineLeg.Line = new Eps_Line();
                                tmpBreaklineLeg.Line.StartPnt = new Eps_Point(CurrentBreaklineLeg.Last.Line.StartPnt);
                                tmpBreaklineLeg.Line.EndPnt = new Eps_Point(newCurve.StartPnt);
                                breaklineLeg = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                tmpBreaklineLeg = new Eps_Leg();
                                tmpBreaklineLeg.Arc = new Eps_Arc(newCurve);
                                breaklineLeg.Last.Next = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                firstBreaklineLeg = Eps_Leg.CopyLeg(CurrentBreaklineLeg);
                                CurrentBreaklineLeg = null;
                                while (firstBreaklineLeg.Next != null) {
                                    if (CurrentBreaklineLeg == null) {
                                        tmpBreaklineLeg = new Eps_Leg();
                                        tmpBreaklineLeg.Line = new Eps_Line();
                                        tmpBreaklineLeg.Line.StartPnt = new Eps_Point(newCurve.EndPnt);
                                        tmpBreaklineLeg.Line.EndPnt = new Eps_Point(firstBreaklineLeg.Line.EndPnt);
                                        CurrentBreaklineLeg = Eps_Leg.SingleLeg(tmpBreaklineLeg);
                                    }
                                    else { CurrentBreaklineLeg.Last.Next = Eps_Leg.SingleLeg(firstBreaklineLeg); }
                                    firstBreaklineLeg = firstBreaklineLeg.Next;
                                }
                                if (CurrentBreaklineLeg == null) { CurrentBreaklineLeg = Eps_Leg.CopyLeg(breaklineLeg); }
                                else { CurrentBreaklineLeg.Last.Next = Eps_Leg.CopyLeg(breaklineLeg); }

                                foreach (ModelCurve CurrentCurve in CurrentModelCurveArray) {
                                    m_Document.Delete(CurrentCurve.Id);
                                }
                                CurrentModelCurveArray.Clear();
                                ModelCurveArray _ModelCurveArray = RevitUtility.NewModelCurveArray(m_Document, CurrentBreaklineLeg,
                                    m_Document.ActiveView, false);
                                foreach (ModelCurve CurrentCurve in _ModelCurveArray) {
                                    if (m_MassLineSubCategory != null) {
                                        CurrentCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                                    }
                                    CurrentModelCurveArray.Add(CurrentCurve);
                                }
                            }
                        }
                        // Samples the breakline at interval 1.0. Any sample outside the proposed
                        // leg rejects it: the preview curves are deleted and false is returned.
                        LineMarkerList = CurrentBreaklineLeg.GetPointsAtIntervals(1.0, 1.0);
                        nOriginalMarkerCount = LineMarkerList.Count;
                        RevitGeometry.GetAllPointsInBoundary(ref LineMarkerList, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                        if (LineMarkerList.Count < nOriginalMarkerCount) {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("PointsNotInParkingLotBoundaryMessage"), EPShared.LocalRM.GetString("Warning"),
                                MessageBoxIcon.Warning);
                            foreach (ModelCurve CurrentCurve in CurrentModelCurveArray) {
                                m_Document.Delete(CurrentCurve.Id);
                            }
                            return false;
                        }
                    }
                    else {
                        // Existing-line mode: the ordinary lines are unhidden so they can be
                        // selected, and ShowDialog hides them again afterwards.
                        if ((m_LineElementSet != null) && (m_LineElementSet.Size > 0)) {
                            m_TransactionContainer.BeginTransaction();
                            m_Document.ActiveView.UnhideElements(ElementSetConverter.ToIDList(m_LineElementSet));
                            m_TransactionContainer.EndTransaction();
                        }
                        m_Document.Regenerate();
                        ElementSet CurrentLineSet = new ElementSet();
                        ElementSet _ElementSet = null;
                        strPrompt = EPShared.LocalRM.GetString("PickObjectMessage");
                        bool bGetElements = RevitUtility.GetElementsFromProject(m_Document, strPrompt, ref _ElementSet);
                        if (!bGetElements) { return false; }
                        foreach (Element CurrentElement in _ElementSet) {
                            LocationCurve _LocationCurve = CurrentElement.Location as LocationCurve;
                            if (_LocationCurve != null) {
                                Curve _Curve = _LocationCurve.Curve;
                                if (_Curve != null) {
                                    // With the chain option, the whole chain connected to the
                                    // element becomes the breakline; otherwise single arcs and
                                    // lines are converted below.
                                    if (_AddBreaklineForm.ChainChecked) {
                                        CurrentBreaklineLeg = RevitGeometry.GetLegFromElementList(null, CurrentElement);
                                    }
                                    if (CurrentBreaklineLeg != null) {
                                        LineMarkerList = CurrentBreaklineLeg.GetPointsAtIntervals(1.0, 1.0);
                                        nOriginalMarkerCount = LineMarkerList.Count;
                                        RevitGeometry.GetAllPointsInBoundary(ref LineMarkerList, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                                        if (LineMarkerList.Count < nOriginalMarkerCount) {
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("PointsNotInParkingLotBoundaryMessage"), EPShared.LocalRM.GetString("Warning"),
                                                MessageBoxIcon.Warning);
                                            return false;
                                        }
                                        // For an absolute elevation with a nonzero grade, the leg
                                        // is passed to EvaluateLeg with 20.0, and a false result
                                        // abandons the add.
                                        if (!_AddBreaklineForm.RelativeElevationChecked && 
                                            !RevitDefines.EQ(_AddBreaklineForm.GetGrade(RevitGeometry.eplGeoE_CalcLegListLength(CurrentBreaklineLeg)), 0.0) &&
                                                !RevitUtility.EvaluateLeg(m_Document, m_TransactionContainer, 20.0, ref CurrentBreaklineLeg)) {
                                            return false;
                                        }
                                        CurrentLineSet = CurrentBreaklineLeg.ElementSet;
                                        ModelCurveArray _ModelCurveArray = RevitUtility.NewModelCurveArray(m_Document,
                                            CurrentBreaklineLeg, m_Document.ActiveView, false);
                                        foreach (ModelCurve CurrentCurve in _ModelCurveArray) {
                                            if (m_MassLineSubCategory != null) {
                                                CurrentCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                                            }
                                            CurrentModelCurveArray.Add(CurrentCurve);
                                        }
                                    }
                                    else if (_Curve is Arc) {
                                        // A single arc is converted, checked against the boundary,
                                        // and drawn as a new model curve, and its source element
                                        // is queued for deletion.
                                        double _dTemp = 0.0;
                                        Arc _Arc = (Arc)_Curve;
                                        Eps_Arc _EPSArc = new Eps_Arc(_Arc);
                                        // The arc length from radius and delta is the length the
                                        // grade is evaluated over.
                                        _dTemp = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(_EPSArc.Radius, _EPSArc.Delta);
                                        if (!_AddBreaklineForm.RelativeElevationChecked && 
                                            !RevitDefines.EQ(_AddBreaklineForm.GetGrade(_dTemp), 0.0) &&
                                                !RevitUtility.EvaluateArc(m_Document, m_TransactionContainer, 20.0, ref _EPSArc)) {
                                            return false;
                                        }
                                        CurrentBreaklineLeg = new Eps_Leg(); CurrentBreaklineLeg.Arc = new Eps_Arc(_EPSArc);
                                        LineMarkerList = CurrentBreaklineLeg.GetPointsAtIntervals(1.0, 1.0);
                                        nOriginalMarkerCount = LineMarkerList.Count;
                                        RevitGeometry.GetAllPointsInBoundary(ref LineMarkerList, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                                        if (LineMarkerList.Count < nOriginalMarkerCount) {
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("PointsNotInParkingLotBoundaryMessage"), EPShared.LocalRM.GetString("Warning"),
                                                MessageBoxIcon.Warning);
                                            return false;
                                        }
                                        CurrentLineSet.Insert(CurrentElement);
                                        ModelCurve CurveElement = RevitUtility.NewModelCurve(m_Document, _EPSArc);
                                        if (m_MassLineSubCategory != null) {
                                            CurveElement.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                                        }
                                        CurrentModelCurveArray.Add(CurveElement);
                                    }
                                    else if (_Curve is Line) {
                                        double _dTemp = 0.0;
                                        Line _Line = (Line)_Curve;
                                        Eps_Line _EPSLine = new Eps_Line(_Line);
                                        // For a line, the horizontal distance between its ends is
                                        // the length the grade is evaluated over.
                                        EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EPSLine.EndPnt, _EPSLine.StartPnt, ref _dTemp);
                                        if (!_AddBreaklineForm.RelativeElevationChecked && 
                                            !RevitDefines.EQ(_AddBreaklineForm.GetGrade(_dTemp), 0.0) &&
                                                !RevitUtility.EvaluateLine(m_Document, m_TransactionContainer, 20.0, ref _EPSLine)) {
                                            return false;
                                        }
                                        CurrentBreaklineLeg = new Eps_Leg(); CurrentBreaklineLeg.Line = new Eps_Line(_EPSLine);
                                        LineMarkerList = CurrentBreaklineLeg.GetPointsAtIntervals(1.0, 1.0);
                                        nOriginalMarkerCount = LineMarkerList.Count;
                                        RevitGeometry.GetAllPointsInBoundary(ref LineMarkerList, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                                        if (LineMarkerList.Count < nOriginalMarkerCount) {
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("PointsNotInParkingLotBoundaryMessage"), EPShared.LocalRM.GetString("Warning"),
                                                MessageBoxIcon.Warning);
                                            return false;
                                        }
                                        CurrentLineSet.Insert(CurrentElement);
                                        ModelCurve CurveElement = RevitUtility.NewModelCurve(m_Document, _EPSLine);
                                        if (m_MassLineSubCategory != null) {
                                            CurveElement.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                                        }
                                        CurrentModelCurveArray.Add(CurveElement);
                                    }
                                    else {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedMessage"), EPShared.LocalRM.GetString("Error"),
                                            MessageBoxIcon.Error);
                                        return false;
                                    }
                                    // Every converted element is checked once more against the
                                    // boundary before its source is deleted.
                                    LineMarkerList = CurrentBreaklineLeg.GetPointsAtIntervals(1.0, 1.0);
                                    nOriginalMarkerCount = LineMarkerList.Count;
                                    RevitGeometry.GetAllPointsInBoundary(ref LineMarkerList, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                                    if (LineMarkerList.Count < nOriginalMarkerCount) {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("PointsNotInParkingLotBoundaryMessage"), EPShared.LocalRM.GetString("Warning"),
                                            MessageBoxIcon.Warning);
                                        return false;
                                    }
                                    // The source lines are deleted after conversion, and first
                                    // removed from m_LineElementSet, so Run does not try to unhide
                                    // deleted elements.
                                    if (CurrentLineSet.Size > 0) {
                                        foreach (Element CurrentElementLine in CurrentLineSet) {
                                            if ((m_LineElementSet != null) && (m_LineElementSet.Size > 0) && 
                                                m_LineElementSet.Contains(CurrentElementLine) ) {
                                                m_LineElementSet.Erase(CurrentElementLine);
                                            }
                                        }
                                        m_TransactionContainer.BeginTransaction();
                                        m_Document.Delete(ElementSetConverter.ToIDList(CurrentLineSet));
                                        m_TransactionContainer.EndTransaction();
                                    }
                                }
                                else {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedMessage"), EPShared.LocalRM.GetString("Error"),
                                        MessageBoxIcon.Error);
                                    return false;
                                }
                            }
                        }
                    }
                    if (CurrentBreaklineLeg != null) {
                        // Relative elevation drapes the leg on the parking lot surface, starting
                        // from the form's beginning elevation. Otherwise the elevations come from
                        // the beginning elevation and the grade the form gives for the leg's
                        // length.
                        if (_AddBreaklineForm.RelativeElevationChecked) {
                            CurrentBreaklineLeg = CurrentBreaklineLeg.ApplyElevationsToLeg(
                                m_FamilyInstanceComponentWrapper.ParkingLotTopographySurface, true, false,
                                _AddBreaklineForm.BeginningElevation);
                        }
                        else {
                            CurrentBreaklineLeg = CurrentBreaklineLeg.ApplyElevationsToLeg(_AddBreaklineForm.BeginningElevation,
                                _AddBreaklineForm.GetGrade(RevitGeometry.eplGeoE_CalcLegListLength(CurrentBreaklineLeg)));
                        }
                        m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList.Add(CurrentBreaklineLeg);
                        if (CurrentModelCurveArray.Count > 0) {
                            m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList.AddRange(CurrentModelCurveArray);
                            // One interval per drawn curve keeps
                            // ParkingLotBreaklineLinearPointIntervals the same length as
                            // ParkingLotBreaklineElementList.
                            for (int i = 0; i < CurrentModelCurveArray.Count; i++) {
                                m_FamilyInstanceComponentWrapper.ParkingLotBreaklineLinearPointIntervals.Add(_AddBreaklineForm.LinearInterval);
                            }
                        }
                        bModified = true;
                    }
                }
            }
            return bModified;
        }

        /// <summary>
        /// Deletes the parking lot breaklines whose curves the user selects, matched by unique ID.
        /// Each match removes the whole breakline through RemoveBreaklineAndElementsFromList and
        /// deletes the elements it returns. Returns false when there is nothing to delete, the
        /// prompt is cancelled, or nothing matched.
        /// </summary>
        private bool DeleteBreaklinesFromSiteAlignmentElement() {
            if ((m_FamilyInstanceComponentWrapper.ProposedLeg == null) || 
                (m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet == null) ||
                (m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet.Size == 0)) {
                return false;
            }
            bool bDeletedSomething = false;
            ElementSet SelSet = null;
            string strPrompt = EPShared.LocalRM.GetString("PickObjectMessage");
            bool bGetElements = RevitUtility.GetElementsFromProject(m_Document, strPrompt, ref SelSet);
            if (!bGetElements) { return false; }
            foreach (Element CurrentElement in SelSet) {
                foreach (Element BreaklineElement in m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList) {
                    if (string.Compare(CurrentElement.UniqueId,
                        BreaklineElement.UniqueId, true) == 0) {
                        // The inner enumeration stops right after the removal, so the list is
                        // never enumerated after it has changed. A negative index also ends the
                        // search for this element.
                        int nIndex = m_FamilyInstanceComponentWrapper.FindBreaklineIndexFromElementId(BreaklineElement);
                        if (nIndex < 0) { break; }
                        bDeletedSomething = true;
                        ElementSet tempElementSet = m_FamilyInstanceComponentWrapper.RemoveBreaklineAndElementsFromList(nIndex);
                        if (tempElementSet != null && tempElementSet.Size > 0) {
                            m_TransactionContainer.BeginTransaction();
                            m_Document.Delete(ElementSetConverter.ToIDList(tempElementSet));
                            m_TransactionContainer.EndTransaction();
                        }
                        break;
                    }
                }
            }
            m_Document.Regenerate();
            return bDeletedSomething;
        }

        /// <summary>
        /// Changes the active view's scale through an integer form; only a different value counts
        /// as a change. The annotation text is then deleted and drawn again at the new scale.
        /// </summary>
        private bool ChangeViewScale() {
            bool bModified = false;
            ChangeValueForm _changeValueForm = new ChangeValueForm(m_Document, EPShared.LocalRM.GetString("ChangeViewScaleDialog"),
                EPShared.LocalRM.GetString("CurrentViewScaleDialog"), EPShared.LocalRM.GetString("AMP_NewViewScaleDialog"),
                m_Document.ActiveView.Scale, true, "HID_SDchangeViewScale");
            _changeValueForm.ShowDialog();
            // Entering the current scale again is treated as no change, so nothing is redrawn.
            if ((_changeValueForm.DialogResult == DialogResult.OK) && (m_Document.ActiveView.Scale != _changeValueForm.NewIntegerFieldValue)) {
                bModified = true;
                m_Document.ActiveView.Scale = _changeValueForm.NewIntegerFieldValue;
                if (m_AnnotationElevationTextSet != null) {
                    m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationElevationTextSet));
                    m_AnnotationElevationTextSet = null;
                }
                if (m_AnnotationGradeTextSet != null) {
                    m_Document.Delete(ElementSetConverter.ToIDList(m_AnnotationGradeTextSet));
                    m_AnnotationGradeTextSet = null;
                }
                RevitUtility.AnnotateGradeAndElevationOnLegList(m_Document, m_TransactionContainer, 
                    m_FamilyInstanceComponentWrapper, false, ref m_AnnotationElevationTextSet, ref m_AnnotationGradeTextSet);
                m_Document.Regenerate();
            }
            return bModified;
        }

        /// <summary>
        /// Rebuilds the model after edits. It first collects every element the rebuild touches and
        /// returns false when the user cannot change them. It then rebuilds each component's
        /// contribution into vertex lists, re-grades the target surface inside a topography edit
        /// scope, and re-creates subregions and pads when present. For parking lots it also
        /// rebuilds the attached curbs into a new parking lot surface. Returns true only when the
        /// picked chain was met in the full component list.
        /// </summary>
        private bool ApplySiteAlignmentElementUpdate() {
            bool bModified = false, bRebuildTopoSurface = false, bRebuildOuterSiteComponent = true;
            string strIslandID = string.Empty, strMainFormID = string.Empty, strAdditionalFormID = string.Empty,
                    strParentToposurfaceID = string.Empty, strParkingLotToposurfaceID = string.Empty;
            Parameter IDParameter = null, ChainIDParameter = null;
            FamilyInstance InputFamInstance = null;
            ElementSet ExistingElementSet = null;
            Eps_Leg CurrentLeg = null;
            TopographySurfaceContainer BoundaryTopographySurface = null;
            List<Eps_Point> AllOrigVertices = null, AllFinalPoints = null, ParkingLotFinalPoints = null;
            List<IntersectionStationContainer> leftOrigIntersectionStations = null, centerOrigIntersectionStations = null,
                                               rightOrigIntersectionStations = null;
            List<IntersectionContainer> intersectionList = null;

            if (m_FamilyInstanceComponentWrapper != null) {
                List<Element> ElementList = new List<Element>();
                List<FamilyInstanceComponentContainer> OriginalElementList = m_FamilyInstanceComponentWrapper.FamilyContainerList;
                for (int i = 0; i < OriginalElementList.Count; i++) {
                    // Lines go to the front and instances to the back, and the family type is
                    // added after the last container, so the list covers every element the check
                    // below must cover.
                    ElementList.Insert(0, OriginalElementList[i].Element);
                    ElementList.Add(OriginalElementList[i].FamilyInstance);
                    if (strMainFormID == string.Empty) {
                        IDParameter = OriginalElementList[i].FamilyInstance.LookupParameter(
                            SITES.Utilities.RevitParameters.PrimaryFormIDFamilyParameter);
                        if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                            strMainFormID = IDParameter.AsString();
                        }
                    }
                    if (strAdditionalFormID == string.Empty) {
                        IDParameter = OriginalElementList[i].FamilyInstance.LookupParameter(
                            SITES.Utilities.RevitParameters.AdditionalFormIDFamilyParameter);
                        if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                            strAdditionalFormID = IDParameter.AsString();
                        }
                    }
                    if (strIslandID == string.Empty) {
                        IDParameter = OriginalElementList[i].FamilyInstance.LookupParameter(
                            SITES.Utilities.RevitParameters.IslandSurfaceIdFamilyParameter);
                        if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                            strIslandID = IDParameter.AsString();
                        }
                    }
                    if (strParkingLotToposurfaceID == string.Empty) {
                        IDParameter = OriginalElementList[i].FamilyInstance.LookupParameter(
                            SITES.Utilities.RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                        if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                            strParkingLotToposurfaceID = IDParameter.AsString();
                        }
                    }
                    if (i == (OriginalElementList.Count - 1)) {
                        ElementList.Add(RevitUtility.FindFamilyTypeSymbol(m_Document, 
                            OriginalElementList[i].FamilyInstance, m_CurrentFamilyType));
                    }
                }
                if (m_FamilyInstanceComponentWrapper.IntersectionFamilySymbol != null) {
                    ElementList.Add(m_FamilyInstanceComponentWrapper.IntersectionFamilySymbol);
                }
                // Forms or mass families, island and parking lot surfaces, breakline and
                // intersection instances, and finally the proposed surface at the front are added,
                // because the rebuild deletes or changes each of them.
                if (strMainFormID != string.Empty) {
                    DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, strMainFormID);
                    if (CurDirectShape != null) {
                        ElementList.Add(CurDirectShape);
                    }
                    else {
                        FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, strMainFormID);
                        if (CurFamilyInstance != null) {
                            if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                ElementList.Add(CurFamilyInstance.Symbol.Family);
                            }
                        }
                    }
                }
                if (strAdditionalFormID != string.Empty) {
                    DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, strAdditionalFormID);
                    if (CurDirectShape != null) {
                        ElementList.Add(CurDirectShape);
                    }
                    else {
                        FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, strAdditionalFormID);
                        if (CurFamilyInstance != null) {
                            if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                ElementList.Add(CurFamilyInstance.Symbol.Family);
                            }
                        }
                    }
                }
                if (strIslandID != string.Empty) {
                    TopographySurface CurTopoSurface = TopographySurfaceManagement.FindTopoSurfaceInstance(m_Document, strIslandID);
                    if (CurTopoSurface != null) {
                        ElementList.Add(CurTopoSurface);
                    }
                }
                if (strParkingLotToposurfaceID != string.Empty) {
                    TopographySurface CurTopoSurface = TopographySurfaceManagement.FindTopoSurfaceInstance(m_Document, strParkingLotToposurfaceID);
                    if (CurTopoSurface != null) {
                        ElementList.Add(CurTopoSurface);
                    }
                }
                for (int i = 0; i < m_FamilyInstanceComponentWrapper.ParkingLotBreaklineFamilyInstanceList.Count; i++) {
                    ElementList.Add(m_FamilyInstanceComponentWrapper.ParkingLotBreaklineFamilyInstanceList[i]);
                }
                for (int i = 0; i < m_FamilyInstanceComponentWrapper.IntersectionFamilyInstanceList.Count; i++) {
                    ElementList.Add(m_FamilyInstanceComponentWrapper.IntersectionFamilyInstanceList[i]);
                }
                if (m_ProposedSurface.TopographySurface != null) {
                    ElementList.Insert(0, m_ProposedSurface.TopographySurface);
                }
                if ((ElementList != null) && (ElementList.Count > 0)) {
                    // If any of these elements cannot be changed, nothing is rebuilt and false is
                    // returned.
                    if (!TopographySurfaceManagement.VerifyUserCanManipulateElements(m_Document, ElementList)) {
                        return false;
                    }
                }
            }
            // When chains are built per pick, only the picked chain was loaded, so a full load
            // fills m_AllSiteComponentList before the rebuild.
            if (m_bDoesMassLineSubCategoryExist && m_CurrentFamilyType != IxnelixID.ParkingLot) {
                GetMassAndLineElements(false);
            }
            if (m_FamilyInstanceComponentWrapper != null && m_AllSiteComponentList != null) { //do the real processing
                //process the PointWipeout points for modifying the base toposurface
                if ((m_CurrentFamilyType == IxnelixID.PointWipeout) && m_PointWipeoutDisplayForm.ShowAffectedPointsChecked &&
                    (m_FamilyInstanceComponentWrapper.ProposedLeg != null)) {
                    // Point wipeout with the affected-points option: every proposed surface vertex
                    // inside the leg gets a cross with arms 10 long, 5 on each side, and the user
                    // must confirm before going on.
                    List<Eps_Point> PointsToBeRemovedFromBase = m_ProposedSurface.GetAllVertices();
                    RevitGeometry.GetAllPointsInBoundary(ref PointsToBeRemovedFromBase, m_FamilyInstanceComponentWrapper.ProposedLeg, null);
                    if (PointsToBeRemovedFromBase.Count > 0) {
                        ElementSet AffectedPointElementSet = new ElementSet();
                        Eps_Line CenterMarker = null; ModelCurve CurveMarker = null;
                        m_TransactionContainer.BeginTransaction();
                        for (int j = 0; j < PointsToBeRemovedFromBase.Count; j++) {
                            CenterMarker = new Eps_Line();
                            CenterMarker.StartPnt = new Eps_Point(PointsToBeRemovedFromBase[j].x + 5.0, PointsToBeRemovedFromBase[j].y, 0.0);
                            CenterMarker.EndPnt = new Eps_Point(PointsToBeRemovedFromBase[j].x - 5.0, PointsToBeRemovedFromBase[j].y, 0.0);
                            CurveMarker = RevitUtility.NewModelCurve(m_Document, CenterMarker);
                            if (m_MassLineSubCategory != null) {
                                CurveMarker.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                            }
                            AffectedPointElementSet.Insert(CurveMarker);
                            CenterMarker.StartPnt = new Eps_Point(PointsToBeRemovedFromBase[j].x, PointsToBeRemovedFromBase[j].y + 5.0, 0.0);
                            CenterMarker.EndPnt = new Eps_Point(PointsToBeRemovedFromBase[j].x, PointsToBeRemovedFromBase[j].y - 5.0, 0.0);
                            CurveMarker = RevitUtility.NewModelCurve(m_Document, CenterMarker);
                            if (m_MassLineSubCategory != null) {
                                CurveMarker.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                            }
                            AffectedPointElementSet.Insert(CurveMarker);
                        }
                        m_Document.Regenerate();
                        m_TransactionContainer.EndTransaction();
                        // Answering No returns false before the markers are deleted.
                        if (RevitMessageBox.Show(EPShared.LocalRM.GetString("PointsInBoundaryWillBeRemovedMessage"),
                            EPShared.LocalRM.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
                            return false;
                        }
                        // After Yes, the markers are deleted before any component is rebuilt.
                        if (AffectedPointElementSet.Size > 0) {
                            m_TransactionContainer.BeginTransaction();
                            m_Document.Delete(ElementSetConverter.ToIDList(AffectedPointElementSet));
                            m_TransactionContainer.EndTransaction();
                        }
                    }
                }

                // One settings object serves every component. Only the form and surface IDs are
                // cleared after each one, so any other value whose parameter is missing carries
                // over from the previous component.
                SitePlacementSettings _SitePlacementSettings = new SitePlacementSettings();
                FamilyInstanceComponentWrapperComparer _FamilyInstanceComponentWrapperComparer = new FamilyInstanceComponentWrapperComparer();
                if ((m_AllSiteComponentList != null) && (m_AllSiteComponentList.Count > 0)) {
                    // Components are sorted with FamilyInstanceComponentWrapperComparer, and the
                    // rebuild loop below follows that order.
                    m_AllSiteComponentList.Sort(_FamilyInstanceComponentWrapperComparer);
                }
                AllOrigVertices = new List<Eps_Point>(); AllFinalPoints = new List<Eps_Point>();

                // Stations are set up for the picked chain first and then for all others, before
                // any component is rebuilt.
                TopographySurfaceManagement.SetupAllIntersectionStationsForSelectedSiteComponent(m_Document, m_ProposedSurface, 
                    m_TransactionContainer, m_bFindIntersectionStations, ref m_FamilyInstanceComponentWrapper, ref m_AllSiteComponentList);
                TopographySurfaceManagement.SetupAllIntersectionStationsForAllSiteComponents(m_Document, m_ProposedSurface,
                    m_TransactionContainer, m_FamilyInstanceComponentWrapper.ChainID, ref m_AllSiteComponentList);

                // A curb can sit on a parent surface different from the proposed one. That surface
                // is then the one re-graded, and curb edits skip the components that are not
                // redrawn. Otherwise the proposed surface is the target, and re-grading starts
                // from the base surface's vertices.
                TopographySurfaceContainer ParentSurface = TopographySurfaceManagement.FindParentSurfaceAndRemovePointsForSelectedCurbComponent(m_Document,
                    m_ProposedSurface, m_FamilyInstanceComponentWrapper, ref AllOrigVertices);

                TopographySurfaceContainer TempSurface = null;
                if ((ParentSurface != null) && (ParentSurface.TopographySurface != null) && (string.Compare(m_ProposedSurface.TopographySurface.UniqueId, 
                    ParentSurface.TopographySurface.UniqueId, true) != 0)) {
                    TempSurface = ParentSurface;
                    bRebuildOuterSiteComponent = false;
                }
                else {
                    TempSurface = m_ProposedSurface;
                    AllOrigVertices = m_BaseSurface.GetAllVertices();
                }
                // One progress step per component.
                ProgressBarForm BarForm = new ProgressBarForm();
                BarForm.ShowForm();
                BarForm.Refresh();
                BarForm.MinValue = 0;
                BarForm.MaxValue = m_AllSiteComponentList.Count;
                BarForm.Message = EPShared.LocalRM.GetString("ProgressBarGradingToposurfaceMessage");
                // For each component, placement settings are read from its first instance. The
                // component is then either deleted and redrawn from its proposed leg (the picked
                // chain, or one flagged RedrawForm), or its leg's points are only added to the
                // vertex lists.
                for (int i = 0; i < m_AllSiteComponentList.Count; i++) {
                    ElementSet FamilyInstanceSet = m_AllSiteComponentList[i].GetFamilyInstanceElementSet();
                    if ((FamilyInstanceSet == null) || (FamilyInstanceSet.Size == 0)) {
                        continue;
                    }
                    InputFamInstance = m_AllSiteComponentList[i].GetFirstExistingFamilyInstance();
                    if ((InputFamInstance != null) && (InputFamInstance.Symbol != null)) {
                        _SitePlacementSettings.PlacementSymbol = InputFamInstance.Symbol;
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.ProjectInnerSlopesFamilyParameter);
                        if (IDParameter != null) {
                            _SitePlacementSettings.ProjectInnerSlopes = IDParameter.AsInteger();
                        }
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.SiteComponentNameFamilyParameter);
                        if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                            _SitePlacementSettings.Name = IDParameter.AsString();
                        }
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                        if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                            // The locate type string is matched against each enum value formatted
                            // with three digits; when nothing matches, the previous value stays.
                            foreach (int Value in Enum.GetValues(typeof(IxnelixID))) {
                                if (string.Compare(IDParameter.AsString(), Value.ToString("000"), true) == 0) {
                                    _SitePlacementSettings.LocateType = (IxnelixID)Enum.ToObject(typeof(IxnelixID), Value);
                                    break;
                                }
                            }
                        }
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.ElevationFamilyParameter);
                        if (IDParameter != null) {
                            _SitePlacementSettings.Elevation = IDParameter.AsDouble();
                        }
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.SiteComponentIsRelativeElevationParameter);
                        if (IDParameter != null) {
                            _SitePlacementSettings.IsRelativeElevation = false;
                            int nSetting = IDParameter.AsInteger();
                            if (nSetting == 1) {
                                _SitePlacementSettings.IsRelativeElevation = true;
                            }
                        }
                        _SitePlacementSettings.Type = RevitUtility.FindFamilyTypeSymbol(m_Document, InputFamInstance, _SitePlacementSettings.LocateType);
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.UseRightSideGenericFamilyParameter);
                        // UseRightSide is read only when the parameter is writable; otherwise the
                        // earlier value stays.
                        if (IDParameter != null && !IDParameter.IsReadOnly) {
                            if (IDParameter.AsInteger() == 1) {
                                _SitePlacementSettings.UseRightSide = true;
                            }
                            else {
                                _SitePlacementSettings.UseRightSide = false;
                            }
                        }
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.LinearPointIntervalParameter);
                        if (IDParameter != null) {
                            _SitePlacementSettings.LinearPointInterval = IDParameter.AsDouble();
                        }
                        // For retaining walls, the side chosen during a type change overrides the
                        // instance value.
                        if (m_CurrentFamilyType == IxnelixID.RetainingWall) {
                            _SitePlacementSettings.UseRightSide = m_bRetainingWallUseRightLeg;
                        }
                        // Form and surface IDs are taken from each instance in turn; the last
                        // nonempty value wins.
                        foreach (Element CurrentFamilyInstance in FamilyInstanceSet) {
                            IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.PrimaryFormIDFamilyParameter);
                            if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                _SitePlacementSettings.LoftFormID = IDParameter.AsString();
                            }
                            IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.AdditionalFormIDFamilyParameter);
                            if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                _SitePlacementSettings.AdditionalLoftFormID = IDParameter.AsString();
                            }
                            IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.IslandSurfaceIdFamilyParameter);
                            if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                _SitePlacementSettings.IslandSurfaceID = IDParameter.AsString();
                            }
                            IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                            if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                _SitePlacementSettings.ParkingLotSurfaceID = IDParameter.AsString();
                            }
                            IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.ParentSurfaceIDFamilyParameter);
                            if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                _SitePlacementSettings.ParentTopoSurfaceID = IDParameter.AsString();
                            }
                        }
                        IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.TopoDrawOrderFamilyParameter);
                        if (IDParameter != null) {
                            _SitePlacementSettings.TopoDrawOrder = IDParameter.AsInteger();
                        }
                    }
                    _SitePlacementSettings.Level = m_Document.ActiveView.GenLevel;
                    _SitePlacementSettings.TransactionContainer = m_TransactionContainer;

                    List<Element> OriginalElementList = new List<Element>();
                    bool bOriginalFlag = false;
                    // Picked chain: its breakline data is copied into this list entry, which is a
                    // separate wrapper for the same chain. Its original lines, instances, forms,
                    // and island and parking lot surfaces are then deleted, and its proposed
                    // curves are hidden in all views, ahead of the redraw that follows.
                    if (string.Compare(m_AllSiteComponentList[i].ChainID, m_FamilyInstanceComponentWrapper.ChainID, true) == 0) {
                        m_AllSiteComponentList[i].ParkingLotBreaklineList = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineList;
                        m_AllSiteComponentList[i].ParkingLotBreaklineElementList = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementList;
                        m_AllSiteComponentList[i].ParkingLotBreaklineLinearPointIntervals = m_FamilyInstanceComponentWrapper.ParkingLotBreaklineLinearPointIntervals;
                        bRebuildTopoSurface = true;

                        m_TransactionContainer.BeginTransaction();
                        m_Document.Delete(ElementSetConverter.ToIDList(m_FamilyInstanceComponentWrapper.GetOriginalElementSet()));
                        m_Document.Delete(ElementSetConverter.ToIDList(m_FamilyInstanceComponentWrapper.GetFamilyInstanceElementSet()));
                        m_FamilyInstanceComponentWrapper.FamilyContainerList.Clear();
                        if ((m_FamilyInstanceComponentWrapper.ProposedLeg != null) && m_FamilyInstanceComponentWrapper.ProposedElementSet != null) {
                            RevitUtility.HideElementsInAllViews(m_Document, m_FamilyInstanceComponentWrapper.ProposedElementSet);
                        }
                        else {
                            // No proposed leg means the chain was deleted. It leaves the list, i
                            // is stepped back so the next entry is not skipped, and bModified
                            // lowers the draw order of the components processed later.
                            m_AllSiteComponentList.RemoveAt(i); 
                            i--;
                            bModified = true;
                        }
                        // The old forms are found as a DirectShape first and otherwise as a mass
                        // family, whose family is deleted.
                        if (_SitePlacementSettings.LoftFormID != string.Empty) {
                            DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, _SitePlacementSettings.LoftFormID);
                            if (CurDirectShape != null) {
                                m_Document.Delete(CurDirectShape.Id);
                            }
                            else {
                                FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, _SitePlacementSettings.LoftFormID);
                                if (CurFamilyInstance != null) {
                                    if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                        m_Document.Delete(CurFamilyInstance.Symbol.Family.Id);
                                    }
                                }
                            }
                        }
                        if (_SitePlacementSettings.AdditionalLoftFormID != string.Empty) {
                            DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, _SitePlacementSettings.AdditionalLoftFormID);
                            if (CurDirectShape != null) {
                                m_Document.Delete(CurDirectShape.Id);
                            }
                            else {
                                FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, _SitePlacementSettings.AdditionalLoftFormID);
                                if (CurFamilyInstance != null) {
                                    if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                        m_Document.Delete(CurFamilyInstance.Symbol.Family.Id);
                                    }
                                }
                            }
                        }
                        if (_SitePlacementSettings.IslandSurfaceID != string.Empty) {
                            TopographySurface CurTopoSurface = TopographySurfaceManagement.FindTopoSurfaceInstance(m_Document, _SitePlacementSettings.IslandSurfaceID);
                            if (CurTopoSurface != null) {
                                m_Document.Delete(CurTopoSurface.Id);
                            }
                        }
                        if (_SitePlacementSettings.ParkingLotSurfaceID != string.Empty) {
                            TopographySurface CurTopoSurface = TopographySurfaceManagement.FindTopoSurfaceInstance(m_Document, _SitePlacementSettings.ParkingLotSurfaceID);
                            if (CurTopoSurface != null) {
                                m_Document.Delete(CurTopoSurface.Id);
                            }
                        }
                        // The old parent surface ID is kept, so curbs pointing at it can be
                        // re-pointed after the re-grade.
                        if (_SitePlacementSettings.ParentTopoSurfaceID != string.Empty) {
                            strParentToposurfaceID = _SitePlacementSettings.ParentTopoSurfaceID;
                        }
                        if ((m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet != null) &&
                            (m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet.Size > 0)) {
                            RevitUtility.HideElementsInAllViews(m_Document, m_FamilyInstanceComponentWrapper.ParkingLotBreaklineElementSet);
                        }
                        for (int j = 0; j < m_FamilyInstanceComponentWrapper.ParkingLotBreaklineFamilyInstanceList.Count; j++) {
                            m_Document.Delete(m_FamilyInstanceComponentWrapper.ParkingLotBreaklineFamilyInstanceList[j].Id);
                        }
                        for (int j = 0; j < m_FamilyInstanceComponentWrapper.IntersectionFamilyInstanceList.Count; j++) {
                            m_Document.Delete(m_FamilyInstanceComponentWrapper.IntersectionFamilyInstanceList[j].Id);
                        }
                        m_TransactionContainer.EndTransaction();
                        // The proposed leg drives the redraw, and its curves become the original
                        // elements; the proposed type replaces the type found from the instance.
                        if ((m_FamilyInstanceComponentWrapper.ProposedLeg != null) && (m_FamilyInstanceComponentWrapper.ProposedElementSet != null)) {
                            CurrentLeg = Eps_Leg.CopyLeg(m_FamilyInstanceComponentWrapper.ProposedLeg);
                            foreach (Element CurrentElement in m_FamilyInstanceComponentWrapper.ProposedElementSet) {
                                OriginalElementList.Add(CurrentElement);
                            }
                            if (m_FamilyInstanceComponentWrapper.ProposedFamilySymbol != null) {
                                _SitePlacementSettings.Type = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol;
                            }
                            bOriginalFlag = true;
                        }
                        _SitePlacementSettings.IntersectionPlacementSymbol = m_FamilyInstanceComponentWrapper.IntersectionFamilySymbol;
                        leftOrigIntersectionStations = m_FamilyInstanceComponentWrapper.LeftIntersectionStations;
                        centerOrigIntersectionStations = m_FamilyInstanceComponentWrapper.CenterIntersectionStations;
                        rightOrigIntersectionStations = m_FamilyInstanceComponentWrapper.RightIntersectionStations;
                        intersectionList = m_FamilyInstanceComponentWrapper.IntersectionContainerList;
                    }
                    else {
                        // A curb on a different parent surface is left alone. Its IDs are cleared
                        // first because the settings object is reused.
                        if (_SitePlacementSettings.LocateType == IxnelixID.Curb && _SitePlacementSettings.ParentTopoSurfaceID != string.Empty &&
                            string.Compare(_SitePlacementSettings.ParentTopoSurfaceID, TempSurface.TopographySurface.UniqueId, true) != 0) {
                            _SitePlacementSettings.LoftFormID = string.Empty;
                            _SitePlacementSettings.IslandSurfaceID = string.Empty;
                            _SitePlacementSettings.ParkingLotSurfaceID = string.Empty; 
                            continue; //don't process this site component since it is for a different parking lot toposurface
                        }
                        // An original leg is built when neither leg exists, because station
                        // finding needs one later.
                        if ((m_AllSiteComponentList[i].OriginalLeg == null) && (m_AllSiteComponentList[i].ProposedLeg == null)) {
                            //we don't have the original leg here but we will need one later so we can find the intersection stations.  
                            m_AllSiteComponentList[i].CreateOriginalLeg(m_ProposedSurface);
                        }
                        if ((m_AllSiteComponentList[i].OriginalLeg != null) || (m_AllSiteComponentList[i].ProposedLeg != null)) {
                            // After a deletion, each later component's draw order drops by one and
                            // is written to its instances, so an order of 5 becomes 4.
                            if (bModified) {
                                m_AllSiteComponentList[i].DrawOrder = m_AllSiteComponentList[i].DrawOrder - 1;
                            
                                ElementSet tempElementSet1 = m_AllSiteComponentList[i].GetFamilyInstanceElementSet();
                                foreach (Element genericModel in tempElementSet1) {
                                    Parameter tempParam = genericModel.LookupParameter(SITES.Utilities.RevitParameters.TopoDrawOrderFamilyParameter);
                                    if (tempParam != null) {
                                        tempParam.Set(m_AllSiteComponentList[i].DrawOrder);
                                    }
                                }
                            }
                            if (m_AllSiteComponentList[i].ProposedFamilySymbol == null) {
                                // A component without a proposed type takes the type found from
                                // its instance.
                                m_AllSiteComponentList[i].ProposedFamilySymbol = _SitePlacementSettings.Type;
                            }
                            // The proposed leg, when there is one, is used in preference to the
                            // original leg.
                            if (m_AllSiteComponentList[i].ProposedLeg != null) {
                                CurrentLeg = Eps_Leg.CopyLeg(m_AllSiteComponentList[i].ProposedLeg);
                            }
                            else if (m_AllSiteComponentList[i].OriginalLeg != null) {
                                CurrentLeg = Eps_Leg.CopyLeg(m_AllSiteComponentList[i].OriginalLeg);
                            }
                        }
                        _SitePlacementSettings.IntersectionPlacementSymbol = m_AllSiteComponentList[i].IntersectionFamilySymbol;
                        leftOrigIntersectionStations = m_AllSiteComponentList[i].LeftIntersectionStations;
                        centerOrigIntersectionStations = m_AllSiteComponentList[i].CenterIntersectionStations;
                        rightOrigIntersectionStations = m_AllSiteComponentList[i].RightIntersectionStations;
                        intersectionList = m_AllSiteComponentList[i].IntersectionContainerList;
                        bOriginalFlag = m_AllSiteComponentList[i].RedrawForm;
                        // Components flagged RedrawForm are redrawn too: their forms and instances
                        // are deleted, and their stations are pointed at the picked chain's first
                        // instance.
                        if (bOriginalFlag) {
                            foreach (Element CurrentElement in m_AllSiteComponentList[i].GetOriginalElementSet()) {
                                OriginalElementList.Add(CurrentElement);
                            }
                            if (m_AllSiteComponentList[i].ProposedFamilySymbol != null) {
                                _SitePlacementSettings.Type = m_AllSiteComponentList[i].ProposedFamilySymbol;
                            }
                            m_TransactionContainer.BeginTransaction();
                            foreach (Element CurrentElement in m_AllSiteComponentList[i].GetFamilyInstanceElementSet()) {
                                IDParameter = CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.PrimaryFormIDFamilyParameter);
                                if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                    DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, IDParameter.AsString());
                                    if (CurDirectShape != null) {
                                        m_Document.Delete(CurDirectShape.Id);
                                    }
                                    else {
                                        FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, IDParameter.AsString());
                                        if (CurFamilyInstance != null) {
                                            if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                                m_Document.Delete(CurFamilyInstance.Symbol.Family.Id);
                                            }
                                        }
                                    }
                                }
                                IDParameter = CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.AdditionalFormIDFamilyParameter);
                                if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                    DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, IDParameter.AsString());
                                    if (CurDirectShape != null) {
                                        m_Document.Delete(CurDirectShape.Id);
                                    }
                                    else {
                                        FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, IDParameter.AsString());
                                        if (CurFamilyInstance != null) {
                                            if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                                m_Document.Delete(CurFamilyInstance.Symbol.Family.Id);
                                            }
                                        }
                                    }
                                }
                            }
                            m_Document.Delete(ElementSetConverter.ToIDList(m_AllSiteComponentList[i].GetFamilyInstanceElementSet()));
                            m_TransactionContainer.EndTransaction();
                            // Stations are re-pointed only when both the left and the right lists
                            // have entries.
                            if ((leftOrigIntersectionStations != null) && (leftOrigIntersectionStations.Count > 0) &&
                                (rightOrigIntersectionStations != null) && (rightOrigIntersectionStations.Count > 0)) {
                                InputFamInstance = m_FamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();
                                if (InputFamInstance != null) {
                                    for (int j = 0; j < leftOrigIntersectionStations.Count; j++) {
                                        leftOrigIntersectionStations[j].PrimaryPlacementId = InputFamInstance.UniqueId;
                                    }
                                    for (int j = 0; j < rightOrigIntersectionStations.Count; j++) {
                                        rightOrigIntersectionStations[j].PrimaryPlacementId = InputFamInstance.UniqueId;
                                    }
                                }
                            }
                        }
                    }
                    // A closed curb leg is offset to both sides by curb width plus gutter width,
                    // so 0.5 plus 1.5 gives 2.0. When the inside offset comes out shorter than the
                    // outside one, the leg is reversed. The widths come from the picked chain's
                    // proposed type.
                    if (m_CurrentFamilyType == IxnelixID.Curb) {
                        if ((CurrentLeg != null) && CurrentLeg.IsLegClosed()) {
                            double dInnerOffset = 0.0, dOuterOffset = 0.0, dCurbWidth = 0.0, dGutterWidth = 0.0;
                            Parameter SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetCurbWidthParameter);
                            if (SiteParam != null) { dCurbWidth = SiteParam.AsDouble(); }
                            SiteParam = m_FamilyInstanceComponentWrapper.ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetGutterWidthParameter);
                            if (SiteParam != null) { dGutterWidth = SiteParam.AsDouble(); }
                            dOuterOffset = dCurbWidth;
                            dInnerOffset = dGutterWidth;
                            Eps_Leg testLeg = new Eps_Leg();
                            RevitGeometry.OffsetLegList(CurrentLeg, dOuterOffset + dInnerOffset, (int)eSides.OUTSIDE, ref testLeg, true);
                            Eps_Leg testLeg2 = new Eps_Leg();
                            RevitGeometry.OffsetLegList(CurrentLeg, dOuterOffset + dInnerOffset, (int)eSides.INSIDE, ref testLeg2, true);
                            if (RevitGeometry.eplGeoE_CalcLegListLength(testLeg2) < RevitGeometry.eplGeoE_CalcLegListLength(testLeg)) {
                                CurrentLeg = CurrentLeg.Reverse();
                            }
                        }
                        // When a parent surface is the target, curbs that are not being redrawn
                        // are skipped.
                        if (!bRebuildOuterSiteComponent && !bOriginalFlag) {
                            _SitePlacementSettings.LoftFormID = string.Empty;
                            _SitePlacementSettings.IslandSurfaceID = string.Empty;
                            _SitePlacementSettings.ParkingLotSurfaceID = string.Empty; 
                            continue;
                        }
                    }
                    if ((CurrentLeg != null) && (CurrentLeg.LegCount > 0)) {
                        // Components that are not redrawn only add their points. Redrawn ones use
                        // the longer overload, which also returns the boundary surface, the
                        // parking lot points and the projected intersection instances. The
                        // progress bar is closed around that call and created again after it.
                        if (!bOriginalFlag) {
                            if (!TopographySurfaceManagement.RebuildProposedTopographySurface(m_Document, _SitePlacementSettings,
                                m_dArcPointInterval, CurrentLeg, TempSurface, OriginalElementList, bOriginalFlag,
                                m_AllSiteComponentList[i].ParkingLotBreaklineList, m_AllSiteComponentList[i].ParkingLotBreaklineElementList,
                                m_AllSiteComponentList[i].ParkingLotBreaklineLinearPointIntervals, leftOrigIntersectionStations,
                                centerOrigIntersectionStations, rightOrigIntersectionStations, intersectionList,
                                ref AllOrigVertices, ref AllFinalPoints)) {
                                return false;
                            }
                        }
                        else {
                            BarForm.Close(); //we need to close this so that the progress bar can show at the TransactionGroup  commit and assimilate stage.
                            List<FamilyInstance> ProjectedIntersectionInstanceList = null;
                            if (!TopographySurfaceManagement.RebuildProposedTopographySurface(m_Document, _SitePlacementSettings,
                                m_dArcPointInterval, CurrentLeg, TempSurface, OriginalElementList, bOriginalFlag,
                                m_AllSiteComponentList[i].ParkingLotBreaklineList, m_AllSiteComponentList[i].ParkingLotBreaklineElementList,
                                m_AllSiteComponentList[i].ParkingLotBreaklineLinearPointIntervals, leftOrigIntersectionStations,
                                centerOrigIntersectionStations, rightOrigIntersectionStations, intersectionList,
                                ref AllOrigVertices, ref AllFinalPoints, ref BoundaryTopographySurface, ref ParkingLotFinalPoints, ref ProjectedIntersectionInstanceList)) {
                                return false;
                            }
                            //recreate the ProgressBar reference after having closing it so that we do not get a TypeInitialization error
                            BarForm = new ProgressBarForm(); BarForm.ShowForm(); BarForm.Refresh();
                            BarForm.MinValue = 0; BarForm.MaxValue = m_AllSiteComponentList.Count;
                            BarForm.Message = EPShared.LocalRM.GetString("ProgressBarGradingToposurfaceMessage");
                            BarForm.UpdateProgressBar(i);
                            // For the picked chain, the containers are rebuilt by pairing each
                            // proposed curve with a new instance, but only when the counts match
                            // one to one.
                            if (string.Compare(m_AllSiteComponentList[i].ChainID, m_FamilyInstanceComponentWrapper.ChainID, true) == 0) {
                                m_FamilyInstanceComponentWrapper.FamilyContainerList.Clear();
                                m_AllSiteComponentList[i].FamilyContainerList.Clear();
                                if ((ProjectedIntersectionInstanceList != null) && (ProjectedIntersectionInstanceList.Count > 0) && 
                                    (ProjectedIntersectionInstanceList.Count == OriginalElementList.Count)) {
                                    int j = 0;
                                    foreach (Element CurrentElement in OriginalElementList) {
                                        m_FamilyInstanceComponentWrapper.FamilyContainerList.Add(new FamilyInstanceComponentContainer(
                                            CurrentElement, ProjectedIntersectionInstanceList[j]));
                                        m_AllSiteComponentList[i].FamilyContainerList.Add(new FamilyInstanceComponentContainer(
                                            CurrentElement, ProjectedIntersectionInstanceList[j]));
                                        j++;
                                    }
                                }
                            }
                            else if ((m_FamilyInstanceComponentWrapper.LeftIntersectionStations != null) && 
                                     (m_FamilyInstanceComponentWrapper.LeftIntersectionStations.Count > 0) &&
                                     (m_FamilyInstanceComponentWrapper.RightIntersectionStations != null) && 
                                     (m_FamilyInstanceComponentWrapper.RightIntersectionStations.Count > 0) &&
                                     (ProjectedIntersectionInstanceList != null) && (ProjectedIntersectionInstanceList.Count > 0)) {
                                // For other redrawn chains, the picked chain's stations are
                                // pointed at the first new instance.
                                for (int j = 0; j < m_FamilyInstanceComponentWrapper.LeftIntersectionStations.Count; j++) {
                                    m_FamilyInstanceComponentWrapper.LeftIntersectionStations[j].PrimaryPlacementId =
                                        ProjectedIntersectionInstanceList[0].UniqueId;
                                }
                                for (int j = 0; j < m_FamilyInstanceComponentWrapper.RightIntersectionStations.Count; j++) {
                                    m_FamilyInstanceComponentWrapper.RightIntersectionStations[j].PrimaryPlacementId =
                                        ProjectedIntersectionInstanceList[0].UniqueId;
                                }
                            }
                        }
                        // Cleared so the next component cannot reuse this leg.
                        CurrentLeg = null;
                    }
                    // The per-component IDs are cleared for the next component.
                    _SitePlacementSettings.LoftFormID = string.Empty;
                    _SitePlacementSettings.IslandSurfaceID = string.Empty;
                    _SitePlacementSettings.ParkingLotSurfaceID = string.Empty; 
                    BarForm.UpdateProgressBar(1);
                }
                BarForm.SetMaxValue();
                System.Threading.Thread.Sleep(300); // pause so user can see that all progress items completed
                BarForm.Close();
                // The new graded points are appended to the starting vertices, forming the
                // candidate list.
                if ((AllFinalPoints != null) && (AllFinalPoints.Count > 0)) {
                    AllOrigVertices.AddRange(AllFinalPoints);
                }
                BarForm = new ProgressBarForm(); BarForm.ShowForm(); BarForm.Refresh();
                BarForm.Message = EPShared.LocalRM.GetString("ProgressBarUpdatingModelMessage");
                // Twelve steps in all: 1 after classifying, 7 after the surface edit and 3 after
                // subregions; SetMaxValue fills the rest.
                BarForm.MinValue = 0; BarForm.MaxValue = 12;
                List<XYZ> GradePointList = new List<XYZ>(), SubregionGradePointList = new List<XYZ>();
                double diffVert = 0.0, diffHorz = 0.0; bool bIsWithinSubregion = false, bIsWithinProjectBoundary = false;
                // Sorts each candidate point. A point on a subregion or pad boundary, with a
                // station offset within 0.001, or a point inside a pad, is dropped. A point inside
                // a subregion goes to SubregionGradePointList, and anything else goes to
                // GradePointList. The flags are reset after every point.
                for (int i = 0; i < AllOrigVertices.Count; i++) {
                    if (AllOrigVertices[i] != null) {
                        for (int j = 0; j < TempSurface.SubregionBuildingPadList.Count; j++) {
                            if (TempSurface.SubregionBuildingPadList[j] != null) {
                                if ((TempSurface.SubregionBuildingPadList[j].BoundaryLeg != null) &&
                                    RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(AllOrigVertices[i],
                                        TempSurface.SubregionBuildingPadList[j].BoundaryLeg, ref diffVert, ref diffHorz) ==
                                            (int)(ReturnCodes.POINT_EQUALS_POINT) &&
                                    (Math.Abs(diffHorz) <= 0.001)) { //point is on boundary Not within so we don't want to grade it twice
                                    bIsWithinProjectBoundary = true;
                                    break;
                                }
                                if (TempSurface.SubregionBuildingPadList[j].GetSurfaceContainerContainingPoint(
                                    AllOrigVertices[i]) != null) {
                                    if (TempSurface.SubregionBuildingPadList[j].TopographySurfaceType ==
                                            TopographySurfaceType.Subregion) {
                                        bIsWithinSubregion = true;
                                        break;
                                    }
                                    else { //bIsWithinBuildingPad == true
                                        bIsWithinProjectBoundary = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (bIsWithinSubregion) {
                            SubregionGradePointList.Add(AllOrigVertices[i].XYZ);
                        }
                        else if (!bIsWithinProjectBoundary) {
                            GradePointList.Add(AllOrigVertices[i].XYZ);
                        }
                    }
                    bIsWithinProjectBoundary = false; bIsWithinSubregion = false;
                }
                BarForm.UpdateProgressBar(1);
                // The surface is edited only when points remain after removing XY duplicates and
                // the surface's boundary points.
                if (GradePointList.Count > 0) { //only update the toposurface if we have points to add
                    List<XYZ> tempOrigVertices = new List<XYZ>();
                    // The boundary points are gathered so grade points that already lie on the
                    // boundary are not added again.
                    tempOrigVertices.AddRange(TempSurface.TopographySurface.GetBoundaryPoints().ToList<XYZ>());
                    TopographySurfaceManagement.RemoveDuplicateXY(ref GradePointList);
                    TopographySurfaceManagement.RemoveOriginalTopoPoints(tempOrigVertices, ref GradePointList);
                    // The outer transaction is committed and its name kept, and the topography
                    // edit scope is started on the target surface. After the scope commits, a
                    // transaction with the same name is started again, so the rest of the command
                    // runs inside a transaction as before.
                    string strTransactionName = m_TransactionContainer.GetName();
                    m_TransactionContainer.Commit();
                    // The interior points are read before the scope starts and compared against
                    // the new points.
                    IList<XYZ> topoPoints = TempSurface.TopographySurface.GetInteriorPoints();
                    m_TransactionContainer.StartTopographyEditScope(strTransactionName, TempSurface.TopographySurface.Id);
                    // The timers wrap the whole point update and the comparison pass.
                    SDTimer delTestTimer = new SDTimer("Point_Update_Modify", m_Document.Application);
                    delTestTimer.Start();
                    SDTimer traverseTimer = new SDTimer("Traverse_Point_Modify", m_Document.Application);
                    traverseTimer.Start();
                    // Existing interior points equal to a new point under XYZEqualityComparer are
                    // dropped from both sides, so only changed points remain. The remaining old
                    // points are moved one to one onto new ones: with 5 old and 8 new, 5 move and
                    // 3 are added; with 8 old and 5 new, 5 move and 3 are deleted. The pairing
                    // follows the hash set's enumeration order.
                    HashSet<XYZ> xyzTest = new HashSet<XYZ>(topoPoints, new XYZEqualityComparer());
                    for (int i = GradePointList.Count - 1; i >= 0; i--) {
                        if (xyzTest.Contains(GradePointList[i])) {
                            xyzTest.Remove(GradePointList[i]);
                            GradePointList.RemoveAt(i);
                        }
                    }
                    traverseTimer.Stop();
                    m_TransactionContainer.Start("Update Topo Points");
                    if (xyzTest.Count <= GradePointList.Count) {
                        int nCounter = 0;
                        foreach (XYZ oldPoint in xyzTest) {
                            TempSurface.TopographySurface.MovePoint(oldPoint, GradePointList[nCounter]);
                            nCounter++;
                        }
                        List<XYZ> AddPoints = new List<XYZ>();
                        for (; nCounter < GradePointList.Count; nCounter++) {
                            AddPoints.Add(GradePointList[nCounter]);
                        }
                        if (AddPoints.Count > 0) {
                            TempSurface.TopographySurface.AddPoints(AddPoints);
                        }
                    }
                    else {
                        int nCounter = 0; int nGradePointListCount = GradePointList.Count;
                        List<XYZ> DeletePoints = new List<XYZ>();
                        foreach (XYZ oldPoint in xyzTest) {
                            if (nCounter < nGradePointListCount) {
                                TempSurface.TopographySurface.MovePoint(oldPoint, GradePointList[nCounter]);
                            }
                            else {
                                DeletePoints.Add(oldPoint);
                            }
                            nCounter++;
                        }
                        //delete the left over elements.
                        if (DeletePoints.Count > 0) {
                            TempSurface.TopographySurface.DeletePoints(DeletePoints);
                        }
                    }
                    m_TransactionContainer.Commit();
                    delTestTimer.Stop();
                    TopographyEditFailuresPreprocessor _TopographyEditFailuresPreprocessor = new TopographyEditFailuresPreprocessor();
                    // Commits the edit scope with a failure preprocessor.
                    m_TransactionContainer.CommitTopographyEditScope(ref _TopographyEditFailuresPreprocessor);
                    m_TransactionContainer.Start(strTransactionName);

                    // The container is refreshed and the document regenerated, so later steps read
                    // the edited surface.
                    TempSurface.Refresh();
                    m_Document.Regenerate();
                    BarForm.UpdateProgressBar(7);

                    // With subregions or pads, the proposed surface is moved by an adjustment
                    // point. The subregion and pad elements are then arrayed by that vector with a
                    // count of 2 and no association, the surface is moved back, and the subregion
                    // points are added.
                    if ((TempSurface.SubregionBuildingPadList != null) && (TempSurface.SubregionBuildingPadList.Count > 0)) {
                        List<TopographySurfaceContainer> MainSurfaceList = TopographySurfaceManagement.FindAllMainSurfaces(m_Document, true);
                        Eps_Point MoveAdjustmentPoint = TopographySurfaceManagement.FindToposurfaceAdjustmentPoint(m_ProposedSurface,
                            MainSurfaceList);
                        ElementTransformUtils.MoveElement(m_Document, m_ProposedSurface.TopographySurface.Id, MoveAdjustmentPoint.XY);
                        List<TopographySurfaceContainer> tempSurfaceList = new List<TopographySurfaceContainer>();
                        // The ids of the subregion and pad elements are gathered for the array.
                        // Only subregions go into tempSurfaceList, which is used to find the plant
                        // mix models.
                        List<ElementId> elementIdList = new List<ElementId>();
                        for (int i = 0; i < TempSurface.SubregionBuildingPadList.Count; i++) {
                            if (TempSurface.SubregionBuildingPadList[i] != null) {
                                if (TempSurface.SubregionBuildingPadList[i].TopographySurface != null) {
                                    elementIdList.Add(TempSurface.SubregionBuildingPadList[i].TopographySurface.Id);
                                    if (TempSurface.SubregionBuildingPadList[i].TopographySurfaceType == TopographySurfaceType.Subregion) {
                                        tempSurfaceList.Add(TempSurface.SubregionBuildingPadList[i]);
                                    }
                                }
                                else if (TempSurface.SubregionBuildingPadList[i].BuildingPad != null) {
                                    elementIdList.Add(TempSurface.SubregionBuildingPadList[i].BuildingPad.Id);
                                }
                            }
                        }
                        List<KeyValuePair<FamilyInstance, TopographySurfaceContainer>> PlantMixGenericModelList =
                            TopographySurfaceManagement.FindPlantMixGenericModelList(m_Document, tempSurfaceList);

                        List<ElementId> arrayedElementIdList = null;
                        try {
                            arrayedElementIdList = LinearArray.ArrayElementsWithoutAssociation(m_Document, m_Document.ActiveView,
                                elementIdList.ToArray(), 2, MoveAdjustmentPoint.XY, ArrayAnchorMember.Second).ToList<ElementId>();
                        }
                        catch (Exception arrayException) {
                            // Only these two exception types stop the method with an error message
                            // and false. Any other exception is caught and ignored, which leaves
                            // arrayedElementIdList null.
                            if (arrayException is AccessViolationException || arrayException is InvalidOperationException) {
                                BarForm.SetMaxValue();
                                System.Threading.Thread.Sleep(300); // pause so user can see that all progress items completed
                                BarForm.Close();
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("SubregionBuildingPadBoundaryErrorMessage"),
                                    EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                return false;
                            }
                        }
                        ElementTransformUtils.MoveElement(m_Document, m_ProposedSurface.TopographySurface.Id,
                            new XYZ(-MoveAdjustmentPoint.x, -MoveAdjustmentPoint.y, 0.0));

                        if (SubregionGradePointList.Count > 0) {
                            m_ProposedSurface.TopographySurface.AddPoints(SubregionGradePointList);
                        }
                        List<TopographySurfaceContainer> NewSurfaceList = null;
                        // New surface containers are found among the arrayed elements, the plant
                        // mix models are linked to them, and they join the proposed surface's
                        // list.
                        NewSurfaceList = TopographySurfaceManagement.FindNewTopographySurfaceContainers(m_Document, arrayedElementIdList);
                        TopographySurfaceManagement.UpdatePlantMixGenericModelList(PlantMixGenericModelList, NewSurfaceList);
                        if ((NewSurfaceList != null) && (NewSurfaceList.Count > 0)) {
                            m_ProposedSurface.SubregionBuildingPadList.AddRange(NewSurfaceList);
                        }
                    }
                    BarForm.UpdateProgressBar(3);
                    TempSurface = m_ProposedSurface;
                    // When the outer components were rebuilt, the placement instance is pointed at
                    // the proposed surface's unique ID.
                    if (bRebuildOuterSiteComponent && (m_TopoPlacementFamilyInstance != null)) {
                        IDParameter = m_TopoPlacementFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                        if ((IDParameter != null) && (!IDParameter.IsReadOnly)) {
                            IDParameter.Set(m_ProposedSurface.TopographySurface.UniqueId);
                        }
                    }
                    // Curbs still pointing at the old parent surface ID are pointed at the
                    // proposed surface instead.
                    if (m_CurrentFamilyType == IxnelixID.Curb && strParentToposurfaceID != string.Empty) {
                        IxnelixID CurrentLocateType = IxnelixID.Curb;
                        for (int i = 0; i < m_AllSiteComponentList.Count; i++) {
                            ElementSet FamilyInstanceSet = m_AllSiteComponentList[i].GetFamilyInstanceElementSet();
                            if ((FamilyInstanceSet == null) || (FamilyInstanceSet.Size == 0)) {
                                continue;
                            }
                            InputFamInstance = m_AllSiteComponentList[i].GetFirstExistingFamilyInstance();
                            if (InputFamInstance != null) {
                                IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                                if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                    foreach (int Value in Enum.GetValues(typeof(IxnelixID))) {
                                        if (string.Compare(IDParameter.AsString(), Value.ToString("000"), true) == 0) {
                                            CurrentLocateType = (IxnelixID)Enum.ToObject(typeof(IxnelixID), Value);
                                            break;
                                        }
                                    }
                                    if (CurrentLocateType == IxnelixID.Curb) {
                                        foreach (Element CurrentFamilyInstance in FamilyInstanceSet) {
                                            IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.ParentSurfaceIDFamilyParameter);
                                            if ((IDParameter != null) && (!IDParameter.IsReadOnly) && (string.Compare(strParentToposurfaceID,
                                                IDParameter.AsString(), true) == 0)) {
                                                IDParameter.Set(m_ProposedSurface.TopographySurface.UniqueId);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                BarForm.SetMaxValue();
                System.Threading.Thread.Sleep(300); // pause so user can see that all progress items completed
                BarForm.Close();
                
                //process the parking lot curbs that are attached to toposurface boundaries
                if (m_ParkingLotCurbSiteCompList != null) {
                    // Attached parking lot curbs are rebuilt against the boundary surface returned
                    // when the picked chain was redrawn, and their points are collected into
                    // ParkingLotFinalPoints. A curb without a proposed leg is removed from the
                    // list and skipped.
                    for (int i = 0; i < m_ParkingLotCurbSiteCompList.Count; i++) {
                        ElementSet FamilyInstanceSet = m_ParkingLotCurbSiteCompList[i].GetFamilyInstanceElementSet();
                        if ((FamilyInstanceSet == null) || (FamilyInstanceSet.Size == 0)) {
                            continue;
                        }
                        InputFamInstance = m_ParkingLotCurbSiteCompList[i].GetFirstExistingFamilyInstance();
                        // Same settings reading as in the main loop, but without the retaining
                        // wall override and without the read-only check on UseRightSide.
                        if (InputFamInstance.Symbol != null) {
                            _SitePlacementSettings.PlacementSymbol = InputFamInstance.Symbol;
                            IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.ProjectInnerSlopesFamilyParameter);
                            if (IDParameter != null) {
                                _SitePlacementSettings.ProjectInnerSlopes = IDParameter.AsInteger();
                            }
                            IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.SiteComponentNameFamilyParameter);
                            if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                _SitePlacementSettings.Name = IDParameter.AsString();
                            }
                            IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                            if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                foreach (int Value in Enum.GetValues(typeof(IxnelixID))) {
                                    if (string.Compare(IDParameter.AsString(), Value.ToString("000"), true) == 0) {
                                        _SitePlacementSettings.LocateType = (IxnelixID)Enum.ToObject(typeof(IxnelixID), Value);
                                        break;
                                    }
                                }
                            }
                            IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.ElevationFamilyParameter);
                            if (IDParameter != null) {
                                _SitePlacementSettings.Elevation = IDParameter.AsDouble();
                            }
                            IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.SiteComponentIsRelativeElevationParameter);
                            if (IDParameter != null) {
                                _SitePlacementSettings.IsRelativeElevation = false;
                                int nSetting = IDParameter.AsInteger();
                                if (nSetting == 1) {
                                    _SitePlacementSettings.IsRelativeElevation = true;
                                }
                            }
                            _SitePlacementSettings.Type = RevitUtility.FindFamilyTypeSymbol(m_Document, InputFamInstance, _SitePlacementSettings.LocateType);
                            IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.UseRightSideGenericFamilyParameter);
                            if (IDParameter != null) {
                                if (IDParameter.AsInteger() == 1) {
                                    _SitePlacementSettings.UseRightSide = true;
                                }
                                else {
                                    _SitePlacementSettings.UseRightSide = false;
                                }
                            }
                            foreach (Element CurrentFamilyInstance in FamilyInstanceSet) {
                                IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.PrimaryFormIDFamilyParameter);
                                if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                    _SitePlacementSettings.LoftFormID = IDParameter.AsString();
                                }
                                IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.AdditionalFormIDFamilyParameter);
                                if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                    _SitePlacementSettings.AdditionalLoftFormID = IDParameter.AsString();
                                }
                                IDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.IslandSurfaceIdFamilyParameter);
                                if ((IDParameter != null) && (IDParameter.AsString() != string.Empty)) {
                                    _SitePlacementSettings.IslandSurfaceID = IDParameter.AsString();
                                }
                            }
                            IDParameter = InputFamInstance.LookupParameter(SITES.Utilities.RevitParameters.TopoDrawOrderFamilyParameter);
                            if (IDParameter != null) {
                                _SitePlacementSettings.TopoDrawOrder = IDParameter.AsInteger();
                            }
                        }
                        _SitePlacementSettings.Level = m_Document.ActiveView.GenLevel;
                        _SitePlacementSettings.TransactionContainer = m_TransactionContainer;

                        List<Element> OriginalElementList = new List<Element>();
                        bool bOriginalFlag = false;
                        bool bCurbRemoved = false;
                        m_TransactionContainer.BeginTransaction();
                        // The original lines and instances are deleted before the redraw.
                        m_Document.Delete(ElementSetConverter.ToIDList(m_ParkingLotCurbSiteCompList[i].GetOriginalElementSet()));
                        m_Document.Delete(ElementSetConverter.ToIDList(m_ParkingLotCurbSiteCompList[i].GetFamilyInstanceElementSet()));
                        if ((m_ParkingLotCurbSiteCompList[i].ProposedLeg != null) && 
                            (m_ParkingLotCurbSiteCompList[i].ProposedElementSet != null)) {
                            RevitUtility.HideElementsInAllViews(m_Document, m_FamilyInstanceComponentWrapper.ProposedElementSet);
                        }
                        else {
                            m_ParkingLotCurbSiteCompList.RemoveAt(i);
                            bCurbRemoved = true;
                            i--;
                            bModified = true;
                        }
                        if (_SitePlacementSettings.LoftFormID != string.Empty) {
                            DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, _SitePlacementSettings.LoftFormID);
                            if (CurDirectShape != null) {
                                m_Document.Delete(CurDirectShape.Id);
                            }
                            else {
                                FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, _SitePlacementSettings.LoftFormID);
                                if (CurFamilyInstance != null) {
                                    if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                        m_Document.Delete(CurFamilyInstance.Symbol.Family.Id);
                                    }
                                }
                            }
                        }
                        if (_SitePlacementSettings.AdditionalLoftFormID != string.Empty) {
                            DirectShape CurDirectShape = RevitUtility.FindDirectShape(m_Document, _SitePlacementSettings.AdditionalLoftFormID);
                            if (CurDirectShape != null) {
                                m_Document.Delete(CurDirectShape.Id);
                            }
                            else {
                                FamilyInstance CurFamilyInstance = RevitUtility.FindMassFamilyInstance(m_Document, _SitePlacementSettings.AdditionalLoftFormID);
                                if (CurFamilyInstance != null) {
                                    if ((CurFamilyInstance.Symbol != null) && (CurFamilyInstance.Symbol.Family != null)) {
                                        m_Document.Delete(CurFamilyInstance.Symbol.Family.Id);
                                    }
                                }
                            }
                        }
                        if (_SitePlacementSettings.IslandSurfaceID != string.Empty) {
                            TopographySurface CurTopoSurface = TopographySurfaceManagement.FindTopoSurfaceInstance(m_Document, _SitePlacementSettings.IslandSurfaceID);
                            if (CurTopoSurface != null) {
                                m_Document.Delete(CurTopoSurface.Id);
                            }
                        }
                        m_TransactionContainer.EndTransaction();
                        // A removed curb skips the redraw once its IDs are cleared.
                        if (bCurbRemoved) {
                            _SitePlacementSettings.LoftFormID = string.Empty;
                            _SitePlacementSettings.IslandSurfaceID = string.Empty;
                            _SitePlacementSettings.ParkingLotSurfaceID = string.Empty;
                            continue;
                        }
                        if ((m_ParkingLotCurbSiteCompList[i].ProposedLeg != null) && (m_ParkingLotCurbSiteCompList[i].ProposedElementSet != null)) {
                            CurrentLeg = Eps_Leg.CopyLeg(m_ParkingLotCurbSiteCompList[i].ProposedLeg);
                            foreach (Element CurrentElement in m_ParkingLotCurbSiteCompList[i].ProposedElementSet) {
                                OriginalElementList.Add(CurrentElement);
                            }
                            if (m_ParkingLotCurbSiteCompList[i].ProposedFamilySymbol != null) {
                                _SitePlacementSettings.Type = m_ParkingLotCurbSiteCompList[i].ProposedFamilySymbol;
                            }
                            bOriginalFlag = true;
                        }
                        // Same orientation test as for curbs above, but using this curb's own
                        // proposed type.
                        if ((CurrentLeg != null) && CurrentLeg.IsLegClosed()) {
                            double dInnerOffset = 0.0, dOuterOffset = 0.0, dCurbWidth = 0.0, dGutterWidth = 0.0;
                            Parameter SiteParam = m_ParkingLotCurbSiteCompList[i].ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetCurbWidthParameter);
                            if (SiteParam != null) { dCurbWidth = SiteParam.AsDouble(); }
                            SiteParam = m_ParkingLotCurbSiteCompList[i].ProposedFamilySymbol.LookupParameter(
                                SITES.Utilities.RevitParameters.StreetGutterWidthParameter);
                            if (SiteParam != null) { dGutterWidth = SiteParam.AsDouble(); }
                            dOuterOffset = dCurbWidth;
                            dInnerOffset = dGutterWidth;
                            Eps_Leg testLeg = new Eps_Leg();
                            RevitGeometry.OffsetLegList(CurrentLeg, dOuterOffset + dInnerOffset, (int)eSides.OUTSIDE, ref testLeg, true);
                            Eps_Leg testLeg2 = new Eps_Leg();
                            RevitGeometry.OffsetLegList(CurrentLeg, dOuterOffset + dInnerOffset, (int)eSides.INSIDE, ref testLeg2, true);
                            if (RevitGeometry.eplGeoE_CalcLegListLength(testLeg2) < RevitGeometry.eplGeoE_CalcLegListLength(testLeg)) {
                                CurrentLeg = CurrentLeg.Reverse();
                            }
                        }
                        // Rebuilt against BoundaryTopographySurface with no breakline or station
                        // data, adding to ParkingLotFinalPoints.
                        if ((CurrentLeg != null) && (CurrentLeg.LegCount > 0)) {
                            if (!TopographySurfaceManagement.RebuildProposedTopographySurface(m_Document, _SitePlacementSettings,
                                m_dArcPointInterval, CurrentLeg, BoundaryTopographySurface, OriginalElementList,
                                bOriginalFlag, null, null, null, null, null, null, null, ref ParkingLotFinalPoints)) {
                                return false;
                            }
                            CurrentLeg = null;
                        }
                        _SitePlacementSettings.LoftFormID = string.Empty;
                        _SitePlacementSettings.IslandSurfaceID = string.Empty;
                        _SitePlacementSettings.ParkingLotSurfaceID = string.Empty; 
                    }
                    BarForm = new ProgressBarForm(); BarForm.ShowForm(); BarForm.Refresh();
                    BarForm.Message = EPShared.LocalRM.GetString("ProgressBarUpdatingModelMessage");
                    BarForm.MinValue = 0; BarForm.MaxValue = 12;
                    GradePointList.Clear();
                    // The parking lot points become a new toposurface that takes the place of the
                    // boundary surface.
                    for (int i = 0; i < ParkingLotFinalPoints.Count; i++) {
                        GradePointList.Add(ParkingLotFinalPoints[i].XYZ);
                    }
                    BarForm.UpdateProgressBar(1);
                    if (GradePointList.Count > 0) { //only create the parking lot toposurface if we have lines to create it from
                        TopographySurfaceManagement.RemoveDuplicateXY(ref GradePointList);

                        // Creates the replacement surface from the points after XY duplicates are
                        // removed.
                        TopographySurface testTopo = TopographySurface.Create(m_Document, GradePointList);
                        m_Document.Regenerate();
                        BarForm.UpdateProgressBar(7);
                        //assign the new toposurface parameters equal to the ones off of the original toposurface
                        Parameter param = testTopo.get_Parameter(BuiltInParameter.MATERIAL_ID_PARAM);
                        if (param != null) {
                            ElementId materialId = null; int nMaterialID = -1;
                            // For curbs, a stored material ID is used when a material with that ID
                            // exists in the model.
                            if (m_CurrentFamilyType == IxnelixID.Curb && ApplicationUtility.Settings.eplSetE_GetSetting(m_Document.PathName, 
                                "ParkingLotIslandToposurfaceMaterialParameter", ref nMaterialID)) {
                                materialId = new ElementId(nMaterialID);
                                bool bFound = false;
                                FilteredElementCollector MaterialCollector = new FilteredElementCollector(m_Document);
                                IList<Element> MaterialList = MaterialCollector.OfClass(typeof(Material)).OfCategory(
                                    BuiltInCategory.OST_Materials).ToElements();
                                foreach (Element CurElement in MaterialList) {
                                    if (CurElement.Id == materialId) {
                                        bFound = true;
                                        break;
                                    }
                                }
                                if (!bFound) {
                                    nMaterialID = -1;
                                }
                            }
                            // -1 means no stored material applied, so the boundary surface's
                            // material is copied when it has one.
                            if (nMaterialID == -1) {
                                Parameter MaterialParameter = BoundaryTopographySurface.TopographySurface.get_Parameter(BuiltInParameter.MATERIAL_ID_PARAM);
                                if (MaterialParameter != null) {
                                    materialId = MaterialParameter.AsElementId();
                                    nMaterialID = materialId.IntegerValue;
                                }
                            }
                            if (nMaterialID != -1) {
                                param.Set(materialId);
                            }
                        }
                        // The created phase, the demolished phase and the exclude-trees value are
                        // copied when the old surface has them and the new parameter is writable.
                        Parameter PhaseCreatedParameter = BoundaryTopographySurface.TopographySurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
                        if ((PhaseCreatedParameter != null) && (PhaseCreatedParameter.AsElementId() != null) && 
                            (PhaseCreatedParameter.AsElementId() != ElementId.InvalidElementId)) {
                            param = testTopo.get_Parameter(BuiltInParameter.PHASE_CREATED);
                            if ((param != null) && (!param.IsReadOnly)) {
                                ElementId CurPhaseCreated = PhaseCreatedParameter.AsElementId();
                                param.Set(CurPhaseCreated);
                            }
                        }
                        PhaseCreatedParameter = BoundaryTopographySurface.TopographySurface.get_Parameter(BuiltInParameter.PHASE_DEMOLISHED);
                        if ((PhaseCreatedParameter != null) && (PhaseCreatedParameter.AsElementId() != null) &&
                            (PhaseCreatedParameter.AsElementId() != ElementId.InvalidElementId)) {
                            param = testTopo.get_Parameter(BuiltInParameter.PHASE_DEMOLISHED);
                            if ((param != null) && (!param.IsReadOnly)) {
                                ElementId CurPhaseCreated = PhaseCreatedParameter.AsElementId();
                                param.Set(CurPhaseCreated);
                            }
                        }
                        PhaseCreatedParameter = BoundaryTopographySurface.TopographySurface.get_Parameter(BuiltInParameter.TOPOSURFACE_EXCLUDE_TREES);
                        if ((PhaseCreatedParameter != null) && (PhaseCreatedParameter.AsString() != null) && 
                            (PhaseCreatedParameter.AsString() != string.Empty)) {
                            param = testTopo.get_Parameter(BuiltInParameter.TOPOSURFACE_EXCLUDE_TREES);
                            if ((param != null) && (!param.IsReadOnly)) {
                                param.Set(PhaseCreatedParameter.AsString());
                            }
                        }
                        // Instances that point at the old boundary surface are pointed at the new
                        // one before the old surface is deleted.
                        ElementSet ExistingSiteComponentFamilyInstanceSet = m_FamilyInstanceComponentWrapper.GetFamilyInstanceElementSet();
                        if ((ExistingSiteComponentFamilyInstanceSet != null) && (ExistingSiteComponentFamilyInstanceSet.Size > 0)) {
                            foreach (Element CurFamilyInstance in ExistingSiteComponentFamilyInstanceSet) {
                                Parameter InputParameter = CurFamilyInstance.LookupParameter(
                                    SITES.Utilities.RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                                if ((InputParameter != null) && (!InputParameter.IsReadOnly) &&
                                    (string.Compare(InputParameter.AsString(),
                                    ((Element)BoundaryTopographySurface.TopographySurface).UniqueId, true) == 0)) {
                                    InputParameter.Set(testTopo.UniqueId);
                                }
                            }
                        }
                        // The old boundary surface is deleted after its settings and references
                        // have moved to the new one.
                        m_Document.Delete(((Element)BoundaryTopographySurface.TopographySurface).Id);
                        BarForm.UpdateProgressBar(3);
                    }
                    BarForm.SetMaxValue();
                    System.Threading.Thread.Sleep(300); // pause so user can see that all progress items completed
                    BarForm.Close();
                }
            }
            return bRebuildTopoSurface;
        }

        /// <summary>
        /// Finds the family type for a wrapper's first existing instance, based on its locate type.
        /// Returns null when there is no instance, and also when the wrapper already has a proposed
        /// symbol; in that case _bFamilySymbolPresent is left unchanged.
        /// </summary>
        private FamilySymbol SetInitialProposedFamilySymbol(FamilyInstanceComponentWrapper _FamilyInstanceComponentWrapper,
            ref bool _bFamilySymbolPresent) {

            FamilyInstance ExistingInst = _FamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();
            if (ExistingInst == null) {
                return null;
            }
            // A soft terrain is assumed when the locate type is missing or matches no IxnelixID.
            IxnelixID CurrentFamilyType = IxnelixID.SoftTerrain;
            Parameter InputParameter = ExistingInst.LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
            if ((InputParameter != null) && (InputParameter.AsString() != string.Empty)) {
                foreach (int Value in Enum.GetValues(typeof(IxnelixID))) {
                    // The stored locate type is matched against each enum value formatted as three
                    // digits, ignoring case.
                    if (string.Compare(InputParameter.AsString(), Value.ToString("000"), true) == 0) {
                        CurrentFamilyType = (IxnelixID)Enum.ToObject(typeof(IxnelixID), Value);
                        break;
                    }
                }
            }
            FamilySymbol CurrentFamilySymbol = null;
            if (_FamilyInstanceComponentWrapper.ProposedFamilySymbol == null) {
                CurrentFamilySymbol = RevitUtility.FindFamilyTypeSymbol(m_Document, ExistingInst, CurrentFamilyType,
                    ref _bFamilySymbolPresent);
            }
            return CurrentFamilySymbol;
        }
        #endregion
    }
}
