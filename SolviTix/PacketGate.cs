/*
 * Node extension that answers sample rate and name validation with a fixed text, leaves its
 * create, load and delete hooks empty, and only stores the node it is given.
 */
namespace SolviTix
{
    using IPETRONIK.IPEmotion.Acquisition.MalApi;

    public class PacketGate : IMalNodeExtension
    {
        private IMalNode malNode;
        /// <summary>
        /// The argument is never read, so every value gets the same non-empty reply.
        /// </summary>
        public string ValidateSampleRate(double newValue)
        {
            return "NotSetable";
        }

        public string ValidateName(double newValue)
        {
            return "NotSetable";
        }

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
    }
}
