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
            RevitHost.Host host = new RevitHost.Host();
            host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SITES.addin"));
            ApplicationUtility.Initialize(host.ControlledApplication, "Software\\Sites Tests\\plantmix-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "", host.UIControlledApplication.MainWindowHandle, RevitProduct.SITES);
            host.OpenNewProject();
            HostPrompts.Clear();
            return host;
        }

        /// <summary>A flat toposurface with a 40 x 50 ft subregion on it, as the user draws them.</summary>
        private static TopographySurface AddSubregion(Document doc)
        {
            using (Transaction t = new Transaction(doc, "Regions"))
            {
                t.Start();
                TopographySurface surface = TopographySurface.Create(doc, new List<XYZ> { new XYZ(0, 0, 10), new XYZ(100, 0, 10), new XYZ(100, 100, 10), new XYZ(0, 100, 10) });
                TopographySurface region = doc.AddElement(new TopographySurface(doc, new List<XYZ> { new XYZ(10, 10, 10), new XYZ(50, 10, 10), new XYZ(50, 60, 10), new XYZ(10, 60, 10) }, surface.Id));
                t.Commit();
                return region;
            }
        }

        /// <summary>Assigns the default family of the kind to the region, picked at the host's prompt.</summary>
        private static void Assign(Document doc, CreateDialogType kind, Element region, string regionName)
        {
            HostPrompts.Enqueue(region.Id.IntegerValue.ToString());
            new FormDriver()
                .On<WarningOptionsForm>(form =>
                {
                    FormDriver.Set(form, "m_WarningOptions0", true);
                    FormDriver.Click(form, "m_OKButton");
                })
                .On<PlantMixForm>(form =>
                {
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
            bool ok = false;
            IxnelixMixReport report = null;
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
                    report = new IxnelixMixReport(kind, doc, ref ok);
                    Assert.True(ok);
                    report.ShowDialog();
                });
            return File.ReadAllLines(file).ToList();
        }

        [Fact]
        public void PlantMixAssignedToASubregionIsReported()
        {
            RevitHost.Host host = StartHost();
            Document doc = host.UIApplication.ActiveUIDocument.Document;
            TopographySurface region = AddSubregion(doc);

            Assign(doc, CreateDialogType.PlantMix, region, "Front Lawn");

            FamilyInstance mix = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            Assert.Equal("Sample Plant Mix - Turf mix", mix.Symbol.Family.Name);
            Assert.Equal("Front Lawn", mix.LookupParameter("Region Name").AsString());
            Assert.Equal(region.UniqueId, mix.LookupParameter("UniqueID").AsString());
            Assert.True(mix.IsHidden(doc.ActiveView));

            // 2000 sq ft at 0.5 ft square spacing is 8000 plants, shared by the types' percentages
            List<string> lines = Report(doc, IxnelixID.PlantMix);
            Assert.Contains("\"Front Lawn\",\"Region Area\",\"N/A\"", lines);
            Assert.Contains("\"\",\"Subregion Projected Area\",\"2000.00\"", lines);
            Assert.Contains("\"\",\"Quantity of Kentucky Bluegrass\",\"4800\"", lines);
            Assert.Contains("\"\",\"Quantity of Perennial Ryegrass\",\"2400\"", lines);
            Assert.Contains("\"\",\"Quantity of Creeping Red Fescue\",\"800\"", lines);
            Assert.Contains("\"Kentucky Bluegrass\",\"Plant Scientific Name\",\"Poa pratensis\"", lines);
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
            Assert.Contains("\"\",\"Edging Length\",\"180' - 0\"\"\"", lines);
            Assert.Contains("\"\",\"Mowing Strip Area\",\"118.22\"", lines);
            Assert.Contains("\"\",\"Brick Edging Volume\",\"627.26\"", lines);
        }

        /// <summary>Types a value into a text box and moves on, as a user does.</summary>
        private static void Type(Form form, string name, string value)
        {
            TextBox box = FormDriver.Find<TextBox>(form, name);
            box.Focus();
            box.Text = value;
            form.SelectNextControl(box, true, true, true, true);
        }

        /// <summary>Sets the value cell of the type dialog's row for a parameter.</summary>
        private static void SetRow(Form dialog, string parameterName, string value)
        {
            QuantumListView list = dialog.Controls.OfType<QuantumListView>().Single();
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
                    Type(manager, "m_SourceTxtBox", sample);
                    FormDriver.Click(manager, "m_AddButton");
                    FormDriver.Click(manager, "m_EqualButton");
                    foreach (ListViewItem item in FormDriver.Find<ListView>(manager, "m_MixListView").Items)
                        item.Selected = true;
                    Type(manager, "m_DestinationTextBox", folder + "\\Meadow Mix.rfa");
                    FormDriver.Click(manager, "m_SaveFamilyButton");
                    FormDriver.Click(manager, "m_CancelButton");
                })
                .On<AddModifyMix>(dialog =>
                {
                    SetRow(dialog, "Plant Scientific Name", "Achillea millefolium");
                    SetRow(dialog, "Plant Common Name", "Yarrow");
                    FormDriver.Click(dialog, "m_ButtonOk");
                })
                .Run(() => new PlantMixFamilyManager(DialogType.PlantMix, doc).ShowDialog());

            // the sample's three types and the new one, shared equally, in a plant mix family
            List<FamilySymbol> types = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Where(symbol => symbol.Family.Name == "Meadow Mix").ToList();
            Assert.Equal(new[] { "Creeping Red Fescue", "Kentucky Bluegrass", "Perennial Ryegrass", "Yarrow/Achillea millefolium" },
                         types.Select(symbol => symbol.Name).OrderBy(name => name));
            Assert.All(types, symbol => Assert.Equal(25.0, symbol.LookupParameter("Percentage").AsDouble()));
            Assert.All(types, symbol => Assert.Equal("001", symbol.LookupParameter("IxnelixID").AsString()));
            FamilySymbol yarrow = types.Single(symbol => symbol.Name.StartsWith("Yarrow"));
            Assert.Equal("Triangular", yarrow.LookupParameter("Spacing Method").AsString());
            Assert.Equal(1.0, yarrow.LookupParameter("Plant Spacing").AsDouble());
        }
    }
}
