// Stand-in for the host's API: a document's files and families: SaveAs/Close, family documents (EditFamily),
// loading families and family types from the stand-in's family files (FamilyFile.cs) into a project.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        /// <summary>The family file is opened read-only (never in the stand-in).</summary>
        public bool IsReadOnlyFile => false;

        public void SaveAs(string filepath) => SaveAs(filepath, new SaveAsOptions());

        /// <summary>Writes a family document to a family file (the stand-in saves family documents only).</summary>
        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (!IsFamilyDocument)
                throw new Exceptions.InvalidOperationException("The stand-in saves family documents only.");
            if (m_OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("The document cannot be saved while a transaction is open.");
            if (File.Exists(filepath) && !options.OverwriteExistingFile)
                throw new Exceptions.InvalidOperationException("The file \"" + filepath + "\" already exists.");
            FamilyFile.Write(this, filepath);
            PathName = filepath;
            IsModified = false;
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(PathName))
                throw new Exceptions.InvalidOperationException("The document has never been saved: use SaveAs.");
            SaveAs(PathName, new SaveAsOptions { OverwriteExistingFile = true });
        }

        /// <summary>Closes the document (saving it first when asked and it has a file).</summary>
        public bool Close(bool saveModified)
        {
            if (m_OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("The document cannot be closed while a transaction is open.");
            if (saveModified && IsModified && !string.IsNullOrEmpty(PathName))
                Save();
            Application?.m_Documents.Remove(this);
            return true;
        }

        /// <summary>A family document of a family loaded in this project, to edit (and load back).</summary>
        public Document EditFamily(Family loadedFamily)
        {
            if (m_OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("A family cannot be edited while a transaction is open.");
            if (loadedFamily?.m_Xml == null)
                throw new Exceptions.ArgumentException("The family cannot be edited.");
            Document doc = FamilyFile.FromXml(Application, loadedFamily.m_Xml, loadedFamily.Name);
            doc.PathName = loadedFamily.m_SourcePath ?? "";
            return doc;
        }

        // ---- loading families into a project ----

        public bool LoadFamily(string filename) => LoadFamily(filename, null, out Family _);

        public bool LoadFamily(string filename, out Family family) => LoadFamily(filename, null, out family);

        /// <summary>Loads a family file: false (and the family loaded before) when it is already loaded and not loaded again.</summary>
        public bool LoadFamily(string filename, IFamilyLoadOptions familyLoadOptions, out Family family)
        {
            XElement xml = ReadFamilyXml(filename);
            family = LoadFamilyXml(xml, Path.GetFileNameWithoutExtension(filename), filename, null, familyLoadOptions, out bool loaded);
            return loaded;
        }

        /// <summary>Loads this family document into a project (the target).</summary>
        public Family LoadFamily(Document targetDocument) => LoadFamily(targetDocument, null);

        public Family LoadFamily(Document targetDocument, IFamilyLoadOptions familyLoadOptions)
        {
            if (!IsFamilyDocument)
                throw new Exceptions.InvalidOperationException("Only a family document can be loaded into another document.");
            return targetDocument.LoadFamilyXml(FamilyFile.ToXml(this), OwnerFamily.Name,
                                                string.IsNullOrEmpty(PathName) ? null : PathName, null, familyLoadOptions, out bool _);
        }

        public bool LoadFamilySymbol(string filename, string name) => LoadFamilySymbol(filename, name, null, out FamilySymbol _);

        public bool LoadFamilySymbol(string filename, string name, out FamilySymbol symbol) =>
            LoadFamilySymbol(filename, name, null, out symbol);

        /// <summary>Loads one type of a family file.</summary>
        public bool LoadFamilySymbol(string filename, string name, IFamilyLoadOptions familyLoadOptions, out FamilySymbol symbol)
        {
            XElement xml = ReadFamilyXml(filename);
            if (!xml.Elements("type").Any(t => (string)t.Attribute("name") == name))
            {
                symbol = null;
                return false;
            }
            Family family = LoadFamilyXml(xml, Path.GetFileNameWithoutExtension(filename), filename, name, familyLoadOptions, out bool loaded);
            symbol = Elements.OfType<FamilySymbol>().FirstOrDefault(s => s.Family == family && s.Name == name);
            return loaded;
        }

        private static XElement ReadFamilyXml(string filename)
        {
            if (!File.Exists(filename))
                throw new Exceptions.ArgumentException("The file \"" + filename + "\" does not exist.");
            return FamilyFile.ToXml(FamilyFile.Read(null, filename, Path.GetFileNameWithoutExtension(filename)));
        }

        /// <summary>Loads a family (or one of its types): a Family, a FamilySymbol per type holding the type
        /// parameters' values, and the instance parameters' values each type gives its instances.</summary>
        internal Family LoadFamilyXml(XElement xml, string name, string sourcePath, string onlyType,
                                      IFamilyLoadOptions options, out bool loaded)
        {
            if (IsFamilyDocument && OwnerFamily != null && OwnerFamily.Name == name)
                throw new Exceptions.ArgumentException("A family cannot be loaded into itself.");
            Document source = FamilyFile.FromXml(null, xml, name);
            FamilyManager fm = source.FamilyManager;
            Family family = Elements.OfType<Family>().FirstOrDefault(f => f.Name == name);
            bool overwrite = true;
            if (family != null)
            {
                bool inUse = Elements.OfType<FamilyInstance>().Any(i => i.Symbol.Family == family);
                bool hasAllTypes = fm.m_Types.Where(t => onlyType == null || t.Name == onlyType)
                    .All(t => family.GetFamilySymbolIds().Any(id => GetElement(id).Name == t.Name));
                if (options == null && hasAllTypes)
                {
                    loaded = false;
                    return family;
                }
                if (options != null && !options.OnFamilyFound(inUse, out overwrite))
                {
                    loaded = false;
                    return family;
                }
            }
            else
            {
                family = AddElement(new Family(this, name, Settings.Categories.get_Item(
                    (BuiltInCategory)source.OwnerFamily.FamilyCategory.Id.IntegerValue)));
            }
            family.SetDefinition(xml, sourcePath, fm.m_Parameters.ToList(), FamilyGeometry(source));

            // materials named by the family's values are brought into the project
            var materialIds = new Dictionary<int, ElementId>();
            foreach (Material m in source.Elements.OfType<Material>())
            {
                Material mine = Elements.OfType<Material>().FirstOrDefault(x => x.Name == m.Name) ?? AddElement(new Material(this, m.Name));
                materialIds[m.Id.IntegerValue] = mine.Id;
            }
            foreach (FamilyType type in fm.m_Types.Where(t => onlyType == null || t.Name == onlyType))
            {
                var values = type.m_Values.ToDictionary(kv => kv.Key.Definition.Name,
                    kv => kv.Value is ElementId id ? MapId(source, id, materialIds) : kv.Value);
                FamilySymbol symbol = Elements.OfType<FamilySymbol>().FirstOrDefault(s => s.Family == family && s.Name == type.Name);
                if (symbol == null)
                    AddElement(new FamilySymbol(this, family, type.Name)).SetValues(values, true);
                else
                    symbol.SetValues(values, overwrite);
            }
            loaded = true;
            return family;
        }

        /// <summary>An element id of a family document as this document's: its material, or the family type of the
        /// same family and name when it is loaded here; else invalid.</summary>
        private ElementId MapId(Document source, ElementId id, Dictionary<int, ElementId> materialIds)
        {
            if (materialIds.TryGetValue(id.IntegerValue, out ElementId mine)) return mine;
            if (source.GetElement(id) is FamilySymbol s)
                return Elements.OfType<FamilySymbol>().FirstOrDefault(x => x.Family.Name == s.Family.Name && x.Name == s.Name)?.Id
                       ?? ElementId.InvalidElementId;
            return ElementId.InvalidElementId;
        }

        /// <summary>The geometry a family's instances show: its model curves, forms and nested instances.</summary>
        private static GeometryElement FamilyGeometry(Document familyDocument) =>
            new GeometryElement(familyDocument.Elements.Where(e => e is ModelCurve || e is Form || e is FamilyInstance)
                                .SelectMany(e => (IEnumerable<GeometryObject>)e.get_Geometry(new Options())).ToList());

        // ---- other document members ----

        /// <summary>Imports a DWG file into a view (see ImportInstance: the drawing's content is not read).</summary>
        public bool Import(string file, DWGImportOptions options, View pDBView, out ElementId elementId)
        {
            if (!File.Exists(file))
                throw new Exceptions.ArgumentException("The file \"" + file + "\" does not exist.");
            elementId = AddElement(new ImportInstance(this, file, pDBView, options)).Id;
            return true;
        }

        private ProjectLocation m_ProjectLocation;

        /// <summary>The project's location (its position relative to the survey point).</summary>
        public ProjectLocation ActiveProjectLocation =>
            m_ProjectLocation ?? (m_ProjectLocation = AddElement(new ProjectLocation(this, "Internal"), false));

        /// <summary>A worksharing document's central model; the stand-in's documents are not workshared.</summary>
        public ModelPath GetWorksharingCentralModelPath() =>
            throw new Exceptions.InvalidOperationException("The document is not workshared.");

        /// <summary>The type new elements of a group get: the first such type.</summary>
        public ElementId GetDefaultElementTypeId(ElementTypeGroup defaultTypeId)
        {
            switch (defaultTypeId)
            {
                case ElementTypeGroup.TextNoteType:
                    return Elements.OfType<TextNoteType>().FirstOrDefault()?.Id ?? ElementId.InvalidElementId;
            }
            return ElementId.InvalidElementId;
        }
    }
}
