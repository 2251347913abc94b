using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using DraviLix;
using RevitHost;
using Xunit;

namespace SITES.Tests
{
    /// <summary>
    /// Grading through the engine's stand-in, as the Modify job rebuilds a placed component: the
    /// shipped two-lane street (half width 12 + 1.5 gutter + 0.5 curb + 4 boulevard = 18) on a leg
    /// 60 east then a quarter turn left of radius 40, flat at 20, across ground rising 1 in 5 to
    /// the north (z = y / 5, so 20 under the straight).
    /// </summary>
    public class GradingTests
    {
        private const double Width = 18.0, CutRun = 2.0, FillRun = 4.0, LegZ = 20.0, PavementDepth = 0.5;
        // The street's edge: the cross slope's fall over 12, the curb's height, the gutter's fall.
        private const double EdgeZ = LegZ - 12 * 0.02 + 0.5 - 1.5 * 0.0833;
        private static readonly string s_Folder = Path.GetDirectoryName(typeof(TopographySurfaceManagement).Assembly.Location);

        private static double Ground(Eps_Point p) => p.y / 5.0;

        /// <summary>Plan distance from the leg: the line (40,100)-(100,100), the arc about (100,140).</summary>
        private static double DistanceFromLeg(Eps_Point p)
        {
            double x = Math.Max(40.0, Math.Min(100.0, p.x));
            double line = Math.Sqrt((p.x - x) * (p.x - x) + (p.y - 100.0) * (p.y - 100.0));
            bool inArc = p.x >= 100.0 && p.y <= 140.0;
            double arc = inArc ? Math.Abs(Math.Sqrt((p.x - 100) * (p.x - 100) + (p.y - 140) * (p.y - 140)) - 40.0) : double.MaxValue;
            return Math.Min(line, arc);
        }

        /// <summary>The street type of the shipped family, given the slopes.</summary>
        private static FamilySymbol StreetType(Document doc)
        {
            using (var t = new Transaction(doc, "Load"))
            {
                t.Start();
                Family family;
                Assert.True(doc.LoadFamily(Path.Combine(s_Folder, "Data", "Library", "Site", "Street.rfa"), out family));
                FamilySymbol type = (FamilySymbol)doc.GetElement(family.GetFamilySymbolIds().First());
                type.LookupParameter("Cut Slope").Set(1.0 / CutRun);
                type.LookupParameter("Fill Slope").Set(1.0 / FillRun);
                t.Commit();
                return type;
            }
        }

        [Fact]
        public void GradingALegWithAnArcPutsEdgesAtDesignAndCatchPointsOnTheGroundAtTheSlopes()
        {
            Host host = new Host();
            host.Start(Path.Combine(s_Folder, "SITES.addin"));
            if (ApplicationUtility.Settings == null)
            {
                ApplicationUtility.Initialize(host.ControlledApplication, @"Software\SITES Tests", "SitesRevit.ini", "Site Designer for Revit.chm", IntPtr.Zero, RevitProduct.SITES);
            }
            Document doc = host.OpenNewProject();
            FamilySymbol type = StreetType(doc);

            List<Eps_Point> ground = new List<Eps_Point>();
            for (int x = 3; x <= 203; x += 10)
                for (int y = 0; y <= 200; y += 10)
                    ground.Add(new Eps_Point(x, y, y / 5.0));
            Eps_Leg leg = null;
            Eps_Line line = new Eps_Line();
            line.StartPnt = new Eps_Point(40, 100, LegZ);
            line.EndPnt = new Eps_Point(100, 100, LegZ);
            EPShared.eplDsmE_AddLineToLegList(line, ref leg);
            Eps_Arc arc = new Eps_Arc();
            arc.StartPnt = new Eps_Point(100, 100, LegZ);
            arc.EndPnt = new Eps_Point(140, 140, LegZ);
            arc.RadiusPnt = new Eps_Point(100, 140, LegZ);
            arc.Radius = 40;
            arc.Delta = Math.PI / 2;
            arc.Direction = 1;
            EPShared.eplDsmE_AddArcToLegList(arc, ref leg);

            List<Eps_Point> points = new List<Eps_Point>(ground);
            List<Eps_Point> crown = new List<Eps_Point>();
            using (var t = new Transaction(doc, "Modify"))
            {
                t.Start();
                SitePlacementSettings settings = new SitePlacementSettings(IxnelixID.Street, null, type, null, "Street - 1", 1, null);
                Assert.True(TopographySurfaceManagement.RebuildProposedTopographySurface(doc, settings, 5.0, leg, null, new List<Element>(), false,
                    new List<Eps_Leg>(), new List<Element>(), new List<double>(), null, null, null, new List<IntersectionContainer>(), ref points, ref crown));
                t.Commit();
            }

            List<Eps_Point> added = points.Where(p => !ground.Any(g => g.IsEqual(p))).ToList();
            List<Eps_Point> edges = added.Where(p => Math.Abs(DistanceFromLeg(p) - Width) < 1e-6).ToList();
            List<Eps_Point> catches = added.Where(p => DistanceFromLeg(p) > Width + 1e-6).ToList();
            Assert.True(edges.Count > 20, "edge points along both sides");
            Assert.All(edges, p => Assert.Equal(EdgeZ, p.z, 6));
            Assert.True(crown.Count > 20, "crown points along the leg");
            Assert.All(crown, p => Assert.Equal(0.0, DistanceFromLeg(p), 6));
            Assert.All(crown, p => Assert.Equal(LegZ - PavementDepth, p.z, 6));
            Assert.Equal(edges.Count, catches.Count);
            // Each catch point lies on the ground, at the cut slope above its edge or the fill
            // slope below it: cut where the ground at the edge is above 20, fill where below.
            foreach (Eps_Point p in catches)
            {
                Assert.Equal(Ground(p), p.z, 6);
                double run = p.z > EdgeZ ? CutRun : FillRun;
                Assert.Equal(DistanceFromLeg(p) - Width, Math.Abs(p.z - EdgeZ) * run, 6);
            }
            Assert.Contains(catches, p => p.z > EdgeZ);
            Assert.Contains(catches, p => p.z < EdgeZ);
            // The old ground between the catch lines is gone.
            Assert.DoesNotContain(points, p => ground.Contains(p) && p.x > 45 && p.x < 95 && Math.Abs(p.y - 100) < Width);
        }
    }
}
