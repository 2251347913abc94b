// Stand-in for the host's API: a solid (a closed triangulated boundary), its faces and volume.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Solid : GeometryObject
    {
        /// <summary>The boundary triangles, each counter-clockwise seen from outside.</summary>
        internal readonly List<XYZ[]> m_Triangles;
        /// <summary>The faces: groups of the boundary triangles.</summary>
        private readonly List<List<XYZ[]>> m_Faces;

        internal Solid(IEnumerable<IEnumerable<XYZ[]>> faces)
        {
            m_Faces = faces.Select(f => f.ToList()).ToList();
            m_Triangles = m_Faces.SelectMany(f => f).ToList();
        }

        public FaceArray Faces
        {
            get
            {
                var faces = new FaceArray();
                foreach (List<XYZ[]> f in m_Faces) faces.Append(new Face(f));
                return faces;
            }
        }

        /// <summary>The edges: the sides of each face's triangles that no other triangle of the face shares.</summary>
        public EdgeArray Edges
        {
            get
            {
                var edges = new EdgeArray();
                var seen = new HashSet<string>();
                foreach (List<XYZ[]> f in m_Faces)
                {
                    var sides = f.SelectMany(t => new[] { new[] { t[0], t[1] }, new[] { t[1], t[2] }, new[] { t[2], t[0] } }).ToList();
                    foreach (XYZ[] side in sides)
                    {
                        bool inner = sides.Any(o => o[0].IsAlmostEqualTo(side[1]) && o[1].IsAlmostEqualTo(side[0]));
                        // an edge two faces share is given once
                        string key = string.Join("|", new[] { side[0].ToString(), side[1].ToString() }.OrderBy(k => k));
                        if (!inner && seen.Add(key))
                            edges.Append(new Edge(Line.CreateBound(side[0], side[1])));
                    }
                }
                return edges;
            }
        }

        /// <summary>The enclosed volume (divergence theorem over the boundary triangles).</summary>
        public double Volume => Math.Abs(m_Triangles.Sum(t => t[0].DotProduct(t[1].CrossProduct(t[2]))) / 6);

        /// <summary>The area of the boundary.</summary>
        public double SurfaceArea => m_Faces.Sum(f => Face.AreaOf(f));

        internal Solid GetTransformed(Transform t) =>
            new Solid(m_Faces.Select(f => f.Select(tri => tri.Select(t.OfPoint).ToArray())));
    }

    /// <summary>A face of a solid.</summary>
    public class Face : GeometryObject
    {
        private readonly List<XYZ[]> m_Triangles;

        internal Face(List<XYZ[]> triangles) { m_Triangles = triangles; }

        public double Area => AreaOf(m_Triangles);

        internal static double AreaOf(IEnumerable<XYZ[]> triangles) =>
            triangles.Sum(t => (t[1] - t[0]).CrossProduct(t[2] - t[0]).GetLength() / 2);

        public Mesh Triangulate()
        {
            var vertices = new List<XYZ>();
            var triangles = new List<int[]>();
            foreach (XYZ[] t in m_Triangles)
            {
                triangles.Add(new[] { vertices.Count, vertices.Count + 1, vertices.Count + 2 });
                vertices.AddRange(t);
            }
            return new Mesh(vertices, triangles);
        }
    }

    public class FaceArray : APIObjectArray<Face> { }
    public class EdgeArray : APIObjectArray<Edge> { }
}
