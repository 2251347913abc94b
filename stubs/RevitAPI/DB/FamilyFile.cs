// Stand-in for the host's API: the stand-in's own family file (.rfa) and family template (.rft) format.
//
// A family file is a small XML file:
//   <family category="Planting">                      category: a BuiltInCategory name without "OST_" (Planting, GenericModel, Mass, ...)
//     <parameter name="Plant Height" type="Length" group="PG_GEOMETRY" instance="false"
//                [builtin="ALL_MODEL_URL"] [guid="..."] [formula="Plant Width * 2"] />
//     <material name="Grass" />                       materials of the family (values of Material parameters name them)
//     <view name="Ref. Level" type="FloorPlan" />      the family's views: a plan of the level of that name, or a 3D view
//     <nested name="Oak"><family ...>...</family></nested>   a family loaded into this one (its file's content, its
//                                                     types being the ones loaded, with their values)
//     <type name="Small">                             the family's types and their values (one <value> per parameter set)
//       <value parameter="Plant Height">3.5</value>   Length/Number/Angle/...: a number in feet, radians or plain (invariant culture)
//       <value parameter="Leaf Material" material="Grass" />   a Material parameter: by the material's name
//       <value parameter="Plant" symbol="Oak:Large" />         a family type parameter: a nested family's type
//     </type>
//     <curve plane="ox oy oz nx ny nz" line="x0 y0 z0 x1 y1 z1" />             a model line on a sketch plane
//     <curve plane="..." arc="cx cy cz r xx xy xz yx yy yz a0 a1" />           a model arc
//     <form subcategory="Curb"><face>x y z x y z x y z;x y z ...</face>...</form> a form's solid: its faces' triangles
//     <instance symbol="Oak:Large" point="x y z" rotation="r"><value .../></instance>   a nested family's instance
//     <import file="C:\Plants\Oak.dwg" [view="Ref. Level"] />  an imported drawing (in that view only)
//   </family>
// A template (.rft) is the same format; a new family document made from it starts with its content.
// The family's name is its file's name (without the extension).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.Revit.DB
{
    internal static class FamilyFile
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        /// <summary>Reads a family file (or template) into a new family document.</summary>
        internal static Document Read(ApplicationServices.Application application, string path, string title)
        {
            if (!File.Exists(path))
                throw new Exceptions.ArgumentException("The file \"" + path + "\" does not exist.");
            XElement root;
            try
            {
                root = XElement.Load(path);
            }
            catch (Exception e)
            {
                throw new Exceptions.InvalidOperationException("The file \"" + path + "\" is not a family file: " + e.Message);
            }
            if (root.Name != "family")
                throw new Exceptions.InvalidOperationException("The file \"" + path + "\" is not a family file.");
            return FromXml(application, root, title);
        }

        internal static Document FromXml(ApplicationServices.Application application, XElement root, string title)
        {
            var doc = new Document(application, true, title, DisplayUnit.IMPERIAL);
            doc.Loading = true;
            string categoryName = (string)root.Attribute("category") ?? "GenericModel";
            BuiltInCategory bic;
            if (!Enum.TryParse("OST_" + categoryName, out bic))
                throw new Exceptions.InvalidOperationException("Unknown family category \"" + categoryName + "\".");
            doc.OwnerFamily = doc.AddElement(new Family(doc, title, doc.Settings.Categories.get_Item(bic)));

            FamilyManager fm = doc.FamilyManager;
            foreach (XElement p in root.Elements("parameter"))
            {
                var type = (ParameterType)Enum.Parse(typeof(ParameterType), (string)p.Attribute("type"));
                // a group the stand-in does not name shows the parameter under no group
                BuiltInParameterGroup group;
                if (!Enum.TryParse((string)p.Attribute("group") ?? "INVALID", out group)) group = BuiltInParameterGroup.INVALID;
                bool isInstance = (bool?)p.Attribute("instance") ?? false;
                string name = (string)p.Attribute("name");
                Definition def;
                if (p.Attribute("guid") != null)
                    def = new ExternalDefinition(name, new Guid((string)p.Attribute("guid")), type, null);
                else
                    def = new InternalDefinition(name, p.Attribute("builtin") != null
                              ? (BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), (string)p.Attribute("builtin"))
                              : BuiltInParameter.INVALID, type, Definition.UnitTypeOf(type));
                def.ParameterGroup = group;
                var fp = new FamilyParameter(doc, def, isInstance);
                fm.m_Parameters.Add(fp);
                if (p.Attribute("formula") != null) fp.Formula = (string)p.Attribute("formula");
            }
            foreach (XElement m in root.Elements("material"))
                doc.AddElement(new Material(doc, (string)m.Attribute("name")));
            foreach (XElement v in root.Elements("view"))
            {
                string viewName = (string)v.Attribute("name");
                View view;
                if ((string)v.Attribute("type") == "ThreeD")
                {
                    view = View3D.CreateIsometric(doc, ViewTypeId(doc, "3D View", ViewFamily.ThreeDimensional));
                    view.Name = viewName;
                }
                else
                {
                    Level level = doc.Elements.OfType<Level>().FirstOrDefault(l => l.Name == viewName) ?? doc.AddElement(new Level(doc, viewName, 0));
                    view = ViewPlan.Create(doc, ViewTypeId(doc, "Floor Plan", ViewFamily.FloorPlan), level.Id);
                }
                if (doc.ActiveView == null) doc.ActiveView = view;
            }
            foreach (XElement n in root.Elements("nested"))
                doc.LoadFamilyXml(n.Element("family"), (string)n.Attribute("name"), null, null, null, out bool _);
            foreach (XElement t in root.Elements("type"))
            {
                var type = new FamilyType((string)t.Attribute("name"));
                foreach (XElement v in t.Elements("value"))
                {
                    FamilyParameter fp = fm.get_Parameter((string)v.Attribute("parameter"));
                    if (fp != null) type.m_Values[fp] = ParseValue(doc, fp.StorageType, v);
                }
                fm.m_Types.Add(type);
            }
            FamilyType first = fm.m_Types.FirstOrDefault();
            if (first != null) fm.CurrentType = first;
            foreach (XElement c in root.Elements("curve"))
            {
                double[] pl = Numbers((string)c.Attribute("plane"));
                SketchPlane sp = SketchPlane.Create(doc, Plane.CreateByNormalAndOrigin(new XYZ(pl[3], pl[4], pl[5]), new XYZ(pl[0], pl[1], pl[2])));
                doc.AddElement(new ModelCurve(doc, ParseCurve(c), sp));
            }
            foreach (XElement f in root.Elements("form"))
            {
                var faces = f.Elements("face").Select(face => ((string)face).Split(';').Select(Numbers)
                    .Select(n => new[] { new XYZ(n[0], n[1], n[2]), new XYZ(n[3], n[4], n[5]), new XYZ(n[6], n[7], n[8]) }));
                Form form = doc.AddElement(new Form(doc, new Solid(faces)));
                string sub = (string)f.Attribute("subcategory");
                if (sub != null)
                    form.Subcategory = doc.OwnerFamily.FamilyCategory.SubCategories.get_Item(sub)
                                       ?? doc.Settings.Categories.NewSubcategory(doc.OwnerFamily.FamilyCategory, sub);
            }
            foreach (XElement i in root.Elements("instance"))
            {
                var symbol = (FamilySymbol)FindElement(doc, "symbol", (string)i.Attribute("symbol"));
                double[] at = Numbers((string)i.Attribute("point"));
                var instance = doc.AddElement(new FamilyInstance(doc, symbol,
                    new LocationPoint(new XYZ(at[0], at[1], at[2]), (double?)i.Attribute("rotation") ?? 0), null, null));
                foreach (XElement v in i.Elements("value"))
                {
                    Parameter p = instance.LookupParameter((string)v.Attribute("parameter"));
                    if (p != null) p.SetInternal(ParseValue(doc, p.StorageType, v));
                }
            }
            foreach (XElement i in root.Elements("import"))
            {
                View view = doc.Elements.OfType<View>().FirstOrDefault(v => v.Name == (string)i.Attribute("view"));
                doc.AddElement(new ImportInstance(doc, (string)i.Attribute("file"), view, new DWGImportOptions { ThisViewOnly = view != null }));
            }
            fm.ApplyFormulas();
            doc.Loading = false;
            doc.IsModified = false;
            return doc;
        }

        /// <summary>The family document's view type of that family (made when it has none).</summary>
        private static ElementId ViewTypeId(Document doc, string name, ViewFamily family) =>
            (doc.Elements.OfType<ViewFamilyType>().FirstOrDefault(t => t.ViewFamily == family)
             ?? doc.AddElement(new ViewFamilyType(doc, name, family))).Id;

        /// <summary>The family document as the file's XML.</summary>
        internal static XElement ToXml(Document doc)
        {
            FamilyManager fm = doc.FamilyManager;
            var root = new XElement("family",
                new XAttribute("category", doc.OwnerFamily.FamilyCategory.Name.Replace(" ", "")));
            foreach (FamilyParameter fp in fm.m_Parameters)
            {
                var p = new XElement("parameter",
                    new XAttribute("name", fp.Definition.Name),
                    new XAttribute("type", fp.Definition.ParameterType),
                    new XAttribute("group", fp.Definition.ParameterGroup),
                    new XAttribute("instance", fp.IsInstance));
                if (fp.IsShared) p.Add(new XAttribute("guid", fp.GUID));
                if (fp.Definition is InternalDefinition d && d.BuiltInParameter != BuiltInParameter.INVALID)
                    p.Add(new XAttribute("builtin", d.BuiltInParameter));
                if (fp.IsDeterminedByFormula) p.Add(new XAttribute("formula", fp.Formula));
                root.Add(p);
            }
            foreach (Material m in doc.Elements.OfType<Material>())
                root.Add(new XElement("material", new XAttribute("name", m.Name)));
            foreach (View view in doc.Elements.OfType<View>())
                root.Add(new XElement("view", new XAttribute("name", view.Name), new XAttribute("type", view.ViewType)));
            foreach (Family nested in doc.Elements.OfType<Family>().Where(f => f != doc.OwnerFamily && f.m_Xml != null))
                root.Add(new XElement("nested", new XAttribute("name", nested.Name), NestedXml(doc, nested)));
            foreach (FamilyType t in fm.m_Types)
            {
                var type = new XElement("type", new XAttribute("name", t.Name));
                foreach (FamilyParameter fp in fm.m_Parameters.Where(t.HasValue))
                    type.Add(FormatValue(doc, fp.Definition.Name, t.m_Values[fp]));
                root.Add(type);
            }
            foreach (ModelCurve mc in doc.Elements.OfType<ModelCurve>())
            {
                Plane pl = mc.SketchPlane.GetPlane();
                var c = new XElement("curve", new XAttribute("plane", Join(pl.Origin, pl.Normal)));
                Curve curve = ((LocationCurve)mc.Location).Curve;
                if (curve is Arc a)
                    c.Add(new XAttribute("arc", Join(a.Center) + " " + a.Radius.ToString("R", Inv) + " " + Join(a.XDirection, a.YDirection)
                                                + " " + a.GetEndParameter(0).ToString("R", Inv) + " " + a.GetEndParameter(1).ToString("R", Inv)));
                else
                    c.Add(new XAttribute("line", Join(curve.GetEndPoint(0), curve.GetEndPoint(1))));
                root.Add(c);
            }
            foreach (Form form in doc.Elements.OfType<Form>())
            {
                var f = new XElement("form");
                if (form.Subcategory != null) f.Add(new XAttribute("subcategory", form.Subcategory.Name));
                foreach (Face face in form.get_Geometry(new Options()).OfType<Solid>().SelectMany(s => s.Faces.m_Items))
                {
                    Mesh m = face.Triangulate();
                    var tris = Enumerable.Range(0, m.NumTriangles).Select(i => m.get_Triangle(i))
                        .Select(t => Join(t.get_Vertex(0), t.get_Vertex(1), t.get_Vertex(2)));
                    f.Add(new XElement("face", string.Join(";", tris)));
                }
                root.Add(f);
            }
            foreach (FamilyInstance fi in doc.Elements.OfType<FamilyInstance>().Where(i => i.Location is LocationPoint))
            {
                var lp = (LocationPoint)fi.Location;
                var i = new XElement("instance", new XAttribute("symbol", fi.Symbol.Family.Name + ":" + fi.Symbol.Name),
                    new XAttribute("point", Join(lp.Point)), new XAttribute("rotation", lp.Rotation.ToString("R", Inv)));
                foreach (Parameter p in fi.m_Parameters.Where(q => q.HasValue && q.m_Getter == null && !q.IsReadOnly))
                    i.Add(FormatValue(doc, p.Definition.Name, p.Value));
                root.Add(i);
            }
            foreach (ImportInstance import in doc.Elements.OfType<ImportInstance>())
            {
                var i = new XElement("import", new XAttribute("file", import.FilePath));
                if (import.OwnerViewId != ElementId.InvalidElementId)
                    i.Add(new XAttribute("view", doc.GetElement(import.OwnerViewId).Name));
                root.Add(i);
            }
            return root;
        }

        /// <summary>A nested family's content with the types loaded now and their current values.</summary>
        private static XElement NestedXml(Document doc, Family family)
        {
            var xml = new XElement(family.m_Xml);
            xml.Elements("type").Remove();
            foreach (FamilySymbol s in doc.Elements.OfType<FamilySymbol>().Where(x => x.Family == family))
            {
                var type = new XElement("type", new XAttribute("name", s.Name));
                foreach (Parameter p in s.m_Parameters.Where(q => q.HasValue && q.m_Getter == null))
                    type.Add(FormatValue(doc, p.Definition.Name, p.Value));
                foreach (var kv in s.m_InstanceValues)
                    type.Add(FormatValue(doc, kv.Key, kv.Value));
                xml.Add(type);
            }
            return xml;
        }

        /// <summary>The element a value names: a material by name, a family type by "family:type".</summary>
        private static Element FindElement(Document doc, string kind, string name) =>
            kind == "material" ? doc.Elements.OfType<Material>().FirstOrDefault(m => m.Name == name)
                               : (Element)doc.Elements.OfType<FamilySymbol>().FirstOrDefault(s => s.Family.Name + ":" + s.Name == name);

        internal static void Write(Document doc, string path) => ToXml(doc).Save(path);

        private static object ParseValue(Document doc, StorageType storage, XElement v)
        {
            switch (storage)
            {
                case StorageType.Double: return double.Parse(v.Value, Inv);
                case StorageType.Integer: return int.Parse(v.Value, Inv);
                case StorageType.ElementId:
                    XAttribute a = v.Attribute("material") ?? v.Attribute("symbol");
                    Element e = a == null ? null : FindElement(doc, a.Name.LocalName, a.Value);
                    return e?.Id ?? ElementId.InvalidElementId;
            }
            return v.Value;
        }

        private static XElement FormatValue(Document doc, string parameter, object value)
        {
            var v = new XElement("value", new XAttribute("parameter", parameter));
            switch (value)
            {
                case double d: v.Value = d.ToString("R", Inv); break;
                case int i: v.Value = i.ToString(Inv); break;
                case ElementId id:
                    Element e = doc.GetElement(id);
                    if (e is Material) v.Add(new XAttribute("material", e.Name));
                    else if (e is FamilySymbol s) v.Add(new XAttribute("symbol", s.Family.Name + ":" + s.Name));
                    break;
                default: v.Value = (string)value ?? ""; break;
            }
            return v;
        }

        private static Curve ParseCurve(XElement c)
        {
            if (c.Attribute("arc") != null)
            {
                double[] n = Numbers((string)c.Attribute("arc"));
                return Arc.Create(new XYZ(n[0], n[1], n[2]), n[3], n[10], n[11], new XYZ(n[4], n[5], n[6]), new XYZ(n[7], n[8], n[9]));
            }
            double[] l = Numbers((string)c.Attribute("line"));
            return Line.CreateBound(new XYZ(l[0], l[1], l[2]), new XYZ(l[3], l[4], l[5]));
        }

        private static double[] Numbers(string text) =>
            text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => double.Parse(s, Inv)).ToArray();

        private static string Join(params XYZ[] points) =>
            string.Join(" ", points.SelectMany(p => new[] { p.X, p.Y, p.Z }).Select(d => d.ToString("R", Inv)));
    }
}
