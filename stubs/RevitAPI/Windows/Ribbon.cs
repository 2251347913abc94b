// Stand-in for the host's ribbon control library (Autodesk.Windows), as plain classes.
using System.Collections.ObjectModel;

namespace Autodesk.Windows
{
    /// <summary>The host's manager of its UI components; the add-in names it (in a using alias) and calls nothing on it.</summary>
    public static class ComponentManager
    {
    }

    public class RibbonControl
    {
        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public bool IsVisible { get; set; } = true;
        public ObservableCollection<RibbonPanel> Panels { get; } = new ObservableCollection<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
    }
}
