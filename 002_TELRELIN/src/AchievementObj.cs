using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Behaviour for one achievement row. It shares the row prefab and the Go button with QuestObj,
/// but claims through C2M_FinishAchievement and checks the achievement records.
/// </summary>
public class AchievementObj : QuestObj
{
	public TELRELIN.GameData._QUEST_ m_Achievement
	{
		get { return m_Quest; }
		set { m_Quest = value; }
	}

	public new void GetBtn(GameObject obj)
	{
		// An id already in m_Achievement has been claimed, so no request is sent.
		if (GData.PlayerParams.m_Achievement.ContainsKey(m_Achievement.id))
		{
			return;
		}
		C2M_FinishAchievement m_C2M_FinishAchievement = new C2M_FinishAchievement();
		m_C2M_FinishAchievement.uFinishQuestId = m_Achievement.id;
		m_C2M_FinishAchievement.login_id = GData.m_lLoginID;
		TELRELIN.NetworkTasks.NetworkTask.PostPacket(m_C2M_FinishAchievement);
	}

	/// <summary>
	/// Same states and name prefixes as QuestObj.Check, kept in the achievement lists.
	/// </summary>
	public override void Check()
	{
		if (GData.PlayerParams.m_Achievement.ContainsKey(m_Achievement.id))
		{
			m_Data.m_IsAccomplishComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2603).pString;
			m_Data.m_GetBtn.SetActive(false);
			m_Data.m_GoBtn.SetActive(false);
			m_Data.m_FinishedIcon.SetActive(true);
			m_Data.m_UnfinishIcon.SetActive(false);
			m_Data.name = "2-HasGet-" + m_Achievement.id;
		}
		else if (ObjData.IsAccomplish(m_Achievement))
		{
			m_Data.m_IsAccomplishComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2602).pString;
			m_Data.m_GetBtn.SetActive(true);
			m_Data.m_GoBtn.SetActive(false);
			m_Data.name = "0-CanGet-" + m_Achievement.id;
			if (!MainScreenEx.m_MainScreenEx.m_QuestWnd.m_FinishAchievementList.Contains(m_Achievement.id))
			{
				MainScreenEx.m_MainScreenEx.m_QuestWnd.m_FinishAchievementList.Add(m_Achievement.id);
			}
		}
		else
		{
			m_Data.m_IsAccomplishComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2601).pString;
			m_Data.m_GetBtn.SetActive(false);
			m_Data.m_GoBtn.SetActive(true);
			m_Data.name = "1-CanNotGet-" + m_Achievement.id;
		}
	}
}
