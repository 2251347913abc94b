namespace DraviLix
{
    /// <summary>
    /// To store Alignment Stationing
    /// </summary>
    public class CgPoint
    {
        // Name of alignment point
        private int m_nName = -1;
        /// <summary>
        /// Name of alignment station.
        /// </summary>
        public int Name
        {
            get { return m_nName; }
            set { m_nName = value; }
        }

        // Code of alignment point
        private string m_strCode = string.Empty;
        /// <summary>
        /// Code of aligment station.
        /// </summary>
        public string Code
        {
            get { return m_strCode; }
            set { m_strCode = value; }
        }

        // Description of alignment point
        private string m_strDesc = string.Empty;
        /// <summary>
        /// Description of aligment station.
        /// </summary>
        public string Desc
        {
            get { return m_strDesc; }
            set { m_strDesc = value; }
        }

        // Unit of alignment point NAME
        private string m_strNameUnit = string.Empty;
        /// <summary>
        /// Length unit of Name.
        /// </summary>
        public string NameUnit
        {
            get { return m_strNameUnit; }
            set { m_strNameUnit = value; }
        }

        // point of alignment point
        private Eps_Point m_CgPnt = new Eps_Point();
        /// <summary>
        /// Coordinates of alignment station
        /// </summary>
        public Eps_Point CgPnt
        {
            get { return m_CgPnt; }
            set { m_CgPnt = value; }
        }

        /// <summary>
        /// This constructor initializes Alignment point stationing with specific values
        /// </summary>
        /// <param name="_nName">Name of point</param>
        /// <param name="_strCode">code of point</param>
        /// <param name="_strDesc">Description of point</param>
        /// <param name="_strNameUnit">Unit of Name</param>
        /// <param name="_CgPnt">point of Name</param>
        public CgPoint(int _nName, string _strCode, string _strDesc, string _strNameUnit, Eps_Point _CgPnt)
        {
            // The constructor stores each argument as given. Strings are not checked for null, and
            // the point is shared with the caller, not copied.
            m_nName = _nName;
            m_strCode = _strCode;
            m_strDesc = _strDesc;
            m_strNameUnit = _strNameUnit;
            m_CgPnt = _CgPnt;
        }
    }
}
