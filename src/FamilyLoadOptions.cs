/*
 * Answers Revit's callbacks when a family being loaded already exists in the project. Both
 * callbacks return true, so the load goes ahead, and the constructor's flag decides whether
 * existing parameter values are overwritten.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace DraviLix
{
    public class FamilyLoadOptions : IFamilyLoadOptions
    {
        private bool m_bOverwriteParameterValues;

        public FamilyLoadOptions(bool _bOverwriteParameterValues)
        {
            m_bOverwriteParameterValues = _bOverwriteParameterValues;
        }

        #region IFamilyLoadOptions Interface Implementation

        public bool OnFamilyFound(
          bool _bFamilyInUse,
          out bool _bOverwriteParameterValues)
        {
            // Overwriting is requested only when the family is in use; otherwise the out value
            // stays false, whatever the flag.
            _bOverwriteParameterValues = false;

            if (_bFamilyInUse)
            {
                _bOverwriteParameterValues = m_bOverwriteParameterValues;
            }

            return true;
        }

        public bool OnSharedFamilyFound(
          Family _SharedFamily,
          bool _bFamilyInUse,
          out FamilySource _Source,
          out bool _bOverwriteParameterValues)
        {
            _bOverwriteParameterValues = false;
            _Source = FamilySource.Family;

            //
            // If the shared families are being used, then the new ones want to take precedence
            //

            if (_bFamilyInUse)
            {
                _bOverwriteParameterValues = m_bOverwriteParameterValues;
            }

            // Returning true lets the shared family load proceed in every case, with the same
            // in-use rule for overwriting.
            return true;
        }

        #endregion
    }
}
