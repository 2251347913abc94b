// Stand-in for the host's API: the unit enumerations of the host's older units API.
namespace Autodesk.Revit.DB
{
    /// <summary>The kind of quantity a value measures.</summary>
    public enum UnitType
    {
        UT_Undefined = -2,
        UT_Custom = -1,
        UT_Length = 0,
        UT_Area,
        UT_Volume,
        UT_Angle,
        UT_Number,
        UT_Slope,
    }

    /// <summary>The unit a value is shown in.</summary>
    public enum DisplayUnitType
    {
        DUT_UNDEFINED = -2,
        DUT_CUSTOM = -1,
        DUT_METERS = 0,
        DUT_CENTIMETERS,
        DUT_MILLIMETERS,
        DUT_DECIMAL_FEET,
        DUT_FEET_FRACTIONAL_INCHES,
        DUT_FRACTIONAL_INCHES,
        DUT_DECIMAL_INCHES,
        DUT_METERS_CENTIMETERS,
        DUT_SQUARE_FEET,
        DUT_SQUARE_METERS,
        DUT_CUBIC_FEET,
        DUT_CUBIC_METERS,
        DUT_DECIMAL_DEGREES,
        DUT_GENERAL,
        DUT_PERCENTAGE,
        DUT_RATIO_10,
        DUT_RATIO_12,
        DUT_RISE_OVER_FOOT,
        DUT_RISE_OVER_INCHES,
        DUT_RISE_OVER_MMS,
        DUT_SLOPE_DEGREES,
    }

    /// <summary>The symbol shown after a value.</summary>
    public enum UnitSymbolType
    {
        UST_NONE = 0,
    }

    /// <summary>The unit system a project shows its values in.</summary>
    public enum DisplayUnit
    {
        IMPERIAL,
        METRIC,
    }

    public enum DecimalSymbol
    {
        Dot,
        Comma,
    }
}
