using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs all WinForms work on one thread, and drives the modal dialogs that the program opens.
    /// </summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static Ui()
        {
            Thread t = new Thread(() => { foreach (Action a in queue.GetConsumingEnumerable()) a(); });
            t.IsBackground = true;
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Both programs' kdd clients read their address first; the first client then hands
            // this process's configuration to System.Web (Mono), which has no appSettings. Each
            // program is its own process, but the tests share one, so the configuration is put back.
            FieldInfo system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", All);
            object config = system.GetValue(null);
            if (System.Configuration.ConfigurationManager.AppSettings["KddServiceUrl"] == null) return;
            Type kdd = typeof(Qualevex.KDDPrint.frmPrint).Assembly.GetType("Update.UpdateService.kdd");
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(kdd.TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Update.frmUpdate).Assembly.GetType("Update.UpdateService.kdd").TypeHandle);
            Activator.CreateInstance(kdd);
            system.SetValue(null, config);
        }

        public static void Run(Action action)
        {
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            queue.Add(() => { try { action(); } catch (Exception ex) { error = ex; } done.Set(); });
            Assert.True(done.WaitOne(45000), "UI action timed out");
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Calls open, which shows modal dialogs; each handler, in turn, gets the dialog on top. A
        /// handler that returns false is asked again on the next tick. The dialog that the last
        /// handler answered is skipped until another one has been answered. Handlers must not
        /// block: a timer does not tick inside its own handler, so clicks are posted.
        /// </summary>
        public static void Modal(Action open, params Func<Form, bool>[] handlers)
        {
            int next = 0;
            Form lastDone = null, polling = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 150;
            timer.Tick += delegate
            {
                Form target = polling;
                if (target == null)
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.Visible && f.Modal && f != lastDone) target = f;
                    if (target == null || next >= handlers.Length) return;
                    next++;
                }
                polling = null;
                if (handlers[next - 1](target)) lastDone = target;
                else polling = target;
            };
            timer.Start();
            try { open(); }
            finally { timer.Stop(); timer.Dispose(); }
            Assert.Equal(handlers.Length, next);
        }

        /// <summary>
        /// Runs a program of bin/ as it starts on its own (its AppDomain, entry assembly and config,
        /// working in the config's folder), while inside runs in that domain; data is handed to it
        /// as "data".
        /// </summary>
        public static AppDomain Program(string exe, string config, object data, CrossAppDomainDelegate inside)
        {
            AppDomainSetup setup = new AppDomainSetup();
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = config;
            AppDomain domain = AppDomain.CreateDomain(exe, null, setup);
            Thread main = new Thread(() => domain.ExecuteAssembly(Path.Combine(setup.ApplicationBase, exe)));
            main.SetApartmentState(ApartmentState.STA);
            string cwd = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetDirectoryName(config);
            try
            {
                main.Start();
                domain.SetData("data", data);
                domain.DoCallBack(inside);
                Assert.True(main.Join(30000));
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
            return domain;
        }

        /// <summary>In a program's domain: waits for its main window.</summary>
        public static Form MainForm()
        {
            for (int i = 0; i < 300 && (Application.OpenForms.Count == 0 || !Application.OpenForms[0].Visible); i++) Thread.Sleep(100);
            return Application.OpenForms[0];
        }

        public static object Get(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) return f.GetValue(o is Type ? null : o);
                PropertyInfo p = t.GetProperty(name, All);
                if (p != null) return p.GetValue(o is Type ? null : o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static void Set(object o, string name, object value)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null) { f.SetValue(o, value); return; }
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length == args.Length)
                        return m.Invoke(o, args);
            throw new MissingMethodException(o.GetType().Name, name);
        }

        /// <summary>Clicks a named button of a dialog.</summary>
        public static bool Click(Form f, string button)
        {
            Button b = (Button)Get(f, button);
            f.BeginInvoke(new MethodInvoker(b.PerformClick));
            return true;
        }

        /// <summary>Answers a MessageBox, keeping its text in messages.</summary>
        public static Func<Form, bool> Message(List<string> messages)
        {
            return f =>
            {
                messages.Add((string)Get(f, "msgbox_text"));
                f.Close();
                return true;
            };
        }

        /// <summary>Answers a file dialog with a full path, as if typed and confirmed.</summary>
        public static Func<Form, bool> File(string path)
        {
            return f =>
            {
                object dialog = Get(f, "owner");
                ((ComboBox)Get(dialog, "fileNameComboBox")).Text = path;
                f.BeginInvoke(new MethodInvoker(((Button)Get(dialog, "openSaveButton")).PerformClick));
                return true;
            };
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "kdd-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Lets queued messages and timers run while waiting for a condition.</summary>
        public static void Until(Func<bool> condition, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "condition not met in time");
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }
    }
}
