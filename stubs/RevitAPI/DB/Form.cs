// Stand-in for the host's API: a form (mass) of a family document: a solid lofted through profiles.
namespace Autodesk.Revit.DB
{
    public class GenericForm : Element
    {
        private Category m_Subcategory;

        internal GenericForm(Document document) : base(document) { }

        /// <summary>The subcategory (of the family's category) the form is drawn with.</summary>
        public Category Subcategory
        {
            get => m_Subcategory;
            set { Category old = m_Subcategory; Record(() => m_Subcategory = old); m_Subcategory = value; }
        }
    }

    public class Form : GenericForm
    {
        private readonly Solid m_Solid;

        internal Form(Document document, Solid solid) : base(document)
        {
            m_Solid = solid;
            Category = document.OwnerFamily?.FamilyCategory;
            AddParameter(BuiltInParameter.GEOM_EXTRUSION_MATERIAL, "Material", StorageType.ElementId, ElementId.InvalidElementId);
        }

        internal override GeometryElement BuildGeometry(Options options) => new GeometryElement(new GeometryObject[] { m_Solid });
    }
}
