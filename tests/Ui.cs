using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeviceStandIn;
using NetworkScan;
using Module = DeviceStandIn.Module;

namespace Tests
{
    /// <summary> Drives modal dialogs from a WinForms timer, as a user would, one step a tick. </summary>
    static class Ui
    {
        /// <summary> A step is taken again each tick until it returns true; after 20 s the dialogs are closed </summary>
        public static void Drive(params Func<bool>[] steps)
        {
            int next = 0, ticks = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (next < steps.Length && steps[next]()) next++;
                if (++ticks == 200) Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Close());
                if (next == steps.Length || ticks == 200) timer.Dispose();
            };
            timer.Start();
        }

        public static T Shown<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary> Clicks later from the message loop, so a dialog the click opens does not block the timer </summary>
        public static bool Click(Form form, string name)
        {
            return Click(Find<Button>(form, name));
        }

        public static bool Click(Button button)
        {
            button.BeginInvoke((Action)button.PerformClick);
            return true;
        }

        /// <summary> Raises a mouse event, such as "OnMouseClick", on a control as the mouse would </summary>
        public static bool Mouse(Control control, string onEvent, MouseButtons button)
        {
            MethodInfo raise = typeof(Control).GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance);
            control.BeginInvoke((Action)(() => raise.Invoke(control, new object[] { new MouseEventArgs(button, 1, 5, 5, 0) })));
            return true;
        }

        public static bool FillAddButtonForm(string text, string command, string interval)
        {
            AddButtonForm form = Shown<AddButtonForm>();
            if (form == null) return false;
            Find<TextBox>(form, "txbText").Text = text;
            Find<TextBox>(form, "txbCommand").Text = command;
            Find<TextBox>(form, "txbAutoHit").Text = interval;
            return Click(form, "btnOK");
        }

        public static DataGridView Grid(Form form)
        {
            return Find<DataGridView>(form, "dgvDevices");
        }

        /// <summary> Selects the rows whose IP address is given, once the scan has listed them </summary>
        public static bool Select(Form form, params string[] addresses)
        {
            if (form == null || Grid(form).Rows.Count == 0) return false;
            List<DataGridViewRow> rows = Grid(form).Rows.Cast<DataGridViewRow>().ToList();
            rows.ForEach(r => r.Selected = addresses.Contains(r.Cells["colIPv4Address"].Value));
            return true;
        }

        public static ModuleStandIn TwoModules(string secondMac = "00AA00000003")
        {
            return new ModuleStandIn(new List<Module>
            {
                new Module { Address = "127.0.0.2", MACAddress = "00AA00000002", SerialNumber = "SN0002" },
                new Module { Address = "127.0.0.3", MACAddress = secondMac, SerialNumber = "SN0003" }
            });
        }
    }
}
