/*
 * Tests the SolviTix extensions against MemoryNode trees. In these tests, PreDetectHardware and
 * FunctionScan take the modules picked in the scan dialog and write their addresses as uint
 * intIpAddress parameters. The post-detect and post-sync hooks turn SignedInteger32 channels into
 * DoubleFloatingPoint. The dialog is driven by Ui.Drive, queued before each call that shows it.
 */
using System.Linq;
using IPETRONIK.IPEmotion.Acquisition.MalApi;
using IPETRONIK.Shared.Types;
using NetworkScan;
using SolviTix;
using Xunit;

namespace Tests
{
    public class PluginTests
    {
        [Fact]
        public void PreDetectHardwareAddsAGateSystemPerChosenModuleAndChannelsEndUpDouble()
        {
            using (Ui.TwoModules())
            {
                MemoryNode configuration = new MemoryNode("Configuration");
                PelnorexConfiguration extension = new PelnorexConfiguration { MalNode = configuration };

                Ui.Drive(() => Ui.Select(Ui.Shown<ScanForm>(), "127.0.0.2", "127.0.0.3"), () => Ui.Click(Ui.Shown<ScanForm>(), "btnOK"));
                extension.PreDetectHardware();
                Assert.Equal(new object[] { 2130706434u, 2130706435u }, configuration.Systems.Select(s => s.Parameters["intIpAddress"]));
                Assert.All(configuration.Systems, s => Assert.Equal("Gate", s.Type));

                configuration.Systems.ForEach(s => s.Channels.Add(new MemoryChannel { DataType = DataType.SignedInteger32 }));
                extension.PostDetectHardware();
                // GetChannelList gathers the channels of both systems, so this checks that every
                // channel was converted.
                Assert.All(configuration.GetChannelList(), c => Assert.Equal(DataType.DoubleFloatingPoint, c.DataType));

                configuration.Systems[1].Channels.Add(new MemoryChannel { DataType = DataType.SignedInteger32 });
                extension.PostSyncHardware();
                // The channel added later to the second system is converted by PostSyncHardware,
                // giving three double channels in all.
                Assert.Equal(3, configuration.GetChannelList().Count(c => c.DataType == DataType.DoubleFloatingPoint));

                Ui.Drive(() => Ui.Click(Ui.Shown<ScanForm>(), "btnCancel"));
                extension.PreDetectHardware();
                // After Cancel, no system is added, and the two from before are not removed.
                Assert.Equal(2, configuration.Systems.Count);
            }
        }

        [Fact]
        public void FunctionScanSetsTheFirstNodesAddress()
        {
            using (Ui.TwoModules())
            {
                MemoryNode gate = new MemoryNode("Gate");
                Ui.Drive(() => Ui.Select(Ui.Shown<ScanForm>(), "127.0.0.3"), () => Ui.Click(Ui.Shown<ScanForm>(), "btnOK"));
                // An empty string means success, and only the first of the two nodes receives the
                // chosen module's address.
                Assert.Equal("", GateSystem.FunctionScan(new IMalNode[] { gate, new MemoryNode("Gate") }));
                Assert.Equal(2130706435u, gate.Parameters["intIpAddress"]);

                Ui.Drive(() => Ui.Click(Ui.Shown<ScanForm>(), "btnCancel"));
                Assert.Equal("No device found!", GateSystem.FunctionScan(new IMalNode[] { gate }));
                // After Cancel, FunctionScan reports the error and leaves the earlier address in
                // place.
                Assert.Equal(2130706435u, gate.Parameters["intIpAddress"]);
            }
        }

        [Fact]
        public void PacketGateValidatorsRefuse()
        {
            // No MalNode is set, and both validators refuse the values tried with "NotSetable".
            PacketGate packetGate = new PacketGate();
            Assert.Equal("NotSetable", packetGate.ValidateSampleRate(200));
            Assert.Equal("NotSetable", packetGate.ValidateName(2));
        }
    }
}
