/*
 * Checks the string table and the embedded images. It checks a few string values the code uses as
 * exact names, that every static Bitmap or Icon property of both resource classes loads, and that
 * a form gets its icon. It also checks that every literal key passed to GetString anywhere under
 * src is in the table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace SITES.Tests
{
    public class ResourceTests
    {
        [Fact]
        public void StringTableGivesTheNamesTheCodeBindsTo()
        {
            // DisplayMember and the column-order setting take these values as property and key names.
            Assert.Equal("FamilyName", DraviLix.EPShared.LocalRM.GetString("FamilyNameString"));
            Assert.Equal("Name", DraviLix.EPShared.LocalRM.GetString("NameString"));
            Assert.Equal("Copyright (C) {0}", DraviLix.EPShared.LocalRM.GetString("CopyrightDialog"));
        }

        [Fact]
        public void EveryImageResourceLoads()
        {
            // Non-public statics are scanned too, so internal resource properties are covered; the
            // assertion message names the property, such as SITES.Properties.Resources plus its
            // name.
            foreach (Type resources in new[] { typeof(SITES.Sites_Core.Resources), typeof(SITES.Properties.Resources) })
            {
                foreach (PropertyInfo property in resources.GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (property.PropertyType != typeof(Bitmap) && property.PropertyType != typeof(Icon))
                        continue;
                    object image = property.GetValue(null);
                    Assert.True(image != null, resources.FullName + "." + property.Name);
                }
            }
            // Loading is not enough for this image: it must also keep a 32 by 32 size.
            Assert.Equal(new Size(32, 32), SITES.Sites_Core.Resources.StreetFamilyManager.Size);
        }

        [Fact]
        public void FormReadsItsIconFromItsComponentResources()
        {
            using (var form = new DraviLix.InputValueForm("Title", "Warning", "Name:"))
                Assert.NotNull(form.Icon);
        }

        /// <summary>Every string key a line of src/ asks the string table for is in it.</summary>
        [Fact]
        public void NoKeyTheCodeReadsIsMissing()
        {
            // CodeBase is a file URI and LocalPath turns it into a path. The loop climbs one
            // folder at a time from the test assembly until it reaches the folder that holds
            // src/SITES.
            string src = new Uri(typeof(ResourceTests).Assembly.CodeBase).LocalPath;
            while (!Directory.Exists(Path.Combine(src, "src", "SITES")))
                src = Path.GetDirectoryName(src);
            var keys = new SortedSet<string>();
            // Only calls on LocalRM or ApplicationUtility whose argument is a string literal are
            // caught, with spaces allowed around the dot and the parenthesis. Group 1 is the text
            // between the quotes, keys built at run time are not seen, and the SortedSet keeps
            // each key once.
            var call = new Regex(@"(?:LocalRM|ApplicationUtility)\s*\.\s*GetString\s*\(\s*""([^""]*)""");
            foreach (string file in Directory.GetFiles(Path.Combine(src, "src"), "*.cs", SearchOption.AllDirectories))
                foreach (Match match in call.Matches(File.ReadAllText(file)))
                    keys.Add(match.Groups[1].Value);
            // GetString("") and GetString(" ") name no key, so they are left out.
            keys.RemoveWhere(string.IsNullOrWhiteSpace);

            var missing = keys.Where(key => DraviLix.EPShared.LocalRM.GetString(key) == null).ToList();
            // The count guard fails the test when the scan found almost nothing; otherwise
            // Assert.Empty would pass on an empty list.
            Assert.True(keys.Count > 1000, "keys found: " + keys.Count);
            Assert.Empty(missing);
        }
    }
}
