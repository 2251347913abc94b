/*
 * Holds one family parameter's display name, name, storage type and value, keeping a string form
 * alongside a typed double, integer or ElementId form. Setting the string (constructor or Value)
 * parses it into the typed field chosen by StorageType, and setting a typed value writes its
 * string form back, so both forms agree. InternalValueSet records whether a value was supplied
 * here rather than left for FamilyTypeContainer to read from the family type. StorageType must
 * already be correct when a string is assigned, because parsing picks its case from it.
 */
using System;
using System.Text;
using Autodesk.Revit.DB;
using static DraviLix.EPShared;

namespace DraviLix
{
    public class FamilyParameterWrapper
    {
        private String m_displayName;
        private String m_strParameterName;
        private String m_strParameterValue;
        private double m_dParameterValue;
        private int m_nParameterValue;
        private ElementId m_IdParameterValue;
        private StorageType m_StorageType;
        private FamilyParameter m_FamilyParameter;
        /// <summary>
        /// True after the string constructor or any value setter has run; false from the
        /// FamilyParameter constructors until a value is assigned.
        /// </summary>
        private bool m_bInternalValuesSet;

        /// <summary>
        /// Construct a new family parameter wrapper object 
        /// </summary>
        /// <param name="_strParameterDisplayName">The display name of the parameter</param>
        /// <param name="_strParameterName">The parameter name</param>
        /// <param name="_strParameterValue">The parameter value as string</param>
        /// <param name="_StorageType">The storage type of the parameter value</param>
        public FamilyParameterWrapper(String _strParameterDisplayName, String _strParameterName, String _strParameterValue, StorageType _StorageType)
        {
            m_displayName = _strParameterDisplayName;
            m_strParameterName = _strParameterName;
            m_strParameterValue = _strParameterValue;
            m_StorageType = _StorageType;

            // Set even when the given value is null or empty, so InternalValueSet reports true for
            // such a wrapper too.
            m_bInternalValuesSet = true;

            // Typed fields keep their defaults (0.0, 0, null id) when the string is null or empty
            // or fails to parse; String storage has no case because the string itself is the
            // value.
            if (m_strParameterValue != null && m_strParameterValue != String.Empty)
            {
                switch (m_StorageType)
                {
                    case StorageType.Double:
                        double dNumber = 0.0;
                        if (RevitGeometry.StrE_GetValidRealNumber(m_strParameterValue, ref dNumber))
                        {
                            m_dParameterValue = dNumber;
                        }
                        break;
                    case StorageType.Integer:
                        int nNumber = 0;
                        // Case-insensitive comparison with the localized yes and no strings lets a
                        // yes/no parameter be given as text: the yes string gives 1, the no string
                        // gives 0, otherwise a whole number such as "3" gives 3.
                        if (String.Compare(_strParameterValue, LocalRM.GetString("YesString"), true) == 0)
                        {
                            m_nParameterValue = 1;
                        }
                        else if (String.Compare(_strParameterValue, LocalRM.GetString("NoString"), true) == 0)
                        {
                            m_nParameterValue = 0;
                        }
                        else if (RevitGeometry.StrE_GetValidWholeNumber(m_strParameterValue, ref nNumber))
                        {
                            m_nParameterValue = nNumber;
                        }                        
                        break;
                    case StorageType.ElementId:
                        if ( m_strParameterValue != null && m_strParameterValue != String.Empty )
                        {
                            int nElementIdNumber = 0;
                            if ( RevitGeometry.StrE_GetValidWholeNumber(m_strParameterValue, ref nElementIdNumber) )
                            {
                                // The parsed whole number becomes the element id's integer value
                                // directly.
                                m_IdParameterValue = new ElementId(nElementIdNumber);
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Initialize the FamilyParameterWrapper object
        /// </summary>
        /// <param name="_strParameterDisplayName">The parameter name to display</param>
        /// <param name="_FamilyParameter">The FamilyParameter object</param>
        /// <param name="_strParameterValue">The parameter's value as a string. Can be an empty string</param>
        public FamilyParameterWrapper(String _strParameterDisplayName, FamilyParameter _FamilyParameter, String _strParameterValue)
        {
            m_displayName = _strParameterDisplayName;
            m_strParameterValue = _strParameterValue;
            m_FamilyParameter = _FamilyParameter;
            // Name and storage type are copied only when both the parameter and its definition
            // exist; otherwise they remain null and the default storage type.
            if (_FamilyParameter != null && _FamilyParameter.Definition != null)
            {
                m_strParameterName = _FamilyParameter.Definition.Name;
                m_StorageType = _FamilyParameter.StorageType;
            }

            // False so that FamilyTypeContainer reads the value from the family type instead of
            // trusting the given string, which is not parsed here.
            m_bInternalValuesSet = false;
        }

        /// <summary>
        /// Initialize the FamilyParameterWrapper object with an empty value, which the container
        /// then reads from the family type.
        /// </summary>
        /// <param name="_strParameterDisplayName">The parameter name to display</param>
        /// <param name="_FamilyParameter">The FamilyParameter object</param>
        public FamilyParameterWrapper(String _strParameterDisplayName, FamilyParameter _FamilyParameter)
            : this(_strParameterDisplayName, _FamilyParameter, string.Empty)
        {
        }

        public String DisplayName
        {
            get { return m_displayName; }
            set { m_displayName = value; }
        }

        public String ParameterName
        {
            get { return m_strParameterName; }
            set { m_strParameterName = value; }
        }

        public String Value
        {
            get { return m_strParameterValue; }
            set
            {
                // Parses with the current StorageType, so assigning StorageType after Value leaves
                // the typed field out of step with the string.
                m_strParameterValue = value;
                m_bInternalValuesSet = true;

                // A null or empty string leaves the previous typed value in place rather than
                // clearing it, though InternalValueSet still becomes true.
                if (m_strParameterValue != null && m_strParameterValue != String.Empty)
                {
                    switch (m_StorageType)
                    {
                        case StorageType.Double:
                            double dNumber = 0.0;
                            if (RevitGeometry.StrE_GetValidRealNumber(m_strParameterValue, ref dNumber))
                            {
                                m_dParameterValue = dNumber;
                            }
                            break;
                        case StorageType.Integer:
                            int nNumber = 0;
                            if (String.Compare(m_strParameterValue, LocalRM.GetString("YesString"), true) == 0)
                            {
                                m_nParameterValue = 1;
                            }
                            else if (String.Compare(m_strParameterValue, LocalRM.GetString("NoString"), true) == 0)
                            {
                                m_nParameterValue = 0;
                            }
                            else if (RevitGeometry.StrE_GetValidWholeNumber(m_strParameterValue, ref nNumber))
                            {
                                m_nParameterValue = nNumber;
                            }
                            break;
                        case StorageType.ElementId:
                            if (m_strParameterValue != null && m_strParameterValue != String.Empty)
                            {
                                int nElementIdNumber = 0;
                                if (RevitGeometry.StrE_GetValidWholeNumber(m_strParameterValue, ref nElementIdNumber))
                                {
                                    m_IdParameterValue = new ElementId(nElementIdNumber);
                                }
                            }
                            break;
                    }
                }
            }
        }

        public double DoubleValue
        {
            get { return m_dParameterValue; }
            set
            {
                m_dParameterValue = value;
                // The string form is rebuilt from the number so that Value and DoubleValue agree
                // after this setter.
                m_strParameterValue = ValueConversion.ToString(m_dParameterValue);
                m_bInternalValuesSet = true;
            }
        }

        public int IntegerValue
        {
            get { return m_nParameterValue; }
            set
            {
                m_nParameterValue = value;
                // Keeps Value in step with the integer, e.g. 1 gives the string "1" rather than
                // the localized yes string.
                m_strParameterValue = Convert.ToString(m_nParameterValue);
                m_bInternalValuesSet = true;
            }
        }

        public ElementId ElementIdValue
        {
            get { return m_IdParameterValue; }
            set
            {
                m_IdParameterValue = value;
                // The assigned id must not be null, since its IntegerValue is read to build the
                // string form.
                m_strParameterValue = Convert.ToString(m_IdParameterValue.IntegerValue);
                m_bInternalValuesSet = true;
            }
        }

        public StorageType StorageType
        {
            get { return m_StorageType; }
            // Changing the storage type alone does not reparse the current string into the typed
            // fields.
            set { m_StorageType = value; }
        }

        public FamilyParameter FamilyParameter
        {
            get { return m_FamilyParameter; }
            set
            {
                m_FamilyParameter = value;
                // Refreshes ParameterName and StorageType from the new parameter's definition but
                // leaves the value fields and InternalValueSet as they are; a null parameter keeps
                // the old name and type.
                if (m_FamilyParameter != null && m_FamilyParameter.Definition != null)
                {
                    m_strParameterName = m_FamilyParameter.Definition.Name;
                    m_StorageType = m_FamilyParameter.StorageType;
                }
            }
        }

        /// <summary>
        /// Read-only; after construction it only ever changes from false to true, since no member
        /// resets it.
        /// </summary>
        public bool InternalValueSet
        {
            get { return m_bInternalValuesSet; }
        }
    }
}
