/*
 * Rebuilds a proposed topography surface from site components, and keeps related generic models
 * pointing at the right surfaces. RefreshAllSiteComponents starts from the base surface's vertices
 * and lets each site component add points through RebuildProposedTopographySurface. It then
 * creates a new TopographySurface from the combined points, copies selected parameters across and
 * deletes the old proposed surface. The Find helpers collect main surfaces, new surfaces from
 * element ids, and plant-mix or patio-walk generic models paired with subregions;
 * UpdatePlantMixGenericModelList then repoints those models to new surfaces that contain their
 * vertices. FindToposurfaceAdjustmentPoint searches for an offset that moves a surface's extreme
 * points clear of other surfaces' bounds, and RemoveDuplicateXY thins points before surface
 * creation.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Exceptions;
using System;
using System.Threading;
using System.Collections.Generic;
using SITES.Utilities;
using System.Windows;
using System.Windows.Threading;
using System.Collections;
using System.Linq;
using System.Windows.Interop;

namespace DraviLix
{
    public partial class TopographySurfaceManagement
    {
        /// <summary>
        /// Rebuilds the proposed surface from the base surface vertices plus points added for each
        /// site component. Returns false when RebuildProposedTopographySurface fails for a
        /// component, in which case no new surface is created. Otherwise it returns true, including
        /// when _AllSiteComponentList is null and nothing is done. Reassigning _ProposedSurface
        /// near the end changes only this method's copy of the reference.
        /// </summary>
        private static bool RefreshAllSiteComponents(Autodesk.Revit.DB.Document _Document,
        TransactionContainer _TransactionContainer,
        System.Collections.Generic.List<FamilyInstanceComponentWrapper> _AllSiteComponentList,
        TopographySurfaceContainer _BaseSurface,
        TopographySurfaceContainer _ProposedSurface,
        FamilyInstance _TopoPlacementFamilyInstance)
        {
            double dPointInterval = 0.0;
            bool bCanceled = false;
            string sTopoSurfaceID = string.Empty;
            Parameter CurSiteworksIDParameter = null;
            Parameter SiteworksIDParameter = null;
            FamilyInstance CurrentFamilyInstance = null;
            Autodesk.Revit.DB.ElementSet CurrentFormWrapperList = null;
            Eps_Leg CurLeg = null;
            List<IntersectionStationContainer> LeftIntersectionStations = null;
            List<IntersectionStationContainer> CenterIntersectionStations = null;
            List<IntersectionStationContainer> RightIntersectionStations = null;
            List<IntersectionContainer> IntersectionContainerList = null;

            #region AllForms Update Sequence
            if (_AllSiteComponentList != null)
            {
                // When the setting is missing, the default of 1 is used and also written back, so
                // later runs read it instead of falling back again.
                if (!ApplicationUtility.Settings.eplSetE_GetSetting("TopographySurfaceArcPointInterval", ref dPointInterval))
                {
                    dPointInterval = 1;//default interval is 1 meter

                    ApplicationUtility.Settings.eplSetE_SetSetting("TopographySurfaceArcPointInterval", dPointInterval);
                }

                // One settings object is reused for every component. Only LoftFormID,
                // IslandSurfaceID and ParkingLotSurfaceID are cleared between components, so any
                // other field whose parameter is missing on the current instance (or whose Symbol
                // is null) keeps the previous component's value.
                SitePlacementSettings TempSiteComponentInfo = new SitePlacementSettings();

                FamilyInstanceComponentWrapperComparer FormWrapperComparer = new FamilyInstanceComponentWrapperComparer();
                #region AlphabetizeList
                // Sorting with FamilyInstanceComponentWrapperComparer fixes the order in which
                // components are passed to RebuildProposedTopographySurface, each of them
                // receiving the same shared point lists by ref.
                if (_AllSiteComponentList.Count > 0)
                {
                    _AllSiteComponentList.Sort(FormWrapperComparer);
                }
                #endregion


                // NewPointList holds the points for the final surface; NewOuterPointList is filled
                // through the second ref argument of the rebuild and appended to NewPointList only
                // after every component has run.
                System.Collections.Generic.List<Eps_Point> NewPointList = new List<Eps_Point>();
                System.Collections.Generic.List<Eps_Point> NewOuterPointList = new List<Eps_Point>();


                // Intersection stations are prepared for all components before the loop, because
                // each component's Left, Center and Right station lists and its
                // IntersectionContainerList are read from its wrapper inside the loop.
                SetupAllIntersectionStationsForAllSiteComponents(_Document,
                _ProposedSurface,
                _TransactionContainer,
                string.Empty,
                ref _AllSiteComponentList);

                // The new surface starts from the base surface's vertices; this replaces the empty
                // list created above.
                NewPointList = _BaseSurface.GetAllVertices();

                for (int i = 0; i < _AllSiteComponentList.Count; i++)
                {

                    // A component with a null or empty element set is skipped entirely and
                    // contributes nothing.
                    CurrentFormWrapperList = _AllSiteComponentList[i].GetFamilyInstanceElementSet();

                    if (CurrentFormWrapperList != null && CurrentFormWrapperList.Size != 0)
                    {
                        // Instance-level parameters are read from the first existing instance,
                        // while the form IDs further down are read from every element in the set.
                        CurrentFamilyInstance = _AllSiteComponentList[i].GetFirstExistingFamilyInstance();
                        if (CurrentFamilyInstance != null)
                        {
                            if (CurrentFamilyInstance.Symbol != null)
                            {
                                TempSiteComponentInfo.PlacementSymbol = CurrentFamilyInstance.Symbol;

                                // The same Parameter variable is reused for each lookup; each
                                // field is set only when its parameter exists on the instance.
                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.ProjectInnerSlopesFamilyParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    TempSiteComponentInfo.ProjectInnerSlopes = CurSiteworksIDParameter.AsInteger();
                                }

                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    TempSiteComponentInfo.Name = CurSiteworksIDParameter.AsString();
                                }

                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    // Each IxnelixID value is formatted as a zero-padded
                                    // three-digit number and compared case-insensitively with the
                                    // parameter string; for example, a value of 7 would match
                                    // "007". If nothing matches, LocateType keeps its prior value.
                                    foreach (int i_IxnelixID in Enum.GetValues(typeof(IxnelixID)))
                                    {
                                        if (string.Compare(CurSiteworksIDParameter.AsString(), i_IxnelixID.ToString("000"), true) == 0)
                                        {//ignores cases
                                            TempSiteComponentInfo.LocateType = (IxnelixID)Enum.ToObject(typeof(IxnelixID), i_IxnelixID);
                                            break;
                                        }
                                    }
                                }

                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.ElevationFamilyParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    TempSiteComponentInfo.Elevation = CurSiteworksIDParameter.AsDouble();
                                }

                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.SiteComponentIsRelativeElevationParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    // Any integer other than 1 counts as an absolute elevation.
                                    TempSiteComponentInfo.IsRelativeElevation = false;
                                    int iTemp = CurSiteworksIDParameter.AsInteger();
                                    if (iTemp == 1)
                                    {
                                        TempSiteComponentInfo.IsRelativeElevation = true;
                                    }
                                }

                                // Uses the LocateType found above, so this call must stay after
                                // the locate-type lookup.
                                TempSiteComponentInfo.Type = RevitUtility.FindFamilyTypeSymbol(_Document, CurrentFamilyInstance, TempSiteComponentInfo.LocateType);

                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.UseRightSideGenericFamilyParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    // A read-only parameter leaves UseRightSide as it was for the
                                    // previous component.
                                    if (!CurSiteworksIDParameter.IsReadOnly)
                                    {
                                        if (CurSiteworksIDParameter.AsInteger() == 1)
                                        {
                                            TempSiteComponentInfo.UseRightSide = true;
                                        }
                                        else
                                        {
                                            TempSiteComponentInfo.UseRightSide = false;
                                        }
                                    }
                                }

                                // Read per component and carried in the settings object, separate
                                // from the global arc interval in dPointInterval.
                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.LinearPointIntervalParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    TempSiteComponentInfo.LinearPointInterval = CurSiteworksIDParameter.AsDouble();
                                }

                                // When the set holds several elements, each later element
                                // overwrites these IDs, so the last element that carries a
                                // parameter wins.
                                foreach (Element CurrentElement in CurrentFormWrapperList)
                                {
                                    CurSiteworksIDParameter = CurrentElement.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter);
                                    if (CurSiteworksIDParameter != null)
                                    {
                                        TempSiteComponentInfo.LoftFormID = CurSiteworksIDParameter.AsString();
                                    }

                                    CurSiteworksIDParameter = CurrentElement.LookupParameter(RevitParameters.AdditionalFormIDFamilyParameter);
                                    if (CurSiteworksIDParameter != null)
                                    {
                                        TempSiteComponentInfo.AdditionalLoftFormID = CurSiteworksIDParameter.AsString();
                                    }

                                    CurSiteworksIDParameter = CurrentElement.LookupParameter(RevitParameters.IslandSurfaceIdFamilyParameter);
                                    if (CurSiteworksIDParameter != null)
                                    {
                                        TempSiteComponentInfo.IslandSurfaceID = CurSiteworksIDParameter.AsString();
                                    }

                                    CurSiteworksIDParameter = CurrentElement.LookupParameter(RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                                    if (CurSiteworksIDParameter != null)
                                    {
                                        TempSiteComponentInfo.ParkingLotSurfaceID = CurSiteworksIDParameter.AsString();
                                    }

                                    CurSiteworksIDParameter = CurrentElement.LookupParameter(RevitParameters.ParentSurfaceIDFamilyParameter);
                                    if (CurSiteworksIDParameter != null)
                                    {
                                        TempSiteComponentInfo.ParentTopoSurfaceID = CurSiteworksIDParameter.AsString();
                                    }
                                }

                                CurSiteworksIDParameter = CurrentFamilyInstance.LookupParameter(RevitParameters.TopoDrawOrderFamilyParameter);
                                if (CurSiteworksIDParameter != null)
                                {
                                    TempSiteComponentInfo.TopoDrawOrder = CurSiteworksIDParameter.AsInteger();
                                }
                            }
                        }

                        // The level comes from the active view's generating level, so the result
                        // depends on which view is active; views without a generating level give
                        // null here.
                        TempSiteComponentInfo.Level = _Document.ActiveView.GenLevel;

                        TempSiteComponentInfo.TransactionContainer = _TransactionContainer;

                        System.Collections.Generic.List<Element> EndpointList = new List<Element>();
                        bool bIsParkingLotOrIsland = false;

                        // A curb whose parent surface ID is set and differs, compared
                        // case-insensitively, from the proposed surface's UniqueId adds nothing.
                        // Its three IDs are cleared so they are not carried into the next
                        // component.
                        if (TempSiteComponentInfo.LocateType == IxnelixID.Curb &&
                        TempSiteComponentInfo.ParentTopoSurfaceID != string.Empty &&
                        string.Compare(TempSiteComponentInfo.ParentTopoSurfaceID, _ProposedSurface.TopographySurface.UniqueId, true) != 0)
                        {
                            //do nothing, this isn't the correct surface
                            TempSiteComponentInfo.LoftFormID = string.Empty;
                            TempSiteComponentInfo.IslandSurfaceID = string.Empty;
                            TempSiteComponentInfo.ParkingLotSurfaceID = string.Empty;
                        }
                        else
                        {
                            //if we have a valid Original Leg, set up the proposed leg
                            if (_AllSiteComponentList[i].OriginalLeg == null &&
                            _AllSiteComponentList[i].ProposedLeg == null)
                            {
                                // An original leg is built only when the wrapper has neither leg,
                                // so an existing proposed leg is never replaced here.
                                _AllSiteComponentList[i].CreateOriginalLeg(_ProposedSurface);
                            }

                            if (_AllSiteComponentList[i].OriginalLeg != null ||
                            _AllSiteComponentList[i].ProposedLeg != null)
                            {
                                //if the Proposed Family Symbol placement has not been set, set it to the last found existing 
                                //so as to show up properly in the UI
                                if (_AllSiteComponentList[i].ProposedFamilySymbol == null)
                                {
                                    _AllSiteComponentList[i].ProposedFamilySymbol = TempSiteComponentInfo.Type;
                                }

                                // The proposed leg takes priority over the original leg; whichever
                                // is used goes through CopyLeg, and the result is what the rebuild
                                // receives.
                                if (_AllSiteComponentList[i].ProposedLeg != null)
                                {
                                    CurLeg = Eps_Leg.CopyLeg(_AllSiteComponentList[i].ProposedLeg);
                                }
                                else if (_AllSiteComponentList[i].OriginalLeg != null)
                                {
                                    CurLeg = Eps_Leg.CopyLeg(_AllSiteComponentList[i].OriginalLeg);
                                }
                            }

                            // The intersection symbol and station lists are taken from the wrapper
                            // as prepared by SetupAllIntersectionStationsForAllSiteComponents
                            // before the loop.
                            TempSiteComponentInfo.IntersectionPlacementSymbol = _AllSiteComponentList[i].IntersectionFamilySymbol;

                            LeftIntersectionStations = _AllSiteComponentList[i].LeftIntersectionStations;
                            CenterIntersectionStations = _AllSiteComponentList[i].CenterIntersectionStations;
                            RightIntersectionStations = _AllSiteComponentList[i].RightIntersectionStations;
                            IntersectionContainerList = _AllSiteComponentList[i].IntersectionContainerList;

                            // The rebuild runs only for a leg whose LegCount is above zero; CurLeg
                            // is cleared afterwards so the next component cannot pick up this leg.
                            if (CurLeg != null && CurLeg.LegCount > 0)
                            {
                                if (!RebuildProposedTopographySurface(
                                _Document,
                                TempSiteComponentInfo,
                                dPointInterval,
                                CurLeg,
                                _ProposedSurface,
                                EndpointList,
                                bIsParkingLotOrIsland,

                                _AllSiteComponentList[i].ParkingLotBreaklineList,
                                _AllSiteComponentList[i].ParkingLotBreaklineElementList,
                                _AllSiteComponentList[i].ParkingLotBreaklineLinearPointIntervals,

                                LeftIntersectionStations,
                                CenterIntersectionStations,
                                RightIntersectionStations,
                                IntersectionContainerList,

                                ref NewPointList,
                                ref NewOuterPointList
                                ))
                                {
                                    // Returning here skips the remaining components, the surface
                                    // creation and the progress form, so no new surface is made.
                                    return false;
                                }
                                CurLeg = null;
                            }
                            #region Cleanup
                            // Clearing these three IDs after each component stops them carrying
                            // into the next one through the shared settings object.
                            TempSiteComponentInfo.LoftFormID = string.Empty;
                            TempSiteComponentInfo.IslandSurfaceID = string.Empty;
                            TempSiteComponentInfo.ParkingLotSurfaceID = string.Empty;
                            #endregion
                        }
                    }
                }

                #region Add any new points outside the original surface
                // Outer points are appended after everything already in NewPointList, so when
                // RemoveDuplicateXY keeps the earlier of two XY duplicates, the earlier points
                // win.
                if (NewOuterPointList != null && NewOuterPointList.Count > 0)
                {
                    NewPointList.AddRange(NewOuterPointList);
                }
                #endregion

                #region Completely Rebuild Surface

                // The progress form uses a 0-to-12 range; UpdateProgressBar receives 1, 7 and 3
                // along the way, and SetMaxValue runs whether or not a surface was built.
                ProgressBarForm pbForm = new ProgressBarForm();

                pbForm.ShowForm();
                pbForm.Refresh();

                pbForm.Message = EPShared.LocalRM.GetString("ProgressBarUpdatingModelMessage");

                pbForm.MinValue = 0;
                pbForm.MaxValue = 12;

                // TopographySurface.Create takes a list of XYZ, so the point wrappers are unpacked
                // here.
                List<XYZ> NewPointsXYZ = new List<XYZ>();
                for (int i = 0; i < NewPointList.Count; i++)
                {
                    NewPointsXYZ.Add(NewPointList[i].XYZ);
                }

                pbForm.UpdateProgressBar(1);

                // With no points at all, nothing is created, and the existing proposed surface
                // stays in place.
                if (NewPointsXYZ.Count > 0)
                {
                    // Duplicates by X and Y are removed first so that Create receives at most one
                    // point per plan location.
                    RemoveDuplicateXY(ref NewPointsXYZ);
                    TopographySurface CreatedTopoSurface = TopographySurface.Create(_Document, NewPointsXYZ);

                    _Document.Regenerate();

                    pbForm.UpdateProgressBar(7);

                    // Four built-in parameters are copied from the old proposed surface to the new
                    // one. Each copy happens only when the source holds a valid element id and the
                    // target parameter exists and is writable.
                    CurSiteworksIDParameter = _ProposedSurface.TopographySurface.get_Parameter((BuiltInParameter)(-1002107));
                    if (CurSiteworksIDParameter != null)
                    {
                        if (CurSiteworksIDParameter.AsElementId() != null &&
                        CurSiteworksIDParameter.AsElementId() != ElementId.InvalidElementId)
                        {
                            SiteworksIDParameter = CreatedTopoSurface.get_Parameter((BuiltInParameter)(-1002107));

                            if (SiteworksIDParameter != null)
                            {
                                if (!SiteworksIDParameter.IsReadOnly)
                                {
                                    ElementId i_ElementID = CurSiteworksIDParameter.AsElementId();
                                    SiteworksIDParameter.Set(i_ElementID);
                                }
                            }
                        }
                    }

                    CurSiteworksIDParameter = _ProposedSurface.TopographySurface.get_Parameter((BuiltInParameter)(-1012100));
                    if (CurSiteworksIDParameter != null)
                    {
                        if (CurSiteworksIDParameter.AsElementId() != null &&
                        CurSiteworksIDParameter.AsElementId() != ElementId.InvalidElementId)
                        {
                            SiteworksIDParameter = CreatedTopoSurface.get_Parameter((BuiltInParameter)(-1012100));

                            if (SiteworksIDParameter != null)
                            {
                                if (!SiteworksIDParameter.IsReadOnly)
                                {
                                    ElementId i_ElementID = CurSiteworksIDParameter.AsElementId();
                                    SiteworksIDParameter.Set(i_ElementID);
                                }
                            }
                        }
                    }

                    CurSiteworksIDParameter = _ProposedSurface.TopographySurface.get_Parameter((BuiltInParameter)(-1012101));
                    if (CurSiteworksIDParameter != null)
                    {
                        if (CurSiteworksIDParameter.AsElementId() != null &&
                        CurSiteworksIDParameter.AsElementId() != ElementId.InvalidElementId)
                        {
                            SiteworksIDParameter = CreatedTopoSurface.get_Parameter((BuiltInParameter)(-1012101));

                            if (SiteworksIDParameter != null)
                            {
                                if (!SiteworksIDParameter.IsReadOnly)
                                {
                                    ElementId i_ElementID = CurSiteworksIDParameter.AsElementId();
                                    SiteworksIDParameter.Set(i_ElementID);
                                }
                            }
                        }
                    }

                    CurSiteworksIDParameter = _ProposedSurface.TopographySurface.get_Parameter((BuiltInParameter)(-1006900));
                    if (CurSiteworksIDParameter != null)
                    {
                        // This parameter holds text, so it is copied only when the source string
                        // is non-empty.
                        if (CurSiteworksIDParameter.AsString() != null &&
                        CurSiteworksIDParameter.AsString() != string.Empty)
                        {
                            SiteworksIDParameter = CreatedTopoSurface.get_Parameter((BuiltInParameter)(-1006900));

                            if (SiteworksIDParameter != null)
                            {
                                if (!SiteworksIDParameter.IsReadOnly)
                                {
                                    SiteworksIDParameter.Set(CurSiteworksIDParameter.AsString());
                                }
                            }
                        }
                    }

                    // Runs before the Delete below, so the old surface is still in the document
                    // when the updaters receive its UniqueId along with the new one.
                    InvokeUpdaters(_ProposedSurface.TopographySurface.UniqueId,
                    CreatedTopoSurface.UniqueId, _Document);

                    // After this, only CreatedTopoSurface remains as the proposed surface in the
                    // document.
                    _Document.Delete(_ProposedSurface.TopographySurface.Id);

                    pbForm.UpdateProgressBar(3);

                    // The true argument is the min/max-point flag that FindAllMainSurfaces passes
                    // as _bFindMinMaxPoints.
                    _ProposedSurface = new TopographySurfaceContainer(_Document.Application, CreatedTopoSurface, true);

                    if (_TopoPlacementFamilyInstance != null)
                    {
                        // The placement instance is pointed at the new surface by writing its
                        // UniqueId, since the deleted surface's id no longer resolves to an
                        // element.
                        SiteworksIDParameter = _TopoPlacementFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                        if (SiteworksIDParameter != null)
                        {
                            if (!SiteworksIDParameter.IsReadOnly)
                            {
                                SiteworksIDParameter.Set(CreatedTopoSurface.UniqueId);
                            }
                        }
                    }
                }

                pbForm.SetMaxValue();

                // Keeps the finished progress bar on screen for 300 ms before the form closes.
                Thread.Sleep(300);
                pbForm.Close();
                #endregion
            }
            #endregion
            return !bCanceled;
        }

        /// <summary>
        /// Collects every TopographySurface in the Topography category and wraps only those that
        /// TopographySurfaceContainer.FindTopographySurfaceType classifies as MainSurface.
        /// _bFindMinMaxPoints is passed to each container, and an empty list comes back when none
        /// qualify.
        /// </summary>
        public static System.Collections.Generic.List<TopographySurfaceContainer> FindAllMainSurfaces(Document _Document,
                                                                                                        bool _bFindMinMaxPoints)
        {
            FilteredElementCollector FilteredCollector = new FilteredElementCollector(_Document);

            IList<Element> TopoSurfaceList = FilteredCollector.OfClass(typeof(TopographySurface))
            .OfCategory(BuiltInCategory.OST_Topography).ToElements();

            System.Collections.Generic.List<TopographySurface> FinalTopoSurfaceList = new List<TopographySurface>();
            System.Collections.Generic.List<TopographySurfaceContainer> FinalTopoSurfaceContainerList = new List<TopographySurfaceContainer>();

            foreach (Element _Element in TopoSurfaceList)
            {
                TopographySurface _TopoSurface = _Element as TopographySurface;
                FinalTopoSurfaceList.Add(_TopoSurface);
            }

            for (int i = 0; i < FinalTopoSurfaceList.Count; i++)
            {
                TopographySurfaceType TestTopoSurfaceType =
                    TopographySurfaceContainer.FindTopographySurfaceType(_Document.Application,
                                                                          FinalTopoSurfaceList[i]);

                if (TestTopoSurfaceType == TopographySurfaceType.MainSurface)
                {
                    FinalTopoSurfaceContainerList.Add(new TopographySurfaceContainer(_Document.Application,
                                                                                      FinalTopoSurfaceList[i],
                                                                                      _bFindMinMaxPoints));
                }
            }

            return FinalTopoSurfaceContainerList;
        }

        /// <summary>
        /// Builds a starting offset from the surface's extent and hands it to the searching
        /// overload. Each component is twice the sum of the MaxRightPoint coordinate and the
        /// MaxRight-to-MinLeft span: with MaxRightPoint.x = 10 and MinLeftPoint.x = 0, dAdjustmentX
        /// = 2 * (10 + 10) = 40. The result is an offset, not an absolute position.
        /// </summary>
        public static Eps_Point FindToposurfaceAdjustmentPoint(TopographySurfaceContainer _CurTopoSurfaceContainer,
                                                                System.Collections.Generic.List<TopographySurfaceContainer> _SurfaceList)
        {
            double dAdjustmentX = 2 * (_CurTopoSurfaceContainer.MaxRightPoint.x +
                (_CurTopoSurfaceContainer.MaxRightPoint.x - _CurTopoSurfaceContainer.MinLeftPoint.x));

            double dAdjustmentY = 2 * (_CurTopoSurfaceContainer.MaxRightPoint.y +
                (_CurTopoSurfaceContainer.MaxRightPoint.y - _CurTopoSurfaceContainer.MinLeftPoint.y));

            return FindToposurfaceAdjustmentPoint(_CurTopoSurfaceContainer,
                                                   _SurfaceList,
                                                   dAdjustmentX,
                                                   dAdjustmentY);
        }

        /// <summary>
        /// Tries offsets until the current surface's four extreme points, each shifted by the
        /// offset, lie outside the bounds of every surface in _SurfaceList. It returns the offset
        /// itself as an Eps_Point with zero Z, and a hit on any point against any surface moves on
        /// to the next offset.
        /// </summary>
        public static Eps_Point FindToposurfaceAdjustmentPoint(TopographySurfaceContainer _CurTopoSurfaceContainer,
                                                                System.Collections.Generic.List<TopographySurfaceContainer> _SurfaceList,
                                                                double _dAdjustmentX,
                                                                double _dAdjustmentY)
        {
            Eps_Point AdjustmentPoint = null;

            bool bInsidePoint = true;
            int i = 0;
            // iJl caps how many times the offset can grow; iAdjustmentIterative counts those
            // growth steps, starting at 1.
            int iJl = 5;
            int iAdjustmentIterative = 1;

            // Each pass rechecks every surface against the current offset. The loop ends when a
            // pass finds no hit, or when a hit occurs while the counter equals iJl.
            while (bInsidePoint)
            {
                bInsidePoint = false;
                i = 0;

                for (; i < _SurfaceList.Count; i++)
                {

                    // The points tested are MaxRightPoint, MaxLeftPoint, MinLeftPoint and
                    // MinRightPoint, each moved by the current offset; Z is zero because only plan
                    // bounds are compared.
                    AdjustmentPoint = new Eps_Point(_CurTopoSurfaceContainer.MaxRightPoint.x + _dAdjustmentX,
                        _CurTopoSurfaceContainer.MaxRightPoint.y + _dAdjustmentY, 0);

                    if (_SurfaceList[i].IsPointWithinSurfaceBounds(AdjustmentPoint))
                    {
                        bInsidePoint = true;
                        break;
                    }

                    AdjustmentPoint = new Eps_Point(_CurTopoSurfaceContainer.MaxLeftPoint.x + _dAdjustmentX,
                        _CurTopoSurfaceContainer.MaxLeftPoint.y + _dAdjustmentY, 0);

                    if (_SurfaceList[i].IsPointWithinSurfaceBounds(AdjustmentPoint))
                    {
                        bInsidePoint = true;
                        break;
                    }

                    AdjustmentPoint = new Eps_Point(_CurTopoSurfaceContainer.MinLeftPoint.x + _dAdjustmentX,
                        _CurTopoSurfaceContainer.MinLeftPoint.y + _dAdjustmentY, 0);

                    if (_SurfaceList[i].IsPointWithinSurfaceBounds(AdjustmentPoint))
                    {
                        bInsidePoint = true;
                        break;
                    }

                    AdjustmentPoint = new Eps_Point(_CurTopoSurfaceContainer.MinRightPoint.x + _dAdjustmentX,
                        _CurTopoSurfaceContainer.MinRightPoint.y + _dAdjustmentY, 0);

                    if (_SurfaceList[i].IsPointWithinSurfaceBounds(AdjustmentPoint))
                    {
                        bInsidePoint = true;
                        break;
                    }
                }

                if (bInsidePoint)
                {
                    // At the cap the loop ends after this pass, but the sign change below still
                    // runs, so the returned offset is the next one in the sequence.
                    if (iAdjustmentIterative == iJl)
                    {
                        bInsidePoint = false;
                    }

                    // On each hit the offset rotates through the quadrants, (+,+) to (-,+) to
                    // (-,-) to (+,-), and then both magnitudes double back into (+,+). Starting
                    // from (40, 30), it goes to (-40, 30), (-40, -30), (40, -30), then (80, 60)
                    // with the counter at 2; only that doubling step raises the counter.
                    if (_dAdjustmentX > 0)
                    {
                        if (_dAdjustmentY < 0)
                        {
                            _dAdjustmentX = (2) * _dAdjustmentX;
                            _dAdjustmentY = (-2) * _dAdjustmentY;

                            iAdjustmentIterative++;
                        }
                        else
                        {
                            _dAdjustmentX = -_dAdjustmentX;
                        }
                    }
                    else if (_dAdjustmentY > 0)
                    {
                        _dAdjustmentY = -_dAdjustmentY;
                    }
                    else if (_dAdjustmentX < 0)
                    {
                        _dAdjustmentX = -_dAdjustmentX;
                    }
                }
            }

            return new Eps_Point(_dAdjustmentX, _dAdjustmentY, 0);
        }

        /// <summary>
        /// Finds plant-mix and patio-walk generic model instances whose unique-id parameter names a
        /// surface in _SubregionList, and pairs each instance with that surface. Returns null, not
        /// an empty list, when _SubregionList is empty. Matched subregions are removed from the
        /// caller's list, so afterwards it holds only subregions that no instance referenced.
        /// </summary>
        public static
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<FamilyInstance, TopographySurfaceContainer>>
            FindPlantMixGenericModelList(Document _Document,
                                          System.Collections.Generic.List<TopographySurfaceContainer> _SubregionList)
        {
            System.Collections.Generic.List<Element> GMFamilyInstanceList = new List<Element>();

            FamilyInstance FindFamilyInstance = null;

            Parameter IxnelixIDParameter = null;
            Parameter UniqueIDGenericParameter = null;

            if (_SubregionList.Count == 0)
            {
                return null;
            }

            FilteredElementCollector FilteredCollector = new FilteredElementCollector(_Document);
            FilteredCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
            // The filter keeps instances whose type has the IxnelixID parameter set to the
            // PlantMix or PatioWalk code and which have the unique-id parameter themselves. Codes
            // are compared as zero-padded three-digit strings, ignoring case, and the lambda
            // writes to the outer FindFamilyInstance and IxnelixIDParameter variables as it runs.
            IEnumerable<Element> sublist1 = FilteredCollector.Where<Element>((i_Element) => {
                if ((FindFamilyInstance = i_Element as FamilyInstance) != null)
                {
                    if ((IxnelixIDParameter = FindFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter))
                    != null)
                    {
                        if (string.Compare(IxnelixIDParameter.AsString(),
                        Convert.ToInt32(IxnelixID.PlantMix).ToString("000"),
                        true) == 0 ||
                        string.Compare(IxnelixIDParameter.AsString(),
                        Convert.ToInt32(IxnelixID.PatioWalk).ToString("000"),
                        true) == 0)
                        {
                            if (i_Element.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter)
                            != null)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            });

            // ToList runs the filter once and fixes the candidate set.
            GMFamilyInstanceList = sublist1.ToList<Element>();

            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<FamilyInstance, TopographySurfaceContainer>>
            FinalUpdateGenericModelList = new List<System.Collections.Generic.KeyValuePair<FamilyInstance, TopographySurfaceContainer>>();

            foreach (Element CurrentElement in GMFamilyInstanceList)
            {
                FamilyInstance currentFamilyInstance = CurrentElement as FamilyInstance;

                if (currentFamilyInstance != null)
                {
                    if (currentFamilyInstance.Category != null)
                    {
                        //just kind of a double-check here, could probably leave this out

                        if (currentFamilyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                        {
                            // The type-code check is repeated for each instance, and instances
                            // that don't match are skipped with continue.
                            IxnelixIDParameter = currentFamilyInstance.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter);

                            if (IxnelixIDParameter != null)
                            {
                                if (string.Compare(IxnelixIDParameter.AsString(),
                                Convert.ToInt32(IxnelixID.PlantMix).ToString("000"),
                                true) != 0 &&
                                string.Compare(IxnelixIDParameter.AsString(),
                                Convert.ToInt32(IxnelixID.PatioWalk).ToString("000"),
                                true) != 0)
                                {
                                    continue;
                                }

                                UniqueIDGenericParameter = currentFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                                if (UniqueIDGenericParameter != null)
                                {
                                    // Walks the subregions from the end so that RemoveAt does not
                                    // shift entries still to be visited. A subregion can be
                                    // claimed by only one instance because it is removed once
                                    // matched, and each instance takes at most one match.
                                    for (int i = _SubregionList.Count - 1; i >= 0; i--)
                                    {
                                        if (string.Compare(UniqueIDGenericParameter.AsString(),
                                        _SubregionList[i].TopographySurface.UniqueId, true) == 0)
                                        {
                                            FinalUpdateGenericModelList.Add(new System.Collections.Generic.KeyValuePair<FamilyInstance,
                                                                            TopographySurfaceContainer>(currentFamilyInstance, _SubregionList[i]));

                                            _SubregionList.RemoveAt(i);

                                            break;
                                        }
                                    }

                                    // Once every subregion is claimed, the remaining instances are
                                    // not examined.
                                    if (_SubregionList.Count == 0)
                                    {
                                        break;//no need to continue, we found all the GM families we care about
                                    }
                                }//UniqueIDGenericParameter != null
                            }//IxnelixIDFamilyParameter != null
                        }//currentFamilyInstance.Category is Generic Model
                    }//category != null
                }//currentFamilyInstance != null
            }

            return FinalUpdateGenericModelList;
        }


        /// <summary>
        /// Wraps each new element id that resolves to a TopographySurface or a CeilingAndFloor in a
        /// container with min/max points computed. Ids that resolve to null or to other element
        /// types are skipped.
        /// </summary>
        public static System.Collections.Generic.List<TopographySurfaceContainer>
            FindNewTopographySurfaceContainers(Document _Document,
                                                System.Collections.Generic.List<ElementId> _NewElementIds)
        {
            CeilingAndFloor TempFloor = null;
            TopographySurface TempTopoSurface = null;

            System.Collections.Generic.List<TopographySurfaceContainer> NewToposurfaceList =
                new List<TopographySurfaceContainer>();

            Element CurrentElement = null;

            foreach (ElementId _ElementId in _NewElementIds)
            {
                CurrentElement = _Document.GetElement(_ElementId);
                if (CurrentElement != null)
                {
                    TempTopoSurface = CurrentElement as TopographySurface;
                    if (TempTopoSurface != null)
                    {
                        try
                        {
                            // Reading UniqueId on an element that is no longer valid throws
                            // InvalidObjectException; catching it leaves that element out instead
                            // of failing the whole list.
                            string test = TempTopoSurface.UniqueId;
                            NewToposurfaceList.Add(new TopographySurfaceContainer(_Document.Application,
                                                                                    TempTopoSurface,
                                                                                    true));
                        }
                        catch (InvalidObjectException Ex)
                        {//we don't care about this
                            continue;
                        }
                    }

                    else
                    {//still need to check for floors; as of Revit 2016 they're now CeilingAndFloor elements
                        TempFloor = CurrentElement as CeilingAndFloor;
                        if (TempFloor != null)
                        {

                            try
                            {
                                string test = TempFloor.UniqueId;
                                NewToposurfaceList.Add(new TopographySurfaceContainer(_Document.Application,
                                                                                       TempFloor,
                                                                                       true));
                            }
                            catch (InvalidObjectException Ex)
                            {//we don't care about this
                            }
                        }
                    }
                }
            }

            return NewToposurfaceList;
        }

        /// <summary>
        /// For each generic model paired with a surface, walks that surface's vertices in order
        /// until one lies inside a new surface, then writes that new surface's UniqueId into the
        /// model's unique-id parameter. Each new surface is removed from NewToposurfaceList once
        /// assigned, so it goes to at most one model and the caller's list shrinks. Pairs with a
        /// null surface are skipped.
        /// </summary>
        public static void UpdatePlantMixGenericModelList(
            System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<FamilyInstance, TopographySurfaceContainer>> _UpdateGenericModelList,
            System.Collections.Generic.List<TopographySurfaceContainer> NewToposurfaceList)
        {
            if (_UpdateGenericModelList != null && _UpdateGenericModelList.Count > 0)
            {
                Parameter UniqueIDGenericParameter = null;

                Eps_Point CheckPoint = null;

                bool bAssignUniqueID = false;

                for (int i = 0; i < _UpdateGenericModelList.Count; i++)
                {
                    if (_UpdateGenericModelList[i].Value != null)
                    {
                        for (int j = 0; j < _UpdateGenericModelList[i].Value.Vertices.Count; j++)
                        {
                            CheckPoint = _UpdateGenericModelList[i].Value.Vertices[j];

                            // Searches backwards so the RemoveAt below leaves unvisited indices in
                            // place; because the loop breaks right after removing, the first
                            // containing surface found from the end wins.
                            for (int k = NewToposurfaceList.Count - 1; k >= 0; k--)
                            {
                                if (NewToposurfaceList[k].TopographySurface != null) //This check prevents a crash when the model does not have any toposurfaces
                                {
                                    if (NewToposurfaceList[k].GetSurfaceContainerContainingPoint(CheckPoint) != null)
                                    {
                                        if (_UpdateGenericModelList[i].Key != null)
                                        {
                                            UniqueIDGenericParameter =
                                            _UpdateGenericModelList[i].Key.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);

                                            if (UniqueIDGenericParameter != null)
                                            {//save in the new toposurface containing the last vertex in the PlantMix/PatioWalk
                                                if (!UniqueIDGenericParameter.IsReadOnly)
                                                {
                                                    UniqueIDGenericParameter.Set(NewToposurfaceList[k].TopographySurface.UniqueId);
                                                }
                                            }
                                        }

                                        // The surface is marked as assigned even when the key is
                                        // null or the parameter is missing or read-only, so the
                                        // new surface is still used up.
                                        bAssignUniqueID = true;

                                        NewToposurfaceList.RemoveAt(k);
                                        break;//just drop out of the loop
                                    }
                                }
                            }

                            // After a match, the remaining vertices of this surface are not
                            // checked.
                            if (bAssignUniqueID)
                            {
                                bAssignUniqueID = false;
                                break;//we're done with this PlantMix, go through the next one
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes points that repeat an earlier point's X and Y within 0.000001, keeping the
        /// earlier point whatever its Z. For example, (0, 0, 1), (0, 0, 2), (1, 0, 0) becomes (0,
        /// 0, 1), (1, 0, 0). The pairwise scan runs only when TopographySurface.ArePointsDistinct
        /// reports the list as not distinct, and the list is changed in place.
        /// </summary>
        public static void RemoveDuplicateXY(ref System.Collections.Generic.List<XYZ> PointXYZList)
        {
            System.Collections.Generic.List<XYZ> DuplicateList = new List<XYZ>();
            //remove duplicate XY, rather than XYZ, do it uo here because otherwise I'll have to do it twice
            if (!TopographySurface.ArePointsDistinct(PointXYZList))
            {//we know something is wrong...
                for (int i = 0; i < PointXYZList.Count - 1; i++)
                {
                    for (int j = i + 1; j < PointXYZList.Count; j++)
                    {
                        // Both X and Y must be within 0.000001; Z plays no part in deciding
                        // whether a point is a duplicate.
                        if (Math.Abs(PointXYZList[i].X - PointXYZList[j].X) < 0.000001 &&
                        Math.Abs(PointXYZList[i].Y - PointXYZList[j].Y) < 0.000001)
                        {
                            DuplicateList.Add(PointXYZList[i]);
                            DuplicateList.Add(PointXYZList[j]);

                            if (Math.Abs(PointXYZList[i].Z - PointXYZList[j].Z) < 0.000001)
                            {//dump this one
                                PointXYZList.RemoveAt(j);
                                // Decrementing j rechecks the index that the removal has just
                                // shifted a new point into.
                                j--;
                            }
                            else
                            {
                                PointXYZList.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
            }
        }
    }
}
