/*
 * Holds the options for placing a site element chosen by an IxnelixID: a Revit level and family
 * types, elevation and grade, start and end elevation lists, and a point interval. It also holds
 * side, direction and relative-elevation flags, a topography draw order, linked loft form and
 * surface IDs, and intersection data. Both constructors create empty elevation lists and set the
 * ID strings empty, leaving intersection data null. Only the parameterized constructor activates
 * the type and placement symbol when they are inactive. FamilyInstancePointComparer sorts family
 * instances by plan distance from a query point, nearest first, and places instances without a
 * point location last.
 */
using System;
using System.Collections.Generic;

namespace DraviLix
{
    public class SitePlacementSettings
    {
        private IxnelixID m_LocateType;
        private Autodesk.Revit.DB.Level m_Level;
        private Autodesk.Revit.DB.FamilySymbol m_Type;
        private double m_dElevation;
        private double m_dGrade;
        /// <summary>
        /// Both constructors create these lists, so they are non-null unless a caller assigns null
        /// through the setters. The beginning and ending lists are separate, and nothing here keeps
        /// their lengths equal.
        /// </summary>
        private List<double> m_BeginningElevationList;
        private List<double> m_EndingElevationList;
        private double m_dLinearPointInterval;
        private Autodesk.Revit.DB.FamilySymbol m_PlacementSymbol;
        private bool m_bUseRightSide;
        private bool m_bIsReverse;
        private bool m_bIsRelativeElevation;
        private string m_strName;
        /// <summary>
        /// The parameterless constructor starts m_nTopoDrawOrder at -1 rather than 0 and leaves
        /// m_strName unassigned, so Name reads null until set.
        /// </summary>
        private int m_nTopoDrawOrder;
        private string m_strLoftFormID;
        private string m_strAdditionalLoftFormID;
        private string m_strIslandSurfaceId;
        private string m_strParkingLotSurfaceID;
        private string m_strParentTopoSurfaceID;
        /// <summary>
        /// The intersection symbol and stations start null in both constructors and, unlike Type
        /// and PlacementSymbol, are never activated here.
        /// </summary>
        private Autodesk.Revit.DB.FamilySymbol m_IntersectionPlacementSymbol;
        private List<IntersectionStationContainer> m_IntersectionStations;
        private int m_nProjectInnerSlopes;
        /// <summary>
        /// This field has no access modifier, so it is private.
        /// </summary>
        TransactionContainer m_TransactionContainer;

        /// <summary>
        /// Builds defaults without touching Revit: no symbol is activated, so creating this
        /// instance changes nothing in the document.
        /// </summary>
        public SitePlacementSettings()
        {
            this.m_LocateType = IxnelixID.Street;
            this.m_Level = null;
            this.m_Type = null;
            this.m_dElevation = 0;
            this.m_dGrade = 0;
            this.m_BeginningElevationList = new List<double>();
            this.m_EndingElevationList = new List<double>();
            this.m_dLinearPointInterval = 0;
            this.m_PlacementSymbol = null;
            this.m_bUseRightSide = false;
            this.m_bIsReverse = false;
            this.m_bIsRelativeElevation = false;
            this.m_nProjectInnerSlopes = 0;
            this.m_TransactionContainer = null;
            this.m_nTopoDrawOrder = -1;
            this.m_strLoftFormID = String.Empty;
            // Assigns through the AdditionalLoftFormID property rather than the field; the setter
            // only stores the value, so the result is the same.
            this.AdditionalLoftFormID = String.Empty;
            this.m_strIslandSurfaceId = String.Empty;
            this.m_strParkingLotSurfaceID = String.Empty;
            this.m_strParentTopoSurfaceID = String.Empty;
            this.m_IntersectionPlacementSymbol = null;
            this.m_IntersectionStations = null;
        }

        public SitePlacementSettings(IxnelixID _LocateType, Autodesk.Revit.DB.Level _Level, Autodesk.Revit.DB.FamilySymbol _Type, Autodesk.Revit.DB.FamilySymbol _PlacementSymbol, string _strName, int _nTopoDrawOrder, TransactionContainer _TransactionContainer)
        {
            this.m_LocateType = _LocateType;
            this.m_Level = _Level;
            this.m_Type = _Type;
            this.m_dElevation = 0;
            this.m_dGrade = 0;
            this.m_BeginningElevationList = new List<double>();
            this.m_EndingElevationList = new List<double>();
            this.m_dLinearPointInterval = 0;
            this.m_PlacementSymbol = _PlacementSymbol;
            this.m_bUseRightSide = false;
            this.m_bIsReverse = false;
            this.m_bIsRelativeElevation = false;
            this.m_strName = _strName;
            this.m_nTopoDrawOrder = _nTopoDrawOrder;
            this.m_TransactionContainer = _TransactionContainer;
            this.m_strLoftFormID = string.Empty;
            this.AdditionalLoftFormID = string.Empty;
            this.m_strIslandSurfaceId = string.Empty;
            this.m_strParkingLotSurfaceID = string.Empty;
            this.m_strParentTopoSurfaceID = String.Empty;
            this.m_IntersectionPlacementSymbol = null;
            this.m_IntersectionStations = null;
            // An inactive symbol is activated before use. FamilySymbol.Activate changes the Revit
            // document, so when a type is inactive this constructor needs an open transaction. An
            // already active symbol, or a null one, is left alone.
            if ((null != this.m_Type) && (this.m_Type.IsActive == false))
            {
                this.m_Type.Activate();
            }
            // The placement symbol gets the same check independently, so either one, both or
            // neither may be activated.
            if ((null != this.m_PlacementSymbol) && (this.m_PlacementSymbol.IsActive == false))
            {
                this.m_PlacementSymbol.Activate();
            }
        }

        public IxnelixID LocateType
        {
            get { return this.m_LocateType; }
            set { this.m_LocateType = value; }
        }

        public Autodesk.Revit.DB.Level Level
        {
            get { return this.m_Level; }
            set { this.m_Level = value; }
        }

        /// <summary>
        /// The setter stores the new type without activating it; activation happens only in the
        /// parameterized constructor.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }

        public double Elevation
        {
            get { return this.m_dElevation; }
            set { this.m_dElevation = value; }
        }

        public double Grade
        {
            get { return this.m_dGrade; }
            set { this.m_dGrade = value; }
        }

        public List<double> BeginningElevationList
        {
            get { return this.m_BeginningElevationList; }
            set { this.m_BeginningElevationList = value; }
        }

        public List<double> EndingElevationList
        {
            get { return this.m_EndingElevationList; }
            set { this.m_EndingElevationList = value; }
        }

        public double LinearPointInterval
        {
            get { return this.m_dLinearPointInterval; }
            set { this.m_dLinearPointInterval = value; }
        }

        public bool IsRelativeElevation
        {
            get { return this.m_bIsRelativeElevation; }
            set { this.m_bIsRelativeElevation = value; }
        }

        public Autodesk.Revit.DB.FamilySymbol PlacementSymbol
        {
            get { return this.m_PlacementSymbol; }
            set { this.m_PlacementSymbol = value; }
        }

        public Autodesk.Revit.DB.FamilySymbol IntersectionPlacementSymbol
        {
            get { return this.m_IntersectionPlacementSymbol; }
            set { this.m_IntersectionPlacementSymbol = value; }
        }

        public bool UseRightSide
        {
            get { return this.m_bUseRightSide; }
            set { this.m_bUseRightSide = value; }
        }

        public bool IsReverse
        {
            get { return this.m_bIsReverse; }
            set { this.m_bIsReverse = value; }
        }

        public string Name
        {
            get { return this.m_strName; }
            set { this.m_strName = value; }
        }

        public TransactionContainer TransactionContainer
        {
            get { return this.m_TransactionContainer; }
            set { this.m_TransactionContainer = value; }
        }

        /// <summary>
        /// The int is stored as given, with no range check. Both constructors start it at 0, the
        /// parameterless one explicitly and the other by C# default.
        /// </summary>
        public int ProjectInnerSlopes
        {
            get { return this.m_nProjectInnerSlopes; }
            set { this.m_nProjectInnerSlopes = value; }
        }

        public int TopoDrawOrder
        {
            get { return this.m_nTopoDrawOrder; }
            set { this.m_nTopoDrawOrder = value; }
        }

        public string LoftFormID
        {
            get { return this.m_strLoftFormID; }
            set { this.m_strLoftFormID = value; }
        }

        public string AdditionalLoftFormID
        {
            get { return this.m_strAdditionalLoftFormID; }
            set { this.m_strAdditionalLoftFormID = value; }
        }

        public string IslandSurfaceID
        {
            get { return this.m_strIslandSurfaceId; }
            set { this.m_strIslandSurfaceId = value; }
        }

        public string ParkingLotSurfaceID
        {
            get { return this.m_strParkingLotSurfaceID; }
            set { this.m_strParkingLotSurfaceID = value; }
        }

        public string ParentTopoSurfaceID
        {
            get { return this.m_strParentTopoSurfaceID; }
            set { this.m_strParentTopoSurfaceID = value; }
        }
        /// <summary>
        /// Returns the stored list or null; no empty list is ever created for it here.
        /// </summary>
        public List<IntersectionStationContainer> IntersectionStations
        {
            get { return this.m_IntersectionStations; }
            set { this.m_IntersectionStations = value; }
        }
    }

    // Comparer for the point list
    public class FamilyInstancePointComparer : IComparer<Autodesk.Revit.DB.FamilyInstance>
    {
        /// <summary>
        /// This is the plan reference point for Compare, stored by reference as passed.
        /// </summary>
        Autodesk.Revit.DB.XYZ m_QueryPoint;

        /// <summary>
        /// The query point must not be null when two instances with point locations are compared,
        /// because Compare reads its X and Y.
        /// </summary>
        public FamilyInstancePointComparer(Autodesk.Revit.DB.XYZ _QueryPoint)
        {
            this.m_QueryPoint = _QueryPoint;
        }
        /// <summary>
        /// Orders instances by plan distance from the query point, ascending, ignoring Z. An
        /// instance with a LocationPoint sorts before one without, or before a null, and two
        /// instances that both lack one compare equal. Ties return 0, and List.Sort does not keep
        /// the input order of equal items.
        /// </summary>
        int IComparer<Autodesk.Revit.DB.FamilyInstance>.Compare(Autodesk.Revit.DB.FamilyInstance first, Autodesk.Revit.DB.FamilyInstance second)
        {
            int nCompare = 0;

            if ((null != first) && (first.Location is Autodesk.Revit.DB.LocationPoint))
            {
                Autodesk.Revit.DB.LocationPoint firstLocation = first.Location as Autodesk.Revit.DB.LocationPoint;
                if ((null != firstLocation) && (null != second) && (second.Location is Autodesk.Revit.DB.LocationPoint))
                {
                    Autodesk.Revit.DB.LocationPoint secondLocation = second.Location as Autodesk.Revit.DB.LocationPoint;
                    // Both instances have a LocationPoint here; a second instance without one is
                    // handled by the -1 case below.
                    if (null != secondLocation)
                    {
                        // Worked example: with the query at (0, 0), first at (3, 4) gives 5 and
                        // second at (6, 8) gives 10. 5.CompareTo(10) is -1, so first sorts
                        // earlier.
                        nCompare =
                            Math.Sqrt(Math.Pow((this.m_QueryPoint.X - firstLocation.Point.X), 2.0) + Math.Pow((this.m_QueryPoint.Y - firstLocation.Point.Y), 2.0)).CompareTo(
                            Math.Sqrt(Math.Pow((this.m_QueryPoint.X - secondLocation.Point.X), 2.0) + Math.Pow((this.m_QueryPoint.Y - secondLocation.Point.Y), 2.0)));
                    }
                }
                else
                {
                    // This branch is reached when second is null or lacks a point location, so the
                    // located first instance sorts ahead of it.
                    nCompare = -1;
                }
            }
            else if ((null != second) && (second.Location is Autodesk.Revit.DB.LocationPoint))
            {
                // Only the second instance has a point location, so it comes before the first; when
                // neither has one the result stays 0.
                nCompare = 1;
            }

            // The result stays 0 when both instances are null, when neither has a point location,
            // or when both distances are equal.
            return nCompare;
        }
    }
}
