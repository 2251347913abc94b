using System;
using System.Globalization;
using System.IO;
using System.Net;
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
    public static class ApplicationUtility
    {
        /// <summary>
        /// The host version the add-in is built for. A static field of ExternalApplication reads
        /// it before Initialize runs.
        /// </summary>
        public const string RevitVersion = "2020";

        // Settings of the update service: its address (none, no check), the last day checked,
        // and whether the daily check is wanted.
        private const string m_strUpdateAddressSetting = "ProductUpdateAddress";
        private const string m_strUpdateCheckDateSetting = "ProductUpdateCheckDate";
        private const string m_strCheckForUpdateSetting = "CheckForUpdateNotification";

        private static Settings m_Settings;
        private static RegistryPaths m_RegistryPaths;
        private static StringTableModule m_StringTable;
        private static WindowWrapper m_RevitWindowWrapper;
        private static string m_strCurrentUserRegistryKey = string.Empty;
        private static string m_strRevitIniFilename = string.Empty;
        private static bool m_bIsRevitVersionValid;
        private static string m_strDownloadAddress = string.Empty;

        /// <summary>
        /// Sets everything up for the product. Returns false when the settings file cannot be
        /// made.
        /// </summary>
        public static bool Initialize(ControlledApplication _Application, string _strCurUserRegKey, string _strIniFile, string _strHelpFile, IntPtr _MainWindow, RevitProduct _RevitProduct)
        {
            m_strCurrentUserRegistryKey = _strCurUserRegKey;
            m_RevitWindowWrapper = new WindowWrapper(_MainWindow);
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
        /// The host's main window, as owner of the add-in's windows.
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

        /// <summary>
        /// Asks the update service (the ProductUpdateAddress setting) for the newest version and
        /// offers it through ProductUpdateForm when it is newer than this add-in. Nothing is asked
        /// while no address is set. The daily check runs once a day, and not at all when the
        /// user turned the notification off or chose not to see it again.
        /// </summary>
        public static void VerifyProductVersion(bool _bDailyCheck = true)
        {
            string strAddress = string.Empty;
            if (m_Settings == null || !m_Settings.eplSetE_GetSetting(m_strUpdateAddressSetting, ref strAddress) || strAddress.Trim().Length == 0)
            {
                return;
            }
            if (_bDailyCheck)
            {
                int nOption = 0;
                string strLastCheck = string.Empty;
                string strToday = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                if ((m_Settings.eplSetE_GetSetting(m_strCheckForUpdateSetting, ref nOption) && nOption == 0)
                    || (m_Settings.eplSetE_GetSetting("CheckForUpdateNotificationDoNotShowAgainOption", ref nOption) && nOption != 0)
                    || (m_Settings.eplSetE_GetSetting(m_strUpdateCheckDateSetting, ref strLastCheck) && strLastCheck == strToday))
                {
                    return;
                }
                m_Settings.eplSetE_SetSetting(m_strUpdateCheckDateSetting, strToday);
            }

            // The service answers with the newest version number on its first line and the
            // download address on the second.
            string[] strAnswer;
            try
            {
                using (WebClient client = new WebClient())
                {
                    strAnswer = client.DownloadString(strAddress.Trim()).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            catch (WebException)
            {
                return;
            }
            Version newestVersion;
            if (strAnswer.Length == 0 || !Version.TryParse(strAnswer[0].Trim(), out newestVersion))
            {
                return;
            }
            m_strDownloadAddress = strAnswer.Length > 1 ? strAnswer[1].Trim() : strAddress.Trim();
            if (newestVersion > Assembly.GetExecutingAssembly().GetName().Version)
            {
                using (ProductUpdateForm form = new ProductUpdateForm(_bDailyCheck))
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens the download address the update service gave.
        /// </summary>
        public static void StartWebClient()
        {
            if (m_strDownloadAddress.Length > 0)
            {
                System.Diagnostics.Process.Start(m_strDownloadAddress);
            }
        }
    }
}
