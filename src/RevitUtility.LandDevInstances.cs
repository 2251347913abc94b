/*
 * Collects family instances from a Revit document whose site-works id parameter matches a
 * three-digit code built from an IxnelixID value. The first method reads that id from the
 * instance's family type (its Symbol) and also requires two more instance parameters to exist. The
 * second reads the id from the instance itself. If the query fails, both return an empty or
 * partial list instead of throwing.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Linq;
using SITES.Utilities;

namespace DraviLix
{
    public partial class RevitUtility
    {
        #region -  Public Methods -
        /// <summary>
        /// Finds all the Landdevelopment macros in the project...
        /// </summary>
        /// <param name="Doc"></param>
        /// <returns></returns>
        public static List<Element> FindAllLandDevModelInstances(Autodesk.Revit.DB.Document Doc)
        {
            List<Element> DynamicModelInstances = new List<Element>();
            FamilyInstance FindFamilyInstance;
            Parameter SiteworksIDParameter;
            Parameter LocateTypeParameter;

            try
            {
                // The query is lazy and only runs in the foreach below, which is why that loop is
                // inside the try. The id comparison ignores case, and the enum's numeric value is
                // zero-padded: a value of 7 must match "007".
                var elements =
                    from CurrentElement in new FilteredElementCollector(Doc).OfClass(typeof(FamilyInstance))
                    where (FindFamilyInstance = CurrentElement as FamilyInstance) != null &&
                    (SiteworksIDParameter = FindFamilyInstance.Symbol.LookupParameter(RevitParameters.SiteworksIDFamilyParameter)) != null &&
                    string.Compare(SiteworksIDParameter.AsString(), Convert.ToInt32(IxnelixID.SiteComponentPlacement).ToString("000"), true) == 0 &&
                    (LocateTypeParameter = FindFamilyInstance.LookupParameter(RevitParameters.LocateTypeGenericFamilyParameter)) != null &&
                    CurrentElement.LookupParameter(RevitParameters.UniqueIDGenericModelFamilyParameter) != null
                    select CurrentElement;

                foreach (var element in elements)
                {
                    DynamicModelInstances.Add(element);
                }
            }
            catch
            {
            }
            return DynamicModelInstances;
        }

        /// <summary>
        /// Finds the specified Landdevelopment macros type in the project...
        /// </summary>
        /// <param name="Doc"></param>
        /// <returns></returns>
        public static List<Element> FindSpecifiedLandDevModelInstancesType(Autodesk.Revit.DB.Document Doc, IxnelixID _LocateType)
        {
            List<Element> DynamicModelInstances = new List<Element>();
            Parameter CurLanddCadID = null;

            try
            {
                var elements =
                    from CurrentElement in new FilteredElementCollector(Doc).OfClass(typeof(FamilyInstance))
                    where (CurLanddCadID = CurrentElement.LookupParameter(RevitParameters.SiteworksIDFamilyParameter)) != null &&
                    string.Compare(CurLanddCadID.AsString(), Convert.ToInt32(_LocateType).ToString("000"), true) == 0
                    select CurrentElement;

                foreach (var element in elements)
                {
                    DynamicModelInstances.Add(element);
                }
            }
            catch
            {
            }
            return DynamicModelInstances;
        }
        #endregion
    }
}
