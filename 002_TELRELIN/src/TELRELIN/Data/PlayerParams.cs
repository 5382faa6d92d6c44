/*
 * Keeps the client-side copy of the player's state. Load* methods clear a collection and refill it
 * from a server reply, Update/Save methods apply single changes, and query methods derive counts,
 * limits and action points from it. Team slots are stored twice: as the slot maps
 * m_BattleHeroDatas/m_PatrolHeroDatas and as bits in each hero's uFlag. ChangeTeam and SetSlotFlag
 * keep the two in step, and SetTeamByFlag rebuilds the maps from the bits. SaveItem also maintains
 * m_EquipDatas and m_ComposeItemList as views derived from m_ItemDatas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace TELRELIN.Data
{
    /// <summary>
    /// 玩家数据集合。由服务器回复填充，窗口从这里读取。
    /// 时间字段(m_lFullApTime, lAdvantureAP)保存为本地时钟的绝对 Ticks。
    /// </summary>
    public class PlayerParams
    {
        public const int    HERO_LIMIT_BASE     = 100;  // 未购买扩容包时的伙伴上限
        public const int    HERO_LIMIT_ADD      = 900;  // 每次购买扩容包(商店6)增加的上限
        public const int    HERO_AP_MAX         = 1;    // 伙伴历练点上限

        public M2C_SelfData                                 m_SelfData              = new M2C_SelfData();
        public Dictionary<uint, DB_HERO_DATA>               m_HeroDatas             = new Dictionary<uint, DB_HERO_DATA>();
        public Dictionary<long, DB_ITEM_DATA>               m_ItemDatas             = new Dictionary<long, DB_ITEM_DATA>();
        public Dictionary<long, uint>                       m_EquipDatas            = new Dictionary<long, uint>();         // 装备唯一ID -> 物品ID
        public Dictionary<uint, uint>                       m_ComposeItemList       = new Dictionary<uint, uint>();         // 合成物品ID -> 数量
        public Dictionary<long, DB_RUNE_DATA>               m_RuneDatas             = new Dictionary<long, DB_RUNE_DATA>();
        public Dictionary<uint, DB_STAGE_DATA>              m_StageDatas            = new Dictionary<uint, DB_STAGE_DATA>();
        public Dictionary<uint, DB_SHOP_DATA>               m_ShopDatas             = new Dictionary<uint, DB_SHOP_DATA>();
        public Dictionary<uint, DB_GODHOUSE_DATA>           m_GodHouseData          = new Dictionary<uint, DB_GODHOUSE_DATA>();
        public Dictionary<uint, DB_ACTMAP_DATA>             m_ActMapData            = new Dictionary<uint, DB_ACTMAP_DATA>();  // 地图ID -> 活动地图
        public Dictionary<uint, DB_ADVANTUREAP_DATA>        m_AdvantureAPData       = new Dictionary<uint, DB_ADVANTUREAP_DATA>();
        public Dictionary<uint, uint[]>                     m_AdvantureItems        = new Dictionary<uint, uint[]>();
        public Dictionary<uint, uint>                       m_BattleHeroDatas       = new Dictionary<uint, uint>();         // 战斗位置(1-8) -> 伙伴ID
        public Dictionary<uint, uint>                       m_PatrolHeroDatas       = new Dictionary<uint, uint>();         // 巡逻位置(9-16) -> 伙伴ID
        public Dictionary<string, FriendHeroData>           m_Friend                = new Dictionary<string, FriendHeroData>();
        public Dictionary<string, FriendHeroData>           m_WaitAgreeFriend       = new Dictionary<string, FriendHeroData>();
        public Dictionary<string, FriendHeroData>           m_WaitOtherAgreeFriend  = new Dictionary<string, FriendHeroData>();
        public Dictionary<string, FriendHeroData>           m_NoInviteFriend        = new Dictionary<string, FriendHeroData>();
        public Dictionary<uint, uint>                       m_Quest                 = new Dictionary<uint, uint>();
        public Dictionary<uint, uint>                       m_Achievement           = new Dictionary<uint, uint>();
        public Dictionary<uint, DB_HERO_DATA>               m_NewGetHeroDatas       = new Dictionary<uint, DB_HERO_DATA>();
        public List<uint>                                   m_NeverGetHeroDatas     = new List<uint>();
        public List<FriendHeroData>                         m_friendHeroForBattle   = new List<FriendHeroData>();
        public List<string>                                 m_AllInviteBattleID     = new List<string>();
        public List<uint>                                   m_PushFriendItems       = new List<uint>();
        public List<DB_BULLETINBOARD_DATA>                  m_BulletinBoardDbDataList = new List<DB_BULLETINBOARD_DATA>();
        /// <summary>
        /// Fixed at 10 entries. ReGetData replaces it with a new array instead of clearing it, so
        /// references to the old array keep the old values.
        /// </summary>
        public uint[]                                       m_FindItemList          = new uint[10];
        public DB_QUESTCONDITION_DATA                       m_QuestConditionData    = new DB_QUESTCONDITION_DATA();
        public DB_SAVEPOINT_DATA                            m_SavePointData         = new DB_SAVEPOINT_DATA();
        public FriendSomeData                               m_FriendSomeData        = new FriendSomeData();

        public SVR_DEFINE.MAPNUM    NowMap = SVR_DEFINE.MAPNUM.MAP1;
        public byte[]               SelectHeroType = new byte[2];   // [0]:兵种或阵营 [1]:1兵种 2阵营 0全部
        public bool                 bSortByLvUp;
        public bool                 bGetShopData;
        public bool                 bGetQuestConditionData;
        public bool                 bGetItemListData;
        public bool                 m_bIsReadBulletinBoard;
        public uint                 m_uHeroStageID;
        public uint                 uLastStage;
        /// <summary>
        /// Absolute local Ticks at which player AP is full. Zero or any past time makes GetNowAp
        /// report the full maximum.
        /// </summary>
        public long                 m_lFullApTime;
        public byte                 cFreeFindItemTimes;
        public byte                 cFreeChangeSkillTimes;
        public byte                 cVIPFreeChangeSkillTimes;
        public byte                 cVIPFreeFindItemTimes;
        public int                  nVIPUseAPItemTimes;
        public int                  nVIP;
        public byte                 m_cPushTimes;
        public byte                 m_cTodayWeather;
        public long                 lLastGetLoginGiftTime;
        public byte                 cLoginGiftCount;
        public int                  m_nMonth;

        /// <summary>
        /// Because m_lFullApTime is reset to 0, player AP reads as full until a new full time is
        /// stored.
        /// </summary>
        public void Initialize()
        {
            m_SelfData = new M2C_SelfData();
            nVIP = 0;
            m_lFullApTime = 0;
            ReGetData();
        }

        /// <summary>
        /// 重新请求全部数据之前清空已加载的数据（不清m_SelfData）
        /// </summary>
        public void ReGetData()
        {
            // Scalar fields such as NowMap, SelectHeroType, the free-times counters and
            // m_lFullApTime are left untouched here. Only Initialize resets some of them.
            m_HeroDatas.Clear(); m_ItemDatas.Clear(); m_EquipDatas.Clear(); m_ComposeItemList.Clear();
            m_RuneDatas.Clear(); m_StageDatas.Clear(); m_ShopDatas.Clear(); m_GodHouseData.Clear();
            m_ActMapData.Clear(); m_AdvantureAPData.Clear(); m_AdvantureItems.Clear();
            m_BattleHeroDatas.Clear(); m_PatrolHeroDatas.Clear();
            m_Friend.Clear(); m_WaitAgreeFriend.Clear(); m_WaitOtherAgreeFriend.Clear(); m_NoInviteFriend.Clear();
            m_Quest.Clear(); m_Achievement.Clear(); m_NewGetHeroDatas.Clear(); m_NeverGetHeroDatas.Clear();
            m_friendHeroForBattle.Clear(); m_AllInviteBattleID.Clear(); m_PushFriendItems.Clear();
            m_BulletinBoardDbDataList.Clear();
            m_FindItemList = new uint[10];
            m_QuestConditionData = new DB_QUESTCONDITION_DATA();
            m_SavePointData = new DB_SAVEPOINT_DATA();
            m_FriendSomeData = new FriendSomeData();
            // The three "already fetched" flags go back to false so the matching data is treated
            // as not yet loaded.
            bGetShopData = bGetQuestConditionData = bGetItemListData = false;
        }

        #region 加载
        /// <summary>
        /// The whole object is replaced. Values written earlier by SetPlayerData, SetPointsData or
        /// the Change* methods are lost if this runs after them.
        /// </summary>
        public void LoadSelfData(M2C_SelfData data)
        {
            // lServerTime 是服务器时钟与本地时钟的差值(调用处用 Now.Ticks + lServerTime)
            m_SelfData = data;
        }

        public void SetPlayerData(M2C_PlayerData data)
        {
            m_SelfData.pName            = data.pName;
            m_SelfData.nGold            = data.nGold;
            m_SelfData.nFriendPoint     = data.nFriendPoint;
            m_SelfData.nGodGiftPoint    = data.nGodGiftPoint;
            m_SelfData.cLevel           = (byte)data.nLv;
            m_SelfData.lExp             = data.lExp;
            m_SelfData.uSpecialSkillID  = data.uSpecialSkillID;
            m_SelfData.pInviteID        = data.pInviteID;
        }

        public void SetPointsData(M2C_PointsData data)
        {
            m_SelfData.nPoints          = data.nPoints;
            m_SelfData.nFreePoints      = data.nFreePoints;
            m_SelfData.nPointsSpend     = data.nPointsSpend;
            m_SelfData.nFreePointsSpend = data.nFreePointsSpend;
            // Goes through ChangeTotalPoint so that nVIP is recomputed from the new total.
            ChangeTotalPoint(data.nTotalPoints, data.nTotalFreePoints);
        }

        /// <summary>
        /// The equipment and compose maps are derived from items, so they are cleared and rebuilt
        /// along with m_ItemDatas.
        /// </summary>
        public void LoadItem(DB_ITEM_DATA[] items)
        {
            m_ItemDatas.Clear();
            m_EquipDatas.Clear();
            m_ComposeItemList.Clear();
            foreach (DB_ITEM_DATA item in items)
            {
                SaveItem(item);
            }
        }

        public void LoadHeroAP(DB_ADVANTUREAP_DATA[] datas)
        {
            m_AdvantureAPData.Clear();
            foreach (DB_ADVANTUREAP_DATA ap in datas)
            {
                // The received value is treated as an offset from now and turned into an absolute
                // local time. For example, 30 minutes left becomes Now.Ticks + 18,000,000,000.
                ap.lAdvantureAP += DateTime.Now.Ticks;
                m_AdvantureAPData[ap.uID] = ap;
            }
        }

        public void LoadHeroData(DB_HERO_DATA[] heros)
        {
            m_HeroDatas.Clear();
            m_BattleHeroDatas.Clear();
            m_PatrolHeroDatas.Clear();
            foreach (DB_HERO_DATA hero in heros)
            {
                // Entries with ID 0 or count 0 are dropped. Team slot maps are rebuilt from each
                // hero's uFlag bits, which is why both team maps are cleared above.
                if (hero.uID != 0 && hero.uNum != 0)
                {
                    m_HeroDatas[hero.uID] = hero;
                    SetTeamByFlag(hero);
                }
            }
        }

        public void LoadQuest(uint[] ids)
        {
            m_Quest.Clear();
            foreach (uint id in ids)
            {
                // Used as a set, so the key and the value are both the quest ID.
                m_Quest[id] = id;
            }
        }

        public void LoadAchievement(uint[] ids)
        {
            m_Achievement.Clear();
            foreach (uint id in ids)
            {
                m_Achievement[id] = id;
            }
        }

        /// <summary>
        /// Unlike the other loaders this does not clear m_StageDatas, so received stages merge into
        /// the stages already held. Only ReGetData empties it.
        /// </summary>
        public void LoadStageData(DB_STAGE_DATA[] stages)
        {
            foreach (DB_STAGE_DATA stage in stages)
            {
                SaveStage(stage);
            }
        }

        public void LoadRuneData(DB_RUNE_DATA[] runes)
        {
            m_RuneDatas.Clear();
            foreach (DB_RUNE_DATA rune in runes)
            {
                UpdateRuneData(rune);
            }
        }

        public void LoadGodHouseData(DB_GODHOUSE_DATA[] datas)
        {
            m_GodHouseData.Clear();
            foreach (DB_GODHOUSE_DATA data in datas)
            {
                UpdateGodHouseData(data);
            }
        }

        /// <summary>
        /// 好友列表：按 cFriendType 分到好友/待我同意/待对方同意/陌生人
        /// </summary>
        public void LoadFriendHeroData(FriendHeroData[] friends)
        {
            m_Friend.Clear();
            m_WaitAgreeFriend.Clear();
            m_WaitOtherAgreeFriend.Clear();
            foreach (FriendHeroData friend in friends)
            {
                switch ((SVR_DEFINE.FRIENDTYPE)friend.cFriendType)
                {
                    case SVR_DEFINE.FRIENDTYPE.FRIEND:              m_Friend[friend.pInviteID] = friend; break;
                    case SVR_DEFINE.FRIENDTYPE.WAIT_ME_Agree:       m_WaitAgreeFriend[friend.pInviteID] = friend; break;
                    case SVR_DEFINE.FRIENDTYPE.WAIT_OTHER_AGREE:    m_WaitOtherAgreeFriend[friend.pInviteID] = friend; break;
                    // Unknown types go into the stranger map and `continue` skips the removal
                    // below. The stranger map is not cleared here, so strangers from an earlier
                    // call stay unless they are reclassified.
                    default:                                        m_NoInviteFriend[friend.pInviteID] = friend; continue;
                }
                // An ID classified as friend or pending is taken out of the stranger map, so it is
                // not listed in two places.
                m_NoInviteFriend.Remove(friend.pInviteID);
            }
        }

        /// <summary>
        /// Replaces the stranger list with the received players, minus the player and anyone
        /// already in one of the three relationship maps. It therefore filters correctly only after
        /// LoadFriendHeroData has filled those maps.
        /// </summary>
        public void GetRandomFriend(FriendHeroData[] friends)
        {
            m_NoInviteFriend.Clear();
            foreach (FriendHeroData friend in friends)
            {
                if (friend.pInviteID == m_SelfData.pInviteID || m_Friend.ContainsKey(friend.pInviteID)
                    || m_WaitAgreeFriend.ContainsKey(friend.pInviteID) || m_WaitOtherAgreeFriend.ContainsKey(friend.pInviteID))
                {
                    continue;
                }
                m_NoInviteFriend[friend.pInviteID] = friend;
            }
        }

        public void LoadSystemMessage(DB_BULLETINBOARD_DATA[] datas)
        {
            m_BulletinBoardDbDataList.Clear();
            m_BulletinBoardDbDataList.AddRange(datas);
        }
        #endregion

        #region 更新
        /// <summary>
        /// 数量为0的物品从背包中删除
        /// </summary>
        public void SaveItem(DB_ITEM_DATA item)
        {
            // Items without a unique key are ignored entirely.
            if (item.lUniqID == 0)
            {
                return;
            }
            if (item.uNum == 0)
            {
                // A zero count deletes the stack and its equipment entry. The table lookup below
                // still runs so that the compose total is recomputed.
                m_ItemDatas.Remove(item.lUniqID);
                m_EquipDatas.Remove(item.lUniqID);
            }
            else
            {
                m_ItemDatas[item.lUniqID] = item;
            }

            _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(item.uItemID);
            if (ItemData == null)
            {
                // Items missing from the item table never reach the equipment or compose maps.
                return;
            }
            // Equipment is recorded only while its count is non-zero. The zero case was already
            // removed above.
            if (ItemData.Type == _ITEMOOM_.ItemType.EQUIP && item.uNum != 0)
            {
                m_EquipDatas[item.lUniqID] = item.uItemID;
            }
            else if (ItemData.Type == _ITEMOOM_.ItemType.COMPOSE)
            {
                // The compose total adds up every stack with this uItemID after the change. For
                // example, stacks of 3 and 2 give 5, and once one stack is deleted above the total
                // becomes the other stack's count. During LoadItem each save recomputes the total,
                // so the last stack loaded leaves the full figure.
                uint uNum = GetItemNum(item.uItemID);
                if (uNum == 0)
                {
                    m_ComposeItemList.Remove(item.uItemID);
                }
                else
                {
                    m_ComposeItemList[item.uItemID] = uNum;
                }
            }
        }

        public void SaveStage(DB_STAGE_DATA stage)
        {
            if (stage.uStageID != 0)
            {
                m_StageDatas[stage.uStageID] = stage;
            }
        }

        /// <summary>
        /// 数量为0的伙伴被删除；新得到的伙伴记入 m_NewGetHeroDatas / m_NeverGetHeroDatas
        /// </summary>
        public void UpdateHeroData(DB_HERO_DATA hero)
        {
            // ID 0 is ignored.
            if (hero.uID == 0)
            {
                return;
            }
            DB_HERO_DATA old;
            // The previous entry is captured before any change, so the count comparison below uses
            // the old value.
            bool bHad = m_HeroDatas.TryGetValue(hero.uID, out old);
            // The hero's old slots are dropped from both maps and then re-added from the new uFlag
            // by SetTeamByFlag. This keeps the maps matching the server's flags, not the earlier
            // local ones.
            RemoveFromTeam(m_BattleHeroDatas, hero.uID);
            RemoveFromTeam(m_PatrolHeroDatas, hero.uID);
            if (hero.uNum == 0)
            {
                m_HeroDatas.Remove(hero.uID);
                m_NewGetHeroDatas.Remove(hero.uID);
                return;
            }
            // A hero is marked new when first seen, when its count grows (for example from 2 to
            // 3), or when it is already marked. This method removes the mark only when the count
            // reaches 0.
            if (!bHad || hero.uNum > old.uNum || m_NewGetHeroDatas.ContainsKey(hero.uID))
            {
                m_NewGetHeroDatas[hero.uID] = hero;
            }
            // Records each hero ID first obtained through this method, once. LoadHeroData does not
            // add to this list.
            if (!bHad && !m_NeverGetHeroDatas.Contains(hero.uID))
            {
                m_NeverGetHeroDatas.Add(hero.uID);
            }
            m_HeroDatas[hero.uID] = hero;
            SetTeamByFlag(hero);
        }

        public void UpdateRuneData(DB_RUNE_DATA rune)
        {
            if (rune.lUniqID != 0)
            {
                m_RuneDatas[rune.lUniqID] = rune;
            }
        }

        public void DeleteRuneDataByKey(long key)
        {
            m_RuneDatas.Remove(key);
        }

        public void UpdateGodHouseData(DB_GODHOUSE_DATA data)
        {
            if (data.uGodHouseID != 0)
            {
                m_GodHouseData[data.uGodHouseID] = data;
            }
        }

        /// <summary>
        /// Merges by map ID without clearing, so maps absent from the reply keep their old entries.
        /// </summary>
        public void UpdateActMapData(DB_ACTMAP_DATA[] datas)
        {
            foreach (DB_ACTMAP_DATA data in datas)
            {
                m_ActMapData[data.uMapID] = data;
            }
        }

        public void UpdateSavePoint(DB_SAVEPOINT_DATA data)
        {
            m_SavePointData = data;
        }

        public void UpdateDailyGift(M2C_UpdateDailyGift data)
        {
            m_SelfData.lDailyGiftTime   = data.lDailyGiftTime;
            m_SelfData.uDailyGiftDay    = data.uDailyGiftDay;
            m_SelfData.uDailyGiftID     = data.uDailyGiftID;
        }

        public void UpdateBuyMoneyTimes(byte cTimes)
        {
            m_SelfData.cBuyMoneyTimes = cTimes;
        }

        public void UpdadeGodFoodTime(long lTime)
        {
            m_SelfData.lGodFoodTime = lTime;
        }

        /// <summary>
        /// 黑市：保存新的可买/可卖列表，并更新买到或卖掉的伙伴
        /// </summary>
        public void UpdateBmHero(string pHeroList, DB_HERO_DATA hero, bool bBuy)
        {
            // bBuy chooses which list string is replaced. The other list is kept.
            if (bBuy)
            {
                m_SelfData.pBuyHero = pHeroList;
            }
            else
            {
                m_SelfData.pSellHero = pHeroList;
            }
            // A sold hero arrives with a lower or zero count and is removed or reduced through the
            // normal hero update.
            UpdateHeroData(hero);
        }

        public void ChangeGold(int nGold)               { m_SelfData.nGold = nGold; }
        public void ChangeFriend(int nFriend)           { m_SelfData.nFriendPoint = nFriend; }
        public void ChangeGodGift(int nGodGift)         { m_SelfData.nGodGiftPoint = nGodGift; }

        public void ChangePoint(int nPoint, int nFreePoint)
        {
            m_SelfData.nPoints = nPoint;
            m_SelfData.nFreePoints = nFreePoint;
        }

        public void ChangeTotalPoint(int nTotalPoint, int nTotalFreePoint)
        {
            m_SelfData.nTotalPoints = nTotalPoint;
            m_SelfData.nTotalFreePoints = nTotalFreePoint;
            // The VIP level is derived from the cumulative paid total, not from the current
            // balance.
            nVIP = _VIP_.GetVIP((uint)nTotalPoint);
        }

        public void ChangeExp(byte cLevel, long lExp)
        {
            m_SelfData.cLevel = cLevel;
            m_SelfData.lExp = lExp;
        }

        public void ChangeBattleTeam(uint uHeroID, byte cIndex)
        {
            ChangeTeam(m_BattleHeroDatas, uHeroID, cIndex);
        }

        public void ChangePatroTeam(uint uHeroID, byte cIndex)
        {
            ChangeTeam(m_PatrolHeroDatas, uHeroID, cIndex);
        }

        public void RemoveBattleTeam(byte cIndex)
        {
            ChangeTeam(m_BattleHeroDatas, 0, cIndex);
        }

        public void RemovePatrolTeam(byte cIndex)
        {
            ChangeTeam(m_PatrolHeroDatas, 0, cIndex);
        }

        public void RemoveAllBattleTeam()
        {
            // The keys are copied to an array first because ChangeTeam removes entries from the
            // same dictionary.
            foreach (uint uSlot in m_BattleHeroDatas.Keys.ToArray())
            {
                ChangeTeam(m_BattleHeroDatas, 0, (byte)uSlot);
            }
        }

        public void RemoveAllBattleItem()
        {
            foreach (DB_ITEM_DATA item in m_ItemDatas.Values)
            {
                // Only the two battle-item bits are cleared, on every item. Other flag bits are
                // kept.
                item.uFlag &= ~(DB_ITEM_DATA.FLAG_BATTLEITEM1 | DB_ITEM_DATA.FLAG_BATTLEITEM2);
            }
        }

        // 把伙伴放到位置 cIndex（uHeroID 为0时清空该位置），伙伴的 uFlag 位同步更新
        void ChangeTeam(Dictionary<uint, uint> team, uint uHeroID, byte cIndex)
        {
            // Step 1 vacates the target slot and clears the previous occupant's bit for that slot.
            uint uOld;
            if (team.TryGetValue(cIndex, out uOld))
            {
                SetSlotFlag(uOld, cIndex, false);
                team.Remove(cIndex);
            }
            if (uHeroID == 0)
            {
                return;
            }
            // Step 2 moves the hero out of any other slot in the same team, so a hero holds at
            // most one slot per team. For example, with hero 7 in slot 2, ChangeTeam(team, 7, 5)
            // empties slot 5, removes slot 2 and clears bit 1, then sets slot 5 and bit 4. The
            // matches are copied with ToArray because Remove runs inside the loop.
            foreach (KeyValuePair<uint, uint> slot in team.Where(r => r.Value == uHeroID).ToArray())
            {
                SetSlotFlag(uHeroID, slot.Key, false);
                team.Remove(slot.Key);
            }
            // cIndex is not checked against the team's own range here. Battle slots are meant to
            // be 1-8 and patrol slots 9-16, because the same index selects the uFlag bit.
            team[cIndex] = uHeroID;
            SetSlotFlag(uHeroID, cIndex, true);
        }

        void SetSlotFlag(uint uHeroID, uint uSlot, bool bSet)
        {
            DB_HERO_DATA hero;
            // Slots outside 1-16, or heroes not in m_HeroDatas, leave flags unchanged even though
            // the slot map was still updated.
            if (uSlot < 1 || uSlot > 16 || !m_HeroDatas.TryGetValue(uHeroID, out hero))
            {
                return;
            }
            // Slot n maps to bit n-1. For example, slot 9 gives 0x100.
            uint uBit = 1u << (int)(uSlot - 1);
            hero.uFlag = bSet ? (hero.uFlag | uBit) : (hero.uFlag & ~uBit);
        }

        // uFlag 位0-7为战斗位置1-8，位8-15为巡逻位置9-16
        void SetTeamByFlag(DB_HERO_DATA hero)
        {
            // Bit i fills slot i+1, with bits 0-7 going to the battle map and the rest to patrol.
            // For example, uFlag 0x0101 gives battle slot 1 and patrol slot 9. It only adds
            // entries, and if two heroes claim one slot the later hero wins.
            for (int i = 0; i < 16; i++)
            {
                if ((hero.uFlag & (1u << i)) != 0)
                {
                    (i < 8 ? m_BattleHeroDatas : m_PatrolHeroDatas)[(uint)(i + 1)] = hero.uID;
                }
            }
        }

        static void RemoveFromTeam(Dictionary<uint, uint> team, uint uHeroID)
        {
            // Only the slot maps change. The hero's uFlag bits are left as they are.
            foreach (uint uSlot in team.Where(r => r.Value == uHeroID).Select(r => r.Key).ToArray())
            {
                team.Remove(uSlot);
            }
        }
        #endregion

        #region 查询
        public DB_GODHOUSE_DATA FindBattleGod()
        {
            // Returns the first flagged entry in dictionary order, or null if none is flagged.
            return m_GodHouseData.Values.FirstOrDefault(r => (r.uFlag & DB_GODHOUSE_DATA.FLAG_ONBATTLE_GOD) != 0);
        }

        public DB_GODHOUSE_DATA FindBattleLand()
        {
            return m_GodHouseData.Values.FirstOrDefault(r => (r.uFlag & DB_GODHOUSE_DATA.FLAG_ONBATTLE_LAND) != 0);
        }

        /// <summary>
        /// 战斗队伍中的伙伴数据（伙伴ID -> 数据）
        /// </summary>
        public void GetBattleTeamDbHeroData(out Dictionary<uint, DB_HERO_DATA> TeamHeroData)
        {
            // Keyed by hero ID. Slots whose hero is not in m_HeroDatas are skipped.
            TeamHeroData = new Dictionary<uint, DB_HERO_DATA>();
            foreach (uint uHeroID in m_BattleHeroDatas.Values)
            {
                DB_HERO_DATA hero;
                if (m_HeroDatas.TryGetValue(uHeroID, out hero))
                {
                    TeamHeroData[uHeroID] = hero;
                }
            }
        }

        public DB_HERO_DATA[] GetHeroDataArray()
        {
            return m_HeroDatas.Values.ToArray();
        }

        public DB_ITEM_DATA[] GetItemDataArray()
        {
            return m_ItemDatas.Values.ToArray();
        }

        public uint GetItemNum(uint uItemID)
        {
            uint uNum = 0;
            // The count is summed over every stack with this item ID, scanning all items.
            foreach (DB_ITEM_DATA item in m_ItemDatas.Values)
            {
                if (item.uItemID == uItemID)
                {
                    uNum += item.uNum;
                }
            }
            return uNum;
        }

        public uint GetRuneNum(uint uRuneID)
        {
            // Counts rune entries, so each unique rune adds one regardless of any quantity.
            return (uint)m_RuneDatas.Values.Count(r => r.uRuneID == uRuneID);
        }

        /// <summary>
        /// 品阶达到 cQuality 的物品数量
        /// </summary>
        public int GetQualityNum(byte cQuality)
        {
            // Adds item counts, not stacks, where the table rank is at least cQuality. Items
            // missing from the table are skipped.
            int nNum = 0;
            foreach (DB_ITEM_DATA item in m_ItemDatas.Values)
            {
                _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(item.uItemID);
                if (ItemData != null && ItemData.cRank >= cQuality)
                {
                    nNum += (int)item.uNum;
                }
            }
            return nNum;
        }

        public int GetPoints()
        {
            // The spendable total is the paid points plus the free points.
            return m_SelfData.nPoints + m_SelfData.nFreePoints;
        }

        /// <summary>
        /// 当前行动点：每 RECOVER_AP_TIMESPAN_MINUTES 分钟恢复 RECOVER_AP_PER_TIMESPAN 点，直到等级上限(_EXPDATA_.uPlayerAP)
        /// </summary>
        public int GetAndSetNowAp()
        {
            // The maximum comes from the row for the player's level. If that row is missing the
            // maximum is 0, so AP reads 0. No field is written here.
            _EXPDATA_ ExpData = _GAMEDATA_<uint, _EXPDATA_>.GetData(m_SelfData.cLevel);
            int nMax = ExpData == null ? 0 : (int)ExpData.uPlayerAP;
            return GetNowAp(m_lFullApTime, nMax, SVR_DEFINE.RECOVER_AP_TIMESPAN_MINUTES, SVR_DEFINE.RECOVER_AP_PER_TIMESPAN);
        }

        public int GetAndSetNowHeroAp(uint uHeroID)
        {
            DB_ADVANTUREAP_DATA ap;
            if (!m_AdvantureAPData.TryGetValue(uHeroID, out ap))
            {
                // Heroes with no AP record report 0.
                return 0;
            }
            return GetNowAp(ap.lAdvantureAP, HERO_AP_MAX, SVR_DEFINE.RECOVER_ADVANTURE_AP_TIMESPAN_MINUTES, 1);
        }

        static int GetNowAp(long lFullTime, int nMax, long lMinutes, int nPerSpan)
        {
            // lLeft is the time still needed to become full. Zero or less means AP is at the
            // maximum.
            long lLeft = lFullTime - DateTime.Now.Ticks;
            if (lLeft <= 0)
            {
                return nMax;
            }
            long lSpan = lMinutes * TimeSpan.TicksPerMinute;
            // Missing points are the spans still to wait, rounded up, times the points per span.
            // For example, 12 minutes left with a 5-minute span and 1 point per span gives
            // (12+5-1)/5 = 3, so a maximum of 50 shows 47.
            long lLack = (lLeft + lSpan - 1) / lSpan * nPerSpan;
            // If more is missing than the maximum, the result is clamped to 0.
            return lLack >= nMax ? 0 : nMax - (int)lLack;
        }

        public string GetHeroApString(uint uHeroID)
        {
            // Produces, for example, "AP1".
            return "AP" + GetAndSetNowHeroAp(uHeroID);
        }

        public string GetHeroString()
        {
            // Shows the total hero count against the limit, for example "37/1000".
            return GetAllHeroNum() + "/" + GetHeroLimit();
        }

        /// <summary>
        /// 伙伴上限：基础值 + 扩容包(商店6)购买次数 × 增加值
        /// </summary>
        public int GetHeroLimit()
        {
            DB_SHOP_DATA shop;
            // nNum is the number of times the expansion was bought. Two purchases give 100 + 2 ×
            // 900 = 1900, and no shop record means the base 100.
            int nBuy = m_ShopDatas.TryGetValue(SVR_DEFINE.SHOPID_HERO_LIMIT, out shop) ? shop.nNum : 0;
            return HERO_LIMIT_BASE + nBuy * HERO_LIMIT_ADD;
        }

        public int GetAllHeroNum()
        {
            int nNum = 0;
            foreach (DB_HERO_DATA hero in m_HeroDatas.Values)
            {
                // Heroes stack, so each copy counts toward the limit.
                nNum += (int)hero.uNum;
            }
            return nNum;
        }

        public int GetStageBattleNum(uint uStageID)
        {
            DB_STAGE_DATA stage;
            return m_StageDatas.TryGetValue(uStageID, out stage) ? stage.cBattleNum : 0;
        }

        public bool IsHero(uint uHeroID)
        {
            return m_HeroDatas.ContainsKey(uHeroID);
        }

        public bool IsStage(uint uStageID)
        {
            DB_STAGE_DATA stage;
            // A stage counts as cleared only if it is recorded with cRate above zero. GodPower's
            // STAGE links rely on this.
            return m_StageDatas.TryGetValue(uStageID, out stage) && stage.cRate > 0;
        }

        public bool IsLandOrGod(uint uGodHouseID)
        {
            return m_GodHouseData.ContainsKey(uGodHouseID);
        }
        #endregion
    }
}
