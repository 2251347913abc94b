// Stand-in for the host's API: the host application's database side (documents, family templates, shared parameters).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        internal readonly List<Document> m_Documents = new List<Document>();

        internal Application()
        {
            Create = new Creation.Application();
            SharedParametersFilename = "";
            FamilyTemplatePath = "";
            Username = System.Environment.UserName;
            // A new session of the host: no updater is registered yet.
            UpdaterRegistry.Clear();
        }

        public Creation.Application Create { get; }

        /// <summary>The id of the add-in whose command (or event) runs now; the host sets it.</summary>
        public AddInId ActiveAddInId { get; internal set; }

        /// <summary>The host's content libraries (name to folder); the host fills them from its settings.</summary>
        internal readonly Dictionary<string, string> m_LibraryPaths = new Dictionary<string, string>();
        public IDictionary<string, string> GetLibraryPaths() => new Dictionary<string, string>(m_LibraryPaths);

        /// <summary>A new family document from a family template file (the stand-in's family format).</summary>
        public Document NewFamilyDocument(string templateFileName)
        {
            if (string.IsNullOrEmpty(templateFileName) || !System.IO.File.Exists(templateFileName))
                throw new Exceptions.ArgumentException("The family template \"" + templateFileName + "\" does not exist.");
            return FamilyFile.Read(this, templateFileName, "Family" + (m_Documents.Count(d => d.IsFamilyDocument) + 1));
        }

        /// <summary>Opens a family file (the stand-in opens family files only).</summary>
        public Document OpenDocumentFile(string fileName)
        {
            Document open = m_Documents.FirstOrDefault(d => string.Equals(d.PathName, fileName, System.StringComparison.OrdinalIgnoreCase));
            if (open != null) return open;
            Document doc = FamilyFile.Read(this, fileName, System.IO.Path.GetFileNameWithoutExtension(fileName));
            doc.PathName = fileName;
            return doc;
        }

        /// <summary>The shared parameter file named by SharedParametersFilename; null when there is none.</summary>
        public DefinitionFile OpenSharedParameterFile() => DefinitionFile.Open(SharedParametersFilename);

        public string Username { get; internal set; }

        /// <summary>The folder the host offers family templates from.</summary>
        public string FamilyTemplatePath { get; internal set; }

        public string SharedParametersFilename { get; set; }

        public DocumentSet Documents
        {
            get
            {
                var set = new DocumentSet();
                foreach (Document d in m_Documents) set.Insert(d);
                return set;
            }
        }

        /// <summary>A new project document as the host opens one from its default template: a level, a site plan view,
        /// the level's floor plan, a 3D view, the phases, the survey and project base points, a text type, line styles and a few materials.</summary>
        internal Document NewProjectDocument(DisplayUnit unitSystem)
        {
            var doc = new Document(this, false, "Project1", unitSystem);
            doc.Loading = true;
            Phase existing = doc.AddElement(new Phase(doc, "Existing", 0));
            doc.AddElement(new Phase(doc, "New Construction", 1));
            Level level = doc.AddElement(new Level(doc, "Level 1", 0));
            ViewFamilyType planType = doc.AddElement(new ViewFamilyType(doc, "Site Plan", ViewFamily.FloorPlan));
            ViewFamilyType threeDType = doc.AddElement(new ViewFamilyType(doc, "3D View", ViewFamily.ThreeDimensional));
            ViewPlan site = ViewPlan.Create(doc, planType.Id, level.Id);
            site.Name = "Site";
            ViewFamilyType floorPlanType = doc.AddElement(new ViewFamilyType(doc, "Floor Plan", ViewFamily.FloorPlan));
            ViewPlan.Create(doc, floorPlanType.Id, level.Id);
            View3D threeD = View3D.CreateIsometric(doc, threeDType.Id);
            threeD.Name = "{3D}";
            doc.AddElement(new BasePoint(doc, true));
            doc.AddElement(new BasePoint(doc, false));
            doc.AddElement(new TextNoteType(doc, "3/32\" Arial"));
            Category lines = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            foreach (string style in new[] { "Thin Lines", "Medium Lines", "Wide Lines" })
                doc.Settings.Categories.NewSubcategory(lines, style);
            foreach (string material in new[] { "Default", "Earth", "Grass", "Concrete" })
                doc.AddElement(new Material(doc, material));
            doc.ActiveView = site;
            doc.Loading = false;
            doc.IsModified = false;
            return doc;
        }
    }
}
