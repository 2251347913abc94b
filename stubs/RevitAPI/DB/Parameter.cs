// Stand-in for the host's API: a parameter of an element: its definition and its stored (or computed) value.
using System;

namespace Autodesk.Revit.DB
{
    public class Parameter
    {
        private object m_Value;
        internal Func<object> m_Getter;

        internal Parameter(Element element, Definition definition, StorageType storageType, object value, bool isReadOnly)
        {
            Element = element;
            Definition = definition;
            StorageType = storageType;
            IsReadOnly = isReadOnly;
            m_Value = value ?? DefaultValue(storageType);
            HasValue = value != null;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; internal set; }
        public bool HasValue { get; private set; }

        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => Definition is ExternalDefinition ext ? ext.GUID
                          : throw new Exceptions.InvalidOperationException("The parameter is not a shared parameter.");

        public ElementId Id => Definition is InternalDefinition d && d.BuiltInParameter != BuiltInParameter.INVALID
                                 ? new ElementId(d.BuiltInParameter) : new ElementId(Definition.m_Id);

        internal BuiltInParameter BuiltInId => Definition is InternalDefinition d ? d.BuiltInParameter : BuiltInParameter.INVALID;

        /// <summary>The value as stored (or as the model computes it).</summary>
        internal object Value => m_Getter != null ? m_Getter() : m_Value;

        public string AsString() => StorageType == StorageType.String ? (string)Value : null;
        public int AsInteger() => StorageType == StorageType.Integer ? Convert.ToInt32(Value) : 0;
        public double AsDouble() => StorageType == StorageType.Double ? Convert.ToDouble(Value) : 0.0;
        public ElementId AsElementId() => StorageType == StorageType.ElementId ? (ElementId)Value : ElementId.InvalidElementId;

        /// <summary>The value formatted in the document's display units.</summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    return UnitFormat.Format(Element.Document.GetUnits(), Definition.UnitType, AsDouble());
                case StorageType.Integer:
                    return Definition.ParameterType == ParameterType.YesNo ? (AsInteger() != 0 ? "Yes" : "No") : AsInteger().ToString();
                case StorageType.ElementId:
                    Element e = Element.Document.GetElement(AsElementId());
                    return e == null ? "" : e.Name;
                case StorageType.String:
                    return AsString();
            }
            return null;
        }

        public bool Set(string value) => SetValue(StorageType.String, value);
        public bool Set(int value) => SetValue(StorageType.Integer, value);
        public bool Set(double value) => SetValue(StorageType.Double, value);
        public bool Set(ElementId value) => SetValue(StorageType.ElementId, value);

        /// <summary>Stores a value of the parameter's storage type; false when the parameter is read-only or the type differs.</summary>
        private bool SetValue(StorageType type, object value)
        {
            // A read-only parameter just returns false here, whereas Revit's Parameter.Set throws
            // an InvalidOperationException for it.
            if (IsReadOnly || type != StorageType)
                return false;
            object old = m_Value;
            bool oldHas = HasValue;
            Element.Record(() => { m_Value = old; HasValue = oldHas; });
            m_Value = value;
            HasValue = true;
            return true;
        }

        /// <summary>Sets the value without the read-only check (the model's own updates), recorded.</summary>
        internal void SetInternal(object value)
        {
            object old = m_Value;
            bool oldHas = HasValue;
            Element.Record(() => { m_Value = old; HasValue = oldHas; });
            m_Value = value;
            HasValue = true;
        }

        internal static object DefaultValue(StorageType type)
        {
            switch (type)
            {
                case StorageType.String: return "";
                case StorageType.Integer: return 0;
                case StorageType.Double: return 0.0;
                case StorageType.ElementId: return ElementId.InvalidElementId;
            }
            return null;
        }

        internal static ParameterType ParameterTypeOf(StorageType storageType, UnitType unitType)
        {
            switch (unitType)
            {
                case UnitType.UT_Length: return ParameterType.Length;
                case UnitType.UT_Area: return ParameterType.Area;
                case UnitType.UT_Volume: return ParameterType.Volume;
                case UnitType.UT_Angle: return ParameterType.Angle;
                case UnitType.UT_Slope: return ParameterType.Slope;
            }
            switch (storageType)
            {
                case StorageType.String: return ParameterType.Text;
                case StorageType.Integer: return ParameterType.Integer;
                case StorageType.Double: return ParameterType.Number;
            }
            return ParameterType.Invalid;
        }
    }

    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId,
    }

    public enum ParameterType
    {
        Invalid,
        Text,
        Integer,
        Number,
        Length,
        Area,
        Volume,
        Angle,
        Slope,
        Currency,
        YesNo,
        Material,
        FamilyType,
    }
}
