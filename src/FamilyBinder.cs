/*
 * Holds one family's name, file path, opened family document, Family element and list of type
 * containers, plus a modified flag and a Loaded flag. Every constructor starts with an empty type
 * list and IsModified false. The longer constructors also fill in the path, document and Family,
 * and leave whatever they don't take as empty or null. The properties are plain get/set with no
 * checks, so nothing here updates IsModified or Loaded on its own; callers set them.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

// used to track family within the Framing Package Browser.
namespace DraviLix
{
    public class FamilyBinder
    {
        private string m_strFamilyName;
        private string m_strFamilyPath;
        private List<FamilyTypeContainer> m_FamilySymbolList;
        private bool m_bModified;
        private Document m_FamilyDocument;
        private Family m_Family;

        //conduit collar specific binding
        private bool m_bLoaded;

        public FamilyBinder()
        {
            // Name and path start as empty strings rather than null. The document and Family stay
            // null until set.
            m_strFamilyName = string.Empty;
            m_strFamilyPath = string.Empty;
            m_FamilySymbolList = new List<FamilyTypeContainer>();
            m_bModified = false;
        }

        public FamilyBinder(string _strFamilyName)
        {
            m_strFamilyName = _strFamilyName;
            m_strFamilyPath = string.Empty;            
            m_FamilySymbolList = new List<FamilyTypeContainer>();
            m_bModified = false;
            m_FamilyDocument = null;
            m_Family = null;
        }

        public FamilyBinder(string _strFamilyName, string _strFamilyPath)
        {
            m_strFamilyName = _strFamilyName;
            m_strFamilyPath = _strFamilyPath;
            m_FamilySymbolList = new List<FamilyTypeContainer>();
            m_bModified = false;
            m_FamilyDocument = null;
            m_Family = null;
        }

        /// <summary>
        /// For a family whose document is already open. BinderFamily stays null until it is
        /// assigned.
        /// </summary>
        public FamilyBinder(string _strFamilyName, string _strFamilyPath, Document _FamilyDocument)
        {
            m_strFamilyName = _strFamilyName;
            m_strFamilyPath = _strFamilyPath;
            m_FamilySymbolList = new List<FamilyTypeContainer>();
            m_bModified = false;
            m_FamilyDocument = _FamilyDocument;
            m_Family = null;
        }

        public FamilyBinder(string _strFamilyName, string _strFamilyPath, Document _FamilyDocument, Family _Family)
        {
            m_strFamilyName = _strFamilyName;
            m_strFamilyPath = _strFamilyPath;
            m_FamilySymbolList = new List<FamilyTypeContainer>();
            m_bModified = false;
            m_FamilyDocument = _FamilyDocument;
            m_Family = _Family;
        }

        #region Properties
        public string FamilyName
        {
            get { return m_strFamilyName; }
            set { m_strFamilyName = value; }
        }

        public string FamilyPath
        {
            get { return m_strFamilyPath; }
            set { m_strFamilyPath = value; }
        }

        public List<FamilyTypeContainer> FamilyTypeList
        {
            get { return m_FamilySymbolList; }
            // The setter swaps in the caller's list, not a copy. Assigning null makes
            // FamilyTypeList return null afterwards.
            set { m_FamilySymbolList = value; }
        }

        public bool IsModified
        {
            get { return m_bModified; }
            set { m_bModified = value; }
        }

        public Document FamilyDocument
        {
            get { return m_FamilyDocument; }
            set { m_FamilyDocument = value; }
        }

        public Family BinderFamily
        {
            get { return m_Family; }
            set { m_Family = value; }
        }

        // conduit collar specific binding
        public bool Loaded
        {
            get { return m_bLoaded; }
            set { m_bLoaded = value; }
        }
        #endregion
    }
}
