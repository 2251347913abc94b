// Stand-in for the host program: loads the add-in named by SITES.addin and runs commands (README.md).
//   RevitHost.exe <path of SITES.addin> <CommandClassName or host step (Host.Step), e.g. Delete:345>...
// The host's prompts (picks, task dialogs) are answered from standard input, one line an answer;
// while a dialog of the add-in waits, a line is what the user does on it (DialogInput).
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitHost
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: RevitHost.exe <SITES.addin> <CommandClassName>...");
                return 2;
            }
            HostPrompts.Input = new DialogInput(Console.In);
            var host = new Host();
            // The user's shared parameter file, as the host's options name it: in the host's folder of the user's
            // application data.
            string folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "Revit",
                                                   "Autodesk Revit " + host.ControlledApplication.VersionNumber);
            System.IO.Directory.CreateDirectory(folder);
            host.Application.SharedParametersFilename = System.IO.Path.Combine(folder, "Shared Parameters.txt");
            host.Start(args[0]);
            Document document = host.OpenNewProject();
            int failed = 0;
            for (int i = 1; i < args.Length; i++)
            {
                if ((args[i].Contains(":") ? host.Step(args[i]) : host.Run(args[i])) == Result.Failed)
                    failed++;
            }
            host.Close(document);
            host.Exit();
            host.PrintSummary(document, Console.Out);
            return failed == 0 ? 0 : 1;
        }
    }
}
