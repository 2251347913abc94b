/*
 * Builds the solid for a street curb or a standalone curb that runs along a leg, either as loft
 * forms inside a mass family or as one DirectShape of loft solids in the Roads category. The
 * constructor reads gutter, curb and subgrade dimensions from the family type. The leg is then
 * walked segment by segment, and each station gets a closed cross-section of up to six points.
 * Where the leg bends, the section is swung onto the bisector and widened so that neighbouring
 * segments meet. CalcTemplateOffsets places each template point, the profile builders join the
 * points into a loop, and the create methods loft each segment's stations. When Revit rejects a
 * loft, the shared end gap m_dOffsetAdjust grows in 0.005 steps and only that segment is rebuilt.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SITES.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraviLix
{
    /// <summary>
    /// A curb builder bound to one leg. It holds the curb's cross-section dimensions and its side,
    /// and turns the leg in m_MassLeg into loft forms or loft solids. Every profile point goes
    /// through CalcTemplateOffsets, so a change to a dimension or to the side moves every profile
    /// the same way. The gap m_dOffsetAdjust is read when profiles are built and is also raised by
    /// the loft retries, so a retry always rebuilds its profiles after raising it.
    /// </summary>
    public class CurbForm : BaseForm
    {
        /// <summary>
        /// When true, CalcTemplateOffsets negates every lateral offset, which mirrors the whole
        /// cross-section to the other side of the leg. For example, a right-curb flowline at +2
        /// from the base offset becomes -2.
        /// </summary>
        bool m_bIsLeftCurb = false;
        const double m_bInscribedRadius = 0.0625;//(0.0625*pi/32 sides = 0.006136 + 0.005 loft modeler tolerance = 0.011136 which is greter than 0.01 units min. offset)
        /// <summary>
        /// Cross-section dimensions as read through Parameter.AsDouble. The slopes are rise over
        /// run: CalcTemplateOffsets multiplies them by a width to get an elevation drop, so a
        /// gutter slope of 0.02 over a width of 2 lowers the flowline by 0.04. These initial values
        /// are the same as the defaults the constructor resets to.
        /// </summary>
        double m_dGutterSlope = 0.0, m_dSubgradeSlope = 0.0, m_dSubgradeDepth = 0.0, m_dGutterWidth = 2, m_dCurbWidth = 1, m_dCurbOffset = 0.2, m_dCurbHeight = 0.5;
        /// <summary>
        /// The family type passed to the constructor, which may be null. NewBlend reads the curb
        /// material from it through CurbFamilySymbol. When it is null, no material options are
        /// passed.
        /// </summary>
        private Autodesk.Revit.DB.FamilySymbol m_CurbFamilySymbol = null;
        /// <summary>
        /// The six corners of the curb cross-section. Both profile builders join them in the order
        /// gutter, flowline, top of curb, back of curb, outer subgrade, inner subgrade, and then
        /// back to gutter, so the order of this enum does not set the loop order.
        /// </summary>
        private enum CurbOffsetPoint { InnerSubgradeEdge, GutterEdge, FlowlineEdge, TopOfCurbEdge, BackOfCurbEdge, OuterSubgradeEdge };
        /// <summary>
        /// Chooses which corner sits at the base offset and elevation. When true, the gutter edge
        /// sits there and the template grows outward (pavement side first). When false, the
        /// back-of-curb top sits there and the template grows back toward the gutter. CreateElement
        /// and CreateLoftFormWithParameters overwrite it before any profile is built.
        /// </summary>
        bool m_bUseInternalPoint = true;

        //=================================================================================
        //=
        //=  CurbForm - constructor used for constructing a street w/curb or curb only
        //=
        //=  Parameters
        //=     _FamilySymbol      - (R) Street/Curb family to use
        //=     _CurrentLeg        - (R) Leg to process 
        //=     _bAttachedToStreet - (R) Set to 'true' if curb is attached to pavement; 'false' for a standalone curb
        //=     _bIsLeftCurb       - (R) Set to 'true' if curb is left of leg centerline; 'false' if curb is right of leg centerline
        //=
        //=================================================================================
        public CurbForm(Autodesk.Revit.DB.FamilySymbol _FamilySymbol, Eps_Leg _CurrentLeg, bool _bAttachedToStreet, bool _bIsLeftCurb) : base(_CurrentLeg)
        {
            // The defaults are set again here, so any parameter that the family type does not
            // define keeps a known value instead of a value left from the field initializers.
            m_dSubgradeSlope = 0.0;
            m_dGutterSlope = 0.0;
            m_dSubgradeDepth = 0.0;
            m_dGutterWidth = 2.0;
            m_dCurbWidth = 1.0;
            m_dCurbOffset = 0.2;
            m_dCurbHeight = 0.5;
            m_bIsLeftCurb = _bIsLeftCurb;
            m_CurbFamilySymbol = _FamilySymbol;

            // With a null family type, every dimension stays at its default and both slopes and
            // the subgrade depth stay zero.
            if (_FamilySymbol != null)
            {
                Autodesk.Revit.DB.Parameter prm;

                //get dependents params
                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetGutterWidthParameter);
                if (prm != null)
                {
                    // A parameter is only read when LookupParameter finds it by name. A missing
                    // parameter leaves the default unchanged rather than failing.
                    m_dGutterWidth = prm.AsDouble();
                }

                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetGutterSlopeParameter);
                if (prm != null)
                {
                    // The gutter slope is later multiplied by the gutter width to drop the
                    // flowline below the gutter edge, and to raise or lower the curb points in
                    // step with it.
                    m_dGutterSlope = prm.AsDouble();
                }

                //Params for family attached to Street
                if (_bAttachedToStreet)
                {
                    // A curb attached to a street takes its subgrade depth from the pavement depth
                    // and its subgrade slope from the street cross slope, so the bottom of the
                    // curb follows the pavement base.
                    prm = _FamilySymbol.LookupParameter(RevitParameters.StreetPavementDepthParameter);
                    if (prm != null)
                    {
                        m_dSubgradeDepth = prm.AsDouble();
                    }

                    prm = _FamilySymbol.LookupParameter(RevitParameters.StreetCrossSlopeParameter);
                    if (prm != null)
                    {
                        m_dSubgradeSlope = prm.AsDouble();
                    }
                }
                //Params for a standalone curb
                else
                {
                    // A standalone curb takes its subgrade depth from the curb gutter height
                    // parameter. Its subgrade slope stays 0, so in internal-point mode the outer
                    // subgrade corner drops only by that depth.
                    prm = _FamilySymbol.LookupParameter(RevitParameters.CurbGutterHeightParameter);
                    if (prm != null)
                    {
                        m_dSubgradeDepth = prm.AsDouble();
                    }
                }

                //get dependent params
                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetCurbHeightParameter);
                if (prm != null)
                {
                    // Curb height, offset and width are read the same way for attached and
                    // standalone curbs.
                    m_dCurbHeight = prm.AsDouble();
                }

                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetCurbOffsetParameter);
                if (prm != null)
                {
                    // The curb offset is the lateral distance from the flowline to the top-of-curb
                    // corner in internal-point mode. In the other mode it is measured back from
                    // the curb width instead.
                    m_dCurbOffset = prm.AsDouble();
                }

                prm = _FamilySymbol.LookupParameter(RevitParameters.StreetCurbWidthParameter);
                if (prm != null)
                {
                    m_dCurbWidth = prm.AsDouble();
                }
            }
        }

        private List<Form> CreateLoftForm(double _dStartingOffset, double _dStartingElevation)
        {
            // Builds one solid loft form per leg segment in the mass family and returns them in
            // segment order. If any segment fails, the whole list is emptied, the transaction is
            // rolled back and reopened, and the error is shown, so callers get either every form
            // or none.
            List<Form> CurbMass = new List<Form>();
            Form CurbMassForm = null;

            //Instantiate progress bar
            m_ProgressBarForm = new ProgressBarForm();
            // The bar shows with MaxValue 0 while the profiles are computed. MaxValue is then set
            // to the segment count, so each segment advances it by one.
            m_ProgressBarForm.ShowForm();
            m_ProgressBarForm.Refresh();
            m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarCreatingCurbMassMessage");
            m_ProgressBarForm.MinValue = 0;
            m_ProgressBarForm.MaxValue = 0;

            // Building these profiles adds sketch planes and model curves to the mass document.
            // They therefore belong to the same transaction that the failure path aborts.
            List<ReferenceArrayArray> Legs = GetReferenceArrayArray(_dStartingOffset, _dStartingElevation);
            m_ProgressBarForm.MinValue = 0;
            m_ProgressBarForm.MaxValue = Legs.Count;

            for (int k = 0; k < Legs.Count; k++)
            {
                // A segment whose profile set is null or empty is skipped without creating a form,
                // but the progress bar still advances for it.
                if (Legs[k] != null && Legs[k].Size > 0)
                {
                    string strErrorMessage = string.Empty;
                    // The segment index k is passed so that a retry inside NewLoftForm rebuilds
                    // only this segment's profiles with a wider gap.
                    CurbMassForm = NewLoftForm(Legs[k], _dStartingOffset, _dStartingElevation, k, ref strErrorMessage);
                    if (CurbMassForm == null)
                    {
                        // Aborting rolls back every form and profile curve created in this
                        // transaction so far. Beginning again leaves an open transaction for the
                        // caller's later steps.
                        m_TransactionContainer.AbortTransaction();
                        m_TransactionContainer.BeginTransaction();

                        m_ProgressBarForm.SetMaxValue();
                        // The filled bar stays on screen for 300 ms before it closes, both here
                        // and on the normal path.
                        System.Threading.Thread.Sleep(300);
                        m_ProgressBarForm.Close();

                        // The forms already collected belonged to the rolled-back transaction, so
                        // the list is emptied and the caller sees a count of zero.
                        CurbMass.Clear();

                        RevitMessageBox.Show(strErrorMessage, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                        return CurbMass;
                    }
                    CurbMass.Add(CurbMassForm);
                }
                m_ProgressBarForm.UpdateProgressBar(1);
            }

            m_ProgressBarForm.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            m_ProgressBarForm.Close();

            return CurbMass;
        }

        private List<Solid> CreateBlends(double _dStartingOffset, double _dStartingElevation)
        {
            // Mirrors CreateLoftForm, but lofts in-memory curve loops into Solid objects through
            // NewBlend. On failure the list is emptied and the error shown, but the transaction is
            // not touched, because these profiles add no elements to the document.
            List<Solid> CurbBlend = new List<Solid>();
            Solid CurbSolid = null;

            //Instantiate progress bar
            m_ProgressBarForm = new ProgressBarForm();
            m_ProgressBarForm.ShowForm();
            m_ProgressBarForm.Refresh();
            m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarCreatingCurbMassMessage");
            m_ProgressBarForm.MinValue = 0;
            m_ProgressBarForm.MaxValue = 0;

            // Returns one list of curve loops per leg segment, with the loops in station order,
            // ready for CreateLoftGeometry.
            List<List<CurveLoop>> Legs = GetCurveLoopArray(_dStartingOffset, _dStartingElevation);
            m_ProgressBarForm.MinValue = 0;
            m_ProgressBarForm.MaxValue = Legs.Count;

            for (int k = 0; k < Legs.Count; k++)
            {
                if (Legs[k] != null && Legs[k].Count > 0)
                {
                    string strErrorMessage = string.Empty;
                    // As with the loft forms, k limits any retry in NewBlend to rebuilding this
                    // one segment.
                    CurbSolid = NewBlend(Legs[k], _dStartingOffset, _dStartingElevation, k, ref strErrorMessage);
                    if (CurbSolid == null)
                    {
                        m_ProgressBarForm.SetMaxValue();
                        System.Threading.Thread.Sleep(300);
                        m_ProgressBarForm.Close();

                        // Emptied so that CreateElement sees zero solids and returns an empty id
                        // instead of building a partial shape.
                        CurbBlend.Clear();

                        RevitMessageBox.Show(strErrorMessage, EPShared.LocalRM.GetString("Error"), System.Windows.Forms.MessageBoxIcon.Error);
                        return CurbBlend;
                    }
                    CurbBlend.Add(CurbSolid);
                }
                m_ProgressBarForm.UpdateProgressBar(1);
            }

            m_ProgressBarForm.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            m_ProgressBarForm.Close();

            return CurbBlend;
        }

        //=================================================================================
        //=
        //=  NewLoftForm - creates Revit curb massing governed by the passed in leg
        //=
        //=  Parameters
        //=     _CurbReferenceArrayArray - (R) Array of reference array array holding the massing information 
        //=     _dStartingOffset         - (R) Starting pavement offset
        //=     _dStartingElevation      - (r) Starting pavement elevation
        //=     _nProcessLegSegment      - (R) Index to process one leg segment; set to -1 to process entire leg
        //=
        //=  Returns
        //=     Form                     - (R) Returns loft form or null if error occurs
        //=
        //=================================================================================
        private Form NewLoftForm(ReferenceArrayArray _CurbReferenceArrayArray, double _dStartingOffset, double _dStartingElevation, int _nProcessLegSegment, ref string _strErrorMessage)
        {
            // Stays null on any failure path. The caller treats null as the signal to abort and
            // show _strErrorMessage.
            Form rvtForm = null;

            try
            {
                // The first argument asks Revit for a solid form. The form is lofted through the
                // profiles in the order GetReferenceArrayArray appended them.
                rvtForm = m_MassDocument.FamilyCreate.NewLoftForm(true, _CurbReferenceArrayArray);
                // A success resets the shared gap to its smallest value, so the next segment
                // starts again at 0.010 instead of keeping a gap widened by an earlier retry.
                m_dOffsetAdjust = 0.010;
            }

            catch (Autodesk.Revit.Exceptions.InvalidOperationException OpEx)
            {
                // Compared without regard to case against Revit's message text. This case means
                // the template family is of the wrong type, so widening the gap cannot help and
                // the method returns at once with its own message.
                if (string.Compare(OpEx.Message, "The attempted operation is not permitted in this type of family.", true) == 0)
                {
                    _strErrorMessage = EPShared.LocalRM.GetString("CurbTemplateNotMassTypeMessage");
                    return null;
                }

                // The retry schedule from a gap of 0.010 is 0.015, 0.020, 0.025 and 0.030. Once
                // the gap reaches 0.030 the test fails and the error is set, so a segment gets at
                // most four retries after a first attempt at 0.010.
                if (RevitDefines.LT(m_dOffsetAdjust, 0.030))
                {
                    m_dOffsetAdjust += 0.005;
                    // Rebuilds only segment _nProcessLegSegment. Earlier segments are passed over
                    // but their lengths still count toward the station, and the one list entry
                    // returned is that segment's profile set.
                    List<ReferenceArrayArray> RefArrayArray = GetReferenceArrayArray(_dStartingOffset, _dStartingElevation, _nProcessLegSegment);
                    if (RefArrayArray.Count > 0)
                    {
                        // The recursive call either succeeds, which resets the gap, or fails in
                        // turn. A nested failure writes its message into the same ref string.
                        rvtForm = NewLoftForm(RefArrayArray[0], _dStartingOffset, _dStartingElevation, _nProcessLegSegment, ref _strErrorMessage);
                    }
                }
                else
                {
                    // Reached when the gap is already at its limit. rvtForm stays null.
                    _strErrorMessage = EPShared.LocalRM.GetString("UnableToCreateMassMessage");
                }
            }

            return rvtForm;
        }

        private Solid NewBlend(List<CurveLoop> _CurbReferenceArrayArray, double _dStartingOffset, double _dStartingElevation, int _nProcessLegSegment, ref string _strErrorMessage)
        {
            // Same contract as NewLoftForm: a lofted Solid, or null with _strErrorMessage set. The
            // Solid exists only in memory until CreateElement places it in a DirectShape.
            Solid rvtSolid = null;

            try
            {
                // Stays null when the family type has no curb material parameter.
                SolidOptions SolidOpt = null;
                // The family's curb material parameter, an element id (or its integer value, as the
                // family manager stores it), becomes the solid's material. Without the parameter,
                // null options are passed and Revit applies its default.
                Parameter prm = CurbFamilySymbol != null ? CurbFamilySymbol.LookupParameter(RevitParameters.StreetCurbMaterialParameter) : null;
                if (prm != null)
                {
                    int nID = 0;
                    // The integer value is used only when the parameter is not stored as an
                    // ElementId. Then it is wrapped into an ElementId for the material.
                    nID = prm.AsInteger();
                    // The second SolidOptions argument is the graphics style, and no style is
                    // assigned here.
                    SolidOpt = new SolidOptions(prm.StorageType == StorageType.ElementId ? prm.AsElementId() : new ElementId(nID), ElementId.InvalidElementId);
                }

                // The loft passes through the curve loops in list order, so the station order that
                // GetCurveLoopArray produces decides the shape of the solid.
                rvtSolid = GeometryCreationUtilities.CreateLoftGeometry(_CurbReferenceArrayArray, SolidOpt);
                // Resets the shared gap after a success, for the same reason as in NewLoftForm.
                m_dOffsetAdjust = 0.010;
            }

            catch (Autodesk.Revit.Exceptions.InvalidOperationException OpEx)
            {
                // Only Revit's InvalidOperationException is caught. The wrong-family-type message
                // ends at once, and any other such failure goes into the gap-widening retry.
                if (string.Compare(OpEx.Message, "The attempted operation is not permitted in this type of family.", true) == 0)
                {
                    _strErrorMessage = EPShared.LocalRM.GetString("CurbTemplateNotMassTypeMessage");
                    return null;
                }

                if (RevitDefines.LT(m_dOffsetAdjust, 0.030))
                {
                    // Same schedule as NewLoftForm: 0.005 more per retry until the gap reaches
                    // 0.030. The segment's loops are rebuilt with the new gap before the recursive
                    // attempt.
                    m_dOffsetAdjust += 0.005;
                    List<List<CurveLoop>> RefArrayArray = GetCurveLoopArray(_dStartingOffset, _dStartingElevation, _nProcessLegSegment);
                    if (RefArrayArray.Count > 0)
                    {
                        rvtSolid = NewBlend(RefArrayArray[0], _dStartingOffset, _dStartingElevation, _nProcessLegSegment, ref _strErrorMessage);
                    }
                }
                else
                {
                    // All retries are used, so the blend error is reported and null is returned.
                    _strErrorMessage = EPShared.LocalRM.GetString("UnableToCreateBlendGeometry");
                }
            }

            return rvtSolid;
        }

        public override string CreateElement(Autodesk.Revit.DB.Document doc, ref string _strAdditionalLoftID, string _strSiteComponentName, double _dStartingOffset, double _dStartingElevation, bool _bUseInternalPoint)
        {
            // Set before any profile is built, because CalcTemplateOffsets reads it for every
            // corner.
            m_bUseInternalPoint = _bUseInternalPoint;
            // Builds one solid per leg segment. An empty result means a segment failed and the
            // error has already been shown, so the method returns an empty id with nothing
            // created.
            List<Solid> myCurveBlend = CreateBlends(_dStartingOffset, _dStartingElevation);
            if (myCurveBlend == null || myCurveBlend.Count == 0)
            {
                return string.Empty;
            }

            List<GeometryObject> myGeomObjects = new List<GeometryObject>();
            // The DirectShape is filed under the built-in Roads category.
            ElementId catId = new ElementId(BuiltInCategory.OST_Roads);
            foreach (Solid mySolid in myCurveBlend)
            {
                myGeomObjects.Add(mySolid);
            }

            if (myGeomObjects.Count == 0)
            {
                return string.Empty;
            }

            // The DirectShape is stamped with the running add-in's GUID as its application id.
            Guid appIdGuid = doc.Application.ActiveAddInId.GetGUID();
            DirectShape ds = DirectShape.CreateElement(doc, catId);
            ds.ApplicationId = appIdGuid.ToString();
            // Every segment's solid goes into one DirectShape, so the curb becomes a single
            // element whatever the number of segments.
            ds.SetShape(myGeomObjects); //This is an IList
            // Read right after creation, and returned to the caller as the handle for the new
            // element.
            string strUniqueID = ds.UniqueId;

            // The solids are built in the leg's own coordinates, and the element is then
            // translated by the leg insert point taken as a vector. The name is set after the
            // move.
            ElementTransformUtils.MoveElement(doc, ds.Id, m_LegInsertPoint.XYZ);
            ds.Name = _strSiteComponentName;

            return strUniqueID;
        }

        public List<Form> CreateLoftFormWithParameters(double _dStartingOffset, double _dStartingElevation, bool _bUseInternalPoint)
        {
            // Stored before the forms are built, so every profile follows the requested corner
            // mode.
            m_bUseInternalPoint = _bUseInternalPoint;

            // An empty list means a segment failed. The transaction has then been rolled back, and
            // the steps below that need forms are skipped.
            List<Form> CurbMass = CreateLoftForm(_dStartingOffset, _dStartingElevation);

            //Add subcategory and subcategory parameter to tag component in network model view tags 
            string strCurbSubcategoryName = string.Empty;
            Category CurbSubcategory = null;
            // Forms are tagged with a subcategory of the family's own category, so that the curb
            // can be picked out in views and tags.
            Category rootCategory = m_MassDocument.OwnerFamily.FamilyCategory;
            if (rootCategory != null && rootCategory.SubCategories != null && rootCategory.SubCategories.Size > 0)
            {
                // The name comes from application settings, which are tried under two keys. If
                // neither key exists, the localized default name is used and stored under the
                // first key, so later runs find it.
                if (!ApplicationUtility.Settings.eplSetE_GetSetting("CurbMassSubCategoryName", ref strCurbSubcategoryName) &&
                    !ApplicationUtility.Settings.eplSetE_GetSetting("CurbMassSubCatergoryName", ref strCurbSubcategoryName))
                {
                    strCurbSubcategoryName = EPShared.LocalRM.GetString("SWCurbLineNameString");
                    ApplicationUtility.Settings.eplSetE_SetSetting("CurbMassSubCategoryName", strCurbSubcategoryName);
                }

                //if the requested subcategory exists, set the mass subcategory to that value, otherwise create it then assign it to the mass
                if (rootCategory.SubCategories.Contains(strCurbSubcategoryName))
                {
                    CurbSubcategory = rootCategory.SubCategories[strCurbSubcategoryName];
                }
            }

            if (CurbMass != null && CurbMass.Count > 0)
            {
                if (CurbSubcategory == null)
                {
                    // Created only when there are forms to tag, so a failed build adds no
                    // subcategory.
                    CurbSubcategory = m_MassDocument.Settings.Categories.NewSubcategory(rootCategory, strCurbSubcategoryName);
                }

                FamilyParameter FamilyMaterialParameter = null;
                //Record associated family parameter for each blend
                for (int j = 0; j < CurbMass.Count; j++)
                {
                    // The material family parameter is added once, on the first form, as an
                    // instance parameter, and then shared by all forms.
                    if (j == 0)
                    {
                        FamilyMaterialParameter = m_MassDocument.FamilyManager.AddParameter(RevitParameters.StreetCurbMaterialParameter,
                                    BuiltInParameterGroup.PG_MATERIALS, ParameterType.Material, true);
                    }

                    try
                    {
                        //Associate family parameter to the "Material" instance parameter of the form/mass
                        Autodesk.Revit.DB.Parameter prm = CurbMass[j].get_Parameter(BuiltInParameter.GEOM_EXTRUSION_MATERIAL);
                        if (prm != null)
                        {
                            m_MassDocument.FamilyManager.AssociateElementParameterToFamilyParameter(prm, FamilyMaterialParameter);
                        }

                        if (CurbSubcategory != null)
                        {
                            CurbMass[j].Subcategory = CurbSubcategory;
                        }
                    }
                    catch (Autodesk.Revit.Exceptions.InvalidOperationException) {}
                }
            }

            return CurbMass;
        }

        //=================================================================================
        //=
        //=  GetReferenceArrayArray - returns a list of 'curb profiles' with a tangent offset dPavementOffset from the centerline of the leg.
        //=
        //=  Parameters
        //=     _dStartingOffset    - (R) Starting pavement offset
        //=     _dStartingElevation - (R) Initial pavemnet elevation
        //=
        //=  Returns
        //=     List<ReferenceArrayArray>   - (R) Returns a list of reference array array
        //=
        //=================================================================================
        public List<ReferenceArrayArray> GetReferenceArrayArray(double _dStartingOffset, double _dStartingElevation)
        {
            // -1 asks for every segment of the leg. The result has one entry per segment, in leg
            // order.
            return GetReferenceArrayArray(_dStartingOffset, _dStartingElevation, -1);
        }

        //=================================================================================
        //=
        //=  GetCurveLoopArray - returns a list of 'curb profiles' with a tangent offset dPavementOffset from the centerline of the leg.
        //=
        //=  Parameters
        //=     _dStartingOffset    - (R) Starting pavement offset
        //=     _dStartingElevation - (R) Initial pavemnet elevation
        //=
        //=  Returns
        //=     List<List<CurveLoop>>   - (R) Returns a list of curve loop lists
        //=
        //=================================================================================
        public List<List<CurveLoop>> GetCurveLoopArray(double _dStartingOffset, double _dStartingElevation)
        {
            // -1 asks for every segment. The result has one list of curve loops per segment, in
            // leg order.
            return GetCurveLoopArray(_dStartingOffset, _dStartingElevation, -1);
        }

        //=================================================================================
        //=
        //=  GetReferenceArrayArray - returns a list of 'curb profiles' with a tangent offset dPavementOffset from the centerline of the leg.
        //=
        //=  Parameters
        //=     _dStartingOffset    - (R) Starting pavement offset
        //=     _dStartingElevation - (R) Initial pavemnet elevation
        //=     _nProcessLegSegment - (R) Index to process one leg segment; set to -1 to process entire leg
        //=
        //=  Returns
        //=     List<ReferenceArrayArray>   - (R) Returns a list of reference array array
        //=
        //=================================================================================
        private List<ReferenceArrayArray> GetReferenceArrayArray(double _dStartingOffset, double _dStartingElevation, int _nProcessLegSegment)
        {
            // Walks the linked segments of m_MassLeg and returns one set of profile references per
            // segment. A line segment gets a start and an end profile. An arc gets one profile per
            // sampled tessellation point. Profiles at bends are mitred onto the bisector.
            List<ReferenceArrayArray> Legs = new List<ReferenceArrayArray>();
            ReferenceArrayArray RefArrayArray = null;
            ReferenceArray RefArray = null;
            Eps_Leg pLeg = null;
            double dRadLength = 0.0;
            // dNext is the station at the start of the current segment, and then at its end for a
            // line. dOffSetAdjust is a snapshot of the shared gap, taken once per call.
            double dNext = 0.0, dOffSetAdjust = m_dOffsetAdjust;
            // Headings of the current and the neighbouring segment at a joint. The section
            // direction derived from them is kept in dCurbDirectionAdjust for the closing joint of
            // a closed leg, and in dDirection for an ordinary joint.
            double dCurbBeginDirection = 0.0, dCurbEndDirection = 0.0, dCurbDirectionAdjust = 0.0, dDirection = 0.0;
            double dHalfAngle = 0.0;
            // Set only at the first segment of a closed leg whose first and last headings differ.
            // It is reused at the last segment, so both ends of the loop get the same mitred
            // section.
            bool bIsScalingPoint = false;
            // Set when a segment ends with a mitred section. The next segment's first profile then
            // uses the same direction and widening, and clears the flag.
            bool bUseAngle = false;
            double dAngle = 0.0;
            int nCount = 0;

            if (m_MassLeg != null)
            {
                pLeg = m_MassLeg;
                for (; pLeg != null; pLeg = pLeg.Next)
                {
                    // In single-segment mode, segments before the requested index are only
                    // measured: their lengths move dNext forward and they produce no entry. The
                    // loop stops after the requested one.
                    if (_nProcessLegSegment > -1)
                    {
                        if (nCount > _nProcessLegSegment)
                        {
                            break;
                        }
                        if (nCount < _nProcessLegSegment)
                        {
                            dNext += RevitGeometry.eplGeoE_CalcLegLength(pLeg);
                            nCount++;
                            continue;
                        }
                    }
                    RefArrayArray = new ReferenceArrayArray();
                    dRadLength = RevitGeometry.eplGeoE_CalcLegLength(pLeg);
                    // An arc segment is sampled at points along its Revit arc. Any other segment
                    // is treated as a line through pLeg.Line.
                    if (pLeg.Arc != null)
                    {
                        Autodesk.Revit.DB.Arc pCurb = pLeg.Arc.RevitArc(m_MassDocument);
                        double dMyArcLength = 0.0;
                        double dLineOfSightDistance = 0.0;
                        int nIndex = 0;
                        int nPointCount = 0;
                        // Tessellation decides how many candidate stations the arc has. Only some
                        // of these points become profiles.
                        List<XYZ> pnts = pCurb.Tessellate().ToList();
                        nPointCount = pnts.Count;
                        foreach (XYZ pnt in pnts)
                        {
                            Eps_Point tmpCenterlinePoint = new Eps_Point(pnt);

                            // Keeps the first and second points, every fifth point and the last
                            // point. With 12 points (indices 0 to 11), profiles are built at 0, 1,
                            // 5, 10 and 11.
                            if (nIndex % 5 != 0 && nIndex != 1 && nIndex != nPointCount - 1)
                            {
                                nIndex++;
                                continue;
                            }
                            // Converts the sampled point to its distance along this arc. dNext is
                            // added later to get the station on the whole leg.
                            EPShared.eplGeoE_CalcStationOffsetAlongArc(tmpCenterlinePoint, pLeg.Arc, ref dMyArcLength, ref dLineOfSightDistance);

                            if (nCount > 0 && nIndex == 0)
                            {
                                // The first profile of a later segment is moved forward by the
                                // gap, so it does not coincide with the previous segment's last
                                // profile. With a gap of 0.010, an arc starting at station 10 gets
                                // its first profile at 10.010.
                                dMyArcLength = dMyArcLength + dOffSetAdjust;
                            }
                            if (m_MassLeg.IsLegClosed() && pLeg.Next == null && nIndex == nPointCount - 1)
                            {
                                // On a closed leg, the very last profile is pulled back by the
                                // gap, so it does not land on the first profile, which sits one
                                // gap past station 0.
                                dMyArcLength = dMyArcLength - dOffSetAdjust;
                            }
                            if (nCount == 0 && nIndex == 0)
                            {
                                // The first arc of a closed leg meets the last segment. Its
                                // incoming heading is taken from the last line's direction or the
                                // last arc's outgoing tangent, and compared with this arc's
                                // incoming tangent.
                                if (m_MassLeg.IsLegClosed())
                                {
                                    int nBeginSignedArea = 0;
                                    EPShared.eplGeoE_CalcTangentInDirOfArc(pLeg.Arc, ref dCurbBeginDirection);
                                    if (pLeg.Last.Line != null)
                                    {
                                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Last.Line.StartPnt, pLeg.Last.Line.EndPnt, ref dCurbEndDirection);
                                        nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Arc.StartPnt, pLeg.Arc.EndPnt, pLeg.Last.Line.EndPnt);
                                    }
                                    else if (pLeg.Last.Arc != null)
                                    {
                                        EPShared.eplGeoE_CalcTangentOutDirOfArc(pLeg.Last.Arc, ref dCurbEndDirection);
                                        nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Arc.StartPnt, pLeg.Arc.EndPnt, pLeg.Last.Arc.EndPnt);
                                    }

                                    if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                                    {
                                        bIsScalingPoint = true;

                                        double nOuterAngle = 0.0;
                                        // The turn angle between the two headings. Its half-angle
                                        // cosine later widens the section so that it spans the
                                        // same perpendicular width along the bisector.
                                        nOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                        double dAngleApex = 0.0;
                                        // The apex angle comes from the sweep between the outgoing
                                        // heading and the reversed incoming heading. Half of it is
                                        // turned off the incoming heading to give the section
                                        // direction, with π added when the signed area is anything
                                        // other than 1.
                                        RevitGeometry.eplGeoE_CalcSweepAngle(nBeginSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dAngleApex);
                                        if (nBeginSignedArea == 1)
                                            dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nBeginSignedArea / 2));
                                        else
                                            dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nBeginSignedArea / 2) + Math.PI);

                                        // The widening factor. A 90 degree turn gives |cos(π/4)| ≈
                                        // 0.7071, so a gutter width of 2 is laid out as about
                                        // 2.828 along the bisector. Math.Abs keeps the divisor
                                        // positive for turn angles past π.
                                        dHalfAngle = Math.Abs(Math.Cos(nOuterAngle / 2));
                                    }
                                }

                                // At the first segment, this test reduces to whether a closing
                                // miter was found. A plain section at the start station is used
                                // only when there is none.
                                if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dMyArcLength, _dStartingElevation);
                                }
                                else
                                {
                                    // The mitred start section sits at station dOffSetAdjust, one
                                    // gap past the leg start, and matches the pulled-back last
                                    // section of the closed leg.
                                    RefArray = FindReferenceArrayProfileAtStation(nCount, dOffSetAdjust, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                                }
                            }
                            else if (nIndex == nPointCount - 1)
                            {
                                // An arc that runs into a line gets a mitred end section when the
                                // headings differ. An arc that runs into another arc, or ends the
                                // leg, falls to the branch below.
                                if (pLeg.Next != null && pLeg.Next.Line != null)
                                {
                                    int nEndSignedArea = 0;
                                    EPShared.eplGeoE_CalcTangentOutDirOfArc(pLeg.Arc, ref dCurbBeginDirection);
                                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Next.Line.StartPnt, pLeg.Next.Line.EndPnt, ref dCurbEndDirection);
                                    nEndSignedArea = RevitGeometry.CalcSignedArea(pLeg.Arc.StartPnt, pLeg.Arc.EndPnt, pLeg.Next.Line.EndPnt);

                                    if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                                    {
                                        double dOuterAngle = 0.0;
                                        dOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                        double dAngleApex = 0.0;
                                        RevitGeometry.eplGeoE_CalcSweepAngle(nEndSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dAngleApex);
                                        if (nEndSignedArea == 1)
                                            dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nEndSignedArea / 2));
                                        else
                                            dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nEndSignedArea / 2) + Math.PI);

                                        // The miter is used only when the computed section
                                        // direction differs from the arc's outgoing heading.
                                        // Otherwise a plain square section is built at the arc's
                                        // end station.
                                        if (!RevitDefines.EQ(dCurbBeginDirection, dDirection))
                                        {
                                            bUseAngle = true;
                                            dAngle = Math.Abs(Math.Cos(dOuterAngle / 2));
                                            // bUseAngle and dAngle carry this direction and factor
                                            // to the next segment's first profile, so both sides
                                            // of the joint are cut on the same plane.
                                            RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dMyArcLength, true, dDirection, dAngle, _dStartingElevation);
                                        }
                                        else
                                        {
                                            RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dMyArcLength);
                                        }
                                    }
                                    else
                                    {
                                        RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dMyArcLength);
                                    }
                                }
                                else
                                {
                                    // At the last segment of a closed leg with a closing miter,
                                    // the end section reuses the start's direction and factor.
                                    // Every other end, including arc-to-arc joints, gets a plain
                                    // section.
                                    if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                                    {
                                        RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dMyArcLength);
                                    }
                                    else
                                    {
                                        RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dMyArcLength, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                                    }
                                }
                            }
                            else
                            {
                                // Middle samples and the first sample of a later arc come here. A
                                // pending miter from the previous segment is applied once, at the
                                // segment start plus the gap, and then cleared.
                                if (bUseAngle)
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dOffSetAdjust, true, dDirection, dAngle, _dStartingElevation);
                                    bUseAngle = false;
                                }
                                else
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dMyArcLength);
                                }
                            }

                            // A profile that came back empty, because its construction threw, is
                            // left out rather than appended.
                            if (RefArray != null && RefArray.Size > 0)
                            {
                                RefArrayArray.Append(RefArray);
                                RefArray = null;
                            }
                            nIndex++;
                        }
                        // Advances the station by the full arc length, so the next segment's
                        // stations continue from this arc's end.
                        dNext += dRadLength;
                    }
                    else //linear leg
                    {
                        // The first line segment gets its start section here: mitred on a closed
                        // leg whose ends turn, and otherwise plain at station 0, raised by the
                        // starting elevation.
                        if (nCount == 0)
                        {
                            if (m_MassLeg.IsLegClosed())
                            {
                                int nBeginSignedArea = 0;
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Line.StartPnt, pLeg.Line.EndPnt, ref dCurbBeginDirection);
                                if (pLeg.Last.Line != null)
                                {
                                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Last.Line.StartPnt, pLeg.Last.Line.EndPnt, ref dCurbEndDirection);
                                    nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Last.Line.EndPnt);
                                }
                                else if (pLeg.Last.Arc != null)
                                {
                                    EPShared.eplGeoE_CalcTangentOutDirOfArc(pLeg.Last.Arc, ref dCurbEndDirection);
                                    nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Last.Arc.EndPnt);
                                }

                                if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                                {
                                    bIsScalingPoint = true;

                                    double dOuterAngle = 0.0;
                                    dOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                    double dIncludedAngle = 0.0;
                                    RevitGeometry.eplGeoE_CalcSweepAngle(nBeginSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dIncludedAngle);
                                    if (nBeginSignedArea == 1)
                                        dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nBeginSignedArea / 2));
                                    else
                                        dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nBeginSignedArea / 2) + Math.PI);

                                    dHalfAngle = Math.Abs(Math.Cos(dOuterAngle / 2));
                                }
                            }

                            // Only the first segment reaches this test, so it depends on whether a
                            // closing miter exists.
                            if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nCount, dNext, _dStartingElevation);
                            }
                            else
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nCount, dOffSetAdjust, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                            }
                        }
                        else
                        {
                            // A later line starts one gap past its start station. It is mitred
                            // when the previous segment ended with a bend, which also consumes the
                            // pending miter.
                            if (bUseAngle)
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dOffSetAdjust, true, dDirection, dAngle, _dStartingElevation);
                                bUseAngle = false;
                            }
                            else
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nCount, dNext + dOffSetAdjust);
                            }
                        }
                        if (RefArray != null && RefArray.Size > 0)
                        {
                            RefArrayArray.Append(RefArray);
                            RefArray = null;
                        }

                        // dNext now holds this line's end station, where its end section is
                        // placed.
                        dNext += dRadLength;

                        if (m_MassLeg.IsLegClosed() && pLeg.Next == null)
                        {
                            // The end of a closed leg's last line is pulled back by the gap. For a
                            // closed square of four sides of 10 with a gap of 0.010, the sections
                            // span stations 0.010 to 39.990.
                            dNext = dNext - dOffSetAdjust;
                        }

                        // The heading after this line comes from the next line's direction or the
                        // next arc's incoming tangent. A turn produces a mitred end section and a
                        // pending miter for the next segment.
                        if (pLeg.Next != null)
                        {
                            int nSignedArea = 0;
                            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Line.StartPnt, pLeg.Line.EndPnt, ref dCurbBeginDirection);
                            if (pLeg.Next.Line != null)
                            {
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Next.Line.StartPnt, pLeg.Next.Line.EndPnt, ref dCurbEndDirection);
                                nSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Next.Line.EndPnt);
                            }
                            else if (pLeg.Next.Arc != null)
                            {
                                EPShared.eplGeoE_CalcTangentInDirOfArc(pLeg.Next.Arc, ref dCurbEndDirection);
                                nSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Next.Arc.EndPnt);
                            }

                            if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                            {
                                double dOuterAngle = 0.0;
                                dOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                double dIncludedAngle = 0.0;
                                RevitGeometry.eplGeoE_CalcSweepAngle(nSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dIncludedAngle);
                                if (nSignedArea == 1)
                                    dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nSignedArea / 2));
                                else
                                    dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nSignedArea / 2) + Math.PI);

                                // As with arcs, an end section is mitred only when the computed
                                // direction differs from this line's heading. Otherwise it is
                                // square.
                                if (!RevitDefines.EQ(dCurbBeginDirection, dDirection))
                                {
                                    bUseAngle = true;
                                    dAngle = Math.Abs(Math.Cos(dOuterAngle / 2));
                                    RefArray = FindReferenceArrayProfileAtStation(nCount, dNext, true, dDirection, dAngle, _dStartingElevation);
                                }
                                else
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nCount, dNext);
                                }
                            }
                            else
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nCount, dNext);
                            }
                        }
                        else
                        {
                            // The last line gets the closing miter when the leg is closed and its
                            // ends turn. Otherwise it gets a plain section at its end station.
                            if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nCount, dNext);
                            }
                            else
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nCount, dNext, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                            }
                        }
                        if (RefArray != null && RefArray.Size > 0)
                        {
                            RefArrayArray.Append(RefArray);
                            RefArray = null;
                        }
                    }
                    // Each segment that is walked adds an entry, even an empty one, which
                    // CreateLoftForm skips.
                    Legs.Add(RefArrayArray);
                    nCount++;
                }
            }

            return Legs;
        }

        private List<List<CurveLoop>> GetCurveLoopArray(double _dStartingOffset, double _dStartingElevation, int _nProcessLegSegment)
        {
            // Produces the same stations, miters and gaps as GetReferenceArrayArray, as in-memory
            // curve loops for CreateLoftGeometry, with no model curves created. Its single-segment
            // mode differs: earlier segments are built in full and then dropped.
            List<List<CurveLoop>> Legs = new List<List<CurveLoop>>();
            List<CurveLoop> RefArrayArray = null;
            CurveLoop CurveLoopArray = null;
            Eps_Leg pLeg = null;
            double dRadLength = 0.0;
            double dNext = 0.0, dOffSetAdjust = m_dOffsetAdjust;
            double dCurbBeginDirection = 0.0, dCurbEndDirection = 0.0, dCurbDirectionAdjust = 0.0, dDirection = 0.0;
            double dHalfAngle = 0.0;
            bool bIsScalingPoint = false;
            bool bUseAngle = false;
            double dAngle = 0.0;
            int nCount = 0;

            if (m_MassLeg != null)
            {
                pLeg = m_MassLeg;
                for (; pLeg != null; pLeg = pLeg.Next)
                {
                    // Single-segment mode: earlier segments are walked too, for the station and a
                    // miter carried to the requested one, which alone is kept.
                    if (_nProcessLegSegment > -1)
                    {
                        if (nCount > _nProcessLegSegment)
                        {
                            break;
                        }
                    }
                    RefArrayArray = new List<CurveLoop>();
                    dRadLength = RevitGeometry.eplGeoE_CalcLegLength(pLeg);
                    // Arc sampling, gap shifts and joint miters follow the same rules as in
                    // GetReferenceArrayArray, so both paths give matching sections at each
                    // station.
                    if (pLeg.Arc != null)
                    {
                        Autodesk.Revit.DB.Arc pCurb = pLeg.Arc.RevitArc(m_MassDocument);
                        double dMyArcLength = 0.0;
                        double dLineOfSightDistance = 0.0;
                        int nIndex = 0;
                        int nPointCount = 0;
                        List<XYZ> pnts = pCurb.Tessellate().ToList();
                        nPointCount = pnts.Count;
                        foreach (XYZ pnt in pnts)
                        {
                            Eps_Point tmpCenterlinePoint = new Eps_Point(pnt);

                            // Keeps the same sample points: indices 0, 1, every fifth and the
                            // last. For 12 points that is 0, 1, 5, 10 and 11.
                            if (nIndex % 5 != 0 && nIndex != 1 && nIndex != nPointCount - 1)
                            {
                                nIndex++;
                                continue;
                            }
                            EPShared.eplGeoE_CalcStationOffsetAlongArc(tmpCenterlinePoint, pLeg.Arc, ref dMyArcLength, ref dLineOfSightDistance);

                            if (nCount > 0 && nIndex == 0)
                            {
                                // Moves a later segment's first station forward by the gap, as in
                                // the reference version.
                                dMyArcLength = dMyArcLength + dOffSetAdjust;
                            }
                            if (m_MassLeg.IsLegClosed() && pLeg.Next == null && nIndex == nPointCount - 1)
                            {
                                dMyArcLength = dMyArcLength - dOffSetAdjust;
                            }
                            if (nCount == 0 && nIndex == 0)
                            {
                                if (m_MassLeg.IsLegClosed())
                                {
                                    int nBeginSignedArea = 0;
                                    EPShared.eplGeoE_CalcTangentInDirOfArc(pLeg.Arc, ref dCurbBeginDirection);
                                    if (pLeg.Last.Line != null)
                                    {
                                        EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Last.Line.StartPnt, pLeg.Last.Line.EndPnt, ref dCurbEndDirection);
                                        nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Arc.StartPnt, pLeg.Arc.EndPnt, pLeg.Last.Line.EndPnt);
                                    }
                                    else if (pLeg.Last.Arc != null)
                                    {
                                        EPShared.eplGeoE_CalcTangentOutDirOfArc(pLeg.Last.Arc, ref dCurbEndDirection);
                                        nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Arc.StartPnt, pLeg.Arc.EndPnt, pLeg.Last.Arc.EndPnt);
                                    }

                                    if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                                    {
                                        bIsScalingPoint = true;

                                        double nOuterAngle = 0.0;
                                        nOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                        double dAngleApex = 0.0;
                                        RevitGeometry.eplGeoE_CalcSweepAngle(nBeginSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dAngleApex);
                                        if (nBeginSignedArea == 1)
                                            dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nBeginSignedArea / 2));
                                        else
                                            dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nBeginSignedArea / 2) + Math.PI);

                                        dHalfAngle = Math.Abs(Math.Cos(nOuterAngle / 2));
                                    }
                                }

                                if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                                {
                                    CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dMyArcLength, _dStartingElevation);
                                }
                                else
                                {
                                    // The closing miter for the first arc of a closed leg, placed
                                    // one gap past station 0.
                                    CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dOffSetAdjust, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                                }
                            }
                            else if (nIndex == nPointCount - 1)
                            {
                                if (pLeg.Next != null && pLeg.Next.Line != null)
                                {
                                    int nEndSignedArea = 0;
                                    EPShared.eplGeoE_CalcTangentOutDirOfArc(pLeg.Arc, ref dCurbBeginDirection);
                                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Next.Line.StartPnt, pLeg.Next.Line.EndPnt, ref dCurbEndDirection);
                                    nEndSignedArea = RevitGeometry.CalcSignedArea(pLeg.Arc.StartPnt, pLeg.Arc.EndPnt, pLeg.Next.Line.EndPnt);

                                    if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                                    {
                                        double dOuterAngle = 0.0;
                                        dOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                        double dAngleApex = 0.0;
                                        RevitGeometry.eplGeoE_CalcSweepAngle(nEndSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dAngleApex);
                                        if (nEndSignedArea == 1)
                                            dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nEndSignedArea / 2));
                                        else
                                            dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dAngleApex * nEndSignedArea / 2) + Math.PI);

                                        if (!RevitDefines.EQ(dCurbBeginDirection, dDirection))
                                        {
                                            bUseAngle = true;
                                            dAngle = Math.Abs(Math.Cos(dOuterAngle / 2));
                                            // A mitred arc end into a line, which also stores the
                                            // pending miter for that line's first section.
                                            CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dMyArcLength, true, dDirection, dAngle, _dStartingElevation);
                                        }
                                        else
                                        {
                                            CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dMyArcLength);
                                        }
                                    }
                                    else
                                    {
                                        CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dMyArcLength);
                                    }
                                }
                                else
                                {
                                    if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                                    {
                                        CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dMyArcLength);
                                    }
                                    else
                                    {
                                        CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dMyArcLength, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                                    }
                                }
                            }
                            else
                            {
                                if (bUseAngle)
                                {
                                    // A pending miter is applied to the first section of this arc
                                    // and then cleared.
                                    CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dOffSetAdjust, true, dDirection, dAngle, _dStartingElevation);
                                    bUseAngle = false;
                                }
                                else
                                {
                                    CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dMyArcLength);
                                }
                            }

                            // Loops are checked only for null, so a loop from a profile build that
                            // threw part-way is still added.
                            if (CurveLoopArray != null)
                            {
                                RefArrayArray.Add(CurveLoopArray);
                                CurveLoopArray = null;
                            }
                            nIndex++;
                        }
                        dNext += dRadLength;
                    }
                    else //linear leg
                    {
                        // The start section of the first line: mitred for a closed leg whose ends
                        // turn, otherwise plain at station 0 with the starting elevation.
                        if (nCount == 0)
                        {
                            if (m_MassLeg.IsLegClosed())
                            {
                                int nBeginSignedArea = 0;
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Line.StartPnt, pLeg.Line.EndPnt, ref dCurbBeginDirection);
                                if (pLeg.Last.Line != null)
                                {
                                    EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Last.Line.StartPnt, pLeg.Last.Line.EndPnt, ref dCurbEndDirection);
                                    nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Last.Line.EndPnt);
                                }
                                else if (pLeg.Last.Arc != null)
                                {
                                    EPShared.eplGeoE_CalcTangentOutDirOfArc(pLeg.Last.Arc, ref dCurbEndDirection);
                                    nBeginSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Last.Arc.EndPnt);
                                }

                                if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                                {
                                    bIsScalingPoint = true;

                                    double dOuterAngle = 0.0;
                                    dOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                    double dIncludedAngle = 0.0;
                                    RevitGeometry.eplGeoE_CalcSweepAngle(nBeginSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dIncludedAngle);
                                    if (nBeginSignedArea == 1)
                                        dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nBeginSignedArea / 2));
                                    else
                                        dCurbDirectionAdjust = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nBeginSignedArea / 2) + Math.PI);

                                    dHalfAngle = Math.Abs(Math.Cos(dOuterAngle / 2));
                                }
                            }

                            if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                            {
                                CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext, _dStartingElevation);
                            }
                            else
                            {
                                CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dOffSetAdjust, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                            }
                        }
                        else
                        {
                            if (bUseAngle)
                            {
                                // A later line's start section, one gap past its start, mitred
                                // when the previous segment ended with a bend.
                                CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dOffSetAdjust, true, dDirection, dAngle, _dStartingElevation);
                                bUseAngle = false;
                            }
                            else
                            {
                                CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext + dOffSetAdjust);
                            }
                        }
                        if (CurveLoopArray != null)
                        {
                            RefArrayArray.Add(CurveLoopArray);
                            CurveLoopArray = null;
                        }

                        dNext += dRadLength;

                        // The closing end of a closed leg is pulled back by the gap, as in the
                        // reference version.
                        if (m_MassLeg.IsLegClosed() && pLeg.Next == null)
                        {
                            dNext = dNext - dOffSetAdjust;
                        }

                        if (pLeg.Next != null)
                        {
                            int nSignedArea = 0;
                            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Line.StartPnt, pLeg.Line.EndPnt, ref dCurbBeginDirection);
                            if (pLeg.Next.Line != null)
                            {
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(pLeg.Next.Line.StartPnt, pLeg.Next.Line.EndPnt, ref dCurbEndDirection);
                                nSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Next.Line.EndPnt);
                            }
                            else if (pLeg.Next.Arc != null)
                            {
                                EPShared.eplGeoE_CalcTangentInDirOfArc(pLeg.Next.Arc, ref dCurbEndDirection);
                                nSignedArea = RevitGeometry.CalcSignedArea(pLeg.Line.StartPnt, pLeg.Line.EndPnt, pLeg.Next.Arc.EndPnt);
                            }

                            if (!RevitDefines.EQ(dCurbBeginDirection, dCurbEndDirection))
                            {
                                double dOuterAngle = 0.0;
                                dOuterAngle = EPShared.eplGeoE_NormalizeRadians(dCurbEndDirection - dCurbBeginDirection);

                                double dIncludedAngle = 0.0;
                                RevitGeometry.eplGeoE_CalcSweepAngle(nSignedArea, dCurbEndDirection, EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection + Math.PI), ref dIncludedAngle);
                                if (nSignedArea == 1)
                                    dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nSignedArea / 2));
                                else
                                    dDirection = EPShared.eplGeoE_NormalizeRadians(dCurbBeginDirection - (dIncludedAngle * nSignedArea / 2) + Math.PI);

                                if (!RevitDefines.EQ(dCurbBeginDirection, dDirection))
                                {
                                    bUseAngle = true;
                                    dAngle = Math.Abs(Math.Cos(dOuterAngle / 2));
                                    // A mitred end section at the joint, carried forward through
                                    // bUseAngle.
                                    CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext, true, dDirection, dAngle, _dStartingElevation);
                                }
                                else
                                {
                                    CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext);
                                }
                            }
                            else
                            {
                                CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext);
                            }
                        }
                        else
                        {
                            if (!((nCount == 0 || pLeg.Next == null) && bIsScalingPoint))
                            {
                                CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext);
                            }
                            else
                            {
                                // The closing end section of a closed leg, which reuses the
                                // start's direction and widening factor.
                                CurveLoopArray = FindCurveLoopProfileAtStation(nCount, dNext, true, dCurbDirectionAdjust, dHalfAngle, _dStartingElevation);
                            }
                        }
                        if (CurveLoopArray != null)
                        {
                            RefArrayArray.Add(CurveLoopArray);
                            CurveLoopArray = null;
                        }
                    }
                    // With -1, every walked segment is kept. With index k, segments 0 to k-1 are
                    // built and discarded, segment k is kept, and the loop stops at the next pass,
                    // so NewBlend's retry finds that segment at position 0.
                    if (nCount >= _nProcessLegSegment)
                    {
                        Legs.Add(RefArrayArray);
                    }
                    nCount++;
                }
            }

            return Legs;
        }

        private ReferenceArray FindReferenceArrayProfileAtStation(int _nDocIndex, double _dStation)
        {
            // The plainest form: zero lateral offset, zero added elevation, no direction and a
            // widening factor of 1, so dimensions are used unscaled.
            return FindReferenceArrayProfileAtStation(_nDocIndex, _dStation, 0.0, 0.0, false, 0.0, 1.0);
        }

        private CurveLoop FindCurveLoopProfileAtStation(int _nDocIndex, double _dStation)
        {
            // Curve-loop form of the same defaults: zero offset and elevation, a square section,
            // no widening.
            return FindCurveLoopProfileAtStation(_nDocIndex, _dStation, 0.0, 0.0, false, 0.0, 1.0);
        }

        private ReferenceArray FindReferenceArrayProfileAtStation(int _nDocIndex, double _dStation, double _dStartElevation)
        {
            // Like the two-argument form, but raises every corner by _dStartElevation. The
            // two-argument form adds no elevation.
            return FindReferenceArrayProfileAtStation(_nDocIndex, _dStation, 0.0, _dStartElevation, false, 0.0, 1.0);
        }
        private CurveLoop FindCurveLoopProfileAtStation(int _nDocIndex, double _dStation, double _dStartElevation)
        {
            // Curve-loop form with a starting elevation and no direction or widening.
            return FindCurveLoopProfileAtStation(_nDocIndex, _dStation, 0.0, _dStartElevation, false, 0.0, 1.0);
        }

        private ReferenceArray FindReferenceArrayProfileAtStation(int _nDocIndex, double _dStation, bool _bUseDirection, double _dDirection, double _dAdjustDistance, double _dStartElevation)
        {
            // Mitred form. The corners are laid out along _dDirection from the centerline point,
            // and the widths are divided by _dAdjustDistance, with the lateral base offset fixed
            // at 0.
            return FindReferenceArrayProfileAtStation(_nDocIndex, _dStation, 0.0, _dStartElevation, _bUseDirection, _dDirection, _dAdjustDistance);
        }
        private CurveLoop FindCurveLoopProfileAtStation(int _nDocIndex, double _dStation, bool _bUseDirection, double _dDirection, double _dAdjustDistance, double _dStartElevation)
        {
            // Mitred curve-loop form with the same fixed zero base offset.
            return FindCurveLoopProfileAtStation(_nDocIndex, _dStation, 0.0, _dStartElevation, _bUseDirection, _dDirection, _dAdjustDistance);
        }

        /// <summary>
        /// Builds one cross-section at a station as model curves in the mass document and returns
        /// their references as a loft profile. Corners closer than 0.0025 in 3D are not joined, so
        /// degenerate edges are dropped and the loop may have fewer than six sides.
        /// </summary>
        public ReferenceArray FindReferenceArrayProfileAtStation(int _nDocIndex, double _dStation, double _dStartingOffset, double _dStartingElevation, bool _bUseDirection, double _dDirection, double _dAdjustDistance)
        {
            ReferenceArray RefArray = new ReferenceArray();
            CurveArray CurveArray = new CurveArray();

            try
            {
                // All six corners share the same station, base offset, elevation and miter, so
                // they lie in one vertical section plane.
                Eps_Point InnerSubgradeEdge = CalcTemplateOffsets(CurbOffsetPoint.InnerSubgradeEdge, _dStation, _dStartingOffset, _dStartingElevation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point OuterSubgradeEdge = CalcTemplateOffsets(CurbOffsetPoint.OuterSubgradeEdge, _dStation, _dStartingOffset, _dStartingElevation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point BackOfCurbEdge = CalcTemplateOffsets(CurbOffsetPoint.BackOfCurbEdge, _dStation, _dStartingOffset, _dStartingElevation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point TopOfCurbEdge = CalcTemplateOffsets(CurbOffsetPoint.TopOfCurbEdge, _dStation, _dStartingOffset, _dStartingElevation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point FlowlineEdge = CalcTemplateOffsets(CurbOffsetPoint.FlowlineEdge, _dStation, _dStartingOffset, _dStartingElevation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point GutterEdge = CalcTemplateOffsets(CurbOffsetPoint.GutterEdge, _dStation, _dStartingOffset, _dStartingElevation, _bUseDirection, _dDirection, _dAdjustDistance);

                Autodesk.Revit.DB.Line pLine = null;

                // With the default internal-point mode and a subgrade depth of 0, the gutter edge
                // and the inner subgrade edge coincide. That closing edge is then skipped and the
                // profile has five sides.
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(GutterEdge, FlowlineEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(GutterEdge.XYZ, FlowlineEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(FlowlineEdge, TopOfCurbEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(FlowlineEdge.XYZ, TopOfCurbEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                // The top-of-curb and back-of-curb corners share an elevation. They coincide, and
                // that edge is dropped, when the curb offset equals the curb width.
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(TopOfCurbEdge, BackOfCurbEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(TopOfCurbEdge.XYZ, BackOfCurbEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(BackOfCurbEdge, OuterSubgradeEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(BackOfCurbEdge.XYZ, OuterSubgradeEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(OuterSubgradeEdge, InnerSubgradeEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(OuterSubgradeEdge.XYZ, InnerSubgradeEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(InnerSubgradeEdge, GutterEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(InnerSubgradeEdge.XYZ, GutterEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }

                // The curves are first joined into a CurveLoop only to get the section's plane.
                // Appending requires each curve to start where the previous one ended, which the
                // fixed corner order provides.
                CurveLoop theCurveLoopArray = new CurveLoop();
                foreach (Autodesk.Revit.DB.Curve pCurve in CurveArray)
                {
                    theCurveLoopArray.Append(pCurve);
                }

                Plane thePlane = theCurveLoopArray.GetPlane();
                // A sketch plane is created per profile in the mass document. Each call therefore
                // adds elements, including calls made again during loft retries.
                SketchPlane theSketchPlane = SketchPlane.Create(m_MassDocument, thePlane);
                ModelCurve pModelCurve = null;

                foreach (Curve pCurve in CurveArray)
                {
                    pModelCurve = m_MassDocument.FamilyCreate.NewModelCurve(pCurve, theSketchPlane);
                    // The loft is made from references to the model curves, not from the raw
                    // curves, which is what NewLoftForm takes.
                    RefArray.Append(pModelCurve.GeometryCurve.Reference);
                }
            }
            catch (Exception) { }

            // If anything above threw, the exception is swallowed and the references collected so
            // far are returned, often none. Callers keep only arrays with a size above zero.
            return RefArray;
        }

        public CurveLoop FindCurveLoopProfileAtStation(int _nDocIndex,
                                           double     _dStation,
                                           double     _dStartingOffset,
                                           double     _dStartingElevation,
                                           bool       _bUseDirection,
                                           double     _dDirection,
                                           double     _dAdjustDistance)
        {
            // The curve-loop counterpart of FindReferenceArrayProfileAtStation. It uses the same
            // corners, order and 0.0025 duplicate test, but creates no document elements.
            CurveLoop CurveLoopArray = new CurveLoop();
            CurveArray CurveArray = new CurveArray();

            try
            {
                Eps_Point InnerSubgradeEdge = CalcTemplateOffsets(CurbOffsetPoint.InnerSubgradeEdge,
                                                                  _dStation,
                                                                  _dStartingOffset,
                                                                  _dStartingElevation,
                                                                  _bUseDirection,
                                                                  _dDirection,
                                                                  _dAdjustDistance);

                Eps_Point OuterSubgradeEdge = CalcTemplateOffsets(CurbOffsetPoint.OuterSubgradeEdge,
                                                                  _dStation,
                                                                  _dStartingOffset,
                                                                  _dStartingElevation,
                                                                  _bUseDirection,
                                                                  _dDirection,
                                                                  _dAdjustDistance);

                Eps_Point BackOfCurbEdge = CalcTemplateOffsets(CurbOffsetPoint.BackOfCurbEdge,
                                                               _dStation,
                                                               _dStartingOffset,
                                                               _dStartingElevation,
                                                               _bUseDirection,
                                                               _dDirection,
                                                               _dAdjustDistance);

                Eps_Point TopOfCurbEdge = CalcTemplateOffsets(CurbOffsetPoint.TopOfCurbEdge,
                                                              _dStation,
                                                              _dStartingOffset,
                                                              _dStartingElevation,
                                                              _bUseDirection,
                                                              _dDirection,
                                                              _dAdjustDistance);

                Eps_Point FlowlineEdge = CalcTemplateOffsets(CurbOffsetPoint.FlowlineEdge,
                                                             _dStation,
                                                             _dStartingOffset,
                                                             _dStartingElevation,
                                                             _bUseDirection,
                                                             _dDirection,
                                                             _dAdjustDistance);

                Eps_Point GutterEdge = CalcTemplateOffsets(CurbOffsetPoint.GutterEdge,
                                                           _dStation,
                                                           _dStartingOffset,
                                                           _dStartingElevation,
                                                           _bUseDirection,
                                                           _dDirection,
                                                           _dAdjustDistance);

                Autodesk.Revit.DB.Line pLine = null;

                // Each edge is added only when its corners differ by more than 0.0025. With a zero
                // subgrade depth in internal-point mode, the inner-subgrade-to-gutter edge is
                // omitted.
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(GutterEdge, FlowlineEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(GutterEdge.XYZ, FlowlineEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(FlowlineEdge, TopOfCurbEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(FlowlineEdge.XYZ, TopOfCurbEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(TopOfCurbEdge, BackOfCurbEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(TopOfCurbEdge.XYZ, BackOfCurbEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(BackOfCurbEdge, OuterSubgradeEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(BackOfCurbEdge.XYZ, OuterSubgradeEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(OuterSubgradeEdge, InnerSubgradeEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(OuterSubgradeEdge.XYZ, InnerSubgradeEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(InnerSubgradeEdge, GutterEdge, 0.0025))
                {
                    pLine = RevitUtility.CreateLine(InnerSubgradeEdge.XYZ, GutterEdge.XYZ, true);
                    CurveArray.Append(pLine);
                }

                // Appending requires contiguous curves. The corner order makes each edge start
                // where the previous one ended.
                foreach (Curve pCurve in CurveArray)
                {
                    CurveLoopArray.Append(pCurve);
                }
            }
            catch (Exception) { }

            // On an exception the loop is returned as far as it was built, possibly empty, with no
            // error reported.
            return CurveLoopArray;
        }
        //    ============================================================================
        //    Function:     CalcTemplateOffsets
        //
        //    Description:  returns a 3D point on the respective side of the Curb template
        //
        //    ============================================================================
        private Eps_Point CalcTemplateOffsets(CurbOffsetPoint _CurbOffsetPoint, double _dStation, double _dStartingOffset, double _dStartingElevation, bool _bUseDirection, double _dDirection, double _dAdjustDistance)
        {
            // Returns one corner of the section at a station. It takes a lateral offset and an
            // added elevation for the corner, and places the point either straight off the leg or
            // along a miter direction. Worked case: internal mode, right curb, defaults and zero
            // slopes and depth give corners (offset, height) of gutter (0,0), flowline (2,0), top
            // of curb (2.2,0.5), back of curb (3,0.5), outer subgrade (3,0) and inner subgrade
            // (0,0).
            Eps_Point pnt = new Eps_Point();
            // Only horizontal distances are divided by the widening factor. A factor of 0.7071
            // turns a gutter width of 2 into 2.828, while heights and depths stay unscaled.
            double dGutterWidth = m_dGutterWidth / _dAdjustDistance;
            double dCurbWidth = m_dCurbWidth / _dAdjustDistance;
            double dCurbOffset = m_dCurbOffset / _dAdjustDistance;
            double nSideMultiplier = 1.0;
            double dStartingOffset = _dStartingOffset / _dAdjustDistance;
            double dStartingElevation = _dStartingElevation;

            // A left curb flips the sign of every lateral step below. The base offset itself is
            // not flipped.
            if (m_bIsLeftCurb)
                nSideMultiplier = nSideMultiplier * -1.0;

            switch (_CurbOffsetPoint)
            {
                case CurbOffsetPoint.GutterEdge:
                    // In internal mode the gutter edge is the base point itself. In the other mode
                    // it lies the full gutter plus curb width back from the base. For the defaults
                    // with zero slope, that is 3 inward and 0.5 down.
                    if (m_bUseInternalPoint == false)
                    {
                        // GutterEdge offset from street's centerline in respect to CurbMassForm
                        dStartingOffset = dStartingOffset - (nSideMultiplier * (dGutterWidth + dCurbWidth));
                        // GutterEdge height in respect to CurbMassForm
                        dStartingElevation = dStartingElevation - (m_dCurbHeight - dGutterWidth * m_dGutterSlope);
                    }
                    break;
                case CurbOffsetPoint.FlowlineEdge:
                    // In internal mode the flowline lies one gutter width out and drops by width
                    // times gutter slope. In the other mode it lies one curb width back and one
                    // curb height below the base.
                    if (m_bUseInternalPoint == true)
                    {
                        // FlowlineEdge offset from street's centerline in respect to CurbMassForm
                        dStartingOffset = dStartingOffset + (nSideMultiplier * dGutterWidth);
                        // FlowlineEdge height from street's centerline in respect to CurbMassForm
                        dStartingElevation = dStartingElevation - (dGutterWidth * m_dGutterSlope);
                    }
                    else
                    {
                        dStartingOffset = dStartingOffset - (nSideMultiplier * dCurbWidth);
                        dStartingElevation = dStartingElevation - m_dCurbHeight;
                    }
                    break;
                case CurbOffsetPoint.TopOfCurbEdge:
                    // The curb top lies one curb height above the flowline, out by the gutter
                    // width plus the curb offset. In the other mode it lies at base height, curb
                    // width minus curb offset back; for the defaults that is 0.8.
                    if (m_bUseInternalPoint == true)
                    {
                        // TopOfCurbEdge offset from street's centerline in respect to CurbMassForm
                        dStartingOffset = dStartingOffset + (nSideMultiplier * (dGutterWidth + dCurbOffset));
                        // TopOfCurbEdge height from street's centerline in respect to CurbMassForm
                        dStartingElevation = dStartingElevation + (m_dCurbHeight - dGutterWidth * m_dGutterSlope);
                    }
                    else
                    {
                        dStartingOffset = dStartingOffset - (nSideMultiplier * (dCurbWidth - dCurbOffset));
                    }
                    break;
                case CurbOffsetPoint.BackOfCurbEdge:
                    // In internal mode the back of curb is at the full gutter plus curb width, at
                    // top-of-curb height. In the other mode it is the base point itself.
                    if (m_bUseInternalPoint == true)
                    {
                        // BackOfCurbEdge offset from street's centerline in respect to CurbMassForm
                        dStartingOffset = dStartingOffset + (nSideMultiplier * (dGutterWidth + dCurbWidth));
                        // BackOfCurbEdge height from street's centerline in respect to CurbMassForm
                        dStartingElevation = dStartingElevation + (m_dCurbHeight - dGutterWidth * m_dGutterSlope);
                    }
                    break;
                case CurbOffsetPoint.OuterSubgradeEdge:
                    // In internal mode the outer subgrade sits below the back of curb by the
                    // subgrade depth plus the full width times the subgrade slope. In the other
                    // mode it sits straight below the base by curb height plus subgrade depth.
                    if (m_bUseInternalPoint == true)
                    {
                        // OuterSubgradeEdge offset from street's centerline in respect to CurbMassForm
                        dStartingOffset = dStartingOffset + (nSideMultiplier * (dGutterWidth + dCurbWidth));
                        // OuterSubgradeEdge height from street's centerline in respect to CurbMassForm
                        dStartingElevation = dStartingElevation - (m_dSubgradeDepth + (dGutterWidth + dCurbWidth) * m_dSubgradeSlope);
                    }
                    else
                    {
                        dStartingElevation = dStartingElevation - (m_dCurbHeight + m_dSubgradeDepth);
                    }
                    break;
                case CurbOffsetPoint.InnerSubgradeEdge:
                    // In internal mode the inner subgrade sits straight below the gutter edge by
                    // the subgrade depth. In the other mode it is placed back under the gutter,
                    // and its drop is reduced by the full width times the gutter slope.
                    if (m_bUseInternalPoint == true)
                    {
                        // InnerSubgradeEdge height from street's centerline in respect to CurbMassForm
                        dStartingElevation = dStartingElevation - m_dSubgradeDepth;
                    }
                    else
                    {
                        // InnerSubgradeEdge offset from street's centerline in respect to CurbMassForm
                        dStartingOffset = dStartingOffset - (nSideMultiplier * (dGutterWidth + dCurbWidth));
                        // InnerSubgradeEdge height from street's centerline in respect to CurbMassForm
                        dStartingElevation = dStartingElevation - (m_dSubgradeDepth + m_dCurbHeight - (dGutterWidth + dCurbWidth) * m_dGutterSlope);
                    }
                    break;
            }

            // Without a miter, the leg routine places the point at the signed offset perpendicular
            // to the leg at this station.
            if (!_bUseDirection)
                RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, _dStation, dStartingOffset, ref pnt);
            else
            {
                Eps_Point pnt1 = new Eps_Point();
                RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, _dStation, 0.0, ref pnt1);
                // A miter direction is a single heading, so a negative offset is turned into a
                // positive distance along the reversed heading. For example, -3 toward a heading
                // of 0 becomes 3 toward π.
                if (dStartingOffset < 0.0)
                {
                    dStartingOffset = Math.Abs(dStartingOffset);
                    _dDirection = EPShared.eplGeoE_NormalizeRadians(_dDirection + Math.PI);
                }
                EPShared.eplGeoE_CalcPolarToXY(pnt1, _dDirection, dStartingOffset, ref pnt);
            }

            // The corner's height is added to the z of the point found on the leg, rather than
            // replacing it.
            pnt.z += dStartingElevation;

            return pnt;
        }


        /// <summary>
        /// Exposes the family type given to the constructor, which may be null. NewBlend reads the
        /// curb material through it.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol CurbFamilySymbol { get { return m_CurbFamilySymbol; } }
    }
}
