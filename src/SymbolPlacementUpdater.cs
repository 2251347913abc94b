/*
 * Keeps placed plants, site components, fences and parking items in step with generic-model marker
 * instances that sit on model lines, working as a Revit updater. AddElements fills
 * m_GenericModelElementList from an open document. It groups markers by chain ID, together with
 * their island markers and the placed instances whose PlacementID points at them, and
 * RemoveElements drops a closing document's entries. Execute runs additions, deletions and
 * modifications in that order, and returns after the first of the first two phases that acts.
 * ModifyPlacement reads settings from marker parameters, pools reusable instances by PlacementID
 * and dispatches by locate type and curve shape to the Place helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using SITES;
using SITES.Utilities;

namespace DraviLix
{
  /// <summary>
  /// The same instance must receive the AddElements, Execute, UpdateGenericModelElementList and
  /// RemoveElements calls, because each of them reads or changes m_GenericModelElementList. A
  /// second instance would start with an empty list and would find no markers in Execute. The list
  /// is shared by every document passed to AddElements, so entries from several open documents sit
  /// side by side and RemoveElements tells them apart by path name and title.
  /// </summary>
  public class SymbolPlacementUpdater : IUpdater
  {
    /// <summary>
    /// Revit identifies the updater by the UpdaterId returned from GetUpdaterId, which pairs this
    /// add-in GUID with the second GUID below. Changing either GUID makes Revit see a different
    /// updater. Both fields are static, so every instance reports the same ID.
    /// </summary>
    private static AddInId m_ApplicationId = new AddInId(new Guid("da9d271e-f7a0-4291-8837-02947862c85e"));
    private static UpdaterId m_UpdaterId = new UpdaterId(m_ApplicationId, new Guid("df40ed3d-8df8-44e8-a41f-24dfec3317ee"));
    /// <summary>
    /// One wrapper per chain ID. Each wrapper holds FamilyContainerList (model line ElementId plus
    /// its marker instance), an optional IslandFamilyInstanceList of island markers, and an
    /// optional FamilyAssignmentList of placed instances tied to the chain. AddElements and the
    /// addition phase of Execute add to it, and only RemoveElements takes wrappers or entries out
    /// of it.
    /// </summary>
    private List<GenericModelFamilyInstanceWrapper> m_GenericModelElementList;
    /// <summary>
    /// Raised by every AddElements call and lowered by every RemoveElements call, and read back
    /// through DocumentsOpenCount. Nothing keeps it from going below zero.
    /// </summary>
    private int m_nDocumentsOpenCount;
    /// <summary>
    /// The wrapper list starts empty, so Execute finds no markers until AddElements or the addition
    /// phase has registered some.
    /// </summary>
    public SymbolPlacementUpdater()
    {
      m_GenericModelElementList = new List<GenericModelFamilyInstanceWrapper>();
    }

    /// <summary>
    /// Handles one change set from Revit. Added elements are checked first for new markers and
    /// assignments, and if any were registered the call ends there. Otherwise deleted ids are
    /// matched to wrappers and the linked instances and markers are deleted, and if any deleted id
    /// was handled the call ends. Only when neither phase acted are modified curve elements
    /// re-placed through ModifyPlacement.
    /// </summary>
    public void Execute(UpdaterData _Data)
    {
      // All collectors, lookups and deletes in this call run against the document whose changes
      // triggered it. The wrappers resolve their stored ids against this same document through
      // GetFamilyInstance and the Index helpers.
      Document CurrentDocument = _Data.GetDocument();

      Autodesk.Revit.DB.Parameter curIxnelixIDParameter = null;
      Autodesk.Revit.DB.Parameter curUniqueIDParameter = null;
      Autodesk.Revit.DB.Parameter curParameter = null;
      FilteredElementCollector allElementCollector = null;
      List<Element> CurveElementList = null;
      // autoAssignmentList is reused by all three phases. First it holds assignments whose marker
      // is not registered yet. Then it holds the assignment list of a wrapper hit by a deletion.
      // In the modification phase it becomes the pool of placed instances keyed by PlacementID,
      // which ModifyPlacement fills and consumes.
      List<KeyValuePair<string, FamilyInstance>> autoAssignmentList = null;
      // Records which LocateTypes have already been collected into the pool during this call, so
      // that GetFamilyInstanceList runs once per type as long as the pool is not empty.
      List<LocateType> tmpLocateTyoeList = null;
      bool isGenericModelChanged = false;
      bool alreadyExist = false;
      bool isAlreadyModified = false;
      // Wrappers that lost an island line in the deletion phase. Each one is listed at most once
      // and is re-placed after the deletion loop ends.
      List<GenericModelFamilyInstanceWrapper> plantIslandList;
      // Markers collected for one deleted container line, handed to DeleteGenericModelsFromList
      // together and then reset to null for the next deleted id.
      List<FamilyInstance> deletedInstanceList;
      int nSingleLegIndex;
      List<ElementId> deletedIdList;
      ElementId curNumber;
      int nTmpListIndex;
      int nCurIndex;
      int nTmpIndex;

      bool isIslandGenericModel;
      int nCurSymbolIndex;

      //*** Check to see if new families were created
      foreach (ElementId currentObjectID in _Data.GetAddedElementIds())
      {
        // Only family instances matter in this loop. Any other added element, such as a model
        // line, is skipped here and is reached later through CurveElementList.
        Element currentElement = CurrentDocument.GetElement(currentObjectID);
        FamilyInstance findFamilyInstance = currentElement as FamilyInstance;
        if (findFamilyInstance == null)
          continue;
        if (findFamilyInstance.Category == null)
          continue;
        // The nested checks let exactly nine categories through: Planting, Parking, Site,
        // Entourage, Furniture, ElectricalEquipment, GenericModel, LightingFixtures and Columns,
        // the same set AddElements collects assignments from. An instance of any other category
        // moves the loop on to the next added id.
        if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_Planting))
        {
          if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_Parking))
          {
            if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_Site))
            {
              if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_Entourage))
              {
                if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_Furniture))
                {
                  if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_ElectricalEquipment))
                  {
                    if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_GenericModel))
                    {
                      if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_LightingFixtures))
                      {
                        if (findFamilyInstance.Category.Id.IntegerValue != ((int)BuiltInCategory.OST_Columns))
                        {
                          continue;
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }

        // The IxnelixID is read from the type (Symbol), not the instance. The other marker
        // parameters below are read from the instance.
        curIxnelixIDParameter = findFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
        // If the type lacks the IxnelixID parameter, or carries a code other than the placement
        // code, the marker branch is skipped and the instance falls through to the assignment
        // check further down.
        if (curIxnelixIDParameter != null)
        {
          // IxnelixID values are compared as three-digit, zero-padded strings, ignoring case. For
          // example, enum value 7 must be stored as "007".
          if (String.Compare(curIxnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
          {
            // The marker's UniqueID parameter holds the UniqueId of the model line it belongs to.
            // A marker without this parameter cannot be tied to a line and is dropped. Because of
            // the continue, it is not treated as an assignment either.
            curUniqueIDParameter = currentElement.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
            if (curUniqueIDParameter == null)
              continue;

            // CurveElementList is built once per Execute, on the first marker found, and reused
            // for later markers in the same change set. It keeps model lines (OST_Lines) for which
            // no wrapper's IndexOfFamilyInstanceUniqueID returns a non-negative index for the
            // line's UniqueId.
            if (CurveElementList == null)
            {
              CurveElementList = new List<Element>();
              allElementCollector = new FilteredElementCollector(CurrentDocument);
              allElementCollector.OfClass(typeof(CurveElement));
              allElementCollector.OfCategory(BuiltInCategory.OST_Lines);
              IList<Element> AllElementList = allElementCollector.ToElements();
              foreach (Element element in AllElementList)
              {
                if (element == null)
                  continue;
                if (element.Category == null)
                  continue;
                if (element.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Lines))
                {
                  // isAlreadyModified is set when any wrapper reports the line, and it is reset in
                  // the else branch below, so each line is tested starting from a false flag.
                  for (int i = 0; i < m_GenericModelElementList.Count; i++)
                  {
                    if (m_GenericModelElementList[i].IndexOfFamilyInstanceUniqueID(CurrentDocument, element.UniqueId) >= 0)
                    {
                      isAlreadyModified = true;
                      break;
                    }
                  }
                  if (!isAlreadyModified)
                  {
                      CurveElementList.Add(element);
                  }
                  else
                  {
                    isAlreadyModified = false;
                  }
                }
              }
            }

            // Lines are matched to the marker's UniqueID value case-insensitively. When no listed
            // line matches, the marker is not registered and isGenericModelChanged keeps its
            // earlier value, so a change set with only unmatched markers goes on to the deletion
            // and modification phases.
            for (int nCurveIndex = 0; nCurveIndex < CurveElementList.Count; nCurveIndex++)
            {
              if (string.Compare(curUniqueIDParameter.AsString(), CurveElementList[nCurveIndex].UniqueId, true) == 0)
              {
                // Base plants off of either chain or island
                curParameter = currentElement.LookupParameter(RevitParameters.BoundaryIslandIDGenericFamilyParameter);
                // A non-empty BoundaryIslandID makes the marker an island of an existing chain.
                // Otherwise the marker joins a chain by its ChainID. An island ID that is empty or
                // missing therefore never creates a wrapper through this branch.
                if (curParameter == null || string.IsNullOrEmpty(curParameter.AsString()))
                {
                  curParameter = currentElement.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
                  // A marker with neither an island ID nor a ChainID value is matched to a line
                  // but joins no wrapper. isGenericModelChanged is still set below, so the call
                  // still ends after the addition phase.
                  if (curParameter != null && curParameter.AsString() != string.Empty)
                  {
                    //* The Chain ID must exist for the family instances
                    for (int i = 0; i < m_GenericModelElementList.Count; i++) // See if the Chain ID exists within the list
                    {
                      // Chain IDs are compared case-insensitively, and only the first wrapper with
                      // that ID receives the new container, which pairs the line's ElementId with
                      // the marker. Example: markers on lines L1 and L2 that both carry ChainID A
                      // end up as two containers in one wrapper.
                      if (String.Compare(curParameter.AsString(), m_GenericModelElementList[i].ChainID, true) == 0)
                      {
                        alreadyExist = true;
                        m_GenericModelElementList[i].FamilyContainerList.Add(
                          new GenericModelFamilyInstanceContainer(CurveElementList[nCurveIndex].Id, findFamilyInstance));
                        break;
                      }
                    }
                    // No wrapper had this chain ID, so a new wrapper is created, keyed by the ID,
                    // with this marker as its first container. On the other path alreadyExist is
                    // reset, so the next marker starts from false.
                    if (!alreadyExist) // The symbol is not within the list. Add it.
                    {
                      List<GenericModelFamilyInstanceContainer> curFamilyContainerList = new List<GenericModelFamilyInstanceContainer>();
                      curFamilyContainerList.Add(
                        new GenericModelFamilyInstanceContainer(CurveElementList[nCurveIndex].Id, findFamilyInstance));
                      m_GenericModelElementList.Add(new GenericModelFamilyInstanceWrapper(curParameter.AsString(), curFamilyContainerList));
                    }
                    else
                    {
                      alreadyExist = false;
                    }
                  }
                }
                else
                {
                  // An island exists for the Plant. Add it
                  for (int i = 0; i < m_GenericModelElementList.Count; i++)
                  {
                    // The island ID is looked up with IndexOfFamilyInstanceUniqueID in each
                    // wrapper in order. The first wrapper that returns a non-negative index gets
                    // the island container, and its IslandFamilyInstanceList is created if needed.
                    // If no wrapper matches, the island marker is not stored anywhere.
                    if (m_GenericModelElementList[i].IndexOfFamilyInstanceUniqueID(CurrentDocument, curParameter.AsString()) >= 0)
                    {
                      if (m_GenericModelElementList[i].IslandFamilyInstanceList == null)
                      {
                        m_GenericModelElementList[i].IslandFamilyInstanceList = new List<GenericModelFamilyInstanceContainer>();
                      }
                      m_GenericModelElementList[i].IslandFamilyInstanceList.Add(
                        new GenericModelFamilyInstanceContainer(CurveElementList[nCurveIndex].Id, findFamilyInstance));
                      break;
                    }
                  }
                }
                // Any marker matched to a line counts as a change, even one that joined no
                // wrapper. The break stops at the first matching line.
                isGenericModelChanged = true;
                break;
              }
            }
            // A marker carrying the placement code never goes on to the assignment check, whether
            // or not a line matched.
            continue;
          }
        }
        // A generic model whose type lacks the IxnelixID parameter is neither a marker nor an
        // assignment.
        if (findFamilyInstance.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_GenericModel) && curIxnelixIDParameter == null)
          continue;
        // Find the automatic assignments. These are the elements that either have a SiteWorks ID or are tagged
        curParameter = currentElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
        // Instances with a PlacementID parameter are assignments. AddFamilyAssignmentToList
        // attaches one to the wrapper that claims the ID and returns false when no wrapper does.
        // Only the false case is queued and counted as a change, so an assignment that attaches at
        // once does not by itself end the call after this loop.
        if (curParameter != null)
        {
          if (!AddFamilyAssignmentToList(CurrentDocument, curParameter.AsString(), findFamilyInstance))// Try to add it to the list
          {
            if (autoAssignmentList == null)
            {
              autoAssignmentList = new List<KeyValuePair<string, FamilyInstance>>();
            }
            autoAssignmentList.Add(new KeyValuePair<string, FamilyInstance>(curParameter.AsString(), findFamilyInstance));
            isGenericModelChanged = true;
          }
        }
      }
      // The queued assignments are retried after every added marker in this change set has been
      // registered, so an assignment that came before its marker still attaches. Example: added
      // ids [P, M], where P's PlacementID is claimed by the wrapper M joins. P fails on the first
      // try, M registers, and the retry attaches P.
      if (isGenericModelChanged)
      {
        if (autoAssignmentList != null)
        {
          for (int i = 0; i < autoAssignmentList.Count; i++)
          {
            // The result is ignored. An assignment that still finds no wrapper is dropped, and no
            // later call picks it up unless AddElements runs again.
            AddFamilyAssignmentToList(CurrentDocument, autoAssignmentList[i].Key, autoAssignmentList[i].Value);
          }
        }
        return;// We changed the generic model list. We let the generic model deletion and modification handle going through the changes
      }

      // Deletion phase. It runs only when the addition phase registered nothing. Each deleted id
      // is matched against a wrapper's container lines, then its island lines, then its assignment
      // instances, and the search stops at the first wrapper that handles it.
      bool isGenericPlantChanged = false;
      plantIslandList = null;
      deletedInstanceList = null;
      nCurIndex = -1;
      // The deleted ids are copied into a list so that ids handled as part of a group can be
      // removed while the loop walks the list, with nDeletedIdIndex adjusted to match.
      deletedIdList = new List<ElementId>();
      foreach (ElementId currentObjectID in _Data.GetDeletedElementIds())
      {
        deletedIdList.Add(currentObjectID);
      }
      curNumber = null;
      for (int nDeletedIdIndex = 0; nDeletedIdIndex < deletedIdList.Count; nDeletedIdIndex++)
      {
        curNumber = deletedIdList[nDeletedIdIndex];
        for (int nMainListIndex = 0; nMainListIndex < m_GenericModelElementList.Count; nMainListIndex++)
        {
          // A non-negative nCurIndex means the deleted id is the line of one of this wrapper's
          // containers, and nCurIndex is that container's position.
          nCurIndex = m_GenericModelElementList[nMainListIndex].IndexOfContainerID(CurrentDocument, curNumber);
          if (nCurIndex >= 0)
          {
            // nSingleLegIndex stays -1 to delete only the assignments tied to this container. It
            // becomes -2 to delete every assignment of the wrapper.
            nSingleLegIndex = -1;
            // We have a match. If we have a Hedge Grove delete all plants. If we have a row delete in regards to the reorganized list
            FamilyInstance curFamilyInstance = m_GenericModelElementList[nMainListIndex].FamilyContainerList[nCurIndex].GetFamilyInstance(CurrentDocument);
            // The container's marker may already be gone when it was deleted in the same change
            // set. In that case no assignment list is fetched for this wrapper here.
            if (curFamilyInstance != null)
            {
              curParameter = curFamilyInstance.LookupParameter(RevitParameters.PlacementTypeGenericFamilyParameter);
              if (curParameter != null)
              {
                // The integer PlacementType parameter is compared with each enum value in turn. A
                // grove value selects whole-group deletion. A value outside the enum, or a missing
                // parameter, leaves single-container deletion.
                foreach (int curValue in Enum.GetValues(typeof(PlacementType)))
                {
                  if (curParameter.AsInteger() == curValue)
                  {
                    if ((PlacementType)Enum.ToObject(typeof(PlacementType), curValue) == PlacementType.GroveSquare ||
                      (PlacementType)Enum.ToObject(typeof(PlacementType), curValue) == PlacementType.GroveTrianglular)
                    {
                      nSingleLegIndex = -2;// Delete the whole group
                    }
                    break;
                  }
                }
              }
              if (nSingleLegIndex == -2)
              {
                // Group mode takes the wrapper's full assignment list. Single-container mode uses
                // the overload that also takes the marker instance.
                autoAssignmentList = m_GenericModelElementList[nMainListIndex].GetFamilyAssignmentInstanceList(CurrentDocument);
              }
              else
              {
                autoAssignmentList = m_GenericModelElementList[nMainListIndex].GetFamilyAssignmentInstanceList(CurrentDocument, curFamilyInstance);
              }
            }
            if (autoAssignmentList != null)
            {

              nCurSymbolIndex = -1;
              // Get the index of the matching plant. Remove everything in the assignment list and the deleted ID list that comes after this existing family instance
              for (int i = autoAssignmentList.Count - 1; i >= 0; i--)
              {
                // The list is walked from the end so that RemoveAt(i) never shifts an entry not
                // yet visited. Each assignment's Key is resolved to a container index, and the
                // assignment is deleted in group mode or when that index equals the deleted line's
                // container. Example: container 2's line is deleted and the type is not a grove;
                // keys resolving to 2 are deleted, keys resolving to 0 or 1 stay.
                nCurSymbolIndex = m_GenericModelElementList[nMainListIndex].IndexOfFamilyInstanceUniqueID(CurrentDocument, autoAssignmentList[i].Key);
                if (nCurSymbolIndex >= 0)
                {
                  if (nSingleLegIndex == -2 || nCurSymbolIndex == nCurIndex)// Delete all Hedge Groves and designated single legs
                  {
                    if (deletedInstanceList == null)
                    {
                      deletedInstanceList = new List<FamilyInstance>();
                    }
                    // The marker of the matched container is queued for
                    // DeleteGenericModelsFromList. The Contains check keeps a marker shared by
                    // several assignments from being queued twice.
                    FamilyInstance tmpFamilyInstance = m_GenericModelElementList[nMainListIndex].FamilyContainerList[nCurSymbolIndex].GetFamilyInstance(CurrentDocument);
                    if (tmpFamilyInstance != null)
                    {
                      if (!deletedInstanceList.Contains(tmpFamilyInstance))
                      {
                        deletedInstanceList.Add(tmpFamilyInstance);
                      }
                    }

                    // The assignment's own id may also be in the deleted list. It is removed there
                    // so the outer loop does not handle it again, and the current index drops by
                    // one when the removed entry lay before it. Example: list [A, B, C] at index 2
                    // (C) with A removed gives [B, C], and index 1 still points at C.
                    nTmpListIndex = deletedIdList.IndexOf(autoAssignmentList[i].Value.Id);
                    if (nTmpListIndex >= 0)
                    {
                      deletedIdList.RemoveAt(nTmpListIndex);
                      if (nTmpListIndex < nDeletedIdIndex)
                      {
                        nDeletedIdIndex--;
                      }
                    }
                    // The assignment is deleted from the document first, and only then taken off
                    // the local list.
                    CurrentDocument.Delete(autoAssignmentList[i].Value.Id);
                    autoAssignmentList.RemoveAt(i);
                  }
                }
              }
            }
            // deletedInstanceList is cleared after each pass, so each collected instance is
            // passed only once.
            DeleteGenericModelsFromList(CurrentDocument, deletedInstanceList, nMainListIndex);
            deletedInstanceList = null;
            // isGenericPlantChanged makes the call return after the deletion loop. The break stops
            // the search at the first wrapper that owned the deleted line.
            isGenericPlantChanged = true;
            break;
          }
          else if (m_GenericModelElementList[nMainListIndex].IslandFamilyInstanceList != null && m_GenericModelElementList[nMainListIndex].IslandFamilyInstanceList.Count > 0)
          {
            // No matching plant. See if we have a matching island
            nCurIndex = m_GenericModelElementList[nMainListIndex].IndexOfIslandContainerID(CurrentDocument, curNumber);
            if (nCurIndex >= 0)
            {
              // We have a match. Get the island ID. Delete islands with the same ID.
              FamilyInstance curFamilyInstance = m_GenericModelElementList[nMainListIndex].IslandFamilyInstanceList[nCurIndex].GetFamilyInstance(CurrentDocument);
              if (curFamilyInstance != null)
              {
                curParameter = curFamilyInstance.LookupParameter(RevitParameters.BoundaryIslandIDGenericFamilyParameter);
                if (curParameter != null)
                {
                  string boundaryID = curParameter.AsString();
                  for (int nIslandIndex = m_GenericModelElementList[nMainListIndex].IslandFamilyInstanceList.Count - 1; nIslandIndex >= 0; nIslandIndex--)
                  {
                    FamilyInstance tmpFamInstance = m_GenericModelElementList[nMainListIndex].IslandFamilyInstanceList[nIslandIndex].GetFamilyInstance(CurrentDocument);

                    if (tmpFamInstance != null)
                    {
                      curParameter = tmpFamInstance.LookupParameter(RevitParameters.BoundaryIslandIDGenericFamilyParameter);
                      if (curParameter != null && string.Compare(curParameter.AsString(), boundaryID, true) == 0)
                      {
                        CurrentDocument.Delete(tmpFamInstance.Id);
                      }
                    }
                  }
                }
              }
              // Remove from the GenericFamilyInstance island list to prohibit multiple deletes and add the removed plant to the overall tmpList
              if (plantIslandList == null)
              {
                plantIslandList = new List<GenericModelFamilyInstanceWrapper>();
              }
              // A wrapper is added to plantIslandList at most once. It counts as present when
              // IndexOfContainerID on this wrapper finds any container line of a wrapper already
              // listed. Each listed wrapper is re-placed after the loop.
              isIslandGenericModel = false;
              for (int i = 0; i < plantIslandList.Count; i++)
              {
                if (plantIslandList[i].FamilyContainerList != null && plantIslandList[i].FamilyContainerList.Count > 0)
                {
                  for (int j = 0; j < plantIslandList[i].FamilyContainerList.Count; j++)
                  {
                    if (m_GenericModelElementList[nMainListIndex].IndexOfContainerID(
                      CurrentDocument, plantIslandList[i].FamilyContainerList[j].ID) >= 0)
                    {
                      isIslandGenericModel = true;
                      break;
                    }
                  }
                  if (isIslandGenericModel)
                  {
                    break;
                  }
                }
              }
              if (!isIslandGenericModel)
              {
                plantIslandList.Add(m_GenericModelElementList[nMainListIndex]);
              }
              isGenericPlantChanged = true;
              break;
            }
          }
          // Reached when the id matched neither a container line nor an island line of this
          // wrapper. nCurIndex still holds the negative result of the last lookup, so the
          // assignment check runs.
          if (nCurIndex < 0)
          {
            // A non-negative index means the deleted id is one of this wrapper's assignment
            // instances.
            nCurIndex = m_GenericModelElementList[nMainListIndex].IndexOfFamilyAssignmentInstanceID(CurrentDocument, curNumber);
            // Get a list of other Automatic Assignments. If this is a Plant and a Parking Stall, only delete the Plant.
            // Delete in regards to the reorganized list.
            if (nCurIndex >= 0)
            {
              // A wrapper whose markers are all gone ends the search for this id, and the break
              // leaves the remaining wrappers unchecked.
              FamilyInstance curFamilyInstance = m_GenericModelElementList[nMainListIndex].GetFirstExistingFamilyInstance(CurrentDocument);
              if (curFamilyInstance == null)
                break;
              int nDeleteCount = -1;
              bool IsDeleteNow = false;
              // GetFamilyAssignmentDeletedList may change deletedIdList through the ref and
              // reports in nDeleteCount how many ids it grouped. A count of zero or less ends the
              // handling of this id, and no change is recorded.
              IsDeleteNow = m_GenericModelElementList[nMainListIndex].GetFamilyAssignmentDeletedList(CurrentDocument, ref deletedIdList, ref nDeleteCount);
              if (nDeleteCount <= 0)
                break;

              // We group together. Adjust the index
              if (nDeletedIdIndex >= nDeleteCount)
              {
                // The current index is pulled back by the count only when it is at least that
                // large. Example: index 3 with count 2 gives 1, while index 1 with count 2 stays
                // 1.
                nDeletedIdIndex = nDeletedIdIndex - nDeleteCount;
              }

              // When the helper reports that the group is not to be deleted now, the ids stay
              // grouped and adjusted but the markers are kept, and no change is recorded.
              if (!IsDeleteNow)
              {
                break;
              }

              // We have deleted the Plants, Parking Stalls, etc. Delete the rest of the Generic Model elements
              DeleteGenericModelFromList(CurrentDocument, curFamilyInstance, nMainListIndex);
              // DeleteGenericModelFromList has just deleted the wrapper's first existing marker.
              // Through DeleteGenericModelsFromList it has also deleted the other container and
              // island markers in this wrapper that share its ChainID.
              isGenericPlantChanged = true;
              break;
            }
          }

        }
      }
      // Holds the marker UniqueIds already re-placed in this call. ModifyPlacement and
      // UpdateFamilyListsAndSettings add to it, and ModifyPlacement returns early for any chain
      // that holds one, so a chain is placed once per call even when several of its lines changed.
      List<String> GenericModelAlreadyModified = new List<string>();
      // After deletions, only wrappers that lost an island are re-placed, and the call returns
      // without running the modification phase. Wrappers hit through container lines or
      // assignments are not re-placed here.
      if (isGenericPlantChanged)
      {
        if (plantIslandList != null)
        {
          for (int i = 0; i < plantIslandList.Count; i++)
          {
            if (plantIslandList[i].FamilyContainerList != null && plantIslandList[i].FamilyContainerList.Count > 0)
            {
              // Re-placement needs a first existing element that is line-based. The first existing
              // marker of the same wrapper supplies the settings.
              Element curElement = plantIslandList[i].GetFirstExistingElement(CurrentDocument);
              if (curElement != null)
              {
                Autodesk.Revit.DB.LocationCurve curLocationCurve = curElement.Location as Autodesk.Revit.DB.LocationCurve;
                if (curLocationCurve != null)
                {
                  ModifyPlacement(CurrentDocument, curElement, plantIslandList[i].GetFirstExistingFamilyInstance(CurrentDocument),
                    plantIslandList[i], ref autoAssignmentList, ref tmpLocateTyoeList, ref GenericModelAlreadyModified);
                }
              }
            }
          }
        }
        return;
      }

      // Modification phase. It runs only when neither earlier phase acted. Only modified elements
      // whose location is a curve can be container or island lines.
      nTmpIndex = -1;
      foreach (ElementId curObjectID in _Data.GetModifiedElementIds())
      {
        Element curElement = CurrentDocument.GetElement(curObjectID);
        Autodesk.Revit.DB.LocationCurve curLocationCurve = curElement.Location as Autodesk.Revit.DB.LocationCurve;
        Autodesk.Revit.DB.Curve curCurve = null;
        if (curLocationCurve != null)
        {
          curCurve = curLocationCurve.Curve;
        }

        if (curCurve != null)
        {
          // Check to see if we are dealing with a Generic Model and if so modify both the plant and the generic model
          for (int nNewMainListIndex = 0; nNewMainListIndex < m_GenericModelElementList.Count; nNewMainListIndex++)
          {
            // Every wrapper is checked, with no break. A container line is re-placed with the
            // element and marker found from that container's ID. An island line re-places the
            // wrapper from its first existing element and marker. Repeats for the same chain are
            // stopped by the GenericModelAlreadyModified check in ModifyPlacement.
            nTmpIndex = m_GenericModelElementList[nNewMainListIndex].IndexOfContainerID(CurrentDocument, curObjectID);
            if (nTmpIndex >= 0)
            {
              ModifyPlacement(CurrentDocument, m_GenericModelElementList[nNewMainListIndex].GetFirstExistingElement(
                CurrentDocument, m_GenericModelElementList[nNewMainListIndex].FamilyContainerList[nTmpIndex].ID),
                m_GenericModelElementList[nNewMainListIndex].GetFirstExistingFamilyInstance(
                CurrentDocument, m_GenericModelElementList[nNewMainListIndex].FamilyContainerList[nTmpIndex].ID),
                m_GenericModelElementList[nNewMainListIndex], ref autoAssignmentList, ref tmpLocateTyoeList, ref GenericModelAlreadyModified);
            }
            else
            {
              nTmpIndex = m_GenericModelElementList[nNewMainListIndex].IndexOfIslandContainerID(CurrentDocument, curObjectID);
              if (nTmpIndex >= 0)
              {
                ModifyPlacement(CurrentDocument, m_GenericModelElementList[nNewMainListIndex].GetFirstExistingElement(CurrentDocument),
                  m_GenericModelElementList[nNewMainListIndex].GetFirstExistingFamilyInstance(CurrentDocument),
                  m_GenericModelElementList[nNewMainListIndex], ref autoAssignmentList, ref tmpLocateTyoeList, ref GenericModelAlreadyModified);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Rebuilds one chain's placement from the marker _CurFamilyInstance on _CurrentElement.
    /// _GenericModelElementList is the pool of placed instances keyed by PlacementID and is shared
    /// across the calls of one pass; matching entries are moved out of it into the lists given to
    /// the helpers. Nothing is placed for a null element or marker, an empty container list, an
    /// already placed chain, an unresolved type, or a marker without IsSingleSegment.
    /// </summary>
    private void ModifyPlacement(Document _CurrentDocument, Element _CurrentElement, FamilyInstance _CurFamilyInstance,
      GenericModelFamilyInstanceWrapper _CurGenericModelPlantContainer,
      ref List<KeyValuePair<string, FamilyInstance>> _GenericModelElementList, ref List<LocateType> _FamilyQueryLocateTyoeList,
      ref List<String> _GenericModelAlreadyModified)
    {
      if (_CurrentElement == null || _CurFamilyInstance == null)
        return;

      if (_CurGenericModelPlantContainer.FamilyContainerList == null || _CurGenericModelPlantContainer.FamilyContainerList.Count == 0)
        return;

      // If any marker of this chain is already in _GenericModelAlreadyModified, the chain was
      // placed earlier in this pass and nothing more is done.
      for (int i = 0; i < _CurGenericModelPlantContainer.FamilyContainerList.Count; i++)
      {
        FamilyInstance findFamilyInstance = _CurGenericModelPlantContainer.FamilyContainerList[i].GetFamilyInstance(_CurrentDocument);
        if (findFamilyInstance != null && _GenericModelAlreadyModified.Contains(findFamilyInstance.UniqueId))
        {
          return;
        }
      }

      FamilySymbol curFamilySymbol = null;
      Autodesk.Revit.DB.Parameter curParameter = null;
      // Plant is the fallback when the LocateType parameter is missing or holds an integer outside
      // the enum.
      LocateType curLocateType = LocateType.Plant;

      curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
      if (curParameter != null)
      {
        foreach (int curValue in Enum.GetValues(typeof(LocateType)))
        {
          if (curParameter.AsInteger() == curValue)
          {
            curLocateType = (LocateType)Enum.ToObject(typeof(LocateType), curValue);
            break;
          }
        }
      }
      // SymbolID holds the UniqueId of the family type to place. GetFamilySymbolList looks for it
      // only among types of this LocateType's categories and leaves curFamilySymbol null when it
      // is not found.
      curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.SymbolIDGenericFamilyParameter);
      if (curParameter != null)
        GetFamilySymbolList(_CurrentDocument, curLocateType, curParameter.AsString(), ref curFamilySymbol);

      if (_FamilyQueryLocateTyoeList == null) // Initialize the list of LocateTypes that have been used to
      {                                         // query existing lists to prevent duplicates.
          _FamilyQueryLocateTyoeList = new List<LocateType>();
      }
      // If the list has not been assigned or if it does not contain the current LocateType
      if ((_GenericModelElementList == null || _GenericModelElementList.Count == 0) ||
        !_FamilyQueryLocateTyoeList.Contains(curLocateType))
      {
        // The pool is refilled when it is empty or this LocateType has not been collected yet.
        // Example: a Plant chain and then a Component chain in one pass collect Plant instances
        // and then Component instances, and a second Plant chain with a non-empty pool collects
        // nothing. GetFamilyInstanceList skips instances already pooled, so a refill does not
        // duplicate entries.
        GetFamilyInstanceList(_CurrentDocument, curLocateType, ref _GenericModelElementList);
        if (!_FamilyQueryLocateTyoeList.Contains(curLocateType))// Add the current LocateType to the list of 
        {                                      // queried LocateTypes. This only occurs if the list is null or contains 
          _FamilyQueryLocateTyoeList.Add(curLocateType); // other LocateTypes
        }
      }

      // The pool is filled before this check, so a chain whose type is not resolved still adds its
      // LocateType to the queried list.
      if (curFamilySymbol == null)
        return;

      // A marker without the IsSingleSegment parameter places nothing. A non-zero value sends
      // placement through the leg chain built from the line further down, and zero places the line
      // alone according to its curve type.
      curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.IsSingleSegmentGenericFamilyParameter);
      if (curParameter != null)
      {
        bool IsSingleSegment = Convert.ToBoolean(curParameter.AsInteger());
        Eps_Leg CurrentLeg = null;
        PlacementSettings plantPlacementSettings = new PlacementSettings();
        // Settings that must be set
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.HeightGenericFamilyParameter);
        // Height and Width below 1e-05, tested with RevitDefines.GE, fall back to 1. Example: a
        // Height of 0 becomes 1 and a Height of 2.5 is kept. Values are taken in the internal
        // units that Parameter.AsDouble returns, and a missing parameter leaves the
        // PlacementSettings default.
        if (curParameter != null)
        { 
            if (RevitDefines.GE(curParameter.AsDouble(), 1e-05))
            {
                plantPlacementSettings.Height = curParameter.AsDouble();
            }
            else
            {
                plantPlacementSettings.Height = 1; 
            }
        }
        // Variance, spacing, setback, grove rotation and starting distance are copied without
        // checks. A missing parameter leaves the PlacementSettings default.
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.HeightVarianceGenericFamilyParameter);
        if (curParameter != null)
        {
            plantPlacementSettings.HeightVariance = curParameter.AsDouble();
        } 
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.WidthGenericFamilyParameter);
        if (curParameter != null)
        {
            if (RevitDefines.GE(curParameter.AsDouble(), 1e-05))
            {
                plantPlacementSettings.Width = curParameter.AsDouble();
            }
            else
            {
                plantPlacementSettings.Width = 1; // Just give it something if it is a bad quantity
            } 
        }
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.WidthVarianceGenericFamilyParameter);
        if (curParameter != null)
        {
            plantPlacementSettings.WidthVariance = curParameter.AsDouble();
        }
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.SpacingGenericFamilyParameter);
        if (curParameter != null)
        {
            plantPlacementSettings.PlantSpacing = curParameter.AsDouble();
        } 
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.SetbackGenericFamilyParameter);
        if (curParameter != null)
        {
            plantPlacementSettings.SetbackSpacing = curParameter.AsDouble();
        } 
        // Place Plants Settings
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.GroveRotationGenericFamilyParameter);
        if (curParameter != null)
        {
          plantPlacementSettings.RotationAngle = curParameter.AsDouble();
        } 
        // Placment Settings
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.PlacementTypeGenericFamilyParameter);
        // PlacementType is converted the same way as LocateType, by matching the integer against
        // each enum value. An integer outside the enum leaves the settings default.
        if (curParameter != null)
        {
          foreach (int curValue in Enum.GetValues(typeof(PlacementType)))
          {
            if (curParameter.AsInteger() == curValue)
            {
              plantPlacementSettings.PlacementType = (PlacementType)Enum.ToObject(typeof(PlacementType), curValue);
              break;
            }
          }
        }
        // Yes/No parameters are stored as integers, and Convert.ToBoolean turns any non-zero value
        // into true.
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.UseRightSideGenericFamilyParameter);
        if (curParameter != null)
        {
          plantPlacementSettings.UseRightSide = Convert.ToBoolean(curParameter.AsInteger());
        } 
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.AlignToGenericFamilyParameter);
        if (curParameter != null)
        {
          plantPlacementSettings.AlignTo = Convert.ToBoolean(curParameter.AsInteger());
        } 
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.StartingDistanceGenericFamilyParameter);
        if (curParameter != null)
        {
          plantPlacementSettings.StartingDistance = curParameter.AsDouble();
        }
        plantPlacementSettings.Type = curFamilySymbol;
        // The marker's level becomes the placement level. The element returned for LevelId is cast
        // directly to Level.
        if (_CurFamilyInstance.LevelId != null)
        {
          plantPlacementSettings.Level = (Autodesk.Revit.DB.Level)_CurrentDocument.GetElement(_CurFamilyInstance.LevelId);
        }
        // A non-empty ToposurfaceID is resolved with
        // TopographySurfaceManagement.FindTopoSurfaceInstance, wrapped in a
        // TopographySurfaceContainer and appended to SurfaceList, which is created if needed.
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.ToposurfaceIDFamilyParameter);
        if (curParameter != null)
        {
          string curTopoSurface = curParameter.AsString();
          if (!string.IsNullOrEmpty(curTopoSurface))
          {
            Autodesk.Revit.DB.Architecture.TopographySurface TopoSurface = TopographySurfaceManagement.FindTopoSurfaceInstance(_CurrentDocument, curTopoSurface);
            TopographySurfaceContainer CurTopoSurface = new TopographySurfaceContainer(_CurrentDocument.Application, TopoSurface);
            if (plantPlacementSettings.SurfaceList == null)
            {
              plantPlacementSettings.SurfaceList = new List<TopographySurfaceContainer>();
            }
            plantPlacementSettings.SurfaceList.Add(CurTopoSurface);
          }
        }

        // Parking settings are read only for ParkingLot markers. The ADA stall, island and bumper
        // types are resolved with the ParkingLot locate type, so they are set only when they are
        // Parking-category types.
        if (curLocateType == LocateType.ParkingLot)
        {
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.ADAStallWidthGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.ADAStallWidth = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.ADAStallCountGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.ADAStallCount = curParameter.AsInteger();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.BumperHeightGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.BumperHeight = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.BumperWidthGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.BumperWidth = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.BumperOffsetGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.BumperOffset = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.BumperSetbackGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.BumperSetback = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.IslandHeightGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.IslandHeight = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.IslandWidthGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.IslandWidth = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.StallLengthGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.StallLength = curParameter.AsDouble();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.AreaDistanceBetweenCenterlinesGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.AreaDistanceBetweenCenterlines = curParameter.AsDouble();
          }
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.AreaAisleWidthGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.AreaAisleWidth = curParameter.AsDouble();
          }
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.PlaceIslandGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.PlaceIsland = Convert.ToBoolean(curParameter.AsInteger());
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.PlaceBumperGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.PlaceBumper = Convert.ToBoolean(curParameter.AsInteger());
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.OptimizeParkingGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.OptimizeParking = Convert.ToBoolean(curParameter.AsInteger());
          }
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.AreaBidirectionalAislesGenericModelFamilyParameter);
          if (curParameter != null)
          {
              plantPlacementSettings.Parking.AreaBiDirectionalAisles = Convert.ToBoolean(curParameter.AsInteger());
          }
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.StallCountGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.StallCount = curParameter.AsInteger();
          }
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.AreaRowCountGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.AreaRowCount = curParameter.AsInteger();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.AreaRowSpacingOptionsGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.AreaRowSpacingOptions = curParameter.AsInteger();
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.ADAStallSymbolIDGenericFamilyParameter);
          if (curParameter!= null)
          {
            FamilySymbol outFamilySymbol = null;
            GetFamilySymbolList(_CurrentDocument, curLocateType, curParameter.AsString(), ref outFamilySymbol);
            if (outFamilySymbol != null)
            {
              plantPlacementSettings.Parking.ADAStallSymbol = outFamilySymbol;
            }
          }
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.IslandSymbolIDGenericFamilyParameter);
          if (curParameter != null)
          {
            FamilySymbol outFamilySymbol = null;
            GetFamilySymbolList(_CurrentDocument, curLocateType, curParameter.AsString(), ref outFamilySymbol);
            if (outFamilySymbol != null)
            {
              plantPlacementSettings.Parking.IslandSymbol = outFamilySymbol;
            }
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.BumperSymbolIDGenericFamilyParameter);
          if (curParameter != null)
          {
            FamilySymbol outFamilySymbol = null;
            GetFamilySymbolList(_CurrentDocument, curLocateType, curParameter.AsString(), ref outFamilySymbol);
            if (outFamilySymbol != null)
            {
              plantPlacementSettings.Parking.BumperSymbol = outFamilySymbol;
            }
          } 
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.MiddleStallPlacementGenericFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.MiddleStallPlacement = Convert.ToBoolean(curParameter.AsInteger());
          }
          curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.ADAStallSharedAccessibleAisleGenericModelFamilyParameter);
          if (curParameter != null)
          {
            plantPlacementSettings.Parking.ADAStallSharedAccessibleAisle = Convert.ToBoolean(curParameter.AsInteger());
          }
        }
        // GetLegFromElementList builds the leg chain that starts from this line. When it returns
        // null, or when the marker is not single-segment, CurrentLeg stays null and the per-curve
        // path below is used.
        if (IsSingleSegment)
        {
          CurrentLeg = RevitGeometry.GetLegFromElementList(null, _CurrentElement);
        }
        // Only ParkingLot uses all four lists. Every other locate type puts its pooled instances
        // in the first list, whatever its name says.
        List<FamilyInstance> plantParkingStallInstanceList = new List<FamilyInstance>();
        List<FamilyInstance> plantParkingADAStallInstanceList = new List<FamilyInstance>();
        List<FamilyInstance> plantParkingBumperInstanceList = new List<FamilyInstance>();
        List<FamilyInstance> plantParkingIslandInstanceList = new List<FamilyInstance>();
        if (CurrentLeg != null)
        {
          // Leg path. UpdateFamilyListsAndSettings moves every chain marker's pooled instances
          // into the lists, sets the leg-order settings and may reverse CurrentLeg before the
          // helper runs. Each case returns, so the per-curve code below never runs for a leg
          // chain, and a LocateType outside these four places nothing.
          switch (curLocateType)
          {
            default:
              return;
            case LocateType.Plant:
              UpdateFamilyListsAndSettings(_CurrentDocument, curLocateType, // Add the rest of the curve to the Symbol List
                                           _CurGenericModelPlantContainer.FamilyContainerList, ref CurrentLeg,
                                           ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                           ref plantPlacementSettings, ref plantParkingStallInstanceList);
              PlacePlantsOnLeg(_CurrentDocument, CurrentLeg, plantParkingStallInstanceList, _CurGenericModelPlantContainer.IslandFamilyInstanceList, plantPlacementSettings);
              return;
            case LocateType.Component:
              UpdateFamilyListsAndSettings(_CurrentDocument, curLocateType, // Add the rest of the curve to the Symbol List
                                 _CurGenericModelPlantContainer.FamilyContainerList, ref CurrentLeg,
                                 ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                 ref plantPlacementSettings, ref plantParkingStallInstanceList);
              PlaceComponentsOnLeg(_CurrentDocument, CurrentLeg, plantParkingStallInstanceList, _CurGenericModelPlantContainer.IslandFamilyInstanceList, plantPlacementSettings);
              return;
            case LocateType.Fence:
              UpdateFamilyListsAndSettings(_CurrentDocument, curLocateType, // Add the rest of the curve to the Symbol List
                                 _CurGenericModelPlantContainer.FamilyContainerList, ref CurrentLeg,
                                 ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                 ref plantPlacementSettings, ref plantParkingStallInstanceList);
              PlaceFenceOnLeg(_CurrentDocument, CurrentLeg, plantParkingStallInstanceList, plantPlacementSettings);
              return;
            // ParkingLot uses the full overload, so ADA stalls, bumpers and islands each land in
            // their own list.
            case LocateType.ParkingLot:
              UpdateFamilyListsAndSettings(_CurrentDocument, curLocateType, // Add the rest of the curve to the Symbol List
                                 _CurGenericModelPlantContainer.FamilyContainerList, ref CurrentLeg,
                                 ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                 ref plantPlacementSettings, ref plantParkingStallInstanceList,
                                 ref plantParkingADAStallInstanceList, ref plantParkingBumperInstanceList, ref plantParkingIslandInstanceList);
              PlaceParkingStallsOnLeg(_CurrentDocument, CurrentLeg, plantParkingStallInstanceList,
                  plantParkingADAStallInstanceList, plantParkingBumperInstanceList, plantPlacementSettings);
              return;

          }
        }

        // Per-curve path. A pooled instance belongs to this marker when its PlacementID equals the
        // marker's UniqueId, compared case-insensitively. Walking backward lets RemoveAt leave
        // unvisited entries where they are, and each match leaves the pool whether or not it is
        // used.
        for (int nIndex = _GenericModelElementList.Count - 1; nIndex >= 0; nIndex--) // See if the symbol exists within the list
        {
          if (string.Compare(_GenericModelElementList[nIndex].Key, _CurFamilyInstance.UniqueId, true) == 0)
          {
            // A parking item is sorted by the IxnelixID on its type. A parking item whose type
            // has no IxnelixID, or has an unlisted one, is taken from the pool but not used.
            if (curLocateType == LocateType.ParkingLot && _GenericModelElementList[nIndex].Value.Symbol != null)
            {
              // The type's IxnelixID picks the parking list: stall, ADA stall, bumper or island
              // code. Other codes go to no list.
              curParameter = _GenericModelElementList[nIndex].Value.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
              if (curParameter != null)
              {
                if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ParkingStall).ToString("000"), true) == 0)
                {
                  plantParkingStallInstanceList.Add(_GenericModelElementList[nIndex].Value);
                }
                else if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ADAParkingStall).ToString("000"), true) == 0)
                {
                  plantParkingADAStallInstanceList.Add(_GenericModelElementList[nIndex].Value);
                }
                else if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ParkingBumper).ToString("000"), true) == 0)
                {
                  plantParkingBumperInstanceList.Add(_GenericModelElementList[nIndex].Value);
                }
                else if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ParkingIsland).ToString("000"), true) == 0)
                {
                  plantParkingIslandInstanceList.Add(_GenericModelElementList[nIndex].Value);
                }
              }
            }
            else
            {
              plantParkingStallInstanceList.Add(_GenericModelElementList[nIndex].Value);
            }
            _GenericModelElementList.RemoveAt(nIndex);
          }
        }

        // Recording the marker stops later calls in this pass from placing the chain again. The
        // appended pair holds the line's UniqueId and the marker's UniqueId.
        _GenericModelAlreadyModified.Add(_CurFamilyInstance.UniqueId);// Don't call it again for this set of Families
        if (plantPlacementSettings.GenericModelIDList == null)
        {
          plantPlacementSettings.GenericModelIDList = new List<KeyValuePair<string, string>>();
        }
        plantPlacementSettings.GenericModelIDList.Add(new KeyValuePair<string, string>(_CurrentElement.UniqueId, _CurFamilyInstance.UniqueId));
        // On this path IsReverse comes from the marker itself. On the leg path,
        // UpdateFamilyListsAndSettings reads it from the first-placement marker instead.
        curParameter = _CurFamilyInstance.LookupParameter(RevitParameters.IsReverseGenericFamilyParameter);
        if (curParameter != null)
        {
          plantPlacementSettings.IsReverse = Convert.ToBoolean(curParameter.AsInteger());
        }
        // _CurrentElement is expected to have a LocationCurve, which Execute checks before
        // calling. The type of that curve picks the helper.
        Autodesk.Revit.DB.LocationCurve curLocationCurve = _CurrentElement.Location as Autodesk.Revit.DB.LocationCurve;
        Autodesk.Revit.DB.Curve curCurve = curLocationCurve.Curve;
        // Arcs, lines and the spline-like types Ellipse, NurbSpline and HermiteSpline each have
        // their own helpers, and any other curve type places nothing. ParkingLot has no spline
        // case, so a parking marker on a spline places nothing.
        if (curCurve is Autodesk.Revit.DB.Arc)
        {
          Autodesk.Revit.DB.Arc curArc = (Autodesk.Revit.DB.Arc)curCurve;
          switch (curLocateType)
          {
            default:
              return;
            case LocateType.Plant:
              PlacePlantsOnArc(_CurrentDocument, _CurrentElement, curArc, plantParkingStallInstanceList, _CurGenericModelPlantContainer.IslandFamilyInstanceList, plantPlacementSettings);
              return;
            case LocateType.Component:
              PlaceComponentsOnArc(_CurrentDocument, _CurrentElement, curArc, plantParkingStallInstanceList, _CurGenericModelPlantContainer.IslandFamilyInstanceList, plantPlacementSettings);
              return;
            case LocateType.Fence:
              PlaceFenceOnArc(_CurrentDocument, _CurrentElement, curArc, plantParkingStallInstanceList, plantPlacementSettings);
              return;
            case LocateType.ParkingLot:
              PlaceParkingStallsOnArc(_CurrentDocument, _CurrentElement, curArc, plantParkingStallInstanceList,
                  plantParkingADAStallInstanceList, plantParkingBumperInstanceList, plantPlacementSettings);
              return;
          }
        }
        else if (curCurve is Autodesk.Revit.DB.Line)
        {
          Autodesk.Revit.DB.Line curLine = (Autodesk.Revit.DB.Line)curCurve;
          switch (curLocateType)
          {
            default:
              return;
            case LocateType.Plant:
              PlacePlantsOnLine(_CurrentDocument, _CurrentElement, curLine, plantParkingStallInstanceList, _CurGenericModelPlantContainer.IslandFamilyInstanceList, plantPlacementSettings);
              return;
            case LocateType.Component:
              PlaceComponentsOnLine(_CurrentDocument, _CurrentElement, curLine, plantParkingStallInstanceList, _CurGenericModelPlantContainer.IslandFamilyInstanceList, plantPlacementSettings);
              return;
            case LocateType.Fence:
              PlaceFenceOnLine(_CurrentDocument, _CurrentElement, curLine, plantParkingStallInstanceList, plantPlacementSettings);
              return;
            case LocateType.ParkingLot:
              PlaceParkingStallsOnLine(_CurrentDocument, _CurrentElement, curLine, plantParkingStallInstanceList,
                  plantParkingADAStallInstanceList, plantParkingBumperInstanceList, plantParkingIslandInstanceList, plantPlacementSettings);
              return;
          }
        }
        else if (curCurve is Autodesk.Revit.DB.Ellipse || curCurve is Autodesk.Revit.DB.NurbSpline || curCurve is Autodesk.Revit.DB.HermiteSpline)
        {
          switch (curLocateType)
          {
            default:
              return;
            case LocateType.Plant:
              // The spline helpers receive the container list and the pool by reference. They
              // tessellate the curve into a leg chain and call UpdateFamilyListsAndSettings
              // themselves.
              PlacePlantsOnSpline(_CurrentDocument, curCurve, _CurrentElement, plantParkingStallInstanceList,
                _CurGenericModelPlantContainer.FamilyContainerList, _CurGenericModelPlantContainer.IslandFamilyInstanceList,
                plantPlacementSettings, ref _GenericModelElementList, ref _GenericModelAlreadyModified);
              return;
            case LocateType.Component:
              PlaceComponentsOnSpline(_CurrentDocument, curCurve, _CurrentElement, plantParkingStallInstanceList,
                _CurGenericModelPlantContainer.FamilyContainerList, _CurGenericModelPlantContainer.IslandFamilyInstanceList,
                plantPlacementSettings, ref _GenericModelElementList, ref _GenericModelAlreadyModified);
              return;
            case LocateType.Fence:
              PlaceFenceOnSpline(_CurrentDocument, curCurve, _CurrentElement, plantParkingStallInstanceList, _CurGenericModelPlantContainer.FamilyContainerList,
                plantPlacementSettings, ref _GenericModelElementList, ref _GenericModelAlreadyModified);
              return;
          }
        }
      }
    }

    /// <summary>
    /// Short overload used for Plant, Component and Fence. The three parking lists are passed as
    /// null, so ParkingLot callers go through the full overload, which needs real lists to sort
    /// parking entries into.
    /// </summary>
    private void UpdateFamilyListsAndSettings(Document _CurrentDocument, LocateType _LocateType,
                                              List<GenericModelFamilyInstanceContainer> PlantContainerList, ref Eps_Leg _CurrentLeg,
                                              ref List<KeyValuePair<string, FamilyInstance>> _GenericModelElementList,
                                              ref List<String> _GenericModelAlreadyModified,
                                              ref PlacementSettings _PlacementSettings, ref List<FamilyInstance> _FamilyInstanceList)
    {
      List<FamilyInstance> tmpParkingADAStallInstanceList = null;
      List<FamilyInstance> tmpParkingBumperInstanceList = null;
      List<FamilyInstance> tmpParkingIslandInstanceList = null;

      UpdateFamilyListsAndSettings(_CurrentDocument, _LocateType, PlantContainerList, ref _CurrentLeg,
                                               ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                               ref _PlacementSettings, ref _FamilyInstanceList,
                                               ref tmpParkingADAStallInstanceList, ref tmpParkingBumperInstanceList, ref tmpParkingIslandInstanceList);
    }

    /// <summary>
    /// Gathers every chain marker's pooled instances and derives the leg-order settings. First,
    /// pooled instances keyed to each container marker's UniqueId are moved out of the pool. Next,
    /// the leg chain is walked to find each leg's marker, and the chain is reversed when the
    /// first-leg flag sits on its far end. Last, model groups holding a pooled instance are
    /// ungrouped and their members deleted.
    /// </summary>
    private void UpdateFamilyListsAndSettings(Document _CurrentDocument, LocateType _LocateType,
                                              List<GenericModelFamilyInstanceContainer> _ContainerList, ref Eps_Leg _CurrentLeg,
                                              ref List<KeyValuePair<string, FamilyInstance>> _GenericModelElementList,
                                              ref List<String> _GenericModelAlreadyModified,
                                              ref PlacementSettings _PlacementSettings, ref List<FamilyInstance> _FamilyInstanceList,
                                              ref List<FamilyInstance> _ParkingADAStallInstanceList, ref List<FamilyInstance> _ParkingBumperInstanceList,
                                              ref List<FamilyInstance> _ParkingIslandInstanceList)
    {
      FamilyInstance findFamilyInstance = null;
      Autodesk.Revit.DB.Parameter curParameter = null;
      List<KeyValuePair<string, string>> tmpGenericModelIDList;
      Autodesk.Revit.DB.Parameter curUniqueIDParameter = null;
      int iIndex;
      int nFirstLegIndex;
      int nLastLegIndex;
      string tmpFirstPlacementSegmentID;
      Eps_Leg tmpLeg;

      // The container's marker is fetched again for every pool entry, and containers whose marker
      // is gone contribute nothing. For ParkingLot, entries are sorted by their type's IxnelixID,
      // and an unlisted code or a missing parameter drops the entry without using it.
      for (int nContainerIndex = 0; nContainerIndex < _ContainerList.Count; nContainerIndex++)
      {
        for (int nIndex = _GenericModelElementList.Count - 1; nIndex >= 0; nIndex--) // See if the symbol exists within the list
        {
          findFamilyInstance = _ContainerList[nContainerIndex].GetFamilyInstance(_CurrentDocument);
          if (findFamilyInstance != null)
          {
            if (string.Compare(_GenericModelElementList[nIndex].Key, findFamilyInstance.UniqueId, true) == 0)
            {
              if (_LocateType == LocateType.ParkingLot && _GenericModelElementList[nIndex].Value.Symbol != null)
              {
                // Parking items are sorted by their type's IxnelixID, the same way as in
                // ModifyPlacement.
                curParameter = _GenericModelElementList[nIndex].Value.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                if (curParameter != null)
                {
                  if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ParkingStall).ToString("000"), true) == 0)
                  {
                    _FamilyInstanceList.Add(_GenericModelElementList[nIndex].Value);
                  }
                  else if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ADAParkingStall).ToString("000"), true) == 0)
                  {
                    _ParkingADAStallInstanceList.Add(_GenericModelElementList[nIndex].Value);
                  }
                  else if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ParkingBumper).ToString("000"), true) == 0)
                  {
                    _ParkingBumperInstanceList.Add(_GenericModelElementList[nIndex].Value);
                  }
                  else if (string.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.ParkingIsland).ToString("000"), true) == 0)
                  {
                    _ParkingIslandInstanceList.Add(_GenericModelElementList[nIndex].Value);
                  }
                }
              }
              else
              {
                _FamilyInstanceList.Add(_GenericModelElementList[nIndex].Value);
              }
              // Each matched entry leaves the pool whatever its type, so no later marker or chain
              // in this pass can reuse it.
              _GenericModelElementList.RemoveAt(nIndex);
            }
          }
        }
      }

      // Make sure the settings in the generic model are actually managed within the leg hierarchy
      tmpGenericModelIDList = null;
      curUniqueIDParameter = null;
      curParameter = null;
      iIndex = 0;
      nFirstLegIndex = -1;
      nLastLegIndex = -1;
      tmpFirstPlacementSegmentID = string.Empty;
      tmpLeg = _CurrentLeg;
      // iIndex counts only legs that carry an Element, so the first and last leg indices are
      // positions among those legs. Each such leg takes the first container marker whose UniqueID
      // parameter names that leg's element.
      while (tmpLeg != null)
      {
        if (tmpLeg.Element != null)
        {
          for (int nContainerIndex = 0; nContainerIndex < _ContainerList.Count; nContainerIndex++)// See if the symbol exists within the list
          {
            findFamilyInstance = _ContainerList[nContainerIndex].GetFamilyInstance(_CurrentDocument);
            if (findFamilyInstance != null)
            {
              curUniqueIDParameter = findFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
              if (curUniqueIDParameter != null)
              {
                if (string.Compare(tmpLeg.Element.UniqueId, curUniqueIDParameter.AsString(), true) == 0)
                {
                  // The marker flagged IsFirstPlacementSegment sets FirstPlacementSegmentID and,
                  // when present, IsReverse. A later flagged marker overwrites an earlier one.
                  curParameter = findFamilyInstance.LookupParameter(RevitParameters.IsFirstPlacementSegmentGenericFamilyParameter);
                  if (curParameter != null)
                  {
                    if (Convert.ToBoolean(curParameter.AsInteger()))
                    {
                      tmpFirstPlacementSegmentID = curUniqueIDParameter.AsString();
                      curParameter = findFamilyInstance.LookupParameter(RevitParameters.IsReverseGenericFamilyParameter);
                      if (curParameter != null)
                        _PlacementSettings.IsReverse = Convert.ToBoolean(curParameter.AsInteger());
                    }
                  }
                  // The first and last leg flags are read only until both have been seen.
                  if (nFirstLegIndex == -1 || nLastLegIndex == -1)
                  {
                    curParameter = findFamilyInstance.LookupParameter(RevitParameters.IsFirstLegSegmentGenericFamilyParameter);
                    if (curParameter != null)
                    {
                      if (Convert.ToBoolean(curParameter.AsInteger()))
                      {
                        nFirstLegIndex = iIndex;
                      }
                    }
                    curParameter = findFamilyInstance.LookupParameter(RevitParameters.IsLastLegSegmentGenericFamilyParameter);
                    if (curParameter != null)
                    {
                      if (Convert.ToBoolean(curParameter.AsInteger()))
                      {
                        nLastLegIndex = iIndex;
                      }
                    }
                  }

                  if (tmpGenericModelIDList == null)
                  {
                    tmpGenericModelIDList = new List<KeyValuePair<string, string>>();
                  }
                  // GenericModelIDList pairs are added in the chain's walking order, before any
                  // reversal below, and each matched marker is marked as modified for this pass.
                  tmpGenericModelIDList.Add(new KeyValuePair<string, string>(curUniqueIDParameter.AsString(), findFamilyInstance.UniqueId));

                  _GenericModelAlreadyModified.Add(findFamilyInstance.UniqueId);// Don't call it again for this set of Families
                  break;
                }
              }
            }
          }
          iIndex++;
        }
        tmpLeg = tmpLeg.Next;
      }
      // The chain is reversed when the last-leg flag is missing or on leg 0 and the first-leg flag
      // is on the final counted leg. Example: three legs, first flag on leg 2 and last flag on leg
      // 0 give nLastLegIndex 0 and nFirstLegIndex 2, which equals 3 - 1, so the chain is reversed.
      if (nLastLegIndex <= 0 && nFirstLegIndex == iIndex - 1)
      {
        _CurrentLeg = _CurrentLeg.Reverse();
      }
      // Replaces any GenericModelIDList already in the settings, and is null when no leg matched a
      // marker. FirstPlacementSegmentID stays empty when no marker carried the first-placement
      // flag.
      _PlacementSettings.GenericModelIDList = tmpGenericModelIDList;
      _PlacementSettings.FirstPlacementSegmentID = tmpFirstPlacementSegmentID;

      // Model groups are scanned for pooled instances. A group holding any of them is queued once,
      // each such instance leaves the list, and PlaceGroupTagChecked is set. As a result the
      // placement helpers receive only instances outside groups.
      FilteredElementCollector tmpFilteredElementCollector = new FilteredElementCollector(_CurrentDocument);
      List<Element> groupList = tmpFilteredElementCollector.OfClass(typeof(Group))
                                                                  .OfCategory(BuiltInCategory.OST_IOSModelGroups).ToList<Element>();
      List<Group> groupListToDelete = new List<Group>();
      Group curGroup = null;
      FamilyInstance curFamInstance = null;
      bool alreadyAdded = false;
      foreach (Element curElement in groupList)
      {
        curGroup = curElement as Group;
        if (curGroup != null && curGroup.Category != null)
        {
          IList<ElementId> idList = curGroup.GetMemberIds();
          foreach (ElementId curID in idList)
          {
            Element curFoundElement = _CurrentDocument.GetElement(curID);
            curFamInstance = curFoundElement as FamilyInstance;
            if (curFamInstance != null)
            {
              for (int nFamilyCount = 0; nFamilyCount < _FamilyInstanceList.Count; nFamilyCount++)
              {
                if (String.Compare(curFamInstance.UniqueId, _FamilyInstanceList[nFamilyCount].UniqueId) == 0)
                {
                  if (!alreadyAdded)
                  {
                    alreadyAdded = true;
                    groupListToDelete.Add(curGroup);
                  }
                  _FamilyInstanceList.RemoveAt(nFamilyCount);
                  _PlacementSettings.PlaceGroupTagChecked = true;
                  break;
                }
              }
            }
          }
          alreadyAdded = false;
        }
      }
      // Each queued group is ungrouped, and every former member is deleted, including members that
      // were never pooled.
      for (int nIndex = 0; nIndex < groupListToDelete.Count; nIndex++)
      {
        List<ElementId> ungroupedFamilyInstanceIDList = groupListToDelete[nIndex].UngroupMembers().ToList<ElementId>();
        if (ungroupedFamilyInstanceIDList != null && ungroupedFamilyInstanceIDList.Count > 0)
        {
          _CurrentDocument.Delete(ungroupedFamilyInstanceIDList);
        }
      }
    }

    /// <summary>
    /// Places plants on a straight line. Single uses the midpoint, and the three hedge-row types
    /// place along the line or along an offset copy. Grove types have no branch here, so a grove on
    /// a straight line places nothing.
    /// </summary>
    private void PlacePlantsOnLine(Document _CurrentDocument, Element _CurrentElement, Line _Line,
     List<FamilyInstance> _PlantFamilyInstanceList, List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlantPlacementSettings)
    {
      // Single placement reuses the first pooled instance, or creates a new one when the pool is
      // empty.
      if (_PlantPlacementSettings.PlacementType == PlacementType.Single)
      {
        Eps_Point MidPoint = new Eps_Point();
        // The midpoint is computed from the line's two end points.
        EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(new Eps_Point(_Line.GetEndPoint(0)), new Eps_Point(_Line.GetEndPoint(1)), ref MidPoint);
        PlantCommon.PlaceSingleOnPoint(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, MidPoint, _PlantFamilyInstanceList.FirstOrDefault());
      }
      else if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter ||
        _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate ||
        _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowSide) // Place the row on the center
      {
        Eps_Line CurrentLine = new Eps_Line();

        CurrentLine.StartPnt = new Eps_Point(_Line.GetEndPoint(0));
        CurrentLine.EndPnt = new Eps_Point(_Line.GetEndPoint(1));

        // When IsReverse is set, the working copy is replaced by Eps_Line.Reverse(); the model
        // line itself is not changed.
        if (_PlantPlacementSettings.IsReverse)
        {
          CurrentLine = CurrentLine.Reverse();
        }

        if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter)
        {
          PlantCommon.PlaceCenterRowOnLine(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, CurrentLine, _PlantFamilyInstanceList);
        }
        else if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate)
        {
          PlantCommon.PlaceAltRowOnLine(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, CurrentLine, _PlantFamilyInstanceList);
        }
        else
        {
          // HedgeRowSide places a center row along a copy offset by SetbackSpacing, using side
          // code 1 when UseRightSide is set and 2 otherwise.
          Eps_Line OffsetLine = new Eps_Line();
          if (_PlantPlacementSettings.UseRightSide)
          {
            EPShared.eplGeoE_ConstructOffsetLine(CurrentLine, _PlantPlacementSettings.SetbackSpacing,
            1, ref OffsetLine);
          }
          else
          {
            EPShared.eplGeoE_ConstructOffsetLine(CurrentLine, _PlantPlacementSettings.SetbackSpacing,
            2, ref OffsetLine);
          }
          PlantCommon.PlaceCenterRowOnLine(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, OffsetLine, _PlantFamilyInstanceList);
        }
      }
    }
    /// <summary>
    /// Places plants on an arc. Single uses the center of an unbound arc, which is a full circle,
    /// or the point at half the arc length with offset 0 on a bound arc. Example: a bound arc of
    /// length 10 gets its plant at station 5.
    /// </summary>
    private void PlacePlantsOnArc(Document _CurrentDocument, Element _CurrentElement, Arc _Arc,
      List<FamilyInstance> _PlantFamilyInstanceList, List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlantPlacementSettings)
    {
      if (_PlantPlacementSettings.PlacementType == PlacementType.Single)
      {
        Eps_Point MidPoint = new Eps_Point();
        if (!_Arc.IsBound)
        {
          MidPoint = new Eps_Point(_Arc.Center);
        }
        else
        {
          EPShared.eplGeoE_FindStaOffPointAlongArc(new Eps_Arc(_Arc), (_Arc.Length / 2), 0, ref MidPoint);
        }
        PlantCommon.PlaceSingleOnPoint(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, MidPoint, _PlantFamilyInstanceList.FirstOrDefault());
      }
      else if (_PlantPlacementSettings.PlacementType == PlacementType.GroveSquare ||
        _PlantPlacementSettings.PlacementType == PlacementType.GroveTrianglular) // Place on grove
      {
        // Groves are placed only on unbound arcs, using the wrapper's islands, so a grove on a
        // bound arc places nothing.
        if (!_Arc.IsBound)
        {
          Eps_Leg CurrentLeg = new Eps_Leg();
          CurrentLeg.Arc = new Eps_Arc(_Arc);
          List<Eps_Leg> IslandList = new List<Eps_Leg>();
          GetIslandList(_CurrentDocument, _IslandFamilyInstanceList, ref IslandList);

          PlantCommon.PlaceHedgeGrove(_CurrentDocument, _PlantPlacementSettings, CurrentLeg, IslandList, _PlantFamilyInstanceList);
        }
      }
      else if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter ||
        _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate ||
        _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowSide) // Place the row on the center
      {
        Eps_Arc CurrentArc = new Eps_Arc(_Arc);

        if (_PlantPlacementSettings.IsReverse)
        {
          CurrentArc = CurrentArc.Reverse();
        }

        if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter)
        {
          PlantCommon.PlaceCenterRowOnArc(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, CurrentArc, _PlantFamilyInstanceList);
        }
        else if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate)
        {
          PlantCommon.PlaceAltRowOnArc(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, CurrentArc, _PlantFamilyInstanceList);
        }
        else
        {
          Eps_Arc OffsetArc = new Eps_Arc();
          if (_PlantPlacementSettings.UseRightSide)
          {
            EPShared.eplGeoE_ConstructOffsetArc(CurrentArc, _PlantPlacementSettings.SetbackSpacing,
              1, ref OffsetArc);
          }
          else
          {
            EPShared.eplGeoE_ConstructOffsetArc(CurrentArc, _PlantPlacementSettings.SetbackSpacing,
              2, ref OffsetArc);
          }
          PlantCommon.PlaceCenterRowOnArc(_CurrentDocument, _PlantPlacementSettings, _CurrentElement, OffsetArc, _PlantFamilyInstanceList);
        }
      }
    }
    /// <summary>
    /// Places plants along a leg chain as one path. Single places on the chain, groves need a
    /// closed chain, and hedge rows follow the chain or an offset of it.
    /// </summary>
    private void PlacePlantsOnLeg(Document _CurrentDocument, Eps_Leg _CurrentLeg, List<FamilyInstance> _PlantFamilyInstanceList,
      List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlantPlacementSettings)
    {
      if (_PlantPlacementSettings.PlacementType == PlacementType.Single)
      {

        // The single item reuses the first pooled instance, or a new one is created when the pool
        // is empty.
        PlantCommon.PlaceSingleOnLeg(_CurrentDocument, _PlantPlacementSettings, _CurrentLeg, _PlantFamilyInstanceList.FirstOrDefault());
      }
      else if (_PlantPlacementSettings.PlacementType == PlacementType.GroveSquare ||
        _PlantPlacementSettings.PlacementType == PlacementType.GroveTrianglular) // Place on grove
      {
        // A closed chain has start and end points within 1e-05 in plan; an open chain gets no
        // grove.
        if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CurrentLeg.LegStartPnt, _CurrentLeg.LegEndPnt, 1e-05))
        {
          return;// The center for a Grove must be a point
        }
        List<Eps_Leg> IslandList = new List<Eps_Leg> ();
        GetIslandList(_CurrentDocument, _IslandFamilyInstanceList, ref IslandList);

        PlantCommon.PlaceHedgeGrove(_CurrentDocument, _PlantPlacementSettings, _CurrentLeg, IslandList, _PlantFamilyInstanceList);
      }
      else if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter ||
        _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate ||
        _PlantPlacementSettings.PlacementType == PlacementType.HedgeRowSide)// Place on the row on the center
      {
        // UpdateFamilyListsAndSettings builds GenericModelIDList in the chain's original order and
        // may reverse the chain afterwards. When the first pair no longer names the chain's first
        // element, the list is reversed so that it follows the chain again.
        if (_PlantPlacementSettings.GenericModelIDList != null)
        {
          if (String.Compare(_CurrentLeg.Element.UniqueId, _PlantPlacementSettings.GenericModelIDList[0].Key, true) != 0)
          {
            _PlantPlacementSettings.GenericModelIDList.Reverse();
          }
        }

        if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowCenter)
        {
          PlantCommon.PlaceCenterRowOnLeg(_CurrentDocument, _PlantPlacementSettings, _CurrentLeg, _PlantFamilyInstanceList);
        }
        else if (_PlantPlacementSettings.PlacementType == PlacementType.HedgeRowAlternate)
        {
          PlantCommon.PlaceAltRowOnLeg(_CurrentDocument, _PlantPlacementSettings, _CurrentLeg, _PlantFamilyInstanceList);
        }
        else
        {
          // Side rows offset the whole chain by SetbackSpacing with side code 1 or 2, then place a
          // center row on it, passing the original chain's ElementList along with it.
          Eps_Leg OffsetLeg = new Eps_Leg();
          if (_PlantPlacementSettings.UseRightSide)
          {
            RevitGeometry.OffsetLegList(_CurrentLeg, _PlantPlacementSettings.SetbackSpacing,
              1, ref OffsetLeg, true);
          }
          else
          {
            RevitGeometry.OffsetLegList(_CurrentLeg, _PlantPlacementSettings.SetbackSpacing,
              2, ref OffsetLeg, true);
          }
          PlantCommon.PlaceCenterRowOnLeg(_CurrentDocument, _PlantPlacementSettings, OffsetLeg, _CurrentLeg.ElementList, _PlantFamilyInstanceList);
        }
      }
    }

    /// <summary>
    /// Only an unbound Ellipse with Single placement uses the ellipse center. Every other case,
    /// including Single on any other curve, becomes a tessellated leg chain placed through
    /// PlacePlantsOnLeg.
    /// </summary>
    private void PlacePlantsOnSpline(Document _CurrentDocument, Curve _Curve, Element _CurrentElement, List<FamilyInstance> _FamilyInstanceList,
      List<GenericModelFamilyInstanceContainer> _FamilyContainerList, List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlacementSettings,
      ref List<KeyValuePair<string, FamilyInstance>> _GenericModelElementList, ref List<String> _GenericModelAlreadyModified)
    {
      if (_PlacementSettings.PlacementType == PlacementType.Single && _Curve is Ellipse && !_Curve.IsBound)
      {
        Ellipse curEllipse = (Ellipse)_Curve;
        PlantCommon.PlaceSingleOnPoint(_CurrentDocument, _PlacementSettings, _CurrentElement, new Eps_Point(curEllipse.Center), _FamilyInstanceList.FirstOrDefault());
      }
      else
      {
        IList<XYZ> pts = _Curve.Tessellate();
        int nNumPts = pts.Count;
        Eps_Leg CurLegList = null;
        if (nNumPts > 1)
        {
          int nIndex = 0;
          Eps_Point PrevPt = new Eps_Point();
          Eps_Point CurrentPt = new Eps_Point();
          Eps_Leg NewLegSeg = null;
          // Tessellated points are taken two at a time, so each segment skips one point. Example:
          // 5 points p0..p4 give p0-p2 and p2-p4, and the loop ends at index 6. 4 points give
          // p0-p2, the loop ends at 4, which equals the count, so the closing segment p2-p3 is
          // added. 2 points give the single segment p0-p1.
          for (nIndex = 0; nIndex < nNumPts; nIndex += 2)
          {
            CurrentPt = new Eps_Point(pts[nIndex]);
            if (nIndex > 0)
            {
              NewLegSeg = new Eps_Leg();
              NewLegSeg.Line = new Eps_Line();
              NewLegSeg.Line.StartPnt = PrevPt;
              NewLegSeg.Line.EndPnt = CurrentPt;
              if (CurLegList == null)
              {
                CurLegList = NewLegSeg;
                CurLegList.Element = _CurrentElement;
              }
              else
              {
                CurLegList.Last.Next = NewLegSeg;
                CurLegList.Last.Element = _CurrentElement;
              }
            }
            PrevPt = CurrentPt;
          }
          if (nIndex == nNumPts) // Finish the rest
          {
            NewLegSeg = new Eps_Leg();
            NewLegSeg.Line = new Eps_Line();
            NewLegSeg.Line.StartPnt = PrevPt;
            NewLegSeg.Line.EndPnt = new Eps_Point(pts[nNumPts - 1]);
            if (CurLegList == null)
            {
              CurLegList = NewLegSeg;
              CurLegList.Element = _CurrentElement;
            }
            else
            {
              CurLegList.Last.Next = NewLegSeg;
              CurLegList.Last.Element = _CurrentElement;
            }
          }
        }

        if (CurLegList != null)
        {
          // The tessellated chain then goes through the same steps as a leg chain: pooled
          // instances of the other chain markers are moved in, and leg-order settings are set
          // before placing.
          UpdateFamilyListsAndSettings(_CurrentDocument, LocateType.Plant, _FamilyContainerList, ref CurLegList,
                                       ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                       ref _PlacementSettings, ref _FamilyInstanceList);
          PlacePlantsOnLeg(_CurrentDocument, CurLegList, _FamilyInstanceList, _IslandFamilyInstanceList, _PlacementSettings);
        }
      }
    }

    /// <summary>
    /// Components on a straight line support only the hedge-row types. Single and grove types place
    /// nothing here.
    /// </summary>
    private void PlaceComponentsOnLine(Document _CurrentDocument, Element _CurrentElement, Line _Line,
     List<FamilyInstance> _FamilyInstanceList, List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlacementSettings)
    {
      if (_PlacementSettings.PlacementType == PlacementType.HedgeRowCenter ||
        _PlacementSettings.PlacementType == PlacementType.HedgeRowAlternate ||
        _PlacementSettings.PlacementType == PlacementType.HedgeRowSide) // Place the row on the center
      {
        Eps_Line CurrentLine = new Eps_Line();
        CurrentLine.StartPnt = new Eps_Point(_Line.GetEndPoint(0));
        CurrentLine.EndPnt = new Eps_Point(_Line.GetEndPoint(1));
        if (_PlacementSettings.IsReverse)
        {
          CurrentLine = CurrentLine.Reverse();
        }

        if (_PlacementSettings.PlacementType == PlacementType.HedgeRowCenter)
        {
          ComponentCommon.PlaceCenterRowOnLine(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentLine, _FamilyInstanceList);
        }
        else if (_PlacementSettings.PlacementType == PlacementType.HedgeRowAlternate)
        {
          ComponentCommon.PlaceAltRowOnLine(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentLine, _FamilyInstanceList);
        }
        else
        {
          Eps_Line OffsetLine = new Eps_Line();
          if (_PlacementSettings.UseRightSide)
          {
            EPShared.eplGeoE_ConstructOffsetLine(CurrentLine, _PlacementSettings.SetbackSpacing,
            1, ref OffsetLine);
          }
          else
          {
            EPShared.eplGeoE_ConstructOffsetLine(CurrentLine, _PlacementSettings.SetbackSpacing,
            2, ref OffsetLine);
          }
          ComponentCommon.PlaceCenterRowOnLine(_CurrentDocument, _PlacementSettings, _CurrentElement, OffsetLine, _FamilyInstanceList);
        }
      }
    }
    /// <summary>
    /// Components on an arc: groves only on unbound arcs, hedge rows as in the line case, and no
    /// Single branch.
    /// </summary>
    private void PlaceComponentsOnArc(Document _CurrentDocument, Element _CurrentElement, Arc _Arc,
      List<FamilyInstance> _FamilyInstanceList, List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlacementSettings)
    {
      if (_PlacementSettings.PlacementType == PlacementType.GroveSquare ||
        _PlacementSettings.PlacementType == PlacementType.GroveTrianglular) // Place on grove
      {
        if (!_Arc.IsBound)
        {
          Eps_Leg CurrentLeg = new Eps_Leg();
          CurrentLeg.Arc = new Eps_Arc(_Arc);
          List<Eps_Leg> IslandList = new List<Eps_Leg>();
          GetIslandList(_CurrentDocument, _IslandFamilyInstanceList, ref IslandList);

          ComponentCommon.PlaceHedgeGrove(_CurrentDocument, _PlacementSettings, CurrentLeg, IslandList, _FamilyInstanceList);
        }
      }
      else if (_PlacementSettings.PlacementType == PlacementType.HedgeRowCenter ||
        _PlacementSettings.PlacementType == PlacementType.HedgeRowAlternate ||
        _PlacementSettings.PlacementType == PlacementType.HedgeRowSide) // Place the row on the center
      {
        Eps_Arc CurrentArc = new Eps_Arc(_Arc);
        if (_PlacementSettings.IsReverse)
        {
          CurrentArc = CurrentArc.Reverse();
        }
        if (_PlacementSettings.PlacementType == PlacementType.HedgeRowCenter)
        {
          ComponentCommon.PlaceCenterRowOnArc(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentArc, _FamilyInstanceList);
        }
        else if (_PlacementSettings.PlacementType == PlacementType.HedgeRowAlternate)
        {
          ComponentCommon.PlaceAltRowOnArc(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentArc, _FamilyInstanceList);
        }
        else
        {
          Eps_Arc OffsetArc = new Eps_Arc();
          if (_PlacementSettings.UseRightSide)
          {
            EPShared.eplGeoE_ConstructOffsetArc(CurrentArc, _PlacementSettings.SetbackSpacing,
              1, ref OffsetArc);
          }
          else
          {
            EPShared.eplGeoE_ConstructOffsetArc(CurrentArc, _PlacementSettings.SetbackSpacing,
              2, ref OffsetArc);
          }
          ComponentCommon.PlaceCenterRowOnArc(_CurrentDocument, _PlacementSettings, _CurrentElement, OffsetArc, _FamilyInstanceList);
        }
      }
    }
    /// <summary>
    /// Follows the same path rules as PlacePlantsOnLeg, using ComponentCommon and without a Single
    /// branch.
    /// </summary>
    private void PlaceComponentsOnLeg(Document _CurrentDocument, Eps_Leg _CurrentLeg, List<FamilyInstance> _FamilyInstanceList,
      List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlacementSettings)
    {
      if (_PlacementSettings.PlacementType == PlacementType.GroveSquare ||
        _PlacementSettings.PlacementType == PlacementType.GroveTrianglular) // Place on grove
      {
        if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CurrentLeg.LegStartPnt, _CurrentLeg.LegEndPnt, 1e-05))
        {
          return;// The center for a Grove must be a point
        }
        List<Eps_Leg> IslandList = new List<Eps_Leg>();
        GetIslandList(_CurrentDocument, _IslandFamilyInstanceList, ref IslandList);

        ComponentCommon.PlaceHedgeGrove(_CurrentDocument, _PlacementSettings, _CurrentLeg, IslandList, _FamilyInstanceList);
      }
      else if (_PlacementSettings.PlacementType == PlacementType.HedgeRowCenter ||
        _PlacementSettings.PlacementType == PlacementType.HedgeRowAlternate ||
        _PlacementSettings.PlacementType == PlacementType.HedgeRowSide)// Place on the row on the center
      {
        // The list is realigned with the chain here as well, because the chain may have been
        // reversed after the list was built.
        if (_PlacementSettings.GenericModelIDList != null)
        {
          if (String.Compare(_CurrentLeg.Element.UniqueId, _PlacementSettings.GenericModelIDList[0].Key, true) != 0)
          {
            _PlacementSettings.GenericModelIDList.Reverse();
          }
        }

        if (_PlacementSettings.PlacementType == PlacementType.HedgeRowCenter)
        {
          ComponentCommon.PlaceCenterRowOnLeg(_CurrentDocument, _PlacementSettings, _CurrentLeg, _FamilyInstanceList);
        }
        else if (_PlacementSettings.PlacementType == PlacementType.HedgeRowAlternate)
        {
          ComponentCommon.PlaceAltRowOnLeg(_CurrentDocument, _PlacementSettings, _CurrentLeg, _FamilyInstanceList);
        }
        else
        {
          Eps_Leg OffsetLeg = new Eps_Leg();
          if (_PlacementSettings.UseRightSide)
          {
            RevitGeometry.OffsetLegList(_CurrentLeg, _PlacementSettings.SetbackSpacing,
              1, ref OffsetLeg, true);
          }
          else
          {
            RevitGeometry.OffsetLegList(_CurrentLeg, _PlacementSettings.SetbackSpacing,
              2, ref OffsetLeg, true);
          }
          ComponentCommon.PlaceCenterRowOnLeg(_CurrentDocument, _PlacementSettings, OffsetLeg, _CurrentLeg.ElementList, _FamilyInstanceList);
        }
      }
    }
    /// <summary>
    /// Unlike plants, components on a spline are always tessellated, with the same two-point
    /// stepping as PlacePlantsOnSpline.
    /// </summary>
    private void PlaceComponentsOnSpline(Document _CurrentDocument, Curve _Curve, Element _CurrentElement, List<FamilyInstance> _FamilyInstanceList,
      List<GenericModelFamilyInstanceContainer> _FamilyContainerList, List<GenericModelFamilyInstanceContainer> _IslandFamilyInstanceList, PlacementSettings _PlacementSettings,
      ref List<KeyValuePair<string, FamilyInstance>> _GenericModelElementList, ref List<String> _GenericModelAlreadyModified)
    {
      IList<XYZ> pts = _Curve.Tessellate();
      int nNumPts = pts.Count;
      Eps_Leg CurLegList = null;
      if (nNumPts > 1)
      {
        int nIndex = 0;
        Eps_Point PrevPt = new Eps_Point();
        Eps_Point CurrentPt = new Eps_Point();
        Eps_Leg NewLegSeg = null;
        for (nIndex = 0; nIndex < nNumPts; nIndex += 2)
        {
          CurrentPt = new Eps_Point(pts[nIndex]);
          if (nIndex > 0)
          {
            NewLegSeg = new Eps_Leg();
            NewLegSeg.Line = new Eps_Line();
            NewLegSeg.Line.StartPnt = PrevPt;
            NewLegSeg.Line.EndPnt = CurrentPt;
            if (CurLegList == null)
            {
              CurLegList = NewLegSeg;
              CurLegList.Element = _CurrentElement;
            }
            else
            {
              CurLegList.Last.Next = NewLegSeg;
              CurLegList.Last.Element = _CurrentElement;
            }
          }
          PrevPt = CurrentPt;
        }
        if (nIndex == nNumPts) // Finish the rest
        {
          NewLegSeg = new Eps_Leg();
          NewLegSeg.Line = new Eps_Line();
          NewLegSeg.Line.StartPnt = PrevPt;
          NewLegSeg.Line.EndPnt = new Eps_Point(pts[nNumPts - 1]);
          if (CurLegList == null)
          {
            CurLegList = NewLegSeg;
            CurLegList.Element = _CurrentElement;
          }
          else
          {
            CurLegList.Last.Next = NewLegSeg;
            CurLegList.Last.Element = _CurrentElement;
          }
        }
      }

      if (CurLegList != null)
      {
        UpdateFamilyListsAndSettings(_CurrentDocument, LocateType.Component, _FamilyContainerList, ref CurLegList,
                                     ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                     ref _PlacementSettings, ref _FamilyInstanceList);
        PlaceComponentsOnLeg(_CurrentDocument, CurLegList, _FamilyInstanceList, _IslandFamilyInstanceList, _PlacementSettings);
      }
    }


    /// <summary>
    /// Fences ignore PlacementType. A SetbackSpacing that RevitDefines.EQ finds equal to zero runs
    /// the fence along the line itself, and any other value runs it along a copy offset to side 1
    /// or 2.
    /// </summary>
    private void PlaceFenceOnLine(Document _CurrentDocument, Element _CurrentElement, Line _Line,
     List<FamilyInstance> _FamilyInstanceList, PlacementSettings _PlacementSettings)
    {
      Eps_Line CurrentLine = new Eps_Line();
      CurrentLine.StartPnt = new Eps_Point(_Line.GetEndPoint(0));
      CurrentLine.EndPnt = new Eps_Point(_Line.GetEndPoint(1));
      if (_PlacementSettings.IsReverse)
      {
        CurrentLine = CurrentLine.Reverse();
      }

      if (RevitDefines.EQ(_PlacementSettings.SetbackSpacing, 0)) // Place the row on the center
      {
        FenceCommon.PlaceCenterRowOnLine(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentLine, _FamilyInstanceList);
      }
      else
      {
        Eps_Line OffsetLine = new Eps_Line();
        if (_PlacementSettings.UseRightSide)
        {
          EPShared.eplGeoE_ConstructOffsetLine(CurrentLine, _PlacementSettings.SetbackSpacing,
          1, ref OffsetLine);
        }
        else
        {
          EPShared.eplGeoE_ConstructOffsetLine(CurrentLine, _PlacementSettings.SetbackSpacing,
          2, ref OffsetLine);
        }

        FenceCommon.PlaceCenterRowOnLine(_CurrentDocument, _PlacementSettings, _CurrentElement, OffsetLine, _FamilyInstanceList);
      }
    }
    /// <summary>
    /// Arc version of the fence rule. The arc is reversed first when IsReverse is set, so the
    /// offset is built from the reversed copy.
    /// </summary>
    private void PlaceFenceOnArc(Document _CurrentDocument, Element _CurrentElement, Arc _Arc,
      List<FamilyInstance> _FamilyInstanceList, PlacementSettings _PlacementSettings)
    {
      Eps_Arc CurrentArc = new Eps_Arc(_Arc);
      if (_PlacementSettings.IsReverse)
      {
        CurrentArc = CurrentArc.Reverse();
      }

      if (RevitDefines.EQ(_PlacementSettings.SetbackSpacing, 0)) // Place the row on the center
      {
        FenceCommon.PlaceCenterRowOnArc(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentArc, _FamilyInstanceList);
      }
      else
      {
        Eps_Arc OffsetArc = new Eps_Arc();
        if (_PlacementSettings.UseRightSide)
        {
          EPShared.eplGeoE_ConstructOffsetArc(CurrentArc, _PlacementSettings.SetbackSpacing,
            1, ref OffsetArc);
        }
        else
        {
          EPShared.eplGeoE_ConstructOffsetArc(CurrentArc, _PlacementSettings.SetbackSpacing,
            2, ref OffsetArc);
        }
        FenceCommon.PlaceCenterRowOnArc(_CurrentDocument, _PlacementSettings, _CurrentElement, OffsetArc, _FamilyInstanceList);
      }
    }
    /// <summary>
    /// Realigns GenericModelIDList with the chain as the plant leg path does, then places on the
    /// chain or on a chain offset by SetbackSpacing.
    /// </summary>
    private void PlaceFenceOnLeg(Document _CurrentDocument, Eps_Leg _CurrentLeg, List<FamilyInstance> _FamilyInstanceList, PlacementSettings _PlacementSettings)
    {
      if (_PlacementSettings.GenericModelIDList != null)
      {
        if (String.Compare(_CurrentLeg.Element.UniqueId, _PlacementSettings.GenericModelIDList[0].Key, true) != 0)
        {
          _PlacementSettings.GenericModelIDList.Reverse();
        }
      }

      if (RevitDefines.EQ(_PlacementSettings.SetbackSpacing, 0)) // Place the row on the center
      {
        FenceCommon.PlaceCenterRowOnLeg(_CurrentDocument, _PlacementSettings, _CurrentLeg, _FamilyInstanceList);
      }
      else
      {
        Eps_Leg OffsetLeg = new Eps_Leg();
        if (_PlacementSettings.UseRightSide)
        {
          RevitGeometry.OffsetLegList(_CurrentLeg, _PlacementSettings.SetbackSpacing,
            1, ref OffsetLeg, true);
        }
        else
        {
          RevitGeometry.OffsetLegList(_CurrentLeg, _PlacementSettings.SetbackSpacing,
            2, ref OffsetLeg, true);
        }
        FenceCommon.PlaceCenterRowOnLeg(_CurrentDocument, _PlacementSettings, OffsetLeg, _CurrentLeg.ElementList, _FamilyInstanceList);
      }
    }
    /// <summary>
    /// A fence on any spline-like curve is tessellated into a leg chain and handed to
    /// PlaceFenceOnLeg after the chain's pooled instances are gathered.
    /// </summary>
    private void PlaceFenceOnSpline(Document _CurrentDocument, Curve _Curve, Element _CurrentElement, List<FamilyInstance> _FamilyInstanceList,
      List<GenericModelFamilyInstanceContainer> _FamilyContainerList, PlacementSettings _PlacementSettings, 
      ref List<KeyValuePair<string, FamilyInstance>> _GenericModelElementList, ref List<String> _GenericModelAlreadyModified)
    {
      IList<XYZ> pts = _Curve.Tessellate();
      int nNumPts = pts.Count;
      Eps_Leg CurLegList = null;
      if (nNumPts > 1)
      {
        int nIndex = 0;
        Eps_Point PrevPt = new Eps_Point();
        Eps_Point CurrentPt = new Eps_Point();
        Eps_Leg NewLegSeg = null;
        for (nIndex = 0; nIndex < nNumPts; nIndex += 2)
        {
          CurrentPt = new Eps_Point(pts[nIndex]);
          if (nIndex > 0)
          {
            NewLegSeg = new Eps_Leg();
            NewLegSeg.Line = new Eps_Line();
            NewLegSeg.Line.StartPnt = PrevPt;
            NewLegSeg.Line.EndPnt = CurrentPt;
            if (CurLegList == null)
            {
              CurLegList = NewLegSeg;
              CurLegList.Element = _CurrentElement;
            }
            else
            {
              CurLegList.Last.Next = NewLegSeg;
              CurLegList.Last.Element = _CurrentElement;
            }
          }
          PrevPt = CurrentPt;
        }
        if (nIndex == nNumPts) // Finish the rest
        {
          NewLegSeg = new Eps_Leg();
          NewLegSeg.Line = new Eps_Line();
          NewLegSeg.Line.StartPnt = PrevPt;
          NewLegSeg.Line.EndPnt = new Eps_Point(pts[nNumPts - 1]);
          if (CurLegList == null)
          {
            CurLegList = NewLegSeg;
            CurLegList.Element = _CurrentElement;
          }
          else
          {
            CurLegList.Last.Next = NewLegSeg;
            CurLegList.Last.Element = _CurrentElement;
          }
        }
      }

      if (CurLegList != null)
      {
        UpdateFamilyListsAndSettings(_CurrentDocument, LocateType.Fence, _FamilyContainerList, ref CurLegList,
                                     ref _GenericModelElementList, ref _GenericModelAlreadyModified,
                                     ref _PlacementSettings, ref _FamilyInstanceList);
        PlaceFenceOnLeg(_CurrentDocument, CurLegList, _FamilyInstanceList, _PlacementSettings);
      }
    }


    /// <summary>
    /// Decides which stretches receive stalls on a line. ParkingArea gives both sides the same
    /// line, reversed when IsReverse is set. Without middle placement one side is used: the right
    /// side along the line, or the left side along its reverse when IsReverse is set. With middle
    /// placement the line is split at its midpoint.
    /// </summary>
    private void PlaceParkingStallsOnLine(Document _CurrentDocument, Element _CurrentElement, Line _Line,
     List<FamilyInstance> _FamilyInstanceList, List<FamilyInstance> _ParkingADAStallInstanceList, List<FamilyInstance> _ParkingBumperInstanceList,
     List<FamilyInstance> _ParkingIslandInstanceList, PlacementSettings _PlacementSettings)
    {
      Eps_Line CurrentLine = new Eps_Line();
      CurrentLine.StartPnt = new Eps_Point(_Line.GetEndPoint(0));
      CurrentLine.EndPnt = new Eps_Point(_Line.GetEndPoint(1));

      Eps_Line LeftSideLine = null;
      Eps_Line RightSideLine = null;

      if (_PlacementSettings.PlacementType == PlacementType.ParkingArea)
      {
        if (_PlacementSettings.IsReverse)
        {
          CurrentLine = CurrentLine.Reverse();
        }
        RightSideLine = CurrentLine;
        LeftSideLine = CurrentLine;
      }
      else if (!_PlacementSettings.Parking.MiddleStallPlacement)
      {
        if (!_PlacementSettings.IsReverse)
        {
          RightSideLine = CurrentLine;
        }
        else
        {
          LeftSideLine = CurrentLine.Reverse();
        }
      }
      else
      {
        // The start half becomes the left side, passed through Reverse, and the end half becomes
        // the right side. Example: (0,0)-(10,0) gives a start half (0,0)-(5,0) and an end half
        // (5,0)-(10,0).
        Eps_Point MidPoint = new Eps_Point();
        EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(CurrentLine.StartPnt, CurrentLine.EndPnt, ref MidPoint);
        Eps_Line TmpLine;

        TmpLine = new Eps_Line();
        TmpLine.StartPnt = CurrentLine.StartPnt;
        TmpLine.EndPnt = MidPoint;
        if (LeftSideLine == null)
        {
          LeftSideLine = TmpLine;
        }

        TmpLine = new Eps_Line();
        TmpLine.StartPnt = MidPoint;
        TmpLine.EndPnt = CurrentLine.EndPnt;
        if (RightSideLine == null)
        {
          RightSideLine = TmpLine;
        }

        if (LeftSideLine != null)
        {
          LeftSideLine = LeftSideLine.Reverse();
        }
      }

      ParkingLotCommon.PlaceStallsOnLine(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentLine, LeftSideLine, RightSideLine, _PlacementSettings.IsReverse,
        ref _FamilyInstanceList, ref _ParkingADAStallInstanceList, ref _ParkingBumperInstanceList, ref _ParkingIslandInstanceList);
    }
    /// <summary>
    /// Arc version of the side rules. ParkingArea leaves both sides null and only reverses the arc
    /// when IsReverse is set. One-sided and middle placement follow the line rules.
    /// </summary>
    private void PlaceParkingStallsOnArc(Document _CurrentDocument, Element _CurrentElement, Arc _Arc,
        List<FamilyInstance> _FamilyInstanceList, List<FamilyInstance> _ParkingADAStallInstanceList, List<FamilyInstance> _ParkingBumperInstanceList,
          PlacementSettings _PlacementSettings)
    {
      Eps_Arc CurrentArc = new Eps_Arc(_Arc);
      Eps_Arc LeftSideArc = null;
      Eps_Arc RightSideArc = null;

      if (_PlacementSettings.PlacementType == PlacementType.ParkingArea)
      {
        if (_PlacementSettings.IsReverse)
          CurrentArc = CurrentArc.Reverse();
      }
      else if (!_PlacementSettings.Parking.MiddleStallPlacement)
      {
        if (!_PlacementSettings.IsReverse)
        {
          RightSideArc = CurrentArc;
        }
        else
        {
          LeftSideArc = CurrentArc.Reverse();
        }
      }
      else
      {
        Eps_Point MidPoint = new Eps_Point();
        // The midpoint lies at half the arc length. Each half starts as new Eps_Arc(CurrentArc),
        // takes half the Delta and gets new end points. Example: a Delta of π/2 gives π/4 for each
        // half.
        double ArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(CurrentArc.Radius, CurrentArc.Delta);
        EPShared.eplGeoE_FindStaOffPointAlongArc(CurrentArc, (ArcLength / 2), 0, ref MidPoint);

        Eps_Arc TmpArc;

        TmpArc = new Eps_Arc(CurrentArc);
        TmpArc.Delta = CurrentArc.Delta / 2;

        TmpArc.StartPnt = CurrentArc.StartPnt;
        TmpArc.EndPnt = MidPoint;
        if (LeftSideArc == null)
        {
          LeftSideArc = TmpArc;
        }

        TmpArc = new Eps_Arc(CurrentArc);
        TmpArc.Delta = CurrentArc.Delta / 2;

        TmpArc.StartPnt = MidPoint;
        TmpArc.EndPnt = CurrentArc.EndPnt;
        if (RightSideArc == null)
        {
          RightSideArc = TmpArc;
        }

        if (LeftSideArc != null)
        {
          LeftSideArc = LeftSideArc.Reverse();
        }
      }

      ParkingLotCommon.PlaceStallsOnArc(_CurrentDocument, _PlacementSettings, _CurrentElement, CurrentArc, LeftSideArc, RightSideArc, _PlacementSettings.IsReverse,
        ref _FamilyInstanceList, ref _ParkingADAStallInstanceList, ref _ParkingBumperInstanceList);
    }
    /// <summary>
    /// Splits a leg chain into left and right lists around the leg named by
    /// FirstPlacementSegmentID. Legs before it go left and legs after it go right whole. The named
    /// leg is split at its middle when MiddleStallPlacement is set, goes right when IsReverse is
    /// clear, and goes left otherwise. When no leg matches, every leg goes left.
    /// </summary>
    private void PlaceParkingStallsOnLeg(Document _CurrentDocument, Eps_Leg _CurrentLeg, List<FamilyInstance> _FamilyInstanceList,
      List<FamilyInstance> _ParkingADAStallInstanceList, List<FamilyInstance> _ParkingBumperInstanceList, PlacementSettings _PlacementSettings)
    {
      Eps_Leg CurrentLeg;
      Eps_Point TmpPoint = new Eps_Point();

      Eps_Leg LeftSideList = null;
      Eps_Leg RightSideList = null;

      Eps_Leg tmpLeg = null;
      bool IsFirstPlacementItemFound = false;
      double ArcLength = 0;

      tmpLeg = _CurrentLeg;
      while (tmpLeg != null)
      {
        if (IsFirstPlacementItemFound)
        {
          if (RightSideList == null)
          {
            RightSideList = Eps_Leg.SingleLeg(tmpLeg);
          }
          else
          {
            RightSideList.Last.Next = Eps_Leg.SingleLeg(tmpLeg);
          }
        }
        else
        {
          // The match is checked before the leg is sorted, so the named leg already follows the
          // found-leg rules in the branches below.
          if (String.Compare(_PlacementSettings.FirstPlacementSegmentID, tmpLeg.Element.UniqueId, true) == 0)
          {
            IsFirstPlacementItemFound = true;
          }
          // Before the match, a leg with neither Line nor Arc is dropped.
          if (tmpLeg.Line != null)
          {
            // Example: legs A, B, C with B named and middle placement on. A goes left, B's first
            // half goes left and its second half right, and C goes right. The left list [A, B1] is
            // then passed through Eps_Leg.Reverse.
            if (IsFirstPlacementItemFound && _PlacementSettings.Parking.MiddleStallPlacement)
            {
              EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(tmpLeg.Line.StartPnt, tmpLeg.Line.EndPnt, ref TmpPoint);
              CurrentLeg = new Eps_Leg();
              CurrentLeg.Line = new Eps_Line();
              CurrentLeg.Line.StartPnt = tmpLeg.Line.StartPnt;
              CurrentLeg.Line.EndPnt = TmpPoint;
              CurrentLeg.Element = tmpLeg.Element;
              if (LeftSideList == null)
              {
                LeftSideList = Eps_Leg.SingleLeg(CurrentLeg);
              }
              else
              {
                LeftSideList.Last.Next = Eps_Leg.SingleLeg(CurrentLeg);
              }
              CurrentLeg = new Eps_Leg();
              CurrentLeg.Line = new Eps_Line();
              CurrentLeg.Line.StartPnt = TmpPoint;
              CurrentLeg.Line.EndPnt = tmpLeg.Line.EndPnt;
              CurrentLeg.Element = tmpLeg.Element;
              if (RightSideList == null)
              {
                RightSideList = Eps_Leg.SingleLeg(CurrentLeg);
              }
              else
              {
                RightSideList.Last.Next = Eps_Leg.SingleLeg(CurrentLeg);
              }
            }
            else if (IsFirstPlacementItemFound && !_PlacementSettings.IsReverse)
            {
              if (RightSideList == null)
              {
                RightSideList = Eps_Leg.SingleLeg(tmpLeg);
              }
              else
              {
                RightSideList.Last.Next = Eps_Leg.SingleLeg(tmpLeg);
              }
            }
            else
            {
              if (LeftSideList == null)
              {
                LeftSideList = Eps_Leg.SingleLeg(tmpLeg);
              }
              else
              {
                LeftSideList.Last.Next = Eps_Leg.SingleLeg(tmpLeg);
              }
            }
          }
          else if (tmpLeg.Arc != null)
          {
            if (IsFirstPlacementItemFound && _PlacementSettings.Parking.MiddleStallPlacement)
            {
              // Arc legs are halved as in PlaceParkingStallsOnArc, at half the arc length, with
              // each half taking half the Delta.
              ArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(tmpLeg.Arc.Radius, tmpLeg.Arc.Delta);
              EPShared.eplGeoE_FindStaOffPointAlongArc(tmpLeg.Arc, (ArcLength / 2), 0, ref TmpPoint);

              CurrentLeg = new Eps_Leg();
              CurrentLeg.Arc = new Eps_Arc(tmpLeg.Arc);
              CurrentLeg.Arc.Delta = tmpLeg.Arc.Delta / 2;
              CurrentLeg.Arc.StartPnt = tmpLeg.Arc.StartPnt;
              CurrentLeg.Arc.EndPnt = TmpPoint;
              CurrentLeg.Element = tmpLeg.Element;
              if (LeftSideList == null)
              {
                LeftSideList = Eps_Leg.SingleLeg(CurrentLeg);
              }
              else
              {
                LeftSideList.Last.Next = Eps_Leg.SingleLeg(CurrentLeg);
              }
              CurrentLeg = new Eps_Leg();
              CurrentLeg.Arc = new Eps_Arc(tmpLeg.Arc);
              CurrentLeg.Arc.Delta = tmpLeg.Arc.Delta / 2;
              CurrentLeg.Arc.StartPnt = TmpPoint;
              CurrentLeg.Arc.EndPnt = tmpLeg.Arc.EndPnt;
              CurrentLeg.Element = tmpLeg.Element;
              if (RightSideList == null)
              {
                RightSideList = Eps_Leg.SingleLeg(CurrentLeg);
              }
              else
              {
                RightSideList.Last.Next = Eps_Leg.SingleLeg(CurrentLeg);
              }
            }
            else if (IsFirstPlacementItemFound && !_PlacementSettings.IsReverse)
            {
              if (RightSideList == null)
              {
                RightSideList = Eps_Leg.SingleLeg(tmpLeg);
              }
              else
              {
                RightSideList.Last.Next = Eps_Leg.SingleLeg(tmpLeg);
              }
            }
            else
            {
              if (LeftSideList == null)
              {
                LeftSideList = Eps_Leg.SingleLeg(tmpLeg);
              }
              else
              {
                LeftSideList.Last.Next = Eps_Leg.SingleLeg(tmpLeg);
              }
            }
          }
        }

        tmpLeg = tmpLeg.Next;
      }

      // Reverse the left side list

      if (LeftSideList != null)
      {
        LeftSideList = LeftSideList.Reverse();
      }

      // The full chain is passed along with both side lists and IsReverse.
      ParkingLotCommon.PlaceLegList(_CurrentDocument, _PlacementSettings, _CurrentLeg, LeftSideList, RightSideList, _PlacementSettings.IsReverse,
        _FamilyInstanceList, _ParkingADAStallInstanceList, _ParkingBumperInstanceList);
    }

    /// <summary>
    /// Turns a wrapper's island lines into closed leg chains or full circles for grove placement.
    /// Duplicate line ids are dropped first, then the ids are walked from the end. Lines that are
    /// gone, or whose location is not a curve, are skipped.
    /// </summary>
    private void GetIslandList(Document _CurrentDocument, List<GenericModelFamilyInstanceContainer> _IslandGenericModelList, ref List<Eps_Leg> _IslandList)
    {
      if (_IslandGenericModelList == null)
        return;
      
      // Get the list of unique IDs
      List<ElementId> tmpList = null;
      for (int i = 0; i < _IslandGenericModelList.Count; i++)
      {
        if (tmpList == null)
        {
          tmpList = new List<ElementId>();
        }
        if (!tmpList.Contains(_IslandGenericModelList[i].ID))
        {
          tmpList.Add(_IslandGenericModelList[i].ID);
        }
      }

      if (tmpList != null)
      {
        Eps_Leg curLeg = null;
        for (int nIndex = tmpList.Count - 1; nIndex >= 0; nIndex--)
        {
          Element curElement = _CurrentDocument.GetElement(tmpList[nIndex]);
          if (curElement == null)
          {
            tmpList.RemoveAt(nIndex);
            continue;
          }

          Autodesk.Revit.DB.LocationCurve curLocationCurve = curElement.Location as Autodesk.Revit.DB.LocationCurve;
          if (curLocationCurve == null)
          {
            tmpList.RemoveAt(nIndex);
            continue;
          }

          // A line that forms a chain adds it only when the chain is closed within 1e-05 in plan.
          // All of the chain's elements are then removed from tmpList, so the chain is not built
          // again from another of its lines.
          curLeg = RevitGeometry.GetLegFromElementList(null, curElement);
          if (curLeg != null)
          {
            if (EPShared.eplGeoE_ArePntsDuplicates2D(curLeg.LegStartPnt, curLeg.LegEndPnt, 1e-05))
            {
              _IslandList.Add(curLeg);
            }
            for (int nTmpIndex = 0; nTmpIndex < curLeg.ElementList.Count; nTmpIndex++)
            {
              tmpList.Remove(curLeg.ElementList[nTmpIndex].Id);
              // For each chain element after the first, nIndex is stepped back once, in addition
              // to the loop's own decrement.
              if (nTmpIndex > 0)
              {
                nIndex--;
              }
            }
          }
          else
          {
            // A line with no chain counts only when its curve is unbound. An unbound arc becomes a
            // full-circle leg, and an unbound ellipse or spline becomes a tessellated chain with
            // the same two-point stepping as the spline helpers. A bound curve here adds nothing.
            Autodesk.Revit.DB.Curve curCurve = curLocationCurve.Curve;
            if (!curCurve.IsBound)
            {
              if (curCurve is Autodesk.Revit.DB.Arc)
              {
                Autodesk.Revit.DB.Arc curArc = (Autodesk.Revit.DB.Arc)curCurve;
                curLeg = new Eps_Leg();
                curLeg.Arc = new Eps_Arc(curArc);
                _IslandList.Add(curLeg);
              }
              else if(curCurve is Ellipse || curCurve is NurbSpline ||  curCurve is HermiteSpline)
              {
                IList<XYZ> pts = curCurve.Tessellate();
                int nNumPts = pts.Count;
                if (nNumPts > 1)
                {
                  int nPtIndex = 0;
                  Eps_Point PrevPt = new Eps_Point();
                  Eps_Point CurrentPt = new Eps_Point();
                  curLeg = null;
                  Eps_Leg NewLegSeg = null;
                  for (nPtIndex = 0; nPtIndex < nNumPts; nPtIndex += 2)
                  {
                    CurrentPt = new Eps_Point(pts[nPtIndex]);
                    if (nPtIndex > 0)
                    {
                      NewLegSeg = new Eps_Leg();
                      NewLegSeg.Line = new Eps_Line();
                      NewLegSeg.Line.StartPnt = PrevPt;
                      NewLegSeg.Line.EndPnt = CurrentPt;
                      if (curLeg == null)
                      {
                        curLeg = NewLegSeg;
                        curLeg.Element = curElement;
                      }
                      else
                      {
                        // In this branch only the first segment carries the element.
                        curLeg.Last.Next = NewLegSeg;
                      }
                    }
                    PrevPt = CurrentPt;
                  }
                  if (nPtIndex == nNumPts) // Finish the rest
                  {
                    NewLegSeg = new Eps_Leg();
                    NewLegSeg.Line = new Eps_Line();
                    NewLegSeg.Line.StartPnt = PrevPt;
                    NewLegSeg.Line.EndPnt = new Eps_Point(pts[nNumPts - 1]);
                    if (curLeg == null)
                    {
                      curLeg = NewLegSeg;
                      curLeg.Element = curElement;
                    }
                    else
                    {
                      curLeg.Last.Next = NewLegSeg;
                    }
                  }
                  _IslandList.Add(curLeg);
                }
              }
            }
            // The handled id is removed by position, since no chain removal took place in this
            // branch.
            tmpList.RemoveAt(nIndex);
          }
        }
      }
    }

    /// <summary>
    /// Checks whether a family type's category suits the locate type. A Fence must be a generic
    /// model whose type IxnelixID is the fence code. A null type or category is never correct.
    /// </summary>
    private bool IsCategoryCorrect(FamilySymbol _FamilySymbol, LocateType _LocateType)
    {
      if (_FamilySymbol != null)
      {
        if (_FamilySymbol.Category != null)
        {
          // Each LocateType maps to its own categories. Component covers seven categories,
          // including generic models, so a type that passes as Fence also passes as Component. Any
          // type whose category is not listed for the locate type falls through to false.
          switch (_LocateType)
          {
            case LocateType.Plant:
              if (_FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Planting))
              {
                return true;
              }
              break;

            case LocateType.Component:
              // Component covers Site, Entourage, Furniture, ElectricalEquipment, GenericModel,
              // LightingFixtures and Columns; Planting and Parking are left to their own locate
              // types.
              if (_FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Site) ||
              _FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Entourage) ||
              _FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Furniture) ||
              _FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_ElectricalEquipment) ||
              _FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_GenericModel) ||
              _FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_LightingFixtures) ||
              _FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Columns))
              {
                return true;
              }
              break;

            case LocateType.Fence:
              if (_FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_GenericModel))
              {
                Autodesk.Revit.DB.Parameter curParameter = _FamilySymbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
                if (curParameter != null)
                {
                  if (String.Compare(curParameter.AsString(), Convert.ToInt32(IxnelixID.Fence).ToString("000"), true) == 0)
                  {
                    return true;
                  }
                }
              }
              break;

            case LocateType.ParkingLot:
              if (_FamilySymbol.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Parking))
              {
                return true;
              }
              break;
          }
        }
      }

      return false;
    }
    // Finds a family list instance corresponding to the locate type
    private void GetFamilyInstanceList(Document _CurrentDocument, LocateType _LocateType, ref List<KeyValuePair<string, FamilyInstance>> _FamilyInstanceList)
    {
      // The pool is created when it is null, so the caller's ref sees the new list. Existing
      // entries are kept and new ones are appended.
      if (_FamilyInstanceList == null)
      {
          _FamilyInstanceList = new List<KeyValuePair<string, FamilyInstance>>();
      }
      FilteredElementCollector tmpFilteredElementCollector = new FilteredElementCollector(_CurrentDocument);
      // Filters applied to one collector narrow that collector, so for Component each category
      // gets its own collector before being joined with UnionWith.
      switch (_LocateType)
      {
        case LocateType.Plant:
          tmpFilteredElementCollector.OfClass(typeof(FamilyInstance))
            .OfCategory(BuiltInCategory.OST_Planting);
          break;
        case LocateType.Component:
          FilteredElementCollector tmpFilteredElementCollector1 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector tmpFilteredElementCollector2 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector tmpFilteredElementCollector3 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector tmpFilteredElementCollector4 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector tmpFilteredElementCollector5 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector tmpFilteredElementCollector6 = new FilteredElementCollector(_CurrentDocument);
          tmpFilteredElementCollector.OfClass(typeof(FamilyInstance))
            .OfCategory(BuiltInCategory.OST_Site)
            .UnionWith(tmpFilteredElementCollector1.OfClass(typeof(FamilyInstance))
              .OfCategory(BuiltInCategory.OST_Entourage)
              .UnionWith(tmpFilteredElementCollector2.OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_Furniture)
                .UnionWith(tmpFilteredElementCollector3.OfClass(typeof(FamilyInstance))
                  .OfCategory(BuiltInCategory.OST_ElectricalEquipment)
                  .UnionWith(tmpFilteredElementCollector4.OfClass(typeof(FamilyInstance))
                    .OfCategory(BuiltInCategory.OST_GenericModel)
                    .UnionWith(tmpFilteredElementCollector5.OfClass(typeof(FamilyInstance))
                      .OfCategory(BuiltInCategory.OST_LightingFixtures)
                      .UnionWith(tmpFilteredElementCollector6.OfClass(typeof(FamilyInstance))
                        .OfCategory(BuiltInCategory.OST_Columns)))))));
          break;
        case LocateType.Fence:
          tmpFilteredElementCollector.OfClass(typeof(FamilyInstance))
            .OfCategory(BuiltInCategory.OST_GenericModel);
          break;
        case LocateType.ParkingLot:
          tmpFilteredElementCollector.OfClass(typeof(FamilyInstance))
            .OfCategory(BuiltInCategory.OST_Parking);
          break;
      }
      // Only instances with a PlacementID parameter are kept. IsCategoryCorrect then narrows by
      // type, so Fence keeps only generic models whose type carries the fence code.
      IEnumerable<Element> foundPlants = tmpFilteredElementCollector.Where<Element>(CurrentElement => CurrentElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter) != null);
      IList<Element> tmpElementList = foundPlants.ToList<Element>();

      bool alreadyExists = false;
      foreach (Element element in tmpElementList)
      {
        FamilyInstance findFamilyInstance = element as FamilyInstance;
        if (findFamilyInstance != null && findFamilyInstance.Symbol != null && findFamilyInstance.Symbol.Category != null)
        {
          if (IsCategoryCorrect(findFamilyInstance.Symbol, _LocateType))
          {
            Autodesk.Revit.DB.Parameter curParameter = findFamilyInstance.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
            // Entries are keyed by the PlacementID text and skipped when an entry with the same
            // instance UniqueId is already pooled. This is what lets ModifyPlacement query a type
            // again without creating duplicates. An empty PlacementID value is skipped.
            if (curParameter != null && curParameter.AsString() != string.Empty)
            {
              for (int nIndex = 0; nIndex < _FamilyInstanceList.Count; nIndex++)
              {
                if (String.Compare(_FamilyInstanceList[nIndex].Value.UniqueId, findFamilyInstance.UniqueId, true) == 0)
                {
                  alreadyExists = true;
                  break;
                }
              }

              if (!alreadyExists)
              {
                _FamilyInstanceList.Add(new KeyValuePair<string, FamilyInstance>(curParameter.AsString(), findFamilyInstance));
              }
              else
              {
                alreadyExists = false;
              }
            }
          }
        }
      }
    }
    // Finds a family symbol corresponding to the locate type
    private void GetFamilySymbolList(Document _CurrentDocument, LocateType _LocateType, string _strSymbolID, ref FamilySymbol _FamilySymbol)
    {
      // Finds the family type whose UniqueId is _strSymbolID among the types of this LocateType's
      // categories. _FamilySymbol is left unchanged when nothing matches or the LocateType is not
      // listed.
      FilteredElementCollector tmpFilteredElementCollector = new FilteredElementCollector(_CurrentDocument);
      List<Element> tmpElementList = new List<Element>();
      switch (_LocateType)
      {
        case LocateType.Plant:
          tmpFilteredElementCollector.OfClass(typeof(FamilySymbol))
            .OfCategory(BuiltInCategory.OST_Planting);
          IEnumerable<Element> foundPlants = tmpFilteredElementCollector.Where<Element>(CurrentElement => CurrentElement.UniqueId == _strSymbolID);
          tmpElementList = foundPlants.ToList<Element>();
          break;
        case LocateType.Component:
          // Site types are matched first, then the five other component categories, then generic
          // models, and the matches are appended in that order, so the loop below takes a Site
          // type first.
          tmpFilteredElementCollector.OfClass(typeof(FamilySymbol))
            .OfCategory(BuiltInCategory.OST_Site);
          // Site types that have the Siteworks ID parameter are excluded from Component types.
          // Generic models qualify only when they carry the IxnelixID parameter.
          IEnumerable<Element> foundComponents = tmpFilteredElementCollector.Where<Element>
            (CurrentElement => CurrentElement.LookupParameter(RevitParameters.SiteworksIDFamilyParameter) == null && CurrentElement.UniqueId == _strSymbolID);
          tmpElementList = foundComponents.ToList<Element>();
          // Entourage, Furniture, ElectricalEquipment, LightingFixtures and Columns types are
          // joined into one collector, and their UniqueId matches are appended to the Site
          // matches.
          FilteredElementCollector componentFilteredElementCollector1 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector componentFilteredElementCollector2 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector componentFilteredElementCollector3 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector componentFilteredElementCollector4 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector componentFilteredElementCollector5 = new FilteredElementCollector(_CurrentDocument);
          FilteredElementCollector genericModelFilteredElementCollector = new FilteredElementCollector(_CurrentDocument);
          componentFilteredElementCollector1.OfClass(typeof(FamilySymbol))
            .OfCategory(BuiltInCategory.OST_Entourage)
            .UnionWith(componentFilteredElementCollector2.OfClass(typeof(FamilySymbol))
              .OfCategory(BuiltInCategory.OST_Furniture)
              .UnionWith(componentFilteredElementCollector3.OfClass(typeof(FamilySymbol))
                .OfCategory(BuiltInCategory.OST_ElectricalEquipment)
                .UnionWith(componentFilteredElementCollector4.OfClass(typeof(FamilySymbol))
                  .OfCategory(BuiltInCategory.OST_LightingFixtures)
                  .UnionWith(componentFilteredElementCollector5.OfClass(typeof(FamilySymbol))
                    .OfCategory(BuiltInCategory.OST_Columns)))));
          foundComponents = componentFilteredElementCollector1.Where<Element>(CurrentElement => CurrentElement.UniqueId == _strSymbolID);
          List<Element> tmpComponentElementList = foundComponents.ToList<Element>();
          tmpElementList.AddRange(tmpComponentElementList);
          genericModelFilteredElementCollector.OfClass(typeof(FamilySymbol)).
            OfCategory(BuiltInCategory.OST_GenericModel);
          foundComponents = genericModelFilteredElementCollector.Where<Element>
            (CurrentElement => CurrentElement.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter) != null && CurrentElement.UniqueId == _strSymbolID);
          tmpComponentElementList = foundComponents.ToList<Element>();
          tmpElementList.AddRange(tmpComponentElementList);
          break;
        case LocateType.Fence:
          tmpFilteredElementCollector.OfClass(typeof(FamilySymbol))
            .OfCategory(BuiltInCategory.OST_GenericModel);
          Autodesk.Revit.DB.Parameter CurLanddCadID = null;
          // CurLanddCadID is assigned inside the filter, and the && order sets it before AsString
          // is read. A fence type must carry the fence code as its IxnelixID.
          IEnumerable<Element> foundFences = tmpFilteredElementCollector.Where<Element>
            (CurrentElement => CurrentElement.UniqueId == _strSymbolID && ((CurLanddCadID = CurrentElement.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null) &&
              String.Compare(CurLanddCadID.AsString(), Convert.ToInt32(IxnelixID.Fence).ToString("000"), true) == 0);
          tmpElementList = foundFences.ToList<Element>();
          break;
        case LocateType.ParkingLot:
          tmpFilteredElementCollector.OfClass(typeof(FamilySymbol))
            .OfCategory(BuiltInCategory.OST_Parking);
          IEnumerable<Element> foundLots = tmpFilteredElementCollector.Where<Element>(CurrentElement => CurrentElement.UniqueId == _strSymbolID);
          tmpElementList = foundLots.ToList<Element>();
          break;
        default: return;
      }

      // The collectors match UniqueId exactly. This loop also requires IsCategoryCorrect and a
      // case-insensitive UniqueId match, and it returns on the first hit.
      foreach (Element element in tmpElementList)
      {
        FamilySymbol findFamilySymbol = element as FamilySymbol;
        if (findFamilySymbol != null && findFamilySymbol.Category != null)
        {
          if (IsCategoryCorrect(findFamilySymbol, _LocateType) &&
            String.Compare(findFamilySymbol.UniqueId, _strSymbolID, true) == 0)
          {
            _FamilySymbol = findFamilySymbol;
            return;
          }
        }
      }
    }
    /// <summary>
    /// Moves every container marker whose ToposurfaceID equals _strCurrentToposurfaceID, by ordinal
    /// case-sensitive comparison, to _strNewToposurfaceID and re-places its chain. The pool, the
    /// queried-type list and the already-modified list start empty for this call and are shared
    /// across all markers, so each chain is placed once. Revit requires an open transaction for
    /// Parameter.Set and the placement changes that follow.
    /// </summary>
    public void UpdateGenericModelElementList(string _strCurrentToposurfaceID, string _strNewToposurfaceID, Document _CurrentDocument)
    {
      FamilyInstance findFamilyInstance = null;
      Autodesk.Revit.DB.Parameter curParameter = null;
      List<KeyValuePair<string, FamilyInstance>> tmpGenericModelElementList = null;
      List<LocateType> tmpFamilyQueryLocateTyoeList = null;
      List<string> tmpGenericModelAlreadyModified = new List<string>();
      foreach (GenericModelFamilyInstanceWrapper curPlantGenericModel in m_GenericModelElementList)
      {
        foreach (GenericModelFamilyInstanceContainer curPlantInstance in curPlantGenericModel.FamilyContainerList)
        {
          findFamilyInstance = curPlantInstance.GetFamilyInstance(_CurrentDocument);
          if (findFamilyInstance != null)
          {
            curParameter = findFamilyInstance.LookupParameter(RevitParameters.ToposurfaceIDFamilyParameter);
            // Only the marker whose surface matched has its parameter rewritten; the chain's other
            // markers are re-placed through ModifyPlacement but keep their own values.
            if (curParameter != null && String.Compare(curParameter.AsString(), _strCurrentToposurfaceID) == 0)
            {
              curParameter.Set(_strNewToposurfaceID);
              ModifyPlacement(_CurrentDocument,
                curPlantGenericModel.GetFirstExistingElement(_CurrentDocument, curPlantInstance.ID),
                findFamilyInstance, curPlantGenericModel, ref tmpGenericModelElementList, ref tmpFamilyQueryLocateTyoeList, ref tmpGenericModelAlreadyModified);
            }
          }

        }
      }
    }
    /// <summary>
    /// Registers one document's markers, island markers and assignments in
    /// m_GenericModelElementList. Markers are generic models whose type carries the placement code
    /// and which have the UniqueID parameter.
    /// </summary>
    public void AddElements(Document _CurrentDocument)
    {
      FamilyInstance findFamilyInstance = null;
      // The count rises on every call, even when the document has no generic models or the marker
      // query throws.
      m_nDocumentsOpenCount++;
      FilteredElementCollector tmpFilteredElementCollector = new FilteredElementCollector(_CurrentDocument);
      tmpFilteredElementCollector.OfClass(typeof(FamilyInstance))
        .OfCategory(BuiltInCategory.OST_GenericModel);
      // With no generic-model instance at all there can be no markers, so the method returns
      // before running any query.
      Element firstElement = tmpFilteredElementCollector.FirstElement();

      if (firstElement == null)
      {
        return;
      }
      Autodesk.Revit.DB.Parameter ixnelixIDParameter = null;
      List<Element> tmpGenericModelList = null;
      try
      {
        // Markers are generic model instances whose type IxnelixID is the placement code and that
        // have the UniqueID parameter.
        var genericModelFilter = from CurrentElement in tmpFilteredElementCollector
                                      where ((findFamilyInstance = CurrentElement as FamilyInstance) != null) &&
                                        ((ixnelixIDParameter = findFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)) != null) &&
                                        String.Compare(ixnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0 &&
                                        CurrentElement.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter) != null
                                      select CurrentElement;
        // ToList runs the query. A Revit InternalException or ApplicationException while reading
        // parameters ends registration with nothing added.
        tmpGenericModelList = genericModelFilter.ToList<Element>();
      }
      catch (Autodesk.Revit.Exceptions.InternalException)
      {
        return;
      }
      catch (Autodesk.Revit.Exceptions.ApplicationException)
      {
        return;
      }
      List<KeyValuePair<string, GenericModelFamilyInstanceContainer>> foundFenceInstances = new List<KeyValuePair<string, GenericModelFamilyInstanceContainer>>();
      ixnelixIDParameter = null;
      Autodesk.Revit.DB.Parameter uniqueIDGenericModelFamilyParameter = null;
      Autodesk.Revit.DB.Parameter boundaryIslandIDFamilyParameter = null;
      bool alreadyExists = false;
      bool bIsIslandId = false;
      tmpFilteredElementCollector = new FilteredElementCollector(_CurrentDocument);
      // All model lines are fetched once and scanned for each marker's UniqueID value.
      IList<Element> allCurveElementList = tmpFilteredElementCollector.OfClass(typeof(CurveElement))
        .OfCategory(BuiltInCategory.OST_Lines).ToElements();
      foreach (Element element in tmpGenericModelList)
      {
        findFamilyInstance = element as FamilyInstance;
        if (findFamilyInstance != null && findFamilyInstance.Category != null)
        {
          if (findFamilyInstance.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_GenericModel))
          {
            ixnelixIDParameter = findFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);
            if (ixnelixIDParameter != null)
            {
              if (String.Compare(ixnelixIDParameter.AsString(), Convert.ToInt32(IxnelixID.FamilyInstancePlacement).ToString("000"), true) == 0)
              {
                uniqueIDGenericModelFamilyParameter = findFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                if (uniqueIDGenericModelFamilyParameter != null)
                {
                  boundaryIslandIDFamilyParameter = findFamilyInstance.LookupParameter(RevitParameters.BoundaryIslandIDGenericFamilyParameter);
                  // A non-empty BoundaryIslandID marks an island marker. Otherwise the ChainID is
                  // used. Either value must be non-empty for the marker to be kept.
                  if (boundaryIslandIDFamilyParameter == null || string.IsNullOrEmpty(boundaryIslandIDFamilyParameter.AsString()))
                  {
                    bIsIslandId = false;
                    boundaryIslandIDFamilyParameter = findFamilyInstance.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
                  }
                  else
                  {
                    bIsIslandId = true;
                  }
                  if (boundaryIslandIDFamilyParameter != null && boundaryIslandIDFamilyParameter.AsString() != string.Empty)
                  {
                    // Take into consideration Chain ID
                    for (int nIndex = 0; nIndex < allCurveElementList.Count; nIndex++) // See if the Chain ID exists within the list
                    {
                      Element curElement = allCurveElementList[nIndex];
                      if (curElement != null && curElement.Category != null)
                      {
                        if (curElement.Category.Id.IntegerValue == ((int)BuiltInCategory.OST_Lines) &&
                          String.Compare(uniqueIDGenericModelFamilyParameter.AsString(), curElement.UniqueId, true) == 0)
                        {
                          // Chain markers join the wrapper with the same chain ID, compared
                          // case-insensitively, or start a new one. Wrappers are matched on chain
                          // ID alone, so a wrapper created for a document added earlier can
                          // receive this document's containers.
                          if (!bIsIslandId)
                          {
                            for (int nIndexPlanting = 0; nIndexPlanting < m_GenericModelElementList.Count; nIndexPlanting++)
                            {
                              if (String.Compare(boundaryIslandIDFamilyParameter.AsString(), m_GenericModelElementList[nIndexPlanting].ChainID, true) == 0)
                              {
                                alreadyExists = true;
                                m_GenericModelElementList[nIndexPlanting].FamilyContainerList.Add(new GenericModelFamilyInstanceContainer(curElement.Id, findFamilyInstance));
                                break;
                              }
                            }
                            if (!alreadyExists) // The symbol is not within the list. Add it.
                            {
                              List<GenericModelFamilyInstanceContainer> curFamilyInstanceList = new List<GenericModelFamilyInstanceContainer>();
                              curFamilyInstanceList.Add(new GenericModelFamilyInstanceContainer(curElement.Id, findFamilyInstance));
                              m_GenericModelElementList.Add(new GenericModelFamilyInstanceWrapper(boundaryIslandIDFamilyParameter.AsString(), curFamilyInstanceList));
                              break;
                            }
                            else
                            {
                              alreadyExists = false;
                              break;
                            }
                          }
                          else// Island Id
                          {
                            // Island markers are held back with their island ID until every chain
                            // wrapper of this document exists.
                            foundFenceInstances.Add(new KeyValuePair<string, GenericModelFamilyInstanceContainer>
                              (boundaryIslandIDFamilyParameter.AsString(), new GenericModelFamilyInstanceContainer(curElement.Id, findFamilyInstance)));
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
      }

      // Each held island is attached to every wrapper whose IndexOfFamilyInstanceUniqueID finds
      // its island ID. Because this happens after all chains are built, the order in which markers
      // were found does not matter.
      for (int nIndexPlant = 0; nIndexPlant < m_GenericModelElementList.Count; nIndexPlant++)
      {
        for (int nIndexFence = 0; nIndexFence < foundFenceInstances.Count; nIndexFence++)
        {
          if (m_GenericModelElementList[nIndexPlant].IndexOfFamilyInstanceUniqueID(
            _CurrentDocument, foundFenceInstances[nIndexFence].Key) >= 0)
          {
            if (m_GenericModelElementList[nIndexPlant].IslandFamilyInstanceList == null)
            {
              m_GenericModelElementList[nIndexPlant].IslandFamilyInstanceList = new List<GenericModelFamilyInstanceContainer>();
            }
            m_GenericModelElementList[nIndexPlant].IslandFamilyInstanceList.Add(foundFenceInstances[nIndexFence].Value);
          }
        }
      }

      // Automatic assignment
      List<KeyValuePair<string, FamilyInstance>> foundFamilyAssignementInstances = new List<KeyValuePair<string, FamilyInstance>>();
      // Assignments are collected from the same nine categories as in Execute, keeping instances
      // that have a non-empty PlacementID.
      Autodesk.Revit.DB.Parameter curParameterPlacementIDFamilyParameter = null;

      FilteredElementCollector plantFilteredElementCollector = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector1 = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector2 = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector3 = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector4 = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector5 = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector6 = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector7 = new FilteredElementCollector(_CurrentDocument);
      FilteredElementCollector componentFilteredElementCollector8 = new FilteredElementCollector(_CurrentDocument);
      plantFilteredElementCollector.OfClass(typeof(FamilyInstance))
        .OfCategory(BuiltInCategory.OST_Planting)
        .UnionWith(componentFilteredElementCollector8.OfClass(typeof(FamilyInstance))
          .OfCategory(BuiltInCategory.OST_Parking)
          .UnionWith(componentFilteredElementCollector1.OfClass(typeof(FamilyInstance))
            .OfCategory(BuiltInCategory.OST_Site)
            .UnionWith(componentFilteredElementCollector2.OfClass(typeof(FamilyInstance))
              .OfCategory(BuiltInCategory.OST_Entourage)
              .UnionWith(componentFilteredElementCollector3.OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_Furniture)
                .UnionWith(componentFilteredElementCollector4.OfClass(typeof(FamilyInstance))
                  .OfCategory(BuiltInCategory.OST_ElectricalEquipment)
                  .UnionWith(componentFilteredElementCollector5.OfClass(typeof(FamilyInstance))
                    .OfCategory(BuiltInCategory.OST_GenericModel)
                    .UnionWith(componentFilteredElementCollector6.OfClass(typeof(FamilyInstance))
                      .OfCategory(BuiltInCategory.OST_LightingFixtures)
                      .UnionWith(componentFilteredElementCollector7.OfClass(typeof(FamilyInstance))
                        .OfCategory(BuiltInCategory.OST_Columns)))))))));
      // The collector is the union of nine per-category collectors, so each category needs its own
      // collector object here as well.
      var foundPlacedInstances = from CurrentElement in plantFilteredElementCollector 
                                 where CurrentElement.LookupParameter(RevitParameters.PlacementIDFamilyParameter) != null
                                 select CurrentElement;
      List<Element> tmpPlacedElementList = foundPlacedInstances.ToList<Element>();
      foreach (Element element in tmpPlacedElementList)
      {
        findFamilyInstance = element as FamilyInstance;
        if (findFamilyInstance != null && findFamilyInstance.Symbol != null && findFamilyInstance.Symbol.Category != null)
        {
          curParameterPlacementIDFamilyParameter = findFamilyInstance.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
          if (curParameterPlacementIDFamilyParameter != null && curParameterPlacementIDFamilyParameter.AsString() != string.Empty)
          {
            foundFamilyAssignementInstances.Add(new KeyValuePair<string, FamilyInstance>
              (curParameterPlacementIDFamilyParameter.AsString(), findFamilyInstance));
          }
        }
      }

      // Each assignment is attached to every wrapper whose IndexOfFamilyInstanceUniqueID finds its
      // PlacementID. Unlike AddFamilyAssignmentToList, this does not stop at the first wrapper and
      // does not check for entries already present.
      for (int nIndexPlant = 0; nIndexPlant < m_GenericModelElementList.Count; nIndexPlant++)
      {
        for (int nIndexFence = 0; nIndexFence < foundFamilyAssignementInstances.Count; nIndexFence++)
        {
          if (m_GenericModelElementList[nIndexPlant].IndexOfFamilyInstanceUniqueID(
            _CurrentDocument, foundFamilyAssignementInstances[nIndexFence].Key) >= 0)
          {
            if (m_GenericModelElementList[nIndexPlant].FamilyAssignmentList == null)
            {
              m_GenericModelElementList[nIndexPlant].FamilyAssignmentList = new List<FamilyInstanceAssignmentContainer>();
            }
            m_GenericModelElementList[nIndexPlant].FamilyAssignmentList.
              Add(new FamilyInstanceAssignmentContainer(foundFamilyAssignementInstances[nIndexFence].Value.Id, foundFamilyAssignementInstances[nIndexFence].Value));
          }
        }
      }
    }
    /// <summary>
    /// Drops the closing document's entries. A marker belongs to that document when
    /// RevitUtility.CompareFileNames reports both its path name and its title as equal. The
    /// open-document count falls on every call.
    /// </summary>
    public void RemoveElements(Document _CurrentDocument)
    {
      m_nDocumentsOpenCount--;
      bool listElementRemoved = false;
      // Wrappers and each inner list are walked from the end so that RemoveAt never shifts an
      // entry not yet visited.
      for (int i = m_GenericModelElementList.Count - 1; i >= 0; i--)
      {
        listElementRemoved = false;
        if (m_GenericModelElementList[i].FamilyContainerList != null)
        {
          for (int j = m_GenericModelElementList[i].FamilyContainerList.Count - 1; j >= 0; j--)
          {
            FamilyInstance findFamilyInstance = m_GenericModelElementList[i].FamilyContainerList[j].GetFamilyInstance(_CurrentDocument);
            if (findFamilyInstance != null &&
              (RevitUtility.CompareFileNames(findFamilyInstance.Document.PathName, _CurrentDocument.PathName) == 0) &&
              (RevitUtility.CompareFileNames(findFamilyInstance.Document.Title, _CurrentDocument.Title) == 0))
            {
              m_GenericModelElementList[i].FamilyContainerList.RemoveAt(j);
              if (m_GenericModelElementList[i].FamilyContainerList.Count == 0)
              {
                m_GenericModelElementList.RemoveAt(i);
                listElementRemoved = true;
                break;
              }
            }
          }
        }

        // When a wrapper loses its last container it is removed at once and its island and
        // assignment entries are not examined. Otherwise this document's island and assignment
        // entries are removed from it too.
        if (!listElementRemoved && m_GenericModelElementList.Count > 0 && m_GenericModelElementList[i] != null)
        {
          if (m_GenericModelElementList[i].IslandFamilyInstanceList != null)
          {
            for (int k = m_GenericModelElementList[i].IslandFamilyInstanceList.Count - 1; k >= 0; k--)
            {
              FamilyInstance findFamilyInstance = m_GenericModelElementList[i].IslandFamilyInstanceList[k].GetFamilyInstance(_CurrentDocument);
              if (findFamilyInstance != null &&
               (RevitUtility.CompareFileNames(findFamilyInstance.Document.PathName, _CurrentDocument.PathName) == 0) &&
                (RevitUtility.CompareFileNames(findFamilyInstance.Document.Title, _CurrentDocument.Title) == 0))
              {
                m_GenericModelElementList[i].IslandFamilyInstanceList.RemoveAt(k);
              }
            }
          }

          if (m_GenericModelElementList[i].FamilyAssignmentList != null)
          {
            for (int l = m_GenericModelElementList[i].FamilyAssignmentList.Count - 1; l >= 0; l--)
            {
              FamilyInstance findFamilyInstance = m_GenericModelElementList[i].FamilyAssignmentList[l].GetFamilyInstance(_CurrentDocument);
              if (findFamilyInstance != null &&
                (RevitUtility.CompareFileNames(findFamilyInstance.Document.PathName, _CurrentDocument.PathName) == 0) &&
                (RevitUtility.CompareFileNames(findFamilyInstance.Document.Title, _CurrentDocument.Title) == 0))
              {
                m_GenericModelElementList[i].FamilyAssignmentList.RemoveAt(l);
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Attaches an assignment to the first wrapper whose IndexOfFamilyInstanceUniqueID finds
    /// _strPlacementID. It returns true whenever such a wrapper exists, even when the instance was
    /// already attached and nothing is added. It returns false only when no wrapper claims the ID,
    /// which Execute uses to queue a retry.
    /// </summary>
    private bool AddFamilyAssignmentToList(Document _CurrentDocument, string _strPlacementID, FamilyInstance _FamilyInstance)
    {
      bool alreadyExists = false;
      bool alreadyAdded = false;
      int curIndex = -1;
      for (int i = 0; i < m_GenericModelElementList.Count; i++)
      {
        curIndex = m_GenericModelElementList[i].IndexOfFamilyInstanceUniqueID(_CurrentDocument, _strPlacementID);
        if (curIndex >= 0)
        {
          if (m_GenericModelElementList[i].FamilyAssignmentList == null)
          {
            m_GenericModelElementList[i].FamilyAssignmentList = new List<FamilyInstanceAssignmentContainer>();
          }
          // If this item has already been added, don't add it again... Should never get triggered, but just to be safe...
          if (m_GenericModelElementList[i].IndexOfFamilyAssignmentInstanceID(_CurrentDocument, _FamilyInstance.Id) < 0)
          {
            // A second check compares ElementId integer values directly against the assignment
            // list before adding.
            for (int j = 0; j < m_GenericModelElementList[i].FamilyAssignmentList.Count; j++)
            {
              if (_FamilyInstance.Id.IntegerValue == m_GenericModelElementList[i].FamilyAssignmentList[j].ID.IntegerValue)
              {
                alreadyExists = true;
                break;
              }
            }
            if (!alreadyExists)
            {
              m_GenericModelElementList[i].FamilyAssignmentList.Add(new FamilyInstanceAssignmentContainer(_FamilyInstance.Id, _FamilyInstance));
            }
          }
          alreadyAdded = true;
          break;
        }
      }

      return alreadyAdded;
    }

    /// <summary>
    /// Wraps one marker in a list so that the chain sweep in DeleteGenericModelsFromList applies to
    /// it.
    /// </summary>
    private void DeleteGenericModelFromList(Document _CurrentDocument, FamilyInstance _DeleteFamilyInstance, int _nListIndex)
    {
      List<FamilyInstance> tmpDelInstanceList = new List<FamilyInstance>();
      tmpDelInstanceList.Add(_DeleteFamilyInstance);
      DeleteGenericModelsFromList(_CurrentDocument, tmpDelInstanceList, _nListIndex);
    }

    /// <summary>
    /// Deletes each given marker and, within wrapper _nListIndex, every other container or island
    /// marker with the same ChainID, compared case-insensitively. A given marker without a ChainID
    /// parameter is deleted alone. Callers in this class pass only non-null instances.
    /// </summary>
    private void DeleteGenericModelsFromList(Document _CurrentDocument, List<FamilyInstance> _DeleteFamilyInstanceList, int _nListIndex)
    {
      if (_DeleteFamilyInstanceList != null)
      {
        for (int i = 0; i < _DeleteFamilyInstanceList.Count; i++)
        {
          if (_DeleteFamilyInstanceList[i] != null)
          {
            Autodesk.Revit.DB.Parameter curParameter = _DeleteFamilyInstanceList[i].LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
            if (curParameter != null)
            {
              string curChainID = curParameter.AsString();
              if (m_GenericModelElementList[_nListIndex].FamilyContainerList != null &&
                m_GenericModelElementList[_nListIndex].FamilyContainerList.Count > 0)
              {
                for (int j = m_GenericModelElementList[_nListIndex].FamilyContainerList.Count - 1; j >= 0; j--)
                {
                  FamilyInstance curFamInstance = m_GenericModelElementList[_nListIndex].FamilyContainerList[j].GetFamilyInstance(_CurrentDocument);
                  // Markers in the given list are skipped here, because the Delete after the sweep
                  // removes each of them.
                  if (curFamInstance != null && !_DeleteFamilyInstanceList.Contains(curFamInstance))
                  {
                    curParameter = curFamInstance.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
                    if (curParameter != null && String.Compare(curParameter.AsString(), curChainID, true) == 0)
                    {
                      _CurrentDocument.Delete(curFamInstance.Id);
                    }
                  }
                }
              }
              if (m_GenericModelElementList[_nListIndex].IslandFamilyInstanceList != null &&
                m_GenericModelElementList[_nListIndex].IslandFamilyInstanceList.Count > 0)
              {
                for (int j = m_GenericModelElementList[_nListIndex].IslandFamilyInstanceList.Count - 1; j >= 0; j--)
                {
                  FamilyInstance curFamInstance = m_GenericModelElementList[_nListIndex].IslandFamilyInstanceList[j].GetFamilyInstance(_CurrentDocument);
                  if (curFamInstance != null && !_DeleteFamilyInstanceList.Contains(curFamInstance))
                  {
                    curParameter = curFamInstance.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
                    if (curParameter != null && String.Compare(curParameter.AsString(), curChainID, true) == 0)
                    {
                      _CurrentDocument.Delete(curFamInstance.Id);
                    }
                  }
                }
              }
            }
          }
          _CurrentDocument.Delete(_DeleteFamilyInstanceList[i].Id);
        }
      }
    }
    public string GetAdditionalInformation()
    {
      return "This will handle Symbol Placement Generic Models.";
    }

    /// <summary>
    /// Revit uses the change priority to order updaters that react to the same change, and this
    /// updater reports Annotations.
    /// </summary>
    public ChangePriority GetChangePriority()
    {
      return ChangePriority.Annotations;
    }
    /// <summary>
    /// Returns the static ID built from the two GUIDs above, so every instance reports the same
    /// value.
    /// </summary>
    public UpdaterId GetUpdaterId()
    {
      return m_UpdaterId;
    }

    public string GetUpdaterName()
    {
      return "Symbol Placement Updater";
    }

    /// <summary>
    /// Number of AddElements calls minus RemoveElements calls. It is not tied to the documents
    /// actually open and can go below zero.
    /// </summary>
    public int DocumentsOpenCount()
    {
      return m_nDocumentsOpenCount;
    }


  }

}
