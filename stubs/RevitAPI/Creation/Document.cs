// Stand-in for the host's API: the factory of a document's elements (Document.Create).
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    /// <summary>What project and family documents both create (model curves, instances).</summary>
    public class ItemFactoryBase
    {
        internal readonly DB.Document m_Document;

        internal ItemFactoryBase(DB.Document document) { m_Document = document; }

        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            // a circle (an arc without bounds) is drawn whole; other curves need bounds
            if (!geometryCurve.IsBound && !(geometryCurve is Arc))
                throw new Exceptions.ArgumentException("The curve is unbound.");
            Plane plane = sketchPlane.GetPlane();
            if (geometryCurve.Tessellate().Any(p => System.Math.Abs(plane.SignedDistanceTo(p)) > 1e-6))
                throw new Exceptions.ArgumentException("The curve is not in the plane of the sketch plane.");
            return m_Document.AddElement(new ModelCurve(m_Document, geometryCurve, sketchPlane));
        }

        public ModelCurveArray NewModelCurveArray(CurveArray geometryCurveArray, SketchPlane sketchPlane)
        {
            var result = new ModelCurveArray();
            foreach (Curve c in geometryCurveArray) result.Append(NewModelCurve(c, sketchPlane));
            return result;
        }

        public DetailCurveArray NewDetailCurveArray(View view, CurveArray geometryCurveArray)
        {
            var result = new DetailCurveArray();
            foreach (Curve c in geometryCurveArray)
                result.Append(m_Document.AddElement(new DetailCurve(m_Document, c, view)));
            return result;
        }

        /// <summary>An instance of a family type at a point (on the level given, or none).</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, StructuralType structuralType) =>
            NewFamilyInstance(location, symbol, null, null, structuralType);

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType) =>
            NewFamilyInstance(location, symbol, null, level, structuralType);

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType) =>
            NewFamilyInstance(location, symbol, host, null, structuralType);

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            if (symbol == null || symbol.Document != m_Document)
                throw new Exceptions.ArgumentException("The family type is not in this document.");
            double? elevation = (host as DB.Architecture.TopographySurface)?.ElevationAt(location);
            if (elevation != null) location = new XYZ(location.X, location.Y, elevation.Value);
            return m_Document.AddElement(new FamilyInstance(m_Document, symbol, new LocationPoint(location, 0), host, level));
        }

        /// <summary>An instance of a curve-based family type along a curve.</summary>
        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            if (symbol == null || symbol.Document != m_Document)
                throw new Exceptions.ArgumentException("The family type is not in this document.");
            return m_Document.AddElement(new FamilyInstance(m_Document, symbol, new LocationCurve(curve), null, level));
        }
    }

    /// <summary>Document.Create of a project document.</summary>
    public class Document : ItemFactoryBase
    {
        internal Document(DB.Document document) : base(document) { }

        public Group NewGroup(ICollection<ElementId> elementIds) => m_Document.AddElement(new Group(m_Document, elementIds));
    }

    /// <summary>Document.FamilyCreate of a family document: forms and model lines of the family.</summary>
    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(DB.Document document) : base(document) { }

        /// <summary>A solid form lofted through profiles, each a closed chain of references to model curves (mass families only).</summary>
        public Form NewLoftForm(bool isSolid, ReferenceArrayArray profiles)
        {
            Category category = m_Document.OwnerFamily?.FamilyCategory;
            if (category == null || category.Id.IntegerValue != (int)BuiltInCategory.OST_Mass)
                throw new Exceptions.InvalidOperationException("The attempted operation is not permitted in this type of family.");
            var loops = new List<CurveLoop>();
            foreach (ReferenceArray profile in profiles)
            {
                var curves = new List<Curve>();
                foreach (Reference r in profile)
                {
                    // Only references to model curves are read here; the host also takes edges and
                    // points in a loft profile.
                    var curveElement = m_Document.GetElement(r.ElementId) as CurveElement;
                    if (curveElement == null)
                        throw new Exceptions.ArgumentException("A profile reference is not to a model curve.");
                    curves.Add(curveElement.GeometryCurve);
                }
                loops.Add(CurveLoop.Create(Chain(curves)));
            }
            Solid solid;
            try
            {
                // The isSolid argument is ignored, so every call builds a solid; in the host,
                // false makes a void form.
                solid = Loft.Build(loops, null);
            }
            catch (Exceptions.ArgumentException e)
            {
                throw new Exceptions.InvalidOperationException(e.Message);
            }
            return m_Document.AddElement(new Form(m_Document, solid));
        }

        /// <summary>The curves ordered (and turned) so that each starts where the one before ends.</summary>
        private static IList<Curve> Chain(List<Curve> curves)
        {
            var left = curves.ToList();
            var chain = new List<Curve> { left[0] };
            left.RemoveAt(0);
            while (left.Count > 0)
            {
                XYZ end = chain[chain.Count - 1].GetEndPoint(1);
                int i = left.FindIndex(c => c.GetEndPoint(0).IsAlmostEqualTo(end, 1e-6));
                if (i >= 0) { chain.Add(left[i]); left.RemoveAt(i); continue; }
                i = left.FindIndex(c => c.GetEndPoint(1).IsAlmostEqualTo(end, 1e-6));
                if (i < 0)
                    throw new Exceptions.InvalidOperationException("The profile curves do not form a closed loop.");
                chain.Add(left[i].CreateReversed());
                left.RemoveAt(i);
            }
            return chain;
        }
    }
}
