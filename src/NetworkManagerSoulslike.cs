/*
 * Extends Mirror's network manager so each connection that asks for a player gets a new instance
 * of the player prefab, registered as that connection's player; disconnects use the base handling.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Mirror.Examples.Pong
{
    [AddComponentMenu("")]
    public class NetworkManagerSoulslike : NetworkManager
    {
        GameObject player;

        #region Server System Callbacks

        public override void OnServerAddPlayer(NetworkConnection conn){

            player=Instantiate(playerPrefab);
            NetworkServer.AddPlayerForConnection(conn, player);
        }

        public override void OnServerDisconnect(NetworkConnection conn)
        {
            base.OnServerDisconnect(conn);
        }
        #endregion
    }
}
