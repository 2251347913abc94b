// Stand-in for UIAutomationClient (Mono has none): the members EPExecution.cs calls (README.md).
// The desktop it shows is empty: no window of the host program is on it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Automation
{
    /// <summary>An element of the desktop's tree: its properties, patterns and children.</summary>
    public sealed class AutomationElement
    {
        public static readonly AutomationProperty AutomationIdProperty = AutomationElementIdentifiers.AutomationIdProperty;
        public static readonly AutomationProperty ControlTypeProperty = AutomationElementIdentifiers.ControlTypeProperty;
        public static readonly AutomationProperty IsKeyboardFocusableProperty = AutomationElementIdentifiers.IsKeyboardFocusableProperty;
        public static readonly AutomationProperty NameProperty = AutomationElementIdentifiers.NameProperty;
        public static readonly AutomationProperty ProcessIdProperty = AutomationElementIdentifiers.ProcessIdProperty;

        private readonly Dictionary<AutomationProperty, object> m_Properties = new Dictionary<AutomationProperty, object>();
        private readonly Dictionary<AutomationPattern, BasePattern> m_Patterns = new Dictionary<AutomationPattern, BasePattern>();
        /// <summary>
        /// Nothing here adds to this list, so a FindFirst or FindAll below the desktop finds
        /// nothing, unlike UI Automation, where the desktop's children are the open top-level
        /// windows.
        /// </summary>
        private readonly List<AutomationElement> m_Children = new List<AutomationElement>();

        private AutomationElement(string name)
        {
            m_Properties[NameProperty] = name;
        }

        /// <summary>The desktop, with no windows under it.</summary>
        public static AutomationElement RootElement { get; } = new AutomationElement("Desktop");

        public AutomationElementInformation Current
        {
            get { return new AutomationElementInformation(this); }
        }

        internal object GetPropertyValue(AutomationProperty property)
        {
            object value;
            return m_Properties.TryGetValue(property, out value) ? value : null;
        }

        public AutomationElement FindFirst(TreeScope scope, Condition condition)
        {
            return Find(scope, condition).FirstOrDefault();
        }

        public AutomationElementCollection FindAll(TreeScope scope, Condition condition)
        {
            return new AutomationElementCollection(Find(scope, condition).ToList());
        }

        private IEnumerable<AutomationElement> Find(TreeScope scope, Condition condition)
        {
            if ((scope & TreeScope.Element) != 0 && condition.Matches(this))
                yield return this;
            if ((scope & (TreeScope.Children | TreeScope.Descendants)) == 0)
                yield break;
            TreeScope below = (scope & TreeScope.Descendants) != 0 ? TreeScope.Subtree : TreeScope.Element;
            foreach (AutomationElement child in m_Children)
                foreach (AutomationElement found in child.Find(below, condition))
                    yield return found;
        }

        public AutomationPattern[] GetSupportedPatterns()
        {
            return m_Patterns.Keys.ToArray();
        }

        public object GetCurrentPattern(AutomationPattern pattern)
        {
            BasePattern found;
            if (!m_Patterns.TryGetValue(pattern, out found))
                throw new InvalidOperationException("The element does not support " + pattern.ProgrammaticName + ".");
            return found;
        }

        public struct AutomationElementInformation
        {
            private readonly AutomationElement m_Element;

            internal AutomationElementInformation(AutomationElement element)
            {
                m_Element = element;
            }

            public string Name
            {
                get { return (string)m_Element.GetPropertyValue(NameProperty) ?? string.Empty; }
            }
        }
    }

    public class AutomationElementCollection : ICollection
    {
        private readonly List<AutomationElement> m_Elements;

        internal AutomationElementCollection(List<AutomationElement> elements)
        {
            m_Elements = elements;
        }

        public AutomationElement this[int index]
        {
            get { return m_Elements[index]; }
        }

        public int Count
        {
            get { return m_Elements.Count; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)m_Elements).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return m_Elements.GetEnumerator();
        }
    }
}
