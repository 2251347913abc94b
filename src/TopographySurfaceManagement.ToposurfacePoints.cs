/*
 * Builds the extra points, feature legs, catch legs and crown points used to grade a topography
 * surface along an alignment leg, and finds the stations where one alignment crosses another.
 * GetToposurfacePoints takes one of two paths. With no offset wrappers it hands the whole leg to
 * the external cut-and-fill routine. Otherwise it sends each wrapper's adjusted offset edge to the
 * external catch-line routine and samples the returned catch line against the subgrade, crown and
 * boulevard legs. Both paths append to the caller's point lists and join the collected legs with
 * FitCorrectLegListsAtGaps into the ref outputs. For crossings, the shorter
 * FindIntersectionStationAndProfiles builds the existing offset legs; the longer one resets the
 * three station lists, fills them through AddIntersectionStations, optionally carries radius and
 * transitioning distance over from the previous lists, and only then calls
 * GetIntersectionProfiles.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Linq;
namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        /// <summary>
        /// The current leg arrives twice: as a leg and as the aLines, aArcs and aLegOrder arrays
        /// that the external routine takes. _CrownPointList must be non-null because it is only
        /// ever added to. On the path without wrappers, _AddPointList must also be non-null
        /// whenever the external routine returns no added points. _FeatureLineLeg and
        /// _OriginalBoundaryLeg keep the caller's value when nothing is collected for them.
        /// _ProgressFrm may be null; otherwise it advances one step per stage, five in all without
        /// wrappers and three per wrapper with them.
        /// </summary>
        private static void GetToposurfacePoints(
            Eps_Leg _CurrentLeg,
            Eps_Line[] aLines,
            int nLineCount,
            Eps_Arc[] aArcs,
            int nArcCount,
            int[] aLegOrder,
            List<OffsetLegWrapper> _OffsetLegWrappers,
                string _strPathName,
            List<Eps_Point> TopoPointList,
            double dLinearInterval,
            double dRadialInterval,
            double _dArcPointInterval,
            double dLeftOffsetWidth,
            double dRightOffsetWidth,
            double dBoulevardWidth,
            double dCutSlope,
            double dFillSlope,
            int _nProjectInnerSlopes,
            double dAdjustSubgradeElev,
            bool bIsCrownPresent,
            bool bIsProjectLegToTopo,
            double dLeftEdgeAdjustElev,
            double dRightEdgeAdjustElev,
            double dLeftSubgradeAdjustElev,
            double dRightSubgradeAdjustElev,
            ref List<Eps_Point> _AddPointList,
            ref Eps_Leg _FeatureLineLeg,
            ref Eps_Leg _CatchLineLeg,
            ref Eps_Leg _OriginalBoundaryLeg,
            ref List<Eps_Point> _CrownPointList,
            ProgressBarForm _ProgressFrm)
        {
            // Both paths add to this list, and it is joined into _FeatureLineLeg at the very end.
            List<Eps_Leg> _FeatureLineLegs = new List<Eps_Leg>();
            int i = 0;

            // The external routines take the topo points as an array with a separate count; both
            // come from the same list, so they agree.
            Eps_Point[] aToposurfacePoints = TopoPointList.ToArray();

            int nToposurfacePointCount = TopoPointList.Count;

            // Cleared before either path runs so that a leg passed in by the caller does not
            // survive as the catch line.
            _CatchLineLeg = null;
            // A null or empty wrapper list selects the single-call path, where the external
            // routine derives offsets, cut and fill itself from the widths, slopes and elevation
            // adjustments passed in.
            if(_OffsetLegWrappers == null ||
                _OffsetLegWrappers.Count == 0)
            {
                // These receive four chains of lines from the external routine, each with its
                // count: feature points, catch lines, original boundary lines and a second feature
                // set. The matching order arrays are filled below with one zero per line for
                // ConvertLineArcArraysToLeg.
                Eps_Point[] aAddPoints = null;
                int nAddPointCount = 0;
                Eps_Line[] aFeaturePoints = null;
                int[] aFeaturePointOrder = null;
                int nFeatureCount = 0;
                Eps_Line[] aCatchLines = null;
                int[] aCatchPointOrder = null;
                int nCatchCount = 0;
                Eps_Line[] aOriginalLines = null;
                int[] aOriginalPointOliders = null;
                int nOriginalCount = 0;
                Eps_Line[] aFeaturePoints2 = null;
                int[] aFeaturePointOrder2 = null;
                int nFeatureCount2 = 0;
                // Results come back only through the ref arguments. If the routine leaves a count
                // at 0, the matching loop below adds nothing and its order array is empty.
                EPSharedExternal.CreateCutAndFillFromTopo(
                    _strPathName,
                    aLines,
                    nLineCount,
                    aArcs,
                    nArcCount,
                    aLegOrder,
                    aToposurfacePoints,
                    nToposurfacePointCount,
                    dLinearInterval,
                    dRadialInterval,
                    _dArcPointInterval,
                    dLeftOffsetWidth,
                    dRightOffsetWidth,
                    dBoulevardWidth,
                    dCutSlope,
                    dFillSlope,
                    _nProjectInnerSlopes,
                    dAdjustSubgradeElev,
                    bIsCrownPresent,
                    bIsProjectLegToTopo,
                    dLeftEdgeAdjustElev,
                    dRightEdgeAdjustElev,
                    dLeftSubgradeAdjustElev,
                    dRightSubgradeAdjustElev,
                    ref aAddPoints,
                    ref nAddPointCount,
                    ref aFeaturePoints,
                    ref nFeatureCount,
                    ref aCatchLines,
                    ref nCatchCount,
                    ref aOriginalLines,
                    ref nOriginalCount,
                    ref aFeaturePoints2,
                    ref nFeatureCount2);

                if(_ProgressFrm != null)
                {
                    _ProgressFrm.UpdateProgressBar(1);
                }
                // The returned added points replace the caller's list outright; the chain points
                // below are appended after them.
                if(aAddPoints != null)
                {
                    _AddPointList = aAddPoints.ToList();
                }
                // Each chain adds the start of its first line and then the end of every line, so n
                // lines give n + 1 points; for example 3 lines give 4 points.
                aFeaturePointOrder = new int[nFeatureCount];

                for(i = 0; i < nFeatureCount; i++)
                {
                    if(i == 0)
                    {
                        _AddPointList.Add(aFeaturePoints[i].StartPnt);
                    }
                    _AddPointList.Add(aFeaturePoints[i].EndPnt);
                    aFeaturePointOrder[i] = 0;
                }
                if(_ProgressFrm != null)
                {
                    _ProgressFrm.UpdateProgressBar(1);
                }
                
                // Catch lines follow the same n + 1 pattern and land after the feature points.
                aCatchPointOrder = new int[nCatchCount];
                for(i = 0; i < nCatchCount; i++)
                {
                    if(i == 0)
                    {
                        _AddPointList.Add(aCatchLines[i].StartPnt);
                    }
                    _AddPointList.Add(aCatchLines[i].EndPnt);
                    aCatchPointOrder[i] = 0;
                }
                if(_ProgressFrm != null)
                {
                    _ProgressFrm.UpdateProgressBar(1);
                }
                
                // Original boundary lines, same n + 1 pattern.
                aOriginalPointOliders = new int[nOriginalCount];
                for(i = 0; i < nOriginalCount; i++)
                {
                    if(i == 0)
                    {
                        _AddPointList.Add(aOriginalLines[i].StartPnt);
                    }
                    _AddPointList.Add(aOriginalLines[i].EndPnt);
                    aOriginalPointOliders[i] = 0;
                }
                if(_ProgressFrm != null)
                {
                    _ProgressFrm.UpdateProgressBar(1);
                }
                
                // Second feature set, same n + 1 pattern.
                aFeaturePointOrder2 = new int[nFeatureCount2];
                for(i = 0; i < nFeatureCount2; i++)
                {
                    if(i == 0)
                    {
                        _AddPointList.Add(aFeaturePoints2[i].StartPnt);
                    }
                    _AddPointList.Add(aFeaturePoints2[i].EndPnt);
                    aFeaturePointOrder2[i] = 0;
                }
                if(_ProgressFrm != null)
                {
                    _ProgressFrm.UpdateProgressBar(1);
                }
                
                
                // Each chain becomes a leg made only of lines, with an empty arc array and an arc
                // count of 0.
                Eps_Leg _FeatureLineLeg1 = Eps_Leg.ConvertLineArcArraysToLeg(
                    aFeaturePoints,
                    nFeatureCount,
                    new Eps_Arc[0],
                    0,
                    aFeaturePointOrder);

                Eps_Leg _CatchLineLeg1 = Eps_Leg.ConvertLineArcArraysToLeg(
                    aCatchLines,
                    nCatchCount,
                    new Eps_Arc[0],
                    0,
                    aCatchPointOrder);

                Eps_Leg _OriginalBoundaryLeg1 = Eps_Leg.ConvertLineArcArraysToLeg(
                    aOriginalLines,
                    nOriginalCount,
                    new Eps_Arc[0],
                    0,
                    aOriginalPointOliders);

                // On this path only the original boundary leg and the second feature leg form
                // _FeatureLineLeg; the first feature leg and the catch leg are used only to build
                // _CatchLineLeg.
                _FeatureLineLegs.Add(_OriginalBoundaryLeg1);

                Eps_Leg _FeatureLineLeg2 = Eps_Leg.ConvertLineArcArraysToLeg(
                    aFeaturePoints2,
                    nFeatureCount2,
                    new Eps_Arc[0],
                    0,
                    aFeaturePointOrder2);

                _FeatureLineLegs.Add(_FeatureLineLeg2);

                // The four legs are joined in this order, together with the closed state of the
                // current leg, and the result becomes the catch line.
                _CatchLineLeg = FitCorrectLegListsAtGaps(_FeatureLineLeg1,
                    _CatchLineLeg1,
                    _OriginalBoundaryLeg1,
                    _FeatureLineLeg2,
                    _CurrentLeg.IsLegClosed());
                // Crown points on this path are picked from the points returned by the external
                // routine (aAddPoints), not from the enlarged _AddPointList.
                if(bIsCrownPresent == true)
                {
                    List<Eps_Point> BoundaryPoints = new List<Eps_Point>();
                    BoundaryPoints.AddRange(aAddPoints);

                    // Two copies of the current leg, offset by 0.01 to side codes 1 and 2, are
                    // joined into one leg forming a narrow band around the centre leg.
                    // BoundaryPoints goes to GetAllPointsInBoundary by ref, and whatever it holds
                    // afterwards is added to the crown points.
                    Eps_Leg _CrownLeft = new Eps_Leg();
                    RevitGeometry.OffsetLegList(_CurrentLeg,
                        0.01,
                        1,
                        ref _CrownLeft,
                        true);
                    Eps_Leg _CrownRight = new Eps_Leg();
                    RevitGeometry.OffsetLegList(_CurrentLeg,
                        0.01,
                        2,
                        ref _CrownRight,
                        true);

                    List<Eps_Leg> _CrownLegs = new List<Eps_Leg>();
                    _CrownLegs.Add(_CrownLeft);
                    _CrownLegs.Add(_CrownRight);
                    Eps_Leg _CrownCatchLeg = FitCorrectLegListsAtGaps(_CrownLegs);
                    // Nothing is added when the join returns null or the external routine returned
                    // no points.
                    if(_CrownCatchLeg != null &&
                        BoundaryPoints.Count > 0)
                    {
                        RevitGeometry.GetAllPointsInBoundary(ref BoundaryPoints,
                            _CrownCatchLeg,
                            null);
                        _CrownPointList.AddRange(BoundaryPoints);
                    }
                }
            }
            else
            {
                // Wrapper path: each wrapper carries one offset edge, its original leg, its side
                // and a station range. These locals are reused across iterations; _CrownPoint,
                // _CrownLeftLeg and _CrownRightLeg also serve as scratch values below, as a walk
                // cursor and as connector lines.
                Eps_Point _CrownPoint = null;
                Eps_Leg _CrownLeftLeg = null;
                Eps_Leg _CrownRightLeg = null;
                Eps_Leg _OffsetEdgeLeg = null;
                Eps_Leg _AdditionalOffsetLeg = null;
                Eps_Leg _BoulevardLeg = null;
                Eps_Leg _OriginalBoulevardLeg = null;
                Eps_Leg _OriginalSubgradeOffsetLeg = null;

                // _FeatureLineLegs2 gathers the feature leg of each wrapper and becomes
                // _CatchLineLeg. _OriginalSubgradeOffsetLegs gathers one boulevard or edge leg per
                // wrapper and becomes _OriginalBoundaryLeg.
                List<Eps_Leg> _FeatureLineLegs2 = new List<Eps_Leg>();
                List<Eps_Leg> _OriginalSubgradeOffsetLegs = new List<Eps_Leg>();

                Eps_Line[] aFeaturePoints = null;
                int[] aFeaturePointOrder = null;
                int nFeatureCount1 = 0;

                Eps_Line[] aCatchLines = null;
                int[] aCatchPointOrder = null;
                int nCatchCount = 0;
                // Every station/offset measurement in the loop writes these shared values, and
                // each test reads them straight after the call that set them.
                double dCalcStation = 0;
                double dCalcOffset = 0;

                Eps_Line[] aOffsetLines = null;
                Eps_Arc[] aOffsetArcs = null;
                int[] aOffsetLegOrder = null;
                int nOffsetLineCount = 0;
                int nOffsetArcCount = 0;
                // The line and arc arrays and their counts are reset so each wrapper's conversion
                // starts from empty output.
                for(int j = 0; j < _OffsetLegWrappers.Count; j++)
                {
                    aOffsetLines = null;
                    aOffsetArcs = null;
                    aOffsetLegOrder = null;
                    nOffsetLineCount = 0;
                    nOffsetArcCount = 0;
                    // A fresh leg for each wrapper, filled by OffsetLegList below.
                    _OriginalSubgradeOffsetLeg = new Eps_Leg();
                    // The left and right cases differ only in which elevation adjustments they
                    // apply and in swapping side codes 1 and 2 for each offset.
                    if(_OffsetLegWrappers[j].IsLeft == true)
                    {
                        // The offset edge and the original leg are both moved by the same left
                        // edge adjustment, so every leg derived from them below carries it as
                        // well.
                        _OffsetEdgeLeg = _OffsetLegWrappers[j].OffsetLeg.MoveLeg(
                            0.0,
                            0.0,
                            dLeftEdgeAdjustElev);
                        _OriginalBoulevardLeg = _OffsetLegWrappers[j].OriginalLeg.MoveLeg(
                            0.0,
                            0.0,
                            dLeftEdgeAdjustElev);
                        // With a boulevard, the boulevard leg lies AdditionalOffsetWidth minus
                        // dBoulevardWidth from the original leg; for example 3.0 − 1.0 gives 2.0.
                        // The subgrade leg is then that leg offset a further 0.01 to the other
                        // side code. Without a boulevard, the subgrade leg is the edge leg offset
                        // by 0.01.
                        if(dBoulevardWidth > 0.0)
                        {
                            _BoulevardLeg = new Eps_Leg();
                            RevitGeometry.OffsetLegList(_OriginalBoulevardLeg,
                                _OffsetLegWrappers[j].AdditionalOffsetWidth - dBoulevardWidth,
                                2,
                                ref _BoulevardLeg,
                                true);
                            RevitGeometry.OffsetLegList(_BoulevardLeg,
                                0.01,
                                1,
                                ref _OriginalSubgradeOffsetLeg,
                                true);
                        }
                        else
                        {
                            RevitGeometry.OffsetLegList(_OffsetEdgeLeg,
                                0.01,
                                1,
                                ref _OriginalSubgradeOffsetLeg,
                                true);
                        }
                        
                        // The vertical shift is dAdjustSubgradeElev minus the left subgrade
                        // adjustment; for example −0.5 − 0.1 gives −0.6, on top of the edge
                        // adjustment the leg already carries.
                        _OriginalSubgradeOffsetLeg = _OriginalSubgradeOffsetLeg.MoveLeg(
                            0.0,
                            0.0,
                            dAdjustSubgradeElev - dLeftSubgradeAdjustElev);
                    }
                    else
                    {
                        // Mirror of the left case, using the right adjustments and the opposite
                        // side codes.
                        _OffsetEdgeLeg = _OffsetLegWrappers[j].OffsetLeg.MoveLeg(
                            0.0,
                            0.0,
                            dRightEdgeAdjustElev);
                        _OriginalBoulevardLeg = _OffsetLegWrappers[j].OriginalLeg.MoveLeg(
                            0.0,
                            0.0,
                            dRightEdgeAdjustElev);
                        if(dBoulevardWidth > 0.0)
                        {
                            _BoulevardLeg = new Eps_Leg();
                            RevitGeometry.OffsetLegList(_OriginalBoulevardLeg,
                                _OffsetLegWrappers[j].AdditionalOffsetWidth - dBoulevardWidth,
                                1,
                                ref _BoulevardLeg,
                                true);
                            RevitGeometry.OffsetLegList(_BoulevardLeg,
                                0.01,
                                2,
                                ref _OriginalSubgradeOffsetLeg,
                                true);
                        }
                        else
                        {
                            RevitGeometry.OffsetLegList(_OffsetEdgeLeg,
                                0.01,
                                2,
                                ref _OriginalSubgradeOffsetLeg,
                                true);
                        }
                        _OriginalSubgradeOffsetLeg = _OriginalSubgradeOffsetLeg.MoveLeg(
                            0.0,
                            0.0,
                            dAdjustSubgradeElev - dRightSubgradeAdjustElev);
                    }
                    // Both ends of the subgrade leg go through ExtendLegList with −0.005, start
                    // first and then end, before the leg is used for projections below.
                    _OriginalSubgradeOffsetLeg = _OriginalSubgradeOffsetLeg.ExtendLegList(
                        true,
                        -0.005);
                    _OriginalSubgradeOffsetLeg = _OriginalSubgradeOffsetLeg.ExtendLegList(
                        false,
                        -0.005);
                    // The external routine receives the adjusted edge leg, not the wrapper's own
                    // offset leg, so the edge elevation adjustment reaches the catch-line
                    // calculation.
                    _OffsetEdgeLeg.ConvertLegToLineArcArrays(
                        ref aOffsetLines,
                        ref nOffsetLineCount,
                        ref aOffsetArcs,
                        ref nOffsetArcCount,
                        ref aOffsetLegOrder,
                        false);
                    aFeaturePoints = null;
                    nFeatureCount1 = 0;

                    aCatchLines = null;
                    nCatchCount = 0;
                    // Returns the feature lines and catch lines for this edge; the wrapper's
                    // IsLeft flag is passed straight through.
                    EPSharedExternal.CreateCatchLinesAndFeatureLinesFromTopo(_strPathName,
                        aOffsetLines,
                        nOffsetLineCount,
                        aOffsetArcs,
                        nOffsetArcCount,
                        aOffsetLegOrder,
                        aToposurfacePoints,
                        nToposurfacePointCount,
                        dLinearInterval,
                        dRadialInterval,
                        _dArcPointInterval,
                        dCutSlope,
                        dFillSlope,
                        _OffsetLegWrappers[j].IsLeft,
                        ref aFeaturePoints,
                        ref nFeatureCount1,
                        ref aCatchLines,
                        ref nCatchCount);

                    if(_ProgressFrm != null)
                    {
                        _ProgressFrm.UpdateProgressBar(1);
                    }
                    // Unlike the single-call path, this path creates the list when the caller
                    // passed null, and points from every wrapper accumulate in the same list.
                    if(_AddPointList == null)
                    {
                        _AddPointList = new List<Eps_Point>();
                    }
                    // Same n + 1 point pattern as the single-call path: the start of the first
                    // line, then each end.
                    aFeaturePointOrder = new int[nFeatureCount1];

                    for(i = 0; i < nFeatureCount1; i++)
                    {
                        if(i == 0)
                        {
                            _AddPointList.Add(aFeaturePoints[i].StartPnt);
                        }
                        _AddPointList.Add(aFeaturePoints[i].EndPnt);
                        aFeaturePointOrder[i] = 0;
                    }

                    if(_ProgressFrm != null)
                    {
                        _ProgressFrm.UpdateProgressBar(1);
                    }

                    aCatchPointOrder = new int[nCatchCount];
                    for(i = 0; i < nCatchCount; i++)
                    {
                        if(i == 0)
                        {
                            _AddPointList.Add(aCatchLines[i].StartPnt);
                        }
                        _AddPointList.Add(aCatchLines[i].EndPnt);
                        aCatchPointOrder[i] = 0;
                    }
                    if(_ProgressFrm != null)
                    {
                        _ProgressFrm.UpdateProgressBar(1);
                    }

                    // This wrapper's feature leg goes into _FeatureLineLegs2, which becomes
                    // _CatchLineLeg after the loop.
                    Eps_Leg _FeatureLineLeg1 = Eps_Leg.ConvertLineArcArraysToLeg(
                        aFeaturePoints,
                        nFeatureCount1,
                        new Eps_Arc[0],
                        0,
                        aFeaturePointOrder);

                    _FeatureLineLegs2.Add(_FeatureLineLeg1);

                    // An end of the current leg gets a crown point from a wrapper only when that
                    // end's station lies in the wrapper's [Station, EndingStation] range. For
                    // example, an end at station 0 counts for a wrapper covering 0 to 150 but not
                    // for one covering 150 to 300. Every wrapper whose range contains the end adds
                    // it again.
                    if(bIsCrownPresent == true)
                    {
                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                                _CurrentLeg.LegStartPnt,
                                _CurrentLeg,
                                ref dCalcStation,
                                ref dCalcOffset) == StationOffsetOnLeg &&
                            dCalcStation >= _OffsetLegWrappers[j].Station &&
                            dCalcStation <= _OffsetLegWrappers[j].EndingStation)
                        {
                            // The leg's start point itself is added. Then a point taken from the
                            // current leg after ExtendLegList with −0.005 at the start is raised
                            // by dAdjustSubgradeElev and added to both lists.
                            _AddPointList.Add(_CurrentLeg.LegStartPnt);
                            _CrownPoint = _CurrentLeg.ExtendLegList(
                                true,
                                -0.005).LegStartPnt;
                            _CrownPoint.z += dAdjustSubgradeElev;
                            _AddPointList.Add(_CrownPoint);
                            _CrownPointList.Add(_CrownPoint);
                        }
                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                            _CurrentLeg.LegEndPnt,
                            _CurrentLeg,
                            ref dCalcStation,
                            ref dCalcOffset) == StationOffsetOnLeg &&
                        dCalcStation >= _OffsetLegWrappers[j].Station &&
                        dCalcStation <= _OffsetLegWrappers[j].EndingStation)
                        {
                            // Same as the start case, using the end of the current leg and
                            // ExtendLegList at the end.
                            _AddPointList.Add(_CurrentLeg.LegEndPnt);
                            _CrownPoint = _CurrentLeg.ExtendLegList(
                                false,
                                -0.005).LegEndPnt;
                            _CrownPoint.z += dAdjustSubgradeElev;
                            _AddPointList.Add(_CrownPoint);
                            _CrownPointList.Add(_CrownPoint);
                        }
                    }

                    // The catch lines become a leg made only of lines, which the loop below walks
                    // element by element.
                    Eps_Leg _CatchLineLeg1 = Eps_Leg.ConvertLineArcArraysToLeg(
                        aCatchLines,
                        nCatchCount,
                        new Eps_Arc[0],
                        0,
                        aCatchPointOrder);

                    // Each element that has a line or an arc adds its start point, and the last
                    // element also adds its end point, so a chain of k elements gives k + 1 catch
                    // points. Each catch point may add up to three more points found by station:
                    // one on the subgrade leg, one on the current leg (the crown) and one on the
                    // boulevard leg.
                    if(_CatchLineLeg1 != null)
                    {
                        _CrownLeftLeg = _CatchLineLeg1;
                        while(_CrownLeftLeg != null)
                        {
                            if((_CrownLeftLeg.Line != null ||
                                _CrownLeftLeg.Arc != null))
                            {
                                if(_CrownLeftLeg.LegStartPnt != null)
                                {
                                    _AddPointList.Add(_CrownLeftLeg.LegStartPnt);
                                    // The catch point is measured against the subgrade leg, and
                                    // the point at that station with offset 0 is added, putting a
                                    // subgrade point opposite each catch point. It is skipped
                                    // unless the measurement returns StationOffsetOnLeg and the
                                    // lookup returns 0.
                                    if(_OriginalSubgradeOffsetLeg != null)
                                    {
                                        _CrownPoint = new Eps_Point();
                                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_CrownLeftLeg.LegStartPnt,
                                            _OriginalSubgradeOffsetLeg,
                                            ref dCalcStation,
                                            ref dCalcOffset) == StationOffsetOnLeg &&
                                            RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(
                                            _OriginalSubgradeOffsetLeg,
                                            dCalcStation,
                                            0.0,
                                            ref _CrownPoint) == 0)
                                        {
                                            _AddPointList.Add(_CrownPoint);
                                        }
                                    }
                                    // A crown point also needs the station along the current leg
                                    // to fall inside this wrapper's range; for example, a catch
                                    // point opposite station 120 counts for a wrapper covering 100
                                    // to 200. The point at that station on the centre leg is
                                    // raised by dAdjustSubgradeElev.
                                    if(bIsCrownPresent == true)
                                    {
                                        _CrownPoint = new Eps_Point();
                                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                                            _CrownLeftLeg.LegStartPnt,
                                            _CurrentLeg,
                                            ref dCalcStation,
                                            ref dCalcOffset) == StationOffsetOnLeg &&
                                            dCalcStation >= _OffsetLegWrappers[j].Station &&
                                            dCalcStation <= _OffsetLegWrappers[j].EndingStation &&
                                            RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(
                                            _CurrentLeg,
                                            dCalcStation,
                                            0.0,
                                            ref _CrownPoint) == 0)
                                        {
                                            _CrownPoint.z += dAdjustSubgradeElev;
                                            _AddPointList.Add(_CrownPoint);
                                            _CrownPointList.Add(_CrownPoint);
                                        }
                                    }
                                    // _BoulevardLeg is built in the same iteration whenever
                                    // dBoulevardWidth is positive, so both conditions hold
                                    // together.
                                    if(dBoulevardWidth > 0.0 &&
                                        _BoulevardLeg != null)
                                    {
                                        _CrownPoint = new Eps_Point();
                                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_CrownLeftLeg.LegStartPnt,
                                            _BoulevardLeg,
                                            ref dCalcStation,
                                            ref dCalcOffset) == StationOffsetOnLeg &&
                                            RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(
                                            _BoulevardLeg,
                                            dCalcStation,
                                            0.0,
                                            ref _CrownPoint) == 0)
                                        {
                                            _AddPointList.Add(_CrownPoint);
                                        }
                                    }
                                }
                                // Only the last element adds its end point, so the ends of
                                // interior elements are not added separately; the same three
                                // projections then repeat for that end.
                                if(_CrownLeftLeg.LegEndPnt != null &&
                                    _CrownLeftLeg.Next == null)
                                {
                                    _AddPointList.Add(_CrownLeftLeg.LegEndPnt);
                                    if(_OriginalSubgradeOffsetLeg != null)
                                    {
                                        _CrownPoint = new Eps_Point();
                                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_CrownLeftLeg.LegEndPnt,
                                            _OriginalSubgradeOffsetLeg,
                                            ref dCalcStation,
                                            ref dCalcOffset) == StationOffsetOnLeg &&
                                            RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(
                                            _OriginalSubgradeOffsetLeg,
                                            dCalcStation,
                                            0.0,
                                            ref _CrownPoint) == 0)
                                        {
                                            _AddPointList.Add(_CrownPoint);
                                        }
                                    }
                                    if(bIsCrownPresent == true)
                                    {
                                        _CrownPoint = new Eps_Point();
                                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                                            _CrownLeftLeg.LegEndPnt,
                                            _CurrentLeg,
                                            ref dCalcStation,
                                            ref dCalcOffset) == StationOffsetOnLeg &&
                                            dCalcStation >= _OffsetLegWrappers[j].Station &&
                                            dCalcStation <= _OffsetLegWrappers[j].EndingStation &&
                                            RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(
                                            _CurrentLeg,
                                            dCalcStation,
                                            0.0,
                                            ref _CrownPoint) == 0)
                                        {
                                            _CrownPoint.z += dAdjustSubgradeElev;
                                            _AddPointList.Add(_CrownPoint);
                                            _CrownPointList.Add(_CrownPoint);
                                        }
                                    }
                                    if(dBoulevardWidth > 0.0 &&
                                        _BoulevardLeg != null)
                                    {
                                        _CrownPoint = new Eps_Point();
                                        if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_CrownLeftLeg.LegEndPnt,
                                            _BoulevardLeg,
                                            ref dCalcStation,
                                            ref dCalcOffset) == StationOffsetOnLeg &&
                                            RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(
                                            _BoulevardLeg,
                                            dCalcStation,
                                            0.0,
                                            ref _CrownPoint) == 0)
                                        {
                                            _AddPointList.Add(_CrownPoint);
                                        }
                                    }
                                }

                            }
                            // The walk ends when Next is null, after the last element's end has
                            // been handled.
                            _CrownLeftLeg = _CrownLeftLeg.Next;
                        }

                        // A positive AdditionalOffsetWidth widens the catch leg. A copy offset by
                        // that width to the wrapper's side code (1 for left, 2 for right) gives an
                        // outer leg. Two connector lines, from that copy's start and end to the
                        // catch leg's start and end, are then added with InsertLeg.
                        if(_OffsetLegWrappers[j].AdditionalOffsetWidth > 0.0)
                        {
                            _AdditionalOffsetLeg = new Eps_Leg();
                            if(_OffsetLegWrappers[j].IsLeft == true)
                            {
                                RevitGeometry.OffsetLegList(_CatchLineLeg1,
                                    _OffsetLegWrappers[j].AdditionalOffsetWidth,
                                    1,
                                    ref _AdditionalOffsetLeg,
                                    true);
                            }
                            else
                            {
                                RevitGeometry.OffsetLegList(_CatchLineLeg1,
                                    _OffsetLegWrappers[j].AdditionalOffsetWidth,
                                    2,
                                    ref _AdditionalOffsetLeg,
                                    true);
                            }

                            _CrownRightLeg = new Eps_Leg();
                            _CrownRightLeg.Line = new Eps_Line();
                            _CrownRightLeg.Line.StartPnt = _AdditionalOffsetLeg.LegStartPnt;
                            _CrownRightLeg.Line.EndPnt = _CatchLineLeg1.LegStartPnt;
                            Eps_Leg.InsertLeg(
                                ref _CatchLineLeg1,
                                _CrownRightLeg);

                            _CrownRightLeg = new Eps_Leg();
                            _CrownRightLeg.Line = new Eps_Line();
                            _CrownRightLeg.Line.StartPnt = _AdditionalOffsetLeg.LegEndPnt;
                            _CrownRightLeg.Line.EndPnt = _CatchLineLeg1.LegEndPnt;
                            Eps_Leg.InsertLeg(
                                ref _CatchLineLeg1,
                                _CrownRightLeg);
                        }
                        // The catch leg, widened or not, joins _FeatureLineLegs, which becomes
                        // _FeatureLineLeg after the loop.
                        _FeatureLineLegs.Add(_CatchLineLeg1);
                    }
                    
                    // Builds this wrapper's entry for _OriginalBoundaryLeg, which by default is a
                    // copy of the adjusted original leg. Only when AdditionalOffsetWidth exceeds
                    // dBoulevardWidth is it replaced by the boulevard leg or the edge leg, with
                    // connector lines added at both ends. For example, 0.5 − 1.0 = −0.5 keeps the
                    // plain copy.
                    if(_OriginalBoulevardLeg != null)
                    {
                        Eps_Leg _CatchLineLeg2 = Eps_Leg.CopyLeg(_OriginalBoulevardLeg);
                        if((_OffsetLegWrappers[j].AdditionalOffsetWidth - dBoulevardWidth) > 0.0)
                        {
                            if(dBoulevardWidth > 0.0 &&
                                _BoulevardLeg != null)
                            {
                                _CatchLineLeg2 = Eps_Leg.CopyLeg(_BoulevardLeg);
                                // When the boulevard leg starts with an arc but the wrapper's
                                // offset leg starts with a line, points are sampled along that
                                // first arc at _dArcPointInterval. The subgrade leg's first
                                // element is sampled too when it is also an arc.
                                if(_CatchLineLeg2.Arc != null &&
                                    _OffsetLegWrappers[j].OffsetLeg.Arc == null)
                                {
                                    _CrownLeftLeg = Eps_Leg.SingleLeg(_CatchLineLeg2);
                                    _AddPointList.AddRange(_CrownLeftLeg.GetPointsAtIntervals(_dArcPointInterval,
                                        _dArcPointInterval));
                                    if(_OriginalSubgradeOffsetLeg.Arc != null)
                                    {
                                        _CrownLeftLeg = Eps_Leg.SingleLeg(_OriginalSubgradeOffsetLeg);
                                        _AddPointList.AddRange(_CrownLeftLeg.GetPointsAtIntervals(_dArcPointInterval,
                                            _dArcPointInterval));
                                    }
                                }
                                // The same check and sampling are made at the last element of each
                                // leg.
                                if(_CatchLineLeg2.Last.Arc != null &&
                                    _OffsetLegWrappers[j].OffsetLeg.Last.Arc == null)
                                {
                                    _AddPointList.AddRange(_CatchLineLeg2.Last.GetPointsAtIntervals(_dArcPointInterval,
                                        _dArcPointInterval));
                                    if(_OriginalSubgradeOffsetLeg.Last.Arc != null)
                                    {
                                        _AddPointList.AddRange(_OriginalSubgradeOffsetLeg.Last.GetPointsAtIntervals(_dArcPointInterval,
                                            _dArcPointInterval));
                                    }
                                }
                            }
                            else
                            {
                                // Without a boulevard, the edge leg is the one joined to the
                                // original leg.
                                _CatchLineLeg2 = Eps_Leg.CopyLeg(_OffsetEdgeLeg);
                            }
                            // Two connector lines join the original leg's start and end to the
                            // chosen leg's start and end; both are added with InsertLeg.
                            _CrownRightLeg = new Eps_Leg();
                            _CrownRightLeg.Line = new Eps_Line();
                            _CrownRightLeg.Line.StartPnt = _OriginalBoulevardLeg.LegStartPnt;
                            _CrownRightLeg.Line.EndPnt = _CatchLineLeg2.LegStartPnt;
                            Eps_Leg.InsertLeg(
                                ref _CatchLineLeg2,
                                _CrownRightLeg);

                            _CrownRightLeg = new Eps_Leg();
                            _CrownRightLeg.Line = new Eps_Line();
                            _CrownRightLeg.Line.StartPnt = _OriginalBoulevardLeg.LegEndPnt;
                            _CrownRightLeg.Line.EndPnt = _CatchLineLeg2.LegEndPnt;
                            Eps_Leg.InsertLeg(
                                ref _CatchLineLeg2,
                                _CrownRightLeg);
                        }
                        _OriginalSubgradeOffsetLegs.Add(_CatchLineLeg2);
                    }
                }
                // Each list is joined only when it is non-empty; otherwise the ref output keeps
                // its earlier value, which for _CatchLineLeg is null.
                if(_FeatureLineLegs2.Count > 0)
                {
                    _CatchLineLeg = FitCorrectLegListsAtGaps(_FeatureLineLegs2);
                }
                if(_OriginalSubgradeOffsetLegs.Count > 0)
                {
                    _OriginalBoundaryLeg = FitCorrectLegListsAtGaps(_OriginalSubgradeOffsetLegs);
                }
            }
            // Shared by both paths: the collected legs become _FeatureLineLeg, and with none
            // collected the caller's value is left as it was.
            if(_FeatureLineLegs.Count > 0)
            {
                _FeatureLineLeg = FitCorrectLegListsAtGaps(_FeatureLineLegs);
            }
        }
        /// <summary>
        /// Adjusts the start or the end of _OffsetLeg, chosen by _IsStart, using the signed offsets
        /// of that end from two existing offset legs. When left is above 0 and right is at least 0,
        /// it trims to the left leg, or, with no intersection there, extends toward the right leg.
        /// When left is 0 or below and right is below 0, it does the reverse. Any other sign pair,
        /// or a failed measurement against either leg, leaves the leg untouched. Extending replaces
        /// _OffsetLeg through the ref.
        /// </summary>
        private static void TrimOrExtendOffsetLegs(
            bool _IsStart,
            Eps_Leg _LeftExistingOffsetLeg,
            Eps_Leg _RightExistingOffsetLeg,
            double _dExistingOffset,
            ref Eps_Leg _OffsetLeg)
        {
            double dExistingLeftOffset = 0.0;
            double dExistingRightOffset = 0.0;
            double dExistingLeftStation = 0.0;
            double dExistingRightStation = 0.0;

            Eps_Leg _OffsetCopyLeg = null;
            Eps_Point _StartPoint = null;
            List<Eps_Point> _IntersectionPointList = new List<Eps_Point>();
            int nCount = 0;

            // _StartPoint is the end being adjusted, whichever end that is.
            if(_IsStart == true)
            {
                _StartPoint = _OffsetLeg.LegStartPnt;
            }
            else
            {
                _StartPoint = _OffsetLeg.LegEndPnt;
            }
            if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                    _StartPoint,
                    _LeftExistingOffsetLeg,
                    ref dExistingLeftStation,
                    ref dExistingLeftOffset) == StationOffsetOnLeg &&
                RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                    _StartPoint,
                    _RightExistingOffsetLeg,
                    ref dExistingRightStation,
                    ref dExistingRightOffset) == StationOffsetOnLeg)
            {
                // First case: trim to the left existing leg if the end element meets it, otherwise
                // step outward until the right offset changes sign.
                if(dExistingLeftOffset > 0.0 &&
                    dExistingRightOffset >= 0.0)
                {
                    // Only the end element is intersected: a single-element copy of the first
                    // element for the start, or the last element for the end.
                    if(_IsStart == true)
                    {
                        _OffsetCopyLeg = Eps_Leg.SingleLeg(_OffsetLeg);
                    }
                    else
                    {
                        _OffsetCopyLeg = _OffsetLeg.Last;
                    }
                    if(RevitGeometry.eplGeoE_IntersectTwoLegLists(_OffsetCopyLeg,
                        _LeftExistingOffsetLeg,
                        ref _IntersectionPointList,
                        ref nCount,
                        1e-5) == 0 &&
                        nCount > 0)
                    {
                        // A start is trimmed to the first reported intersection point and an end
                        // to the last one.
                        if(_IsStart == true)
                        {
                            RevitGeometry.TrimStartOfLeg(ref _OffsetLeg,
                                _IntersectionPointList[0]);
                        }
                        else
                        {
                            RevitGeometry.TrimEndOfLeg(ref _OffsetLeg,
                                _IntersectionPointList[nCount - 1]);
                        }
                    }
                    else
                    {
                        // Each pass extends the leg by _dExistingOffset and measures again. The
                        // loop stops when the right offset turns negative, when the measurement
                        // fails, or when the offset no longer shrinks.
                        while(dExistingRightOffset > 0.0)
                        {
                            // Example with _dExistingOffset 0.5 and a right offset of 1.2: the
                            // extensions give 0.7, then 0.2, then −0.3. At −0.3 the end is
                            // intersected with the right leg and trimmed, and the loop ends. With
                            // _dExistingOffset 0 the offset cannot shrink, so the first pass
                            // breaks.
                            double dPreviousRightOffset = dExistingRightOffset;
                            _OffsetLeg = _OffsetLeg.ExtendLegList(
                                _IsStart,
                                _dExistingOffset);
                            if(_IsStart == true)
                            {
                                _StartPoint = _OffsetLeg.LegStartPnt;
                            }
                            else
                            {
                                _StartPoint = _OffsetLeg.LegEndPnt;
                            }
                            if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                                _StartPoint,
                                _RightExistingOffsetLeg,
                                ref dExistingRightStation,
                                ref dExistingRightOffset) != 1700 ||
                                dExistingRightOffset >= dPreviousRightOffset)
                            {
                                break;
                            }
                            // If this intersection finds nothing, the loop still ends because the
                            // offset is now negative, and the leg keeps its extended length.
                            if(dExistingRightOffset < 0.0)
                            {
                                if(_IsStart == true)
                                {
                                    _OffsetCopyLeg = Eps_Leg.SingleLeg(_OffsetLeg);
                                }
                                else
                                {
                                    _OffsetCopyLeg = _OffsetLeg.Last;
                                }
                                if(RevitGeometry.eplGeoE_IntersectTwoLegLists(_OffsetCopyLeg,
                                    _RightExistingOffsetLeg,
                                    ref _IntersectionPointList,
                                    ref nCount,
                                    1e-5) == 0 &&
                                    nCount > 0)
                                {
                                    if(_IsStart == true)
                                    {
                                        RevitGeometry.TrimStartOfLeg(ref _OffsetLeg,
                                            _IntersectionPointList[0]);
                                    }
                                    else
                                    {
                                        RevitGeometry.TrimEndOfLeg(ref _OffsetLeg,
                                            _IntersectionPointList[nCount - 1]);
                                    }
                                }
                            }
                        }
                    }
                }
                else if(dExistingLeftOffset <= 0.0 &&
                    dExistingRightOffset < 0.0)
                {
                    // Second case: trim to the right existing leg if the end element meets it,
                    // otherwise step outward toward the left leg.
                    if(_IsStart == true)
                    {
                        _OffsetCopyLeg = Eps_Leg.SingleLeg(_OffsetLeg);
                    }
                    else
                    {
                        _OffsetCopyLeg = _OffsetLeg.Last;
                    }
                    if(RevitGeometry.eplGeoE_IntersectTwoLegLists(_OffsetCopyLeg,
                        _RightExistingOffsetLeg,
                        ref _IntersectionPointList,
                        ref nCount,
                        1e-5) == 0 &&
                        nCount > 0)
                    {
                        if(_IsStart == true)
                        {
                            RevitGeometry.TrimStartOfLeg(ref _OffsetLeg,
                                _IntersectionPointList[0]);
                        }
                        else
                        {
                            RevitGeometry.TrimEndOfLeg(ref _OffsetLeg,
                                _IntersectionPointList[nCount - 1]);
                        }
                    }
                    else
                    {
                        // This mirrors the extension loop above. It stops when the left offset
                        // becomes positive, when the measurement fails, or when it no longer grows.
                        while(dExistingLeftOffset < 0.0)
                        {
                            // Example with a step of 0.5 and a left offset of −0.8: the extensions
                            // give −0.3 and then 0.2, at which point the end is trimmed to the
                            // left existing leg.
                            double dPreviousLeftOffset = dExistingLeftOffset;
                            _OffsetLeg = _OffsetLeg.ExtendLegList(
                                _IsStart,
                                _dExistingOffset);
                            if(_IsStart == true)
                            {
                                _StartPoint = _OffsetLeg.LegStartPnt;
                            }
                            else
                            {
                                _StartPoint = _OffsetLeg.LegEndPnt;
                            }
                            if(RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(
                                _StartPoint,
                                _LeftExistingOffsetLeg,
                                ref dExistingLeftStation,
                                ref dExistingLeftOffset) != 1700 ||
                                dExistingLeftOffset <= dPreviousLeftOffset)
                            {
                                break;
                            }
                            if(dExistingLeftOffset > 0.0)
                            {
                                if(_IsStart == true)
                                {
                                    _OffsetCopyLeg = Eps_Leg.SingleLeg(_OffsetLeg);
                                }
                                else
                                {
                                    _OffsetCopyLeg = _OffsetLeg.Last;
                                }
                                if(RevitGeometry.eplGeoE_IntersectTwoLegLists(_OffsetCopyLeg,
                                    _LeftExistingOffsetLeg,
                                    ref _IntersectionPointList,
                                    ref nCount,
                                    1e-5) == 0 &&
                                    nCount > 0)
                                {
                                    if(_IsStart == true)
                                    {
                                        RevitGeometry.TrimStartOfLeg(ref _OffsetLeg,
                                            _IntersectionPointList[0]);
                                    }
                                    else
                                    {
                                        RevitGeometry.TrimEndOfLeg(ref _OffsetLeg,
                                            _IntersectionPointList[nCount - 1]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies Radius and TransitioningDistance from previous stations onto the matching new
        /// ones. Returns false at once when the container counts differ, or when any container's
        /// station counts differ; containers before that one keep what was already copied. Returns
        /// true when at least one station received values.
        /// </summary>
        private static bool UpdateRadiusAndTransitionalDistanceForIntersectionStations(
            List<IntersectionStationContainer> _PrevIntersectionStations,
            ref List<IntersectionStationContainer> _IntersectionStations)
        {
            double dMin = double.MaxValue;
            double dDist = 0.0;
            int nMin = -1;
            bool result = false;
            if(_PrevIntersectionStations.Count != _IntersectionStations.Count)
            {
                return false;
            }
            for(int i = 0; i < _PrevIntersectionStations.Count; i++)
            {
                if(_PrevIntersectionStations[i].IntersectionStations.Count !=
                    _IntersectionStations[i].IntersectionStations.Count)
                {
                    return false;
                }
                // For each previous station, the candidates are new stations in the same container
                // with the same IsLeft and IsPrimaryLeft. Both the station difference and the
                // primary-station difference compete for one minimum. For example, previous
                // 105.0/40.0 against new 150/80 (differences 45 and 40) and 106/40.3 (1.0 and 0.3)
                // picks the second, at 0.3.
                for(int j = 0; j < _PrevIntersectionStations[i].IntersectionStations.Count; j++)
                {
                    for(int l = 0; l < _IntersectionStations[i].IntersectionStations.Count; l++)
                    {
                        if(_PrevIntersectionStations[i].IntersectionStations[j].IsPrimaryLeft ==
                            _IntersectionStations[i].IntersectionStations[l].IsPrimaryLeft &&
                            _PrevIntersectionStations[i].IntersectionStations[j].IsLeft ==
                            _IntersectionStations[i].IntersectionStations[l].IsLeft)
                        {
                            dDist = Math.Abs(
                                _PrevIntersectionStations[i].IntersectionStations[j].Station -
                                _IntersectionStations[i].IntersectionStations[l].Station);
                            if(dDist < dMin)
                            {
                                dMin = dDist;
                                nMin = l;
                            }
                            dDist = Math.Abs(
                                _PrevIntersectionStations[i].IntersectionStations[j].PrimaryStation -
                                _IntersectionStations[i].IntersectionStations[l].PrimaryStation);
                            if(dDist < dMin)
                            {
                                dMin = dDist;
                                nMin = l;
                            }
                            // The search stops early only when the primary-station difference is
                            // exactly 0.0; a station difference of zero does not stop it.
                            if(dDist == 0.0)
                            {
                                break;
                            }
                        }
                    }
                    // nMin stays −1 when no candidate shares both flags, and then nothing is
                    // copied. When two previous stations pick the same new one, the later one's
                    // values win.
                    if(nMin >= 0 &&
                       nMin < _IntersectionStations[i].IntersectionStations.Count)
                    {
                        result = true;
                        _IntersectionStations[i].IntersectionStations[nMin].Radius =
                            _PrevIntersectionStations[i].IntersectionStations[j].Radius;
                        _IntersectionStations[i].IntersectionStations[nMin].TransitioningDistance =
                            _PrevIntersectionStations[i].IntersectionStations[j].TransitioningDistance;
                    }
                    // Reset before the next previous station is matched.
                    dMin = double.MaxValue;
                    nMin = -1;
                }
            }
            return result;
        }
        /// <summary>
        /// Finds where the current component crosses an existing one and builds the intersection
        /// stations of the crossing: for each crossing of the two centre legs, one container in
        /// each of the left, centre and right lists, holding a station wherever the current leg
        /// (centre) or its offset legs (left, right) cross the existing offset legs. A station
        /// before the crossing along the current leg is a starting intersection. The side stations
        /// take the intersection radius and transitioning distance, the centre ones the
        /// transitioning distance only; with _bKeepRadiusAndDistances the values set on the
        /// stations the lists held before carry over (UpdateRadiusAndTransitionalDistance...). The
        /// curb-return legs are then built by GetIntersectionProfiles. Returns false when a leg
        /// could not be built.
        /// </summary>
        private static bool FindIntersectionStationAndProfiles(
            Eps_Leg _CurrentLeg,
            Eps_Leg _LeftOffsetLeg,
            Eps_Leg _RightOffsetLeg,
            Eps_Leg _ExistingLeg,
            Eps_Leg _RightExistingOffsetLeg,
            Eps_Leg _LeftExistingOffsetLeg,
            double _dExistingOffset,
            double _dExistingAdjustSubgradeElev,
            double _dIntersectionRadius,
            double _dIntersectionTransitioningDistance,
            bool _bKeepRadiusAndDistances,
            bool _bIsFirstIntersectionFourWay,
            double _dMinimumRadius,
            Autodesk.Revit.DB.Document _Document,
            TransactionContainer _TransactionContainer,
            IxnelixID _LocateType,
            ref List<IntersectionStationContainer> _LeftIntersectionStations,
            ref List<IntersectionStationContainer> _CenterIntersectionStations,
            ref List<IntersectionStationContainer> _RightIntersectionStations)
        {
            // The incoming lists are set aside as the previous stations before all three outputs
            // are replaced with empty lists, so every return below, early ones included, leaves
            // fresh lists.
            List<IntersectionStationContainer> PrevLeftIntersectionStations = _LeftIntersectionStations;
            List<IntersectionStationContainer> PrevRightIntersectionStations = _RightIntersectionStations;
            _LeftIntersectionStations = new List<IntersectionStationContainer>();
            _CenterIntersectionStations = new List<IntersectionStationContainer>();
            _RightIntersectionStations = new List<IntersectionStationContainer>();

            // A missing leg still returns true, with empty lists.
            if (_CurrentLeg == null || _ExistingLeg == null || _LeftOffsetLeg == null || _RightOffsetLeg == null ||
                _LeftExistingOffsetLeg == null || _RightExistingOffsetLeg == null)
            {
                return true;
            }

            // The crossings of the centre legs, as stations along the existing leg.
            List<Eps_Point> CrossingPoints = new List<Eps_Point>();
            int nCrossingCount = 0;
            // A failed intersection, or one with no crossings, also returns true with empty lists.
            if (RevitGeometry.eplGeoE_IntersectTwoLegLists(_CurrentLeg, _ExistingLeg, ref CrossingPoints, ref nCrossingCount, 1e-5) != 0 || nCrossingCount == 0)
            {
                return true;
            }

            List<double> CrossingStations = new List<double>();
            List<double> CrossingPrimaryStations = new List<double>();
            double dStation = 0.0;
            double dOffset = 0.0;
            // Only crossings that measure as on the current leg get a container, so the two
            // crossing lists and the three container lists all stay the same length and share
            // indexes. The existing-leg station is whatever the second measurement leaves in
            // dStation.
            for (int i = 0; i < nCrossingCount; i++)
            {
                if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(CrossingPoints[i], _CurrentLeg, ref dStation, ref dOffset) == StationOffsetOnLeg)
                {
                    CrossingStations.Add(dStation);
                    RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(CrossingPoints[i], _ExistingLeg, ref dStation, ref dOffset);
                    CrossingPrimaryStations.Add(dStation);
                    _LeftIntersectionStations.Add(new IntersectionStationContainer());
                    _CenterIntersectionStations.Add(new IntersectionStationContainer());
                    _RightIntersectionStations.Add(new IntersectionStationContainer());
                }
            }

            // The side legs use the larger of the intersection radius and the minimum, so 5.0 and
            // 8.0 give 8.0, while centre stations get radius 0.0. The left and centre calls pass
            // true for the left flag; the right call passes false.
            AddIntersectionStations(_LeftOffsetLeg, true, _ExistingLeg, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, CrossingStations, CrossingPrimaryStations,
                Math.Max(_dIntersectionRadius, _dMinimumRadius), _dIntersectionTransitioningDistance, ref _LeftIntersectionStations);
            AddIntersectionStations(_CurrentLeg, true, _ExistingLeg, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, CrossingStations, CrossingPrimaryStations,
                0.0, _dIntersectionTransitioningDistance, ref _CenterIntersectionStations);
            AddIntersectionStations(_RightOffsetLeg, false, _ExistingLeg, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, CrossingStations, CrossingPrimaryStations,
                Math.Max(_dIntersectionRadius, _dMinimumRadius), _dIntersectionTransitioningDistance, ref _RightIntersectionStations);

            // When counts differ, UpdateRadiusAndTransitionalDistanceForIntersectionStations
            // copies nothing or only part, and its return value is not used here.
            if (_bKeepRadiusAndDistances)
            {
                if (PrevLeftIntersectionStations != null)
                {
                    UpdateRadiusAndTransitionalDistanceForIntersectionStations(PrevLeftIntersectionStations, ref _LeftIntersectionStations);
                }
                if (PrevRightIntersectionStations != null)
                {
                    UpdateRadiusAndTransitionalDistanceForIntersectionStations(PrevRightIntersectionStations, ref _RightIntersectionStations);
                }
            }

            // Left profiles are built first, against the right stations. The left result is passed
            // into the right call, and the centre call always gets true along with the finished
            // left stations. The method returns true only when both side calls return false.
            bool bLeftError = GetIntersectionProfiles(_LocateType, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, _LeftOffsetLeg,
                _dExistingAdjustSubgradeElev, _bIsFirstIntersectionFourWay, _RightIntersectionStations, ref _LeftIntersectionStations);
            bool bRightError = GetIntersectionProfiles(_LocateType, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, _RightOffsetLeg,
                _dExistingAdjustSubgradeElev, _bIsFirstIntersectionFourWay, bLeftError, _LeftIntersectionStations, ref _RightIntersectionStations);
            GetIntersectionProfiles(_LocateType, _LeftExistingOffsetLeg, _RightExistingOffsetLeg, _CurrentLeg,
                _dExistingAdjustSubgradeElev, _bIsFirstIntersectionFourWay, true, _LeftIntersectionStations, ref _CenterIntersectionStations);

            return !bLeftError && !bRightError;
        }

        /// <summary>
        /// Adds a station to the container of the nearest centre crossing wherever _Leg crosses one
        /// of the existing offset legs; the stations of each container end up in station order.
        /// </summary>
        private static void AddIntersectionStations(Eps_Leg _Leg, bool _bIsLeft, Eps_Leg _ExistingLeg,
            Eps_Leg _LeftExistingOffsetLeg, Eps_Leg _RightExistingOffsetLeg,
            List<double> _CrossingStations, List<double> _CrossingPrimaryStations,
            double _dRadius, double _dTransitioningDistance,
            ref List<IntersectionStationContainer> _IntersectionStations)
        {
            // Pass 0 uses the left existing offset leg (IsPrimaryLeft true) and pass 1 the right
            // one; a failed intersection skips only that side.
            for (int nSide = 0; nSide < 2; nSide++)
            {
                bool bIsPrimaryLeft = nSide == 0;
                Eps_Leg ExistingOffsetLeg = bIsPrimaryLeft ? _LeftExistingOffsetLeg : _RightExistingOffsetLeg;
                List<Eps_Point> Points = new List<Eps_Point>();
                int nCount = 0;
                if (RevitGeometry.eplGeoE_IntersectTwoLegLists(_Leg, ExistingOffsetLeg, ref Points, ref nCount, 1e-5) != 0)
                {
                    continue;
                }

                for (int i = 0; i < nCount; i++)
                {
                    double dStation = 0.0, dPrimaryStation = 0.0, dExistingStation = 0.0, dOffset = 0.0;
                    // A point must measure as on both _Leg and the existing offset leg; its
                    // station along the offset leg becomes PrimaryStation.
                    if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(Points[i], _Leg, ref dStation, ref dOffset) != StationOffsetOnLeg ||
                        RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(Points[i], ExistingOffsetLeg, ref dPrimaryStation, ref dOffset) != StationOffsetOnLeg)
                    {
                        continue;
                    }
                    // The station along the existing centre leg chooses the container: the
                    // crossing with the nearest primary station, with ties going to the lower
                    // index. For example, crossings at 50 and 130 and a point at 95 give index 1
                    // (35 versus 45). At least one crossing must exist, since nNearest starts at 0
                    // and indexes both lists.
                    RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(Points[i], _ExistingLeg, ref dExistingStation, ref dOffset);

                    int nNearest = 0;
                    for (int j = 1; j < _CrossingPrimaryStations.Count; j++)
                    {
                        if (Math.Abs(_CrossingPrimaryStations[j] - dExistingStation) < Math.Abs(_CrossingPrimaryStations[nNearest] - dExistingStation))
                        {
                            nNearest = j;
                        }
                    }

                    IntersectionStation Station = new IntersectionStation(dStation);
                    Station.IsLeft = _bIsLeft;
                    Station.IsPrimaryLeft = bIsPrimaryLeft;
                    Station.PrimaryStation = dPrimaryStation;
                    // The station is a starting intersection when it lies before that crossing's
                    // station along the current leg.
                    Station.StartingIntersection = dStation < _CrossingStations[nNearest];
                    Station.Radius = _dRadius;
                    Station.TransitioningDistance = _dTransitioningDistance;

                    List<IntersectionStation> Stations = _IntersectionStations[nNearest].IntersectionStations;
                    // Insertion keeps stations in ascending order, and a new station equal to an
                    // existing one goes in front of it; for example, 20 inserted into [10, 20, 30]
                    // lands at index 1.
                    int nInsert = 0;
                    while (nInsert < Stations.Count && Stations[nInsert].Station < dStation)
                    {
                        nInsert++;
                    }
                    Stations.Insert(nInsert, Station);
                }
            }
        }

        /// <summary>
        /// Builds the two existing offset legs at half of _dExistingOffset on side codes 1 and 2,
        /// so a width of 10.0 gives 5.0 each way. It then calls the main overload with radius and
        /// distances kept, the first intersection treated as four-way, and a minimum radius of 0.
        /// The intersection radius is therefore used as given unless it is negative.
        /// </summary>
        private static bool FindIntersectionStationAndProfiles(
            Eps_Leg _CurrentLeg,
            Eps_Leg _LeftOffsetLeg,
            Eps_Leg _RightOffsetLeg,
            Eps_Leg _ExistingOffsetLeg,
            double _dExistingOffset,
            double _dExistingAdjustSubgradeElev,
            double _dIntersectionRadius,
            double _dIntersectionTransitioningDistance,
            Autodesk.Revit.DB.Document _Document,
            TransactionContainer _TransactionContainer,
            IxnelixID _LocateType,
            ref List<IntersectionStationContainer> _LeftIntersectionStations,
            ref List<IntersectionStationContainer> _CenterIntersectionStations,
            ref List<IntersectionStationContainer> _RightIntersectionStations)
        {
            Eps_Leg _LeftExistingOffsetLeg = new Eps_Leg();
            RevitGeometry.OffsetLegList(_ExistingOffsetLeg,
                _dExistingOffset / 2.0,
                1,
                ref _LeftExistingOffsetLeg,
                true);

            Eps_Leg _RightExistingOffsetLeg = new Eps_Leg();
            RevitGeometry.OffsetLegList(_ExistingOffsetLeg,
                _dExistingOffset / 2.0,
                2,
                ref _RightExistingOffsetLeg,
                true);

            // The right existing offset leg comes before the left one because that is the main
            // overload's parameter order.
            return FindIntersectionStationAndProfiles(_CurrentLeg,
                _LeftOffsetLeg,
                _RightOffsetLeg,
                _ExistingOffsetLeg,
                _RightExistingOffsetLeg,
                _LeftExistingOffsetLeg,
                _dExistingOffset,
                _dExistingAdjustSubgradeElev,
                _dIntersectionRadius,
                _dIntersectionTransitioningDistance,
                true,
                true,
                0.0,
                _Document,
                _TransactionContainer,
                _LocateType,
                ref _LeftIntersectionStations,
                ref _CenterIntersectionStations,
                ref _RightIntersectionStations);
        }
    }
}
