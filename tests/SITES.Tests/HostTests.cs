/*
 * Tests the Settings INI store, each test on a fresh file in the temp folder that it deletes at
 * the end. The first test writes typed values to the shared section and to a section named by a
 * project path, then reads them back. It also lists the project section and deletes a key and then
 * the whole section. The second test gives eleven project sections dated one day apart and checks
 * which ones UpdateIniInformation keeps.
 */
using System;
using System.IO;
using System.Linq;
using DraviLix;
using Xunit;

namespace SITES.Tests
{
    /// <summary>The host's ground: the add-in's INI settings on the native stand-in.</summary>
    public class HostTests
    {
        private static string NewIniFile()
        {
            // The "N" format gives 32 hex digits with no dashes, so every test gets its own file
            // name; the file is not created here, only the path is handed to Settings.
            return Path.Combine(Path.GetTempPath(), "sites-" + Guid.NewGuid().ToString("N") + ".ini");
        }

        [Fact]
        public void SettingsRoundTripPerProjectSection()
        {
            string ini = NewIniFile();
            var settings = new Settings(ini);
            const string project = "/projects/Site Plan.rvt";

            // The same key goes to the shared section and to the project's section, so the reads
            // below show the two values are kept apart: 2.5 and 7.25.
            settings.eplSetE_SetSetting("Offset", 2.5);
            settings.eplSetE_SetSetting(project, "Offset", 7.25);
            settings.eplSetE_SetSetting(project, "Count", 12);
            // A non-ASCII value, read back unchanged below, so the file must round-trip the
            // character.
            settings.eplSetE_SetSetting(project, "Surface", "Grade é");

            double d = 0; int n = 0; string s = null;
            Assert.True(settings.eplSetE_GetSetting("Offset", ref d));
            Assert.Equal(2.5, d);
            Assert.True(settings.eplSetE_GetSetting(project, "Offset", ref d));
            Assert.Equal(7.25, d);
            Assert.True(settings.eplSetE_GetSetting(project, "Count", ref n));
            Assert.Equal(12, n);
            Assert.True(settings.eplSetE_GetSetting(project, "Surface", ref s));
            Assert.Equal("Grade é", s);
            // The key carries its type letter: the same name read as another type is not there.
            Assert.False(settings.eplSetE_GetSetting(project, "Count", ref s));

            // The listing keeps write order, and each stored key ends in its type letter: the int
            // 12 written as Count is listed as CountI=12.
            Assert.Equal(new[] { "OffsetD=7.25", "CountI=12", "SurfaceS=Grade é" },
                         settings.eplSetE_GetSectionValuesAsList(project).Select(kv => kv.Key + "=" + kv.Value));

            settings.eplSetE_SetSetting("Name", "x");
            Assert.True(settings.eplSetE_DeleteStringSetting("Name"));
            Assert.False(settings.eplSetE_GetSetting("Name", ref s));
            // The static overload takes the file path rather than the instance; the read at the
            // end shows the shared Offset outlives the project section.
            Assert.True(Settings.eplSetE_DeleteSection(project, ini));
            Assert.Empty(settings.eplSetE_GetSectionValuesAsList(project));
            Assert.True(settings.eplSetE_GetSetting("Offset", ref d));
            File.Delete(ini);
        }

        [Fact]
        public void UpdateIniInformationKeepsTheTenNewestProjectSections()
        {
            string ini = NewIniFile();
            var settings = new Settings(ini);
            settings.eplSetE_SetSetting("Offset", 1);
            for (int i = 0; i < 11; i++)
            {
                // P0 has the oldest date and P10 the newest; each section also gets an Offset
                // entry, so a surviving section holds two values.
                settings.eplSetE_SetSetting("P" + i, "DateTime", Convert.ToString(new DateTime(2020, 1, 1).AddDays(i)));
                settings.eplSetE_SetSetting("P" + i, "Offset", i);
            }

            // With "New" added there are twelve project sections, so keeping ten drops P0 and P1.
            settings.eplSetE_UpdateIniInformation("New");

            // Twelve project sections: the two saved longest ago go, the shared section stays.
            Assert.Empty(settings.eplSetE_GetSectionValuesAsList("P0"));
            Assert.Empty(settings.eplSetE_GetSectionValuesAsList("P1"));
            Assert.Equal(2, settings.eplSetE_GetSectionValuesAsList("P2").Count);
            Assert.Single(settings.eplSetE_GetSectionValuesAsList("New"));
            // The shared section is named Setting here and still holds only the Offset written
            // before the loop.
            Assert.Single(settings.eplSetE_GetSectionValuesAsList("Setting"));
            File.Delete(ini);
        }
    }
}
