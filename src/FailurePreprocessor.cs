/*
 * Deletes every current failure message whose definition ID is in a configured list, and lets the
 * transaction continue. One constructor wraps a single ID. The other keeps the caller's list
 * object, so later changes to that list, or changes through the FailureDefinitionIdList property,
 * affect which messages are removed.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

namespace DraviLix
{
    public class FailurePreprocessor : IFailuresPreprocessor
    {
        private List<FailureDefinitionId> m_FailureDefinitionIdList;

        public FailurePreprocessor(FailureDefinitionId _FailureDefinitionId)
        {
            m_FailureDefinitionIdList = new List<FailureDefinitionId>();
            m_FailureDefinitionIdList.Add(_FailureDefinitionId);
        }

        public FailurePreprocessor(List<FailureDefinitionId> _FailureDefinitionIdList)
        {
            m_FailureDefinitionIdList = _FailureDefinitionIdList;
        }

        #region IFailuresPreprocessor Interface Implementation

        /// <summary>
        /// Compares each message with every listed ID; the first match deletes the message and
        /// stops the inner loop. Messages with no match are left in place, and Continue is returned
        /// either way.
        /// </summary>
        public FailureProcessingResult PreprocessFailures(FailuresAccessor FailuresAccessor)
        {
            IList<FailureMessageAccessor> failList = new List<FailureMessageAccessor>();
            failList = FailuresAccessor.GetFailureMessages();
            foreach (FailureMessageAccessor f in failList)
            {
                FailureDefinitionId id = f.GetFailureDefinitionId();
                for (int iFailureDefinitionIdIndex = 0; iFailureDefinitionIdIndex < m_FailureDefinitionIdList.Count; iFailureDefinitionIdIndex++)
                {
                    if (m_FailureDefinitionIdList[iFailureDefinitionIdIndex] == id)
                    {
                        FailuresAccessor.DeleteWarning(f);
                        break;
                    }
                }
            }

            return FailureProcessingResult.Continue;
        }

        #endregion

        public List<FailureDefinitionId> FailureDefinitionIdList
        {
            get { return m_FailureDefinitionIdList; }
            set { m_FailureDefinitionIdList = value; }
        }

    }
}
