// Stand-in for FishNet (FishNet.Transporting, FishNet.Connection, FishNet.Broadcast): channels, connection states, connections, the broadcast marker.
namespace FishNet.Transporting
{
    public enum Channel : byte
    {
        Reliable = 0,
        Unreliable = 1
    }

    public enum LocalConnectionState : byte
    {
        Stopped = 0,
        Starting = 1,
        Started = 2,
        Stopping = 3
    }

    public struct ClientConnectionStateArgs
    {
        public LocalConnectionState ConnectionState;
        public int TransportIndex;

        public ClientConnectionStateArgs(LocalConnectionState connectionState, int transportIndex)
        {
            ConnectionState = connectionState;
            TransportIndex = transportIndex;
        }
    }
}

namespace FishNet.Connection
{
    // A client as the server sees it.
    public class NetworkConnection
    {
        public int ClientId { get; }
        public bool IsActive { get; internal set; }

        internal NetworkConnection(int clientId)
        {
            ClientId = clientId;
            IsActive = true;
        }

        public override string ToString() => "Id [" + ClientId + "]";
    }
}

namespace FishNet.Broadcast
{
    public interface IBroadcast
    {
    }
}
