using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using TC65Conf;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TC65Conf.Tests
{
    /// <summary>
    /// One UI thread for all tests, with its message loop. Dialogs the program opens are answered
    /// by handlers queued with Answer, run from a timer inside the dialog's own modal loop.
    /// </summary>
    static class Ui
    {
        static Control invoker;
        static readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        static readonly HashSet<Form> answered = new HashSet<Form>();
        static readonly Dictionary<Form, DateTime> waiting = new Dictionary<Form, DateTime>();
        static Exception answerError;

        static Ui()
        {
            var ready = new ManualResetEvent(false);
            Control control = null;
            var thread = new Thread(() =>
            {
                // Ui's statics are not touched here: this class is still being initialized.
                control = new Control();
                control.CreateControl();
                var handle = control.Handle;
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) => AnswerOpenDialogs();
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = control;
        }

        public static T Run<T>(Func<T> f)
        {
            return (T)invoker.Invoke(f);
        }

        public static void Run(Action a)
        {
            invoker.Invoke(a);
        }

        /// <summary>The next open form of type T gets act.</summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            Answer(f => f is T, f => act((T)f));
        }

        /// <summary>The next message box is closed with the given result.</summary>
        public static void AnswerMessageBox(DialogResult result)
        {
            Answer(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = result);
        }

        public static void Answer(Func<Form, bool> match, Action<Form> act)
        {
            lock (answers)
            {
                answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(match, act));
            }
        }

        /// <summary>Fails if a queued answer was not used or threw.</summary>
        public static void AssertAnswered()
        {
            lock (answers)
            {
                int left = answers.Count;
                answers.Clear();
                Exception e = answerError;
                answerError = null;
                if (e != null)
                    throw new Exception("A dialog answer failed", e);
                Assert.Equal(0, left);
            }
        }

        static void AnswerOpenDialogs()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (!f.Visible || !f.Modal || answered.Contains(f))
                    continue;
                Action<Form> act = null;
                lock (answers)
                {
                    int i = answers.FindIndex(a => a.Key(f));
                    if (i < 0)
                    {
                        if (!waiting.ContainsKey(f))
                            waiting[f] = DateTime.Now;
                        else if (DateTime.Now - waiting[f] > TimeSpan.FromSeconds(10))
                        {
                            answerError = new Exception("Unexpected dialog " + f.GetType().Name + " '" + f.Text + "'");
                            f.DialogResult = DialogResult.Cancel;
                            waiting.Remove(f);
                        }
                        continue;
                    }
                    act = answers[i].Value;
                    answers.RemoveAt(i);
                    waiting.Remove(f);
                }
                // A dialog object can be shown again (common dialogs are), and is answered again then.
                answered.Add(f);
                EventHandler hidden = null;
                hidden = (s, e) =>
                {
                    answered.Remove(f);
                    f.VisibleChanged -= hidden;
                };
                f.VisibleChanged += hidden;
                // Posted, not run in the tick: a timer does not tick again while its handler runs,
                // and an answer may open a dialog of its own.
                f.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        act(f);
                    }
                    catch (Exception e)
                    {
                        answerError = e;
                        f.DialogResult = DialogResult.Cancel;
                    }
                }));
            }
        }

        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        public static void Click(object o, string button)
        {
            object b = o.GetType().GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
            if (b is ToolStripItem)
                ((ToolStripItem)b).PerformClick();
            else
                ((Button)b).PerformClick();
        }
    }

    /// <summary>
    /// The program's main window as a user sees it: a TC65Conf.cfg written beside the program,
    /// then MainF shown.
    /// </summary>
    class App : IDisposable
    {
        public MainF Main;

        public App(params sDevice[] devices) : this(new Config { devList = devices.ToList() })
        {
        }

        public App(Config config)
        {
            using (var s = File.Create(ConfigPath))
            {
                new XmlSerializer(typeof(Config)).Serialize(s, config);
            }
            Main = Ui.Run(() =>
            {
                var m = new MainF();
                m.Show();
                return m;
            });
        }

        public static string ConfigPath
        {
            get { return Path.Combine(Application.StartupPath, "TC65Conf.cfg"); }
        }

        public static sDevice Tcp(string name, int port)
        {
            return new sDevice { devName = name, conType = 2, conInfo = "127.0.0.1", tm = port };
        }

        public string Log
        {
            get { return Ui.Run(() => Ui.Field<TextBox>(Main, "log").Text); }
        }

        public void Click(string button)
        {
            Ui.Run(() => Ui.Click(Main, button));
        }

        /// <summary>Runs one of MainF's own event handlers, as its control would.</summary>
        public void Call(string handler, object sender = null, EventArgs args = null)
        {
            Ui.Run(() => typeof(MainF).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Main, new object[] { sender, args ?? EventArgs.Empty }));
        }

        /// <summary>The second tab, where the module's buttons are.</summary>
        public void ShowModuleTab()
        {
            Ui.Run(() => Field<TabControl>("TC").SelectedIndex = 1);
        }

        /// <summary>Makes a grid the active one, as entering it does.</summary>
        public void Enter(string grid)
        {
            Call("gr_Enter", Field<DataGridView>(grid));
        }

        public void Select(string grid, int row)
        {
            Ui.Run(() =>
            {
                var g = Ui.Field<DataGridView>(Main, grid);
                g.CurrentCell = g.Rows[row].Cells[0];
            });
        }

        /// <summary>Answers the next folder dialog with dir.</summary>
        public void ChooseFolder(string dir)
        {
            Ui.Run(() => Field<FolderBrowserDialog>("folderBrowserDialog").SelectedPath = dir);
            Ui.Answer(f => f.GetType().Name == "DialogForm", f => f.DialogResult = DialogResult.OK);
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tc65test_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public T Field<T>(string name)
        {
            return Ui.Run(() => Ui.Field<T>(Main, name));
        }

        public System.Data.DataSet Data
        {
            get { return Field<System.Data.DataSet>("ds"); }
        }

        public void Dispose()
        {
            Ui.Run(() => Main.Close());
            Ui.AssertAnswered();
        }
    }
}
