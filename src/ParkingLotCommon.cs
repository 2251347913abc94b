using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// This class provides the parking stall placement shared by the parking lot command and the symbol placement
    /// updater. A row is placed along a line, an arc or a chain, from where the user picked it: from one end, or from
    /// the middle out along both halves (the first half running back to the start); the side placed first is the
    /// second one unless the placement is reversed. Stalls stand on the right of the path as drawn (a double row on
    /// both sides, back to back), leaning at the parking angle. Along a side come the row end island, the accessible
    /// stalls with their aisles (placed first), the stalls (as many as fit when optimised, else the number asked for)
    /// and the island at the row's far end; each stall gets its bumper. An area is a number of double rows side by side.
    /// Stalls along existing elements carry their element's placement marker, as plants do.
    /// </summary>
    public class ParkingLotCommon
    {
        /// <summary>One thing to place: its type, where (on the row line), how it is turned and its values.</summary>
        private class PlacedItem
        {
            public FamilySymbol Type;
            public Eps_Point Point;
            public double Direction;
            public Element Element;
            public List<FamilyInstance> ExistingList;
            public bool IsStall;
            public List<KeyValuePair<string, object>> Values = new List<KeyValuePair<string, object>>();
        }

        public static bool PlaceLegList(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _CurrentLeg)
        {
            Eps_Leg firstLeg = null;
            Eps_Leg secondLeg = _CurrentLeg;
            bool bReverse = false;
            if (_PlacementSettings.ExistingElementChecked)
            {
                // The user picks where the stalls start: an end, or the middle of a leg.
                secondLeg = null;
                bool bPickMiddleSegment = false;
                if (!RevitUtility.BreakApartLeg(_Document, _PlacementSettings.TransactionContainer, _PlacementSettings.Width / 2.0, _CurrentLeg, _PlacementSettings.Parking.PromptForDirection, ref firstLeg, ref secondLeg, ref bReverse, ref bPickMiddleSegment))
                    return false;
                if (firstLeg != null && secondLeg != null)
                    _PlacementSettings.Parking.MiddleStallPlacement = true;
            }
            _PlacementSettings.IsReverse = bReverse;
            Eps_Leg startLeg = secondLeg ?? firstLeg;
            _PlacementSettings.FirstPlacementSegmentID = (startLeg != null && startLeg.Element != null) ? startLeg.Element.UniqueId : string.Empty;

            return PlaceLegList(_Document, _PlacementSettings, _CurrentLeg, firstLeg, secondLeg, bReverse, null, null, null);
        }

        public static bool PlaceLegList(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _Leg, Eps_Leg _LeftSide, Eps_Leg _RightSide, bool _bReverse,
                                        List<FamilyInstance> _StallList, List<FamilyInstance> _ADAStallList, List<FamilyInstance> _BumperList)
        {
            // The markers go on the chain's elements from the one the placement starts on (the updater splits the chain there).
            List<Element> elementList = _Leg.ElementList;
            int nFirst = elementList.FindIndex(e => string.Compare(e.UniqueId, _PlacementSettings.FirstPlacementSegmentID, true) == 0);
            if (nFirst > 0)
                elementList = elementList.Skip(nFirst).Concat(elementList.Take(nFirst)).ToList();
            return PlaceRows(_Document, _PlacementSettings, elementList, _LeftSide, _RightSide, _bReverse, _StallList, _ADAStallList, _BumperList, null);
        }

        public static bool PlaceStallsOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _EvalLine, Eps_Line _FirstLine, Eps_Line _SecondLine, bool _bReverse)
        {
            List<FamilyInstance> noneList = null;
            return PlaceStallsOnLine(_Document, _PlacementSettings, _Element, _EvalLine, _FirstLine, _SecondLine, _bReverse, ref noneList, ref noneList, ref noneList, ref noneList);
        }

        public static bool PlaceStallsOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _EvalLine, Eps_Line _FirstLine, Eps_Line _SecondLine, bool _bReverse,
                                             ref List<FamilyInstance> _StallList, ref List<FamilyInstance> _ADAStallList, ref List<FamilyInstance> _BumperList, ref List<FamilyInstance> _IslandList)
        {
            return PlaceRows(_Document, _PlacementSettings, new List<Element> { _Element }, Leg(_FirstLine, null, _Element), Leg(_SecondLine, null, _Element), _bReverse,
                             _StallList, _ADAStallList, _BumperList, _IslandList);
        }

        public static bool PlaceStallsOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _EvalArc, Eps_Arc _FirstArc, Eps_Arc _SecondArc, bool _bReverse)
        {
            List<FamilyInstance> noneList = null;
            return PlaceStallsOnArc(_Document, _PlacementSettings, _Element, _EvalArc, _FirstArc, _SecondArc, _bReverse, ref noneList, ref noneList, ref noneList);
        }

        public static bool PlaceStallsOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _EvalArc, Eps_Arc _FirstArc, Eps_Arc _SecondArc, bool _bReverse,
                                            ref List<FamilyInstance> _StallList, ref List<FamilyInstance> _ADAStallList, ref List<FamilyInstance> _BumperList)
        {
            // An area along an arc is given only the arc itself.
            if (_FirstArc == null && _SecondArc == null)
                _SecondArc = _EvalArc;
            return PlaceRows(_Document, _PlacementSettings, new List<Element> { _Element }, Leg(null, _FirstArc, _Element), Leg(null, _SecondArc, _Element), _bReverse,
                             _StallList, _ADAStallList, _BumperList, null);
        }

        private static Eps_Leg Leg(Eps_Line _Line, Eps_Arc _Arc, Element _Element)
        {
            if (_Line == null && _Arc == null)
                return null;
            Eps_Leg leg = new Eps_Leg();
            leg.Line = _Line;
            leg.Arc = _Arc;
            leg.Element = _Element;
            return leg;
        }

        /// <summary>
        /// Works out the stall sizes along the row, lays out every row and side, then places (or, for the updater,
        /// moves) the stalls, accessible stalls, bumpers and islands; existing ones left over are deleted.
        /// </summary>
        private static bool PlaceRows(Document _Document, PlacementSettings _PlacementSettings, List<Element> _ElementList, Eps_Leg _FirstSide, Eps_Leg _SecondSide, bool _bReverse,
                                      List<FamilyInstance> _StallList, List<FamilyInstance> _ADAStallList, List<FamilyInstance> _BumperList, List<FamilyInstance> _IslandList)
        {
            ParkingPlacementSettings parking = _PlacementSettings.Parking;
            if (_PlacementSettings.Type == null)
                return false;

            // Along the row a stall, seen at the parking angle, is wider than it is; its stripes longer than it is deep.
            double dSin = Math.Sin(_PlacementSettings.RotationAngle);
            parking.StallAdjustWidth = _PlacementSettings.Width / dSin;
            parking.StripeLength = parking.StallLength / dSin;
            double dAisleWidth = 0.0;
            Parameter aisleParameter = parking.ADAStallSymbol == null ? null : parking.ADAStallSymbol.LookupParameter(RevitParameters.ParkingLotAisleWidth);
            if (aisleParameter != null)
                dAisleWidth = aisleParameter.AsDouble();
            parking.ADAStallAdjustWidthNoAisleWidth = parking.ADAStallWidth / dSin;
            parking.ADAStallAisleAdjustWidth = dAisleWidth / dSin;
            parking.ADAStallAdjustWidth = parking.ADAStallAdjustWidthNoAisleWidth + parking.ADAStallAisleAdjustWidth;
            parking.CurrentStallCount = 0;
            parking.CurrentADAStallCount = 0;

            // The rows: one (single or double), or the area's double rows side by side to the right, every other one
            // running back when the aisles between them are one way.
            bool bDoubleRow = _PlacementSettings.PlacementType != PlacementType.ParkingSingleRow;
            List<Eps_Leg[]> rowList = new List<Eps_Leg[]>();
            if (_PlacementSettings.PlacementType == PlacementType.ParkingArea)
            {
                Eps_Leg rowLeg = _SecondSide ?? _FirstSide;
                double dRowSpacing = parking.AreaRowSpacingOptions == 1 ? 2.0 * parking.StallLength + parking.AreaAisleWidth : parking.AreaDistanceBetweenCenterlines;
                for (int nRow = 0; nRow < parking.AreaRowCount; nRow++)
                {
                    Eps_Leg offsetLeg = rowLeg;
                    if (nRow > 0)
                    {
                        offsetLeg = new Eps_Leg();
                        RevitGeometry.OffsetLegList(rowLeg, nRow * dRowSpacing, (int)EPAEditor.LeftRight.Right, ref offsetLeg, true);
                    }
                    if (!parking.AreaBiDirectionalAisles && nRow % 2 == 1)
                        offsetLeg = offsetLeg.Reverse();
                    rowList.Add(new Eps_Leg[] { offsetLeg, null });
                }
            }
            else
            {
                rowList.Add(_bReverse ? new Eps_Leg[] { _FirstSide, _SecondSide } : new Eps_Leg[] { _SecondSide, _FirstSide });
            }

            List<PlacedItem> itemList = new List<PlacedItem>();
            foreach (Eps_Leg[] row in rowList)
            {
                foreach (Eps_Leg side in row.Where(l => l != null))
                {
                    // The second side runs forward with the stalls on its right; the first runs back with them on its left.
                    int nHand = side == _FirstSide ? -1 : 1;
                    // A side that does not start in the middle starts at the row's end.
                    bool bRowEnd = row[0] == null || row[1] == null;
                    LayOutSide(_PlacementSettings, side, nHand, bRowEnd, true, bDoubleRow, _StallList, _ADAStallList, _BumperList, _IslandList, itemList);
                    if (bDoubleRow)
                        LayOutSide(_PlacementSettings, side, -nHand, bRowEnd, false, bDoubleRow, _StallList, _ADAStallList, _BumperList, _IslandList, itemList);
                }
            }

            List<KeyValuePair<string, string>> placementIDList = ComponentCommon.PlacementIDList(_Document, _PlacementSettings, _ElementList, _PlacementSettings.Type, "PositionParkingLotsMessage");

            int nStallCount = itemList.Count(i => i.IsStall);
            int nStall = 0;
            ProgressBarForm progressbarform = new ProgressBarForm();
            progressbarform.ShowForm();
            progressbarform.Refresh();
            progressbarform.MinValue = 0;
            progressbarform.MaxValue = nStallCount;

            bool bInTransaction = _PlacementSettings.GenericModelIDList == null;
            if (bInTransaction)
                _PlacementSettings.TransactionContainer.BeginTransaction();
            foreach (PlacedItem item in itemList)
            {
                if (item.IsStall)
                {
                    nStall++;
                    progressbarform.Message = EPShared.LocalRM.GetString("PlacingStallMessage").Replace("%1", nStall.ToString()).Replace("%2", nStallCount.ToString());
                    progressbarform.UpdateProgressBar(1);
                }
                FamilyInstance placed = ComponentCommon.PlaceOrMove(_Document, _PlacementSettings, item.Type, item.Point, item.ExistingList);
                ComponentCommon.Turn(placed, item.Direction);
                foreach (KeyValuePair<string, object> value in item.Values)
                    ComponentCommon.SetParameter(placed, value.Key, value.Value);
                ComponentCommon.SetPlacementID(placed, placementIDList, item.Element);
            }

            // The stalls, bumpers and islands the rows no longer need.
            foreach (List<FamilyInstance> existingList in new[] { _StallList, _ADAStallList, _BumperList, _IslandList })
            {
                if (existingList == null)
                    continue;
                foreach (FamilyInstance existing in existingList)
                    _Document.Delete(existing.Id);
                existingList.Clear();
            }
            if (bInTransaction)
                _PlacementSettings.TransactionContainer.EndTransaction();

            progressbarform.SetMaxValue();
            progressbarform.Close();
            return true;
        }

        /// <summary>
        /// Lays out one side of a row, leg by leg: the island at the row end it starts from, the accessible stalls still
        /// to place, the stalls, and the island at its far end. nHand is 1 for stalls on the right of the side's travel,
        /// -1 for the left. Only the first hand of a double row places its islands, which span both hands.
        /// </summary>
        private static void LayOutSide(PlacementSettings _PlacementSettings, Eps_Leg _Side, int _nHand, bool _bRowEnd, bool _bPlaceIslands, bool _bDoubleRow,
                                       List<FamilyInstance> _StallList, List<FamilyInstance> _ADAStallList, List<FamilyInstance> _BumperList, List<FamilyInstance> _IslandList,
                                       List<PlacedItem> _ItemList)
        {
            ParkingPlacementSettings parking = _PlacementSettings.Parking;
            double dAngle = _PlacementSettings.RotationAngle;
            // On the left the stall is the mirror of one on the right.
            double dFamilyAngle = _nHand == 1 ? dAngle : Math.PI - dAngle;
            bool bIslands = parking.PlaceIsland && parking.IslandSymbol != null;
            double dIslandWidth = bIslands ? parking.IslandWidth / Math.Sin(dAngle) : 0.0;
            bool bFirstInRun = true;

            for (Eps_Leg curLeg = _Side; curLeg != null; curLeg = curLeg.Next)
            {
                if (curLeg.Line == null && curLeg.Arc == null)
                    continue;
                double dLength = Eps_Leg.LegLength(curLeg);
                double dStation = 0.0;
                bool bLastLeg = curLeg.Next == null;
                if (curLeg == _Side && _bRowEnd)
                {
                    dStation = _PlacementSettings.StartingDistance;
                    if (bIslands && RevitDefines.LE(dStation + dIslandWidth, dLength))
                    {
                        if (_bPlaceIslands)
                            _ItemList.Add(Island(_PlacementSettings, curLeg, dStation + dIslandWidth / 2.0, _nHand, dFamilyAngle, _bDoubleRow, _IslandList));
                        dStation += dIslandWidth;
                    }
                }
                double dEnd = dLength - (bLastLeg ? dIslandWidth : 0.0);

                // The accessible stalls, two sharing one aisle between them when asked: the first has the aisle after it.
                while (parking.ADAStallSymbol != null && parking.CurrentADAStallCount < parking.ADAStallCount)
                {
                    bool bSecondOfPair = parking.ADAStallSharedAccessibleAisle && parking.CurrentADAStallCount % 2 == 1;
                    double dWidth = bSecondOfPair ? parking.ADAStallAdjustWidthNoAisleWidth : parking.ADAStallAdjustWidth;
                    if (RevitDefines.GT(dStation + dWidth, dEnd))
                        break;
                    PlacedItem stall = Stall(_PlacementSettings, parking.ADAStallSymbol, curLeg, dStation + parking.ADAStallAdjustWidthNoAisleWidth / 2.0, _nHand, dFamilyAngle, parking.ADAStallWidth, _ADAStallList, _BumperList, _ItemList);
                    // The aisle after the stall is on its right for a stall on the right of the travel.
                    stall.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotRightAisle, (_nHand == 1) != bSecondOfPair));
                    parking.CurrentADAStallCount++;
                    dStation += dWidth;
                    bFirstInRun = false;
                }

                while (parking.OptimizeParking || parking.CurrentStallCount < parking.StallCount)
                {
                    if (RevitDefines.GT(dStation + parking.StallAdjustWidth, dEnd))
                        break;
                    PlacedItem stall = Stall(_PlacementSettings, _PlacementSettings.Type, curLeg, dStation + parking.StallAdjustWidth / 2.0, _nHand, dFamilyAngle, _PlacementSettings.Width, _StallList, _BumperList, _ItemList);
                    // Only the first stall of a run has the stripe at its start; the others share the one before.
                    stall.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotLeftStripeVisible, _nHand == -1 || bFirstInRun));
                    stall.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotRightStripeVisible, _nHand == 1 || bFirstInRun));
                    parking.CurrentStallCount++;
                    dStation += parking.StallAdjustWidth;
                    bFirstInRun = false;
                }

                if (bLastLeg && bIslands && _bPlaceIslands && RevitDefines.LE(dStation + dIslandWidth, dLength))
                    _ItemList.Add(Island(_PlacementSettings, curLeg, dStation + dIslandWidth / 2.0, _nHand, dFamilyAngle, _bDoubleRow, _IslandList));
            }
        }

        /// <summary>A stall (or accessible stall) centred at the station of the row line, and its bumper.</summary>
        private static PlacedItem Stall(PlacementSettings _PlacementSettings, FamilySymbol _Type, Eps_Leg _Leg, double _dStation, int _nHand, double _dFamilyAngle, double _dWidth,
                                        List<FamilyInstance> _ExistingList, List<FamilyInstance> _BumperList, List<PlacedItem> _ItemList)
        {
            ParkingPlacementSettings parking = _PlacementSettings.Parking;
            PlacedItem stall = Item(_Type, _Leg, _dStation, _nHand, _ExistingList);
            stall.IsStall = true;
            stall.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotWidth, _dWidth));
            stall.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotAngle, _dFamilyAngle));
            stall.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotStallLength, parking.StallLength));
            stall.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotLength, parking.StripeLength));
            _ItemList.Add(stall);

            if (parking.PlaceBumper && parking.BumperSymbol != null)
            {
                // Across the stall, set back from its head, along the stall's middle.
                double dRowDirection = ComponentCommon.DirectionOnLeg(_Leg, stall.Point);
                double dStallDirection = dRowDirection - _nHand * _PlacementSettings.RotationAngle;
                PlacedItem bumper = new PlacedItem();
                bumper.Type = parking.BumperSymbol;
                bumper.Element = _Leg.Element;
                bumper.ExistingList = _BumperList;
                EPShared.eplGeoE_CalcPolarToXY(stall.Point, dStallDirection, parking.StripeLength - parking.BumperSetback - parking.BumperWidth / 2.0, ref bumper.Point);
                bumper.Direction = EPShared.eplGeoE_NormalizeRadians(dStallDirection + Math.PI / 2.0);
                bumper.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotLength, _dWidth - 2.0 * parking.BumperOffset));
                bumper.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotWidth, parking.BumperWidth));
                bumper.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotHeight, parking.BumperHeight));
                _ItemList.Add(bumper);
            }
            return stall;
        }

        /// <summary>An island at a row end, centred at the station; a double row's spans both rows.</summary>
        private static PlacedItem Island(PlacementSettings _PlacementSettings, Eps_Leg _Leg, double _dStation, int _nHand, double _dFamilyAngle, bool _bDoubleRow, List<FamilyInstance> _ExistingList)
        {
            ParkingPlacementSettings parking = _PlacementSettings.Parking;
            PlacedItem island = Item(parking.IslandSymbol, _Leg, _dStation, _nHand, _ExistingList);
            island.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotWidth, parking.IslandWidth));
            island.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotHeight, parking.IslandHeight));
            island.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotAngle, _dFamilyAngle));
            island.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotStallLength, parking.StallLength));
            island.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotLength, parking.StripeLength));
            island.Values.Add(new KeyValuePair<string, object>(RevitParameters.ParkingLotCenterIsland, _bDoubleRow));
            return island;
        }

        /// <summary>
        /// An item at the station of the row line, turned along the row: with the row's travel on its right hand, against
        /// it on its left, so that its own right always points into the stall.
        /// </summary>
        private static PlacedItem Item(FamilySymbol _Type, Eps_Leg _Leg, double _dStation, int _nHand, List<FamilyInstance> _ExistingList)
        {
            PlacedItem item = new PlacedItem();
            item.Type = _Type;
            item.Element = _Leg.Element;
            item.ExistingList = _ExistingList;
            item.Point = Eps_Leg.PointAtStation(_Leg, _dStation, 0.0);
            item.Direction = EPShared.eplGeoE_NormalizeRadians(ComponentCommon.DirectionOnLeg(_Leg, item.Point) + (_nHand == 1 ? 0.0 : Math.PI));
            return item;
        }
    }
}
