/*
 * Runs the add-in's commands end to end through a Host object. Each test instance starts the host
 * from the add-in manifest, points the settings at a key of its own and opens a new project. Run
 * then queues the answers to the host's prompts, lets a FormDriver work the dialogs, captures what
 * the host prints and checks the command succeeded. PlaceStreet builds a sloped base surface and a
 * placed street for the report and annotation tests. Dispose removes the folder that holds the
 * project settings file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using DraviLix;
using RevitHost;
using SITES.Utilities;
using Xunit;

namespace SITES.Tests
{
    /// <summary>
    /// Settings, the site component report, Annotate, About and the licence commands, each run
    /// from its command in the host's stand-in, on settings of their own.
    /// </summary>
    public class SettingsReportTests : IDisposable
    {
        /// <summary>
        /// This is the folder of the add-in assembly; the manifest and the Street family are read
        /// from beside it.
        /// </summary>
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(SettingsForm).Assembly.Location);
        /// <summary>
        /// A single window serves every test, and only its handle is used, passed to Initialize.
        /// </summary>
        private static readonly System.Windows.Forms.Form s_MainWindow = new System.Windows.Forms.Form();
        private readonly Host m_Host = new Host();
        /// <summary>
        /// Each test instance gets a new GUID, so values one test saves are never read by another.
        /// </summary>
        private readonly string m_SettingsKey = @"Software\Sites Tests\settings-" + Guid.NewGuid().ToString("N");

        public SettingsReportTests()
        {
            m_Host.Start(Path.Combine(s_Folder, "SITES.addin"));
            // Initialize needs the host's ControlledApplication, so it comes after Start; the
            // project is opened last, once the settings are in place.
            ApplicationUtility.Initialize(m_Host.ControlledApplication, m_SettingsKey, "SitesRevit.ini", "Site Designer for Revit.chm", s_MainWindow.Handle, RevitProduct.SITES);
            m_Host.OpenNewProject();
        }

        public void Dispose()
        {
            // Deletes the folder holding the project ini file, with everything in it.
            Directory.Delete(Path.GetDirectoryName(ApplicationUtility.Settings.ProjectIniFileName), true);
        }

        private Document Doc => m_Host.UIApplication.ActiveUIDocument.Document;

        /// <summary>Runs the command with the dialog steps; returns what the host printed.</summary>
        private string Run(IExternalCommand command, FormDriver driver, params string[] answers)
        {
            // The host prints its dialogs to the console, so output is captured here. The original
            // writer is put back in finally, even when an assertion inside the run fails.
            StringWriter console = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(console);
            // Answers left over from an earlier run are dropped before this command's answers are
            // queued.
            HostPrompts.Clear();
            HostPrompts.Enqueue(answers);
            try
            {
                string message;
                // The command must return Succeeded; message only satisfies the out parameter and
                // is not checked.
                Assert.Equal(Result.Succeeded, driver.Run(() => m_Host.Run(command, out message)));
            }
            finally
            {
                Console.SetOut(stdout);
            }
            // Every queued answer must have been used, so a test that queues one answer too many
            // fails here.
            Assert.Equal(0, HostPrompts.Count);
            return console.ToString();
        }

        /// <summary>
        /// A base surface rising 1 in 20 to the east, and a street placed along y = 100 from x = 50
        /// to 150 by the Locate job; returns the street's host line.
        /// </summary>
        private Element PlaceStreet()
        {
            // This builds an 11 by 11 grid of points, 20 apart from 0 to 200, with z = x / 20. At
            // x = 50 the height is 2.5, and at x = 150 it is 7.5.
            var points = new List<XYZ>();
            for (int x = 0; x <= 200; x += 20)
                for (int y = 0; y <= 200; y += 20)
                    points.Add(new XYZ(x, y, x / 20.0));
            using (var t = new Transaction(Doc, "Base surface"))
            {
                t.Start();
                TopographySurface.Create(Doc, points);
                Family family;
                // The Street family is loaded in the same transaction as the surface, before the
                // Locate job places a street.
                Assert.True(Doc.LoadFamily(Path.Combine(s_Folder, "Data", "Library", "Site", "Street.rfa"), out family));
                t.Commit();
            }
            // The first row of the list is chosen as the base surface; it is the only surface in
            // the project.
            new FormDriver()
                .On<SetBaseToposurfaceForm>(form =>
                {
                    FormDriver.Find<ListView>(form, "m_ToposurfaceListView").Items[0].Selected = true;
                    FormDriver.Click(form, "m_OKButton");
                })
                .Run(() => new SetBaseToposurface(Doc).Run());

            TopographySurfaceContainer baseSurface = null, proposedSurface = null;
            FamilyInstance basePlacement = null, proposedPlacement = null;
            // The four refs start null and are filled with the base surface, the proposed surface
            // and their placements, which the creation job needs.
            TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(Doc, ref baseSurface, ref basePlacement, ref proposedSurface, ref proposedPlacement);
            HostPrompts.Clear();
            // The first two answers pick the host line's ends at (50, 100) and (150, 100); the
            // third answer is empty.
            HostPrompts.Enqueue("50 100 0", "150 100 0", "");
            // The Locate form is set to draw a host line at relative elevation 0 and insert. A
            // BaseDialog that opens afterwards is cancelled.
            new FormDriver()
                .On<LocateSiteComponentForm>(form =>
                {
                    FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
                    FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
                    FormDriver.Set(form, "m_RelativeElevationTextBox", "0");
                    FormDriver.Click(form, "m_InsertButton");
                })
                .On<BaseDialog>(form => FormDriver.Click(form, DialogResult.Cancel))
                .Run(() => new SiteComponentCreation(Doc, baseSurface, basePlacement, proposedSurface, proposedPlacement, IxnelixID.Street).Run());

            // The street is found by its site component name. Its UniqueID parameter holds the
            // unique id of the host line, which GetElement resolves.
            FamilyInstance marker = new FilteredElementCollector(Doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Single(fi => fi.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter)?.AsString() == "Street - 1");
            return Doc.GetElement(marker.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString());
        }

        private static ListViewItem Row(Control form, string name)
        {
            // Searches the QuantumListView on every tab page; Single throws if no row, or more
            // than one row, has that name.
            return FormDriver.Find<TabControl>(form, "m_SettingsTabControl").TabPages.Cast<TabPage>()
                .SelectMany(page => page.Controls.OfType<QuantumListView>()).SelectMany(list => list.Items.Cast<ListViewItem>())
                .Single(item => item.Name == name);
        }

        [Fact]
        public void SettingsWritesChangedValuesWhereTheirReadersReadThem()
        {
            // The colour text is the localized RGB word followed by red 12, green 34 and blue 56.
            string color = EPShared.LocalRM.GetString("RGBString") + " 12-34-56";
            Run(new SitesSettingsCommand(), new FormDriver().On<SettingsForm>(form =>
            {
                Assert.Equal(EPShared.LocalRM.GetString("SettingRibbonButton"), form.Text);
                Assert.Equal(EPShared.LocalRM.GetString("TopographySurfaceArcPointInterval"), Row(form, "TopographySurfaceArcPointInterval").Text);
                Assert.Equal("1' - 0\"", Row(form, "TopographySurfaceArcPointInterval").SubItems[1].Text);
                Assert.Equal(EPShared.LocalRM.GetString("NoString"), Row(form, "MassCreationOnlyMode").SubItems[1].Text);
                // 2' - 6" is 2.5 feet, the value read back after the form closes.
                Row(form, "TopographySurfaceArcPointInterval").SubItems[1].Text = "2' - 6\"";
                Row(form, "SoftTerrainLineSubCategoryColor").SubItems[1].Text = color;
                Row(form, "SoftTerrainLineSubCategoryLineWeight").SubItems[1].Text = "17";
                FormDriver.Click(form, "m_OKButton");
                // A line weight of 17 is refused: OK leaves DialogResult at None and the form
                // stays open, so the weight is changed to 3 and OK is pressed again.
                Assert.Equal(DialogResult.None, form.DialogResult);
                Row(form, "SoftTerrainLineSubCategoryLineWeight").SubItems[1].Text = "3";
                FormDriver.Click(form, "m_OKButton");
            }));

            // The arc point interval as the Locate job reads it, and the soft terrain lines made
            // with the colour and weight chosen.
            double interval = 0;
            // The value is read through the same settings object the jobs use; 2.5 must match to
            // six decimals.
            Assert.True(ApplicationUtility.Settings.eplSetE_GetSetting("TopographySurfaceArcPointInterval", ref interval));
            Assert.Equal(2.5, interval, 6);
            // The transaction is rolled back, so fetching the subcategory leaves the document as
            // it was.
            using (var t = new Transaction(Doc, "Lines"))
            {
                t.Start();
                Category lines = RevitUtility.GetSiteComponentLineSubCategory(Doc, IxnelixID.SoftTerrain);
                Assert.Equal(new byte[] { 12, 34, 56 }, new[] { lines.LineColor.Red, lines.LineColor.Green, lines.LineColor.Blue });
                Assert.Equal(3, lines.GetLineWeight(GraphicsStyleType.Projection));
                t.RollBack();
            }
        }

        [Fact]
        public void SettingsKeepsALengthUnderACommaCulture()
        {
            // A user whose culture writes a comma as the decimal separator: the interval is
            // stored as "2,5" and shows again as 2' - 6" on the next run.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // German formatting writes decimals with a comma. The previous culture is restored in
            // finally, so later tests on this thread are not affected.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Run(new SitesSettingsCommand(), new FormDriver().On<SettingsForm>(form =>
                {
                    Row(form, "TopographySurfaceArcPointInterval").SubItems[1].Text = "2' - 6\"";
                    FormDriver.Click(form, "m_OKButton");
                }));
                // A second run builds the form anew, so the value shown comes from the stored
                // setting; Cancel leaves that setting alone.
                Run(new SitesSettingsCommand(), new FormDriver().On<SettingsForm>(form =>
                {
                    Assert.Equal("2' - 6\"", Row(form, "TopographySurfaceArcPointInterval").SubItems[1].Text);
                    FormDriver.Click(form, "m_CancelButton");
                }));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ReportListsPlacedComponentsWithLengthAndVolumes()
        {
            // With nothing placed, the command only prints the message, and the empty driver
            // handles no dialog.
            string printed = Run(new SitesReportCommand(), new FormDriver());
            Assert.Contains(EPShared.LocalRM.GetString("NoSiteComponentsInProjectMessage"), printed);

            PlaceStreet();
            Dictionary<string, string> values = null;
            Run(new SitesReportCommand(), new FormDriver().On<SiteComponentReport>(form =>
            {
                TreeView tree = FormDriver.Find<TreeView>(form, "m_ReportTreeView");
                TreeNode street = tree.Nodes.Cast<TreeNode>().Single();
                Assert.Equal(EPShared.LocalRM.GetString("StreetString"), street.Text);
                // The instance named Street - 1 sits two nested levels below the single Street
                // node.
                tree.SelectedNode = street.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Street - 1");
                // Maps each row's label to its value text; a repeated label would make
                // ToDictionary throw.
                values = FormDriver.Find<ListView>(form, "m_ReportListView").Items.Cast<ListViewItem>()
                    .ToDictionary(item => item.Text, item => item.SubItems[1].Text);
                FormDriver.Click(form, "m_CloseButton");
            }));
            // The host line runs from x = 50 to x = 150, so its length is 100 feet.
            Assert.Equal("100' - 0\"", values[EPShared.LocalRM.GetString("LengthString")]);
            // The 24' street's base and sub-base are 6" deep each: 1200 cubic feet along 100'.
            foreach (string key in new[] { "MassBaseVolume", "MassSubBaseVolume" })
            {
                double volume = 0;
                Assert.True(RevitGeometry.Units_ConvertStringToDouble(values[EPShared.LocalRM.GetString(key)], Doc.GetUnits(), UnitType.UT_Volume, ref volume));
                // The accepted range is 1200 plus or minus 3 percent.
                Assert.InRange(volume, 1164, 1236);
            }
            // Gross volume and gross surface area must have been computed rather than shown as the
            // not-available text.
            foreach (string key in new[] { "MassGrossVolumeParameter", "MassGrossSurfaceAreaParameter" })
                Assert.NotEqual(EPShared.LocalRM.GetString("NotAvailableString"), values[EPShared.LocalRM.GetString(key)]);
        }

        [Fact]
        public void AnnotateAnnotatesAPickedHostLine()
        {
            // The line's element id is the answer to the annotate command's pick prompt.
            Element line = PlaceStreet();
            Run(new AnnotateCommand(), new FormDriver().On<AnnotateForm>(form =>
            {
                FormDriver.Set(form, "m_AnnotateElevCheckBox", true);
                FormDriver.Set(form, "m_AnnotateGradeCheckBox", true);
                FormDriver.Click(form, "m_OKButton");
            }), line.Id.IntegerValue.ToString());

            // The elevations at the ends of the picked line (the surface rises 1 in 20 to the
            // east) and its grade, atan(0.05), halfway along.
            List<TextNote> notes = new FilteredElementCollector(Doc).OfClass(typeof(TextNote)).Cast<TextNote>().OrderBy(note => note.Coord.X).ToList();
            // Sorted by x, the notes are the start, the midpoint and the end. At x = 50 the height
            // is 50 / 20 = 2.5, shown as 2' - 6"; at x = 150 it is 7.5, shown as 7' - 6".
            // atan(0.05) is about 2.862 degrees, so the grade note starts with 2.86.
            Assert.Equal(new[] { 50.0, 100.0, 150.0 }, notes.Select(note => Math.Round(note.Coord.X, 6)));
            Assert.Equal("2' - 6\"", notes[0].Text);
            Assert.StartsWith("2.86", notes[1].Text);
            Assert.Equal("7' - 6\"", notes[2].Text);
        }

        [Fact]
        public void AboutShowsNameVersionAndCopyright()
        {
            Run(new SitesAboutCommand(), new FormDriver().On<AboutForm>(form =>
            {
                // The version label must end with the add-in assembly's own version.
                string version = typeof(AboutForm).Assembly.GetName().Version.ToString();
                Assert.Equal("SITES", FormDriver.Find<Label>(form, "m_ProductForRevitLabel").Text.Split(' ')[0]);
                Assert.EndsWith(version, FormDriver.Find<Label>(form, "m_VersionLabel").Text);
                Assert.StartsWith(string.Format(EPShared.LocalRM.GetString("CopyrightDialog"), ""), FormDriver.Find<Label>(form, "m_CopyrightLabel").Text);
                FormDriver.Click(form, "m_CloseButton");
            }));
        }

        [Fact]
        public void LicenceCommandsShowTheirMessages()
        {
            // A node licence: there is nothing to borrow or return.
            Assert.Contains(EPShared.LocalRM.GetString("SiteworksNetworkLicenseError"), Run(new SitesBorrowLicenseCommand(), new FormDriver()));
            Assert.Contains(EPShared.LocalRM.GetString("SiteworksNetworkLicenseError"), Run(new SitesReturnLicenseCommand(), new FormDriver()));
            // The management command's output must not contain the text TaskDialog.
            Assert.DoesNotContain("TaskDialog", Run(new SitesLicenseManagementCommand(), new FormDriver()));
        }
    }
}
