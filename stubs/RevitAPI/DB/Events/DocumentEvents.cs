// Stand-in for the host's API: the arguments of the document events (ControlledApplication).
using System;

namespace Autodesk.Revit.DB.Events
{
    /// <summary>
    /// Unlike the host's event arguments, these derive straight from EventArgs: the pre-events
    /// offer no Cancel and the post-events report no Status.
    /// </summary>
    public class DocumentCreatedEventArgs : EventArgs
    {
        internal DocumentCreatedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentOpenedEventArgs : EventArgs
    {
        internal DocumentOpenedEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentSavingEventArgs : EventArgs
    {
        internal DocumentSavingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentSavingAsEventArgs : EventArgs
    {
        internal DocumentSavingAsEventArgs(Document document, string pathName) { Document = document; PathName = pathName; }
        public Document Document { get; }
        /// <summary>The path the document is about to be saved to.</summary>
        public string PathName { get; }
    }

    public class DocumentPrintingEventArgs : EventArgs
    {
        internal DocumentPrintingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }

    public class DocumentClosingEventArgs : EventArgs
    {
        internal DocumentClosingEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
}
