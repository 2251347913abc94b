// Stand-in for the host's API: element types: ElementType, Family, FamilySymbol.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A type that instances share (a family's type, a text type, a view type, ...).</summary>
    public class ElementType : Element
    {
        internal ElementType(Document document, string name) : base(document)
        {
            Name = name;
        }

        public string FamilyName => this is FamilySymbol s && s.Family != null ? s.Family.Name : "";

        /// <summary>The elements of this type are deleted with it.</summary>
        internal override IEnumerable<ElementId> GetDependentIds() =>
            Document.Elements.Where(e => e.GetTypeId() == Id).Select(e => e.Id).ToList();
    }

    /// <summary>A loaded family: its category, its parameters and its types (FamilySymbols).</summary>
    public class Family : Element
    {
        /// <summary>The family's parameters (FamilyParameter definitions) as loaded from its document.</summary>
        internal List<FamilyParameter> m_FamilyParameters = new List<FamilyParameter>();
        /// <summary>The family file's content (for EditFamily), the file it was loaded from, its instances' geometry.</summary>
        internal System.Xml.Linq.XElement m_Xml;
        internal string m_SourcePath;
        internal GeometryElement m_Geometry = new GeometryElement(new GeometryObject[0]);

        /// <summary>Takes the definition of the family from a family document (recorded: a reload is undone too).</summary>
        internal void SetDefinition(System.Xml.Linq.XElement xml, string sourcePath, List<FamilyParameter> parameters, GeometryElement geometry)
        {
            var old = (m_Xml, m_SourcePath, m_FamilyParameters, m_Geometry);
            Record(() => (m_Xml, m_SourcePath, m_FamilyParameters, m_Geometry) = old);
            (m_Xml, m_SourcePath, m_FamilyParameters, m_Geometry) = (xml, sourcePath, parameters, geometry);
        }

        internal Family(Document document, string name, Category category) : base(document)
        {
            Name = name;
            FamilyCategory = category;
            Category = category;
        }

        public Category FamilyCategory { get; set; }

        public ISet<ElementId> GetFamilySymbolIds() =>
            new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id));

        internal override IEnumerable<ElementId> GetDependentIds() => GetFamilySymbolIds();
    }

    /// <summary>A type of a loaded family: holds the type parameters' values.</summary>
    public class FamilySymbol : ElementType
    {
        internal FamilySymbol(Document document, Family family, string name) : base(document, name)
        {
            Family = family;
            Category = family?.FamilyCategory;
            AddComputedParameter(BuiltInParameter.ALL_MODEL_TYPE_NAME, "Type Name", StorageType.String, () => Name);
        }

        public Family Family { get; }

        /// <summary>The values this type gives its instances' instance parameters, by parameter name.</summary>
        internal Dictionary<string, object> m_InstanceValues = new Dictionary<string, object>();

        /// <summary>Takes a family type's values: type parameters become this symbol's parameters (their values
        /// replaced when overwrite), instance parameters' values are kept for new instances.</summary>
        internal void SetValues(Dictionary<string, object> values, bool overwrite)
        {
            var instanceValues = new Dictionary<string, object>();
            foreach (FamilyParameter fp in Family.m_FamilyParameters)
            {
                values.TryGetValue(fp.Definition.Name, out object value);
                if (fp.IsInstance)
                {
                    if (value != null) instanceValues[fp.Definition.Name] = value;
                    continue;
                }
                Parameter p = m_Parameters.FirstOrDefault(q => q.Definition.Name == fp.Definition.Name);
                if (p == null)
                {
                    p = AddParameter(fp.Definition, fp.StorageType, value);
                    Record(() => m_Parameters.Remove(p));
                }
                else if (overwrite && value != null)
                    p.SetInternal(value);
            }
            Dictionary<string, object> old = m_InstanceValues;
            Record(() => m_InstanceValues = old);
            m_InstanceValues = instanceValues;
        }

        private bool m_IsActive;

        /// <summary>A type is made active (Activate, in a transaction) before its first instance; then it stays active.</summary>
        public bool IsActive => m_IsActive;

        public void Activate()
        {
            if (m_IsActive) return;
            Record(() => m_IsActive = false);
            m_IsActive = true;
        }
    }
}
