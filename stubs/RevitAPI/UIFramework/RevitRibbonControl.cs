// Stand-in for the host's UI framework: the ribbon of the host's main window, as a plain class.
namespace UIFramework
{
    public class RevitRibbonControl
    {
        /// <summary>The host's ribbon.</summary>
        public static Autodesk.Windows.RibbonControl RibbonControl { get; } = new Autodesk.Windows.RibbonControl();
    }
}
