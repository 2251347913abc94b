// Stand-in for UIAutomationClient (Mono has none): the search conditions EPExecution.cs builds (README.md).
using System.Linq;

namespace System.Windows.Automation
{
    public abstract class Condition
    {
        internal abstract bool Matches(AutomationElement element);
    }

    /// <summary>An element whose property has the value.</summary>
    public class PropertyCondition : Condition
    {
        public PropertyCondition(AutomationProperty property, object value)
        {
            Property = property;
            Value = value;
        }

        public AutomationProperty Property { get; }

        public object Value { get; }

        internal override bool Matches(AutomationElement element)
        {
            return Equals(element.GetPropertyValue(Property), Value);
        }
    }

    public class AndCondition : Condition
    {
        private readonly Condition[] m_Conditions;

        public AndCondition(params Condition[] conditions)
        {
            // Null is kept here; UI Automation throws ArgumentNullException instead.
            m_Conditions = conditions;
        }

        internal override bool Matches(AutomationElement element)
        {
            return m_Conditions.All(c => c.Matches(element));
        }
    }
}
