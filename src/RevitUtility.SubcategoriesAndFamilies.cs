using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Analysis;
using DPoint = System.Drawing.Point;
using SDColor = System.Drawing.Color;
using REColor = Autodesk.Revit.DB.Color;
using SD = System.Drawing;
using DraviLix;

namespace DraviLix {
    /// <summary>
    /// This class is used for functions dealing with the Revit API.
    /// </summary>
    public partial class RevitUtility {
        #region EN/Um Specific

        #region Utility Functions

        /// <summary>Finds all of the different views that an element set is visible within</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_ElementSet">Reference to the element set</param>
        /// <returns>A list of Views</returns>
        public static List<View> FindAllViewsWithElementsVisible(Document _Document, ElementSet _ElementSet) {
            // A null or empty set returns null, not an empty list, so callers must check for null
            // before iterating.
            if (_ElementSet == null || _ElementSet.Size == 0)
                return null;

            // Every view in the document is collected once, and each element is then tested
            // against the whole list. The cost grows with the number of elements times the number
            // of views.
            FilteredElementCollector AllViews = new FilteredElementCollector(_Document);
            IList<Element> Views = AllViews.OfClass(typeof(View)).ToElements();
            List<View> ReturnViews = new List<View>();

            foreach (Element CurrentElement in _ElementSet) {
                foreach (View CurrentView in Views) {
                    // The Contains check keeps each view in the result once, even when several
                    // elements are visible in it. IsHidden is tested per element, so one visible
                    // element is enough to include the view.
                    if (!ReturnViews.Contains(CurrentView) && !CurrentElement.IsHidden(CurrentView)) {
                        // Only views with a generating level, and section views, are accepted
                        // directly. Any other non-3D view without a level is never added, even
                        // when the element is visible in it.
                        if (CurrentView.GenLevel != null || CurrentView is ViewSection) {
                            ReturnViews.Add(CurrentView);
                        }
                        else if (CurrentView is View3D) {
                            // A 3D view is accepted only when at least one of its crop box, origin
                            // or sketch plane is non-null.
                            if (CurrentView.CropBox != null || CurrentView.Origin != null || 
                                CurrentView.SketchPlane != null) {
                                ReturnViews.Add(CurrentView);
                            }
                        }
                    }
                }
            }

            return ReturnViews;
        }

        #endregion

        #region Siteworks Specific Methods

        /// <summary>Reads or creates the mass line sub-categories in the Mass Category</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_bDoesAllMassLineSubCategoriesExist">Does the mass line sub-category 
        /// already exist?</param>
        /// <returns>A list of Key-Value Pairs</returns>
        public static List<KeyValuePair<string, Category>> GetAllMassLineSubCategories(
            Document _Document, ref bool _bDoesAllMassLineSubCategoriesExist) {
            // An empty exclude string matches none of the zero-padded ids, so every sub-category
            // in the list is read or created.
            return GetAllMassLineSubCategories(_Document, ref _bDoesAllMassLineSubCategoriesExist, string.Empty);
        }

        /// <summary>Reads or creates the mass line sub-categories in the Mass Category</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_bDoesAllMassLineSubCategoriesExist">Does the mass line sub-category already exist?</param>
        /// <param name="_strExcludeCategory">ixnelix_id of the category to exclude from the list</param>
        /// <returns>A list of Key-Value Pairs</returns>
        public static List<KeyValuePair<string, Category>> GetAllMassLineSubCategories(
            Document _Document, ref bool _bDoesAllMassLineSubCategoriesExist, string _strExcludeCategory) {
            // The flag starts true and is cleared as soon as any one sub-category has to be
            // created. It is only true on return when all of the requested sub-categories already
            // existed.
            _bDoesAllMassLineSubCategoriesExist = true;
            List<KeyValuePair<string, Category>> ReturnList = 
                new List<KeyValuePair<string, Category>>();
            bool bDoesAlreadyExist = false;
            Category CurrentCategory = null;

            // Ids are compared as three-digit, zero-padded strings, ignoring case, and the list
            // keys use the same format. For example, an id value of 7 is compared and stored as
            // "007". An exclude string such as "7" without padding matches nothing, so nothing is
            // excluded.
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.SoftTerrain).ToString("000"), true) != 0) {
                // bDoesAlreadyExist is shared by every call in this method. Each call sets it
                // before returning a category, so it reflects only the latest lookup.
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, IxnelixID.SoftTerrain, 
                    ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                // A null category aborts the whole list and returns null. Sub-categories created
                // earlier in this call stay in the document.
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                // The list order is fixed: soft terrain, sidewalk, retaining wall, street, curb,
                // parking lot, feature line, point wipeout. Intersection placement is never part
                // of this list.
                ReturnList.Add(new KeyValuePair<string, Category>(((int)IxnelixID.SoftTerrain).ToString("000"), 
                    CurrentCategory));
            }
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.Sidewalk).ToString("000"), true) != 0) {
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, IxnelixID.Sidewalk, ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                ReturnList.Add(new KeyValuePair<string, Category>( ((int)IxnelixID.Sidewalk).ToString("000"), CurrentCategory));
            }
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.RetainingWall).ToString("000"), true) != 0) {
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, 
                    IxnelixID.RetainingWall, ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                ReturnList.Add(new KeyValuePair<string, Category>(((int)IxnelixID.RetainingWall).ToString("000"), 
                    CurrentCategory));
            }
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.Street).ToString("000"), true) != 0) {
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, IxnelixID.Street, ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                ReturnList.Add(new KeyValuePair<string, Category>(((int)IxnelixID.Street).ToString("000"), CurrentCategory));
            }
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.Curb).ToString("000"), true) != 0) {
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, IxnelixID.Curb, ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                ReturnList.Add(new KeyValuePair<string, Category>(((int)IxnelixID.Curb).ToString("000"), CurrentCategory));
            }
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.ParkingLot).ToString("000"), true) != 0) {
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, IxnelixID.ParkingLot, 
                    ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                ReturnList.Add(new KeyValuePair<string, Category>(((int)IxnelixID.ParkingLot).ToString("000"), 
                    CurrentCategory));
            }
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.FeatureLine).ToString("000"), true) != 0) {
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, 
                    IxnelixID.FeatureLine, ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                ReturnList.Add(new KeyValuePair<string, Category>(((int)IxnelixID.FeatureLine).ToString("000"), 
                    CurrentCategory));
            }
            if (string.Compare(_strExcludeCategory, Convert.ToInt32( IxnelixID.PointWipeout).ToString("000"), true) != 0) {
                CurrentCategory = RevitUtility.GetSiteComponentLineSubCategory(_Document, IxnelixID.PointWipeout, 
                    ref bDoesAlreadyExist);
                if (!bDoesAlreadyExist) { _bDoesAllMassLineSubCategoriesExist = false; }
                if (CurrentCategory == null) {  // User cancelled, stop process
                    return null;
                }
                ReturnList.Add(new KeyValuePair<string, Category>(((int)IxnelixID.PointWipeout).ToString("000"), 
                    CurrentCategory));
            }

            return ReturnList;
        }
        
        /// <summary>Reads or creates the specified mass line sub-category in the Mass Category</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_CurIxnelixId">The ixnelix_id of the category</param>
        /// <returns>Returns a Category</returns>
        public static Category GetSiteComponentLineSubCategory(Document _Document, IxnelixID _CurIxnelixId) {
            // Use this overload when the caller does not need to know whether the sub-category had
            // to be created.
            bool bMassLineSubCatExists = false;
            return GetSiteComponentLineSubCategory(_Document, _CurIxnelixId, ref bMassLineSubCatExists);
        }
    
        /// <summary>Reads or creates the specified mass line sub-category in the Mass Category</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_CurIxnelixId">The ixnelix_id of the category</param>
        /// <param name="_bDoesMassLineSubCategoryExist">Does the mass line sub-category already exist?</param>
        /// <returns>Returns a Category</returns>
        public static Category GetSiteComponentLineSubCategory(Document _Document, IxnelixID _CurIxnelixId, 
            ref bool _bDoesMassLineSubCategoryExist) {
            Category ReturnCategory = null;
            string strCategoryMassLineSubCatNameSetting = string.Empty;
            string strCategoryLineSubCatNameDB = string.Empty;
            string strCategoryMassLineColorSetting = string.Empty;
            string strCategoryMassLineLineWeightSetting = string.Empty;

            // Each id maps to three settings keys (name, colour, line weight) and a localized
            // default name. An id without a case leaves all four strings empty.
            switch (_CurIxnelixId) {
                case IxnelixID.SoftTerrain:
                    strCategoryMassLineSubCatNameSetting = "SoftTerrainLineSubCategoryName";
                    strCategoryLineSubCatNameDB =  EPShared.LocalRM.GetString("SWSoftTerrainLineNameString");
                    strCategoryMassLineColorSetting = "SoftTerrainLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "SoftTerrainLineSubCategoryLineWeight";
                    break;
                case IxnelixID.Sidewalk:
                    strCategoryMassLineSubCatNameSetting = "SidewalkLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWSidewalkLineNameString");
                    strCategoryMassLineColorSetting = "SidewalkLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "SidewalkLineSubCategoryLineWeight";
                    break;
                case IxnelixID.RetainingWall:
                    strCategoryMassLineSubCatNameSetting = "RetainingWallLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWRetainingWallLineNameString");
                    strCategoryMassLineColorSetting = "RetainingWallLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "RetainingWallLineSubCategoryLineWeight";
                    break;
                case IxnelixID.Street:
                    strCategoryMassLineSubCatNameSetting = "StreetLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWStreetLineNameString");
                    strCategoryMassLineColorSetting = "StreetLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "StreetLineSubCategoryLineWeight";
                    break;
                case IxnelixID.Curb:
                    strCategoryMassLineSubCatNameSetting = "CurbLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWCurbLineNameString");
                    strCategoryMassLineColorSetting = "CurbLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "CurbLineSubCategoryLineWeight";
                    break;
                case IxnelixID.ParkingLot:
                    strCategoryMassLineSubCatNameSetting = "ParkingLotLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWParkingLotLineNameString");
                    strCategoryMassLineColorSetting = "ParkingLotLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "ParkingLotLineSubCategoryLineWeight";
                    break;
                case IxnelixID.FeatureLine:
                    strCategoryMassLineSubCatNameSetting = "FeatureLineLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWFeatureLineLineNameString");
                    strCategoryMassLineColorSetting = "FeatureLineLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "FeatureLineLineSubCategoryLineWeight";
                    break;
                case IxnelixID.PointWipeout:
                    strCategoryMassLineSubCatNameSetting = "PointWipeoutLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWPointWipeoutLineNameString");
                    strCategoryMassLineColorSetting = "PointWipeoutLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "PointWipeoutLineSubCategoryLineWeight";
                    break;
                case IxnelixID.IntersectionPlacement:
                    strCategoryMassLineSubCatNameSetting = "IntersectionLineSubCategoryName";
                    strCategoryLineSubCatNameDB = EPShared.LocalRM.GetString("SWIntersectionLineNameString");
                    strCategoryMassLineColorSetting = "IntersectionLineSubCategoryColor";
                    strCategoryMassLineLineWeightSetting = "IntersectionLineSubCategoryLineWeight";
                    break;
                default:
                    break;
            }

            // The sub-categories are looked up and created under the Lines category.
            Category eMassCategory = _Document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            if (eMassCategory != null && eMassCategory.SubCategories != null && eMassCategory.SubCategories.Size > 0) {
                // The stored name wins over the localized default. The correctly spelled key is
                // tried first, then the same key with "Catergory". Only when neither is found is
                // the default name written back under the correctly spelled key. The misspelled
                // key is never written.
                if (!ApplicationUtility.Settings.eplSetE_GetSetting(strCategoryMassLineSubCatNameSetting, 
                    ref strCategoryLineSubCatNameDB) && 
                    !ApplicationUtility.Settings.eplSetE_GetSetting(
                    strCategoryMassLineSubCatNameSetting.Replace("Category", "Catergory"), 
                    ref strCategoryLineSubCatNameDB)) { // bad spelling forward compatibility
                    ApplicationUtility.Settings.eplSetE_SetSetting(strCategoryMassLineSubCatNameSetting, 
                        strCategoryLineSubCatNameDB);
                }
                // The lookup is by name only. A sub-category the user renamed in Revit is not
                // found, and a new one is created under the stored name.
                if (eMassCategory.SubCategories.Contains(strCategoryLineSubCatNameDB)) {
                    ReturnCategory = eMassCategory.SubCategories.get_Item(strCategoryLineSubCatNameDB);
                }
            }

            string strMassLineColorSetting = string.Empty;
            // Colour and weight settings are applied only when the sub-category is created. An
            // existing sub-category keeps its own graphics.
            if (ReturnCategory == null) {
                // Create new Mass Line Sub-Category
                strMassLineColorSetting = EPShared.LocalRM.GetString("RGBString") + " " +
                    EPShared.LocalRM.GetString("DefaultLineColor");
                // This flag is set on both branches, so its incoming value never survives the
                // call.
                _bDoesMassLineSubCategoryExist = false;

                // NewSubcategory changes the document, so this path needs an open transaction.
                ReturnCategory = _Document.Settings.Categories.NewSubcategory(
                    eMassCategory, strCategoryLineSubCatNameDB);
                // The default colour is the RGB prefix plus the resource default. It is stored
                // back under the correct key only when neither spelling of the setting exists.
                if (!ApplicationUtility.Settings.eplSetE_GetSetting(strCategoryMassLineColorSetting, 
                    ref strMassLineColorSetting) && 
                    !ApplicationUtility.Settings.eplSetE_GetSetting(
                    strCategoryMassLineColorSetting.Replace("Category", "Catergory"), 
                    ref strMassLineColorSetting)) { // bad spelling forward compatibility
                    ApplicationUtility.Settings.eplSetE_SetSetting(strCategoryMassLineColorSetting, 
                        strMassLineColorSetting);
                }
                
                Color FindColor = null;
                // The colour is applied only when the stored string parses. Otherwise the
                // sub-category keeps the colour Revit gives a new sub-category.
                if (RevitUtility.FindColorFromString(strMassLineColorSetting, ref FindColor) && FindColor != null) {
                    ReturnCategory.LineColor = FindColor;
                }

                // A line weight of 1 is the default when neither spelling of the weight setting
                // exists. That default is then saved.
                int nLineWeight = 1;
                if (!ApplicationUtility.Settings.eplSetE_GetSetting(strCategoryMassLineLineWeightSetting, 
                    ref nLineWeight) && 
                    !ApplicationUtility.Settings.eplSetE_GetSetting(
                    strCategoryMassLineLineWeightSetting.Replace("Category", "Catergory"), 
                    ref nLineWeight)) { // bad spelling forward compatibility
                    ApplicationUtility.Settings.eplSetE_SetSetting(strCategoryMassLineLineWeightSetting, 
                        nLineWeight);
                }

                // Only the projection line weight is set. The cut weight is left as Revit creates
                // it.
                ReturnCategory.SetLineWeight(nLineWeight, GraphicsStyleType.Projection);
            }
            else {  // Already Exists
                // For an existing sub-category, the document is treated as the source of truth.
                // Its name, colour and weight are copied into the settings, so later creations use
                // them.
                if (ReturnCategory.Name != string.Empty) {
                    ApplicationUtility.Settings.eplSetE_SetSetting(strCategoryMassLineSubCatNameSetting, 
                        ReturnCategory.Name);
                }

                // A Revit colour goes through System.Drawing.Color.FromArgb, which never produces
                // a named colour. The string written here is therefore always in the "<RGB prefix>
                // R-G-B" form.
                RevitUtility.FindStringFromColor(ReturnCategory.LineColor, ref strMassLineColorSetting);
                if (strMassLineColorSetting != string.Empty) {
                    ApplicationUtility.Settings.eplSetE_SetSetting(strCategoryMassLineColorSetting, 
                        strMassLineColorSetting);
                }

                // The projection weight can be null. In that case the stored weight setting is
                // left unchanged.
                int? nLineWeight = ReturnCategory.GetLineWeight(GraphicsStyleType.Projection);
                if (nLineWeight != null) {
                    ApplicationUtility.Settings.eplSetE_SetSetting(strCategoryMassLineLineWeightSetting, 
                        (int)nLineWeight);
                }

                _bDoesMassLineSubCategoryExist = true;
            }

            return ReturnCategory;
        }
        #endregion

        #region Misc.
        /// <summary>Finds a color that matches a string</summary>
        /// <param name="_strColorValue">The string that contains the color string</param>
        /// <param name="_FindColor">The returned color</param>
        /// <returns>A boolean. True = the color was found; False = 
        /// the color was not found.</returns>
        public static bool FindColorFromString(string _strColorValue, ref REColor _FindColor) {
            // The out colour is null whenever the string does not parse.
            _FindColor = null;
            System.Drawing.Color FindColor;
            FindColor = new System.Drawing.Color();

            bool bColorFound = FindColorFromString(_strColorValue, ref FindColor);
            if (bColorFound) {
                // Only the red, green and blue channels are carried over, and alpha is dropped.
                _FindColor = new REColor(FindColor.R, FindColor.G, FindColor.B);
            }

            return bColorFound;
        }

        /// <summary>Finds a color that matches a string</summary>
        /// <param name="_strColorValue">The string that contains the color string</param>
        /// <param name="_FindColor">The returned color</param>
        /// <returns>A boolean. True = the color was found; False = 
        /// the color was not found.</returns>
        public static bool FindColorFromString(string _strColorValue, ref System.Drawing.Color _FindColor) {
            bool bColorFound = false;
            string strFind = _strColorValue;
            
            // The out value is reset first, so a false result always leaves an empty
            // System.Drawing.Color.
            _FindColor = new System.Drawing.Color();

            // Any string that does not start with the localized RGB prefix is passed to
            // Color.FromName and reported as found. That includes an empty string.
            if (!strFind.StartsWith(EPShared.LocalRM.GetString("RGBString"))) {
                _FindColor = System.Drawing.Color.FromName(strFind);
                bColorFound = true;
            }

            // An RGB string has the form "<RGB prefix> R-G-B". Everything after the first space is
            // split on '-'. For example, "<prefix> 128-64-0" gives R=128, G=64, B=0.
            if (!bColorFound && strFind != string.Empty) {
                int nSpacePos = strFind.IndexOf(' ');
                if (nSpacePos >= 0 && nSpacePos < strFind.Length) {
                    string[] strColorSplit = strFind.Substring(nSpacePos + 1).Split('-');
                    // Exactly three parts are required; any other count reports not found.
                    // Convert.ToInt32 throws on non-numeric parts, and FromArgb throws when a part
                    // is outside 0..255.
                    if (strColorSplit.Length == 3) {
                        _FindColor = System.Drawing.Color.FromArgb(Convert.ToInt32(strColorSplit[0]),
                            Convert.ToInt32(strColorSplit[1]), Convert.ToInt32(strColorSplit[2]));
                        bColorFound = true;
                    }
                }
            }
            return bColorFound;
        }

        public static bool FindStringFromColor(Color _Color, ref string _strColorValue) {
            // Revit colour channels are bytes, so the conversion to int always stays within
            // 0..255.
            System.Drawing.Color Find = System.Drawing.Color.FromArgb(
                (int)_Color.Red, (int)_Color.Green, (int)_Color.Blue);
            return FindStringFromColor(Find, ref _strColorValue);
        }
        
        /// <summary>Finds a string based on a color</summary>
        /// <param name="_Color">The color used to find the string</param>
        /// <param name="_strColorValue">The returned string</param>
        /// <returns>A boolean. True = the string was found; False = 
        /// the string was not found.</returns>
        public static bool FindStringFromColor(SDColor _Color, ref string _strColorValue) {
            bool bStringFound = false;
            // The incoming value of the string is never used. It is always overwritten.
            string strFind = _strColorValue;

            // A named colour is written by name. This is the form FindColorFromString reads back
            // through Color.FromName when there is no RGB prefix.
            if (_Color.IsNamedColor) {
                _strColorValue = _Color.Name;
                bStringFound = true;
            }
            else { // RGB value
                // The output matches the format that FindColorFromString parses: prefix, a space,
                // then R-G-B joined with '-'.
                _strColorValue = EPShared.LocalRM.GetString("RGBString") + " " +
                    Convert.ToString(_Color.R) + "-" + Convert.ToString(_Color.G) + "-" + 
                    Convert.ToString(_Color.B);
                bStringFound = true;
            }

            // This method always returns true.
            return bStringFound;
        }
        #endregion

        #region Revit Functions

        /// <summary>Creates a new Family Instance from a family symbol</summary>
        /// <param name="_CurDocument">Reference to the document</param>
        /// <param name="_Location">The location of the new family</param>
        /// <param name="_FamilySymbol">The family symbol instance</param>
        /// <param name="_Host">The host element of the family</param>
        /// <param name="_Level">The level to create the family at</param>
        /// <param name="_StructuralType">Specifies the structural type of the family</param>
        /// <returns>A new Family Instance</returns>
        public static FamilyInstance NewFamilyInstance(Document _CurDocument, XYZ _Location, 
            FamilySymbol _FamilySymbol, Element _Host, Level _Level, 
            StructuralType _StructuralType, ref TransactionContainer _TransactionContainer) {
            // This overload always turns failure handling on for duplicate instances.
            return NewFamilyInstance(_CurDocument, _Location, _FamilySymbol, _Host, 
                _Level, _StructuralType, true, ref _TransactionContainer);
        }

        /// <summary>Creates a new Family Instance from a family symbol</summary>
        /// <param name="_CurDocument">Reference to the document</param>
        /// <param name="_Location">The location of the new family</param>
        /// <param name="_FamilySymbol">The family symbol instance</param>
        /// <param name="_Host">The host element of the family</param>
        /// <param name="_Level">The level to create the family at</param>
        /// <param name="_StructuralType">Specifies the structural type of the family</param>
        /// <param name="_bUseFailureHandling">Should the new family use failure handling?</param>
        /// <returns>A new Family Instance</returns>
        public static FamilyInstance NewFamilyInstance(Document _CurDocument, XYZ _Location, 
            FamilySymbol _FamilySymbol, Element _Host, Level _Level, 
            StructuralType _StructuralType, bool _bUseFailureHandling, 
            ref TransactionContainer _TransactionContainer) {
            
            // The failure handling options are set on the container before the instance is
            // created. Warnings about duplicate instances raised by this creation then go through
            // the container's handling.
            if (_bUseFailureHandling) {
                _TransactionContainer.FailureHandlingOptions(
                    BuiltInFailures.OverlapFailures.DuplicateInstances);
            }

            // In the Revit API, a family symbol must be active before NewFamilyInstance can place
            // it, and activating it regenerates the document. This needs an open transaction.
            if (!_FamilySymbol.IsActive) {
                _FamilySymbol.Activate();
            }
            return _CurDocument.Create.NewFamilyInstance(_Location, _FamilySymbol, 
                _Host, _Level, _StructuralType);
        }

        /// <summary>Loads a family symbol file</summary>
        /// <param name="_CurDocument">Reference to the document</param>
        /// <param name="_strFamilyFilename">The family filename to load. 
        /// Family name includes path.</param>
        /// <param name="_strSymbolName">The associated symbol name to load</param>
        /// <param name="_FamilyLoadOptions">Defines what to do if a family already 
        /// exists in the given document</param>
        /// <param name="_FamilySymbol">Out: The loaded FamilySymbol</param>
        /// <param name="_bUseFailureHandling">Out: Should the family be placed 
        /// with failure handling?</param>
        /// <returns>A boolean. True = the family was successfully loaded; 
        /// False = the family was not successfully loaded</returns>
        public static bool LoadFamilySymbol(Document _CurDocument, string _strFamilyFilename, 
            string _strSymbolName, IFamilyLoadOptions _FamilyLoadOptions, 
            out FamilySymbol _FamilySymbol, bool _bUseFailureHandling, 
            ref TransactionContainer _TransactionContainer) {
            
            if (_bUseFailureHandling) {
                _TransactionContainer.FailureHandlingOptions(
                    BuiltInFailures.OverlapFailures.DuplicateInstances);
            }
            // Failure handling is configured first, so any failures raised during the load go
            // through the container.
            return _CurDocument.LoadFamilySymbol(_strFamilyFilename, _strSymbolName, 
                _FamilyLoadOptions, out _FamilySymbol);
        }

        /// <summary>Loads a family symbol file</summary>
        /// <param name="_CurDocument">Reference to the document</param>
        /// <param name="_strFamilyFilename">The family filename to load. 
        /// Family name includes path.</param>
        /// <param name="_strSymbolName">Out: The FamilySymbol</param>
        /// <param name="_bUseFailureHandling">Should the family be placed 
        /// with failure handling?</param>
        /// <returns>A boolean: True = the family was successfully loaded; 
        /// False = the family was not successfully loaded</returns>
        public static bool LoadFamilySymbol(Document _CurDocument, string _strFamilyFilename, 
            string _strSymbolName, bool _bUseFailureHandling, 
            ref TransactionContainer _TransactionContainer) {
            if (_bUseFailureHandling) {
                _TransactionContainer.FailureHandlingOptions(
                    BuiltInFailures.OverlapFailures.DuplicateInstances);
            }
            // This overload does not return the symbol, and it does not activate it. Callers must
            // activate the symbol before placing it.
            return _CurDocument.LoadFamilySymbol(_strFamilyFilename, _strSymbolName);
        }

        /// <summary>Loads a family symbol file</summary>
        /// <param name="_CurDocument">Reference to the document</param>
        /// <param name="_strFamilyFilename">The family filename to load. 
        /// Family name includes path.</param>
        /// <param name="_strSymbolName">The associated symbol name to load</param>
        /// <param name="_FamilySymbol">Out: The FamilySymbol</param>
        /// <param name="_bUseFailureHandling">Out: Should the family be placed 
        /// with failure handling?</param>
        /// <returns>A boolean. True = the family was successfully loaded; 
        /// False = the family was not successfully loaded</returns>
        public static bool LoadFamilySymbol(Document _CurDocument, string _strFamilyFilename, 
            string _strSymbolName, out FamilySymbol _FamilySymbol, bool _bUseFailureHandling, 
            ref TransactionContainer _TransactionContainer) {

            if (_bUseFailureHandling) {
                _TransactionContainer.FailureHandlingOptions(
                    BuiltInFailures.OverlapFailures.DuplicateInstances);
            }
            bool bLoaded = _CurDocument.LoadFamilySymbol(_strFamilyFilename, _strSymbolName, 
                out _FamilySymbol);

            // The symbol is activated only when the load produced one. This overload can then be
            // used directly before NewFamilyInstance.
            if (_FamilySymbol != null) {
                if (!_FamilySymbol.IsActive) {
                    _FamilySymbol.Activate();
                }
            }
            return bLoaded;
        }

        /// <summary>Loads a family</summary>
        /// <param name="_CurDocument">Reference to the document</param>
        /// <param name="_strFilename">The filename to load. Family name includes path.</param>
        /// <param name="_Family">OUT: The loaded family</param>
        /// <param name="_bUseFailureHandling">Out: Should the family be placed 
        /// with failure handling?</param>
        /// <returns>A boolean: True = the family was successfully loaded; 
        /// False = the family was not successfully loaded</returns>
        public static bool LoadFamily(Document _CurDocument, string _strFilename, 
            out Family _Family, bool _bUseFailureHandling, 
            ref TransactionContainer _TransactionContainer) {
            if (_bUseFailureHandling) {
                _TransactionContainer.FailureHandlingOptions(
                    BuiltInFailures.OverlapFailures.DuplicateInstances);
            }
            // The family's symbols are not activated here.
            return _CurDocument.LoadFamily(_strFilename, out _Family);
        }

        /// <summary>Loads a family</summary>
        /// <param name="_CurDocument">Reference to the document</param>
        /// <param name="_strFilename">The filename to load. Family name includes path.</param>
        /// <param name="_bUseFailureHandling">Should the family be placed with failure handling?</param>
        /// <returns>A boolean. True = the family was successfully loaded; 
        /// False = the family was not successfully loaded</returns>
        public static bool LoadFamily(Document _CurDocument, string _strFilename, bool _bUseFailureHandling, 
            ref TransactionContainer _TransactionContainer) {
            if (_bUseFailureHandling) {
                _TransactionContainer.FailureHandlingOptions(
                    BuiltInFailures.OverlapFailures.DuplicateInstances);
            }
            return _CurDocument.LoadFamily(_strFilename);
        }
        
        /// <summary>Loads a family into the project</summary>
        /// <param name="_CurDocument">The document to load the family into</param>
        /// <param name="_SymbolDocument">The document containing the family</param>
        /// <param name="_bUseFailureHandling">Should the family be placed with failure handling</param>
        /// <param name="_TransactionContainer">The transaction container used for failure handling</param>
        /// <returns>Returns a family</returns>
        public static Family LoadFamily(Document _CurDocument, Document _SymbolDocument, 
            bool _bUseFailureHandling, ref TransactionContainer _TransactionContainer) {
            if (_bUseFailureHandling) {
                _TransactionContainer.FailureHandlingOptions(
                    BuiltInFailures.OverlapFailures.DuplicateInstances);
            }
            // The returned family comes from the Revit API call as is, and may be null.
            return _CurDocument.LoadFamily(_SymbolDocument);
        }
        
        #endregion

        #region Get Points

        /// <summary>Gets the Survey Point location</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <returns>An Eps_Point structure</returns>
        public static Eps_Point GetSurveyPoint(Document _Document) {
            BasePoint SurveyPointElement = null;
            BasePoint CurrentBasePoint = null;
            List<Element> AllFilteredElementList;
            
            FilteredElementCollector AllElem = new FilteredElementCollector(_Document);
                // Elements are filtered to BasePoint in the shared base point category. IsShared
                // below selects the survey point rather than the project base point.
                AllFilteredElementList = AllElem.OfClass(typeof(BasePoint)).OfCategory(
                    BuiltInCategory.OST_SharedBasePoint).ToList<Element>();
            foreach (Element CurrentElement in AllFilteredElementList) {
                CurrentBasePoint = CurrentElement as BasePoint;
                if (CurrentBasePoint != null && CurrentBasePoint.Category != null &&
                    CurrentBasePoint.IsShared == true) {
                        SurveyPointElement = CurrentBasePoint;
                        // The first matching point wins. Any further survey points are ignored.
                        break; // currently not checking if there are multiple Survey Points
                }
            }
            
            // When no survey point is found, the returned point keeps its default values.
            Eps_Point ReturnPoint = new Eps_Point();
            if (SurveyPointElement != null) {
                Parameter CurParam = SurveyPointElement.get_Parameter(
                    BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM);
                if (CurParam != null) {
                    ReturnPoint.y = CurParam.AsDouble();
                }
                CurParam = SurveyPointElement.get_Parameter(
                    BuiltInParameter.BASEPOINT_EASTWEST_PARAM);
                if (CurParam != null) {
                    ReturnPoint.x = CurParam.AsDouble();
                }                
                CurParam = SurveyPointElement.get_Parameter(
                    BuiltInParameter.BASEPOINT_ELEVATION_PARAM);
                if (CurParam != null) {
                    ReturnPoint.z = CurParam.AsDouble();
                }
            }

            return ReturnPoint;
        }

        #endregion

        #region Find Elements

        /// <summary>Finds a mass family instance</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_strFormUniqueId">The Unique ID of the family to find</param>
        /// <returns>A mass family instance</returns>
        public static FamilyInstance FindMassFamilyInstance(Document _Document, string _strFormUniqueId) {
            // Use this overload when only the lookup is needed and the street index can be
            // discarded.
            int nIntersectionSWStreetMassLastIndex = 0;
            return FindMassFamilyInstance(_Document, _strFormUniqueId, ref nIntersectionSWStreetMassLastIndex);
        }

        /// <summary>Finds a mass family instance</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_strFormUniqueId">The Unique ID of the family to find</param>
        /// <param name="_nIntersectionSWStreetMassLastIndex">Used by the Intersection Placement 
        /// command to find the next available street line name</param>
        /// <returns>A mass family instance</returns>
        public static FamilyInstance FindMassFamilyInstance(Document _Document, 
            string _strFormUniqueId, ref int _nIntersectionSWStreetMassLastIndex) {
            FamilyInstance ReturnFamilyInstance = null;
            // The index is reset on every call. It holds only the highest street number among the
            // masses scanned before the search stopped.
            _nIntersectionSWStreetMassLastIndex = 0;

            List<Element> AllFilteredElementList;
            FilteredElementCollector AllFilteredElements = new FilteredElementCollector(_Document);
            // Only mass family instances are searched.
            AllFilteredElementList = AllFilteredElements.OfClass(typeof(FamilyInstance)).OfCategory(
                BuiltInCategory.OST_Mass).ToList<Element>();

            string strDefaultStreetName = EPShared.LocalRM.GetString("IntersectionSWStreetMass");
            string strStreetNameSubString = string.Empty;
            string strStreetNameSubStringIndex = string.Empty;
            ReturnFamilyInstance = null;
            int nCurrentIndex;
            foreach (Element CurrentElement in AllFilteredElementList) {
                ReturnFamilyInstance = CurrentElement as FamilyInstance;
                if (ReturnFamilyInstance != null && ReturnFamilyInstance.Category != null) {
                    // Unique ids are compared ignoring case. The method returns on the first
                    // match, so street masses after the match are not counted in the index. The
                    // index covers every street mass only when no match is found and null is
                    // returned.
                    if (string.Compare(_strFormUniqueId, ReturnFamilyInstance.UniqueId, true) == 0) {
                        return ReturnFamilyInstance;
                    }
                    // Street masses are recognized by family name. The name is the localized base
                    // name, one separator character, then a number.
                    if (ReturnFamilyInstance.Symbol.Family.Name.StartsWith(strDefaultStreetName) &&
                        ReturnFamilyInstance.Symbol.Family.Name.Length > strDefaultStreetName.Length) {
                        // The base length plus one skips the separator character. For example, a
                        // family name of "<base> 12b" gives a substring of "12b".
                        strStreetNameSubString = 
                            ReturnFamilyInstance.Symbol.Family.Name.Substring(
                            strDefaultStreetName.Length + 1);
                        // Leading digits are collected up to the first non-digit, so "12b" yields
                        // 12 and "b12" yields nothing.
                        for (int ii = 0; ii < strStreetNameSubString.Length; ii++) {
                            if (!char.IsDigit(strStreetNameSubString[ii])) {
                                break;
                            }
                            strStreetNameSubStringIndex += strStreetNameSubString[ii].ToString();
                        }
                        if (strStreetNameSubStringIndex != string.Empty) {
                            nCurrentIndex = Convert.ToInt32(strStreetNameSubStringIndex);
                            if (nCurrentIndex > _nIntersectionSWStreetMassLastIndex) {
                                _nIntersectionSWStreetMassLastIndex = nCurrentIndex;
                            }
                        }
                        // The digit buffer is cleared after each name, so numbers from different
                        // elements are never concatenated.
                        strStreetNameSubStringIndex = string.Empty;
                    }
                }
            }
            return null;
        }

        /// <summary>Find the direct shape</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_strFormUniqueId">The Unique ID of the form</param>
        /// <returns>A direct shape</returns>
        public static DirectShape FindDirectShape(Document _Document, string _strFormUniqueId) {
            int nIntersectionSWStreetMassLastIndex = 0;
            // Use this overload when only the lookup is needed and the street index can be
            // discarded.
            return FindDirectShape(_Document, _strFormUniqueId, ref nIntersectionSWStreetMassLastIndex);
        }

        /// <summary>Find the direct shape</summary>
        /// <param name="_Document">Reference to the document</param>
        /// <param name="_strFormUniqueId">The Unique ID of the form</param>
        /// <param name="_nIntersectionSWStreetMassLastIndex">Used by the Intersection Placement 
        /// command to find the next available street line name</param>
        /// <returns>A direct shape</returns>
        public static DirectShape FindDirectShape(Document _Document, string _strFormUniqueId, 
            ref int _nIntersectionSWStreetMassLastIndex) {
            DirectShape ReturnDirectShape = null;
            // The same rules as FindMassFamilyInstance apply, except that direct shapes are
            // matched by element Name instead of family name.
            _nIntersectionSWStreetMassLastIndex = 0;

            List<Element> AllFilteredElementList;
            FilteredElementCollector AllFilteredElements = new FilteredElementCollector(_Document);
            // All direct shapes are searched, with no category filter.
            AllFilteredElementList = AllFilteredElements.OfClass(
                typeof(DirectShape)).ToList<Element>();

            string strDefaultStreetName = EPShared.LocalRM.GetString("IntersectionSWStreetMass");
            string strStreetNameSubString = string.Empty;
            string strStreetNameSubStringIndex = string.Empty;
            ReturnDirectShape = null;
            int nCurrentIndex;
            foreach (Element CurrentElement in AllFilteredElementList) {
                ReturnDirectShape = CurrentElement as DirectShape;
                if (ReturnDirectShape != null && ReturnDirectShape.Category != null) {
                    if (string.Compare(_strFormUniqueId, ReturnDirectShape.UniqueId, true) == 0) {
                        return ReturnDirectShape;
                    }
                    if (ReturnDirectShape.Name.StartsWith(strDefaultStreetName) &&
                        ReturnDirectShape.Name.Length > strDefaultStreetName.Length) {
                        strStreetNameSubString = 
                            ReturnDirectShape.Name.Substring(strDefaultStreetName.Length + 1);
                        for (int ii = 0; ii < strStreetNameSubString.Length; ii++) {
                            if (!char.IsDigit(strStreetNameSubString[ii])) {
                                break;
                            }
                            strStreetNameSubStringIndex += strStreetNameSubString[ii].ToString();
                        }
                        if (strStreetNameSubStringIndex != string.Empty) {
                            nCurrentIndex = Convert.ToInt32(strStreetNameSubStringIndex);
                            if (nCurrentIndex > _nIntersectionSWStreetMassLastIndex) {
                                _nIntersectionSWStreetMassLastIndex = nCurrentIndex;
                            }
                        }
                        strStreetNameSubStringIndex = string.Empty;
                    }
                }
            }
            return null;
        }
        #endregion
        
        #region Site Designer Specific
        public static bool IsParameterIDOnFamily(Document _Document, PlacementSettings _PlacementSettings, 
            FamilySymbol _FamilySymbol) {
            // A null symbol returns true, so nothing is placed and the check is treated as passed.
            if (_FamilySymbol == null) {
                return true;
            }

            Eps_Point PlacementPoint = new Eps_Point();
            bool bFound = false;
            bool bTransResult = true;
            // Failure handling is requested only when the settings hold a transaction container.
            if (_PlacementSettings.TransactionContainer == null) {
                bTransResult = false;
            }
            TransactionContainer TransactionData = _PlacementSettings.TransactionContainer;
            // A temporary instance is placed at the default Eps_Point, on the active view's level.
            // This reads the instance parameter, which is only available on a placed instance.
            FamilyInstance PlacedFamily = RevitUtility.NewFamilyInstance(_Document, PlacementPoint.XY,
                _FamilySymbol, null, _Document.ActiveView.GenLevel, StructuralType.NonStructural, 
                bTransResult, ref TransactionData);
            // The container is passed by ref, so whatever the placement leaves in it is stored
            // back into the settings.
            _PlacementSettings.TransactionContainer = TransactionData;

            if (PlacedFamily != null) {
                // The parameter is looked up by name, so a family whose parameter has a different
                // name reports false.
                Parameter PlacementIDParam = PlacedFamily.LookupParameter(
                    SITES.Utilities.RevitParameters.PlacementIDFamilyParameter);
                if (PlacementIDParam != null) {
                    bFound = true;
                }
            }
            // The temporary instance is deleted, in its own transaction when a container is
            // present, so the probe leaves no element in the document.
            if (_PlacementSettings.TransactionContainer != null) {
                _PlacementSettings.TransactionContainer.BeginTransaction();
                _Document.Delete(PlacedFamily.Id);
                _PlacementSettings.TransactionContainer.EndTransaction();
            }
            else {
                _Document.Delete(PlacedFamily.Id);
            }

            return bFound;
        }
        #endregion

        #region Miscellaneous

        /// <summary>This function is used to show help in Revit for a given command.</summary>
        /// <param name="contextualID">This is the ID value for the help documentation.</param>
        public static void ShowHelpInRevit(string contextualID) {
            // Revit 2016 and beyond only
            ContextualHelp myContextual = new ContextualHelp(
                ContextualHelpType.ChmFile, contextualID);
            // This opens the compiled help file at the topic given by the id, which is passed as
            // is.
            myContextual.Launch();
        }
        #endregion

        #endregion
    }
}
