/*
 * Rebuilds the proposed topography around one placed site component. It reads the component type's
 * parameters into offset widths, side slopes and edge elevations, splits the placement leg at
 * centre intersection stations, applies elevations to it, and builds the point set for the new
 * surface. When a site component is being modified, it also checks that the component's outline
 * stays on the proposed surface and off building pads. In that case it then creates the loft form,
 * any curb island or parking-lot sub-surface, and the placed family instances. Results return
 * through the ref parameters and by writing to `_PlacementSettings`, which is read and updated
 * throughout.
 */
using System;
using System.Linq;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        /// <summary>
        /// Returns false in three cases: after an error message when the outline leaves the
        /// proposed surface, after an error message when the outline enters a building pad, or when
        /// a loft form returns an empty ID. Every other path returns true. `_TopoPointList` is both
        /// input and output. If it arrives empty, a bounding rectangle of four points is seeded. If
        /// it arrives filled, points inside the newly generated boundaries are dropped and the rest
        /// are kept. On return it holds the new points plus the surviving old ones, with duplicates
        /// removed.
        /// </summary>
        public static bool RebuildProposedTopographySurface(Autodesk.Revit.DB.Document _Document, SitePlacementSettings _PlacementSettings, double _dArcPointInterval, Eps_Leg _CurrentLeg, TopographySurfaceContainer _ProposedSurface, System.Collections.Generic.List<Autodesk.Revit.DB.Element> _ElementList, bool _bModifiedSiteComponent, System.Collections.Generic.List<Eps_Leg> _ParkingLotBreaklineList, System.Collections.Generic.List<Autodesk.Revit.DB.Element> _ParkingLotBreaklineElementList, System.Collections.Generic.List<double> _dParkingLotBreaklineLinearPointIntervals, System.Collections.Generic.List<IntersectionStationContainer> _LeftIntersectionStations, System.Collections.Generic.List<IntersectionStationContainer> _CenterIntersectionStations, System.Collections.Generic.List<IntersectionStationContainer> _RightIntersectionStations, System.Collections.Generic.List<IntersectionContainer> _IntersectionContainers, ref System.Collections.Generic.List<Eps_Point> _TopoPointList, ref System.Collections.Generic.List<Eps_Point> _CrownPointList, ref TopographySurfaceContainer _ParkingLotSurface, ref System.Collections.Generic.List<Eps_Point> _ParkingLotTopoPointList, ref System.Collections.Generic.List<Autodesk.Revit.DB.FamilyInstance> _FamilyInstanceList)
        {
            // Accumulates every point of the rebuilt surface: generated component points first,
            // then parking-lot breakline points, then the surviving existing topo points. It is
            // deduplicated at the end and handed back as `_TopoPointList`.
            System.Collections.Generic.List<Eps_Point> ixteRelList = new System.Collections.Generic.List<Eps_Point>();
            // These arrays describe the outline built for the modified-component check. They are
            // filled only when a sample of that outline falls outside every surface container.
            int PlotLineNum = 0;
            int PlotArcNum = 0;
            Eps_Line[] PlotLineArray = null;
            Eps_Arc[] PlotArcArray = null;
            int[] PlotDirectionArray = null;
            Eps_Leg currentLegInside = null;
            Eps_Leg currentLegOutside = null;
            Eps_Leg currentLegBreakLine = null;
            // Filled by `FindOffsetLegWrappers` from the intersection stations and offset widths,
            // then passed to `GetToposurfacePoints`.
            System.Collections.Generic.List<OffsetLegWrapper> OffsetLegWrapperList = new System.Collections.Generic.List<OffsetLegWrapper>();
            Autodesk.Revit.DB.Parameter pm = null;
            int nPlotLines = 0;
            int nPlotArcs = 0;
            // Line/arc form of the split and elevated placement leg. It feeds the min/max extent,
            // the maximum height scan and `GetToposurfacePoints`. It is filled only for locate
            // types other than `FeatureLine` and `PointWipeout`.
            Eps_Line[] Plot_LineArray = null;
            Eps_Arc[] Plot_ArcArray = null;
            int[] PlotDir_Array = null;
            // `bFromHeight` and `bFromElevation` choose how `dElevation` or the building pad
            // elevation is applied when the leg is converted and elevated. The retaining wall and
            // curb cases set them; all other types leave both false.
            bool bFromHeight = false;
            bool bFromElevation = false;
            double dElevation = 0.0D;
            double dBuildingPadElevation = 0.0D;
            double dRetainingWallHeight = 0.0D;
            // Defaults used when the type or a parameter is missing: side slope widths of 3, a
            // linear breakline spacing of 15, and a curve increment of 3 degrees.
            double InsideWidth = 3.0D;
            double OutsideWidth = 3.0D;
            double BreaklineFrequency = 15.0D;
            double OffsetPointFrequency = 3.0D;
            double LeftSlopeOffsetWidth = 0.0D;
            double RightSlopeOffsetWidth = 0.0D;
            double dGutterWidth = 0.0D;
            double dAddPavementDepth = 0.0D;
            double dBoulevardWidth = 0.0D;
            double dPavementDepth = 0.0D;
            bool bGutterExists = false;
            bool bCreateInnerConstraint = false;
            double LeftInnerElevation = 0.0D;
            double RightInnerElevation = 0.0D;
            double LeftOutterElevation = 0.0D;
            double RightOutterElevation = 0.0D;
            double dSideWalkSlope = 0.0D;
            // Snapshot of the leg as passed in, before the parking-lot offset and the station
            // split replace `_CurrentLeg`. `FindOffsetLegWrappers` receives both this original and
            // the modified leg.
            Eps_Leg PlotLeg = Eps_Leg.CopyLeg(_CurrentLeg);
            // With no type assigned, the whole parameter switch and the increment lookups are
            // skipped. Every default above then stands, and `ProjectInnerSlopes` keeps whatever
            // value the settings already hold.
            if (_PlacementSettings.Type != null)
            {
                switch (_PlacementSettings.LocateType)
                {
                    case IxnelixID.SoftTerrain:
                        {
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SoftTerrainCutSlopeParameter);
                            if (pm != null)
                            {
                                // Slope parameters are stored as a rise ratio and turned into
                                // horizontal run per unit of height by taking the reciprocal. For
                                // example, a cut slope of 0.5 gives `InsideWidth` 2. The same
                                // conversion is used for every cut and fill slope below.
                                InsideWidth = 1.0D / pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SoftTerrainFillSlopeParameter);
                            if (pm != null)
                            {
                                OutsideWidth = 1.0D / pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SoftTerrainLeftOffsetWidthParameter);
                            if (pm != null)
                            {
                                LeftSlopeOffsetWidth = pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SoftTerrainRightOffsetWidthParameter);
                            if (pm != null)
                            {
                                RightSlopeOffsetWidth = pm.AsDouble();
                            }
                            break;
                        }
                    case IxnelixID.Sidewalk:
                        {
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SideWalkCutSlopeParameter);
                            if (pm != null)
                            {
                                InsideWidth = 1.0D / pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SideWalkFillSlopeParameter);
                            if (pm != null)
                            {
                                OutsideWidth = 1.0D / pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SideWalkWidthParameter);
                            if (pm != null)
                            {
                                double dWidth = pm.AsDouble();
                                // The sidewalk is centred on the leg, so the total width is split
                                // evenly. A width of 6 gives offsets of 3 on each side.
                                LeftSlopeOffsetWidth = dWidth / 2.0D;
                                RightSlopeOffsetWidth = dWidth / 2.0D;
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.SideWalkPavementDepthParameter);
                            if (pm != null)
                            {
                                // Depths are kept negative, below the leg elevation. A pavement
                                // depth of 0.5 is stored as -0.5.
                                dPavementDepth = -(pm.AsDouble());
                            }
                            break;
                        }
                    case IxnelixID.Street:
                        {
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetCutSlopeParameter);
                            if (pm != null)
                            {
                                InsideWidth = 1.0D / pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetFillSlopeParameter);
                            if (pm != null)
                            {
                                OutsideWidth = 1.0D / pm.AsDouble();
                            }
                            double dLaneWidth = 0.0D;
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetLaneWidthParameter);
                            if (pm != null)
                            {
                                dLaneWidth = pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetNumberOfLanesParameter);
                            if (pm != null)
                            {
                                // `dLaneWidth` is a double, so the division is not integer
                                // division. With lanes 12 wide and 2 lanes, each side gets 12. If
                                // the lane-width parameter is missing, `dLaneWidth` stays 0 and
                                // both offsets become 0.
                                LeftSlopeOffsetWidth = dLaneWidth * pm.AsInteger() / 2.0D;
                                RightSlopeOffsetWidth = dLaneWidth * pm.AsInteger() / 2.0D;
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetCrossSlopeParameter);
                            if (pm != null)
                            {
                                // The cross slope drops the inner edge below the crown over the
                                // lane offsets only, because gutter, curb and boulevard widths are
                                // added afterwards. With 12 per side and slope 0.02, each inner
                                // elevation is -0.24, and so is `dSideWalkSlope`, which uses the
                                // average of the two offsets.
                                LeftInnerElevation = -LeftSlopeOffsetWidth * pm.AsDouble();
                                RightInnerElevation = -RightSlopeOffsetWidth * pm.AsDouble();
                                dSideWalkSlope = -((LeftSlopeOffsetWidth + RightSlopeOffsetWidth) / 2.0D) * pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbDisplayParameter);
                            // Only a nonzero curb display value widens the street by gutter and
                            // curb. It also lifts the inner elevations by the curb height less the
                            // gutter's fall and sets the outer elevations to the curb height.
                            if (pm != null && Convert.ToInt32(pm.AsInteger()) != 0)
                            {
                                double dStreetGutterWidth = 0.0D;
                                double dGutterSlope2 = 0.0D;
                                double dCurbHeight = 0.0D;
                                pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetGutterWidthParameter);
                                if (pm != null)
                                {
                                    dStreetGutterWidth = pm.AsDouble();
                                    LeftSlopeOffsetWidth += dStreetGutterWidth;
                                    RightSlopeOffsetWidth += dStreetGutterWidth;
                                    dGutterWidth = dStreetGutterWidth;
                                }
                                pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbWidthParameter);
                                if (pm != null)
                                {
                                    LeftSlopeOffsetWidth += pm.AsDouble();
                                    RightSlopeOffsetWidth += pm.AsDouble();
                                    // `dGutterWidth` ends as gutter plus curb width, and then plus
                                    // the boulevard width below. `FindOffsetLegWrappers` receives
                                    // it as the band outside the lanes.
                                    dGutterWidth += pm.AsDouble();
                                }
                                pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbHeightParameter);
                                if (pm != null)
                                {
                                    dCurbHeight = pm.AsDouble();
                                }
                                pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetGutterSlopeParameter);
                                if (pm != null)
                                {
                                    dGutterSlope2 = pm.AsDouble();
                                }
                                // Example: curb height 0.5, gutter width 1.5 and gutter slope 0.04
                                // add 0.5 - 0.06 = 0.44. That turns the earlier -0.24 inner
                                // elevation into 0.20.
                                LeftInnerElevation += dCurbHeight - (dStreetGutterWidth * dGutterSlope2);
                                RightInnerElevation += dCurbHeight - (dStreetGutterWidth * dGutterSlope2);
                                LeftOutterElevation = dCurbHeight;
                                RightOutterElevation = dCurbHeight;
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetPavementDepthParameter);
                            if (pm != null)
                            {
                                dPavementDepth = -(pm.AsDouble());
                            }
                            // The boulevard is added whether or not a curb is displayed.
                            // `bGutterExists` is likewise set for every street.
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetBoulevardWidthParameter);
                            if (pm != null)
                            {
                                dBoulevardWidth = pm.AsDouble();
                                LeftSlopeOffsetWidth += dBoulevardWidth;
                                RightSlopeOffsetWidth += dBoulevardWidth;
                                dGutterWidth += dBoulevardWidth;
                            }
                            bGutterExists = true;
                            break;
                        }
                    case IxnelixID.RetainingWall:
                        {
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallCutSlopeParameter);
                            if (pm != null)
                            {
                                InsideWidth = 1.0D / pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallFillSlopeParameter);
                            if (pm != null)
                            {
                                OutsideWidth = 1.0D / pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallWidthParameter);
                            if (pm != null)
                            {
                                double dWidth = pm.AsDouble();
                                LeftSlopeOffsetWidth = dWidth / 2.0D;
                                RightSlopeOffsetWidth = dWidth / 2.0D;
                            }
                            bool bProjectSlopesInside = false;
                            double RWHeight = 0.0D;
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallSlopeProjectionParameter);
                            if (pm != null)
                            {
                                // A projection value of 1 projects slopes inside. Any other value,
                                // or a missing parameter, leaves them outside.
                                if (pm.AsInteger() == 1)
                                {
                                    bProjectSlopesInside = true;
                                }
                                else
                                {
                                    bProjectSlopesInside = false;
                                }
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallHeightParameter);
                            if (pm != null)
                            {
                                RWHeight = pm.AsDouble();
                            }
                            // With a relative elevation, the entered elevation is the exposed wall
                            // height. Example: wall height 10 and elevation 4 give a pavement
                            // depth of -6 and a form height of 4. With an absolute elevation, the
                            // leg is placed at the elevation less the wall height. Example:
                            // elevation 110 and height 10 give a pad elevation of 100 and a form
                            // height of 10.
                            if (_PlacementSettings.IsRelativeElevation)
                            {
                                dPavementDepth = -(RWHeight - _PlacementSettings.Elevation);
                                bFromHeight = true;
                                bFromElevation = false;
                                dRetainingWallHeight = _PlacementSettings.Elevation;
                            }
                            else
                            {
                                dElevation = _PlacementSettings.Elevation - RWHeight;
                                bFromHeight = false;
                                bFromElevation = true;
                                dRetainingWallHeight = RWHeight;
                                dBuildingPadElevation = dElevation;
                            }
                            // `ProjectInnerSlopes` records which side the slopes project toward: 3
                            // for right, 2 for left, 4 for no inner projection. That side's inner
                            // elevation is raised to the wall height, using the relative elevation
                            // or `RWHeight` depending on the mode.
                            if (bProjectSlopesInside)
                            {
                                if (_PlacementSettings.UseRightSide == true)
                                {
                                    if (_PlacementSettings.IsRelativeElevation)
                                    {
                                        RightInnerElevation = _PlacementSettings.Elevation;
                                    }
                                    else
                                    {
                                        RightInnerElevation = RWHeight;
                                    }
                                    _PlacementSettings.ProjectInnerSlopes = 3;
                                }
                                else
                                {
                                    if (_PlacementSettings.IsRelativeElevation)
                                    {
                                        LeftInnerElevation = _PlacementSettings.Elevation;
                                    }
                                    else
                                    {
                                        LeftInnerElevation = RWHeight;
                                    }
                                    _PlacementSettings.ProjectInnerSlopes = 2;
                                }
                            }
                            else
                            {
                                _PlacementSettings.ProjectInnerSlopes = 4;
                            }
                            if (_PlacementSettings.IsRelativeElevation == false)
                            {
                                bCreateInnerConstraint = true;
                            }
                            else
                            {
                                bCreateInnerConstraint = false;
                            }
                            // The outer edges copy the inner elevations after projection, so only
                            // the projected side differs from 0.
                            LeftOutterElevation = LeftInnerElevation;
                            RightOutterElevation = RightInnerElevation;
                            break;
                        }
                    case IxnelixID.Curb:
                        {
                            double dCurbWidth = 0.0D;
                            dAddPavementDepth = 0.0D;
                            double dCurbGutterWidth = 0.0D;
                            double dCurbHeight = 0.0D;
                            double dCurbGutterSlope = 0.0D;
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetGutterWidthParameter);
                            if (pm != null)
                            {
                                dCurbGutterWidth = pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbWidthParameter);
                            if (pm != null)
                            {
                                dCurbWidth = pm.AsDouble();
                            }
                            // A curb has width on one side only. The chosen side gets gutter plus
                            // curb width, and the other side gets 0.
                            if (_PlacementSettings.UseRightSide == true)
                            {
                                RightSlopeOffsetWidth = dCurbGutterWidth + dCurbWidth;
                                LeftSlopeOffsetWidth = 0.0D;
                            }
                            else
                            {
                                LeftSlopeOffsetWidth = dCurbGutterWidth + dCurbWidth;
                                RightSlopeOffsetWidth = 0.0D;
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbHeightParameter);
                            if (pm != null)
                            {
                                dCurbHeight = pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.CurbGutterHeightParameter);
                            if (pm != null)
                            {
                                dAddPavementDepth = pm.AsDouble();
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.StreetGutterSlopeParameter);
                            if (pm != null)
                            {
                                dCurbGutterSlope = pm.AsDouble();
                            }
                            // The side with zero width receives the sloped outer elevation.
                            // Example: gutter height 0.25, curb plus gutter width 2 and slope 0.04
                            // give 0.33 on that side and 0.25 on the curb side. If both widths are
                            // 0, the first branch runs.
                            if (RightSlopeOffsetWidth == 0.0D)
                            {
                                RightOutterElevation = dAddPavementDepth + ((dCurbWidth + dCurbGutterWidth) * dCurbGutterSlope);
                                LeftOutterElevation = dAddPavementDepth;
                            }
                            else if (LeftSlopeOffsetWidth == 0.0D)
                            {
                                LeftOutterElevation = dAddPavementDepth + ((dCurbWidth + dCurbGutterWidth) * dCurbGutterSlope);
                                RightOutterElevation = dAddPavementDepth;
                            }
                            bFromHeight = true;
                            bFromElevation = false;
                            // Stored on the class, not in a local, so the value outlives this
                            // call. `dElevation` takes its negative and is applied from height
                            // when the leg is converted to arrays.
                            m_dCurbElevation = dCurbHeight - (dCurbGutterWidth * dCurbGutterSlope);
                            dElevation = -m_dCurbElevation;
                            _PlacementSettings.ProjectInnerSlopes = 5;
                            break;
                        }
                    case IxnelixID.ParkingLot:
                        {
                            // Offsets the leg by 0.02 on each side and keeps the longer copy as
                            // the working leg. After the component is built, the later parking-lot
                            // branch offsets again and keeps the shorter copy.
                            currentLegOutside = new Eps_Leg();
                            RevitGeometry.OffsetLegList(_CurrentLeg, 0.02D, 1, ref currentLegOutside, true);
                            currentLegInside = new Eps_Leg();
                            RevitGeometry.OffsetLegList(_CurrentLeg, 0.02D, 2, ref currentLegInside, true);
                            if (RevitGeometry.eplGeoE_CalcLegListLength(currentLegInside) > RevitGeometry.eplGeoE_CalcLegListLength(currentLegOutside))
                            {
                                _CurrentLeg = currentLegInside;
                            }
                            else
                            {
                                _CurrentLeg = currentLegOutside;
                            }
                            pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.ParkingLotPavementDepthParameter);
                            if (pm != null)
                            {
                                LeftOutterElevation = pm.AsDouble();
                                RightOutterElevation = pm.AsDouble();
                            }
                            // Near-zero side slope widths keep the parking lot's graded edges
                            // tight to its outline. `ProjectInnerSlopes` 1 also makes the later
                            // removal step clear the old points inside the leg itself.
                            InsideWidth = 0.01D;
                            OutsideWidth = 0.01D;
                            bCreateInnerConstraint = true;
                            _PlacementSettings.ProjectInnerSlopes = 1;
                            break;
                        }
                }
                pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.LinearIncrementParameter);
                if (pm != null)
                {
                    BreaklineFrequency = pm.AsDouble();
                }
                // `RevitDefines.LT` sets the floor of the linear point spacing. Smaller parameter
                // values are raised to 0.0833333. The feature-line path applies the same floor to
                // its own interval.
                if (RevitDefines.LT(BreaklineFrequency, 0.0833333D))
                {
                    BreaklineFrequency = 0.0833333D;
                }
                pm = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.CurveIncrementParameter);
                if (pm != null)
                {
                    // The curve increment parameter is an angle in radians. It is normalized and
                    // converted to degrees, with a floor of 1 degree.
                    OffsetPointFrequency = RevitGeometry.RadiansToDecimalDegrees(EPShared.eplGeoE_NormalizeRadians(pm.AsDouble()));
                }
                if (RevitDefines.LT(OffsetPointFrequency, 1.0D))
                {
                    OffsetPointFrequency = 1.0D;
                }
            }
            // Stations where the leg is split, and the points found at them. Elevations at these
            // points are later left out of the beginning and ending elevation lists. Only points
            // that `GetIntersectionStationPoint` resolves to non-null are kept.
            System.Collections.Generic.List<double> additionalStationList = new System.Collections.Generic.List<double>();
            System.Collections.Generic.List<Eps_Point> emptyPointList = new System.Collections.Generic.List<Eps_Point>();
            Eps_Point tempPoint = null;
            if (_CenterIntersectionStations != null && _CenterIntersectionStations.Count > 0)
            {
                for (int i = 0; i < _CenterIntersectionStations.Count; i++)
                {
                    for (int j = 0; j < _CenterIntersectionStations[i].IntersectionStations.Count; j++)
                    {
                        additionalStationList.Add(_CenterIntersectionStations[i].IntersectionStations[j].Station);
                        tempPoint = TopographySurfaceManagement.GetIntersectionStationPoint(_CenterIntersectionStations, i, j, false);
                        if (tempPoint != null)
                        {
                            emptyPointList.Add(tempPoint);
                        }
                    }
                }
            }
            // Splitting at every centre station puts a leg vertex at each intersection, so later
            // per-segment work starts and ends there. With no centre stations the list is empty.
            _CurrentLeg = _CurrentLeg.SplitLegAtStations(additionalStationList);
            if (_PlacementSettings.LocateType != IxnelixID.FeatureLine && _PlacementSettings.LocateType != IxnelixID.PointWipeout)
            {
                // Feature lines and point wipeouts are not converted. Their plot arrays stay null
                // and `GetToposurfacePoints` is not called for them.
                _CurrentLeg.ConvertLegToLineArcArrays(ref Plot_LineArray, ref nPlotLines, ref Plot_ArcArray, ref nPlotArcs, ref PlotDir_Array, null, bFromHeight, bFromElevation, dElevation, true, emptyPointList);
            }
            else if (_PlacementSettings.LocateType == IxnelixID.FeatureLine)
            {
                // A feature line's spacing comes from the placement settings, not from the type
                // parameter, and uses the same 0.0833333 floor.
                BreaklineFrequency = _PlacementSettings.LinearPointInterval;
                if (RevitDefines.LT(BreaklineFrequency, 0.0833333D))
                {
                    BreaklineFrequency = 0.0833333D;
                }
            }
            // Only a retaining wall passes its building pad elevation, which is nonzero only in
            // absolute-elevation mode. Every other type elevates the leg with 0.
            double dModifiedBuildingPadElevation = 0.0D;
            if (_PlacementSettings.LocateType == IxnelixID.RetainingWall)
            {
                dModifiedBuildingPadElevation = dBuildingPadElevation;
            }
            else
            {
                dModifiedBuildingPadElevation = 0.0D;
            }
            _CurrentLeg = _CurrentLeg.ApplyElevationsToLeg(null, bFromHeight, bFromElevation, dModifiedBuildingPadElevation, emptyPointList);
            System.Collections.Generic.List<IntersectionContainer> additionalControlPoints = new System.Collections.Generic.List<IntersectionContainer>();
            TopographySurfaceManagement.FindOffsetLegWrappers(PlotLeg, _CurrentLeg, _LeftIntersectionStations, _CenterIntersectionStations, _RightIntersectionStations, _PlacementSettings.LocateType, LeftSlopeOffsetWidth, RightSlopeOffsetWidth, dGutterWidth, dPavementDepth, dSideWalkSlope, ref OffsetLegWrapperList, ref additionalControlPoints);
            // Control points found by `FindOffsetLegWrappers` are merged only when `hasContainer`
            // finds no match. The list is then sorted with the comparer so later form builders see
            // the intersections in order.
            foreach (IntersectionContainer item in additionalControlPoints)
            {
                if (!hasContainer(_IntersectionContainers, item))
                {
                    _IntersectionContainers.Add(item);
                }
            }
            IntersectionContainerComparer comp = new IntersectionContainerComparer(true);
            if (_IntersectionContainers != null && _IntersectionContainers.Count > 0)
            {
                _IntersectionContainers.Sort(comp);
            }
            // The checks, form creation and instance placement below run only when an existing
            // site component is being modified. Plain rebuilds skip straight to point generation.
            if (_bModifiedSiteComponent)
            {
                // With no offset on either side, the outline is the leg itself. Otherwise it is
                // chained from four parts: the reversed right offset, a line between the two
                // offsets' end points, the left offset, and a line between their start points.
                // Each append goes onto the chain's current `Last`.
                if (RevitDefines.EQ(RightSlopeOffsetWidth + LeftSlopeOffsetWidth, 0.0D))
                {
                    currentLegBreakLine = Eps_Leg.CopyLeg(_CurrentLeg);
                }
                else
                {
                    currentLegOutside = new Eps_Leg();
                    RevitGeometry.OffsetLegList(_CurrentLeg, RightSlopeOffsetWidth, 1, ref currentLegOutside, true);
                    currentLegInside = new Eps_Leg();
                    RevitGeometry.OffsetLegList(_CurrentLeg, LeftSlopeOffsetWidth, 2, ref currentLegInside, true);
                    currentLegBreakLine = Eps_Leg.CopyLeg(currentLegOutside.Reverse());
                    Eps_Leg closeLeg = new Eps_Leg();
                    closeLeg.Line = new Eps_Line();
                    closeLeg.Line.StartPnt = currentLegOutside.LegEndPnt;
                    closeLeg.Line.EndPnt = currentLegInside.LegEndPnt;
                    currentLegBreakLine.Last.Next = Eps_Leg.SingleLeg(closeLeg);
                    currentLegBreakLine.Last.Next = Eps_Leg.CopyLeg(currentLegInside);
                    closeLeg = new Eps_Leg();
                    closeLeg.Line = new Eps_Line();
                    closeLeg.Line.StartPnt = currentLegInside.LegStartPnt;
                    closeLeg.Line.EndPnt = currentLegOutside.LegStartPnt;
                    currentLegBreakLine.Last.Next = Eps_Leg.SingleLeg(closeLeg);
                }
                if (currentLegBreakLine != null)
                {
                    TopographySurfaceContainer tempContainer = null;
                    System.Collections.Generic.List<Eps_Point> testPointList = new System.Collections.Generic.List<Eps_Point>();
                    // Samples the outline every 1 unit. A sample outside every surface container
                    // triggers a full containment test of the outline against the proposed surface
                    // boundary. This test repeats for each such sample. A sample inside a building
                    // pad fails at once.
                    testPointList = currentLegBreakLine.GetPointsAtIntervals(1.0D, 1.0D);
                    for (int mm = 0; mm < testPointList.Count; mm++)
                    {
                        tempContainer = _ProposedSurface.GetSurfaceContainerContainingPoint(testPointList[mm]);
                        if (tempContainer == null)
                        {
                            currentLegBreakLine.ConvertLegToLineArcArrays(ref PlotLineArray, ref PlotLineNum, ref PlotArcArray, ref PlotArcNum, ref PlotDirectionArray, false);
                            int nBoundaryLineCount = 0;
                            int nBoundaryArcCount = 0;
                            Eps_Line[] BoundaryLineList = null;
                            Eps_Arc[] BoundaryArcList = null;
                            int[] BoundaryDirList = null;
                            if (_ProposedSurface.BoundaryLeg != null)
                            {
                                _ProposedSurface.BoundaryLeg.ConvertLegToLineArcArrays(ref BoundaryLineList, ref nBoundaryLineCount, ref BoundaryArcList, ref nBoundaryArcCount, ref BoundaryDirList, false);
                                if (EPShared.eplGeoE_IsLegListInsideLegList(PlotLineArray, PlotLineNum, PlotArcArray, PlotArcNum, PlotDirectionArray, BoundaryLineList, nBoundaryLineCount, BoundaryArcList, nBoundaryArcCount, BoundaryDirList, 1e-05D) == false)
                                {
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("LineSegmentsOutsideToposurfaceMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Hand);
                                    return false;
                                }
                            }
                        }
                        else if (tempContainer.TopographySurfaceType == TopographySurfaceType.BuildingPad)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("LineSegmentsInsideBuildingPadMessage"), EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                }
                // Left and right intersection stations are recorded on the settings only when both
                // lists are non-empty and the same length. They are appended, so stations already
                // stored are kept.
                if (_LeftIntersectionStations != null && _RightIntersectionStations != null && _LeftIntersectionStations.Count > 0 && _LeftIntersectionStations.Count == _RightIntersectionStations.Count)
                {
                    if (_PlacementSettings.IntersectionStations == null)
                    {
                        _PlacementSettings.IntersectionStations = new System.Collections.Generic.List<IntersectionStationContainer>();
                    }
                    _PlacementSettings.IntersectionStations.AddRange(_LeftIntersectionStations);
                    _PlacementSettings.IntersectionStations.AddRange(_RightIntersectionStations);
                }
                // Soft terrain and parking lot have no case here and create no loft form. For the
                // rest, an empty form ID means creation failed, and the method returns false
                // before any points are built.
                switch (_PlacementSettings.LocateType)
                {
                    case IxnelixID.Sidewalk:
                        {
                            SidewalkForm sidewalk = new SidewalkForm(_PlacementSettings.Type, _CurrentLeg);
                            sidewalk.IntersectionContainers = _IntersectionContainers;
                            _PlacementSettings.LoftFormID = sidewalk.CreateForm(_Document, _PlacementSettings.Name);
                            if (_PlacementSettings.LoftFormID == string.Empty)
                            {
                                return false;
                            }
                            break;
                        }
                    case IxnelixID.RetainingWall:
                        {
                            RetainingWallForm retainingWall = new RetainingWallForm(_PlacementSettings.Type, _CurrentLeg, dRetainingWallHeight);
                            _PlacementSettings.LoftFormID = retainingWall.CreateForm(_Document, _PlacementSettings.Name);
                            if (_PlacementSettings.LoftFormID == string.Empty)
                            {
                                return false;
                            }
                            break;
                        }
                    case IxnelixID.Street:
                        {
                            StreetForm street = new StreetForm(_PlacementSettings.Type, _CurrentLeg);
                            street.IntersectionContainers = _IntersectionContainers;
                            string additionalLoftFormID = string.Empty;
                            // A street form can yield a second form. Its ID is stored even when
                            // the main form fails, before the empty check returns.
                            _PlacementSettings.LoftFormID = street.CreateForm(_Document, _PlacementSettings.Name, ref additionalLoftFormID);
                            _PlacementSettings.AdditionalLoftFormID = additionalLoftFormID;
                            if (_PlacementSettings.LoftFormID == string.Empty)
                            {
                                return false;
                            }
                            break;
                        }
                    case IxnelixID.Curb:
                        {
                            CurbForm curb = new CurbForm(_PlacementSettings.Type, _CurrentLeg, false, _PlacementSettings.UseRightSide);
                            _PlacementSettings.LoftFormID = curb.CreateForm(_Document, _PlacementSettings.Name, false, 0.0D);
                            if (_PlacementSettings.LoftFormID == string.Empty)
                            {
                                return false;
                            }
                            break;
                        }
                }
            }
            int massCreationOnlyOutSetting = 0;
            // When the setting is absent it is written as 0, and the local stays 0. Any nonzero
            // value skips all point generation and sub-surface creation, leaves the ref lists
            // untouched, and returns true.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting("MassCreationOnlyMode", ref massCreationOnlyOutSetting))
            {
                ApplicationUtility.Settings.eplSetE_SetSetting("MassCreationOnlyMode", 0);
            }
            if (massCreationOnlyOutSetting == 0)
            {
                ProgressBarForm eplProgressBar = null;
                Eps_Leg additionalPointsInside = null;
                Eps_Leg additionalPointsOutside = null;
                Eps_Leg additionalPointsBreaklines = null;
                bool bAdditionalPointsMade = false;
                // With no existing points, a rectangle is seeded around the leg. The leg's extent
                // is pushed out along its diagonal, both ways, by the height-driven run `dHdp`
                // plus the larger offset plus 1. The four corners sit at the active view's sketch
                // plane elevation.
                if (_TopoPointList.Count == 0)
                {
                    Eps_Point minPoint = new Eps_Point();
                    Eps_Point maxPoint = new Eps_Point();
                    RevitGeometry.eplGeoE_FindMinMaxOfLineArcList(Plot_LineArray, nPlotLines, Plot_ArcArray, nPlotArcs, ref minPoint, ref maxPoint);
                    minPoint = new Eps_Point(minPoint.x, minPoint.y, RevitUtility.GetPlane(_Document.ActiveView.SketchPlane).Origin.Z);
                    maxPoint = new Eps_Point(maxPoint.x, maxPoint.y, RevitUtility.GetPlane(_Document.ActiveView.SketchPlane).Origin.Z);
                    double dMaxOffsetWidth = LeftSlopeOffsetWidth;
                    if (dMaxOffsetWidth < RightSlopeOffsetWidth)
                    {
                        dMaxOffsetWidth = RightSlopeOffsetWidth;
                    }
                    double dSmallestWidth = InsideWidth;
                    if (dSmallestWidth > OutsideWidth)
                    {
                        dSmallestWidth = OutsideWidth;
                    }
                    // Example: inside width 2 and outside width 3 give `dCrossSection` 50. A
                    // highest leg elevation of 4 then gives `dHdp` 200, so each corner moves 200 +
                    // max offset + 1 out. `maxHeight` starts at 0, so a leg entirely below 0 adds
                    // nothing.
                    double dCrossSection = 100.0D / dSmallestWidth;
                    double maxHeight = 0.0D;
                    for (int k = 0; k < nPlotLines; k++)
                    {
                        if (Plot_LineArray[k].StartPnt.z > maxHeight)
                        {
                            maxHeight = Plot_LineArray[k].StartPnt.z;
                        }
                        if (Plot_LineArray[k].EndPnt.z > maxHeight)
                        {
                            maxHeight = Plot_LineArray[k].EndPnt.z;
                        }
                    }
                    for (int l = 0; l < nPlotArcs; l++)
                    {
                        if (Plot_ArcArray[l].StartPnt.z > maxHeight)
                        {
                            maxHeight = Plot_ArcArray[l].StartPnt.z;
                        }
                        if (Plot_ArcArray[l].EndPnt.z > maxHeight)
                        {
                            maxHeight = Plot_ArcArray[l].EndPnt.z;
                        }
                    }
                    double dHdp = maxHeight * dCrossSection;
                    double dAzimuth = 0.0D;
                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(minPoint, maxPoint, ref dAzimuth);
                    // Adding pi reverses the azimuth, so `minPoint` moves away from `maxPoint` and
                    // `maxPoint` moves further from `minPoint`. The rectangle is built from the
                    // moved corners.
                    EPShared.eplGeoE_CalcPolarToXY(minPoint, EPShared.eplGeoE_NormalizeRadians(dAzimuth + 3.1415926535897931D), dHdp + dMaxOffsetWidth + 1.0D, ref minPoint);
                    EPShared.eplGeoE_CalcPolarToXY(maxPoint, dAzimuth, dHdp + dMaxOffsetWidth + 1.0D, ref maxPoint);
                    _TopoPointList.Add(minPoint);
                    _TopoPointList.Add(new Eps_Point(minPoint.x, maxPoint.y, RevitUtility.GetPlane(_Document.ActiveView.SketchPlane).Origin.Z));
                    _TopoPointList.Add(maxPoint);
                    _TopoPointList.Add(new Eps_Point(maxPoint.x, minPoint.y, RevitUtility.GetPlane(_Document.ActiveView.SketchPlane).Origin.Z));
                }
                else
                {
                    // Existing points are kept for now. The flag makes the removal step below
                    // clear those lying inside the newly generated boundaries.
                    bAdditionalPointsMade = true;
                }
                if (_PlacementSettings.LocateType != IxnelixID.FeatureLine && _PlacementSettings.LocateType != IxnelixID.PointWipeout)
                {
                    // The progress bar exists only for modified components. The later updates and
                    // the close are guarded by the null check on it.
                    if (_bModifiedSiteComponent)
                    {
                        eplProgressBar = new ProgressBarForm();
                        eplProgressBar.ShowForm();
                        eplProgressBar.Refresh();
                        eplProgressBar.MinValue = 0;
                        eplProgressBar.MaxValue = 8;
                        eplProgressBar.Message = EPShared.LocalRM.GetString("ProgressBarProcessingSelectedSiteComponentPointsMessage");
                    }
                    GetToposurfacePoints(_CurrentLeg, Plot_LineArray, nPlotLines, Plot_ArcArray, nPlotArcs, PlotDir_Array, OffsetLegWrapperList, _Document.PathName, _TopoPointList, BreaklineFrequency, OffsetPointFrequency, _dArcPointInterval, LeftSlopeOffsetWidth, RightSlopeOffsetWidth, dBoulevardWidth, InsideWidth, OutsideWidth, _PlacementSettings.ProjectInnerSlopes, dPavementDepth, bGutterExists, bCreateInnerConstraint, LeftInnerElevation, RightInnerElevation, LeftOutterElevation, RightOutterElevation, ref ixteRelList, ref additionalPointsOutside, ref additionalPointsInside, ref additionalPointsBreaklines, ref _CrownPointList, eplProgressBar);
                }
                else if (_PlacementSettings.LocateType == IxnelixID.FeatureLine)
                {
                    double LineArcX = 0.0D;
                    double LineArcY = 0.0D;
                    double dLegSlope = 0.0D;
                    double distalong = 0.0D;
                    Eps_Point interpPoint = null;
                    // For each line or arc, points are interpolated every `BreaklineFrequency`
                    // along its horizontal length, with the height taken from a straight grade
                    // between the segment's end elevations. Example: length 10, start z 100, end z
                    // 102 and spacing 3 give points at 0, 3, 6 and 9 with z 100, 100.6, 101.2 and
                    // 101.8. The leg's final end point is added once after the last segment.
                    for (Eps_Leg tempLeg = _CurrentLeg; tempLeg != null; tempLeg = tempLeg.Next)
                    {
                        distalong = 0.0D;
                        if (tempLeg.Line != null)
                        {
                            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(tempLeg.Line.StartPnt, tempLeg.Line.EndPnt, ref LineArcX);
                            LineArcY = tempLeg.Line.EndPnt.z - tempLeg.Line.StartPnt.z;
                            dLegSlope = LineArcY / LineArcX;
                            // A zero-length segment produces no points. The loop test fails at 0
                            // before the NaN slope is ever used.
                            while (distalong < LineArcX)
                            {
                                EPShared.eplGeoE_FindStaOffPointAlongLine(tempLeg.Line, distalong, 0.0D, ref interpPoint);
                                LineArcY = dLegSlope * distalong;
                                interpPoint.z = tempLeg.Line.StartPnt.z + LineArcY;
                                ixteRelList.Add(interpPoint);
                                distalong += BreaklineFrequency;
                            }
                        }
                        else if (tempLeg.Arc != null)
                        {
                            LineArcX = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(tempLeg.Arc.Radius, tempLeg.Arc.Delta);
                            LineArcY = tempLeg.Arc.EndPnt.z - tempLeg.Arc.StartPnt.z;
                            dLegSlope = LineArcY / LineArcX;
                            while (distalong < LineArcX)
                            {
                                EPShared.eplGeoE_FindStaOffPointAlongArc(tempLeg.Arc, distalong, 0.0D, ref interpPoint);
                                LineArcY = dLegSlope * distalong;
                                interpPoint.z = tempLeg.Arc.StartPnt.z + LineArcY;
                                ixteRelList.Add(interpPoint);
                                distalong += BreaklineFrequency;
                            }
                        }
                        if (tempLeg.Next == null)
                        {
                            ixteRelList.Add(_CurrentLeg.LegEndPnt);
                        }
                    }
                }
                if (bAdditionalPointsMade == true)
                {
                    // A point wipeout has no generated boundaries, so its own leg serves as the
                    // inside boundary. All old points within it are removed.
                    if (_PlacementSettings.LocateType == IxnelixID.PointWipeout)
                    {
                        additionalPointsInside = Eps_Leg.CopyLeg(_CurrentLeg);
                    }
                    RevitGeometry.RemoveAllPointsInBoundary(ref _TopoPointList, additionalPointsOutside);
                    RevitGeometry.RemoveAllPointsInBoundary(ref _TopoPointList, additionalPointsInside);
                    RevitGeometry.RemoveAllPointsInBoundary(ref _TopoPointList, additionalPointsBreaklines);
                    // `ProjectInnerSlopes` 1, which the parking-lot case sets, also clears old
                    // points inside the working leg.
                    if (_PlacementSettings.ProjectInnerSlopes == 1)
                    {
                        RevitGeometry.RemoveAllPointsInBoundary(ref _TopoPointList, _CurrentLeg);
                    }
                }
                if (eplProgressBar != null)
                {
                    eplProgressBar.UpdateProgressBar(1);
                }
                if (_TopoPointList.Count > 0)
                {
                    // Surviving existing points go after the generated ones, so duplicates between
                    // them collapse in the final distinct pass.
                    ixteRelList.AddRange(_TopoPointList);
                }
                if (eplProgressBar != null)
                {
                    eplProgressBar.UpdateProgressBar(1);
                }
                if (_bModifiedSiteComponent)
                {
                    if (_PlacementSettings.LocateType == IxnelixID.Curb || _PlacementSettings.LocateType == IxnelixID.ParkingLot)
                    {
                        // Island and parking-lot sub-surfaces are built only for closed legs. Open
                        // curbs and parking lots skip straight to recording the parent surface and
                        // placing instances.
                        if (_CurrentLeg.IsLegClosed())
                        {
                            System.Collections.Generic.List<Eps_Point> islandPointList = new System.Collections.Generic.List<Eps_Point>();
                            if (_PlacementSettings.LocateType == IxnelixID.Curb)
                            {
                                // Curb islands get a separate surface from points sampled around
                                // the closed leg. Its `UniqueId` is kept only when creation
                                // returns a surface.
                                islandPointList = _CurrentLeg.GetPointsAtIntervals(BreaklineFrequency, 1.0D);
                                Autodesk.Revit.DB.Architecture.TopographySurface IslandTopo = CreateAdditionalTopoSurface(_Document, _PlacementSettings, islandPointList, _ProposedSurface);
                                if (IslandTopo != null)
                                {
                                    _PlacementSettings.IslandSurfaceID = ((Autodesk.Revit.DB.Element)IslandTopo).UniqueId;
                                }
                            }
                            else if (_PlacementSettings.LocateType == IxnelixID.ParkingLot)
                            {
                                currentLegOutside = new Eps_Leg();
                                RevitGeometry.OffsetLegList(_CurrentLeg, 0.02D, 1, ref currentLegOutside, true);
                                currentLegInside = new Eps_Leg();
                                RevitGeometry.OffsetLegList(_CurrentLeg, 0.02D, 2, ref currentLegInside, true);
                                // This time the shorter 0.02 offset is kept, the reverse of the
                                // choice made before the component was built.
                                // `GetParkingLotTopoSurfacePoints` works from that copy.
                                if (RevitGeometry.eplGeoE_CalcLegListLength(currentLegInside) < RevitGeometry.eplGeoE_CalcLegListLength(currentLegOutside))
                                {
                                    _CurrentLeg = currentLegInside;
                                }
                                else
                                {
                                    _CurrentLeg = currentLegOutside;
                                }
                                islandPointList = GetParkingLotTopoSurfacePoints(_CurrentLeg, _TopoPointList, BreaklineFrequency, OffsetPointFrequency, _dArcPointInterval, _Document.PathName, _ProposedSurface);
                                if (_ParkingLotBreaklineList != null)
                                {
                                    double dPointBreakFrequency = 0.0D;
                                    double dSlope = 0.0D;
                                    double dIntervalPreviousLegs = 0.0D;
                                    double dLegLength = 0.0D;
                                    double dLinearDifference = 0.0D;
                                    Eps_Point interpPoint = null;
                                    for (int m = 0; m < _ParkingLotBreaklineList.Count; m++)
                                    {
                                        // The grade is set once per breakline chain: total rise
                                        // over total length. Each sample then takes the start z
                                        // plus the grade times its distance from the chain start,
                                        // where `dIntervalPreviousLegs` carries the lengths of the
                                        // earlier segments. Example: segments 10 and 20 long
                                        // rising from 100 to 103 give a grade of 0.1, so a point 5
                                        // into the second segment gets z 101.5.
                                        dLegLength = RevitGeometry.eplGeoE_CalcLegListLength(_ParkingLotBreaklineList[m]);
                                        dLinearDifference = _ParkingLotBreaklineList[m].LegEndPnt.z - _ParkingLotBreaklineList[m].LegStartPnt.z;
                                        dSlope = dLinearDifference / dLegLength;
                                        dPointBreakFrequency = 0.0D;
                                        dIntervalPreviousLegs = 0.0D;
                                        interpPoint = null;
                                        // Reset so that a line segment's horizontal length is
                                        // measured fresh by `eplGeoE_CalcHorzDistBtwnTwoPnts`.
                                        dLegLength = 0.0D;
                                        dLinearDifference = 0.0D;
                                        double dParkingPointFrequency = FindBreaklineIntervalFromList(_ParkingLotBreaklineList[m], _ParkingLotBreaklineElementList, _dParkingLotBreaklineLinearPointIntervals);
                                        for (Eps_Leg tempBreaklineLeg = _ParkingLotBreaklineList[m]; tempBreaklineLeg != null; tempBreaklineLeg = tempBreaklineLeg.Next)
                                        {
                                            dPointBreakFrequency = 0.0D;
                                            if (tempBreaklineLeg.Line != null)
                                            {
                                                EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(tempBreaklineLeg.Line.StartPnt, tempBreaklineLeg.Line.EndPnt, ref dLegLength);
                                                while (dPointBreakFrequency < dLegLength)
                                                {
                                                    EPShared.eplGeoE_FindStaOffPointAlongLine(tempBreaklineLeg.Line, dPointBreakFrequency, 0.0D, ref interpPoint);
                                                    dLinearDifference = dSlope * (dIntervalPreviousLegs + dPointBreakFrequency);
                                                    interpPoint.z = _ParkingLotBreaklineList[m].LegStartPnt.z + dLinearDifference;
                                                    islandPointList.Add(interpPoint);
                                                    // The sub-surface keeps the breakline point at its
                                                    // full height. A copy lowered by
                                                    // `LeftOutterElevation`, the parking lot's pavement
                                                    // depth, goes into the proposed surface points.
                                                    interpPoint = new Eps_Point(interpPoint);
                                                    interpPoint.z -= LeftOutterElevation;
                                                    ixteRelList.Add(interpPoint);
                                                    dPointBreakFrequency += dParkingPointFrequency;
                                                }
                                            }
                                            else if (tempBreaklineLeg.Arc != null)
                                            {
                                                dLegLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(tempBreaklineLeg.Arc.Radius, tempBreaklineLeg.Arc.Delta);
                                                while (dPointBreakFrequency < dLegLength)
                                                {
                                                    EPShared.eplGeoE_FindStaOffPointAlongArc(tempBreaklineLeg.Arc, dPointBreakFrequency, 0.0D, ref interpPoint);
                                                    dLinearDifference = dSlope * (dIntervalPreviousLegs + dPointBreakFrequency);
                                                    interpPoint.z = _ParkingLotBreaklineList[m].LegStartPnt.z + dLinearDifference;
                                                    islandPointList.Add(interpPoint);
                                                    interpPoint = new Eps_Point(interpPoint);
                                                    interpPoint.z -= LeftOutterElevation;
                                                    ixteRelList.Add(interpPoint);
                                                    dPointBreakFrequency += dParkingPointFrequency;
                                                }
                                            }
                                            // The chain's end point is added once, after its final
                                            // segment, both at full height and lowered by the
                                            // pavement depth.
                                            if (tempBreaklineLeg.Next == null)
                                            {
                                                islandPointList.Add(_ParkingLotBreaklineList[m].LegEndPnt);
                                                interpPoint = new Eps_Point(_ParkingLotBreaklineList[m].LegEndPnt);
                                                interpPoint.z -= LeftOutterElevation;
                                                ixteRelList.Add(interpPoint);
                                            }
                                            dIntervalPreviousLegs += dLegLength;
                                        }
                                    }
                                }
                                // The parking-lot point list passed in is replaced, not appended
                                // to. The new surface is wrapped in a container for the caller
                                // only when creation succeeds.
                                _ParkingLotTopoPointList = islandPointList;
                                Autodesk.Revit.DB.Architecture.TopographySurface ParkingLotTopo = CreateAdditionalTopoSurface(_Document, _PlacementSettings, islandPointList, _ProposedSurface);
                                if (ParkingLotTopo != null)
                                {
                                    _PlacementSettings.ParkingLotSurfaceID = ((Autodesk.Revit.DB.Element)ParkingLotTopo).UniqueId;
                                    _ParkingLotSurface = new TopographySurfaceContainer(_Document.Application, ParkingLotTopo, true);
                                }
                            }
                        }
                    }
                    if (_PlacementSettings.LocateType == IxnelixID.Curb)
                    {
                        // A curb records the `UniqueId` of the proposed surface it was placed on.
                        _PlacementSettings.ParentTopoSurfaceID = ((Autodesk.Revit.DB.Element)_ProposedSurface.TopographySurface).UniqueId;
                    }
                    _PlacementSettings.BeginningElevationList.Clear();
                    _PlacementSettings.EndingElevationList.Clear();
                    bool bOnStartingPoint = false;
                    bool bOnEndPoint = false;
                    Eps_Point tempLegStart = null;
                    Eps_Point tempLegEnd = null;
                    // The centre stations have no leg of their own to give their points, so the
                    // leg's points at the split stations are left out as well.
                    foreach (double dStation in additionalStationList)
                    {
                        // Adds the leg points at each centre station to those from
                        // `GetIntersectionStationPoint`. Stations that
                        // `eplGeoE_FindPntOnLegByStationOffset` cannot place are skipped.
                        if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CurrentLeg, dStation, 0, ref tempPoint) == RevitDefines.EPC_SUCCESS)
                        {
                            emptyPointList.Add(tempPoint);
                        }
                    }
                    for (Eps_Leg currentLegTemp = _CurrentLeg; currentLegTemp != null; currentLegTemp = currentLegTemp.Next)
                    {
                        if (currentLegTemp.Line != null)
                        {
                            tempLegStart = currentLegTemp.Line.StartPnt;
                            tempLegEnd = currentLegTemp.Line.EndPnt;
                        }
                        else if (currentLegTemp.Arc != null)
                        {
                            tempLegStart = currentLegTemp.Arc.StartPnt;
                            tempLegEnd = currentLegTemp.Arc.EndPnt;
                        }
                        // Flags whether this segment's start or end coincides with an excluded
                        // point, breaking once both are found. Because of the else-if, a single
                        // point that equals both ends marks only the start.
                        for (int a = 0; a < emptyPointList.Count; a++)
                        {
                            if (tempLegStart.IsEqual(emptyPointList[a]))
                            {
                                bOnStartingPoint = true;
                                if (bOnEndPoint)
                                    break;
                            }
                            else if (tempLegEnd.IsEqual(emptyPointList[a]))
                            {
                                bOnEndPoint = true;
                                if (bOnStartingPoint)
                                    break;
                            }
                        }
                        // Flagged ends add no elevation. For each segment, the start z goes to the
                        // beginning list and the end z to the ending list otherwise.
                        if (tempLegStart != null && !bOnStartingPoint)
                        {
                            _PlacementSettings.BeginningElevationList.Add(tempLegStart.z);
                        }
                        if (tempLegEnd != null && !bOnEndPoint)
                        {
                            _PlacementSettings.EndingElevationList.Add(tempLegEnd.z);
                        }
                        bOnStartingPoint = false;
                        bOnEndPoint = false;
                    }
                    // The same region ID is given to the placed component and to its parking-lot
                    // breakline instances.
                    Guid regionID = Guid.NewGuid();
                    _FamilyInstanceList = RevitUtility.CreatePlacementSiteComponent(_Document, _PlacementSettings, _ElementList, regionID);
                    // The per-segment elevations are needed only by `CreatePlacementSiteComponent`
                    // and are cleared again afterwards.
                    _PlacementSettings.BeginningElevationList.Clear();
                    _PlacementSettings.EndingElevationList.Clear();
                    // Once the parking lot component has been created, create its breaklines as well.
                    if (_PlacementSettings.LocateType == IxnelixID.ParkingLot && _FamilyInstanceList != null && _FamilyInstanceList.Count > 0)
                    {
                        RevitUtility.CreatePlacementSiteComponent(_Document, _PlacementSettings, _ParkingLotBreaklineElementList, _dParkingLotBreaklineLinearPointIntervals, regionID, true);
                    }
                }
                // `PointEqualityComparer` removes repeated points, and the result replaces the
                // caller's list through the ref parameter.
                var result = from p in ixteRelList
                             select p;
                _TopoPointList = result.Distinct(new PointEqualityComparer()).ToList();
                if (eplProgressBar != null)
                {
                    eplProgressBar.SetMaxValue();
                    // Waits 300 ms after filling the bar, then closes it.
                    System.Threading.Thread.Sleep(300);
                    eplProgressBar.Close();
                }
            }
            return true;
        }
    }
}
