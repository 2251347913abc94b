// Stand-in for the host's API: a document's unit settings (older units API): per unit type the format options.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Units
    {
        private readonly Dictionary<UnitType, FormatOptions> m_Options = new Dictionary<UnitType, FormatOptions>();

        internal Units(DisplayUnit unitSystem)
        {
            bool metric = unitSystem == DisplayUnit.METRIC;
            m_Options[UnitType.UT_Length] = metric ? new FormatOptions(DisplayUnitType.DUT_MILLIMETERS, 1)
                                                   : new FormatOptions(DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES, 1.0 / 256);
            m_Options[UnitType.UT_Area] = metric ? new FormatOptions(DisplayUnitType.DUT_SQUARE_METERS, 0.01)
                                                 : new FormatOptions(DisplayUnitType.DUT_SQUARE_FEET, 0.01);
            m_Options[UnitType.UT_Volume] = metric ? new FormatOptions(DisplayUnitType.DUT_CUBIC_METERS, 0.01)
                                                   : new FormatOptions(DisplayUnitType.DUT_CUBIC_FEET, 0.01);
            m_Options[UnitType.UT_Angle] = new FormatOptions(DisplayUnitType.DUT_DECIMAL_DEGREES, 0.01);
            m_Options[UnitType.UT_Slope] = new FormatOptions(DisplayUnitType.DUT_SLOPE_DEGREES, 0.01);
            m_Options[UnitType.UT_Number] = new FormatOptions(DisplayUnitType.DUT_GENERAL, 0.01);
            DecimalSymbol = DecimalSymbol.Dot;
        }

        public DecimalSymbol DecimalSymbol { get; set; }

        /// <summary>
        /// This returns a copy, and this stub has no SetFormatOptions, so a change to the copy
        /// never reaches the document; Revit's older Units class applies such a change through
        /// SetFormatOptions.
        /// </summary>
        public FormatOptions GetFormatOptions(UnitType unitType)
        {
            FormatOptions fo;
            if (!m_Options.TryGetValue(unitType, out fo))
                m_Options[unitType] = fo = new FormatOptions(DisplayUnitType.DUT_GENERAL, 0.01);
            return new FormatOptions(fo);
        }

    }
}
