/*
 * Finds grade and elevation points around the crossings of a street or sidewalk with others of the
 * same type, and keeps each crossing's intersection stations on the component wrappers. For each
 * other wrapper whose leg list crosses the current one, it builds offset boundary legs from both
 * widths and checks the stations already stored for the pair. It then works out the crossing
 * through FindIntersectionStationAndProfiles. When stations are to be found, it lets the user
 * change curb-return radii through ChangeIntersectionRadius before StoreIntersectionStations
 * writes them back. The sorted stations become station ranges along the current leg list, and leg
 * midpoints at range ends plus leg vertices inside ranges go into the caller's list without 2D
 * duplicates. RemoveAllIntersectionStationsForCommonSiteComponents empties the stored lists so
 * that a later pass treats each crossing as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.UI;
using SITES;
using SITES.Utilities;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;


namespace DraviLix
{
	public partial class TopographySurfaceManagement
	{
		/// <summary>
		/// Adds to _GradeAndElevationPnts the points where the current street or sidewalk meets
		/// others of its own type; any other type adds nothing. A point already in the list, by the
		/// 2D duplicate check, is not added again. As a side effect, the ProposedFamilySymbol and
		/// stored station lists of the current wrapper, and the symbols of crossing wrappers, may
		/// be set. A false result from FindIntersectionStationAndProfiles ends the whole method,
		/// and points added for earlier pairs stay in the list.
		/// </summary>
		public static void FindAllGradeAndElevationPointsInIntersection(Autodesk.Revit.DB.Document _Document, TopographySurfaceContainer _ProposedSurface, TransactionContainer _TransactionContainer, bool _bFindIntersectionStations, FamilyInstanceComponentWrapper _CurrentFamilyInstanceComponentWrapper, List<FamilyInstanceComponentWrapper> _CommonFamilyInstanceComponentWrappers, ref List<Eps_Point> _GradeAndElevationPnts)
		{
			Eps_Point pnt = null;
			List<IntersectionContainer> legIntersections = new List<IntersectionContainer>();
			List<IntersectionStationContainer> finalIntersectionStations = new List<IntersectionStationContainer>();
			List<IntersectionStationContainer> existingLeftIntersections = new List<IntersectionStationContainer>();
			List<IntersectionStationContainer> existingRightIntersections = new List<IntersectionStationContainer>();
			FamilyInstance otherFamilyInstance = null;
			// Both type IDs start as Sidewalk, so an instance whose type parameter is missing or
			// matches no value is handled as a sidewalk.
			IxnelixID otherFamilyInstanceGenericObjectID = IxnelixID.Sidewalk;
			IxnelixID currentFamilyInstanceGenericObjectID = IxnelixID.Sidewalk;
			FamilyInstance currentFamilyInstance;
			FamilySymbol currentIntersectingFamilySymbol;
			Parameter tmpParam;
			Eps_Leg leftBoundaryLeg = null;
			Eps_Leg rightBoundaryLeg = null;
			Eps_Leg leftIntersection = null;
			Eps_Leg rightIntersection = null;
			Eps_Leg leg = null;
			Eps_Leg leg2 = null;
			Eps_Leg legWithIP = null;
			Eps_Leg currentLeg = null;
			List<Eps_Point> intersectToInsert = new List<Eps_Point>();
			int retValue = 0, iCount = 0;
			double dRadius = 0.0, dOffset = 0.0, dILength = 0.0, dSLength = 0.0, dIWidth = 0.0, dSWidth = 0.0, dCrossSlope = 0.0, dLeftMaxCurveOffset = 0.0, dRightMaxCurveOffset = 0.0, dFromStation = 0.0, dToStation = 0.0, dILegLength = 0.0, dSStationOnLeg = 0.0, dSOffsetOnLeg = 0.0;
			// Start and end stations along the current leg list; entries at the same index form
			// one range whose points are gathered below.
			List<double> startStationValues = new List<double>();
			List<double> endStationValues = new List<double>();
			bool bIntersectionAlreadyFound = false, bIntersectionStationIsSolid = true, bIsFirstIntersectionFourWay = false;


			// Without an existing instance no type or symbol is read, and the type keeps its
			// Sidewalk default.
			currentFamilyInstance = _CurrentFamilyInstanceComponentWrapper.GetFirstExistingFamilyInstance();
			if (currentFamilyInstance != null)
			{
				tmpParam = currentFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
				if (tmpParam != null)
				{
					// The parameter holds the type as a three-digit code: each enum value is
					// formatted with "000" (7 becomes "007") and compared ignoring case, and the
					// first match wins.
					foreach (int iValue in Enum.GetValues(typeof(IxnelixID)))
					{
						if (string.Compare(tmpParam.AsString(), iValue.ToString("000"), true) == 0)
						{
							currentFamilyInstanceGenericObjectID = (IxnelixID)Enum.ToObject(typeof(IxnelixID), iValue);
							break;
						}
					}
				}

				// A symbol already on the wrapper is kept; only a missing one is looked up, and
				// the widths below are read from it.
				if (_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol == null)
				{
					currentIntersectingFamilySymbol = RevitUtility.FindFamilyTypeSymbol(_Document, currentFamilyInstance, currentFamilyInstanceGenericObjectID);
					if (currentIntersectingFamilySymbol != null)
					{
						_CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol = currentIntersectingFamilySymbol;
					}
				}
			}
			// Only Street and Sidewalk are handled; every other type leaves the point list
			// unchanged.
			switch (currentFamilyInstanceGenericObjectID)
			{
				case IxnelixID.Street:
				case IxnelixID.Sidewalk:
					if (currentFamilyInstanceGenericObjectID == IxnelixID.Street)
					{
						// The default radius of 5 is used only when both the radius and the
						// transition settings are missing. If only one is found, the other stays
						// at zero.
						if (!ApplicationUtility.Settings.eplSetE_GetSetting("StreetIntersectionDefaultRadius", ref dRadius) &
							!ApplicationUtility.Settings.eplSetE_GetSetting("StreetIntersectionDefaultTransitioningDistance", ref dOffset))
						{
							dRadius = 5;
						}
						// The null-conditional lookups leave a width at zero when the wrapper has
						// no symbol. A street's full width is lane width times lane count, e.g. 12
						// with 2 lanes gives 24.
						tmpParam = _CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol?.LookupParameter(RevitParameters.StreetLaneWidthParameter);
						if (tmpParam != null)
						{
							dILength = tmpParam.AsDouble();
						}
						tmpParam = _CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol?.LookupParameter(RevitParameters.StreetNumberOfLanesParameter);
						if (tmpParam != null)
						{
							dIWidth = dILength * tmpParam.AsInteger();
						}
						tmpParam = _CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol?.LookupParameter(RevitParameters.StreetCrossSlopeParameter);
						if (tmpParam != null)
						{
							dLeftMaxCurveOffset = (-dSWidth / 2.0) * tmpParam.AsDouble();
						}
					}
					else if (currentFamilyInstanceGenericObjectID == IxnelixID.Sidewalk)
					{
						// Same default rule as for streets, read from the sidewalk settings; the
						// non-short-circuit & makes both settings be read either way.
						if (!ApplicationUtility.Settings.eplSetE_GetSetting("SideWalkIntersectionDefaultRadius", ref dRadius) &
							!ApplicationUtility.Settings.eplSetE_GetSetting("SideWalkIntersectionDefaultTransitioningDistance", ref dOffset))
						{
							dRadius = 5;
						}
						tmpParam = _CurrentFamilyInstanceComponentWrapper.ProposedFamilySymbol?.LookupParameter(RevitParameters.SideWalkWidthParameter);
						if (tmpParam != null)
						{
							dIWidth = tmpParam.AsDouble();
						}
					}

					// With a null list no crossing is looked for and nothing is added.
					if (_CommonFamilyInstanceComponentWrappers != null)
					{
						for (int i = 0; i < _CommonFamilyInstanceComponentWrappers.Count; i++)
						{
							// A wrapper on the same chain as the current one is never treated as a
							// crossing.
							if (_CurrentFamilyInstanceComponentWrapper.ChainID == _CommonFamilyInstanceComponentWrappers[i].ChainID)
							{
								continue;
							}
							// Both boundary legs are offset by half the current width, left with
							// side 1 and right with side 2. They are built for the first pair and
							// reused for every later pair.
							if (leftBoundaryLeg == null)
							{
								// The current leg list is made from the proposed surface when
								// first needed; the offsets and every later step read it.
								if (_CurrentFamilyInstanceComponentWrapper.InstanceLeg == null)
								{
									_CurrentFamilyInstanceComponentWrapper.CreateProposedLeg(_ProposedSurface);
								}

								leftBoundaryLeg = new Eps_Leg();
								RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.InstanceLeg, dIWidth / 2.0, 1, ref leftBoundaryLeg, true);
								rightBoundaryLeg = new Eps_Leg();
								RevitGeometry.OffsetLegList(_CurrentFamilyInstanceComponentWrapper.InstanceLeg, dIWidth / 2.0, 2, ref rightBoundaryLeg, true);
							}

							otherFamilyInstance = _CommonFamilyInstanceComponentWrappers[i].GetFirstExistingFamilyInstance();
							if (otherFamilyInstance != null)
							{
								tmpParam = otherFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
								if (tmpParam != null)
								{
									foreach (int iValue in Enum.GetValues(typeof(IxnelixID)))
									{
										if (string.Compare(tmpParam.AsString(), iValue.ToString("000"), true) == 0)
										{
											otherFamilyInstanceGenericObjectID = (IxnelixID)Enum.ToObject(typeof(IxnelixID), iValue);
											break;
										}
									}
								}

								// Only crossings of the same type go on: street with street,
								// sidewalk with sidewalk.
								if (currentFamilyInstanceGenericObjectID == otherFamilyInstanceGenericObjectID)
								{
									// The other leg list is also made on demand; if it still
									// cannot be made, the pair is skipped.
									if (_CommonFamilyInstanceComponentWrappers[i].InstanceLeg == null)
									{
										_CommonFamilyInstanceComponentWrappers[i].CreateProposedLeg(_ProposedSurface);
									}

									if (_CommonFamilyInstanceComponentWrappers[i].InstanceLeg != null)
									{
										if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[i].InstanceLeg.LegStartPnt, _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegStartPnt, dIWidth / 2.0))
										{
											EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[i].InstanceLeg.LegEndPnt, _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegStartPnt, dIWidth / 2.0);
										}
										if (!EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[i].InstanceLeg.LegEndPnt, _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegEndPnt, dIWidth / 2.0))
										{
											EPShared.eplGeoE_ArePntsDuplicates2D(_CommonFamilyInstanceComponentWrappers[i].InstanceLeg.LegStartPnt, _CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegEndPnt, dIWidth / 2.0);
										}
										iCount = 0;
										// The two leg lists are intersected with half the current
										// width as tolerance; the pair goes on only when the call
										// returns 0 and reports at least one crossing.
										if (RevitGeometry.eplGeoE_IntersectTwoLegLists(_CommonFamilyInstanceComponentWrappers[i].InstanceLeg, _CurrentFamilyInstanceComponentWrapper.InstanceLeg, ref intersectToInsert, ref iCount, dIWidth / 2.0) == 0 && iCount > 0)
										{
											// The other's symbol is looked up again here and
											// replaces any symbol its wrapper held.
											currentIntersectingFamilySymbol = RevitUtility.FindFamilyTypeSymbol(_Document, otherFamilyInstance, otherFamilyInstanceGenericObjectID);
											if (currentIntersectingFamilySymbol != null)
											{
												_CommonFamilyInstanceComponentWrappers[i].ProposedFamilySymbol = currentIntersectingFamilySymbol;

												if (otherFamilyInstanceGenericObjectID == IxnelixID.Street)
												{
													dILength = 0.0;
													tmpParam = currentIntersectingFamilySymbol.LookupParameter(RevitParameters.StreetLaneWidthParameter);
													if (tmpParam != null)
													{
														dILength = tmpParam.AsDouble();
													}
													tmpParam = currentIntersectingFamilySymbol.LookupParameter(RevitParameters.StreetNumberOfLanesParameter);
													if (tmpParam != null)
													{
														dSWidth = dILength * tmpParam.AsInteger();
													}
													tmpParam = currentIntersectingFamilySymbol.LookupParameter(RevitParameters.StreetCrossSlopeParameter);
													if (tmpParam != null)
													{
														// The drop across half the other street's width from
														// its cross slope: 24 wide at 0.02 gives -12 × 0.02
														// = -0.24. It is passed on as the curve offset and,
														// to the dialog, as the subgrade elevation
														// adjustment; for sidewalks it is not set here.
														dRightMaxCurveOffset = (-dSWidth / 2.0) * tmpParam.AsDouble();
													}
												}
												else if (otherFamilyInstanceGenericObjectID == IxnelixID.Sidewalk)
												{
													tmpParam = currentIntersectingFamilySymbol.LookupParameter(RevitParameters.SideWalkWidthParameter);
													if (tmpParam != null)
													{
														dSWidth = tmpParam.AsDouble();
													}
												}
												// A crossing whose other width is zero or unknown
												// adds nothing.
												if (dSWidth > 0.0)
												{
													Eps_Leg leftBoundaryLegOfOtherIntersectingLeg = new Eps_Leg();
													RevitGeometry.OffsetLegList(_CommonFamilyInstanceComponentWrappers[i].InstanceLeg, dSWidth / 2.0, 1, ref leftBoundaryLegOfOtherIntersectingLeg, true);
													Eps_Leg rightBoundaryLegOfOtherIntersectingLeg = new Eps_Leg();
													RevitGeometry.OffsetLegList(_CommonFamilyInstanceComponentWrappers[i].InstanceLeg, dSWidth / 2.0, 2, ref rightBoundaryLegOfOtherIntersectingLeg, true);

													// Each pair starts as not handled yet. The search runs
													// from the last index down to zero. A break can end it
													// early, so any match found before the break has
													// already been added to the existing list.
													bIntersectionAlreadyFound = false;
													for (int iCurrentIntersectionStations = _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations.Count - 1; iCurrentIntersectionStations >= 0; iCurrentIntersectionStations--)
													{
														// A station stored with the other as primary and the
														// current as secondary is one this wrapper holds for
														// the pair. It is gathered for reuse, and whether
														// the crossing is solid then follows
														// _bFindIntersectionStations.
														if (string.Compare(otherFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations[iCurrentIntersectionStations].PrimaryPlacementId, true) == 0 &&
															string.Compare(currentFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations[iCurrentIntersectionStations].SecondaryPlacementId, true) == 0)
														{
															bIntersectionAlreadyFound = false;
															bIntersectionStationIsSolid = _bFindIntersectionStations;
															existingLeftIntersections.Add(_CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations[iCurrentIntersectionStations]);
														}
														else if (string.Compare(currentFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations[iCurrentIntersectionStations].PrimaryPlacementId, true) == 0 &&
															string.Compare(otherFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations[iCurrentIntersectionStations].SecondaryPlacementId, true) == 0)
														{
															bIntersectionAlreadyFound = true;
															break;
														}
													}

													if (!bIntersectionAlreadyFound)
													{
														// The right stations are searched by the same rules,
														// and only when the left search found no handled
														// pair.
														for (int iCurrentIntersectionStations = _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations.Count - 1; iCurrentIntersectionStations >= 0; iCurrentIntersectionStations--)
														{
															if (string.Compare(otherFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations[iCurrentIntersectionStations].PrimaryPlacementId, true) == 0 &&
																string.Compare(currentFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations[iCurrentIntersectionStations].SecondaryPlacementId, true) == 0)
															{
																bIntersectionAlreadyFound = false;
																bIntersectionStationIsSolid = _bFindIntersectionStations;
																existingRightIntersections.Add(_CurrentFamilyInstanceComponentWrapper.RightIntersectionStations[iCurrentIntersectionStations]);
															}
															else if (string.Compare(currentFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations[iCurrentIntersectionStations].PrimaryPlacementId, true) == 0 &&
																string.Compare(otherFamilyInstance.UniqueId, _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations[iCurrentIntersectionStations].SecondaryPlacementId, true) == 0)
															{
																bIntersectionAlreadyFound = true;
																break;
															}
														}
														if (!bIntersectionAlreadyFound)
														{
															// The first crossing along the current leg is a starting
															// one, as in a four-way crossing, when the current leg
															// starts outside the other's width.
															RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_CurrentFamilyInstanceComponentWrapper.InstanceLeg.LegStartPnt, _CommonFamilyInstanceComponentWrappers[i].InstanceLeg, ref dSStationOnLeg, ref dSOffsetOnLeg);
															// With the other 24 wide, an offset of 15 from its
															// leg is beyond 12, so the flag is true; an offset
															// of 5 lies inside and gives false.
															bIsFirstIntersectionFourWay = Math.Abs(dSOffsetOnLeg) > dSWidth / 2.0;
															// The existing lists hold the pair's stored
															// stations, which are empty for a new pair, and
															// finalIntersectionStations receives the centre
															// stations.
															if (FindIntersectionStationAndProfiles(_CurrentFamilyInstanceComponentWrapper.InstanceLeg, rightBoundaryLeg, leftBoundaryLeg, _CommonFamilyInstanceComponentWrappers[i].InstanceLeg, rightBoundaryLegOfOtherIntersectingLeg, leftBoundaryLegOfOtherIntersectingLeg, dSWidth, dRightMaxCurveOffset, dRadius, dOffset, bIntersectionStationIsSolid,
																		bIsFirstIntersectionFourWay, 0.0, _Document, _TransactionContainer, otherFamilyInstanceGenericObjectID, ref existingLeftIntersections, ref finalIntersectionStations, ref existingRightIntersections) == false)
															{
																return;
															}
															// When the stations are to be found, the crossing's
															// radii may be changed in the dialog (kept when it is
															// finished, the defaults when it is cancelled), and its
															// stations, named by the pair, replace those the current
															// one held.
															if (_bFindIntersectionStations && existingLeftIntersections.Count > 0)
															{
																bIntersectionStationIsSolid = ChangeIntersectionRadius(_Document, _TransactionContainer, otherFamilyInstanceGenericObjectID, leftBoundaryLegOfOtherIntersectingLeg, rightBoundaryLegOfOtherIntersectingLeg, rightBoundaryLeg, leftBoundaryLeg, dRightMaxCurveOffset, bIsFirstIntersectionFourWay, 0.0, existingLeftIntersections, existingRightIntersections);
																FindIntersectionStationAndProfiles(_CurrentFamilyInstanceComponentWrapper.InstanceLeg, rightBoundaryLeg, leftBoundaryLeg, _CommonFamilyInstanceComponentWrappers[i].InstanceLeg, rightBoundaryLegOfOtherIntersectingLeg, leftBoundaryLegOfOtherIntersectingLeg, dSWidth, dRightMaxCurveOffset, dRadius, dOffset, bIntersectionStationIsSolid,
																	bIsFirstIntersectionFourWay, 0.0, _Document, _TransactionContainer, otherFamilyInstanceGenericObjectID, ref existingLeftIntersections, ref finalIntersectionStations, ref existingRightIntersections);
																StoreIntersectionStations(otherFamilyInstance.UniqueId, currentFamilyInstance.UniqueId, existingLeftIntersections, _CurrentFamilyInstanceComponentWrapper.LeftIntersectionStations);
																StoreIntersectionStations(otherFamilyInstance.UniqueId, currentFamilyInstance.UniqueId, finalIntersectionStations, _CurrentFamilyInstanceComponentWrapper.CenterIntersectionStations);
																StoreIntersectionStations(otherFamilyInstance.UniqueId, currentFamilyInstance.UniqueId, existingRightIntersections, _CurrentFamilyInstanceComponentWrapper.RightIntersectionStations);
															}
															// Reset so that the next pair starts as solid unless
															// its own stored stations set it otherwise.
															bIntersectionStationIsSolid = true;

															// Sorted by the comparer so that the ranges built
															// below follow the order of the stations.
															IntersectionStationContainerComparer isc = new IntersectionStationContainerComparer(true);
															if (finalIntersectionStations != null && finalIntersectionStations.Count > 0)
															{
																finalIntersectionStations.Sort(isc);
															}

															// A starting station opens a range, and when it is
															// the last one the range runs to the full leg-list
															// length. An ending station closes a range, and when
															// it is the first one the range opens at 0. For
															// example, an ending station at 40 followed by a
															// starting one at 120 on a 300-long list gives the
															// ranges 0 to 40 and 120 to 300.
															for (int ifinalIntersectionStations = 0; ifinalIntersectionStations < finalIntersectionStations.Count; ifinalIntersectionStations++)
															{
																for (int iSub = 0; iSub < finalIntersectionStations[ifinalIntersectionStations].IntersectionStations.Count; iSub++)
																{
																	if (finalIntersectionStations[ifinalIntersectionStations].IntersectionStations[iSub].StartingIntersection == true)
																	{
																		startStationValues.Add(finalIntersectionStations[ifinalIntersectionStations].IntersectionStations[iSub].Station);
																		if (iSub == (finalIntersectionStations[ifinalIntersectionStations].IntersectionStations.Count - 1))
																		{
																			endStationValues.Add(RevitGeometry.eplGeoE_CalcLegListLength(_CurrentFamilyInstanceComponentWrapper.InstanceLeg));
																		}
																	}
																	else
																	{
																		if (iSub == 0)
																		{
																			startStationValues.Add(0.0);
																		}
																		endStationValues.Add(finalIntersectionStations[ifinalIntersectionStations].IntersectionStations[iSub].Station);
																	}
																}
															}
															// Each range adds the midpoint of the leg holding
															// its start station, the midpoint of the leg holding
															// its end station, and the leg vertices whose
															// stations fall inside it.
															for (int iIndex = 0; iIndex < startStationValues.Count; iIndex++)
															{
																pnt = new Eps_Point();
																if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CurrentFamilyInstanceComponentWrapper.InstanceLeg, startStationValues[iIndex], 0.0, ref pnt, ref leg) == 0)
																{
																	// The point at the station itself is replaced: the
																	// leg found for that station gives the grade point,
																	// either its line midpoint or the point halfway
																	// along its arc.
																	pnt = new Eps_Point();
																	dILegLength = RevitGeometry.eplGeoE_CalcLegLength(leg);
																	if (leg.Line != null)
																	{
																		EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(leg.Line.StartPnt, leg.Line.EndPnt, ref pnt);
																	}
																	else if (leg.Arc != null)
																	{
																		EPShared.eplGeoE_FindStaOffPointAlongArc(leg.Arc, (dILegLength / 2.0), 0.0, ref pnt);
																	}
																	// The loop breaks at the first 2D duplicate, so
																	// iCount reaching Count means no duplicate was
																	// found.
																	for (iCount = 0; iCount < _GradeAndElevationPnts.Count; iCount++)
																	{
																		if (EPShared.eplGeoE_ArePntsDuplicates2D(pnt, _GradeAndElevationPnts[iCount]))
																		{
																			break;
																		}
																	}
																	if (iCount == _GradeAndElevationPnts.Count)
																	{
																		_GradeAndElevationPnts.Add(pnt);
																	}
																}

																pnt = new Eps_Point();

																if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CurrentFamilyInstanceComponentWrapper.InstanceLeg, endStationValues[iIndex], 0.0, ref pnt, ref leg) == 0)
																{
																	pnt = new Eps_Point();
																	dILegLength = RevitGeometry.eplGeoE_CalcLegLength(leg);
																	if (leg.Line != null)
																	{
																		EPShared.eplGeoE_CalcMidPointBetweenTwoPoints(leg.Line.StartPnt, leg.Line.EndPnt, ref pnt);
																	}
																	else if (leg.Arc != null)
																	{
																		EPShared.eplGeoE_FindStaOffPointAlongArc(leg.Arc, (dILegLength / 2.0), 0.0, ref pnt);
																	}
																	for (iCount = 0; iCount < _GradeAndElevationPnts.Count; iCount++)
																	{
																		if (EPShared.eplGeoE_ArePntsDuplicates2D(pnt, _GradeAndElevationPnts[iCount]))
																		{
																			break;
																		}
																	}
																	if (iCount == _GradeAndElevationPnts.Count)
																	{
																		_GradeAndElevationPnts.Add(pnt);
																	}

																	// The vertex walk runs only when the end station was
																	// found on the leg list. Each leg's start point, and
																	// the end point of the last leg, is added when its
																	// station lies in the range, bounds included: with a
																	// range of 0 to 40, a vertex at 40 is added and one
																	// at 41 is not.
																	legWithIP = _CurrentFamilyInstanceComponentWrapper.InstanceLeg;
																	while (legWithIP != null)
																	{
																		// Only a vertex whose station calculation returns
																		// StationOffsetOnLeg is tested against the range.
																		if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(legWithIP.LegStartPnt, _CurrentFamilyInstanceComponentWrapper.InstanceLeg,
																																ref dSStationOnLeg, ref dSOffsetOnLeg) == StationOffsetOnLeg)
																		{
																			if (dSStationOnLeg >= startStationValues[iIndex] && dSStationOnLeg <= endStationValues[iIndex])
																			{
																				for (iCount = 0; iCount < _GradeAndElevationPnts.Count; iCount++)
																				{
																					if (EPShared.eplGeoE_ArePntsDuplicates2D(legWithIP.LegStartPnt, _GradeAndElevationPnts[iCount]))
																					{
																						break;
																					}
																				}
																				if (iCount == _GradeAndElevationPnts.Count)
																				{
																					_GradeAndElevationPnts.Add(legWithIP.LegStartPnt);
																				}
																			}
																		}
																		if (legWithIP.Next == null)
																		{
																			if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(legWithIP.LegEndPnt, _CurrentFamilyInstanceComponentWrapper.InstanceLeg,
																															ref dSStationOnLeg, ref dSOffsetOnLeg) == StationOffsetOnLeg)
																			{
																				if (dSStationOnLeg >= startStationValues[iIndex] && dSStationOnLeg <= endStationValues[iIndex])
																				{
																					for (iCount = 0; iCount < _GradeAndElevationPnts.Count; iCount++)
																					{
																						if (EPShared.eplGeoE_ArePntsDuplicates2D(legWithIP.LegEndPnt, _GradeAndElevationPnts[iCount]))
																						{
																							break;
																						}
																					}
																					if (iCount == _GradeAndElevationPnts.Count)
																					{
																						_GradeAndElevationPnts.Add(legWithIP.LegEndPnt);
																					}

																				}
																			}
																		}
																		legWithIP = legWithIP.Next;
																	}
																}
															}
															// Cleared so that the next pair starts with no
															// stored or final stations.
															existingLeftIntersections.Clear();
															finalIntersectionStations.Clear();
															existingRightIntersections.Clear();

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
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Puts the stations of one crossing in place of those the list held for the same pair.
		/// </summary>
		private static void StoreIntersectionStations(string _strPrimaryPlacementId, string _strSecondaryPlacementId, List<IntersectionStationContainer> _NewStations, List<IntersectionStationContainer> _Stations)
		{
			// RemoveAll runs first because _NewStations may hold the very containers taken from
			// _Stations; removing them before the loop lets them be added back. IDs match ignoring
			// case, and an empty _NewStations just removes the pair.
			_Stations.RemoveAll(delegate(IntersectionStationContainer c) { return string.Compare(c.PrimaryPlacementId, _strPrimaryPlacementId, true) == 0 && string.Compare(c.SecondaryPlacementId, _strSecondaryPlacementId, true) == 0; });
			foreach (IntersectionStationContainer Container in _NewStations)
			{
				// Each container is stamped with the pair's IDs so that the stored-station
				// searches in FindAllGradeAndElevationPointsInIntersection can match it later.
				Container.PrimaryPlacementId = _strPrimaryPlacementId;
				Container.SecondaryPlacementId = _strSecondaryPlacementId;
				_Stations.Add(Container);
			}
		}

		/// <summary>
		/// Shows the Change Radius dialog on the stations of a crossing until it is finished or
		/// cancelled: Select (Retry, also Finish with invalid points) has the user pick a curb
		/// return and shows the dialog again for it, Apply (Ignore) draws the new curb return.
		/// Returns false when the dialog was cancelled, so the caller keeps the default radius.
		/// </summary>
		private static bool ChangeIntersectionRadius(Document _Document, TransactionContainer _TransactionContainer, IxnelixID _LocateType, Eps_Leg _LeftExistingOffsetLeg, Eps_Leg _RightExistingOffsetLeg, Eps_Leg _LeftOffsetLeg, Eps_Leg _RightOffsetLeg,
			double _dExistingAdjustSubgradeElev, bool _bIsFirstIntersectionFourWay, double _dMinimumRadius, List<IntersectionStationContainer> _LeftIntersectionStations, List<IntersectionStationContainer> _RightIntersectionStations)
		{
			// The form gets both offset-leg pairs, the elevation adjustment and the four-way flag;
			// the station lists it edits are the caller's own lists, so changes made in the dialog
			// reach the caller.
			ChangeIntersectionRadiusForm RadiusForm = new ChangeIntersectionRadiusForm(_Document, _TransactionContainer, _LocateType, _LeftExistingOffsetLeg, _RightExistingOffsetLeg,
				_LeftOffsetLeg, _RightOffsetLeg, _dExistingAdjustSubgradeElev, _bIsFirstIntersectionFourWay, _dMinimumRadius);
			RadiusForm.LeftIntersectionStations = _LeftIntersectionStations;
			RadiusForm.RightIntersectionStations = _RightIntersectionStations;
			// Ignore as the starting value lets the loop run once, drawing and showing the dialog
			// without a pick.
			System.Windows.Forms.DialogResult Result = System.Windows.Forms.DialogResult.Ignore;
			Eps_Point PickedPoint = null;
			while (Result == System.Windows.Forms.DialogResult.Retry || Result == System.Windows.Forms.DialogResult.Ignore)
			{
				RadiusForm.Draw();
				// The points drawn are those of the left stations, then the right ones, each that
				// has a curb return or an invalid point; the one picked names its station.
				if (Result == System.Windows.Forms.DialogResult.Retry && RevitUtility.PickSide(_Document, _TransactionContainer, 1.0, RadiusForm.MidPointList, ref PickedPoint, null, false, EPShared.LocalRM.GetString("PickPointPrompt")))
				{
					// A pick is made only after Select; a failed pick shows the dialog again with
					// the current station unchanged.
					int nPoint = 0;
					for (int nSide = 0; nSide < 2; nSide++)
					{
						List<IntersectionStationContainer> Stations = nSide == 0 ? _LeftIntersectionStations : _RightIntersectionStations;
						for (int x = 0; x < Stations.Count; x++)
						{
							for (int y = 0; y < Stations[x].IntersectionStations.Count; y++)
							{
								IntersectionStation Station = Stations[x].IntersectionStations[y];
								// Stations with neither an invalid point nor a line or arc leg
								// have no drawn point. They are skipped without moving nPoint,
								// which keeps it in step with MidPointList.
								if (Station.InvalidIntersectionPnt == null && (Station.IntersectionLeg == null || (Station.IntersectionLeg.Arc == null && Station.IntersectionLeg.Line == null)))
								{
									continue;
								}
								// A match makes that station current in the dialog and loads its
								// radius; the search does not stop, so the last match is the one
								// kept.
								if (RadiusForm.MidPointList[nPoint++] == PickedPoint)
								{
									RadiusForm.RightSide = nSide == 1;
									RadiusForm.IntersectStationContainerIndex = x;
									RadiusForm.IntersectStationIndex = y;
									RadiusForm.SetNewRadius(Station.Radius);
								}
							}
						}
					}
				}
				// ShowDialog sets Result; Retry or Ignore loops back, and any other result ends
				// the loop.
				RadiusForm.ShowDialog(ref Result);
			}
			// Any result other than OK, not only a cancel, gives false.
			return Result == System.Windows.Forms.DialogResult.OK;
		}

		/// <summary>
		/// Clears the left, right and centre stations and the intersection containers of each
		/// wrapper. The stored-station searches in FindAllGradeAndElevationPointsInIntersection
		/// then find nothing, so each crossing is worked out as new. A null list throws on Count.
		/// </summary>
		public static void RemoveAllIntersectionStationsForCommonSiteComponents(ref List<FamilyInstanceComponentWrapper> _CommonFamilyInstanceComponentWrappers)
		{
			for (int iWrapper = 0; iWrapper < _CommonFamilyInstanceComponentWrappers.Count; iWrapper++)
			{
				_CommonFamilyInstanceComponentWrappers[iWrapper].LeftIntersectionStations.Clear();
				_CommonFamilyInstanceComponentWrappers[iWrapper].RightIntersectionStations.Clear();
				_CommonFamilyInstanceComponentWrappers[iWrapper].CenterIntersectionStations.Clear();
				_CommonFamilyInstanceComponentWrappers[iWrapper].IntersectionContainerList.Clear();
			}
		}
	}
}
