/*
 * Finds where site components of the same kind cross one another (street with street, sidewalk
 * with sidewalk) and turns those crossings into station lists and intersection containers kept on
 * each component's wrapper. The two public methods both reach the private
 * SetupIntersectionContainersForSiteComponent. It first runs
 * SetupIntersectionStationsOnlyForSelectedSiteComponent, which fills the wrapper's left, center
 * and right station lists and part of its container list. It then splits the wrapper's leg at the
 * center stations, applies elevations and builds offset-leg profiles from the type's width
 * parameters. A component's kind comes from a zero-padded numeric enum value stored on its first
 * placed instance, and its widths and transition distances come from Revit type parameters.
 * Wrappers are handed back by ref and written back into the shared list, so callers see the
 * updated entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using DraviLix;
using SITES.Utilities;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        #region Public Static Methods
        /// <summary>
        /// Only calculates the intersection stations between sidewalks and the site entouragee components of the topography for the selected site component
        /// </summary>
        private static void SetupIntersectionStationsOnlyForSelectedSiteComponent(Document _Document,
                                                                                  TopographySurfaceContainer _ProposedSurface,
                                                                                  TransactionContainer _TransactionContainer,
                                                                                  string _IgnoreChainID,
                                                                                  List<FamilyInstanceComponentWrapper> _CommonFamilyInstanceComponentWrappers,
                                                                                  ref FamilyInstanceComponentWrapper _CurrentFamilyInstanceComponentWrapper)
        {
            // ProfileStation, ProfileInfo and IntersectionInfo are scratch objects. They are
            // rebuilt for each start and end container made in the pairing loop further down, so
            // no value carries over from one container to the next.
            Eps_Point ProfileStation = null;
            ProfileContainer ProfileInfo = null;
            IntersectionContainer IntersectionInfo = null;

            // ProfileContainers holds the start and end containers built for one neighboring
            // component. It is sorted, appended to the wrapper's IntersectionContainerList and
            // cleared before the next neighbor is handled.
            List<IntersectionContainer> ProfileContainers = new List<IntersectionContainer>();
            // These two lists gather every station GetIntersections reports for the current
            // component's placed elements. Entries are moved out of them as neighbors claim them,
            // so a later neighbor only sees what earlier neighbors left behind.
            List<IntersectionStationContainer> PrimaryIntersectionStations = new List<IntersectionStationContainer>();
            List<IntersectionStationContainer> OtherPrimaryIntersectionStations = new List<IntersectionStationContainer>();
            // Left, Center and Right are working sets for one neighbor at a time. They are seeded
            // with the stations claimed from the two lists above, passed by ref into
            // FindIntersectionStationAndProfiles, and cleared at the end of each neighbor.
            List<IntersectionStationContainer> LeftIntersectionStations = new List<IntersectionStationContainer>();
            List<IntersectionStationContainer> CenterIntersectionStations = new List<IntersectionStationContainer>();
            List<IntersectionStationContainer> RightIntersectionStations = new List<IntersectionStationContainer>();

            //get the string values of all of the family ixnelixids
            IxnelixID FamilyIxnelixID1 = IxnelixID.Sidewalk;
            // Both kinds start as Sidewalk, so a component whose type parameter is missing or
            // matches no enum value is handled as a sidewalk.
            IxnelixID FamilyIxnelixID2 = IxnelixID.Sidewalk;
            FamilyInstance PrimaryFamilyInstance1 = null;
            FamilyInstance PrimaryFamilyInstance2 = null;
            FamilySymbol ProposedFamilySymbol2 = null;

            Parameter ProposedParameter = null;

            Eps_Leg SourceLeftOffsetLeg = null;
            Eps_Leg SourceRightOffsetLeg = null;
            Eps_Leg PrimaryLeg = null;
            Eps_Leg TransitionLeg = null;
            Eps_Leg PrimaryLeftOffsetLeg = null;
            Eps_Leg PrimaryRightOffsetLeg = null;
            Eps_Leg TransitionLeftOffsetLeg = null;
            Eps_Leg TransitionRightOffsetLeg = null;
            Eps_Leg ProposedLeftOffsetLeg = null;
            Eps_Leg ProposedRightOffsetLeg = null;

            ElementSet FamilyInstanceElements = null;

            List<Eps_Point> IntersectionPoints = new List<Eps_Point>();
            // xEPRetA is set by eplGeoE_IntersectTwoLegLists and must end above zero for a
            // neighbor to be paired. It is reset to 0 before each call.
            int xEPRetA = 0;

            // Source values describe the current component and Proposed values describe the
            // neighbor. dWidth and dTransitionWidthDistance take whichever pair belongs to the
            // component chosen as primary for that neighbor.
            double dSourceWidth = 0.0;
            double dProposedWidth = 0.0;
            double dWidth = 0.0;
            double dSourceTransitionWidthDistance = 0.0;
            double dProposedTransitionWidthDistance = 0.0;
            double dTransitionWidthDistance = 0.0;
            double dLaneWidth = 0.0;
            // The radius and transition distance come from application settings keyed by street or
            // sidewalk. They are passed unchanged to FindIntersectionStationAndProfiles for every
            // neighbor.
            double dIntersectionRadius = 0.0;
            double dIntersectionTransitionDistance = 0.0;
            // xStartStation and xStartOffset are outputs of eplGeoE_CalcStationOffsetAlongLegList.
            // Only the station is used, and only when that call returns 1700.
            double xStartStation = 0.0;
            double xStartOffset = 0.0;

            bool bSecondaryLeft = false;
            bool bProposedLessSourceWidth = false;
            bool bForceProposedIntersectionPoints = false;

            // The wrapper's first existing family instance supplies both the kind parameter and
            // the UniqueId that stations are matched against during pairing. When it is null, the
            // kind stays Sidewalk and no type symbol is looked up here.
            PrimaryFamilyInstance1 = _CurrentFamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();

            if (PrimaryFamilyInstance1 != null)
            {
                ProposedParameter = (PrimaryFamilyInstance1 as Element).LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);

                if (ProposedParameter != null)
                {
                    // Enum.GetValues is iterated as int values, and each value is formatted with
                    // three digits for the comparison, so the parameter must hold the numeric
                    // value, not the name. Example: an enum value of 7 is compared as "007". The
                    // compare ignores case, and the first match ends the loop.
                    foreach (int ProposedValue in System.Enum.GetValues(typeof(IxnelixID)))
                    {
                        if (String.Compare(ProposedParameter.AsString(), ProposedValue.ToString("000"), true) == 0)
                        {
                            FamilyIxnelixID1 = (IxnelixID)System.Enum.ToObject(typeof(IxnelixID), ProposedValue);

                            break;
                        }
                    }
                }

                // A type symbol already set on the wrapper is kept. Only a wrapper without one
                // gets the symbol found for its instance and kind, and a null result leaves the
                // wrapper without one.
                if (_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol == null)
                {
                    ProposedFamilySymbol2 = RevitUtility.FindFamilyTypeSymbol(_Document, PrimaryFamilyInstance1, FamilyIxnelixID1);

                    if (ProposedFamilySymbol2 != null)
                    {
                        _CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol = ProposedFamilySymbol2;
                    }
                }
            }


            // Only the Street and Sidewalk cases do any work. The other listed kinds break at
            // once, and a kind not listed falls out of the switch. In those cases the wrapper is
            // left as it is, apart from the symbol set above.
            switch (FamilyIxnelixID1)
            {
                case IxnelixID.Front:
                case IxnelixID.Centered:
                case IxnelixID.Back:
                case IxnelixID.Right:
                case IxnelixID.Left:
                case IxnelixID.JustFront:
                case IxnelixID.JustBack:
                    break;
                case IxnelixID.Street:
                case IxnelixID.Sidewalk:
                    #region IxnelixID.Street || IxnelixID.Sidewalk Processing

                    #region Setup Any Initial Widths That Are Needed

                    // A street's width is its lane width times its lane count, and its transition
                    // distance is minus half that width times the cross slope. A sidewalk takes
                    // its width straight from one parameter and keeps a transition distance of
                    // zero.
                    if (FamilyIxnelixID1 == IxnelixID.Street)
                    {
                        // The single & makes both settings be read even when the first lookup
                        // fails. The radius falls back to 5.0 only when both lookups report
                        // failure, and the transition distance gets no fallback of its own.
                        if (!ApplicationUtility.Settings.eplSetE_GetSetting("StreetIntersectionDefaultRadius", ref dIntersectionRadius) &
                            !ApplicationUtility.Settings.eplSetE_GetSetting("StreetIntersectionDefaultTransitioningDistance", ref dIntersectionTransitionDistance))
                        {
                            dIntersectionRadius = 5.0;
                        }

                        // Because of ?., a wrapper with no ProposedFamilySymbol yields no
                        // parameter. The width then stays 0.0 and the offset legs below are not
                        // built.
                        ProposedParameter = (_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol as Element)?.LookupParameter(SITES.Utilities.RevitParameters.StreetLaneWidthParameter);

                        if (ProposedParameter != null)
                        {
                            dLaneWidth = ProposedParameter.AsDouble();
                        }

                        ProposedParameter = (_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol as Element)?.LookupParameter(SITES.Utilities.RevitParameters.StreetNumberOfLanesParameter);

                        if (ProposedParameter != null)
                        {
                            // Example: 2 lanes of 12 give a width of 24, and a cross slope of 0.02
                            // then gives a transition distance of (-24 / 2) * 0.02 = -0.24.
                            dSourceWidth = dLaneWidth * ProposedParameter.AsInteger();
                        }

                        ProposedParameter = (_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol as Element)?.LookupParameter(SITES.Utilities.RevitParameters.StreetCrossSlopeParameter);

                        if (ProposedParameter != null)
                        {
                            dSourceTransitionWidthDistance = (-dSourceWidth / 2.0) * ProposedParameter.AsDouble();
                        }
                    }
                    else if (FamilyIxnelixID1 == IxnelixID.Sidewalk)
                    {
                        // The same rule as in the street branch applies: the 5.0 radius is used
                        // only when neither sidewalk setting was found.
                        if (!ApplicationUtility.Settings.eplSetE_GetSetting("SideWalkIntersectionDefaultRadius", ref dIntersectionRadius) &
                            !ApplicationUtility.Settings.eplSetE_GetSetting("SideWalkIntersectionDefaultTransitioningDistance", ref dIntersectionTransitionDistance))
                        {
                            dIntersectionRadius = 5.0;
                        }

                        ProposedParameter = (_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol as Element)?.LookupParameter(SITES.Utilities.RevitParameters.SideWalkWidthParameter);

                        if (ProposedParameter != null)
                        {
                            // A sidewalk's width is the parameter value itself, and
                            // dSourceTransitionWidthDistance stays 0.0 for it.
                            dSourceWidth = ProposedParameter.AsDouble();
                        }
                    }

                    #endregion

                    #region Bullet Proof Section

                    //bullet proofing
                    if (dSourceWidth > 0.0)
                    {
                        // This block runs only for a positive width. A wrapper without an
                        // InstanceLeg first gets one built from the proposed surface, because both
                        // offset legs are derived from that leg.
                        if (_CurrentFamilyInstanceComponentWrapper.InstanceLeg == null)
                        {
                            _CurrentFamilyInstanceComponentWrapper.CreateProposedLeg(_ProposedSurface);
                        }

                        SourceLeftOffsetLeg = new Eps_Leg();
                        // Each side is offset by half the width in its own call, with side code 1
                        // filling the leg named left and 2 the leg named right. Example: a street
                        // 24 wide gives two legs, each 12 from the instance leg.
                        RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.InstanceLeg,
                                                   dSourceWidth / 2.0,
                                                   1,
                                                   ref SourceLeftOffsetLeg,
                                                   true);
                        SourceRightOffsetLeg = new Eps_Leg();
                        RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.InstanceLeg,
                                                   dSourceWidth / 2.0,
                                                   2,
                                                   ref SourceRightOffsetLeg,
                                                   true);
                    }
                    #endregion

                    #region Find and store the transform intersection

                    // Each placed element of the component is looked up by its UniqueId. When no
                    // element set comes back, the station lists stay empty and the method returns
                    // below.
                    FamilyInstanceElements = _CurrentFamilyInstanceComponentWrapper.GetFamilyInstanceElementSet();

                    if (FamilyInstanceElements != null &&
                        FamilyInstanceElements.Size > 0)
                    {
                        List<IntersectionStationContainer> FindPrimaryIntersectionStations = null;
                        List<IntersectionStationContainer> FindOtherPrimaryIntersectionStations = null;
                        List<FamilyInstance> FoundFamilyInstancesOnIntersections = null;

                        foreach (Element FamilyInstanceElement in FamilyInstanceElements)
                        {
                            // The three result lists are passed by ref and read right after each
                            // call. Only non-empty results are copied into the method's own lists.
                            GetIntersections(_Document, FamilyInstanceElement.UniqueId,
                                ref FoundFamilyInstancesOnIntersections,
                                             ref FindPrimaryIntersectionStations,
                                             ref FindOtherPrimaryIntersectionStations);

                            if (FoundFamilyInstancesOnIntersections != null && FoundFamilyInstancesOnIntersections.Count > 0)
                            {
                                // Found intersection instances are added to the wrapper, and the
                                // symbol of the first one is stored. Each element with any found
                                // instance overwrites IntersectionFamilySymbol, so the last such
                                // element decides it.
                                _CurrentFamilyInstanceComponentWrapper.AddIntersectionFamilyInstances(FoundFamilyInstancesOnIntersections);
                                _CurrentFamilyInstanceComponentWrapper.IntersectionFamilySymbol = FoundFamilyInstancesOnIntersections[0].Symbol;
                            }

                            if (FindPrimaryIntersectionStations != null && FindPrimaryIntersectionStations.Count > 0)
                            {
                                PrimaryIntersectionStations.AddRange(FindPrimaryIntersectionStations);
                            }

                            if (FindOtherPrimaryIntersectionStations != null && FindOtherPrimaryIntersectionStations.Count > 0)
                            {
                                OtherPrimaryIntersectionStations.AddRange(FindOtherPrimaryIntersectionStations);
                            }
                        }
                    }


                    #endregion

                    // Without stations in both lists there is nothing to pair. The method
                    // therefore stops before touching any neighbor or sorting the wrapper's lists.
                    if (PrimaryIntersectionStations.Count == 0 || OtherPrimaryIntersectionStations.Count == 0)
                    {
                        return;
                    }


                    #region Find and Store the other intersections transform intersections if any and setup the profiles

                    if (_CommonFamilyInstanceComponentWrappers != null)
                    {
                        // The comparer built with true orders each working station list. It is
                        // reused for every neighbor and again for the final sort of the wrapper's
                        // lists.
                        IntersectionStationContainerComparer StationComparer = new IntersectionStationContainerComparer(true);

                        for (int intIndex = 0; intIndex < _CommonFamilyInstanceComponentWrappers.Count; intIndex++)
                        {
                            // A neighbor is skipped when it shares the current chain id, which
                            // excludes the wrapper itself from the common list, or when it carries
                            // the ignored chain id. Both compares ignore case.
                            if (String.Compare(_CurrentFamilyInstanceComponentWrapper.ChainID, _CommonFamilyInstanceComponentWrappers[intIndex].ChainID, true) != 0 &&
                                String.Compare(_CommonFamilyInstanceComponentWrappers[intIndex].ChainID, _IgnoreChainID, true) != 0)
                            {
                                // The neighbor's kind is read the same way as the current
                                // component's, from the zero-padded numeric type parameter on its
                                // first existing instance.
                                PrimaryFamilyInstance2 = _CommonFamilyInstanceComponentWrappers[intIndex].GetFirstExistingFamilyInstance();

                                if (PrimaryFamilyInstance2 != null)
                                {
                                    ProposedParameter = (PrimaryFamilyInstance2 as Element).LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);

                                    if (ProposedParameter != null)
                                    {

                                        foreach (int ProposedValue in System.Enum.GetValues(typeof(IxnelixID)))
                                        {
                                            if (String.Compare(ProposedParameter.AsString(), ProposedValue.ToString("000"), true) == 0)
                                            {
                                                FamilyIxnelixID2 = (IxnelixID)System.Enum.ToObject(typeof(IxnelixID), ProposedValue);

                                                break;
                                            }
                                        }

                                    }

                                    // Only a neighbor of the same kind is paired, so streets meet
                                    // streets and sidewalks meet sidewalks.
                                    if (FamilyIxnelixID1 == FamilyIxnelixID2)
                                    {
                                        // A neighbor without a leg gets one built from the
                                        // proposed surface. If that still leaves it null, the
                                        // neighbor is skipped.
                                        if (_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg == null)
                                        {
                                            _CommonFamilyInstanceComponentWrappers[intIndex].CreateProposedLeg(_ProposedSurface);
                                        }

                                        if (_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg != null)
                                        {
                                            if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg.LegStartPnt,
                                                                            _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegStartPnt,
                                                                            dSourceWidth / 2.0))
                                            {
                                                EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg.LegEndPnt,
                                                                                _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegStartPnt,
                                                                                dSourceWidth / 2.0);
                                            }

                                            if (EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg.LegEndPnt,
                                                                            _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegEndPnt,
                                                                            dSourceWidth / 2.0))
                                            {
                                                //Is the same either way we go, so it will work out
                                            }
                                            else if (EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg.LegStartPnt,
                                                                                 _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegEndPnt,
                                                                                 dSourceWidth / 2.0))
                                            {
                                            }

                                            xEPRetA = 0;

                                            // Half the current component's width is the tolerance
                                            // for the intersection test. The neighbor is used only
                                            // when the call returns 0 and sets xEPRetA above zero.
                                            if (RevitGeometry.eplGeoE_IntersectTwoLegLists(_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg,
                                                                               _CurrentFamilyInstanceComponentWrapper.InstanceLeg,
                                                                               ref IntersectionPoints, ref xEPRetA, dSourceWidth / 2.0) == 0 && xEPRetA > 0)
                                            {
                                                // The neighbor's symbol is looked up fresh and
                                                // stored on its wrapper, replacing any symbol it
                                                // had. Its width and transition distance then come
                                                // from this symbol, using the same formulas as for
                                                // the current component.
                                                ProposedFamilySymbol2 = RevitUtility.FindFamilyTypeSymbol(_Document, PrimaryFamilyInstance2, FamilyIxnelixID2);

                                                if (ProposedFamilySymbol2 != null)
                                                {
                                                    _CommonFamilyInstanceComponentWrappers[intIndex].ProposedFamilySymbol = ProposedFamilySymbol2;

                                                    if (FamilyIxnelixID2 == IxnelixID.Street)
                                                    {

                                                        // dLaneWidth is reset so that a neighbor missing its
                                                        // lane width parameter does not reuse the current
                                                        // component's lane width.
                                                        dLaneWidth = 0;

                                                        ProposedParameter = ProposedFamilySymbol2.LookupParameter(SITES.Utilities.RevitParameters.StreetLaneWidthParameter);

                                                        if (ProposedParameter != null)
                                                        {
                                                            dLaneWidth = ProposedParameter.AsDouble();
                                                        }

                                                        ProposedParameter = ProposedFamilySymbol2.LookupParameter(SITES.Utilities.RevitParameters.StreetNumberOfLanesParameter);

                                                        if (ProposedParameter != null)
                                                        {
                                                            dProposedWidth = dLaneWidth * ProposedParameter.AsInteger();
                                                        }

                                                        ProposedParameter = ProposedFamilySymbol2.LookupParameter(SITES.Utilities.RevitParameters.StreetCrossSlopeParameter);

                                                        if (ProposedParameter != null)
                                                        {
                                                            // Example: a neighbor 36 wide with a cross slope of
                                                            // 0.02 gives (-36 / 2) * 0.02 = -0.36.
                                                            dProposedTransitionWidthDistance = (-dProposedWidth / 2.0) * ProposedParameter.AsDouble();
                                                        }
                                                    }
                                                    else if (FamilyIxnelixID2 == IxnelixID.Sidewalk)
                                                    {
                                                        ProposedParameter = ProposedFamilySymbol2.LookupParameter(SITES.Utilities.RevitParameters.SideWalkWidthParameter);

                                                        if (ProposedParameter != null)
                                                        {
                                                            dProposedWidth = ProposedParameter.AsDouble();
                                                        }
                                                    }

                                                    // A neighbor whose width did not resolve to a
                                                    // positive value gets no offset legs and no pairing.
                                                    if (dProposedWidth > 0.0)
                                                    {

                                                        // The neighbor's offset legs are built like the
                                                        // current component's, half its width to each side,
                                                        // with the same side codes.
                                                        ProposedLeftOffsetLeg = new Eps_Leg();
                                                        RevitGeometry.OffsetLegList(_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg,
                                                                                   dProposedWidth / 2.0,
                                                                                   1,
                                                                                   ref ProposedLeftOffsetLeg,
                                                                                   true);
                                                        ProposedRightOffsetLeg = new Eps_Leg();
                                                        RevitGeometry.OffsetLegList(_CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg,
                                                                                   dProposedWidth / 2.0,
                                                                                   2,
                                                                                   ref ProposedRightOffsetLeg,
                                                                                   true);

                                                        //Find all of station distances and create profile containers
                                                        for (int x = PrimaryIntersectionStations.Count - 1; x >= 0; x--)
                                                        {
                                                            // The loop runs backwards so that RemoveAt does not
                                                            // shift entries still to be visited. A station is
                                                            // claimed when its primary and secondary placement
                                                            // ids are this pair, in either order.
                                                            // Neighbor-as-primary sets bProposedLessSourceWidth
                                                            // false and current-as-primary sets it true, and the
                                                            // last entry claimed decides the flag. Claimed
                                                            // entries move to LeftIntersectionStations.
                                                            if (String.Compare(PrimaryFamilyInstance2.UniqueId, PrimaryIntersectionStations[x].PrimaryPlacementId, true) == 0 &&
                                                                String.Compare(PrimaryFamilyInstance1.UniqueId, PrimaryIntersectionStations[x].SecondaryPlacementId, true) == 0)
                                                            {
                                                                bProposedLessSourceWidth = false;
                                                                bForceProposedIntersectionPoints = true;
                                                                LeftIntersectionStations.Add(PrimaryIntersectionStations[x]);
                                                                PrimaryIntersectionStations.RemoveAt(x);
                                                            }
                                                            else if (String.Compare(PrimaryFamilyInstance1.UniqueId, PrimaryIntersectionStations[x].PrimaryPlacementId, true) == 0 &&
                                                                String.Compare(PrimaryFamilyInstance2.UniqueId, PrimaryIntersectionStations[x].SecondaryPlacementId, true) == 0)
                                                            {
                                                                bProposedLessSourceWidth = true;
                                                                bForceProposedIntersectionPoints = true;
                                                                LeftIntersectionStations.Add(PrimaryIntersectionStations[x]);
                                                                PrimaryIntersectionStations.RemoveAt(x);
                                                            }
                                                        }


                                                        for (int x = OtherPrimaryIntersectionStations.Count - 1; x >= 0; x--)
                                                        {
                                                            // The other list is handled the same way, with its
                                                            // claimed entries moving to
                                                            // RightIntersectionStations. A claim here can
                                                            // overwrite the flag set by the first loop.
                                                            if (String.Compare(PrimaryFamilyInstance2.UniqueId, OtherPrimaryIntersectionStations[x].PrimaryPlacementId, true) == 0 &&
                                                                String.Compare(PrimaryFamilyInstance1.UniqueId, OtherPrimaryIntersectionStations[x].SecondaryPlacementId, true) == 0)
                                                            {
                                                                bProposedLessSourceWidth = false;
                                                                bForceProposedIntersectionPoints = true;
                                                                RightIntersectionStations.Add(OtherPrimaryIntersectionStations[x]);
                                                                OtherPrimaryIntersectionStations.RemoveAt(x);

                                                            }
                                                            else if (String.Compare(PrimaryFamilyInstance1.UniqueId, OtherPrimaryIntersectionStations[x].PrimaryPlacementId, true) == 0 &&
                                                               String.Compare(PrimaryFamilyInstance2.UniqueId, OtherPrimaryIntersectionStations[x].SecondaryPlacementId, true) == 0)
                                                            {
                                                                bProposedLessSourceWidth = true;
                                                                bForceProposedIntersectionPoints = true;
                                                                RightIntersectionStations.Add(OtherPrimaryIntersectionStations[x]);
                                                                OtherPrimaryIntersectionStations.RemoveAt(x);
                                                            }
                                                        }

                                                        // Profiles are built only when at least one station
                                                        // was claimed for this neighbor.
                                                        if (bForceProposedIntersectionPoints)
                                                        {
                                                            bSecondaryLeft = false;

                                                            if (FamilyIxnelixID2 == IxnelixID.Street)
                                                            {
                                                                ProposedParameter = ProposedFamilySymbol2.LookupParameter(SITES.Utilities.RevitParameters.StreetCurbDisplayParameter);

                                                                if (ProposedParameter != null)
                                                                {
                                                                    bSecondaryLeft = Convert.ToBoolean(ProposedParameter.AsInteger());
                                                                }
                                                            }

                                                            // When bProposedLessSourceWidth is true, the current
                                                            // component is primary and the neighbor is the
                                                            // transition; when false, the roles are reversed.
                                                            // The width and transition distance passed on always
                                                            // belong to the primary.
                                                            if (bProposedLessSourceWidth)
                                                            {
                                                                PrimaryLeg = _CurrentFamilyInstanceComponentWrapper.InstanceLeg;
                                                                PrimaryRightOffsetLeg = SourceRightOffsetLeg;
                                                                PrimaryLeftOffsetLeg = SourceLeftOffsetLeg;
                                                                TransitionLeg = _CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg;
                                                                TransitionRightOffsetLeg = ProposedRightOffsetLeg;
                                                                TransitionLeftOffsetLeg = ProposedLeftOffsetLeg;
                                                                dWidth = dSourceWidth;
                                                                dTransitionWidthDistance = dSourceTransitionWidthDistance;
                                                            }
                                                            else
                                                            {
                                                                PrimaryLeg = _CommonFamilyInstanceComponentWrappers[intIndex].InstanceLeg;
                                                                PrimaryRightOffsetLeg = ProposedRightOffsetLeg;
                                                                PrimaryLeftOffsetLeg = ProposedLeftOffsetLeg;
                                                                TransitionLeg = _CurrentFamilyInstanceComponentWrapper.InstanceLeg;
                                                                TransitionRightOffsetLeg = SourceRightOffsetLeg;
                                                                TransitionLeftOffsetLeg = SourceLeftOffsetLeg;
                                                                dWidth = dProposedWidth;
                                                                dTransitionWidthDistance = dProposedTransitionWidthDistance;
                                                            }

                                                            // The call fills the Left, Center and Right station
                                                            // lists by ref. A false result ends the whole method
                                                            // at once, so later neighbors are not paired and the
                                                            // final sorts of the wrapper's lists do not run.
                                                            if (!FindIntersectionStationAndProfiles(TransitionLeg,
                                                                                                    TransitionRightOffsetLeg,
                                                                                                    TransitionLeftOffsetLeg,
                                                                                                    PrimaryLeg,
                                                                                                    PrimaryRightOffsetLeg,
                                                                                                    PrimaryLeftOffsetLeg,
                                                                                                    dWidth,
                                                                                                    dTransitionWidthDistance,
                                                                                                    dIntersectionRadius,
                                                                                                    dIntersectionTransitionDistance,
                                                                                                    false,
                                                                                                    false,
                                                                                                    0.0,
                                                                                                    _Document,
                                                                                                    _TransactionContainer,
                                                                                                    FamilyIxnelixID2,
                                                                                                    ref LeftIntersectionStations,
                                                                                                    ref CenterIntersectionStations,
                                                                                                    ref RightIntersectionStations))
                                                            {
                                                                return;
                                                            }

                                                            // Each working list is sorted before it is copied or
                                                            // paired, so that left and right entries are matched
                                                            // by index in sorted order.
                                                            if (LeftIntersectionStations != null && LeftIntersectionStations.Count > 0)
                                                            {
                                                                LeftIntersectionStations.Sort(StationComparer);
                                                            }

                                                            if (CenterIntersectionStations != null && CenterIntersectionStations.Count > 0)
                                                            {
                                                                CenterIntersectionStations.Sort(StationComparer);
                                                            }

                                                            if (RightIntersectionStations != null && RightIntersectionStations.Count > 0)
                                                            {
                                                                RightIntersectionStations.Sort(StationComparer);
                                                            }

                                                            // With the neighbor as primary, the stations are
                                                            // stored on the current wrapper as they are.
                                                            // AddRange copies the entries, so clearing the
                                                            // working lists later leaves the wrapper's lists
                                                            // intact.
                                                            if (!bProposedLessSourceWidth)
                                                            {
                                                                _CurrentFamilyInstanceComponentWrapper.CenterIntersectionStations.AddRange(CenterIntersectionStations);
                                                                _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations.AddRange(LeftIntersectionStations);
                                                                _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations.AddRange(RightIntersectionStations);
                                                            }

                                                            // With the current component as primary, the
                                                            // stations become start and end intersection
                                                            // containers instead. This happens only when left
                                                            // and right hold the same, non-zero number of
                                                            // entries; otherwise nothing from this neighbor is
                                                            // stored.
                                                            if (bProposedLessSourceWidth &&
                                                                LeftIntersectionStations.Count > 0 && LeftIntersectionStations.Count == RightIntersectionStations.Count)
                                                            {
                                                                bool bIsStationLeft = true;

                                                                // Both entries of pair x are relabelled with the
                                                                // neighbor's UniqueId as their primary placement.
                                                                // The stations inside a pair are matched by index y,
                                                                // and a pair whose inner counts differ produces no
                                                                // containers.
                                                                for (int x = 0; x < LeftIntersectionStations.Count; x++)
                                                                {
                                                                    LeftIntersectionStations[x].PrimaryPlacementId = PrimaryFamilyInstance2.UniqueId;
                                                                    RightIntersectionStations[x].PrimaryPlacementId = PrimaryFamilyInstance2.UniqueId;

                                                                    if (LeftIntersectionStations[x].IntersectionStations.Count == RightIntersectionStations[x].IntersectionStations.Count)
                                                                    {
                                                                        for (int y = 0; y < LeftIntersectionStations[x].IntersectionStations.Count; y++)
                                                                        {
                                                                            // Each y yields two containers. The starting one
                                                                            // comes from whichever side has the lower
                                                                            // PrimaryStation, and the ending one comes from the
                                                                            // other side. Example: left at 40 and right at 55
                                                                            // give a start from the left station and an end from
                                                                            // the right; on a tie, the left station starts.
                                                                            IntersectionInfo = new IntersectionContainer();
                                                                            IntersectionInfo.StartingIntersection = true;

                                                                            ProfileInfo = new ProfileContainer();

                                                                            if (LeftIntersectionStations[x].IntersectionStations[y].PrimaryStation <= RightIntersectionStations[x].IntersectionStations[y].PrimaryStation)
                                                                            {
                                                                                // The station point is projected onto one of the
                                                                                // primary's offset legs: the right one when
                                                                                // IsPrimaryLeft is set, the left one otherwise. A
                                                                                // return of 1700 makes the projected station the
                                                                                // profile station; any other return keeps the stored
                                                                                // PrimaryStation.
                                                                                bIsStationLeft = LeftIntersectionStations[x].IntersectionStations[y].IsPrimaryLeft;

                                                                                ProfileStation = GetIntersectionStationPoint(LeftIntersectionStations, x, y, false);
                                                                                if (ProfileStation != null && bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryRightOffsetLeg, ref xStartStation, ref xStartOffset) == 1700) ||
                                                                                    !bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryLeftOffsetLeg, ref xStartStation, ref xStartOffset) == 1700))
                                                                                {
                                                                                    ProfileInfo.Station = xStartStation;
                                                                                }
                                                                                else
                                                                                {
                                                                                    ProfileInfo.Station = LeftIntersectionStations[x].IntersectionStations[y].PrimaryStation;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // This mirrors the branch above for the case where
                                                                                // the right station comes first.
                                                                                bIsStationLeft = RightIntersectionStations[x].IntersectionStations[y].IsPrimaryLeft;

                                                                                ProfileStation = GetIntersectionStationPoint(RightIntersectionStations, x, y, false);
                                                                                if (ProfileStation != null && bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryRightOffsetLeg, ref xStartStation, ref xStartOffset) == 1700) ||
                                                                                    !bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryLeftOffsetLeg, ref xStartStation, ref xStartOffset) == 1700))
                                                                                {
                                                                                    ProfileInfo.Station = xStartStation;
                                                                                }
                                                                                else
                                                                                {
                                                                                    ProfileInfo.Station = RightIntersectionStations[x].IntersectionStations[y].PrimaryStation;
                                                                                }
                                                                            }

                                                                            // Each container holds exactly one profile, so a
                                                                            // station pair always turns into two single-profile
                                                                            // containers.
                                                                            IntersectionInfo.Profiles.Add(ProfileInfo);


                                                                            // The usage follows the side of the station that
                                                                            // produced the profile: LeftOnly for a station with
                                                                            // IsPrimaryLeft, RightOnly otherwise.
                                                                            if (bIsStationLeft)
                                                                            {
                                                                                IntersectionInfo.ProfileUsage = ProfileUsage.LeftOnly;
                                                                            }
                                                                            else
                                                                            {
                                                                                IntersectionInfo.ProfileUsage = ProfileUsage.RightOnly;
                                                                            }

                                                                            ProfileContainers.Add(IntersectionInfo);

                                                                            // The ending container repeats the same steps with
                                                                            // the sides swapped, so the station not used for the
                                                                            // start produces the end.
                                                                            IntersectionInfo = new IntersectionContainer();
                                                                            IntersectionInfo.StartingIntersection = false;

                                                                            ProfileInfo = new ProfileContainer();

                                                                            // The same comparison as for the start picks the
                                                                            // side, so the two containers of one y never use the
                                                                            // same station.
                                                                            if (LeftIntersectionStations[x].IntersectionStations[y].PrimaryStation <= RightIntersectionStations[x].IntersectionStations[y].PrimaryStation)
                                                                            {
                                                                                bIsStationLeft = RightIntersectionStations[x].IntersectionStations[y].IsPrimaryLeft;

                                                                                ProfileStation = GetIntersectionStationPoint(RightIntersectionStations, x, y, false);
                                                                                if (ProfileStation != null && bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryRightOffsetLeg, ref xStartStation, ref xStartOffset) == 1700) ||
                                                                                    !bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryLeftOffsetLeg, ref xStartStation, ref xStartOffset) == 1700))
                                                                                {
                                                                                    ProfileInfo.Station = xStartStation;
                                                                                }
                                                                                else
                                                                                {
                                                                                    ProfileInfo.Station = RightIntersectionStations[x].IntersectionStations[y].PrimaryStation;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                bIsStationLeft = LeftIntersectionStations[x].IntersectionStations[y].IsPrimaryLeft;

                                                                                ProfileStation = GetIntersectionStationPoint(LeftIntersectionStations, x, y, false);
                                                                                if (ProfileStation != null && bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryRightOffsetLeg, ref xStartStation, ref xStartOffset) == 1700) ||
                                                                                    !bIsStationLeft &&
                                                                                    (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(ProfileStation, PrimaryLeftOffsetLeg, ref xStartStation, ref xStartOffset) == 1700))
                                                                                {
                                                                                    ProfileInfo.Station = xStartStation;
                                                                                }
                                                                                else
                                                                                {
                                                                                    ProfileInfo.Station = LeftIntersectionStations[x].IntersectionStations[y].PrimaryStation;
                                                                                }
                                                                            }

                                                                            IntersectionInfo.Profiles.Add(ProfileInfo);

                                                                            if (bIsStationLeft)
                                                                            {
                                                                                IntersectionInfo.ProfileUsage = ProfileUsage.LeftOnly;
                                                                            }
                                                                            else
                                                                            {
                                                                                IntersectionInfo.ProfileUsage = ProfileUsage.RightOnly;
                                                                            }

                                                                            ProfileContainers.Add(IntersectionInfo);
                                                                        }
                                                                    }
                                                                }

                                                                // The containers are sorted with a comparer built
                                                                // with true and appended to the wrapper. The list is
                                                                // then cleared so the next neighbor starts from an
                                                                // empty list.
                                                                IntersectionContainerComparer IntersectionComparer = new IntersectionContainerComparer(true);
                                                                if (ProfileContainers != null && ProfileContainers.Count > 0)
                                                                {
                                                                    ProfileContainers.Sort(IntersectionComparer);
                                                                }

                                                                _CurrentFamilyInstanceComponentWrapper.IntersectionContainerList.AddRange(ProfileContainers);
                                                                ProfileContainers.Clear();
                                                            }

                                                            // The flag and the three working lists are reset
                                                            // before the next neighbor, because each neighbor's
                                                            // claims must start empty.
                                                            bForceProposedIntersectionPoints = false;

                                                            LeftIntersectionStations.Clear();
                                                            CenterIntersectionStations.Clear();
                                                            RightIntersectionStations.Clear();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The wrapper's lists are sorted once more after the last neighbor,
                        // because entries from several neighbors were appended one after another.
                        if (_CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations != null && _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations.Count > 0)
                        {
                            _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations.Sort(StationComparer);
                        }

                        if (_CurrentFamilyInstanceComponentWrapper.CenterIntersectionStations != null && _CurrentFamilyInstanceComponentWrapper.CenterIntersectionStations.Count > 0)
                        {
                            _CurrentFamilyInstanceComponentWrapper.CenterIntersectionStations.Sort(StationComparer);
                        }

                        if (_CurrentFamilyInstanceComponentWrapper.RightIntersectionStations != null && _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations.Count > 0)
                        {
                            _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations.Sort(StationComparer);
                        }
                    }
                    #endregion
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Sets up the intersection containers and stations of every component in the list against
        /// the others. The component whose chain id is _IgnoreChainID is skipped (its own were set up
        /// already) and left out of the others' profiles.
        /// </summary>
        public static void SetupAllIntersectionStationsForAllSiteComponents(Document _Document,
                                                                          TopographySurfaceContainer _ProposedSurface,
                                                                          TransactionContainer _TransactionContainer,
                                                                          string _IgnoreChainID,
                                                                          ref List<FamilyInstanceComponentWrapper> _AllFamilyInstanceComponentWrappers)
        {
            // Each wrapper is processed in list order against the whole list. When _IgnoreChainID
            // is not string.Empty, the wrapper with that chain id, compared ignoring case, is
            // skipped.
            for (int i = 0; i < _AllFamilyInstanceComponentWrappers.Count; i++)
            {
                if (_IgnoreChainID != string.Empty && string.Compare(_AllFamilyInstanceComponentWrappers[i].ChainID, _IgnoreChainID, true) == 0)
                {
                    continue;
                }

                // The entry is copied to a local because it is passed by ref. The result is
                // written back at the same index afterwards, so a wrapper replaced inside the call
                // still ends up in the list.
                FamilyInstanceComponentWrapper CurrentWrapper = _AllFamilyInstanceComponentWrappers[i];
                // A component not read yet gets its leg first, as the rebuild below does.
                if (CurrentWrapper.OriginalLeg == null && CurrentWrapper.ProposedLeg == null)
                    CurrentWrapper.CreateOriginalLeg(_ProposedSurface);
                // The overload taking _IgnoreChainID is used, so neighbors with that chain id are
                // also left out of this wrapper's pairing.
                SetupIntersectionContainersForSiteComponent(_Document, _TransactionContainer, _ProposedSurface, _IgnoreChainID,
                                                            _AllFamilyInstanceComponentWrappers, ref CurrentWrapper);
                _AllFamilyInstanceComponentWrappers[i] = CurrentWrapper;
            }
        }

        /// <summary>
        /// Sets up the intersection containers and stations of the selected component against all
        /// the others, when _bFindIntersectionStations is set, and puts the result back in place of
        /// the component's entry (same chain id) in the list.
        /// </summary>
        public static void SetupAllIntersectionStationsForSelectedSiteComponent(Document _Document,
                                                                              TopographySurfaceContainer _ProposedSurface,
                                                                              TransactionContainer _TransactionContainer,
                                                                              bool _bFindIntersectionStations,
                                                                              ref FamilyInstanceComponentWrapper _SelectedFamilyInstanceComponentWrapper,
                                                                              ref List<FamilyInstanceComponentWrapper> _AllFamilyInstanceComponentWrappers)
        {
            // Nothing happens unless the caller asks for stations and passes a selected wrapper.
            if (!_bFindIntersectionStations || _SelectedFamilyInstanceComponentWrapper == null)
            {
                return;
            }

            // The containers are set up from the placed type; a type chosen in the session stays the proposed one.
            FamilySymbol ChosenFamilySymbol = _SelectedFamilyInstanceComponentWrapper.ProposedFamilySymbol;
            // The crossings with the others are found again first, their stations kept on the component.
            List<Eps_Point> GradeAndElevationPnts = new List<Eps_Point>();
            FindAllGradeAndElevationPointsInIntersection(_Document, _ProposedSurface, _TransactionContainer, true,
                _SelectedFamilyInstanceComponentWrapper, _AllFamilyInstanceComponentWrappers, ref GradeAndElevationPnts);
            // This overload passes an empty ignore chain id, so no neighbor is left out. It
            // overwrites ProposedFamilySymbol whenever a type is found for the instance, which is
            // why the chosen symbol is saved before the call and restored after it.
            SetupIntersectionContainersForSiteComponent(_Document, _TransactionContainer, _ProposedSurface,
                                                        _AllFamilyInstanceComponentWrappers, ref _SelectedFamilyInstanceComponentWrapper);
            if (ChosenFamilySymbol != null)
            {
                _SelectedFamilyInstanceComponentWrapper.ProposedFamilySymbol = ChosenFamilySymbol;
            }

            // Only the first entry whose chain id matches, ignoring case, is replaced. If none
            // matches, the list is left unchanged and only the ref wrapper carries the result.
            for (int i = 0; i < _AllFamilyInstanceComponentWrappers.Count; i++)
            {
                if (string.Compare(_AllFamilyInstanceComponentWrappers[i].ChainID, _SelectedFamilyInstanceComponentWrapper.ChainID, true) == 0)
                {
                    _AllFamilyInstanceComponentWrappers[i] = _SelectedFamilyInstanceComponentWrapper;
                    break;
                }
            }
        }

        /// <summary>
        /// Sets up intersection containers based on components, on the new controlling grade generated from the profile man
        /// and has the ability to ignore plantings from calculated the new profiles it also has the ability to take in
        /// any component and just only caclulates the profiles for it otherwise it will calculate for all components entered
        /// </summary>
        /// <param name="_Document">The current revit document</param>
        /// <param name="_TransactionContainer">Wrapper class for creating new transactions</param>
        /// <param name="_ProposedSurface">The new controlling grade generated from the profile man</param>
        /// <param name="_CommonFamilyInstanceComponentWrappers">All of the components to calculate</param>
        /// <param name="_CurFamilyInstanceComponentWrapper">Only a specific component to calculate profiles for</param>
        private static void SetupIntersectionContainersForSiteComponent(Document _Document,
                                                                        TransactionContainer _TransactionContainer,
                                                                        TopographySurfaceContainer _ProposedSurface,
                                                                        List<FamilyInstanceComponentWrapper> _CommonFamilyInstanceComponentWrappers,
                                                                        ref FamilyInstanceComponentWrapper _CurFamilyInstanceComponentWrapper)
        {
            // Delegates to the full overload with string.Empty as the ignored chain id.
            SetupIntersectionContainersForSiteComponent(_Document,
                                                        _TransactionContainer,
                                                        _ProposedSurface,
                                                        string.Empty,
                                                        _CommonFamilyInstanceComponentWrappers,
                                                        ref _CurFamilyInstanceComponentWrapper);
        }

        /// <summary>
        /// Sets up intersection containers based on components, on the new controlling grade generated from the profile man
        /// and has the ability to ignore plantings from calculated the new profiles it also has the ability to take in
        /// any component and just only caclulates the profiles for it otherwise it will calculate for all components entered
        /// </summary>
        /// <param name="_Document">The current revit document</param>
        /// <param name="_TransactionContainer">Wrapper class for creating new transactions</param>
        /// <param name="_ProposedSurface">The new controlling grade generated from the profile man</param>
        /// <param name="_IgnoreChainID">Chain id of the components that are skipped when calculating the new profiles</param>
        /// <param name="_CommonFamilyInstanceComponentWrappers">All of the components to calculate</param>
        /// <param name="_CurFamilyInstanceComponentWrapper">Only a specific component to calculate profiles for</param>
        private static void SetupIntersectionContainersForSiteComponent(Document _Document,
                                                                       TransactionContainer _TransactionContainer,
                                                                       TopographySurfaceContainer _ProposedSurface,
                                                                       string _IgnoreChainID,
                                                                       List<FamilyInstanceComponentWrapper> _CommonFamilyInstanceComponentWrappers,
                                                                       ref FamilyInstanceComponentWrapper _CurFamilyInstanceComponentWrapper)
        {
            // OffsetLegs is only a by-ref output of FindOffsetLegWrappers and is cleared
            // afterwards. ProfileContainers gathers the containers that call returns.
            List<IntersectionContainer> ProfileContainers = new List<IntersectionContainer>();
            List<OffsetLegWrapper> OffsetLegs = new List<OffsetLegWrapper>();
            // CenterStations and CenterPoints are built together from the center stations. A point
            // is added only when one is found, so the point list can be shorter than the station
            // list.
            List<double> CenterStations = new List<double>();
            List<Eps_Point> CenterPoints = new List<Eps_Point>();
            Eps_Point CenterPoint = null;

            // The container list is replaced before the station pass, because that pass appends
            // its own containers to it. Replacing it later would drop those containers, and not
            // replacing it would keep containers from an earlier run.
            _CurFamilyInstanceComponentWrapper.IntersectionContainerList = new List<IntersectionContainer>();

            // A local copy is passed by ref and copied back, so a wrapper the station pass
            // replaces becomes the caller's wrapper too.
            FamilyInstanceComponentWrapper tempFamilyInstanceComponentWrapper = _CurFamilyInstanceComponentWrapper;

            //Get the Center Intersections Stations
            SetupIntersectionStationsOnlyForSelectedSiteComponent(_Document,
                                                                _ProposedSurface,
                                                                _TransactionContainer,
                                                                _IgnoreChainID,
                                                                _CommonFamilyInstanceComponentWrappers, ref tempFamilyInstanceComponentWrapper);

            _CurFamilyInstanceComponentWrapper = tempFamilyInstanceComponentWrapper;

            // A copy of the leg is taken before it is split and re-elevated. FindOffsetLegWrappers
            // then gets both the leg as it was and the rebuilt leg.
            Eps_Leg OriginalLegWorkingSet = Eps_Leg.CopyLeg(_CurFamilyInstanceComponentWrapper.InstanceLeg);

            if (_CurFamilyInstanceComponentWrapper.CenterIntersectionStations.Count > 0)
            {
                //Add the stations to be inserted into the originating leg
                for (int x = 0; x < _CurFamilyInstanceComponentWrapper.CenterIntersectionStations.Count; x++)
                {
                    for (int y = 0; y < _CurFamilyInstanceComponentWrapper.CenterIntersectionStations[x].IntersectionStations.Count; y++)
                    {
                        // Every station inside every center container is collected. Example: two
                        // containers holding 2 and 1 stations give three split stations.
                        CenterStations.Add(_CurFamilyInstanceComponentWrapper.CenterIntersectionStations[x].IntersectionStations[y].Station);

                        CenterPoint = GetIntersectionStationPoint(_CurFamilyInstanceComponentWrapper.CenterIntersectionStations, x, y, false);

                        if (CenterPoint != null)
                        {
                            CenterPoints.Add(CenterPoint);
                        }
                    }
                }
            }

            //Insert the stations into the original leg
            _CurFamilyInstanceComponentWrapper.InstanceLeg = _CurFamilyInstanceComponentWrapper.InstanceLeg.SplitLegAtStations(CenterStations);

            //Get the elevation alont he leg
            _CurFamilyInstanceComponentWrapper.InstanceLeg = _CurFamilyInstanceComponentWrapper.InstanceLeg.ApplyElevationsToLeg(null, false, false, 0.0, CenterPoints);

            // The leg is now split and elevated, and the type is read again for the offset widths.
            // For a street, the transition station distance is minus the pavement depth, and the
            // elevation distance is minus half the width times the cross slope. For a sidewalk
            // only the station distance is set, and the elevation distance stays 0.0.
            double xTransitionStationWidthDist = 0.0;
            double xTrasnitionElevationWidthDist = 0.0;
            double dProposedWidth = 0.0;
            double dLaneWidth = 0.0;

            IxnelixID FamilyIxnelixID = IxnelixID.Sidewalk;
            Parameter ProposedParameter = null;
            FamilyInstance ProposedFamilyInstance = null;
            FamilySymbol ProposedFamilySymbol = null;

            //Find all necessary parameters
            ProposedFamilyInstance = _CurFamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();

            // With no existing instance, every width stays 0.0 and the kind stays Sidewalk, so
            // FindOffsetLegWrappers gets zero widths.
            if (ProposedFamilyInstance != null)
            {
                ProposedParameter = (ProposedFamilyInstance as Element).LookupParameter(SITES.Utilities.RevitParameters.LocateTypeGenericFamilyParameter);

                if (ProposedParameter != null)
                {
                    foreach (int ProposedValue in System.Enum.GetValues(typeof(IxnelixID)))
                    {
                        if (String.Compare(ProposedParameter.AsString(), ProposedValue.ToString("000"), true) == 0)
                        {
                            FamilyIxnelixID = (IxnelixID)System.Enum.ToObject(typeof(IxnelixID), ProposedValue);

                            break;
                        }
                    }
                }

                // Unlike the station pass, which keeps a symbol already on the wrapper, this
                // overwrites ProposedFamilySymbol whenever a symbol is found.
                ProposedFamilySymbol = RevitUtility.FindFamilyTypeSymbol(_Document, ProposedFamilyInstance, FamilyIxnelixID);

                if (ProposedFamilySymbol != null)
                {
                    _CurFamilyInstanceComponentWrapper.ProposedFamilySymbol = ProposedFamilySymbol;

                    if (FamilyIxnelixID == IxnelixID.Street)
                    {
                        // The lane width is reset here so a missing lane width parameter gives a
                        // width of 0.0 rather than a value left from earlier.
                        dLaneWidth = 0.0;

                        ProposedParameter = ProposedFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetLaneWidthParameter);

                        if (ProposedParameter != null)
                        {
                            dLaneWidth = ProposedParameter.AsDouble();
                        }

                        ProposedParameter = ProposedFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetNumberOfLanesParameter);

                        if (ProposedParameter != null)
                        {
                            dProposedWidth = dLaneWidth * ProposedParameter.AsInteger();
                        }

                        ProposedParameter = ProposedFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetCrossSlopeParameter);

                        if (ProposedParameter != null)
                        {
                            xTrasnitionElevationWidthDist = (-dProposedWidth / 2.0) * ProposedParameter.AsDouble();
                        }

                        ProposedParameter = ProposedFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.StreetPavementDepthParameter);

                        if (ProposedParameter != null)
                        {
                            // Example: a pavement depth of 0.5 gives a transition station distance
                            // of -0.5.
                            xTransitionStationWidthDist = -ProposedParameter.AsDouble();
                        }
                    }
                    else if (FamilyIxnelixID == IxnelixID.Sidewalk)
                    {
                        ProposedParameter = ProposedFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.SideWalkWidthParameter);

                        if (ProposedParameter != null)
                        {
                            dProposedWidth = ProposedParameter.AsDouble();
                        }

                        ProposedParameter = ProposedFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.SideWalkPavementDepthParameter);

                        if (ProposedParameter != null)
                        {
                            xTransitionStationWidthDist = -ProposedParameter.AsDouble();
                        }
                    }
                }
            }

            // Half the width goes to each side, and the intersection radius is 0.0. Example: a
            // sidewalk 6 wide with a pavement depth of 0.5 passes 3.0 left, 3.0 right, -0.5 and
            // 0.0.
            FindOffsetLegWrappers(OriginalLegWorkingSet,
                                  _CurFamilyInstanceComponentWrapper.InstanceLeg,
                                  _CurFamilyInstanceComponentWrapper.LeftIntersectionStations,
                                  _CurFamilyInstanceComponentWrapper.CenterIntersectionStations,
                                  _CurFamilyInstanceComponentWrapper.RightIntersectionStations,
                                  FamilyIxnelixID,
                                  dProposedWidth / 2.0, //left width
                                  dProposedWidth / 2.0, //right width
                                  0.0, //Intersection Radius
                                  xTransitionStationWidthDist, //TransitionStation
                                  xTrasnitionElevationWidthDist, //TransitionElevation
                                  ref OffsetLegs,
                                  ref ProfileContainers);

            //Intersection Container Lists
            OffsetLegs.Clear();

            // The returned containers are appended after the ones the station pass already put on
            // the wrapper.
            if (ProfileContainers.Count > 0)
            {
                _CurFamilyInstanceComponentWrapper.IntersectionContainerList.AddRange(ProfileContainers);
                ProfileContainers.Clear();
            }
        }

        #endregion Public Static Methods
    }
}
