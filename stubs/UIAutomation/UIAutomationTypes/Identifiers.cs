// Stand-in for UIAutomationTypes (Mono has none): the identifiers EPExecution.cs names (README.md).
namespace System.Windows.Automation
{
    /// <summary>Where a search looks, from the element it starts at.</summary>
    [Flags]
    public enum TreeScope
    {
        /// <summary>
        /// UI Automation also defines Parent (8) and Ancestors (16); they are absent here.
        /// </summary>
        Element = 1,
        Children = 2,
        Descendants = 4,
        Subtree = Element | Children | Descendants,
    }

    /// <summary>Names a property, pattern or control type; two identifiers are the same object.</summary>
    public class AutomationIdentifier
    {
        internal AutomationIdentifier(string programmaticName)
        {
            ProgrammaticName = programmaticName;
        }

        public string ProgrammaticName { get; }

        public override string ToString()
        {
            return ProgrammaticName;
        }
    }

    public class AutomationProperty : AutomationIdentifier
    {
        internal AutomationProperty(string programmaticName) : base(programmaticName) { }
    }

    public class AutomationPattern : AutomationIdentifier
    {
        internal AutomationPattern(string programmaticName) : base(programmaticName) { }
    }

    public class ControlType : AutomationIdentifier
    {
        private ControlType(string programmaticName) : base(programmaticName) { }

        /// <summary>
        /// Only Button exists here; UI Automation has one field per control type.
        /// </summary>
        public static readonly ControlType Button = new ControlType("ControlType.Button");
    }

    /// <summary>The property identifiers of an element.</summary>
    public static class AutomationElementIdentifiers
    {
        public static readonly AutomationProperty AutomationIdProperty = new AutomationProperty("AutomationElementIdentifiers.AutomationIdProperty");
        public static readonly AutomationProperty ControlTypeProperty = new AutomationProperty("AutomationElementIdentifiers.ControlTypeProperty");
        public static readonly AutomationProperty IsKeyboardFocusableProperty = new AutomationProperty("AutomationElementIdentifiers.IsKeyboardFocusableProperty");
        public static readonly AutomationProperty NameProperty = new AutomationProperty("AutomationElementIdentifiers.NameProperty");
        public static readonly AutomationProperty ProcessIdProperty = new AutomationProperty("AutomationElementIdentifiers.ProcessIdProperty");
    }

    public static class InvokePatternIdentifiers
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("InvokePatternIdentifiers.Pattern");
    }

    public static class TogglePatternIdentifiers
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("TogglePatternIdentifiers.Pattern");
    }

    public static class SelectionItemPatternIdentifiers
    {
        public static readonly AutomationPattern Pattern = new AutomationPattern("SelectionItemPatternIdentifiers.Pattern");
    }
}
