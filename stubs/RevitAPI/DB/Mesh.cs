// Stand-in for the host's API: a triangle mesh (a toposurface's geometry).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Mesh : GeometryObject
    {
        private readonly List<XYZ> m_Vertices;
        private readonly List<int[]> m_Triangles;

        /// <summary>The vertices and, per triangle, the indices of its three vertices.</summary>
        internal Mesh(IEnumerable<XYZ> vertices, IEnumerable<int[]> triangles)
        {
            m_Vertices = vertices.ToList();
            m_Triangles = triangles.ToList();
        }

        public IList<XYZ> Vertices => m_Vertices.ToList();
        public int NumTriangles => m_Triangles.Count;

        public MeshTriangle get_Triangle(int index) => new MeshTriangle(this, m_Triangles[index]);

        internal XYZ Vertex(int index) => m_Vertices[index];

        internal Mesh GetTransformed(Transform t) => new Mesh(m_Vertices.Select(t.OfPoint), m_Triangles);
    }

    public class MeshTriangle
    {
        private readonly Mesh m_Mesh;
        private readonly int[] m_Indices;

        internal MeshTriangle(Mesh mesh, int[] indices)
        {
            m_Mesh = mesh;
            m_Indices = indices;
        }

        public XYZ get_Vertex(int index) => m_Mesh.Vertex(m_Indices[index]);
        public uint get_Index(int index) => (uint)m_Indices[index];
    }
}
