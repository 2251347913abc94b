// Stand-in for the host's API: curve elements: model lines (on a sketch plane) and detail lines (in a view).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class CurveElement : Element
    {
        private GraphicsStyle m_LineStyle;

        internal CurveElement(Document document, Curve curve, SketchPlane sketchPlane) : base(document)
        {
            SketchPlane = sketchPlane;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            SetLocation(new LocationCurve(curve));
            m_LineStyle = Category.GetGraphicsStyle(GraphicsStyleType.Projection);
            AddComputedParameter(BuiltInParameter.BUILDING_CURVE_GSTYLE, "Line Style", StorageType.ElementId, () => m_LineStyle.Id);
            // the same style under the other id the add-in reads it by
            AddComputedParameter(BuiltInParameter.CURVE_ELEM_LINE_STYLE, "Line Style", StorageType.ElementId, () => m_LineStyle.Id);
        }

        public SketchPlane SketchPlane { get; }

        public Curve GeometryCurve
        {
            get
            {
                // the curve, referring back to this element (for forms and dimensions)
                Curve c = ((LocationCurve)Location).Curve.Clone();
                c.Reference = new Reference(Id, c, null);
                return c;
            }
            set => ((LocationCurve)Location).Curve = value;
        }

        /// <summary>The graphics style (a subcategory of Lines) the curve is drawn with.</summary>
        public Element LineStyle
        {
            get => m_LineStyle;
            set
            {
                GraphicsStyle old = m_LineStyle;
                Record(() => m_LineStyle = old);
                m_LineStyle = (GraphicsStyle)value;
            }
        }

        internal ICollection<ElementId> GetLineStyleIds() =>
            Category.SubCategories.m_Map.Values.Select(c => c.GetGraphicsStyle(GraphicsStyleType.Projection).Id)
                    .Concat(new[] { Category.GetGraphicsStyle(GraphicsStyleType.Projection).Id }).ToList();

        internal override GeometryElement BuildGeometry(Options options)
        {
            Curve c = GeometryCurve.Clone();
            c.GraphicsStyleId = m_LineStyle.Id;
            return new GeometryElement(new GeometryObject[] { c });
        }
    }

    public class ModelCurve : CurveElement
    {
        internal ModelCurve(Document document, Curve curve, SketchPlane sketchPlane) : base(document, curve, sketchPlane) { }
    }

    public class DetailCurve : CurveElement
    {
        internal DetailCurve(Document document, Curve curve, View view) : base(document, curve, view.SketchPlane)
        {
            OwnerViewId = view.Id;
        }

        internal ElementId OwnerViewId { get; }
    }
}
