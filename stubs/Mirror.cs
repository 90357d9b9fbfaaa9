// Stand-in for the Mirror networking library (Mirror): the host's side of the game in one
// process, with no transport. [Command] and [ClientRpc] methods run where they are called,
// as a host runs its own calls; the start plays the remote player's side.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace Mirror
{
    /// <summary>
    /// The networking state sits in static fields and properties that are assigned directly, and
    /// player ids come from a counter that Shutdown resets, so the ids start again at 1.
    /// </summary>
    public class CommandAttribute : Attribute { }

    public class ClientRpcAttribute : Attribute { }

    public class NetworkBehaviour : MonoBehaviour
    {
        /// <summary>
        /// In this stub these are stored on each behaviour and set only by AddPlayerForConnection,
        /// whereas in Mirror they are read from the object's NetworkIdentity.
        /// </summary>
        public uint netId { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
        public bool isClientOnly { get; internal set; }
    }

    // One connected player, holding the player object it was given.
    public class NetworkConnection
    {
        public GameObject identity;
    }

    public static class NetworkServer
    {
        public static bool active;
        public static NetworkConnection localConnection;
        public static Dictionary<uint, GameObject> spawned = new Dictionary<uint, GameObject>();
        static uint lastNetId;

        public static void Shutdown()
        {
            active = false;
            localConnection = null;
            spawned = new Dictionary<uint, GameObject>();
            lastNetId = 0;
        }

        public static void AddPlayerForConnection(NetworkConnection conn, GameObject player)
        {
            uint id = ++lastNetId;
            conn.identity = player;
            spawned[id] = player;
            foreach (NetworkBehaviour b in player.GetComponents<NetworkBehaviour>())
            {
                b.netId = id;
                b.isLocalPlayer = conn == localConnection;
                b.isClientOnly = !active;
            }
        }
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;

        public void StartHost()
        {
            NetworkServer.active = true;
            NetworkServer.localConnection = new NetworkConnection();
            OnServerAddPlayer(NetworkServer.localConnection);
        }

        public virtual void OnServerAddPlayer(NetworkConnection conn)
        {
            NetworkServer.AddPlayerForConnection(conn, Instantiate(playerPrefab));
        }

        public virtual void OnServerDisconnect(NetworkConnection conn)
        {
            Destroy(conn.identity);
            conn.identity = null;
        }
    }

    public class NetworkManagerHUD : MonoBehaviour
    {
        /// <summary>
        /// This stub draws nothing, unlike Mirror, whose HUD shows host and client buttons while
        /// showGUI is true.
        /// </summary>
        public bool showGUI = true;
    }

    public class NetworkWriter
    {
        readonly MemoryStream stream = new MemoryStream();

        public byte[] ToArray() => stream.ToArray();
        void WriteByte(int value) => stream.WriteByte((byte)value);

        public void WriteSingle(float value) => stream.Write(BitConverter.GetBytes(value));
        public void WriteBoolean(bool value) => WriteByte(value ? 1 : 0);
        public void WritePackedInt32(int value) => WritePackedUInt32((uint)((value << 1) ^ (value >> 31)));
        public void WritePackedUInt32(uint value)
        {
            for (; value >= 0x80; value >>= 7) WriteByte((int)(value & 0x7F) | 0x80);
            WriteByte((int)value);
        }
        public void WriteVector3(Vector3 value) { WriteSingle(value.x); WriteSingle(value.y); WriteSingle(value.z); }
        public void WriteQuaternion(Quaternion value) { WriteSingle(value.x); WriteSingle(value.y); WriteSingle(value.z); WriteSingle(value.w); }

        // The length plus one, 0 for null, then the UTF-8 bytes.
        public void WriteString(string value)
        {
            if (value == null) { WritePackedUInt32(0); return; }
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            WritePackedUInt32((uint)bytes.Length + 1);
            stream.Write(bytes);
        }

        public void WriteGameObject(GameObject value)
        {
            NetworkBehaviour identity = value == null ? null : value.GetComponent<NetworkBehaviour>();
            WritePackedUInt32(identity == null ? 0 : identity.netId);
        }
    }

    public class NetworkReader
    {
        readonly byte[] buffer;
        public int Position;
        public int Length => buffer.Length;

        public NetworkReader(byte[] bytes) { buffer = bytes; }

        byte[] ReadBytes(int count)
        {
            if (count < 0 || count > Length - Position) throw new EndOfStreamException("Reading " + count + " bytes past the end of " + Length);
            byte[] bytes = buffer[Position..(Position + count)];
            Position += count;
            return bytes;
        }

        public float ReadSingle() => BitConverter.ToSingle(ReadBytes(4));
        public bool ReadBoolean() => ReadBytes(1)[0] != 0;
        public int ReadPackedInt32()
        {
            uint zigzag = ReadPackedUInt32();
            return (int)(zigzag >> 1) ^ -(int)(zigzag & 1);
        }
        public uint ReadPackedUInt32()
        {
            uint value = 0;
            for (int shift = 0; ; shift += 7)
            {
                byte b = ReadBytes(1)[0];
                value |= (uint)(b & 0x7F) << shift;
                if (b < 0x80) return value;
            }
        }
        public Vector3 ReadVector3() => new Vector3(ReadSingle(), ReadSingle(), ReadSingle());
        public Quaternion ReadQuaternion() => new Quaternion(ReadSingle(), ReadSingle(), ReadSingle(), ReadSingle());
        public string ReadString()
        {
            uint length = ReadPackedUInt32();
            return length == 0 ? null : Encoding.UTF8.GetString(ReadBytes((int)length - 1));
        }
        public GameObject ReadGameObject() => NetworkServer.spawned.TryGetValue(ReadPackedUInt32(), out GameObject found) ? found : null;
    }
}
