/*
 * Drives the street Locate and Modify commands through a hosted application, then checks the
 * proposed surface's points for graded curb returns where streets cross. A form driver answers the
 * dialogs, and a queue answers the point prompts. NewProject starts the shared host once, builds a
 * sloped base surface with the street and sidewalk families loaded, and makes it the base through
 * its dialog. Run captures what a command prints and fails if any queued answer is left over.
 * OnCircle counts proposed points on a circle about a corner, which tells whether a return was
 * graded there.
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
    /// Streets and sidewalks located across one of their kind, on a base surface z = 10 + x/20 + y/40:
    /// the crossing's curb returns are graded into the proposed surface, their radius set in the
    /// Change Radius dialog.
    /// </summary>
    public class IntersectionTests
    {
        /// <summary>
        /// Started once and shared by every test in the class; later calls to NewProject only open
        /// another project in it.
        /// </summary>
        private static Host s_Host;
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(ModifySiteComponent).Assembly.Location);

        private static Document NewProject()
        {
            if (s_Host == null)
            {
                s_Host = new Host();
                s_Host.Start(Path.Combine(s_Folder, "SITES.addin"));
                // A settings key made unique per run by a new GUID keeps this run's stored
                // settings apart from others, and a new form's handle is passed as the owner
                // window.
                ApplicationUtility.Initialize(s_Host.ControlledApplication, "Software\\Sites Tests\\crossing-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "Site Designer for Revit.chm", new Form().Handle, RevitProduct.SITES);
            }
            Document doc = s_Host.OpenNewProject();
            // An 11 by 11 grid at 20 ft spacing; for example (100, 100) lies at 10 + 5 + 2.5 =
            // 17.5 and (100, 160) at 10 + 5 + 4 = 19.
            var points = new List<XYZ>();
            for (int x = 0; x <= 200; x += 20)
                for (int y = 0; y <= 200; y += 20)
                    points.Add(new XYZ(x, y, 10 + x / 20.0 + y / 40.0));
            using (var t = new Transaction(doc, "Base surface"))
            {
                t.Start();
                TopographySurface.Create(doc, points);
                Family family;
                // Both families load in the same transaction that creates the surface, and a
                // failed load fails the test before any command runs.
                foreach (string file in new[] { "Street.rfa", "Sidewalk.rfa" })
                    Assert.True(doc.LoadFamily(Path.Combine(s_Folder, "Data", "Library", "Site", file), out family));
                t.Commit();
            }
            // The base surface dialog is answered by selecting the first surface listed and
            // clicking OK.
            new FormDriver().On<SetBaseToposurfaceForm>(form =>
            {
                FormDriver.Find<ListView>(form, "m_ToposurfaceListView").Items[0].Selected = true;
                FormDriver.Click(form, "m_OKButton");
            }).Run(() => new SetBaseToposurface(doc).Run());
            return doc;
        }

        /// <summary>
        /// Answers are queued before the command starts, and each prompt takes the next one; in
        /// these tests an empty answer ends a drawn line.
        /// </summary>
        private static string Run(IExternalCommand command, FormDriver driver, params string[] answers)
        {
            HostPrompts.Clear();
            HostPrompts.Enqueue(answers);
            // Console output is restored in the finally block, so a failing command does not leave
            // later tests writing into this StringWriter.
            TextWriter console = Console.Out;
            var output = new StringWriter();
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
            // A leftover answer means the command asked for fewer inputs than the test supplied.
            Assert.Equal(0, HostPrompts.Count);
            return output.ToString();
        }

        /// <summary>
        /// Draws the host line with radius 0, so segments join without a fillet, as a chain at
        /// relative elevation 0, so the line follows the ground.
        /// </summary>
        private static void Draw(Form form)
        {
            FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
            FormDriver.Set(form, "m_RadiusTextBox", "0");
            FormDriver.Set(form, "m_ChainRadioButton", true);
            FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
            FormDriver.Set(form, "m_RelativeElevationTextBox", "0");
            FormDriver.Click(form, "m_InsertButton");
        }

        /// <summary>
        /// FindBaseIxnelixTopographySurface fills proposed through its ref argument; if it leaves
        /// proposed null, the next line throws.
        /// </summary>
        private static IList<XYZ> ProposedPoints(Document doc)
        {
            TopographySurfaceContainer proposed = null;
            FamilyInstance placement = null;
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref proposed, ref placement);
            return proposed.TopographySurface.GetPoints();
        }

        /// <summary>How many proposed points lie at that distance from the centre (a curb return's curb face, 2 ft behind its return edge on the land side).</summary>
        private static int OnCircle(Document doc, double x, double y, double r)
        {
            // The tolerance is 0.01 ft on radial distance. For example, a 5 ft return at the
            // corner of pavement edges x = 88 and y = 88 is centred at (83, 83), and its curb face
            // lies at radius 5 - 2 = 3.
            return ProposedPoints(doc).Count(p => Math.Abs(Math.Sqrt((p.X - x) * (p.X - x) + (p.Y - y) * (p.Y - y)) - r) < 0.01);
        }

        [Fact]
        public void LocatingAStreetAcrossAnotherGradesTheCurbReturns()
        {
            Document doc = NewProject();
            // Steps are listed in the order the dialogs are expected: one Locate dialog per
            // street, the radius dialog once the crossing is found, and a cancel for the Locate
            // dialog shown again.
            var driver = new FormDriver().On<BaseDialog>(Draw).On<BaseDialog>(Draw)
                .On<ChangeIntersectionRadiusForm>(f => FormDriver.Click(f, "m_FinishButton"))
                .On<BaseDialog>(f => FormDriver.Click(f, DialogResult.Cancel));
            // Street 1 runs east along y = 100 from x = 40 to 160, and street 2 runs north along x
            // = 100 from y = 40 to 160.
            Run(new LocateStreetCommand(), driver, "40 100 0", "160 100 0", "", "100 40 0", "100 160 0", "");
            // Street 2 keeps the ground at its own end (100, 160) as its Ending Elevation, not the crossing's.
            FamilyInstance street2 = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>()
                .Single(fi => fi.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter)?.AsString() == "Street - 2");
            // 19.0 is the base surface at (100, 160): 10 + 100/20 + 160/40.
            Assert.Equal(19.0, street2.LookupParameter(RevitParameters.EndingElevationFamilyParameter).AsDouble(), 6);

            // 24 ft streets crossing at (100, 100): a curb return of the default radius (5 ft) at each corner.
            foreach (double x in new[] { 83.0, 117.0 })
                foreach (double y in new[] { 83.0, 117.0 })
                    Assert.True(OnCircle(doc, x, y, 3) > 5);
            // Street 2 graded south of the crossing as north of it, and no curb strip of it (x = 82, 86, 114, 118) on street 1's pavement.
            Assert.Contains(ProposedPoints(doc), p => Math.Abs(p.X - 100) < 0.01 && p.Y > 45 && p.Y < 80 && Math.Abs(p.Z - (9.5 + p.X / 20 + p.Y / 40)) < 0.01);
            // The y window of 14 spans street 1 from curb to curb, and the x tolerance of 0.005
            // picks out only points on those four lines.
            Assert.DoesNotContain(ProposedPoints(doc), p => new[] { 82.0, 86.0, 114.0, 118.0 }.Any(x => Math.Abs(p.X - x) < 0.005) && Math.Abs(p.Y - 100) < 14);
        }

        [Fact]
        public void LocatingAStreetAcrossTwoOthersGradesTheCurbReturnsOfBothCrossings()
        {
            Document doc = NewProject();
            // Street 3 makes two crossings, so the radius dialog is answered twice before the
            // reshown Locate dialog is cancelled.
            var driver = new FormDriver().On<BaseDialog>(Draw).On<BaseDialog>(Draw).On<BaseDialog>(Draw)
                .On<ChangeIntersectionRadiusForm>(f => FormDriver.Click(f, "m_FinishButton"))
                .On<ChangeIntersectionRadiusForm>(f => FormDriver.Click(f, "m_FinishButton"))
                .On<BaseDialog>(f => FormDriver.Click(f, DialogResult.Cancel));
            // Streets 1 and 2 run north at x = 60 and x = 140, and street 3 runs east along y =
            // 100 across both.
            Run(new LocateStreetCommand(), driver, "60 40 0", "60 160 0", "", "140 40 0", "140 160 0", "", "30 100 0", "170 100 0", "");
            // Street 3 crosses streets 1 and 2 at (60, 100) and (140, 100): a curb return at each corner of both crossings.
            foreach (double x in new[] { 43.0, 77.0, 123.0, 157.0 })
                foreach (double y in new[] { 83.0, 117.0 })
                    Assert.True(OnCircle(doc, x, y, 3) > 5);
            // No curb strip of street 3 (y = 82, 86, 114, 118) on the pavement of street 1 or street 2.
            Assert.DoesNotContain(ProposedPoints(doc), p => new[] { 82.0, 86.0, 114.0, 118.0 }.Any(y => Math.Abs(p.Y - y) < 0.005) && new[] { 60.0, 140.0 }.Any(x => Math.Abs(p.X - x) < 14));
        }

        [Fact]
        public void ARadiusChangedInTheDialogRegradesTheCurbReturn()
        {
            Document doc = NewProject();
            // Street 2 is drawn from y = 130 to 190, clear of street 1, so no crossing and no
            // radius dialog arise.
            Run(new LocateStreetCommand(), new FormDriver().On<BaseDialog>(Draw).On<BaseDialog>(Draw).On<BaseDialog>(f => FormDriver.Click(f, DialogResult.Cancel)),
                "40 100 0", "160 100 0", "", "100 130 0", "100 190 0", "");
            // The last curve element is taken as street 2's host line, and its id answers the
            // Modify command's first prompt. Moving from (100, 160) to (100, 100) shifts street 2
            // south by 60 to span y = 70 to 130, across street 1, and (91.5, 86.5) picks the
            // south-west return.
            string line = new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).ToElements().Last().Id.ToString();

            // Street 2 moved across street 1; its south-west curb return picked and given a radius of 10 ft, after -1 is refused.
            string output = Run(new ModifyStreetCommand(), new FormDriver()
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_MoveButton"))
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ApplyButton"))
                .On<ChangeIntersectionRadiusForm>(f => FormDriver.Click(f, "m_EditRadiusButton"))
                .On<ChangeIntersectionRadiusForm>(f =>
                {
                    // The refused -1 leaves the dialog open, so 10 is applied in the same step.
                    FormDriver.Set(f, "m_NewRadiusTextBox", "-1");
                    FormDriver.Click(f, "m_ApplyButton");
                    FormDriver.Set(f, "m_NewRadiusTextBox", "10");
                    FormDriver.Click(f, "m_ApplyButton");
                })
                .On<ChangeIntersectionRadiusForm>(f => FormDriver.Click(f, "m_FinishButton")),
                line, "100 160 0", "100 100 0", "", "91.5 86.5 0", "");
            // The refusal's message reaches the console that Run captured.
            Assert.Contains("Enter a valid radius.", output);
            // With radius 10 the south-west return is centred at 88 - 10 = 78 and its curb face at
            // 10 - 2 = 8. The old circle at (83, 83) must have lost nearly all its points, while
            // the north-east return keeps the default radius.
            Assert.True(OnCircle(doc, 78, 78, 8) > 20);
            Assert.True(OnCircle(doc, 83, 83, 3) < 2);
            Assert.True(OnCircle(doc, 117, 117, 3) > 5);
        }
    }
}
