/*
 * Collects game-server constants, shop and action identifiers, and enums naming actions, friend
 * states, ranks, skill effects and sounds, plus one experience formula. Members marked const are
 * copied into the code that reads them at compile time, so changing one needs every user rebuilt.
 * The static fields and arrays are read at run time, and any code can reassign them or alter them
 * in place. Several enums give more than one name to the same value.
 */
namespace TELRELIN.Network.Protocols.GameClient.GameServer
{
    public class SVR_DEFINE
    {
        public const int BATTLE_START_FAITH_POINT = 0;
        public const float CHANGE_PAGE_SPEED = 0.2f;
        /// <summary>
        /// The connection and setting names each come in a base form plus _CN and _JP variants.
        /// They are bare names with no extension or directory.
        /// </summary>
        public const string CLIENT_CONNECTIONXML_PATH = "connection";
        public const string CLIENT_CONNECTIONXML_PATH_CN = "connection_cn";
        public const string CLIENT_CONNECTIONXML_PATH_JP = "connection_jp";
        public const string CLIENT_SETTINGXML_PATH = "setting";
        public const string CLIENT_SETTINGXML_PATH_CN = "setting_cn";
        public const string CLIENT_SETTINGXML_PATH_JP = "setting_jp";
        public const float BATTLE_KNOCK_BACK_RANGE = 100f;
        public const uint BATTLE_STAGE_MAX_COUNT = 100;
        public const uint BUYHERO_SHOPID = 8;
        /// <summary>
        /// This is static rather than const, like HERO_COMPOSE and MAX_COMPOSE_NUM below, so its
        /// value can change at run time and every reader sees the new value.
        /// </summary>
        public static uint COMPOSE_RATE = 1;
        public const uint DEFINE_STAGE = 0x44d;
        public const uint FIND_ITEM_COST = 30;
        public const int FIRST_PERFECT_MONEY = 3;
        public const uint FIRST_BUYMONEY_SHOPID = 9;
        public const uint GET_POINT_BRONZE = 14;
        public const uint GET_POINT_GOLD = 0x10;
        public const uint GET_POINT_SILVER = 15;
        public const int GET_FRIENDPOINT_FRIEND = 20;
        public const int GET_FRIENDPOINT_STRANGER = 10;
        public const int BUYGODANDLAND_POINTTOGOLD_RATIO = 90000;
        public const int GOOGLEPLAYPUBLICKEYSTRINGID = 0x1f3;
        public const uint GOODFOOD_ID = 0x1f;
        public const int GODFOOD_TIMES = 10;
        public const uint HERO_ID = 0x2af9;
        public const uint HERO2_ID = 0x2afe;
        public const uint HERO3_ID = 0x2b00;
        public static uint HERO_COMPOSE = 0x1773;
        public const int INVITE_BATTLE_ADDFRIEND_FRIEND = 20;
        public const int INVITE_BATTLE_ADDFRIEND_NOTFRIEND = 10;
        public const uint LAND_ID = 1;
        public const byte MAX_SERIAL_NUMBER_LENGTH = 20;
        public const uint MOLD_COST_GOLD = 0x2710;
        public const uint MOLD_COST_ITEM_ID = 0x1771;
        public static uint MAX_COMPOSE_NUM = 10;
        public const int MAX_FRIEND_NUM = 40;
        public const int MAX_PVP_PLAYER = 8;
        public const uint MAX_SET_BATTLEITEM_NUM = 2;
        public const int MAX_WAIT_ME_AGREE_NUM = 8;
        public const int MAX_WAIT_OTHER_AGREE_NUM = 8;
        /// <summary>
        /// Five entries in descending order. The array is public and static, so writing an element
        /// changes it for every reader, and indexes outside 0 to 4 throw IndexOutOfRangeException.
        /// </summary>
        public static int[] MAPPROB = new int[] { 50, 35, 0x19, 15, 5 };
        public const uint MAX_VIP = 10;
        /// <summary>
        /// Six entries in ascending order; indexes outside 0 to 5 throw.
        /// </summary>
        public static int[] OBLATION_PROB = new int[] { 0xfa, 500, 0x3e8, 0x5dc, 0x7d0, 0x9c4 };
        public const int SELLHERO_MAX = 200;
        public const int SELLHERO_AVERAGE = 120;
        public const int SELLHERO_MIN = 100;
        public const int BUYMONEY = 0x186a0;

        /// <summary>
        /// Holds two entries, as does GODFOOD_AP below.
        /// </summary>
        public static int[] GODFOOD_MONEY = new int[] { 0x3e8, 0x270f };
        public static int[] GODFOOD_AP = new int[] { 1, 1 };
        public static int SavePoint_Goal1 = 300;
        public static int SavePoint_Goal2 = 600;
        public static int SavePoint_Goal3 = 900;
        public static int GetPoint1 = 360;
        public static int GetPoint2 = 780;
        public static int GetPoint3 = 0x546;
        public static uint FIRST_ADDSTAR_ITEMID = 20;
        public static uint FIRST_ADDSTAR_HEROID = 0x15;
        public static uint FIRST_ADDSTAR_BOX1ID = 0x1f54;
        public static uint FIRST_ADDSTAR_BOX2ID = 0x1f55;
        /// <summary>
        /// As floats these are binary approximations, so 1.99f differs slightly from the decimal
        /// 1.99, and exact equality against a decimal or double value of the same digits fails.
        /// </summary>
        public static float ADDSTAR_1 = 1.99f;
        public static float ADDSTAR_2 = 2.99f;
        public static float ADDSTAR_3 = 9.99f;
        public static float ADDSTAR_4 = 15.99f;
        public static float ADDSTAR_5 = 32.99f;
        public static float ADDSTAR_6 = 99.99f;

        public static uint STAGE_ONE = 1;
        public static uint STAGE_TWO = 2;
        public static uint STAGE_THREE = 3;
        public static uint CHANGE_NAME_ID = 0x1772;
        /// <summary>
        /// Each product string holds two integers separated by '|', so splitting on that character
        /// gives two parts. In every entry the second number is larger than the first, and the
        /// entries are declared in text order (1, 10, 11, 12, 2 and so on) rather than numeric
        /// order.
        /// </summary>
        public const string MYCARD_PRODUCTID_1 = "50|60";
        public const string MYCARD_PRODUCTID_10 = "2000|3800";
        public const string MYCARD_PRODUCTID_11 = "3000|6040";
        public const string MYCARD_PRODUCTID_12 = "5000|11000";
        public const string MYCARD_PRODUCTID_2 = "150|190";
        public const string MYCARD_PRODUCTID_3 = "300|400";
        public const string MYCARD_PRODUCTID_4 = "350|480";
        public const string MYCARD_PRODUCTID_5 = "400|570";
        public const string MYCARD_PRODUCTID_6 = "450|670";
        public const string MYCARD_PRODUCTID_7 = "500|770";
        public const string MYCARD_PRODUCTID_8 = "1000|1770";
        public const string MYCARD_PRODUCTID_9 = "1150|2100";
        public const int PVP_DEFEAT_RATE = 10;
        public const int PVP_DEFEND_DEFEAT = 1;
        public const int PVP_DEFEND_VICTORY = 10;
        public const int PVP_GOLD_RATE = 0x3e8;
        public const int PVP_LOSE = 2;
        public const int PVP_NO_BATTLE = 0;
        public const int PVP_POINT_RATE = 100;
        public const uint PVP_RULE_ID = 0x15ed;
        public const int PVP_WIN = 1;
        public const uint PUSH_FRIEND_OPENBOX_ID = 90;
        public const int RECOVER_AP_PER_TIMESPAN = 1;
        public const long RECOVER_AP_TIMESPAN_MINUTES = 10L;
        public const long RECOVER_ADVANTURE_AP_TIMESPAN_MINUTES = 30L;
        /// <summary>
        /// These shop IDs, together with BUYHERO_SHOPID, FIRST_BUYMONEY_SHOPID, SELLHERO_SHOPID and
        /// the second and third money IDs, cover each value from 1 to 13 exactly once, so a new
        /// shop ID must avoid that range.
        /// </summary>
        public const uint SHOPID_SUMMONX1 = 1;
        public const uint SHOPID_SUMMONX10 = 2;
        public const uint SHOPID_CHANGE_SKILL = 3;
        public const uint SHOPID_BUY_STAGE_BATTLETIMES = 4;
        public const uint SHOPID_BUY_AP = 5;
        public const uint SHOPID_HERO_LIMIT = 6;
        public const uint SHOPID_ADVANTURE_LIMIT = 7;
        public const uint SELLHERO_SHOPID = 11;
        public const uint SECOND_BUYMONEY_SHOPID = 12;
        public const uint THIRD_BUYMONEY_SHOPID = 13;
        public const uint SHOPID_UPDATE_FINDITEM = 10;
        public const uint SUMMON_FRIEND_X1 = 100;
        public const uint SUMMON_FRIEND_X10 = 0x3e8;
        public const uint SUMMON_GOLD_X1 = 0x7d0;
        public const uint SUMMON_GOLD_X10 = 0x4e20;
        /// <summary>
        /// Being const, this string is compiled into each assembly that reads it, so a change is
        /// seen only after those callers are rebuilt.
        /// </summary>
        public const string VERSION_CHECK = "OOMSVersionId.1.0.6";

        /// <summary>
        /// This is an instance method, so calling it needs a SVR_DEFINE object even though it reads
        /// no instance state. The result is the rank's numeric value times 50 times nNum: GOLD (4)
        /// with nNum 3 gives 4 * 50 * 3 = 600, and GOD (6) with 2 also gives 600. A zero or
        /// negative nNum gives zero or a negative result. In the default unchecked context, GOD
        /// with nNum above 7,158,278 overflows int and wraps.
        /// </summary>
        public int GetSkillOblationExp(RANK Rank, int nNum)
        {
            return ((int) Rank) * 50 * nNum;
        }

        /// <summary>
        /// Values fall in blocks by hundreds: 1 to 2, 101 to 105, 151 to 163, 201 to 206, 251 to
        /// 255, 301 to 311, 351 to 354, 401 to 404, 451 to 455 and 501 to 504, with ACT_NULL at
        /// 999. No two members share a value, so a new action needs a value not already in use.
        /// </summary>
        public enum ACTTYPE
        {
            ACT_BATTLE_CHECK = 0x1f5,
            ACT_BATTLE_INVITEBATTLE_GETFRIEND = 0x1f8,
            ACT_BATTLE_RESULT = 0x1f7,
            ACT_BREAK_HERO = 0xcd,
            ACT_BREAK_HERO_BY_RANK = 0xce,
            ACT_BUY_GOD = 352,
            ACT_BUY_HERO = 0x130,
            ACT_BUY_LAND = 351,
            ACT_BUY_MONEY = 0x135,
            ACT_BUY_SHOP_ITEM = 0x67,
            ACT_BUY_STAGE_BATTLETIMES = 0x1f6,
            ACT_CREATE_CHAR = 1,
            ACT_FINDITEM_FIND = 0x12e,
            ACT_FINDITEM_UPDATEITEMLIST = 0x12d,
            ACT_FINISH_ACHIEVEMENT = 0xca,
            ACT_FINISH_QUEST = 0xc9,
            ACT_FRIEND_AGREE = 0x1c5,
            ACT_FRIEND_CANCEL_INVITE = 452,
            ACT_FRIEND_INVITE = 0x1c3,
            ACT_FRIEND_NOT_AGREE = 0x1c6,
            ACT_FRIEND_PUSH = 0x1c7,
            ACT_GET_FIRSTADDPOINTGIFT = 0x69,
            ACT_GET_LOGINGIFT = 0x68,
            ACT_GODFOOD = 310,
            ACT_HERO_CHANGE_EQUIP = 0x9f,
            ACT_HERO_CHANGE_RUNE = 160,
            ACT_HERO_CHANGE_SKILL = 0x9d,
            ACT_HERO_COMPOSE = 0xcb,
            ACT_HERO_COMPOSE_BY_SP = 0xcc,
            ACT_HERO_GET_ADVANTURE_ITEM = 0xa2,
            ACT_HERO_LEARN_SKILL = 0x9c,
            ACT_HERO_LVUP = 0x9a,
            ACT_HERO_NUM_TO_ZERO = 0x9e,
            ACT_HERO_RANKUP = 0x9b,
            ACT_HERO_RECOVER_AP = 0xa3,
            ACT_HERO_SET_LEADER = 0xa1,
            ACT_HERO_SUMMON = 0x99,
            ACT_HERO_TEAMEDIT_BATTLE = 0x97,
            ACT_HERO_TEAMEDIT_PATROL = 0x98,
            ACT_LOGIN = 2,
            ACT_LVUP_GOD = 354,
            ACT_LVUP_LAND = 353,
            ACT_MOLD_EQUIP = 404,
            ACT_NULL = 0x3e7,
            ACT_RESET_BUY_HERO = 0x133,
            ACT_RESET_SELL_HERO = 0x134,
            ACT_RUNE_EXCHANGE_RUNE = 0xfd,
            ACT_RUNE_FINDRUNEX1 = 0xfb,
            ACT_RUNE_FINDRUNEX10 = 0xfc,
            ACT_RUNE_LVUP = 0xff,
            ACT_RUNE_SELL_RUNE = 0xfe,
            ACT_SELL_HERO = 0x131,
            ACT_SELL_HERO_FROM_CHARACTER = 306,
            ACT_SELL_HERO_GET_POINT = 0x137,
            ACT_COST_POINT_FAIL = 0x66,
            ACT_COST_POINT_SUCCESS = 0x65,
            ACT_SET_BATTLEITEM = 0x192,
            ACT_SIGNDAILYGIFT = 0x12f,
            ACT_STRENGTHENING_EQUIP = 0x193,
            ACT_USE_ITEM = 0x191
        }

        /// <summary>
        /// Values run from 1 to 7 with no repeats; 0 has no name.
        /// </summary>
        public enum CTRLACTTYPE
        {
            REFRESH_ACCRES = 3,
            REFRESH_EVENT = 5,
            REFRESH_HERO = 4,
            REFRESH_ITEM = 7,
            REFRESH_LOCK = 6,
            REFRESH_POINTS = 2,
            SERVER_SWITCH = 1
        }

        /// <summary>
        /// The TYPE_ names are aliases that share the byte values of the first four members. FRIEND
        /// is 0, so default(FRIENDTYPE) and a zero-filled field read as FRIEND, not as NOT_FRIEND.
        /// </summary>
        public enum FRIENDTYPE : byte
        {
            FRIEND = 0,
            NOT_FRIEND = 3,
            WAIT_ME_Agree = 1,
            WAIT_OTHER_AGREE = 2,
            TYPE_FRIEND = FRIEND,
            TYPE_WAITINGFORMEACCEPT = WAIT_ME_Agree,
            TYPE_WAITINGFOROTHERACCEPT = WAIT_OTHER_AGREE,
            TYPE_STRANGER = NOT_FRIEND
        }

        /// <summary>
        /// generalFail is 0, so an unset result reads as failure rather than success.
        /// </summary>
        public enum GETVITEMRESULT : byte
        {
            cardnoAlreadyget = 2,
            cardnoNotExist = 5,
            generalFail = 0,
            overExpireTime = 4,
            success = 1,
            typeAlreadyGet = 3
        }

        /// <summary>
        /// MAP_INVALID is 0, so an unassigned MAPNUM reads as invalid. MAP_FIRST and MAP_FORTHWATCH
        /// are aliases of MAP1 and MAP5.
        /// </summary>
        public enum MAPNUM : byte
        {
            MAP1 = 1,
            MAP2 = 2,
            MAP3 = 3,
            MAP4 = 4,
            MAP5 = 5,
            MAP_INVALID = 0,
            MAP_FIRST = MAP1,
            MAP_FORTHWATCH = MAP5
        }

        public enum NotifyTokenPlatformType : byte
        {
            android = 1,
            iphone = 2,
            unityEditor = 0,
            /// <summary>
            /// An alias of android, so it equals 1 and compares equal to android.
            /// </summary>
            PLATFORM_TOKEN_TYPE_NOTIFICATION = android
        }

        /// <summary>
        /// No member is 0, so default(RANK) has no name and GetSkillOblationExp returns 0 for it.
        /// In that formula the numeric values give each rank's weight, not the declaration order.
        /// </summary>
        public enum RANK : byte
        {
            GOD = 6,
            GOLD = 4,
            COPPER = 2,
            IRON = 1,
            LEGEND = 5,
            SILVER = 3
        }

        /// <summary>
        /// Every name from INVILD on is an alias that reuses an earlier value. A switch may list
        /// only one name per value, and ToString on such a value may return any of its names. Each
        /// BUFFn alias has underlying value n, for example BUFF24 is LOCK_LEG at 24 and BUFF29 is
        /// NO_ATK at 29. NULL and its alias INVILD are 0, the default.
        /// </summary>
        public enum SKILLEFFECT
        {
            ADD_ATK = 1,
            ADD_ATK_SPEED = 6,
            ADD_BATTLE_MONEY = 0x15,
            ADD_BATTLE_NUM = 20,
            ADD_DEF = 2,
            ADD_FAITH = 5,
            ADD_FAITH_WHEN_INSTANTIATE = 0x13,
            ADD_HP = 3,
            ADD_MOVE_SPEED = 7,
            ADD_SKILL_POWER = 11,
            ADD_SKILL_PROB = 10,
            ADD_TENACITY = 4,
            ADD_TENACITY_DAMAGE = 9,
            COST_BATTLE_COLDDOWN_TIME = 8,
            KILL_HERO = 0x1f,
            KILL_HUMAN = 0x20,
            KILL_MONSTER = 0x21,
            LOCK_LEG = 0x18,
            MANY_DAMAGE = 0x1a,
            MAX_DEF = 0x1c,
            NO_ATK = 0x1d,
            NULL = 0,
            PASS_THROUGH = 0x17,
            RECOVER_HP = 0x1b,
            SUMMON = 0x19,
            TO_AXE = 14,
            TO_BOW = 15,
            TO_HERO = 0x12,
            TO_HUMAN = 0x11,
            TO_MONSTER = 0x10,
            TO_SWORD = 13,
            INVILD = NULL,
            ATK = ADD_ATK,
            DEF = ADD_DEF,
            HP = ADD_HP,
            TENACITY_ADDED = ADD_TENACITY,
            FAITH_ADDED = ADD_FAITH,
            ATKSPEED_ADDED = ADD_ATK_SPEED,
            MOVESPEED_ADDED = ADD_MOVE_SPEED,
            ATKCOLDDOWN_ADDED = COST_BATTLE_COLDDOWN_TIME,
            TENACITYDAMAGE_ADDED = ADD_TENACITY_DAMAGE,
            SKILLPROB_ADDED = ADD_SKILL_PROB,
            SKILLPOWER_ADDED = ADD_SKILL_POWER,
            TOSWORD = TO_SWORD,
            TOAXE = TO_AXE,
            TOBOW = TO_BOW,
            TOMONSTER = TO_MONSTER,
            TOHUMAN = TO_HUMAN,
            TOHERO = TO_HERO,
            INST_FAITH = ADD_FAITH_WHEN_INSTANTIATE,
            ADD_BATTLENUM = ADD_BATTLE_NUM,
            PULS_FAITH_INIT_CONST = ADD_BATTLE_MONEY,
            PULS_FAITH_BY_HERODEAD = PASS_THROUGH,
            CREATE_MONSTER = SUMMON,
            DAMAGE_MOREINFO = MANY_DAMAGE,
            DAMAGE_HOLD_NO_DEAD = RECOVER_HP,
            DAMAGE_BLOCK = MAX_DEF,
            DAMAGE_KILL_ROBOT_BUILD = KILL_HERO,
            DAMAGE_KILL_MONSTER_BUILD = KILL_HUMAN,
            DAMAGE_KILL_HERO_BUILD = KILL_MONSTER,
            BUFF1 = ADD_ATK,
            BUFF2 = ADD_DEF,
            BUFF3 = ADD_HP,
            BUFF4 = ADD_TENACITY,
            BUFF5 = ADD_FAITH,
            BUFF6 = ADD_ATK_SPEED,
            BUFF7 = ADD_MOVE_SPEED,
            BUFF10 = ADD_SKILL_PROB,
            BUFF11 = ADD_SKILL_POWER,
            BUFF24 = LOCK_LEG,
            BUFF28 = MAX_DEF,
            BUFF29 = NO_ATK
        }

        /// <summary>
        /// Values run from 0 to 47 with no gaps and no repeats, and the byte type holds them all.
        /// </summary>
        public enum SOUND : byte
        {
            anime_card = 20,
            anime_falldown = 11,
            anime_fallout = 10,
            anime_flash = 0x17,
            anime_food = 0x12,
            anime_forge = 0x11,
            anime_holylight = 0x15,
            anime_mining = 0x10,
            anime_other = 0x18,
            anime_pandorabox = 14,
            anime_planet = 12,
            anime_skillrefresh = 0x16,
            anime_stepdown = 13,
            anime_transportgate = 0x13,
            anime_treasurebox = 15,
            click_back = 2,
            click_charge = 7,
            click_normal = 0,
            click_ok = 1,
            click_pickup = 8,
            click_unit = 6,
            player_levelup = 9,
            purified_fail = 5,
            purified_success = 4,
            tip_information = 3,
            ADVENTURING_AWARD = 25,
            ADVENTURING_GET_AWARD = 26,
            ATTACK = 27,
            FIND_SELECT = 28,
            GET_RUNE = 29,
            GODDOOR_STRAFF = 30,
            MAINCITY_CHANGEFAMATION = 31,
            MANINCITY_FANCTIONOPEN = 32,
            SEARCH_BOX = 33,
            SELECT_2 = 34,
            SND_PVP_REWARD = 35,
            SND_QUEST_OPEN_BOX = 36,
            SOUND_1064_TREASURE = 37,
            SOUND_ADVENTURE_GET = 38,
            SOUND_AD_DEATH = 39,
            SOUND_DRAW_LOTTERY = 40,
            SOUND_FAIL_OPEN = 41,
            SOUND_OPEN_BOX = 42,
            SOUND_SUCCESS_OPEN = 43,
            SOUND_UI_GACHA = 44,
            SOUND_UI_GACHA_CARD = 45,
            Sound020 = 46,
            Sound022 = 47
        }

        public enum SWITCH_TYPE
        {
            SWITCH_TYPE_SERVER = 1
        }

        public enum SYSMSGTYPE
        {
            MSG_BOOT = 3,
            MSG_ERR = 1,
            MSG_FLUSH = 4,
            MSG_FPS = 5,
            MSG_SYS = 2
        }

        public enum TRADETYPE
        {
            MALL_GOLD = 2,
            MALL_POINT = 1
        }
    }
}
