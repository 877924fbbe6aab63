// Stand-in for UNet's UnityEngine.Networking.MessageBase (no Unity here): a message that writes and reads itself.
namespace UnityEngine.Networking
{
    public abstract class MessageBase
    {
        public virtual void Deserialize(NetworkReader reader)
        {
        }

        public virtual void Serialize(NetworkWriter writer)
        {
        }
    }
}
