// Stand-in for the host's API: what an add-in implements, and what a command is given when it runs.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    /// <summary>An add-in application: started when the host starts, shut down when it closes.</summary>
    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    /// <summary>A command: run when the user picks it.</summary>
    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    /// <summary>The session a command runs in.</summary>
    public class ExternalCommandData
    {
        internal ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; }
    }
}
