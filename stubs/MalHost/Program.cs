// STAND-IN for the acquisition host program: it is not rebuilt. This start does the host's part
// for the plug-in in SolviTix, on the MAL API stand-in, and no more.
using System;
using System.Collections.Generic;
using System.Net;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using IPETRONIK.Shared.Types;
using SolviTix;

namespace MalHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            MemoryNode configuration = new MemoryNode("Configuration");
            PelnorexConfiguration extension = new PelnorexConfiguration { MalNode = configuration };
            extension.InitAfterUserCreate();

            Console.WriteLine("Detect hardware: choose the modules in the scan dialog");
            extension.PreDetectHardware();
            foreach (MemoryNode system in configuration.Systems)
            {
                Console.WriteLine(system.Type + " system: intIpAddress " + Address(system));
            }

            foreach (MemoryNode system in configuration.Systems)
            {
                system.Channels.Add(new MemoryChannel { DataType = DataType.SignedInteger32 });
            }
            extension.PostDetectHardware();
            PrintChannels("after detect", configuration);

            extension.PreSyncHardware();
            configuration.Channels.Add(new MemoryChannel { DataType = DataType.SignedInteger32 });
            extension.PostSyncHardware();
            PrintChannels("after sync", configuration);

            List<IMalNode> gates = new List<IMalNode>(configuration.Systems.FindAll(s => s.Type == "Gate"));
            if (gates.Count == 0)
            {
                gates.Add(configuration.AddSystem("Gate"));
            }
            Console.WriteLine("Function Scan: choose a module in the scan dialog");
            try
            {
                string error = GateSystem.FunctionScan(gates.ToArray());
                Console.WriteLine("FunctionScan returned \"" + error + "\"");
                if (error.Length == 0) Console.WriteLine("first Gate system: intIpAddress " + Address((MemoryNode)gates[0]));
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR: FunctionScan failed: " + e.Message);
            }

            MemoryNode packet = new MemoryNode("Packet");
            PacketGate packetGate = new PacketGate { MalNode = packet };
            packetGate.InitAfterUserCreate();
            EditParameter(packet, "SampleRate", 100, 200, packetGate.ValidateSampleRate);
            EditParameter(packet, "Name", 1, 2, packetGate.ValidateName);
        }

        static string Address(MemoryNode node)
        {
            uint ip = (uint)node.Parameters["intIpAddress"];
            return ip + " (" + new IPAddress(new byte[] { (byte)(ip >> 24), (byte)(ip >> 16), (byte)(ip >> 8), (byte)ip }) + ")";
        }

        static void PrintChannels(string step, IMalNode node)
        {
            foreach (IMalChannel channel in node.GetChannelList())
            {
                Console.WriteLine("channel " + step + ": " + channel.DataType);
            }
        }

        /// <summary> A parameter edit: the new value is taken only when the validator answers "" </summary>
        static void EditParameter(MemoryNode node, string name, double oldValue, double newValue, Func<double, string> validate)
        {
            string answer = validate(newValue);
            node.SetParameter(name, answer.Length == 0 ? newValue : oldValue);
            Console.WriteLine(name + " " + oldValue + " -> " + newValue + ": validator says \"" + answer + "\", value is " + node.Parameters[name]);
        }
    }
}
