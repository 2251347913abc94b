/*
 * Static helpers for a Revit planting add-in. They translate between localized parameter names and
 * PlantField values, and build the parameter-name lists for planting, plant-mix and patio/walk
 * families. They filter plant types against criteria entered in PlantSearchForm, locate family
 * templates, and build family documents. Searches read criteria as name/criterion pairs and reject
 * a candidate at its first failing comparison. Each CreateNew*FamilyDocument first calls its
 * Setup*FamilyDocument, which opens or creates the target document, starts its transaction and
 * collects its FamilyParameter list; values are then written per type and committed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Xml;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;

using SITES.Utilities;

namespace DraviLix
{
	//	
	//	Class:	ManagePlants
	//	

	public class ManagePlants
    {
        /// <summary>
        /// Maps a parameter name to its PlantField by comparing it, ignoring case, with each
        /// localized parameter name from EPShared.LocalRM in turn; the first equal name wins. It is
        /// the inverse of GetPlantParamenterName, so both chains must name the same resource keys
        /// for a round trip to hold. SearchFamilyList uses it to decide which parameters take part
        /// in a search, and GetParameterList uses it to build the default "PlantFields" columns.
        /// </summary>
        public static PlantField GetPlantFieldFromParamenter(string _strValue)
        {
            // None stays the result when no branch matches, for example for an empty string or a
            // parameter name from an unrelated family; SearchFamilyList skips any parameter that
            // maps to None.
            PlantField PlantField = PlantField.None;
            // Each test fetches the localized name afresh and compares with the ignore-case flag,
            // so a name differing from the resource value only in letter case still matches.
            if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantScientificNamePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantScientificName;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantCommonNamePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantCommonName;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantCodeNamePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantCodeName;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsAdmirationPointPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsAdmirationPoint;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("TemperatureRangePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.TemperatureRange;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("ConditionsSoilConditionPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.ConditionsSoilCondition;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("ConditionsExposurePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.ConditionsExposure;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("ConditionsMiscellaneousPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.ConditionsMiscellaneous;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("ConditionsTolerancesPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.ConditionsTolerances;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantTypePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantType;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("GrowthGrowthRatePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.GrowthGrowthRate;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.GrowthServiceLife;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantHeight;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantWidth;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("GrowthPatternPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.GrowthPattern;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("GrowthFormPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.GrowthForm;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("MaintenanceWaterRequirementsPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.MaintenanceWaterRequirements;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("MaintenanceTransplantPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.MaintenanceTransplant;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("MaintenanceDetrimentsPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.MaintenanceDetriments;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("MaintenancePlantingTimePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.MaintenancePlantingTime;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("MaintenanceTransplantingTimePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.MaintenanceTransplantingTime;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("MaintenanceFertilizingTimePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.MaintenanceFertilizingTime;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("MaintenancePruningTimePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.MaintenancePruningTime;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsFoliageSize;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsFoliageSurfacePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsFoliageSurface;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsFoliageColorPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsFoliageColor;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsFallColorPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsFallColor;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsCrownDensityPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsCrownDensity;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsBarkSurfacePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsBarkSurface;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsBarkColorPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsBarkColor;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsFruitColorPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsFruitColor;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsBloomEffectPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsBloomEffect;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsFragrancePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsFragrance;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsBloomPeriodPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsBloomPeriod;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CharacteristicsFruitPeriodPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.CharacteristicsFruitPeriod;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantUsesPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantUses;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantClimateAndZonePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantClimateAndZone;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantingSizePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantingSize;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantSpacing;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantCommentsPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantComments;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantingSymbol;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.PlantCount;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.GenericModelSymbol;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("PlacementIDFamilyParameter"), true) == 0)
            {
                // The placement ID resource key has no "Plant" in it, unlike its neighbours, yet
                // it maps to PlantPlacementID; GetPlantParamenterName uses the same key in the
                // other direction.
                PlantField = PlantField.PlantPlacementID;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("HeightPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.Height;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("KeynotePlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.Keynote;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("ModelPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.Model;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("ManufacturerPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.Manufacturer;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("TypeCommentsPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.TypeComments;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("URLPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.URL;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("DescriptionPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.Description;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("CostPlantFamilyParameter"), true) == 0)
            {
                PlantField = PlantField.Cost;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("TypeNamePlantFamilyType"), true) == 0)
            {
                // The type name is looked up under a key ending in "FamilyType" rather than
                // "FamilyParameter"; PlantingCommonParamenterList and GetPlantParamenterName use
                // the same key.
                PlantField = PlantField.TypeName;
            }
            return PlantField;
        }

        //
        // Function:  GetPlantField
        //
        public static PlantField GetPlantField(string _strPlantFieldName)
        {
            // Matches against the enum member identifiers themselves, not the localized parameter
            // names, ignoring case: "planttype" returns PlantField.PlantType. Each enum value is
            // walked as an int and turned back into a PlantField with Enum.ToObject once its
            // identifier matches.
            foreach (int value in Enum.GetValues(typeof(PlantField)))
            {
                if (String.Compare(_strPlantFieldName, Enum.GetName(typeof(PlantField), value), true) == 0)
                {
                    return (PlantField)Enum.ToObject(typeof(PlantField), value);
                }
            }
            // No identifier matched, so None is returned, the same convention as
            // GetPlantFieldFromParamenter.
            return PlantField.None;
        }

        //
        // Function:  GetPlantParamenterName
        //
        public static string GetPlantParamenterName(PlantField _PlantField)
        {
            // Turns a PlantField back into its localized parameter name with one case per field.
            // For each field handled here GetPlantFieldFromParamenter returns the same field
            // again, provided the localized strings differ from one another.
            // PopulateExternalDefinitionList uses this to test whether a shared name belongs to a
            // configured column.
            string strFamilyParamenterName = String.Empty;
            switch (_PlantField)
            {
                case PlantField.CharacteristicsAdmirationPoint:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsAdmirationPointPlantFamilyParameter");
                    break;
                case PlantField.PlantUses:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantUsesPlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsBarkColor:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsBarkColorPlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsBarkSurface:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsBarkSurfacePlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsBloomEffect:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsBloomEffectPlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsBloomPeriod:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsBloomPeriodPlantFamilyParameter");
                    break;
                case PlantField.PlantCodeName:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantCodeNamePlantFamilyParameter");
                    break;
                case PlantField.PlantComments:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantCommentsPlantFamilyParameter");
                    break;
                case PlantField.PlantCommonName:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantCommonNamePlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsCrownDensity:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsCrownDensityPlantFamilyParameter");
                    break;
                case PlantField.MaintenanceDetriments:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("MaintenanceDetrimentsPlantFamilyParameter");
                    break;
                case PlantField.ConditionsExposure:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("ConditionsExposurePlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsFallColor:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsFallColorPlantFamilyParameter");
                    break;
                case PlantField.MaintenanceFertilizingTime:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("MaintenanceFertilizingTimePlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsFoliageColor:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsFoliageColorPlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsFoliageSize:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsFoliageSurface:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsFoliageSurfacePlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsFragrance:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsFragrancePlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsFruitColor:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsFruitColorPlantFamilyParameter");
                    break;
                case PlantField.CharacteristicsFruitPeriod:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CharacteristicsFruitPeriodPlantFamilyParameter");
                    break;
                case PlantField.PlantCount:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter");
                    break;
                case PlantField.GrowthForm:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("GrowthFormPlantFamilyParameter");
                    break;
                case PlantField.GrowthPattern:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("GrowthPatternPlantFamilyParameter");
                    break;
                case PlantField.GrowthGrowthRate:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("GrowthGrowthRatePlantFamilyParameter");
                    break;
                case PlantField.PlantHeight:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter");
                    break;
                case PlantField.ConditionsMiscellaneous:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("ConditionsMiscellaneousPlantFamilyParameter");
                    break;
                case PlantField.PlantingSymbol:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter");
                    break;
                case PlantField.PlantingSize:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantingSizePlantFamilyParameter");
                    break;
                case PlantField.MaintenancePlantingTime:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("MaintenancePlantingTimePlantFamilyParameter");
                    break;
                case PlantField.PlantType:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantTypePlantFamilyParameter");
                    break;
                case PlantField.MaintenancePruningTime:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("MaintenancePruningTimePlantFamilyParameter");
                    break;
                case PlantField.PlantScientificName:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantScientificNamePlantFamilyParameter");
                    break;
                case PlantField.GrowthServiceLife:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter");
                    break;
                case PlantField.ConditionsSoilCondition:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("ConditionsSoilConditionPlantFamilyParameter");
                    break;
                case PlantField.PlantSpacing:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter");
                    break;
                case PlantField.ConditionsTolerances:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("ConditionsTolerancesPlantFamilyParameter");
                    break;
                case PlantField.MaintenanceTransplant:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("MaintenanceTransplantPlantFamilyParameter");
                    break;
                case PlantField.MaintenanceTransplantingTime:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("MaintenanceTransplantingTimePlantFamilyParameter");
                    break;
                case PlantField.PlantClimateAndZone:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantClimateAndZonePlantFamilyParameter");
                    break;
                case PlantField.TemperatureRange:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("TemperatureRangePlantFamilyParameter");
                    break;
                case PlantField.MaintenanceWaterRequirements:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("MaintenanceWaterRequirementsPlantFamilyParameter");
                    break;
                case PlantField.PlantWidth:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter");
                    break;
                case PlantField.GenericModelSymbol:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter");
                    break;
                case PlantField.PlantPlacementID:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("PlacementIDFamilyParameter");
                    break;
                case PlantField.Height:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("HeightPlantFamilyParameter");
                    break;
                case PlantField.Keynote:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("KeynotePlantFamilyParameter");
                    break;
                case PlantField.Model:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("ModelPlantFamilyParameter");
                    break;
                case PlantField.Manufacturer:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("ManufacturerPlantFamilyParameter");
                    break;
                case PlantField.TypeComments:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("TypeCommentsPlantFamilyParameter");
                    break;
                case PlantField.URL:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("URLPlantFamilyParameter");
                    break;
                case PlantField.Description:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("DescriptionPlantFamilyParameter");
                    break;
                case PlantField.Cost:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("CostPlantFamilyParameter");
                    break;
                case PlantField.TypeName:
                    strFamilyParamenterName = EPShared.LocalRM.GetString("TypeNamePlantFamilyType");
                    break;
                // PlantField.None and any field without a case fall through here and give
                // String.Empty.
                default:
                    break;
            }
            return strFamilyParamenterName;
        }

        //
        // Function:  PlantAllParamenterList
        //
        // This function combines the Plant shared and Planting common family parameters in to one.
        public static List<string> PlantAllParamenterList()
        {
            // The combined list starts with the 44 shared plant names in PlantSharedParamenterList
            // order and ends with the nine common names, so FindFamilySymbols tests the shared
            // names before the common ones.
            List<string> PlantAllParamenterList = PlantSharedParamenterList();
            List<string> PlantingCommonParamenterList = ManagePlants.PlantingCommonParamenterList();

            // Appends in order onto the list returned by PlantSharedParamenterList, which builds a
            // new list on every call, so callers may change the result freely.
            for (int intCounter = 0; intCounter < PlantingCommonParamenterList.Count; intCounter++)
            {
                PlantAllParamenterList.Add(PlantingCommonParamenterList[intCounter]);
            }
            return PlantAllParamenterList;
        }

        //
        // Function:  PlantingCommonParamenterList
        //
        // This parameter list is broken up since Built-In PARAM_MODEL, PARAM_KEYNOTE, PARAM_MANUFACTURER, PARAM_URL, and PARAM_DESCRIPTION
        // don't work when added as shared parameters.
        private static List<string> PlantingCommonParamenterList()
        {
            // The built-in parameter list filled by the overload is thrown away;
            // SetupFamilyDocument calls the ref overload directly because it needs both lists.
            List<BuiltInParameter> BuiltInParameterList = new List<BuiltInParameter>();
            return PlantingCommonParamenterList(ref BuiltInParameterList);
        }
        // This overloaded function outputs the associated built-in parameters
        private static List<string> PlantingCommonParamenterList(ref List<BuiltInParameter> _BuiltInParameterList)
        {
            // DOUBLE
            List<string> PlantingCommonParamenterList = new List<string>();
            // Fills two lists in step: the name at index i and the built-in parameter at index i
            // describe the same parameter, and SetupFamilyDocument walks both with one counter.
            // Entries are appended, so the caller must pass an empty list for the indexes to line
            // up. Nine entries result: height, keynote, model, manufacturer, type comments, URL,
            // description, cost and type name.
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("HeightPlantFamilyParameter"));
            // Height is paired with INSTANCE_HEIGHT_PARAM so an existing built-in height parameter
            // is found before any lookup by name.
            _BuiltInParameterList.Add(BuiltInParameter.INSTANCE_HEIGHT_PARAM);
            // STRING
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("KeynotePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.KEYNOTE_PARAM);
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("ModelPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.ALL_MODEL_MODEL);
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("ManufacturerPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.ALL_MODEL_MANUFACTURER);
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("TypeCommentsPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("URLPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.ALL_MODEL_URL);
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("DescriptionPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.ALL_MODEL_DESCRIPTION);
            // DOUBLE
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("CostPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.ALL_MODEL_COST);
            PlantingCommonParamenterList.Add(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"));
            // The type name has no built-in counterpart; INVALID tells SetupFamilyDocument to skip
            // the built-in lookup and search by name only.
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);
            return PlantingCommonParamenterList;
        }

        //
        // Function:  GenericModelParamenterList
        //
        public static void GenericModelParamenterList(ref List<FamilyParameterTypeWrapper> _ReturnParameterList)
        {
            // Appends the seven generic-model parameters. Each has its localized display name, its
            // internal RevitParameters name, a Text type and the built-in parameter that
            // SetupMixFamilyDocument tries before looking the parameter up by name.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("KeynoteGenericFamilyParameter"),RevitParameters.KeynoteGenericFamilyParameter, ParameterType.Text, BuiltInParameter.KEYNOTE_PARAM));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ModelGenericFamilyParameter"), RevitParameters.ModelGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_MODEL));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ManufacturerGenericFamilyParameter"), RevitParameters.ManufacturerGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_MANUFACTURER));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("TypeCommentsGenericFamilyParameter"), RevitParameters.TypeCommentsGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_TYPE_COMMENTS));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("URLGenericFamilyParameter"), RevitParameters.URLGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_URL));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("DescriptionGenericFamilyParameter"), RevitParameters.DescriptionGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_DESCRIPTION));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CostGenericFamilyParameter"), RevitParameters.CostGenericFamilyParameter, ParameterType.Text, BuiltInParameter.ALL_MODEL_COST));
        }

        //
        // Function:  GenericModelUndefinedParamenterList
        //
        private static void GenericModelUndefinedParamenterList(ref List<FamilyParameterTypeWrapper> _ReturnParameterList)
        {
            // Appends the region name, unique ID and Ixnelix ID parameters without a built-in
            // parameter, so SetupMixFamilyDocument can only find them by name. When it has to add
            // them, the region name and unique ID become instance parameters and the Ixnelix ID a
            // type parameter.
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("RegionNameGenericModelFamilyParameter"),  RevitParameters.RegionNameGenericModelFamilyParameter, ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("UniqueIDGenericModelFamilyParameter"),  RevitParameters.UniqueIDGenericModelFamilyParameter, ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"), RevitParameters.IxnelixIDGenericModelFamilyParameter, ParameterType.Text));
        }

        //
        // Function:  PlantMixParamenterList
        //
        public static List<FamilyParameterTypeWrapper> PlantMixParamenterList()
        {
            // Builds the plant-mix list in a fixed order: scientific, common and code names, then
            // the three parameters from GenericModelUndefinedParamenterList. Plant size, spacing
            // method, spacing (Length) and percentage (Number) follow, then the seven
            // generic-model parameters, 17 entries in all. SetupMixFamilyDocument walks this order
            // and derives each new parameter's group from its type.
            List<FamilyParameterTypeWrapper> _ReturnParameterList = new List<FamilyParameterTypeWrapper>();
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ScientificNamePlantMixFamilyParameter"), RevitParameters.ScientificNamePlantMixFamilyParameter,  ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CommonNamePlantMixFamilyParameter"),     RevitParameters.CommonNamePlantMixFamilyParameter,      ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("CodeNamePlantMixFamilyParameter"),       RevitParameters.CodeNamePlantMixFamilyParameter,        ParameterType.Text));
            GenericModelUndefinedParamenterList(ref _ReturnParameterList);
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("PlantSizePlantMixFamilyParameter"),       RevitParameters.PlantSizePlantMixFamilyParameter,       ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("SpacingMethodPlantMixFamilyParameter"),  RevitParameters.SpacingMethodPlantMixFamilyParameter,  ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"),   RevitParameters.PlantSpacingPlantMixFamilyParameter,   ParameterType.Length));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("PercentagePlantMixFamilyParameter"),    RevitParameters.PercentagePlantMixFamilyParameter,    ParameterType.Number));
            GenericModelParamenterList(ref _ReturnParameterList);
            return _ReturnParameterList;
        }

        //
        // Function:  PatioWalkParamenterList
        //
        public static List<FamilyParameterTypeWrapper> PatioWalkParamenterList()
        {
            // Builds the patio/walk list: material twice, the three undefined generic parameters,
            // thickness and edge width as Length, edge and mowing strip as Yes/No, then the seven
            // generic-model parameters, 16 entries in all. Both material entries carry the same
            // names, so SetupMixFamilyDocument finds or adds one parameter and lists it twice.
            List<FamilyParameterTypeWrapper> _ReturnParameterList = new List<FamilyParameterTypeWrapper>();
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("MaterialPathWalkFamilyParameter"),         RevitParameters.MaterialPathWalkFamilyParameter,         ParameterType.Text));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("MaterialPathWalkFamilyParameter"),         RevitParameters.MaterialPathWalkFamilyParameter, ParameterType.Text)); // This is used for the Type Level Material ID
            GenericModelUndefinedParamenterList(ref _ReturnParameterList);
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("ThicknessPathWalkFamilyParameter"),        RevitParameters.ThicknessPathWalkFamilyParameter,        ParameterType.Length));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("EdgePathWalkFamilyParameter"),             RevitParameters.EdgePathWalkFamilyParameter,             ParameterType.YesNo));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("MowingStripPathWalkFamilyParameter"),      RevitParameters.MowingStripPathWalkFamilyParameter,      ParameterType.YesNo));
            _ReturnParameterList.Add(new FamilyParameterTypeWrapper(EPShared.LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"),        RevitParameters.EdgeWidthPathWalkFamilyParameter,        ParameterType.Length));
            GenericModelParamenterList(ref _ReturnParameterList);
            return _ReturnParameterList;
        }

        //
        // Function:  PlantSharedParamenterList
        //
        public static List<string> PlantSharedParamenterList()
        {
            // Returns just the 44 shared plant names; the paired built-in list, INVALID for every
            // name, is discarded.
            List<BuiltInParameter> BuiltInParameterList = new List<BuiltInParameter>();
            return PlantSharedParamenterList(ref BuiltInParameterList);
        }
        /// <summary>
        /// Lists the 44 shared plant parameter names in a fixed order that several callers depend
        /// on. GetParameterList numbers the default "PlantFields" columns from it: scientific name
        /// is column 1 and placement ID column 44. PopulateExternalDefinitionList and
        /// GetPlantingSharedParameterList also emit definitions in this order. Each name is paired
        /// with INVALID because none of them is a built-in parameter.
        /// </summary>
        public static List<string> PlantSharedParamenterList(ref List<BuiltInParameter> _BuiltInParameterList)
        {
            List<string> _ReturnParameterList = new List<string>();
            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantScientificNamePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantCommonNamePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantCodeNamePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsAdmirationPointPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("TemperatureRangePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("ConditionsSoilConditionPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("ConditionsExposurePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("ConditionsMiscellaneousPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("ConditionsTolerancesPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantTypePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("GrowthGrowthRatePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("GrowthServiceLifePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("GrowthPatternPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("GrowthFormPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("MaintenanceWaterRequirementsPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("MaintenanceTransplantPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("MaintenanceDetrimentsPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("MaintenancePlantingTimePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("MaintenanceTransplantingTimePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("MaintenanceFertilizingTimePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("MaintenancePruningTimePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsFoliageSurfacePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsFoliageColorPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsFallColorPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsCrownDensityPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsBarkSurfacePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsBarkColorPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsFruitColorPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsBloomEffectPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsFragrancePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsBloomPeriodPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("CharacteristicsFruitPeriodPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantUsesPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantClimateAndZonePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantingSizePlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantCommentsPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            _ReturnParameterList.Add(EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            // The placement ID is the last shared name; PopulateExternalDefinitionList keeps it
            // whatever columns are configured.
            _ReturnParameterList.Add(EPShared.LocalRM.GetString("PlacementIDFamilyParameter"));
            _BuiltInParameterList.Add(BuiltInParameter.INVALID);

            return _ReturnParameterList;
        }

        //
        // Function:  FindPlantComparisonType
        //
        public static PlantFieldsComparisionType FindPlantComparisonType(string _strValue)
        {
            // Maps a localized comparator label to its comparison type, ignoring case. Equal is
            // the default, so the localized Equal label, an empty string and any unknown text all
            // give Equal, which is why no branch tests the Equal label.
            PlantFieldsComparisionType ComparisionType = PlantFieldsComparisionType.Equal;
            if (String.Compare(_strValue, EPShared.LocalRM.GetString("LessThanComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.LessThan;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("LessThanOrEqualToComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.LessThanOrEqualTo;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("GreaterThanComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.GreaterThan;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("GreaterThanOrEqualToComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.GreaterThanOrEqualTo;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("NotEqualComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.NotEqual;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("StartsWithComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.StartsWith;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("EndsWithComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.EndsWith;
            }
            else if (String.Compare(_strValue, EPShared.LocalRM.GetString("ContainsComparator"), true) == 0)
            {
                ComparisionType = PlantFieldsComparisionType.Contains;
            }
            return ComparisionType;
        }

        //
        // Function:  ComparisonList
        //
        public static List<string> ComparisonList()
        {
            // Lists the nine localized comparator labels in display order, Contains first. Every
            // label except Equal has a branch in FindPlantComparisonType, and Equal is its
            // default, so each label maps back to its own comparison type.
            List<string> ComparisonList = new List<string>();
            ComparisonList.Add(EPShared.LocalRM.GetString("ContainsComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("EqualComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("LessThanComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("LessThanOrEqualToComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("GreaterThanComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("GreaterThanOrEqualToComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("NotEqualComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("StartsWithComparator"));
            ComparisonList.Add(EPShared.LocalRM.GetString("EndsWithComparator"));
            return ComparisonList;
        }

        //
        // Function:  ReturnFieldValue
        //
        private static void ReturnFieldValue(string _strCurPlantField,
                                             List<KeyValuePair<string, SearchPlantParameter>> _SearchParameterResults,
                                             ref List<SearchPlantParameter> _ReturnComparisionList)
        {
            // Collects every criterion whose field name equals the given parameter name, ignoring
            // case, so one field can carry several criteria and a candidate must pass them all. It
            // appends without clearing; both search methods clear the list before each call.
            foreach (KeyValuePair<string, SearchPlantParameter> TmpPlantingParameter in _SearchParameterResults)
            {
                if (String.Compare(TmpPlantingParameter.Key, _strCurPlantField, true) == 0)
                {
                    _ReturnComparisionList.Add(TmpPlantingParameter.Value);
                }
            }
        }

        //
        // Function:  FindFamilySymbols
        //
        public static bool FindFamilySymbols(String _strSearchFormName, Document _Document,
                                            TransactionContainer _TransactionContainer,
                                            List<FamilySymbol> _SymbolList,
                                            ref List<FamilySymbol> _SearchSymbolList)
        {
            // Shows the search form, then tests each planting type in _SymbolList. A hidden
            // temporary instance is placed for the type, and each of the 53 names from
            // PlantAllParamenterList is read from the type, or else from the instance, and
            // compared with the user's criteria. Passing types go to _SearchSymbolList, and all
            // document changes are rolled back before returning. Returns false for an empty input
            // list, a cancelled form, or when every type fails.
            if (_SymbolList.Count == 0)
            {
                // Nothing to search: the message is shown before any form or transaction is
                // opened.
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantTypePickedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                return false;
            }

            using (PlantSearchForm SearchPlantsForm = new PlantSearchForm(_strSearchFormName, _Document))
            {
                SearchPlantsForm.ShowDialog();
                // Any result other than OK, including closing the form, ends the search with no
                // document change.
                if (SearchPlantsForm.DialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }

                // Collect all family instances with the Planting Category
                FilteredElementCollector Collector = new FilteredElementCollector(_Document);
                // Existing planting instances are gathered once and reused for every candidate
                // type to work out where its temporary instance may go.
                List<Element> FamilyInstanceList = Collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).ToElements().ToList<Element>();

                // Opens the named transaction for the temporary instances; it is rolled back both
                // on the all-failed exit and at the end, so the search leaves the document as it
                // was.
                _TransactionContainer.Start(EPShared.LocalRM.GetString("FindFamilySymbolsTransaction"));
                bool bCandidateMatch = false;
                double dblDoubleValue = 0.0;
                double dblCompareDouble = 0.0;
                int intIntegerValue = 0;
                int intCompareInteger = 0;
                string strCompareString = String.Empty;
                string strStringValue = String.Empty;
                int intSymbolCount = 0;

                // One placement point serves every candidate; its Z is only ever raised, so a
                // later type starts from the height an earlier one reached.
                Eps_Point PlacementPoint = new Eps_Point();
                FamilyInstance FindFamilyInstance = null;
                List<Eps_Point> CurPlantPointList = null;
                Autodesk.Revit.DB.LocationPoint FindLocationPoint = null;
                Eps_Point CurPlantPoint = null;
                List<KeyValuePair<string, SearchPlantParameter>> SearchParameterResults = SearchPlantsForm.SearchParameterResults;
                List<SearchPlantParameter> ReturnComparisionList = new List<SearchPlantParameter>();
                List<String> PlantingFamilyParamenterList = ManagePlants.PlantAllParamenterList();

                // The output list is emptied so it holds only this run's matches.
                _SearchSymbolList.Clear();
                // Counts candidates not yet rejected; each rejection lowers it, and a rejection
                // while it is already 1 means every type has failed.
                intSymbolCount = _SymbolList.Count;
                for (int SymbolCounter = 0; SymbolCounter < _SymbolList.Count; SymbolCounter++)
                {
                    // Points are collected per type, so only instances of the current type affect
                    // where its temporary instance goes.
                    CurPlantPointList = null;
                    foreach (Element CurElement in FamilyInstanceList)
                    {
                        FindFamilyInstance = CurElement as FamilyInstance;
                        // Instances without a type or a category are skipped before any property
                        // of them is read.
                        if (FindFamilyInstance != null && FindFamilyInstance.Symbol != null && FindFamilyInstance.Symbol.Category != null)
                        {
                            if (FindFamilyInstance.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting)
                            {
                                // An instance belongs to the candidate when its type's UniqueId
                                // equals the candidate's, ignoring case.
                                if (String.Compare(_SymbolList[SymbolCounter].UniqueId, FindFamilyInstance.Symbol.UniqueId, true) == 0)
                                {
                                    if(CurPlantPointList == null)
                                    {
                                        CurPlantPointList = new List<Eps_Point>();
                                    }
                                    FindLocationPoint = FindFamilyInstance.Location as LocationPoint;
                                    CurPlantPoint = new Eps_Point(FindLocationPoint.Point);
                                    // Only distinct locations are kept, as judged by
                                    // RevitUtility.IsPointInPointList.
                                    if (!RevitUtility.IsPointInPointList(CurPlantPoint, CurPlantPointList))
                                    {
                                        CurPlantPointList.Add(CurPlantPoint);
                                    }
                                }
                            }
                        }
                    }

                    if ((CurPlantPointList != null) && (CurPlantPointList.Count > 0))
                    {
                        // Raises the placement point by 1.0 in Z until it coincides with none of
                        // this type's instances. The scan restarts after each raise because the
                        // new height may hit a point earlier in the list. Example: instances at Z
                        // 0 and 1, with the point at Z 0, move it to 1 and then to 2, where the
                        // scan finds no duplicate and stops.
                        bool bTryAgain = true;
                        while(bTryAgain)
                        {
                            bTryAgain = false;
                            for(int intCounter = 0; intCounter < CurPlantPointList.Count; intCounter++)
                            {
                                if(EPShared.eplGeoE_ArePntsDuplicates3D(CurPlantPointList[intCounter], PlacementPoint))
                                {
                                    // Up the Z coordinate by one and try again
                                    PlacementPoint.z += 1.0;
                                    bTryAgain = true;
                                    break;
                                }
                            }
                        }
                    }

                    // Place instance at potential planting location, analyze, then delete instance at end of loop
                    FamilyInstance CurFamilyInstance = RevitUtility.NewFamilyInstance(_Document, PlacementPoint.XYZ, _SymbolList[SymbolCounter], (Element)null, (Level)null, StructuralType.NonStructural, ref _TransactionContainer);
                    // The ElementSet only carries the new instance to HideElements; the instance
                    // itself is deleted by id once its type has been evaluated.
                    ElementSet Delete = new ElementSet();
                    Delete.Insert(CurFamilyInstance);
                    _Document.ActiveView.HideElements(ElementSetConverter.ToIDList(Delete));

                    // When no instance was placed, the type is neither tested nor added to the
                    // results.
                    if (CurFamilyInstance != null && CurFamilyInstance.Symbol != null)
                    {
                        for (int intCounter = 0; intCounter < PlantingFamilyParamenterList.Count; intCounter++)
                        {
                            // Criteria from the previous parameter are dropped because
                            // ReturnFieldValue only appends.
                            ReturnComparisionList.Clear();

                            // Get user specified parameter values
                            ReturnFieldValue(PlantingFamilyParamenterList[intCounter], SearchParameterResults, ref ReturnComparisionList);

                            // Get Plant Parameter
                            bCandidateMatch = true;
                            // Type parameters are read first; the instance is consulted only when
                            // the type has no parameter of that name, as for the placement ID.
                            Autodesk.Revit.DB.Parameter CurParameter = CurFamilyInstance.Symbol.LookupParameter(PlantingFamilyParamenterList[intCounter]);
                            if (CurParameter == null)
                            {
                                // The Ixnelix_ID ( PlantPlacementID ) parameter is on the Planting symbol type
                                CurParameter = CurFamilyInstance.LookupParameter(PlantingFamilyParamenterList[intCounter]);
                            }

                            // If not found, default is true
                            if(CurParameter == null)
                            {
                                // A parameter the family lacks fails the type only when at least
                                // one criterion names it. Unlike the branches below, even a
                                // criterion with an empty value counts here.
                                if(ReturnComparisionList.Count > 0)
                                {
                                    bCandidateMatch = false;
                                }
                            }
                            else
                            {
                                switch (CurParameter.StorageType)
                                {
                                    // ElementId parameters are never compared, so criteria on them
                                    // always pass.
                                    case StorageType.ElementId:
                                        break;
                                    case StorageType.Double:
                                        dblDoubleValue = CurParameter.AsDouble();
                                        foreach (SearchPlantParameter CurSearchPlantParameter in ReturnComparisionList)
                                        {
                                            // Empty criteria are ignored here, so a blank field on
                                            // the form imposes no condition on a parameter the
                                            // family has.
                                            if (CurSearchPlantParameter.Parameter != String.Empty)
                                            {
                                                dblCompareDouble = ValueConversion.ToDouble(CurSearchPlantParameter.Parameter);
                                                switch (CurSearchPlantParameter.ComparisionType)
                                                {
                                                    case PlantFieldsComparisionType.Equal:
                                                        if (dblDoubleValue != dblCompareDouble)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.NotEqual:
                                                        if (dblDoubleValue == dblCompareDouble)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.LessThan:
                                                        // LessThan keeps the type only when the stored value
                                                        // is strictly below the criterion; LessThanOrEqualTo
                                                        // also keeps equality, and the greater-than cases
                                                        // mirror them.
                                                        if (dblDoubleValue >= dblCompareDouble)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.LessThanOrEqualTo:
                                                        if (dblDoubleValue > dblCompareDouble)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.GreaterThan:
                                                        if (dblDoubleValue <= dblCompareDouble)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.GreaterThanOrEqualTo:
                                                        if (dblDoubleValue < dblCompareDouble)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.StartsWith:
                                                        if (!(Convert.ToString(dblDoubleValue).StartsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.EndsWith:
                                                        if (!(Convert.ToString(dblDoubleValue).EndsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.Contains:
                                                        if (!(Convert.ToString(dblDoubleValue).Contains(CurSearchPlantParameter.Parameter)))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            // The first failing criterion stops the loop, so the
                                            // remaining criteria for this field are not evaluated.
                                            if (!bCandidateMatch)
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    case StorageType.Integer:
                                        // Integer criteria are parsed with Convert.ToInt32, which
                                        // throws FormatException for text such as "abc"; this
                                        // method does not catch it.
                                        intIntegerValue = CurParameter.AsInteger();
                                        foreach (SearchPlantParameter CurSearchPlantParameter in ReturnComparisionList)
                                        {
                                            if (CurSearchPlantParameter.Parameter != String.Empty)
                                            {
                                                intCompareInteger = Convert.ToInt32(CurSearchPlantParameter.Parameter);
                                                switch (CurSearchPlantParameter.ComparisionType)
                                                {
                                                    case PlantFieldsComparisionType.Equal:
                                                        if (intIntegerValue != intCompareInteger)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.NotEqual:
                                                        if (intIntegerValue == intCompareInteger)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.LessThan:
                                                        if (intIntegerValue >= intCompareInteger)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.LessThanOrEqualTo:
                                                        if (intIntegerValue > intCompareInteger)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.GreaterThan:
                                                        if (intIntegerValue <= intCompareInteger)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.GreaterThanOrEqualTo:
                                                        if (intIntegerValue < intCompareInteger)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.StartsWith:
                                                        // Integer text tests use the plain decimal form, so
                                                        // 120 passes StartsWith "12" and EndsWith "20".
                                                        if (!(Convert.ToString(intIntegerValue).StartsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.EndsWith:
                                                        if (!(Convert.ToString(intIntegerValue).EndsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.Contains:
                                                        if (!(Convert.ToString(intIntegerValue).Contains(CurSearchPlantParameter.Parameter)))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            if (!bCandidateMatch)
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    case StorageType.String:
                                        // A parameter with no string value is treated as empty, so
                                        // StartsWith, EndsWith, Contains and Equal criteria with
                                        // text fail while NotEqual passes.
                                        strStringValue = CurParameter.AsString() ?? String.Empty;
                                        foreach (SearchPlantParameter CurSearchPlantParameter in ReturnComparisionList)
                                        {
                                            if (CurSearchPlantParameter.Parameter != String.Empty)
                                            {
                                                strCompareString = CurSearchPlantParameter.Parameter;
                                                switch (CurSearchPlantParameter.ComparisionType)
                                                {
                                                    case PlantFieldsComparisionType.Equal:
                                                        // Equal and NotEqual compare ignoring case, so "oak"
                                                        // equals "Oak".
                                                        if (String.Compare(strCompareString, strStringValue, true) != 0)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.NotEqual:
                                                        if (String.Compare(strCompareString, strStringValue, true) == 0)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.LessThan:
                                                        // The criterion is the first argument to
                                                        // String.Compare, so the ordering tests read
                                                        // reversed. LessThan keeps the type only when the
                                                        // result is 1, meaning the criterion sorts after the
                                                        // stored value, and LessThanOrEqualTo rejects only
                                                        // -1. GreaterThan keeps only -1, and
                                                        // GreaterThanOrEqualTo rejects only 1. With stored
                                                        // value "Acer" and criterion "Betula", Acer sorts
                                                        // first, so this is the relation being tested.
                                                        if (String.Compare(strCompareString, strStringValue, true) != 1)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.LessThanOrEqualTo:
                                                        if (String.Compare(strCompareString, strStringValue, true) == -1)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.GreaterThan:
                                                        if (String.Compare(strCompareString, strStringValue, true) != -1)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.GreaterThanOrEqualTo:
                                                        if (String.Compare(strCompareString, strStringValue, true) == 1)
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.StartsWith:
                                                        // StartsWith and EndsWith ignore case under the
                                                        // current culture; Contains gets the same effect by
                                                        // lower-casing both strings.
                                                        if (!strStringValue.StartsWith(strCompareString, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.EndsWith:
                                                        if (!strStringValue.EndsWith(strCompareString, StringComparison.CurrentCultureIgnoreCase))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    case PlantFieldsComparisionType.Contains:
                                                        if (!strStringValue.ToLower().Contains(strCompareString.ToLower()))
                                                        {
                                                            bCandidateMatch = false;
                                                        }
                                                        break;
                                                    default:
                                                        break;
                                                }
                                            }
                                            if (!bCandidateMatch)
                                            {
                                                break;
                                            }
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }

                            // Check for match, otherwise stop evaluation of next parameter
                            if (!bCandidateMatch)
                            {
                                // With a single type left, one failure means nothing can match, so
                                // the method rolls back and stops here.
                                if (intSymbolCount <= 1)
                                {
                                    // Example with three types: two failures bring the count from
                                    // 3 to 1, so a third failure lands here. If any type had
                                    // passed, the count would still be 2 when the last one failed,
                                    // and the search would end normally.
                                    RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantsMatchingCriteriaMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                                    // The rollback also removes the temporary instance of the
                                    // failing type, which is not deleted by id on this path.
                                    _TransactionContainer.Rollback();
                                    return false;
                                }
                                else
                                {
                                    // Rejected types are simply not added to the results; the
                                    // count only tracks how many candidates remain.
                                    intSymbolCount--;
                                }
                                // Leaves the parameter loop at the first failing parameter, so
                                // later parameters are not read for this type.
                                break;
                            }
                        }
                        // bCandidateMatch still reflects the last parameter tested, which is true
                        // only when every parameter passed, since any failure breaks out above.
                        if (bCandidateMatch)
                        {
                            _SearchSymbolList.Add(_SymbolList[SymbolCounter]);
                        }

                        // The temporary instance is deleted inside its own inner transaction
                        // before the next candidate is placed; the outer rollback below still
                        // undoes the whole sequence.
                        _TransactionContainer.BeginTransaction();
                        _Document.Delete(CurFamilyInstance.Id);
                        _TransactionContainer.EndTransaction();
                    }
                }
                // Don't save in a default project.
                _TransactionContainer.Rollback();
            }
            // Reached after a completed search; _SearchSymbolList then holds the passing types in
            // their input order.
            return true;
        }

        //
        // Function:  FindFamilyTypes
        //
        public static bool FindFamilyTypes(String _strSearchFormName, Document _Document, ref List<FamilyTypeContainer> _SearchFamilyTypeList)
        {
            // Shows the search form and filters _SearchFamilyTypeList against the criteria without
            // touching any document; a cancelled form returns false and leaves the list unchanged.
            using (PlantSearchForm SearchPlantsForm = new PlantSearchForm(_strSearchFormName, _Document))
            {
                SearchPlantsForm.ShowDialog();
                if (SearchPlantsForm.DialogResult != System.Windows.Forms.DialogResult.OK)
                {
                    return false;
                }
                List<KeyValuePair<string, SearchPlantParameter>> SearchParameterResults = SearchPlantsForm.SearchParameterResults;
                return SearchFamilyList(SearchParameterResults, ref _SearchFamilyTypeList);
            }
        }

        //
        // Function:  SearchFamilyList
        //
        private static bool SearchFamilyList(List<KeyValuePair<string, SearchPlantParameter>> _SearchParameterResults, ref List<FamilyTypeContainer> _SearchFamilyTypeList)
        {
            // Tests the values stored in each Selected container, not values in a document,
            // against the criteria. It works on new containers built from the caller's ones and
            // marks those that fail as Excluded. On success it replaces the contents of
            // _SearchFamilyTypeList with the new containers, so the caller sees the statuses.
            // Returns false for an empty list, or when a failure occurs while the count below is
            // 1.
            PlantField PlantField = PlantField.None;
            bool bCandidateMatch = false;
            double dblUserDefinedValue = 0.0;
            double dblPlantingParameterValue = 0.0;
            int intUserDefinedValue = 0;
            int intPlantingParameterValue = 0;
            string strUserDefinedValue = String.Empty;
            string strPlantingParameterValue = String.Empty;
            int intFamilyTypeCount = 0;
            List<FamilyTypeContainer> FamilyTypeContainerList = null;

            // An empty list is reported to the user and the method returns false before any
            // comparison.
            if (_SearchFamilyTypeList.Count == 0)
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantsFoundMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                return false;
            }

            // Create family type duplicate list
            FamilyTypeContainerList = new List<FamilyTypeContainer>();
            foreach (FamilyTypeContainer FamilyTypeContainer in _SearchFamilyTypeList)
            {
                // Each new container is built from the same type wrapper and parameter list as the
                // original; only the Selected status is carried over explicitly.
                FamilyTypeContainer CurFamilyTypeContainer = new FamilyTypeContainer(FamilyTypeContainer.FamilyTypeWrapper, FamilyTypeContainer.FamilyParameterList);
                // Preserve the current status in our copy, so only the initially selected parameters will be
                // modified.
                if (FamilyTypeContainer.Status == FamilyParameterWrapperStatus.Selected)
                {
                    CurFamilyTypeContainer.Status = FamilyParameterWrapperStatus.Selected;
                }
                FamilyTypeContainerList.Add(CurFamilyTypeContainer);
            }

            // Counts every container, selected or not; each failure lowers it, and a failure while
            // it is 1 ends the search with a message. With four containers of which only one is
            // Selected, that one failing lowers the count to 3 and is just marked Excluded.
            intFamilyTypeCount = FamilyTypeContainerList.Count;
            List<SearchPlantParameter> ReturnComparisionList = new List<SearchPlantParameter>();
            FamilyTypeContainer CurFamilyTypeContainer2 = null;
            for (int intFamilyListCounter = 0; intFamilyListCounter < FamilyTypeContainerList.Count; intFamilyListCounter++)
            {
                CurFamilyTypeContainer2 = FamilyTypeContainerList[intFamilyListCounter];
                // Containers that are not Selected are passed through untested.
                if (CurFamilyTypeContainer2.Status == FamilyParameterWrapperStatus.Selected)
                {
                    FamilyParameterWrapper CurFamilyParameterWrapper = null;
                    for (int intFreeParameterCounter = 0; intFreeParameterCounter < CurFamilyTypeContainer2.FamilyParameterList.Count; intFreeParameterCounter++)
                    {
                        CurFamilyParameterWrapper = CurFamilyTypeContainer2.FamilyParameterList[intFreeParameterCounter];
                        if (CurFamilyParameterWrapper != null)
                        {

                            // Parameters whose names map to no PlantField are skipped entirely.
                            PlantField = ManagePlants.GetPlantFieldFromParamenter(CurFamilyParameterWrapper.ParameterName);
                            if (PlantField != PlantField.None)
                            {
                                ReturnComparisionList.Clear();
                                ReturnFieldValue(CurFamilyParameterWrapper.ParameterName, _SearchParameterResults, ref ReturnComparisionList);

							    bCandidateMatch = true;
                                // HasValue false means the stored value is undefined; that fails
                                // the type only when the user gave a criterion for this field,
                                // even a blank one.
                                if (!CurFamilyTypeContainer2.HasValue(intFreeParameterCounter))
                                {
									// Indicates that the parameter is undefined
                                    if (ReturnComparisionList.Count > 0)
                                    {
                                        bCandidateMatch = false;
                                    }
                                }
                                else
                                {
                                    switch (CurFamilyParameterWrapper.StorageType)
                                    {
                                        case StorageType.ElementId:
                                        break;
                                        case StorageType.Double:
                                        {
                                            // When the stored value cannot be read as a double, no
                                            // criterion is checked, so the type passes this field.
                                            if (CurFamilyTypeContainer2.GetDoubleValue(intFreeParameterCounter, ref dblPlantingParameterValue))
                                            {
                                                foreach (SearchPlantParameter CurSearchPlantParameter in ReturnComparisionList)
                                                {
                                                    if (CurSearchPlantParameter.Parameter != String.Empty)
                                                    {
                                                        dblUserDefinedValue = ValueConversion.ToDouble(CurSearchPlantParameter.Parameter);
                                                        switch (CurSearchPlantParameter.ComparisionType)
                                                        {
                                                            case PlantFieldsComparisionType.Equal:
                                                            {
                                                                if (dblPlantingParameterValue != dblUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.NotEqual:
                                                            {
                                                                if (dblPlantingParameterValue == dblUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.LessThan:
                                                            {
                                                                if (dblPlantingParameterValue >= dblUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.LessThanOrEqualTo:
                                                            {
                                                                if (dblPlantingParameterValue > dblUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.GreaterThan:
                                                            {
                                                                if (dblPlantingParameterValue <= dblUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.GreaterThanOrEqualTo:
                                                            {
                                                                if (dblPlantingParameterValue < dblUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.StartsWith:
                                                            {
                                                                if (!(Convert.ToString(dblPlantingParameterValue).StartsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.EndsWith:
                                                            {
                                                                if (!(Convert.ToString(dblPlantingParameterValue).EndsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.Contains:
                                                            {
                                                                if (!(Convert.ToString(dblPlantingParameterValue).Contains(CurSearchPlantParameter.Parameter)))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            default:
                                                            break;
                                                        }
                                                    }
                                                    if (!bCandidateMatch)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                        case StorageType.Integer:
                                        {
                                            // If GetIntegerValue fails, the field is left
                                            // unchecked and the type passes it.
                                            if(CurFamilyTypeContainer2.GetIntegerValue(intFreeParameterCounter, ref intPlantingParameterValue))
                                            {
                                                foreach (SearchPlantParameter CurSearchPlantParameter in ReturnComparisionList)
                                                {
                                                    if (CurSearchPlantParameter.Parameter != String.Empty)
                                                    {
                                                        // Convert.ToInt32 throws FormatException on
                                                        // non-numeric criteria; it is not caught here.
                                                        intUserDefinedValue = Convert.ToInt32(CurSearchPlantParameter.Parameter);
                                                        switch (CurSearchPlantParameter.ComparisionType)
                                                        {
                                                            case PlantFieldsComparisionType.Equal:
                                                            {
                                                                if (intPlantingParameterValue != intUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.NotEqual:
                                                            {
                                                                if (intPlantingParameterValue == intUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.LessThan:
                                                            {
                                                                if (intPlantingParameterValue >= intUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.LessThanOrEqualTo:
                                                            {
                                                                if (intPlantingParameterValue > intUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.GreaterThan:
                                                            {
                                                                if (intPlantingParameterValue <= intUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.GreaterThanOrEqualTo:
                                                            {
                                                                if (intPlantingParameterValue < intUserDefinedValue)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.StartsWith:
                                                            {
                                                                if (!(Convert.ToString(intPlantingParameterValue).StartsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.EndsWith:
                                                            {
                                                                if (!(Convert.ToString(intPlantingParameterValue).EndsWith(CurSearchPlantParameter.Parameter, StringComparison.CurrentCultureIgnoreCase)))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.Contains:
                                                            {
                                                                if (!(Convert.ToString(intPlantingParameterValue).Contains(CurSearchPlantParameter.Parameter)))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            default:
                                                            break;
                                                        }
                                                    }
                                                    if (!bCandidateMatch)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                        case StorageType.String:
                                        {
                                            // Strings follow the same rule: if the container
                                            // cannot give one, the criteria for this field are
                                            // skipped.
                                            if(CurFamilyTypeContainer2.GetStringValue(intFreeParameterCounter, ref strPlantingParameterValue))
                                            {
                                                foreach (SearchPlantParameter CurSearchPlantParameter in ReturnComparisionList)
                                                {
                                                    if (CurSearchPlantParameter.Parameter != String.Empty)
                                                    {
                                                        strUserDefinedValue = CurSearchPlantParameter.Parameter;
                                                        switch (CurSearchPlantParameter.ComparisionType)
                                                        {
                                                            case PlantFieldsComparisionType.Equal:
                                                            {
                                                                if (String.Compare(strUserDefinedValue, strPlantingParameterValue, true) != 0)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.NotEqual:
                                                            {
                                                                if (String.Compare(strUserDefinedValue, strPlantingParameterValue, true) == 0)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.LessThan:
                                                            {
                                                                // Ordering tests pass the criterion first to
                                                                // String.Compare, as in FindFamilySymbols, so
                                                                // LessThan keeps only a result of 1 and GreaterThan
                                                                // only -1.
                                                                if (String.Compare(strUserDefinedValue, strPlantingParameterValue, true) != 1)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.LessThanOrEqualTo:
                                                            {
                                                                if (String.Compare(strUserDefinedValue, strPlantingParameterValue, true) == -1)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.GreaterThan:
                                                            {
                                                                if (String.Compare(strUserDefinedValue, strPlantingParameterValue, true) != -1)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.GreaterThanOrEqualTo:
                                                            {
                                                                if (String.Compare(strUserDefinedValue, strPlantingParameterValue, true) == 1)
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.StartsWith:
                                                            {
                                                                if (!strPlantingParameterValue.StartsWith(strUserDefinedValue, StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.EndsWith:
                                                            {
                                                                if (!strPlantingParameterValue.EndsWith(strUserDefinedValue, StringComparison.CurrentCultureIgnoreCase))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            case PlantFieldsComparisionType.Contains:
                                                            {
                                                                // Contains lower-cases both sides so the test
                                                                // ignores case.
                                                                if (!strPlantingParameterValue.ToLower().Contains(strUserDefinedValue.ToLower()))
                                                                {
                                                                    bCandidateMatch = false;
                                                                }
                                                                break;
                                                            }
                                                            default:
                                                            break;
                                                        }
                                                    }
                                                    if (!bCandidateMatch)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            break;
                                        }
                                        default:
                                        {
                                            break;
                                        }
                                    }
                                }

                                // Check for match, otherwise stop evaluation of next parameter
                                if (!bCandidateMatch)
                                {
                                    // Returning here skips the final copy, so
                                    // _SearchFamilyTypeList keeps its original containers and
                                    // statuses.
                                    if (intFamilyTypeCount <= 1)
                                    {
                                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantsMatchingCriteriaMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                                        return false;
                                    }
                                    else
                                    {
                                        // Only the copy is marked Excluded; the break then moves
                                        // the search to the next container.
                                        CurFamilyTypeContainer2.Status = FamilyParameterWrapperStatus.Excluded;
                                        intFamilyTypeCount--;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            // The caller's list is emptied and refilled with the copies, in the original order, so
            // the Excluded marks become visible to the caller.
            _SearchFamilyTypeList.Clear();
            foreach (FamilyTypeContainer CurFamilyTypeContainer in FamilyTypeContainerList)
            {
                _SearchFamilyTypeList.Add(CurFamilyTypeContainer);
            }
            return true;
        }

        //
        // Function: FindTemplateFileName
        //
        public static bool FindTemplateFileName(Document _Document, ref string _strTemplateFileName, bool _bIssueWarning)
        {
            // Finds the planting family template (.rft), trying these sources in turn. First comes
            // the path saved under the "TemplateFileName" setting, if that file exists. Next is a
            // recursive search under the grandparent of each Revit library path, then the template
            // entries in the Revit ini file. Last, when _bIssueWarning is set, the user picks a
            // file in a dialog. Any path found after the saved one is written back to the setting.
            // Returns false when nothing is found, the dialog is cancelled, or the ini file is
            // absent.
            bool bRetVal = false;
            string strSettingName = "TemplateFileName";

            // The setting read writes into _strTemplateFileName even when that file no longer
            // exists; later steps overwrite it.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting(strSettingName, ref _strTemplateFileName) || !File.Exists(_strTemplateFileName))
            {
                // A null document skips the library-path search and goes straight to the ini file.
                if (_Document != null)
                {
                    string strTemplateFileName = string.Empty;
                    string strTemplateFolderName = String.Empty;

                    IDictionary<string, string> strFamilyPaths = _Document.Application.GetLibraryPaths();
                    if (strFamilyPaths != null && strFamilyPaths.Count > 0)
                    {
                        foreach (string strFamilyPath in strFamilyPaths.Values)
                        {
                            DirectoryInfo CurDirectoryInfo = new DirectoryInfo(strFamilyPath);
                            DirectoryInfo TemplateDirectoryInfo = null;
                            if (CurDirectoryInfo.Parent != null)
                            {
                                // Templates are looked for two levels above each library folder:
                                // for a library path A\B\C the search starts at A. A path with no
                                // grandparent is skipped.
                                TemplateDirectoryInfo = CurDirectoryInfo.Parent.Parent;
                            }
                            if (TemplateDirectoryInfo != null)
                            {
                                // The template and folder names are set from the document's
                                // display units only while they are empty, so the first library
                                // path fixes them for the rest. A unit system that is neither
                                // imperial nor metric leaves both empty.
                                if (_Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                                {
                                    if (strTemplateFileName == String.Empty)
                                    {
                                        strTemplateFileName = ApplicationUtility.GetString("PlantingImperialTemplate") + ".rft";
                                    }
                                    if (strTemplateFolderName == String.Empty)
                                    {
                                        strTemplateFolderName = ApplicationUtility.GetString("ENU-ImperialTemplateFolderName");
                                    }
                                }
                                else if (_Document.DisplayUnitSystem == DisplayUnit.METRIC)
                                {
                                    if (strTemplateFileName == String.Empty)
                                    {
                                        strTemplateFileName = ApplicationUtility.GetString("PlantingMetricTemplate") + ".rft";
                                    }
                                    if (strTemplateFolderName == String.Empty)
                                    {
                                        strTemplateFolderName = ApplicationUtility.GetString("ENU-MetricTemplateFolderName");
                                    }
                                }

                                if (TemplateDirectoryInfo.Exists)
                                {
                                    try
                                    {
                                        // Searches recursively for folders with the template
                                        // folder name, then recursively inside each one for the
                                        // template file; the first file found ends all three
                                        // loops.
                                        DirectoryInfo[] TemplateDirectories = TemplateDirectoryInfo.GetDirectories(strTemplateFolderName, SearchOption.AllDirectories);
                                        foreach (DirectoryInfo TemplateDirectory in TemplateDirectories)
                                        {
                                            FileInfo[] TemplateFiles = TemplateDirectory.GetFiles(strTemplateFileName, SearchOption.AllDirectories);
                                            foreach (FileInfo TemplateFile in TemplateFiles)
                                            {
                                                if (TemplateFile.Exists)
                                                {
                                                    _strTemplateFileName = TemplateFile.FullName;
                                                    bRetVal = true;
                                                    break;
                                                }
                                            }
                                            if (bRetVal)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    catch (System.UnauthorizedAccessException)
                                    {
                                        // A folder that cannot be read, or no longer exists, moves
                                        // the search on to the next library path.
                                        continue;
                                    }
                                    catch (System.IO.DirectoryNotFoundException)
                                    {
                                        continue;
                                    }
                                }
                            }
                            if (bRetVal)
                            {
                                break;
                            }
                        }
                    }
                }

                if (!bRetVal)
                {
                    string strTempString = string.Empty;
                    string strTempString2 = string.Empty;
                    int intTempValue = -1;
                    // Without the ini file there is no further automatic source; the dialog step
                    // is skipped and false is returned.
                    if (!File.Exists(ApplicationUtility.RevitIniFilename))
                    {
                        if (_bIssueWarning)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("RevitINIFileMissingMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                        }
                        return false;
                    }

                    // The ini file is opened for reading while other processes may still read and
                    // write it, and is read line by line as ASCII.
                    Stream AcadIniFileStream = new FileStream(ApplicationUtility.RevitIniFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader FileStreamReader = new StreamReader(AcadIniFileStream, Encoding.ASCII);
                    while ((strTempString = FileStreamReader.ReadLine()) != null)
                    {
                        // A family template path line supplies a folder: the text after its first
                        // '=' gets a trailing backslash and, if the line mentions the imperial
                        // folder, the imperial template name, otherwise the metric one, plus
                        // ".rft". For a line "K=D" this gives "D\" followed by the template name
                        // and ".rft".
                        if (strTempString.Contains(ApplicationUtility.GetString("FamilyTemplatePath")))
                        {
                            strTempString2 = string.Empty;
                            intTempValue = strTempString.IndexOf('=');
                            // With no '=' or nothing after it, the folder stays empty and
                            // File.Exists tests a bare file name relative to the current
                            // directory.
                            if (intTempValue >= 0 && intTempValue < strTempString.Length - 1)
                            {
                                strTempString2 = strTempString.Substring(intTempValue + 1);
                                if (!strTempString2.EndsWith("\\"))
                                {
                                    strTempString2 += "\\";
                                }
                            }
                            if (strTempString.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                            {
                                _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("PlantingImperialTemplate");
                            }
                            else
                            {
                                _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("PlantingMetricTemplate");
                            }
                            _strTemplateFileName = _strTemplateFileName + ".rft";
                            if (File.Exists(_strTemplateFileName))
                            {
                                // Template file name found.
                                bRetVal = true;
                                break;
                            }
                            // A candidate that does not exist is cleared, and scanning continues
                            // with the next line.
                            _strTemplateFileName = String.Empty;
                        }
                        else if (String.Compare(strTempString, ApplicationUtility.GetString("ContentInstalledName"), true) == 0)
                        {
                            // After the line equal to the content-installed name, the rest of the
                            // file is scanned for imperial or metric cab lines, handled like the
                            // template path lines above. The outer loop then stops whether or not
                            // a file was found.
                            while ((strTempString = FileStreamReader.ReadLine()) != null)
                            {
                                if (strTempString.Contains(ApplicationUtility.GetString("ImperialTemplateCabName")) ||
                                    strTempString.Contains(ApplicationUtility.GetString("MetricTemplateCabName")))
                                {
                                    strTempString2 = string.Empty;
                                    intTempValue = strTempString.IndexOf('=');
                                    if (intTempValue >= 0 && intTempValue < strTempString.Length - 1)
                                    {
                                        strTempString2 = strTempString.Substring(intTempValue + 1);
                                        if (!strTempString2.EndsWith("\\"))
                                        {
                                            strTempString2 += "\\";
                                        }
                                    }
                                    if (strTempString.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                                    {
                                        _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("PlantingImperialTemplate");
                                    }
                                    else
                                    {
                                        _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("PlantingMetricTemplate");
                                    }
                                    _strTemplateFileName = _strTemplateFileName + ".rft";
                                    if (File.Exists(_strTemplateFileName))
                                    {
                                        // Template file name found.
                                        bRetVal = true;
                                        break;
                                    }
                                    _strTemplateFileName = String.Empty;
                                }
                            }
                            break;
                        }
                    }
                    // Closing the reader also closes the FileStream beneath it.
                    FileStreamReader.Close();
                }

                // If not found, give the user a chance to pick the template
                if (!bRetVal)
                {
                    // Only when warnings are allowed is the user told and offered a file dialog;
                    // otherwise the method returns false and saves no setting.
                    if (_bIssueWarning)
                    {
                        // Template file name not found.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoPlantingRFTMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);

                        using (OpenFileDialog SaveFileDialog = new OpenFileDialog())
                        {
                            SaveFileDialog.Title = EPShared.LocalRM.GetString("TemplateNotLoadedErrorMessage");
                            SaveFileDialog.RestoreDirectory = true;
                            SaveFileDialog.Filter = ApplicationUtility.GetString("TemplateFilePickerFilter");
                            DialogResult CurDialogResult = SaveFileDialog.ShowDialog();
                            // Only Cancel aborts; any other result accepts the chosen file name,
                            // which is then saved to the setting.
                            if (CurDialogResult == DialogResult.Cancel)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("TemplateNotPickedFamilyNotCreatedMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                                return false;
                            }
                            _strTemplateFileName = SaveFileDialog.FileName;
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // Automatically save the populate or user selected template file name
                ApplicationUtility.Settings.eplSetE_SetSetting(strSettingName, _strTemplateFileName);
            }
            else
            {
                // The saved template still exists, so it is used as is and the setting is not
                // rewritten.
                bRetVal = true;
            }
            return bRetVal;
        }

        //
        // Function: FindMixTemplateFileName
        //
        public static bool FindMixTemplateFileName(Document _Document, ref string _strTemplateFileName, bool _bIssueWarning)
        {
            // Same search as FindTemplateFileName, but for the generic-model template used by
            // plant-mix and patio/walk families, saved under "GenericTemplateFileName".
            bool bRetVal = false;
            string strSettingName = "GenericTemplateFileName";

            // The saved generic template is reused when it still exists; otherwise the search
            // below runs and its result is saved.
            if (!ApplicationUtility.Settings.eplSetE_GetSetting(strSettingName, ref _strTemplateFileName) || !File.Exists(_strTemplateFileName))
            {
                if (_Document != null)
                {
                    string strTemplateFileName = string.Empty;
                    string strTemplateFolderName = String.Empty;

                    // The library-path, ini-file and dialog steps mirror FindTemplateFileName,
                    // only with the generic imperial and metric template names.
                    IDictionary<string, string> strFamilyPaths = _Document.Application.GetLibraryPaths();
                    if (strFamilyPaths != null && strFamilyPaths.Count > 0)
                    {
                        foreach (string strFamilyPath in strFamilyPaths.Values)
                        {
                            DirectoryInfo CurDirectoryInfo = new DirectoryInfo(strFamilyPath);
                            DirectoryInfo TemplateDirectoryInfo = null;
                            if (CurDirectoryInfo.Parent != null)
                            {
                                TemplateDirectoryInfo = CurDirectoryInfo.Parent.Parent;
                            }
                            if (TemplateDirectoryInfo != null)
                            {
                                if (_Document.DisplayUnitSystem == DisplayUnit.IMPERIAL)
                                {
                                    if (strTemplateFileName == String.Empty)
                                    {
                                        strTemplateFileName = ApplicationUtility.GetString("GenericImperialTemplate") + ".rft";
                                    }
                                    if (strTemplateFolderName == String.Empty)
                                    {
                                        strTemplateFolderName = ApplicationUtility.GetString("ENU-ImperialTemplateFolderName");
                                    }
                                }
                                else if (_Document.DisplayUnitSystem == DisplayUnit.METRIC)
                                {
                                    if (strTemplateFileName == String.Empty)
                                    {
                                        strTemplateFileName = ApplicationUtility.GetString("GenericMetricTemplate") + ".rft";
                                    }
                                    if (strTemplateFolderName == String.Empty)
                                    {
                                        strTemplateFolderName = ApplicationUtility.GetString("ENU-MetricTemplateFolderName");
                                    }
                                }

                                if (TemplateDirectoryInfo.Exists)
                                {
                                    try
                                    {
                                        DirectoryInfo[] TemplateDirectories = TemplateDirectoryInfo.GetDirectories(strTemplateFolderName, SearchOption.AllDirectories);
                                        foreach (DirectoryInfo TemplateDirectory in TemplateDirectories)
                                        {
                                            FileInfo[] TemplateFiles = TemplateDirectory.GetFiles(strTemplateFileName, SearchOption.AllDirectories);
                                            foreach (FileInfo TemplateFile in TemplateFiles)
                                            {
                                                if (TemplateFile.Exists)
                                                {
                                                    _strTemplateFileName = TemplateFile.FullName;
                                                    bRetVal = true;
                                                    break;
                                                }
                                            }
                                            if (bRetVal)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    catch (System.UnauthorizedAccessException)
                                    {
                                        continue;
                                    }
                                    catch (System.IO.DirectoryNotFoundException)
                                    {
                                        continue;
                                    }
                                }
                            }
                            if (bRetVal)
                            {
                                break;
                            }
                        }
                    }
                }

                if (!bRetVal)
                {
                    string strTempString = string.Empty;
                    string strTempString2 = string.Empty;
                    int intTempValue = -1;
                    if (!File.Exists(ApplicationUtility.RevitIniFilename))
                    {
                        if (_bIssueWarning)
                        {
                            RevitMessageBox.Show(EPShared.LocalRM.GetString("RevitINIFileMissingMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                        }
                        return false;
                    }

                    Stream AcadIniFileStream = new FileStream(ApplicationUtility.RevitIniFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader FileStreamReader = new StreamReader(AcadIniFileStream, Encoding.ASCII);
                    while ((strTempString = FileStreamReader.ReadLine()) != null)
                    {
                        if (strTempString.Contains(ApplicationUtility.GetString("FamilyTemplatePath")))
                        {
                            strTempString2 = string.Empty;
                            intTempValue = strTempString.IndexOf('=');
                            if (intTempValue >= 0 && intTempValue < strTempString.Length - 1)
                            {
                                strTempString2 = strTempString.Substring(intTempValue + 1);
                                if (!strTempString2.EndsWith("\\"))
                                {
                                    strTempString2 += "\\";
                                }
                            }
                            if (strTempString.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                            {
                                _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("GenericImperialTemplate");
                            }
                            else
                            {
                                _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("GenericMetricTemplate");
                            }
                            _strTemplateFileName = _strTemplateFileName + ".rft";
                            if (File.Exists(_strTemplateFileName))
                            {
                                // Template file name found.
                                bRetVal = true;
                                break;
                            }
                            _strTemplateFileName = String.Empty;
                        }
                        else if (String.Compare(strTempString, ApplicationUtility.GetString("ContentInstalledName"), true) == 0)
                        {
                            while ((strTempString = FileStreamReader.ReadLine()) != null)
                            {
                                if (strTempString.Contains(ApplicationUtility.GetString("ImperialTemplateCabName")) ||
                                    strTempString.Contains(ApplicationUtility.GetString("MetricTemplateCabName")))
                                {
                                    strTempString2 = string.Empty;
                                    intTempValue = strTempString.IndexOf('=');
                                    if (intTempValue >= 0 && intTempValue < strTempString.Length - 1)
                                    {
                                        strTempString2 = strTempString.Substring(intTempValue + 1);
                                        if (!strTempString2.EndsWith("\\"))
                                        {
                                            strTempString2 += "\\";
                                        }
                                    }
                                    if (strTempString.Contains(ApplicationUtility.GetString("ENU-ImperialTemplateFolderName")))
                                    {
                                        _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("GenericImperialTemplate");
                                    }
                                    else
                                    {
                                        _strTemplateFileName = strTempString2 + ApplicationUtility.GetString("GenericMetricTemplate");
                                    }
                                    _strTemplateFileName = _strTemplateFileName + ".rft";
                                    if (File.Exists(_strTemplateFileName))
                                    {
                                        // Template file name found.
                                        bRetVal = true;
                                        break;
                                    }
                                    _strTemplateFileName = String.Empty;
                                }
                            }
                            break;
                        }
                    }
                    FileStreamReader.Close();
                }

                // If not found, give the user a chance to pick the template
                if (!bRetVal)
                {
                    if (_bIssueWarning)
                    {
                        // Template file name not found.
                        RevitMessageBox.Show(EPShared.LocalRM.GetString("NoGenericModelRFTMessage"), EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);

                        using (OpenFileDialog SaveFileDialog = new OpenFileDialog())
                        {
                            SaveFileDialog.Title = EPShared.LocalRM.GetString("TemplateNotLoadedErrorMessage");
                            SaveFileDialog.RestoreDirectory = true;
                            SaveFileDialog.Filter = ApplicationUtility.GetString("TemplateFilePickerFilter");
                            DialogResult CurDialogResult = SaveFileDialog.ShowDialog();
                            if (CurDialogResult == DialogResult.Cancel)
                            {
                                // Unlike the planting version, Cancel returns false without an
                                // error message; SetupMixFamilyDocument then stops before creating
                                // a transaction.
                                return false;
                            }
                            _strTemplateFileName = SaveFileDialog.FileName;
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                // Automatically save the populate or user selected template file name
                ApplicationUtility.Settings.eplSetE_SetSetting(strSettingName, _strTemplateFileName);
            }
            else
            {
                bRetVal = true;
            }
            return bRetVal;
        }

        //
        // Function: IsTypeNameDuplicate
        //
        public static bool IsTypeNameDuplicate(List<string> _CurStringList, string _strQueryTypeName)
        {
            // True when any entry equals the name ignoring case, so "Oak" and "oak" count as the
            // same type name.
            foreach(string Curstring in _CurStringList)
            {
                if (string.Compare(Curstring, _strQueryTypeName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        //
        // Function: GetUniqueTypeName
        //
        public static string GetUniqueTypeName(List<string> _CurStringList, string _strQueryTypeName)
        {
            // Returns the name unchanged if it is free; otherwise it derives a new one and
            // recurses until it finds a free name. If the text after the last space is all digits,
            // that number is incremented; otherwise " 1" is appended. So "Oak" becomes "Oak 1",
            // "Oak 1" becomes "Oak 2", and "Oak 2a" becomes "Oak 2a 1". Leading zeros are lost
            // ("Oak 007" gives "Oak 8"), and a number beyond Int32 makes Convert.ToInt32 throw
            // OverflowException.
            foreach (string Curstring in _CurStringList)
            {
                if (string.Compare(Curstring, _strQueryTypeName, true) == 0)
                {
                    string strBaseString = String.Empty;
                    string strAppendNumber = String.Empty;

                    int intPosition = _strQueryTypeName.LastIndexOf(" ");
                    // The space must be neither the first nor the last character; "Oak " or " 5"
                    // fall through and get " 1" appended to the whole name.
                    if (intPosition > 0 && intPosition < _strQueryTypeName.Length - 1)
                    {
                        strBaseString= _strQueryTypeName.Substring(0, intPosition);
                        int intCounter = intPosition + 1;
                        while (intCounter < _strQueryTypeName.Length)
                        {
                            if (Char.IsDigit(_strQueryTypeName[intCounter]))
                            {
                                // Make sure have all digits in the number
                                strAppendNumber += _strQueryTypeName[intCounter].ToString();
                            }
                            else
                            {
                                // Have a letter not in a number
                                strAppendNumber = String.Empty;
                                // A non-digit after the last space means the tail is not a
                                // counter, so the whole name becomes the base.
                                break;
                            }
                            intCounter++;
                        }
                    }
                    if (strAppendNumber == String.Empty)
                    {
                        strBaseString = _strQueryTypeName;
                        strAppendNumber = "1";
                    }
                    else
                    {
                        strAppendNumber = Convert.ToString(Convert.ToInt32(strAppendNumber) + 1);
                    }
                    // Recursion stops once the candidate matches no entry; each step raises the
                    // counter by one, so there is at most one step per entry in the list.
                    return GetUniqueTypeName(_CurStringList, strBaseString + " " + strAppendNumber);
                }
            }
            return _strQueryTypeName;
        }

        //
        // Function: IsTypeNameDuplicate
        //
        private static bool IsTypeNameDuplicate(FamilyTypeSet _CurFamilyTypeSet, string _strQueryTypeName)
        {
            // Same case-insensitive test as the list overload, over the names of the family's
            // types.
            foreach (FamilyType CurFamilyType in _CurFamilyTypeSet)
            {
                if (string.Compare(CurFamilyType.Name, _strQueryTypeName, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        //
        // Function: DeleteDuplicateTypeName
        //
        private static void DeleteDuplicateTypeName(FamilyManager _CurFamilyManager, string _strQueryTypeName)
        {
            // Makes the first type whose name matches, ignoring case, the current type and deletes
            // it; only one type is removed, and FamilyManager.CurrentType is changed as a side
            // effect.
            foreach (FamilyType CurFamilyType in _CurFamilyManager.Types)
            {
                if (string.Compare(CurFamilyType.Name, _strQueryTypeName, true) == 0)
                {
                    _CurFamilyManager.CurrentType = CurFamilyType;
                    _CurFamilyManager.DeleteCurrentType();
                    return;
                }
            }
            return;
        }

        //
        // Function: GetUniqueTypeName
        //
        private static string GetUniqueTypeName(FamilyTypeSet _CurFamilyTypeSet, string _strQueryTypeName)
        {
            // Same naming rule as the list overload, checked against the family's existing type
            // names, as CreateNew*FamilyDocument do before each NewType.
            foreach (FamilyType CurFamilyType in _CurFamilyTypeSet)
            {
                if (string.Compare(CurFamilyType.Name, _strQueryTypeName, true) == 0)
                {
                    string strBaseString = String.Empty;
                    string strAppendNumber = String.Empty;

                    int intPosition = _strQueryTypeName.LastIndexOf(" ");
                    if (intPosition > 0 && intPosition < _strQueryTypeName.Length - 1)
                    {
                        strBaseString = _strQueryTypeName.Substring(0, intPosition);
                        int intCounter = intPosition + 1;
                        while (intCounter < _strQueryTypeName.Length)
                        {
                            if (Char.IsDigit(_strQueryTypeName[intCounter]))
                            {
                                // Make sure have all digits in the number
                                strAppendNumber += _strQueryTypeName[intCounter].ToString();
                            }
                            else
                            {
                                // Have a letter not in a number
                                strAppendNumber = String.Empty;
                                break;
                            }
                            intCounter++;
                        }
                    }
                    if (strAppendNumber == String.Empty)
                    {
                        strBaseString = _strQueryTypeName;
                        strAppendNumber = "1";
                    }
                    else
                    {
                        strAppendNumber = Convert.ToString(Convert.ToInt32(strAppendNumber) + 1);
                    }
                    return GetUniqueTypeName(_CurFamilyTypeSet, strBaseString + " " + strAppendNumber);
                }
            }
            return _strQueryTypeName;
        }
        
		//
		// Function: CreateNewMixFamilyDocument
		//
		public static bool CreateNewMixFamilyDocument(Document _ActiveDocument,
			                                          List<FamilyTypeContainer> _PlantListFamilyTypeList, DialogType _Type,
			                                          string _strNewFilename)
		{
			// Builds or updates a plant-mix or patio/walk family. SetupMixFamilyDocument opens the
			// target and collects its parameters. Then one family type is made per container with
			// a non-empty name, and its values are written in two passes: plain values first,
			// formulas second. The transaction is committed, and the document is saved to
			// _strNewFilename unless it is the active one.
			double dblValue = 0.0;
			string strValue = string.Empty;
			int intValue = 0;
			ElementId CurElementId = null;

			// Set when an element-id assignment is rejected with the recognised out-of-range
			// message; the user is warned only after the family has been saved.
			bool bWarnUserAboutBadParameter = false;
			bool bIsActiveDocument = false;
			bool bIsDocumentOpen = false;
			Document CurDocument = _ActiveDocument;
			TransactionContainer TransactionContainer = null;

			List<FamilyParameter> NewFamilyParameterList = new List<FamilyParameter>();

			// On failure no transaction has been started, so there is nothing to undo.
			if (!SetupMixFamilyDocument(_ActiveDocument, _strNewFilename, _Type,
				ref bIsActiveDocument, ref bIsDocumentOpen, ref CurDocument, ref TransactionContainer,
				ref NewFamilyParameterList))
			{
				return false;
			}

			// These two flags carry the user's single answer about clashing type names across all
			// containers.
			bool bDuplicateTypeNameAppended = false;
			bool bDuplicateProcessed = false;
			FamilyType CurFamilyType = null;
			string strFormula = string.Empty;

			ProgressBarForm Dlg = new ProgressBarForm();
			Dlg.MinValue = 0;
			Dlg.MaxValue = _PlantListFamilyTypeList.Count;
			// An empty list would give the bar a zero range, so 30 is used instead.
			if (_PlantListFamilyTypeList.Count <= 0)
			{
				Dlg.MaxValue = 30;
			}
			Dlg.Message = EPShared.LocalRM.GetString("ProgressbarCreatingFamilyMessage");
			Dlg.ShowForm();
			Dlg.Refresh();

			for (int intNewFamilyTypeCounter = 0; intNewFamilyTypeCounter < _PlantListFamilyTypeList.Count; intNewFamilyTypeCounter++)
			{
				// Containers with an empty type name create no type.
				if (_PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName != String.Empty)
				{
					// Once the user has agreed to number duplicates, every later name goes through
					// GetUniqueTypeName, which leaves free names unchanged.
					if (bDuplicateTypeNameAppended)
					{
						CurFamilyType = CurDocument.FamilyManager.NewType(ManagePlants.GetUniqueTypeName(CurDocument.FamilyManager.Types, _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName));
						Dlg.Message = EPShared.LocalRM.GetString("CreatingFamilyTypeMessage") + " " + CurFamilyType.Name;
					}
					else if (ManagePlants.IsTypeNameDuplicate(CurDocument.FamilyManager.Types, _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName))
					{
						// Only the first clash asks the user. If they declined, every later clash
						// is skipped without asking; if they agreed, the branch above handles all
						// later names.
						if (bDuplicateProcessed)
						{
							continue;
						}
						bDuplicateProcessed = true;
						DialogResult CurDialogResult = RevitMessageBox.Show(EPShared.LocalRM.GetString("DuplicateTypeAppendMessage"), EPShared.LocalRM.GetString("Warning"),
														  MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (CurDialogResult == DialogResult.Yes)
						{
							// Example: with "Oak" already in the family and two containers named
							// "Oak", a Yes creates "Oak 1" and then "Oak 2".
							bDuplicateTypeNameAppended = true;
							CurFamilyType = CurDocument.FamilyManager.NewType(ManagePlants.GetUniqueTypeName(CurDocument.FamilyManager.Types, _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName));
							Dlg.Message = EPShared.LocalRM.GetString("CreatingFamilyTypeMessage") + " " + CurFamilyType.Name;
						}
						else
						{
							continue;
						}
					}
					else
					{
						// A free name is used as given.
						CurFamilyType = CurDocument.FamilyManager.NewType(_PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName);
						Dlg.Message = EPShared.LocalRM.GetString("CreatingFamilyTypeMessage") + " " + CurFamilyType.Name;
					}

					// The bar is reset for each type to twice the parameter count, one step per
					// parameter in each pass.
					Dlg.ResetValue();
					Dlg.MinValue = 0;
					Dlg.MaxValue = NewFamilyParameterList.Count * 2;

					// First Pass
					FamilyParameter CurFamilyParameter = null;
					FamilyParameterWrapper CurFamilyParameterWrapper = null;

					// First pass. For each collected family parameter, the first container entry
					// that matches it supplies its value; a match is by id (when the entry holds a
					// parameter whose id is not -1) or by name ignoring case. FamilyManager.Set
					// writes to the current type, which NewType has just made this new type.
					// Parameters driven by a formula are left to the second pass.
					for (int intNewFamilyparameterListCounter = 0; intNewFamilyparameterListCounter < NewFamilyParameterList.Count; intNewFamilyparameterListCounter++)
					{
						Dlg.UpdateProgressBar(1);
		
						CurFamilyParameter = NewFamilyParameterList[intNewFamilyparameterListCounter];
						if (CurFamilyParameter != null)
						{
							for (int intFreeSingleComponentCounter = 0; intFreeSingleComponentCounter < _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList.Count; intFreeSingleComponentCounter++)
							{
								CurFamilyParameterWrapper = _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList[intFreeSingleComponentCounter];
								if ((CurFamilyParameterWrapper != null) &&
									(((CurFamilyParameterWrapper.FamilyParameter != null) && (CurFamilyParameterWrapper.FamilyParameter.Id.IntegerValue != -1) &&
										  (CurFamilyParameterWrapper.FamilyParameter.Id == CurFamilyParameter.Id))
									  ||
									 (String.Compare(CurFamilyParameterWrapper.ParameterName, CurFamilyParameter.Definition.Name, true) == 0)))
								{
									// Entries with a different storage type are passed over, and
									// the search continues with the next entry.
									if (CurFamilyParameterWrapper.StorageType == CurFamilyParameter.StorageType)
									{
										strFormula = CurFamilyParameter.Formula;

										// A null or empty formula means the parameter takes a
										// plain value.
										if (strFormula == null || strFormula == String.Empty)
										{
											if (_PlantListFamilyTypeList[intNewFamilyTypeCounter].HasValue(intFreeSingleComponentCounter))
											{
												switch (CurFamilyParameterWrapper.StorageType)
												{
													case StorageType.Double:
														// If the container cannot give the value in the
														// expected form, the parameter is left untouched.
														if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetDoubleValue(intFreeSingleComponentCounter, ref dblValue))
														{
															break;
														}
														// Doubles are written exactly as stored in the
														// container.
														CurDocument.FamilyManager.Set(CurFamilyParameter, dblValue);
														break;
													case StorageType.Integer:
														if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetIntegerValue(intFreeSingleComponentCounter, ref intValue))
														{
															break;
														}
														CurDocument.FamilyManager.Set(CurFamilyParameter, intValue);
														break;
													case StorageType.String:
														if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetStringValue(intFreeSingleComponentCounter, ref strValue))
														{
															break;
														}
														if (String.Compare(_PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList[intFreeSingleComponentCounter].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) == 0)
														{
															if (_Type == DialogType.PlantMix)
															{
																// The Ixnelix ID is always overwritten with the
																// code for this dialog, as three digits, whatever
																// value was stored.
																strValue = Convert.ToInt32(IxnelixID.PlantMix).ToString("000");
															}
															else
															{
																strValue = Convert.ToInt32(IxnelixID.PatioWalk).ToString("000");
															}
														}
														CurDocument.FamilyManager.Set(CurFamilyParameter, strValue);
														break;
													case StorageType.ElementId:
														if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetElementIdValue(intFreeSingleComponentCounter, ref CurElementId))
														{
															break;
														}
														
														// ArgumentOutOfRangeException is always caught; only
														// when its message starts with the localized
														// out-of-range text is the user warned later.
														try
														{
															CurDocument.FamilyManager.Set(CurFamilyParameter, CurElementId);
														}
														catch (System.ArgumentOutOfRangeException ExceptionObject)
														{
															if (ExceptionObject.Message.StartsWith(EPShared.LocalRM.GetString("OutOfRangeArgumentMessage")))
															{
																bWarnUserAboutBadParameter = true;
															}
														}
														break;
													default:
														break;
												}
											}
											else
											{
												// With no stored value the parameter is reset to
												// 0.0, 0 or an empty string. The Ixnelix ID is the
												// exception: it receives the three-digit code of
												// this dialog. ElementId parameters are left alone.
												switch (CurFamilyParameter.StorageType)
												{
													case StorageType.ElementId:
													break;
													case StorageType.Double:
														CurDocument.FamilyManager.Set(CurFamilyParameter, 0.0);
													break;
													case StorageType.Integer:
														CurDocument.FamilyManager.Set(CurFamilyParameter, 0);
													break;
													case StorageType.String:
														string strTempString = string.Empty;
														if (String.Compare(_PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList[intFreeSingleComponentCounter].ParameterName, RevitParameters.IxnelixIDGenericModelFamilyParameter, true) == 0)
														{
															if (_Type == DialogType.PlantMix)
															{
																// The code is formatted with "000", so a code of 7
																// is written as "007".
																strTempString = Convert.ToInt32(IxnelixID.PlantMix).ToString("000");
															}
															else
															{
																strTempString = Convert.ToInt32(IxnelixID.PatioWalk).ToString("000");
															}
														}
														CurDocument.FamilyManager.Set(CurFamilyParameter, strTempString);
													break;
													default:
													break;
												}
											}
											// Only the first matching entry without a formula is
											// used for each parameter.
											break;
										}
									}
								}
							}
						}
					}
			
					// Second pass for associating formulas
					for (int intNewFamilyparameterListCounter = 0; intNewFamilyparameterListCounter < NewFamilyParameterList.Count; intNewFamilyparameterListCounter++)
					{
						// Second pass. A formula belongs to the family parameter, not to one type,
						// so each formula parameter is handled once. Its existing formula is
						// reapplied when the container has a value. Then the entry leaves the
						// container's parameter list and the parameter leaves
						// NewFamilyParameterList, so later types do not revisit it. The counter
						// steps back so that the next parameter, now at the same index, is not
						// skipped.
						Dlg.UpdateProgressBar(1);

						CurFamilyParameter = NewFamilyParameterList[intNewFamilyparameterListCounter];
						if (CurFamilyParameter != null)
						{
							for (int intFreeSingleComponentCounter = 0; intFreeSingleComponentCounter < _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList.Count; intFreeSingleComponentCounter++)
							{
								CurFamilyParameterWrapper = _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList[intFreeSingleComponentCounter];
								if ((CurFamilyParameterWrapper != null) &&
									(((CurFamilyParameterWrapper.FamilyParameter != null) && (CurFamilyParameterWrapper.FamilyParameter.Id.IntegerValue != -1) &&
										  (CurFamilyParameterWrapper.FamilyParameter.Id == CurFamilyParameter.Id))
									  ||
									 (String.Compare(CurFamilyParameterWrapper.ParameterName, CurFamilyParameter.Definition.Name, true) == 0)))
								{
									if (CurFamilyParameterWrapper.StorageType == CurFamilyParameter.StorageType)
									{
										strFormula = CurFamilyParameter.Formula;
										if (strFormula != null && strFormula != String.Empty)
										{
											if (_PlantListFamilyTypeList[intNewFamilyTypeCounter].HasValue(intFreeSingleComponentCounter))
											{
												CurDocument.FamilyManager.SetFormula(CurFamilyParameter, strFormula);
											}
											_PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList.RemoveAt(intFreeSingleComponentCounter);
											NewFamilyParameterList.RemoveAt(intNewFamilyparameterListCounter);
											intNewFamilyparameterListCounter--;
											break;
										}

									}
								}
							}
						}
					}
				}
			}

			// Tell progress bar we are done
			Dlg.SetMaxValue();
			// Pauses 300 ms with the bar full before it is closed.
			System.Threading.Thread.Sleep(300);
			Dlg.Close();
			
			// Commit the transaction
			TransactionContainer.EndTransaction();
			// EndTransaction and then Commit close, in reverse order, what SetupMixFamilyDocument
			// opened with Start and BeginTransaction.
			TransactionContainer.Commit();

			// Save as family document
			if (bIsActiveDocument == false)
			{
				// A family other than the active document is saved under the new name, overwriting
				// any existing file, and closed unless it was already open before the call.
				SaveAsOptions Options = new SaveAsOptions();
				Options.OverwriteExistingFile = true;
				CurDocument.SaveAs(_strNewFilename, Options);
				if (bIsDocumentOpen == false)
				{
					CurDocument.Close(false);
				}
			}
			if (bWarnUserAboutBadParameter)
			{
				// The warning comes after saving, so a rejected element-id value does not stop the
				// family from being written.
				RevitMessageBox.Show(EPShared.LocalRM.GetString("GetNewRevitVersionMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
			}
			return true;
		}
		
		//
		// Function: CreateNewFamilyDocument
		//
		public static bool CreateNewFamilyDocument(Document _ActiveDocument,
			                                       List<FamilyTypeContainer> _PlantListFamilyTypeList,
			                                       string _strSymbolFilename, string _strSymbolName,
			                                       string _strNewFilename)
		{
			// Builds or updates a planting family from the containers. SetupFamilyDocument
			// prepares the target, possibly by copying the symbol's family file to
			// _strNewFilename, and collects its parameters. Then one type is created per named
			// container and filled in two passes, as in CreateNewMixFamilyDocument. Planting and
			// generic symbol parameters take the symbol the setup chose, and a plant height or
			// width not above zero becomes 1.0.
			double dblValue = 0.0;
			string strValue = string.Empty;
			int intValue = 0;
			ElementId CurElementId = null;

			bool bWarnUserAboutBadParameter = false;
			bool bIsActiveDocument = false;
			bool bIsDocumentOpen = false;
			Document CurDocument = _ActiveDocument;
			TransactionContainer TransactionContainer = null;

			List<FamilyParameter> NewFamilyParameterList = new List<FamilyParameter>();
			FamilySymbol PlantingFamilySymbol = null;
			// Set by SetupFamilyDocument when it created _strNewFilename by copying the symbol
			// file; the types that copy already had are then removed.
			bool bCopied = false;

			// A false return means either no template was found, before any transaction, or the
			// shared parameter file has no planting group, in which case the setup has already
			// rolled back.
			if (!SetupFamilyDocument(_ActiveDocument, _strSymbolFilename, _strSymbolName, _strNewFilename,
				ref bIsActiveDocument, ref bIsDocumentOpen, ref CurDocument, ref TransactionContainer,
				ref NewFamilyParameterList, ref PlantingFamilySymbol, ref bCopied))
			{
				return false;
			}

			bool bDuplicateTypeNameAppended = false;
			bool bDuplicateProcessed = false;
			FamilyType CurFamilyType = null;
			string strFormula = string.Empty;

			ProgressBarForm Dlg = new ProgressBarForm();
			Dlg.MinValue = 0;
			Dlg.MaxValue = _PlantListFamilyTypeList.Count;
			if (_PlantListFamilyTypeList.Count <= 0)
			{
				Dlg.MaxValue = 30;
			}
			Dlg.Message = EPShared.LocalRM.GetString("ProgressbarCreatingFamilyMessage");
			Dlg.ShowForm();
			Dlg.Refresh();

			// Localized strings are fetched once, outside the per-type loops.
			string strCreatingFamilyTypeMessage = EPShared.LocalRM.GetString("CreatingFamilyTypeMessage");
			string strDuplicateTypeAppendMessage = EPShared.LocalRM.GetString("DuplicateTypeAppendMessage");
			string strWarning = EPShared.LocalRM.GetString("Warning");
			string strPlantHeightPlantFamilyParameter = EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter");
			string strPlantWidthPlantFamilyParameter = EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter");
			string strPlantingSymbolParameter = EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter");
			string strGenericPlantingSymbolParameter = EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter");

			if(bCopied)
			{
				// A placeholder type is added first so that every type inherited from the copied
				// file can be deleted while the family still has a type; the placeholder itself is
				// deleted once the new types exist.
				CurFamilyType = CurDocument.FamilyManager.NewType(ManagePlants.GetUniqueTypeName(CurDocument.FamilyManager.Types, "AddedOnlyToDeleteAllTypes"));
				foreach (FamilyType TmpFamilyType in CurDocument.FamilyManager.Types)
				{
					if (String.Compare(TmpFamilyType.Name, "AddedOnlyToDeleteAllTypes", true) != 0)
					{
						CurDocument.FamilyManager.CurrentType = TmpFamilyType;
						CurDocument.FamilyManager.DeleteCurrentType();
					}
				}
            }

			for (int intNewFamilyTypeCounter = 0; intNewFamilyTypeCounter < _PlantListFamilyTypeList.Count; intNewFamilyTypeCounter++)
			{
				if (_PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName != String.Empty)
				{
					if (bDuplicateTypeNameAppended)
					{
						CurFamilyType = CurDocument.FamilyManager.NewType(ManagePlants.GetUniqueTypeName(CurDocument.FamilyManager.Types, _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName));
						Dlg.Message =  strCreatingFamilyTypeMessage + " " + CurFamilyType.Name;
					}
					else if (ManagePlants.IsTypeNameDuplicate(CurDocument.FamilyManager.Types, _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName))
					{
						if (bDuplicateProcessed)
						{
							continue;
						}
						bDuplicateProcessed = true;
						DialogResult CurDialogResult = RevitMessageBox.Show(strDuplicateTypeAppendMessage, strWarning,
														  MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
						if (CurDialogResult == DialogResult.Yes)
						{
							bDuplicateTypeNameAppended = true;
							CurFamilyType = CurDocument.FamilyManager.NewType(ManagePlants.GetUniqueTypeName(CurDocument.FamilyManager.Types, _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName));
							Dlg.Message =  strCreatingFamilyTypeMessage + " " + CurFamilyType.Name;
						}
						else
						{
							continue;
						}
					}
					else
					{
						CurFamilyType = CurDocument.FamilyManager.NewType(_PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyTypeWrapper.FamilyTypeName);
						Dlg.Message =  strCreatingFamilyTypeMessage + " " + CurFamilyType.Name;
					}

					Dlg.ResetValue();
					Dlg.MinValue = 0;
					Dlg.MaxValue = NewFamilyParameterList.Count * 2;

					// First Pass
					FamilyParameter CurNewFamilyParameter = null;
					FamilyParameterWrapper CurTypeFamilyParameterWrapper = null;

					for (int intNewFamilyparameterListCounter = 0; intNewFamilyparameterListCounter < NewFamilyParameterList.Count; intNewFamilyparameterListCounter++)
					{
						Dlg.UpdateProgressBar(1);

						CurNewFamilyParameter = NewFamilyParameterList[intNewFamilyparameterListCounter];
						if (CurNewFamilyParameter != null)
						{
							for (int intFreeSingleComponentCounter = 0; intFreeSingleComponentCounter < _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList.Count; intFreeSingleComponentCounter++)
							{
								CurTypeFamilyParameterWrapper = _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList[intFreeSingleComponentCounter];
								if ((CurTypeFamilyParameterWrapper != null) &&
									(((CurTypeFamilyParameterWrapper.FamilyParameter != null) && (CurTypeFamilyParameterWrapper.FamilyParameter.Id.IntegerValue != -1) &&
										  (CurTypeFamilyParameterWrapper.FamilyParameter.Id == CurNewFamilyParameter.Id))
									  ||
									 (String.Compare(CurTypeFamilyParameterWrapper.ParameterName, CurNewFamilyParameter.Definition.Name, true) == 0)))
								{
									if (CurTypeFamilyParameterWrapper.StorageType == CurNewFamilyParameter.StorageType)
									{
										// For planting or generic symbol parameters, the entry's
										// element id is replaced by the symbol the setup chose,
										// provided that symbol has a positive id.
										if (String.Compare(CurTypeFamilyParameterWrapper.ParameterName, strPlantingSymbolParameter, true) == 0 ||
											String.Compare(CurTypeFamilyParameterWrapper.ParameterName, strGenericPlantingSymbolParameter, true) == 0)
										{
											if (PlantingFamilySymbol != null && PlantingFamilySymbol.Id.IntegerValue > 0)
											{
												CurTypeFamilyParameterWrapper.ElementIdValue = PlantingFamilySymbol.Id;
											}
										}
										strFormula = CurNewFamilyParameter.Formula;

										if (strFormula == null || strFormula == String.Empty)
										{
											// Unlike the plant-mix version, parameters with no
											// stored value are left as they are rather than reset.
											if (_PlantListFamilyTypeList[intNewFamilyTypeCounter].HasValue(intFreeSingleComponentCounter))
											{
												switch (CurTypeFamilyParameterWrapper.StorageType)
												{
													case StorageType.Double:
														if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetDoubleValue(intFreeSingleComponentCounter, ref dblValue))
														{
															break;
														}
														// RevitDefines.LE tests the value against zero. A
														// height or width not above zero is written as 1.0;
														// any other double is written unchanged, zero or
														// negative included.
														if (RevitDefines.LE(dblValue, 0))
														{
															// Minimum should be 1 foot
															if (String.Compare(CurTypeFamilyParameterWrapper.ParameterName, strPlantHeightPlantFamilyParameter, true) == 0 ||
																String.Compare(CurTypeFamilyParameterWrapper.ParameterName, strPlantWidthPlantFamilyParameter, true) == 0)
															{
																CurDocument.FamilyManager.Set(CurNewFamilyParameter, 1.0);
																break;
															}
														}
														CurDocument.FamilyManager.Set(CurNewFamilyParameter, dblValue);												
														break;
													case StorageType.Integer:
														if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetIntegerValue(intFreeSingleComponentCounter, ref intValue))
														{
															break;
														}
														CurDocument.FamilyManager.Set(CurNewFamilyParameter, intValue);
														break;
													case StorageType.String:
														if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetStringValue(intFreeSingleComponentCounter, ref strValue))
														{  
															break;
														}
														CurDocument.FamilyManager.Set(CurNewFamilyParameter, strValue);
														break;
													case StorageType.ElementId:
														// The planting symbol parameter is skipped here; the
														// generic symbol parameter goes through the normal
														// element-id path with the id set above.
														if (String.Compare(CurTypeFamilyParameterWrapper.ParameterName, strPlantingSymbolParameter, true) == 0)
														{
															// Set later after Element has bee placed
															break;
														}
														else
														{
															// If the container holds no element id, the
															// parameter is left untouched.
															if (!_PlantListFamilyTypeList[intNewFamilyTypeCounter].GetElementIdValue(intFreeSingleComponentCounter, ref CurElementId))
															{
																break;
															}
															
															try
															{
																CurDocument.FamilyManager.Set(CurNewFamilyParameter, CurElementId);
															}
															catch (System.ArgumentOutOfRangeException ExceptionObject)
															{
																if (ExceptionObject.Message.StartsWith(EPShared.LocalRM.GetString("OutOfRangeArgumentMessage")))
																{
																	bWarnUserAboutBadParameter = true;
																}
															}															
														}
														break;
													default:
														break;
												}
											}
											break;
										}
									}
								}
							}
						}
					}
			
					// Second pass for associating formulas
					for (int intNewFamilyparameterListCounter = 0; intNewFamilyparameterListCounter < NewFamilyParameterList.Count; intNewFamilyparameterListCounter++)
					{
						// Second pass, as in CreateNewMixFamilyDocument, except that the
						// container's own parameter list is left intact and only
						// NewFamilyParameterList loses the formula parameter.
						Dlg.UpdateProgressBar(1);

						CurNewFamilyParameter = NewFamilyParameterList[intNewFamilyparameterListCounter];
						if (CurNewFamilyParameter != null)
						{
							for (int intFreeSingleComponentCounter = 0; intFreeSingleComponentCounter < _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList.Count; intFreeSingleComponentCounter++)
							{
								CurTypeFamilyParameterWrapper = _PlantListFamilyTypeList[intNewFamilyTypeCounter].FamilyParameterList[intFreeSingleComponentCounter];
								if ((CurTypeFamilyParameterWrapper != null) &&
									(((CurTypeFamilyParameterWrapper.FamilyParameter != null) && (CurTypeFamilyParameterWrapper.FamilyParameter.Id.IntegerValue != -1) &&
										  (CurTypeFamilyParameterWrapper.FamilyParameter.Id == CurNewFamilyParameter.Id))
									  ||
									 (String.Compare(CurTypeFamilyParameterWrapper.ParameterName, CurNewFamilyParameter.Definition.Name, true) == 0)))
								{
									if (CurTypeFamilyParameterWrapper.StorageType == CurNewFamilyParameter.StorageType)
									{
										strFormula = CurNewFamilyParameter.Formula;
										if (strFormula != null && strFormula != String.Empty)
										{
											if (_PlantListFamilyTypeList[intNewFamilyTypeCounter].HasValue(intFreeSingleComponentCounter))
											{
												CurDocument.FamilyManager.SetFormula(CurNewFamilyParameter, strFormula);
											}
											NewFamilyParameterList.RemoveAt(intNewFamilyparameterListCounter);
											intNewFamilyparameterListCounter--;
											break;
										}

									}
								}
							}
						}
					}
				}
			}
			// Deletes the placeholder added before the loop, leaving only the types built from the
			// containers.
			if(bCopied)
			{
				foreach (FamilyType TmpFamilyType in CurDocument.FamilyManager.Types)
				{
					if (String.Compare(TmpFamilyType.Name, "AddedOnlyToDeleteAllTypes", true) == 0)
					{
						CurDocument.FamilyManager.CurrentType = TmpFamilyType;
						CurDocument.FamilyManager.DeleteCurrentType();
					}
				}
			}

			// Tell progress bar we are done
			Dlg.SetMaxValue();

			// Minor hack to see the close on low end computers
			System.Threading.Thread.Sleep(300);
			Dlg.Close();
			
			// Commit the transaction
			TransactionContainer.EndTransaction();
			// Commit closes what SetupFamilyDocument opened, so loading families, adding
			// parameters, placing the instance and creating types are all committed together.
			TransactionContainer.Commit();

			// Save as family document
			if (bIsActiveDocument == false)
			{
				// As in the mix version, a family other than the active document is saved with
				// overwrite and closed unless it was open before.
				SaveAsOptions Options = new SaveAsOptions();
				Options.OverwriteExistingFile = true;
				CurDocument.SaveAs(_strNewFilename, Options);
				if (bIsDocumentOpen == false)
				{
					CurDocument.Close(false);
				}
			}
			if (bWarnUserAboutBadParameter)
			{
				RevitMessageBox.Show(EPShared.LocalRM.GetString("GetNewRevitVersionMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
			}
			return true;
		}

        //
        // Function: SetupMixFamilyDocument
        //
        private static bool SetupMixFamilyDocument(Document _ActiveDocument, string _strNewFilename, DialogType _Type,
                                              ref bool _bIsActiveDocument, ref bool _bIsDocumentOpen,
                                              ref Document _CurDocument,
                                              ref TransactionContainer _TransactionContainer,
                                              ref List<FamilyParameter> _NewFamilyParameterList)
        {
            // Picks the target document. It is the active one if that is _strNewFilename, an open
            // or newly opened document if that file exists, and otherwise a new family from the
            // generic template. Then it starts the named transaction, opens an inner one, and
            // fills _NewFamilyParameterList from PlantMixParamenterList or
            // PatioWalkParamenterList, reusing existing parameters and adding absent ones. It
            // returns true with both transactions still open; the caller ends and commits them.
            _CurDocument = _ActiveDocument;
            if (RevitUtility.CompareFileNames(_ActiveDocument.PathName, _strNewFilename) == 0)
            {
                _bIsActiveDocument = true;
            }
            else if (File.Exists(_strNewFilename))
            {
                // IsDocumentOpen replaces _CurDocument with the open document when it finds one;
                // otherwise the file is opened here.
                _bIsDocumentOpen = ManagePlants.IsDocumentOpen(_ActiveDocument.Application, _strNewFilename, ref _CurDocument);
                if (!_bIsDocumentOpen)
                {
                    _CurDocument = _ActiveDocument.Application.OpenDocumentFile(_strNewFilename);
                }
            }
            else
            {
                string strTemplateFilename = String.Empty;
    
                // _CurDocument is still the active document here, so its display units choose
                // between the imperial and metric template.
                if (!ManagePlants.FindMixTemplateFileName(_CurDocument, ref strTemplateFilename, true))
                {
                    return false;
                }
                _CurDocument = _ActiveDocument.Application.NewFamilyDocument(strTemplateFilename);
            }
            // The transaction container is bound to whichever document was chosen, so all later
            // changes go to the target family.
            _TransactionContainer = new TransactionContainer(_CurDocument);
            
            List<FamilyParameterTypeWrapper> SettingsParameterList = new List<FamilyParameterTypeWrapper>();
            if (_Type == DialogType.PlantMix)
            {
                SettingsParameterList = ManagePlants.PlantMixParamenterList();
                _TransactionContainer.Start(EPShared.LocalRM.GetString("CreatePlantMixFamilyTransaction"));
            }
            else
            {
                SettingsParameterList = ManagePlants.PatioWalkParamenterList();
                _TransactionContainer.Start(EPShared.LocalRM.GetString("CreatePatioWalkFamilyTransaction"));
            }

            _TransactionContainer.BeginTransaction();
            BuiltInParameterGroup ParamGroup = BuiltInParameterGroup.INVALID;
            ProgressBarForm Dlg = new ProgressBarForm();
            Dlg.MinValue = 0;
            Dlg.MaxValue = SettingsParameterList.Count;
            if (SettingsParameterList.Count <= 0)
            {
                Dlg.MaxValue = 30;
            }
            Dlg.Message = EPShared.LocalRM.GetString("ProgressbarSettingParametersMessage");
            Dlg.ShowForm();
            Dlg.Refresh();

            string strUniqueIDGenericModelFamilyParameter = RevitParameters.UniqueIDGenericModelFamilyParameter;
            string strRegionNameGenericModelFamilyParameter = RevitParameters.RegionNameGenericModelFamilyParameter;
            for (int intCounter = 0; intCounter < SettingsParameterList.Count; intCounter++)
            {
                FamilyParameter CurFamilyParameter = null;
                // A parameter with a built-in counterpart is looked up by that first and by name
                // second; INVALID entries go straight to the name.
                if (SettingsParameterList[intCounter].BuiltInParameter != BuiltInParameter.INVALID)
                {
                    CurFamilyParameter = _CurDocument.FamilyManager.get_Parameter(SettingsParameterList[intCounter].BuiltInParameter);
                }
                if (CurFamilyParameter == null)
                {
                    CurFamilyParameter = _CurDocument.FamilyManager.get_Parameter(SettingsParameterList[intCounter].ParameterName);
                }

                if (CurFamilyParameter != null)
                {
                    _NewFamilyParameterList.Add(CurFamilyParameter);
                }
                else
                {
                    // ParamGroup is not reset per parameter. Length, Area and Angle choose
                    // geometry; Yes/No, Integer and one more type compared by number choose data.
                    // Any other type keeps the group of the previous added parameter, or INVALID
                    // if none. In the patio/walk list the text parameters before thickness would
                    // get INVALID, while a text parameter added after edge width would get
                    // geometry.
                    if (SettingsParameterList[intCounter].ParameterType == ParameterType.Angle ||
                        SettingsParameterList[intCounter].ParameterType == ParameterType.Area ||
                        SettingsParameterList[intCounter].ParameterType == ParameterType.Length)
                    {
                        ParamGroup = BuiltInParameterGroup.PG_GEOMETRY;
                    }
                    else if (SettingsParameterList[intCounter].ParameterType == ParameterType.YesNo ||
                             SettingsParameterList[intCounter].ParameterType == ParameterType.Integer ||
                             (int)SettingsParameterList[intCounter].ParameterType == 172)
                    {
                        ParamGroup = BuiltInParameterGroup.PG_DATA;
                    }
                    // The unique ID and region name are added as instance parameters; every other
                    // added parameter is a type parameter.
                    if (String.Compare(SettingsParameterList[intCounter].ParameterName, strUniqueIDGenericModelFamilyParameter, true) == 0 ||
                        String.Compare(SettingsParameterList[intCounter].ParameterName, strRegionNameGenericModelFamilyParameter, true) == 0)
                    {
                        _NewFamilyParameterList.Add(_CurDocument.FamilyManager.AddParameter(SettingsParameterList[intCounter].ParameterName, ParamGroup, SettingsParameterList[intCounter].ParameterType, true));
                    }
                    else
                    {
                        _NewFamilyParameterList.Add(_CurDocument.FamilyManager.AddParameter(SettingsParameterList[intCounter].ParameterName, ParamGroup, SettingsParameterList[intCounter].ParameterType, false));
                    }
                }
                Dlg.UpdateProgressBar(1);
            }

            // Tell progress bar we are done
            Dlg.SetMaxValue();
            System.Threading.Thread.Sleep(300); // Minor hack to see the close on low end computers
            Dlg.Close();
            // The progress bar is closed, but the transactions stay open for the caller.
            return true;
		}
		
		//
		// Function: SetupFamilyDocument
		//
		private static bool SetupFamilyDocument(Document _ActiveDocument, string _strSymbolFilename, string _strSymbolName, string _strNewFilename,
			                                    ref bool _bIsActiveDocument, ref bool _bIsDocumentOpen,
			                                    ref Document _CurDocument,
			                                    ref TransactionContainer _TransactionContainer,
			                                    ref List<FamilyParameter> _NewFamilyParameterList,
			                                    ref FamilySymbol _PlantingFamilySymbol, ref bool _bCopied)
		{
			// Prepares a planting family. It chooses or creates the target document, loads the
			// planting symbol into it when needed, adds the common and shared plant parameters,
			// and links plant height and width to the planting instance and types. It also picks
			// _PlantingFamilySymbol. Like the mix version it returns true with the transaction
			// still open. It returns false when no template is found or when the shared parameter
			// file has no planting group.
			_CurDocument = _ActiveDocument;

			bool bAllSymbols = false;
			// Either localized "all symbols" label means every type of the family is used instead
			// of the one named.
			if (String.Compare(_strSymbolName, EPShared.LocalRM.GetString("AllSymbolsString"), true) == 0 ||
				String.Compare(_strSymbolName, EPShared.LocalRM.GetString("AllGeometryStringQuotes"), true) == 0)
			{
				bAllSymbols = true;
			}

			_bCopied = false;
			if (RevitUtility.CompareFileNames(_ActiveDocument.PathName, _strNewFilename) == 0)
			{
				_bIsActiveDocument = true;
			}
			else
			{
				_bCopied = false;
				// A target file that does not exist yet is created by copying the symbol's family
				// file, and _bCopied tells the caller to replace the copied types.
				if (!File.Exists(_strNewFilename))
				{
					File.Copy(_strSymbolFilename, _strNewFilename);
					_bCopied = true;
				}
				if (File.Exists(_strNewFilename))
				{
					_bIsDocumentOpen = ManagePlants.IsDocumentOpen(_ActiveDocument.Application, _strNewFilename, ref _CurDocument);
					if (!_bIsDocumentOpen)
					{
						_CurDocument = _ActiveDocument.Application.OpenDocumentFile(_strNewFilename);
					}
				}
				else
				{
					// Reached only if the target file still does not exist after the copy step; a
					// new family is then created from the planting template.
					string strTemplateFilename = String.Empty;

					if (!ManagePlants.FindTemplateFileName(_CurDocument, ref strTemplateFilename, true))
					{
						return false;
					}
					_CurDocument = _ActiveDocument.Application.NewFamilyDocument(strTemplateFilename);
				}
			}

			_TransactionContainer = new TransactionContainer(_CurDocument);
			_TransactionContainer.Start(EPShared.LocalRM.GetString("CreatePlantFamilyTransaction"));
			_TransactionContainer.BeginTransaction();
            
            string strPlantingSymbolParameter = EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter");
            // When nothing was copied, the symbol's family is loaded into the target unless the
            // symbol file is the active document. If the target is the symbol file and that file
            // is open, the family is loaded from the open document; otherwise it is loaded from
            // disk. Either the whole family or just the named type is loaded.
            if (!_bCopied)
			{
				bool bSuccess = false;
				if (RevitUtility.CompareFileNames(_ActiveDocument.PathName, _strSymbolFilename) != 0)
				{
					if (RevitUtility.CompareFileNames(_CurDocument.PathName, _strSymbolFilename) == 0)
					{
						Document CurDocument = null;
						ManagePlants.IsDocumentOpen(_ActiveDocument.Application, _strSymbolFilename, ref CurDocument);
						if (CurDocument != null)
						{
							if (bAllSymbols)
							{
								RevitUtility.LoadFamily(_CurDocument, CurDocument, true, ref _TransactionContainer);
							}
							else
							{
								RevitUtility.LoadFamilySymbol(_CurDocument, CurDocument.PathName, _strSymbolName, true, ref _TransactionContainer);
							}
						}
						else
						{
							if (bAllSymbols)
							{
								bSuccess = RevitUtility.LoadFamily(_CurDocument, _strSymbolFilename, true, ref _TransactionContainer);
							}
							else
							{
								bSuccess = RevitUtility.LoadFamilySymbol(_CurDocument, _strSymbolFilename, _strSymbolName, true, ref _TransactionContainer);
							}
						}
					}
					else
					{
						if (bAllSymbols)
						{
							bSuccess = RevitUtility.LoadFamily(_CurDocument, _strSymbolFilename, true, ref _TransactionContainer);
						}
						else
						{
							bSuccess = RevitUtility.LoadFamilySymbol(_CurDocument, _strSymbolFilename, _strSymbolName, true, ref _TransactionContainer);
						}
					}
				}
			}

			FileInfo SharedParamenterFileInfo = null;
			// The shared parameter file is optional: without one, only the common parameters are
			// added.
			if (!String.IsNullOrEmpty(_ActiveDocument.Application.SharedParametersFilename))
			{
				SharedParamenterFileInfo = new FileInfo(_ActiveDocument.Application.SharedParametersFilename);
			}
			List<ExternalDefinitionContainer> Definitions = null;
			int intSharedParameterCount = 0;
			if (SharedParamenterFileInfo != null && SharedParamenterFileInfo.Exists)
			{
				DefinitionFile SharedParameterFile = _ActiveDocument.Application.OpenSharedParameterFile();
				DefinitionGroups CurDefinitionGroups = SharedParameterFile.Groups;
				// Without the planting group in the shared parameter file, setup fails, the
				// transactions opened above are rolled back, and a document opened here is closed.
				DefinitionGroup CurDefinitionGroup = CurDefinitionGroups[EPShared.LocalRM.GetString("PlantingDefinitionGroup")];
				// Without the planting group the transaction is ended and rolled back, and a
				// document opened or created by this setup is closed without saving.
				if (CurDefinitionGroup == null)
				{
					_TransactionContainer.EndTransaction();
					_TransactionContainer.Rollback();
					if (!_bIsActiveDocument && !_bIsDocumentOpen)
					{
						_CurDocument.Close(false);
					}
					return false;
				}	
				List<Definition> SearchParameters = ManagePlants.GetPlantingSharedParameterList(SharedParameterFile);
				// Only the shared plant names configured as columns under "PlantFields" are kept,
				// plus the names PopulateExternalDefinitionList always keeps. With no saved
				// columns the list passed is empty, and every shared name is kept.
				Definitions = ManagePlants.PopulateExternalDefinitionList(SearchParameters, ManagePlants.GetParameterList("PlantFields", false));
				intSharedParameterCount = Definitions.Count;
			}

			ParameterType Type = ParameterType.Text;
			BuiltInParameterGroup ParamGroup = BuiltInParameterGroup.INVALID;
			bool bInstanceFlag = false;
			List<BuiltInParameter> BuiltInParameterList = new List<BuiltInParameter>();
			// Names and built-in parameters come back as parallel lists indexed by the same
			// counter.
			List<string> CommonParameterList = PlantingCommonParamenterList(ref BuiltInParameterList);
			
			ProgressBarForm Dlg = new ProgressBarForm();
			Dlg.MinValue = 0;
			// One progress step per common and shared parameter; 100 keeps a non-zero range should
			// both be empty.
			Dlg.MaxValue = CommonParameterList.Count + intSharedParameterCount;
			if (CommonParameterList.Count + intSharedParameterCount <= 0)
			{
				Dlg.MaxValue = 100;
			}
			Dlg.Message = EPShared.LocalRM.GetString("ProgressbarSettingParametersMessage");
			Dlg.ShowForm();
			Dlg.Refresh();

			string strPlantHeightPlantFamilyParameter = EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter");
			string strPlantWidthPlantFamilyParameter = EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter");
            string strPlantCountPlantFamilyParameter = EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter");
            string strPlantScientificNamePlantFamilyParameter = EPShared.LocalRM.GetString("PlantScientificNamePlantFamilyParameter");
            string strPlantTypePlantFamilyParameter = EPShared.LocalRM.GetString("PlantTypePlantFamilyParameter");
			string strPlantCommonNamePlantFamilyParameter = EPShared.LocalRM.GetString("PlantCommonNamePlantFamilyParameter");
			string strPlantCodeNamePlantFamilyParameter = EPShared.LocalRM.GetString("PlantCodeNamePlantFamilyParameter");
			string strGenericPlantingSymbolParameter = EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter");
			string strPlacementIDFamilyParameter = EPShared.LocalRM.GetString("PlacementIDFamilyParameter");
            string strCharacteristicsFoliageSizePlantFamilyParameter = EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter");
			string strPlantSpacingPlantFamilyParameter = EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter");
			string strIxnelixID = EPShared.LocalRM.GetString("IxnelixIDGenericModelFamilyParameter");
			string strLabelFamilyInstanceParameter = EPShared.LocalRM.GetString("LabelFamilyInstanceParameter");

			for (int intCounter = 0; intCounter < CommonParameterList.Count; intCounter++)
			{
				FamilyParameter CurFamilyParameter = null;
				if (BuiltInParameterList[intCounter] != BuiltInParameter.INVALID)
				{
					CurFamilyParameter = _CurDocument.FamilyManager.get_Parameter(BuiltInParameterList[intCounter]);
				}
				if (CurFamilyParameter == null)
				{
					CurFamilyParameter = _CurDocument.FamilyManager.get_Parameter(CommonParameterList[intCounter]);
				}

				if (CurFamilyParameter != null)
				{
					_NewFamilyParameterList.Add(CurFamilyParameter);
				}
				else
				{
					try
					{
						// New common parameters are type parameters in the data group; height is
						// Length, everything else Text.
						if (String.Compare(CommonParameterList[intCounter], strPlantHeightPlantFamilyParameter, true) == 0)
						{
							Type = ParameterType.Length;
						}
						else
						{
							Type = ParameterType.Text;
						}

						ParamGroup = BuiltInParameterGroup.PG_DATA;
						bInstanceFlag = false;
						_NewFamilyParameterList.Add(_CurDocument.FamilyManager.AddParameter(CommonParameterList[intCounter], ParamGroup, Type, bInstanceFlag));
					}
					catch (Autodesk.Revit.Exceptions.InvalidOperationException ExceptionObject)
					{
						// An InvalidOperationException is never rethrown here; when its message
						// equals the localized shared-parameter failure text, the progress step is
						// skipped as well.
						if (String.Compare(ExceptionObject.Message, EPShared.LocalRM.GetString("FailedCreatingSharedParameterMessage"), true) == 0) // This is done because some of our extra parameters seem to conflict with the internal ones, causing an error
						{
							continue;
						}
					}
				}
				Dlg.UpdateProgressBar(1);
			}
				
			FamilyParameter CurPlantHeightParameter = null;
			FamilyParameter CurPlantWidthParameter = null;
			bool bPlantingSymbolFound = false;
            bool bGenericPlantSymbolFound = false;
            // Chooses type, group and instance flag for each shared name. Width and height are
            // Length instance parameters in geometry, and count is a Number instance parameter in
            // data. Scientific, common and code names and plant type are type parameters in data,
            // and foliage size and spacing are Length type parameters. The placement ID is an
            // instance parameter, and all others are type parameters. Type only matters when a
            // name has no external definition.
            for (int intCounter = 0; intCounter < intSharedParameterCount; intCounter++)
			{
				Type = ParameterType.Text;
				if (String.Compare(Definitions[intCounter].Name, strPlantWidthPlantFamilyParameter, true) == 0 ||
                    String.Compare(Definitions[intCounter].Name, strPlantHeightPlantFamilyParameter, true) == 0)
				{
					Type = ParameterType.Length;
					ParamGroup = BuiltInParameterGroup.PG_GEOMETRY;
					bInstanceFlag = true;
				}
                else if (String.Compare(Definitions[intCounter].Name, strPlantCountPlantFamilyParameter, true) == 0)
                {
                    Type = ParameterType.Number;
                    ParamGroup = BuiltInParameterGroup.PG_DATA;
                    bInstanceFlag = true;                    
                }

                else if (String.Compare(Definitions[intCounter].Name, strPlantScientificNamePlantFamilyParameter, true) == 0 ||
                    String.Compare(Definitions[intCounter].Name, strPlantTypePlantFamilyParameter, true) == 0 ||
                    String.Compare(Definitions[intCounter].Name, strPlantCommonNamePlantFamilyParameter, true) == 0 ||
                    String.Compare(Definitions[intCounter].Name, strPlantCodeNamePlantFamilyParameter, true) == 0)
				{
					ParamGroup = BuiltInParameterGroup.PG_DATA;					
					bInstanceFlag = false;
				}
				else if (String.Compare(Definitions[intCounter].Name, strCharacteristicsFoliageSizePlantFamilyParameter, true) == 0 ||
						 String.Compare(Definitions[intCounter].Name, strPlantSpacingPlantFamilyParameter, true) == 0)
				{
					Type = ParameterType.Length;
					ParamGroup = BuiltInParameterGroup.INVALID;
					bInstanceFlag = false;
				}
				else if (String.Compare(Definitions[intCounter].Name, strPlacementIDFamilyParameter, true) == 0)
				{
					ParamGroup = BuiltInParameterGroup.INVALID;
					bInstanceFlag = true;
				}
				else
				{
                    // Seeing the planting or generic symbol name here is recorded. These flags
                    // later decide whether unmatched symbols are deleted and which element the
                    // label parameter points to.
                    if (String.Compare(Definitions[intCounter].Name, strPlantingSymbolParameter, true) == 0)
                    {
                        bPlantingSymbolFound = true;
                    }
                    else if (String.Compare(Definitions[intCounter].Name, strGenericPlantingSymbolParameter, true) == 0)
                    {
                        bGenericPlantSymbolFound = true;
                    }
					ParamGroup = BuiltInParameterGroup.INVALID;
					bInstanceFlag = false;
				}
				
				// Check to see if the parameter is already loaded
				FamilyParameter CurFamilyParameter = _CurDocument.FamilyManager.get_Parameter(Definitions[intCounter].Name);
				// A parameter already in the family is reused instead of being added again.
				if (CurFamilyParameter != null)
				{
					_NewFamilyParameterList.Add(CurFamilyParameter);
				}
				else
				{
					try
					{
						// With an external definition the parameter is added as a shared
						// parameter; otherwise a family parameter of the chosen type is added
						// under the same name.
						if (Definitions[intCounter].ExternalDefinition != null)
						{
							CurFamilyParameter = _CurDocument.FamilyManager.AddParameter(Definitions[intCounter].ExternalDefinition,
								                                                           ParamGroup, bInstanceFlag);
							_NewFamilyParameterList.Add(CurFamilyParameter);
						}
						else
						{
							CurFamilyParameter = _CurDocument.FamilyManager.AddParameter(Definitions[intCounter].Name,
								                                                           ParamGroup, Type, bInstanceFlag);
							_NewFamilyParameterList.Add(CurFamilyParameter);
						}
					}
					catch (Autodesk.Revit.Exceptions.InvalidOperationException ExceptionObject)
					{
						// This comparison uses fixed English text, not a localized string; on a
						// match the symbol flags are cleared because that parameter was not added.
						// Any other InvalidOperationException is swallowed too, and processing
						// continues.
						if (String.Compare(ExceptionObject.Message, "Shared parameter creation failed.", true) == 0) // This is done because some of our extra parameters seem to conflict with the internal ones, causing an error
						{
                            if (String.Compare(Definitions[intCounter].Name, strPlantingSymbolParameter, true) == 0)
                            {
                                bPlantingSymbolFound = false;
                            }
                            else if (String.Compare(Definitions[intCounter].Name, strGenericPlantingSymbolParameter, true) == 0)
                            {
                                bGenericPlantSymbolFound = false;
                            }
							continue;
						}
					}
				}
				// The height and width family parameters are kept so element parameters can be
				// associated with them below.
				if (String.Compare(Definitions[intCounter].Name, strPlantHeightPlantFamilyParameter, true) == 0)
				{
					CurPlantHeightParameter = CurFamilyParameter;
				}

                else if (String.Compare(Definitions[intCounter].Name, strPlantWidthPlantFamilyParameter, true) == 0)
                {
                    CurPlantWidthParameter = CurFamilyParameter;
                }
                Dlg.UpdateProgressBar(1);
			}

            // The collected parameters are reordered with FamilyParameterComparer before the
            // callers walk them.
            FamilyParameterComparer FamilyParameterComparer = new FamilyParameterComparer();
            _NewFamilyParameterList.Sort(FamilyParameterComparer);
					
			// Collect all planting family instances
			FilteredElementCollector Collector = new FilteredElementCollector(_CurDocument);
			// Looks for a planting instance already in the family. CurInstanceFamilyInstance is
			// set to each planting instance visited, so it ends as the first one whose type
			// matches, or as the last one seen if none matches.
			Collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting);
			IList<Element> CategoryFamilyInstanceList = Collector.ToElements();
			
			bool bInstanceSymbolFound = false;
			FamilyInstance CurInstanceFamilyInstance = null;
			foreach (Element CurElement in CategoryFamilyInstanceList)
			{
				FamilyInstance FindFamilyInstance = CurElement as FamilyInstance;
				if (FindFamilyInstance != null && FindFamilyInstance.Symbol != null && FindFamilyInstance.Symbol.Category != null)
				{
					if (FindFamilyInstance.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting)
					{
						CurInstanceFamilyInstance = FindFamilyInstance;
						if (bAllSymbols || String.Compare(_strSymbolName, FindFamilyInstance.Symbol.Name, true) == 0)
						{
							bInstanceSymbolFound = true;
							// Height and width on the matching instance are associated with the
							// family's plant height and width parameters.
							if (CurPlantHeightParameter != null)
							{
								// Associate the plant height parameter
								Autodesk.Revit.DB.Parameter FamilyInstanceParameter = FindFamilyInstance.LookupParameter(strPlantHeightPlantFamilyParameter);
								if (FamilyInstanceParameter != null)
								{
									_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilyInstanceParameter, CurPlantHeightParameter);
								}
							}

							if (CurPlantWidthParameter != null)
							{
								// Associate the plant width parameter
								Autodesk.Revit.DB.Parameter FamilyInstanceParameter = FindFamilyInstance.LookupParameter(strPlantWidthPlantFamilyParameter);
								if (FamilyInstanceParameter != null)
								{
									_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilyInstanceParameter, CurPlantWidthParameter);
								}
							}
							break;
						}
					}
				}
			}

            
			// If no planting instance is found, look for generic models
			if (CurInstanceFamilyInstance == null)
			{
				// Only generic-model instances whose type has an Ixnelix ID parameter are
				// considered.
				Collector = new FilteredElementCollector(_CurDocument);
				Collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel);
				CategoryFamilyInstanceList = Collector.ToElements();
				bool bIxnelixIDFound = false;
                Autodesk.Revit.DB.Parameter FamilyInstanceParametery = null;
				foreach (Element CurElement in CategoryFamilyInstanceList)
				{
					FamilyInstance FindFamilyInstance = CurElement as FamilyInstance;
					if (FindFamilyInstance != null && FindFamilyInstance.Symbol != null && FindFamilyInstance.Symbol.Category != null)
					{
						if (FindFamilyInstance.Symbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
						{
							FamilyInstanceParametery = FindFamilyInstance.Symbol.LookupParameter(strIxnelixID);
							if (FamilyInstanceParametery != null)
							{
								// A type whose Ixnelix ID equals the three-digit planting code
								// marks the search as having found a planting-style generic
								// instance.
								if (String.Compare(FamilyInstanceParametery.AsString(), Convert.ToInt32(IxnelixID.Planting).ToString("000"), true) == 0)
								{
									bIxnelixIDFound = true;
								}
								// As with planting instances, the last considered instance is
								// remembered even when its type name does not match.
								CurInstanceFamilyInstance = FindFamilyInstance;
								if (bAllSymbols || String.Compare(_strSymbolName, FindFamilyInstance.Symbol.Name, true) == 0)
								{
									bInstanceSymbolFound = true;
									if (CurPlantHeightParameter != null)
									{
										// Associate the plant height parameter
										Autodesk.Revit.DB.Parameter FamilyInstanceParameter = FindFamilyInstance.LookupParameter(strPlantHeightPlantFamilyParameter);
										if (FamilyInstanceParameter != null)
										{
											_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilyInstanceParameter, CurPlantHeightParameter);
										}
									}

                                    if (CurPlantWidthParameter != null)
                                    {
                                        // Associate the plant width parameter
                                        Autodesk.Revit.DB.Parameter FamilyInstanceParameter = FindFamilyInstance.LookupParameter(strPlantWidthPlantFamilyParameter);
                                        if (FamilyInstanceParameter != null)
                                        {
                                            _CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilyInstanceParameter, CurPlantWidthParameter);
                                        }
                                    }
									break;
								}
							}
						}
					}
				}
				// A generic instance is kept only if some generic instance carried the planting
				// Ixnelix ID. Otherwise none is reused and a new instance is placed below.
				if (CurInstanceFamilyInstance != null && !bIxnelixIDFound)
				{
					CurInstanceFamilyInstance = null;
				}
			}

			// Scans planting types in the family. The first one matching the symbol name, or the
			// first of any when all symbols are requested, becomes _PlantingFamilySymbol. Every
			// matching one gets its height and width associated, and non-matching ones are deleted
			// unless the planting symbol parameter was found.
			Collector = new FilteredElementCollector(_CurDocument);
			Collector.OfClass(typeof(FamilySymbol));
			Collector.OfCategory(BuiltInCategory.OST_Planting);
			IList<Element> FamilySymbolCollection = Collector.ToElements();
			foreach (Element CurElement in FamilySymbolCollection)
			{
				FamilySymbol CurFamilySymbol = CurElement as FamilySymbol;
				if (CurFamilySymbol != null && CurFamilySymbol.Category != null)
				{
					if (CurFamilySymbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Planting)
					{
						if (bAllSymbols || String.Compare(_strSymbolName, CurFamilySymbol.Name, true) == 0)
						{
							if (_PlantingFamilySymbol == null)
							{
								_PlantingFamilySymbol = CurFamilySymbol;
							}
							if (CurPlantHeightParameter != null)
							{
								// Associate the plant height parameter
								Autodesk.Revit.DB.Parameter FamilySymbolParameter = CurFamilySymbol.LookupParameter(strPlantHeightPlantFamilyParameter);
								if (FamilySymbolParameter != null)
								{
									_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilySymbolParameter, CurPlantHeightParameter);
								}
							}

							if (CurPlantWidthParameter != null)
							{
								// Associate the plant width parameter
								Autodesk.Revit.DB.Parameter FamilySymbolParameter = CurFamilySymbol.LookupParameter(strPlantWidthPlantFamilyParameter);
								if (FamilySymbolParameter != null)
								{
									_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilySymbolParameter, CurPlantWidthParameter);
								}
							}
						}
						else if (!bPlantingSymbolFound)
						{
							// Deleting unmatched types here leaves only the requested planting
							// types in the family being built.
							_CurDocument.Delete(CurFamilySymbol.Id);
						}
					}
				}
			}

			// Generic-model symbols carrying the planting Ixnelix ID are the fallback when no
			// planting symbol matched.
			if (_PlantingFamilySymbol == null)
			{
				// Only generic-model types carrying the planting Ixnelix code are eligible;
				// non-matching ones among them are deleted unless the generic symbol parameter was
				// found.
				Collector = new FilteredElementCollector(_CurDocument);
				Collector.OfClass(typeof(FamilySymbol));
				Collector.OfCategory(BuiltInCategory.OST_GenericModel);
				FamilySymbolCollection = Collector.ToElements();
				Autodesk.Revit.DB.Parameter FamilySymbolParameter = null;
				foreach (Element CurElement in FamilySymbolCollection)
				{
					FamilySymbol CurFamilySymbol = CurElement as FamilySymbol;
					if (CurFamilySymbol != null && CurFamilySymbol.Category != null)
					{
						if (CurFamilySymbol.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
						{
							FamilySymbolParameter = CurFamilySymbol.LookupParameter(strIxnelixID);
							if (FamilySymbolParameter != null)
							{
								if (String.Compare(FamilySymbolParameter.AsString(), Convert.ToInt32(IxnelixID.Planting).ToString("000"), true) == 0)
								{
									if (bAllSymbols || String.Compare(_strSymbolName, CurFamilySymbol.Name, true) == 0)
									{
										if (_PlantingFamilySymbol == null)
										{
											_PlantingFamilySymbol = CurFamilySymbol;
										}
										if (CurPlantHeightParameter != null)
										{
											// Associate the plant height parameter
											FamilySymbolParameter = CurFamilySymbol.LookupParameter(strPlantHeightPlantFamilyParameter);
											if (FamilySymbolParameter != null)
											{
												_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilySymbolParameter, CurPlantHeightParameter);
											}
										}

										if (CurPlantWidthParameter != null)
										{
											// Associate the plant width parameter
											FamilySymbolParameter = CurFamilySymbol.LookupParameter(strPlantWidthPlantFamilyParameter);
											if (FamilySymbolParameter != null)
											{
												_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilySymbolParameter, CurPlantWidthParameter);
											}
										}
									}
									else if (!bGenericPlantSymbolFound)
									{
										_CurDocument.Delete(CurFamilySymbol.Id);
									}
								}
							}
						}
					}
				}
			}

			if (_PlantingFamilySymbol != null)
			{
				if (CurInstanceFamilyInstance == null)
				{
					// A family type must be active before an instance of it can be placed.
					if (!_PlantingFamilySymbol.IsActive)
					{
						_PlantingFamilySymbol.Activate();
					}
					
					// With no instance to reuse, one is placed at the origin.
					XYZ OriginalLocation = new XYZ(0, 0, 0);
					CurInstanceFamilyInstance = _CurDocument.FamilyCreate.NewFamilyInstance(OriginalLocation, _PlantingFamilySymbol, StructuralType.NonStructural);
				}
				else
				{
					// A reused instance is switched to the chosen type.
					CurInstanceFamilyInstance.Symbol = _PlantingFamilySymbol;
				}

				// If the instance has the label parameter, it is pointed at the first non-type
				// element named after the planting symbol parameter, or after the generic symbol
				// parameter when only that was found. The loop stops at the first Set that
				// succeeds, and SEHException from Set is ignored.
				Autodesk.Revit.DB.Parameter FamilyInstanceParameter = CurInstanceFamilyInstance.LookupParameter(strLabelFamilyInstanceParameter);
				if (FamilyInstanceParameter != null)
				{
					ElementId PlantSymbolId;
					Element CurPlantElement = null;
                    if (bPlantingSymbolFound)
					{
						Collector = new FilteredElementCollector(_CurDocument);
						// The query compares names exactly, and the loop then compares again
						// ignoring case.
						IEnumerable<Element> Elements = from CurrentElement in Collector.WhereElementIsNotElementType() where CurrentElement.Name == strPlantingSymbolParameter select CurrentElement;
						IList<Element> PlantingSymbolCollection = Elements.ToList<Element>();
						foreach (Element CurElement in PlantingSymbolCollection)
						{
							CurPlantElement = CurElement;
							if (CurPlantElement != null)
							{
								if (String.Compare(CurPlantElement.Name, strPlantingSymbolParameter, true) == 0)
								{
									PlantSymbolId = CurPlantElement.Id;
									try
									{
										if (FamilyInstanceParameter.Set(PlantSymbolId))
										{
											break;
										}
									}
									catch (System.Runtime.InteropServices.SEHException)
									{
									}
								}
							}
						}
					}
                    else if (bGenericPlantSymbolFound)
                    {
						Collector = new FilteredElementCollector(_CurDocument);
						IEnumerable<Element> Elements = from CurrentElement in Collector.WhereElementIsNotElementType() where CurrentElement.Name == strGenericPlantingSymbolParameter select CurrentElement;
						IList<Element> PlantingSymbolCollection = Elements.ToList<Element>();
						foreach (Element CurElement in PlantingSymbolCollection)
						{
							CurPlantElement = CurElement;
							if (CurPlantElement != null)
							{
								if (String.Compare(CurPlantElement.Name, strGenericPlantingSymbolParameter, true) == 0)
								{
									PlantSymbolId = CurPlantElement.Id;
									try
									{
										if (FamilyInstanceParameter.Set(PlantSymbolId))
										{
											break;
										}
									}
									catch (System.Runtime.InteropServices.SEHException)
									{
									}
								}
							}
						}
					}
				}

				// When no existing instance matched the symbol name, height and width are
				// associated on the chosen instance, but only where Revit reports that the
				// parameter can be associated.
				if (!bInstanceSymbolFound)
				{
					if (CurPlantHeightParameter != null)
					{
						// Associate the plant height parameter
						Autodesk.Revit.DB.Parameter FamilyInstanceParameters = CurInstanceFamilyInstance.LookupParameter(strPlantHeightPlantFamilyParameter);
						if (FamilyInstanceParameters != null && _CurDocument.FamilyManager.CanElementParameterBeAssociated(FamilyInstanceParameters))
						{
                            _CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilyInstanceParameters, CurPlantHeightParameter);
						}
					}

					if (CurPlantWidthParameter != null)
					{
						// Associate the plant width parameter
						Autodesk.Revit.DB.Parameter FamilyInstanceParameter2 = CurInstanceFamilyInstance.LookupParameter(strPlantWidthPlantFamilyParameter);
						if (FamilyInstanceParameter2 != null && _CurDocument.FamilyManager.CanElementParameterBeAssociated(FamilyInstanceParameter2))
						{
							_CurDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FamilyInstanceParameter2, CurPlantWidthParameter);
						}
					}
				}
			}        

			// Tell progress bar we are done
			Dlg.SetMaxValue();
			System.Threading.Thread.Sleep(300); // Minor hack to see the close on low end computers
			Dlg.Close();
			// Returns with the transaction opened at the start still open for the caller.
			return true;
        }

        
        //
        // Function: GetParameterInformation
        //
        public static string GetParameterInformation(Element _Element, Document _CurDocument)
        {
            // Builds a text report with one line per parameter of the element: name, storage type
            // in parentheses, a tab and the value. Doubles use AsValueString, Yes/No integers
            // print True or False, and other integers print their number. Element ids print the
            // referenced element's name, or the raw integer for negative ids such as -1. Each line
            // ends with "\n".
            string strMessage = "";
            foreach (Autodesk.Revit.DB.Parameter CurParameter in _Element.Parameters)
            {
                strMessage += CurParameter.Definition.Name;
                switch (CurParameter.StorageType)
                {
                    case StorageType.Double:
                        strMessage += " (Double):\t" + CurParameter.AsValueString();
                        break;
                    case StorageType.ElementId:
                        strMessage += " (ElementId):\t";
                        ElementId CurElementId = CurParameter.AsElementId();
                        // Non-negative ids are looked up in _CurDocument to print the element's
                        // name; negative ids are printed as numbers.
                        if (CurElementId.IntegerValue >= 0)
                        {
                            strMessage += _CurDocument.GetElement(CurElementId).Name;
                        }
                        else
                        {
                            strMessage += CurElementId.IntegerValue.ToString();
                        }
                        break;
                    case StorageType.Integer:
                        strMessage += " (Integer):\t";
                        if (ParameterType.YesNo == CurParameter.Definition.ParameterType)
                        {
                            if (CurParameter.AsInteger() == 0)
                            {
                                strMessage += "False";
                            }
                            else
                            {
                                strMessage += "True";
                            }
                        }
                        else
                        {
                            strMessage += CurParameter.AsInteger().ToString();
                        }
                        break;
                    case StorageType.String:
                        strMessage += " (String):\t" + CurParameter.AsString();
                        break;
                    default:
                        strMessage += " :\tUnexposed parameter.";
                        break;
                }
                strMessage += "\n";
            }
            return strMessage;
        }
        /// <summary>
        /// Without column settings every shared plant name is eligible.
        /// </summary>
        public static List<ExternalDefinitionContainer> PopulateExternalDefinitionList(List<Autodesk.Revit.DB.Definition> _Definitions)
        {
            return ManagePlants.PopulateExternalDefinitionList(_Definitions, new List<ParameterColumn>());
        }
        /// <summary>
        /// Builds one container per eligible shared plant name, in PlantSharedParamenterList order.
        /// Plant count, the two symbol parameters and placement ID are always eligible. Other names
        /// are eligible only when a column in _SettingParameterList maps to them, or when that list
        /// is empty. A container wraps the matching external definition, if _Definitions has one
        /// with exactly that name; otherwise a container carrying just the name is added.
        /// </summary>
        public static List<ExternalDefinitionContainer> PopulateExternalDefinitionList(List<Autodesk.Revit.DB.Definition> _Definitions, List<ParameterColumn> _SettingParameterList)
        {
            bool bProcess = false;
            int intParameterColumn = -1;
            string strPlantCountPlantFamilyParameter = EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter");
            string strPlantingSymbolParameter = EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter");
			string strGenericPlantingSymbolParameter = EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter");
			string strPlacementIDFamilyParameter = EPShared.LocalRM.GetString("PlacementIDFamilyParameter");

			List<ExternalDefinitionContainer> ExternalDefinitionContainerList = new List<ExternalDefinitionContainer>();
            string strValue = string.Empty;
            Autodesk.Revit.DB.ExternalDefinition CurExternalDefinition = null;
            List<string> PlantSharedParamenterList = ManagePlants.PlantSharedParamenterList();
            foreach (string strPlantSharedParameter in PlantSharedParamenterList)
            {
                if (String.Compare(strPlantCountPlantFamilyParameter, strPlantSharedParameter, true) == 0 ||
                    String.Compare(strPlantingSymbolParameter, strPlantSharedParameter, true) == 0 ||
					String.Compare(strGenericPlantingSymbolParameter, strPlantSharedParameter, true) == 0)
                {
                    bProcess = true;
                }
                else if(String.Compare(strPlacementIDFamilyParameter, strPlantSharedParameter, true) == 0)
                {
                    bProcess = true;
                }
                else
                {
                    bProcess = false;
                    intParameterColumn = 0;
                    // Column lookup compares names ignoring case, via GetPlantParamenterName.
                    for (; intParameterColumn < _SettingParameterList.Count; intParameterColumn++)
                    {
                        if (String.Compare(ManagePlants.GetPlantParamenterName(_SettingParameterList[intParameterColumn].PlantField), strPlantSharedParameter, true) == 0)
                        {
                            bProcess = true;
                            break;
                        }
                    }
                }				

                // The result of the column check is ignored when no columns are configured.
                if (_SettingParameterList.Count == 0 || bProcess)
                {
                    CurExternalDefinition = null;
                    foreach (Autodesk.Revit.DB.Definition CurDefinition in _Definitions)
                    {
                        // Names are compared case-sensitively here, unlike elsewhere in this
                        // class.
                        if (CurDefinition.Name == strPlantSharedParameter)
                        {
                            CurExternalDefinition = CurDefinition as Autodesk.Revit.DB.ExternalDefinition;
                            break;
                        }
                    }
                    if (CurExternalDefinition != null)
                    {
                        ExternalDefinitionContainerList.Add(new ExternalDefinitionContainer(CurExternalDefinition));
                    }
                    else if (String.Compare(strPlantingSymbolParameter, strPlantSharedParameter, true) != 0 &&
							 String.Compare(strGenericPlantingSymbolParameter, strPlantSharedParameter, true) != 0)
                    {
                        ExternalDefinitionContainerList.Add(new ExternalDefinitionContainer(strPlantSharedParameter));
                    }
					else if (String.Compare(strPlacementIDFamilyParameter, strPlantSharedParameter, true) != 0)
					{
						ExternalDefinitionContainerList.Add(new ExternalDefinitionContainer(strPlantSharedParameter));
					}
                }
            }
            return ExternalDefinitionContainerList;
        }        

        //
        // Function: IsDocumentOpen
        //
        public static bool IsDocumentOpen(Autodesk.Revit.ApplicationServices.Application _CurApplication, string _strFilename, ref Document CurDocument)
        {
            // Finds an open document whose path matches the file name by
            // RevitUtility.CompareFileNames; CurDocument is assigned only on a match and otherwise
            // keeps the value passed in.
            bool bIsDocumentOpen = false;

            foreach (Document CurActiveDocuments in _CurApplication.Documents)
            {
                if (RevitUtility.CompareFileNames(CurActiveDocuments.PathName, _strFilename) == 0)
                {
                    CurDocument = CurActiveDocuments;
                    bIsDocumentOpen = true;
                    break;
                }
            }
            return bIsDocumentOpen;
        }

        //
        // Function: GetFamilyParameterSetForType
        //
        public static List<FamilyParameterWrapper> GetFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager,
                                                                                List<ExternalDefinitionContainer> _ExternalDefinitionList)
        {
            // Wraps the nine common parameters by name, then one parameter per external definition
            // container, found by definition and else by name. The two symbol parameters get
            // ElementId storage, and the result is sorted with FamilyParameterWrapperComparer.
            // _FamilyType becomes the family's current type as a side effect.
            List<FamilyParameterWrapper> FamilyParameterSet = new List<FamilyParameterWrapper>();
            
            _FamilyManager.CurrentType = _FamilyType;

            FamilyParameterWrapper CurFamilyParameterWrapper;
            List<string> CommonParameterList = ManagePlants.PlantingCommonParamenterList();
            for (int intParameterCounter = 0; intParameterCounter < CommonParameterList.Count; intParameterCounter++)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(CommonParameterList[intParameterCounter],
                                                                       _FamilyManager.get_Parameter(CommonParameterList[intParameterCounter]),
                                                                       CommonParameterList[intParameterCounter]);
                FamilyParameterSet.Add(CurFamilyParameterWrapper);
            }
            string strPlantingSymbolParameter = EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter");
			string strGenericPlantingSymbolParameter = EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter");

            Autodesk.Revit.DB.FamilyParameter CurFamilyParameter = null;
            for (int intParameterCounter = 0; intParameterCounter < _ExternalDefinitionList.Count; intParameterCounter++)
            {
                CurFamilyParameter = null;
                if (_ExternalDefinitionList[intParameterCounter].ExternalDefinition != null)
                {
                    CurFamilyParameter = _FamilyManager.get_Parameter(_ExternalDefinitionList[intParameterCounter].ExternalDefinition);
                }
                // If both lookups fail, the wrapper still carries the name, with a null parameter.
                if (CurFamilyParameter == null)
                {
                    CurFamilyParameter = _FamilyManager.get_Parameter(_ExternalDefinitionList[intParameterCounter].Name);
                }
                CurFamilyParameterWrapper = new FamilyParameterWrapper(_ExternalDefinitionList[intParameterCounter].Name,
                                                                       CurFamilyParameter,
                                                                       _ExternalDefinitionList[intParameterCounter].Name);
                if (String.Compare(_ExternalDefinitionList[intParameterCounter].Name, strPlantingSymbolParameter, true) == 0 ||
					String.Compare(_ExternalDefinitionList[intParameterCounter].Name, strGenericPlantingSymbolParameter, true) == 0)
                {
                    // The symbol parameters are given ElementId storage on the wrapper, since they
                    // hold a family type.
                    CurFamilyParameterWrapper.StorageType = StorageType.ElementId;
                }
                FamilyParameterSet.Add(CurFamilyParameterWrapper);
            }
            FamilyParameterWrapperComparer FamilyParameterComparer = new FamilyParameterWrapperComparer();
            FamilyParameterSet.Sort(FamilyParameterComparer);
            return FamilyParameterSet;
        }

        //
        // Function: GetParameterList
        //
        public static List<ParameterColumn> GetParameterList(string _strSettingName)
        {
            // Defaults are filled in when no columns are saved.
            return ManagePlants.GetParameterList(_strSettingName, true);
        }
        /// <summary>
        /// Reads the column placement of every PlantField except None. The settings key is the
        /// setting name, the enum identifier and the localized column-order suffix joined together.
        /// Placements above zero are kept and sorted with ParameterColumnComparer. When none are
        /// saved and defaults are allowed, "PlantFields" gets every shared plant name as columns 1
        /// to 44. Any other setting gets common name, scientific name, type, height and width as
        /// columns 1 to 5.
        /// </summary>
        public static List<ParameterColumn> GetParameterList(string _strSettingName, bool _bPopulateDefaultParameters)
        {
            int intColumnPlacement = 0;
            List<ParameterColumn> ParameterList = new List<ParameterColumn>();
            string strColumnOrderString = EPShared.LocalRM.GetString("ColumnOrderString");
            foreach (int value in Enum.GetValues(typeof(PlantField)))
            {
                if ((PlantField)Enum.ToObject(typeof(PlantField), value) != PlantField.None)
                {
                    // A zero or negative placement hides the field; intColumnPlacement is only
                    // used when the read succeeds.
                    if (ApplicationUtility.Settings.eplSetE_GetSetting(_strSettingName + Enum.GetName(typeof(PlantField), value) + strColumnOrderString, ref intColumnPlacement))
                    {
                        if (intColumnPlacement > 0)
                        {
                            ParameterList.Add(new ParameterColumn((PlantField)Enum.ToObject(typeof(PlantField), value), intColumnPlacement));
                        }
                    }
                }
            }

            if (ParameterList.Count > 0)
            {
                ParameterColumnComparer ParameterComparer = new ParameterColumnComparer();
                ParameterList.Sort(ParameterComparer);
            }
            else if (_bPopulateDefaultParameters)
            {
                if (String.Compare(_strSettingName, "PlantFields", true) == 0)
                {
                    List<String> PlantingFamilyParamenterList = ManagePlants.PlantSharedParamenterList();
                    for (int i = 0; i < PlantingFamilyParamenterList.Count; i++)
                    {
                        // Columns follow PlantSharedParamenterList order: the scientific name is
                        // 1, the common name 2, and so on.
                        ParameterList.Add(new ParameterColumn(ManagePlants.GetPlantFieldFromParamenter(PlantingFamilyParamenterList[i]), i + 1));
                    }
                }
                else
                {
                    ParameterList.Add(new ParameterColumn(PlantField.PlantCommonName, 1));
                    ParameterList.Add(new ParameterColumn(PlantField.PlantScientificName, 2));
                    ParameterList.Add(new ParameterColumn(PlantField.PlantType, 3));
                    ParameterList.Add(new ParameterColumn(PlantField.PlantHeight, 4));
                    ParameterList.Add(new ParameterColumn(PlantField.PlantWidth, 5));
                }
            }
            return ParameterList;
        }

        //
        // Function: GetPlantMixFamilyParameterSetForType
        //
        public static List<FamilyParameterWrapper> GetPlantMixFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager)
        {
            // Lists the plant-mix parameters of one type in display order: type name, common,
            // scientific, region, unique ID, Ixnelix ID, code, plant size, spacing method, spacing
            // and percentage, then the generic-model parameters. A parameter present in the family
            // is wrapped directly. An absent one gets a placeholder wrapper with a default value
            // and storage type, such as "1" for plant size and "1.0" doubles for spacing and
            // percentage.
            List<FamilyParameterWrapper> FamilyParameterSet = new List<FamilyParameterWrapper>();
            _FamilyManager.CurrentType = _FamilyType;

            FamilyParameterWrapper CurFamilyParameterWrapper;
			// RevitParameters names are used to look parameters up in the family, and localized
			// names label the wrappers.
			if (_FamilyManager.get_Parameter(RevitParameters.TypeNamePlantFamilyType) != null)
			{
				CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"),
								                _FamilyManager.get_Parameter(RevitParameters.TypeNamePlantFamilyType), "");
			}
			else
			{
				// An absent type name parameter falls back to the type's own name as its value.
				CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"),
								                RevitParameters.TypeNamePlantFamilyType, _FamilyType.Name, StorageType.String);
			}
			FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CommonNamePlantMixFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CommonNamePlantMixFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.CommonNamePlantMixFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CommonNamePlantMixFamilyParameter"),
                                                                       RevitParameters.CommonNamePlantMixFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.ScientificNamePlantMixFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ScientificNamePlantMixFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.ScientificNamePlantMixFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ScientificNamePlantMixFamilyParameter"),
                                                                       RevitParameters.ScientificNamePlantMixFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.RegionNameGenericModelFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RegionNameGenericModelFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.RegionNameGenericModelFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RegionNameGenericModelFamilyParameter"),
                                                                       RevitParameters.RegionNameGenericModelFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.UniqueIDGenericModelFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("UniqueIDGenericModelFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.UniqueIDGenericModelFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("UniqueIDGenericModelFamilyParameter"),
                                                                       RevitParameters.UniqueIDGenericModelFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.IxnelixIDGenericModelFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.IxnelixIDGenericModelFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"),
                                                                       RevitParameters.IxnelixIDGenericModelFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.CodeNamePlantMixFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CodeNamePlantMixFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.CodeNamePlantMixFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CodeNamePlantMixFamilyParameter"),
                                                                       RevitParameters.CodeNamePlantMixFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.PlantSizePlantMixFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("PlantSizePlantMixFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.PlantSizePlantMixFamilyParameter), "");
            }
            else
            {
                // Plant size defaults to the string "1" when the family has no such parameter.
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("PlantSizePlantMixFamilyParameter"),
                                                                       RevitParameters.PlantSizePlantMixFamilyParameter, "1", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.SpacingMethodPlantMixFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SpacingMethodPlantMixFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.SpacingMethodPlantMixFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("SpacingMethodPlantMixFamilyParameter"),
                                                                       RevitParameters.SpacingMethodPlantMixFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.PlantSpacingPlantMixFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.PlantSpacingPlantMixFamilyParameter), EPShared.LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"));
            }
            else
            {
                // Spacing and percentage default to "1.0" with Double storage when absent.
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("PlantSpacingPlantMixFamilyParameter"),
                                                                       RevitParameters.PlantSpacingPlantMixFamilyParameter, "1.0", StorageType.Double);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.PercentagePlantMixFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("PercentagePlantMixFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.PercentagePlantMixFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("PercentagePlantMixFamilyParameter"),
                                                                       RevitParameters.PercentagePlantMixFamilyParameter, "1.0", StorageType.Double);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);
            
            // The generic-model parameters are appended last, after _FamilyType has again been
            // made current.
            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref FamilyParameterSet);
            return FamilyParameterSet;
        }

        //
        // Function: GetPatioWalkFamilyParameterSetForType
        //
        public static List<FamilyParameterWrapper> GetPatioWalkFamilyParameterSetForType(FamilyType _FamilyType,
                                                                                         FamilyManager _FamilyManager)
        {
            // Same pattern for patio/walk types: type name, region, unique ID, Ixnelix ID,
            // material, thickness, edge, mowing strip and edge width, then the generic-model
            // parameters. Absent edge and mowing strip get Integer storage, thickness and edge
            // width Double, and the rest String. All defaults are empty except the type name,
            // which defaults to the type's name.
            List<FamilyParameterWrapper> FamilyParameterSet = new List<FamilyParameterWrapper>();
            _FamilyManager.CurrentType = _FamilyType;

			FamilyParameterWrapper CurFamilyParameterWrapper;
			if (_FamilyManager.get_Parameter(RevitParameters.TypeNamePlantFamilyType) != null)
			{
				CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"),
								                _FamilyManager.get_Parameter(RevitParameters.TypeNamePlantFamilyType), "");
			}
			else
			{
				CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeNamePlantFamilyType"),
								                RevitParameters.TypeNamePlantFamilyType, _FamilyType.Name, StorageType.String);
			}
			FamilyParameterSet.Add(CurFamilyParameterWrapper);
			
            if (_FamilyManager.get_Parameter(RevitParameters.RegionNameGenericModelFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RegionNameGenericModelFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(EPShared.LocalRM.GetString("RegionNameGenericModelFamilyParameter")), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("RegionNameGenericModelFamilyParameter"),
                                                                       RevitParameters.RegionNameGenericModelFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.UniqueIDGenericModelFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("UniqueIDGenericModelFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.UniqueIDGenericModelFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("UniqueIDGenericModelFamilyParameter"),
                                                                       RevitParameters.UniqueIDGenericModelFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.IxnelixIDGenericModelFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.IxnelixIDGenericModelFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("IxnelixIDGenericModelFamilyParameter"),
                                                                       RevitParameters.IxnelixIDGenericModelFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.MaterialPathWalkFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("MaterialPathWalkFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.MaterialPathWalkFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("MaterialPathWalkFamilyParameter"),
                                                                       RevitParameters.MaterialPathWalkFamilyParameter, "", StorageType.String);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.ThicknessPathWalkFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ThicknessPathWalkFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.ThicknessPathWalkFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ThicknessPathWalkFamilyParameter"),
                                                                       RevitParameters.ThicknessPathWalkFamilyParameter, "", StorageType.Double);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.EdgePathWalkFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("EdgePathWalkFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.EdgePathWalkFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("EdgePathWalkFamilyParameter"),
                                                                       RevitParameters.EdgePathWalkFamilyParameter, "", StorageType.Integer);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.MowingStripPathWalkFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("MowingStripPathWalkFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.MowingStripPathWalkFamilyParameter), "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("MowingStripPathWalkFamilyParameter"),
                                                                       RevitParameters.MowingStripPathWalkFamilyParameter, "", StorageType.Integer);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            if (_FamilyManager.get_Parameter(RevitParameters.EdgeWidthPathWalkFamilyParameter) != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"),
                                                                       _FamilyManager.get_Parameter(RevitParameters.EdgeWidthPathWalkFamilyParameter),
																	   EPShared.LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"));
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("EdgeWidthPathWalkFamilyParameter"),
                                                                       RevitParameters.EdgeWidthPathWalkFamilyParameter, "", StorageType.Double);
            }
            FamilyParameterSet.Add(CurFamilyParameterWrapper);

            GetGenericModelFamilyParameterSetForType(_FamilyType, _FamilyManager, ref FamilyParameterSet);
            return FamilyParameterSet;
        }

        //
        // Function: GetGenericModelFamilyParameterSetForType
        //
        public static void GetGenericModelFamilyParameterSetForType(FamilyType _FamilyType, FamilyManager _FamilyManager,
                                                                    ref List<FamilyParameterWrapper> _ReturnFamilyParameterSet)
        {
            // Appends the seven generic-model parameters, looking each up by built-in parameter
            // first and by its RevitParameters name second. Absent ones get String placeholders
            // with empty values, except cost, which gets a Double placeholder of "1.0".
            _FamilyManager.CurrentType = _FamilyType;
            FamilyParameterWrapper CurFamilyParameterWrapper = null;
            FamilyParameter CurFamilyParameter = null;

            CurFamilyParameter = _FamilyManager.get_Parameter(BuiltInParameter.KEYNOTE_PARAM);
            if (CurFamilyParameter == null)
            {
                CurFamilyParameter = _FamilyManager.get_Parameter(RevitParameters.KeynoteGenericFamilyParameter);
            }
            if (CurFamilyParameter != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("KeynoteGenericFamilyParameter"),
                                                                       CurFamilyParameter, "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("KeynoteGenericFamilyParameter"),
                                                                    RevitParameters.KeynoteGenericFamilyParameter, "", StorageType.String);
            }
            _ReturnFamilyParameterSet.Add(CurFamilyParameterWrapper);

            CurFamilyParameter = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_MODEL);
            if (CurFamilyParameter == null)
            {
                CurFamilyParameter = _FamilyManager.get_Parameter(RevitParameters.ModelGenericFamilyParameter);
            }
            if (CurFamilyParameter != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ModelGenericFamilyParameter"),
                                                                       CurFamilyParameter, "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ModelGenericFamilyParameter"),
                                                                       RevitParameters.ModelGenericFamilyParameter, "", StorageType.String);
            }
            _ReturnFamilyParameterSet.Add(CurFamilyParameterWrapper);

            CurFamilyParameter = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_MANUFACTURER);
            if (CurFamilyParameter == null)
            {
                CurFamilyParameter = _FamilyManager.get_Parameter(RevitParameters.ManufacturerGenericFamilyParameter);
            }
            if (CurFamilyParameter != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ManufacturerGenericFamilyParameter"),
                                                                       CurFamilyParameter, "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("ManufacturerGenericFamilyParameter"),
                                                                       RevitParameters.ManufacturerGenericFamilyParameter, "", StorageType.String);
            }
            _ReturnFamilyParameterSet.Add(CurFamilyParameterWrapper);

            CurFamilyParameter = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_COMMENTS);
            if (CurFamilyParameter == null)
            {
                CurFamilyParameter = _FamilyManager.get_Parameter(RevitParameters.TypeCommentsGenericFamilyParameter);
            }
            if (CurFamilyParameter != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeCommentsGenericFamilyParameter"),
                                                                       CurFamilyParameter, "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("TypeCommentsGenericFamilyParameter"),
                                                                       RevitParameters.TypeCommentsGenericFamilyParameter, "", StorageType.String);
            }
            _ReturnFamilyParameterSet.Add(CurFamilyParameterWrapper);

            CurFamilyParameter = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_URL);
            if (CurFamilyParameter == null)
            {
                CurFamilyParameter = _FamilyManager.get_Parameter(RevitParameters.URLGenericFamilyParameter);
            }
            if (CurFamilyParameter != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("URLGenericFamilyParameter"),
                                                                       CurFamilyParameter, "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("URLGenericFamilyParameter"),
                                                                       RevitParameters.URLGenericFamilyParameter, "", StorageType.String);
            }
            _ReturnFamilyParameterSet.Add(CurFamilyParameterWrapper);

            CurFamilyParameter = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION);
            if (CurFamilyParameter == null)
            {
                CurFamilyParameter = _FamilyManager.get_Parameter(RevitParameters.DescriptionGenericFamilyParameter);
            }
            if (CurFamilyParameter != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("DescriptionGenericFamilyParameter"),
                                                                       CurFamilyParameter, "");
            }
            else
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("DescriptionGenericFamilyParameter"),
                                                                       RevitParameters.DescriptionGenericFamilyParameter, "", StorageType.String);
            }
            _ReturnFamilyParameterSet.Add(CurFamilyParameterWrapper);

            CurFamilyParameter = _FamilyManager.get_Parameter(BuiltInParameter.ALL_MODEL_COST);
            if(CurFamilyParameter == null)
            {
                CurFamilyParameter = _FamilyManager.get_Parameter(RevitParameters.CostGenericFamilyParameter);
            }
            if (CurFamilyParameter != null)
            {
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CostGenericFamilyParameter"),
                                                                       CurFamilyParameter, "");
            }
            else
            {
                // Cost is the only generic-model placeholder with a non-empty default.
                CurFamilyParameterWrapper = new FamilyParameterWrapper(EPShared.LocalRM.GetString("CostGenericFamilyParameter"),
                                                                       RevitParameters.CostGenericFamilyParameter, "1.0", StorageType.Double);
            }
            _ReturnFamilyParameterSet.Add(CurFamilyParameterWrapper);
        }

        //
        // Function: CreateSharedParametersFilename
        //
        public static void CreateSharedParametersFilename(Document _Document)
        {
            // Runs only when the application has no existing shared parameter file. The user
            // confirms a file name, prefilled from the support file located through the registry
            // when GetSupportPath returns 0. The file is created empty if needed and made the
            // application's shared parameter file. The planting group is added, and the plant
            // names found nowhere in the file's text are created in it.
            FileInfo SharedParamenterFileInfo = null;

            if (!String.IsNullOrEmpty(_Document.Application.SharedParametersFilename))
            {
                SharedParamenterFileInfo = new FileInfo(_Document.Application.SharedParametersFilename);
            }
            if (SharedParamenterFileInfo == null || !SharedParamenterFileInfo.Exists)
            {
                using (SharedParametersFilenameForm Dlg = new SharedParametersFilenameForm())
                {
                    string strTemp = string.Empty;
                    // GetSupportPath returning 0 means the support file was located; otherwise the
                    // application's current setting prefills the dialog.
                    if (ApplicationUtility.RegistryPaths.GetSupportPath("LC Shared Parameters.txt", ref strTemp) == 0)
                    {
                        Dlg.SharedParameterFileName = strTemp;
                    }
                    else
                    {
                        Dlg.SharedParameterFileName = _Document.Application.SharedParametersFilename;
                    }
                    // Any result other than Cancel accepts the file name shown in the dialog.
                    if (Dlg.ShowDialog() != DialogResult.Cancel)
                    {
                        SharedParamenterFileInfo = new FileInfo(Dlg.SharedParameterFileName);
                        if (!SharedParamenterFileInfo.Exists)
                        {
                            // An empty file is created and closed at once when the chosen one does
                            // not exist yet.
                            FileStream File = System.IO.File.Create(Dlg.SharedParameterFileName);
                            File.Close();
                        }
                        _Document.Application.SharedParametersFilename = Dlg.SharedParameterFileName;
                        DefinitionFile SharedParameterFile = _Document.Application.OpenSharedParameterFile();
                        DefinitionGroups CurDefinitionGroups = SharedParameterFile.Groups;
                        DefinitionGroup CurDefinitionGroup = CurDefinitionGroups[EPShared.LocalRM.GetString("PlantingDefinitionGroup")];
                        if (CurDefinitionGroup == null)
                        {
                            // The planting group is created in the file when it is not there yet.
                            CurDefinitionGroup = CurDefinitionGroups.Create(EPShared.LocalRM.GetString("PlantingDefinitionGroup"));
                        }
                        List<string> CreateSharedParameterList = FindSharedParametersNotInList(SharedParameterFile, PlantSharedParamenterList());
                        Definitions Definitions = CurDefinitionGroup.Definitions;
                        // VerifySharedParametersAreMissing replaces the list with the plant names
                        // that occur on no line of the file between tabs; that list decides what
                        // is created.
                        ManagePlants.VerifySharedParametersAreMissing(_Document.Application, ref CreateSharedParameterList);
                        if (CreateSharedParameterList != null && CreateSharedParameterList.Count > 0)
                        {
                            // No transaction is passed, so CreateSharedParameters starts and
                            // commits its own when it binds the symbol parameters.
                            ManagePlants.CreateSharedParameters(_Document, ref Definitions, CreateSharedParameterList, null);
                        }
                    }
                }
            }
        }

        //
        // Function: CreateSharedParameters
        //
        public static void CreateSharedParameters(Document _Document, ref Definitions Definitions, List<string> ParameterList, TransactionContainer _Transaction)
        {
            // Creates one shared definition per name, typed from the name: Length for width,
            // height, foliage size and spacing, Integer for count, FamilyType for the two symbol
            // parameters, Text otherwise. The symbol definitions are bound as type parameters to
            // the Planting or Generic Models category, inside the caller's transaction or else one
            // started and committed here. Finally the shared parameter file is rewritten to record
            // the category on those symbol definitions.
            if (Definitions != null)
            {
                Definition CurDefinition = null;
                ExternalDefinition CurExternalDefinition = null;
                ExternalDefinition CurGenericModelExternalDefinition = null;
                TypeBinding CurTypeBinding = null;
                BindingMap CurBindingMap = null;
                ParameterType Type = ParameterType.Text;
                TransactionContainer TransactionContainer = null;
                string strPlantHeightPlantFamilyParameter = EPShared.LocalRM.GetString("PlantHeightPlantFamilyParameter");
				string strPlantWidthPlantFamilyParameter = EPShared.LocalRM.GetString("PlantWidthPlantFamilyParameter");
				string strPlantCountPlantFamilyParameter = EPShared.LocalRM.GetString("PlantCountPlantFamilyParameter");
				string strPlantingSymbolParameter = EPShared.LocalRM.GetString("PlantingSymbolPlantFamilyParameter");
				string strGenericPlantingSymbolParameter = EPShared.LocalRM.GetString("GenericModelSymbolPlantFamilyParameter");
                string strCharacteristicsFoliageSizePlantFamilyParameter = EPShared.LocalRM.GetString("CharacteristicsFoliageSizePlantFamilyParameter");
				string strPlantSpacingPlantFamilyParameter = EPShared.LocalRM.GetString("PlantSpacingPlantFamilyParameter");
				
                for (int SharedParamterCounter = 0; SharedParamterCounter < ParameterList.Count; SharedParamterCounter++)
                {
                    if (String.Compare(ParameterList[SharedParamterCounter], strPlantWidthPlantFamilyParameter, true) == 0 ||
						String.Compare(ParameterList[SharedParamterCounter], strPlantHeightPlantFamilyParameter, true) == 0 ||
                        String.Compare(ParameterList[SharedParamterCounter], strCharacteristicsFoliageSizePlantFamilyParameter, true) == 0 ||
                        String.Compare(ParameterList[SharedParamterCounter], strPlantSpacingPlantFamilyParameter, true) == 0)
                    {
                        Type = ParameterType.Length;
                    }
                    else if (String.Compare(ParameterList[SharedParamterCounter], strPlantCountPlantFamilyParameter, true) == 0)
                    {
                        Type = ParameterType.Integer;
                    }
                    else if (String.Compare(ParameterList[SharedParamterCounter], strPlantingSymbolParameter, true) == 0 ||
                             String.Compare(ParameterList[SharedParamterCounter], strGenericPlantingSymbolParameter, true) == 0)
                    {
                        Type = ParameterType.FamilyType;
                    }
                    else
                    {
                        Type = ParameterType.Text;
                    }

                    ExternalDefinitionCreationOptions Options = new ExternalDefinitionCreationOptions(ParameterList[SharedParamterCounter], Type);                    
                    CurDefinition = Definitions.Create(Options);
                    // Only the two symbol parameters are bound to a category here.
                    if (String.Compare(ParameterList[SharedParamterCounter], strPlantingSymbolParameter, true) == 0 ||
						String.Compare(ParameterList[SharedParamterCounter], strGenericPlantingSymbolParameter, true) == 0)
                    {
						// A new category set holding the single category is bound as a type
						// binding, so the parameter applies to types of that category in the
						// document.
						CategorySet CurCategorySet = _Document.Application.Create.NewCategorySet();
						BuiltInCategory CurBuiltInCategory = BuiltInCategory.OST_Planting;
						if (String.Compare(ParameterList[SharedParamterCounter], strPlantingSymbolParameter, true) == 0)
						{
							CurExternalDefinition = (ExternalDefinition)CurDefinition;
						}
						else if (String.Compare(ParameterList[SharedParamterCounter], strGenericPlantingSymbolParameter, true) == 0)
						{
							CurGenericModelExternalDefinition = (ExternalDefinition)CurDefinition;
							CurBuiltInCategory = BuiltInCategory.OST_GenericModel;
						}
						// A private transaction is started on the first symbol parameter only when
						// the caller gave none, and reused for the second.
						if (TransactionContainer == null && _Transaction == null)
						{
							TransactionContainer = new TransactionContainer(_Document);
							TransactionContainer.Start(EPShared.LocalRM.GetString("CreateSharedParametersTransaction"));
						}
						Category Cat = _Document.Settings.Categories[CurBuiltInCategory];
						CurCategorySet.Insert(Cat);
						CurTypeBinding = _Document.Application.Create.NewTypeBinding(CurCategorySet);
						CurBindingMap = _Document.ParameterBindings;
						CurBindingMap.Insert(CurDefinition, CurTypeBinding);
                    }
                }

                // A caller-supplied transaction is left for the caller to finish.
                if (_Transaction == null && TransactionContainer != null && TransactionContainer.HasStarted())
                {
                    TransactionContainer.Commit();
                }
                // The file is rewritten line by line. On a line holding a created symbol
                // definition's GUID, the first "-1" after the upper-cased FamilyType name is
                // replaced by the category's integer value. The category is Planting or Generic
                // Models according to which GUID the line holds. Other lines are copied unchanged;
                // schematically, "...FAMILYTYPE\t-1\t..." becomes
                // "...FAMILYTYPE\t<category>\t...".
                if (CurExternalDefinition != null || CurGenericModelExternalDefinition != null)
                {
                    // Write the category of the family type parameters into the shared parameter file
                    Stream AcadIniFileStream = new FileStream(_Document.Application.SharedParametersFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader FileStreamReader = new StreamReader(AcadIniFileStream, Encoding.ASCII);
                    List<string> FinalStringList = null;
                    int intValue = -1;
                    // Enum.GetName with the value of ParameterType.FamilyType yields its
                    // identifier, upper-cased to match the type column of the file.
                    string strParameterType = Enum.GetName(typeof(ParameterType), ParameterType.FamilyType.GetHashCode()).ToUpper();
                    string strTemp = String.Empty;
                    string strTemp2 = String.Empty;
                    while ((strTemp = FileStreamReader.ReadLine()) != null)
                    {
                        if ((CurExternalDefinition != null && (strTemp.IndexOf(CurExternalDefinition.GUID.ToString()) >= 0)) ||
                            (CurGenericModelExternalDefinition != null && (strTemp.IndexOf(CurGenericModelExternalDefinition.GUID.ToString()) >= 0)))
                        {
                            intValue = strTemp.IndexOf(strParameterType);
                            if (intValue >= 0)
                            {
                                // strTemp keeps everything up to and including the type name, and
                                // strTemp2 holds the rest of the line to be searched for "-1".
                                strTemp2 = strTemp.Substring(intValue + strParameterType.Length);
                                strTemp = strTemp.Substring(0, intValue + strParameterType.Length);
                                intValue = strTemp2.IndexOf("-1");
                                // With no "-1" after the type name, the line is reassembled
                                // unchanged.
                                if (intValue >= 0)
                                {
                                    strTemp += strTemp2.Substring(0, intValue);
									if (CurExternalDefinition != null && strTemp.IndexOf(CurExternalDefinition.GUID.ToString()) >= 0)
                                    {
                                        strTemp += Convert.ToString(BuiltInCategory.OST_Planting.GetHashCode());
                                    }
                                    else
                                    {
                                        strTemp += Convert.ToString(BuiltInCategory.OST_GenericModel.GetHashCode());
                                    }
                                    // Skips the two characters of "-1" and appends the remainder
                                    // of the line.
                                    strTemp += strTemp2.Substring(intValue + 2);
                                }
                                else
                                {
                                    strTemp += strTemp2;
                                }
                            }
                        }
                        if (FinalStringList == null)
                        {
                            FinalStringList = new List<string>();
                        }
                        FinalStringList.Add(strTemp);
                    }
                    FileStreamReader.Close();

                    if (FinalStringList != null)
                    {
                        // FileMode.Create truncates the file, which is then written back in full,
                        // in ASCII, from the collected lines.
                        Stream CurBackupFileStream = new FileStream(_Document.Application.SharedParametersFilename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                        StreamWriter FileStreamWriter = new StreamWriter(CurBackupFileStream, Encoding.ASCII);
                        for (int intCounter = 0; intCounter < FinalStringList.Count; intCounter++)
                        {
                            FileStreamWriter.WriteLine(FinalStringList[intCounter]);
                        }
                        FileStreamWriter.Close();
                    }
                }
            }
        }

        //
        // Function: GetAllCurPlantingSharedParameters
        //
        public static List<Definition> GetAllCurPlantingSharedParameters(Autodesk.Revit.ApplicationServices.Application _Application)
        {
            // Returns the plant definitions from every group of the application's shared parameter
            // file. It returns null when no file is set or found, and null after an error message
            // when Revit cannot read it.
            List<Definition> Definitions = null;
            FileInfo SharedParamenterFileInfo = null;

            if (!String.IsNullOrEmpty(_Application.SharedParametersFilename))
            {
                SharedParamenterFileInfo = new FileInfo(_Application.SharedParametersFilename);
            }
            if(SharedParamenterFileInfo != null && SharedParamenterFileInfo.Exists)
            {
                try
                {
                    DefinitionFile SharedParameterFile = _Application.OpenSharedParameterFile();
                    Definitions = GetPlantingSharedParameterList(SharedParameterFile);
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                {
                    RevitMessageBox.Show(EPShared.LocalRM.GetString("TheFile_Message") + _Application.SharedParametersFilename + EPShared.LocalRM.GetString("_CouldNotBeReadMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                    return null;
                }
            }
            return Definitions;
        }

        //
        // Function: GetPlantingSharedParameterList
        //
        // This function returns a List of Definitions that comprise our Group
        private static List<Definition> GetPlantingSharedParameterList(DefinitionFile _DefinitionFile)
        {
            // Looks up each of the 44 shared plant names in every definition group, not only the
            // planting group, adding each external definition found. The result is ordered group
            // by group, then in shared-name order, and a name defined in two groups appears twice.
            List<string> PlantSharedParamenterList = ManagePlants.PlantSharedParamenterList();
            List<Definition> Definitions = new List<Definition>();

            foreach (DefinitionGroup CurDefinitionGroup in _DefinitionFile.Groups)
            {
                if (CurDefinitionGroup.Definitions != null)
                {
                    ExternalDefinition CurExternalDefinition;
                    foreach(string strCurPlantParameter in PlantSharedParamenterList)
                    {
                        // Names absent from the group, or definitions that are not external, give
                        // null and are skipped.
                        CurExternalDefinition = CurDefinitionGroup.Definitions[strCurPlantParameter] as ExternalDefinition;
                        if (CurExternalDefinition != null)
                        {
                            try
                            {
                                Definitions.Add(CurExternalDefinition);
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }
                }
            }            
            return Definitions;
        }

        //
        // Function: FindSharedParametersNotInList  (Private)
        //
        // returns the parameters of the list that are not found in any definition group
        private static List<string> FindSharedParametersNotInList(DefinitionFile _DefinitionFile, List<string> _ParameterList)
        {
            // Merges the per-group results across the whole file: Plants gathers the names found
            // in any group so far, and Plantings the names still to be created. While Plantings is
            // null it takes a group's list of absent names as is. After that, an absent name is
            // added if no group so far had it and removed if one did. Returns null when no group
            // reports an absent name.
            List<string> Plantings = null;
            List<string> Plants = null;

            foreach (DefinitionGroup CurDefinitionGroup in _DefinitionFile.Groups)
            {
                if (CurDefinitionGroup.Definitions != null)
                {
                    List<string> TemporaryParametersInList = new List<string>();
                    List<string> TemporaryCreateSharedParameterList = FindSharedParametersNotInList(CurDefinitionGroup.Definitions, _ParameterList, ref TemporaryParametersInList);
                    if (Plants == null)
                    {
                        Plants = TemporaryParametersInList;
                    }
                    else
                    {
                        for (int intCounter = 0; intCounter < TemporaryParametersInList.Count; intCounter++)
                        {
                            if (!Plants.Contains(TemporaryParametersInList[intCounter]))
                            {
                                Plants.Add(TemporaryParametersInList[intCounter]);
                            }
                        }
                    }

                    if (Plantings == null)
                    {
                        Plantings = TemporaryCreateSharedParameterList;
                    }
                    else if (TemporaryCreateSharedParameterList != null)
                    {
                        for (int intCounter = 0; intCounter < TemporaryCreateSharedParameterList.Count; intCounter++)
                        {
                            // Plants already includes the current group's own found names when
                            // this test runs.
                            if (!Plants.Contains(TemporaryCreateSharedParameterList[intCounter]))
                            {
                                if (!Plantings.Contains(TemporaryCreateSharedParameterList[intCounter]))
                                {
                                    Plantings.Add(TemporaryCreateSharedParameterList[intCounter]);
                                }
                            }
                            else
                            {
                                if (Plantings.Contains(TemporaryCreateSharedParameterList[intCounter]))
                                {
                                    Plantings.Remove(TemporaryCreateSharedParameterList[intCounter]);
                                }
                            }
                        }
                    }
                }
            }
            return Plantings;
        }

        //
        // Function: FindSharedParametersNotInList
        //
        // returns the parameters of the list that are not found in the definitions
        public static List<string> FindSharedParametersNotInList(Autodesk.Revit.DB.Definitions Definitions, List<string> ParameterList)
        {
            List<string> ParametersInList = new List<string>();
            return FindSharedParametersNotInList(Definitions, ParameterList, ref ParametersInList);
        }
        /// <summary>
        /// Splits _ParameterList. Names absent from _Definitions, or all names when _Definitions is
        /// null, are returned; names present are appended to _ParametersInList. The result is null
        /// rather than empty when nothing is absent or when _ParameterList is null.
        /// </summary>
        private static List<string> FindSharedParametersNotInList(Autodesk.Revit.DB.Definitions _Definitions, List<string> _ParameterList, ref List<string> _ParametersInList)
        {
            List<string> _CreateSharedParameterList = null;
            if (_ParameterList != null)
            {
                for (int intSharedParamterCounter = 0; intSharedParamterCounter < _ParameterList.Count; intSharedParamterCounter++)
                {
                    if (_Definitions == null || _Definitions[_ParameterList[intSharedParamterCounter]] == null)
                    {
                        if (_CreateSharedParameterList == null)
                        {
                            _CreateSharedParameterList = new List<string>();
                        }
                        _CreateSharedParameterList.Add(_ParameterList[intSharedParamterCounter]);
                    }
                    else
                    {
                        _ParametersInList.Add(_ParameterList[intSharedParamterCounter]);
                    }
                }
            }
            return _CreateSharedParameterList;
        }

        //
        // Function: FilterAllIxnelixPlantingSharedParameters
        //
        public static List<string> FilterAllIxnelixPlantingSharedParameters(List<string> _FindParameterList)
        {
            // Keeps, in input order, the entries that exactly match a shared plant name, letter
            // case included; returns null rather than an empty list when none do.
            List<string> FindParameterList = null;
            List<string> PlantingSharedParamenterList = PlantSharedParamenterList();
            for (int intCounter = 0; intCounter < _FindParameterList.Count; intCounter++)
            {
                if(PlantingSharedParamenterList.Contains(_FindParameterList[intCounter]))
                {
                    if (FindParameterList == null)
                    {
                        FindParameterList = new List<string>();
                    }
                    FindParameterList.Add(_FindParameterList[intCounter]);
                }
            }
            return FindParameterList;
        }

        //
        // Function: VerifySharedParameters
        //
        public static void VerifySharedParameters(Document _Document, TransactionContainer _Transaction)
        {
            // Checks that the application's shared parameter file exists, copying the support file
            // in when it is absent, then asks the user whether to add any plant names the file
            // lacks. On Yes the definitions are created in the planting group inside _Transaction,
            // which is then rolled back. The rollback undoes document changes such as the category
            // bindings; the rewrite of the text file at the end of CreateSharedParameters is plain
            // file output outside the transaction.
            FileInfo SharedParamenterFileInfo = null;
            string strFilename = String.Empty;
            string strSupportFilename = String.Empty;

            if (!String.IsNullOrEmpty(_Document.Application.SharedParametersFilename))
            {
                strFilename = _Document.Application.SharedParametersFilename;
            }
            else
            {
                // With no file name set there is nothing to verify; the message shows an empty
                // name.
                RevitMessageBox.Show(EPShared.LocalRM.GetString("TheFile_Message") + _Document.Application.SharedParametersFilename + EPShared.LocalRM.GetString("_CouldNotBeReadMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
                return;
            }
            SharedParamenterFileInfo = new FileInfo(strFilename);
            if (SharedParamenterFileInfo != null && !SharedParamenterFileInfo.Exists)
            {
                // GetSupportPath returning 0 means the support file was located, and it is copied
                // to the configured name.
                if (ApplicationUtility.RegistryPaths.GetSupportPath("LC Shared Parameters.txt", ref strSupportFilename) == 0)
                {
                    File.Copy(strSupportFilename, strFilename);
                }
			}
            SharedParamenterFileInfo = new FileInfo(strFilename);
            // The file is checked again after the copy attempt; if it is still absent,
            // verification stops with a message.
            if (SharedParamenterFileInfo != null && !SharedParamenterFileInfo.Exists)
            {
				RevitMessageBox.Show(EPShared.LocalRM.GetString("TheFile_Message") + _Document.Application.SharedParametersFilename + EPShared.LocalRM.GetString("_CouldNotBeReadMessage"), EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Stop);
				return;
            }

            List<string> CreateSharedParameterList = new List<string>();
            // The list passed in is replaced by the check, so its initial contents do not matter.
            ManagePlants.VerifySharedParametersAreMissing(_Document.Application, ref CreateSharedParameterList);
            if (CreateSharedParameterList != null && CreateSharedParameterList.Count > 0)
            {
                List<string> YesNo = new List<string>();
				YesNo.Add(EPShared.LocalRM.GetString("YesString"));
				YesNo.Add(EPShared.LocalRM.GetString("NoString"));

                WarningOptionsForm Dlg = new WarningOptionsForm("MissingSharedParameters", EPShared.LocalRM.GetString("MissingSharedParametersMessage"), YesNo);
                Dlg.ShowDialog();
                // Only OK together with the localized Yes option goes ahead; any other choice
                // leaves the file and document unchanged.
                if (Dlg.DialogResult == System.Windows.Forms.DialogResult.OK && String.Compare(Dlg.WarningOption, EPShared.LocalRM.GetString("YesString"), true) == 0)
                {
                    DefinitionFile SharedParameterFile = _Document.Application.OpenSharedParameterFile();
                    if (SharedParameterFile != null)
                    {
                        DefinitionGroup CurDefinitionGroup = SharedParameterFile.Groups[EPShared.LocalRM.GetString("PlantingDefinitionGroup")];
                        if (CurDefinitionGroup == null)
                        {
                            CurDefinitionGroup = SharedParameterFile.Groups.Create(EPShared.LocalRM.GetString("PlantingDefinitionGroup"));
                        }
                        Definitions Definitions = CurDefinitionGroup.Definitions;
                        // The transaction name passed here is a fixed string, not a localized one.
                        _Transaction.Start("GetFamilyInformationTransaction");
                        ManagePlants.CreateSharedParameters(_Document, ref Definitions, CreateSharedParameterList, _Transaction);
                        _Transaction.Rollback();
                    }
                }
            }
        }

        //
        // Function: VerifySharedParametersAreMissing
        //
        public static void VerifySharedParametersAreMissing(Autodesk.Revit.ApplicationServices.Application _Application, ref List<string> _FindParameterList)
        {
            // Starts from all 44 shared plant names and reads the shared parameter file as text,
            // removing a name when a line contains it between tab characters; whatever remains is
            // reported as absent. A line "A\tX\tB" removes X. The match is case-sensitive, and at
            // most one name is removed per line. When no file is set, or it does not exist, every
            // name stays in the list.
            _FindParameterList = PlantSharedParamenterList();
            if (_FindParameterList != null && _FindParameterList.Count > 0)
            {
                FileInfo SharedParamenterFileInfo = null;
                if (!String.IsNullOrEmpty(_Application.SharedParametersFilename))
                {
                    SharedParamenterFileInfo = new FileInfo(_Application.SharedParametersFilename);
                }
                if (SharedParamenterFileInfo != null && SharedParamenterFileInfo.Exists)
                {
                    // The file is opened read-only while other processes may still read and write
                    // it, and is read as ASCII.
                    Stream CurBackupFileStream = new FileStream(_Application.SharedParametersFilename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    StreamReader CurBackupFileStreamWriter = new StreamReader(CurBackupFileStream, Encoding.ASCII);
                    string strTemp = String.Empty;
                    while ((strTemp = CurBackupFileStreamWriter.ReadLine()) != null)
                    {
						for (int intCounter = 0; intCounter < _FindParameterList.Count; intCounter++)
						{
							if (strTemp.Contains("\t" + _FindParameterList[intCounter] + "\t"))
							{
                                // The loop breaks right after removing, so the shifted indexes are
                                // never used again for this line.
                                _FindParameterList.RemoveAt(intCounter);
								break;
							}
						}
                    }
                    CurBackupFileStreamWriter.Close();
                }
            }
        }
    }
}
