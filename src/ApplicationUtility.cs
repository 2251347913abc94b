using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;

namespace DraviLix
{
    /// <summary>
    /// What every part of the add-in shares once the host has started it: the settings file, the
    /// program folders, the string tables, the host's version and windows. Initialize fills it in
    /// the order each member needs: the program folder first, then the settings (whose library
    /// and sample paths RegistryPaths reads), then the string table from the support folder.
    /// </summary>
    public static partial class ApplicationUtility
    {
        /// <summary>
        /// The host version the add-in is built for. A static field of ExternalApplication reads
        /// it before Initialize runs.
        /// </summary>
        public const string RevitVersion = "2011";

        private static Settings m_Settings;
        private static RegistryPaths m_RegistryPaths;
        private static StringTableModule m_StringTable;
        private static WindowWrapper m_RevitWindowWrapper;
        private static string m_strCurrentUserRegistryKey = string.Empty;
        private static string m_strRevitIniFilename = string.Empty;
        private static bool m_bIsRevitVersionValid;

        /// <summary>
        /// Sets everything up for the product. Returns false when the settings file cannot be
        /// made.
        /// </summary>
        public static bool Initialize(ControlledApplication _Application, string _strCurUserRegKey, string _strIniFile, string _strHelpFile, IntPtr _MainWindow, RevitProduct _RevitProduct)
        {
            m_strCurrentUserRegistryKey = _strCurUserRegKey;
            // Without a main window (a zero handle) there is no owner for the add-in's windows.
            m_RevitWindowWrapper = _MainWindow != IntPtr.Zero ? new WindowWrapper(_MainWindow) : null;
            m_bIsRevitVersionValid = string.Compare(_Application.VersionNumber, RevitVersion, StringComparison.OrdinalIgnoreCase) == 0;

            // The program folder is the folder of this assembly.
            m_RegistryPaths = new RegistryPaths();
            m_RegistryPaths.ProgramPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // The settings file lives in the user's application data, in the folder the registry
            // key names (Software\<maker>\<product>\<product version>).
            string strSettingsFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string strKeyFolder = _strCurUserRegKey.StartsWith(@"Software\", StringComparison.OrdinalIgnoreCase) ? _strCurUserRegKey.Substring(9) : _strCurUserRegKey;
            foreach (string strPart in strKeyFolder.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                strSettingsFolder = Path.Combine(strSettingsFolder, strPart);
            }
            try
            {
                Directory.CreateDirectory(strSettingsFolder);
            }
            catch (Exception)
            {
                return false;
            }
            m_Settings = new Settings(Path.Combine(strSettingsFolder, _strIniFile));

            // The host keeps its own ini file in its folder of the user's application data.
            m_strRevitIniFilename = Path.Combine(Path.Combine(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk"), "Revit"), "Autodesk Revit " + _Application.VersionNumber), "Revit.ini");

            m_StringTable = new StringTableModule(_RevitProduct);
            return true;
        }

        public static Settings Settings
        {
            get { return m_Settings; }
        }

        public static RegistryPaths RegistryPaths
        {
            get { return m_RegistryPaths; }
        }

        /// <summary>
        /// The product's string table from its language file in the support folder.
        /// </summary>
        public static StringTableModule StringTable
        {
            get { return m_StringTable; }
        }

        /// <summary>
        /// A string of the add-in's string resources.
        /// </summary>
        public static string GetString(string _strID)
        {
            return EPShared.LocalRM.GetString(_strID);
        }

        public static bool Is64BitInstall
        {
            get { return Environment.Is64BitProcess; }
        }

        /// <summary>
        /// True when the host's version number is the one the add-in is built for.
        /// </summary>
        public static bool IsRevitVersionValid
        {
            get { return m_bIsRevitVersionValid; }
        }

        /// <summary>
        /// The full name of the host's own ini file.
        /// </summary>
        public static string RevitIniFilename
        {
            get { return m_strRevitIniFilename; }
        }

        /// <summary>
        /// The host's main window, as owner of the add-in's windows; null when it has none.
        /// </summary>
        public static WindowWrapper RevitWindowWrapper
        {
            get { return m_RevitWindowWrapper; }
        }

        /// <summary>
        /// The registry key (under the current user) the dialogs keep their places in.
        /// </summary>
        public static string CurrentUserRegistryKey
        {
            get { return m_strCurrentUserRegistryKey; }
        }

        /// <summary>
        /// The user's language as the three letters the language files are named with (ENU).
        /// </summary>
        public static string ThreeLetterWindowsLanguageName
        {
            get { return CultureInfo.CurrentUICulture.ThreeLetterWindowsLanguageName; }
        }

        /// <summary>
        /// True when site components are built as mass families rather than straight in the
        /// project (the UseMass setting).
        /// </summary>
        public static bool UseMass
        {
            get
            {
                int nUseMass = 0;
                return m_Settings != null && m_Settings.eplSetE_GetSetting("UseMass", ref nUseMass) && nUseMass != 0;
            }
        }
    }
}
