using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Form = System.Windows.Forms.Form;
using DraviLix;
using SITES.Utilities;
using Xunit;

namespace SITES.Tests
{
    /// <summary>
    /// The seven family managers, each run from its command: a family is added from its
    /// template with two types, one type is modified, the family is copied, and Save loads both
    /// into the project with the values given.
    /// </summary>
    public class FamilyManagerTests
    {
        /// <summary>The host's stand-in with the add-in started (settings of its own) and a new project open.</summary>
        private static RevitHost.Host StartHost()
        {
            RevitHost.Host host = new RevitHost.Host();
            host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SITES.addin"));
            // Settings of its own, so that no template found by an earlier test is remembered.
            ApplicationUtility.Initialize(host.ControlledApplication, "Software\\Sites Tests\\families-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "", host.UIControlledApplication.MainWindowHandle, RevitProduct.SITES);
            host.OpenNewProject();
            return host;
        }

        /// <summary>Sets the value cell of the type dialog's row that stands for a parameter.</summary>
        private static void SetRow(Form dialog, string parameterName, string value)
        {
            foreach (QuantumListView list in Rows(dialog))
            {
                foreach (ListViewItem item in list.Items)
                {
                    if (item.Name == parameterName)
                        item.SubItems[1].Text = value;
                }
            }
        }

        private static IEnumerable<QuantumListView> Rows(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is QuantumListView list)
                    yield return list;
                foreach (QuantumListView inner in Rows(child))
                    yield return inner;
            }
        }

        /// <summary>The type dialog: names the type, gives the parameter a value and clicks OK.</summary>
        private static Action<AddModifyFamilyForm> TypeStep(string typeName, string parameterName, string value)
        {
            return dialog =>
            {
                SetRow(dialog, RevitParameters.TypeNamePlantFamilyType, typeName);
                SetRow(dialog, parameterName, value);
                FormDriver.Click(dialog, "m_ButtonOk");
            };
        }

        /// <summary>
        /// Runs the command and walks the manager: Add (two types, then the first one modified),
        /// Copy, Save. Returns the project's symbols of the two families by family name.
        /// </summary>
        private static Dictionary<string, List<FamilySymbol>> AddModifyCopySave(IExternalCommand command, string familyName, string parameterName)
        {
            string folder = Path.Combine(Path.GetTempPath(), "sites-families-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RevitHost.Host host = StartHost();
            new FormDriver()
                .On<FamilyManagerForm>(manager =>
                {
                    FormDriver.Click(manager, "m_AddButton");
                    // The new family is the selected row; Copy copies it and opens its types.
                    FormDriver.Click(manager, "m_CopyButton");
                    FormDriver.Click(manager, "m_SaveButton");
                })
                .On<NewFamilyForm>(form =>
                {
                    FormDriver.Set(form, "m_FileTxt", folder + "\\" + familyName + ".rfa");
                    FormDriver.Click(form, "m_OkButton");
                })
                .On<TypeManagerForm>(types =>
                {
                    FormDriver.Click(types, "m_AddButton");
                    FormDriver.Click(types, "m_AddButton");
                    FormDriver.Find<ListView>(types, "m_TypeListView").Items[0].Selected = true;
                    FormDriver.Click(types, "m_ModifyButton");
                    FormDriver.Click(types, "m_OkButton");
                })
                .On(TypeStep("Type A", parameterName, "3"))
                .On(TypeStep("Type B", parameterName, "4"))
                .On(TypeStep("Type A", parameterName, "5"))
                .On<CopyFamilyForm>(form => FormDriver.Click(form, "m_OkButton"))
                .On<TypeManagerForm>(types => FormDriver.Click(types, "m_OkButton"))
                .Run(() => host.Run(command, out string message));

            Document project = host.UIApplication.ActiveUIDocument.Document;
            return new FilteredElementCollector(project).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .GroupBy(symbol => symbol.Family.Name)
                .ToDictionary(group => group.Key, group => group.OrderBy(symbol => symbol.Name).ToList());
        }

        /// <summary>Both families are in the project with Type A (modified) and Type B and their values.</summary>
        private static void CheckFamilies(IExternalCommand command, IxnelixID kind, string familyName, string parameterName)
        {
            Dictionary<string, List<FamilySymbol>> families = AddModifyCopySave(command, familyName, parameterName);
            foreach (string name in new[] { familyName, "Copy of " + familyName })
            {
                Assert.True(families.ContainsKey(name), name + " not loaded; families: " + string.Join(", ", families.Keys));
                List<FamilySymbol> symbols = families[name];
                Assert.Equal(new[] { "Type A", "Type B" }, symbols.Select(symbol => symbol.Name));
                Assert.Equal(Convert.ToInt32(kind).ToString("000"), symbols[0].LookupParameter(RevitParameters.SiteworksIDFamilyParameter).AsString());
                Assert.Equal(5.0, symbols[0].LookupParameter(parameterName).AsDouble(), 6);
                Assert.Equal(4.0, symbols[1].LookupParameter(parameterName).AsDouble(), 6);
            }
        }

        /// <summary>
        /// The type dialog refuses an empty type name and a name another type has (in any case),
        /// with the code's messages, and stays open; a valid name is taken.
        /// </summary>
        [Fact]
        public void TypeNameRefusals()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sites-families-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RevitHost.Host host = StartHost();
            StringWriter console = new StringWriter();
            TextWriter stdout = Console.Out;
            Console.SetOut(console);
            try
            {
                new FormDriver()
                    .On<FamilyManagerForm>(manager =>
                    {
                        FormDriver.Click(manager, "m_AddButton");
                        FormDriver.Click(manager, "m_CloseButton");
                    })
                    .On<NewFamilyForm>(form =>
                    {
                        FormDriver.Set(form, "m_FileTxt", folder + "\\Curb R.rfa");
                        FormDriver.Click(form, "m_OkButton");
                    })
                    .On<TypeManagerForm>(types =>
                    {
                        FormDriver.Click(types, "m_AddButton");
                        FormDriver.Click(types, "m_AddButton");
                        Assert.Equal(1, FormDriver.Find<ListView>(types, "m_TypeListView").Items.Count);
                        FormDriver.Click(types, "m_CancelButton");
                    })
                    .On<AddModifyFamilyForm>(dialog =>
                    {
                        SetRow(dialog, RevitParameters.TypeNamePlantFamilyType, "");
                        FormDriver.Click(dialog, "m_ButtonOk");
                        Assert.Equal(DialogResult.None, dialog.DialogResult);
                        SetRow(dialog, RevitParameters.TypeNamePlantFamilyType, "Type A");
                        FormDriver.Click(dialog, "m_ButtonOk");
                    })
                    .On<AddModifyFamilyForm>(dialog =>
                    {
                        SetRow(dialog, RevitParameters.TypeNamePlantFamilyType, "type a");
                        FormDriver.Click(dialog, "m_ButtonOk");
                        Assert.Equal(DialogResult.None, dialog.DialogResult);
                        FormDriver.Click(dialog, "m_ButtonCancel");
                    })
                    .Run(() => host.Run(new SITES.CurbFamilyManagerCommand(), out string message));
            }
            finally
            {
                Console.SetOut(stdout);
            }
            Assert.Contains(EPShared.LocalRM.GetString("TypeNameMissing"), console.ToString());
            Assert.Contains(EPShared.LocalRM.GetString("DuplicateTypeNameMessage"), console.ToString());
        }

        /// <summary>
        /// With the rows sorted by name, a family added ahead of the project's own is the one
        /// whose types open, and it is saved with them.
        /// </summary>
        [Fact]
        public void AddedFamilyOpensWhenTheRowsAreSorted()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sites-families-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RevitHost.Host host = StartHost();
            Document project = host.UIApplication.ActiveUIDocument.Document;
            string street = Path.Combine(folder, "Street.rfa");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Library", "Site", "Street.rfa"), street);
            using (Transaction t = new Transaction(project, "Load"))
            {
                t.Start();
                Assert.True(project.LoadFamily(street, out Family family));
                t.Commit();
            }
            new FormDriver()
                .On<FamilyManagerForm>(manager =>
                {
                    // The name column's header is clicked.
                    ListView rows = FormDriver.Find<ListView>(manager, "m_FamilyManagerListView");
                    typeof(ListView).GetMethod("OnColumnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rows, new object[] { new ColumnClickEventArgs(0) });
                    FormDriver.Click(manager, "m_AddButton");
                    FormDriver.Click(manager, "m_SaveButton");
                    FormDriver.Click(manager, "m_CloseButton");
                })
                .On<NewFamilyForm>(form =>
                {
                    FormDriver.Set(form, "m_FileTxt", folder + "\\A Street.rfa");
                    FormDriver.Click(form, "m_OkButton");
                })
                .On<TypeManagerForm>(types =>
                {
                    // The new family has no types yet.
                    Assert.Empty(FormDriver.Find<ListView>(types, "m_TypeListView").Items);
                    FormDriver.Click(types, "m_AddButton");
                    FormDriver.Click(types, "m_OkButton");
                })
                .On(TypeStep("Type A", RevitParameters.StreetLaneWidthParameter, "3"))
                .Run(() => host.Run(new SITES.StreetsFamilyManagerCommand(), out string message));

            FamilySymbol added = new FilteredElementCollector(project).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>()
                .Single(symbol => symbol.Family.Name == "A Street");
            Assert.Equal("Type A", added.Name);
            Assert.Equal(3.0, added.LookupParameter(RevitParameters.StreetLaneWidthParameter).AsDouble(), 6);
        }

        /// <summary>
        /// The copy dialog with its path cleared (after another was typed) stays open on OK, and
        /// after Cancel no family has been copied.
        /// </summary>
        [Fact]
        public void CopyWithThePathClearedStaysOpen()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sites-families-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            RevitHost.Host host = StartHost();
            Document project = host.UIApplication.ActiveUIDocument.Document;
            using (Transaction t = new Transaction(project, "Load"))
            {
                t.Start();
                Assert.True(project.LoadFamily(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Library", "Site", "Curb.rfa"), out Family family));
                t.Commit();
            }
            new FormDriver()
                .On<FamilyManagerForm>(manager =>
                {
                    FormDriver.Find<ListView>(manager, "m_FamilyManagerListView").Items[0].Selected = true;
                    FormDriver.Click(manager, "m_CopyButton");
                    FormDriver.Click(manager, "m_CloseButton");
                })
                .On<CopyFamilyForm>(form =>
                {
                    // typed, left, then cleared and left again
                    TextBox path = FormDriver.Find<TextBox>(form, "m_FileTxt");
                    foreach (string text in new[] { folder + "\\Curb B.rfa", "" })
                    {
                        path.Focus();
                        path.Text = text;
                        form.SelectNextControl(path, true, true, true, true);
                    }
                    FormDriver.Click(form, "m_OkButton");
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    FormDriver.Click(form, "m_CancelButton");
                })
                .Run(() => host.Run(new SITES.CurbFamilyManagerCommand(), out string message));

            Assert.Empty(Directory.GetFiles(folder));
            Assert.Equal(new[] { "Curb" }, new FilteredElementCollector(project).OfClass(typeof(Family)).Select(family => family.Name));
        }

        [Fact]
        public void StreetsFamilyManager() => CheckFamilies(new SITES.StreetsFamilyManagerCommand(), IxnelixID.Street, "Street A", RevitParameters.StreetLaneWidthParameter);

        [Fact]
        public void SoftTerrainFamilyManager() => CheckFamilies(new SITES.SoftTerrainFamilyManagerCommand(), IxnelixID.SoftTerrain, "Soft Terrain A", RevitParameters.SoftTerrainLeftOffsetWidthParameter);

        [Fact]
        public void CurbFamilyManager() => CheckFamilies(new SITES.CurbFamilyManagerCommand(), IxnelixID.Curb, "Curb A", RevitParameters.CurbGutterHeightParameter);

        [Fact]
        public void SidewalkFamilyManager() => CheckFamilies(new SITES.SidewalkFamilyManagerCommand(), IxnelixID.Sidewalk, "Sidewalk A", RevitParameters.SideWalkWidthParameter);

        [Fact]
        public void RetainingWallFamilyManager() => CheckFamilies(new SITES.RetainingWallFamilyManagerCommand(), IxnelixID.RetainingWall, "Retaining Wall A", RevitParameters.RetainingWallHeightParameter);

        [Fact]
        public void StepsFamilyManager() => CheckFamilies(new SITES.StepsFamilyManagerCommand(), IxnelixID.Steps, "Steps A", RevitParameters.StepsHeightParameter);

        [Fact]
        public void ParkingLotFamilyManager() => CheckFamilies(new SITES.ParkingLotFamilyManagerCommand(), IxnelixID.ParkingLot, "Parking Lot A", RevitParameters.ParkingLotPavementDepthParameter);
    }
}
