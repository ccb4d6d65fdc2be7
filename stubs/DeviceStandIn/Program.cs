// STAND-IN for the network modules: starts ModuleStandIn with the modules given on the command line.
using System;
using System.Collections.Generic;
using System.Threading;

namespace DeviceStandIn
{
    static class Program
    {
        /// <summary> Arguments: one "address,MAC,serial number" per module, the address in 127.0.0.0/8. </summary>
        static void Main(string[] args)
        {
            List<Module> modules = new List<Module>();
            foreach (string arg in args)
            {
                string[] parts = arg.Split(',');
                modules.Add(new Module { Address = parts[0], MACAddress = parts[1], SerialNumber = parts[2] });
                Console.WriteLine("module " + parts[1] + " (" + parts[2] + ") at " + parts[0]);
            }
            new ModuleStandIn(modules);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
