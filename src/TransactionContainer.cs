/*
 * Wraps one Revit document's main transaction, a sub-transaction inside it, a lazily created
 * topography edit scope and a transaction group. Each is exposed through methods that return bool
 * instead of status codes. The expected order is Start, then any BeginTransaction with
 * EndTransaction or AbortTransaction while the main transaction is open, then Commit or Rollback.
 * Commit installs a failure preprocessor that FailureHandlingOptions builds up across calls
 * without duplicate ids. The scope and group methods catch every exception and return false. The
 * transaction methods return false when a state check fails or Revit reports an unexpected status.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.ExtensibleStorage;

using System.Windows.Forms;

namespace DraviLix
{
    #region Transaction
    /// <summary>
    /// Class for implementing database transaction operations
    /// </summary>
    public class TransactionContainer
    {
        #region Class Members
        /// <summary>
        /// Set once by the constructor and reused when the edit scope and the transaction group are
        /// created later.
        /// </summary>
        private Document m_Document = null;
        /// <summary>
        /// Created unstarted together with the sub-transaction. Nothing begins until Start or
        /// BeginTransaction is called.
        /// </summary>
        private Transaction m_Transaction = null;
        private SubTransaction m_SubTransaction = null;
        /// <summary>
        /// Created on the first FailureHandlingOptions call made while the transaction is open,
        /// then reused. Ids therefore accumulate for the life of this instance.
        /// </summary>
        private FailurePreprocessor m_FailurePreprocessor = null;
        /// <summary>
        /// Stays null until StartTopographyEditScope runs. Only DisposeTopographyEditScope resets
        /// it, and only while the scope is inactive.
        /// </summary>
        private TopographyEditScope m_TopographyEditScope = null;
        /// <summary>
        /// Created once with the first name passed to StartTransactionGroup. Names passed in later
        /// calls are ignored because the object is not recreated.
        /// </summary>
        private TransactionGroup m_TransactionGroup = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor that accepts a document object as a parameter
        /// </summary>
        /// <param name="_Document"></param>
        public TransactionContainer(Document _Document)
        {
            m_Document = _Document;
            m_Transaction = new Transaction(_Document);
            m_SubTransaction = new SubTransaction(_Document);
        }
        #endregion

        #region Transactions opened explicitly by Revit UI
        /// <summary>
        /// The transaction object starts an transaction session with no name
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            // Passing String.Empty makes the overload below call Transaction.Start() without a
            // name.
            return Start(String.Empty);
        }

        /// <summary>
        /// The transaction object starts an transaction session with a designated name
        /// </summary>
        /// <param name="_strTransactionName">transaction name</param>
        /// <returns></returns>
        public bool Start(string _strTransactionName)
        {
            if (m_Transaction != null)
            {
                // A transaction that reports HasStarted is not started again, and the method
                // returns false.
                if (!m_Transaction.HasStarted())
                {
                    TransactionStatus iTransactionStatus;
                    // Only an exactly empty name picks the unnamed Start. A null name is not
                    // String.Empty, so it goes to the named overload.
                    if (_strTransactionName != String.Empty)
                        iTransactionStatus = m_Transaction.Start(_strTransactionName);
                    else
                        iTransactionStatus = m_Transaction.Start();

                    // Any status other than Started becomes false. Callers cannot tell this apart
                    // from the already-started case.
                    if (iTransactionStatus == TransactionStatus.Started)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finish the transaction and commit all changes
        /// </summary>
        /// <returns></returns>
        public bool Commit()
        {
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                {
                    // Before every commit the duplicate-instance failure id is merged into the
                    // preprocessor and installed on the transaction. The preprocessor attached at
                    // commit time therefore always includes that id.
                    FailureHandlingOptions(BuiltInFailures.OverlapFailures.DuplicateInstances);                    
                    TransactionStatus iTransactionStatus = m_Transaction.Commit();
                    // Any status other than Committed yields false.
                    if (iTransactionStatus == TransactionStatus.Committed)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Finish the transaction and discard all changes
        /// </summary>
        /// <returns></returns>
        public bool Rollback()
        {
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                {
                    TransactionStatus iTransactionStatus = m_Transaction.RollBack();
                    if (iTransactionStatus == TransactionStatus.RolledBack)
                        return true;
                }
            }

            return false;
        }
        #endregion

        #region TopographyEditScope related operations
        /// <summary>
        /// Creates the scope once with the first name, then starts it on topoID only when it is
        /// inactive and Revit permits editing. The method returns true even when it skips the
        /// start, so true only means nothing threw.
        /// </summary>
        public bool StartTopographyEditScope(string transName, ElementId topoID)
        {
            try
            {
                if (m_TopographyEditScope == null)
                    m_TopographyEditScope = new TopographyEditScope(m_Document, transName);

                if (!m_TopographyEditScope.IsActive && m_TopographyEditScope.IsPermitted)
                    m_TopographyEditScope.Start(topoID);                
                
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The ref parameter is passed straight through and never reassigned. A missing or inactive
        /// scope is not committed, yet the method still returns true.
        /// </summary>
        public bool CommitTopographyEditScope(ref TopographyEditFailuresPreprocessor failuresPreprocessor)
        {
            try
            {
                // Commit scoped events - starting and committing the operation.
                if (m_TopographyEditScope != null && m_TopographyEditScope.IsActive)
                    m_TopographyEditScope.Commit(failuresPreprocessor);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool DisposeTopographyEditScope()
        {
            try
            {
                // An active scope is left in place and the method still returns true. The field is
                // cleared only after the scope is no longer active, which allows the next start to
                // create a fresh scope.
                if (m_TopographyEditScope != null && !m_TopographyEditScope.IsActive)
                {
                    m_TopographyEditScope.Dispose();
                    m_TopographyEditScope = null;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region TransactionGroup related operations
        // Wrap two or more transactions in a transaction group. This is useful if you want to execute
        // two or more transactions but be able to undo the entire group with a single UI command.
        public bool StartTransactionGroup(string transName)
        {
            try
            {
                if (m_TransactionGroup == null)
                    m_TransactionGroup = new TransactionGroup(m_Document, transName);

                // A group that reports HasStarted is not started again, and the method returns
                // true either way.
                if (!m_TransactionGroup.HasStarted())
                {
                    TransactionStatus iTransactionStatus = m_TransactionGroup.Start();
                    String test = iTransactionStatus.ToString();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Commit keeps the group's inner transactions as separate undo entries, while
        /// AssimilateTransactionGroup merges them into one. With no group, or an unstarted one,
        /// nothing happens and the method returns true.
        /// </summary>
        public bool CommitTransactionGroup()
        {
            try
            {
                if (m_TransactionGroup != null)
                {
                    if (m_TransactionGroup.HasStarted())
                        m_TransactionGroup.Commit();                        
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Merges the inner transactions into one undo entry named after the group. The guards and
        /// the true result match the commit method.
        /// </summary>
        public bool AssimilateTransactionGroup()
        {
            try
            {
                if (m_TransactionGroup != null)
                {
                    if (m_TransactionGroup.HasStarted())
                        m_TransactionGroup.Assimilate(); 
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rolls back the whole group, including inner transactions that were already committed. A
        /// missing or unstarted group still returns true.
        /// </summary>
        public bool RollbackTransactionGroup()
        {
            try
            {
                if (m_TransactionGroup != null)
                {
                    if (m_TransactionGroup.HasStarted())                       
                        m_TransactionGroup.RollBack();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region Transactions opened implicitly by API functions
        /// <summary>
        /// Begin a database transaction for various operations
        /// </summary>
        /// <returns></returns>
        public bool BeginTransaction()
        {
            // Requires the main transaction to be open. It returns false when it is not open, when
            // the sub-transaction has already started, or when Start reports any other status.
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                {
                    if (m_SubTransaction != null)
                    {
                        if (!m_SubTransaction.HasStarted())
                        {
                            TransactionStatus iTransactionStatus = m_SubTransaction.Start();
                            if (iTransactionStatus == TransactionStatus.Started)
                                return true;
                        }
                    }                    
                }
            }

            return false;
        }

        /// <summary>
        /// Commit the current operations of transaction
        /// </summary>
        /// <returns></returns>
        public bool EndTransaction()
        {
            // Commits the sub-transaction only while it is open inside an open main transaction.
            // Its changes then belong to the main transaction and are still discarded if that one
            // is rolled back.
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                {
                    if (m_SubTransaction != null)
                    {
                        if (m_SubTransaction.HasStarted() && !m_SubTransaction.HasEnded())
                        {
                            TransactionStatus iTransactionStatus = m_SubTransaction.Commit();
                            if (iTransactionStatus == TransactionStatus.Committed)
                                return true;
                        }
                    }                    
                }
            }

            return false;
        }

        /// <summary>
        /// Abort the current operations of transaction
        /// </summary>
        /// <returns></returns>
        public void AbortTransaction()
        {
            // Gives no result. When any precondition fails it does nothing, so callers get no
            // signal that no rollback happened.
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                {
                    if (m_SubTransaction != null)
                    {
                        if (m_SubTransaction.HasStarted() && !m_SubTransaction.HasEnded())
                            m_SubTransaction.RollBack();
                    }
                }
            }
        }
        #endregion

        #region Private Operations

        /// <summary>
        /// Return the name of the transaction
        /// </summary>
        /// <returns></returns>
        public string GetName()
        {
            if (m_Transaction != null)
                return m_Transaction.GetName();
            else
                return string.Empty;
        }

        /// <summary>
        /// Set the name for the transaction
        /// </summary>
        /// <param name="_strTransactionName"></param>
        /// <returns></returns>
        public void SetName(string _strTransactionName)
        {
            if (m_Transaction != null)
            {
                // Renames only for a non-empty name that differs ignoring case. For example,
                // renaming "Grade" to "grade" is skipped and the original casing stays.
                if (_strTransactionName != String.Empty && String.Compare(_strTransactionName, m_Transaction.GetName(), true) != 0)
                    m_Transaction.SetName(_strTransactionName);
            }
        }

        /// <summary>
        /// Uses the same open test as the other methods: the transaction has started and has not
        /// ended.
        /// </summary>
        public bool HasStarted()
        {
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Set the handling options for the transaction
        /// </summary>
        /// <param name="FailureDefinitionIdList"></param>
        /// <returns></returns>
        public void FailureHandlingOptions(List<FailureDefinitionId> FailureDefinitionIdList)
        {
            // Calls made before Start or after the transaction ends are ignored, so ids passed
            // then never reach the preprocessor.
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                {

                    // The first call builds the preprocessor from the given list. Later calls add
                    // only ids that are not already present, and a null list on a later call
                    // throws in the foreach.
                    if (m_FailurePreprocessor == null)
                        m_FailurePreprocessor = new FailurePreprocessor(FailureDefinitionIdList);
                    else
                    {
                        if (m_FailurePreprocessor.FailureDefinitionIdList == null)
                            m_FailurePreprocessor.FailureDefinitionIdList = new List<FailureDefinitionId>();

                        foreach (FailureDefinitionId Id in FailureDefinitionIdList)
                        {
                            if (!CheckDuplicateId(Id))
                                m_FailurePreprocessor.FailureDefinitionIdList.Add(Id);
                        }
                    }

                    // Reads the options, attaches the preprocessor and writes them back, so the
                    // transaction uses the updated preprocessor at its next commit.
                    FailureHandlingOptions Options = m_Transaction.GetFailureHandlingOptions();
                    Options.SetFailuresPreprocessor(m_FailurePreprocessor);
                    m_Transaction.SetFailureHandlingOptions(Options);
                }
            }
        }

        /// <summary>
        /// Set the handling options for the transaction
        /// </summary>
        /// <param name="FailureDefinitionId"></param>
        /// <returns></returns>
        public void FailureHandlingOptions(FailureDefinitionId FailureDefinitionId)
        {
            // Single-id variant of the same merge. A first call with A creates the preprocessor
            // from A, a repeat call with A adds nothing, and a call with B leaves the list as [A,
            // B].
            if (m_Transaction != null)
            {
                if (!m_Transaction.HasEnded() && m_Transaction.HasStarted())
                {

                    if (m_FailurePreprocessor == null)
                        m_FailurePreprocessor = new FailurePreprocessor(FailureDefinitionId);
                    else
                    {
                        if (m_FailurePreprocessor.FailureDefinitionIdList == null)
                            m_FailurePreprocessor.FailureDefinitionIdList = new List<FailureDefinitionId>();

                        if (!CheckDuplicateId(FailureDefinitionId))
                            m_FailurePreprocessor.FailureDefinitionIdList.Add(FailureDefinitionId);
                    }

                    FailureHandlingOptions Options = m_Transaction.GetFailureHandlingOptions();
                    Options.SetFailuresPreprocessor(m_FailurePreprocessor);
                    m_Transaction.SetFailureHandlingOptions(Options);
                }
            }
        }

        /// <summary>
        /// Linear scan that compares ids with ==. It expects the preprocessor and its list to be
        /// non-null, which both callers ensure before calling it.
        /// </summary>
        private bool CheckDuplicateId(FailureDefinitionId _Id)
        {
            foreach (FailureDefinitionId Id in m_FailurePreprocessor.FailureDefinitionIdList)
            {
                if (_Id == Id)
                    return true;
            }
            return false;                       
        }
        #endregion
    }
    #endregion
}
