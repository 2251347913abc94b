// Stand-in for the host program: the user at the add-in's dialogs, for a run whose answers come on
// standard input (README.md). Not part of the host: there a user clicks the dialogs; here, while a
// dialog of the add-in waits, the next input line is what the user does on it:
//   name=value   sets the control of that name (or text): text, check box/radio button true/false,
//                a list's choice by text or index, list view items by text or index (a,b or *);
//                or the value of the row of that name in a list of values
//   name         clicks the button of that name (or text)
//   (empty)      cancels the dialog, as Escape does; so does the end of input.
// The dialog can still be clicked by hand; a line is only taken while a dialog waits, not while a
// step on it (a click, a value set) still runs, though a dialog that step opens takes lines.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace RevitHost
{
    internal sealed class DialogInput : TextReader
    {
        private readonly BlockingCollection<string> m_Lines = new BlockingCollection<string>();
        private readonly HashSet<Form> m_Shown = new HashSet<Form>();
        private readonly HashSet<Form> m_Busy = new HashSet<Form>();
        private readonly System.Windows.Forms.Timer m_Timer = new System.Windows.Forms.Timer { Interval = 100 };
        private bool m_Posted;
        private Form m_Current;

        /// <summary>Reads the input on a thread of its own; the lines go to the dialogs and the host's prompts in the order they ask.</summary>
        public DialogInput(TextReader input)
        {
            new Thread(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                    m_Lines.Add(line);
                m_Lines.CompleteAdding();
            }) { IsBackground = true }.Start();
            m_Timer.Tick += (s, e) => Poll();
            m_Timer.Start();
        }

        /// <summary>The next line for a host prompt (waits for it), or null at the end of input.</summary>
        public override string ReadLine()
        {
            string line;
            return m_Lines.TryTake(out line, Timeout.Infinite) ? line : null;
        }

        /// <summary>Runs in the dialogs' modal loops: gives the dialog on top the next line, if there is one.</summary>
        private void Poll()
        {
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal && !f.IsDisposed);
            if (form == null || m_Posted || m_Busy.Contains(form))
                return;
            bool shown = m_Shown.Add(form);
            if (shown)
                form.VisibleChanged += (s, e) => { if (!form.Visible) m_Shown.Remove(form); };
            // Said when it is shown, and again when it is on top once more after another dialog.
            if (shown || form != m_Current)
            {
                m_Current = form;
                Host.Say("dialog '" + form.Text + "' (" + form.GetType().Name + ")");
            }
            string line;
            if (!m_Lines.TryTake(out line))
            {
                if (!m_Lines.IsCompleted)
                    return;
                line = "";
            }
            else if (Console.IsInputRedirected)
                Host.Say("> " + line);
            m_Posted = true;
            // Posted, so this tick returns before a click that opens another dialog.
            form.BeginInvoke(new Action(() =>
            {
                m_Posted = false;
                Action step;
                try
                {
                    step = Step(form, line);
                }
                catch (ArgumentException ex)
                {
                    Host.Say(ex.Message + "; its controls: " + string.Join(", ", All(form).Where(c => c.Name != "").Select(c => c.Name + " (" + c.GetType().Name + ")")));
                    return;
                }
                // What the dialog's own code throws is reported, as the host reports an add-in's error.
                m_Busy.Add(form);
                try { step(); }
                catch (Exception ex) { Host.Say("The dialog '" + form.Text + "' failed: " + Host.Describe(ex)); }
                finally { m_Busy.Remove(form); }
            }));
        }

        /// <summary>What the line does on the dialog; throws ArgumentException for a control it has not.</summary>
        private static Action Step(Form form, string line)
        {
            int equals = line.IndexOf('=');
            if (line.Trim() == "")
            {
                Button cancel = All(form).OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Cancel);
                if (cancel != null)
                    return cancel.PerformClick;
                return () => form.DialogResult = DialogResult.Cancel;
            }
            if (equals < 0)
            {
                Button button = Find(form, line.Trim()) as Button;
                if (button == null)
                    throw new ArgumentException("'" + line.Trim() + "' is no button");
                return button.PerformClick;
            }
            string name = line.Substring(0, equals).Trim(), value = line.Substring(equals + 1).Trim();
            // A row of a list of values (name, value) is set in its value column.
            ListViewItem row = All(form).OfType<ListView>().SelectMany(l => l.Items.Cast<ListViewItem>())
                .FirstOrDefault(i => (i.Name == name || i.Text == name) && i.SubItems.Count > 1);
            if (row != null && form.Controls.Find(name, true).Length == 0)
                return () => row.SubItems[1].Text = value;
            Control control = Field(Find(form, name));
            return () => Set(control, value);
        }

        /// <summary>For a label, the field it names: the control beside it on its right (a file dialog's file name).</summary>
        private static Control Field(Control control)
        {
            if (!(control is Label label))
                return control;
            return label.Parent.Controls.Cast<Control>()
                .Where(c => c != label && c.Left >= label.Left && c.Top < label.Bottom && c.Bottom > label.Top)
                .OrderBy(c => c.Left).FirstOrDefault() ?? control;
        }

        private static void Set(Control control, string value)
        {
            int index;
            bool isIndex = int.TryParse(value, out index);
            switch (control)
            {
                case CheckBox check: check.Checked = bool.Parse(value); break;
                case RadioButton radio: radio.Checked = bool.Parse(value); break;
                case NumericUpDown number: number.Value = decimal.Parse(value); break;
                case ComboBox combo:
                    int i = combo.FindStringExact(value);
                    if (i >= 0 || isIndex) combo.SelectedIndex = i >= 0 ? i : index; else combo.Text = value;
                    break;
                case ListBox box: box.SelectedIndex = box.FindStringExact(value) >= 0 ? box.FindStringExact(value) : index; break;
                case ListView list:
                    string[] items = value.Split(',').Select(v => v.Trim()).ToArray();
                    for (int n = 0; n < list.Items.Count; n++)
                        list.Items[n].Selected = value == "*" || items.Contains(n.ToString()) || items.Contains(list.Items[n].Text);
                    break;
                case TreeView tree:
                    tree.SelectedNode = Nodes(tree.Nodes).FirstOrDefault(n => n.Text == value) ?? throw new ArgumentException("no item '" + value + "'");
                    break;
                default: control.Text = value; break;
            }
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in Nodes(node.Nodes))
                    yield return child;
            }
        }

        /// <summary>The control of that name anywhere in the form, or the one showing that text.</summary>
        private static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true).FirstOrDefault()
                ?? All(form).FirstOrDefault(c => c.Text == name || c.Text.Replace("&", "") == name)
                ?? throw new ArgumentException("no control '" + name + "' on '" + form.Text + "'");
        }

        private static IEnumerable<Control> All(Control control)
        {
            foreach (Control c in control.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}
