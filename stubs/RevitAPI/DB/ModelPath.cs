// Stand-in for the host's API: paths of (central) model files.
namespace Autodesk.Revit.DB
{
    public class ModelPath
    {
        internal ModelPath(string path) { m_Path = path; }

        internal readonly string m_Path;
    }

    public static class ModelPathUtils
    {
        public static string ConvertModelPathToUserVisiblePath(ModelPath path) => path?.m_Path ?? "";
    }
}
