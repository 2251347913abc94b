/*
 * Sets elevations on the ends of intersection legs beside a street leg, then builds cross-section
 * profiles, intersection containers and offset-leg wrappers from them. FindOffsetLegWrappers walks
 * the left, center and right station groups in step. Each center leg end takes the current leg's
 * elevation at that point, and each sidewalk leg end takes an elevation plus the street-edge
 * adjustment. Ten samples along each sidewalk leg become profiles, which get a station on the
 * current leg and, for streets, center points. Each group's sidewalk legs and stations go to
 * RevitGeometry.InsertLegsAtStations for wrappers, and all containers are sorted at the end.
 * RemoveOriginalTopoPoints and GetIntersectionStationPoint are separate helpers over point lists
 * and station containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DraviLix;

namespace DraviLix
{
	public partial class TopographySurfaceManagement
	{
        /// <summary>
        /// Return code of eplGeoE_CalcStationOffsetAlongLegList that this file accepts as a usable
        /// station and offset; any other code skips the lookup or sends the station to the clamping
        /// branches.
        /// </summary>
        private const int StationOffsetOnLeg = 1700;
        /// <summary>
        /// Return code of eplGeoE_FindPntOnLegByStationOffset and eplGeoE_IntersectTwoLegLists that
        /// this file treats as success.
        /// </summary>
        private const int GeometryOK = 0;

        /// <summary>
        /// This method was designed to clean up any issues of original % slopes not matching the generated
        /// surface profiles.  User will send a list of points to be removed from the original list
        /// </summary>
        /// <param name="removePointList"></param>
        /// <param name="pointXYZList"></param>
        public static void RemoveOriginalTopoPoints(List<XYZ> removePointList, ref List<XYZ> pointXYZList)
        {
            // The list is edited in place, and every entry equal to any removal point is dropped.
            // For example, [A, B, B, C] with removal list [B] removes index 1, then checks the
            // shifted B at index 1 again and removes it, leaving [A, C]. An empty removal list
            // leaves the list unchanged.
            for (int loopIndex = 0; loopIndex < pointXYZList.Count; loopIndex++)
            {
                Eps_Point loopCheck = new Eps_Point(pointXYZList[loopIndex]);
                foreach (XYZ removePoint in removePointList)
                {
                    Eps_Point loopRemovePoint = new Eps_Point(removePoint);
                    // The comparison uses IsAlmostEqualTo with its default tolerance, on the XYZ
                    // the Eps_Point wrappers expose, so points need only be close rather than
                    // identical.
                    if (loopRemovePoint.XYZ.IsAlmostEqualTo(loopCheck.XYZ))
                    {
                        // After RemoveAt, the next entry shifts into this index, so the index is
                        // stepped back to check it. The break stops a point from being removed
                        // twice.
                        pointXYZList.RemoveAt(loopIndex);
                        loopIndex--;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This method will find the coresponding start or end intersection point of an intersection center line
        /// </summary>
        /// <param name="_IntersectionStations">Station Container</param>
        /// <param name="nIntIndex">Int index</param>
        /// <param name="nStaIndex">Sta Index</param>
        /// <param name="_bFindEndsOfIntersection">Gets station from batter extents</param>
        /// <returns>Eps_Point</returns>
        private static Eps_Point GetIntersectionStationPoint(List<IntersectionStationContainer> _IntersectionStations, int nIntIndex, int nStaIndex, bool _bFindEndsOfIntersection)
        {
            Eps_Line _Line = null;
            Eps_Arc _Arc = null;
            Eps_Point _Point = null;

            // Any index outside its list gives null, so an empty container list or an empty
            // station list also gives null.
            if (nIntIndex < 0 || nIntIndex >= _IntersectionStations.Count || nStaIndex < 0 || nStaIndex >= _IntersectionStations[nIntIndex].IntersectionStations.Count)
            {
                return _Point;
            }

            // A station with no leg gives null.
            if (_IntersectionStations[nIntIndex].IntersectionStations[nStaIndex].IntersectionLeg != null)
            {
                if (_IntersectionStations[nIntIndex].IntersectionStations[nStaIndex].IntersectionLeg.Line != null)
                {
                    _Line = _IntersectionStations[nIntIndex].IntersectionStations[nStaIndex].IntersectionLeg.Line;

                    // For a starting intersection this returns the leg's end point, and otherwise
                    // its start point. FindOffsetLegWrappers edits the start point for the same
                    // flag.
                    if (_IntersectionStations[nIntIndex].IntersectionStations[nStaIndex].StartingIntersection)
                    {
                        _Point = _Line.EndPnt;
                    }
                    else
                    {
                        _Point = _Line.StartPnt;
                    }
                }
                else
                {
                    // The arc branch is taken whenever the leg has no line.
                    _Arc = _IntersectionStations[nIntIndex].IntersectionStations[nStaIndex].IntersectionLeg.Arc;

                    if (_IntersectionStations[nIntIndex].IntersectionStations[nStaIndex].StartingIntersection)
                    {
                        _Point = _Arc.EndPnt;
                    }
                    else
                    {
                        _Point = _Arc.StartPnt;
                    }
                }
            }
            return _Point;
        }


		/// <summary>
		/// This method will set the elevations of the intersections centerline of an intersection
		/// to the center line of the street and the empty legs to the sidewalt elevations
		/// </summary>
		/// <param name="_OriginaltLeg">CenterOffset profile</param>
		/// <param name="_CurrentLeg">Original center profile</param>
		/// <param name="_LeftIntersectionStations">Intersection Stations left profile</param>
		/// <param name="_CenterIntersectionStations">Intersection Stations center profile</param>
		/// <param name="_RightIntersectionStations">Intersection Stations right profile</param>
		/// <param name="_LocateType">Type of family</param>
		/// <param name="_dLeftOffsetWidth">Left sidewalk width</param>
		/// <param name="_dRightOffsetWidth">Right sidewalk width</param>
		/// <param name="_dAdditionalOffsetWidth">Additonal offset width due to earth retrianing</param>
		/// <param name="_dAdjustSubgradeElev">Subgrade adjustment height</param>
		/// <param name="_dStreetEdgeAdjustElev">Street Edge adjustment height</param>
		/// <param name="_OffsetLegWrappers">Offset leg wrappers</param>
		/// <param name="_IntersectionContainers">Intersection containers</param>
		private static void FindOffsetLegWrappers(Eps_Leg _OriginaltLeg, Eps_Leg _CurrentLeg, List<IntersectionStationContainer> _LeftIntersectionStations, List<IntersectionStationContainer> _CenterIntersectionStations,
			List<IntersectionStationContainer> _RightIntersectionStations, IxnelixID _LocateType, double _dLeftOffsetWidth, double _dRightOffsetWidth, double _dAdditionalOffsetWidth, double _dAdjustSubgradeElev, double _dStreetEdgeAdjustElev,
			ref List<OffsetLegWrapper> _OffsetLegWrappers, ref List<IntersectionContainer> _IntersectionContainers)
		{
			Eps_Leg _TempLeg = null;
			Eps_Arc _Arc = null;
			Eps_Line _Line = null;
			Eps_Point _Point = null;
			Eps_Point _FoundPoint = null;
			IntersectionContainer _IntersectionContainer = null;
			ProfileContainer _ProfileContainer = null;
			List<Eps_Point> _FoundPoints = new List<Eps_Point>();
			int nFoundPoints = 0;
			double dStation = 0.0;
			double dOffset = 0.0;
			double dMinStation = 0.0;
			double dMaxStation = 0.0;
			// Profile samples per sidewalk leg, spaced evenly from station 0 to the leg's full
			// length. For a leg 18 long the step is 18 / 9 = 2, giving stations 0, 2, …, 18.
			int nNumOfPoints = 10;

			// The main work needs three non-null, non-empty lists of equal length. Otherwise only
			// the final sort runs, on whatever containers the caller passed in.
			if (_LeftIntersectionStations != null && _RightIntersectionStations != null && _CenterIntersectionStations != null &&
				_LeftIntersectionStations.Count > 0 && _LeftIntersectionStations.Count == _RightIntersectionStations.Count &&
				_LeftIntersectionStations.Count == _CenterIntersectionStations.Count)
			{

				Eps_Leg _RightOffsetLeg = new Eps_Leg();
				// Side 1 is used for the right and side 2 for the left. Offsets are the sidewalk
				// width minus the additional width, so a right width of 10 with additional width 2
				// offsets by 8. The offsets of the original leg give stations for leg start
				// points; those of the current leg give fallback elevations and the base for
				// InsertLegsAtStations.
				RevitGeometry.OffsetLegList(_OriginaltLeg, (_dRightOffsetWidth - (_dAdditionalOffsetWidth)), 1, ref _RightOffsetLeg, true);
				Eps_Leg _LeftOffsetLeg = new Eps_Leg();
				RevitGeometry.OffsetLegList(_OriginaltLeg, (_dLeftOffsetWidth - (_dAdditionalOffsetWidth)), 2, ref _LeftOffsetLeg, true);
				Eps_Leg _NewRightOffsetLeg = new Eps_Leg();
				RevitGeometry.OffsetLegList(_CurrentLeg, (_dRightOffsetWidth - (_dAdditionalOffsetWidth)), 1, ref _NewRightOffsetLeg, true);
				Eps_Leg _NewLeftOffsetLeg = new Eps_Leg();
				RevitGeometry.OffsetLegList(_CurrentLeg, (_dLeftOffsetWidth - (_dAdditionalOffsetWidth)), 2, ref _NewLeftOffsetLeg, true);

				for (int loopIntStations = 0; loopIntStations < _CenterIntersectionStations.Count; loopIntStations++)
				{
					// A group whose left and right station counts differ is skipped entirely and
					// yields no containers and no wrappers.
					if (_LeftIntersectionStations[loopIntStations].IntersectionStations.Count ==
						_RightIntersectionStations[loopIntStations].IntersectionStations.Count)
					{
						bool bFirstIntersection = false;
						List<double> _LeftStationList = new List<double>();
						List<double> _RightStationList = new List<double>();
						List<double> _CenterStationList = new List<double>();
						List<Eps_Leg> _LeftOffsetLegs = new List<Eps_Leg>();
						List<Eps_Leg> _RightOffsetLegs = new List<Eps_Leg>();
						for (int loopInts = 0; loopInts < _CenterIntersectionStations[loopIntStations].IntersectionStations.Count; loopInts++)
						{
							_IntersectionContainer = new IntersectionContainer();

							//Check if this is the leftover intersection containers
							_IntersectionContainer.StartingIntersection = _CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].StartingIntersection;
							if (loopInts == 0)
							{
								// The first station's StartingIntersection flag, negated, is
								// passed to InsertLegsAtStations for both sides of this group.
								bFirstIntersection = _IntersectionContainer.StartingIntersection;
							}

							//Set center line elevations in new vertical
							bool bFoundCenterLine = false;
							// This value carries over from the center section into the left and
							// then the right section. If the center lookup fails, the left lookup
							// may set it, and the right side keeps the left value when its own
							// lookup fails. It stays 0.0 if no lookup succeeds.
							double dCenterEelev = 0.0;
							if (_CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg != null)
							{
								if (_CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Line != null)
								{
									_Line = _CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Line;
									// For a starting intersection the start point is edited;
									// otherwise the end point is.
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Point = _Line.EndPnt;
									}
									else
									{
										_Point = _Line.StartPnt;
									}
									_Arc = null;
								}
								else
								{
									_Arc = _CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Arc;
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Point = _Arc.EndPnt;
									}
									else
									{
										_Point = _Arc.StartPnt;
									}
									_Line = null;
								}

								_FoundPoint = new Eps_Point();
								// The station and offset from the first call feed the second, so
								// the elevation comes from the current leg at the projection of
								// this leg end. Both calls must succeed, or the center counts as
								// not found.
								if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_Point, _CurrentLeg, ref dStation, ref dOffset) == StationOffsetOnLeg &&
									RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CurrentLeg, dStation, dOffset, ref _FoundPoint) == GeometryOK)
								{
									bFoundCenterLine = true;
									dCenterEelev = _FoundPoint.z;
									if (_Line != null)
									{
										if (!_IntersectionContainer.StartingIntersection)
										{
											// This writes into the leg held by the caller's
											// station container, so the caller's geometry changes.
											_Line.EndPnt.z = dCenterEelev;
										}
										else
										{
											_Line.StartPnt.z = dCenterEelev;
										}
									}
									if (_Arc != null)
									{
										if (!_IntersectionContainer.StartingIntersection)
										{
											_Arc.EndPnt.z = dCenterEelev;
										}
										else
										{
											_Arc.StartPnt.z = dCenterEelev;
										}
										// The arc's radius point sits at the mean of its end
										// elevations. For example, ends at 100 and 104 give 102.
										_Arc.RadiusPnt.z = (_Arc.StartPnt.z + _Arc.EndPnt.z) / 2.0;
									}
								}
								// The center station is recorded whenever the center leg exists,
								// even if no elevation was found. These stations go to
								// InsertLegsAtStations.
								_CenterStationList.Add(_CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].Station);
							}

							//Set left sidewalk elevation
							if (_LeftIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg != null)
							{
								if (_LeftIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Line != null)
								{
									_Line = _LeftIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Line;
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Point = _Line.EndPnt;
									}
									else
									{
										_Point = _Line.StartPnt;
									}
									_Arc = null;
								}
								else
								{
									_Arc = _LeftIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Arc;
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Point = _Arc.EndPnt;
									}
									else
									{
										_Point = _Arc.StartPnt;
									}
									_Line = null;
								}
								// The left offset of the current leg supplies the elevation only
								// when the center lookup failed.
								if (!bFoundCenterLine &&
									RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_Point, _NewLeftOffsetLeg, ref dStation, ref dOffset) == StationOffsetOnLeg)
								{
									_FoundPoint = new Eps_Point();
									if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_NewLeftOffsetLeg, dStation, dOffset, ref _FoundPoint) == GeometryOK)
									{
										dCenterEelev = _FoundPoint.z;
									}
								}
								if (_Line != null)
								{
									if (!_IntersectionContainer.StartingIntersection)
									{
										// The sidewalk end sits above the street elevation by the
										// edge adjustment. For example, 100.0 + 0.5 gives 100.5.
										_Line.EndPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
									else
									{
										_Line.StartPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
								}
								if (_Arc != null)
								{
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Arc.EndPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
									else
									{
										_Arc.StartPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
									_Arc.RadiusPnt.z = (_Arc.StartPnt.z + _Arc.EndPnt.z) / 2.0;
								}
								// The container holds the same leg object whose end was just
								// raised, not a copy.
								_IntersectionContainer.LeftOffsetLeg = _LeftIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg;
								// The station of the leg start is taken along the left offset of
								// the original leg. Off the leg, the station is clamped to 0 or to
								// the leg list's length. If neither clamping case applies, nothing
								// is added, so this list can end up shorter than _LeftOffsetLegs.
								if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_IntersectionContainer.LeftOffsetLeg.LegStartPnt, _LeftOffsetLeg, ref dStation, ref dOffset, true) == StationOffsetOnLeg)
								{
									_LeftStationList.Add(dStation);
								}
								else if (dStation < 0.0)
								{
									_LeftStationList.Add(0.0);
								}
								else if (dStation > RevitGeometry.eplGeoE_CalcLegListLength(_LeftOffsetLeg))
								{
									_LeftStationList.Add(RevitGeometry.eplGeoE_CalcLegListLength(_LeftOffsetLeg));
								}

								// The leg MoveLeg returns is lowered by the same street-edge
								// amount that was added to its intersection end.
								_LeftOffsetLegs.Add(_IntersectionContainer.LeftOffsetLeg.MoveLeg(0.0, 0.0, -_dStreetEdgeAdjustElev));

								dMaxStation = RevitGeometry.eplGeoE_CalcLegLength(_LeftIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg);
								// The step is the length divided by nNumOfPoints − 1, so the last
								// sample lands on the leg's end.
								dMinStation = dMaxStation / (nNumOfPoints - 1);
								for (int loopPoints = 0; loopPoints < nNumOfPoints; loopPoints++)
								{
									dOffset = 0.0;
									// A failed lookup adds no profile, so Profiles can hold fewer
									// than ten entries and later indexes shift.
									if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_LeftIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg,
									dMinStation * loopPoints, dOffset, ref _FoundPoint) == GeometryOK)
									{
										// Each profile starts as [left point, left point raised by
										// the subgrade adjustment].
										_ProfileContainer = new ProfileContainer();
										_ProfileContainer.Points.Add(_FoundPoint);
										_ProfileContainer.Points.Add(new Eps_Point(_FoundPoint.x, _FoundPoint.y, _FoundPoint.z + _dAdjustSubgradeElev));
										_IntersectionContainer.Profiles.Add(_ProfileContainer);
									}
								}
							}

							//Set right sidewalk elevation
							if (_RightIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg != null)
							{
								if (_RightIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Line != null)
								{
									_Line = _RightIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Line;
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Point = _Line.EndPnt;
									}
									else
									{
										_Point = _Line.StartPnt;
									}
									_Arc = null;
								}
								else
								{
									_Arc = _RightIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.Arc;
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Point = _Arc.EndPnt;
									}
									else
									{
										_Point = _Arc.StartPnt;
									}
									_Line = null;
								}
								if (!bFoundCenterLine &&
									RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_Point, _NewRightOffsetLeg, ref dStation, ref dOffset) == StationOffsetOnLeg)
								{
									_FoundPoint = new Eps_Point();
									if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_NewRightOffsetLeg, dStation, dOffset, ref _FoundPoint) == GeometryOK)
									{
										dCenterEelev = _FoundPoint.z;
									}
								}
								if (_Line != null)
								{
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Line.EndPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
									else
									{
										_Line.StartPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
								}
								if (_Arc != null)
								{
									if (!_IntersectionContainer.StartingIntersection)
									{
										_Arc.EndPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
									else
									{
										_Arc.StartPnt.z = dCenterEelev + _dStreetEdgeAdjustElev;
									}
									_Arc.RadiusPnt.z = (_Arc.StartPnt.z + _Arc.EndPnt.z) / 2.0;
								}
								_IntersectionContainer.RightOffsetLeg = _RightIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg;
								if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_IntersectionContainer.RightOffsetLeg.LegStartPnt, _RightOffsetLeg, ref dStation, ref dOffset, true) == StationOffsetOnLeg)
								{
									_RightStationList.Add(dStation);
								}
								else if (dStation < 0.0)
								{
									_RightStationList.Add(0.0);
								}
								else if (dStation > RevitGeometry.eplGeoE_CalcLegListLength(_RightOffsetLeg))
								{
									_RightStationList.Add(RevitGeometry.eplGeoE_CalcLegListLength(_RightOffsetLeg));
								}

								_RightOffsetLegs.Add(_IntersectionContainer.RightOffsetLeg.MoveLeg(0.0, 0.0, -_dStreetEdgeAdjustElev));

								dMaxStation = RevitGeometry.eplGeoE_CalcLegLength(_RightIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg);
								dMinStation = dMaxStation / (nNumOfPoints - 1);
								for (int loopPoints = 0; loopPoints < nNumOfPoints; loopPoints++)
								{
									dOffset = 0.0;
									if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_RightIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg,
									dMinStation * loopPoints, dOffset, ref _FoundPoint) == GeometryOK)
									{
										// This relies on the left side having created a profile at
										// this sample index. The profile becomes [left,
										// left+subgrade, right+subgrade, right].
										_IntersectionContainer.Profiles[loopPoints].Points.Add(new Eps_Point(_FoundPoint.x, _FoundPoint.y, _FoundPoint.z + _dAdjustSubgradeElev));
										_IntersectionContainer.Profiles[loopPoints].Points.Add(_FoundPoint);

										//For Streets on the left side of the Primary Offset, 
										//calculte the new station along the profile that intersects with the Street Edge Guide path
										Eps_Leg _TempIntersect = new Eps_Leg();
										_TempIntersect.Line = new Eps_Line();
										_TempIntersect.Line.StartPnt = _IntersectionContainer.Profiles[loopPoints].Points[0];
										_TempIntersect.Line.EndPnt = _IntersectionContainer.Profiles[loopPoints].Points[_IntersectionContainer.Profiles[loopPoints].Points.Count - 1];
										if (RevitGeometry.eplGeoE_IntersectTwoLegLists(_CurrentLeg, _TempIntersect, ref _FoundPoints, ref nFoundPoints, 1e-05) == GeometryOK && nFoundPoints > 0)
										{
											if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_FoundPoints[0], _CurrentLeg, ref dStation, ref dOffset) == StationOffsetOnLeg)
											{
												_IntersectionContainer.Profiles[loopPoints].Station = dStation;
											}
										}
									}
								}
							}

							//If a street, generate profiles along primary profile to give profile guides for off-line intersection streets
							if (_LocateType == IxnelixID.Street &&
								_CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg != null)
							{
								// The return code is ignored here: whatever dStation this call
								// leaves is taken as the center leg's starting station on the
								// current leg.
								RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg.LegStartPnt,
								_CurrentLeg, ref dStation, ref dOffset);
								for (int loopProfiles = 0; loopProfiles < _IntersectionContainer.Profiles.Count; loopProfiles++)
								{
									dOffset = 0.0;
									// The profile station minus the center leg's starting station
									// gives the distance along the center leg. For example, 250 −
									// 240 = 10.
									if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_CenterIntersectionStations[loopIntStations].IntersectionStations[loopInts].IntersectionLeg,
										_IntersectionContainer.Profiles[loopProfiles].Station - dStation, dOffset, ref _FoundPoint) == GeometryOK)
									{
										// Inserting at index 2 and appending gives the order
										// [left, left+subgrade, center+subgrade, right+subgrade,
										// right, center].
										_IntersectionContainer.Profiles[loopProfiles].Points.Insert(2,
										new Eps_Point(_FoundPoint.x, _FoundPoint.y, _FoundPoint.z + _dAdjustSubgradeElev));
										_IntersectionContainer.Profiles[loopProfiles].Points.Add(_FoundPoint);
									}
								}
							}
							// A container is added for every center station of a group that passed
							// the count check, even when none of its legs exist.
							_IntersectionContainers.Add(_IntersectionContainer);
						}

						if (_LeftOffsetLegs.Count > 0)
						{
							// This group's left wrappers are added to those of the groups
							// before it. Each wrapper gets a leg pushed out by the additional
							// width, on side 2, which restores the width removed from the
							// offsets earlier.
							List<OffsetLegWrapper> _LeftLegWrappers = RevitGeometry.InsertLegsAtStations(_NewLeftOffsetLeg, _LeftStationList, _LeftOffsetLegs, _CenterStationList, !bFirstIntersection, _LeftIntersectionStations);
							for (int loopLegs = 0; loopLegs < _LeftLegWrappers.Count; loopLegs++)
							{
								_TempLeg = new Eps_Leg();
								RevitGeometry.OffsetLegList(_LeftLegWrappers[loopLegs].OriginalLeg, _dAdditionalOffsetWidth, 2, ref _TempLeg, true);
								_LeftLegWrappers[loopLegs].OffsetLeg = _TempLeg;
								_LeftLegWrappers[loopLegs].IsLeft = true;
								_LeftLegWrappers[loopLegs].AdditionalOffsetWidth = _dAdditionalOffsetWidth;
							}
							// Left wrappers are appended in reverse of the order
							// InsertLegsAtStations returns; right wrappers are appended as
							// returned.
							_LeftLegWrappers.Reverse();
							_OffsetLegWrappers.AddRange(_LeftLegWrappers);
						}

						if (_RightOffsetLegs.Count > 0)
						{
							// This mirrors the left side, with offset side 1, IsLeft false and no
							// reversal.
							List<OffsetLegWrapper> _RightLegWrappers = RevitGeometry.InsertLegsAtStations(_NewRightOffsetLeg,
								_RightStationList, _RightOffsetLegs, _CenterStationList, !bFirstIntersection, _RightIntersectionStations);
							for (int loopLegs = 0; loopLegs < _RightLegWrappers.Count; loopLegs++)
							{
								_TempLeg = new Eps_Leg();
								RevitGeometry.OffsetLegList(_RightLegWrappers[loopLegs].OriginalLeg, _dAdditionalOffsetWidth, 1,
									ref _TempLeg, true);
								_RightLegWrappers[loopLegs].OffsetLeg = _TempLeg;
								_RightLegWrappers[loopLegs].IsLeft = false;
								_RightLegWrappers[loopLegs].AdditionalOffsetWidth = _dAdditionalOffsetWidth;
							}
							_OffsetLegWrappers.AddRange(_RightLegWrappers);
						}
					}
				}
			}

			// The sort covers every container in the list, including any the caller passed in.
			// List.Sort is not stable, so containers the comparer ranks equal may change order.
			IntersectionContainerComparer _Comparer = new IntersectionContainerComparer(true);
			if (_IntersectionContainers != null && _IntersectionContainers.Count > 0)
			{
				_IntersectionContainers.Sort(_Comparer);
			}
		}
	}
}
