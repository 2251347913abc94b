/*
 * Runs the add-in's start and a chain of its commands through a test host, checking what each
 * leaves behind. Start captures what the host prints while it loads the manifest, so a test can
 * read where the start stopped. The first test saves, re-saves and closes project and family
 * documents, then reads the project INI sections the add-in's handlers wrote, keyed by each
 * document's path. The second test runs commands by name in order: import a surface, set it as
 * base, locate a street, then report. Each later command relies on the document state the earlier
 * ones left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DraviLix;
using RevitHost;
using SITES.Utilities;
using Xunit;
using Settings = DraviLix.Settings;
using View = Autodesk.Revit.DB.View;

namespace SITES.Tests
{
    /// <summary>
    /// The add-in's start in the host's stand-in, as start.sh runs it: OnStartup up to the ribbon,
    /// its handlers on the host's events, and the README's chain of commands run by name.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// The test assembly's folder, against which the manifest and the Data library are
        /// resolved.
        /// </summary>
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(ExternalApplication).Assembly.Location);
        private readonly Host m_Host = new Host();

        /// <summary>Starts the add-in as the host does; returns what the host printed.</summary>
        private string Start()
        {
            StringWriter console = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(console);
            // Output is restored in the finally, so nothing printed after the start is captured,
            // even when the host's Start throws.
            try { m_Host.Start(Path.Combine(s_Folder, "SITES.addin")); }
            finally { Console.SetOut(stdout); }
            return console.ToString();
        }

        /// <summary>
        /// Reads the INI section named by a document path; the tests take an empty list to mean
        /// nothing was written for that path.
        /// </summary>
        private static List<KeyValuePair<string, string>> Section(string name) =>
            Settings.eplSetE_GetSectionValuesAsList(name, ApplicationUtility.Settings.ProjectIniFileName);

        [Fact]
        public void StartRunsUpToTheRibbonAndItsHandlersKeepTheProjectSettingsOnSaveAsAndClose()
        {
            string printed = Start();
            // The ribbon's images need WPF: the start stops there, after the settings and the events.
            Assert.Contains("Failed to initialize the add-in application SITES.ExternalApplication", printed);
            // The printed failure names the missing WPF assembly and the method where the start
            // stopped.
            Assert.Contains("PresentationCore", printed);
            Assert.Contains("CreateSitesRibbon", printed);
            // The version check ran before the failure, so it still holds.
            Assert.True(ApplicationUtility.IsRevitVersionValid);

            // A folder unique to each run keeps saved files and INI sections apart between runs;
            // the finally deletes both.
            string folder = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
            string a = Path.Combine(folder, "a.rvt"), b = Path.Combine(folder, "b.rvt");
            // Names the same file as b through a different spelling, so the same-file case is
            // tested apart from plain string equality.
            string sameAsB = Path.Combine(folder, "sub", "..", "b.rvt");
            Directory.CreateDirectory(folder);
            try
            {
                Document doc = m_Host.OpenNewProject();
                m_Host.SaveAs(doc, a);
                // An integer setting stored as StartTest is read back under the key StartTestI
                // with the value "7"; the closing time at 186 likewise sits under DateTimeS.
                ApplicationUtility.Settings.eplSetE_SetSetting(a, "StartTest", 7);
                // Save As to another path carries the project's settings over; to the same file, nothing.
                m_Host.SaveAs(doc, b);
                Assert.Contains(new KeyValuePair<string, string>("StartTestI", "7"), Section(b));
                m_Host.SaveAs(doc, sameAsB);
                Assert.Empty(Section(sameAsB));
                // Closing writes the project's INI information: the time it was closed.
                DateTime closed = DateTime.Now.AddSeconds(-1);
                m_Host.Close(doc);
                // Single throws if the key is missing or appears twice; the second of slack set
                // before Close allows for the time written there.
                Assert.True(DateTime.Parse(Section(doc.PathName).Single(kv => kv.Key == "DateTimeS").Value) >= closed);

                // A family document is not tracked: neither Save As nor closing touches its settings.
                Document family = m_Host.Application.NewFamilyDocument(Path.Combine(s_Folder, "Data", "Library", "Sample Street.rft"));
                // Raising the opened event lets the add-in's handler see the new family document
                // as it would an opened file.
                m_Host.ControlledApplication.RaiseDocumentOpened(family);
                m_Host.SaveAs(family, Path.Combine(folder, "c.rfa"));
                // The setting is written under c.rfa, so the next Save As would carry it to d.rfa
                // if family documents were tracked.
                ApplicationUtility.Settings.eplSetE_SetSetting(family.PathName, "StartTest", 7);
                m_Host.SaveAs(family, Path.Combine(folder, "d.rfa"));
                m_Host.Close(family);
                Assert.Empty(Section(family.PathName));

                // Application closing unloads the helper and returns the licence.
                m_Host.Exit();
            }
            finally
            {
                // Removes the sections this test may have written; d.rfa is asserted empty above.
                foreach (string section in new[] { a, b, sameAsB, Path.Combine(folder, "c.rfa") })
                    Settings.eplSetE_DeleteSection(section, ApplicationUtility.Settings.ProjectIniFileName);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Runs the command by its name as start.sh does, the dialogs driven, the host's prompts answered.</summary>
        private void Run(string command, FormDriver driver, params string[] answers)
        {
            // Prompts left over from an earlier run are cleared so each command sees only its own
            // answers.
            HostPrompts.Clear();
            HostPrompts.Enqueue(answers);
            // The driver wraps the run so that dialogs the command opens are handled by the
            // registered On callbacks.
            Assert.Equal(Result.Succeeded, driver.Run(() => m_Host.Run(command)));
            // Every queued answer must be used, so a command that asks for fewer points than
            // expected fails.
            Assert.Equal(0, HostPrompts.Count);
        }

        [Fact]
        public void ChainImportsASurfaceSetsTheBaseLocatesAStreetAndReportsIt()
        {
            Start();
            Document doc = m_Host.OpenNewProject();
            View site = doc.ActiveView;

            // Handlers are listed in the order the test expects the import to open its dialogs,
            // including the repeated type list and surface information dialogs.
            Run("ImportLandXMLCommand", new FormDriver()
                .On<ImportLandXMLManager>(f =>
                {
                    FormDriver.Set(f, "m_FileNameTextBox", Path.Combine(s_Folder, "Data", "Terrain.xml"));
                    // The combo box is set by index, hence the enum cast.
                    FormDriver.Set(f, "m_PositioningComboBox", (int)LandXMLImportOptions.AutoCenterToCenter);
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<LandXMLTypeList>(f =>
                {
                    // Selects every type in the file before confirming.
                    foreach (ListViewItem item in FormDriver.Find<ListView>(f, "m_LandXMLTypeListView").Items)
                        item.Selected = true;
                    FormDriver.Click(f, "m_ButtonOk");
                })
                .On<SurfaceInformation>(f => FormDriver.Click(f, "m_ButtonOk"))
                .On<SurfaceInformation>(f => FormDriver.Click(f, "m_ButtonOk"))
                .On<LandXMLTypeList>(f => FormDriver.Click(f, "m_ButtonOk")));
            Run("SetBaseToposurfaceCommand", new FormDriver().On<SetBaseToposurfaceForm>(f =>
            {
                // The first listed surface becomes the base.
                FormDriver.Find<ListView>(f, "m_ToposurfaceListView").Items[0].Selected = true;
                FormDriver.Click(f, "m_OKButton");
            }));
            // The street family must be in the document before LocateStreetCommand can place it.
            using (var t = new Transaction(doc, "Load"))
            {
                t.Start();
                Family street;
                Assert.True(doc.LoadFamily(Path.Combine(s_Folder, "Data", "Library", "Site", "Street.rfa"), out street));
                t.Commit();
            }
            // The surfaces' centre is at the project's: the street runs 80' along y = -50 on them.
            Run("LocateStreetCommand", new FormDriver()
                .On<LocateSiteComponentForm>(f =>
                {
                    FormDriver.Set(f, "m_DrawHostLineRadioButton", true);
                    FormDriver.Set(f, "m_ChainRadioButton", true);
                    FormDriver.Set(f, "m_RelativeElevationRadioButton", true);
                    FormDriver.Set(f, "m_RelativeElevationTextBox", "0");
                    FormDriver.Click(f, "m_InsertButton");
                })
                .On<LocateSiteComponentForm>(f => FormDriver.Click(f, "m_CloseButton")),
                "-40 -50 0", "40 -50 0", "");
            Dictionary<string, string> values = null;
            Run("SitesReportCommand", new FormDriver().On<SiteComponentReport>(f =>
            {
                TreeView tree = FormDriver.Find<TreeView>(f, "m_ReportTreeView");
                // Single fails if no node, or more than one node, is named Street - 1.
                tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Street - 1");
                // Maps each row's label to its second column.
                values = FormDriver.Find<ListView>(f, "m_ReportListView").Items.Cast<ListViewItem>().ToDictionary(i => i.Text, i => i.SubItems[1].Text);
                FormDriver.Click(f, "m_CloseButton");
            }));
            Assert.Equal("80' - 0\"", values[EPShared.LocalRM.GetString("LengthString")]);

            // A view activated for the first time hides the site components; later activations leave
            // the user's changes alone.
            FamilyInstance placement = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Single(fi => fi.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter)?.AsString() == "Street - 1");
            View3D view;
            using (var t = new Transaction(doc, "View"))
            {
                t.Start();
                // The isometric view borrows the type of the first existing 3D view.
                view = View3D.CreateIsometric(doc, new FilteredElementCollector(doc).OfClass(typeof(View3D)).First().GetTypeId());
                t.Commit();
            }
            m_Host.Activate(view);
            Assert.True(placement.IsHidden(view));
            using (var t = new Transaction(doc, "Unhide"))
            {
                t.Start();
                view.UnhideElements(new List<ElementId> { placement.Id });
                t.Commit();
            }
            m_Host.Activate(site);
            // Activating the site view first makes this a second activation of the 3D view, which
            // must keep the unhide.
            m_Host.Activate(view);
            Assert.False(placement.IsHidden(view));
        }
    }
}
