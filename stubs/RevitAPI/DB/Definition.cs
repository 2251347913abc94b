// Stand-in for the host's API: parameter definitions: built-in/family (InternalDefinition) and shared (ExternalDefinition).
using System;

namespace Autodesk.Revit.DB
{
    public abstract class Definition
    {
        private static int s_NextId = 900000;
        internal readonly int m_Id = s_NextId++;

        internal Definition(string name, ParameterType parameterType, UnitType unitType)
        {
            Name = name;
            ParameterType = parameterType;
            UnitType = unitType;
            ParameterGroup = BuiltInParameterGroup.INVALID;
        }

        public string Name { get; internal set; }
        public ParameterType ParameterType { get; }
        public UnitType UnitType { get; }
        /// <summary>
        /// ParameterGroup is internal here, while Revit's Definition exposes it as a public
        /// property.
        /// </summary>
        internal BuiltInParameterGroup ParameterGroup { get; set; }

        /// <summary>The unit type that goes with a parameter type.</summary>
        internal static UnitType UnitTypeOf(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.Length: return UnitType.UT_Length;
                case ParameterType.Area: return UnitType.UT_Area;
                case ParameterType.Volume: return UnitType.UT_Volume;
                case ParameterType.Angle: return UnitType.UT_Angle;
                case ParameterType.Slope: return UnitType.UT_Slope;
                case ParameterType.Number: return UnitType.UT_Number;
            }
            return UnitType.UT_Undefined;
        }

        /// <summary>The storage type that goes with a parameter type.</summary>
        internal static StorageType StorageTypeOf(ParameterType type)
        {
            switch (type)
            {
                case ParameterType.Text: return StorageType.String;
                case ParameterType.Integer:
                case ParameterType.YesNo: return StorageType.Integer;
                case ParameterType.Material:
                case ParameterType.FamilyType: return StorageType.ElementId;
                case ParameterType.Invalid: return StorageType.None;
            }
            return StorageType.Double;
        }
    }

    /// <summary>A definition held by the document: a built-in parameter's or a family parameter's.</summary>
    public class InternalDefinition : Definition
    {
        internal InternalDefinition(string name, BuiltInParameter id, ParameterType parameterType, UnitType unitType)
            : base(name, parameterType, unitType)
        {
            BuiltInParameter = id;
        }

        public BuiltInParameter BuiltInParameter { get; }
    }

    /// <summary>A shared parameter's definition, from a shared parameter file.</summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, Guid guid, ParameterType parameterType, DefinitionGroup ownerGroup)
            : base(name, parameterType, UnitTypeOf(parameterType))
        {
            GUID = guid;
            OwnerGroup = ownerGroup;
            Visible = true;
            Description = "";
        }

        public Guid GUID { get; }
        /// <summary>
        /// OwnerGroup is internal here, though Revit's ExternalDefinition offers it as a public
        /// property.
        /// </summary>
        internal DefinitionGroup OwnerGroup { get; }
        public bool Visible { get; internal set; }
        public string Description { get; internal set; }
    }
}
