/*
 * Imports LandXML surfaces into a Revit document through a dialog, and finds and reads the
 * site-category family instances that mark where a LandXML surface was placed. Run shows the
 * import dialog. Each time the dialog or a later import answers Retry, Run has the user pick a
 * point in the project, hands it to the dialog as the manual center base point and imports again.
 * The two static helpers work on placement instances: one finds an instance by its SiteworksID
 * type parameter and, optionally, a surface id; the other reads the positioning values stored on
 * an instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using SITES.Utilities;


namespace DraviLix
{
    public class ImportLandXMLClass
    {
        /// <summary>
        /// Document given to the constructor; Run uses it both to build the import dialog and to
        /// pick points from the project.
        /// </summary>
        private Document m_Document;

        public ImportLandXMLClass(Document _CurDocument)
        {
            this.m_Document = _CurDocument;
        }

        public void Run()
        {
            ImportLandXMLManager oUILandToposurfaces = new ImportLandXMLManager(this.m_Document);
            DialogResult oResult = oUILandToposurfaces.ShowDialog();

            // A single point object serves every pass; GetPointFromProject overwrites it through
            // ref before it is assigned to the dialog.
            Eps_Point oPoint = new Eps_Point();

            // The loop runs only while the result is Retry, so any other dialog result, or any
            // other result from ImportSurfaceAlignments, ends Run.
            while(oResult == DialogResult.Retry)
            {
                RevitUtility.GetPointFromProject(this.m_Document, EPShared.LocalRM.GetString("PickCenterPointPrompt"), ref oPoint, false);
                oUILandToposurfaces.ManualCenterBasePoint = oPoint;

                oResult = oUILandToposurfaces.ImportSurfaceAlignments();
            }
        }

        /// <summary>
        /// Returns a site-category family instance whose type's SiteworksID matches the LandXML
        /// surface placement id. When _bCheckForSurface is true, its UniqueID instance parameter
        /// must also equal _strTopoSurfaceId, ignoring case. Returns null when nothing qualifies.
        /// </summary>
        public static FamilyInstance GetSiteComponentPlacementFamilyInstance(Document _Document, string _strTopoSurfaceId, bool _bCheckForSurface)
        {
            FamilyInstance findFamilyInstance = null;
            List<Element> findFamilyInstances = null;

            Parameter pSiteworksIDParameter = null;

            //filter for family instances with proper SiteworksID parameter
            FilteredElementCollector collector = new FilteredElementCollector(_Document)
                .OfClass(typeof(FamilyInstance))
                .OfCategory(BuiltInCategory.OST_Site);

            // Keeps instances whose type's SiteworksID text equals the placement id written as
            // three digits, ignoring case (an id of 5 would compare as "005"), and which also
            // carry a UniqueID instance parameter.
            IEnumerable<Element> findSpecializedFamilyInstances =
                    from CurrentElement in collector
                    where CurrentElement is FamilyInstance && ((FamilyInstance)CurrentElement).Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter) != null
                    && (string.Compare(((FamilyInstance)CurrentElement).Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter).AsString(), Convert.ToInt32((int)IxnelixID.LandXMLSurfacePlacement).ToString("000"), true) == 0)
                    && ((FamilyInstance)CurrentElement).LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter) != null
                    select CurrentElement;

            findFamilyInstances = findSpecializedFamilyInstances.ToList<Element>();
            List<Element>.Enumerator oEnumerator = findFamilyInstances.GetEnumerator();

            try
            {
                while (oEnumerator.MoveNext() == true)
                {
                    findFamilyInstance = oEnumerator.Current as FamilyInstance;

                    if (findFamilyInstance != null)
                    {
                        if (findFamilyInstance.Category != null)
                        {
                            if (findFamilyInstance.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Site)
                            {

                                pSiteworksIDParameter = findFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter);

                                if (pSiteworksIDParameter != null)
                                {
                                    // A candidate whose SiteworksID does not match ends the whole
                                    // search with null instead of moving on to the next candidate.
                                    if (string.Compare(pSiteworksIDParameter.AsString(), Convert.ToInt32((int)IxnelixID.LandXMLSurfacePlacement).ToString("000"), true) != 0)
                                    {
                                        return null;
                                    }

                                    // With the surface check, the first candidate whose UniqueID
                                    // matches wins and the others are skipped. Without it, the
                                    // first candidate that passes is returned whatever its surface
                                    // id.
                                    if (_bCheckForSurface)
                                    {
                                        Parameter pGenericModelUniqueId = findFamilyInstance.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter);

                                        if (pGenericModelUniqueId != null && string.Compare((pGenericModelUniqueId).AsString(), _strTopoSurfaceId, true) == 0)
                                        {
                                            return findFamilyInstance;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        return findFamilyInstance;
                                    }
                                }

                            }
                        }
                    }
                }
            }
            finally
            {
                oEnumerator.Dispose();
            }

            // Reached when the list is empty or no candidate matched the surface id.
            return null;
        }

        /// <summary>
        /// Copies the distance, horizontal direction and vertical direction stored on a placement
        /// instance into the ref arguments, then reports whether its positioning method is anything
        /// other than 1.
        /// </summary>
        public static bool FindPositioningParameters(FamilyInstance _CurrentInstance, ref double _dDistance, ref double _dHzDirection, ref double _dVzDirection)
        {
            // Defaults to 1, so an instance without a positioning method parameter counts as
            // method 1 and the call returns false.
            int posMethod = 1;

            Parameter oParameter = null;

            oParameter = _CurrentInstance.LookupParameter(RevitParameters.PositioningMethodLandXMLSurfacePlacementFamilyInstanceParameter);

            if (oParameter != null)
            {
                posMethod = oParameter.AsInteger();
            }

            // A missing parameter leaves the caller's ref value untouched, so callers need to
            // initialise all three before the call.
            oParameter = _CurrentInstance.LookupParameter(RevitParameters.PositionDistanceLandXMLSurfacePlacementFamilyInstanceParameter);

            if (oParameter != null)
            {
                _dDistance = oParameter.AsDouble();
            }

            oParameter = _CurrentInstance.LookupParameter(RevitParameters.PositionHzDirectionLandXMLSurfacePlacementFamilyInstanceParameter);

            if (oParameter != null)
            {
                _dHzDirection = oParameter.AsDouble();
            }

            oParameter = _CurrentInstance.LookupParameter(RevitParameters.PositionVzDirectionLandXMLSurfacePlacementFamilyInstanceParameter);

            if (oParameter != null)
            {
                _dVzDirection = oParameter.AsDouble();
            }

            // The ref values are already filled even when false is returned. For example, method 2
            // with a distance of 3.0 returns true with _dDistance set to 3.0.
            if (posMethod == 1)
            {
                return false;
            }

            return true;
        }
    }
}
