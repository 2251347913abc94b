namespace DraviLix
{
    #region Namespaces

    using Autodesk.Revit;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using SITES.Utilities;
    using System.Collections.Generic;
    using System.Linq;

    #endregion Namespaces

    /// <summary>
    /// Provides utility methods for interfacing with Revit.
    /// </summary>
    public partial class RevitUtility
    {
        #region Public Static Methods

        /// <summary>
        /// <para>Creates one or more new FamilyInstances in the passed Document from the symbol
        /// information stored in the passed SitePlacementSettings, and from the individual
        /// curves stored in the curve element set.</para>
        /// <para>For each curve, the curve's unique id is saved in the hidden FamilyInstance
        /// ParameterSet along with other placement specific information.</para>
        /// </summary>
        /// <param name="_Document">Document instance containing the Revit model into which
        /// new FamilyInstances should be created.</param>
        /// <param name="_PlacementSettings">The SitePlacementSettings instance containing the
        /// symbol information for the new FamilyInstances, as well as additional placement
        ///  specific information for those new FamilyInstances.</param>
        /// <param name="_CurveElementList">CurveElements to create FamilyInstances upon.</param>
        /// <param name="_LinearPointIntervals">List of linear point intervals created
        /// from a single linear point line.  This parameter may be null or an empty list
        /// for site components.</param>
        /// <param name="_ChainID">Unique ID attached to the chain if a site component.
        /// This parameter should be set as System.Guid.Empty if not a site component, or
        /// IxnelixID.ParkingLot, IxnelixID.Contour, IxnelixID.Structure, or IxnelixID.SoftTerrain.</param>
        /// <param name="_bIsParkingLotBreakline">Flag indicating whether the placement is a parking
        /// lot break line, as opposed to another site component.</param>
        /// <returns>List of all site component FamilyInstances that were created.
        /// Returns an empty list if no FamilyInstances are created.</returns>
        public static List<FamilyInstance> CreatePlacementSiteComponent(Document _Document, SitePlacementSettings _PlacementSettings, List<Element> _CurveElementList,
                                                                        List<double> _LinearPointIntervals, System.Guid _ChainID, bool _bIsParkingLotBreakline)
        {
            List<FamilyInstance> FamilyInstanceList = new List<FamilyInstance>();
            TransactionContainer RevitTransactionContainer = null;
            FamilyInstance PlacementFamilyInstance = null;
            Parameter FamilyParameter = null;

            // All placements below, including the intersection helpers, are created inside this
            // one transaction, and it is ended only after they have been hidden.
            _PlacementSettings.TransactionContainer.BeginTransaction();

            ElementSet CurveHolderElementSet = new ElementSet();

            if (_CurveElementList != null && _PlacementSettings.PlacementSymbol != null)
            {
                int nListIndex = 0;
                foreach (Element CurveBeingPlaced in _CurveElementList)
                {
                    // NewFamilyInstance takes the container by ref and may replace it, so the
                    // current one is passed in and the result is written back before the next
                    // placement.
                    RevitTransactionContainer = _PlacementSettings.TransactionContainer;

                    // The helper sits at the origin. Its link to the drawn line comes from the
                    // passed curve element and the unique id stored below.
                    PlacementFamilyInstance = NewFamilyInstance(_Document, new XYZ(0, 0, 0),
                        _PlacementSettings.PlacementSymbol, CurveBeingPlaced, _PlacementSettings.Level, StructuralType.NonStructural, ref RevitTransactionContainer);

                    _PlacementSettings.TransactionContainer = RevitTransactionContainer;

                    // Every helper created here, curve-based or intersection, is collected so that
                    // all of them can be hidden in one call at the end.
                    CurveHolderElementSet.Insert(PlacementFamilyInstance);

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        // For an enum, GetHashCode returns its underlying integer. The "000"
                        // format pads it to three digits, so a value of 7 is stored as "007". The
                        // finder methods compare against strings built the same way.
                        FamilyParameter.Set(_PlacementSettings.LocateType.GetHashCode().ToString("000"));
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IsSingleSegmentGenericFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        if (_CurveElementList.Count > 1)
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(true));
                        }
                        else
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(false));
                        }
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IsFirstPlacementSegmentGenericFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        if (nListIndex == 0)
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(true));
                        }
                        else
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(false));
                        }
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IsReverseGenericFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(System.Convert.ToInt32(_PlacementSettings.IsReverse));
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        // The curve's unique id is how FindSiteCategoryComponents later pairs this
                        // helper with its line, so this value must match CurveElement.UniqueId
                        // exactly.
                        FamilyParameter.Set(CurveBeingPlaced.UniqueId);
                    }

                    if (_PlacementSettings.Type != null)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.SymbolIDGenericFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.Type.UniqueId);
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.FamilySymbolNameFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.Type.Name);
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.FamilyNameFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.Type.Family.Name);
                        }
                    }

                    // An empty id means there is no form, and the parameter keeps its family
                    // default.
                    if (_PlacementSettings.LoftFormID != string.Empty)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.LoftFormID);
                        }
                    }

                    if (_PlacementSettings.AdditionalLoftFormID != string.Empty)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.AdditionalFormIDFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.AdditionalLoftFormID);
                        }
                    }

                    if (_PlacementSettings.IslandSurfaceID != string.Empty)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IslandSurfaceIdFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.IslandSurfaceID);
                        }
                    }

                    if (_PlacementSettings.ParkingLotSurfaceID != string.Empty)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.ParkingLotSurfaceIDFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.ParkingLotSurfaceID);
                        }
                    }

                    if (_PlacementSettings.ParentTopoSurfaceID != string.Empty)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.ParentSurfaceIDFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.ParentTopoSurfaceID);
                        }
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.UseRightSideGenericFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(System.Convert.ToInt32(_PlacementSettings.UseRightSide));
                    }

                    // Guid.Empty means the placement is not part of a chain, and no chain id is
                    // written. The finder skips helpers whose chain id is empty, so such
                    // placements are never returned as chained components.
                    if (_ChainID != System.Guid.Empty)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_ChainID.ToString());
                        }
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.ProjectInnerSlopesFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(_PlacementSettings.ProjectInnerSlopes);
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(_PlacementSettings.Name);
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.TopoDrawOrderFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(_PlacementSettings.TopoDrawOrder);
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.ElevationFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(_PlacementSettings.Elevation);
                    }

                    // The elevation lists are indexed by curve position. A curve beyond the end of
                    // a list gets no value for that parameter.
                    if (nListIndex < _PlacementSettings.BeginningElevationList.Count)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.BeginningElevationFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.BeginningElevationList[nListIndex]);
                        }
                    }

                    if (nListIndex < _PlacementSettings.EndingElevationList.Count)
                    {
                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.EndingElevationFamilyParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.EndingElevationList[nListIndex]);
                        }
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.UsePlacementElevationsFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        // Placement elevations count as in use only when both a beginning and an
                        // ending elevation exist for this curve's index. For example, with 3
                        // curves, 2 beginning and 3 ending elevations, the third curve gets false.
                        if (nListIndex < _PlacementSettings.BeginningElevationList.Count && nListIndex < _PlacementSettings.EndingElevationList.Count)
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(true));
                        }
                        else
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(false));
                        }
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.SiteComponentIsRelativeElevationParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(System.Convert.ToInt32(_PlacementSettings.IsRelativeElevation));
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IsBreaklineFamilyParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        FamilyParameter.Set(System.Convert.ToInt32(_bIsParkingLotBreakline));
                    }

                    FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.LinearPointIntervalParameter);
                    if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                    {
                        // Each curve uses the interval at its own index when one exists, otherwise
                        // the first interval. A null or empty list leaves the parameter unset.
                        if (_LinearPointIntervals != null && nListIndex < _LinearPointIntervals.Count)
                        {
                            FamilyParameter.Set(_LinearPointIntervals[nListIndex]);
                        }
                        else if (_LinearPointIntervals != null && _LinearPointIntervals.Count > 0)
                        {
                            FamilyParameter.Set(_LinearPointIntervals[0]);
                        }
                    }

                    // The returned list holds only the curve-based helpers. Intersection helpers
                    // are created and hidden but are not returned.
                    FamilyInstanceList.Add(PlacementFamilyInstance);

                    nListIndex++;
                }
            }

            // Intersection helpers are created only when stations exist and an intersection symbol
            // is set. Each station of each sub-placement gets its own helper.
            if (_PlacementSettings.IntersectionStations != null && _PlacementSettings.IntersectionStations.Count > 0
                && _PlacementSettings.IntersectionPlacementSymbol != null)
            {
                for (int nSubPlacementSettingsIndex = 0; nSubPlacementSettingsIndex < _PlacementSettings.IntersectionStations.Count; nSubPlacementSettingsIndex++)
                {
                    for (int nIntersectionStationsIndex = 0; nIntersectionStationsIndex < _PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations.Count; nIntersectionStationsIndex++)
                    {
                        RevitTransactionContainer = _PlacementSettings.TransactionContainer;

                        // Intersection helpers are not hosted on a curve, so null is passed in
                        // place of a curve element.
                        PlacementFamilyInstance = NewFamilyInstance(_Document, new XYZ(0, 0, 0),
                            _PlacementSettings.IntersectionPlacementSymbol, null, _PlacementSettings.Level, StructuralType.NonStructural, ref RevitTransactionContainer);

                        _PlacementSettings.TransactionContainer = RevitTransactionContainer;

                        CurveHolderElementSet.Insert(PlacementFamilyInstance);

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.PrimaryPlacementIDParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].PrimaryPlacementId);
                        }

                        // The secondary placement is identified by the first curve-based helper
                        // created in this call. When no curves were placed, the parameter is left
                        // unset.
                        if (FamilyInstanceList.Count > 0)
                        {
                            FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.SecondaryPlacementIDParameter);
                            if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                            {
                                FamilyParameter.Set(FamilyInstanceList[0].UniqueId);
                            }
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IsStartingParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations[nIntersectionStationsIndex].StartingIntersection));
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.RadiusParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations[nIntersectionStationsIndex].Radius);
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.SecondaryStationParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations[nIntersectionStationsIndex].Station);
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.PrimaryStationParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations[nIntersectionStationsIndex].PrimaryStation);
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IsSecondaryLeftParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations[nIntersectionStationsIndex].IsLeft));
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.IsPrimaryLeftParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(System.Convert.ToInt32(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations[nIntersectionStationsIndex].IsPrimaryLeft));
                        }

                        FamilyParameter = PlacementFamilyInstance.LookupParameter(RevitParameters.TransitioningDistanceParameter);
                        if (FamilyParameter != null && !FamilyParameter.IsReadOnly)
                        {
                            FamilyParameter.Set(_PlacementSettings.IntersectionStations[nSubPlacementSettingsIndex].IntersectionStations[nIntersectionStationsIndex].TransitioningDistance);
                        }
                    }
                }
            }

            // An empty ElementSet is not passed on, so hiding runs only when at least one helper
            // was created.
            if (CurveHolderElementSet.Size > 0)
            {
                HideElementsInAllViews(_Document, CurveHolderElementSet);
            }

            // The transaction is ended even when nothing was created, which balances the
            // BeginTransaction above.
            _PlacementSettings.TransactionContainer.EndTransaction();

            return FamilyInstanceList;
        }

        /// <summary>
        /// <para>The function will use its own transaction container and Transaction instance
        /// to find all FamilyInstance site component instances that exist in a user document, store
        /// the FamilyInstances along with each FamilyInstance's associated CurveElement and null
        /// values for each member within the FamilyInstanceComponentContainer, and then aggregate
        /// the containing FamilyInstanceComponentContainers with a unique Chain ID stored in a FamilyInstanceComponentWrapper.</para>
        /// <para>If no FamilyInstances or CurveElements are found, the function returns an empty list.</para>
        /// </summary>
        /// <param name="_Document">Reference to the current active document.</param>
        /// <returns>List of FamilyInstanceComponentWrapper objects containing all site components inside current document.
        ///  An empty list is returned if no FamilyInstances or CurveElements are found.</returns>
        public static List<FamilyInstanceComponentWrapper> FindAllSiteComponents(Document _Document)
        {
            TransactionContainer TransactionContainer = new TransactionContainer(_Document);
            // -1 marks "no draw order found". This overload discards the value.
            int nMaxTopoDrawOrder = -1;
            return FindSiteCategoryComponents(_Document, TransactionContainer, string.Empty, ref nMaxTopoDrawOrder);
        }

        /// <summary>
        /// <para>The function will attempt to use the passed in TransactionContainer to
        /// find all FamilyInstance site component instances that exist in a user document,
        /// store the FamilyInstances along with each FamilyInstance's associated CurveElement
        /// and null values for each member within the FamilyInstanceComponentContainer, and then
        /// aggregate the containing FamilyInstanceComponentContainers with a unique Chain ID
        /// stored in a FamilyInstanceComponentWrapper.</para>
        /// <para>If no FamilyInstances or CurveElements are found, the function returns an empty list.</para>
        /// </summary>
        /// <param name="_Document">Reference to the current active document.</param>
        /// <param name="_TransactionContainer">Transaction container which will be used for Revit
        /// transactions for querying and modifying existing site components.</param>
        /// <returns>List of FamilyInstanceComponentWrapper objects containing all site components inside current document.  An empty list
        /// is returned if no FamilyInstances or CurveElements are found.</returns>
        public static List<FamilyInstanceComponentWrapper> FindAllSiteComponents(Document _Document, TransactionContainer _TransactionContainer)
        {
            int nMaxTopoDrawOrder = -1;
            return FindSiteCategoryComponents(_Document, _TransactionContainer, string.Empty, ref nMaxTopoDrawOrder);
        }

        /// <summary>
        /// <para>The function will attempt to use the passed in TransactionContainer to
        /// find all FamilyInstance site component instances that exist in a user document,
        /// store the FamilyInstances along with each FamilyInstance's associated CurveElement
        /// and null values for each member within the FamilyInstanceComponentContainer, and then
        /// aggregate the containing FamilyInstanceComponentContainers with a unique Chain ID
        /// stored in a FamilyInstanceComponentWrapper.</para>
        /// <para>If no FamilyInstances or CurveElements are found, the function returns an empty list.</para>
        /// <para>When querying for all existing site components for placement purposes, this overload
        /// of the method should be used as it retrieves and returns the maximum existing topo draw order within
        /// the same query.</para>
        /// </summary>
        /// <param name="_Document">Reference to the current active document.</param>
        /// <param name="_TransactionContainer">Transaction container which will be used for Revit
        /// transactions for querying and modifying existing site components.</param>
        /// <param name="_nMaxExistingTopoDrawOrder">Reference to integer value which will
        /// be used to store the maximum existing topo draw order for site components.</param>
        /// <returns>List of FamilyInstanceComponentWrapper objects containing all site components inside current document.  An empty list
        /// is returned if no FamilyInstances or CurveElements are found.</returns>
        public static List<FamilyInstanceComponentWrapper> FindAllSiteComponents(Document _Document, TransactionContainer _TransactionContainer, ref int _nMaxExistingTopoDrawOrder)
        {
            return FindSiteCategoryComponents(_Document, _TransactionContainer, string.Empty, ref _nMaxExistingTopoDrawOrder);
        }

        /// <summary>
        /// <para>The function will attempt to use the passed in TransactionContainer to
        /// find all FamilyInstance site component instances BY IxnelixID that exist in the current
        /// user document, store the found FamilyInstances along with each FamilyInstance's associated
        /// CurveElement and null values for each member within the FamilyInstanceComponentContainer,
        /// and then aggregate the containing FamilyInstanceComponentContainers with a unique Chain
        /// ID stored in a FamilyInstanceComponentWrapper.</para>
        /// <para>If no FamilyInstances or CurveElements are found, or a site component was not found
        /// BY the IxnelixID, the function returns an empty list.</para>
        /// </summary>
        /// <param name="_Document">Reference to the current active document.</param>
        /// <param name="_TransactionContainer">Transaction container which will be used for Revit transactions
        /// for querying and modifying existing site components.</param>
        /// <param name="_strIxnelixID">String value representing the desired IxnelixID in integer format.</param>
        /// <returns>List of FamilyInstanceComponentWrapper objects containing all site components inside current document BY
        /// the passed IxnelixID.  An empty list is returned if no FamilyInstances or CurveElements are found.</returns>
        public static List<FamilyInstanceComponentWrapper> FindSiteCategoryComponents(Document _Document, TransactionContainer _TransactionContainer, string _strIxnelixID)
        {
            int nMaxTopoDrawOrder = -1;
            return FindSiteCategoryComponents(_Document, _TransactionContainer, _strIxnelixID, ref nMaxTopoDrawOrder);
        }

        /// <summary>
        /// <para>Finds all site component FamilyInstances, optionally restricted to the passed
        /// IxnelixID, pairs each with its associated CurveElement and groups them by Chain ID.</para>
        /// <para>The maximum existing topo draw order is stored in the passed reference value.</para>
        /// </summary>
        /// <param name="_Document">Reference to the current active document.</param>
        /// <param name="_TransactionContainer">Transaction container which will be used for Revit transactions
        /// for querying and modifying existing site components.</param>
        /// <param name="_strIxnelixID">String value representing the desired IxnelixID in integer format,
        /// or an empty string for all site components.</param>
        /// <param name="nMaxExistingTopoDrawOrder">Reference to integer value which will
        /// be used to store the maximum existing topo draw order for site components.</param>
        /// <returns>List of FamilyInstanceComponentWrapper objects.  An empty list is returned if no
        /// FamilyInstances or CurveElements are found.</returns>
        private static List<FamilyInstanceComponentWrapper> FindSiteCategoryComponents(Document _Document, TransactionContainer _TransactionContainer, string _strIxnelixID, ref int nMaxExistingTopoDrawOrder)
        {
            // An empty IxnelixID string selects every site component. Otherwise only components
            // whose stored locate type matches are returned. The maximum draw order is still
            // gathered from every chain head, including chains that do not match.
            List<FamilyInstanceComponentWrapper> ComponentWrapperList = new List<FamilyInstanceComponentWrapper>();
            List<Element> SiteFamilyInstanceList = null;
            FamilyInstance FindFamilyInstance = null;
            Parameter SiteworksIDParameter = null;
            Parameter LocateTypeParameter = null;
            List<KeyValuePair<string, Category>> MassLineSubCategoryList = null;
            bool bSubCategoriesExist = false;

            // The ref value is reset here, so a caller's starting value never survives the call.
            nMaxExistingTopoDrawOrder = -1;

            FilteredElementCollector ElementCollector = new FilteredElementCollector(_Document);
            ElementCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

            // The same test is repeated in the loop below. A helper must carry the siteworks id on
            // its symbol, equal to the padded SiteComponentPlacement value, and must also have a
            // locate type parameter.
            IEnumerable<Element> SiteFamilyInstanceQuery = ElementCollector.Where(CandidateElement =>
            {
                FindFamilyInstance = CandidateElement as FamilyInstance;
                if (FindFamilyInstance == null)
                {
                    return false;
                }

                SiteworksIDParameter = FindFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                LocateTypeParameter = FindFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);

                return SiteworksIDParameter != null && LocateTypeParameter != null
                    && string.Compare(SiteworksIDParameter.AsString(), System.Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0;
            });

            SiteFamilyInstanceList = SiteFamilyInstanceQuery.ToList();

            // The early return happens before any transaction is started, so nothing needs closing
            // on this path.
            if (SiteFamilyInstanceList.Count == 0)
            {
                return ComponentWrapperList;
            }

            ElementCollector = new FilteredElementCollector(_Document);
            ElementCollector.WhereElementIsViewIndependent();
            ElementCollector.OfClass(typeof(CurveElement)).OfCategory(BuiltInCategory.OST_Lines);

            // A transaction is opened because looking up the line subcategories may create them.
            // Whether it is kept is decided at the end, from bSubCategoriesExist.
            bool bTransactionStarted = _TransactionContainer.Start(EPShared.LocalRM.GetString("CreateLineSubCategoriesTransaction"));

            if (_strIxnelixID == string.Empty)
            {
                MassLineSubCategoryList = GetAllMassLineSubCategories(_Document, ref bSubCategoriesExist);
            }
            else
            {
                // SoftTerrain is the value used when the passed string matches no IxnelixID.
                IxnelixID SiteIxnelixID = IxnelixID.SoftTerrain;
                foreach (int nIxnelixValue in System.Enum.GetValues(typeof(IxnelixID)))
                {
                    // The passed id is compared in the same three-digit form that
                    // CreatePlacementSiteComponent stores, so for example "7" would not match
                    // "007".
                    if (string.Compare(_strIxnelixID, nIxnelixValue.ToString("000"), true) == 0)
                    {
                        SiteIxnelixID = (IxnelixID)System.Enum.ToObject(typeof(IxnelixID), nIxnelixValue);
                        break;
                    }
                }

                Category LineSubCategory = GetSiteComponentLineSubCategory(_Document, SiteIxnelixID, ref bSubCategoriesExist);
                // When the subcategories did not exist yet, every line subcategory is loaded
                // instead. Curves are then not filtered by style, and their styles are reassigned
                // further down.
                if (!bSubCategoriesExist)
                {
                    MassLineSubCategoryList = GetAllMassLineSubCategories(_Document, ref bSubCategoriesExist);
                }
                else if (LineSubCategory != null)
                {
                    MassLineSubCategoryList = new List<KeyValuePair<string, Category>>();
                    MassLineSubCategoryList.Add(new KeyValuePair<string, Category>(_strIxnelixID, LineSubCategory));
                }
            }

            List<Element> CurveLineList = null;

            // Curves are filtered by line style only when the subcategories already existed.
            // Otherwise every view-independent model line is a candidate.
            if (bSubCategoriesExist && MassLineSubCategoryList != null && MassLineSubCategoryList.Count > 0)
            {
                for (int nIndex = 0; nIndex < MassLineSubCategoryList.Count; nIndex++)
                {
                    if (MassLineSubCategoryList[nIndex].Value != null)
                    {
                        Parameter LineStyleParameter = null;
                        CurveElement FindCurveElement = null;

                        // The query captures nIndex. It is materialised with ToList inside the
                        // same iteration, before nIndex changes.
                        IEnumerable<Element> CurveLineQuery = ElementCollector.Where(CandidateCurve =>
                        {
                            FindCurveElement = CandidateCurve as CurveElement;
                            if (FindCurveElement == null)
                            {
                                return false;
                            }

                            LineStyleParameter = FindCurveElement.get_Parameter(BuiltInParameter.BUILDING_CURVE_GSTYLE);
                            // The projection style is looked up again for each candidate curve,
                            // and the curve matches when its line style id equals that style's id.
                            GraphicsStyle SubCategoryStyle = MassLineSubCategoryList[nIndex].Value.GetGraphicsStyle(GraphicsStyleType.Projection);

                            return LineStyleParameter != null && SubCategoryStyle != null
                                && LineStyleParameter.AsElementId().IntegerValue == SubCategoryStyle.Id.IntegerValue;
                        });

                        // Curves matching several subcategories are appended in subcategory order.
                        if (CurveLineList == null)
                        {
                            CurveLineList = CurveLineQuery.ToList();
                        }
                        else
                        {
                            CurveLineList.AddRange(CurveLineQuery.ToList());
                        }
                    }
                }
            }
            else
            {
                CurveLineList = ElementCollector.ToList();
            }

            FamilyInstanceComponentContainer ComponentContainer = null;
            Parameter UniqueIDParameter = null;
            Parameter ChainIDParameter = null;
            Parameter TopoDrawOrderParameter = null;
            bool bChainFound = false;
            ModelCurve SiteModelCurve = null;

            foreach (Element SiteElement in SiteFamilyInstanceList)
            {
                FamilyInstance SiteFamilyInstance = SiteElement as FamilyInstance;
                if (SiteFamilyInstance != null && SiteFamilyInstance.Category != null)
                {
                    // GetHashCode on BuiltInCategory yields its integer value, which is compared
                    // with the category's ElementId integer.
                    if (SiteFamilyInstance.Category.Id.IntegerValue == BuiltInCategory.OST_GenericModel.GetHashCode())
                    {
                        SiteworksIDParameter = SiteFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                        if (SiteworksIDParameter != null)
                        {
                            LocateTypeParameter = SiteFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);
                            if (LocateTypeParameter != null)
                            {
                                string strSiteworksID = SiteworksIDParameter.AsString();
                                int nSiteComponentPlacementID = System.Convert.ToInt32(IxnelixID.SiteComponentPlacement);
                                if (string.Compare(strSiteworksID, nSiteComponentPlacementID.ToString("000"), true) == 0)
                                {
                                    UniqueIDParameter = SiteFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);
                                    if (UniqueIDParameter != null)
                                    {
                                        ChainIDParameter = SiteFamilyInstance.LookupParameter(RevitParameters.ChainIDGenericFamilyParameter);
                                        // Helpers with no chain id are skipped, which matches
                                        // placements created with Guid.Empty.
                                        if (ChainIDParameter != null && ChainIDParameter.AsString() != string.Empty)
                                        {
                                            // Helpers are paired with lines by the unique id
                                            // written at creation time. The comparison ignores
                                            // case.
                                            for (int nCurveIndex = 0; nCurveIndex < CurveLineList.Count; nCurveIndex++)
                                            {
                                                Element CurveLine = CurveLineList[nCurveIndex];
                                                if (CurveLine != null && CurveLine.Category != null)
                                                {
                                                    if (CurveLine.Category.Id.IntegerValue == BuiltInCategory.OST_Lines.GetHashCode()
                                                        && string.Compare(UniqueIDParameter.AsString(), CurveLine.UniqueId, true) == 0)
                                                    {
                                                        // Line styles are reassigned only when the
                                                        // subcategories were just created. The key is the
                                                        // locate type string, so each line gets the style of
                                                        // its own subcategory.
                                                        if (MassLineSubCategoryList != null && !bSubCategoriesExist)
                                                        {
                                                            for (int nSubCategoryIndex = 0; nSubCategoryIndex < MassLineSubCategoryList.Count; nSubCategoryIndex++)
                                                            {
                                                                if (string.Compare(MassLineSubCategoryList[nSubCategoryIndex].Key, LocateTypeParameter.AsString(), true) == 0)
                                                                {
                                                                    if (MassLineSubCategoryList[nSubCategoryIndex].Value == null)
                                                                    {
                                                                        break;
                                                                    }

                                                                    SiteModelCurve = CurveLine as ModelCurve;
                                                                    if (SiteModelCurve == null)
                                                                    {
                                                                        break;
                                                                    }

                                                                    SiteModelCurve.LineStyle = MassLineSubCategoryList[nSubCategoryIndex].Value.GetGraphicsStyle(GraphicsStyleType.Projection);
                                                                    break;
                                                                }
                                                            }
                                                        }

                                                        // Helpers are grouped by chain id without regard to
                                                        // case. Only the first helper seen for a chain
                                                        // creates its wrapper.
                                                        for (int nWrapperIndex = 0; nWrapperIndex < ComponentWrapperList.Count; nWrapperIndex++)
                                                        {
                                                            if (string.Compare(ChainIDParameter.AsString(), ComponentWrapperList[nWrapperIndex].ChainID, true) == 0)
                                                            {
                                                                bChainFound = true;

                                                                // When a filter is active and this helper's locate
                                                                // type differs, the chain still counts as found, but
                                                                // the helper is not added to it.
                                                                if (_strIxnelixID != string.Empty && string.Compare(LocateTypeParameter.AsString(), _strIxnelixID, true) != 0)
                                                                {
                                                                    break;
                                                                }

                                                                ComponentContainer = new FamilyInstanceComponentContainer(CurveLine, SiteFamilyInstance);
                                                                ComponentWrapperList[nWrapperIndex].FamilyContainerList.Add(ComponentContainer);
                                                                break;
                                                            }
                                                        }

                                                        // The draw order is read only from the first helper
                                                        // of each chain. It becomes the wrapper's draw order
                                                        // and feeds the maximum.
                                                        if (!bChainFound)
                                                        {
                                                            int nTopoDrawOrder = 0;
                                                            TopoDrawOrderParameter = SiteFamilyInstance.LookupParameter(RevitParameters.TopoDrawOrderFamilyParameter);
                                                            if (TopoDrawOrderParameter != null)
                                                            {
                                                                nTopoDrawOrder = TopoDrawOrderParameter.AsInteger();
                                                                if (nMaxExistingTopoDrawOrder < nTopoDrawOrder)
                                                                {
                                                                    nMaxExistingTopoDrawOrder = TopoDrawOrderParameter.AsInteger();
                                                                }
                                                            }

                                                            // A new chain is added only when no filter is set or
                                                            // its locate type matches the filter. A non-matching
                                                            // first helper therefore leaves its chain out of the
                                                            // result.
                                                            if (_strIxnelixID == string.Empty || string.Compare(LocateTypeParameter.AsString(), _strIxnelixID, true) == 0)
                                                            {
                                                                List<FamilyInstanceComponentContainer> ComponentContainerList = new List<FamilyInstanceComponentContainer>();
                                                                ComponentContainer = new FamilyInstanceComponentContainer(CurveLine, SiteFamilyInstance);
                                                                ComponentContainerList.Add(ComponentContainer);
                                                                ComponentWrapperList.Add(new FamilyInstanceComponentWrapper(ChainIDParameter.AsString(), ComponentContainerList, nTopoDrawOrder));
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // The flag is reset for the next helper, because it
                                                            // is declared outside the loop.
                                                            bChainFound = false;
                                                        }

                                                        // A matched line is removed so it cannot be paired
                                                        // with a second helper, and later searches get
                                                        // shorter.
                                                        CurveLineList.RemoveAt(nCurveIndex);
                                                        break;
                                                    }
                                                }
                                            }

                                            // Once every candidate line has been paired, the
                                            // remaining helpers cannot match, and the scan stops.
                                            if (CurveLineList.Count == 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (bTransactionStarted)
            {
                // The changes are kept only when the subcategories were created and possibly
                // restyled during this call. Otherwise the transaction is rolled back, so a pure
                // query leaves the document unchanged.
                if (!bSubCategoriesExist)
                {
                    _TransactionContainer.Commit();
                }
                else
                {
                    _TransactionContainer.Rollback();
                }
            }

            return ComponentWrapperList;
        }

        /// <summary>
        /// Finds the maximum topo draw order stored in all existing site component FamilyInstances.
        /// </summary>
        /// <param name="_Document">Reference to the current active document.</param>
        /// <returns>The maximum existing topo draw order, or -1 if no site components are found.</returns>
        public static int FindMaxTopoDrawOrderFromSiteComponents(Document _Document)
        {
            List<Element> SiteFamilyInstanceList = null;
            FamilyInstance FindFamilyInstance = null;
            Parameter SiteworksIDParameter = null;
            Parameter LocateTypeParameter = null;
            Parameter TopoDrawOrderParameter = null;
            // This gives the same maximum as FindSiteCategoryComponents, but it reads every helper
            // rather than only the first of each chain, and it opens no transaction.
            int nMaxTopoDrawOrder = -1;

            FilteredElementCollector ElementCollector = new FilteredElementCollector(_Document);
            ElementCollector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);

            IEnumerable<Element> SiteFamilyInstanceQuery = ElementCollector.Where(CandidateElement =>
            {
                FindFamilyInstance = CandidateElement as FamilyInstance;
                if (FindFamilyInstance == null)
                {
                    return false;
                }

                SiteworksIDParameter = FindFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);
                LocateTypeParameter = FindFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter);

                // The filter is the same as in FindSiteCategoryComponents, so both methods see the
                // same helper set.
                return SiteworksIDParameter != null && LocateTypeParameter != null
                    && string.Compare(SiteworksIDParameter.AsString(), System.Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0;
            });

            SiteFamilyInstanceList = SiteFamilyInstanceQuery.ToList();

            foreach (Element SiteElement in SiteFamilyInstanceList)
            {
                FamilyInstance SiteFamilyInstance = SiteElement as FamilyInstance;
                if (SiteFamilyInstance != null && SiteFamilyInstance.Category != null)
                {
                    if (SiteFamilyInstance.Category.Id.IntegerValue == BuiltInCategory.OST_GenericModel.GetHashCode())
                    {
                        // A helper without a draw order parameter contributes nothing. A stored
                        // negative value never lowers the -1 start.
                        int nTopoDrawOrder = 0;
                        TopoDrawOrderParameter = SiteFamilyInstance.LookupParameter(RevitParameters.TopoDrawOrderFamilyParameter);
                        if (TopoDrawOrderParameter != null)
                        {
                            nTopoDrawOrder = TopoDrawOrderParameter.AsInteger();
                            if (nMaxTopoDrawOrder < nTopoDrawOrder)
                            {
                                nMaxTopoDrawOrder = TopoDrawOrderParameter.AsInteger();
                            }
                        }
                    }
                }
            }

            return nMaxTopoDrawOrder;
        }

        /// <summary>
        /// Finds all existing site component placements and deletes them without issuing
        /// a removal warning.
        /// </summary>
        /// <param name="_Document">Document containing the Revit model from which the deletion
        /// exists.</param>
        /// <param name="_TransactionContainer">Transaction container which will be used for Revit
        /// transactions for querying and modifying existing site components.</param>
        /// <returns>Success = true, Failed = false.</returns>
        public static bool RemoveAllSiteComponents(Document _Document, TransactionContainer _TransactionContainer)
        {
            return RemoveAllSiteComponents(_Document, _TransactionContainer, false);
        }

        /// <summary>
        /// Finds all existing site component placements and deletes them.  Optionally, a warning
        /// message can be issued if one is desired, asking if the user wants to remove all placements.
        /// </summary>
        /// <param name="_Document">Document containing the Revit model from which the deletion
        /// exists.</param>
        /// <param name="_TransactionContainer">Transaction container which will be used for Revit
        /// transactions for querying and modifying existing site components.</param>
        /// <param name="_bIssueWarningForRemoval">Flag indicating whether a removal warning message should be
        /// issued.</param>
        /// <returns>Success = true, Failed = false.</returns>
        public static bool RemoveAllSiteComponents(Document _Document, TransactionContainer _TransactionContainer, bool _bIssueWarningForRemoval)
        {
            bool bIsSuccessful = false;

            // The search may commit the creation of line subcategories through the passed
            // container before anything is deleted.
            List<FamilyInstanceComponentWrapper> Placements = FindAllSiteComponents(_Document, _TransactionContainer);

            ElementSet OverallSet = new ElementSet();
            ElementSet FamilyInstanceElementSet = null;
            if (Placements.Count > 0)
            {
                // The dialog is shown only when the flag is set and components were found.
                if (_bIssueWarningForRemoval && RevitMessageBox.Show(EPShared.LocalRM.GetString("SiteComponentsFoundInProjectMessage"), EPShared.LocalRM.GetString("Warning"),
                    System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.Yes)
                {
                    return false;
                }

                for (int PlacementIndex = 0; PlacementIndex < Placements.Count; PlacementIndex++)
                {
                    // Both the hidden helpers and their drawn lines are collected, so the lines
                    // are deleted together with their placements.
                    FamilyInstanceElementSet = Placements[PlacementIndex].GetFamilyInstanceElementSet();

                    foreach (Element CurveElementInSet in FamilyInstanceElementSet)
                    {
                        OverallSet.Insert(CurveElementInSet);
                    }

                    FamilyInstanceElementSet = Placements[PlacementIndex].GetOriginalElementSet();

                    foreach (Element CurveElementInSet in FamilyInstanceElementSet)
                    {
                        OverallSet.Insert(CurveElementInSet);
                    }
                }
            }

            // The result is false when nothing was collected for deletion, and no transaction is
            // opened in that case.
            if (OverallSet.Size > 0)
            {
                bIsSuccessful = true;

                _TransactionContainer.BeginTransaction();

                // All elements are deleted in one call within a single transaction.
                _Document.Delete(ElementSetConverter.ToIDList(OverallSet));

                _TransactionContainer.EndTransaction();
            }

            return bIsSuccessful;
        }

        /// <summary>
        /// <para>Adds the passed parameter to the passed FamilySymbol.</para>
        /// </summary>
        /// <param name="_Document">Document instance containing the Revit
        /// model into which a parameter should be added to the passed
        /// FamilySymbol.</param>
        /// <param name="_TransactionContainer">Transaction container which will be used for Revit
        /// transactions for querying and modifying existing site components.</param>
        /// <param name="FamilySymbolParameterContainer">FamilySymbolParameterContainer container object
        /// containing the information pertaining to the parameter that needs to be added to the
        /// passed FamilySymbol.</param>
        /// <param name="_FamilySymbol">FamilySymbol instance to which the parameter
        /// should be added.</param>
        public static void AddParameterToFamilySymbol(Document _Document, TransactionContainer _TransactionContainer, FamilySymbolParameterContainer FamilySymbolParameterContainer, ref FamilySymbol _FamilySymbol)
        {
            List<FamilySymbolParameterContainer> FamilySymbolParameterContainerList = new List<FamilySymbolParameterContainer>();

            // The single parameter is wrapped in a list so the multi-parameter method does the
            // work. The symbol is passed by ref, so the caller receives any replacement that
            // method makes.
            FamilySymbolParameterContainerList.Add(FamilySymbolParameterContainer);

            AddParametersToFamilySymbol(_Document, _TransactionContainer, FamilySymbolParameterContainerList, ref _FamilySymbol);
        }

        #endregion Public Static Methods
    }
}
