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
            host.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SITES.addin"));
            ApplicationUtility.Initialize(host.ControlledApplication, "Software\\Sites Tests\\companion-" + Guid.NewGuid().ToString("N"), "SitesRevit.ini", "", host.UIControlledApplication.MainWindowHandle, RevitProduct.SITES);
            host.Application.SharedParametersFilename = Path.Combine(Path.GetTempPath(), "sites-companion-" + Guid.NewGuid().ToString("N") + ".txt");
            host.OpenNewProject();
            HostPrompts.Clear();
            return host;
        }

        [Theory]
        [InlineData("LocatePlantsCommand", typeof(PlacePlantForm), true)]
        [InlineData("ConvertPlantsCommand", typeof(ConvertPlantForm), true)]
        [InlineData("ModifyPlantsCommand", typeof(ModifyPlantForm), true)]
        [InlineData("AssignPatioWalkCommand", typeof(PlantMixForm), true)]
        [InlineData("PlantMixFamilyManagerCommand", typeof(PlantMixFamilyManager), false)]
        [InlineData("PatioWalkFamilyManagerCommand", typeof(PlantMixFamilyManager), false)]
        [InlineData("PlantFamilyManagerCommand", typeof(PlantViewForm), false)]
        public void CommandOpensItsDialog(string command, Type dialog, bool familiesNotLoaded)
        {
            RevitHost.Host host = Start();
            FormDriver driver = new FormDriver();
            // On a new project the placing jobs first offer to load their families.
            if (familiesNotLoaded)
                driver.On<WarningOptionsForm>(f => FormDriver.Click(f, DialogResult.Cancel));
            driver.On<Form>(f =>
            {
                Assert.IsType(dialog, f);
                FormDriver.Click(f, DialogResult.Cancel);
            });
            Assert.Equal(Result.Succeeded, driver.Run(() => host.Run(command)));
        }

        [Theory]
        [InlineData("PlantMixReportCommand", "PlantMixReportNoFamilyMessage")]
        [InlineData("PatioWalkReportCommand", "PatiowalkReportNoFamilyMessage")]
        [InlineData("PlantBookletCommand", "PlantBookletNoFamilyMessage")]
        [InlineData("GrowthSimulationCommand", "GrowthSimulationNoFamilyMessage")]
        public void CommandOnAProjectWithoutItsFamiliesSaysSo(string command, string message)
        {
            RevitHost.Host host = Start();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(Result.Succeeded, host.Run(command));
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains(EPShared.LocalRM.GetString(message), output.ToString());
        }
    }
}
