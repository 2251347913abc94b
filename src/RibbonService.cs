/*
 * Adds tabs and panels directly to Revit's underlying Autodesk.Windows ribbon, and saves and
 * restores per-tab visibility. A static constructor caches the ribbon control once, and CreateTab
 * returns null when it is unavailable. CreatePanel builds an Autodesk.Windows panel and wraps it
 * through reflection in a Revit API RibbonPanel via UIPanel. It attaches the panel to the tab only
 * when wrapping succeeds. A snapshot from GetRibbonVisibiltyStates can be fed back into
 * SetRibbonVisibiltyStates, which consumes the list it is given.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Windows;
using Autodesk.Revit.UI;

namespace DraviLix
{
    public static class RibbonService
    {

        // Ribbon Control(for read only)
        private static readonly Autodesk.Windows.RibbonControl m_RibbonControl;


        #region constructors

        /// <summary>
        /// Runs once before the class is first used. If reading the ribbon control throws a
        /// TypeInitializationException, the field stays null, which CreateTab checks.
        /// </summary>
        static RibbonService()
        {
            try
            {
                m_RibbonControl = UIFramework.RevitRibbonControl.RibbonControl;
            }
            catch (TypeInitializationException)
            {
                m_RibbonControl = null;
            }
        }

        #endregion

        #region --Public Methods--
        /// <summary>
        /// Creates a new ribbon tab at specified ribbon index in Autodesk Ribbon control (CoreTools use only for Title too)
        /// </summary>
        /// <param name="_strTitle"></param>
        /// <param name="_bIsVisible"></param>
        /// <param name="_nIxnelixRibbonIndex">-1 will append to the end, >=0 will insert at this index</param>
        /// <returns></returns>
        public static RibbonTab CreateTab(string _strID, string _strTitle, bool _bIsVisible, int _nIxnelixRibbonIndex)
        {
            if (m_RibbonControl == null)
            {
                return null;
            }
            RibbonTab revitTab = new RibbonTab { Id = _strID, Title = _strTitle, IsVisible = _bIsVisible };

            // With -1, the new tab goes right after the tab whose Id matches the localized add-ins
            // tab id, compared ignoring case; if that tab is at index 3, the new one goes to 4. If
            // no tab matches, the index stays -1, so nothing is inserted and the returned tab is
            // not on the ribbon.
            if (_nIxnelixRibbonIndex == -1)
            {
                int i = 0;
                RibbonTab curTab = null;
                for (i = 0; i < m_RibbonControl.Tabs.Count; i++)
                {
                    curTab = m_RibbonControl.Tabs[i];
                    if (string.Compare(curTab.Id, EPShared.LocalRM.GetString("AddInsRibbonTabIDValue"), true) == 0)
                    {
                        _nIxnelixRibbonIndex = i + 1;
                        break;
                    }
                }
            }

            if (_nIxnelixRibbonIndex >= 0)
            {
                m_RibbonControl.Tabs.Insert(_nIxnelixRibbonIndex, revitTab);
            }

            return revitTab;
        }

        /// <summary>
        /// Creates a new ribbon panel to specified Ribbon tab (CoreTools use only)
        /// </summary>
        /// <param name="_RibbonTab"></param>
        /// <param name="strPanelTitle"></param>
        /// <returns></returns>
        public static Autodesk.Revit.UI.RibbonPanel CreatePanel(RibbonTab _RibbonTab, string _strPanelTitle)
        {
            // The argument checks are inside the try, so a null tab or an empty title reaches the
            // caller wrapped in the generic "Error creating panel" exception, with the original as
            // its inner exception.
            try
            {
                // check input
                if (_RibbonTab == null)
                    throw new ArgumentNullException("ribbontab", "RibbonTab cannot be null");

                if (String.IsNullOrEmpty(_strPanelTitle))
                    throw new ArgumentException("Panel title cannot be empty");

                // create panel
                var panelSrc = new RibbonPanelSource();
                var panel = new Autodesk.Windows.RibbonPanel() { Source = panelSrc };
                // The tab's Title, not its Id, is passed as the parent id. When wrapping yields
                // null, the panel is never added to the tab and null is returned.
                var uiPanel = UIPanel(panel, _RibbonTab.Title);
                if (uiPanel != null)
                {
                    // set properties
                    panel.Source.Name = _strPanelTitle;
                    panel.Source.Title = _strPanelTitle;
                    // Panel ids come from the title: "Tools" gives "CustomCtrl_Tools", so two
                    // panels with the same title get the same id.
                    panel.Source.Id = "CustomCtrl_" + _strPanelTitle;

                    _RibbonTab.Panels.Add(panel);
                }
                return uiPanel;
            }
            catch (Exception ex)
            {

                throw new Exception("Error creating panel :", ex);
            }
        }

        /// <summary>
        /// Wraps a panel created by API (Autodesk Ribbon Panel) with a UIPanel (Revit API Ribbon Panel) so that we can get access to "AddItems" method
        /// </summary>
        /// <param name="_Panel"></param>
        /// <returns></returns>
        private static Autodesk.Revit.UI.RibbonPanel UIPanel(Autodesk.Windows.RibbonPanel _Panel, string _strParentID)
        {
            try
            {
                Autodesk.Revit.UI.RibbonPanel uiPanel = null;
                Type revitPanelType = typeof(Autodesk.Revit.UI.RibbonPanel);
                // Only the first non-public instance constructor is tried. With two parameters it
                // gets the panel and the parent id, with one it gets the panel alone, and any
                // other count leaves the result null.
                ConstructorInfo[] ctors = revitPanelType.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance);
                if ((ctors != null) && (ctors.Length > 0))
                {
                    ConstructorInfo ctor = ctors[0];
                    if (ctor != null)
                    {
                        if (ctor.GetParameters().Length == 2)
                        {
                            uiPanel = ctor.Invoke(new object[] { _Panel, _strParentID }) as Autodesk.Revit.UI.RibbonPanel;
                        }
                        else if (ctor.GetParameters().Length == 1)
                        {
                            uiPanel = ctor.Invoke(new object[] { _Panel }) as Autodesk.Revit.UI.RibbonPanel;
                        }
                    }
                }
                else
                {
                    ConstructorInfo ctor = revitPanelType.GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(Autodesk.Windows.RibbonPanel) }, null);
                    if (ctor != null)
                    {
                        uiPanel = ctor.Invoke(new object[] { _Panel }) as Autodesk.Revit.UI.RibbonPanel;
                    }
                }
                return uiPanel;
            }
            catch (Exception ex)
            {
                throw new Exception("Error creating Revit ribbon panel :", ex);
            }
        }

        #endregion

        #region PublicStaticMethods

        /// <summary>
        /// Gets visibility states of all Ribbon pabels
        /// </summary>
        public static List<KeyValuePair<string, bool>> GetRibbonVisibiltyStates()
        {
            var states = new List<KeyValuePair<string, bool>>();
            // Records each tab's Id and IsVisible in ribbon order.
            for (int i = 0; i < m_RibbonControl.Tabs.Count; i++)
            {
                states.Add(new KeyValuePair<string, bool>(m_RibbonControl.Tabs[i].Id, m_RibbonControl.Tabs[i].IsVisible));
            }
            return states;
        }

        /// <summary>
        /// Set given Ribbon panels to given visibility states
        /// </summary>
        public static void SetRibbonVisibiltyStates(List<KeyValuePair<string, bool>> _RibbonList)
        {
            if (_RibbonList == null)
                return;

            int i = 0;
            // Each tab takes the visibility of the first list entry whose key matches its Id,
            // ignoring case. That entry is then removed from the caller's list, so it applies to
            // at most one tab, and tabs with no entry keep their state. For tabs A, B, C and
            // entries (A, true), (B, false): A is shown, B is hidden, C is unchanged, and the list
            // ends empty.
            for (i = 0; i < m_RibbonControl.Tabs.Count; i++)
            {
                for (int j = 0; j < _RibbonList.Count; j++)
                {
                    if (string.Compare(m_RibbonControl.Tabs[i].Id, _RibbonList[j].Key, true) == 0)
                    {
                        m_RibbonControl.Tabs[i].IsVisible = _RibbonList[j].Value;
                        //remove from list
                        _RibbonList.RemoveAt(j);
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
