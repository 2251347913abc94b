using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace DraviLix
{
    /// <summary>
    /// Handed to the topography edit scope's commit. Moving, adding and deleting surface points
    /// raises warnings the user cannot act on, so every warning is deleted; errors are left for
    /// the host to report. It always returns Continue, as FailurePreprocessor does.
    /// </summary>
    public class TopographyEditFailuresPreprocessor : IFailuresPreprocessor
    {
        #region IFailuresPreprocessor Interface Implementation

        public FailureProcessingResult PreprocessFailures(FailuresAccessor FailuresAccessor)
        {
            IList<FailureMessageAccessor> failList = FailuresAccessor.GetFailureMessages();
            foreach (FailureMessageAccessor f in failList)
            {
                if (f.GetSeverity() == FailureSeverity.Warning)
                {
                    FailuresAccessor.DeleteWarning(f);
                }
            }

            return FailureProcessingResult.Continue;
        }

        #endregion
    }
}
