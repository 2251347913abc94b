/*
 * Orders Revit XYZ points by Z, highest first. Because null handling is negated together with the
 * Z result, null points sort before every non-null point.
 */
using System;
using System.Collections.Generic;

namespace DraviLix
{
   /// A domain specific comparer class that can be used to sort 
   /// Autodesk.Revit.DB.XYZ objects by Z value.
   public class XYZComparer : IComparer<Autodesk.Revit.DB.XYZ>
   {
      /// <summary>
      /// Both flags start true and this class never changes them, so every comparison sorts by Z in
      /// descending order.
      /// </summary>
      private bool m_bSortByElevation = true;
      private bool m_bDecendingValues = true;

      int IComparer<Autodesk.Revit.DB.XYZ>.Compare(Autodesk.Revit.DB.XYZ first, Autodesk.Revit.DB.XYZ second)
      {
         int iResult = 0;

         if (m_bSortByElevation)
         {
            if (!Object.ReferenceEquals(first, null))
            {
               if (!Object.ReferenceEquals(second, null))
               {
                  iResult = first.Z.CompareTo(second.Z);
               }
               else
               {
                  iResult = -1;
               }
            }
            else if (!Object.ReferenceEquals(second, null))
            {
               iResult = 1;
            }
         }
         if (m_bDecendingValues)
         {
            // Negating turns the ascending result into a descending one: Z values 1 and 5 give -1,
            // which is returned as 1, so the point at 5 sorts first.
            iResult = -iResult;
         }

         return iResult;
      } // Compare()
   } // class XYZComparer 
}
