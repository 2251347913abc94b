// Stand-in for the host's API: transactions: the only way to change a document; a roll back undoes the changes.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus
    {
        Uninitialized,
        Started,
        RolledBack,
        Committed,
        Pending,
        Error,
        Proceed,
    }

    /// <summary>A change to a document: one open at a time; ended by Commit or RollBack.</summary>
    public class Transaction : IDisposable
    {
        private readonly Document m_Document;
        private string m_Name;
        private int m_Mark;
        private TransactionStatus m_Status = TransactionStatus.Uninitialized;
        private FailureHandlingOptions m_Options = new FailureHandlingOptions();

        public Transaction(Document document) : this(document, "") { }

        public Transaction(Document document, string name)
        {
            m_Document = document;
            m_Name = name ?? "";
        }

        public string GetName() => m_Name;
        public void SetName(string name) => m_Name = name;

        internal TransactionStatus GetStatus() => m_Status;
        /// <summary>True while started and not yet ended (an ended transaction can be started again).</summary>
        public bool HasStarted() => m_Status == TransactionStatus.Started;
        public bool HasEnded() => m_Status == TransactionStatus.Committed || m_Status == TransactionStatus.RolledBack;

        public FailureHandlingOptions GetFailureHandlingOptions() => new FailureHandlingOptions(m_Options);
        public void SetFailureHandlingOptions(FailureHandlingOptions options) => m_Options = new FailureHandlingOptions(options);

        public TransactionStatus Start(string name)
        {
            m_Name = name;
            return Start();
        }

        /// <summary>
        /// This stub checks only the two states below, while Revit's Start also throws when the
        /// transaction has no name or when the document may not be modified, as when it is
        /// read-only.
        /// </summary>
        public TransactionStatus Start()
        {
            if (m_Status == TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has already been started.");
            if (m_Document.m_OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("Another transaction is already open in the document.");
            m_Document.m_OpenTransaction = this;
            m_Document.m_PostedFailures.Clear();
            m_Document.m_Touched.Clear();
            m_Document.m_Added.Clear();
            m_Document.m_Removed.Clear();
            m_Document.m_GeometryChanged.Clear();
            m_Mark = m_Document.m_UndoLog.Count;
            m_Status = TransactionStatus.Started;
            return m_Status;
        }

        public TransactionStatus Commit() => Commit(m_Options);

        /// <summary>Commits: the model posts its failures, the preprocessor sees them, errors left roll it back.</summary>
        public TransactionStatus Commit(FailureHandlingOptions options)
        {
            CheckOpen();
            if (m_Document.m_OpenSubTransactions.Count > 0)
                throw new Exceptions.InvalidOperationException("A sub-transaction is still open.");
            UpdaterRegistry.ExecuteUpdaters(m_Document);
            m_Document.PostModelFailures();
            if (m_Document.m_PostedFailures.Count > 0)
            {
                var accessor = new FailuresAccessor(m_Document, m_Document.m_PostedFailures, m_Name);
                FailureProcessingResult result = FailureProcessingResult.Continue;
                if (options.m_Preprocessor != null)
                    result = options.m_Preprocessor.PreprocessFailures(accessor);
                accessor.m_Open = false;
                bool hasErrors = m_Document.m_PostedFailures.Any(f => f.GetSeverity() != FailureSeverity.Warning);
                // Here any failure that is not a warning rolls the transaction back, and all
                // failures go to the console; Revit instead hands the failures left after the
                // preprocessor to its failure processing, which in the UI shows them to the user
                // and may let them be resolved.
                if (result == FailureProcessingResult.ProceedWithRollBack || hasErrors)
                {
                    foreach (FailureMessage f in m_Document.m_PostedFailures)
                        Console.WriteLine("Error: " + f.GetDescriptionText());
                    return End(TransactionStatus.RolledBack);
                }
                foreach (FailureMessage f in m_Document.m_PostedFailures)
                    Console.WriteLine("Warning: " + f.GetDescriptionText());
            }
            return End(TransactionStatus.Committed);
        }

        public TransactionStatus RollBack()
        {
            CheckOpen();
            foreach (SubTransaction sub in m_Document.m_OpenSubTransactions.ToList())
                sub.RollBack();
            return End(TransactionStatus.RolledBack);
        }

        private TransactionStatus End(TransactionStatus status)
        {
            if (status == TransactionStatus.RolledBack)
                m_Document.UndoTo(m_Mark);
            else if (m_Document.m_OpenGroups.Count == 0)
                m_Document.m_UndoLog.Clear();
            m_Document.m_PostedFailures.Clear();
            m_Document.m_OpenTransaction = null;
            m_Status = status;
            return status;
        }

        private void CheckOpen()
        {
            if (m_Status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has not been started or has already ended.");
        }

        public void Dispose()
        {
            if (m_Status == TransactionStatus.Started)
                RollBack();
        }
    }

    /// <summary>A part of an open transaction that can be rolled back alone.</summary>
    public class SubTransaction : IDisposable
    {
        private readonly Document m_Document;
        private int m_Mark;
        private TransactionStatus m_Status = TransactionStatus.Uninitialized;

        public SubTransaction(Document document)
        {
            m_Document = document;
        }

        internal TransactionStatus GetStatus() => m_Status;
        public bool HasStarted() => m_Status == TransactionStatus.Started;
        public bool HasEnded() => m_Status == TransactionStatus.Committed || m_Status == TransactionStatus.RolledBack;

        public TransactionStatus Start()
        {
            if (m_Status == TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The sub-transaction has already been started.");
            if (m_Document.m_OpenTransaction == null)
                throw new Exceptions.InvalidOperationException("A sub-transaction can only start inside an open transaction.");
            m_Document.m_OpenSubTransactions.Add(this);
            m_Mark = m_Document.m_UndoLog.Count;
            m_Status = TransactionStatus.Started;
            return m_Status;
        }

        public TransactionStatus Commit()
        {
            CheckOpen();
            m_Document.m_OpenSubTransactions.Remove(this);
            m_Status = TransactionStatus.Committed;
            return m_Status;
        }

        public TransactionStatus RollBack()
        {
            CheckOpen();
            m_Document.UndoTo(m_Mark);
            m_Document.m_OpenSubTransactions.Remove(this);
            m_Status = TransactionStatus.RolledBack;
            return m_Status;
        }

        private void CheckOpen()
        {
            if (m_Status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The sub-transaction has not been started or has already ended.");
        }

        public void Dispose()
        {
            if (m_Status == TransactionStatus.Started)
                RollBack();
        }
    }

    /// <summary>Transactions kept together: rolled back together, or kept (Commit / Assimilate).</summary>
    public class TransactionGroup : IDisposable
    {
        private readonly Document m_Document;
        private string m_Name;
        private int m_Mark;
        private TransactionStatus m_Status = TransactionStatus.Uninitialized;

        public TransactionGroup(Document document) : this(document, "") { }

        public TransactionGroup(Document document, string name)
        {
            m_Document = document;
            m_Name = name ?? "";
        }

        public string GetName() => m_Name;
        public void SetName(string name) => m_Name = name;
        internal TransactionStatus GetStatus() => m_Status;
        public bool HasStarted() => m_Status == TransactionStatus.Started;
        public bool HasEnded() => m_Status == TransactionStatus.Committed || m_Status == TransactionStatus.RolledBack;

        public TransactionStatus Start(string name)
        {
            m_Name = name;
            return Start();
        }

        public TransactionStatus Start()
        {
            if (m_Status == TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction group has already been started.");
            if (m_Document.m_OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("A transaction group cannot start inside an open transaction.");
            m_Document.m_OpenGroups.Add(this);
            m_Mark = m_Document.m_UndoLog.Count;
            m_Status = TransactionStatus.Started;
            return m_Status;
        }

        /// <summary>
        /// Commit and Assimilate end the group the same way here, since the stub keeps no undo
        /// history to merge; in Revit, Assimilate makes the group's transactions one undo item
        /// under the group's name, while Commit keeps them as separate items.
        /// </summary>
        public TransactionStatus Commit() => End(TransactionStatus.Committed);

        /// <summary>Merges the group's transactions into one (under the group's name) and keeps them.</summary>
        public TransactionStatus Assimilate() => End(TransactionStatus.Committed);

        public TransactionStatus RollBack()
        {
            CheckOpen();
            if (m_Document.m_OpenTransaction != null)
                m_Document.m_OpenTransaction.RollBack();
            m_Document.UndoTo(m_Mark);
            m_Document.m_OpenGroups.Remove(this);
            m_Status = TransactionStatus.RolledBack;
            return m_Status;
        }

        private TransactionStatus End(TransactionStatus status)
        {
            CheckOpen();
            if (m_Document.m_OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("A transaction of the group is still open.");
            m_Document.m_OpenGroups.Remove(this);
            if (m_Document.m_OpenGroups.Count == 0)
                m_Document.m_UndoLog.Clear();
            m_Status = status;
            return status;
        }

        private void CheckOpen()
        {
            if (m_Status != TransactionStatus.Started || !m_Document.m_OpenGroups.Contains(this))
                throw new Exceptions.InvalidOperationException("The transaction group has not been started or has already ended.");
        }

        public void Dispose()
        {
            if (m_Status == TransactionStatus.Started)
                RollBack();
        }
    }
}
