using System;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DraviLix
{
    #region Class : Forms/UI

    //=======================================================
    public partial class AddModifyFamilyForm : BaseDialog
    {
        /// <summary>
        /// this function to check whether any part of given string consists of any special character or not
        /// </summary>
        private bool CheckForSpecialCharacter(string _strStringToCheck)
        {
            // Null or empty input counts as having no special characters, so an empty name passes
            // this check and must be rejected elsewhere if it is not allowed.
            if (string.IsNullOrEmpty(_strStringToCheck))
                return false;

            // Any one of these characters anywhere in the name makes the method return true.
            string SpecialCharacter = "\":{}[]|;<>?`~";
            if (_strStringToCheck.IndexOfAny(SpecialCharacter.ToCharArray()) < 0)
                return false;
            else
                return true;
        }
    }
    #endregion
}
