using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// This class provides the placement of site components (any family category) for the locate components command
    /// and the symbol placement updater. The rows, groves and their placement markers are the plant ones (PlantCommon);
    /// a component has no size variance and no tag, and is turned afterwards: to the grove's rotation in a grove, and
    /// to the path it stands on in a row when it is aligned to it. The placement pieces shared by the fence and parking
    /// placement are kept here as well.
    /// </summary>
    public class ComponentCommon
    {
        public static bool PlaceLegList(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _CurrentLeg)
        {
            // The plant placement may turn the leg round when the user picks its other end; the settings then say so.
            bool bWasReverse = _CurrentLeg.IsReverse;
            return Turned(_Document, _PlacementSettings, null, () => PlantCommon.PlaceLegList(_Document, _PlacementSettings, _CurrentLeg),
                          () => _PlacementSettings.IsReverse != bWasReverse ? _CurrentLeg.Reverse() : _CurrentLeg);
        }

        public static void PickIslandLegs(Document _Document, ref List<Eps_Leg> _IslandList)
        {
            PlantCommon.PickIslandLegs(_Document, ref _IslandList);
        }

        public static void PlaceHedgeGrove(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _BoundaryLeg, List<Eps_Leg> _IslandList)
        {
            PlaceHedgeGrove(_Document, _PlacementSettings, _BoundaryLeg, _IslandList, null);
        }

        public static void PlaceHedgeGrove(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _BoundaryLeg, List<Eps_Leg> _IslandList, List<FamilyInstance> _ExistingList)
        {
            Turned(_Document, _PlacementSettings, _ExistingList, () => { PlantCommon.PlaceHedgeGrove(_Document, _PlacementSettings, _BoundaryLeg, _IslandList, _ExistingList); return true; }, () => _BoundaryLeg);
        }

        public static void PlaceCenterRowOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _Line)
        {
            PlaceCenterRowOnLine(_Document, _PlacementSettings, _Element, _Line, null);
        }

        public static void PlaceCenterRowOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _Line, List<FamilyInstance> _ExistingList)
        {
            Turned(_Document, _PlacementSettings, _ExistingList, () => PlantCommon.PlaceCenterRowOnLine(_Document, _PlacementSettings, _Element, _Line, _ExistingList), () => Path(_Line, null));
        }

        public static void PlaceAltRowOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _Line)
        {
            PlaceAltRowOnLine(_Document, _PlacementSettings, _Element, _Line, null);
        }

        public static void PlaceAltRowOnLine(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Line _Line, List<FamilyInstance> _ExistingList)
        {
            Turned(_Document, _PlacementSettings, _ExistingList, () => PlantCommon.PlaceAltRowOnLine(_Document, _PlacementSettings, _Element, _Line, _ExistingList), () => Path(_Line, null));
        }

        public static void PlaceCenterRowOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _Arc)
        {
            PlaceCenterRowOnArc(_Document, _PlacementSettings, _Element, _Arc, null);
        }

        public static void PlaceCenterRowOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _Arc, List<FamilyInstance> _ExistingList)
        {
            Turned(_Document, _PlacementSettings, _ExistingList, () => { PlantCommon.PlaceCenterRowOnArc(_Document, _PlacementSettings, _Element, _Arc, _ExistingList); return true; }, () => Path(null, _Arc));
        }

        public static void PlaceAltRowOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _Arc)
        {
            PlaceAltRowOnArc(_Document, _PlacementSettings, _Element, _Arc, null);
        }

        public static void PlaceAltRowOnArc(Document _Document, PlacementSettings _PlacementSettings, Element _Element, Eps_Arc _Arc, List<FamilyInstance> _ExistingList)
        {
            Turned(_Document, _PlacementSettings, _ExistingList, () => { PlantCommon.PlaceAltRowOnArc(_Document, _PlacementSettings, _Element, _Arc, _ExistingList); return true; }, () => Path(null, _Arc));
        }

        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _Leg, List<FamilyInstance> _ExistingList)
        {
            PlaceCenterRowOnLeg(_Document, _PlacementSettings, _Leg, _Leg.ElementList, _ExistingList);
        }

        public static void PlaceCenterRowOnLeg(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _Leg, List<Element> _OrigLegElementSet, List<FamilyInstance> _ExistingList)
        {
            Turned(_Document, _PlacementSettings, _ExistingList, () => { PlantCommon.PlaceCenterRowOnLeg(_Document, _PlacementSettings, _Leg, _OrigLegElementSet, _ExistingList); return true; }, () => _Leg);
        }

        public static void PlaceAltRowOnLeg(Document _Document, PlacementSettings _PlacementSettings, Eps_Leg _Leg, List<FamilyInstance> _ExistingList)
        {
            Turned(_Document, _PlacementSettings, _ExistingList, () => { PlantCommon.PlaceAltRowOnLeg(_Document, _PlacementSettings, _Leg, _ExistingList); return true; }, () => _Leg);
        }

        /// <summary>
        /// Runs a plant placement for components and turns what it placed or moved: to the grove's rotation in a grove,
        /// else, when they are aligned to it, to the direction of the path where each one stands.
        /// </summary>
        private static T Turned<T>(Document _Document, PlacementSettings _PlacementSettings, List<FamilyInstance> _ExistingList, Func<T> _Place, Func<Eps_Leg> _Path)
        {
            // Components get no tag (the updater asks for one when the items it moves were grouped).
            _PlacementSettings.PlaceGroupTagChecked = false;
            HashSet<int> before = new HashSet<int>(new FilteredElementCollector(_Document).OfClass(typeof(FamilyInstance)).ToElements().Select(e => e.Id.IntegerValue));
            List<FamilyInstance> existingList = _ExistingList == null ? new List<FamilyInstance>() : new List<FamilyInstance>(_ExistingList);

            T result = _Place();

            bool bGrove = _PlacementSettings.PlacementType == PlacementType.GroveSquare || _PlacementSettings.PlacementType == PlacementType.GroveTrianglular;
            if (_PlacementSettings.Type == null || (!bGrove && !_PlacementSettings.AlignTo))
                return result;

            List<FamilyInstance> placedList = new FilteredElementCollector(_Document).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => !before.Contains(f.Id.IntegerValue) && f.Symbol.Id.IntegerValue == _PlacementSettings.Type.Id.IntegerValue).ToList();
            placedList.AddRange(existingList.Where(f => _Document.GetElement(f.Id) != null));
            Eps_Leg path = _Path();

            bool bInTransaction = _PlacementSettings.GenericModelIDList == null;
            if (bInTransaction)
                _PlacementSettings.TransactionContainer.BeginTransaction();
            foreach (FamilyInstance placed in placedList)
            {
                LocationPoint location = placed.Location as LocationPoint;
                if (location == null)
                    continue;
                if (bGrove)
                    Turn(placed, _PlacementSettings.RotationAngle);
                else if (path != null)
                    Turn(placed, DirectionAtPoint(path, new Eps_Point(location.Point)));
            }
            if (bInTransaction)
                _PlacementSettings.TransactionContainer.EndTransaction();
            return result;
        }

        private static Eps_Leg Path(Eps_Line _Line, Eps_Arc _Arc)
        {
            Eps_Leg path = new Eps_Leg();
            path.Line = _Line;
            path.Arc = _Arc;
            return path;
        }

        /// <summary>The direction of travel (radians from +X) of the leg list where it passes nearest the point.</summary>
        internal static double DirectionAtPoint(Eps_Leg _Leg, Eps_Point _Point)
        {
            double dStation = 0.0;
            double dOffset = 0.0;
            Eps_Point point = new Eps_Point();
            Eps_Leg foundLeg = null;
            RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(_Point, _Leg, ref dStation, ref dOffset, true);
            if (RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(_Leg, dStation, 0.0, ref point, ref foundLeg) != 0)
            {
                // Beyond an end: the direction of the end nearer the station.
                foundLeg = dStation < 0.0 ? _Leg : _Leg.Last;
                point = dStation < 0.0 ? _Leg.LegStartPnt : _Leg.LegEndPnt;
            }
            return DirectionOnLeg(foundLeg, point);
        }

        /// <summary>The direction of travel of one line or arc leg at a point on it.</summary>
        internal static double DirectionOnLeg(Eps_Leg _Leg, Eps_Point _Point)
        {
            double dDirection = 0.0;
            if (_Leg.Arc != null)
                EPShared.eplGeoE_CalcTangentDirOfArc(_Point, _Leg.Arc.RadiusPnt, _Leg.Arc.Direction, ref dDirection);
            else if (_Leg.Line != null)
                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(_Leg.Line.StartPnt, _Leg.Line.EndPnt, ref dDirection);
            return dDirection;
        }

        /// <summary>Turns a placed instance about its point to the direction (radians from +X).</summary>
        internal static void Turn(FamilyInstance _Instance, double _dDirection)
        {
            LocationPoint location = _Instance.Location as LocationPoint;
            if (location == null)
                return;
            // The shorter way round.
            double dTurn = EPShared.eplGeoE_NormalizeRadians(_dDirection - location.Rotation);
            if (dTurn > Math.PI)
                dTurn -= 2.0 * Math.PI;
            if (!RevitDefines.EQ(dTurn, 0.0))
                location.Rotate(Line.CreateBound(location.Point, location.Point + new XYZ(0.0, 0.0, 1.0)), dTurn);
        }

        /// <summary>
        /// The next existing instance moved to the point (the updater's re-placement), else a new instance of the type at
        /// the point, on the surface that holds it.
        /// </summary>
        internal static FamilyInstance PlaceOrMove(Document _Document, PlacementSettings _PlacementSettings, FamilySymbol _Type, Eps_Point _Point, List<FamilyInstance> _ExistingList)
        {
            if (_ExistingList != null && _ExistingList.Count > 0)
            {
                FamilyInstance existing = _ExistingList[0];
                _ExistingList.RemoveAt(0);
                LocationPoint location = existing.Location as LocationPoint;
                if (location != null && !EPShared.eplGeoE_ArePntsDuplicates2D(_Point, new Eps_Point(location.Point)))
                    ElementTransformUtils.MoveElement(_Document, existing.Id, new XYZ(_Point.x - location.Point.X, _Point.y - location.Point.Y, 0.0));
                return existing;
            }
            TransactionContainer transactionContainer = _PlacementSettings.TransactionContainer;
            FamilyInstance newInstance = RevitUtility.NewFamilyInstance(_Document, _Point.XY, _Type,
                                                                        RevitUtility.GetSurfaceContainingPoint(_Point, _PlacementSettings.SurfaceList),
                                                                        _PlacementSettings.Level, StructuralType.NonStructural,
                                                                        _PlacementSettings.GenericModelIDList == null, ref transactionContainer);
            _PlacementSettings.TransactionContainer = transactionContainer;
            return newInstance;
        }

        /// <summary>
        /// The placement markers of a placement along existing elements, as pairs of an element's unique id and its
        /// marker's: the updater's own when it places again, else new ones, as PlantCommon makes them. Null when the
        /// placement is not along kept elements, or the type has no placement id (the user is told so).
        /// </summary>
        internal static List<KeyValuePair<string, string>> PlacementIDList(Document _Document, PlacementSettings _PlacementSettings, List<Element> _ElementList, FamilySymbol _Type, string _strPositionMessage)
        {
            if (_PlacementSettings.GenericModelIDList != null)
                return _PlacementSettings.GenericModelIDList;
            if (!_PlacementSettings.ExistingElementChecked || _PlacementSettings.DeleteExistingChecked || _ElementList == null || _ElementList.Count(e => e != null) == 0)
                return null;

            if (RevitUtility.IsParameterIDOnFamily(_Document, _PlacementSettings, _Type))
                return RevitUtility.CreatePlacementGenericModel(_Document, _PlacementSettings, _ElementList.Where(e => e != null).ToList());

            WarningOptionsForm warningOptionsForm = new WarningOptionsForm(EPShared.LocalRM.GetString("WarningDialog"),
                                                                           _Document.PathName,
                                                                           "PlacePlantNoPositioning",
                                                                           EPShared.LocalRM.GetString(_strPositionMessage) +
                                                                           EPShared.LocalRM.GetString("_PlacedWontUpdateWithHost_Message") +
                                                                           EPShared.LocalRM.GetString("PlacementIDFamilyParameter") +
                                                                           EPShared.LocalRM.GetString("_ParametersNotPartOfFamilyMessage"),
                                                                           new List<string>(), -1, false);
            warningOptionsForm.ShowDialog();
            return null;
        }

        /// <summary>Marks an instance placed along the element with the element's placement marker, for the updater.</summary>
        internal static void SetPlacementID(FamilyInstance _Instance, List<KeyValuePair<string, string>> _PlacementIDList, Element _Element)
        {
            if (_PlacementIDList == null || _Element == null)
                return;
            foreach (KeyValuePair<string, string> placementID in _PlacementIDList)
            {
                if (string.Compare(placementID.Key, _Element.UniqueId, true) == 0)
                {
                    SetParameter(_Instance, RevitParameters.PlacementIDFamilyParameter, placementID.Value);
                    return;
                }
            }
        }

        /// <summary>Sets an instance parameter the family has (a length or angle, a yes/no, a text); others are left.</summary>
        internal static void SetParameter(FamilyInstance _Instance, string _strName, object _Value)
        {
            Parameter parameter = _Instance.LookupParameter(_strName);
            if (parameter == null || parameter.IsReadOnly)
                return;
            if (_Value is double)
                parameter.Set((double)_Value);
            else if (_Value is bool)
                parameter.Set(Convert.ToInt32((bool)_Value));
            else
                parameter.Set(Convert.ToString(_Value));
        }
    }
}
