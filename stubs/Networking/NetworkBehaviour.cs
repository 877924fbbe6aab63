// Stand-in for UNet's UnityEngine.Networking.NetworkBehaviour (no Unity here): base of networked scripts, for the
// weaver-generated code written out in src/. Host and client are one process, so a command or an RPC is read back
// from its NetworkWriter and handed to the delegate registered for its hash, on the object its netId names.
using System;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        protected delegate void CmdDelegate(NetworkBehaviour obj, NetworkReader reader);

        class Invoker
        {
            public Type invokeClass;
            public CmdDelegate func;
        }

        static readonly Dictionary<int, Invoker> s_Commands = new Dictionary<int, Invoker>();
        static readonly Dictionary<int, Invoker> s_Rpcs = new Dictionary<int, Invoker>();

        uint m_SyncVarDirtyBits;

        public bool isLocalPlayer
        {
            get
            {
                NetworkIdentity identity = GetComponent<NetworkIdentity>();
                return identity != null && identity.isLocalPlayer;
            }
        }

        // Every object here lives in the host's process, so it is on the server while the server runs.
        public bool isServer => NetworkServer.active;

        protected bool syncVarHookGuard { get; set; }

        protected uint syncVarDirtyBits => m_SyncVarDirtyBits;

        protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit)
        {
            if (EqualityComparer<T>.Default.Equals(value, fieldValue))
                return;
            fieldValue = value;
            m_SyncVarDirtyBits |= dirtyBit;
        }

        protected static void RegisterCommandDelegate(Type invokeClass, int cmdHash, CmdDelegate func)
        {
            s_Commands[cmdHash] = new Invoker { invokeClass = invokeClass, func = func };
        }

        protected static void RegisterRpcDelegate(Type invokeClass, int rpcHash, CmdDelegate func)
        {
            s_Rpcs[rpcHash] = new Invoker { invokeClass = invokeClass, func = func };
        }

        protected void SendCommandInternal(NetworkWriter writer, int channelId, string cmdName)
        {
            if (!NetworkClient.active || !NetworkServer.active)
            {
                Debug.LogError("Command " + cmdName + " has no server to reach.");
                return;
            }
            Deliver(writer, s_Commands, cmdName);
        }

        protected void SendRPCInternal(NetworkWriter writer, int channelId, string rpcName)
        {
            if (!NetworkServer.active)
            {
                Debug.LogError("RPC " + rpcName + " called without an active server.");
                return;
            }
            // The host's own client is the only one.
            if (NetworkServer.localClientActive)
                Deliver(writer, s_Rpcs, rpcName);
        }

        // The generated code writes: size slot (short), message type (short), hash (packed), netId, arguments.
        static void Deliver(NetworkWriter writer, Dictionary<int, Invoker> table, string name)
        {
            var reader = new NetworkReader(writer);
            reader.ReadInt16();
            reader.ReadInt16();
            int hash = (int)reader.ReadPackedUInt32();
            NetworkInstanceId netId = reader.ReadNetworkId();

            Invoker invoker;
            NetworkIdentity target = NetworkServer.FindLocalObject(netId);
            if (!table.TryGetValue(hash, out invoker) || target == null)
            {
                Debug.LogError("No receiver for " + name + " on netId " + netId + ".");
                return;
            }
            invoker.func((NetworkBehaviour)target.GetComponent(invoker.invokeClass), reader);
        }

        public virtual bool OnSerialize(NetworkWriter writer, bool initialState)
        {
            return false;
        }

        public virtual void OnDeserialize(NetworkReader reader, bool initialState)
        {
        }
    }
}
