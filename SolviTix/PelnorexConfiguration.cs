namespace SolviTix
{
    using IPETRONIK.IPEmotion.Acquisition.MalApi;
    using IPETRONIK.Shared.Types;
    using System.Collections.Generic;
    using System.Net;
    using NetworkScan;

    public class PelnorexConfiguration : IMalConfigurationExtensionV2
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
        /// Runs before detection so each scanned module already has a system with its address when
        /// hardware is detected.
        /// </summary>
        public void PreDetectHardware()
        {
            // scan for devices in network and add a gate-system for every device found
            global::NetworkScan.NetworkScan scanner = new global::NetworkScan.NetworkScan(200, 0);
            List<Device> scanResult = scanner.GetDevices();
            // Adds one system per module found. An empty scan adds none, and running this again
            // adds another system for every module found.
            foreach(Device device in scanResult) {
                
                // parses ip adress
                var address = System.Net.IPAddress.Parse(device.IPv4Address).GetAddressBytes();
                
                // convert to uint
                uint ip = address[3];
	            // The first octet goes in the high byte, the same packing the scan function uses,
	            // so "intIpAddress" has one layout however it was set.
	            ip += (System.Convert.ToUInt32(address[2]) << 8 );
	            ip += (System.Convert.ToUInt32(address[1]) << ( 8 * 2 ) );
	            ip += (System.Convert.ToUInt32(address[0]) << ( 8 * 3 ) );
                
                // adds and initializes gate-system
                IMalNode gateSystem = ((IMalConfiguration)malNode).AddSystem("Gate");
                // The new system exists before its address is set, so the parameter goes on the
                // node that was just added.
                gateSystem.SetParameter("intIpAddress", ip);
            }
        
        }

        /// <summary>
        /// Detection can create channels with other data types, so every channel is set to double
        /// afterwards.
        /// </summary>
        public void PostDetectHardware()
        {
            // set data type to double at post detect
            List<IMalChannel> channels = malNode.GetChannelList();
            foreach(IMalChannel channel in channels) {
                channel.DataType = DataType.DoubleFloatingPoint;
            }
        }

        public void PreInitHardware()
        {
            // nothing to do at pre init
        }

        public void PostInitHardware()
        {
            // nothing to do at post init
        }

        public void PreResetHardware()
        {
            // nothing to do at pre reset
        }

        public void PostResetHardware()
        {
            // nothing to do at post reset
        }

        public void PreSyncHardware()
        {
            // nothing to do at pre sync
        }

        /// <summary>
        /// Sync can replace or add channels, so the double data type is applied again to the whole
        /// list.
        /// </summary>
        public void PostSyncHardware()
        {
            // set data type to double at post sync
            List<IMalChannel> channels = malNode.GetChannelList();
            foreach(IMalChannel channel in channels) {
                channel.DataType = DataType.DoubleFloatingPoint;
            }
        }    

        public void PreExitConfiguration()
        {
            // nothing to do at pre exit
        }

        public void PostExitConfiguration()
        {
            // nothing to do at post exit
        }

        public void PreStartAcquisition()
        {
            // nothing to do at pre start acq
        }

        public void PostStartAcquisition()
        {
            // nothing to do at post start acq
        }

        public void PreStopAcquisition()
        {
            // nothing to do at pre stop acq
        }

        public void PostStopAcquisition()
        {
            // nothing to do at post stop acq
            
        }
    }
}
