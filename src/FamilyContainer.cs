using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A container class for Autodesk.Revit.DB.Family. This was originally made to deal with the huge structural
    /// families loading into memory. Instead of storing the actual Family in the library, only the FamilyName and
    /// its symbols are maintained.
    /// </summary>
    public class FamilyContainer
    {
        string m_strFamilyName;
        List<FamilySymbol> m_FamilySymbolList;
        
        /// <summary>
        /// The symbol list starts empty rather than null; only the setter can replace it, including
        /// with null.
        /// </summary>
        public FamilyContainer(string _strFamilyName)
        {
            m_strFamilyName = _strFamilyName;
            m_FamilySymbolList = new List<FamilySymbol>();
        }

        #region Properties
        public string FamilyName
        {
            set { m_strFamilyName = value; }
            get { return m_strFamilyName; }
        }

        /// <summary>
        /// Callers add symbols to this list directly; no Family object is held.
        /// </summary>
        public List<FamilySymbol> FamilySymbolList
        {
            set { m_FamilySymbolList = value; }
            get { return m_FamilySymbolList; }
        }
        #endregion
    }
}
