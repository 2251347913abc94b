// Stand-in for the host program: one session of the host with the add-in loaded (README.md).
// RevitHost.exe runs it from the command line; tests run it directly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace RevitHost
{
    /// <summary>
    /// Used as: <c>var host = new Host(); host.Start(path of SITES.addin); Document doc = host.OpenNewProject();
    /// host.Run(new SomeCommand(), out string message); host.Close(doc); host.Exit();</c>
    /// </summary>
    public class Host
    {
        // The parameter values of each element when the project was opened, to tell what the add-in set.
        private readonly Dictionary<int, Dictionary<string, string>> m_Opened = new Dictionary<int, Dictionary<string, string>>();

        // The add-in ids of the manifest: of each class named there, and of the first application (its ribbon's commands).
        private readonly Dictionary<string, AddInId> m_AddInIds = new Dictionary<string, AddInId>();
        private AddInId m_ApplicationAddInId;

        public Host()
        {
            Application = new Application();
            ControlledApplication = new ControlledApplication(Application);
            UIControlledApplication = new UIControlledApplication(ControlledApplication);
            UIApplication = new UIApplication(Application);
        }

        public Application Application { get; }
        public ControlledApplication ControlledApplication { get; }
        public UIControlledApplication UIControlledApplication { get; }
        public UIApplication UIApplication { get; }

        /// <summary>The assembly the manifest names, where commands are looked up.</summary>
        public Assembly AddInAssembly { get; private set; }

        public List<IExternalApplication> Applications { get; } = new List<IExternalApplication>();

        /// <summary>
        /// Reads the add-in manifest, loads the assembly it names and starts each application in it.
        /// A start that throws or fails is reported, as the host reports it, and the host goes on.
        /// </summary>
        public void Start(string manifestPath)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(manifestPath));
            // The add-in's own dependencies are looked for in its folder (whatever version is asked
            // for: its resources name System.Resources.Extensions 4.0.0.0, it ships a later one).
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                string path = Path.Combine(folder, new AssemblyName(args.Name).Name + ".dll");
                return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
            // The host's content library, where the add-in's content and templates are installed.
            Application.m_LibraryPaths["Imperial Library"] = Path.Combine(folder, "Data", "Library");
            foreach (XElement addIn in XDocument.Load(manifestPath).Root.Elements("AddIn"))
            {
                string assemblyPath = Path.Combine(folder, (string)addIn.Element("Assembly"));
                Assembly assembly = Assembly.LoadFrom(assemblyPath);
                AddInAssembly = AddInAssembly ?? assembly;
                string className = (string)addIn.Element("FullClassName");
                m_AddInIds[className] = new AddInId(new Guid((string)addIn.Element("AddInId")));
                if ((string)addIn.Attribute("Type") != "Application")
                    continue;
                // The commands no manifest entry names are the first application's (its ribbon's).
                m_ApplicationAddInId = m_ApplicationAddInId ?? m_AddInIds[className];
                Application.ActiveAddInId = m_AddInIds[className];
                Type type = assembly.GetType(className);
                if (type == null)
                {
                    Say("The add-in application " + className + " is not in " + Path.GetFileName(assemblyPath) + ": not started.");
                    continue;
                }
                Result result;
                try
                {
                    var application = (IExternalApplication)Activator.CreateInstance(type);
                    Applications.Add(application);
                    result = application.OnStartup(UIControlledApplication);
                }
                catch (Exception ex)
                {
                    Say("Failed to initialize the add-in application " + className + ": " + Describe(ex));
                    continue;
                }
                Say("Started " + className + ": " + result);
            }
        }

        /// <summary>
        /// Opens a new project document (a level, a site plan view, a 3D view, the phases) in the
        /// active window, and raises DocumentOpened and ViewActivated.
        /// </summary>
        public Document OpenNewProject(DisplayUnit units = DisplayUnit.IMPERIAL)
        {
            Document document = Application.NewProjectDocument(units);
            foreach (Element element in Elements(document))
                m_Opened[element.Id.IntegerValue] = element.Parameters.Cast<Parameter>().ToDictionary(p => p.Definition.Name, Value);
            UIApplication.ActiveUIDocument = new UIDocument(document);
            ControlledApplication.RaiseDocumentOpened(document);
            View view = document.ActiveView;
            UIControlledApplication.RaiseViewActivated(new ViewActivatedEventArgs(document, view, null));
            return document;
        }

        /// <summary>Makes the view the active one of its document, raising ViewActivated.</summary>
        public void Activate(View view)
        {
            Document document = view.Document;
            View previous = document.ActiveView;
            document.ActiveView = view;
            UIControlledApplication.RaiseViewActivated(new ViewActivatedEventArgs(document, view, previous));
        }

        /// <summary>The command class of the add-in by its name or full name.</summary>
        public Type FindCommand(string name)
        {
            return AddInAssembly?.GetTypes().FirstOrDefault(t => typeof(IExternalCommand).IsAssignableFrom(t) && !t.IsAbstract
                                                               && (t.Name == name || t.FullName == name));
        }

        /// <summary>Runs a command on the active document as the host does when the user picks it.</summary>
        public Result Run(IExternalCommand command, out string message, ElementSet elements = null)
        {
            message = "";
            AddInId id;
            Application.ActiveAddInId = m_AddInIds.TryGetValue(command.GetType().FullName, out id) ? id : m_ApplicationAddInId;
            return command.Execute(new ExternalCommandData(UIApplication), ref message, elements ?? new ElementSet());
        }

        /// <summary>Runs the command of that name and prints its result; a command that throws has failed.</summary>
        public Result Run(string name)
        {
            Type type = FindCommand(name);
            if (type == null)
            {
                Say("No command " + name + " in the add-in.");
                return Result.Failed;
            }
            Say("Running " + type.FullName);
            Result result;
            string message;
            try
            {
                result = Run((IExternalCommand)Activator.CreateInstance(type), out message);
            }
            catch (Exception ex)
            {
                result = Result.Failed;
                message = Describe(ex);
            }
            Say(type.Name + ": " + result + (string.IsNullOrEmpty(message) ? "" : " (" + message + ")"));
            return result;
        }

        /// <summary>
        /// Does what one of the host's own tools does on the active project, through the API so that
        /// events and updaters fire, and prints it: <c>LoadFamily:path</c>, <c>Subregion:toposurface id:x y; x y; ...</c>,
        /// <c>Move:id:dx dy dz</c>, <c>Delete:id</c>, <c>Activate:view id</c>, <c>SaveAs:path</c>. A bad step is refused.
        /// </summary>
        public Result Step(string step)
        {
            Document document = UIApplication.ActiveUIDocument.Document;
            string[] parts = step.Split(new[] { ':' }, 2);
            string tool = parts[0], rest = parts.Length > 1 ? parts[1] : "";
            string[] idAnd = rest.Split(new[] { ':' }, 2);
            try
            {
                string done;
                if (tool == "Activate" && document.GetElement(Id(rest)) is View view)
                {
                    Activate(view);
                    done = "view " + view.Name + " active";
                }
                else if (tool == "SaveAs" && rest != "")
                {
                    SaveAs(document, Path.GetFullPath(rest));
                    done = "saved as " + document.PathName;
                }
                else
                {
                    using (var t = new Transaction(document, tool))
                    {
                        t.Start();
                        if (tool == "LoadFamily" && rest != "")
                        {
                            Family family;
                            if (!document.LoadFamily(Path.GetFullPath(rest), out family))
                                throw new ArgumentException("the family " + family?.Name + " is loaded already");
                            done = "family " + family.Name + " loaded (" + family.Id + ")";
                        }
                        else if (tool == "Subregion" && idAnd.Length == 2 && document.GetElement(Id(idAnd[0])) is TopographySurface surface && !surface.IsSiteSubRegion)
                        {
                            var points = new List<XYZ>();
                            foreach (double[] p in idAnd[1].Split(';').Select(Point))
                                points.Add(new XYZ(p[0], p[1], surface.ElevationAt(new XYZ(p[0], p[1], 0)) ?? throw new ArgumentException(p[0] + " " + p[1] + " is off the toposurface")));
                            if (points.Count < 3 || !TopographySurface.ArePointsDistinct(points))
                                throw new ArgumentException("an outline needs three or more points, distinct in plan");
                            done = "subregion " + document.AddElement(new TopographySurface(document, points, surface.Id)).Id + " made";
                        }
                        else if (tool == "Move" && idAnd.Length == 2)
                        {
                            double[] by = Point(idAnd[1]);
                            ElementTransformUtils.MoveElement(document, Id(idAnd[0]), new XYZ(by[0], by[1], by.Length > 2 ? by[2] : 0));
                            done = "moved";
                        }
                        else if (tool == "Delete")
                            done = "deleted " + string.Join(" ", document.Delete(Id(rest)));
                        else
                            throw new ArgumentException("bad host step (LoadFamily:path, Subregion:toposurface id:x y; x y; ..., Move:id:dx dy dz, Delete:id, Activate:view id, SaveAs:path)");
                        t.Commit();
                    }
                }
                Say(step + ": " + done);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                Say(step + ": refused: " + ex.Message);
                return Result.Failed;
            }
        }

        private static ElementId Id(string text) => new ElementId(int.Parse(text.Trim(), System.Globalization.CultureInfo.InvariantCulture));

        private static double[] Point(string text)
        {
            double[] numbers = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(n => double.Parse(n, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return numbers.Length >= 2 ? numbers : throw new FormatException("'" + text.Trim() + "' is not a point (x y)");
        }

        /// <summary>Raises DocumentSavingAs and saves the document to the path (a project stays in memory under that path).</summary>
        public void SaveAs(Document document, string path)
        {
            ControlledApplication.RaiseDocumentSavingAs(document, path);
            if (document.IsFamilyDocument)
                document.SaveAs(path);
            else
                document.PathName = path;
        }

        /// <summary>Raises DocumentClosing for the document.</summary>
        public void Close(Document document)
        {
            ControlledApplication.RaiseDocumentClosing(document);
        }

        /// <summary>Raises ApplicationClosing and shuts the add-in applications down.</summary>
        public void Exit()
        {
            UIControlledApplication.RaiseApplicationClosing();
            foreach (IExternalApplication application in Applications)
                application.OnShutdown(UIControlledApplication);
        }

        /// <summary>Each element: id, class, category, name, where an instance or a line stands, the elements hidden in a view, and the parameters the add-in set.</summary>
        public void PrintSummary(Document document, TextWriter output)
        {
            output.WriteLine("Model summary:");
            foreach (Element element in Elements(document).OrderBy(e => e.Id.IntegerValue))
            {
                output.WriteLine("{0,8}  {1}  {2}  {3}", element.Id, element.GetType().Name, element.Category?.Name ?? "-", element.Name);
                if (element is FamilyInstance && element.Location is LocationPoint point)
                    output.WriteLine("            at {0}", Text(point.Point));
                else if (element.Location is LocationCurve curve)
                    output.WriteLine("            from {0} to {1}", Text(curve.Curve.GetEndPoint(0)), Text(curve.Curve.GetEndPoint(1)));
                if (element is View view && view.m_HiddenElements.Any(i => document.GetElement(new ElementId(i)) != null))
                    output.WriteLine("            hidden: {0}", string.Join(" ", view.m_HiddenElements.Where(i => document.GetElement(new ElementId(i)) != null).OrderBy(i => i)));
                Dictionary<string, string> opened;
                m_Opened.TryGetValue(element.Id.IntegerValue, out opened);
                foreach (Parameter parameter in element.Parameters)
                {
                    string value = Value(parameter);
                    string before;
                    if (parameter.HasValue && (opened == null || !opened.TryGetValue(parameter.Definition.Name, out before) || before != value))
                        output.WriteLine("            {0} = {1}", parameter.Definition.Name, value);
                }
            }
        }

        private static IEnumerable<Element> Elements(Document document)
        {
            return new FilteredElementCollector(document).WhereElementIsNotElementType().ToElements()
                .Concat(new FilteredElementCollector(document).WhereElementIsElementType().ToElements());
        }

        private static string Text(XYZ p) => string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", p.X, p.Y, p.Z);

        private static string Value(Parameter parameter)
        {
            return parameter.HasValue ? parameter.AsValueString() : null;
        }

        internal static void Say(string text)
        {
            Console.WriteLine("[host] " + text);
        }

        /// <summary>The exception and its causes, and where the last one was thrown.</summary>
        internal static string Describe(Exception ex)
        {
            string text = ex.GetType().Name + ": " + ex.Message;
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                text += " -> " + ex.GetType().Name + ": " + ex.Message;
            }
            string where = (ex.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim();
            return string.IsNullOrEmpty(where) ? text : text + " (" + where + ")";
        }
    }
}
