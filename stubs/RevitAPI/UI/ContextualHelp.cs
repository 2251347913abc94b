// Stand-in for the host's API: help attached to a ribbon item or opened from a dialog.
namespace Autodesk.Revit.UI
{
    public enum ContextualHelpType
    {
        ChmFile = 1,
    }

    public class ContextualHelp
    {
        public ContextualHelp(ContextualHelpType helpType, string helpPath)
        {
            HelpType = helpType;
            HelpPath = helpPath;
        }

        public ContextualHelpType HelpType { get; }

        public string HelpPath { get; }

        /// <summary>Opens the help; the stand-in has no help viewer and says which topic on its console.</summary>
        public void Launch()
        {
            HostPrompts.Say("Help (" + HelpType + "): " + HelpPath);
        }
    }
}
