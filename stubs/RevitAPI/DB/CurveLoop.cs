// Stand-in for the host's API: a chain of curves, each starting where the last ends (closed or open).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> m_Curves = new List<Curve>();

        public CurveLoop() { }

        public static CurveLoop Create(IList<Curve> curves)
        {
            var loop = new CurveLoop();
            foreach (Curve c in curves) loop.Append(c);
            return loop;
        }

        public void Append(Curve curve)
        {
            if (m_Curves.Count > 0 && !m_Curves[m_Curves.Count - 1].GetEndPoint(1).IsAlmostEqualTo(curve.GetEndPoint(0), 1e-6))
                throw new Exceptions.ArgumentException("The curve does not start where the loop ends.");
            m_Curves.Add(curve);
        }

        /// <summary>
        /// NumberOfCurves, IsOpen and HasPlane are internal in this stub, while Revit's CurveLoop
        /// offers them as public methods.
        /// </summary>
        internal int NumberOfCurves() => m_Curves.Count;

        internal bool IsOpen() =>
            m_Curves.Count == 0 || !m_Curves[m_Curves.Count - 1].GetEndPoint(1).IsAlmostEqualTo(m_Curves[0].GetEndPoint(0), 1e-6);

        internal bool HasPlane() => PlaneOrNull() != null;

        public Plane GetPlane()
        {
            Plane plane = PlaneOrNull();
            if (plane == null)
                throw new Exceptions.InvalidOperationException("The curve loop is not planar.");
            return plane;
        }

        /// <summary>The plane of the loop's points (Newell's normal), or null when they do not lie in one.</summary>
        private Plane PlaneOrNull()
        {
            List<XYZ> points = m_Curves.SelectMany(c => c.Tessellate()).ToList();
            if (points.Count < 3) return null;
            XYZ normal = XYZ.Zero;
            for (int i = 0; i < points.Count; i++)
            {
                XYZ a = points[i], b = points[(i + 1) % points.Count];
                normal += new XYZ((a.Y - b.Y) * (a.Z + b.Z), (a.Z - b.Z) * (a.X + b.X), (a.X - b.X) * (a.Y + b.Y));
            }
            if (normal.GetLength() < 1e-9) return null;
            Plane plane = Plane.CreateByNormalAndOrigin(normal, points[0]);
            return points.All(p => System.Math.Abs(plane.SignedDistanceTo(p)) < 1e-6) ? plane : null;
        }

        public IEnumerator<Curve> GetEnumerator() => m_Curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
