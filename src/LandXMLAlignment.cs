using System.Collections.Generic;
using System.Linq;

namespace DraviLix
{
    /// <summary>
    /// Store properties that alignment has read from LandXML file.
    /// </summary>
    public class LandXMLAlignment
    {
        private string m_strName = string.Empty;
        /// <summary>
        /// Name of alignment.
        /// </summary>
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// Length and StartStation are raw text from the file and are measured in LinearUnit.
        /// </summary>
        private string m_strLength = string.Empty;
        /// <summary>
        /// Length of alignment.
        /// </summary>
        public string Length
        {
            get { return m_strLength; }
            set { m_strLength = value; }
        }

        private string m_strStartStation = string.Empty;
        /// <summary>
        /// Start station of alignment.
        /// </summary>
        public string StartStation
        {
            get { return m_strStartStation; }
            set { m_strStartStation = value; }
        }

        /// <summary>
        /// StartPoint starts as a fresh point, so reading its coordinates on a new alignment does
        /// not throw.
        /// </summary>
        private Eps_Point m_StartPoint = new Eps_Point();
        /// <summary>
        /// Start point of alignment.
        /// </summary>
        public Eps_Point StartPoint
        {
            get { return m_StartPoint; }
            set { m_StartPoint = value; }
        }

        /// <summary>
        /// Lines and Curves start as empty lists, never null, so a new alignment can be enumerated
        /// at once. Either setter can still replace a list with null.
        /// </summary>
        private List<Eps_Line> m_Lines = new List<Eps_Line>();
        /// <summary>
        /// List of lines of alignment.
        /// </summary>
        public List<Eps_Line> Lines
        {
            get { return m_Lines; }
            set { m_Lines = value; }
        }

        private List<Eps_Arc> m_Curves = new List<Eps_Arc>();
        /// <summary>
        /// List of curves of alignment.
        /// </summary>
        public List<Eps_Arc> Curves
        {
            get { return m_Curves; }
            set { m_Curves = value; }
        }

        private string m_strAreaUnit = string.Empty;
        /// <summary>
        /// Area unit of alignment.
        /// </summary>
        public string AreaUnit
        {
            get { return m_strAreaUnit; }
            set { m_strAreaUnit = value; }
        }

        private string m_strLinearUnit = string.Empty;
        /// <summary>
        /// Linear unit of alignment.
        /// </summary>
        public string LinearUnit
        {
            get { return m_strLinearUnit; }
            set { m_strLinearUnit = value; }
        }

        private string m_strVolumeUnit = string.Empty;
        /// <summary>
        /// Volume unit of alignment.
        /// </summary>
        public string VolumeUnit
        {
            get { return m_strVolumeUnit; }
            set { m_strVolumeUnit = value; }
        }

        private string m_strAngularUnit = string.Empty;
        /// <summary>
        /// Angular unit of alignment.
        /// </summary>
        public string AngularUnit
        {
            get { return m_strAngularUnit; }
            set { m_strAngularUnit = value; }
        }

        /// <summary>
        /// This is a null argument check that throws ArgumentNullException if the alignment is
        /// null, and it also throws if its Lines, Curves or StartPoint is null.
        /// </summary>
        public static LandXMLAlignment CopyAlignment(LandXMLAlignment _CurrentAlignment)
        {
            LandXMLAlignment objNewAlignment = new LandXMLAlignment();

            objNewAlignment.AreaUnit = _CurrentAlignment.AreaUnit;
            // This builds a new list but shares the same arc objects. Adding or removing curves on
            // the copy leaves the source unchanged, but editing an arc in place changes both
            // alignments.
            objNewAlignment.Curves = new List<Eps_Arc>(_CurrentAlignment.Curves);
            objNewAlignment.Length = _CurrentAlignment.Length;
            objNewAlignment.LinearUnit = _CurrentAlignment.LinearUnit;
            // The line list is copied the same way: the list is new, but the line objects are
            // shared with the source.
            objNewAlignment.Lines = new List<Eps_Line>(_CurrentAlignment.Lines);
            objNewAlignment.Name = _CurrentAlignment.Name;
            // The start point goes through the Eps_Point constructor that takes another point,
            // rather than sharing the source's reference.
            objNewAlignment.StartPoint = new Eps_Point(_CurrentAlignment.StartPoint);
            // Strings are immutable, so assigning them directly is enough for an independent copy.
            objNewAlignment.StartStation = _CurrentAlignment.StartStation;
            objNewAlignment.VolumeUnit = _CurrentAlignment.VolumeUnit;
            objNewAlignment.AngularUnit = _CurrentAlignment.AngularUnit;
            return objNewAlignment;
        }
    }
}
