using System;
using Autodesk.Revit.DB;
using System.Windows;
using System.Globalization;

namespace DraviLix
{
    /// <summary>
    /// Static helpers only. Text parsing picks its number format from the separator found in the
    /// text, and output is produced in the current culture before its decimal separator is swapped.
    /// </summary>
    public static class ValueConversion
    {
        /// <summary>
        /// This method converts the item value into the double value.
        /// </summary>
        public static double ToDouble(this String _strValue)
        {
            double dResult = 0;

            // A dot anywhere in the text takes this branch first, even when a comma is also
            // present. A null argument throws here, before any parsing.
            if (_strValue.IndexOf(".") >= 0)
            {
                //This handles if the current decimal system is comma (e.g. french)
                System.Globalization.NumberFormatInfo nfi = new NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";
                dResult = Convert.ToDouble(_strValue, nfi);
            }
            else if (_strValue.IndexOf(",") >= 0)
            {
                System.Globalization.NumberFormatInfo nfi = new NumberFormatInfo();
                nfi.NumberDecimalSeparator = ",";
                dResult = Convert.ToDouble(_strValue, nfi);
            }
            else
            {
                // Text with neither separator is parsed with the current culture. An empty string
                // reaches this line and throws FormatException.
                dResult = Convert.ToDouble(_strValue);
            }

            return dResult;
        }

        /// <summary>
        /// This method converts the string value into the double value.
        /// </summary>
        public static double Parse(String _strValue)
        {
            double dResult = 0;

            if (_strValue.IndexOf(".") >= 0)
            {
                //This handles if the current decimal system is comma (e.g. french)
                System.Globalization.NumberFormatInfo nfi = new NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";
                dResult = double.Parse(_strValue, nfi);
            }
            else if (_strValue.IndexOf(",") >= 0)
            {
                System.Globalization.NumberFormatInfo nfi = new NumberFormatInfo();
                nfi.NumberDecimalSeparator = ",";
                dResult = double.Parse(_strValue, nfi);
            }
            else
            {
                dResult = double.Parse(_strValue);
            }

            return dResult;
        }

        /// <summary>
        /// This method converts the double value into the string value.
        /// </summary>
        public static String ToString(double _dValue)
        {
            return Convert.ToString(_dValue);
        }

        /// <summary>
        /// This method converts the double value into the string value.
        /// </summary>
        public static String ToString(Autodesk.Revit.DB.DecimalSymbol _DecimalSymbolType, double _dValue)
        {
            // Convert.ToString uses the current culture, so the separator to swap is that
            // culture's own. For example, under a comma culture, 1.5 gives "1,5", which becomes
            // "1.5" for Dot.
            string strResult = Convert.ToString(_dValue);

            if (_DecimalSymbolType == Autodesk.Revit.DB.DecimalSymbol.Dot)
            {
                strResult = strResult.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
            }
            else if (_DecimalSymbolType == Autodesk.Revit.DB.DecimalSymbol.Comma)
            {
                strResult = strResult.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ",");
            }

            return strResult;
        }

        /// <summary>
        /// This method formats the value.
        /// </summary>
        public static String Format(String _strFormat, params object[] _Arguments)
        {
            return String.Format(_strFormat, _Arguments);
        }

        /// <summary>
        /// This method formats the value.
        /// </summary>
        public static String Format(Autodesk.Revit.DB.DecimalSymbol _DecimalSymbolType, String _strFormat, params object[] _Arguments)
        {
            // The replacement below acts on the whole formatted string, so literal text in the
            // format that matches the culture separator is swapped too.
            string strResult = String.Format(_strFormat, _Arguments);

            if (_DecimalSymbolType == Autodesk.Revit.DB.DecimalSymbol.Dot)
            {
                strResult = strResult.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
            }
            else if (_DecimalSymbolType == Autodesk.Revit.DB.DecimalSymbol.Comma)
            {
                strResult = strResult.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ",");
            }

            return strResult;
        }
    }
}
