/*
 * Holds plain data carriers for Revit parameter setup and for intersection stations along a
 * placement, plus a comparer that orders groups of stations. FamilySymbolParameterContainer
 * describes one parameter in one of three ways: by name and type, by name and category, or by
 * external definition. IntersectionStationContainer groups IntersectionStation records under a
 * primary and a secondary placement id, and IntersectionStationContainerComparer sorts those
 * groups by their first or last station. The classes share no state and only hold values behind
 * get/set properties.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// Each constructor fills only the fields for its way of describing the parameter and leaves
    /// the rest at null, an empty string or ParameterType.Invalid. A consumer can tell which form
    /// was used by checking FamilyDefinition and FamilyCategory for null and ParameterType for
    /// Invalid.
    /// </summary>
    public class FamilySymbolParameterContainer
    {
        private string m_strParameterName;
        private ExternalDefinition m_FamilyDefinition;
        private BuiltInParameterGroup m_BuiltInParameterGroup;
        private ParameterType m_ParameterType;
        private Category m_FamilyCategory;
        private bool m_bIsInstance;

        public FamilySymbolParameterContainer( string _strParameterName, BuiltInParameterGroup _BuiltInParameterGroup, ParameterType _ParameterType, bool _bIsInstance )
        {
            m_strParameterName = _strParameterName;
            m_BuiltInParameterGroup = _BuiltInParameterGroup;
            m_ParameterType = _ParameterType;
            m_bIsInstance = _bIsInstance;
            m_FamilyDefinition = null;
            m_FamilyCategory = null;
        }
        public FamilySymbolParameterContainer( string _strParameterName, BuiltInParameterGroup _BuiltInParameterGroup, Category _FamilyCategory, bool _bIsInstance )
        {
            m_strParameterName = _strParameterName;
            m_BuiltInParameterGroup = _BuiltInParameterGroup;
            // No parameter type is given in this form, so Invalid marks it as absent and the
            // category carries the description instead.
            m_ParameterType = ParameterType.Invalid;
            m_bIsInstance = _bIsInstance;
            m_FamilyDefinition = null;
            m_FamilyCategory = _FamilyCategory;
        }
        public FamilySymbolParameterContainer( ExternalDefinition _FamilyDefinition, BuiltInParameterGroup _BuiltInParameterGroup, bool _bIsInstance )
        {
            // The name is left empty because the external definition is what describes the
            // parameter here.
            m_strParameterName = string.Empty;
            m_BuiltInParameterGroup = _BuiltInParameterGroup;
            m_ParameterType = ParameterType.Invalid;
            m_bIsInstance = _bIsInstance;
            m_FamilyDefinition = _FamilyDefinition;
            m_FamilyCategory = null;
        }

        public string ParameterName
        {
            get { return m_strParameterName; }
            set { m_strParameterName = value; }
        }

        public BuiltInParameterGroup BuiltInParameterGroup
        {
            get { return m_BuiltInParameterGroup; }
            set { m_BuiltInParameterGroup = value; }
        }

        public ParameterType ParameterType
        {
            get { return m_ParameterType; }
            set { m_ParameterType = value; }
        }

        public bool IsInstance
        {
            get { return m_bIsInstance; }
            set { m_bIsInstance = value; }
        }
        public ExternalDefinition FamilyDefinition
        {
            get { return m_FamilyDefinition; }
            set { m_FamilyDefinition = value; }
        }
        public Category FamilyCategory
        {
            get { return m_FamilyCategory; }
            set { m_FamilyCategory = value; }
        }
    }

    public class IntersectionStation
    {
        private bool m_bIsLeft; //Direction
        private bool m_bIsPrimaryLeft;
        private bool m_bStartingIntersection; // true if this intersection is before the primary, false if after
        private double m_dStation; //Relative to the parent
        private double m_dPrimaryStation;
        private double m_dRadius;
        private double m_dTransitioningDistance;
        private Eps_Leg m_IntersectionLeg;
        private Eps_Point m_InvalidIntersectionPnt;

        /// <summary>
        /// Defaults to a left-side starting intersection with a primary on the left, all distances
        /// zero, no leg and no invalid point.
        /// </summary>
        public IntersectionStation()
        {
            m_bIsLeft = true;
            m_bIsPrimaryLeft = true;
            m_bStartingIntersection = true;
            m_dStation = 0;
            m_dPrimaryStation = 0;
            m_dRadius = 0;
            m_dTransitioningDistance = 0;
            m_IntersectionLeg = null;
            m_InvalidIntersectionPnt = null;
        }
        /// <summary>
        /// Same defaults as the parameterless constructor except the station, which is taken from
        /// the argument.
        /// </summary>
        public IntersectionStation( double _dStation )
        {
            m_bIsLeft = true;
            m_bIsPrimaryLeft = true;
            m_bStartingIntersection = true;
            m_dStation = _dStation;
            m_dPrimaryStation = 0;
            m_dRadius = 0;
            m_dTransitioningDistance = 0;
            m_IntersectionLeg = null;
            m_InvalidIntersectionPnt = null;
        }

        public bool IsLeft
        {
            get { return m_bIsLeft; }
            set { m_bIsLeft = value; }
        }
        public bool IsPrimaryLeft
        {
            get { return m_bIsPrimaryLeft; }
            set { m_bIsPrimaryLeft = value; }
        }
        public double PrimaryStation
        {
            get { return m_dPrimaryStation; }
            set { m_dPrimaryStation = value; }
        }
        public double Station
        {
            get { return m_dStation; }
            set { m_dStation = value; }
        }
        public double Radius
        {
            get { return m_dRadius; }
            set { m_dRadius = value; }
        }
        public double TransitioningDistance
        {
            get { return m_dTransitioningDistance; }
            set { m_dTransitioningDistance = value; }
        }
        public Eps_Leg IntersectionLeg
        {
            get { return m_IntersectionLeg; }
            set { m_IntersectionLeg = value; }
        }
        public bool StartingIntersection
        {
            get { return m_bStartingIntersection; }
            set { m_bStartingIntersection = value; }
        }
        public Eps_Point InvalidIntersectionPnt
        {
            get { return m_InvalidIntersectionPnt; }
            set { m_InvalidIntersectionPnt = value; }
        }
    }    
    /// <summary>
    /// Both ids start as empty strings, and the list is created non-null, but the public setter can
    /// still replace it with null. The comparer below tolerates that.
    /// </summary>
    public class IntersectionStationContainer
    {
        private string m_strPrimaryPlacementId;
        private string m_strSecondaryPlacementId;
        private List<IntersectionStation> m_IntersectionStations;

        public IntersectionStationContainer()
        {
            m_strPrimaryPlacementId = string.Empty;
            m_strSecondaryPlacementId = string.Empty;
            m_IntersectionStations = new List<IntersectionStation>();
        }
        /// <summary>
        /// Seeds the list with a single station at the given value, so this container sorts by that
        /// value in either comparer mode.
        /// </summary>
        public IntersectionStationContainer( double _dStation )
        {
            m_strPrimaryPlacementId = string.Empty;
            m_strSecondaryPlacementId = string.Empty;
            m_IntersectionStations = new List<IntersectionStation>();
            m_IntersectionStations.Add( new IntersectionStation( _dStation ) );
        }

        public List<IntersectionStation> IntersectionStations
        {
            get { return m_IntersectionStations; }
            set { m_IntersectionStations = value; }
        }
        public string PrimaryPlacementId
        {
            get { return m_strPrimaryPlacementId; }
            set { m_strPrimaryPlacementId = value; }
        }
        public string SecondaryPlacementId
        {
            get { return m_strSecondaryPlacementId; }
            set { m_strSecondaryPlacementId = value; }
        }
    }
    public class IntersectionStationContainerComparer : IComparer<IntersectionStationContainer>
    {
        private bool m_bDecendingValues;
        private bool m_bCompareFirstStations = true;

        /// <summary>
        /// True orders containers by each list's first station; false orders them by each list's
        /// last station.
        /// </summary>
        public IntersectionStationContainerComparer(bool _bCompareFirstStations )
        {
            m_bCompareFirstStations = _bCompareFirstStations;
        }

        #region IComparer<IntersectionStationContainer> Members

/// <summary>
/// Because this is an explicit interface implementation, it is reachable only through an IComparer
/// reference, for example when passed to List.Sort. A container that is null or has a null or empty
/// list counts as having no stations. Containers with stations sort before those without, and two
/// containers without stations compare equal. Example: first stations 10.0 and 25.5 give a negative
/// result, so the first container sorts earlier.
/// </summary>
int IComparer<IntersectionStationContainer>.Compare(IntersectionStationContainer first, IntersectionStationContainer second)
    {
        int iValue = 0;
        if (first != null && first.IntersectionStations != null && first.IntersectionStations.Count > 0)
        {
            if (second != null && second.IntersectionStations != null && second.IntersectionStations.Count > 0)
            {
                if (m_bCompareFirstStations)
                {
                    iValue = first.IntersectionStations[0].Station.CompareTo(second.IntersectionStations[0].Station);
                }
                else
                {
                    // Count - 1 selects the last station. For example, lists [5, 40] and [12, 30]
                    // compare 40 with 30 and give a positive result. In this mode the first
                    // container therefore sorts later, even though its first station is smaller.
                    iValue = first.IntersectionStations[first.IntersectionStations.Count - 1].Station.CompareTo(second.IntersectionStations[second.IntersectionStations.Count - 1].Station);
                }
            }
            else
            {
                // Only the first container has stations, so it is placed ahead of the second.
                iValue = -1;
            }
        }
        else if (second != null && second.IntersectionStations != null && second.IntersectionStations.Count > 0)
        {
            // Only the second container has stations, so the result places it ahead of the first.
            iValue = 1;
        }

        // Negating the result reverses the whole ordering, including where the containers without
        // stations land.
        if (m_bDecendingValues)
        {
            iValue = -iValue;
        }

        return iValue;
    }
        #endregion
}

}
