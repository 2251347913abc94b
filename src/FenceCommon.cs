using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// This class provides the fence placement shared by the locate fence command and the symbol placement updater.
    /// Along each line or arc of the path a panel of the chosen type starts every span from the starting distance (the
    /// last one of a line or arc shorter), spanning the chord to the next station and turned to it. A panel has a post
    /// at each end (Left at its start, Right at its end); only the first panel of a run shows its start post, so no two
    /// posts stand in one place. Panels along existing elements carry their element's placement marker, as plants do.
    /// </summary>
    public class FenceCommon
    {
        public static bool PlaceLegList(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _CurrentLeg)
        {
            if (_PlacementSettings.ExistingElementChecked)
            {
                // The user picks the end the fence starts from.
                if (!RevitUtility.EvaluateLeg(_Document, _PlacementSettings.TransactionContainer, _PlacementSettings.Width, ref _CurrentLeg))
                    return false;
            }
            _PlacementSettings.IsReverse = _CurrentLeg.IsReverse;

            if (RevitDefines.EQ(_PlacementSettings.SetbackSpacing, 0.0))
            {
                PlaceRow(_Document, _PlacementSettings, _CurrentLeg, _CurrentLeg.ElementList, null);
            }
            else
            {
                // Both sides are drawn for the user to pick one, then removed.
                Eps_Leg rightLegList = new Eps_Leg();
                RevitGeometry.OffsetLegList(_CurrentLeg, _PlacementSettings.SetbackSpacing, (int)EPAEditor.LeftRight.Right, ref rightLegList, true);
                Eps_Leg leftLegList = new Eps_Leg();
                RevitGeometry.OffsetLegList(_CurrentLeg, _PlacementSettings.SetbackSpacing, (int)EPAEditor.LeftRight.Left, ref leftLegList, true);

                _PlacementSettings.TransactionContainer.BeginTransaction();
                ModelCurveArray rightRow = RevitUtility.NewModelCurveArray(_Document, rightLegList);
                ModelCurveArray leftRow = RevitUtility.NewModelCurveArray(_Document, leftLegList);
                _PlacementSettings.TransactionContainer.EndTransaction();
                _Document.Regenerate();

                bool bUseRightSide = true;
                bool bUserPickedLeg = RevitUtility.PickSideLeg(_Document, _CurrentLeg, ref bUseRightSide);

                ElementSet tempDeleteSet = new ElementSet();
                foreach (ModelCurve row in rightRow) tempDeleteSet.Insert(row);
                foreach (ModelCurve row in leftRow) tempDeleteSet.Insert(row);
                _PlacementSettings.TransactionContainer.BeginTransaction();
                _Document.Delete(tempDeleteSet.ToIDList());
                _PlacementSettings.TransactionContainer.EndTransaction();

                if (!bUserPickedLeg)
                    return false;

                _PlacementSettings.UseRightSide = bUseRightSide;
                PlaceRow(_Document, _PlacementSettings, bUseRightSide ? rightLegList : leftLegList, _CurrentLeg.ElementList, null);
            }

            if (_PlacementSettings.DeleteExistingChecked && _CurrentLeg.ElementSet != null && _CurrentLeg.ElementSet.Size > 0)
            {
                _PlacementSettings.TransactionContainer.BeginTransaction();
                _Document.Delete(_CurrentLeg.ElementSet.ToIDList());
                _PlacementSettings.TransactionContainer.EndTransaction();
            }
            return true;
        }

        public static void PlaceCenterRowOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _Line)
        {
            PlaceCenterRowOnLine(_Document, _PlacementSettings, _Element, _Line, null);
        }

        public static void PlaceCenterRowOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _Line, List<FamilyInstance> _ExistingList)
        {
            Eps_Leg leg = new Eps_Leg();
            leg.Line = _Line;
            leg.Element = _Element;
            PlaceRow(_Document, _PlacementSettings, leg, leg.ElementList, _ExistingList);
        }

        public static void PlaceCenterRowOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _Arc)
        {
            PlaceCenterRowOnArc(_Document, _PlacementSettings, _Element, _Arc, null);
        }

        public static void PlaceCenterRowOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _Arc, List<FamilyInstance> _ExistingList)
        {
            Eps_Leg leg = new Eps_Leg();
            leg.Arc = _Arc;
            leg.Element = _Element;
            PlaceRow(_Document, _PlacementSettings, leg, leg.ElementList, _ExistingList);
        }

        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _Leg, List<FamilyInstance> _ExistingList)
        {
            PlaceRow(_Document, _PlacementSettings, _Leg, _Leg.ElementList, _ExistingList);
        }

        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _Leg, List<Element> _OrigLegElementSet, List<FamilyInstance> _ExistingList)
        {
            PlaceRow(_Document, _PlacementSettings, _Leg, _OrigLegElementSet, _ExistingList);
        }

        /// <summary>
        /// Places (or, for the updater, moves) the panels along the leg list; existing panels left over are deleted.
        /// </summary>
        private static void PlaceRow(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _Leg, List<Element> _OrigLegElementSet, List<FamilyInstance> _ExistingList)
        {
            if (_Leg == null || _PlacementSettings.Type == null)
                return;

            List<KeyValuePair<string, string>> placementIDList = ComponentCommon.PlacementIDList(_Document, _PlacementSettings, _OrigLegElementSet, _PlacementSettings.Type, "PositionFenceMessage");

            double dSpan = _PlacementSettings.Width;
            double dStart = _PlacementSettings.StartingDistance;
            // On a closed path the last panel's end post is the first panel's start post.
            bool bStartPost = !(_Leg.IsLegClosed() && RevitDefines.EQ(dStart, 0.0));

            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            progressbarform.MaxValue = Math.Max(0, Convert.ToInt32(RevitGeometry.eplGeoE_CalcLegListLength(_Leg) - dStart));
            progressbarform.Message = EPShared.LocalRM.GetString("ProgressPlacingFenceMessage");

            bool bInTransaction = _PlacementSettings.GenericModelIDList == null;
            if (bInTransaction)
                _PlacementSettings.TransactionContainer.BeginTransaction();

            for (Eps_Leg curLeg = _Leg; curLeg != null && RevitDefines.GT(dSpan, 0.0); curLeg = curLeg.Next)
            {
                double dLength = Eps_Leg.LegLength(curLeg);
                if (curLeg.Line == null && curLeg.Arc == null)
                    continue;
                // The starting distance is taken off the legs it covers.
                if (RevitDefines.GE(dStart, dLength))
                {
                    dStart -= dLength;
                    continue;
                }
                for (double dStation = dStart; RevitDefines.LT(dStation, dLength); dStation += dSpan)
                {
                    Eps_Point startPnt = Eps_Leg.PointAtStation(curLeg, dStation, 0.0);
                    Eps_Point endPnt = Eps_Leg.PointAtStation(curLeg, Math.Min(dStation + dSpan, dLength), 0.0);
                    double dDirection = 0.0;
                    double dChord = 0.0;
                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(startPnt, endPnt, ref dDirection);
                    EPShared.eplGeoE_CalcHorzDistBtwnTwoPnts(startPnt, endPnt, ref dChord);

                    FamilyInstance panel = ComponentCommon.PlaceOrMove(_Document, _PlacementSettings, _PlacementSettings.Type, startPnt, _ExistingList);
                    ComponentCommon.Turn(panel, dDirection);
                    // A zero height keeps the family's.
                    if (Math.Abs(_PlacementSettings.Height) > 0)
                        ComponentCommon.SetParameter(panel, RevitParameters.FenceFamilyHeightParameter, _PlacementSettings.Height);
                    ComponentCommon.SetParameter(panel, RevitParameters.FenceFamilySpanParameter, dChord);
                    ComponentCommon.SetParameter(panel, RevitParameters.FenceLeftVisiability, bStartPost);
                    ComponentCommon.SetParameter(panel, RevitParameters.FenceRightVisiability, true);
                    ComponentCommon.SetPlacementID(panel, placementIDList, curLeg.Element);
                    bStartPost = false;

                    progressbarform.UpdateProgressBar(Convert.ToInt32(dSpan));
                }
                dStart = 0.0;
            }

            // The panels the path no longer needs.
            if (_ExistingList != null)
            {
                for (int loop = 0; loop < _ExistingList.Count; loop++)
                    _Document.Delete(_ExistingList[loop].Id);
            }

            if (bInTransaction)
                _PlacementSettings.TransactionContainer.EndTransaction();

            progressbarform.SetMaxValue();
            progressbarform.Close();
        }
    }
}
