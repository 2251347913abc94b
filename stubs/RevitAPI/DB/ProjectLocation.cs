// Stand-in for the host's API: the project's location: its position (east/west, north/south, elevation, angle)
// relative to the survey point, and the survey / project base points.
namespace Autodesk.Revit.DB
{
    public class ProjectPosition
    {
        public ProjectPosition(double eastWest, double northSouth, double elevation, double angle)
        {
            EastWest = eastWest; NorthSouth = northSouth; Elevation = elevation; Angle = angle;
        }

        public double EastWest { get; set; }
        public double NorthSouth { get; set; }
        public double Elevation { get; set; }
        public double Angle { get; set; }
    }

    public class ProjectLocation : Element
    {
        private ProjectPosition m_Position = new ProjectPosition(0, 0, 0, 0);

        internal ProjectLocation(Document document, string name) : base(document) { Name = name; }

        /// <summary>The shared position of a point of the project (the position of the project's origin, moved by the point).</summary>
        public ProjectPosition GetProjectPosition(XYZ point) =>
            new ProjectPosition(m_Position.EastWest + point.X, m_Position.NorthSouth + point.Y, m_Position.Elevation + point.Z, m_Position.Angle);

        internal void SetProjectPosition(XYZ point, ProjectPosition position)
        {
            ProjectPosition old = m_Position;
            Record(() => m_Position = old);
            m_Position = new ProjectPosition(position.EastWest - point.X, position.NorthSouth - point.Y, position.Elevation - point.Z, position.Angle);
        }
    }

    /// <summary>The project base point or (IsShared) the survey point.</summary>
    public class BasePoint : Element
    {
        internal BasePoint(Document document, bool isShared) : base(document)
        {
            IsShared = isShared;
            Category = document.Settings.Categories.get_Item(isShared ? BuiltInCategory.OST_SharedBasePoint : BuiltInCategory.OST_ProjectBasePoint);
            Name = isShared ? "Survey Point" : "Project Base Point";
            AddParameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM, "E/W", StorageType.Double, 0.0, false, UnitType.UT_Length);
            AddParameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM, "N/S", StorageType.Double, 0.0, false, UnitType.UT_Length);
            AddParameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM, "Elev", StorageType.Double, 0.0, false, UnitType.UT_Length);
        }

        public bool IsShared { get; }
    }
}
