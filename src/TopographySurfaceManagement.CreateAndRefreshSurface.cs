/*
 * Builds and rebuilds the Revit topography surfaces the add-in manages, and works out curb
 * boundaries on them. RefreshSurface and CreateProposedSurface turn point lists into new
 * TopographySurface elements inside a TransactionContainer. They copy or set material, phases and
 * mark, and tie each surface to a site placement family instance through that instance's unique-ID
 * parameter. FindBaseIxnelixTopographySurface follows that link back to find the base and proposed
 * surfaces. FindAndCreateProposedIxnelixTopographySurface uses it to rebuild a missing proposed
 * surface from the base. For a curb, the curb's leg is offset into a closed ring with the
 * FitCorrectLegListsAtGaps helpers, and the parent surface's vertices inside that ring are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using System.Threading;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using static DraviLix.EPShared;
using DraviLix;
using System.Xml;
using Autodesk.Revit.DB.Analysis;
using System.Data.OleDb;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        /// <summary>
        /// Finds the Curb Parent Surface and if Curb will remove surface's points found in Parent Surface from the Legs.
        /// Has to be stored in the Curb's "LocateTypeGenericFamily" to be completed.  "ParentSurfaceAndLocateTypeGenericFamily" and 
        /// "FasciaDirectionGenericModelFamily" has to be added and saved to the Curb's specific category before it will work.
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_ProposedSurface"></param>
        /// <param name="_CurrentFamilyInstanceComponentWrapper"></param>
        /// <param name="_TopoPointList"></param>
        /// <returns></returns>
        public static TopographySurfaceContainer FindParentSurfaceAndRemovePointsForSelectedCurbComponent(Autodesk.Revit.DB.Document 
          _Document,
          TopographySurfaceContainer _ProposedSurface,
          FamilyInstanceComponentWrapper _CurrentFamilyInstanceComponentWrapper,
          ref List<Eps_Point> _TopoPointList)
        {
            //Before we Add any Curbs to the Model.
            TopographySurfaceContainer ParentSurface = null;
            // Defaults to Curb, but only a parameter that matches a IxnelixID code can change it;
            // a family with no LocateType parameter stays Curb and goes on to the parent-surface
            // lookup.
            IxnelixID eLocateTypeFamilyParameter = IxnelixID.Curb;
            FamilyInstance fiFamilyInstance = null;
            Parameter parameter = null;
            // Stays empty unless the instance carries the parent-surface parameter; an empty ID
            // ends the method with null before any surface lookup.
            String strParentSurfaceUniqueID = String.Empty;
            String strFasciaDirection = String.Empty;

            // When the wrapper has no existing instance this is null, no parameter is read, the
            // parent ID stays empty, and the early check below returns null.
            fiFamilyInstance = _CurrentFamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();
            if (fiFamilyInstance != null)
            {
                // The LocateType parameter is read as a string code; a code for any IxnelixID
                // other than Curb makes the method return null below, so only curbs get a parent
                // surface.
                parameter = fiFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);
                if (parameter != null)
                {
                    // IxnelixID values are compared as three-digit, zero-padded strings,
                    // case-insensitive, so a parameter value of "7" does not match the ID 7 while
                    // "007" does.
                    foreach (int idID in Enum.GetValues(typeof(IxnelixID)))
                    {
                        // A null or empty parameter string matches no ID and leaves the Curb
                        // default in place.
                        if (String.Compare(parameter.AsString(), idID.ToString("000"), true) == 0)
                        {
                            // Enum.ToObject turns the matching integer back into the enum value;
                            // the break keeps the first match in enum order.
                            eLocateTypeFamilyParameter = (IxnelixID)Enum.ToObject(typeof(IxnelixID), idID);
                            break;
                        }
                    }
                }

                parameter = fiFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.ParentSurfaceIDFamilyParameter);
                if (parameter != null)
                {
                    // This is the UniqueId of a topography surface; it is compared with the
                    // proposed surface's UniqueId below and then passed to
                    // FindTopoSurfaceInstance.
                    strParentSurfaceUniqueID = parameter.AsString();
                }
            } //if (fiFamilyInstance != null)

            //original catchline (baseline) was most likely moved so look for Id in parameter and use that instead
            if (
                 eLocateTypeFamilyParameter != IxnelixID.Curb ||
                 strParentSurfaceUniqueID == String.Empty ||
                 _ProposedSurface == null ||
                 _ProposedSurface.TopographySurface == null ||
                 String.Compare(_ProposedSurface.TopographySurface.UniqueId, strParentSurfaceUniqueID, true) == 0
               )
            {
                // Null tells the caller there is no separate parent surface. This happens when the
                // component is not a curb, has no recorded parent, has no proposed surface to
                // compare with, or when the recorded parent is the proposed surface itself
                // (compared case-insensitively). _TopoPointList is left untouched on this path.
                return null;
            }

            // The stored ID can name a surface that is no longer in the document; a null result
            // leaves ParentSurface null, so the method returns null with _TopoPointList unchanged.
            Autodesk.Revit.DB.Architecture.TopographySurface ParentTopoSurface = FindTopoSurfaceInstance(_Document, strParentSurfaceUniqueID);

            if (ParentTopoSurface != null)
            {
                ParentSurface = new TopographySurfaceContainer(_Document.Application, ParentTopoSurface, true);
            }

            if (ParentSurface != null && fiFamilyInstance != null)
            {
                double dCurbRibbonEarthOffset = 0.02; //The earth wedge that is carried with the curb, technically needs to always be true.
                // Curb and gutter widths come from the original family symbol's type parameters.
                // They stay 0.0 when the symbol or the parameter is missing, so the offsets then
                // reduce to the earth wedge alone.
                double dStreetCurbWidth = 0.0;
                double dStreetGutterWidth = 0.0;
                // Read only on the open-leg path below; a closed leg ignores the side setting
                // because both sides are offset.
                bool bUseRightSideOfMaster = false;
                if (_CurrentFamilyInstanceComponentWrapper.OriginalFamilySymbol != null)
                {
                    parameter = _CurrentFamilyInstanceComponentWrapper.OriginalFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetGutterWidthParameter);
                    if (parameter != null)
                    {
                        dStreetGutterWidth = parameter.AsDouble();
                    }

                    parameter = _CurrentFamilyInstanceComponentWrapper.OriginalFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbWidthParameter);
                    if (parameter != null)
                    {
                        dStreetCurbWidth = parameter.AsDouble();
                    }
                } //if (_CurrentFamilyInstanceComponentWrapper.OriginalFamilySymbol != null)

                //Find the left most leg of the curb will be used.
                if (_CurrentFamilyInstanceComponentWrapper.OriginalLeg == null)
                {
                    _CurrentFamilyInstanceComponentWrapper.CreateOriginalLeg(ParentSurface); //Calculates the OriginalLeg for the curb.
                }

                // The ring whose enclosed parent-surface points are removed. It stays null when no
                // offset could be built, and then no points are removed.
                Eps_Leg CutCatchOffsetLeg = null;

                // A closed leg already encloses an area. It is offset both ways by the full width
                // (earth + curb + gutter), and the longer result is the outer ring. That outer
                // ring, which takes in the whole curb, is taken as the boundary, whichever side
                // number produced it.
                if (_CurrentFamilyInstanceComponentWrapper.OriginalLeg != null && _CurrentFamilyInstanceComponentWrapper.OriginalLeg.IsLegClosed())
                {
                    Eps_Leg CatchLines = new Eps_Leg();
                    // Offset with side number 1 by the full width. With earth 0.02, curb 0.5 and
                    // gutter 1.5, each offset lies 2.02 from the closed leg.
                    RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.OriginalLeg, dCurbRibbonEarthOffset + dStreetCurbWidth + dStreetGutterWidth, 1, ref CatchLines, true);

                    Eps_Leg InsideCatchLines = new Eps_Leg();
                    // Same distance with side number 2, giving the ring on the other side of the
                    // closed leg.
                    RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.OriginalLeg, dCurbRibbonEarthOffset + dStreetCurbWidth + dStreetGutterWidth, 2, ref InsideCatchLines, true);

                    if (RevitGeometry.eplGeoE_CalcLegListLength(InsideCatchLines) < RevitGeometry.eplGeoE_CalcLegListLength(CatchLines))
                    {
                        CutCatchOffsetLeg = Eps_Leg.CopyLeg(CatchLines);
                    }
                    else
                    {
                        CutCatchOffsetLeg = Eps_Leg.CopyLeg(InsideCatchLines);
                    }

                }
                else //if OriginalLeg is open then create catch lines on the Original Leg from the boundary
                {
                    // Only open legs read UseRightSide, and a missing parameter keeps the
                    // left-hand layout. Convert.ToBoolean turns any non-zero integer into true.
                    parameter = fiFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UseRightSideGenericFamilyParameter);
                    if (parameter != null)
                    {
                        bUseRightSideOfMaster = Convert.ToBoolean(parameter.AsInteger());
                    }

                    Eps_Leg CutCatchBaseLeg = new Eps_Leg();
                    Eps_Leg CatchLines = new Eps_Leg();

                    if (bUseRightSideOfMaster)
                    {
                        // Right side: the base leg sits 0.02 off the original leg with side number
                        // 2. The catch line is then offset from that base leg, not from the
                        // original, with side number 1.
                        RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.OriginalLeg, dCurbRibbonEarthOffset, 2, ref CutCatchBaseLeg, true);
                        // Each end of the base leg is lengthened by the same 0.02, so the ring
                        // also takes in earth past the curb's start and end; the true and false
                        // flags pick the two ends.
                        CutCatchBaseLeg = CutCatchBaseLeg.ExtendLegList(true, dCurbRibbonEarthOffset);
                        CutCatchBaseLeg = CutCatchBaseLeg.ExtendLegList(false, dCurbRibbonEarthOffset);
                        // The catch distance counts the 0.02 wedge twice because it is measured
                        // from the base leg. With curb 0.5 and gutter 1.5 it is 2 × 0.02 + 0.5 +
                        // 1.5 = 2.04.
                        RevitGeometry.OffsetLegList(CutCatchBaseLeg, 2 *
                          dCurbRibbonEarthOffset + dStreetCurbWidth + dStreetGutterWidth, 1, ref CatchLines, true);
                    }
                    else
                    {
                        // The left side mirrors the right side with the side numbers swapped: the
                        // base leg uses side 1 and the catch line is offset from it with side 2.
                        RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.OriginalLeg, dCurbRibbonEarthOffset, 1, ref CutCatchBaseLeg, true);
                        CutCatchBaseLeg = CutCatchBaseLeg.ExtendLegList(true, dCurbRibbonEarthOffset);
                        CutCatchBaseLeg = CutCatchBaseLeg.ExtendLegList(false, dCurbRibbonEarthOffset);
                        RevitGeometry.OffsetLegList(CutCatchBaseLeg, 2 *
                          dCurbRibbonEarthOffset + dStreetCurbWidth + dStreetGutterWidth, 2, ref CatchLines, true);
                    }

                    // Base leg first, catch line second. The list overload of
                    // FitCorrectLegListsAtGaps returns either one directly if it is already
                    // closed; otherwise it joins them and closes the ends into a ring.
                    List<DraviLix.Eps_Leg> CatchLinesLegLists = new List<Eps_Leg>();
                    CatchLinesLegLists.Add(CutCatchBaseLeg);
                    CatchLinesLegLists.Add(CatchLines);

                    // Null only when neither offset list has legs with positive length; then the
                    // vertex list below is not filtered.
                    CutCatchOffsetLeg = FitCorrectLegListsAtGaps(CatchLinesLegLists);
                } //if (_CurrentFamilyInstanceComponentWrapper.OriginalLeg != null)

                // The caller's list is replaced with all vertices of the parent surface, whatever
                // it held. On return it holds the parent's points minus those inside the curb
                // ring.
                _TopoPointList = ParentSurface.GetAllVertices();

                if (CutCatchOffsetLeg != null && _TopoPointList.Count > 0)
                {
                    // Filters the ref list in place against the ring; only the list is passed, not
                    // the parent surface.
                    RevitGeometry.RemoveAllPointsInBoundary(ref _TopoPointList, CutCatchOffsetLeg);
                }
            } //if (ParentSurface != null && fiFamilyInstance != null)

            // The parent container goes back to the caller together with the filtered points in
            // _TopoPointList.
            return ParentSurface;
        }

        /// <summary>
        /// Finds a valid Breakline element's interval, uses a list because the Breakline found in Elements could have multiple intervals
        /// defined.
        /// </summary>
        /// <param name="_ParkingLotBreaklineLeg"></param>
        /// <param name="_ParkingLotBreaklineElementList"></param>
        /// <param name="_dParkingLotBreaklineLinearPointIntervals"></param>
        /// <returns></returns>
        private static double FindBreaklineIntervalFromList(Eps_Leg _ParkingLotBreaklineLeg, List<Element> _ParkingLotBreaklineElementList, List<double> _dParkingLotBreaklineLinearPointIntervals)
        {
            Eps_Leg CurrentArcLeg;
            Eps_Leg ArcLeg;
            Eps_Leg FoundLeg;
            Element CurrentBreaklineElement = null;
            int nIndex = 0;

            // The intervals are parallel to the elements, index for index. When the counts differ
            // no pairing is possible, and the fallback 5.0 is returned, the same value as when
            // nothing matches.
            if (_dParkingLotBreaklineLinearPointIntervals.Count != _ParkingLotBreaklineElementList.Count)
            {
                return 5.0;
            }

            // Legs of the chain are tried in order, and the first leg that matches any element
            // decides the result; legs further down the chain are then never compared.
            for (FoundLeg = _ParkingLotBreaklineLeg; FoundLeg != null; FoundLeg = FoundLeg.Next)
            {
                // Elements are scanned from last to first, so when two elements match the same
                // leg, the one later in the list supplies the interval.
                for (nIndex = _ParkingLotBreaklineElementList.Count - 1; nIndex >= 0; nIndex--)
                {
                    CurrentBreaklineElement = _ParkingLotBreaklineElementList[nIndex];
                    if (CurrentBreaklineElement != null)
                    {
                        // Only curve-based elements can match; an element whose Location is not a
                        // LocationCurve gives null here and is passed over.
                        LocationCurve myCurve = CurrentBreaklineElement.Location as LocationCurve;
                        if (myCurve != null)
                        {
                            Curve MyCurrentCurve = myCurve.Curve;
                            if (MyCurrentCurve != null)
                            {
                                // Arc elements match only arc legs, and line elements only line
                                // legs; when the element's curve type and the leg's type differ,
                                // every branch is skipped.
                                if (MyCurrentCurve is Autodesk.Revit.DB.Arc && FoundLeg.Arc != null) //BoundedCurve Type
                                {
                                    Autodesk.Revit.DB.Arc CurrentArc = (Autodesk.Revit.DB.Arc)MyCurrentCurve;
                                    Eps_Arc Arc = new Eps_Arc(CurrentArc);
                                    if (Arc.IsEqual(FoundLeg.Arc))
                                    {
                                        // Intervals below 0.0833333 are raised to it and written
                                        // back into the caller's list, so the list stays changed
                                        // for later calls. Example: with intervals [0.05, 2.0] and
                                        // a leg matching element 0, the result is 0.0833333 and
                                        // the list becomes [0.0833333, 2.0].
                                        if (RevitDefines.LT(_dParkingLotBreaklineLinearPointIntervals[nIndex], 0.0833333))
                                        {
                                            _dParkingLotBreaklineLinearPointIntervals[nIndex] = 0.0833333;
                                        }
                                        return _dParkingLotBreaklineLinearPointIntervals[nIndex];
                                    }
                                }
                                else if (MyCurrentCurve is Autodesk.Revit.DB.Line && FoundLeg.Line != null) //like a BoundedCurve but a Line
                                {
                                    Autodesk.Revit.DB.Line CurrentLine = (Autodesk.Revit.DB.Line)MyCurrentCurve;
                                    Eps_Line Line = new Eps_Line(CurrentLine);
                                    if (Line.IsEqual(FoundLeg.Line))
                                    {
                                        if (RevitDefines.LT(_dParkingLotBreaklineLinearPointIntervals[nIndex], 0.0833333))
                                        {
                                            _dParkingLotBreaklineLinearPointIntervals[nIndex] = 0.0833333;
                                        }
                                        return _dParkingLotBreaklineLinearPointIntervals[nIndex];
                                    }
                                }
                                else if (MyCurrentCurve is Ellipse || MyCurrentCurve is NurbSpline || MyCurrentCurve is HermiteSpline) //debatable approach SDK
                                {
                                    // Ellipses and splines have no single arc or line to compare
                                    // with, so the curve is turned into a chain of line and arc
                                    // legs, and each piece is compared with the current leg.
                                    ArcLeg = RevitGeometry.GetLegFromSpline(CurrentBreaklineElement, MyCurrentCurve, false);
                                    for (CurrentArcLeg = ArcLeg; CurrentArcLeg != null; CurrentArcLeg = CurrentArcLeg.Next) //SDK approach, loop
                                    {
                                        // A piece that has a line is judged only as a line; the
                                        // arc test runs only when the piece or the current leg has
                                        // no line.
                                        if (CurrentArcLeg.Line != null && FoundLeg.Line != null)
                                        {
                                            if (CurrentArcLeg.Line.IsEqual(FoundLeg.Line))
                                            {
                                                if (RevitDefines.LT(_dParkingLotBreaklineLinearPointIntervals[nIndex], 0.0833333))
                                                {
                                                    _dParkingLotBreaklineLinearPointIntervals[nIndex] = 0.0833333;
                                                }
                                                return _dParkingLotBreaklineLinearPointIntervals[nIndex];
                                            }
                                        }
                                        else if (CurrentArcLeg.Arc != null && FoundLeg.Arc != null && CurrentArcLeg.Arc.IsEqual(FoundLeg.Arc))
                                        {
                                            if (RevitDefines.LT(_dParkingLotBreaklineLinearPointIntervals[nIndex], 0.0833333))
                                            {
                                                _dParkingLotBreaklineLinearPointIntervals[nIndex] = 0.0833333;
                                            }
                                            return _dParkingLotBreaklineLinearPointIntervals[nIndex];
                                        }
                                    }
                                } //else if
                            }
                        } //if (myCurve != null)
                    }
                } //for (nIndex = _ParkingLotBreaklineElementList.Count - 1; nIndex >= 0; nIndex--)
            } //for (FoundLeg = _ParkingLotBreaklineLeg; FoundLeg != null; FoundLeg = FoundLeg.Next)
            // No leg matched any element, so the fallback 5.0 is returned.
            return 5.0;
        } //double FindBreaklineIntervalFromList(Eps_Leg _ParkingLotBreaklineLeg, List<Element> _ParkingLotBreaklineElementList, List<double> _dParkingLotBreaklineLinearPointIntervals)

        /// <summary>
        /// Combines legs with the returned list of the CurbComponent FitCorrectLegs lists at gaps.
        /// </summary>
        /// <param name="_CombinedLegList"></param>
        /// <param name="_AddLegList"></param>
        /// <returns>void</returns>
        private static void CombineLegListsAtGaps(ref Eps_Leg _CombinedLegList, Eps_Leg _AddLegList)
        {
            Eps_Leg ConnectLegList = null;

            // The added list is joined end to start. When the combined list's end and the added
            // list's start differ in plan (2D), a straight connector leg bridges them first.
            if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CombinedLegList.LegEndPnt, _AddLegList.LegStartPnt))
            {
                //Connect ends of list
                ConnectLegList = new Eps_Leg();
                ConnectLegList.Line = new Eps_Line();
                ConnectLegList.Line.StartPnt = _CombinedLegList.LegEndPnt;
                ConnectLegList.Line.EndPnt = _AddLegList.LegStartPnt;
                // SingleLeg wraps the connector as its own leg and hangs it after the current last
                // leg, so the added list then follows the connector.
                _CombinedLegList.Last.Next = Eps_Leg.SingleLeg(ConnectLegList);
            }

            // The added list is attached after whatever is last at this point, which is the
            // connector when one was made.
            _CombinedLegList.Last.Next = Eps_Leg.CopyLeg(_AddLegList);

            // After the join the combined list ends where the added list ends. When that point
            // differs from the combined list's start, a closing connector turns the two pieces
            // into a loop.
            if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CombinedLegList.LegStartPnt, _AddLegList.LegEndPnt))
            {
                //Connect ends of list
                ConnectLegList = new Eps_Leg();
                ConnectLegList.Line = new Eps_Line();
                ConnectLegList.Line.StartPnt = _AddLegList.LegEndPnt;
                ConnectLegList.Line.EndPnt = _CombinedLegList.LegStartPnt;
                _CombinedLegList.Last.Next = Eps_Leg.SingleLeg(ConnectLegList);
            }
        } // CombineLegListsAtGaps

        /// <summary>
        /// Finds the correct lists for the WShapeCurbComponent.
        /// </summary>
        /// <param name="_LeftCatchLinesLeg"></param>
        /// <param name="_RightCatchLinesLeg"></param>
        /// <param name="_LeftCutFillLinesLeg"></param>
        /// <param name="_RightCutFillLinesLeg"></param>
        /// <param name="_bIsOriginalLegClosed"></param>
        /// <returns>Combined list of legs.</returns>
        private static Eps_Leg FitCorrectLegListsAtGaps
        (
          Eps_Leg _LeftCatchLinesLeg,
          Eps_Leg _RightCatchLinesLeg,
          Eps_Leg _LeftCutFillLinesLeg,
          Eps_Leg _RightCutFillLinesLeg,
          bool _bIsOriginalLegClosed
        )
        {
            Eps_Leg CatchLinesLeg = null;
            bool bRightCatchLinesClosed = false;

            // A catch line that is already closed is returned as it is, left before right, and the
            // other lists are not looked at.
            if (_LeftCatchLinesLeg != null && _LeftCatchLinesLeg.IsLegClosed())
            {
                return _LeftCatchLinesLeg;
            }

            if (_RightCatchLinesLeg != null && _RightCatchLinesLeg.IsLegClosed())
            {
                return _RightCatchLinesLeg;
            }

            // A leg list counts only when it has legs and a positive total length; empty or
            // zero-length lists are ignored throughout.
            if (_LeftCatchLinesLeg != null && _LeftCatchLinesLeg.LegCount > 0 && RevitDefines.GT(RevitGeometry.eplGeoE_CalcLegListLength(_LeftCatchLinesLeg), 0.0))
            {
                CatchLinesLeg = Eps_Leg.CopyLeg(_LeftCatchLinesLeg);
            }

            if (_RightCatchLinesLeg != null && _RightCatchLinesLeg.LegCount > 0 && RevitDefines.GT(RevitGeometry.eplGeoE_CalcLegListLength(_RightCatchLinesLeg), 0.0))
            {
                // Marks only that the right catch line is usable; this lets the left cut-fill list
                // be tried next.
                bRightCatchLinesClosed = true; //overlapping arcs or lines case

                if (CatchLinesLeg == null)
                {
                    CatchLinesLeg = Eps_Leg.CopyLeg(_RightCatchLinesLeg);
                }
                else
                {
                    // When both catch lines are usable they are joined into a loop and returned,
                    // and the cut-fill lists are never used.
                    CombineLegListsAtGaps(ref CatchLinesLeg, _RightCatchLinesLeg);
                    return CatchLinesLeg; //Both outer catch lines found valid legs that closed a loop so return overall loop.
                }
            }

            //only take both cut fill leg lists when neither outer catch lines legs are valid e.g., do not overlap
            if (bRightCatchLinesClosed || CatchLinesLeg == null)
            {
                // This block runs when only the right catch line is usable or when neither is.
                // Example: with only the right catch line usable, CatchLinesLeg holds it, a usable
                // left cut-fill is joined to it, and the result is returned. With only the left
                // catch line usable, this block is skipped and the right cut-fill is tried.
                if (_LeftCutFillLinesLeg != null && _LeftCutFillLinesLeg.LegCount > 0 && RevitDefines.GT(RevitGeometry.eplGeoE_CalcLegListLength(_LeftCutFillLinesLeg), 0.0))
                {
                    if (CatchLinesLeg == null)
                    {
                        CatchLinesLeg = Eps_Leg.CopyLeg(_LeftCutFillLinesLeg);
                    }
                    else
                    {
                        CombineLegListsAtGaps(ref CatchLinesLeg, _LeftCutFillLinesLeg);
                        return CatchLinesLeg; //Both left sides valid cutfills (mostly applies to arcs) were found.
                    }
                }
            } //if (bRightCatchLinesClosed || CatchLinesLeg == null)

            // The right cut-fill is taken alone when nothing else was found; otherwise it is
            // joined to what was found, such as the left catch line.
            if (_RightCutFillLinesLeg != null && _RightCutFillLinesLeg.LegCount > 0 && RevitDefines.GT(RevitGeometry.eplGeoE_CalcLegListLength(_RightCutFillLinesLeg), 0.0))
            {
                if (CatchLinesLeg == null)
                {
                    CatchLinesLeg = Eps_Leg.CopyLeg(_RightCutFillLinesLeg);
                }
                else
                {
                    CombineLegListsAtGaps(ref CatchLinesLeg, _RightCutFillLinesLeg);
                }
            }

            // For a closed original leg the result must be a loop, so an open result gets a
            // straight leg from its end back to its start. For an open original leg the result may
            // stay open.
            if (_bIsOriginalLegClosed && CatchLinesLeg != null && !CatchLinesLeg.IsLegClosed())
            {
                Eps_Leg ConnectLegList = null;

                //Connect ends of list
                ConnectLegList = new Eps_Leg();
                ConnectLegList.Line = new Eps_Line();
                ConnectLegList.Line.StartPnt = CatchLinesLeg.LegEndPnt;
                ConnectLegList.Line.EndPnt = CatchLinesLeg.LegStartPnt;
                CatchLinesLeg.Last.Next = Eps_Leg.SingleLeg(ConnectLegList);
            }

            return CatchLinesLeg;
        } //FitCorrectLegListsAtGaps

        /// <summary>
        /// Takes the candidates in order. A closed first or second list is returned as it is;
        /// otherwise every usable list is joined into one and the result is closed. Returns null
        /// for a null or empty list, or when no candidate has legs with positive length.
        /// </summary>
        private static Eps_Leg FitCorrectLegListsAtGaps(List<Eps_Leg> _CatchLinesLegLists)
        {
            Eps_Leg CatchLinesLeg = null;

            if (_CatchLinesLegLists == null || _CatchLinesLegLists.Count == 0)
            {
                return null;
            }

            // Only the first two entries are checked for being closed; later entries are only ever
            // joined.
            if (_CatchLinesLegLists.Count > 0 && _CatchLinesLegLists[0] != null && _CatchLinesLegLists[0].IsLegClosed())
            {
                return _CatchLinesLegLists[0];
            }

            if (_CatchLinesLegLists.Count > 1 && _CatchLinesLegLists[1] != null && _CatchLinesLegLists[1].IsLegClosed())
            {
                return _CatchLinesLegLists[1];
            }

            for (int nIndex = 0; nIndex < _CatchLinesLegLists.Count; nIndex++)
            {
                if (_CatchLinesLegLists[nIndex] != null && _CatchLinesLegLists[nIndex].LegCount > 0 && RevitDefines.GT(RevitGeometry.eplGeoE_CalcLegListLength(_CatchLinesLegLists[nIndex]), 0.0))
                {
                    if (CatchLinesLeg == null)
                    {
                        CatchLinesLeg = Eps_Leg.CopyLeg(_CatchLinesLegLists[nIndex]);
                    }
                    else
                    {
                        // Later lists are joined at the shortest gaps between the pieces, unlike
                        // the fixed end-to-start joining of CombineLegListsAtGaps.
                        Eps_Leg.CombineLegListsAtShortestGaps(ref CatchLinesLeg, _CatchLinesLegLists[nIndex]);
                    }
                }
            }

            // Unlike the five-argument overload, this one closes any open result, and its caller
            // uses the result as the boundary for removing points.
            if (CatchLinesLeg != null && !CatchLinesLeg.IsLegClosed())
            {
                Eps_Leg ConnectLegList = null;

                //Connect ends of list
                ConnectLegList = new Eps_Leg();
                ConnectLegList.Line = new Eps_Line();
                ConnectLegList.Line.StartPnt = CatchLinesLeg.LegEndPnt;
                ConnectLegList.Line.EndPnt = CatchLinesLeg.LegStartPnt;
                CatchLinesLeg.Last.Next = Eps_Leg.SingleLeg(ConnectLegList);
            }

            return CatchLinesLeg;
        } //FitCorrectLegListsAtGaps

        /// <summary>
        /// Regerates the _PlacementSymbol and uses a List of original points to Regenerate the Points list.
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_TransactionContainer"></param>
        /// <param name="_NewPointsSurface"></param>
        /// <param name="_PlacementFamilyInstance"></param>
        public static void RefreshSurface(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, ref TopographySurfaceContainer _NewPointsSurface, ref Autodesk.Revit.DB.FamilyInstance _PlacementFamilyInstance)
        {
            string sRemovingOldProposedSurface = EPShared.LocalRM.GetString("ProgressBarUpdatingModelMessage");

            // The progress form is shown before any work and closed at the end on both paths,
            // including when the surface has no vertices.
            ProgressBarForm oForm = new ProgressBarForm();
            oForm.ShowForm();
            oForm.Refresh();
            oForm.Message = sRemovingOldProposedSurface;
            oForm.MinValue = 0;
            oForm.MaxValue = 12;

            // The new surface is built from the points the container currently holds, not from the
            // Revit element.
            List<Eps_Point> ToposurfacePointList = _NewPointsSurface.GetAllVertices();

            List<XYZ> ToposurfaceXYZPointList = new List<XYZ>();
            int nIndex;
            for (nIndex = 0; nIndex < ToposurfacePointList.Count; nIndex++)
            {
                ToposurfaceXYZPointList.Add(ToposurfacePointList[nIndex].XYZ);
            }

            oForm.UpdateProgressBar(1);

            // With no vertices nothing is created or deleted and no transaction is begun; the old
            // surface and both ref arguments are left as they were.
            if (ToposurfaceXYZPointList.Count > 0)
            {
                _TransactionContainer.BeginTransaction();

                Parameter parameter = null;

                // Points sharing an XY position are reduced before creation, so that each plan
                // position gives one vertex.
                RemoveDuplicateXY(ref ToposurfaceXYZPointList);

                // A new element is created rather than changing the old one; the old surface's
                // material, phases and mark are copied onto it below before the old surface is
                // deleted.
                Autodesk.Revit.DB.Architecture.TopographySurface NewTopographySurface = Autodesk.Revit.DB.Architecture.TopographySurface.Create(_Document, ToposurfaceXYZPointList);

                //Regenerate the model right away so we don't have to do it multiple times
                _Document.Regenerate();

                oForm.UpdateProgressBar(7);

                //Material
                parameter = _NewPointsSurface.TopographySurface.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
                // A property is copied only when the old surface has a valid value and the new
                // surface's parameter is writable; otherwise the new surface keeps the value it
                // was created with.
                if (parameter != null && parameter.AsElementId() != null && parameter.AsElementId() != ElementId.InvalidElementId)
                {
                    Parameter oParameter = NewTopographySurface.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
                    if (oParameter != null && oParameter.IsReadOnly == false)
                    {
                        ElementId iElementId = parameter.AsElementId();
                        oParameter.Set(iElementId);
                    }
                }

                //Phase Created
                parameter = _NewPointsSurface.TopographySurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
                if (parameter != null && parameter.AsElementId() != null && parameter.AsElementId() != ElementId.InvalidElementId)
                {
                    Parameter oParameter = NewTopographySurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
                    if (oParameter != null && oParameter.IsReadOnly == false)
                    {
                        ElementId iElementId = parameter.AsElementId();
                        oParameter.Set(iElementId);
                    }
                }

                //Phase Demolished
                parameter = _NewPointsSurface.TopographySurface.get_Parameter(BuiltInParameter.PHASE_DEMOLISHED);
                if (parameter != null && parameter.AsElementId() != null && parameter.AsElementId() != ElementId.InvalidElementId)
                {
                    Parameter oParameter = NewTopographySurface.get_Parameter(BuiltInParameter.PHASE_DEMOLISHED);
                    if (oParameter != null && oParameter.IsReadOnly == false)
                    {
                        ElementId iElementId = parameter.AsElementId();
                        oParameter.Set(iElementId);
                    }
                }

                //Mark (Name)
                parameter = _NewPointsSurface.TopographySurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                // The mark is copied only when it is a non-empty string.
                if (parameter != null && parameter.AsString() != null && parameter.AsString() != String.Empty)
                {
                    Parameter oParameter = NewTopographySurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                    if (oParameter != null && oParameter.IsReadOnly == false)
                    {
                        oParameter.Set(parameter.AsString());
                    }
                }

                // The delete comes after every read from the old surface, because the old element
                // cannot be read once it has been deleted.
                _Document.Delete(_NewPointsSurface.TopographySurface.Id);

                oForm.UpdateProgressBar(3);

                // The ref container now wraps the new surface, since the surface the old container
                // wrapped has just been deleted.
                _NewPointsSurface = new TopographySurfaceContainer(_Document.Application, NewTopographySurface, true);

                if (_PlacementFamilyInstance != null)
                {
                    // FindBaseIxnelixTopographySurface follows this unique-ID parameter to reach
                    // the surface, so it is repointed at the new one. Without this, the placement
                    // would be reported as a broken link on the next lookup.
                    parameter = _PlacementFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                    if (parameter != null && parameter.IsReadOnly == false)
                    {
                        parameter.Set(NewTopographySurface.UniqueId);
                    }
                } //if (_PlacementFamilyInstance != null)

                // Ends the transaction only on the path that began one.
                _TransactionContainer.EndTransaction();
            } //if (ToposurfaceXYZPointList.Count > 0)

            // The bar is filled and held for 300 ms before the form closes.
            oForm.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            oForm.Close();
        }

        /// <summary>
        /// Using the _PlacementSymbol and its parameters creates a surface from points with materials and phases.
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_TransactionContainer"></param>
        /// <param name="_PlacementSymbol"></param>
        /// <param name="_PointList"></param>
        /// <param name="_strToposurfaceName"></param>
        /// <param name="_MaterialId"></param>
        /// <param name="_PhaseCreated"></param>
        /// <param name="_PhaseDemolished"></param>
        public static void CreateProposedSurface(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, Autodesk.Revit.DB.FamilySymbol _PlacementSymbol, List<Eps_Point> _PointList, String _strToposurfaceName, Autodesk.Revit.DB.ElementId _MaterialId, Autodesk.Revit.DB.ElementId _PhaseCreated, Autodesk.Revit.DB.ElementId _PhaseDemolished)
        {
            // The created surface and placement instance are dropped, so callers of this overload
            // get no handle to them.
            Autodesk.Revit.DB.Architecture.TopographySurface ProposedTopographySurface = null;
            Autodesk.Revit.DB.FamilyInstance PlacementFamilyInstance = null;
            CreateProposedSurface(_Document, _TransactionContainer, _PlacementSymbol, _PointList, _strToposurfaceName, _MaterialId, _PhaseCreated, _PhaseDemolished, ref ProposedTopographySurface, ref PlacementFamilyInstance);
        }

        /// <summary>
        /// Using the _PlacementSymbol and its parameters creates a surface from points.
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_TransactionContainer"></param>
        /// <param name="_PlacementSymbol"></param>
        /// <param name="_PointList"></param>
        /// <param name="_MaterialId"></param>
        /// <param name="_ProposedTopographySurface"></param>
        /// <param name="_PlacementFamilyInstance"></param>
        public static void CreateProposedSurface(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, Autodesk.Revit.DB.FamilySymbol _PlacementSymbol, List<Eps_Point> _PointList, Autodesk.Revit.DB.ElementId _MaterialId, ref Autodesk.Revit.DB.Architecture.TopographySurface _ProposedTopographySurface, ref Autodesk.Revit.DB.FamilyInstance _PlacementFamilyInstance)
        {
            // No phases are passed, so the phase parameters keep the values Revit gives a new
            // surface. The empty name gives the localized default mark when the mark is writable.
            Autodesk.Revit.DB.ElementId PhaseCreated = null;
            Autodesk.Revit.DB.ElementId PhaseDemolished = null;
            CreateProposedSurface(_Document, _TransactionContainer, _PlacementSymbol, _PointList, String.Empty, _MaterialId, PhaseCreated, PhaseDemolished, ref _ProposedTopographySurface, ref _PlacementFamilyInstance);
        }

        /// <summary>
        /// Using the _PlacementSymbol and its parameters creates a surface from points with materials and phases.
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_TransactionContainer"></param>
        /// <param name="_PlacementSymbol"></param>
        /// <param name="_PointList"></param>
        /// <param name="_strToposurfaceName"></param>
        /// <param name="_MaterialId"></param>
        /// <param name="_PhaseCreated"></param>
        /// <param name="_PhaseDemolished"></param>
        /// <param name="_ProposedTopographySurface"></param>
        /// <param name="_PlacementFamilyInstance"></param>
        public static void CreateProposedSurface(Autodesk.Revit.DB.Document _Document, TransactionContainer _TransactionContainer, Autodesk.Revit.DB.FamilySymbol _PlacementSymbol, List<Eps_Point> _PointList, String _strToposurfaceName, Autodesk.Revit.DB.ElementId _MaterialId, Autodesk.Revit.DB.ElementId _PhaseCreated, Autodesk.Revit.DB.ElementId _PhaseDemolished, ref Autodesk.Revit.DB.Architecture.TopographySurface _ProposedTopographySurface, ref Autodesk.Revit.DB.FamilyInstance _PlacementFamilyInstance)
        {
            Parameter parameter = null;
            List<XYZ> XYZPoints = new List<XYZ>();
            for (int nIndex = 0; nIndex < _PointList.Count; nIndex++)
            {
                XYZPoints.Add(_PointList[nIndex].XYZ);
            }

            ProgressBarForm oForm = new ProgressBarForm();
            oForm.ShowForm();
            oForm.Refresh();
            String sCreatingNewProposedToposurface = EPShared.LocalRM.GetString("ProgressBarCreatingNewProposedToposurfaceMessage");
            oForm.Message = sCreatingNewProposedToposurface;
            oForm.MinValue = 0;
            oForm.MaxValue = Convert.ToInt32(2);
            oForm.UpdateProgressBar(1);

            // The transaction is begun after the form is shown and ended after the form closes, so
            // everything from creation to hiding the placement instance is one unit.
            _TransactionContainer.BeginTransaction();

            RemoveDuplicateXY(ref XYZPoints);

            _ProposedTopographySurface = Autodesk.Revit.DB.Architecture.TopographySurface.Create(_Document, XYZPoints);

            //Regenerate the model right away so we don't have to do it multiple times
            _Document.Regenerate();

            //Material
            if (_MaterialId != null)
            {
                // Material and phases are set only when an ID was passed; a null ID leaves the new
                // surface's own value.
                parameter = _ProposedTopographySurface.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
                if (parameter != null)
                {
                    parameter.Set(_MaterialId);
                }
            }

            //Phase Created
            if (_PhaseCreated != null)
            {
                parameter = _ProposedTopographySurface.get_Parameter(BuiltInParameter.PHASE_CREATED);
                if (parameter != null)
                {
                    parameter.Set(_PhaseCreated);
                }
            }

            //Phase Demolished
            if (_PhaseDemolished != null)
            {
                parameter = _ProposedTopographySurface.get_Parameter(BuiltInParameter.PHASE_DEMOLISHED);
                if (parameter != null)
                {
                    parameter.Set(_PhaseDemolished);
                }
            }

            //Mark (Name)
            parameter = _ProposedTopographySurface.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
            // A writable mark is given either the passed name or, when the name is empty, the
            // localized proposed-surface name.
            if (parameter != null && parameter.IsReadOnly == false)
            {
                if (_strToposurfaceName != String.Empty)
                {
                    parameter.Set(_strToposurfaceName);
                }
                else
                {
                    parameter.Set(EPShared.LocalRM.GetString("ProposedToposurfaceString"));
                }
            }

            // The set stays empty when no symbol is given, so the hide call then receives an empty
            // set.
            ElementSet oElementSet = new ElementSet();
            if (_PlacementSymbol != null)
            {
                // The placement instance is placed at the origin on the active view's GenLevel.
                // The new surface and the transaction container are handed to NewFamilyInstance.
                _PlacementFamilyInstance = RevitUtility.NewFamilyInstance(_Document, new XYZ(0.0, 0.0, 0.0),
                    _PlacementSymbol, _ProposedTopographySurface, _Document.ActiveView.GenLevel,
                    Autodesk.Revit.DB.Structure.StructuralType.NonStructural, ref _TransactionContainer);

                // FindBaseIxnelixTopographySurface reads these two parameters. The unique ID links
                // the instance to this surface, and the proposed flag, set to 1, marks it as the
                // proposed placement rather than the base one.
                parameter = _PlacementFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                if (parameter != null && parameter.IsReadOnly == false)
                {
                    parameter.Set(_ProposedTopographySurface.UniqueId);
                }

                parameter = _PlacementFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.IsProposedSurfaceFamilyParameter);
                if (parameter != null && parameter.IsReadOnly == false)
                {
                    parameter.Set(Convert.ToInt32(true));
                }

                oElementSet.Insert(_PlacementFamilyInstance);
            }

            // Only the placement instance is in the set, so the new surface itself is not hidden.
            RevitUtility.HideElementsInAllViews(_Document, oElementSet);

            oForm.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            oForm.Close();

            _TransactionContainer.EndTransaction();
        }

        /// <summary>
        /// The topo surface placement family the add-in ships in its library folder: one type for
        /// the base and proposed surface markers, one for the LandXML surface markers.
        /// </summary>
        private const string m_strTopoPlacementFamilyFileName = "Topo Surface Placement.rfa";

        /// <summary>
        /// Finds the site family symbol whose type carries the given placement code (the topo
        /// surface or the LandXML surface placement). When the project has none, the placement
        /// family the add-in ships is loaded, within the container's open transaction or in one of
        /// its own, as ComponentCreation loads its placement family. Returns null when neither
        /// gives one.
        /// </summary>
        public static FamilySymbol FindTopoPlacementFamilySymbol(Autodesk.Revit.DB.Document _Document, IxnelixID _PlacementID, TransactionContainer _TransactionContainer)
        {
            // Placement codes are matched as three-digit, zero-padded strings, case-insensitively,
            // the same form the surface finder compares against.
            string strPlacementID = Convert.ToInt32(_PlacementID).ToString("000");
            string strFamilyFilename = string.Empty;
            // At most two passes. The first searches the project and, if nothing matches and the
            // family file is found, loads it. The second searches again after the load and never
            // loads.
            for (int nPass = 0; nPass < 2; nPass++)
            {
                FilteredElementCollector collector = new FilteredElementCollector(_Document);
                collector.OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_Site);
                foreach (Element CurrentElement in collector)
                {
                    Parameter parameter = CurrentElement.LookupParameter(SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter);
                    // The first site symbol whose SiteworksID parameter matches is returned; later
                    // matches are not looked at.
                    if (parameter != null && string.Compare(parameter.AsString(), strPlacementID, true) == 0)
                    {
                        return CurrentElement as FamilySymbol;
                    }
                }

                // Ends the search with null on the second pass, or on the first pass when the
                // family file cannot be found.
                if (nPass > 0 || !RevitUtility.GetFullFamilyFilenameIfExist(m_strTopoPlacementFamilyFileName, ref strFamilyFilename))
                {
                    break;
                }

                Family LoadedFamily = null;
                bool bStarted = false;
                // A transaction is started only when none is open and committed only when it was
                // started here, so a caller's open transaction is left for the caller to commit.
                if (!_TransactionContainer.HasStarted())
                {
                    bStarted = _TransactionContainer.Start(EPShared.LocalRM.GetString("LoadTopoPlacementFamilyTransaction"));
                }
                RevitUtility.LoadFamily(_Document, strFamilyFilename, out LoadedFamily, true, ref _TransactionContainer);
                if (bStarted)
                {
                    _TransactionContainer.Commit();
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the base which has Base Storage and the proposed which contains Material Storage.  If no proposed exist then create
        /// one using the base from Storage and the default materials storage. 
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_BaseSurfaceContainer"></param>
        /// <param name="_BasePlacementFamilyInstance"></param>
        /// <param name="_ProposedSurfaceContainer"></param>
        /// <param name="_ProposedPlacementFamilyInstance"></param>
        public static void FindAndCreateProposedIxnelixTopographySurface(Autodesk.Revit.DB.Document _Document,
          ref TopographySurfaceContainer _BaseSurfaceContainer, ref FamilyInstance _BasePlacementFamilyInstance,
          ref TopographySurfaceContainer _ProposedSurfaceContainer, ref FamilyInstance _ProposedPlacementFamilyInstance)
        {
            // Called without a transaction container, so a placement whose surface is gone comes
            // back with a null container instead of being deleted.
            FindBaseIxnelixTopographySurface(_Document, ref _BaseSurfaceContainer, ref _BasePlacementFamilyInstance,
              ref _ProposedSurfaceContainer, ref _ProposedPlacementFamilyInstance); //Only does some validation

            // A proposed surface that was found together with its placement needs no rebuilding
            // and no clean-up.
            if (_ProposedSurfaceContainer != null && _ProposedPlacementFamilyInstance != null)
            {
                return;
            }

            TransactionContainer TransactionContainer = new TransactionContainer(_Document);
            String sSurfaceCleanUpTransaction = EPShared.LocalRM.GetString("SurfaceCleanUpTransaction");
            // Every change below, starting with removing all site components, runs within this one
            // transaction, which is committed at the end.
            TransactionContainer.Start(sSurfaceCleanUpTransaction);

            //Remove all Components: Catchlines, Ditches, Trenches, etc.
            RevitUtility.RemoveAllSiteComponents(_Document, TransactionContainer);

            //Do we have a base surface?
            if (_BaseSurfaceContainer != null && _BasePlacementFamilyInstance != null)
            {
                //Remove Proposed Placement Family Instance
                if (_ProposedPlacementFamilyInstance != null)
                {
                    TransactionContainer.BeginTransaction();
                    // A proposed placement that gets this far points at a surface that was not
                    // found; it is deleted before a new one is created from the base.
                    _Document.Delete(_ProposedPlacementFamilyInstance.Id);
                    TransactionContainer.EndTransaction();
                }

                ElementId toposurfaceTypeId = null;
                // The new proposed surface takes the base surface's material value; when the
                // parameter is missing, null is passed and the material is left unset.
                Parameter parameter = _BaseSurfaceContainer.TopographySurface.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
                if (parameter != null)
                {
                    toposurfaceTypeId = parameter.AsElementId(); //Should be the generic default
                }

                Autodesk.Revit.DB.Architecture.TopographySurface ProposedTopographySurface = null;

                // The base placement's type is reused for the proposed placement, and the base's
                // vertices are used as the points, so the proposed surface starts with the base's
                // points.
                CreateProposedSurface(_Document, TransactionContainer,
                  _BasePlacementFamilyInstance.Symbol, _BaseSurfaceContainer.GetAllVertices(),
                  toposurfaceTypeId, ref ProposedTopographySurface, ref _ProposedPlacementFamilyInstance); //Creates a new surface and placement family, assigns uniqueID to Generic param

                _ProposedSurfaceContainer = new TopographySurfaceContainer(_Document.Application, ProposedTopographySurface, true);
            }
            else if (_ProposedPlacementFamilyInstance != null || _BasePlacementFamilyInstance != null)
            {
                //Remove Proposed Placement Family Instance
                TransactionContainer.BeginTransaction();

                // Reached when the base surface was not found. Every placement deleted here is one
                // whose surface was not found, and no proposed surface is created.
                if (_ProposedPlacementFamilyInstance != null)
                {
                    _Document.Delete(_ProposedPlacementFamilyInstance.Id);
                }

                if (_BasePlacementFamilyInstance != null)
                {
                    _Document.Delete(_BasePlacementFamilyInstance.Id);
                }

                TransactionContainer.EndTransaction();
            }

            TransactionContainer.Commit();
        } //FindAndCreateProposedIxnelixTopographySurface

        public static void FindBaseIxnelixTopographySurface(Autodesk.Revit.DB.Document _Document, bool _bIsProposedSurface,
              ref TopographySurfaceContainer _SiteTopographySurfaceContainer, ref FamilyInstance _TopoPlacementFamilyInstance)
        {
            TopographySurfaceContainer BaseTopoSurfaceContainer = null;
            TopographySurfaceContainer ProposedTopoSurfaceContainer = null;
            FamilyInstance BasePlacementFamilyInstance = null;
            FamilyInstance ProposedPlacementFamilyInstance = null;

            FindBaseIxnelixTopographySurface(_Document, ref BaseTopoSurfaceContainer, ref BasePlacementFamilyInstance,
              ref ProposedTopoSurfaceContainer, ref ProposedPlacementFamilyInstance); //Only does some validation

            // Returns one pair, either the proposed surface and its placement or the base ones.
            // Either may be null when not found, and a broken placement comes back with a null
            // container.
            if (_bIsProposedSurface)
            {
                _SiteTopographySurfaceContainer = ProposedTopoSurfaceContainer;
                _TopoPlacementFamilyInstance = ProposedPlacementFamilyInstance;
            }
            else
            {
                _SiteTopographySurfaceContainer = BaseTopoSurfaceContainer;
                _TopoPlacementFamilyInstance = BasePlacementFamilyInstance;
            }
        }

        public static void FindBaseIxnelixTopographySurface(Autodesk.Revit.DB.Document _Document, ref TopographySurfaceContainer
              _BaseTopographySurfaceContainer, ref FamilyInstance _BasePlacementFamilyInstance,
              ref TopographySurfaceContainer _ProposedTopographySurfaceContainer, ref FamilyInstance _ProposedPlacementFamilyInstance)
        {
            // Passes no transaction container, so broken placements are reported but not deleted.
            FindBaseIxnelixTopographySurface(_Document, ref _BaseTopographySurfaceContainer, ref _BasePlacementFamilyInstance,
              ref _ProposedTopographySurfaceContainer, ref _ProposedPlacementFamilyInstance, null);
        }

        /// <summary>
        /// Finds the base and the proposed surfaces through their topo surface placement instances:
        /// site family instances whose type carries the topo surface placement code, the instance's
        /// "Is Proposed Surface" telling which of the two it marks and its unique-ID parameter
        /// naming the surface. The first placement of each kind is taken. A placement whose surface
        /// no longer exists is a broken link: it is reported and returned with a null container, so
        /// the caller can remove it; with a transaction container it is deleted here and both are
        /// returned null.
        /// </summary>
        public static void FindBaseIxnelixTopographySurface(Autodesk.Revit.DB.Document _Document, ref TopographySurfaceContainer
              _BaseTopographySurfaceContainer, ref FamilyInstance _BasePlacementFamilyInstance,
              ref TopographySurfaceContainer _ProposedTopographySurfaceContainer, ref FamilyInstance _ProposedPlacementFamilyInstance,
              TransactionContainer _TransactionContainer)
        {
            // All four outputs are cleared first, so a kind with no placement comes back null
            // whatever the caller passed in.
            _BaseTopographySurfaceContainer = null;
            _BasePlacementFamilyInstance = null;
            _ProposedTopographySurfaceContainer = null;
            _ProposedPlacementFamilyInstance = null;

            List<FamilyInstance> BrokenLinkList = new List<FamilyInstance>();
            FilteredElementCollector collector = new FilteredElementCollector(_Document);
            // Instances of any site family are collected; the type's SiteworksID parameter then
            // picks out the topo surface placements.
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Site);

            foreach (Element CurrentElement in collector)
            {
                FamilyInstance PlacementFamilyInstance = CurrentElement as FamilyInstance;
                if (PlacementFamilyInstance == null || PlacementFamilyInstance.Symbol == null)
                {
                    continue;
                }

                Parameter parameter = PlacementFamilyInstance.Symbol.LookupParameter(SITES.Utilities.RevitParameters.SiteworksIDFamilyParameter);
                if (parameter == null || string.Compare(parameter.AsString(), Convert.ToInt32(IxnelixID.TopoSurfacePlacement).ToString("000"), true) != 0)
                {
                    continue;
                }

                bool bIsProposedSurface = false;
                // A placement without the Is Proposed parameter counts as a base placement.
                parameter = PlacementFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.IsProposedSurfaceFamilyParameter);
                if (parameter != null)
                {
                    bIsProposedSurface = Convert.ToBoolean(parameter.AsInteger());
                }

                // Only the first placement of each kind counts.
                if ((bIsProposedSurface && _ProposedPlacementFamilyInstance != null) || (!bIsProposedSurface && _BasePlacementFamilyInstance != null))
                {
                    continue;
                }

                Autodesk.Revit.DB.Architecture.TopographySurface TopoSurface = null;
                parameter = PlacementFamilyInstance.LookupParameter(SITES.Utilities.RevitParameters.UniqueIDGenericModelFamilyParameter);
                if (parameter != null)
                {
                    // The parameter holds the surface's UniqueId; a missing parameter, or a
                    // surface that is no longer in the document, leaves TopoSurface null.
                    TopoSurface = FindTopoSurfaceInstance(_Document, parameter.AsString());
                }

                TopographySurfaceContainer SurfaceContainer = null;
                if (TopoSurface != null)
                {
                    SurfaceContainer = new TopographySurfaceContainer(_Document.Application, TopoSurface, true);
                }
                else
                {
                    // A warning is shown for each broken placement met, whether base or proposed.
                    RevitMessageBox.Show(EPShared.LocalRM.GetString(bIsProposedSurface ? "ProposedSurfaceLinkBrokenMessage" : "BaseSurfaceLinkBrokenMessage"),
                        EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                    if (_TransactionContainer != null)
                    {
                        // With a container, a broken placement is set aside for deletion and does
                        // not fill its slot, so a later valid placement of the same kind can still
                        // be taken. Without a container, it falls through and fills the slot with
                        // a null container.
                        BrokenLinkList.Add(PlacementFamilyInstance);
                        continue;
                    }
                }

                if (bIsProposedSurface)
                {
                    _ProposedTopographySurfaceContainer = SurfaceContainer;
                    _ProposedPlacementFamilyInstance = PlacementFamilyInstance;
                }
                else
                {
                    _BaseTopographySurfaceContainer = SurfaceContainer;
                    _BasePlacementFamilyInstance = PlacementFamilyInstance;
                }
            }

            // Broken links are deleted within the caller's transaction when one is open, or in one
            // of their own.
            if (BrokenLinkList.Count > 0)
            {
                // BrokenLinkList gets entries only when a container was given, so
                // _TransactionContainer is not null here.
                bool bStarted = false;
                if (!_TransactionContainer.HasStarted())
                {
                    bStarted = _TransactionContainer.Start(EPShared.LocalRM.GetString("RelinkSurfacesTransaction"));
                }
                foreach (FamilyInstance BrokenLink in BrokenLinkList)
                {
                    _Document.Delete(BrokenLink.Id);
                }
                if (bStarted)
                {
                    _TransactionContainer.Commit();
                }
            }
        }
    }
}
