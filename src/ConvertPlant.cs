/*
 * Turns closed circles and ellipses drawn as line elements into planting family instances in a
 * Revit document, then sizes and tags them. The constructor gathers three lists: the planting
 * family symbols grouped by family name, one level-based view per level, and every topography
 * surface. Building these lists may first prompt the user to load default plant and tag families.
 * Run opens ConvertPlantForm in a loop, and each OK press picks circles by selection, window or
 * the whole document. It places one instance at each circle centre on the surface under it,
 * optionally deletes the source curves and tags the new plants. One TransactionContainer is shared
 * by all steps and is committed after a successful pass and rolled back otherwise.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Threading;
using System.Linq;

namespace DraviLix
{
    public class ConvertPlant
    {
        /// <summary>
        /// The document that every collector, family load, placement and delete in this class acts
        /// on.
        /// </summary>
        private Document m_Document;
        /// <summary>
        /// Holds one view per generated level, filled by InitializeListData and exposed through
        /// Views for the form to choose from.
        /// </summary>
        private List<View> m_ViewList;
        /// <summary>
        /// Set only in DisplayUI, and ShowDialog reads the user's choices from it, so ShowDialog
        /// must not run before DisplayUI has created it.
        /// </summary>
        private ConvertPlantForm m_DisplayForm;
        /// <summary>
        /// Wraps every topography surface and is searched for the surface under each circle centre
        /// when a plant is placed.
        /// </summary>
        private List<TopographySurfaceContainer> m_SurfaceList;
        /// <summary>
        /// Holds planting symbols grouped into one container per family name, compared without
        /// case, and is rebuilt from scratch by each PopulateFamilyAndSymbolLists call.
        /// </summary>
        private List<FamilyContainer> m_PlantFamilyList;
        /// <summary>
        /// Shared across loading, placement, deletion and tagging; DisplayUI commits or rolls it
        /// back after each dialog pass, and the public setter can swap it out.
        /// </summary>
        private TransactionContainer m_TransactionContainer;

        #region Constructor
        /// <summary>
        /// Creates the containers and then runs InitializeListData, which may show a dialog and
        /// load families, so constructing this class can change the document.
        /// </summary>
        public ConvertPlant(Document _CurDocument)
        {
            m_Document = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_ViewList = new List<View>();
            m_SurfaceList = new List<TopographySurfaceContainer>();
            m_PlantFamilyList = new List<FamilyContainer>();
            InitializeListData();
        }
        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Rebuilds the family lists without offering to load default families.
        /// </summary>
        public void PopulateFamilyAndSymbolLists()
        {
            PopulateFamilyAndSymbolLists(false);
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Scans the document's planting symbols and instances, groups the symbols by family name
        /// into m_PlantFamilyList, and checks whether any planting tag symbol exists. When
        /// _bCheckForFamily is true and either no plant family or no tag family exists, the user
        /// may load a default conifer family and a default single-line tag family. The conifer
        /// family is loaded only when the plant list is empty. Each family's symbols are sorted at
        /// the end.
        /// </summary>
        public void PopulateFamilyAndSymbolLists(bool _bCheckForFamily)
        {
            int nCnt;
            // Clearing first makes repeated calls rebuild the list rather than append to it.
            m_PlantFamilyList.Clear();

            // Get plant Family Symbols.
            FilteredElementCollector DOCFilter = new FilteredElementCollector(m_Document);
            FilteredElementIterator FamilyIterator = DOCFilter.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Planting).GetElementIterator();

            // Go through document and find all planting instances points.
            DOCFilter = new FilteredElementCollector(m_Document);
            // All planting instances are fetched once and re-scanned for every symbol in the loop
            // below.
            List<Element> FamInstances = DOCFilter.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements().ToList<Element>();

            // This transaction is rolled back after the symbol loop, so nothing done during the
            // scan stays in the document.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("GetFamilyInformationTransaction"));

            // For loop for setting duplicate planting points to different z.
            Eps_Point tmpPnt = new Eps_Point();

            FamilySymbol Sym = null;
            FamilyInstance FamInstance = null;
            List<Eps_Point> PntList = null;
            LocationPoint LPnt = null;
            Eps_Point testPnt = null;

            FamilyIterator.Reset();
            while (FamilyIterator.MoveNext())
            {
                Sym = FamilyIterator.Current as FamilySymbol;
                if (Sym != null && Sym.Category != null)
                {
                    // The category id is compared with the planting enum's GetHashCode, which for
                    // an enum is its underlying integer value.
                    if (Sym.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode())
                    {
                        PntList = null;
                        foreach (Element Ele in FamInstances)
                        {
                            FamInstance = Ele as FamilyInstance;

                            if (FamInstance != null && FamInstance.Symbol != null && FamInstance.Symbol.Category != null)
                            {
                                // Instances match a symbol by UniqueId, compared without case;
                                // PntList stays null when the symbol has no placed instances.
                                if (FamInstance.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode()
                                    && String.Compare(Sym.UniqueId, FamInstance.Symbol.UniqueId,true) == 0)
                                {
                                    if (PntList == null)
                                    {
                                        PntList = new List<Eps_Point>();
                                    }

                                    LPnt = FamInstance.Location as LocationPoint;

                                    // A point that RevitUtility.IsPointInPointList finds already
                                    // in the list is stored only once.
                                    testPnt = new Eps_Point(LPnt.Point);
                                    if (!RevitUtility.IsPointInPointList(testPnt, PntList))
                                    {
                                        PntList.Add(testPnt);
                                    }
                                }
                            }
                        }

                        if (PntList != null && PntList.Count > 0 )
                        {
                            bool bCheck = true;
                            while (bCheck)
                            {
                                bCheck = false;
                                for (int idx = 0; idx < PntList.Count; idx++)
                                {
                                    if (EPShared.eplGeoE_ArePntsDuplicates3D(PntList[idx], tmpPnt))
                                    {
                                        tmpPnt.z += 1.0F;
                                        bCheck = true;
                                        break;
                                    }
                                }
                            }
                        }

                        // The symbol joins the existing container whose family name matches
                        // without case, or else starts a new container; e.g. symbols A and B of
                        // family "X" end up in one container in collector order and are sorted
                        // later.
                        bool bAdded = false;
                        for (nCnt = 0; nCnt < m_PlantFamilyList.Count; nCnt++)
                        {
                            if (String.Compare(m_PlantFamilyList[nCnt].FamilyName, Sym.Family.Name, true) == 0)
                            {
                                m_PlantFamilyList[nCnt].FamilySymbolList.Add(Sym);
                                bAdded = true;
                                break;
                            }
                        }

                        // if the family isn't in the list, then we
                        // need to add it, and then add the symbol!
                        if (!bAdded)
                        {
                            FamilyContainer Container = new FamilyContainer(Sym.Family.Name);
                            Container.FamilySymbolList.Add(Sym);
                            m_PlantFamilyList.Add(Container);
                        }
                    }
                }
            }
            // Ends the scan transaction opened above without keeping anything.
            m_TransactionContainer.Rollback();

            // Get plant tag Family Symbols.
            DOCFilter = new FilteredElementCollector(m_Document);
            FamilyIterator = DOCFilter.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_PlantingTags).GetElementIterator();

            // Check to see if a plant tag family is loaded.
            bool bFamilyIsLoaded = false;
            FamilyIterator.Reset();
            while (FamilyIterator.MoveNext())
            {
                Sym = FamilyIterator.Current as FamilySymbol;
                if (Sym != null && Sym.Category != null)
                {
                    // The first tag symbol found settles the check, since only presence matters.
                    if (Sym.Category.Id.IntegerValue == BuiltInCategory.OST_PlantingTags.GetHashCode())
                    {
                        bFamilyIsLoaded = true;
                        break;
                    }
                }
            }

            string sFilename = string.Empty;
            // Only the constructor path passes true, so the parameterless overload never prompts.
            if (_bCheckForFamily)
            {
                // If we dont have any plant families, warn the user!
                if ((m_PlantFamilyList.Count == 0) || (bFamilyIsLoaded == false))
                {
                    List<string> Options = new List<string>();
                    Options.Add(EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"));
                    Options.Add(EPShared.LocalRM.GetString("ContinueWOLoadFamiliesOption"));

                    WarningOptionsForm WarningForm = new WarningOptionsForm(m_Document.PathName,"ConvertPlants",
                        EPShared.LocalRM.GetString("PlantingTagFamiliesNotLoadedMessage"), Options);
                    WarningForm.ShowDialog();

                    // Cancelling, or choosing the continue option, leaves the lists as they are.
                    if (WarningForm.DialogResult == DialogResult.OK)
                    {
                        if (String.Compare(WarningForm.WarningOption, EPShared.LocalRM.GetString("LoadDefaultFamiliesOption"), true) == 0)
                        {
                            // The default plant family is loaded only when no plant family exists
                            // at all; otherwise only the tag family may be loaded.
                            if (m_PlantFamilyList.Count == 0)
                            {
                                Family TmpCheckFamily = null;
                                // Loading goes ahead only if RevitUtility resolves the file path
                                // into sFilename.
                                if (RevitUtility.GetFullFamilyFilenameIfExist("Planting\\Conifer", "LC Conifers.rfa", ref sFilename))
                                {
                                    // Each load runs in its own transaction, named after the file
                                    // and committed straight away.
                                    m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantFamilyTransaction") + Path.GetFileName(sFilename));
                                    RevitUtility.LoadFamily(m_Document, sFilename, out TmpCheckFamily, true, ref m_TransactionContainer);
                                    m_TransactionContainer.Commit();

                                    // Symbols of the freshly loaded family are merged into
                                    // m_PlantFamilyList by the same name-matching rule as the scan
                                    // above, so the form sees them without a rescan.
                                    if (TmpCheckFamily != null && TmpCheckFamily.GetFamilySymbolIds() != null)
                                    {
                                        foreach (ElementId id in TmpCheckFamily.GetFamilySymbolIds())
                                        {
                                            FamilySymbol Symbol = m_Document.GetElement(id) as FamilySymbol;

                                            if (Symbol != null)
                                            {
                                                bool bAdded = false;

                                                for (nCnt = 0; nCnt < m_PlantFamilyList.Count; nCnt++)
                                                {
                                                    if (String.Compare(m_PlantFamilyList[nCnt].FamilyName, Symbol.Family.Name,true) == 0)
                                                    {
                                                        m_PlantFamilyList[nCnt].FamilySymbolList.Add(Symbol);
                                                        bAdded = true;
                                                        break;
                                                    }
                                                }

                                                // if the family isn't in the list, then we
                                                // need to add it, and then add the symbol!
                                                if (!bAdded)
                                                {
                                                    FamilyContainer Container = new FamilyContainer(Symbol.Family.Name);
                                                    Container.FamilySymbolList.Add(Symbol);
                                                    m_PlantFamilyList.Add(Container);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // The tag family needs no list update, because tag symbols are not
                            // kept in any field here.
                            if (!bFamilyIsLoaded)
                            {
                                if (RevitUtility.GetFullFamilyFilenameIfExist("Planting\\Tags", "LC Plant Tags - Single Line.rfa", ref sFilename))
                                {
                                    m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantingTagFamilyTransaction") + Path.GetFileName(sFilename));
                                    RevitUtility.LoadFamily(m_Document, sFilename, true, ref m_TransactionContainer);
                                    m_TransactionContainer.Commit();
                                }
                            }
                        }
                    }
                }
            }

            // Sort the Family Symbols in each family container.
            FamilySymbolComparer SymbolComparer = new FamilySymbolComparer();
            // Sorting runs after all loading, so loaded symbols are ordered too.
            for (nCnt = 0; nCnt < m_PlantFamilyList.Count; nCnt++)
            {
                m_PlantFamilyList[nCnt].FamilySymbolList.Sort(SymbolComparer);
            }
        }

        /// <summary>
        /// Fills the three lists the form depends on: plant families (possibly loading defaults),
        /// one view per level, and all topography surfaces.
        /// </summary>
        private void InitializeListData()
        {
            PopulateFamilyAndSymbolLists(true);

            // Get valid views.
            FilteredElementCollector DOCFilter = new FilteredElementCollector(m_Document);
            IList<Element> ViewElements = DOCFilter.OfClass(typeof(View)).ToElements();
            foreach (View CheckView in ViewElements)
            {
                // Views with no generated level are skipped, which also keeps the GenLevel access
                // in the inner loop from meeting null.
                if (CheckView.GenLevel != null && !m_ViewList.Contains(CheckView))
                {
                    if (CheckView.ViewType == ViewType.FloorPlan || CheckView.ViewType == ViewType.Section
                        || CheckView.ViewType == ViewType.Elevation)
                    {
                        // A view whose name matches the localized site-view name, ignoring case,
                        // is left out.
                        if (String.Compare(CheckView.Name, EPShared.LocalRM.GetString("SiteString"), true) != 0)
                        {
                            // Only the first qualifying view for each level is kept; e.g. a floor
                            // plan and a section on the same level yield whichever one the
                            // collector returns first.
                            bool bAlreadyAdded = false;
                            for (int idx = 0; idx < m_ViewList.Count; idx++)
                            {
                                if (String.Compare(m_ViewList[idx].GenLevel.UniqueId, CheckView.GenLevel.UniqueId, true) == 0)
                                {
                                    bAlreadyAdded = true;
                                    break;
                                }
                            }

                            if (!bAlreadyAdded)
                            {
                                m_ViewList.Add(CheckView);
                            }
                        }
                    }
                }
            }

            // Get Valid surfaces.
            DOCFilter = new FilteredElementCollector(m_Document);
            IList<Element> SurfaceElements = DOCFilter.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();
            foreach (Element SurfaceElement in SurfaceElements)
            {
                TopographySurface CheckSurface = SurfaceElement as TopographySurface;
                // Every topography surface is wrapped with no filtering, so
                // GetSurfaceContainingPoint can search them all.
                m_SurfaceList.Add(new TopographySurfaceContainer(m_Document.Application, CheckSurface));
            }
        }
        #endregion Private Methods

        /// <summary>
        /// Entry point; the result of DisplayUI is discarded.
        /// </summary>
        public void Run()
        {
            DisplayUI();
        }

        /// <summary>
        /// Shows the conversion form repeatedly until the user closes it with anything other than
        /// OK. Each successful pass is committed and each failed or cancelled pass is rolled back,
        /// and the method returns the result of the last pass.
        /// </summary>
        private bool DisplayUI()
        {
            bool FinalResult = false;

            // The warning does not stop the dialog, which still opens with an empty family list.
            if (m_PlantFamilyList.Count <= 0)
            {
                // Throw a warning asking to load in the correct family first.
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoFamiliesGenericMessage"),EPShared.LocalRM.GetString("Warning"),MessageBoxIcon.Warning);
            }

            DialogResult DlgResult = DialogResult.OK;

            // The form is stored in m_DisplayForm so ShowDialog can reuse it across passes, and it
            // is disposed when the loop ends.
            using (ConvertPlantForm Form = m_DisplayForm = new ConvertPlantForm(this))
            {
                // DlgResult starts as OK so the form shows at least once; a pass that finds no
                // circles keeps OK, so the form reappears after its rollback.
                while (DlgResult == DialogResult.OK)
                {
                    FinalResult = ShowDialog(ref DlgResult);                    
                    if (FinalResult)
                    {
                        // A commit happens only when ShowDialog completed a full conversion.
                        m_TransactionContainer.Commit();
                    }
                    else
                    {
                        m_TransactionContainer.Rollback();
                    }
                }
            }

            // Returns false when the final pass was a cancel, even if earlier passes committed.
            return FinalResult;
        }
        
        /// <summary>
        /// Lets the user pick objects one by one and turns each closed arc or ellipse into an
        /// Eps_Arc added to _ArcList, with its element added to _ArcSet for optional deletion.
        /// Unlike the window and all-circles variants, it reports already-picked circles and
        /// unsupported curves with error boxes. Returns false when nothing was picked or no arc was
        /// collected.
        /// </summary>
        private bool GetSinglePoint(ref ElementSet _ArcSet, ref List<Eps_Arc> _ArcList)
        {
            Autodesk.Revit.DB.ElementSet TmpSet = null;

            if (!RevitUtility.GetElementsFromProject(m_Document, EPShared.LocalRM.GetString("PickCircleMessage"), ref TmpSet,
                    true, PickMethod.PickObjects) || TmpSet == null || TmpSet.Size == 0)
            {
                return false;
            }

            // Regenerates the document before curve geometry is read from the picked elements.
            m_Document.Regenerate();

            foreach (Element TmpElement in TmpSet)
            {
                LocationCurve LCurve = TmpElement.Location as LocationCurve;
                // Elements without a location curve are skipped with no message.
                if (LCurve != null)
                {
                    Curve LCCurve = LCurve.Curve;

                    // In Revit an unbound arc or ellipse is a full closed curve, so open arcs fall
                    // through to the unsupported-object error.
                    if ((LCCurve is Arc || LCCurve is Ellipse) && !LCCurve.IsBound)
                    {
                        Eps_Arc TmpArc = null;

                        if (LCCurve is Arc)
                        {
                            Arc TmpCmdArc = (Arc)LCCurve;
                            TmpArc = new Eps_Arc(TmpCmdArc);
                        }
                        else if (LCCurve is Ellipse)
                        {
                            // For an ellipse the fields are built by hand: start and end from the
                            // tessellated points, RadiusPnt from the centre, direction from the
                            // normal, and the smaller semi-axis as the radius.
                            Ellipse TmpEllipse = (Ellipse)LCCurve;

                            TmpArc = new Eps_Arc();

                            IList<XYZ> xyzList = TmpEllipse.Tessellate();
                            if (xyzList.Count > 0)
                            {
                                TmpArc.StartPnt = new Eps_Point(xyzList[0]);
                                TmpArc.EndPnt = new Eps_Point(xyzList[xyzList.Count - 1]);
                            }

                            TmpArc.RadiusPnt = new Eps_Point(TmpEllipse.Center);

                            // Direction is +1 for a normal pointing up in Z and -1 otherwise,
                            // including a horizontal normal with a Z of 0.
                            if (TmpEllipse.Normal.Z > 0.0F)
                            {
                                TmpArc.Direction = 1;
                            }
                            else
                            {
                                TmpArc.Direction = -1;
                            }

                            // Takes the smaller semi-axis; e.g. RadiusX 2 and RadiusY 3 give a
                            // Radius of 2, so the plant width later becomes 4.
                            if (TmpEllipse.RadiusX < TmpEllipse.RadiusY)
                            {
                                TmpArc.Radius = TmpEllipse.RadiusX;
                            }
                            else
                            {
                                TmpArc.Radius = TmpEllipse.RadiusY;
                            }

                            // Delta is length over radius; for a true circle of radius 2 the
                            // length is about 12.566, so Delta is about 6.283, or 2π.
                            TmpArc.Delta = TmpEllipse.Length / TmpArc.Radius;
                        }

                        // A circle that RevitUtility judges equal to one already listed is not
                        // added again, so repeated picks give one plant.
                        if (!RevitUtility.IsArcInArcList(TmpArc, _ArcList))
                        {
                            _ArcList.Add(TmpArc);
                            _ArcSet.Insert(TmpElement);
                        }
                        else
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("CircleAlreadyPickedMessage"),EPShared.LocalRM.GetString("Error"),MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectNotSupportConvertPlantMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    }
                }
            }

            // Returns false when every pick was rejected, which ShowDialog treats as a failed
            // pass.
            if (_ArcList == null || _ArcList.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does the same conversion as GetSinglePoint for a window selection, except that other
        /// curve kinds, open arcs and duplicates are skipped without any message.
        /// </summary>
        private bool GetWindowPoints(ref ElementSet _ArcSet, ref List<Eps_Arc> _ArcList)
        {
            Autodesk.Revit.DB.ElementSet TmpSet = null;

            if (!RevitUtility.GetElementsFromProject(m_Document, EPShared.LocalRM.GetString("PickCircleMessage"), ref TmpSet,
                    true, PickMethod.WindowSelect) || TmpSet == null || TmpSet.Size == 0)
            {
                return false;
            }

            m_Document.Regenerate();

            foreach (Element TmpElement in TmpSet)
            {
                LocationCurve LCurve = TmpElement.Location as LocationCurve;
                if (LCurve != null)
                {
                    Curve LCCurve = LCurve.Curve;

                    if (LCCurve is Arc || LCCurve is Ellipse)
                    {
                        if (!LCCurve.IsBound)
                        {
                            Eps_Arc TmpArc = null;

                            if (LCCurve is Arc)
                            {
                                Arc TmpCmdArc = (Arc)LCCurve;
                                TmpArc = new Eps_Arc(TmpCmdArc);
                            }
                            else if (LCCurve is Ellipse)
                            {
                                Ellipse TmpEllipse = (Ellipse)LCCurve;

                                TmpArc = new Eps_Arc();

                                IList<XYZ> xyzList = TmpEllipse.Tessellate();
                                if (xyzList.Count > 0)
                                {
                                    TmpArc.StartPnt = new Eps_Point(xyzList[0]);
                                    TmpArc.EndPnt = new Eps_Point(xyzList[xyzList.Count - 1]);
                                }

                                TmpArc.RadiusPnt = new Eps_Point(TmpEllipse.Center);

                                if (TmpEllipse.Normal.Z > 0.0F)
                                {
                                    TmpArc.Direction = 1;
                                }
                                else
                                {
                                    TmpArc.Direction = -1;
                                }

                                if (TmpEllipse.RadiusX < TmpEllipse.RadiusY)
                                {
                                    TmpArc.Radius = TmpEllipse.RadiusX;
                                }
                                else
                                {
                                    TmpArc.Radius = TmpEllipse.RadiusY;
                                }

                                TmpArc.Delta = TmpEllipse.Length / TmpArc.Radius;
                            }

                            // Duplicates are dropped silently here.
                            if (!RevitUtility.IsArcInArcList(TmpArc, _ArcList))
                            {
                                _ArcList.Add(TmpArc);
                                _ArcSet.Insert(TmpElement);
                            }
                        }
                    }
                }
            }

            if (_ArcList == null || _ArcList.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Converts every closed arc or ellipse among the document's Lines-category curve elements,
        /// with no picking by the user. Duplicates and other curves are skipped silently. Returns
        /// false if no such curve elements exist or none qualifies.
        /// </summary>
        private bool GetAllPoints(ref ElementSet _ArcSet, ref List<Eps_Arc> _ArcList)
        {
            FilteredElementCollector DOCFilter = new FilteredElementCollector(m_Document);
            // The collector is built without a view, so it covers the whole document rather than
            // just the active view.
            IList<Element> CircleElements = DOCFilter.OfClass(typeof(CurveElement)).OfCategory(BuiltInCategory.OST_Lines).ToElements();

            if (CircleElements == null || CircleElements.Count == 0)
            {
                return false;
            }

            m_Document.Regenerate();

            foreach (Element TmpElement in CircleElements)
            {
                LocationCurve LCurve = TmpElement.Location as LocationCurve;
                if (LCurve != null)
                {
                    Curve LCCurve = LCurve.Curve;

                    if (LCCurve is Arc || LCCurve is Ellipse)
                    {
                        if (!LCCurve.IsBound)
                        {
                            Eps_Arc TmpArc = null;

                            if (LCCurve is Arc)
                            {
                                Arc TmpCmdArc = (Arc)LCCurve;
                                TmpArc = new Eps_Arc(TmpCmdArc);
                            }
                            else if (LCCurve is Ellipse)
                            {
                                Ellipse TmpEllipse = (Ellipse)LCCurve;

                                TmpArc = new Eps_Arc();

                                IList<XYZ> xyzList = TmpEllipse.Tessellate();
                                if (xyzList.Count > 0)
                                {
                                    TmpArc.StartPnt = new Eps_Point(xyzList[0]);
                                    TmpArc.EndPnt = new Eps_Point(xyzList[xyzList.Count - 1]);
                                }

                                TmpArc.RadiusPnt = new Eps_Point(TmpEllipse.Center);

                                if (TmpEllipse.Normal.Z > 0.0F)
                                {
                                    TmpArc.Direction = 1;
                                }
                                else
                                {
                                    TmpArc.Direction = -1;
                                }

                                if (TmpEllipse.RadiusX < TmpEllipse.RadiusY)
                                {
                                    TmpArc.Radius = TmpEllipse.RadiusX;
                                }
                                else
                                {
                                    TmpArc.Radius = TmpEllipse.RadiusY;
                                }

                                TmpArc.Delta = TmpEllipse.Length / TmpArc.Radius;
                            }

                            if (!RevitUtility.IsArcInArcList(TmpArc, _ArcList))
                            {
                                _ArcList.Add(TmpArc);
                                _ArcSet.Insert(TmpElement);
                            }
                        }
                    }
                }
            }

            if (_ArcList == null || _ArcList.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the form modally once and, on OK, runs one conversion pass. It collects circles by
        /// the chosen selection mode, places a plant instance at each centre and sets its width. It
        /// then optionally deletes the source circles and tags the plants. Returns false on cancel
        /// or when collection fails, after which DisplayUI rolls back.
        /// </summary>
        private bool ShowDialog(ref DialogResult _DialogResult)
        {
            m_DisplayForm.ShowDialog();
            _DialogResult = m_DisplayForm.DialogResult;

            // A cancel returns before Start is called, so this pass opens no transaction.
            if (_DialogResult != DialogResult.OK)
            {
                return false;
            }

            // Started before circle collection, so a failed pick still leaves an open transaction
            // for DisplayUI to roll back.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("ConvertPlantsTransaction"));

            ElementSet ArcSetElements = new ElementSet();

            List<Eps_Arc> ArcList = new List<Eps_Arc>();

            // Get the list of circles.
            if (m_DisplayForm.SelectionSetChecked)
            {
                if (!GetSinglePoint(ref ArcSetElements, ref ArcList))
                {
                    return false;
                }
            }
            else if (m_DisplayForm.WindowSelectChecked)
            {
                if (!GetWindowPoints(ref ArcSetElements, ref ArcList))
                {
                    return false;
                }
            }
            else if (m_DisplayForm.AllCirclesChecked)
            {
                if (!GetAllPoints(ref ArcSetElements, ref ArcList))
                {
                    return false;
                }
            }

            // Turns false the first time an instance lacks the width parameter, after which no
            // further lookups are made in this pass.
            bool bPlantFamilyWidthParameterExists = true;

            // Create instances.
            FamilyInstance FamInstance;
            ElementSet PlantElementsToTag = new ElementSet();

            ProgressBarForm PBForm = new ProgressBarForm();
            PBForm.MinValue = 0;
            // The progress maximum equals the circle count; an empty list gets 10000 so the bar
            // still has a non-zero range.
            PBForm.MaxValue = ArcList.Count;
            if (ArcList.Count <= 0)
            {
                PBForm.MaxValue = 10000;
            }
            PBForm.Message = EPShared.LocalRM.GetString("ProgressbarConvertingPlantsMessage");
            PBForm.ShowForm();
            PBForm.Refresh();
            // Tracks the largest value of four times a radius, which is passed on to tag creation.
            double MaxHeight = 0.0F;

            // All instance creation is grouped between BeginTransaction and EndTransaction on the
            // shared container.
            m_TransactionContainer.BeginTransaction();

            for (int idx = 0; idx < ArcList.Count; idx++)
            {
                // Each instance goes at the XY of the circle centre, with the form's chosen type
                // and level, on whichever topography surface contains that centre.
                FamInstance = RevitUtility.NewFamilyInstance(m_Document, ArcList[idx].RadiusPnt.XY, m_DisplayForm.Type,
                    RevitUtility.GetSurfaceContainingPoint(ArcList[idx].RadiusPnt, m_SurfaceList), m_DisplayForm.Level,
                    StructuralType.NonStructural, ref m_TransactionContainer);

                // Width is written as the diameter; e.g. a radius of 1.5 sets the width parameter
                // to 3.0, while a zero radius skips the width step.
                if (2.0F * ArcList[idx].Radius > 0.0F)
                {
                    if (bPlantFamilyWidthParameterExists)
                    {
                        Parameter PlantWidthParameter = FamInstance.LookupParameter(SITES.Utilities.RevitParameters.PlantWidthPlantFamilyParameter);
                        if (PlantWidthParameter != null)
                        {
                            PlantWidthParameter.Set(2.0F * ArcList[idx].Radius);
                        }
                        else
                        {
                            bPlantFamilyWidthParameterExists = false;
                        }
                    }

                    //For some reason unknown to mankind, Revit treats plant circles as if they represent a diameter,
                    //whereas they really are radii types.  So, what  usually shows up as groups of 2,3,4...etc, will
                    //really be 1,2,3..., with the second series of numbers representing 2X the radius of the circle.
                }

                // E.g. radii of 1.5 and then 2.0 leave MaxHeight at 8.0.
                if (MaxHeight < (4.0F * ArcList[idx].Radius))
                {
                    MaxHeight = 4.0F * ArcList[idx].Radius;
                }

                PlantElementsToTag.Insert(FamInstance);
                // Progress advances one step per placed plant.
                PBForm.UpdateProgressBar(1);
            }
            m_TransactionContainer.EndTransaction();

            // Source circles are deleted only after every instance has been placed from their
            // geometry.
            if (m_DisplayForm.DeleteExistingChecked)
            {
                m_TransactionContainer.BeginTransaction();
                m_Document.Delete(ElementSetConverter.ToIDList(ArcSetElements));
                m_TransactionContainer.EndTransaction();
            }
            
            // Tags are created for all new instances in the form's chosen view, using the group
            // and leader options from the form.
            if (!PlantElementsToTag.IsEmpty)
            {
                PlantCommon.CreateTag(m_Document, m_TransactionContainer, m_DisplayForm.View,
                        PlantElementsToTag, MaxHeight, m_DisplayForm.PlaceGroupTagChecked, m_DisplayForm.LeaderedTagChecked, true);
            }
            // Filling the bar and pausing for 300 ms lets the completed bar show before the form
            // closes.
            PBForm.SetMaxValue();
            Thread.Sleep(300);
            PBForm.Close();

            // Reaching this point counts as success, so DisplayUI commits.
            return true;
        }

        #region Properties
        /// <summary>
        /// Returns a read-only wrapper over the live list, not a copy, so later changes to the list
        /// show through.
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
        /// Wraps the grouped planting families in the same way as Views.
        /// </summary>
        public ReadOnlyCollection<FamilyContainer> PlantFamilyList
        {
            get { return new ReadOnlyCollection<FamilyContainer>(m_PlantFamilyList); }
        }

        /// <summary>
        /// The setter replaces the container that every later transaction step in this class uses.
        /// </summary>
        public TransactionContainer TransactionContainer
        {
            get { return m_TransactionContainer; }
            set { m_TransactionContainer = value; }
        }
        #endregion Properties
    }
}
