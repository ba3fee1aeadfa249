// Stand-in for FishNet NetworkManager with client/server managers over a loopback transport: server side in-process, messages serialized, delivered next frame.
using System;
using System.Collections.Generic;
using FishNet.Broadcast;
using FishNet.Connection;
using FishNet.Managing.Client;
using FishNet.Managing.Server;
using FishNet.Serializing;
using FishNet.Transporting;
using UnityEngine;

namespace FishNet.Managing
{
    public class NetworkManager : MonoBehaviour
    {
        private ClientManager _clientManager;
        private ServerManager _serverManager;

        public ClientManager ClientManager => _clientManager ??= new ClientManager(this);
        public ServerManager ServerManager => _serverManager ??= new ServerManager(this);

        private void OnDestroy()
        {
            _clientManager?.StopConnection();
        }
    }

    internal static class LoopbackTransport
    {
        private static readonly List<Action> Pending = new List<Action>();
        private static bool _hooked;

        internal static void Enqueue(Action delivery)
        {
            if (!_hooked)
            {
                _hooked = true;
                FrameLoop.Update += Tick;
            }

            Pending.Add(delivery);
        }

        // Runs what was queued before this frame; what those queue runs next frame.
        private static void Tick()
        {
            if (Pending.Count == 0) return;
            var batch = Pending.ToArray();
            Pending.Clear();
            foreach (var delivery in batch)
            {
                try
                {
                    delivery();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        // Uses the generated writer/reader when registered; otherwise the value goes across as is.
        internal static object Pack<T>(T message)
        {
            var write = GenericWriter<T>.Write;
            if (write == null) return message;
            var writer = new Writer();
            write(writer, message);
            return writer.GetBuffer();
        }

        internal static T Unpack<T>(object packed)
        {
            var read = GenericReader<T>.Read;
            if (packed is byte[] bytes && read != null) return read(new Reader(bytes));
            return (T)packed;
        }
    }

    internal sealed class BroadcastHandlers
    {
        private readonly Dictionary<Type, List<Delegate>> _byType = new Dictionary<Type, List<Delegate>>();

        internal void Add<T>(Delegate handler)
        {
            if (!_byType.TryGetValue(typeof(T), out var list)) _byType[typeof(T)] = list = new List<Delegate>();
            if (!list.Contains(handler)) list.Add(handler);
        }

        internal void Remove<T>(Delegate handler)
        {
            if (_byType.TryGetValue(typeof(T), out var list)) list.Remove(handler);
        }

        internal Delegate[] Get<T>()
        {
            return _byType.TryGetValue(typeof(T), out var list) ? list.ToArray() : Array.Empty<Delegate>();
        }
    }
}

namespace FishNet.Managing.Client
{
    public class ClientManager
    {
        private readonly NetworkManager _networkManager;
        private readonly BroadcastHandlers _handlers = new BroadcastHandlers();
        private LocalConnectionState _state;

        internal ClientManager(NetworkManager networkManager)
        {
            _networkManager = networkManager;
        }

        public event Action<ClientConnectionStateArgs> OnClientConnectionState;

        public bool Started => _state == LocalConnectionState.Started;

        public bool StartConnection(string address, ushort port)
        {
            if (_state != LocalConnectionState.Stopped) return false;
            SetState(LocalConnectionState.Starting);
            LoopbackTransport.Enqueue(() =>
            {
                if (_state != LocalConnectionState.Starting || _networkManager == null) return;
                if (!(address == "localhost" || System.Net.IPAddress.TryParse(address, out var ip) && System.Net.IPAddress.IsLoopback(ip)))
                {
                    // Only this machine's loopback server answers: elsewhere the connection fails, as to an unreachable server.
                    Debug.Log("FishNet loopback: no server at " + address + ":" + port);
                    SetState(LocalConnectionState.Stopped);
                    return;
                }
                Debug.Log("FishNet loopback: client connected (" + address + ":" + port + ")");
                // The client connects even though no server was ever started, unlike FishNet,
                // where a client connects only to a server that is listening.
                _networkManager.ServerManager.ClientConnected();
                SetState(LocalConnectionState.Started);
            });
            return true;
        }

        public bool StopConnection()
        {
            if (_state == LocalConnectionState.Stopped || _state == LocalConnectionState.Stopping) return false;
            bool wasStarted = _state == LocalConnectionState.Started;
            SetState(LocalConnectionState.Stopping);
            if (wasStarted) _networkManager.ServerManager.ClientDisconnected();
            SetState(LocalConnectionState.Stopped);
            return true;
        }

        public void RegisterBroadcast<T>(Action<T, Channel> handler, bool requireAuthentication = true) where T : struct, IBroadcast
        {
            _handlers.Add<T>(handler);
        }

        public void UnregisterBroadcast<T>(Action<T, Channel> handler) where T : struct, IBroadcast
        {
            _handlers.Remove<T>(handler);
        }

        public void Broadcast<T>(T message, Channel channel = Channel.Reliable) where T : struct, IBroadcast
        {
            if (!Started)
            {
                Debug.LogWarning("Cannot send broadcast to server because client is not active.");
                return;
            }

            var packed = LoopbackTransport.Pack(message);
            var server = _networkManager.ServerManager;
            LoopbackTransport.Enqueue(() => server.Receive<T>(packed, channel));
        }

        internal void Receive<T>(object packed, Channel channel)
        {
            if (!Started) return;
            var message = LoopbackTransport.Unpack<T>(packed);
            foreach (var handler in _handlers.Get<T>())
                ((Action<T, Channel>)handler)(message, channel);
        }

        private void SetState(LocalConnectionState state)
        {
            _state = state;
            OnClientConnectionState?.Invoke(new ClientConnectionStateArgs(state, 0));
        }
    }
}

namespace FishNet.Managing.Server
{
    public class ServerManager
    {
        private readonly NetworkManager _networkManager;
        private readonly BroadcastHandlers _handlers = new BroadcastHandlers();
        private int _nextClientId;
        private NetworkConnection _loopbackClient;

        internal ServerManager(NetworkManager networkManager)
        {
            _networkManager = networkManager;
        }

        public Dictionary<int, NetworkConnection> Clients { get; } = new Dictionary<int, NetworkConnection>();

        /// <summary>
        /// requireAuthentication is ignored here. In FishNet, when it is true, the server drops
        /// such broadcasts from clients that have not authenticated.
        /// </summary>
        public void RegisterBroadcast<T>(Action<NetworkConnection, T, Channel> handler, bool requireAuthentication = true) where T : struct, IBroadcast
        {
            _handlers.Add<T>(handler);
        }

        public void UnregisterBroadcast<T>(Action<NetworkConnection, T, Channel> handler) where T : struct, IBroadcast
        {
            _handlers.Remove<T>(handler);
        }

        public void Broadcast<T>(NetworkConnection connection, T message, bool requireAuthenticated = true, Channel channel = Channel.Reliable)
            where T : struct, IBroadcast
        {
            if (connection == null || !connection.IsActive || connection != _loopbackClient) return;
            var packed = LoopbackTransport.Pack(message);
            var client = _networkManager.ClientManager;
            LoopbackTransport.Enqueue(() => client.Receive<T>(packed, channel));
        }

        public void Broadcast<T>(T message, bool requireAuthenticated = true, Channel channel = Channel.Reliable) where T : struct, IBroadcast
        {
            if (_loopbackClient != null) Broadcast(_loopbackClient, message, requireAuthenticated, channel);
        }

        internal void ClientConnected()
        {
            _loopbackClient = new NetworkConnection(_nextClientId++);
            Clients[_loopbackClient.ClientId] = _loopbackClient;
        }

        internal void ClientDisconnected()
        {
            if (_loopbackClient == null) return;
            _loopbackClient.IsActive = false;
            Clients.Remove(_loopbackClient.ClientId);
            _loopbackClient = null;
        }

        internal void Receive<T>(object packed, Channel channel)
        {
            var sender = _loopbackClient;
            if (sender == null) return;
            var message = LoopbackTransport.Unpack<T>(packed);
            foreach (var handler in _handlers.Get<T>())
                ((Action<NetworkConnection, T, Channel>)handler)(sender, message, channel);
        }
    }
}
