// Stand-in for the host's API: the exceptions the host throws (the ones the add-in catches, and the model's own).
namespace Autodesk.Revit.Exceptions
{
    public class ApplicationException : System.ApplicationException
    {
        public ApplicationException() { }
        public ApplicationException(string message) : base(message) { }
    }

    public class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException() { }
        public InvalidOperationException(string message) : base(message) { }
    }

    /// <summary>Thrown when the model is changed while no transaction is open.</summary>
    public class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException(string message) : base(message) { }
    }

    /// <summary>Thrown when a deleted element (or one from a closed document) is used.</summary>
    public class InvalidObjectException : InvalidOperationException
    {
        public InvalidObjectException(string message) : base(message) { }
    }

    public class ArgumentException : ApplicationException
    {
        public ArgumentException() { }
        public ArgumentException(string message) : base(message) { }
    }

    /// <summary>Thrown when the user cancels a pick (Escape).</summary>
    public class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException() { }
        public OperationCanceledException(string message) : base(message) { }
    }

    public class InternalException : ApplicationException
    {
        public InternalException(string message) : base(message) { }
    }
}
