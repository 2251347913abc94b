/*
 * Pairs a shared parameter ExternalDefinition with a display name for list entries. An instance
 * built from a name alone has no definition.
 */
using System;
using Autodesk.Revit.DB;

namespace DraviLix
{
    public class ExternalDefinitionContainer
    {
        private string m_strName;
        private ExternalDefinition m_ExternalDefinition;

        //A constructor for empty containers so the combobox can add the "Create Parameter" at the end of the list
        public ExternalDefinitionContainer(String _strName)
        {
            m_strName = _strName;
        }

        public ExternalDefinitionContainer(ExternalDefinition _ExternalDefinition)
        {
            m_ExternalDefinition = _ExternalDefinition;
            // A null definition leaves the name null.
            if (m_ExternalDefinition != null)
            {
                m_strName = m_ExternalDefinition.Name;
            }
        }

        #region Properties
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        public ExternalDefinition ExternalDefinition
        {
            get { return m_ExternalDefinition; }
            // Assigning a definition replaces the name with its Name. Assigning null clears the
            // definition but keeps the old name.
            set
            {
                m_ExternalDefinition = value;
                if (m_ExternalDefinition != null)
                {
                    m_strName = m_ExternalDefinition.Name;
                }
            }
        }
        #endregion
    }
}
