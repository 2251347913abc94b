// Stand-in for the host's API: an element that holds geometry given to it directly (solids, curves, meshes).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class DirectShape : Element
    {
        private List<GeometryObject> m_Shape = new List<GeometryObject>();
        private Transform m_Transform = Transform.Identity;

        private DirectShape(Document document, Category category) : base(document)
        {
            Category = category;
            ApplicationId = "";
            ApplicationDataId = "";
        }

        public static DirectShape CreateElement(Document document, ElementId categoryId)
        {
            Category category = document.Settings.Categories.Find(categoryId);
            // Any category the document has is accepted here; Revit's CreateElement also refuses
            // ids that DirectShape.IsValidCategoryId rejects.
            if (category == null)
                throw new Exceptions.ArgumentException("The id is not the id of a category.");
            return document.AddElement(new DirectShape(document, category));
        }

        public string ApplicationId { get; set; }
        /// <summary>
        /// ApplicationDataId is internal in this stub, while Revit's DirectShape makes it public
        /// like ApplicationId.
        /// </summary>
        internal string ApplicationDataId { get; set; }

        public void SetShape(IList<GeometryObject> shape)
        {
            List<GeometryObject> old = m_Shape;
            Record(() => m_Shape = old);
            // The shape is stored without a check here, while Revit throws when
            // DirectShape.IsValidShape rejects it.
            m_Shape = shape.ToList();
        }

        /// <summary>Moves (or rotates) the shape: ElementTransformUtils.</summary>
        internal void ApplyTransform(Transform transform)
        {
            Transform old = m_Transform;
            Record(() => m_Transform = old);
            m_Transform = transform.Multiply(m_Transform);
        }

        internal override void MoveBy(XYZ translation) => ApplyTransform(Transform.CreateTranslation(translation));

        internal override GeometryElement BuildGeometry(Options options) =>
            new GeometryElement(m_Shape).GetTransformed(m_Transform);
    }
}
