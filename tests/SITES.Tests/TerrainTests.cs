using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using DraviLix;
using Xunit;

namespace SITES.Tests
{
    /// <summary>
    /// The terrain jobs through their entry points: LandXML import and export, setting the base
    /// toposurface, converting an object to a toposurface; and the parser's units, the import's
    /// positioning and the refusals they rest on.
    /// </summary>
    public class TerrainTests
    {
        private static readonly string s_DataFile = Path.Combine(Path.GetDirectoryName(typeof(TerrainTests).Assembly.Location), "Data", "Terrain.xml");

        /// <summary>A project as the host opens one, with the add-in's settings set up.</summary>
        private static Document NewProject()
        {
            var application = new Autodesk.Revit.ApplicationServices.Application();
            ApplicationUtility.Initialize(new Autodesk.Revit.ApplicationServices.ControlledApplication(application),
                @"Software\SITES Tests\Terrain", "Terrain.ini", "", IntPtr.Zero, RevitProduct.SITES);
            HostPrompts.Clear();
            return application.NewProjectDocument(DisplayUnit.IMPERIAL);
        }

        private static List<T> All<T>(Document doc) where T : Element =>
            new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        private static string Mark(Element e) => e.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString();

        private static TopographySurface Surface(Document doc, string mark) =>
            All<TopographySurface>(doc).Single(s => Mark(s) == mark);

        /// <summary>Placements of a type whose "Siteworks ID" is the code, with the surface each names.</summary>
        private static List<string> PlacedSurfaces(Document doc, IxnelixID code) =>
            All<FamilyInstance>(doc).Where(fi => fi.Symbol.LookupParameter("Siteworks ID")?.AsString() == ((int)code).ToString("000"))
                                    .Select(fi => fi.LookupParameter("UniqueID").AsString()).ToList();

        /// <summary>Runs the import of the test file with the positioning given.</summary>
        private static void Import(Document doc, LandXMLImportOptions positioning, bool alignments = true)
        {
            new FormDriver()
                .On<ImportLandXMLManager>(f =>
                {
                    FormDriver.Set(f, "m_FileNameTextBox", s_DataFile);
                    FormDriver.Set(f, "m_PositioningComboBox", (int)positioning);
                    FormDriver.Set(f, "m_AlignmentsCheckBox", alignments);
                    FormDriver.Click(f, "m_OKButton");
                })
                .On<LandXMLTypeList>(f =>
                {
                    foreach (ListViewItem item in FormDriver.Find<ListView>(f, "m_LandXMLTypeListView").Items)
                        item.Selected = true;
                    FormDriver.Click(f, "m_ButtonOk");
                })
                .On<SurfaceInformation>(f => FormDriver.Click(f, "m_ButtonOk"))
                .On<SurfaceInformation>(f => FormDriver.Click(f, "m_ButtonOk"))
                .On<LandXMLTypeList>(f => { if (alignments) FormDriver.Click(f, "m_ButtonOk"); })
                .Run(() => new ImportLandXMLClass(doc).Run());
        }

        [Fact]
        public void ImportLandXMLCreatesTheSurfacesTheirPlacementsAndTheAlignment()
        {
            Document doc = NewProject();
            Import(doc, LandXMLImportOptions.AutoOriginToOrigin);

            // Northing first in the file: x is the easting. A point referenced by number comes
            // from CgPoints.
            TopographySurface eg = Surface(doc, "EG");
            Assert.Equal(5, eg.GetPoints().Count);
            Assert.Contains(eg.GetPoints(), p => p.IsAlmostEqualTo(new XYZ(2050, 5050, 102.5)));
            TopographySurface fg = Surface(doc, "FG");
            Assert.Contains(fg.GetPoints(), p => p.IsAlmostEqualTo(new XYZ(2100, 5100, 106)));

            Assert.Equal(new[] { eg.UniqueId, fg.UniqueId }.OrderBy(s => s), PlacedSurfaces(doc, IxnelixID.LandXMLSurfacePlacement).OrderBy(s => s));

            List<Curve> curves = All<CurveElement>(doc).Select(c => c.GeometryCurve).ToList();
            Assert.Equal(2, curves.Count);
            Line line = curves.OfType<Line>().Single();
            Assert.True(line.GetEndPoint(1).IsAlmostEqualTo(new XYZ(2000, 5100, 0)));
            Arc arc = curves.OfType<Arc>().Single();
            Assert.Equal(100.0, arc.Radius, 6);
            Assert.True(arc.Center.IsAlmostEqualTo(new XYZ(2100, 5100, 0)));
        }
    }
}
