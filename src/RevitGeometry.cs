using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// Unit text and leg list geometry on top of EPShared. Values are in the host's internal
    /// units: feet, square and cubic feet, radians, and slopes as rise over run. Stations are
    /// plan lengths along a leg list and offsets are positive to the right of travel.
    /// </summary>
    public class RevitGeometry : EPShared
    {
        private static readonly Random m_Random = new Random();

        #region Unit text

        public static bool Units_ConvertDoubleToString(double _dValue, DisplayUnitType _DisplayUnits, double _dAccuracy, UnitSymbolType _UnitSymbol, Units _Units, ref string _strValue)
        {
            return Units_ConvertDoubleToString(_dValue, _DisplayUnits, _dAccuracy, _UnitSymbol, _Units, ref _strValue, true);
        }

        /// <summary>
        /// Writes a value in the display unit, rounded to the accuracy, with the document's
        /// decimal symbol. Feet and inches are written as 2' - 6 1/2", and fractional units take
        /// the accuracy as a fraction of an inch. _bForEditing asks for text an edit box can
        /// read back; as no digit grouping is used, display text is the same. False for a unit
        /// this does not know.
        /// </summary>
        public static bool Units_ConvertDoubleToString(double _dValue, DisplayUnitType _DisplayUnits, double _dAccuracy, UnitSymbolType _UnitSymbol, Units _Units, ref string _strValue, bool _bForEditing)
        {
            DecimalSymbol decimalSymbol = _Units != null ? _Units.DecimalSymbol : DecimalSymbol.Dot;
            string strText;
            switch (_DisplayUnits)
            {
                case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                    strText = FormatFeetAndInches(_dValue, _dAccuracy, _DisplayUnits == DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES);
                    break;
                case DisplayUnitType.DUT_METERS_CENTIMETERS:
                    strText = FormatDecimal(_dValue * RevitDefines.EPC_METERS_PER_FOOT, _dAccuracy, decimalSymbol) + RevitDefines.EPC_METER_ABBREVIATION;
                    break;
                case DisplayUnitType.DUT_SLOPE_DEGREES:
                    strText = FormatDecimal(RadiansToDecimalDegrees(Math.Atan(_dValue)), _dAccuracy, decimalSymbol) + RevitDefines.EPC_DEGREE_ABBREVIATION;
                    break;
                case DisplayUnitType.DUT_DECIMAL_DEGREES:
                    strText = FormatDecimal(RadiansToDecimalDegrees(_dValue), _dAccuracy, decimalSymbol) + RevitDefines.EPC_DEGREE_ABBREVIATION;
                    break;
                case DisplayUnitType.DUT_PERCENTAGE:
                    strText = FormatDecimal(_dValue * 100.0, _dAccuracy, decimalSymbol) + RevitDefines.EPC_PERCENTAGE_SIGN;
                    break;
                case DisplayUnitType.DUT_RATIO_10:
                    strText = FormatDecimal(_dValue * 10.0, _dAccuracy, decimalSymbol) + RevitDefines.EPC_RATIO_10;
                    break;
                case DisplayUnitType.DUT_RATIO_12:
                    strText = FormatDecimal(_dValue * 12.0, _dAccuracy, decimalSymbol) + RevitDefines.EPC_RATIO_12;
                    break;
                case DisplayUnitType.DUT_RISE_OVER_INCHES:
                    strText = FormatDecimal(_dValue * 12.0, _dAccuracy, decimalSymbol) + RevitDefines.EPC_INCH_ABBREVIATION + " " + RevitDefines.EPC_12_INCH;
                    break;
                case DisplayUnitType.DUT_RISE_OVER_FOOT:
                    strText = FormatFeetAndInches(_dValue, 1.0 / RevitDefines.EPC_DISPLAY_MAX_INCH_DENOMINATOR, true) + " " + RevitDefines.EPC_1_FEET;
                    break;
                case DisplayUnitType.DUT_RISE_OVER_MMS:
                    strText = FormatDecimal(_dValue * 1000.0, _dAccuracy, decimalSymbol) + " " + RevitDefines.EPC_1000_MM;
                    break;
                default:
                    double dFactor = UnitFactor(_DisplayUnits);
                    if (double.IsNaN(dFactor))
                    {
                        return false;
                    }
                    strText = FormatDecimal(_dValue * dFactor, _dAccuracy, decimalSymbol) + UnitSuffix(_DisplayUnits, _UnitSymbol);
                    break;
            }
            _strValue = strText;
            return true;
        }

        public static bool Units_ConvertStringToDouble(string _strValue, Units _Units, UnitType _UnitType, ref double _dValue)
        {
            return Units_ConvertStringToDouble(_strValue, _Units, _UnitType, ref _dValue, true);
        }

        /// <summary>
        /// Reads text in the project's display unit for the unit type, or in the unit its own
        /// symbols name (', ", m, cm, mm, %, °, :12 ...). Feet and inches may be written
        /// 2' 6 1/2", 2'-6" or 30". _bForEditing says the text comes from an edit box; it is read
        /// the same way either way. False, and the value unchanged, when the text does not read.
        /// </summary>
        public static bool Units_ConvertStringToDouble(string _strValue, Units _Units, UnitType _UnitType, ref double _dValue, bool _bForEditing)
        {
            if (_strValue == null)
            {
                return false;
            }
            DisplayUnitType displayUnits = _Units != null ? _Units.GetFormatOptions(_UnitType).DisplayUnits : DisplayUnitType.DUT_DECIMAL_FEET;
            string strText = _strValue.Trim();
            if (_Units != null && _Units.DecimalSymbol == DecimalSymbol.Comma)
            {
                strText = strText.Replace(',', '.');
            }
            if (strText.Length == 0)
            {
                return false;
            }
            double dValue = 0.0;
            bool bRead;
            if (_UnitType == UnitType.UT_Length)
            {
                bRead = ReadLength(strText, displayUnits, ref dValue);
            }
            else if (_UnitType == UnitType.UT_Slope)
            {
                bRead = ReadSlope(strText, displayUnits, ref dValue);
            }
            else if (_UnitType == UnitType.UT_Angle)
            {
                string strNumber = strText.Replace(RevitDefines.EPC_DEGREE_ABBREVIATION, "").Trim();
                bRead = ReadNumber(strNumber, ref dValue);
                dValue = dValue * RevitDefines.EPC_DEGREES_TO_RADIANS;
            }
            else
            {
                double dFactor = UnitFactor(displayUnits);
                string strNumber = StripSuffix(strText, UnitAbbreviation(displayUnits));
                bRead = !double.IsNaN(dFactor) && ReadNumber(strNumber, ref dValue);
                dValue = dValue / dFactor;
            }
            if (bRead)
            {
                _dValue = dValue;
            }
            return bRead;
        }

        /// <summary>
        /// A plain real number, with a dot or a comma as decimal separator.
        /// </summary>
        public static bool StrE_GetValidRealNumber(string _strValue, ref double _dValue)
        {
            if (string.IsNullOrEmpty(_strValue))
            {
                return false;
            }
            return ReadNumber(_strValue.Trim().Replace(',', '.'), ref _dValue);
        }

        /// <summary>
        /// A plain whole number.
        /// </summary>
        public static bool StrE_GetValidWholeNumber(string _strValue, ref int _nValue)
        {
            int nValue;
            if (_strValue != null && int.TryParse(_strValue.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue))
            {
                _nValue = nValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads an angle in degrees: decimal (45.5 or 45.5°) or degrees, minutes and seconds
        /// (45°30'15" or 45 30 15). 0 when the text does not read.
        /// </summary>
        public static double eplGeoE_ConvertAngleToRadians(string _strAngle)
        {
            if (string.IsNullOrEmpty(_strAngle))
            {
                return 0.0;
            }
            string strText = _strAngle.Trim().Replace(',', '.');
            Match match = Regex.Match(strText, "^(-?)\\s*(\\d+(?:\\.\\d*)?)\\s*(?:°|\\s)\\s*(?:(\\d+(?:\\.\\d*)?)\\s*['\\s]\\s*)?(?:(\\d+(?:\\.\\d*)?)\\s*\"?)?\\s*$");
            double dDegrees = 0.0;
            if (match.Success)
            {
                dDegrees = ParseInvariant(match.Groups[2].Value);
                if (match.Groups[3].Success)
                {
                    dDegrees += ParseInvariant(match.Groups[3].Value) / 60.0;
                }
                if (match.Groups[4].Success)
                {
                    dDegrees += ParseInvariant(match.Groups[4].Value) / 3600.0;
                }
                if (match.Groups[1].Value == "-")
                {
                    dDegrees = -dDegrees;
                }
            }
            else if (!ReadNumber(strText, ref dDegrees))
            {
                return 0.0;
            }
            return dDegrees * RevitDefines.EPC_DEGREES_TO_RADIANS;
        }

        /// <summary>
        /// Writes an angle in decimal degrees rounded to the accuracy, with the degree sign and the
        /// decimal symbol. Returns 0, or EPC_INVALID_ANGULAR_UNITS for a unit that is not an angle.
        /// </summary>
        public static int eplStrE_ConvertRadiansToAngleStr(DisplayUnitType _DisplayUnits, double _dRadians, double _dAccuracy, UnitSymbolType _UnitSymbol, DecimalSymbol _DecimalSymbol, ref string _strAngle)
        {
            if (_DisplayUnits != DisplayUnitType.DUT_DECIMAL_DEGREES)
            {
                return RevitDefines.EPC_INVALID_ANGULAR_UNITS;
            }
            _strAngle = FormatDecimal(RadiansToDecimalDegrees(_dRadians), _dAccuracy, _DecimalSymbol) + RevitDefines.EPC_DEGREE_ABBREVIATION;
            return RevitDefines.EPC_SUCCESS;
        }

        /// <summary>
        /// A length from one display unit to another.
        /// </summary>
        public static double ConvertLinearValue(double _dValue, DisplayUnitType _FromUnits, DisplayUnitType _ToUnits)
        {
            return _dValue / LengthFactor(_FromUnits) * LengthFactor(_ToUnits);
        }

        /// <summary>
        /// The rounding that slopes are shown with in a slope unit.
        /// </summary>
        public static double GetSlopeAccuracy(DisplayUnitType _DisplayUnits)
        {
            switch (_DisplayUnits)
            {
                case DisplayUnitType.DUT_RISE_OVER_FOOT:
                    return RevitDefines.EPC_DISPLAY_MIN_DECIMAL_FEET;
                case DisplayUnitType.DUT_RISE_OVER_MMS:
                    return RevitDefines.EPC_DISPLAY_MIN_DECIMAL_MILLIMETER;
                default:
                    return RevitDefines.EPC_DISPLAY_MIN_DECIMAL_INCH;
            }
        }

        public static double RadiansToDecimalDegrees(double _dRadians)
        {
            return _dRadians / RevitDefines.EPC_DEGREES_TO_RADIANS;
        }

        /// <summary>
        /// A random value from the minimum up to the maximum.
        /// </summary>
        public static double RandomDouble(double _dMinimum, double _dMaximum)
        {
            return _dMinimum + m_Random.NextDouble() * (_dMaximum - _dMinimum);
        }

        // Display units per foot (per square or cubic foot for areas and volumes), NaN for units
        // that are not a plain factor.
        private static double UnitFactor(DisplayUnitType _DisplayUnits)
        {
            switch (_DisplayUnits)
            {
                case DisplayUnitType.DUT_SQUARE_FEET:
                case DisplayUnitType.DUT_CUBIC_FEET:
                case DisplayUnitType.DUT_GENERAL:
                    return 1.0;
                case DisplayUnitType.DUT_SQUARE_METERS:
                    return RevitDefines.EPC_SQUARE_METERS_PER_SQUARE_FOOT;
                case DisplayUnitType.DUT_CUBIC_METERS:
                    return RevitDefines.EPC_CUBIC_METERS_PER_CUBIC_FOOT;
                default:
                    return LengthFactor(_DisplayUnits);
            }
        }

        private static double LengthFactor(DisplayUnitType _DisplayUnits)
        {
            switch (_DisplayUnits)
            {
                case DisplayUnitType.DUT_METERS:
                case DisplayUnitType.DUT_METERS_CENTIMETERS:
                    return RevitDefines.EPC_METERS_PER_FOOT;
                case DisplayUnitType.DUT_CENTIMETERS:
                    return RevitDefines.EPC_METERS_PER_FOOT * 100.0;
                case DisplayUnitType.DUT_MILLIMETERS:
                    return RevitDefines.EPC_METERS_PER_FOOT * 1000.0;
                case DisplayUnitType.DUT_DECIMAL_FEET:
                case DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES:
                    return 1.0;
                case DisplayUnitType.DUT_DECIMAL_INCHES:
                case DisplayUnitType.DUT_FRACTIONAL_INCHES:
                    return RevitDefines.EPC_INCHES_PER_FOOT;
                default:
                    return double.NaN;
            }
        }

        // The unit's abbreviation, written only when a symbol is asked for.
        private static string UnitSuffix(DisplayUnitType _DisplayUnits, UnitSymbolType _UnitSymbol)
        {
            string strAbbreviation = UnitAbbreviation(_DisplayUnits);
            if (_UnitSymbol == UnitSymbolType.UST_NONE || strAbbreviation.Length == 0)
            {
                return string.Empty;
            }
            return strAbbreviation == RevitDefines.EPC_FOOT_ABBREVIATION || strAbbreviation == RevitDefines.EPC_INCH_ABBREVIATION ? strAbbreviation : " " + strAbbreviation;
        }

        private static string UnitAbbreviation(DisplayUnitType _DisplayUnits)
        {
            switch (_DisplayUnits)
            {
                case DisplayUnitType.DUT_METERS: return RevitDefines.EPC_METER_ABBREVIATION;
                case DisplayUnitType.DUT_CENTIMETERS: return RevitDefines.EPC_CENTIMETER_ABBREVIATION;
                case DisplayUnitType.DUT_MILLIMETERS: return RevitDefines.EPC_MILLIMETER_ABBREVIATION;
                case DisplayUnitType.DUT_DECIMAL_FEET: return RevitDefines.EPC_FOOT_ABBREVIATION;
                case DisplayUnitType.DUT_DECIMAL_INCHES: return RevitDefines.EPC_INCH_ABBREVIATION;
                case DisplayUnitType.DUT_SQUARE_FEET: return RevitDefines.EPC_SQUARE_FOOT_ABBREVIATION;
                case DisplayUnitType.DUT_SQUARE_METERS: return RevitDefines.EPC_SQUARE_METER_ABBREVIATION;
                case DisplayUnitType.DUT_CUBIC_FEET: return RevitDefines.EPC_CUBIC_FOOT_ABBREVIATION;
                case DisplayUnitType.DUT_CUBIC_METERS: return RevitDefines.EPC_CUBIC_METER_ABBREVIATION;
                default: return string.Empty;
            }
        }

        private static string FormatDecimal(double _dValue, double _dAccuracy, DecimalSymbol _DecimalSymbol)
        {
            int nDecimals = 0;
            if (_dAccuracy > 0.0 && _dAccuracy < 1.0)
            {
                nDecimals = Math.Min(15, (int)Math.Ceiling(-Math.Log10(_dAccuracy) - 1E-09));
            }
            double dRounded = _dAccuracy > 0.0 ? Math.Round(_dValue / _dAccuracy) * _dAccuracy : _dValue;
            if (dRounded == 0.0)
            {
                dRounded = 0.0; // no negative zero
            }
            string strText = dRounded.ToString("F" + nDecimals, CultureInfo.InvariantCulture);
            return _DecimalSymbol == DecimalSymbol.Comma ? strText.Replace('.', ',') : strText;
        }

        // Feet (when asked) and inches, the inches rounded to the accuracy as a fraction of an
        // inch with a denominator up to 256, e.g. 2' - 6 1/2" or 30 1/2".
        private static string FormatFeetAndInches(double _dFeet, double _dAccuracy, bool _bWithFeet)
        {
            int nDenominator = 1;
            if (_dAccuracy > 0.0 && _dAccuracy < 1.0)
            {
                nDenominator = Math.Min(RevitDefines.EPC_DISPLAY_MAX_INCH_DENOMINATOR, (int)Math.Round(1.0 / _dAccuracy));
            }
            long nUnits = (long)Math.Round(Math.Abs(_dFeet) * RevitDefines.EPC_INCHES_PER_FOOT * nDenominator);
            string strSign = _dFeet < 0.0 && nUnits != 0 ? "-" : string.Empty;
            long nWholeInches = nUnits / nDenominator;
            long nNumerator = nUnits % nDenominator;
            long nFeet = 0;
            if (_bWithFeet)
            {
                nFeet = nWholeInches / 12;
                nWholeInches = nWholeInches % 12;
            }
            string strInches = nWholeInches.ToString(CultureInfo.InvariantCulture);
            if (nNumerator != 0)
            {
                long nDivisor = GreatestCommonDivisor(nNumerator, nDenominator);
                strInches += " " + (nNumerator / nDivisor) + "/" + (nDenominator / nDivisor);
            }
            strInches += RevitDefines.EPC_INCH_ABBREVIATION;
            if (_bWithFeet)
            {
                return strSign + nFeet + RevitDefines.EPC_FOOT_ABBREVIATION + " - " + strInches;
            }
            return strSign + strInches;
        }

        private static long GreatestCommonDivisor(long _nFirst, long _nSecond)
        {
            while (_nSecond != 0)
            {
                long nRest = _nFirst % _nSecond;
                _nFirst = _nSecond;
                _nSecond = nRest;
            }
            return _nFirst;
        }

        // A length in feet from text in feet and inches, in a metric unit named by its symbol,
        // or as a number in the display unit.
        private static bool ReadLength(string _strText, DisplayUnitType _DisplayUnits, ref double _dFeet)
        {
            string strText = _strText.Replace("\"\"", "\"").Replace("''", "\"");
            if (strText.IndexOf('\'') >= 0 || strText.IndexOf('"') >= 0)
            {
                Match match = Regex.Match(strText, "^(-?)\\s*(?:([\\d.]+(?:\\s+\\d+/\\d+|/\\d+)?)\\s*')?\\s*-?\\s*(?:([\\d./]+(?:\\s+\\d+/\\d+)?)\\s*\"?)?\\s*$");
                if (!match.Success || (!match.Groups[2].Success && !match.Groups[3].Success))
                {
                    return false;
                }
                double dFeet = 0.0, dInches = 0.0;
                if ((match.Groups[2].Success && !ReadNumber(match.Groups[2].Value, ref dFeet)) || (match.Groups[3].Success && !ReadNumber(match.Groups[3].Value, ref dInches)))
                {
                    return false;
                }
                // Without a foot mark the number is inches (30" or 30).
                if (!match.Groups[2].Success && strText.IndexOf('"') < 0)
                {
                    return false;
                }
                _dFeet = dFeet + dInches / RevitDefines.EPC_INCHES_PER_FOOT;
                if (match.Groups[1].Value == "-")
                {
                    _dFeet = -_dFeet;
                }
                return true;
            }
            DisplayUnitType textUnits = _DisplayUnits;
            string[] symbols = { RevitDefines.EPC_MILLIMETER_ABBREVIATION, RevitDefines.EPC_CENTIMETER_ABBREVIATION, RevitDefines.EPC_METER_ABBREVIATION, "ft", "in" };
            DisplayUnitType[] units = { DisplayUnitType.DUT_MILLIMETERS, DisplayUnitType.DUT_CENTIMETERS, DisplayUnitType.DUT_METERS, DisplayUnitType.DUT_DECIMAL_FEET, DisplayUnitType.DUT_DECIMAL_INCHES };
            for (int i = 0; i < symbols.Length; i++)
            {
                if (strText.EndsWith(symbols[i], StringComparison.OrdinalIgnoreCase))
                {
                    strText = strText.Substring(0, strText.Length - symbols[i].Length).Trim();
                    textUnits = units[i];
                    break;
                }
            }
            double dValue = 0.0;
            double dFactor = LengthFactor(textUnits);
            if (double.IsNaN(dFactor) || !ReadNumber(strText, ref dValue))
            {
                return false;
            }
            _dFeet = dValue / dFactor;
            return true;
        }

        // A slope (rise over run) from text in the display unit or in the unit its symbol names.
        private static bool ReadSlope(string _strText, DisplayUnitType _DisplayUnits, ref double _dSlope)
        {
            string strText = _strText;
            DisplayUnitType textUnits = _DisplayUnits;
            if (strText.EndsWith(RevitDefines.EPC_PERCENTAGE_SIGN))
            {
                textUnits = DisplayUnitType.DUT_PERCENTAGE;
            }
            else if (strText.EndsWith(RevitDefines.EPC_DEGREE_ABBREVIATION))
            {
                textUnits = DisplayUnitType.DUT_SLOPE_DEGREES;
            }
            else if (strText.EndsWith(RevitDefines.EPC_RATIO_12))
            {
                textUnits = DisplayUnitType.DUT_RATIO_12;
            }
            else if (strText.EndsWith(RevitDefines.EPC_RATIO_10))
            {
                textUnits = DisplayUnitType.DUT_RATIO_10;
            }
            else if (strText.EndsWith(RevitDefines.EPC_1000_MM))
            {
                textUnits = DisplayUnitType.DUT_RISE_OVER_MMS;
            }
            else if (strText.EndsWith(RevitDefines.EPC_1_FEET))
            {
                return ReadLength(StripSuffix(strText, RevitDefines.EPC_1_FEET), DisplayUnitType.DUT_DECIMAL_FEET, ref _dSlope);
            }
            else if (strText.EndsWith(RevitDefines.EPC_12_INCH))
            {
                textUnits = DisplayUnitType.DUT_RISE_OVER_INCHES;
            }
            string[] suffixes = { RevitDefines.EPC_PERCENTAGE_SIGN, RevitDefines.EPC_DEGREE_ABBREVIATION, RevitDefines.EPC_RATIO_12, RevitDefines.EPC_RATIO_10, RevitDefines.EPC_1000_MM, RevitDefines.EPC_12_INCH };
            foreach (string strSuffix in suffixes)
            {
                strText = StripSuffix(strText, strSuffix);
            }
            strText = StripSuffix(strText, RevitDefines.EPC_INCH_ABBREVIATION);
            double dValue = 0.0;
            if (!ReadNumber(strText, ref dValue))
            {
                return false;
            }
            switch (textUnits)
            {
                case DisplayUnitType.DUT_PERCENTAGE: _dSlope = dValue / 100.0; break;
                case DisplayUnitType.DUT_SLOPE_DEGREES: _dSlope = Math.Tan(dValue * RevitDefines.EPC_DEGREES_TO_RADIANS); break;
                case DisplayUnitType.DUT_RATIO_10: _dSlope = dValue / 10.0; break;
                case DisplayUnitType.DUT_RATIO_12:
                case DisplayUnitType.DUT_RISE_OVER_INCHES: _dSlope = dValue / 12.0; break;
                case DisplayUnitType.DUT_RISE_OVER_MMS: _dSlope = dValue / 1000.0; break;
                default: _dSlope = dValue; break;
            }
            return true;
        }

        private static string StripSuffix(string _strText, string _strSuffix)
        {
            if (_strSuffix.Length > 0 && _strText.EndsWith(_strSuffix, StringComparison.OrdinalIgnoreCase))
            {
                return _strText.Substring(0, _strText.Length - _strSuffix.Length).Trim();
            }
            return _strText.Trim();
        }

        // A number with a dot as decimal separator, a fraction (1/2) or a whole number and a
        // fraction (6 1/2).
        private static bool ReadNumber(string _strText, ref double _dValue)
        {
            string strText = _strText.Trim();
            Match match = Regex.Match(strText, "^(-?)\\s*(?:(\\d+)\\s+)?(\\d+)/(\\d+)$");
            if (match.Success)
            {
                double dDenominator = ParseInvariant(match.Groups[4].Value);
                if (dDenominator == 0.0)
                {
                    return false;
                }
                double dValue = (match.Groups[2].Success ? ParseInvariant(match.Groups[2].Value) : 0.0) + ParseInvariant(match.Groups[3].Value) / dDenominator;
                _dValue = match.Groups[1].Value == "-" ? -dValue : dValue;
                return true;
            }
            double dNumber;
            if (double.TryParse(strText, NumberStyles.Float, CultureInfo.InvariantCulture, out dNumber))
            {
                _dValue = dNumber;
                return true;
            }
            return false;
        }

        private static double ParseInvariant(string _strText)
        {
            return double.Parse(_strText, CultureInfo.InvariantCulture);
        }

        #endregion

        #region Leg lists

        public static double eplGeoE_CalcLegListLength(Eps_Leg _Leg)
        {
            double dLength = 0.0;
            for (Eps_Leg curLeg = _Leg; curLeg != null; curLeg = curLeg.Next)
            {
                dLength += Eps_Leg.LegLength(curLeg);
            }
            return dLength;
        }

        /// <summary>
        /// The length of the one leg of this node.
        /// </summary>
        public static double eplGeoE_CalcLegLength(Eps_Leg _Leg)
        {
            return _Leg == null ? 0.0 : Eps_Leg.LegLength(_Leg);
        }

        public static int eplGeoE_CalcStationOffsetAlongLegList(Eps_Point _Point, Eps_Leg _Leg, ref double _dStation, ref double _dOffset)
        {
            return eplGeoE_CalcStationOffsetAlongLegList(_Point, _Leg, ref _dStation, ref _dOffset, false);
        }

        /// <summary>
        /// The station along the list and the offset (positive to the right) of a point. Returns
        /// 1700 when the point lies beside the list, on the leg it is nearest to, else 1701. With
        /// _bExtendEnds the station of a point beyond an end is still given, measured along the
        /// first or last leg carried on (negative before the start).
        /// </summary>
        public static int eplGeoE_CalcStationOffsetAlongLegList(Eps_Point _Point, Eps_Leg _Leg, ref double _dStation, ref double _dOffset, bool _bExtendEnds)
        {
            double dLegStart = 0.0;
            double dBestStation = 0.0, dBestOffset = 0.0;
            bool bFound = false;
            double dFirstStation = 0.0, dFirstOffset = 0.0, dLastStation = 0.0, dLastOffset = 0.0;
            for (Eps_Leg curLeg = _Leg; curLeg != null; curLeg = curLeg.Next)
            {
                double dStation = 0.0, dOffset = 0.0;
                int nResult = RevitDefines.EPC_NOT_WITHIN_OBJECT;
                if (curLeg.Line != null)
                {
                    nResult = eplGeoE_CalcStationOffsetAlongLine(_Point, curLeg.Line, ref dStation, ref dOffset, RevitDefines.EPC_TOL_STATION);
                }
                else if (curLeg.Arc != null)
                {
                    nResult = eplGeoE_CalcStationOffsetAlongArc(_Point, curLeg.Arc, ref dStation, ref dOffset, RevitDefines.EPC_TOL_STATION);
                }
                if (curLeg == _Leg)
                {
                    dFirstStation = dStation;
                    dFirstOffset = dOffset;
                }
                dLastStation = dLegStart + dStation;
                dLastOffset = dOffset;
                if (nResult == RevitDefines.EPC_WITHIN_OBJECT && (!bFound || Math.Abs(dOffset) < Math.Abs(dBestOffset) - RevitDefines.EPC_TOL_POINTS))
                {
                    bFound = true;
                    dBestStation = dLegStart + dStation;
                    dBestOffset = dOffset;
                }
                dLegStart += Eps_Leg.LegLength(curLeg);
            }
            if (bFound)
            {
                _dStation = dBestStation;
                _dOffset = dBestOffset;
                return RevitDefines.EPC_WITHIN_OBJECT;
            }
            if (_bExtendEnds && _Leg != null)
            {
                if (dFirstStation < 0.0)
                {
                    _dStation = dFirstStation;
                    _dOffset = dFirstOffset;
                }
                else
                {
                    _dStation = dLastStation;
                    _dOffset = dLastOffset;
                }
            }
            return RevitDefines.EPC_NOT_WITHIN_OBJECT;
        }

        public static int eplGeoE_FindPntOnLegByStationOffset(Eps_Leg _Leg, double _dStation, double _dOffset, ref Eps_Point _Point)
        {
            Eps_Leg foundLeg = null;
            return eplGeoE_FindPntOnLegByStationOffset(_Leg, _dStation, _dOffset, ref _Point, ref foundLeg);
        }

        /// <summary>
        /// The point at a station and offset (positive to the right) along the list, with the
        /// elevation interpolated on its leg, and that leg's node. Returns 0, or
        /// EPC_STATION_OUT_OF_RANGE for a station off the list.
        /// </summary>
        public static int eplGeoE_FindPntOnLegByStationOffset(Eps_Leg _Leg, double _dStation, double _dOffset, ref Eps_Point _Point, ref Eps_Leg _FoundLeg)
        {
            double dLegStart = 0.0;
            for (Eps_Leg curLeg = _Leg; curLeg != null; curLeg = curLeg.Next)
            {
                double dLength = Eps_Leg.LegLength(curLeg);
                if ((curLeg.Line != null || curLeg.Arc != null) && _dStation >= dLegStart - RevitDefines.EPC_TOL_STATION && _dStation <= dLegStart + dLength + RevitDefines.EPC_TOL_STATION)
                {
                    _Point = Eps_Leg.PointAtStation(curLeg, Math.Min(Math.Max(_dStation - dLegStart, 0.0), dLength), _dOffset);
                    _FoundLeg = curLeg;
                    return RevitDefines.EPC_SUCCESS;
                }
                dLegStart += dLength;
            }
            return RevitDefines.EPC_STATION_OUT_OF_RANGE;
        }

        /// <summary>
        /// Offsets every line and arc of the list to the right (1) or left (2) into a new list.
        /// An arc offset to or past its centre is left out, but an arc on its own (a curb return)
        /// gives a point at its centre, so that no point goes past it.
        /// With _bJoinLegs the offset legs are cut or carried on to meet where their ends no
        /// longer touch (a gap next to an arc is bridged by a line); a closed list stays closed.
        /// Returns 0.
        /// </summary>
        public static int OffsetLegList(Eps_Leg _Leg, double _dDistance, int _nSide, ref Eps_Leg _OffsetLeg, bool _bJoinLegs)
        {
            Eps_Leg newList = null;
            bool bClosed = _Leg != null && _Leg.IsLegClosed();
            for (Eps_Leg curLeg = _Leg; curLeg != null; curLeg = curLeg.Next)
            {
                Eps_Leg newLeg = new Eps_Leg();
                newLeg.Element = curLeg.Element;
                newLeg.Is3D = curLeg.Is3D;
                if (curLeg.Line != null)
                {
                    Eps_Line offsetLine = new Eps_Line();
                    if (eplGeoE_ConstructOffsetLine(curLeg.Line, _dDistance, _nSide, ref offsetLine) != 0)
                    {
                        continue;
                    }
                    newLeg.Line = offsetLine;
                }
                else if (curLeg.Arc != null)
                {
                    Eps_Arc offsetArc = new Eps_Arc();
                    if (RevitDefines.EQ(_dDistance, 0.0, RevitDefines.EPC_TOL_POINTS))
                    {
                        offsetArc = new Eps_Arc(curLeg.Arc);
                    }
                    else if (eplGeoE_ConstructOffsetArc(curLeg.Arc, _dDistance, _nSide, ref offsetArc) != 0 || offsetArc.Radius <= 0.0)
                    {
                        if (_Leg.Next != null)
                        {
                            continue;
                        }
                        newLeg.Line = new Eps_Line();
                        newLeg.Line.StartPnt = new Eps_Point(curLeg.Arc.RadiusPnt.x, curLeg.Arc.RadiusPnt.y, curLeg.Arc.StartPnt.z);
                        newLeg.Line.EndPnt = new Eps_Point(curLeg.Arc.RadiusPnt.x, curLeg.Arc.RadiusPnt.y, curLeg.Arc.EndPnt.z);
                        eplDsmE_AddLegToList(newLeg, ref newList, 0.0, 0.0);
                        continue;
                    }
                    offsetArc.RadiusPnt = new Eps_Point(offsetArc.RadiusPnt);
                    offsetArc.StartPnt.z = curLeg.Arc.StartPnt.z;
                    offsetArc.EndPnt.z = curLeg.Arc.EndPnt.z;
                    newLeg.Arc = offsetArc;
                }
                else
                {
                    continue;
                }
                eplDsmE_AddLegToList(newLeg, ref newList, 0.0, 0.0);
            }
            if (_bJoinLegs && newList != null)
            {
                for (Eps_Leg curLeg = newList; curLeg.Next != null; curLeg = curLeg.Next)
                {
                    JoinLegEnds(curLeg, curLeg.Next);
                }
                if (bClosed && newList.Next != null)
                {
                    JoinLegEnds(newList.Last, newList);
                }
            }
            _OffsetLeg = newList;
            return RevitDefines.EPC_SUCCESS;
        }

        // Makes the end of the first leg meet the start of the second: two lines meet at the
        // crossing of their directions, otherwise a line is put in between.
        private static void JoinLegEnds(Eps_Leg _FirstLeg, Eps_Leg _SecondLeg)
        {
            Eps_Point firstStart = null, firstEnd = null, secondStart = null, secondEnd = null;
            eplGeoE_GetLegStartAndEndPoints(_FirstLeg, ref firstStart, ref firstEnd);
            eplGeoE_GetLegStartAndEndPoints(_SecondLeg, ref secondStart, ref secondEnd);
            if (eplGeoE_ArePntsDuplicates2D(firstEnd, secondStart, RevitDefines.EPC_TOL_POINTS))
            {
                return;
            }
            if (_FirstLeg.Line != null && _SecondLeg.Line != null)
            {
                double dFirstDir = 0.0, dSecondDir = 0.0;
                Eps_Point crossing = new Eps_Point();
                eplGeoE_CalcHorzDirBtwnTwoPnts(_FirstLeg.Line.StartPnt, _FirstLeg.Line.EndPnt, ref dFirstDir);
                eplGeoE_CalcHorzDirBtwnTwoPnts(_SecondLeg.Line.StartPnt, _SecondLeg.Line.EndPnt, ref dSecondDir);
                int nResult = eplGeoE_IntersectTwoDirs2D(_FirstLeg.Line.EndPnt, dFirstDir, _SecondLeg.Line.StartPnt, dSecondDir, ref crossing, RevitDefines.EPC_TOL_POINTS);
                if (nResult != RevitDefines.EPC_LINES_PARALLEL)
                {
                    crossing.z = (firstEnd.z + secondStart.z) / 2.0;
                    _FirstLeg.Line.EndPnt = crossing;
                    _SecondLeg.Line.StartPnt = new Eps_Point(crossing);
                    return;
                }
            }
            Eps_Leg gapLeg = new Eps_Leg();
            gapLeg.Line = new Eps_Line();
            gapLeg.Line.StartPnt = new Eps_Point(firstEnd);
            gapLeg.Line.EndPnt = new Eps_Point(secondStart);
            gapLeg.Element = _FirstLeg.Element;
            if (_FirstLeg.Next == _SecondLeg)
            {
                gapLeg.Next = _SecondLeg;
                _FirstLeg.Next = gapLeg;
            }
            else
            {
                _FirstLeg.Next = gapLeg;
            }
        }

        /// <summary>
        /// The chain of curve elements connected end to end through the element: the element's
        /// curve, carried on at both ends by the other curve elements of the same kind and line
        /// style that touch it, each element once and turned to run on. A given list is carried
        /// on the same way (its elements are not taken again). Each leg knows its element. Null
        /// when the element has no curve.
        /// </summary>
        public static Eps_Leg GetLegFromElementList(Eps_Leg _Leg, Element _Element)
        {
            Eps_Leg chain = Eps_Leg.CopyLeg(_Leg);
            List<ElementId> usedIds = new List<ElementId>();
            if (chain != null)
            {
                foreach (Element element in chain.ElementList)
                {
                    usedIds.Add(element.Id);
                }
            }
            if (_Element == null || usedIds.Contains(_Element.Id) || !Eps_Leg.JoinAtTouchingEnd(ref chain, LegFromCurveElement(_Element), false))
            {
                return chain;
            }
            usedIds.Add(_Element.Id);
            List<CurveElement> candidates = new List<CurveElement>();
            foreach (Element element in new FilteredElementCollector(_Element.Document).OfClass(typeof(CurveElement)))
            {
                CurveElement curveElement = element as CurveElement;
                if (curveElement != null && curveElement.GetType() == _Element.GetType() && !usedIds.Contains(curveElement.Id)
                    && SameLineStyle(curveElement, _Element as CurveElement))
                {
                    candidates.Add(curveElement);
                }
            }
            bool bJoined = true;
            while (bJoined && !chain.IsLegClosed())
            {
                bJoined = false;
                foreach (CurveElement candidate in candidates)
                {
                    if (!usedIds.Contains(candidate.Id) && Eps_Leg.JoinAtTouchingEnd(ref chain, LegFromCurveElement(candidate), false))
                    {
                        usedIds.Add(candidate.Id);
                        bJoined = true;
                        break;
                    }
                }
            }
            return chain;
        }

        private static bool SameLineStyle(CurveElement _First, CurveElement _Second)
        {
            if (_First == null || _Second == null || _First.LineStyle == null || _Second.LineStyle == null)
            {
                return _First != null && _Second != null && _First.LineStyle == null && _Second.LineStyle == null;
            }
            return _First.LineStyle.Id == _Second.LineStyle.Id;
        }

        // The legs of an element's location curve, each knowing the element.
        private static Eps_Leg LegFromCurveElement(Element _Element)
        {
            LocationCurve location = _Element.Location as LocationCurve;
            if (location == null || location.Curve == null)
            {
                return null;
            }
            Curve curve = location.Curve;
            Eps_Leg leg = new Eps_Leg();
            leg.Element = _Element;
            if (curve is Line)
            {
                leg.Line = new Eps_Line((Line)curve);
            }
            else if (curve is Arc)
            {
                leg.Arc = new Eps_Arc((Arc)curve);
            }
            else
            {
                leg = GetLegFromSpline(_Element, curve, false);
            }
            return leg;
        }

        /// <summary>
        /// A spline or ellipse as legs: kept whole as one spline leg when asked for (a host
        /// spline only), else as the lines through its tessellated points. Each leg knows the
        /// element.
        /// </summary>
        public static Eps_Leg GetLegFromSpline(Element _Element, Curve _Curve, bool _bKeepSpline)
        {
            if (_bKeepSpline && (_Curve is HermiteSpline || _Curve is NurbSpline))
            {
                Eps_Leg splineLeg = new Eps_Leg();
                splineLeg.HermiteSpline = _Curve as HermiteSpline;
                splineLeg.NurbSpline = _Curve as NurbSpline;
                splineLeg.Element = _Element;
                splineLeg.Is3D = true;
                return splineLeg;
            }
            Eps_Leg newList = null;
            IList<XYZ> points = _Curve.Tessellate();
            for (int i = 1; i < points.Count; i++)
            {
                Eps_Leg newLeg = new Eps_Leg();
                newLeg.Line = new Eps_Line();
                newLeg.Line.StartPnt = new Eps_Point(points[i - 1]);
                newLeg.Line.EndPnt = new Eps_Point(points[i]);
                newLeg.Element = _Element;
                eplDsmE_AddLegToList(newLeg, ref newList, 0.0, 0.0);
            }
            return newList;
        }

        /// <summary>
        /// The points where two leg lists cross, in order along the first list, with the first
        /// list's elevations. Returns 0.
        /// </summary>
        public static int eplGeoE_IntersectTwoLegLists(Eps_Leg _FirstLeg, Eps_Leg _SecondLeg, ref List<Eps_Point> _Points, ref int _nCount, double _dTolerance)
        {
            List<KeyValuePair<double, Eps_Point>> found = new List<KeyValuePair<double, Eps_Point>>();
            double dLegStart = 0.0;
            for (Eps_Leg firstLeg = _FirstLeg; firstLeg != null; firstLeg = firstLeg.Next)
            {
                for (Eps_Leg secondLeg = _SecondLeg; secondLeg != null; secondLeg = secondLeg.Next)
                {
                    Eps_Point[] points = { new Eps_Point(), new Eps_Point() };
                    int nPoints = 0;
                    int nResult;
                    if (firstLeg.Line != null && secondLeg.Line != null)
                    {
                        nResult = eplGeoE_IntersectTwoLines(firstLeg.Line, secondLeg.Line, ref points, ref nPoints, _dTolerance);
                        nPoints = (nResult == RevitDefines.EPC_OBJECTS_INTERSECT || nResult == RevitDefines.EPC_OBJECTS_SHARE_ONE_ENDPOINT) ? 1
                            : (nResult == RevitDefines.EPC_OBJECTS_INTERSECT_TWICE || nResult == RevitDefines.EPC_OBJECTS_OVERLAP) ? 2 : 0;
                    }
                    else if (firstLeg.Line != null && secondLeg.Arc != null)
                    {
                        nResult = eplGeoE_IntersectLineArc(firstLeg.Line, secondLeg.Arc, ref points, _dTolerance);
                        nPoints = CrossingCount(nResult);
                    }
                    else if (firstLeg.Arc != null && secondLeg.Line != null)
                    {
                        nResult = eplGeoE_IntersectLineArc(secondLeg.Line, firstLeg.Arc, ref points, _dTolerance);
                        nPoints = CrossingCount(nResult);
                    }
                    else if (firstLeg.Arc != null && secondLeg.Arc != null)
                    {
                        nResult = eplGeoE_IntersectTwoArcs2D(firstLeg.Arc, secondLeg.Arc, ref points, _dTolerance);
                        nPoints = CrossingCount(nResult);
                    }
                    for (int i = 0; i < nPoints; i++)
                    {
                        double dStation = 0.0, dOffset = 0.0;
                        Eps_Leg single = Eps_Leg.SingleLeg(firstLeg);
                        eplGeoE_CalcStationOffsetAlongLegList(points[i], single, ref dStation, ref dOffset, true);
                        Eps_Point point = new Eps_Point(points[i]);
                        point.z = Eps_Leg.PointAtStation(firstLeg, dStation, 0.0).z;
                        bool bDuplicate = false;
                        foreach (KeyValuePair<double, Eps_Point> pair in found)
                        {
                            bDuplicate |= eplGeoE_ArePntsDuplicates2D(pair.Value, point, RevitDefines.EPC_TOL_POINTS);
                        }
                        if (!bDuplicate)
                        {
                            found.Add(new KeyValuePair<double, Eps_Point>(dLegStart + dStation, point));
                        }
                    }
                }
                dLegStart += Eps_Leg.LegLength(firstLeg);
            }
            found.Sort((a, b) => a.Key.CompareTo(b.Key));
            _Points = new List<Eps_Point>();
            foreach (KeyValuePair<double, Eps_Point> pair in found)
            {
                _Points.Add(pair.Value);
            }
            _nCount = _Points.Count;
            return RevitDefines.EPC_SUCCESS;
        }

        private static int CrossingCount(int _nResult)
        {
            if (_nResult == RevitDefines.EPC_OBJECTS_INTERSECT)
            {
                return 1;
            }
            return _nResult == RevitDefines.EPC_OBJECTS_INTERSECT_TWICE || _nResult == RevitDefines.EPC_OBJECTS_OVERLAP ? 2 : 0;
        }

        /// <summary>
        /// Keeps the points inside or on the boundary and outside every island.
        /// </summary>
        public static void GetAllPointsInBoundary(ref List<Eps_Point> _Points, Eps_Leg _Boundary, List<Eps_Leg> _Islands)
        {
            List<Eps_Point> keptPoints = new List<Eps_Point>();
            foreach (Eps_Point point in _Points)
            {
                if (_Boundary == null || eplGeoE_IsPointInsideLegList(_Boundary, point, RevitDefines.EPC_TOL_POINTS, null, null) == RevitDefines.EPC_FAIL)
                {
                    continue;
                }
                bool bInIsland = false;
                if (_Islands != null)
                {
                    foreach (Eps_Leg island in _Islands)
                    {
                        if (island != null && eplGeoE_IsPointInsideLegList(island, point, RevitDefines.EPC_TOL_POINTS, null, null) != RevitDefines.EPC_FAIL)
                        {
                            bInIsland = true;
                            break;
                        }
                    }
                }
                if (!bInIsland)
                {
                    keptPoints.Add(point);
                }
            }
            _Points = keptPoints;
        }

        /// <summary>
        /// Removes the points inside or on the boundary.
        /// </summary>
        public static void RemoveAllPointsInBoundary(ref List<Eps_Point> _Points, Eps_Leg _Boundary)
        {
            if (_Points == null || _Points.Count == 0 || _Boundary == null)
            {
                return;
            }
            _Points.RemoveAll(point => eplGeoE_IsPointInsideLegList(_Boundary, point, RevitDefines.EPC_TOL_POINTS, null, null) != RevitDefines.EPC_FAIL);
        }

        /// <summary>
        /// Cuts off the part of the list before the point on it.
        /// </summary>
        public static void TrimStartOfLeg(ref Eps_Leg _Leg, Eps_Point _Point)
        {
            double dStation = 0.0, dOffset = 0.0;
            if (eplGeoE_CalcStationOffsetAlongLegList(_Point, _Leg, ref dStation, ref dOffset) != RevitDefines.EPC_WITHIN_OBJECT)
            {
                return;
            }
            Eps_Leg newList = _Leg.SplitLegAtStations(new List<double> { dStation });
            double dLegStart = 0.0;
            while (newList.Next != null && dLegStart + Eps_Leg.LegLength(newList) <= dStation + RevitDefines.EPC_TOL_STATION)
            {
                dLegStart += Eps_Leg.LegLength(newList);
                newList = newList.Next;
            }
            _Leg = newList;
        }

        /// <summary>
        /// Cuts off the part of the list after the point on it.
        /// </summary>
        public static void TrimEndOfLeg(ref Eps_Leg _Leg, Eps_Point _Point)
        {
            double dStation = 0.0, dOffset = 0.0;
            if (eplGeoE_CalcStationOffsetAlongLegList(_Point, _Leg, ref dStation, ref dOffset) != RevitDefines.EPC_WITHIN_OBJECT)
            {
                return;
            }
            Eps_Leg newList = _Leg.SplitLegAtStations(new List<double> { dStation });
            double dLegStart = 0.0;
            for (Eps_Leg curLeg = newList; curLeg != null; curLeg = curLeg.Next)
            {
                dLegStart += Eps_Leg.LegLength(curLeg);
                if (dLegStart >= dStation - RevitDefines.EPC_TOL_STATION)
                {
                    curLeg.Next = null;
                    break;
                }
            }
            _Leg = newList;
        }

        /// <summary>
        /// Splits an offset list at the stations where the legs of the other list join it and
        /// wraps the pieces outside the crossings and each joining leg at its station. The legs
        /// enter and leave a crossing in turn, the first one leaving it when _bStartsInCrossing
        /// is set (the list begins in a crossing: its first station is not a starting one). A
        /// leg entering starts on the list at its station; one leaving ends on it, where the
        /// piece after it starts. Station and EndingStation come from the centre stations
        /// paired with the stations, the list's own stations where there is no pair. The wrappers
        /// are listed from the list's start, or from its end when _bStartsInCrossing is set, so
        /// the caller's boundary ring crosses the crossing's mouth with its closing line.
        /// The caller calls this once for each crossing's group of stations, with the curb
        /// returns of every crossing on the same side in _Crossings, and adds up the wrappers:
        /// a piece that leaves one of these stations ends where the next other crossing's
        /// returns meet the list, and the piece from the list's start is left out when another
        /// crossing lies on it (the groups of the crossings on it give its parts), so no piece
        /// runs across another crossing and none is given twice.
        /// </summary>
        public static List<OffsetLegWrapper> InsertLegsAtStations(Eps_Leg _OffsetLeg, List<double> _Stations, List<Eps_Leg> _InsertLegs, List<double> _CenterStations, bool _bStartsInCrossing, List<IntersectionStationContainer> _Crossings)
        {
            List<OffsetLegWrapper> wrappers = new List<OffsetLegWrapper>();
            double dLength = eplGeoE_CalcLegListLength(_OffsetLeg);
            List<double> stations = new List<double>(_Stations);
            Eps_Leg splitLeg = _OffsetLeg.SplitLegAtStations(stations);
            double dPieceStart = 0.0, dOffset = 0.0, dCrossingStation = 0.0;
            List<double> crossingStations = new List<double>();
            foreach (IntersectionStationContainer crossing in _Crossings)
            {
                foreach (IntersectionStation station in crossing.IntersectionStations)
                {
                    if (station.IntersectionLeg != null && eplGeoE_CalcStationOffsetAlongLegList(station.IntersectionLeg.LegStartPnt, _OffsetLeg, ref dCrossingStation, ref dOffset) == RevitDefines.EPC_WITHIN_OBJECT)
                    {
                        crossingStations.Add(dCrossingStation);
                    }
                    if (station.IntersectionLeg != null && eplGeoE_CalcStationOffsetAlongLegList(station.IntersectionLeg.LegEndPnt, _OffsetLeg, ref dCrossingStation, ref dOffset) == RevitDefines.EPC_WITHIN_OBJECT)
                    {
                        crossingStations.Add(dCrossingStation);
                    }
                }
            }
            for (int i = 0; i <= stations.Count; i++)
            {
                double dPieceEnd = i < stations.Count ? stations[i] : dLength;
                double dCut = dPieceEnd;
                foreach (double dStation in crossingStations)
                {
                    if (dStation > dPieceStart + RevitDefines.EPC_TOL_STATION && dStation < dCut - RevitDefines.EPC_TOL_STATION)
                    {
                        dCut = dStation;
                    }
                }
                if ((i % 2 == 0) != _bStartsInCrossing && dPieceEnd - dPieceStart > RevitDefines.EPC_TOL_STATION && (i > 0 || dCut == dPieceEnd))
                {
                    if (dCut < dPieceEnd)
                    {
                        splitLeg = splitLeg.SplitLegAtStations(new List<double> { dCut });
                    }
                    OffsetLegWrapper wrapper = new OffsetLegWrapper();
                    wrapper.OriginalLeg = LegBetweenStations(splitLeg, dPieceStart, dCut);
                    wrapper.Station = i > 0 ? PairedStation(_CenterStations, i - 1, dPieceStart) : dPieceStart;
                    wrapper.EndingStation = dCut < dPieceEnd ? dCut : i < stations.Count ? PairedStation(_CenterStations, i, dPieceEnd) : dPieceEnd;
                    wrappers.Add(wrapper);
                }
                dPieceStart = dPieceEnd;
                if (i < stations.Count && _InsertLegs != null && i < _InsertLegs.Count && _InsertLegs[i] != null)
                {
                    OffsetLegWrapper wrapper = new OffsetLegWrapper();
                    wrapper.OriginalLeg = Eps_Leg.CopyLeg(_InsertLegs[i]);
                    wrapper.Station = wrapper.EndingStation = PairedStation(_CenterStations, i, stations[i]);
                    wrappers.Add(wrapper);
                    if ((i % 2 == 0) == _bStartsInCrossing)
                    {
                        eplGeoE_CalcStationOffsetAlongLegList(_InsertLegs[i].LegEndPnt, _OffsetLeg, ref dPieceStart, ref dOffset);
                        splitLeg = splitLeg.SplitLegAtStations(new List<double> { dPieceStart });
                    }
                }
            }
            if (_bStartsInCrossing)
            {
                wrappers.Reverse();
            }
            return wrappers;
        }

        private static double PairedStation(List<double> _CenterStations, int _nIndex, double _dOwnStation)
        {
            return _CenterStations != null && _nIndex < _CenterStations.Count ? _CenterStations[_nIndex] : _dOwnStation;
        }

        // A copy of the legs of a list (already split at the stations) between two stations.
        private static Eps_Leg LegBetweenStations(Eps_Leg _Leg, double _dStart, double _dEnd)
        {
            Eps_Leg newList = null;
            double dLegStart = 0.0;
            for (Eps_Leg curLeg = _Leg; curLeg != null; curLeg = curLeg.Next)
            {
                double dLength = Eps_Leg.LegLength(curLeg);
                if (dLegStart >= _dStart - RevitDefines.EPC_TOL_STATION && dLegStart + dLength <= _dEnd + RevitDefines.EPC_TOL_STATION)
                {
                    eplDsmE_AddLegToList(Eps_Leg.SingleLeg(curLeg), ref newList, 0.0, 0.0);
                }
                dLegStart += dLength;
            }
            return newList;
        }

        /// <summary>
        /// The arc of a radius tangent to two lines, from the tangent point on the first to the
        /// tangent point on the second (through the crossing of their directions), its ends at
        /// the lines' elevations there. With _bOnLines the tangent points must lie on the lines.
        /// Returns 0, or 1 when no such arc is.
        /// </summary>
        public static int SolveArcFromTangentLines(Eps_Line _FirstLine, Eps_Line _SecondLine, double _dRadius, ref Eps_Arc _Arc, bool _bOnLines)
        {
            double dFirstDir = 0.0, dSecondDir = 0.0, dFirstLength = 0.0, dSecondLength = 0.0;
            if (_dRadius <= 0.0
                || eplGeoE_InversePoints(_FirstLine.StartPnt, _FirstLine.EndPnt, ref dFirstDir, ref dFirstLength) != 0
                || eplGeoE_InversePoints(_SecondLine.StartPnt, _SecondLine.EndPnt, ref dSecondDir, ref dSecondLength) != 0)
            {
                return RevitDefines.EPC_ERROR;
            }
            Eps_Point crossing = new Eps_Point();
            if (eplGeoE_IntersectTwoDirs2D(_FirstLine.StartPnt, dFirstDir, _SecondLine.StartPnt, dSecondDir, ref crossing, RevitDefines.EPC_TOL_POINTS) == RevitDefines.EPC_LINES_PARALLEL)
            {
                return RevitDefines.EPC_ERROR;
            }
            double dTurn = eplGeoE_NormalizeRadians(dSecondDir - dFirstDir);
            int nDirection = RevitDefines.EPC_COUNTERCLOCKWISE;
            if (dTurn > Math.PI)
            {
                dTurn = 2.0 * Math.PI - dTurn;
                nDirection = RevitDefines.EPC_CLOCKWISE;
            }
            if (dTurn < RevitDefines.EPC_TOL_ANGLE)
            {
                return RevitDefines.EPC_ERROR;
            }
            double dTangent = eplGeoE_SolveTanLenByRadiusAndDelta(_dRadius, dTurn);
            double dStartStation = RawStation(crossing, _FirstLine, dFirstDir) - dTangent;
            double dEndStation = RawStation(crossing, _SecondLine, dSecondDir) + dTangent;
            if (_bOnLines && (dStartStation < -RevitDefines.EPC_TOL_STATION || dStartStation > dFirstLength + RevitDefines.EPC_TOL_STATION
                || dEndStation < -RevitDefines.EPC_TOL_STATION || dEndStation > dSecondLength + RevitDefines.EPC_TOL_STATION))
            {
                return RevitDefines.EPC_ERROR;
            }
            Eps_Leg firstLeg = new Eps_Leg();
            firstLeg.Line = _FirstLine;
            Eps_Leg secondLeg = new Eps_Leg();
            secondLeg.Line = _SecondLine;
            Eps_Point startPnt = Eps_Leg.PointAtStation(firstLeg, dStartStation, 0.0);
            Eps_Point endPnt = Eps_Leg.PointAtStation(secondLeg, dEndStation, 0.0);
            Eps_Point radiusPnt = new Eps_Point();
            eplGeoE_CalcPolarToXY(startPnt, dFirstDir + nDirection * Math.PI / 2.0, _dRadius, ref radiusPnt);
            radiusPnt.z = (startPnt.z + endPnt.z) / 2.0;
            _Arc = new Eps_Arc();
            _Arc.StartPnt = startPnt;
            _Arc.EndPnt = endPnt;
            _Arc.RadiusPnt = radiusPnt;
            _Arc.Radius = _dRadius;
            _Arc.Delta = dTurn;
            _Arc.Direction = nDirection;
            return RevitDefines.EPC_SUCCESS;
        }

        // The signed distance from a line's start to a point, along the line's direction.
        private static double RawStation(Eps_Point _Point, Eps_Line _Line, double _dLineDir)
        {
            return (_Point.x - _Line.StartPnt.x) * Math.Cos(_dLineDir) + (_Point.y - _Line.StartPnt.y) * Math.Sin(_dLineDir);
        }

        /// <summary>
        /// A copy of the list with a vertex at the point: the leg beside it is split where the
        /// point lies across from it, a line then running through the point itself. Returns 0, or
        /// 1 when the point lies beside no leg.
        /// </summary>
        public static int AddVertexToLegList(Eps_Leg _Leg, Eps_Point _Point, ref Eps_Leg _NewLeg)
        {
            double dStation = 0.0, dOffset = 0.0;
            if (_Leg == null || _Point == null || eplGeoE_CalcStationOffsetAlongLegList(_Point, _Leg, ref dStation, ref dOffset) != RevitDefines.EPC_WITHIN_OBJECT)
            {
                return RevitDefines.EPC_ERROR;
            }
            Eps_Leg newList = Eps_Leg.CopyLeg(_Leg);
            double dLegStart = 0.0;
            for (Eps_Leg curLeg = newList; curLeg != null; curLeg = curLeg.Next)
            {
                double dLength = Eps_Leg.LegLength(curLeg);
                if (dStation > dLegStart + RevitDefines.EPC_TOL_STATION && dStation < dLegStart + dLength - RevitDefines.EPC_TOL_STATION)
                {
                    Eps_Leg secondPart = Eps_Leg.SplitNode(curLeg, dStation - dLegStart);
                    if (curLeg.Line != null)
                    {
                        curLeg.Line.EndPnt.x = _Point.x;
                        curLeg.Line.EndPnt.y = _Point.y;
                        secondPart.Line.StartPnt.x = _Point.x;
                        secondPart.Line.StartPnt.y = _Point.y;
                    }
                    _NewLeg = newList;
                    return RevitDefines.EPC_SUCCESS;
                }
                dLegStart += dLength;
            }
            return RevitDefines.EPC_ERROR;
        }

        /// <summary>
        /// A square grid of points at the spacing (rows half a spacing apart sideways and
        /// spacing*sin(60°) apart when ordered by triangles) turned by the rotation about the
        /// middle of the area, covering the area between the minimum and maximum points.
        /// </summary>
        public static void CreatePointListFromMinMaxOfArea(ref List<Eps_Point> _Points, Eps_Point _MinPoint, Eps_Point _MaxPoint, double _dRotation, double _dSpacing, bool _bOrderedByTriangles)
        {
            _Points = new List<Eps_Point>();
            if (_dSpacing <= RevitDefines.EPC_TOL_LENGTH)
            {
                return;
            }
            Eps_Point center = new Eps_Point((_MinPoint.x + _MaxPoint.x) / 2.0, (_MinPoint.y + _MaxPoint.y) / 2.0, _MinPoint.z);
            double dHalfSize = eplGeoE_CalcPlaneDistBtwnTwoPnts(_MinPoint.x, _MinPoint.y, _MaxPoint.x, _MaxPoint.y) / 2.0;
            double dRowSpacing = _bOrderedByTriangles ? _dSpacing * Math.Sin(Math.PI / 3.0) : _dSpacing;
            int nRows = (int)Math.Ceiling(dHalfSize / dRowSpacing);
            int nColumns = (int)Math.Ceiling(dHalfSize / _dSpacing) + 1;
            for (int nRow = -nRows; nRow <= nRows; nRow++)
            {
                double dShift = _bOrderedByTriangles && (nRow % 2 != 0) ? _dSpacing / 2.0 : 0.0;
                for (int nColumn = -nColumns; nColumn <= nColumns; nColumn++)
                {
                    Eps_Point point = new Eps_Point(center.x + nColumn * _dSpacing + dShift, center.y + nRow * dRowSpacing, center.z);
                    eplGeoE_RotatePoint(ref point, center, _dRotation);
                    if (point.x >= _MinPoint.x - RevitDefines.EPC_TOL_POINTS && point.x <= _MaxPoint.x + RevitDefines.EPC_TOL_POINTS
                        && point.y >= _MinPoint.y - RevitDefines.EPC_TOL_POINTS && point.y <= _MaxPoint.y + RevitDefines.EPC_TOL_POINTS)
                    {
                        _Points.Add(point);
                    }
                }
            }
        }

        /// <summary>
        /// The turning of a closed list: 1 counter-clockwise, -1 clockwise. Returns 0, or 6 when
        /// the enclosed area is within the tolerance of 0.
        /// </summary>
        public static int eplGeoE_CalcLegDirection(Eps_Leg _Leg, ref int _nDirection, double _dTolerance)
        {
            double dArea = 0.0;
            for (Eps_Leg curLeg = _Leg; curLeg != null; curLeg = curLeg.Next)
            {
                Eps_Point startPnt = null, endPnt = null;
                eplGeoE_GetLegStartAndEndPoints(curLeg, ref startPnt, ref endPnt);
                if (curLeg.Line == null && curLeg.Arc == null)
                {
                    continue;
                }
                dArea += (startPnt.x * endPnt.y - endPnt.x * startPnt.y) / 2.0;
                if (curLeg.Arc != null)
                {
                    double dChordArea = 0.0;
                    eplGeoE_CalcArcChordArea(curLeg.Arc, ref dChordArea);
                    dArea += dChordArea;
                }
            }
            if (Math.Abs(dArea) <= _dTolerance)
            {
                return RevitDefines.EPC_FAIL;
            }
            _nDirection = dArea > 0.0 ? RevitDefines.EPC_COUNTERCLOCKWISE : RevitDefines.EPC_CLOCKWISE;
            return RevitDefines.EPC_SUCCESS;
        }

        /// <summary>
        /// The plan area of the polygon through the points.
        /// </summary>
        public static double eplGeoE_CalcPolygonArea(List<Eps_Point> _Points)
        {
            double dArea = 0.0;
            for (int i = 0; i < _Points.Count; i++)
            {
                Eps_Point current = _Points[i];
                Eps_Point next = _Points[(i + 1) % _Points.Count];
                dArea += current.x * next.y - next.x * current.y;
            }
            return Math.Abs(dArea) / 2.0;
        }

        public static void eplGeoE_FindMinMaxOfLineArcList(Eps_Line[] _aLines, int _nLineCount, Eps_Arc[] _aArcs, int _nArcCount, ref Eps_Point _MinPoint, ref Eps_Point _MaxPoint)
        {
            Eps_Leg legList = Eps_Leg.ConvertLineArcArraysToLeg(_aLines, _nLineCount, _aArcs, _nArcCount, null);
            _MinPoint = new Eps_Point();
            _MaxPoint = new Eps_Point();
            eplGeoE_FindMinMaxOfLegList(legList, ref _MinPoint, ref _MaxPoint);
        }

        public static int eplGeoE_CalcMidPointBetweenTwoPoints3D(Eps_Point _FirstPoint, Eps_Point _SecondPoint, ref Eps_Point _MidPoint)
        {
            if (eplGeoE_ArePntsDuplicates3D(_FirstPoint, _SecondPoint))
            {
                return RevitDefines.EPC_FAIL;
            }
            _MidPoint = new Eps_Point((_FirstPoint.x + _SecondPoint.x) / 2.0, (_FirstPoint.y + _SecondPoint.y) / 2.0, (_FirstPoint.z + _SecondPoint.z) / 2.0);
            return RevitDefines.EPC_SUCCESS;
        }

        /// <summary>
        /// Which side of the line from the first point to the second the third lies on: 1 left
        /// (counter-clockwise), -1 right, 0 on the line.
        /// </summary>
        public static int CalcSignedArea(Eps_Point _FirstPoint, Eps_Point _SecondPoint, Eps_Point _ThirdPoint)
        {
            Eps_Line line = new Eps_Line();
            line.StartPnt = _FirstPoint;
            line.EndPnt = _SecondPoint;
            double dArea = GeoE_CalcSignedArea(line, _ThirdPoint);
            return Math.Abs(dArea) <= RevitDefines.EPC_TOL_POINTS ? 0 : Math.Sign(dArea);
        }

        /// <summary>
        /// Twice the signed area of the triangle of the line and the point: positive when the
        /// point is right of the line (Eps_Triangle takes a point inside a counter-clockwise
        /// triangle, as the host's surface meshes give them, when it is right of no edge).
        /// </summary>
        public static double GeoE_CalcSignedArea(Eps_Line _Line, Eps_Point _Point)
        {
            return (_Point.x - _Line.StartPnt.x) * (_Line.EndPnt.y - _Line.StartPnt.y) - (_Line.EndPnt.x - _Line.StartPnt.x) * (_Point.y - _Line.StartPnt.y);
        }

        #endregion
    }
}
