/*
 * Shows messages through Revit's TaskDialog while keeping the WinForms MessageBox signature, so
 * callers pass MessageBoxButtons and MessageBoxIcon and get back a DialogResult. The two shorter
 * Show overloads add no icon and an OK button, then pass everything to the four-argument Show.
 * That overload translates the buttons and icon to their TaskDialog equivalents, shows the dialog
 * and translates the result back. AbortRetryIgnore has no TaskDialog mapping here, so it goes to
 * MessageBoxShow, which shows a plain WinForms box owned by ApplicationUtility.RevitWindowWrapper
 * when that is set.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Autodesk.Revit;
using Autodesk.Revit.UI;

namespace DraviLix
{
    /// <summary>
    ///  This  class provide message box function to display message.
    /// </summary>
    public class RevitMessageBox
    {
        /// <summary>
        /// display message .
        /// </summary>
        /// <param name="_strText">message content</param>
        /// <param name="_strCaption">Title of message box</param>
        public static System.Windows.Forms.DialogResult Show( string _strText, string _strCaption)
        {
            // Defaults to no icon; the next overload adds the OK button.
            return RevitMessageBox.Show( _strText, _strCaption, MessageBoxIcon.None);
        }

        /// <summary>
        ///display message .
        /// </summary>
        /// <param name="_strText">message content</param>
        /// <param name="_strCaption">Title of message box</param>
        /// <param name="_Icon">Icon that appear on the left of message content </param>
        public static System.Windows.Forms.DialogResult Show( string _strText, string _strCaption, MessageBoxIcon _Icon)
        {
            return RevitMessageBox.Show(_strText, _strCaption, MessageBoxButtons.OK, _Icon);
        }

        /// <summary>
        ///display message .
        /// </summary>
        ///<param name="_strText">message content</param>
        /// <param name="_strCaption">Title of message box</param>
        /// <param name="_Buttons">Button Style</param>
        /// <param name="_Icon">Icnon that appear on the left of message content </param>
        public static System.Windows.Forms.DialogResult Show( string _strText, string _strCaption, MessageBoxButtons _Buttons, MessageBoxIcon _Icon)
        {
           
            // Both start at None, so a MessageBoxButtons value not matched below reaches the
            // TaskDialog with no common buttons and no default button.
            TaskDialogCommonButtons buttons = TaskDialogCommonButtons.None;
            TaskDialogResult defaultButton = TaskDialogResult.None;
            switch (_Buttons)
            {
                // The default button is the first affirmative choice of each set, for example Yes
                // for YesNoCancel and Retry for RetryCancel.
                case MessageBoxButtons.OK:
                    {
                        defaultButton = TaskDialogResult.Ok;
                        buttons = TaskDialogCommonButtons.Ok;
                        break;
                    }
                case MessageBoxButtons.OKCancel:
                    {
                        defaultButton = TaskDialogResult.Ok;
                        buttons = TaskDialogCommonButtons.Cancel|TaskDialogCommonButtons.Ok;
                        break;
                    }
                case MessageBoxButtons.YesNo:
                    {
                        defaultButton = TaskDialogResult.Yes;
                        buttons = TaskDialogCommonButtons.Yes|TaskDialogCommonButtons.No;
                        break;
                    }
                case MessageBoxButtons.YesNoCancel:
                    {
                        defaultButton = TaskDialogResult.Yes;
                        buttons = TaskDialogCommonButtons.Yes|TaskDialogCommonButtons.No|TaskDialogCommonButtons.Cancel;
                        break;
                    }
                case MessageBoxButtons.RetryCancel:
                    {
                        defaultButton = TaskDialogResult.Retry ;
                        buttons = TaskDialogCommonButtons.Retry|TaskDialogCommonButtons.Cancel;
                        break;
                    }
                case MessageBoxButtons.AbortRetryIgnore:
                    {
                        // Returns early, so none of the TaskDialog code below runs for this style,
                        // and the DialogResult comes straight from the WinForms box.
                        return RevitMessageBox.MessageBoxShow(_strText,  _strCaption,  _Buttons, _Icon);
                    }
            }
            // Any icon not listed below, such as None or Question, leaves the dialog without a
            // main icon.
            TaskDialogIcon icon = TaskDialogIcon.TaskDialogIconNone ;
            switch (_Icon)
            {
                case MessageBoxIcon.Warning:
                case  MessageBoxIcon.Hand:
                    {
                        icon = TaskDialogIcon.TaskDialogIconWarning;
                        break;
                    }
                case MessageBoxIcon.Asterisk: 
                    {
                        icon = TaskDialogIcon.TaskDialogIconWarning;
                        break;
                    }
            }

            // The constructor argument is the window title, and the message text goes into
            // MainInstruction. Setting TitleAutoPrefix to false stops Revit from prefixing the
            // title, so the caption shows exactly as given.
            TaskDialog dialog = new TaskDialog(_strCaption);
            dialog.MainIcon = icon;
            dialog.MainInstruction = _strText;
            // Lets the user dismiss the dialog with Escape or the close box even when Cancel is
            // not among the buttons.
            dialog.AllowCancellation = true;
            dialog.TitleAutoPrefix = false;
             
            dialog.CommonButtons = buttons;
            dialog.DefaultButton = defaultButton;
           
            // Show is modal and blocks until the user answers.
            TaskDialogResult result = dialog.Show();
            // Starting at None means any TaskDialogResult not matched below, such as Close, comes
            // back as DialogResult.None.
            DialogResult dresult = DialogResult.None ;
            switch (result)
            {
                case TaskDialogResult.Yes :
                    {
                        dresult = DialogResult.Yes;
                    }
                    break ;
                case TaskDialogResult.No :
                    {
                        dresult = DialogResult.No;
                    }
                    break;
                case TaskDialogResult.Cancel :
                    {
                        dresult = DialogResult.Cancel;
                    }
                    break;
                case TaskDialogResult.Retry:
                    {
                        dresult = DialogResult.Retry;
                    }
                    break;
                case TaskDialogResult.Ok :
                    {
                        dresult = DialogResult.OK;
                    }
                    break;

            }
            return dresult;
        }

        /// <summary>
        /// display message with default system message box.
        /// </summary>
        /// <param name="_strText">message content</param>
        /// <param name="_strCaption">Title of message box</param>
        /// <param name="_Buttons">Button Style</param>
        /// <param name="_Icon">Icnon that appear on the left of message content </param>
        static System.Windows.Forms.DialogResult MessageBoxShow(string _strText, string _strCaption, MessageBoxButtons _Buttons, MessageBoxIcon _Icon)
        {
            if (ApplicationUtility.RevitWindowWrapper != null)
            {
                // Passing the wrapper as owner keeps the box modal over the Revit main window; in
                // the other branch the box has no explicit owner.
                return System.Windows.Forms.MessageBox.Show(ApplicationUtility.RevitWindowWrapper, _strText, _strCaption, _Buttons,  _Icon);
            }
            else
                return System.Windows.Forms.MessageBox.Show(_strText, _strCaption, _Buttons, _Icon);
            
        }
    }
}
