using System;
using System.Globalization;
using System.Net;
using System.Reflection;

namespace DraviLix
{
    /// <summary>
    /// The product version check of ApplicationUtility.
    /// </summary>
    public static partial class ApplicationUtility
    {
        // Settings of the update service: its address (none, no check), the last day checked,
        // and whether the daily check is wanted.
        private const string m_strUpdateAddressSetting = "ProductUpdateAddress";
        private const string m_strUpdateCheckDateSetting = "ProductUpdateCheckDate";
        private const string m_strCheckForUpdateSetting = "CheckForUpdateNotification";

        private static string m_strDownloadAddress = string.Empty;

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
