/*
 * Runs a FishNet client that asks a server for version information. Initialize instantiates
 * ConnectPrefab and hooks the connection-state event and the VersionData broadcast; this must
 * happen before Connect or DisConnect, which use the NetworkManager found there. Once the
 * connection reaches Started, a ClientMessage carrying PassWord is broadcast. The VersionData
 * reply is shown through IGameMessageManager and the client then disconnects.
 */
using FishNet.Connection;
using FishNet.Managing;
using FishNet.Transporting;
using GARMERO;
using GARMERO.Frame;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace GARMERO.NetWork
{
    [CreateAssetMenu(fileName = "ConnectManager", menuName = "GARMEROFrame/Manager/ConnectManager", order = 1)]
    public class ConnectManager : ManagerBase<ConnectManager>, IConnectManager
    {
        public string PassWord = "YOUR_PASSWORD";
        public string IP = "www.game-server.example";
        public ushort Port = 7770;
        public GameObject ConnectPrefab;
        GameObject _connectGo;
        NetworkManager _networkManager;
        [Inject] IGameMessageManager _gameMessageManager;
        public override void Initialize()
        {
            base.Initialize();
            ConnectInit();
        }

        public void ConnectInit()
        {
            // Each call instantiates a new copy of the prefab, and the prefab must carry a
            // NetworkManager component.
            _connectGo = Instantiate(ConnectPrefab);
            _networkManager = _connectGo.GetComponent<NetworkManager>();
            _networkManager.ClientManager.OnClientConnectionState += ClientManager_OnClientConnectionState;
            _networkManager.ClientManager.RegisterBroadcast<VersionData>(ReceiveSeverMessage);
            Debug_M.Log($"{this}:初始化网络:{IP}");
        }

        public bool Connect()
        {
            Debug_M.Log($"{this}:尝试连接服务器:{IP}");
            // Returns FishNet's result for starting the connection; the connection itself
            // completes later through the state event.
            return _networkManager.ClientManager.StartConnection(IP, Port);
        }

        public bool DisConnect()
        {
            return _networkManager.ClientManager.StopConnection();
        }

        private void ReceiveSeverMessage(VersionData versionData, Channel channel)
        {
            Debug_M.Log($"{this}:收到版本信息:{versionData.Version}");
            _gameMessageManager.Show(versionData);
            // The connection is dropped right after one version message is received.
            DisConnect();
        }

        private void ClientManager_OnClientConnectionState(ClientConnectionStateArgs args)
        {
            // This log runs on every state change, including Starting and Stopped, before the
            // check below.
            Debug_M.Log($"{this}:连接成功!");
            // Only the Started state continues on to send the request.
            if (args.ConnectionState != FishNet.Transporting.LocalConnectionState.Started)
            {
                return;
            }
            // The request carries no payload; Data is null.
            _networkManager.ClientManager.Broadcast(new ClientMessage("请求更新信息", PassWord, null));
            Debug_M.Log($"{this}:验证成功!请求更新信息");
        }
    }

}
