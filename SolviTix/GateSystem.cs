namespace SolviTix
{
    using IPETRONIK.IPEmotion.Acquisition.MalApi;
    using System.Collections.Generic;
    using System.Net;
    using NetworkScan;

    public class GateSystem : IMalNodeExtension
    {
        private IMalNode malNode;

        public void InitAfterUserCreate()
        {
        }

        public void InitAfterLoad()
        {
        }

        public void CleanupBeforeUserDelete()
        {
        }

        public IMalNode MalNode
        {
            get
            {
                return malNode; // Access to the node extended by this class
            }
            set
            {
                malNode = value; // This property is set by the framework
            }
        }

        /// <summary>
        /// Reads the first module found by a network scan into the address of the first node given.
        /// </summary>
        public static string FunctionScan(IMalNode[] nodes)
        {
            global::NetworkScan.NetworkScan scanner = new global::NetworkScan.NetworkScan(200, 0);

            // An empty scan result is returned as an error text.
            List<Device> scanResult = scanner.GetDevices();
            if (scanResult.Count == 0) return "No device found!";

            // parses ip adress (first devices)
            var address = System.Net.IPAddress.Parse(scanResult[0].IPv4Address).GetAddressBytes();

            // convert to uint
            uint ip = address[3];
            ip += (System.Convert.ToUInt32(address[2]) << 8);
            ip += (System.Convert.ToUInt32(address[1]) << (8 * 2));
            ip += (System.Convert.ToUInt32(address[0]) << (8 * 3));


            // set ip address
            nodes[0].SetParameter("intIpAddress", ip);

            // return empty string for no error
            return string.Empty;

        }
    }
}
