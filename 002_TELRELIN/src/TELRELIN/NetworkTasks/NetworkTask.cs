/*
 * Runs the client's TCP connection as a task. It opens, replaces and closes a TcpEndPoint in
 * answer to messages, and drives it every LateUpdate. Each binary raised by the endpoint's
 * BinaryReceived event becomes a ProtocolBase, which is routed to the game task that handles it. A
 * Connect or Reconnect message starts a connection and installs NormalUpdate as the per-frame
 * cycle. From then on, LateUpdate calls Think on the endpoint and flushes the shared pollingData
 * list, while the endpoint's events update ConnectStatus. Outgoing packets arrive as
 * GlobalMessage_SendPacket messages, sent either directly or through PostPacket, and are written
 * only after a connect has installed that cycle.
 */
using System;
using System.Net.Sockets;
using TELRELIN.Tasks.Base;
using TELRELIN.Debug.Loggers;
using TELRELIN.Network;

namespace TELRELIN.NetworkTasks
{
	/// <summary>
	/// Task registered under TaskType.NetworkTask. Other code reaches it through GData messages,
	/// which HandleMessage answers, while LateUpdate advances the endpoint once a connection has
	/// been requested.
	/// </summary>
	public class NetworkTask : TELRELIN.Tasks.Base.Task
    {
		/// <summary>
		/// Current endpoint. Reconnect and ResetConnect replace it with a fresh instance, and each
		/// new instance has the same four handlers attached right after creation, which is what
		/// routes its events into this task.
		/// </summary>
		private TcpEndPoint net;
        /// <summary>
        /// Message IDs that HandleMessage answers. MessageHandle_Connect is also the message ID
        /// DeliveryPacket uses to hand login packets to TitleTask, so changing its value changes
        /// what TitleTask receives.
        /// </summary>
        public const int MessageHandle_Connect = 20000;
        public const int MessageHandle_Reconnect = 20001;
        public const int MessageHandle_ResetConnect = 20002;
        public const int MessageHandle_Disconnect = 20003;

        /// <summary>
        /// Message ID that MainTask receives for reconnect and null-character packets. It goes through
        /// GData.SendMessage instead of a direct method call.
        /// </summary>
        private const int MessageHandle_MainTaskItemList = 23000;

        /// <summary>
        /// Static, so one queue is shared by every NetworkTask instance. DispatchPollingData drains
        /// it.
        /// </summary>
        private static System.Collections.ArrayList pollingData = new System.Collections.ArrayList();

        /// <summary>
        /// Sends every queued packet as a GlobalMessage_SendPacket broadcast, but only while a
        /// FieldTask or an ATBBattleTask exists. Otherwise the queue is left untouched for a later
        /// call, such as the next NormalUpdate, so packets wait instead of being dropped.
        /// </summary>
        public void DispatchPollingData()
        {
            // Either task alone is enough, and short-circuit evaluation skips the second lookup
            // when a FieldTask is found.
            bool bDispatch = GData.TryGetTask(TELRELIN.Tasks.Base.TaskType.FieldTask) || GData.TryGetTask(TELRELIN.Tasks.Base.TaskType.ATBBattleTask);
            if (bDispatch)
            {
                // Each ArrayList element is cast to ProtocolBase by the foreach, so any other
                // object in the queue throws InvalidCastException.
                foreach (TELRELIN.Network.ProtocolBase Data in pollingData)
                {
                    UnityEngine.Debug.Log("DispatchPollingData");
                    // Broadcast rather than addressed to NetworkTask, so who receives it depends
                    // on how GData routes broadcasts. The return value of each send is ignored.
                    GData.SendMessage(TELRELIN.Tasks.Base.TaskType.Broadcast, Message.GlobalMessage_SendPacket, Data);
                }
                // The whole queue is emptied in one step after the loop, whatever each send
                // returned.
                pollingData.Clear();
            }
        }

		/// <summary>
		/// Written only by this class: Connecting when a connect starts, then Connected,
		/// FailedConnect or DisConnected from the endpoint callbacks. ResetConnect, Disconnect and
		/// OnException leave it unchanged, so it keeps the last value set until another event
		/// arrives.
		/// </summary>
		public ConnectStatus ConnectStatus
		{
			get;
			private set;
		}

		/// <summary>
		/// Per-frame hook run by LateUpdate. It is null until the first Connect or Reconnect
		/// message, then NormalUpdate from there on, because nothing in this class sets it back to
		/// null. HandleMessage also compares against it to decide whether a send is allowed.
		/// </summary>
		private delegateOnCycle OnCycle;

		
		/// <summary>
		/// Creates the first endpoint without connecting. Nothing runs per frame and sends are
		/// refused until a Connect or Reconnect message arrives.
		/// </summary>
		public NetworkTask(Int32 priority) : base(TaskType.NetworkTask, priority)
		{
			// Reconnect and ResetConnect repeat this exact wiring for their replacement endpoints,
			// so a handler added here must also be added in both of those places.
			net = new TcpEndPoint(false);
			net.Connected += OnConnect;
			net.BinaryReceived += OnRecvBinary;
			net.Excepted += OnException;
			net.Disconnected += OnDisconnect;

			OnCycle = null;
			
			// IDLE is set only here. Once a connect starts, the status never returns to it.
			ConnectStatus = ConnectStatus.IDLE;
		}
		
		/// <summary>
		/// Does nothing before a connect has been requested, because OnCycle is still null.
		/// </summary>
		public override void LateUpdate()
		{
			if(OnCycle != null)
			{
				OnCycle();
			}
		}

        /// <summary>
        /// Handles the endpoint's Connected event. The result picks one of two status values; this
        /// method neither retries nor starts the update cycle, which Connect has already installed.
        /// </summary>
        public void OnConnect(object sender, ConnectedEventArgs e)
        {
            TELRELIN.Debug.Loggers.UnityLogger.Instance.Notice("OnConnect:" + e.result.ToString());

            switch (e.result)
            {
                case ConnectedResult.Success:
                    // 链接服务器成功
                    ConnectStatus = ConnectStatus.Connected;
                    return;
					
                // Every result other than Success counts as a failed connect.
                default:
                    // 链接服务器失败
                    ConnectStatus = ConnectStatus.FailedConnect;
                    return;
            }
		}
		
        /// <summary>
        /// Only records the status. OnCycle keeps running, so Think is still called on this
        /// endpoint each frame, and the send check in HandleMessage still passes because it looks
        /// at OnCycle, not at the status.
        /// </summary>
        public void OnDisconnect(object sender, TELRELIN.Network.DisconnectedEventArgs e)
        {
            TELRELIN.Debug.Loggers.UnityLogger.Instance.Notice("disconnected from server");
            ConnectStatus = ConnectStatus.DisConnected;
        }

        /// <summary>
        /// Unwraps the byte array and passes it to RecvBinary, which is public and can also be
        /// called with bytes from any other source.
        /// </summary>
        public void OnRecvBinary(object sender, BinaryReceivedEventArgs e)
        {
            RecvBinary(e.binary);
        }

        /// <summary>
        /// Builds the packet object handed to DeliveryPacket. Only the protocol ID is extracted
        /// here; Data is given the complete array as received, and the handlers read the payload
        /// themselves.
        /// </summary>
        public void RecvBinary(byte[] binary)
        {
            // A new ProtocolBase is made for each packet, so this class never reuses an object a
            // handler has received.
            ProtocolBase protocolBase = new ProtocolBase();
            // An ID with no matching case still reaches DeliveryPacket and ends in its default
            // branch.
            protocolBase.ID = ProtocolBase.UnpackProtocolID(binary);
            protocolBase.Data = binary;

            // Routing happens before RecvBinary returns, so a direct-call handler finishes inside
            // the receive callback.
            DeliveryPacket(ref protocolBase);
        }

        /// <summary>
        /// Logs a fixed line only. The exception details in e are not recorded, and ConnectStatus
        /// is not changed.
        /// </summary>
        public void OnException(object sender, ExceptionEventArgs e)
        {
            TELRELIN.Debug.Loggers.UnityLogger.Instance.Notice("network task: error");
        }

		/// <summary>
		/// Per-frame cycle installed by Connect and Reconnect. Think runs on the current endpoint
		/// before DispatchPollingData, so queued data is flushed after the endpoint has been
		/// advanced for this frame.
		/// </summary>
		private void NormalUpdate()
		{
			this.net.Think();
            // 数据派发，在主场景和战斗场景时候才能进行派发
            this.DispatchPollingData();
		}

		/// <summary>
		/// Answers the five message IDs below, and every other ID falls through to return null.
		/// Only GlobalMessage_SendPacket can produce a non-null result, and only once the cycle is
		/// running.
		/// </summary>
		public override object HandleMessage (Message msg)
		{
			switch (msg.ID) 
			{
                case Message.GlobalMessage_SendPacket:

	    			// Param must be a ProtocolBase. Any other type throws InvalidCastException
	    			// here, before the connection check.
	    			ProtocolBase ProtocolBase = (ProtocolBase)msg.Param;

                    // Delegate equality compares target and method. It is true once Connect or
                    // Reconnect has set OnCycle to this instance's NormalUpdate, and false before
                    // any connect. It ignores ConnectStatus, so a send while Connecting or after a
                    // disconnect still reaches SendProtocol.
                    if (this.OnCycle == new delegateOnCycle(this.NormalUpdate))
                    {
                        // Passes back whatever SendProtocol returns, as object. A refused send
                        // breaks out instead, and the caller gets null.
                        return this.net.SendProtocol(ProtocolBase);
                    }
				break;
                
                case MessageHandle_Connect:
				{
					// Param must be a MessageObject_ConnectServer, or the cast throws.
					MessageObject_ConnectServer Param = (MessageObject_ConnectServer)msg.Param;

                    TELRELIN.Debug.Loggers.UnityLogger.Instance.Notice("start connecting to server");
					// Set before StartConnect, so a result the endpoint reports, even during
					// StartConnect, overwrites Connecting instead of being overwritten by it.
					ConnectStatus = ConnectStatus.Connecting;
					
					// The seconds value is scaled and truncated to whole milliseconds: a timeout
					// of 2.5 gives 2500.
					net.StartConnect(
						Param.ipaddress, Param.port,
						(int)(Param.timeout * 1000)				// 超时时间，单位为毫秒
					);
					// Installed after StartConnect, so from the next LateUpdate on Think drives
					// the connection and sends are allowed. A second Connect message reuses the
					// same endpoint instead of replacing it as Reconnect does.
					OnCycle = new delegateOnCycle(this.NormalUpdate);
				}
				break;

                // Same steps as Connect, except that the current endpoint is discarded first, so
                // the connect always starts on a fresh endpoint.
                case MessageHandle_Reconnect:
                    {
                        if (this.net != null)
                        {
                            // Close, then one last Think on the old endpoint. Once replaced it
                            // gets no further Think calls, because NormalUpdate only drives
                            // this.net.
                            this.net.CloseConnect();
                            this.net.Think();
                        }

                        this.net = new TcpEndPoint(false);
                        this.net.Connected += OnConnect;
                        this.net.BinaryReceived += OnRecvBinary;
                        this.net.Excepted += OnException;
                        this.net.Disconnected += OnDisconnect;

                        MessageObject_ConnectServer Param = (MessageObject_ConnectServer)msg.Param;

                        TELRELIN.Debug.Loggers.UnityLogger.Instance.Notice("start connecting to server");
                        ConnectStatus = ConnectStatus.Connecting;

                        net.StartConnect(
                            Param.ipaddress, Param.port,
                            (int)(Param.timeout * 1000)				// 超时时间，单位为毫秒
                        );
                        OnCycle = new delegateOnCycle(this.NormalUpdate);
                    }
                    break;

                // Swaps in a fresh, unconnected endpoint without starting a connect. OnCycle and
                // ConnectStatus keep their values, so after an earlier connect NormalUpdate goes
                // on calling Think on the new endpoint, and sends still pass the SendPacket check.
                case MessageHandle_ResetConnect:
                    {
                        this.net.CloseConnect();
                        this.net.Think();

                        this.net = new TcpEndPoint(false);
                        this.net.Connected += OnConnect;
                        this.net.BinaryReceived += OnRecvBinary;
                        this.net.Excepted += OnException;
                        this.net.Disconnected += OnDisconnect;
                    }
                    break;

                // Closes the current endpoint and advances it once, but keeps the same instance.
                // ConnectStatus changes only if the endpoint raises Disconnected, and a later
                // Connect message reuses this endpoint.
                case MessageHandle_Disconnect:
                    {
                        this.net.CloseConnect();
                        this.net.Think();
                    }
                    break;
			}

            // Reached by every case that breaks, a refused send included, and by any unhandled
            // message ID.
            return null;
		}


		
		/// <summary>
		/// Sends a protocol by addressing this task through GData, so it reaches HandleMessage
		/// under Message.GlobalMessage_SendPacket and is subject to the same polling check.
		/// </summary>
		public static
		object PostPacket(TELRELIN.Network.ProtocolBase protocolBase)
        {
            // Static, so callers need no NetworkTask reference. The result is whatever
            // GData.PostMessage returns.
            return GData.PostMessage(TaskType.NetworkTask, Message.GlobalMessage_SendPacket, protocolBase);          
		}

        /// <summary>
        /// Routes one packet by its ID. In most cases it calls the MainTask handler directly and
        /// silently drops the packet when MainTask is absent. Login packets and the reconnect pair
        /// go through GData messages instead, the disconnect notice releases tasks, and IDs without
        /// a case are only logged.
        /// </summary>
        private void DeliveryPacket(ref ProtocolBase protocolBase)
        {
             // Both lookups run for every packet instead of being cached, so a task created or
             // released between packets is seen at the next one. The as cast gives null when the
             // task is missing or is not of the expected Oblefen type.
             Oblefen.Tasks.MainTask MainTask = GData.GetTask(TaskType.MainTask) as Oblefen.Tasks.MainTask;
             Oblefen.Tasks.TitleTask TitleTask = GData.GetTask(TaskType.TitleTask) as Oblefen.Tasks.TitleTask;
             // Each MainTask case follows one pattern: call the handler, usually of the same name,
             // with the packet, or do nothing if MainTask is null. A new protocol needs its own
             // case here, otherwise it only reaches the log.
             switch (protocolBase.ID)
             { 
                 case ProtocolID.M2C_Note:
                     if (MainTask != null)
                     {
                         MainTask.M2C_Note(protocolBase);
                     }
                     break;

                 // The three login-stage IDs share one route to TitleTask.
                 case ProtocolID.M2C_MapLogin:
                 case ProtocolID.A2C_EntryWorld:
                 case ProtocolID.A2C_Login:
                     // Sent through GData whether or not the TitleTask lookup found a task. All
                     // three use MessageHandle_Connect as the message ID, so the receiver can only
                     // tell them apart by the packet's own ID.
                     GData.SendMessage(TaskType.TitleTask, NetworkTask.MessageHandle_Connect, protocolBase);
                    break;

                 case ProtocolID.M2C_SelfData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SelfData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_Items:
                     if (MainTask != null)
                     {
                         MainTask.M2C_Items(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UpdateItem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_Talk:
                     if (MainTask != null)
                     {
                         MainTask.M2C_Talk(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_HeroData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_HeroData(protocolBase);
                     }
                     break;

				 case ProtocolID.M2C_ChangeFriend:
					if(MainTask != null)
					{
						MainTask.M2C_ChangeFriend(protocolBase);
					}
					break;

                 case ProtocolID.M2C_UpdateHero:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateHero(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_HeroLvUp:
                     if (MainTask != null)
                     {
                         MainTask.M2C_HeroLvUp(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_HeroLearnSpecialSkill:
                     if (MainTask != null)
                     {
                         MainTask.M2C_HeroLearnSpecialSkill(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GiveQuestData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GiveQuestData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_PointsData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_PointsData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SummonHero:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SummonHero(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RuneData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RuneData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UpdateRuneData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateRuneData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeGold:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeGold(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeAP:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeAP(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_LevelUpRune:
                     if (MainTask != null)
                     {
                         MainTask.M2C_LevelUpRune(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangePoint:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangePoint(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_PlayerData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_PlayerData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_HeroRankUp:
                     if (MainTask != null)
                     {
                         MainTask.M2C_HeroRankUp(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_FindRune:
                     if (MainTask != null)
                     {
                         MainTask.M2C_FindRune(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_FindRuneX10:
                     if (MainTask != null)
                     {
                         MainTask.M2C_FindRuneX10(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeBattleTeam:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeBattleTeam(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RemoveBattleTeam:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RemoveBattleTeam(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangePatrolTeam:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangePatrolTeam(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RemovePatrolTeam:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RemovePatrolTeam(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_Strengthening:
                     if (MainTask != null)
                     {
                         MainTask.M2C_Strengthening(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_Mold:
                     if (MainTask != null)
                     {
                         MainTask.M2C_Mold(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeEquip:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeEquip(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeRune:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeRune(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UnloadRune:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UnloadRune(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UnloadEquip:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UnloadEquip(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RequestLoginInLoadData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RequestLoginInLoadData(protocolBase);
                     }
                     break;

                 // The handler here is UpdateGodHouseData, not a name matching the protocol ID,
                 // which matters when searching for where this packet is handled.
                 case ProtocolID.DB_GODHOUSE_DATA:
                     if (MainTask != null)
                     {
                         MainTask.UpdateGodHouseData(protocolBase);
                     }
                     break;

                case ProtocolID.M2C_DiaryReSetData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_DiaryReSetData(protocolBase);
                     }
                     break;
                 
                 case ProtocolID.M2C_SelectGodWnd:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SelectGodWnd(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BuyGod:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BuyGod(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BuyLand:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BuyLand(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_LvupGod:
                     if (MainTask != null)
                     {
                         MainTask.M2C_LvupGod(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_LvUpLand:
                     if (MainTask != null)
                     {
                         MainTask.M2C_LvUpLand(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SelectGod:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SelectGod(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SelectLand:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SelectLand(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeGodGift:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeGodGift(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GiveQuestConditionData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GiveQuestConditionData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SaveChangeSkillFreeTimes:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SaveChangeSkillFreeTimes(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeVIPFreeChangeSkillTimes:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeVIPFreeChangeSkillTimes(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeVIPFindItemFreeTimes:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeVIPFindItemFreeTimes(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeVIPUseApItemTimes:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeVIPUseApItemTimes(protocolBase);
                     }
                     break;

                 // Both packets share one MainTask message ID, so MainTask must tell them apart
                 // by the packet's own ID.
                 case ProtocolID.M2C_Reconnect:
                 case ProtocolID.M2C_NullCheracter:
                     // Unlike the direct-call cases, this is not guarded by the MainTask lookup;
                     // whether a receiver exists is left to GData.
                     GData.SendMessage(TaskType.MainTask, MessageHandle_MainTaskItemList, protocolBase);
                     break;

                 case ProtocolID.M2C_ComposeItem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ComposeItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SoulCompose:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SoulCompose(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_FinishQuest:
                     if (MainTask != null)
                     {
                         MainTask.M2C_FinishQuest(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_FinishQuestAll:
                     if (MainTask != null)
                     {
                         MainTask.M2C_FinishQuestAll(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RequestAchievementData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RequestAchievementData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_FinishAchievement:
                     if (MainTask != null)
                     {
                         MainTask.M2C_FinishAchievement(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_FinishAchievementAll:
                     if (MainTask != null)
                     {
                         MainTask.M2C_FinishAchievementAll(protocolBase);
                     }
                     break;
				
                 case ProtocolID.M2C_ChangeExp:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeExp(protocolBase);
                     }
                     break;

                case ProtocolID.M2C_SetBattleItem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SetBattleItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_EndBattleData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_EndBattleData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetBattleResult:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetBattleResult(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SellHero:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SellHero(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SellHeroFromCharacter:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SellHeroFromCharacter(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BuyHero:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BuyHero(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UseItem:
                     if (MainTask != null)
                     {
                         // The handler name adds a Receive prefix to the protocol name, so search
                         // for ReceiveM2C_UseItem to find where this packet is handled.
                         MainTask.ReceiveM2C_UseItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_CanOnBattleCheck:
                     if (MainTask != null)
                     {
                         MainTask.M2C_CanOnBattleCheck(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_TutorialTeamEdit:
                     if (MainTask != null)
                     {
                         MainTask.M2C_TutorialTeamEdit(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_TutorialBattleItemEdit:
                     if (MainTask != null)
                     {
                         // The only handler called without the packet, so this route never passes
                         // the packet's payload on.
                         MainTask.M2C_TutorialBattleItemEdit();
                     }
                     break;

                // Server-side disconnect notice: TitleTask and MainTask are released through GData
                // if the lookups found them. The endpoint is not closed here and ConnectStatus is
                // not changed, so the per-frame cycle keeps running.
                case ProtocolID.PRT_Disconnect:
                    UnityEngine.Debug.Log("net_prt_disconnect");
                    if (TitleTask != null)
                    {
                        GData.ReleaseTask(TitleTask);
                    }
                    if (MainTask != null)
                    {
                        GData.ReleaseTask(MainTask);
                    }
                    break;

                 case ProtocolID.M2C_RequestFriendLandAndPatrolTeamData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RequestFriendLandAndPatrolTeamData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SetHeadHero:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SetHeadHero(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BuyMoney:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BuyMoney(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_LoadFriendHeroData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_LoadFriendHeroData(protocolBase);
                     }
                     break;

                 case ProtocolID.FriendSomeData:
                     if (MainTask != null)
                     {
                         MainTask.FriendSomeData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetRandomFriend:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetRandomFriend(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_CreateReloadNumber:
                     if (MainTask != null)
                     {
                         MainTask.M2C_CreateReloadNumber(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UpdateFriendData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateFriendData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_DeleteFriend:
                     if (MainTask != null)
                     {
                         MainTask.M2C_DeleteFriend(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_InviteFriend:
                     if (MainTask != null)
                     {
                         MainTask.M2C_InviteFriend(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_CancelInvite:
                     if (MainTask != null)
                     {
                         MainTask.M2C_CancelInvite(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_AgreeInvite:
                     if (MainTask != null)
                     {
                         MainTask.M2C_AgreeInvite(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_NotAgreeInvite:
                     if (MainTask != null)
                     {
                         MainTask.M2C_NotAgreeInvite(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UpdateDailyGift:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateDailyGift(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetLoginGift:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetLoginGift(protocolBase);
                     }
                     break;

                case ProtocolID.M2C_BuyStageBattleTimes:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BuyStageBattleTimes(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_FindItem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_FindItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UpdateFindItemList:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateFindItemList(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RecoverAdvantureAP:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RecoverAdvantureAP(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RequestSystemMessage:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RequestSystemMessage(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeSkill:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeSkill(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetNewItemList:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetNewItemList(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ChangeName:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ChangeName(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_LoadSavePoint:
                     if (MainTask != null)
                     {
                         MainTask.M2C_LoadSavePoint(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetSavePoint:
                     if (MainTask != null)
                     {
                         // The handler name carries a Fun suffix that the protocol ID lacks.
                         MainTask.M2C_GetSavePointFun(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_StageData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_StageData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UpdateActMap:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateActMap(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_UpdateActMapByError:
                     if (MainTask != null)
                     {
                         MainTask.M2C_UpdateActMapByError(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BreakHero:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BreakHero(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BreakHeroByRank:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BreakHeroByRank(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SellRune:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SellRune(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RequestPvpData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RequestPvpData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RequestPvpBattleData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RequestPvpBattleData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RequestPvpBattleResultData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RequestPvpBattleResultData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BuyPvpShopItem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BuyPvpShopItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_BuyShopItem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_BuyShopItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ShopData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ShopData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ReGetPatrolTeamData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ReGetPatrolTeamData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_ModifyFlag:
                     if (MainTask != null)
                     {
                         MainTask.M2C_ModifyFlag(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GodFood:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GodFood(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetPvpRank:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetPvpRank(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_AccResData:
                     if (MainTask != null)
                     {
                         MainTask.M2C_AccResData(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetAdvantureItem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetAdvantureItem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_PushEnd:
                     if (MainTask != null)
                     {
                         MainTask.M2C_PushEnd(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_SaveFruit:
                     if (MainTask != null)
                     {
                         MainTask.M2C_SaveFruit(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_RemoveFruit:
                     if (MainTask != null)
                     {
                         MainTask.M2C_RemoveFruit(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_InAppPurchase:
                     if (MainTask != null)
                     {
                         MainTask.M2C_InAppPurchase(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetVitem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetVitem(protocolBase);
                     }
                     break;

                 case ProtocolID.M2C_GetActivityVitem:
                     if (MainTask != null)
                     {
                         MainTask.M2C_GetActivityVitem(protocolBase);
                     }
                     break;

                 // Last explicit case. Any protocol not listed above this line goes to default.
                 case ProtocolID.M2C_CreateRoleSuccess:
                     if (MainTask != null)
                     {
                         MainTask.M2C_CreateRoleSuccess(protocolBase);
                     }
                     break;

                 // An ID with no case lands here and is only logged, so a packet added to
                 // ProtocolID is ignored until a case routes it.
                 default:
                     TELRELIN.Debug.Loggers.UnityLogger.Instance.Notice("Unknouwn Protocol ID=" + protocolBase.ID);
                     break;
             }
        }
		
		/// <summary>
		/// Signature of the per-frame hook stored in OnCycle. It is private, so only this class can
		/// create one.
		/// </summary>
		private delegate void delegateOnCycle();
    }
    
    /// <summary>
    /// Parameter object for the Connect and Reconnect messages. HandleMessage casts msg.Param to
    /// this type, so a message carrying anything else throws.
    /// </summary>
    public class MessageObject_ConnectServer
    {
        /// <summary>
        /// Host string passed unchanged to StartConnect; this class neither parses nor checks it.
        /// </summary>
        public string ipaddress;
        /// <summary>
        /// The ushort type keeps the port in the range 0 to 65535 without a runtime check.
        /// </summary>
        public ushort port;
        /// <summary>
        /// In seconds. It is multiplied by 1000 and truncated to int when the connect starts, so
        /// values below 0.001 become 0 milliseconds, and what 0 means is decided by StartConnect.
        /// </summary>
        public float timeout;

        /// <summary>
        /// Stores the three values exactly as given, with no validation.
        /// </summary>
        public MessageObject_ConnectServer(string ip, ushort port, float timeout)
        {
            this.ipaddress = ip;
            this.port = port;
            this.timeout = timeout;
        }
    }
}
