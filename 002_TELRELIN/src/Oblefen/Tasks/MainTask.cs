using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using TELRELIN.Data;
using TELRELIN.GameData;
using TELRELIN.Network;
using TELRELIN.Network.Protocols;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Tasks.Base;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace Oblefen.Tasks
{
    public class MainTask : TELRELIN.Tasks.Base.Task
    {
        public const int Message_Protocol = 23000;

        private int m_nSid = 0;
        private string m_pAcc = string.Empty;
        private string m_pPasswd = string.Empty;
        private string m_pTime = string.Empty;
        private string m_pTicket = string.Empty;

        bool m_bInit = false;
        private delegate void delegateMethod();          // 定义委托
        private delegateMethod m_lateUpdateHandler; 

        public MainTask(int priority, bool is_reconnect, int nSid, string pAcc, string pPasswd, string pTime, string pTcket)
            : base(TaskType.MainTask, priority)
        {
            m_nSid = nSid;
            m_pAcc = pAcc;
            m_pPasswd = pPasswd;
            m_pTime = pTime;
            m_pTicket = pTcket;

            if(is_reconnect==true)
            {
            }
        }

        public static MainScreenEx m_MainScreenEx = MainScreenEx.m_MainScreenEx;
        public override void OnAddTask()
        {
            m_lateUpdateHandler = this.D_ConnectIDLEUpDate;
            this.CheckAndEnterMainScreenEx();
        }
        public override void LateUpdate()
        {
            if (m_lateUpdateHandler != null)
            {
                m_lateUpdateHandler();
            }

        }
         
        private void D_ConnectIDLEUpDate()
        {
            NetworkTask networkTask = (NetworkTask)(GData.GetTask(TaskType.NetworkTask));
            if (networkTask == null)
            {
                m_lateUpdateHandler = null;
                return;
            }

            switch (networkTask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                case ConnectStatus.Connecting:
                case ConnectStatus.Connected:
                    break;

                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    break;
            }
        }
        public override System.Object HandleMessage(TELRELIN.Tasks.Base.Message msg)
        {
            // 如果不是处理的消息种类
            if (msg.ID != Message_Protocol)
                return null;
            ProtocolBase protocol = (ProtocolBase)msg.Param;
            if (protocol.ID == ProtocolID.M2C_Reconnect)
            {
                M2C_Reconnect tempM2C_Reconnect = new M2C_Reconnect();
                tempM2C_Reconnect.Unpack(protocol.Data);
                if (tempM2C_Reconnect.bSuccess == true)
                {
                    MainScreenEx.m_MainScreenEx.m_LoadingWnd.ReSendProtocol();
                }
                else
                {
                }

            }
            
            if (protocol.ID == ProtocolID.M2C_NullCheracter)
            {
                M2C_NullCheracter tempM2C_NullCheracter = new M2C_NullCheracter();
                tempM2C_NullCheracter.Unpack(protocol.Data);
                new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(tempM2C_NullCheracter.sStringNumber).pString);

                PlayerPrefs.SetString("AccountToken", string.Empty);
                PlayerPrefs.Save();

                PlayerParams pp = new PlayerParams();
                GData.PlayerParams = pp;
                GData.PlayerParams.Initialize();

                MainTask mainTask = (MainTask)GData.GetTask(TaskType.MainTask);
                NetworkTask networkTask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
                if (networkTask != null)
                {
                    GData.ReleaseTask(networkTask);
                }
                GData.AddTask(new NetworkTask(50));
                GData.AddTask(new TitleTask(50));
                if (mainTask != null)
                {
                    GData.ReleaseTask(mainTask);
                }

                if (m_MainScreenEx.m_LoadingWnd != null && m_MainScreenEx.m_LoadingWnd.gameObject.activeInHierarchy)
                {
                    m_MainScreenEx.m_LoadingWnd.DestroyThis();
                }
            }

            return null;
        }

        // 向服务器发送
        public void C2M_RequestPlayerData()
        {
            NetworkTask.PostPacket(new C2M_RequestPlayerData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestHeroData()
        {
            NetworkTask.PostPacket(new C2M_RequestHeroData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestQuestData()
        {
            NetworkTask.PostPacket(new C2M_RequestQuestData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestStageData()
        {
            NetworkTask.PostPacket(new C2M_RequestStageData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestRuneData()
        {
            NetworkTask.PostPacket(new C2M_RequestRuneData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestItemData()
        {
            NetworkTask.PostPacket(new C2M_RequestItemData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestLoginInLoadData()
        {
            NetworkTask.PostPacket(new C2M_RequestLoginInLoadData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestQuestConditionData() 
        {
            NetworkTask.PostPacket(new C2M_GetQuestConditionData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestAchievementData()
        {
            NetworkTask.PostPacket(new C2M_RequestAchievementData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestFriendData()
        {
            NetworkTask.PostPacket(new C2M_RequestFriendData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestShopData()
        {
            NetworkTask.PostPacket(new C2M_RequestShopData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestActMap()
        {
            NetworkTask.PostPacket(new C2M_RequestActMapData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestPvpData()
        {
            NetworkTask.PostPacket(new C2M_RequestPvpData { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestSavePoint()
        {
            NetworkTask.PostPacket(new C2M_LoadSavePoint { login_id = GData.m_lLoginID });
        }
        public void C2M_RequestSystemMessage()
        {
            NetworkTask.PostPacket(new C2M_RequestSystemMessage { login_id = GData.m_lLoginID });
        }
        public void M2C_Items(ProtocolBase protocol)
        {
            M2C_Items tempM2C_Items = new M2C_Items();
            tempM2C_Items.Unpack(protocol.Data);

            GData.PlayerParams.LoadItem(tempM2C_Items.dbItemDatas);
        }
        
        public void M2C_SellHeroFromCharacter(ProtocolBase protocol)
        {
            M2C_SellHeroFromCharacter tempM2C_SellHeroFromCharacter = new M2C_SellHeroFromCharacter();
            tempM2C_SellHeroFromCharacter.Unpack(protocol.Data);
            int nGetMoney = tempM2C_SellHeroFromCharacter.getMoney;

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            MainScreenEx.m_MainScreenEx.OpenSelectHeroWnd();
            new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(189U).pString, nGetMoney), null, null, string.Empty, string.Empty);
        }

        public void M2C_ShopData(ProtocolBase protocol)
        {
            M2C_ShopData msg = new M2C_ShopData();
            msg.Unpack(protocol.Data);
            GData.PlayerParams.m_ShopDatas.Clear();
            foreach (DB_SHOP_DATA item in msg.dbShopDatas)
            {
                GData.PlayerParams.m_ShopDatas.Add(item.uShopID, item);
            }
            GData.PlayerParams.bGetShopData = true;
        }

        public void M2C_Note(ProtocolBase protocol)
        {
            M2C_Note msg = new M2C_Note();
            msg.Unpack(protocol.Data);

            if (msg.uNoteID == 0)
            {
                this.SendNote(msg.Params[0]);
                return;
            }

            _STRINGDATA_ data = _GAMEDATA_<uint, _STRINGDATA_>.GetData(msg.uNoteID);
            if (data == null)
            {
                return;
            }

            if (msg.Params.Length <= 0)
            {
                this.SendNote(data.pString);
            }
            else
            {
                this.SendNote(string.Format(data.pString, msg.Params));
            }
        }

        public void M2C_SelfData(ProtocolBase protocol)
        {
            M2C_SelfData tempM2C_SelfData = new M2C_SelfData();
            tempM2C_SelfData.Unpack(protocol.Data);

            GData.PlayerParams.LoadSelfData(tempM2C_SelfData);

            this.ReFreshUIData();
        }

        public void M2C_ChangeFriend(ProtocolBase protocol)
        {
            M2C_ChangeFriend tempM2C_ChangeFriend = new M2C_ChangeFriend();
            tempM2C_ChangeFriend.Unpack(protocol.Data);
            GData.PlayerParams.ChangeFriend(tempM2C_ChangeFriend.nFriend);
            this.ReFreshUIData();
        }

        public void M2C_ChangeAP(ProtocolBase protocol)
        {
            M2C_ChangeAP tempM2C_ChangeAP = new M2C_ChangeAP();
            tempM2C_ChangeAP.Unpack(protocol.Data);
            GData.PlayerParams.m_lFullApTime = tempM2C_ChangeAP.lFullApTime + System.DateTime.Now.Ticks;
            this.ReFreshUIData();
        }

        public void M2C_ChangeGodGift(ProtocolBase protocol)
        {
            M2C_ChangeGodGift tempM2C_ChangeGodGift = new M2C_ChangeGodGift();
            tempM2C_ChangeGodGift.Unpack(protocol.Data);
            GData.PlayerParams.ChangeGodGift(tempM2C_ChangeGodGift.nGodGift);
            this.ReFreshUIData();
        }

        public void M2C_ChangeGold(ProtocolBase protocol)
        {
            M2C_ChangeGold tempM2C_ChangeGold = new M2C_ChangeGold();
            tempM2C_ChangeGold.Unpack(protocol.Data);
            GData.PlayerParams.ChangeGold(tempM2C_ChangeGold.nGold);
            this.ReFreshUIData();
        }

        public void M2C_ChangePoint(ProtocolBase protocol)
        {
            M2C_ChangePoint tempM2C_ChangePoint = new M2C_ChangePoint();
            tempM2C_ChangePoint.Unpack(protocol.Data);
            GData.PlayerParams.ChangePoint(tempM2C_ChangePoint.nPoint, tempM2C_ChangePoint.nFreePoint);
            this.ReFreshUIData();
        }

        public void M2C_ChangeExp(ProtocolBase protocol)
        {
            M2C_ChangeExp tempM2C_ChangeExp = new M2C_ChangeExp();
            tempM2C_ChangeExp.Unpack(protocol.Data);
            GData.PlayerParams.ChangeExp(tempM2C_ChangeExp.cLevel, tempM2C_ChangeExp.lExp);
            this.ReFreshUIData();
        }

        public void M2C_PointsData(ProtocolBase protocol)
        {
            M2C_PointsData pointsData = new M2C_PointsData();
            pointsData.Unpack(protocol.Data);
            GData.PlayerParams.SetPointsData(pointsData);
            this.ReFreshUIData();
        }

        public void M2C_AccResData(ProtocolBase protocol)
        {
        }

        public void M2C_PlayerData(ProtocolBase protocol)
        {
            M2C_PlayerData tempM2C_PlayerData = new M2C_PlayerData();
            tempM2C_PlayerData.Unpack(protocol.Data);
            GData.PlayerParams.SetPlayerData(tempM2C_PlayerData);
        }

        public void ReFreshUIData()
        {
            if (m_MainScreenEx != null)
            {
                if (m_MainScreenEx.m_MainScreen != null)
                {
                    m_MainScreenEx.m_MainScreen.UpdateUIData();
                }

                if (m_MainScreenEx.m_QuestWnd != null)
                {
                    m_MainScreenEx.m_QuestWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_AddStarWnd != null)
                {
                    m_MainScreenEx.m_AddStarWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_GodDoorWnd != null)
                {
                    m_MainScreenEx.m_GodDoorWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_RuneExchangeWnd != null)
                {
                    m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_RuneExchangeWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_MagicDoorWnd != null)
                {
                    m_MainScreenEx.m_MagicDoorWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_RankUpWnd != null)
                {
                    m_MainScreenEx.m_RankUpWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_ActivityStageWnd != null)
                {
                    m_MainScreenEx.m_ActivityStageWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_StageWnd != null)
                {
                    m_MainScreenEx.m_StageWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_GodHouseWnd != null)
                {
                    m_MainScreenEx.m_GodHouseWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_MoldWnd != null)
                {
                    m_MainScreenEx.m_MoldWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_UseItemWnd != null)
                {
                    m_MainScreenEx.m_UseItemWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_CharacterWnd != null && m_MainScreenEx.m_CharacterWnd.m_EquipWnd != null)
                {
                    m_MainScreenEx.m_CharacterWnd.m_EquipWnd.UpdateUIData();
                }
           
                if (m_MainScreenEx.m_ActivityStageWnd != null && m_MainScreenEx.m_ActivityStageWnd.m_SelectItemWnd != null)
                {
                    m_MainScreenEx.m_ActivityStageWnd.m_SelectItemWnd.UpdateUIData();
                }
           
                if (m_MainScreenEx.m_StageWnd != null && m_MainScreenEx.m_StageWnd.m_SelectItemWnd != null)
                {
                    m_MainScreenEx.m_StageWnd.m_SelectItemWnd.UpdateUIData();
                }

                if (m_MainScreenEx.m_AddStarWnd != null && m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd != null)
                {
                    m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.UpdateUIData();
                }
            }
        }

        public void M2C_GiveQuestData(ProtocolBase protocol)
        {
            M2C_GiveQuestData tempM2C_GiveQuestData = new M2C_GiveQuestData();
            tempM2C_GiveQuestData.Unpack(protocol.Data);
            GData.PlayerParams.LoadQuest(tempM2C_GiveQuestData.uQuest_id);
        }

        // 获取 角色账户的数据
        public void M2C_CreateRoleSuccess(ProtocolBase protocol)
        {
            M2C_CreateRoleSuccess tempM2C_CreateRoleSuccess = new M2C_CreateRoleSuccess();
            tempM2C_CreateRoleSuccess.Unpack(protocol.Data);

            GData.PlayerParams.ReGetData();

            // 创建成功，进入游戏主界面
            if (tempM2C_CreateRoleSuccess.result == 1)
            {
                if (m_MainScreenEx.m_LoginWnd)
                {
                    m_MainScreenEx.m_LoginWnd.gameObject.SetActive(false);
                }
                GData.PlayerParams.m_SelfData.pName = tempM2C_CreateRoleSuccess.pName;
                MainScreenEx.m_MainScreenEx.RequestAllDataThenWaitDataCome();
            }
            // 不存在用户
            else if (tempM2C_CreateRoleSuccess.result == 0)
            {
            }
            // 创建角色出现错误
            else if (tempM2C_CreateRoleSuccess.result == -1)
            {
                Debug.Log("M2C_CreateRoleSuccess failed");
            }
        }

        public void M2C_HeroData(ProtocolBase protocol)
        {
            M2C_HeroData tempM2C_HeroData = new M2C_HeroData();
            tempM2C_HeroData.Unpack(protocol.Data);

            GData.PlayerParams.LoadHeroAP(tempM2C_HeroData.HeroAdvantureData);
            GData.PlayerParams.LoadHeroData(tempM2C_HeroData.HeroData);


        }

        public void M2C_SummonHero(ProtocolBase protocol)
        {
            M2C_SummonHero tempM2C_SummonHero = new M2C_SummonHero();
            tempM2C_SummonHero.Unpack(protocol.Data);

            List<_HERODATA_> heroList = new List<_HERODATA_>();
            foreach (uint heroID in tempM2C_SummonHero.HeroIDDatas)
            {
                heroList.Add(_GAMEDATA_<uint, _HERODATA_>.GetData(heroID));
            }
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            if (m_MainScreenEx.m_MagicDoorWnd != null && m_MainScreenEx.m_MagicDoorWnd.SetSummonResult(heroList))
            {
                m_MainScreenEx.m_MagicDoorWnd.Play();
            }

        }

        public void M2C_UpdateHero(ProtocolBase protocol)
        {
            M2C_UpdateHero tempM2C_UpdateHero = new M2C_UpdateHero();
            tempM2C_UpdateHero.Unpack(protocol.Data);
            GData.PlayerParams.UpdateHeroData(tempM2C_UpdateHero.HeroData);
            if (tempM2C_UpdateHero.HeroData.uID != 0)
            {
                GData.PlayerParams.UpdateHeroData(tempM2C_UpdateHero.HeroData);
                if (m_MainScreenEx.m_CharacterWnd != null)
                {
                    m_MainScreenEx.m_CharacterWnd.SetData(tempM2C_UpdateHero.HeroData);
                }
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_StageData(ProtocolBase protocol)
        {
            M2C_StageData tempM2C_StageData = new M2C_StageData();
            tempM2C_StageData.Unpack(protocol.Data);
            GData.PlayerParams.LoadStageData(tempM2C_StageData.StageData);
        }
        
        public void M2C_RuneData(ProtocolBase protocol)
        {
            M2C_RuneData tempM2C_RuneData = new M2C_RuneData();
            tempM2C_RuneData.Unpack(protocol.Data);
            GData.PlayerParams.NowMap = (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.MAPNUM)tempM2C_RuneData.cMap;
            GData.PlayerParams.LoadRuneData(tempM2C_RuneData.RuneData);
        }

        public void M2C_HeroRankUp(ProtocolBase protocol)
        {
            M2C_HeroRankUp tempM2C_HeroRankUp = new M2C_HeroRankUp();
            tempM2C_HeroRankUp.Unpack(protocol.Data);

            GData.PlayerParams.UpdateHeroData(tempM2C_HeroRankUp.HeroData);

            if (m_MainScreenEx.m_RankUpWnd != null && m_MainScreenEx.m_RankUpWnd.m_TargetHeroDBData != null)
            {
                m_MainScreenEx.m_RankUpWnd.m_TargetHeroDBData = tempM2C_HeroRankUp.HeroData;
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_HeroLvUp(ProtocolBase protocol)
        {
            M2C_HeroLvUp tempM2C_HeroLvUp = new M2C_HeroLvUp();
            tempM2C_HeroLvUp.Unpack(protocol.Data);

            DB_HERO_DATA oldDbHeroData = new DB_HERO_DATA();
            uint lvDifference = 0;
            if (GData.PlayerParams.m_HeroDatas.TryGetValue(tempM2C_HeroLvUp.HeroData.uID, out oldDbHeroData))
            {
                lvDifference = tempM2C_HeroLvUp.HeroData.uLv - oldDbHeroData.uLv;
            }

            GData.PlayerParams.UpdateHeroData(tempM2C_HeroLvUp.HeroData);

            if (m_MainScreenEx.m_RankUpWnd != null && m_MainScreenEx.m_RankUpWnd.m_TargetHeroDBData != null)
            {
                m_MainScreenEx.m_RankUpWnd.m_nAddNum = (int)lvDifference;
                m_MainScreenEx.m_RankUpWnd.m_TargetHeroDBData = tempM2C_HeroLvUp.HeroData;

                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_HeroLearnSpecialSkill(ProtocolBase protocol)
        {
            M2C_HeroLearnSpecialSkill tempM2C_HeroLearnSpecialSkill = new M2C_HeroLearnSpecialSkill();
            tempM2C_HeroLearnSpecialSkill.Unpack(protocol.Data);
            GData.PlayerParams.m_SelfData.uSpecialSkillID = tempM2C_HeroLearnSpecialSkill.uSpecialSkillID;
            GData.PlayerParams.UpdateHeroData(tempM2C_HeroLearnSpecialSkill.HeroData);

            if (m_MainScreenEx.m_RankUpWnd != null && m_MainScreenEx.m_RankUpWnd.m_TargetHeroDBData != null)
            {
                m_MainScreenEx.m_RankUpWnd.m_TargetHeroDBData = tempM2C_HeroLearnSpecialSkill.HeroData;

                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_SaveChangeSkillFreeTimes(ProtocolBase protocol)
        {
            M2C_SaveChangeSkillFreeTimes tempM2C_SaveChangeSkillFreeTimes = new M2C_SaveChangeSkillFreeTimes();
            tempM2C_SaveChangeSkillFreeTimes.Unpack(protocol.Data);
            GData.PlayerParams.cFreeChangeSkillTimes = tempM2C_SaveChangeSkillFreeTimes.cFreeTimes;
        }

        public void M2C_ChangeVIPFreeChangeSkillTimes(ProtocolBase protocol)
        {
            M2C_ChangeVIPFreeChangeSkillTimes tempM2C_ChangeVIPFreeChangeSkillTimes = new M2C_ChangeVIPFreeChangeSkillTimes();
            tempM2C_ChangeVIPFreeChangeSkillTimes.Unpack(protocol.Data);
            GData.PlayerParams.cVIPFreeChangeSkillTimes = tempM2C_ChangeVIPFreeChangeSkillTimes.cNum;
        }

        public void M2C_ChangeVIPUseApItemTimes(ProtocolBase protocol)
        {
            M2C_ChangeVIPUseApItemTimes tempM2C_ChangeVIPUseApItemTimes = new M2C_ChangeVIPUseApItemTimes();
            tempM2C_ChangeVIPUseApItemTimes.Unpack(protocol.Data);
            GData.PlayerParams.nVIPUseAPItemTimes = tempM2C_ChangeVIPUseApItemTimes.cNum;
        }

        public void M2C_FinishQuest(ProtocolBase protocol)
        {
            M2C_FinishQuest tempM2C_FinishQuest = new M2C_FinishQuest();
            tempM2C_FinishQuest.Unpack(protocol.Data);

            if (!GData.PlayerParams.m_Quest.ContainsKey(tempM2C_FinishQuest.uFinishQuestId))
            {
                GData.PlayerParams.m_Quest.Add(tempM2C_FinishQuest.uFinishQuestId, tempM2C_FinishQuest.uFinishQuestId);
            }

            if (m_MainScreenEx.m_QuestWnd != null)
            {
                m_MainScreenEx.m_QuestWnd.UpdateQuest();
            }
        }

        public void M2C_FinishQuestAll(ProtocolBase protocol)
        {
            M2C_FinishQuestAll tempM2C_FinishQuestAll = new M2C_FinishQuestAll();
            tempM2C_FinishQuestAll.Unpack(protocol.Data);

            foreach (uint questId in tempM2C_FinishQuestAll.uFinishQuestIdList)
            {
                if (!GData.PlayerParams.m_Quest.ContainsKey(questId))
                {
                    GData.PlayerParams.m_Quest.Add(questId, questId);
                }
            }

            if (m_MainScreenEx.m_QuestWnd != null)
            {
                m_MainScreenEx.m_QuestWnd.UpdateQuest();
            }

            m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_FinishAchievement(ProtocolBase protocol)
        {
            M2C_FinishAchievement tempM2C_FinishAchievement = new M2C_FinishAchievement();
            tempM2C_FinishAchievement.Unpack(protocol.Data);

            if (!GData.PlayerParams.m_Achievement.ContainsKey(tempM2C_FinishAchievement.uFinishQuestId))
            {
                GData.PlayerParams.m_Achievement.Add(tempM2C_FinishAchievement.uFinishQuestId, tempM2C_FinishAchievement.uFinishQuestId);
            }

            if (m_MainScreenEx.m_QuestWnd != null)
            {
                m_MainScreenEx.m_QuestWnd.UpdateAchievement();
            }
        }

        public void M2C_FinishAchievementAll(ProtocolBase protocol)
        {
            M2C_FinishAchievementAll tempM2C_FinishQuestAchievementAll = new M2C_FinishAchievementAll();
            tempM2C_FinishQuestAchievementAll.Unpack(protocol.Data);

            foreach (uint key in tempM2C_FinishQuestAchievementAll.uFinishAchievementIdList)
            {
                if (!GData.PlayerParams.m_Achievement.ContainsKey(key))
                {
                    GData.PlayerParams.m_Achievement.Add(key, key);
                }
            }

            if (m_MainScreenEx.m_QuestWnd != null)
            {
                m_MainScreenEx.m_QuestWnd.UpdateAchievement();
            }

            m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_SetHeadHero(ProtocolBase protocol)
        {
            M2C_SetHeadHero tempM2C_SetHeadHero = new M2C_SetHeadHero();
            tempM2C_SetHeadHero.Unpack(protocol.Data);

            GData.PlayerParams.UpdateHeroData(tempM2C_SetHeadHero.NewHero);
            GData.PlayerParams.UpdateHeroData(tempM2C_SetHeadHero.OldHero);

            MainScreenEx.m_MainScreenEx.OpenMainScreen();
        }

        public void M2C_LoadFriendHeroData(ProtocolBase protocol)
        {
            M2C_LoadFriendHeroData tempM2C_LoadFriendHeroData = new M2C_LoadFriendHeroData();
            tempM2C_LoadFriendHeroData.Unpack(protocol.Data);

            foreach (string inviteID in tempM2C_LoadFriendHeroData.InviteBattleIDs)
            {
                GData.PlayerParams.m_AllInviteBattleID.Add(inviteID);
            }

            GData.PlayerParams.LoadFriendHeroData(tempM2C_LoadFriendHeroData.FriendHeroDatas);
        }

        public void M2C_CancelInvite(ProtocolBase protocol)
        {
            M2C_CancelInvite tempM2C_CancelInvite = new M2C_CancelInvite();
            tempM2C_CancelInvite.Unpack(protocol.Data);

            GData.PlayerParams.m_WaitOtherAgreeFriend.Remove(tempM2C_CancelInvite.pInviteName);

            if (m_MainScreenEx.m_FriendWnd != null)
            {
                if (m_MainScreenEx.m_FriendWnd.m_AddNewFriendShow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetInviteFriend();
                }
                if (m_MainScreenEx.m_FriendWnd.m_SelectSeeFriendshow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetFriend();
                }
            }
        }

        public void M2C_AgreeInvite(ProtocolBase protocol)
        {
            M2C_AgreeInvite tempM2C_AgreeInvite = new M2C_AgreeInvite();
            tempM2C_AgreeInvite.Unpack(protocol.Data);

            FriendHeroData friendHeroData = new FriendHeroData();
            if (GData.PlayerParams.m_WaitAgreeFriend.TryGetValue(tempM2C_AgreeInvite.pInviteName, out friendHeroData))
            {
                GData.PlayerParams.m_NoInviteFriend.Remove(tempM2C_AgreeInvite.pInviteName);
                GData.PlayerParams.m_WaitOtherAgreeFriend.Remove(tempM2C_AgreeInvite.pInviteName);
                GData.PlayerParams.m_WaitAgreeFriend.Remove(tempM2C_AgreeInvite.pInviteName);
                friendHeroData.cFriendType = 0;
                GData.PlayerParams.m_Friend.Add(tempM2C_AgreeInvite.pInviteName, friendHeroData);
            }

            if (m_MainScreenEx.m_FriendWnd != null)
            {
                if (m_MainScreenEx.m_FriendWnd.m_AddNewFriendShow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetInviteFriend();
                }
                if (m_MainScreenEx.m_FriendWnd.m_SelectSeeFriendshow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetFriend();
                }
            }
        }

        public void M2C_NotAgreeInvite(ProtocolBase protocol)
        {
            M2C_NotAgreeInvite tempM2C_NotAgreeInvite = new M2C_NotAgreeInvite();
            tempM2C_NotAgreeInvite.Unpack(protocol.Data);

            GData.PlayerParams.m_WaitAgreeFriend.Remove(tempM2C_NotAgreeInvite.pInviteName);


            if (m_MainScreenEx.m_FriendWnd != null)
            {
                if (m_MainScreenEx.m_FriendWnd.m_AddNewFriendShow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetInviteFriend();
                }
                if (m_MainScreenEx.m_FriendWnd.m_SelectSeeFriendshow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetFriend();
                }
            }
        }

        public void M2C_UpdateDailyGift(ProtocolBase protocol)
        {
            M2C_UpdateDailyGift tempM2C_UpdateDailyGift = new M2C_UpdateDailyGift();
            tempM2C_UpdateDailyGift.Unpack(protocol.Data);
            GData.PlayerParams.UpdateDailyGift(tempM2C_UpdateDailyGift);

            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_PrayerWnd != null)
            {
                m_MainScreenEx.m_GodDoorWnd.UpDateTip("PrayerWnd");
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
                m_MainScreenEx.m_GodDoorWnd.m_PrayerWnd.StartEffect(tempM2C_UpdateDailyGift.bGetItem, tempM2C_UpdateDailyGift.uItemID);
            }
        }

        public void M2C_ReGetPatrolTeamData(ProtocolBase protocol)
        {
            M2C_ReGetPatrolTeamData tempM2C_ReGetPatrolTeamData = new M2C_ReGetPatrolTeamData();
            tempM2C_ReGetPatrolTeamData.Unpack(protocol.Data);

            foreach (DB_HERO_DATA hero in tempM2C_ReGetPatrolTeamData.PatrolTeam)
            {
                GData.PlayerParams.UpdateHeroData(hero);
            }

            m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_BuyShopItem(ProtocolBase protocol)
        {
            M2C_BuyShopItem tempM2C_BuyShopItem = new M2C_BuyShopItem();
            tempM2C_BuyShopItem.Unpack(protocol.Data);

            GData.PlayerParams.m_ShopDatas.Remove(tempM2C_BuyShopItem.ShopData.uShopID);
            GData.PlayerParams.m_ShopDatas.Add(tempM2C_BuyShopItem.ShopData.uShopID, tempM2C_BuyShopItem.ShopData);

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_GetAdvantureItem(ProtocolBase protocol)
        {
            M2C_GetAdvantureItem tempM2C_GetAdvantureItem = new M2C_GetAdvantureItem();
            tempM2C_GetAdvantureItem.Unpack(protocol.Data);

            foreach(DB_ITEM_DATA dbItemData in tempM2C_GetAdvantureItem.ItemDatas)
            {
                GData.PlayerParams.SaveItem(dbItemData);
            }

            tempM2C_GetAdvantureItem.Advanture.lAdvantureAP += System.DateTime.Now.Ticks;
            GData.PlayerParams.m_AdvantureAPData.Remove(tempM2C_GetAdvantureItem.Advanture.uID);
            GData.PlayerParams.m_AdvantureAPData.Add(tempM2C_GetAdvantureItem.Advanture.uID, tempM2C_GetAdvantureItem.Advanture);

            GData.PlayerParams.m_AdvantureItems.Remove(tempM2C_GetAdvantureItem.Advanture.uID);
            GData.PlayerParams.m_AdvantureItems.Add(tempM2C_GetAdvantureItem.Advanture.uID, tempM2C_GetAdvantureItem.GetIDs);
            this.ReFreshUIData();

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_PushEnd(ProtocolBase protocol)
        {
            M2C_PushEnd tempM2C_PushEnd = new M2C_PushEnd();
            tempM2C_PushEnd.Unpack(protocol.Data);

            foreach (DB_ITEM_DATA dbItemData in tempM2C_PushEnd.ItemDatas)
            {
                GData.PlayerParams.SaveItem(dbItemData);
            }
            GData.PlayerParams.m_cPushTimes = tempM2C_PushEnd.cPushTime;

            foreach (uint itemId in tempM2C_PushEnd.GetIDs)
            {
                GData.PlayerParams.m_PushFriendItems.Add(itemId);
            }

            m_MainScreenEx.m_FriendWnd.m_PushTimes.text = GData.PlayerParams.m_cPushTimes.ToString();
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_RecoverAdvantureAP(ProtocolBase protocol)
        {
            M2C_RecoverAdvantureAP tempM2C_RecoverAdvantureAP = new M2C_RecoverAdvantureAP();
            tempM2C_RecoverAdvantureAP.Unpack(protocol.Data);
            tempM2C_RecoverAdvantureAP.Advanture.lAdvantureAP += System.DateTime.Now.Ticks;
            GData.PlayerParams.m_AdvantureAPData.Remove(tempM2C_RecoverAdvantureAP.Advanture.uID);
            GData.PlayerParams.m_AdvantureAPData.Add(tempM2C_RecoverAdvantureAP.Advanture.uID, tempM2C_RecoverAdvantureAP.Advanture);
            this.ReFreshUIData();

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_SellHero(ProtocolBase protocol)
        {
            M2C_SellHero tempM2C_SellHero = new M2C_SellHero();
            tempM2C_SellHero.Unpack(protocol.Data);

            GData.PlayerParams.UpdateBmHero(tempM2C_SellHero.pHeroList, tempM2C_SellHero.HeroData, false);

            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_WndType == BlackMarketWnd.WndType.SELLHERO)
            {
                m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.SetHeroList(false);
                if (tempM2C_SellHero.bSellOrReset)
                {
                    if (m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_ResultWnd != null)
                    {
                        m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_ResultWnd.OpenWnd(tempM2C_SellHero.nMoney, tempM2C_SellHero.cType, tempM2C_SellHero.bMoneyOrPoint);
                        m_MainScreenEx.m_GodDoorWnd.m_ResourceArea.SetActive(false);
                    }
                    else if (m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_ResultWnd == null)
                    {
                        GameObject obj = GData.dataLoadManager.LoadObject("SellHeroResultWnd", "OOMGUI/GodDoorWnd/");
                        m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_ResultWnd = obj.GetComponent<SellHeroResultWnd>();
                        m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_ResultWnd.transform.parent = m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_SellHeroWnd.transform;
                        m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_ResultWnd.transform.localPosition = new Vector3(0, 0, -100);
                        m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_ResultWnd.OpenWnd(tempM2C_SellHero.nMoney, tempM2C_SellHero.cType, tempM2C_SellHero.bMoneyOrPoint);
                        m_MainScreenEx.m_GodDoorWnd.m_ResourceArea.SetActive(false);
                    }
                }
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_BuyHero(ProtocolBase protocol)
        {
            M2C_BuyHero tempM2C_BuyHero = new M2C_BuyHero();
            tempM2C_BuyHero.Unpack(protocol.Data);

            GData.PlayerParams.UpdateBmHero(tempM2C_BuyHero.pHeroList, tempM2C_BuyHero.HeroData, true);

            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_WndType == BlackMarketWnd.WndType.BUYHERO)
            {
                m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.SetHeroList(true);
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_BuyMoney(ProtocolBase protocol)
        {
            M2C_BuyMoney tempM2C_BuyMoney = new M2C_BuyMoney();
            tempM2C_BuyMoney.Unpack(protocol.Data);
            GData.PlayerParams.UpdateBuyMoneyTimes(tempM2C_BuyMoney.cBuyMoneyTimes);
            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd != null && m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_WndType == BlackMarketWnd.WndType.BUYGOLD)
            {
                m_MainScreenEx.m_GodDoorWnd.m_BlackMarketWnd.m_BuyMoneyWnd.UpdateData();
            }
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_GodFood(ProtocolBase protocol)
        {
            M2C_GodFood tempM2C_GodFood = new M2C_GodFood();
            tempM2C_GodFood.Unpack(protocol.Data);
            GData.PlayerParams.UpdadeGodFoodTime(tempM2C_GodFood.lGodFoodTime);
            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_GodFoodWnd != null && m_MainScreenEx.m_GodDoorWnd.m_GodFoodWnd.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_GodDoorWnd.m_GodFoodWnd.EffectWnd(tempM2C_GodFood);
            }
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_UpdateActMap(ProtocolBase protocol)
        {
            M2C_UpdateActMap tempM2C_UpdateActMap = new M2C_UpdateActMap();
            tempM2C_UpdateActMap.Unpack(protocol.Data);
            GData.PlayerParams.UpdateActMapData(tempM2C_UpdateActMap.ActMapData);
        }

        public void M2C_UpdateActMapByError(ProtocolBase protocol)
        {
            M2C_UpdateActMap tempM2C_UpdateActMap = new M2C_UpdateActMap();
            tempM2C_UpdateActMap.Unpack(protocol.Data);
            GData.PlayerParams.UpdateActMapData(tempM2C_UpdateActMap.ActMapData);
            if (m_MainScreenEx.m_ActivityStageWnd != null && m_MainScreenEx.m_ActivityStageWnd.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_ActivityStageWnd.UpdateData(0);
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(3534));
            }
        }

        public void M2C_LoadSavePoint(ProtocolBase protocol)
        {
            M2C_LoadSavePoint tempM2C_LoadSavePoint = new M2C_LoadSavePoint();
            tempM2C_LoadSavePoint.Unpack(protocol.Data);

            GData.PlayerParams.UpdateSavePoint(tempM2C_LoadSavePoint.SavePointData);

            if (m_MainScreenEx.m_AddStarWnd != null && m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd != null)
            {
                m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.UpdateUIData();
            }
        }

        public void M2C_GetSavePointFun(ProtocolBase protocol)
        {
            M2C_GetSavePoint tempM2C_GetSavePoint = new M2C_GetSavePoint();
            tempM2C_GetSavePoint.Unpack(protocol.Data);

            GData.PlayerParams.UpdateSavePoint(tempM2C_GetSavePoint.SavePointData);

            if (m_MainScreenEx.m_AddStarWnd != null && m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd != null)
            {
                m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.UpdateUIData();
                if (tempM2C_GetSavePoint.cResultType == 0)
                {
                    if (m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.m_GetPointWnd.gameObject.activeInHierarchy)
                    {
                        m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.m_GetPointWnd.BoxEffect(tempM2C_GetSavePoint.cPosition);
                    }
                }
                else if (tempM2C_GetSavePoint.cResultType == 1)
                {
                    if (m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.m_GetPointWnd.gameObject.activeInHierarchy)
                    {
                        m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.m_GetPointWnd.AttackEffect();
                    }
                }
                else if (tempM2C_GetSavePoint.cResultType == 2)
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(4516));
                    if (m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.m_CenterArea.activeInHierarchy)
                    {
                        m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.UpdateData();
                    }
                }
                else
                {
                    if (m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.m_CenterArea.activeInHierarchy)
                    {
                        m_MainScreenEx.m_AddStarWnd.m_SavingPointWnd.UpdateData();
                    }
                }
            }
        }

        public void M2C_BuyStageBattleTimes(ProtocolBase protocol)
        {
            M2C_BuyStageBattleTimes tempM2C_BuyStageBattleTimes = new M2C_BuyStageBattleTimes();
            tempM2C_BuyStageBattleTimes.Unpack(protocol.Data);
            GData.PlayerParams.SaveStage(tempM2C_BuyStageBattleTimes.StageData);
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_SetBattleItem(ProtocolBase protocol)
        {
            M2C_SetBattleItem tempM2C_SetBattleItem = new M2C_SetBattleItem();
            tempM2C_SetBattleItem.Unpack(protocol.Data);
            GData.PlayerParams.m_ItemDatas.Remove(tempM2C_SetBattleItem.ItemData.lUniqID);
            GData.PlayerParams.m_ItemDatas.Add(tempM2C_SetBattleItem.ItemData.lUniqID, tempM2C_SetBattleItem.ItemData);
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }
        
        public void M2C_GetBattleResult(ProtocolBase protocol)
        {
            M2C_GetBattleResult tempM2C_GetBattleResult = new M2C_GetBattleResult();
            tempM2C_GetBattleResult.Unpack(protocol.Data);

            m_MainScreenEx.OpenBattleResult(tempM2C_GetBattleResult);

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_EndBattleData(ProtocolBase protocol)
        {
            M2C_EndBattleData tempM2C_EndBattleData = new M2C_EndBattleData();
            tempM2C_EndBattleData.Unpack(protocol.Data);

            GData.PlayerParams.SaveStage(tempM2C_EndBattleData.StageData);

            _OOMSTAGEDATA_ stageData = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(tempM2C_EndBattleData.StageData.uStageID);
            if (stageData != null)
            {
                _STAGEBTN_ stageBtnData = _GAMEDATA_<uint, _STAGEBTN_>.GetData(stageData.uStageBtnID);
                if (stageBtnData != null && stageBtnData.StageBtnType != _STAGEBTN_.BtnType._5)
                {
                    GData.PlayerParams.uLastStage = tempM2C_EndBattleData.StageData.uStageID;
                }
            }
        }

        public void M2C_CanOnBattleCheck(ProtocolBase protocol)
        {
            M2C_CanOnBattleCheck tempM2C_CanOnBattleCheck  = new M2C_CanOnBattleCheck();
            tempM2C_CanOnBattleCheck.Unpack(protocol.Data);
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            
            foreach (string inviteID in tempM2C_CanOnBattleCheck.InviteID)
            {
                if (!GData.PlayerParams.m_AllInviteBattleID.Contains(inviteID))
                {
                    GData.PlayerParams.m_AllInviteBattleID.Add(inviteID);
                }
            }

            if (m_MainScreenEx.m_StageWnd != null && m_MainScreenEx.m_StageWnd.gameObject.activeInHierarchy && m_MainScreenEx.m_StageWnd.m_SelectFriendWnd.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_StageWnd.m_SelectFriendWnd.OnBattle(tempM2C_CanOnBattleCheck.uStageID);
            }

            if (m_MainScreenEx.m_ActivityStageWnd != null && m_MainScreenEx.m_ActivityStageWnd.gameObject.activeInHierarchy && m_MainScreenEx.m_ActivityStageWnd.m_SelectFriendWnd.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_ActivityStageWnd.m_SelectFriendWnd.OnBattle(tempM2C_CanOnBattleCheck.uStageID);
            }
            
            if (m_MainScreenEx.m_HeroStoryStageWnd != null && m_MainScreenEx.m_HeroStoryStageWnd.gameObject.activeInHierarchy && m_MainScreenEx.m_HeroStoryStageWnd.m_SelectFriendWnd.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_HeroStoryStageWnd.m_SelectFriendWnd.OnBattle(tempM2C_CanOnBattleCheck.uStageID);
            }
        }
        
        public void M2C_SoulCompose(ProtocolBase protocol)
        {
            M2C_SoulCompose tempM2C_SoulCompose = new M2C_SoulCompose();
            tempM2C_SoulCompose.Unpack(protocol.Data);

            GData.PlayerParams.UpdateHeroData(tempM2C_SoulCompose.HeroData);
            GData.PlayerParams.SaveItem(tempM2C_SoulCompose.ItemData);
            if (tempM2C_SoulCompose.SpItemData.uItemID == SVR_DEFINE.HERO_COMPOSE)
            {
                GData.PlayerParams.SaveItem(tempM2C_SoulCompose.SpItemData);
            }

            if (m_MainScreenEx.m_QuestWnd != null && m_MainScreenEx.m_QuestWnd.m_HeroCollWnd.m_HeroCollInfo.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_QuestWnd.m_HeroCollWnd.m_HeroCollInfo.UpdateHeroInfo(m_MainScreenEx.m_QuestWnd.m_HeroCollWnd.m_HeroCollInfo.m_HeroID);
                m_MainScreenEx.m_QuestWnd.m_HeroCollWnd.UpdateTargetObj();
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(2608));
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_BreakHero(ProtocolBase protocol)
        {
            M2C_BreakHero tempM2C_BreakHero = new M2C_BreakHero();
            tempM2C_BreakHero.Unpack(protocol.Data);
            GData.PlayerParams.UpdateHeroData(tempM2C_BreakHero.HeroData);
            uint preHolyPower = GData.PlayerParams.GetItemNum(SVR_DEFINE.HERO_COMPOSE);
            GData.PlayerParams.SaveItem(tempM2C_BreakHero.SpItemData);

            foreach (DB_ITEM_DATA itemData in tempM2C_BreakHero.ItemDatas)
            {
                GData.PlayerParams.SaveItem(itemData);
            }
            foreach (DB_RUNE_DATA runeData in tempM2C_BreakHero.RuneDatas)
            {
                GData.PlayerParams.UpdateRuneData(runeData);
            }
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            if (tempM2C_BreakHero.HeroData.uNum == 0)
            {
                MainScreenEx.m_MainScreenEx.OpenSelectHeroWnd();
            }
            else
            {
                if (MainScreenEx.m_MainScreenEx.m_CharacterWnd != null)
                {
                    if (GData.PlayerParams.m_HeroDatas.ContainsKey(tempM2C_BreakHero.HeroData.uID))
                    {
                        MainScreenEx.m_MainScreenEx.m_CharacterWnd.m_TargetHeroDBData = GData.PlayerParams.m_HeroDatas[tempM2C_BreakHero.HeroData.uID];
                    }
                    else
                    {
                        MainScreenEx.m_MainScreenEx.OpenSelectHeroWnd();
                    }
                }
            }
            new Tip(TipWnd.TipType.TIP, string.Format(_STRINGDATA_.GetString(5506), (tempM2C_BreakHero.SpItemData.uNum - preHolyPower).ToString(), tempM2C_BreakHero.SpItemData.uNum.ToString()));
        }

        public void M2C_BreakHeroByRank(ProtocolBase protocol)
        {
            M2C_BreakHeroByRank tempM2C_BreakHero = new M2C_BreakHeroByRank();
            tempM2C_BreakHero.Unpack(protocol.Data);
            int preHolyPower = (int)GData.PlayerParams.GetItemNum(SVR_DEFINE.HERO_COMPOSE);

            foreach (DB_HERO_DATA hero in tempM2C_BreakHero.HeroList)
            {
                GData.PlayerParams.UpdateHeroData(hero);

                foreach (DB_ITEM_DATA itemData in tempM2C_BreakHero.SpItemData)
                {
                    GData.PlayerParams.SaveItem(itemData);
                }
                foreach (DB_ITEM_DATA itemData in tempM2C_BreakHero.ItemDatas)
                {
                    GData.PlayerParams.SaveItem(itemData);
                }
                foreach (DB_RUNE_DATA runeData in tempM2C_BreakHero.RuneDatas)
                {
                    GData.PlayerParams.UpdateRuneData(runeData);
                }
            }
            int nowHolyPower = (int)GData.PlayerParams.GetItemNum(SVR_DEFINE.HERO_COMPOSE);

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            MainScreenEx.m_MainScreenEx.CloseWnd();
            MainScreenEx.m_MainScreenEx.OpenSelectHeroWnd();
            new Tip(TipWnd.TipType.TIP, string.Format(_STRINGDATA_.GetString(5506), (nowHolyPower - preHolyPower).ToString(), nowHolyPower.ToString()));
        }

        public void M2C_InviteFriend(ProtocolBase protocol)
        {
            M2C_InviteFriend tempM2C_InviteFriend = new M2C_InviteFriend();
            tempM2C_InviteFriend.Unpack(protocol.Data);

            if (GData.PlayerParams.m_WaitAgreeFriend.ContainsKey(tempM2C_InviteFriend.FriendHeroData.pInviteID))
            {
                return;
            }

            GData.PlayerParams.m_NoInviteFriend.Remove(tempM2C_InviteFriend.FriendHeroData.pInviteID);
            GData.PlayerParams.m_WaitOtherAgreeFriend.Add(tempM2C_InviteFriend.FriendHeroData.pInviteID, tempM2C_InviteFriend.FriendHeroData);

            if (m_MainScreenEx.m_FriendWnd != null)
            {
                if (m_MainScreenEx.m_FriendWnd.m_AddNewFriendShow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetInviteFriend();
                }
                if (m_MainScreenEx.m_FriendWnd.m_SelectSeeFriendshow.activeInHierarchy)
                {
                    m_MainScreenEx.m_FriendWnd.SetFriend();
                }
            }
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_RequestFriendLandAndPatrolTeamData(ProtocolBase protocol)
        {
            M2C_RequestFriendLandAndPatrolTeamData tempM2C_RequestFriendLandAndPatrolTeamData = new M2C_RequestFriendLandAndPatrolTeamData();
            tempM2C_RequestFriendLandAndPatrolTeamData.Unpack(protocol.Data);

            if (m_MainScreenEx.m_FriendWnd != null)
            {
                m_MainScreenEx.m_FriendWnd.m_FriendLand = tempM2C_RequestFriendLandAndPatrolTeamData.Land;
                m_MainScreenEx.m_FriendWnd.m_FriendTeam = tempM2C_RequestFriendLandAndPatrolTeamData.PatrolTeam;
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }
        public void M2C_CreateReloadNumber(ProtocolBase protocol)
        {
            M2C_CreateReloadNumber tempM2C_CreateReloadNumber = new M2C_CreateReloadNumber();
            tempM2C_CreateReloadNumber.Unpack(protocol.Data);

            if (m_MainScreenEx.m_MainScreen != null)
            {
                if (tempM2C_CreateReloadNumber.Reply_State == 0)
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(207));
                }
                else if (tempM2C_CreateReloadNumber.Reply_State == 1)
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(208));
                }
                else if (tempM2C_CreateReloadNumber.Reply_State == 2)
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(209));
                }
                else if (tempM2C_CreateReloadNumber.Reply_State == 3)
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(210));
                }
                else if (tempM2C_CreateReloadNumber.Reply_State == 4)
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(210));
                }
                else
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(210));
                }
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_UpdateFriendData(ProtocolBase protocol)
        {
            M2C_UpdateFriendData tempM2C_UpdateFriendData = new M2C_UpdateFriendData();
            tempM2C_UpdateFriendData.Unpack(protocol.Data);

            GData.PlayerParams.LoadFriendHeroData(tempM2C_UpdateFriendData.FriendDatas);

            if (m_MainScreenEx.m_FriendWnd != null)
            {
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void ReceiveM2C_UseItem(ProtocolBase protocol)
        {
            M2C_UseItem tempM2C_UseItem = new M2C_UseItem();
            tempM2C_UseItem.Unpack(protocol.Data);

            byte getType = tempM2C_UseItem.cGetType;
            foreach (DB_ITEM_DATA item in tempM2C_UseItem.TotalChangeItemData)
            {
                GData.PlayerParams.SaveItem(item);
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);

            if (getType == 0)
            {
                if (m_MainScreenEx.m_UseItemWnd != null)
                {
                    m_MainScreenEx.m_UseItemWnd.ShowResultByItem(tempM2C_UseItem.IDs);
                }
            }
            else if (getType == 1)
            {
                if (m_MainScreenEx.m_UseItemWnd != null)
                {
                    m_MainScreenEx.m_UseItemWnd.ShowResultByHero(tempM2C_UseItem.IDs);
                }
            }
            else if (getType == 2)
            {
                if (m_MainScreenEx.m_UseItemWnd != null)
                {
                    m_MainScreenEx.m_UseItemWnd.ShowResultByRune(tempM2C_UseItem.IDs);
                }
            }

            if (m_MainScreenEx.m_UseItemWnd != null)
            {
                m_MainScreenEx.m_UseItemWnd.UpdateItemList(tempM2C_UseItem.TotalChangeItemData);
            } 
        }

        public void M2C_RequestAchievementData(ProtocolBase protocol)
        {
            M2C_RequestAchievementData tempM2C_RequestAchievementData = new M2C_RequestAchievementData();
            tempM2C_RequestAchievementData.Unpack(protocol.Data);
            GData.PlayerParams.LoadAchievement(tempM2C_RequestAchievementData.Achievement);
        }
        public void M2C_ComposeItem(ProtocolBase protocol)
        {
            M2C_ComposeItem tempM2C_ComposeItem = new M2C_ComposeItem();
            tempM2C_ComposeItem.Unpack(protocol.Data);

            if (tempM2C_ComposeItem.bSuccess)
            {
                GData.PlayerParams.SaveItem(tempM2C_ComposeItem.ComposeItemData);
            }

            foreach (long id in tempM2C_ComposeItem.lOblationID)
            {
                GData.PlayerParams.m_ItemDatas.Remove(id);
                GData.PlayerParams.m_EquipDatas.Remove(id);
            }

            if (m_MainScreenEx.m_MoldWnd != null)
            {
                if (m_MainScreenEx.m_MoldWnd.m_PandoraWnd != null)
                {
                    m_MainScreenEx.m_MoldWnd.m_PandoraWnd.SetResult(tempM2C_ComposeItem.bSuccess, tempM2C_ComposeItem.bBigSuccess, tempM2C_ComposeItem.ComposeItemData);
                    m_MainScreenEx.m_MoldWnd.m_PandoraWnd.BoxShow();
                }
                m_MainScreenEx.m_MoldWnd.SetEquipForPandoraWnd(false);
            }
        }
        public void M2C_ChangeVIPFindItemFreeTimes(ProtocolBase protocol)
        {
            M2C_ChangeVIPFindItemFreeTimes tempM2C_ChangeVIPFindItemFreeTimes = new M2C_ChangeVIPFindItemFreeTimes();
            tempM2C_ChangeVIPFindItemFreeTimes.Unpack(protocol.Data);
            GData.PlayerParams.cVIPFreeFindItemTimes = tempM2C_ChangeVIPFindItemFreeTimes.cNum;
        }
        public void M2C_GiveQuestConditionData(ProtocolBase protocol)//设置任务和成就的完成条件
        {
            M2C_GiveQuestConditionData tempM2C_GiveQuestConditionData = new M2C_GiveQuestConditionData();
            tempM2C_GiveQuestConditionData.Unpack(protocol.Data);
            GData.PlayerParams.m_QuestConditionData = tempM2C_GiveQuestConditionData.ConditionData;
            GData.PlayerParams.bGetQuestConditionData = true;
        }

        public void M2C_ChangeSkill(ProtocolBase protocol)
        {
            M2C_ChangeSkill tempM2C_ChangeSkill = new M2C_ChangeSkill();
            tempM2C_ChangeSkill.Unpack(protocol.Data);

            GData.PlayerParams.m_SelfData.uSpecialSkillID = tempM2C_ChangeSkill.uNewSpecialID;
            GData.PlayerParams.cFreeChangeSkillTimes = tempM2C_ChangeSkill.cFreeTimes;
            GData.PlayerParams.cVIPFreeChangeSkillTimes = tempM2C_ChangeSkill.cVIPFreeTimes;
            if (m_MainScreenEx.m_RankUpWnd != null)
            {
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }
        
        public void M2C_Talk(ProtocolBase protocol)
        {
            M2C_Talk tempM2C_Talk = new M2C_Talk();
            tempM2C_Talk.Unpack(protocol.Data);

            if (m_MainScreenEx.m_TalkWnd != null && m_MainScreenEx.m_TalkWnd.gameObject.activeInHierarchy)
            {
                for (int i = 0; i < tempM2C_Talk.TalkObjs.Length; i++)
                {
                    m_MainScreenEx.m_TalkWnd.NewTalkObj(tempM2C_Talk.pTalkTime[i], tempM2C_Talk.TalkObjs[i]);
                }
                m_MainScreenEx.m_TalkWnd.m_GetTime = System.DateTime.Now.AddSeconds(10);
                m_MainScreenEx.m_TalkWnd.bGet = true;
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_DiaryReSetData(ProtocolBase protocol)
        {
            M2C_DiaryReSetData tempM2C_DiaryReSetData = new M2C_DiaryReSetData();
            tempM2C_DiaryReSetData.Unpack(protocol.Data);

            GData.PlayerParams.m_QuestConditionData = tempM2C_DiaryReSetData.ResetQuestCondition;  //重置任务条件
            GData.PlayerParams.m_Quest.Clear();                                                     //清空任务完成表
            for (int i = 0; i < tempM2C_DiaryReSetData.uFindItemList.Length; i++)                   //重置搜索列表
            {
                GData.PlayerParams.m_FindItemList[i] = tempM2C_DiaryReSetData.uFindItemList[i];
            }
            GData.PlayerParams.m_cTodayWeather = tempM2C_DiaryReSetData.cTodayWeather;              //天气
            GData.PlayerParams.LoadStageData(tempM2C_DiaryReSetData.DiaryResetStage);               //重置冒险奇遇数据
            GData.PlayerParams.m_AllInviteBattleID.Clear();                                         //和好友冒险完成情况
            GData.PlayerParams.m_nMonth = tempM2C_DiaryReSetData.nNowMonth;                         //刷存值
        }

        public void M2C_UpdateFindItemList(ProtocolBase protocol)
        {
            M2C_UpdateFindItemList tempM2C_DiaryReSetData = new M2C_UpdateFindItemList();
            tempM2C_DiaryReSetData.Unpack(protocol.Data);

            GData.PlayerParams.m_FindItemList = tempM2C_DiaryReSetData.uFindItemList;
            GData.PlayerParams.bGetItemListData = true;
        }

        public void M2C_UpdateItem(ProtocolBase protocol)
        {
            M2C_UpdateItem tempM2C_UpdateItem = new M2C_UpdateItem();
            tempM2C_UpdateItem.Unpack(protocol.Data);
            GData.PlayerParams.SaveItem(tempM2C_UpdateItem.ItemData);
        }

        public void M2C_GetLoginGift(ProtocolBase protocol)
        {
            M2C_GetLoginGift tempM2C_GetLoginGift = new M2C_GetLoginGift();
            tempM2C_GetLoginGift.Unpack(protocol.Data);

            GData.PlayerParams.lLastGetLoginGiftTime = tempM2C_GetLoginGift.lLastGetLoginGiftTime;
            GData.PlayerParams.cLoginGiftCount = tempM2C_GetLoginGift.cLoginGiftCount;

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_FindItem(ProtocolBase protocol)
        {
            M2C_FindItem tempM2C_FindItem = new M2C_FindItem();
            tempM2C_FindItem.Unpack(protocol.Data);

            GData.PlayerParams.cFreeFindItemTimes = tempM2C_FindItem.cFreeTimes;
            GData.PlayerParams.cVIPFreeFindItemTimes = tempM2C_FindItem.cVIPFreeTimes;
            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindItemWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindItemWnd.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_GodDoorWnd.UpDateTip("FindItemWnd");
                GData.PlayerParams.m_FindItemList[(int)tempM2C_FindItem.cIndex] = 0;
                m_MainScreenEx.m_GodDoorWnd.m_FindItemWnd.SetTarget(tempM2C_FindItem.cIndex);
            }
        }

        public void M2C_GetNewItemList(ProtocolBase protocol)
        {
            M2C_GetNewItemList tempM2C_DiaryReSetData = new M2C_GetNewItemList();
            tempM2C_DiaryReSetData.Unpack(protocol.Data);

            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindItemWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindItemWnd.gameObject.activeInHierarchy)
            {
                GData.PlayerParams.m_FindItemList = tempM2C_DiaryReSetData.uFindItemList;
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_Mold(ProtocolBase protocol)
        {
            M2C_Mold tempM2C_Mold = new M2C_Mold();
            tempM2C_Mold.Unpack(protocol.Data);

            GData.PlayerParams.SaveItem(tempM2C_Mold.EquipData);

            if (m_MainScreenEx.m_MoldWnd != null)
            {
                m_MainScreenEx.m_MoldWnd.UpdateEquipList();
                if (m_MainScreenEx.m_MoldWnd.m_MoldResultWnd.gameObject.activeInHierarchy)
                {
                    m_MainScreenEx.m_MoldWnd.MoldAni();
                    m_MainScreenEx.m_MoldWnd.m_MoldResultWnd.SetDataForCompare(tempM2C_Mold.EquipData);
                }
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_Strengthening(ProtocolBase protocol)
        {
            M2C_Strengthening tempM2C_Strengthening = new M2C_Strengthening();
            tempM2C_Strengthening.Unpack(protocol.Data);

            GData.PlayerParams.SaveItem(tempM2C_Strengthening.EquipData);

            if (m_MainScreenEx.m_MoldWnd != null)
            {
                m_MainScreenEx.m_MoldWnd.UpdateEquipList();
                if (m_MainScreenEx.m_MoldWnd.m_StrengtheningResultWnd.gameObject.activeInHierarchy)
                {
                    m_MainScreenEx.m_MoldWnd.MoldAni();
                    m_MainScreenEx.m_MoldWnd.m_StrengtheningResultWnd.SetDataForCompare(tempM2C_Strengthening.EquipData);
                }
            }
        }

        public void M2C_ChangeEquip(ProtocolBase protocol)
        {
            M2C_ChangeEquip tempM2C_ChangeEquip = new M2C_ChangeEquip();
            tempM2C_ChangeEquip.Unpack(protocol.Data);

            if (tempM2C_ChangeEquip.HeroData.uID != 0)
            {
                GData.PlayerParams.UpdateHeroData(tempM2C_ChangeEquip.HeroData);
                if (m_MainScreenEx.m_CharacterWnd != null)
                {
                    m_MainScreenEx.m_CharacterWnd.SetData(tempM2C_ChangeEquip.HeroData);
                }
            }

            if (m_MainScreenEx.m_MoldWnd != null)
            {
                m_MainScreenEx.m_MoldWnd.OnReceiveChangeEquip();
            }
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_ChangeRune(ProtocolBase protocol)
        {
            M2C_ChangeRune tempM2C_ChangeRune = new M2C_ChangeRune();
            tempM2C_ChangeRune.Unpack(protocol.Data);

            GData.PlayerParams.UpdateHeroData(tempM2C_ChangeRune.HeroData);

            if (m_MainScreenEx.m_CharacterWnd != null)
            {
                m_MainScreenEx.m_CharacterWnd.SetData(tempM2C_ChangeRune.HeroData);
            }
        }

        public void M2C_UnloadRune(ProtocolBase protocol)
        {
            M2C_UnloadRune tempM2C_UnloadRune = new M2C_UnloadRune();
            tempM2C_UnloadRune.Unpack(protocol.Data);

            GData.PlayerParams.UpdateRuneData(tempM2C_UnloadRune.RuneData);

            if (m_MainScreenEx.m_MoldWnd != null && m_MainScreenEx.m_MoldWnd.m_FindRuneWnd != null && m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.m_SelectRuneWnd != null && m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.m_SelectRuneWnd.m_UnLoadRuneUse != null && m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.m_SelectRuneWnd.m_UnLoadRuneUse.m_DBRuneData != null)
            {
                m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.m_SelectRuneWnd.m_UnLoadRuneUse.m_DBRuneData = tempM2C_UnloadRune.RuneData;
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
                m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.m_SelectRuneWnd.m_UnLoadRuneUse = null;
            }
        }

        public void M2C_UnloadEquip(ProtocolBase protocol)
        {
            M2C_UnloadEquip tempM2C_UnloadEquip = new M2C_UnloadEquip();
            tempM2C_UnloadEquip.Unpack(protocol.Data);

            GData.PlayerParams.SaveItem(tempM2C_UnloadEquip.EquipData);

            if (m_MainScreenEx.m_MoldWnd != null && m_MainScreenEx.m_MoldWnd.m_PandoraWnd != null && m_MainScreenEx.m_MoldWnd.m_PandoraWnd.m_SelectItemWnd != null && m_MainScreenEx.m_MoldWnd.m_PandoraWnd.m_UnloadEquipUse != null)
            {
                m_MainScreenEx.m_MoldWnd.m_PandoraWnd.EndUnloadEquip();
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_RequestLoginInLoadData(ProtocolBase protocol)
        {
            M2C_RequestLoginInLoadData tempM2C_RequestLoginInLoadData = new M2C_RequestLoginInLoadData();
            tempM2C_RequestLoginInLoadData.Unpack(protocol.Data);

            GData.PlayerParams.cFreeFindItemTimes = tempM2C_RequestLoginInLoadData.cFreeFindItemTimes;
            GData.PlayerParams.cFreeChangeSkillTimes = tempM2C_RequestLoginInLoadData.cFreeChangeSkillTimes;
            GData.PlayerParams.cVIPFreeChangeSkillTimes = tempM2C_RequestLoginInLoadData.cVIPFreeChangeSkillTimes;
            GData.PlayerParams.cVIPFreeFindItemTimes = tempM2C_RequestLoginInLoadData.cVIPFindItemFreeTimes;
            GData.PlayerParams.nVIPUseAPItemTimes = tempM2C_RequestLoginInLoadData.nVIPUseApItemTimes;
            GData.PlayerParams.m_lFullApTime = tempM2C_RequestLoginInLoadData.lFullApTime + System.DateTime.Now.Ticks;
            GData.PlayerParams.m_SelfData.nTotalPoints = (int)tempM2C_RequestLoginInLoadData.uTotalPoints;
            GData.PlayerParams.nVIP = _VIP_.GetVIP(tempM2C_RequestLoginInLoadData.uTotalPoints);
            GData.PlayerParams.m_cPushTimes = tempM2C_RequestLoginInLoadData.cPushTimes;
            GData.PlayerParams.m_cTodayWeather = tempM2C_RequestLoginInLoadData.cTodayWeather;
            GData.PlayerParams.lLastGetLoginGiftTime = tempM2C_RequestLoginInLoadData.lLastGetLoginGiftTime;
            GData.PlayerParams.cLoginGiftCount = tempM2C_RequestLoginInLoadData.cLoginGiftCount;
            GData.PlayerParams.m_nMonth = tempM2C_RequestLoginInLoadData.nMonth;
            if (_GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(tempM2C_RequestLoginInLoadData.uLastStageID) != null)
            {
                GData.PlayerParams.uLastStage = tempM2C_RequestLoginInLoadData.uLastStageID;
            }
            else
            {
                GData.PlayerParams.uLastStage = 1101;
            }
            GData.PlayerParams.LoadGodHouseData(tempM2C_RequestLoginInLoadData.GodHouseDatas);
        }

        public void UpdateGodHouseData(ProtocolBase protocol)
        {
            DB_GODHOUSE_DATA godHouseData = new DB_GODHOUSE_DATA();
            godHouseData.Unpack(protocol.Data);
            GData.PlayerParams.UpdateGodHouseData(godHouseData);
        }

        public void M2C_BuyGod(ProtocolBase protocol)
        {
            M2C_BuyGod tempM2C_BuyGod = new M2C_BuyGod();
            tempM2C_BuyGod.Unpack(protocol.Data);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_BuyGod.GodHouseData);

            if (m_MainScreenEx.m_GodHouseWnd != null)
            {
                m_MainScreenEx.m_GodHouseWnd.SetBuyGod();
            }
        }

        public void M2C_LvUpLand(ProtocolBase protocol)
        {
            M2C_LvUpLand tempM2C_LvUpLand = new M2C_LvUpLand();
            tempM2C_LvUpLand.Unpack(protocol.Data);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_LvUpLand.GodHouseData);

            if (m_MainScreenEx.m_GodHouseWnd != null)
            {
                m_MainScreenEx.m_GodHouseWnd.SetLvUpLand();
            }
        }

        public void M2C_SelectGod(ProtocolBase protocol)
        {
            M2C_SelectGod tempM2C_SelectGod = new M2C_SelectGod();
            tempM2C_SelectGod.Unpack(protocol.Data);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_SelectGod.NewGodHouseData);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_SelectGod.OldGodHouseData);

            if (m_MainScreenEx.m_GodHouseWnd != null)
            {
                m_MainScreenEx.m_GodHouseWnd.SetSelectGod();
            }
        }
        public void M2C_SelectGodWnd(ProtocolBase protocol)
        {
            M2C_SelectGodWnd tempM2C_SelectGodWnd = new M2C_SelectGodWnd();
            tempM2C_SelectGodWnd.Unpack(protocol.Data);

            if (tempM2C_SelectGodWnd.GodHouseData.uGodHouseID != 0)
            {
                GData.PlayerParams.UpdateGodHouseData(tempM2C_SelectGodWnd.GodHouseData);
            }

            if (m_MainScreenEx.m_SelectGodWnd != null)
            {
                m_MainScreenEx.m_SelectGodWnd.CloseWnd();
            }

            MainScreenEx.m_MainScreenEx.OpenMainScreen();
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_ModifyFlag(ProtocolBase protocol)
        {
            M2C_ModifyFlag tempM2C_ModifyFlag = new M2C_ModifyFlag();
            tempM2C_ModifyFlag.Unpack(protocol.Data);

            GData.PlayerParams.m_SelfData.uFlag = tempM2C_ModifyFlag.uFlag;
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_TutorialTeamEdit(ProtocolBase protocol)
        {
            GData.PlayerParams.RemoveAllBattleTeam();

            if (m_MainScreenEx.m_MainScreen != null)
            {
                foreach(BattleTeamObj item in m_MainScreenEx.m_MainScreen.m_BattleTeam)
                {
                    item.HeroData = null;
                    item.SetShow();
                }
                m_MainScreenEx.m_MainScreen.m_BattleTeamObj = null;
            }

            if (m_MainScreenEx.m_StageWnd != null)
            {
                foreach (BattleTeamObj item in m_MainScreenEx.m_StageWnd.m_BattleTeam)
                {
                    item.HeroData = null;
                    item.SetShow();
                }
                m_MainScreenEx.m_StageWnd.m_BattleTeamObj = null;
            }

            if (m_MainScreenEx.m_ActivityStageWnd != null)
            {
                foreach (BattleTeamObj item in m_MainScreenEx.m_ActivityStageWnd.m_BattleTeam)
                {
                    item.HeroData = null;
                    item.SetShow();
                }
                m_MainScreenEx.m_ActivityStageWnd.m_BattleTeamObj = null;
            }
            
            GData.PlayerParams.RemovePatrolTeam(9);

            if (m_MainScreenEx.m_MainScreen != null)
            {
                m_MainScreenEx.m_MainScreen.m_PatrolTeam[0].HeroData = null;
                m_MainScreenEx.m_MainScreen.m_PatrolTeam[0].SetShow();
                m_MainScreenEx.m_MainScreen.m_PatrolTeamObj = null;
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_TutorialBattleItemEdit()
        {
            GData.PlayerParams.RemoveAllBattleItem();

            GData.PlayerParams.m_SelfData.uFlag |= 256;

            if (m_MainScreenEx.m_StageWnd != null)
            {
                m_MainScreenEx.m_StageWnd.SetBattleTeam();
            }
            
            m_MainScreenEx.CloseLoading(null);
        }

        public void M2C_SelectLand(ProtocolBase protocol)
        {
            M2C_SelectLand tempM2C_SelectLand = new M2C_SelectLand();
            tempM2C_SelectLand.Unpack(protocol.Data);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_SelectLand.NewGodHouseData);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_SelectLand.OldGodHouseData);

            if (m_MainScreenEx.m_GodHouseWnd != null)
            {
                m_MainScreenEx.m_GodHouseWnd.SetSelectLand();
            }
        }

        public void M2C_BuyLand(ProtocolBase protocol)
        {
            M2C_BuyLand tempM2C_BuyLand = new M2C_BuyLand();
            tempM2C_BuyLand.Unpack(protocol.Data);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_BuyLand.GodHouseData);

            if (m_MainScreenEx.m_GodHouseWnd != null)
            {
                m_MainScreenEx.m_GodHouseWnd.SetBuyLand();
            }
        }

        public void M2C_LvupGod(ProtocolBase protocol)
        {
            M2C_LvupGod tempM2C_LvupGod = new M2C_LvupGod();
            tempM2C_LvupGod.Unpack(protocol.Data);
            GData.PlayerParams.UpdateGodHouseData(tempM2C_LvupGod.GodHouseData);

            if (m_MainScreenEx.m_GodHouseWnd != null)
            {
                m_MainScreenEx.m_GodHouseWnd.SetLvUpGod();
            }
        }

        public void FriendSomeData(ProtocolBase protocol)
        {
            FriendSomeData friendSomeData = new FriendSomeData();
            friendSomeData.Unpack(protocol.Data);
            GData.PlayerParams.m_FriendSomeData = friendSomeData;
        }

        public void M2C_GetRandomFriend(ProtocolBase protocol)
        {
            M2C_GetRandomFriend tempM2C_GetRandomFriend = new M2C_GetRandomFriend();
            tempM2C_GetRandomFriend.Unpack(protocol.Data);

            GData.PlayerParams.GetRandomFriend(tempM2C_GetRandomFriend.RandomFriendHeroDatas);

            if (m_MainScreenEx.m_FriendWnd != null)
            {
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
                m_MainScreenEx.m_FriendWnd.SetInviteFriend();
            }
        }

        public void M2C_DeleteFriend(ProtocolBase protocol)
        {
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_RequestSystemMessage(ProtocolBase protocol)
        {
            M2C_RequestSystemMessage tempM2C_RequestSystemMessage = new M2C_RequestSystemMessage();
            tempM2C_RequestSystemMessage.Unpack(protocol.Data);

            GData.PlayerParams.LoadSystemMessage(tempM2C_RequestSystemMessage.allBulletinBoardDbData);
            string pSystemMessageTimeData = PlayerPrefs.GetString("systemmessagetime");
            long lSystemMessageTime = pSystemMessageTimeData == string.Empty ? 0 : Convert.ToInt64(pSystemMessageTimeData);
            if (lSystemMessageTime < tempM2C_RequestSystemMessage.systemMessageTime)
            {
                GData.PlayerParams.m_bIsReadBulletinBoard = false;
            }
            else
            {
                GData.PlayerParams.m_bIsReadBulletinBoard = true;
            }
            PlayerPrefs.SetString("systemmessagetime", tempM2C_RequestSystemMessage.systemMessageTime.ToString());

            if (m_MainScreenEx.m_MainScreen != null && m_MainScreenEx.m_MainScreen.m_bSystemMessagePlaying == false)
            {
                m_MainScreenEx.m_MainScreen.SystemMessagePlayEnd();
            }
        }

        public void M2C_RequestPvpData(ProtocolBase protocol)
        {
            M2C_RequestPvpData tempM2C_RequestPvpData = new M2C_RequestPvpData();
            tempM2C_RequestPvpData.Unpack(protocol.Data);

            if (m_MainScreenEx.m_PvpBattleWnd != null)
            {
                m_MainScreenEx.m_PvpBattleWnd.m_PvpPlayerDbData = tempM2C_RequestPvpData.pvpPlayerDBData;
                m_MainScreenEx.m_PvpBattleWnd.m_PvpOppDbDataArray = tempM2C_RequestPvpData.pvpOppDBDatas;
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_RequestPvpBattleData(ProtocolBase protocol)
        {
            M2C_RequestPvpBattleData tempM2C_RequestPvpBattleData = new M2C_RequestPvpBattleData();
            tempM2C_RequestPvpBattleData.Unpack(protocol.Data);

            if (m_MainScreenEx.m_PvpBattleWnd != null)
            {
                m_MainScreenEx.m_PvpBattleWnd.m_PvpOppDbData = tempM2C_RequestPvpBattleData.pvpOppDBData;
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_RequestPvpBattleResultData(ProtocolBase protocol)
        {
            M2C_RequestPvpBattleResultData tempM2C_RequestPvpBattleData = new M2C_RequestPvpBattleResultData();
            tempM2C_RequestPvpBattleData.Unpack(protocol.Data);
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_BuyPvpShopItem(ProtocolBase protocol)
        {
            M2C_BuyPvpShopItem tempM2C_BuyPvpShopItem = new M2C_BuyPvpShopItem();
            tempM2C_BuyPvpShopItem.Unpack(protocol.Data);

            if (m_MainScreenEx.m_PvpBattleWnd != null)
            {
                m_MainScreenEx.m_PvpBattleWnd.BuyPvpShopResult(tempM2C_BuyPvpShopItem);
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_GetPvpRank(ProtocolBase protocol)
        {
            M2C_GetPvpRank tempM2C_GetPvpRank = new M2C_GetPvpRank();
            tempM2C_GetPvpRank.Unpack(protocol.Data);

            if (m_MainScreenEx.m_PvpBattleWnd != null)
            {
                m_MainScreenEx.m_PvpBattleWnd.UpdatePvpRankData(tempM2C_GetPvpRank.pvpRankDbDatas);
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_ChangeName(ProtocolBase protocol)
        {
            M2C_ChangeName tempM2C_ChangeName = new M2C_ChangeName();
            tempM2C_ChangeName.Unpack(protocol.Data);

            foreach (DB_ITEM_DATA dbItemData in tempM2C_ChangeName.UpdateItemData)
            {
                GData.PlayerParams.SaveItem(dbItemData);
            }
            if (tempM2C_ChangeName.bSuccess)
            {
                GData.PlayerParams.m_SelfData.pName = tempM2C_ChangeName.pName;
                if (m_MainScreenEx.m_UseItemWnd != null && m_MainScreenEx.m_UseItemWnd.m_ChangeNameWnd.activeInHierarchy)
                {
                    m_MainScreenEx.m_UseItemWnd.m_ChangeNameWnd.SetActive(false);
                    m_MainScreenEx.m_UseItemWnd.UpdateItemList(tempM2C_ChangeName.UpdateItemData);
                }
            }
        }

        public void M2C_UpdateRuneData(ProtocolBase protocol)
        {
            M2C_UpdateRuneData tempM2C_UpdateRuneData = new M2C_UpdateRuneData();
            tempM2C_UpdateRuneData.Unpack(protocol.Data);
            GData.PlayerParams.UpdateRuneData(tempM2C_UpdateRuneData.RuneData);
        }

        public void M2C_LevelUpRune(ProtocolBase protocol)
        {
            M2C_LevelUpRune tempM2C_LevelUpRune = new M2C_LevelUpRune();
            tempM2C_LevelUpRune.Unpack(protocol.Data);
            GData.PlayerParams.UpdateRuneData(tempM2C_LevelUpRune.Target);
            foreach (long key in tempM2C_LevelUpRune.Oblations)
            {
                GData.PlayerParams.DeleteRuneDataByKey(key);
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_SellRune(ProtocolBase protocol)
        {
            M2C_SellRune tempM2C_SellRune = new M2C_SellRune();
            tempM2C_SellRune.Unpack(protocol.Data);

            foreach (long key in tempM2C_SellRune.SellID)
            {
                GData.PlayerParams.DeleteRuneDataByKey(key);
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_FindRune(ProtocolBase protocol)
        {
            M2C_FindRune tempM2C_FindRune = new M2C_FindRune();
            tempM2C_FindRune.Unpack(protocol.Data);

            if (tempM2C_FindRune.GetRune.lUniqID != 0)
            {
                GData.PlayerParams.UpdateRuneData(tempM2C_FindRune.GetRune);
            }

            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_WndType == FindRuneWnd.WndType.FIND)
            {
                _RUNE_ rune = _GAMEDATA_<uint, _RUNE_>.GetData(tempM2C_FindRune.GetRune.uRuneID);
                if (rune == null)
                {
                    return;
                }
                bool bAni = false;
                if ((tempM2C_FindRune.cMap < tempM2C_FindRune.cEndMap && tempM2C_FindRune.cMap != 5) || tempM2C_FindRune.cEndMap == 5)
                {
                    bAni = true;
                }
                else if ((tempM2C_FindRune.cMap > tempM2C_FindRune.cEndMap && tempM2C_FindRune.cEndMap != 5) || tempM2C_FindRune.cEndMap == 1)
                {
                    bAni = false;
                }

                m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_FindData = new FindData(rune, bAni, (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.MAPNUM)tempM2C_FindRune.cEndMap);
                GData.PlayerParams.NowMap = (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.MAPNUM)tempM2C_FindRune.cEndMap;
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_FindRuneX10(ProtocolBase protocol)
        {
            M2C_FindRuneX10 tempM2C_FindRune = new M2C_FindRuneX10();
            tempM2C_FindRune.Unpack(protocol.Data);

            foreach (DB_RUNE_DATA tempData in tempM2C_FindRune.GetRune)
            {
                if (tempData.lUniqID != 0)
                {
                    GData.PlayerParams.UpdateRuneData(tempData);
                }
            }
            if (m_MainScreenEx.m_GodDoorWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd != null && m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_WndType == FindRuneWnd.WndType.FIND)
            {
                _RUNE_ rune = _GAMEDATA_<uint, _RUNE_>.GetData(tempM2C_FindRune.GetRune[tempM2C_FindRune.GetRune.Length - 1].uRuneID);
                if (rune == null)
                {
                    return;
                }
                bool bAni = false;
                if ((tempM2C_FindRune.cMap < tempM2C_FindRune.cEndMap && tempM2C_FindRune.cMap != 5) || tempM2C_FindRune.cEndMap == 5)
                {
                    bAni = true;
                }
                else if ((tempM2C_FindRune.cMap > tempM2C_FindRune.cEndMap && tempM2C_FindRune.cEndMap != 5) || tempM2C_FindRune.cEndMap == 1)
                {
                    bAni = false;
                }

                m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.m_FindData = new FindData(rune, bAni, (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.MAPNUM)tempM2C_FindRune.cEndMap);
                GData.PlayerParams.NowMap = (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.MAPNUM)tempM2C_FindRune.cEndMap;
                m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.FindX10Use.Clear();
                foreach (DB_RUNE_DATA tempData in tempM2C_FindRune.GetRune)
                {
                    m_MainScreenEx.m_GodDoorWnd.m_FindRuneWnd.FindX10Use.Add(_GAMEDATA_<uint, _RUNE_>.GetData(tempData.uRuneID));
                }
                MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
            }
        }

        public void M2C_ChangeBattleTeam(ProtocolBase protocol)
        {
            M2C_ChangeBattleTeam tempM2C_ChangeBattleTeam = new M2C_ChangeBattleTeam();
            tempM2C_ChangeBattleTeam.Unpack(protocol.Data);
            GData.PlayerParams.ChangeBattleTeam(tempM2C_ChangeBattleTeam.NewHero, tempM2C_ChangeBattleTeam.cIndex);

            if (m_MainScreenEx.m_MainScreen != null && m_MainScreenEx.m_MainScreen.m_BattleTeamObj != null)
            {
                uint heroID = 0;
                if (GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)tempM2C_ChangeBattleTeam.cIndex, out heroID))
                {
                    m_MainScreenEx.m_MainScreen.m_BattleTeamObj.HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(heroID);
                }
                else
                {
                    m_MainScreenEx.m_MainScreen.m_BattleTeamObj.HeroData = null;
                }
                m_MainScreenEx.m_MainScreen.m_BattleTeamObj.SetShow();
                m_MainScreenEx.m_MainScreen.m_BattleTeamObj = null;
                m_MainScreenEx.m_MainScreen.m_SelectHeroWnd.gameObject.SetActive(false);
            }

            if (m_MainScreenEx.m_StageWnd != null && m_MainScreenEx.m_StageWnd.m_BattleTeamObj != null)
            {
                uint heroID = 0;
                if (GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)tempM2C_ChangeBattleTeam.cIndex, out heroID))
                {
                    m_MainScreenEx.m_StageWnd.m_BattleTeamObj.HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(heroID);
                }
                else
                {
                    m_MainScreenEx.m_StageWnd.m_BattleTeamObj.HeroData = null;
                }
                m_MainScreenEx.m_StageWnd.m_BattleTeamObj.SetShow();
                m_MainScreenEx.m_StageWnd.m_BattleTeamObj = null;
                m_MainScreenEx.m_StageWnd.m_SelectHeroWnd.gameObject.SetActive(false);
            }

            if (m_MainScreenEx.m_ActivityStageWnd != null && m_MainScreenEx.m_ActivityStageWnd.m_BattleTeamObj != null)
            {
                uint heroID = 0;
                if (GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)tempM2C_ChangeBattleTeam.cIndex, out heroID))
                {
                    m_MainScreenEx.m_ActivityStageWnd.m_BattleTeamObj.HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(heroID);
                }
                else
                {
                    m_MainScreenEx.m_ActivityStageWnd.m_BattleTeamObj.HeroData = null;
                }
                m_MainScreenEx.m_ActivityStageWnd.m_BattleTeamObj.SetShow();
                m_MainScreenEx.m_ActivityStageWnd.m_BattleTeamObj = null;
                m_MainScreenEx.m_ActivityStageWnd.m_SelectHeroWnd.gameObject.SetActive(false);
            }

            if (m_MainScreenEx.m_HeroStoryStageWnd != null && m_MainScreenEx.m_HeroStoryStageWnd.m_BattleTeamObj != null)
            {
                uint heroID = 0;
                if (GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)tempM2C_ChangeBattleTeam.cIndex, out heroID))
                {
                    m_MainScreenEx.m_HeroStoryStageWnd.m_BattleTeamObj.HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(heroID);
                }
                else
                {
                    m_MainScreenEx.m_HeroStoryStageWnd.m_BattleTeamObj.HeroData = null;
                }
                m_MainScreenEx.m_HeroStoryStageWnd.m_BattleTeamObj.SetShow();
                m_MainScreenEx.m_HeroStoryStageWnd.m_BattleTeamObj = null;
                m_MainScreenEx.m_HeroStoryStageWnd.m_SelectHeroWnd.gameObject.SetActive(false);
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_ChangePatrolTeam(ProtocolBase protocol)
        {
            M2C_ChangePatrolTeam tempM2C_ChangePatrolTeam = new M2C_ChangePatrolTeam();
            tempM2C_ChangePatrolTeam.Unpack(protocol.Data);
            GData.PlayerParams.ChangePatroTeam(tempM2C_ChangePatrolTeam.NewHero, tempM2C_ChangePatrolTeam.cIndex);

            if (m_MainScreenEx.m_MainScreen != null)
            {
                uint heroID = 0;
                if (GData.PlayerParams.m_PatrolHeroDatas.TryGetValue((uint)tempM2C_ChangePatrolTeam.cIndex, out heroID))
                {
                    m_MainScreenEx.m_MainScreen.m_PatrolTeamObj.HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(heroID);
                }
                else
                {
                    m_MainScreenEx.m_MainScreen.m_PatrolTeamObj.HeroData = null;
                }
                m_MainScreenEx.m_MainScreen.m_PatrolTeamObj.SetShow();
                m_MainScreenEx.m_MainScreen.m_PatrolTeamObj = null;
                m_MainScreenEx.m_MainScreen.m_SelectHeroWnd.gameObject.SetActive(false);
            }

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_RemoveBattleTeam(ProtocolBase protocol)
        {
            M2C_RemoveBattleTeam tempM2C_RemoveBattleTeam = new M2C_RemoveBattleTeam();
            tempM2C_RemoveBattleTeam.Unpack(protocol.Data);

            GData.PlayerParams.RemoveBattleTeam(tempM2C_RemoveBattleTeam.cIndex);
            
            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_RemovePatrolTeam(ProtocolBase protocol)
        {
            M2C_RemovePatrolTeam tempM2C_RemovePatrolTeam = new M2C_RemovePatrolTeam();
            tempM2C_RemovePatrolTeam.Unpack(protocol.Data);

            GData.PlayerParams.RemovePatrolTeam(tempM2C_RemovePatrolTeam.cIndex);

            MainScreenEx.m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_SaveFruit(ProtocolBase protocol)
        {
            M2C_SaveFruit tempM2C_SaveFruit = new M2C_SaveFruit();
            tempM2C_SaveFruit.Unpack(protocol.Data);

            GData.PlayerParams.UpdateHeroData(tempM2C_SaveFruit.HeroDBData);
            GData.PlayerParams.SaveItem(tempM2C_SaveFruit.ItemDBData);

            if (m_MainScreenEx.m_CharacterWnd != null)
            {
                m_MainScreenEx.m_CharacterWnd.SetData(tempM2C_SaveFruit.HeroDBData);
                m_MainScreenEx.m_CharacterWnd.EmptyFruitShow(true);
            }

            m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_RemoveFruit(ProtocolBase protocol)
        {
            M2C_RemoveFruit tempM2C_RemoveFruit = new M2C_RemoveFruit();
            tempM2C_RemoveFruit.Unpack(protocol.Data);

            GData.PlayerParams.UpdateHeroData(tempM2C_RemoveFruit.HeroDBData);
            GData.PlayerParams.SaveItem(tempM2C_RemoveFruit.ItemDBData);

            if (m_MainScreenEx.m_CharacterWnd != null)
            {
                m_MainScreenEx.m_CharacterWnd.SetData(tempM2C_RemoveFruit.HeroDBData);
            }

            m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_InAppPurchase(ProtocolBase protocol)
        {
            M2C_InAppPurchase msg = new M2C_InAppPurchase();
            msg.Unpack(protocol.Data);
            if (msg.pToken.Length > 0)
            {
#if UNITY_IOS
                FY.Native.AskToConfirm(msg.pToken);
#endif
            }
            Debug.Log("M2C_InAppPurchase:" + msg.nCurrentPoints + "," + msg.nCurrentFreePoints);
            GData.PlayerParams.ChangePoint(msg.nCurrentPoints, msg.nCurrentFreePoints);
            GData.PlayerParams.ChangeTotalPoint(msg.nTotalPoints, msg.nTotalFreePoints);
            this.ReFreshUIData();

            if (m_MainScreenEx.m_AddStarWnd != null)
            {
                m_MainScreenEx.m_AddStarWnd.UpdateInAppPurchase(msg);
            }

            m_MainScreenEx.CloseLoading(protocol);
        }

        public void M2C_GetVitem(ProtocolBase protocol)
        {
            m_MainScreenEx.CloseLoading(protocol);
            M2C_GetVitem msg = new M2C_GetVitem();
            msg.Unpack(protocol.Data);
            if (msg.result == 1)
            {
                if (m_MainScreenEx.m_MainScreen != null)
                {
                    uint[] items = new uint[5] { (uint)msg.item1DataID, (uint)msg.item2DataID, (uint)msg.item3DataID, (uint)msg.item4DataID, (uint)msg.item5DataID };
                    GameObject result = ResultWnd.CreateResultWndWithItemDatas(m_MainScreenEx.m_MainScreen.gameObject, items);
                    result.transform.localPosition = new Vector3(0, 0, -1400);
                }
            }
            else if (msg.result == 2)
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(178));
            }
            else if (msg.result == 3)
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(179));
            }
            else if (msg.result == 4)
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(180));
            }
            else if (msg.result == 5)
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(177));
            }
            else
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(175));
            }
        }

        public void M2C_GetActivityVitem(ProtocolBase protocol)
        {
            m_MainScreenEx.CloseLoading(protocol);
            M2C_GetActivityVitem msg = new M2C_GetActivityVitem();
            msg.Unpack(protocol.Data);
            if (msg.allItemID.Length > 0)
            {
                if (m_MainScreenEx.m_MainScreen != null)
                {
                    uint[] items = new uint[msg.allItemID.Length];
                    int index = 0;
                    foreach (int item in msg.allItemID)
                    {
                        items[index] = (uint)item;
                        index++;
                    }
                    GameObject result = ResultWnd.CreateResultWndWithItemDatas(m_MainScreenEx.m_MainScreen.gameObject, items);
                    result.transform.localPosition = new Vector3(0, 0, -1400);
                }
            }
            else
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(184));
            }
        }

        public void CheckAndEnterMainScreenEx()
        {
            if (GData.PlayerParams.m_SelfData.pName == TELRELIN.Utility.GetMD5Hash(GData.PlayerParams.m_SelfData.login_id.ToString()))
            {
                MainScreenEx.m_MainScreenEx.OpenLoginWndWithCreateCharacterArea();
                MainScreenEx.m_MainScreenEx.CloseLoading(null);
            }
            else
            {
                GData.PlayerParams.ReGetData();
                MainScreenEx.m_MainScreenEx.RequestAllDataThenWaitDataCome();
            }
        }

        public void SendNote(uint uStringID)
        {
            SendNote(uStringID, new object[0]);
        }

        public void SendNote(uint uStringID, object[] objs)
        {
            _STRINGDATA_ data = _GAMEDATA_<uint, _STRINGDATA_>.GetData(uStringID);
            if (data == null)
            {
                return;
            }

            string pMsg = string.Empty;
            if (objs == null || objs.Length <= 0)
            {
                pMsg = data.pString;
            }
            else
            {
                pMsg = string.Format(data.pString, objs);
            }

            SendNote(pMsg);
        }

        public void SendNote(string pMsg)
        {
            new Tip(TipWnd.TipType.TIP, pMsg);
            if (m_MainScreenEx.m_LoadingWnd != null && m_MainScreenEx.m_LoadingWnd.gameObject.activeInHierarchy)
            {
                m_MainScreenEx.m_LoadingWnd.DestroyThis();
            }
            Debug.Log("System msg : " + pMsg);
        }
    }
}
