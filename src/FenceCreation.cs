/*
 * Gathers the fence and placement families, plan views and toposurfaces from a Revit document,
 * then places fence family instances along picked points, selected curves or point-based elements.
 * The constructor fills every list at once and, when a needed family is absent, may ask the user
 * whether to load defaults from disk. Run then shows LocateFenceForm again and again. On each
 * pass, ShowDialog opens a named transaction, builds a PlacementSettings from the form and hands
 * the geometry to FenceCommon. After the pass, DisplayUI commits or rolls back that transaction.
 * Every edit goes through the one shared TransactionContainer, and each edit sits inside a
 * BeginTransaction/EndTransaction pair under the outer Start.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using SITES.Utilities;

using View = Autodesk.Revit.DB.View;

namespace DraviLix
{
    /// <summary>
    /// Build it with a document, which loads all list data at once, then call Run to drive the
    /// placement dialog. The read-only properties let LocateFenceForm fill its controls from the
    /// lists built here.
    /// </summary>
    public class FenceCreation
    {
        /// <summary>
        /// The document every collector, placement and delete in this class works on.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// Plan views with an associated level, kept to one per view type and level; built once in
        /// InitializeListData.
        /// </summary>
        private List<View> m_ViewList;
        /// <summary>
        /// Assigned only in DisplayUI. PlaceSingleOnPoint and ShowDialog read the user's choices
        /// from it, so they must run only after DisplayUI has created the form.
        /// </summary>
        private LocateFenceForm m_DisplayForm;
        /// <summary>
        /// A wrapper for every toposurface in the document, built once in InitializeListData.
        /// </summary>
        private List<TopographySurfaceContainer> m_SurfaceList;
        /// <summary>
        /// Fence family symbols grouped by family name; rebuilt from scratch on each call to
        /// PopulateFamilyAndSymbolLists.
        /// </summary>
        private List<FamilyContainer> m_FamilyList;
        /// <summary>
        /// Categories searched for fence symbols; the constructor adds only the generic model
        /// category.
        /// </summary>
        private List<BuiltInCategory> m_CategoryList;
        /// <summary>
        /// Shared by every transaction call in this class and passed into each PlacementSettings,
        /// so FenceCommon edits run under the same transaction that DisplayUI commits or rolls
        /// back.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        /// <summary>
        /// The first symbol tagged as a placement family, or one taken from a freshly loaded
        /// placement family; stays null if neither exists, and is passed on as-is in
        /// PlacementSettings.
        /// </summary>
        private FamilySymbol m_PlacementSymbol;

        /// <summary>
        /// Runs InitializeListData at the end, so constructing this class can show a warning dialog
        /// and load families before Run is ever called.
        /// </summary>
        public FenceCreation(Document _CurDocument)
        {
            m_Document = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_ViewList = new List<View>();
            m_SurfaceList = new List<TopographySurfaceContainer>();
            m_FamilyList = new List<FamilyContainer>();
            m_CategoryList = new List<BuiltInCategory>();
            // Only generic model symbols are searched for fence families; adding a category here
            // widens the search, though symbols are grouped only inside the generic model branch
            // below.
            m_CategoryList.Add(BuiltInCategory.OST_GenericModel);

            InitializeListData();
        }

        /// <summary>
        /// Public refresh that passes false, so it never prompts the user or loads a family; it
        /// only rebuilds the fence groups and looks for the placement symbol again.
        /// </summary>
        public void PopulateFamilyAndSymbolLists()
        {
            PopulateFamilyAndSymbolLists(false);
        }

        /// <summary>
        /// Finds fence symbols and the placement symbol by comparing the identifier parameter's
        /// string value with an enum value formatted as three zero-padded digits; a value of 7, for
        /// example, would have to match "007", ignoring case. When _bCheckForFamily is true and
        /// something is missing, it may load default families. Each family's symbol list is sorted
        /// at the end.
        /// </summary>
        private void PopulateFamilyAndSymbolLists(bool _bCheckForFamily)
        {
            int nFamilyIndex = 0;

            // Cleared first so that repeated calls do not add the same symbols to the groups
            // twice.
            m_FamilyList.Clear();

            Parameter CurLanddCadID = null;
            FamilySymbol CurrentSymbol = null;

            for (int nCount = 0; nCount < m_CategoryList.Count; nCount++)
            {
                //Add all the families that are of Fence type
                FilteredElementCollector Fec = new FilteredElementCollector(m_Document);
                Fec.OfClass(typeof(FamilySymbol)).OfCategory(m_CategoryList.ElementAt(nCount));

                // The where clause assigns CurLanddCadID as a side effect and keeps elements whose
                // identifier parameter exists and matches the fence code. The query is deferred,
                // so it runs only when ToList is called just below.
                IEnumerable<Element> FamilyItr = from CurrentElement in Fec
                                                 where (((CurLanddCadID = CurrentElement.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null)
								                        && string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.Fence).ToString("000"), true) == 0)
								                 select CurrentElement;

                List<Element> CurrentList = FamilyItr.ToList<Element>();
                CurrentSymbol = null;
                // For each symbol found, the parameter is read again and checked again before
                // grouping, and elements that are not FamilySymbols or that have no category are
                // skipped.
                foreach (Element IxnelixElement in CurrentList)
                {
                    CurrentSymbol = IxnelixElement as FamilySymbol;
                    if ((CurrentSymbol != null) && (CurrentSymbol.Category != null))
                    {
                        if (m_CategoryList.ElementAt(nCount) == BuiltInCategory.OST_GenericModel)
                        {
                            CurLanddCadID = CurrentSymbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                            if (CurLanddCadID != null)
                            {
                                if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.Fence).ToString("000"), true) ==0)
                                {
                                    bool bFound = false;
                                    // Groups by family name, ignoring case: a symbol joins the
                                    // first container whose name matches, otherwise a new
                                    // container is appended. Two symbols of the family "Picket"
                                    // and one of "Rail" end up as two containers holding two
                                    // symbols and one symbol.
                                    for (nFamilyIndex = 0; nFamilyIndex < m_FamilyList.Count; nFamilyIndex++)
                                    {
                                        if (String.Compare(m_FamilyList[nFamilyIndex].FamilyName, CurrentSymbol.Family.Name, true) == 0)
                                        {
                                            m_FamilyList[nFamilyIndex].FamilySymbolList.Add(CurrentSymbol);
                                            bFound = true;
                                            break;
                                        }
                                    }
                                    if (!bFound)
                                    {
                                        FamilyContainer Container = new FamilyContainer(CurrentSymbol.Family.Name);
                                        Container.FamilySymbolList.Add(CurrentSymbol);
                                        m_FamilyList.Add(Container);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The same query pattern is run again with the placement code; only the first matching
            // symbol is kept.
            bool bHasPlacement = true;
            FilteredElementCollector Fec1 = new FilteredElementCollector(m_Document);
            Fec1.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel);
            CurLanddCadID = null;
            IEnumerable<Element> FamilyItr1 = from CurrentElement in Fec1
                                              where (((CurLanddCadID = CurrentElement.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null)
								                        && string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
								              select CurrentElement;

            List<Element> CurrentList1 = FamilyItr1.ToList<Element>();
            bHasPlacement = false;
            CurrentSymbol = null;
            foreach (Element IxnelixElement in CurrentList1)
            {
                CurrentSymbol = IxnelixElement as FamilySymbol;
                if ((CurrentSymbol != null) && (CurrentSymbol.Category != null))
                {
                    CurLanddCadID = CurrentSymbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                    if (CurLanddCadID != null)
                    {
                        if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
                        {
                            m_PlacementSymbol = CurrentSymbol;
                            bHasPlacement = true;
                            break;
                        }
                    }
                }
            }

            string strFilePath = string.Empty;
            // Prompting happens only on the startup path, and only when no fence family was found
            // or no placement symbol exists.
            if (_bCheckForFamily)
            {
                if ((m_FamilyList.Count == 0) || (bHasPlacement == false))
                {
                    List<string> OptionsList = new List<string>();
                    OptionsList.Add(EPShared.LocalRM.GetString("LoadDefaultFamilyOption"));
                    OptionsList.Add(EPShared.LocalRM.GetString("ContinueWOLoadFamilyOption"));
                    WarningOptionsForm DisplayWarning = new WarningOptionsForm(m_Document.PathName, "LocateFence", EPShared.LocalRM.GetString("FenceFamilyNotLoadedMessage"), OptionsList);
                    DisplayWarning.ShowDialog();
                    // Loading goes ahead only if the dialog closed with OK and the chosen option
                    // equals the localized load-default text, compared without case; any other
                    // outcome leaves the lists as they are.
                    if ((DisplayWarning.DialogResult == DialogResult.OK) && (string.Compare(DisplayWarning.WarningOption, EPShared.LocalRM.GetString("LoadDefaultFamilyOption"), true) == 0))
                    {
                        Family TempFamily = null;
                        // The fence family file is looked up by folder and file name; if it is not
                        // found, nothing is loaded and no transaction is started.
                        if (RevitUtility.GetFullFamilyFilenameIfExist("Fence", "Picket Fence.rfa", ref strFilePath))
                        {
                            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadFenceFamilyTransaction") + Path.GetFileName(strFilePath));
                            RevitUtility.LoadFamily(m_Document, strFilePath, out TempFamily, true, ref m_TransactionContainer);
                            m_TransactionContainer.Commit();
                            // Each symbol of the loaded family is merged into m_FamilyList using
                            // the same case-insensitive name grouping as above, so the UI can
                            // offer it right away.
                            if (TempFamily != null)
                            {
                                ICollection<ElementId> SymbolIDList = TempFamily.GetFamilySymbolIds();
                                if (SymbolIDList != null)
                                {
                                    foreach (ElementId CurSymbolID in SymbolIDList)
                                    {
                                        FamilySymbol NewFamilySymbol = m_Document.GetElement(CurSymbolID) as FamilySymbol;
                                        bool bFound = false;
                                        for (nFamilyIndex = 0; nFamilyIndex < m_FamilyList.Count; nFamilyIndex++)
                                        {
                                            if (String.Compare(m_FamilyList[nFamilyIndex].FamilyName, NewFamilySymbol.Family.Name, true) == 0)
                                            {
                                                m_FamilyList[nFamilyIndex].FamilySymbolList.Add(NewFamilySymbol);
                                                bFound = true;
                                                break;
                                            }
                                        }
                                        if (!bFound)
                                        {
                                            FamilyContainer Container = new FamilyContainer(NewFamilySymbol.Family.Name);
                                            Container.FamilySymbolList.Add(NewFamilySymbol);
                                            m_FamilyList.Add(Container);
                                        }
                                    }
                                }
                            }
                        }
                        
                        // The placement family is loaded only when no placement symbol was found
                        // earlier, even if the fence family was loaded in this same step.
                        if ((bHasPlacement == false) && (RevitUtility.GetFullFamilyFilenameIfExist("LC Placement.rfa", ref strFilePath)))
                        {
                            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocatePlacementFamilyTransaction") + Path.GetFileName(strFilePath));
                            RevitUtility.LoadFamily(m_Document, strFilePath, out TempFamily, true, ref m_TransactionContainer);
                            m_TransactionContainer.Commit();
                            if (TempFamily != null)
                            {
                                ICollection<ElementId> SymbolIDList = TempFamily.GetFamilySymbolIds();
                                if (SymbolIDList != null)
                                {
                                    foreach (ElementId CurSymbolID in SymbolIDList)
                                    {
                                        // Takes the first symbol ID the family returns and stops;
                                        // no other symbol of that family is considered.
                                        m_PlacementSymbol = m_Document.GetElement(CurSymbolID) as FamilySymbol;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Sorting runs on every call, so each container's symbols follow FamilySymbolComparer
            // order whether they were found or freshly loaded.
            FamilySymbolComparer Comparer = new FamilySymbolComparer();
            for (nFamilyIndex = 0; nFamilyIndex < m_FamilyList.Count; nFamilyIndex++)
            {
                m_FamilyList[nFamilyIndex].FamilySymbolList.Sort(Comparer);
            }
        }

        /// <summary>
        /// Fills all three lists once: families through the prompting path first, then plan views,
        /// then toposurfaces.
        /// </summary>
        private void InitializeListData()
        {
            PopulateFamilyAndSymbolLists(true);

            FilteredElementCollector Fec = new FilteredElementCollector(m_Document);
            // Collects every View element; templates and views of other types are filtered out
            // below.
            IList<Element> ViewList = Fec.OfClass(typeof(View)).ToElements();
            foreach (Element CurrentView in ViewList)
            {
                View CurrentQuery = CurrentView as View;
                // Views without a GenLevel are skipped, which also keeps the UniqueId comparison
                // below from dereferencing a null level.
                if ((CurrentQuery.GenLevel != null) && !m_ViewList.Contains(CurrentQuery))
                {
                    if ((CurrentQuery.ViewType == ViewType.FloorPlan) || (CurrentQuery.ViewType == ViewType.EngineeringPlan) || (CurrentQuery.ViewType == ViewType.AreaPlan))
                    {
                        // A plan view whose name equals the localized site string, ignoring case,
                        // is left out of the list.
                        if (!(string.Compare(CurrentQuery.Name, EPShared.LocalRM.GetString("SiteString"), true) == 0))
                        {
                            bool bWasFound = false;
                            // Keeps the first view found for each pair of view type and level. Two
                            // floor plans on Level 1 give one entry, while a floor plan and an
                            // area plan on Level 1 give two.
                            for (int nCount = 0; nCount < m_ViewList.Count; nCount++)
                            {
                                if (m_ViewList[nCount].ViewType == CurrentQuery.ViewType)
                                {
                                    if (string.Compare(m_ViewList[nCount].GenLevel.UniqueId, CurrentQuery.GenLevel.UniqueId, true) == 0)
                                    {
                                        bWasFound = true;
                                        break;
                                    }
                                }
                            }
                            if (!bWasFound)
                            {
                                m_ViewList.Add(CurrentQuery);
                            }
                        }
                    }
                }
            }

            Fec = new FilteredElementCollector(m_Document);
            // Every toposurface in the topography category is wrapped with the application object;
            // the wrappers are later used to find which surface contains a point.
            IList<Element> SurfaceList = Fec.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();
            foreach (Element CurElement in SurfaceList)
            {
                TopographySurface TopoElement = CurElement as TopographySurface;
                m_SurfaceList.Add(new TopographySurfaceContainer(m_Document.Application, TopoElement));
            }
        }

        /// <summary>
        /// Places one fence instance at the XY of originPoint, on the surface from _SurfaceList
        /// that contains the point and on the form's level, using the form's chosen type. An empty
        /// list is passed straight to GetSurfaceContainingPoint. Runs inside the outer transaction
        /// that ShowDialog started.
        /// </summary>
        FamilyInstance PlaceSingleOnPoint(Eps_Point originPoint, List<TopographySurfaceContainer> _SurfaceList)
        {
            m_TransactionContainer.BeginTransaction();
            FamilyInstance NewFamilyInstance = RevitUtility.NewFamilyInstance(m_Document, originPoint.XY,
                                                            m_DisplayForm.Type,
                                                            RevitUtility.GetSurfaceContainingPoint(originPoint, _SurfaceList),
                                                            m_DisplayForm.Level,
                                                            StructuralType.NonStructural,ref m_TransactionContainer);
            

            // Height and span are written only when they are non-zero, so a zero leaves the
            // family's own default; negative values pass this test and are written too.
            if (Math.Abs(m_DisplayForm.FenceHeight) > 0)
            {
                Parameter ParamFenceHeight = NewFamilyInstance.LookupParameter(RevitParameters.FenceFamilyHeightParameter);
                if (ParamFenceHeight != null)
                    ParamFenceHeight.Set(m_DisplayForm.FenceHeight);
            }
            if (Math.Abs(m_DisplayForm.FenceSpan) > 0)
            {
                Parameter ParamFenceSpan = NewFamilyInstance.LookupParameter(RevitParameters.FenceFamilySpanParameter);
                if (ParamFenceSpan != null)
                    ParamFenceSpan.Set(m_DisplayForm.FenceSpan);
            }

            // Both panels are switched on with the integer 1 only when both parameters exist; if
            // either is missing, neither is set.
            Parameter RPanel = NewFamilyInstance.LookupParameter(RevitParameters.FenceRightVisiability);
            Parameter LPanel = NewFamilyInstance.LookupParameter(RevitParameters.FenceLeftVisiability);
            if (RPanel != null && LPanel != null)
            {
                RPanel.Set(Convert.ToInt32(true));
                LPanel.Set(Convert.ToInt32(true));
            }
            m_TransactionContainer.EndTransaction();
            return NewFamilyInstance;
        }

        //  Start function to run
        public void Run()
        {
            // The return value of DisplayUI is discarded; Run only starts the placement loop.
            DisplayUI();
        }

        #region Display UI
        /// <summary>
        /// Keeps reopening the same form until the user closes it with anything but OK. Each pass
        /// ends by committing or rolling back the transaction that ShowDialog started, and the
        /// result of the last pass is returned.
        /// </summary>
        private bool DisplayUI()
        {

            bool bSuccessfulPlacement = false;

            // An empty family list only triggers a warning; the form still opens afterwards.
            if (m_FamilyList.Count <= 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoFamiliesGenericMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
            }

            DialogResult result = DialogResult.OK;
            // The form is created once, stored in m_DisplayForm and disposed when the loop ends,
            // so its settings carry over from one pass to the next.
            using (LocateFenceForm displayForm = m_DisplayForm = new LocateFenceForm(this))
            {
                while (result == DialogResult.OK)
                {
                    // A successful pass commits everything FenceCommon and this class did under
                    // the outer transaction; a failed or cancelled pass rolls it back, so no
                    // partial fence is left in the model.
                    bSuccessfulPlacement = ShowDialog(ref result);
                    if (bSuccessfulPlacement)
                        m_TransactionContainer.Commit();
                    else
                        m_TransactionContainer.Rollback();
                }
            }
            return bSuccessfulPlacement;

        }
        //  if the cancel button is pressed
        //  this function prevents any changes to the model
        private bool ShowDialog(ref DialogResult _DialogResult)
        {
            // Shows the form modally and copies its result out through the ref parameter;
            // DisplayUI uses that result to decide whether to loop again.
            m_DisplayForm.ShowDialog();
            _DialogResult = m_DisplayForm.DialogResult;
            if (_DialogResult != DialogResult.OK)
                return false;

            // The surface list holds only the surface picked in the form; when PickToposurface is
            // off, an empty list goes into PlacementSettings.
            List<TopographySurfaceContainer> pickSurfaceList = new List<TopographySurfaceContainer>();
            if (m_DisplayForm.PickToposurface)
            {
                pickSurfaceList.Add(m_DisplayForm.Surface);
            }
            // Freezes the form's current values for this pass. Fence span is passed in two
            // separate argument positions, and the placement symbol and shared transaction
            // container go along so FenceCommon can place and edit under the same transaction.
            PlacementSettings CurrentSetting = new PlacementSettings(LocateType.Fence,
                        PlacementType.HedgeRowCenter,
                        m_DisplayForm.DeleteExistingChecked,
                        m_DisplayForm.ExistingElementChecked,
                        false,
                        m_DisplayForm.Level,
                        m_DisplayForm.View,
                        m_DisplayForm.Type,
                        pickSurfaceList,
                        m_DisplayForm.SetbackSpacing,
                        m_DisplayForm.FenceHeight,
                        0.0,
                        m_DisplayForm.FenceSpan,
                        0.0,
                        m_DisplayForm.FenceSpan,
                        0.0,
                        m_DisplayForm.StartingDistance,
                        m_PlacementSymbol,
                        m_TransactionContainer);
            //Initialize variables
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocateFenceTransaction"));

            // Filled only in the existing-element branch, by the selection call below.
            ElementSet PickList = null;
            string warningMessageString = string.Empty;
            // With the existing-element box unchecked, the user draws the fence path by picking
            // points in the project.
            if (m_DisplayForm.ExistingElementChecked == false)
            {
                warningMessageString = EPShared.LocalRM.GetString("PickStartPointPrompt");

                ElementSet TempElementSet = new ElementSet();
                List<ModelCurve> TempCurveList = new List<ModelCurve>();

                Eps_Leg PolyLeg = null;
                Eps_Leg TempLeg = null;
                Eps_Point TempPt = null;
                Eps_Point OldPoint = null;

                bool bKeepPicking = true;
                // The loop ends when the point pick returns false or, in segment mode, after the
                // first segment is drawn. Picking A, B and C and then ending the pick gives the
                // legs A–B and B–C.
                while (bKeepPicking)
                {
                    bKeepPicking = RevitUtility.GetPointFromProject(m_Document, warningMessageString, ref TempPt, false);
                    if (bKeepPicking)
                    {
                        // The first point only sets OldPoint and switches the prompt; every later
                        // point closes a leg from the previous point to the new one.
                        if (OldPoint != null)
                        {
                            TempLeg = new Eps_Leg();
                            TempLeg.Line = new Eps_Line();
                            TempLeg.Line.StartPnt = OldPoint;
                            TempLeg.Line.EndPnt = TempPt;

                            // Legs are chained in pick order, with each new single leg hung off
                            // the current Last of the chain.
                            if (PolyLeg == null)
                                PolyLeg = Eps_Leg.SingleLeg(TempLeg);
                            else
                                PolyLeg.Last.Next = Eps_Leg.SingleLeg(TempLeg);

                            // A temporary model curve is drawn for each leg so the user can see
                            // the path while picking; these curves are deleted after placement.
                            m_TransactionContainer.BeginTransaction();
                            TempCurveList.Add(RevitUtility.NewModelCurve(m_Document, TempLeg.Line));
                            m_TransactionContainer.EndTransaction();

                            // In segment mode, one leg (two picks) ends the picking.
                            if (m_DisplayForm.SegmentChecked)
                                bKeepPicking = false;
                        }
                        else
                        {
                            warningMessageString = EPShared.LocalRM.GetString("PickEndPointPrompt");
                        }
                        OldPoint = TempPt;
                    }
                    // Regenerating on every pass, including the last one, makes the newly drawn
                    // temporary curve visible before the next pick.
                    m_Document.Regenerate();
                }
                // The temporary curves are gathered into an ElementSet so they can be deleted in a
                // single call.
                for (int i = 0; i < TempCurveList.Count; i++)
                {
                    TempElementSet.Insert(TempCurveList[i]);
                }

                // With fewer than two picked points there is no leg; nothing is placed and the
                // method still returns true.
                bool bPlaceRet = true;
                if (PolyLeg != null)
                {
                    bPlaceRet = FenceCommon.PlaceLegList(m_Document, CurrentSetting, PolyLeg);
                }

                // The temporary curves are deleted whatever PlaceLegList returned, inside the
                // outer transaction.
                m_TransactionContainer.BeginTransaction();
                m_Document.Delete(ElementSetConverter.ToIDList(TempElementSet));
                m_TransactionContainer.EndTransaction();
                return bPlaceRet;
            }
            else
            {
                // With the existing-element box checked, the user selects model elements, and the
                // fence follows each element's location curve or sits at its location point.
                warningMessageString = EPShared.LocalRM.GetString("PickObjectMessage");

                //Check to see if model object is valid
                if (RevitUtility.GetElementsFromProject(m_Document, warningMessageString, ref PickList) == false)
                    return false;

                //Check to see if Curve is valid
                foreach (Element CurrentElement in PickList)
                {
                    // Elements without a curve location fall through to the location-point branch
                    // further down.
                    LocationCurve CurrentLocationCurve = CurrentElement.Location as LocationCurve;
                    Curve CurrentCurve = null;
                    if (CurrentLocationCurve != null)
                    {
                        CurrentCurve = CurrentLocationCurve.Curve;
                    }
                    if (CurrentCurve != null)
                    {
                        Eps_Leg LegList = null;
                        // In chain mode, GetLegFromElementList builds a leg list starting from
                        // this element; if it returns null, the code falls back to checking the
                        // curve type.
                        if ((CurrentLocationCurve != null) && m_DisplayForm.ChainChecked)
                        {
                            LegList = RevitGeometry.GetLegFromElementList(null, CurrentElement);
                        }

                        if (LegList != null)
                        {
                            double dTotLength = RevitGeometry.eplGeoE_CalcLegListLength(LegList);
                            // A starting distance greater than the path length is refused with an
                            // error, and the pass returns false so DisplayUI rolls it back. For
                            // example, a 30 ft starting distance on a 25 ft path is refused.
                            if (RevitDefines.GT(m_DisplayForm.StartingDistance, dTotLength))
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                                return false;
                            }
                            // Returns right away with the result of placing the chain, so no other
                            // selected element is processed and the delete-existing step below is
                            // not reached on this path.
                            return FenceCommon.PlaceLegList(m_Document, CurrentSetting, LegList);
                        }
                        else if (CurrentCurve is Arc)
                        {
                            // The same starting-distance check is made against the arc's own
                            // length.
                            if (RevitDefines.GT(m_DisplayForm.StartingDistance, CurrentCurve.Length))
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                                return false;
                            }
                            Arc originalArc = (Arc)CurrentCurve;
                            Eps_Arc TempArc = new Eps_Arc(originalArc);
                            // EvaluateArc receives the fence span and may change TempArc; a false
                            // result ends the pass, which is then rolled back.
                            if (RevitUtility.EvaluateArc(m_Document, m_TransactionContainer, m_DisplayForm.FenceSpan, ref TempArc) == false)
                                return false;

                            // The direction chosen during evaluation is copied into the settings
                            // so placement follows it.
                            CurrentSetting.IsReverse = TempArc.IsReverse;
                            // A setback of zero (checked with RevitDefines.EQ) places the fence on
                            // the arc itself; otherwise the user picks one of two offset arcs.
                            if (RevitDefines.EQ(m_DisplayForm.SetbackSpacing, 0.0))
                            {
                                FenceCommon.PlaceCenterRowOnArc(m_Document, CurrentSetting, CurrentElement, TempArc);
                            }
                            else
                            {
                                // Side 1 and side 2 offset arcs are built at the setback distance;
                                // which side counts as 1 or 2 is decided by ConstructOffsetArc.
                                Eps_Arc arcSide1 = new Eps_Arc();
                                EPShared.eplGeoE_ConstructOffsetArc(TempArc, m_DisplayForm.SetbackSpacing, 1, ref arcSide1);
                                Eps_Arc arcSide2 = new Eps_Arc();
                                EPShared.eplGeoE_ConstructOffsetArc(TempArc, m_DisplayForm.SetbackSpacing, 2, ref arcSide2);

                                ElementSet MyList = new ElementSet();
                                // Only offsets with a positive radius are drawn as temporary
                                // preview curves.
                                if (arcSide1.Radius > 0.0)
                                {
                                    m_TransactionContainer.BeginTransaction();
                                    ModelCurve newArc1 = RevitUtility.NewModelCurve(m_Document, arcSide1);
                                    m_TransactionContainer.EndTransaction();
                                    MyList.Insert(newArc1);
                                }
                                if (arcSide2.Radius > 0.0)
                                {
                                    m_TransactionContainer.BeginTransaction();
                                    ModelCurve newArc2 = RevitUtility.NewModelCurve(m_Document, arcSide2);
                                    m_TransactionContainer.EndTransaction();
                                    MyList.Insert(newArc2);
                                }

                                // The user picks a side against the original arc; bUseRightSide
                                // comes back set through the ref parameter.
                                bool bUseRightSide = true;
                                bool bIsFirstSide = RevitUtility.PickSideArc(m_Document, TempArc, ref bUseRightSide);

                                //Delete any residual
                                m_TransactionContainer.BeginTransaction();
                                // The preview arcs are deleted before the pick result is checked,
                                // so they are removed even when the pick is abandoned.
                                m_Document.Delete(ElementSetConverter.ToIDList(MyList));
                                m_TransactionContainer.EndTransaction();
                                if (bIsFirstSide == false)
                                    return false;

                                CurrentSetting.UseRightSide = bUseRightSide;

                                // The right side maps to side 1 and the left side to side 2,
                                // matching the offset arguments given above.
                                if (bUseRightSide)
                                {
                                    FenceCommon.PlaceCenterRowOnArc(m_Document, CurrentSetting, CurrentElement, arcSide1);
                                }
                                else
                                {
                                    FenceCommon.PlaceCenterRowOnArc(m_Document, CurrentSetting, CurrentElement, arcSide2);
                                }
                            }
                        }
                        else if (CurrentCurve is Line)
                        {
                            // The same starting-distance check is made against the line's length.
                            if (RevitDefines.GT(m_DisplayForm.StartingDistance, CurrentCurve.Length))
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                                return false;
                            }
                            Eps_Line TempLine = new Eps_Line();

                            // End 0 becomes the start and end 1 the end; EvaluateLine may then
                            // reverse the line, which is recorded in IsReverse.
                            TempLine.StartPnt = new Eps_Point(CurrentCurve.GetEndPoint(0));
                            TempLine.EndPnt = new Eps_Point(CurrentCurve.GetEndPoint(1));

                            if (RevitUtility.EvaluateLine(m_Document, m_TransactionContainer, m_DisplayForm.FenceSpan, ref TempLine) == false)
                                return false;

                            CurrentSetting.IsReverse = TempLine.IsReverse;
                            // Here the setback is compared with an exact == 0, while the arc
                            // branch uses RevitDefines.EQ.
                            if (m_DisplayForm.SetbackSpacing == 0)
                            {
                                FenceCommon.PlaceCenterRowOnLine(m_Document, CurrentSetting, CurrentElement, TempLine);
                            }
                            else
                            {
                                // Both offset lines are always drawn as previews, with no length
                                // or radius test as in the arc branch.
                                Eps_Line lineSide1 = new Eps_Line();
                                EPShared.eplGeoE_ConstructOffsetLine(TempLine, m_DisplayForm.SetbackSpacing, 1, ref lineSide1);
                                Eps_Line lineSide2 = new Eps_Line();
                                EPShared.eplGeoE_ConstructOffsetLine(TempLine, m_DisplayForm.SetbackSpacing, 2, ref lineSide2);

                                m_TransactionContainer.BeginTransaction();
                                ModelCurve newLine1 = RevitUtility.NewModelCurve(m_Document, lineSide1);
                                ModelCurve newLine2 = RevitUtility.NewModelCurve(m_Document, lineSide2);
                                m_TransactionContainer.EndTransaction();
                                // Regenerating makes the two preview lines visible before the user
                                // is asked to pick a side.
                                m_Document.Regenerate();

                                bool bUseRightSide = true;
                                // The user picks a side against the original line; the preview
                                // lines are deleted next, whatever the result.
                                bool bIsFirstSide = RevitUtility.PickSideLine(m_Document, TempLine, ref bUseRightSide);

                                ElementSet MyList = new ElementSet();
                                MyList.Insert(newLine1);
                                MyList.Insert(newLine2);

                                //Delete any residual
                                m_TransactionContainer.BeginTransaction();
                                m_Document.Delete(ElementSetConverter.ToIDList(MyList));
                                m_TransactionContainer.EndTransaction();
                                if (bIsFirstSide == false)
                                    return false;

                                CurrentSetting.UseRightSide = bUseRightSide;
                                // The right side maps to side 1 and the left side to side 2, as in
                                // the arc branch.
                                if (bUseRightSide)
                                {
                                    FenceCommon.PlaceCenterRowOnLine(m_Document, CurrentSetting, CurrentElement, lineSide1);
                                }
                                else
                                {
                                    FenceCommon.PlaceCenterRowOnLine(m_Document, CurrentSetting, CurrentElement, lineSide2);
                                }
                            }
                        }
                        else if ((CurrentCurve is Ellipse) || (CurrentCurve is NurbSpline) || (CurrentCurve is HermiteSpline))
                        {
                            //Get points from the list
                            IList<XYZ> PointList = CurrentCurve.Tessellate();
                            // Ellipses and splines are turned into straight legs from their
                            // tessellation points; with one point or none, LegList stays null.
                            int nSize = PointList.Count;
                            if (nSize > 1)
                            {
                                int nCount = 0;
                                Eps_Point OldPoint = new Eps_Point();
                                Eps_Point TempPoint = new Eps_Point();
                                LegList = null;
                                Eps_Leg TempLeg = null;
                                // Every second tessellation point is used. With 5 points, legs
                                // join points 0–2 and 2–4, and the loop stops at nCount 6, so
                                // point 4, the last one, is already covered.
                                for (nCount = 0; nCount < nSize; nCount += 2)
                                {
                                    TempPoint = new Eps_Point(PointList[nCount]);
                                    // Each leg after the first point is tagged with the source
                                    // element, whether it starts the list or is appended to it.
                                    if (nCount > 0)
                                    {
                                        TempLeg = new Eps_Leg();
                                        TempLeg.Line = new Eps_Line();
                                        TempLeg.Line.StartPnt = OldPoint;
                                        TempLeg.Line.EndPnt = TempPoint;
                                        if (LegList == null)
                                        {
                                            LegList = TempLeg;
                                            LegList.Element = CurrentElement;
                                        }
                                        else
                                        {
                                            LegList.Last.Next = TempLeg;
                                            LegList.Last.Element = CurrentElement;
                                        }
                                    }
                                    OldPoint = TempPoint;
                                }
                                // nCount equals nSize only when the point count is even, because
                                // the last point was then skipped. With 4 points, the loop stops
                                // at nCount 4 and this adds a closing leg from point 2 to point 3.
                                if (nCount == nSize)
                                {
                                    TempLeg = new Eps_Leg();
                                    TempLeg.Line = new Eps_Line();
                                    TempLeg.Line.StartPnt = OldPoint;
                                    TempLeg.Line.EndPnt = new Eps_Point(PointList[nSize - 1]);
                                    if (LegList == null)
                                    {
                                        LegList = TempLeg;
                                        LegList.Element = CurrentElement;
                                    }
                                    else
                                    {
                                        LegList.Last.Next = TempLeg;
                                        LegList.Last.Element = CurrentElement;
                                    }
                                }
                            }
                            // Total length of the tessellated legs, used for the same
                            // starting-distance check as the other branches.
                            double dTotLength = RevitGeometry.eplGeoE_CalcLegListLength(LegList);
                            if (RevitDefines.GT(m_DisplayForm.StartingDistance, dTotLength))
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                                return false;
                            }
                            // A failed placement ends the pass; on success the loop goes on to the
                            // delete step and the next selected element.
                            if (FenceCommon.PlaceLegList(m_Document, CurrentSetting, LegList) == false)
                                return false;
                        }
                        else
                        {
                            // Any other curve type ends the whole pass with an error, and
                            // DisplayUI rolls back anything placed earlier in this pass.
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                            return false;
                        }
                        // The source element is deleted only after its fence has been placed,
                        // under the same outer transaction.
                        if (m_DisplayForm.DeleteExistingChecked)
                        {
                            m_TransactionContainer.BeginTransaction();
                            m_Document.Delete(CurrentElement.Id);
                            m_TransactionContainer.EndTransaction();
                        }
                    }
                    else
                    {
                        // Point-based elements get one fence instance at their location, using the
                        // surface list from the settings.
                        LocationPoint locationPoint = CurrentElement.Location as LocationPoint;
                        if (locationPoint != null)
                        {
                            PlaceSingleOnPoint(new Eps_Point(locationPoint.Point), CurrentSetting.SurfaceList);
                            if (m_DisplayForm.DeleteExistingChecked)
                            {
                                m_TransactionContainer.BeginTransaction();
                                m_Document.Delete(CurrentElement.Id);
                                m_TransactionContainer.EndTransaction();
                            }
                        }
                        else
                        {
                            // Elements with neither a curve nor a point location end the pass with
                            // an error, which is then rolled back.
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                            return false;
                        }
                    }
                }
            }
            // Reached after every selected element was handled by the arc, line, spline or point
            // paths without a failure.
            return true;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// A new read-only wrapper over the live view list on each call; it does not copy the list.
        /// </summary>
        public ReadOnlyCollection<View> Views
        {
            get
            {
                return new ReadOnlyCollection<View>(m_ViewList);
            }
        }

        public Document Document
        {
            get
            {
                return m_Document;
            }
        }

        /// <summary>
        /// A read-only wrapper over the live family groups, so a later call to
        /// PopulateFamilyAndSymbolLists shows through an existing wrapper.
        /// </summary>
        public ReadOnlyCollection<FamilyContainer> FamilyList
        {
            get
            {
                return new ReadOnlyCollection<FamilyContainer>(m_FamilyList);
            }
        }
        /// <summary>
        /// A read-only wrapper over the toposurface wrappers built at construction.
        /// </summary>
        public ReadOnlyCollection<TopographySurfaceContainer> SurfaceList
        {
            get
            {
                return new ReadOnlyCollection<TopographySurfaceContainer>(m_SurfaceList);
            }
        }
        /// <summary>
        /// Replacing the container changes which one later passes use, because each pass reads
        /// m_TransactionContainer when it builds its PlacementSettings and when it starts its
        /// transaction.
        /// </summary>
        public TransactionContainer TransactionContainer
        {
            get
            {
                return m_TransactionContainer;
            }
            set
            {
                m_TransactionContainer = value;
            }
        }
        #endregion
    }
}
