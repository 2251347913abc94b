// Stand-in for the host program: loads the add-in named by SITES.addin and runs commands (README.md).
namespace RevitHost
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            System.Console.Error.WriteLine("RevitHost: the add-in does not start yet (SITES/ExternalApplication.cs is not in the build).");
            return 1;
        }
    }
}
