/*
 * Building blocks for MeshTriangleList. A directed edge joins two mesh vertex indices and carries
 * the number of its triangle. A triangle holds a list of such edges, and a vertex entry pairs an
 * index with its point. A comparer sorts edges by start index. IsEqual matches edges regardless of
 * direction, which is how edges shared by two triangles are found.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A class that contains a line that the mesh face is composed of. All lines
    /// in the triangle are set to run counterclockwise.
    /// </summary>
    /// 
    public class MeshTriangleLineComparer : IComparer<MeshTriangleLine>
    {
        bool m_bSortByStartNumber = true;

        /// <summary>
        /// Sorts ascending by start index, with null after any line and two nulls equal. The end
        /// index is ignored, so 4→7 and 4→2 compare as 0, and List.Sort leaves their order unfixed.
        /// </summary>
        int IComparer<MeshTriangleLine>.Compare(MeshTriangleLine first, MeshTriangleLine second)
        {
            int nReturn = 0;

            if (m_bSortByStartNumber)
            {
                if (first != null)
                {
                    if (second != null)
                    {
                        nReturn = first.LineStartNumber.CompareTo(second.LineStartNumber);
                    }
                    else
                    {
                        nReturn = -1;
                    }
                }
                else if (second != null)
                {
                    nReturn = 1;
                }
            }

            return nReturn;
        }
    }

    public class MeshTriangleLine
    {
        /// <summary>
        /// Index of the triangle in the source mesh.
        /// </summary>
        int m_nTriangleNumber;
        uint m_nLineStartNumber;
        uint m_nLineEndNumber;

        public MeshTriangleLine(int _nTriangleNumber, uint _nLineStartNumber, uint _nLineEndNumber)
        {
            m_nTriangleNumber = _nTriangleNumber;
            m_nLineStartNumber = _nLineStartNumber;
            m_nLineEndNumber = _nLineEndNumber;
        }

        /// <summary>
        /// Matches in either direction: 3→7 equals both 3→7 and 7→3. The triangle number is not
        /// compared, and _CompareLine must not be null.
        /// </summary>
        public bool IsEqual(MeshTriangleLine _CompareLine)
        {
            bool bReturn = false;

            if ((m_nLineStartNumber == _CompareLine.LineStartNumber && m_nLineEndNumber == _CompareLine.LineEndNumber) || (m_nLineEndNumber == _CompareLine.LineStartNumber && m_nLineStartNumber == _CompareLine.LineEndNumber))
            {
                bReturn = true;
            }

            return bReturn;
        }

        #region Properties
        public int TriangleNumber
        {
            get { return m_nTriangleNumber; }
        }

        public uint LineStartNumber
        {
            get { return m_nLineStartNumber; }
        }

        public uint LineEndNumber
        {
            get { return m_nLineEndNumber; }
        } 
        #endregion

    }

    /// <summary>
    /// A group of lines representing a triangle
    /// </summary>
    public class MeshTriangleContainer
    {
        /// <summary>
        /// Edges of one triangle in vertex order, closed back to the first vertex. The list shrinks
        /// as shared edges are removed.
        /// </summary>
        private List<MeshTriangleLine> m_TriangleLines;

        public MeshTriangleContainer()
        {
            m_TriangleLines = new List<MeshTriangleLine>();
        }

        #region Properties
        public List<MeshTriangleLine> TriangleLines
        {
            get { return m_TriangleLines; }
        }
        #endregion

    }

    /// <summary>
    /// An easy container to hold the Vertice and an index to find it by
    /// </summary>
    public class VerticeContainer
    {
        /// <summary>
        /// The mesh's vertex index, used as the key in FindVerticeInVerticeList.
        /// </summary>
        uint m_nVerticeNumber;
        Eps_Point m_VerticePoint;

        public VerticeContainer(uint _nVerticeNumber, Eps_Point _VerticePoint)
        {
            m_nVerticeNumber = _nVerticeNumber;
            m_VerticePoint = _VerticePoint;
        }

        #region Properties
        public uint VerticeNumber
        {
            get { return m_nVerticeNumber; }
        }

        public Eps_Point VerticePoint
        {
            get { return m_VerticePoint; }
        }
        #endregion
    }
}
