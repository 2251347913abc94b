// Stand-in for the host's API: the host's task dialog, shown on the console and answered through the
// host's prompts (HostPrompts) by a button's name; an empty answer or the end of input takes the
// default button.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8,
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32,
    }

    public enum TaskDialogIcon
    {
        TaskDialogIconNone,
        TaskDialogIconWarning,
    }

    public class TaskDialog
    {
        private static readonly (TaskDialogCommonButtons Button, TaskDialogResult Result)[] s_Buttons =
        {
            (TaskDialogCommonButtons.Ok, TaskDialogResult.Ok),
            (TaskDialogCommonButtons.Yes, TaskDialogResult.Yes),
            (TaskDialogCommonButtons.No, TaskDialogResult.No),
            (TaskDialogCommonButtons.Cancel, TaskDialogResult.Cancel),
            (TaskDialogCommonButtons.Retry, TaskDialogResult.Retry),
            (TaskDialogCommonButtons.Close, TaskDialogResult.Close),
        };

        public TaskDialog(string title)
        {
            Title = title;
        }

        public string Title { get; set; }
        public string MainInstruction { get; set; }
        public TaskDialogIcon MainIcon { get; set; }
        public bool AllowCancellation { get; set; }
        public bool TitleAutoPrefix { get; set; } = true;
        public TaskDialogCommonButtons CommonButtons { get; set; }
        public TaskDialogResult DefaultButton { get; set; }

        /// <summary>Shows the dialog and gives the button the user chose.</summary>
        public TaskDialogResult Show()
        {
            // The buttons offered: the common ones asked for, else Close; Cancel too when the
            // dialog may be cancelled.
            List<TaskDialogResult> offered = s_Buttons.Where(b => (CommonButtons & b.Button) != 0).Select(b => b.Result).ToList();
            if (offered.Count == 0)
                offered.Add(TaskDialogResult.Close);
            if (AllowCancellation && !offered.Contains(TaskDialogResult.Cancel))
                offered.Add(TaskDialogResult.Cancel);
            TaskDialogResult byDefault = offered.Contains(DefaultButton) ? DefaultButton : offered[0];

            string warning = MainIcon == TaskDialogIcon.TaskDialogIconWarning ? " (warning)" : "";
            string prompt = "TaskDialog '" + Title + "'" + warning + ": " + MainInstruction
                            + " [" + string.Join("/", offered) + ", default " + byDefault + "]";
            while (true)
            {
                string answer = HostPrompts.Ask(prompt);
                if (string.IsNullOrWhiteSpace(answer))
                    return byDefault;
                TaskDialogResult chosen;
                if (Enum.TryParse(answer.Trim(), true, out chosen) && offered.Contains(chosen))
                    return chosen;
                HostPrompts.Say("Not a button of the dialog.");
            }
        }
    }
}
