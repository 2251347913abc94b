/*
 * Builds parameter definition lists for site feature families (soft terrain, street, curb,
 * sidewalk, retaining wall, steps, parking lot), turns them into a Revit family document, and
 * reads each family type's values back as wrapper lists. CreateNewFamilyDocument calls
 * SetupFamilyDocument, which opens, reuses or creates the family document, starts and begins a
 * transaction, and adds any missing parameters; CreateNewFamilyDocument then fills each requested
 * type in two passes (plain values, then formulas) and ends and commits that same transaction. A
 * new document from a template relies on FindSiteTemplateFileName, which searches a saved setting,
 * Revit library folders, the Revit ini file and finally a file dialog. The
 * Get...FamilyParameterSetForType readers and CreateNewFamilyDocument all change
 * FamilyManager.CurrentType, so a caller reading values afterwards sees whichever type was set
 * last. Parameters are matched by built-in id first and by name second in both directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Text;

using SITES.Utilities;

namespace DraviLix
{
    //! \~english A Class for handling families
    //! \~japanese ファミリーを扱うためのクラス
    /*!
        \~english This class is for creating and updating IxnelixID families.
        \~japanese このクラスはIxnelixIDファミリーの作成、更新のためのクラスです。
    */
    class ManageFamily
    {
        //!  Create the Parameters for Softly Terrain types
        /*!
          This function will fill the necessary parameters for the Softly Terrain
          types.
          \return A list of new Softly Terrain parameters
        */
        public static List<FamilyParameterTypeWrapper> SoftTerrainParameterList()
        {
            // Every builder in this file returns a new list whose first entry is the type-name
            // entry; SetupFamilyDocument skips any entry whose ParameterName equals
            // RevitParameters.TypeNamePlantFamilyType, so that entry is never added as a family
            // parameter. For soft terrain the list ends with 1 + 4 own entries + 3 common + 7
            // generic model = 15 entries.
            List<FamilyParameterTypeWrapper> ReturnParameterList = new List<FamilyParameterTypeWrapper>();

            // The localized string is only the label; the RevitParameters value is what
            // SetupFamilyDocument passes to get_Parameter and AddParameter when it looks up or
            // creates the parameter.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));

            // Length entries fall into PG_GEOMETRY when SetupFamilyDocument has to add them as new
            // parameters to the family.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SoftTerrainLeftOffsetWidthParameter"), RevitParameters.SoftTerrainLeftOffsetWidthParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SoftTerrainRightOffsetWidthParameter"), RevitParameters.SoftTerrainRightOffsetWidthParameter, ParameterType.Length));

            // Slope matches neither grouping branch in SetupFamilyDocument, so a newly added slope
            // parameter takes the group left over from the previous added parameter; here that is
            // PG_GEOMETRY from the width entries just before it.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SoftTerrainCutSlopeParameter"), RevitParameters.SoftTerrainCutSlopeParameter, ParameterType.Slope));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SoftTerrainFillSlopeParameter"), RevitParameters.SoftTerrainFillSlopeParameter, ParameterType.Slope));

            // Appends site ID, linear increment, curve increment and then the seven generic model
            // entries, so the same tail ends every category list except parking lot.
            CommonParamenterList(ref ReturnParameterList);

            return ReturnParameterList;
        }
        //!  Create the Parameters for Street types
        /*!
          This function will fill the necessary parameters for the Street
          types.
          \return A list of new Street parameters
        */
        public static List<FamilyParameterTypeWrapper> StreetParamenterList()
        {
            // Street list size: 1 type name + 7 street entries + 6 common curb entries + 4 more
            // street entries + 10 common entries = 28 entries, in the order the loops of
            // SetupFamilyDocument will add or find them.
            List<FamilyParameterTypeWrapper> ReturnParameterList = new List<FamilyParameterTypeWrapper>();

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));

            // Integer lane count goes to PG_GEOMETRY if added, like Number and Length entries.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetNumberOfLanesParameter"), RevitParameters.StreetNumberOfLanesParameter, ParameterType.Integer));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetLaneWidthParameter"), RevitParameters.StreetLaneWidthParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetPavementDepthParameter"), RevitParameters.StreetPavementDepthParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCrossSlopeParameter"), RevitParameters.StreetCrossSlopeParameter, ParameterType.Slope));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCutSlopeParameter"), RevitParameters.StreetCutSlopeParameter, ParameterType.Slope));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetFillSlopeParameter"), RevitParameters.StreetFillSlopeParameter, ParameterType.Slope));
            // YesNo matches neither grouping branch, so if added it inherits the group of the
            // entry before it, which is PG_GEOMETRY here because the slopes before it also
            // inherited that group from the Length entries.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbDisplayParameter"), RevitParameters.StreetCurbDisplayParameter, ParameterType.YesNo));
            // The shared curb entries are inserted right after curb display, which is the same
            // position GetStreetFamilyParameterSetForType reads them back in;
            // CreateNewFamilyDocument matches by id or name, so the order is only for consistency.
            CommonCurbParametersList(ref ReturnParameterList);
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetBoulevardWidthParameter"), RevitParameters.StreetBoulevardWidthParameter, ParameterType.Length));
            // Pavement surface is declared Integer while base and subbase surfaces are Length, so
            // only the pavement surface value is written through the Integer branch of
            // CreateNewFamilyDocument.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetPavementSurfaceParameter"), RevitParameters.StreetPavementSurfaceParameter, ParameterType.Integer));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetBaseSurfaceParameter"), RevitParameters.StreetBaseSurfaceParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetSubbaseSurfaceParameter"), RevitParameters.StreetSubbaseSurfaceParameter, ParameterType.Length));

            // After this call the street list ends with site ID, both increments and the generic
            // model entries.
            CommonParamenterList(ref ReturnParameterList);

            return ReturnParameterList;
        }
        //!  Create the Parameters for Curb types
        /*!
          This function will fill the necessary parameters for the Curb
          types.
          \return A list of new Curb parameters
        */
        public static List<FamilyParameterTypeWrapper> CurbParameterList()
        {
            // Curb list size: 1 type name + 3 curb entries + 6 common curb entries + 10 common
            // entries = 20 entries.
            List<FamilyParameterTypeWrapper> ReturnParameterList = new List<FamilyParameterTypeWrapper>();

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));

            // Gutter height, base and subbase surfaces are lengths, grouped under PG_GEOMETRY when
            // SetupFamilyDocument adds them.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CurbGutterHeightParameter"), RevitParameters.CurbGutterHeightParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CurbBaseSurfaceParameter"), RevitParameters.CurbBaseSurfaceParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CurbSubbaseSurfaceParameter"), RevitParameters.CurbSubbaseSurfaceParameter, ParameterType.Length));

            // The six shared curb entries follow the curb-specific ones, the same order
            // GetCurbFamilyParameterSetForType reads them.
            CommonCurbParametersList(ref ReturnParameterList);

            // The common tail must come last so the generic model entries end the list, matching
            // how the readers append them at the end.
            CommonParamenterList(ref ReturnParameterList);

            return ReturnParameterList;
        }

        //!  Create the Parameters that are common to both Street and Curb types
        /*!
          This function will fill the necessary parameters that are common to both the Street and Curb
          types.

          \param _ReturnParameterList - The list to set the new parameters in
        */
        private static void CommonCurbParametersList(ref List<FamilyParameterTypeWrapper> _ReturnParameterList)
        {
            // Adds to the caller's list object in place; the ref is never used to replace the
            // list, so the caller's list simply grows by six entries.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbHeightParameter"), RevitParameters.StreetCurbHeightParameter, ParameterType.Length));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbOffsetParameter"), RevitParameters.StreetCurbOffsetParameter, ParameterType.Length));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbWidthParameter"), RevitParameters.StreetCurbWidthParameter, ParameterType.Length));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetGutterWidthParameter"), RevitParameters.StreetGutterWidthParameter, ParameterType.Length));
            // The gutter slope entry is Slope typed, so when newly added it inherits the
            // PG_GEOMETRY group left by the Length entries just before it.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetGutterSlopeParameter"), RevitParameters.StreetGutterSlopeParameter, ParameterType.Slope));
            // The curb material entry is stored as Integer, so its value is written through the
            // Integer branch of CreateNewFamilyDocument rather than as an element id.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StreetCurbMaterialParameter"), RevitParameters.StreetCurbMaterialParameter, ParameterType.Integer));
        }

        //!  Create the Parameters for Sidewalk types
        /*!
          This function will fill the necessary parameters for the Sidewalk
          types.
          \return A list of new Sidewalk parameters
        */
        public static List<FamilyParameterTypeWrapper> SideWalkParamterList()
        {
            // Sidewalk list size: 1 type name + 8 sidewalk entries + 10 common entries = 19
            // entries.
            List<FamilyParameterTypeWrapper> ReturnParameterList = new List<FamilyParameterTypeWrapper>();

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));

            // Location line is declared as Number, which SetupFamilyDocument groups with Integer
            // and Length under PG_GEOMETRY.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkLocationLineParameter"), RevitParameters.SideWalkLocationLineParameter, ParameterType.Number));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkWidthParameter"), RevitParameters.SideWalkWidthParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkPavementDepthParameter"), RevitParameters.SideWalkPavementDepthParameter, ParameterType.Length));
            // Pavement surface is an Integer entry while the base and subbase surfaces are Length
            // entries.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkPavementSurfaceParameter"), RevitParameters.SideWalkPavementSurfaceParameter, ParameterType.Integer));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkBaseSurfaceParameter"), RevitParameters.SideWalkBaseSurfaceParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkSubbaseSurfaceParameter"), RevitParameters.SideWalkSubbaseSurfaceParameter, ParameterType.Length));
            // Both slope entries inherit PG_GEOMETRY from the Length entries before them when
            // added.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkCutSlopeParameter"), RevitParameters.SideWalkCutSlopeParameter, ParameterType.Slope));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SideWalkFillSlopeParameter"), RevitParameters.SideWalkFillSlopeParameter, ParameterType.Slope));

            CommonParamenterList(ref ReturnParameterList);

            return ReturnParameterList;
        }

        //!  Create the Parameters for Retaining Wall types
        /*!
          This function will fill the necessary parameters for the Retaining Wall
          types.
          \return A list of new Retaining Wall parameters
        */
        public static List<FamilyParameterTypeWrapper> RetainingWallParameterList()
        {
            // Retaining wall list size: 1 type name + 8 wall entries + 10 common entries = 19
            // entries.
            List<FamilyParameterTypeWrapper> ReturnParameterList = new List<FamilyParameterTypeWrapper>();

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallWidthParameter"), RevitParameters.RetainingWallWidthParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallHeightParameter"), RevitParameters.RetainingWallHeightParameter, ParameterType.Length));
            // Slope projection is YesNo; when added it inherits PG_GEOMETRY from the height and
            // width entries before it.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallSlopeProjectionParameter"), RevitParameters.RetainingWallSlopeProjectionParameter, ParameterType.YesNo));
            // Material is Integer, so it is grouped under PG_GEOMETRY and written through the
            // Integer branch.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallMaterialParameter"), RevitParameters.RetainingWallMaterialParameter, ParameterType.Integer));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallCutSlopeParameter"), RevitParameters.RetainingWallCutSlopeParameter, ParameterType.Slope));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallFillSlopeParameter"), RevitParameters.RetainingWallFillSlopeParameter, ParameterType.Slope));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallBaseSurfaceParameter"), RevitParameters.RetainingWallBaseSurfaceParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RetainingWallSubbaseSurfaceParameter"), RevitParameters.RetainingWallSubbaseSurfaceParameter, ParameterType.Length));

            CommonParamenterList(ref ReturnParameterList);

            return ReturnParameterList;
        }

        //!  Create the Parameters for Steps types
        /*!
          This function will fill the necessary parameters for the Steps
          types.
          \return A list of new Steps parameters
        */
        public static List<FamilyParameterTypeWrapper> StepsParameterList()
        {
            // Steps list size: 1 type name + 4 steps entries + 10 common entries = 15 entries.
            List<FamilyParameterTypeWrapper> ReturnParameterList = new List<FamilyParameterTypeWrapper>();

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StepsHeightParameter"), RevitParameters.StepsHeightParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StepsTreadParameter"), RevitParameters.StepsTreadParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StepsWidthParameter"), RevitParameters.StepsWidthParameter, ParameterType.Length));
            // Steps material is the only Integer entry here; the other three are lengths.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("StepsMaterialParameter"), RevitParameters.StepsMaterialParameter, ParameterType.Integer));

            CommonParamenterList(ref ReturnParameterList);

            return ReturnParameterList;
        }

        //!  Create the Parameters for Parking Lot types
        /*!
          This function will fill the necessary parameters for the Parking Lot
          types.
          \return A list of new Parking Lot parameters
        */
        public static List<FamilyParameterTypeWrapper> ParkingLotParameterList()
        {
            // Parking lot builds its own tail instead of calling CommonParamenterList, so its list
            // has no curve increment entry: 1 type name + 4 parking entries + site ID + linear
            // increment + 7 generic = 14 entries.
            List<FamilyParameterTypeWrapper> ReturnParameterList = new List<FamilyParameterTypeWrapper>();

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), RevitParameters.TypeNamePlantFamilyType, ParameterType.Text));

            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ParkingLotPavementDepthParameter"), RevitParameters.ParkingLotPavementDepthParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ParkingLotParkingPavementSurfaceParameter"), RevitParameters.ParkingLotParkingPavementSurfaceParameter, ParameterType.Integer));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ParkingLotParkingBaseDepthParameter"), RevitParameters.ParkingLotParkingBaseDepthParameter, ParameterType.Length));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ParkingLotParkingSubBaseDepthParameter"), RevitParameters.ParkingLotParkingSubBaseDepthParameter, ParameterType.Length));

            // Same site ID and linear increment entries CommonParamenterList would add, written
            // inline so the angle-typed curve increment can be left out;
            // GetParkingLotFamilyParameterSetForType likewise reads no curve increment.
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SiteworksIDFamilyParameter"), RevitParameters.SiteworksIDFamilyParameter, ParameterType.Text));
            ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, ParameterType.Length));

            // Only the generic model entries are appended, closing the list the same way as the
            // other categories.
            GenericModelParamenterList(ref ReturnParameterList);

            return ReturnParameterList;
        }

        //!  Create the Parameters that are common to all types
        /*!
          This function will fill the necessary parameters that are common to all the
          types.
          \param _ReturnParameterList - The list to set the new parameters in
        */
        public static void CommonParamenterList(ref List<FamilyParameterTypeWrapper> _ReturnParameterList)
        {
            // The site ID entry is the one CreateNewFamilyDocument overwrites with a three-digit
            // category code, whatever value a type supplies for it.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SiteworksIDFamilyParameter"), RevitParameters.SiteworksIDFamilyParameter, ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, ParameterType.Length));
            // Curve increment is Angle typed, which falls outside both grouping branches of
            // SetupFamilyDocument, so when added it inherits the group of the linear increment
            // before it, PG_GEOMETRY.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, ParameterType.Angle));

            // The generic model entries are always the last ones appended to any list passing
            // through here.
            GenericModelParamenterList(ref _ReturnParameterList);
        }

        //!  Create the Generic Model Parameters
        /*!
          This function will fill the necessary Generic Model parameters.
          \param _ReturnParameterList - The list to add the parameters too
        */
        public static void GenericModelParamenterList(ref List<FamilyParameterTypeWrapper> _ReturnParameterList)
        {
            // Each generic model entry carries a BuiltInParameter, so SetupFamilyDocument first
            // asks get_Parameter for that built-in id and only falls back to lookup by name, and
            // then to AddParameter, when the family has no such built-in parameter.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("KeynoteGenericFamilyParameter"), RevitParameters.KeynoteGenericFamilyParameter, ParameterType.Text, BuiltInParameter.KEYNOTE_PARAM));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ModelGenericFamilyParameter"), RevitParameters.ModelGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_MODEL));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ManufacturerGenericFamilyParameter"), RevitParameters.ManufacturerGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_MANUFACTURER));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeCommentsGenericFamilyParameter"), RevitParameters.TypeCommentsGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_TYPE_COMMENTS));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("URLGenericFamilyParameter"), RevitParameters.URLGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_URL));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("DescriptionGenericFamilyParameter"), RevitParameters.DescriptionGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_DESCRIPTION));
            // Cost is Currency typed, which SetupFamilyDocument places in PG_TEXT alongside the
            // text entries if it has to add it.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), RevitParameters.CostGenericFamilyParameter, ParameterType.Currency, BuiltInParameter.ALL_MODEL_COST));
        }

        // Code below just for Feature function
        //!  Create a new Family document
        /*!
          This function will create a new Family document.
          \param _ActiveDocument - The active site document
          \param _FamilyTypeList - a list of new Family types to be created
          \param _Type - the type of Family to create.
          \param _strNewFilename - the filename for the new Family to be saved as
          \param _FamilyDocument - the new Family document
        */
        public static bool CreateNewFamilyDocument(Document _ActiveDocument, List<FamilyTypeContainer> _FamilyTypeList, IxnelixID _Type, string _strNewFilename, ref Document _FamilyDocument)
        {
            // Scratch holders filled by the container's Get...Value calls through ref; they are
            // reused for every parameter and type, so a value is only meaningful right after a Get
            // call that returned true.
            double dParameterValue = 0.0;
            string strParameterValue = string.Empty;
            int iIntegerValue = 0;
            ElementId RevitEID = null;

            bool bIsActiveDocument = false;
            bool bIsDocumentOpen = false;
            // Starts as the active document and is replaced by SetupFamilyDocument with the family
            // document actually being edited (the active one, an open one, one opened from disk,
            // or a new one from a template).
            Document LANDDocument = _ActiveDocument;

            // Stays null until SetupFamilyDocument creates it; the transaction it holds is left
            // begun by SetupFamilyDocument and is only ended and committed at the end of this
            // method.
            TransactionContainer TransactionContainer = null;
            List<FamilyParameter> NewFamilyParameterList = new List<FamilyParameter>();
            // On false (no template could be found or chosen) nothing has been opened for editing
            // and no transaction exists, so returning here leaves _FamilyDocument unchanged.
            if (SetupFamilyDocument(
                _ActiveDocument,
                _strNewFilename,
                _Type,
                ref bIsActiveDocument,
                ref bIsDocumentOpen,
                ref LANDDocument,
                ref TransactionContainer,
                ref NewFamilyParameterList) == false)
            {
                return false;
            }
            // Set when an element id assignment throws an ArgumentOutOfRangeException whose
            // message starts with the localized OutOfRangeArgumentMessage text; it only triggers
            // the error box after commit and does not stop processing.
            bool obsoleteAPI= false;
            FamilyType NewFamilyType = null;
            string FormulaString = string.Empty;

            // The first range covers the number of types, or 30 when the type list is empty; it is
            // replaced per type by the parameter-based range below.
            ProgressBarForm ProgBar = new ProgressBarForm();
            ProgBar.MinValue = 0;
            if (_FamilyTypeList.Count <= 0 || _FamilyTypeList == null)
                ProgBar.MaxValue = 30;
            else
                ProgBar.MaxValue = _FamilyTypeList.Count;
            ProgBar.Message = EPShared.LocalRM.GetString("ProgressbarCreatingFamilyMessage");
            ProgBar.ShowForm();
            ProgBar.Refresh();

            // One iteration per requested type container; a container with an empty type name is
            // skipped entirely, so no type is created and none of its values are written.
            for (int iIndex = 0; iIndex < _FamilyTypeList.Count; iIndex++)
            {
                FamilyType ExistingFamilyType = null;

                if (_FamilyTypeList[iIndex].FamilyTypeWrapper.FamilyTypeName != string.Empty)
                {
                    //if there's a type name, check if the named type is in the file.
                    //  if it is not found, then create a new one
                    //  otherwise connect to the existing family type.
                    if (FindTypeNames(LANDDocument.FamilyManager.Types, _FamilyTypeList[iIndex].FamilyTypeWrapper.FamilyTypeName, ref ExistingFamilyType) == false)
                    {
                        // Nothing here assigns CurrentType, so the Set calls below rely on NewType
                        // leaving the new type current, unlike the reuse branch which sets it
                        // explicitly.
                        NewFamilyType = LANDDocument.FamilyManager.NewType(_FamilyTypeList[iIndex].FamilyTypeWrapper.FamilyTypeName);
                    }
                    else
                    {
                        // A name match here ignores case, so "Curb A" reuses an existing "curb a"
                        // type. It is made the current type, so the Set calls below go to it.
                        NewFamilyType = ExistingFamilyType;
                        LANDDocument.FamilyManager.CurrentType = ExistingFamilyType;
                    }

                    // Per-type progress range is twice the parameter count because both passes
                    // tick once per family parameter, e.g. 14 parameters give a range of 28; the
                    // count can shrink for later types because the formula pass removes entries.
                    ProgBar.Message = EPShared.LocalRM.GetString("CreatingFamilyTypeMessage") + " " + NewFamilyType.Name;
                    ProgBar.ResetValue();
                    ProgBar.MinValue = 0;
                    ProgBar.MaxValue = NewFamilyParameterList.Count * 2;
                    //first go through the values of parameters without formulas.
                    FamilyParameter FamilyParamFormString = null;
                    FamilyParameterWrapper FormParamWrapper = null;
                    // First pass: for each family parameter, scan this type's wrappers for the
                    // first matching one and write its plain value; parameters with a formula are
                    // left for the second pass.
                    for (int iParamToSetIndex = 0; iParamToSetIndex < NewFamilyParameterList.Count; iParamToSetIndex++)
                    {
                        ProgBar.UpdateProgressBar(1);
                        // A null slot in the parameter list is skipped without any write.
                        FamilyParamFormString = NewFamilyParameterList[iParamToSetIndex];

                        if (FamilyParamFormString != null)
                        {   
                            for (int iParamFromListIndex = 0; iParamFromListIndex < _FamilyTypeList[iIndex].FamilyParameterList.Count; iParamFromListIndex++)
                            {
                                // Null wrappers in the container list are skipped and the scan
                                // moves on to the next one.
                                FormParamWrapper = _FamilyTypeList[iIndex].FamilyParameterList[iParamFromListIndex];
                                if (FormParamWrapper != null)
                                {
                                    // A wrapper matches by element id when it holds a real
                                    // parameter (id not -1, the invalid id), or otherwise by a
                                    // case-insensitive name match, so "Lane Width" and "lane
                                    // width" pair up.
                                    if ((FormParamWrapper.FamilyParameter != null && FormParamWrapper.FamilyParameter.Id.IntegerValue != -1 && FormParamWrapper.FamilyParameter.Id == FamilyParamFormString.Id) ||
                                        string.Compare(FormParamWrapper.ParameterName, FamilyParamFormString.Definition.Name, true) == 0)
                                    {
                                        // Wrappers whose storage type differs from the family
                                        // parameter's are ignored, and the scan continues looking
                                        // for another wrapper that matches.
                                        if (FormParamWrapper.StorageType == FamilyParamFormString.StorageType)
                                        {
                                            // Only parameters with no formula get a direct value
                                            // in this pass; a null or empty formula counts as
                                            // none.
                                            FormulaString = FamilyParamFormString.Formula;
                                            if (FormulaString == null || FormulaString == string.Empty)
                                            {
                                                // HasValue picks between writing the supplied value
                                                // and the fallback branch, where only the site ID
                                                // gets a default.
                                                if (_FamilyTypeList[iIndex].HasValue(iParamFromListIndex))
                                                {
                                                    switch (FormParamWrapper.StorageType)
                                                    {
                                                        case StorageType.Double:
                                                            // When the value cannot be read as a double the
                                                            // switch is left without writing, and the break
                                                            // after the switch still ends the scan for this
                                                            // parameter.
                                                            if (_FamilyTypeList[iIndex].GetDoubleValue(iParamFromListIndex, ref dParameterValue) == false)
                                                                break;
                                                            LANDDocument.FamilyManager.Set(FamilyParamFormString, dParameterValue);
                                                            break;
                                                        // Integer storage covers the Integer and YesNo
                                                        // entries of the builders, such as lane count, curb
                                                        // display and materials.
                                                        case StorageType.Integer:
                                                            //PATIO LIST VISIBILITY ONLY
                                                            if (_FamilyTypeList[iIndex].GetIntegerValue(iParamFromListIndex, ref iIntegerValue) == false)
                                                                break;
                                                            // The integer is written to the current type through
                                                            // FamilyManager.Set.
                                                            LANDDocument.FamilyManager.Set(FamilyParamFormString, iIntegerValue);
                                                            break;
                                                        case StorageType.String:
                                                            // A failed string read writes nothing, even for the
                                                            // site ID.
                                                            if (_FamilyTypeList[iIndex].GetStringValue(iParamFromListIndex, ref strParameterValue) == false)
                                                                break;
                                                            //SPECIAL CASE FOR SITEWORKS ID
                                                            if (string.Compare(_FamilyTypeList[iIndex].FamilyParameterList[iParamFromListIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) == 0)
                                                            {
                                                                switch (_Type)
                                                                {
                                                                    case IxnelixID.PlantMix:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.PlantMix).ToString("000");
                                                                        break;
                                                                    case IxnelixID.PatioWalk:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.PatioWalk).ToString("000");
                                                                        break;
                                                                    case IxnelixID.Street:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.Street).ToString("000");
                                                                        break;
                                                                    case IxnelixID.Curb:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.Curb).ToString("000");
                                                                        break;
                                                                    case IxnelixID.Sidewalk:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.Sidewalk).ToString("000");
                                                                        break;
                                                                    case IxnelixID.RetainingWall:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.RetainingWall).ToString("000");
                                                                        break;
                                                                    case IxnelixID.Steps:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.Steps).ToString("000");
                                                                        break;
                                                                    case IxnelixID.ParkingLot:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.ParkingLot).ToString("000");
                                                                        break;
                                                                    case IxnelixID.SoftTerrain:
                                                                        strParameterValue = Convert.ToInt32(IxnelixID.SoftTerrain).ToString("000");
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }

                                                            }
                                                            // Writes either the supplied string or the replaced
                                                            // site ID code.
                                                            LANDDocument.FamilyManager.Set(FamilyParamFormString, strParameterValue);
                                                            break;
                                                        // Element id values are written inside a try block
                                                        // because Set can throw ArgumentOutOfRangeException
                                                        // for them.
                                                        case StorageType.ElementId:
                                                            if (_FamilyTypeList[iIndex].GetElementIdValue(iParamFromListIndex, ref RevitEID) == false)
                                                                break;
                                                            try
                                                            {
                                                                // Any ArgumentOutOfRangeException from this Set is
                                                                // caught and the parameter keeps its previous value;
                                                                // processing continues with the next parameter.
                                                                LANDDocument.FamilyManager.Set(FamilyParamFormString, RevitEID);
                                                            }
                                                            catch (ArgumentOutOfRangeException exc)
                                                            {
                                                                // Only a message beginning with the localized text
                                                                // raises the flag that produces the error box after
                                                                // commit.
                                                                if (exc.Message.StartsWith(EPShared.LocalRM.GetString("OutOfRangeArgumentMessage")))
                                                                    obsoleteAPI = true;
                                                            }
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    // Leaves the wrapper scan after the first matching
                                                    // wrapper, so a later wrapper with the same name or
                                                    // id is never used for this parameter.
                                                    break;
                                                }
                                                else
                                                {
                                                    //if there is no value set for the parameter, then use the default value
                                                    // for the special case of the Site works ID, set it per category.

                                                    //SPECIAL CASE FOR SITEWORKS ID
                                                    if (string.Compare(_FamilyTypeList[iIndex].FamilyParameterList[iParamFromListIndex].ParameterName, RevitParameters.SiteworksIDFamilyParameter, true) == 0)
                                                    {
                                                        // With no supplied value, only the site ID receives
                                                        // a value: the same three-digit category code as
                                                        // when a value is supplied; other parameters keep
                                                        // whatever the type already holds.
                                                        switch (_Type)
                                                        {
                                                            case IxnelixID.PlantMix:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.PlantMix).ToString("000");
                                                                break;
                                                            case IxnelixID.PatioWalk:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.PatioWalk).ToString("000");
                                                                break;
                                                            case IxnelixID.Street:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.Street).ToString("000");
                                                                break;
                                                            case IxnelixID.Curb:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.Curb).ToString("000");
                                                                break;
                                                            case IxnelixID.Sidewalk:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.Sidewalk).ToString("000");
                                                                break;
                                                            case IxnelixID.RetainingWall:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.RetainingWall).ToString("000");
                                                                break;
                                                            case IxnelixID.Steps:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.Steps).ToString("000");
                                                                break;
                                                            case IxnelixID.ParkingLot:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.ParkingLot).ToString("000");
                                                                break;
                                                            case IxnelixID.SoftTerrain:
                                                                strParameterValue = Convert.ToInt32(IxnelixID.SoftTerrain).ToString("000");
                                                                break;
                                                        }

                                                        // Written only inside the site ID check, so a
                                                        // parameter without a supplied value and without
                                                        // that name gets no Set call at all.
                                                        LANDDocument.FamilyManager.Set(FamilyParamFormString, strParameterValue);
                                                    }
                                                    // Ends the scan for this parameter after the first
                                                    // match even when nothing was written.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //second, go through once more for just the formulas
                    for (int iParamToSetIndex = 0; iParamToSetIndex < NewFamilyParameterList.Count; iParamToSetIndex++)
                    {
                        // Second pass: ticks once per parameter, and for each one finds its
                        // matching wrapper again with the same id-or-name and storage rules as the
                        // first pass, this time only acting on parameters that carry a formula.
                        ProgBar.UpdateProgressBar(1);
                        FamilyParamFormString = NewFamilyParameterList[iParamToSetIndex];

                        if (FamilyParamFormString != null)
                        {
                            for (int iParamFromListIndex = 0; iParamFromListIndex < _FamilyTypeList[iIndex].FamilyParameterList.Count; iParamFromListIndex++)
                            {
                                FormParamWrapper = _FamilyTypeList[iIndex].FamilyParameterList[iParamFromListIndex];
                                if (FormParamWrapper != null)
                                {
                                    if ((FormParamWrapper.FamilyParameter != null && FormParamWrapper.FamilyParameter.Id.IntegerValue != -1 && FormParamWrapper.FamilyParameter.Id == FamilyParamFormString.Id) ||
                                        string.Compare(FormParamWrapper.ParameterName, FamilyParamFormString.Definition.Name, true) == 0)
                                    {
                                        if (FormParamWrapper.StorageType == FamilyParamFormString.StorageType)
                                        {
                                            FormulaString = FamilyParamFormString.Formula;
                                            // A non-empty formula on the family parameter is what
                                            // selects a parameter for this pass.
                                            if (FormulaString != null && FormulaString != string.Empty)
                                            {
                                                if (_FamilyTypeList[iIndex].HasValue(iParamFromListIndex))
                                                {
                                                    // Applies the parameter's own current formula back
                                                    // to it, and only when the container has a value for
                                                    // that entry; without a value the formula is not
                                                    // touched.
                                                    LANDDocument.FamilyManager.SetFormula(FamilyParamFormString, FormulaString);
                                                }
                                                // Removes the wrapper from the caller's container
                                                // list and the parameter from
                                                // NewFamilyParameterList, so formula parameters are
                                                // handled once only: later types see neither entry
                                                // in either pass, and the caller's container list is
                                                // changed after the call.
                                                _FamilyTypeList[iIndex].FamilyParameterList.RemoveAt(iParamFromListIndex);
                                                NewFamilyParameterList.RemoveAt(iParamToSetIndex);
                                                // Steps the index back because RemoveAt shifts the
                                                // next parameter into this slot; with [A, B, C] and
                                                // B removed at index 1, the index returns to 1 and C
                                                // is checked next.
                                                iParamToSetIndex--;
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
            // Fills the bar and pauses 300 ms so the completed bar is visible before the form
            // closes.
            ProgBar.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            ProgBar.Close();

            // Ends and commits the transaction SetupFamilyDocument began, so parameter additions,
            // new types and all values are committed together in one step.
            TransactionContainer.EndTransaction();
            TransactionContainer.Commit();

            // The caller receives the edited family document, which may be the active document, an
            // already open one, one opened from disk, or a new unsaved family.
            _FamilyDocument = LANDDocument;
            // The error box is shown only after the commit, so values set before the failing
            // element id assignment are kept.
            if (obsoleteAPI)
                RevitMessageBox.Show(EPShared.LocalRM.GetString("GetNewRevitVersionMessage"),
                    EPShared.LocalRM.GetString("Error"),
                    MessageBoxIcon.Error);

            return true;
        }

        //!  Removes Family types in the Document
        /*!   
          This function will remove Family types in the Document if it's not found in the list provided.
          \param DocFamilyTypeList - The list of all current family types
          \param _FamilyTypeList - list of types to compare against
          \return List of family types to delete
        */
        public static List<FamilyType> RemoveTypesFromDocument(FamilyTypeSet DocFamilyTypeList, List<FamilyTypeContainer> _FamilyTypeList)
        {
            // Collects the document's types whose names have no exact, case-sensitive match among
            // the container type names; nothing is deleted here, the caller gets the list.
            List<FamilyType> RemoveList = new List<FamilyType>();

            foreach (FamilyType TypeToCheck in DocFamilyTypeList)
            {
                bool bFound = false;
                foreach (FamilyTypeContainer FTypeContainerCompare in _FamilyTypeList)
                {
                    // Unlike FindTypeNames, this comparison is case-sensitive, so a document type
                    // "Curb A" is listed for removal when the container names it "curb a".
                    if (string.Compare(FTypeContainerCompare.FamilyTypeWrapper.FamilyTypeName, TypeToCheck.Name, false) == 0)
                    {
                        bFound = true;
                        break;
                    }
                }

                if (bFound == false)
                {
                    RemoveList.Add(TypeToCheck);
                }
            }
            
            return RemoveList;
        }

        //!  Finds a Type by name in a given list.
        /*!   
          This function will search the current family type set for the type name and return the type.
          \param _CurFamilyTypeList - The family type to be checked
          \param _strTypeName - The string representing the family type name
          \param _SelectedType - The FamilyType selected in the list
          \return true if a valid type was found, false if not
        */
        public static bool FindTypeNames(
            FamilyTypeSet _CurFamilyTypeList,
            string _strTypeName,
            ref FamilyType _SelectedType)
        {
            // Returns the first type whose name matches ignoring case; on false _SelectedType is
            // left as the caller passed it.
            foreach (FamilyType CurrentFamilyType in _CurFamilyTypeList)
            {
                if (string.Compare(CurrentFamilyType.Name, _strTypeName, true) == 0)
                {
                    _SelectedType = CurrentFamilyType;
                    return true;
                }
            }
            return false;
        }

        //!  Setup the Family document before begining to work on it.
        /*!   
          This function will setup the Family document for working. It will determine if the
          intended Family document exists, if not create a new Family document and save
          it as the specified filename. Finally it checks how many parameters need to be added
          based on the type of Family.
          \param _ActiveDocument - The active site document
          \param _strNewFilename - the filename for the Family parameter
          \param _Type - the type of Family being worked on
          \param _bIsActiveDocument - Is the Family the Active site document
          \param _bIsDocumentOpen - is the Family already open
          \param _CurDocument - the Family document
          \param _TransactionContainer - the current transaction
          \param _NewFamilyParameterList - the list of new Family parameter to add
          \return true if the setup works, false otherwise
        */
        private static bool SetupFamilyDocument(
            Document _ActiveDocument,
            string _strNewFilename,
            IxnelixID _Type,
            ref bool _bIsActiveDocument,
            ref bool _bIsDocumentOpen,
            ref Document _CurDocument,
            ref TransactionContainer _TransactionContainer,
            ref List<FamilyParameter> _NewFamilyParameterList)
        {
            // The family document is resolved in this order: the active document itself when the
            // paths match, then a file already open or opened from disk, then a new family from a
            // template.
            _CurDocument = _ActiveDocument;
            //figure out what type of file this is, transaction name, and build parameter list

            if (RevitUtility.CompareFileNames(_ActiveDocument.PathName, _strNewFilename) == 0)
                _bIsActiveDocument = true;
            else if (File.Exists(_strNewFilename))
            {
                // IsDocumentOpen returns whether the file is already open and, if so, sets
                // _CurDocument to that open document; otherwise the file is opened from disk.
                _bIsDocumentOpen = ManagePlants.IsDocumentOpen(_ActiveDocument.Application, _strNewFilename, ref _CurDocument);
                if (_bIsDocumentOpen == false)
                    _CurDocument = _ActiveDocument.Application.OpenDocumentFile(_strNewFilename);
            }
            else
            {
                string strFolderName = string.Empty;
                string strFilename;
                string strFamilyType = string.Empty;
                // Only the out file name is used below; the folder name is always empty, and for
                // plant mix, patio walk and steps the file name is empty too.
                strFamilyType = GetFolderFileName(_Type, strFamilyType, out strFolderName, out strFilename);

                //find the template file for the dcoument type and create a new Family document based on the current
                // unit setting of the document.
                string strTemplateFileName = string.Empty;
                // When the category's sample template is not found, FindSiteTemplateFileName is
                // asked with warnings on, which can show messages and a file dialog to the user.
                if (RevitUtility.GetFullFamilyFilenameIfExist(strFolderName, strFilename, ref strTemplateFileName) == false)
                {
                    //We cannot find the template file based on the old method of tracking template files
                    // so now we will use the new method to try to find the right template file name
                    if (FindSiteTemplateFileName(_CurDocument, ref strTemplateFileName, true) == false)
                    {
                        // Fails before any transaction container exists, so the caller's
                        // TransactionContainer stays null.
                        return false;
                    }
                }
                // The new family document is unsaved; _strNewFilename is not used to name or save
                // it here.
                _CurDocument = _ActiveDocument.Application.NewFamilyDocument(strTemplateFileName);
            }

            // The transaction belongs to whichever document was resolved above and is left begun
            // for CreateNewFamilyDocument to end and commit.
            _TransactionContainer = new TransactionContainer(_CurDocument);

            List<FamilyParameterTypeWrapper> ParamList = new List<FamilyParameterTypeWrapper>();
            string strTranName = string.Empty;
            // Chooses the parameter list and transaction name by category; an unlisted category
            // leaves the list empty and starts no named transaction, yet BeginTransaction below is
            // still called.
            switch (_Type)
            {
                case IxnelixID.PlantMix:
                    ParamList = ManagePlants.PlantMixParamenterList();

                    _TransactionContainer.Start(EPShared.LocalRM.GetString("CreatePlantMixFamilyTransaction"));
                    break;
                case IxnelixID.PatioWalk:
                    ParamList = ManagePlants.PatioWalkParamenterList();

                    _TransactionContainer.Start(EPShared.LocalRM.GetString("CreatePatioWalkFamilyTransaction"));
                    break;
                case IxnelixID.Street:
                    ParamList = StreetParamenterList();
                    // The transaction name is built from three localized pieces around the
                    // category's manager string.
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("StreetTypeManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.Curb:
                    ParamList = CurbParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("CurbTypeManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.Sidewalk:
                    ParamList = SideWalkParamterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("SidewalkTypeManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.RetainingWall:
                    ParamList = RetainingWallParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("RetainingWallManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.Steps:
                    ParamList = StepsParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("StepsManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.ParkingLot:
                    ParamList = ParkingLotParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("ParkingLotManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.SoftTerrain:
                    ParamList = SoftTerrainParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("SoftTerrainManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                default:
                    break;
            }

            // Begins the transaction after Start; parameter additions below happen inside it and
            // it is not closed in this method.
            _TransactionContainer.BeginTransaction();

            //now setup the parameters only for the ones that need to be added.
            BuiltInParameterGroup Parameterbip = BuiltInParameterGroup.INVALID;
            ProgressBarForm ProgBar = new ProgressBarForm();
            ProgBar.MinValue = 0;
            ProgBar.MaxValue = ParamList.Count;
            if (ParamList.Count <= 0)
                ProgBar.MaxValue = 30;
            ProgBar.Message = EPShared.LocalRM.GetString("ProgressbarSettingParametersMessage");
            ProgBar.ShowForm();
            ProgBar.Refresh();
            // For each entry except the type name: reuse the family's parameter if it exists
            // (built-in id first, then name), otherwise add it, so running this against an
            // existing family adds only what is missing.
            for (int i = 0; i < ParamList.Count; i++)
            {
                //Let's not add this parameter, this parameter gets add with the type.
                if (string.Compare(ParamList[i].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) != 0)
                {
                    // Found or added, exactly one FamilyParameter is appended per non-type-name
                    // entry, keeping NewFamilyParameterList aligned with the definition list minus
                    // that entry.
                    FamilyParameter CurPara = null;
                    if (ParamList[i].BuiltInParameter != BuiltInParameter.INVALID)
                        CurPara = _CurDocument.FamilyManager.get_Parameter(ParamList[i].BuiltInParameter);
                    if (CurPara == null)
                        CurPara = _CurDocument.FamilyManager.get_Parameter(ParamList[i].ParameterName);
                    if (CurPara != null)
                    {
                        _NewFamilyParameterList.Add(CurPara);
                    }
                    else
                    {
                        // Number, Integer and Length go to PG_GEOMETRY and Text, FamilyType and
                        // Currency to PG_TEXT; other types leave Parameterbip unchanged, so they
                        // take the group of the previous added parameter, or INVALID if none came
                        // before.
                        if (ParamList[i].ParameterType == ParameterType.Number || ParamList[i].ParameterType == ParameterType.Integer || ParamList[i].ParameterType == ParameterType.Length)
                        {
                            Parameterbip = BuiltInParameterGroup.PG_GEOMETRY;
                        }
                        else if (ParamList[i].ParameterType == ParameterType.Text || ParamList[i].ParameterType == ParameterType.FamilyType || ParamList[i].ParameterType == ParameterType.Currency)
                        {
                            Parameterbip = BuiltInParameterGroup.PG_TEXT;
                        }
                        // Parameters named as the unique ID or region name are added as instance
                        // parameters (last argument true); every other new parameter is added as a
                        // type parameter.
                        if (string.Compare(ParamList[i].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) == 0
                            || string.Compare(ParamList[i].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) == 0)
                        {
                            //always need to be an instance parameter
                            _NewFamilyParameterList.Add(_CurDocument.FamilyManager.AddParameter(ParamList[i].ParameterName, Parameterbip, ParamList[i].ParameterType, true));
                        }
                        else
                            _NewFamilyParameterList.Add(_CurDocument.FamilyManager.AddParameter(ParamList[i].ParameterName, Parameterbip, ParamList[i].ParameterType, false));
                    }
                    // Ticks only for entries actually processed, so the type-name entry does not
                    // advance the bar.
                    ProgBar.UpdateProgressBar(1);
                }
            }

            ProgBar.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            ProgBar.Close();
            // Reports success once the parameter list is populated; the transaction is still open
            // here.
            return true;
        }

        //! Gets the folder and file name string based on the family type
        /*!
        This function gets the folder and file name string based on the family type
        and returns the family type as a string.
        \param _Type - The ixnelix family type to get information about
        \param out strFolderName - The string representing the folder name
        \param out strFileName - The string representing the file name
        \returns The string of the ixnelix ID family type
        */
        private static string GetFolderFileName(IxnelixID _Type, string strCurrentFamilyType, out string strFolderName, out string strFileName)
        {
            // Every listed case overwrites the incoming family type string with the three-digit
            // category code, e.g. enum value 3 gives "003"; the default case returns the incoming
            // string and leaves both out strings empty.
            strFolderName = string.Empty;
            strFileName = string.Empty;
            switch (_Type)
            {
                case IxnelixID.PlantMix:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.PlantMix).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = string.Empty;
                    break;
                case IxnelixID.PatioWalk:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.PatioWalk).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = string.Empty;
                    break;
                case IxnelixID.Street:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.Street).ToString("000");
                    strFolderName = string.Empty;
                    // Only the file name is set; with an empty folder the lookup in
                    // GetFullFamilyFilenameIfExist must resolve it from the name alone.
                    strFileName = "Sample Street.rft";
                    break;
                case IxnelixID.Curb:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.Curb).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = "Sample Curb.rft";
                    break;
                case IxnelixID.Sidewalk:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.Sidewalk).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = "Sample Sidewalk.rft";
                    break;
                case IxnelixID.RetainingWall:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.RetainingWall).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = "Sample Retaining Wall.rft";
                    break;
                case IxnelixID.Steps:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.Steps).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = string.Empty;
                    break;
                case IxnelixID.ParkingLot:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.ParkingLot).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = "Sample Parking Lot.rft";
                    break;
                case IxnelixID.SoftTerrain:
                    strCurrentFamilyType = Convert.ToInt32(IxnelixID.SoftTerrain).ToString("000");
                    strFolderName = string.Empty;
                    strFileName = "Sample Soft Terrain.rft";
                    break;
                default:
                    break;
            }
            return strCurrentFamilyType;
        }

        //!  Setup for Feature function
        /*!   
          This function will setup the document for working. It will determine if the
          intended document exists, if not create a new document and save
          it as the specified filename. Finally it checks how many parameters need to be added
          based on the type of plant.
          \param _ActiveDocument - The active site document
          \param _strNewFilename - the filename for the document to save into
          \param _Type - the type of plant being worked on
          \param _CurrFamily - the Ixnelix family
          \param _bIsActiveDocument - is the document the active site doucment
          \param _bDocumentIsOpen - flag to be set if the document is already open
          \param _CurDocument - the Ixnelix Family document
          \param _TransactionContainer - the current transaction
          \param _NewFamilyParameterList - the new list of Family parameters to be added.
          \return true if the setup is successful, false otherwise
        */
        private static bool SetupFamilyDocument(
            Document _ActiveDocument,
            string _strNewFilename,
            IxnelixID _Type,
            Family _CurrFamily,
            ref bool _bIsActiveDocument,
            ref bool _bIsDocumentOpen,
            ref Document _CurDocument,
            ref TransactionContainer _TransactionContainer,
            ref List<FamilyParameter> _NewFamilyParameterList)
        {
            // Same flow as the other overload, with one extra first step: when a family is given
            // it is deleted from the active document in its own committed transaction before the
            // family document is resolved.
            _CurDocument = _ActiveDocument;
            //load up the family and delete it

            if (_CurrFamily != null)
            {
                // This transaction is separate from the one returned to the caller and is fully
                // ended and committed before anything else happens.
                TransactionContainer DelTransactionContainer = new TransactionContainer(_ActiveDocument);
                DelTransactionContainer.Start(EPShared.LocalRM.GetString("UpdatingFamilyTransaction"));
                DelTransactionContainer.BeginTransaction();
                // Deletion is committed even if the setup below later returns false because no
                // template was found.
                _ActiveDocument.Delete(_CurrFamily.Id);
                DelTransactionContainer.EndTransaction();
                DelTransactionContainer.Commit();
            }

            //figure out what type of file this is and build parameter list

            if (RevitUtility.CompareFileNames(_ActiveDocument.PathName, _strNewFilename) == 0)
                _bIsActiveDocument = true;
            else if (File.Exists(_strNewFilename))
            {
                // Sets _CurDocument to the already open document when there is one; otherwise the
                // file is opened from disk on the next line.
                _bIsDocumentOpen = ManagePlants.IsDocumentOpen(_ActiveDocument.Application, _strNewFilename, ref _CurDocument);
                if (_bIsDocumentOpen == false)
                    _CurDocument = _ActiveDocument.Application.OpenDocumentFile(_strNewFilename);
            }
            else
            {
                string strFolderName = string.Empty;
                string strFilename;
                string strFamilyType = string.Empty;
                // Same lookup as the other overload: the folder is always empty and some
                // categories have no sample template file name.
                strFamilyType = GetFolderFileName(_Type, strFamilyType, out strFolderName, out strFilename);

                //find the template file for the dcoument type and create a new document based on the current
                // unit setting of the document.
                string strTemplateFileName = string.Empty;
                // Falls back to FindSiteTemplateFileName with warnings on, which may prompt the
                // user for a template file.
                if (RevitUtility.GetFullFamilyFilenameIfExist(strFolderName, strFilename, ref strTemplateFileName) == false)
                {
                    //We cannot find the template file based on the old method of tracking template files
                    // so now we will use the new method to try to find the right template file name
                    if (FindSiteTemplateFileName(_CurDocument, ref strTemplateFileName, true) == false)
                    {
                        // Fails before a transaction container is created for the family document,
                        // though the delete above has already been committed.
                        return false;
                    }
                }
                _CurDocument = _ActiveDocument.Application.NewFamilyDocument(strTemplateFileName);
            }

            // The returned transaction container works on the family document, not on the active
            // document used for the deletion.
            _TransactionContainer = new TransactionContainer(_CurDocument);

            List<FamilyParameterTypeWrapper> ParamList = new List<FamilyParameterTypeWrapper>();
            string strTranName = string.Empty;
            // Category selection is identical to the other overload; an unlisted category leaves
            // an empty list and no named transaction start.
            switch (_Type)
            {
                case IxnelixID.PlantMix:
                    ParamList = ManagePlants.PlantMixParamenterList();

                    _TransactionContainer.Start(EPShared.LocalRM.GetString("CreatePlantMixFamilyTransaction"));
                    break;
                case IxnelixID.PatioWalk:
                    ParamList = ManagePlants.PatioWalkParamenterList();

                    _TransactionContainer.Start(EPShared.LocalRM.GetString("CreatePatioWalkFamilyTransaction"));
                    break;
                case IxnelixID.Street:
                    ParamList = StreetParamenterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("StreetTypeManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.Curb:
                    ParamList = CurbParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("CurbTypeManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.Sidewalk:
                    ParamList = SideWalkParamterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("SidewalkTypeManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.RetainingWall:
                    ParamList = RetainingWallParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("RetainingWallManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.Steps:
                    ParamList = StepsParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("StepsManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.ParkingLot:
                    ParamList = ParkingLotParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("ParkingLotManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                case IxnelixID.SoftTerrain:
                    ParamList = SoftTerrainParameterList();
                    strTranName = EPShared.LocalRM.GetString("Create_") + EPShared.LocalRM.GetString("SoftTerrainManagerString") + EPShared.LocalRM.GetString("_Family_");
                    _TransactionContainer.Start(strTranName);
                    break;
                default:
                    break;
            }

            // Left begun for the caller to end and commit, as in the other overload.
            _TransactionContainer.BeginTransaction();

            //now setup the parameters only for the ones that need to be added.
            //  Since the Family already exist, not all parameters will be added, then set them to the new parameter.
            BuiltInParameterGroup Parameterbip = BuiltInParameterGroup.INVALID;
            ProgressBarForm ProgBar = new ProgressBarForm();
            ProgBar.MinValue = 0;
            ProgBar.MaxValue = ParamList.Count;
            if (ParamList.Count <= 0)
                ProgBar.MaxValue = 30;
            ProgBar.Message = EPShared.LocalRM.GetString("ProgressbarSettingParametersMessage");
            ProgBar.ShowForm();
            ProgBar.Refresh();
            // Same add-or-reuse loop as the other overload: built-in id lookup, then name lookup,
            // then AddParameter, skipping the type-name entry.
            for (int i = 0; i < ParamList.Count; i++)
            {
                //Let's not add this parameter, this parameter gets add with the type.
                if (string.Compare(ParamList[i].ParameterName, RevitParameters.TypeNamePlantFamilyType, true) != 0)
                {
                    FamilyParameter CurPara = null;
                    if (ParamList[i].BuiltInParameter != BuiltInParameter.INVALID)
                        CurPara = _CurDocument.FamilyManager.get_Parameter(ParamList[i].BuiltInParameter);
                    if (CurPara == null)
                        CurPara = _CurDocument.FamilyManager.get_Parameter(ParamList[i].ParameterName);
                    if (CurPara != null)
                    {
                            _NewFamilyParameterList.Add(CurPara);
                    }
                    else
                    {
                        // Grouping follows the same rules, with Slope, Angle and YesNo inheriting
                        // the previous group.
                        if (ParamList[i].ParameterType == ParameterType.Number || ParamList[i].ParameterType == ParameterType.Integer || ParamList[i].ParameterType == ParameterType.Length)
                        {
                            Parameterbip = BuiltInParameterGroup.PG_GEOMETRY;
                        }
                        else if (ParamList[i].ParameterType == ParameterType.Text || ParamList[i].ParameterType == ParameterType.FamilyType || ParamList[i].ParameterType == ParameterType.Currency)
                        {
                            Parameterbip = BuiltInParameterGroup.PG_TEXT;
                        }
                        if (string.Compare(ParamList[i].ParameterName, RevitParameters.UniqueIDGenericModelFamilyParameter, true) == 0
                            || string.Compare(ParamList[i].ParameterName, RevitParameters.RegionNameGenericModelFamilyParameter, true) == 0)
                        {
                            // Unique ID and region name are added as instance parameters; all
                            // others are added as type parameters.
                            _NewFamilyParameterList.Add(_CurDocument.FamilyManager.AddParameter(ParamList[i].ParameterName, Parameterbip, ParamList[i].ParameterType, true));
                        }
                        else
                            _NewFamilyParameterList.Add(_CurDocument.FamilyManager.AddParameter(ParamList[i].ParameterName, Parameterbip, ParamList[i].ParameterType, false));
                    }
                    ProgBar.UpdateProgressBar(1);
                }
            }

            ProgBar.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            ProgBar.Close();
            // Returns with the family document's transaction still open.
            return true;
        }

        //!  Gets a unique type name
        /*!   
          This function will serach the Family to see if the type name is already in the list,
          if so it will keep finding a new name.
          \param _CurFamilyTypeSet - The family types in the current Family
          \param _strQueryTypeName - The string representing the Family type name.
          \return a unique Family type name
        */
        private static string GetUniqueTypeName(FamilyTypeSet _CurFamilyTypeSet, string _strQueryTypeName)
        {
            // Recursive: if the name is taken (ignoring case), a trailing space-and-number is
            // incremented or " 1" is appended, and the new name is checked again until no type
            // matches. "Curb" taken gives "Curb 1"; if that is taken, "Curb 2"; "Curb 9" gives
            // "Curb 10".
            foreach (FamilyType CurrentFamilyType in _CurFamilyTypeSet)
            {
                if (string.Compare(CurrentFamilyType.Name, _strQueryTypeName, true) == 0)
                {
                    //found a dulicate, now
                    //lets find if there is a space and a number
                    string strCurName = string.Empty,
                        strCurNumber = string.Empty;
                    // Only text after the last space counts as the numeric suffix.
                    int iLastSpace = _strQueryTypeName.LastIndexOf(" ");

                    // A space at index 0 or as the final character is ignored, so " 5" and "Curb "
                    // get " 1" appended to the whole name.
                    if (iLastSpace > 0 && iLastSpace < _strQueryTypeName.Length - 1)
                    {
                        strCurName = _strQueryTypeName.Substring(0, iLastSpace);
                        int iIndexAfterSpace = iLastSpace + 1;
                        while (iIndexAfterSpace < _strQueryTypeName.Length)
                        {
                            // Every character after the space must be a digit; "Curb 2b" has no
                            // usable number and becomes "Curb 2b 1".
                            if (char.IsDigit(_strQueryTypeName[iIndexAfterSpace]))
                            {
                                strCurNumber += _strQueryTypeName[iIndexAfterSpace].ToString();
                            }
                            else
                            {
                                strCurNumber = string.Empty;
                                break;
                            }
                            iIndexAfterSpace++;
                        }
                    }

                    //If not found, we need to make sure we add a space, otherwise we add one to the current number.
                    if (strCurNumber == string.Empty)
                    {
                        // Without a numeric suffix the whole original name is kept and " 1" is
                        // appended.
                        strCurName = _strQueryTypeName;
                        strCurNumber = "1";
                    }
                    else
                    {
                        // Convert.ToInt32 throws OverflowException for a suffix above
                        // int.MaxValue, such as "Curb 99999999999".
                        strCurNumber = Convert.ToString(Convert.ToInt32(strCurNumber) + 1);
                    }

                    // Recurses with the new name; recursion ends at the first name no type in the
                    // set uses.
                    return GetUniqueTypeName(_CurFamilyTypeSet, strCurName + " " + strCurNumber);
                }
            }
            return _strQueryTypeName;
        }

        //!  Finds if the type name is duplicated
        /*!   
          This function will serach the Family to see if the type name is already in the list,
          if so it will keep finding a new name.
          \param _CurFamilyTypeSet - The family types in the current Family
          \param _strQueryTypeName - The string representing the Family type name.
          \return true if there is a duplicate name, false if not.
        */
        private static bool IsTypeNameDuplicate(FamilyTypeSet _CurFamilyTypeSet, string _strQueryTypeName)
        {
            // True when any type name equals the query ignoring case, the same comparison
            // FindTypeNames and GetUniqueTypeName use.
            foreach (FamilyType CurrentFamilyType in _CurFamilyTypeSet)
            {
                if (string.Compare(CurrentFamilyType.Name, _strQueryTypeName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        //!  Finds the site template RFT file name
        /*!   
          This function will attempt to find the RFT Site file name based on the current
          unit type in the Document's settings.
          \param _Document - The Document to search for the site template.
          \param _strTemplateFileName - The template filename that was found, or set
          by the user.
          \param _bIssueWarning - if we should give a warning if we don't find the file.
          \return true if we find the site template RFT
        */
        public static bool FindSiteTemplateFileName(Document _Document, ref string _strTemplateFileName, bool _bIssueWarning)
        {
            // Search order: a saved setting that points to an existing file, then Revit library
            // folders, then the Revit ini file, then (with warnings on) a file dialog; whatever is
            // found after the setting check is saved back under this key, so later calls take the
            // first branch.
            bool bFoundSiteTemplateFile = false;
            string sFamilyTemplateFilenameKey = "SiteTemplateFileName";
            // Check  for an eple ini file setting to the site template exist. If it does not exist, then
            // continue to find the site template.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(sFamilyTemplateFilenameKey, ref _strTemplateFileName) == false ||
                File.Exists(_strTemplateFileName) == false)
            {
                // A null document skips the library search and goes straight to the ini file.
                if (_Document != null)
                {
                    string strRFTFilename = string.Empty;
                    string strIxneLixFolder = string.Empty;

                    //if document units are in Feet - check the current document's Library and look for
                    // the Imperial SITE RFT file.

                    //if the document's units are in Metric - check the current document's library and look for
                    // the Metric SITE RFT file.

                    IDictionary<string, string> Paths = _Document.Application.GetLibraryPaths();
                    // Only the dictionary values, the library folder paths, are searched; an empty
                    // or null dictionary skips to the ini file.
                    if (Paths != null && Paths.Count > 0)
                    {
                        DirectoryInfo InfoLibraryContains = null;
                        DirectoryInfo di = null;
                        foreach (string CurPaths in Paths.Values)
                        {
                            InfoLibraryContains = new DirectoryInfo(CurPaths);

                            di = null;
                            // The search root is the grandparent of each library folder, e.g.
                            // C:\A\B\Lib gives C:\A; a folder with no grandparent is skipped.
                            if (InfoLibraryContains.Parent != null)
                                di = InfoLibraryContains.Parent.Parent;
                            if (di != null)
                            {

                                // The template file and folder names are chosen from the
                                // document's display units on the first library path only, because
                                // later iterations find them already non-empty; other unit systems
                                // leave both empty.
                                if (_Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                                {
                                    if (strRFTFilename == string.Empty)
                                    {
                                        strRFTFilename = ApplicationUtility.GetString("SiteImperialTemplate") + ".rft";
                                    }
                                    if (strIxneLixFolder == string.Empty)
                                    {
                                        strIxneLixFolder = ApplicationUtility.GetString("ENU-ImperialTemplateFolderName");
                                    }
                                }
                                else if (_Document.DisplayUnitSystem == DisplayUnit.METRIC)
                                {
                                    if (strRFTFilename == string.Empty)
                                    {
                                        strRFTFilename = ApplicationUtility.GetString("SiteMetricTemplate") + ".rft";
                                    }
                                    if (strIxneLixFolder == string.Empty)
                                    {
                                        strIxneLixFolder = ApplicationUtility.GetString("ENU-MetricTemplateFolderName");
                                    }
                                }

                                if (di.Exists)
                                {
                                    FileInfo[] fiArray = null;
                                    //if we find the directory, then build the string.
                                    try
                                    {
                                        // Searches every subfolder named after the template
                                        // folder, at any depth, then every file with the template
                                        // name below it; the first existing file wins and ends
                                        // both loops.
                                        DirectoryInfo[] arrDirs = di.GetDirectories(strIxneLixFolder, SearchOption.AllDirectories);
                                        foreach (DirectoryInfo diInLand in arrDirs)
                                        {
                                            fiArray = diInLand.GetFiles(strRFTFilename, SearchOption.AllDirectories);
                                            foreach (FileInfo fi in fiArray)
                                            {
                                                if (fi.Exists)
                                                {
                                                    _strTemplateFileName = fi.FullName;
                                                    bFoundSiteTemplateFile = true;
                                                    break;
                                                }
                                            }
                                            if (bFoundSiteTemplateFile)
                                                break;
                                        }
                                    }
                                    catch (UnauthorizedAccessException)
                                    {
                                        // A folder that cannot be read or disappears during the
                                        // search only abandons this library path; the next one is
                                        // tried.
                                        continue;
                                    }
                                    catch (DirectoryNotFoundException)
                                    {
                                        continue;
                                    }
                                }
                            }
                            // Stops the library loop as soon as a template has been found.
                            if (bFoundSiteTemplateFile)
                                break;
                        }                        
                    }
                }

                //if we haven't found the RFT file check the revit.ini file (if it exist) for the old locations.
                //  This is more for users that may have our old installer installed instead of the new Revit content installer.
                if (bFoundSiteTemplateFile == false)
                {
                    string strLineFromFile = string.Empty;
                    string strNextLine = string.Empty;
                    int iIndexofEquals = -1;

                    // Without an ini file the method returns false here, after an optional
                    // warning, so the file dialog further down is never shown in that case.
                    if (File.Exists(ApplicationUtility.RevitIniFilename) == false)
                    {
                        if (_bIssueWarning)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("RevitINIFileMissingMessage"),
                                EPShared.LocalRM.GetString("Warning"),
                                MessageBoxIcon.Warning);
                        }
                        return false;
                    }

                    // Opened read-only but with FileShare.ReadWrite, so reading does not fail when
                    // another process has the file open for writing; it is read as ASCII.
                    Stream fileStream = new FileStream(ApplicationUtility.RevitIniFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader reader = new StreamReader(fileStream, Encoding.ASCII);
                    //First checking for the the user folder defined by our old installer
                    while ((strLineFromFile = reader.ReadLine()) != null)
                    {
                        // A line containing the template path key holds a folder after its first
                        // '='; a trailing backslash is added so the file name can be appended,
                        // e.g. "X=C:\T" gives "C:\T\".
                        if (strLineFromFile.Contains(ApplicationUtility.GetString("FamilyTemplatePath")))
                        {
                            string strCurrentFolder = string.Empty;
                            iIndexofEquals = strLineFromFile.IndexOf('=');
                            // When '=' is missing or is the last character, the folder stays empty
                            // and only the bare file name is tried.
                            if (iIndexofEquals >= 0 && iIndexofEquals < strLineFromFile.Length - 1)
                            {
                                strCurrentFolder = strLineFromFile.Substring(iIndexofEquals + 1);
                                if (strCurrentFolder.EndsWith("\\") == false)
                                    strCurrentFolder += "\\";
                            }
                            // The imperial template is chosen only when the line mentions the
                            // imperial folder name; any other matching line gets the metric
                            // template.
                            if (strLineFromFile.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                            {
                                _strTemplateFileName = strCurrentFolder + ApplicationUtility.GetString("SiteImperialTemplate");
                            }
                            else
                            {
                                _strTemplateFileName = strCurrentFolder + ApplicationUtility.GetString("SiteMetricTemplate");
                            }
                            _strTemplateFileName = _strTemplateFileName + ".rft";
                            // A missing file resets the name to empty and reading continues with
                            // the next line.
                            if (File.Exists(_strTemplateFileName))
                            {
                                bFoundSiteTemplateFile = true;
                                break;
                            }
                            else
                            {
                                _strTemplateFileName = string.Empty;
                            }

                        }
                        //if nothing found yet, now looking for the new installer default area.
                        else if (string.Compare(strLineFromFile, EPShared.LocalRM.GetString("ContentInstalledName"), true) == 0)
                        {
                            // After a line equal (ignoring case) to the content-installed section
                            // name, the rest of the file is scanned for lines naming either
                            // template cab, each handled with the same '=' parsing and existence
                            // check.
                            while ((strNextLine = reader.ReadLine()) != null)
                            {
                                if (strNextLine.Contains(ApplicationUtility.GetString("ImperialTemplateCabName")) || strNextLine.Contains(ApplicationUtility.GetString("MetricTemplateCabName")))
                                {
                                    string strCurrentFolder = string.Empty;
                                    iIndexofEquals = strNextLine.IndexOf('=');
                                    if (iIndexofEquals >= 0 && iIndexofEquals < strNextLine.Length - 1)
                                    {
                                        strCurrentFolder = strNextLine.Substring(iIndexofEquals + 1);
                                        if (strCurrentFolder.EndsWith("\\") == false)
                                            strCurrentFolder += "\\";
                                    }
                                    if (strNextLine.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                                    {
                                        _strTemplateFileName = strCurrentFolder + ApplicationUtility.GetString("SiteImperialTemplate");
                                    }
                                    else
                                    {
                                        _strTemplateFileName = strCurrentFolder + ApplicationUtility.GetString("SiteMetricTemplate");
                                    }
                                    _strTemplateFileName = _strTemplateFileName + ".rft";
                                    if (File.Exists(_strTemplateFileName))
                                    {
                                        bFoundSiteTemplateFile = true;
                                        break;
                                    }
                                    else
                                    {
                                        _strTemplateFileName = string.Empty;
                                    }
                                }
                            }
                            // Ends the outer read loop after that section is scanned, whether or
                            // not a template was found in it.
                            break;
                        }
                    }
                    // Closing the reader also closes the underlying file stream.
                    reader.Close();
                }

                // if at this point we still can't find the site template file, then show a message and prompt
                // for the folder
                if (bFoundSiteTemplateFile == false)
                {
                    // With warnings on, the user is told and offered a file dialog; any result
                    // other than Cancel is accepted as the template path and then saved to the
                    // setting, while Cancel, or warnings off, returns false without saving.
                    if (_bIssueWarning)
                    {
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoSiteRFTMessage"),
                            EPShared.LocalRM.GetString("Warning"),
                            MessageBoxIcon.Warning);
                        using (OpenFileDialog fd = new OpenFileDialog())
                        {
                            fd.Title = EPShared.LocalRM.GetString("TemplateNotLoadedErrorMessage");
                            fd.RestoreDirectory = true;
                            fd.Filter = ApplicationUtility.GetString("TemplateFilePickerFilter");
                            DialogResult OFDResult = fd.ShowDialog();
                            if (OFDResult != DialogResult.Cancel)
                            {
                                _strTemplateFileName = fd.FileName;
                                bFoundSiteTemplateFile = true;
                            }
                            else return false;
                        }
                    }
                    else
                        return false;
                }
                // now set the setting

                ApplicationUtility.Settings.eplSetE_SetSetting(sFamilyTemplateFilenameKey, _strTemplateFileName);
            }
            else
            {
                //in the case that the ini setting is found, set it to true so we can continue.
                bFoundSiteTemplateFile = true;
            }

            // True when the saved setting was valid or a template was found or chosen.
            return bFoundSiteTemplateFile;
        }
        #region Generic Model Functions

        /// <summary>
        /// Gets the generic model values set in the FamilyType
        /// </summary>
        /// <param name="_FamilyType"> The current Family type</param>
        /// <param name="_FamilyManager">The current Family Manager</param>
        /// <param name="_ReturnFamilyParameterSet">The list of parameters to add to this list.</param>
        public static void GetGenericModelFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager, ref List<FamilyParameterWrapper> _ReturnFamilyParameterSet)
        {
            //set the current type
            _FamilyManager.CurrentType = _FamilyType;
            //Geometry
            FamilyParameterWrapper FWrapper = null;
            // Sets the current type, then for each of the seven generic model entries looks up the
            // built-in parameter, then the parameter by name, and appends a wrapper around it; if
            // neither exists, a placeholder wrapper with an empty string value and String storage
            // is appended instead, in the same order GenericModelParamenterList defines them.
            FamilyParameter CurRevitParam = null;

            CurRevitParam = _FamilyManager.get_Parameter(BuiltInParameter.KEYNOTE_PARAM);
            if (CurRevitParam == null)
                CurRevitParam = _FamilyManager.get_Parameter(RevitParameters.KeynoteGenericFamilyParameter);
            if (CurRevitParam != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("KeynoteGenericFamilyParameter"), CurRevitParam);
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("KeynoteGenericFamilyParameter"), RevitParameters.KeynoteGenericFamilyParameter, "", StorageType.String);
            // Every entry appends exactly one wrapper, found or placeholder, so the caller's list
            // always grows by seven.
            _ReturnFamilyParameterSet.Add(FWrapper);
            //Materials & Finishes
            CurRevitParam = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
            if (CurRevitParam == null)
                CurRevitParam = _FamilyManager.get_Parameter(RevitParameters.ModelGenericFamilyParameter);
            if (CurRevitParam != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ModelGenericFamilyParameter"), CurRevitParam);
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ModelGenericFamilyParameter"), RevitParameters.ModelGenericFamilyParameter, "", StorageType.String);
            _ReturnFamilyParameterSet.Add(FWrapper);

            //Identity Data
            CurRevitParam = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER);
            if (CurRevitParam == null)
                CurRevitParam = _FamilyManager.get_Parameter(RevitParameters.ManufacturerGenericFamilyParameter);
            if (CurRevitParam != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ManufacturerGenericFamilyParameter"), CurRevitParam);
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ManufacturerGenericFamilyParameter"), RevitParameters.ManufacturerGenericFamilyParameter, "", StorageType.String);
            _ReturnFamilyParameterSet.Add(FWrapper);

            //another Identity Data
            CurRevitParam = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
            if (CurRevitParam == null)
                CurRevitParam = _FamilyManager.get_Parameter(RevitParameters.TypeCommentsGenericFamilyParameter);
            if (CurRevitParam != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeCommentsGenericFamilyParameter"), CurRevitParam);
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeCommentsGenericFamilyParameter"), RevitParameters.TypeCommentsGenericFamilyParameter, "", StorageType.String);
            _ReturnFamilyParameterSet.Add(FWrapper);

            //another Identity data
            CurRevitParam = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_URL);
            if (CurRevitParam == null)
                CurRevitParam = _FamilyManager.get_Parameter(RevitParameters.URLGenericFamilyParameter);
            if (CurRevitParam != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("URLGenericFamilyParameter"), CurRevitParam);
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("URLGenericFamilyParameter"), RevitParameters.URLGenericFamilyParameter, "", StorageType.String);
            _ReturnFamilyParameterSet.Add(FWrapper);

            //another Identity data
            CurRevitParam = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION);
            if (CurRevitParam == null)
                CurRevitParam = _FamilyManager.get_Parameter(RevitParameters.DescriptionGenericFamilyParameter);
            if (CurRevitParam != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("DescriptionGenericFamilyParameter"), CurRevitParam);
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("DescriptionGenericFamilyParameter"), RevitParameters.DescriptionGenericFamilyParameter, "", StorageType.String);
            _ReturnFamilyParameterSet.Add(FWrapper);

            //cost
            CurRevitParam = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_COST);
            if (CurRevitParam == null)
                CurRevitParam = _FamilyManager.get_Parameter(RevitParameters.CostGenericFamilyParameter);
            if (CurRevitParam != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), CurRevitParam);
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), RevitParameters.CostGenericFamilyParameter, "1.0", StorageType.Double);
            // The cost placeholder differs from the others: it is Double storage with a default of
            // "1.0" rather than an empty string.
            _ReturnFamilyParameterSet.Add(FWrapper);

        }
        #endregion

        #region Street Parameter Management Methods

        //!  Gets the parameters set for the current Street type
        /*!
          This function will retrieve the parameters stored for the current Street type, through the
          current Family manager.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
          \return a list of Family parameters stored in the white board
        */
        public static List<FamilyParameterWrapper> GetStreetFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Builds the street wrapper list for one type: each entry wraps the family parameter
            // found by name, or a placeholder with an empty value and a storage type matching the
            // builder's declared type (Integer for lanes, curb display and pavement surface,
            // Double otherwise).
            List<FamilyParameterWrapper> ReturnFamilyParameterSet = new List<FamilyParameterWrapper>();
            // Setting the current type here decides which type's values the returned wrappers
            // describe; the generic model reader sets it again to the same type.
            _FamilyManager.CurrentType = _FamilyType;

            FamilyParameterWrapper CurWrapper = null;

            // Structural Dimensions
            if (_FamilyManager.get_Parameter(RevitParameters.StreetNumberOfLanesParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetNumberOfLanesParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetNumberOfLanesParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetNumberOfLanesParameter"), RevitParameters.StreetNumberOfLanesParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetLaneWidthParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetLaneWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetLaneWidthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetLaneWidthParameter"), RevitParameters.StreetLaneWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetPavementDepthParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetPavementDepthParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetPavementDepthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetPavementDepthParameter"), RevitParameters.StreetPavementDepthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetCrossSlopeParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCrossSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetCrossSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCrossSlopeParameter"), RevitParameters.StreetCrossSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetCutSlopeParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCutSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetCutSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCutSlopeParameter"), RevitParameters.StreetCutSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetFillSlopeParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetFillSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetFillSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetFillSlopeParameter"), RevitParameters.StreetFillSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetCurbDisplayParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbDisplayParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetCurbDisplayParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbDisplayParameter"), RevitParameters.StreetCurbDisplayParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);

            
            // The six shared curb wrappers sit after curb display, the same position the street
            // builder places them.
            GetCommonCurbParameters(ref ReturnFamilyParameterSet, _FamilyType, _FamilyManager);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetBoulevardWidthParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetBoulevardWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetBoulevardWidthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetBoulevardWidthParameter"), RevitParameters.StreetBoulevardWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetPavementSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetPavementSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetPavementSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetPavementSurfaceParameter"), RevitParameters.StreetPavementSurfaceParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetBaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetBaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetBaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetBaseSurfaceParameter"), RevitParameters.StreetBaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetSubbaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetSubbaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetSubbaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetSubbaseSurfaceParameter"), RevitParameters.StreetSubbaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // The site ID is not read back; CreateNewFamilyDocument always overwrites it with the
            // category code anyway.
            if (_FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // Appends the seven generic model wrappers, giving 13 + 6 + 7 = 26 wrappers for a
            // street type.
            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref ReturnFamilyParameterSet);

            return ReturnFamilyParameterSet;
        }
        #endregion

        #region Curb Parameter Management Methods

        //!  Gets the parameters set for the current Curb type
        /*!
          This function will retrieve the parameters stored for the current Curb type, through the
          current Family manager.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
          \return a list of Family parameters stored in the white board
        */
        public static List<FamilyParameterWrapper> GetCurbFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Curb wrapper list: three curb entries, the six shared curb entries, both increments
            // and the seven generic model entries, 18 in all, each a found parameter or a
            // placeholder.
            List<FamilyParameterWrapper> ReturnFamilyParameterSet = new List<FamilyParameterWrapper>();
            _FamilyManager.CurrentType = _FamilyType;
            FamilyParameterWrapper CurWrapper = null;

            // Structural Dimensions
            if (_FamilyManager.get_Parameter(RevitParameters.CurbGutterHeightParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbGutterHeightParameter"), _FamilyManager.get_Parameter(RevitParameters.CurbGutterHeightParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbGutterHeightParameter"), RevitParameters.CurbGutterHeightParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurbBaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbBaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.CurbBaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbBaseSurfaceParameter"), RevitParameters.CurbBaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurbSubbaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbSubbaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.CurbSubbaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbSubbaseSurfaceParameter"), RevitParameters.CurbSubbaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // Shared curb wrappers follow the curb-specific ones, mirroring CurbParameterList.
            GetCommonCurbParameters(ref ReturnFamilyParameterSet, _FamilyType, _FamilyManager);

            if (_FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref ReturnFamilyParameterSet);

            return ReturnFamilyParameterSet;
        }

        //!  Gets the parameters that are set for both Street and Curb types
        /*!
          This function will retrieve the parameters stored for the current Street and Curb types, through the
          current Family manager.
          \param _ReturnParameterList - a list to set the parameters to.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
        */
        private static void GetCommonCurbParameters(ref List<FamilyParameterWrapper> ReturnFamilyParameterSet, FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Appends six wrappers, found or placeholder, to the caller's list in place;
            // _FamilyType is not used, so the caller must already have set the current type.
            FamilyParameterWrapper CurWrapper = null;
            if (_FamilyManager.get_Parameter(RevitParameters.StreetCurbHeightParameter)!= null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbHeightParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetCurbHeightParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbHeightParameter"), RevitParameters.StreetCurbHeightParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetCurbOffsetParameter)!= null)
                CurWrapper =  new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbOffsetParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetCurbOffsetParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbOffsetParameter"), RevitParameters.StreetCurbOffsetParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetCurbWidthParameter)!= null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetCurbWidthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetCurbWidthParameter"), RevitParameters.StreetCurbWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StreetGutterWidthParameter)!= null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetGutterWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.StreetGutterWidthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StreetGutterWidthParameter"), RevitParameters.StreetGutterWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // The gutter slope entry is looked up under RevitParameters.CurbGutterSlopeParameter
            // and labelled with the CurbGutterSlopeParameter resource string.
            if (_FamilyManager.get_Parameter(RevitParameters.CurbGutterSlopeParameter)!= null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbGutterSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.CurbGutterSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbGutterSlopeParameter"), RevitParameters.CurbGutterSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // The material entry is looked up under RevitParameters.CurbMaterialParameter, with
            // Integer placeholder storage.
            if (_FamilyManager.get_Parameter(RevitParameters.CurbMaterialParameter)!= null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbMaterialParameter"), _FamilyManager.get_Parameter(RevitParameters.CurbMaterialParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurbMaterialParameter"), RevitParameters.CurbMaterialParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);
        }
        #endregion

        #region Sidewalk Parameter Management Methods

        //!  Gets the parameters set for the current Sidewalk type
        /*!
          This function will retrieve the parameters stored for the current Sidewalk type, through the
          current Family manager.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
          \return a list of Family parameters stored in the white board
        */
        public static List<FamilyParameterWrapper> GetSidewalkFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Sidewalk wrapper list, 17 entries; the location line placeholder uses Double storage
            // while its builder declares it as Number.
            List<FamilyParameterWrapper> ReturnFamilyParameterSet = new List<FamilyParameterWrapper>();
            _FamilyManager.CurrentType = _FamilyType;
            FamilyParameterWrapper CurWrapper = null;

            // Structural Dimensions
            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkLocationLineParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkLocationLineParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkLocationLineParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkLocationLineParameter"), RevitParameters.SideWalkLocationLineParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkWidthParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkWidthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkWidthParameter"), RevitParameters.SideWalkWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkPavementDepthParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkPavementDepthParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkPavementDepthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkPavementDepthParameter"), RevitParameters.SideWalkPavementDepthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkPavementSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkPavementSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkPavementSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkPavementSurfaceParameter"), RevitParameters.SideWalkPavementSurfaceParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkBaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkBaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkBaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkBaseSurfaceParameter"), RevitParameters.SideWalkBaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkSubbaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkSubbaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkSubbaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkSubbaseSurfaceParameter"), RevitParameters.SideWalkSubbaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // Here the increments come before the cut and fill slopes, unlike
            // SideWalkParamterList; CreateNewFamilyDocument pairs wrappers with parameters by id
            // or name, so this order does not affect writing.
            if (_FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkCutSlopeParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkCutSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkCutSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkCutSlopeParameter"), RevitParameters.SideWalkCutSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SideWalkFillSlopeParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkFillSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.SideWalkFillSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SideWalkFillSlopeParameter"), RevitParameters.SideWalkFillSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // Generic model wrappers are appended last, as in every reader here.
            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref ReturnFamilyParameterSet);

            return ReturnFamilyParameterSet;
        }
        #endregion

        #region Retaining Wall Parameter Management Methods

        //!  Gets the parameters set for the current Retaining Wall type
        /*!
          This function will retrieve the parameters stored for the current Retaining Wall type, through the
          current Family manager.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
          \return a list of Family parameters stored in the white board
        */
        public static List<FamilyParameterWrapper> GetRetainingWallFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Retaining wall wrapper list, 17 entries; slope projection and material use Integer
            // placeholder storage, matching their YesNo and Integer builder types.
            List<FamilyParameterWrapper> ReturnFamilyParameterSet = new List<FamilyParameterWrapper>();

            _FamilyManager.CurrentType = _FamilyType;
            FamilyParameterWrapper CurWrapper = null;

            // Structural Dimensions
            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallWidthParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallWidthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallWidthParameter"), RevitParameters.RetainingWallWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallHeightParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallHeightParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallHeightParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallHeightParameter"), RevitParameters.RetainingWallHeightParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallSlopeProjectionParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallSlopeProjectionParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallSlopeProjectionParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallSlopeProjectionParameter"), RevitParameters.RetainingWallSlopeProjectionParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallMaterialParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallMaterialParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallMaterialParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallMaterialParameter"), RevitParameters.RetainingWallMaterialParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);
            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallCutSlopeParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallCutSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallCutSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallCutSlopeParameter"), RevitParameters.RetainingWallCutSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallFillSlopeParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallFillSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallFillSlopeParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallFillSlopeParameter"), RevitParameters.RetainingWallFillSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            // The increments are read before the base and subbase surfaces, a different order from
            // RetainingWallParameterList; matching is by id or name, so order does not matter when
            // values are written.
            if (_FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallBaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallBaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallBaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallBaseSurfaceParameter"), RevitParameters.RetainingWallBaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.RetainingWallSubbaseSurfaceParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallSubbaseSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.RetainingWallSubbaseSurfaceParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RetainingWallSubbaseSurfaceParameter"), RevitParameters.RetainingWallSubbaseSurfaceParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref ReturnFamilyParameterSet);

            return ReturnFamilyParameterSet;
        }
        #endregion

        #region Steps Parameter Management Methods

        //!  Gets the parameters set for the current Steps type
        /*!
          This function will retrieve the parameters stored for the current Steps type, through the
          current Family manager.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
          \return a list of Family parameters stored in the white board
        */
        public static List<FamilyParameterWrapper> GetStepsFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Steps wrapper list: height, tread, width, material (Integer placeholder), both
            // increments and the generic model entries, 13 in all.
            List<FamilyParameterWrapper> ReturnFamilyParameterSet = new List<FamilyParameterWrapper>();

            _FamilyManager.CurrentType = _FamilyType;
            FamilyParameterWrapper CurWrapper = null;
            // Structural Dimensions
            if (_FamilyManager.get_Parameter(RevitParameters.StepsHeightParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsHeightParameter"), _FamilyManager.get_Parameter(RevitParameters.StepsHeightParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsHeightParameter"), RevitParameters.StepsHeightParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StepsTreadParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsTreadParameter"), _FamilyManager.get_Parameter(RevitParameters.StepsTreadParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsTreadParameter"), RevitParameters.StepsTreadParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StepsWidthParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.StepsWidthParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsWidthParameter"), RevitParameters.StepsWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.StepsMaterialParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsMaterialParameter"), _FamilyManager.get_Parameter(RevitParameters.StepsMaterialParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("StepsMaterialParameter"), RevitParameters.StepsMaterialParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter) != null)
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter));
            else
                CurWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(CurWrapper);

            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref ReturnFamilyParameterSet);

            return ReturnFamilyParameterSet;
        }
        #endregion

        #region Parking Lot Parameter Management Methods

        //!  Gets the parameters set for the current Parking Lot type
        /*!
          This function will retrieve the parameters stored for the current Parking Lot type, through the
          current Family manager.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
          \return a list of Family parameters stored in the white board
        */
        public static List<FamilyParameterWrapper> GetParkingLotFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Parking lot wrapper list: four parking entries, linear increment and the generic
            // model entries, 12 in all; no curve increment is read, matching
            // ParkingLotParameterList.
            List<FamilyParameterWrapper> ReturnFamilyParameterSet = new List<FamilyParameterWrapper>();

            _FamilyManager.CurrentType = _FamilyType;
            FamilyParameterWrapper FWrapper = null;
            // Structural Dimensions
            if (_FamilyManager.get_Parameter(RevitParameters.ParkingLotPavementDepthParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotPavementDepthParameter"), _FamilyManager.get_Parameter(RevitParameters.ParkingLotPavementDepthParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotPavementDepthParameter"), RevitParameters.ParkingLotPavementDepthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            // The pavement surface placeholder is Integer storage, matching its Integer builder
            // type.
            if (_FamilyManager.get_Parameter(RevitParameters.ParkingLotParkingPavementSurfaceParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotParkingPavementSurfaceParameter"), _FamilyManager.get_Parameter(RevitParameters.ParkingLotParkingPavementSurfaceParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotParkingPavementSurfaceParameter"), RevitParameters.ParkingLotParkingPavementSurfaceParameter, "", StorageType.Integer);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.ParkingLotParkingBaseDepthParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotParkingBaseDepthParameter"), _FamilyManager.get_Parameter(RevitParameters.ParkingLotParkingBaseDepthParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotParkingBaseDepthParameter"), RevitParameters.ParkingLotParkingBaseDepthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.ParkingLotParkingSubBaseDepthParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotParkingSubBaseDepthParameter"), _FamilyManager.get_Parameter(RevitParameters.ParkingLotParkingSubBaseDepthParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ParkingLotParkingSubBaseDepthParameter"), RevitParameters.ParkingLotParkingSubBaseDepthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref ReturnFamilyParameterSet);

            return ReturnFamilyParameterSet;
        }
        #endregion

        #region Soft Terrain Parameter Management Methods

        //!  Gets the parameters set for the current Soft Terrain type
        /*!
          This function will retrieve the parameters stored for the current Soft Terrain type, through the
          current Family manager.
          \param _FamilyType - The current Family types
          \param _FamilyManager - The current Family Manager
          \return a list of Family parameters stored in the white board
        */
        public static List<FamilyParameterWrapper> GetSoftTerrainFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Soft terrain wrapper list: left and right offsets, cut and fill slopes, both
            // increments and the generic model entries, 13 in all, each found by name or given a
            // Double placeholder.
            List<FamilyParameterWrapper> ReturnFamilyParameterSet = new List<FamilyParameterWrapper>();

            _FamilyManager.CurrentType = _FamilyType;
            FamilyParameterWrapper FWrapper = null;
            // Structural Dimensions
            if (_FamilyManager.get_Parameter(RevitParameters.SoftTerrainLeftOffsetWidthParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainLeftOffsetWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.SoftTerrainLeftOffsetWidthParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainLeftOffsetWidthParameter"), RevitParameters.SoftTerrainLeftOffsetWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SoftTerrainRightOffsetWidthParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainRightOffsetWidthParameter"), _FamilyManager.get_Parameter(RevitParameters.SoftTerrainRightOffsetWidthParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainRightOffsetWidthParameter"), RevitParameters.SoftTerrainRightOffsetWidthParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SoftTerrainCutSlopeParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainCutSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.SoftTerrainCutSlopeParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainCutSlopeParameter"), RevitParameters.SoftTerrainCutSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SoftTerrainFillSlopeParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainFillSlopeParameter"), _FamilyManager.get_Parameter(RevitParameters.SoftTerrainFillSlopeParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SoftTerrainFillSlopeParameter"), RevitParameters.SoftTerrainFillSlopeParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.LinearIncrementParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("LinearIncrementParameter"), RevitParameters.LinearIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter) != null)
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), _FamilyManager.get_Parameter(RevitParameters.CurveIncrementParameter));
            else
                FWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CurveIncrementParameter"), RevitParameters.CurveIncrementParameter, "", StorageType.Double);
            ReturnFamilyParameterSet.Add(FWrapper);

            // Appends the generic model wrappers after the soft terrain entries, completing the
            // list returned to the caller.
            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref ReturnFamilyParameterSet);

            return ReturnFamilyParameterSet;
        }
        #endregion
    }
}
