/*
 * Models a triangle of three TopoPoint vertices and tests whether a point lies inside it by
 * checking the point against each edge's signed area.
 */
namespace DraviLix
{
    public class Eps_Triangle
    {
        private TopoPoint[] m_Verticies;

        /// <summary>
        /// Creates three empty vertex slots, which stay null until Verticies is assigned.
        /// </summary>
        public Eps_Triangle()
        {
            m_Verticies = new TopoPoint[3];
        }

        /// <summary>
        /// A point on an edge gives zero area and counts as inside; the result relies on the vertex
        /// order making interior points give non-positive areas.
        /// </summary>
        public bool IsPointInside(Eps_Point _FindPoint)
        {
            Eps_Line TmpLine = new Eps_Line();
            bool InSide = true;
            for (int Idx = 0; Idx < 3; Idx++)
            {
                // The third edge wraps from vertex 2 back to vertex 0 to close the triangle.
                if(Idx < 2)
                {
                    TmpLine.StartPnt = m_Verticies[Idx];
                    TmpLine.EndPnt = m_Verticies[Idx + 1];
                }else
                {
                    TmpLine.StartPnt = m_Verticies[Idx];
                    TmpLine.EndPnt = m_Verticies[0];
                }

                if (RevitGeometry.GeoE_CalcSignedArea(TmpLine, _FindPoint) > 0.0)
                {
                    InSide = false;
                    break;
                }
            }

            return InSide;
        }

        #region Properties

        public TopoPoint[] Verticies
        {
            get
            {
                return m_Verticies;
            }

            set
            {
                m_Verticies = value;
            }
        }
        #endregion
    }
}
