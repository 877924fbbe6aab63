// Stand-in for UNet's UnityEngine.Networking.Types.NetworkAccessToken (no Unity here): the relay token of a match;
// valid when it holds a non-zero byte.
namespace UnityEngine.Networking.Types
{
    public class NetworkAccessToken
    {
        public byte[] array;

        public NetworkAccessToken()
        {
        }

        public NetworkAccessToken(byte[] array)
        {
            this.array = array;
        }

        public bool IsValid()
        {
            if (array == null)
                return false;
            foreach (byte b in array)
                if (b != 0)
                    return true;
            return false;
        }
    }
}
