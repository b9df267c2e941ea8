using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorriLix.Tests
{
    /// <summary>
    /// Reaches a form's designer fields and lets its queued events run.
    /// </summary>
    static class Gui
    {
        public static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
        }

        /// <summary>
        /// Runs a screen's event handler as a click on its control would.
        /// </summary>
        public static void Click(object o, string Handler)
        {
            o.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, new object[] { o, EventArgs.Empty });
        }

        public static void Pump(int ms)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
        }

        /// <summary>
        /// Answers every message box that Body shows with Result; gives "caption|text" of each.
        /// </summary>
        public static List<string> Answering(DialogResult Result, Action Body)
        {
            var seen = new List<string>();
            var done = new HashSet<Form>();
            var t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.GetType().Name == "MessageBoxForm" && done.Add(f))
                    {
                        seen.Add(f.Text + "|" + Field<string>(f, "msgbox_text"));
                        f.DialogResult = Result;
                    }
            };
            t.Start();
            try { Body(); } finally { t.Dispose(); }
            return seen;
        }

        /// <summary>
        /// Connects Form1.Comm to the controller's stand-in, started once for all tests.
        /// </summary>
        public static void Connect()
        {
            if (Device == null)
            {
                Device = new Device.Controller();
                Device.Start();
                // Its threads end with its sockets, before the test domain unloads.
                AppDomain.CurrentDomain.DomainUnload += (s, e) => Device.Stop();
            }
            Form1.Comm.OpenPort("127.0.0.1");
            Form1.Comm.I2cAddr = 0;
        }
        static Device.Controller Device;

        /// <summary>
        /// The main window and a screen opened from its button, as the program does; Dispose
        /// closes both, which also stops the main window's status reader.
        /// </summary>
        public class Opened<T> : IDisposable where T : Form
        {
            public Form1 Main = new Form1();
            public T Screen;
            public Opened(string Button)
            {
                Main.Show();
                Field<Button>(Main, Button).PerformClick();
                Pump(200);
                Screen = (T)Main.OwnedForms.Single();
            }
            public void Dispose() { Main.Close(); Pump(100); }
        }

        /// <summary>
        /// Types Text into a grid cell and ends the edit, as a user does.
        /// </summary>
        public static void Type(DataGridView g, int Col, int Row, string Text)
        {
            if (g.Parent is TabPage) ((TabControl)g.Parent.Parent).SelectedTab = (TabPage)g.Parent;
            g.CurrentCell = g[Col, Row];
            g.BeginEdit(true);
            g.EditingControl.Text = Text;
            g.NotifyCurrentCellDirty(true);
            g.EndEdit();
        }

        public static bool PumpUntil(Func<bool> done, int ms = 5000)
        {
            var sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms) { Application.DoEvents(); System.Threading.Thread.Sleep(5); }
            return done();
        }
    }
}
