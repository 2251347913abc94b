/*
 * Keeps, for each Revit document, a list of its views, and lets callers find a document's slot and
 * test whether a view of a given name is already listed there. DocumentViewContainerList holds the
 * pairs. Callers first get an index from FindIndexDocument and then pass it to ContainsView.
 * ContainsView also drops views that Revit reports as no longer valid, so a lookup can change the
 * stored lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace SITES
{
    /// <summary>
    /// Сontainer for document and view
    /// </summary>
    public class DocumentViewContainer
    {
        #region Members
        private Document m_Document = null;
        /// <summary>
        /// Holds the list passed to the constructor itself, not a copy, so removals made by
        /// ContainsView show up both in ViewList and in the caller's own list.
        /// </summary>
        private List<View> m_ViewList;
        #endregion Members
        #region Ctor
        /// <summary>
        /// Ctor
        /// </summary>
        public DocumentViewContainer(Document _Document, List<View> _ViewList)
        {
            this.m_Document = _Document;
            this.m_ViewList = _ViewList;
        }
        #endregion Ctor
        #region Uticities.Revit.xamlProvider Properties
        /// <summary>
        /// Document property
        /// </summary>
        public Document Document
        {
            get
            {
                return m_Document;
            }
        }
        /// <summary>
        /// ViewList property
        /// </summary>
        public List<View> ViewList
        {
            get
            {
                return m_ViewList;
            }
        }
        #endregion Uticities.Revit.xamlProvider Properties     
    }   
    /// <summary>
    /// List of Document Container
    /// </summary>
    public class DocumentViewContainerList
    {
        #region Members
        private List<DocumentViewContainer> m_DocumentViewContainerList;
        #endregion Members
        #region Ctor
        /// <summary>
        /// Default Ctor
        /// </summary>
        public DocumentViewContainerList()
        {
            m_DocumentViewContainerList = new List<DocumentViewContainer>();
        }
        #endregion Ctor
        /// <summary>
        /// Find index of DocumentContainer
        /// </summary>
        /// <param name="_FindDocument">Document</param>
        /// <returns>index</returns>
        public int FindIndexDocument(Document _FindDocument)
        {
            if (m_DocumentViewContainerList != null)
            {
                if (m_DocumentViewContainerList.Count > 0)
                {
                    for (int i = 0; i < m_DocumentViewContainerList.Count; i++)
                    {
                        // Linear search using Document.Equals where the first match wins, so if
                        // one document was added twice only the earlier index is ever returned.
                        if (m_DocumentViewContainerList[i].Document.Equals(_FindDocument))
                        {
                            return i;
                        }
                    }
                }
            }
            // Returned when the list is empty or no container holds the document; ContainsView
            // treats -1 as out of range and answers false.
            return -1;
        }
        /// <summary>
        /// Find View in DocumentContainer
        /// </summary>
        /// <param name="_ContainerIndex">index of Container</param>
        /// <param name="_FindView">View</param>
        /// <returns>is there that view</returns>
        public bool ContainsView(int _ContainerIndex, View _FindView)
        {
            if (m_DocumentViewContainerList != null)
            {
                if ((_ContainerIndex >= 0) && (_ContainerIndex < m_DocumentViewContainerList.Count))
                {
                    // Walks backwards so that RemoveAt in the catch block does not shift entries
                    // still to be visited; with three views and the one at index 2 removed,
                    // indices 1 and 0 are still checked.
                    for (int i = m_DocumentViewContainerList[_ContainerIndex].ViewList.Count - 1; i >= 0; i--)
                    {
                        try
                        {
                            // Names are compared ignoring case, so "Site Plan" and "site plan"
                            // count as the same view; a match ends the search at once, leaving any
                            // earlier invalid entries in place.
                            if (String.Compare(m_DocumentViewContainerList[_ContainerIndex].ViewList[i].Name, _FindView.Name, true) == 0)
                            {
                                return true;
                            }
                        }
                        catch (Autodesk.Revit.Exceptions.InvalidObjectException)
                        {
                            // Reading Name of a view that Revit no longer considers valid throws
                            // InvalidObjectException; that entry is removed and the search goes on
                            // with the next lower index.
                            m_DocumentViewContainerList[_ContainerIndex].ViewList.RemoveAt(i);
                        }
                    }
                }
            }
            return false;
        }
        #region Uticities.Revit.xamlProvider Properties
        /// <summary>
        /// List of Document Container
        /// </summary>
        public List<DocumentViewContainer> DocumentViewList
        {
            get
            {
                return m_DocumentViewContainerList;
            }
        }
        #endregion Uticities.Revit.xamlProvider Properties     
    }     
}
