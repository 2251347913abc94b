/*
 * Gathers the planting families, planting tags, placement symbol, plan views and topography
 * surfaces of one Revit document. It then runs a loop in which the user fills in a placement
 * dialog and plants are placed either on newly picked points or along selected elements. The
 * constructor does all of the gathering through InitializeListData, which calls
 * PopulateFamilyAndSymbolLists with loading enabled, so every list is ready before Run is called.
 * Run shows the dialog again and again; each confirmed pass opens one named transaction in the
 * shared TransactionContainer, which DisplayUI commits if the pass succeeds and rolls back
 * otherwise. The placement itself goes to PlantCommon helpers through a PlacementSettings object
 * that carries the dialog values, the placement symbol and that same transaction container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Attributes;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using SITES.Utilities;
using System.Xml.Serialization;

namespace DraviLix
{
    /// <summary>
    /// Collects the plant families, tag and placement families and plan views of one document, and
    /// runs the plant placement dialog until the user closes it. All model changes go through the
    /// one TransactionContainer, so each placement run can be committed or rolled back as a
    /// whole.
    /// </summary>
    public class PlantCreation
    {
        //Current Document
        Document m_Document;
        /// <summary>
        /// Plan views, at most one per level: floor, engineering and area plans that have a
        /// generating level, leaving out the view named by the localized site string. Filled once,
        /// in InitializeListData.
        /// </summary>
        List<Autodesk.Revit.DB.View> m_ViewList;
        /// <summary>
        /// The placement dialog. It is created and disposed inside DisplayUI and read by
        /// ShowDialog, so it can only be used while DisplayUI is running.
        /// </summary>
        PlacePlantForm m_DisplayForm;
        /// <summary>
        /// One wrapper per topography surface found at construction, exposed read-only through
        /// SurfaceList.
        /// </summary>
        List<TopographySurfaceContainer> m_SurfaceList;
        /// <summary>
        /// Planting family symbols grouped by family name, one container per family name matched
        /// ignoring case. Each container's symbols are sorted with FamilySymbolComparer, and the
        /// list is rebuilt from scratch on every PopulateFamilyAndSymbolLists call.
        /// </summary>
        List<FamilyContainer> m_PlantFamilyList;
        /// <summary>
        /// The generic model symbol whose Ixnelix id parameter equals the family-instance-placement
        /// id written with three digits. It stays null if none is found or loaded, and it is passed
        /// into every PlacementSettings.
        /// </summary>
        FamilySymbol m_PlantingPlacementSymbol;
        /// <summary>
        /// Shared by every step that changes the model: family loading, temporary preview curves,
        /// deletions and the placement run itself. It can be replaced through the
        /// TransactionContainer property.
        /// </summary>
        TransactionContainer m_TransactionContainer;
        /// <summary>
        /// Every planting family instance in the document at the last refresh. It is null until
        /// PopulateFamilyAndSymbolLists first runs, which the constructor does.
        /// </summary>
        List<Autodesk.Revit.DB.Element> m_CurrentElementList;

        /// <summary>
        /// Every field is set before InitializeListData runs, because that call starts transactions
        /// on m_TransactionContainer and adds to the lists. Building this object can therefore show
        /// the missing-families prompt and load families into the document.
        /// </summary>
        public PlantCreation(Document _CurDocument)
        {
            m_Document = _CurDocument;
            // Created before any list work because family gathering and default loading both open
            // transactions on it.
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_ViewList = new List<Autodesk.Revit.DB.View>();
            m_SurfaceList = new List<TopographySurfaceContainer>();
            m_PlantFamilyList = new List<FamilyContainer>();
            // Must come last, after every list exists, since it fills m_PlantFamilyList,
            // m_ViewList and m_SurfaceList.
            InitializeListData();
        }

        /// <summary>
        /// Rebuilds the plant family groups, the placement symbol and the instance list from what
        /// the document already holds, without prompting and without loading default families.
        /// </summary>
        public void PopulateFamilyAndSymbolLists()
        {
            PopulateFamilyAndSymbolLists(false);
        }

        /// <summary>
        /// With _bCheckForFamily true, missing plant families, planting tags or placement symbol
        /// bring up a prompt that can load defaults from files located by RevitUtility. With false,
        /// the lists only reflect what is already in the document. m_PlantingPlacementSymbol is
        /// only overwritten when a match is found, so an earlier value survives a refresh that
        /// finds none.
        /// </summary>
        private void PopulateFamilyAndSymbolLists(bool _bCheckForFamily)
        {
            int iCtr = 0;
            Parameter CurLanddCadID;
            // Only the plant groups are cleared here; the view and surface lists are left as they
            // are.
            m_PlantFamilyList.Clear();
            FilteredElementCollector CurSymbolCollector = new FilteredElementCollector(m_Document);
            FilteredElementIterator CurSymbolIterator = CurSymbolCollector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Planting).GetElementIterator();
            // A fresh collector is needed for the instance query because OfClass and OfCategory
            // narrow the collector they are called on, and the previous one is already tied to the
            // symbol iterator.
            CurSymbolCollector = new FilteredElementCollector(m_Document);
            // A snapshot of every placed planting instance, kept in m_CurrentElementList and
            // exposed through CurrentElementList.
            m_CurrentElementList = CurSymbolCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements().ToList();

            // The transaction opened here is rolled back once the symbol pass ends, so nothing
            // done while grouping symbols stays in the model.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("GetFamilyInformationTransaction"));
            Eps_Point CurPnt = new Eps_Point();
            FamilySymbol CurFamSym = null;
            FamilyInstance CurFamInst = null;
            List <Eps_Point> CurPntList = null;
            LocationPoint CurLocPnt = null;
            Eps_Point NewPnt = null;
            CurSymbolIterator.Reset();
            while (CurSymbolIterator.MoveNext())
            {
                CurFamSym = CurSymbolIterator.Current as FamilySymbol;
                if (CurFamSym != null && CurFamSym.Category != null)
                {
                    // The category id is compared with the enum's integer value, since GetHashCode
                    // on an enum returns its underlying value. This repeats the category test on
                    // top of the collector filter.
                    if (CurFamSym.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode())
                    {
                        CurPntList = null;
                        foreach (Autodesk.Revit.DB.Element CurElement in m_CurrentElementList)
                        {
                            CurFamInst = CurElement as FamilyInstance;
                            if (CurFamInst != null && CurFamInst.Symbol != null && CurFamInst.Symbol.Category != null)
                            {
                                if (CurFamInst.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode() && String.Compare(CurFamSym.UniqueId, CurFamInst.Symbol.UniqueId, true) == 0)
                                {
                                    if (CurPntList == null)
                                    {
                                        CurPntList = new List<Eps_Point>();
                                    }
                                    CurLocPnt = CurFamInst.Location as LocationPoint;
                                    NewPnt = new Eps_Point(CurLocPnt.Point);
                                    if (!RevitUtility.IsPointInPointList(NewPnt, CurPntList))
                                    {
                                        CurPntList.Add(NewPnt);
                                    }
                                }
                            }
                        }
                        if (CurPntList != null && CurPntList.Count > 0)
                        {
                            bool bChangeMade = true;
                            while (bChangeMade)
                            {
                                bChangeMade = false;
                                for (int iPntCtr = 0; iPntCtr < CurPntList.Count; iPntCtr++)
                                {
                                    if (EPShared.eplGeoE_ArePntsDuplicates3D(CurPntList[iPntCtr], CurPnt))
                                    {
                                        CurPnt.z += 1.0;
                                        bChangeMade = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // A symbol joins an existing group when the family name matches ignoring
                        // case. For example, symbols of a family named Oak and of one named oak
                        // end up in one container, in iterator order until the sort at the end.
                        bool bFound = false;
                        for (iCtr = 0; iCtr < m_PlantFamilyList.Count; iCtr++)
                        {
                            if (String.Compare(m_PlantFamilyList[iCtr].FamilyName, CurFamSym.Family.Name, true) == 0)
                            {
                                m_PlantFamilyList[iCtr].FamilySymbolList.Add(CurFamSym);
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            FamilyContainer CurContainer = new FamilyContainer(CurFamSym.Family.Name);
                            CurContainer.FamilySymbolList.Add(CurFamSym);
                            m_PlantFamilyList.Add(CurContainer);
                        }
                    }
                }
            }
            // Ends the symbol pass and discards any model edits made inside it.
            m_TransactionContainer.Rollback();
            CurSymbolCollector = new FilteredElementCollector(m_Document);
            CurSymbolIterator = CurSymbolCollector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_PlantingTags).GetElementIterator();
            // Any symbol in the planting tag category counts as the tag family being loaded; the
            // loop stops at the first one.
            bool bFoundLoadGroveTag = false;
            CurSymbolIterator.Reset();
            while (CurSymbolIterator.MoveNext())
            {
                CurFamSym = CurSymbolIterator.Current as FamilySymbol;
                if (CurFamSym != null && CurFamSym.Category != null)
                {
                    if (CurFamSym.Category.Id.IntegerValue == BuiltInCategory.OST_PlantingTags.GetHashCode())
                    {
                        bFoundLoadGroveTag = true;
                        break;
                    }
                }
            }

            bool bFoundLoadPlantingPlacement = true;
            CurSymbolCollector = new FilteredElementCollector(m_Document);
            // A deferred LINQ query over generic model symbols whose Ixnelix id parameter text
            // equals the placement id padded to three digits, compared ignoring case; an id of 5
            // would compare as "005". It only runs when ToList is called below.
            var placementSymbols = from CurrentElement in CurSymbolCollector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel)
                                   let PlacementID = CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter)
                                   where PlacementID != null && string.Compare(PlacementID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0
                                   select CurrentElement;
            bFoundLoadPlantingPlacement = false;
            FamilySymbol CurrentFamilySymbol = null;
            // Takes the first symbol that passes the same parameter test again, stores it as the
            // placement symbol and stops.
            foreach (Autodesk.Revit.DB.Element CurrentElement in placementSymbols.ToList())
            {
                CurrentFamilySymbol = CurrentElement as FamilySymbol;
                if (CurrentFamilySymbol != null && CurrentFamilySymbol.Category != null)
                {
                    CurLanddCadID = CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter);
                    if (CurLanddCadID != null)
                    {
                        if (String.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
                        {
                            m_PlantingPlacementSymbol = CurrentFamilySymbol;
                            bFoundLoadPlantingPlacement = true;
                            break;
                        }
                    }
                }
            }

            string strFullPathFamilyName = String.Empty;
            // Only the constructor path asks for this check; the public overload passes false.
            if (_bCheckForFamily)
            {
                // The prompt appears when any of the three is missing, and the load branch below
                // only loads the ones that are missing.
                if (m_PlantFamilyList.Count == 0 || !bFoundLoadGroveTag || !bFoundLoadPlantingPlacement)
                {
                    List<string> OptionList = new List<string>();
                    OptionList.Add(EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"));
                    OptionList.Add(EPShared.LocalRM.GetString("ContinueWOLoadFamiliesOption"));
                    WarningOptionsForm MyWarningOptionsForm = new WarningOptionsForm(m_Document.PathName, "PlacePlant", EPShared.LocalRM.GetString("PlantingTagFamiliesNotLoadedMessage"),
                        OptionList);
                    MyWarningOptionsForm.ShowDialog();
                    // Loading goes ahead only when the dialog closed with OK and the chosen option
                    // text equals the localized load-defaults option, ignoring case. Any other
                    // choice carries on with whatever the document already has.
                    if (MyWarningOptionsForm.DialogResult == DialogResult.OK && String.Compare(MyWarningOptionsForm.WarningOption, EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"), true) == 0)
                    {
                        Family CurFamily = null;
                        // The default conifer family is only loaded when the document has no
                        // planting symbols at all and the file lookup under Planting/Conifer
                        // succeeds.
                        if (m_PlantFamilyList.Count == 0 && RevitUtility.GetFullFamilyFilenameIfExist("Planting" + Path.DirectorySeparatorChar + "Conifer", "LC Conifers.rfa", ref strFullPathFamilyName))
                        {
                            // Each family load gets its own named transaction, committed right
                            // away and independent of any later placement run.
                            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantFamilyTransaction") + Path.GetFileName(strFullPathFamilyName));
                            RevitUtility.LoadFamily(m_Document, strFullPathFamilyName, out CurFamily, true, ref m_TransactionContainer);
                            m_TransactionContainer.Commit();
                            if (CurFamily != null && CurFamily.GetFamilySymbolIds() != null)
                            {
                                // The symbols of the loaded family are grouped by family name
                                // exactly as in the document pass above, so they join or create a
                                // container.
                                foreach (ElementId CurSymId in CurFamily.GetFamilySymbolIds())
                                {
                                    CurFamSym = m_Document.GetElement(CurSymId) as FamilySymbol;
                                    if (CurFamSym != null)
                                    {
                                        bool bFound = false;
                                        for (iCtr = 0; iCtr < m_PlantFamilyList.Count; iCtr++)
                                        {
                                            if (String.Compare(m_PlantFamilyList[iCtr].FamilyName, CurFamSym.Family.Name, true) == 0)
                                            {
                                                m_PlantFamilyList[iCtr].FamilySymbolList.Add(CurFamSym);
                                                bFound = true;
                                                break;
                                            }
                                        }
                                        if (!bFound)
                                        {
                                            FamilyContainer CurContainer = new FamilyContainer(CurFamSym.Family.Name);
                                            CurContainer.FamilySymbolList.Add(CurFamSym);
                                            m_PlantFamilyList.Add(CurContainer);
                                        }
                                    }
                                }
                            }
                        }
                        // Only the tag family file is loaded here; no tag symbol is kept in a
                        // field.
                        if (!bFoundLoadGroveTag &&  RevitUtility.GetFullFamilyFilenameIfExist("Planting" + Path.DirectorySeparatorChar + "Tags", "LC Plant Tags - Single Line.rfa", ref strFullPathFamilyName))
                        {
                            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantingTagFamilyTransaction") + Path.GetFileName(strFullPathFamilyName));
                            RevitUtility.LoadFamily(m_Document, strFullPathFamilyName, true, ref m_TransactionContainer);
                            m_TransactionContainer.Commit();
                        }
                        // The placement family lookup uses the overload that takes no subfolder.
                        if (!bFoundLoadPlantingPlacement && RevitUtility.GetFullFamilyFilenameIfExist("LC Placement.rfa", ref strFullPathFamilyName))
                        {
                            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocatePlacementFamilyTransaction") + Path.GetFileName(strFullPathFamilyName));
                            RevitUtility.LoadFamily(m_Document, strFullPathFamilyName, out CurFamily, true, ref m_TransactionContainer);
                            m_TransactionContainer.Commit();
                            if (CurFamily != null && CurFamily.GetFamilySymbolIds() != null)
                            {
                                // Only the first symbol id is examined. It becomes the placement
                                // symbol if it resolves to a FamilySymbol; otherwise the previous
                                // value is kept.
                                foreach (ElementId CurSymId in CurFamily.GetFamilySymbolIds())
                                {
                                    CurFamSym = m_Document.GetElement(CurSymId) as FamilySymbol;
                                    if (CurFamSym == null)
                                    {
                                        break;
                                    }
                                    m_PlantingPlacementSymbol = CurFamSym;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // Sorting comes after any default load, so loaded symbols are ordered together with
            // the rest; the order itself comes from FamilySymbolComparer.
            FamilySymbolComparer CurComparer = new FamilySymbolComparer();
            for (iCtr = 0; iCtr < m_PlantFamilyList.Count; iCtr++)
            {
                m_PlantFamilyList[iCtr].FamilySymbolList.Sort(CurComparer);
            }
        }

        //This method will initialize the view list and the family and family symbol lists if there are any present
        private void InitializeListData()
        {
            // Runs first so that the family lists, the placement symbol and any default families
            // exist before the views and surfaces are gathered.
            PopulateFamilyAndSymbolLists(true);

            //Get the view list
            FilteredElementCollector CurViewCollector = new FilteredElementCollector(m_Document);
            // Every View element of the document; the test below keeps only plans that are based
            // on a level.
            IList<Autodesk.Revit.DB.Element> CurElementList = CurViewCollector.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
            foreach (Autodesk.Revit.DB.View CurView in CurElementList)
            {
                if (CurView.GenLevel != null && !m_ViewList.Contains(CurView))
                {
                    // Floor, engineering and area plans qualify, except a view whose name equals
                    // the localized site string, ignoring case.
                    if (((CurView.ViewType == ViewType.FloorPlan) || (CurView.ViewType == ViewType.EngineeringPlan) || (CurView.ViewType == ViewType.AreaPlan)) && 
                        String.Compare(CurView.Name, EPShared.LocalRM.GetString("SiteString"), true) != 0)
                    {
                        // Keeps only the first qualifying view for each level, matched by the
                        // level's UniqueId. A floor plan and an area plan of the same level leave
                        // just the one the collector returned first.
                        bool bFound = false;
                        for (int iCtr = 0; iCtr < m_ViewList.Count; iCtr++)
                        {
                            if (String.Compare(m_ViewList[iCtr].GenLevel.UniqueId, CurView.GenLevel.UniqueId, true) == 0)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            m_ViewList.Add(CurView);
                        }
                    }
                }
            }
            CurViewCollector = new FilteredElementCollector(m_Document);
            // Each topography surface is wrapped together with the application object; what the
            // wrapper computes lives in TopographySurfaceContainer.
            CurElementList = CurViewCollector.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();
            foreach (Autodesk.Revit.DB.Element Elem in CurElementList)
            {
                //Now create a new topography sursface container
                TopographySurface CurSurface = Elem as TopographySurface;
                m_SurfaceList.Add(new TopographySurfaceContainer(m_Document.Application, CurSurface));
            }
        }

        /// <summary>
        /// The public entry point; it drops the boolean returned by DisplayUI.
        /// </summary>
        public void Run()
        {
            DisplayUI();
        }

        /// <summary>
        /// Loops the placement dialog until it closes with anything but OK. A pass that returns
        /// true commits the run's transaction, and one that returns false rolls it back, so a
        /// failed or cancelled placement leaves nothing while earlier successful passes stay
        /// committed. Returns the last pass's result, which is always false, because the loop only
        /// ends on a pass where the dialog was not confirmed.
        /// </summary>
        private bool DisplayUI()
        {
            bool bretVal = false;
            // With no plant families the user is warned, but the dialog still opens.
            if (m_PlantFamilyList.Count <= 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoFamiliesGenericMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
            }
            // Starts as OK so the loop shows the dialog at least once.
            DialogResult Result = System.Windows.Forms.DialogResult.OK;
            // The same form instance is shown on every pass and disposed when the loop ends.
            using (m_DisplayForm = new PlacePlantForm(this))
            {
                while (Result == DialogResult.OK)
                {
                    // Result is updated through the ref argument, which decides whether another
                    // pass follows.
                    bretVal = ShowDialog(ref Result);
                    if (bretVal)
                    {
                        m_TransactionContainer.Commit();
                    }
                    else
                    {
                        m_TransactionContainer.Rollback();
                    }
                }
            }

            return bretVal;
        }

        /// <summary>
        /// Shows the dialog, writes its result back through _DialogResult so DisplayUI knows
        /// whether to loop again, and carries out one placement run. Returns false when the dialog
        /// is not confirmed or the run stops early. DisplayUI then rolls back, undoing the preview
        /// curves and any partial placement made after the transaction start below.
        /// </summary>
        private bool ShowDialog(ref DialogResult _DialogResult)
        {
            m_DisplayForm.ShowDialog();
            _DialogResult = m_DisplayForm.DialogResult;
            if (_DialogResult != DialogResult.OK)
            {
                return false;
            }
            //Get the user entered data
            List<TopographySurfaceContainer> CurSurfaceList = new List<TopographySurfaceContainer>();
            // The surface list stays empty unless the user chose to pick a toposurface, in which
            // case it holds only the chosen one.
            if (m_DisplayForm.PickToposurface)
            {
                CurSurfaceList.Add(m_DisplayForm.Surface);
            }
            // Dialog values are copied into one settings object per pass, together with the
            // placement symbol and the shared transaction container, so the placement helpers work
            // inside the run started below.
            PlacementSettings Settings = new PlacementSettings(LocateType.Plant, m_DisplayForm.PlacementType, m_DisplayForm.DeleteExistingChecked, m_DisplayForm.ExistingElementChecked, 
                m_DisplayForm.PlaceGroupTagChecked, m_DisplayForm.Level, m_DisplayForm.View, m_DisplayForm.Type, CurSurfaceList, m_DisplayForm.SetbackSpacing, m_DisplayForm.PlantHeight, 
                m_DisplayForm.HeightVariance, m_DisplayForm.PlantWidth, m_DisplayForm.WidthVariance, m_DisplayForm.PlantSpacing, m_DisplayForm.RotationAngle, m_DisplayForm.StartingDistance,
                m_PlantingPlacementSymbol, m_TransactionContainer);
            // LeaderedTagChecked is not a constructor argument, so it is set separately.
            Settings.LeaderedTagChecked = m_DisplayForm.LeaderedTagChecked;

            ElementSet SelectedElementSet = null;
            string strMsg = String.Empty;
            // Opens the run that DisplayUI later commits or rolls back; every
            // BeginTransaction/EndTransaction pair below sits inside it.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocatePlantsTransaction"));
            // Inaccurate-line failures are always registered with the container's failure
            // handling; the group atom-violation failure is added only when group tags are placed.
            List<FailureDefinitionId> FailOptionList = new List<FailureDefinitionId>();
            FailOptionList.Add(BuiltInFailures.InaccurateFailures.InaccurateLine);
            if (m_DisplayForm.PlaceGroupTagChecked)
            {
                FailOptionList.Add(BuiltInFailures.GroupFailures.AtomViolationWhenOnePlaceInstance);
            }
            m_TransactionContainer.FailureHandlingOptions(FailOptionList);

            // There are two modes. Without ExistingElementChecked the user picks points and plants
            // are laid out from them; with it, plants follow elements the user selects.
            if (!m_DisplayForm.ExistingElementChecked)
            {
                // The prompt depends on the layout. If none of grove, hedge row or single is
                // checked, the prompt stays empty.
                if (m_DisplayForm.GroveChecked)
                {
                    strMsg = EPShared.LocalRM.GetString("PickPointsForBoundaryPrompt");
                }
                else if (m_DisplayForm.HedgeRowChecked)
                {
                    strMsg = EPShared.LocalRM.GetString("PickStartPointPrompt");
                }
                else if (m_DisplayForm.SingleChecked)
                {
                    strMsg = EPShared.LocalRM.GetString("PickPointPrompt");
                }
                ElementSet TempElemLineSet = new ElementSet();
                ElementSet TempElemPickSet = new ElementSet();
                FamilyInstance NewFamInst = null;
                List<ModelCurve> NewCurveList = new List<ModelCurve>();
                Eps_Leg FirstLeg = null;
                Eps_Leg CurLeg = null;
                Eps_Point CurPnt = null;
                Eps_Point PrevPoint = null;                
                bool bContinue = true;
                // Each iteration asks for one point. The loop ends when the point pick returns
                // false, or, with SegmentChecked, after the first placed plant or the first leg.
                while (bContinue)
                {
                    // CurPnt is overwritten on every pick, so each leg gets the newly picked point
                    // object.
                    bContinue = RevitUtility.GetPointFromProject(m_Document, strMsg, ref CurPnt, false);
                    if (bContinue)
                    {
                        //Handle a single plant
                        if (m_DisplayForm.SingleChecked)
                        {
                            // Single mode places a plant at each point as soon as it is picked,
                            // with no source element.
                            NewFamInst = PlantCommon.PlaceSingleOnPoint(m_Document, Settings, null, CurPnt, false);
                            TempElemPickSet.Insert(NewFamInst);
                            if (m_DisplayForm.SegmentChecked)
                            {
                                bContinue = false;
                            }
                        }
                        else
                        {
                            // A grove or hedge row needs two points before a leg exists. The first
                            // pick only becomes PrevPoint, and each later pick adds a straight leg
                            // from the previous point.
                            if (PrevPoint != null)
                            {
                                //Handle grove and hedge row
                                CurLeg = new Eps_Leg();
                                CurLeg.Line = new Eps_Line();
                                CurLeg.Line.StartPnt = PrevPoint;
                                CurLeg.Line.EndPnt = CurPnt;
                                if (FirstLeg == null)
                                {
                                    // Legs are chained off FirstLeg through Last.Next, so the
                                    // chain keeps pick order: picks A, B, C give legs A-B, then
                                    // B-C.
                                    FirstLeg = Eps_Leg.SingleLeg(CurLeg);
                                }
                                else
                                {
                                    FirstLeg.Last.Next = Eps_Leg.SingleLeg(CurLeg);
                                }
                                // Each leg is also drawn as a temporary model curve, collected for
                                // deletion once placement is done.
                                m_TransactionContainer.BeginTransaction();
                                NewCurveList.Add(RevitUtility.NewModelCurve(m_Document, CurLeg.Line));
                                m_TransactionContainer.EndTransaction();
                                // With SegmentChecked the loop stops after the first leg, that is,
                                // after two picks.
                                if (m_DisplayForm.SegmentChecked)
                                {
                                    bContinue = false;
                                }
                            }
                            else if (m_DisplayForm.HedgeRowChecked)
                            { 
                                //Now we need the end point
                                strMsg = EPShared.LocalRM.GetString("PickEndPointPrompt");
                            }
                            // PrevPoint moves on with every pick. After the first pick a hedge row
                            // prompt asks for the end point, and each later leg starts where the
                            // previous one ended.
                            PrevPoint = CurPnt;
                        }
                    }
                    // Regenerates after each pick so that curves drawn in this iteration are
                    // reflected in the document before the next pick.
                    m_Document.Regenerate();
                }
                //Check the last point in the chain list to see if it needs to be connected to the first point
                if (FirstLeg != null && FirstLeg.Next != null && m_DisplayForm.GroveChecked && !EPShared.eplGeoE_ArePntsDuplicates2D(FirstLeg.LegStartPnt, FirstLeg.LegEndPnt, 0.00001))
                {
                    //create a line to connect the two points so we can get them selected
                    CurLeg = new Eps_Leg();
                    // For a grove with at least two legs whose chain start and end differ in plan
                    // by more than 0.00001, a closing leg from the end back to the start closes
                    // the boundary; picks A, B, C thus add leg C-A.
                    CurLeg.Line = new Eps_Line();
                    CurLeg.Line.StartPnt = FirstLeg.LegEndPnt;
                    CurLeg.Line.EndPnt = FirstLeg.LegStartPnt;
                    FirstLeg.Last.Next = Eps_Leg.SingleLeg(CurLeg);
                    m_TransactionContainer.BeginTransaction();
                    NewCurveList.Add(RevitUtility.NewModelCurve(m_Document, CurLeg.Line));
                    m_TransactionContainer.EndTransaction();
                }
                // Only now are all temporary curves gathered into one set for deletion.
                for (int iCtr = 0; iCtr < NewCurveList.Count; iCtr++)
                {
                    TempElemLineSet.Insert(NewCurveList[iCtr]);
                }
                // Stays true when no legs were built, as in single mode, where plants were already
                // placed while picking.
                bool bRet = true;
                if (FirstLeg != null)
                {
                    // Grove and hedge row plants are placed along the whole leg chain at once.
                    bRet = PlantCommon.PlaceLegList(m_Document, Settings, FirstLeg);
                }
                // The temporary curves are deleted whether placement succeeded or not. A false
                // result still makes DisplayUI roll back the whole run.
                m_TransactionContainer.BeginTransaction();
                //Now erase the temporary lines drawn between the picked points
                m_Document.Delete(ElementSetConverter.ToIDList(TempElemLineSet));
                m_TransactionContainer.EndTransaction();
                return bRet;
            }
            else
            {
                // In existing-element mode a grove asks for a closed boundary, while the other
                // layouts ask for any object.
                if (m_DisplayForm.GroveChecked)
                {
                    strMsg = EPShared.LocalRM.GetString("PickClosedBoundaryMessage");
                }
                else
                {
                    strMsg = EPShared.LocalRM.GetString("PickObjectMessage");
                }
                // When the selection call returns false the pass ends, and DisplayUI rolls it
                // back.
                if (!RevitUtility.GetElementsFromProject(m_Document, strMsg, ref SelectedElementSet))
                {
                    return false;
                }
                // Each selected element is handled by its location: curve-based elements by curve
                // type, point-based ones as single plants, and anything else ends the pass.
                foreach (Autodesk.Revit.DB.Element CurElement in SelectedElementSet)
                {
                    //The element could be a line, arc, ellipse, nurbspline or hermite spline
                    LocationCurve CurLocCurve = CurElement.Location as LocationCurve;
                    Curve CurCurve = null;
                    if (CurLocCurve != null)
                    {
                        CurCurve = CurLocCurve.Curve;
                    }
                    if (CurCurve != null)
                    {
                        Eps_Leg CurLeg = null;
                        // With ChainChecked the element is turned into a leg chain by
                        // RevitGeometry. If that yields a chain, placement runs along it and the
                        // method returns, so later elements of the selection are not visited.
                        if (CurLocCurve != null && m_DisplayForm.ChainChecked)
                        {
                            CurLeg = RevitGeometry.GetLegFromElementList(null, CurElement);
                        }
                        if (CurLeg != null)
                        {
                            double dLegLength = RevitGeometry.eplGeoE_CalcLegListLength(CurLeg);
                            // A starting distance longer than the chain is reported and ends the
                            // pass; RevitDefines.GT makes the comparison.
                            if (RevitDefines.GT(m_DisplayForm.StartingDistance, dLegLength))
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                return false;
                            }
                            return PlantCommon.PlaceLegList(m_Document, Settings, CurLeg);
                        }
                        // For arcs the branch depends on whether the arc is bound, which is an
                        // open arc, or unbound, which is a full circle.
                        if (CurCurve is Arc)
                        {
                            Arc CurArc = (Arc)CurCurve;
                            if (m_DisplayForm.SingleChecked)
                            {
                                Eps_Point CentralPnt = new Eps_Point();
                                // A full circle has no ends, so its center is used. A bound arc
                                // uses the point at half its length with zero offset; a 10-unit
                                // arc gives the point 5 units along it.
                                if (!CurArc.IsBound)
                                {
                                    CentralPnt = new Eps_Point(CurArc.Center);
                                }
                                else
                                {                                    
                                    EPShared.eplGeoE_FindStaOffPointAlongArc(new Eps_Arc(CurArc), (CurArc.Length / 2.0), 0.0, ref CentralPnt);
                                }
                                PlantCommon.PlaceSingleOnPoint(m_Document, Settings, CurElement, CentralPnt);
                            }
                            else if (m_DisplayForm.GroveChecked)
                            {
                                //A grove is only planted inside a closed arc since it needs a boundary to fill in
                                if (!CurArc.IsBound)
                                {
                                    // Only a full circle can serve as a grove boundary. The user
                                    // may then pick island legs, which go to PlaceHedgeGrove
                                    // together with the circle.
                                    CurLeg = new Eps_Leg();
                                    CurLeg.Arc = new Eps_Arc(CurArc);                                    
                                    List<Eps_Leg> IslandList = new List<Eps_Leg>();
                                    PlantCommon.PickIslandLegs(m_Document, ref IslandList);
                                    PlantCommon.PlaceHedgeGrove(m_Document, Settings, CurLeg, IslandList);
                                    // With DeleteExistingChecked, the elements behind each picked
                                    // island are deleted too, on top of the circle itself, which
                                    // is deleted after the curve branches.
                                    if (m_DisplayForm.DeleteExistingChecked)
                                    {
                                        m_TransactionContainer.BeginTransaction();
                                        for (int CtrCurIsland = 0; CtrCurIsland < IslandList.Count; CtrCurIsland++)
                                        {
                                            if (IslandList[CtrCurIsland].ElementSet != null && IslandList[CtrCurIsland].ElementSet.Size > 0)
                                            {
                                                m_Document.Delete(ElementSetConverter.ToIDList(IslandList[CtrCurIsland].ElementSet));
                                            }
                                        }
                                        m_TransactionContainer.EndTransaction();
                                    }
                                }
                                else
                                {
                                    // A bound arc is open, so no grove can fill it and the pass
                                    // ends.
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("BoundaryClosedChainMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                    return false;
                                }
                            }
                            else if (m_DisplayForm.HedgeRowChecked)
                            {
                                //First check to see if the starting distance is greater than the length of the arc
                                if (RevitDefines.GT(m_DisplayForm.StartingDistance, CurCurve.Length))
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                    return false;
                                }
                                // EvaluateArc gets the plant spacing and may change the arc
                                // through its ref argument. False ends the pass; otherwise the
                                // arc's IsReverse flag is copied to the settings so placement
                                // follows that direction.
                                Eps_Arc NewArc = new Eps_Arc(CurArc);
                                if (!RevitUtility.EvaluateArc(m_Document, m_TransactionContainer, m_DisplayForm.PlantSpacing, ref NewArc))
                                {
                                    return false;
                                }
                                Settings.IsReverse = NewArc.IsReverse;
                                // Centered and alternate rows run on the arc itself; any other
                                // hedge row is set back to one side.
                                if (m_DisplayForm.CenteredHedgeRowChecked)
                                {
                                    PlantCommon.PlaceCenterRowOnArc(m_Document, Settings, CurElement, NewArc);
                                }
                                else if (m_DisplayForm.AlternateHedgeRowChecked)
                                {
                                    PlantCommon.PlaceAltRowOnArc(m_Document, Settings, CurElement, NewArc);
                                }
                                else
                                {
                                    Eps_Arc OffsetRightArc = new Eps_Arc();
                                    Eps_Arc OffsetLeftArc = new Eps_Arc();
                                    // Offset arcs at the setback distance are built for side 1 and
                                    // side 2, held as right and left. An offset whose radius is
                                    // not positive is not drawn as a preview.
                                    EPShared.eplGeoE_ConstructOffsetArc(NewArc, m_DisplayForm.SetbackSpacing, 1, ref OffsetRightArc);
                                    EPShared.eplGeoE_ConstructOffsetArc(NewArc, m_DisplayForm.SetbackSpacing, 2, ref OffsetLeftArc);
                                    ElementSet SelectedArcList = new ElementSet();
                                    if (OffsetRightArc.Radius > 0.0)
                                    {
                                        m_TransactionContainer.BeginTransaction();
                                        ModelCurve OffsetCurve = RevitUtility.NewModelCurve(m_Document, OffsetRightArc);
                                        m_TransactionContainer.EndTransaction();
                                        SelectedArcList.Insert(OffsetCurve);
                                    }
                                    if (OffsetLeftArc.Radius > 0.0)
                                    {
                                        m_TransactionContainer.BeginTransaction();
                                        ModelCurve OffsetCurve = RevitUtility.NewModelCurve(m_Document, OffsetLeftArc);
                                        m_TransactionContainer.EndTransaction();
                                        SelectedArcList.Insert(OffsetCurve);
                                    }
                                    //Now, we have both arcs notify the user which arc they want to set the plants along
                                    bool bUseRightSide = true;
                                    // The user picks a side relative to the original arc while the
                                    // offset previews are in the document.
                                    bool bPicked = RevitUtility.PickSideArc(m_Document, NewArc, ref bUseRightSide);

                                    // The previews are deleted before bPicked is checked, so they
                                    // are removed even when the side pick fails.
                                    m_TransactionContainer.BeginTransaction();
                                    m_Document.Delete(ElementSetConverter.ToIDList(SelectedArcList));
                                    m_TransactionContainer.EndTransaction();

                                    if (!bPicked)
                                    {
                                        return false;
                                    }

                                    // The chosen side is recorded in the settings, and one
                                    // centered row is placed along that offset arc.
                                    Settings.UseRightSide = bUseRightSide;
                                    if (bUseRightSide)
                                    {
                                       PlantCommon.PlaceCenterRowOnArc(m_Document, Settings, CurElement, OffsetRightArc);
                                    }
                                    else
                                    {
                                        PlantCommon.PlaceCenterRowOnArc(m_Document, Settings, CurElement, OffsetLeftArc);
                                    }                                   
                                }
                            }
                        }
                        else if (CurCurve is Line)
                        {
                            // For lines, a single plant goes at the midpoint; endpoints (0,0,0)
                            // and (10,4,0) give (5,2,0).
                            if (m_DisplayForm.SingleChecked)
                            {
                                Eps_Point CentralPnt = new Eps_Point();
                                EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(new Eps_Point(CurCurve.GetEndPoint(0)), new Eps_Point(CurCurve.GetEndPoint(1)), ref CentralPnt);
                                PlantCommon.PlaceSingleOnPoint(m_Document, Settings, CurElement, CentralPnt);
                            }
                            //Do not allow a grove to be planted along an open curve since we are looking for a boundary and then filling in
                            else if (m_DisplayForm.GroveChecked)
                            {
                                // An open line cannot bound a grove, so the pass ends.
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("BoundaryClosedChainMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                return false;
                            }
                            else if (m_DisplayForm.HedgeRowChecked)
                            {
                                //First check to see if the starting distance is greater than the length of the line
                                if (RevitDefines.GT(m_DisplayForm.StartingDistance, CurCurve.Length))
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                    return false;
                                }
                                Eps_Line NewLine = new Eps_Line();
                                NewLine.StartPnt = new Eps_Point(CurCurve.GetEndPoint(0));
                                NewLine.EndPnt = new Eps_Point(CurCurve.GetEndPoint(1));
                                // As with arcs, EvaluateLine may adjust the line and sets
                                // IsReverse, which the settings take over before any row is
                                // placed.
                                if (!RevitUtility.EvaluateLine(m_Document, m_TransactionContainer, m_DisplayForm.PlantSpacing, ref NewLine))
                                {
                                    return false;
                                }
                                Settings.IsReverse = NewLine.IsReverse;
                                if (m_DisplayForm.CenteredHedgeRowChecked)
                                {
                                    PlantCommon.PlaceCenterRowOnLine(m_Document, Settings, CurElement, NewLine);
                                }
                                else if (m_DisplayForm.AlternateHedgeRowChecked)
                                {
                                    PlantCommon.PlaceAltRowOnLine(m_Document, Settings, CurElement, NewLine);
                                }
                                else
                                {
                                    Eps_Line OffsetRightLine = new Eps_Line();
                                    Eps_Line OffsetLeftLine = new Eps_Line();
                                    // Both offset lines are drawn as previews, without the radius
                                    // test used for arcs.
                                    EPShared.eplGeoE_ConstructOffsetLine(NewLine, m_DisplayForm.SetbackSpacing, 1, ref OffsetRightLine);
                                    EPShared.eplGeoE_ConstructOffsetLine(NewLine, m_DisplayForm.SetbackSpacing, 2, ref OffsetLeftLine);

                                    m_TransactionContainer.BeginTransaction();
                                    ModelCurve RightCurve = RevitUtility.NewModelCurve(m_Document, OffsetRightLine);
                                    ModelCurve LeftCurve = RevitUtility.NewModelCurve(m_Document, OffsetLeftLine);
                                    m_TransactionContainer.EndTransaction();

                                    // Regenerates so that both preview curves are part of the
                                    // document before the side pick.
                                    m_Document.Regenerate();
                                    bool bUseRightSide = true;
                                    bool bPicked = RevitUtility.PickSideLine(m_Document, NewLine, ref bUseRightSide);

                                    // The previews are deleted before bPicked is checked, so a
                                    // failed pick leaves none behind.
                                    ElementSet SelectList = new ElementSet();
                                    SelectList.Insert(RightCurve);
                                    SelectList.Insert(LeftCurve);
                                    m_TransactionContainer.BeginTransaction();
                                    m_Document.Delete(ElementSetConverter.ToIDList(SelectList));
                                    m_TransactionContainer.EndTransaction();

                                    if (!bPicked)
                                    {
                                        return false;
                                    }

                                    Settings.UseRightSide = bUseRightSide;
                                    if (bUseRightSide)
                                    {
                                        PlantCommon.PlaceCenterRowOnLine(m_Document, Settings, CurElement, OffsetRightLine);
                                    }
                                    else
                                    {
                                        PlantCommon.PlaceCenterRowOnLine(m_Document, Settings, CurElement, OffsetLeftLine);
                                    }
                                }
                            }
                        }
                        //else allow the pieces to be broken into segments so that there are a collection of points
                        else if (CurCurve is Ellipse || CurCurve is NurbSpline || CurCurve is HermiteSpline)
                        {
                            // A full ellipse in single mode gets one plant at its center. Every
                            // other case, including open ellipses and splines, is approximated by
                            // a chain of straight legs.
                            if (m_DisplayForm.SingleChecked && CurCurve is Ellipse && !CurCurve.IsBound)
                            {
                                //Handle a closed ellipse
                                Ellipse CurEllipse = (Ellipse)CurCurve;
                                PlantCommon.PlaceSingleOnPoint(m_Document, Settings, CurElement, new Eps_Point(CurEllipse.Center));
                            }
                            else
                            {
                                // Tessellate returns points along the curve, and only every other
                                // point is used as a leg end.
                                IList<XYZ> ptList = CurCurve.Tessellate();
                                int numPnts = ptList.Count;
                                //Build a chain of line legs through every other tessellated point of the curve
                                if (numPnts > 1)
                                {
                                    int CtrPnts = 0;
                                    Eps_Point PrevPnt = new Eps_Point();
                                    Eps_Point NewPnt = new Eps_Point();
                                    CurLeg = null;
                                    Eps_Leg NewLeg = null;
                                    // With 5 points, indices 0, 2 and 4 give legs 0-2 and 2-4, and
                                    // the loop ends at 6. With 6 points the same legs are built
                                    // and the loop also ends at 6.
                                    for (CtrPnts = 0; CtrPnts < numPnts; CtrPnts += 2)
                                    {
                                        NewPnt = new Eps_Point(ptList[CtrPnts]);
                                        if (CtrPnts > 0)
                                        {
                                            NewLeg = new Eps_Leg();
                                            NewLeg.Line = new Eps_Line();
                                            NewLeg.Line.StartPnt = PrevPnt;
                                            NewLeg.Line.EndPnt = NewPnt;
                                            if (CurLeg == null)
                                            {
                                                CurLeg = NewLeg;
                                                // Every leg carries the source element: the first
                                                // leg is tagged here, and each appended leg is
                                                // tagged through Last right after it is linked.
                                                CurLeg.Element = CurElement;
                                            }
                                            else
                                            {
                                                CurLeg.Last.Next = NewLeg;
                                                CurLeg.Last.Element = CurElement;
                                            }
                                        }
                                        PrevPnt = NewPnt;
                                    }
                                    // CtrPnts equals numPnts only when the count is even, where
                                    // the last used index is numPnts - 2. One more leg then
                                    // reaches the final point, so the 6-point case gains leg 4-5
                                    // and a 2-point curve gets leg 0-1.
                                    if (CtrPnts == numPnts)
                                    {
                                        NewLeg = new Eps_Leg();
                                        NewLeg.Line = new Eps_Line();
                                        NewLeg.Line.StartPnt = PrevPnt;
                                        NewLeg.Line.EndPnt = new Eps_Point(ptList[numPnts - 1]);
                                        if (CurLeg == null)
                                        {
                                            CurLeg = NewLeg;
                                            CurLeg.Element = CurElement;
                                        }
                                        else
                                        {
                                            CurLeg.Last.Next = NewLeg;
                                            CurLeg.Last.Element = CurElement;
                                        }
                                    }
                                }
                                // The chain length is checked against the starting distance before
                                // placement, as for the other curve types.
                                double dCurLength = RevitGeometry.eplGeoE_CalcLegListLength(CurLeg);
                                if (RevitDefines.GT(m_DisplayForm.StartingDistance, dCurLength))
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                                    return false;
                                }
                                if (!PlantCommon.PlaceLegList(m_Document, Settings, CurLeg))
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedPlantingMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                            return false;
                        }
                        // Reached only after a curve branch placed plants without returning. With
                        // DeleteExistingChecked the source element is then removed inside the run.
                        if (m_DisplayForm.DeleteExistingChecked)
                        {
                            m_TransactionContainer.BeginTransaction();
                            m_Document.Delete(CurElement.Id);
                            m_TransactionContainer.EndTransaction();
                        }
                    }
                    else
                    {
                        // Elements without a curve location, such as a placed family instance, are
                        // planted at their location point.
                        LocationPoint CurLocPoint = CurElement.Location as LocationPoint;
                        if (CurLocPoint != null)
                        {
                            PlantCommon.PlaceSingleOnPoint(m_Document, Settings, CurElement, new Eps_Point(CurLocPoint.Point));
                            if (m_DisplayForm.DeleteExistingChecked)
                            {
                                m_TransactionContainer.BeginTransaction();
                                m_Document.Delete(CurElement.Id);
                                m_TransactionContainer.EndTransaction();
                            }
                        }
                        else
                        {
                            // An element with neither a curve nor a point location ends the pass.
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectSelectedNotSupportedPlantingMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                            return false;
                        }
                    }
                }
                
            }
            // Either every selected element or the picked points were processed.
            return true;
        }

        /// <summary>
        /// Each call wraps the live list in a new read-only collection, so callers cannot change
        /// the list but see its current contents.
        /// </summary>
        public ReadOnlyCollection<Autodesk.Revit.DB.View> Views
        {
            get
            {
                return new ReadOnlyCollection<Autodesk.Revit.DB.View>(m_ViewList);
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
        /// A read-only wrapper over the live groups; after a refresh it shows the rebuilt contents.
        /// </summary>
        public ReadOnlyCollection<FamilyContainer> PlantFamilyList
        {
            get
            {
                return new ReadOnlyCollection<FamilyContainer>(m_PlantFamilyList);
            }
        }

        /// <summary>
        /// Replacing the container changes which one later Start, Commit and Rollback calls and
        /// newly built PlacementSettings use.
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

        /// <summary>
        /// Unlike the other list properties, this returns the list object itself, and each
        /// PopulateFamilyAndSymbolLists call swaps in a new one.
        /// </summary>
        public List<Autodesk.Revit.DB.Element> CurrentElementList
        {
            get
            {
                return m_CurrentElementList;
            }
        }

        /// <summary>
        /// A read-only wrapper over the surfaces gathered at construction.
        /// </summary>
        public ReadOnlyCollection<TopographySurfaceContainer> SurfaceList
        {
            get
            {
                return new ReadOnlyCollection<TopographySurfaceContainer>(m_SurfaceList);
            }
        }
    }
}
