// Stand-in for Unity's legacy networking (Unity is not rebuilt here): one peer over TCP on the
// address typed in. Events and RPCs are queued and handed out on the main thread by Dispatch, which
// the player loop calls once a frame.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RPCMode { Others }
    public enum NetworkConnectionError { ConnectionFailed }
    public enum NetworkDisconnection { LostConnection }
    public struct NetworkMessageInfo { }
    public class RPCAttribute : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    public struct NetworkPlayer
    {
        public string ipAddress => "127.0.0.1";
    }

    public static class Network
    {
        public static NetworkPlayer player;
        static TcpListener listener;
        internal static TcpClient peer;
        static readonly ConcurrentQueue<(string target, string method, object[] args)> messages = new();

        public static bool HavePublicAddress() => false;
        public static void InitializeSecurity() { }

        public static void InitializeServer(int connections, int port, bool useNat)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Post(null, "OnServerInitialized");
            TcpListener waiting = listener;
            Task.Run(() =>
            {
                TcpClient client = waiting.AcceptTcpClient();
                Post(null, "OnPlayerConnected");
                Read(client, "OnPlayerDisconnected");
            });
        }

        public static void Connect(string ip, int port) => Task.Run(() =>
        {
            TcpClient client = new TcpClient();
            try { client.Connect(ip, port); }
            catch (Exception) { Post(null, "OnFailedToConnect", NetworkConnectionError.ConnectionFailed); return; }
            Post(null, "OnConnectedToServer");
            Read(client, "OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
        });

        /// <summary>Closes this side; the peer is told, this side is not.</summary>
        public static void Disconnect()
        {
            TcpClient closing = peer;
            peer = null;
            closing?.Close();
            listener?.Stop();
            listener = null;
        }

        static void Read(TcpClient client, string closed, params object[] args)
        {
            peer = client;
            try
            {
                StreamReader reader = new StreamReader(client.GetStream());
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    string[] parts = line.Split('\t');
                    Post(parts[0], parts[1], parts.Skip(2).ToArray());
                }
            }
            catch (Exception) { }
            if (peer == client)
            {
                peer = null;
                Post(null, closed, args);
            }
        }

        static void Post(string target, string method, params object[] args) => messages.Enqueue((target, method, args));

        /// <summary>Hands each queued message to the components of its object, or of every object.</summary>
        public static void Dispatch()
        {
            while (messages.TryDequeue(out var m))
                foreach (GameObject o in GameObject.all.ToArray())
                    if (m.target == null || o.name == m.target) o.SendMessage(m.method, m.args);
        }
    }

    /// <summary>Sends an RPC as one line to the peer, which calls it on its object of the same name.</summary>
    public class NetworkView : Behaviour
    {
        public void RPC(string name, RPCMode mode, params object[] args)
        {
            StreamWriter writer = new StreamWriter(Network.peer.GetStream());
            writer.WriteLine(string.Join("\t", args.Prepend(name).Prepend(gameObject.name)));
            writer.Flush();
        }
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkServer
    {
        /// <summary>The legacy Network class keeps no server state beside its own.</summary>
        public static void Reset() { }
    }
}
