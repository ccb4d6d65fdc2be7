// STAND-IN: a plain in-memory node of the kind the acquisition host hands to its extensions.
using System.Collections.Generic;
using IPETRONIK.Shared.Types;

namespace IPETRONIK.IPEmotion.Acquisition.MalApi
{
    public class MemoryChannel : IMalChannel
    {
        public DataType DataType { get; set; }
    }

    /// <summary>
    /// Keeps its parameters, the systems added to it and its channels. Its channel list holds
    /// its own channels and those of every system below it.
    /// </summary>
    public class MemoryNode : IMalConfiguration
    {
        public MemoryNode(string type)
        {
            Type = type;
        }

        public string Type { get; private set; }
        public Dictionary<string, object> Parameters { get; } = new Dictionary<string, object>();
        public List<MemoryNode> Systems { get; } = new List<MemoryNode>();
        public List<IMalChannel> Channels { get; } = new List<IMalChannel>();

        public void SetParameter(string name, object value)
        {
            Parameters[name] = value;
        }

        public List<IMalChannel> GetChannelList()
        {
            List<IMalChannel> channels = new List<IMalChannel>(Channels);
            foreach (MemoryNode system in Systems)
            {
                channels.AddRange(system.GetChannelList());
            }
            return channels;
        }

        public IMalNode AddSystem(string systemType)
        {
            MemoryNode system = new MemoryNode(systemType);
            Systems.Add(system);
            return system;
        }
    }
}
