/*
 * Sorts Revit family parameters alphabetically by definition name using String.Compare, with a
 * null parameter or one without a definition placed after those that have one.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Autodesk.Revit.DB;

namespace DraviLix
{
    // compares two family parameters
    class FamilyParameterComparer : IComparer<FamilyParameter>
    {
        #region IComparer<FamilyParameter> Members

        int IComparer<FamilyParameter>.Compare(FamilyParameter first, FamilyParameter second)
        {
            int nResult = 0;
            if (m_bSortByDefinitionName)
            {
                if (first != null && first.Definition != null)
                {
                    if (second != null && second.Definition != null)
                    {
                        nResult = String.Compare(first.Definition.Name, second.Definition.Name);
                    }
                    else
                    {
                        // Only the first has a definition, so it sorts first; when neither has
                        // one, the result stays 0 and the two count as equal.
                        nResult = -1;
                    }
                }
                else if (second != null && second.Definition != null)
                {
                    nResult = 1;
                }
            }

            return nResult;
        }
        #endregion

        /// <summary>
        /// Always true here, so ordering by name is the only behaviour; if it were false, every
        /// pair would compare equal.
        /// </summary>
        private bool m_bSortByDefinitionName = true;
    }
}
