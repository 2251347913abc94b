using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A leg list: each node holds one line, arc or spline leg and links to the next node, so the
    /// first node stands for the whole chain. Lengths and stations are measured in plan; the
    /// elevation of a point inside a leg is interpolated between the leg's end elevations.
    /// </summary>
    public partial class Eps_Leg
    {
        public Eps_Line Line;
        public Eps_Arc Arc;
        public HermiteSpline HermiteSpline;
        public NurbSpline NurbSpline;
        public bool Is3D;
        public Eps_Leg Next;
        /// <summary>The element the leg was taken from.</summary>
        public Element Element;
        /// <summary>True when the list runs against the direction it was made in.</summary>
        public bool IsReverse;

        public Eps_Leg()
        {
        }

        #region Properties

        /// <summary>
        /// The last node of the list.
        /// </summary>
        public Eps_Leg Last
        {
            get
            {
                Eps_Leg curLeg = this;
                while (curLeg.Next != null)
                {
                    curLeg = curLeg.Next;
                }
                return curLeg;
            }
        }

        /// <summary>
        /// The number of nodes holding a leg.
        /// </summary>
        public int LegCount
        {
            get
            {
                int nCount = 0;
                for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
                {
                    if (curLeg.HasGeometry)
                    {
                        nCount++;
                    }
                }
                return nCount;
            }
        }

        /// <summary>
        /// The start point of the first leg (the point itself, not a copy), or null for an empty
        /// node.
        /// </summary>
        public Eps_Point LegStartPnt
        {
            get
            {
                if (!HasGeometry)
                {
                    return null;
                }
                Eps_Point startPnt = null, endPnt = null;
                EPShared.eplGeoE_GetLegStartAndEndPoints(this, ref startPnt, ref endPnt);
                return startPnt;
            }
        }

        /// <summary>
        /// The end point of the last leg (the point itself, not a copy), or null for an empty
        /// node.
        /// </summary>
        public Eps_Point LegEndPnt
        {
            get
            {
                Eps_Leg lastLeg = Last;
                if (!lastLeg.HasGeometry)
                {
                    return null;
                }
                Eps_Point startPnt = null, endPnt = null;
                EPShared.eplGeoE_GetLegStartAndEndPoints(lastLeg, ref startPnt, ref endPnt);
                return endPnt;
            }
        }

        /// <summary>
        /// The elements the legs were taken from, each once, in leg order.
        /// </summary>
        public List<Element> ElementList
        {
            get
            {
                List<Element> elementList = new List<Element>();
                for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
                {
                    if (curLeg.Element != null && !elementList.Contains(curLeg.Element))
                    {
                        elementList.Add(curLeg.Element);
                    }
                }
                return elementList;
            }
        }

        /// <summary>
        /// The elements of ElementList as a host element set.
        /// </summary>
        public ElementSet ElementSet
        {
            get
            {
                ElementSet elementSet = new ElementSet();
                foreach (Element curElement in ElementList)
                {
                    elementSet.Insert(curElement);
                }
                return elementSet;
            }
        }

        private bool HasGeometry
        {
            get { return Line != null || Arc != null || HermiteSpline != null || NurbSpline != null; }
        }

        #endregion

        #region Copies and moves

        /// <summary>
        /// A copy of the whole list, with its own points.
        /// </summary>
        public static Eps_Leg CopyLeg(Eps_Leg _Leg)
        {
            Eps_Leg newList = null;
            Eps_Leg newLast = null;
            for (Eps_Leg curLeg = _Leg; curLeg != null; curLeg = curLeg.Next)
            {
                Eps_Leg newLeg = SingleLeg(curLeg);
                if (newList == null)
                {
                    newList = newLeg;
                }
                else
                {
                    newLast.Next = newLeg;
                }
                newLast = newLeg;
            }
            if (newList != null)
            {
                newList.IsReverse = _Leg.IsReverse;
            }
            return newList;
        }

        /// <summary>
        /// A copy of one node, with its own points and no next node.
        /// </summary>
        public static Eps_Leg SingleLeg(Eps_Leg _Leg)
        {
            if (_Leg == null)
            {
                return null;
            }
            Eps_Leg newLeg = new Eps_Leg();
            if (_Leg.Line != null)
            {
                newLeg.Line = new Eps_Line(_Leg.Line);
            }
            if (_Leg.Arc != null)
            {
                newLeg.Arc = new Eps_Arc(_Leg.Arc);
            }
            newLeg.HermiteSpline = _Leg.HermiteSpline;
            newLeg.NurbSpline = _Leg.NurbSpline;
            newLeg.Is3D = _Leg.Is3D;
            newLeg.Element = _Leg.Element;
            newLeg.IsReverse = _Leg.IsReverse;
            return newLeg;
        }

        /// <summary>
        /// A copy moved by a plan distance along a direction.
        /// </summary>
        public Eps_Leg MoveLeg(double _dDirection, double _dDistance)
        {
            return MoveLeg(_dDirection, _dDistance, 0.0);
        }

        /// <summary>
        /// A copy moved by a plan distance along a direction and raised by an elevation
        /// difference.
        /// </summary>
        public Eps_Leg MoveLeg(double _dDirection, double _dDistance, double _dElevation)
        {
            Eps_Leg newList = CopyLeg(this);
            newList.ForEachPoint(delegate (Eps_Point _Point)
            {
                Eps_Point movedPnt = new Eps_Point();
                EPShared.eplGeoE_CalcPolarToXY(_Point, _dDirection, _dDistance, ref movedPnt);
                _Point.x = movedPnt.x;
                _Point.y = movedPnt.y;
                _Point.z += _dElevation;
            });
            return newList;
        }

        /// <summary>
        /// A copy turned about a point by an angle (counter-clockwise positive).
        /// </summary>
        public Eps_Leg RotateLeg(Eps_Point _Pivot, double _dRotation)
        {
            Eps_Leg newList = CopyLeg(this);
            newList.ForEachPoint(delegate (Eps_Point _Point)
            {
                Eps_Point turnedPnt = new Eps_Point(_Point);
                EPShared.eplGeoE_RotatePoint(ref turnedPnt, _Pivot, _dRotation);
                _Point.x = turnedPnt.x;
                _Point.y = turnedPnt.y;
            });
            return newList;
        }

        /// <summary>
        /// A copy running the other way: the legs in reverse order, each reversed, IsReverse
        /// toggled.
        /// </summary>
        public Eps_Leg Reverse()
        {
            Eps_Leg newList = null;
            for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
            {
                Eps_Leg newLeg = SingleLeg(curLeg);
                if (curLeg.Line != null)
                {
                    newLeg.Line = curLeg.Line.Reverse();
                }
                if (curLeg.Arc != null)
                {
                    newLeg.Arc = curLeg.Arc.Reverse();
                }
                newLeg.Next = newList;
                newList = newLeg;
            }
            newList.IsReverse = !IsReverse;
            return newList;
        }

        // Runs the action on every distinct point of the lines and arcs of this list.
        private void ForEachPoint(Action<Eps_Point> _Action)
        {
            List<Eps_Point> visited = new List<Eps_Point>();
            for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
            {
                List<Eps_Point> points = new List<Eps_Point>();
                if (curLeg.Line != null)
                {
                    points.Add(curLeg.Line.StartPnt);
                    points.Add(curLeg.Line.EndPnt);
                }
                if (curLeg.Arc != null)
                {
                    points.Add(curLeg.Arc.StartPnt);
                    points.Add(curLeg.Arc.EndPnt);
                    points.Add(curLeg.Arc.RadiusPnt);
                }
                foreach (Eps_Point point in points)
                {
                    if (!visited.Contains(point))
                    {
                        visited.Add(point);
                        _Action(point);
                    }
                }
            }
        }

        #endregion

        #region Shape

        /// <summary>
        /// True when the last leg ends where the first starts (in plan).
        /// </summary>
        public bool IsLegClosed()
        {
            Eps_Point startPnt = LegStartPnt;
            Eps_Point endPnt = LegEndPnt;
            if (startPnt == null || endPnt == null || LegCount < 2 && Arc == null)
            {
                return false;
            }
            return EPShared.eplGeoE_ArePntsDuplicates2D(startPnt, endPnt, RevitDefines.EPC_TOL_POINTS);
        }

        /// <summary>
        /// Points along the list: the start, then every line interval along lines and every arc
        /// interval along arcs, and the end of each leg.
        /// </summary>
        public List<Eps_Point> GetPointsAtIntervals(double _dLineInterval, double _dArcInterval)
        {
            List<Eps_Point> pointList = new List<Eps_Point>();
            for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
            {
                if (!curLeg.HasGeometry)
                {
                    continue;
                }
                double dLength = LegLength(curLeg);
                double dInterval = curLeg.Arc != null ? _dArcInterval : _dLineInterval;
                if (pointList.Count == 0)
                {
                    pointList.Add(PointAtStation(curLeg, 0.0, 0.0));
                }
                if (dInterval > RevitDefines.EPC_TOL_LENGTH)
                {
                    for (double dStation = dInterval; dStation < dLength - RevitDefines.EPC_TOL_LENGTH; dStation += dInterval)
                    {
                        pointList.Add(PointAtStation(curLeg, dStation, 0.0));
                    }
                }
                pointList.Add(PointAtStation(curLeg, dLength, 0.0));
            }
            return pointList;
        }

        /// <summary>
        /// A copy whose first leg (at the start) or last leg (at the end) is lengthened by the
        /// distance, or shortened when it is negative. Lines keep their grade, arcs their circle.
        /// </summary>
        public Eps_Leg ExtendLegList(bool _bAtStart, double _dDistance)
        {
            Eps_Leg newList = CopyLeg(this);
            Eps_Leg endLeg = _bAtStart ? newList : newList.Last;
            double dLength = LegLength(endLeg);
            if (RevitDefines.LE(dLength, 0.0, RevitDefines.EPC_TOL_LENGTH))
            {
                return newList;
            }
            if (endLeg.Line != null)
            {
                Eps_Point newPnt;
                if (_bAtStart)
                {
                    newPnt = PointAtStation(endLeg, -_dDistance, 0.0);
                    endLeg.Line.StartPnt = newPnt;
                }
                else
                {
                    newPnt = PointAtStation(endLeg, dLength + _dDistance, 0.0);
                    endLeg.Line.EndPnt = newPnt;
                }
            }
            else if (endLeg.Arc != null)
            {
                Eps_Arc arc = endLeg.Arc;
                double dNewDelta = arc.Delta + _dDistance / arc.Radius;
                if (dNewDelta <= 0.0)
                {
                    return newList;
                }
                if (_bAtStart)
                {
                    Eps_Point newPnt = PointAtStation(endLeg, -_dDistance, 0.0);
                    arc.StartPnt = newPnt;
                }
                else
                {
                    Eps_Point newPnt = PointAtStation(endLeg, dLength + _dDistance, 0.0);
                    arc.EndPnt = newPnt;
                }
                arc.Delta = dNewDelta;
            }
            return newList;
        }

        /// <summary>
        /// A copy in which every arc is split into two arcs of half its sweep.
        /// </summary>
        public Eps_Leg SplitArcsInLeg()
        {
            Eps_Leg newList = CopyLeg(this);
            for (Eps_Leg curLeg = newList; curLeg != null; curLeg = curLeg.Next)
            {
                if (curLeg.Arc != null)
                {
                    Eps_Leg secondHalf = SplitNode(curLeg, LegLength(curLeg) / 2.0);
                    curLeg = secondHalf;
                }
            }
            return newList;
        }

        /// <summary>
        /// A copy with a vertex at each of the stations (measured along the list). Stations at an
        /// existing vertex or off the list add nothing.
        /// </summary>
        public Eps_Leg SplitLegAtStations(List<double> _Stations)
        {
            Eps_Leg newList = CopyLeg(this);
            if (_Stations == null)
            {
                return newList;
            }
            List<double> stations = new List<double>(_Stations);
            stations.Sort();
            foreach (double dStation in stations)
            {
                double dLegStart = 0.0;
                for (Eps_Leg curLeg = newList; curLeg != null; curLeg = curLeg.Next)
                {
                    double dLength = LegLength(curLeg);
                    if (dStation > dLegStart + RevitDefines.EPC_TOL_STATION && dStation < dLegStart + dLength - RevitDefines.EPC_TOL_STATION)
                    {
                        SplitNode(curLeg, dStation - dLegStart);
                        break;
                    }
                    dLegStart += dLength;
                }
            }
            return newList;
        }

        /// <summary>
        /// A copy whose elevations rise from the beginning elevation by the grade times the
        /// station.
        /// </summary>
        public Eps_Leg ApplyElevationsToLeg(double _dBeginningElevation, double _dGrade)
        {
            Eps_Leg newList = CopyLeg(this);
            double dStation = 0.0;
            for (Eps_Leg curLeg = newList; curLeg != null; curLeg = curLeg.Next)
            {
                double dLength = LegLength(curLeg);
                Eps_Point startPnt = null, endPnt = null;
                EPShared.eplGeoE_GetLegStartAndEndPoints(curLeg, ref startPnt, ref endPnt);
                if (curLeg.Line != null || curLeg.Arc != null)
                {
                    startPnt.z = _dBeginningElevation + _dGrade * dStation;
                    endPnt.z = _dBeginningElevation + _dGrade * (dStation + dLength);
                    if (curLeg.Arc != null)
                    {
                        curLeg.Arc.RadiusPnt.z = (startPnt.z + endPnt.z) / 2.0;
                    }
                }
                dStation += dLength;
            }
            return newList;
        }

        #endregion

        /// <summary>
        /// Same legs in the same order, each line and arc equal within the point tolerance.
        /// </summary>
        public bool IsEqual(Eps_Leg _Leg)
        {
            Eps_Leg curLeg = this, otherLeg = _Leg;
            for (; curLeg != null && otherLeg != null; curLeg = curLeg.Next, otherLeg = otherLeg.Next)
            {
                bool bSame = (curLeg.Line == null) == (otherLeg.Line == null) && (curLeg.Arc == null) == (otherLeg.Arc == null)
                    && (curLeg.Line == null || curLeg.Line.IsEqual(otherLeg.Line)) && (curLeg.Arc == null || curLeg.Arc.IsEqual(otherLeg.Arc))
                    && curLeg.HermiteSpline == otherLeg.HermiteSpline && curLeg.NurbSpline == otherLeg.NurbSpline;
                if (!bSame)
                {
                    return false;
                }
            }
            return curLeg == null && otherLeg == null;
        }

        /// <summary>
        /// The legs as host curves, in order; lines too short for the host are left out.
        /// </summary>
        public CurveArray CurveArray(Document _Document)
        {
            CurveArray curves = new CurveArray();
            for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
            {
                if (curLeg.Line != null)
                {
                    if (!EPShared.eplGeoE_ArePntsDuplicates3D(curLeg.Line.StartPnt, curLeg.Line.EndPnt, RevitDefines.EPC_TOL_REVIT_DRAW_LINE))
                    {
                        curves.Append(curLeg.Line.RevitLine(_Document));
                    }
                }
                else if (curLeg.Arc != null)
                {
                    curves.Append(curLeg.Arc.RevitArc(_Document));
                }
                else if (curLeg.HermiteSpline != null || curLeg.NurbSpline != null)
                {
                    curves.Append(curLeg.HermiteSpline != null ? (Curve)curLeg.HermiteSpline : curLeg.NurbSpline);
                }
            }
            return curves;
        }

        #region Line and arc arrays

        /// <summary>
        /// Fills line and arc arrays and the leg order (0 line, 1 arc) from the list. Spline legs
        /// go in as lines through their tessellated points when _bIncludeSplines is set, and are
        /// left out otherwise.
        /// </summary>
        public void ConvertLegToLineArcArrays(ref Eps_Line[] _aLines, ref int _nLineCount, ref Eps_Arc[] _aArcs, ref int _nArcCount, ref int[] _aLegOrder, bool _bIncludeSplines)
        {
            List<Eps_Line> lines = new List<Eps_Line>();
            List<Eps_Arc> arcs = new List<Eps_Arc>();
            List<int> order = new List<int>();
            for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
            {
                if (curLeg.Line != null)
                {
                    lines.Add(new Eps_Line(curLeg.Line));
                    order.Add((int)eLegOrder.eLINE);
                }
                else if (curLeg.Arc != null)
                {
                    arcs.Add(new Eps_Arc(curLeg.Arc));
                    order.Add((int)eLegOrder.eARC);
                }
                else if (_bIncludeSplines && (curLeg.HermiteSpline != null || curLeg.NurbSpline != null))
                {
                    Curve spline = curLeg.HermiteSpline != null ? (Curve)curLeg.HermiteSpline : curLeg.NurbSpline;
                    IList<XYZ> points = spline.Tessellate();
                    for (int i = 1; i < points.Count; i++)
                    {
                        Eps_Line line = new Eps_Line();
                        line.StartPnt = new Eps_Point(points[i - 1]);
                        line.EndPnt = new Eps_Point(points[i]);
                        lines.Add(line);
                        order.Add((int)eLegOrder.eLINE);
                    }
                }
            }
            _aLines = lines.ToArray();
            _nLineCount = lines.Count;
            _aArcs = arcs.ToArray();
            _nArcCount = arcs.Count;
            _aLegOrder = order.ToArray();
        }

        /// <summary>
        /// A leg list from line and arc arrays taken in leg order (0 line, 1 arc). Without an
        /// order the lines come first, then the arcs.
        /// </summary>
        public static Eps_Leg ConvertLineArcArraysToLeg(Eps_Line[] _aLines, int _nLineCount, Eps_Arc[] _aArcs, int _nArcCount, int[] _aLegOrder)
        {
            Eps_Leg newList = null;
            int nLine = 0;
            int nArc = 0;
            for (int nLeg = 0; nLeg < _nLineCount + _nArcCount; nLeg++)
            {
                bool bIsArc = _aLegOrder != null ? _aLegOrder[nLeg] == (int)eLegOrder.eARC : nLine >= _nLineCount;
                if (bIsArc)
                {
                    EPShared.eplDsmE_AddArcToLegList(new Eps_Arc(_aArcs[nArc++]), ref newList);
                }
                else
                {
                    EPShared.eplDsmE_AddLineToLegList(new Eps_Line(_aLines[nLine++]), ref newList);
                }
            }
            return newList;
        }

        #endregion

        #region Joining lists

        /// <summary>
        /// Joins a leg list to the end of the list it touches, reversed when it touches with its
        /// own end. A list that touches neither end is not joined.
        /// </summary>
        public static bool InsertLeg(ref Eps_Leg _LegList, Eps_Leg _LegToInsert)
        {
            return JoinAtTouchingEnd(ref _LegList, CopyLeg(_LegToInsert), false);
        }

        public static bool InsertLineLegSegment(ref Eps_Leg _LegList, Eps_Line _Line)
        {
            return InsertLineLegSegment(ref _LegList, _Line, false);
        }

        /// <summary>
        /// Joins a line to the end of the list it touches. With a fixed start, it joins only at
        /// the end of the list. An empty list takes the line as its first leg.
        /// </summary>
        public static bool InsertLineLegSegment(ref Eps_Leg _LegList, Eps_Line _Line, bool _bFixedStart)
        {
            Eps_Leg newLeg = new Eps_Leg();
            newLeg.Line = new Eps_Line(_Line);
            return JoinAtTouchingEnd(ref _LegList, newLeg, _bFixedStart);
        }

        public static bool InsertArcLegSegment(ref Eps_Leg _LegList, Eps_Arc _Arc)
        {
            return InsertArcLegSegment(ref _LegList, _Arc, false);
        }

        /// <summary>
        /// Joins an arc to the end of the list it touches. With a fixed start, it joins only at
        /// the end of the list. An empty list takes the arc as its first leg.
        /// </summary>
        public static bool InsertArcLegSegment(ref Eps_Leg _LegList, Eps_Arc _Arc, bool _bFixedStart)
        {
            Eps_Leg newLeg = new Eps_Leg();
            newLeg.Arc = new Eps_Arc(_Arc);
            return JoinAtTouchingEnd(ref _LegList, newLeg, _bFixedStart);
        }

        internal static bool JoinAtTouchingEnd(ref Eps_Leg _LegList, Eps_Leg _NewLegs, bool _bFixedStart)
        {
            if (_NewLegs == null)
            {
                return false;
            }
            if (_LegList == null || !_LegList.HasGeometry)
            {
                _LegList = _NewLegs;
                return true;
            }
            double dTol = RevitDefines.EPC_TOL_POINTS;
            if (EPShared.eplGeoE_ArePntsDuplicates2D(_LegList.LegEndPnt, _NewLegs.LegStartPnt, dTol))
            {
                _LegList.Last.Next = _NewLegs;
                return true;
            }
            if (EPShared.eplGeoE_ArePntsDuplicates2D(_LegList.LegEndPnt, _NewLegs.LegEndPnt, dTol))
            {
                _LegList.Last.Next = _NewLegs.Reverse();
                return true;
            }
            if (_bFixedStart)
            {
                return false;
            }
            if (EPShared.eplGeoE_ArePntsDuplicates2D(_LegList.LegStartPnt, _NewLegs.LegEndPnt, dTol))
            {
                _NewLegs.Last.Next = _LegList;
                _LegList = _NewLegs;
                return true;
            }
            if (EPShared.eplGeoE_ArePntsDuplicates2D(_LegList.LegStartPnt, _NewLegs.LegStartPnt, dTol))
            {
                Eps_Leg reversed = _NewLegs.Reverse();
                reversed.Last.Next = _LegList;
                _LegList = reversed;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Joins a copy of the second list to the first at the nearest pair of their ends,
        /// turning either list as needed; a gap between the two ends is bridged by a line.
        /// </summary>
        public static void CombineLegListsAtShortestGaps(ref Eps_Leg _LegList, Eps_Leg _LegToAdd)
        {
            if (_LegToAdd == null)
            {
                return;
            }
            Eps_Leg addList = CopyLeg(_LegToAdd);
            if (_LegList == null || !_LegList.HasGeometry)
            {
                _LegList = addList;
                return;
            }
            int nPair = 0;
            FindEndGap(_LegList, addList, ref nPair);
            // Pairs: 0 end-start, 1 end-end, 2 start-end, 3 start-start.
            if (nPair == 1)
            {
                addList = addList.Reverse();
            }
            else if (nPair == 2)
            {
                _LegList = _LegList.Reverse();
                addList = addList.Reverse();
            }
            else if (nPair == 3)
            {
                _LegList = _LegList.Reverse();
            }
            if (!EPShared.eplGeoE_ArePntsDuplicates2D(_LegList.LegEndPnt, addList.LegStartPnt, RevitDefines.EPC_TOL_POINTS))
            {
                Eps_Line gapLine = new Eps_Line();
                gapLine.StartPnt = new Eps_Point(_LegList.LegEndPnt);
                gapLine.EndPnt = new Eps_Point(addList.LegStartPnt);
                Eps_Leg gapLeg = new Eps_Leg();
                gapLeg.Line = gapLine;
                _LegList.Last.Next = gapLeg;
            }
            _LegList.Last.Next = addList;
        }

        /// <summary>
        /// The shortest plan distance between an end of the first list and an end of the second.
        /// </summary>
        public static double FindMinimumDistanceBetweenLegs(Eps_Leg _FirstLeg, Eps_Leg _SecondLeg)
        {
            int nPair = 0;
            return FindEndGap(_FirstLeg, _SecondLeg, ref nPair);
        }

        private static double FindEndGap(Eps_Leg _FirstLeg, Eps_Leg _SecondLeg, ref int _nPair)
        {
            Eps_Point[,] pairs = new Eps_Point[,]
            {
                { _FirstLeg.LegEndPnt, _SecondLeg.LegStartPnt },
                { _FirstLeg.LegEndPnt, _SecondLeg.LegEndPnt },
                { _FirstLeg.LegStartPnt, _SecondLeg.LegEndPnt },
                { _FirstLeg.LegStartPnt, _SecondLeg.LegStartPnt },
            };
            double dMinDist = double.MaxValue;
            for (int i = 0; i < 4; i++)
            {
                if (pairs[i, 0] == null || pairs[i, 1] == null)
                {
                    continue;
                }
                double dDist = EPShared.eplGeoE_CalcPlaneDistBtwnTwoPnts(pairs[i, 0].x, pairs[i, 0].y, pairs[i, 1].x, pairs[i, 1].y);
                if (dDist < dMinDist)
                {
                    dMinDist = dDist;
                    _nPair = i;
                }
            }
            return dMinDist;
        }

        #endregion

        #region Stations inside one leg

        /// <summary>
        /// The plan length of one leg (a spline by its tessellation).
        /// </summary>
        internal static double LegLength(Eps_Leg _Leg)
        {
            if (_Leg.Line != null)
            {
                return EPShared.eplGeoE_CalcPlaneDistBtwnTwoPnts(_Leg.Line.StartPnt.x, _Leg.Line.StartPnt.y, _Leg.Line.EndPnt.x, _Leg.Line.EndPnt.y);
            }
            if (_Leg.Arc != null)
            {
                return EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(_Leg.Arc.Radius, _Leg.Arc.Delta);
            }
            if (_Leg.HermiteSpline != null || _Leg.NurbSpline != null)
            {
                Curve spline = _Leg.HermiteSpline != null ? (Curve)_Leg.HermiteSpline : _Leg.NurbSpline;
                IList<XYZ> points = spline.Tessellate();
                double dLength = 0.0;
                for (int i = 1; i < points.Count; i++)
                {
                    dLength += EPShared.eplGeoE_CalcPlaneDistBtwnTwoPnts(points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y);
                }
                return dLength;
            }
            return 0.0;
        }

        /// <summary>
        /// The point at a station and offset (positive to the right) of one line or arc leg; the
        /// elevation is interpolated between the leg's ends. Stations off the leg extend it.
        /// </summary>
        internal static Eps_Point PointAtStation(Eps_Leg _Leg, double _dStation, double _dOffset)
        {
            Eps_Point point = new Eps_Point();
            Eps_Point startPnt = null, endPnt = null;
            EPShared.eplGeoE_GetLegStartAndEndPoints(_Leg, ref startPnt, ref endPnt);
            if (_Leg.Line != null)
            {
                EPShared.eplGeoE_FindStaOffPointAlongLine(_Leg.Line, _dStation, _dOffset, ref point);
            }
            else if (_Leg.Arc != null)
            {
                EPShared.eplGeoE_FindStaOffPointAlongArc(_Leg.Arc, _dStation, _dOffset, ref point);
            }
            else
            {
                return new Eps_Point(_dStation <= 0.0 ? startPnt : endPnt);
            }
            double dLength = LegLength(_Leg);
            double dFraction = dLength > RevitDefines.EPC_TOL_LENGTH ? _dStation / dLength : 0.0;
            point.z = startPnt.z + (endPnt.z - startPnt.z) * dFraction;
            return point;
        }

        /// <summary>
        /// Splits a line or arc node at a station inside it; the node keeps the first part and a
        /// new node after it takes the rest. Returns the new node.
        /// </summary>
        internal static Eps_Leg SplitNode(Eps_Leg _Leg, double _dStation)
        {
            Eps_Point splitPnt = PointAtStation(_Leg, _dStation, 0.0);
            Eps_Leg secondLeg = SingleLeg(_Leg);
            if (_Leg.Line != null)
            {
                _Leg.Line.EndPnt = splitPnt;
                secondLeg.Line.StartPnt = new Eps_Point(splitPnt);
            }
            else if (_Leg.Arc != null)
            {
                double dFirstDelta = _dStation / _Leg.Arc.Radius;
                double dSecondDelta = _Leg.Arc.Delta - dFirstDelta;
                _Leg.Arc.EndPnt = splitPnt;
                _Leg.Arc.Delta = dFirstDelta;
                _Leg.Arc.RadiusPnt.z = (_Leg.Arc.StartPnt.z + splitPnt.z) / 2.0;
                secondLeg.Arc.StartPnt = new Eps_Point(splitPnt);
                secondLeg.Arc.Delta = dSecondDelta;
                secondLeg.Arc.RadiusPnt.z = (splitPnt.z + secondLeg.Arc.EndPnt.z) / 2.0;
            }
            secondLeg.Next = _Leg.Next;
            _Leg.Next = secondLeg;
            return secondLeg;
        }

        #endregion
    }
}
