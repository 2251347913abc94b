// Stand-in for UIAutomationClient (Mono has none): the control patterns EPExecution.cs uses (README.md).
// A pattern comes from an element of the desktop, and the empty desktop has none to act on.
namespace System.Windows.Automation
{
    public class BasePattern
    {
        internal BasePattern() { }

        internal static void NotAvailable()
        {
            throw new InvalidOperationException("The element is not available: the desktop has no windows.");
        }
    }

    public class InvokePattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = InvokePatternIdentifiers.Pattern;

        public void Invoke() => NotAvailable();
    }

    public class TogglePattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = TogglePatternIdentifiers.Pattern;

        public void Toggle() => NotAvailable();
    }

    public class SelectionItemPattern : BasePattern
    {
        public static readonly AutomationPattern Pattern = SelectionItemPatternIdentifiers.Pattern;

        public void Select() => NotAvailable();
    }
}
