/*
 * Links topography data held in TopographySurfaceContainer lists and answers queries against it.
 * It assigns subregions and building pads to the surfaces that hold their vertices, with phase
 * matching. It also finds the containers holding a point, gathers distinct vertices, reads
 * intersection placement families into left and right station groups, and calls an update method
 * by reflection. The point lookups hand each surface to that container's own
 * GetSurfaceContainerContainingPoint, and AddSubRegionBuildingPadsToMainSurfaceList uses the list
 * form of that lookup to place each subregion. The assignment pass changes the containers it is
 * given: it fills their SubregionBuildingPadList, their BuildingPadPresentInDifferentPhaseList and
 * their phase flag, and its pruning step depends on those lists having been filled first. Each
 * shorter overload forwards to its fullest overload with default arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Electrical;

using RevitParameters = SITES.Utilities.RevitParameters;
using SITES.Utilities;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        #region AddSubRegionBuildingPadsToMainSurfaceList

        /// <summary>
        /// Convenience overload. It passes true for adding pads and a local false warning flag, so
        /// the pruning pass of the full overload always runs and the returned value is always true.
        /// </summary>
        public static bool AddSubRegionBuildingPadsToMainSurfaceList(Document _Document, List<TopographySurfaceContainer> _SubRegionBuildingPadList, ref List<TopographySurfaceContainer> _SurfaceList)
        {
            // Passed by reference only so the full overload can read it; the full overload never
            // assigns it.
            bool bIssueBuildingPadWarning = false;

            return AddSubRegionBuildingPadsToMainSurfaceList(_Document, _SubRegionBuildingPadList, ref _SurfaceList, true, ref bIssueBuildingPadWarning);
        }
        /// <summary>
        /// Attaches each subregion or building pad to every container that the list lookup returns
        /// for the first of its vertices lying in any surface, subject to phase matching. It then
        /// drops attached pads that are overlapped by a pad from another phase, unless the caller's
        /// warning flag is true. The returned value is _bAddBuildingPadsIfPresent unchanged. The
        /// caller's list reference is not replaced; only the containers in it are modified.
        /// </summary>
        public static bool AddSubRegionBuildingPadsToMainSurfaceList(Document _Document, List<TopographySurfaceContainer> _SubRegionBuildingPadList, ref List<TopographySurfaceContainer> _SurfaceList, bool _bAddBuildingPadsIfPresent, ref bool _bIssueBuildingPadWarning)
        {
            // This copy of _bAddBuildingPadsIfPresent is what the method returns, and nothing
            // below reassigns it.
            bool bIssueBuildingPadWarning = _bAddBuildingPadsIfPresent;

            // When either list is null or empty, nothing is attached or pruned and the input flag
            // value is returned.
            if ((_SurfaceList != null && _SurfaceList.Count > 0) &&
                (_SubRegionBuildingPadList != null && _SubRegionBuildingPadList.Count > 0))
            {
                List<TopographySurfaceContainer> AssociatedSurfaceContainers = null;
                ElementId SubregionCreatedPhaseId = null;
                ElementId SubregionDemolishedPhaseId = null;
                // Gathers, without duplicates, every container that any vertex lookup returned,
                // whether or not a subregion was attached to it. The pruning pass below works from
                // this list.
                List<TopographySurfaceContainer> AllAssociatedSurfaceContainers = new List<TopographySurfaceContainer>();


                // The subregions are copied because matched items are removed from this list as
                // they are placed. The caller's list keeps all of its items.
                List<TopographySurfaceContainer> SubRegionBuildingPadList = new List<TopographySurfaceContainer>();
                SubRegionBuildingPadList.AddRange(_SubRegionBuildingPadList);

                // After each removal, r is decremented so that the item shifted into slot r is
                // still visited when the loop's r++ runs.
                for (int r = 0; r < SubRegionBuildingPadList.Count; r++)
                {
                    // Phase ids are taken from the wrapped toposurface, or from the building pad
                    // when there is no toposurface.
                    if (SubRegionBuildingPadList[r].TopographySurface != null)
                    {
                        SubregionCreatedPhaseId = SubRegionBuildingPadList[r].TopographySurface.CreatedPhaseId;
                        SubregionDemolishedPhaseId = SubRegionBuildingPadList[r].TopographySurface.DemolishedPhaseId;
                    }
                    else if (SubRegionBuildingPadList[r].BuildingPad != null)
                    {
                        SubregionCreatedPhaseId = SubRegionBuildingPadList[r].BuildingPad.CreatedPhaseId;
                        SubregionDemolishedPhaseId = SubRegionBuildingPadList[r].BuildingPad.DemolishedPhaseId;
                    }
                    // Vertices are tried in order. The first one that lies in at least one surface
                    // decides every association for this subregion, and later vertices are not
                    // looked at.
                    for (int v = 0; v < SubRegionBuildingPadList[r].Vertices.Count; v++)
                    {
                        // This lookup returns null rather than an empty list when no surface holds
                        // the vertex, so both the null check and the Count check are needed.
                        AssociatedSurfaceContainers = TopographySurfaceManagement.GetSurfaceContainerListContainingPoint(SubRegionBuildingPadList[r].Vertices[v], _SurfaceList);
                        if (AssociatedSurfaceContainers != null && AssociatedSurfaceContainers.Count > 0)
                        {
                            for (int a = 0; a < AssociatedSurfaceContainers.Count; a++)
                            {
                                if (!AllAssociatedSurfaceContainers.Contains(AssociatedSurfaceContainers[a]))
                                {
                                    AllAssociatedSurfaceContainers.Add(AssociatedSurfaceContainers[a]);
                                }
                                // A subregion with a null created phase id passes this test.
                                // Otherwise its created phase id must equal that of the
                                // container's toposurface or building pad; the demolished phase is
                                // then tested the same way. For example, a pad created in P1
                                // passes against a surface created in P1. If that pad is
                                // demolished in P2 while the surface's demolished phase id
                                // differs, the second test fails.
                                if (SubregionCreatedPhaseId == null ||
                                    ((AssociatedSurfaceContainers[a].TopographySurface != null && AssociatedSurfaceContainers[a].TopographySurface.CreatedPhaseId != null && AssociatedSurfaceContainers[a].TopographySurface.CreatedPhaseId == SubregionCreatedPhaseId) ||
                                     (AssociatedSurfaceContainers[a].BuildingPad != null && AssociatedSurfaceContainers[a].BuildingPad.CreatedPhaseId != null && AssociatedSurfaceContainers[a].BuildingPad.CreatedPhaseId == SubregionCreatedPhaseId)))
                                {
                                    if (SubregionDemolishedPhaseId == null ||
                                        ((AssociatedSurfaceContainers[a].TopographySurface != null && AssociatedSurfaceContainers[a].TopographySurface.DemolishedPhaseId != null && AssociatedSurfaceContainers[a].TopographySurface.DemolishedPhaseId == SubregionDemolishedPhaseId) ||
                                         (AssociatedSurfaceContainers[a].BuildingPad != null && AssociatedSurfaceContainers[a].BuildingPad.DemolishedPhaseId != null && AssociatedSurfaceContainers[a].BuildingPad.DemolishedPhaseId == SubregionDemolishedPhaseId)))
                                    {
                                        // A subregion of any type that passes both phase tests is
                                        // attached to the container. A subregion whose first
                                        // matching vertex lies in several surfaces is attached to
                                        // each of them.
                                        AssociatedSurfaceContainers[a].SubregionBuildingPadList.Add(SubRegionBuildingPadList[r]);
                                    }
                                    else
                                    {
                                        // A building pad that fails the demolished-phase test is
                                        // not attached. Instead it is recorded on the container as
                                        // present in another phase, which the pruning pass uses.
                                        // Other subregion types that fail are simply left out.
                                        if (SubRegionBuildingPadList[r].TopographySurfaceType == TopographySurfaceType.BuildingPad)
                                        {
                                            AssociatedSurfaceContainers[a].BuildingPadPresentInDiffentPhase = true;
                                            AssociatedSurfaceContainers[a].BuildingPadPresentInDifferentPhaseList.Add(SubRegionBuildingPadList[r]);
                                        }
                                    }
                                }
                                else
                                {
                                    // A building pad that fails the created-phase test is recorded
                                    // in the same way as one that fails the demolished-phase test.
                                    if (SubRegionBuildingPadList[r].TopographySurfaceType == TopographySurfaceType.BuildingPad)
                                    {
                                        AssociatedSurfaceContainers[a].BuildingPadPresentInDiffentPhase = true;
                                        AssociatedSurfaceContainers[a].BuildingPadPresentInDifferentPhaseList.Add(SubRegionBuildingPadList[r]);
                                    }
                                }
                            }

                            // The subregion is finished as soon as one of its vertices finds
                            // surfaces. A subregion none of whose vertices lies in any surface
                            // stays in the local copy and is never attached.
                            SubRegionBuildingPadList.RemoveAt(r);
                            r--;
                            break;
                        }
                    }
                }

                // This pass works on every container found by any point lookup in the loop above.
                // It does nothing when no lookup found a surface.
                AssociatedSurfaceContainers = AllAssociatedSurfaceContainers;
                // The pruning pass runs only when the caller's warning flag is false, which is
                // always the case through the short overload.
                if (_bIssueBuildingPadWarning == false && AssociatedSurfaceContainers != null)
                {
                    List<TopographySurfaceContainer> PresentInPhaseList = null;
                    Eps_Point TestPoint = null;
                    // Set when an attached pad is removed, so the vertex loop for the current
                    // other-phase pad can stop.
                    bool bNextContainer = false;
                    for (int a = 0; a < AssociatedSurfaceContainers.Count; a++)
                    {
                        // Only containers that recorded a building pad from another phase are
                        // pruned.
                        if (AssociatedSurfaceContainers[a].BuildingPadPresentInDiffentPhase == true)
                        {
                            PresentInPhaseList = AssociatedSurfaceContainers[a].BuildingPadPresentInDifferentPhaseList;
                            for (int n = 0; n < PresentInPhaseList.Count; n++)
                            {
                                // Each vertex of each other-phase pad is tested against the
                                // building pads attached to this container.
                                for (int v = 0; v < PresentInPhaseList[n].Vertices.Count; v++)
                                {
                                    TestPoint = PresentInPhaseList[n].Vertices[v];
                                    // The scan runs from the end so that RemoveAt(t) does not
                                    // shift items that are still to be scanned. Only the first
                                    // attached pad found holding the vertex is removed. For
                                    // example, if vertex 0 of an other-phase pad lies inside
                                    // attached pad B, then B is detached and the rest of that
                                    // pad's vertices are skipped.
                                    for (int t = AssociatedSurfaceContainers[a].SubregionBuildingPadList.Count - 1; t >= 0; t--)
                                    {
                                        // Only building pads are pruned; other subregion types
                                        // stay attached even when they hold the point.
                                        if (AssociatedSurfaceContainers[a].SubregionBuildingPadList[t].TopographySurfaceType == TopographySurfaceType.BuildingPad)
                                        {
                                            // Containment is decided by the attached pad's own
                                            // point lookup, with no phase arguments.
                                            if (AssociatedSurfaceContainers[a].SubregionBuildingPadList[t].GetSurfaceContainerContainingPoint(TestPoint) != null)
                                            {
                                                AssociatedSurfaceContainers[a].SubregionBuildingPadList.RemoveAt(t);
                                                bNextContainer = true;
                                                break;
                                            }
                                        }
                                    }
                                    // After a removal only the vertex loop ends, and the loop over
                                    // other-phase pads carries on with the next pad in the list.
                                    if (bNextContainer == true)
                                    {
                                        bNextContainer = false;
                                        break; // next surface container
                                    }
                                }
                            }

                            // Emptying the container's list does not reset
                            // BuildingPadPresentInDiffentPhase, which stays true.
                            PresentInPhaseList.Clear();
                        }
                    }
                }
            }

            return bIssueBuildingPadWarning;
        }

        #endregion AddSubRegionBuildingPadsToMainSurfaceList

        #region GetSurfaceContainerContainingPoint methods

        /// <summary>
        /// Overload that passes null for both phases.
        /// </summary>
        public static TopographySurfaceContainer GetSurfaceContainerContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList)
        {
            return GetSurfaceContainerContainingPoint(_FindPoint, _SurfaceList, null, null);
        }
        public static TopographySurfaceContainer GetSurfaceContainerContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList, Phase _PhaseCreated)
        {
            return GetSurfaceContainerContainingPoint(_FindPoint, _SurfaceList, _PhaseCreated, null);
        }
        /// <summary>
        /// Returns the result of the first surface, in list order, whose own lookup finds the point
        /// under the given phases; later surfaces are not checked. Returns null when the list is
        /// null or empty or when no surface matches.
        /// </summary>
        public static TopographySurfaceContainer GetSurfaceContainerContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList, Phase _PhaseCreated, Phase _PhaseDemolished)
        {
            TopographySurfaceContainer Container = null;

            if (_SurfaceList != null && _SurfaceList.Count > 0)
            {
                for (int s = 0; s < _SurfaceList.Count; s++)
                {
                    // Whether the point is inside, and whether the phases match, is decided by the
                    // container's instance lookup. This method only walks the list.
                    Container = _SurfaceList[s].GetSurfaceContainerContainingPoint(_FindPoint, _PhaseCreated, _PhaseDemolished);
                    if (Container != null)
                    {
                        return Container;
                    }
                }
            }

            return null;
        }

        #endregion GetSurfaceContainerContainingPoint methods

        #region FindTopoSurfaceInstance

        /// <summary>
        /// Finds the toposurface by its UniqueId, as the placement families and site components
        /// store it. Returns null for an empty id or when no toposurface has that id.
        /// </summary>
        public static TopographySurface FindTopoSurfaceInstance(Document _Document, string _strTopoSurfaceUniqueId)
        {
            // A null document is answered with null as well.
            if (_Document == null || _strTopoSurfaceUniqueId == null || _strTopoSurfaceUniqueId == string.Empty)
            {
                return null;
            }

            return _Document.GetElement(_strTopoSurfaceUniqueId) as TopographySurface;
        }

        #endregion FindTopoSurfaceInstance

        #region GetSurfacePoints

        /// <summary>
        /// Joins the Vertices of every container and drops points that PointEqualityComparer treats
        /// as equal. Returns an empty list, never null, for null or empty input. Unlike
        /// GetAllDistinctSurfacePoints, it reads the Vertices property and applies no phase filter.
        /// </summary>
        public static List<Eps_Point> GetSurfacePoints(List<TopographySurfaceContainer> _SurfaceList)
        {
            List<Eps_Point> SurfacePoints = new List<Eps_Point>();

            if (_SurfaceList != null && _SurfaceList.Count > 0)
            {
                List<Eps_Point> SurfaceContainerPoints = new List<Eps_Point>();
                for (int s = 0; s < _SurfaceList.Count; s++)
                {
                    SurfaceContainerPoints.AddRange(_SurfaceList[s].Vertices);
                }

                IEnumerable<Eps_Point> uniquePoints = SurfaceContainerPoints.Distinct(new PointEqualityComparer());
                SurfacePoints = uniquePoints.ToList();
            }

            return SurfacePoints;
        }

        /// <summary>
        /// Overload that uses no phase filter, so every container contributes.
        /// </summary>
        public static List<Eps_Point> GetAllDistinctSurfacePoints(List<TopographySurfaceContainer> _SurfaceList)
        {
            return GetAllDistinctSurfacePoints(_SurfaceList, null);
        }
        /// <summary>
        /// Collects GetAllVertices() from the containers that pass the phase filter and removes
        /// duplicates with PointEqualityComparer. Returns an empty list, never null, when the list
        /// is null or empty or when no container passes the filter.
        /// </summary>
        public static List<Eps_Point> GetAllDistinctSurfacePoints(List<TopographySurfaceContainer> _SurfaceList, Phase _CurPhase)
        {
            List<Eps_Point> SurfacePoints = new List<Eps_Point>();

            if (_SurfaceList != null && _SurfaceList.Count > 0)
            {
                List<Eps_Point> SurfaceContainerPoints = new List<Eps_Point>();
                for (int s = 0; s < _SurfaceList.Count; s++)
                {
                    // With a phase given, only containers whose toposurface or building pad was
                    // created in that phase contribute, and the demolished phase is ignored. For
                    // example, with _CurPhase set to P2, a surface created in P1 adds no points
                    // even though it still exists in P2.
                    if (_CurPhase == null ||
                        (_SurfaceList[s].TopographySurface != null && _SurfaceList[s].TopographySurface.CreatedPhaseId != null && _SurfaceList[s].TopographySurface.CreatedPhaseId == _CurPhase.Id) ||
                        (_SurfaceList[s].BuildingPad != null && _SurfaceList[s].BuildingPad.CreatedPhaseId != null && _SurfaceList[s].BuildingPad.CreatedPhaseId == _CurPhase.Id))
                    {
                        SurfaceContainerPoints.AddRange(_SurfaceList[s].GetAllVertices());
                    }
                }

                IEnumerable<Eps_Point> uniquePoints = SurfaceContainerPoints.Distinct(new PointEqualityComparer());
                SurfacePoints = uniquePoints.ToList();
            }

            return SurfacePoints;
        }


        #endregion GetSurfacePoints

        #region GetSurfaceContainerListContainingPoint

        /// <summary>
        /// Overload that passes null for both phases.
        /// </summary>
        public static List<TopographySurfaceContainer> GetSurfaceContainerListContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList)
        {
            return GetSurfaceContainerListContainingPoint(_FindPoint, _SurfaceList, null, null);
        }
        public static List<TopographySurfaceContainer> GetSurfaceContainerListContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList, Phase _PhaseCreated)
        {
            return GetSurfaceContainerListContainingPoint(_FindPoint, _SurfaceList, _PhaseCreated, null);
        }
        /// <summary>
        /// Unlike the single-result lookup, every surface is checked and each non-null result is
        /// collected in list order. Returns null rather than an empty list when the list is null or
        /// empty or when nothing matches, so callers test for null before reading Count.
        /// </summary>
        public static List<TopographySurfaceContainer> GetSurfaceContainerListContainingPoint(Eps_Point _FindPoint, List<TopographySurfaceContainer> _SurfaceList, Phase _PhaseCreated, Phase _PhaseDemolished)
        {
            TopographySurfaceContainer Container = null;
            // Created only on the first match, so the null return signals that no surface holds
            // the point.
            List<TopographySurfaceContainer> ContainerList = null;

            if (_SurfaceList != null && _SurfaceList.Count > 0)
            {
                for (int s = 0; s < _SurfaceList.Count; s++)
                {
                    Container = _SurfaceList[s].GetSurfaceContainerContainingPoint(_FindPoint, _PhaseCreated, _PhaseDemolished);
                    if (Container != null)
                    {
                        if (ContainerList == null)
                        {
                            ContainerList = new List<TopographySurfaceContainer>();
                        }

                        ContainerList.Add(Container);
                    }
                }
            }

            return ContainerList;
        }

        #endregion GetSurfaceContainerListContainingPoint

        #region GetIntersections methods

        /// <summary>
        /// Overload that takes every qualifying intersection family, not only those where this
        /// placement is not the primary.
        /// </summary>
        public static void GetIntersections(Document _Document, string _strPlacementId, ref List<FamilyInstance> _SiteFamilyInstanceList, ref List<IntersectionStationContainer> _LeftIntersectionStations, ref List<IntersectionStationContainer> _RightIntersectionStations)
        {
            GetIntersections(_Document, _strPlacementId, false, ref _SiteFamilyInstanceList, ref _LeftIntersectionStations, ref _RightIntersectionStations);
        }
        /// <summary>
        /// Reads generic model family instances whose name contains _strPlacementId and whose type
        /// is marked as an intersection placement. Each one becomes an IntersectionStation, and
        /// stations are grouped into left and right containers keyed by their pair of primary and
        /// secondary placement ids. All three ref lists are replaced with new lists at the start,
        /// so any contents the caller passed in are discarded.
        /// </summary>
        public static void GetIntersections(Document _Document, string _strPlacementId, bool _bOnlyFindSecondaryFamilies, ref List<FamilyInstance> _SiteFamilyInstanceList, ref List<IntersectionStationContainer> _LeftIntersectionStations, ref List<IntersectionStationContainer> _RightIntersectionStations)
        {
            IntersectionStationContainer Container = null;
            IntersectionStation Station = null;
            List<Element> SiteFamilyElements = null;

            FamilyInstance FindFamilyInstance = null;
            Parameter SiteworksIDParameter = null;
            Parameter PrimaryIdParameter = null;
            Parameter SecondaryIdParameter = null;
            Parameter tempParameter = null;

            _LeftIntersectionStations = new List<IntersectionStationContainer>();
            _RightIntersectionStations = new List<IntersectionStationContainer>();
            _SiteFamilyInstanceList = new List<FamilyInstance>();

            // OfClass and OfCategory add filters to this collector, so the query below sees only
            // generic model family instances.
            FilteredElementCollector collector = new FilteredElementCollector(_Document);
            collector
                .OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_GenericModel);
            // The name match is a case-sensitive substring test. For example, an id of "A1" also
            // matches an instance whose name contains "A12".
            var query = from element in collector
                        where element.Name.Contains(_strPlacementId)
                        select element;
            SiteFamilyElements = query.ToList<Element>();

            foreach (Element curElem in SiteFamilyElements)
            {
                FindFamilyInstance = curElem as FamilyInstance;
                if (FindFamilyInstance != null)
                {
                    if (FindFamilyInstance.Symbol != null)
                    {
                        if (FindFamilyInstance.Category != null)
                        {
                            if (FindFamilyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                            {
                                SiteworksIDParameter = FindFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                                if (SiteworksIDParameter != null)
                                {
                                    // The type's id parameter must equal the IntersectionPlacement
                                    // value written as three digits, compared without regard to
                                    // case. For example, a value of 5 would be compared as "005".
                                    if (String.Compare(SiteworksIDParameter.AsString(), System.Convert.ToInt32(IxnelixID.IntersectionPlacement).ToString("000"), true) == 0)
                                    {
                                        // Instances that lack a primary placement id parameter are
                                        // skipped entirely, and they are not added to the instance
                                        // list.
                                        PrimaryIdParameter = FindFamilyInstance.LookupParameter(RevitParameters.PrimaryPlacementIDParameter);
                                        if (PrimaryIdParameter != null)
                                        {
                                            if (_bOnlyFindSecondaryFamilies == false)
                                            {
                                                SecondaryIdParameter = FindFamilyInstance.LookupParameter(RevitParameters.SecondaryPlacementIDParameter);
                                                if (SecondaryIdParameter != null)
                                                {
                                                    // The instance is listed before its station
                                                    // parameters are read, so it is kept even when none
                                                    // of those parameters exists.
                                                    _SiteFamilyInstanceList.Add(FindFamilyInstance);

                                                    Station = new IntersectionStation();

                                                    // Each station parameter is optional; a missing one
                                                    // leaves that field as IntersectionStation's
                                                    // constructor sets it. Yes/No parameters are read as
                                                    // integers, and Convert.ToBoolean maps any nonzero
                                                    // value to true.
                                                    tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.IsStartingParameter);
                                                    if (tempParameter != null)
                                                    {
                                                        Station.StartingIntersection = Convert.ToBoolean(tempParameter.AsInteger());
                                                    }
                                                    tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.RadiusParameter);
                                                    if (tempParameter != null)
                                                    {
                                                        Station.Radius = tempParameter.AsDouble();
                                                    }
                                                    tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.SecondaryStationParameter);
                                                    if (tempParameter != null)
                                                    {
                                                        Station.Station = tempParameter.AsDouble();
                                                    }
                                                    tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.PrimaryStationParameter);
                                                    if (tempParameter != null)
                                                    {
                                                        Station.PrimaryStation = tempParameter.AsDouble();
                                                    }
                                                    tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.IsSecondaryLeftParameter);
                                                    if (tempParameter != null)
                                                    {
                                                        Station.IsLeft = Convert.ToBoolean(tempParameter.AsInteger());
                                                    }
                                                    tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.IsPrimaryLeftParameter);
                                                    if (tempParameter != null)
                                                    {
                                                        Station.IsPrimaryLeft = Convert.ToBoolean(tempParameter.AsInteger());
                                                    }
                                                    tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.TransitioningDistanceParameter);
                                                    if (tempParameter != null)
                                                    {
                                                        Station.TransitioningDistance = tempParameter.AsDouble();
                                                    }

                                                    // Searches linearly for an existing container with
                                                    // the same primary and secondary ids, compared
                                                    // without regard to case. The loop ends with
                                                    // iStationIndex equal to Count only when nothing
                                                    // matched, and that is what triggers a new
                                                    // container. For example, left stations read with
                                                    // ids (P, S) and (p, s) share one container.
                                                    int iStationIndex = 0;
                                                    // IsLeft, read from the secondary-left parameter,
                                                    // chooses the list. Any station whose IsLeft is not
                                                    // true goes to the right list.
                                                    if (Station.IsLeft == true)
                                                    {
                                                        for (; iStationIndex < _LeftIntersectionStations.Count; iStationIndex++)
                                                        {
                                                            if (String.Compare(PrimaryIdParameter.AsString(), _LeftIntersectionStations[iStationIndex].PrimaryPlacementId, true) == 0 &&
                                                                String.Compare(SecondaryIdParameter.AsString(), _LeftIntersectionStations[iStationIndex].SecondaryPlacementId, true) == 0)
                                                            {
                                                                _LeftIntersectionStations[iStationIndex].IntersectionStations.Add(Station);
                                                                break;
                                                            }
                                                        }
                                                        if (iStationIndex == _LeftIntersectionStations.Count)
                                                        {
                                                            // create new station container
                                                            Container = new IntersectionStationContainer();
                                                            // A new container keeps the ids exactly as read from
                                                            // the first instance of its pair.
                                                            Container.PrimaryPlacementId = PrimaryIdParameter.AsString();
                                                            Container.SecondaryPlacementId = SecondaryIdParameter.AsString();
                                                            Container.IntersectionStations.Add(Station);

                                                            _LeftIntersectionStations.Add(Container);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        for (; iStationIndex < _RightIntersectionStations.Count; iStationIndex++)
                                                        {
                                                            if (String.Compare(PrimaryIdParameter.AsString(), _RightIntersectionStations[iStationIndex].PrimaryPlacementId, true) == 0 &&
                                                                String.Compare(SecondaryIdParameter.AsString(), _RightIntersectionStations[iStationIndex].SecondaryPlacementId, true) == 0)
                                                            {
                                                                _RightIntersectionStations[iStationIndex].IntersectionStations.Add(Station);
                                                                break;
                                                            }
                                                        }
                                                        if (iStationIndex == _RightIntersectionStations.Count)
                                                        {
                                                            // create new station container
                                                            Container = new IntersectionStationContainer();
                                                            Container.PrimaryPlacementId = PrimaryIdParameter.AsString();
                                                            Container.SecondaryPlacementId = SecondaryIdParameter.AsString();
                                                            Container.IntersectionStations.Add(Station);

                                                            _RightIntersectionStations.Add(Container);
                                                        }
                                                    }

                                                }
                                            }
                                            else
                                            {
                                                // In secondary-only mode, an instance whose primary
                                                // id equals _strPlacementId, ignoring case, is
                                                // skipped. Only instances where this placement is
                                                // not the primary remain.
                                                if (String.Compare(PrimaryIdParameter.AsString(), _strPlacementId, true) != 0)
                                                {
                                                    SecondaryIdParameter = FindFamilyInstance.LookupParameter(RevitParameters.SecondaryPlacementIDParameter);
                                                    if (SecondaryIdParameter != null)
                                                    {
                                                        _SiteFamilyInstanceList.Add(FindFamilyInstance);

                                                        // From here the station is read and grouped exactly
                                                        // as in the full-mode branch above.
                                                        Station = new IntersectionStation();

                                                        tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.IsStartingParameter);
                                                        if (tempParameter != null)
                                                        {
                                                            Station.StartingIntersection = Convert.ToBoolean(tempParameter.AsInteger());
                                                        }
                                                        tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.RadiusParameter);
                                                        if (tempParameter != null)
                                                        {
                                                            Station.Radius = tempParameter.AsDouble();
                                                        }
                                                        tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.SecondaryStationParameter);
                                                        if (tempParameter != null)
                                                        {
                                                            Station.Station = tempParameter.AsDouble();
                                                        }
                                                        tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.PrimaryStationParameter);
                                                        if (tempParameter != null)
                                                        {
                                                            Station.PrimaryStation = tempParameter.AsDouble();
                                                        }
                                                        tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.IsSecondaryLeftParameter);
                                                        if (tempParameter != null)
                                                        {
                                                            Station.IsLeft = Convert.ToBoolean(tempParameter.AsInteger());
                                                        }
                                                        tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.IsPrimaryLeftParameter);
                                                        if (tempParameter != null)
                                                        {
                                                            Station.IsPrimaryLeft = Convert.ToBoolean(tempParameter.AsInteger());
                                                        }
                                                        tempParameter = FindFamilyInstance.LookupParameter(RevitParameters.TransitioningDistanceParameter);
                                                        if (tempParameter != null)
                                                        {
                                                            Station.TransitioningDistance = tempParameter.AsDouble();
                                                        }

                                                        int iStationIndex = 0;
                                                        if (Station.IsLeft == true)
                                                        {
                                                            for (; iStationIndex < _LeftIntersectionStations.Count; iStationIndex++)
                                                            {
                                                                if (String.Compare(PrimaryIdParameter.AsString(), _LeftIntersectionStations[iStationIndex].PrimaryPlacementId, true) == 0 &&
                                                                    String.Compare(SecondaryIdParameter.AsString(), _LeftIntersectionStations[iStationIndex].SecondaryPlacementId, true) == 0)
                                                                {
                                                                    _LeftIntersectionStations[iStationIndex].IntersectionStations.Add(Station);
                                                                    break;
                                                                }
                                                            }
                                                            if (iStationIndex == _LeftIntersectionStations.Count)
                                                            {
                                                                // create new station container
                                                                Container = new IntersectionStationContainer();
                                                                Container.PrimaryPlacementId = PrimaryIdParameter.AsString();
                                                                Container.SecondaryPlacementId = SecondaryIdParameter.AsString();
                                                                Container.IntersectionStations.Add(Station);

                                                                _LeftIntersectionStations.Add(Container);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            for (; iStationIndex < _RightIntersectionStations.Count; iStationIndex++)
                                                            {
                                                                if (String.Compare(PrimaryIdParameter.AsString(), _RightIntersectionStations[iStationIndex].PrimaryPlacementId, true) == 0 &&
                                                                    String.Compare(SecondaryIdParameter.AsString(), _RightIntersectionStations[iStationIndex].SecondaryPlacementId, true) == 0)
                                                                {
                                                                    _RightIntersectionStations[iStationIndex].IntersectionStations.Add(Station);
                                                                    break;
                                                                }
                                                            }
                                                            if (iStationIndex == _RightIntersectionStations.Count)
                                                            {
                                                                // create new station container
                                                                Container = new IntersectionStationContainer();
                                                                Container.PrimaryPlacementId = PrimaryIdParameter.AsString();
                                                                Container.SecondaryPlacementId = SecondaryIdParameter.AsString();
                                                                Container.IntersectionStations.Add(Station);

                                                                _RightIntersectionStations.Add(Container);
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Both lists are sorted with the same comparer once every instance has been read. The
            // lists are never null at this point, so the checks only skip empty lists.
            IntersectionStationContainerComparer comparer = new IntersectionStationContainerComparer(true);
            if (_LeftIntersectionStations != null && _LeftIntersectionStations.Count > 0)
            {
                _LeftIntersectionStations.Sort(comparer);
            }
            if (_RightIntersectionStations != null && _RightIntersectionStations.Count > 0)
            {
                _RightIntersectionStations.Sort(comparer);
            }
        }

        #endregion GetIntersections methods


        #region Updaters methods
	        /// <summary>
	        /// Calls UpdateGenericModelElementList by reflection on IXNELIX.ExternalApplication in an
	        /// already loaded assembly: the companion's, which is built into this one (no separate
	        /// IXNELIXWrapper file is found in the program folder). The arguments are the old id, the
	        /// new id and the document, in that order.
	        /// </summary>
	        public static void InvokeUpdaters(string strOldSurfaceId, string strNewSurfaceId, Document _Document)
	        {
		        string strCurrentPath = string.Empty;
		        // Only the file name of the assembly that defines IXNELIX.ExternalApplication is
		        // kept. It is used below to pick that assembly out from the loaded ones.
		        string exportFilePath = Path.GetFileName(typeof(IXNELIX.ExternalApplication).Assembly.Location);

		        // Nothing is invoked unless the registry helper yields a non-empty program path.
		        ApplicationUtility.RegistryPaths.GetProgramPath(string.Empty, ref strCurrentPath);
		        if (!string.IsNullOrEmpty(strCurrentPath))
		        {
			        DirectoryInfo d = new DirectoryInfo(strCurrentPath);
			        FileInfo[] Files = d.GetFiles("*.dll");
			        foreach (FileInfo file in Files)
			        {
				        if (file.Name.Contains("IXNELIXWrapper"))
				        { }
			        }

			        if (!string.IsNullOrEmpty(exportFilePath))
			        {
				        // A loaded assembly counts as a match when the file name contains its
				        // simple name. For example, a file named "Tools.dll" matches an assembly
				        // named "Tools".
				        Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				        foreach (Assembly assembly in assemblies)
				        {
					        if (exportFilePath.Contains(assembly.GetName().Name))
					        {
						        // In each matching assembly, the type is looked up by its full
						        // name and the public method by its name alone.
						        Type type = assembly.GetType("IXNELIX.ExternalApplication");
						        MethodInfo method = type.GetMethod("UpdateGenericModelElementList");
						        if (method != null)
						        {
							        // CreateInstance builds a new object with the parameterless
							        // constructor, and the method is invoked on that object. Every
							        // matching assembly gets its own call.
							        method.Invoke(assembly.CreateInstance("IXNELIX.ExternalApplication"), new object[] {strOldSurfaceId, strNewSurfaceId, _Document});
						        }
					        }
				        }
			        }
		        }
	        }
	        #endregion Updaters methods
    }
}
