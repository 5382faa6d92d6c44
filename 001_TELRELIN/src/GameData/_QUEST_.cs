/*
 * Quest rows describe a goal kind, a dash-separated target, a required count, rewards and a window
 * to open. Construction sorts each row into a static quest list or achievement list by its type
 * byte. Both lists follow load order, and rows of any other type appear in neither. The second set
 * of names in each enum are aliases that share the same byte values, so either spelling compares
 * equal.
 */
using System.Collections.Generic;

namespace TELRELIN.GameData
{

    public class _QUEST_ : _GAMEDATA_<_QUEST_>
    {
        public uint uPicID = GetUInt("pic_id");
        public QuestType Type = (QuestType)GetByte("type");
        public string pName = GetString("name");
        public AccomplishType Accomplish = (AccomplishType)GetByte("accomplish_type");
        public string pTarget = GetString("accomplish_target");
        public uint AccomplishNum = GetUInt("accomplish_number");
        public uint RewardGold = GetUInt("reward_gold");
        public uint RewardFriend = GetUInt("reward_friend");
        public uint RewardStar = GetUInt("reward_star");
        public uint RewardAP = GetUInt("reward_ap");
        public uint RewardItem1 = GetUInt("reward_item1");
        public uint RewardItem2 = GetUInt("reward_item2");
        public uint RewardItem3 = GetUInt("reward_item3");
        public uint RewardHero = GetUInt("reward_hero");
        public GoTarget GoWhere = (GoTarget)GetByte("go_target");
        public string pComment = GetString("comment");

        public static List<_QUEST_> QuestList = new List<_QUEST_>();
        public static List<_QUEST_> AchievementList = new List<_QUEST_>();

        public enum QuestType : byte
        {
            QUEST = 1,
            /// <summary>
            /// This member is implicitly 2, following the 1 above.
            /// </summary>
            ACHIEVEMENT
        }

        public enum AccomplishType : byte
        {
            BATTLE_TIMES = 1,
            GET_RUNE,
            FIND_ITEM_GAME,
            EAT_FOOD,
            REGISTRATION,
            RECRUIT,
            LEARN_SPECIAL_SKILL,
            COMPOSE_ITEM,
            BLACK_MARKET,
            VIP,
            EQUIP_LEVELUP,
            HERO_RANKUP,

            /// <summary>
            /// The explicit 13 matches where implicit numbering would already land after
            /// HERO_RANKUP at 12. The members after it continue 14, 15 and so on, up to
            /// MOLD_QUALITY at 24.
            /// </summary>
            PUSH_FRIEND = 13,
            STAGE,
            PLAYER_LV,
            HERO,
            HERORANK,
            FRIEND_NUM,
            EQUIP_LV,
            ITEM,
            EQUIP,
            RUNE,
            MOLD_TIMES,
            MOLD_QUALITY,

            /// <summary>
            /// The aliases add no new values. For example, Get1Star equals HERO (16) and GetItemNum
            /// equals EQUIP_LV (19), so a switch cannot list both names of one value.
            /// </summary>
            BattleStage = BATTLE_TIMES,
            FindRune = GET_RUNE,
            FindItem = FIND_ITEM_GAME,
            EatItem = EAT_FOOD,
            Regist = REGISTRATION,
            SummonHero = RECRUIT,
            LearnSkill = LEARN_SPECIAL_SKILL,
            Compose = COMPOSE_ITEM,
            BlackMarket = BLACK_MARKET,
            VIPLV = VIP,
            EnhanceItem = EQUIP_LEVELUP,
            UpRankHero = HERO_RANKUP,
            EliteBattle = PUSH_FRIEND,
            PassNomalStage = STAGE,
            PlayerLv = PLAYER_LV,
            Get1Star = HERO,
            GetRankHeroNum = HERORANK,
            HaveFriendNum = FRIEND_NUM,
            GetItemNum = EQUIP_LV,
            HaveItem = ITEM,
            HaveMaterial = EQUIP,
            HaveRune = RUNE,
            ReFining = MOLD_TIMES,
            HaveQuality = MOLD_QUALITY,
        }

        public enum GoTarget : byte
        {
            /// <summary>
            /// FRIEND is 1 and the following members count up to ITEMWND at 11; the aliases below
            /// reuse those values.
            /// </summary>
            FRIEND = 1,
            ADD_STAR,
            GOD_DOOR,
            MAGIC_AREA,
            RANKUPWND,
            ACTIVITY_STAGE,
            STAGE,
            GOD_HOUSE,
            CHARACTERWND,
            EQUIPWND,
            ITEMWND,

            SocialWnd = FRIEND,
            BuyAPWnd = ADD_STAR,
            TempleWnd = GOD_DOOR,
            MagicWnd = MAGIC_AREA,
            RankUpWnd = RANKUPWND,
            ActivityStageWnd = ACTIVITY_STAGE,
            GotoStage = STAGE,
            SummonWnd = GOD_HOUSE,
            CharacterWnd = CHARACTERWND,
            MoldWnd = EQUIPWND,
            ItemWnd = ITEMWND,
        }

        public uint[] uAccomplishTarget
        {
            get
            {
                // The target is parsed on every read into a new array. "3-12" yields {3, 12},
                // while an empty or non-numeric part makes uint.Parse throw.
                string[] temp = pTarget.Split('-');
                uint[] clearValue = new uint[temp.Length];

                for (int i = 0; i < clearValue.Length; i++)
                {
                    clearValue[i] = uint.Parse(temp[i]);
                }
                return clearValue;
            }
        }

        /// <summary>
        /// Type is tested twice without else, but one byte can match only one of the two values, so
        /// a row joins at most one list.
        /// </summary>
        public _QUEST_()
        {
            if(Type == QuestType.ACHIEVEMENT)
                AchievementList.Add(this);

            if (Type == QuestType.QUEST)
                QuestList.Add(this);
        }
    }
}
