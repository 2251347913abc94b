/*
 * Exercises the add-in's geometry and unit routines through small, hand-checked fixtures. The
 * helpers P, Lines, Arc and CentreLine build leg lists through EPShared's add-to-leg-list calls.
 * RevitGeometry then measures, offsets, searches and classifies those lists, and every expected
 * value in the asserts is derived by hand from the fixture's coordinates. The unit facts format
 * doubles as feet-inch, millimetre, percent and angle text and parse text back through a Units
 * object built for one display system. The last fact initializes ApplicationUtility under its own
 * registry key, points the update check at a local file, and removes its folders at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using DraviLix;
using Xunit;

namespace SITES.Tests
{
    /// <summary>
    /// The geometry and unit rules the jobs rest on, through the add-in's own classes: stations,
    /// offsets and elevations along a leg list with an arc, points in a boundary, and values
    /// written and read back as the dialogs show them.
    /// </summary>
    public class CoreTests
    {
        /// <summary>
        /// Builds a point whose z defaults to 0, so a leg made only from P(x, y) points is flat.
        /// </summary>
        private static Eps_Point P(double x, double y, double z = 0.0) => new Eps_Point(x, y, z);

        /// <summary>
        /// Chains consecutive points into line legs: n points give n - 1 lines, and fewer than two
        /// points give a null list.
        /// </summary>
        private static Eps_Leg Lines(params Eps_Point[] points)
        {
            // Starts null and is passed by ref, so the first add creates the list and later adds
            // append to it.
            Eps_Leg leg = null;
            // Starting at 1 pairs each point with the one before it, so the lines join end to
            // start.
            for (int i = 1; i < points.Length; i++)
            {
                Eps_Line line = new Eps_Line();
                line.StartPnt = points[i - 1];
                line.EndPnt = points[i];
                EPShared.eplDsmE_AddLineToLegList(line, ref leg);
            }
            return leg;
        }

        /// <summary>
        /// The tests pass direction 1 for arcs that run counterclockwise around their centre.
        /// </summary>
        private static Eps_Arc Arc(Eps_Point start, Eps_Point end, Eps_Point centre, double delta, int direction)
        {
            Eps_Arc arc = new Eps_Arc();
            arc.StartPnt = start;
            arc.EndPnt = end;
            arc.RadiusPnt = centre;
            // The radius is the plan distance from start to centre; for example, start (10, 0) and
            // centre (10, 5) give 5. The end point is not checked against it.
            arc.Radius = Math.Sqrt((start.x - centre.x) * (start.x - centre.x) + (start.y - centre.y) * (start.y - centre.y));
            arc.Delta = delta;
            arc.Direction = direction;
            return arc;
        }

        /// <summary>
        /// A road centre line: 10 east, a quarter turn left of radius 5 about (10, 5), then 10
        /// north rising from 0 to 10.
        /// </summary>
        private static Eps_Leg CentreLine()
        {
            Eps_Leg leg = Lines(P(0, 0), P(10, 0));
            // Starts at (10, 0), where the first line ends, and runs counterclockwise from -90 to
            // 0 degrees about (10, 5), so travel turns from east to north.
            EPShared.eplDsmE_AddArcToLegList(Arc(P(10, 0), P(15, 5), P(10, 5), Math.PI / 2, 1), ref leg);
            // Takes the single line of a one-line leg list; its z rises from 0 to 10 over a plan
            // length of 10.
            EPShared.eplDsmE_AddLineToLegList(Lines(P(15, 5), P(15, 15, 10)).Line, ref leg);
            return leg;
        }

        [Fact]
        public void StationsOffsetsAndElevationsAlongALegListWithAnArc()
        {
            Eps_Leg leg = CentreLine();
            // A quarter of the circumference 2·π·5 is 5π/2 ≈ 7.854, so the whole list is 10 +
            // 7.854 + 10.
            double arcLength = Math.PI * 5 / 2;
            Assert.Equal(20 + arcLength, RevitGeometry.eplGeoE_CalcLegListLength(leg), 9);

            // A point 1 outside the arc, half way round: right of travel is positive.
            double station = 0, offset = 0;
            // Lies at -45 degrees from the arc's centre, which is half way through the arc's sweep
            // from -90 to 0. At distance 6 it is 1 beyond the radius of 5, on the side away from
            // the centre; the centre is on the left of travel.
            Eps_Point beside = P(10 + 6 * Math.Cos(-Math.PI / 4), 5 + 6 * Math.Sin(-Math.PI / 4));
            // 1700 is the code the routine returns for this point, which falls within the list;
            // compare 1701 below for a point before its start.
            Assert.Equal(1700, RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(beside, leg, ref station, ref offset));
            // 10 for the first line plus half the arc length.
            Assert.Equal(10 + arcLength / 2, station, 6);
            Assert.Equal(1.0, offset, 6);
            Eps_Point found = null;
            // The reverse lookup from the station and offset just found must give the same point
            // in plan.
            Assert.Equal(0, RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(leg, station, offset, ref found));
            Assert.True(EPShared.eplGeoE_ArePntsDuplicates2D(beside, found));

            // On the rising leg the elevation is interpolated; off the list nothing is found.
            Assert.Equal(0, RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(leg, 15 + arcLength, -2, ref found));
            Assert.Equal(new[] { 13.0, 10.0, 5.0 }, new[] { Math.Round(found.x, 9), Math.Round(found.y, 9), Math.Round(found.z, 9) });
            // One unit past the list's end of 20 + arcLength, so a non-zero code is expected.
            Assert.NotEqual(0, RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(leg, 21 + arcLength, 0, ref found));
            // (-3, 1) lies before the start; with the final true argument the station may go
            // negative (here -3) and the code is 1701.
            Assert.Equal(1701, RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(P(-3, 1), leg, ref station, ref offset, true));
            Assert.Equal(-3, station, 9);
        }

        [Fact]
        public void OffsetLegsFollowTheArcAndMeetAtCorners()
        {
            Eps_Leg right = null, left = null;
            // Both offsets start from a fresh CentreLine, so neither one sees the other's result.
            RevitGeometry.OffsetLegList(CentreLine(), 1, RevitDefines.EPC_OFFSET_RIGHT, ref right, true);
            RevitGeometry.OffsetLegList(CentreLine(), 1, RevitDefines.EPC_OFFSET_LEFT, ref left, true);
            // The arc grows to radius 6 on the right and shrinks to 4 on the left.
            Assert.Equal(6, right.Next.Arc.Radius, 9);
            Assert.Equal(4, left.Next.Arc.Radius, 9);
            // The straight legs keep their length of 10 each; the right arc is 6·π/2 = 3π and the
            // left arc is 4·π/2 = 2π.
            Assert.Equal(20 + Math.PI * 3, RevitGeometry.eplGeoE_CalcLegListLength(right), 9);
            Assert.Equal(20 + Math.PI * 2, RevitGeometry.eplGeoE_CalcLegListLength(left), 9);

            // Two lines at a right angle: the offsets are cut to meet at the offset corner.
            Eps_Leg corner = null;
            // Left of a path running east and then north is the inside of the corner: the offset
            // lines y = 2 and x = 8 are trimmed to meet at (8, 2).
            RevitGeometry.OffsetLegList(Lines(P(0, 0), P(10, 0), P(10, 10)), 2, RevitDefines.EPC_OFFSET_LEFT, ref corner, true);
            // Two legs means the corner is closed by trimming, with no joining leg added.
            Assert.Equal(2, corner.LegCount);
            Assert.True(P(8, 2).IsEqual(corner.Line.EndPnt) && P(8, 2).IsEqual(corner.Next.Line.StartPnt));
        }

        [Fact]
        public void PointsInABoundaryWithAnArcAndAnIsland()
        {
            // A 20 by 10 lot with a half-round end of radius 5 on the east.
            Eps_Leg boundary = Lines(P(0, 0), P(20, 0));
            // A half turn counterclockwise about (20, 5) from (20, 0) to (20, 10), which bulges
            // east out to x = 25.
            EPShared.eplDsmE_AddArcToLegList(Arc(P(20, 0), P(20, 10), P(20, 5), Math.PI, 1), ref boundary);
            EPShared.eplDsmE_AddLineToLegList(Lines(P(20, 10), P(0, 10)).Line, ref boundary);
            EPShared.eplDsmE_AddLineToLegList(Lines(P(0, 10), P(0, 0)).Line, ref boundary);
            // A 2 by 2 square closed by repeating its first point.
            Eps_Leg island = Lines(P(4, 4), P(6, 4), P(6, 6), P(4, 6), P(4, 4));

            // Case by case: (2, 2) is in the rectangle; (23, 5) and (24.9, 5) are 3 and 4.9 from
            // the arc centre, so inside radius 5; (26, 5) is 6 away; (5, 5) is on the island; (0,
            // 5) is on the west edge; (-1, 5) is outside.
            List<Eps_Point> points = new List<Eps_Point> { P(2, 2), P(23, 5), P(24.9, 5), P(26, 5), P(5, 5), P(0, 5), P(-1, 5) };
            // The list is passed by ref and comes back holding only the kept points, in their
            // original order.
            RevitGeometry.GetAllPointsInBoundary(ref points, boundary, new List<Eps_Leg> { island });
            // Inside and on the edge stay; outside the arc, on the island and outside go.
            Assert.Equal(new[] { "2,2", "23,5", "24.9,5", "0,5" }, points.ConvertAll(p => p.x + "," + p.y));

            int direction = 0;
            // The boundary runs east, round the east bulge, west and then south, which is
            // counterclockwise. The routine returns 0 and checks with tolerance 1e-5.
            Assert.Equal(0, RevitGeometry.eplGeoE_CalcLegDirection(boundary, ref direction, 1e-5));
            Assert.Equal(RevitDefines.EPC_COUNTERCLOCKWISE, direction);
            // The same loop traversed backwards must report the opposite turning.
            RevitGeometry.eplGeoE_CalcLegDirection(boundary.Reverse(), ref direction, 1e-5);
            Assert.Equal(RevitDefines.EPC_CLOCKWISE, direction);
        }

        [Fact]
        public void TangentsOfAnArcOverAHalfTurn()
        {
            // Three quarters of a turn left of radius 5 about the origin, from 45 to 315 degrees.
            double c = 5 * Math.Sqrt(0.5);
            // Going counterclockwise from 45 to 315 degrees passes through 90, 180 and 270, a
            // sweep of 270 degrees, which is more than a half turn.
            Eps_Arc arc = Arc(P(c, c), P(c, -c), P(0, 0), 3 * Math.PI / 2, 1);
            double direction = 0;

            // The arc the caller holds is left as it was.
            EPShared.eplGeoE_CalcTangentInDirOfArc(arc, ref direction);
            // Each call is checked on its own to leave Direction and Delta of the passed arc
            // unchanged.
            Assert.Equal(new[] { 1, 3 * Math.PI / 2 }, new[] { arc.Direction, arc.Delta });
            EPShared.eplGeoE_CalcTangentOutDirOfArc(arc, ref direction);
            Assert.Equal(new[] { 1, 3 * Math.PI / 2 }, new[] { arc.Direction, arc.Delta });

            // The tangents point the way the arc runs: north-west at its start, north-east at its end.
            EPShared.eplGeoE_CalcTangentInDirOfArc(arc, ref direction);
            // For a counterclockwise arc, the tangent is the radius angle plus 90 degrees: 45 + 90
            // = 135 degrees, which is 3π/4, measured counterclockwise from east.
            Assert.Equal(3 * Math.PI / 4, direction, 9);
            EPShared.eplGeoE_CalcTangentOutDirOfArc(arc, ref direction);
            // 315 + 90 = 405 degrees, which wraps to 45 degrees, or π/4.
            Assert.Equal(Math.PI / 4, direction, 9);
        }

        [Fact]
        public void FeetAndInchesBothWays()
        {
            string text = string.Empty;
            // 2.5 feet plus 1/24 foot is 2 feet, 6 inches and half an inch; with accuracy 1/256
            // the half inch is kept as a fraction.
            Assert.True(RevitGeometry.Units_ConvertDoubleToString(2.5 + 1.0 / 24, DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES, 1.0 / 256, UnitSymbolType.UST_NONE, null, ref text, true));
            Assert.Equal("2' - 6 1/2\"", text);
            RevitGeometry.Units_ConvertDoubleToString(-0.5, DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES, 1.0 / 16, UnitSymbolType.UST_NONE, null, ref text, true);
            // Half a foot is 6 inches, and the minus sign stays on the zero feet part.
            Assert.Equal("-0' - 6\"", text);

            Units imperial = TestUnits(DisplayUnit.IMPERIAL);
            double value = 0;
            // Lengths come back in feet: "30\"" is 30/12 = 2.5, a bare "1.5" is taken as feet, and
            // "1 m" is 1/0.3048 ≈ 3.2808.
            foreach (var written in new Dictionary<string, double> { { "2' - 6 1/2\"", 2.5 + 1.0 / 24 }, { "30\"", 2.5 }, { "3'", 3 }, { "1.5", 1.5 }, { "1 m", 1 / 0.3048 } })
            {
                Assert.True(RevitGeometry.Units_ConvertStringToDouble(written.Key, imperial, UnitType.UT_Length, ref value), written.Key);
                Assert.Equal(written.Value, value, 9);
            }
            // Text that cannot be parsed gives false.
            Assert.False(RevitGeometry.Units_ConvertStringToDouble("two feet", imperial, UnitType.UT_Length, ref value));
            // The failed parse leaves value as it was after the loop's last entry, "1 m".
            Assert.Equal(1 / 0.3048, value, 9);
        }

        [Fact]
        public void MetricSlopesAndAnglesBothWays()
        {
            Units metric = TestUnits(DisplayUnit.METRIC);
            // The comma is used both when writing the value and when reading it.
            metric.DecimalSymbol = DecimalSymbol.Comma;
            string text = string.Empty;
            double value = 0;
            RevitGeometry.Units_ConvertDoubleToString(1.0, DisplayUnitType.DUT_MILLIMETERS, 0.1, UnitSymbolType.UST_NONE, metric, ref text, true);
            // 1 foot is 304.8 mm, shown to accuracy 0.1 with the comma.
            Assert.Equal("304,8", text);
            Assert.True(RevitGeometry.Units_ConvertStringToDouble("609,6", metric, UnitType.UT_Length, ref value));
            // 609.6 mm is 609.6 / 304.8 = 2 feet.
            Assert.Equal(2.0, value, 9);

            RevitGeometry.Units_ConvertDoubleToString(0.02, DisplayUnitType.DUT_PERCENTAGE, 0.01, UnitSymbolType.UST_NONE, metric, ref text);
            // 0.02 is shown as 2 percent to two places, with the comma.
            Assert.Equal("2,00%", text);
            Assert.True(RevitGeometry.Units_ConvertStringToDouble("3:12", metric, UnitType.UT_Slope, ref value));
            // Rise over run: 3 / 12 = 0.25.
            Assert.Equal(0.25, value, 9);

            // π/6 is 30 degrees; here the dot is passed directly rather than taken from a Units
            // object, and 0 means success.
            Assert.Equal(0, RevitGeometry.eplStrE_ConvertRadiansToAngleStr(DisplayUnitType.DUT_DECIMAL_DEGREES, Math.PI / 6, 0.01, UnitSymbolType.UST_NONE, DecimalSymbol.Dot, ref text));
            Assert.Equal("30.00°", text);
            Assert.Equal(Math.PI / 6, RevitGeometry.eplGeoE_ConvertAngleToRadians(text), 9);
            // 30 degrees 30 minutes is 30 + 30/60 = 30.5 decimal degrees, read from the string and
            // converted back.
            Assert.Equal(30.5, RevitGeometry.RadiansToDecimalDegrees(RevitGeometry.eplGeoE_ConvertAngleToRadians("30°30'00\"")), 9);
        }

        [Fact]
        public void NewerVersionOfferedOnlyFromTheServiceTheSettingNames()
        {
            // A unique name keeps the folder and the registry key derived from it apart from other
            // runs.
            string folder = Path.Combine(Path.GetTempPath(), "sites-update-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Settings go under a registry key named after the temp folder, with a zero window
            // handle.
            Assert.True(ApplicationUtility.Initialize(new ControlledApplication(new Application()), @"Software\Sites Tests\" + Path.GetFileName(folder), "SitesRevit.ini", "Site Designer for Revit.chm", IntPtr.Zero, RevitProduct.SITES));
            Assert.True(ApplicationUtility.IsRevitVersionValid);

            // No address: nothing is asked and nothing shown.
            new FormDriver().Run(() => ApplicationUtility.VerifyProductVersion(false));

            string answer = Path.Combine(folder, "version.txt");
            // The answer file holds a version on its first line and a file URI for the installer
            // on its second; 99.0 is meant to be newer than the running product.
            File.WriteAllText(answer, "99.0\n" + new Uri(Path.Combine(folder, "setup.exe")).AbsoluteUri);
            // The check reads this local file through its file URI, not from a remote address.
            ApplicationUtility.Settings.eplSetE_SetSetting("ProductUpdateAddress", new Uri(answer).AbsoluteUri);
            // The update form that opens is closed with Cancel, so nothing is installed.
            FormDriver driver = new FormDriver().On<ProductUpdateForm>(form => FormDriver.Click(form, "m_CancelButton"));
            driver.Run(() => ApplicationUtility.VerifyProductVersion(false));

            // The daily check is not made again once the user asked not to see it.
            ApplicationUtility.Settings.eplSetE_SetSetting("CheckForUpdateNotificationDoNotShowAgainOption", 1);
            new FormDriver().Run(() => ApplicationUtility.VerifyProductVersion());
            Directory.Delete(folder, true);
            // Removes the folder holding the project ini file that the settings created.
            Directory.Delete(Path.GetDirectoryName(ApplicationUtility.Settings.ProjectIniFileName), true);
        }

        /// <summary>
        /// Units set up for the given display system, used by the conversion facts.
        /// </summary>
        private static Units TestUnits(DisplayUnit system) => new Units(system);
    }
}
