// Stand-in for the host's API: the attributes an add-in puts on its command and application classes.
using System;

namespace Autodesk.Revit.Attributes
{
    /// <summary>
    /// This stub offers only Manual; the host's enum also has Automatic and ReadOnly.
    /// </summary>
    public enum TransactionMode
    {
        Manual,
    }

    public enum RegenerationOption
    {
        Manual,
    }

    public enum JournalingMode
    {
        UsingCommandData,
        NoCommandData,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { Mode = mode; }
        public JournalingMode Mode { get; }
    }
}
