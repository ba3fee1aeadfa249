// Stand-in for the game's own version server, which is not among the sources: it sits on the network object (the
// loopback transport runs the server side in-process), answers a client's update request that carries the right
// password with the version it holds, and takes a new version from NewServerData sent with that password.
using FishNet.Connection;
using FishNet.Managing;
using FishNet.Transporting;
using GARMERO.NetWork;
using UnityEngine;

namespace GameServer
{
    public class VersionServer : MonoBehaviour
    {
        public const string UpdateRequest = "请求更新信息";

        public string PassWord;
        public VersionData Version;
        private NetworkManager _networkManager;

        private void Awake()
        {
            _networkManager = GetComponent<NetworkManager>();
            _networkManager.ServerManager.RegisterBroadcast<ClientMessage>(OnClientMessage);
            _networkManager.ServerManager.RegisterBroadcast<NewServerData>(OnNewServerData);
        }

        private void OnDestroy()
        {
            _networkManager.ServerManager.UnregisterBroadcast<ClientMessage>(OnClientMessage);
            _networkManager.ServerManager.UnregisterBroadcast<NewServerData>(OnNewServerData);
        }

        private void OnClientMessage(NetworkConnection connection, ClientMessage message, Channel channel)
        {
            if (message.PassWord != PassWord)
            {
                Debug.LogWarning("VersionServer: wrong password from client " + connection.ClientId);
                return;
            }

            if (message.MessageType == UpdateRequest)
                _networkManager.ServerManager.Broadcast(connection, Version);
        }

        private void OnNewServerData(NetworkConnection connection, NewServerData data, Channel channel)
        {
            if (data.PassWord == PassWord)
                Version = data.VersionData;
        }
    }
}
