// STAND-IN for the network modules (devices) that NetworkScan talks to. It is no device: it
// plays one or more modules that answer the UDP text protocol of Communication.cs on port 5565.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    public class Module
    {
        public string Address;
        public string MACAddress;
        public string SerialNumber;
        public bool Ident = true;
        internal Socket Socket;
    }

    /// <summary>
    /// Answers broadcasts on one socket and each module's unicast on a socket bound to the
    /// module's own address, so every reply comes from that address.
    /// </summary>
    public class ModuleStandIn : IDisposable
    {
        const int Port = 5565;
        readonly List<Module> _modules;
        readonly Socket _broadcast;
        readonly Thread _thread;
        volatile bool _running = true;

        public ModuleStandIn(List<Module> modules)
        {
            _modules = modules;
            // Bound to the broadcast address rather than to any address: on Linux a socket on
            // 0.0.0.0:5565 keeps the scanner from binding its own address to port 5565.
            _broadcast = Bind(IPAddress.Broadcast);
            foreach (Module module in _modules)
            {
                module.Socket = Bind(IPAddress.Parse(module.Address));
            }
            _thread = new Thread(Run) { IsBackground = true };
            _thread.Start();
        }

        static Socket Bind(IPAddress address)
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            socket.Bind(new IPEndPoint(address, Port));
            return socket;
        }

        void Run()
        {
            byte[] buffer = new byte[2048];
            while (_running)
            {
                List<Socket> readable = new List<Socket> { _broadcast };
                _modules.ForEach(m => readable.Add(m.Socket));
                Socket.Select(readable, null, null, 100000);
                foreach (Socket socket in readable)
                {
                    EndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    int length;
                    try { length = socket.ReceiveFrom(buffer, ref sender); }
                    catch (SocketException) { continue; }
                    string text = Encoding.ASCII.GetString(buffer, 0, length);
                    if (socket == _broadcast) HandleBroadcast(text, sender);
                    else HandleUnicast(_modules.Find(m => m.Socket == socket), text, sender);
                }
            }
        }

        void HandleBroadcast(string text, EndPoint sender)
        {
            string[] fields = text.TrimEnd('\r').Split('\t');
            foreach (Module module in _modules)
            {
                if (fields[0] == "DEVICEIDENTEXT?" && module.Ident)
                {
                    Reply(module, sender, "SID:1\tOAN:StandInModule\tSNR:" + module.SerialNumber + "\tIPA:" + module.Address
                        + "\tSNM:255.0.0.0\tGWA:0.0.0.0\tMAA:" + module.MACAddress + "\r\n");
                }
                else if (fields[0] == "DeviceEnableIdent")
                {
                    module.Ident = true;
                    Ack(module, sender);
                }
                else if (fields[0] == "DeviceSetIP" && fields.Length > 2 && fields[1] == module.MACAddress)
                {
                    Ack(module, sender);
                    string address = fields[2].Substring("IPA:".Length);
                    Socket socket = Bind(IPAddress.Parse(address));
                    module.Socket.Close();
                    module.Socket = socket;
                    module.Address = address;
                    Console.WriteLine("module " + module.MACAddress + " now at " + address);
                }
            }
        }

        void HandleUnicast(Module module, string text, EndPoint sender)
        {
            string command = text.TrimEnd('\r');
            if (command == "DeviceDisableIdent\t" + module.MACAddress)
            {
                module.Ident = false;
                Ack(module, sender);
            }
            else if (command == "GETLIVESIGNAL\t" + module.MACAddress + "?")
            {
                Console.WriteLine("module " + module.MACAddress + ": LED flashes");
                Ack(module, sender);
            }
            else
            {
                Console.WriteLine("module " + module.MACAddress + " at " + module.Address + " received: " + command);
                Reply(module, sender, command + ": OK from " + module.SerialNumber + "\r\n");
            }
        }

        static void Ack(Module module, EndPoint sender)
        {
            Reply(module, sender, "MAA:" + module.MACAddress + "\tACK\r\n");
        }

        static void Reply(Module module, EndPoint sender, string text)
        {
            module.Socket.SendTo(Encoding.ASCII.GetBytes(text), sender);
        }

        public void Dispose()
        {
            _running = false;
            _thread.Join();
            _broadcast.Close();
            _modules.ForEach(m => m.Socket.Close());
        }
    }
}
