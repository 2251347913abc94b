// Stand-in for the host's API: the host as an add-in application sees it at start: its main window,
// its ribbon, its events.
using System;
using System.Collections.Generic;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Events;

namespace Autodesk.Revit.UI
{
    public class UIControlledApplication
    {
        // The tabs the add-ins made, each with its panels.
        private readonly Dictionary<string, List<RibbonPanel>> m_Tabs = new Dictionary<string, List<RibbonPanel>>();

        internal UIControlledApplication(ControlledApplication controlledApplication)
        {
            ControlledApplication = controlledApplication;
        }

        public ControlledApplication ControlledApplication { get; }

        /// <summary>The host's main window: the stand-in has none.</summary>
        public IntPtr MainWindowHandle => IntPtr.Zero;

        public event EventHandler<DialogBoxShowingEventArgs> DialogBoxShowing;
        public event EventHandler<ViewActivatedEventArgs> ViewActivated;
        public event EventHandler<ApplicationClosingEventArgs> ApplicationClosing;

        public void CreateRibbonTab(string tabName)
        {
            // These are System argument exceptions, while Revit throws its own from
            // Autodesk.Revit.Exceptions, which a catch for the System types does not catch; Revit
            // also caps the number of add-in tabs, which this stub does not.
            if (string.IsNullOrEmpty(tabName))
                throw new ArgumentNullException(nameof(tabName));
            if (m_Tabs.ContainsKey(tabName))
                throw new ArgumentException("A tab named '" + tabName + "' exists already.", nameof(tabName));
            m_Tabs.Add(tabName, new List<RibbonPanel>());
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (string.IsNullOrEmpty(panelName))
                throw new ArgumentNullException(nameof(panelName));
            List<RibbonPanel> panels;
            if (tabName == null || !m_Tabs.TryGetValue(tabName, out panels))
                throw new ArgumentException("There is no tab named '" + tabName + "'.", nameof(tabName));
            var source = new Autodesk.Windows.RibbonPanelSource { Id = panelName, Name = panelName, Title = panelName };
            var panel = new RibbonPanel(new Autodesk.Windows.RibbonPanel { Source = source }, tabName);
            panels.Add(panel);
            return panel;
        }

        /// <summary>The panels of a tab the add-ins made.</summary>
        internal IList<RibbonPanel> GetPanels(string tabName) => m_Tabs[tabName];

        internal void RaiseDialogBoxShowing(DialogBoxShowingEventArgs args) => DialogBoxShowing?.Invoke(this, args);

        internal void RaiseViewActivated(ViewActivatedEventArgs args) => ViewActivated?.Invoke(this, args);

        internal void RaiseApplicationClosing() => ApplicationClosing?.Invoke(this, new ApplicationClosingEventArgs());
    }
}
