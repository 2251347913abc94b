using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using SITES.Utilities;

namespace DraviLix
{
    /// <summary>
    /// Builds the sidewalk mass along a leg: the pavement, base and sub-base lofts, flat on top at
    /// the leg, centred on the leg or, with the location line on the side (1), running from the
    /// leg to its right; and the intersection lofts.
    /// </summary>
    public class SidewalkForm : BaseForm
    {
        private FamilySymbol m_SidewalkFamilySymbol;
        private double m_dLeftOffset = 0.0;
        private double m_dRightOffset = 0.0;
        private double[] m_LayerDepths = new double[] { 0.0, 0.0, 0.0 };

        public SidewalkForm(FamilySymbol _FamilySymbol, Eps_Leg _CurrentLeg) : base(_CurrentLeg)
        {
            m_SidewalkFamilySymbol = _FamilySymbol;
            if (_FamilySymbol != null)
            {
                double dWidth = 0.0;
                Parameter prm = _FamilySymbol.LookupParameter(RevitParameters.SideWalkWidthParameter);
                if (prm != null)
                {
                    dWidth = prm.AsDouble();
                }
                m_dLeftOffset = -dWidth / 2.0;
                m_dRightOffset = dWidth / 2.0;
                prm = _FamilySymbol.LookupParameter(RevitParameters.SideWalkLocationLineParameter);
                if (prm != null && prm.AsInteger() == 1)
                {
                    m_dLeftOffset = 0.0;
                    m_dRightOffset = dWidth;
                }
                string[] LayerParameters = new string[] { RevitParameters.SideWalkPavementDepthParameter, RevitParameters.SideWalkBaseSurfaceParameter, RevitParameters.SideWalkSubbaseSurfaceParameter };
                for (int i = 0; i < LayerParameters.Length; i++)
                {
                    prm = _FamilySymbol.LookupParameter(LayerParameters[i]);
                    if (prm != null)
                    {
                        m_LayerDepths[i] = prm.AsDouble();
                    }
                }
            }
        }

        public FamilySymbol SidewalkFamilySymbol
        {
            get { return m_SidewalkFamilySymbol; }
        }

        /// <summary>
        /// One loft per leg segment and layer, with a four-cornered profile; layers without depth
        /// are left out.
        /// </summary>
        private List<List<List<Eps_Point>>> GetLoftProfiles()
        {
            List<List<List<Eps_Point>>> LoftProfiles = new List<List<List<Eps_Point>>>();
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
                                ProfilePoint(Frame, m_dLeftOffset, -dTop), ProfilePoint(Frame, m_dRightOffset, -dTop),
                                ProfilePoint(Frame, m_dRightOffset, -dTop - dDepth), ProfilePoint(Frame, m_dLeftOffset, -dTop - dDepth) });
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
        /// Mass path: the lofts in the mass family with the pavement material.
        /// </summary>
        public List<Form> CreateLoftFormWithParameters()
        {
            List<Form> FormList = NewLoftForms(m_MassDocument, GetLoftProfiles(), "SidewalkTemplateNotMassTypeMessage");
            AssignMaterialAndSubcategory(m_MassDocument, FormList, RevitParameters.SideWalkPavementSurfaceParameter, "SidewalkMassSubCategoryName", "SWSidewalkLineNameString");
            return FormList;
        }

        /// <summary>
        /// Direct shape path: the sidewalk as one shape in the Roads category.
        /// </summary>
        public override string CreateElement(Document doc, ref string _strAdditionalLoftID, string _strSiteComponentName, double _dStartingOffset, double _dStartingElevation, bool _bUseInternalPoint)
        {
            return NewDirectShape(doc, NewLoftSolids(GetLoftProfiles(), m_SidewalkFamilySymbol, RevitParameters.SideWalkPavementSurfaceParameter), BuiltInCategory.OST_Roads, _strSiteComponentName);
        }
    }
}
