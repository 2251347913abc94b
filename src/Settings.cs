using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace DraviLix
{

    // sorting list, skip the setting app and sort by date (all after this last from this version)
    class ProjectSettingComparer : IComparer<ProjectSettingContainer>
    {
        // this order setting is ued ASC by default
        bool m_bOrderByDescending = false;
        // now by default we are just sorting on DateTime
        bool m_bSortByDateTime = true;
        public ProjectSettingComparer(bool _bOrderByDescending)
        {
            m_bOrderByDescending = _bOrderByDescending;
        }

        /// <summary>
        /// Orders items by save time. Two null items are equal, and one null counts as greater than
        /// any item.
        /// </summary>
        int IComparer<ProjectSettingContainer>.Compare(ProjectSettingContainer FirstProjectSetting, ProjectSettingContainer SecondProjectSetting)
        {
            int result = 0;
            if (m_bSortByDateTime)
            {
                // first remember how evaluate null items

                // null x, null y - calls match
                if (FirstProjectSetting == null && SecondProjectSetting == null)
                {
                    //calls are equal, do nothing
                    
                }
                else if (FirstProjectSetting != null && SecondProjectSetting != null)
                {
                    // DateTime.CompareTo compares the tick values only, so equal times give zero
                    // and Sort is free to put them in any order.
                    result = FirstProjectSetting.CurrentDateTime.CompareTo(SecondProjectSetting.CurrentDateTime);
                }
                else if(FirstProjectSetting == null)
                {
                    // A null first item counts as greater, so nulls go to the end when the order
                    // is ascending. Turning the result round for descending order moves them to
                    // the front.
                    result = 1;
                }
                else if(SecondProjectSetting == null)
                {
                    result = -1;
                }

            }

            // Descending order is applied after the null handling, so every result is turned
            // round, including the ones for null items.
            if(m_bOrderByDescending)
            {
                result = -result;
            }

            return result;
           
        }

    }

    /// <summary>
    /// Container for project settings, so not so essential for project changes
    /// </summary>
    public class ProjectSettingContainer
    {

        // app name eg AR100
        private string m_strAppName;
        // last load/save time (eg per this application) 
        private DateTime m_CurrentDateTime;

        public ProjectSettingContainer(string _strAppName, DateTime _CurrentDateTime)
        {
            m_strAppName = _strAppName;
            m_CurrentDateTime = _CurrentDateTime;
        }
        /// <summary>
        /// Name 
        /// </summary>
        public string AppName
        {
            get
            {
                return m_strAppName;
            }
            set
            {
                m_strAppName = value;
            }
        }

        /// <summary>
        /// DateTime
        /// </summary>
        public DateTime CurrentDateTime
        {
            get
            {
                return m_CurrentDateTime;
            }
            set
            {
                m_CurrentDateTime = value;
            }
        }

    }

    /// <summary>
    /// Reads and writes typed values in one INI file. Each key carries a one-letter type suffix,
    /// and application sections other than the shared setting section are kept to the ten most
    /// recently saved.
    /// </summary>
    public class Settings
    {
        // internal constant how query the values
        private const string m_strIntegerAbbr = "I";
        private const string m_strLongAbbr = "L";
        private const string m_strShortAbbr = "H";
        private const string m_strStringAbbr = "S";
        private const string m_strDoubleAbbr = "D";
        private const string m_strFloatAbbr = "F";

        /// <summary>
        /// Name of our main settings application name to the project
        /// WE are also using this value ifitself is only valid (otherwise the app name section will be still filled)
        /// </summary>
        private const string m_strSettingAppName = "Setting";

        // datatime entry that is up to date save time for settings this version
        // when this value is not empty we must also write it as a section
        private const string m_strAppDateTime = "DateTime";

        /// <summary>Maximum string builder size</summary>
        private const int m_nMaxStringBuilderSize = 32767;

        /// <summary>
        /// Maximum project settings that is shown below as a list in ini file 
        /// </summary>
        private const int m_nMaxProjectSettingsInIni = 10;

        /// <summary>Project ini-file name</summary>
        private string m_strProjectIniFileName = null;
        private List<ProjectSettingContainer> m_ProjectSettingList = null;


        /// <summary>
        /// We are using this section query since we know that some sections in the ini-file are not
        /// saved and this is only way to query them.
        /// </summary>
        /// <param name="lpszReturnBuffer"></param>
        /// <param name="nSize"></param>
        /// <param name="lpFileName"></param>
        /// <returns>number of characters copied to the buffer (excluding the terminating NULL character)</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetPrivateProfileSectionNames(
                                                    IntPtr lpszReturnBuffer, // return value address
                                                    uint nSize, // size of return value buffer
                                                    string lpFileName // initialization file name
                                                    );

        /// <summary>
        /// Calls the win32 API to get a string resource from an INI file.
        /// </summary>
        /// <param name="_strAppName">section name</param>
        /// <param name="_strKeyName">key name</param>
        /// <param name="_strDefault">default value</param>
        /// <param name="ReturnedString">stringbuilder to return the real value</param>
        /// <param name="_nSize">value length</param>
        /// <param name="_strFileName">ini file name</param>
        /// <returns>length of the real value</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern uint GetPrivateProfileString(string _strAppName,
                                                          string _strKeyName,
                                                          string _strDefault,
                                                          StringBuilder ReturnedString,
                                                          int _nSize,
                                                          string _strFileName);


        /// <summary>
        /// Calls the win32 API to get a integer resource from an INI file.
        /// </summary>
        /// <param name="_strAppName">section name (application name)</param>
        /// <param name="_strKeyName">key name</param>
        /// <param name="_strDefault">default value</param>
        /// <param name="_strFileName">ini file name</param>
        /// <returns>integer from ini file</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileInt(string _strAppName,
                                                      string _strKeyName,
                                                      int _strDefault,
                                                      string _strFileName);

        /// <summary>
        /// Calls the win32 API to get a string resource section as array of strings from an INI file.
        /// </summary>
        /// <param name="_strAppName">section name (application name)</param>
        /// <param name="lpReturnedString">return buffer</param>
        /// <param name="_nSize">returned array size</param>
        /// <param name="_strFileName">ini file name (complete path)</param>
        /// <returns>number of characters copied to the buffer</returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileSection(string _strAppName, IntPtr lpReturnedString,
                                                      int _nSize,
                                                      string _strFileName);

        /// <summary>
        /// Calls the win32 API to write a string value to the INI file
        /// </summary>
        /// <param name="_strAppName">section name (application name)</param>
        /// <param name="_strKeyName">key name</param>
        /// <param name="_strValue">value to write</param>
        /// <param name="_strFileName">ini file name</param>
        /// <returns></returns>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool WritePrivateProfileString(string _strAppName, string _strKeyName, string _strValue, string _strFileName);


        /// <summary>
        /// New ini-file based settings functionality 
        /// </summary>
        /// <param name="_strProjectIniFileName"></param>
        public Settings(string _strProjectIniFileName)
        {
            m_strProjectIniFileName = _strProjectIniFileName;
        }

        /// <summary>
        /// Gets the project settings overloaded for various;s values
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_dReturnValue"></param>
        /// <returns></returns>
        public bool eplSetE_GetSetting(string _strSettingsName, ref double _dReturnValue)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _dReturnValue);
        }
        /// <summary>
        /// added requested ini-file name
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_dReturnValue"></param>
        /// <param name="_strProjectIniFileName"></param>
        /// <returns></returns>
        public bool eplSetE_GetSetting(string _strSettingsName, ref double _dReturnValue, string _strProjectIniFileName)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _dReturnValue, _strProjectIniFileName);
        }

        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref double _dReturnValue)
        {
            string strReturnValue = string.Empty;
            bool bRslt = GetSetting(_strSettingAppName, _strSettingsName, ref strReturnValue, m_strDoubleAbbr, m_strProjectIniFileName);

            if (bRslt)
            {
                // The value is converted only when the lookup found a key, so a failed lookup
                // keeps the caller's earlier value. Text that cannot be parsed throws here rather
                // than giving false.
                _dReturnValue = ValueConversion.ToDouble(strReturnValue);
            }
            return bRslt;
        }
        /// <summary>
        /// added ini-file name request
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_dReturnValue"></param>
        /// <param name="_strProjectIniFileName"></param>
        /// <returns></returns>
        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref double _dReturnValue, string _strProjectIniFileName)
        {
            string strReturnValue = string.Empty;
            bool bRslt = GetSetting(_strSettingAppName, _strSettingsName, ref strReturnValue, m_strDoubleAbbr, _strProjectIniFileName);

            if (bRslt)
            {
                _dReturnValue = ValueConversion.ToDouble(strReturnValue);
            }
            return bRslt;
        }




        public bool eplSetE_GetSetting(string _strSettingsName, ref float _fReturnValue)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _fReturnValue);
        }
        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref float _fReturnValue)
        {
            string strReturnValue = string.Empty;
            bool bRslt = GetSetting(_strSettingAppName, _strSettingsName, ref strReturnValue, m_strFloatAbbr, m_strProjectIniFileName);

            if (bRslt)
            {
                // Convert.ToSingle parses with the current culture, while doubles go through
                // ValueConversion. Float text written under one culture may not parse under
                // another.
                _fReturnValue = Convert.ToSingle(strReturnValue);
            }
            return bRslt;
        }

        public bool eplSetE_GetSetting(string _strSettingsName, ref string _strReturnValue)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _strReturnValue);
        }
        /// <summary>
        /// Requested ini-file name
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_strReturnValue"></param>
        /// <param name="_strProjectIniFileName"></param>
        /// <returns></returns>
        public bool eplSetE_GetSetting(string _strSettingsName, ref string _strReturnValue, string _strProjectIniFileName)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _strReturnValue, _strProjectIniFileName);

        }
        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref string _strReturnValue)
        {
            return GetSetting(_strSettingAppName, _strSettingsName, ref _strReturnValue, m_strStringAbbr, m_strProjectIniFileName);
        }
        /// <summary>
        /// added requested ini-file name
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_strReturnValue"></param>
        /// <param name="_strProjectIniFileName"></param>
        /// <returns></returns>
        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref string _strReturnValue, string _strProjectIniFileName)
        {
            return GetSetting(_strSettingAppName, _strSettingsName, ref _strReturnValue, m_strStringAbbr, _strProjectIniFileName);
        }

        public bool eplSetE_GetSetting(string _strSettingsName, ref int _nReturnValue)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _nReturnValue);
        }

        /// <summary>
        /// Requested ini-file name
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_nReturnValue"></param>
        /// <param name="_strProjectIniFileName"></param>
        /// <returns></returns>
        public bool eplSetE_GetSetting(string _strSettingsName, ref int _nReturnValue, string _strProjectIniFileName)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _nReturnValue, _strProjectIniFileName);

        }

        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref int _nReturnValue)
        {
            string strReturnValue = string.Empty;
            bool bRslt = GetSetting(_strSettingAppName, _strSettingsName, ref strReturnValue, m_strIntegerAbbr, m_strProjectIniFileName);
            if (bRslt)
            {
                // Text outside the int range makes Convert.ToInt32 throw OverflowException instead
                // of returning false.
                _nReturnValue = Convert.ToInt32(strReturnValue);
            }
            return bRslt;
        }
        /// <summary>
        /// added ini-filename to get setting
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_nReturnValue"></param>
        /// <param name="_strProjectIniFileName"></param>
        /// <returns></returns>
        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref int _nReturnValue, string _strProjectIniFileName)
        {
            string strReturnValue = string.Empty;
            bool bRslt = GetSetting(_strSettingAppName, _strSettingsName, ref strReturnValue, m_strIntegerAbbr, _strProjectIniFileName);
            if (bRslt)
            {
                _nReturnValue = Convert.ToInt32(strReturnValue);
            }
            return bRslt;
        }



        public bool eplSetE_GetSetting(string _strSettingsName, ref long _lReturnValue)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _lReturnValue);
        }
        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref long _lReturnValue)
        {
            string strReturnValue = string.Empty;
            bool bRslt = GetSetting(_strSettingAppName, _strSettingsName, ref strReturnValue, m_strLongAbbr, m_strProjectIniFileName);

            if (bRslt)
            {
                _lReturnValue = Convert.ToInt64(strReturnValue);
            }
            return bRslt;
        }

        public bool eplSetE_GetSetting(string _strSettingsName, ref short _sReturnValue)
        {
            return eplSetE_GetSetting(m_strSettingAppName, _strSettingsName, ref _sReturnValue);
        }
        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref short _sReturnValue)
        {
            string strReturnValue = string.Empty;
            bool bRslt = GetSetting(_strSettingAppName, _strSettingsName, ref strReturnValue, m_strShortAbbr, m_strProjectIniFileName);

            if (bRslt)
            {
                // Convert.ToInt16 throws for values outside -32768 to 32767.
                _sReturnValue = Convert.ToInt16(strReturnValue);
            }
            return bRslt;
        }

        public bool eplSetE_GetSetting(string _strSettingAppName, string _strSettingsName, ref string _strReturnValue,
                                      string _strAbbr, string _strProjectIniFileName)
        {
            return GetSetting(_strSettingAppName, _strSettingsName, ref _strReturnValue, _strAbbr, _strProjectIniFileName);
        }

        private bool GetSetting(string _strSettingAppName, string _strSettingsName, ref string _strReturnValue,
                                string _strAbbr, string _strProjectIniFileName)
        {
            // Only the empty string is rejected here. A null name passes this test and is turned
            // into the bare suffix by the concatenation below.
            if (_strSettingsName != string.Empty)
            {
                StringBuilder strBuilderValue = new StringBuilder(m_nMaxStringBuilderSize);
                string strDefaultValue = string.Empty;
                // The stored key is the name plus the type letter, so "TotalArea" read as double
                // looks up "TotalAreaD". The same name read with another type finds a different
                // key.
                string strFullPath = string.Format("{0}", _strSettingsName) + _strAbbr;
                //Call the win32 api
                GetPrivateProfileString(_strSettingAppName, strFullPath, strDefaultValue, strBuilderValue, m_nMaxStringBuilderSize, _strProjectIniFileName);
                // is this check really needed? 
                if (strBuilderValue != null && strBuilderValue.Length > 0)
                {
                    _strReturnValue = strBuilderValue.ToString();
                    return true;
                }
            }
            return false;
        }

        #region Setters
        /// <summary>
        /// New Integer based saving
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_nValue"></param>
        public bool eplSetE_SetSetting(string _strSettingsName, int _nValue)
        {
            return SetSetting(m_strSettingAppName, _strSettingsName, Convert.ToString(_nValue), m_strIntegerAbbr);
        }

        /// <summary>
        /// New Integer based saving
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_nValue"></param>
        public bool eplSetE_SetSetting(string _strSettingAppName, string _strSettingsName, int _nValue)
        {
            return SetSetting(_strSettingAppName, _strSettingsName, Convert.ToString(_nValue), m_strIntegerAbbr);
        }

        /// <summary>
        /// New Long based saving
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_lValue"></param>
        public bool eplSetE_SetSetting(string _strSettingsName, long _lValue)
        {
            return SetSetting(m_strSettingAppName, _strSettingsName, Convert.ToString(_lValue), m_strLongAbbr);
        }

        /// <summary>
        /// New Long based saving
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_lValue"></param>
        public bool eplSetE_SetSetting(string _strSettingAppName, string _strSettingsName, long _lValue)
        {
            return SetSetting(_strSettingAppName, _strSettingsName, Convert.ToString(_lValue), m_strLongAbbr);
        }

        /// <summary>
        /// New Short based saving
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_sValue"></param>
        public bool eplSetE_SetSetting(string _strSettingsName, short _sValue)
        {
            return SetSetting(m_strSettingAppName, _strSettingsName, Convert.ToString(_sValue), m_strShortAbbr);
        }
        
        /// <summary>
        /// New Short based saving
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_sValue"></param>
        public bool eplSetE_SetSetting(string _strSettingAppName, string _strSettingsName, short _sValue)
        {
            return SetSetting(_strSettingAppName, _strSettingsName, Convert.ToString(_sValue), m_strShortAbbr);
        }
        

        /// <summary>
        /// New Double based saving
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_dValue"></param>
        public bool eplSetE_SetSetting(string _strSettingsName, double _dValue)
        {
            return SetSetting(m_strSettingAppName, _strSettingsName, ValueConversion.ToString(_dValue), m_strDoubleAbbr);
        }

        /// <summary>
        /// New Double based saving
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_dValue"></param>
        public bool eplSetE_SetSetting(string _strSettingAppName, string _strSettingsName, double _dValue)
        {
            return SetSetting(_strSettingAppName, _strSettingsName, ValueConversion.ToString(_dValue), m_strDoubleAbbr);
        }

        /// <summary>
        /// New Float based saving
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_fValue"></param>
        public bool eplSetE_SetSetting(string _strSettingsName, float _fValue)
        {
            return SetSetting(m_strSettingAppName, _strSettingsName, Convert.ToString(_fValue), m_strFloatAbbr);
        }

        /// <summary>
        /// New Float based saving
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_fValue"></param>
        public bool eplSetE_SetSetting(string _strSettingAppName, string _strSettingsName, float _fValue)
        {
            return SetSetting(_strSettingAppName, _strSettingsName, Convert.ToString(_fValue), m_strFloatAbbr);
        }

        /// <summary>
        /// New String based saving
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <param name="_strValue"></param>
        public bool eplSetE_SetSetting(string _strSettingsName, string _strValue)
        {
            return SetSetting(m_strSettingAppName, _strSettingsName, _strValue, m_strStringAbbr);
        }

        /// <summary>
        /// New String based saving
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_strValue"></param>
        public bool eplSetE_SetSetting(string _strSettingAppName, string _strSettingsName, string _strValue)
        {
            return SetSetting(_strSettingAppName, _strSettingsName, _strValue, m_strStringAbbr);
        }
        
        // bool returns for all settings set
        private bool SetSetting(string _strSettingAppName, string _strSettingsName, string _strValue, string _strAbbr)
        {
            string strFullSettingName = string.Format("{0}", _strSettingsName);
            strFullSettingName = strFullSettingName + _strAbbr;
            // The result of the write is ignored, so this method returns true even when the file
            // cannot be written.
            WritePrivateProfileString(_strSettingAppName, strFullSettingName, _strValue, m_strProjectIniFileName);
            return true;
        }
  
        #endregion

        /// <summary>
        /// Added more generic interface to set setting with section name and filename
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_strValue"></param>
        /// <param name="_strFileName"></param>
        /// <returns> boolean functionality for return values</returns>
        public static bool eplSetE_SetSetting(string _strSettingAppName, string _strSettingsName, string _strValue, string _strFileName)
        {
            // Unlike the instance setters, this adds no type letter to the key and returns the
            // real result of the write.
            return WritePrivateProfileString(_strSettingAppName, _strSettingsName, _strValue, _strFileName);
        }

        /// <summary>
        /// added new interface to save settings with own abreviation 
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strSettingsName"></param>
        /// <param name="_strValue"></param>
        /// <returns></returns>
        public bool eplSetE_SetSettingWithAbbreviation(string _strSettingAppName, string _strSettingsName, string _strValue)
        {
            // The key is written exactly as given, so the caller must add any type letter.
            return WritePrivateProfileString(_strSettingAppName, _strSettingsName, _strValue, m_strProjectIniFileName);
        }


        /// <summary>
        /// new function for updating ini-file for the settings. 
        /// <remarks> based on the application name</remarks>
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        public void eplSetE_UpdateIniInformation(string _strSettingAppName)
        {
            ProjectSettingContainer ciProjectSetting;
            int nItem = 0;
            string strAppName = string.Empty;
            DateTime dtNow = System.DateTime.Now;

            // just write this application entry our first
            this.eplSetE_SetSetting(_strSettingAppName, m_strAppDateTime, Convert.ToString(dtNow));

            // The section list is read from the file only once per instance. Later calls change
            // only the cached list, so sections added to the file by other code after the first
            // call are not seen until a new Settings is made.
            if (m_ProjectSettingList == null)
            {
                m_ProjectSettingList = new List<ProjectSettingContainer>();
                IntPtr up = Marshal.AllocCoTaskMem(m_nMaxStringBuilderSize * Marshal.SystemDefaultCharSize);
                string[] strSectionNames;
                try
                {
                    // The buffer size passed as nSize is counted in characters, and AllocCoTaskMem
                    // above reserves that many characters of the platform character size.
                    int nLength = GetPrivateProfileSectionNames(up, m_nMaxStringBuilderSize, m_strProjectIniFileName);
                    // Runs before the finally block frees the buffer, because the strings must be
                    // copied out while the native memory is still allocated.
                    strSectionNames = ConvertNullSeperatedStringToStringArray(up, nLength);
                }
                finally
                {
                    Marshal.FreeCoTaskMem(up);
                }
                
                // unsorted list - just read all from the *.ini
                for (nItem = 0; nItem < strSectionNames.Length; nItem++)
                {
                    // The shared setting section is never added to the cached list, so it is never
                    // evicted by the ten-section limit.
                    if (string.Compare(strSectionNames[nItem], m_strSettingAppName, true) != 0)
                    {                     
                        string strLastRefreshed = string.Empty;
                        // check new logic of settings and load the date time from settings and add to sorter
                        if (eplSetE_GetSetting(strSectionNames[nItem], m_strAppDateTime, ref strLastRefreshed))
                        {
                            if (strLastRefreshed != string.Empty)
                            {
                                // Convert.ToDateTime parses with the current culture, as
                                // Convert.ToString wrote it above. A value written under one
                                // culture and read under another may throw FormatException here.
                                ciProjectSetting = new ProjectSettingContainer(strSectionNames[nItem], Convert.ToDateTime(strLastRefreshed));
                                m_ProjectSettingList.Add(ciProjectSetting);
                            }

                        }

                    }
                }
            }
            else
            {
                // this is our logic to just update latest save time
                bool bItemFound = false;

                for (nItem = 0; nItem < m_ProjectSettingList.Count; nItem++)
                {
                    strAppName = m_ProjectSettingList[nItem].AppName;

                    // Names are compared without regard to case, the same way the INI functions
                    // treat section names.
                    if (string.Compare(_strSettingAppName, strAppName, true) == 0)
                    {
                        // this is our application setting and only date time must be changed since this is already on cached list
                        bItemFound = true;
                        // we can save the time now
                        m_ProjectSettingList[nItem].CurrentDateTime = dtNow;

                        break;
                    }
                }

                // application name is not found at all either we have incorrect sections set or the cache is really empty? 
                if (!bItemFound)
                {
                    // let the time be it what ever here is set at the time..
                    ciProjectSetting = new ProjectSettingContainer(_strSettingAppName, dtNow);
                    m_ProjectSettingList.Add(ciProjectSetting);
                }

                
            }
            // Final sorting to our cached list
            // And removals

            // create comparer with logic order description (last saved at the top
            ProjectSettingComparer csComparer = new ProjectSettingComparer(true);
            // first default sorting for our cached list
            m_ProjectSettingList.Sort(csComparer);


            // since m_nMaxProjectSettingsInIni = 10
            if (m_ProjectSettingList.Count > (m_nMaxProjectSettingsInIni - 1))
            {

                // Walks backward from the end so RemoveAt never shifts an index not yet visited.
                // After the descending sort the oldest saves sit at the end, so with 13 entries
                // indexes 12, 11 and 10 are removed and indexes 0 to 9 stay.
                for (nItem = (m_ProjectSettingList.Count - 1); nItem >= m_nMaxProjectSettingsInIni; nItem--)
                {
                    // first the application name is used to remove from the *.ini section
                    strAppName = m_ProjectSettingList[nItem].AppName;

                    // A null key removes the whole section from the file, not only one value, so
                    // every setting of the evicted application is lost. The cache entry is removed
                    // next so file and cache keep the same set of sections.
                    WritePrivateProfileString(strAppName, null, null, m_strProjectIniFileName);  //set the setting value to null

                    //and remove this last item from the cache
                    m_ProjectSettingList.RemoveAt(nItem);

                }
         
            }

           


        }

        // function to return a null seperated list of strings as an array of strings
        // list ends with an empty string
        private static string[] ConvertNullSeperatedStringToStringArray(IntPtr _IntPtr, int _nValueLength)
        {
            string[] returnStringArray;

            // A zero length covers both a missing file and an empty one, and gives an empty array
            // so callers can loop without a null check.
            if (_nValueLength == 0)//if the call was not successful or the key is empty
            {
                //initialize the array with no elements if the key is empty
                returnStringArray = new string[0];
            }
            else
            {
                // The returned length counts the final null before the closing double null.
                // Dropping one character keeps Split from adding an empty last item; for "A\0B\0"
                // a length of 4 becomes "A\0B" and splits into two names.
                string pvReturn = Marshal.PtrToStringAuto(_IntPtr, _nValueLength - 1);
                //the last null character is not copied so -1
                returnStringArray = pvReturn.Split(new char[] { '\0' });
            }
            //return the string
            return returnStringArray;

        }

        /// <summary>
        /// New function to query the ini section and return it as list of key/value pairs
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <returns></returns>
        public List<KeyValuePair<string,string>> eplSetE_GetSectionValuesAsList(string _strSettingAppName)
        {
            return eplSetE_GetSectionValuesAsList(_strSettingAppName, m_strProjectIniFileName);
        }

        /// <summary>
        /// New function to query the ini section values
        /// </summary>
        /// <param name="_strSettingAppName">Section name</param>
        /// <param name="_strFileName">INI-file name</param>
        /// <returns>list of key/value pairs of the section</returns>
        public static List<KeyValuePair<string, string>> eplSetE_GetSectionValuesAsList(string _strSettingAppName, string _strFileName)
        {
            if (_strSettingAppName == null) throw new ArgumentNullException("SettingAppName");

            List<KeyValuePair<string, string>> returnList;

            IntPtr up = Marshal.AllocCoTaskMem(m_nMaxStringBuilderSize * Marshal.SystemDefaultCharSize);
            string[] strArray;
            try
            {
                // The section text is cut off if it does not fit into the buffer, so very large
                // sections come back incomplete.
                int ret = GetPrivateProfileSection(_strSettingAppName, up, m_nMaxStringBuilderSize, _strFileName);
                strArray = ConvertNullSeperatedStringToStringArray(up, ret);
            }
            finally
            {
                Marshal.FreeCoTaskMem(up);
            }

            returnList = new List<KeyValuePair<string, string>>(strArray.Length);
            //convert the null seperated string to an array of string 
           

            for (int i = 0; i < strArray.Length; i++)
            {
                // Each item is expected to hold an '='. If one does not, IndexOf returns -1 and
                // Substring throws ArgumentOutOfRangeException.
                int posOfEqual = strArray[i].IndexOf('=');

                string key = strArray[i].Substring(0, posOfEqual);
                // Takes everything after the first '=', so a value that itself contains '=' stays
                // whole. For "A=b=c" the key is "A" and the value is "b=c".
                string value = strArray[i].Substring(posOfEqual + 1, strArray[i].Length - posOfEqual - 1);

                returnList.Add(new KeyValuePair<string, string>(key, value));
            }

            return returnList;
        }

        /// <summary>
        /// New function to delete whole section
        /// Delegated from https://msdn.microsoft.com/en-us/library/5hwx266a.aspx
        /// </summary>
        /// <param name="_strSettingAppName"></param>
        /// <param name="_strFileName"></param>
        /// <returns></returns>
        public static bool eplSetE_DeleteSection(string _strSettingAppName, string _strFileName)
        {

            if (_strSettingAppName == null) throw new ArgumentNullException("SettingAppName");

            // A null key deletes the whole section. A missing section is not treated as an error
            // here.
            return WritePrivateProfileString(_strSettingAppName, null, null, _strFileName);
        }

        /// <summary>
        /// Formulate segment and abbreviations etc. with overloaded values - like TotalArea = 23.45D
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <returns></returns>
        public bool eplSetE_DeleteIntegerSetting(string _strSettingsName)
        {
            string strFullSettingName = string.Format("{0}", _strSettingsName);
            strFullSettingName = strFullSettingName + m_strIntegerAbbr;
            // Deletes only the key with the integer letter. Keys of the same name with other type
            // letters stay in place.
            return WritePrivateProfileString(m_strSettingAppName, strFullSettingName, null, m_strProjectIniFileName);
        }

        /// <summary>
        /// Formulate segment and abbreviations etc. with overloaded values - like TotalArea = 23.45D
        /// </summary>
        /// <param name="_strSettingsName"></param>
        /// <returns></returns>
        public bool eplSetE_DeleteStringSetting(string _strSettingsName)
        {
            string strFullSettingName = string.Format("{0}", _strSettingsName);
            strFullSettingName = strFullSettingName + m_strStringAbbr;
            return WritePrivateProfileString(m_strSettingAppName, strFullSettingName, null, m_strProjectIniFileName);
        }

        /// <summary>
        /// Gets and sets project ini-file name
        /// </summary>
        public string ProjectIniFileName
        {
            get
            {
                return m_strProjectIniFileName;
            }
            set
            {
                m_strProjectIniFileName = value;
            }
        }

    }
}
