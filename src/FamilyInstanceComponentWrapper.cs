/*
 * Groups the Revit curve elements and family instances of one chain of site component curves and
 * turns them into connected legs of lines and arcs. CreateOriginalOrProposedLeg reads each
 * container's location curve and breaks splines into lines and arcs. It starts the leg from the
 * segment marked as the first placement segment, then attaches the other pieces by insertion or,
 * failing that, at the closest gap. The leg then either keeps placement elevations or is draped
 * onto topography surfaces. Setting ProposedFamilySymbol lifts existing legs once by a depth read
 * from that symbol, so legs should be built before the setter runs. Parking lot breaklines take a
 * similar path into several chains, held in lists that must stay index-aligned with their
 * elements, instances and point intervals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using static DraviLix.EPShared;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// This class keeps a list of related ixnelix FamilyInstances and
    /// corresponding generic model elements.  The list always has
    /// one corresponding Leg.  The Leg is always used for proposing
    /// changes. It keeps track of all the information about ixnelix
    /// site component model lines and groups returned from several
    /// Revit methods.
    /// </summary>
    public class FamilyInstanceComponentWrapper
    {
        private string                              m_strChainID;
        /// <summary>
        /// Pairs of curve element and family instance. The constructors store the caller's list
        /// itself, and every container lookup below indexes into it.
        /// </summary>
        private List<FamilyInstanceComponentContainer>        m_FamilyContainerList;
        /// <summary>
        /// Model curves drawn from m_ProposedLeg by CreateNewProposedElementSet; null until the
        /// first such call, then cleared and refilled on each later call.
        /// </summary>
        private ElementSet                          m_ProposedElementSet;
        /// <summary>
        /// Breakline curve elements. Index i matches m_ParkingLotBreaklineFamilyInstanceList[i]
        /// only when both lists have the same count, which is exactly what the breakline methods
        /// test before using instances.
        /// </summary>
        private List<Element>                     m_ParkingLotBreaklineElementList;
        private List<FamilyInstance>                m_ParkingLotBreaklineFamilyInstanceList;
        /// <summary>
        /// Legs built by CreateOriginalOrProposedLeg and shifted by ApplyFormDepthToLegs;
        /// InstanceLeg reads the proposed leg first and falls back to the original one.
        /// </summary>
        private Eps_Leg                             m_ProposedLeg;
        private Eps_Leg                             m_OriginalLeg;
        /// <summary>
        /// Sort key for FamilyInstanceComponentWrapperComparer, which orders wrappers by ascending
        /// value and puts null wrappers after non-null ones.
        /// </summary>
        private int                                 m_nDrawOrder;
        private FamilySymbol                        m_ProposedFamilySymbol;
        private FamilySymbol                        m_IntersectionFamilySymbol;
        /// <summary>
        /// Filled by the ProposedFamilySymbol setter from the first value assigned while this field
        /// is still null; this class has no other writer for it.
        /// </summary>
        private FamilySymbol                        m_OriginalFamilySymbol;
        private List<FamilyInstance>                m_IntersectionFamilyInstanceList;
        private TopographySurfaceContainer          m_ParkingLotTopographySurface;
        /// <summary>
        /// Breakline chains, one head Eps_Leg per chain. CreateParkingLotBreaklineLegs appends to
        /// this list and never clears it.
        /// </summary>
        private List<Eps_Leg>                       m_ParkingLotBreaklineList;
        private FamilyInstance                      m_PrimarySiteComponentMass;
        private FamilyInstance                      m_AdditionalSiteComponentMass;
        private DirectShape                         m_PrimarySiteComponentDirectShape;
        private DirectShape                         m_AdditionalSiteComponentDirectShape;
        /// <summary>
        /// Guards ApplyFormDepthToLegs so the depth offset is added at most once; it is also set
        /// when the legs were built from placement elevations, which already carry final heights.
        /// </summary>
        private bool                                m_bFormDepthApplied;
        private bool                                m_bRedrawForm;
        /// <summary>
        /// Line subcategory cached on the first CreateNewProposedElementSet call and reused for
        /// every later call.
        /// </summary>
        private Category                            m_MassLineSubCategory;
        /// <summary>
        /// Set during construction by SetCurrentIxnelixId; it decides which depth parameter
        /// ApplyFormDepthToLegs reads and which line subcategory the proposed curves use.
        /// </summary>
        private IxnelixID                          m_CurrentIxnelixId;
        /// <summary>
        /// One value per breakline element that had an instance carrying the interval parameter, so
        /// it can be shorter than the element list; removals only trim it when the counts are
        /// equal.
        /// </summary>
        private List<double>                        m_ParkingLotBreaklineLinearPointIntervals;
        private List<IntersectionStationContainer>  m_LeftIntersectionStations;
        private List<IntersectionStationContainer>  m_RightIntersectionStations;
        private List<IntersectionStationContainer>  m_CenterIntersectionStations;
        private List<IntersectionContainer>         m_IntersectionContainerList;
        /// <summary>
        /// Same field setup as the three-argument constructor, with the draw order left at 0.
        /// </summary>
        public FamilyInstanceComponentWrapper(string _strChainID, List<FamilyInstanceComponentContainer> _FamilyContainerList)
        {
            m_strChainID = _strChainID;
            m_FamilyContainerList = _FamilyContainerList;
            m_ProposedElementSet = null;
            m_ProposedLeg = null;
            m_OriginalLeg = null;
            m_nDrawOrder = 0;
            m_ProposedFamilySymbol = null;
            m_OriginalFamilySymbol = null;
            m_IntersectionFamilySymbol = null;
            m_IntersectionFamilyInstanceList = new List<FamilyInstance>();
            m_ParkingLotTopographySurface = null;
            m_ParkingLotBreaklineList = new List<Eps_Leg>();
            m_ParkingLotBreaklineElementList = new List<Element>();
            m_ParkingLotBreaklineFamilyInstanceList = new List<FamilyInstance>();
            m_PrimarySiteComponentMass = null;
            m_AdditionalSiteComponentMass = null;
            m_PrimarySiteComponentDirectShape = null;
            m_AdditionalSiteComponentDirectShape = null;
            m_bFormDepthApplied = false;
            m_bRedrawForm = false;
            m_MassLineSubCategory = null;
            m_ParkingLotBreaklineLinearPointIntervals = new List<double>();
            m_LeftIntersectionStations = new List<IntersectionStationContainer>();
            m_RightIntersectionStations = new List<IntersectionStationContainer>();
            m_CenterIntersectionStations = new List<IntersectionStationContainer>();
            m_IntersectionContainerList = new List<IntersectionContainer>();
            // Must stay after the list assignment, because the component type is read from the
            // first container's family instance through GetFirstExistingFamilyInstance.
            SetCurrentIxnelixId();
        }
        /// <summary>
        /// Same setup as the two-argument constructor, but with an explicit draw order for sorting.
        /// </summary>
        public FamilyInstanceComponentWrapper(string _strChainID, List<FamilyInstanceComponentContainer> _FamilyContainerList, int _nDrawOrder)
        {
            m_strChainID = _strChainID;
            m_FamilyContainerList = _FamilyContainerList;
            m_ProposedElementSet = null;
            m_ProposedLeg = null;
            m_OriginalLeg = null;
            m_nDrawOrder = _nDrawOrder;
            m_ProposedFamilySymbol = null;
            m_OriginalFamilySymbol = null;
            m_IntersectionFamilySymbol = null;
            m_IntersectionFamilyInstanceList = new List<FamilyInstance>();
            m_ParkingLotTopographySurface = null;
            m_ParkingLotBreaklineList = new List<Eps_Leg>();
            m_ParkingLotBreaklineElementList = new List<Element>();
            m_ParkingLotBreaklineFamilyInstanceList = new List<FamilyInstance>();
            m_PrimarySiteComponentMass = null;
            m_AdditionalSiteComponentMass = null;
            m_PrimarySiteComponentDirectShape = null;
            m_AdditionalSiteComponentDirectShape = null;
            m_bFormDepthApplied = false;
            m_bRedrawForm = false;
            m_MassLineSubCategory = null;
            m_ParkingLotBreaklineLinearPointIntervals = new List<double>();
            m_LeftIntersectionStations = new List<IntersectionStationContainer>();
            m_RightIntersectionStations = new List<IntersectionStationContainer>();
            m_CenterIntersectionStations = new List<IntersectionStationContainer>();
            m_IntersectionContainerList = new List<IntersectionContainer>();
            SetCurrentIxnelixId();
        }
        /// <summary>
        /// Wraps the single surface in a list and builds the original leg with no phase.
        /// </summary>
        public void CreateOriginalLeg(TopographySurfaceContainer _Surface)
        {
            List<TopographySurfaceContainer> SurfaceList = new List<TopographySurfaceContainer>();
            SurfaceList.Add(_Surface);
            CreateOriginalOrProposedLeg(SurfaceList, null, true);
        }
        public void CreateOriginalLeg(List<TopographySurfaceContainer> _SurfaceList)
        {
            CreateOriginalOrProposedLeg(_SurfaceList, null, true);
        }
        public void CreateOriginalLeg(List<TopographySurfaceContainer> _SurfaceList, Phase _CurPhase)
        {
            CreateOriginalOrProposedLeg(_SurfaceList, _CurPhase, true);
        }
        /// <summary>
        /// Builds one connected leg from every container's location curve and stores it as the
        /// original leg or the proposed leg, as the flag says. When no piece reaches the head
        /// chain, the stored leg is left unchanged.
        /// </summary>
        public void CreateOriginalOrProposedLeg(List<TopographySurfaceContainer> _SurfaceList, Phase _CurPhase, bool _bIsOriginalLeg)
        {
            // Pieces not yet attached to the leg. The scan below fills these lists, and the merge
            // loop empties them.
            List<Eps_Line> l_BuildingPad = new List<Eps_Line>();
            List<Eps_Arc> l_BuildingPadArc = new List<Eps_Arc>();

            // Head of the leg being assembled. It is passed by ref because the insert and combine
            // helpers can replace the head.
            Eps_Leg l_firstAnchorPointSegment = null;
            Eps_Leg l_ModelCurveLeg = null;
            Eps_Leg l_ModelCurveLegTemp = null;
            
            Element CurModelCurve = null;
            FamilyInstance curFamilyInstance = null;

            Parameter curParameter = null;

            // True only while the container being scanned is the marked first placement segment;
            // it is reset at the end of each container.
            bool bModelCurveIsFirstPlacementSegment = false;
            // Latched once a first placement segment is found, so later containers skip that test;
            // the merge inserts also receive it.
            bool bFirstPlacementSegmentDataExists = false;
            
            // Starts true and is latched false once any container lacks an element, a location
            // curve, a supported curve type, an instance with the placement flag set to 1, or
            // either elevation. It therefore ends true only when every container supplied both
            // elevations, and also when the list is empty.
            bool bUseBeginningAndEndingElevationForThisFamilyInstance = true;
            bool bElevationForThisModelCurveStartIsSet = false;
            bool bElevationForThisModelCurveEndIsSet = false;
            double ElevationForThisModelCurveStart = 0;
            double ElevationForThisModelCurveEnd = 0;

            // set up pad's and polylines for use in compute
            for (int i = 0; i < m_FamilyContainerList.Count; i++)
            {
                CurModelCurve = (Element) m_FamilyContainerList[i].Element;

                if (null != CurModelCurve)
                {
                    Autodesk.Revit.DB.LocationCurve CurveLocation = CurModelCurve.Location as Autodesk.Revit.DB.LocationCurve;
                    if (null != CurveLocation)
                    {
                        Autodesk.Revit.DB.Curve CurCurve = CurveLocation.Curve; // elements created through a family will not have this
                        if (null != CurCurve)
                        {
                            // Only the first container whose instance has the first-placement
                            // parameter equal to 1, and whose stored unique id matches its own
                            // element's UniqueId ignoring case, becomes the start of the leg.
                            if (!bFirstPlacementSegmentDataExists && (null != m_FamilyContainerList[i].FamilyInstance))
                            {
                                curParameter = m_FamilyContainerList[i].FamilyInstance.LookupParameter(RevitParameters.IsFirstPlacementSegmentGenericFamilyParameter);
                                if ((null != curParameter) && (1 == curParameter.AsInteger()))
                                {
                                    curParameter = m_FamilyContainerList[i].FamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                                    if ((null != curParameter) && (0 == String.Compare(curParameter.AsString(), CurModelCurve.UniqueId, true)))
                                    {
                                        bModelCurveIsFirstPlacementSegment = true;
                                        bFirstPlacementSegmentDataExists = true;
                                    }
                                }
                            }

                            // Elevations are read only while the latch is still true. Once it is
                            // false, curFamilyInstance and the two elevation values keep whatever
                            // was last assigned to them.
                            if (bUseBeginningAndEndingElevationForThisFamilyInstance)
                            {
                                bElevationForThisModelCurveStartIsSet = false;
                                bElevationForThisModelCurveEndIsSet = false;
                                curFamilyInstance = m_FamilyContainerList[i].FamilyInstance;
                                if (null != curFamilyInstance)
                                {
                                    curParameter = curFamilyInstance.LookupParameter(RevitParameters.UsePlacementElevationsFamilyParameter);
                                    if ((null != curParameter) && (1 == curParameter.AsInteger()))
                                    {
                                        curParameter = curFamilyInstance.LookupParameter(RevitParameters.BeginningElevationFamilyParameter);
                                        if (null != curParameter)
                                        {
                                            ElevationForThisModelCurveStart = curParameter.AsDouble();
                                            bElevationForThisModelCurveStartIsSet = true;
                                        }
                                        curParameter = curFamilyInstance.LookupParameter(RevitParameters.EndingElevationFamilyParameter);
                                        if (null != curParameter)
                                        {
                                            ElevationForThisModelCurveEnd = curParameter.AsDouble();
                                            bElevationForThisModelCurveEndIsSet = true;
                                        }
                                    }
                                }
                                // A null instance, a use-placement flag other than 1, or a missing
                                // elevation parameter all clear the latch for the rest of the
                                // loop.
                                if (!bElevationForThisModelCurveStartIsSet || !bElevationForThisModelCurveEndIsSet)
                                {
                                    bUseBeginningAndEndingElevationForThisFamilyInstance = false;
                                }
                            }

                            // do arc's and lines first, so that we can start with a building pad
                            if (CurCurve is Autodesk.Revit.DB.Arc)
                            {
                                // Whenever an instance was read, the arc takes the start and end
                                // elevations and its radius point sits midway between them; for a
                                // start of 10 and an end of 14, the radius point gets z 12.
                                Autodesk.Revit.DB.Arc CurArc = (Autodesk.Revit.DB.Arc)CurCurve;
                                Eps_Arc TmpArc = new Eps_Arc(CurArc);
                                if (null != curFamilyInstance)
                                {
                                    TmpArc.StartPnt.z = ElevationForThisModelCurveStart;
                                    TmpArc.EndPnt.z = ElevationForThisModelCurveEnd;
                                    TmpArc.RadiusPnt.z = (TmpArc.StartPnt.z + TmpArc.EndPnt.z) / 2.0;
                                }
                                // The first placement piece goes straight into the head chain;
                                // every other arc waits in the pad list for the merge loop.
                                if (bModelCurveIsFirstPlacementSegment)
                                {
                                    Eps_Leg.InsertArcLegSegment(ref l_firstAnchorPointSegment, TmpArc);
                                }
                                else
                                {
                                    l_BuildingPadArc.Add(TmpArc);
                                }
                            }
                            else if (CurCurve is Autodesk.Revit.DB.Line)
                            {
                                Autodesk.Revit.DB.Line CurLine = (Autodesk.Revit.DB.Line)CurCurve;
                                Eps_Line TmpLine = new Eps_Line(CurLine);
                                // Lines take the same start and end elevations as arcs, but have
                                // no radius point.
                                if (null != curFamilyInstance)
                                {
                                    TmpLine.StartPnt.z = ElevationForThisModelCurveStart;
                                    TmpLine.EndPnt.z = ElevationForThisModelCurveEnd;
                                }
                                if (bModelCurveIsFirstPlacementSegment)
                                {
                                    Eps_Leg.InsertLineLegSegment(ref l_firstAnchorPointSegment, TmpLine);
                                }
                                else
                                {
                                    l_BuildingPad.Add(TmpLine);
                                }
                            }
                            else if ((CurCurve is Ellipse) ||
                                     (CurCurve is NurbSpline) ||
                                     (CurCurve is HermiteSpline))
                            {
                                // Ellipses, NURBS and Hermite splines are broken into a linked
                                // chain of lines and arcs, and the instance's elevation range is
                                // spread over that chain in proportion to each piece's length.
                                l_ModelCurveLeg = RevitGeometry.GetLegFromSpline(CurModelCurve, (Autodesk.Revit.DB.Curve)CurCurve, false);
                                double dTotalLen = 0.0;
                                double dCurLen = 0.0;
                                double dTotalElevAvail = 0.0;
                                double zSpanPerDist = 0.0;
                                double zSpan = 0.0;
                                double curZElev = 0;
                                if (null != curFamilyInstance)
                                {
                                    // Rise per unit length. With a start of 100, an end of 110 and
                                    // a chain 50 long, zSpanPerDist is 0.2, so a piece 20 long
                                    // climbs from 100 to 104 and the next piece starts at 104.
                                    dTotalElevAvail = ElevationForThisModelCurveEnd - ElevationForThisModelCurveStart;
                                    dTotalLen = RevitGeometry.eplGeoE_CalcLegListLength(l_ModelCurveLeg);
                                    zSpanPerDist = dTotalElevAvail/dTotalLen;
                                    curZElev = ElevationForThisModelCurveStart;
                                }
                                // Each piece's end elevation becomes the next piece's start, so
                                // the pieces join without steps.
                                l_ModelCurveLegTemp = l_ModelCurveLeg;
                                while (null != l_ModelCurveLegTemp)
                                {
                                    if (null != l_ModelCurveLegTemp.Line)
                                    {
                                        // build a new Eps_Line for the leg
                                        Eps_Line TmpLine = new Eps_Line(l_ModelCurveLegTemp.Line);
                                        if (null != curFamilyInstance)
                                        {
                                            // Lines use the horizontal distance between their
                                            // endpoints, so the rise follows plan length rather
                                            // than sloped length.
                                            EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(TmpLine.StartPnt, TmpLine.EndPnt, ref dCurLen);
                                            zSpan = zSpanPerDist * dCurLen;
                                            TmpLine.StartPnt.z = curZElev;
                                            curZElev += zSpan;
                                            TmpLine.EndPnt.z = curZElev;
                                        }
                                        // Spline pieces follow the same rule as single curves:
                                        // into the head chain for the first placement segment,
                                        // into the pad lists otherwise.
                                        if (bModelCurveIsFirstPlacementSegment)
                                        {
                                            Eps_Leg.InsertLineLegSegment(ref l_firstAnchorPointSegment, TmpLine);
                                        }
                                        else
                                        {
                                            l_BuildingPad.Add(new Eps_Line(TmpLine));
                                        }
                                    }
                                    else if (null != l_ModelCurveLegTemp.Arc)
                                    {
                                        // build a new Eps_Arc for the leg
                                        Eps_Arc TmpArc = new Eps_Arc(l_ModelCurveLegTemp.Arc);
                                        if (null != curFamilyInstance)
                                        {
                                            // Arcs use the arc length from radius and delta angle;
                                            // the radius point again takes the midpoint elevation.
                                            dCurLen = EPShared.eplGeoE_SolveArcLenByRadiusAndDelta(TmpArc.Radius, TmpArc.Delta);
                                            zSpan = zSpanPerDist * dCurLen;
                                            TmpArc.StartPnt.z = curZElev;
                                            curZElev += zSpan;
                                            TmpArc.EndPnt.z = curZElev;
                                            TmpArc.RadiusPnt.z = (TmpArc.StartPnt.z + TmpArc.EndPnt.z) / 2.0;
                                        }
                                        if (bModelCurveIsFirstPlacementSegment)
                                        {
                                            Eps_Leg.InsertArcLegSegment(ref l_firstAnchorPointSegment, TmpArc);
                                        }
                                        else
                                        {
                                            l_BuildingPadArc.Add(new Eps_Arc(TmpArc));
                                        }
                                    }

                                    l_ModelCurveLegTemp = l_ModelCurveLegTemp.Next;
                                } // while

                            } // splines
                            else
                            {
                                // Other curve kinds add no piece and clear the elevation latch.
                                bUseBeginningAndEndingElevationForThisFamilyInstance = false;
                            }
                            // Only the container just scanned could be the first placement
                            // segment, so the marker is cleared before the next container.
                            bModelCurveIsFirstPlacementSegment = false;
                        }
                        else
                        {
                            // A container with no curve adds nothing and clears the elevation
                            // latch, and so do the branches below for no LocationCurve and no
                            // element.
                            bUseBeginningAndEndingElevationForThisFamilyInstance = false;
                        }
                    }
                    else
                    {
                        bUseBeginningAndEndingElevationForThisFamilyInstance = false;
                    }
                }
                else
                {
                    bUseBeginningAndEndingElevationForThisFamilyInstance = false;
                }
            } // for

            // merge pads and polylines together
            int nCurserOnLine, nCurserOnArc;
            // Closest-gap search state: the two cursors hold the index of the nearest loose line
            // or arc, and dTmpDist2 holds the best distance found so far.
            double dTmpDist, dTmpDist2;
            bool bLegChanged;
            nCurserOnLine = -1;
            nCurserOnArc = -1;
            dTmpDist = Double.MaxValue;
            dTmpDist2 = Double.MaxValue;
            bLegChanged = false;
            // Each pass first tries to insert every loose piece into the leg. Only when a whole
            // pass inserts nothing does it join the single closest piece across a gap, so each
            // pass without an insert removes at most one piece.
            while (l_BuildingPad.Count > 0 || l_BuildingPadArc.Count > 0)
            {
                // Walks backward so that RemoveAt does not shift the indexes still to be visited.
                for (int i = l_BuildingPad.Count - 1; i >= 0; i--)
                {
                    Eps_Line l_CurlLine = l_BuildingPad[i];
                    if (Eps_Leg.InsertLineLegSegment(ref l_firstAnchorPointSegment, l_CurlLine, bFirstPlacementSegmentDataExists))
                    {
                        l_BuildingPad.RemoveAt(i); // it's no longer there
                        // A successful insert can make other pieces attachable, so the outer loop
                        // repeats the insert pass before it tries any gap join.
                        bLegChanged = true;
                    }
                }

                for (int i = l_BuildingPadArc.Count - 1; i >= 0; i--)
                {
                    Eps_Arc l_CurArc = l_BuildingPadArc[i];
                    if (Eps_Leg.InsertArcLegSegment(ref l_firstAnchorPointSegment, l_CurArc, bFirstPlacementSegmentDataExists))
                    {
                        l_BuildingPadArc.RemoveAt(i); // it's no longer there
                        bLegChanged = true;
                    }
                }

                if (!bLegChanged)
                {
                    for (int i = l_BuildingPad.Count - 1; i >= 0; i--)
                    {
                        l_ModelCurveLeg = new Eps_Leg();
                        l_ModelCurveLeg.Line = l_BuildingPad[i];
                        dTmpDist = Eps_Leg.FindMinimumDistanceBetweenLegs(l_firstAnchorPointSegment, l_ModelCurveLeg);
                        // Strict less-than keeps the first piece found at the best distance. Lines
                        // are scanned before arcs, so a line wins a tie with an arc.
                        if (dTmpDist < dTmpDist2)
                        {
                            dTmpDist2 = dTmpDist;
                            nCurserOnLine = i;
                        }
                    }

                    for (int i = l_BuildingPadArc.Count - 1; i >= 0; i--)
                    {
                        l_ModelCurveLeg = new Eps_Leg();
                        l_ModelCurveLeg.Arc = l_BuildingPadArc[i];
                        dTmpDist = Eps_Leg.FindMinimumDistanceBetweenLegs(l_firstAnchorPointSegment, l_ModelCurveLeg);
                        if (dTmpDist < dTmpDist2)
                        {
                            dTmpDist2 = dTmpDist;
                            nCurserOnArc = i;
                            // An arc closer than the best line clears the line cursor, so at most
                            // one cursor is set when the joins below run.
                            nCurserOnLine = -1;
                        }
                    } // for

                    // gap needs to be cleaned up
                    if (nCurserOnLine >= 0)
                    {
                        l_ModelCurveLeg = new Eps_Leg();
                        l_ModelCurveLeg.Line = l_BuildingPad[nCurserOnLine];
                        // Wraps the nearest line as a one-segment leg, joins it to the head at the
                        // shortest gap, and removes it from the pool.
                        Eps_Leg.CombineLegListsAtShortestGaps(ref l_firstAnchorPointSegment, l_ModelCurveLeg);
                        l_BuildingPad.RemoveAt(nCurserOnLine);
                        nCurserOnLine = -1;
                    }
                    else if (nCurserOnArc >= 0)
                    {
                        l_ModelCurveLeg = new Eps_Leg();
                        l_ModelCurveLeg.Arc = l_BuildingPadArc[nCurserOnArc];
                        // Same gap join for the nearest arc.
                        Eps_Leg.CombineLegListsAtShortestGaps(ref l_firstAnchorPointSegment, l_ModelCurveLeg);
                        l_BuildingPadArc.RemoveAt(nCurserOnArc);
                        nCurserOnArc = -1;
                    }

                    // Resets both distances so the next gap search starts fresh.
                    dTmpDist = Double.MaxValue;
                    dTmpDist2 = Double.MaxValue;
                }
                else
                {
                    // Clears the change flag so the next pass can tell whether anything more was
                    // inserted.
                    bLegChanged = false;
                }
            } //while

            if (null != l_firstAnchorPointSegment)
            {
                // When every container supplied placement elevations, the leg already carries its
                // final heights. The form depth is marked as applied so that ApplyFormDepthToLegs
                // will not shift it.
                m_bFormDepthApplied = m_bFormDepthApplied || bUseBeginningAndEndingElevationForThisFamilyInstance;
                if (!bUseBeginningAndEndingElevationForThisFamilyInstance)
                {
                    // Without placement elevations, the chain is handed to TopographySurfaceLeg
                    // with the surfaces and phase, and that result is stored.
                    if (_bIsOriginalLeg)
                    {
                        m_OriginalLeg = l_firstAnchorPointSegment.TopographySurfaceLeg(_SurfaceList, _CurPhase);
                    }
                    else
                    {
                        m_ProposedLeg = l_firstAnchorPointSegment.TopographySurfaceLeg(_SurfaceList, _CurPhase);
                    }
                }
                else
                {
                    if (_bIsOriginalLeg)
                    {
                        // Legs built from placement elevations are stored as a CopyLeg of the
                        // assembled chain.
                        m_OriginalLeg = Eps_Leg.CopyLeg(l_firstAnchorPointSegment);
                    }
                    else
                    {
                        m_ProposedLeg = Eps_Leg.CopyLeg(l_firstAnchorPointSegment);
                    }
                }
            }
        }
        /// <summary>
        /// Wraps the single surface in a list and builds the proposed leg with no phase.
        /// </summary>
        public void CreateProposedLeg(TopographySurfaceContainer _Surface)
        {
            List<TopographySurfaceContainer> SurfaceList = new List<TopographySurfaceContainer>();
            SurfaceList.Add(_Surface);
            CreateOriginalOrProposedLeg(SurfaceList, null, false);
        }
        public void CreateProposedLeg(List<TopographySurfaceContainer> _SurfaceList)
        {
            CreateOriginalOrProposedLeg(_SurfaceList, null, false);
        }
        public void CreateProposedLeg(List<TopographySurfaceContainer> _SurfaceList, Phase _CurPhase)
        {
            CreateOriginalOrProposedLeg(_SurfaceList, _CurPhase, false);
        }
        /// <summary>
        /// Reads the component type from the first container's family instance and stores it as the
        /// matching IxnelixID. The parameter must equal the enum's integer value padded to three
        /// digits: for example, 7 matches "007", case-insensitively.
        /// </summary>
        private void SetCurrentIxnelixId()
        {
            // When the first container has no instance, m_CurrentIxnelixId keeps its default, the
            // enum value 0.
            Parameter TypeParameter = null;
            FamilyInstance CurFamilyInstance = GetFirstExistingFamilyInstance();
            if (null != CurFamilyInstance)
            {
                // SoftTerrain is the fallback whenever an instance exists but its type text is
                // missing or matches no enum value.
                m_CurrentIxnelixId = IxnelixID.SoftTerrain;
                TypeParameter = CurFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
                if (null != TypeParameter)
                {
                    foreach (IxnelixID CurrentIxnelixTmp in Enum.GetValues(typeof(IxnelixID)))
                    {
                        // String.Compare orders a null string before any other string, so a
                        // parameter with no string value matches nothing and the fallback stays.
                        if (0 == String.Compare(TypeParameter.AsString(), ((int)CurrentIxnelixTmp).ToString("000"), true))
                        {
                            m_CurrentIxnelixId = (IxnelixID)Enum.ToObject(typeof(IxnelixID), (int)CurrentIxnelixTmp);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises both legs by a depth read from the proposed family symbol, chosen by component
        /// type, at most once per wrapper. With no symbol or no leg yet, it returns without setting
        /// the guard, so a later symbol assignment can still apply the depth; building legs alone
        /// never triggers it.
        /// </summary>
        private void ApplyFormDepthToLegs()
        {
            if (!m_bFormDepthApplied)
            {
                if (null != m_ProposedFamilySymbol)
                {
                    if ((null != m_ProposedLeg) || (null != m_OriginalLeg))
                    {
                        Parameter curParameter = null;
                        double curZOffset = 0;

                        // check on the type of element
                        curParameter = null;
                        // Only sidewalk, retaining wall, street and curb read a depth parameter;
                        // any other component type keeps an offset of 0.
                        switch (m_CurrentIxnelixId)
                        {
                            case IxnelixID.Sidewalk: // sidewalk
                                curParameter = m_ProposedFamilySymbol.LookupParameter(RevitParameters.SideWalkPavementDepthParameter);
                                if (null != curParameter)
                                {
                                    curZOffset = curParameter.AsDouble();
                                }
                                break;
                            case IxnelixID.RetainingWall: // retaining wall
                                curParameter = m_ProposedFamilySymbol.LookupParameter(RevitParameters.RetainingWallHeightParameter);
                                if (null != curParameter)
                                {
                                    curZOffset = curParameter.AsDouble();
                                }
                                break;
                            case IxnelixID.Street: // street
                                curParameter = m_ProposedFamilySymbol.LookupParameter(RevitParameters.StreetPavementDepthParameter);
                                if (null != curParameter)
                                {
                                    curZOffset = curParameter.AsDouble();
                                }
                                break;
                            case IxnelixID.Curb: // curb
                                curParameter = m_ProposedFamilySymbol.LookupParameter(RevitParameters.CurbGutterHeightParameter);
                                if (null != curParameter)
                                {
                                    curZOffset = curParameter.AsDouble();
                                }
                                break;
                        }
                        // A zero offset moves nothing. With a sidewalk depth of 0.5 in Revit
                        // internal units, every point of both legs rises by 0.5 in z, and
                        // MoveLeg's result replaces each leg.
                        if (!RevitDefines.EQ(curZOffset, 0))
                        {
                            if (null != m_OriginalLeg)
                            {
                                m_OriginalLeg = m_OriginalLeg.MoveLeg(0, 0, curZOffset);
                            }
                            if (null != m_ProposedLeg)
                            {
                                m_ProposedLeg = m_ProposedLeg.MoveLeg(0, 0, curZOffset);
                            }
                        }

                        // Set even when the offset was zero or the parameter was missing, so
                        // reassigning the symbol never adds the depth a second time.
                        m_bFormDepthApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of the first container whose family instance UniqueId matches,
        /// ignoring case, and skips containers without an instance. It returns -1 for a null or
        /// empty list or when nothing matches.
        /// </summary>
        public int IndexOfFamilyInstanceUniqueID(string _strUniqueID)
        {
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    FamilyInstance CurFamilyInstance = null;
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        CurFamilyInstance = m_FamilyContainerList[i].FamilyInstance;
                        if (null != CurFamilyInstance)
                        {
                            if (0 == String.Compare(CurFamilyInstance.UniqueId, _strUniqueID, true))
                            {
                                return i;
                            }
                        }
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Matches on the container's element id, not the instance id. Each container's Element is
        /// read without a null check.
        /// </summary>
        public int IndexOfOriginalElementID(ElementId _ContainerID)
        {
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        if (_ContainerID == m_FamilyContainerList[i].Element.Id)
                        {
                            return i;
                        }
                    }  
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the position of the matching curve in the ElementSet's enumeration order, or -1
        /// when the set was never created or holds no match.
        /// </summary>
        public int IndexOfProposedElementID(ElementId _ElementId)
        {
            int nCounter = 0;
            if (null != m_ProposedElementSet)
            {
                foreach (Element element in m_ProposedElementSet)
                {
                    if (element.Id == _ElementId)
                    {
                        return nCounter;
                    }
                    else
                    {
                        nCounter++;
                    }
                }
            }
            return -1;
        }
        public int IndexOfFamilyInstanceID(ElementId _ElementId)
        {
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        // Containers with no family instance are skipped.
                        if ((null != m_FamilyContainerList[i].FamilyInstance) && (_ElementId == m_FamilyContainerList[i].FamilyInstance.Id))
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }
        /// <summary>
        /// Looks up by element id and returns the paired instance, which can be null even when the
        /// element is found.
        /// </summary>
        public FamilyInstance FindFamilyInstance(ElementId _FindElementId)
        {
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        if (_FindElementId == m_FamilyContainerList[i].Element.Id)
                        {
                            return m_FamilyContainerList[i].FamilyInstance;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// ElementId(-1) acts as a wildcard in the overload below, so this returns the first
        /// container's element. The result is null when the list is null or empty, or when that
        /// element is null.
        /// </summary>
        public Element GetFirstExistingElement()
        {
            ElementId CriteriaElementId = new ElementId(-1);
            return GetFirstExistingElement(CriteriaElementId);
        }
        public Element GetFirstExistingElement(ElementId _FindElementId)
        {
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        // An id of -1 matches the first container at once; any other id returns
                        // the first container whose element id equals it.
                        if ((-1 == _FindElementId.IntegerValue) || (_FindElementId == m_FamilyContainerList[i].Element.Id))
                        {
                            return m_FamilyContainerList[i].Element;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Same wildcard as GetFirstExistingElement, but returns the first container's family
        /// instance, which may be null.
        /// </summary>
        public FamilyInstance GetFirstExistingFamilyInstance()
        {
            ElementId CriteriaElementId = new ElementId(-1);
            return GetFirstExistingFamilyInstance(CriteriaElementId);
        }
        public FamilyInstance GetFirstExistingFamilyInstance(ElementId _FindElementId)
        {
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        // Matching is on the element id, and the paired instance is returned.
                        if ((-1 == _FindElementId.IntegerValue) || (_FindElementId == m_FamilyContainerList[i].Element.Id))
                        {
                            return m_FamilyContainerList[i].FamilyInstance;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Like GetFirstExistingElement with an id, but without the -1 wildcard.
        /// </summary>
        public Element FindElement(ElementId _FindElementId)
        {
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        if (_FindElementId == m_FamilyContainerList[i].Element.Id)
                        {
                            return m_FamilyContainerList[i].Element;
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Builds a fresh set of every container's element on each call.
        /// </summary>
        public ElementSet GetOriginalElementSet()
        {
            ElementSet l_OriginalElementSet = new ElementSet();
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        l_OriginalElementSet.Insert(m_FamilyContainerList[i].Element);
                    }
                }
            }  
          return l_OriginalElementSet;
        }
        /// <summary>
        /// Builds a fresh set of every container's family instance on each call.
        /// </summary>
        public ElementSet GetFamilyInstanceElementSet()
        {
            ElementSet l_FamilyInstanceElementSet = new ElementSet();
            if (null != m_FamilyContainerList)
            {
                if (0 < m_FamilyContainerList.Count)
                {
                    for (int i = 0; i < m_FamilyContainerList.Count; i++)
                    {
                        l_FamilyInstanceElementSet.Insert(m_FamilyContainerList[i].FamilyInstance);
                    }
                }
            }
            return l_FamilyInstanceElementSet;
        }
        /// <summary>
        /// Replaces the contents of m_ProposedElementSet with model curves drawn from
        /// m_ProposedLeg. This overload opens no transaction, so the caller must already have one
        /// open, as Revit requires for document changes.
        /// </summary>
        public void CreateNewProposedElementSet(Document _Document)
        {
            if (null == m_MassLineSubCategory)
            {
                m_MassLineSubCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, m_CurrentIxnelixId);
            }
            if (null == m_ProposedElementSet)
            {
                m_ProposedElementSet = new ElementSet();
            }
            else
            {
               m_ProposedElementSet.Clear();
            }
            SketchPlane CurSketchPane = null;
            // The first container's element supplies the sketch plane when it is a CurveElement,
            // so the new curves share the plane of the original curves; otherwise the two-argument
            // helper is used.
            Element CurElement = GetFirstExistingElement();
            if (null != CurElement)
            {
                CurveElement CurReferenceCurveElement = CurElement as CurveElement;
                if (null != CurReferenceCurveElement)
                {
                    CurSketchPane = CurReferenceCurveElement.SketchPlane;
                }
            }

            ModelCurveArray NewModelCurves;
            NewModelCurves = null;
            if (null != CurSketchPane)
            {
                NewModelCurves = RevitUtility.NewModelCurveArray(_Document, m_ProposedLeg, CurSketchPane, true);
            }
            else
            {
                NewModelCurves = RevitUtility.NewModelCurveArray(_Document, m_ProposedLeg);
            }
            // Each new curve gets the projection graphics style of the component's line
            // subcategory when one was found, then joins the set.
            foreach (ModelCurve NewModelCurve in NewModelCurves)
            {
                if (null != m_MassLineSubCategory)
                {
                    NewModelCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                }
                m_ProposedElementSet.Insert(NewModelCurve);
            }
        }
        /// <summary>
        /// Same as the overload above, but brackets curve creation with the given
        /// TransactionContainer.
        /// </summary>
        public void CreateNewProposedElementSet(Document _Document, TransactionContainer _TransactionContainer)
        {
            if (null == m_MassLineSubCategory)
            {
                m_MassLineSubCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, m_CurrentIxnelixId);
            }
            if (null == m_ProposedElementSet)
            {
                m_ProposedElementSet = new ElementSet();
            }
            else
            {
                m_ProposedElementSet.Clear();
            }
            SketchPlane CurSketchPane = null;
            Element CurElement = GetFirstExistingElement();
            if (null != CurElement)
            {
                CurveElement CurReferenceCurveElement = CurElement as CurveElement;
                if (null != CurReferenceCurveElement)
                {
                    CurSketchPane = CurReferenceCurveElement.SketchPlane;
                }
            }
            // Only the NewModelCurveArray call sits between BeginTransaction and EndTransaction;
            // the style assignment and set filling come after EndTransaction.
            _TransactionContainer.BeginTransaction();
            ModelCurveArray NewModelCurves;
            NewModelCurves = null;
            if (null != CurSketchPane)
            {
                NewModelCurves = RevitUtility.NewModelCurveArray(_Document, m_ProposedLeg, CurSketchPane, true);
            }
            else
            {
                NewModelCurves = RevitUtility.NewModelCurveArray(_Document, m_ProposedLeg);
            }
            _TransactionContainer.EndTransaction();
            foreach (ModelCurve NewModelCurve in NewModelCurves)
            {
                if (null != m_MassLineSubCategory)
                {
                    NewModelCurve.LineStyle = m_MassLineSubCategory.GetGraphicsStyle(GraphicsStyleType.Projection);
                }
                m_ProposedElementSet.Insert(NewModelCurve);
            }
        }
        public void CreateParkingLotBreaklineLegs(TopographySurfaceContainer _Surface)
        {
            List<TopographySurfaceContainer> SurfaceList = new List<TopographySurfaceContainer>();
            SurfaceList.Add(_Surface);
            CreateParkingLotBreaklineLegs(SurfaceList, null);
        }
        public void CreateParkingLotBreaklineLegs(List<TopographySurfaceContainer> _SurfaceList)
        {
            CreateParkingLotBreaklineLegs(_SurfaceList, null);
        }
        /// <summary>
        /// Splits the breakline elements into lines and arcs, joins them into as many connected
        /// chains as needed in m_ParkingLotBreaklineList, and drapes each chain onto the surfaces.
        /// Unlike the main leg, no placement elevations are applied here.
        /// </summary>
        public void CreateParkingLotBreaklineLegs(List<TopographySurfaceContainer> _SurfaceList, Phase _CurPhase)
        {
            List<Eps_Line> l_BuildingPad = new List<Eps_Line>();
            List<Eps_Arc> l_BuildingPadArc = new List<Eps_Arc>();

            Eps_Leg l_firstAnchorPointSegment = null;
            Eps_Leg l_ModelCurveLeg = null;
            Eps_Leg l_ModelCurveLegTemp = null;

            Element CurModelCurve = null;

            Parameter curParameter = null;

            // The intervals are rebuilt from scratch, but m_ParkingLotBreaklineList is not
            // cleared. Chains from an earlier call therefore keep receiving pieces and are
            // projected again at the end.
            m_ParkingLotBreaklineLinearPointIntervals.Clear();
            bool bHasFamilyInstances = false;
            // Instances are used only when the two lists have equal counts, treating them as
            // index-aligned.
            if (m_ParkingLotBreaklineFamilyInstanceList.Count == m_ParkingLotBreaklineElementList.Count)
            {
                bHasFamilyInstances = true;
            }
            // set up pad's and polylines for use in compute
            for (int i = 0; i < m_ParkingLotBreaklineElementList.Count; i++)
            {
                CurModelCurve = (Element)m_ParkingLotBreaklineElementList[i];

                if (null != CurModelCurve)
                {
                    Autodesk.Revit.DB.LocationCurve CurveLocation = CurModelCurve.Location as Autodesk.Revit.DB.LocationCurve;
                    if (null != CurveLocation)
                    {
                        Autodesk.Revit.DB.Curve CurCurve = CurveLocation.Curve;
                        if (null != CurCurve)
                        {
                            if (bHasFamilyInstances)
                            {
                                // An interval is added only for an element with a curve, a
                                // non-null instance and the parameter, so the interval list can
                                // end up shorter than the element list.
                                if (null != m_ParkingLotBreaklineFamilyInstanceList[i])
                                {
                                    curParameter = m_ParkingLotBreaklineFamilyInstanceList[i].LookupParameter(RevitParameters.LinearPointIntervalParameter);
                                    if (null != curParameter)
                                    {
                                        m_ParkingLotBreaklineLinearPointIntervals.Add(curParameter.AsDouble());
                                    }
                                }
                            }
                            // do arc's and lines first, so that we can start with a building pad
                            if (CurCurve is Autodesk.Revit.DB.Arc)
                            {
                                Autodesk.Revit.DB.Arc CurArc = (Autodesk.Revit.DB.Arc)CurCurve;
                                Eps_Arc TmpArc = new Eps_Arc(CurArc);
                                l_BuildingPadArc.Add(TmpArc);
                            }
                            else if (CurCurve is Autodesk.Revit.DB.Line)
                            {
                                Autodesk.Revit.DB.Line CurLine = (Autodesk.Revit.DB.Line)CurCurve;
                                Eps_Line TmpLine = new Eps_Line(CurLine);
                                l_BuildingPad.Add(TmpLine);
                            }
                            else if ((CurCurve is Ellipse) ||
                                     (CurCurve is NurbSpline) ||
                                     (CurCurve is HermiteSpline))
                            {
                                l_ModelCurveLeg = RevitGeometry.GetLegFromSpline(CurModelCurve, (Autodesk.Revit.DB.Curve)CurCurve, false);
                                l_ModelCurveLegTemp = l_ModelCurveLeg;
                                while (null != l_ModelCurveLegTemp)
                                {
                                    if (null != l_ModelCurveLegTemp.Line)
                                    {
                                        l_BuildingPad.Add(new Eps_Line(l_ModelCurveLegTemp.Line));
                                    }
                                    else if (null != l_ModelCurveLegTemp.Arc)
                                    {
                                        l_BuildingPadArc.Add(new Eps_Arc(l_ModelCurveLegTemp.Arc));
                                    }
                                    l_ModelCurveLegTemp = l_ModelCurveLegTemp.Next;
                                } // while
                            } // splines
                        }
                    }
                }
            } // for

            // merge pads and polylines together
            bool bLegChanged = false;
            // Each pass tries every loose piece against every chain, and a piece that fits
            // replaces that chain's head in the list because the insert helper can move it. When a
            // whole pass inserts nothing, the first remaining line, or else the first arc, starts
            // a new chain. For example, with no chains yet, the first pass does nothing and the
            // line at index 0 becomes chain 0.
            while (l_BuildingPad.Count > 0 || l_BuildingPadArc.Count > 0)
            {
                for (int i = 0; i < m_ParkingLotBreaklineList.Count; i++)
                {
                    l_firstAnchorPointSegment = m_ParkingLotBreaklineList[i];

                    // Walks backward so that RemoveAt does not shift the pieces still to be tried.
                    for (int j = l_BuildingPad.Count - 1; j >= 0; j--)
                    {
                        Eps_Line l_CurlLine = l_BuildingPad[j];
                        if (Eps_Leg.InsertLineLegSegment(ref l_firstAnchorPointSegment, l_CurlLine))
                        {
                            m_ParkingLotBreaklineList[i] = l_firstAnchorPointSegment;
                            bLegChanged = true;
                            l_BuildingPad.RemoveAt(j); // it's no longer there
                        }
                    }

                    for (int j = l_BuildingPadArc.Count - 1; j >= 0; j--)
                    {
                        Eps_Arc l_CurArc = l_BuildingPadArc[j];
                        if (Eps_Leg.InsertArcLegSegment(ref l_firstAnchorPointSegment, l_CurArc))
                        {
                            m_ParkingLotBreaklineList[i] = l_firstAnchorPointSegment;
                            bLegChanged = true;
                            l_BuildingPadArc.RemoveAt(j); // it's no longer there
                        }
                    }
                }
                if (!bLegChanged)
                {
                    if (l_BuildingPad.Count > 0)
                    {
                        l_firstAnchorPointSegment = new Eps_Leg();
                        l_firstAnchorPointSegment.Line = l_BuildingPad[0];
                        m_ParkingLotBreaklineList.Add(l_firstAnchorPointSegment);
                        l_BuildingPad.RemoveAt(0);
                    }
                    else if (l_BuildingPadArc.Count > 0)
                    {
                        l_firstAnchorPointSegment = new Eps_Leg();
                        l_firstAnchorPointSegment.Arc = l_BuildingPadArc[0];
                        m_ParkingLotBreaklineList.Add(l_firstAnchorPointSegment);
                        l_BuildingPadArc.RemoveAt(0);
                    }
                }
                else
                {
                    bLegChanged = false;
                }
            } //while

            // Every chain, old and new, is replaced by its TopographySurfaceLeg result.
            for (int i = 0; i < m_ParkingLotBreaklineList.Count; i++)
            {
                m_ParkingLotBreaklineList[i] = m_ParkingLotBreaklineList[i].TopographySurfaceLeg(_SurfaceList, _CurPhase);
            }
        }

        /// <summary>
        /// Returns the index of the first breakline chain holding a segment equal to the element's
        /// curve, or -1 when the element, its location curve or a match is missing. Lines are
        /// compared only with line segments and arcs only with arc segments; a spline is broken
        /// into pieces, and each piece is compared with the current segment.
        /// </summary>
        public int FindBreaklineIndexFromElementId(Element CurElement)
        {
            Eps_Leg CurModelCurveLeg;
            Eps_Leg CurModelCurveLegTemp;
            Eps_Leg CurModelCurveLegTemp2;

            int nBreakLineIndex = 0;

            if (null != CurElement)
            {
                Autodesk.Revit.DB.LocationCurve CurveLocation = CurElement.Location as Autodesk.Revit.DB.LocationCurve;
                if (null != CurveLocation)
                {
                    Autodesk.Revit.DB.Curve CurCurve = CurveLocation.Curve;
                    if (null != CurCurve)
                    {
                        for (nBreakLineIndex = 0; nBreakLineIndex < m_ParkingLotBreaklineList.Count; nBreakLineIndex++)
                        {
                            Eps_Leg CurEps_Leg = m_ParkingLotBreaklineList[nBreakLineIndex];
                            // check arcs and lines first, to help the algorithm speed
                            CurModelCurveLegTemp = CurEps_Leg;
                            while (null != CurModelCurveLegTemp)
                            {
                                if ((CurCurve is Autodesk.Revit.DB.Arc) &&
                                     (null != CurModelCurveLegTemp.Arc))
                                {
                                    Autodesk.Revit.DB.Arc CurArc = (Autodesk.Revit.DB.Arc)CurCurve;
                                    Eps_Arc TmpArc = new Eps_Arc(CurArc);
                                    if(TmpArc.IsEqual((BaseArc)CurModelCurveLegTemp.Arc))
                                    {
                                        return nBreakLineIndex;
                                    }
                                }
                                else if ((CurCurve is Autodesk.Revit.DB.Line) &&
                                         (null != CurModelCurveLegTemp.Line))
                                {
                                    Autodesk.Revit.DB.Line CurLine = (Autodesk.Revit.DB.Line)CurCurve;
                                    Eps_Line TmpLine = new Eps_Line(CurLine);
                                    if (TmpLine.IsEqual(CurModelCurveLegTemp.Line))
                                    {
                                        return nBreakLineIndex;
                                    }
                                }
                                else if ((CurCurve is Ellipse) ||
                                         (CurCurve is NurbSpline) ||
                                         (CurCurve is HermiteSpline))
                                {
                                    // The spline's pieces are rebuilt for every chain segment
                                    // tested.
                                    CurModelCurveLeg = RevitGeometry.GetLegFromSpline(CurElement, (Autodesk.Revit.DB.Curve)CurCurve, false);
                                    CurModelCurveLegTemp2 = CurModelCurveLeg;
                                    while (null != CurModelCurveLegTemp2)
                                    {
                                        if (null != CurModelCurveLegTemp2.Line && (null != CurModelCurveLegTemp.Line))
                                        {
                                            if (CurModelCurveLegTemp2.Line.IsEqual(CurModelCurveLegTemp.Line))
                                            {
                                                return nBreakLineIndex;
                                            }
                                        }
                                        else if (null != CurModelCurveLegTemp2.Arc && (null != CurModelCurveLegTemp.Arc))
                                        {
                                            if (CurModelCurveLegTemp2.Arc.IsEqual((BaseArc)CurModelCurveLegTemp.Arc))
                                            {
                                                return nBreakLineIndex;
                                            }
                                        }
                                        CurModelCurveLegTemp2 = CurModelCurveLegTemp2.Next;
                                    } // while
                                } // splines
                                CurModelCurveLegTemp = CurModelCurveLegTemp.Next;
                            } // while
                        } // for
                    }
                }
            }
            return -1; // not found
        }
        /// <summary>
        /// Removes breakline chain _nRemoveBreaklineIndex together with each element whose curve
        /// matches one of its segments. It returns those elements, plus their paired instances when
        /// the lists are aligned. An out-of-range index changes nothing and returns an empty set.
        /// </summary>
        public ElementSet RemoveBreaklineAndElementsFromList(int _nRemoveBreaklineIndex)
        {
            Eps_Leg CurModelCurveLeg;
            Eps_Leg CurModelCurveLegTemp;
            Eps_Leg CurModelCurveLegTemp2;

            Element CurElement = null;

            int j;

            ElementSet RemoveElementSet = new ElementSet();

            bool bFoundElementSet = false;

            bool bHasFamilyInstances = false;
            // Alignment is decided once, before any removal. Matched entries are removed at the
            // same index from every aligned list, so the counts stay equal throughout.
            if (m_ParkingLotBreaklineFamilyInstanceList.Count == m_ParkingLotBreaklineElementList.Count)
            {
                bHasFamilyInstances = true;
            }

            bool bHasLinearPointIntervals = false;
            if (m_ParkingLotBreaklineLinearPointIntervals.Count == m_ParkingLotBreaklineElementList.Count)
            {
                bHasLinearPointIntervals = true;
            }

            if (_nRemoveBreaklineIndex >= 0 && _nRemoveBreaklineIndex < m_ParkingLotBreaklineList.Count)
            {
                Eps_Leg CurEps_Leg = m_ParkingLotBreaklineList[_nRemoveBreaklineIndex];
                CurModelCurveLegTemp = CurEps_Leg;
                while (null != CurModelCurveLegTemp)
                {
                    // Elements are scanned from the end, and each segment removes at most one
                    // element, the highest-index match, before moving on.
                    for (j = m_ParkingLotBreaklineElementList.Count - 1; j >= 0; j--)
                    {
                        CurElement = m_ParkingLotBreaklineElementList[j];
                        if (null != CurElement)
                        {
                            Autodesk.Revit.DB.LocationCurve CurveLocation = CurElement.Location as Autodesk.Revit.DB.LocationCurve;
                            if (null != CurveLocation)
                            {
                                Autodesk.Revit.DB.Curve CurCurve = CurveLocation.Curve;
                                if (null != CurCurve)
                                {
                                    if ((CurCurve is Autodesk.Revit.DB.Arc) &&
                                        (null != CurModelCurveLegTemp.Arc))
                                    {
                                        Autodesk.Revit.DB.Arc CurArc = (Autodesk.Revit.DB.Arc)CurCurve;
                                        Eps_Arc TmpArc = new Eps_Arc(CurArc);
                                        if (TmpArc.IsEqual((BaseArc)CurModelCurveLegTemp.Arc))
                                        {
                                            RemoveElementSet.Insert(m_ParkingLotBreaklineElementList[j]);
                                            m_ParkingLotBreaklineElementList.RemoveAt(j);
                                            if (bHasFamilyInstances)
                                            {
                                                RemoveElementSet.Insert(m_ParkingLotBreaklineFamilyInstanceList[j]);
                                                m_ParkingLotBreaklineFamilyInstanceList.RemoveAt(j);
                                            }
                                            if (bHasLinearPointIntervals)
                                            {
                                                // Intervals are trimmed only when their count
                                                // matched the elements, since otherwise index j
                                                // would not line up.
                                                m_ParkingLotBreaklineLinearPointIntervals.RemoveAt(j);
                                            }
                                            break;
                                        }
                                    }
                                    else if ((CurCurve is Autodesk.Revit.DB.Line) &&
                                             (null != CurModelCurveLegTemp.Line))
                                    {
                                        Autodesk.Revit.DB.Line CurLine = (Autodesk.Revit.DB.Line)CurCurve;
                                        Eps_Line TmpLine = new Eps_Line(CurLine);
                                        if (TmpLine.IsEqual(CurModelCurveLegTemp.Line))
                                        {
                                            RemoveElementSet.Insert(m_ParkingLotBreaklineElementList[j]);
                                            m_ParkingLotBreaklineElementList.RemoveAt(j);
                                            if (bHasFamilyInstances)
                                            {
                                                RemoveElementSet.Insert(m_ParkingLotBreaklineFamilyInstanceList[j]);
                                                m_ParkingLotBreaklineFamilyInstanceList.RemoveAt(j);
                                            }
                                            if (bHasLinearPointIntervals)
                                            {
                                                m_ParkingLotBreaklineLinearPointIntervals.RemoveAt(j);
                                            }
                                            break;
                                        }
                                    }
                                    else if ((CurCurve is Ellipse) ||
                                             (CurCurve is NurbSpline) ||
                                             (CurCurve is HermiteSpline))
                                    {
                                        // A spline element is removed when any one of its pieces
                                        // equals the segment; once removed, it cannot match later
                                        // segments.
                                        CurModelCurveLeg = RevitGeometry.GetLegFromSpline(CurElement, (Autodesk.Revit.DB.Curve)CurCurve, false);
                                        CurModelCurveLegTemp2 = CurModelCurveLeg;
                                        while (null != CurModelCurveLegTemp2)
                                        {
                                            if (null != CurModelCurveLegTemp2.Line && (null != CurModelCurveLegTemp.Line))
                                            {
                                                if (CurModelCurveLegTemp2.Line.IsEqual(CurModelCurveLegTemp.Line))
                                                {
                                                    RemoveElementSet.Insert(m_ParkingLotBreaklineElementList[j]);
                                                    m_ParkingLotBreaklineElementList.RemoveAt(j);
                                                    if (bHasFamilyInstances)
                                                    {
                                                        RemoveElementSet.Insert(m_ParkingLotBreaklineFamilyInstanceList[j]);
                                                        m_ParkingLotBreaklineFamilyInstanceList.RemoveAt(j);
                                                    }
                                                    if (bHasLinearPointIntervals)
                                                    {
                                                        m_ParkingLotBreaklineLinearPointIntervals.RemoveAt(j);
                                                    }
                                                    bFoundElementSet = true;
                                                    break;
                                                }
                                            }
                                            else if (null != CurModelCurveLegTemp2.Arc && (null != CurModelCurveLegTemp.Arc))
                                            {
                                                if (CurModelCurveLegTemp2.Arc.IsEqual((BaseArc)CurModelCurveLegTemp.Arc))
                                                {
                                                    RemoveElementSet.Insert(m_ParkingLotBreaklineElementList[j]);
                                                    m_ParkingLotBreaklineElementList.RemoveAt(j);
                                                    if (bHasFamilyInstances)
                                                    {
                                                        RemoveElementSet.Insert(m_ParkingLotBreaklineFamilyInstanceList[j]);
                                                        m_ParkingLotBreaklineFamilyInstanceList.RemoveAt(j);
                                                    }
                                                    if (bHasLinearPointIntervals)
                                                    {
                                                        m_ParkingLotBreaklineLinearPointIntervals.RemoveAt(j);
                                                    }
                                                    bFoundElementSet = true;
                                                    break;
                                                }
                                            }
                                            CurModelCurveLegTemp2 = CurModelCurveLegTemp2.Next;
                                        } // while
                                        // Leaves the element scan once a spline piece matched,
                                        // just as the breaks do for lines and arcs.
                                        if (bFoundElementSet)
                                        {
                                            bFoundElementSet = false;
                                            break; // found it
                                        }
                                    } // splines
                                }
                            }
                        }
                    } // for               
                    CurModelCurveLegTemp = CurModelCurveLegTemp.Next;
                } // while

                // The chain is removed last, after its segments were used to find the elements.
                m_ParkingLotBreaklineList.RemoveAt(_nRemoveBreaklineIndex); // it's no longer there
            }
            return RemoveElementSet;
        }
        public string ChainID
        {
            get
            {
                return m_strChainID;
            }
        }
        /// <summary>
        /// Returns the stored list itself, so edits made by callers change what this wrapper sees.
        /// </summary>
        public List<FamilyInstanceComponentContainer> FamilyContainerList                                                                                                          
        {
            get
            {
                return m_FamilyContainerList;
            }
        }
        public Eps_Leg ProposedLeg
        {
            get
            {
                return m_ProposedLeg;
            }
            set
            {
                m_ProposedLeg = value;
            }
        }
        /// <summary>
        /// Reads the proposed leg, falling back to the original one. Assignment always writes the
        /// proposed leg and leaves the original untouched.
        /// </summary>
        public Eps_Leg InstanceLeg
        {
            get
            {
                if (null != m_ProposedLeg)
                {
                    return m_ProposedLeg;
                }
                else if (null != m_OriginalLeg)
                {
                    return m_OriginalLeg;
                }
                return null;
            }
            set
            {
                m_ProposedLeg = value;
            }
        }
        public ElementSet ProposedElementSet
        {
            get
            {
                return m_ProposedElementSet;
            }
            set
            {
                m_ProposedElementSet =  value;
            }
        }
        public Eps_Leg OriginalLeg
        {
            get
            {
                return m_OriginalLeg;
            }
        }
        public int DrawOrder
        {
            get
            {
                return m_nDrawOrder;
            }
            set
            {
                m_nDrawOrder = value;
            }
        }
        public FamilySymbol ProposedFamilySymbol
        {
            get
            {
                return m_ProposedFamilySymbol;
            }
            // An assignment made while no original symbol is recorded also becomes
            // OriginalFamilySymbol. Every assignment then tries to apply the form depth, which
            // happens at most once.
            set
            {
                m_ProposedFamilySymbol = value;
                if (null == m_OriginalFamilySymbol)
                {
                    m_OriginalFamilySymbol = value;
                }
                ApplyFormDepthToLegs();
            }
        }
        public FamilySymbol OriginalFamilySymbol
        {
            get
            {
                return m_OriginalFamilySymbol;
            }
        }
        public FamilySymbol IntersectionFamilySymbol
        {
            get
            {
                return m_IntersectionFamilySymbol;
            }
            set
            {
                m_IntersectionFamilySymbol = value;
            }
        }
        public List<FamilyInstance> IntersectionFamilyInstanceList
        {
            get
            {
                return m_IntersectionFamilyInstanceList;
            }
            set
            {
                m_IntersectionFamilyInstanceList = value;
            }
        }
        /// <summary>
        /// Linear search by element id; returns null when the id is absent.
        /// </summary>
        public FamilyInstance FindIntersectionFamilyInstance(ElementId id)
        {
            foreach (FamilyInstance CurFamIns in this.IntersectionFamilyInstanceList)
            {
                if (CurFamIns.Id == id)
                {
                    return CurFamIns;
                }
            }
            return null;
        }
        /// <summary>
        /// Adds only instances whose id is not already present, which also drops duplicates within
        /// the input itself.
        /// </summary>
        public void AddIntersectionFamilyInstances(List<FamilyInstance> familyInstances)
        {
            foreach (FamilyInstance CurFamIns in familyInstances)
            {
                if (null == this.FindIntersectionFamilyInstance(CurFamIns.Id))
                {
                    this.IntersectionFamilyInstanceList.Add(CurFamIns);
                }
            }
        }
        public TopographySurfaceContainer ParkingLotTopographySurface
        {
            get
            {
                return m_ParkingLotTopographySurface;
            }
            set
            {
                m_ParkingLotTopographySurface = value;
            }
        }
        public List<Eps_Leg> ParkingLotBreaklineList
        {
            get
            {
                return m_ParkingLotBreaklineList;
            }
            set
            {
                m_ParkingLotBreaklineList = value;
            }
        }
        public List<Element> ParkingLotBreaklineElementList
        {
            get
            {
                return m_ParkingLotBreaklineElementList;
            }
            set
            {
                m_ParkingLotBreaklineElementList = value;
            }
        }
        /// <summary>
        /// A new set is built on every read, filled from the last element to the first.
        /// </summary>
        public ElementSet ParkingLotBreaklineElementSet
        {
            get
            {
                ElementSet l_ParkingLotElementSet = new ElementSet();
                for (int i = m_ParkingLotBreaklineElementList.Count - 1; i >= 0; i--)
                {
                    l_ParkingLotElementSet.Insert(m_ParkingLotBreaklineElementList[i]);
                }
                return l_ParkingLotElementSet;
            }
        }
        /// <summary>
        /// Replacing this list or the element list alone can break the count match that decides
        /// whether instances are used and removed.
        /// </summary>
        public List<FamilyInstance> ParkingLotBreaklineFamilyInstanceList
        {
            get
            {
                return m_ParkingLotBreaklineFamilyInstanceList;
            }
            set
            {
                m_ParkingLotBreaklineFamilyInstanceList = value;
            }
        }
        public FamilyInstance PrimarySiteComponentMass
        {
            get
            {
                return m_PrimarySiteComponentMass;
            }
            set
            {
                m_PrimarySiteComponentMass = value;
            }
        }
        public FamilyInstance AdditionalSiteComponentMass
        {
            get
            {
                return m_AdditionalSiteComponentMass;
            }
            set
            {
                m_AdditionalSiteComponentMass = value;
            }
        }
        public DirectShape PrimarySiteComponentDirectShape
        {
            get
            {
                return m_PrimarySiteComponentDirectShape;
            }
            set
            {
                m_PrimarySiteComponentDirectShape = value;
            }
        }
        public DirectShape AdditionalSiteComponentDirectShape
        {
            get
            {
                return m_AdditionalSiteComponentDirectShape;
            }
            set
            {
                m_AdditionalSiteComponentDirectShape = value;
            }
        }
        /// <summary>
        /// Fixed at construction; read-only here.
        /// </summary>
        public IxnelixID IxnelixId
        {
            get
            {
                return m_CurrentIxnelixId;
            }
        }
        /// <summary>
        /// Assigning a list whose count differs from the element list turns off interval trimming
        /// in RemoveBreaklineAndElementsFromList.
        /// </summary>
        public List<double> ParkingLotBreaklineLinearPointIntervals
        {
            get
            {
                return m_ParkingLotBreaklineLinearPointIntervals;
            }
            set
            {
                m_ParkingLotBreaklineLinearPointIntervals = value;
            }
        }
        public List<IntersectionStationContainer> LeftIntersectionStations
        {
            get
            {
                return m_LeftIntersectionStations;
            }
            set
            {
                m_LeftIntersectionStations = value;
            }
        }
        public List<IntersectionStationContainer> RightIntersectionStations
        {
            get
            {
                return m_RightIntersectionStations;
            }
            set
            {
                m_RightIntersectionStations = value;
            }
        }
        public List<IntersectionStationContainer> CenterIntersectionStations
        {
            get
            {
                return m_CenterIntersectionStations;
            }
            set
            {
                m_CenterIntersectionStations = value;
            }
        }
        public List<IntersectionContainer> IntersectionContainerList
        {
            get
            {
                return m_IntersectionContainerList;
            }
            set
            {
                m_IntersectionContainerList = value;
            }
        }
        public bool RedrawForm
        {
            get
            {
                return m_bRedrawForm;
            }
            set
            {
                m_bRedrawForm = value;
            }
        }
    }
}
