using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
   /// <summary>
   /// This class defines a specific equality comparer for use with XYZ points. Funtions
   /// within this class determine whether or not two XYZ points are equal to a given
   /// tolerance. Additionally a hash code is created for use with the Dictionary class.
   /// </summary>
   public class XYZEqualityComparer : IEqualityComparer<Autodesk.Revit.DB.XYZ>
   {
      /// <summary>
      /// Determines if the XYZ obectcts are equal.
      /// </summary>
      public bool Equals(Autodesk.Revit.DB.XYZ x, Autodesk.Revit.DB.XYZ y)
      {
         // Two nulls count as equal, and a single null never equals a point.
         if (Object.ReferenceEquals(y, null) && Object.ReferenceEquals(x, null))
         {
            return (true);
         }
         else if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null))
         {
            return (false);
         }
         else
         {
            // Equality uses Revit's tolerance-based IsAlmostEqualTo, so it is not transitive.
            // Points that are nearly equal can still get different hash codes below.
            return ((x).IsAlmostEqualTo(y));
         }
      } // Equals()

      /// <summary>
      /// Generates a hash code for a given object.
      /// </summary>
      /// <param name="obj">Object for which a hashcode is requested.</param>
      /// <returns></returns>
      public int GetHashCode(Autodesk.Revit.DB.XYZ obj)
      {
         // Y is added twice and Z is never used, so points that differ only in Z share a hash. A
         // null obj makes this throw, unlike Equals.
         return (Math.Round((decimal)obj.X, 9).GetHashCode()
            + Math.Round((decimal)obj.Y, 9).GetHashCode()
            + Math.Round((decimal)obj.Y, 9).GetHashCode());
      } // GetHashCode()
   } // class XYZEqualityComparer 
}
