/*
 * Runs each Locate command in a hosted application on a fresh project, answering dialogs with a
 * form driver and point prompts from a queue, then checks the placed markers, their forms and the
 * proposed surface. NewProjectWithSurface starts the shared host once and builds a plane rising to
 * the east. NewProjectWithBaseSurface also makes that plane the base through its dialog, and this
 * gives the proposed surface that ProposedPoints reads. Locate adds a step that cancels the dialog
 * shown again after placement, and Run chooses the command for the kind, captures its console
 * output and checks that every answer was used. Markers finds placements by their stored kind code
 * and name, and FormOf follows a marker to the geometry built for it.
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
    /// The Locate jobs on a project whose base surface is a plane rising 1 in 20 to the east:
    /// the dialog is filled and Insert clicked, the host line drawn through the host's prompts.
    /// </summary>
    public class LocateTests
    {
        /// <summary>
        /// Started once and shared by every test in the class; later calls only open another
        /// project in it.
        /// </summary>
        private static Host s_Host;
        /// <summary>
        /// The add-in's manifest and its shipped family library are both looked up under the folder
        /// of this assembly.
        /// </summary>
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(SiteComponentCreation).Assembly.Location);

        /// <summary>A new project with a 200 x 200 surface, z = x / 20.</summary>
        private static Document NewProjectWithSurface()
        {
            if (s_Host == null)
            {
                s_Host = new Host();
                // Starting the host from the manifest comes before Initialize, which takes the
                // host's ControlledApplication.
                s_Host.Start(Path.Combine(s_Folder, "SITES.addin"));
                // Settings of their own; the host's main window owns the add-in's progress windows.
                ApplicationUtility.Initialize(s_Host.ControlledApplication, "Software\\Sites Tests\\locate-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "Site Designer for Revit.chm", new System.Windows.Forms.Form().Handle, RevitProduct.SITES);
            }
            Document doc = s_Host.OpenNewProject();
            var points = new List<XYZ>();
            // An 11 by 11 grid at 20 ft spacing with z = x/20, so x = 50 lies at 2.5, x = 100 at 5
            // and x = 150 at 7.5, whatever the y.
            for (int x = 0; x <= 200; x += 20)
                for (int y = 0; y <= 200; y += 20)
                    points.Add(new XYZ(x, y, x / 20.0));
            // The surface is created in its own committed transaction, so it exists before any
            // command or base surface dialog runs.
            using (var t = new Transaction(doc, "Base surface"))
            {
                t.Start();
                TopographySurface.Create(doc, points);
                t.Commit();
            }
            return doc;
        }

        /// <summary>The base surface dialog's step: the project's surface is the base.</summary>
        private static void ChooseBase(SetBaseToposurfaceForm form)
        {
            // The dialog lists the project's surfaces; the first is selected before OK is clicked.
            FormDriver.Find<ListView>(form, "m_ToposurfaceListView").Items[0].Selected = true;
            FormDriver.Click(form, "m_OKButton");
        }

        /// <summary>The same with the surface set as the base surface (and the proposed surface made).</summary>
        private static Document NewProjectWithBaseSurface()
        {
            Document doc = NewProjectWithSurface();
            // The base surface command runs inside the driver, so its dialog is answered by
            // ChooseBase.
            new FormDriver().On<SetBaseToposurfaceForm>(ChooseBase).Run(() => new SetBaseToposurface(doc).Run());
            return doc;
        }

        /// <summary>Loads a family the add-in ships (Data/Library/...) into the project.</summary>
        private static void LoadFamily(Document doc, string file)
        {
            // A failed load fails the assertion, but the transaction is still committed or
            // disposed by the using block.
            using (var t = new Transaction(doc, "Load"))
            {
                t.Start();
                Family family;
                Assert.True(doc.LoadFamily(Path.Combine(s_Folder, "Data", "Library", file), out family));
                t.Commit();
            }
        }

        /// <summary>
        /// Runs the Locate command of the kind on the active project, answering the host's prompts
        /// with the answers; the driver's steps fill the dialog, and the dialog shown again after
        /// the placement is closed. Returns what the host printed.
        /// </summary>
        private static string Locate(IxnelixID id, FormDriver driver, params string[] answers)
        {
            // The cancel step is added after the caller's steps, since the driver's steps are
            // listed in the order the dialogs are expected.
            return Run(id, driver.On<BaseDialog>(form => FormDriver.Click(form, DialogResult.Cancel)), answers);
        }

        /// <summary>The same, with no step for the dialog shown again.</summary>
        private static string Run(IxnelixID id, FormDriver driver, string[] answers)
        {
            // A kind outside the switch leaves command null.
            IExternalCommand command = null;
            switch (id)
            {
                case IxnelixID.SoftTerrain: command = new LocateSoftTerrainCommand(); break;
                case IxnelixID.Sidewalk: command = new LocateSideWalkCommand(); break;
                case IxnelixID.Street: command = new LocateStreetCommand(); break;
                case IxnelixID.RetainingWall: command = new LocateRetainingWallCommand(); break;
                case IxnelixID.Curb: command = new LocateCurbCommand(); break;
                case IxnelixID.ParkingLot: command = new LocateParkingLotCommand(); break;
                case IxnelixID.FeatureLine: command = new LocateFeatureLineCommand(); break;
                case IxnelixID.PointWipeout: command = new LocatePointWipeoutCommand(); break;
            }
            HostPrompts.Clear();
            // Answers are queued before the command starts, and each prompt takes the next one; an
            // empty answer ends a drawn line in these tests.
            HostPrompts.Enqueue(answers);
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Console output is redirected only for the command's run and restored in the finally
            // block, so a failure does not leave later tests writing into this StringWriter.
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
            // A leftover answer means the command asked for fewer inputs than the test supplied,
            // and the test fails here.
            Assert.Equal(0, HostPrompts.Count);
            return output.ToString();
        }

        /// <summary>Draws the host line with the dialog's other values as they are, at elevation 0 above the ground.</summary>
        private static Action<Form> Draw(string radius = "0")
        {
            // The radius is the fillet put at each corner of the drawn line: "0" joins segments
            // sharply, and "10" gives the sidewalk test its 10 ft arc.
            return form =>
            {
                FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
                FormDriver.Set(form, "m_RadiusTextBox", radius);
                // Chain and relative elevation are set only on the general Locate dialog; the
                // curb, parking lot, feature line and wipeout dialogs get just the host line
                // choice, the radius and Insert.
                if (form is LocateSiteComponentForm)
                {
                    FormDriver.Set(form, "m_ChainRadioButton", true);
                    FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
                    FormDriver.Set(form, "m_RelativeElevationTextBox", "0");
                }
                FormDriver.Click(form, "m_InsertButton");
            };
        }

        /// <summary>The site component placements of the kind, by name when one is given.</summary>
        private static List<FamilyInstance> Markers(Document doc, IxnelixID id, string name = null)
        {
            // Markers are generic models whose locate type parameter holds the kind's numeric
            // value as three digits, for example 7 as "007". Elements without that parameter are
            // skipped through the null-conditional, but the name lookup has none.
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel)
                .Cast<FamilyInstance>()
                .Where(fi => fi.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter)?.AsString() == Convert.ToInt32(id).ToString("000")
                             && (name == null || fi.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter).AsString() == name))
                .ToList();
        }

        /// <summary>The component's form, through the id its first marker keeps.</summary>
        private static Element FormOf(Document doc, FamilyInstance marker)
        {
            // The marker stores the form's id as a string, which Document.GetElement resolves as a
            // unique id.
            return doc.GetElement(marker.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter).AsString());
        }

        private static IList<XYZ> ProposedPoints(Document doc)
        {
            TopographySurfaceContainer proposed = null;
            FamilyInstance placement = null;
            // FindBaseIxnelixTopographySurface fills proposed through its ref argument; if it
            // leaves proposed null, the next line throws.
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref proposed, ref placement);
            return proposed.TopographySurface.GetPoints();
        }

        private static int ElementCount(Document doc)
        {
            // Counts instances and types together, so a new family type left behind changes the
            // total as surely as a new element does.
            return new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements().Count
                 + new FilteredElementCollector(doc).WhereElementIsElementType().ToElements().Count;
        }

        [Fact]
        public void LocateStreetDrawsTheHostLineGradesAndBuildsTheForm()
        {
            // No base surface yet: the command asks for it first.
            Document doc = NewProjectWithSurface();
            // The family is loaded before the command, but the base surface is still unset, so the
            // driver's first step answers the base surface dialog.
            LoadFamily(doc, Path.Combine("Site", "Street.rfa"));

            Locate(IxnelixID.Street, new FormDriver().On<SetBaseToposurfaceForm>(ChooseBase).On<LocateSiteComponentForm>(form =>
            {
                // The first street of a project is offered the name "Street - 1".
                Assert.Equal("Street - 1", FormDriver.Find<TextBox>(form, "m_NameTextBox").Text);
                Draw()(form);
            }), "50 100 0", "150 100 0", "");

            // A straight line from (50, 100) to (150, 100) gives exactly one marker.
            List<FamilyInstance> markers = Markers(doc, IxnelixID.Street, "Street - 1");
            Assert.Single(markers);
            // Graded: the crown line lies a pavement depth (0.5) under the ground along the street.
            Assert.Contains(ProposedPoints(doc), p => p.X > 60 && p.X < 140 && Math.Abs(p.Y - 100) < 1e-6 && Math.Abs(p.Z - (p.X / 20 - 0.5)) < 1e-6);
            // With the mass setting off, the street's form is built as a DirectShape.
            Assert.IsType<DirectShape>(FormOf(doc, markers[0]));
            // The curbs stand on the street's edges, 12' to 14' each side, their tops where the surface has them.
            BoundingBoxXYZ curbs = doc.GetElement(markers[0].LookupParameter(RevitParameters.AdditionalFormIDFamilyParameter).AsString()).get_BoundingBox(null);
            // The curbs' box spans y = 100 - 14 to 100 + 14, the outer faces of the curbs on both
            // sides.
            Assert.Equal(86.0, curbs.Min.Y, 6);
            Assert.Equal(114.0, curbs.Max.Y, 6);
            // The curb's top must match the proposed point at the street's east end, (150, 86), on
            // the outer curb line.
            Assert.Contains(ProposedPoints(doc), p => p.X == 150 && p.Y == 86 && Math.Abs(p.Z - curbs.Max.Z) < 1e-6);
        }
        [Fact]
        public void LocateStreetAsMassFamiliesLoftsTheStreetAndItsCurbs()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Street.rfa"));
            // These settings go into the shared settings object, so they affect later tests until
            // reset.
            ApplicationUtility.Settings.eplSetE_SetSetting("UseMass", 1);
            ApplicationUtility.Settings.eplSetE_SetSetting("MassTemplateFileName", Path.Combine(s_Folder, "Data", "Library", "Imperial Templates", "Conceptual Mass", "Mass.rft"));
            try
            {
                Locate(IxnelixID.Street, new FormDriver().On<LocateSiteComponentForm>(Draw()), "50 100 0", "150 100 0", "");
            }
            finally
            {
                // UseMass is reset in the finally block, so later tests build DirectShapes again
                // even if this one fails.
                ApplicationUtility.Settings.eplSetE_SetSetting("UseMass", 0);
            }

            // The street's family (pavement, base, sub-base) and its curb family, each placed once.
            FamilyInstance marker = Markers(doc, IxnelixID.Street, "Street - 1").Single();
            // In mass mode the marker's form is a family instance whose family takes the
            // component's name.
            FamilyInstance street = (FamilyInstance)FormOf(doc, marker);
            Assert.Equal("Street - 1", street.Symbol.Family.Name);
            Assert.Equal(3, doc.EditFamily(street.Symbol.Family).Elements.OfType<Autodesk.Revit.DB.Form>().Count());
            FamilyInstance curbs = (FamilyInstance)doc.GetElement(marker.LookupParameter(RevitParameters.AdditionalFormIDFamilyParameter).AsString());
            // The curbs' family holds two forms, one per side of the street.
            Assert.Equal(2, doc.EditFamily(curbs.Symbol.Family).Elements.OfType<Autodesk.Revit.DB.Form>().Count());
        }

        [Fact]
        public void LocateSidewalkFilletsTheDrawnCornerAndBuildsTheForm()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Sidewalk.rfa"));

            // Drawn east from (40, 60) to (100, 60), then north to (100, 140), with a 10 ft
            // radius, so the corner at (100, 60) is replaced by an arc.
            Locate(IxnelixID.Sidewalk, new FormDriver().On<LocateSiteComponentForm>(Draw("10")),
                   "40 60 0", "100 60 0", "100 140 0", "");

            // Line, 10 ft arc, line: a host line and a marker each.
            List<FamilyInstance> markers = Markers(doc, IxnelixID.Sidewalk, "Sidewalk - 1");
            // Line, arc and line give three markers, one for each host curve.
            Assert.Equal(3, markers.Count);
            // Each marker's unique id parameter leads to its host curve, and exactly one of those
            // curves must be an Arc.
            Arc arc = markers.Select(m => ((LocationCurve)doc.GetElement(m.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString()).Location).Curve)
                             .OfType<Arc>().Single();
            Assert.Equal(10.0, arc.Radius, 6);
            Assert.IsType<DirectShape>(FormOf(doc, markers[0]));
        }

        [Fact]
        public void LocateRetainingWallAtAConstantElevationBuildsTheWall()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Retaining Wall.rfa"));

            Locate(IxnelixID.RetainingWall, new FormDriver().On<LocateSiteComponentForm>(form =>
            {
                // A constant elevation of 6 is set, instead of the relative elevation the Draw
                // helper would set, so the host line is drawn here by hand.
                FormDriver.Set(form, "m_ConstantElevationRadioButton", true);
                FormDriver.Set(form, "m_ConstantElevationTextBox", "6");
                FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
                FormDriver.Click(form, "m_InsertButton");
            }), "100 40 0", "100 160 0", "");

            FamilyInstance marker = Markers(doc, IxnelixID.RetainingWall, "Retaining Wall - 1").Single();
            Assert.Equal(6.0, marker.LookupParameter(RevitParameters.ElevationFamilyParameter).AsDouble(), 6);
            // 0 marks the elevation as absolute rather than relative to the ground.
            Assert.Equal(0, marker.LookupParameter(RevitParameters.SiteComponentIsRelativeElevationParameter).AsInteger());
            Element wall = FormOf(doc, marker);
            Assert.IsType<DirectShape>(wall);
            // The wall's DirectShape is put in the Walls category.
            Assert.Equal((int)BuiltInCategory.OST_Walls, wall.Category.Id.IntegerValue);
        }

        [Fact]
        public void LocateSoftTerrainRaisesTheGroundAlongTheLine()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Soft Terrain.rfa"));

            Locate(IxnelixID.SoftTerrain, new FormDriver().On<LocateSiteComponentForm>(form =>
            {
                // The first soft terrain is offered its name without a number suffix.
                Assert.Equal("Soft Terrain", FormDriver.Find<TextBox>(form, "m_NameTextBox").Text);
                FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
                FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
                // A relative elevation of 2 lifts the berm's top edges 2 ft over the ground, which
                // the next assertion checks at y = 105.
                FormDriver.Set(form, "m_RelativeElevationTextBox", "2");
                FormDriver.Click(form, "m_InsertButton");
            }), "60 100 0", "140 100 0", "");

            // The marker carries the default name as offered.
            Assert.Single(Markers(doc, IxnelixID.SoftTerrain, "Soft Terrain"));
            // The berm's top edges, 5 ft each side of the line, lie 2 ft over the ground.
            Assert.Contains(ProposedPoints(doc), p => p.X > 60 && p.X < 140 && Math.Abs(p.Y - 105) < 1e-6 && Math.Abs(p.Z - (p.X / 20 + 2)) < 1e-6);
        }

        [Fact]
        public void LocateCurbTakesTheSidePickedAndBuildsTheCurb()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Curb.rfa"));

            // The face of curb is picked south of the eastward line: its right.
            Locate(IxnelixID.Curb, new FormDriver().On<LocateSiteCurbComponentForm>(Draw()), "50 100 0", "150 100 0", "", "100 90 0");

            // The fourth answer, (100, 90), is the side pick and lies south of the line.
            FamilyInstance marker = Markers(doc, IxnelixID.Curb, "Curb - 1").Single();
            // 1 records the right side, looking east along the line.
            Assert.Equal(1, marker.LookupParameter(RevitParameters.UseRightSideGenericFamilyParameter).AsInteger());
            Assert.IsType<DirectShape>(FormOf(doc, marker));
        }

        [Fact]
        public void LocateParkingLotOnAClosedBoundaryOnly()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Parking Lot.rfa"));

            // The boundary closes by returning to (60, 60), and the closing point itself ends the
            // prompts, so no empty answer is queued.
            Locate(IxnelixID.ParkingLot, new FormDriver().On<LocateSiteParkingLotComponentForm>(Draw()),
                   "60 60 0", "140 60 0", "140 140 0", "60 140 0", "60 60 0");

            // The closed square gives four markers, one for each side.
            Assert.Equal(4, Markers(doc, IxnelixID.ParkingLot, "Parking Lot").Count);

            // A boundary left open is refused, and nothing more is placed.
            string output = Locate(IxnelixID.ParkingLot, new FormDriver().On<LocateSiteParkingLotComponentForm>(Draw()),
                                   "60 160 0", "140 160 0", "140 190 0", "", "");
            // The open boundary's three points and two empty answers lead to the closed chain
            // message on the console.
            Assert.Contains(EPShared.LocalRM.GetString("ParkingLotBoundaryClosedChainMessage"), output);
            // All parking lot markers are counted, with no name, so any placement from the refused
            // run would show here.
            Assert.Equal(4, Markers(doc, IxnelixID.ParkingLot).Count);
        }

        [Fact]
        public void LocateParkingLotGivesItsSurfaceThePavementMaterial()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Parking Lot.rfa"));

            Locate(IxnelixID.ParkingLot, new FormDriver().On<LocateSiteParkingLotComponentForm>(Draw()),
                   "60 60 0", "140 60 0", "140 140 0", "60 140 0", "60 60 0");

            // The lot's own surface is found through the id its first marker keeps.
            TopographySurface lot = (TopographySurface)doc.GetElement(Markers(doc, IxnelixID.ParkingLot)[0].LookupParameter(RevitParameters.ParkingLotSurfaceIDFamilyParameter).AsString());
            // The material name is read through the surface's material parameter; a missing
            // material yields null and fails the comparison.
            Assert.Equal("Asphalt", doc.GetElement(lot.get_Parameter(BuiltInParameter.TOPOGRAPHY_MATERIAL).AsElementId())?.Name);
        }

        [Fact]
        public void LocateFeatureLineOnAGrade()
        {
            Document doc = NewProjectWithBaseSurface();

            Locate(IxnelixID.FeatureLine, new FormDriver().On<LocateSiteFeatureLineComponentForm>(form =>
            {
                // A grade line begins at 5 and climbs 2% along the drawn line, which runs 100 ft
                // from x = 50 to x = 150.
                FormDriver.Set(form, "m_GradeRadioButton", true);
                FormDriver.Set(form, "m_GradeBeginningElevationTextBox", "5");
                FormDriver.Set(form, "m_GradeTextBox", "2%");
                FormDriver.Set(form, "m_LinearIntervalTextBox", "10");
                Draw()(form);
            }), "50 100 0", "150 100 0", "");

            FamilyInstance marker = Markers(doc, IxnelixID.FeatureLine).Single();
            // Beginning 5 and ending 5 + 0.02 × 100 = 7 are stored on the marker.
            Assert.Equal(5.0, marker.LookupParameter(RevitParameters.BeginningElevationFamilyParameter).AsDouble(), 6);
            Assert.Equal(7.0, marker.LookupParameter(RevitParameters.EndingElevationFamilyParameter).AsDouble(), 6);
            // At the midpoint (100, 100) the graded line sits at 5 + 0.02 × 50 = 6.
            Assert.Contains(ProposedPoints(doc), p => Math.Abs(p.Y - 100) < 1e-6 && Math.Abs(p.X - 100) < 1e-6 && Math.Abs(p.Z - 6) < 1e-6);
        }

        [Fact]
        public void LocatePointWipeoutRemovesThePointsInsideOnceConfirmed()
        {
            Document doc = NewProjectWithBaseSurface();

            string output = Locate(IxnelixID.PointWipeout, new FormDriver().On<LocateSitePointWipeoutComponentForm>(form =>
            {
                // Showing the affected points leads to a confirmation, answered by the last queued
                // answer, "Yes".
                FormDriver.Set(form, "m_ShowAffectedPointsCheckBox", true);
                Draw()(form);
            }), "70 70 0", "130 70 0", "130 130 0", "70 130 0", "70 70 0", "Yes");

            // The confirmation's text reaches the captured console.
            Assert.Contains(EPShared.LocalRM.GetString("PointsInBoundaryWillBeRemovedMessage"), output);
            // The closed square gives four markers, one for each side.
            Assert.Equal(4, Markers(doc, IxnelixID.PointWipeout).Count);
            // The grid points strictly inside, at x and y of 80, 100 and 120, must all be gone; 71
            // and 129 leave the boundary at 70 and 130 out of the check.
            Assert.DoesNotContain(ProposedPoints(doc), p => p.X > 71 && p.X < 129 && p.Y > 71 && p.Y < 129);
        }

        [Fact]
        public void LocatePointWipeoutRemovesAPointLevelWithACorner()
        {
            Document doc = NewProjectWithBaseSurface();

            // The point (100, 100) inside lies level with the corner (120, 100).
            Locate(IxnelixID.PointWipeout, new FormDriver().On<LocateSitePointWipeoutComponentForm>(form =>
            {
                // The boundary is a hexagon closing on (120, 100), whose east corner shares y =
                // 100 with the grid point (100, 100).
                FormDriver.Set(form, "m_ShowAffectedPointsCheckBox", true);
                Draw()(form);
            }), "120 100 0", "110 110 0", "90 110 0", "90 90 0", "110 90 0", "120 100 0", "Yes");

            // The exact grid point (100, 100) must be removed.
            Assert.DoesNotContain(ProposedPoints(doc), p => p.X == 100 && p.Y == 100);
        }

        [Fact]
        public void AUsedNameIsRefused()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Soft Terrain.rfa"));

            // Run is used instead of Locate, since the second step cancels the dialog itself.
            string output = Run(IxnelixID.SoftTerrain, new FormDriver()
                .On<LocateSiteComponentForm>(Draw())
                .On<LocateSiteComponentForm>(form =>
                {
                    // Shown again with the next free name; the one just placed is refused.
                    Assert.Equal("Soft Terrain - 1", FormDriver.Find<TextBox>(form, "m_NameTextBox").Text);
                    // After the first placement the dialog is shown again, and the name just used
                    // is typed back in and inserted.
                    FormDriver.Set(form, "m_NameTextBox", "Soft Terrain");
                    FormDriver.Click(form, "m_InsertButton");
                    // The refused insert leaves the dialog open, and it is then cancelled.
                    FormDriver.Click(form, DialogResult.Cancel);
                }), new[] { "60 100 0", "140 100 0", "", "" });

            Assert.Contains(EPShared.LocalRM.GetString("MassingFamilyNameAlreadyUsedMessage"), output);
            // The refusal placed nothing, so there is still one marker.
            Assert.Single(Markers(doc, IxnelixID.SoftTerrain));

            // A street's name is checked against family names; a street built in the project is no family.
            LoadFamily(doc, Path.Combine("Site", "Street.rfa"));
            // The second street is drawn along y = 40, away from the first.
            output = Run(IxnelixID.Street, new FormDriver()
                .On<LocateSiteComponentForm>(Draw())
                .On<LocateSiteComponentForm>(form =>
                {
                    // After "Street - 1" is placed, the dialog offers the next number.
                    Assert.Equal("Street - 2", FormDriver.Find<TextBox>(form, "m_NameTextBox").Text);
                    FormDriver.Set(form, "m_NameTextBox", "Street - 1");
                    FormDriver.Click(form, "m_InsertButton");
                    FormDriver.Click(form, DialogResult.Cancel);
                }), new[] { "60 40 0", "140 40 0", "", "" });

            Assert.Contains(EPShared.LocalRM.GetString("MassingFamilyNameAlreadyUsedMessage"), output);
            // Still one street marker, so the refused name built nothing.
            Assert.Single(Markers(doc, IxnelixID.Street));
        }

        [Fact]
        public void CancelledPlacementLeavesTheModelUnchanged()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Street.rfa"));
            // The placement family is loaded before the count, so the baseline already includes
            // it.
            LoadFamily(doc, "Site Component Placement.rfa");
            // Instances and types are counted before the command, as the baseline for the change.
            int nElements = ElementCount(doc);
            // The proposed surface's points before the command, for comparison afterwards.
            IList<XYZ> points = ProposedPoints(doc);

            // Insert, then Escape at the first pick; then the dialog is closed.
            Locate(IxnelixID.Street, new FormDriver().On<LocateSiteComponentForm>(Draw()), "");

            // The escaped placement must leave no element or type behind.
            Assert.Equal(nElements, ElementCount(doc));
            // The point lists are compared in order, so the surface must keep both the same points
            // and the same sequence.
            Assert.Equal(points, ProposedPoints(doc));
        }
    }
}
