/*
 * Reads the planting family instances of a Revit document and runs a modal dialog loop in which
 * the user collects plant instances. The constructor gathers the distinct planting symbols,
 * matching names without regard to case, from the instances already placed. Run either warns that
 * there are none or keeps reshowing one PlantBookletForm until it closes with Cancel. A Retry
 * result triggers one of three picking modes (single picks, window selection, or every instance),
 * keeps only elements whose location points are not already collected, stores them as InstanceSet
 * and refreshes the form. The form is built with this object, which exposes the document, symbol
 * list, instance set and transaction container as properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit.DB;

using static DraviLix.EPShared;

namespace DraviLix
{
    public class PlantBooklet
    {
        /// <summary>
        /// Created for the current document in the constructor; the public setter lets it be
        /// replaced later.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        private Document m_Document;
        private readonly Autodesk.Revit.ApplicationServices.Application m_CurApplication = null;
        /// <summary>
        /// Holds distinct planting symbols and is filled only by the constructor; when it is empty,
        /// DisplayUI shows a warning and never opens the form.
        /// </summary>
        private List<FamilySymbol> m_ExistingPlantSymbolList = null;
        /// <summary>
        /// Assigned inside DisplayUI's using block, so ShowDialog may only run while that block is
        /// active, or it would dereference null.
        /// </summary>
        private PlantBookletForm m_DisplayForm;
        /// <summary>
        /// Replaced wholesale, not merged, on each successful Retry pick.
        /// </summary>
        private ElementSet m_InstanceSet = new ElementSet();

        #region Constructors

        public PlantBooklet(Document _CurDocument)
        {
            // The list must exist before InitializeListData runs, because
            // PopulateExistingPlantList adds to it.
            m_CurApplication = _CurDocument.Application;
            // Initialize List.
            m_ExistingPlantSymbolList = new List<FamilySymbol>();
            m_Document = _CurDocument;
            m_TransactionContainer = new TransactionContainer(m_Document);
            InitializeListData();
        }

        #endregion

        #region Private Methods

        private void InitializeListData()
        {
            PopulateExistingPlantList();
        }

        /// <summary>
        /// gets the list of existing plant family symbols.
        /// </summary>
        /// 
        private void PopulateExistingPlantList()
        {
            #region Get plant symbol list
            FilteredElementCollector collector = new FilteredElementCollector(m_Document);
            // Collects placed instances, not types, so a planting family that is loaded but has no
            // instances contributes no symbol.
            IList<Element> elemList = collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements();
            FamilyInstance fs = null;
            foreach (Element elem in elemList)
            {
                fs = elem as FamilyInstance;
                if (null != fs && null != fs.Symbol && null != fs.Symbol.Category)
                {
                    // Checks the symbol's own category as well as the instance category the
                    // collector filtered on.
                    if (fs.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting)
                    {
                        UpdateFamilySymbolContainerList(fs.Symbol);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Adds the symbol to the existing plant list unless a symbol with the same name is already there.
        /// </summary>
        /// <param name="_SelectedSymbol">FamilySymbol to add</param>
        private void UpdateFamilySymbolContainerList(FamilySymbol _SelectedSymbol)
        {
            FamilySymbolContainer container = null;
            container = new FamilySymbolContainer();
            int count = m_ExistingPlantSymbolList.Count;
            for (int index = 0; index < count; index++)
            {
                // The comparison ignores case, so "Oak" and "oak" count as one name and only the
                // first symbol seen is kept; each call scans the whole list.
                if (string.Compare(m_ExistingPlantSymbolList[index].Name, _SelectedSymbol.Name, true) == 0)
                {
                    return;
                }
            }
            m_ExistingPlantSymbolList.Add(_SelectedSymbol);
          }

        #endregion

        public void Run()
        {
            DisplayUI();
        }

        private bool DisplayUI()
        {
            bool boolRetVal = false;
            // With no planting symbols, the user only sees a warning and the dialog is skipped.
            if (m_ExistingPlantSymbolList.Count <= 0)
            {
                RevitMessageBox.Show(LocalRM.GetString("PlantBookletNoFamilyMessage"), LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                return false;
            }

            DialogResult displayResult = DialogResult.OK;
            // The form is stored in the field so ShowDialog can reach it; the same instance is
            // reshown on every pass and disposed once, when the loop ends.
            using (PlantBookletForm form = m_DisplayForm = new PlantBookletForm(this))
            {
                // Any result other than Cancel, including a Retry whose pick failed, reopens the
                // form, because ShowDialog sets displayResult before it can return early.
                while (displayResult != System.Windows.Forms.DialogResult.Cancel)
                {
                    boolRetVal = ShowDialog(ref displayResult);
                }
            }
            return boolRetVal;
        }

        // Pick single plants.
        private bool GetSinglePoint(ref ElementSet _InstanceSet, ref List<Eps_Point> _PointList)
        {
            ElementSet elementSet = null;
            // The picking helper works in multi-pick mode; the method returns false if the helper
            // fails or yields no elements, and the caller then leaves InstanceSet unchanged.
            if (RevitUtility.GetElementsFromProject(m_Document, LocalRM.GetString("PickPlantsMessage"), ref elementSet, true, PickMethod.PickObjects)
                && null != elementSet && elementSet.Size > 0)
            {
                FamilyInstance fs = null;
                LocationPoint lp = null;
                foreach (Element elem in elementSet)
                {
                    fs = elem as FamilyInstance;
                    lp = elem.Location as LocationPoint;
                    // An element is accepted only if it is a family instance whose symbol is in
                    // the planting category and whose location is a point; anything else triggers
                    // one error message per element.
                    if (null != fs && null != fs.Symbol && null != fs.Symbol.Category
                        && fs.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting
                        && null != lp)
                    {
                        Eps_Point ixteRel = new Eps_Point(lp.Point);
                        // Duplicates are judged by location point, so a second plant standing at
                        // the same point as one already collected is rejected with a message and
                        // not added.
                        if (!RevitUtility.IsPointInPointList(ixteRel, _PointList))
                        {
                            _PointList.Add(ixteRel);
                            _InstanceSet.Insert(elem);
                        }
                        else
                        {
                            RevitMessageBox.Show(LocalRM.GetString("PlantAlreadyPickedMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        RevitMessageBox.Show(LocalRM.GetString("ObjectNotSupportforModifyingPlantMessage"), LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        // Pick multiple plants.
        private bool GetWindowPoints(ref ElementSet _InstanceSet, ref List<Eps_Point> _PointList)
        {
            ElementSet elementSet = null;
            // Unlike single picking, window selection skips non-plant elements and repeated points
            // silently, with no message.
            if (RevitUtility.GetElementsFromProject(m_Document, LocalRM.GetString("PickPlantsMessage"), ref elementSet, true, PickMethod.WindowSelect)
                && null != elementSet && elementSet.Size > 0)
            {
                FamilyInstance fs = null;
                LocationPoint lp = null;
                foreach (Element elem in elementSet)
                {
                    fs = elem as FamilyInstance;
                    lp = elem.Location as LocationPoint;
                    if (null != fs && null != fs.Symbol && null != fs.Symbol.Category)
                    {
                        if (fs.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting)
                        {
                            if (null != lp)
                            {
                                Eps_Point ixteRel = new Eps_Point(lp.Point);
                                if (!RevitUtility.IsPointInPointList(ixteRel, _PointList))
                                {
                                    _PointList.Add(ixteRel);
                                    _InstanceSet.Insert(elem);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Needs no user input and scans the whole document; it returns false only when the
        /// collector finds no planting instances.
        /// </summary>
        private bool GetAllPointsWithType(ref ElementSet _InstanceSet, ref List<Eps_Point> _PointList)
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_Document);
            IList<Element> elemList = collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements();
            if (null != elemList && elemList.Count > 0)
            {
                FamilyInstance fs = null;
                LocationPoint lp = null;
                foreach (Element elem in elemList)
                {
                    fs = elem as FamilyInstance;
                    lp = elem.Location as LocationPoint;
                    if (null != fs && null != fs.Symbol && null != fs.Symbol.Category)
                    {
                        if (fs.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting)
                        {
                            if (null != lp)
                            {
                                Eps_Point ixteRel = new Eps_Point(lp.Point);
                                // Instances that share one location point collapse to the first
                                // one met, so three plants at one point add a single entry.
                                if (!RevitUtility.IsPointInPointList(ixteRel, _PointList))
                                {
                                    _PointList.Add(ixteRel);
                                    _InstanceSet.Insert(elem);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        private bool ShowDialog(ref DialogResult _DialogResult)
        {
            bool boolRetVal = false;
            // Blocks until the form closes; the form's DialogResult then decides the branch.
            m_DisplayForm.ShowDialog();
            _DialogResult = m_DisplayForm.DialogResult;
            if (_DialogResult == DialogResult.Cancel)
            {
                boolRetVal = false;
            }
            else if (_DialogResult == DialogResult.Retry)
            {
                // Record list of Points from Revit
                ElementSet elementSet = new ElementSet();
                // Fresh containers are made on each Retry, so duplicate checks only compare
                // against points from the current pick.
                List<Eps_Point> ixteRelList = new List<Eps_Point>();
                // The checked options are tested in order: single selection, then window, then all
                // instances; if none is checked, empty containers replace the current instance
                // set.
                if (m_DisplayForm.SelectionSetChecked)
                {
                    #region Get selected trees
                    if (!GetSinglePoint(ref elementSet, ref ixteRelList))
                    {
                        // An early false return skips the assignment and the list refresh, and the
                        // form still reopens because the result is already Retry.
                        return false;
                    }
                    #endregion // Get selected trees 
                }
                else if (m_DisplayForm.WindowSelectChecked)
                {
                    #region Get trees by window selection.
                    if (!GetWindowPoints(ref elementSet, ref ixteRelList))
                    {
                        return false;
                    }
                    #endregion
                }
                else if (m_DisplayForm.AllInstancesChecked)
                {
                    #region Get all trees
                    if (!GetAllPointsWithType(ref elementSet, ref ixteRelList))
                    {
                        return false;
                    }
                    #endregion // Get all trees
                }
                // The new picks replace the previous set rather than adding to it.
                m_InstanceSet = elementSet;
                boolRetVal = true;
                // Called after the assignment so that the form sees the new InstanceSet when it
                // refreshes its list.
                m_DisplayForm.UpdateListView();
            }
            return boolRetVal;
        }

        #region Properties
        public Document Document
        {
            get { return m_Document; }
        }

        public List<FamilySymbol> ExistingPlantSymbolList
        {
            get { return m_ExistingPlantSymbolList; }
            // Setting this replaces the list built by the constructor; DisplayUI's emptiness check
            // reads whichever list is current.
            set { m_ExistingPlantSymbolList = value; }
        }

        public ElementSet InstanceSet
        {
            get { return m_InstanceSet; }
        }

        public TransactionContainer TransactionContainer
        {
            get { return m_TransactionContainer; }
            set { m_TransactionContainer = value; }
        }
        #endregion
    }
}
