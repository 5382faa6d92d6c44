/*
 * Per-row controller that pairs one _QUEST_ record with its ObjData widgets, fills the row and
 * handles its two buttons. SetData fills the texts and icons and ends in Check, which sets the row
 * to claimed, claimable or unfinished and registers claimable quests with the QuestWnd. GoBtn
 * opens the game window that matches the quest's GoWhere, and GetBtn sends the claim request to
 * the server.
 */
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class QuestObj : MonoBehaviour
{

	public ObjData m_Data = null;
	public TELRELIN.GameData._QUEST_ m_Quest;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void GoBtn(GameObject obj)
	{
		// Only some targets pick a sub-view, and they choose it from the Accomplish type.
		// TempleWnd opens page 1 for FindRune and page 2 for FindItem, and opens nothing for any
		// other type.
		switch (m_Quest.GoWhere)
		{
			case TELRELIN.GameData._QUEST_.GoTarget.SocialWnd:
				MainScreenEx.m_MainScreenEx.OpenFriendWnd();
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.BuyAPWnd:
				MainScreenEx.m_MainScreenEx.OpenAddStarWnd();
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.TempleWnd:
				if (m_Quest.Accomplish == _QUEST_.AccomplishType.FindRune)
				{
					MainScreenEx.m_MainScreenEx.OpenGodDoorWnd(1);
				}
				else if (m_Quest.Accomplish == _QUEST_.AccomplishType.FindItem)
				{
					MainScreenEx.m_MainScreenEx.OpenGodDoorWnd(2);
				}
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.MagicWnd:
				MainScreenEx.m_MainScreenEx.OpenMagicDoorWnd();
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.RankUpWnd:
				{
					MainScreenEx.m_MainScreenEx.OpenRankUpWnd();
					if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
					{
						if (m_Quest.Accomplish == _QUEST_.AccomplishType.UpRankHero)
						{
							MainScreenEx.m_MainScreenEx.m_RankUpWnd.OnRankUpType();
						}
						else if (m_Quest.Accomplish == _QUEST_.AccomplishType.LearnSkill)
						{
							MainScreenEx.m_MainScreenEx.m_RankUpWnd.OnLearnSkillType();
						}
					}
				}
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.ActivityStageWnd:
				MainScreenEx.m_MainScreenEx.OpenActivityStageWnd(0);
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.GotoStage:
				MainScreenEx.m_MainScreenEx.OpenStageWnd();
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.SummonWnd:
				MainScreenEx.m_MainScreenEx.OpenGodHouseWnd();
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.CharacterWnd:
				MainScreenEx.m_MainScreenEx.OpenCharacterWnd();
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.MoldWnd:
				MainScreenEx.m_MainScreenEx.OpenMoldWnd();
				if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
				{
					if (m_Quest.Accomplish == _QUEST_.AccomplishType.Compose)
					{
						MainScreenEx.m_MainScreenEx.m_MoldWnd.OpenPandoraWnd();
					}
				}
				break;

			case TELRELIN.GameData._QUEST_.GoTarget.ItemWnd:
				MainScreenEx.m_MainScreenEx.OpenUseItemWnd();
				break;

			default:
				break;
		}
	}

	public void GetBtn(GameObject obj)
	{
		C2M_FinishQuest m_C2M_FinishQuest = new C2M_FinishQuest();
		// The id is read from the QuestObj on the clicked button's parent, so the button must be a
		// direct child of the row object.
		m_C2M_FinishQuest.uFinishQuestId = obj.transform.parent.GetComponent<QuestObj>().m_Quest.id;
		// A quest id already in PlayerParams.m_Quest counts as claimed, so no second request is
		// sent.
		if (GData.PlayerParams.m_Quest.ContainsKey(m_C2M_FinishQuest.uFinishQuestId))
		{
			return;
		}
		m_C2M_FinishQuest.login_id = GData.m_lLoginID;
		TELRELIN.NetworkTasks.NetworkTask.PostPacket(m_C2M_FinishQuest);
	}

	public void SetRewardComment()
	{
		m_Data.m_RewardComment.text = ObjData.GetRewardComment(m_Quest);
	}

	public virtual void Check()
	{
		// Checks three states in this order: claimed, goal met, goal not met. String table entries
		// 2603, 2602 and 2601 are shown for them respectively.
		if (GData.PlayerParams.m_Quest.ContainsKey(m_Quest.id))
		{
			m_Data.m_IsAccomplishComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2603).pString;
			m_Data.m_GetBtn.SetActive(false);
			m_Data.m_GoBtn.SetActive(false);
			m_Data.m_FinishedIcon.SetActive(true);
			m_Data.m_UnfinishIcon.SetActive(false);
			// Renaming sets the row GameObject's name. The leading digit orders the names as
			// claimable, unfinished, claimed, and the id keeps each name distinct.
			m_Data.name = "2-HasGet-" + m_Quest.id;
		}
		else if (ObjData.IsAccomplish(m_Quest))
		{
			m_Data.m_IsAccomplishComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2602).pString;
			m_Data.m_GetBtn.SetActive(true);
			m_Data.m_GoBtn.SetActive(false);
			m_Data.name = "0-CanGet-" + m_Quest.id;
			// This needs MainScreenEx.m_QuestWnd to be set already, because SetData runs Check
			// from the row constructor. Contains stops repeated checks from adding the same id
			// twice.
			if (!MainScreenEx.m_MainScreenEx.m_QuestWnd.m_FinishQuestList.Contains(m_Quest.id))
			{
				MainScreenEx.m_MainScreenEx.m_QuestWnd.m_FinishQuestList.Add(m_Quest.id);
			}
		}
		else
		{
			m_Data.m_IsAccomplishComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2601).pString;
			m_Data.m_GetBtn.SetActive(false);
			m_Data.m_GoBtn.SetActive(true);
			m_Data.name = "1-CanNotGet-" + m_Quest.id;
		}
	}

	public void SetData()
	{
		SetRewardComment();

		m_Data.m_AccomplishComment.text = m_Quest.pName;
		m_Data.m_MainIcon.SetIconEx(m_Quest.uPicID + "", "quest", "OOMDATA/ICON/");

		// Every reward icon writes to the same sprite, so the last nonzero reward in the order
		// gold, friend, star, item 1 is the one shown.
		if (m_Quest.RewardGold != 0)
		{
			m_Data.m_RewardIcon.SetIconEx("Gold", "atlas9_ui", "OOMDATA/ALLINONE/");
		}
		if (m_Quest.RewardFriend != 0)
		{
			m_Data.m_RewardIcon.SetIconEx("FRIEND", "atlas9_ui", "OOMDATA/ALLINONE/");
		}
		if (m_Quest.RewardStar != 0)
		{
			m_Data.m_RewardIcon.SetIconEx("StarPoint", "atlas1_ui", "OOMDATA/ALLINONE/");
		}

		if (m_Quest.RewardItem1 != 0)
		{
			m_Data.m_RewardIcon.SetIconEx(_GAMEDATA_<uint, _ITEMOOM_>.GetData(m_Quest.RewardItem1).pIconID, "itemicon", "OOMDATA/ICON/");
		}

		Check();
	}
}
