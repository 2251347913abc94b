using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DraviLix;
using SITES.Utilities;
using Xunit;

namespace SITES.Tests
{
    /// <summary>
    /// The plant jobs through their entry points, on a new project with a floor plan: place,
    /// convert, modify, grow, booklet.
    /// </summary>
    public class PlantTests
    {
        /// <summary>The host's stand-in with the add-in started and a new project with a Level 1 floor plan.</summary>
        private static Document NewProject()
        {
            RevitHost.Host host = new RevitHost.Host();
            host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SITES.addin"));
            ApplicationUtility.Initialize(host.ControlledApplication, "Software\\Sites Tests\\plants-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "", host.UIControlledApplication.MainWindowHandle, RevitProduct.SITES);
            // The user's shared parameter file, not made yet: the jobs copy the add-in's there.
            host.Application.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "sites-plants-" + Guid.NewGuid().ToString("N") + ".txt");
            Document doc = host.OpenNewProject();
            using (Transaction t = new Transaction(doc, "Floor plan"))
            {
                t.Start();
                Level level = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().First();
                ViewFamilyType plan = new FilteredElementCollector(doc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>()
                    .First(v => v.ViewFamily == ViewFamily.FloorPlan);
                ViewPlan.Create(doc, plan.Id, level.Id);
                t.Commit();
            }
            HostPrompts.Clear();
            return doc;
        }

        private static List<FamilyInstance> Plants(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting)
                .Cast<FamilyInstance>().OrderBy(p => p.Id.IntegerValue).ToList();
        }

        private static XYZ Point(FamilyInstance plant) => ((LocationPoint)plant.Location).Point;

        /// <summary>
        /// Places plants with the dialog: the default families are loaded on the prompt, the
        /// placement is chosen, spacing, height and width typed, and the picks answered.
        /// </summary>
        private static void PlacePlants(Document doc, string placement, string spacing, params string[] picks)
        {
            HostPrompts.Enqueue(picks);
            new FormDriver()
                .On<WarningOptionsForm>(f =>
                {
                    FormDriver.Set(f, "m_WarningOptions0", true);
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<PlacePlantForm>(f =>
                {
                    FormDriver.Set(f, placement, true);
                    FormDriver.Set(f, "m_PlantSpacingTextBox", spacing);
                    FormDriver.Set(f, "m_PlantHeightTextBox", "6'");
                    FormDriver.Set(f, "m_PlantWidthTextBox", "4'");
                    FormDriver.Set(f, "m_CreatePlantGroupTagCheckBox", false);
                    FormDriver.Click(f, "m_InsertButton");
                })
                .On<PlacePlantForm>(f => FormDriver.Click(f, "m_CancelButton"))
                .Run(() => new PlantCreation(doc).Run());
        }

        [Fact]
        public void PlacePlantsAlongADrawnLine()
        {
            Document doc = NewProject();
            PlacePlants(doc, "m_HedgeRowRadioButton", "10'", "0 0 0", "35 0 0");
            List<FamilyInstance> plants = Plants(doc);
            // One every 10 feet from the start point, none past the end of the 35 foot line.
            Assert.Equal(new[] { 0.0, 10.0, 20.0, 30.0 }, plants.Select(p => Math.Round(Point(p).X, 6)));
            Assert.All(plants, p => Assert.Equal(0.0, Point(p).Y, 6));
            Assert.All(plants, p => Assert.Equal(6.0, p.LookupParameter(RevitParameters.PlantHeightPlantFamilyParameter).AsDouble(), 6));
            Assert.All(plants, p => Assert.Equal(4.0, p.LookupParameter(RevitParameters.PlantWidthPlantFamilyParameter).AsDouble(), 6));
            // The temporary line drawn between the picks is gone.
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).ToElements());
        }
    }
}
