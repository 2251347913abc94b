/*
 * Orders FamilyParameterWrapper objects by name, using the wrapped FamilyParameter's definition
 * name when one exists and the wrapper's own ParameterName otherwise, so wrappers built from
 * strings and from parameters sort together. A null wrapper sorts after any wrapper that has a
 * name and ties with one that has none.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Autodesk.Revit.DB;

namespace DraviLix
{
    class FamilyParameterWrapperComparer : IComparer<FamilyParameterWrapper>
    {
        #region IComparer<FamilyParameterWrapper> Members

        /// <summary>
        /// Returns positive non zero if first come after second, negativ non zero if it proceed second, or zero if
        /// it is exactly equal
        /// </summary>
        /// <param name="first">First parameter to compare</param>
        /// <param name="second">Second parameter to compare</param>
        /// <returns>The comparison result</returns>
        int IComparer<FamilyParameterWrapper>.Compare(FamilyParameterWrapper first, FamilyParameterWrapper second)
        {
            int nResult = 0;
            if (m_bSortByDefinitionName)
            {
                if (first != null)
                {
                    if (first.FamilyParameter != null && first.FamilyParameter.Definition != null)
                    {
                        if (second != null)
                        {
                            if (second.FamilyParameter != null && second.FamilyParameter.Definition != null)
                            {
                                nResult = String.Compare(first.FamilyParameter.Definition.Name, second.FamilyParameter.Definition.Name);
                            }
                            else
                            {
                                // Mixed case: the second has no definition, so its stored
                                // ParameterName is compared with the first's definition name, e.g.
                                // "Width" against "Depth" gives a positive result.
                                nResult = String.Compare(first.FamilyParameter.Definition.Name, second.ParameterName);
                            }
                        }
                        else // second == null
                        {
                            nResult = -1;
                        }
                    }
                    else if (second == null)
                    {
                        // A null second sorts after the first only when the first's ParameterName
                        // is not empty; a first with an empty name ties with null at 0.
                        if (first.ParameterName != String.Empty)
                        {
                            nResult = -1;
                        }
                    }
                    else if (second.FamilyParameter != null && second.FamilyParameter.Definition != null)
                    {
                        nResult = String.Compare(first.ParameterName, second.FamilyParameter.Definition.Name);
                    }
                    else
                    {
                        nResult = String.Compare(first.ParameterName, second.ParameterName);
                    }
                }
                else if (second != null)
                {
                    // A null first sorts after a second that has a definition or a non-empty
                    // ParameterName; otherwise both count as equal.
                    if ((second.FamilyParameter != null && second.FamilyParameter.Definition != null) || second.ParameterName != String.Empty)
                    {
                        nResult = 1;
                    }
                }
            }

            return nResult;
        }
        #endregion

        /// <summary>
        /// Always true here; if it were false, Compare would return 0 for every pair.
        /// </summary>
        private bool m_bSortByDefinitionName = true;
    }
}
