// Stand-in for the host's API: levels and phases.
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        private double m_Elevation;

        internal Level(Document document, string name, double elevation) : base(document)
        {
            Name = name;
            m_Elevation = elevation;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Levels);
        }

        public double Elevation
        {
            get => m_Elevation;
            set { double old = m_Elevation; Record(() => m_Elevation = old); m_Elevation = value; }
        }

        /// <summary>
        /// This is always equal to Elevation in this stub. In Revit, Elevation is measured from the
        /// level's elevation base and ProjectElevation from the project origin.
        /// </summary>
        internal double ProjectElevation => m_Elevation;

        public static Level Create(Document document, double elevation) =>
            document.AddElement(new Level(document, "Level " + elevation, elevation));
    }

    /// <summary>A phase of the project (Existing, New Construction, ...), in order.</summary>
    public class Phase : Element
    {
        internal readonly int m_Sequence;

        internal Phase(Document document, string name, int sequence) : base(document)
        {
            Name = name;
            m_Sequence = sequence;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Phases);
        }
    }
}
