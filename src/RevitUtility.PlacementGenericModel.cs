/*
 * Places Revit family instances on linear elements and records the placement settings on each
 * instance through its parameters. CreatePlacementGenericModel opens a transaction on the
 * settings' container and creates one hidden instance per distinct linear element. It writes
 * settings, chain and boundary identifiers into whichever matching parameters the family exposes,
 * and returns pairs of linear element and instance unique IDs. The settings object is shared
 * state: its transaction container, placement symbol and first and last leg IDs are read and
 * written back during the run. The CreatePlacementSiteComponent overloads fill in defaults (a new
 * chain GUID, the linear point interval as the sole position, a false breakline flag) and forward
 * to the fuller overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using SITES.Utilities;

namespace DraviLix
{
    public partial class RevitUtility
    {
        /// <summary>
        /// Method to place generic models along linear elements, inherently supports segmented placement.
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_PlacementSettings"></param>
        /// <param name="_CurveElementList"></param>
        /// <param name="_strBoundaryID"></param>
        /// <param name="_ChainID"></param>
        /// <returns></returns>
        public static List<KeyValuePair<string, string>> CreatePlacementGenericModel(Document _Document, PlacementSettings _PlacementSettings, List<Element> _CurveElementList, string _strBoundaryID, Guid _ChainID)
        {
            // Holds one pair per placed instance: the key is the linear element's UniqueId and the
            // value is the new instance's UniqueId. It doubles as the duplicate record checked in
            // the loop below, so it only knows about elements whose instance was actually created.
            List<KeyValuePair<string, string>> InternalElementIDList = new List<KeyValuePair<string, string>>();
            // The transaction is begun before the guard and ended after it. When nothing
            // qualifies, an empty transaction is still opened and closed and an empty list is
            // returned.
            _PlacementSettings.TransactionContainer.BeginTransaction();
            // Placement runs only when there is a curve list and a symbol, ExistingElementChecked
            // is set and DeleteExistingChecked is not. Any other combination falls straight
            // through to ending the transaction with no instances.
            if (_CurveElementList != null && _PlacementSettings.PlacementSymbol != null && _PlacementSettings.ExistingElementChecked && !_PlacementSettings.DeleteExistingChecked)
            {
                // When topography surfaces are supplied, the symbol first gets a text parameter
                // for the surface ID, so the per-instance write near the end of the loop has a
                // parameter to fill.
                if (_PlacementSettings.SurfaceList != null && _PlacementSettings.SurfaceList.Count > 0)
                {
                    // Describes a text parameter named by ToposurfaceIDFamilyParameter. The group
                    // argument is a cast integer value, and the final flag is passed through to
                    // the container.
                    FamilySymbolParameterContainer TopoSurfaceIDParameter = new FamilySymbolParameterContainer(RevitParameters.ToposurfaceIDFamilyParameter, (BuiltInParameterGroup)(-5000175), ParameterType.Text, true);
                    List<FamilySymbolParameterContainer> ParameterContainerList = new List<FamilySymbolParameterContainer>();
                    FamilySymbol FamilySymbolPlacementSymbol = _PlacementSettings.PlacementSymbol;
                    ParameterContainerList.Add(TopoSurfaceIDParameter);
                    // AddParametersToFamilySymbol takes the symbol by ref and may hand back a
                    // different FamilySymbol object. The local is therefore written back into the
                    // settings on the next line, and every NewFamilyInstance call in the loop uses
                    // that stored symbol.
                    AddParametersToFamilySymbol(_Document, _PlacementSettings.TransactionContainer, ParameterContainerList, ref FamilySymbolPlacementSymbol);
                    _PlacementSettings.PlacementSymbol = FamilySymbolPlacementSymbol;
                }
                FamilyInstance InstanceCreated = null;
                // Counts created instances, not input elements. It is only incremented after a
                // successful creation, so skipped duplicates and failed creations do not advance
                // it.
                int curSegIndex = 0;
                // Set by the duplicate scan and cleared again before skipping, so it is false at
                // the start of each element's scan.
                bool bAlreadyProcessed = false;
                foreach (Element curLinearElement in _CurveElementList)
                {
                    // check to see if this linear element ID has already been processed
                    for (int i = 0; i < InternalElementIDList.Count; i++)
                    {
                        // Matching is case-insensitive on UniqueId. Pairs are added only after an
                        // instance exists, so an element listed twice is placed once: for [A, B,
                        // A] the third entry matches A's pair and is skipped.
                        if (String.Compare(InternalElementIDList[i].Key, curLinearElement.UniqueId, true) == 0)
                        {
                            bAlreadyProcessed = true;
                            break;
                        }
                    }
                    if (bAlreadyProcessed)
                    {
                        // Reset here because the flag is declared outside the loop. Leaving it
                        // true would make every following element look already processed.
                        bAlreadyProcessed = false;
                        continue;
                    }
                    // NewFamilyInstance takes the container by ref, and a property cannot be
                    // passed by ref. A local is used instead and stored back, so the settings keep
                    // whatever container the call leaves in place.
                    TransactionContainer tc = _PlacementSettings.TransactionContainer;
                    // The instance is created at the origin point, with the current linear
                    // element, the settings' level and a non-structural type passed in. A null
                    // result means nothing is recorded for this element and curSegIndex stays
                    // where it was.
                    InstanceCreated = NewFamilyInstance(_Document, new XYZ(0.0, 0.0, 0.0), _PlacementSettings.PlacementSymbol, curLinearElement, _PlacementSettings.Level, StructuralType.NonStructural, ref tc);
                    _PlacementSettings.TransactionContainer = tc;
                    if (InstanceCreated != null)
                    {
                        // The new instance is hidden in the active view right after creation.
                        // ElementSetConverter turns the one-element set into the ID list that
                        // HideElements takes.
                        ElementSet HideElementSet = new ElementSet();
                        HideElementSet.Insert(InstanceCreated);
                        _Document.ActiveView.HideElements(ElementSetConverter.ToIDList(HideElementSet));

                        // apply parameters to the new instance(s)
                        Parameter CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.HeightGenericFamilyParameter);
                        // Each setting is written only when the family defines the parameter and
                        // it is writable. A missing or read-only parameter is skipped silently, so
                        // that value keeps the family default. The same guard repeats for every
                        // parameter below.
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.Height);
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.HeightVarianceGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.HeightVariance);
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.WidthGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.Width);
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.WidthVarianceGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.WidthVariance);
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.SpacingGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.PlantSpacing);
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.SetbackGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.SetbackSpacing);
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.GroveRotationGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.RotationAngle); // radians
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IsSingleSegmentGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            // The value depends on the whole input list's count, duplicates
                            // included: two or more elements give 1 and a single element gives 0.
                            // Convert.ToInt32 maps true to 1 and false to 0 for these integer
                            // parameters.
                            if (_CurveElementList.Count > 1)
                            {
                                CurrentParameter.Set(Convert.ToInt32(true));
                            }
                            else
                            {
                                CurrentParameter.Set(Convert.ToInt32(false));
                            }
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IsFirstPlacementSegmentGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            // Only the first created instance in this call is flagged as the first
                            // placement segment.
                            if (curSegIndex == 0)
                            {
                                CurrentParameter.Set(Convert.ToInt32(true));
                                // FirstLegSegmentID is filled only while it is empty, so a value
                                // already carried on the settings from an earlier call is kept.
                                // Because this assignment sits inside the parameter guard, a
                                // family without IsFirstPlacementSegment never records first or
                                // last leg IDs.
                                if (_PlacementSettings.FirstLegSegmentID == String.Empty)
                                {
                                    _PlacementSettings.FirstLegSegmentID = curLinearElement.UniqueId;
                                }
                            }
                            else
                            {
                                // Compares the count of created instances against the last input
                                // index. With three distinct elements all placed, curSegIndex is 2
                                // on the third, and 2 == 3 - 1 records it. If one element was
                                // skipped or failed, the index never reaches Count - 1 and no last
                                // leg is recorded here.
                                if (curSegIndex == _CurveElementList.Count() - 1)
                                {
                                    if (_PlacementSettings.LastLegSegmentID == String.Empty)
                                    {
                                        _PlacementSettings.LastLegSegmentID = curLinearElement.UniqueId;
                                    }
                                }
                                CurrentParameter.Set(Convert.ToInt32(false));
                            }                            
                        }
                        // Incremented after the first-segment test, so index 0 belongs to the
                        // first created instance. It sits outside the guard, so counting continues
                        // even when the family lacks that parameter.
                        curSegIndex++;
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IsFirstLegSegmentGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            // Matched by UniqueId against the settings rather than by index. A
                            // first leg recorded in an earlier call therefore still marks that
                            // same element, and every other element gets 0.
                            if (String.Compare(curLinearElement.UniqueId, _PlacementSettings.FirstLegSegmentID, true) == 0)
                            {
                                CurrentParameter.Set(Convert.ToInt32(true));
                            }
                            else
                            {
                                CurrentParameter.Set(Convert.ToInt32(false));
                            }
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IsLastLegSegmentGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            // When this is the last element, LastLegSegmentID was set earlier in
                            // this same iteration, so it compares equal and the flag is 1. Before
                            // that point it holds whatever the settings carried in.
                            if (String.Compare(curLinearElement.UniqueId, _PlacementSettings.LastLegSegmentID, true) == 0)
                            {
                                CurrentParameter.Set(Convert.ToInt32(true));
                            }
                            else
                            {
                                CurrentParameter.Set(Convert.ToInt32(false));
                            }
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IsReverseGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.IsReverse));
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.PlacementTypeGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            // Stores the integer from PlacementType.GetHashCode(). LocateType
                            // further down is stored the same way.
                            CurrentParameter.Set(_PlacementSettings.PlacementType.GetHashCode());
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            // Records the source linear element's UniqueId on the instance. This
                            // is the same ID used as the key in the returned list.
                            CurrentParameter.Set(curLinearElement.UniqueId);
                        }
                        // SymbolID is written only when a Type is set; otherwise the parameter
                        // keeps its default.
                        if (_PlacementSettings.Type != null)
                        {
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.SymbolIDGenericFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Type.UniqueId);
                            }
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.UseRightSideGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.UseRightSide));
                        }
                        // The boundary ID is optional: an empty string leaves its parameter
                        // untouched.
                        if (_strBoundaryID != String.Empty)
                        {
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.BoundaryIslandIDGenericFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_strBoundaryID);
                            }
                        }
                        // Guid.Empty means no chain. Any other chain ID is written as the Guid's
                        // default string form, 32 hex digits in hyphenated groups.
                        if (_ChainID != Guid.Empty)
                        {
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_ChainID.ToString());
                            }
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.AlignToGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.AlignTo));
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.LocateType.GetHashCode());
                        }
                        CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.StartingDistanceGenericFamilyParameter);
                        if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                        {
                            CurrentParameter.Set(_PlacementSettings.StartingDistance);
                        }

                        // Only the first surface's TopographySurface UniqueId is recorded, even
                        // when SurfaceList holds several. This parameter exists because it was
                        // added to the symbol before the loop under the same condition.
                        if (_PlacementSettings.SurfaceList != null && _PlacementSettings.SurfaceList.Count > 0)
                        {
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.ToposurfaceIDFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.SurfaceList[0].TopographySurface.UniqueId);
                            }
                        }

                        // Every parking parameter is written only when Parking settings are
                        // present. For other placements these parameters keep their family
                        // defaults.
                        if (_PlacementSettings.Parking != null)
                        {
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.ADAStallWidthGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.ADAStallWidth);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.ADAStallCountGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.ADAStallCount);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.BumperHeightGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.BumperHeight);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.BumperWidthGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.BumperWidth);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.BumperOffsetGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.BumperOffset);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.BumperSetbackGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.BumperSetback);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IslandHeightGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.IslandHeight);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IslandWidthGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.IslandWidth);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.StallLengthGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.StallLength);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.AreaDistanceBetweenCenterlinesGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.AreaDistanceBetweenCenterlines);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.AreaAisleWidthGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.AreaAisleWidth);
                            }
                            // Boolean parking options are stored as 1 or 0 through
                            // Convert.ToInt32, the same integer form used for the other flags.
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.PlaceIslandGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.Parking.PlaceIsland));
                            } 
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.PlaceBumperGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.Parking.PlaceBumper));
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.OptimizeParkingGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.Parking.OptimizeParking));
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.AreaBidirectionalAislesGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.Parking.AreaBiDirectionalAisles));
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.StallCountGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {                                
                                CurrentParameter.Set(_PlacementSettings.Parking.StallCount);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.AreaRowCountGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.AreaRowCount);
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.AreaRowSpacingOptionsGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(_PlacementSettings.Parking.AreaRowSpacingOptions);
                            }
                            // The ADA stall, island and bumper symbol IDs are each written only
                            // when that symbol is set. Each one stores the symbol's UniqueId text.
                            if (_PlacementSettings.Parking.ADAStallSymbol != null)
                            {
                                CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.ADAStallSymbolIDGenericFamilyParameter);
                                if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                                {
                                    CurrentParameter.Set(_PlacementSettings.Parking.ADAStallSymbol.UniqueId);
                                }
                            }
                            if (_PlacementSettings.Parking.IslandSymbol != null)
                            {
                                CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.IslandSymbolIDGenericFamilyParameter);
                                if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                                {
                                    CurrentParameter.Set(_PlacementSettings.Parking.IslandSymbol.UniqueId);
                                }
                            }
                            if (_PlacementSettings.Parking.BumperSymbol != null)
                            {
                                CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.BumperSymbolIDGenericFamilyParameter);
                                if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                                {
                                    CurrentParameter.Set(_PlacementSettings.Parking.BumperSymbol.UniqueId);
                                }
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.MiddleStallPlacementGenericFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.Parking.MiddleStallPlacement));
                            }
                            CurrentParameter = InstanceCreated.LookupParameter(RevitParameters.ADAStallSharedAccessibleAisleGenericModelFamilyParameter);
                            if (CurrentParameter != null && !CurrentParameter.IsReadOnly)
                            {
                                CurrentParameter.Set(Convert.ToInt32(_PlacementSettings.Parking.ADAStallSharedAccessibleAisle));
                            }
                        }
       

                        // add the new element to the returned list
                        InternalElementIDList.Add(new KeyValuePair<string, string>(curLinearElement.UniqueId, InstanceCreated.UniqueId));
                    }
                }
            }
            // Ends the transaction begun at the top, on the container now held by the settings.
            // That may be the container NewFamilyInstance handed back rather than the one the
            // transaction was begun on.
            _PlacementSettings.TransactionContainer.EndTransaction();
            // Order follows the input list, with duplicates and failed creations left out. An
            // empty list means either the guard failed or no instance was created.
            return InternalElementIDList;
        }

        /// <summary>
        /// Method to place a site component family along a single element
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_PlacementSettings"></param>
        /// <param name="_Element"></param>
        /// <returns></returns>
        public static FamilyInstance CreatePlacementSiteComponent(Document _Document, SitePlacementSettings _PlacementSettings, Element _Element)
        {
            // Each call gets a fresh chain GUID, so a single element placed this way forms its own
            // chain that no other call shares.
            Guid newGUID = System.Guid.NewGuid();
            List<Element> curveElementList = new List<Element>();
            curveElementList.Add(_Element);
            // Forwards with the breakline flag false. It returns just the first instance, or null
            // when the returned list is null or empty.
            List<FamilyInstance> instances = CreatePlacementSiteComponent(_Document, _PlacementSettings, curveElementList, newGUID, false);
            if (instances != null && instances.Count > 0)
            {
                return instances[0];
            }
            return null;
        }

        /// <summary>
        /// Method to place a site component family along a list of elements as a chain
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_PlacementSettings"></param>
        /// <param name="_CurveElementList"></param>
        /// <returns></returns>
        public static List<FamilyInstance> CreatePlacementSiteComponent(Document _Document, SitePlacementSettings _PlacementSettings, List<Element> _CurveElementList)
        {
            // A new GUID per call ties only this list's instances into one chain. Callers that
            // need several calls in the same chain must use the overloads that take a Guid.
            Guid newGUID = System.Guid.NewGuid();
            return CreatePlacementSiteComponent(_Document, _PlacementSettings, _CurveElementList, newGUID, false);
        }

        /// <summary>
        /// Method to place a site component family along a list of elements for a chain
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_PlacementSettings"></param>
        /// <param name="_CurveElementList"></param>
        /// <param name="_ChainID"></param>
        /// <returns></returns>
        public static List<FamilyInstance> CreatePlacementSiteComponent(Document _Document, 
            SitePlacementSettings _PlacementSettings,
            List<Element> _CurveElementList, 
            Guid _ChainID)
        {
            // Wraps LinearPointInterval as the sole position value and forwards to the overload
            // taking a position list, with the breakline flag false.
            List<double> position = new List<double>();
            position.Add(_PlacementSettings.LinearPointInterval);
            return CreatePlacementSiteComponent(_Document, _PlacementSettings, _CurveElementList, position, _ChainID, false);
        }

        /// <summary>
        /// Method to place a site component family along a list of elements for a chain
        /// </summary>
        /// <param name="_Document"></param>
        /// <param name="_PlacementSettings"></param>
        /// <param name="_CurveElementList"></param>
        /// <param name="_ChainID"></param>
        /// <param name="_bIsParkingLotBreakline"></param>
        /// <returns></returns>
        public static List<FamilyInstance> CreatePlacementSiteComponent(Document _Document, 
            SitePlacementSettings _PlacementSettings,
            List<Element> _CurveElementList, 
            Guid _ChainID,
            bool _bIsParkingLotBreakline)
        {
            // Same as the four-argument overload, except that the caller's breakline flag is
            // passed through instead of false.
            List<double> position = new List<double>();
            position.Add(_PlacementSettings.LinearPointInterval);
            return CreatePlacementSiteComponent(_Document, _PlacementSettings, _CurveElementList, position, _ChainID, _bIsParkingLotBreakline);
        }
    }
}
