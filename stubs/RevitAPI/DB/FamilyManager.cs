// Stand-in for the host's API: a family document's parameters, types and their values (FamilyManager, FamilyType, FamilyParameter).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A parameter of the family being edited: a type or an instance parameter, maybe shared, maybe by formula.</summary>
    public class FamilyParameter
    {
        private string m_Formula;

        internal FamilyParameter(Document document, Definition definition, bool isInstance)
        {
            m_Document = document;
            Definition = definition;
            IsInstance = isInstance;
            StorageType = Definition.StorageTypeOf(definition.ParameterType);
        }

        private readonly Document m_Document;

        public Definition Definition { get; }
        public bool IsInstance { get; internal set; }
        public StorageType StorageType { get; }
        public bool IsShared => Definition is ExternalDefinition;
        public Guid GUID => Definition is ExternalDefinition ext ? ext.GUID
                          : throw new Exceptions.InvalidOperationException("The parameter is not a shared parameter.");
        public ElementId Id => Definition is InternalDefinition d && d.BuiltInParameter != BuiltInParameter.INVALID
                                 ? new ElementId(d.BuiltInParameter) : new ElementId(Definition.m_Id);
        public bool IsReadOnly => false;

        /// <summary>The formula that gives the value, or null.</summary>
        public string Formula
        {
            get => m_Formula;
            internal set { string old = m_Formula; m_Document.Record(() => m_Formula = old); m_Formula = value; }
        }

        internal bool IsDeterminedByFormula => !string.IsNullOrEmpty(m_Formula);
        internal bool CanAssignFormula => true;

        /// <summary>The parameters of the family's elements bound to this one.</summary>
        internal ParameterSet AssociatedParameters
        {
            get
            {
                var set = new ParameterSet();
                foreach (Parameter p in m_Document.FamilyManager.m_Associations.Where(a => a.Value == this).Select(a => a.Key))
                    set.Insert(p);
                return set;
            }
        }
    }

    /// <summary>A type of the family being edited: a value for each parameter.</summary>
    public class FamilyType
    {
        internal readonly Dictionary<FamilyParameter, object> m_Values = new Dictionary<FamilyParameter, object>();

        internal FamilyType(string name) { Name = name; }

        public string Name { get; internal set; }

        public bool HasValue(FamilyParameter familyParameter) => m_Values.ContainsKey(familyParameter);

        private object Get(FamilyParameter p, StorageType type) =>
            p.StorageType == type && m_Values.TryGetValue(p, out object v) ? v : null;

        public double? AsDouble(FamilyParameter familyParameter) => (double?)Get(familyParameter, StorageType.Double);
        public int? AsInteger(FamilyParameter familyParameter) => (int?)Get(familyParameter, StorageType.Integer);
        public string AsString(FamilyParameter familyParameter) => (string)Get(familyParameter, StorageType.String);
        public ElementId AsElementId(FamilyParameter familyParameter) => (ElementId)Get(familyParameter, StorageType.ElementId);
    }

    /// <summary>The family document's parameters and types; values are set on the current type.</summary>
    public class FamilyManager
    {
        private readonly Document m_Document;
        internal readonly List<FamilyParameter> m_Parameters = new List<FamilyParameter>();
        internal readonly List<FamilyType> m_Types = new List<FamilyType>();
        internal readonly Dictionary<Parameter, FamilyParameter> m_Associations = new Dictionary<Parameter, FamilyParameter>();
        private FamilyType m_CurrentType;

        internal FamilyManager(Document document) { m_Document = document; }

        public FamilyParameterSet Parameters
        {
            get
            {
                var set = new FamilyParameterSet();
                foreach (FamilyParameter p in m_Parameters) set.Insert(p);
                return set;
            }
        }

        public IList<FamilyParameter> GetParameters() => m_Parameters.ToList();

        public FamilyTypeSet Types
        {
            get
            {
                var set = new FamilyTypeSet();
                foreach (FamilyType t in m_Types) set.Insert(t);
                return set;
            }
        }

        public FamilyType CurrentType
        {
            get => m_CurrentType;
            set
            {
                if (!m_Types.Contains(value))
                    throw new Exceptions.ArgumentException("The type is not a type of this family.");
                FamilyType old = m_CurrentType;
                m_Document.Record(() => m_CurrentType = old);
                m_CurrentType = value;
            }
        }

        public FamilyParameter get_Parameter(string name) => m_Parameters.FirstOrDefault(p => p.Definition.Name == name);
        public FamilyParameter get_Parameter(Definition definition) => m_Parameters.FirstOrDefault(p => p.Definition == definition);
        public FamilyParameter get_Parameter(Guid guid) => m_Parameters.FirstOrDefault(p => p.IsShared && p.GUID == guid);
        public FamilyParameter get_Parameter(BuiltInParameter id) =>
            m_Parameters.FirstOrDefault(p => p.Definition is InternalDefinition d && d.BuiltInParameter == id && id != BuiltInParameter.INVALID);

        /// <summary>A new type with the current type's values; it becomes the current type.</summary>
        public FamilyType NewType(string typeName)
        {
            if (m_Types.Any(t => t.Name == typeName))
                throw new Exceptions.ArgumentException("The type name \"" + typeName + "\" is already in use.");
            var type = new FamilyType(typeName);
            if (m_CurrentType != null)
                foreach (var kv in m_CurrentType.m_Values) type.m_Values[kv.Key] = kv.Value;
            FamilyType oldCurrent = m_CurrentType;
            m_Document.Record(() => { m_Types.Remove(type); m_CurrentType = oldCurrent; });
            m_Types.Add(type);
            m_CurrentType = type;
            return type;
        }

        internal void RenameCurrentType(string typeName)
        {
            FamilyType type = RequireCurrentType();
            if (m_Types.Any(t => t != type && t.Name == typeName))
                throw new Exceptions.ArgumentException("The type name \"" + typeName + "\" is already in use.");
            string old = type.Name;
            m_Document.Record(() => type.Name = old);
            type.Name = typeName;
        }

        /// <summary>Deletes the current type; the first type left becomes current.</summary>
        public void DeleteCurrentType()
        {
            FamilyType type = RequireCurrentType();
            int index = m_Types.IndexOf(type);
            m_Document.Record(() => { m_Types.Insert(index, type); m_CurrentType = type; });
            m_Types.Remove(type);
            m_CurrentType = m_Types.FirstOrDefault();
        }

        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            var definition = new InternalDefinition(parameterName, BuiltInParameter.INVALID, parameterType, Definition.UnitTypeOf(parameterType));
            definition.ParameterGroup = parameterGroup;
            return Add(new FamilyParameter(m_Document, definition, isInstance));
        }

        /// <summary>A parameter whose value is a type of a family of the given category.</summary>
        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, Category familyCategory, bool isInstance)
        {
            var definition = new InternalDefinition(parameterName, BuiltInParameter.INVALID, ParameterType.FamilyType, UnitType.UT_Undefined);
            definition.ParameterGroup = parameterGroup;
            return Add(new FamilyParameter(m_Document, definition, isInstance));
        }

        /// <summary>A shared parameter, from its definition in the shared parameter file.</summary>
        public FamilyParameter AddParameter(ExternalDefinition familyDefinition, BuiltInParameterGroup parameterGroup, bool isInstance)
        {
            if (get_Parameter(familyDefinition.GUID) != null)
                throw new Exceptions.InvalidOperationException("The shared parameter is already in the family.");
            familyDefinition.ParameterGroup = parameterGroup;
            return Add(new FamilyParameter(m_Document, familyDefinition, isInstance));
        }

        private FamilyParameter Add(FamilyParameter parameter)
        {
            if (get_Parameter(parameter.Definition.Name) != null)
                throw new Exceptions.ArgumentException("The parameter name \"" + parameter.Definition.Name + "\" is already in use.");
            m_Document.Record(() => m_Parameters.Remove(parameter));
            m_Parameters.Add(parameter);
            return parameter;
        }

        internal void RemoveParameter(FamilyParameter familyParameter)
        {
            int index = m_Parameters.IndexOf(familyParameter);
            var values = m_Types.Where(t => t.m_Values.ContainsKey(familyParameter)).ToDictionary(t => t, t => t.m_Values[familyParameter]);
            m_Document.Record(() =>
            {
                m_Parameters.Insert(index, familyParameter);
                foreach (var kv in values) kv.Key.m_Values[familyParameter] = kv.Value;
            });
            m_Parameters.Remove(familyParameter);
            foreach (FamilyType t in m_Types) t.m_Values.Remove(familyParameter);
        }

        public void Set(FamilyParameter familyParameter, double value) => SetValue(familyParameter, StorageType.Double, value);
        public void Set(FamilyParameter familyParameter, int value) => SetValue(familyParameter, StorageType.Integer, value);
        public void Set(FamilyParameter familyParameter, string value) => SetValue(familyParameter, StorageType.String, value);
        public void Set(FamilyParameter familyParameter, ElementId value) => SetValue(familyParameter, StorageType.ElementId, value);

        private void SetValue(FamilyParameter p, StorageType type, object value)
        {
            FamilyType current = RequireCurrentType();
            if (p.StorageType != type)
                throw new Exceptions.ArgumentException("The value's type does not match the parameter \"" + p.Definition.Name + "\".");
            if (p.IsDeterminedByFormula)
                throw new Exceptions.InvalidOperationException("The parameter \"" + p.Definition.Name + "\" is determined by a formula.");
            SetTypeValue(current, p, value);
            ApplyFormulas();
        }

        internal void SetTypeValue(FamilyType type, FamilyParameter p, object value)
        {
            bool had = type.m_Values.TryGetValue(p, out object old);
            m_Document.Record(() => { if (had) type.m_Values[p] = old; else type.m_Values.Remove(p); });
            type.m_Values[p] = value;
        }

        public void SetFormula(FamilyParameter familyParameter, string formula)
        {
            familyParameter.Formula = string.IsNullOrEmpty(formula) ? null : formula;
            ApplyFormulas();
        }

        /// <summary>Gives each number parameter with a formula, in every type, the formula's value.</summary>
        internal void ApplyFormulas()
        {
            List<string> names = m_Parameters.Select(p => p.Definition.Name).ToList();
            foreach (FamilyType type in m_Types)
                foreach (FamilyParameter p in m_Parameters.Where(q => q.IsDeterminedByFormula
                         && (q.StorageType == StorageType.Double || q.StorageType == StorageType.Integer)))
                {
                    double? value = Formula.Evaluate(p.Formula, names.Where(n => n != p.Definition.Name), name =>
                    {
                        FamilyParameter q = get_Parameter(name);
                        return type.m_Values.TryGetValue(q, out object v) && (v is double || v is int) ? Convert.ToDouble(v) : (double?)null;
                    });
                    if (value.HasValue)
                        SetTypeValue(type, p, p.StorageType == StorageType.Integer ? (object)(int)Math.Round(value.Value) : value.Value);
                }
        }

        /// <summary>Binds a parameter of an element in the family to a family parameter.</summary>
        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            bool had = m_Associations.TryGetValue(elementParameter, out FamilyParameter old);
            m_Document.Record(() => { if (had) m_Associations[elementParameter] = old; else m_Associations.Remove(elementParameter); });
            if (familyParameter == null) m_Associations.Remove(elementParameter);
            else m_Associations[elementParameter] = familyParameter;
        }

        public bool CanElementParameterBeAssociated(Parameter elementParameter) =>
            !elementParameter.IsReadOnly && elementParameter.Element.Document == m_Document;

        private FamilyType RequireCurrentType()
        {
            if (m_CurrentType == null)
                throw new Exceptions.InvalidOperationException("The family has no current type.");
            return m_CurrentType;
        }
    }
}
