/*
 * Gives callers two shorter ways to rebuild the proposed topography surface, plus a helper that
 * checks whether a list holds an IsEqual match. Each overload creates locals for the by-reference
 * arguments its own signature lacks. It then forwards every argument it received, in the same
 * order, to the fuller RebuildProposedTopographySurface and returns that call's result. Only
 * _TopoPointList, and in the second overload _CrownPointList, carry results back to the caller.
 * Whatever the full method writes into the other locals is dropped when the overload returns.
 */
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Analysis;

using Autodesk.Revit.Attributes;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        #region utility methods
        /// <summary>
        /// Checks membership with IsEqual rather than List.Contains, so a match follows whatever
        /// IsEqual compares. It stops at the first match, gives false for an empty list, and throws
        /// at the foreach if containers is null.
        /// </summary>
        private static bool hasContainer(List<IntersectionContainer> containers, IntersectionContainer container)
        {
            foreach (IntersectionContainer c in containers)
            {
                if (c.IsEqual(container))
                    return true;
            }

            return false;
        }

        #endregion
        public static bool RebuildProposedTopographySurface(Document _Document, SitePlacementSettings _PlacementSettings, double _dArcPointInterval, Eps_Leg _CurrentLeg, TopographySurfaceContainer _ProposedSurface, List<Element> _ElementList, bool _bDrawForm, List<Eps_Leg> _ParkingLotBreaklineList, List<Element> _ParkingLotBreaklineElementList, List<double> _dParkingLotBreaklineLinearPointIntervals, List<IntersectionStationContainer> _LeftIntersectionStations, List<IntersectionStationContainer> _CenterIntersectionStations, List<IntersectionStationContainer> _RightIntersectionStations, List<IntersectionContainer> _IntersectionContainers, ref List<Eps_Point> _TopoPointList)
        {
            // added local reference variable for overload
            TopographySurfaceContainer oProposedTopographySurface = null;
            // Passed to the full method in a separate by-reference slot from oCrownPointList.
            // Starting it as null leaves it to the full method to decide whether to fill it.
            List<Eps_Point> CrownPointList = null;
            // A fresh empty list fills the crown-point-list slot, so the full method gets a
            // non-null list to write into. Its contents are lost once this overload returns.
            List<Eps_Point> oCrownPointList = new List<Eps_Point>();
            List<FamilyInstance> oExistingRoadFamilyInstances = null;

            // The ref arguments must keep this order, because the full method's signature tells
            // apart the two crown point lists and the two surface and family-instance outputs only
            // by position.
            return TopographySurfaceManagement.RebuildProposedTopographySurface(_Document,
                _PlacementSettings, _dArcPointInterval, _CurrentLeg, _ProposedSurface,
                _ElementList, _bDrawForm, _ParkingLotBreaklineList,
                _ParkingLotBreaklineElementList, _dParkingLotBreaklineLinearPointIntervals,
                _LeftIntersectionStations, _CenterIntersectionStations,
                _RightIntersectionStations, _IntersectionContainers,
                ref _TopoPointList, ref oCrownPointList, ref oProposedTopographySurface, 
                ref CrownPointList, ref oExistingRoadFamilyInstances);
        }

        public static bool RebuildProposedTopographySurface(Document _Document,
            SitePlacementSettings _PlacementSettings, double _dArcPointInterval,
            Eps_Leg _CurrentLeg, TopographySurfaceContainer _ProposedSurface,
            List<Element> _ElementList, bool _bDrawForm, List<Eps_Leg> _ParkingLotBreaklineList,
            List<Element> _ParkingLotBreaklineElementList, List<double> _dParkingLotBreaklineLinearPointIntervals,
            List<IntersectionStationContainer> _LeftIntersectionStations, 
            List<IntersectionStationContainer> _CenterIntersectionStations,
            List<IntersectionStationContainer> _RightIntersectionStations,
            List<IntersectionContainer> _IntersectionContainers, ref List<Eps_Point> _TopoPointList, 
            ref List<Eps_Point> _CrownPointList)
        {
            // added local reference variable for overload
            TopographySurfaceContainer oProposedTopographySurface = null;
            // Unlike the first overload, no fresh crown point list is made here. The caller's
            // _CrownPointList goes straight through, so points the full method adds reach the
            // caller.
            List<Eps_Point> CrownPointList = null;
            List<FamilyInstance> oExistingRoadFamilyInstances = null;

            // Only the trailing ref locals differ from the first overload; the result is returned
            // unchanged.
            return TopographySurfaceManagement.RebuildProposedTopographySurface(_Document,
                _PlacementSettings, _dArcPointInterval, _CurrentLeg, _ProposedSurface,
                _ElementList, _bDrawForm, _ParkingLotBreaklineList,
                _ParkingLotBreaklineElementList, _dParkingLotBreaklineLinearPointIntervals,
                _LeftIntersectionStations, _CenterIntersectionStations,
                _RightIntersectionStations, _IntersectionContainers,
                ref _TopoPointList, ref _CrownPointList,
                ref oProposedTopographySurface, ref CrownPointList, ref oExistingRoadFamilyInstances);
        }
    }
}
