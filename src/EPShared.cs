/*
 * Static coordinate-geometry routines on Eps_Point, Eps_Line, Eps_Arc and linked Eps_Leg chains.
 * They cover plan directions and distances, stations and offsets, offset lines and arcs, and arc
 * elements such as the tangent intersection point, tangents and chord area. They also intersect
 * segments, arcs and circles, and test by ray casting whether a point lies inside a closed chain
 * of legs. Low-level helpers (angle normalization, direction, distance, duplicate tests, polar
 * steps) feed the higher-level ones, which go from box rejection to end-point coincidence checks
 * to an analytic solution. Angles are radians counterclockwise from +x, kept within one turn; an
 * arc Direction of −1 sweeps clockwise, and offsets are positive to the right of travel. Most
 * methods return an integer status and write results through ref parameters, often two-element
 * point arrays; apart from the lazily created resource manager no state is shared between calls.
 */
namespace DraviLix
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Resources;
    using Autodesk.Revit.DB;

    /// <summary>
    /// Holds only static members, and m_LocRM is the only field ever written, so the geometry
    /// methods need no setup and do not depend on call order.
    /// </summary>
    public class EPShared
    {
        private const double angleRatio = 0.017453292519943295;
        /// <summary>
        /// Cache for LocalRM; stays null until the property is first read.
        /// </summary>
        private static ResourceManager m_LocRM;

        /// <summary>
        /// Builds the ResourceManager for the resource base name SITES.WinFormStrings on first
        /// read, using the assembly that declares this class, and hands back that same instance on
        /// every later read.
        /// </summary>
        public static ResourceManager LocalRM
        {
            get
            {
                if (m_LocRM == null)
                {
                    m_LocRM = new ResourceManager("SITES.WinFormStrings", MethodInfo.GetCurrentMethod().DeclaringType.Assembly);
                }

                return m_LocRM;
            }
        }

        /// <summary>
        /// Duplicate test with the default 1E-05 tolerance, the same default the other convenience
        /// overloads in this class fall back on.
        /// </summary>
        public static bool eplGeoE_ArePntsDuplicates2D(Eps_Point _FirstCheckPnt, Eps_Point _SecondCheckPnt)
        {
            return eplGeoE_ArePntsDuplicates2D(_FirstCheckPnt, _SecondCheckPnt, 1E-05);
        }

        /// <summary>
        /// Treats two points as one when their plan distance (x and y only, z ignored) is at or
        /// below the tolerance. The test is inclusive, so a tolerance of 0 matches only exact plan
        /// coincidence. Example: (0,0) and (0.000003,0.000004) are 0.000005 apart and count as
        /// duplicates at 1E-05.
        /// </summary>
        public static bool eplGeoE_ArePntsDuplicates2D(Eps_Point _FirstCheckPnt, Eps_Point _SecondCheckPnt, double _dTolerance)
        {
            double deltaX;
            double deltaY;
            bool isDuplicate;
            double tolerance;
            double firstTolerance;
            double secondTolerance;
            isDuplicate = false;
            tolerance = _dTolerance;
            deltaX = _FirstCheckPnt.x - _SecondCheckPnt.x;
            deltaY = _FirstCheckPnt.y - _SecondCheckPnt.y;
            // The tolerance is widened per point only when it passes RevitDefines.EQ against
            // 1E-09: each point's tolerance comes from eplCalE_CalcPointTolerance, and the largest
            // of the three values is kept, so coordinates of large magnitude can get a looser
            // match.
            if (RevitDefines.EQ(_dTolerance, 1E-09, 0.0))
            {
                firstTolerance = _dTolerance;
                secondTolerance = _dTolerance;
                firstTolerance = eplCalE_CalcPointTolerance(_FirstCheckPnt, _dTolerance, false);
                secondTolerance = eplCalE_CalcPointTolerance(_SecondCheckPnt, _dTolerance, false);
                if (RevitDefines.GT(firstTolerance, tolerance, 0.0))
                {
                    tolerance = firstTolerance;
                }

                if (RevitDefines.GT(secondTolerance, tolerance, 0.0))
                {
                    tolerance = secondTolerance;
                }
            }

            // The true Euclidean distance is compared rather than per-axis differences, so the
            // accepted region is a circle of radius tolerance around the first point.
            if (Math.Sqrt(deltaX * deltaX + deltaY * deltaY) <= tolerance)
            {
                isDuplicate = true;
            }

            return isDuplicate;
        }

        /// <summary>
        /// Measures a plan angle at _Vertex from the rays toward _StartPnt and _EndPnt, chooses its
        /// kind by _nAngleType and writes it in radians to _dAngle. Returns 0 on success. Returns 6
        /// and leaves _dAngle untouched when the vertex coincides with either other point within
        /// _dPointTol, or when the type is not one of 11 to 15.
        /// </summary>
        public static int eplGeoE_CalcHorzAngByThreePnts(Eps_Point _StartPnt, Eps_Point _Vertex, Eps_Point _EndPnt, int _nAngleType, ref double _dAngle, double _dPointTol)
        {
            double startDir = 0.0;
            double endDir = 0.0;
            double backDir = 0.0;
            // A zero-length ray has no direction, so the angle is refused before any direction is
            // computed.
            if (eplGeoE_ArePntsDuplicates2D(_Vertex, _StartPnt, _dPointTol) || eplGeoE_ArePntsDuplicates2D(_Vertex, _EndPnt, _dPointTol))
            {
                return 6;
            }

            // startDir and endDir point out of the vertex; backDir is the incoming course from the
            // start point into the vertex, the base for deflection types 14 and 15. Example with
            // start (0,0), vertex (1,0), end (1,1): startDir π, endDir π/2, backDir 0.
            startDir = eplGeoE_CalcPlaneDirBtwnTwoPnts(_Vertex, _StartPnt);
            endDir = eplGeoE_CalcPlaneDirBtwnTwoPnts(_Vertex, _EndPnt);
            backDir = eplGeoE_CalcPlaneDirBtwnTwoPnts(_StartPnt, _Vertex);
            switch (_nAngleType)
            {
                // Type 11 is the unsigned angle between the two rays, folded into 0 to π. In the
                // example |π − π/2| gives π/2.
                case 11:
                    _dAngle = Math.Abs(startDir - endDir);
                    if (_dAngle > Math.PI)
                    {
                        _dAngle = 2.0 * Math.PI - _dAngle;
                    }

                    break;

                // Type 13 is the sweep turning counterclockwise from the start ray to the end ray;
                // the example gives π/2 − π = −π/2, normalized to 3π/2.
                case 13:
                    _dAngle = eplGeoE_NormalizeRadians(endDir - startDir);
                    break;

                // Type 12 is the clockwise sweep from the start ray to the end ray; the example
                // gives π − π/2 = π/2.
                case 12:
                    _dAngle = eplGeoE_NormalizeRadians(startDir - endDir);
                    break;

                // Type 15 is the deflection from the incoming course to the outgoing ray, measured
                // counterclockwise; in the example the path turns left by π/2.
                case 15:
                    _dAngle = eplGeoE_NormalizeRadians(endDir - backDir);
                    break;

                // Type 14 is the same deflection measured clockwise; the example gives −π/2,
                // normalized to 3π/2.
                case 14:
                    _dAngle = eplGeoE_NormalizeRadians(backDir - endDir);
                    break;

                default:
                    return 6;
            }

            return 0;
        }

        /// <summary>
        /// Brings an angle into one turn by subtracting whole multiples of 2π. The number of turns
        /// comes from eplCalE_floor of the ratio to RevitDefines.EPC_2PI with a 1E-10 nudge, so a
        /// value a hair below a full multiple is counted as that multiple. Example, taking EPC_2PI
        /// as 2π: −π/2 gives floor(−0.25 + 1E-10) = −1 and returns 3π/2; 5π gives floor(2.5) = 2
        /// and returns π.
        /// </summary>
        public static double eplGeoE_NormalizeRadians(double _dAngle)
        {
            double normalized = _dAngle;
            normalized -= eplCalE_floor(_dAngle / RevitDefines.EPC_2PI, 1E-10) * 2.0 * Math.PI;
            return normalized;
        }

        /// <summary>
        /// Floors after adding the tolerance, so an operand just under an integer lands on that
        /// integer: eplCalE_floor(2.99999999999, 1E-10) is 3, while eplCalE_floor(2.9, 1E-10) is 2.
        /// </summary>
        public static double eplCalE_floor(double Operand, double Tolerance)
        {
            return Math.Floor(Operand + Tolerance);
        }

        /// <summary>
        /// Overload using the default 1E-05 minimum separation.
        /// </summary>
        public static int eplGeoE_CalcHorzDirBtwnTwoPnts(Eps_Point _FirstPnt, Eps_Point _SecondPnt, ref double _dDirection)
        {
            return eplGeoE_CalcHorzDirBtwnTwoPnts(_FirstPnt, _SecondPnt, ref _dDirection, 1E-05);
        }

        /// <summary>
        /// Writes the plan direction from the first point to the second into _dDirection and
        /// returns 0. When the points are within _dMinDist it returns 6 and leaves _dDirection as
        /// the caller passed it. Many callers ignore the code, so for a duplicate pair they keep
        /// their own initial value, usually 0.0.
        /// </summary>
        public static int eplGeoE_CalcHorzDirBtwnTwoPnts(Eps_Point _FirstPnt, Eps_Point _SecondPnt, ref double _dDirection, double _dMinDist)
        {
            if (eplGeoE_ArePntsDuplicates2D(_FirstPnt, _SecondPnt, _dMinDist))
            {
                return 6;
            }

            _dDirection = eplGeoE_CalcPlaneDirBtwnTwoPnts(_FirstPnt, _SecondPnt);
            return 0;
        }

        /// <summary>
        /// Raw direction with no separation guard. Atan2 gives the counterclockwise angle from +x
        /// in (−π, π], and normalization then maps it into one turn. Coincident points give 0
        /// rather than an error. Example: from (0,0) to (0,−5), Atan2 gives −π/2, returned as 3π/2.
        /// </summary>
        public static double eplGeoE_CalcPlaneDirBtwnTwoPnts(Eps_Point _FirstPnt, Eps_Point _SecondPnt)
        {
            double deltaX = _SecondPnt.x - _FirstPnt.x;
            double deltaY = _SecondPnt.y - _FirstPnt.y;
            double direction;
            if (deltaX == 0.0 && deltaY == 0.0)
            {
                direction = 0.0;
            }
            else
            {
                direction = Math.Atan2(deltaY, deltaX);
            }

            direction = eplGeoE_NormalizeRadians(direction);
            return direction;
        }

        /// <summary>
        /// Overload with the default 1E-05 minimum distance.
        /// </summary>
        public static int eplGeoE_CalcHorzDistBtwnTwoPnts(Eps_Point _FirstPnt, Eps_Point _SecondPnt, ref double _dDistance)
        {
            return eplGeoE_CalcHorzDistBtwnTwoPnts(_FirstPnt, _SecondPnt, ref _dDistance, 1E-05);
        }

        /// <summary>
        /// Plan distance, ignoring z. A distance at or below _dMinDist is written as 0 with code 6,
        /// so callers that skip the code still read 0 for near-coincident points; otherwise the
        /// real distance is written and 0 is returned.
        /// </summary>
        public static int eplGeoE_CalcHorzDistBtwnTwoPnts(Eps_Point _FirstPnt, Eps_Point _SecondPnt, ref double _dDistance, double _dMinDist)
        {
            double distance = eplGeoE_CalcPlaneDistBtwnTwoPnts(_FirstPnt.x, _FirstPnt.y, _SecondPnt.x, _SecondPnt.y);
            if (distance <= _dMinDist)
            {
                _dDistance = 0.0;
                return 6;
            }

            _dDistance = distance;
            return 0;
        }

        /// <summary>
        /// Places a point _dPolarDistance along the plan direction from the start point, reading
        /// the start through its XYZ property and carrying its Z over unchanged. Example: from
        /// (2,3) at direction π/2 and distance 4 the new point is (2,7), up to Cos rounding. A
        /// negative distance steps the opposite way.
        /// </summary>
        public static void eplGeoE_CalcPolarToXY(Eps_Point _StartPnt, double _dPolarDirection, double _dPolarDistance, ref Eps_Point _NewPnt)
        {
            double newX = _StartPnt.XYZ.X + _dPolarDistance * Math.Cos(_dPolarDirection);
            double newY = _StartPnt.XYZ.Y + _dPolarDistance * Math.Sin(_dPolarDirection);
            _NewPnt = new Eps_Point(newX, newY, _StartPnt.XYZ.Z);
        }

        /// <summary>
        /// Maps a station (length along the arc from its start) and an offset to plan coordinates.
        /// The station becomes a central angle in proportion to Delta over the arc length R·Delta.
        /// That angle is turned from the start radial in the arc's sense, and the point is placed
        /// at the radius adjusted by the offset. Stations beyond the arc are not clamped and
        /// continue round the circle.
        /// </summary>
        public static void eplGeoE_FindStaOffPointAlongArc(Eps_Arc _Arc, double _dStation, double _dOffset, ref Eps_Point _StaOffPnt)
        {
            _StaOffPnt = new Eps_Point();

            double arcLen = 0.0;
            double deltaToStation = 0.0;
            double startDir = 0.0;
            double stationDir = 0.0;
            double radialDist = 0.0;
            arcLen = eplGeoE_SolveArcLenByRadiusAndDelta(_Arc.Radius, _Arc.Delta);
            // A zero or near-zero arc length would divide by zero, so in that case every station
            // maps to the start radial.
            if (arcLen <= 1E-05)
            {
                deltaToStation = 0.0;
            }
            else
            {
                // Example: R 10 and Delta π/2 give an arc length of 15.708, so station 7.854 gives
                // deltaToStation π/4.
                deltaToStation = _Arc.Delta * (_dStation / arcLen);
            }

            eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Arc.StartPnt, ref startDir);
            // Direction −1 turns clockwise, so the angle is subtracted; any other value adds it.
            if (_Arc.Direction == -1)
            {
                stationDir = startDir - deltaToStation;
            }
            else
            {
                stationDir = startDir + deltaToStation;
            }

            // Positive offsets lie to the right of travel. On a clockwise arc the centre is on the
            // right, so the radius shrinks; on a counterclockwise arc it grows. Continuing the
            // example counterclockwise from a start due east of the centre, offset 2 puts the
            // point 12 from the centre on the π/4 radial.
            if (_Arc.Direction == -1)
            {
                radialDist = _Arc.Radius - _dOffset;
            }
            else
            {
                radialDist = _Arc.Radius + _dOffset;
            }

            eplGeoE_CalcPolarToXY(_Arc.RadiusPnt, stationDir, radialDist, ref _StaOffPnt);
        }

        /// <summary>
        /// Maps a station and offset on a line: step _dStation from the start toward the end, then
        /// step _dOffset at a right angle to the right of the line (line direction minus π/2).
        /// Example: line (0,0)–(10,0), station 4, offset 1 gives (4,−1); negative values go
        /// backward or to the left. If start and end coincide the direction stays 0, so the line is
        /// taken to run along +x.
        /// </summary>
        public static void eplGeoE_FindStaOffPointAlongLine(Eps_Line _Line, double _dStation, double _dOffset, ref Eps_Point _StaOffPnt)
        {
            _StaOffPnt = new Eps_Point();
            double projectedDirection = 0.0;
            Eps_Point alongLinePoint = new Eps_Point();
            eplGeoE_CalcHorzDirBtwnTwoPnts(_Line.StartPnt, _Line.EndPnt, ref projectedDirection);
            eplGeoE_CalcPolarToXY(_Line.StartPnt, projectedDirection, _dStation, ref alongLinePoint);
            eplGeoE_CalcPolarToXY(alongLinePoint, projectedDirection - (Math.PI / 2), _dOffset, ref _StaOffPnt);
        }

        /// <summary>
        /// Tangent of an arc at a point on it: the radial from the centre to the point, turned a
        /// quarter turn left for Direction 1 and right for any other value, then normalized.
        /// Example: centre (0,0), point (10,0), Direction 1 gives π/2, pointing north.
        /// </summary>
        public static void eplGeoE_CalcTangentDirOfArc(Eps_Point _ArcPnt, Eps_Point _RadiusPnt, int _nArcDirection, ref double _dTangentDir)
        {
            eplGeoE_CalcHorzDirBtwnTwoPnts(_RadiusPnt, _ArcPnt, ref _dTangentDir);
            if (_nArcDirection == 1)
            {
                _dTangentDir = _dTangentDir + (Math.PI / 2);
            }
            else
            {
                _dTangentDir = _dTangentDir - (Math.PI / 2);
            }

            _dTangentDir = eplGeoE_NormalizeRadians(_dTangentDir);
        }

        /// <summary>
        /// Inverse of eplGeoE_FindStaOffPointAlongLine. Splits the point's distance and direction
        /// from the line start into a component along the line (station) and one across it (offset,
        /// positive to the right). Returns 1701 when the station falls before the start or past the
        /// end by more than _dStaTolerance. Stations inside that tolerance are clamped to 0 or to
        /// the line length and the call returns 1700.
        /// </summary>
        public static int eplGeoE_CalcStationOffsetAlongLine(Eps_Point _Point, Eps_Line _Line, ref double _dStation, ref double _dOffset, double _dStaTolerance)
        {
            double pntDirection = 0.0;
            double lineDirection = 0.0;
            double angularDelta = 0.0;
            double lineLength = 0.0;
            double pntDistance = 0.0;
            // If the point sits on the line start, eplGeoE_InversePoints leaves distance 0 and
            // direction 0, so station and offset both come out 0.
            eplGeoE_InversePoints(_Line.StartPnt, _Line.EndPnt, ref lineDirection, ref lineLength);
            eplGeoE_InversePoints(_Line.StartPnt, _Point, ref pntDirection, ref pntDistance);
            // Example: line (0,0)–(10,0) and point (3,−2). pntDirection is about 5.695 rad, so
            // angularDelta is −5.695. Cos gives station 3.0 and sin gives offset 2.0, because the
            // point lies to the right of an eastbound line.
            angularDelta = lineDirection - pntDirection;
            _dStation = pntDistance * Math.Cos(angularDelta);
            _dOffset = pntDistance * Math.Sin(angularDelta);
            // A station that RevitDefines.EQ finds equal to the line length returns 1700 straight
            // away, before the range tests.
            if (RevitDefines.EQ(_dStation, lineLength))
            {
                return 1700;
            }
            else if (_dStation < 0.0)
            {
                // A slightly negative station inside the tolerance is snapped to the start rather
                // than rejected; the offset keeps its computed value.
                if (_dStation + _dStaTolerance < 0.0)
                {
                    return 1701;
                }
                else
                {
                    _dStation = 0.0;
                }
            }
            else if (_dStation > lineLength)
            {
                if (_dStation - _dStaTolerance > lineLength)
                {
                    return 1701;
                }
                else
                {
                    _dStation = lineLength;
                }
            }
            return 1700;
        }

        /// <summary>
        /// Gets the distance and the direction from start to end in one call. Both outputs are
        /// zeroed first. If the points are within the default 1E-05, the distance call's nonzero
        /// code is returned before any direction is computed, so the caller sees direction 0 and
        /// distance 0.
        /// </summary>
        public static int eplGeoE_InversePoints(Eps_Point _StartPnt, Eps_Point _EndPnt, ref double _Direction, ref double _Distance)
        {
            int retval = 0;
            _Direction = 0.0;
            _Distance = 0.0;
            retval = eplGeoE_CalcHorzDistBtwnTwoPnts(_StartPnt, _EndPnt, ref _Distance);
            if (retval != 0)
            {
                return retval;
            }

            retval = eplGeoE_CalcHorzDirBtwnTwoPnts(_StartPnt, _EndPnt, ref _Direction);
            return retval;
        }

        /// <summary>
        /// Overload with the default 1E-05 station tolerance.
        /// </summary>
        public static int eplGeoE_CalcStationOffsetAlongArc(Eps_Point _Point, Eps_Arc _Arc, ref double _dStation, ref double _dOffset)
        {
            return eplGeoE_CalcStationOffsetAlongArc(_Point, _Arc, ref _dStation, ref _dOffset, 1E-05);
        }

        /// <summary>
        /// Inverse of eplGeoE_FindStaOffPointAlongArc. The offset is the radial gap between the
        /// point and the circle, positive to the right of travel. The station is the arc length
        /// from the start to the point's radial, measured in the arc's turning sense. Points whose
        /// radial lies outside the arc by more than _dStaTolerance give 1701; inside that tolerance
        /// they snap to the nearer end, and the call returns 1700.
        /// </summary>
        public static int eplGeoE_CalcStationOffsetAlongArc(Eps_Point _Point, Eps_Arc _Arc, ref double _dStation, ref double _dOffset, double _dStaTolerance)
        {
            double startDirection = 0.0;
            double endDirection = 0.0;
            double pointDirection = 0.0;
            double pointDistance = 0.0;
            double pivotArcLen = 0.0;
            Eps_Point slidePoint = new Eps_Point();
            // A point on the centre has no radial direction, so it cannot be located.
            if (eplGeoE_ArePntsDuplicates2D(_Arc.RadiusPnt, _Point))
            {
                return 1701;
            }

            // The start point is caught early, so its zero distance never reaches the direction
            // code.
            if (eplGeoE_ArePntsDuplicates2D(_Arc.StartPnt, _Point))
            {
                _dStation = 0.0;
                _dOffset = 0.0;
                return 1700;
            }

            eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Arc.StartPnt, ref startDirection);
            eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Arc.EndPnt, ref endDirection);
            eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Point, ref pointDirection);
            // slidePoint is the point moved along its radial onto the circle. Its distance from
            // the point is the unsigned offset, which comes out 0 when the point already lies on
            // the circle.
            eplGeoE_CalcPolarToXY(_Arc.RadiusPnt, pointDirection, _Arc.Radius, ref slidePoint);
            eplGeoE_CalcHorzDistBtwnTwoPnts(_Point, slidePoint, ref _dOffset);
            eplGeoE_CalcHorzDistBtwnTwoPnts(_Arc.RadiusPnt, _Point, ref pointDistance);
            // Sign rule: a clockwise arc has its centre on the right, so points outside the circle
            // are on the left and get a negative offset. A counterclockwise arc has its centre on
            // the left, so points inside are negative.
            if (_Arc.Direction == -1 && pointDistance > _Arc.Radius)
            {
                _dOffset = -_dOffset;
            }
            else if (_Arc.Direction == 1 && pointDistance < _Arc.Radius)
            {
                _dOffset = -_dOffset;
            }

            // Rotates the angles so the start radial is 0; every later test works on angles within
            // one turn, measured counterclockwise from the start.
            endDirection -= startDirection;
            pointDirection -= startDirection;
            startDirection = 0.0;
            endDirection = eplGeoE_NormalizeRadians(endDirection);
            pointDirection = eplGeoE_NormalizeRadians(pointDirection);
            // Provisional station for a counterclockwise arc: the angle from the start times the
            // radius. Example: centre (0,0), R 10, start (10,0), end (0,10), Direction 1. Point
            // (0,12) has pointDirection π/2, station 15.708 and offset +2.
            _dStation = pointDirection * _Arc.Radius;

            // A clockwise arc covers the angles from endDirection up to a full turn, so a
            // pointDirection below endDirection falls in the gap outside the arc.
            if (_Arc.Direction == -1)
            {
                if (pointDirection < endDirection)
                {
                    // First tries to snap to the end: the clockwise sweep from the end to the
                    // point's radial is how far past the end the point lies.
                    eplGeoE_CalcSweepAngle(-1, endDirection, pointDirection, ref pivotArcLen);
                    _dStation = pivotArcLen * _Arc.Radius;
                    if (_dStation - _dStaTolerance > 0.0)
                    {
                        // Then tries the start: the clockwise sweep from the point to the start
                        // radial. If both lengths exceed the tolerance, the point is off the arc.
                        eplGeoE_CalcSweepAngle(-1, pointDirection, startDirection, ref pivotArcLen);
                        _dStation = pivotArcLen * _Arc.Radius;
                        if (_dStation - _dStaTolerance > 0.0)
                        {
                            return 1701;
                        }
                        else
                        {
                            // 2πR here becomes 0 after the final clockwise flip below, which
                            // places the point at the start.
                            _dStation = (2 * Math.PI) * _Arc.Radius;
                        }
                    }
                    else
                    {
                        // (2π − Delta)·R becomes Delta·R after the flip, the full arc length,
                        // which places the point at the end.
                        _dStation = (2 * Math.PI - _Arc.Delta) * _Arc.Radius;
                    }
                }
            }
            else
            {
                // A counterclockwise arc covers 0 to endDirection, so anything larger is in the
                // gap. Example: with the arc above, point (7.07,−7.07) has pointDirection 7π/4. It
                // lies 39.27 past the end and 7.85 before the start, so 1701 is returned.
                if (pointDirection > endDirection)
                {
                    eplGeoE_CalcSweepAngle(1, endDirection, pointDirection, ref pivotArcLen);
                    _dStation = pivotArcLen * _Arc.Radius;
                    if (_dStation - _dStaTolerance > 0.0)
                    {
                        eplGeoE_CalcSweepAngle(1, pointDirection, startDirection, ref pivotArcLen);
                        _dStation = pivotArcLen * _Arc.Radius;
                        if (_dStation - _dStaTolerance > 0.0)
                        {
                            return 1701;
                        }
                        else
                        {
                            _dStation = 0.0;
                        }
                    }
                    else
                    {
                        _dStation = _Arc.Delta * _Arc.Radius;
                    }
                }
            }

            // For clockwise arcs the counterclockwise angle is converted into a clockwise one:
            // station = 2πR − station.
            if (_Arc.Direction == -1)
            {
                _dStation = 2 * Math.PI * _Arc.Radius - _dStation;
            }

            return 1700;
        }

        /// <summary>
        /// Sweep from _StartDir to _EndDir in the arc's sense. Clockwise (−1) takes start minus
        /// end, and any other value takes end minus start; both are normalized to one turn.
        /// Example: start π/2 and end 0 give π/2 clockwise and 3π/2 otherwise.
        /// </summary>
        public static void eplGeoE_CalcSweepAngle(int _ArcDir, double _StartDir, double _EndDir, ref double _SweepAngle)
        {
            if (_ArcDir == -1)
            {
                _SweepAngle = eplGeoE_NormalizeRadians(_StartDir - _EndDir);
                return;
            }

            _SweepAngle = eplGeoE_NormalizeRadians(_EndDir - _StartDir);
        }

        /// <summary>
        /// Arc length s = R·Δ, with Δ in radians; R 10 and Δ π/2 give 15.708.
        /// </summary>
        public static double eplGeoE_SolveArcLenByRadiusAndDelta(double _Radius, double _DeltaAngle)
        {
            double retval = 0.0;
            retval = _Radius * _DeltaAngle;
            return retval;
        }

        /// <summary>
        /// Builds an arc concentric with _OrigArc at distance _dOffsetDist. Offset direction 1 is
        /// to the right of travel and 2 to the left, as in eplGeoE_ConstructOffsetLine; which of
        /// them moves toward the centre depends on the arc's Direction. Fills the fields of the
        /// _OffsetArc passed in instead of assigning a new arc, and carries over the centre, Delta
        /// and Direction.
        /// </summary>
        public static int eplGeoE_ConstructOffsetArc(Eps_Arc _OrigArc, double _dOffsetDist, int _nOffsetDir, ref Eps_Arc _OffsetArc)
        {
            double startOffsetDir = 0.0;
            double endOffsetDir = 0.0;
            // The right of a clockwise arc and the left of a counterclockwise one are the centre
            // side, so the end points move toward the centre and the radius shrinks. Example:
            // clockwise arc, R 10, direction 1, distance 2 gives R 8.
            if ((_nOffsetDir == 1 && _OrigArc.Direction == -1) || (_nOffsetDir == 2 && _OrigArc.Direction == 1))
            {
                eplGeoE_CalcHorzDirBtwnTwoPnts(_OrigArc.StartPnt, _OrigArc.RadiusPnt, ref startOffsetDir);
                eplGeoE_CalcHorzDirBtwnTwoPnts(_OrigArc.EndPnt, _OrigArc.RadiusPnt, ref endOffsetDir);
                _OffsetArc.Radius = _OrigArc.Radius - _dOffsetDist;
                // A radius that collapses to zero within 1E-05 returns 1; Radius has already been
                // written by then.
                if (Math.Abs(_OffsetArc.Radius - 0.0) <= 1E-05)
                {
                    return 1;
                }
            }
            else
            {
                if ((_nOffsetDir == 1 && _OrigArc.Direction == 1) || (_nOffsetDir == 2 && _OrigArc.Direction == -1))
                {
                    eplGeoE_CalcHorzDirBtwnTwoPnts(_OrigArc.RadiusPnt, _OrigArc.StartPnt, ref startOffsetDir);
                    eplGeoE_CalcHorzDirBtwnTwoPnts(_OrigArc.RadiusPnt, _OrigArc.EndPnt, ref endOffsetDir);
                    _OffsetArc.Radius = _OrigArc.Radius + _dOffsetDist;
                }
                else
                {
                    // Any other combination, such as an offset direction other than 1 or 2 or an
                    // arc Direction other than ±1, returns 1 and leaves _OffsetArc unwritten.
                    return 1;
                }
            }

            Eps_Point offsetStartPnt = new Eps_Point();
            Eps_Point offsetEndPnt = new Eps_Point();
            // Each end point moves along its own radial, so the new ends stay on the same radials
            // as the source arc's ends.
            eplGeoE_CalcPolarToXY(_OrigArc.StartPnt, startOffsetDir, _dOffsetDist, ref offsetStartPnt);
            eplGeoE_CalcPolarToXY(_OrigArc.EndPnt, endOffsetDir, _dOffsetDist, ref offsetEndPnt);
            _OffsetArc.StartPnt = offsetStartPnt;
            _OffsetArc.EndPnt = offsetEndPnt;
            _OffsetArc.RadiusPnt = _OrigArc.RadiusPnt;
            _OffsetArc.Delta = _OrigArc.Delta;
            _OffsetArc.Direction = _OrigArc.Direction;
            return 0;
        }

        /// <summary>
        /// Builds a parallel line by moving both end points _dOffsetDist at a right angle:
        /// direction 1 is to the right of travel and 2 to the left. Example: (0,0)–(10,0) with
        /// distance 3 and direction 2 gives (0,3)–(10,3). Any other direction returns 1 and leaves
        /// _OffsetLine as a fresh empty line; success returns 0.
        /// </summary>
        public static int eplGeoE_ConstructOffsetLine(Eps_Line _OrigLine, double _dOffsetDist, int _nOffsetDir, ref Eps_Line _OffsetLine)
        {
            _OffsetLine = new Eps_Line();
            double baseDirection = 0.0;
            double offsetDirection = 0.0;
            eplGeoE_CalcHorzDirBtwnTwoPnts(_OrigLine.StartPnt, _OrigLine.EndPnt, ref baseDirection);
            switch (_nOffsetDir)
            {
                case 1:
                    offsetDirection = eplGeoE_NormalizeRadians(baseDirection - (Math.PI / 2));
                    break;

                case 2:
                    offsetDirection = eplGeoE_NormalizeRadians(baseDirection + (Math.PI / 2));
                    break;

                default:
                    return 1;
            }
            Eps_Point offsetPointStart = new Eps_Point();
            Eps_Point offsetPointEnd = new Eps_Point();
            eplGeoE_CalcPolarToXY(_OrigLine.StartPnt, offsetDirection, _dOffsetDist, ref offsetPointStart);
            eplGeoE_CalcPolarToXY(_OrigLine.EndPnt, offsetDirection, _dOffsetDist, ref offsetPointEnd);
            _OffsetLine.StartPnt = offsetPointStart;
            _OffsetLine.EndPnt = offsetPointEnd;
            return 0;
        }

        /// <summary>
        /// Finds the midpoint by stepping half the plan distance from the first point toward the
        /// second. z comes from the first point, because the polar step keeps the start's Z. Points
        /// within 1E-05 of each other return 6 and leave _MidPoint as a fresh empty point.
        /// </summary>
        public static int eplGeoE_CalcMidPointBetweenTwoPoints(Eps_Point _FirstPoint, Eps_Point _SecondPoint, ref Eps_Point _MidPoint)
        {
            _MidPoint = new Eps_Point();
            double distanceBetweenPoints = 0.0;
            double directionToSecondPoint = 0.0;
            eplGeoE_CalcHorzDistBtwnTwoPnts(_FirstPoint, _SecondPoint, ref distanceBetweenPoints);
            // eplGeoE_CalcHorzDistBtwnTwoPnts writes 0 for near-coincident points, so this test
            // catches them without reading its return code.
            if (distanceBetweenPoints == 0.0)
            {
                return 6;
            }
            else
            {
                if (eplGeoE_CalcHorzDirBtwnTwoPnts(_FirstPoint, _SecondPoint, ref directionToSecondPoint) != 0)
                {
                    return 6;
                }
            }

            eplGeoE_CalcPolarToXY(_FirstPoint, directionToSecondPoint, distanceBetweenPoints / 2, ref _MidPoint);
            return 0;
        }

        /// <summary>
        /// Intersects two infinite lines, each given as a point and a plan direction, and reports
        /// where the crossing lies relative to the two points. Returns 1103 for parallel lines,
        /// 1104 when the points coincide, 1106 when the crossing is behind both points, 1107 behind
        /// the first only, 1112 behind the second only, and 1104 otherwise. A point is behind the
        /// crossing when travelling from the crossing along that line's direction reaches it.
        /// </summary>
        public static int eplGeoE_IntersectTwoDirs2D(Eps_Point _FirstPnt, double _dFirstDir, Eps_Point _SecondPnt, double _dSecondDir, ref Eps_Point _InterPnt, double _dTolerance)
        {
            _InterPnt = new Eps_Point();
            double distBtwnIntAndFirst = 0.0;
            double distBtwnIntAndSecond = 0.0;
            double normalizedDifferenceFirst = 0.0;
            double normalizedDifferenceSecond = 0.0;
            double xIntercept1 = 0.0;
            double xIntercept2 = 0.0;
            double secondIntercept = 0.0;
            double firstIntercept = 0.0;
            double firstPntTolerance = _dTolerance;
            double secondPntTolerance = _dTolerance;
            double tanOfMax = 1E-10;
            // The angle tolerance for the parallel test starts at 1E-10 and is raised to either
            // point's tolerance from eplCalE_CalcPointTolerance when RevitDefines.GT finds that
            // tolerance larger.
            firstPntTolerance = eplCalE_CalcPointTolerance(_FirstPnt, _dTolerance, false);
            secondPntTolerance = eplCalE_CalcPointTolerance(_SecondPnt, _dTolerance, false);
            if (RevitDefines.GT(firstPntTolerance, tanOfMax, 0.0))
            {
                tanOfMax = firstPntTolerance;
            }

            if (RevitDefines.GT(secondPntTolerance, tanOfMax, 0.0))
            {
                tanOfMax = secondPntTolerance;
            }

            // The result takes the first point's z; only x and y are solved.
            _InterPnt.z = _FirstPnt.z;
            // Directions are normalized first so the vertical checks below can compare against
            // single values.
            _dFirstDir = eplGeoE_NormalizeRadians(_dFirstDir);
            _dSecondDir = eplGeoE_NormalizeRadians(_dSecondDir);
            if (eplGeoE_AreLinesParallel(_dFirstDir, _dSecondDir, tanOfMax))
            {
                return 1103;
            }

            if (eplGeoE_ArePntsDuplicates2D(_FirstPnt, _SecondPnt, _dTolerance))
            {
                _InterPnt.x = _FirstPnt.x;
                _InterPnt.y = _FirstPnt.y;
                return 1104;
            }

            // A vertical first line has no finite slope, so x is fixed at the first point's x and
            // y comes from the second line's y = m·x + b.
            if (RevitDefines.EQ(_dFirstDir, Math.PI / 2, 1E-10) || RevitDefines.EQ(_dFirstDir, RevitDefines.EPC_3PI_OVER_2, 1E-10))
            {
                _InterPnt.x = _FirstPnt.x;
                xIntercept2 = Math.Tan(_dSecondDir);
                secondIntercept = _SecondPnt.y - (xIntercept2 * _SecondPnt.x);
                _InterPnt.y = secondIntercept + (xIntercept2 * _InterPnt.x);
            }
            else if (RevitDefines.EQ(_dSecondDir, RevitDefines.EPC_PI_OVER_2, 1E-10) || RevitDefines.EQ(_dSecondDir, RevitDefines.EPC_3PI_OVER_2, 1E-10))
            {
                // The same for a vertical second line, with the roles swapped.
                _InterPnt.x = _SecondPnt.x;
                xIntercept1 = Math.Tan(_dFirstDir);
                xIntercept2 = _FirstPnt.y - (xIntercept1 * _FirstPnt.x);
                _InterPnt.y = (xIntercept1 * _InterPnt.x) + xIntercept2;
            }
            else
            {
                // General case: solve m1·x + b1 = m2·x + b2, giving x = (b2 − b1)/(m1 − m2).
                // Example: first line through (0,0) at π/4 (y = x), second through (4,0) at 3π/4
                // (y = −x + 4); they meet at (2,2).
                xIntercept1 = Math.Tan(_dFirstDir);
                xIntercept2 = Math.Tan(_dSecondDir);
                firstIntercept = _FirstPnt.y - (xIntercept1 * _FirstPnt.x);
                secondIntercept = _SecondPnt.y - (xIntercept2 * _SecondPnt.x);

                _InterPnt.x = -(firstIntercept - secondIntercept) / (xIntercept1 - xIntercept2);

                _InterPnt.y = (xIntercept1 * _InterPnt.x) + firstIntercept;
            }

            // Takes the directions from the crossing back to each point. When one matches that
            // line's own direction within 1E-10, the point lies beyond the crossing along the
            // line, so the crossing is behind it. In the example both directions from (2,2) differ
            // from the given ones, so 1104 is returned.
            if (eplGeoE_CalcHorzDirBtwnTwoPnts(_InterPnt, _FirstPnt, ref distBtwnIntAndFirst) == 1105)
            {
                distBtwnIntAndFirst = 0.0;
            }

            if (eplGeoE_CalcHorzDirBtwnTwoPnts(_InterPnt, _SecondPnt, ref distBtwnIntAndSecond) == 1105)
            {
                distBtwnIntAndSecond = 0.0;
            }

            normalizedDifferenceFirst = Math.Abs(distBtwnIntAndFirst - _dFirstDir);
            normalizedDifferenceSecond = Math.Abs(distBtwnIntAndSecond - _dSecondDir);
            if (normalizedDifferenceFirst <= 1E-10 && normalizedDifferenceSecond <= 1E-10)
            {
                return 1106;
            }

            if (normalizedDifferenceFirst <= 1E-10 && normalizedDifferenceSecond > 1E-10)
            {
                return 1107;
            }

            if (normalizedDifferenceFirst > 1E-10 && normalizedDifferenceSecond <= 1E-10)
            {
                return 1112;
            }

            return 1104;
        }

        /// <summary>
        /// Widens a tolerance for large coordinates. Each coordinate (z only when _Is3D) with
        /// magnitude 100000 or more gets a candidate tolerance from eplCalE_CalcTolerance. A
        /// candidate replaces the running value only where RevitDefines.GT finds it larger, so the
        /// largest one is returned. Widening is attempted only when _Tolerance passes
        /// RevitDefines.EQ against 0.00001; otherwise the input is returned unchanged. Example: x =
        /// 123456.7 gives a candidate of 1E-09, below 0.00001.
        /// </summary>
        public static double eplCalE_CalcPointTolerance(Eps_Point _Point, double _Tolerance, bool _Is3D)
        {
            double differenceCalculatedX = _Tolerance;
            double differenceCalculatedY = _Tolerance;
            double differenceCalculatedZ = _Tolerance;
            double retval = _Tolerance;

            if (RevitDefines.EQ(_Tolerance, 0.00001, 0.0))
            {
                if (Math.Abs(_Point.x) >= 100000)
                {
                    differenceCalculatedX = eplCalE_CalcTolerance(_Point.x);
                }

                if (Math.Abs(_Point.y) >= 100000)
                {
                    differenceCalculatedY = eplCalE_CalcTolerance(_Point.y);
                }

                if (_Is3D)
                {
                    if (Math.Abs(_Point.z) >= 100000)
                    {
                        differenceCalculatedZ = eplCalE_CalcTolerance(_Point.z);
                    }
                }

                if (RevitDefines.GT(differenceCalculatedX, retval, 0.0))
                {
                    retval = differenceCalculatedX;
                }

                if (RevitDefines.GT(differenceCalculatedY, retval, 0.0))
                {
                    retval = differenceCalculatedY;
                }

                if (_Is3D)
                {
                    if (RevitDefines.GT(differenceCalculatedZ, retval, 0.0))
                    {
                        retval = differenceCalculatedZ;
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Tolerance scaled to a value's digit count: 10^−(15 − n), where n comes from GetBase10,
        /// so it sits 15 orders of magnitude below 10^n. Example: 123456.7 has n 6, giving 1E-09;
        /// 2500000 has n 7, giving 1E-08.
        /// </summary>
        public static double eplCalE_CalcTolerance(double _Value)
        {
            double retval = 1.0;
            long Base10 = 0;
            Base10 = GetBase10(_Value);
            retval = Math.Pow(10.0, (double)(-(15 - Base10)));
            return retval;
        }

        /// <summary>
        /// For |value| of 1 or more this is the count of integer digits, (int)log10 + 1, so 999
        /// gives 3 and 1000 gives 4. Below 1 the logarithm is negative and truncates toward zero:
        /// 0.05 has log −1.30 and returns −1. A value that RevitDefines.EQ judges to be zero
        /// returns 1.
        /// </summary>
        public static int GetBase10(double _Value)
        {
            double logValue;
            int base10;
            if (RevitDefines.EQ(_Value, 0.0, 0.0))
            {
                return 1;
            }

            logValue = Math.Log10(Math.Abs(_Value));
            base10 = 0;
            if (RevitDefines.GE(logValue, 0.0, 0.0))
            {
                base10 = (int)logValue + 1;
            }
            else if (RevitDefines.LT(logValue, 0.0, 0.0))
            {
                base10 = (int)logValue;
            }

            return base10;
        }

        /// <summary>
        /// Line overload: takes each line's start-to-end direction and compares the two. A
        /// zero-length line gets direction 0, because the direction call leaves its output
        /// untouched.
        /// </summary>
        public static bool eplGeoE_AreLinesParallel(Eps_Line _FirstLine, Eps_Line _SecondLine, double _dTolerance)
        {
            double firstDir = 0.0;
            double secondDir = 0.0;
            eplGeoE_CalcHorzDirBtwnTwoPnts(_FirstLine.StartPnt, _FirstLine.EndPnt, ref firstDir);
            eplGeoE_CalcHorzDirBtwnTwoPnts(_SecondLine.StartPnt, _SecondLine.EndPnt, ref secondDir);
            return eplGeoE_AreLinesParallel(firstDir, secondDir, _dTolerance);
        }

        /// <summary>
        /// Reports parallel when the directions agree within _dTolerance, or when the reversed
        /// first direction (plus π, normalized) agrees with the second, so lines running in
        /// opposite directions also count. Example: 0.5 and 0.5 + π match. Only the first direction
        /// is reversed; the second is used as given.
        /// </summary>
        public static bool eplGeoE_AreLinesParallel(double _dFirstLineDir, double _dSecondLineDir, double _dTolerance)
        {
            if (Math.Abs(_dFirstLineDir - _dSecondLineDir) <= _dTolerance)
            {
                return true;
            }
            else
            {
                if (Math.Abs(eplGeoE_NormalizeRadians(_dFirstLineDir + Math.PI) - _dSecondLineDir) <= _dTolerance)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 3D overload with the default 1E-05 tolerance.
        /// </summary>
        public static bool eplGeoE_ArePntsDuplicates3D(Eps_Point _FirstCheckPnt, Eps_Point _SecondCheckPnt)
        {
            return eplGeoE_ArePntsDuplicates3D(_FirstCheckPnt, _SecondCheckPnt, 1E-05);
        }

        /// <summary>
        /// Compares the squared 3D distance with the squared tolerance, which avoids the square
        /// root. The test is inclusive, so points exactly _dTolerance apart count as duplicates.
        /// Unlike the 2D test, there is no per-point widening.
        /// </summary>
        public static bool eplGeoE_ArePntsDuplicates3D(Eps_Point _FirstCheckPnt, Eps_Point _SecondCheckPnt, double _dTolerance)
        {
            double deltaX;
            double deltaY;
            double deltaZ;
            bool isDuplicate;
            isDuplicate = false;
            deltaX = _FirstCheckPnt.x - _SecondCheckPnt.x;
            deltaY = _FirstCheckPnt.y - _SecondCheckPnt.y;
            deltaZ = _FirstCheckPnt.z - _SecondCheckPnt.z;
            if (deltaX * deltaX + deltaY * deltaY + deltaZ * deltaZ <= _dTolerance * _dTolerance)
            {
                isDuplicate = true;
            }

            return isDuplicate;
        }

        /// <summary>
        /// Builds an arc from its start (_PntOfArc), centre and end (_PntOfTangency) and a turning
        /// Direction. The radius comes from the start; if the end's radius differs by more than
        /// 1E-05, the end is moved along its radial onto the start's circle. Delta is the sweep
        /// between the two radials in the given sense, so Direction decides which of the two
        /// possible arcs is described.
        /// </summary>
        public static void eplGeoE_CalcArcStructFromPCAndPTAndRP(Eps_Point _PntOfArc, Eps_Point _RadiusPoint, Eps_Point _PntOfTangency, int _nDirection, ref Eps_Arc _ArcStruct)
        {
            _ArcStruct = new Eps_Arc();
            double startDir = 0.0;
            double endDir = 0.0;
            double startRadius = 0.0;
            double endRadius = 0.0;
            _ArcStruct.StartPnt = _PntOfArc;
            _ArcStruct.RadiusPnt = _RadiusPoint;
            _ArcStruct.EndPnt = _PntOfTangency;
            eplGeoE_CalcHorzDistBtwnTwoPnts(_ArcStruct.RadiusPnt, _ArcStruct.StartPnt, ref startRadius);
            eplGeoE_CalcHorzDistBtwnTwoPnts(_ArcStruct.RadiusPnt, _ArcStruct.EndPnt, ref endRadius);
            // Example: centre (0,0), start (10,0), end (0,10.5). The radii 10 and 10.5 differ, so
            // the end becomes (0,10).
            if (Math.Abs(startRadius - endRadius) <= 1E-05)
            {
                _ArcStruct.Radius = startRadius;
            }
            else
            {
                eplGeoE_CalcHorzDirBtwnTwoPnts(_ArcStruct.RadiusPnt, _ArcStruct.EndPnt, ref endDir);
                Eps_Point adjustedEndPnt = new Eps_Point();
                eplGeoE_CalcPolarToXY(_ArcStruct.RadiusPnt, endDir, startRadius, ref adjustedEndPnt);
                _ArcStruct.EndPnt = adjustedEndPnt;
                _ArcStruct.Radius = startRadius;
            }

            _ArcStruct.Direction = _nDirection;
            eplGeoE_CalcHorzDirBtwnTwoPnts(_ArcStruct.RadiusPnt, _ArcStruct.StartPnt, ref startDir);
            eplGeoE_CalcHorzDirBtwnTwoPnts(_ArcStruct.RadiusPnt, _ArcStruct.EndPnt, ref endDir);
            double _SweepAngle = 0.0;
            // Continuing the example, Direction 1 gives Delta π/2 and −1 gives 3π/2. Coincident
            // start and end give Delta 0, not a full circle.
            eplGeoE_CalcSweepAngle(_ArcStruct.Direction, startDir, endDir, ref _SweepAngle);
            _ArcStruct.Delta = _SweepAngle;
        }

        /// <summary>
        /// Plan bounding box of an arc. It uses the start and end points plus each of the four
        /// points where the full circle reaches its extreme x or y, each kept only if it lies on
        /// the arc within 1E-05. Those axis points take the centre's z, so when any of them
        /// qualifies the z range also covers the centre's z.
        /// </summary>
        public static void eplGeoE_FindMinMaxOfArc(Eps_Arc _Arc, ref Eps_Point _MinPnt, ref Eps_Point _MaxPnt)
        {
            _MinPnt = new Eps_Point();
            _MaxPnt = new Eps_Point();
            int count = 0;
            Eps_Point checActParPoint = new Eps_Point();
            // Min starts at MaxValue and max at MinValue (the most negative double), so the first
            // point sets both.
            _MinPnt.x = double.MaxValue;
            _MaxPnt.x = double.MinValue;
            _MinPnt.y = double.MaxValue;
            _MaxPnt.y = double.MinValue;
            _MinPnt.z = double.MaxValue;
            _MaxPnt.z = double.MinValue;
            CalcMinMax(_Arc.StartPnt, ref _MinPnt, ref _MaxPnt);
            CalcMinMax(_Arc.EndPnt, ref _MinPnt, ref _MaxPnt);
            for (count = 0; count < 4; ++count)
            {
                // count 0 to 3 gives the radials 0, π/2, π and 3π/2: east, north, west and south
                // of the centre. Example: a counterclockwise arc with centre (0,0) and R 10 from
                // (10,0) to (0,10) keeps only the east and north points, so x and y both run from
                // 0 to 10.
                eplGeoE_CalcPolarToXY(_Arc.RadiusPnt, eplGeoE_NormalizeRadians(0.0 + (count * Math.PI / 2)), _Arc.Radius, ref checActParPoint);
                if (eplGeoE_IsPointOnArc2D(checActParPoint, _Arc, 1E-05))
                {
                    CalcMinMax(checActParPoint, ref _MinPnt, ref _MaxPnt);
                }
            }
        }

        /// <summary>
        /// Grows the running box in each axis independently, changing the min and max points in
        /// place.
        /// </summary>
        public static void CalcMinMax(Eps_Point pPoint, ref Eps_Point pMinPnt, ref Eps_Point pMaxPnt)
        {
            pMinPnt.x = Math.Min(pMinPnt.x, pPoint.x);
            pMaxPnt.x = Math.Max(pMaxPnt.x, pPoint.x);
            pMinPnt.y = Math.Min(pMinPnt.y, pPoint.y);
            pMaxPnt.y = Math.Max(pMaxPnt.y, pPoint.y);
            pMinPnt.z = Math.Min(pMinPnt.z, pPoint.z);
            pMaxPnt.z = Math.Max(pMaxPnt.z, pPoint.z);
        }

        /// <summary>
        /// On-arc test in plan. The point's distance from the centre must match the radius within
        /// _dPointTolerance, and its radial must then fall inside the swept range. An arc whose
        /// start and end coincide within the tolerance is treated as a full circle, so any point on
        /// the circle passes.
        /// </summary>
        public static bool eplGeoE_IsPointOnArc2D(Eps_Point _Point, Eps_Arc _Arc, double _dPointTolerance)
        {
            double radiusDist = 0.0;
            double fromDir = 0.0;
            double toDir = 0.0;
            double sweep = 0.0;
            bool result = false;
            // With _dPointTolerance as the minimum distance, a point within that distance of the
            // centre reads as radius 0.
            eplGeoE_CalcHorzDistBtwnTwoPnts(_Arc.RadiusPnt, _Point, ref radiusDist, _dPointTolerance);
            if (RevitDefines.LT(radiusDist, _Arc.Radius, _dPointTolerance) || RevitDefines.GT(radiusDist, _Arc.Radius, _dPointTolerance))
            {
                result = false;
            }
            else
            {
                if (eplGeoE_ArePntsDuplicates2D(_Arc.StartPnt, _Arc.EndPnt, _dPointTolerance))
                {
                    result = true;
                }
                else
                {
                    // Clockwise: the clockwise sweep from the point to the end must not exceed
                    // Delta. Counterclockwise: the counterclockwise sweep from the start to the
                    // point must not exceed it. Example: counterclockwise arc R 10 from (10,0) to
                    // (0,10) and point (−10,0): the sweep π exceeds Delta π/2, so false.
                    if (_Arc.Direction == -1)
                    {
                        eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Point, ref fromDir);
                        eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Arc.EndPnt, ref toDir);
                    }
                    else
                    {
                        eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Arc.StartPnt, ref fromDir);
                        eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.RadiusPnt, _Point, ref toDir);
                    }

                    eplGeoE_CalcSweepAngle(_Arc.Direction, fromDir, toDir, ref sweep);
                    if (RevitDefines.LE(sweep, _Arc.Delta, 1E-10))
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Segment test. A cheap bounding-box rejection with the tolerance comes first. The point
        /// is then projected onto the segment and accepted only if the foot lies within tolerance
        /// of it. The tolerance is passed by ref only because eplGeoE_ProjectPointOnLine2D declares
        /// it that way; that method does not change it.
        /// </summary>
        public static bool eplGeoE_IsPointOnLine2D(Eps_Point _Point, Eps_Line _Line, double _dPointTolerance)
        {
            Eps_Point newProjectedParPoint = new Eps_Point();
            if (RevitDefines.LT(_Point.x, Math.Min(_Line.StartPnt.x, _Line.EndPnt.x), _dPointTolerance) || RevitDefines.GT(_Point.x, Math.Max(_Line.StartPnt.x, _Line.EndPnt.x), _dPointTolerance) || RevitDefines.LT(_Point.y, Math.Min(_Line.StartPnt.y, _Line.EndPnt.y), _dPointTolerance) || RevitDefines.GT(_Point.y, Math.Max(_Line.StartPnt.y, _Line.EndPnt.y), _dPointTolerance))
            {
                return false;
            }

            if (eplGeoE_ProjectPointOnLine2D(_Point, _Line, ref newProjectedParPoint, ref _dPointTolerance) == 1700)
            {
                if (eplGeoE_ArePntsDuplicates2D(_Point, newProjectedParPoint, _dPointTolerance))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Drops a perpendicular from the point to the segment. The length along the line is
        /// pntLength·cos(angle), and the foot is placed that far from the start. A foot before the
        /// start or past the end returns 1701, unless it is within _dPntTolerance of that end, in
        /// which case it snaps to the end point. Returns 1700 for feet on the segment.
        /// </summary>
        public static int eplGeoE_ProjectPointOnLine2D(Eps_Point _PointToProj, Eps_Line _Line, ref Eps_Point _ProjPnt, ref double _dPntTolerance)
        {
            double lineDirection = 0.0, pntDirection = 0.0, lineLength = 0.0,
                   pntLength = 0.0, angleBetween = 0.0, projLength = 0.0;

            // The line's inverse uses the default 1E-05, so a zero-length line leaves
            // lineDirection and lineLength at 0.
            eplGeoE_InversePoints(_Line.StartPnt, _Line.EndPnt, ref lineDirection, ref lineLength);
           
            if (eplGeoE_InversePoints(_Line.StartPnt, _PointToProj, ref pntDirection, ref pntLength) == 1105)
            {
                _ProjPnt = _PointToProj;
                return 1700;
            }
           
            angleBetween = lineDirection - pntDirection;
            // Example: line (0,0)–(10,0) and point (12,3). projLength 12 exceeds 10 and the foot
            // (12,0) is 2 from the end, so 1701 is returned, with that foot still in _ProjPnt.
            // Point (4,3) gives foot (4,0) and 1700.
            projLength = pntLength * Math.Cos(angleBetween);
            
            eplGeoE_CalcPolarToXY(_Line.StartPnt, lineDirection, projLength, ref _ProjPnt);
            
            if (projLength < 0.0)
            {
                if (!eplGeoE_ArePntsDuplicates2D(_Line.StartPnt, _ProjPnt, _dPntTolerance))
                {
                    return 1701;
                }

                _ProjPnt = _Line.StartPnt;
            }
            else if (projLength > lineLength)
            {
                if (!eplGeoE_ArePntsDuplicates2D(_Line.EndPnt, _ProjPnt, _dPntTolerance))
                {
                    return 1701;
                }

                _ProjPnt = _Line.EndPnt;
            }

            return 1700;
        }

        /// <summary>
        /// Axis-aligned box overlap for two segments taken by their end points. The boxes are apart
        /// when, per RevitDefines.LT or GT with _dPointTolerance, one box's maximum lies below the
        /// other's minimum on x or y. Used as a quick rejection before exact intersection work;
        /// callers build a corner-to-corner line from a circle to reuse it for circles.
        /// </summary>
        public static bool eplGeoE_DoBoundingBoxesOverlap(Eps_Line _LineOne, Eps_Line _LineTwo, double _dPointTolerance)
        {
            bool returnValue;

            if (RevitDefines.LT(Math.Max(_LineOne.StartPnt.x, _LineOne.EndPnt.x), Math.Min(_LineTwo.StartPnt.x, _LineTwo.EndPnt.x), _dPointTolerance))
            {
                returnValue = false;
            }
            else if (RevitDefines.GT(Math.Min(_LineOne.StartPnt.x, _LineOne.EndPnt.x), Math.Max(_LineTwo.StartPnt.x, _LineTwo.EndPnt.x), _dPointTolerance))
            {
                returnValue = false;
            }
            else if (RevitDefines.LT(Math.Max(_LineOne.StartPnt.y, _LineOne.EndPnt.y), Math.Min(_LineTwo.StartPnt.y, _LineTwo.EndPnt.y), _dPointTolerance))
            {
                returnValue = false;
            }
            else if (RevitDefines.GT(Math.Min(_LineOne.StartPnt.y, _LineOne.EndPnt.y), Math.Max(_LineTwo.StartPnt.y, _LineTwo.EndPnt.y), _dPointTolerance))
            {
                returnValue = false;
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Plain Euclidean distance from separate coordinates; Math.Pow with exponent 2 squares
        /// each component.
        /// </summary>
        public static double eplGeoE_CalcPlaneDistBtwnTwoPnts(double _dFirstPntRightLeft, double _dFirstPntUpDown, double _dSecondPntRightLeft, double _dSecondPntUpDown)
        {
            double distance = 0;
            double component1 = 0;
            double component2 = 0;

            component1 = _dSecondPntRightLeft - _dFirstPntRightLeft;
            component2 = _dSecondPntUpDown - _dFirstPntUpDown;

            distance = Math.Sqrt(Math.Pow(component1, 2) + Math.Pow(component2, 2));
            return distance;
        }

        /// <summary>
        /// Component-wise difference, final minus initial, including z; the new point serves as a
        /// vector.
        /// </summary>
        public static void eplGeoE_MakeVector(Eps_Point _InitialPnt, Eps_Point _FinalPnt, ref Eps_Point _Vector)
        {
            _Vector = new Eps_Point();
            _Vector.x = _FinalPnt.x - _InitialPnt.x;
            _Vector.y = _FinalPnt.y - _InitialPnt.y;
            _Vector.z = _FinalPnt.z - _InitialPnt.z;
        }

        /// <summary>
        /// Returns 1700 when both end points of line one project onto line two (allowing the
        /// tolerance at its ends) and 1701 otherwise. It checks only where the feet fall along line
        /// two, not how far line one lies from it.
        /// </summary>
        public static int eplGeoE_CheckIfLineInsideLine(Eps_Line _LineOne, Eps_Line _LineTwo, double _dPointTolerance)
        {
            Eps_Point projPoint = new Eps_Point();
            if (eplGeoE_ProjectPointOnLine2D(_LineOne.StartPnt, _LineTwo, ref projPoint, ref _dPointTolerance) == 1701)
            {
                return 1701;
            }

            if (eplGeoE_ProjectPointOnLine2D(_LineOne.EndPnt, _LineTwo, ref projPoint, ref _dPointTolerance) == 1701)
            {
                return 1701;
            }
            return 1700;
        }

        /// <summary>
        /// Central angle from chord and radius: Δ = 2·asin(c / 2R). A chord longer than the
        /// diameter returns 1210 and leaves the angle at 0. Example: chord 10 and radius 10 give
        /// 2·asin(0.5) = π/3.
        /// </summary>
        public static int eplGeoE_SolveDeltaByChordLenAndRadius(double _dChordLength, double _dRadius, ref double _dDeltaAngle)
        {
            _dDeltaAngle = 0.0;
            if (_dChordLength > (2 * _dRadius))
            {
                return 1210;
            }

            _dDeltaAngle = 2 * Math.Asin(_dChordLength / (2 * _dRadius));
            return 0;
        }

        /// <summary>
        /// Tangent length T = R·tan(Δ/2), the distance from each tangent point to the tangent
        /// intersection point. Example: R 10 and Δ π/2 give 10. At Δ = π the tangents are parallel
        /// and tan is unbounded, so 0 is returned.
        /// </summary>
        public static double eplGeoE_SolveTanLenByRadiusAndDelta(double _dRadius, double _dDeltaAngle)
        {
            double tanLen = 0;
            if (Math.Abs(_dDeltaAngle - Math.PI) < 1E-10)
            {
                tanLen = 0;
            }
            else
            {
                tanLen = _dRadius * Math.Tan(_dDeltaAngle / 2);
            }

            return tanLen;
        }

        /// <summary>
        /// Centre of a circular curve from the curve start, the tangent intersection point and the
        /// curve end. A perpendicular to each tangent is erected at its tangent point, and the two
        /// infinite lines are intersected. Example: PC (0,0), PI (10,0), PT (10,10): the
        /// perpendiculars x = 0 and y = 10 meet at (0,10). With PT (10,−10) they meet at (0,−10).
        /// </summary>
        public static void eplGeoE_CalcRadiusPointFromPCAndPIAndPT(Eps_Point _PntOfCurve, Eps_Point _PntOfInter, Eps_Point _PntOfTangency, ref Eps_Point _RadiusPoint)
        {
            double direction = 0.0;
            double firstDir = 0.0;
            double secondDir = 0.0;

            eplGeoE_CalcHorzDirBtwnTwoPnts(_PntOfCurve, _PntOfInter, ref direction);
            firstDir = direction - (Math.PI / 2);
            firstDir = eplGeoE_NormalizeRadians(firstDir);

            eplGeoE_CalcHorzDirBtwnTwoPnts(_PntOfTangency, _PntOfInter, ref direction);
            secondDir = direction + (Math.PI / 2);
            secondDir = eplGeoE_NormalizeRadians(secondDir);

            eplGeoE_IntersectTwoDirs2D(_PntOfCurve, firstDir, _PntOfTangency, secondDir, ref _RadiusPoint, 0);
        }

        /// <summary>
        /// Rotates _Point in place about _ReferencePoint by _dRotation radians, counterclockwise
        /// for positive values, by going through polar coordinates. A rotation of exactly zero is
        /// skipped and leaves the point as is. Example: (10,0) rotated about (0,0) by π/2 becomes
        /// (0,10). The rotated point takes the reference point's Z; a point on the reference stays
        /// there, since its distance is 0.
        /// </summary>
        public static void eplGeoE_RotatePoint(ref Eps_Point _Point, Eps_Point _ReferencePoint, double _dRotation)
        {
            if (!_dRotation.Equals(0))
            {
                double direction = 0.0;
                double distance = 0.0;
                eplGeoE_CalcXYToPolar(_ReferencePoint, _Point, ref direction, ref distance);
                eplGeoE_CalcPolarToXY(_ReferencePoint, direction + _dRotation, distance, ref _Point);
            }
        }

        /// <summary>
        /// Plan distance, then direction, from the first point to the second. Near-coincident
        /// points give distance 0 and leave the direction output as the caller passed it.
        /// </summary>
        public static void eplGeoE_CalcXYToPolar(Eps_Point _pStartPnt, Eps_Point _pSecondPnt, ref double _pPolarDirection, ref double _pPolarDistance)
        {
            eplGeoE_CalcHorzDistBtwnTwoPnts(_pStartPnt, _pSecondPnt, ref _pPolarDistance);
            eplGeoE_CalcHorzDirBtwnTwoPnts(_pStartPnt, _pSecondPnt, ref _pPolarDirection);
        }

        /// <summary>
        /// 3D polar step. The vertical angle splits the slope distance into a horizontal part
        /// (cos), which is spread over x and y by the plan direction, and a rise (sin). Example:
        /// slope 10 at vertical π/6 gives 8.66 horizontally and 5 up.
        /// </summary>
        public static void eplGeoE_CalcPolarToXYZ(Eps_Point _StartPnt, double _dHorzPolarDirection, double _dVertPolarDirection, double _dPolarSlopeDistance, ref Eps_Point _NewPnt)
        {
            double dHorzPolarDistance = 0.0;
            _NewPnt = new Eps_Point();
            dHorzPolarDistance = Math.Cos(_dVertPolarDirection) * _dPolarSlopeDistance;
            _NewPnt.x = _StartPnt.x + Math.Cos(_dHorzPolarDirection) * dHorzPolarDistance;
            _NewPnt.y = _StartPnt.y + Math.Sin(_dHorzPolarDirection) * dHorzPolarDistance;
            _NewPnt.z = _StartPnt.z + Math.Sin(_dVertPolarDirection) * _dPolarSlopeDistance;
        }

        /// <summary>
        /// Inverse of eplGeoE_CalcPolarToXYZ. Outputs are zeroed first, so any part that the
        /// helpers refuse for coincident points stays 0. The slope distance uses 1E-05, the plan
        /// direction its default 1E-05 and the vertical direction 0. A point straight above the
        /// start gives plan direction 0 and vertical π/2.
        /// </summary>
        public static void eplGeoE_CalcXYZToPolar(Eps_Point _StartPnt, Eps_Point _EndPnt, ref double _dHorzPolarDirection, ref double _dVertPolarDirection, ref double _dPolarSlopeDistance)
        {
            _dHorzPolarDirection = 0.0;
            _dVertPolarDirection = 0.0;
            _dPolarSlopeDistance = 0.0;

            eplGeoE_CalcSlopeDistBtwnTwoPnts(_StartPnt, _EndPnt, ref _dPolarSlopeDistance, 0.00001);
            eplGeoE_CalcHorzDirBtwnTwoPnts(_StartPnt, _EndPnt, ref _dHorzPolarDirection);
            eplGeoE_CalcVertDirBtwnTwoPnts(_StartPnt, _EndPnt, ref _dVertPolarDirection, 0.0);
        }

        /// <summary>
        /// 3D distance from Revit's XYZ.DistanceTo on both points. Distances at or below MinDist
        /// give 0 and return 1113; others are written as they are, with 0 returned.
        /// </summary>
        public static int eplGeoE_CalcSlopeDistBtwnTwoPnts(Eps_Point _FirstPnt, Eps_Point _SecondPnt, ref double _dDistance, double MinDist)
        {
            double xdist = 0.0;
            xdist = _FirstPnt.XYZ.DistanceTo(_SecondPnt.XYZ);

            if (xdist <= MinDist)
            {
                _dDistance = 0.0;
                return 1113;
            }

            _dDistance = xdist;
            return 0;
        }

        /// <summary>
        /// Vertical angle from the plan to the line joining the points: Atan2(rise, plan distance).
        /// It lies in −π/2 to π/2 and is positive going up. Example: a rise of 5 over a plan
        /// distance of 5 gives π/4. Points within _dMinDist of each other in 3D return 1113 and
        /// leave the output untouched.
        /// </summary>
        public static int eplGeoE_CalcVertDirBtwnTwoPnts(Eps_Point _FirstPnt, Eps_Point _SecondPnt, ref double _dDirection, double _dMinDist)
        {
            double delta = 0.0;
            double flatDist = 0.0;

            if (eplGeoE_ArePntsDuplicates3D(_FirstPnt, _SecondPnt, _dMinDist))
            {
                return 1113;
            }

            delta = _SecondPnt.z - _FirstPnt.z;
            flatDist = eplGeoE_CalcPlaneDistBtwnTwoPnts(_FirstPnt.x, _FirstPnt.y, _SecondPnt.x, _SecondPnt.y);
            if (delta != 0.0 || flatDist != 0.0)
            {
                _dDirection = Math.Atan2(delta, flatDist);
                return 0;
            }

            return 1113;
        }

        /// <summary>
        /// Direction of the tangent entering the arc at its start. For Delta below π it runs from
        /// the start toward the tangent intersection point. For Delta of exactly π (within 1E-10)
        /// it returns 1211, because the tangents are parallel. Example: counterclockwise arc, R 10,
        /// centre (0,0), from (10,0) to (0,10): the intersection point is (10,10), giving π/2.
        /// </summary>
        public static int eplGeoE_CalcTangentInDirOfArc(Eps_Arc _Arc, ref double _dTangentInDir)
        {
            Eps_Point pointOfIntersect = new Eps_Point();
            int retval = 0;
            Eps_Arc invertedArc = new Eps_Arc();
            retval = eplGeoE_SolvePIByArcStruct(_Arc, ref pointOfIntersect);
            switch (retval)
            {
                case 0:
                    eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.StartPnt, pointOfIntersect, ref _dTangentInDir);

                    break;

                case 1211:
                    return 1211;

                case 1212:
                    // Arcs with Delta over π return 1212 from the intersection solver, so a copy
                    // is given the reversed Direction and the complementary sweep.
                    invertedArc = new Eps_Arc(_Arc);
                    if (_Arc.Direction == -1)
                    {
                        invertedArc.Direction = 1;
                    }
                    else
                    {
                        invertedArc.Direction = -1;
                    }

                    // Complementary arc: same end points, opposite turning, sweep 2*PI - delta, so
                    // its tangent intersection is defined. This arc leaves its start point away
                    // from that intersection point.
                    invertedArc.Delta = 2 * Math.PI - _Arc.Delta;
                    eplGeoE_SolvePIByArcStruct(invertedArc, ref pointOfIntersect);
                    eplGeoE_CalcHorzDirBtwnTwoPnts(pointOfIntersect, _Arc.StartPnt, ref _dTangentInDir);
                    break;

                default:
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Intersection point of the arc's tangents at start and end. It lies on the radial that
        /// bisects the sweep, at distance R + E = R / cos(Δ/2) from the centre. Returns 1211 for a
        /// semicircle (parallel tangents) and 1212 for Delta over π, in both cases without writing
        /// the point; otherwise returns 0.
        /// </summary>
        public static int eplGeoE_SolvePIByArcStruct(Eps_Arc _ArcStruct, ref Eps_Point _PIPoint)
        {
            double dirOfStart = 0;
            double chordBisector = 0;
            double externalLen = 0;

            if (Math.Abs(_ArcStruct.Delta - Math.PI) < 1E-10)
            {
                return 1211;
            }

            if (_ArcStruct.Delta > Math.PI)
            {
                return 1212;
            }

            eplGeoE_CalcHorzDirBtwnTwoPnts(_ArcStruct.RadiusPnt, _ArcStruct.StartPnt, ref dirOfStart);
            // The bisecting radial is the start radial turned by half the sweep in the arc's
            // sense.
            if (_ArcStruct.Direction == -1)
            {
                chordBisector = dirOfStart - (_ArcStruct.Delta / 2);
            }
            else
            {
                chordBisector = dirOfStart + (_ArcStruct.Delta / 2);
            }

            // Example: R 10 and Delta π/2 give E = 10·(√2 − 1) = 4.142, so the point is 14.142
            // from the centre on the 45° radial, at (10,10) for a start at (10,0).
            externalLen = eplGeoE_SolveExternByRadiusAndDelta(_ArcStruct.Radius, _ArcStruct.Delta);
            eplGeoE_CalcPolarToXY(_ArcStruct.RadiusPnt, chordBisector, (_ArcStruct.Radius + externalLen), ref _PIPoint);
            return 0;
        }

        /// <summary>
        /// External distance E = R·(sec(Δ/2) − 1), the gap from the arc midpoint to the tangent
        /// intersection point. Abs keeps it non-negative when cos(Δ/2) is negative. At Δ = π the
        /// secant is unbounded, so 0 is returned.
        /// </summary>
        public static double eplGeoE_SolveExternByRadiusAndDelta(double _dRadius, double _dDeltaAngle)
        {
            double externLen = 0;
            if (Math.Abs(_dDeltaAngle - Math.PI) < 1E-10)
            {
                externLen = 0;
            }
            else
            {
                externLen = Math.Abs(_dRadius * ((1 / Math.Cos(_dDeltaAngle / 2)) - 1));
            }

            return externLen;
        }

        /// <summary>
        /// Direction of the tangent leaving the arc at its end. For Delta below π it runs from the
        /// tangent intersection point toward the end. Example: the counterclockwise quarter arc
        /// from (10,0) to (0,10) gives the direction from (10,10) to (0,10), which is π.
        /// Semicircles return 1211, and arcs over π go through the complementary arc.
        /// </summary>
        public static int eplGeoE_CalcTangentOutDirOfArc(Eps_Arc _Arc, ref double _dTangentOutDir)
        {
            Eps_Point pointOfIntersect = new Eps_Point();
            int retval = 0;
            Eps_Arc invertedArc = new Eps_Arc();
            retval = eplGeoE_SolvePIByArcStruct(_Arc, ref pointOfIntersect);
            switch (retval)
            {
                case 0:
                    eplGeoE_CalcHorzDirBtwnTwoPnts(pointOfIntersect, _Arc.EndPnt, ref _dTangentOutDir);

                    break;

                case 1211:
                    return 1211;

                case 1212:
                    invertedArc = new Eps_Arc(_Arc);
                    if (_Arc.Direction == -1)
                    {
                        invertedArc.Direction = 1;
                    }
                    else
                    {
                        invertedArc.Direction = -1;
                    }

                    invertedArc.Delta = 2 * Math.PI - _Arc.Delta;
                    eplGeoE_SolvePIByArcStruct(invertedArc, ref pointOfIntersect);
                    // The complementary arc turns the other way through the same end point, so
                    // this arc's out-tangent runs from the shared end point to the intersection
                    // point.
                    eplGeoE_CalcHorzDirBtwnTwoPnts(invertedArc.EndPnt, pointOfIntersect, ref _dTangentOutDir);
                    break;

                default:
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// Signed area between the arc and its chord (the circular segment). The sector area is
        /// Δ·R²/2, and the triangle from the centre to the chord ends is chord ×
        /// (centre-to-chord-midpoint distance) / 2. For Delta up to π the triangle is subtracted;
        /// beyond π the centre lies inside the segment, so it is added. Clockwise arcs give a
        /// negative area. Example: R 10, Δ π/2: sector 78.54, triangle 50, area 28.54.
        /// </summary>
        public static void eplGeoE_CalcArcChordArea(Eps_Arc _Arc, ref double _dChordArea)
        {
            double dCircleSectorArea = 0;
            double dChordDir = 0;
            double dChordLen = 0;
            Eps_Point pointOfBisectChord = new Eps_Point();
            double dCenterToCircleSectorChordDist = 0;
            double dChordTriangleArea = 0;
            dCircleSectorArea = (_Arc.Delta / 2) * Math.Pow(_Arc.Radius, 2);
            eplGeoE_CalcHorzDirBtwnTwoPnts(_Arc.StartPnt, _Arc.EndPnt, ref dChordDir);
            eplGeoE_CalcHorzDistBtwnTwoPnts(_Arc.StartPnt, _Arc.EndPnt, ref dChordLen);
            eplGeoE_CalcPolarToXY(_Arc.StartPnt, dChordDir, dChordLen / 2, ref pointOfBisectChord);
            eplGeoE_CalcHorzDistBtwnTwoPnts(pointOfBisectChord, _Arc.RadiusPnt, ref dCenterToCircleSectorChordDist);
            dChordTriangleArea = (dChordLen * dCenterToCircleSectorChordDist) / 2;
            if (_Arc.Delta > Math.PI)
            {
                _dChordArea = dCircleSectorArea + dChordTriangleArea;
            }
            else
            {
                _dChordArea = dCircleSectorArea - dChordTriangleArea;
            }

            if (_Arc.Direction == -1)
            {
                _dChordArea = -_dChordArea;
            }
        }

        /// <summary>
        /// Overload with the default 1E-05 tolerance.
        /// </summary>
        public static double eplCalE_fmod(double _dFirstOperand, double _dSecondOperand)
        {
            return eplCalE_fmod(_dFirstOperand, _dSecondOperand, 0.00001);
        }

        /// <summary>
        /// Remainder with snapping near zero. A divisor judged zero gives 0. Otherwise C#'s % is
        /// used (its sign follows the dividend), and a result within the tolerance of 0 or of the
        /// divisor's size is reported as 0. Example: 6.999999 % 3.5 is 3.499999, within 1E-05 of
        /// 3.5, so 0 is returned; 7.2 % 3.5 gives 0.2.
        /// </summary>
        public static double eplCalE_fmod(double _dFirstOperand, double _dSecondOperand, double _dTolerance)
        {
            double rValue = 0.0;

            if (RevitDefines.EQ(_dSecondOperand, 0.0, _dTolerance))
            {
                rValue = 0.0;
            }
            else
            {
                rValue = _dFirstOperand % _dSecondOperand;

                if (Math.Abs(Math.Abs(rValue) - Math.Abs(_dSecondOperand)) < _dTolerance || RevitDefines.EQ(rValue, 0.0, _dTolerance))
                {
                    rValue = 0.0;
                }
            }

            return rValue;
        }

        /// <summary>
        /// Math.Round with its default midpoint rule, which rounds halves to the even neighbour: at
        /// precision 0, 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static double eplCalE_RoundValue(double _dValue, int _nPrecision)
        {
            return Math.Round(_dValue, _nPrecision);
        }

        /// <summary>
        /// z component of the cross product of two plan vectors, x1·y2 − x2·y1, positive when the
        /// second vector turns counterclockwise from the first. Example: (1,0) and (0,1) give 1.
        /// With a unit first vector, its magnitude is the second vector's distance from the first
        /// vector's line.
        /// </summary>
        public static double eplCalE_CalcComponentKOfCrossProduct(Eps_Point _FirstPoint, Eps_Point _SecondPoint)
        {
            return _FirstPoint.x * _SecondPoint.y - _SecondPoint.x * _FirstPoint.y;
        }

        /// <summary>
        /// Array form: builds a leg list for each side by walking its order array and taking the
        /// next line or arc from the matching array as each entry says, then passes both lists to
        /// the list overload. Entries equal to neither eLegOrder.eLINE nor eLegOrder.eARC are
        /// skipped without using up any element. The order array needs at least line count plus arc
        /// count entries.
        /// </summary>
        public static bool eplGeoE_IsLegListInsideLegList(Eps_Line[] _aTestLines, int _nTestLineCount, Eps_Arc[] _aTestArcs, int _nTestArcCount, int[] _aTestLegOrder, Eps_Line[] _aLines, int _nLineCount, Eps_Arc[] _aArcs, int _nArcCount, int[] _aLegOrder, double _dTolerance)
        {
            Eps_Leg pTestLegList = null, pLegList = null;
            int nCurrLine = 0, nCurrArc = 0;
            // Separate counters into the line and arc arrays keep the leg sequence intact while
            // reading from two packed arrays.
            for (int nCurrLeg = 0; nCurrLeg < _nTestLineCount + _nTestArcCount; nCurrLeg++)
            {
                if (_aTestLegOrder[nCurrLeg] == (int)eLegOrder.eLINE)
                {
                    eplDsmE_AddLineToLegList(_aTestLines[nCurrLine], ref pTestLegList);
                    nCurrLine++;
                }
                else
                {
                    if (_aTestLegOrder[nCurrLeg] == (int)eLegOrder.eARC)
                    {
                        eplDsmE_AddArcToLegList(_aTestArcs[nCurrArc], ref pTestLegList);
                        nCurrArc++;
                    }
                }
            }

            nCurrLine = 0;
            nCurrArc = 0;
            for (int nCurrLeg = 0; nCurrLeg < _nLineCount + _nArcCount; nCurrLeg++)
            {
                if (_aLegOrder[nCurrLeg] == (int)eLegOrder.eLINE)
                {
                    eplDsmE_AddLineToLegList(_aLines[nCurrLine], ref pLegList);
                    nCurrLine++;
                }
                else
                {
                    if (_aLegOrder[nCurrLeg] == (int)eLegOrder.eARC)
                    {
                        eplDsmE_AddArcToLegList(_aArcs[nCurrArc], ref pLegList);
                        nCurrArc++;
                    }
                }
            }

            return eplGeoE_IsLegListInsideLegList(pTestLegList, pLegList, _dTolerance);
        }

        /// <summary>
        /// True when the test boundary lies within the other one. First, no leg of one list may
        /// intersect a leg of the other. Then a sample point from each test leg must not be judged
        /// outside by eplGeoE_IsPointInsideLegList. Either list being null gives false. Legs that
        /// are neither lines nor arcs are not sampled, and a sample on the boundary (1903) does not
        /// count as outside.
        /// </summary>
        public static bool eplGeoE_IsLegListInsideLegList(Eps_Leg _pTestLegList, Eps_Leg _pLegList, double _dTolerance)
        {
            bool returnValue = true;
            Eps_Leg pTestLeg = new Eps_Leg();
            Eps_Point checkPnt = new Eps_Point();
            double dMidDir = 0;
            if (_pTestLegList == null || _pLegList == null)
            {
                return false;
            }

            if (!eplGeoE_DoLegListsIntersect(_pTestLegList, _pLegList, _dTolerance))
            {
                // With no crossings, one representative point per leg is enough to settle which
                // side that leg is on.
                pTestLeg = _pTestLegList;
                while (pTestLeg != null)
                {
                    if (pTestLeg.Line != null)
                    {
                        // A zero-length line has no midpoint, so its start is tested instead.
                        if (eplGeoE_ArePntsDuplicates2D(pTestLeg.Line.StartPnt, pTestLeg.Line.EndPnt, _dTolerance))
                        {
                            checkPnt = pTestLeg.Line.StartPnt;
                        }
                        else
                        {
                            eplGeoE_CalcMidPointBetweenTwoPoints(pTestLeg.Line.StartPnt, pTestLeg.Line.EndPnt, ref checkPnt);
                        }
                    }
                    else
                    {
                        if (pTestLeg.Arc != null)
                        {
                            // A closed arc (start on end) has no chord to bisect. The point
                            // diametrically opposite the start is used instead, or the start
                            // itself if it sits on the centre.
                            if (eplGeoE_ArePntsDuplicates2D(pTestLeg.Arc.StartPnt, pTestLeg.Arc.EndPnt, _dTolerance))
                            {
                                if (eplGeoE_ArePntsDuplicates2D(pTestLeg.Arc.StartPnt, pTestLeg.Arc.RadiusPnt, _dTolerance))
                                {
                                    checkPnt = pTestLeg.Arc.StartPnt;
                                }
                                else
                                {
                                    // The direction from the start to the centre, continued one
                                    // radius past the centre, reaches the far side of the circle.
                                    eplGeoE_CalcHorzDirBtwnTwoPnts(pTestLeg.Arc.StartPnt, pTestLeg.Arc.RadiusPnt, ref dMidDir);
                                    eplGeoE_CalcPolarToXY(pTestLeg.Arc.RadiusPnt, dMidDir, pTestLeg.Arc.Radius, ref checkPnt);
                                }
                            }
                            else
                            {
                                // Open arcs are sampled at their true midpoint.
                                eplGeoE_SolveMidPntByArcStruct(pTestLeg.Arc, ref checkPnt);
                            }
                        }
                        else
                        {
                            pTestLeg = pTestLeg.Next;
                            continue;
                        }
                    }

                    if (eplGeoE_IsPointInsideLegList(_pLegList, checkPnt, _dTolerance, null, null) == 6)
                    {
                        returnValue = false;
                        break;
                    }

                    pTestLeg = pTestLeg.Next;
                }
            }
            else
            {
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Wrapper around DoLegsIntersect that supplies scratch output arrays and discards the
        /// points.
        /// </summary>
        public static bool eplGeoE_DoLegListsIntersect(Eps_Leg _pLeg1, Eps_Leg _pLeg2, double _dTolerance)
        {
            Eps_Point[] aIntPoints = { new Eps_Point(), new Eps_Point() };
            int nIntPointsCount = 0;
            return DoLegsIntersect(_pLeg1, _pLeg2, ref aIntPoints, ref nIntPointsCount, _dTolerance);
        }

        /// <summary>
        /// Pairs every leg of the first list with every leg of the second (n × m tests) and stops
        /// at the first pair that intersects. Line-line, line-arc and arc-arc pairs are tested; a
        /// leg holding neither a line nor an arc is passed over. _IntPoints is replaced with a
        /// fresh pair on entry.
        /// </summary>
        public static bool DoLegsIntersect(Eps_Leg _Leg1, Eps_Leg _Leg2, ref Eps_Point[] _IntPoints, ref int _nNumberOfIntersections, double _dTolerance)
        {
            _IntPoints = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            Eps_Leg pCurLeg1 = new Eps_Leg();
            Eps_Leg pCurLeg2 = new Eps_Leg();
            pCurLeg1 = _Leg1;
            while (pCurLeg1 != null)
            {
                pCurLeg2 = _Leg2;
                while (pCurLeg2 != null)
                {
                    if (pCurLeg1.Line != null)
                    {
                        if (pCurLeg2.Line != null)
                        {
                            if (DoLinesIntersect(pCurLeg1.Line, pCurLeg2.Line, ref _IntPoints, ref _nNumberOfIntersections, _dTolerance))
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if (pCurLeg2.Arc != null)
                            {
                                if (DoesLineArcIntersect(pCurLeg1.Line, pCurLeg2.Arc, ref _IntPoints, ref _nNumberOfIntersections, _dTolerance))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (pCurLeg1.Arc != null)
                        {
                            if (pCurLeg2.Line != null)
                            {
                                // The line-arc test takes the line first, so the arguments are
                                // swapped when the arc comes from the first list.
                                if (DoesLineArcIntersect(pCurLeg2.Line, pCurLeg1.Arc, ref _IntPoints, ref _nNumberOfIntersections, _dTolerance))
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                if (pCurLeg2.Arc != null)
                                {
                                    if (DoArcsIntersect(pCurLeg1.Arc, pCurLeg2.Arc, ref _IntPoints, ref _nNumberOfIntersections, _dTolerance))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }

                    pCurLeg2 = pCurLeg2.Next;
                }

                pCurLeg1 = pCurLeg1.Next;
            }

            return false;
        }

        /// <summary>
        /// Counts only a clean single crossing (1606). A touch at a shared end point, which
        /// eplGeoE_IntersectTwoLines reports as 1612, and colinear overlaps are not treated as
        /// intersections here. As a result, adjacent legs of a boundary meeting at a vertex do not
        /// trigger the test.
        /// </summary>
        public static bool DoLinesIntersect(Eps_Line _Line1, Eps_Line _Line2, ref Eps_Point[] _IntPoints, ref int _nNumberOfIntersections, double _dTolerance)
        {
            int nRetVal = 0;
            nRetVal = eplGeoE_IntersectTwoLines(_Line1, _Line2, ref _IntPoints, ref _nNumberOfIntersections, _dTolerance);
            if (nRetVal == 1606) // eISECT_ONE
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for line-arc crossings away from the line's end points. A single point at a
        /// line end returns false. With two points, each one at a line end is dropped and the other
        /// is copied into its slot. Any other status, including shared end points, gives false.
        /// </summary>
        public static bool DoesLineArcIntersect(Eps_Line _Line, Eps_Arc _Arc, ref Eps_Point[] _IntPoints, ref int _nNumberOfIntersections, double _dTolerance)
        {
            int nRetVal;
            _nNumberOfIntersections = 0;
            nRetVal = eplGeoE_IntersectLineArc(_Line, _Arc, ref _IntPoints, _dTolerance);
            if (nRetVal == 1606) // eISECT_ONE
            {
                if (eplGeoE_ArePntsDuplicates2D(_Line.StartPnt, _IntPoints[0], _dTolerance) || eplGeoE_ArePntsDuplicates2D(_Line.EndPnt, _IntPoints[0], _dTolerance))
                {
                    return false;
                }

                _nNumberOfIntersections = 1;
                return true;
            }

            // Example: both points are found and only the first is at the line's end. The second
            // is copied into slot 0, the count drops to 1 and the result is true.
            if (nRetVal == 1607) // eISECT_TWO
            {
                _nNumberOfIntersections = 2;
                if (eplGeoE_ArePntsDuplicates2D(_Line.StartPnt, _IntPoints[0], _dTolerance) || eplGeoE_ArePntsDuplicates2D(_Line.EndPnt, _IntPoints[0], _dTolerance))
                {
                    _IntPoints[0] = _IntPoints[1];
                    _nNumberOfIntersections--;
                }

                if (eplGeoE_ArePntsDuplicates2D(_Line.StartPnt, _IntPoints[1], _dTolerance) || eplGeoE_ArePntsDuplicates2D(_Line.EndPnt, _IntPoints[1], _dTolerance))
                {
                    _IntPoints[1] = _IntPoints[0];
                    _nNumberOfIntersections--;
                }

                if (_nNumberOfIntersections > 0)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Arc-arc: a single crossing (1606) counts once; two crossings (1607) or a partial overlap
        /// on the same circle (1608) count twice. Every other status, including shared end points,
        /// is not an intersection.
        /// </summary>
        public static bool DoArcsIntersect(Eps_Arc _Arc1, Eps_Arc _Arc2, ref Eps_Point[] _IntPoints, ref int _nNumberOfIntersections, double _dTolerance)
        {
            int nRetVal = 0;
            _nNumberOfIntersections = 0;
            nRetVal = eplGeoE_IntersectTwoArcs2D(_Arc1, _Arc2, ref _IntPoints, _dTolerance);
            if (nRetVal == 1606) // eISECT_ONE
            {
                _nNumberOfIntersections = 1;
                return true;
            }

            if (nRetVal == 1607 || nRetVal == 1608) // ISECT_TWO || eISECT_INSIDE
            {
                _nNumberOfIntersections = 2;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Intersects two arcs in plan and fills up to two points. It rejects arcs whose circles'
        /// boxes don't overlap (1600), then detects identical arcs or arcs sharing both ends, then
        /// overlaps on a common circle. Next it collects end points of each arc lying on the other,
        /// and finally intersects the full circles, keeping circle points that lie on both arcs.
        /// Statuses: 1600 none, 1606 one, 1607 two, 1612 one shared end point, plus any passed up
        /// from the helpers.
        /// </summary>
        public static int eplGeoE_IntersectTwoArcs2D(Eps_Arc _ArcOne, Eps_Arc _ArcTwo, ref Eps_Point[] _InterPnt, double _dPointTolerance)
        {
            Eps_Point[] newInterPnts = { new Eps_Point(), new Eps_Point() };
            _InterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            int nRetVal = 0, nRetVal2 = 1600, nRetVal3 = 1600;
            bool bStartStart = false, bEndEnd = false, bSameOne = false, bSameTwo = false, bOneStartOnTwo = false, bOneEndOnTwo = false, bTwoStartOnOne = false, bTwoEndOnOne = false;

            Eps_Line[] aBBoxLines = { new Eps_Line(), new Eps_Line() };

            // Creating a segment around the arcs, to define a box
            aBBoxLines[0].StartPnt = new Eps_Point(_ArcOne.RadiusPnt); aBBoxLines[0].EndPnt = new Eps_Point(_ArcOne.RadiusPnt);
            // Each box is the square from centre − R to centre + R, encoded as a corner-to-corner
            // line so eplGeoE_DoBoundingBoxesOverlap can compare the two.
            aBBoxLines[0].StartPnt.x -= _ArcOne.Radius;
            aBBoxLines[0].EndPnt.x += _ArcOne.Radius;
            aBBoxLines[0].StartPnt.y -= _ArcOne.Radius;
            aBBoxLines[0].EndPnt.y += _ArcOne.Radius;
            aBBoxLines[1].StartPnt = new Eps_Point(_ArcTwo.RadiusPnt); aBBoxLines[1].EndPnt = new Eps_Point(_ArcTwo.RadiusPnt);
            aBBoxLines[1].StartPnt.x -= _ArcTwo.Radius;
            aBBoxLines[1].EndPnt.x += _ArcTwo.Radius;
            aBBoxLines[1].StartPnt.y -= _ArcTwo.Radius;
            aBBoxLines[1].EndPnt.y += _ArcTwo.Radius;

            if (!eplGeoE_DoBoundingBoxesOverlap(aBBoxLines[0], aBBoxLines[1], _dPointTolerance))
            {
                return 1600;
            }

            // Checking for common end point intersections
            _InterPnt[0].z = _ArcOne.StartPnt.z;
            _InterPnt[1].z = _ArcOne.StartPnt.z;
            nRetVal2 = eplGeoE_FindCommonEndPntsOnArcs2D(_ArcOne, _ArcTwo, ref _InterPnt, _dPointTolerance);

            // The same arc (1604) or both ends shared (1613) settles the answer at once.
            if (nRetVal2 == 1604 || nRetVal2 == 1613)
            {
                return nRetVal2;
            }

            // No shared ends carries on as 'nothing found yet'.
            if (nRetVal2 == 1209)
            {
                nRetVal2 = 1600;
            }

            nRetVal = ChkIfArcsOverlapOrWithIn2D(_ArcOne, _ArcTwo, ref _InterPnt, _dPointTolerance);

            // Any overlap result on a common circle is final; 1609 means no overlap there, so the
            // general search continues.
            if (nRetVal != 1609)
            {
                return nRetVal;
            }

            // Checking if the start, end points are on the arc.
            bOneStartOnTwo = eplGeoE_IsPointOnArc2D(_ArcOne.StartPnt, _ArcTwo, _dPointTolerance);
            bOneEndOnTwo = eplGeoE_IsPointOnArc2D(_ArcOne.EndPnt, _ArcTwo, _dPointTolerance);
            bTwoStartOnOne = eplGeoE_IsPointOnArc2D(_ArcTwo.StartPnt, _ArcOne, _dPointTolerance);
            bTwoEndOnOne = eplGeoE_IsPointOnArc2D(_ArcTwo.EndPnt, _ArcOne, _dPointTolerance);
            // The below part of the function is only if two end points are common.
            if (nRetVal2 == 1612)
            {
                // With one shared end, a second end point lying on the other arc completes a
                // two-point result, with the shared end in slot 0. Example: arcs sharing their
                // starts, where arc one's end lies on arc two, return that start and that end as
                // 1607.
                bStartStart = eplGeoE_ArePntsDuplicates2D(_ArcOne.StartPnt, _ArcTwo.StartPnt, _dPointTolerance);
                bEndEnd = eplGeoE_ArePntsDuplicates2D(_ArcOne.EndPnt, _ArcTwo.EndPnt, _dPointTolerance);

                bSameOne = eplGeoE_ArePntsDuplicates2D(_ArcOne.StartPnt, _ArcTwo.EndPnt, _dPointTolerance);
                bSameTwo = eplGeoE_ArePntsDuplicates2D(_ArcOne.EndPnt, _ArcTwo.StartPnt, _dPointTolerance);
                if (bStartStart)
                {
                    _InterPnt[0] = _ArcOne.StartPnt;
                    if (bOneEndOnTwo)
                    {
                        _InterPnt[1] = _ArcOne.EndPnt;
                        return 1607; // 1607 eISECT_TWO
                    }
                    else
                    {
                        if (bTwoEndOnOne)
                        {
                            _InterPnt[1] = _ArcTwo.EndPnt;
                            return 1607; // 1607 eISECT_TWO
                        }
                    }
                }

                if (bEndEnd)
                {
                    _InterPnt[0] = _ArcOne.EndPnt;
                    if (bOneStartOnTwo)
                    {
                        _InterPnt[1] = _ArcOne.StartPnt;
                        return 1607; // 1607 eISECT_TWO
                    }
                    else
                    {
                        if (bTwoStartOnOne)
                        {
                            _InterPnt[1] = _ArcTwo.StartPnt;
                            return 1607; // 1607 eISECT_TWO
                        }
                    }
                }

                if (bSameOne)
                {
                    _InterPnt[0] = _ArcOne.StartPnt;
                    if (bOneEndOnTwo)
                    {
                        _InterPnt[1] = _ArcOne.EndPnt;
                        return 1607; // 1607 eISECT_TWO
                    }
                    else
                    {
                        if (bTwoStartOnOne)
                        {
                            _InterPnt[1] = _ArcTwo.StartPnt;
                            return 1607; // 1607 eISECT_TWO
                        }
                    }
                }

                if (bSameTwo)
                {
                    _InterPnt[0] = _ArcOne.EndPnt;
                    if (bOneStartOnTwo)
                    {
                        _InterPnt[1] = _ArcOne.StartPnt;
                        return 1607; // 1607 eISECT_TWO
                    }
                    else
                    {
                        if (bTwoEndOnOne)
                        {
                            _InterPnt[1] = _ArcTwo.EndPnt;
                            return 1607; // 1607 eISECT_TWO
                        }
                    }
                }
            }

            if (nRetVal2 != 1612)
            {
                // With no shared end, two points are reported when both ends of one arc lie on the
                // other, or when one end of each lies on the other.
                if (bOneStartOnTwo && bOneEndOnTwo)
                {
                    _InterPnt[0] = _ArcOne.StartPnt;
                    _InterPnt[1] = _ArcOne.EndPnt;
                    return 1607; // ISECT_TWO
                }

                if (bTwoStartOnOne && bTwoEndOnOne)
                {
                    _InterPnt[0] = _ArcTwo.StartPnt;
                    _InterPnt[1] = _ArcTwo.EndPnt;
                    return 1607; // ISECT_TWO
                }

                // Exactly one point on one will correspond to a point on the other - if so copy into Intersection Points)
                if (bOneStartOnTwo && bTwoStartOnOne)
                {
                    _InterPnt[0] = _ArcOne.StartPnt;
                    _InterPnt[1] = _ArcTwo.StartPnt;
                    return 1607; // ISECT_TWO
                }

                if (bOneStartOnTwo && bTwoEndOnOne)
                {
                    _InterPnt[0] = _ArcOne.StartPnt;
                    _InterPnt[1] = _ArcTwo.EndPnt;
                    return 1607; // ISECT_TWO
                }

                if (bOneEndOnTwo && bTwoStartOnOne)
                {
                    _InterPnt[0] = _ArcOne.EndPnt;
                    _InterPnt[1] = _ArcTwo.StartPnt;
                    return 1607; // ISECT_TWO
                }

                if (bOneEndOnTwo && bTwoEndOnOne)
                {
                    _InterPnt[0] = _ArcOne.EndPnt;
                    _InterPnt[1] = _ArcTwo.EndPnt;
                    return 1607; // ISECT_TWO
                }

                // One endpoint corresponds to a point?
                if (bOneStartOnTwo)
                {
                    // A lone end point on the other arc becomes the first result (1606). The
                    // candidates are checked in this order: arc one start, arc one end, arc two
                    // start, arc two end. The circle intersection below may add a second point.
                    _InterPnt[0] = _ArcOne.StartPnt;
                    nRetVal2 = 1606; // ISECT_ONE
                }
                else
                {
                    if (bOneEndOnTwo)
                    {
                        _InterPnt[0] = _ArcOne.EndPnt;
                        nRetVal2 = 1606; // ISECT_ONE
                    }
                    else
                    {
                        if (bTwoStartOnOne)
                        {
                            _InterPnt[0] = _ArcTwo.StartPnt;
                            nRetVal2 = 1606; // ISECT_ONE
                        }
                        else
                        {
                            if (bTwoEndOnOne)
                            {
                                _InterPnt[0] = _ArcTwo.EndPnt;
                                nRetVal2 = 1606; // ISECT_ONE
                            }
                        }
                    }
                }
            }

            // Intersect the circles
            nRetVal3 = nRetVal2;
            // Full-circle intersection with tolerance 0. Its points are only candidates and must
            // also lie on both arcs; nRetVal3 keeps the status from before this step.
            nRetVal = eplGeoE_IntersectTwoDists2D(_ArcOne.RadiusPnt, _ArcOne.Radius, _ArcTwo.RadiusPnt, _ArcTwo.Radius, ref newInterPnts, 0);

            switch (nRetVal)
            {
                // Tangent circles: an earlier end-point result stands; otherwise the touching
                // point is accepted if it lies on both arcs.
                case 1606: // ISECT_ONE
                    switch (nRetVal2)
                    {
                        case 1606: // ISECT_ONE
                            return 1606;

                        case 1612: // ISECT_ONE_CP
                            return 1612;

                        case 1600: // NO_ISECT
                            if (eplGeoE_IsPointOnArc2D(newInterPnts[0], _ArcOne, _dPointTolerance) && eplGeoE_IsPointOnArc2D(newInterPnts[0], _ArcTwo, _dPointTolerance))
                            {
                                _InterPnt[0] = newInterPnts[0];
                                return 1606;
                            }

                            break;

                        default:
                            break;
                    }

                    break;

                // Two circle points with nothing found yet: each is kept if it lies on both arcs,
                // filling slot 0 first.
                case 1607: // ISECT_TWO
                    if (nRetVal2 == 1600)
                    {
                        if (eplGeoE_IsPointOnArc2D(newInterPnts[0], _ArcOne, _dPointTolerance) && eplGeoE_IsPointOnArc2D(newInterPnts[0], _ArcTwo, _dPointTolerance))
                        {
                            _InterPnt[0] = newInterPnts[0];
                            if (nRetVal3 == 1612)
                            { // 1612 ISECT_ONE_CP
                                nRetVal2 = 1612; // ISECT_ONE_CP
                            }
                            else
                            {
                                nRetVal2 = 1606; // ISECT_ONE
                            }
                        }

                        if (eplGeoE_IsPointOnArc2D(newInterPnts[1], _ArcOne, _dPointTolerance) && eplGeoE_IsPointOnArc2D(newInterPnts[1], _ArcTwo, _dPointTolerance))
                        {
                            if (nRetVal2 == 1606)
                            { // 1606 ISECT_ONE
                                _InterPnt[1] = newInterPnts[1];
                                nRetVal2 = 1607; // ISECT_TWO
                            }
                            else
                            {
                                _InterPnt[0] = newInterPnts[1];
                                if (nRetVal3 == 1612)
                                { // 1612 ISECT_ONE_CP
                                    nRetVal2 = 1612; // ISECT_ONE_CP
                                }
                                else
                                {
                                    nRetVal2 = 1606; // ISECT_ONE
                                }
                            }
                        }

                        return nRetVal2;
                    }
                    else
                    {
                        // With one point already known, a circle point distinct from it that lies
                        // on both arcs becomes the second point.
                        if (!eplGeoE_ArePntsDuplicates2D(_InterPnt[0], newInterPnts[0], _dPointTolerance))
                        {
                            if (eplGeoE_IsPointOnArc2D(newInterPnts[0], _ArcOne, _dPointTolerance) && eplGeoE_IsPointOnArc2D(newInterPnts[0], _ArcTwo, _dPointTolerance))
                            {
                                _InterPnt[1] = newInterPnts[0];
                                return 1607; // ISECT_TWO
                            }
                        }

                        if (!eplGeoE_ArePntsDuplicates2D(_InterPnt[0], newInterPnts[1], _dPointTolerance))
                        {
                            if (eplGeoE_IsPointOnArc2D(newInterPnts[1], _ArcOne, _dPointTolerance) && eplGeoE_IsPointOnArc2D(newInterPnts[1], _ArcTwo, _dPointTolerance))
                            {
                                _InterPnt[1] = newInterPnts[1];
                                return 1607; // ISECT_TWO
                            }
                        }
                        else
                        {
                            return nRetVal2;
                        }
                    }

                    break;

                default:
                    // Circles that are apart, nested, concentric or degenerate end with status
                    // 1600.
                    nRetVal2 = 1600; // NO_ISECT
                    break;
            }

            return nRetVal2;
        }

        /// <summary>
        /// Handles arcs on the same circle (centres within tolerance, radii within 1E-05); any
        /// other pair returns 1609. Reports: full-circle overlap, 1619 with a shared end or 1620
        /// without; overlap from a shared end, 1618; a single shared end with no overlap, 1612; one
        /// arc inside the other, 1610 for arc one and 1611 for arc two; partial overlap, 1608; and
        /// 1609 when the arcs are disjoint on the circle.
        /// </summary>
        public static int ChkIfArcsOverlapOrWithIn2D(Eps_Arc _ArcOne, Eps_Arc _ArcTwo, ref Eps_Point[] _InterPnt, double _dPointTolerance)
        {
            int returnValue = 1600;
            _InterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            _InterPnt[0].z = _ArcOne.StartPnt.z;
            _InterPnt[1].z = _ArcOne.StartPnt.z;
            bool bDirSame, bStartStart,
                bEndEnd,
                bSameOne,
                bSameTwo,
                bOneStartPnt,
                bOneEndPnt,
                bTwoStartPnt,
                bTwoEndPnt;
            bDirSame = (_ArcOne.Direction == _ArcTwo.Direction) ? true : false;
            bStartStart = eplGeoE_ArePntsDuplicates2D(_ArcOne.StartPnt, _ArcTwo.StartPnt, _dPointTolerance);
            bEndEnd = eplGeoE_ArePntsDuplicates2D(_ArcOne.EndPnt, _ArcTwo.EndPnt, _dPointTolerance);
            bSameOne = eplGeoE_ArePntsDuplicates2D(_ArcOne.StartPnt, _ArcTwo.EndPnt, _dPointTolerance);
            bSameTwo = eplGeoE_ArePntsDuplicates2D(_ArcOne.EndPnt, _ArcTwo.StartPnt, _dPointTolerance);
            // Any shared end marks 1612; that mark is used only if the arcs turn out to share a
            // circle.
            if (bStartStart || bSameOne || bSameTwo || bEndEnd)
            {
                returnValue = 1612;
            }

            bOneStartPnt = eplGeoE_IsPointOnArc2D(_ArcOne.StartPnt, _ArcTwo, _dPointTolerance);
            bOneEndPnt = eplGeoE_IsPointOnArc2D(_ArcOne.EndPnt, _ArcTwo, _dPointTolerance);
            bTwoStartPnt = eplGeoE_IsPointOnArc2D(_ArcTwo.StartPnt, _ArcOne, _dPointTolerance);
            bTwoEndPnt = eplGeoE_IsPointOnArc2D(_ArcTwo.EndPnt, _ArcOne, _dPointTolerance);
            if (eplGeoE_ArePntsDuplicates2D(_ArcOne.RadiusPnt, _ArcTwo.RadiusPnt, _dPointTolerance) && Math.Abs(_ArcOne.Radius - _ArcTwo.Radius) <= 1E-05)
            {
                // Sweeps adding up to more than a full turn on one circle must overlap. When all
                // four ends lie on the other arc, the pair covers the circle and the ends of the
                // larger arc are returned.
                if ((_ArcOne.Delta + _ArcTwo.Delta) > (2 * Math.PI))
                { // We are checking here if there is an overlap of one Arc when it goes around in the whole circle.
                    if (bOneStartPnt == true && bOneEndPnt == true)
                    {
                        if (bTwoStartPnt == true && bTwoEndPnt == true)
                        {
                            if (_ArcOne.Delta > _ArcTwo.Delta)
                            {
                                _InterPnt[0] = _ArcOne.StartPnt;
                                _InterPnt[1] = _ArcOne.EndPnt;
                            }
                            else
                            {
                                _InterPnt[0] = _ArcTwo.StartPnt;
                                _InterPnt[1] = _ArcTwo.EndPnt;
                            }

                            if (returnValue == 1612)
                            {
                                return 1619;
                            }
                            else
                            {
                                return 1620;
                            }
                        }
                    }
                }

                // With a shared end, the overlap runs from that end to whichever other end lies on
                // the opposite arc, and slot 1 gets that end. Without such an end, the arcs only
                // touch at the shared point.
                if (returnValue == 1612)
                {
                    if (bStartStart)
                    {
                        if (bOneEndPnt)
                        {
                            _InterPnt[1] = _ArcOne.EndPnt;
                            return 1618; // ISECT_OVERLAP_CP
                        }
                        else
                        {
                            if (bTwoEndPnt)
                            {
                                _InterPnt[1] = _ArcTwo.EndPnt;
                                return 1618; // ISECT_OVERLAP_CP
                            }
                            else
                            {
                                return 1612; // ISECT_ONE_CP
                            }
                        }
                    }
                    else
                    {
                        if (bEndEnd)
                        {
                            if (bOneStartPnt)
                            {
                                _InterPnt[1] = _ArcOne.StartPnt;
                                return 1618; // ISECT_OVERLAP_CP
                            }
                            else
                            {
                                if (bTwoStartPnt)
                                {
                                    _InterPnt[1] = _ArcTwo.StartPnt;
                                    return 1618; // ISECT_OVERLAP_CP
                                }
                                else
                                {
                                    return 1612; // ISECT_ONE_CP
                                }
                            }
                        }
                        else
                        {
                            if (bSameOne)
                            {
                                if (bOneEndPnt)
                                {
                                    _InterPnt[1] = _ArcOne.EndPnt;
                                    return 1618; // ISECT_OVERLAP_CP
                                }
                                else
                                {
                                    if (bTwoStartPnt)
                                    {
                                        _InterPnt[1] = _ArcTwo.StartPnt;
                                        return 1618; // ISECT_OVERLAP_CP
                                    }
                                    else
                                    {
                                        return 1612; // ISECT_ONE_CP
                                    }
                                }
                            }
                            else
                            {
                                if (bSameTwo)
                                {
                                    if (bOneStartPnt)
                                    {
                                        _InterPnt[1] = _ArcOne.StartPnt;
                                        return 1618; // ISECT_OVERLAP_CP
                                    }
                                    else
                                    {
                                        if (bTwoEndPnt)
                                        {
                                            _InterPnt[1] = _ArcTwo.EndPnt;
                                            return 1618; // ISECT_OVERLAP_CP
                                        }
                                        else
                                        {
                                            return 1612; // ISECT_ONE_CP
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // With no shared end, containment is checked first, then partial overlap, where
                // one end of each arc lies on the other and those two ends bound the common part.
                // Example: on one circle, arc one from 0 to π/2 and arc two from π/4 to 3π/4 (both
                // counterclockwise) give arc one's end and arc two's start, status 1608.
                if (bOneStartPnt)
                {
                    if (bOneEndPnt)
                    {
                        _InterPnt[0] = _ArcOne.StartPnt;
                        _InterPnt[1] = _ArcOne.EndPnt;
                        return 1610; // ISECT_OVERLAP_ONE
                    }
                }

                if (bTwoStartPnt)
                {
                    if (bTwoEndPnt)
                    {
                        _InterPnt[0] = _ArcTwo.StartPnt;
                        _InterPnt[1] = _ArcTwo.EndPnt;
                        return 1611; // ISECT_OVERLAP_TWO
                    }
                }

                if (bOneStartPnt)
                {
                    if (bTwoEndPnt)
                    {
                        _InterPnt[0] = _ArcOne.StartPnt;
                        _InterPnt[1] = _ArcTwo.EndPnt;
                        return 1608; // ISECT_INSIDE
                    }
                }

                if (bOneStartPnt)
                {
                    if (bTwoStartPnt)
                    {
                        _InterPnt[0] = _ArcOne.StartPnt;
                        _InterPnt[1] = _ArcTwo.StartPnt;
                        return 1608;
                    }
                }

                if (bOneEndPnt)
                {
                    if (bTwoStartPnt)
                    {
                        _InterPnt[0] = _ArcOne.EndPnt;
                        _InterPnt[1] = _ArcTwo.StartPnt;
                        return 1608; // ISECT_INSIDE
                    }
                }

                if (bOneEndPnt)
                {
                    if (bTwoEndPnt)
                    {
                        _InterPnt[0] = _ArcOne.EndPnt;
                        _InterPnt[1] = _ArcTwo.EndPnt;
                        return 1608; // ISECT_INSIDE
                    }
                }
            }

            return 1609;
        }

        /// <summary>
        /// Classifies coincident end points of two arcs. Both ends matching in the same
        /// orientation, with the same centre and Direction, is the same arc (1604). Both ends
        /// matching in reverse, with the same centre and opposite Direction, is the same arc traced
        /// backwards (1604). Any other both-ends match gives 1613 with arc one's start and end. A
        /// single match gives 1612 with the shared point; none gives 1209.
        /// </summary>
        public static int eplGeoE_FindCommonEndPntsOnArcs2D(Eps_Arc _ArcOne, Eps_Arc _ArcTwo, ref Eps_Point[] _InterPnt, double _dPointTolerance)
        {
            bool bStartStart = false, bEndEnd = false, bSameOne = false, bSameTwo = false, bDirSame = false;
            _InterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            _InterPnt[0].z = _ArcOne.StartPnt.z;
            _InterPnt[1].z = _ArcOne.StartPnt.z;

            bDirSame = (_ArcOne.Direction == _ArcTwo.Direction) ? true : false;
            bStartStart = eplGeoE_ArePntsDuplicates2D(_ArcOne.StartPnt, _ArcTwo.StartPnt, _dPointTolerance);
            bEndEnd = eplGeoE_ArePntsDuplicates2D(_ArcOne.EndPnt, _ArcTwo.EndPnt, _dPointTolerance);
            bSameOne = eplGeoE_ArePntsDuplicates2D(_ArcOne.StartPnt, _ArcTwo.EndPnt, _dPointTolerance);
            bSameTwo = eplGeoE_ArePntsDuplicates2D(_ArcOne.EndPnt, _ArcTwo.StartPnt, _dPointTolerance);
            if (bStartStart)
            {
                if (bEndEnd)
                {
                    if (eplGeoE_ArePntsDuplicates2D(_ArcOne.RadiusPnt, _ArcTwo.RadiusPnt, _dPointTolerance))
                    {
                        if (bDirSame)
                        {
                            return 1604; // SAME_ARCS
                        }
                        else
                        {
                            _InterPnt[0] = _ArcOne.StartPnt;
                            _InterPnt[1] = _ArcOne.EndPnt;
                            return 1613; // ISECT_TWO_CP
                        }
                    }
                    else
                    {
                        _InterPnt[0] = _ArcOne.StartPnt;
                        _InterPnt[1] = _ArcOne.EndPnt;
                        return 1613; // ISECT_TWO_CP
                    }
                }
            }

            if (bSameOne)
            {
                if (bSameTwo)
                {
                    if (eplGeoE_ArePntsDuplicates2D(_ArcOne.RadiusPnt, _ArcTwo.RadiusPnt, _dPointTolerance))
                    {
                        if (!bDirSame)
                        {
                            return 1604; // SAME_ARCS
                        }
                        else
                        {
                            _InterPnt[0] = _ArcOne.StartPnt;
                            _InterPnt[1] = _ArcOne.EndPnt;
                            return 1613; // ISECT_TWO_CP
                        }
                    }
                    else
                    {
                        _InterPnt[0] = _ArcOne.StartPnt;
                        _InterPnt[1] = _ArcOne.EndPnt;
                        return 1613; // ISECT_TWO_CP
                    }
                }
            }

            // Arc one's start is reported when it is the shared point; otherwise its end.
            if (bStartStart || bSameOne)
            {
                _InterPnt[0] = _ArcOne.StartPnt;
                return 1612; // ISECT_ONE_CP
            }
            else
            {
                if (bSameTwo || bEndEnd)
                {
                    _InterPnt[0] = _ArcOne.EndPnt;
                    return 1612; // ISECT_ONE_CP
                }
            }

            return 1209; // NO_COMMON_PNTS
        }

        /// <summary>
        /// Intersects two full circles given by centres and radii. Returns 1602 for a near-zero
        /// radius or circles too far apart to meet. When the centre distance is under _dTolerance
        /// it returns 1604 for the same circle and 1605 for concentric circles of different size.
        /// Returns 1601 when one circle lies inside the other without touching, 1606 for a single
        /// tangent point and 1607 for two points.
        /// </summary>
        public static int eplGeoE_IntersectTwoDists2D(Eps_Point _FirstRadiusPnt, double _FirstRadiusLen, Eps_Point _SecondRadiusPnt, double _SecondRadiusLen, ref Eps_Point[] _InterPnt, double _dTolerance)
        {
            double firstRadius = 0.0;
            double secondRadius = 0.0;
            double centerlineBearing = 0.0;
            double deflectionAngle = 0.0;
            double chordDistance = 0.0;
            double radiusDifference = 0.0;
            _InterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            firstRadius = Math.Abs(_FirstRadiusLen);
            secondRadius = Math.Abs(_SecondRadiusLen);
            _InterPnt[0].z = _FirstRadiusPnt.z;
            _InterPnt[1].z = _FirstRadiusPnt.z;
            if (firstRadius < 0.00001 || secondRadius < 0.00001)
            {
                return 1602;
            }

            radiusDifference = Math.Abs(firstRadius - secondRadius);
            eplGeoE_CalcHorzDistBtwnTwoPnts(_FirstRadiusPnt, _SecondRadiusPnt, ref chordDistance);

            if (chordDistance < _dTolerance && radiusDifference < 0.00001)
            {
                return 1604;
            }

            if (chordDistance < _dTolerance)
            {
                return 1605;
            }

            if (((chordDistance + firstRadius) + _dTolerance) < secondRadius)
            {
                return 1601;
            }

            if (((chordDistance + secondRadius) + _dTolerance) < firstRadius)
            {
                return 1601;
            }

            if ((firstRadius + secondRadius + 0.00001) < chordDistance)
            {
                return 1602;
            }

            // Law of cosines at the first centre: cos θ = (d² + r1² − r2²) / (2·d·r1), θ being the
            // angle between the centre line and the line to an intersection. Values at or beyond
            // ±1, from tangency plus rounding, are clamped to 0 or π. Example: centres (0,0) and
            // (10,0) with radii 6 and 8 give cos θ = 0.6, θ = 0.927 and points (3.6, ±4.8).
            deflectionAngle = (Math.Pow(chordDistance, 2) + Math.Pow(firstRadius, 2) - Math.Pow(secondRadius, 2)) / (2 * chordDistance * firstRadius);
            if (deflectionAngle >= 1)
            {
                deflectionAngle = 0.0;
            }
            else if (deflectionAngle <= -1)
            {
                deflectionAngle = Math.PI;
            }
            else
            {
                deflectionAngle = Math.Acos(deflectionAngle);
                deflectionAngle = eplGeoE_NormalizeRadians(deflectionAngle);
            }

            eplGeoE_CalcHorzDirBtwnTwoPnts(_FirstRadiusPnt, _SecondRadiusPnt, ref centerlineBearing);
            Eps_Point newPoint = new Eps_Point();
            eplGeoE_CalcPolarToXY(_FirstRadiusPnt, centerlineBearing + deflectionAngle, _FirstRadiusLen, ref newPoint);
            _InterPnt[0] = newPoint;
            // The two points are mirror images across the centre line. A θ of 0 or π makes them
            // coincide, so only one point is reported.
            if (deflectionAngle > 0.0000000001 && Math.Abs(deflectionAngle - Math.PI) > 1E-10)
            {
                eplGeoE_CalcPolarToXY(_FirstRadiusPnt, centerlineBearing - deflectionAngle, _FirstRadiusLen, ref newPoint);
                _InterPnt[1] = newPoint;
                return 1607;
            }

            return 1606;
        }

        /// <summary>
        /// Point-in-boundary test by ray casting: returns 0 inside, 6 outside and 1903 when the
        /// point lies on a leg. A point outside the boundary's box is outside at once. Otherwise a
        /// ray twice the box diagonal long is cast from the point and its crossings are counted; an
        /// odd count means inside. _pMinPnt and _pMaxPnt can supply a precomputed box; if either is
        /// null, the box is computed.
        /// </summary>
        public static int eplGeoE_IsPointInsideLegList(Eps_Leg _pLeg, Eps_Point _Point, double _dTolerance, Eps_Point _pMinPnt, Eps_Point _pMaxPnt)
        {
            int returnValue = 0;
            Eps_Leg pCurLeg = new Eps_Leg();
            Eps_Point[] intPoints = { new Eps_Point(), new Eps_Point() };
            Eps_Line ray = new Eps_Line();
            Eps_Point legMinPt = new Eps_Point();
            Eps_Point legMaxPt = new Eps_Point();
            double legLength = 0.0;
            double currentLength = 0.0;
            int numIntPnts = 0;
            int numInt = 0;
            List<double> tmpDir = new List<double>();
            Eps_Point tmpPoint = new Eps_Point();
            Eps_Point checkPt = new Eps_Point();
            double dir = 0;
            int i;
            int iMaxDirIndex = 0;
            double dMaxDir = 0;
            bool bAddedEndPts = false;

            if (_pMinPnt == null || _pMaxPnt == null)
            {
                eplGeoE_FindMinMaxOfLegList(_pLeg, ref legMinPt, ref legMaxPt);
            }
            else
            {
                legMinPt = _pMinPnt;
                legMaxPt = _pMaxPnt;
            }

            intPoints = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            if (RevitDefines.LT(_Point.x, legMinPt.x, _dTolerance) || RevitDefines.GT(_Point.x, legMaxPt.x, _dTolerance) || RevitDefines.LT(_Point.y, legMinPt.y, _dTolerance) || RevitDefines.GT(_Point.y, legMaxPt.y, _dTolerance))
            {
                return 6;
            }

            eplGeoE_CalcHorzDistBtwnTwoPnts(legMinPt, legMaxPt, ref legLength);
            pCurLeg = _pLeg;
            while (pCurLeg != null)
            {
                eplGeoE_GetLegStartAndEndPoints(pCurLeg, ref tmpPoint, ref checkPt);
                // A vertex at the point's y would lie on the line of an eastward ray, so in that
                // case the ray is re-aimed.
                if (RevitDefines.EQ(tmpPoint.y, _Point.y) || RevitDefines.EQ(checkPt.y, _Point.y))
                {
                    bAddedEndPts = true;
                    break;
                }

                pCurLeg = pCurLeg.Next;
            }

            if (bAddedEndPts)
            {
                pCurLeg = _pLeg;
                while (pCurLeg != null)
                {
                    eplGeoE_GetLegStartAndEndPoints(pCurLeg, ref tmpPoint, ref checkPt);
                    // Directions from the point to every vertex: the first leg contributes its
                    // start, and every leg contributes its end. Exact duplicates are dropped.
                    if (pCurLeg == _pLeg)
                    {
                        eplGeoE_CalcHorzDirBtwnTwoPnts(_Point, tmpPoint, ref dir);
                        if (tmpDir.Contains(dir) == false)
                        {
                            tmpDir.Add(dir);
                        }
                    }

                    eplGeoE_CalcHorzDirBtwnTwoPnts(_Point, checkPt, ref dir);
                    if (tmpDir.Contains(dir) == false)
                    {
                        tmpDir.Add(dir);
                    }

                    pCurLeg = pCurLeg.Next;
                }

                // Example: vertex directions 0.5, 1.0 and 3.0 leave gaps of 0.5 and 2.0, so the
                // ray is aimed at 2.0.
                tmpDir.Sort();
                for (i = 0; i < tmpDir.Count - 1; i++)
                {
                    dir = tmpDir[i + 1] - tmpDir[i];
                    if (i == 0 || dir > dMaxDir)
                    {
                        dMaxDir = dir;
                        iMaxDirIndex = i;
                    }
                }

                // The ray is aimed at the middle of the widest gap between the sorted directions
                // to the vertices. This keeps it away from any vertex, where a crossing could be
                // counted twice or missed.
                dir = tmpDir[iMaxDirIndex] + (tmpDir[iMaxDirIndex + 1] - tmpDir[iMaxDirIndex]) / 2;
            }
            else
            {
                dir = 0;
            }

            ray.StartPnt = _Point;
            Eps_Point endPoint = new Eps_Point();
            eplGeoE_CalcPolarToXY(ray.StartPnt, dir, legLength * 2, ref endPoint);
            ray.EndPnt = endPoint;
            pCurLeg = _pLeg;
            while (pCurLeg != null)
            {
                if (pCurLeg.Line != null)
                {
                    // A point on any leg is on the boundary; this is checked leg by leg as the
                    // crossings are counted.
                    if (eplGeoE_IsPointOnLine2D(_Point, pCurLeg.Line, _dTolerance))
                    {
                        return 1903;
                    }

                    returnValue = eplGeoE_IntersectTwoLines(ray, pCurLeg.Line, ref intPoints, ref numIntPnts, _dTolerance);
                    switch (returnValue)
                    {
                        case 1606: // ISECT_ONE
                        case 1612: // ISECT_ONE_CP
                            // A crossing at the segment's own end point, judged with the default
                            // 1E-05, is not counted here.
                            if (!eplGeoE_ArePntsDuplicates2D(intPoints[0], pCurLeg.Line.StartPnt) && !eplGeoE_ArePntsDuplicates2D(intPoints[0], pCurLeg.Line.EndPnt))
                            {
                                numInt++;
                            }

                            break;

                        case 1610: // ISECT_OVERLAP_ONE
                        case 1608: // ISECT_INSIDE
                        case 1611: // ISECT_OVERLAP_TWO
                            // An overlap along a segment adds 2, which leaves the parity
                            // unchanged.
                            numInt += 2;
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    if (pCurLeg.Arc != null)
                    {
                        if (eplGeoE_IsPointOnArc2D(_Point, pCurLeg.Arc, _dTolerance))
                        {
                            return 1903;
                        }

                        returnValue = eplGeoE_IntersectLineArc(ray, pCurLeg.Arc, ref intPoints, _dTolerance);
                        if (returnValue == 1606)
                        {
                            eplGeoE_CalcHorzDistBtwnTwoPnts(_Point, pCurLeg.Arc.RadiusPnt, ref currentLength);
                            // A single arc crossing is counted unless, from outside the arc's
                            // circle, the ray only touches it (the centre lies one radius off the
                            // ray).
                            if (RevitDefines.LT(currentLength, pCurLeg.Arc.Radius) || !RevitDefines.EQ(Math.Abs(eplCalE_CalcComponentKOfCrossProduct(new Eps_Point(Math.Cos(dir), Math.Sin(dir), 0), new Eps_Point(pCurLeg.Arc.RadiusPnt.x - _Point.x, pCurLeg.Arc.RadiusPnt.y - _Point.y, 0))), pCurLeg.Arc.Radius, _dTolerance))
                            {
                                numInt += 1;
                            }
                        }
                        else
                        {
                            if (returnValue == 1607)
                            {
                                // Two arc crossings add 2, which leaves the parity unchanged.
                                numInt += 2;
                            }
                        }
                    }
                }

                pCurLeg = pCurLeg.Next;
            }

            if (numInt % 2 == 1)
            { // odd is inside the polygon
                return 0;
            }
            else
            { // outside the polygon
                return 6;
            }
        }

        /// <summary>
        /// Intersects two segments. After box rejection (1600), a segment shorter than the
        /// tolerance is handled as a point: if both are that short the result is 1604, and a point
        /// lying on the other segment gives 1610 or 1611 with that point in both slots. Otherwise
        /// the bounded test runs. Colinear segments go to the overlap routine, and a single
        /// crossing becomes 1612 when the segments share an end point.
        /// </summary>
        public static int eplGeoE_IntersectTwoLines(Eps_Line _pLineOne, Eps_Line _pLineTwo, ref Eps_Point[] _aInterPnt, ref int _pNumOfInter, double _dPointTolerance)
        {
            double lineOneLen = 0.0;
            double lineTwoLen = 0.0;
            int nRetVal = 1600;
            _aInterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            _pNumOfInter = 0;

            if (!eplGeoE_DoBoundingBoxesOverlap(_pLineOne, _pLineTwo, _dPointTolerance))
            {
                return nRetVal;
            }

            lineOneLen = eplGeoE_CalcPlaneDistBtwnTwoPnts(_pLineOne.StartPnt.x, _pLineOne.StartPnt.y, _pLineOne.EndPnt.x, _pLineOne.EndPnt.y);
            lineTwoLen = eplGeoE_CalcPlaneDistBtwnTwoPnts(_pLineTwo.StartPnt.x, _pLineTwo.StartPnt.y, _pLineTwo.EndPnt.x, _pLineTwo.EndPnt.y);

            if (lineOneLen <= _dPointTolerance)
            {
                if (lineTwoLen <= _dPointTolerance)
                {
                    nRetVal = 1604; // 1604 SAME_LINES
                }
                else
                {
                    if (eplGeoE_IsPointOnLine2D(_pLineOne.StartPnt, _pLineTwo, _dPointTolerance))
                    {
                        _aInterPnt[0] = _aInterPnt[1] = _pLineOne.StartPnt;
                        nRetVal = 1610; // ISECT_OVERLAP_ONE
                    }
                }

                return nRetVal;
            }

            if (lineTwoLen <= _dPointTolerance)
            {
                if (eplGeoE_IsPointOnLine2D(_pLineTwo.StartPnt, _pLineOne, _dPointTolerance))
                {
                    _aInterPnt[0] = _aInterPnt[1] = _pLineTwo.StartPnt;
                    nRetVal = 1611; // ISECT_OVERLAP_TWO
                }

                return nRetVal;
            }

            nRetVal = eplGeoE_InterBoundedLineLine(_pLineOne, _pLineTwo, ref _aInterPnt, _dPointTolerance);
            if (nRetVal == 1111)
            { // 1111  ePARALLEL_LINES
                // 1111 from the bounded test means both ends of line two lie on line one's
                // infinite line within tolerance, so the segments are colinear.
                nRetVal = eplGeoE_InterColinearBoundedLineLine(_pLineOne, _pLineTwo, ref _aInterPnt, ref _pNumOfInter, _dPointTolerance);
            }
            else if (nRetVal == 1606) // 1606 ISECT_ONE
            {
                _pNumOfInter = 1;
                int nLine = CheckLinesForCommonEndPnts(_pLineOne, _pLineTwo, _dPointTolerance);
                switch (nLine)
                {
                    case 1614: // 1614  ERR_COMMON_PNT_LINE_ONE_START
                    case 1615: // 1615  ERR_COMMON_PNT_LINE_ONE_END
                    case 1616: // 1616  ERR_COMMON_PNT_LINE_TWO_START
                    case 1617: // 1617  ERR_COMMON_PNT_LINE_TWO_END
                        nRetVal = 1612; // ISECT_ONE_CP
                        break;
                }
            }

            return nRetVal;
        }

        /// <summary>
        /// Colinear segments. Identical in either orientation gives 1604, and a shared end point
        /// gives 1612 with line one's copy of it. Containment overrides that with 1610 (line one
        /// inside two) or 1611. Otherwise partial overlap gives 1608, with line one's end on two in
        /// slot 0 and line two's end on one in slot 1. Example: (0,0)–(10,0) and (5,0)–(15,0) give
        /// (10,0) and (5,0).
        /// </summary>
        public static int eplGeoE_InterColinearBoundedLineLine(Eps_Line _pLineOne, Eps_Line _pLineTwo, ref Eps_Point[] _aInterPnt, ref int _pNumOfInter, double _dPointTolerance)
        {
            int nLine = 0;
            int nRetVal = 0;
            nRetVal = 1600;
            _pNumOfInter = 0;
            _aInterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            nLine = CheckLinesForCommonEndPnts(_pLineOne, _pLineTwo, _dPointTolerance);
            switch (nLine)
            {
                case 1108: // SAME_LINE_ONE_ORIENTATION
                case 1109: // SAME_LINE_TWO_ORIENTATION
                    return 1604; // SAME_LINES

                case 1615: // ERR_COMMON_PNT_LINE_ONE_END
                case 1617: // ERR_COMMON_PNT_LINE_TWO_END
                    _aInterPnt[_pNumOfInter++] = _pLineOne.EndPnt;
                    nRetVal = 1612; // ISECT_ONE_CP
                    break;

                case 1614: // ERR_COMMON_PNT_LINE_ONE_START
                case 1616: // ERR_COMMON_PNT_LINE_TWO_START
                    _aInterPnt[_pNumOfInter++] = _pLineOne.StartPnt;
                    nRetVal = 1612; // ISECT_ONE_CP
                    break;
            }

            // Containment is tested even after a shared end is found, so a segment lying along
            // another and sharing an end is reported as inside rather than as a single touch.
            if (eplGeoE_CheckIfLineInsideLine(_pLineOne, _pLineTwo, _dPointTolerance) == 1700)
            { // Line one is inside Line two.
                _aInterPnt[0] = _pLineOne.StartPnt;
                _aInterPnt[1] = _pLineOne.EndPnt;
                _pNumOfInter = 2;
                nRetVal = 1610; // ISECT_OVERLAP_ONE
            }
            else if (eplGeoE_CheckIfLineInsideLine(_pLineTwo, _pLineOne, _dPointTolerance) == 1700)
            { // Line two is inside Line one. Copy them in the order in which they are passed into the function.
                _aInterPnt[0] = _pLineTwo.StartPnt;
                _aInterPnt[1] = _pLineTwo.EndPnt;
                _pNumOfInter = 2;
                nRetVal = 1611; // ISECT_OVERLAP_TWO
            }

            if (nRetVal == 1600)
            {
                if (eplGeoE_IsPointOnLine2D(_pLineOne.StartPnt, _pLineTwo, _dPointTolerance))
                {
                    _aInterPnt[_pNumOfInter++] = _pLineOne.StartPnt;
                    if (eplGeoE_IsPointOnLine2D(_pLineTwo.StartPnt, _pLineOne, _dPointTolerance))
                    {
                        _aInterPnt[_pNumOfInter++] = _pLineTwo.StartPnt;
                    }
                    else
                    {
                        _aInterPnt[_pNumOfInter++] = _pLineTwo.EndPnt;
                    }

                    nRetVal = 1608;
                }
                else if (eplGeoE_IsPointOnLine2D(_pLineOne.EndPnt, _pLineTwo, _dPointTolerance))
                {
                    _aInterPnt[_pNumOfInter++] = _pLineOne.EndPnt;
                    if (eplGeoE_IsPointOnLine2D(_pLineTwo.StartPnt, _pLineOne, _dPointTolerance))
                    {
                        _aInterPnt[_pNumOfInter++] = _pLineTwo.StartPnt;
                    }
                    else
                    {
                        _aInterPnt[_pNumOfInter++] = _pLineTwo.EndPnt;
                    }

                    nRetVal = 1608;
                }
            }

            return nRetVal;
        }

        /// <summary>
        /// Reports which end points of two segments coincide, in order of precedence: both in the
        /// same orientation (1108), both reversed (1109), then start-start, end-end, start of one
        /// with end of two, and end of one with start of two. Returns 1110 when none match.
        /// </summary>
        public static int CheckLinesForCommonEndPnts(Eps_Line _LineOne, Eps_Line _LineTwo, double _dPointTolerance)
        {
            bool bStartStart = false, bEndEnd = false, bSameOne = false, bSameTwo = false;
            int nRetVal = 1110; // NO_SAME_LINE
            bStartStart = eplGeoE_ArePntsDuplicates2D(_LineOne.StartPnt, _LineTwo.StartPnt, _dPointTolerance);
            bEndEnd = eplGeoE_ArePntsDuplicates2D(_LineOne.EndPnt, _LineTwo.EndPnt, _dPointTolerance);
            bSameOne = eplGeoE_ArePntsDuplicates2D(_LineOne.StartPnt, _LineTwo.EndPnt, _dPointTolerance);
            bSameTwo = eplGeoE_ArePntsDuplicates2D(_LineOne.EndPnt, _LineTwo.StartPnt, _dPointTolerance);
            if ((bStartStart == true) && (bEndEnd == true))
            {
                nRetVal = 1108; // 1108 SAME_LINE_ONE_ORIENTATION /* Common End Pnts Start Start */
            }
            else if ((bSameOne == true) && (bSameTwo == true))
            {
                nRetVal = 1109; // 1109 SAME_LINE_TWO_ORIENTATION /* Common End Pnts Start End */
            }
            else if ((bStartStart == true))
            {
                nRetVal = 1614; // 1614 ERR_COMMON_PNT_LINE_ONE_START /*Common Pnt StartOfLine One ,Line Two*/
            }
            else if ((bEndEnd == true))
            {
                nRetVal = 1615; // 1615 ERR_COMMON_PNT_LINE_ONE_END /* Common Pnt EndOfLine One ,Line Two*/
            }
            else if ((bSameOne == true))
            {
                nRetVal = 1616; // 1616 ERR_COMMON_PNT_LINE_TWO_START /* Common Pnt StartOfLineTwo ,Line One*/
            }
            else if ((bSameTwo == true))
            {
                nRetVal = 1617; // 1617 ERR_COMMON_PNT_LINE_TWO_END /* Common Pnt EndOfLineTwo ,Line One */
            }

            return nRetVal;
        }

        /// <summary>
        /// Bounded crossing test using cross products. Each cross_ value divided by the other
        /// segment's length is the signed perpendicular distance of an end point from that
        /// segment's infinite line. An end point within tolerance of the other line is a touching
        /// case, and both ends of line two near line one means colinear (1111). Otherwise the
        /// segments cross when each one's end points lie strictly on opposite sides of the other,
        /// giving 1606.
        /// </summary>
        public static int eplGeoE_InterBoundedLineLine(Eps_Line _pLineOne, Eps_Line _pLineTwo, ref Eps_Point[] _aInterPnt, double _dPointTolerance)
        {
            double cross_12UL = 0.0;
            double cross_12LL = 0.0;
            double cross_21UL = 0.0;
            double cross_21LL = 0.0;
            double cross12XProductUpper = 0.0;
            double cross12XProductLower = 0.0;
            double cross21XProductUpper = 0.0;
            double cross21XProductLower = 0.0;
            double lineOneLen = 0.0;
            double lineTwoLen = 0.0;
            _aInterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            int nRetVal = 1600;

            // cross_12UL and cross_12LL place line two's start and end relative to line one;
            // cross_21UL and cross_21LL place line one's ends relative to line two.
            cross_12UL = (_pLineTwo.StartPnt.x - _pLineOne.StartPnt.x) * (_pLineOne.EndPnt.y - _pLineOne.StartPnt.y) - (_pLineOne.EndPnt.x - _pLineOne.StartPnt.x) * (_pLineTwo.StartPnt.y - _pLineOne.StartPnt.y);
            cross_12LL = (_pLineTwo.EndPnt.x - _pLineOne.StartPnt.x) * (_pLineOne.EndPnt.y - _pLineOne.StartPnt.y) - (_pLineOne.EndPnt.x - _pLineOne.StartPnt.x) * (_pLineTwo.EndPnt.y - _pLineOne.StartPnt.y);
            cross_21UL = (_pLineOne.StartPnt.x - _pLineTwo.StartPnt.x) * (_pLineTwo.EndPnt.y - _pLineTwo.StartPnt.y) - (_pLineTwo.EndPnt.x - _pLineTwo.StartPnt.x) * (_pLineOne.StartPnt.y - _pLineTwo.StartPnt.y);
            cross_21LL = (_pLineOne.EndPnt.x - _pLineTwo.StartPnt.x) * (_pLineTwo.EndPnt.y - _pLineTwo.StartPnt.y) - (_pLineTwo.EndPnt.x - _pLineTwo.StartPnt.x) * (_pLineOne.EndPnt.y - _pLineTwo.StartPnt.y);

            lineOneLen = eplGeoE_CalcPlaneDistBtwnTwoPnts(_pLineOne.StartPnt.x, _pLineOne.StartPnt.y, _pLineOne.EndPnt.x, _pLineOne.EndPnt.y);
            lineTwoLen = eplGeoE_CalcPlaneDistBtwnTwoPnts(_pLineTwo.StartPnt.x, _pLineTwo.StartPnt.y, _pLineTwo.EndPnt.x, _pLineTwo.EndPnt.y);

            cross12XProductUpper = Math.Abs(cross_12UL / lineOneLen);
            cross12XProductLower = Math.Abs(cross_12LL / lineOneLen);
            cross21XProductUpper = Math.Abs(cross_21UL / lineTwoLen);
            cross21XProductLower = Math.Abs(cross_21LL / lineTwoLen);

            // Touching cases return at once. If line two's start lies on line one's infinite line
            // but outside its box, the answer is 1600 without testing the other ends.
            if (cross12XProductUpper <= _dPointTolerance)
            {
                if (cross12XProductLower <= _dPointTolerance)
                {
                    nRetVal = 1111;
                }
                else
                {
                    if (IsPntInBoundingBoxOfLine(_pLineTwo.StartPnt, _pLineOne, _dPointTolerance))
                    {
                        _aInterPnt[0] = _pLineTwo.StartPnt;
                        nRetVal = 1606;
                    }
                }

                return nRetVal;
            }

            if (cross12XProductLower <= _dPointTolerance)
            {
                if (IsPntInBoundingBoxOfLine(_pLineTwo.EndPnt, _pLineOne, _dPointTolerance))
                {
                    _aInterPnt[0] = _pLineTwo.EndPnt;
                    nRetVal = 1606;
                }

                return nRetVal;
            }

            if (cross21XProductUpper <= _dPointTolerance)
            {
                if (IsPntInBoundingBoxOfLine(_pLineOne.StartPnt, _pLineTwo, _dPointTolerance))
                {
                    _aInterPnt[0] = _pLineOne.StartPnt;
                    nRetVal = 1606;
                }

                return nRetVal;
            }

            if (cross21XProductLower <= _dPointTolerance)
            {
                if (IsPntInBoundingBoxOfLine(_pLineOne.EndPnt, _pLineTwo, _dPointTolerance))
                {
                    _aInterPnt[0] = _pLineOne.EndPnt;
                    nRetVal = 1606;
                }

                return nRetVal;
            }

            // Line Crossing: using the cross product we check for complete overlap  of the bounding box
            if (((cross_12UL < 0 && cross_12LL > 0) || (cross_12UL > 0 && cross_12LL < 0)) && ((cross_21UL < 0 && cross_21LL > 0) || (cross_21UL > 0 && cross_21LL < 0)))
            {
                // Example: (0,0)–(10,0) and (5,−5)–(5,5). cross_12UL is 50 and cross_12LL −50,
                // cross_21UL −50 and cross_21LL 50, so the segments cross at (5,0).
                Eps_Point interPnt = new Eps_Point();
                CalculateInterPnt(_pLineOne, _pLineTwo, ref interPnt);
                _aInterPnt[0] = interPnt;
                nRetVal = 1606;
            }

            return nRetVal;
        }

        /// <summary>
        /// Parametric crossing on line one: t = cross(Q − P, d2) / cross(d1, d2), where P is line
        /// one's start, d1 and d2 are the direction vectors and Q is a point of line two. Line
        /// two's end is used as Q; any point of it gives the same t, because cross(d2, d2) is 0.
        /// The result is P + t·d1 with z set to 0. Example from above: d1 (10,0), d2 (0,10) and Q −
        /// P (5,5) give t = 50/100 = 0.5, so the point is (5,0).
        /// </summary>
        public static void CalculateInterPnt(Eps_Line _pLineOne, Eps_Line _pLineTwo, ref Eps_Point _aInterPnt)
        {
            double t1 = 0.0;
            Eps_Point dir1 = new Eps_Point();
            Eps_Point dir2 = new Eps_Point();
            Eps_Point vec3 = new Eps_Point();
            double cross12 = 0.0;
            double cross23 = 0.0;
            eplGeoE_MakeVector(_pLineOne.StartPnt, _pLineOne.EndPnt, ref dir1);
            eplGeoE_MakeVector(_pLineTwo.StartPnt, _pLineTwo.EndPnt, ref dir2);
            eplGeoE_MakeVector(_pLineOne.StartPnt, _pLineTwo.EndPnt, ref vec3);
            cross12 = eplCalE_CalcComponentKOfCrossProduct(dir1, dir2);
            cross23 = eplCalE_CalcComponentKOfCrossProduct(vec3, dir2);
            // A cross product near zero means parallel lines, so it is replaced by 1E-10 to avoid
            // dividing by zero.
            if (RevitDefines.EQ(cross12, 0.0, 1E-10))
            {
                cross12 = 1E-10;
            }

            t1 = Math.Abs(cross23 / cross12);
            _aInterPnt.x = _pLineOne.StartPnt.x + t1 * dir1.x;
            _aInterPnt.y = _pLineOne.StartPnt.y + t1 * dir1.y;
            _aInterPnt.z = 0;
        }

        /// <summary>
        /// Whether a point falls inside a segment's axis-aligned box widened by the tolerance, per
        /// RevitDefines.LT and GT. Used to limit a touch on the infinite line to the segment's
        /// extent.
        /// </summary>
        public static bool IsPntInBoundingBoxOfLine(Eps_Point _pPoint, Eps_Line _pLine, double _dTolerance)
        {
            bool returnValue;
            if (RevitDefines.LT(Math.Max(_pLine.StartPnt.x, _pLine.EndPnt.x), _pPoint.x, _dTolerance))
            {
                returnValue = false;
            }
            else if (RevitDefines.GT(Math.Min(_pLine.StartPnt.x, _pLine.EndPnt.x), _pPoint.x, _dTolerance))
            {
                returnValue = false;
            }
            else if (RevitDefines.LT(Math.Max(_pLine.StartPnt.y, _pLine.EndPnt.y), _pPoint.y, _dTolerance))
            {
                returnValue = false;
            }
            else if (RevitDefines.GT(Math.Min(_pLine.StartPnt.y, _pLine.EndPnt.y), _pPoint.y, _dTolerance))
            {
                returnValue = false;
            }
            else
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Intersects a segment with an arc. After rejecting segments that miss the circle's box,
        /// end-point cases are settled first. Both ends shared gives 1613; one shared end gives
        /// 1607 with a second end point on the other curve, or 1612 alone. End points lying on the
        /// other curve without coinciding give 1606 or 1607. Finally the segment's line is cut with
        /// the full circle, and candidates are kept only if they lie on both the segment and the
        /// arc.
        /// </summary>
        public static int eplGeoE_IntersectLineArc(Eps_Line _Line, Eps_Arc _Arc, ref Eps_Point[] _InterPnt, double _dPointTolerance)
        {
            Eps_Point[] newInterPnts;
            double lineDir = 0.0;
            double distToRadiusPnt = 0.0;
            int nRetVal = 1600;
            int nRetVal2 = 1600;
            int nRetVal3 = 0;
            bool bStartStart, bEndEnd, bSameOne, bSameTwo, bStartOnArc, bEndOnArc, bArcStartOnLine, bArcEndOnLine;
            Eps_Line radiusBBoxLine = new Eps_Line();
            radiusBBoxLine.StartPnt = new Eps_Point(_Arc.RadiusPnt); radiusBBoxLine.EndPnt = new Eps_Point(_Arc.RadiusPnt);
            radiusBBoxLine.StartPnt.x -= _Arc.Radius;
            radiusBBoxLine.EndPnt.x += _Arc.Radius;
            radiusBBoxLine.StartPnt.y -= _Arc.Radius;
            radiusBBoxLine.EndPnt.y += _Arc.Radius;
            if (!eplGeoE_DoBoundingBoxesOverlap(_Line, radiusBBoxLine, _dPointTolerance))
            {
                return nRetVal2;
            }

            newInterPnts = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            _InterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            _InterPnt[0].z = _Line.StartPnt.z;
            _InterPnt[1].z = _Line.StartPnt.z;
            bStartStart = eplGeoE_ArePntsDuplicates2D(_Line.StartPnt, _Arc.StartPnt, _dPointTolerance);
            bEndEnd = eplGeoE_ArePntsDuplicates2D(_Line.EndPnt, _Arc.EndPnt, _dPointTolerance);
            bSameOne = eplGeoE_ArePntsDuplicates2D(_Line.StartPnt, _Arc.EndPnt, _dPointTolerance);
            bSameTwo = eplGeoE_ArePntsDuplicates2D(_Line.EndPnt, _Arc.StartPnt, _dPointTolerance);
            // Both segment ends are on the arc's ends, in either orientation, so the segment is
            // the arc's chord.
            if ((bStartStart && bEndEnd) || (bSameOne && bSameTwo))
            {
                _InterPnt[0] = _Line.StartPnt;
                _InterPnt[1] = _Line.EndPnt;
                return 1613; // ISECT_TWO_CP
            }

            bStartOnArc = eplGeoE_IsPointOnArc2D(_Line.StartPnt, _Arc, _dPointTolerance);
            bEndOnArc = eplGeoE_IsPointOnArc2D(_Line.EndPnt, _Arc, _dPointTolerance);
            bArcStartOnLine = eplGeoE_IsPointOnLine2D(_Arc.StartPnt, _Line, _dPointTolerance);
            bArcEndOnLine = eplGeoE_IsPointOnLine2D(_Arc.EndPnt, _Line, _dPointTolerance);
            // With a shared start, the second point can be the line's end lying on the arc, or the
            // arc's other end lying on the line: the arc end when the starts match, the arc start
            // when the line start sits on the arc end.
            if (bStartStart || bSameOne)
            {
                _InterPnt[0] = _Line.StartPnt;
                nRetVal2 = 1612; // ISECT_ONE_CP
                if (bEndOnArc)
                {
                    _InterPnt[1] = _Line.EndPnt;
                    return 1607; // ISECT_TWO
                }
                else
                {
                    if (bStartStart)
                    {
                        if (bArcEndOnLine)
                        {
                            _InterPnt[1] = _Arc.EndPnt;
                            return 1607; // ISECT_TWO
                        }
                    }
                    else
                    {
                        if (bArcStartOnLine)
                        {
                            _InterPnt[1] = _Arc.StartPnt;
                            return 1607; // ISECT_TWO
                        }
                    }
                }
            }

            // The same for a shared line end, with the roles mirrored.
            if (nRetVal2 == 1600)
            {
                if (bEndEnd || bSameTwo)
                {
                    _InterPnt[0] = _Line.EndPnt;
                    nRetVal2 = 1612; // ISECT_ONE_CP
                    if (bStartOnArc)
                    {
                        _InterPnt[1] = _Line.StartPnt;
                        return 1607; // ISECT_TWO
                    }
                    else
                    {
                        if (bEndEnd)
                        {
                            if (bArcStartOnLine)
                            {
                                _InterPnt[1] = _Arc.StartPnt;
                                return 1607; // ISECT_TWO
                            }
                        }
                        else
                        {
                            if (bArcEndOnLine)
                            {
                                _InterPnt[1] = _Arc.EndPnt;
                                return 1607; // ISECT_TWO
                            }
                        }
                    }
                }
            }

            // With no shared ends, line end points lying on the arc are each paired with an arc
            // end point lying on the line.
            if (nRetVal2 == 1600)
            {
                if (bEndOnArc)
                {
                    _InterPnt[0] = _Line.EndPnt;
                    nRetVal2 = 1606; // ISECT_ONE
                    if (bArcStartOnLine)
                    {
                        _InterPnt[1] = _Arc.StartPnt;
                        return 1607; // ISECT_TWO
                    }
                    else
                    {
                        if (bArcEndOnLine)
                        {
                            _InterPnt[1] = _Arc.EndPnt;
                            return 1607; // ISECT_TWO
                        }
                    }
                }

                if (bStartOnArc)
                {
                    if (nRetVal2 == 1606)
                    {
                        _InterPnt[1] = _Line.StartPnt;
                        return 1607; // ISECT_TWO
                    }
                    else
                    {
                        _InterPnt[0] = _Line.StartPnt;
                        nRetVal2 = 1606; // ISECT_ONE
                        if (bArcStartOnLine)
                        {
                            _InterPnt[1] = _Arc.StartPnt;
                            return 1607; // ISECT_TWO
                        }
                        else
                        {
                            if (bArcEndOnLine)
                            {
                                _InterPnt[1] = _Arc.EndPnt;
                                return 1607; // ISECT_TWO
                            }
                        }
                    }
                }
            }

            // Finally, arc end points lying on the segment.
            if (nRetVal2 == 1600)
            {
                if (bArcStartOnLine)
                {
                    if (bArcEndOnLine)
                    {
                        _InterPnt[0] = _Arc.StartPnt;
                        _InterPnt[1] = _Arc.EndPnt;
                        return 1607; // ISECT_TWO
                    }

                    _InterPnt[0] = _Arc.StartPnt;
                    nRetVal2 = 1606; // ISECT_ONE
                }
                else
                {
                    if (bArcEndOnLine)
                    {
                        _InterPnt[0] = _Arc.EndPnt;
                        nRetVal2 = 1606; // ISECT_ONE
                    }
                }
            }

            nRetVal3 = nRetVal2;
            eplGeoE_CalcHorzDirBtwnTwoPnts(_Line.StartPnt, _Line.EndPnt, ref lineDir);
            distToRadiusPnt = _Arc.Radius;
            // Cuts the circle with the ray from the line start along the line, passing tolerance
            // 0; candidates still have to pass the segment and arc tests.
            nRetVal = eplGeoE_IntersectDirDist2D(_Line.StartPnt, lineDir, _Arc.RadiusPnt, distToRadiusPnt, ref newInterPnts, 0);
            switch (nRetVal)
            {
                // One circle point (tangent): earlier end-point results stand; otherwise the point
                // is kept if it lies on both curves.
                case 1606: // ISECT_ONE
                    switch (nRetVal2)
                    {
                        case 1606: // ISECT_ONE
                            return 1606;
                        case 1612: // ISECT_ONE_CP
                            return 1612;
                        case 1600: // NO_ISECT
                            if (eplGeoE_IsPointOnLine2D(newInterPnts[0], _Line, _dPointTolerance) && eplGeoE_IsPointOnArc2D(newInterPnts[0], _Arc, _dPointTolerance))
                            {
                                _InterPnt[0] = newInterPnts[0];
                                return 1606;
                            }

                            break;

                        default:
                            break;
                    }

                    break;

                // Two circle points: they fill the slots when nothing was found yet, or one
                // distinct from the known point is added as the second.
                case 1607: // ISECT_TWO
                    if (nRetVal2 == 1600)
                    {
                        if (eplGeoE_IsPointOnLine2D(newInterPnts[0], _Line, _dPointTolerance))
                        {
                            if (eplGeoE_IsPointOnArc2D(newInterPnts[0], _Arc, _dPointTolerance))
                            {
                                _InterPnt[0] = newInterPnts[0];
                                nRetVal2 = 1606; // ISECT_ONE
                            }
                        }

                        if (eplGeoE_IsPointOnLine2D(newInterPnts[1], _Line, _dPointTolerance))
                        {
                            if (eplGeoE_IsPointOnArc2D(newInterPnts[1], _Arc, _dPointTolerance))
                            {
                                if (nRetVal2 == 1606)
                                {
                                    _InterPnt[1] = newInterPnts[1];
                                    nRetVal2 = 1607; // ISECT_TWO
                                }
                                else
                                {
                                    _InterPnt[0] = newInterPnts[1];
                                    if (nRetVal3 == 1612)
                                    {
                                        nRetVal2 = 1612; // ISECT_ONE_CP
                                    }
                                    else
                                    {
                                        nRetVal2 = 1606; // ISECT_ONE
                                    }
                                }
                            }
                        }

                        return nRetVal2;
                    }
                    else
                    {
                        if (!eplGeoE_ArePntsDuplicates2D(_InterPnt[0], newInterPnts[0], _dPointTolerance))
                        {
                            if (eplGeoE_IsPointOnLine2D(newInterPnts[0], _Line, _dPointTolerance))
                            {
                                if (eplGeoE_IsPointOnArc2D(newInterPnts[0], _Arc, _dPointTolerance))
                                {
                                    _InterPnt[1] = newInterPnts[0];
                                    return 1607; // ISECT_TWO
                                }
                            }
                        }

                        if (!eplGeoE_ArePntsDuplicates2D(_InterPnt[0], newInterPnts[1], _dPointTolerance))
                        {
                            if (eplGeoE_IsPointOnLine2D(newInterPnts[1], _Line, _dPointTolerance))
                            {
                                if (eplGeoE_IsPointOnArc2D(newInterPnts[1], _Arc, _dPointTolerance))
                                {
                                    _InterPnt[1] = newInterPnts[1];
                                    return 1607; // ISECT_TWO
                                }
                            }
                        }
                        else
                        {
                            return nRetVal2;
                        }
                    }

                    break;
            }

            return nRetVal2;
        }

        /// <summary>
        /// Cuts a circle with a ray from _FirstPnt along _dDirOfFirstPnt by solving the triangle
        /// start–centre–intersection: the law of sines gives the angle at the intersection and the
        /// law of cosines the distance along the ray. Each candidate is placed along the ray and
        /// accepted only if its squared distance to the centre minus R² is within the tolerance, so
        /// points behind the start are rejected. Returns 1600, 1606 or 1607.
        /// </summary>
        public static int eplGeoE_IntersectDirDist2D(Eps_Point _FirstPnt, double _dDirOfFirstPnt, Eps_Point _RadiusPnt, double _dLenOfRadius, ref Eps_Point[] _InterPnt, double _dTolerance)
        {
            double ax = 0.0, secondAngle = 0.0, by = 0.0, nDirCos = 0.0, nDirSin = 0.0, RayLenToCPnt = 0.0, alpha = 0.0, beta = 0.0, gamma = 0.0, angle3 = 0.0, firstIsectLength = 0.0,
                   secIsectLength = 0.0, tempLength = 0.0;
            int nLoop = 0, nRight = 0;
            int numInt = 0;

            _dTolerance = .001;
            Eps_Point newPntOnLine = new Eps_Point();
            _InterPnt = new Eps_Point[] { new Eps_Point(), new Eps_Point() };
            _InterPnt[0].z = _FirstPnt.z;
            _InterPnt[1].z = _FirstPnt.z;

            nDirCos = Math.Cos(_dDirOfFirstPnt);
            nDirSin = Math.Sin(_dDirOfFirstPnt);
            eplGeoE_CalcHorzDistBtwnTwoPnts(_RadiusPnt, _FirstPnt, ref RayLenToCPnt);
            // A start on the centre yields a single point, one radius along the direction.
            if (RayLenToCPnt < _dTolerance)
            {
                Eps_Point Pnt = new Eps_Point();
                eplGeoE_CalcPolarToXY(_RadiusPnt, _dDirOfFirstPnt, _dLenOfRadius, ref Pnt);
                _InterPnt[0] = Pnt;
                return 1606; // eISECT_ONE
            }

            // alpha is the angle at the start between the ray and the line to the centre.
            eplGeoE_CalcHorzDirBtwnTwoPnts(_FirstPnt, _RadiusPnt, ref beta);
            alpha = Math.Abs(_dDirOfFirstPnt - beta);
            // A start inside the circle meets it exactly once going forward, which is flagged by
            // nRight 1.
            if ((_dLenOfRadius - RayLenToCPnt) > 0.00001)
            {
                nRight = 1;
            }

            // From outside, by is the centre's signed perpendicular distance from the ray's line
            // divided by R; beyond 1 (plus 1E-05) the line misses the circle.
            if (nRight == 0)
            {
                by = (((_RadiusPnt.y - _FirstPnt.y) * Math.Cos(_dDirOfFirstPnt)) - ((_RadiusPnt.x - _FirstPnt.x) * Math.Sin(_dDirOfFirstPnt))) / (_dLenOfRadius);
                if ((Math.Abs(by) - 1) > 0.00001)
                {
                    return 1600;
                }
            }

            // Law of sines: sin(angle at intersection) = d·sin(alpha)/R. A slight overshoot past
            // ±1 from rounding is rounded back to ±1; a larger overshoot means a miss.
            gamma = Math.Sin(alpha);
            ax = (RayLenToCPnt * gamma) / _dLenOfRadius;
            if (ax < -1 || ax > 1)
            {
                if ((ax < -1.0000000001) || (ax > 1.0000000001))
                {
                    return 1600;
                }

                ax = eplCalE_RoundValue(ax, 0);
            }

            // angle3 is the acute solution, and its supplement gives the other intersection. The
            // angle at the centre is π − alpha − angle3 for the first point and angle3 − alpha for
            // the second, and each distance follows from the law of cosines. Example: start
            // (−10,0), ray east, centre (0,0), R 5: alpha 0, angle3 0, distances 15 and 5, points
            // (5,0) and (−5,0), status 1607.
            angle3 = Math.Asin(ax);
            by = Math.PI - (alpha + angle3);
            beta = Math.PI - alpha;
            gamma = Math.PI - angle3;
            secondAngle = Math.PI - ((alpha) + (gamma));
            tempLength = (RayLenToCPnt * RayLenToCPnt) + (_dLenOfRadius * _dLenOfRadius) - (2 * RayLenToCPnt * _dLenOfRadius * Math.Cos(by));
            firstIsectLength = Math.Sqrt(Math.Abs(tempLength));
            tempLength = (RayLenToCPnt * RayLenToCPnt) + (_dLenOfRadius * _dLenOfRadius) - (2 * RayLenToCPnt * _dLenOfRadius * Math.Cos(secondAngle));
            secIsectLength = Math.Sqrt(Math.Abs(tempLength));
            if (nRight == 0)
            {
                // angle3 equal to a right angle means the ray is tangent, so only one point is
                // looked for.
                if (Math.Abs(angle3 - (Math.PI / 2)) <= 1E-10)
                {
                    nRight = 1;
                }
                else
                {
                    nRight = 2;
                }
            }

            // First candidate; stored in slot 0 if it lies on the circle.
            newPntOnLine.x = _FirstPnt.x + firstIsectLength * nDirCos;
            newPntOnLine.y = _FirstPnt.y + firstIsectLength * nDirSin;
            ax = (newPntOnLine.x - _RadiusPnt.x) * (newPntOnLine.x - _RadiusPnt.x) + (newPntOnLine.y - _RadiusPnt.y) * (newPntOnLine.y - _RadiusPnt.y) - (_dLenOfRadius * _dLenOfRadius);
            if (ax <= _dTolerance)
            {
                nLoop = 1;
                _InterPnt[numInt].x = newPntOnLine.x;
                _InterPnt[numInt].y = newPntOnLine.y;
                numInt = 1;
            }

            if (nRight == 1)
            {
                if (numInt == 1)
                {
                    return 1606; // eISECT_ONE
                }
                else
                {
                    return 1600;
                }
            }

            // Second candidate; it goes into slot 1 if the first was accepted, otherwise into slot
            // 0.
            newPntOnLine.x = _FirstPnt.x + secIsectLength * nDirCos;
            newPntOnLine.y = _FirstPnt.y + secIsectLength * nDirSin;
            ax = (newPntOnLine.x - _RadiusPnt.x) * (newPntOnLine.x - _RadiusPnt.x) + (newPntOnLine.y - _RadiusPnt.y) * (newPntOnLine.y - _RadiusPnt.y) - (_dLenOfRadius * _dLenOfRadius);
            if (ax <= _dTolerance)
            {
                nLoop++;
                _InterPnt[numInt].x = newPntOnLine.x;
                _InterPnt[numInt].y = newPntOnLine.y;
            }

            // nLoop counts the accepted candidates.
            switch (nLoop)
            {
                case 0: // not on the line
                    return 1600;

                case 1: // one intersect
                    return 1606; // eISECT_ONE
                case 2: // both on the line
                    return 1607; // eISECT_TWO

                default:
                    return 1600;
            }
        }

        /// <summary>
        /// Plan and z extents of a leg list, written into the min and max points passed in rather
        /// than into new points. Lines contribute their ends, arcs their own extremes from
        /// eplGeoE_FindMinMaxOfArc, and Hermite and NURBS splines their control points.
        /// </summary>
        public static void eplGeoE_FindMinMaxOfLegList(Eps_Leg _pLeg, ref Eps_Point _pMinPnt, ref Eps_Point _pMaxPnt)
        {
            Eps_Leg pCurLeg = new Eps_Leg();
            Eps_Point minPt = new Eps_Point();
            Eps_Point maxPt = new Eps_Point();
            int i;
            _pMinPnt.x = double.MaxValue;
            _pMaxPnt.x = double.MinValue;
            _pMinPnt.y = double.MaxValue;
            _pMaxPnt.y = double.MinValue;
            _pMinPnt.z = double.MaxValue;
            _pMaxPnt.z = double.MinValue;
            pCurLeg = _pLeg;
            while (pCurLeg != null)
            {
                if (pCurLeg.Line != null)
                {
                    CalcMinMax(pCurLeg.Line.StartPnt, ref _pMinPnt, ref _pMaxPnt);
                    CalcMinMax(pCurLeg.Line.EndPnt, ref _pMinPnt, ref _pMaxPnt);
                }
                else if (pCurLeg.Arc != null)
                {
                    eplGeoE_FindMinMaxOfArc(pCurLeg.Arc, ref minPt, ref maxPt);
                    CalcMinMax(minPt, ref _pMinPnt, ref _pMaxPnt);
                    CalcMinMax(maxPt, ref _pMinPnt, ref _pMaxPnt);
                }
                else if (pCurLeg.HermiteSpline != null)
                {
                    for (i = 0; i < pCurLeg.HermiteSpline.ControlPoints.Count; i++)
                    {
                        Eps_Point newPt = new Eps_Point(pCurLeg.HermiteSpline.ControlPoints[i]);
                        CalcMinMax(newPt, ref _pMinPnt, ref _pMaxPnt);
                    }
                }
                else if (pCurLeg.NurbSpline != null)
                {
                    for (i = 0; i < pCurLeg.NurbSpline.CtrlPoints.Count; i++)
                    {
                        Eps_Point newPt = new Eps_Point(pCurLeg.NurbSpline.CtrlPoints[i]);
                        CalcMinMax(newPt, ref _pMinPnt, ref _pMaxPnt);
                    }
                }

                pCurLeg = pCurLeg.Next;
            }
        }

        /// <summary>
        /// Start and end points of a leg, checked in the order line, arc, Hermite spline, NURBS
        /// spline; spline ends come from GetEndPoint(0) and GetEndPoint(1). A null leg, or one
        /// holding none of these, gives two fresh empty points.
        /// </summary>
        public static void eplGeoE_GetLegStartAndEndPoints(Eps_Leg _pLeg, ref Eps_Point _pLegStartPnt, ref Eps_Point _pLegEndPnt)
        {
            _pLegStartPnt = new Eps_Point();
            _pLegEndPnt = new Eps_Point();

            if (_pLeg == null)
            {
                return;
            }

            if (_pLeg.Line != null)
            {
                _pLegStartPnt = _pLeg.Line.StartPnt;
                _pLegEndPnt = _pLeg.Line.EndPnt;
                return;
            }

            if (_pLeg.Arc != null)
            {
                _pLegStartPnt = _pLeg.Arc.StartPnt;
                _pLegEndPnt = _pLeg.Arc.EndPnt;
                return;
            }

            if (_pLeg.HermiteSpline != null)
            {
                _pLegStartPnt = new Eps_Point(_pLeg.HermiteSpline.GetEndPoint(0));
                _pLegEndPnt = new Eps_Point(_pLeg.HermiteSpline.GetEndPoint(1));
                return;
            }

            if (_pLeg.NurbSpline != null)
            {
                _pLegStartPnt = new Eps_Point(_pLeg.NurbSpline.GetEndPoint(0));
                _pLegEndPnt = new Eps_Point(_pLeg.NurbSpline.GetEndPoint(1));
            }
        }

        /// <summary>
        /// Arc midpoint. Its radial is perpendicular to the chord, turned to the left of the chord
        /// for clockwise arcs and to the right for others, which holds for any Delta. Example:
        /// counterclockwise arc with centre (0,0) and R 10 from (10,0) to (0,10): chord direction
        /// 3π/4, minus π/2 is π/4, giving (7.07,7.07).
        /// </summary>
        public static void eplGeoE_SolveMidPntByArcStruct(Eps_Arc _ArcStruct, ref Eps_Point _MidPnt)
        {
            double startToEnd = 0;
            eplGeoE_CalcHorzDirBtwnTwoPnts(_ArcStruct.StartPnt, _ArcStruct.EndPnt, ref startToEnd);
            if (_ArcStruct.Direction == -1)
            {
                eplGeoE_CalcPolarToXY(_ArcStruct.RadiusPnt, startToEnd + (Math.PI / 2), _ArcStruct.Radius, ref _MidPnt);
            }
            else
            {
                eplGeoE_CalcPolarToXY(_ArcStruct.RadiusPnt, startToEnd - (Math.PI / 2), _ArcStruct.Radius, ref _MidPnt);
            }
        }

        /// <summary>
        /// Overload for a 2D arc leg with zero widths.
        /// </summary>
        public static int eplDsmE_AddArcToLegList(Eps_Arc _ArcToAdd, ref Eps_Leg _LegList)
        {
            return eplDsmE_AddArcToLegList(_ArcToAdd, ref _LegList, false, 0.0, 0.0);
        }

        /// <summary>
        /// Wraps the arc in a new leg carrying the 3D flag and appends it at the end of the list.
        /// The list head is passed by ref so that an empty list can become this leg.
        /// </summary>
        public static int eplDsmE_AddArcToLegList(Eps_Arc _ArcToAdd, ref Eps_Leg _LegList, bool _bIs3D, double _dStartWidth, double _dEndWidth)
        {
            Eps_Leg newLeg = new Eps_Leg();
            newLeg.Arc = _ArcToAdd;
            newLeg.Is3D = _bIs3D;
            return eplDsmE_AddLegToList(newLeg, ref _LegList, _dStartWidth, _dEndWidth);
        }

        /// <summary>
        /// Overload for a 2D line leg with zero widths.
        /// </summary>
        public static int eplDsmE_AddLineToLegList(Eps_Line _LineToAdd, ref Eps_Leg _LegList)
        {
            return eplDsmE_AddLineToLegList(_LineToAdd, ref _LegList, false, 0.0, 0.0);
        }

        /// <summary>
        /// Same as the arc form, for a line.
        /// </summary>
        public static int eplDsmE_AddLineToLegList(Eps_Line _LineToAdd, ref Eps_Leg _LegList, bool _bIs3D, double _dStartWidth, double _dEndWidth)
        {
            Eps_Leg newLeg = new Eps_Leg();
            newLeg.Line = _LineToAdd;
            newLeg.Is3D = _bIs3D;
            return eplDsmE_AddLegToList(newLeg, ref _LegList, _dStartWidth, _dEndWidth);
        }

        /// <summary>
        /// Detaches the leg from anything after it by clearing Next, then appends it at the tail;
        /// returns 0.
        /// </summary>
        public static int eplDsmE_AddLegToList(Eps_Leg _LegToAdd, ref Eps_Leg _LegList, double _dStartWidth, double _dEndWidth)
        {
            Eps_Leg workLeg = new Eps_Leg();
            Eps_Point pStart = new Eps_Point();
            workLeg = _LegToAdd;
            // Without this step, a leg still linked to other legs would bring its old successors
            // into the list.
            workLeg.Next = null;
            eplDsmE_AppendLegListToList(workLeg, ref _LegList);
            return 0;
        }

        /// <summary>
        /// Walks to the last leg and links the given chain there, so each append costs time in
        /// proportion to the list length. An empty (null) list becomes the given chain.
        /// </summary>
        public static void eplDsmE_AppendLegListToList(Eps_Leg _ListToAdd, ref Eps_Leg _LegList)
        {
            Eps_Leg currentLeg = new Eps_Leg();
            currentLeg = _LegList;
            if (currentLeg != null)
            {
                while (currentLeg.Next != null)
                {
                    currentLeg = currentLeg.Next;
                }

                currentLeg.Next = _ListToAdd;
            }
            else
            {
                _LegList = _ListToAdd;
            }
        }

        /// <summary>
        /// Clears the output path and returns 6 without reading the file name.
        /// </summary>
        public static int eplFilP_GetSupportPath(string _strFileName, ref string _strSupportPath)
        {
            _strSupportPath = string.Empty;
            return 6;
        }

        public static bool eplLicM_GetLicense()
        {
            return true;
        }

        public static bool eplLicM_ReturnLicense()
        {
            return true;
        }

        public static void epl_UnloadHelper(bool _bIs64BitInstall)
        {
        }

        public static bool eplLicM_LicenseManagement()
        {
            return true;
        }

        public static bool eplLicM_IsNodeLicense()
        {
            return true;
        }

        public static bool eplLicM_BorrowNetworkLicense()
        {
            return false;
        }

        public static bool eplLicM_IsBorrowedNetworkLicense()
        {
            return false;
        }

        public static bool eplLicM_ReturnBorrowedLicense()
        {
            return false;
        }
    }
}
