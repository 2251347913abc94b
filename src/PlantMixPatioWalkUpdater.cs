/*
 * Keeps Plant Mix and Patio/Walk generic models tied to the region elements they name, and deletes
 * those models once their region is gone. AddElements scans a document for generic models whose
 * family type marks them as Plant Mix or Patio/Walk, and records the topography sub-region or
 * detail filled region that each instance's unique-id parameter points to. Execute gets each
 * change set as an IUpdater. It drops tracked regions that can no longer be read and links models
 * added in the change. For changes without such additions it queues the unique ids of deleted
 * tracked regions and deletes every model naming them. RemoveElements forgets the regions of a
 * closing document, and together with AddElements moves an open-document counter down and up.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Autodesk.Revit.DB; 
using Autodesk.Revit.DB.Architecture;

namespace DraviLix
{
    /// <summary>
    /// Implements Revit's IUpdater; one instance keeps a single tracked-region list for all
    /// documents, which is why RemoveElements filters that list by document path and title.
    /// </summary>
    public class PlantMixPatioWalkUpdater : Autodesk.Revit.DB.IUpdater
    {
        // Updater UniqueId
        private static AddInId m_ApplicationId = new AddInId(new Guid("da9d271e-f7a0-4291-8837-02947862c85e"));
        /// <summary>
        /// The updater identity combines the add-in id above with a second fixed GUID; GetUpdaterId
        /// returns it, so changing either GUID changes the identity Revit registers this updater
        /// under.
        /// </summary>
        private static UpdaterId m_UpdaterId = new UpdaterId(m_ApplicationId, new Guid("456f44ff-00b1-46dc-ad2a-9eb52be3c270"));

        /// <summary>
        /// Tracked regions as (UniqueId, element) pairs. The key keeps the unique id available
        /// after the element is deleted and can no longer be read, and it is what gets compared
        /// with each model's unique-id parameter.
        /// </summary>
        private List<KeyValuePair<string, Element>> m_RegionElementList;
        /// <summary>
        /// Raised by AddElements and lowered by RemoveElements; DocumentsOpenCount reports it.
        /// </summary>
        private int m_nDocumentsOpenCount;

        public PlantMixPatioWalkUpdater()
        {
            m_RegionElementList = new List<KeyValuePair<string, Element>>();
        }

        /// <summary>
        /// This method is called when elements are added or deleted. Added Plant Mix and Patio/Walk generic models are linked to
        /// the region elements named by their 'Unique id' parameter values. When such a region element is deleted, the generic
        /// models that belong to it are deleted as well.
        /// </summary>
        /// <param name="_Data"></param>
        public void Execute(UpdaterData _Data)
        {
            Document CurrentDocument = _Data.GetDocument();
            bool bAddedElements = false;

            ElementId CurrentElementId = null;
            List<string> DeletedElementUniqueIds = null;
            // Walks backwards so RemoveAt does not shift entries still to be visited. Reading Id
            // of a tracked element that no longer exists throws InvalidOperationException; such
            // entries are dropped and their stored unique id is queued for the model clean-up
            // further down.
            for (int i = m_RegionElementList.Count - 1; i >= 0; i--)
            {
                try
                {
                    CurrentElementId = m_RegionElementList[i].Value.Id;
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                {
                    if (DeletedElementUniqueIds == null)
                    {
                        DeletedElementUniqueIds = new List<string>();
                    }
                    DeletedElementUniqueIds.Add(m_RegionElementList[i].Key);
                    m_RegionElementList.RemoveAt(i);
                }
            }

            // Additions
            Parameter IxnelixIDParameter = null;
            Parameter UniqueIDParameter = null;

            FilteredElementCollector CurrentCollector = null;
            List<Element> ListRegionMasses = null;

            // For each added element, build the candidate region list once, then link the element
            // if it is a Plant Mix or Patio/Walk model.
            foreach (ElementId CurrentElementID in _Data.GetAddedElementIds())
            {
                // Candidates are built lazily on the first added id, so a change without additions
                // never runs these collectors. Regions already tracked are left out, so a model
                // naming a tracked region does not add a second entry for it.
                if (ListRegionMasses == null)
                {
                    // Gather together all of the sub-regions:
                    ListRegionMasses = new List<Element>();
                    CurrentCollector = new FilteredElementCollector(CurrentDocument);
                    IList<Element> Elements = CurrentCollector.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();

                    foreach (Element CurrentElement in Elements)
                    {
                        // Only topography surfaces whose name matches the localized sub-region
                        // resource string, compared case-insensitively, become candidates.
                        if (CurrentElement != null)
                        {
                            // Is it a Region or Sub-Region?
                            if (String.Compare(CurrentElement.Name, EPShared.LocalRM.GetString("SubRegionElement"), true) == 0)
                            {
                                // Make sure it's not already in the list
                                KeyValuePair<string, Element> TempPair = new KeyValuePair<string, Element>(CurrentElement.UniqueId, CurrentElement);
                                if (!m_RegionElementList.Contains(TempPair))
                                {
                                    ListRegionMasses.Add(CurrentElement);
                                }
                            }
                        }
                    }

                    // Gather together all of the Detail Filled Regions:
                    CurrentCollector = new FilteredElementCollector(CurrentDocument);
                    // Detail components are candidates only when their name matches the localized
                    // filled-region resource string, again case-insensitively.
                    Elements = CurrentCollector.WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_DetailComponents)).ToElements();
                    foreach (Element CurrentElement in Elements)
                    {
                        if (CurrentElement != null)
                        {
                            if (String.Compare(CurrentElement.Name, EPShared.LocalRM.GetString("DetailFilledRegionElementName"), true) == 0)
                            {
                                // Make sure it's not already in the list
                                KeyValuePair<string, Element> TempPair = new KeyValuePair<string, Element>(CurrentElement.UniqueId, CurrentElement);

                                // Make sure it's not already in the list
                                if (!m_RegionElementList.Contains(TempPair))
                                {
                                    // Not already in the list
                                    ListRegionMasses.Add(CurrentElement);
                                }
                            }
                        }
                    }
                }

                // Check if the element is a generic model
                Element TempElement = CurrentDocument.GetElement(CurrentElementID);
                FamilyInstance FindFamilyInstance = TempElement as FamilyInstance;
                if (FindFamilyInstance != null)
                {
                    // Check for the Plant Mix and Patio/Walk symbol and ixnelixID param
                    if (FindFamilyInstance.Category != null)
                    {
                        if (FindFamilyInstance.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_GenericModel))
                        {
                            // The Ixnelix id is read from the family type, not the instance. A
                            // model whose type lacks it is skipped by continue, which also
                            // bypasses setting bAddedElements for that element.
                            IxnelixIDParameter = FindFamilyInstance.Symbol.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter);
                            if (IxnelixIDParameter == null)
                            {
                                continue;
                            }
                            // The type parameter is compared case-insensitively with each enum
                            // value formatted as at least three digits, so a value of 7 would have
                            // to read "007".
                            if (String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PlantMix).ToString("000"), true) == 0 || String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PatioWalk).ToString("000"), true) == 0)
                            {

                                // The instance parameter holds the unique id of the region the
                                // model belongs to.
                                UniqueIDParameter = FindFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                                if (UniqueIDParameter != null)
                                {
                                    // ListRegionMasses is always built by now, because the lazy
                                    // block runs on the first added id. The first candidate whose
                                    // UniqueId matches case-insensitively becomes tracked.
                                    for (int j = 0; j < ListRegionMasses.Count; j++)
                                    {
                                        string strUniqueID = ListRegionMasses[j].UniqueId;
                                        if (String.Compare(UniqueIDParameter.AsString(), strUniqueID, true) == 0)
                                        {
                                            m_RegionElementList.Add(new KeyValuePair<string, Element>(ListRegionMasses[j].UniqueId, ListRegionMasses[j]));
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Set for every added element that gets this far, matching model or not; only the
                // continue above bypasses it.
                bAddedElements = true;
            }

            // Once any added element got this far, the call ends here. Deleted ids in the same
            // change, and unreadable regions queued by the first loop, then lead to no model
            // deletion in this call.
            if (bAddedElements)
            {
                return;
            }

            // Each deleted id removes at most one tracked entry, because of the break, and queues
            // its unique id.
            foreach (ElementId ElementDeletedID in _Data.GetDeletedElementIds())
            {
                for (int i = 0; i < m_RegionElementList.Count; i++)
                {
                    if (m_RegionElementList[i].Value.Id.IntegerValue == ElementDeletedID.IntegerValue)
                    {
                        if (DeletedElementUniqueIds == null)
                        {
                            DeletedElementUniqueIds = new List<string>();
                        }
                        DeletedElementUniqueIds.Add(m_RegionElementList[i].Key);
                        m_RegionElementList.RemoveAt(i);
                        break;
                    }
                }
            }

            // Nothing to clean up when no tracked region was found deleted or unreadable.
            if (DeletedElementUniqueIds == null || DeletedElementUniqueIds.Count == 0)
            {
                return;
            }

            List<string> LocatorPointIds = new List<string>();

            CurrentCollector = new FilteredElementCollector(CurrentDocument);
            // All generic model instances in the document are scanned, not only those that caused
            // a region to be tracked.
            IList<Element> CurrentElements = CurrentCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel).ToElements();

            foreach (Element CurrentElement in CurrentElements)
            {
                FamilyInstance CurrentFamilyInstance = CurrentElement as FamilyInstance;
                if (CurrentFamilyInstance != null)
                {
                    if (CurrentFamilyInstance.Category != null)
                    {
                        if (CurrentFamilyInstance.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_GenericModel))
                        {
                            // Find the symbol's ixnelixID param and check if it's a Plant Mix or Patio/Walk
                            IxnelixIDParameter = CurrentFamilyInstance.Symbol.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter);
                            if (IxnelixIDParameter != null)
                            {
                                // Same three-digit type check as for added models, so only Plant
                                // Mix and Patio/Walk models can be deleted here.
                                if (String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PlantMix).ToString("000"), true) == 0 || String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PatioWalk).ToString("000"), true) == 0)
                                {
                                    // Yes, it's a Plant Mix or Patio/Walk, check the unique id
                                    UniqueIDParameter = CurrentFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                                    if (UniqueIDParameter != null)
                                    {
                                        // A model is deleted when its unique-id parameter matches
                                        // any queued id case-insensitively. Because every model is
                                        // checked, all models naming the same deleted region are
                                        // removed together.
                                        for (int j = 0; j < DeletedElementUniqueIds.Count; j++)
                                        {
                                            string TempString = DeletedElementUniqueIds[j];
                                            if (String.Compare(UniqueIDParameter.AsString(), TempString, true) == 0)
                                            {
                                                CurrentDocument.Delete(CurrentFamilyInstance.Id);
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
        }

        /// <summary>
        /// Raises the open-document counter, then tracks each region that a Plant Mix or Patio/Walk
        /// model in the given document names. The counter is raised even when the method returns
        /// early below.
        /// </summary>
        public void AddElements(Document _CurrentDocument)
        {
            m_nDocumentsOpenCount++;

            List<string> uniqueIDs = new List<string>();

            // Iterate the document to load all generic model elements
            FilteredElementCollector CurrentCollector = new FilteredElementCollector(_CurrentDocument);
            CurrentCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            // With no generic model instances at all, nothing is tracked.
            Element FirstElement = CurrentCollector.FirstElement();

            if (FirstElement == null)
            {
                return;
            }

            FamilyInstance FindFamilyInstance = null;
            Parameter IxnelixIDParameter = null;
            List<Element> GenericModels = null;
            try
            {
                // Narrows the same collector to Plant Mix and Patio/Walk models that carry the
                // unique-id parameter. A Revit internal or application exception raised while
                // enumerating ends the method without tracking anything.
                GenericModels = CurrentCollector.Where<Element>(CurrentElement => // Need this in order to catch if region elements have been deleted
                 {
                     FindFamilyInstance = CurrentElement as FamilyInstance;
                     if (FindFamilyInstance != null)
                     {
                         IxnelixIDParameter = FindFamilyInstance.Symbol.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter);
                         if (IxnelixIDParameter != null)
                         {
                             if (String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PlantMix).ToString("000"), true) == 0 || String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PatioWalk).ToString("000"), true) == 0)
                             {
                                 return CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter) != null;
                             }
                         }
                     }
                     return false;
                 }
                 ).ToList();
            }
            catch (Autodesk.Revit.Exceptions.InternalException)
            {
                return;
            }
            catch (Autodesk.Revit.Exceptions.ApplicationException)
            {
                return;
            }

            IxnelixIDParameter = null;

            Parameter UniqueIDParameter = null;
            Boolean boolFound = false;

            CurrentCollector = new FilteredElementCollector(_CurrentDocument);
            // Sub-region candidates for this document; matched entries are removed from this list
            // as models are linked.
            IList<Element> Regions = CurrentCollector.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();


            CurrentCollector = new FilteredElementCollector(_CurrentDocument);
            IList<Element> DetailFilledRegions = CurrentCollector.WherePasses(new ElementCategoryFilter(BuiltInCategory.OST_DetailComponents)).ToElements();


            // Find any corresponding region elements

            foreach (Element TempElement in GenericModels)
            {
                FindFamilyInstance = TempElement as FamilyInstance;
                if (FindFamilyInstance != null)
                {
                    if (FindFamilyInstance.Category != null)
                    {
                        if (FindFamilyInstance.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_GenericModel))
                        {
                            IxnelixIDParameter = FindFamilyInstance.Symbol.LookupParameter(SITES.Utilities.RevitParameters.IxnelixIDGenericModelFamilyParameter);
                            if (IxnelixIDParameter != null)
                            {
                                if (String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PlantMix).ToString("000"), true) == 0 || String.Compare(IxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.PatioWalk).ToString("000"), true) == 0)
                                {
                                    UniqueIDParameter = FindFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                                    if (UniqueIDParameter != null)
                                    {
                                        // A matched region is removed from its candidate list, so
                                        // it is tracked once. A later model naming the same region
                                        // finds no match here and adds no duplicate, yet Execute
                                        // still deletes it with the region because clean-up scans
                                        // all models.
                                        for (int j = 0; j < Regions.Count; j++)
                                        {
                                            Element TempMassElement = Regions[j];

                                            if (TempMassElement != null)
                                            {
                                                if (String.Compare(TempMassElement.Name, EPShared.LocalRM.GetString("SubRegionElement"), true) == 0)
                                                {
                                                    if (String.Compare(UniqueIDParameter.AsString(), TempMassElement.UniqueId, true) == 0)
                                                    {
                                                        m_RegionElementList.Add(new KeyValuePair<string, Element>(TempMassElement.UniqueId, TempMassElement));
                                                        Regions.RemoveAt(j);
                                                        boolFound = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // Detail filled regions are searched only when no
                                        // sub-region matched this model.
                                        if (!boolFound)
                                        {
                                            // Not found in the first step, so find it in the detail filled regions
                                            for (int j = 0; j < DetailFilledRegions.Count; j++)
                                            {
                                                Element TempMassElement = DetailFilledRegions[j];
                                                if (TempMassElement != null)
                                                {
                                                    if (String.Compare(TempMassElement.Name, EPShared.LocalRM.GetString("DetailFilledRegionElementName"), true) == 0)
                                                    {
                                                        if (String.Compare(UniqueIDParameter.AsString(), TempMassElement.UniqueId, true) == 0)
                                                        {
                                                            m_RegionElementList.Add(new KeyValuePair<string, Element>(TempMassElement.UniqueId, TempMassElement));
                                                            DetailFilledRegions.RemoveAt(j);
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Reset so the next model starts without a match.
                                            boolFound = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Lowers the open-document counter and drops the tracked regions whose element belongs to
        /// the given document. A match needs both path name and title to compare as 0 through
        /// RevitUtility.CompareFileNames.
        /// </summary>
        public void RemoveElements(Document _CurrentDocument)
        {
            m_nDocumentsOpenCount--;

            ElementId TempElementId = null;
            for (int i = m_RegionElementList.Count - 1; i >= 0; i--)
            {
                try
                {
                    // Reading Id first makes an entry whose element can no longer be read throw,
                    // and such an entry is dropped whatever document it came from.
                    TempElementId = m_RegionElementList[i].Value.Id;
                    if (RevitUtility.CompareFileNames(m_RegionElementList[i].Value.Document.PathName, _CurrentDocument.PathName) == 0)
                    {
                        if (RevitUtility.CompareFileNames(m_RegionElementList[i].Value.Document.Title, _CurrentDocument.Title) == 0)
                        {
                            m_RegionElementList.RemoveAt(i);
                        }
                    }
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                {
                    m_RegionElementList.RemoveAt(i);
                }
            }
        }

        public string GetAdditionalInformation()
        {
            return "This will delete all Plant Mix and Patio/Walk Generic Models that no longer have corresponding Region/Sub-region elements.";
        }

        public ChangePriority GetChangePriority()
        {
            // Revit uses this priority to order this updater relative to others acting on the same
            // change.
            return ChangePriority.Annotations;
        }

        public UpdaterId GetUpdaterId()
        {
            return m_UpdaterId;
        }

        public string GetUpdaterName()
        {
            return "Plant Mix Patio/Walk Updater";
        }

        /// <summary>
        /// Net number of AddElements calls minus RemoveElements calls made on this instance.
        /// </summary>
        public int DocumentsOpenCount()
        {
            return m_nDocumentsOpenCount;
        }
    }
}
