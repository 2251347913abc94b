// Stand-in for the host's API: the stand-in's own family file (.rfa) and family template (.rft) format.
//
// A family file is a small XML file:
//   <family category="Planting">                      category: a BuiltInCategory name without "OST_" (Planting, GenericModel, Mass, ...)
//     <parameter name="Plant Height" type="Length" group="PG_GEOMETRY" instance="false"
//                [builtin="ALL_MODEL_URL"] [guid="..."] [formula="Plant Width * 2"] />
//     <material name="Grass" />                       materials of the family (values of Material parameters name them)
//     <type name="Small">                             the family's types and their values (one <value> per parameter set)
//       <value parameter="Plant Height">3.5</value>   Length/Number/Angle/...: a number in feet, radians or plain (invariant culture)
//       <value parameter="Leaf Material" material="Grass" />   Material / element parameters: by the element's name
//     </type>
//     <curve plane="ox oy oz nx ny nz" line="x0 y0 z0 x1 y1 z1" />             a model line on a sketch plane
//     <curve plane="..." arc="cx cy cz r xx xy xz yx yy yz a0 a1" />           a model arc
//     <form subcategory="Curb"><face>x y z x y z x y z;x y z ...</face>...</form> a form's solid: its faces' triangles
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
                var group = (BuiltInParameterGroup)Enum.Parse(typeof(BuiltInParameterGroup), (string)p.Attribute("group") ?? "INVALID");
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
            fm.ApplyFormulas();
            doc.Loading = false;
            doc.IsModified = false;
            return doc;
        }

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
            foreach (FamilyType t in fm.m_Types)
            {
                var type = new XElement("type", new XAttribute("name", t.Name));
                foreach (FamilyParameter fp in fm.m_Parameters.Where(t.HasValue))
                    type.Add(FormatValue(doc, fp, t.m_Values[fp]));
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
            return root;
        }

        internal static void Write(Document doc, string path) => ToXml(doc).Save(path);

        private static object ParseValue(Document doc, StorageType storage, XElement v)
        {
            switch (storage)
            {
                case StorageType.Double: return double.Parse(v.Value, Inv);
                case StorageType.Integer: return int.Parse(v.Value, Inv);
                case StorageType.ElementId:
                    string name = (string)v.Attribute("material");
                    Element e = name == null ? null : doc.Elements.OfType<Material>().FirstOrDefault(m => m.Name == name);
                    return e?.Id ?? ElementId.InvalidElementId;
            }
            return v.Value;
        }

        private static XElement FormatValue(Document doc, FamilyParameter fp, object value)
        {
            var v = new XElement("value", new XAttribute("parameter", fp.Definition.Name));
            switch (value)
            {
                case double d: v.Value = d.ToString("R", Inv); break;
                case int i: v.Value = i.ToString(Inv); break;
                case ElementId id:
                    Element e = doc.GetElement(id);
                    if (e != null) v.Add(new XAttribute("material", e.Name));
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
