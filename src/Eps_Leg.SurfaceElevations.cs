using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// The members of the leg list that read elevations from topography surfaces.
    /// </summary>
    public partial class Eps_Leg
    {
        public Eps_Leg ApplyElevationsToLeg(TopographySurfaceContainer _Surface, bool _bFromHeight, bool _bFromElevation, double _dElevation)
        {
            return ApplyElevationsToLeg(_Surface, _bFromHeight, _bFromElevation, _dElevation, null);
        }

        /// <summary>
        /// A copy with new vertex elevations: from the surface when one is given (else the
        /// vertex's own), raised by the elevation as a height, or set to it as an absolute
        /// elevation. A vertex on one of the given points takes that point's elevation.
        /// </summary>
        public Eps_Leg ApplyElevationsToLeg(TopographySurfaceContainer _Surface, bool _bFromHeight, bool _bFromElevation, double _dElevation, List<Eps_Point> _Points)
        {
            Eps_Leg newList = CopyLeg(this);
            newList.SetVertexElevations(delegate (Eps_Point _Vertex)
            {
                double dZ = _Vertex.z;
                if (_Surface != null)
                {
                    SurfaceElevation(_Surface, _Vertex, ref dZ);
                }
                if (_bFromElevation)
                {
                    dZ = _dElevation;
                }
                else if (_bFromHeight)
                {
                    dZ += _dElevation;
                }
                if (_Points != null)
                {
                    foreach (Eps_Point point in _Points)
                    {
                        if (point != null && EPShared.eplGeoE_ArePntsDuplicates2D(point, _Vertex, RevitDefines.EPC_TOL_POINTS))
                        {
                            dZ = point.z;
                            break;
                        }
                    }
                }
                return dZ;
            });
            return newList;
        }

        /// <summary>
        /// A copy laid on the surfaces: each vertex takes the elevation of the surface that holds
        /// it, among the surfaces created in the phase (all when no phase is given). A vertex on
        /// no surface keeps its elevation.
        /// </summary>
        public Eps_Leg TopographySurfaceLeg(List<TopographySurfaceContainer> _SurfaceList, Phase _Phase)
        {
            Eps_Leg newList = CopyLeg(this);
            newList.SetVertexElevations(delegate (Eps_Point _Vertex)
            {
                double dZ = _Vertex.z;
                if (_SurfaceList != null)
                {
                    foreach (TopographySurfaceContainer curSurface in _SurfaceList)
                    {
                        TopographySurfaceContainer surface = curSurface.GetSurfaceContainerContainingPoint(_Vertex, _Phase, null);
                        if (surface != null)
                        {
                            SurfaceElevation(surface, _Vertex, ref dZ);
                            break;
                        }
                    }
                }
                return dZ;
            });
            return newList;
        }

        /// <summary>
        /// Fills the arrays from the list with its own elevations (a parking lot's outline, whose
        /// lot surface takes them); the surface does not replace them.
        /// </summary>
        public void ConvertLegToLineArcArrays(ref Eps_Line[] _aLines, ref int _nLineCount, ref Eps_Arc[] _aArcs, ref int _nArcCount, ref int[] _aLegOrder, TopographySurfaceContainer _Surface)
        {
            ConvertLegToLineArcArrays(ref _aLines, ref _nLineCount, ref _aArcs, ref _nArcCount, ref _aLegOrder, true);
        }

        /// <summary>
        /// Fills the arrays from the list with the elevations ApplyElevationsToLeg gives; the list
        /// itself is left as it is.
        /// </summary>
        public void ConvertLegToLineArcArrays(ref Eps_Line[] _aLines, ref int _nLineCount, ref Eps_Arc[] _aArcs, ref int _nArcCount, ref int[] _aLegOrder, TopographySurfaceContainer _Surface, bool _bFromHeight, bool _bFromElevation, double _dElevation, bool _bIncludeSplines, List<Eps_Point> _Points)
        {
            ApplyElevationsToLeg(_Surface, _bFromHeight, _bFromElevation, _dElevation, _Points).ConvertLegToLineArcArrays(ref _aLines, ref _nLineCount, ref _aArcs, ref _nArcCount, ref _aLegOrder, _bIncludeSplines);
        }

        // Sets each line and arc vertex of this list to the elevation the function gives for it;
        // an arc's centre takes the mean of its ends.
        private void SetVertexElevations(System.Func<Eps_Point, double> _Elevation)
        {
            List<Eps_Point> visited = new List<Eps_Point>();
            for (Eps_Leg curLeg = this; curLeg != null; curLeg = curLeg.Next)
            {
                Eps_Point startPnt = null, endPnt = null;
                EPShared.eplGeoE_GetLegStartAndEndPoints(curLeg, ref startPnt, ref endPnt);
                if (curLeg.Line == null && curLeg.Arc == null)
                {
                    continue;
                }
                foreach (Eps_Point vertex in new Eps_Point[] { startPnt, endPnt })
                {
                    if (!visited.Contains(vertex))
                    {
                        visited.Add(vertex);
                        vertex.z = _Elevation(vertex);
                    }
                }
                if (curLeg.Arc != null)
                {
                    curLeg.Arc.RadiusPnt.z = (startPnt.z + endPnt.z) / 2.0;
                }
            }
        }

        // The elevation of the surface triangle under the point, if one is.
        private static bool SurfaceElevation(TopographySurfaceContainer _Surface, Eps_Point _Point, ref double _dElevation)
        {
            if (_Surface.Triangles == null)
            {
                return false;
            }
            foreach (Eps_Triangle triangle in _Surface.Triangles)
            {
                if (triangle.Verticies == null || triangle.Verticies[0] == null || !triangle.IsPointInside(_Point))
                {
                    continue;
                }
                Eps_Point a = triangle.Verticies[0], b = triangle.Verticies[1], c = triangle.Verticies[2];
                double dDet = (b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y);
                if (System.Math.Abs(dDet) < RevitDefines.EPC_TOL_POINTS * RevitDefines.EPC_TOL_POINTS)
                {
                    continue;
                }
                double dU = ((_Point.x - a.x) * (c.y - a.y) - (c.x - a.x) * (_Point.y - a.y)) / dDet;
                double dV = ((b.x - a.x) * (_Point.y - a.y) - (_Point.x - a.x) * (b.y - a.y)) / dDet;
                _dElevation = a.z + dU * (b.z - a.z) + dV * (c.z - a.z);
                return true;
            }
            return false;
        }
    }
}
