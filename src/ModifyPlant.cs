/*
 * Builds the data behind a modify-plants dialog and applies the dialog's edits to planting family
 * instances in the open Revit document. The constructor fills two lists, both grouped by family
 * name and sorted: every loaded planting type, and only the types that have placed instances. The
 * form reads these lists through the read-only properties. Run then shows the form in a loop until
 * Cancel. Each pass picks plants by single pick, window or all instances of a type, then changes
 * their type, height or width inside the shared transaction container, which DisplayUI commits or
 * rolls back. A type change also rewrites the symbol ID on linked generic model placement
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// Holds one document and one transaction container for its lifetime. The form is constructed
    /// with this object, and the constructor fills both lists before any form exists.
    /// </summary>
    public class ModifyPlant
    {
        #region Class Member Variables
        private Autodesk.Revit.ApplicationServices.Application m_CurApplication;
        private Document m_Document;
        ModifyPlantForm m_DisplayForm;
        /// <summary>
        /// Every planting type loaded in the document, with one container per family name (matched
        /// ignoring case), whether or not any instance of it is placed.
        /// </summary>
        private List<FamilyContainer> m_PlantFamilyList;
        /// <summary>
        /// Only types that have at least one placed planting instance, grouped the same way. It is
        /// rebuilt after each applied modification.
        /// </summary>
        private List<FamilyContainer> m_ExistingPlantFamilyList;
        /// <summary>
        /// Shared by every step that edits the document. The public setter can replace it, after
        /// which later Start, Commit and Rollback calls in this class go to the new container.
        /// </summary>
        private TransactionContainer m_TransactionContainer;
        #endregion //Class Member Variables

        #region Class Constructor
        public ModifyPlant(Document _CurDocument)
        {
            this.m_CurApplication = _CurDocument.Application;
            this.m_Document = _CurDocument;

            // The container and both lists are created before InitializeListData, which fills the
            // lists and starts transactions through this container.
            m_TransactionContainer = new TransactionContainer(m_Document);
            m_PlantFamilyList = new List<FamilyContainer>();
            m_ExistingPlantFamilyList = new List<FamilyContainer>();

            // This can show a modal prompt to load a default family when no planting types exist,
            // so constructing this object may block on user input.
            InitializeListData();
        }
        #endregion //Class Constructor


        #region Class Methods

        public void PopulateFamilyAndSymbolLists()
        {
            // Passes false so a refresh never prompts to load the default family; only the
            // constructor path asks.
            PopulateFamilyAndSymbolLists(false);
        }

        /// <summary>
        /// Gets all plant types and families in the Revit model.
        /// </summary>
        private void PopulateFamilyAndSymbolLists(Boolean _bCheckForFamily)
        {
            // Groups the loaded planting types by family name. When asked and nothing was found,
            // it offers to load a default conifer family and adds that family's types. Finally it
            // sorts each family's types. The index i is reused by every grouping loop below.
            int i = 0;
            // Cleared first, so a repeated call rebuilds the list rather than appending to it.
            m_PlantFamilyList.Clear();
            FilteredElementCollector m_FamilySymbolCollector = new FilteredElementCollector(this.m_Document);
            FilteredElementIterator m_FamilySymbolIterator = m_FamilySymbolCollector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Planting).GetElementIterator();

            FilteredElementCollector m_FamilyInstanceCollector = new FilteredElementCollector(this.m_Document);
            List<Element> m_FamilyInstanceList;
            // Instances are collected once up front and then scanned again for every symbol, so
            // the work grows with the number of types times the number of instances.
            m_FamilyInstanceList = m_FamilyInstanceCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements().ToList();

            // The reading pass runs inside a transaction that is rolled back at the end, so
            // nothing done during it is kept in the document.
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("GetFamilyInformationTransaction"));

            // Created once outside the symbol loop, so any z offset it gains carries over from one
            // symbol to the next.
            Eps_Point LastPoint = new Eps_Point();
            FamilySymbol CurrentSymbol = null;
            FamilyInstance CurrentInstance = null;
            List<Eps_Point> PointsList = null;
            LocationPoint CurrentLocationPoint = null;
            Eps_Point CurrentPoint = null;
            
            // Reset puts the iterator before the first element, so MoveNext starts from the
            // beginning.
            m_FamilySymbolIterator.Reset();
            while (m_FamilySymbolIterator.MoveNext())
            {
                CurrentSymbol = m_FamilySymbolIterator.Current as FamilySymbol;
                // The collector already filters by class and category. This repeats the planting
                // check against the symbol's own category id and skips symbols whose category is
                // null.
                if (CurrentSymbol != null && CurrentSymbol.Category != null && CurrentSymbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode())
                {
                    // Reset for each symbol. It stays null when the symbol has no placed
                    // instances, and the count check below relies on that.
                    PointsList = null;

                    foreach (Element CurrentElement in m_FamilyInstanceList)
                    {
                        CurrentInstance = CurrentElement as FamilyInstance;
                        // An instance belongs to the current symbol when their UniqueId strings
                        // match, ignoring case.
                        if (CurrentInstance != null && CurrentInstance.Symbol != null && CurrentInstance.Symbol.Category != null &&
                            CurrentInstance.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode() &&
                            String.Compare(CurrentSymbol.UniqueId, CurrentInstance.Symbol.UniqueId, true) == 0)
                        {
                            if (PointsList == null)
                            {
                                PointsList = new List<Eps_Point>();
                            }

                            CurrentLocationPoint = CurrentInstance.Location as LocationPoint;
                            // An instance whose location is already in the list adds no new point,
                            // so two plants at the same spot count once.
                            CurrentPoint = new Eps_Point(CurrentLocationPoint.Point);
                            if (!RevitUtility.IsPointInPointList(CurrentPoint, PointsList))
                            {
                                PointsList.Add(CurrentPoint);
                            }
                        }
                    }

                    // With the instance locations gathered, LastPoint's z is raised in steps of
                    // 1.0 until no point in the list matches it under eplGeoE_ArePntsDuplicates3D.
                    // For example, a LastPoint matching one location is bumped once, then the
                    // whole list is checked again.
                    if (PointsList != null && PointsList.Count > 0)
                    {
                        Boolean DuplicateFound = true;
                        // The for loop breaks on the first match and the while loop restarts the
                        // scan, so after each bump every point is tested again against the new z.
                        while (DuplicateFound)
                        {
                            DuplicateFound = false;
                            for (int i1 = 0; i1 < PointsList.Count; i1++)
                            {
                                if (EPShared.eplGeoE_ArePntsDuplicates3D(PointsList[i1], LastPoint))
                                {
                                    LastPoint.z += 1.0;
                                    DuplicateFound = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Family names are matched ignoring case. The first type of a family creates
                    // its container, later types are appended in iteration order, and the final
                    // sort fixes the order.
                    Boolean bFamilyNameFound = false;
                    for (i = 0; i < m_PlantFamilyList.Count; i++)
                    {
                        if (String.Compare(m_PlantFamilyList[i].FamilyName, CurrentSymbol.Family.Name, true) == 0)
                        {
                            m_PlantFamilyList[i].FamilySymbolList.Add(CurrentSymbol);
                            bFamilyNameFound = true;
                            break;
                        }
                    }

                    if (!bFamilyNameFound)
                    {
                        FamilyContainer CurrentFamilyContainer = new FamilyContainer(CurrentSymbol.Family.Name);
                        CurrentFamilyContainer.FamilySymbolList.Add(CurrentSymbol);
                        m_PlantFamilyList.Add(CurrentFamilyContainer);
                    }
                }
            }
            // Discards the reading transaction opened above. The default family load below runs in
            // its own transaction, which is committed.
            m_TransactionContainer.Rollback();
            String strFilename = String.Empty;

            // The prompt appears only on the constructor path, and only when no planting type was
            // found at all.
            if (_bCheckForFamily && m_PlantFamilyList.Count == 0)
            {
                List<string> WarningOptionsList = new List<string>();
                WarningOptionsList.Add(EPShared.LocalRM.GetString("LoadDefaultFamilyOption"));
                WarningOptionsList.Add(EPShared.LocalRM.GetString("ContinueWOLoadFamilyOption"));

                WarningOptionsForm DisplayForm = new WarningOptionsForm(m_Document.PathName, "ModifyPlants", EPShared.LocalRM.GetString("PlantingFamilyNotLoadedMessage"), WarningOptionsList);
                DisplayForm.ShowDialog();
                // Loading happens only when the dialog returns OK and the chosen option text
                // equals the localized load option, compared ignoring case. Any other choice
                // leaves the list empty.
                if (DisplayForm.DialogResult == DialogResult.OK && String.Compare(DisplayForm.WarningOption, EPShared.LocalRM.GetString("LoadDefaultFamilyOption"), true) == 0)
                {
                    Family ImportedFamily = null;

                    // When the default family file cannot be found, nothing is loaded and no
                    // message is shown here.
                    if (RevitUtility.GetFullFamilyFilenameIfExist("Planting\\Conifer", "LC Conifers.rfa", ref strFilename))
                    {
                        m_TransactionContainer.Start(EPShared.LocalRM.GetString("LoadPlantFamilyTransaction") + Path.GetFileName(strFilename));
                        // The load and its commit run before the symbol ids are read, so the
                        // imported types exist as elements when GetElement is called.
                        RevitUtility.LoadFamily(m_Document, strFilename, out ImportedFamily, true, ref m_TransactionContainer);
                        m_TransactionContainer.Commit();

                        // Add the new family to our Plant Family list to be displayed
                        if (ImportedFamily != null && ImportedFamily.GetFamilySymbolIds() != null)
                        {
                            // Each symbol id is resolved through the document. Ids that do not
                            // give a FamilySymbol are skipped, and the rest are grouped by family
                            // name exactly like the loop above.
                            foreach (ElementId CurrentFamilySymbolElementId in ImportedFamily.GetFamilySymbolIds())
                            {
                                FamilySymbol CurrentFamilySymbol = m_Document.GetElement(CurrentFamilySymbolElementId) as FamilySymbol;
                                if (CurrentFamilySymbol != null)
                                {
                                    Boolean bFamilyNameFound = false;
                                    for (i = 0; i < m_PlantFamilyList.Count; i++)
                                    {
                                        if (String.Compare(m_PlantFamilyList[i].FamilyName, CurrentFamilySymbol.Family.Name, true) == 0)
                                        {
                                            m_PlantFamilyList[i].FamilySymbolList.Add(CurrentFamilySymbol);
                                            bFamilyNameFound = true;
                                            break;
                                        }
                                    }

                                    if (!bFamilyNameFound)
                                    {
                                        FamilyContainer CurrentFamilyContainer = new FamilyContainer(CurrentFamilySymbol.Family.Name);
                                        CurrentFamilyContainer.FamilySymbolList.Add(CurrentFamilySymbol);
                                        m_PlantFamilyList.Add(CurrentFamilyContainer);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Sorting runs on every path, including after a default load, so each family's types
            // end up in FamilySymbolComparer order.
            FamilySymbolComparer FSComparer = new FamilySymbolComparer();
            for (i = 0; i < m_PlantFamilyList.Count; i++)
            {
                m_PlantFamilyList[i].FamilySymbolList.Sort(FSComparer);
            }
        }

        /// <summary>
        /// Fills the loaded-types list first, which may raise the default family prompt, and then
        /// the placed-types list.
        /// </summary>
        void InitializeListData()
        {
            PopulateFamilyAndSymbolLists(true);
            PopulateExistingPlantList();
        }

        /// <summary>
        /// Gets all plant types and families in the Revit model.
        /// </summary>
        private void PopulateExistingPlantList()
        {
            // Walks every placed planting instance and records each family and each type once,
            // giving the types in actual use grouped by family name. The two flags carry results
            // out of the inner loops and are reset on the found path, so each instance starts with
            // both false.
            int index = 0;
            bool bFamilyNameFound = false;
            bool bFamilyTypeFound = false;

            m_ExistingPlantFamilyList.Clear();
            FilteredElementCollector coll = new FilteredElementCollector(this.m_Document);
            IList<Element> elements = coll.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements();
            FamilyInstance fInstance;

            foreach (Element element in elements)
            {
                fInstance = element as FamilyInstance;
                if (fInstance != null && fInstance.Symbol != null && fInstance.Symbol.Category != null &&
                    fInstance.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode())
                {
                    for (index = 0; index < m_ExistingPlantFamilyList.Count; index++)
                    {
                        // Family names and type names are both compared ignoring case. A type is
                        // added only when no type of that name is already in the family's
                        // container.
                        if (String.Compare(m_ExistingPlantFamilyList[index].FamilyName, fInstance.Symbol.Family.Name, true) == 0)
                        {
                            // We can have two types in the "LC Conifers" family with the same name, for example.
                            // So here we check to see if the type already exists in the list, and if not, we add it.
                            for(int i = 0; i < m_ExistingPlantFamilyList[index].FamilySymbolList.Count; i++)
                            {
                                if (String.Compare(m_ExistingPlantFamilyList[index].FamilySymbolList[i].Name, fInstance.Symbol.Name, true) == 0)
                                {
                                    bFamilyTypeFound = true;
                                    break;
                                }
                            }
                            if (!bFamilyTypeFound)
                            {
                                m_ExistingPlantFamilyList[index].FamilySymbolList.Add(fInstance.Symbol);
                            }
                            else
                                bFamilyTypeFound = false;
                            bFamilyNameFound = true;
                            break;
                        }
                    }

                    // No container exists yet for this family name, so one is created holding this
                    // instance's type.
                    if (!bFamilyNameFound)
                    {
                        FamilyContainer CurrentFamilyContainer = new FamilyContainer(fInstance.Symbol.Family.Name);
                        CurrentFamilyContainer.FamilySymbolList.Add(fInstance.Symbol);
                        m_ExistingPlantFamilyList.Add(CurrentFamilyContainer);
                    }
                    else
                        bFamilyNameFound = false;
                }
            }
            // Sorted after every rebuild, so the order does not depend on the order in which the
            // collector returned instances.
            FamilySymbolComparer FSComparer = new FamilySymbolComparer();
            for (int i = 0; i < m_ExistingPlantFamilyList.Count; i++)
            {
                m_ExistingPlantFamilyList[i].FamilySymbolList.Sort(FSComparer);
            }
        }

        /// <summary>
        /// Blocks until the user cancels the form. All edits are made, and committed or rolled
        /// back, inside DisplayUI.
        /// </summary>
        public void Run()
        {
            DisplayUI();
        }

        private bool DisplayUI()
        {
            bool bSuccess = false;


            // Warns when no placed plants exist, but still goes on to open the form.
            if(m_ExistingPlantFamilyList.Count <= 0)
                RevitMessageBox.Show(EPShared.LocalRM.GetString("ModifyPlantNoFamilyMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);

            // Starts at OK so the loop body runs at least once.
            DialogResult result = DialogResult.OK;
            // One form instance is shown repeatedly and disposed when the loop ends. While the
            // loop runs, m_DisplayForm refers to it, and the helper methods below read its
            // options.
            using (m_DisplayForm = new ModifyPlantForm(this))
            {
                while (result != DialogResult.Cancel)
                {
                    // Every pass ends with a commit when ShowDialog reports success and a rollback
                    // otherwise, including the final Cancel pass. A pick cancelled midway
                    // therefore discards the transaction started for that pass.
                    bSuccess = ShowDialog(ref result);
                    if (bSuccess)
                    {
                        m_TransactionContainer.Commit();
                    }
                    else
                    {
                        m_TransactionContainer.Rollback();
                    }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Handles the form's Retry result by letting the user pick elements. For each planting
        /// instance picked, it sets the form's family and type boxes to that instance's family and
        /// type, so with several picks the last plant wins. Each non-plant element raises an error
        /// message. It returns false only when the pick is cancelled or yields no set.
        /// </summary>
        private bool GetFindSymbol()
        {
            ElementSet SymbolSet = null;

            if (!RevitUtility.GetElementsFromProject(this.m_Document, EPShared.LocalRM.GetString("PickPlantMessage"), ref SymbolSet, true) || SymbolSet == null)
            {
                return false;   // User canceled the operation
            }

            // Make sure that only Plant family instances get set to the plat list
            FamilyInstance CurrentFamilyInstance;
            
            foreach (Element CurrentElement in SymbolSet)
            {
                CurrentFamilyInstance = CurrentElement as FamilyInstance;
                if (CurrentFamilyInstance != null && CurrentFamilyInstance.Symbol != null && CurrentFamilyInstance.Symbol.Category != null &&
                    CurrentFamilyInstance.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode())
                {
                    m_DisplayForm.SetExistingPlantFamilyComboBox(CurrentFamilyInstance.Symbol.Family.Name);
                    m_DisplayForm.SetExistingPlantNameComboBox(CurrentFamilyInstance.Symbol.Name);
                }
                else
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectNotSupportforModifyingPlantMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                }
            }
            return true;
        }

        private bool GetSinglePoint(ref ElementSet _InstanceSet, ref List<Eps_Point> _PointList)
        {
            
            ElementSet SelectionSet = null;

            // Uses PickObjects so several plants can be picked one at a time. A cancelled or empty
            // selection returns false and leaves both output collections unchanged.
            if (!RevitUtility.GetElementsFromProject(m_Document, EPShared.LocalRM.GetString("PickPlantsMessage"), ref SelectionSet, true,
                                                                                                PickMethod.PickObjects) ||
                                                                                                SelectionSet == null || SelectionSet.Size == 0)
            {
                return false;   //User canceled out
            }

            // Regenerates the document before reading locations, so the points reflect the current
            // model state.
            m_Document.Regenerate();

            FamilyInstance CurrentFamilyInstance;
            LocationPoint CurrentLocationPoint;
            Eps_Point CurrentPoint;

            foreach (Element CurrentElement in SelectionSet)
            {
                CurrentFamilyInstance = CurrentElement as FamilyInstance;
                // Location is read from the element even when it is not a FamilyInstance; both
                // cast results are used only when every check below passes.
                CurrentLocationPoint = CurrentElement.Location as LocationPoint;

                if (CurrentFamilyInstance != null && CurrentFamilyInstance.Symbol != null && CurrentFamilyInstance.Symbol.Category != null &&
                    CurrentFamilyInstance.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode() && CurrentLocationPoint != null)
                {
                    CurrentPoint = new Eps_Point(CurrentLocationPoint.Point);
                    // Instances are deduplicated by location. A second plant at an already-listed
                    // point is reported as already picked and left out of the set, even when it is
                    // a different element.
                    if (!RevitUtility.IsPointInPointList(CurrentPoint, _PointList))
                    {
                        _PointList.Add(CurrentPoint);
                        // The point list and the instance set grow together, so every instance in
                        // the set has its point in the list.
                        _InstanceSet.Insert(CurrentElement);
                    }
                    else
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("PlantAlreadyPickedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // Anything that is not a located planting instance gets its own error message,
                    // and the rest of the selection is still processed.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("ObjectNotSupportforModifyingPlantMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);
                }
            }

            return true;
        }

        /// <summary>
        /// Works like GetSinglePoint but uses window selection. Non-plants and plants at an
        /// already-listed point are skipped silently instead of being reported.
        /// </summary>
        private bool GetWindowPoints(ref ElementSet _InstanceSet, ref List<Eps_Point> _PointList)
        {
            ElementSet SelectionSet = null;
            if (!RevitUtility.GetElementsFromProject(this.m_Document, EPShared.LocalRM.GetString("PickPlantsMessage"), ref SelectionSet, true,
                                                                                                PickMethod.WindowSelect) ||
                                                                                                SelectionSet == null || SelectionSet.Size == 0)
            {
                return false;   //User canceled out
            }

            FamilyInstance CurrentFamilyInstance;
            LocationPoint CurrentLocationPoint;
            Eps_Point CurrentPoint;

            // Regenerates after the selection and before any location is read.
            m_Document.Regenerate();

            foreach (Element CurrentElement in SelectionSet)
            {
                CurrentFamilyInstance = CurrentElement as FamilyInstance;
                CurrentLocationPoint = CurrentElement.Location as LocationPoint;

                if (CurrentFamilyInstance != null && CurrentFamilyInstance.Symbol != null && CurrentFamilyInstance.Symbol.Category != null &&
                    CurrentFamilyInstance.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode() && CurrentLocationPoint != null)
                {
                    CurrentPoint = new Eps_Point(CurrentLocationPoint.Point);
                    if (!RevitUtility.IsPointInPointList(CurrentPoint, _PointList))
                    {
                        _PointList.Add(CurrentPoint);
                        _InstanceSet.Insert(CurrentElement);
                    }
                }
            }
          

            return true;
        }

        /// <summary>
        /// Selects every placed planting instance whose type name and family name both match the
        /// form's ExistingType, ignoring case, keeping the first instance found at each location.
        /// It returns false only when the document has no planting instances. It returns true with
        /// an empty set when nothing matches or ExistingType is null.
        /// </summary>
        private bool GetAllPointsWithType(ref ElementSet _InstanceSet, ref List<Eps_Point> _PointList)
        {
            FilteredElementCollector m_FamilyCollector = new FilteredElementCollector(this.m_Document);
            IList<Element> m_FamilyInstanceList = m_FamilyCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements();
            if (m_FamilyInstanceList == null || m_FamilyInstanceList.Count == 0)
                return false;

            FamilyInstance CurrentFamilyInstance;
            LocationPoint CurrentLocationPoint;
            Eps_Point CurrentPoint;

            foreach (Element CurrentElement in m_FamilyInstanceList)
            {
                CurrentFamilyInstance = CurrentElement as FamilyInstance;
                CurrentLocationPoint = CurrentElement.Location as LocationPoint;

                // Instances match by family name and type name, so same-named types in other
                // families are left out.
                if (CurrentFamilyInstance != null && CurrentFamilyInstance.Symbol != null && m_DisplayForm.ExistingType != null &&
                    String.Compare(CurrentFamilyInstance.Symbol.Name, m_DisplayForm.ExistingType.Name, true) == 0 &&
                    String.Compare(CurrentFamilyInstance.Symbol.Family.Name, m_DisplayForm.ExistingType.Family.Name, true) == 0 &&
                    CurrentFamilyInstance.Symbol.Category != null &&
                    CurrentFamilyInstance.Symbol.Category.Id.IntegerValue == BuiltInCategory.OST_Planting.GetHashCode() && CurrentLocationPoint != null)
                {
                    CurrentPoint = new Eps_Point(CurrentLocationPoint.Point);
                    if (!RevitUtility.IsPointInPointList(CurrentPoint, _PointList))
                    {
                        _PointList.Add(CurrentPoint);
                        _InstanceSet.Insert(CurrentElement);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Shows the form once and acts on its result: Cancel returns false, Retry goes to
        /// GetFindSymbol, and any other result starts the modification transaction, gathers target
        /// plants with the chosen selection mode and applies the checked changes. The transaction
        /// starts before the pick, so a cancelled pick returns false with the transaction open, and
        /// DisplayUI then rolls it back.
        /// </summary>
        private bool ShowDialog(ref DialogResult _DialogResult)
        {

            m_DisplayForm.ShowDialog();

            _DialogResult = m_DisplayForm.DialogResult;
            // Cancel returns before any transaction is started here; DisplayUI still calls
            // Rollback afterwards.
            if (_DialogResult == DialogResult.Cancel)
            {
                return false;
            }
            if (_DialogResult == DialogResult.Retry)
            {
                return GetFindSymbol();
            }
            
            // We need to process the action
            m_TransactionContainer.Start(EPShared.LocalRM.GetString("ModifyPlantsTransaction"));
            
            ElementSet InstanceSet = new ElementSet();
            List<Eps_Point> PointList = new List<Eps_Point>();
            
            // The selection options are tested in this order, and only the first checked one is
            // used. If none is checked, the instance set stays empty and the loop below changes
            // nothing.
            if (m_DisplayForm.SelectionSetChecked)
            {
                if (!GetSinglePoint(ref InstanceSet, ref PointList))
                {
                    return false;   //User canceled out
                }
            }
            else if(m_DisplayForm.WindowSelectChecked)
            {
                if (!GetWindowPoints(ref InstanceSet, ref PointList))
                {
                    return false;   //User canceled out
                }
            }
            else if (m_DisplayForm.AllInstancesChecked)
            {

                if (!GetAllPointsWithType(ref InstanceSet, ref PointList))
                {
                    return false;
                }
            }

            // make sure that the parameters are valid otherwise don't change anything
            // note: we will move forward only if we have a valid height and width.
            // next iteration we may want to check if we have a valid type.
            Boolean bPlantHeightValid = true, bPlantWidthValid = true;

            FamilyInstance CurrentElement;
            // Holds the placement IDs read from instances whose type changes, each kept once. The
            // list is passed to UpdatePlacementFamilyInstances after the loop.
            List<string> RemoveIDList = new List<string>();
            Parameter CurrentParameter = null;
            // Shared across loop passes and reset to empty after each type change, so an instance
            // without a placement ID never receives the previous instance's value.
            String strID = string.Empty;

            // setup the progress bar and display it
            ProgressBarForm progressBarForm = new ProgressBarForm();
            progressBarForm.MinValue = 0;
            // The bar counts one step per instance; with an empty set, 1000 is used as the
            // maximum.
            progressBarForm.MaxValue = InstanceSet.Size;
            if (InstanceSet.Size <= 0)
                progressBarForm.MaxValue = 1000;
            progressBarForm.Message = EPShared.LocalRM.GetString("ProgressbarSavingModifiedPlantsMessage");
            progressBarForm.ShowForm();
            progressBarForm.Refresh();

            // Modify the points
            m_TransactionContainer.BeginTransaction();
            
            foreach(Element e in InstanceSet)
            {
                CurrentElement = e as FamilyInstance;
                
                // Type, height and width are independent, so any combination of the three checked
                // options is applied to each instance in one pass.
                if (m_DisplayForm.ModifyPlantTypeChecked)
                {   // Change the type
                    // Save off the placement ID of the current familyInstance so it can be updated to the new familyInstance
                    CurrentParameter = CurrentElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                    // An empty or missing placement ID is not recorded, and strID then stays
                    // empty, so nothing is written back after the swap.
                    if (CurrentParameter != null && CurrentParameter.AsString() != string.Empty)
                    {
                        strID = CurrentParameter.AsString();
                        if (!RemoveIDList.Contains(strID))
                        {
                            RemoveIDList.Add(strID);
                        }
                    }
                    // Every instance in the set receives the form's chosen type. The placement ID
                    // parameter is then looked up again on the changed instance rather than
                    // reusing the earlier Parameter object.
                    CurrentElement.Symbol = m_DisplayForm.Type;

                    // Set the placement ID of the new familyInstance to the one saved off from the previous familyInstance
                    CurrentParameter = CurrentElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                    if (CurrentParameter != null && strID != string.Empty)
                    {
                        CurrentParameter.Set((strID));
                    }
                    strID = string.Empty;
                }
                // A height of zero leaves the height unchanged. Negative values pass this check,
                // because only the absolute value is compared.
                if (m_DisplayForm.ModifyPlantHeightChecked && Math.Abs(m_DisplayForm.PlantHeight) > 0.0)
                {   // Change the height, if all points are bad error out
                    // Once an instance lacks the height parameter, this flag stays false and no
                    // later instance gets a height, while instances processed earlier keep theirs.
                    // Width below works the same way with its own flag.
                    if (bPlantHeightValid)
                    {
                        CurrentParameter = CurrentElement.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter);
                        if (CurrentParameter != null)
                        {

                            CurrentParameter.Set(m_DisplayForm.PlantHeight);
                        }
                        else
                        {
                            bPlantHeightValid = false;
                        }
                    }
                }
                if (m_DisplayForm.ModifyPlantWidthChecked && Math.Abs(m_DisplayForm.PlantWidth) > 0.0)
                {   // Chnage the width, if all points are bad error out
                    if (bPlantWidthValid)
                    {
                        CurrentParameter = CurrentElement.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter);
                        if (CurrentParameter != null)
                        {

                            CurrentParameter.Set(m_DisplayForm.PlantWidth);
                        }
                        else
                        {
                            bPlantWidthValid = false;
                        }
                    }
                }

                // update the progress bar
                progressBarForm.UpdateProgressBar(1);
            }

            // Capture the rest of that family type and update its source familyInstance
            if (RemoveIDList != null && RemoveIDList.Count > 0)
            {
                // Runs only when at least one changed instance carried a placement ID. The
                // UniqueId of the new type is what gets written to the matching placement
                // instances.
                UpdatePlacementFamilyInstances(RemoveIDList, m_DisplayForm.Type.UniqueId);
            }

            // commit the transactions and clean up
            m_TransactionContainer.EndTransaction();
            // The bar is set to full and left on screen for 300 ms before it closes.
            progressBarForm.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            progressBarForm.Close();
            // Rebuilds the placed-types list so the next showing of the form reflects the new
            // types.
            PopulateExistingPlantList();
            return true;
        }

        /// <summary>
        /// Finds generic model instances whose type's IxnelixIDGenericModelFamilyParameter equals
        /// IxnelixID.FamilyInstancePlacement formatted as three digits with leading zeros (a value
        /// of 7 gives "007") and which carry the unique ID parameter. For each whose UniqueId
        /// matches a list entry, ignoring case, it writes the symbol ID when that parameter is
        /// writable. Matched entries are removed from the caller's list, so the list passed in is
        /// consumed.
        /// </summary>
        private void UpdatePlacementFamilyInstances(List<String> _PlacementIDList, String _strSymbolID)
        {
            FilteredElementCollector CurrentCollector = new FilteredElementCollector(m_Document);
            CurrentCollector.OfClass(typeof(FamilyInstance));
            CurrentCollector.OfCategory(BuiltInCategory.OST_GenericModel);

            Parameter IxnelixIDParameter = null;
            Parameter SymbolIDParameter = null;

            FamilyInstance FindFamilyInstance = null;
            // The query is lazy. Its where clause assigns into the local parameter variables as a
            // side effect and is evaluated only when ToList runs.
            var FamilyInstanceList = from CurrentElement in CurrentCollector
                                     where
                                        (FindFamilyInstance = CurrentElement as FamilyInstance) != null &&
                                        (IxnelixIDParameter = FindFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null &&
                                        String.Compare(IxnelixIDParameter.AsString(), ((int)IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0 &&
                                        CurrentElement.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter) != null
                                     select CurrentElement;

            List<Element> foundFamilyInstanceList = null;
            // An ApplicationException while the query is evaluated ends the method without
            // changing anything.
            try
            {
                foundFamilyInstanceList = FamilyInstanceList.ToList();
            }
            catch (ApplicationException)
            {
                return;
            }

            IxnelixIDParameter = null;
            SymbolIDParameter = null;

            Parameter CurrentParameter;
            foreach (Element CurrentElement in foundFamilyInstanceList)
            {
                FamilyInstance CurrentFamilyInstance = CurrentElement as FamilyInstance;

                // The loop repeats the category and type-parameter checks from the query before
                // matching.
                if (CurrentFamilyInstance != null && CurrentFamilyInstance.Category != null &&
                    CurrentFamilyInstance.Category.Id.IntegerValue == BuiltInCategory.OST_GenericModel.GetHashCode())
                {
                    IxnelixIDParameter = CurrentFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                    if (IxnelixIDParameter != null)
                    {
                        if (String.Compare(IxnelixIDParameter.AsString(), ((int)IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
                        {
                            CurrentParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                            if (CurrentParameter != null)
                            {
                                for (int i = 0; i < _PlacementIDList.Count; i++)
                                {
                                    if (String.Compare(CurrentFamilyInstance.UniqueId, _PlacementIDList[i], true) == 0)
                                    {
                                        SymbolIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.SymbolIDGenericFamilyParameter);
                                        if (SymbolIDParameter != null && !SymbolIDParameter.IsReadOnly)
                                        {
                                            SymbolIDParameter.Set(_strSymbolID);
                                        }
                                        // Removing the matched entry before the break keeps the
                                        // index valid and stops a later instance with the same
                                        // UniqueId from matching again. Entries are removed even
                                        // when the symbol ID parameter is missing or read-only.
                                        _PlacementIDList.RemoveAt(i);
                                        break;
                                    }
                                }
                                // Returns early once every placement ID has been matched. Entries
                                // that never match stay in the caller's list.
                                if (_PlacementIDList.Count == 0)
                                    return;
                            }
                        }
                    }
                }
            }
        }

        #endregion // Class Methods

        #region Class Properties

        /// <summary>
        /// Wraps the live list rather than a copy, so later rebuilds show through a view already
        /// handed out. Callers cannot add or remove items through it.
        /// </summary>
        public ReadOnlyCollection<FamilyContainer> PlantFamilyList
        {
            get
            {
                return new ReadOnlyCollection<FamilyContainer>(m_PlantFamilyList);
            }
        }
        /// <summary>
        /// The same live read-only view over the placed-types list, which ShowDialog rebuilds after
        /// each applied modification.
        /// </summary>
        public ReadOnlyCollection<FamilyContainer> ExistingPlantFamilyList
        {
            get
            {
                return new ReadOnlyCollection<FamilyContainer>(m_ExistingPlantFamilyList);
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
        /// Replacing the container redirects every later Start, Commit and Rollback made by this
        /// class, including those in DisplayUI's loop.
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
        #endregion // Class Properties
    }
}
