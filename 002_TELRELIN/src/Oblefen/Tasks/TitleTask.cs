/*
 * Drives the login sequence. It connects to a login server and sends an account or invite-ID
 * login. On an entry-world reply it connects to the map server and sends a map login, and on
 * success it adds MainTask and releases itself. Each send step points m_lateUpdateHandler at an
 * idle method that LateUpdate calls every frame to watch NetworkTask's connection status. A failed
 * or dropped connection, or a rejected login, clears the handler and shows the title window again.
 */
using System;
using UnityEngine;
using TELRELIN;
using TELRELIN.GameData;
using TELRELIN.Network;
using TELRELIN.Tasks;
using TELRELIN.Tasks.Base;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

namespace Oblefen.Tasks
{
    public class TitleTask : TELRELIN.Tasks.Base.Task
    {
        public const byte MAX_RECONNECT_CNT = 3;

        /// <summary>
        /// Credentials from send_C2A_RequestConnect are kept for the later login packets and passed
        /// on to MainTask after the map login succeeds.
        /// </summary>
        private string m_pAccount = string.Empty;
        private string m_pPW = string.Empty;
        private int m_nSid;

        private string m_pTime = string.Empty;
        private string m_pTicket = string.Empty;
        /// <summary>
        /// The login id received in A2C_EntryWorld, which is sent back in C2M_MapLogin together
        /// with oldAccount.
        /// </summary>
        private long m_tempLoginID;
        private string oldAccount = string.Empty;

        private string m_sInviteID = string.Empty;
        private string m_sPassword = string.Empty;

        /// <summary>
        /// The polling step run once per LateUpdate. Null means the task is waiting on a protocol
        /// message or sitting idle at the title window.
        /// </summary>
        private delegateMethod m_lateUpdateHandler = null;

        /// <summary>
        /// When true, OnAddTask skips the title window, and the flag is handed on to the new
        /// MainTask.
        /// </summary>
        public bool is_reconnect;
        public byte reconnectcnt;

        /// <summary>
        /// HandleMessage expects a ProtocolBase in Param for this ID.
        /// </summary>
        public const int Message_Protocol = 20000;		//このタスクが受け取るプロトコル番号

        public TitleTask(int priority)
            : base(TaskType.TitleTask, priority)
        {
            this.is_reconnect = false;
            this.reconnectcnt = 0;
        }
        public TitleTask(int priority, bool be_reconnect)
            : base(TaskType.TitleTask, priority)
        {
            this.is_reconnect = be_reconnect;
            this.reconnectcnt = 0;
        }

        #region base overrides
        public override void OnAddTask()
        {
            // Clears the handler so a new or re-added task does not poll a step left over from an
            // earlier run.
            m_lateUpdateHandler = null;

            if (!this.is_reconnect)
            {
                ShowTitleWnd();
            }
        }

        public override void OnRelease()
        {
            DestroyTitleWnd();
            m_lateUpdateHandler = null;
        }

        public override void LateUpdate()
        {
            if (m_lateUpdateHandler != null)
            {
                m_lateUpdateHandler();
            }
        }

        public override System.Object HandleMessage(Message msg)
        {
            if (msg.ID == Message_Protocol)
            {
                // The cast relies on the sender putting a ProtocolBase in Param. Protocol IDs
                // other than the three below are ignored.
                ProtocolBase recvproto = (ProtocolBase)msg.Param;

                //取出し
                if (recvproto.ID == ProtocolID.M2C_MapLogin)
                {
                    M2C_MapLogin protocol = new M2C_MapLogin();
                    protocol.Unpack(recvproto.Data);

                    this.receive_M2C_MapLogin(protocol);
                }
                else if (recvproto.ID == ProtocolID.A2C_EntryWorld)
                {
                    A2C_EntryWorld protocol = new A2C_EntryWorld();
                    protocol.Unpack(recvproto.Data);

                    this.receive_A2C_EntryWorld(protocol);
                }
                else if (recvproto.ID == ProtocolID.A2C_Login)
                {
                    A2C_Login protocol = new A2C_Login();
                    protocol.Unpack(recvproto.Data);

                    this.receive_A2C_Login(protocol);
                }
            }
            // Always returns null, so PostMessage callers never get a result from this task.
            return null;
        }
        #endregion

        private void DisConnectAct()
        {
            // Releasing only flags this task and MainTask. The scheduler calls OnRelease and
            // removes them at the end of its LateUpdate.
            GData.ReleaseTask(this);

            MainTask m_pMainTask = (MainTask)GData.GetTask(TaskType.MainTask);
            if (m_pMainTask != null)
            {
                GData.ReleaseTask(m_pMainTask);
            }

            m_lateUpdateHandler = null;
        }

        #region Login Server
        void idle_C2A_RequestConnect()
        {
            NetworkTask m_pNetworkTask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);

            // IDLE and Connecting keep waiting. Connected sends the login once, and the send
            // switches the handler so the packet is not sent again next frame.
            switch (m_pNetworkTask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                    break;

                case ConnectStatus.Connecting:
                    break;

                case ConnectStatus.Connected:
                    // The invite-ID login is used only when both the invite ID and its password
                    // are non-empty; otherwise the plain account login is sent.
                    if (m_sInviteID != string.Empty && m_sPassword != string.Empty)
                    {
                        send_C2A_LoginByInviteID();
                    }
                    else
                    {
                        send_C2A_Login();
                    }
                    break;

                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    m_lateUpdateHandler = null;
                    ShowTitleWnd();
                    break;
            }
        }

        void idle_C2A_Login()
        {
            NetworkTask m_pNetworkTask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);

            switch (m_pNetworkTask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                    break;

                case ConnectStatus.Connecting:
                    break;

                // After the packet is sent, Connected just keeps waiting, because the result
                // arrives through HandleMessage as A2C_EntryWorld or A2C_Login.
                case ConnectStatus.Connected:
                    break;

                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    m_lateUpdateHandler = null;
                    ShowTitleWnd();
                    break;
            }
        }

        public void send_C2A_RequestConnect(int nServerID, string pAccount, string pPW = "", string pTime = "", string pTicket = "", string sInviteID = "", string sPassword = "")
        {
            m_pAccount = pAccount;
            m_pPW = pPW;
            m_nSid = nServerID;

            m_pTime = pTime;
            m_pTicket = pTicket;

            m_sInviteID = sInviteID;
            m_sPassword = sPassword;

            // The connection table entry is keyed by the LOGIN_SERVER base plus the server id, so
            // server 3 reads entry LOGIN_SERVER + 3. The same entry is read twice, once for the IP
            // and once for the port.
            string pIP = TELRELIN.GameData._CONNECTION_.GetData((uint)((uint)GData.NETWORK_SERVERTYPE.LOGIN_SERVER + (uint)nServerID)).pIP;
            ushort wPort = TELRELIN.GameData._CONNECTION_.GetData((uint)((uint)GData.NETWORK_SERVERTYPE.LOGIN_SERVER + (uint)nServerID)).wPort;

            Debug.Log("Connecting to " + pIP);
            // PostMessage delivers the reconnect request to NetworkTask right away, with the
            // address, port and 10f. LateUpdate then polls for the result through
            // idle_C2A_RequestConnect.
            GData.PostMessage(TaskType.NetworkTask,
                              NetworkTask.MessageHandle_Reconnect,
                              new MessageObject_ConnectServer(pIP, wPort, 10f));

            m_lateUpdateHandler = idle_C2A_RequestConnect;
        }

        public void send_C2A_Login()
        {
            // Sends the stored credentials with a fixed version check string and the notify token,
            // then waits in idle_C2A_Login for the server reply.
            NetworkTask.PostPacket(new C2A_Login()
            {
                pAccount = m_pAccount,
                pPwd = m_pPW,
                pTime = m_pTime,
                pTicket = m_pTicket,
                pVersionCheck = "OOMSVersionId.1.0.6"
            ,
                pNotifyToken = GData.g_NotifyToken,
                notifyTokenPlatform = (byte)GData.g_NotifyTokenType
            });

            m_lateUpdateHandler = idle_C2A_Login;
        }

        public void send_C2A_LoginByInviteID()
        {
            Debug.Log("send_C2A_LoginByInviteID");
            NetworkTask.PostPacket( new C2A_LoginByInviteID() {
                pAccount = m_pAccount
              , pPwd = m_pPW
              , pTime = m_pTime
              , pTicket = m_pTicket
              , pVersionCheck = "OOMSVersionId.1.0.6"
              , pNotifyToken = GData.g_NotifyToken
              , notifyTokenPlatform = (byte)GData.g_NotifyTokenType
              , pInviteID = m_sInviteID
              , pPassword = m_sPassword
            } );

            m_lateUpdateHandler = idle_C2A_Login;
        }

        private void receive_A2C_EntryWorld(A2C_EntryWorld protocol)
        {
            Debug.Log("A2C_EntryWorld");

            // The token is written and saved only when it is missing or differs from the account
            // in the reply.
            string oldAccountToken = PlayerPrefs.GetString("AccountToken");
            if (oldAccountToken == string.Empty || oldAccountToken != protocol.pAccount)
            {
                PlayerPrefs.SetString("AccountToken", protocol.pAccount);
                PlayerPrefs.Save();
            }
            // oldAccount and login_id are kept here because send_C2M_RequestMapLogin reads them
            // later.
            this.oldAccount = protocol.pOldAccount;
            GData.m_lLoginID = protocol.pAccount;
            m_tempLoginID = protocol.login_id;

            // A port of 0 starts no map connection, so the handler stays on idle_C2A_Login and
            // keeps watching the login connection.
            if (protocol.wPort != 0)
            {
                this.send_C2M_RequestConnect(protocol.pIP, protocol.wPort);
            }
        }

        private void receive_A2C_Login(A2C_Login protocol)
        {
            // A2C_Login is handled only as a failure. The tip text depends on uAct:
            // version-not-latest shows string 29 with a callback that opens a download page, an
            // illegal client shows the string keyed by that return code, and anything else shows
            // string 6.
            Debug.Log("login failed");

            if (protocol.uAct == (uint)E_RETURNTYPE.eRet_ClientVersionNotLatest)
            {
                new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(29u).pString, ResirectToDownLoadPage, null, string.Empty, string.Empty);
            }
            else if (protocol.uAct == (uint)E_RETURNTYPE.eRet_IlligalClient)
            {
                new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData((uint)E_RETURNTYPE.eRet_IlligalClient).pString, null, null, string.Empty, string.Empty);
            }
            else
            {
                new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(6u).pString, null, null, string.Empty, string.Empty);
            }

            // Closes the loading screen and disconnects before showing the title again. Clearing
            // the handler first keeps the idle step from reacting to the coming DisConnected
            // status with a second ShowTitleWnd.
            MainScreenEx.m_MainScreenEx.CloseLoading(null);

            GData.PostMessage(TaskType.NetworkTask, NetworkTask.MessageHandle_Disconnect, null);

            m_lateUpdateHandler = null;

            ShowTitleWnd();
        }
        #endregion

        #region Map Server
        public void send_C2M_RequestConnect(string pIP, ushort wPort)
        {
            // The map server address is stored in GData, where code outside this task can read it.
            GData.mapServerIP = pIP;
            GData.mapServerPort = wPort;

            GData.PostMessage(TaskType.NetworkTask,
                              NetworkTask.MessageHandle_Reconnect,
                              new MessageObject_ConnectServer(pIP, wPort, 10f));

            m_lateUpdateHandler = idle_C2M_RequestConnect;
        }

        void idle_C2M_RequestConnect()
        {
            NetworkTask m_pNetworkTask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);

            switch (m_pNetworkTask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                    break;

                case ConnectStatus.Connecting:
                    break;

                // Once connected to the map server, the map login is sent once, and the handler
                // moves on to idle_C2M_RequestMapLogin.
                case ConnectStatus.Connected:
                    send_C2M_RequestMapLogin();
                    break;

                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    m_lateUpdateHandler = null;
                    ShowTitleWnd();
                    break;
            }
        }

        public void send_C2M_RequestMapLogin()
        {
            NetworkTask.PostPacket(
                new C2M_MapLogin()
                { login_id = m_tempLoginID, oldAccount = oldAccount }
            );

            m_lateUpdateHandler = idle_C2M_RequestMapLogin;
        }

        void idle_C2M_RequestMapLogin()
        {
            NetworkTask m_pNetworkTask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);

            switch (m_pNetworkTask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                    break;

                case ConnectStatus.Connecting:
                    break;

                case ConnectStatus.Connected:
                    break;

                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    m_lateUpdateHandler = null;
                    ShowTitleWnd();
                    break;
            }
        }

        void receive_M2C_MapLogin(M2C_MapLogin protocol)
        {
            // On success the player data is loaded and MainTask is added at priority 50 with the
            // stored credentials. This task is only flagged as released; the scheduler removes it
            // later in its LateUpdate.
            if (protocol.is_succeeded)
            {
                GData.PlayerParams.LoadSelfData(protocol.SelfData);

                //次シーン（メインへ遷移）
                GData.AddTask(new MainTask(50, this.is_reconnect, m_nSid, m_pAccount, m_pPW, m_pTime, m_pTicket));

                GData.ReleaseTask(this);

                m_lateUpdateHandler = null;
            }
            else
            {
                Debug.Log("Map login failed");
                GData.PostMessage(TaskType.NetworkTask, NetworkTask.MessageHandle_Disconnect, null);
                m_lateUpdateHandler = null;

                ShowTitleWnd();
            }
        }
        #endregion

        #region other
        public void ShowTitleWnd()
        {
            Debug.Log("ShowTitleWnd");

            // The main screen is built only when its static instance is null; later calls reuse
            // that instance and only reopen the login area.
            if (MainScreenEx.m_MainScreenEx == null)
            {
                // LoadObject strips the trailing slash and returns an instantiated copy, which is
                // then parented to the main panel at the origin.
                MainScreenEx cMainScreenEx = GData.dataLoadManager.LoadObject("MainScreenEx", "OOMGUI/MainScreenEx/").GetComponent<MainScreenEx>();
                cMainScreenEx.transform.parent = GData.m_MainPanel.transform;
                cMainScreenEx.transform.localPosition = new Vector3(0, 0, 0);
                cMainScreenEx.gameObject.SetActive(true);
                cMainScreenEx.ObjShow();
            }

            MainScreenEx.m_MainScreenEx.OpenLoginWndWithLoginArea();
        }

        public void DestroyTitleWnd()
        {
        }

        private void ResirectToDownLoadPage()
        {
            // A store page opens only for the TW version type, and which page depends on the
            // billing flag. Other version types do nothing.
            if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW)
            {
                if (GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
                {
                    Application.OpenURL("http://game.example");
                }
                else
                {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game&hl=zh-TW");
                }
            }
        }

        
        #endregion
    }
}
