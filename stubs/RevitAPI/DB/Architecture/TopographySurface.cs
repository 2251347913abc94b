// Stand-in for the host's API: a toposurface: a set of points whose geometry is their Delaunay triangulation in plan.
// Its points change only inside a TopographyEditScope started on it; a subregion has a boundary on a host surface.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Architecture
{
    public class TopographySurface : Element
    {
        private List<XYZ> m_Points;
        internal readonly ElementId m_HostId;   // a subregion's host surface, else invalid

        internal TopographySurface(Document document, IEnumerable<XYZ> points, ElementId hostId) : base(document)
        {
            m_Points = points.ToList();
            m_HostId = hostId ?? ElementId.InvalidElementId;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Topography);
            SetLocation(new LocationPoint(XYZ.Zero, 0));
            AddParameter(BuiltInParameter.TOPOGRAPHY_MATERIAL, "Material", StorageType.ElementId, ElementId.InvalidElementId);
            AddParameter(BuiltInParameter.TOPOGRAPHY_SURFACE_NAME, "Name", StorageType.String, "");
            AddParameter(BuiltInParameter.TOPO_COMMENTS_PARAM, "Comments", StorageType.String, "");
            AddParameter(BuiltInParameter.ALL_MODEL_MARK, "Mark", StorageType.String, "");
            AddParameter(BuiltInParameter.PHASE_CREATED, "Phase Created", StorageType.ElementId, document.NewElementPhaseId());
            AddParameter(BuiltInParameter.PHASE_DEMOLISHED, "Phase Demolished", StorageType.ElementId, ElementId.InvalidElementId);
            AddComputedParameter(BuiltInParameter.PROJECTED_SURFACE_AREA, "Projected Area", StorageType.Double,
                                 () => Triangles().Sum(t => Math.Abs(PlanCross(t)) / 2), UnitType.UT_Area);
            AddComputedParameter(BuiltInParameter.SURFACE_AREA, "Surface Area", StorageType.Double,
                                 () => Triangles().Sum(t => (t[1] - t[0]).CrossProduct(t[2] - t[0]).GetLength() / 2), UnitType.UT_Area);
        }

        /// <summary>A toposurface from points (at least three, distinct in plan).</summary>
        public static TopographySurface Create(Document document, IList<XYZ> points)
        {
            if (points == null || points.Count < 3)
                throw new Exceptions.ArgumentException("A toposurface needs at least three points.");
            if (!ArePointsDistinct(points))
                throw new Exceptions.ArgumentException("The points are not distinct in plan.");
            return document.AddElement(new TopographySurface(document, points, null));
        }

        /// <summary>True when no two points share a position in plan.</summary>
        public static bool ArePointsDistinct(IList<XYZ> points)
        {
            var seen = new HashSet<string>();
            foreach (XYZ p in points)
                if (!seen.Add(Math.Round(p.X, 6) + "," + Math.Round(p.Y, 6))) return false;
            return true;
        }

        public bool IsSiteSubRegion => m_HostId != ElementId.InvalidElementId;

        /// <summary>The host names every subregion "Subregion".</summary>
        public override string Name
        {
            get => IsSiteSubRegion ? "Subregion" : base.Name;
            set => base.Name = value;
        }

        public IList<XYZ> GetPoints() => m_Points.ToList();

        /// <summary>The points on the outer boundary of the triangulation (its convex hull in plan).</summary>
        public IList<XYZ> GetBoundaryPoints()
        {
            List<int[]> tris = Triangulation();
            var edges = tris.SelectMany(t => new[] { (t[0], t[1]), (t[1], t[2]), (t[2], t[0]) }).ToList();
            var edgeSet = new HashSet<(int, int)>(edges);
            var onBoundary = new HashSet<int>(edges.Where(e => !edgeSet.Contains((e.Item2, e.Item1))).SelectMany(e => new[] { e.Item1, e.Item2 }));
            return m_Points.Where((p, i) => onBoundary.Contains(i)).ToList();
        }

        public IList<XYZ> GetInteriorPoints()
        {
            var boundary = new HashSet<XYZ>(GetBoundaryPoints());
            return m_Points.Where(p => !boundary.Contains(p)).ToList();
        }

        public void AddPoints(IList<XYZ> points)
        {
            CheckEditing();
            if (!ArePointsDistinct(m_Points.Concat(points).ToList()))
                throw new Exceptions.ArgumentException("The points are not distinct from the surface's points in plan.");
            SetPoints(m_Points.Concat(points).ToList());
        }

        public void DeletePoints(IList<XYZ> points)
        {
            CheckEditing();
            List<XYZ> left = m_Points.Where(p => !points.Any(q => q.IsAlmostEqualTo(p, 1e-6))).ToList();
            if (left.Count == m_Points.Count && points.Count > 0)
                throw new Exceptions.ArgumentException("The points are not points of the surface.");
            SetPoints(left);
        }

        public void MovePoint(XYZ movedPoint, XYZ targetPoint)
        {
            CheckEditing();
            int index = m_Points.FindIndex(p => p.IsAlmostEqualTo(movedPoint, 1e-6));
            if (index < 0)
                throw new Exceptions.ArgumentException("The point is not a point of the surface.");
            List<XYZ> points = m_Points.ToList();
            points[index] = targetPoint;
            SetPoints(points);
        }

        private void SetPoints(List<XYZ> points)
        {
            List<XYZ> old = m_Points;
            Record(() => m_Points = old);
            m_Points = points;
        }

        /// <summary>Moves every point (ElementTransformUtils.MoveElement).</summary>
        internal void Translate(XYZ translation) => SetPoints(m_Points.Select(p => p + translation).ToList());

        private void CheckEditing()
        {
            if (Document.m_TopographyEditScope == null || Document.m_TopographyEditScope.m_SurfaceId != Id)
                throw new Exceptions.InvalidOperationException("The toposurface is not being edited in a TopographyEditScope.");
        }

        // the triangulation of the points it was made for (the point list is replaced on every change)
        private List<XYZ> m_TriangulatedPoints;
        private List<int[]> m_Triangulation;

        private List<int[]> Triangulation()
        {
            if (m_TriangulatedPoints != m_Points)
            {
                m_Triangulation = Delaunay.Triangulate(m_Points);
                m_TriangulatedPoints = m_Points;
            }
            return m_Triangulation;
        }

        private IEnumerable<XYZ[]> Triangles() =>
            Triangulation().Select(t => new[] { m_Points[t[0]], m_Points[t[1]], m_Points[t[2]] });

        /// <summary>The surface's elevation under a plan point, or null outside it; an instance the surface hosts stands there.</summary>
        internal double? ElevationAt(XYZ point)
        {
            if (IsSiteSubRegion)
                return (Document.GetElement(m_HostId) as TopographySurface)?.ElevationAt(point);
            foreach (XYZ[] t in Triangles())
            {
                double d = PlanCross(t);
                if (Math.Abs(d) < 1e-12) continue;
                double a = PlanCross(new[] { point, t[1], t[2] }) / d, b = PlanCross(new[] { t[0], point, t[2] }) / d, c = 1 - a - b;
                if (a >= -1e-9 && b >= -1e-9 && c >= -1e-9) return a * t[0].Z + b * t[1].Z + c * t[2].Z;
            }
            return null;
        }

        private static double PlanCross(XYZ[] t) => (t[1].X - t[0].X) * (t[2].Y - t[0].Y) - (t[1].Y - t[0].Y) * (t[2].X - t[0].X);

        internal override Element CopyElement()
        {
            var copy = new TopographySurface(Document, m_Points, m_HostId);
            copy.CopyParameterValuesFrom(this);
            return copy;
        }

        internal override void MoveBy(XYZ translation) => Translate(translation);

        internal override GeometryElement BuildGeometry(Options options) =>
            new GeometryElement(new GeometryObject[] { new Mesh(m_Points, Triangulation()) });
    }

    /// <summary>The scope in which a toposurface's points are edited (by transactions inside it); kept or undone as a whole.</summary>
    public class TopographyEditScope : IDisposable
    {
        private readonly Document m_Document;
        private readonly TransactionGroup m_Group;
        internal ElementId m_SurfaceId;

        public TopographyEditScope(Document document, string transactionName)
        {
            m_Document = document;
            m_Group = new TransactionGroup(document, transactionName);
        }

        public bool IsActive => m_SurfaceId != null;

        /// <summary>An edit can start when no transaction is open and no other edit is active.</summary>
        public bool IsPermitted => !IsActive && m_Document.m_OpenTransaction == null && m_Document.m_TopographyEditScope == null;

        public ElementId Start(ElementId topoSurfaceId)
        {
            if (!IsPermitted)
                throw new Exceptions.InvalidOperationException("A toposurface edit cannot start now.");
            if (!(m_Document.GetElement(topoSurfaceId) is TopographySurface))
                throw new Exceptions.ArgumentException("The id is not the id of a toposurface.");
            m_Group.Start();
            m_SurfaceId = topoSurfaceId;
            m_Document.m_TopographyEditScope = this;
            return topoSurfaceId;
        }

        /// <summary>Keeps the edit: the surface is checked (at least three points) and the preprocessor sees its failures.</summary>
        public TransactionStatus Commit(IFailuresPreprocessor failuresPreprocessor)
        {
            CheckActive();
            var surface = (TopographySurface)m_Document.GetElement(m_SurfaceId);
            End();
            if (m_Document.m_OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("A transaction is still open in the edit scope.");
            if (surface.GetPoints().Count < 3)
            {
                var failure = new FailureMessage(new FailureDefinitionId(new Guid("3d0f5c1a-6b8e-4f0e-9c2d-1a4b7e9f0c21")),
                    FailureSeverity.Error, "A toposurface needs at least three points.", new[] { surface.Id });
                failuresPreprocessor?.PreprocessFailures(new FailuresAccessor(m_Document, new List<FailureMessage> { failure }, m_Group.GetName()));
                // This stub also prints the failure description to the console. The Revit API
                // reports failures only through its failure-processing mechanism and writes
                // nothing to the console.
                Console.WriteLine("Error: " + failure.GetDescriptionText());
                return m_Group.RollBack();
            }
            return m_Group.Assimilate();
        }

        public TransactionStatus Cancel()
        {
            CheckActive();
            End();
            return m_Group.RollBack();
        }

        private void End()
        {
            m_SurfaceId = null;
            m_Document.m_TopographyEditScope = null;
        }

        private void CheckActive()
        {
            if (!IsActive)
                throw new Exceptions.InvalidOperationException("The edit scope is not active.");
        }

        public void Dispose()
        {
            if (IsActive) Cancel();
        }
    }
}
