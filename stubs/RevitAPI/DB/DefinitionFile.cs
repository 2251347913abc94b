// Stand-in for the host's API: the shared parameter file (Application.SharedParametersFilename): groups of
// shared parameter definitions, read from and written back to a tab-separated text file:
//   # comment lines
//   *GROUP<TAB>ID<TAB>NAME                      then one line per group:    GROUP<TAB>1<TAB>Planting
//   *PARAM<TAB>GUID<TAB>NAME<TAB>DATATYPE<TAB>GROUP<TAB>VISIBLE<TAB>DESCRIPTION
//                                               then one line per parameter: PARAM<TAB>guid<TAB>Plant Height<TAB>LENGTH<TAB>1<TAB>1<TAB>
// DATATYPE is the ParameterType's name in capitals.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DefinitionFile
    {
        internal DefinitionFile(string path)
        {
            Filename = path;
            Groups = new DefinitionGroups(this);
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }

        /// <summary>Reads the file; null when it does not exist, the host's InvalidOperationException when it cannot be read.</summary>
        internal static DefinitionFile Open(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            var file = new DefinitionFile(path);
            var groupsById = new Dictionary<string, DefinitionGroup>();
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] f = line.Split('\t');
                    if (f[0] == "GROUP")
                        groupsById[f[1]] = file.Groups.Add(f[2]);
                    else if (f[0] == "PARAM")
                    {
                        var type = (ParameterType)Enum.Parse(typeof(ParameterType), f[3], true);
                        DefinitionGroup group = groupsById[f[4]];
                        var def = new ExternalDefinition(f[2], new Guid(f[1]), type, group);
                        def.Visible = f.Length <= 5 || f[5] != "0";
                        def.Description = f.Length > 6 ? f[6] : "";
                        group.Definitions.m_Items.Add(def);
                    }
                }
            }
            catch (Exception e) when (!(e is Exceptions.ApplicationException))
            {
                throw new Exceptions.InvalidOperationException("The shared parameter file could not be read: " + e.Message);
            }
            return file;
        }

        internal void Save()
        {
            // Revit's own shared parameter files also carry a *META section and a DATACATEGORY
            // column; this stub writes neither, and Open reads the group id from the fifth field.
            var lines = new List<string>
            {
                "# This is a shared parameter file.",
                "*GROUP\tID\tNAME",
            };
            var groups = Groups.m_Groups;
            for (int i = 0; i < groups.Count; i++)
                lines.Add("GROUP\t" + (i + 1) + "\t" + groups[i].Name);
            lines.Add("*PARAM\tGUID\tNAME\tDATATYPE\tGROUP\tVISIBLE\tDESCRIPTION");
            for (int i = 0; i < groups.Count; i++)
                foreach (ExternalDefinition d in groups[i].Definitions.m_Items)
                    lines.Add("PARAM\t" + d.GUID + "\t" + d.Name + "\t" + d.ParameterType.ToString().ToUpperInvariant() + "\t" + (i + 1)
                              + "\t" + (d.Visible ? "1" : "0") + "\t" + d.Description);
            File.WriteAllLines(Filename, lines);
        }
    }

    public class DefinitionGroups : IEnumerable
    {
        private readonly DefinitionFile m_File;
        internal readonly List<DefinitionGroup> m_Groups = new List<DefinitionGroup>();

        internal DefinitionGroups(DefinitionFile file) { m_File = file; }

        public DefinitionGroup this[string name] => m_Groups.FirstOrDefault(g => g.Name == name);

        public int Size => m_Groups.Count;
        public bool IsEmpty => m_Groups.Count == 0;

        public DefinitionGroup Create(string name)
        {
            if (this[name] != null)
                throw new Exceptions.ArgumentException("The group \"" + name + "\" already exists.");
            DefinitionGroup group = Add(name);
            m_File.Save();
            return group;
        }

        internal DefinitionGroup Add(string name)
        {
            var group = new DefinitionGroup(m_File, name);
            m_Groups.Add(group);
            return group;
        }

        public IEnumerator GetEnumerator() => m_Groups.ToList().GetEnumerator();
    }

    public class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name)
        {
            Name = name;
            Definitions = new Definitions(file, this);
        }

        public string Name { get; }
        public Definitions Definitions { get; }
    }

    /// <summary>The definitions of a group; Create adds one to the group and writes the file.</summary>
    public class Definitions : IEnumerable
    {
        private readonly DefinitionFile m_File;
        private readonly DefinitionGroup m_Group;
        internal readonly List<Definition> m_Items = new List<Definition>();

        internal Definitions(DefinitionFile file, DefinitionGroup group)
        {
            m_File = file;
            m_Group = group;
        }

        public int Size => m_Items.Count;
        public bool IsEmpty => m_Items.Count == 0;

        public Definition this[string name] => m_Items.FirstOrDefault(d => d.Name == name);

        public bool Contains(Definition definition) => m_Items.Contains(definition);

        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (this[options.Name] != null)
                throw new Exceptions.ArgumentException("The definition \"" + options.Name + "\" already exists in the group.");
            var def = new ExternalDefinition(options.Name, options.GUID ?? Guid.NewGuid(), options.Type, m_Group)
            {
                Visible = options.Visible,
                Description = options.Description ?? "",
            };
            m_Items.Add(def);
            m_File.Save();
            return def;
        }

        public IEnumerator GetEnumerator() => m_Items.ToList().GetEnumerator();
    }

    public class ExternalDefinitionCreationOptions
    {
        public ExternalDefinitionCreationOptions(string name, ParameterType type)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; set; }
        public ParameterType Type { get; set; }
        public Guid? GUID { get; set; }
        public bool Visible { get; set; } = true;
        public string Description { get; set; }
    }
}
