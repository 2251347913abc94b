/*
 * Builds retaining wall geometry along a chain of legs. A rectangular cross-section, as wide and
 * high as the family symbol says and hung from a fixed elevation, is placed at stations along each
 * leg and lofted leg by leg. Two paths share the same station walk. CreateLoftFormWithParameters
 * turns profiles into model curves and loft forms in m_MassDocument, then ties their material and
 * subcategory to the family. CreateElement lofts free CurveLoops into solids and wraps them in one
 * DirectShape. Both walks advance a running station, nudge profiles off shared corners by
 * m_dOffsetAdjust and mitre them at turns; that field is also raised by the retry logic and reset
 * after each successful loft, so it is state shared by all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.ComponentModel;
using System.Security.Principal;
using System.Windows.Forms;
using DraviLix;
using Form = Autodesk.Revit.DB.Form;

namespace DraviLix
{
    /// <summary>
    /// Builds the retaining wall mass geometry along a leg.
    /// </summary>
    public class RetainingWallForm : BaseForm
    {
        /// <summary>
        /// Corners of the wall's cross-section. The two edges sit at m_dElevation and the two
        /// subgrade edges m_dHeight below it. CalcTemplateOffsets turns each corner into a point.
        /// </summary>
        enum RetainingWallOffsetPoint
        {
            LeftEdge,
            LeftSubgradeEdge,
            RightEdge,
            RightSubgradeEdge
        }

        /// <summary>
        /// Wall height in Revit internal units, read from the family symbol. It stays 0 if the
        /// symbol or its height parameter is missing, which puts the subgrade corners at the same
        /// level as the top corners.
        /// </summary>
        private double m_dHeight;
        /// <summary>
        /// Full wall width. Each side edge is offset half of it from the leg, and more at mitred
        /// corners.
        /// </summary>
        private double m_dWidth;
        /// <summary>
        /// Added to the z of every profile point. The wall top sits here and its base m_dHeight
        /// lower.
        /// </summary>
        private double m_dElevation;
        private FamilySymbol m_RetainingWallFamilySymbol;

        public RetainingWallForm(FamilySymbol _FamilySymbol, Eps_Leg _CurrentLeg, double _dElevation)
            : base(_CurrentLeg)
        {
            m_dHeight = 0.0;
            m_dWidth = 0.0;
            m_dElevation = _dElevation;
            m_RetainingWallFamilySymbol = _FamilySymbol;
            // Width and height are copied from the symbol's parameters once, here, so later
            // changes to the symbol's values are not seen by this object.
            if (_FamilySymbol != null)
            {
                Parameter ParamWidth = _FamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallWidthParameter);
                if (ParamWidth != null)
                {
                    m_dWidth = ParamWidth.AsDouble();
                }
                Parameter ParamHeight = _FamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallHeightParameter);
                if (ParamHeight != null)
                {
                    m_dHeight = ParamHeight.AsDouble();
                }
            }
        }

        /// <summary>
        /// Creates one solid loft form per leg from the profile references, with a progress bar
        /// that steps once per leg. The result is all or nothing: at the first leg whose loft
        /// cannot be made, the list is cleared, the error is shown and an empty list is returned.
        /// </summary>
        private List<Form> CreateLoftForm()
        {
            List<Form> FormArray = new List<Form>();

            m_ProgressBarForm = new ProgressBarForm();
            m_ProgressBarForm.ShowForm();
            m_ProgressBarForm.Refresh();

            m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarCreatingRetainingWallMassMessage");
            m_ProgressBarForm.MinValue = 0;
            // Max stays 0 while the profiles are built, because the leg count is only known once
            // GetReferenceArrayArray returns.
            m_ProgressBarForm.MaxValue = 0;

            // Builds every leg's profiles in one pass. This already creates sketch planes and
            // model curves in the mass document.
            List<ReferenceArrayArray> ReferenceArrayArray = GetReferenceArrayArray();

            m_ProgressBarForm.MinValue = 0;
            m_ProgressBarForm.MaxValue = ReferenceArrayArray.Count;

            Form NewForm = null;

            for (int i = 0; i < ReferenceArrayArray.Count; i++)
            {
                // Null or empty entries, for legs that yielded no usable profile, are skipped but
                // still advance the progress bar, so the bar reaches the leg count.
                if (ReferenceArrayArray[i] != null && ReferenceArrayArray[i].Size > 0)
                {
                    string strErrorMessage = string.Empty;
                    NewForm = NewLoftForm(ReferenceArrayArray[i], i, ref strErrorMessage);
                    if (NewForm == null)
                    {
                        // Aborts the container's current transaction, which holds the curves and
                        // forms made so far in this run, then begins a new one.
                        m_TransactionContainer.AbortTransaction();
                        m_TransactionContainer.BeginTransaction();

                        m_ProgressBarForm.SetMaxValue();
                        // The bar is filled and held for 300 ms before closing, on the error path
                        // as on the normal one.
                        System.Threading.Thread.Sleep(300);
                        m_ProgressBarForm.Close();
                        FormArray.Clear();

                        RevitMessageBox.Show(strErrorMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);

                        return FormArray;
                    }
                    FormArray.Add(NewForm);
                }
                m_ProgressBarForm.UpdateProgressBar(1);
            }

            m_ProgressBarForm.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            m_ProgressBarForm.Close();

            return FormArray;
        }

        /// <summary>
        /// Lofts each leg's CurveLoops into a free Solid. It uses the same progress handling and
        /// all-or-nothing result as CreateLoftForm. On failure it only closes the bar and reports
        /// the message; no transaction is aborted here.
        /// </summary>
        private List<Solid> CreateBlends(Document doc)
        {
            List<Solid> SolidList = new List<Solid>();

            m_ProgressBarForm = new ProgressBarForm();
            m_ProgressBarForm.ShowForm();
            m_ProgressBarForm.Refresh();

            m_ProgressBarForm.Message = EPShared.LocalRM.GetString("ProgressBarCreatingRetainingWallMassMessage");
            m_ProgressBarForm.MinValue = 0;
            m_ProgressBarForm.MaxValue = 0;

            // One list of CurveLoops per leg, in leg order, each list ordered by station.
            List<List<CurveLoop>> CurveLoopArray = GetCurveLoopArrayArray();

            m_ProgressBarForm.MinValue = 0;
            m_ProgressBarForm.MaxValue = CurveLoopArray.Count;

            Solid Solid = null;

            for (int i = 0; i < CurveLoopArray.Count; i++)
            {
                // Legs without loops are skipped, but the progress bar still steps for them.
                if (CurveLoopArray[i] != null && CurveLoopArray[i].Count > 0)
                {
                    string strErrorMessage = string.Empty;
                    Solid = NewRetainingWallBlend(doc, CurveLoopArray[i], i, ref strErrorMessage);
                    if (Solid == null)
                    {
                        m_ProgressBarForm.SetMaxValue();
                        System.Threading.Thread.Sleep(300);
                        m_ProgressBarForm.Close();
                        SolidList.Clear();

                        RevitMessageBox.Show(strErrorMessage, EPShared.LocalRM.GetString("Error"), MessageBoxIcon.Error);

                        return SolidList;
                    }
                    SolidList.Add(Solid);
                }
                m_ProgressBarForm.UpdateProgressBar(1);
            }
            m_ProgressBarForm.SetMaxValue();
            System.Threading.Thread.Sleep(300);
            m_ProgressBarForm.Close();

            return SolidList;
        }

        /// <summary>
        /// Makes a solid loft form (the first argument is true) through the leg's profile
        /// references. A failure whose message matches Revit's "not permitted in this type of
        /// family" text, compared case-insensitively, ends at once with the template message. Any
        /// other InvalidOperationException raises m_dOffsetAdjust by 0.005 while it is below 0.03,
        /// rebuilds only this segment's references and calls itself again. Other exception types
        /// are not caught.
        /// </summary>
        private Form NewLoftForm(ReferenceArrayArray _WallReferenceArrayArray, int _nProcessLegSegment, ref string _strErrorMessage)
        {
            Form Retval = null;

            try
            {
                Retval = m_MassDocument.FamilyCreate.NewLoftForm(true, _WallReferenceArrayArray);

                // Resets the nudge after a success, so the next leg starts from 0.01 no matter how
                // many retries this one needed.
                m_dOffsetAdjust = 0.01;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException Ex)
            {
                if (string.Compare(Ex.Message, "The attempted operation is not permitted in this type of family.", true) == 0)
                {
                    _strErrorMessage = EPShared.LocalRM.GetString("RetainingWallTemplateNotMassTypeMessage");
                    return null;
                }
                else
                {
                    if (RevitDefines.LT(m_dOffsetAdjust, 0.03))
                    {
                        // The nudge must be raised before GetReferenceArrayArray runs, because the
                        // rebuild copies m_dOffsetAdjust into its local nudge. Starting from 0.01,
                        // retries run at 0.015, 0.02 and 0.025, and the comparison with 0.03
                        // decides whether one more is made.
                        m_dOffsetAdjust += 0.005;
                        // The rebuild creates a fresh set of sketch planes and model curves for
                        // this segment in the mass document. The list holds that one leg, or
                        // nothing if the index is past the last leg; in that case null is returned
                        // with the message unchanged.
                        List<ReferenceArrayArray> WallReferenceArrayArray = GetReferenceArrayArray(_nProcessLegSegment);
                        if (WallReferenceArrayArray.Count > 0)
                        {
                            Retval = NewLoftForm(WallReferenceArrayArray[0], _nProcessLegSegment, ref _strErrorMessage);
                        }
                    }
                    else
                    {
                        // Retries are used up. The caller gets null and shows this message.
                        _strErrorMessage = EPShared.LocalRM.GetString("UnableToCreateMassMessage");
                    }
                }
            }

            return Retval;
        }


        /// <summary>
        /// Lofts one leg's ordered cross-section loops into a Solid that carries the symbol's
        /// material. It uses the same retry stepping as NewLoftForm, but rebuilds loops with
        /// GetCurveLoopArrayArray instead of references.
        /// </summary>
        private Solid NewRetainingWallBlend(Document doc, List<CurveLoop> RetainingWallCurveLoopArray, int _nProcessLegSegment, ref string _strErrorMessage)
        {
            Solid SolidBlend = null;
            try
            {
                SolidOptions solidOption = null;

                // The material comes from the family symbol given to the constructor, read through
                // RetainingWallFamilySymbol.
                Parameter MaterialParam = RetainingWallFamilySymbol.LookupParameter(SITES.Utilities.RevitParameters.RetainingWallMaterialParameter);
                if (MaterialParam != null)
                {
                    int nMaterialID = 0;
                    // The material parameter's stored element id (or its integer value, as the
                    // family manager stores it) gives the material id. If the parameter is absent,
                    // null options are passed and the solid gets no material.
                    nMaterialID = MaterialParam.StorageType == StorageType.ElementId ? MaterialParam.AsElementId().IntegerValue : MaterialParam.AsInteger();

                    Material material = doc.GetElement(new ElementId(nMaterialID)) as Material;
                    // The second id is the graphics style; InvalidElementId leaves it unset.
                    solidOption = new SolidOptions(new ElementId(nMaterialID), ElementId.InvalidElementId);
                }
                // CreateLoftGeometry lofts the loops in the order given, which is the station
                // order GetCurveLoopArrayArray produces.
                SolidBlend = GeometryCreationUtilities.CreateLoftGeometry(RetainingWallCurveLoopArray, solidOption);

                m_dOffsetAdjust = 0.01;
            }
            catch (Autodesk.Revit.Exceptions.InvalidOperationException Ex)
            {
                if ( string.Compare(Ex.Message, "The attempted operation is not permitted in this type of family." , true) == 0 )
                {
                    _strErrorMessage = EPShared.LocalRM.GetString("RetainingWallTemplateNotMassTypeMessage");
                    return null;
                }
                else
                {
                    // Same stepping as NewLoftForm. The nudge is raised before the rebuild,
                    // because GetCurveLoopArrayArray copies m_dOffsetAdjust when it starts.
                    if (RevitDefines.LT(m_dOffsetAdjust, 0.03))
                    {
                        m_dOffsetAdjust += 0.005;
                        // Given an index, the earlier legs are walked again, but only this leg's
                        // loops come back.
                        List<List<CurveLoop>> CurveLoopArray = GetCurveLoopArrayArray(_nProcessLegSegment);
                        if (CurveLoopArray.Count > 0)
                        {
                            SolidBlend = NewRetainingWallBlend(doc, CurveLoopArray[0], _nProcessLegSegment, ref _strErrorMessage);
                        }
                    }
                    else
                    {
                        _strErrorMessage = EPShared.LocalRM.GetString("UnableToCreateMassMessage");
                    }
                }

            }

            return SolidBlend;
        }


        /// <summary>
        /// Creates the Shared parameter, and associates it with the Geometry.
        /// 
        /// This method will become obsolete the the API supports a way to
        /// create patterned geometry automatically and the SubCategoryCreate flag
        /// will be eliminated.
	    /// </summary>
        /// <returns></returns>
        public List<Form> CreateLoftFormWithParameters()
        {
            // First create the series of forms.
            List<Form> FormArray = CreateLoftForm();
            // Subcategory name. It is looked up under two setting keys; if neither is set, it is
            // taken from the localized resource and saved under the first key for later runs.
            string strBuiltInParameterName = string.Empty;

            Category cat = null;
            // The wall subcategory is looked up only when the mass family's category already has
            // subcategories.
            Category OwnerFamilyCategory = m_MassDocument.OwnerFamily.FamilyCategory;
            if (OwnerFamilyCategory != null)
            {
                CategoryNameMap CategorySubCategory = OwnerFamilyCategory.SubCategories as CategoryNameMap;
                if (CategorySubCategory != null && CategorySubCategory.Size > 0)
                {
                    if (!ApplicationUtility.Settings.eplSetE_GetSetting("RetainingWallMassSubCategoryName", ref strBuiltInParameterName) &&
                        !ApplicationUtility.Settings.eplSetE_GetSetting("RetainingWallMassSubCatergoryName", ref strBuiltInParameterName))
                    {
                        strBuiltInParameterName = EPShared.LocalRM.GetString("SWRetainingWallLineNameString");
                        ApplicationUtility.Settings.eplSetE_SetSetting("RetainingWallMassSubCategoryName", strBuiltInParameterName);
                    }

                    // If the name is not present yet, cat stays null and a new subcategory is made
                    // below, once there are forms to assign.
                    if (CategorySubCategory.Contains(strBuiltInParameterName))
                    {
                        cat = CategorySubCategory[strBuiltInParameterName];
                    }
                }
            }

            
            // if we are dealing with a Mass family, category is "Mass," which has the Material parameter.
            // Then:
            // 1. Add shared Material parameter if needed
            // 2. Associate Material with each Form
            if (FormArray != null && FormArray.Count > 0)
            {
                // Reached only when at least one form exists, so a failed loft run adds no
                // subcategory.
                if (cat == null)
                {
                    cat = m_MassDocument.Settings.Categories.NewSubcategory(OwnerFamilyCategory, strBuiltInParameterName);
                }

                FamilyParameter MaterialParam = null;
                for (int i = 0; i < FormArray.Count; i++)
                {
                    // The material parameter is added once, on the first form, and then shared by
                    // all forms. The last argument true makes it an instance parameter.
                    if (i == 0)
                    {
                        MaterialParam = m_MassDocument.FamilyManager.AddParameter(SITES.Utilities.RevitParameters.RetainingWallMaterialParameter, BuiltInParameterGroup.PG_MATERIALS, ParameterType.Material, true);
                    }

                    // An InvalidOperationException on one form is swallowed. That form stays in
                    // the list with whatever binding or subcategory it got before the throw.
                    try
                    {
                        // Binds each form's material to the family parameter, so one family value
                        // drives the material of every wall form.
                        Parameter FormMaterial = FormArray[i].get_Parameter(BuiltInParameter.MATERIAL_ID_PARAM);
                        if (FormMaterial != null)
                        {
                            m_MassDocument.FamilyManager.AssociateElementParameterToFamilyParameter(FormMaterial, MaterialParam);
                        }

                        if (cat != null)
                        {
                            FormArray[i].Subcategory = cat;
                        }
                    }
                    catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                    {
                        // intentionally blank
                    }
                }
            }

            // Returned even when empty; after any loft failure the caller gets an empty list.
            return FormArray;
        }
        /// <summary>
        /// Create the Blends and place them into direct shapes.
        /// This will also move them to the starting insertion point
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="_strAdditionalLoftID"></param>
        /// <param name="_strSiteComponentName"></param>
        /// <param name="_dStartingOffset"></param>
        /// <param name="_dStartingElevation"></param>
        /// <param name="_bUseInternalPoint"></param>
        /// <returns></returns>
        public override string CreateElement(Document doc, ref string _strAdditionalLoftID, string _strSiteComponentName, double _dStartingOffset, double _dStartingElevation, bool _bUseInternalPoint)
        {
            // All leg solids are built first. An empty list, from a failed leg or from no legs,
            // returns an empty id and creates no element.
            List<Solid> ReturnValue = CreateBlends(doc);
            if (ReturnValue == null || ReturnValue.Count == 0)
                return string.Empty;

            // DirectShape.SetShape takes GeometryObjects, so the solids are added to a list of
            // that type.
            List<GeometryObject> SolidList = new List<GeometryObject>();
            foreach (Solid SolidBlend in ReturnValue)
            {
                SolidList.Add(SolidBlend);
            }


            // create a direct shape element
            // directshapes allow you to create an element that has NO family creation based on
            // some arbitrary geometry.
            if (SolidList.Count == 0)
            {
                return string.Empty;
            }

            // The active add-in's GUID becomes the shape's ApplicationId.
            Guid AddinGuid = doc.Application.ActiveAddInId.GetGUID();


            // Create a Direct Shape Object
            DirectShape dirShape = DirectShape.CreateElement(doc,
                new ElementId(BuiltInCategory.OST_Walls));
            dirShape.ApplicationId = AddinGuid.ToString();
            dirShape.SetShape(SolidList);

            // The UniqueId read here is the return value. The MoveElement that follows shifts the
            // shape by the vector of m_LegInsertPoint, rather than placing it at a point. The name
            // is then set from the site component name.
            string strNewPartialID = dirShape.UniqueId;

            // move the element to the starting insertion point
            ElementTransformUtils.MoveElement(doc, dirShape.Id, m_LegInsertPoint.XYZ);

            // rename the element
            dirShape.Name = _strSiteComponentName;


            return strNewPartialID;
        }

        /// <summary>
        /// Gets the reference array array for the mass Leg starting at the leg beginning
        /// </summary>
        /// <returns>the reference array array</returns>
        private List<ReferenceArrayArray> GetReferenceArrayArray()
        {
            // -1 selects every leg.
            return GetReferenceArrayArray(-1);
        }

        /// <summary>
        /// CurveLoop counterpart of the overload above; it also processes every leg.
        /// </summary>
        private List<List<CurveLoop>> GetCurveLoopArrayArray()
        {
            return GetCurveLoopArrayArray(-1);
        }

        /// <summary>
        /// Gets the reference array array for the mass Leg at the specified leg segment, or all if not specified
        /// </summary>
        /// <returns>the refence array array</returns>
        private List<ReferenceArrayArray> GetReferenceArrayArray(int _nProcessLegSegment)
        {
            // Walks the legs from m_MassLeg and returns one ReferenceArrayArray of profiles for
            // each processed leg. A running station holds the chain distance at each leg's start.
            // Line legs get a start profile and an end profile; arc legs get profiles at selected
            // tessellation points. When the direction changes, a leg's end profile is mitred along
            // the bisector and widened, and that mitre is reused for the next leg's first profile.
            List<ReferenceArrayArray> FormList = new List<ReferenceArrayArray>();

            // the total array that will be used for the profiles
            ReferenceArrayArray RefArrayArray = null;

            // the small array that holds the information for each section of the profile
            ReferenceArray RefArray = null;

            // legs
            Eps_Leg CurrentLeg = null;

            // temporary work point
            Eps_Point PointA = new Eps_Point();

            // temporary work point
            Eps_Point PointB = new Eps_Point();

            // current building station position
            double dCurrentStation = 0.0;

            // work variable for leg length
            double dLength = 0.0;

            // adjust the upper point of the lines
            double dOffsetAdjust = m_dOffsetAdjust;

            // work variable for horizontal direction of the previous line
            double dPreviousHorzDirection = 0.0;

            // work variable for horizontal direction for an arc
            double dAdjustedHorzDirection = 0.0;

            // work variable for horizontal direction from PointA to PointB
            double dCurrentHorzDirection = 0.0;
            // dAngle, dAdjustedHorzDirection and bSharpAngle carry a mitre from one leg's end
            // profile into the next leg's first profile. bSharpAngle is cleared once that profile
            // is made.
            double dAngle = 0.0;
            bool bSharpAngle = false;

            // Zero-based leg index. Leg 0's first profile gets no nudge.
            int nLegNumber = 0;

            // for each leg
            if (m_MassLeg != null)
            {
                for (CurrentLeg = m_MassLeg; CurrentLeg != null; CurrentLeg = CurrentLeg.Next)
                {
                    // Given an index, legs before it only add their length to the station and
                    // build no profiles. So no mitre from the corner before the chosen leg is
                    // carried in, and the walk stops after that leg, giving one entry.
                    if (_nProcessLegSegment > -1)
                    {
                        if (nLegNumber > _nProcessLegSegment)
                        {
                            break;
                        }
                        if (nLegNumber < _nProcessLegSegment)
                        {
                            dCurrentStation += RevitGeometry.eplGeoE_CalcLegLength(CurrentLeg);
                            nLegNumber++;
                            continue;
                        }
                    }

                    RefArrayArray = new ReferenceArrayArray();

                    dLength = RevitGeometry.eplGeoE_CalcLegLength(CurrentLeg);

                    // check for arc
                    if (CurrentLeg.Arc != null)
                    {
                        Autodesk.Revit.DB.Arc TempArc = CurrentLeg.Arc.RevitArc(m_MassDocument);

                        double dStation = 0.0;
                        double dOffset = 0.0;
                        int nCounter = 0;
                        int nArrayMax = 0;
                        // Revit's tessellation of the arc supplies the candidate points for the
                        // arc's profiles.
                        List<XYZ> TessellatedPoints = TempArc.Tessellate().ToList<XYZ>();
                        nArrayMax = TessellatedPoints.Count;
                        foreach (XYZ TessellatedPoint in TessellatedPoints)
                        {
                            // Kept indices are 0, 1, every multiple of 5, and the last. For
                            // example, with 12 points the kept indices are 0, 1, 5, 10 and 11.
                            Eps_Point TestPoint = new Eps_Point(TessellatedPoint);

                            // Always process the first, last, and at an arc increment point.
                            if ((nCounter % 5 != 0) && nCounter != 1 && nCounter != nArrayMax - 1)
                            {
                                nCounter++;
                                continue;
                            }

                            // Gives the point's station measured along this arc. Adding it to
                            // dCurrentStation gives its station along the whole chain.
                            EPShared.eplGeoE_CalcStationOffsetAlongArc(TestPoint, CurrentLeg.Arc, ref dStation, ref dOffset);

                            // The first point of any leg after the first is pushed dOffsetAdjust
                            // along the chain, off the corner where the previous leg's end profile
                            // sits.
                            if (nLegNumber > 0 && nCounter == 0)
                            {
                                dStation += dOffsetAdjust;
                            }
                            // On a closed chain, the last point of the last leg is pulled back by
                            // the same amount, so it does not land on the first leg's start
                            // profile.
                            if (m_MassLeg.IsLegClosed() && CurrentLeg.Next == null && nCounter == nArrayMax - 1)
                            {
                                dStation -= dOffsetAdjust;
                            }

                            // Only the last point, and only when the next leg is a line, gets the
                            // mitre check. An arc followed by another arc gets plain profiles.
                            if (nCounter == nArrayMax - 1 && CurrentLeg.Next != null && CurrentLeg.Next.Line != null)
                            {
                                int nDirection = 0;
                                // The previous direction is the arc's outgoing tangent; the
                                // current direction is the next line's bearing.
                                EPShared.eplGeoE_CalcTangentOutDirOfArc(CurrentLeg.Arc, ref dPreviousHorzDirection);
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(CurrentLeg.Next.Line.StartPnt, CurrentLeg.Next.Line.EndPnt, ref dCurrentHorzDirection);

                                // An nDirection of 1 takes the first bisector formula below; any
                                // other value takes the second, which adds π.
                                nDirection = RevitGeometry.CalcSignedArea(CurrentLeg.Arc.StartPnt, CurrentLeg.Arc.EndPnt, CurrentLeg.Next.Line.EndPnt);
                                if (!RevitDefines.EQ(dPreviousHorzDirection, dCurrentHorzDirection))
                                {
                                    double dPrevAngle = 0.0;
                                    // dPrevAngle is the turn between the two directions,
                                    // normalized; half of it sets how much the profile is widened.
                                    dPrevAngle = EPShared.eplGeoE_NormalizeRadians(dCurrentHorzDirection - dPreviousHorzDirection);

                                    double dSweepAngle = 0.0;
                                    // The sweep runs from the next direction to the reversed
                                    // previous one. Turning the previous direction by half of it
                                    // gives the bisector the mitred profile lies along.
                                    RevitGeometry.eplGeoE_CalcSweepAngle(nDirection, dCurrentHorzDirection, EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection + Math.PI), ref dSweepAngle);

                                    if (nDirection == 1)
                                    {
                                        dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)));
                                    }
                                    else
                                    {
                                        dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)) + Math.PI);
                                    }
                                    // A bisector equal to the previous direction means no mitre is
                                    // needed, so a plain profile is used.
                                    if (!RevitDefines.EQ(dPreviousHorzDirection, dAdjustedHorzDirection))
                                    {
                                        bSharpAngle = true;

                                        // CalcTemplateOffsets divides the width by this value. A
                                        // 90° turn gives cos(45°) ≈ 0.7071, so a width of 2.0
                                        // becomes about 2.83 along the mitre.
                                        dAngle = Math.Abs(Math.Cos(dPrevAngle / 2));

                                        RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation + dStation, true, dAdjustedHorzDirection, dAngle);
                                    }
                                    else
                                    {
                                        RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation + dStation);
                                    }
                                }
                                else
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation + dStation);
                                }
                            }
                            else
                            {
                                // The first profile after a mitred corner reuses the carried mitre
                                // at the leg's start station plus the nudge. It then clears the
                                // flag, so later points get plain profiles.
                                if (bSharpAngle)
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation + dOffsetAdjust, true, dAdjustedHorzDirection, dAngle);
                                    bSharpAngle = false;
                                }
                                else
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation + dStation);
                                }
                            }

                            // Empty profiles, as returned when the builder hits an exception, are
                            // dropped.
                            if (RefArray != null && RefArray.Size > 0)
                            {
                                RefArrayArray.Append(RefArray);
                                RefArray = null;
                            }
                            nCounter++;
                        }

                        // The station advances by the arc's full length once its profiles are
                        // placed.
                        dCurrentStation += dLength;
                    }
                    else // just a line
                    {
                        // Leg 0 starts exactly at station 0. Later legs start nudged forward by
                        // dOffsetAdjust.
                        if (nLegNumber == 0)
                        {
                            RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation);
                        }
                        else
                        {
                            if (bSharpAngle)
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation + dOffsetAdjust, true, dAdjustedHorzDirection, dAngle);
                                bSharpAngle = false;
                            }
                            else
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation + dOffsetAdjust);
                            }
                        }

                        if (RefArray != null && RefArray.Size > 0)
                        {
                            RefArrayArray.Append(RefArray);
                            RefArray = null;
                        }
                      
                        // dCurrentStation now marks this line's end, where its end profile goes.
                        // On the last leg of a closed chain, it is pulled back by the nudge.
                        dCurrentStation += dLength;
                        if (m_MassLeg.IsLegClosed() && CurrentLeg.Next == null)
                        {
                            dCurrentStation -= dOffsetAdjust;
                        }

                        // Mitre check against the next leg, using that leg's line bearing or its
                        // arc's incoming tangent. nDirection takes the next leg's end point as its
                        // third point.
                        if (CurrentLeg.Next != null)
                        {
                            int nDirection = 0;

                            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(CurrentLeg.Line.StartPnt, CurrentLeg.Line.EndPnt, ref dPreviousHorzDirection);

                            if (CurrentLeg.Next.Line != null)
                            {
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(CurrentLeg.Next.Line.StartPnt, CurrentLeg.Next.Line.EndPnt, ref dCurrentHorzDirection);
                                nDirection = RevitGeometry.CalcSignedArea(CurrentLeg.Line.StartPnt, CurrentLeg.Line.EndPnt, CurrentLeg.Next.Line.EndPnt);
                            }
                            else if (CurrentLeg.Next.Arc != null)
                            {
                                EPShared.eplGeoE_CalcTangentInDirOfArc(CurrentLeg.Next.Arc, ref dCurrentHorzDirection);
                                nDirection = RevitGeometry.CalcSignedArea(CurrentLeg.Line.StartPnt, CurrentLeg.Line.EndPnt, CurrentLeg.Next.Arc.EndPnt);
                            }


                            if (!RevitDefines.EQ(dPreviousHorzDirection, dCurrentHorzDirection))
                            {
                                double dPrevAngle = 0.0;
                                dPrevAngle = EPShared.eplGeoE_NormalizeRadians(dCurrentHorzDirection - dPreviousHorzDirection);

                                double dSweepAngle = 0.0;
                                RevitGeometry.eplGeoE_CalcSweepAngle(nDirection, dCurrentHorzDirection, EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection + Math.PI), ref dSweepAngle);

                                if (nDirection == 1)
                                {
                                    dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)));
                                }
                                else
                                {
                                    dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)) + Math.PI);
                                }
                                if (!RevitDefines.EQ(dPreviousHorzDirection, dAdjustedHorzDirection))
                                {
                                    bSharpAngle = true;

                                    dAngle = Math.Abs(Math.Cos(dPrevAngle / 2));
                                    // The end profile sits at the corner itself and is mitred. The
                                    // next leg's first profile then reuses the same mitre just
                                    // past the corner.
                                    RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation, true, dAdjustedHorzDirection, dAngle);
                                }
                                else
                                {
                                    RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation);
                                }
                            }
                            else
                            {
                                RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation);
                            }
                        }
                        else
                        {
                            // The last leg has no successor, so it ends with a plain profile.
                            RefArray = FindReferenceArrayProfileAtStation(nLegNumber, dCurrentStation);
                        }

                        if (RefArray != null && RefArray.Size > 0)
                        {
                            RefArrayArray.Append(RefArray);
                            RefArray = null;
                        }
                    }

                    // Added even when empty; the callers skip empty entries.
                    FormList.Add(RefArrayArray);

                    nLegNumber++;
                }
            }

            return FormList;
        }

        /// <summary>
        /// Runs the same station walk and branches as GetReferenceArrayArray, but produces free
        /// CurveLoops and creates no model curves. A change to either walk has to be made in both
        /// to keep the two geometry paths in step.
        /// </summary>
        private List<List<CurveLoop>> GetCurveLoopArrayArray(int _nProcessLegSegment)
        {
            List<List<CurveLoop>> BlendList = new List<List<CurveLoop>>();

            // the total array that will be used for the profiles
            List<CurveLoop> RefArrayArray = null;

            // the small array that holds the information for each section of the profile
            CurveLoop CurveLoop = null;

            // legs
            Eps_Leg CurrentLeg = null;

            // temporary work point
            Eps_Point PointA = new Eps_Point();

            // temporary work point
            Eps_Point PointB = new Eps_Point();

            // current building station position
            double dCurrentStation = 0.0;

            // work variable for leg length
            double dLength = 0.0;

            // adjust the upper point of the lines
            double dOffsetAdjust = m_dOffsetAdjust;

            // work variable for horizontal direction of the previous line
            double dPreviousHorzDirection = 0.0;

            // work variable for horizontal direction for an arc
            double dAdjustedHorzDirection = 0.0;

            // work variable for horizontal direction from PointA to PointB
            double dCurrentHorzDirection = 0.0;

            double dAngle = 0.0;

            bool bSharpAngle = false;

            int nLegNumber = 0;

            // for each leg
            if (m_MassLeg != null)
            {
                for (CurrentLeg = m_MassLeg; CurrentLeg != null; CurrentLeg = CurrentLeg.Next)
                {
                    // A segment index of -1 builds every leg. Any other index walks the legs
                    // before it too, for the station and a carried mitre, keeps only that leg and
                    // stops after it, so the result holds exactly one entry, or none if the index
                    // is past the end.
                    if (_nProcessLegSegment > -1)
                    {
                        if (nLegNumber > _nProcessLegSegment)
                        {
                            break;
                        }
                    }

                    RefArrayArray = new List<CurveLoop>();

                    dLength = RevitGeometry.eplGeoE_CalcLegLength(CurrentLeg);

                    // check for arc
                    if (CurrentLeg.Arc != null)
                    {
                        Autodesk.Revit.DB.Arc TempArc = CurrentLeg.Arc.RevitArc(m_MassDocument);

                        double dStation = 0.0;
                        double dOffset = 0.0;
                        int nCounter = 0;
                        int nArrayMax = 0;
                        // The same selection of tessellation points as in the reference walk; with
                        // 12 points, indices 0, 1, 5, 10 and 11 get loops.
                        List<XYZ> TessellatedPoints = TempArc.Tessellate().ToList<XYZ>();
                        nArrayMax = TessellatedPoints.Count;
                        foreach (XYZ TessellatedPoint in TessellatedPoints)
                        {
                            Eps_Point TestPoint = new Eps_Point(TessellatedPoint);

                            // Always process the first, last, and at an arc increment point.
                            if ((nCounter % 5 != 0) && nCounter != 1 && nCounter != nArrayMax - 1)
                            {
                                nCounter++;
                                continue;
                            }

                            EPShared.eplGeoE_CalcStationOffsetAlongArc(TestPoint, CurrentLeg.Arc, ref dStation, ref dOffset);

                            // Same nudges as the reference walk: forward off the shared corner at
                            // a leg's start, and back from the chain start at a closed chain's
                            // end.
                            if (nLegNumber > 0 && nCounter == 0)
                            {
                                dStation += dOffsetAdjust;
                            }
                            if (m_MassLeg.IsLegClosed() && CurrentLeg.Next == null && nCounter == nArrayMax - 1)
                            {
                                dStation -= dOffsetAdjust;
                            }

                            if (nCounter == nArrayMax - 1 && CurrentLeg.Next != null && CurrentLeg.Next.Line != null)
                            {
                                int nDirection = 0;
                                EPShared.eplGeoE_CalcTangentOutDirOfArc(CurrentLeg.Arc, ref dPreviousHorzDirection);
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(CurrentLeg.Next.Line.StartPnt, CurrentLeg.Next.Line.EndPnt, ref dCurrentHorzDirection);

                                nDirection = RevitGeometry.CalcSignedArea(CurrentLeg.Arc.StartPnt, CurrentLeg.Arc.EndPnt, CurrentLeg.Next.Line.EndPnt);
                                if (!RevitDefines.EQ(dPreviousHorzDirection, dCurrentHorzDirection))
                                {
                                    double dPrevAngle = 0.0;
                                    dPrevAngle = EPShared.eplGeoE_NormalizeRadians(dCurrentHorzDirection - dPreviousHorzDirection);

                                    double dSweepAngle = 0.0;
                                    RevitGeometry.eplGeoE_CalcSweepAngle(nDirection, dCurrentHorzDirection, EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection + Math.PI), ref dSweepAngle);

                                    if (nDirection == 1)
                                    {
                                        dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)));
                                    }
                                    else
                                    {
                                        dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)) + Math.PI);
                                    }
                                    if (!RevitDefines.EQ(dPreviousHorzDirection, dAdjustedHorzDirection))
                                    {
                                        bSharpAngle = true;

                                        // Widening factor for the mitred loop. For example, a 60°
                                        // turn gives cos(30°) ≈ 0.866, so the width grows by about
                                        // 15%.
                                        dAngle = Math.Abs(Math.Cos(dPrevAngle / 2));

                                        CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation + dStation, true, dAdjustedHorzDirection, dAngle);
                                    }
                                    else
                                    {
                                        CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation + dStation);
                                    }
                                }
                                else
                                {
                                    CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation + dStation);
                                }
                            }
                            else
                            {
                                if (bSharpAngle)
                                {
                                    CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation + dOffsetAdjust, true, dAdjustedHorzDirection, dAngle);
                                    bSharpAngle = false;
                                }
                                else
                                {
                                    CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation + dStation);
                                }
                            }

                            // A null loop, from a builder exception, is left out of the leg's
                            // list.
                            if (CurveLoop != null)
                            {
                                RefArrayArray.Add(CurveLoop);
                                CurveLoop = null;
                            }
                            nCounter++;
                        }


                        dCurrentStation += dLength;
                    }
                    else // just a line
                    {
                        if (nLegNumber == 0)
                        {
                            CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation);
                        }
                        else
                        {
                            if (bSharpAngle)
                            {
                                CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation + dOffsetAdjust, true, dAdjustedHorzDirection, dAngle);
                                bSharpAngle = false;
                            }
                            else
                            {
                                CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation + dOffsetAdjust);
                            }
                        }

                        if (CurveLoop != null)
                        {
                            RefArrayArray.Add(CurveLoop);
                            CurveLoop = null;
                        }

                        dCurrentStation += dLength;
                        // The last leg of a closed chain ends short by the nudge, matching the arc
                        // branch.
                        if (m_MassLeg.IsLegClosed() && CurrentLeg.Next == null)
                        {
                            dCurrentStation -= dOffsetAdjust;
                        }

                        if (CurrentLeg.Next != null)
                        {
                            int nDirection = 0;

                            EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(CurrentLeg.Line.StartPnt, CurrentLeg.Line.EndPnt, ref dPreviousHorzDirection);

                            if (CurrentLeg.Next.Line != null)
                            {
                                EPShared.eplGeoE_CalcHorzDirBtwnTwoPnts(CurrentLeg.Next.Line.StartPnt, CurrentLeg.Next.Line.EndPnt, ref dCurrentHorzDirection);
                                nDirection = RevitGeometry.CalcSignedArea(CurrentLeg.Line.StartPnt, CurrentLeg.Line.EndPnt, CurrentLeg.Next.Line.EndPnt);
                            }
                            else if (CurrentLeg.Next.Arc != null)
                            {
                                EPShared.eplGeoE_CalcTangentInDirOfArc(CurrentLeg.Next.Arc, ref dCurrentHorzDirection);
                                nDirection = RevitGeometry.CalcSignedArea(CurrentLeg.Line.StartPnt, CurrentLeg.Line.EndPnt, CurrentLeg.Next.Arc.EndPnt);
                            }


                            if (!RevitDefines.EQ(dPreviousHorzDirection, dCurrentHorzDirection))
                            {
                                double dPrevAngle = 0.0;
                                dPrevAngle = EPShared.eplGeoE_NormalizeRadians(dCurrentHorzDirection - dPreviousHorzDirection);

                                double dSweepAngle = 0.0;
                                RevitGeometry.eplGeoE_CalcSweepAngle(nDirection, dCurrentHorzDirection, EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection + Math.PI), ref dSweepAngle);

                                if (nDirection == 1)
                                {
                                    dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)));
                                }
                                else
                                {
                                    dAdjustedHorzDirection = EPShared.eplGeoE_NormalizeRadians(dPreviousHorzDirection - ((double)nDirection * (dSweepAngle / 2)) + Math.PI);
                                }
                                if (!RevitDefines.EQ(dPreviousHorzDirection, dAdjustedHorzDirection))
                                {
                                    bSharpAngle = true;

                                    dAngle = Math.Abs(Math.Cos(dPrevAngle / 2));
                                    CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation, true, dAdjustedHorzDirection, dAngle);
                                }
                                else
                                {
                                    CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation);
                                }
                            }
                            else
                            {
                                CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation);
                            }
                        }
                        else
                        {
                            CurveLoop = FindCurveLoopProfileAtStation(nLegNumber, dCurrentStation);
                        }

                        if (CurveLoop != null)
                        {
                            RefArrayArray.Add(CurveLoop);
                            CurveLoop = null;
                        }
                    }

                    // With -1 every leg passes. With an index, only that leg passes, because the
                    // loop breaks before any later leg.
                    if (nLegNumber >= _nProcessLegSegment)
                    {
                        BlendList.Add(RefArrayArray);
                    }

                    nLegNumber++;
                }
            }

            return BlendList;
        }

        /// <summary>
        /// Finds the profile in the document at a specified station.
        /// </summary>
        /// <param name="_nDocIndex">The doc index.</param>
        /// <param name="_dStation">The D station.</param>
        /// <returns></returns>
        private ReferenceArray FindReferenceArrayProfileAtStation(int _nDocIndex, double _dStation)
        {
            // Plain profile: no direction is used, and an adjust of 1.0 leaves the width
            // unchanged.
            return FindReferenceArrayProfileAtStation(_nDocIndex, _dStation, false, 0.0, 1.0);
        }


        private CurveLoop FindCurveLoopProfileAtStation(int _nDocIndex, double _dStation)
        {
            // Plain CurveLoop profile with the width unchanged.
            return FindCurveLoopProfileAtStation(_nDocIndex, _dStation, false, 0.0, 1.0);
        }


        /// <summary>
        /// finds the profile in the document at a specified station.
        /// </summary>
        /// <param name="_nDocIndex">The doc index.</param>
        /// <param name="_dStation">The D station.</param>
        /// <param name="_bUseDirection">if set to <c>true</c> [_b use direction].</param>
        /// <param name="_dDirection">The D direction.</param>
        /// <param name="_dAdjustDistance">The D adjust distance.</param>
        /// <returns></returns>
        private ReferenceArray FindReferenceArrayProfileAtStation(int _nDocIndex, double _dStation, bool _bUseDirection, double _dDirection, double _dAdjustDistance)
        {
            // Builds the four-corner cross-section at a station as model curves in m_MassDocument
            // and returns their references for a loft. Edges run top-left, bottom-left,
            // bottom-right, top-right and back to top-left. Any edge whose ends lie within 0.0025
            // of each other is left out. Any exception is swallowed and the array is returned as
            // filled so far.
            ReferenceArray RefArray = new ReferenceArray();

            CurveArray profile = new CurveArray();

            try
            {
                Eps_Point TopLeftPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.LeftEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point TopRightPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.RightEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point BottomLeftPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.LeftSubgradeEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point BottomRightPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.RightSubgradeEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);

                Autodesk.Revit.DB.Line NewLine = null;

                if (!EPShared.eplGeoE_ArePntsDuplicates3D(TopLeftPoint, BottomLeftPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(TopLeftPoint.XYZ, BottomLeftPoint.XYZ, true);

                    profile.Append(NewLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(BottomLeftPoint, BottomRightPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(BottomLeftPoint.XYZ, BottomRightPoint.XYZ, true);

                    profile.Append(NewLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(BottomRightPoint, TopRightPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(BottomRightPoint.XYZ, TopRightPoint.XYZ, true);

                    profile.Append(NewLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(TopRightPoint, TopLeftPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(TopRightPoint.XYZ, TopLeftPoint.XYZ, true);

                    profile.Append(NewLine);
                }

                // The curves are put into a CurveLoop only to get their plane, which becomes the
                // sketch plane for the model curves.
                CurveLoop Loop = new CurveLoop();
                foreach (Autodesk.Revit.DB.Curve TempCurve in profile)
                {
                    Loop.Append(TempCurve);
                }

                Plane geomPlane = Loop.GetPlane();
                SketchPlane NewSketchPlane = SketchPlane.Create(m_MassDocument, geomPlane);

                ModelCurve NewCurve = null;
                foreach (Curve TempCurve in profile)
                {
                    NewCurve = m_MassDocument.FamilyCreate.NewModelCurve(TempCurve, NewSketchPlane);
                    // Each model curve's geometry reference is collected in edge order;
                    // NewLoftForm lofts through these references.
                    RefArray.Append(NewCurve.GeometryCurve.Reference);
                }
            }
            catch (Exception)
            {
            }

            return RefArray;
        }

        /// <summary>
        /// Uses the same corners, order and 0.0025 edge rule as the reference version, but returns
        /// a free CurveLoop and makes no document changes. Any exception gives null, which the
        /// callers skip.
        /// </summary>
        private CurveLoop FindCurveLoopProfileAtStation(int _nDocIndex, double _dStation, bool _bUseDirection, double _dDirection, double _dAdjustDistance)
        {
            CurveLoop CL = null;

            CurveArray profile = new CurveArray();

            List<Curve> profileList = new List<Curve>();

            try
            {
                Eps_Point TopLeftPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.LeftEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point TopRightPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.RightEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point BottomLeftPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.LeftSubgradeEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);
                Eps_Point BottomRightPoint = CalcTemplateOffsets(RetainingWallOffsetPoint.RightSubgradeEdge, _dStation, _bUseDirection, _dDirection, _dAdjustDistance);

                Autodesk.Revit.DB.Line NewLine = null;

                if (!EPShared.eplGeoE_ArePntsDuplicates3D(TopLeftPoint, BottomLeftPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(TopLeftPoint.XYZ, BottomLeftPoint.XYZ, true);

                    profile.Append(NewLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(BottomLeftPoint, BottomRightPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(BottomLeftPoint.XYZ, BottomRightPoint.XYZ, true);

                    profile.Append(NewLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(BottomRightPoint, TopRightPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(BottomRightPoint.XYZ, TopRightPoint.XYZ, true);

                    profile.Append(NewLine);
                }
                if (!EPShared.eplGeoE_ArePntsDuplicates3D(TopRightPoint, TopLeftPoint, 0.0025))
                {

                    NewLine = RevitUtility.CreateLine(TopRightPoint.XYZ, TopLeftPoint.XYZ, true);

                    profile.Append(NewLine);
                }

                foreach (Curve TempCurve in profile)
                {
                    profileList.Add(TempCurve);
                }

                // CurveLoop.Create needs the curves joined end to end, which the corner order
                // provides.
                CL = CurveLoop.Create(profileList);

            }
            catch (Exception)
            {
            }

            return CL;
        }


        /// <summary>
        /// Calculates the template offsets for the profile.
        /// This is where you could adjust the profile based on your unique needs.
        /// </summary>
        /// <param name="_RetainingwallOffsetPoint">The offset point the will be calculated</param>
        /// <param name="_dStation">The current Station</param>
        /// <param name="_bUseDirection">if it is to use a calculated direction</param>
        /// <param name="_dDirection">The Direction to be used</param>
        /// <param name="_dAdjustDistance">The adjust distance to be used.</param>
        /// <returns></returns>
        private Eps_Point CalcTemplateOffsets(RetainingWallOffsetPoint _RetainingwallOffsetPoint, double _dStation, bool _bUseDirection, double _dDirection, double _dAdjustDistance)
        {
            // Places one cross-section corner. The sideways offset is half the width divided by
            // _dAdjustDistance, negative on the left. The elevation, lowered by m_dHeight for
            // subgrade corners, is then added to z.
            Eps_Point TempPoint = new Eps_Point();

            // For example, a width of 2.0 with an adjust of 1.0 gives ±1.0. At a right-angle
            // mitre, with an adjust of 0.7071, it gives about ±1.414.
            double dOffset = m_dWidth / _dAdjustDistance;
            double dHorzMultiplier = 0.0;
            // For example, an elevation of 10 and a height of 3 put the top corners 10 above the
            // leg point's z and the subgrade corners 7 above it.
            double dVertMultiplier = m_dElevation;

            switch (_RetainingwallOffsetPoint)
            {
                case RetainingWallOffsetPoint.LeftEdge:
                    {
                        dHorzMultiplier = -dOffset/2.0;
                        break;
                    }
                case RetainingWallOffsetPoint.RightEdge:
                    {
                        dHorzMultiplier = dOffset/2.0;
                        break;
                    }
                case RetainingWallOffsetPoint.LeftSubgradeEdge:
                    {
                        dHorzMultiplier = -dOffset/2.0;
                        dVertMultiplier =  dVertMultiplier - m_dHeight;
                        break;
                    }
                case RetainingWallOffsetPoint.RightSubgradeEdge:
                    {
                        dHorzMultiplier = dOffset/2.0;
                        dVertMultiplier =  dVertMultiplier - m_dHeight;
                        break;
                    }
            }

            // Without a direction, the point comes straight from the leg lookup at this station
            // and signed offset.
            if (!_bUseDirection)
            {
                RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, _dStation, dHorzMultiplier, ref TempPoint);
            }
            else
            {
                // With a direction, the point is measured from the leg's centre point at this
                // station, along the mitre direction.
                Eps_Point CenterPoint = new Eps_Point();
                // find the center point
                RevitGeometry.eplGeoE_FindPntOnLegByStationOffset(m_MassLeg, _dStation,  0.0, ref CenterPoint);

                // A left-side (negative) offset becomes a positive distance in the opposite
                // direction, because the polar step takes a length and a bearing.
                if (dHorzMultiplier < 0.0)
                {
                    dHorzMultiplier = Math.Abs(dHorzMultiplier);
                    _dDirection = EPShared.eplGeoE_NormalizeRadians(_dDirection + Math.PI);
                }

                EPShared.eplGeoE_CalcPolarToXY(CenterPoint, _dDirection, dHorzMultiplier, ref TempPoint);
            }
            TempPoint.z += dVertMultiplier;

            return TempPoint;
        }

        /// <summary>
        /// The symbol given to the constructor. NewRetainingWallBlend reads the wall material
        /// parameter through it.
        /// </summary>
        public FamilySymbol RetainingWallFamilySymbol
        {
            get { return m_RetainingWallFamilySymbol; }
        }
    }
}
