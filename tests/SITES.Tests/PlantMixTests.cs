/*
 * Drives the plant mix, patio walk and plant family dialogs end to end on a started Revit host and
 * checks what they leave in the project and in exported files. Each test starts its own host
 * through StartHost, which gives it a fresh project, its own settings key and shared parameter
 * file, and an empty prompt queue. Where a dialog needs it, the test then draws a subregion with
 * AddSubregion. A FormDriver handler is registered for each form type the command will show, and
 * the command runs under Run while those handlers fill in and close the forms. Picks the host asks
 * for are queued in HostPrompts before the command runs. Results are read back with element
 * collectors, from report CSV lines, or from console output.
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
    /// Plant mixes and patio walks: assigned to a subregion and reported, their family manager,
    /// and a plant family made from a drawing.
    /// </summary>
    public class PlantMixTests
    {
        private static RevitHost.Host StartHost()
        {
            // Each test builds its own host, so no project or document state carries from one test
            // to the next.
            RevitHost.Host host = new RevitHost.Host();
            host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SITES.addin"));
            // A fresh GUID in the settings key gives each host its own stored settings, so one
            // test's saved choices cannot change another's dialogs.
            ApplicationUtility.Initialize(host.ControlledApplication, "Software\\Sites Tests\\plantmix-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "", host.UIControlledApplication.MainWindowHandle, RevitProduct.SITES);
            // The user's shared parameter file, not made yet: the plant jobs copy the add-in's there.
            host.Application.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "sites-plantmix-" + Guid.NewGuid().ToString("N") + ".txt");
            // The project has to be open before the tests read ActiveUIDocument.
            host.OpenNewProject();
            // Prompt answers queued by an earlier test would otherwise be consumed by this test's
            // first pick.
            HostPrompts.Clear();
            return host;
        }

        /// <summary>A flat toposurface with a 40 x 50 ft subregion on it, as the user draws them.</summary>
        private static TopographySurface AddSubregion(Document doc)
        {
            // Creating elements changes the document, so it must happen inside a started
            // transaction. The region is returned only after Commit.
            using (Transaction t = new Transaction(doc, "Regions"))
            {
                t.Start();
                // The host surface is a flat 100 x 100 ft square at elevation 10.
                TopographySurface surface = TopographySurface.Create(doc, new List<XYZ> { new XYZ(0, 0, 10), new XYZ(100, 0, 10), new XYZ(100, 100, 10), new XYZ(0, 100, 10) });
                // Corners from (10,10) to (50,60) make the region 40 ft wide and 50 ft deep, or
                // 2000 sq ft. Passing surface.Id makes the host surface its parent, and the tests'
                // area and edge figures are derived from these corners.
                TopographySurface region = doc.AddElement(new TopographySurface(doc, new List<XYZ> { new XYZ(10, 10, 10), new XYZ(50, 10, 10), new XYZ(50, 60, 10), new XYZ(10, 60, 10) }, surface.Id));
                t.Commit();
                return region;
            }
        }

        /// <summary>Assigns the default family of the kind to the region, picked at the host's prompt.</summary>
        private static void Assign(Document doc, CreateDialogType kind, Element region, string regionName)
        {
            // The region's element id, as text, answers the host's pick prompt. It must be queued
            // before Run, because the command asks for the pick while it runs.
            HostPrompts.Enqueue(region.Id.IntegerValue.ToString());
            new FormDriver()
                .On<WarningOptionsForm>(form =>
                {
                    // The first warning option is ticked before OK so the command goes on to the
                    // mix form.
                    FormDriver.Set(form, "m_WarningOptions0", true);
                    FormDriver.Click(form, "m_OKButton");
                })
                .On<PlantMixForm>(form =>
                {
                    // Index 0 chooses the first family in the combo box, which the tests take to
                    // be the sample mix.
                    FormDriver.Set(form, "m_PlantMixComboBox", 0);
                    FormDriver.Set(form, "m_RegionName", regionName);
                    FormDriver.Click(form, "m_OKButton");
                })
                .Run(() => new CreatePlantMix(kind, doc).Run());
        }

        /// <summary>Shows the report and exports all three sections; gives the exported lines.</summary>
        private static List<string> Report(Document doc, IxnelixID kind)
        {
            // a folder and a file name, as the dialog checks them
            string file = Path.GetTempPath().TrimEnd('/') + "\\sites-mix-" + Guid.NewGuid().ToString("N") + ".csv";
            // The handler ticks all three section boxes and the comma format, exports, and then
            // closes. Closing is what lets ShowDialog return, so the file is read only after the
            // export has run.
            new FormDriver()
                .On<IxnelixMixReport>(form =>
                {
                    FormDriver.Set(form, "m_ExportFileTextBox", file);
                    FormDriver.Set(form, "m_CommaExportRadioButton", true);
                    FormDriver.Set(form, "m_ExportFamilyCheckBox", true);
                    FormDriver.Set(form, "m_ExportRegionCheckBox", true);
                    FormDriver.Set(form, "m_ExportTypeCheckBox", true);
                    FormDriver.Click(form, "m_ExportButton");
                    FormDriver.Click(form, "m_CloseButton");
                })
                .Run(() =>
                {
                    bool ok = false;
                    // The constructor reports through its ref flag whether it could build the
                    // report. The test fails on that flag before any dialog is shown.
                    IxnelixMixReport report = new IxnelixMixReport(kind, doc, ref ok);
                    Assert.True(ok);
                    report.ShowDialog();
                });
            // If the export wrote nothing, ReadAllLines throws and the test fails at this point.
            return File.ReadAllLines(file).ToList();
        }

        [Fact]
        public void PlantMixAssignedToASubregionIsReported()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            TopographySurface region = AddSubregion(doc);

            Assign(doc, CreateDialogType.PlantMix, region, "Front Lawn");

            // Single fails unless assigning left exactly one family instance in the project.
            FamilyInstance mix = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            Assert.Equal("Sample Plant Mix - Turf mix", mix.Symbol.Family.Name);
            Assert.Equal("Front Lawn", mix.LookupParameter("Region Name").AsString());
            // The mix is tied to its region through the region's UniqueId, stored in a parameter
            // on the instance.
            Assert.Equal(region.UniqueId, mix.LookupParameter("UniqueID").AsString());
            Assert.True(mix.IsHidden(doc.ActiveView));

            // 2000 sq ft at 0.5 ft square spacing is 8000 plants, shared by the types' percentages
            List<string> lines = Report(doc, IxnelixID.PlantMix);
            // Each row is quoted name, parameter and value. Only a section's first row carries the
            // region or type name, and the rows after it start with an empty field.
            Assert.Contains("\"Front Lawn\",\"Region Area\",\"N/A\"", lines);
            Assert.Contains("\"\",\"Subregion Projected Area\",\"2000.00\"", lines);
            Assert.Contains("\"\",\"Quantity of Kentucky Bluegrass\",\"4800\"", lines);
            Assert.Contains("\"\",\"Quantity of Perennial Ryegrass\",\"2400\"", lines);
            Assert.Contains("\"\",\"Quantity of Creeping Red Fescue\",\"800\"", lines);
            Assert.Contains("\"Kentucky Bluegrass\",\"Plant Scientific Name\",\"Poa pratensis\"", lines);
        }

        [Fact]
        public void PlantMixLoadedInTheDialogIsTheOneAssigned()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            TopographySurface region = AddSubregion(doc);
            // a mix of the user's own, beside the sample the job loads first
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Library", "Sample Plant Mix - Turf mix.rfa");
            // The sample is copied under a new name into a folder of its own, so the family name
            // in the project can only have come from the copied file.
            string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sites-mix-" + Guid.NewGuid().ToString("N"))).FullName, "Meadow Mix.rfa");
            File.Copy(sample, file);

            HostPrompts.Enqueue(region.Id.IntegerValue.ToString());
            new FormDriver()
                .On<WarningOptionsForm>(form =>
                {
                    FormDriver.Set(form, "m_WarningOptions0", true);
                    FormDriver.Click(form, "m_OKButton");
                })
                .On<PlantMixForm>(form =>
                {
                    // Load opens the file dialog answered by the "Select" handler below, which
                    // replaces the combo box choice made in Assign.
                    FormDriver.Click(form, "m_LoadFamilyButton");
                    FormDriver.Set(form, "m_RegionName", "Meadow");
                    FormDriver.Click(form, "m_OKButton");
                })
                .On("Select", dialog =>
                {
                    // the file name box, beside its label
                    Label label = FormDriver.Find<Label>(dialog, "File name:");
                    // The file name box carries no name, so it is located by position. It is the
                    // combo box to the right of the label whose top and bottom overlap the
                    // label's.
                    label.Parent.Controls.OfType<ComboBox>().Where(c => c.Left > label.Left && c.Top < label.Bottom && c.Bottom > label.Top).First().Text = file;
                    FormDriver.Click(dialog, "Open");
                })
                .Run(() => new CreatePlantMix(CreateDialogType.PlantMix, doc).Run());

            FamilyInstance mix = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            // This checks that the family assigned is the one picked in the dialog, not the sample
            // the job loaded first.
            Assert.Equal("Meadow Mix", mix.Symbol.Family.Name);
        }

        [Fact]
        public void PatioWalkWithEdgingReportsVolumesAndMowingStrip()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            TopographySurface region = AddSubregion(doc);

            Assign(doc, CreateDialogType.PatioWalk, region, "Terrace");

            // 2000 sq ft 4 in thick; the edged type less its 8 in mowing strip along the 180 ft edge
            List<string> lines = Report(doc, IxnelixID.PatioWalk);
            Assert.Contains("\"Terrace\",\"Region Area\",\"N/A\"", lines);
            Assert.Contains("\"\",\"Concrete Patio Volume\",\"666.67\"", lines);
            // The length is exported in feet-and-inches form. In CSV the value's own inch mark is
            // doubled inside its quotes.
            Assert.Contains("\"\",\"Edging Length\",\"180' - 0\"\"\"", lines);
            Assert.Contains("\"\",\"Mowing Strip Area\",\"118.22\"", lines);
            Assert.Contains("\"\",\"Brick Edging Volume\",\"627.26\"", lines);
        }

        /// <summary>Types a value into a text box and moves on, as a user does.</summary>
        private static void Type(Form form, string name, string value)
        {
            // Handlers that read a value when focus leaves the box, like the symbol file box in
            // the drawing test, see it only after focus has moved on.
            TextBox box = FormDriver.Find<TextBox>(form, name);
            box.Focus();
            box.Text = value;
            // The arguments mean forward, tab stops only, nested controls included, and wrap
            // around. Moving focus this way makes the box raise its leave events.
            form.SelectNextControl(box, true, true, true, true);
        }

        /// <summary>Sets the value cell of the type dialog's row for a parameter.</summary>
        private static void SetRow(Form dialog, string parameterName, string value)
        {
            // Single throws unless the dialog has exactly one such list among its direct child
            // controls.
            QuantumListView list = dialog.Controls.OfType<QuantumListView>().Single();
            // Items are looked up by key, here the parameter name. Column 1 holds the value. A
            // name with no row gives null, and the assignment then throws.
            list.Items[parameterName].SubItems[1].Text = value;
        }

        [Fact]
        public void PlantMixFamilyManagerSavesANewMixFromTheSample()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            string sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Library", "Sample Plant Mix - Turf mix.rfa");
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sites-mix-" + Guid.NewGuid().ToString("N"))).FullName;
            new FormDriver()
                .On<PlantMixFamilyManager>(manager =>
                {
                    // The source box is filled first because Add, Search and Equal below act on
                    // the mix the source file provides.
                    Type(manager, "m_SourceTxtBox", sample);
                    FormDriver.Click(manager, "m_AddButton");
                    FormDriver.Click(manager, "m_SearchButton");
                    // Equal gives every type the same share. With six types that is 100 / 6, which
                    // must read back as exactly 16.67 for the check below.
                    FormDriver.Click(manager, "m_EqualButton");
                    // Every type is selected before saving, so all of them go into the new family.
                    foreach (ListViewItem item in FormDriver.Find<ListView>(manager, "m_MixListView").Items)
                        item.Selected = true;
                    Type(manager, "m_DestinationTextBox", folder + "\\Meadow Mix.rfa");
                    FormDriver.Click(manager, "m_SaveFamilyButton");
                    FormDriver.Click(manager, "m_CancelButton");
                })
                .On<AddModifyMix>(dialog =>
                {
                    // The type built from these rows is named common name, slash, scientific name,
                    // as the expected "Yarrow/Achillea millefolium" shows.
                    SetRow(dialog, "Plant Scientific Name", "Achillea millefolium");
                    SetRow(dialog, "Plant Common Name", "Yarrow");
                    FormDriver.Click(dialog, "m_ButtonOk");
                })
                .On<PlantMixSearchForm>(search =>
                {
                    // plants from a list: a mix takes the plants' names and no more
                    FormDriver.Set(search, "m_SingleFileRadioButton", true);
                    FormDriver.Set(search, "m_CommaSingleFileRadioButton", true);
                    // The list is read when the box is left, which fills the plant list that is
                    // selected below.
                    Type(search, "m_SingleFileTextBox", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Oaks.csv"));
                    foreach (ListViewItem item in FormDriver.Find<ListView>(search, "m_PlantListView").Items)
                        item.Selected = true;
                    FormDriver.Click(search, "m_SaveFamilyButton");
                })
                .Run(() => new PlantMixFamilyManager(DialogType.PlantMix, doc).ShowDialog());

            // the sample's three types, the new one and the two found, shared equally, in a plant mix family
            List<FamilySymbol> types = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(symbol => symbol.Family.Name == "Meadow Mix").ToList();
            // That makes six types: the sample's three, the one added in the dialog and the two
            // oaks from the list.
            Assert.Equal(new[] { "Creeping Red Fescue", "Kentucky Bluegrass", "Perennial Ryegrass", "Red Oak", "White Oak", "Yarrow/Achillea millefolium" },
                         types.Select(symbol => symbol.Name).OrderBy(name => name));
            Assert.All(types, symbol => Assert.Equal(16.67, symbol.LookupParameter("Percentage").AsDouble()));
            Assert.All(types, symbol => Assert.Equal("001", symbol.LookupParameter("IxnelixID").AsString()));
            FamilySymbol yarrow = types.Single(symbol => symbol.Name.StartsWith("Yarrow"));
            // Spacing method and spacing were never set in the dialog, so these are the values a
            // type added there is given without them.
            Assert.Equal("Triangular", yarrow.LookupParameter("Spacing Method").AsString());
            Assert.Equal(1.0, yarrow.LookupParameter("Plant Spacing").AsDouble());
        }

        [Fact]
        public void PlantFamilyMadeFromADrawing()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sites-dwg-" + Guid.NewGuid().ToString("N"))).FullName;
            string symbol = folder + "\\Oak Symbol.rfa";
            new FormDriver()
                .On<PlantViewForm>(form =>
                {
                    FormDriver.Set(form, "m_SingleFileRadioButton", true);
                    FormDriver.Set(form, "m_CommaSingleFileRadioButton", true);
                    Type(form, "m_SingleFileTextBox", Path.Combine(data, "Oaks.csv"));
                    FormDriver.Set(form, "m_CreateSymbolFromDWGCheckBox", true);
                    // This opens the drawing form handled below. When it closes, the new symbol
                    // family's path is in place for the steps that follow.
                    FormDriver.Click(form, "m_DWGSymbolBaseButton");
                    // the new symbol family's name is in the symbol file box: it is read when left
                    FormDriver.Set(form, "m_CreateSymbolFromDWGCheckBox", false);
                    Type(form, "m_FamilySymbolFileTextBox", symbol);
                    foreach (ListViewItem item in FormDriver.Find<ListView>(form, "m_PlantListView").Items)
                        item.Selected = true;
                    Type(form, "m_DestinationFileTextBox", folder + "\\Oaks.rfa");
                    FormDriver.Click(form, "m_SaveFamilyButton");
                    FormDriver.Click(form, "m_CancelButton");
                })
                .On<PlantDWGCreatorForm>(form =>
                {
                    // the drawing is previewed when its name is typed, then made a family
                    Type(form, "m_DrawingFileTextBox", Path.Combine(data, "Oak Symbol.dwg"));
                    Type(form, "m_FilenameTextBox", symbol);
                    FormDriver.Click(form, "m_OKButton");
                })
                .Run(() => new PlantFamilyCreation(doc).Run());

            // the plant family has the list's types and the drawing, in the plan, from its symbol
            // family; the preview's import is gone from the project
            List<FamilySymbol> oaks = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(type => type.Family.Name == "Oaks").OrderBy(type => type.Name).ToList();
            Assert.Equal(new[] { "Red Oak", "White Oak" }, oaks.Select(type => type.Name));
            // Types are ordered by name, so index 0 is Red Oak. The growth life values follow the
            // same order.
            Assert.Equal("Quercus rubra", oaks[0].LookupParameter("Description").AsString());
            Assert.Equal(new[] { "80", "120" }, oaks.Select(type => type.LookupParameter("Growth Service Life").AsString()));
            // The import made for the preview must have been removed from the project. Only the
            // families keep the drawing.
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)));
            foreach (string family in new[] { symbol, folder + "\\Oaks.rfa" })
            {
                // Both the symbol family and the plant family are opened to check that each holds
                // exactly one import of the drawing.
                Document familyDoc = host.Application.OpenDocumentFile(family);
                ImportInstance drawing = new FilteredElementCollector(familyDoc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().Single();
                Assert.Equal("Oak Symbol.dwg", Path.GetFileName(drawing.FilePath));
                // A drawing owned by the view named "Ref. Level" is placed in that plan view only,
                // not across the model.
                Assert.Equal("Ref. Level", familyDoc.GetElement(drawing.OwnerViewId).Name);
                // The family files are closed unsaved, so opening them changes nothing on disk.
                familyDoc.Close(false);
            }
        }

        /// <summary>
        /// A drawing previewed, then a drawing name with no file behind it: the import warning is
        /// shown and the preview cleared, the dialog goes on (a transaction can start, a drawing can
        /// be previewed again), and Close leaves no import in the project.
        /// </summary>
        [Fact]
        public void DrawingNotFoundLeavesNoTransactionOpen()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "sites-dwg-" + Guid.NewGuid().ToString("N"))).FullName;
            // The host writes the task dialog it shows to the console. Capturing the console is
            // how the warning's text is checked below.
            StringWriter console = new StringWriter();
            TextWriter stdout = Console.Out;
            // Console.Out is process wide, so it is restored in the finally block even when an
            // assertion inside fails.
            Console.SetOut(console);
            try
            {
                new FormDriver()
                    .On<PlantViewForm>(form =>
                    {
                        FormDriver.Set(form, "m_SingleFileRadioButton", true);
                        FormDriver.Set(form, "m_CommaSingleFileRadioButton", true);
                        Type(form, "m_SingleFileTextBox", Path.Combine(data, "Oaks.csv"));
                        FormDriver.Set(form, "m_CreateSymbolFromDWGCheckBox", true);
                        FormDriver.Click(form, "m_DWGSymbolBaseButton");
                        FormDriver.Click(form, "m_CancelButton");
                    })
                    .On<PlantDWGCreatorForm>(form =>
                    {
                        // A real drawing is previewed first, so the missing one that follows has a
                        // preview to clear.
                        Type(form, "m_DrawingFileTextBox", Path.Combine(data, "Oak Symbol.dwg"));
                        Type(form, "m_DrawingFileTextBox", Path.Combine(folder, "Missing.dwg"));
                        // After the failed import, no import from either preview may be left in
                        // the project.
                        Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)));
                        using (Transaction t = new Transaction(doc, "After the preview"))
                        {
                            // Start returns Started only when no other transaction is open on the
                            // document. A failed import that left its own transaction open would
                            // fail this check.
                            Assert.Equal(TransactionStatus.Started, t.Start());
                            t.RollBack();
                        }
                        // Previewing again after the failure must still work and must leave
                        // exactly one import.
                        Type(form, "m_DrawingFileTextBox", Path.Combine(data, "Oak Symbol.dwg"));
                        Assert.Single(new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)));
                        // Close, unlike OK, makes no family, and it must also remove the preview
                        // import.
                        FormDriver.Click(form, "m_CloseButton");
                    })
                    .Run(() => new PlantFamilyCreation(doc).Run());
            }
            finally
            {
                Console.SetOut(stdout);
            }

            // The expected text is built from the same resource strings the warning uses, around
            // the missing file's name, so it holds whatever language the resources hold.
            Assert.Contains("TaskDialog '" + EPShared.LocalRM.GetString("ImportString") + "' (warning): "
                + EPShared.LocalRM.GetString("CannotImport_String") + "Missing.dwg" + EPShared.LocalRM.GetString("_InSettingString"), console.ToString());
            Assert.Empty(new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)));
        }

        [Fact]
        public void PlantKeptThroughASearchStaysWhenTheColumnsChange()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            List<string> rows = null;
            new FormDriver()
                .On<PlantViewForm>(form =>
                {
                    FormDriver.Set(form, "m_SingleFileRadioButton", true);
                    FormDriver.Set(form, "m_CommaSingleFileRadioButton", true);
                    Type(form, "m_SingleFileTextBox", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Oaks.csv"));
                    ListView list = FormDriver.Find<ListView>(form, "m_PlantListView");
                    // Only the first plant is selected before the search and the column change.
                    // The check below needs both plants still listed after them.
                    list.Items[0].Selected = true;
                    FormDriver.Click(form, "m_SearchButton");
                    FormDriver.Click(form, "m_ColumnDisplayButton");
                    // The rows are read while the form is still open, before Cancel closes it, and
                    // each row's Tag carries its plant name.
                    rows = list.Items.Cast<ListViewItem>().Select(item => (string)item.Tag).OrderBy(name => name).ToList();
                    FormDriver.Click(form, "m_CancelButton");
                })
                .On<PlantSearchForm>(search => FormDriver.Click(search, "m_FindButton"))
                .On<PlantFieldsForm>(fields => FormDriver.Click(fields, "m_OKButton"))
                .Run(() => new PlantFamilyCreation(doc).Run());

            Assert.Equal(new[] { "Red Oak", "White Oak" }, rows);
        }

        /// <summary>The pixels a sketch draws on a white 200 x 200 image: their bounding box.</summary>
        private static System.Drawing.Rectangle Drawn(Sketch3D sketch)
        {
            // The image size here must match the sketch's DisplayBBox of 200 x 200 so that the
            // fitted drawing lands inside the image.
            using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(200, 200))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
                {
                    g.Clear(System.Drawing.Color.White);
                    sketch.Draw(g);
                }
                // These start values are an inverted box. If nothing is drawn, the result has a
                // negative width and height.
                int minX = 200, minY = 200, maxX = -1, maxY = -1;
                for (int x = 0; x < 200; x++)
                    for (int y = 0; y < 200; y++)
                        if (image.GetPixel(x, y).R < 128)
                        {
                            minX = Math.Min(minX, x); maxX = Math.Max(maxX, x);
                            minY = Math.Min(minY, y); maxY = Math.Max(maxY, y);
                        }
                // Width and height come out as max minus min. A one-pixel-thick line therefore
                // measures 0, and a width or height of at most 1 means a line.
                return System.Drawing.Rectangle.FromLTRB(minX, minY, maxX, maxY);
            }
        }

        [Fact]
        public void PreviewFitsTheWireframeTurnsAndZoomsIt()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            TopographySurface region = AddSubregion(doc);
            // The wireframe comes from the region drawn by AddSubregion, as seen from the active
            // view.
            Sketch3D sketch = new Sketch3D(new GeometryData(host.Application, region, doc.ActiveView).Data3D);
            int updates = 0;
            // The count checked at the end is the number of times the sketch raised this event
            // while the steps below ran.
            sketch.UpdateViewEvent += () => updates++;
            sketch.DisplayBBox = new System.Drawing.RectangleF(0, 0, 200, 200);

            // from the top the 40 x 50 ft region fills nine tenths of the box's height, centred
            System.Drawing.Rectangle top = Drawn(sketch);
            Assert.InRange(top.Height, 178, 181);
            Assert.InRange(top.Width, 142, 145);
            Assert.InRange(top.X + top.Width / 2, 98, 102);

            // the flat region seen from the front is a line; zooming out shrinks it
            sketch.Data3D.SetViewDirection(Graphics3DData.ViewDirections.Front);
            System.Drawing.Rectangle front = Drawn(sketch);
            Assert.True(front.Height <= 1, "front " + front);
            sketch.Zoom(false);
            // The zoomed-out line is measured against its width before Zoom(false).
            Assert.True(Drawn(sketch).Width < front.Width);

            // a turn about the screen's vertical axis keeps it a line, about the horizontal opens it
            sketch.Data3D.RotateY(true);
            // A turn about the vertical screen axis keeps every point of the flat region at the
            // same screen height.
            Assert.True(Drawn(sketch).Height <= 1);
            sketch.Data3D.RotateX(true);
            Assert.True(Drawn(sketch).Height > 5);
            // The assertion fixes how many times the event fired over these steps, so a step that
            // raises it more or less often breaks the test.
            Assert.Equal(5, updates);
        }
    }
}
