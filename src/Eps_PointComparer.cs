using System;
using System.Collections.Generic;

namespace DraviLix
{
   /// A domain specific comparer class that can be used to sort 
   /// Eps_Point objects by Z value.
   public class Eps_PointComparer : IComparer<Eps_Point>
   {
      private bool m_bSortByElevation = true;
      private bool m_bDecendingValues = true;

      int IComparer<Eps_Point>.Compare(Eps_Point first, Eps_Point second)
      {
         int iResult = 0;

         // Both flags are always true, so the order is descending by z. After the negation, nulls
         // come first.
         if (m_bSortByElevation)
         {
            if (first != null)
            {
               if (second != null)
               {
                  iResult = first.z.CompareTo(second.z);
               }
               else
               {
                  // Before the descending flip, a null sorts after a non-null point. After the
                  // flip, it sorts before.
                  iResult = -1;
               }
            }
            else if (second != null)
            {
               iResult = 1;
            }
         }
         if (m_bDecendingValues)
         {
            iResult = -iResult;
         }

         return iResult;
      } // Compare()
   } // class Eps_PointComparer 
}
