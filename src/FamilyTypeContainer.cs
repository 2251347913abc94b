using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// Reads the values of one family type into a list of parameter wrappers. Each wrapper is
    /// addressed by its index in that list, and every getter uses the same index.
    /// </summary>
    public class FamilyTypeContainer
    {
        #region private Member
        // The family type wrapper object
        private FamilyTypeWrapper m_FamilyTypeWrapper;

        // A list of family parameter wrapper assigned and read from the FamilyTypeWrapper
        // They were assigned, if the list is not empty,
        // otherwise they wre read
        // When writing the family type, this action will only come to an effect,
        // if the list is not empty
        // When reading the family type, inside of it will be all the family parameter
        // which the type contains
        private List<FamilyParameterWrapper> m_FamilyParameterList;

        // The status of the family type wrapper
        FamilyParameterWrapperStatus m_Status;

        #endregion

        #region c'tors
        /// <summary>
        /// Initialize the object with the wrappers
        /// If a family type wrapper is given, the values of the family type are read
        /// into the family parameter wrappers of _FamilyParameterList
        /// </summary>
        /// <param name="_FamilyTypeWrapper">The FamilyTypeWrapper object instance</param>
        /// <param name="_FamilyParameterList">A list of FamilyParameter objects, which contains
        /// all the necessary values to write or read</param>
        public FamilyTypeContainer(FamilyTypeWrapper _FamilyTypeWrapper, List<FamilyParameterWrapper> _FamilyParameterList)
        {
            m_Status = FamilyParameterWrapperStatus.Included;
            m_FamilyTypeWrapper = _FamilyTypeWrapper;
            // The list itself is kept, so values read below are written into the caller's wrapper
            // objects.
            m_FamilyParameterList = _FamilyParameterList;

            // With a type wrapper, the list must not be null, since its Count is read. Without
            // one, nothing is read and the wrappers keep their own values.
            if (m_FamilyTypeWrapper != null)
            {
                FamilyParameterWrapper wrapper = null;
                double dValue = 0.0;
                int nValue = 0;
                string strValue = string.Empty;
                ElementId Value = null;
                for (int nParameterIndex = 0; nParameterIndex < m_FamilyParameterList.Count; nParameterIndex++)
                {
                    wrapper = m_FamilyParameterList[nParameterIndex];

                    if (wrapper != null && wrapper.FamilyParameter != null)
                    {
                        // Parameters driven by a formula are skipped, so their wrappers keep the
                        // value they were built with.
                        if (wrapper.FamilyParameter.Formula == null || wrapper.FamilyParameter.Formula == string.Empty)
                        {
                            // HasValue is checked first, so a parameter without a value in the
                            // type leaves the wrapper untouched instead of overwriting it with a
                            // default.
                            if (HasValue(nParameterIndex))
                            {
                                // Any storage type other than the four below, such as
                                // StorageType.None, reads nothing.
                                switch (wrapper.StorageType)
                                {
                                    case StorageType.Double:
                                        // The getter already stores the value as text, which marks
                                        // the entry as set internally. Assigning the typed value
                                        // again only keeps text and number in step. Afterwards,
                                        // calls for this index return the stored value instead of
                                        // reading the family type again.
                                        if (GetDoubleValue(nParameterIndex, ref dValue))
                                        {
                                            wrapper.DoubleValue = dValue;
                                        }
                                        break;
                                    case StorageType.Integer:
                                        if (GetIntegerValue(nParameterIndex, ref nValue))
                                        {
                                            wrapper.IntegerValue = nValue;
                                        }
                                        break;
                                    case StorageType.String:
                                        if (GetStringValue(nParameterIndex, ref strValue))
                                        {
                                            wrapper.Value = strValue;
                                        }
                                        break;
                                    case StorageType.ElementId:
                                        if (GetElementIdValue(nParameterIndex, ref Value))
                                        {
                                            wrapper.ElementIdValue = Value;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initialize the object without any wrappers
        /// </summary>
        public FamilyTypeContainer()
        {
            // The list and the type wrapper stay null. Both must be assigned before any getter is
            // called, since every getter reads the list's Count.
            m_Status = FamilyParameterWrapperStatus.Included;
        }

        #endregion

        #region public methods
        /// <summary>
        /// Determines if a FamilyParameter exists in the current FamilyType
        /// </summary>
        /// <param name="_nParameterIndex">Index of the family parameter inside the list of family parameters</param>
        /// <returns>true, if the value could be found, otherwise false</returns>
        public bool HasValue(int _nParameterIndex)
        {
            // An index outside the list returns false. An entry not yet set internally, with a
            // parameter, is looked up in the family type, which needs a non-null type wrapper.
            // Otherwise the entry counts as having a value only when its text is neither null nor
            // empty.
            if (_nParameterIndex >= 0 && _nParameterIndex < m_FamilyParameterList.Count)
            {
                // If the parameter was not set internally by writing and the family type and the parameter were set, we read the parameter values from the family
                if (!m_FamilyParameterList[_nParameterIndex].InternalValueSet && m_FamilyTypeWrapper.FamilyType != null && m_FamilyParameterList[_nParameterIndex].FamilyParameter != null)
                {
                     return m_FamilyTypeWrapper.FamilyType.HasValue(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                }
                else if (m_FamilyParameterList[_nParameterIndex].Value != null && m_FamilyParameterList[_nParameterIndex].Value != String.Empty)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a certain double value of the family type
        /// </summary>
        /// <param name="_nParameterIndex">Index of the family parameter inside the list of family parameters</param>
        /// <param name="_dValue">Receives the found value</param>
        /// <returns>true, if the value could be found, otherwise false</returns>
        public bool GetDoubleValue(int _nParameterIndex, ref double _dValue)
        {
            if (_nParameterIndex >= 0 && _nParameterIndex < m_FamilyParameterList.Count)
            {
                // If the parameter was not set internally by writing and the family type and the parameter were set, we read the parameter values from the family
                if (!m_FamilyParameterList[_nParameterIndex].InternalValueSet && m_FamilyTypeWrapper.FamilyType != null && m_FamilyParameterList[_nParameterIndex].FamilyParameter != null)
                {
                    // FamilyType.AsDouble returns a nullable double. Boxing a missing value gives
                    // null, which fails the type test, so the method returns false.
                    object obj = m_FamilyTypeWrapper.FamilyType.AsDouble(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                    if (obj is double)
                    {
                        _dValue = (double)m_FamilyTypeWrapper.FamilyType.AsDouble(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                        // Writing Value marks the entry as set internally and parses the text
                        // again, so later calls take the other branch and return the stored
                        // number.
                        m_FamilyParameterList[_nParameterIndex].Value = ValueConversion.ToString(_dValue);
                        return true;
                    }
                }
                else if (m_FamilyParameterList[_nParameterIndex].Value != null && m_FamilyParameterList[_nParameterIndex].Value != String.Empty)
                {
                    // Returns the number parsed when the text was set. If that text did not parse,
                    // this is the last number stored, starting at 0.
                    _dValue = m_FamilyParameterList[_nParameterIndex].DoubleValue;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a certain integer value of the family type
        /// </summary>
        /// <param name="_nParameterIndex">Index of the family parameter inside the list of family parameters</param>
        /// <param name="_nValue">Receives the found value</param>
        /// <returns>true, if the value could be found, otherwise false</returns>
        public bool GetIntegerValue(int _nParameterIndex, ref int _nValue)
        {
            if (_nParameterIndex >= 0 && _nParameterIndex < m_FamilyParameterList.Count)
            {
                // If the parameter was not set internally by writing and the family type and the parameter were set, we read the parameter values from the family
                if (!m_FamilyParameterList[_nParameterIndex].InternalValueSet && m_FamilyTypeWrapper.FamilyType != null && m_FamilyParameterList[_nParameterIndex].FamilyParameter != null)
                {
                    // The same nullable test as for doubles: a missing value returns false.
                    object obj = m_FamilyTypeWrapper.FamilyType.AsInteger(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                    if (obj is int)
                    {
                        _nValue = (int)m_FamilyTypeWrapper.FamilyType.AsInteger(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                        m_FamilyParameterList[_nParameterIndex].Value = Convert.ToString(_nValue);
                        return true;
                    }
                }
                else if (m_FamilyParameterList[_nParameterIndex].Value != null && m_FamilyParameterList[_nParameterIndex].Value != String.Empty)
                {
                    // Stored text equal to the localized yes or no string, ignoring case, gives 1
                    // or 0. Any other text falls back to the number parsed when it was set.
                    if (String.Compare(m_FamilyParameterList[_nParameterIndex].Value, EPShared.LocalRM.GetString("YesString"), true) == 0)
                    {
                        _nValue = 1;
                    }
                    else if (String.Compare(m_FamilyParameterList[_nParameterIndex].Value, EPShared.LocalRM.GetString("NoString"), true) == 0)
                    {
                        _nValue = 0;
                    }
                    else
                    {
                        _nValue = m_FamilyParameterList[_nParameterIndex].IntegerValue;
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a certain String value of the family type
        /// </summary>
        /// <param name="_nParameterIndex">Index of the family parameter inside the list of family parameters</param>
        /// <param name="_strValue">Receives the found value</param>
        /// <returns>true, if the value could be found, otherwise false</returns>
        public bool GetStringValue(int _nParameterIndex, ref string _strValue)
        {
            if (_nParameterIndex >= 0 && _nParameterIndex < m_FamilyParameterList.Count)
            {
                // If the parameter was not set internally by writing and the family type and the parameter were set, we read the parameter values from the family
                if (!m_FamilyParameterList[_nParameterIndex].InternalValueSet && m_FamilyTypeWrapper.FamilyType != null && m_FamilyParameterList[_nParameterIndex].FamilyParameter != null)
                {
                    // A null string from the family type returns false and leaves the entry
                    // unchanged.
                    object obj = m_FamilyTypeWrapper.FamilyType.AsString(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                    if (obj != null && obj is string)
                    {
                        _strValue = m_FamilyTypeWrapper.FamilyType.AsString(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                        m_FamilyParameterList[_nParameterIndex].Value = _strValue;
                        return true;
                    }
                }
                else if (m_FamilyParameterList[_nParameterIndex].Value != null)
                {
                    _strValue = m_FamilyParameterList[_nParameterIndex].Value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a certain ElementId value of the family type
        /// </summary>
        /// <param name="_nParameterIndex">Index of the family parameter inside the list of family parameters</param>
        /// <param name="_Value">Receives the found value</param>
        /// <returns>true, if the value could be found, otherwise false</returns>
        public bool GetElementIdValue(int _nParameterIndex, ref ElementId _Value)
        {
            if (_nParameterIndex >= 0 && _nParameterIndex < m_FamilyParameterList.Count)
            {
                // If the parameter was not set internally by writing and the family type and the parameter were set, we read the parameter values from the family
                if (!m_FamilyParameterList[_nParameterIndex].InternalValueSet && m_FamilyTypeWrapper.FamilyType != null && m_FamilyParameterList[_nParameterIndex].FamilyParameter != null)
                {
                    _Value = m_FamilyTypeWrapper.FamilyType.AsElementId(m_FamilyParameterList[_nParameterIndex].FamilyParameter);
                    // The id is kept as the text of its integer value, so the Value setter parses
                    // it back into an ElementId.
                    m_FamilyParameterList[_nParameterIndex].Value = Convert.ToString(_Value.IntegerValue);
                    return true;
                }
                else if (m_FamilyParameterList[_nParameterIndex].Value != null && m_FamilyParameterList[_nParameterIndex].Value != String.Empty)
                {
                    _Value = m_FamilyParameterList[_nParameterIndex].ElementIdValue;
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region public properties
        /// <summary>
        /// The FamilyTypeWrapper object in se
        /// </summary>
        public FamilyTypeWrapper FamilyTypeWrapper
        {
            get { return m_FamilyTypeWrapper; }
            // Assigning a type wrapper does not read its values; only the constructor does.
            set { m_FamilyTypeWrapper = value; }
        }

        /// <summary>
        /// A list of family parameter wrapper assigned and read from the FamilyTypeWrapper
        /// They were assigned, if the list is not empty,
        /// otherwise they wre read
        /// When writing the family type, this action will only come to an effect,
        /// if the list is not empty
        /// When reading the family type, inside of it will be all the family parameter
        /// which the type contains
        /// </summary>
        public List<FamilyParameterWrapper> FamilyParameterList
        {
            get { return m_FamilyParameterList; }
            // Assigning a list reads nothing either.
            set { m_FamilyParameterList = value; }
        }

        /// <summary>
        /// The status of the family type wrapper
        /// </summary>
        public FamilyParameterWrapperStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        #endregion
    }
}
