using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;

namespace DraviLix
{
    /// <summary>
    /// This class holds topography information
    /// </summary>
    public class TopographySurfaceContainer
    {
        #region Private variables
        /// <summary>
        /// Main surface
        /// </summary>
        Autodesk.Revit.DB.Architecture.TopographySurface m_TopographySurface; // main surface or sub region

        /// <summary>
        /// Building pad
        /// </summary>
        Autodesk.Revit.DB.CeilingAndFloor m_BuildingPad;
        
        /// <summary>
        /// Target Element
        /// </summary>
        Autodesk.Revit.DB.FamilyInstance m_FamilyInstance;

        /// <summary>
        /// Coordinate of the min left point
        /// </summary>
        Eps_Point m_MinLeftPoint;

        /// <summary>
        /// Coordinate of the max right point
        /// </summary>
        Eps_Point m_MaxRightPoint;

        /// <summary>
        /// Current revit project application
        /// </summary>
        Autodesk.Revit.ApplicationServices.Application m_CurApplication;

        /// <summary>
        /// Is min, max points in this surface have been found
        /// </summary>
        bool m_bIsMinMaxPointsFound;

        /// <summary>
        /// If building pad be a part of the main surface
        /// </summary>
        bool m_bBuildingPadPresentInDiffentPhase;

        /// <summary>
        /// Boundary leg has been found
        /// </summary>
        bool m_bIsBoundaryLegFound;

        /// <summary>
        /// Triangles in surface
        /// </summary>
        List<Eps_Triangle> m_Triangles;

        /// <summary>
        /// Vertices in the surface
        /// </summary>
        List<Eps_Point> m_Vertices;

        /// <summary>
        /// Vertices in the surface
        /// </summary>
        List<TopoPoint> m_TopoPoints;

        /// <summary>
        /// Subregion surface and building pads within surface
        /// </summary>
        List<TopographySurfaceContainer> m_SubregionBuildingPadList;

        /// <summary>
        /// Building pad that is present in a different phase
        /// </summary>
        List<TopographySurfaceContainer> m_BuildingPadPresentInDifferentPhaseList;

        /// <summary>
        /// Type of the surface
        /// </summary>
        TopographySurfaceType m_TopographySurfaceType;

        /// <summary>
        /// Leg of building pad
        /// </summary>
        Eps_Leg m_BuildingPadLeg;

        /// <summary>
        /// Boundary Leg 
        /// </summary>
        Eps_Leg m_BoundaryLeg;

        /// <summary>
        /// Points of building pad
        /// </summary>
        List<Eps_Point> m_BuildingPadPoints;
        #endregion
        /// <summary>
        /// Construct with only main Revit TopographySurface; Min Left and Max Right
        /// coordinates are not determined here.
        /// </summary>
        /// <param name="_CurApplication"></param>
        /// <param name="_TopographySurface"></param>
        public TopographySurfaceContainer(Autodesk.Revit.ApplicationServices.Application _CurApplication,
            Autodesk.Revit.DB.Architecture.TopographySurface _TopographySurface)
        {
            // set Type
            m_TopographySurfaceType = DraviLix.TopographySurfaceType.MainSurface;

            // setup container
            SetupTopographySurfaceContainer(_CurApplication, _TopographySurface, false);
        }

        /// <summary>
        /// Get detail information about the surface. Determine this surface is 
        /// a main surface, subregion surface or a building pad.
        /// </summary>
        /// <param name="_CurApplication"></param>
        /// <param name="_TopographySurface"></param>
        /// <param name="_bFindMinMaxPoints"></param>
        public TopographySurfaceContainer(Autodesk.Revit.ApplicationServices.Application _CurApplication,
            Autodesk.Revit.DB.Architecture.TopographySurface _TopographySurface, bool _bFindMinMaxPoints)
        {
            // set Type
            m_TopographySurfaceType = DraviLix.TopographySurfaceType.MainSurface;

            // setup container
            SetupTopographySurfaceContainer(_CurApplication, _TopographySurface, _bFindMinMaxPoints);
        }

        /// <summary>
        /// Get detail information about the surface.
        /// </summary>
        /// <param name="_CurApplication"></param>
        /// <param name="_TopographySurface"></param>
        /// <param name="_bFindMinMaxPoints"></param>
        /// <param name="_TopographySurfaceType"></param>
        public TopographySurfaceContainer(Autodesk.Revit.ApplicationServices.Application _CurApplication,
            Autodesk.Revit.DB.Architecture.TopographySurface _TopographySurface, bool _bFindMinMaxPoints,
            TopographySurfaceType _TopographySurfaceType)
        {
            // set Type
            m_TopographySurfaceType = _TopographySurfaceType;

            // setup container
            SetupTopographySurfaceContainer(_CurApplication, _TopographySurface, _bFindMinMaxPoints);
        }
        /// <summary>
        /// Setup TopographySurfaceContainer
        /// </summary>
        /// <param name="_CurApplication"></param>
        /// <param name="_TopographySurface"></param>
        /// <param name="_bFindMinMaxPoints"></param>
        private void SetupTopographySurfaceContainer(Autodesk.Revit.ApplicationServices.Application _CurApplication,
            Autodesk.Revit.DB.Architecture.TopographySurface _TopographySurface, bool _bFindMinMaxPoints)
        {
            // set container
            m_TopographySurface = _TopographySurface;
            // The pad and its cached points start empty. Vertex lists are created only when the
            // min/max points are computed.
            m_BuildingPad = null;
            m_CurApplication = _CurApplication;
            m_SubregionBuildingPadList = new List<TopographySurfaceContainer>();
            m_BuildingPadPresentInDifferentPhaseList = new List<TopographySurfaceContainer>();
            m_BuildingPadPoints = null;

            if (_bFindMinMaxPoints)
            {
                // get detail information from this surface container
                FindMinMaxPointsOfTopographySurface();
            }
        }

        /// <summary>
        /// Get detail information about the family instance. FamilyInstance may contain multiple 
        /// surfaces.
        /// </summary>
        /// <param name="_CurApplication"></param>
        /// <param name="_FamilyInstance"></param>
        /// <param name="_bFindMinMaxPoints"></param>
        public TopographySurfaceContainer(Autodesk.Revit.ApplicationServices.Application _CurApplication,
            Autodesk.Revit.DB.FamilyInstance _FamilyInstance, bool _bFindMinMaxPoints)
        {
            // set container
            m_FamilyInstance = _FamilyInstance;
            // Only the family instance branch of FindMinMaxPointsOfTopographySurface applies to
            // this container. Its type is left at the enum default.
            m_TopographySurface = null;
            m_CurApplication = _CurApplication;
            m_SubregionBuildingPadList = new List<TopographySurfaceContainer>();
            m_BuildingPadPresentInDifferentPhaseList = new List<TopographySurfaceContainer>();
            m_BuildingPadPoints = null;

            if (_bFindMinMaxPoints)
            {
                // get detail information from this surface container
                FindMinMaxPointsOfTopographySurface();
            }
        }

        /// <summary>
        /// Setup container for a building pad
        /// </summary>
        /// <param name="_CurApplication"></param>
        /// <param name="_BuildingPad"></param>
        /// <param name="_bFindMinMaxPoints"></param>
        public TopographySurfaceContainer(Autodesk.Revit.ApplicationServices.Application _CurApplication,
            Autodesk.Revit.DB.CeilingAndFloor _BuildingPad, bool _bFindMinMaxPoints)
        {
            // set Type
            m_TopographySurfaceType = DraviLix.TopographySurfaceType.BuildingPad;

            // set container
            m_BuildingPad = _BuildingPad;
            // Vertex lists are created here, so they are usable before any min/max search.
            m_TopographySurface = null;
            m_CurApplication = _CurApplication;
            m_Vertices = new List<Eps_Point>();
            m_TopoPoints = new List<TopoPoint>();
            m_SubregionBuildingPadList = new List<TopographySurfaceContainer>();
            m_BuildingPadPresentInDifferentPhaseList = new List<TopographySurfaceContainer>();

            if (_bFindMinMaxPoints)
            {
                // get detail information from this surface container
                FindMinMaxPointsOfTopographySurface();
            }
        }

        /// <summary>
        /// Refresh surface container
        /// </summary>
        /// <returns></returns>
        public bool Refresh()
        {
            // Any exception during the rebuild gives false. The lists reset before the failure
            // stay reset.
            bool bRetval = false;
            try
            {
                // The sub-container lists and cached pad points are reset before the geometry
                // is read again. Sub-containers added earlier are not restored.
                m_SubregionBuildingPadList = new List<TopographySurfaceContainer>();
                m_BuildingPadPresentInDifferentPhaseList = new List<TopographySurfaceContainer>();
                m_BuildingPadPoints = null;

                // get detail information from this surface container
                FindMinMaxPointsOfTopographySurface();

                bRetval = true;
            }
            catch
            {
                bRetval = false;
            }
            return bRetval;
        }

        /// <summary>
        /// Find Topography Surface Type
        /// </summary>
        /// <param name="_CurApplication"></param>
        /// <param name="_TopographySurface"></param>
        /// <returns></returns>
        public static TopographySurfaceType FindTopographySurfaceType(
            Autodesk.Revit.ApplicationServices.Application _CurApplication,
            Autodesk.Revit.DB.Architecture.TopographySurface _TopographySurface)
        {
            Autodesk.Revit.DB.Options CalcOptions = _CurApplication.Create.NewGeometryOptions();
            CalcOptions.ComputeReferences = true;

            if (_TopographySurface != null)
            {
                // A site sub-region counts as a subregion first. Any other surface with no
                // Location is treated as a building pad. Null input falls back to main surface.
                if (_TopographySurface.IsSiteSubRegion == true)
                    return DraviLix.TopographySurfaceType.Subregion;
                else
                {
                    if (_TopographySurface.Location == null)
                        return DraviLix.TopographySurfaceType.BuildingPad;
                    else
                        return DraviLix.TopographySurfaceType.MainSurface;
                }
            }
            return DraviLix.TopographySurfaceType.MainSurface;
        }

        /// <summary>
        /// Find Min Left Point and Max Right Point of the surface with out building pad points
        /// </summary>
        public void FindMinMaxPointsOfTopographySurface()
        {
            FindMinMaxPointsOfTopographySurface(null);
        }

        /// <summary>
        /// Find Min Left Point and Max Right Point of this surface
        /// </summary>
        public void FindMinMaxPointsOfTopographySurface(List<Eps_Point> _BuildingPadPoint)
        {
            // Every call rebuilds the triangles and vertices from scratch and drops both legs. The
            // cached pad points in m_BuildingPadPoints are not cleared here.
            m_Triangles = new List<Eps_Triangle>();
            m_Vertices = new List<Eps_Point>();
            m_TopoPoints = new List<TopoPoint>();
            m_BuildingPadLeg = null;
            m_BoundaryLeg = null;

            Eps_Point CalcMinPoint = new Eps_Point();
            Eps_Point CalcMaxPoint = new Eps_Point();

            Autodesk.Revit.DB.Options CalcOptions = m_CurApplication.Create.NewGeometryOptions();
            CalcOptions.ComputeReferences = true;

            if (m_TopographySurface != null)
            {
                List<Eps_Point> vTopoVertices = new List<Eps_Point>();
                List<Eps_Point> vAllVertices = new List<Eps_Point>();
                List<TopoPoint> vTopoPointVerticies = new List<TopoPoint>();

                GeometryElement geomElem = m_TopographySurface.get_Geometry(CalcOptions);
                List<GeometryObject> colGeomObj = new List<GeometryObject>();
                if (geomElem != null)
                    colGeomObj = ElementSetConverter.ToGeometryObjectList(geomElem.GetEnumerator());

                // Bounds start at the opposite extremes. If no vertex is read, min stays above max
                // and every bounds test fails.
                CalcMinPoint.x = double.MaxValue;
                CalcMaxPoint.x = double.MinValue;
                CalcMinPoint.y = double.MaxValue;
                CalcMaxPoint.y = double.MinValue;
                CalcMinPoint.z = double.MaxValue;
                CalcMaxPoint.z = double.MinValue;

                Eps_Leg tmpLeg = null;
                Eps_Point linePoint = null;
                Eps_Point pt = null;
                MeshTriangle tri = null;
                Eps_Triangle calcTri = null;
                TopoPoint topoPoint = null;

                bool bAllVertsInABuildingPad = true;
                bool bIsVertInBuildingPad = true;

                double dBuildingPadZ = double.MinValue;
                double dStationAlongLeg = 0.0;
                double dOffsetFromLeg = 0.0;


                // loop through all objects in geometry element
                for (int geomElemIdx = colGeomObj.Count - 1; geomElemIdx >= 0; geomElemIdx--)
                {
                    // convert to a geometry mesh 
                    object obj = colGeomObj[geomElemIdx] as Mesh;
                    Autodesk.Revit.DB.Mesh mesh = obj as Autodesk.Revit.DB.Mesh;

                    // check if it's null
                    if (mesh != null)
                    {
                        bAllVertsInABuildingPad = true;

                        // loop through all triangles and get min & max    
                        for (int meshIdx = 0; meshIdx < mesh.NumTriangles; meshIdx++)
                        {
                            // get triangle
                            tri = mesh.get_Triangle(meshIdx);

                            calcTri = new Eps_Triangle();

                            // loop through triangle's three points
                            for (int pIdx = 0; pIdx < 3; pIdx++)
                            {
                                pt = new Eps_Point(tri.get_Vertex(pIdx));

                                if (m_TopographySurfaceType == TopographySurfaceType.BuildingPad)
                                {
                                    // check to make sure all points in this mesh have the same Z
                                    if (m_BuildingPadLeg == null)
                                    {
                                        // For a building pad, the first vertex of the first
                                        // triangle sets the reference Z. Any vertex off that Z
                                        // (within the EQ tolerance) marks the mesh as not flat,
                                        // and then no pad leg is built from it.
                                        if (meshIdx == 0 && pIdx == 0)
                                            dBuildingPadZ = pt.z;
                                        else if (RevitDefines.EQ(dBuildingPadZ, pt.z) == false)
                                            bAllVertsInABuildingPad = false;
                                    }
                                    else if (tmpLeg != null)
                                    {
                                        // Only vertices at the pad Z are snapped. Each one is
                                        // moved to the point on tmpLeg at the same station with
                                        // zero offset. The point is kept only when both helper
                                        // calls return the codes tested here. Otherwise it is
                                        // marked as outside the pad.
                                        if (RevitDefines.EQ(dBuildingPadZ, pt.z))
                                        {
                                            if (RevitGeometry.eplGeoE_CalcStationOffsetAlongLegList(pt, tmpLeg,
                                                    ref dStationAlongLeg, ref dOffsetFromLeg) == 1700 &&
                                                RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(tmpLeg,
                                                    dStationAlongLeg, 0.0, ref linePoint) == 0)
                                            {
                                                pt = new Eps_Point(linePoint);
                                            }
                                            else
                                                bIsVertInBuildingPad = false;
                                        }
                                    }
                                }

                                topoPoint = new TopoPoint(pt);
                                // get_Index is zero-based, so point numbers start at 1.
                                topoPoint.Number = (uint)tri.get_Index(pIdx) + 1;
                                calcTri.Verticies[pIdx] = topoPoint;

                                vTopoPointVerticies.Add(calcTri.Verticies[pIdx]);

                                // A vertex that could not be snapped still goes into the triangle,
                                // the topo points and the min/max. It is left out of the plain
                                // vertex list only, and the flag is reset for the next vertex.
                                if (bIsVertInBuildingPad)
                                    vTopoVertices.Add(calcTri.Verticies[pIdx]);
                                else
                                {
                                    // reset variable
                                    bIsVertInBuildingPad = true;
                                }

                                // calculate min and max
                                RevitGeometry.CalcMinMax(calcTri.Verticies[pIdx], ref CalcMinPoint, ref CalcMaxPoint);
                            }

                            // Triangles with two vertices at the same plan position are dropped,
                            // because they have no plan area for the point tests. Their vertices
                            // have already been counted in the bounds and the vertex lists.
                            if (calcTri.Verticies.Length == 3 &&
                                !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[0], calcTri.Verticies[1]) &&
                                !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[1], calcTri.Verticies[2]) &&
                                !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[0], calcTri.Verticies[2]))
                            {
                                // add calculated triangle to the collection of triangle
                                m_Triangles.Add(calcTri);
                            }
                        }

                        // build building pad leg
                        if (m_TopographySurfaceType == TopographySurfaceType.BuildingPad &&
                            m_BuildingPadLeg == null)
                        {
                            if (bAllVertsInABuildingPad)
                            {
                                // reset vTopoVertices
                                vTopoVertices.Clear();

                                // get all points from this mesh
                                IList<XYZ> xyzList = mesh.Vertices;

                                // pad points
                                List<Eps_Point> padPoints = _BuildingPadPoint;

                                // Without caller-supplied pad points, the raw mesh vertices are
                                // used in their stored order to form the pad outline.
                                if (padPoints == null)
                                {
                                    padPoints = new List<Eps_Point>();

                                    foreach (XYZ pnt in xyzList)
                                    {
                                        padPoints.Add(new Eps_Point(pnt));
                                    }
                                }

                                // build building pad leg
                                BuildBuildingPadLeg(padPoints);

                                if (m_BuildingPadLeg != null)
                                {
                                    // offset the current leg outwards (inner = O.01) parallel to leg allignment
                                    Eps_Leg newPadLeg1 = new Eps_Leg();
                                    // The pad outline is offset 0.01 to each side. For a closed
                                    // loop the shorter offset is the one lying inside, and that
                                    // one becomes tmpLeg.
                                    RevitGeometry.OffsetLegList(m_BuildingPadLeg, 0.01, 1, ref newPadLeg1, true);

                                    // offset the current leg inwards (inner = O.01) parallel to leg allignment
                                    Eps_Leg newPadLeg2 = new Eps_Leg();
                                    RevitGeometry.OffsetLegList(m_BuildingPadLeg, 0.01, 2, ref newPadLeg2, true);

                                    // figure out which leg to use as building pad leg
                                    if (RevitGeometry.eplGeoE_CalcLegListLength(newPadLeg2) <
                                        RevitGeometry.eplGeoE_CalcLegListLength(newPadLeg1))
                                        tmpLeg = newPadLeg2;
                                    else
                                        tmpLeg = newPadLeg1;

                                    Eps_Leg tmpLeg2 = null;
                                    tmpLeg2 = tmpLeg;

                                    // all points on this leg are not vertices on surface
                                    while (tmpLeg2 != null)
                                    {
                                        if (tmpLeg2.Line != null)
                                        {
                                            vAllVertices.Add(tmpLeg2.Line.StartPnt);

                                            // On a closed leg each end point is the start of the
                                            // next segment, so only start points are taken. An
                                            // open leg also needs its last end point.
                                            if (tmpLeg2.Next == null && tmpLeg.IsLegClosed() == false)
                                                vAllVertices.Add(tmpLeg2.Line.EndPnt);
                                        }

                                        tmpLeg2 = tmpLeg2.Next;
                                    }
                                }
                            }
                        }
                        // Vertices gathered for this mesh are merged in and the buffer is cleared,
                        // so the next mesh starts empty.
                        vAllVertices.AddRange(vTopoVertices);
                        vTopoVertices.Clear();
                    }
                }

                // delete all duplicate points
                var vDistinctVert = (from vert in vAllVertices
                                     select vert)
                     .Distinct<Eps_Point>(new PointEqualityComparer());

                // delete all duplicate points
                var vDistinctTopoVert = (from vert in vTopoPointVerticies
                                         select vert)
                     .Distinct<TopoPoint>(new TopoPointEqualityComparer());

                m_Vertices = vDistinctVert.ToList<Eps_Point>();
                m_TopoPoints = vDistinctTopoVert.ToList<TopoPoint>();
            }
            else if (m_FamilyInstance != null)
            {
                // query all the surfaces in this family instance
                List<Eps_Point> vAllVertices = new List<Eps_Point>();
                List<TopoPoint> vTopoPointVerticies = new List<TopoPoint>();

                GeometryElement geomElem = m_FamilyInstance.get_Geometry(CalcOptions);
                List<GeometryObject> colGeomObj = new List<GeometryObject>();

                if (geomElem != null)
                    colGeomObj = ElementSetConverter.ToGeometryObjectList(geomElem.GetEnumerator());

                CalcMinPoint.x = double.MaxValue;
                CalcMaxPoint.x = double.MinValue;
                CalcMinPoint.y = double.MaxValue;
                CalcMaxPoint.y = double.MinValue;
                CalcMinPoint.z = double.MaxValue;
                CalcMaxPoint.z = double.MinValue;

                Autodesk.Revit.DB.Face face = null;
                Autodesk.Revit.DB.Mesh mesh = null;
                MeshTriangle tri = null;
                Eps_Triangle calcTri = null;
                TopoPoint topoPoint = null;

                foreach (object obj in colGeomObj)
                {
                    // convert to a geometry solid
                    Autodesk.Revit.DB.Solid calcSolid = obj as Autodesk.Revit.DB.Solid;

                    // check if it's null
                    if (calcSolid != null)
                    {
                        // loop through all faces of the solid
                        for (int faceIdx = 0; faceIdx < calcSolid.Faces.Size; faceIdx++)
                        {
                            // get face of solid
                            face = calcSolid.Faces[faceIdx];

                            if (face != null)
                            {
                                // get mesh of face
                                mesh = face.Triangulate();

                                if (mesh != null)
                                {
                                    // loop through all triangles and get min & max
                                    for (int meshIdx = 0; meshIdx < mesh.NumTriangles; meshIdx++)
                                    {
                                        // get triangle
                                        tri = mesh.get_Triangle(meshIdx);

                                        calcTri = new Eps_Triangle();

                                        // loop through triangle's three points
                                        for (int pIdx = 0; pIdx < 3; pIdx++)
                                        {
                                            topoPoint = new TopoPoint(tri.get_Vertex(pIdx));
                                            topoPoint.Number = (uint)tri.get_Index(pIdx) + 1;
                                            calcTri.Verticies[pIdx] = topoPoint;

                                            vAllVertices.Add(calcTri.Verticies[pIdx]);
                                            vTopoPointVerticies.Add(calcTri.Verticies[pIdx]);

                                            // calculate min and max
                                            RevitGeometry.CalcMinMax(calcTri.Verticies[pIdx], ref CalcMinPoint, ref CalcMaxPoint);
                                        }

                                        if (calcTri.Verticies.Length == 3 &&
                                            !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[0], calcTri.Verticies[1]) &&
                                            !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[1], calcTri.Verticies[2]) &&
                                            !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[0], calcTri.Verticies[2]))
                                        {
                                            // add calculated triangle to the collection of triangle
                                            m_Triangles.Add(calcTri);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // delete all duplicate points
                var vDistinctVert = (from vert in vAllVertices
                                     select vert)
                     .Distinct<Eps_Point>(new PointEqualityComparer());

                // delete all duplicate points
                var vDistinctTopoVert = (from vert in vTopoPointVerticies
                                         select vert)
                     .Distinct<TopoPoint>(new TopoPointEqualityComparer());

                m_Vertices = vDistinctVert.ToList<Eps_Point>();
                m_TopoPoints = vDistinctTopoVert.ToList<TopoPoint>();
            }
            else if (m_BuildingPad != null)
            {
                // query all the surfaces in this building pad
                List<Eps_Point> vAllVertices = new List<Eps_Point>();
                List<TopoPoint> vTopoPointVerticies = new List<TopoPoint>();

                GeometryElement geomElem = m_BuildingPad.get_Geometry(CalcOptions);
                List<GeometryObject> colGeomObj = new List<GeometryObject>();

                if (geomElem != null)
                    colGeomObj = ElementSetConverter.ToGeometryObjectList(geomElem.GetEnumerator());

                CalcMinPoint.x = double.MaxValue;
                CalcMaxPoint.x = double.MinValue;
                CalcMinPoint.y = double.MaxValue;
                CalcMaxPoint.y = double.MinValue;
                CalcMinPoint.z = double.MaxValue;
                CalcMaxPoint.z = double.MinValue;

                Autodesk.Revit.DB.Face face = null;
                Autodesk.Revit.DB.Mesh mesh = null;
                MeshTriangle tri = null;
                Eps_Triangle calcTri = null;
                TopoPoint topoPoint = null;

                foreach (object obj in colGeomObj)
                {
                    // convert to a geometry solid
                    Autodesk.Revit.DB.Solid calcSolid = obj as Autodesk.Revit.DB.Solid;

                    // check if it's null
                    if (calcSolid != null)
                    {
                        // loop through all faces of the solid
                        for (int faceIdx = 0; faceIdx < calcSolid.Faces.Size; faceIdx++)
                        {
                            // get face of solid
                            face = calcSolid.Faces[faceIdx];

                            if (face != null)
                            {
                                // get mesh of face
                                mesh = face.Triangulate();

                                if (mesh != null)
                                {
                                    // loop through all triangles and get min & max
                                    for (int meshIdx = 0; meshIdx < mesh.NumTriangles; meshIdx++)
                                    {
                                        // get triangle
                                        tri = mesh.get_Triangle(meshIdx);

                                        calcTri = new Eps_Triangle();

                                        // loop through triangle's three points
                                        for (int pIdx = 0; pIdx < 3; pIdx++)
                                        {
                                            topoPoint = new TopoPoint(tri.get_Vertex(pIdx));
                                            topoPoint.Number = (uint)tri.get_Index(pIdx) + 1;
                                            calcTri.Verticies[pIdx] = topoPoint;

                                            vAllVertices.Add(calcTri.Verticies[pIdx]);
                                            vTopoPointVerticies.Add(calcTri.Verticies[pIdx]);

                                            // calculate min and max
                                            RevitGeometry.CalcMinMax(calcTri.Verticies[pIdx], ref CalcMinPoint, ref CalcMaxPoint);
                                        }

                                        if (calcTri.Verticies.Length == 3 &&
                                            !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[0], calcTri.Verticies[1]) &&
                                            !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[1], calcTri.Verticies[2]) &&
                                            !EPShared.eplGeoE_ArePntsDuplicates2D(calcTri.Verticies[0], calcTri.Verticies[2]))
                                        {
                                            // add calculated triangle to the collection of triangle
                                            m_Triangles.Add(calcTri);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // delete all duplicate points
                var vDistinctVert = (from vert in vAllVertices
                                     select vert)
                     .Distinct<Eps_Point>(new PointEqualityComparer());

                // delete all duplicate points
                var vDistinctTopoVert = (from vert in vTopoPointVerticies
                                         select vert)
                     .Distinct<TopoPoint>(new TopoPointEqualityComparer());

                m_Vertices = vDistinctVert.ToList<Eps_Point>();
                m_TopoPoints = vDistinctTopoVert.ToList<TopoPoint>();
            }

            // These values are stored and the found flag is set even when none of the three source
            // elements is present.
            m_MinLeftPoint = CalcMinPoint;
            m_MaxRightPoint = CalcMaxPoint;
            m_bIsMinMaxPointsFound = true;
        }

        /// <summary>
        /// Determine whether the passed in point inside this surface
        /// </summary>
        /// <param name="_FindPoint"></param>
        /// <returns></returns>
        public bool IsPointWithinSurfaceBounds(Eps_Point _FindPoint)
        {
            if (m_bIsMinMaxPointsFound == false)
                FindMinMaxPointsOfTopographySurface();

            // A cheap plan box test with a 1e-05 tolerance on each side runs before the triangle
            // search. Z is ignored.
            if (RevitDefines.LT(_FindPoint.x, m_MinLeftPoint.x, 1e-05) == true ||
                RevitDefines.GT(_FindPoint.x, m_MaxRightPoint.x, 1e-05) == true ||
                RevitDefines.LT(_FindPoint.y, m_MinLeftPoint.y, 1e-05) == true ||
                RevitDefines.GT(_FindPoint.y, m_MaxRightPoint.y, 1e-05) == true)
                return false;

            // The closed outline test runs only after BuildBoundaryLeg or the BoundaryLeg getter
            // has produced a leg. The point is rejected when the helper returns 6.
            if (m_BoundaryLeg != null && m_BoundaryLeg.IsLegClosed())
            {
                if (RevitGeometry.eplGeoE_IsPointInsideLegList(m_BoundaryLeg, _FindPoint, 1e-05,
                    m_MinLeftPoint, m_MaxRightPoint) == 6)
                    return false;
            }
            
            return true;
        }

        /// <summary>
        /// Determine the container of the passed in point. return null if point is not within 
        /// any surface in this container
        /// </summary>
        /// <param name="_FindPoint"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.Element GetSurfaceContainingPoint(Eps_Point _FindPoint)
        {
            double dElevation = 0;
            return GetSurfaceContainingPoint(_FindPoint, ref dElevation);
        }

        /// <summary>
        /// Determine the container of the passed in point. return null if point is not within 
        /// any surface in this container
        /// </summary>
        /// <param name="_FindPoint"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.Architecture.TopographySurface GetSurfaceContainingPoint(Eps_Point _FindPoint,
            ref double _dElevation)
        {
            return GetSurfaceContainingPoint(_FindPoint, null, ref _dElevation);
        }

        /// <summary>
        /// Determine the container of the passed in point. return null if point is not within 
        /// any surface in this container
        /// </summary>
        /// <param name="_FindPoint"></param>
        /// <returns></returns>
        public Autodesk.Revit.DB.Architecture.TopographySurface GetSurfaceContainingPoint(Eps_Point _FindPoint, 
            Phase _CurPhase, ref double _dElevation)
        {
            // A null phase accepts every container. Otherwise only the created phase of the main
            // surface or pad is compared. A container built from a family instance has neither, so
            // it only matches when the phase is null.
            if (_CurPhase == null ||
                // check for main toposurfae
                (m_TopographySurface != null && m_TopographySurface.CreatedPhaseId != null &&
                m_TopographySurface.CreatedPhaseId == _CurPhase.Id) ||
                // check for building pad
                (m_BuildingPad != null && m_BuildingPad.CreatedPhaseId != null &&
                m_BuildingPad.CreatedPhaseId == _CurPhase.Id))
            {
                // check if this point is within this container bounds
                if (IsPointWithinSurfaceBounds(_FindPoint) == false)
                    return null;

                // check every triangles in this surface
                for (int triIdx = 0; triIdx < m_Triangles.Count; triIdx++)
                {
                    // Main surface triangles are searched before any sub-container, so a point
                    // covered by both gets its elevation from the main surface.
                    if (m_Triangles[triIdx].IsPointInside(_FindPoint) == true)
                    {
                        _dElevation = GetElevationFromPlane(m_Triangles[triIdx].Verticies[0],
                            m_Triangles[triIdx].Verticies[1], m_Triangles[triIdx].Verticies[2],
                            _FindPoint);
                        // On a hit the elevation comes from the triangle found, and the returned
                        // element is this container's main surface.
                        return m_TopographySurface;
                    }
                }

                // check all subregion surfaces and build pad containers
                if (m_SubregionBuildingPadList != null && m_SubregionBuildingPadList.Count > 0)
                {
                    // go backward for a reason.
                    for (int subContainerIdx = m_SubregionBuildingPadList.Count - 1; subContainerIdx >= 0; subContainerIdx--)
                    {
                        if (_CurPhase == null || 
                            // check for subregion surfae
                            (m_SubregionBuildingPadList[subContainerIdx].TopographySurface != null && 
                            m_SubregionBuildingPadList[subContainerIdx].TopographySurface.CreatedPhaseId != null &&
                            m_SubregionBuildingPadList[subContainerIdx].TopographySurface.CreatedPhaseId == _CurPhase.Id) ||
                            // check for building pad
                            (m_SubregionBuildingPadList[subContainerIdx].BuildingPad != null && 
                            m_SubregionBuildingPadList[subContainerIdx].BuildingPad.CreatedPhaseId != null &&
                            m_SubregionBuildingPadList[subContainerIdx].BuildingPad.CreatedPhaseId == _CurPhase.Id))
                        {
                            for (int triIdx = 0; triIdx < m_SubregionBuildingPadList[subContainerIdx].Triangles.Count; triIdx++)
                            {
                                if (m_SubregionBuildingPadList[subContainerIdx].Triangles[triIdx].IsPointInside(_FindPoint) == true)
                                {
                                    _dElevation = GetElevationFromPlane(m_SubregionBuildingPadList[subContainerIdx].Triangles[triIdx].Verticies[0],
                                        m_SubregionBuildingPadList[subContainerIdx].Triangles[triIdx].Verticies[1],
                                        m_SubregionBuildingPadList[subContainerIdx].Triangles[triIdx].Verticies[2], _FindPoint);
                                    // The elevation comes from the sub-container's triangle, but
                                    // the returned element is still this container's main surface,
                                    // not the sub-region or pad.
                                    return m_TopographySurface;
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// GetElevationFromPlane
        /// </summary>
        /// <param name="_FirstPoint"></param>
        /// <param name="_SecondPoint"></param>
        /// <param name="_ThirdPoint"></param>
        /// <param name="_FindPoint"></param>
        /// <returns></returns>
        private double GetElevationFromPlane(Eps_Point _FirstPoint, Eps_Point _SecondPoint,
            Eps_Point _ThirdPoint, Eps_Point _FindPoint)
        {
            double a, b, c, d;
            a = (_SecondPoint.y - _FirstPoint.y) * (_ThirdPoint.z - _FirstPoint.z) -
                (_ThirdPoint.y - _FirstPoint.y) * (_SecondPoint.z - _FirstPoint.z);

            b = -((_SecondPoint.x - _FirstPoint.x) * (_ThirdPoint.z - _FirstPoint.z) -
                (_ThirdPoint.x - _FirstPoint.x) * (_SecondPoint.z - _FirstPoint.z));

            c = (_SecondPoint.x - _FirstPoint.x) * (_ThirdPoint.y - _FirstPoint.y) -
                (_ThirdPoint.x - _FirstPoint.x) * (_SecondPoint.y - _FirstPoint.y);

            d = -a * _FirstPoint.x - b * _FirstPoint.y - c * _FirstPoint.z;

            // Plane through the three vertices, a*x + b*y + c*z + d = 0, where (a, b, c) is the
            // cross product of the two edges from the first vertex. Solving it for z gives the
            // height above the plan point. Example: for (0,0,0), (1,0,0) and (0,1,1), a = 0, b =
            // -1, c = 1 and d = 0, so z = y and the point (0.5, 0.5) gets 0.5. c is twice the
            // signed plan area of the triangle, so collinear vertices in plan make c zero and the
            // division gives infinity or NaN.
            return -(a * _FindPoint.x + b * _FindPoint.y + d) / c;
        }

        /// <summary>
        /// Determine the container of the passed in point. return null if point is not within 
        /// any surface in this container
        /// </summary>
        /// <param name="_FindPoint"></param>
        /// <returns></returns>
        public TopographySurfaceContainer GetSurfaceContainerContainingPoint(Eps_Point _FindPoint)
        {
            return GetSurfaceContainerContainingPoint(_FindPoint, null, null);
        }

        /// <summary>
        /// Determine the container of the passed in point. return null if point is not within 
        /// any surface in this container
        /// </summary>
        /// <param name="_FindPoint"></param>
        /// <returns></returns>
        public TopographySurfaceContainer GetSurfaceContainerContainingPoint(Eps_Point _FindPoint,
            Phase _PhaseCreated, Phase _PhaseDemolished)
        {
            if (_PhaseCreated == null ||
                // check for main toposurfae
                (m_TopographySurface != null && m_TopographySurface.CreatedPhaseId != null &&
                m_TopographySurface.CreatedPhaseId == _PhaseCreated.Id) ||
                // check for building pad
                (m_BuildingPad != null && m_BuildingPad.CreatedPhaseId != null &&
                m_BuildingPad.CreatedPhaseId == _PhaseCreated.Id))
            {
                // The demolished phase is checked in the same way as the created phase. A null
                // value skips this check.
                if (_PhaseDemolished == null ||
                // check for main toposurfae
                (m_TopographySurface != null && m_TopographySurface.DemolishedPhaseId != null &&
                m_TopographySurface.DemolishedPhaseId == _PhaseDemolished.Id) ||
                // check for building pad
                (m_BuildingPad != null && m_BuildingPad.DemolishedPhaseId != null &&
                m_BuildingPad.DemolishedPhaseId == _PhaseDemolished.Id))
                {
                    // check if this point is within this container bounds
                    if (IsPointWithinSurfaceBounds(_FindPoint) == false)
                        return null;

                    // check every triangles in this surface
                    for (int triIdx = 0, triCount = m_Triangles.Count; triIdx < triCount; triIdx++)
                    {
                        if (m_Triangles[triIdx].IsPointInside(_FindPoint) == true)
                            return this;
                    }

                    // check building pad leg
                    if (m_TopographySurfaceType == TopographySurfaceType.BuildingPad && m_BuildingPadLeg != null)
                    {
                        // The helper is given only this one point. A non-empty result after the
                        // call counts as the point lying inside the pad leg, which catches points
                        // in the pad outline that no kept triangle covers.
                        List<Eps_Point> checkPnts = new List<Eps_Point>();
                        checkPnts.Add(_FindPoint);
                        RevitGeometry.GetAllPointsInBoundary(ref checkPnts, m_BuildingPadLeg, null);

                        if (checkPnts.Count > 0)
                            return this;
                    }

                    // check all subregion surfaces and build pad containers
                    if (m_SubregionBuildingPadList != null && m_SubregionBuildingPadList.Count > 0)
                    {
                        // go backward for a reason.
                        for (int subContainerIdx = m_SubregionBuildingPadList.Count - 1;
                            subContainerIdx >= 0; subContainerIdx--)
                        {
                            if (_PhaseCreated == null ||
                                // check for subregion surfae
                                (m_SubregionBuildingPadList[subContainerIdx].TopographySurface != null &&
                                m_SubregionBuildingPadList[subContainerIdx].TopographySurface.CreatedPhaseId != null &&
                                m_SubregionBuildingPadList[subContainerIdx].TopographySurface.CreatedPhaseId == _PhaseCreated.Id) ||
                                // check for building pad
                                (m_SubregionBuildingPadList[subContainerIdx].BuildingPad != null &&
                                m_SubregionBuildingPadList[subContainerIdx].BuildingPad.CreatedPhaseId != null &&
                                m_SubregionBuildingPadList[subContainerIdx].BuildingPad.CreatedPhaseId == _PhaseCreated.Id))
                            {
                                if (_PhaseDemolished == null ||
                                    // check for subregion surfae
                                    (m_SubregionBuildingPadList[subContainerIdx].TopographySurface != null &&
                                    m_SubregionBuildingPadList[subContainerIdx].TopographySurface.DemolishedPhaseId != null &&
                                    m_SubregionBuildingPadList[subContainerIdx].TopographySurface.DemolishedPhaseId == _PhaseDemolished.Id) ||
                                    // check for building pad
                                    (m_SubregionBuildingPadList[subContainerIdx].BuildingPad != null &&
                                    m_SubregionBuildingPadList[subContainerIdx].BuildingPad.DemolishedPhaseId != null &&
                                    m_SubregionBuildingPadList[subContainerIdx].BuildingPad.DemolishedPhaseId == _PhaseDemolished.Id))
                                {
                                    // Sub-containers are matched on their triangles only. Their
                                    // bounds and pad legs are not checked here.
                                    for (int triIdx = 0,
                                        triCount = m_SubregionBuildingPadList[subContainerIdx].Triangles.Count;
                                        triIdx < triCount; triIdx++)
                                    {
                                        if (m_SubregionBuildingPadList[subContainerIdx].Triangles[triIdx].
                                            IsPointInside(_FindPoint) == true)
                                            return m_SubregionBuildingPadList[subContainerIdx];
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Check whether the passed in Topography Surface Type is present in this 
        /// main surface or supper/subregion surface
        /// </summary>
        /// <param name="_TopographySurfaceType"></param>
        /// <returns></returns>
        public bool IsTopographySurfaceTypePresent(TopographySurfaceType _TopographySurfaceType)
        {
            // Matches this container's own type or the type of any direct sub-container. Nested
            // lists are not searched.
            if (m_TopographySurfaceType == _TopographySurfaceType)
                return true;

            if (m_SubregionBuildingPadList != null && m_SubregionBuildingPadList.Count > 0)
            {
                for (int idx = 0; idx < m_SubregionBuildingPadList.Count; idx++)
                {
                    if (m_SubregionBuildingPadList[idx].TopographySurfaceType == _TopographySurfaceType)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Return all points within this surface, subregion surfaces, building pads
        /// and structures.
        /// </summary>
        /// <returns></returns>
        public List<Eps_Point> GetAllVertices()
        {
            List<Eps_Point> vAllVertices = new List<Eps_Point>();
            List<Eps_Point> vTempVertices = new List<Eps_Point>();
            List<Eps_Point> vTempSubVertices = new List<Eps_Point>();
            List<int> checkBPContainerIdx = new List<int>();


            if (m_bIsMinMaxPointsFound == false)
                FindMinMaxPointsOfTopographySurface();

            // add vertices from the main surface
            vTempVertices.AddRange(m_Vertices);

            // add vertices from subregions and building pad
            for (int listIdx = m_SubregionBuildingPadList.Count - 1; listIdx >= 0; listIdx--)
            {
                // This index was marked when one of its pad points was removed as shared with a
                // later pad. Its geometry is rebuilt from the reduced pad point list before its
                // vertices are used. Because subIdx is always below listIdx and the loop counts
                // down, a marked container is always reached after it is marked.
                if (checkBPContainerIdx.Contains(listIdx))
                {
                    m_SubregionBuildingPadList[listIdx].FindMinMaxPointsOfTopographySurface(
                        m_SubregionBuildingPadList[listIdx].BuildingPadPoints);
                }

                // check if the building pad is at the boundary, then remove shared Verticies from main surface
                if (m_SubregionBuildingPadList[listIdx].BuildingPadLeg != null)
                {
                    // Main surface vertices inside or on this pad's outline are removed, so the
                    // pad's own vertices replace them.
                    RevitGeometry.RemoveAllPointsInBoundary(ref vTempVertices, 
                        m_SubregionBuildingPadList[listIdx].BuildingPadLeg);

                    // check for shared points with other building pads
                    for (int subIdx = listIdx - 1; subIdx >= 0; subIdx--)
                    {
                        if (m_SubregionBuildingPadList[subIdx].BuildingPadPoints != null &&
                            m_SubregionBuildingPadList[subIdx].BuildingPadPoints.Count != 0)
                        {
                            for (int checkPad1Idx = 0; checkPad1Idx < m_SubregionBuildingPadList[listIdx].BuildingPadPoints.Count;
                                checkPad1Idx++)
                            {
                                for (int checkPad2Idx = m_SubregionBuildingPadList[subIdx].BuildingPadPoints.Count - 1;
                                        checkPad2Idx >= 0; checkPad2Idx--)
                                {
                                    if (EPShared.eplGeoE_ArePntsDuplicates2D(
                                        m_SubregionBuildingPadList[listIdx].BuildingPadPoints[checkPad1Idx],
                                        m_SubregionBuildingPadList[subIdx].BuildingPadPoints[checkPad2Idx]))
                                    {
                                        // BuildingPadPoints returns the cached list itself, so
                                        // this removal changes the other container's pad points
                                        // for good. Scanning backwards keeps the indices valid
                                        // while removing.
                                        m_SubregionBuildingPadList[subIdx].BuildingPadPoints.RemoveAt(checkPad2Idx);

                                        if (!checkBPContainerIdx.Contains(subIdx))
                                            checkBPContainerIdx.Add(subIdx);
                                    }
                                }
                            }
                        }
                    }
                }

                // Sub-container vertices are collected apart from the main vertices, so later
                // outline removals never drop them.
                vTempSubVertices.AddRange(m_SubregionBuildingPadList[listIdx].Vertices);
            }

            //add vertices from subregions and building pad
            vTempVertices.AddRange(vTempSubVertices);

            // delete all duplicate points
            IEnumerable<Eps_Point> vDistinctVert = (from vert in vTempVertices
                                    select vert)
                 .Distinct<Eps_Point>(new PointEqualityComparer());

            vAllVertices = vDistinctVert.ToList<Eps_Point>();

            return vAllVertices;
        }

        /// <summary>
        /// Build building pad leg
        /// </summary>
        /// <param name="_BuildingPadPoints"></param>
        private void BuildBuildingPadLeg(List<Eps_Point> _BuildingPadPoints)
        {
            Eps_Leg tmpLeg = null;
            Eps_Point prevPnt = null;
            Eps_Point curPnt = null;

            m_BuildingPadLeg = null;

            // loop through the points to create a proper leg
            for (int listIdx = 0; listIdx < _BuildingPadPoints.Count; listIdx++)
            {
                // The input points are copied, so the leg does not share point objects with the
                // caller's list.
                curPnt = new Eps_Point(_BuildingPadPoints[listIdx]);

                if (prevPnt != null)
                {
                    tmpLeg = new Eps_Leg();
                    tmpLeg.Line = new Eps_Line();

                    tmpLeg.Line.StartPnt = prevPnt;
                    tmpLeg.Line.EndPnt = curPnt;

                    if (m_BuildingPadLeg == null)
                        m_BuildingPadLeg = Eps_Leg.SingleLeg(tmpLeg);
                    else
                        m_BuildingPadLeg.Last.Next = Eps_Leg.SingleLeg(tmpLeg);
                }

                prevPnt = curPnt;
            }

            // close the leg
            if (m_BuildingPadLeg != null && m_BuildingPadLeg.IsLegClosed() == false)
            {
                tmpLeg = new Eps_Leg();
                tmpLeg.Line = new Eps_Line();

                tmpLeg.Line.StartPnt = m_BuildingPadLeg.LegEndPnt;
                tmpLeg.Line.EndPnt = m_BuildingPadLeg.LegStartPnt;

                m_BuildingPadLeg.Last.Next = Eps_Leg.SingleLeg(tmpLeg);
            }
        }

        /// <summary>
        /// Build boundary leg
        /// </summary>
        public void BuildBoundaryLeg()
        {
            // The flag is set before any work. Later calls return at once, even when no boundary
            // could be built and m_BoundaryLeg stays null.
            if (m_bIsBoundaryLegFound)
                return;

            m_bIsBoundaryLegFound = true;

            m_BoundaryLeg = null;

            // loop through the points to create a proper leg
            if (m_Triangles != null && m_Triangles.Count > 0)
            {
                bool bDuplicate = false;
                int vertexIdx = 0;

                Eps_Line tmpLine = null;

                List<Eps_Line> vLineSegments = new List<Eps_Line>();

                for (int triIdx = 0; triIdx < m_Triangles.Count; triIdx++)
                {
                    for (int vertIdx = 0; vertIdx < 3; vertIdx++)
                    {
                        tmpLine = new Eps_Line();

                        if (vertIdx < 2)
                        {
                            tmpLine.StartPnt = m_Triangles[triIdx].Verticies[vertIdx];
                            tmpLine.EndPnt = m_Triangles[triIdx].Verticies[vertIdx + 1];
                        }
                        else
                        {
                            tmpLine.StartPnt = m_Triangles[triIdx].Verticies[vertIdx];
                            tmpLine.EndPnt = m_Triangles[triIdx].Verticies[0];
                        }

                        vLineSegments.Add(tmpLine);
                    }
                }

                if (vLineSegments != null && vLineSegments.Count > 0)
                {
                    // sort the lines in X, then Y, smallest to largest
                    Eps_LineComparer lineComparer = new Eps_LineComparer();
                    vLineSegments.Sort(lineComparer);
                    int sameLineIdx = -1;

                    // remove all duplicate line
                    if (vLineSegments.Count > 1)
                    {
                        // Every triangle edge is listed once per triangle using it. An edge shared
                        // by two triangles is interior, and after the sort its copies sit next to
                        // each other. The whole run of copies, including the first one, is
                        // removed, so only edges used by a single triangle are left. Those edges
                        // form the outline of the surface.
                        for (vertexIdx = 0; vertexIdx < vLineSegments.Count - 1; vertexIdx++)
                        {
                            sameLineIdx = vertexIdx + 1;

                            // check if it's different from the next vertex
                            while (vLineSegments[vertexIdx].IsEqual(vLineSegments[sameLineIdx]))
                            {
                                bDuplicate = true;
                                vLineSegments.RemoveAt(sameLineIdx);

                                // Stops when the run of equal lines reaches the end of the list,
                                // so sameLineIdx never reads past it.
                                if (sameLineIdx > vLineSegments.Count - 1)
                                    break;
                            }
                            
                            if (bDuplicate)
                            {
                                vLineSegments.RemoveAt(vertexIdx);
                                bDuplicate = false;
                                // The removal at vertexIdx shifts the next entry into this slot,
                                // so the index steps back to test that entry on the next pass.
                                vertexIdx--;
                            }
                        }
                    }
                }

                Eps_Leg tmpLeg = null;
                Eps_Leg tmpLeg2 = null;
                List<Eps_Leg> vTmpLeg = new List<Eps_Leg>();

                // build leg
                if (vLineSegments != null && vLineSegments.Count > 0)
                {
                    int legCount = vLineSegments.Count;

                    // Each pass tries to join every remaining segment onto the current leg. A pass
                    // that joins nothing closes the current leg and starts a new one. A pass that
                    // joins nothing while no leg is open ends the loop. Holes or separate islands
                    // therefore come out as separate legs.
                    while (legCount > 0)
                    {
                        for (int lineSegmentIndex = vLineSegments.Count - 1; lineSegmentIndex >= 0; lineSegmentIndex--)
                        {
                            if (Eps_Leg.InsertLineLegSegment(ref tmpLeg, vLineSegments[lineSegmentIndex]))
                                vLineSegments.RemoveAt(lineSegmentIndex);
                        }

                        if (legCount == vLineSegments.Count)
                        {
                            if (tmpLeg != null)
                            {
                                vTmpLeg.Add(tmpLeg);
                                tmpLeg = null;
                            }
                            else
                                legCount = 0;
                        }
                        else
                            legCount = vLineSegments.Count;
                    }
                }

                // The leg still open when the loop ends has not been stored yet.
                if (tmpLeg != null)
                    vTmpLeg.Add(tmpLeg);


                // find the outermost leg from the found legs
                if (vTmpLeg.Count > 1)
                {
                    Eps_Leg boundaryLeg = null;

                    int startTmpLineIdx = 0;
                    int endTmpLineIdx = 0;
                    
                    int startLineIdx = 0;
                    int endLineIdx = 0;

                    Eps_Line[] startTmpLineArray = null;
                    Eps_Line[] endTmpLineArray = null;
                    Eps_Arc[] startTmpArcArray = null;
                    Eps_Arc[] endTmpArcArray = null;
                    int[] startTmpOrderArray = null;
                    int[] endTmpOrderArray = null;

                    boundaryLeg = vTmpLeg[0];

                    // convert it to line and arc array
                    boundaryLeg.ConvertLegToLineArcArrays(ref startTmpLineArray, ref startTmpLineIdx, ref startTmpArcArray, ref startLineIdx,
                                    ref startTmpOrderArray, false);

                    for (int legIdx = 1; legIdx < vTmpLeg.Count; legIdx++)
                    {
                        // convert it to line and arc array
                        vTmpLeg[legIdx].ConvertLegToLineArcArrays(ref endTmpLineArray, ref endTmpLineIdx, ref endTmpArcArray, ref endLineIdx,
                                        ref endTmpOrderArray, false);

                        // keep the leg that encloses the current one
                        if (EPShared.eplGeoE_IsLegListInsideLegList(startTmpLineArray, startTmpLineIdx,
                            startTmpArcArray, startLineIdx, startTmpOrderArray, endTmpLineArray, endTmpLineIdx,
                            endTmpArcArray, endLineIdx, endTmpOrderArray, 1e-05) == true)
                        {
                            boundaryLeg = vTmpLeg[legIdx];

                            // convert it to line and arc array
                            boundaryLeg.ConvertLegToLineArcArrays(ref startTmpLineArray, ref startTmpLineIdx, ref startTmpArcArray, ref startLineIdx,
                                            ref startTmpOrderArray, false);
                        }
                    }

                    // keep a center boundary leg
                    m_BoundaryLeg = boundaryLeg;
                }
                else
                    m_BoundaryLeg = tmpLeg;
            }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Autodesk.Revit.DB.Architecture.TopographySurface TopographySurface
        {
            get { return m_TopographySurface; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Autodesk.Revit.DB.CeilingAndFloor BuildingPad
        {
            get { return m_BuildingPad; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public List<Eps_Point> Vertices
        {
            get { return m_Vertices; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public List<TopographySurfaceContainer> SubregionBuildingPadList
        {
            get { return m_SubregionBuildingPadList; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public List<Eps_Triangle> Triangles
        {
            get { return m_Triangles; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public List<TopoPoint> TopoPoints
        {
            get { return m_TopoPoints; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public TopographySurfaceType TopographySurfaceType
        {
            get { return m_TopographySurfaceType; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Eps_Leg BuildingPadLeg
        {
            get { return m_BuildingPadLeg; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public List<Eps_Point> BuildingPadPoints
        {
            get
            {
                // Built on first read from the pad leg and cached. Refresh clears the cache,
                // FindMinMaxPointsOfTopographySurface does not, and GetAllVertices edits the
                // cached list directly.
                if (m_BuildingPadPoints == null && m_BuildingPadLeg != null)
                {
                    m_BuildingPadPoints = new List<Eps_Point>();
                    Eps_Leg tmpLeg = null;
                    tmpLeg = m_BuildingPadLeg;

                    while (tmpLeg != null)
                    {
                        m_BuildingPadPoints.Add(tmpLeg.LegStartPnt);

                        // Only the last segment adds its end point. For a closed leg that point
                        // repeats the first one.
                        if (tmpLeg.Next == null)
                            m_BuildingPadPoints.Add(tmpLeg.LegEndPnt);

                        tmpLeg = tmpLeg.Next;
                    }
                }
                return m_BuildingPadPoints;
            }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Eps_Point MinRightPoint
        {
            get
            {
                // The corner built from the bounds always has Z 0, whatever the surface heights.
                return new Eps_Point(m_MaxRightPoint.x, m_MinLeftPoint.y, 0);
            }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Eps_Point MaxLeftPoint
        {
            get
            {
                // The corner built from the bounds always has Z 0.
                return new Eps_Point(m_MinLeftPoint.x, m_MaxRightPoint.y, 0);
            }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Eps_Point MaxRightPoint
        {
            get { return m_MaxRightPoint; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Eps_Point MinLeftPoint
        {
            get { return m_MinLeftPoint; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public Eps_Leg BoundaryLeg
        {
            get
            {
                // Built on first read. The flag in BuildBoundaryLeg makes later reads return null
                // without retrying if the first build found nothing.
                if (m_BoundaryLeg == null)
                    BuildBoundaryLeg();

                return m_BoundaryLeg;
            }
        }

        /// <summary>
        /// Getter/Setter
        /// </summary>
        public bool BuildingPadPresentInDiffentPhase
        {
            // Set by outside code, and nothing in this class reads it.
            get { return m_bBuildingPadPresentInDiffentPhase; }
            set { m_bBuildingPadPresentInDiffentPhase = value; }
        }

        /// <summary>
        /// Getter
        /// </summary>
        public List<TopographySurfaceContainer> BuildingPadPresentInDifferentPhaseList
        {
            get { return m_BuildingPadPresentInDifferentPhaseList; }
        }
    }
}
