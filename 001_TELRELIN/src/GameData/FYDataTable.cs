/*
 * Holds row classes for static game tables. Each one derives from _GAMEDATA_ over its own type and
 * reads its fields from named columns through the base's static getters. Those getters run in
 * field initializers, which C# runs before the constructor body, so the constructors can already
 * use the parsed values and id. Several constructors add the new row to static indexes, such as
 * land or god houses, drawable skills, VIP boxes and login gifts. Some classes have a Load that
 * passes an id-key delegate to the base Load and then walks every loaded row to split
 * dash-separated strings into lists.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace TELRELIN.GameData
{
    public class _HERODATA_ : _GAMEDATA_<_HERODATA_>
    {
        /// <summary>
        /// Art asset names for the hero. _GODHOUSE_ reads these five fields through its castle_id
        /// instead of storing its own copies.
        /// </summary>
        public string pHeroPicAtlas = GetString("pic_atlas");
        public string pHeroPicSprite = GetString("pic_sprite");
        public string pHeroShowAtlas = GetString("show_atlas");
        public string pHeroShowSprite = GetString("show_sprite");
        public string pOnlyForBigFace = GetString("only_for_bigface_atlas");

        public string pName = GetString("name");
        /// <summary>
        /// Both the rank and the enum columns below are read as single bytes and cast, so a stored
        /// value outside the enum's members is kept as a raw number rather than rejected.
        /// </summary>
        public TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK cRank = (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK)GetByte("rank");
        public byte cRarity = GetByte("rarity");
        public Race cCamp = (Race)GetByte("camp");
        public Arms cArmyType = (Arms)GetByte("army_type");
        public float fSize = GetFloat("size");
        public uint uAtkParam = GetUInt("atk_param");
        public uint uDefParam = GetUInt("def_param");
        public uint uHpParam = GetUInt("hp_param");

        public uint uAtk = GetUInt("atk");
        public uint uDef = GetUInt("def");
        public uint uHp = GetUInt("hp");
        public float fAtkSpeed = GetFloat("atk_speed");
        public uint uMoveSpeed = GetUInt("mov_speed");
        public uint uAmount = GetUInt("amount");
        public int nCoolDown = GetInt("cooldown");
        public uint uFaithPoint = GetUInt("faith_point");
        public uint uTenacity = GetUInt("tenacity");
        public uint uAtkSkill = GetUInt("atk_skill");
        public uint uCastSkill = GetUInt("cast_skill");
        public uint uSpecSkill = GetUInt("spec_skill");

        private string pMythID = GetString("myth_id");
        /// <summary>
        /// Builds a new list on every access from the dash-separated myth_id text, for example
        /// "3-7" gives [3, 7]. An empty string splits to one empty item, and uint.Parse throws
        /// FormatException on it.
        /// </summary>
        public List<uint> uMythIDs
        {
            get
            {
                List<uint> ret = new List<uint>();
                string[] pStrings = pMythID.Split('-');
                foreach (var item in pStrings)
                {
                    ret.Add(uint.Parse(item));
                }
                return ret;
            }
        }

        public uint uRankUpID = GetUInt("rankup_id");
        /// <summary>
        /// Fixed four-slot lists that line up by index: the item in slot i of evoneed_id goes with
        /// the count in slot i of evoneed_num.
        /// </summary>
        public List<int> nEvoNeedID = GetIntToList("evoneed_id", 4);
        public List<int> nEvoNeedNum = GetIntToList("evoneed_num", 4);
        public uint uSellGold = GetUInt("sell_gold");
        public string pComment = GetString("comment");
        public List<uint> uHeroStoryID = GetUIntToList("herostory", 3);
        public List<string> pTalk = GetStringToList("talk", 3);

        /// <summary>
        /// 攻击力
        ///     根据等级、攻击成长、攻击加成数据，计算生成
        /// </summary>
        public int GetAtk(int Lv, uint uAddAtkParam = 0)
        {
            // Growth curve: Lv/10 * (param)^1.1 * 0.99^(Lv/1.5) + base. For example, with Lv 10,
            // atk_param 100 and atk 50: 1 * 158.49 * 0.9352 + 50 = 198.22, which rounds to 198. At
            // Lv 0 the result is exactly uAtk.
            float Level = (float)Lv;
            //需要取round，否则战斗结果出问题
            int ret = (int)Math.Round(Level / 10f * Math.Pow(uAtkParam + uAddAtkParam, 1.1) * Math.Pow(0.99, (Level) / 1.5) + uAtk);
            return ret;
        }

        /// <summary>
        /// 防御力
        /// </summary>
        public int GetDEF(int Lv, uint uAddDefParam = 0)
        {
            // Same curve as GetAtk with exponent 1.12 on the defence parameter. The callers'
            // battle results depend on rounding the same way as GetAtk.
            float Level = (float)Lv;
            int ret = (int)Math.Round(Level / 10f * Math.Pow(uDefParam + uAddDefParam, 1.12) * Math.Pow(0.99, (Level) / 1.5) + uDef);
            return ret;
        }

        /// <summary>
        /// Same curve with exponent 1.5, so HP grows fastest with its parameter. For example, with
        /// Lv 10, hp_param 100 and hp 0: 1000 * 0.9352 = 935.2, which rounds to 935.
        /// </summary>
        public int GetHP(int Lv, uint uAddHpParam = 0)
        {
            float Level = (float)Lv;
            int ret = (int)Math.Round(Level / 10f * Math.Pow(uHpParam + uAddHpParam, 1.5) * Math.Pow(0.99, (Level) / 1.5) + uHp);
            return ret;
        }

        public enum Race : byte
        {
            HUMAN = 1,
            MONSTER = 2,
            HERO = 3,
            GOD = 4,
            CASTLE = 5,
        }
        public enum Arms : byte
        {
            SWORD = 1,
            AXE = 2,
            BOW = 3,
        }
    }

    /// <summary>
    /// Splits house rows into two static id-sorted lists by type, and points each row at a hero row
    /// for its artwork.
    /// </summary>
    public class _GODHOUSE_ : _GAMEDATA_<_GODHOUSE_>
    {
        public enum GodHouseType : byte
        {
            LAND = 0,
            GOD = 1
        }

        /// <summary>
        /// Filled by the constructor as rows are built. SortedList.Add throws ArgumentException if
        /// the same id is added twice.
        /// </summary>
        public static SortedList<uint, _GODHOUSE_> LandList = new SortedList<uint, _GODHOUSE_>();
        public static SortedList<uint, _GODHOUSE_> GodList = new SortedList<uint, _GODHOUSE_>();

        public GodHouseType Type = (GodHouseType)GetByte("type");
        public uint uInCharacterTableID = GetUInt("castle_id");

        public _GODHOUSE_()
        {
            // Type is already set here because field initializers run first. Rows with a type
            // other than LAND or GOD go into neither list.
            switch (Type)
            {
                case GodHouseType.LAND:
                    LandList.Add(id, this);
                    break;
                case GodHouseType.GOD:
                    GodList.Add(id, this);
                    break;
                default:
                    break;
            }
        }

        public string pHeroShowAtlas
        {
            get
            {
                // Looks up the hero row by castle_id on every access. The house stores no art
                // names of its own, so these getters only work once the hero table is loaded.
                return _GAMEDATA_<_HERODATA_>.GetData(uInCharacterTableID).pHeroShowAtlas;
            }
        }
        public string pHeroShowSprite
        {
            get
            {
                return _GAMEDATA_<_HERODATA_>.GetData(uInCharacterTableID).pHeroShowSprite;
            }
        }
        public string pHeroPicAtlas
        {
            get
            {
                return _GAMEDATA_<_HERODATA_>.GetData(uInCharacterTableID).pHeroPicAtlas;
            }
        }
        public string pHeroPicSprite
        {
            get
            {
                return _GAMEDATA_<_HERODATA_>.GetData(uInCharacterTableID).pHeroPicSprite;
            }
        }
        public string pOnlyForBigFace
        {
            get
            {
                return _GAMEDATA_<_HERODATA_>.GetData(uInCharacterTableID).pOnlyForBigFace;
            }
        }
    }

    /// <summary>
    /// A compose-table row. It holds the item, count, success and big-success chances, the menu
    /// tab, and the base array read from the base column.
    /// </summary>
    public class _PANDORA_ : _GAMEDATA_<_PANDORA_>
    {
        public uint uItemID = GetUInt("itemid");
        public uint uNum = GetUInt("num");
        public float fProb = GetFloat("prob");
        public uint uBigSuccessProb = GetUInt("big_success_prob");
        public int nTab = GetInt("tab");
        public uint[] pBase = GetUIntArray("base");

        public enum MenuTab
        {
            Compose = 1,
        }
    }

    public class _SKILL_ : _GAMEDATA_<_SKILL_>
    {
        public enum SkillType : byte
        {
            NORMAL = 1,
            SKILL = 2,
            SPECIAL_SKILL = 3,
            /// <summary>
            /// Aliases share numbers with the main members. PASSIVE is the same value 3 as
            /// SPECIAL_SKILL, so a switch cannot have separate cases for the two.
            /// </summary>
            PASSIVE = SPECIAL_SKILL,
        }
        public enum RangeType : uint
        {
            ENEMY_SINGLE = 1,
            ENEMY_AREA_SQUARE = 2,
            ENEMY_AREA_CIRCLE = 3,
            ENEMY_PENETRATE = 4,
            ENEMY_ALL = 5,
            ALLY_SINGLE = 6,
            ALLY_AREA_CIRCLE = 7,
            ALLY_ALL = 8,
            SELF = 9,
            SELF_AREA_CIRCLE = 10,
            DRAG = 11,
            PASSIVE = 12,
            /// <summary>
            /// The second group of names reuses the first group's values. For example, LEADER
            /// equals PASSIVE (12) and TARGET_SELF equals SELF_AREA_CIRCLE (10).
            /// </summary>
            SINGLE = ENEMY_SINGLE,
            BACKFORTH_MINE = ENEMY_AREA_SQUARE,
            BACKFORTH_YOU = ENEMY_AREA_CIRCLE,
            STRAIGHT = ENEMY_PENETRATE,
            ALL = ENEMY_ALL,
            NEAR_DIST_ALL_GROUP = ALLY_SINGLE,
            BACK_DIST_ALL_GROUP = ALLY_AREA_CIRCLE,
            FRONT_WORLD_ALL_GROUP = ALLY_ALL,
            TARGET_SELF = SELF_AREA_CIRCLE,
            LEADER = PASSIVE,
        }
        public enum WordColor : byte
        {
            IRON = 1,
            COPPER = 2,
            SILVER = 3,
            GOLD = 4,
            LEGEND = 5,
            GOD = 6,
        }
        public enum EffectTarget : uint
        {
            TARGET = 1,
            SELF = 2,
            TAR = TARGET,
            ME = SELF,
        }

        public string pName = GetString("name");
        public SkillType cSkillType = (SkillType)GetByte("skill_type");
        /// <summary>
        /// A non-zero value puts the skill into the draw pool and sets its weight against the other
        /// drawable skills.
        /// </summary>
        public int uDrawProb = GetInt("draw_prob");
        public uint uPower = GetUInt("power");
        public uint uPowerScale = GetUInt("power_scale");
        /// <summary>
        /// RangeType is backed by uint, but the column is read as a byte, so values above 255
        /// cannot come from the table.
        /// </summary>
        public RangeType cAtkType = (RangeType)GetByte("type");
        public uint uAtkDist = GetUInt("atk_dist");
        public uint uatkRange = GetUInt("atk_range");
        public uint uAtkNum = GetUInt("atk_num");
        public uint uProb = GetUInt("prob");
        public uint uTenacityDmg = GetUInt("tenacity_dmg");
        public uint uCastTime = GetUInt("cast_time");
        public uint uFaithCost = GetUInt("faith_cost");
        public uint uCoolDown = GetUInt("cooldown");
        /// <summary>
        /// Stored as an int in the table and cast to the protocol's skill effect enum.
        /// </summary>
        public TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.SKILLEFFECT nEffect = (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.SKILLEFFECT)GetInt("effect");
        public EffectTarget uEffectTarget = (EffectTarget)GetUInt("effect_target");
        //效果值，参照FY.Protocols的EFFECTSET,EFFECTSTATE部分实现
        public float fEffectValue = GetFloat("effect_value");
        public int nEffectPer = GetInt("effect_per");
        public uint uEffectTime = GetUInt("effect_time");
        public WordColor cTextColor = (WordColor)GetByte("text_color");
        /// <summary>
        /// The script column holds the id of the _SKILLPICDATA_ row that describes the skill's
        /// visual effects.
        /// </summary>
        public uint uSkillPicID = GetUInt("script");
        public string pComment = GetString("comment");
        public string pEasyComment = GetString("easy_comment");

        public _SKILL_()
        {
            // Runs after the field initializers, so uDrawProb is already read. Skills with weight
            // 0 are never added, so they can never be drawn.
            if (uDrawProb != 0)
            {
                DrawSpecialSkillList.Add(new DrawSpecialSkillData(id, uDrawProb));
            }
        }

        //可以被抽出的特殊技能
        public static List<DrawSpecialSkillData> DrawSpecialSkillList = new List<DrawSpecialSkillData>();
        /// <summary>
        /// Holds the skill id and its draw weight as they were when the skill row was constructed.
        /// </summary>
        public class DrawSpecialSkillData
        {
            public uint uID;
            public int nProb;
            public DrawSpecialSkillData(uint ID, int Prob)
            {
                uID = ID;
                nProb = Prob;
            }
        }
        /// <summary>
        /// Weighted random pick over DrawSpecialSkillList. It returns null when the total weight is
        /// 0 or less, including when the list is empty.
        /// </summary>
        public static _SKILL_ GetSpecialSkill()
        {
            int[] pProbRegion = new int[DrawSpecialSkillList.Count + 1];
            for (int i = 0; i < pProbRegion.Length; i++)
			{
                // Prefix sums with a leading 0. For example, weights 30 and 70 give regions [0,
                // 30, 100], so entry i owns the half-open range [region[i], region[i+1]).
                pProbRegion[i] = i == 0 ? 0 : (pProbRegion[i - 1] + DrawSpecialSkillList[i - 1].nProb);
			}

            if (pProbRegion[pProbRegion.Length - 1] <= 0)
            {
                return null;
            }

            //Utility.GetRandomInt包含了isMax，修正之
            int rand = Utility.GetRandomInt(0, pProbRegion[pProbRegion.Length - 1] - 1);

            int nIndex = -1;
            for (int i = 0; i < pProbRegion.Length - 1 && nIndex == -1; i++)
            {
                if (rand >= pProbRegion[i] && rand < pProbRegion[i + 1])
                {
                    nIndex = i;
                    break;
                }
            }
            // Resolves the drawn id back to the full skill row through the table lookup, not
            // through the stored DrawSpecialSkillData.
            return _SKILL_.GetData(DrawSpecialSkillList[nIndex].uID);
        }
    }

    /// <summary>
    /// One visual effect entry: prefab, target and type codes, a 3D offset, timing and sound.
    /// </summary>
    public class SkillPicObj
    {
        public string m_pPreFabName;
        public byte m_cTarget;
        public byte m_cType;
        public float m_vPosX;
        public float m_vPosY;
        public float m_vPosZ;
        public float m_fDelay;
        public float m_fPlayTime;
        public string m_pSoundName;

        public SkillPicObj(string pPreFabName, byte cTarget, byte cType, string pPos, float fDelay, float fPlayTime, string pSoundName)
        {
            m_pPreFabName = pPreFabName;
            m_cTarget = cTarget;
            m_cType = cType;

            // An empty position means the origin. A null pPos does not equal string.Empty, so it
            // reaches Split and throws.
            if (pPos == string.Empty)
            {
                m_vPosX = 0f;
                m_vPosY = 0f;
                m_vPosZ = 0f;
            }
            else
            {
                // Expects "x,y,z". Fewer than three parts throw IndexOutOfRangeException.
                // float.Parse uses the current culture's decimal separator.
                string[] pPosStrs = pPos.Split(',');
                m_vPosX = float.Parse(pPosStrs[0]);
                m_vPosY = float.Parse(pPosStrs[1]);
                m_vPosZ = float.Parse(pPosStrs[2]);
            }

            m_fDelay = fDelay;
            m_fPlayTime = fPlayTime;
            m_pSoundName = pSoundName;
        }
    }

    public class _SKILLPICDATA_ : _GAMEDATA_<_SKILLPICDATA_>
    {
        public enum TARGET : byte
        {
            BECAST = 1,
            CAST = 2
        }

        public enum TYPE : byte
        {
            ONE = 1,
            MANY_TARGET = 2,
            MANY_NOTARGET = 3
        }

        public string pName = GetString("name");

        /// <summary>
        /// The hit effect comes from its own group of hit_effect_* columns, apart from the ten
        /// numbered effect slots.
        /// </summary>
        public SkillPicObj HitObj = new SkillPicObj(GetString("hit_effect_name"),
                                                    GetByte("hit_effect_target"),
                                                    GetByte("hit_effect_type"),
                                                    GetString("hit_effect_pos"),
                                                    GetFloat("hit_effect_delay"),
                                                    GetFloat("hit_effect_time"),
                                                    GetString("hit_effect_sound"));

        public List<SkillPicObj> SkillPic = new List<SkillPicObj>();
        /// <summary>
        /// Up to ten parallel effect slots are read from numbered columns. Index i of each array
        /// describes the same effect.
        /// </summary>
        private string[] pEffName = GetStringToArray("effect_name", 10);
        private byte[] pEffTarget = GetByteToArray("effect_target", 10);
        private byte[] pEffType = GetByteToArray("effect_type", 10);
        private string[] pEffPos = GetStringToArray("effect_pos", 10);
        private float[] pEffDelay = GetFloatToArray("effect_delay", 10);
        private float[] pEffPlayTime = GetFloatToArray("effect_time", 10);
        private string[] pEffSound = GetStringToArray("effect_sound", 10);
        public _SKILLPICDATA_()
        { 
            // The arrays are filled by the field initializers before this loop runs. The loop
            // stops at the first slot with an empty name, so if slots 0, 1 and 3 are named, only 0
            // and 1 become SkillPicObj entries.
            for (int i = 0; i < 10; i++)
            {
                if (pEffName[i] == string.Empty)
                    break;

                SkillPic.Add(new SkillPicObj(pEffName[i], pEffTarget[i], pEffType[i], pEffPos[i], pEffDelay[i], pEffPlayTime[i], pEffSound[i]));
            }
        }
    }

    public class _OOMSTAGEDATA_ : _GAMEDATA_<_OOMSTAGEDATA_>
    {
        /// <summary>
        /// Empty after construction. Only the static Load below fills it, from pStagePicSwitch.
        /// </summary>
        public List<int> stagePicList = new List<int>();
        public uint uStageBtnID = GetUInt("stagebtnid");
        public string pStagePic = GetString("stagepic");
        public string pStagePicSwitch = GetString("stagepicswitch");
        public string pAreaName = GetString("stagename");
        public int nAreaPre = GetInt("stagePre");
        public int nStageAp = GetInt("stageap");
        public int nDailyLimit = GetInt("dailylimit");
        public int nAiNum = GetInt("ainum");
        public int nStageEffect = GetInt("stageeff");
        public int nStageCond = GetInt("stagecond");
        public int nStageCondParam = GetInt("stagecondparam");
        public int nStageEval1Param = GetInt("stageeval1");
        public int nStageEval2Param = GetInt("stageeval2");
        public uint uFirstReward = GetUInt("firstreward");
        public int nRewardLv = GetInt("rewardlv");
        /// <summary>
        /// Reward ids come from two numbered columns. The hero ids and their probabilities are four
        /// parallel slots that line up by index.
        /// </summary>
        public int[] nRewardId = GetintToArray("rewardid", 2);
        public int nRewardProb = GetInt("rewardprob");
        public int[] nHeroIDs = GetintToArray("hero", 4);
        public int[] nHeroProbs = GetintToArray("heroprob", 4);
        public uint uTalkID = GetUInt("talk_id");
        public string pComment = GetString("comment");
        
        #region 计算阶级奖励
        public int RewardGold
        {
            get 
            {
                // nRewardLv*10 * nRewardLv^0.6 + 500, rounded. For example, level 10 gives 100 *
                // 3.981 + 500 = 898.1, which becomes 898. Level 0 gives exactly 500.
                return (int)Math.Round((this.nRewardLv * 10) * Math.Pow(this.nRewardLv, 0.6f) + 500);
            }
        }
        public int RewardEXP
        {
            get 
            {
                // nRewardLv^1.83 + 5, rounded up. For example, level 10 gives 10 * 6.761 + 5 =
                // 72.61, which becomes 73. Level 0 gives 5.
                return Convert.ToInt32(Math.Ceiling(this.nRewardLv * Math.Pow(this.nRewardLv, 0.83) + 5));
            }
        }
        #endregion

        public static void Load(List<Hashtable> Data_list)
        {
            // The key delegate sets key to the row's id and returns false when that id is 0.
            Load(Data_list, delegate(out uint key)
            {
                return (key = GetUInt("id", 0)) != 0;
            });
            // Post-processing has to come after the base Load, because it walks the rows that Load
            // has just built.
            foreach (var item in GetDataList())
            {
                if (item.pStagePicSwitch == null || item.pStagePicSwitch == string.Empty)
                {
                    // A missing or empty switch string is written back as "1-1", so every stage
                    // ends up with at least the pair [1, 1].
                    item.pStagePicSwitch = "1-1";
                }
                string[] vals = item.pStagePicSwitch.Split('-');
                foreach(var val in vals)
                {
                    // Convert.ToInt32 throws FormatException on a non-numeric piece, including the
                    // empty piece left by a trailing dash.
                    item.stagePicList.Add(Convert.ToInt32(val));
                }
            }
        }
    }

    public class _STAGEAIDATA_ : _GAMEDATA_<_STAGEAIDATA_>
    {
        /// <summary>
        /// Filled only by the static Load, from the four dash-separated list columns.
        /// </summary>
        public List<StageAIEnemyData> enemyDataList = new List<StageAIEnemyData>() ;
        public int nEnemyCastleID =  GetInt("enemycastleid");
        public string pEnemyIdList = GetString("enemyidlist");
        public string pEnemyInitList = GetString("enemyinitlist");
        public string pEnemyCdList = GetString("enemycdlist");
        public string pEnemyCountList = GetString("enemycountlist");
        public int nEnemyLevel = GetInt("enemylevel");

        public class StageAIEnemyData
        {
            public uint uEnemyID;
            public int nEnemyInit;
            public int nEnemyCD;
            public int nEnemyCount;
        }

        public static void Load(List<Hashtable> Data_list)
        {
            // Same id-0 filter as _OOMSTAGEDATA_.Load.
            Load(Data_list, delegate(out uint key)
            {
                return (key = GetUInt("id", 0)) != 0;
            });
            foreach (var item in GetDataList())
            {
                // A stage with no enemy id list gets an empty enemyDataList. The other three lists
                // are only read when ids are present.
                if (item.pEnemyIdList != null && item.pEnemyIdList != string.Empty)
                {
                    string[] pIds = item.pEnemyIdList.Split('-');
                    string[] pInits = item.pEnemyInitList.Split('-');
                    string[] pCds = item.pEnemyCdList.Split('-');
                    string[] pCounts = item.pEnemyCountList.Split('-');
                    // The id list sets the count. The init, cooldown and count lists must each
                    // have at least as many dash-separated entries, or indexing them throws. For
                    // example, ids "3-5" with inits "0-2" give two enemies, (3, init 0) and (5,
                    // init 2).
                    int count = pIds.Count();
                    for (int i = 0; i < count; i++)
                    {
                        // String.Split never returns null elements, so this check passes for every
                        // index inside the arrays.
                        if (pIds[i] != null && pInits[i] != null && pCds[i] != null && pCounts[i] != null)
                        {
                            var enemyData = new StageAIEnemyData();
                            enemyData.uEnemyID = Convert.ToUInt32(pIds[i]);
                            enemyData.nEnemyInit = Convert.ToInt32(pInits[i]);
                            enemyData.nEnemyCD = Convert.ToInt32(pCds[i]);
                            enemyData.nEnemyCount = Convert.ToInt32(pCounts[i]);
                            item.enemyDataList.Add(enemyData);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 兵种群表
    /// </summary>
    public class _GROUPS_ : _GAMEDATA_<_GROUPS_>
    {
        /// <summary>
        /// Static id lists by group type, filled as each row is constructed and kept in
        /// construction order.
        /// </summary>
        public static List<uint> m_SoilderList = new List<uint>();
        public static List<uint> m_SmallMonList = new List<uint>();
        public static List<uint> m_MidMonList = new List<uint>();
        public static List<uint> m_BigMonList = new List<uint>();
        public static List<uint> m_HeroList = new List<uint>();

        /// <summary>
        /// Six group ids are read from the numbered id columns. They are separate from the row's
        /// own key, id.
        /// </summary>
        public int[] nGroupIDs = GetintToArray("id", 6);
        public HeroType cType = (HeroType)GetByte("type");
        public string pName = GetString("name");
        public _GROUPS_()
        {
            // The checks are independent, and each type matches at most one of them. MAP rows (0)
            // and unknown types are not added to any list.
            if (cType == HeroType.HERO)
            {
                m_HeroList.Add(id);
            }

            if (cType == HeroType.SOILDER)
            {
                m_SoilderList.Add(id);
            }
            if (cType == HeroType.SMALLMONSTER)
            {
                m_SmallMonList.Add(id);
            }
            if (cType == HeroType.MIDMONSTER)
            {
                m_MidMonList.Add(id);
            }
            if (cType == HeroType.BIGMONSTER)
            {
                m_BigMonList.Add(id);
            }
        }
        public enum HeroType : byte
        {
            MAP = 0,
            SOILDER = 1,
            SMALLMONSTER = 2,
            MIDMONSTER = 3,
            BIGMONSTER = 4,
            HERO = 5,
            /// <summary>
            /// The alternative spellings are aliases with the same values, so comparing against
            /// either name gives the same result.
            /// </summary>
            SOLIDER = SOILDER,
            SMALLMON = SMALLMONSTER,
            MIDMON = MIDMONSTER,
            BIGMON = BIGMONSTER,
        }
    }

    //VIP数据表
    public class _VIP_ : _GAMEDATA_<_VIP_>
    {
        /// <summary>
        /// One box id is appended per VIP row as each row is constructed, so list index follows
        /// construction order, not the id.
        /// </summary>
        public static List<uint> TotalVIPBox = new List<uint>();
        public uint[] GetCanBuyBox
        {
            get
            {
                // Uses the row's id as a count and returns the first id entries of TotalVIPBox.
                // For example, the row with id 3 gets the boxes of the first three rows
                // constructed. The row with id 0 gets an empty array.
                uint[] uBoxID = new uint[id];
                for (int i = 0; i < id; i++)
                {
                    uBoxID[i] = TotalVIPBox[i];
                }
                return uBoxID;
            }
        }
        public uint uTotalPoints = GetUInt("totalpoints");
        public uint uVipBox = GetUInt("vipbox");
        public byte uVipAddAdvantureNum = GetByte("advanture_addnum");
        public string pVipEquipLvUpNum = GetString("equip_bigsuccess");
        public byte cVipFreeChangeSkillTimes = GetByte("changeskill_times");
        public int nVipComposeBigSuccessAdd = GetInt("compose_bigsuccess");
        public int nVipHeroLimitAdd = GetInt("hero_limit"); //名将上限值强化次数
        public int nVipApLimitAdd = GetInt("ap_addlimit"); //ap值强化次数
        public int nVipUstItem_Times = GetInt("useitem_times"); //物品强化次数
        public byte cFindItemVipTimes = GetByte("finditem_times");
        public string pComment = GetString("comment");
        public string pBoxComment = GetString("box_comment");

        public _VIP_()
        {
            // Field initializers have already read vipbox by the time this line adds it.
            TotalVIPBox.Add(uVipBox);
        }

        /// <summary>
        /// Unlike the other tables, row 0 is kept: it is VIP 0, the level GetVIP gives below the
        /// first row's points.
        /// </summary>
        public static void Load(List<Hashtable> Data_list)
        {
            Load(Data_list, delegate(out uint key)
            {
                // Always returns true, so no row is filtered out by its id here.
                key = GetUInt("id", 0);
                return true;
            });
        }

        //根据传入的vip总点数，计算vip等级
        public static int GetVIP(uint uTotalPoints)
        {
            // Checks levels 10 down to 1 and returns the highest one whose point threshold is at
            // or below the given total. For example, with level 1 at 100 and level 2 at 500, a
            // total of 300 returns 1. A total below the level 1 threshold returns 0. Levels above
            // 10 are never checked.
            uint uVip = 1;
            uVip = 10;
            for (; uVip > 0; uVip--)
            {
                if (uTotalPoints >= GetData(uVip).uTotalPoints)
                {
                    return (int)uVip;
                }
            }
            return 0;
        }

        public uint GetEquipLvUpNum()
        {
            // equip_bigsuccess holds "min-max". For example, "2-5" draws from 2 through 5 with the
            // upper bound included, as the note in GetSpecialSkill says. A single number such as
            // "3" makes both bounds 3.
            string[] pStrNum = pVipEquipLvUpNum.Split('-');
            return (uint)Utility.GetRandomInt(Int32.Parse(pStrNum[0]), Int32.Parse(pStrNum[pStrNum.Length - 1]));
        }
    }

    //每日登录数据表
    public class _DAILYGIFT_ : _GAMEDATA_<_DAILYGIFT_>
    {
        /// <summary>
        /// Daily login reward row: the day count it needs, the item, and an extra item.
        /// </summary>
        public uint uNeedDay = GetUInt("need_day");
        public uint uItemID = GetUInt("itemid");
        public uint uExItemID = GetUInt("ex_itemid");
    }

    //每月登录数据表
    public class _LOGINGIFT_ : _GAMEDATA_<_LOGINGIFT_>
    {
        /// <summary>
        /// Groups login gift rows by their need_day value. Each group keeps its rows in
        /// construction order.
        /// </summary>
        public static SortedList<int, List<_LOGINGIFT_>> LoginGiftList = new SortedList<int, List<_LOGINGIFT_>>();

        public int nMonth = GetInt("need_day");
        public uint uItemID = GetUInt("itemid");
        public uint uExItemID = GetUInt("ex_itemid");
        public string pComment = GetString("comment");

        public _LOGINGIFT_()
        {
            // The first row with a given value creates that value's list, and later rows with the
            // same value are added to it instead of replacing it.
            if (!LoginGiftList.ContainsKey(nMonth))
            {
                LoginGiftList.Add(nMonth, new List<_LOGINGIFT_>());
            }
            LoginGiftList[nMonth].Add(this);
        }
    }
}
