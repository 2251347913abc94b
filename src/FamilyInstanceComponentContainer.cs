using System;
using System.Collections;
using Autodesk.Revit;
using Autodesk.Revit.DB;

namespace DraviLix
{
    //a container pairing an Autodesk.Revit.DB.Element with its
    //family instance
    public class FamilyInstanceComponentContainer
    {
        private Autodesk.Revit.DB.Element m_Element = null;
        private Autodesk.Revit.DB.FamilyInstance m_FamilyInstance = null;

        /// <summary>
        /// Element is fixed here. FamilyInstance may be null and can be replaced later through its
        /// setter.
        /// </summary>
        public FamilyInstanceComponentContainer(
            Autodesk.Revit.DB.Element _Element, 
            Autodesk.Revit.DB.FamilyInstance _FamilyInstance)
        {
            m_Element = _Element;
            m_FamilyInstance = _FamilyInstance;
        }

        public Autodesk.Revit.DB.Element Element
        {
            get{ return m_Element; }
        }

        public Autodesk.Revit.DB.FamilyInstance FamilyInstance
        {
            get{ return m_FamilyInstance; }
            set{ m_FamilyInstance = value; }
        }
    }

    /// <summary>
    /// The comparer class used to sort the components
    /// </summary>
    public class FamilyInstanceComponentWrapperComparer : System.Collections.Generic.IComparer<FamilyInstanceComponentWrapper>
    {
        #region IComparer Members

        /// <summary>
        /// Null entries sort after all non-null ones, and two nulls compare equal. Draw orders 3,
        /// null, 1 sort to 1, 3, null. Equal draw orders return 0, so their relative order depends
        /// on the sort used.
        /// </summary>
        int System.Collections.Generic.IComparer<FamilyInstanceComponentWrapper>.Compare(FamilyInstanceComponentWrapper first, FamilyInstanceComponentWrapper second)
        {
            int iComparison = 0;
            if (first != null)
            {
                if (second != null)
                {
                    //sort by draw order
                    iComparison = first.DrawOrder.CompareTo(second.DrawOrder);
                }
                else//second is null; move it down
                    iComparison = -1;
            }
            else if (second != null) //first is null, move it down
                iComparison = 1;

            return iComparison;
        }
        #endregion
    }
}
