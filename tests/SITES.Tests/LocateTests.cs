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
    /// The Locate jobs on a project whose base surface is a plane rising 1 in 20 to the east:
    /// the dialog is filled and Insert clicked, the host line drawn through the host's prompts.
    /// </summary>
    public class LocateTests
    {
        private static Host s_Host;
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(SiteComponentCreation).Assembly.Location);

        /// <summary>A new project with a 200 x 200 surface (z = x / 20) set as the base surface.</summary>
        private static Document NewProjectWithBaseSurface()
        {
            if (s_Host == null)
            {
                s_Host = new Host();
                s_Host.Start(Path.Combine(s_Folder, "SITES.addin"));
                if (ApplicationUtility.Settings == null)
                {
                    // The host's main window owns the add-in's progress windows.
                    ApplicationUtility.Initialize(s_Host.ControlledApplication, @"Software\SITES Tests", "SitesRevit.ini", "Site Designer for Revit.chm", new System.Windows.Forms.Form().Handle, RevitProduct.SITES);
                }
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

        /// <summary>Loads a family the add-in ships (Data/Library/...) into the project.</summary>
        private static void LoadFamily(Document doc, string file)
        {
            using (var t = new Transaction(doc, "Load"))
            {
                t.Start();
                Family family;
                Assert.True(doc.LoadFamily(Path.Combine(s_Folder, "Data", "Library", file), out family));
                t.Commit();
            }
        }

        /// <summary>
        /// Runs the job on the project's base and proposed surfaces, answering the host's prompts
        /// with the answers; the driver's steps fill the dialog, and the dialog shown again after
        /// the placement is closed.
        /// </summary>
        private static void Locate(Document doc, IxnelixID id, FormDriver driver, params string[] answers)
        {
            TopographySurfaceContainer baseSurface = null, proposedSurface = null;
            FamilyInstance basePlacement = null, proposedPlacement = null;
            TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref baseSurface, ref basePlacement, ref proposedSurface, ref proposedPlacement);
            HostPrompts.Clear();
            HostPrompts.Enqueue(answers);
            driver.On<VelraRio>(form => FormDriver.Click(form, DialogResult.Cancel))
                  .Run(() => new SiteComponentCreation(doc, baseSurface, basePlacement, proposedSurface, proposedPlacement, id).Run());
            Assert.Equal(0, HostPrompts.Count);
        }

        /// <summary>The site component placements of the component of that name.</summary>
        private static List<FamilyInstance> Markers(Document doc, string name)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_GenericModel)
                .Cast<FamilyInstance>()
                .Where(fi => fi.LookupParameter(RevitParameters.SiteComponentNameFamilyParameter)?.AsString() == name)
                .ToList();
        }

        private static TopographySurface ProposedSurface(Document doc)
        {
            TopographySurfaceContainer proposed = null;
            FamilyInstance placement = null;
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref proposed, ref placement);
            return proposed.TopographySurface;
        }

        [Fact]
        public void LocateStreetDrawsTheHostLineGradesAndBuildsTheForm()
        {
            Document doc = NewProjectWithBaseSurface();
            LoadFamily(doc, Path.Combine("Site", "Street.rfa"));

            Locate(doc, IxnelixID.Street, new FormDriver().On<LocateSiteComponentForm>(form =>
            {
                Assert.Equal("Street - 1", FormDriver.Find<TextBox>(form, "m_NameTextBox").Text);
                FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
                FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
                FormDriver.Set(form, "m_RelativeElevationTextBox", "0");
                FormDriver.Click(form, "m_InsertButton");
            }), "50 100 0", "150 100 0", "");

            List<FamilyInstance> markers = Markers(doc, "Street - 1");
            Assert.Single(markers);
            Assert.Equal("102", markers[0].LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter).AsString());
            // Graded: the crown line lies a pavement depth (0.5) under the ground along the street.
            Assert.Contains(ProposedSurface(doc).GetPoints(), p => p.X > 60 && p.X < 140 && Math.Abs(p.Y - 100) < 1e-6 && Math.Abs(p.Z - (p.X / 20 - 0.5)) < 1e-6);
            string formId = markers[0].LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter).AsString();
            Assert.IsType<DirectShape>(doc.GetElement(formId));
        }
    }
}
