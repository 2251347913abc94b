// Stand-in for the host's API: an element's geometry (a list of geometry objects), instance geometry, bounding boxes.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> m_Objects;

        internal GeometryElement(IEnumerable<GeometryObject> objects) { m_Objects = objects.ToList(); }

        public IEnumerator<GeometryObject> GetEnumerator() => m_Objects.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal GeometryElement GetTransformed(Transform transform) =>
            new GeometryElement(m_Objects.Select(o => TransformObject(o, transform)));

        internal static GeometryObject TransformObject(GeometryObject o, Transform t)
        {
            switch (o)
            {
                case Curve c: return c.CreateTransformed(t);
                case Mesh m: return m.GetTransformed(t);
                case Solid s: return s.GetTransformed(t);
                case GeometryElement g: return g.GetTransformed(t);
                case GeometryInstance i: return new GeometryInstance(i.m_Symbol, t.Multiply(i.Transform));
            }
            return o;
        }

        /// <summary>All the points of the geometry (curve tessellations, mesh and solid vertices).</summary>
        internal IEnumerable<XYZ> AllPoints()
        {
            foreach (GeometryObject o in m_Objects)
            {
                switch (o)
                {
                    case Curve c: foreach (XYZ p in c.Tessellate()) yield return p; break;
                    case Mesh m: foreach (XYZ p in m.Vertices) yield return p; break;
                    case Solid s: foreach (XYZ p in s.m_Triangles.SelectMany(t => t)) yield return p; break;
                    case GeometryElement g: foreach (XYZ p in g.AllPoints()) yield return p; break;
                    case GeometryInstance i: foreach (XYZ p in i.GetInstanceGeometry().AllPoints()) yield return p; break;
                }
            }
        }

        internal BoundingBoxXYZ GetBoundingBox()
        {
            List<XYZ> points = AllPoints().ToList();
            if (points.Count == 0) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
                Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)),
            };
        }
    }

    /// <summary>The geometry of a family instance: its type's geometry placed by a transform.</summary>
    public class GeometryInstance : GeometryObject
    {
        internal readonly GeometryElement m_Symbol;

        internal GeometryInstance(GeometryElement symbolGeometry, Transform transform)
        {
            m_Symbol = symbolGeometry;
            Transform = transform;
        }

        internal Transform Transform { get; }

        internal GeometryElement GetSymbolGeometry() => m_Symbol;
        public GeometryElement SymbolGeometry => m_Symbol;
        public GeometryElement GetInstanceGeometry() => m_Symbol.GetTransformed(Transform);
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
        internal Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;
    }
}
