// Stand-in for Microsoft.Xna.Framework.Net (the Xbox LIVE network session), which MonoGame does not have.
// A small working replacement: a session carries the game's packets between two copies of the game
// over TCP, at the address of the settings XNALIVE_HOST (default: localhost, this machine) and
// XNALIVE_PORT (default: 3074). The host listens there; Find and Join connect there.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Net
{
    /// <summary>
    /// XNA's NetworkSessionType also has Local, SystemLink and Ranked; this stub has only
    /// PlayerMatch, and Create and Find ignore the type they are given.
    /// </summary>
    public enum NetworkSessionType { PlayerMatch }

    /// <summary>
    /// XNA also has an Ended state; here a session is only ever in Lobby or Playing.
    /// </summary>
    public enum NetworkSessionState { Lobby, Playing }

    /// <summary>
    /// XNA also offers None, Reliable, InOrder and Chat; SendData here ignores the option, and
    /// every packet goes in order over the one TCP connection.
    /// </summary>
    public enum SendDataOptions { ReliableInOrder }

    /// <summary>
    /// XNA has further reasons, such as Disconnected; here the joining side raises HostEndedSession
    /// whenever its connection stops reading, whatever the cause, and the host side never raises
    /// SessionEnded.
    /// </summary>
    public enum NetworkSessionEndReason { HostEndedSession }

    public class PacketWriter : BinaryWriter
    {
        public PacketWriter() : base(new MemoryStream()) { }

        public void Write(Vector2 value)
        {
            Write(value.X);
            Write(value.Y);
        }

        // What the writer holds; the writer is empty again afterwards.
        internal byte[] Take()
        {
            Flush();
            MemoryStream stream = (MemoryStream)BaseStream;
            byte[] data = stream.ToArray();
            stream.SetLength(0);
            return data;
        }
    }

    public class PacketReader : BinaryReader
    {
        public PacketReader() : base(new MemoryStream()) { }

        public int Length => (int)BaseStream.Length;

        public int Position
        {
            get => (int)BaseStream.Position;
            set => BaseStream.Position = value;
        }

        public Vector2 ReadVector2() => new Vector2(ReadSingle(), ReadSingle());

        internal void Fill(byte[] data)
        {
            MemoryStream stream = (MemoryStream)BaseStream;
            stream.SetLength(0);
            stream.Write(data, 0, data.Length);
            stream.Position = 0;
        }
    }

    public class NetworkGamer : Gamer
    {
        internal readonly NetworkSession Session;

        internal NetworkGamer(NetworkSession session, string gamertag, bool isHost)
        {
            Session = session;
            Gamertag = gamertag;
            IsHost = isHost;
        }

        public bool IsHost { get; }

        public virtual bool IsLocal => false;

        public bool IsReady { get; internal set; }
    }

    public class LocalNetworkGamer : NetworkGamer
    {
        readonly Queue<(byte[] Data, NetworkGamer Sender)> inbox = new Queue<(byte[], NetworkGamer)>();

        internal LocalNetworkGamer(NetworkSession session, bool isHost) : base(session, Environment.UserName, isHost) { }

        public override bool IsLocal => true;

        // Seen by the peer.
        public new bool IsReady
        {
            get => base.IsReady;
            set
            {
                base.IsReady = value;
                Session.Send(NetworkSession.Ready, writer => writer.Write(value));
            }
        }

        public bool IsDataAvailable => inbox.Count > 0;

        // To every gamer in the session, this one included.
        public void SendData(PacketWriter data, SendDataOptions options) => SendData(data, options, null);

        public void SendData(PacketWriter data, SendDataOptions options, NetworkGamer recipient)
        {
            byte[] packet = data.Take();
            if (recipient == null || recipient.IsLocal)
            {
                Deliver(packet, this);
            }
            if (recipient == null || !recipient.IsLocal)
            {
                Session.Send(NetworkSession.Data, writer =>
                {
                    writer.Write(packet.Length);
                    writer.Write(packet);
                });
            }
        }

        public int ReceiveData(PacketReader data, out NetworkGamer sender)
        {
            (byte[] packet, NetworkGamer from) = inbox.Dequeue();
            data.Fill(packet);
            sender = from;
            return packet.Length;
        }

        internal void Deliver(byte[] packet, NetworkGamer sender) => inbox.Enqueue((packet, sender));
    }

    public class GamerCollection<T> : ReadOnlyCollection<T> where T : NetworkGamer
    {
        internal GamerCollection(List<T> gamers) : base(gamers) { }
    }

    public class AvailableNetworkSession
    {
        internal AvailableNetworkSession(string hostGamertag)
        {
            HostGamertag = hostGamertag;
        }

        public string HostGamertag { get; }
    }

    public class AvailableNetworkSessionCollection : ReadOnlyCollection<AvailableNetworkSession>, IDisposable
    {
        internal AvailableNetworkSessionCollection(List<AvailableNetworkSession> sessions) : base(sessions) { }

        public void Dispose() { }
    }

    public class GamerJoinedEventArgs : EventArgs
    {
        internal GamerJoinedEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; }
    }

    public class GamerLeftEventArgs : EventArgs
    {
        internal GamerLeftEventArgs(NetworkGamer gamer)
        {
            Gamer = gamer;
        }

        public NetworkGamer Gamer { get; }
    }

    public class NetworkSessionEndedEventArgs : EventArgs
    {
        internal NetworkSessionEndedEventArgs(NetworkSessionEndReason endReason)
        {
            EndReason = endReason;
        }

        public NetworkSessionEndReason EndReason { get; }
    }

    public sealed class NetworkSession : IDisposable
    {
        // What goes over the connection: a kind byte, then its body.
        const byte Hello = 1, JoinRequest = 2, Welcome = 3;
        internal const byte Data = 4, Ready = 5, State = 6;

        readonly List<LocalNetworkGamer> localGamers = new List<LocalNetworkGamer>();
        readonly List<NetworkGamer> remoteGamers = new List<NetworkGamer>();
        readonly List<NetworkGamer> allGamers = new List<NetworkGamer>();
        // What the connection's thread received, applied by Update() on the game's thread.
        readonly ConcurrentQueue<Action> received = new ConcurrentQueue<Action>();
        readonly object gate = new object();
        TcpListener listener;
        TcpClient peer;
        BinaryWriter peerOut;

        NetworkSession(bool isHost)
        {
            IsHost = isHost;
            LocalGamers = new GamerCollection<LocalNetworkGamer>(localGamers);
            RemoteGamers = new GamerCollection<NetworkGamer>(remoteGamers);
            AllGamers = new GamerCollection<NetworkGamer>(allGamers);
            LocalNetworkGamer local = new LocalNetworkGamer(this, isHost);
            localGamers.Add(local);
            allGamers.Add(local);
        }

        public event EventHandler<GamerJoinedEventArgs> GamerJoined;
        public event EventHandler<GamerLeftEventArgs> GamerLeft;
        public event EventHandler<NetworkSessionEndedEventArgs> SessionEnded;

        public bool IsHost { get; }
        public NetworkGamer Host { get; private set; }
        public GamerCollection<LocalNetworkGamer> LocalGamers { get; }
        public GamerCollection<NetworkGamer> RemoteGamers { get; }
        public GamerCollection<NetworkGamer> AllGamers { get; }
        public NetworkSessionState SessionState { get; private set; }
        public bool IsDisposed { get; private set; }
        public bool IsEveryoneReady => allGamers.TrueForAll(gamer => gamer.IsReady);

        bool IsOpen => !IsDisposed && SessionState == NetworkSessionState.Lobby && peer == null;

        /// <summary>
        /// Unlike XNA, which enforces maxGamers, this stub ignores both limits: a session holds the
        /// host and at most one remote gamer, the first joiner while the lobby is open.
        /// </summary>
        public static NetworkSession Create(NetworkSessionType sessionType, int maxLocalGamers, int maxGamers)
        {
            NetworkSession session = new NetworkSession(true);
            session.Host = session.localGamers[0];
            session.listener = new TcpListener(Address(), Port());
            session.listener.Start();
            new Thread(session.Accept) { IsBackground = true }.Start();
            return session;
        }

        /// <summary>
        /// Unlike XNA, searchProperties are ignored and at most one session is found, the one at
        /// the configured address; a failed connection or read gives an empty collection instead of
        /// an error.
        /// </summary>
        public static AvailableNetworkSessionCollection Find(NetworkSessionType sessionType, int maxLocalGamers, object searchProperties)
        {
            List<AvailableNetworkSession> found = new List<AvailableNetworkSession>();
            try
            {
                using (TcpClient client = Connect())
                {
                    BinaryReader input = new BinaryReader(client.GetStream());
                    input.ReadByte();
                    string hostGamertag = input.ReadString();
                    if (input.ReadBoolean())
                    {
                        found.Add(new AvailableNetworkSession(hostGamertag));
                    }
                }
            }
            catch (SocketException) { }
            catch (IOException) { }
            return new AvailableNetworkSessionCollection(found);
        }

        public static NetworkSession Join(AvailableNetworkSession availableSession)
        {
            TcpClient client = Connect();
            BinaryReader input = new BinaryReader(client.GetStream());
            BinaryWriter output = new BinaryWriter(client.GetStream());
            input.ReadByte();
            string hostGamertag = input.ReadString();
            input.ReadBoolean();
            output.Write(JoinRequest);
            output.Write(Environment.UserName);
            // A host that is full, playing or gone closes here instead of welcoming.
            if (input.ReadByte() != Welcome)
            {
                client.Dispose();
                // XNA reports a failed join with NetworkSessionJoinException; this stub throws
                // IOException here, and a host that cannot be reached surfaces as a
                // SocketException from Connect.
                throw new IOException("The session is no longer available.");
            }
            NetworkSession session = new NetworkSession(false);
            NetworkGamer host = new NetworkGamer(session, hostGamertag, true) { IsReady = input.ReadBoolean() };
            session.SessionState = (NetworkSessionState)input.ReadInt32();
            session.Host = host;
            session.remoteGamers.Add(host);
            session.allGamers.Insert(0, host);
            session.peer = client;
            session.peerOut = output;
            client.ReceiveTimeout = 0;
            new Thread(() =>
            {
                session.Read(input, host);
                session.received.Enqueue(() => session.SessionEnded?.Invoke(session, new NetworkSessionEndedEventArgs(NetworkSessionEndReason.HostEndedSession)));
            }) { IsBackground = true }.Start();
            return session;
        }

        // Delivers what was received, raises the session's events and applies the peer's flags and state.
        public void Update()
        {
            while (!IsDisposed && received.TryDequeue(out Action apply))
            {
                apply();
            }
        }

        /// <summary>
        /// XNA lets only the host call StartGame and raises GameStarted; this stub has neither the
        /// check nor the event and only sets the state and sends it to the peer, and EndGame
        /// likewise raises no GameEnded.
        /// </summary>
        public void StartGame()
        {
            SessionState = NetworkSessionState.Playing;
            Send(State, writer => writer.Write((int)SessionState));
        }

        public void EndGame()
        {
            SessionState = NetworkSessionState.Lobby;
            Send(State, writer => writer.Write((int)SessionState));
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;
            listener?.Stop();
            lock (gate)
            {
                peer?.Dispose();
                peerOut = null;
            }
        }

        internal void Send(byte kind, Action<BinaryWriter> body)
        {
            lock (gate)
            {
                if (peerOut == null)
                {
                    return;
                }
                try
                {
                    peerOut.Write(kind);
                    body(peerOut);
                    peerOut.Flush();
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        // One connection to the host: a finder reads the hello and leaves; a joiner asks to join.
        void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkGamer remote;
                BinaryReader input = new BinaryReader(client.GetStream());
                try
                {
                    BinaryWriter output = new BinaryWriter(client.GetStream());
                    output.Write(Hello);
                    output.Write(Host.Gamertag);
                    output.Write(IsOpen);
                    if (input.ReadByte() != JoinRequest)
                    {
                        return;
                    }
                    remote = new NetworkGamer(this, input.ReadString(), false);
                    lock (gate)
                    {
                        if (!IsOpen)
                        {
                            return;
                        }
                        peer = client;
                        peerOut = output;
                        output.Write(Welcome);
                        output.Write(Host.IsReady);
                        output.Write((int)SessionState);
                    }
                }
                catch (IOException)
                {
                    return;
                }
                received.Enqueue(() =>
                {
                    remoteGamers.Add(remote);
                    allGamers.Add(remote);
                    GamerJoined?.Invoke(this, new GamerJoinedEventArgs(remote));
                });
                Read(input, remote);
                lock (gate)
                {
                    peer = null;
                    peerOut = null;
                }
                received.Enqueue(() =>
                {
                    remoteGamers.Remove(remote);
                    allGamers.Remove(remote);
                    GamerLeft?.Invoke(this, new GamerLeftEventArgs(remote));
                });
            }
        }

        // Reads what the peer sends until its connection closes.
        void Read(BinaryReader input, NetworkGamer remote)
        {
            try
            {
                while (true)
                {
                    byte kind = input.ReadByte();
                    if (kind == Data)
                    {
                        byte[] packet = input.ReadBytes(input.ReadInt32());
                        received.Enqueue(() => localGamers[0].Deliver(packet, remote));
                    }
                    else if (kind == Ready)
                    {
                        bool ready = input.ReadBoolean();
                        received.Enqueue(() => remote.IsReady = ready);
                    }
                    else if (kind == State)
                    {
                        NetworkSessionState state = (NetworkSessionState)input.ReadInt32();
                        received.Enqueue(() => SessionState = state);
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
        }

        static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        static IPAddress Address()
        {
            IPAddress[] addresses = Dns.GetHostAddresses(Setting("XNALIVE_HOST", "localhost"));
            return Array.Find(addresses, address => address.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
        }

        static int Port() => int.Parse(Setting("XNALIVE_PORT", "3074"));

        static TcpClient Connect()
        {
            TcpClient client = new TcpClient(Address().AddressFamily) { ReceiveTimeout = 2000 };
            client.Connect(Address(), Port());
            return client;
        }
    }
}
