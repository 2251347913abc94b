/*
 * Drives the plant jobs end to end on a new project: place, convert, modify, grow and booklet.
 * Each test builds a fresh document, queues its answers to picks in HostPrompts, and queues one
 * FormDriver handler for each time a form appears, in the order the forms appear. It then runs the
 * job and checks the plants' positions, types and size parameters. Plants are always read back in
 * element id order, so list indexes follow the order in which they were placed. One test calls
 * GrowthSimulation.GrownSize directly to check the growth arithmetic.
 */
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
            // The Guid gives every test its own settings path, so no test starts from values
            // another test left behind.
            ApplicationUtility.Initialize(host.ControlledApplication, "Software\\Sites Tests\\plants-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "", host.UIControlledApplication.MainWindowHandle, RevitProduct.SITES);
            // The user's shared parameter file, not made yet: the jobs copy the add-in's there.
            host.Application.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "sites-plants-" + Guid.NewGuid().ToString("N") + ".txt");
            Document doc = host.OpenNewProject();
            // Drops any answers still queued by an earlier test, so this test's picks get only its
            // own answers.
            HostPrompts.Clear();
            return doc;
        }

        /// <summary>The add-in's conifers loaded and plants of its types placed at the points (x, y), by type name.</summary>
        private static void PlacedConifers(Document doc, params (string type, double x, double y)[] plants)
        {
            using (Transaction t = new Transaction(doc, "Plants"))
            {
                t.Start();
                Family family;
                // With no plants given, this only loads the family.
                doc.LoadFamily(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Library", "Planting", "Conifer", "LC Conifers.rfa"), out family);
                // A new project is taken to have Level 1 as its first level.
                Level level = new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().First();
                foreach (var plant in plants)
                {
                    // First throws if the family has no type of that name, which fails the test at
                    // setup.
                    FamilySymbol symbol = family.GetFamilySymbolIds().Select(id => (FamilySymbol)doc.GetElement(id)).First(s => s.Name == plant.type);
                    // A type must be activated before an instance of it can be placed.
                    symbol.Activate();
                    doc.Create.NewFamilyInstance(new XYZ(plant.x, plant.y, 0), symbol, level, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                }
                t.Commit();
            }
        }

        /// <summary>
        /// AsDouble gives the value in Revit's internal units, feet, so "6'" typed in a form reads
        /// back as 6.0. A missing parameter makes LookupParameter return null, and the call then
        /// throws.
        /// </summary>
        private static double Parameter(Element e, string name) => e.LookupParameter(name).AsDouble();

        private static List<FamilyInstance> Plants(Document doc)
        {
            // Sorting by id gives creation order, which the tests rely on when they index
            // plants[0] or plants[2].
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Planting)
                .Cast<FamilyInstance>().OrderBy(p => p.Id.IntegerValue).ToList();
        }

        /// <summary>
        /// Assumes a point-based plant; any other kind of location makes the cast throw.
        /// </summary>
        private static XYZ Point(FamilyInstance plant) => ((LocationPoint)plant.Location).Point;

        /// <summary>The prompt for families not loaded yet: load the default ones.</summary>
        private static void LoadDefaultFamilies(WarningOptionsForm prompt)
        {
            FormDriver.Set(prompt, "m_WarningOptions0", true);
            FormDriver.Click(prompt, "m_OKButton");
        }

        [Fact]
        public void PlacePlantsAlongADrawnLineAndAtPoints()
        {
            Document doc = NewProject();
            // A 35 foot line drawn from two picks, then two single plants picked until the picking ends.
            HostPrompts.Enqueue("0 0 0", "21 28 0", "5 5 0", "-7 12 0", "");
            new FormDriver()
                .On<WarningOptionsForm>(LoadDefaultFamilies)
                .On<PlacePlantForm>(f =>
                {
                    // The first appearance of the form places the hedge row along the picked line.
                    FormDriver.Set(f, "m_HedgeRowRadioButton", true);
                    FormDriver.Set(f, "m_PlantSpacingTextBox", "10'");
                    FormDriver.Set(f, "m_PlantHeightTextBox", "6'");
                    FormDriver.Set(f, "m_PlantWidthTextBox", "4'");
                    FormDriver.Set(f, "m_CreatePlantGroupTagCheckBox", false);
                    FormDriver.Click(f, "m_InsertButton");
                })
                .On<PlacePlantForm>(f =>
                {
                    // The second appearance switches to single plants, picked one after another.
                    FormDriver.Set(f, "m_SingleRadioButton", true);
                    FormDriver.Set(f, "m_ChainRadioButton", true);
                    FormDriver.Click(f, "m_InsertButton");
                })
                .On<PlacePlantForm>(f => FormDriver.Click(f, "m_CancelButton"))
                .Run(() => new PlantCreation(doc).Run());

            List<FamilyInstance> plants = Plants(doc);
            // One every 10 feet along the line from its start, none past its end; then the points.
            Assert.Equal(new[] { "0,0", "6,8", "12,16", "18,24", "5,5", "-7,12" },
                         plants.Select(p => Math.Round(Point(p).X, 6) + "," + Math.Round(Point(p).Y, 6)));
            Assert.All(plants, p => Assert.Equal(6.0, Parameter(p, RevitParameters.PlantHeightPlantFamilyParameter), 6));
            Assert.All(plants, p => Assert.Equal(4.0, Parameter(p, RevitParameters.PlantWidthPlantFamilyParameter), 6));
            // The temporary line drawn between the picks is gone.
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).ToElements());
        }

        [Fact]
        public void ConvertCirclesToPlants()
        {
            Document doc = NewProject();
            PlacedConifers(doc);
            using (Transaction t = new Transaction(doc, "Circles"))
            {
                t.Start();
                SketchPlane plane = SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, XYZ.Zero));
                foreach (XYZ centre in new[] { new XYZ(10, 10, 0), new XYZ(20, 10, 0) })
                    doc.Create.NewModelCurve(Arc.Create(Plane.CreateByNormalAndOrigin(XYZ.BasisZ, centre), 1.5, 0, 2 * Math.PI), plane);
                // An open arc is no plant.
                doc.Create.NewModelCurve(Arc.Create(new XYZ(30, 0, 0), new XYZ(34, 0, 0), new XYZ(32, 2, 0)), plane);
                t.Commit();
            }
            new FormDriver()
                .On<WarningOptionsForm>(LoadDefaultFamilies)
                .On<ConvertPlantForm>(f =>
                {
                    FormDriver.Set(f, "m_AllCirclesRadioButton", true);
                    FormDriver.Set(f, "m_PlantNameComboBox", "Eastern White Pine");
                    FormDriver.Set(f, "m_CreatePlantGroupTagCheckBox", false);
                    FormDriver.Set(f, "m_DeleteExistingCheckBox", true);
                    FormDriver.Click(f, "m_InsertButton");
                })
                .On<ConvertPlantForm>(f => FormDriver.Click(f, "m_CancelButton"))
                .Run(() => new ConvertPlant(doc).Run());

            List<FamilyInstance> plants = Plants(doc);
            // The circle centres are whole numbers, so the positions are compared without
            // rounding.
            Assert.Equal(new[] { "10,10", "20,10" }, plants.Select(p => Point(p).X + "," + Point(p).Y));
            Assert.All(plants, p => Assert.Equal("Eastern White Pine", p.Symbol.Name));
            // The plant is as wide as the circle.
            Assert.All(plants, p => Assert.Equal(3.0, Parameter(p, RevitParameters.PlantWidthPlantFamilyParameter), 6));
            // The circles are gone, the arc stays.
            Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(CurveElement)).ToElements());
        }

        [Fact]
        public void ModifyThePlantsOfAPickedPlantsType()
        {
            Document doc = NewProject();
            PlacedConifers(doc, ("Colorado Blue Spruce", 0, 0), ("Eastern White Pine", 10, 0), ("Colorado Blue Spruce", 20, 0));
            List<FamilyInstance> plants = Plants(doc);
            // The pick fills the existing type; Apply changes every plant of that type.
            HostPrompts.Enqueue(plants[2].Id.IntegerValue.ToString());
            new FormDriver()
                .On<ModifyPlantForm>(f => FormDriver.Click(f, "m_PickPlantButton"))
                .On<ModifyPlantForm>(f =>
                {
                    FormDriver.Set(f, "m_AllInstancesRadioButton", true);
                    FormDriver.Set(f, "m_ModifyPlantHeightCheckBox", true);
                    FormDriver.Set(f, "m_PlantHeightTextBox", "9'");
                    FormDriver.Set(f, "m_ModifyPlantWidthCheckBox", true);
                    FormDriver.Set(f, "m_PlantWidthTextBox", "5'");
                    FormDriver.Click(f, "m_ApplyButton");
                })
                .On<ModifyPlantForm>(f => FormDriver.Click(f, "m_CancelButton"))
                .Run(() => new ModifyPlant(doc).Run());

            // The pine is of another type and keeps its own height of 12 and width of 8. Both
            // spruces take 9 and 5.
            Assert.Equal(new[] { 9.0, 12.0, 9.0 }, plants.Select(p => Parameter(p, RevitParameters.PlantHeightPlantFamilyParameter)));
            Assert.Equal(new[] { 5.0, 8.0, 5.0 }, plants.Select(p => Parameter(p, RevitParameters.PlantWidthPlantFamilyParameter)));
        }

        [Fact]
        public void ModifyAllPlantsOfATypeLeavesTheSameNamedTypeOfAnotherFamily()
        {
            Document doc = NewProject();
            PlacedConifers(doc, ("Colorado Blue Spruce", 0, 0), ("Colorado Blue Spruce", 10, 0));
            // A second planting family with the same type names.
            string copy = Path.Combine(Path.GetTempPath(), "sites-plants-" + Guid.NewGuid().ToString("N"), "Other Conifers.rfa");
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            // The copy loads as a second family with the same type names, under its own family
            // name.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Library", "Planting", "Conifer", "LC Conifers.rfa"), copy);
            using (Transaction t = new Transaction(doc, "Other plant"))
            {
                t.Start();
                Family other;
                doc.LoadFamily(copy, out other);
                FamilySymbol symbol = other.GetFamilySymbolIds().Select(id => (FamilySymbol)doc.GetElement(id)).First(s => s.Name == "Colorado Blue Spruce");
                symbol.Activate();
                doc.Create.NewFamilyInstance(new XYZ(20, 0, 0), symbol, new FilteredElementCollector(doc).OfClass(typeof(Level)).Cast<Level>().First(),
                                             Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                t.Commit();
            }
            List<FamilyInstance> plants = Plants(doc);
            HostPrompts.Enqueue(plants[0].Id.IntegerValue.ToString());
            new FormDriver()
                .On<ModifyPlantForm>(f => FormDriver.Click(f, "m_PickPlantButton"))
                .On<ModifyPlantForm>(f =>
                {
                    FormDriver.Set(f, "m_AllInstancesRadioButton", true);
                    FormDriver.Set(f, "m_ModifyPlantHeightCheckBox", true);
                    FormDriver.Set(f, "m_PlantHeightTextBox", "9'");
                    FormDriver.Click(f, "m_ApplyButton");
                })
                .On<ModifyPlantForm>(f => FormDriver.Click(f, "m_CancelButton"))
                .Run(() => new ModifyPlant(doc).Run());

            // Only the picked plant's family is changed.
            Assert.Equal(new[] { 9.0, 9.0, 10.0 }, plants.Select(p => Parameter(p, RevitParameters.PlantHeightPlantFamilyParameter)));
        }

        [Fact]
        public void GrowPlantsByTenYears()
        {
            Document doc = NewProject();
            PlacedConifers(doc, ("Colorado Blue Spruce", 0, 0), ("Eastern White Pine", 10, 0), ("Colorado Blue Spruce", 20, 0));
            new FormDriver()
                .On<GrowthSimulationForm>(f =>
                {
                    ListView types = FormDriver.Find<ListView>(f, "m_TypeListView");
                    // The service life comes from the type; the maximum size is given here.
                    Assert.Equal(new[] { "50", "40" }, types.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
                    types.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Colorado Blue Spruce").Selected = true;
                    // The click opens PlantGrowthModify, which the next handler fills in and
                    // closes before the click returns.
                    FormDriver.Click(f, "m_ModifyButton");
                    FormDriver.Set(f, "m_AgeTextBox", "10");
                    FormDriver.Set(f, "m_AllInstancesRadioButton", true);
                    FormDriver.Click(f, "m_PlantGrowthApply");
                })
                .On<PlantGrowthModify>(f =>
                {
                    // Single also checks that the dialog holds exactly one such list.
                    ListView rows = f.Controls.OfType<PlantGrowthListView>().Single();
                    // As the asserted results show, row 1 sets the maximum height and row 2 the
                    // maximum width.
                    rows.Items[1].SubItems[1].Text = "30'";
                    rows.Items[2].SubItems[1].Text = "10'";
                    FormDriver.Click(f, "m_ButtonOk");
                })
                .Run(() => new GrowthSimulation(doc).Run());

            // Ten years of a fifty-year life: a fifth of the maximum; the pine is not chosen.
            List<FamilyInstance> plants = Plants(doc);
            // 30 × 10 / 50 = 6 for the height and 10 × 10 / 50 = 2 for the width. The pine keeps
            // 12 and 8.
            Assert.Equal(new[] { 6.0, 12.0, 6.0 }, plants.Select(p => Math.Round(Parameter(p, RevitParameters.PlantHeightPlantFamilyParameter), 6)));
            Assert.Equal(new[] { 2.0, 8.0, 2.0 }, plants.Select(p => Math.Round(Parameter(p, RevitParameters.PlantWidthPlantFamilyParameter), 6)));
        }

        [Fact]
        public void GrowTheSelectedTypeAfterSortingTheList()
        {
            Document doc = NewProject();
            PlacedConifers(doc, ("Colorado Blue Spruce", 0, 0), ("Eastern White Pine", 10, 0));
            new FormDriver()
                .On<GrowthSimulationForm>(f =>
                {
                    ListView types = FormDriver.Find<ListView>(f, "m_TypeListView");
                    // A click on the service life header puts the pine (40) before the spruce (50).
                    typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(types, new object[] { new ColumnClickEventArgs(2) });
                    Assert.Equal(new[] { "40", "50" }, types.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
                    types.Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == "Colorado Blue Spruce").Selected = true;
                    FormDriver.Click(f, "m_ModifyButton");
                    // The chosen row is the one edited and shown again.
                    Assert.Equal(new[] { "Eastern White Pine", "Colorado Blue Spruce" }, types.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                    // Column 3 shows the maximum height just typed in PlantGrowthModify, formatted
                    // back as feet and inches.
                    Assert.Equal("30' - 0\"", types.SelectedItems[0].SubItems[3].Text);
                    FormDriver.Set(f, "m_AgeTextBox", "10");
                    FormDriver.Set(f, "m_AllInstancesRadioButton", true);
                    FormDriver.Click(f, "m_PlantGrowthApply");
                })
                .On<PlantGrowthModify>(f =>
                {
                    ListView rows = f.Controls.OfType<PlantGrowthListView>().Single();
                    rows.Items[1].SubItems[1].Text = "30'";
                    rows.Items[2].SubItems[1].Text = "10'";
                    FormDriver.Click(f, "m_ButtonOk");
                })
                .Run(() => new GrowthSimulation(doc).Run());

            // The spruce, the row chosen, grows; the pine keeps its size.
            List<FamilyInstance> plants = Plants(doc);
            // The same numbers as the unsorted test, which shows that the edit went to the
            // selected spruce and not to the row at the spruce's old index.
            Assert.Equal(new[] { 6.0, 12.0 }, plants.Select(p => Math.Round(Parameter(p, RevitParameters.PlantHeightPlantFamilyParameter), 6)));
            Assert.Equal(new[] { 2.0, 8.0 }, plants.Select(p => Math.Round(Parameter(p, RevitParameters.PlantWidthPlantFamilyParameter), 6)));
        }

        [Fact]
        public void GrowthIsInProportionToAgeUpToTheMaximum()
        {
            // The size is the maximum times age over service life, capped at the maximum. For
            // example, 30 × 25 / 50 = 15, and at age 80 the result stays at 30.
            Assert.Equal(0.0, GrowthSimulation.GrownSize(30, 50, 0));
            Assert.Equal(15.0, GrowthSimulation.GrownSize(30, 50, 25));
            Assert.Equal(30.0, GrowthSimulation.GrownSize(30, 50, 50));
            Assert.Equal(30.0, GrowthSimulation.GrownSize(30, 50, 80));
        }

        [Fact]
        public void PrintABookletOfThePlants()
        {
            Document doc = NewProject();
            PlacedConifers(doc, ("Colorado Blue Spruce", 0, 0), ("Eastern White Pine", 10, 0));
            string booklet = null;
            string file = Path.Combine(Path.GetTempPath(), "sites-booklet-" + Guid.NewGuid().ToString("N") + ".txt");
            new FormDriver()
                .On<PlantBookletForm>(f =>
                {
                    FormDriver.Set(f, "m_AllInstancesRadioButton", true);
                    // Picking fills the list, and the form shows again with the booklet text
                    // built.
                    FormDriver.Click(f, "m_PickButton");
                })
                .On<PlantBookletForm>(f =>
                {
                    Assert.Equal(2, FormDriver.Find<ListView>(f, "m_PlantListView").Items.Count);
                    booklet = FormDriver.Find<TextBox>(f, "m_BookletTextBox").Text;
                    // Export opens the save dialog handled below, titled "Plant Booklet". Close
                    // then ends the job.
                    FormDriver.Click(f, "m_ExportButton");
                    FormDriver.Click(f, "m_CloseButton");
                })
                .On("Plant Booklet", save =>
                {
                    // The file dialog: the file name box is the plain combo box still empty.
                    save.Controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = file;
                    // The button is found as "Save".
                    FormDriver.Click(save, "Save");
                })
                .Run(() => new PlantBooklet(doc).Run());

            // A page a plant: its family and type, its parameters and its type's.
            Assert.Contains("LC Conifers : Colorado Blue Spruce", booklet);
            Assert.Contains("LC Conifers : Eastern White Pine", booklet);
            // ScientificName belongs to the pine's type, and Plant Height 10' to the spruce. Both
            // appear, so a page holds its type's parameters as well as the plant's own.
            Assert.Contains("ScientificName (String):\tPinus strobus", booklet);
            Assert.Contains("Plant Height (Double):\t10'", booklet);
            // Export saves it.
            Assert.Equal(booklet, File.ReadAllText(file));
        }
    }
}
