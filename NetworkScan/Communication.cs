/*
 * Finds devices on the local network over UDP and then exchanges short text commands with them.
 * Scan goes through each local address of the requested family. It builds a bound socket that
 * broadcasts (IPv4) or multicasts (IPv6) a query, decodes the replies that begin with "SID:" into
 * Device objects, and sends DisableIdent to each one. Once the adapter's rounds are done it closes
 * the socket and broadcasts EnableIdent. SendAndReceive does the individual request and reply work
 * for identification and ident control, and a separate long-lived client carries the sys trace
 * traffic. InitSysTrace must come before SendSysTrace or GetSysTraceMessage, and CloseSysTrace
 * releases that client.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NetworkScan
{
    class Communication
    {
        #region variables
        /// <summary>
        /// Milliseconds. Scan sleeps this long on each empty poll, and SendAndReceive waits at most
        /// this long for a reply; IdentifyDevice raises it only for the length of its own call.
        /// </summary>
        int _timeout;
        /// <summary>
        /// Client for the sys trace channel; it is null until InitSysTrace succeeds and becomes
        /// null again after CloseSysTrace.
        /// </summary>
        UdpClient _sysTraceSocket;
        IPEndPoint _sysTraceEndPoint;
        /// <summary>
        /// Scan sets this when a local address of the requested family qualifies or when any reply
        /// arrives; FoundSupportedAdapters reports it.
        /// </summary>
        bool _OneSocketWithProtocolSupportedFound;
        bool _OSSupportsProtocol;
        /// <summary>
        /// Shared by all the helpers. Each Get* method overwrites it with 5565 for IPv4 or 5564 for
        /// IPv6, and SendAndReceive and GetSysTraceMessage read it later, so it holds the port of
        /// the last family used.
        /// </summary>
        int _communicationPort = 5565;
        #endregion 

        #region constructor
        public Communication(int timeout)
        {
            _timeout = timeout;
            _OSSupportsProtocol = false;
            _OneSocketWithProtocolSupportedFound = false;
        }
        #endregion

        #region UDP Client related functions
        /// <summary> 
        /// Creates an UDP Client with the given IP address and port 
        /// </summary> 
        /// <returns>the client, or null if the address family is not supported</returns> 
        private UdpClient GetClientBroadcast(IPAddress address, out IPEndPoint sendPoint)
        {
            sendPoint = null;

            // The port is chosen from the address family before binding; any other family returns
            // null and no socket is created.
            if (address.AddressFamily.Equals(AddressFamily.InterNetwork))
            {
                _communicationPort = 5565;
            }
            else if (address.AddressFamily.Equals(AddressFamily.InterNetworkV6))
            {
                _communicationPort = 5564;
            }
            else
            {
                return null;
            }

            IPEndPoint localEp = new IPEndPoint(address, _communicationPort);
            UdpClient client = new UdpClient(localEp);

            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            if(address.AddressFamily.Equals(AddressFamily.InterNetworkV6))
            {
                IPAddress groupAddress = IPAddress.Parse("FF12::12");
                sendPoint = new IPEndPoint(groupAddress, _communicationPort);
                client.JoinMulticastGroup(groupAddress);
            }
            else
            {
                sendPoint = new IPEndPoint(IPAddress.Broadcast, _communicationPort);
            }
         
            return client;
        }

        /// <summary> 
        /// Creates a Socket for Broadcasts with the given IP address and port 
        /// </summary> 
        /// <returns>the socket, or null if the address family is not supported</returns> 
        private Socket GetClientBroadcastSocket(IPAddress address, int adapterIndex, out IPEndPoint sendPoint)
        {
            Socket socket = null;
            IPAddress groupAddress = null;
            sendPoint = null;
            
            if (address.AddressFamily.Equals(AddressFamily.InterNetworkV6))
            {
                _communicationPort = 5564;
                socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);
                groupAddress = IPAddress.Parse("FF12::12");

                // ReuseAddress is set before Bind so that other sockets can also bind this port.
                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                // Link-local addresses are bound directly; any other IPv6 address binds to IPv6Any
                // on the same port.
                if (address.IsIPv6LinkLocal)
                {
                    socket.Bind(new IPEndPoint(address, _communicationPort));
                }
                else
                {
                    socket.Bind(new IPEndPoint(IPAddress.IPv6Any, _communicationPort));
                }
                // Joining the group lets this socket receive datagrams sent to the group as well
                // as replies sent to its own address.
                socket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.AddMembership, new IPv6MulticastOption(groupAddress));
                sendPoint = new IPEndPoint(groupAddress, _communicationPort);
            }
            else if (address.AddressFamily.Equals(AddressFamily.InterNetwork))
            {
                _communicationPort = 5565;
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // Sending to the broadcast address needs EnableBroadcast; without it SendTo
                // throws, and Scan swallows that exception.
                socket.EnableBroadcast = true;
                groupAddress = IPAddress.Broadcast;

                socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                socket.Bind(new IPEndPoint(address, _communicationPort));
                sendPoint = new IPEndPoint(groupAddress, _communicationPort);
            }
            else
            {
                return null;
            }

            return socket;
        }

        /// <summary> 
        /// Creates an UDP Client with the given IP address and port 
        /// </summary> 
        /// <returns>the client, or null if initialization failed</returns> 
        private UdpClient GetClient(Device device, out IPEndPoint sendPoint)
        {
            sendPoint = null;
            string ip;

            // The family comes from the NIC address the device was found on, and it decides which
            // stored address text (IPv4Address or IPv6Address) gets parsed.
            if (device.NicAddress.AddressFamily.Equals(AddressFamily.InterNetwork))
            {
                _communicationPort = 5565;
                ip = device.IPv4Address;
            }
            else if (device.NicAddress.AddressFamily.Equals(AddressFamily.InterNetworkV6))
            {
                _communicationPort = 5564;
                ip = device.IPv6Address;
            }
            else { return null; }

            // The client is left unbound; the first Send binds it to an ephemeral local port, and
            // the device's reply comes back to that port.
            UdpClient client = new UdpClient(device.NicAddress.AddressFamily);

            client.ExclusiveAddressUse = false;
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

            IPAddress ipAddress = null;
            // Closes the client and returns null when the address text stored on the device does not parse.
            if (!IPAddress.TryParse(ip, out ipAddress))
            {
                client.Close();
                return null;
            }

            sendPoint = new IPEndPoint(ipAddress, _communicationPort);

            return client;
        }
        #endregion

        #region scan related functions
        /// <summary> 
        /// Scans for DIST-3-IP devices in the network and returns the devices detected
        /// </summary> 
        /// <returns>List with all DIST-3-IP devices, an empty list is returned if there is no device present</returns> 
        public List<Device> Scan(bool ipv6)
        {
            // Gets every address of this host from DNS, in both families; the loop keeps only
            // those that match the ipv6 flag.
            IPAddress[] localIPs = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            EndPoint clientEp;
            IPEndPoint broadcastEndpoint;
            int adapterIndex = 0;

            List<Device> devices = new List<Device>();
            _OneSocketWithProtocolSupportedFound = false;
            _OSSupportsProtocol = false;

            // If IPv6 is requested on a system without IPv6, the method returns an empty list and
            // _OSSupportsProtocol stays false; an IPv4 scan always sets it to true.
            if(!Socket.OSSupportsIPv6)
            {
                if(ipv6)
                {
                    return devices;
                }
            }
            _OSSupportsProtocol = true;

            foreach (IPAddress localIP in localIPs)
            {
                if (ipv6)
                {
                    // clientEp only seeds ReceiveFrom, which replaces it with each sender's
                    // endpoint; its family must match the socket's family.
                    clientEp = new IPEndPoint(IPAddress.IPv6Any, _communicationPort);
                    if (!localIP.AddressFamily.Equals(AddressFamily.InterNetworkV6))
                    {
                        continue;
                    }
                    // For IPv6, only link-local addresses mark an adapter as found, but every IPv6
                    // address is still scanned.
                    if (localIP.IsIPv6LinkLocal)
                    {
                        _OneSocketWithProtocolSupportedFound = true;
                    }
                }
                else
                {
                    clientEp = new IPEndPoint(IPAddress.Any, _communicationPort);
                    if (!localIP.AddressFamily.Equals(AddressFamily.InterNetwork))
                    {
                        continue;
                    }
                    _OneSocketWithProtocolSupportedFound = true;
                }
                // As a side effect, this also sets _communicationPort for the family.
                Socket socketClientBroadcast = GetClientBroadcastSocket(localIP, adapterIndex, out broadcastEndpoint);

                if (socketClientBroadcast != null)
                {
                    byte[] sendData = Encoding.ASCII.GetBytes("DEVICEIDENTEXT?\r");

                    // Runs up to 10 query rounds per adapter. Each round collects replies and
                    // silences those devices, and the loop goes on only while a round finds a MAC
                    // not seen before. A round with no replies ends the loop at once.
                    for (int i = 0; i < 10; i++)
                    {
                        List<Device> locDevices = new List<Device>();
                        try
                        {
                            socketClientBroadcast.SendTo(sendData, broadcastEndpoint);
                        }
                        catch { }

                        // Receiving ends after two empty polls in a row separated by one _timeout
                        // sleep, and any data resets the count. Example: with _timeout 200, the
                        // loop exits about 200 ms after the last datagram is read.
                        bool previousPollEmpty = false;
                        // Wait until no more devices send something back or a “Timeout” is reached 
                        while (true)
                        {
                            if (socketClientBroadcast.Available == 0)
                            {
                                if (previousPollEmpty) break;
                                else
                                {
                                    previousPollEmpty = true;
                                    System.Threading.Thread.Sleep(_timeout);
                                }
                            }
                            else
                            {
                                previousPollEmpty = false;

                                // The buffer is sized to the byte count Available reports, and one
                                // ReceiveFrom call reads a single datagram into it.
                                int length = socketClientBroadcast.Available;
                                byte[] receivedData = new byte[length];

                                int udpReceivedLength = socketClientBroadcast.ReceiveFrom(receivedData, length, SocketFlags.None, ref clientEp);

                                if (udpReceivedLength > 0)
                                {
                                    _OneSocketWithProtocolSupportedFound = true;

                                    // Only replies that begin with "SID:" become devices; any
                                    // other datagram is dropped.
                                    if (Encoding.Default.GetString(receivedData).StartsWith("SID:"))
                                    {
                                        Device device = new Device();
                                        // The raw data, the sender's address and the local adapter
                                        // address all go into the device.
                                        device.DecodeBroadcastData(receivedData, ((IPEndPoint)clientEp).Address, localIP);

                                        locDevices.Add(device);
                                    }
                                }
                            }
                        }

                        if (locDevices.Count == 0) break;
                        // Each device whose acknowledgement does not match is marked ErrorInScan
                        // but kept in the list.
                        DisableIdent(ref locDevices);
                        // This check runs before AddRange, so "new" means not found in earlier
                        // rounds or on earlier adapters. Duplicates still build up in devices, and
                        // EliminateDoubleDevices removes them at the end.
                        bool newDevices = CheckForNewDevices(devices, locDevices);

                        devices.AddRange(locDevices);
                        if (!newDevices)
                        {
                            break;
                        }
                    }
                    // The scan socket is closed before EnableIdent binds a new client to the same
                    // local address and port, with a 100 ms pause in between.
                    socketClientBroadcast.Close();
                    System.Threading.Thread.Sleep(100);
                    // Sends one broadcast per adapter. The delimiter is empty, so SendAndReceive
                    // returns after the first datagram it reads, or after _timeout if none
                    // arrives.
                    EnableIdent(localIP);

                    adapterIndex++;
                }
            }

            return EliminateDoubleDevices(devices);
        }

        public bool FoundSupportedAdapters()
        {
            return _OneSocketWithProtocolSupportedFound;
        }

        public bool OSSupportsProtocol()
        {
            return _OSSupportsProtocol;
        }
        #endregion

        /// <summary> 
        /// Identifies a network device by flashing the LED of the device 
        /// </summary> 
        /// <returns>true when Device has been identified successfull</returns> 
        public bool IdentifyDevice(Device device)
        {
            // The MAC is part of the request and must appear again in the acknowledgement.
            byte[] sendData = Encoding.Default.GetBytes("GETLIVESIGNAL\t" + device.MACAddress + "?\r");
            int tempTimeout = _timeout;

            // Uses a 3000 ms reply window for this call only; the caller's timeout is restored
            // afterwards.
            _timeout = 3000;
            string replyText = SendAndReceive(device, sendData, "\r\n");
            // The match is exact, so extra or partial text gives false, and so does an empty reply
            // (nothing sent or nothing received).
            bool isSuccessfull = replyText.Equals("MAA:" + device.MACAddress + "\tACK\r\n");
            _timeout = tempTimeout;

            return isSuccessfull;
        }

        private void DisableIdent(ref List<Device> devices)
        {
            foreach (Device d in devices)
            {
                string SendCommand, Delimiter, AcceptString;

                // If device supports IPv6 it must be a DIST-4, so the commands are different
                SendCommand = d.SupportsIPv6 ? "DEVICEDISABLEIDENT!\r" : ("DeviceDisableIdent\t" + d.MACAddress + "\r");
                Delimiter = d.SupportsIPv6 ? "ACK" : "\r\n";
                // The whole accumulated reply must equal this string. SendAndReceive stops at the
                // first datagram whose text contains the delimiter, so a reply split after the
                // delimiter fails the check.
                AcceptString = d.SupportsIPv6 ? "ACK\n" : ("MAA:" + d.MACAddress + "\tACK\r\n");

                byte[] sendData = Encoding.Default.GetBytes(SendCommand);
                string replyText = SendAndReceive(d, sendData, Delimiter);
                if (!replyText.Equals(AcceptString))
                {
                    // A failure only flags the device; the device stays in the scan result.
                    d.ErrorInScan = true;
                }
            }
        }

        private void EnableIdent(IPAddress ipAddress)
        {
            string SendCommand, Delimiter;

            // This temporary Device carries only the adapter address, which GetClientBroadcast
            // uses to pick the family, the port and the target.
            Device d = new Device();
            d.NicAddress = ipAddress;

            // If device supports IPv6 it must be a DIST-4, so the commands are different
            SendCommand = ipAddress.AddressFamily.Equals(AddressFamily.InterNetworkV6) ? "DEVICEENABLEIDENT!\r" : "DeviceEnableIdent\r";
            // An empty delimiter matches any text, because Contains(string.Empty) is always true.
            Delimiter = string.Empty;

            byte[] sendData = Encoding.Default.GetBytes(SendCommand);
            SendAndReceive(d, sendData, Delimiter, true);
        }

        /// <summary> 
        /// Writes a string to a device and receives a reply 
        /// </summary> 
        /// <returns>the reply received in the given time, an empty string if nothing could be sent</returns> 
        public string SendAndReceive(Device device, byte[] sendData, string delimiter, bool broadcast = false)
        {
            IPEndPoint sendPoint;
            UdpClient client;

            // The broadcast path uses only device.NicAddress; the unicast path uses the device's
            // own stored address.
            if (broadcast)
            {
                client = GetClientBroadcast(device.NicAddress, out sendPoint);
            }
            else
            {
                client = GetClient(device, out sendPoint);
            }
            if (client == null)
            {
                return string.Empty;
            }

            // Only seeds Receive, which overwrites it with the sender's endpoint.
            IPEndPoint clientEp = new IPEndPoint(IPAddress.Any, _communicationPort);
            try
            {
                client.Send(sendData, sendData.Length, sendPoint);
            }
            catch
            {
                client.Close();
                return string.Empty;
            }

            string dataMessage = string.Empty;
            DateTime oldDateTime = DateTime.Now;
            // Polls Available without pausing until _timeout passes or the delimiter is seen. Text
            // from several datagrams is joined, and NUL characters are stripped only at the ends
            // of each piece.
            while ((DateTime.Now - oldDateTime).TotalMilliseconds < _timeout)
            {
                if (client.Available > 0)
                {
                    try
                    {
                        byte[] data = client.Receive(ref clientEp);
                        dataMessage += Encoding.Default.GetString(data).TrimStart('\0').TrimEnd('\0');
                        // The delimiter is searched in the whole accumulated text, so a delimiter
                        // split across two datagrams is still found.
                        if (dataMessage.Contains(delimiter))
                            break;
                    }
                    catch { }
                }
            }
            client.Close();

            return dataMessage;
        }

        #region sys trace related functions
        public bool InitSysTrace(Device device)
        {
            // Calling this again closes the earlier client first, so only one trace channel is
            // open at a time.
            if (_sysTraceSocket != null)
            {
                _sysTraceSocket.Close();
            }

            IPEndPoint sendPoint;
            // This also sets _communicationPort for the device's family, which GetSysTraceMessage
            // then uses.
            _sysTraceSocket = GetClient(device, out sendPoint);

            if (_sysTraceSocket == null)
            {
                return false;
            }

            _sysTraceEndPoint = sendPoint;

            return true;
        }

        /// <summary>
        /// Does nothing before InitSysTrace, and send errors are ignored.
        /// </summary>
        public void SendSysTrace(byte[] command)
        {
            if (_sysTraceSocket == null)
                return;

            try
            {
                _sysTraceSocket.Send(command, command.Length, _sysTraceEndPoint);
            }
            catch { }
        }

        public string GetSysTraceMessage()
        {
            if (_sysTraceSocket == null)
                return string.Empty;

            string dataMessage = string.Empty;
            IPEndPoint clientEp = new IPEndPoint(IPAddress.Any, _communicationPort);

            // Reads only the datagrams already queued and returns at once, possibly with an empty
            // string. Unlike SendAndReceive, it keeps NUL characters and does not catch receive
            // errors.
            while (_sysTraceSocket.Available > 0)
            {
                byte[] data = _sysTraceSocket.Receive(ref clientEp);
                dataMessage += Encoding.Default.GetString(data);
            }

            return dataMessage;
        }

        public void CloseSysTrace()
        {
            if (_sysTraceSocket == null)
                return;

            _sysTraceSocket.Close();
            // Setting this to null makes the send and read methods do nothing and lets
            // InitSysTrace start fresh.
            _sysTraceSocket = null;
        }
        #endregion

        /// <summary> 
        /// Check for doubled entries in the List (probably occuring when multiple network cards exist on the PC) 
        /// </summary> 
        /// <returns>List without doubled entries</returns> 
        private List<Device> EliminateDoubleDevices(List<Device> devices)
        {
            // Keeps the first device seen for each MAC and preserves the order. Example: MACs [A,
            // B, A] give [A, B].
            List<Device> newList = new List<Device>();

            foreach (Device d in devices)
            {
                string macAddress = d.MACAddress;
                bool isPresent = false;

                foreach (Device n in newList)
                {
                    if (n.MACAddress.Equals(macAddress))
                    {
                        isPresent = true;
                        break;
                    }
                }
                if (!isPresent) newList.Add(d);

            }

            return newList;
        }

        private bool CheckForNewDevices(List<Device> oldList, List<Device> newList)
        {
            // hit counts the devices in newList whose MAC is already in oldList, and the method
            // returns false only when all of them are known. Example: old {A, B} and new {A, C}
            // give hit 1 of 2, so the result is true. An empty newList gives false.
            int hit = 0;

            foreach (Device d in newList)
            {
                string macAddress = d.MACAddress;

                foreach (Device o in oldList)
                {
                    if (o.MACAddress.Equals(macAddress))
                    {
                        hit++;
                        break;
                    }
                }
            }

            if (hit == newList.Count) return false;
            return true;
        }
    }
}
