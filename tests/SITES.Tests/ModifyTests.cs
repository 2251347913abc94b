/*
 * Runs the Modify commands end to end inside a hosted Revit and checks the model they leave. Each
 * test builds a project through NewProject, places one component with Locate, then runs a Modify
 * command through Run. In that call a FormDriver clicks the dialog's buttons and the queued
 * answers feed the host's pick and point prompts in the order they are asked. Results are read
 * back through the component's markers, the host curves and form ids they point to, and the
 * proposed surface's points. The host is started once and kept in a static field, so every test
 * opens its project in the same running host.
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
using Form = System.Windows.Forms.Form;

namespace SITES.Tests
{
    /// <summary>
    /// The Modify jobs on a project where the Locate job placed the component on a base surface
    /// rising 1 in 20 to the east: the component's host line is picked, the dialog's action run
    /// through the host's prompts, and Apply rebuilds the component and the proposed surface.
    /// </summary>
    public class ModifyTests
    {
        /// <summary>
        /// Started on the first NewProject call and reused by every later test; each test only
        /// opens a new project in it.
        /// </summary>
        private static Host s_Host;
        /// <summary>
        /// Folder of the assembly under test; the add-in manifest and the Data/Library/Site
        /// families are looked up beneath it.
        /// </summary>
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(ModifySiteComponent).Assembly.Location);

        /// <summary>A new project with a 200 x 200 surface (z = x / 20) set as the base surface, and the families loaded.</summary>
        private static Document NewProject(params string[] families)
        {
            // Only the first call starts the host and runs ApplicationUtility.Initialize; the
            // settings name gets a new GUID so each run starts from its own.
            if (s_Host == null)
            {
                s_Host = new Host();
                s_Host.Start(Path.Combine(s_Folder, "SITES.addin"));
                ApplicationUtility.Initialize(s_Host.ControlledApplication, "Software\\Sites Tests\\modify-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "Site Designer for Revit.chm", new System.Windows.Forms.Form().Handle, RevitProduct.SITES);
            }
            Document doc = s_Host.OpenNewProject();
            var points = new List<XYZ>();
            // An 11 x 11 grid, 20 ft apart from 0 to 200, with z = x / 20. The ground is flat
            // north to south and rises 1 ft per 20 ft eastward, so x = 50 gives 2.5, x = 100 gives
            // 5 and x = 140 gives 7; the tests' expected elevations come from this.
            for (int x = 0; x <= 200; x += 20)
                for (int y = 0; y <= 200; y += 20)
                    points.Add(new XYZ(x, y, x / 20.0));
            using (var t = new Transaction(doc, "Base surface"))
            {
                t.Start();
                TopographySurface.Create(doc, points);
                Family family;
                // Bare names load from the Site library and rooted paths, such as the temp Wide
                // Street family, load as given; any load that returns false fails the test at
                // once.
                foreach (string file in families)
                    Assert.True(doc.LoadFamily(Path.IsPathRooted(file) ? file : Path.Combine(s_Folder, "Data", "Library", "Site", file), out family));
                t.Commit();
            }
            // Sets the new surface as the base surface through its dialog by selecting the list's
            // first item, which is the only toposurface in the fresh project.
            new FormDriver()
                .On<SetBaseToposurfaceForm>(form =>
                {
                    FormDriver.Find<ListView>(form, "m_ToposurfaceListView").Items[0].Selected = true;
                    FormDriver.Click(form, "m_OKButton");
                })
                .Run(() => new SetBaseToposurface(doc).Run());
            return doc;
        }

        /// <summary>Runs the command, answering the host's prompts; returns what the host printed (with no error shown).</summary>
        private static string Run(IExternalCommand command, FormDriver driver, params string[] answers)
        {
            // Same as RunShowing, but also fails if the host printed an error task dialog;
            // RunShowing alone is used where a refusal message is expected.
            string output = RunShowing(command, driver, answers);
            Assert.DoesNotContain("TaskDialog 'Error'", output);
            return output;
        }

        private static string RunShowing(IExternalCommand command, FormDriver driver, params string[] answers)
        {
            // Clearing first stops answers left over from an earlier failed test from feeding this
            // command's prompts.
            HostPrompts.Clear();
            HostPrompts.Enqueue(answers);
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // The host's printing goes to Console, so it is captured here; the finally block puts
            // the old writer back even when an assertion throws, so later tests print normally.
            Console.SetOut(output);
            try
            {
                string message;
                Assert.Equal(Result.Succeeded, driver.Run(() => s_Host.Run(command, out message)));
            }
            finally
            {
                Console.SetOut(console);
            }
            // Every queued answer must have been used, so an extra answer fails the test.
            Assert.Equal(0, HostPrompts.Count);
            return output.ToString();
        }

        /// <summary>The Locate dialog's values: the host line drawn as a chain with no fillets, at the ground's elevation.</summary>
        private static void Draw(Form form)
        {
            // A radius of 0 gives a host line without fillets. Only the two Locate forms also get
            // the chain and relative-elevation settings, so the component sits on the ground with
            // an offset of 0.
            FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
            FormDriver.Set(form, "m_RadiusTextBox", "0");
            if (form is LocateSiteComponentForm || form is LocateSiteFeatureLineComponentForm)
            {
                FormDriver.Set(form, "m_ChainRadioButton", true);
                FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
                FormDriver.Set(form, "m_RelativeElevationTextBox", "0");
            }
            FormDriver.Click(form, "m_InsertButton");
        }

        /// <summary>The Locate command places the component along the host line drawn through the answers.</summary>
        private static void Locate(IExternalCommand command, params string[] answers)
        {
            // The handlers follow the order the dialogs appear: the first dialog is filled in and
            // inserted, and the one shown after placement is cancelled to end the command.
            Run(command, new FormDriver().On<BaseDialog>(Draw).On<BaseDialog>(form => FormDriver.Click(form, DialogResult.Cancel)), answers);
        }

        /// <summary>The placement markers of the site components of that kind.</summary>
        private static List<FamilyInstance> Markers(Document doc, IxnelixID id)
        {
            // Markers are generic-model instances whose locate-type parameter holds the kind's
            // number as three digits, so id 7 would match "007". Instances without that parameter
            // give null and are skipped.
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel)
                .Cast<FamilyInstance>()
                .Where(fi => fi.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter)?.AsString() == ((int)id).ToString("000"))
                .ToList();
        }

        /// <summary>The host line of a marker.</summary>
        private static Curve HostCurve(Document doc, FamilyInstance marker)
        {
            // The marker's unique-id parameter holds the host line's UniqueId; the line's location
            // curve is the path the component follows.
            return ((LocationCurve)doc.GetElement(marker.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString()).Location).Curve;
        }

        /// <summary>
        /// The host line's ElementId as text, the form in which a pick prompt is answered. It is
        /// taken from the first marker, which is enough because the tests pick a component by any
        /// of its legs.
        /// </summary>
        private static string HostLineId(Document doc, IxnelixID id)
        {
            return doc.GetElement(Markers(doc, id)[0].LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString()).Id.ToString();
        }

        /// <summary>
        /// The UniqueId of the component's form; tests keep the old value to check that Modify
        /// deleted that element and made a new one.
        /// </summary>
        private static string FormId(FamilyInstance marker)
        {
            return marker.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter).AsString();
        }

        private static IList<XYZ> ProposedPoints(Document doc)
        {
            // Passing true makes the lookup fill the proposed surface. If none is found, proposed
            // stays null and the next line throws.
            TopographySurfaceContainer proposed = null;
            FamilyInstance placement = null;
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref proposed, ref placement);
            return proposed.TopographySurface.GetPoints();
        }

        /// <summary>The proposed surface's points that are not points of the base grid, rounded (moved north by dy).</summary>
        private static List<string> GradedPoints(Document doc, double dy = 0)
        {
            // Keeps a point if it is off the 20 ft grid in x or y, or off the base plane z = x /
            // 20 by more than 1e-6, so untouched base points drop out. The rest are formatted to 3
            // decimals and sorted so two lists can be compared for equality. dy shifts Y: a graded
            // point at (100, 85, 5) with dy = 30 becomes "100.000 115.000 5.000", which matches
            // the same point after a 30 ft move north.
            return ProposedPoints(doc)
                .Where(p => Math.Abs(p.X % 20) > 1e-6 || Math.Abs(p.Y % 20) > 1e-6 || Math.Abs(p.Z - p.X / 20) > 1e-6)
                .Select(p => string.Format("{0:F3} {1:F3} {2:F3}", p.X, p.Y + dy, p.Z)).OrderBy(p => p).ToList();
        }

        /// <summary>How far north or south of the line y the proposed surface's grading reaches.</summary>
        private static double Reach(Document doc, double y)
        {
            // Reads the Y field of each graded point and returns the greatest distance from y.
            // With no graded points, Max throws.
            return GradedPoints(doc).Select(p => Math.Abs(double.Parse(p.Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture) - y)).Max();
        }

        /// <summary>Clicks the button of the Modify dialog (whichever of the three).</summary>
        private static FormDriver Click(FormDriver driver, params string[] buttons)
        {
            // Adds one handler per button, in order, so "Move", "Apply" answers two showings of
            // the Modify dialog.
            foreach (string button in buttons)
                driver.On<BaseDialog>(form => FormDriver.Click(form, button));
            return driver;
        }

        [Fact]
        public void ModifyStreetMovesTheStreetAndChangesItsType()
        {
            // A second street family, four lanes wide.
            string wide = Path.Combine(Path.GetTempPath(), "Wide Street.rfa");
            // The library's Street family is read as text, and its type name and lane count are
            // replaced to make a second family in the temp folder.
            File.WriteAllText(wide, File.ReadAllText(Path.Combine(s_Folder, "Data", "Library", "Site", "Street.rfa"))
                .Replace("Two Lane", "Four Lane").Replace("<value parameter=\"Number of lanes\">2</value>", "<value parameter=\"Number of lanes\">4</value>"));
            Document doc = NewProject("Street.rfa", wide);
            // Two points, then an empty answer to end the chain: a 100 ft street along y = 100.
            Locate(new LocateStreetCommand(), "50 100 0", "150 100 0", "");
            string form = FormId(Markers(doc, IxnelixID.Street).Single());
            // The grading as it would read after a 30 ft move north. Since the base rises only
            // eastward, the moved grading should match it point for point.
            List<string> graded = GradedPoints(doc, 30);

            // The answers are: pick the street's line, give the move's base point 100,100 and
            // target 100,130, then an empty answer to finish.
            Run(new ModifyStreetCommand(), Click(new FormDriver(), "m_MoveButton", "m_ApplyButton"),
                HostLineId(doc, IxnelixID.Street), "100 100 0", "100 130 0", "");

            // The street, its form and the proposed surface's grading all moved 30 north (the base rises only eastward).
            FamilyInstance marker = Markers(doc, IxnelixID.Street).Single();
            Assert.Equal(130.0, HostCurve(doc, marker).GetEndPoint(0).Y, 6);
            Assert.Null(doc.GetElement(form));
            Assert.IsType<DirectShape>(doc.GetElement(FormId(marker)));
            Assert.Equal(graded, GradedPoints(doc));
            double reach = Reach(doc, 130);

            // Only the pick is prompted this time; Change Type opens its own dialog, and Apply is
            // clicked when the Modify dialog comes back.
            Run(new ModifyStreetCommand(), new FormDriver()
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ChangeTypeButton"))
                .On<ChangeFamilyTypeForm>(f =>
                {
                    FormDriver.Set(f, "m_NewFamilyComboBox", "Wide Street");
                    FormDriver.Set(f, "m_NewTypeComboBox", "Four Lane");
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ApplyButton")),
                HostLineId(doc, IxnelixID.Street));
            marker = Markers(doc, IxnelixID.Street).Single();
            Assert.Equal("Four Lane", marker.LookupParameter(RevitParameters.FamilySymbolNameFamilyParameter).AsString());
            // Two lanes (12 ft each) more: the grading reaches about 12 ft further each side.
            Assert.True(Reach(doc, 130) > reach + 10);
        }

        [Fact]
        public void ModifySidewalkAddsAVertex()
        {
            Document doc = NewProject("Sidewalk.rfa");
            // A straight 120 ft walk along y = 100; Add Vertex is then answered with a point 20 ft
            // north of its middle.
            Locate(new LocateSideWalkCommand(), "40 100 0", "160 100 0", "");

            Run(new ModifySidewalkCommand(), Click(new FormDriver(), "m_AddVertexButton", "m_ApplyButton"),
                HostLineId(doc, IxnelixID.Sidewalk), "100 120 0", "");

            // Two legs now, meeting at the new vertex; the proposed surface follows the walk there.
            List<Curve> legs = Markers(doc, IxnelixID.Sidewalk).Select(m => HostCurve(doc, m)).OrderBy(c => c.GetEndPoint(0).X).ToList();
            Assert.Equal(2, legs.Count);
            Assert.True(legs[0].GetEndPoint(1).IsAlmostEqualTo(new XYZ(100, 120, legs[0].GetEndPoint(1).Z)));
            // A proposed point at x = 100 that lies 1 to 3 ft from y = 120, beside the vertex but
            // not on it, shows that grading follows the bent walk.
            Assert.Contains(ProposedPoints(doc), p => Math.Abs(p.X - 100) < 0.5 && Math.Abs(p.Y - 120) < 3 && Math.Abs(p.Y - 120) > 1);
        }

        [Fact]
        public void ModifyRetainingWallChangesTheElevationAtItsEnd()
        {
            Document doc = NewProject("Retaining Wall.rfa");
            // The wall runs north along x = 100, where the ground is 5 everywhere; answering
            // 100,160 picks its end for the elevation change.
            Locate(new LocateRetainingWallCommand(), "100 40 0", "100 160 0", "");

            Run(new ModifyRetainingWallCommand(), new FormDriver()
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ChangeElevationButton"))
                .On<ChangeValueForm>(f =>
                {
                    FormDriver.Set(f, "m_NewFieldTextBox", "12");
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ApplyButton")),
                HostLineId(doc, IxnelixID.RetainingWall), "100 160 0", "");

            // The wall now rises from the ground at its start (5) to 12 at its end.
            FamilyInstance marker = Markers(doc, IxnelixID.RetainingWall).Single();
            Assert.Equal(12.0, marker.LookupParameter(RevitParameters.EndingElevationFamilyParameter).AsDouble(), 6);
            Assert.Equal(5.0, marker.LookupParameter(RevitParameters.BeginningElevationFamilyParameter).AsDouble(), 6);
        }

        [Fact]
        public void ModifyCurbDeletesTheCurbAndItsGrading()
        {
            Document doc = NewProject("Curb.rfa");
            // After the empty answer ends the chain, one more point, 10 ft south of the line, is
            // asked for and answered.
            Locate(new LocateCurbCommand(), "50 100 0", "150 100 0", "", "100 90 0");
            string form = FormId(Markers(doc, IxnelixID.Curb).Single());
            Assert.NotEmpty(GradedPoints(doc));

            // Delete acts without Apply: "Yes" answers the confirmation whose text the assertion
            // below finds in the output.
            string output = Run(new ModifyCurbCommand(), Click(new FormDriver(), "m_DeleteButton"), HostLineId(doc, IxnelixID.Curb), "Yes");

            Assert.Contains(EPShared.LocalRM.GetString("DeleteSiteComponentLineMessage"), output);
            Assert.Empty(Markers(doc, IxnelixID.Curb));
            Assert.Null(doc.GetElement(form));
            Assert.Empty(GradedPoints(doc));
        }

        [Fact]
        public void ModifySoftTerrainDeletesAVertex()
        {
            Document doc = NewProject("Soft Terrain.rfa");
            // An L of two legs meeting at 100,100. Deleting that corner vertex should leave one
            // leg from 60,100 to 100,140.
            Locate(new LocateSoftTerrainCommand(), "60 100 0", "100 100 0", "100 140 0", "");
            Assert.Equal(2, Markers(doc, IxnelixID.SoftTerrain).Count);

            Run(new ModifySoftTerrainCommand(), Click(new FormDriver(), "m_DeleteVertexButton", "m_ApplyButton"),
                HostLineId(doc, IxnelixID.SoftTerrain), "100 100 0", "");

            // One straight leg from the first point to the last.
            Curve leg = HostCurve(doc, Markers(doc, IxnelixID.SoftTerrain).Single());
            Assert.Equal(new[] { 60.0, 100.0, 100.0, 140.0 }, new[] { leg.GetEndPoint(0).X, leg.GetEndPoint(0).Y, leg.GetEndPoint(1).X, leg.GetEndPoint(1).Y }.Select(v => Math.Round(v, 6)));
        }

        [Fact]
        public void ModifyParkingLotAddsAndDeletesABreakline()
        {
            Document doc = NewProject("Parking Lot.rfa");
            // An 80 ft square, closed by repeating its first point, with no empty answer after it.
            Locate(new LocateParkingLotCommand(), "60 60 0", "140 60 0", "140 140 0", "60 140 0", "60 60 0");

            // The breakline is drawn as a segment from 80,100 to 120,100 at a constant elevation
            // of 3, with a 10 ft interval. The check below looks for a lot point at y = 100 and z
            // = 3 strictly between x = 85 and 115.
            Run(new ModifyParkingLotCommand(), new FormDriver()
                .On<ModifySiteParkingLotComponentForm>(f => FormDriver.Click(f, "m_AddBreaklineButton"))
                .On<AddBreaklineForm>(f =>
                {
                    FormDriver.Set(f, "m_DrawHostLineRadioButton", true);
                    FormDriver.Set(f, "m_SegmentRadioButton", true);
                    FormDriver.Set(f, "m_ConstantElevationsRadioButton", true);
                    FormDriver.Set(f, "m_BeginningElevationTextBox", "3");
                    FormDriver.Set(f, "m_EndingElevationTextBox", "3");
                    FormDriver.Set(f, "m_LinearIntervalTextBox", "10");
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<ModifySiteParkingLotComponentForm>(f => FormDriver.Click(f, "m_ApplyButton")),
                HostLineId(doc, IxnelixID.ParkingLot), "80 100 0", "120 100 0");

            // The breakline is kept with the lot and grades the lot's surface along it.
            FamilyInstance breakline = Markers(doc, IxnelixID.ParkingLot).Single(m => m.LookupParameter(RevitParameters.IsBreaklineFamilyParameter).AsInteger() == 1);
            // The lot's surface is found from the first marker's surface-id parameter, and it is
            // looked up again after the delete instead of reusing this object.
            TopographySurface lot = (TopographySurface)doc.GetElement(Markers(doc, IxnelixID.ParkingLot)[0].LookupParameter(RevitParameters.ParkingLotSurfaceIDFamilyParameter).AsString());
            Assert.Contains(lot.GetPoints(), p => Math.Abs(p.Y - 100) < 1e-6 && p.X > 85 && p.X < 115 && Math.Abs(p.Z - 3) < 1e-6);
            // The second prompt answers with the breakline's own host line id, taken from its
            // marker.
            Run(new ModifyParkingLotCommand(), Click(new FormDriver(), "m_DeleteBreaklineButton", "m_ApplyButton"),
                HostLineId(doc, IxnelixID.ParkingLot), doc.GetElement(breakline.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString()).Id.ToString());

            Assert.DoesNotContain(Markers(doc, IxnelixID.ParkingLot), m => m.LookupParameter(RevitParameters.IsBreaklineFamilyParameter).AsInteger() == 1);
            lot = (TopographySurface)doc.GetElement(Markers(doc, IxnelixID.ParkingLot)[0].LookupParameter(RevitParameters.ParkingLotSurfaceIDFamilyParameter).AsString());
            Assert.DoesNotContain(lot.GetPoints(), p => Math.Abs(p.Y - 100) < 1e-6 && p.X > 85 && p.X < 115 && Math.Abs(p.Z - 3) < 1e-6);
        }

        [Fact]
        public void ModifyParkingLotChangesTheElevationAtACorner()
        {
            Document doc = NewProject("Parking Lot.rfa");
            Locate(new LocateParkingLotCommand(), "60 60 0", "140 60 0", "140 140 0", "60 140 0", "60 60 0");

            // 140,140 is the lot's north-east corner, where the ground is 140 / 20 = 7.
            Run(new ModifyParkingLotCommand(), new FormDriver()
                .On<ModifySiteParkingLotComponentForm>(f => FormDriver.Click(f, "m_ChangeElevationButton"))
                .On<ChangeValueForm>(f =>
                {
                    FormDriver.Set(f, "m_NewFieldTextBox", "8");
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<ModifySiteParkingLotComponentForm>(f => FormDriver.Click(f, "m_ApplyButton")),
                HostLineId(doc, IxnelixID.ParkingLot), "140 140 0", "");

            // The corner, on the ground at 7 before, is raised to 8 on the markers and on the lot's own surface.
            Assert.Contains(Markers(doc, IxnelixID.ParkingLot), m => Math.Abs(m.LookupParameter(RevitParameters.EndingElevationFamilyParameter).AsDouble() - 8) < 1e-6);
            TopographySurface lot = (TopographySurface)doc.GetElement(Markers(doc, IxnelixID.ParkingLot)[0].LookupParameter(RevitParameters.ParkingLotSurfaceIDFamilyParameter).AsString());
            Assert.Contains(lot.GetPoints(), p => p.IsAlmostEqualTo(new XYZ(140, 140, 8), 1e-6));
            // Its inside is not graded down to the old ground: no point just inside the edges.
            Assert.DoesNotContain(lot.GetPoints(), p => p.X > 60.001 && p.X < 139.999 && p.Y > 60.001 && p.Y < 139.999);
        }

        [Fact]
        public void ModifyFeatureLineChangesTheGradeOfASegment()
        {
            Document doc = NewProject();
            // A 100 ft line along y = 100 starting at x = 50, where the ground is 2.5. Its segment
            // is picked at 100,100 and 140,100.
            Locate(new LocateFeatureLineCommand(), "50 100 0", "150 100 0", "");

            // A grade of 0.1 traced along the line: 2.5 + 0.1 × 100 = 12.5 at the end and 2.5 +
            // 0.1 × 50 = 7.5 at x = 100, the two values asserted below.
            Run(new ModifyFeatureLineCommand(), new FormDriver()
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ChangeElevationButton"))
                .On<ChangeValueForm>(f =>
                {
                    FormDriver.Set(f, "m_NewFieldTextBox", "0.1");
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ApplyButton")),
                HostLineId(doc, IxnelixID.FeatureLine), "100 100 0", "140 100 0", "");

            // The line rises 1 in 10 from its start (2.5 on the ground) to 12.5.
            FamilyInstance marker = Markers(doc, IxnelixID.FeatureLine).Single();
            Assert.Equal(12.5, marker.LookupParameter(RevitParameters.EndingElevationFamilyParameter).AsDouble(), 6);
            Assert.Contains(ProposedPoints(doc), p => Math.Abs(p.Y - 100) < 1e-6 && Math.Abs(p.X - 100) < 1e-6 && Math.Abs(p.Z - 7.5) < 1e-6);
        }

        [Fact]
        public void ModifyPointWipeoutMovesTheWipeout()
        {
            Document doc = NewProject();
            // A 60 ft square wipeout centred on 100,100; the grid point there must be gone before
            // the move.
            Locate(new LocatePointWipeoutCommand(), "70 70 0", "130 70 0", "130 130 0", "70 130 0", "70 70 0");
            Assert.DoesNotContain(ProposedPoints(doc), p => Math.Abs(p.X - 100) < 1e-6 && Math.Abs(p.Y - 100) < 1e-6);

            // Moving from 70,70 to 70,110 shifts the square 40 north, to x 70..130 and y 110..170.
            // The grid point at 100,80 returns, and nothing may lie strictly inside the new
            // square.
            Run(new ModifyPointWipeoutCommand(), Click(new FormDriver(), "m_MoveButton", "m_ApplyButton"),
                HostLineId(doc, IxnelixID.PointWipeout), "70 70 0", "70 110 0", "");

            // The ground's points come back where the wipeout was and go where it is now.
            IList<XYZ> points = ProposedPoints(doc);
            Assert.Contains(points, p => Math.Abs(p.X - 100) < 1e-6 && Math.Abs(p.Y - 80) < 1e-6);
            Assert.DoesNotContain(points, p => p.X > 71 && p.X < 129 && p.Y > 111 && p.Y < 169);
        }

        [Fact]
        public void PickingWhatIsNotASidewalkIsRefused()
        {
            Document doc = NewProject("Sidewalk.rfa", "Street.rfa");
            Locate(new LocateSideWalkCommand(), "40 100 0", "160 100 0", "");
            Locate(new LocateStreetCommand(), "40 40 0", "160 40 0", "");
            List<string> graded = GradedPoints(doc);

            // The street's line is picked, then the pick is given up.
            string output = RunShowing(new ModifySidewalkCommand(), new FormDriver(), HostLineId(doc, IxnelixID.Street), "", "");

            Assert.Contains(EPShared.LocalRM.GetString("NotSiteComponentMessage_") + EPShared.LocalRM.GetString("SidewalkString"), output);
            Assert.Single(Markers(doc, IxnelixID.Sidewalk));
            // The refused command must leave the sidewalk and all grading as they were.
            Assert.Equal(graded, GradedPoints(doc));
        }
    }
}
