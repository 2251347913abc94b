using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

// The dialogs are modal and the host prompt queue is one static queue: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SITES.Tests
{
    /// <summary>
    /// Drives the add-in's dialogs the way a user would, while a job that shows them runs.
    /// Steps are taken in order: each one waits for an open form of its type (or title), then
    /// runs on the UI thread inside the modal loop, so a step may click a button that opens the
    /// next dialog. A form left open with no step for it is cancelled after a while and the run
    /// fails, so a test never hangs.
    /// <code>
    /// var r = new FormDriver()
    ///     .On&lt;SomeForm&gt;(f =&gt; { FormDriver.Set(f, "m_NameTextBox", "A"); FormDriver.Click(f, "m_OKButton"); })
    ///     .Run(() =&gt; command.Execute(data, ref message, elements));
    /// </code>
    /// </summary>
    public sealed class FormDriver
    {
        private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> m_Steps = new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly HashSet<Form> m_Seen = new HashSet<Form>();
        private readonly List<string> m_Errors = new List<string>();
        private readonly Dictionary<Form, DateTime> m_Waiting = new Dictionary<Form, DateTime>();

        /// <summary>Seconds a form may stay open with no step for it before it is cancelled.</summary>
        public int StrayTimeout = 20;

        /// <summary>Titles of the forms the steps were run on, in order.</summary>
        public readonly List<string> Shown = new List<string>();

        public FormDriver On<TForm>(Action<TForm> step) where TForm : Form
        {
            m_Steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is TForm, f => step((TForm)f)));
            return this;
        }

        /// <summary>A form whose title contains the text (message boxes, forms of other assemblies).</summary>
        public FormDriver On(string title, Action<Form> step)
        {
            m_Steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f.Text != null && f.Text.Contains(title), step));
            return this;
        }

        public void Run(Action job)
        {
            Run<object>(() => { job(); return null; });
        }

        /// <summary>Runs the job on this thread and drives its dialogs; throws if a step was not taken or a form was stray.</summary>
        public T Run<T>(Func<T> job)
        {
            T result;
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => Poll();
                timer.Start();
                result = job();
                timer.Stop();
            }
            if (m_Steps.Count > 0)
                m_Errors.Add(m_Steps.Count + " step(s) not taken; forms shown: " + string.Join(", ", Shown));
            if (m_Errors.Count > 0)
                throw new InvalidOperationException(string.Join("; ", m_Errors));
            return result;
        }

        private void Poll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || m_Seen.Contains(form) || form.IsDisposed)
                    continue;
                if (m_Steps.Count > 0 && m_Steps.Peek().Key(form))
                {
                    Action<Form> step = m_Steps.Dequeue().Value;
                    Seen(form);
                    Shown.Add(form.Text);
                    // Posted, so this tick returns before a step that opens another modal dialog.
                    form.BeginInvoke(new Action(() =>
                    {
                        try { step(form); }
                        catch (Exception ex) { m_Errors.Add(form.Text + ": " + ex.Message); form.Close(); }
                    }));
                    return;
                }
                if (!m_Waiting.ContainsKey(form))
                    m_Waiting[form] = DateTime.Now;
                else if ((DateTime.Now - m_Waiting[form]).TotalSeconds > StrayTimeout && form.Modal)
                {
                    Seen(form);
                    m_Errors.Add("no step for form '" + form.Text + "' (" + form.GetType().Name + ")" + ControlTexts(form));
                    form.DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>A form is seen until it is hidden: a dialog a job shows again in a loop is a new showing.</summary>
        private void Seen(Form form)
        {
            m_Seen.Add(form);
            EventHandler hidden = null;
            hidden = (s, e) =>
            {
                if (form.Visible) return;
                m_Seen.Remove(form);
                m_Waiting.Remove(form);
                form.VisibleChanged -= hidden;
            };
            form.VisibleChanged += hidden;
        }

        private static string ControlTexts(Control c)
        {
            return string.Concat(c.Controls.Cast<Control>().Select(x => (x is Label || x is TextBox ? " [" + x.Text + "]" : "") + ControlTexts(x)));
        }

        /// <summary>The control of that name anywhere in the form (or, failing that, the one showing that text).</summary>
        public static T Find<T>(Control form, string name) where T : Control
        {
            Control c = form.Controls.Find(name, true).FirstOrDefault()
                ?? All(form).FirstOrDefault(x => x.Text == name || x.Text.Replace("&", "") == name);
            if (c == null)
                throw new ArgumentException("no control '" + name + "' on '" + form.Text + "'");
            return (T)c;
        }

        private static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in All(x))
                    yield return y;
            }
        }

        /// <summary>Sets a control as a user would: text, check state, list choice (by text or index) or number.</summary>
        public static void Set(Control form, string name, object value)
        {
            Control c = Find<Control>(form, name);
            switch (c)
            {
                case CheckBox check: check.Checked = (bool)value; break;
                case RadioButton radio: radio.Checked = (bool)value; break;
                case NumericUpDown number: number.Value = Convert.ToDecimal(value); break;
                case ListControl list when value is int index: list.SelectedIndex = index; break;
                case ComboBox combo:
                    int i = combo.FindStringExact((string)value);
                    if (i >= 0) combo.SelectedIndex = i; else combo.Text = (string)value;
                    break;
                case ListBox box: box.SelectedIndex = box.FindStringExact((string)value); break;
                default: c.Text = Convert.ToString(value); break;
            }
        }

        /// <summary>Clicks the button of that name (or text).</summary>
        public static void Click(Control form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        /// <summary>Clicks the button that gives that result, or closes the form with it.</summary>
        public static void Click(Form form, DialogResult result)
        {
            Button button = All(form).OfType<Button>().FirstOrDefault(b => b.DialogResult == result);
            if (button != null)
                button.PerformClick();
            else
                form.DialogResult = result;
        }
    }
}
