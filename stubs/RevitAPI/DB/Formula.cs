// Stand-in for the host's API: family parameter formulas: arithmetic (+ - * / and brackets) of numbers and the
// family's other parameters (by name); a formula the stand-in cannot read leaves the value as it is.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    internal class Formula
    {
        private readonly string m_Text;
        private readonly Func<string, double?> m_Value;
        private readonly List<string> m_Names;
        private int m_Pos;

        private Formula(string text, IEnumerable<string> names, Func<string, double?> value)
        {
            m_Text = text;
            m_Names = names.OrderByDescending(n => n.Length).ToList();
            m_Value = value;
        }

        /// <summary>The formula's value, or null when it cannot be read or a parameter it names has no number.</summary>
        internal static double? Evaluate(string text, IEnumerable<string> names, Func<string, double?> value)
        {
            var f = new Formula(text, names, value);
            try
            {
                double? result = f.Sum();
                f.Skip();
                return f.m_Pos == text.Length ? result : null;
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private void Skip() { while (m_Pos < m_Text.Length && char.IsWhiteSpace(m_Text[m_Pos])) m_Pos++; }

        private bool Take(char c)
        {
            Skip();
            if (m_Pos < m_Text.Length && m_Text[m_Pos] == c) { m_Pos++; return true; }
            return false;
        }

        private double? Sum()
        {
            double? v = Product();
            while (true)
            {
                if (Take('+')) v = v + Product();
                else if (Take('-')) v = v - Product();
                else return v;
            }
        }

        private double? Product()
        {
            double? v = Factor();
            while (true)
            {
                if (Take('*')) v = v * Factor();
                else if (Take('/')) v = v / Factor();
                else return v;
            }
        }

        private double? Factor()
        {
            if (Take('-')) return -Factor();
            if (Take('('))
            {
                double? v = Sum();
                if (!Take(')')) throw new FormatException();
                return v;
            }
            Skip();
            string name = m_Names.FirstOrDefault(n => string.CompareOrdinal(m_Text, m_Pos, n, 0, n.Length) == 0);
            if (name != null)
            {
                m_Pos += name.Length;
                return m_Value(name);
            }
            int start = m_Pos;
            while (m_Pos < m_Text.Length && (char.IsDigit(m_Text[m_Pos]) || m_Text[m_Pos] == '.')) m_Pos++;
            if (m_Pos == start) throw new FormatException();
            return double.Parse(m_Text.Substring(start, m_Pos - start), CultureInfo.InvariantCulture);
        }
    }
}
