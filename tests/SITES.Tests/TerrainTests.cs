/*
 * Runs the terrain jobs against fresh projects. Each test builds a project with NewProject, queues
 * pick answers in HostPrompts and scripts each job's dialogs with a FormDriver. It then checks the
 * surfaces, placements and curves left in the document. Import runs the LandXML import on the data
 * file beside the test assembly with a chosen positioning, while several tests write small LandXML
 * files to the temp folder to reach one case each. Surfaces are found by their Mark, which the
 * import sets to the surface name, and placements by the Siteworks ID of their type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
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
        /// <summary>
        /// The data file is read from the Data folder beside the test assembly.
        /// </summary>
        private static readonly string s_DataFile = Path.Combine(Path.GetDirectoryName(typeof(TerrainTests).Assembly.Location), "Data", "Terrain.xml");

        /// <summary>A project as the host opens one, with the add-in's settings set up.</summary>
        private static Document NewProject()
        {
            // Each project gets a new application object, but the settings key and ini name are
            // the same for every test.
            var application = new Autodesk.Revit.ApplicationServices.Application();
            ApplicationUtility.Initialize(new Autodesk.Revit.ApplicationServices.ControlledApplication(application),
                @"Software\SITES Tests\Terrain", "Terrain.ini", "", IntPtr.Zero, RevitProduct.SITES);
            // Answers left in the queue by an earlier test are dropped, so they cannot answer this
            // test's picks.
            HostPrompts.Clear();
            // The project uses imperial display units.
            return application.NewProjectDocument(DisplayUnit.IMPERIAL);
        }

        private static List<T> All<T>(Document doc) where T : Element =>
            new FilteredElementCollector(doc).OfClass(typeof(T)).Cast<T>().ToList();

        /// <summary>
        /// Surface relies on the import writing the surface name into Mark. Single throws when no
        /// surface has the mark, or when two surfaces share it.
        /// </summary>
        private static string Mark(Element e) => e.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString();

        private static TopographySurface Surface(Document doc, string mark) =>
            All<TopographySurface>(doc).Single(s => Mark(s) == mark);

        /// <summary>Placements of a type whose "Siteworks ID" is the code, with the surface each names.</summary>
        private static List<string> PlacedSurfaces(Document doc, IxnelixID code) =>
            All<FamilyInstance>(doc).Where(fi => fi.Symbol.LookupParameter("Siteworks ID")?.AsString() == ((int)code).ToString("000"))
                                    .Select(fi => fi.LookupParameter("UniqueID").AsString()).ToList();

        /// <summary>Runs the import of the test file with the positioning given.</summary>
        private static void Import(Document doc, LandXMLImportOptions positioning, bool alignments = true, string nameSuffix = "", bool overwrite = false)
        {
            // There is one step per dialog, listed in the order the import opens them: the file
            // dialog, then the type list where every entry is selected, then a naming dialog for
            // each of the two surfaces, and last the alignment list when alignments are on.
            FormDriver driver = new FormDriver()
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
                .On<SurfaceInformation>(f => Name(f, nameSuffix));
            // A surface of the same name and phase is overwritten, the option offered first.
            if (overwrite)
                driver.On<WarningOptionsForm>(f => FormDriver.Click(f, "m_OKButton"));
            // This is the naming dialog for the second surface of the file.
            driver.On<SurfaceInformation>(f => Name(f, nameSuffix));
            if (overwrite)
                driver.On<WarningOptionsForm>(f => FormDriver.Click(f, "m_OKButton"));
            // The second type list, for alignments, is accepted as it opens.
            if (alignments)
                driver.On<LandXMLTypeList>(f => FormDriver.Click(f, "m_ButtonOk"));
            driver.Run(() => new ImportLandXMLClass(doc).Run());
        }

        private static void Name(SurfaceInformation f, string nameSuffix)
        {
            TextBox name = FormDriver.Find<TextBox>(f, "m_NameTextBox");
            // The suffix is appended to the proposed name, so importing EG again with suffix 2
            // creates EG2.
            name.Text = name.Text + nameSuffix;
            FormDriver.Click(f, "m_ButtonOk");
        }

        /// <summary>What the host printed (its task dialogs) while the job ran.</summary>
        private static string HostOutput(Action job)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            // The console is restored even when the job throws.
            try { job(); }
            finally { Console.SetOut(console); }
            return output.ToString();
        }

        [Fact]
        public void ImportLandXMLCreatesTheSurfacesTheirPlacementsAndTheAlignment()
        {
            Document doc = NewProject();
            // Origin to origin leaves the file's coordinates unmoved.
            Import(doc, LandXMLImportOptions.AutoOriginToOrigin);

            // Northing first in the file: x is the easting. A point referenced by number comes
            // from CgPoints.
            TopographySurface eg = Surface(doc, "EG");
            Assert.Equal(5, eg.GetPoints().Count);
            // The expected x of 2050 is the file's easting, and y is its northing.
            Assert.Contains(eg.GetPoints(), p => p.IsAlmostEqualTo(new XYZ(2050, 5050, 102.5)));
            TopographySurface fg = Surface(doc, "FG");
            Assert.Contains(fg.GetPoints(), p => p.IsAlmostEqualTo(new XYZ(2100, 5100, 106)));

            // PlacedSurfaces formats the code as three digits, so an ID of 7 is compared as "007".
            // Types without a Siteworks ID fall out through ?., and each match yields the surface
            // id stored in its UniqueID parameter. There must be exactly one placement per
            // surface; both lists are sorted, so creation order does not matter.
            Assert.Equal(new[] { eg.UniqueId, fg.UniqueId }.OrderBy(s => s), PlacedSurfaces(doc, IxnelixID.LandXMLSurfacePlacement).OrderBy(s => s));

            List<Curve> curves = All<CurveElement>(doc).Select(c => c.GeometryCurve).ToList();
            // The import leaves exactly two curve elements: one line and one arc.
            Assert.Equal(2, curves.Count);
            Line line = curves.OfType<Line>().Single();
            Assert.True(line.GetEndPoint(1).IsAlmostEqualTo(new XYZ(2000, 5100, 0)));
            Arc arc = curves.OfType<Arc>().Single();
            Assert.Equal(100.0, arc.Radius, 6);
            Assert.True(arc.Center.IsAlmostEqualTo(new XYZ(2100, 5100, 0)));
        }

        [Fact]
        public void ImportPositionsTheDataCentreAtTheProjectCentreAtAPickedPointOrAsBefore()
        {
            // An empty project's centre is its origin; the surfaces' centre is (2050, 5050).
            Document doc = NewProject();
            Import(doc, LandXMLImportOptions.AutoCenterToCenter, false);
            // Moving (2050, 5050) onto (0, 0) puts the EG point at (0, 0, 102.5); heights are not
            // moved.
            Assert.Contains(Surface(doc, "EG").GetPoints(), p => p.IsAlmostEqualTo(new XYZ(0, 0, 102.5)));

            // A manual centre is picked once the dialog is closed.
            doc = NewProject();
            // The pick answer is queued before the import starts, and the data centre (2050, 5050)
            // goes to (100, 200).
            HostPrompts.Enqueue("100 200 0");
            Import(doc, LandXMLImportOptions.ManualCenter, false);
            Assert.Contains(Surface(doc, "EG").GetPoints(), p => p.IsAlmostEqualTo(new XYZ(100, 200, 102.5)));

            // The move stored on the first import's placements is used again.
            Import(doc, LandXMLImportOptions.UsePreviousTranslation, false, "2");
            // Suffix 2 gives the second import's EG a new name, EG2, so it does not meet the
            // first; the stored move places it exactly where the first EG went.
            Assert.Contains(Surface(doc, "EG2").GetPoints(), p => p.IsAlmostEqualTo(new XYZ(100, 200, 102.5)));
        }

        [Fact]
        public void ImportRefusesAWrongFileNameAndAFileWithNoSurfaces()
        {
            Document doc = NewProject();
            // A unique temp name keeps runs apart. The file has units and an alignment but no
            // Surfaces element.
            string noSurfaces = Path.Combine(Path.GetTempPath(), "sites-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(noSurfaces, "<LandXML><Units><Imperial linearUnit=\"foot\"/></Units><Alignments><Alignment name=\"A\"/></Alignments></LandXML>");

            string output = HostOutput(() => new FormDriver()
                .On<ImportLandXMLManager>(f =>
                {
                    // All three names are tried in one showing of the dialog, since each refusal
                    // leaves it open. The .txt name fails the extension check, and ChangeExtension
                    // turns .xml into .missing.xml, a file never written. The last file exists but
                    // has no surfaces. Cancel then closes the dialog.
                    foreach (string file in new[] { "site.txt", Path.ChangeExtension(noSurfaces, ".missing.xml"), noSurfaces })
                    {
                        FormDriver.Set(f, "m_FileNameTextBox", file);
                        FormDriver.Click(f, "m_OKButton");
                    }
                    FormDriver.Click(f, "m_CancelButton");
                })
                .Run(() => new ImportLandXMLClass(doc).Run()));

            Assert.Contains(EPShared.LocalRM.GetString("NoXMLExtension"), output);
            Assert.Contains(EPShared.LocalRM.GetString("InvalidXMLFileName"), output);
            Assert.Contains(EPShared.LocalRM.GetString("NoSurfacesInLandXMLString"), output);
            // No attempt created a surface.
            Assert.Empty(All<TopographySurface>(doc));
            File.Delete(noSurfaces);
        }

        [Fact]
        public void ParserReadsMetricUnitsPointReferencesRepeatedNamesAndDmsAngles()
        {
            string file = Path.Combine(Path.GetTempPath(), "sites-" + Guid.NewGuid().ToString("N") + ".xml");
            // Lengths are in metres and angles are written as dd.mm.ss. Point 2 of the first
            // surface refers to CgPoint 7, the name S is used twice and Empty has no points.
            // Alignment A holds one counter-clockwise curve, and B holds a spiral.
            File.WriteAllText(file, "<LandXML><Units><Metric linearUnit=\"meter\" angularUnit=\"decimal dd.mm.ss\"/></Units>" +
                "<CgPoints><CgPoint name=\"7\">10 20 3</CgPoint></CgPoints><Surfaces>" +
                "<Surface name=\"S\"><Definition><Pnts><P id=\"1\">1 2 3</P><P id=\"2\" pntRef=\"7\"/></Pnts></Definition></Surface>" +
                "<Surface name=\"S\"><Definition><Pnts><P id=\"1\">4 5 6</P></Pnts></Definition></Surface>" +
                "<Surface name=\"Empty\"><Definition><Pnts/></Definition></Surface></Surfaces>" +
                "<Alignments><Alignment name=\"A\"><CoordGeom><Curve rot=\"ccw\" radius=\"10\" delta=\"45.3015\">" +
                "<Start>0 0</Start><Center>0 10</Center><End>10 10</End></Curve></CoordGeom></Alignment>" +
                "<Alignment name=\"B\"><CoordGeom><Spiral/></CoordGeom></Alignment></Alignments></LandXML>");
            // Each metric length in the file is expected to be multiplied by m.
            const double m = 3.280839895;
            LandXMLParser parser = new LandXMLParser(file);

            // A repeated name gets a number; a surface with no points is left out.
            parser.ParseLandXMLSurfaces();
            // The second S becomes S1, and Empty is absent.
            Assert.Equal(new[] { "S", "S1" }, parser.Surfaces.Select(x => x.SurfaceName));
            ProgressBarForm progress = null;
            LandXMLSurface surface = parser.Surfaces[0];
            // progress starts null and the call fills it in, which is why it can be closed
            // afterwards.
            parser.ParseLandXMLSurfacePoints(ref surface, ref progress, 3);
            progress.Close();
            // Northing comes first, so "1 2 3" gives x = 2m, y = 1m and z = 3m. Point 2 takes
            // CgPoint 7's "10 20 3" as x = 20m and y = 10m.
            Assert.True(surface.SurfacePoints[0].XYZ.IsAlmostEqualTo(new XYZ(2 * m, 1 * m, 3 * m)));
            Assert.True(surface.SurfacePoints[1].XYZ.IsAlmostEqualTo(new XYZ(20 * m, 10 * m, 3 * m)));

            // An alignment with a spiral is left out.
            parser.ParseLandXMLAlignments();
            // B is dropped, but HasSpiral records that a spiral was seen.
            Assert.True(parser.HasSpiral);
            LandXMLAlignment alignment = parser.Allignments.Single();
            progress = null;
            parser.ParseLandXMLAlignmentSegments(ref alignment, ref progress, 1);
            progress.Close();
            Eps_Arc arc = alignment.Curves.Single();
            // The ccw rotation is read as direction 1.
            Assert.Equal(1, arc.Direction);
            Assert.Equal(10 * m, arc.Radius, 6);
            // delta 45.3015 is read as 45 degrees 30 minutes 15 seconds, which is 45.504167
            // degrees, about 0.794198 radians.
            Assert.Equal((45 + 30 / 60.0 + 15 / 3600.0) * Math.PI / 180.0, arc.Delta, 9);
            File.Delete(file);
        }

        [Fact]
        public void ImportTakesEachRepeatedSurfaceAndEachAlignmentFromItsOwnNode()
        {
            string file = Path.Combine(Path.GetTempPath(), "sites-" + Guid.NewGuid().ToString("N") + ".xml");
            // Every point of a surface sits at height {1}, so the heights show which file node
            // each imported surface came from.
            string surface = "<Surface name=\"{0}\"><Definition><Pnts><P id=\"1\">0 0 {1}</P><P id=\"2\">0 10 {1}</P><P id=\"3\">10 0 {1}</P></Pnts></Definition></Surface>";
            // Written northing first, the alignment line starts at northing 0 and easting {1}, so
            // its start x is {1}.
            string alignment = "<Alignment name=\"{0}\"><CoordGeom><Line><Start>0 {1}</Start><End>100 {1}</End></Line></CoordGeom></Alignment>";
            // The file holds two EG nodes, two FG nodes and two alignments, Road and road, which
            // differ only in case; both alignments must be imported.
            File.WriteAllText(file, "<LandXML><Units><Imperial linearUnit=\"foot\"/></Units><Surfaces>" +
                string.Format(surface, "EG", 1) + string.Format(surface, "EG", 2) + string.Format(surface, "FG", 3) + string.Format(surface, "FG", 4) +
                "</Surfaces><Alignments>" + string.Format(alignment, "Road", 0) + string.Format(alignment, "road", 50) + "</Alignments></LandXML>");
            // The same handler serves both type lists, selecting every surface and every
            // alignment.
            Action<LandXMLTypeList> all = f =>
            {
                foreach (ListViewItem item in FormDriver.Find<ListView>(f, "m_LandXMLTypeListView").Items)
                    item.Selected = true;
                FormDriver.Click(f, "m_ButtonOk");
            };
            Document doc = NewProject();
            FormDriver driver = new FormDriver()
                .On<ImportLandXMLManager>(f =>
                {
                    FormDriver.Set(f, "m_FileNameTextBox", file);
                    FormDriver.Set(f, "m_PositioningComboBox", (int)LandXMLImportOptions.AutoOriginToOrigin);
                    FormDriver.Set(f, "m_AlignmentsCheckBox", true);
                    FormDriver.Click(f, "m_OKButton");
                })
                .On(all);
            // There are four naming dialogs, one per surface node, each accepted with its proposed
            // name.
            for (int i = 0; i < 4; i++)
                driver.On<SurfaceInformation>(f => FormDriver.Click(f, "m_ButtonOk"));
            // The first EG keeps its name and the second becomes EG1. The counter now stands at 1,
            // so the second FG becomes FG2. The surfaces' points must then carry the heights 1, 2,
            // 3 and 4 of their own nodes.
            driver.On(all).Run(() => new ImportLandXMLClass(doc).Run());
            File.Delete(file);

            // The counter that names repeats is shared, so the second FG is "FG2".
            foreach (var named in new[] { Tuple.Create("EG", 1), Tuple.Create("EG1", 2), Tuple.Create("FG", 3), Tuple.Create("FG2", 4) })
                Assert.Equal(new double[] { named.Item2, named.Item2, named.Item2 }, Surface(doc, named.Item1).GetPoints().Select(p => p.Z));
            // The alignment starts, written as "0 0" and "0 50", give x = 0 and x = 50.
            Assert.Equal(new[] { 0.0, 50.0 }, All<CurveElement>(doc).Select(c => c.GeometryCurve.GetEndPoint(0).X).OrderBy(x => x));
        }

        [Fact]
        public void ExportLandXMLWritesAFileThatImportsBackToTheSamePoints()
        {
            Document doc = NewProject();
            // Alignments are left off, so only the two surfaces are there to export.
            Import(doc, LandXMLImportOptions.AutoOriginToOrigin, false);
            string file = Path.Combine(Path.GetTempPath(), "sites-" + Guid.NewGuid().ToString("N") + ".xml");

            new FormDriver()
                .On<ExportLandXMLManager>(f =>
                {
                    FormDriver.Set(f, "m_FileNameTextBox", file);
                    FormDriver.Set(f, "m_ProjectNameTextBox", "Site");
                    FormDriver.Click(f, "m_ExportButton");
                })
                .On<ExportLandXMLTypeList>(f =>
                {
                    // Every listed item is selected for export.
                    foreach (ListViewItem item in FormDriver.Find<ListView>(f, "m_LandXMLTypeListView").Items)
                        item.Selected = true;
                    FormDriver.Click(f, "m_ButtonOk");
                })
                .Run(() => new ExportLandXMLManager(doc).ShowDialog());

            // The written file is read back with the same parser the import uses.
            LandXMLParser parser = new LandXMLParser(file);
            parser.ParseLandXMLSurfaces();
            Assert.Equal(new[] { "EG", "FG" }, parser.Surfaces.Select(x => x.SurfaceName).OrderBy(x => x));
            ProgressBarForm progress = null;
            foreach (LandXMLSurface exported in parser.Surfaces)
            {
                LandXMLSurface surface = exported;
                // progress is created by the first call and passed on to the next surface; it is
                // closed once, after the loop.
                parser.ParseLandXMLSurfacePoints(ref surface, ref progress, 9);
                IList<XYZ> expected = Surface(doc, surface.SurfaceName).GetPoints();
                Assert.Equal(expected.Count, surface.SurfacePoints.Count);
                // The point counts must agree, and every exported point must match a point of the
                // document surface of the same name.
                Assert.All(surface.SurfacePoints, p => Assert.Contains(expected, e => e.IsAlmostEqualTo(p.XYZ)));
            }
            progress.Close();
            File.Delete(file);
        }

        [Fact]
        public void SetBaseToposurfaceMarksTheBaseAndCreatesTheProposedSurface()
        {
            Document doc = NewProject();
            Import(doc, LandXMLImportOptions.AutoOriginToOrigin);
            TopographySurface eg = Surface(doc, "EG");
            // This model line from the imported alignment serves as a wrong pick.
            CurveElement line = All<CurveElement>(doc).First();

            // A model line picked is refused; the surface picked is selected in the list.
            HostPrompts.Enqueue(line.Id.IntegerValue.ToString(), "", eg.Id.IntegerValue.ToString());
            bool set = new FormDriver()
                .On<SetBaseToposurfaceForm>(f => FormDriver.Click(f, "m_PickButton"))
                .On<SetBaseToposurfaceForm>(f => FormDriver.Click(f, "m_PickButton"))
                .On<SetBaseToposurfaceForm>(f =>
                {
                    ListView list = FormDriver.Find<ListView>(f, "m_ToposurfaceListView");
                    Assert.Equal(new[] { eg.UniqueId }, list.SelectedItems.Cast<ListViewItem>().Select(i => (string)i.Tag));
                    FormDriver.Click(f, "m_OKButton");
                })
                .Run(() => new SetBaseToposurface(doc).Run());
            // The job must report success.
            Assert.True(set);

            TopographySurfaceContainer baseSurface = null, proposedSurface = null;
            FamilyInstance basePlacement = null, proposedPlacement = null;
            // The base and its proposed copy are found. The copy is a different surface with the
            // same number of points, and its placement has Is Proposed Surface set to 1.
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, ref baseSurface, ref basePlacement, ref proposedSurface, ref proposedPlacement);
            Assert.Equal(eg.UniqueId, baseSurface.TopographySurface.UniqueId);
            Assert.NotEqual(eg.UniqueId, proposedSurface.TopographySurface.UniqueId);
            Assert.Equal(eg.GetPoints().Count, proposedSurface.TopographySurface.GetPoints().Count);
            Assert.Equal(1, proposedPlacement.LookupParameter("Is Proposed Surface").AsInteger());

            // Set again on FG, answering Yes: the old proposed surface goes with the old markers.
            string oldProposed = proposedSurface.TopographySurface.UniqueId;
            HostPrompts.Enqueue("Yes");
            new FormDriver().On<SetBaseToposurfaceForm>(f =>
            {
                FormDriver.Find<ListView>(f, "m_ToposurfaceListView").Items.Cast<ListViewItem>().Single(i => (string)i.Tag == Surface(doc, "FG").UniqueId).Selected = true;
                FormDriver.Click(f, "m_OKButton");
            }).Run(() => new SetBaseToposurface(doc).Run());
            Assert.Null(doc.GetElement(oldProposed));
            // The count is three: EG, FG and the new proposed surface made from FG, with the old
            // proposed surface deleted.
            Assert.Equal(3, All<TopographySurface>(doc).Count());
        }

        [Fact]
        public void ImportOverwritingASurfaceRelinksWhatNamedIt()
        {
            Document doc = NewProject();
            Import(doc, LandXMLImportOptions.AutoOriginToOrigin, false);
            string oldEG = Surface(doc, "EG").UniqueId;
            new FormDriver()
                .On<SetBaseToposurfaceForm>(f =>
                {
                    // Items[0] is EG, which the base check after the overwrite relies on.
                    FormDriver.Find<ListView>(f, "m_ToposurfaceListView").Items[0].Selected = true;
                    FormDriver.Click(f, "m_OKButton");
                })
                .Run(() => new SetBaseToposurface(doc).Run());

            // With overwrite on, each name and phase conflict is answered with the first option
            // offered.
            Import(doc, LandXMLImportOptions.AutoOriginToOrigin, false, "", true);

            TopographySurface eg = Surface(doc, "EG");
            // The surface is replaced rather than edited: the new EG has a new unique id, and the
            // old element is gone.
            Assert.NotEqual(oldEG, eg.UniqueId);
            Assert.Null(doc.GetElement(oldEG));
            TopographySurfaceContainer baseSurface = null;
            FamilyInstance basePlacement = null;
            // The base marker now names the new EG, and only two LandXML placements remain, not
            // four.
            TopographySurfaceManagement.FindBaseIxnelixTopographySurface(doc, false, ref baseSurface, ref basePlacement);
            Assert.Equal(eg.UniqueId, baseSurface.TopographySurface.UniqueId);
            Assert.Equal(2, PlacedSurfaces(doc, IxnelixID.LandXMLSurfacePlacement).Count);
        }

        [Fact]
        public void ConvertObjectToToposurfaceMakesASurfaceOfAGroupOfModelLines()
        {
            Document doc = NewProject();
            var lines = new List<ElementId>();
            using (Transaction t = new Transaction(doc, "Contours"))
            {
                t.Start();
                for (int i = 0; i < 3; i++)
                {
                    // Three lines lie on sketch planes at height 5 × i, at y = 0, 20 and 40 and z
                    // = 0, 5 and 10.
                    SketchPlane plane = SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(XYZ.BasisZ, new XYZ(0, 0, 5 * i)));
                    lines.Add(doc.Create.NewModelCurve(Line.CreateBound(new XYZ(0, 20 * i, 5 * i), new XYZ(50, 20 * i, 5 * i)), plane).Id);
                }
                // The element picked later is this group, not one of its lines.
                doc.AddElement(new Group(doc, lines));
                t.Commit();
            }
            Group group = All<Group>(doc).Single();

            HostPrompts.Enqueue(group.Id.IntegerValue.ToString());
            // The form is shown twice: once to pick, then once to name and convert.
            new FormDriver()
                .On<ConvertToToposurfaceForm>(f => FormDriver.Click(f, "m_PickButton"))
                .On<ConvertToToposurfaceForm>(f =>
                {
                    FormDriver.Set(f, "m_ToposurfaceNameTextBox", "Contours");
                    FormDriver.Click(f, "m_ConvertButton");
                })
                .Run(() => new ConvertToToposurface(doc).Run());

            TopographySurface surface = Surface(doc, "Contours");
            // Each line gives its two end points, 6 in all; the far end of the top line is (50,
            // 40, 10).
            Assert.Equal(6, surface.GetPoints().Count);
            Assert.Contains(surface.GetPoints(), p => p.IsAlmostEqualTo(new XYZ(50, 40, 10)));
        }

        [Fact]
        public void ConvertObjectToToposurfaceMakesASurfaceWhereAFamilyInstanceStands()
        {
            Document doc = NewProject();
            string file = Path.Combine(Path.GetTempPath(), "Contours" + Guid.NewGuid().ToString("N") + ".rfa");
            // The family holds two lines, the second raised 5 and moved 20 along y.
            File.WriteAllText(file, "<family category=\"GenericModel\"><type name=\"Plain\" />" +
                "<curve plane=\"0 0 0 0 0 1\" line=\"0 0 0 50 0 0\" /><curve plane=\"0 0 5 0 0 1\" line=\"0 20 5 50 20 5\" /></family>");
            FamilyInstance instance;
            using (Transaction t = new Transaction(doc, "Contours"))
            {
                t.Start();
                Family family;
                Assert.True(doc.LoadFamily(file, out family));
                FamilySymbol symbol = All<FamilySymbol>(doc).Single(s => s.Family.Name == family.Name);
                // The instance is placed at (100, 200, 0) with no rotation, so the type's lines
                // shift by that offset.
                instance = doc.Create.NewFamilyInstance(new XYZ(100, 200, 0), symbol, StructuralType.NonStructural);
                t.Commit();
            }
            File.Delete(file);

            HostPrompts.Enqueue(instance.Id.IntegerValue.ToString());
            new FormDriver()
                .On<ConvertToToposurfaceForm>(f => FormDriver.Click(f, "m_PickButton"))
                .On<ConvertToToposurfaceForm>(f =>
                {
                    FormDriver.Set(f, "m_ToposurfaceNameTextBox", "Contours");
                    FormDriver.Click(f, "m_ConvertButton");
                })
                .Run(() => new ConvertToToposurface(doc).Run());

            // The points stand where the instance places its type's lines.
            IList<XYZ> points = Surface(doc, "Contours").GetPoints();
            Assert.Contains(points, p => p.IsAlmostEqualTo(new XYZ(100, 200, 0)));
            // The second line's end (50, 20, 5) plus (100, 200, 0) gives (150, 220, 5).
            Assert.Contains(points, p => p.IsAlmostEqualTo(new XYZ(150, 220, 5)));
        }
    }
}
