/*
 * Pairs a search text with a PlantFieldsComparisionType, so a plant-field search can say both what
 * to look for and how to compare.
 */
namespace DraviLix
{
    public class SearchPlantParameter
    {
        private string m_strParameter;
        private PlantFieldsComparisionType m_ComparisionType;

        /// <summary>
        /// Both values are stored as given, with no checks, and both can be changed later through
        /// the properties.
        /// </summary>
        public SearchPlantParameter(PlantFieldsComparisionType _ComparisionType, string _strParameter)
        {
            m_strParameter = _strParameter;
            m_ComparisionType = _ComparisionType;
        }

        #region Properties

        public string Parameter
        {
            get
            {
                return m_strParameter;
            }
            set
            {
                m_strParameter = value;
            }
        }

        public PlantFieldsComparisionType ComparisionType
        {
            get
            {
                return m_ComparisionType;
            }
            set
            {
                m_ComparisionType = value;
            }
        }

        #endregion Properties
    }
}
