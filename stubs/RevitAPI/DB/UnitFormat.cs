// Stand-in for the host's API: how the host formats a value (in internal units: feet, radians, rise/run) for display.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    internal static class UnitFormat
    {
        /// <summary>The value in the document's display units for its unit type, rounded to the format's accuracy
        /// (in the display unit; for the fractional inch formats, a fraction of an inch).</summary>
        internal static string Format(Units units, UnitType unitType, double value)
        {
            if (unitType == UnitType.UT_Undefined)
                return value.ToString(CultureInfo.InvariantCulture);
            FormatOptions fo = units.GetFormatOptions(unitType);
            string text;
            switch (fo.DisplayUnits)
            {
                case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                    {
                        double inches = RoundTo(Math.Abs(value) * 12, fo.Accuracy);
                        int feet = (int)Math.Floor(inches / 12 + 1e-9);
                        text = (value < 0 ? "-" : "") + feet + "' - " + Inches(inches - feet * 12, fo.Accuracy) + "\"";
                        break;
                    }
                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                    text = (value < 0 ? "-" : "") + Inches(RoundTo(Math.Abs(value) * 12, fo.Accuracy), fo.Accuracy) + "\"";
                    break;
                default:
                    text = Decimal(ToDisplay(value, fo.DisplayUnits), fo.Accuracy, units.DecimalSymbol);
                    break;
            }
            return text;
        }

        /// <summary>A value in internal units converted to a display unit.</summary>
        internal static double ToDisplay(double value, DisplayUnitType unit)
        {
            switch (unit)
            {
                case DisplayUnitType.DUT_METERS: return value * 0.3048;
                case DisplayUnitType.DUT_CENTIMETERS: return value * 30.48;
                case DisplayUnitType.DUT_MILLIMETERS: return value * 304.8;
                case DisplayUnitType.DUT_DECIMAL_INCHES: return value * 12;
                case DisplayUnitType.DUT_SQUARE_METERS: return value * 0.09290304;
                case DisplayUnitType.DUT_CUBIC_METERS: return value * 0.028316846592;
                case DisplayUnitType.DUT_DECIMAL_DEGREES: return value * 180 / Math.PI;
                case DisplayUnitType.DUT_SLOPE_DEGREES: return Math.Atan(value) * 180 / Math.PI;
                case DisplayUnitType.DUT_PERCENTAGE: return value * 100;
                case DisplayUnitType.DUT_RISE_OVER_FOOT: return value * 12;
            }
            return value;
        }

        private static double RoundTo(double value, double accuracy) =>
            accuracy > 0 ? Math.Round(value / accuracy) * accuracy : value;

        private static string Decimal(double value, double accuracy, DecimalSymbol symbol)
        {
            int digits = accuracy > 0 ? Math.Max(0, (int)Math.Round(-Math.Log10(accuracy))) : 2;
            string text = RoundTo(value, accuracy).ToString("F" + digits, CultureInfo.InvariantCulture);
            return symbol == DecimalSymbol.Comma ? text.Replace('.', ',') : text;
        }

        /// <summary>Inches as a whole number and a reduced fraction of the accuracy (e.g. 3 1/2).</summary>
        private static string Inches(double inches, double accuracy)
        {
            int whole = (int)Math.Floor(inches + 1e-9);
            int denominator = accuracy > 0 ? (int)Math.Round(1 / accuracy) : 1;
            int numerator = (int)Math.Round((inches - whole) * denominator);
            if (numerator == 0 || denominator <= 1) return whole.ToString();
            if (numerator == denominator) return (whole + 1).ToString();
            int g = Gcd(numerator, denominator);
            return whole + " " + numerator / g + "/" + denominator / g;
        }

        private static int Gcd(int a, int b) => b == 0 ? a : Gcd(b, a % b);
    }
}
