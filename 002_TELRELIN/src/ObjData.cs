/*
 * Holds the widget references of one quest or achievement row and provides two static helpers that
 * the row components share. IsAccomplish decides from the player's current counters whether a
 * quest's goal is met, and GetRewardComment builds the reward text. Start copies the GoBtnClick
 * and GetBtnClick delegates into the buttons' NGUI click listeners, so whoever creates the row
 * must assign those delegates before Start runs. For the JP and JP_TEST version types, Start also
 * swaps the status icons and button sprites to another atlas.
 */
using System;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class ObjData : MonoBehaviour
{
	public GameObject m_UnfinishIcon = null;
	public GameObject m_FinishedIcon = null;
	public GameObject m_GoBtn = null;
	public GameObject m_GetBtn = null;
	public UISprite m_MainIcon = null;
	public UILabel m_AccomplishComment = null;
	public UILabel m_IsAccomplishComment = null;
	public UILabel m_RewardComment = null;
	public UISprite m_RewardIcon = null;

	/// <summary>
	/// These are read once, in Start, and onClick += copies the delegate's value at that moment, so
	/// a handler added to these fields after Start never reaches the button.
	/// </summary>
	public UIEventListener.VoidDelegate GoBtnClick = null;
	public UIEventListener.VoidDelegate GetBtnClick = null;

	void Start()
	{
		UIEventListener.Get(m_GoBtn).onClick += GoBtnClick;
		UIEventListener.Get(m_GetBtn).onClick += GetBtnClick;

		if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
		{
			//完成度显示
			m_UnfinishIcon.GetComponent<UISprite>().SetIconEx("UnFinishIcon", "atlas2jp_ui", "OOMDATA/ALLINONE");
			m_FinishedIcon.GetComponent<UISprite>().SetIconEx("FinishedIcon", "atlas2jp_ui", "OOMDATA/ALLINONE");

			//前往按钮
			m_GoBtn.GetComponent<UISprite>().SetIconEx("GoBtn", "atlas2jp_ui", "OOMDATA/ALLINONE");

			//领取按钮
			m_GetBtn.GetComponent<UISprite>().SetIconEx("GetBtn", "atlas2jp_ui", "OOMDATA/ALLINONE");
        }
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// 是否已经达成任务目标
	/// </summary>
	/// <param name="m_Quest"></param>
	/// <returns></returns>
	public static bool IsAccomplish(TELRELIN.GameData._QUEST_ m_Quest)
	{
		// These are declared once here because several cases below reuse them, and all switch
		// sections share one scope.
		string[] temp;
		int num;
		uint temp2;
		_HERODATA_ temp3;

		//看看现在完成了作业本总次数了没
		switch (m_Quest.Accomplish)
		{
			// Most counter cases follow one rule: the goal is met once the player's counter
			// reaches AccomplishNum. For example, AccomplishNum 5 with uBattleTimes 5 gives true,
			// and with 4 gives false.
			case _QUEST_.AccomplishType.BattleStage:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uBattleTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.FindRune:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uFindRuneTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.FindItem:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uFindItemTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.EatItem:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uEatTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.Regist:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uRegistration)
					return false;

				return true;

			case _QUEST_.AccomplishType.SummonHero:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uSummonTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.LearnSkill:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uLearnSkillTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.Compose:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uComposeTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.BlackMarket:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uBlackMarketTime)
					return false;

				return true;

			// Here pTarget, not AccomplishNum, holds the required VIP level, and int.Parse throws
			// FormatException if it is not an integer.
			case _QUEST_.AccomplishType.VIPLV:
				if (int.Parse(m_Quest.pTarget) > GData.PlayerParams.nVIP)
					return false;
				return true;

			case _QUEST_.AccomplishType.EnhanceItem:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uStrengtheningTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.UpRankHero:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uHeroRankUpTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.EliteBattle://弱化之地的掃蕩次數
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uPushTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.PassNomalStage:
				// pTarget is a '-'-separated list of stage ids, so "101-102" needs both stages and
				// any single missing stage fails. An empty pTarget splits into one empty string,
				// which uint.Parse rejects with an exception.
				temp = m_Quest.pTarget.Split('-');
				foreach (string i in temp)
				{
					if (!GData.PlayerParams.IsStage(uint.Parse(i)))
						return false;
				}
				return true;

			case _QUEST_.AccomplishType.PlayerLv:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_SelfData.cLevel)
					return false;

				return true;

			case _QUEST_.AccomplishType.Get1Star:
				temp = m_Quest.pTarget.Split('-');

				foreach (string i in temp)
				{
					// This uses the same id-list format as the stage case, but each id must be a
					// hero the player owns.
					if (!GData.PlayerParams.IsHero(uint.Parse(i)))
					{
						return false;
					}
				}
				return true;

			case _QUEST_.AccomplishType.GetRankHeroNum:
				// pTarget is a rank. Each owned hero id is looked up in the static hero data and
				// its cRank is compared as a byte. With target 3 and AccomplishNum 2, the result
				// is true at the second rank-3 hero found. With no heroes the loop never runs and
				// the result is false, even when AccomplishNum is 0.
				temp2 = uint.Parse(m_Quest.pTarget);
				num = 0;

				foreach (uint i in GData.PlayerParams.m_HeroDatas.Keys)
				{
					temp3 = _GAMEDATA_<uint, _HERODATA_>.GetData(i);
					if ((byte)temp3.cRank == (byte)temp2)
					{
						++num;
					}

					if (num >= m_Quest.AccomplishNum)
					{
						return true;
					}
				}

				return false;

			case _QUEST_.AccomplishType.HaveFriendNum:
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_Friend.Count)
				{
					return false;
				}
				return true;

			case _QUEST_.AccomplishType.GetItemNum:
				// The goal is met as soon as any single item's uLv reaches AccomplishNum; the
				// number of items plays no part.
				foreach (TELRELIN.Network.Protocols.GameClient.GameServer.DB_ITEM_DATA i in GData.PlayerParams.m_ItemDatas.Values)
				{
					if (i.uLv >= m_Quest.AccomplishNum)
					{
						return true;
					}
				}
				return false;

			case _QUEST_.AccomplishType.HaveItem:
				// Each listed id needs at least AccomplishNum copies on its own; counts are not
				// summed across ids.
				temp = m_Quest.pTarget.Split('-');

				foreach (string i in temp)
				{
					if (GData.PlayerParams.GetItemNum(uint.Parse(i)) < m_Quest.AccomplishNum)
						return false;
				}
				return true;

			case _QUEST_.AccomplishType.HaveMaterial:
				temp = m_Quest.pTarget.Split('-');

				foreach (string i in temp)
				{
					if (GData.PlayerParams.GetItemNum(uint.Parse(i)) < m_Quest.AccomplishNum)
					{
						return false;
					}
				}
				return true;

			case _QUEST_.AccomplishType.HaveRune:
				temp = m_Quest.pTarget.Split('-');

				foreach (string i in temp)
				{
					if (GData.PlayerParams.GetRuneNum(uint.Parse(i)) < m_Quest.AccomplishNum)
					{
						return false;
					}
				}
				return true;

			case _QUEST_.AccomplishType.ReFining://符文兵装熔炼
				if (m_Quest.AccomplishNum > GData.PlayerParams.m_QuestConditionData.uMoldTimes)
					return false;

				return true;

			case _QUEST_.AccomplishType.HaveQuality://达成一定品阶的道具数量
				// At least AccomplishNum items of the quality in pTarget are needed.
				if (GData.PlayerParams.GetQualityNum(byte.Parse(m_Quest.pTarget)) >= m_Quest.AccomplishNum)
					return true;

				return false;
		}

		// Accomplish types with no case above are never reported as met.
		return false;
	}

	/// <summary>
	/// 获得指定任务的奖励信息
	/// </summary>
	/// <param name="m_Achievement"></param>
	/// <returns></returns>
	public static string GetRewardComment(TELRELIN.GameData._QUEST_ m_Achievement)
	{
		// Builds one "x<amount>" line per nonzero reward, in the fixed order gold, friend, star,
		// AP, items 1 to 3, hero, and stops at three lines. Items and the hero always show "x 1",
		// and no line carries a label. Example: gold 100, star 5, AP 10 and item 1 give
		// "x100\nx5\nx10\n", returned at the AP step, so item 1 never appears. No rewards give an
		// empty string.
		string temp = string.Empty;
		int forcount = 0;

		if (m_Achievement.RewardGold != 0)
		{
			temp += ("x" + m_Achievement.RewardGold + "\n");
			++forcount;
		}
		if (m_Achievement.RewardFriend != 0)
		{
			temp += ("x" + m_Achievement.RewardFriend + "\n");
			++forcount;
		}
		if (m_Achievement.RewardStar != 0)
		{
			temp += ("x" + m_Achievement.RewardStar + "\n");
			++forcount;
			// The cap is first tested here because gold and friend together can add at most two
			// lines.
			if (forcount == 3)
			{
				return temp;
			}
		}
		if (m_Achievement.RewardAP != 0)
		{
			temp += ("x" + m_Achievement.RewardAP + "\n");
			++forcount;
			if (forcount == 3)
			{
				return temp;
			}
		}
		if (m_Achievement.RewardItem1 != 0)
		{
			temp += "x 1\n";
			++forcount;
			if (forcount == 3)
			{
				return temp;
			}
		}
		if (m_Achievement.RewardItem2 != 0)
		{
			temp += "x 1\n";
			++forcount;
			if (forcount == 3)
			{
				return temp;
			}
		}
		if (m_Achievement.RewardItem3 != 0)
		{
			temp += "x 1\n";
			++forcount;
			if (forcount == 3)
			{
				return temp;
			}
		}
		if (m_Achievement.RewardHero != 0)
		{
			temp += "x 1\n";
			++forcount;
			if (forcount == 3)
			{
				return temp;
			}
		}
		return temp;
	}

}
