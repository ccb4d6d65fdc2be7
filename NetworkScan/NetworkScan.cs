using System.Collections.Generic;
using System.Windows.Forms;

namespace NetworkScan
{
    public class NetworkScan    // Enables the scan for devices in the DIST-3-IP Network 
    {
        ScanForm _main;

        /// <summary> 
        /// Initialize of Scan object 
        /// </summary> 
        /// <param name="timeout">The time to wait between the UDP packets are repeated</param> 
        /// <param name="privilege">User Privilege (Demo = 1, Admin = 2)</param> 
        public NetworkScan(int timeout, int privilege)
        {
            // One form is kept and reused by every GetDevices call.
            _main = new ScanForm(timeout, privilege);
        }

        /// <summary> 
        /// Searches in the network for DIST-3-IP devices and returns all devices of this type 
        /// </summary> 
        /// <returns>a list of devices of the type DIST-3-IP</returns> 
        public List<Device> GetDevices()
        {
            // ShowDialog blocks until the scan form closes, so the selection is read only after
            // the user is done with it.
            _main.ShowDialog();
            return _main.GetSelectedDevices();
        }
    }
}
