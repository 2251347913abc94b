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

        /// <summary>A new project with a 200 x 200 surface (z = x / 20) set as the base surface.</summary>
        private static Document NewProjectWithBaseSurface()
        {
            if (s_Host == null)
            {
                s_Host = new Host();
                s_Host.Start(Path.Combine(s_Folder, "SITES.addin"));
                if (ApplicationUtility.Settings == null)
                {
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

        /// <summary>Loads a family the add-in ships (Data/Library/Site/...) into the project.</summary>
        private static void LoadFamily(Document doc, string file)
        {
            using (var t = new Transaction(doc, "Load"))
            {
                t.Start();
                Family family;
                Assert.True(doc.LoadFamily(Path.Combine(s_Folder, "Data", "Library", "Site", file), out family));
                t.Commit();
            }
        }

        /// <summary>The Locate job places the component along a drawn host line (one segment).</summary>
        private static void Locate(Document doc, IxnelixID id, string family, params string[] points)
        {
            LoadFamily(doc, family);
            TopographySurfaceContainer baseSurface = null, proposedSurface = null;
            FamilyInstance basePlacement = null, proposedPlacement = null;
            TopographySurfaceManagement.FindAndCreateProposedIxnelixTopographySurface(doc, ref baseSurface, ref basePlacement, ref proposedSurface, ref proposedPlacement);
            HostPrompts.Clear();
            HostPrompts.Enqueue(points);
            HostPrompts.Enqueue("");
            new FormDriver()
                .On<LocateSiteComponentForm>(form =>
                {
                    FormDriver.Set(form, "m_DrawHostLineRadioButton", true);
                    FormDriver.Set(form, "m_RelativeElevationRadioButton", true);
                    FormDriver.Set(form, "m_RelativeElevationTextBox", "0");
                    FormDriver.Click(form, "m_InsertButton");
                })
                .On<LocateSiteComponentForm>(form => FormDriver.Click(form, "m_CloseButton"))
                .Run(() => new SiteComponentCreation(doc, baseSurface, basePlacement, proposedSurface, proposedPlacement, id).Run());
            Assert.Equal(0, HostPrompts.Count);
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
        private static CurveElement HostLine(Document doc, FamilyInstance marker)
        {
            return (CurveElement)doc.GetElement(marker.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter).AsString());
        }

        private static TopographySurface ProposedSurface(Document doc)
        {
            TopographySurfaceContainer proposed = null;
            FamilyInstance placement = null;
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, true, ref proposed, ref placement);
            return proposed.TopographySurface;
        }

        /// <summary>
        /// Runs the Modify job: the answers go to the host's prompts (the pick of the host line
        /// first), the steps drive the dialogs.
        /// </summary>
        private static void Modify(Document doc, IxnelixID id, FormDriver driver, params string[] answers)
        {
            HostPrompts.Clear();
            HostPrompts.Enqueue(answers);
            driver.Run(() => new ModifySiteComponent(doc, id).Run());
            Assert.Equal(0, HostPrompts.Count);
        }

        /// <summary>The proposed surface's points that are not points of the base grid, rounded.</summary>
        private static List<string> GradedPoints(Document doc, double dy = 0)
        {
            return ProposedSurface(doc).GetPoints()
                .Where(p => Math.Abs(p.X % 20) > 1e-6 || Math.Abs(p.Y % 20) > 1e-6 || Math.Abs(p.Z - p.X / 20) > 1e-6)
                .Select(p => string.Format("{0:F3} {1:F3} {2:F3}", p.X, p.Y + dy, p.Z)).OrderBy(p => p).ToList();
        }

        [Fact]
        public void ModifyStreetMovesTheStreetAndRegrades()
        {
            Document doc = NewProjectWithBaseSurface();
            Locate(doc, IxnelixID.Street, "Street.rfa", "50 100 0", "150 100 0");
            FamilyInstance marker = Markers(doc, IxnelixID.Street).Single();
            string form = marker.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter).AsString();
            List<string> graded = GradedPoints(doc, 30);
            Assert.NotEmpty(graded);

            Modify(doc, IxnelixID.Street, new FormDriver()
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_MoveButton"))
                .On<ModifySiteComponentForm>(f => FormDriver.Click(f, "m_ApplyButton")),
                HostLine(doc, marker).Id.ToString(), "100 100 0", "100 130 0", "");

            // The street, its form and the proposed surface's grading all moved 30 north (the base rises only eastward).
            marker = Markers(doc, IxnelixID.Street).Single();
            Curve curve = ((LocationCurve)HostLine(doc, marker).Location).Curve;
            Assert.Equal(130.0, curve.GetEndPoint(0).Y, 6);
            Assert.Null(doc.GetElement(form));
            Assert.IsType<DirectShape>(doc.GetElement(marker.LookupParameter(RevitParameters.PrimaryFormIDFamilyParameter).AsString()));
            Assert.Equal(graded, GradedPoints(doc));
        }
    }
}
