using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace DraviLix
{
    /// <summary>
    /// Store properties that surface has read from LandXML file.
    /// </summary>
    public class LandXMLSurface
    {
        /// <summary>
        /// All text fields start as empty strings rather than null, so an unread attribute shows up
        /// as an empty value.
        /// </summary>
        private string m_strSurfaceName = string.Empty;
        /// <summary>
        /// Surface name.
        /// </summary>
        public string SurfaceName
        {
            get { return m_strSurfaceName; }
            set { m_strSurfaceName = value; }
        }

        private List<Eps_Point> m_SurfacePoints;
        /// <summary>
        /// List of all points of the surface
        /// </summary>
        public List<Eps_Point> SurfacePoints
        {
            get { return m_SurfacePoints; }
            set { m_SurfacePoints = value; }
        }

        private string m_strSurfaceDesc = string.Empty;
        /// <summary>
        /// Surface Description.
        /// </summary>
        public string SurfaceDescription
        {
            get { return m_strSurfaceDesc; }
            set { m_strSurfaceDesc = value; }
        }

        /// <summary>
        /// Areas, elevations and units are kept as the raw text read from the file. Callers must
        /// parse them and pair each value with AreaUnit or LinearUnit themselves.
        /// </summary>
        private string m_str2DSurfaceArea = string.Empty;
        /// <summary>
        /// Plan area of the surface.
        /// </summary>
        public string SurfaceArea2D
        {
            get { return m_str2DSurfaceArea; }
            set { m_str2DSurfaceArea = value; }
        }

        private string m_str3DSurfaceArea = string.Empty;
        /// <summary>
        /// Surface area of the surface.
        /// </summary>
        public string SurfaceArea3D
        {
            get { return m_str3DSurfaceArea; }
            set { m_str3DSurfaceArea = value; }
        }

        private string m_strElevationMax = string.Empty;
        /// <summary>
        /// Maximum elevation of the surface.
        /// </summary>
        public string MaxElevation
        {
            get { return m_strElevationMax; }
            set { m_strElevationMax = value; }
        }

        private string m_strElevationMin = string.Empty;
        /// <summary>
        /// Minimum elevation of the surface.
        /// </summary>
        public string MinElevation
        {
            get { return m_strElevationMin; }
            set { m_strElevationMin = value; }
        }

        private string m_strAreaUnit = string.Empty;
        /// <summary>
        /// Area unit of the surface.
        /// </summary>
        public string AreaUnit
        {
            get { return m_strAreaUnit; }
            set { m_strAreaUnit = value; }
        }

        private string m_strLinearUnit = string.Empty;
        /// <summary>
        /// Length unit of the surface.
        /// </summary>
        public string LinearUnit
        {
            get { return m_strLinearUnit; }
            set { m_strLinearUnit = value; }
        }

        private string m_strVolumeUnit = string.Empty;
        /// <summary>
        /// Volume unit of the surface.
        /// </summary>
        public string VolumeUnit
        {
            get { return m_strVolumeUnit; }
            set { m_strVolumeUnit = value; }
        }

        /// <summary>
        /// Phase holds the Revit phase object, while SurfacePhase holds only the phase name as
        /// written in the file. Setting one never updates the other.
        /// </summary>
        private Phase m_Phase;
        /// <summary>
        /// Surface Phase.
        /// </summary>
        public Phase Phase
        {
            get { return m_Phase; }
            set { m_Phase = value; }
        }
        
        /// <summary>
        /// This function initializes the LandXMLSurface list properties.
        /// </summary>
        public LandXMLSurface()
        {
            // SurfacePoints stays null until a reader assigns a list, so callers must check for
            // null before enumerating it, unlike the alignment's lists, which start empty.
            m_SurfacePoints = null;
        }
        
        private string m_strSurfacePhase = string.Empty;
        /// <summary>
        /// Phase Name, In which surface is created in LandXML file.
        /// </summary>
        public string SurfacePhase
        {
            get { return m_strSurfacePhase; }
            set { m_strSurfacePhase = value; }
        }

        /// <summary>
        /// This starts empty, and nothing here checks that it names a real element in the model.
        /// </summary>
        private string m_strOverwriteSurfaceID = string.Empty;
        /// <summary>
        /// ID of surface in Revit, that user wished to overwrite by XML surface.
        /// </summary>
        public string OverwriteSurfaceID
        {
            get { return m_strOverwriteSurfaceID; }
            set { m_strOverwriteSurfaceID = value; }
        }

        /// <summary>
        /// SurfacePointCount is stored on its own and is not derived from SurfacePoints, so the two
        /// can disagree, and the count can be set while the list is still null.
        /// </summary>
        private int m_nSurfacePointCount;
        /// <summary>
        /// Number of surface points.
        /// </summary>  
        public int SurfacePointCount
        {
            get { return m_nSurfacePointCount; }
            set { m_nSurfacePointCount = value; }
        }

        /// <summary>
        /// This is kept separately from SurfaceName, so the name in the file survives when the
        /// display name is changed.
        /// </summary>
        private string m_strXMLSurfaceName=string.Empty;
        /// <summary>
        /// XML surface name.
        /// </summary>
        public string XMLSurfaceName
        {
            get { return m_strXMLSurfaceName; }
            set { m_strXMLSurfaceName = value; }
        }
    }
}
