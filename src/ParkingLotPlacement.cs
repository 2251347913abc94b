/*
 * Collects parking family types, level plan views and topography surfaces from a Revit document,
 * then runs a modal placement form in a loop and places parking stalls for each confirmed pass.
 * The constructor fills four family lists (stall, accessible stall, bumper, island) and a
 * placement symbol, and offers to load default families when any of them is missing. Each
 * non-cancel pass starts a transaction, copies the form's values into a fresh PlacementSettings,
 * and builds geometry from points the user picks or from the curves of selected elements. It then
 * hands that geometry to ParkingLotCommon. The shared TransactionContainer is committed when the
 * pass returns true and rolled back otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;

using Autodesk.Revit;
using Autodesk.Revit.DB;

using Form = System.Windows.Forms.Form;
using Label = System.Windows.Forms.Label;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace DraviLix
{
    /// <summary>
    /// Holds the document-wide lists the placement form reads through the read-only properties at
    /// the end, and drives the pick-and-place loop. It must be constructed before Run, because the
    /// constructor is what fills the lists.
    /// </summary>
    public class ParkingLotPlacement
    {
        /// <summary>
        /// Created in DisplayUI and disposed when its using block ends. The same instance is shown
        /// again on every pass, so its field values carry over between passes.
        /// </summary>
        private ParkingLotPlacementForm                    m_ParkingLotPlacementForm;
        private Document                                   m_Document;
        /// <summary>
        /// Holds at most one plan view per level, filled once by InitializeListData.
        /// </summary>
        private List<View>                                 m_ViewList;
        /// <summary>
        /// Holds a wrapper for every topography surface in the document, filled once at
        /// construction.
        /// </summary>
        private List<TopographySurfaceContainer>           m_SurfaceList;
        /// <summary>
        /// Each of the four family lists groups symbols by family name, one FamilyContainer per
        /// family. The lists are cleared and refilled in place, never reassigned, so the wrappers
        /// returned by the properties see later refills.
        /// </summary>
        private List<FamilyContainer>                      m_ParkingStallFamilyList;
        private List<FamilyContainer>                      m_ParkingBumperFamilyList;
        private List<FamilyContainer>                      m_ADAParkingStallFamilyList;
        private List<FamilyContainer>                      m_ParkingIslandFamilyList;

        /// <summary>
        /// Rebuilt from the form on every pass by PopulatePlacementSettingsStructure. It is then
        /// read both by ShowDialog and by the ParkingLotCommon calls.
        /// </summary>
        private PlacementSettings                          m_PlacementSettings;
        /// <summary>
        /// Shared by family loading, the per-pass transaction and the nested Begin/EndTransaction
        /// calls. It is also handed to the placement code through
        /// PlacementSettings.TransactionContainer.
        /// </summary>
        private TransactionContainer                     m_TransactionContainer;
        /// <summary>
        /// The first Generic Model symbol whose ID parameter matches FamilyInstancePlacement, or
        /// the first symbol of a freshly loaded placement family. It stays null if neither is
        /// found.
        /// </summary>
        private FamilySymbol                               m_PlacementSymbol;
    
        /// <summary>
        /// The transaction container is created before InitializeListData because loading default
        /// families inside that call starts and commits transactions on it.
        /// </summary>
        public ParkingLotPlacement(Document _CurDocument)
        {
            m_Document                  = _CurDocument;
            m_TransactionContainer      = new TransactionContainer(m_Document);
            m_ViewList                  = new List<View>();
            m_SurfaceList               = new List<TopographySurfaceContainer>();
            m_ParkingStallFamilyList    = new List<FamilyContainer>();
            m_ParkingBumperFamilyList   = new List<FamilyContainer>();
            m_ADAParkingStallFamilyList = new List<FamilyContainer>();
            m_ParkingIslandFamilyList   = new List<FamilyContainer>();
            InitializeListData();
        }

        /// <summary>
        /// Rebuilds all four lists and the placement symbol. When any of them comes out empty or
        /// missing, the user may be prompted to load default families.
        /// </summary>
        public void PopulateFamilyAndSymbolLists()
        {
            PopulateFamilyAndSymbolLists(true, IxnelixID.ParkingStall);
        }

        /// <summary>
        /// Rebuilds only the list for the given parking type. The placement symbol is still
        /// searched again, but the user is never prompted to load families here.
        /// </summary>
        public void PopulateFamilyAndSymbolLists(IxnelixID _ParkingType)
        {
            PopulateFamilyAndSymbolLists(false, _ParkingType);
        }

        /// <summary>
        /// With _bAllSymbols true, every list is cleared and refilled and missing families may be
        /// loaded. With it false, only the list matching _ParkingType is touched and the other
        /// lists keep their contents.
        /// </summary>
        private void PopulateFamilyAndSymbolLists(bool _bAllSymbols, IxnelixID _ParkingType)
        {
            int idxCurFamilyList;

            if (_bAllSymbols || _ParkingType == IxnelixID.ParkingStall)
            {
                m_ParkingStallFamilyList.Clear();
            }
            if (_bAllSymbols || _ParkingType == IxnelixID.ADAParkingStall)
            {
                m_ADAParkingStallFamilyList.Clear();
            }
            if (_bAllSymbols || _ParkingType == IxnelixID.ParkingBumper)
            {
                m_ParkingBumperFamilyList.Clear();
            }
            if (_bAllSymbols || _ParkingType == IxnelixID.ParkingIsland)
            {
                m_ParkingIslandFamilyList.Clear();
            }

            // Reused both as the capture variable inside the collector lambdas and as the loop
            // variable, so its value between statements is not meaningful.
            Parameter CurLanddCadID = null;

            // Narrows the collector to family types in the Parking category. The LINQ filter below
            // then runs in memory over those elements.
            FilteredElementCollector collector = new FilteredElementCollector(m_Document);
            collector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Parking);
           
            // Only symbols that carry the Ixnelix ID parameter pass; the value itself is checked
            // in the loop.
            IEnumerable<Element> result = collector.Where
            (
              CurrentElement =>
              (CurLanddCadID = CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null
            );

            // Materializes the query so the lambda runs once per element before the loop reads the
            // parameter again.
            List<Element> elements = result.ToList<Element>();
            FamilySymbol symbol = null;
            foreach (Element e in elements)
            {
                symbol = e as FamilySymbol;
                if ( (symbol != null) && (symbol.Category != null) )
                {
                    // For an enum, GetHashCode returns its underlying integer, so this compares
                    // the category id with OST_Parking's integer value.
                    if ( symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Parking.GetHashCode() )
                    {
                        // The ID parameter is stored as text and compared with the enum's integer
                        // padded to three digits, ignoring case. For example, an enum value of 7
                        // becomes "007". A symbol whose ID names a type other than the one
                        // requested is skipped.
                        CurLanddCadID = symbol.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter);
                        if (CurLanddCadID != null)
                        {
                            if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.ParkingStall).ToString("000"), true) == 0)
                            {
                                if (_bAllSymbols || _ParkingType == IxnelixID.ParkingStall)
                                {
                                    PopulateFamilySymbolInList(symbol, ref m_ParkingStallFamilyList);
                                }
                            }
                            else if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.ADAParkingStall).ToString("000"), true) == 0)
                            {
                                if (_bAllSymbols || _ParkingType == IxnelixID.ADAParkingStall)
                                {
                                    PopulateFamilySymbolInList(symbol, ref m_ADAParkingStallFamilyList);
                                }
                            }
                            else if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.ParkingBumper).ToString("000"), true) == 0)
                            {
                                if (_bAllSymbols || _ParkingType == IxnelixID.ParkingBumper)
                                {
                                    PopulateFamilySymbolInList(symbol, ref m_ParkingBumperFamilyList);
                                }
                            }
                            else if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.ParkingIsland).ToString("000"), true) == 0)
                            {
                                if (_bAllSymbols || _ParkingType == IxnelixID.ParkingIsland)
                                {
                                    PopulateFamilySymbolInList(symbol, ref m_ParkingIslandFamilyList);
                                }
                            }
                        }
                    }
                }
            }
            bool bFoundPlacementSymbol = true;
            collector = new FilteredElementCollector(m_Document);
            // Searches Generic Model types, keeping only those whose ID parameter equals
            // FamilyInstancePlacement. The loop below takes the first match and stops.
            collector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_GenericModel);
            CurLanddCadID = null;
            result = collector.Where
            (
              CurrentElement =>
              ((CurLanddCadID = CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null) &&
              (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
            );
            elements = result.ToList<Element>();
            bFoundPlacementSymbol = false;
            symbol = null;
            foreach (Element e in elements)
            {
                symbol = e as FamilySymbol;
                if ((symbol != null) && (symbol.Category != null))
                {
                    CurLanddCadID = symbol.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter);
                    if (CurLanddCadID != null)
                    {
                        if (string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
                        {
                            m_PlacementSymbol = symbol;
                            bFoundPlacementSymbol = true;
                            break;
                        }
                    }
                }
            }


            // The missing-family prompt appears only on a full refresh. It fires when any list is
            // empty or no placement symbol was found.
            if (_bAllSymbols)
            {
                if ( (m_ParkingStallFamilyList.Count == 0) ||
                     (m_ADAParkingStallFamilyList.Count == 0) ||
                     (m_ParkingBumperFamilyList.Count == 0) ||
                     (m_ParkingIslandFamilyList.Count == 0) ||
                     (!bFoundPlacementSymbol)
                   )
                {
                    List<string> optionsList = new List<string>();
                    optionsList.Add(EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"));
                    optionsList.Add(EPShared.LocalRM.GetString("ContinueWOLoadFamiliesOption"));
                    WarningOptionsForm warningOptionsForm = new WarningOptionsForm(m_Document.PathName, "ParkingLot", EPShared.LocalRM.GetString("ParkingFamiliesNotLoadedMessage"), optionsList);
                    warningOptionsForm.ShowDialog();

                    // Families are loaded only when the user confirms with OK and picks the load
                    // option. Any other outcome leaves the empty lists empty.
                    if ((warningOptionsForm.DialogResult == System.Windows.Forms.DialogResult.OK) && (string.Compare(warningOptionsForm.WarningOption, EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"), true) == 0))
                    {
                        // newFamily and sFamilyFilename are reused across the five loads below.
                        // Each load runs only if its list is still empty and its file is found; a
                        // missing file is skipped without a message.
                        Family newFamily = null;
                        string sFamilyFilename = string.Empty;

                        if (m_ParkingStallFamilyList.Count == 0)
                        {
                            if ( (RevitUtility.GetFullFamilyFilenameIfExist("Parking", "LC Standard Parking.rfa", ref sFamilyFilename)) )
                            {
                                // Each default family loads in its own committed transaction,
                                // named by a localized prefix plus the file name. The container is
                                // passed by ref so LoadFamily can use it.
                                m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadParkingFamilyTransaction") + System.IO.Path.GetFileName(sFamilyFilename));
                                RevitUtility.LoadFamily(m_Document, sFamilyFilename, out newFamily, true, ref m_TransactionContainer);
                                m_TransactionContainer.Commit();
                                // Every symbol of the loaded family is added to the list, grouped
                                // under that family's name.
                                if ((newFamily != null) && (newFamily.GetFamilySymbolIds() != null))
                                {
                                    foreach (ElementId symbolId in newFamily.GetFamilySymbolIds())
                                    {
                                        FamilySymbol newSymbol = m_Document.GetElement(symbolId) as FamilySymbol;
                                        if (newSymbol != null)
                                        {
                                            PopulateFamilySymbolInList(newSymbol, ref m_ParkingStallFamilyList);
                                        }
                                    }
                                }
                            }
                        }
                        if (m_ADAParkingStallFamilyList.Count == 0)
                        {
                            if ((RevitUtility.GetFullFamilyFilenameIfExist("Parking", "LC Accessible Parking.rfa", ref sFamilyFilename)))
                            {
                                m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadADAParkingFamilyTransaction") + System.IO.Path.GetFileName(sFamilyFilename));
                                RevitUtility.LoadFamily(m_Document, sFamilyFilename, out newFamily, true, ref m_TransactionContainer);
                                m_TransactionContainer.Commit();
                                if ((newFamily != null) && (newFamily.GetFamilySymbolIds() != null))
                                {
                                    foreach (ElementId symbolId in newFamily.GetFamilySymbolIds())
                                    {
                                        FamilySymbol newSymbol = m_Document.GetElement(symbolId) as FamilySymbol;
                                        if (newSymbol != null)
                                        {
                                            PopulateFamilySymbolInList(newSymbol, ref m_ADAParkingStallFamilyList);
                                        }
                                    }
                                }
                            }
                        }
                        if (m_ParkingBumperFamilyList.Count == 0)
                        {
                            if ((RevitUtility.GetFullFamilyFilenameIfExist("Parking", "LC Parking Concrete Bumper.rfa", ref sFamilyFilename)))
                            {
                                m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadParkingBumperFamilyTransaction") + System.IO.Path.GetFileName(sFamilyFilename));
                                RevitUtility.LoadFamily(m_Document, sFamilyFilename, out newFamily, true, ref m_TransactionContainer);
                                m_TransactionContainer.Commit();
                                if ((newFamily != null) && (newFamily.GetFamilySymbolIds() != null))
                                {
                                    foreach (ElementId symbolId in newFamily.GetFamilySymbolIds())
                                    {
                                        FamilySymbol newSymbol = m_Document.GetElement(symbolId) as FamilySymbol;
                                        if (newSymbol != null)
                                        {
                                            PopulateFamilySymbolInList(newSymbol, ref m_ParkingBumperFamilyList);
                                        }
                                    }
                                }
                            }
                        }
                        if (m_ParkingIslandFamilyList.Count == 0)
                        {
                            if ((RevitUtility.GetFullFamilyFilenameIfExist("Parking", "LC Center Parking Island.rfa", ref sFamilyFilename)))
                            {
                                m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadParkingIslandFamilyTransaction") + System.IO.Path.GetFileName(sFamilyFilename));
                                RevitUtility.LoadFamily(m_Document, sFamilyFilename, out newFamily, true, ref m_TransactionContainer);
                                m_TransactionContainer.Commit();
                                if ((newFamily != null) && (newFamily.GetFamilySymbolIds() != null))
                                {
                                    foreach (ElementId symbolId in newFamily.GetFamilySymbolIds())
                                    {
                                        FamilySymbol newSymbol = m_Document.GetElement(symbolId) as FamilySymbol;
                                        if (newSymbol != null)
                                        {
                                            PopulateFamilySymbolInList(newSymbol, ref m_ParkingIslandFamilyList);
                                        }
                                    }
                                }
                            }
                        }
                        if ((!bFoundPlacementSymbol))
                        {
                            // This lookup uses the overload without a folder argument, unlike the
                            // four parking families above.
                            if ((RevitUtility.GetFullFamilyFilenameIfExist("LC Placement.rfa", ref sFamilyFilename)))
                            {
                                m_TransactionContainer.Start(EPShared.LocalRM.GetString("LocatePlacementFamilyTransaction") + System.IO.Path.GetFileName(sFamilyFilename));
                                RevitUtility.LoadFamily(m_Document, sFamilyFilename, out newFamily, true, ref m_TransactionContainer);
                                m_TransactionContainer.Commit();
                                if ((newFamily != null) && (newFamily.GetFamilySymbolIds() != null))
                                {
                                    // Only the first symbol id is examined: the loop breaks after
                                    // one pass whether or not that id resolved to a FamilySymbol.
                                    foreach (ElementId symbolId in newFamily.GetFamilySymbolIds())
                                    {
                                        FamilySymbol newSymbol = m_Document.GetElement(symbolId) as FamilySymbol;
                                        if (newSymbol != null)
                                        {
                                            m_PlacementSymbol = newSymbol;
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Sorts each family's symbols with FamilySymbolComparer, only for the lists this call
            // touched. Defaults loaded above are included in the sort.
            FamilySymbolComparer fsComparer = new FamilySymbolComparer();

            if (_bAllSymbols || _ParkingType == IxnelixID.ParkingStall)
            {
                for (idxCurFamilyList = 0; idxCurFamilyList < m_ParkingStallFamilyList.Count; idxCurFamilyList++)
                {
                    m_ParkingStallFamilyList[idxCurFamilyList].FamilySymbolList.Sort(fsComparer);
                }
            }
            if (_bAllSymbols || _ParkingType == IxnelixID.ADAParkingStall)
            {
                for (idxCurFamilyList = 0; idxCurFamilyList < m_ADAParkingStallFamilyList.Count; idxCurFamilyList++)
                {
                    m_ADAParkingStallFamilyList[idxCurFamilyList].FamilySymbolList.Sort(fsComparer);
                }
            }
            if (_bAllSymbols || _ParkingType == IxnelixID.ParkingBumper)
            {
                for (idxCurFamilyList = 0; idxCurFamilyList < m_ParkingBumperFamilyList.Count; idxCurFamilyList++)
                {
                    m_ParkingBumperFamilyList[idxCurFamilyList].FamilySymbolList.Sort(fsComparer);
                }
            }
            if (_bAllSymbols || _ParkingType == IxnelixID.ParkingIsland)
            {
                for (idxCurFamilyList = 0; idxCurFamilyList < m_ParkingIslandFamilyList.Count; idxCurFamilyList++)
                {
                    m_ParkingIslandFamilyList[idxCurFamilyList].FamilySymbolList.Sort(fsComparer);
                }
            }
        }

        /// <summary>
        /// Runs once from the constructor: it loads families (possibly prompting), then collects
        /// plan views and topography surfaces.
        /// </summary>
        private void InitializeListData()
        {
            PopulateFamilyAndSymbolLists();

            FilteredElementCollector collector = new FilteredElementCollector(m_Document);
            IList<Element> allLevelViews = collector.OfClass(typeof(View)).ToElements();
            foreach (View v in allLevelViews)
            {
                // GenLevel is non-null only for views tied to a level, so sections, sheets and
                // similar views drop out here.
                if ((v.GenLevel != null) && (! m_ViewList.Contains(v)))
                {
                    if ( (v.ViewType == ViewType.FloorPlan) ||
                         (v.ViewType == ViewType.EngineeringPlan) ||
                         (v.ViewType == ViewType.AreaPlan)
                       )
                    {
                        // A view whose name equals the localized "SiteString" is excluded,
                        // ignoring case.
                        if (string.Compare(v.Name, EPShared.LocalRM.GetString("SiteString"), true) != 0)
                        {
                            bool p = false;
                            // Keeps the first view met for each level by comparing level
                            // UniqueIds. For example, two floor plans on the same level leave only
                            // the one the collector returned first.
                            for (int i = 0; i < m_ViewList.Count; i++)
                            {
                                if (string.Compare(m_ViewList[i].GenLevel.UniqueId, v.GenLevel.UniqueId, true) == 0)
                                {
                                    p = true;
                                    break;
                                }
                            }
                            if (!p)
                            {
                                m_ViewList.Add(v);
                            }
                        }
                    }
                }
            }

            collector = new FilteredElementCollector(m_Document);
            // Every TopographySurface in the document is wrapped together with the application
            // object and kept for the form.
            IList<Element> allTopoSurfaces = collector.OfClass(typeof(Autodesk.Revit.DB.Architecture.TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();
            foreach (Element e in allTopoSurfaces)
            {
                Autodesk.Revit.DB.Architecture.TopographySurface revitTopoSurface = e as Autodesk.Revit.DB.Architecture.TopographySurface;
                m_SurfaceList.Add(new TopographySurfaceContainer(m_Document.Application, revitTopoSurface));
            }
        }

        /// <summary>
        /// Finds the container whose FamilyName equals the symbol's family name, ignoring case, and
        /// appends the symbol to it. If none exists, a new container is created. For example,
        /// symbols A1 and A2 of family "A" end up in one container holding two symbols.
        /// </summary>
        private void PopulateFamilySymbolInList(FamilySymbol _CurFamilySymbol, ref List<FamilyContainer> _FamilyList)
        {
            bool bFound = false;
            for (int FamIndex = 0; FamIndex < _FamilyList.Count; FamIndex++)
            {
                if (string.Compare(_FamilyList[FamIndex].FamilyName, _CurFamilySymbol.Family.Name, true) == 0)
                {
                    _FamilyList[FamIndex].FamilySymbolList.Add(_CurFamilySymbol);
                    bFound = true;
                    break;
                }
            }
            if (!bFound)
            {
                FamilyContainer NewFamilyContainer = new FamilyContainer(_CurFamilySymbol.Family.Name);
                NewFamilyContainer.FamilySymbolList.Add(_CurFamilySymbol);
                _FamilyList.Add(NewFamilyContainer);
            }
        }

        /// <summary>
        /// Blocks until the user cancels the form.
        /// </summary>
        public void Run()
        {
            this.DisplayUI();
        }

        /// <summary>
        /// Display the placement Windows Form.
        /// </summary>
        private bool DisplayUI()
        {
            // Holds the result of the latest pass, and that value is what gets returned.
            bool bRetVal = false;

            // The warning does not stop the form; the user can still open it with no stall
            // families.
            if (m_ParkingStallFamilyList.Count <= 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoFamiliesGenericMessage"),
                    EPShared.LocalRM.GetString("Warning"),
                    MessageBoxIcon.Warning);
            }
            System.Windows.Forms.DialogResult formReturn = System.Windows.Forms.DialogResult.OK;

            using (m_ParkingLotPlacementForm = new ParkingLotPlacementForm(this))
            {
                // Each pass shows the form once. A true result commits the pass's transaction and
                // false rolls it back, so one failed pass discards only its own changes.
                while (formReturn != System.Windows.Forms.DialogResult.Cancel)
                {
                    bRetVal = ShowDialog(ref formReturn);
                    if (bRetVal)
                    {
                        m_TransactionContainer.Commit();
                    }
                    else
                    {
                        m_TransactionContainer.Rollback();
                    }
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Shows the form modally and reports its DialogResult through the ref argument, which
        /// DisplayUI uses to end its loop. Returns false at once on Cancel, before any transaction
        /// is started.
        /// </summary>
        private bool ShowDialog(ref System.Windows.Forms.DialogResult _DialogResult)
        {
            m_ParkingLotPlacementForm.ShowDialog();
            _DialogResult = m_ParkingLotPlacementForm.DialogResult;
            if (_DialogResult == System.Windows.Forms.DialogResult.Cancel)
            {
                return false;
            }

            // This transaction is committed or rolled back by DisplayUI. Any false return below
            // therefore undoes everything done in this pass, including earlier elements in a
            // multi-selection.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("ParkingLotTransaction"));
            List<TopographySurfaceContainer> SurfaceList = new List<TopographySurfaceContainer>();
            // When the form is not picking a toposurface, the list stays empty and placement gets
            // no surfaces.
            if (m_ParkingLotPlacementForm.PickToposurface)
            {
                SurfaceList.Add(m_ParkingLotPlacementForm.Surface);
            }

            // Settings are built before branching because both branches read
            // m_PlacementSettings.Parking.PlaceIsland.
            PopulatePlacementSettingsStructure(SurfaceList);

            // Without an existing element, the user picks points, and each pair of consecutive
            // points becomes one leg.
            if (!m_ParkingLotPlacementForm.ExistingElementChecked)
            {
                string prompt = EPShared.LocalRM.GetString("PickStartPointPrompt");
                ElementSet modelCurveSet = new ElementSet();
                List<ModelCurve> modelCurveList = new List<ModelCurve>();

                Eps_Leg legs = null;
                Eps_Leg CurLeg = null;
                Eps_Point CurrentPoint = null;
                Eps_Point LastPoint = null;
                bool bContinue = true;

                // Picking continues until GetPointFromProject returns false or the single-line
                // condition below stops it. The first point only switches the prompt to the
                // end-point text.
                while (bContinue == true)
                {
                    bContinue = RevitUtility.GetPointFromProject(m_Document, prompt, ref CurrentPoint, false);
                    if (bContinue == true)
                    {
                        if (LastPoint != null)
                        {
                            CurLeg = new Eps_Leg();

                            CurLeg.Line = new Eps_Line();
                            CurLeg.Line.StartPnt = LastPoint;
                            CurLeg.Line.EndPnt = CurrentPoint;

                            // Legs form a linked list: the first leg becomes the head, and later
                            // legs are attached to its Last.Next.
                            if (legs == null)
                            {
                                legs = Eps_Leg.SingleLeg(CurLeg);
                            }
                            else
                            {
                                legs.Last.Next = Eps_Leg.SingleLeg(CurLeg);
                            }

                            // Each leg is drawn as a model curve inside the open transaction.
                            // These curves are collected and deleted once placement has finished.
                            m_TransactionContainer.BeginTransaction();
                            modelCurveList.Add(RevitUtility.NewModelCurve(m_Document, CurLeg.Line));
                            m_TransactionContainer.EndTransaction();

                            // Picking goes on only in chain mode: chain checked, area unchecked
                            // and no island to place. Any other combination stops after two
                            // points, giving exactly one leg.
                            if ( (!(m_ParkingLotPlacementForm.ParkingChainChecked) || (m_ParkingLotPlacementForm.ParkingAreaChecked)) || (m_PlacementSettings.Parking.PlaceIsland && (m_ParkingLotPlacementForm.IslandSymbol != null)) )
                            {
                                bContinue = false; // Only 1 line is needed
                            }
                        }
                        else
                        {
                            prompt = EPShared.LocalRM.GetString("PickEndPointPrompt");
                        }
                        LastPoint = CurrentPoint;
                    }
                }

                for (int idxCurModelCurve = 0; idxCurModelCurve < modelCurveList.Count; idxCurModelCurve++)
                {
                    modelCurveSet.Insert(modelCurveList[idxCurModelCurve]);
                }

                // If fewer than two points were picked, legs stays null, nothing is placed and the
                // pass still returns true, so it is committed.
                bool bRetVal = true;
                if (legs != null)
                {
                    // The same chain condition as above sends the whole leg list to PlaceLegList.
                    // Otherwise only the first leg's line is placed, with no source element and
                    // that line passed as both halves.
                    if ((m_ParkingLotPlacementForm.ParkingChainChecked) && (!(m_ParkingLotPlacementForm.ParkingAreaChecked)) && ( !(m_PlacementSettings.Parking.PlaceIsland && (m_ParkingLotPlacementForm.IslandSymbol != null)) ) )
                    {
                        bRetVal = ParkingLotCommon.PlaceLegList(m_Document, m_PlacementSettings, legs);
                    }
                    else if (legs.Line != null)
                    {
                        bRetVal = ParkingLotCommon.PlaceStallsOnLine(m_Document, m_PlacementSettings, null, legs.Line, null, legs.Line, false);
                    }
                }

                // The temporary model curves are deleted whether placement succeeded or not.
                m_TransactionContainer.BeginTransaction();
                m_Document.Delete(ElementSetConverter.ToIDList(modelCurveSet));
                m_TransactionContainer.EndTransaction();

                return bRetVal;
            }
            else
            {
                // With an existing element, the user selects elements, and each one's location
                // curve drives placement. If the selection fails, the pass returns false.
                ElementSet selectedElements = null;
                if (!RevitUtility.GetElementsFromProject(m_Document, EPShared.LocalRM.GetString("PickObjectMessage"), ref selectedElements))
                {
                    return false;
                }

                // Elements without a LocationCurve, or whose curve is null, are skipped without
                // any message.
                foreach (Element l in selectedElements)
                {
                    LocationCurve locationCurve = l.Location as LocationCurve;
                    Curve realCurve = null;
                    if (locationCurve != null)
                    {
                        realCurve = locationCurve.Curve;
                    }

                    if (realCurve != null)
                    {
                        Eps_Leg legs = null;
                        // In chain mode, the element is turned into a leg list. If that yields
                        // null, the code falls through to the single-curve handling below.
                        if ((locationCurve != null) && (m_ParkingLotPlacementForm.ParkingChainChecked) && (!(m_ParkingLotPlacementForm.ParkingAreaChecked)) && (!(m_PlacementSettings.Parking.PlaceIsland && (m_ParkingLotPlacementForm.IslandSymbol != null))))
                        {
                            legs = RevitGeometry.GetLegFromElementList(null, l);
                        }
                        if (legs != null)
                        {
                            // Placement is rejected when StartingDistance exceeds the total leg
                            // length.
                            double totalDistance = RevitGeometry.eplGeoE_CalcLegListLength(legs);
                            if (RevitDefines.GT(m_ParkingLotPlacementForm.StartingDistance, totalDistance))
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"),
                                    EPShared.LocalRM.GetString("Error"),
                                    MessageBoxIcon.Error);
                                return false;
                            }
                            ParkingLotCommon.PlaceLegList(m_Document, m_PlacementSettings, legs);
                        }
                        else
                        {
                            // Arcs support neither parking areas nor islands. Each of these cases
                            // shows an error and returns false, which rolls back the whole pass.
                            if (realCurve is Arc)
                            {
                                if (RevitDefines.GT(m_ParkingLotPlacementForm.StartingDistance, realCurve.Length))
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"),
                                        EPShared.LocalRM.GetString("Error"),
                                        MessageBoxIcon.Error);
                                    return false;
                                }
                                if (m_ParkingLotPlacementForm.ParkingAreaChecked)
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NoParkingSpacesOnArc"),
                                        EPShared.LocalRM.GetString("Error"),
                                        MessageBoxIcon.Error);
                                    return false;
                                }
                                if (m_PlacementSettings.Parking.PlaceIsland && (m_ParkingLotPlacementForm.IslandSymbol != null))
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NoIslandOnArcMessage"),
                                        EPShared.LocalRM.GetString("Error"),
                                        MessageBoxIcon.Error);
                                    return false;
                                }

                                // BreakApartArc receives half the stall width and the
                                // PromptForDirection flag. It returns the two halves and the
                                // direction through the ref arguments, and false aborts the pass.
                                bool bReverse = true;
                                Arc arc = (Arc)realCurve;
                                Eps_Arc evalArc = new Eps_Arc(arc);
                                Eps_Arc firstArc = null;
                                Eps_Arc secondArc = null;

                                if (!RevitUtility.BreakApartArc(m_Document, m_TransactionContainer, m_PlacementSettings.Width / 2.0, evalArc, m_PlacementSettings.Parking.PromptForDirection, ref firstArc, ref secondArc, ref bReverse))
                                {
                                    return false;
                                }

                                m_PlacementSettings.IsReverse = bReverse;
                                // Middle stall placement is switched on when both halves exist. It
                                // is set on the shared settings, so it stays on for later elements
                                // in the same selection.
                                if ((firstArc != null) && (secondArc != null))
                                {
                                    m_PlacementSettings.Parking.MiddleStallPlacement = true;
                                }

                                if (!ParkingLotCommon.PlaceStallsOnArc(m_Document, m_PlacementSettings, l, evalArc, firstArc, secondArc, bReverse))
                                {
                                    return false;
                                }
                            }
                            else if (realCurve is Line)
                            {
                                if (RevitDefines.GT(m_ParkingLotPlacementForm.StartingDistance, realCurve.Length))
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("StartingDistanceGreaterThanLineLengthMessage"),
                                        EPShared.LocalRM.GetString("Error"),
                                        MessageBoxIcon.Error);
                                    return false;
                                }

                                bool bReverse = true;
                                Eps_Line firstLine = null;
                                Eps_Line secondLine = null;
                                // The curve's two endpoints become the Eps_Line that is handed to
                                // the line placement routines.
                                Eps_Line evalLine = new Eps_Line();
                                evalLine.StartPnt = new Eps_Point(realCurve.GetEndPoint(0));
                                evalLine.EndPnt = new Eps_Point(realCurve.GetEndPoint(1));
                                // In area mode, EvaluateLine sets the direction on evalLine itself
                                // and both halves are the whole line. bReverse keeps its initial
                                // true, while the settings take evalLine.IsReverse.
                                if (m_ParkingLotPlacementForm.ParkingAreaChecked)
                                {
                                    if (!RevitUtility.EvaluateLine(m_Document, m_TransactionContainer, m_PlacementSettings.Width / 2.0, ref evalLine))
                                    {
                                        return false;
                                    }

                                    m_PlacementSettings.IsReverse = evalLine.IsReverse;
                                    firstLine = evalLine;
                                    secondLine = evalLine;
                                }
                                else
                                {
                                    if (!RevitUtility.BreakApartLine(m_Document, m_TransactionContainer, m_PlacementSettings.Width / 2.0, evalLine, m_PlacementSettings.Parking.PromptForDirection, ref firstLine, ref secondLine, ref bReverse))
                                    {
                                        return false;
                                    }

                                    m_PlacementSettings.IsReverse = bReverse;
                                    if ((firstLine != null) && (secondLine != null))
                                    {
                                        m_PlacementSettings.Parking.MiddleStallPlacement = true;
                                    }
                                }
                                if (!ParkingLotCommon.PlaceStallsOnLine(m_Document, m_PlacementSettings, l, evalLine, firstLine, secondLine, bReverse))
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Any curve other than a Line or Arc ends the pass with an error.
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("ParkingNotObjectSelectedMessage"),
                                    EPShared.LocalRM.GetString("Error"),
                                    MessageBoxIcon.Error);
                                return false;
                            }

                            // The source element is deleted only after its stalls were placed
                            // without an early return.
                            if (m_ParkingLotPlacementForm.DeleteExistingChecked)
                            {
                                m_TransactionContainer.BeginTransaction();
                                m_Document.Delete(l.Id);
                                m_TransactionContainer.EndTransaction();
                            }
                        }

                    }
                }
                // Reached only when every selected element was processed without an early return.
                return true;
            }
        }

        /// <summary>
        /// A new PlacementSettings is created on every pass, so values from an earlier pass cannot
        /// leak into this one.
        /// </summary>
        private void PopulatePlacementSettingsStructure(List<TopographySurfaceContainer> _SurfaceList)
        {
            m_PlacementSettings = new PlacementSettings();
        
            m_PlacementSettings.PlacementType = m_ParkingLotPlacementForm.PlacementType;
            m_PlacementSettings.TransactionContainer = m_TransactionContainer;
            m_PlacementSettings.PlacementSymbol = m_PlacementSymbol;
            m_PlacementSettings.Type = m_ParkingLotPlacementForm.ParkingStallSymbol;
            m_PlacementSettings.LocateType = LocateType.ParkingLot;
            m_PlacementSettings.View = m_ParkingLotPlacementForm.View;
            m_PlacementSettings.Level = m_ParkingLotPlacementForm.Level;

            m_PlacementSettings.DeleteExistingChecked = m_ParkingLotPlacementForm.DeleteExistingChecked;
            m_PlacementSettings.ExistingElementChecked = m_ParkingLotPlacementForm.ExistingElementChecked;

            m_PlacementSettings.SurfaceList = _SurfaceList;

            m_PlacementSettings.Parking.ADAStallSymbol = m_ParkingLotPlacementForm.ADAParkingStallSymbol;
            m_PlacementSettings.Parking.BumperSymbol = m_ParkingLotPlacementForm.BumperSymbol;
            m_PlacementSettings.Parking.IslandSymbol = m_ParkingLotPlacementForm.IslandSymbol;

            m_PlacementSettings.RotationAngle = m_ParkingLotPlacementForm.ParkingAngle;

            m_PlacementSettings.Parking.StallLength = m_ParkingLotPlacementForm.ParkingLength;
            m_PlacementSettings.Width = m_ParkingLotPlacementForm.ParkingWidth;
            m_PlacementSettings.Parking.StallCount = m_ParkingLotPlacementForm.ParkingNumberOfSpaces;
            m_PlacementSettings.Parking.OptimizeParking = m_ParkingLotPlacementForm.ParkingOptimizeChecked;
            

            // Accessible stall width, count and shared-aisle flag are copied only when that option
            // is checked. Otherwise they keep the values a new PlacementSettings gives them.
            if (m_ParkingLotPlacementForm.ADAPlaceParkingSpacesChecked)
            {
                m_PlacementSettings.Parking.ADAStallWidth = m_ParkingLotPlacementForm.ADAParkingWidth;
                m_PlacementSettings.Parking.ADAStallCount = m_ParkingLotPlacementForm.ADAParkingNumberOfSpaces;
                m_PlacementSettings.Parking.ADAStallSharedAccessibleAisle = m_ParkingLotPlacementForm.ADASharedAccessibleAisleChecked;
            }

            m_PlacementSettings.Parking.PlaceBumper = m_ParkingLotPlacementForm.BumperPlaceChecked;
            m_PlacementSettings.Parking.BumperWidth = m_ParkingLotPlacementForm.BumperWidth;
            m_PlacementSettings.Parking.BumperSetback = m_ParkingLotPlacementForm.BumperSetback;
            m_PlacementSettings.Parking.BumperOffset = m_ParkingLotPlacementForm.BumperOffset;
            m_PlacementSettings.Parking.BumperHeight = m_ParkingLotPlacementForm.BumperHeight;

            m_PlacementSettings.Parking.AreaAisleWidth = m_ParkingLotPlacementForm.AreaAisleWidth;
            m_PlacementSettings.Parking.AreaBiDirectionalAisles = m_ParkingLotPlacementForm.AreaBiDirectionalAisles;
            m_PlacementSettings.Parking.AreaDistanceBetweenCenterlines = m_ParkingLotPlacementForm.AreaDistanceBetweenCenterlines;
            m_PlacementSettings.Parking.AreaRowSpacingOptions = m_ParkingLotPlacementForm.AreaRowSpacingOptions;
            m_PlacementSettings.Parking.AreaRowCount = m_ParkingLotPlacementForm.AreaParkingNumberOfRows;

            // The direction prompt is skipped only when optimizing with zero accessible stalls.
            // For example, optimizing with 2 accessible stalls still prompts. BreakApartArc and
            // BreakApartLine receive this flag.
            if ((m_PlacementSettings.Parking.OptimizeParking) && (m_PlacementSettings.Parking.ADAStallCount == 0))
            {
                m_PlacementSettings.Parking.PromptForDirection = false;
            }
            else
            {
                m_PlacementSettings.Parking.PromptForDirection = true;
            }

            // PlaceIsland is always copied, but island width and height are set only when the
            // option is checked.
            m_PlacementSettings.Parking.PlaceIsland = m_ParkingLotPlacementForm.IslandPlaceChecked;
            if (m_ParkingLotPlacementForm.IslandPlaceChecked)
            {
                m_PlacementSettings.Parking.IslandWidth = m_ParkingLotPlacementForm.IslandWidth;
                m_PlacementSettings.Parking.IslandHeight = m_ParkingLotPlacementForm.IslandHeight;
            }

            m_PlacementSettings.StartingDistance = m_ParkingLotPlacementForm.StartingDistance;
        }

        /// <summary>
        /// Each call returns a new read-only wrapper over the live list, not a snapshot.
        /// </summary>
        public ReadOnlyCollection<View> Views
        {
            get { return new ReadOnlyCollection<View>(m_ViewList); }
        }

        public Document Document
        {
            get { return m_Document; }
        }

        /// <summary>
        /// Because the wrapper shares the underlying list, a later
        /// PopulateFamilyAndSymbolLists(type) refill shows up through a wrapper obtained earlier.
        /// </summary>
        public ReadOnlyCollection<FamilyContainer> ParkingStallFamilyList
        {
            get { return new ReadOnlyCollection<FamilyContainer>(m_ParkingStallFamilyList); }
        }

        public ReadOnlyCollection<FamilyContainer> ADAParkingStallFamilyList
        {
            get { return new ReadOnlyCollection<FamilyContainer>(m_ADAParkingStallFamilyList); }
        }

        public ReadOnlyCollection<FamilyContainer> ParkingBumperFamilyList
        {
            get { return new ReadOnlyCollection<FamilyContainer>(m_ParkingBumperFamilyList); }
        }

        public ReadOnlyCollection<FamilyContainer> ParkingIslandFamilyList
        {
            get { return new ReadOnlyCollection<FamilyContainer>(m_ParkingIslandFamilyList); }
        }

        /// <summary>
        /// Replacing the container affects DisplayUI's commit and rollback at once, and
        /// PlacementSettings from the next pass onward.
        /// </summary>
        public TransactionContainer TransactionContainer
        {
            get { return m_TransactionContainer; }
            set { m_TransactionContainer = value; }
        }

        /// <summary>
        /// Filled once at construction; surfaces added to the document later do not appear here.
        /// </summary>
        public ReadOnlyCollection<TopographySurfaceContainer> SurfaceList
        {
            get { return new ReadOnlyCollection<TopographySurfaceContainer>(m_SurfaceList); }
        }
     }
}
