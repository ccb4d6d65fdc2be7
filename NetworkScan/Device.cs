/*
 * Builds a device record from one received broadcast reply. DecodeBroadcastData splits the payload
 * text into fields and maps each tagged field to a property by its prefix. It also records whether
 * the sender was IPv6 and flags ErrorInScan when an IPv4 sender disagrees with the reported
 * address.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace NetworkScan
{
    public class Device
    {
        public Device()
        {
            
        }

        public string StructureID { get; set; }

        public string OriginalApplicationName { get; set; }
        public string OriginalVendorName { get; set; }

        public string SetApplicationName { get; set; }
        public string SetVendorName { get; set; }

        public string Location { get; set; }
        public string ModuleKindCode { get; set; }

        public string SerialNumber { get; set; }
        public string AssignmentKind { get; set; }
        public string IPv4Address { get; set; }
        public string Subnetmask { get; set; }
        public string GatewayAddress { get; set; }
        public string MACAddress { get; set; }
        public string ExtendedStructureID { get; set; }
        public string AppVersion { get; set; }
        public string StaticIPAddress { get; set; }
        public string RS232IPAddress { get; set; }
        public string RS485IPAdress { get; set; }
        public string MID { get; set; }

        public bool ErrorInScan { get; set; }

        //IPv6 Support
        public bool SupportsIPv6 { get; set; }
        public string IPv6Address { get; set; }
        
        /// <summary>
        /// Set from the internalIPAddress argument on each decode and kept alongside the sender's
        /// own address.
        /// </summary>
        internal IPAddress NicAddress { get; set; }

        /// <summary>
        /// Null or empty data returns at once and leaves every property unchanged, including
        /// SupportsIPv6 and NicAddress.
        /// </summary>
        internal void DecodeBroadcastData(byte[] data, IPAddress ipAddress, IPAddress internalIPAddress)
        {
            if (data == null || data.Length == 0)
                return;

            // The bytes are decoded with the runtime's default encoding, so non-ASCII values
            // depend on that setting.
            string receivedData = Encoding.Default.GetString(data);

            // Tabs, line breaks and NUL bytes all act as separators, and empty pieces are dropped,
            // so NUL padding at the end of a buffer yields no fields.
            string[] fields = receivedData.Split(new char[] { '\t', '\r', '\0', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // Any family other than InterNetwork, in practice an IPv6 sender, counts as IPv6
            // support.
            SupportsIPv6 = !ipAddress.AddressFamily.Equals(AddressFamily.InterNetwork);
            NicAddress = internalIPAddress;

            // The checks are independent and no prefix is the start of another, so a field sets at
            // most one property; a repeated tag overwrites, and the last occurrence wins.
            foreach (string s in fields)
            {
                if (s.StartsWith("SID"))
                {
                    // Remove(0, 4) drops a three-letter tag and the one character after it: 'SID',
                    // one separator and '1234' yields '1234'. A bare three-letter tag with nothing
                    // after it makes Remove throw ArgumentOutOfRangeException.
                    this.StructureID = s.Remove(0, 4);
                }
                if (s.StartsWith("OAN"))
                {
                    this.OriginalApplicationName = s.Remove(0, 4);
                }
                if (s.StartsWith("OVN"))
                {
                    this.OriginalVendorName = s.Remove(0, 4);
                }
                if (s.StartsWith("SAN"))
                {
                    this.SetApplicationName = s.Remove(0, 4);
                }
                if (s.StartsWith("SVN"))
                {
                    this.SetVendorName = s.Remove(0, 4);
                }
                if (s.StartsWith("LOC"))
                {
                    this.Location = s.Remove(0, 4);
                }
                if (s.StartsWith("MKC"))
                {
                    this.ModuleKindCode = s.Remove(0, 4);
                }
                if (s.StartsWith("SNR"))
                {
                    this.SerialNumber = s.Remove(0, 4);
                }
                if (s.StartsWith("ASK"))
                {
                    this.AssignmentKind = s.Remove(0, 4);
                }
                if (s.StartsWith("IPA"))
                {
                    this.IPv4Address = s.Remove(0, 4);
                }
                if (s.StartsWith("SNM"))
                {
                    this.Subnetmask = s.Remove(0, 4);
                }
                if (s.StartsWith("GWA"))
                {
                    this.GatewayAddress = s.Remove(0, 4);
                }
                if (s.StartsWith("MAA"))
                {
                    this.MACAddress = s.Remove(0, 4);
                }
                if (s.StartsWith("EXTSID"))
                {
                    // Six-letter tag plus one character gives 7.
                    this.ExtendedStructureID = s.Remove(0, 7);
                }
                if (s.StartsWith("EXTAPPVER"))
                {
                    // Nine-letter tag plus one character gives 10.
                    this.AppVersion = s.Remove(0, 10);
                }
                // Eighteen-letter tag plus one character gives 19.
                if (s.StartsWith("EXTRS232PPPSTATIPA"))
                {
                    this.RS232IPAddress = s.Remove(0, 19);
                }
                if (s.StartsWith("MID"))
                {
                    this.MID = s.Remove(0, 4);
                }
                if (s.StartsWith("EXTRS485PPPSTATIPA"))
                {
                    this.RS485IPAdress = s.Remove(0, 19).TrimEnd(new char[]{'\0'});
                }
            }

            // An IPv4 sender address must match the reported IPA text. A missing IPA field also sets
            // the flag, since Equals(null) is false.
            if (!SupportsIPv6 && !ipAddress.ToString().Equals(IPv4Address))
            {
                // Once set, the flag is never cleared here, so a later matching decode on the same
                // object leaves it true.
                ErrorInScan = true;
            }

            // For IPv6 senders the address comes from the packet source rather than a payload
            // field, and no consistency check is made.
            if (SupportsIPv6)
            {
                IPv6Address = ipAddress.ToString();
            }
        }
    }


}
