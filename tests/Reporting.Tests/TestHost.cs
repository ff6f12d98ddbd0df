using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using No1Lib.Sys;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reporting.Tests
{
    /// <summary>
    /// The example host's main window with the plug-in connected, as Host.Main does, shared by the
    /// tests; messages are recorded instead of shown, and answered with Answer.
    /// </summary>
    internal static class TestHost
    {
        public static readonly List<string> Messages = new List<string>();
        public static DialogResult Answer = DialogResult.Yes;
        private static Host.MainForm main;

        public static Host.MainForm Main
        {
            get
            {
                if (main == null)
                {
                    Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Data"));
                    // Each run starts without last parameters saved by an earlier run.
                    File.Delete(Path.Combine(Application.StartupPath, "Data", "Report.dat"));
                    main = new Host.MainForm();
                    main.Plugin.Connect(main);
                    main.Show();
                }
                return main;
            }
        }

        public static void Reset()
        {
            // Pages open on the window of the last Connect; some tests connect windows of their own.
            InternalUtils.MainForm = Main;
            Messages.Clear();
            Answer = DialogResult.Yes;
            Msg.Handler = (kind, text) => { Messages.Add(kind + ": " + text); return Answer; };
        }

        /// <summary>Runs action on the first form of type T that opens, then closes it if still open.</summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                action(form);
                if (!form.IsDisposed && form.Visible && form.Modal) form.Close();
            };
            timer.Start();
        }

        /// <summary>Lets queued window messages and timers run for a moment.</summary>
        public static void Pump(int ms = 200)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs action while Ctrl and Shift are really held down on the X display (xdotool), with
        /// the pointer over the main window so that its key events reach the program.
        /// </summary>
        public static void WithCtrlShift(Action action)
        {
            Xdotool("mousemove " + (Main.Left + 300) + " " + (Main.Top + 300) + " keydown ctrl keydown shift");
            try
            {
                for (int i = 0; i < 50 && Control.ModifierKeys != (Keys.Control | Keys.Shift); i++) Pump(20);
                action();
            }
            finally
            {
                Xdotool("keyup shift keyup ctrl");
                for (int i = 0; i < 50 && Control.ModifierKeys != Keys.None; i++) Pump(20);
            }
        }

        private static void Xdotool(string args)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false }).WaitForExit();
        }

        public static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in Find<T>(c)) yield return inner;
            }
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Raises a private event handler of owner the way its control would.</summary>
        public static void Invoke(object owner, string method, params object[] args)
        {
            owner.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).Invoke(owner, args);
        }
    }
}
