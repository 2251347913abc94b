// Stand-in for the host's API: how values of one unit type are shown (unit, rounding, symbol).
namespace Autodesk.Revit.DB
{
    public class FormatOptions
    {
        public FormatOptions(DisplayUnitType displayUnits, double accuracy)
        {
            DisplayUnits = displayUnits;
            Accuracy = accuracy;
            UnitSymbol = UnitSymbolType.UST_NONE;
        }

        public FormatOptions(FormatOptions other)
        {
            DisplayUnits = other.DisplayUnits;
            Accuracy = other.Accuracy;
            UnitSymbol = other.UnitSymbol;
        }

        public DisplayUnitType DisplayUnits { get; set; }
        public double Accuracy { get; set; }
        public UnitSymbolType UnitSymbol { get; set; }
    }
}
