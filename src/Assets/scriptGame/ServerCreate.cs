/*
 * Sets up a two-player match over Unity's legacy Network API: one instance hosts with CreateServer
 * and the other joins with Connect_Server. Connection and disconnection callbacks switch the UI
 * panels and set the static desk flags OnlineP and Server. Step strings go out through the static
 * SendStepToOthers, which needs Start to have run first. They arrive in the SendStep RPC, which
 * finds the piece named at the source square and hands the target to WhiteQueen.toPoint.
 */
using Assets.scriptGame.unit;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Assets.scriptGame
{
    [RequireComponent(typeof(NetworkView))]
    public class ServerCreate : MonoBehaviour {
        private const int NETWORK_PORT = 4585;
        /// <summary>
        /// Passed as the connection limit to InitializeServer, so one host serves up to two peers.
        /// </summary>
        private const int MAX_CONNECTIONS = 2;

        public Text IPadress;
        public Text inteIP;     public Text inteIP1;     public Text inteIP2;    public Text inteIP3;
        public GameObject panelLoad,panelload2;      public GameObject netunet;
        public GameObject BTN;  public GameObject TEX;

        /// <summary>
        /// Static copy of netunet set in Start, so the static SendStepToOthers() can reach a NetworkView;
        /// calling SendStepToOthers() before Start throws.
        /// </summary>
        private static GameObject networkObject;
        private bool USE_NAT;
        private string remoteServer = "127.0.0.1";

        void Start(){
            networkObject = netunet;
        }

        public void getIP() {
            // The label shows the local address either way; USE_NAT only matters as the NAT flag
            // later given to InitializeServer, so getIP must run before CreateServer or NAT stays
            // off.
            USE_NAT = !Network.HavePublicAddress();
            if (USE_NAT){
                IPadress.text = "IP SERVER: " + Network.player.ipAddress;
            }
            else{
                IPadress.text = "IP SERVER: " + Network.player.ipAddress;
            }
        }
        /// <summary>
        /// The desk flags are set right after the call, before OnServerInitialized confirms that
        /// the server is listening.
        /// </summary>
        public void CreateServer() {
            Network.InitializeSecurity();
            Network.InitializeServer(MAX_CONNECTIONS, NETWORK_PORT, USE_NAT);
            desk.Server = true;
            desk.OnlineP = true;
        }

        void OnServerInitialized(){
            BTN.SetActive(false);
            TEX.SetActive(true);
        }

        void OnFailedToConnect(NetworkConnectionError error){ }
        /// <summary>
        /// Runs on the host when a client leaves: the host closes the session and goes back to the
        /// main menu.
        /// </summary>
        void OnPlayerDisconnected(){
            Network.Disconnect();
            BTN.SetActive(true);
            TEX.SetActive(false);
            desk.OnlineP = false;
            desk.Server = false;
            panelLoad.SetActive(false);
            panelload2.SetActive(false);
            Camera.main.GetComponent<desk>().MainMenu.SetActive(true);
            Camera.main.GetComponent<desk>().ShowFSB();
        }
        /// <summary>
        /// Runs on the client when its link to the host ends, and restores the same menu state as
        /// on the host side.
        /// </summary>
        void OnDisconnectedFromServer(NetworkDisconnection info){
            NetworkServer.Reset();
            BTN.SetActive(true);
            TEX.SetActive(false);
            desk.OnlineP = false;
            desk.Server = false;
            panelLoad.SetActive(false);
            panelload2.SetActive(false);
            Camera.main.GetComponent<desk>().MainMenu.SetActive(true);
            Camera.main.GetComponent<desk>().ShowFSB();
        }

        void OnPlayerConnected() {
            panelLoad.SetActive(false);
            panelload2.SetActive(false);
            desk.gamepanel.SetActive(true);
        }
        void OnConnectedToServer(){
            desk.OnlineP = true;
            BTN.SetActive(true);
            TEX.SetActive(false);
            panelLoad.SetActive(false);
            panelload2.SetActive(false);
            desk.gamepanel.SetActive(true);
        }

        public void Connect_Server(){
                remoteServer = inteIP.text + "." + inteIP1.text + "." + inteIP2.text + "." + inteIP3.text;
                Network.Connect(remoteServer, NETWORK_PORT);              
        }

        public static void SendStepToOthers(string step) {
            // RPCMode.Others delivers to every peer except the caller, so the sender applies its
            // own step locally.
            networkObject.GetComponent<NetworkView>().RPC("SendStep", RPCMode.Others, step);
            desk.Send = false;
        }

        [RPC]
        void SendStep(string step, NetworkMessageInfo info){
            // A step is four characters plus an optional fifth; any other length is dropped.
            if (step == null || step.Length < 4 || step.Length > 5){
                return;
            }
            // With "e7e8q", Newp becomes "q" and step becomes "e7e8".
            if (step.Length == 5){
                MoveBase.BotObmen = true;
                MoveBase.Newp = step.Substring(4);
                step = step.Remove(4,1);
            }
            int X = 0,Y=0;
            // For "e2e4", S is "e2" (the source passed to converter.convert) and C is "e4" (the
            // target given to toPoint).
            string C = step.Substring(2);
            string S = step.Remove(2, step.Length - 2);
            converter.convert(S, out X, out Y);
            // Coordinates outside either dimension of unitOnDesk are ignored rather than indexed.
            if (X < 0 || Y < 0 || X >= desk.unitOnDesk.GetLength(0) || Y >= desk.unitOnDesk.GetLength(1)){
                return;
            }
            GameObject Obj;
            // unitOnDesk holds object names; if no object has that name, the step is ignored.
            if (GameObject.Find(desk.unitOnDesk[X, Y]))
            {
                Obj = GameObject.Find(desk.unitOnDesk[X, Y]);
            }else {
                return;
            }
            WhiteQueen.toPoint(C, Obj);
        }

        public void Disconecting(){
            // Does nothing when no online game is active.
            if (desk.OnlineP){
                Network.Disconnect();
                BTN.SetActive(true);  TEX.SetActive(false);
                desk.OnlineP = false; desk.Server = false;
                panelLoad.SetActive(false);
                panelload2.SetActive(false);
                Camera.main.GetComponent<desk>().MainMenu.SetActive(true);
                Camera.main.GetComponent<desk>().ShowFSB();
            }
        }
        void OnApplicationQuit(){
            Network.Disconnect();
        }
    }
}
