using System;
using System.Collections.Generic;
using System.Collections;
using Autodesk.Revit.DB;

namespace DraviLix
{
    // compares two family symbols
    class FamilySymbolComparer : IComparer<FamilySymbol>
    {
        #region IComparer<FamilySymbol> Members

        /// <summary>
        /// Returns positive non zero if first come after second, negativ non zero if it proceed second, or zero if
        /// it is exactly equal
        /// </summary>
        /// <param name="first">First parameter to compare</param>
        /// <param name="second">Second parameter to compare</param>
        /// <returns>The comparison result</returns>
        int IComparer<FamilySymbol>.Compare(FamilySymbol first, FamilySymbol second)
        {
            // Sorts by name with String.Compare, which is culture- and case-sensitive. Null
            // symbols and symbols without a name go after named ones, and two such symbols compare
            // equal.
            int nResult = 0;
            if (first != null && first.Name != null)
            {
                if (second != null && second.Name != null)
                {
                    nResult = String.Compare(first.Name, second.Name);
                }
                else // second == null
                {
                    // Reached when second has no name, as well as when it is null.
                    nResult = -1;
                }
            }
            else if (second != null && second.Name != null)
            {
                nResult = 1;
            }

            return nResult;
        }
        #endregion
    }
}
