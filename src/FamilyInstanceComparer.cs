/*
 * Sorts Revit family instances by their X–Y distance from a fixed point, with instances that have
 * no location placed after those that do.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
    class FamilyInstanceComparer : IComparer<Autodesk.Revit.DB.FamilyInstance>
    {
        Autodesk.Revit.DB.XYZ m_ProximityPoint;
        bool m_bSortByProximity;

        public FamilyInstanceComparer(Autodesk.Revit.DB.XYZ _ProximityPoint)
        {
            m_ProximityPoint = _ProximityPoint;
            // This constructor always sets the flag, so Compare always uses the proximity
            // ordering.
            m_bSortByProximity = true;
        }

        int IComparer<Autodesk.Revit.DB.FamilyInstance>.Compare(Autodesk.Revit.DB.FamilyInstance first, Autodesk.Revit.DB.FamilyInstance second)
        {
            int nResult = 0;

            if (m_bSortByProximity)
            {
                if ((null != first) && (null != first.Location))
                {
                    if ((null != second) && (null != second.Location))
                    {
                        LocationPoint p1 = first.Location as LocationPoint;
                        LocationPoint p2 = second.Location as LocationPoint;
                        if ((null != p1) && (null != p2))
                        {
                            // Distances ignore Z. Example: with the point at (0,0), p1 at (3,4,10)
                            // gives 5 and p2 at (6,0) gives 6, so the result is -1 and first sorts
                            // earlier.
                            nResult = (Math.Sqrt(Math.Pow(m_ProximityPoint.X - p1.Point.X, 2) + Math.Pow(m_ProximityPoint.Y - p1.Point.Y, 2))).CompareTo(Math.Sqrt(Math.Pow(m_ProximityPoint.X - p2.Point.X, 2) + Math.Pow(m_ProximityPoint.Y - p2.Point.Y, 2)));
                        }
                        else
                        {
                            // An instance located by a point sorts before one located otherwise.
                            nResult = (null != p1) ? -1 : ((null != p2) ? 1 : 0);
                        }
                    }
                    else
                    {
                        // A null or unlocated second sorts after a located first.
                        nResult = -1;
                    }
                }
                else if ((null != second) && (null != second.Location))
                {
                    // A located second sorts before a null or unlocated first; if neither has a
                    // location the result stays 0.
                    nResult = 1;
                }
            }

            return nResult;
        }
    }
}
