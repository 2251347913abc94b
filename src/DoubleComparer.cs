using System;
using System.Collections.Generic;

namespace DraviLix
{
   /// A domain specific comparer class that can be used to sort double values.
   internal class DoubleComparer : IComparer<double>
   {
      /// <summary>
      /// This is a plain ascending comparison with no tolerance, so values that differ by any
      /// amount sort apart. Under CompareTo, NaN sorts first.
      /// </summary>
      int IComparer<double>.Compare(double first, double second)
      {
         return first.CompareTo(second);
      } 
   }
}
