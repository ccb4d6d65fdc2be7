// STAND-IN: the acquisition host's MAL API is not to be had. These are only the members that
// the plug-in in SolviTix implements or calls, so that it builds and runs outside the host.
using System.Collections.Generic;

namespace IPETRONIK.Shared.Types
{
    /// <summary> Data type of a channel. </summary>
    public enum DataType
    {
        SignedInteger32,
        DoubleFloatingPoint
    }
}

namespace IPETRONIK.IPEmotion.Acquisition.MalApi
{
    using IPETRONIK.Shared.Types;

    /// <summary> A channel of a node. </summary>
    public interface IMalChannel
    {
        DataType DataType { get; set; }
    }

    /// <summary> A node of the configuration tree: the configuration itself, a system, ... </summary>
    public interface IMalNode
    {
        void SetParameter(string name, object value);
        List<IMalChannel> GetChannelList();
    }

    /// <summary> The configuration node, to which systems are added. </summary>
    public interface IMalConfiguration : IMalNode
    {
        IMalNode AddSystem(string systemType);
    }

    /// <summary> An extension the host attaches to a node. </summary>
    public interface IMalNodeExtension
    {
        void InitAfterUserCreate();
        void InitAfterLoad();
        void CleanupBeforeUserDelete();
        IMalNode MalNode { get; set; }
    }

    /// <summary> An extension of the configuration node, called around the host's steps. </summary>
    public interface IMalConfigurationExtensionV2 : IMalNodeExtension
    {
        void PreDetectHardware();
        void PostDetectHardware();
        void PreInitHardware();
        void PostInitHardware();
        void PreResetHardware();
        void PostResetHardware();
        void PreSyncHardware();
        void PostSyncHardware();
        void PreExitConfiguration();
        void PostExitConfiguration();
        void PreStartAcquisition();
        void PostStartAcquisition();
        void PreStopAcquisition();
        void PostStopAcquisition();
    }
}
