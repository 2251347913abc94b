/*
 * Turns the Mesh objects directly inside a Revit GeometryElement into one chain of outline legs.
 * For each mesh, AddMesh builds three directed edges per triangle and deletes every edge that two
 * triangles share. It then sorts and chains the remaining boundary edges head to tail and appends
 * them as Eps_Leg nodes to m_Leg. Area and OffsetArea pass the start points of a leg chain to
 * RevitGeometry's polygon area routine. OffsetLeg builds a chain offset toward the side opposite
 * the one its direction check reports. All mesh processing runs in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A special class that takes mesh triangles and converts them to faces, giving the faces a consistent winding order.
    /// Returned lines are counterclockwise for use in sweeps and fies.
    /// </summary>
    public class MeshTriangleList
    {
        private List<MeshTriangleContainer> m_TriangleList;
        private Eps_Leg m_Leg;

        public MeshTriangleList(GeometryObject _GeoElement)
        {
            // m_Leg must be null before meshes are added, because AddMesh treats null as the start
            // of a new chain and otherwise appends to it.
            m_Leg = null;
            m_TriangleList = new List<MeshTriangleContainer>();
            AddGeoElement(_GeoElement);
        }

        /// <summary>
        /// Extract the "Geometry" portion of the object type and test for proper block, and incase
        /// there are future sub blocks, traverses through them
        /// </summary>
        /// <param name="_Object"></param>
        private void AddGeoElement(GeometryObject _Object)
        {
            // Input other than a GeometryElement is ignored. Leg then stays null, and Area runs
            // over an empty point list.
            GeometryElement LocalGeometry = _Object as GeometryElement;

            if (LocalGeometry == null)
            {
                return;
            }

            GeometryObject[] sObjects = LocalGeometry.ToArray();
            AddGeometryObjects(sObjects);
        }

        /// <summary>
        /// The object is one of the many Geometry object classes. Currently, only the Mesh class is evaluated and
        /// the geometry is extracted from the mesh.
        /// </summary>
        /// <param name="_Objects"></param>
        private void AddGeometryObjects(GeometryObject[] _Objects)
        {
            foreach (GeometryObject sObject in _Objects)
            {
                // Matching is by type name. A leading "Geometry" is cut off (8 characters), and
                // the rest must equal "Mesh" ignoring case. Mesh objects pass, and all other
                // geometry is skipped.
                string sGeomType = sObject.GetType().Name;

                if (sGeomType.StartsWith("Geometry"))
                {
                    sGeomType = sGeomType.Remove(0, 8);
                }

                if (string.Compare(sGeomType, "Mesh", true) == 0)
                {
                    AddMesh(sObject);
                }
            }
        }

        public VerticeContainer FindVerticeInVerticeList(uint _VerticeNumber, List<VerticeContainer> _VerticeList)
        {
            // Linear scan that returns the first entry with this index, or null. AddMesh uses it
            // both to avoid duplicate vertices and to look up points, so the work grows with the
            // square of the vertex count.
            for (int i = 0; i < _VerticeList.Count; i++)
            {
                if (_VerticeNumber == _VerticeList[i].VerticeNumber)
                {
                    return _VerticeList[i];
                }
            }

            return null;
        }

        private static List<MeshTriangleLine> ChainLines(List<MeshTriangleLine> _Lines)
        {
            // Works on a copy, so the caller's list is left as is. Each step takes the line at
            // Index and looks for a line that starts where it ended. If none remains, it restarts
            // from the first remaining line, so separate loops are placed one after another.
            List<MeshTriangleLine> Remaining = new List<MeshTriangleLine>(_Lines);
            List<MeshTriangleLine> Ordered = new List<MeshTriangleLine>();
            int Index = 0;

            while (Remaining.Count > 0)
            {
                MeshTriangleLine Current = Remaining[Index];
                Remaining.RemoveAt(Index);
                Ordered.Add(Current);
                // Example: 0→1, 1→0, 5→6, 6→5 chains as 0→1, 1→0, then restarts at 5→6 and adds
                // 6→5.
                Index = Remaining.FindIndex(l => l.LineStartNumber == Current.LineEndNumber);

                if (Index < 0)
                {
                    Index = 0;
                }
            }

            return Ordered;
        }

        private void AddMesh(GeometryObject _Object)
        {
            Mesh LocalMesh = _Object as Mesh;

            if (null == LocalMesh)
            {
                return;
            }

            MeshTriangleLine NewLine;
            MeshTriangleContainer LocalTriangle;
            List<MeshTriangleContainer> LocalTriangleList = new List<MeshTriangleContainer>();
            // Carries the previous corner within a triangle, so each new corner closes an edge
            // from it.
            uint PreviousVerticeIndex = 0;
            uint LocalVerticeIndex = 0;
            List<VerticeContainer> VerticeList = new List<VerticeContainer>();

            // creat all the line but don't worry about direction just yet
            for (int i = 0; i < LocalMesh.NumTriangles; i++)
            {
                MeshTriangle LocalMeshTriangle = LocalMesh.get_Triangle(i);

                try
                {
                    LocalTriangle = new MeshTriangleContainer();

                    for (int j = 0; j < 3; j++)
                    {
                        // Example: a triangle with indices 4, 9, 2 yields 4→9 and 9→2 in this
                        // loop, and 2→4 when the loop is closed below. Edges keep the mesh's
                        // vertex order.
                        LocalVerticeIndex = LocalMeshTriangle.get_Index(j);

                        // Store all vertices in the container for easy point getting later when
                        // creating the rebar.
                        if (FindVerticeInVerticeList(LocalVerticeIndex, VerticeList) == null)
                        {
                            // Each index is stored with the point from its first appearance. Later
                            // triangles that share the index reuse that entry.
                            VerticeList.Add(new VerticeContainer(
                                LocalVerticeIndex, new Eps_Point(LocalMeshTriangle.get_Vertex(j)))
                                );
                        }

                        if (j > 0)
                        {
                            NewLine = new MeshTriangleLine(i, PreviousVerticeIndex, LocalVerticeIndex);
                            LocalTriangle.TriangleLines.Add(NewLine);
                        }

                        PreviousVerticeIndex = LocalVerticeIndex;
                    }
                    LocalVerticeIndex = LocalTriangle.TriangleLines[0].LineStartNumber;
                    NewLine = new MeshTriangleLine(i, PreviousVerticeIndex, LocalVerticeIndex);

                    LocalTriangle.TriangleLines.Add(NewLine);
                    // Only triangles that built all three edges reach the list. An exception skips
                    // the triangle, but any vertices it already stored remain.
                    LocalTriangleList.Add(LocalTriangle);
                }
                catch
                {
                    // Sometimes the mesh can be corrupt and not have all the triangles.  Just skip it.
                }
            }

            int TriangleCtr = 0;
            int Ctr = 0;
            int TriangleLoop2 = 0;
            int Ctr2 = 0;
            bool bDeleteLine2 = false;
            bool bDeleteLine1 = false;

            // Reorder the triangles so that the front faces of all triangles are the same direction.
            // Get rid of interior lines.
            for (TriangleLoop2 = 0; TriangleLoop2 < LocalTriangleList.Count; TriangleLoop2++)
            {
                // Compares each triangle with every later one. An edge found in both, in either
                // direction, is interior, and both copies are removed. Example: a square split
                // into 0,1,2 and 0,2,3 shares 2→0 and 0→2, leaving 0→1, 1→2, 2→3, 3→0.
                for (TriangleCtr = TriangleLoop2 + 1; TriangleCtr < LocalTriangleList.Count; TriangleCtr++)
                {
                    for (Ctr = 0; Ctr < LocalTriangleList[TriangleLoop2].TriangleLines.Count; Ctr++)
                    {
                        MeshTriangleLine Line1 = LocalTriangleList[TriangleLoop2].TriangleLines[Ctr];

                        for (Ctr2 = 0; Ctr2 < LocalTriangleList[TriangleCtr].TriangleLines.Count; Ctr2++)
                        {
                            MeshTriangleLine Line2 = LocalTriangleList[TriangleCtr].TriangleLines[Ctr2];

                            if (Line1.IsEqual(Line2) == true)
                            {
                                LocalTriangleList[TriangleLoop2].TriangleLines.RemoveAt(Ctr);
                                // Steps the index back so the edge that shifted into the removed
                                // slot is not skipped.
                                Ctr--;
                                LocalTriangleList[TriangleCtr].TriangleLines.RemoveAt(Ctr2);
                                Ctr2--;

                                if (LocalTriangleList[TriangleLoop2].TriangleLines.Count == 0 || LocalTriangleList[TriangleCtr].TriangleLines.Count == 0)
                                {
                                    if (LocalTriangleList[TriangleLoop2].TriangleLines.Count == 0)
                                    {
                                        bDeleteLine1 = true;
                                        // A triangle with no edges left is dropped. Both counters
                                        // step back so they still point at the same triangles
                                        // after the list shifts down.
                                        LocalTriangleList.RemoveAt(TriangleLoop2);

                                        // lines are emptied in a first in basis and the order of lines 
                                        // are important so backing up is required.
                                        TriangleLoop2--;
                                        TriangleCtr--;
                                    }

                                    if (LocalTriangleList[TriangleCtr].TriangleLines.Count == 0)
                                    {
                                        bDeleteLine2 = true;
                                        LocalTriangleList.RemoveAt(TriangleCtr);
                                        TriangleCtr--;
                                        break;
                                    }
                                }
                            }
                        }

                        // After a whole triangle is removed, the scan leaves the edge loop. If the
                        // outer triangle was dropped, its comparisons also end, and the outer
                        // increment lands on the index that now holds the next triangle.
                        if (bDeleteLine1 == true || bDeleteLine2 == true)
                        {
                            if (bDeleteLine2 == true)
                            {
                                bDeleteLine2 = false;
                            }
                            break;
                        }
                    }

                    if (bDeleteLine1 == true)
                    {
                        bDeleteLine1 = false;
                        break;
                    }
                }
            }

            // After getting so ordered triangles with no interior lines, put the remaining lines back into
            // the global leg structure.
            List<MeshTriangleLine> MeshLineList = new List<MeshTriangleLine>();

            // Collects the edges that survived, which are the boundary edges, each keeping its
            // triangle's direction.
            for (TriangleLoop2 = 0; TriangleLoop2 < LocalTriangleList.Count; TriangleLoop2++)
            {
                for (int i = 0; i < LocalTriangleList[TriangleLoop2].TriangleLines.Count; i++)
                {
                    MeshLineList.Add(LocalTriangleList[TriangleLoop2].TriangleLines[i]);
                }
            }

            // For better after sorting, order exterior lines in a counterclockwise order.
            MeshTriangleLineComparer MeshLineComparer = new MeshTriangleLineComparer();
            // Sorting by start index makes the chain begin at the lowest vertex index.
            MeshLineList.Sort(MeshLineComparer);
            MeshLineList = ChainLines(MeshLineList);

            Eps_Leg LocalLeg = null;
            VerticeContainer LocalVerticeContainer = null;

            // convert the remaining lines from unordered to ordered linked list.
            for (int i = 0; i < MeshLineList.Count; i++)
            {
                // Each edge becomes one leg with its points taken from the vertex list. An index
                // with no stored vertex leaves that end unassigned.
                LocalLeg = new Eps_Leg();
                LocalLeg.Line = new Eps_Line();

                LocalVerticeContainer = FindVerticeInVerticeList(MeshLineList[i].LineStartNumber, VerticeList);

                if (LocalVerticeContainer != null)
                {
                    LocalLeg.Line.StartPnt = LocalVerticeContainer.VerticePoint;
                }

                LocalVerticeContainer = FindVerticeInVerticeList(MeshLineList[i].LineEndNumber, VerticeList);

                if (LocalVerticeContainer != null)
                {
                    LocalLeg.Line.EndPnt = LocalVerticeContainer.VerticePoint;
                }

                if (m_Leg == null)
                {
                    m_Leg = LocalLeg;
                }
                else
                {
                    // Each leg is attached after m_Leg.Last, so legs follow MeshLineList order,
                    // and legs from several meshes join one chain.
                    m_Leg.Last.Next = LocalLeg;
                }
            }

        }

        public double Area()
        {
            List<Eps_Point> PointList = new List<Eps_Point>();

            if (m_Leg != null)
            {
                Eps_Leg LocalLeg = null;

                // Takes one start point per leg in chain order and skips legs without a Line. With
                // no chain, the list is empty.
                for (LocalLeg = m_Leg; LocalLeg != null; LocalLeg = LocalLeg.Next)
                {
                    if (LocalLeg.Line != null)
                    {
                        PointList.Add(LocalLeg.Line.StartPnt);
                    }
                }
            }

            return RevitGeometry.eplGeoE_CalcPolygonArea(PointList);
        }

        public double OffsetArea(double _dOffsetDistance)
        {
            // Offsets the whole chain, then measures it as Area does. A null result gives an empty
            // point list.
            Eps_Leg LocalLeg = OffsetLeg(_dOffsetDistance);

            List<Eps_Point> PointList = new List<Eps_Point>();

            if (LocalLeg != null)
            {
                Eps_Leg LocalLeg1 = null;

                for (LocalLeg1 = LocalLeg; LocalLeg1 != null; LocalLeg1 = LocalLeg1.Next)
                {
                    if (LocalLeg1.Line != null)
                    {
                        PointList.Add(LocalLeg1.Line.StartPnt);
                    }
                }                
            }

            return  RevitGeometry.eplGeoE_CalcPolygonArea(PointList);
        }

        public Eps_Leg OffsetLeg(double _dOffsetDistance)
        {
            Eps_Leg OffsetLeg = new Eps_Leg();

            int OppositeSide;

            // Starts at 0 and is filled by reference. The side passed on is the other of 1 and 2:
            // a result of 1 gives 2, and any other value, including an unchanged 0, gives 1.
            int nLeftRight = 0;

            if (m_Leg != null)
            {
                // 1e-05 is the tolerance given to the direction check.
                RevitGeometry.eplGeoE_CalcLegDirection(m_Leg, ref nLeftRight, 1e-05);

                if (nLeftRight == 1)
                {
                    OppositeSide = 2;
                }
                else
                {
                    OppositeSide = 1;
                }


                // OffsetLeg is passed by reference, so the routine may fill it or replace it. The
                // caller gets whatever leg it holds afterwards.
                RevitGeometry.OffsetLegList(m_Leg, _dOffsetDistance, OppositeSide, ref OffsetLeg, true);

                return OffsetLeg;
            }

            // Null when no mesh produced any legs.
            return null;
        }

        #region Properties
        public List<MeshTriangleContainer> TriangleList
        {
            get { return m_TriangleList; }
        }

        /// <summary>
        /// Head of the outline chain, or null when no mesh edges were found.
        /// </summary>
        public Eps_Leg Leg
        {
            get { return m_Leg; }
        }
        #endregion

    }
}
