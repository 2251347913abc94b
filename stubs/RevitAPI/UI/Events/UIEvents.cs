// Stand-in for the host's API: the arguments of the UI events (UIControlledApplication).
using System;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatedEventArgs : EventArgs
    {
        internal ViewActivatedEventArgs(Document document, View currentActiveView, View previousActiveView)
        {
            Document = document;
            CurrentActiveView = currentActiveView;
            PreviousActiveView = previousActiveView;
        }

        public Document Document { get; }
        public View CurrentActiveView { get; }
        public View PreviousActiveView { get; }
    }

    /// <summary>A dialog of the host's about to show; a handler may answer it in the user's place.</summary>
    public class DialogBoxShowingEventArgs : EventArgs
    {
        internal DialogBoxShowingEventArgs(string dialogId)
        {
            DialogId = dialogId;
        }

        public string DialogId { get; }

        /// <summary>The answer a handler gave (the dialog is then not shown), else null.</summary>
        internal int? Result { get; private set; }

        public void OverrideResult(int resultCode)
        {
            Result = resultCode;
        }
    }

    public class TaskDialogShowingEventArgs : DialogBoxShowingEventArgs
    {
        internal TaskDialogShowingEventArgs(string dialogId, string message) : base(dialogId)
        {
            Message = message;
        }

        public string Message { get; }
    }

    public class ApplicationClosingEventArgs : EventArgs
    {
        internal ApplicationClosingEventArgs() { }
    }
}
