using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using NetworkScan;
using Xunit;

namespace Tests
{
    public class NetworkScanTests
    {
        [Fact]
        public void GetDevicesReturnsTheChosenRowsAfterOkAndNoneAfterCancel()
        {
            using (Ui.TwoModules())
            {
                global::NetworkScan.NetworkScan scan = new global::NetworkScan.NetworkScan(200, 0);

                // The steps are queued first because GetDevices returns only once the ScanForm
                // closes. Select answers false until the grid has rows, so the first step waits
                // for the scan to list both modules.
                Ui.Drive(() => Ui.Select(Ui.Shown<ScanForm>(), "127.0.0.2", "127.0.0.3"), () => Ui.Click(Ui.Shown<ScanForm>(), "btnOK"));
                List<Device> chosen = scan.GetDevices();
                Assert.Equal(new[] { "00AA00000002", "00AA00000003" }, chosen.Select(d => d.MACAddress));
                Assert.Equal(new[] { "SN0002", "SN0003" }, chosen.Select(d => d.SerialNumber));

                // The same scan object is used again: after Cancel, GetDevices gives an empty list
                // even though a row was selected.
                Ui.Drive(() => Ui.Select(Ui.Shown<ScanForm>(), "127.0.0.2"), () => Ui.Click(Ui.Shown<ScanForm>(), "btnCancel"));
                Assert.Empty(scan.GetDevices());
            }
        }

        [Fact]
        public void DecodeBroadcastDataReadsTheFieldsAndFlagsAnotherSender()
        {
            // The reply is tab-separated KEY:value fields ended by CRLF and a NUL. The asserts
            // below show which key fills which Device property.
            byte[] data = Encoding.ASCII.GetBytes("SID:1\tOAN:App\tSNR:42\tIPA:127.0.0.2\tSNM:255.0.0.0\tGWA:0.0.0.0\tMAA:00AA\tEXTAPPVER:1.2\r\n\0");

            Device device = new Device();
            // The sender address equals the IPA field, so ErrorInScan stays false.
            device.DecodeBroadcastData(data, IPAddress.Parse("127.0.0.2"), IPAddress.Loopback);
            Assert.Equal(new[] { "1", "App", "42", "127.0.0.2", "255.0.0.0", "0.0.0.0", "00AA", "1.2" },
                new[] { device.StructureID, device.OriginalApplicationName, device.SerialNumber, device.IPv4Address, device.Subnetmask, device.GatewayAddress, device.MACAddress, device.AppVersion });
            Assert.False(device.ErrorInScan);
            Assert.False(device.SupportsIPv6);

            Device other = new Device();
            other.DecodeBroadcastData(data, IPAddress.Parse("127.0.0.5"), IPAddress.Loopback);
            Assert.True(other.ErrorInScan);

            Device ipv6 = new Device();
            // With an IPv6 sender, IPv6Address takes the sender's "::1". ErrorInScan stays false
            // although the IPA field is an IPv4 address.
            ipv6.DecodeBroadcastData(data, IPAddress.IPv6Loopback, IPAddress.IPv6Loopback);
            Assert.True(ipv6.SupportsIPv6);
            Assert.Equal("::1", ipv6.IPv6Address);
            Assert.False(ipv6.ErrorInScan);
        }

        [Fact]
        public void ScanGivesOneDevicePerMac()
        {
            // Both modules report the MAC 00AA00000002, so the scan must merge them into one
            // Device, and the one kept is at 127.0.0.2.
            using (Ui.TwoModules(secondMac: "00AA00000002"))
            {
                List<Device> devices = new Communication(200).Scan(false);
                Assert.Equal("127.0.0.2", Assert.Single(devices).IPv4Address);
            }
        }

        [Fact]
        public void IdentifyDeviceIsTrueOnlyForAModuleThatAnswers()
        {
            using (Ui.TwoModules())
            {
                Communication communication = new Communication(200);
                Device module = communication.Scan(false)[0];
                Assert.True(communication.IdentifyDevice(module));

                // Only the MAC changes, so the false answer is due to no module having
                // 00FF00000000.
                module.MACAddress = "00FF00000000";
                Assert.False(communication.IdentifyDevice(module));
            }
        }

        [Fact]
        public void SetIPMovesTheModuleAndTheRescanListsItThere()
        {
            using (Ui.TwoModules())
            {
                List<string> listed = null;
                // Click is deferred through BeginInvoke, so the SetIPForm step waits until that
                // form is visible. The grid step keeps polling and capturing the listed addresses
                // until the rescan shows 127.0.0.9.
                Ui.Drive(() => Ui.Select(Ui.Shown<ScanForm>(), "127.0.0.2"),
                    () => Ui.Click(Ui.Shown<ScanForm>(), "btnSetIP"),
                    () => Ui.Shown<SetIPForm>() != null,
                    () => { Ui.Find<TextBox>(Ui.Shown<SetIPForm>(), "txbIPAddress").Text = "127.0.0.9"; return Ui.Click(Ui.Shown<SetIPForm>(), "btnOK"); },
                    () => (listed = Ui.Grid(Ui.Shown<ScanForm>()).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["colIPv4Address"].Value).ToList()).Contains("127.0.0.9"),
                    () => Ui.Click(Ui.Shown<ScanForm>(), "btnCancel"));
                new global::NetworkScan.NetworkScan(200, 2).GetDevices();
                Assert.Equal(new[] { "127.0.0.9", "127.0.0.3" }, listed.OrderByDescending(a => a));
            }
        }

        [Fact]
        public void TraceCommandReplyReachesTheTraceBox()
        {
            using (Ui.TwoModules())
            {
                string trace = null;
                Ui.Drive(() => Ui.Select(Ui.Shown<ScanForm>(), "127.0.0.3"),
                    () => { Ui.Find<TextBox>(Ui.Shown<ScanForm>(), "txbTraceCommand").Text = "STATUS"; return Ui.Click(Ui.Shown<ScanForm>(), "btnSend"); },
                    () => (trace = Ui.Find<TextBox>(Ui.Shown<ScanForm>(), "txbTrace").Text).Length > 0,
                    () => Ui.Click(Ui.Shown<ScanForm>(), "btnCancel"));
                new global::NetworkScan.NetworkScan(200, 2).GetDevices();
                // The reply names SN0003, the module whose row was selected before sending.
                Assert.Equal("STATUS: OK from SN0003\r\n", trace);
            }
        }
    
        [Fact]
        public void AutoHitButtonsAreAddedSentDeletedAndKeptForTheNextForm()
        {
            // The saved buttons are deleted first, so the panel starts empty and the counts 1 and
            // 2 checked below hold.
            File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NetworkScan", "AutoHitButtons.bin"));
            using (Ui.TwoModules())
            {
                FlowLayoutPanel panel = null;
                string trace = null;
                // A left click on the panel opens the AddButtonForm. FillAddButtonForm answers
                // false until that form shows, and each Controls.Count check holds the next step
                // back until the button has been added. The first button, "Status", sends STATUS
                // to the selected module. A right mouse-up on it opens the form again with Delete.
                Ui.Drive(() => Ui.Select(Ui.Shown<ScanForm>(), "127.0.0.2"),
                    () => Ui.Mouse(panel = Ui.Find<FlowLayoutPanel>(Ui.Shown<ScanForm>(), "flpAutoHit"), "OnMouseClick", MouseButtons.Left),
                    () => Ui.FillAddButtonForm("Status", "STATUS", "0"),
                    () => panel.Controls.Count == 1 && Ui.Mouse(panel, "OnMouseClick", MouseButtons.Left),
                    () => Ui.FillAddButtonForm("Ping", "PING", "500"),
                    () => panel.Controls.Count == 2 && Ui.Click((Button)panel.Controls[0]),
                    () => (trace = Ui.Find<TextBox>(Ui.Shown<ScanForm>(), "txbTrace").Text).Length > 0,
                    () => Ui.Mouse(panel.Controls[0], "OnMouseUp", MouseButtons.Right),
                    () => Ui.Shown<AddButtonForm>() != null && Ui.Click(Ui.Shown<AddButtonForm>(), "btnDelete"),
                    () => panel.Controls.Count == 1 && Ui.Click(Ui.Shown<ScanForm>(), "btnCancel"));
                new global::NetworkScan.NetworkScan(200, 2).GetDevices();
                Assert.Equal("STATUS: OK from SN0002\r\n", trace);

                List<string> kept = null;
                // A second ScanForm reads the panel's button texts. Only "Ping" remaining shows
                // that the deleted "Status" button was dropped and the other was kept for the next
                // form.
                Ui.Drive(() => (kept = Ui.Find<FlowLayoutPanel>(Ui.Shown<ScanForm>(), "flpAutoHit").Controls.Cast<Control>().Select(c => c.Text).ToList()) != null,
                    () => Ui.Click(Ui.Shown<ScanForm>(), "btnCancel"));
                new global::NetworkScan.NetworkScan(200, 2).GetDevices();
                Assert.Equal(new[] { "Ping" }, kept);
            }
        }
    }
}
