using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace Ixdalin.MAP.OPC.Server.StartParametersEditor.Tests
{
    /// <summary>
    ///     Runs the editor's main form on a thread of its own and answers its dialogs: each dialog that opens is handed to
    ///     the next step of the queue; the texts of message boxes are kept.
    /// </summary>
    internal sealed class EditorDriver
    {
        private readonly Queue<Action<Form>> steps = new Queue<Action<Form>>();

        public readonly List<string> Messages = new List<string>();

        static EditorDriver()
        {
            // Mono's file dialog opens the desktop folder when the folder it remembers is gone, and stops on a message box
            // if that does not exist either
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetTempPath());
        }

        public MainForm Form { get; private set; }

        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "sp019-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        ///     Answers the next dialog by a message box's first button (OK / Yes).
        /// </summary>
        public EditorDriver Confirm()
        {
            steps.Enqueue(dialog => Click(dialog, Buttons(dialog).First()));
            return this;
        }

        /// <summary>
        ///     Answers the next dialog, an open or save file dialog, with the given path.
        /// </summary>
        public EditorDriver ChooseFile(string path)
        {
            steps.Enqueue(
                dialog =>
                    {
                        // the file name box is the editable combo box (Mono's file dialog)
                        var box = All(dialog).OfType<ComboBox>().First(control => control.DropDownStyle == ComboBoxStyle.DropDown);
                        box.Text = path;
                        Click(dialog, Buttons(dialog).First(button => button.Text.Contains("Open") || button.Text.Contains("Save")));
                    });
            return this;
        }

        /// <summary>
        ///     Answers the next dialog, one of the editor's text dialogs, with the text and OK.
        /// </summary>
        public EditorDriver Type(string text)
        {
            steps.Enqueue(
                dialog =>
                    {
                        All(dialog).OfType<TextBox>().First().Text = text;
                        Click(dialog, Buttons(dialog).First(button => button.Name == "okButton"));
                    });
            return this;
        }

        /// <summary>
        ///     Runs the form, does the actions on its thread one after another, and closes it.
        /// </summary>
        public void Run(params Action<MainForm>[] actions)
        {
            Exception failure = null;
            var thread = new Thread(
                () =>
                    {
                        try
                        {
                            Form = new MainForm();
                            var timer = new System.Windows.Forms.Timer { Interval = 100 };
                            timer.Tick += (sender, e) => AnswerDialog();
                            timer.Start();
                            Form.Shown += (sender, e) =>
                                {
                                    try
                                    {
                                        foreach (var action in actions)
                                        {
                                            action(Form);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        failure = ex;
                                    }

                                    SetField("dirty", false);
                                    Form.Close();
                                };
                            Application.Run(Form);
                            timer.Dispose();
                        }
                        catch (Exception ex)
                        {
                            failure = ex;
                        }
                    });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(20)))
            {
                throw new TimeoutException(
                    "the editor did not finish; dialogs left: " + steps.Count + "; seen: " + string.Join(" | ", Messages) + "; open: "
                    + string.Join(" | ", Application.OpenForms.Cast<Form>().Select(form => form.GetType().Name + " " + form.Text + " " + MessageText(form))));
            }

            if (failure != null)
            {
                throw new Exception("editor run failed", failure);
            }
        }

        /// <summary>
        ///     Makes a background worker started next on the form's thread report back to that thread: Mono's WinForms
        ///     context posts to a control of the process's first UI thread, which has ended after the first test.
        /// </summary>
        public void PostToFormThread()
        {
            SynchronizationContext.SetSynchronizationContext(new FormContext(Form));
        }

        private sealed class FormContext : SynchronizationContext
        {
            private readonly Control control;

            public FormContext(Control control)
            {
                this.control = control;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                control.BeginInvoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        public T GetField<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        public void SetField(string name, object value)
        {
            typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in All(child))
                {
                    yield return grandChild;
                }
            }
        }

        public T Find<T>(string name) where T : Control
        {
            return All(Form).OfType<T>().First(control => control.Name == name);
        }

        public static ToolStripMenuItem Menu(MainForm form, string name)
        {
            return (ToolStripMenuItem)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static IEnumerable<Button> Buttons(Form dialog)
        {
            return All(dialog).OfType<Button>().Where(button => button.Visible);
        }

        private static void Click(Form dialog, Button button)
        {
            button.PerformClick();
            if (dialog.Visible && button.DialogResult != DialogResult.None)
            {
                dialog.DialogResult = button.DialogResult;
            }
        }

        private void AnswerDialog()
        {
            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form != Form && form.Visible);
            if (dialog == null || steps.Count == 0)
            {
                return;
            }

            Messages.Add(dialog.Text + ": " + string.Join(" ", All(dialog).OfType<Label>().Select(label => label.Text)) + MessageText(dialog));
            steps.Dequeue()(dialog);
        }

        private static string MessageText(Form dialog)
        {
            // Mono's message box draws its text itself and keeps it in a field
            var field = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? string.Empty : " " + field.GetValue(dialog);
        }
    }
}
