/*
 * Console example that opens the scan with a timeout and privilege taken from the arguments and
 * prints each device the user chose.
 */
using System;
using System.Collections.Generic;
using NetworkScan;

namespace NetworkScanExample
{
    static class Program
    {
        /// <summary> Arguments: timeout in ms, privilege (Demo = 1, Admin = 2) </summary>
        [STAThread]
        static void Main(string[] args)
        {
            int timeout = args.Length > 0 ? int.Parse(args[0]) : 200;
            // The defaults are 200 ms and privilege 0, which is not Admin. A non-numeric argument
            // makes int.Parse throw.
            int privilege = args.Length > 1 ? int.Parse(args[1]) : 0;

            List<Device> devices = new global::NetworkScan.NetworkScan(timeout, privilege).GetDevices();
            if (devices.Count == 0)
            {
                Console.WriteLine("No device chosen.");
            }
            foreach (Device device in devices)
            {
                Console.WriteLine("Device " + device.SerialNumber + " at " + device.IPv4Address + ", MAC " + device.MACAddress);
            }
        }
    }
}
