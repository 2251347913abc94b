using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Collections;

using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Automation;

namespace DraviLix
{
    /// <summary>
    /// This class maintains dictionaries to handle inter process communications between
    /// Pinnacle and Revit.
    /// </summary>
    public class RunCommands
    {
        //  Catalog of commands read from a file.
        private Dictionary<int, string> m_CatalogForPinnacle = new Dictionary<int, string>();
        /// <summary>
        /// Maps the same command ID to a '+'-separated chain of UI Automation IDs. InvokeCommand
        /// looks these IDs up, one after another, under the main window.
        /// </summary>
        private Dictionary<int, string> m_CatalogForRevit = new Dictionary<int, string>();
        //  Pinnacle definition.
        public delegate int PinnacleCallBack(int _nCommandID);
        //  Application installed enumeration.
        public enum ApplicationInstalled
        {
            NONE = -1,
            REVIT_INSTALLED = 1
        };
        //  Platform
        private ApplicationInstalled m_ApplicationInstalled = ApplicationInstalled.NONE;
        //  Automation element.
        private AutomationElement m_RootElement;
        //  Wait Timer
        private Timer m_WaitTimer = new Timer();//A Windows Forms Timer
        private int m_nCommandID = -1;
        //  Pinnacle client handle.
        private IntPtr m_PinnacleClientHandle = IntPtr.Zero;
        //  Command from pinnacle
        private PinnacleCallBack m_PinnacleExecuteCommandDelegate;
        private bool m_bUseTimer = false;
        private string m_strPreviousPath = string.Empty;
        private bool m_bPinnacleInstalled = false;
        /// <summary>
        /// Sets the version of Revit where we are running.
        /// </summary>
        /// <param name="_RevitVersion">Revit Version.</param>
        /// <param name="_bIs64BitInstall">A true indicates that Revit is on 64 bit version of the operating system.</param>
        public void epl_SetRevitVersion(RevitVersion _RevitVersion, bool _bIs64BitInstall)
        {
            //  First plan is to assume we are running Revit Architecture or Revit Structure
            if (System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName.IndexOf(@"Architecture") > 0
                || System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName.IndexOf(@"Structure") > 0
                || System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName.IndexOf(@"MEP") > 0)
            {
                m_ApplicationInstalled = ApplicationInstalled.REVIT_INSTALLED;
            }
            //  Second plan is to assume we are running Revit
            else if (System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName.IndexOf(@"Revit") > 0)
            {
                m_ApplicationInstalled = ApplicationInstalled.REVIT_INSTALLED;
            }

            //  build the dictionary of interprocess communcations.
            m_CatalogForRevit.Clear();
            m_CatalogForPinnacle.Clear();
            // The root window must be found before any command arrives. InvokeCommand returns
            // early while it is null.
            GetRootElement();
            //  Fill up the dictionary getting informations from catalog files.
            ParseCatalogFile(_bIs64BitInstall);
            //  PINNACLE CLIENT registration
            m_PinnacleExecuteCommandDelegate = new PinnacleCallBack(InvokePinnacleCmd);//CB_PINNACLE_API_Command
            if (m_bPinnacleInstalled)
            {
                string strPinnacleDisplay = string.Empty;
                string strPinnacleCode = string.Empty;
                //  SwPinn Client Name. This must match SWPINN_SRVER_NAME_SWPINN in SWPINN PINNACLE_SVR_LIBRARY_NAME_COMMON.h
                strPinnacleDisplay = string.Format("Sitesworks for Revit {0}", ApplicationUtility.RevitVersion);
                strPinnacleCode = string.Format("EGPTSWREVIT{0}", ApplicationUtility.RevitVersion);
                try
                {
                    // The 32-bit or 64-bit client DLL is chosen by the caller's flag. The same
                    // flag must be passed to epl_UnloadHelper.
                    if (!_bIs64BitInstall)
                    {
                        m_PinnacleClientHandle = 
                            Externalx86.Pinnacle_RegisterClient(strPinnacleDisplay, strPinnacleCode, m_PinnacleExecuteCommandDelegate);

                        //  Send commands to Pinnacle server
                        foreach (KeyValuePair<int, string> KeyValue in m_CatalogForPinnacle)
                        {
                            Externalx86.Pinnacle_AddCommand(m_PinnacleClientHandle, KeyValue.Value, KeyValue.Key);
                        }
                    }
                    else
                    {
                        m_PinnacleClientHandle = 
                            Externalx64.Pinnacle_RegisterClient(strPinnacleDisplay, strPinnacleCode, m_PinnacleExecuteCommandDelegate);
                        //  Send commands to Pinnacle server
                        foreach (KeyValuePair<int, string> KeyValue in m_CatalogForPinnacle)
                        {
                            Externalx64.Pinnacle_AddCommand(m_PinnacleClientHandle, KeyValue.Value, KeyValue.Key);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            //  Configure the timer.
            m_WaitTimer.Interval = 2000;
            m_WaitTimer.Tick += new EventHandler(WaitTimerCallBack);
        }


        /// <summary>
        /// Use this callback to execute the commands in a timely fashion.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WaitTimerCallBack(object sender, EventArgs e)
        {
            //  No more use in the timer
            m_WaitTimer.Stop();
            // The flag is cleared before the replay so the replayed command decides on its own
            // whether another delayed run is needed.
            m_bUseTimer = false;
            int nCommandID = m_nCommandID;
            //  Invalidate the command ID.
            m_nCommandID = -1;
            //  Execute the command
            InvokePinnacleCmd(nCommandID);
        }


        /// <summary>
        /// Reads the catalog file and fills the dictionaries.
        /// </summary>
        /// <param name="_bIs64BitInstall"></param>
        private void ParseCatalogFile(bool _bIs64BitInstall)
        {
            try
            {
                m_strPreviousPath = Environment.GetEnvironmentVariable("PATH");
                String[] splitLineParameters;
                string strPinnacleLocation = string.Empty;
                // The per-user ProgramPath value is tried first. The machine-wide InstallLocation
                // value is only read when that yields nothing.
                Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\CalsaNia Software\Pinnacle Series\Pinnacle", false);
                if ( regkey != null )
                {
                    object objProgramPath = regkey.GetValue("ProgramPath");
                    if (objProgramPath != null)
                    {
                        strPinnacleLocation = objProgramPath.ToString();
                    }
                    regkey.Close();
                }

                //  try at local machine
                if( strPinnacleLocation == string.Empty)
                {
                    regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\CalsaNia Software\Pinnacle Series", false);
                    if( regkey != null)
                    {
                        object objRegRead = regkey.GetValue("InstallLocation");
                        if (objRegRead != null)
                        {
                            strPinnacleLocation = objRegRead.ToString();
                        }
                        regkey.Close();
                    }
                }

                if (strPinnacleLocation != string.Empty)
                {
                    // Ensures a trailing separator so the DLL file name can be appended directly.
                    if (!strPinnacleLocation.EndsWith(@"\"))
                    {
                        strPinnacleLocation += @"\";
                    }
                    // Appends the install folder to this process's PATH so the PSAPICLIENT DLLs
                    // named in the DllImport attributes can be found. epl_UnloadHelper restores
                    // the saved value.
                    Environment.SetEnvironmentVariable("PATH", m_strPreviousPath + ";" + strPinnacleLocation);
                    IsPinnacleInstalled(_bIs64BitInstall, strPinnacleLocation);
                }
                //  Read the catalog information to execute commands
                string strCatalogFile = string.Empty, strCatalogFullNameFile = string.Empty;

                // The catalog path stays empty unless the host was recognised as Revit. In that
                // case File.Exists fails and no commands are loaded.
                if (m_ApplicationInstalled == ApplicationInstalled.REVIT_INSTALLED)
                {
                    strCatalogFile = @"SiteDesignerForRevit.clg";
                    EPShared.eplFilP_GetSupportPath(strCatalogFile, ref strCatalogFullNameFile);
                }

                if (File.Exists(strCatalogFullNameFile))
                {
                    using (System.IO.StreamReader file = new System.IO.StreamReader(strCatalogFullNameFile))
                    {
                        while ((strCatalogFile = file.ReadLine()) != null)
                        {
                            // Lines starting with '#' and blank lines are skipped. Lines with
                            // fewer than three ';'-separated fields are ignored.
                            if (strCatalogFile.StartsWith("#") == false && strCatalogFile != string.Empty)
                            {
                                splitLineParameters = strCatalogFile.Split(';');
                                // Field layout is: ID;name registered with the
                                // server;automation-ID chain.
                                if (splitLineParameters.Length > 2)
                                {
                                    // Convert.ToInt16 throws on a non-numeric or out-of-range ID,
                                    // so IDs must lie in -32768..32767. A duplicate ID makes Add
                                    // throw. Either throw lands in the catch below, which shows
                                    // the warning and keeps the lines already read.
                                    m_CatalogForPinnacle.Add(Convert.ToInt16(splitLineParameters[0]), splitLineParameters[1]);
                                    string strValueForPinnacle = splitLineParameters[2];
                                    // IndexOf > 0 only matches when the text is not at the very
                                    // start of the field, so a field that begins with
                                    // FlyoutButtonExecute is left unchanged.
                                    if (strValueForPinnacle.IndexOf(@"FlyoutButtonExecute") > 0)
                                    {
                                        strValueForPinnacle = strValueForPinnacle.Replace(@"FlyoutButtonExecute", @"DropDownButtonBuddy");
                                    }
                                    m_CatalogForRevit.Add(Convert.ToInt16(splitLineParameters[0]), strValueForPinnacle);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception )
            {
                RevitMessageBox.Show(EPShared.LocalRM.GetString("CatalogFilesMissing"),
                    EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// Reads the Pinnacle dll version to determine if Pinnacle is installed or not.
        /// </summary>
        /// <param name="_bIs64BitInstall"></param>
        /// <param name="_strPinnacleLocation"></param>
        private void IsPinnacleInstalled(bool _bIs64BitInstall, string _strPinnacleLocation)
        {
            string strPinnacleFile = _strPinnacleLocation;
            if (!_bIs64BitInstall)
            {
                // The location is expected to end with a backslash, which ParseCatalogFile
                // guarantees before calling.
                strPinnacleFile += @"PSAPICLIENTx86.dll";
            }
            else
            {
                strPinnacleFile += @"PSAPICLIENTx64.dll";
            }

            if (File.Exists(strPinnacleFile))
            {
                string strUIAutomationcore = Environment.GetFolderPath(Environment.SpecialFolder.System);
                strUIAutomationcore += @"\uiautomationcore.dll";
                if (File.Exists(strUIAutomationcore))
                {
                    //  We need 7.00
                    FileVersionInfo oFileInfo = FileVersionInfo.GetVersionInfo(strUIAutomationcore);
                    // Pinnacle is treated as installed only if the client DLL exists and the
                    // system uiautomationcore.dll has a major version of 7 or higher.
                    if( oFileInfo.FileMajorPart >= 7 )
                    {
                        m_bPinnacleInstalled = true;
                    }
                }
            }
        }


        /// <summary>Gets the root element for the automation tree.</summary> 
        private void GetRootElement()
        {
            //  Find the root element.
            m_RootElement = FindElementByProcessId(Process.GetCurrentProcess().Id);
        }


        /// <summary> Executes a command from Pinnacle. </summary> 
        /// <param name="_nCommandID"></param> 
        /// <returns></returns> 
        private int InvokePinnacleCmd(int _nCommandID)
        {
            // Unknown IDs are ignored, and the method always returns 0 to the caller.
            if (m_CatalogForPinnacle.ContainsKey(_nCommandID))
            {
                InvokeCommand(m_CatalogForRevit[_nCommandID]);

                if (m_bUseTimer)
                {
                    m_nCommandID = _nCommandID;
                    m_WaitTimer.Start();
                }
            }
            return 0;
        }


        /// <summary> Invokes a command element.</summary> 
        /// <param name="_strElementName"></param> 
        private void InvokeCommand(string _strElementName)
        {
            if (_strElementName != string.Empty)
            {
                AutomationElement AutomationElementLoop = null;
                // Each '+'-separated part is searched from the root independently, and every part
                // that is found gets its pattern applied. A missing part is skipped. For example,
                // "A+B+C" tries A, then B, then C.
                string[] substrings = _strElementName.Split('+');
                int i = 0;
                string strPartialElementName = string.Empty;

                // Without a root window there is nothing to search, so the command is dropped.
                if (m_RootElement == null)
                {
                    return;
                }

                PropertyCondition controlPropCondition = null;

                while (i < substrings.Length)
                {
                    strPartialElementName = substrings[i];
                    controlPropCondition = new PropertyCondition(AutomationElement.AutomationIdProperty, strPartialElementName);
                    AutomationElementLoop = m_RootElement.FindFirst(System.Windows.Automation.TreeScope.Descendants, controlPropCondition);
                    if (AutomationElementLoop == null)
                    {
                        // If an ID after the second one in the chain is not found, the timer flag
                        // is set. InvokePinnacleCmd then runs the whole command again after the
                        // timer interval. The replay can set the flag again and re-arm the timer.
                        if( i > 1 )
                        {
                            m_bUseTimer = true;
                        }
                        ++i; //Continue until we have something or we traverse all the string.
                    }
                    else
                    {
                        if (AutomationElementLoop != null)
                        {
                            AutomationPattern[] patterns = AutomationElementLoop.GetSupportedPatterns();
                            bool bToggle = false;
                            bool bInvoke = false;
                            bool bSelect = false;
                            foreach (AutomationPattern pattern in patterns)
                            {
                                string pattern1 = AutomationElementLoop.GetCurrentPattern(pattern).ToString();
                                // The check matches on the pattern object's type name. Toggle
                                // keeps scanning, so a later Invoke or SelectionItem pattern takes
                                // precedence over Toggle.
                                if (pattern1.IndexOf(@"TogglePattern") > 0)
                                {
                                    bToggle = true;
                                    continue;
                                }
                                else if (pattern1.IndexOf(@"InvokePattern") > 0)
                                {
                                    bInvoke = true;
                                    break;
                                }
                                else if (pattern1.IndexOf(@"SelectionItemPattern") > 0)
                                {
                                    bSelect = true;
                                    break;
                                }
                            }

                            try
                            {
                                if (bInvoke)
                                {
                                    InvokePattern ip1 = AutomationElementLoop.GetCurrentPattern(
                                        InvokePattern.Pattern) as InvokePattern;
                                    if (ip1 != null)
                                    {
                                        ip1.Invoke();
                                    }
                                }
                                else if (bToggle)
                                {
                                    TogglePattern tp1
                                        = AutomationElementLoop.GetCurrentPattern(TogglePattern.Pattern) as TogglePattern;
                                    if (tp1 != null)
                                    {
                                        tp1.Toggle();
                                    }
                                }
                                else if (bSelect)
                                {
                                    SelectionItemPattern sp1 = AutomationElementLoop.GetCurrentPattern(
                                        SelectionItemPattern.Pattern) as SelectionItemPattern;
                                    if (sp1 != null)
                                    {
                                        sp1.Select();
                                        // After selecting the item, a Button with the same
                                        // AutomationId anywhere in the subtree is invoked as well.
                                        PropertyCondition AutomationIdProperty
                                            = new PropertyCondition(AutomationElement.AutomationIdProperty, strPartialElementName);
                                        PropertyCondition ControlProperty
                                            = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Button);
                                        AndCondition BothConditions
                                            = new AndCondition(AutomationIdProperty, ControlProperty);
                                        AutomationElement oButton
                                            = m_RootElement.FindFirst(TreeScope.Subtree, BothConditions);
                                        if (oButton != null)
                                        {
                                            InvokePattern ip1 = oButton.GetCurrentPattern(InvokePattern.Pattern) as InvokePattern;
                                            ip1.Invoke();
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                RevitMessageBox.Show(EPShared.LocalRM.GetString("CommandInvokeFailed"),
                                    EPShared.LocalRM.GetString("Warning"), MessageBoxIcon.Warning);
                            }
                        }
                        ++i;
                    }
                }
            }
        }

        /// <summary>Finds the main Revit element among the top level windows of a process.</summary> 
        /// <param name="pid">Process id.</param> 
        private System.Windows.Automation.AutomationElement FindElementByProcessId(int pid)
        {
            AutomationElement element_found = null;
            PropertyCondition[] pc = new PropertyCondition[2];
            pc[0] = new PropertyCondition(System.Windows.Automation.AutomationElement.ProcessIdProperty, pid);
            pc[1] = new PropertyCondition(System.Windows.Automation.AutomationElement.IsKeyboardFocusableProperty, true);
            AndCondition ac = new AndCondition(pc);

            // Only top-level windows of this process, direct children of the desktop, are
            // considered.
            AutomationElementCollection col = AutomationElement.RootElement.FindAll(TreeScope.Children, pc[0]);
            if( col.Count == 0 )
            {
                return null;
            }
            else if (col.Count == 1)
            {
                // With exactly one window, it is used without checking its name.
                return col[0];
            }
            else foreach (AutomationElement child in col)
            {
                // With several windows, the last one whose name contains "Revit" wins. If none
                // matches, the first window is used.
                if (child.Current.Name.Contains("Revit"))
                {
                    element_found = child;
                }
            }

            if (element_found == null)
            {
                element_found = col[0];
            }
            return element_found;
        }


        public void epl_UnloadHelper(bool _bIs64BitInstall)
        {
            // Unregistration only happens when registration was attempted, and it uses the same
            // bitness as registration.
            if (m_bPinnacleInstalled)
            {
                if (!_bIs64BitInstall)
                {
                    Externalx86.Pinnacle_UnregisterClient( m_PinnacleClientHandle );
                }
                else
                {
                    Externalx64.Pinnacle_UnregisterClient(m_PinnacleClientHandle);
                }
            }
            EPShared.epl_UnloadHelper(_bIs64BitInstall);
            // Restores PATH to the value saved before the install folder was appended.
            Environment.SetEnvironmentVariable("PATH", m_strPreviousPath);
        }

        /// <summary>
        /// The entry points must match the exports of the 32-bit client DLL, which use Unicode
        /// strings and the stdcall convention.
        /// </summary>
        private class Externalx86
        {
            [DllImport("PSAPICLIENTx86.DLL", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr Pinnacle_RegisterClient([MarshalAs(UnmanagedType.LPWStr)] string _strDisplay, [MarshalAs(UnmanagedType.LPWStr)] string _strClientCode, PinnacleCallBack _ExecutePinnacleCommand);
            [DllImport("PSAPICLIENTx86.DLL", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
            public static extern int Pinnacle_AddCommand(IntPtr _Handle, [MarshalAs(UnmanagedType.LPWStr)] string _strCmdName, int nCmdID);
            [DllImport("PSAPICLIENTx86.DLL", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
            public static extern void Pinnacle_UnregisterClient(IntPtr _Handle);
        }

        /// <summary>
        /// This is the 64-bit twin of Externalx86, with identical signatures.
        /// </summary>
        private class Externalx64
        {
            [DllImport("PSAPICLIENTx64.DLL", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr Pinnacle_RegisterClient([MarshalAs(UnmanagedType.LPWStr)] string _strDisplay, [MarshalAs(UnmanagedType.LPWStr)] string _strClientCode, PinnacleCallBack _ExecutePinnacleCommand);
            [DllImport("PSAPICLIENTx64.DLL", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
            public static extern int Pinnacle_AddCommand(IntPtr _Handle, [MarshalAs(UnmanagedType.LPWStr)] string _strCmdName, int nCmdID);
            [DllImport("PSAPICLIENTx64.DLL", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
            public static extern void Pinnacle_UnregisterClient(IntPtr _Handle);
        }
    }

    /// <summary>String table info.</summary>
    /// <remarks>
    /// This module maintains a string table from an XML file. It is based on a hashtable.
    /// </remarks>
    public class StringTableModule
    {
        //  private member
        private Hashtable m_HTStringTable = new Hashtable();

        /// <summary>Constructor that reads the language file of a product.</summary>
        /// <param name="_RevitProduct">Revit Product.</param>
        public StringTableModule(RevitProduct _RevitProduct)
        {
            ReadLanguageFile(_RevitProduct);
        }

        /// <summary>Reads a string entry from an XML element.</summary>
        /// <param name="_StringEntry">Input entry.</param>
        /// <param name="_XMLElement">Properties of this element.</param>
        protected void ReadStringEntry(ref StringTableInfo _StringEntry, XmlElementInfo _XMLElement)
        {
            _StringEntry.strID = _XMLElement.GetAttribute("id");
            _StringEntry.strValue = _XMLElement.GetAttribute("value");
        }

        /// <summary>Private function to read the XML file based on its specific language.</summary>
        /// <param name="_RevitProduct">Revit Product.</param>
        private void ReadLanguageFile(RevitProduct _RevitProduct)
        {
            StringTableInfo StringEntry = new StringTableInfo();
            string strLanguageDirPath = string.Empty;
            // The file name is built from the product prefix plus the three-letter Windows
            // language name. For example, with "deu" it becomes SITEDESIGNER_deu.xml. When that
            // file is missing, the English "enu" file is used.
            if (_RevitProduct == RevitProduct.IXNELIX)
            {
                ApplicationUtility.RegistryPaths.GetSupportPath(@"IXNELIX_" + ApplicationUtility.ThreeLetterWindowsLanguageName + @".xml", ref strLanguageDirPath);
                if (!File.Exists(strLanguageDirPath))
                {
                    ApplicationUtility.RegistryPaths.GetSupportPath(@"IXNELIX_enu.xml", ref strLanguageDirPath);
                }
            }
            else
            {
                ApplicationUtility.RegistryPaths.GetSupportPath(@"SITEDESIGNER_" + ApplicationUtility.ThreeLetterWindowsLanguageName + @".xml", ref strLanguageDirPath);
                if (!File.Exists(strLanguageDirPath))
                {
                    ApplicationUtility.RegistryPaths.GetSupportPath(@"SITEDESIGNER_enu.xml", ref strLanguageDirPath);
                }
            }
            XmlEngine XMLEngine = new XmlEngine();
            XMLEngine.Read(strLanguageDirPath);
            // Only the root element or one of its direct children can be named StringTable. Deeper
            // elements are not found.
            XmlElementInfo StringTableElement = XMLEngine.GetElement("StringTable");
            if (StringTableElement != null)
            {
                XmlElementInfo XMLEntryElement = null;
               
                //  clear hashtable
                m_HTStringTable.Clear();
                //  For performance, we assume that the file is
                //  not sorted, so we do insert.
                for (int i = 0; i < StringTableElement.ElementCount; i++)
                {
                    XMLEntryElement = StringTableElement.GetElement(i);
                    if (XMLEntryElement != null)
                    {
                        ReadStringEntry(ref StringEntry, XMLEntryElement);
                        // Entries without an id attribute, including XML comments kept as
                        // children, are skipped.
                        if (StringEntry.strID != null)
                        {
                            // The first occurrence of an ID is kept. Later duplicates only produce
                            // a message box.
                            if (m_HTStringTable.ContainsKey(StringEntry.strID)) // check if duplicate entry in hashtable 
                            {
                                System.Windows.Forms.MessageBox.Show("Duplicate String ID: " + StringEntry.strID + " in file: " + XMLEngine.FileName);
                            }
                            else if( StringEntry.Equals(string.Empty) )
                            {
                                System.Windows.Forms.MessageBox.Show("Empty value: " + StringEntry.strID + " in file: " + XMLEngine.FileName);
                            }
                            else
                            {
                                m_HTStringTable.Add(StringEntry.strID, StringEntry);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Returns a string by ID.</summary>
        /// <param name="_strID">ID text.</param>
        /// <returns>String value.</returns>
        public string GetString(string _strID)
        {
            string strValue = string.Empty;
            // Passing an empty language name means only the generic entry is looked up.
            return GetString(strValue, _strID);
        }

        /// <summary>Returns a string by ID.</summary>
        /// <param name="_strWindowsLanguageName">For the ID we would like to use.</param>
        /// <param name="_strID">ID text.</param>
        /// <returns>String value.</returns>
        public string GetString(string _strWindowsLanguageName, string _strID)
        {
            string strValue = string.Empty;
            //  A language specific entry takes precedence over the generic one.
            if ((_strWindowsLanguageName != string.Empty)
                && (m_HTStringTable.ContainsKey( _strWindowsLanguageName + "-" + _strID)))
            {
                StringTableInfo StringEntry = (StringTableInfo)m_HTStringTable[_strWindowsLanguageName + "-" + _strID];
                // The Hashtable lookup is case-sensitive. This extra case-insensitive compare only
                // confirms that the stored ID matches the requested key.
                if (String.Compare(StringEntry.strID, _strWindowsLanguageName + "-" + _strID, true) == 0)
                {
                    strValue = StringEntry.strValue;
                }
            }

            // Falls back to the plain ID when there is no language entry or its value is empty.
            if ((strValue == string.Empty) && (m_HTStringTable.ContainsKey(_strID)))
            {
                StringTableInfo StringEntry = (StringTableInfo)m_HTStringTable[_strID];
                if (String.Compare(StringEntry.strID, _strID, true) == 0)
                {
                    strValue = StringEntry.strValue;
                }
            }
            //  This is for debugging missing strings.
            if (strValue == string.Empty)
            {
                if (System.Diagnostics.Debugger.IsAttached)
                {
                    System.Diagnostics.Debugger.Break();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Missing string label:  " + _strID, "XML Error");
                }
            }
            return strValue;
        }

    }

    /// <summary>Provides paths based on the registry.</summary>
    public class RegistryPaths
    {
        //  Partial paths
        private const string m_strSupportPath = @"\Data\Support\";
        private string m_strProgramPath;
        private const string m_strHelpPath = @"\Data\Help\";
        private const string m_strLibraryPath = @"\Data\Library\";
        private const string m_strSamplePath = @"\Data\Samples\";

        //  constructor
        public RegistryPaths()
        {
        }

        //  gets the variables.
        public string SupportPath
        {
            get { return m_strSupportPath; }
        }

        public string ProgramPath
        {
            get { return m_strProgramPath; }
            set { m_strProgramPath = value; }
        }


        /// <summary>Gets the Support file for a specific user.</summary>
        /// <param name="_strFileName">File Name.</param>
        /// <param name="_strSupportPath">Support File Path.</param>
        /// <returns>Zero if no error is returned.</returns>
        public int GetSupportPath(string _strFileName, ref string _strSupportPath)
        {
            int nStatus = (int)RegistryPathsError.InvalidPath;
            // m_strSupportPath starts with a backslash, so ProgramPath is expected without a
            // trailing one. For example, "C:\App" gives "C:\App\Data\Support\file.xml".
            _strSupportPath = m_strProgramPath + m_strSupportPath;
            if (!_strSupportPath.EndsWith(@"\") && !_strSupportPath.EndsWith(@"/"))
            {
                _strSupportPath = _strSupportPath + @"\";
            }
            _strSupportPath = _strSupportPath + _strFileName;
            // The status is always None. No check is made that the path exists.
            nStatus = (int)RegistryPathsError.None;
            return nStatus;
        }

        /// <summary>Returns the program path for a specific user.</summary>
        /// <param name="_strFileName">File Name.</param>
        /// <param name="_strProgramPath">Program File Path.</param>
        /// <returns>Zero if no error is returned.</returns>
        public int GetProgramPath(string _strFileName, ref string _strProgramPath)
        {
            int nStatus = (int)RegistryPathsError.InvalidPath;
            // ProgramPath must be set before this call, because EndsWith is called on it directly.
            _strProgramPath = m_strProgramPath;
            if (!_strProgramPath.EndsWith(@"\") && !_strProgramPath.EndsWith(@"/"))
            {
                _strProgramPath = _strProgramPath + @"\";
            }
            _strProgramPath = _strProgramPath + _strFileName;
            nStatus = (int)RegistryPathsError.None;
            return nStatus;
        }

        /// <summary>Returns the help path for a specific user.</summary>
        /// <param name="_strFileName">File Name.</param>
        /// <param name="_strHelpPath">Help File Path.</param>
        /// <returns>Zero if no error is returned.</returns>
        public int GetHelpPath(string _strFileName, ref string _strHelpPath)
        {
            int nStatus = (int)RegistryPathsError.InvalidPath;
            _strHelpPath = m_strProgramPath + m_strHelpPath;
            if (!_strHelpPath.EndsWith(@"\") && !_strHelpPath.EndsWith(@"/"))
            {
                _strHelpPath = _strHelpPath + @"\";
            }
            _strHelpPath = _strHelpPath + _strFileName;
            nStatus = (int)RegistryPathsError.None;
            return nStatus;
        }

        /// <summary>Returns the library path for a specific user.</summary>
        /// <param name="_strFileName">File Name.</param>
        /// <param name="_strLibraryPath">Library File Path.</param>
        /// <returns>Zero if no error is returned.</returns>
        public int GetLibraryPath(string _strFileName, ref string _strLibraryPath)
        {
            int nStatus = (int)RegistryPathsError.InvalidPath;
            // A non-empty LibraryPath setting overrides the default folder under the program path.
            if ( ApplicationUtility.Settings.eplSetE_GetSetting(@"LibraryPath", ref _strLibraryPath) && _strLibraryPath != string.Empty)
            {
                if (!_strLibraryPath.EndsWith(@"\") && !_strLibraryPath.EndsWith(@"/"))
                {
                    _strLibraryPath = _strLibraryPath + @"\";
                }
                _strLibraryPath = _strLibraryPath + _strFileName;
                nStatus = (int)RegistryPathsError.None;
            }
            else
            {
                // The default library folder is ProgramPath + "\Data\Library\".
                _strLibraryPath = m_strProgramPath + m_strLibraryPath;
                if (!_strLibraryPath.EndsWith(@"\") && !_strLibraryPath.EndsWith(@"/"))
                {
                    _strLibraryPath = _strLibraryPath + @"\";
                }
                _strLibraryPath = _strLibraryPath + _strFileName;
                nStatus = (int)RegistryPathsError.None;
            }
            return nStatus;
        }

        /// <summary>Returns the sample path for a specific user.</summary>
        /// <param name="_strFileName">File Name.</param>
        /// <param name="_strSamplePath">Sample File Path.</param>
        /// <returns>Zero if no error is returned.</returns>
        public int GetSamplePath(string _strFileName, ref string _strSamplePath)
        {
            int nStatus = (int)RegistryPathsError.InvalidPath;
            // A non-empty SamplePath setting overrides the default folder under the program path.
            if (ApplicationUtility.Settings.eplSetE_GetSetting(@"SamplePath", ref _strSamplePath) && _strSamplePath != string.Empty)
            {
                if (!_strSamplePath.EndsWith(@"\") && !_strSamplePath.EndsWith(@"/"))
                {
                    _strSamplePath = _strSamplePath + @"\";
                }
                _strSamplePath = _strSamplePath + _strFileName;
                nStatus = (int)RegistryPathsError.None;
            }
            else
            {
                // The default sample folder is ProgramPath + "\Data\Samples\".
                _strSamplePath = m_strProgramPath + m_strSamplePath;
                if (!_strSamplePath.EndsWith(@"\") && !_strSamplePath.EndsWith(@"/"))
                {
                    _strSamplePath = _strSamplePath + @"\";
                }
                _strSamplePath = _strSamplePath + _strFileName;
                nStatus = (int)RegistryPathsError.None;
            }
            return nStatus;
        }
    }

    /// <summary>Represents an attribute, no children, just a leaf.</summary>
    public class XmlAttributeInfo
    {
        /// <summary>Private members.</summary>
        private string m_strName;
        private string m_strValue;

        /// <summary>Constructor overloading.</summary>
        /// <param name="_strName">Name of this attribute.</param>
        /// <param name="_strValue">Value of this attribute.</param>
        public XmlAttributeInfo(string _strName, string _strValue)
        {
            m_strName = _strName;
            m_strValue = _strValue;
        }

        /// <summary>Constructor overloading with no parameters.</summary>
        public XmlAttributeInfo()
        {
            // No implementation.
        }

        /// <summary>Get or Set name.</summary>
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>Get or Set value.</summary>
        public string Value
        {
            get { return m_strValue; }
            set { m_strValue = value; }
        }
    }

    /// <summary>Represents an element node. Can have a list of children.</summary>
    public class XmlElementInfo
    {

        /// <summary>Members</summary>
        private string m_strName;
        private bool m_bComment;
        private System.Collections.ArrayList m_Attributes;
        private System.Collections.ArrayList m_Children;

        //  Get or Set the Name of the element.
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        //  Get or Set a flag to indicate if
        //  this element is a comment.
        public bool IsComment
        {
            get { return m_bComment; }
            set { m_bComment = value; }
        }

        //  Get the arraylist of all attributes, but
        //  not the setter (planning on using separate functions).
        public System.Collections.ArrayList Attributes
        {
            get { return m_Attributes; }
        }

        //  Get the arraylist of all children.
        public System.Collections.ArrayList Children
        {
            get { return m_Children; }
        }

        //  Get the number of children.
        public int ElementCount
        {
            get
            {
                if (m_Children != null)
                {
                    return m_Children.Count;
                }
                return 0;
            }
        }

        //  Consturcotr overloading. 
        public XmlElementInfo(string _strName)
        {
            m_bComment = false;
            m_Attributes = null;
            m_Children = null;
            m_strName = _strName;
        }

        //  Empty constructor.
        public XmlElementInfo()
        {
            m_bComment = false;
            m_Attributes = null;
            m_Children = null;
        }

        /// <summary>Adds an attribute.</summary>
        /// <param name="_Attribute">XmlAttribute</param>
        public void AddAttribute(XmlAttributeInfo _Attribute)
        {
            // The lists are created lazily. Attributes and Children stay null until the first Add.
            if (m_Attributes == null)
            {
                m_Attributes = new System.Collections.ArrayList();
            }
            m_Attributes.Add(_Attribute);
        }

        /// <summary>Adds a child element.</summary>
        /// <param name="_Element">XmlElement</param>
        public void AddElement(XmlElementInfo _Element)
        {
            if (m_Children == null)
            {
                m_Children = new System.Collections.ArrayList();
            }
            m_Children.Add(_Element);
        }

        /// <summary>Gets a specific child.</summary>
        /// <param name="_nElement">Zero base index of the XmlElement.</param>
        /// <returns>An XmlElement</returns>
        public XmlElementInfo GetElement(int _nElement)
        {
            // With children present, an index outside 0..ElementCount-1 throws from the ArrayList.
            // With no children, null is returned.
            if (m_Children != null)
            {
                return ((XmlElementInfo)m_Children[_nElement]);
            }
            return null;
        }

        /// <summary>Gets a specific attribute string value.</summary>
        /// <param name="_strAttribute">Name of the attribute.</param>
        /// <returns>XmlAttribute</returns>
        public string GetAttribute(string _strAttribute)
        {
            XmlAttributeInfo Attribute = GetAttributeInfo(_strAttribute);
            if (Attribute != null)
            {
                return Attribute.Value;
            }
            // A missing attribute yields null, not an empty string.
            return null;
        }

        /// <summary>Gets a specific attribute.</summary>
        /// <param name="_strAttribute">Name of the attribute.</param>
        /// <returns>XmlAttribute</returns>
        private XmlAttributeInfo GetAttributeInfo(string _strAttribute)
        {
            if (m_Attributes != null)
            {
                for (int i = 0; i < m_Attributes.Count; i++)
                {
                    // Attribute names are compared case-insensitively, and the first match wins.
                    if (String.Compare(((XmlAttributeInfo)m_Attributes[i]).Name, _strAttribute, true) == 0)
                    {
                        return (XmlAttributeInfo)m_Attributes[i];
                    }
                }
            }
            return null;
        }
    }

    /// <summary>Wrapper for XmlTextReader.</summary>
    /// <remarks>
    /// This class is for simplification of reading xml documents assuming that
    /// the source document is not an alien.
    /// 
    /// In case a document does not have an element, the expectation is that it wont
    /// have an attribute. It works by semi-automation reading.
    /// </remarks>
    public class XmlEngine
    {

        //  memeber
        private string m_strXMLFile = "";
        //  xml reader handle
        private System.Xml.XmlTextReader m_XMLReader;
        //  our structure as root element
        private XmlElementInfo m_XMLData;

        /// <summary>Reads the XML.</summary>
        /// <param name="_strXMLFile">Name of the file to read.</param>
        public void Read(string _strXMLFile)
        {
            m_strXMLFile = _strXMLFile;
            // Let's handle exceptions for invalid XML format or non-existent file
            try
            {
                m_XMLReader = new System.Xml.XmlTextReader(m_strXMLFile);
                // A null resolver stops the reader from fetching external DTDs or entities.
                m_XMLReader.XmlResolver = null;
                // The root holder is created before reading starts. A missing or malformed file
                // leaves it with whatever was read so far, or unnamed, and the exception is
                // swallowed.
                m_XMLData = new XmlElementInfo();
                while (m_XMLReader.Read())
                {
                    if (m_XMLReader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        // Load up m_XMLData recursively.
                        ReadElement(ref m_XMLData);
                    }
                }
                // Close the XmlTextReader
                m_XMLReader.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Recursive function to react to node of type element.</summary>
        /// <param name="_ElementInfo">Details of the element.</param>
        private void ReadElement(ref XmlElementInfo _ElementInfo)
        {
            _ElementInfo.Name = m_XMLReader.Name;
            // Get attributes
            if (m_XMLReader.HasAttributes)
            {
                for (int nAttributeCount = 0; nAttributeCount < m_XMLReader.AttributeCount; nAttributeCount++)
                {
                    m_XMLReader.MoveToAttribute(nAttributeCount);
                    XmlAttributeInfo Attribute = new XmlAttributeInfo(m_XMLReader.Name, m_XMLReader.Value);
                    if (Attribute != null)
                    {
                        _ElementInfo.AddAttribute(Attribute);
                    }
                }
                m_XMLReader.MoveToElement(); //move back to element
            }

            // XmlTextReader.IsEmptyElement Property - to determine if an Element does not have an end tag
            if (!m_XMLReader.IsEmptyElement)
            {
                // This loop consumes nodes up to this element's own end tag. Nested end tags are
                // consumed by the recursive calls, so the break only fires at this level.
                while (m_XMLReader.Read())
                {
                    // Stop at the end tag of this element.
                    if (m_XMLReader.NodeType == System.Xml.XmlNodeType.EndElement) break;
                    // Text, CDATA and whitespace nodes are ignored. Only elements and comments are
                    // kept.
                    if (m_XMLReader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        XmlElementInfo ChildElement = new XmlElementInfo();
                        ReadElement(ref ChildElement);
                        _ElementInfo.AddElement(ChildElement);
                    }
                    else if (m_XMLReader.NodeType == System.Xml.XmlNodeType.Comment)
                    {
                        // Keep the comment as a child element.
                        XmlElementInfo ChildComment = new XmlElementInfo();
                        ReadComment(ref ChildComment);
                        _ElementInfo.AddElement(ChildComment);
                    }
                }
            }
        }

        private void ReadComment(ref XmlElementInfo _CommentInfo)
        {
            _CommentInfo.IsComment = true;
            // The comment text is stored in Name, so a comment whose text equals a searched name
            // would match GetElement.
            _CommentInfo.Name = m_XMLReader.Value;
        }

        /// <summary>Gets an element in this structure by name.</summary>
        /// <param name="_strElement">Name of the element.</param>
        /// <returns>XmlElementInfo</returns>
        public XmlElementInfo GetElement(string _strElement)
        {
            return GetElement(m_XMLData, _strElement);
        }

        /// <summary>Searches an element and its direct children for an element.</summary>
        /// <param name="_ElementInfo">Element to check.</param>
        /// <param name="_strElement">Name of the target element.</param>
        /// <returns>XmlElementInfo</returns>
        public XmlElementInfo GetElement(XmlElementInfo _ElementInfo, string _strElement)
        {
            if (_ElementInfo != null)
            {
                // Names are matched case-insensitively.
                if (String.Compare(_ElementInfo.Name, _strElement, true) == 0)
                {
                    //  Root element is named strElement, return it.
                    return _ElementInfo;
                }
                // The search is one level deep and does not recurse into grandchildren.
                for (int nChildNumber = 0; nChildNumber < _ElementInfo.ElementCount; nChildNumber++)
                {
                    // Root is not the child, but it might have children.
                    if (String.Compare(((XmlElementInfo)_ElementInfo.Children[nChildNumber]).Name, _strElement, true) == 0)
                    {
                        return (XmlElementInfo)_ElementInfo.Children[nChildNumber];
                    }
                }
            }
            return null;
        }


        //  Accessor to filename.
        public string FileName
        {
            get { return m_strXMLFile; }
        }
    }
}
