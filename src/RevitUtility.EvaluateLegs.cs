/*
 * These methods let the user choose the start, or the running direction, of a leg, line or arc by
 * clicking in the Revit model. PickSide draws a marker of a given radius at each candidate point
 * as a model curve, asks for a point, maps the click to one candidate and then deletes the
 * markers. The Evaluate methods reverse the geometry so the chosen point becomes its start. The
 * BreakApart methods add a midpoint candidate, can split the shape there, and may then call
 * PickDirection, which draws two triangle markers and asks which half to follow. Each model change
 * is wrapped in its own Begin/EndTransaction pair on the TransactionContainer.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;


namespace DraviLix
{
    public partial class RevitUtility
    {

        #region  Public Evaluation Functions

        /// <summary>
        /// Has the user pick which end of a leg to start from and, through the ref parameter, hands
        /// back the leg reversed when the end point was picked. Returns true at once, with no
        /// prompt, when the horizontal span from start to end is zero but the leg list has positive
        /// length. Returns false when the pick is cancelled.
        /// </summary>
        public static bool EvaluateLeg(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, ref Eps_Leg _EvalLeg)
        {
            bool bRetVal = false;
            double dLength = 0;

            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalLeg.LegStartPnt, _EvalLeg.LegEndPnt, ref dLength );
            if (RevitDefines.EQ(dLength, 0) && RevitDefines.GT(RevitGeometry.eplGeoE_CalcLegListLength(_EvalLeg), 0 ))
                return true;

            // Caps the marker radius at a tenth of the horizontal span, so markers at the two ends
            // cannot overlap. For example, a span of 20 with a radius of 5 gives a radius of 2. A
            // zero span skips the cap. The parameter is passed by value, so the caller's radius is
            // unchanged.
            if (RevitDefines.GT(dLength/10.0, 0) && _dCircleRadius > dLength / 10.0)
            {
                _dCircleRadius = dLength / 10.0;
            }
            // A zero radius, from the caller or from the cap, becomes 1.0 so PickSide still draws
            // markers of nonzero size.
            if (RevitDefines.EQ(_dCircleRadius, 0))
                _dCircleRadius = 1.0;

            List<Eps_Point> PointList = new List<Eps_Point>();
            PointList.Add(_EvalLeg.LegStartPnt);
            PointList.Add(_EvalLeg.LegEndPnt);
            Eps_Point UsePoint = new Eps_Point();
            if (PickSide(_Document, _TransactionContainer, _dCircleRadius, PointList, ref UsePoint))
            {
                bRetVal = true;
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalLeg.LegEndPnt, UsePoint))
                {
                    // The end point was picked, so the leg is reversed and the caller's leg now
                    // starts at the chosen point.
                    _EvalLeg = _EvalLeg.Reverse();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Offers start, midpoint and end as candidates. Picking the start returns the whole line
        /// as _SecondLine. Picking the end returns it reversed as _FirstLine. Picking the midpoint
        /// splits the line into two halves that both start at the midpoint, and can then prompt for
        /// which half to follow. The result is false only when a prompt is cancelled.
        /// </summary>
        public static bool BreakApartLine(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Line _EvalLine, bool _bPromptForDirection, ref Eps_Line _FirstLine, ref Eps_Line _SecondLine, ref bool _bPickFirstLine)
        {
            Eps_Line NewLine = null;
            Eps_Point MidPoint = new Eps_Point();
            bool bRetVal = false;

            List<Eps_Point> PointList = new List<Eps_Point>();
            PointList.Add(_EvalLine.StartPnt);
            EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(_EvalLine.StartPnt, _EvalLine.EndPnt, ref MidPoint);
            PointList.Add(MidPoint);
            PointList.Add(_EvalLine.EndPnt);

            double dLength = 0.0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalLine.StartPnt, _EvalLine.EndPnt, ref dLength);

            // Same one-tenth cap as in EvaluateLeg, with no zero-span guard and no fallback to
            // 1.0. For example, a 30-unit line with radius 5 gives radius 3.
            if (_dCircleRadius > dLength / 10.0)
            {
                _dCircleRadius = dLength / 10.0;
            }

            Eps_Point UsePoint = new Eps_Point();
            if (PickSide(_Document, _TransactionContainer, _dCircleRadius, PointList, ref UsePoint))
            {
                bRetVal = true;

                // Start picked: the line keeps its direction, so it is reported as the second
                // piece and _bPickFirstLine is false.
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalLine.StartPnt, UsePoint))
                {
                    _SecondLine = _EvalLine;
                    _FirstLine = null;
                    _bPickFirstLine = false;
                    return true;
                }

                // End picked: the reversed line runs from the end toward the start and becomes the
                // only piece, the first.
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalLine.EndPnt, UsePoint))
                {
                    _SecondLine = null;
                    _FirstLine = _EvalLine.Reverse();
                    _bPickFirstLine = true;
                    return true;
                }

                // Recomputes the midpoint from the same endpoints, so it matches the candidate
                // added to PointList above.
                EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(_EvalLine.StartPnt, _EvalLine.EndPnt, ref MidPoint);

                if (EPShared.eplGeoE_ArePntsDuplicates2D(MidPoint, UsePoint))
                {
                    NewLine = new Eps_Line();
                    NewLine.StartPnt = _EvalLine.StartPnt;
                    NewLine.EndPnt = MidPoint;
                    // Each half is assigned only if the caller passed null for that slot, so a
                    // piece supplied by the caller is kept.
                    if (_FirstLine is null)
                        _FirstLine = NewLine;

                    NewLine = new Eps_Line();
                    NewLine.StartPnt = MidPoint;
                    NewLine.EndPnt = _EvalLine.EndPnt;
                    if (_SecondLine is null)
                        _SecondLine = NewLine;
                }

                // Any first piece still set here is reversed, so it runs from the midpoint back to
                // the start. Both halves then start at the split point.
                if (!(_FirstLine is null))
                {
                    _FirstLine = _FirstLine.Reverse();

                    // A direction prompt is shown only when asked for and when both halves exist.
                    if (_bPromptForDirection && !(_SecondLine is null))
                    {
                        Eps_Point FirstPoint = new Eps_Point();
                        Eps_Point SecondPoint = new Eps_Point();
                        double dFirstDir = 0.0;
                        double dSecondDir = 0.0;

                        // Both halves must be longer than the marker radius, since each triangle
                        // sits one radius along its half. If either half is too short, no prompt
                        // is shown, the method returns true and _bPickFirstLine keeps its value.
                        if (FindDistPointAndDirectionAlongLine(_FirstLine, _dCircleRadius, ref FirstPoint, ref dFirstDir) && FindDistPointAndDirectionAlongLine(_SecondLine, _dCircleRadius, ref SecondPoint, ref dSecondDir))
                        {
                            // The triangles are twice the marker radius in size. A cancelled
                            // direction pick makes the whole call return false.
                            return PickDirection(_Document, _TransactionContainer, _dCircleRadius * 2.0, FirstPoint, dFirstDir, SecondPoint, dSecondDir, ref _bPickFirstLine);
                        }
                    }
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Finds the point _dDistance along the line from its start and the line's horizontal
        /// direction. For example, on a line from (0,0) to (10,0) a distance of 2 gives (2,0).
        /// Returns false, with the direction set to 0 and _FindPoint unchanged, when the distance
        /// is not less than the horizontal length.
        /// </summary>
        static bool FindDistPointAndDirectionAlongLine(Eps_Line _EvalLine, double _dDistance, ref Eps_Point _FindPoint, ref double _dDirection)
        {
            _dDirection = 0.0;

            double dLength = 0.0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalLine.StartPnt, _EvalLine.EndPnt, ref dLength);

            if (_dDistance < dLength)
            {
                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(_EvalLine.StartPnt, _EvalLine.EndPnt, ref _dDirection);
                EPShared.eplGeoE_CalcPolarToXY(_EvalLine.StartPnt, EPShared.eplGeoE_NormalizeRadians(_dDirection), _dDistance, ref _FindPoint);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Works like EvaluateLeg for a single line, without the closed-leg shortcut and without
        /// the zero-radius fallback. The line comes back reversed when its end point is picked.
        /// </summary>
        public static bool EvaluateLine(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, ref Eps_Line _EvalLine)
        {
            bool bRetVal = false;

            double dLength = 0.0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalLine.StartPnt, _EvalLine.EndPnt, ref dLength);

            if (_dCircleRadius > dLength / 10.0)
            {
                _dCircleRadius = dLength / 10.0;
            }

            List<Eps_Point> PointList = new List<Eps_Point>();
            PointList.Add(_EvalLine.StartPnt);
            PointList.Add(_EvalLine.EndPnt);
            Eps_Point UsePoint = new Eps_Point();
            if (PickSide(_Document, _TransactionContainer, _dCircleRadius, PointList, ref UsePoint))
            {
                bRetVal = true;
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalLine.EndPnt, UsePoint))
                {
                    _EvalLine = _EvalLine.Reverse();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Arc version of BreakApartLine. The middle candidate is the point halfway along the arc,
        /// not the midpoint of the chord. Split halves keep the arc's other properties and have
        /// half its delta.
        /// </summary>
        public static bool BreakApartArc(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, Eps_Arc _EvalArc, bool _bPromptForDirection, ref Eps_Arc _FirstArc, ref Eps_Arc _SecondArc, ref bool _bPickFirstArc)
        {
            Eps_Arc NewArc = null;
            Eps_Point MidPoint = new Eps_Point();
            bool bRetVal = false;
            double dArcLength = 0.0;
            List<Eps_Point> PointList = new List<Eps_Point>();
            PointList.Add(_EvalArc.StartPnt);
            // Arc length from radius and delta. Half of it is the station of the arc's midpoint,
            // and an offset of 0 keeps that point on the arc.
            dArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(_EvalArc.Radius, _EvalArc.Delta);
            EPShared.eplGeoE_FindStaOffPointAlongArc(_EvalArc, dArcLength / 2.0, 0, ref MidPoint);
            PointList.Add(MidPoint);
            PointList.Add(_EvalArc.EndPnt);

            double dLength = 0.0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalArc.StartPnt, _EvalArc.EndPnt, ref dLength);

            // The cap uses the chord between the endpoints, not the arc length, so a strongly
            // curved arc keeps a larger radius than its length alone would give.
            if (_dCircleRadius > dLength / 10.0)
            {
                _dCircleRadius = dLength / 10.0;
            }

            Eps_Point UsePoint = new Eps_Point();
            if (PickSide(_Document, _TransactionContainer, _dCircleRadius, PointList, ref UsePoint))
            {
                bRetVal = true;

                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalArc.StartPnt, UsePoint))
                {
                    _SecondArc = _EvalArc;
                    _FirstArc = null;
                    _bPickFirstArc = false;
                    return true;
                }

                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalArc.EndPnt, UsePoint))
                {
                    _SecondArc = null;
                    _FirstArc = _EvalArc.Reverse();
                    _bPickFirstArc = true;
                    return true;
                }

                // Recomputed from the same arc, so MidPoint equals the middle candidate.
                dArcLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(_EvalArc.Radius, _EvalArc.Delta);
                EPShared.eplGeoE_FindStaOffPointAlongArc(_EvalArc, dArcLength / 2.0, 0, ref MidPoint);

                if (EPShared.eplGeoE_ArePntsDuplicates2D(MidPoint, UsePoint))
                {
                    // Copying the source arc keeps its radius, centre and direction. Only the
                    // delta is halved and the endpoints are replaced.
                    NewArc = new Eps_Arc(_EvalArc);
                    NewArc.Delta = _EvalArc.Delta / 2.0;
                    NewArc.StartPnt = _EvalArc.StartPnt;
                    NewArc.EndPnt = MidPoint;
                    if (_FirstArc is null)
                        _FirstArc = NewArc;

                    NewArc = new Eps_Arc(_EvalArc);
                    NewArc.Delta = _EvalArc.Delta / 2.0;
                    NewArc.StartPnt = MidPoint;
                    NewArc.EndPnt = _EvalArc.EndPnt;
                    if (_SecondArc is null)
                        _SecondArc = NewArc;
                }

                // Reversing the first half makes both halves start at the arc's midpoint, as in
                // BreakApartLine.
                if (!(_FirstArc is null))
                {
                    _FirstArc = _FirstArc.Reverse();

                    if (_bPromptForDirection && !(_SecondArc is null))
                    {
                        Eps_Point FirstPoint = new Eps_Point();
                        Eps_Point SecondPoint = new Eps_Point();
                        double dFirstDir = 0.0;
                        double dSecondDir = 0.0;

                        // Each half must be longer than the marker radius, measured along the arc,
                        // for its direction marker to be placed.
                        if (FindDistPointAndDirectionAlongArc(_FirstArc, _dCircleRadius, ref FirstPoint, ref dFirstDir) && FindDistPointAndDirectionAlongArc(_SecondArc, _dCircleRadius, ref SecondPoint, ref dSecondDir))
                        {
                            return PickDirection(_Document, _TransactionContainer, _dCircleRadius * 2.0, FirstPoint, dFirstDir, SecondPoint, dSecondDir, ref _bPickFirstArc);
                        }
                    }
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Finds the point _dDistance along the arc from its start, and the tangent direction
        /// there, worked out from the arc's centre and direction. Returns false, with the direction
        /// set to 0, when the distance is not less than the arc length.
        /// </summary>
        static bool FindDistPointAndDirectionAlongArc(Eps_Arc _EvalArc, double _dDistance, ref Eps_Point _FindPoint, ref double _dDirection)
        {
            _dDirection = 0.0;

            double dLength = 0.0;
            dLength = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(_EvalArc.Radius, _EvalArc.Delta);

            if (_dDistance < dLength)
            {
                EPShared.eplGeoE_FindStaOffPointAlongArc(_EvalArc, _dDistance, 0, ref _FindPoint);
                EPShared.eplGeoE_CalcTangentDirOfArc(_FindPoint, _EvalArc.RadiusPnt, _EvalArc.Direction, ref _dDirection);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Asks which end of the arc to start from, and hands back the arc reversed when the end
        /// point is picked. The marker radius is capped by the chord length.
        /// </summary>
        public static bool EvaluateArc(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, ref Eps_Arc _EvalArc)
        {
            bool bRetVal = false;

            double dLength = 0.0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_EvalArc.StartPnt, _EvalArc.EndPnt, ref dLength);

            if (_dCircleRadius > dLength / 10.0)
            {
                _dCircleRadius = dLength / 10.0;
            }

            List<Eps_Point> PointList = new List<Eps_Point>();
            PointList.Add(_EvalArc.StartPnt);
            PointList.Add(_EvalArc.EndPnt);
            Eps_Point UsePoint = new Eps_Point();
            if (PickSide(_Document, _TransactionContainer, _dCircleRadius, PointList, ref UsePoint))
            {
                bRetVal = true;

                if (EPShared.eplGeoE_ArePntsDuplicates2D(_EvalArc.EndPnt, UsePoint))
                {
                    _EvalArc = _EvalArc.Reverse();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Uses the defaults: draws new markers, shows errors, and prompts with the
        /// "PickStartingSideMessage" resource string.
        /// </summary>
        public static bool PickSide(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, List<Eps_Point> _PointList, ref Eps_Point _UsePoint)
        {
            return PickSide(_Document, _TransactionContainer, _dCircleRadius, _PointList, ref _UsePoint, null, true, EPShared.LocalRM.GetString("PickStartingSideMessage"));
        }

        /// <summary>
        /// This overload forwards _DeleteElementSet and _bDisplayError with the default prompt.
        /// </summary>
        public static bool PickSide(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, List<Eps_Point> _PointList, ref Eps_Point _UsePoint, ElementSet _DeleteElementSet, bool _bDisplayError)
        {
            return PickSide(_Document, _TransactionContainer, _dCircleRadius, _PointList, ref _UsePoint, _DeleteElementSet, _bDisplayError, EPShared.LocalRM.GetString("PickStartingSideMessage"));
        }

        /// <summary>
        /// The elements in _DeleteElementSet are always deleted before the method returns, both on
        /// cancel and on success. When the caller supplies that set, no markers are drawn here and
        /// the caller's elements are removed instead. Returns false on cancel with _UsePoint
        /// unchanged, and true otherwise.
        /// </summary>
        public static bool PickSide(Document _Document, TransactionContainer _TransactionContainer, double _dCircleRadius, List<Eps_Point> _PointList, ref Eps_Point _UsePoint, ElementSet _DeleteElementSet, bool _bDisplayError, string _strPrompt)
        {
            var ArcList = new List<Eps_Arc>();
            Eps_Arc newArc = null;
            Eps_Point linePnt;
            ModelCurve profileCurve = null;

            if (_DeleteElementSet is null)
            {
                _DeleteElementSet = new ElementSet();

                // One marker per candidate, centred on the point with the given radius. Each is
                // created in its own transaction, and the document is regenerated once at the end.
                for (int ii = 0; ii < _PointList.Count; ii++)
                {
                    newArc = new Eps_Arc();
                    newArc.Radius = _dCircleRadius;
                    newArc.EndPnt = _PointList[ii];
                    newArc.RadiusPnt = _PointList[ii];
                    newArc.StartPnt = _PointList[ii];
                    ArcList.Add(newArc);

                    _TransactionContainer.BeginTransaction();
                    profileCurve = NewModelCurve(_Document, newArc);
                    _DeleteElementSet.Insert(profileCurve);
                    _TransactionContainer.EndTransaction();

                }
                _Document.Regenerate();
            }

            linePnt = new Eps_Point();
            // On a failed or cancelled pick the markers are removed and the document is
            // regenerated before returning false.
            if (!(GetPointFromProject(_Document, _strPrompt, ref linePnt, _bDisplayError )))
            {
                _TransactionContainer.BeginTransaction();
                _Document.Delete(((ICollection<ElementId>)(ElementSetConverter.ToIDList(_DeleteElementSet))));
                _TransactionContainer.EndTransaction();
                _Document.Regenerate();
                return false;
            }

            bool bDidPickArc = false;
            // The counts match only when the markers were drawn here, or when the list is empty. A
            // caller-supplied delete set leaves ArcList empty, so only the nearest-point rule
            // below applies.
            if (_PointList.Count == ArcList.Count)
            {
                for (int ii = 0, loopTo = ArcList.Count - 1; ii <= loopTo; ii++)
                {
                    // A click within 0.01 of a marker's outline selects that marker's point. The
                    // first match in list order wins.
                    if (EPShared.eplGeoE_IsPointOnArc2D(linePnt, ArcList[ii], 0.01))
                    {
                        bDidPickArc = true;
                        _UsePoint = _PointList[ii];
                        break;
                    }
                }
            }


            // Fallback: a candidate equal to the clicked point is taken directly. Otherwise the
            // horizontally nearest candidate wins, and a tie keeps the earlier one. For example,
            // with candidates (0,0) and (10,0) and a click at (7,1), the distances are about 7.07
            // and 3.16, so (10,0) is chosen. An empty list leaves _UsePoint as passed, and the
            // method still returns true.
            if (!bDidPickArc)
            {
                double nearestDist = double.MaxValue;
                double testDist = 0.0;
                for (int ii = 0, loopTo1 = _PointList.Count - 1; ii <= loopTo1; ii++)
                {
                    if (_PointList[ii].IsEqual(linePnt))
                    {
                        _UsePoint = linePnt;
                        break;
                    }

                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_PointList[ii], linePnt, ref testDist);
                    if (RevitDefines.LT(testDist, nearestDist))
                    {
                        nearestDist = testDist;
                        _UsePoint = _PointList[ii];
                    }
                }
            }

            // The markers are removed after a successful pick too, so nothing drawn here stays in
            // the model.
            _TransactionContainer.BeginTransaction();
            _Document.Delete(((ICollection<ElementId>)(ElementSetConverter.ToIDList(_DeleteElementSet))));
            _TransactionContainer.EndTransaction();

            _Document.Regenerate();
            return true;
        }

        /// <summary>
        /// Draws new triangle markers; no caller-supplied delete set is used.
        /// </summary>
        static bool PickDirection(Document _Document, TransactionContainer _TransactionContainer, double _dLineLength, Eps_Point _FirstPoint, double _dFirstDirection, Eps_Point _SecondPoint, double _dSecondDirection, ref bool _UseFirstPoint)
        {
            return PickDirection(_Document, _TransactionContainer, _dLineLength, _FirstPoint, _dFirstDirection, _SecondPoint, _dSecondDirection, ref _UseFirstPoint, null);
        }

        /// <summary>
        /// Draws a triangle at each point. Its base has length _dLineLength, is perpendicular to
        /// the given direction and is centred on the point. Its apex lies _dLineLength ahead along
        /// the direction. The user's click then selects the triangle whose point is horizontally
        /// nearer, and the markers are deleted. Returns false on cancel with _UseFirstPoint
        /// unchanged.
        /// </summary>
        static bool PickDirection(Document _Document, TransactionContainer _TransactionContainer, double _dLineLength, Eps_Point _FirstPoint, double _dFirstDirection, Eps_Point _SecondPoint, double _dSecondDirection, ref bool _UseFirstPoint, ElementSet _DeleteElementSet)
        {
            Eps_Point point = new Eps_Point();
            var FirstLine = new Eps_Line();
            var FirstLine2 = new Eps_Line();
            var FirstLine3 = new Eps_Line();
            var SecondLine = new Eps_Line();
            var SecondLine2 = new Eps_Line();
            var SecondLine3 = new Eps_Line();
            ModelCurve profileCurve;

            if (_DeleteElementSet is null)
            {
                _DeleteElementSet = new ElementSet();
                _TransactionContainer.BeginTransaction();

                // Adding and subtracting π/2 gives the two perpendicular directions. Each
                // half-base of _dLineLength / 2 ends at one corner of the base.
                EPShared.eplGeoE_CalcPolarToXY(_FirstPoint, EPShared.eplGeoE_NormalizeRadians(_dFirstDirection + Math.PI / 2), _dLineLength / 2.0, ref point);
                FirstLine.StartPnt = point;
                EPShared.eplGeoE_CalcPolarToXY(_FirstPoint, EPShared.eplGeoE_NormalizeRadians(_dFirstDirection - Math.PI / 2), _dLineLength / 2.0, ref point);
                FirstLine.EndPnt = point;
                profileCurve = NewModelCurve(_Document, FirstLine);
                _DeleteElementSet.Insert(profileCurve);

                // The apex is joined to both base corners, which makes the triangle point along
                // the given direction.
                EPShared.eplGeoE_CalcPolarToXY(_FirstPoint, EPShared.eplGeoE_NormalizeRadians(_dFirstDirection), _dLineLength, ref point);
                FirstLine2.StartPnt = point;
                FirstLine2.EndPnt = FirstLine.StartPnt;
                profileCurve = NewModelCurve(_Document, FirstLine2);
                _DeleteElementSet.Insert(profileCurve);
                FirstLine3.StartPnt = point;
                FirstLine3.EndPnt = FirstLine.EndPnt;
                profileCurve = NewModelCurve(_Document, FirstLine3);
                _DeleteElementSet.Insert(profileCurve);

                EPShared.eplGeoE_CalcPolarToXY(_SecondPoint, EPShared.eplGeoE_NormalizeRadians(_dSecondDirection + Math.PI / 2), _dLineLength / 2.0, ref point);
                SecondLine.StartPnt = point;
                EPShared.eplGeoE_CalcPolarToXY(_SecondPoint, EPShared.eplGeoE_NormalizeRadians(_dSecondDirection - Math.PI / 2), _dLineLength / 2.0, ref point);
                SecondLine.EndPnt = point;
                profileCurve = NewModelCurve(_Document, SecondLine);
                _DeleteElementSet.Insert(profileCurve);

                EPShared.eplGeoE_CalcPolarToXY(_SecondPoint, EPShared.eplGeoE_NormalizeRadians(_dSecondDirection), _dLineLength, ref point);
                SecondLine2.StartPnt = point;
                SecondLine2.EndPnt = SecondLine.StartPnt;
                profileCurve = NewModelCurve(_Document, SecondLine2);
                _DeleteElementSet.Insert(profileCurve);
                SecondLine3.StartPnt = point;
                SecondLine3.EndPnt = SecondLine.EndPnt;
                profileCurve = NewModelCurve(_Document, SecondLine3);
                _DeleteElementSet.Insert(profileCurve);

                // All six marker lines are created in one transaction.
                _TransactionContainer.EndTransaction();
                _Document.Regenerate();
            }

            Eps_Point point2;

            point2 = new Eps_Point();
            if (!(GetPointFromProject(_Document, EPShared.LocalRM.GetString("PickStartingDirectionMessage"), ref point2, true)))
            {
                _TransactionContainer.BeginTransaction();
                _Document.Delete(((ICollection<ElementId>)(ElementSetConverter.ToIDList(_DeleteElementSet))));
                _TransactionContainer.EndTransaction();

                return false;
            }

            double dFirstDiff = 0;
            double dSecondDiff = 0;
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_FirstPoint, point2, ref dFirstDiff);
            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(_SecondPoint, point2, ref dSecondDiff);
            // A tie favours the first point. For example, with points (0,0) and (10,0), a click at
            // (4,0) gives 4 against 6, so the first point is used.
            if (RevitDefines.LE(dFirstDiff, dSecondDiff))
            {
                _UseFirstPoint = true;
            }
            else
            {
                _UseFirstPoint = false;
            }

            _TransactionContainer.BeginTransaction();
            _Document.Delete(((ICollection<ElementId>)(ElementSetConverter.ToIDList(_DeleteElementSet))));
            _TransactionContainer.EndTransaction();
            return true;
        }

        /// <summary>
        /// Tests by 2D duplicate comparison. An empty list returns false.
        /// </summary>
        public static bool IsPointInPointList(Eps_Point _FindPoint, List<Eps_Point> _PointList)
        {
            for (int ii = 0, loopTo = _PointList.Count - 1; ii <= loopTo; ii++)
            {
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_FindPoint, _PointList[ii]))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Arcs are matched by centre point only, so arcs with the same centre count as present
        /// whatever their radius or endpoints.
        /// </summary>
        public static bool IsArcInArcList(Eps_Arc _FindArc, List<Eps_Arc> _ArcList)
        {
            for (int ii = 0, loopTo = _ArcList.Count - 1; ii <= loopTo; ii++)
            {
                if (EPShared.eplGeoE_ArePntsDuplicates2D(_FindArc.RadiusPnt, _ArcList[ii].RadiusPnt))
                    return true;
            }
            return false;
        }

        #endregion

        #region Placement Functions

        /// <summary>
        /// Wraps the single element in a list and calls the list overload with an empty helper name
        /// and a new Guid. Returns the first pair, or a pair of empty strings when nothing comes
        /// back.
        /// </summary>
        public static KeyValuePair<string, string> CreatePlacementGenericModel(Document _Document, PlacementSettings _PlacementSettings, Element _Element)
        {
            var HelperName = string.Empty;
            Guid UniqueId = Guid.NewGuid();
            var ElementList = new List<Element>();
            ElementList.Add(_Element);
            List<KeyValuePair<string, string>> FoundIdList = CreatePlacementGenericModel(_Document, _PlacementSettings, ElementList, HelperName, UniqueId);
            if (FoundIdList != null && FoundIdList.Count > 0)
            {
                return FoundIdList[0];
            }
            return new KeyValuePair<string, string>(String.Empty, String.Empty);
        }

        /// <summary>
        /// A fresh Guid is generated on each call, so repeated calls never share an identifier.
        /// </summary>
        public static List<KeyValuePair<string, string>> CreatePlacementGenericModel(Document _Document, PlacementSettings _PlacementSettings, List<Element> _CurveElementList)
        {
            Guid UniqueId = Guid.NewGuid();
            return CreatePlacementGenericModel(_Document, _PlacementSettings, _CurveElementList, string.Empty, UniqueId);
        }

        #endregion
    }
}
