/*
 * Holds a chain identifier and three lists of family-instance containers (main, island and
 * assignment), and answers searches against them in a Revit document. Most searches resolve each
 * container to a live FamilyInstance through GetFamilyInstance and skip entries that no longer
 * resolve, so results follow what still exists in the model. IndexOfFamilyInstanceID and
 * IndexOfFamilyAssignmentInstanceID compare stored ids instead. The constructor sets the main
 * list, while the island and assignment lists start null and are filled only through their
 * property setters; until then their searches return -1, null or true. Returned indexes are
 * positions in the list at call time, with -1 meaning not found.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

using SITES.Utilities;

namespace DraviLix
{
    public class GenericModelFamilyInstanceWrapper
    {
        private string m_strChainID;
        /// <summary>
        /// The constructor stores the caller's list reference, so later changes the caller makes to
        /// that list show up in every search here.
        /// </summary>
        private List<GenericModelFamilyInstanceContainer> m_FamilyContainerList;
        /// <summary>
        /// Null until IslandFamilyInstanceList is assigned.
        /// </summary>
        private List<GenericModelFamilyInstanceContainer> m_IslandFamilyInstanceList;
        /// <summary>
        /// Null until FamilyAssignmentList is assigned, which makes the assignment searches return
        /// -1, null or true.
        /// </summary>
        private List<FamilyInstanceAssignmentContainer> m_FamilyAssignmentList;

        public GenericModelFamilyInstanceWrapper(string _strChainID, List<GenericModelFamilyInstanceContainer> _PlantContainerList)
        {
            m_strChainID = _strChainID;
            m_FamilyContainerList = _PlantContainerList;
            m_IslandFamilyInstanceList = null;
            m_FamilyAssignmentList = null;
        }

        // Search the ID list by UniqueID attribute of the family instance
        public int IndexOfFamilyInstanceUniqueID(Document _CurrentDocument, string _strUniqueID)
        {
            if (m_FamilyContainerList != null && m_FamilyContainerList.Count > 0)
            {
                FamilyInstance famInstance = null;
                for (int i = 0; i < m_FamilyContainerList.Count; i++)
                {
                    famInstance = m_FamilyContainerList[i].GetFamilyInstance(_CurrentDocument);
                    // The UniqueId comparison ignores case. Containers whose instance no longer
                    // resolves are skipped, and the first match in list order wins.
                    if (famInstance != null && (String.Compare(famInstance.UniqueId, _strUniqueID, true) == 0))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        // Search the ID list by container ID attribute of the family instance
        public int IndexOfContainerID(Document _CurrentDocument, ElementId _ContainerID)
        {
            if (m_FamilyContainerList != null && m_FamilyContainerList.Count > 0)
            {
                FamilyInstance famInstance = null;
                for (int i = 0; i < m_FamilyContainerList.Count; i++)
                {
                    famInstance = m_FamilyContainerList[i].GetFamilyInstance(_CurrentDocument);
                    // A matching container ID counts only if the container still resolves to an
                    // instance, so an entry whose instance was deleted is not found even when its
                    // ID matches.
                    if (famInstance != null && (m_FamilyContainerList[i].ID == _ContainerID))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        // Search the island list by container ID attribute of the family instance
        public int IndexOfIslandContainerID(Document _CurrentDocument, ElementId _ContainerID)
        {
            if (m_IslandFamilyInstanceList != null && m_IslandFamilyInstanceList.Count > 0)
            {
                FamilyInstance famInstance = null;
                for (int i = 0; i < m_IslandFamilyInstanceList.Count; i++)
                {
                    famInstance = m_IslandFamilyInstanceList[i].GetFamilyInstance(_CurrentDocument);
                    // This follows the same rule as IndexOfContainerID, but over the island list.
                    if (famInstance != null && (m_IslandFamilyInstanceList[i].ID == _ContainerID))
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        // Search the List of Ids by the actual Element Id of the family instance
        public int IndexOfFamilyInstanceID(Document _CurrentDocument, ElementId _ElementId)
        {
            if (m_FamilyContainerList != null && m_FamilyContainerList.Count > 0)
            {
                for (int i = 0; i < m_FamilyContainerList.Count; i++)
                {
                    // Only the stored FamilyInstanceID values are compared, without resolving
                    // anything in the document, so entries whose instance is gone can still match.
                    if (m_FamilyContainerList[i].FamilyInstanceID.IntegerValue == _ElementId.IntegerValue)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        public FamilyInstance GetFirstExistingFamilyInstance(Document _CurrentDocument)
        {
            // An id of -1 works as a wildcard. With it, the overload below accepts every container
            // and returns the first one that resolves.
            ElementId searchId = new ElementId(-1);
            return GetFirstExistingFamilyInstance(_CurrentDocument, searchId);
        }

        public FamilyInstance GetFirstExistingFamilyInstance(Document _CurrentDocument, ElementId _FindElementId)
        {
            if (m_FamilyContainerList != null && m_FamilyContainerList.Count > 0)
            {
                FamilyInstance famInstance = null;
                for (int i = 0; i < m_FamilyContainerList.Count; i++)
                {
                    // Given a specific id such as 42, only containers whose ID is 42 are tried.
                    // Given -1, every container is tried in order.
                    if (_FindElementId.IntegerValue == -1 || _FindElementId.IntegerValue == m_FamilyContainerList[i].ID.IntegerValue)
                    {
                        famInstance = m_FamilyContainerList[i].GetFamilyInstance(_CurrentDocument);
                        if (famInstance != null)
                        {
                            return famInstance;
                        }
                    }
                }
            }
            return null;
        }

        public Element GetFirstExistingElement(Document _CurrentDocument)
        {
             // Uses the same -1 wildcard as GetFirstExistingFamilyInstance.
             ElementId searchId = new ElementId(-1);
            return GetFirstExistingElement(_CurrentDocument, searchId);           
        }

        public Element GetFirstExistingElement(Document _CurrentDocument, ElementId _FindElementId)
        {
            if (m_FamilyContainerList != null && m_FamilyContainerList.Count > 0)
            {
                Element elem = null;
                for (int i = 0; i < m_FamilyContainerList.Count; i++)
                {
                    if (_FindElementId.IntegerValue == -1 || _FindElementId.IntegerValue == m_FamilyContainerList[i].ID.IntegerValue)
                    {
                        // The element is fetched by the container ID, not by FamilyInstanceID, so
                        // the result is whatever element that ID names in the document.
                        elem = _CurrentDocument.GetElement(m_FamilyContainerList[i].ID);
                        if (elem != null)
                        {
                            return elem;
                        }
                    }

                }
            }
            return null;
        }
        

        // Search the assignment list by the actual Element Id of the family instance
        public int IndexOfFamilyAssignmentInstanceID(Document _CurrentDocument, ElementId _ElementId)
        {
            if (m_FamilyAssignmentList != null && m_FamilyAssignmentList.Count > 0)
            {
                for (int i = 0; i < m_FamilyAssignmentList.Count; i++)
                {
                    // Like IndexOfFamilyInstanceID, this compares stored ids only.
                    if (m_FamilyAssignmentList[i].FamilyInstanceID.IntegerValue == _ElementId.IntegerValue)
                    {
                        return i;
                    }
                }
            }

            return -1;
        }

        public List<KeyValuePair<string, FamilyInstance>> GetFamilyAssignmentInstanceList(Document _CurrentDocument)
        {
            // Passing null turns off the placement filter, so every resolvable assignment whose
            // instance has the placement parameter is returned.
            return GetFamilyAssignmentInstanceList(_CurrentDocument, null);
        }

        public List<KeyValuePair<string, FamilyInstance>> GetFamilyAssignmentInstanceList(Document _CurrentDocument, FamilyInstance _PlacementFamilyInstance)
        {
            // Stays null when nothing matches, so callers must check for null rather than for an
            // empty list.
            List<KeyValuePair<string, FamilyInstance>> retval = null;

            if (m_FamilyAssignmentList != null && m_FamilyAssignmentList.Count > 0)
            {
                FamilyInstance tmpInstance = null;
                Parameter parm = null;
                for (int i = 0; i < m_FamilyAssignmentList.Count; i++)
                {
                    tmpInstance = m_FamilyAssignmentList[i].GetFamilyInstance(_CurrentDocument);
                    if (tmpInstance != null)
                    {
                        parm = tmpInstance.LookupParameter(RevitParameters.PlacementIDFamilyParameter);
                        if (parm != null)
                        {
                            // With a placement instance given, the parameter's string value must
                            // equal that instance's UniqueId, ignoring case. The same string
                            // becomes the pair's key.
                            if (_PlacementFamilyInstance == null || (String.Compare(parm.AsString(), _PlacementFamilyInstance.UniqueId, true) == 0))
                            {
                                if (retval == null)
                                {
                                    retval = new List<KeyValuePair<string, FamilyInstance>>();
                                }
                                retval.Add(new KeyValuePair<string, FamilyInstance>(parm.AsString(), tmpInstance));
                            }
                        }
                    }
                }
            }
            return retval;
        }

        public bool GetFamilyAssignmentDeletedList(Document _CurrentDocument, ref List<ElementId> _DeletedElementsList, ref int _nFamilyDeletedCount)
        {
            // The method returns true when every assignment container either appears in the
            // deleted list or no longer resolves in the document. It counts the matches and
            // removes each matched id from the caller's list.
            bool removedElem = false;
            bool retval = true;
            // The count is reset even when there is no assignment list, which leaves it at 0 and
            // the result true.
            _nFamilyDeletedCount = 0;
            if (m_FamilyAssignmentList != null && m_FamilyAssignmentList.Count > 0)
            {
                FamilyInstance tmpInstance = null;
                for (int i = 0; i < m_FamilyAssignmentList.Count; i++)
                {
                    for (int j = 0; j < _DeletedElementsList.Count; j++)
                    {
                        if (_DeletedElementsList[j] == m_FamilyAssignmentList[i].ID)
                        {
                            _nFamilyDeletedCount = _nFamilyDeletedCount + 1;
                            // The matched id is removed so that a duplicate id in the list is used
                            // up by only one container. Breaking right away means the index shift
                            // caused by RemoveAt does no harm.
                            _DeletedElementsList.RemoveAt(j);
                            removedElem = true;
                            break;
                        }
                    }
                    // Once one surviving instance has made the result false, later containers are
                    // still counted against the deleted list but are not looked up again. For
                    // example, with assignments A, B and C and a deleted list [B, X], where A
                    // still exists: the result is false, the count is 1 and the list ends as [X].
                    if (!removedElem && retval != false)
                    {
                        tmpInstance = m_FamilyAssignmentList[i].GetFamilyInstance(_CurrentDocument);
                        if (tmpInstance != null)
                        {
                            retval = false;
                        }
                    }
                    else
                    {
                        // Resets the flag so that the next container starts unmatched.
                        removedElem = false;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Read-only, because the chain id is fixed at construction.
        /// </summary>
        public string ChainID
        {
            get { return m_strChainID; }
        }

        public List<GenericModelFamilyInstanceContainer> FamilyContainerList
        {
            get { return m_FamilyContainerList; }
        }
        public List<GenericModelFamilyInstanceContainer> IslandFamilyInstanceList
        {
            get { return m_IslandFamilyInstanceList; }
            // The setter replaces the list reference, and island searches use the new list from
            // then on.
            set { m_IslandFamilyInstanceList = value;  }
        }

        public List<FamilyInstanceAssignmentContainer> FamilyAssignmentList
        {
            get { return m_FamilyAssignmentList; }
            // Assigning null here brings the assignment searches back to their empty-list results.
            set { m_FamilyAssignmentList = value; }
        }
    }
}
