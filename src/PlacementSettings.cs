/*
 * Defines the placement option object, plus small containers and point comparers.
 * PlacementSettings stores locate and placement types, a Revit level, view and family types,
 * surfaces, spacing, size and variance values, direction flags, a transaction container and
 * segment IDs. It creates its ParkingPlacementSettings only when Parking is first read.
 * ExportReportLine is one report row, either a level, parameter and value triple or a blank line.
 * FamilyRegionContainer groups RegionContainer entries under a family name and its symbols, and
 * each RegionContainer pairs a named element with a mesh triangle list assigned later. The two
 * comparers give every point the same hash, so hashed collections find duplicate points through
 * EPShared.eplGeoE_ArePntsDuplicates2D.
 */
using System;
using System.Collections.Generic;

namespace DraviLix
{
    public class PlacementSettings
    {
        /// <summary>
        /// The parameterless constructor starts these at LocateType.Plant and
        /// PlacementType.HedgeRowCenter, while the other constructor takes both from its arguments.
        /// </summary>
        private LocateType m_LocateType;
        private PlacementType m_PlacementType;
        private bool m_bDeleteExistingChecked;
        /// <summary>
        /// This is the only flag the parameterless constructor turns on, so ExistingElementChecked
        /// reads true on a new instance unless a caller clears it.
        /// </summary>
        private bool m_bExistingElementChecked;
        private bool m_bPlaceGroupTagChecked;
        /// <summary>
        /// Neither constructor assigns this flag, so it reads false from the C# default until
        /// LeaderedTagChecked is set.
        /// </summary>
        private bool m_bLeaderedTagChecked;
        private Autodesk.Revit.DB.Level m_Level;
        private Autodesk.Revit.DB.View m_View;
        private Autodesk.Revit.DB.FamilySymbol m_Type;
        /// <summary>
        /// The list is held by reference and never created here. Both constructors leave it null
        /// unless a list is passed, so readers must allow for null.
        /// </summary>
        private List<TopographySurfaceContainer> m_SurfaceList;
        private double m_dSetbackSpacing;
        private double m_dHeight;
        private double m_dHeightVariance;
        private double m_dWidth;
        private double m_dWidthVariance;
        private double m_dPlantSpacing;
        private double m_dStartingDistance;
        private double m_dRotationAngle;
        private Autodesk.Revit.DB.FamilySymbol m_PlacementSymbol;
        /// <summary>
        /// Both constructors leave this list null, so it exists only after a caller assigns one
        /// through GenericModelIDList.
        /// </summary>
        private List<KeyValuePair<string, string>> m_GenericModelIDList;
        private bool m_bUseRightSide;
        private bool m_bIsReverse;
        private TransactionContainer m_TransactionContainer;
        private bool m_bAlignTo;
        /// <summary>
        /// This is the backing field for Parking, and it stays null until that getter first runs.
        /// </summary>
        private ParkingPlacementSettings m_ParkingPlacementSettings;
        /// <summary>
        /// The first-leg and first-placement IDs start as empty strings in both constructors.
        /// m_strLastLegSegmentID is never assigned there and reads null until set, so code that
        /// tests these IDs must treat null and empty alike.
        /// </summary>
        private string m_strFirstLegSegmentID;
        private string m_strFirstPlacementSegmentID;
        private string m_strLastLegSegmentID;

        /// <summary>
        /// Gives a usable default: plant locate type, hedge-row-centre placement and existing
        /// elements checked, with everything else null, zero, false or empty.
        /// </summary>
        public PlacementSettings()
        {
            this.m_LocateType = LocateType.Plant;
            this.m_PlacementType = PlacementType.HedgeRowCenter;
            this.m_bDeleteExistingChecked = false;
            this.m_bExistingElementChecked = true;
            this.m_bPlaceGroupTagChecked = false;
            this.m_Level = null;
            this.m_View = null;
            this.m_Type = null;
            this.m_SurfaceList = null;
            this.m_dSetbackSpacing = 0;
            this.m_dHeight = 0;
            this.m_dHeightVariance = 0;
            this.m_dWidth = 0;
            this.m_dWidthVariance = 0;
            this.m_dPlantSpacing = 0;
            this.m_dRotationAngle = 0;
            this.m_dStartingDistance = 0;
            this.m_PlacementSymbol = null;
            this.m_GenericModelIDList = null;
            this.m_bUseRightSide = false;
            this.m_bIsReverse = false;
            this.m_TransactionContainer = null;
            this.m_bAlignTo = false;
            this.m_ParkingPlacementSettings = null;
            this.m_strFirstLegSegmentID = string.Empty;
            this.m_strFirstPlacementSegmentID = string.Empty;
        }

        // public constructor
        public PlacementSettings(LocateType _LocateType, PlacementType _PlantPlacementType, bool _bDeleteExistingChecked, bool _bExistingElementChecked, bool _bPlaceGroupTagChecked,
                                Autodesk.Revit.DB.Level _Level, Autodesk.Revit.DB.View _View, Autodesk.Revit.DB.FamilySymbol _Type, List<TopographySurfaceContainer> _SurfaceList, double _dSetbackSpacing,
                                double _dHeight, double _dHeightVariance, double _dWidth, double _dWidthVariance, double _dPlantSpacing, double _dRotationAngle, double _dStartingDistance,
                                Autodesk.Revit.DB.FamilySymbol _PlacementSymbol, TransactionContainer _TransactionContainer)
        {
            // Copies each argument as is, with no null checks and no symbol activation. Fields
            // with no matching parameter get the same defaults as in the parameterless
            // constructor, and LeaderedTagChecked and LastLegSegmentID again stay unassigned.
            this.m_LocateType = _LocateType;
            this.m_PlacementType = _PlantPlacementType;
            this.m_bDeleteExistingChecked = _bDeleteExistingChecked;
            this.m_bExistingElementChecked = _bExistingElementChecked;
            this.m_bPlaceGroupTagChecked = _bPlaceGroupTagChecked;
            this.m_Level = _Level;
            this.m_View = _View;
            this.m_Type = _Type;
            this.m_SurfaceList = _SurfaceList;
            this.m_dSetbackSpacing = _dSetbackSpacing;
            this.m_dHeight = _dHeight;
            this.m_dHeightVariance = _dHeightVariance;
            this.m_dWidth = _dWidth;
            this.m_dWidthVariance = _dWidthVariance;
            this.m_dPlantSpacing = _dPlantSpacing;
            // The parameter list takes the rotation angle before the starting distance, the
            // reverse of the field order, so positional callers must pass them in that order.
            this.m_dRotationAngle = _dRotationAngle;
            this.m_dStartingDistance = _dStartingDistance;
            this.m_PlacementSymbol = _PlacementSymbol;
            this.m_GenericModelIDList = null;
            this.m_bUseRightSide = false;
            this.m_bIsReverse = false;
            this.m_TransactionContainer = _TransactionContainer;
            this.m_bAlignTo = false;
            this.m_ParkingPlacementSettings = null;
            this.m_strFirstLegSegmentID = string.Empty;
            this.m_strFirstPlacementSegmentID = string.Empty;
        }
        // Properties
        public ParkingPlacementSettings Parking
        {
            // Creation is lazy: the first read stores a new ParkingPlacementSettings, and each
            // later read returns that same instance, so changes made through Parking persist on
            // this object. The property never returns null and has no setter, so the parking
            // settings cannot be replaced or cleared from outside.
            get
            {
                if (null == this.m_ParkingPlacementSettings)
                {
                    this.m_ParkingPlacementSettings = new ParkingPlacementSettings();
                }

                return this.m_ParkingPlacementSettings;
            }
        }

        public LocateType LocateType
        {
            get { return this.m_LocateType; }
            set { this.m_LocateType = value; }
        }

        public PlacementType PlacementType
        {
            get { return this.m_PlacementType; }
            set { this.m_PlacementType = value; }
        }

        public bool DeleteExistingChecked
        {
            get { return this.m_bDeleteExistingChecked; }
            set { this.m_bDeleteExistingChecked = value; }
        }

        public bool ExistingElementChecked
        {
            get { return this.m_bExistingElementChecked; }
            set { this.m_bExistingElementChecked = value; }
        }

        public bool PlaceGroupTagChecked
        {
            get { return this.m_bPlaceGroupTagChecked; }
            set { this.m_bPlaceGroupTagChecked = value; }
        }

        public bool LeaderedTagChecked
        {
            get { return this.m_bLeaderedTagChecked; }
            set { this.m_bLeaderedTagChecked = value; }
        }

        public Autodesk.Revit.DB.Level Level
        {
            get { return this.m_Level; }
            set { this.m_Level = value; }
        }

        public Autodesk.Revit.DB.View View
        {
            get { return this.m_View; }
            set { this.m_View = value; }
        }

        public Autodesk.Revit.DB.FamilySymbol Type
        {
            get { return this.m_Type; }
            set { this.m_Type = value; }
        }

        /// <summary>
        /// Returns the stored list reference, not a copy, so changes to the returned list are seen
        /// by every holder of this settings object. It is null when no list was supplied.
        /// </summary>
        public List<TopographySurfaceContainer> SurfaceList
        {
            get { return this.m_SurfaceList; }
            set { this.m_SurfaceList = value; }
        }

        public double SetbackSpacing
        {
            get { return this.m_dSetbackSpacing; }
            set { this.m_dSetbackSpacing = value; }
        }

        public double Height
        {
            get { return this.m_dHeight; }
            set { this.m_dHeight = value; }
        }

        /// <summary>
        /// The variance values are only stored; this class does not apply them to Height or Width.
        /// </summary>
        public double HeightVariance
        {
            get { return this.m_dHeightVariance; }
            set { this.m_dHeightVariance = value; }
        }

        public double Width
        {
            get { return this.m_dWidth; }
            set { this.m_dWidth = value; }
        }

        public double WidthVariance
        {
            get { return this.m_dWidthVariance; }
            set { this.m_dWidthVariance = value; }
        }

        public double PlantSpacing
        {
            get { return this.m_dPlantSpacing; }
            set { this.m_dPlantSpacing = value; }
        }

        public double RotationAngle
        {
            get { return this.m_dRotationAngle; }
            set { this.m_dRotationAngle = value; }
        }

        public double StartingDistance
        {
            get { return this.m_dStartingDistance; }
            set { this.m_dStartingDistance = value; }
        }

        public Autodesk.Revit.DB.FamilySymbol PlacementSymbol
        {
            get { return this.m_PlacementSymbol; }
            set { this.m_PlacementSymbol = value; }
        }

        public List<KeyValuePair<string, string>> GenericModelIDList
        {
            get { return this.m_GenericModelIDList; }
            set { this.m_GenericModelIDList = value; }
        }

        /// <summary>
        /// Both constructors set UseRightSide and IsReverse to false, and only these setters change
        /// them.
        /// </summary>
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

        public TransactionContainer TransactionContainer
        {
            get { return this.m_TransactionContainer; }
            set { this.m_TransactionContainer = value; }
        }

        public bool AlignTo
        {
            get { return this.m_bAlignTo; }
            set { this.m_bAlignTo = value; }
        }

        public string FirstLegSegmentID
        {
            get { return this.m_strFirstLegSegmentID; }
            set { this.m_strFirstLegSegmentID = value; }
        }

        /// <summary>
        /// Reads null, not empty, until assigned, unlike FirstLegSegmentID and
        /// FirstPlacementSegmentID.
        /// </summary>
        public string LastLegSegmentID
        {
            get { return this.m_strLastLegSegmentID; }
            set { this.m_strLastLegSegmentID = value; }
        }

        public string FirstPlacementSegmentID
        {
            get { return this.m_strFirstPlacementSegmentID; }
            set { this.m_strFirstPlacementSegmentID = value; }
        }
    }

    // class for the export container
    public class ExportReportLine
    {
        private string m_strLevelName;
        private string m_strParameter;
        private string m_strValue;
        private bool m_bBlankLine;

        // public constructor
        public ExportReportLine(string _strLevelName, string _strParameter, string _strValue)
        {
            // This is a data row: the three strings are stored as given and BlankLine is false.
            this.m_strLevelName = _strLevelName;
            this.m_strParameter = _strParameter;
            this.m_strValue = _strValue;
            this.m_bBlankLine = false;
        }

        // Alternate public constructor for a blank line
        public ExportReportLine()
        {
            // In the blank-row form only the flag is set, so LevelName, Parameter and Value read
            // null on this instance.
            this.m_bBlankLine = true;
        }

        // Properties
        public string LevelName
        {
            get { return this.m_strLevelName; }
            set { this.m_strLevelName = value; }
        }

        public string Parameter
        {
            get { return this.m_strParameter; }
            set { this.m_strParameter = value; }
        }

        public string Value
        {
            get { return this.m_strValue; }
            set { this.m_strValue = value; }
        }

        /// <summary>
        /// Changing BlankLine leaves the three strings untouched, so a row switched to blank still
        /// carries any values it had.
        /// </summary>
        public bool BlankLine
        {
            get { return this.m_bBlankLine; }
            set { this.m_bBlankLine = value; }
        }
    }

    // Container class to help with a faster import later on
    public class FamilyRegionContainer
    {
        /// <summary>
        /// These fields have no access modifier, so they are private like the explicit ones
        /// elsewhere.
        /// </summary>
        string m_strFamilyName;
        List<Autodesk.Revit.DB.FamilySymbol> m_FamilySymbolList;
        List<RegionContainer> m_RegionElementList;

        // Public constructor
        public FamilyRegionContainer(string _strFamilyName, List<Autodesk.Revit.DB.FamilySymbol> _FamilySymbolList)
        {
            // The symbol list is kept by reference and may be null. The region list is always
            // created empty, so RegionElementList is non-null unless a caller assigns null.
            this.m_strFamilyName = _strFamilyName;
            this.m_FamilySymbolList = _FamilySymbolList;
            this.m_RegionElementList = new List<RegionContainer>();
        }

        public string FamilyName
        {
            get { return this.m_strFamilyName; }
            set { this.m_strFamilyName = value; }
        }

        public List<Autodesk.Revit.DB.FamilySymbol> FamilySymbolList
        {
            get { return this.m_FamilySymbolList; }
            set { this.m_FamilySymbolList = value; }
        }

        public List<RegionContainer> RegionElementList
        {
            get { return this.m_RegionElementList; }
            set { this.m_RegionElementList = value; }
        }
    }

    // Container class to help with a faster import later on
    public class RegionContainer
    {
        string m_strRegionName;
        Autodesk.Revit.DB.Element m_RegionElement;
        MeshTriangleList m_MeshTriangleList;

        // Public constructor
        public RegionContainer(string _strRegionName, Autodesk.Revit.DB.Element _RegionElement)
        {
            this.m_strRegionName = _strRegionName;
            this.m_RegionElement = _RegionElement;
            // A region has no mesh at creation, and MeshTriangleList stays null until a caller
            // assigns one.
            this.m_MeshTriangleList = null;
        }

        public string RegionName
        {
            get { return this.m_strRegionName; }
            set { this.m_strRegionName = value; }
        }

        public Autodesk.Revit.DB.Element RegionElement
        {
            get { return this.m_RegionElement; }
            set { this.m_RegionElement = value; }
        }

        public MeshTriangleList MeshTriangleList
        {
            get { return this.m_MeshTriangleList; }
            set { this.m_MeshTriangleList = value; }
        }
    }

    public class PointEqualityComparer : IEqualityComparer<Eps_Point>
    {
        /// <summary>
        /// This is an explicit interface implementation, so it is reached only through
        /// IEqualityComparer&lt;Eps_Point&gt;. A null on either side returns false before the
        /// shared test runs, so even two nulls are not treated as equal.
        /// </summary>
        bool IEqualityComparer<Eps_Point>.Equals(Eps_Point x, Eps_Point y)
        {
            if (null == x || null == y)
            {
                return false;
            }

            return EPShared.eplGeoE_ArePntsDuplicates2D(x, y);
        }

        /// <summary>
        /// Equality is tested in 2D and may allow a tolerance, so no coordinate can be hashed
        /// safely. Every point gets the same hash and Equals alone decides duplicates.
        /// </summary>
        int IEqualityComparer<Eps_Point>.GetHashCode(Eps_Point obj)
        {
            // With one bucket for all points, each HashSet or Dictionary lookup using this
            // comparer calls Equals against every stored point. Adding n points therefore costs on
            // the order of n squared comparisons.
            return 0;
        }
    }

    public class TopoPointEqualityComparer : IEqualityComparer<TopoPoint>
    {
        /// <summary>
        /// Follows the same rule as the Eps_Point comparer: null on either side gives false, and
        /// otherwise the shared 2D duplicate test decides.
        /// </summary>
        bool IEqualityComparer<TopoPoint>.Equals(TopoPoint x, TopoPoint y)
        {
            if (null == x || null == y)
            {
                return false;
            }

            return EPShared.eplGeoE_ArePntsDuplicates2D(x, y);
        }

        /// <summary>
        /// Equality is tested in 2D and may allow a tolerance, so neither coordinates nor Number
        /// can be hashed safely. Every point gets the same hash and Equals alone decides duplicates.
        /// </summary>
        int IEqualityComparer<TopoPoint>.GetHashCode(TopoPoint obj)
        {
            // As with Eps_Point, the constant hash puts all points in one bucket, so a lookup
            // compares against every stored point.
            return 0;
        }
    }
}
