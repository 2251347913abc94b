// Stand-in for the host's API: a placed instance of a family type, at a point (with rotation) or along a curve.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FamilyInstance : Element
    {
        private FamilySymbol m_Symbol;

        internal FamilyInstance(Document document, FamilySymbol symbol, Location location, Element host, Level level) : base(document)
        {
            m_Symbol = symbol;
            Host = host;
            m_LevelId = level?.Id ?? ElementId.InvalidElementId;
            Category = symbol.Family.FamilyCategory;
            SetLocation(location);
            // the family's instance parameters, valued from the type
            foreach (FamilyParameter fp in symbol.Family.m_FamilyParameters.Where(p => p.IsInstance))
            {
                symbol.m_InstanceValues.TryGetValue(fp.Definition.Name, out object value);
                AddParameter(fp.Definition, fp.StorageType, value);
            }
            AddParameter(BuiltInParameter.ALL_MODEL_MARK, "Mark", StorageType.String, "");
            AddParameter(BuiltInParameter.PHASE_CREATED, "Phase Created", StorageType.ElementId, document.NewElementPhaseId());
            AddParameter(BuiltInParameter.PHASE_DEMOLISHED, "Phase Demolished", StorageType.ElementId, ElementId.InvalidElementId);
        }

        /// <summary>Its type's geometry, placed at its location (turned by its rotation).</summary>
        internal override GeometryElement BuildGeometry(Options options)
        {
            Transform t = Transform.Identity;
            if (Location is LocationPoint lp)
                t = Transform.CreateTranslation(lp.Point).Multiply(Transform.CreateRotation(XYZ.BasisZ, lp.Rotation));
            return new GeometryElement(new GeometryObject[] { new GeometryInstance(m_Symbol.Family.m_Geometry, t) });
        }

        private readonly ElementId m_LevelId;
        public override ElementId LevelId => m_LevelId;

        public override string Name
        {
            get => m_Symbol.Name;
            set => throw new Exceptions.InvalidOperationException("An instance takes its name from its type.");
        }

        public FamilySymbol Symbol
        {
            get => m_Symbol;
            set => ChangeTypeId(value.Id);
        }

        public Element Host { get; }

        internal override ElementId GetTypeId() => m_Symbol.Id;

        internal override void ChangeTypeId(ElementId typeId)
        {
            var symbol = Document.GetElement(typeId) as FamilySymbol;
            if (symbol == null)
                throw new Exceptions.ArgumentException("The id is not the id of a family type.");
            FamilySymbol old = m_Symbol;
            Record(() => m_Symbol = old);
            m_Symbol = symbol;
        }
    }
}
