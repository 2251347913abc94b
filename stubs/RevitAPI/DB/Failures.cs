// Stand-in for the host's API: failures posted while a transaction commits, and the preprocessor that sees them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum FailureProcessingResult
    {
        Continue,
        ProceedWithRollBack,
        ProceedWithCommit,
        WaitForUserInput,
    }

    public enum FailureSeverity
    {
        None,
        Warning,
        Error,
        DocumentCorruption,
    }

    /// <summary>The id of a kind of failure.</summary>
    public class FailureDefinitionId
    {
        public FailureDefinitionId(Guid guid) { Guid = guid; }

        public Guid Guid { get; }

        public override bool Equals(object obj) => obj is FailureDefinitionId other && other.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(FailureDefinitionId a, FailureDefinitionId b) =>
            ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
        public static bool operator !=(FailureDefinitionId a, FailureDefinitionId b) => !(a == b);
    }

    /// <summary>The failures the model posts (the ones the add-in names).</summary>
    public static class BuiltInFailures
    {
        public static class OverlapFailures
        {
            /// <summary>Two instances of the same type in the same place.</summary>
            public static FailureDefinitionId DuplicateInstances { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a01"));
            public static FailureDefinitionId CurvesOverlap { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a02"));
        }

        public static class InaccurateFailures
        {
            /// <summary>A line too short (or nearly along another) for the host's tolerance.</summary>
            public static FailureDefinitionId InaccurateLine { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a11"));
            public static FailureDefinitionId InaccurateMassingSketchLine { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a12"));
        }

        public static class GroupFailures
        {
            public static FailureDefinitionId AtomViolationWhenOnePlaceInstance { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a21"));
        }

        public static class JoinElementsFailures
        {
            public static FailureDefinitionId CannotJoinElements { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a31"));
        }

        public static class MassFailures
        {
            public static FailureDefinitionId CannotMergeGeometry { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a41"));
            public static FailureDefinitionId TooManyGeometries { get; } =
                new FailureDefinitionId(new Guid("7a0e5a5e-0d30-4d6e-9a1d-0d2c4f6b3a42"));
        }
    }

    /// <summary>A failure posted to a document.</summary>
    public class FailureMessage
    {
        private readonly FailureDefinitionId m_Id;
        private readonly FailureSeverity m_Severity;
        private readonly string m_Text;
        private readonly List<ElementId> m_Elements;

        /// <summary>
        /// In this stub the constructor is internal and takes the severity and text directly; the
        /// host's FailureMessage is made publicly from a failure definition id, whose registered
        /// definition supplies them.
        /// </summary>
        internal FailureMessage(FailureDefinitionId id, FailureSeverity severity, string text, IEnumerable<ElementId> elements)
        {
            m_Id = id;
            m_Severity = severity;
            m_Text = text;
            m_Elements = elements?.ToList() ?? new List<ElementId>();
        }

        public FailureDefinitionId GetFailureDefinitionId() => m_Id;
        public FailureSeverity GetSeverity() => m_Severity;
        internal string GetDescriptionText() => m_Text;
        internal ICollection<ElementId> GetFailingElements() => m_Elements.ToList();
    }

    /// <summary>A posted failure as the preprocessor sees it.</summary>
    public class FailureMessageAccessor
    {
        internal readonly FailureMessage m_Message;

        internal FailureMessageAccessor(FailureMessage message) { m_Message = message; }

        public FailureDefinitionId GetFailureDefinitionId() => m_Message.GetFailureDefinitionId();
        public FailureSeverity GetSeverity() => m_Message.GetSeverity();
        /// <summary>
        /// Internal in this stub, so a preprocessor cannot read a failure's description or failing
        /// elements, which the host's accessor offers publicly.
        /// </summary>
        internal string GetDescriptionText() => m_Message.GetDescriptionText();
        internal ICollection<ElementId> GetFailingElementIds() => m_Message.GetFailingElements();
    }

    /// <summary>What a failures preprocessor is given on commit: the failures posted, to read and to delete.</summary>
    public class FailuresAccessor
    {
        private readonly Document m_Document;
        private readonly List<FailureMessage> m_Failures;
        private readonly string m_TransactionName;
        internal bool m_Open = true;

        internal FailuresAccessor(Document document, List<FailureMessage> failures, string transactionName)
        {
            m_Document = document;
            m_Failures = failures;
            m_TransactionName = transactionName;
        }

        public Document GetDocument() => m_Document;
        /// <summary>
        /// Internal here, but public on the host's accessor.
        /// </summary>
        internal string GetTransactionName() => m_TransactionName;

        public IList<FailureMessageAccessor> GetFailureMessages() =>
            m_Failures.Select(f => new FailureMessageAccessor(f)).ToList();

        public FailureSeverity GetSeverity() =>
            m_Failures.Count == 0 ? FailureSeverity.None : m_Failures.Max(f => f.GetSeverity());

        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (!m_Open)
                throw new Exceptions.InvalidOperationException("The failures accessor is no longer valid.");
            if (failure.GetSeverity() != FailureSeverity.Warning)
                throw new Exceptions.ArgumentException("The failure is not a warning.");
            m_Failures.Remove(failure.m_Message);
        }

        /// <summary>
        /// Internal in this stub, while the host lets a preprocessor call it.
        /// </summary>
        internal void DeleteAllWarnings()
        {
            m_Failures.RemoveAll(f => f.GetSeverity() == FailureSeverity.Warning);
        }
    }

    /// <summary>Called with the failures posted while a transaction commits.</summary>
    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    /// <summary>A transaction's options for handling failures on commit.</summary>
    public class FailureHandlingOptions
    {
        /// <summary>
        /// Only the preprocessor is held; the host's options also carry settings such as
        /// clear-after-rollback and forced modal handling, which this stub lacks.
        /// </summary>
        internal IFailuresPreprocessor m_Preprocessor;

        internal FailureHandlingOptions() { }
        internal FailureHandlingOptions(FailureHandlingOptions other) { m_Preprocessor = other.m_Preprocessor; }

        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor)
        {
            m_Preprocessor = preprocessor;
            return this;
        }

        internal IFailuresPreprocessor GetFailuresPreprocessor() => m_Preprocessor;
    }
}
