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
    /// The Modify jobs on a project where the Locate job placed the component on a base surface
    /// rising 1 in 20 to the east: the component's host line is picked, the dialog's action run
    /// through the host's prompts, and Apply rebuilds the component and the proposed surface.
    /// </summary>
    public class ModifyTests
    {
        private static Host s_Host;
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(ModifySiteComponent).Assembly.Location);

        /// <summary>A new project with a 200 x 200 surface (z = x / 20) set as the base surface, and the families loaded.</summary>
        private static Document NewProject(params string[] families)
        {
            if (s_Host == null)
            {
                s_Host = new Host();
                s_Host.Start(Path.Combine(s_Folder, "SITES.addin"));
                ApplicationUtility.Initialize(s_Host.ControlledApplication, "Software\\Sites Tests\\modify-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "Site Designer for Revit.chm", new System.Windows.Forms.Form().Handle, RevitProduct.SITES);
            }
            Document doc = s_Host.OpenNewProject();
            var points = new List<XYZ>();
            for (int x = 0; x <= 200; x += 20)
                for (int y = 0; y <= 200; y += 20)
                    points.Add(new XYZ(x, y, x / 20.0));
            using (var t = new Transaction(doc, "Base surface"))
            {
                t.Start();
                TopographySurface.Create(doc, points);
                Family family;
                foreach (string file in families)
                    Assert.True(doc.LoadFamily(Path.IsPathRooted(file) ? file : Path.Combine(s_Folder, "Data", "Library", "Site", file), out family));
                t.Commit();
            }
            new FormDriver()
                .On<SetBaseToposurfaceForm>(form =>
                {
                    FormDriver.Find<ListView>(form, "m_ToposurfaceListView").Items[0].Selected = true;
                    FormDriver.Click(form, "m_OKButton");
                })
                .Run(() => new SetBaseToposurface(doc).Run());
            return doc;
        }

        /// <summary>Runs the command, answering the host's prompts; returns what the host printed.</summary>
        private static string Run(IExternalCommand command, FormDriver driver, params string[] answers)
        {
            HostPrompts.Clear();
            HostPrompts.Enqueue(answers);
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
            Assert.Equal(0, HostPrompts.Count);
            Assert.DoesNotContain("TaskDialog 'Error'", output.ToString());
            return output.ToString();
        }

        /// <summary>The Locate command places the component along the host line drawn through the points (a chain, no fillets).</summary>
        private static void Locate(IExternalCommand command, params string[] points)
        {
            Run(command, new FormDriver()
                .On<VelraRio>(form =>
                {
                    FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
                    FormDriver.Set(form, "m_RadiusTextBox", "0");
                    if (form is LocateSiteComponentForm)
                    {
                        FormDriver.Set(form, "m_ChainRadioButton", true);
                        FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
                        FormDriver.Set(form, "m_RelativeElevationTextBox", "0");
                    }
                    FormDriver.Click(form, "m_InsertButton");
                })
                .On<VelraRio>(form => FormDriver.Click(form, DialogResult.Cancel)), points.Concat(new[] { "" }).ToArray());
        }

        /// <summary>The placement markers of the site components of that kind.</summary>
        private static List<FamilyInstance> Markers(Document doc, IxnelixID id)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel)
                .Cast<FamilyInstance>()
                .Where(fi => fi.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter)?.AsString() == ((int)id).ToString("000"))
                .ToList();
        }

        /// <summary>The host line of a marker.</summary>
        private static Curve HostCurve(Document doc, FamilyInstance marker)
        {
            return ((LocationCurve)doc.GetElement(marker.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString()).Location).Curve;
        }

        private static string HostLineId(Document doc, IxnelixID id)
        {
            return doc.GetElement(Markers(doc, id)[0].LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString()).Id.ToString();
        }

        private static string FormId(FamilyInstance marker)
        {
            return marker.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter).AsString();
        }

        private static IList<XYZ> ProposedPoints(Document doc)
        {
            TopographySurfaceContainer proposed = null;
            FamilyInstance placement = null;
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref proposed, ref placement);
            return proposed.TopographySurface.GetPoints();
        }

        /// <summary>The proposed surface's points that are not points of the base grid, rounded (moved north by dy).</summary>
        private static List<string> GradedPoints(Document doc, double dy = 0)
        {
            return ProposedPoints(doc)
                .Where(p => Math.Abs(p.X % 20) > 1e-6 || Math.Abs(p.Y % 20) > 1e-6 || Math.Abs(p.Z - p.X / 20) > 1e-6)
                .Select(p => string.Format("{0:F3} {1:F3} {2:F3}", p.X, p.Y + dy, p.Z)).OrderBy(p => p).ToList();
        }

        /// <summary>How far north or south of the line y the proposed surface's grading reaches.</summary>
        private static double Reach(Document doc, double y)
        {
            return GradedPoints(doc).Select(p => Math.Abs(double.Parse(p.Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture) - y)).Max();
        }

        /// <summary>Clicks the button of the Modify dialog (whichever of the three).</summary>
        private static FormDriver Click(FormDriver driver, params string[] buttons)
        {
            foreach (string button in buttons)
                driver.On<VelraRio>(form => FormDriver.Click(form, button));
            return driver;
        }

        [Fact]
        public void ModifyStreetMovesTheStreetAndChangesItsType()
        {
            // A second street family, four lanes wide.
            string wide = Path.Combine(Path.GetTempPath(), "Wide Street.rfa");
            File.WriteAllText(wide, File.ReadAllText(Path.Combine(s_Folder, "Data", "Library", "Site", "Street.rfa"))
                .Replace("Two Lane", "Four Lane").Replace("<value parameter=\"Number of lanes\">2</value>", "<value parameter=\"Number of lanes\">4</value>"));
            Document doc = NewProject("Street.rfa", wide);
            Locate(new LocateStreetCommand(), "50 100 0", "150 100 0");
            string form = FormId(Markers(doc, IxnelixID.Street).Single());
            List<string> graded = GradedPoints(doc, 30);

            Run(new ModifyStreetCommand(), Click(new FormDriver(), "m_MoveButton", "m_ApplyButton"),
                HostLineId(doc, IxnelixID.Street), "100 100 0", "100 130 0", "");

            // The street, its form and the proposed surface's grading all moved 30 north (the base rises only eastward).
            FamilyInstance marker = Markers(doc, IxnelixID.Street).Single();
            Assert.Equal(130.0, HostCurve(doc, marker).GetEndPoint(0).Y, 6);
            Assert.Null(doc.GetElement(form));
            Assert.IsType<DirectShape>(doc.GetElement(FormId(marker)));
            Assert.Equal(graded, GradedPoints(doc));
            double reach = Reach(doc, 130);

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
    }
}
