using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// Builds the street mass along a leg: the pavement, base and sub-base lofts with the crown on
    /// the leg and the edges falling by the cross-slope, the intersection lofts, and, when the
    /// type shows a curb, a curb and gutter on both edges (CurbForm) in the additional family.
    /// </summary>
    public class StreetForm : BaseForm
    {
        private FamilySymbol m_StreetFamilySymbol;
        private double m_dHalfWidth = 0.0;
        private double m_dCrossSlope = 0.0;
        private double[] m_LayerDepths = new double[] { 0.0, 0.0, 0.0 };
        private bool m_bCurbDisplayed = false;

        public StreetForm(FamilySymbol _FamilySymbol, Eps_Leg _CurrentLeg) : base(_CurrentLeg)
        {
            m_StreetFamilySymbol = _FamilySymbol;
            if (_FamilySymbol != null)
            {
                Parameter prm = _FamilySymbol.LookupParameter(RevitParameters.StreetLaneWidthParameter);
                double dLaneWidth = (prm != null) ? prm.AsDouble() : 0.0;
                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetNumberOfLanesParameter);
                if (prm != null)
                {
                    m_dHalfWidth = dLaneWidth * prm.AsInteger() / 2.0;
                }
                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetCrossSlopeParameter);
                if (prm != null)
                {
                    m_dCrossSlope = prm.AsDouble();
                }
                string[] LayerParameters = new string[] { RevitParameters.StreetPavementDepthParameter, RevitParameters.StreetBaseSurfaceParameter, RevitParameters.StreetSubbaseSurfaceParameter };
                for (int i = 0; i < LayerParameters.Length; i++)
                {
                    prm = _FamilySymbol.LookupParameter(LayerParameters[i]);
                    if (prm != null)
                    {
                        m_LayerDepths[i] = prm.AsDouble();
                    }
                }
                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetCurbDisplayParameter);
                m_bCurbDisplayed = (prm != null && prm.AsInteger() != 0);
            }
        }

        public FamilySymbol StreetFamilySymbol
        {
            get { return m_StreetFamilySymbol; }
        }

        /// <summary>
        /// One loft per leg segment and layer: the profile runs from the left edge over the crown
        /// to the right edge and back along the layer's bottom. Layers without depth are left out.
        /// </summary>
        private List<List<List<Eps_Point>>> GetLoftProfiles()
        {
            List<List<List<Eps_Point>>> LoftProfiles = new List<List<List<Eps_Point>>>();
            double dEdge = -m_dHalfWidth * m_dCrossSlope;
            foreach (List<Eps_Point[]> Frames in GetProfileFrames())
            {
                double dTop = 0.0;
                foreach (double dDepth in m_LayerDepths)
                {
                    if (RevitDefines.GT(dDepth, 0.0))
                    {
                        List<List<Eps_Point>> Profiles = new List<List<Eps_Point>>();
                        foreach (Eps_Point[] Frame in Frames)
                        {
                            Profiles.Add(new List<Eps_Point> {
                                ProfilePoint(Frame, -m_dHalfWidth, dEdge - dTop), ProfilePoint(Frame, 0.0, -dTop), ProfilePoint(Frame, m_dHalfWidth, dEdge - dTop),
                                ProfilePoint(Frame, m_dHalfWidth, dEdge - dTop - dDepth), ProfilePoint(Frame, 0.0, -dTop - dDepth), ProfilePoint(Frame, -m_dHalfWidth, dEdge - dTop - dDepth) });
                        }
                        LoftProfiles.Add(Profiles);
                    }
                    dTop += dDepth;
                }
            }
            LoftProfiles.AddRange(GetIntersectionProfiles());
            return LoftProfiles;
        }

        /// <summary>
        /// The curbs: one on each edge of the street, attached to the pavement, and one along each
        /// offset leg of the intersections.
        /// </summary>
        private List<CurbForm> GetCurbs()
        {
            List<CurbForm> CurbList = new List<CurbForm>();
            foreach (bool bIsLeftCurb in new bool[] { false, true })
            {
                // Each edge curb on its own leg: the street's leg offset to its side's edge, down
                // by the cross-slope to the edge's elevation.
                Eps_Leg EdgeLeg = null;
                RevitGeometry.OffsetLegList(m_MassLeg, m_dHalfWidth, bIsLeftCurb ? 2 : 1, ref EdgeLeg, true);
                EdgeLeg = (EdgeLeg != null) ? EdgeLeg.MoveLeg(0.0, 0.0, -m_dHalfWidth * m_dCrossSlope) : null;
                CurbForm Curb = new CurbForm(m_StreetFamilySymbol, EdgeLeg, true, bIsLeftCurb);
                Curb.MassLeg = EdgeLeg;
                CurbList.Add(Curb);
            }
            if (m_IntersectionContainers != null)
            {
                foreach (IntersectionContainer Container in m_IntersectionContainers)
                {
                    foreach (Eps_Leg OffsetLeg in new Eps_Leg[] { Container.LeftOffsetLeg, Container.RightOffsetLeg })
                    {
                        if (OffsetLeg != null)
                        {
                            CurbForm Curb = new CurbForm(m_StreetFamilySymbol, OffsetLeg, true, OffsetLeg == Container.LeftOffsetLeg);
                            Curb.MassLeg = OffsetLeg.SplitArcsInLeg();
                            CurbList.Add(Curb);
                        }
                    }
                }
            }
            return CurbList;
        }

        /// <summary>
        /// Mass path: the street lofts in the mass family with the pavement material, and the curb
        /// lofts in the additional family with the curb material.
        /// </summary>
        public List<Form> CreateLoftFormWithParameters()
        {
            List<Form> FormList = NewLoftForms(m_MassDocument, GetLoftProfiles(), "StreetTemplateNotMassTypeMessage");
            AssignMaterialAndSubcategory(m_MassDocument, FormList, RevitParameters.StreetPavementSurfaceParameter, "StreetMassSubCategoryName", "SWStreetLineNameString");

            if (FormList.Count > 0 && m_AdditionalMassDocument != null)
            {
                List<Form> CurbFormList = new List<Form>();
                List<CurbForm> CurbList = GetCurbs();
                for (int i = 0; i < CurbList.Count; i++)
                {
                    CurbList[i].MassDocument = m_AdditionalMassDocument;
                    foreach (ReferenceArrayArray RefArrayArray in CurbList[i].GetReferenceArrayArray(0.0, 0.0))
                    {
                        if (RefArrayArray != null && RefArrayArray.Size > 0)
                        {
                            CurbFormList.Add(m_AdditionalMassDocument.FamilyCreate.NewLoftForm(true, RefArrayArray));
                        }
                    }
                }
                AssignMaterialAndSubcategory(m_AdditionalMassDocument, CurbFormList, RevitParameters.StreetCurbMaterialParameter, "CurbMassSubCategoryName", "SWCurbLineNameString");
            }
            return FormList;
        }

        /// <summary>
        /// Direct shape path: the street as one shape in the Roads category, and its curbs as a
        /// second one whose id goes to _strAdditionalLoftID.
        /// </summary>
        public override string CreateElement(Document doc, ref string _strAdditionalLoftID, string _strSiteComponentName, double _dStartingOffset, double _dStartingElevation, bool _bUseInternalPoint)
        {
            string strLoftID = NewDirectShape(doc, NewLoftSolids(GetLoftProfiles(), m_StreetFamilySymbol, RevitParameters.StreetPavementSurfaceParameter), BuiltInCategory.OST_Roads, _strSiteComponentName);
            if (strLoftID != string.Empty && m_bCurbDisplayed)
            {
                List<GeometryObject> CurbSolids = new List<GeometryObject>();
                SolidOptions SolidOpt = null;
                Parameter MaterialParameter = m_StreetFamilySymbol.LookupParameter(RevitParameters.StreetCurbMaterialParameter);
                if (MaterialParameter != null)
                {
                    SolidOpt = new SolidOptions(MaterialParameter.StorageType == StorageType.ElementId ? MaterialParameter.AsElementId() : new ElementId(MaterialParameter.AsInteger()), ElementId.InvalidElementId);
                }
                List<CurbForm> CurbList = GetCurbs();
                for (int i = 0; i < CurbList.Count; i++)
                {
                    foreach (List<CurveLoop> CurveLoops in CurbList[i].GetCurveLoopArray(0.0, 0.0))
                    {
                        if (CurveLoops != null && CurveLoops.Count > 1)
                        {
                            CurbSolids.Add(GeometryCreationUtilities.CreateLoftGeometry(CurveLoops, SolidOpt));
                        }
                    }
                }
                _strAdditionalLoftID = NewDirectShape(doc, CurbSolids, BuiltInCategory.OST_Roads, _strSiteComponentName + " " + EPShared.LocalRM.GetString("StreetCurbDisplayParameter"));
            }
            return strLoftID;
        }
    }
}
