/*
 * Scans the network each time the dialog becomes visible, binds the devices it finds to the grid,
 * and hands back the selected rows only if the dialog was closed with OK. One Communication object
 * serves scanning, Identify, Set IP and the device trace. With privilege 2 the form also shows Set
 * IP, a trace console that a timer polls, and user-defined buttons that send trace commands. These
 * buttons are loaded from a per-user file in the constructor and saved, after the trace is closed,
 * when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace NetworkScan
{
    /// <summary> 
    /// Dialog which scans the network for devices and lets the user choose some of them 
    /// </summary>
    // With the Admin privilege it also offers Set IP, a device trace console and auto-hit buttons
    internal partial class ScanForm : Form
    {
        /// <summary>
        /// Only this value turns on the admin controls; any other value, such as 0 or 1, gets the
        /// reduced dialog.
        /// </summary>
        const int PrivilegeAdmin = 2;

        /// <summary>
        /// Created once per form with the timeout, and shared by the scan, identify, Set IP and
        /// trace code.
        /// </summary>
        Communication _communication;
        int _privilege;

        public ScanForm(int timeout, int privilege)
        {
            InitializeComponent();
            _communication = new Communication(timeout);
            _privilege = privilege;

            bool admin = _privilege == PrivilegeAdmin;
            btnSetIP.Visible = admin;
            pnlAdmin.Visible = admin;
            // The designer sets no interval, so the trace is polled at the Windows Forms Timer
            // default of 100 ms.
            tmrTrace.Enabled = admin;
            if (admin)
            {
                LoadAutoHitButtons();
            }
            else
            {
                // Cuts the window off at the top of the admin panel, so the client height goes
                // from 520 to 275 and the panel falls outside it.
                ClientSize = new Size(ClientSize.Width, pnlAdmin.Top);
            }
        }

        /// <summary> 
        /// Returns the devices of the selected rows, if the dialog was closed with OK 
        /// </summary> 
        public List<Device> GetSelectedDevices()
        {
            // Only btnOK gives DialogResult.OK. Cancel, Escape and the close box all give Cancel,
            // which returns an empty list, never null.
            if (DialogResult != DialogResult.OK)
            {
                return new List<Device>();
            }
            return SelectedDevices();
        }

        private List<Device> SelectedDevices()
        {
            List<Device> devices = new List<Device>();
            foreach (DataGridViewRow row in dgvDevices.Rows)
            {
                // Devices come back in grid row order, not in the order they were clicked. Each
                // DataBoundItem is the Device from the list set as DataSource.
                if (row.Selected) devices.Add((Device)row.DataBoundItem);
            }
            return devices;
        }

        #region scan
        /// <summary> 
        /// Every time the dialog is shown, the network is scanned once 
        /// </summary> 
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // The event also fires when the form is hidden, so only a change to visible scans.
            // Refresh paints the form first, because the scan blocks the UI thread.
            if (Visible)
            {
                Refresh();
                ScanDevices();
            }
        }

        private void ScanDevices()
        {
            // Scan runs synchronously on the UI thread, so the wait cursor is the only feedback.
            Cursor = Cursors.WaitCursor;
            List<Device> devices = _communication.Scan(chkIPv6.Checked);
            Cursor = Cursors.Default;

            dgvDevices.DataSource = devices;
            // Binding can leave the first row selected. Clearing it means no device counts as
            // chosen until the user picks one.
            dgvDevices.ClearSelection();

            // The grid is already bound, possibly empty, when the message appears. Only one
            // message shows, and the OS check takes precedence.
            if (!_communication.OSSupportsProtocol())
            {
                MessageBox.Show("The operating system does not support this protocol!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (!_communication.FoundSupportedAdapters())
            {
                MessageBox.Show("No supported network adapter was found!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            ScanDevices();
        }
        #endregion

        #region Click EventHandlers of the buttons
        private void btnIdentify_Click(object sender, EventArgs e)
        {
            List<Device> devices = SelectedDevices();
            if (devices.Count == 0)
            {
                MessageBox.Show("Please select a device!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            bool identified = true;
            foreach (Device device in devices)
            {
                // The non-short-circuit &= asks every selected device even after one fails. The
                // result is true only if all succeed: with three devices where the second fails,
                // all three are tried and the error is shown.
                identified &= _communication.IdentifyDevice(device);
            }
            if (identified)
            {
                MessageBox.Show("The device has been identified.", "Identify", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("The device could not be identified!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary> 
        /// Sets new address settings at the first selected device and scans again 
        /// </summary> 
        private void btnSetIP_Click(object sender, EventArgs e)
        {
            List<Device> devices = SelectedDevices();
            if (devices.Count == 0)
            {
                MessageBox.Show("Please select a device!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only the first selected row in grid order is changed, even when several are
            // selected.
            Device device = devices[0];
            // The dialog opens filled with the device's current settings.
            using (SetIPForm setIPForm = new SetIPForm(device.IPv4Address, device.Subnetmask, device.GatewayAddress))
            {
                if (setIPForm.ShowDialog(this) != DialogResult.OK) return;

                // Sent as broadcast: the device is addressed by its MAC, its present address may not be reachable
                string data = "DeviceSetIP\t" + device.MACAddress + "\tIPA:" + setIPForm.IPAddress + "\tSNM:" + setIPForm.Subnetmask
                    + "\tGWA:" + setIPForm.GatewayAddress + "\tDNS:" + setIPForm.DNSServer + "\r";
                string replyText = _communication.SendAndReceive(device, Encoding.Default.GetBytes(data), "\r\n", true);
                // The reply must match exactly, including the MAC's text and the trailing CR LF.
                // Any other reply, an empty one included, counts as failure.
                if (replyText.Equals("MAA:" + device.MACAddress + "\tACK\r\n"))
                {
                    // Scans again so the grid shows the new address.
                    ScanDevices();
                }
                else
                {
                    MessageBox.Show("The IP address could not be set!", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void ScanForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            _communication.CloseSysTrace();
            if (_privilege == PrivilegeAdmin)
            {
                SaveAutoHitButtons();
            }
        }
        #endregion

        #region device trace
        private void dgvDevices_SelectionChanged(object sender, EventArgs e)
        {
            List<Device> devices = SelectedDevices();
            // The ClearSelection in ScanDevices also raises this event, with no rows selected.
            // Zero or several selected rows leave the earlier trace target in place.
            if (_privilege == PrivilegeAdmin && devices.Count == 1)
            {
                _communication.InitSysTrace(devices[0]);
            }
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            SendTrace(txbTraceCommand.Text);
        }

        private void SendTrace(string command)
        {
            // Commands end with a CR, as DeviceSetIP does. An empty text box still sends a lone
            // CR.
            _communication.SendSysTrace(Encoding.Default.GetBytes(command + "\r"));
        }

        private void tmrTrace_Tick(object sender, EventArgs e)
        {
            string message = _communication.GetSysTraceMessage();
            // An empty string means nothing new arrived. AppendText also scrolls the console to
            // the end.
            if (message.Length > 0)
            {
                txbTrace.AppendText(message);
            }
        }
        #endregion

        #region auto-hit buttons
        // The buttons are kept between runs in this file
        private string AutoHitFile
        {
            // A per-user path under the roaming application data folder, in a NetworkScan
            // subfolder.
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NetworkScan", "AutoHitButtons.bin"); }
        }

        /// <summary> 
        /// Click on an empty position of the button panel: add a new button 
        /// </summary> 
        private void flpAutoHit_MouseClick(object sender, MouseEventArgs e)
        {
            // The panel raises MouseClick only for its own surface, because clicks on a child
            // button go to that button. The dialog starts empty with an interval of 0.
            using (AddButtonForm addButtonForm = new AddButtonForm(String.Empty, String.Empty, 0))
            {
                if (addButtonForm.ShowDialog(this) == DialogResult.OK)
                {
                    AddAutoHitButton(addButtonForm.AHButton);
                }
            }
        }

        private void AddAutoHitButton(AutoHitButton autoHitButton)
        {
            // The AutoHitButton in Tag is the one record of the button's settings: saving reads it
            // and editing replaces it. That is why the handlers read Tag on each event instead of
            // capturing autoHitButton.
            Button button = new Button { AutoSize = true, Text = autoHitButton.BtnText, Tag = autoHitButton };
            // One timer per button, placed in components so the form's Dispose also frees it.
            Timer timer = new Timer(components);
            timer.Tick += (sender, e) => SendTrace(((AutoHitButton)button.Tag).Command);

            // A click sends the command; with an interval it also switches sending it repeatedly on or off
            button.Click += (sender, e) =>
            {
                AutoHitButton current = (AutoHitButton)button.Tag;
                SendTrace(current.Command);
                // Windows Forms rejects an interval of zero or less, so those buttons only send
                // once. With 500, the first click sends at once and repeats every 500 ms, and the
                // next click sends once more and stops.
                if (current.AutoHitInterval > 0)
                {
                    timer.Interval = current.AutoHitInterval;
                    timer.Enabled = !timer.Enabled;
                }
            };
            button.MouseUp += (sender, e) =>
            {
                // Click is raised only for the left button, so a right-click to edit is caught on
                // MouseUp.
                if (e.Button == MouseButtons.Right) EditAutoHitButton(button, timer);
            };
            flpAutoHit.Controls.Add(button);
        }

        private void EditAutoHitButton(Button button, Timer timer)
        {
            AutoHitButton current = (AutoHitButton)button.Tag;
            using (AddButtonForm addButtonForm = new AddButtonForm(current.Command, current.BtnText, current.AutoHitInterval))
            {
                DialogResult result = addButtonForm.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    // A running repeat is stopped, so the new interval takes effect only when the
                    // button is clicked again.
                    timer.Enabled = false;
                    button.Tag = addButtonForm.AHButton;
                    button.Text = addButtonForm.AHButton.BtnText;
                }
                else if (result == DialogResult.Abort)
                {
                    // Abort removes the button. The timer is disposed first so no tick fires for a
                    // button that is gone, and any other result leaves the button unchanged.
                    timer.Dispose();
                    flpAutoHit.Controls.Remove(button);
                    button.Dispose();
                }
            }
        }

        private void LoadAutoHitButtons()
        {
            // A missing file, as on the first run, simply means no buttons.
            if (!File.Exists(AutoHitFile)) return;

            using (FileStream stream = File.OpenRead(AutoHitFile))
            {
                // The file must hold a List<AutoHitButton>. An unreadable file or one of another
                // type throws out of the constructor.
                foreach (AutoHitButton autoHitButton in (List<AutoHitButton>)new BinaryFormatter().Deserialize(stream))
                {
                    AddAutoHitButton(autoHitButton);
                }
            }
        }

        private void SaveAutoHitButtons()
        {
            List<AutoHitButton> autoHitButtons = new List<AutoHitButton>();
            foreach (Control control in flpAutoHit.Controls)
            {
                // Only AddAutoHitButton puts controls in this panel, so every Tag is an
                // AutoHitButton. Saving in panel order lets loading restore that order.
                autoHitButtons.Add((AutoHitButton)control.Tag);
            }

            // The folder is created on the first save and left alone if it exists. File.Create
            // overwrites the old list, and an empty panel saves an empty list.
            Directory.CreateDirectory(Path.GetDirectoryName(AutoHitFile));
            using (FileStream stream = File.Create(AutoHitFile))
            {
                new BinaryFormatter().Serialize(stream, autoHitButtons);
            }
        }
        #endregion
    }
}
