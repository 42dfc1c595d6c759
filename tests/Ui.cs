/*
 * Drives the program's main window from xunit tests on the test thread, using reflection to read
 * private fields and raise Control events. Application.DoEvents in Pump is what lets the window,
 * and a 50 ms watcher timer, run between steps. The watcher answers message boxes with OK, records
 * them, and passes the next other modal dialog to the action set with OnDialog. Tests run one at a
 * time, so the static EvalBoard settings and the open form list belong to a single Ui.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MouseApplication1.SetInterfacesDemo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HIDEval.Tests
{
    /// <summary>
    /// Starts the real main window with the board stand-in and uses it as a user would: picks
    /// parts in its combo boxes, clicks its buttons and reads its labels. Every message box is
    /// answered with OK and its caption and text are kept in Boxes.
    /// </summary>
    sealed class Ui : IDisposable
    {
        public readonly Form Main;
        public readonly List<string> Boxes = new List<string>();
        private readonly System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer { Interval = 50 };
        private Action<Form> onDialog;
        private Exception dialogFailure;

        public Ui(string unplugFile = null)
        {
            // Static board settings are reset before the form exists, so values left by an earlier
            // test cannot reach this window's load code.
            EvalBoard.UnplugFile = unplugFile;
            EvalBoard.FittedAdapter = 0;
            EvalBoard.Sensor = "ok";
            EvalBoard.Pressure = double.NaN;
            watcher.Tick += Watch;
            // Started before the form is built. Ticks are handled inside Pump and inside any modal
            // loop, so a box shown during loading is answered too.
            watcher.Start();
            // FrmMain is found by name in ProgForm's assembly, and the true argument lets a
            // non-public constructor be used.
            Main = (Form)Activator.CreateInstance(typeof(GenericHid.ProgForm).Assembly.GetType("GenericHid.FrmMain"), true);
            Main.Show();
            Pump(300);
        }

        public T Get<T>(string field, object owner = null)
        {
            owner = owner ?? Main;
            Type type = owner.GetType();
            // Private fields of a base class are not returned for a derived type, so the search
            // climbs the hierarchy. A name found on no class ends in a NullReferenceException once
            // type passes object.
            while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
                type = type.BaseType;
            return (T)type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
        }

        public string Text(string control)
        {
            return Get<Control>(control).Text;
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
            Pump(100);
        }

        /// <summary>Raises a control's event the way a mouse click on it does, e.g. "OnClick".</summary>
        public void Raise(string control, string onEvent)
        {
            Control target = Get<Control>(control);
            typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { EventArgs.Empty });
            Pump(50);
        }

        public void Choose(string combo, string item)
        {
            ComboBox box = Get<ComboBox>(combo);
            int index = box.FindStringExact(item);
            // Index 0 is rejected along with -1, so the first entry of a list cannot be chosen.
            Assert.True(index > 0, item + " is not in " + combo);
            box.SelectedIndex = index;
            Pump(50);
        }

        public void Part(string family, string iface, string device)
        {
            Choose("cbxFamily", family);
            Choose("cbxPkg", iface);
            Choose("cbxDeviceType", device);
        }

        public void PowerOn()
        {
            Click("btnOnOff");
            // Power-on counts as done once the button reads Turn Off within 5 s. On failure the
            // recorded boxes explain why.
            Assert.True(WaitFor(() => Text("btnOnOff") == "Turn Off"), "power-on failed: " + string.Join(" | ", Boxes));
        }

        /// <summary>Runs the action on the next modal dialog (not a message box) that opens.</summary>
        public void OnDialog(Action<Form> action)
        {
            onDialog = action;
        }

        public void ThrowDialogFailure()
        {
            if (dialogFailure != null)
                throw new Exception("in the dialog", dialogFailure);
        }

        public bool WaitFor(Func<bool> condition, int ms = 5000)
        {
            Stopwatch clock = Stopwatch.StartNew();
            // The condition is checked before every pump, so one that already holds returns at
            // once. With the default 5000 ms and 20 ms pumps, that is about 250 checks.
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > ms)
                    return false;
                Pump(20);
            }
            return true;
        }

        public static void Pump(int ms)
        {
            Stopwatch clock = Stopwatch.StartNew();
            // Do-while gives at least one DoEvents pass even when ms is 0.
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (clock.ElapsedMilliseconds < ms);
        }

        private void Watch(object sender, EventArgs e)
        {
            // The list is copied first because answered forms close and leave OpenForms during the
            // loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm" && form.Visible)
                {
                    Boxes.Add(form.Text + ": " + Get<string>("msgbox_text", form));
                    // Setting DialogResult ends the box's modal loop.
                    form.DialogResult = DialogResult.OK;
                }
                else if (onDialog != null && form != Main && form.Modal && form.Visible)
                {
                    // A timer of its own, so that this one goes on answering message boxes.
                    Action<Form> action = onDialog;
                    // Cleared at once, so the action runs on only one dialog.
                    onDialog = null;
                    // The 10 ms delay runs the action inside the dialog's own modal loop, after
                    // ShowDialog has shown it.
                    System.Windows.Forms.Timer once = new System.Windows.Forms.Timer { Interval = 10 };
                    once.Tick += (s, a) =>
                    {
                        once.Dispose();
                        try
                        {
                            action(form);
                        }
                        catch (Exception ex)
                        {
                            // An exception thrown from a timer tick would reach the message loop,
                            // not the test, so it is kept for ThrowDialogFailure.
                            dialogFailure = ex;
                        }
                        // Closed even after a failure, so the test does not stay stuck in
                        // ShowDialog.
                        form.Close();
                    };
                    once.Start();
                }
            }
        }

        public void Dispose()
        {
            Main.Close();
            Main.Dispose();
            watcher.Dispose();
            // The pump lets the close and dispose messages run before the next test builds a
            // window.
            Pump(100);
        }
    }
}
