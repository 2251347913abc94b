/*
 * Small data holders used while editing parameters. One holds a family parameter's display name,
 * internal name, type and optional built-in ID. Another holds a FamilyType together with its name.
 * ParameterColumn entries pair a PlantField with a column order and are sorted by
 * ParameterColumnComparer. All setters store values without checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// A container for a FamilyParameter.
    /// </summary>
    public class FamilyParameterTypeWrapper
    {
        string m_parameterDisplayName;
        string m_parameterName;
        ParameterType m_parameterType;
        BuiltInParameter m_builtInParameter;

        public FamilyParameterTypeWrapper(string parameterDisplayName, string parameterName, ParameterType parameterType)
        {
            m_parameterDisplayName = parameterDisplayName;
            m_parameterName = parameterName;
            m_parameterType = parameterType;
            // INVALID marks a parameter that has no built-in counterpart.
            m_builtInParameter = BuiltInParameter.INVALID;
        }

        public FamilyParameterTypeWrapper(string parameterDisplayName, string parameterName, ParameterType parameterType, BuiltInParameter builtInParameter)
        {
            m_parameterDisplayName = parameterDisplayName;
            m_parameterName = parameterName;
            m_parameterType = parameterType;
            m_builtInParameter = builtInParameter;
        }

        public string ParameterDisplayName
        {
            set { m_parameterDisplayName = value; }
            get { return m_parameterDisplayName; }
        }

        public string ParameterName
        {
            set { m_parameterName = value; }
            get { return m_parameterName; }
        }

        public ParameterType ParameterType
        {
            set { m_parameterType = value; }
            get { return m_parameterType; }
        }

        public BuiltInParameter BuiltInParameter
        {
            set { m_builtInParameter = value; }
            get { return m_builtInParameter; }
        }
    }

    public class FamilyTypeWrapper
    {
        private string m_strFamilyTypeName;
        private FamilyType m_FamilyType;

        /// <summary>
        /// _FamilyType must not be null, because its Name is read here.
        /// </summary>
        public FamilyTypeWrapper(FamilyType _FamilyType)
        {
            m_FamilyType = _FamilyType;
            m_strFamilyTypeName = m_FamilyType.Name;
        }

        /// <summary>
        /// Wrapper built from a name alone; FamilyType stays null.
        /// </summary>
        public FamilyTypeWrapper(string _strFamilyTypeName)
        {
            m_strFamilyTypeName = _strFamilyTypeName;
        }

        #region properties
        public string FamilyTypeName
        {
            get { return m_strFamilyTypeName; }
            set { m_strFamilyTypeName = value; }
        }

        public Autodesk.Revit.DB.FamilyType FamilyType
        {
            get { return m_FamilyType; }
            set
            {
                // Setting FamilyType also renames the wrapper. Assigning null throws when Name is
                // read.
                m_FamilyType = value;
                m_strFamilyTypeName = m_FamilyType.Name;
            }
        }
        #endregion

    }

    internal class ParameterColumnComparer : IComparer<ParameterColumn>
    {
        /// <summary>
        /// Initialized to true, which makes Compare sort by Order.
        /// </summary>
        bool m_bSortByOrder = true;

        /// <summary>
        /// Sorts ascending by Order and puts null entries last. Orders 3 and 1 compare as positive,
        /// so 1 comes first. A null against any column returns 1, and two nulls return 0.
        /// </summary>
        int IComparer<ParameterColumn>.Compare(ParameterColumn first, ParameterColumn second)
        {
            int nResult = 0;

            if (m_bSortByOrder)
            {
                if (first != null)
                {
                    nResult = (second != null) ? first.Order.CompareTo(second.Order) : -1;
                }
                else if (second != null)
                {
                    nResult = 1;
                }
            }

            return nResult;
        }
    }

    public class ParameterColumn
    {
        private PlantField m_PlantField;
        /// <summary>
        /// Column position used by ParameterColumnComparer. Columns with equal values compare as
        /// equal.
        /// </summary>
        private int m_nOrder;

        public ParameterColumn(PlantField _PlantField, int _nOrder)
        {
            m_PlantField = _PlantField;
            m_nOrder = _nOrder;
        }

        #region Properties
        public PlantField PlantField
        {
            get { return m_PlantField; }
            set { m_PlantField = value; }
        }

        public int Order
        {
            get { return m_nOrder; }
            set { m_nOrder = value; }
        }
        #endregion
    }
}
