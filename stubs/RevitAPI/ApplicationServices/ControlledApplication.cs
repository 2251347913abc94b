// Stand-in for the host's API: the host application as an add-in sees it at start: its version,
// its language and the document events.
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public enum LanguageType
    {
        English_USA,
    }

    public class ControlledApplication
    {
        internal ControlledApplication(Application application)
        {
            Application = application;
        }

        internal Application Application { get; }

        /// <summary>The release of the host the stand-in stands in for (the one the add-in's RevitVersion names).</summary>
        public string VersionNumber => "2011";

        public LanguageType Language => LanguageType.English_USA;

        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated;
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentSavingEventArgs> DocumentSaving;
        public event EventHandler<DocumentSavingAsEventArgs> DocumentSavingAs;
        public event EventHandler<DocumentPrintingEventArgs> DocumentPrinting;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;

        internal void RaiseDocumentCreated(Document document) => DocumentCreated?.Invoke(this, new DocumentCreatedEventArgs(document));
        internal void RaiseDocumentOpened(Document document) => DocumentOpened?.Invoke(this, new DocumentOpenedEventArgs(document));
        internal void RaiseDocumentSaving(Document document) => DocumentSaving?.Invoke(this, new DocumentSavingEventArgs(document));
        internal void RaiseDocumentSavingAs(Document document, string pathName) => DocumentSavingAs?.Invoke(this, new DocumentSavingAsEventArgs(document, pathName));
        internal void RaiseDocumentPrinting(Document document) => DocumentPrinting?.Invoke(this, new DocumentPrintingEventArgs(document));
        internal void RaiseDocumentClosing(Document document) => DocumentClosing?.Invoke(this, new DocumentClosingEventArgs(document));
    }
}
