/*
 * Builds the connecting legs where the current offset leg meets the left or right existing offset
 * leg, and creates extra topography surfaces for curb islands and parking lots.
 * GetIntersectionProfiles walks intersection containers and their stations in step with a matching
 * list from the other side. For each station it locates a point on an existing leg and on the
 * current leg, then stores either a tangent arc or a straight transition line, or marks the
 * station invalid. The other members find placement family instances, turn a leg into generated
 * surface points through an external cut-and-fill routine, and create a TopographySurface. That
 * surface gets its material, comment name and creation phase from the placement settings, and an
 * island name suffix is worked out by scanning existing island surface names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

using Autodesk.Revit.DB.Architecture;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        /// <summary>
        /// Builds the intersection legs of every container and station, reporting construction
        /// errors.
        /// </summary>
        public static bool GetIntersectionProfiles(IxnelixID _LocateType,
                                            Eps_Leg _LeftExistingOffsetLeg,
                                            Eps_Leg _RightExistingOffsetLeg,
                                            Eps_Leg _CurrentOffsetLeg,
                                            double _dExistingAdjustSubgradeElev,
                                            bool _bIsFirstIntersectionFourWay,
                                            List<IntersectionStationContainer> _OtherSideExistingStations,
                                            ref List<IntersectionStationContainer> _IntersectionStations)
        {
            // Passing -1 for both indices fails the range tests in the full overload, so every
            // container and every station in it is processed, and error messages are shown.
            return GetIntersectionProfiles(_LocateType, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, _CurrentOffsetLeg,
                _dExistingAdjustSubgradeElev, _bIsFirstIntersectionFourWay, -1, -1, false, _OtherSideExistingStations, ref _IntersectionStations);
        }

        /// <summary>
        /// Builds the intersection legs of every container and station; the error message is
        /// left out when _bSurpressError is set (the other side already reported one).
        /// </summary>
        public static bool GetIntersectionProfiles(IxnelixID _LocateType,
                                            Eps_Leg _LeftExistingOffsetLeg,
                                            Eps_Leg _RightExistingOffsetLeg,
                                            Eps_Leg _CurrentOffsetLeg,
                                            double _dExistingAdjustSubgradeElev,
                                            bool _bIsFirstIntersectionFourWay,
                                            bool _bSurpressError,
                                            List<IntersectionStationContainer> _OtherSideExistingStations,
                                            ref List<IntersectionStationContainer> _IntersectionStations)
        {
            // Same as the overload above, but forwards the caller's suppression flag; with it set,
            // stations are still marked invalid and the return value still reports the error, only
            // the message box is skipped.
            return GetIntersectionProfiles(_LocateType, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, _CurrentOffsetLeg,
                _dExistingAdjustSubgradeElev, _bIsFirstIntersectionFourWay, -1, -1, _bSurpressError, _OtherSideExistingStations, ref _IntersectionStations);
        }

        /// <summary>
        /// Builds the intersection leg of one station of one container, reporting construction
        /// errors.
        /// </summary>
        public static bool GetIntersectionProfiles(IxnelixID _LocateType,
                                            Eps_Leg _LeftExistingOffsetLeg,
                                            Eps_Leg _RightExistingOffsetLeg,
                                            Eps_Leg _CurrentOffsetLeg,
                                            double _dExistingAdjustSubgradeElev,
                                            bool _bIsFirstIntersectionFourWay,
                                            int _nIntersectionContainerIndex,
                                            int _nIntersectionStationIndex,
                                            List<IntersectionStationContainer> _OtherSideExistingStations,
                                            ref List<IntersectionStationContainer> _IntersectionStations)
        {
            // An index that is negative or past the end of its list falls back to processing the
            // whole list. For example, container index 7 with five containers processes all five.
            return GetIntersectionProfiles(_LocateType, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, _CurrentOffsetLeg,
                _dExistingAdjustSubgradeElev, _bIsFirstIntersectionFourWay, _nIntersectionContainerIndex, _nIntersectionStationIndex, false,
                _OtherSideExistingStations, ref _IntersectionStations);
        }

        /// <summary>
        /// Core routine behind the three overloads. Each station is rebuilt in place in
        /// _IntersectionStations: IntersectionLeg, InvalidIntersectionPnt and StartingIntersection
        /// are overwritten. Stations it skips keep whatever values they already had. The return
        /// value is true when at least one station hit a construction error, whether or not its
        /// message was shown.
        /// </summary>
        public static bool GetIntersectionProfiles(IxnelixID _LocateType,
                                            Eps_Leg _LeftExistingOffsetLeg,
                                            Eps_Leg _RightExistingOffsetLeg,
                                            Eps_Leg _CurrentOffsetLeg,
                                            double _dExistingAdjustSubgradeElev,
                                            bool _bIsFirstIntersectionFourWay,
                                            int _nIntersectionContainerIndex,
                                            int _nIntersectionStationIndex,
                                            bool _bSurpressError,
                                            List<IntersectionStationContainer> _OtherSideExistingStations,
                                            ref List<IntersectionStationContainer> _IntersectionStations)
        {
            // Scratch values reused across every station. Leg2 first receives the piece of the
            // existing leg where the station falls, then the piece of the current leg, and is
            // finally replaced by the leg that gets stored.
            Eps_Leg Leg1 = null, Leg2 = null;
            Eps_Line ConstructedLine = null, Line2 = null;
            Eps_Point RadiusPnt = null, RadiusPnt2 = null, IntersectionPnt = null;
            Eps_Arc ConstructedArc = null;
            double dDist = 0, dDir = 0, station2 = 0.0, distance = 0.0;
            bool bStartingInt = true;

            // Spans the whole call, so at most one error message box is shown per call no matter
            // how many stations fail; it is also the return value.
            bool bHadConstructionError = false;
            bool bErrorOccurredWithRadiusAndDistances = false;
            bool bSurpressError = _bSurpressError;

            // The two container lists are walked by the same index, so their counts must match;
            // otherwise nothing is processed and false is returned at once.
            if (_IntersectionStations.Count != _OtherSideExistingStations.Count)
            {
                return false;
            }

            int IntersectionContainerBegin = 0;
            int IntersectionContainerEnd = 0;
            int IntersectionStationBegin = 0;
            int IntersectionStationEnd = 0;

            // Only one container is processed when a valid index is given. With index 2 and five
            // containers, Begin is 2 and End is 3.
            if ((_nIntersectionContainerIndex >= 0) && (_nIntersectionContainerIndex < _IntersectionStations.Count))
            {
                IntersectionContainerBegin = _nIntersectionContainerIndex;
                IntersectionContainerEnd = IntersectionContainerBegin + 1;
            }
            else
            {
                IntersectionContainerBegin = 0;
                IntersectionContainerEnd = _IntersectionStations.Count;
            }

            // The station range is worked out again for each container, because each container can
            // hold a different number of stations.
            for (int IntersectionContainerIndex = IntersectionContainerBegin; IntersectionContainerIndex < IntersectionContainerEnd; IntersectionContainerIndex++)
            {
                // The starting/ending parity restarts at the four-way flag for each container and
                // is flipped after each station that reaches a stored or rejected leg on straight
                // pieces. With the flag true and three such stations, they get true, false, true.
                // A single-station call also starts from the flag, so the caller must pass the
                // parity that station needs.
                bStartingInt = _bIsFirstIntersectionFourWay;

                // A container whose station count differs from the other side's is skipped, and
                // its stations are left unchanged.
                if (_IntersectionStations[IntersectionContainerIndex].IntersectionStations.Count !=
                             _OtherSideExistingStations[IntersectionContainerIndex].IntersectionStations.Count)
                {
                    continue;
                }

                if ((_nIntersectionStationIndex >= 0) && (_nIntersectionStationIndex < _IntersectionStations[IntersectionContainerIndex].IntersectionStations.Count))
                {
                    IntersectionStationBegin = _nIntersectionStationIndex;
                    IntersectionStationEnd = IntersectionStationBegin + 1;
                }
                else
                {
                    IntersectionStationBegin = 0;
                    IntersectionStationEnd = _IntersectionStations[IntersectionContainerIndex].IntersectionStations.Count;
                }

                for (int IntersectionStationIndex = IntersectionStationBegin; IntersectionStationIndex < IntersectionStationEnd; IntersectionStationIndex++)
                {
                    // Reset per station; bHadConstructionError is not reset, because it only
                    // controls whether the single message box has already been shown.
                    bErrorOccurredWithRadiusAndDistances = false;

                    // The station's IsPrimaryLeft flag picks the existing leg that the station's
                    // primary station is measured along.
                    if (!_IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IsPrimaryLeft)
                    {
                        Leg1 = _RightExistingOffsetLeg;
                    }
                    else
                    {
                        Leg1 = _LeftExistingOffsetLeg;
                    }

                    // Locates the station's primary station on the existing leg at zero offset. If
                    // the lookup fails, the station is skipped without being marked invalid and
                    // without flipping the parity.
                    if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(Leg1,
                                                            _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].PrimaryStation,
                                                            0,
                                                            ref IntersectionPnt,
                                                            ref Leg2) != 0)
                    {
                        continue;
                    }

                    // A positive radius builds a tangent arc. Otherwise a positive transitioning
                    // distance builds a straight line. If neither is positive, the station is
                    // rejected.
                    if (_IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius > 0.0)
                    {
                        // The arc is solved from two straight tangents, so the existing leg piece
                        // at the station must be a line and not an arc.
                        if (Leg2.Line != null)
                        {
                            // ConstructedLine runs from the intersection point along the existing
                            // host line and serves as one tangent of the arc.
                            ConstructedLine = new Eps_Line();
                            ConstructedLine.StartPnt = IntersectionPnt;
                            // Comparing this side's primary station with the other side's decides
                            // which end of the host line the tangent heads toward: the start point
                            // when this station is smaller, otherwise the end point.
                            if (_IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].PrimaryStation <
                                _OtherSideExistingStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].PrimaryStation)
                            {
                                // When the host line's start is closer than the radius, the
                                // tangent is stretched to exactly one radius along the same
                                // direction. That stretched point must still lie on the existing
                                // leg list, or the station is flagged. With radius 20 and a start
                                // point 12 away, the end point is placed 20 away and then checked.
                                EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(Leg2.Line.StartPnt, IntersectionPnt, ref dDist);
                                if (dDist < _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius)
                                {
                                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(IntersectionPnt, Leg2.Line.StartPnt, ref dDir);
                                    RadiusPnt = new Eps_Point();
                                    EPShared.eplGeoE_CalcPolarToXY(IntersectionPnt, 
                                                          dDir,
                                                          _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius,
                                                          ref RadiusPnt);
                                    // Any return code other than 1700, or a non-zero offset from
                                    // the leg list, counts as the radius reaching past the
                                    // existing leg.
                                    if ((RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(RadiusPnt, Leg1, ref station2, ref distance) != 1700) || !RevitDefines.EQ(distance, 0.0))
                                    {
                                        bErrorOccurredWithRadiusAndDistances = true;
                                    }
                                    ConstructedLine.EndPnt = RadiusPnt;
                                }
                                else
                                {
                                    // The host line is long enough, so its start point is used as
                                    // the tangent end and no further check is needed.
                                    ConstructedLine.EndPnt = Leg2.Line.StartPnt;
                                }
                            }
                            else
                            {
                                // Mirror of the start-point case, measured toward the host line's
                                // end point.
                                EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(Leg2.Line.EndPnt, IntersectionPnt, ref dDist);
                                if (dDist < _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius)
                                {
                                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(IntersectionPnt, Leg2.Line.EndPnt, ref dDir);
                                    RadiusPnt = new Eps_Point();
                                    EPShared.eplGeoE_CalcPolarToXY(IntersectionPnt,
                                                          dDir,
                                                          _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius,
                                                          ref RadiusPnt);
                                    // Same on-leg check as for the start-point direction: return
                                    // code 1700 with zero offset is required.
                                    if ((RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(RadiusPnt, Leg1, ref station2, ref distance) != 1700) || !RevitDefines.EQ(distance, 0.0))
                                    {
                                        bErrorOccurredWithRadiusAndDistances = true;
                                    }
                                    ConstructedLine.EndPnt = RadiusPnt;
                                }
                                else
                                {
                                    ConstructedLine.EndPnt = Leg2.Line.EndPnt;
                                }
                            }

                            // RadiusPnt is given a fresh object before being reused as the out
                            // point for the current leg, so the point already held by
                            // ConstructedLine is not changed.
                            RadiusPnt = new Eps_Point();
                            // The second tangent comes from the current offset leg at the
                            // station's own Station value, not at PrimaryStation. If this lookup
                            // fails, the station is skipped and the tangent built above is
                            // discarded.
                            if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CurrentOffsetLeg,
                                                                    _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Station,
                                                                    0,
                                                                    ref RadiusPnt,
                                                                    ref Leg2) != 0)
                            {
                                continue;
                            }

                            // The current leg's piece must also be a straight line for the tangent
                            // pair to be solved.
                            if (Leg2.Line != null)
                            {
                                Line2 = new Eps_Line();
                                // Line2 ends at the intersection point found on the existing leg,
                                // so both tangents meet at that point.
                                Line2.EndPnt = IntersectionPnt;

                                // The parity picks which end of the current line the second
                                // tangent reaches back to: the start point for a starting
                                // intersection, the end point otherwise.
                                if (bStartingInt)
                                {
                                    // Same shortening rule as the first tangent, but the stretched
                                    // point is checked against the current offset leg instead of
                                    // the existing leg.
                                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(Leg2.Line.StartPnt, IntersectionPnt, ref dDist);
                                    if (dDist < _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius)
                                    {
                                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(IntersectionPnt, Leg2.Line.StartPnt, ref dDir);
                                        RadiusPnt = new Eps_Point();
                                        EPShared.eplGeoE_CalcPolarToXY(IntersectionPnt,
                                                              dDir,
                                                              _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius,
                                                              ref RadiusPnt);
                                        if ((RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(RadiusPnt, _CurrentOffsetLeg, ref station2, ref distance) != 1700) || !RevitDefines.EQ(distance, 0.0))
                                        {
                                            bErrorOccurredWithRadiusAndDistances = true;
                                        }
                                        Line2.StartPnt = RadiusPnt;
                                    }
                                    else
                                    {
                                        Line2.StartPnt = Leg2.Line.StartPnt;
                                    }
                                }
                                else
                                {
                                    // Ending-intersection case, measured toward the current line's
                                    // end point.
                                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(Leg2.Line.EndPnt, IntersectionPnt, ref dDist);
                                    if (dDist < _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius)
                                    {
                                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(IntersectionPnt, Leg2.Line.EndPnt, ref dDir);
                                        RadiusPnt = new Eps_Point();
                                        EPShared.eplGeoE_CalcPolarToXY(IntersectionPnt,
                                                              dDir,
                                                              _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius,
                                                              ref RadiusPnt);
                                        if ((RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(RadiusPnt, _CurrentOffsetLeg, ref station2, ref distance) != 1700) || !RevitDefines.EQ(distance, 0.0))
                                        {
                                            bErrorOccurredWithRadiusAndDistances = true;
                                        }
                                        Line2.StartPnt = RadiusPnt;
                                    }
                                    else
                                    {
                                        Line2.StartPnt = Leg2.Line.EndPnt;
                                    }
                                }

                                // If solving fails, the station is only flagged. The arc object is
                                // still used below, and the stored result depends only on the
                                // flag.
                                ConstructedArc = new Eps_Arc();
                                if (RevitGeometry.SolveArcFromTangentLines(Line2,
                                                             ConstructedLine,
                                                             _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Radius,
                                                             ref ConstructedArc, false) != 0)
                                {
                                    bErrorOccurredWithRadiusAndDistances = true;
                                }

                                // Projects the arc's end point back onto the existing leg list to
                                // get its station in station2, and flags the station if the return
                                // code is not 1700.
                                if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ConstructedArc.EndPnt, Leg1, ref station2, ref distance) != 1700)
                                {
                                    bErrorOccurredWithRadiusAndDistances = true;
                                }
                                // Re-evaluates that station on the existing leg at zero offset, so
                                // the arc ends exactly on the leg with the leg's elevation rather
                                // than the solver's.
                                if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(Leg1, station2, 0, ref RadiusPnt2) != 0)
                                {
                                    bErrorOccurredWithRadiusAndDistances = true;
                                }

                                // The end elevation is raised or lowered by the existing subgrade
                                // adjustment. For example, a leg elevation of 100.0 with an
                                // adjustment of -0.5 gives 99.5.
                                RadiusPnt2.z += _dExistingAdjustSubgradeElev;

                                // The arc is wrapped in a new leg; the located leg piece held in
                                // Leg2 is no longer needed.
                                Leg2 = new Eps_Leg();
                                Leg2.Arc = ConstructedArc;
                                Leg2.Arc.EndPnt = RadiusPnt2;
                                // An ending intersection's arc is reversed, so stored legs run in
                                // opposite directions for starting and ending intersections.
                                if (!bStartingInt)
                                {
                                    Leg2 = Leg2.Reverse();
                                }
                                // A flagged station keeps its intersection point for display as
                                // invalid and drops its leg. Only the first failure in the call
                                // shows the message box, and only when suppression is off.
                                if (bErrorOccurredWithRadiusAndDistances)
                                {
                                    if (!bHadConstructionError)
                                    {
                                        if (!bSurpressError)
                                        {
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("RadiusMakesArcLengthMoreThanHostLineMessage"),
                                                                 EPShared.LocalRM.GetString("Error"),
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                        bHadConstructionError = true;
                                    }

                                    _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].InvalidIntersectionPnt = IntersectionPnt;
                                    _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = null;
                                }
                                else
                                {
                                    _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].InvalidIntersectionPnt = null;
                                    _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = Leg2;
                                }

                                // The parity is recorded and flipped whether or not this station
                                // was flagged, but only on this path where both located pieces
                                // were lines.
                                _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].StartingIntersection = bStartingInt;
                                bStartingInt = !bStartingInt;
                            }
                            else
                            {
                                // The current leg piece at the station is an arc. The message text
                                // depends on whether the locate type is Street or anything else.
                                // The parity is not flipped on this path.
                                if (!bHadConstructionError)
                                {
                                    if (!bSurpressError)
                                    {
                                        if (_LocateType == IxnelixID.Street)
                                        {
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("StreetIntersectionNotOnStraightLinesMessage"),
                                                                 EPShared.LocalRM.GetString("Error"),
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                        else
                                        {
                                            RevitMessageBox.Show(EPShared.LocalRM.GetString("SidewalkIntersectionNotOnStraightLinesMessage"),
                                                                 EPShared.LocalRM.GetString("Error"),
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                                        }
                                    }
                                    bHadConstructionError = true;
                                }

                                _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].InvalidIntersectionPnt = IntersectionPnt;
                                _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = null;
                            }
                        }
                        else
                        {
                            // The existing leg piece at the primary station is an arc. It is
                            // handled like the current-leg case: one message per call, the station
                            // marked invalid, and no parity flip.
                            if (!bHadConstructionError)
                            {
                                if (!bSurpressError)
                                {
                                    if (_LocateType == IxnelixID.Street)
                                    {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("StreetIntersectionNotOnStraightLinesMessage"),
                                                             EPShared.LocalRM.GetString("Error"),
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("SidewalkIntersectionNotOnStraightLinesMessage"),
                                                             EPShared.LocalRM.GetString("Error"),
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                                    }
                                }
                                bHadConstructionError = true;
                            }

                            _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].InvalidIntersectionPnt = IntersectionPnt;
                            _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = null;
                        }
                    }
                    else if (_IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].TransitioningDistance > 0.0)
                    {
                        if (Leg2.Line != null)
                        {
                            // This raises the z of the shared point object in place, so the same
                            // raised point is also what gets stored as InvalidIntersectionPnt if
                            // this station fails.
                            IntersectionPnt.z += _dExistingAdjustSubgradeElev;

                            Leg2 = new Eps_Leg();
                            Leg2.Line = new Eps_Line();

                            // A starting intersection draws the line from TransitioningDistance
                            // before the station on the current leg to the intersection point. An
                            // ending one draws it from the intersection point to that distance
                            // past the station. With Station 100 and distance 15, the points are
                            // at 85 and 115. The current leg point gets no subgrade adjustment.
                            if (bStartingInt)
                            {
                                if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CurrentOffsetLeg,
                                                                        _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Station
                                                                        - _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].TransitioningDistance,
                                                                        0,
                                                                        ref RadiusPnt) != 0)
                                {
                                    bErrorOccurredWithRadiusAndDistances = true;
                                }
                                Leg2.Line.StartPnt = RadiusPnt;
                                Leg2.Line.EndPnt = IntersectionPnt;
                            }
                            else
                            {
                                Leg2.Line.StartPnt = IntersectionPnt;
                                if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CurrentOffsetLeg,
                                                                        _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].Station
                                                                        + _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].TransitioningDistance,
                                                                        0,
                                                                        ref RadiusPnt) != 0)
                                {
                                    bErrorOccurredWithRadiusAndDistances = true;
                                }
                                Leg2.Line.EndPnt = RadiusPnt;
                            }

                            // A lookup failure means the transition distance runs off the current
                            // leg. The station is then marked invalid with its own message, shown
                            // once per call.
                            if (bErrorOccurredWithRadiusAndDistances)
                            {
                                if (!bHadConstructionError)
                                {
                                    if (!bSurpressError)
                                    {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("TransitioningDistanceMakesDistanceMoreThanHostLineMessage"),
                                                             EPShared.LocalRM.GetString("Error"),
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                                    }
                                    bHadConstructionError = true;
                                }
                                _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].InvalidIntersectionPnt = IntersectionPnt;
                                _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = null;
                            }
                            else
                            {
                                _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].InvalidIntersectionPnt = null;
                                _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = Leg2;
                            }

                            // Recorded and flipped just as on the arc path, whether or not the
                            // station was flagged.
                            _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].StartingIntersection = bStartingInt;
                            bStartingInt = !bStartingInt;
                        }
                        else
                        {
                            // The existing leg piece is an arc, which the transition path also
                            // rejects. The same Street or other message is used, and the parity is
                            // not flipped.
                            if (!bHadConstructionError)
                            {
                                if (!bSurpressError)
                                {
                                    if (_LocateType == IxnelixID.Street)
                                    {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("StreetIntersectionNotOnStraightLinesMessage"),
                                                             EPShared.LocalRM.GetString("Error"),
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                                    }
                                    else
                                    {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("SidewalkIntersectionNotOnStraightLinesMessage"),
                                                             EPShared.LocalRM.GetString("Error"),
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                                    }
                                }
                                bHadConstructionError = true;
                            }

                            _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].InvalidIntersectionPnt = IntersectionPnt;
                            _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = null;
                        }
                    }
                    else
                    {
                        // Neither radius nor transition distance is positive. Only IntersectionLeg
                        // is cleared. InvalidIntersectionPnt and StartingIntersection keep their
                        // previous values, and the parity does not change.
                        if (!bHadConstructionError)
                        {
                            if (!bSurpressError)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("TransitioningDistanceAndRadiusInvalidMessage"),
                                                     EPShared.LocalRM.GetString("Error"),
                                                     System.Windows.Forms.MessageBoxIcon.Error);
                            }
                            bHadConstructionError = true;
                        }

                        _IntersectionStations[IntersectionContainerIndex].IntersectionStations[IntersectionStationIndex].IntersectionLeg = null;
                        continue;
                    }
                }
            }

            // True when any processed station failed in a way that calls for a message, even if
            // the message was suppressed.
            return bHadConstructionError;
        }

        /// <summary>
        /// Returns the generic-model placement instances that belong to the given surface id.
        /// Parking-lot placements are matched through their parking-lot surface parameter and curb
        /// placements through their parent surface parameter. All other locate types are left out.
        /// </summary>
        private static List<Autodesk.Revit.DB.FamilyInstance> GetSiteComponentPlacementFamilyInstances(Autodesk.Revit.DB.Document _Document, string _strTopoSurfaceId)
        {
            List<Element> FindFamilyInstanceElements = null;
            List<Autodesk.Revit.DB.FamilyInstance> ReturnFamilyInstances = new List<Autodesk.Revit.DB.FamilyInstance>();
            Autodesk.Revit.DB.Parameter SiteworksIDParam = null;
            Autodesk.Revit.DB.Parameter CheckParam = null;

            IxnelixID enSiteComponentElementType = IxnelixID.SoftTerrain;


            // The collector is narrowed to family instances in the generic model category, then
            // filtered by name against the current and three older placement type names.
            FilteredElementCollector findFamilyInstanceElements = new FilteredElementCollector(_Document);
            findFamilyInstanceElements = findFamilyInstanceElements.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));
            findFamilyInstanceElements = findFamilyInstanceElements.OfCategory(BuiltInCategory.OST_GenericModel);


            IEnumerable<Element> oEnum = from findFamilyInstanceElement in findFamilyInstanceElements
                                         where findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyType
                                                                                 || findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyTypeOld
                                            || findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyTypeOld1
                                            || findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyTypeOld2
                                         select findFamilyInstanceElement;
            FindFamilyInstanceElements = oEnum.ToList();

            foreach (Element ele in FindFamilyInstanceElements)
            {
                Autodesk.Revit.DB.FamilyInstance famInst = ele as Autodesk.Revit.DB.FamilyInstance;
                // The integer category id is compared with the enum's hash code; for an int-based
                // enum that hash code is its underlying value.
                if ((famInst != null) && (famInst.Category != null))
                {
                    if (famInst.Category.Id.IntegerValue == BuiltInCategory.OST_GenericModel.GetHashCode())
                    {
                        // The Siteworks ID is read from the type (Symbol) and must equal the
                        // SiteComponentPlacement value written as three digits, compared ignoring
                        // case.
                        SiteworksIDParam = famInst.Symbol.LookupParameter(SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter);
                        if (SiteworksIDParam != null)
                        {
                            if (string.Compare(SiteworksIDParam.AsString(), Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0)
                            {
                                // This reset is needed because the variable lives outside the
                                // loop. Without it, an instance with no readable locate type would
                                // inherit the previous instance's type.
                                enSiteComponentElementType = IxnelixID.SoftTerrain;

                                CheckParam = famInst.LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                                if (CheckParam != null)
                                {
                                    // Each enum value is cast to int and formatted with three
                                    // digits, so a parameter text of "012" matches value 12. If
                                    // nothing matches, SoftTerrain is kept, and such instances are
                                    // never returned.
                                    foreach (int i in Enum.GetValues(typeof(IxnelixID)))
                                    {
                                        if (string.Compare(CheckParam.AsString(), i.ToString("000"), true) == 0)
                                        {
                                            enSiteComponentElementType = (IxnelixID)Enum.ToObject(typeof(IxnelixID), i);
                                            break;
                                        }
                                    }
                                }

                                if (enSiteComponentElementType == IxnelixID.ParkingLot)
                                {
                                    CheckParam = famInst.LookupParameter(SITES.Utilities.RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                                    // Unlike the ID checks above, the surface id comparison is
                                    // case-sensitive; a missing parameter excludes the instance.
                                    if ((CheckParam != null) && (string.Compare(_strTopoSurfaceId, CheckParam.AsString()) == 0))
                                    {
                                        ReturnFamilyInstances.Add(famInst);
                                    }
                                }
                                else if (enSiteComponentElementType == IxnelixID.Curb)
                                {
                                    CheckParam = famInst.LookupParameter(SITES.Utilities.RevitParameters.ParentSurfaceIDFamilyParameter);
                                    if ((CheckParam != null) && (string.Compare(_strTopoSurfaceId, CheckParam.AsString()) == 0))
                                    {
                                        ReturnFamilyInstances.Add(famInst);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ReturnFamilyInstances;
        }

        /// <summary>
        /// Generates the point set for a parking-lot surface. The leg is broken into line, arc and
        /// transition-arc arrays, passed with the existing topo points and sampling intervals to
        /// the external cut-and-fill routine, and its outputs are gathered into one list.
        /// </summary>
        private static List<Eps_Point> GetParkingLotTopoSurfacePoints(Eps_Leg _CurrentLeg,
                                                                     List<Eps_Point> _TopoPointList,
                                                                     double _dLinearInterval,
                                                                     double _dRadialInterval,
                                                                     double _dArcPointInterval,
                                                                     string _strPathName,
                                                                     TopographySurfaceContainer _ProposedSurface)
        {
            int ParkingLotLegs = 0;
            int ParkingLotArcs = 0;
            List<Eps_Point> GeneratedTopoPoints = new List<Eps_Point>();
            Eps_Line[] Gen_Lines = null;
            Eps_Arc[] Gen_Arcs = null;
            int[] Gen_TransArcIdx = null;
            Eps_Point[] pPtArray = null;
            int nPts = 0;
            Eps_Line[] ParkingLotLinesOne = null;
            int ParkingLotLinesOneCount = 0;
            Eps_Line[] ParkingLotLinesTwo = null;
            int ParkingLotLinesTwoCount = 0;
            Eps_Line[] ParkingLotLinesThree = null;
            int ParkingLotLinesThreeCount = 0;
            Eps_Line[] ParkingLotLinesFour = null;
            int ParkingLotLinesFourCount = 0;

            // The conversion fills the arrays and their counts by ref. The counts, not the array
            // lengths, tell the external routine how many entries to use.
            _CurrentLeg.ConvertLegToLineArcArrays(ref Gen_Lines, ref ParkingLotLegs,
                                                    ref Gen_Arcs, ref ParkingLotArcs, ref Gen_TransArcIdx,
                                                    _ProposedSurface);
            Eps_Point[] _pPoints = _TopoPointList.ToArray();
            int nLinePointsOne = _TopoPointList.Count;
            // The literal arguments after the three intervals are fixed for every call and are
            // passed through unchanged. The results come back through the ref arrays and counts
            // that follow them.
            EPSharedExternal.CreateCutAndFillFromTopo(_strPathName, Gen_Lines, ParkingLotLegs,
                                                            Gen_Arcs, ParkingLotArcs, Gen_TransArcIdx,
                                                            _pPoints, nLinePointsOne,
                                        _dLinearInterval,
                                        _dRadialInterval,
                                        _dArcPointInterval,
                                        0, 0, 0, 0.01, 0.01, 1, 0, false, true, 0, 0, 0, 0,
                                        ref pPtArray, ref nPts,
                                        ref ParkingLotLinesOne, ref ParkingLotLinesOneCount,
                                        ref ParkingLotLinesTwo, ref ParkingLotLinesTwoCount,
                                        ref ParkingLotLinesThree, ref ParkingLotLinesThreeCount,
                                        ref ParkingLotLinesFour, ref ParkingLotLinesFourCount);

            // If the routine returns no point array, the list stays empty and only line endpoints
            // are added.
            if (pPtArray != null)
            {
                GeneratedTopoPoints = pPtArray.ToList();
            }

            // Both endpoints of every returned line are appended in order from the four line sets.
            // No deduplication is done here, so a point shared by two lines appears twice.
            for (int LineOne = 0; LineOne < ParkingLotLinesOneCount; LineOne++)
            {
                GeneratedTopoPoints.Add(ParkingLotLinesOne[LineOne].StartPnt);
                GeneratedTopoPoints.Add(ParkingLotLinesOne[LineOne].EndPnt);
            }

            for (int LineTwo = 0; LineTwo < ParkingLotLinesTwoCount; LineTwo++)
            {
                GeneratedTopoPoints.Add(ParkingLotLinesTwo[LineTwo].StartPnt);
                GeneratedTopoPoints.Add(ParkingLotLinesTwo[LineTwo].EndPnt);
            }

            for (int LineThree = 0; LineThree < ParkingLotLinesThreeCount; LineThree++)
            {
                GeneratedTopoPoints.Add(ParkingLotLinesThree[LineThree].StartPnt);
                GeneratedTopoPoints.Add(ParkingLotLinesThree[LineThree].EndPnt);
            }

            for (int LineFour = 0; LineFour < ParkingLotLinesFourCount; LineFour++)
            {
                GeneratedTopoPoints.Add(ParkingLotLinesFour[LineFour].StartPnt);
                GeneratedTopoPoints.Add(ParkingLotLinesFour[LineFour].EndPnt);
            }

            return GeneratedTopoPoints;
        }

        /// <summary>
        /// Chooses the material for the new surface before creating it. Curbs use the project
        /// setting for the island surface material when it names an existing material, falling back
        /// to the proposed surface's material. Parking lots use the material parameter on the
        /// placement type (an element id, or its integer value as the family manager stores it).
        /// -1 means "leave the material unset".
        /// </summary>
        private static TopographySurface CreateAdditionalTopoSurface(Autodesk.Revit.DB.Document _Document,
                                                                     SitePlacementSettings _PlacementSettings,
                                                                     List<Eps_Point> _NewSurfacePoints,
                                                                     TopographySurfaceContainer _ProposedSurface)
        {
            ElementId MaterialElemId = null;
            int nMaterialId = -1;
            Autodesk.Revit.DB.Parameter MaterialParam = null;

            // A curb first tries the document's stored setting, found by the document's path name.
            // It keeps that id only if a material element with that id exists.
            if (_PlacementSettings.LocateType == IxnelixID.Curb)
            {
                if (ApplicationUtility.Settings.eplSetE_GetSetting(_Document.PathName, "ParkingLotIslandToposurfaceMaterialParameter", ref nMaterialId))
                {
                    MaterialElemId = new ElementId(nMaterialId);

                    //Verify the material exists:
                    bool bFound = false;
                    // A linear scan over all materials in the document. A missing material sets
                    // the id back to -1, which triggers the fallback to the proposed surface's
                    // material below.
                    FilteredElementCollector MaterialCollector = new FilteredElementCollector(_Document);
                    IList<Element> MaterialElements = MaterialCollector.OfClass(typeof(Material)).OfCategory(BuiltInCategory.OST_Materials).ToElements();
                    foreach (Element MatElement in MaterialElements)
                    {
                        if (MatElement.Id == MaterialElemId)
                        {
                            bFound = true;
                            break;
                        }
                    }

                    if (!bFound)
                    {
                        nMaterialId = -1;
                    }
                }
                // This is also reached when the setting is absent. The proposed surface's material
                // id is then used, and an unset material gives InvalidElementId, whose integer
                // value of -1 again means leave unset.
                if (nMaterialId == -1)
                {
                    MaterialParam = _ProposedSurface.TopographySurface.get_Parameter(BuiltInParameter.TOPOGRAPHY_MATERIAL);
                    if (MaterialParam != null)
                    {
                        MaterialElemId = MaterialParam.AsElementId();
                        nMaterialId = MaterialElemId.IntegerValue;
                    }
                }
            }
            else if (_PlacementSettings.LocateType == IxnelixID.ParkingLot)
            {
                // The pavement parameter is read from the placement type. Its storage type decides
                // whether it is read as an element id or as a plain integer.
                MaterialParam = _PlacementSettings.Type.LookupParameter(SITES.Utilities.RevitParameters.ParkingLotParkingPavementSurfaceParameter);
                if (MaterialParam != null)
                {
                    nMaterialId = MaterialParam.StorageType == StorageType.ElementId ? MaterialParam.AsElementId().IntegerValue : MaterialParam.AsInteger();
                }
            }

            // Any locate type other than Curb or ParkingLot reaches this call with -1, so no
            // material is set.
            return CreateAdditionalTopoSurface(_Document,
                                               _PlacementSettings,
                                               _NewSurfacePoints,
                                               _ProposedSurface,
                                               nMaterialId);
        }

        /// <summary>
        /// Creates the surface and then sets its material, comment name and creation phase. Null or
        /// empty input returns null without touching the document. Creating the surface modifies
        /// the document, so an open transaction is needed on _Document; this method does not start
        /// one.
        /// </summary>
        private static TopographySurface CreateAdditionalTopoSurface(Autodesk.Revit.DB.Document _Document,
                                                                     SitePlacementSettings _PlacementSettings,
                                                                     List<Eps_Point> _NewSurfacePoints,
                                                                     TopographySurfaceContainer _ProposedSurface,
                                                                     int _nMaterialId)
        {
            TopographySurface returnSurface = null;
            if ((_NewSurfacePoints != null) && (_NewSurfacePoints.Count > 0))
            {
                List<XYZ> pXYZPoints = new List<XYZ>();
                for (int nPointIndex = 0; nPointIndex < _NewSurfacePoints.Count; nPointIndex++)
                {
                    pXYZPoints.Add(_NewSurfacePoints[nPointIndex].XYZ);
                }
                if (pXYZPoints.Count > 0)
                {
                    // The point list goes through RemoveDuplicateXY by ref before being handed to
                    // TopographySurface.Create.
                    RemoveDuplicateXY(ref pXYZPoints);
                    returnSurface = TopographySurface.Create(_Document, pXYZPoints);
                    // The document is regenerated after creation and before the new surface's
                    // parameters are set below.
                    _Document.Regenerate();
                }
                if (returnSurface != null)
                {
                    Autodesk.Revit.DB.Parameter ProcessParam = null;
                    if (_PlacementSettings.LocateType == IxnelixID.Curb)
                    {
                        ProcessParam = returnSurface.get_Parameter(BuiltInParameter.TOPOGRAPHY_MATERIAL);
                        // Each parameter is written only when it exists and is not read-only; a
                        // material id of -1 leaves the material as Revit created it.
                        if ((ProcessParam != null) && (!ProcessParam.IsReadOnly) && (_nMaterialId != -1))
                        {
                            ElementId MaterialElemId = new ElementId(_nMaterialId);
                            ProcessParam.Set(MaterialElemId);
                        }

                        //Set Name
                        int nBeginningIndex = 0;
                        string strSetName = string.Empty;
                        // The island name gets a numeric suffix one past the highest one already
                        // in use. With existing names "Island" and "Island-2", the new surface is
                        // named "Island-3". If no related name is found, the bare placement name
                        // is used.
                        if (GetIslandFamiliesCount(_Document, _PlacementSettings.Name, ref nBeginningIndex))
                        {
                            strSetName = _PlacementSettings.Name + "-" + nBeginningIndex.ToString();
                        }
                        else
                        {
                            strSetName = _PlacementSettings.Name;
                        }
                        ProcessParam = returnSurface.get_Parameter(BuiltInParameter.TOPO_COMMENTS_PARAM);
                        if ((ProcessParam != null) && (!ProcessParam.IsReadOnly))
                        {
                            ProcessParam.Set(strSetName);
                        }
                    }
                    else if (_PlacementSettings.LocateType == IxnelixID.ParkingLot)
                    {
                        // A parking-lot surface uses the same material rule as a curb, but its
                        // comment is set to the plain placement name with no suffix.
                        ProcessParam = returnSurface.get_Parameter(BuiltInParameter.TOPOGRAPHY_MATERIAL);
                        if ((ProcessParam != null) && (!ProcessParam.IsReadOnly) && (_nMaterialId != -1))
                        {
                            ElementId MaterialElemId = new ElementId(_nMaterialId);
                            ProcessParam.Set(MaterialElemId);
                        }

                        //Set Name
                        ProcessParam = returnSurface.get_Parameter(BuiltInParameter.TOPO_COMMENTS_PARAM);
                        if ((ProcessParam != null) && (!ProcessParam.IsReadOnly))
                        {
                            ProcessParam.Set(_PlacementSettings.Name);
                        }
                    }

                    //set phase
                    foreach (Autodesk.Revit.DB.Phase PhaseItem in _Document.Phases)
                    {
                        // A phase is chosen by a fixed id for the document's display unit system
                        // or by a case-insensitive match on the localized new-construction name.
                        // Every match is written in turn, so when several phases match, the last
                        // one enumerated wins.
                        if (((_Document.DisplayUnitSystem == DisplayUnit.METRIC) && (PhaseItem.Id.IntegerValue == 118390))
                            || ((_Document.DisplayUnitSystem == DisplayUnit.IMPERIAL) && (PhaseItem.Id.IntegerValue == 86961))
                            || (string.Compare(PhaseItem.Name, EPShared.LocalRM.GetString("NewConstructionString"), true) == 0))
                        {
                            ProcessParam = returnSurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
                            if ((ProcessParam != null) && (!ProcessParam.IsReadOnly))
                            {
                                ProcessParam.Set(PhaseItem.Id);
                            }
                        }
                    }
                }
            }

            return returnSurface;
        }

        /// <summary>
        /// Collects the comment names of topography surfaces that some site-component placement
        /// points to through its island surface id parameter. From those names it works out whether
        /// the name is already in use and which suffix to use next.
        /// </summary>
        private static bool GetIslandFamiliesCount(Autodesk.Revit.DB.Document _Document, string _strFindName, ref int nBeginningIndex)
        {
            List<Element> FindFamilyInstanceElements = null;
            List<string> FamilyInstanceNamesList = new List<string>();
            Autodesk.Revit.DB.Parameter SiteworksIDParam = null;

            // Same placement-instance query as in GetSiteComponentPlacementFamilyInstances, run
            // once here and then reused for every surface.
            FilteredElementCollector findFamilyInstanceElements = new FilteredElementCollector(_Document);
            findFamilyInstanceElements = findFamilyInstanceElements.OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));
            findFamilyInstanceElements = findFamilyInstanceElements.OfCategory(BuiltInCategory.OST_GenericModel);


            IEnumerable<Element> oEnum = from findFamilyInstanceElement in findFamilyInstanceElements
                                         where findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyType
                                            || findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyTypeOld
                                            || findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyTypeOld1
                                            || findFamilyInstanceElement.Name == SITES.Utilities.RevitGenericLinesAndModels.PlacementsFamilyTypeOld2
                                         select findFamilyInstanceElement;
            FindFamilyInstanceElements = oEnum.ToList();

            FilteredElementCollector collector = new FilteredElementCollector(_Document);
            IList<Element> elements = collector.OfClass(typeof(TopographySurface)).OfCategory(BuiltInCategory.OST_Topography).ToElements();
            Autodesk.Revit.DB.Parameter NameParam = null;
            string strUniqueId = string.Empty;
            foreach (Element elem in elements)
            {
                if (elem != null && elem.Category != null)
                {
                    if (elem.Category.Id.IntegerValue == BuiltInCategory.OST_Topography.GetHashCode())
                    {
                        // The surface's UniqueId is what a placement's island surface id parameter
                        // must equal, compared case-sensitively.
                        strUniqueId = elem.UniqueId;
                        foreach (Element ele in FindFamilyInstanceElements)
                        {
                            Autodesk.Revit.DB.FamilyInstance famInst = ele as Autodesk.Revit.DB.FamilyInstance;
                            if ((famInst != null) && (famInst.Category != null))
                            {
                                if (famInst.Category.Id.IntegerValue == BuiltInCategory.OST_GenericModel.GetHashCode())
                                {
                                    SiteworksIDParam = famInst.Symbol.LookupParameter(SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter);
                                    if (SiteworksIDParam != null)
                                    {
                                        if (string.Compare(SiteworksIDParam.AsString(), Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0)
                                        {
                                            NameParam = famInst.LookupParameter(SITES.Utilities.RevitParameters.IslandSurfaceIdFamilyParameter);
                                            if ((NameParam != null && string.Compare(strUniqueId, NameParam.AsString()) == 0))
                                            {
                                                NameParam = elem.get_Parameter(BuiltInParameter.TOPO_COMMENTS_PARAM);
                                                if ((NameParam != null) && (NameParam.AsString() != null) && (NameParam.AsString() != string.Empty))
                                                {
                                                    FamilyInstanceNamesList.Add(NameParam.AsString());
                                                    // Stops at the first placement referencing this
                                                    // surface, so each surface's comment is collected at
                                                    // most once. Surfaces with an empty or missing
                                                    // comment are not collected.
                                                    break;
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

            // The out value starts at zero, so with no suffixed names the result is 1 after the
            // final increment.
            nBeginningIndex = 0;
            int nFoundLastIndexOfIndex = -1;
            string strIndexSplit = "-";
            string strSplit = string.Empty;
            string strNumber = string.Empty;
            bool bIsNumber = true;
            bool bFound = false;

            // A name containing a hyphen is judged only by the text after its last hyphen, and any
            // all-digit suffix counts whatever its prefix is. A name without a hyphen counts only
            // when it equals _strFindName, ignoring case. With names "Lot", "Lot-2" and "Other-5"
            // and find name "Lot", the result is true with index 6.
            for (int nIndex = 0; nIndex < FamilyInstanceNamesList.Count; nIndex++)
            {
                string strNameCheck = FamilyInstanceNamesList[nIndex];
                nFoundLastIndexOfIndex = strNameCheck.LastIndexOf(strIndexSplit);
                if (nFoundLastIndexOfIndex >= 0 && nFoundLastIndexOfIndex < strNameCheck.Length)
                {
                    strSplit = strNameCheck.Substring(nFoundLastIndexOfIndex);
                    // A name ending in a bare hyphen has nothing after it and is neither counted
                    // nor compared.
                    if (strSplit.StartsWith(strIndexSplit) && strSplit.Length > strIndexSplit.Length)
                    {
                        strNumber = strSplit.Substring(strIndexSplit.Length);
                        for (int nSubIndex = 0; nSubIndex < strNumber.Length; nSubIndex++)
                        {
                            if (!Char.IsDigit(strNumber[nSubIndex]))
                            {
                                bIsNumber = false;
                                break;
                            }
                        }

                        // Only the largest all-digit suffix is kept; a suffix with any other
                        // character is ignored.
                        if (bIsNumber)
                        {
                            bFound = true;
                            nFoundLastIndexOfIndex = Convert.ToInt32(strNumber);
                            if (nFoundLastIndexOfIndex > nBeginningIndex)
                            {
                                nBeginningIndex = nFoundLastIndexOfIndex;
                            }
                        }
                        else  // These are legacy sites that use a similar naming convention
                        {
                            bIsNumber = true;
                        }
                    }
                }
                else if (string.Compare(strNameCheck, _strFindName, true) == 0)
                {
                    bFound = true;
                }
            }
            // The increment always runs, so the index is one past the highest suffix found.
            // Callers use it only when the method returns true.
            nBeginningIndex = nBeginningIndex + 1;

            return bFound;
        }
    }
}
