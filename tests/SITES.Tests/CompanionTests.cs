/*
 * Runs the add-in through RevitHost.Host the way the application starts it, then drives its
 * commands by name and checks the outcome. Each test calls Start for a new project, queues answers
 * to element and point picks in the static HostPrompts, and lets a FormDriver answer the dialogs a
 * command opens. Results are read back as the dialog type shown, the text the host printed, or the
 * positions and parameters of placed family instances. Several tests then edit or close and reopen
 * the document and check how the updaters registered at start-up reacted.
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
using Form = System.Windows.Forms.Form;
using SITES.Utilities;
using Xunit;

namespace SITES.Tests
{
    /// <summary>
    /// The companion application as the host starts it: its updaters, and each of its commands run
    /// by name through the host (the jobs themselves are tested through their entry points).
    /// </summary>
    public class CompanionTests
    {
        /// <summary>The host's stand-in with the add-in started and a new project open.</summary>
        private static RevitHost.Host Start()
        {
            RevitHost.Host host = new RevitHost.Host();
            // Loading the manifest next to the test assembly runs the add-in's start-up. This
            // registers the updaters that the fence, plant and plant mix tests depend on.
            host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SITES.addin"));
            // A new GUID in the registry path gives each test its own settings key, so settings
            // written in one test are not read in another.
            ApplicationUtility.Initialize(host.ControlledApplication, "Software\\Sites Tests\\companion-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "", host.UIControlledApplication.MainWindowHandle, RevitProduct.SITES);
            // A new temporary shared-parameter file per test keeps parameters created by one test
            // out of the next.
            host.Application.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "sites-companion-" + Guid.NewGuid().ToString("N") + ".txt");
            host.OpenNewProject();
            // Drops any pick answers left over from an earlier test, so the first Enqueue in a
            // test answers the first pick.
            HostPrompts.Clear();
            return host;
        }

        /// <summary>
        /// Each case gives a command, the exact dialog type it must open, and whether a
        /// WarningOptionsForm comes first on a fresh project. Cancelling that dialog must still end
        /// the command with Succeeded.
        /// </summary>
        [Theory]
        [InlineData("LocatePlantsCommand", typeof(PlacePlantForm), true)]
        [InlineData("ConvertPlantsCommand", typeof(ConvertPlantForm), true)]
        [InlineData("ModifyPlantsCommand", typeof(ModifyPlantForm), true)]
        [InlineData("AssignPatioWalkCommand", typeof(PlantMixForm), true)]
        [InlineData("PlantMixFamilyManagerCommand", typeof(PlantMixFamilyManager), false)]
        [InlineData("PatioWalkFamilyManagerCommand", typeof(PlantMixFamilyManager), false)]
        [InlineData("PlantFamilyManagerCommand", typeof(PlantViewForm), false)]
        [InlineData("LocateComponentsCommand", typeof(WarningOptionsForm), false)]
        [InlineData("LocateParkingStallsCommand", typeof(ParkingLotPlacementForm), true)]
        public void CommandOpensItsDialog(string command, Type dialog, bool familiesNotLoaded)
        {
            RevitHost.Host host = Start();
            FormDriver driver = new FormDriver();
            // On a new project the placing jobs first offer to load their families.
            if (familiesNotLoaded)
                driver.On<WarningOptionsForm>(f => FormDriver.Click(f, DialogResult.Cancel));
            // Catches the next form of any type. IsType checks the exact type, so a derived form
            // would fail the case.
            driver.On<Form>(f =>
            {
                Assert.IsType(dialog, f);
                FormDriver.Click(f, DialogResult.Cancel);
            });
            // The command runs inside driver.Run so the dialogs it shows during the run are
            // answered by the handlers above.
            Assert.Equal(Result.Succeeded, driver.Run(() => host.Run(command)));
        }

        /// <summary>Runs the command by name; what the host printed meanwhile (its task dialogs).</summary>
        private static string Said(RevitHost.Host host, string command)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Redirects host output into a buffer, so task dialog text printed during the command
            // can be searched afterwards.
            Console.SetOut(output);
            // The finally block puts the console back even when the assertion throws. Without it,
            // later tests would keep writing into this buffer.
            try
            {
                Assert.Equal(Result.Succeeded, host.Run(command));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// Each case pairs a command with the resource key of the message it must print when the
        /// project has no matching families.
        /// </summary>
        [Theory]
        [InlineData("PlantMixReportCommand", "PlantMixReportNoFamilyMessage")]
        [InlineData("PatioWalkReportCommand", "PatiowalkReportNoFamilyMessage")]
        [InlineData("PlantBookletCommand", "PlantBookletNoFamilyMessage")]
        [InlineData("GrowthSimulationCommand", "GrowthSimulationNoFamilyMessage")]
        public void CommandOnAProjectWithoutItsFamiliesSaysSo(string command, string message)
        {
            // The expected text is taken from the same resource manager, so the check holds in any
            // culture the resources resolve to.
            Assert.Contains(EPShared.LocalRM.GetString(message), Said(Start(), command));
        }

        [Fact]
        public void PlacingCommandRefusesAFamilyDocument()
        {
            RevitHost.Host host = Start();
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Library", "Imperial Templates", "Generic Model.rft");
            // Makes a newly created family document the active one, so the placing command finds
            // no project and must print NoProjectMessage.
            host.UIApplication.ActiveUIDocument = new UIDocument(host.Application.NewFamilyDocument(template));
            Assert.Contains(EPShared.LocalRM.GetString("NoProjectMessage"), Said(host, "LocatePlantsCommand"));
        }

        /// <summary>
        /// Draws a model line on the plane through the origin with normal Z, in its own committed
        /// transaction. Line.CreateBound throws when the endpoints are closer than 0.00256.
        /// </summary>
        private static ModelCurve DrawLine(Document doc, XYZ start, XYZ end)
        {
            using (Transaction t = new Transaction(doc, "Line"))
            {
                t.Start();
                ModelCurve line = doc.Create.NewModelCurve(Line.CreateBound(start, end), SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero)));
                t.Commit();
                return line;
            }
        }

        /// <summary>
        /// Moves the element in its own committed transaction. This is the change the registered
        /// updaters are expected to react to.
        /// </summary>
        private static void Move(Document doc, Element element, XYZ by)
        {
            using (Transaction t = new Transaction(doc, "Move"))
            {
                t.Start();
                ElementTransformUtils.MoveElement(doc, element.Id, by);
                t.Commit();
            }
        }

        /// <summary>The fence command by name: 8 ft panels along the picked line from its start, on the first surface if asked.</summary>
        private static void LocateFence(RevitHost.Host host, ModelCurve line, bool onSurface)
        {
            // Answers are consumed in order: the line's element id answers the element pick, then
            // "0 0 0" answers the point pick.
            HostPrompts.Enqueue(line.Id.IntegerValue.ToString(), "0 0 0");
            new FormDriver()
                .On<WarningOptionsForm>(f =>
                {
                    FormDriver.Set(f, "m_WarningOptions0", true);
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<LocateFenceForm>(f =>
                {
                    FormDriver.Set(f, "m_ExistingElementCheckBox", true);
                    FormDriver.Set(f, "m_SegmentRadioButton", true);
                    FormDriver.Set(f, "m_ToposurfaceCheckBox", onSurface);
                    if (onSurface)
                        FormDriver.Set(f, "m_SurfaceList", 0);
                    // A span of 8 ft with no setback and starting distance 0 places panels at 0, 8
                    // and 16 along a 20 ft line. A fourth panel at 24 would lie past the end of
                    // the line.
                    FormDriver.Set(f, "m_FenceSpanTextBox", "8'");
                    FormDriver.Set(f, "m_SetbackTextBox", "0'");
                    FormDriver.Set(f, "m_StartingDistanceTextBox", "0'");
                    // After Insert the form opens again. The second LocateFenceForm handler
                    // cancels it, which ends the command.
                    FormDriver.Click(f, "m_InsertButton");
                })
                .On<LocateFenceForm>(f => FormDriver.Click(f, "m_CancelButton"))
                .Run(() => Assert.Equal(Result.Succeeded, host.Run("LocateFenceCommand")));
        }

        /// <summary>The generic models of an IxnelixID (fence panels 007, placement markers 009).</summary>
        private static List<FamilyInstance> Placed(Document doc, string ixnelixID)
        {
            // The null-conditional leaves out instances whose type has no IxnelixID parameter,
            // since null never equals the given ID.
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Where(f => f.Symbol.LookupParameter(RevitParameters.IxnelixIDGenericModelFamilyParameter)?.AsString() == ixnelixID).ToList();
        }

        private static string Panels(Document doc)
        {
            // Sorting by X and rounding to three decimals makes the string independent of
            // collector order and floating-point noise, e.g. "0,0 8,0 16,0".
            return string.Join(" ", Placed(doc, "007").Select(f => ((LocationPoint)f.Location).Point).OrderBy(p => p.X)
                                                     .Select(p => Math.Round(p.X, 3) + "," + Math.Round(p.Y, 3)));
        }

        [Fact]
        public void FenceFollowsItsLineWhileItsDocumentIsOpen()
        {
            RevitHost.Host host = Start();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            ModelCurve line = DrawLine(doc, new XYZ(0, 0, 0), new XYZ(20, 0, 0));
            LocateFence(host, line, false);
            Assert.Equal("0,0 8,0 16,0", Panels(doc));

            // The updater the start registered re-places the fence when the line moves.
            Move(doc, line, new XYZ(0, 10, 0));
            // Moving the line by (0, 10, 0) keeps the X positions and shifts every panel to Y =
            // 10.
            Assert.Equal("0,10 8,10 16,10", Panels(doc));
            // A closing document is taken from it; an opened one is handed to it, its fences found again.
            host.Close(doc);
            // While the document is closed, this move takes the line to Y = 20, but the panels
            // stay at Y = 10.
            Move(doc, line, new XYZ(0, 10, 0));
            Assert.Equal("0,10 8,10 16,10", Panels(doc));
            host.ControlledApplication.RaiseDocumentOpened(doc);
            // After reopening, the line moves to Y = 30 and the panels follow to 30, not 20. They
            // are placed from the line's current position, not shifted by the last move.
            Move(doc, line, new XYZ(0, 10, 0));
            Assert.Equal("0,30 8,30 16,30", Panels(doc));
        }

        /// <summary>The plant command by name: one plant on the picked line (or on the chain it starts), its group tag asked for.</summary>
        private static void LocateSinglePlant(RevitHost.Host host, ModelCurve line, bool chain, bool groupTag)
        {
            // Only one pick is queued: the line's id.
            HostPrompts.Enqueue(line.Id.IntegerValue.ToString());
            new FormDriver()
                .On<WarningOptionsForm>(f =>
                {
                    FormDriver.Set(f, "m_WarningOptions0", true);
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<PlacePlantForm>(f =>
                {
                    FormDriver.Set(f, "m_ExistingElementCheckBox", true);
                    FormDriver.Set(f, "m_SingleRadioButton", true);
                    // Chain places the plant along the connected lines that start at the picked
                    // line. Segment uses the picked line alone.
                    FormDriver.Set(f, chain ? "m_ChainRadioButton" : "m_SegmentRadioButton", true);
                    FormDriver.Set(f, "m_CreatePlantGroupTagCheckBox", groupTag);
                    FormDriver.Click(f, "m_InsertButton");
                })
                .On<PlacePlantForm>(f => FormDriver.Click(f, "m_CancelButton"))
                .Run(() => Assert.Equal(Result.Succeeded, host.Run("LocatePlantsCommand")));
        }

        private static string Plants(Document doc)
        {
            // The result is not sorted, which is only safe because these tests expect a single
            // plant.
            return string.Join(" ", new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting)
                .Cast<FamilyInstance>().Select(f => ((LocationPoint)f.Location).Point).Select(p => Math.Round(p.X, 3) + "," + Math.Round(p.Y, 3)));
        }

        [Fact]
        public void SinglePlantOfAMovedLineIsPlacedAgainWhenItWasDeletedMeanwhile()
        {
            RevitHost.Host host = Start();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            ModelCurve line = DrawLine(doc, new XYZ(0, 0, 0), new XYZ(20, 0, 0));
            LocateSinglePlant(host, line, false, false);
            // A single plant goes to the middle of the 20 ft line: (10, 0).
            Assert.Equal("10,0", Plants(doc));

            // The plant is deleted while the updater does not follow the project (as where the
            // add-in is not loaded); the project opened again, its line is moved.
            host.Close(doc);
            // This deletion happens while the document is closed, so the updater does not see it.
            using (Transaction t = new Transaction(doc, "Delete"))
            {
                t.Start();
                doc.Delete(new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting).FirstElementId());
                t.Commit();
            }
            host.ControlledApplication.RaiseDocumentOpened(doc);
            Move(doc, line, new XYZ(0, 10, 0));
            // The plant reappears at the new midpoint (10, 10). The updater therefore places a
            // missing plant again rather than only moving an existing one.
            Assert.Equal("10,10", Plants(doc));
        }

        [Fact]
        public void GroupedSinglePlantOfAChainFollowsAMovedLine()
        {
            RevitHost.Host host = Start();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            ModelCurve first = DrawLine(doc, new XYZ(0, 0, 0), new XYZ(20, 0, 0));
            DrawLine(doc, new XYZ(20, 0, 0), new XYZ(20, 40, 0));
            // The chain runs 20 ft along X and then 40 ft up Y, 60 ft in all. Its middle, 30 ft
            // along, is the point (20, 10).
            LocateSinglePlant(host, first, true, true);
            // Halfway along the chain, in a group with its tag.
            Assert.Equal("20,10", Plants(doc));

            // The updater takes the plant out of its group and places the chain's plant again: the
            // moved line, now a chain of its own, gets it at its middle.
            Move(doc, first, new XYZ(0, -10, 0));
            // Moved to Y = -10, the first line no longer touches the second one. As a chain of its
            // own (20 ft long), it gets its plant at its middle, (10, -10).
            Assert.Equal("10,-10", Plants(doc));
            // Exactly one group remains in the document.
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(Group)).ToElements());
        }

        [Fact]
        public void FenceMarkerFollowsAReplacedSurface()
        {
            RevitHost.Host host = Start();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            TopographySurface surface, replacement;
            using (Transaction t = new Transaction(doc, "Surfaces"))
            {
                t.Start();
                // Two flat squares at elevations 10 and 20, both covering the fence line. The
                // marker is expected on the first one.
                surface = TopographySurface.Create(doc, new List<XYZ> { new XYZ(-50, -50, 10), new XYZ(50, -50, 10), new XYZ(50, 50, 10), new XYZ(-50, 50, 10) });
                replacement = TopographySurface.Create(doc, new List<XYZ> { new XYZ(-50, -50, 20), new XYZ(50, -50, 20), new XYZ(50, 50, 20), new XYZ(-50, 50, 20) });
                t.Commit();
            }
            LocateFence(host, DrawLine(doc, new XYZ(0, 0, 0), new XYZ(20, 0, 0)), true);
            // Placing on a surface leaves exactly one marker instance, identified by "009".
            FamilyInstance marker = Placed(doc, "009").Single();
            Assert.Equal(surface.UniqueId, marker.LookupParameter(RevitParameters.ToposurfaceIDFamilyParameter).AsString());

            // As grading does when it replaces a surface: the companion's updater moves the marker to the new one.
            using (Transaction t = new Transaction(doc, "Replace surface"))
            {
                t.Start();
                // Called inside a transaction with the old and the new surface's UniqueId, as the
                // comment above describes for grading.
                TopographySurfaceManagement.InvokeUpdaters(surface.UniqueId, replacement.UniqueId, doc);
                t.Commit();
            }
            Assert.Equal(replacement.UniqueId, marker.LookupParameter(RevitParameters.ToposurfaceIDFamilyParameter).AsString());
        }

        [Fact]
        public void PlantMixAssignedToARegionGoesWithIt()
        {
            RevitHost.Host host = Start();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            TopographySurface surface;
            using (Transaction t = new Transaction(doc, "Surface"))
            {
                t.Start();
                // A flat 100 by 100 ft surface at elevation 10.
                surface = TopographySurface.Create(doc, new List<XYZ> { new XYZ(0, 0, 10), new XYZ(100, 0, 10), new XYZ(100, 100, 10), new XYZ(0, 100, 10) });
                t.Commit();
            }
            // The host's Subregion tool, as a host step on the command line.
            Assert.Equal(Result.Succeeded, host.Step("Subregion:" + surface.Id + ":10 10; 50 10; 50 60; 10 60"));
            TopographySurface region = new FilteredElementCollector(doc).OfClass(typeof(TopographySurface)).Cast<TopographySurface>().Single(s => s.IsSiteSubRegion);
            // The 40 by 50 ft outline gives a projected area of 2000 square feet, checked to six
            // decimal places.
            Assert.Equal(2000, region.get_Parameter(BuiltInParameter.PROJECTED_SURFACE_AREA).AsDouble(), 6);
            // The subregion's id answers the region pick.
            HostPrompts.Enqueue(region.Id.IntegerValue.ToString());
            new FormDriver()
                .On<WarningOptionsForm>(f =>
                {
                    FormDriver.Set(f, "m_WarningOptions0", true);
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<PlantMixForm>(f =>
                {
                    // Chooses the first plant mix in the list and names the region.
                    FormDriver.Set(f, "m_PlantMixComboBox", 0);
                    FormDriver.Set(f, "m_RegionName", "Front Lawn");
                    FormDriver.Click(f, "m_OKButton");
                })
                .Run(() => Assert.Equal(Result.Succeeded, host.Run("AssignPlantMixCommand")));
            FamilyInstance mix = Placed(doc, "001").Single();
            // The mix stores the region's UniqueId, which is how it is tied to that region.
            Assert.Equal(region.UniqueId, mix.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString());

            // The plant mix updater the start registered deletes the mix with its region.
            Assert.Equal(Result.Succeeded, host.Step("Delete:" + region.Id));
            // After the host deletes the region, no "001" instance is left.
            Assert.Empty(Placed(doc, "001"));
        }
    }
}
