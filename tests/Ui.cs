using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LMView.Tests
{
    /// <summary>Drives the program's windows as a user would: opens the main window, answers dialogs.</summary>
    static class Ui
    {
        /// <summary>
        /// The text of every MyMessageBox that opened while the action ran; each is answered with what
        /// reply gives for its text (OK by default). Other dialogs are handed to answer.
        /// </summary>
        public static List<string> Boxes(Action action, Action<Form> answer = null, Func<string, DialogResult> reply = null)
        {
            List<string> texts = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            Exception failure = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Modal || form.InvokeRequired || !answered.Add(form))
                        continue;
                    if (form is MyMessageBox box)
                    {
                        texts.Add(box.Message);
                        box.DialogResult = reply == null ? DialogResult.OK : reply(box.Message);
                    }
                    else if (answer != null)
                        form.BeginInvoke(new Action(() => // outside the tick, so boxes it opens are answered too
                        {
                            try { answer(form); }
                            catch (Exception error) { failure = failure ?? error; form.Close(); }
                        }));
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); }
            if (failure != null)
                throw new Exception("Answering a dialog failed", failure);
            return texts;
        }

        /// <summary>The main window, started as Program.Main starts it, with no logger attached.</summary>
        public static global::LMView.LMView Start()
        {
            // The live-data worker is shared by every window; one closed by an earlier test ends
            // within its 10 s polling sleep.
            Pump(() => global::LMView.LMView.bw == null || !global::LMView.LMView.bw.IsBusy, 15);
            global::LMView.LMView view = new global::LMView.LMView();
            Boxes(() => { view.Show(); Application.DoEvents(); });
            return view;
        }

        /// <summary>Opens a batch file as the Open menu does and waits until the grids show it.</summary>
        public static void Open(global::LMView.LMView view, string path)
        {
            object before = Get<object>(view, "dataGrid");
            view.openDownloadedBatch(path);
            Pump(() => Get<object>(view, "dataGrid") != before);
        }

        public static void Pump(Func<bool> done, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>Answers a Save or Open file dialog with the given path.</summary>
        public static void SaveAs(Form dialog, string path)
        {
            All(dialog).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            All(dialog).OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static void Click(object toolStripItem)
        {
            ((ToolStripItem)toolStripItem).PerformClick();
        }

        /// <summary>The control of that name under the root.</summary>
        public static T Find<T>(Control root, string name) where T : Control
        {
            return All(root).OfType<T>().Single(c => c.Name == name);
        }

        /// <summary>A new file name in the temporary folder.</summary>
        public static string TempFile(string extension)
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
        }

        public static IEnumerable<Control> All(Control root)
        {
            foreach (Control c in root.Controls)
            {
                yield return c;
                foreach (Control d in All(c))
                    yield return d;
            }
        }
    }
}
