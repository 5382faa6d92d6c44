/*
 * Drives the quest window and its three tabs: daily quests, achievements and a hero collection
 * view. Start creates one row for each entry in _QUEST_.QuestList and _QUEST_.AchievementList, and
 * each row checks its own state and collects claimable ids into m_FinishQuestList or
 * m_FinishAchievementList. UpdateQuest and UpdateAchievement clear those lists and re-check every
 * row. The one-click buttons show a choice tip and then send the collected ids to the server in a
 * single request. Quest and Achievement at the end each build one row from the shared QuestObj
 * prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class QuestWnd : MonoBehaviour
{
	public GameObject m_ReturnBtn = null;
	public GameObject m_QuestBtn = null;
	public GameObject m_AchievementBtn = null;
	public GameObject m_QuestParent = null;
	public GameObject m_AchievementParent = null;
	public GameObject m_HeroCollBtn = null;

	/// <summary>
	/// Tracks the visible tab; each Open method returns early when its tab is already the one
	/// shown.
	/// </summary>
	public WndType m_WndType = WndType.DAYQUEST;

	public GameObject m_Page = null;
	public HeroCollWnd m_HeroCollWnd = null;
	public GameObject m_HeroText = null;
	public GameObject m_SoilderText = null;

	public GameObject m_ListTag_Up = null;
	public GameObject m_ListTag_Down = null;

	public GameObject m_OneBtnGetQuestBtn = null;
	public GameObject m_OneBtnGetAchievementBtn = null;

	//顶部金钱显示
	public UILabel m_Gold = null;
	public UILabel m_FriendPoint = null;
	public UILabel m_StarPoint = null;

	public List<Quest> m_QuestList = new List<Quest>();						//任务列表
	public List<Achievement> m_AchievementList = new List<Achievement>();		//成就列表
	/// <summary>
	/// Rows add to this list through Check, and UpdateQuest clears it before re-checking. It holds
	/// the ids that the one-click claim sends.
	/// </summary>
	public List<uint> m_FinishQuestList = new List<uint>();						//完成的任务列表
	public List<uint> m_FinishAchievementList = new List<uint>();				//完成的成就列表

	public enum WndType : byte
	{
		DAYQUEST, ACHIEVEMENT, HEROCOLL
	};

	void Start()
	{
		UIEventListener.Get(m_QuestBtn).onClick += OpenQuest;
		UIEventListener.Get(m_AchievementBtn).onClick += OpenAchievement;
		UIEventListener.Get(m_HeroCollBtn).onClick += OpenHeroCollWnd;
		UIEventListener.Get(m_OneBtnGetQuestBtn).onClick += OnClickGetAllQuestBtn;
		UIEventListener.Get(m_OneBtnGetAchievementBtn).onClick += OnClickGetAllAchievementBtn;

		foreach (TELRELIN.GameData._QUEST_ i in _QUEST_.QuestList)
		{
			// Rows start 150 units apart going down, in insertion order (the third row is at y =
			// -300), before the grid repositions them.
			m_QuestList.Add(new Quest(m_QuestParent,
										new Vector3(0, m_QuestList.Count * -150, -10),
										i));
		}

		foreach (TELRELIN.GameData._QUEST_ i in _QUEST_.AchievementList)
		{
			m_AchievementList.Add(new Achievement(m_AchievementParent,
										new Vector3(0, m_AchievementList.Count * -150, -10),
										i));
		}

		RepositionQuest();
		RepositionAchievement();
		// This runs after the rows exist because it re-checks every quest row. Achievement rows
		// have only the check from their own constructor until UpdateAchievement runs.
		UpdateData();

		if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
		{
			//返回按钮(用做通用返回用)
			m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
			m_ReturnBtn.transform.localPosition = new Vector3(435.0f, 290.0f, -15.0f);
			m_ReturnBtn.transform.localScale = new Vector3(90.0f, 60.0f, 1.0f);

			//英弘/兵种
			m_HeroText.GetComponent<UISprite>().SetIconEx("HeroPic", "atlas3jp_ui", "OOMDATA/ALLINONE");
			m_SoilderText.GetComponent<UISprite>().SetIconEx("SoilerPic", "atlas3jp_ui", "OOMDATA/ALLINONE");
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	void UpdateData()
	{
		UpdateUIData();

		// Forces the daily quest tab directly, skipping the early return that OpenQuest applies.
		m_WndType = WndType.DAYQUEST;
		m_QuestParent.transform.parent.gameObject.SetActive(true);
		m_AchievementParent.transform.parent.gameObject.SetActive(false);

		m_HeroCollWnd.gameObject.SetActive(false);

		m_OneBtnGetQuestBtn.SetActive(true);
		m_OneBtnGetAchievementBtn.SetActive(false);

		foreach (Quest i in m_QuestList)
		{
			i.m_QuestObj.Check();
		}
	}

	void ReturnBtn()
	{
		if (m_HeroCollWnd.m_HeroList.gameObject.activeInHierarchy)
		{
			m_HeroCollWnd.ObjShow(true);
		}
		else
		{
			MainScreenEx.m_MainScreenEx.OpenMainScreen();
		}
	}

	public void RepositionQuest()
	{
		m_QuestParent.GetComponent<UIGridSp>().Reposition(true);
	}

	public void RepositionAchievement()
	{
		m_AchievementParent.GetComponent<UIGridSp>().Reposition(true);
	}

	private void OpenQuest(GameObject obj)
	{
		if (m_WndType == WndType.DAYQUEST) return;

		m_WndType = WndType.DAYQUEST;
		m_Page.SetActive(true);
		m_QuestParent.transform.parent.gameObject.SetActive(true);
		m_AchievementParent.transform.parent.gameObject.SetActive(false);

		m_HeroCollWnd.ObjShow(false);

		m_ListTag_Up.SetActive(true);
		m_ListTag_Down.SetActive(true);

		m_OneBtnGetQuestBtn.SetActive(true);
		m_OneBtnGetAchievementBtn.SetActive(false);
	}

	private void OpenAchievement(GameObject obj)
	{
		if (m_WndType == WndType.ACHIEVEMENT) return;

		m_WndType = WndType.ACHIEVEMENT;
		m_Page.SetActive(true);
		m_QuestParent.transform.parent.gameObject.SetActive(false);
		m_AchievementParent.transform.parent.gameObject.SetActive(true);

		m_HeroCollWnd.ObjShow(false);

		m_ListTag_Up.SetActive(true);
		m_ListTag_Down.SetActive(true);

		m_OneBtnGetQuestBtn.SetActive(false);
		m_OneBtnGetAchievementBtn.SetActive(true);
	}

	private void OpenHeroCollWnd(GameObject obj)
	{
		if (m_WndType == WndType.HEROCOLL) return;

		m_WndType = WndType.HEROCOLL;
		// The hero collection tab hides the page, both lists, the list tags and both one-click
		// buttons.
		m_Page.SetActive(false);
		m_QuestParent.transform.parent.gameObject.SetActive(false);
		m_AchievementParent.transform.parent.gameObject.SetActive(false);

		m_HeroCollWnd.ObjShow(true);

		m_ListTag_Up.SetActive(false);
		m_ListTag_Down.SetActive(false);

		m_OneBtnGetQuestBtn.SetActive(false);
		m_OneBtnGetAchievementBtn.SetActive(false);
	}

	/// <summary>
	/// 更新UI显示信息
	/// </summary>
	public void UpdateUIData()
	{
		m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
		m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
		m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
	}

	/// <summary>
	/// 更新每日任务信息
	/// </summary>
	public void UpdateQuest()
	{
		// The list is cleared first so that claimed quests drop out; Check adds back only the ids
		// that are still claimable.
		m_FinishQuestList.Clear();

		foreach (Quest i in m_QuestList)
		{
			i.m_QuestObj.Check();
		}

		// Check renames the rows, so the grid is repositioned after every re-check.
		RepositionQuest();
	}

	/// <summary>
	/// 更新成就信息
	/// </summary>
	public void UpdateAchievement()
	{
		m_FinishAchievementList.Clear();

		foreach (Achievement i in m_AchievementList)
		{
			i.m_AchievementObj.Check();
		}

		RepositionAchievement();
	}

	void OnClickGetAllQuestBtn(GameObject Obj)
	{
		// With nothing collected, an informational tip using string 5508 is shown; otherwise a
		// choice tip using 5507 is shown, with SendGetAllQuestList as its callback.
		if (m_FinishQuestList.Count == 0)
		{
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(5508).pString, null, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(5507).pString, SendGetAllQuestList, null, string.Empty, string.Empty);
		}
	}

	void SendGetAllQuestList()
	{
		C2M_FinishQuestAll m_C2M_FinishQuestAll = new C2M_FinishQuestAll();
		// ToArray copies the ids at send time, so later changes to the list do not alter this
		// request.
		m_C2M_FinishQuestAll.uFinishQuestIdList = m_FinishQuestList.ToArray();
		m_C2M_FinishQuestAll.login_id = GData.m_lLoginID;

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(m_C2M_FinishQuestAll, null, Loading.LoadingType.SimpleLoading, false);
	}

	void OnClickGetAllAchievementBtn(GameObject Obj)
	{
		// This follows the same flow as the quest button, but over m_FinishAchievementList.
		if (m_FinishAchievementList.Count == 0)
		{
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(5508).pString, null, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(5507).pString, SendGetAllAchievementList, null, string.Empty, string.Empty);
		}
	}

	void SendGetAllAchievementList()
	{
		C2M_FinishAchievementAll m_C2M_FinishAchievementAll = new C2M_FinishAchievementAll();
		m_C2M_FinishAchievementAll.uFinishAchievementIdList = m_FinishAchievementList.ToArray();
		m_C2M_FinishAchievementAll.login_id = GData.m_lLoginID;

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(m_C2M_FinishAchievementAll, null, Loading.LoadingType.SimpleLoading, false);
	}
}

/// <summary>
/// 任务
/// </summary>
public class Quest
{
	public QuestObj m_QuestObj = null;
	public Quest(GameObject Parent, Vector3 Pos, TELRELIN.GameData._QUEST_ QuestData)
	{
		// The loaded object must carry ObjData. It is parented under the grid, placed and
		// activated before its QuestObj component is added.
		ObjData temp = GData.dataLoadManager.LoadObject("QuestObj", "OOMGUI/QuestWnd/").GetComponent<ObjData>();
		temp.gameObject.transform.parent = Parent.transform;
		temp.gameObject.transform.localPosition = Pos;
		NGUITools.SetActive(temp.gameObject, true);
		m_QuestObj = temp.gameObject.AddComponent<QuestObj>();
		m_QuestObj.m_Data = temp;
		m_QuestObj.m_Quest = QuestData;
		// The delegates are added here, in the constructor, before ObjData.Start runs later and
		// copies them into the button listeners.
		temp.GoBtnClick += m_QuestObj.GoBtn;
		temp.GetBtnClick += m_QuestObj.GetBtn;
		m_QuestObj.SetData();
	}
}

/// <summary>
/// 成就
/// </summary>
public class Achievement
{
	public AchievementObj m_AchievementObj = null;
	public Achievement(GameObject Parent, Vector3 Pos, TELRELIN.GameData._QUEST_ AchievementData)
	{
		// Same construction as Quest, but with an AchievementObj component and the achievement
		// record.
		ObjData temp = GData.dataLoadManager.LoadObject("QuestObj", "OOMGUI/QuestWnd/").GetComponent<ObjData>();
		temp.gameObject.transform.parent = Parent.transform;
		temp.gameObject.transform.localPosition = Pos;
		NGUITools.SetActive(temp.gameObject, true);
		m_AchievementObj = temp.gameObject.AddComponent<AchievementObj>();
		m_AchievementObj.m_Achievement = AchievementData;
		m_AchievementObj.m_Data = temp;
		temp.GoBtnClick += m_AchievementObj.GoBtn;
		temp.GetBtnClick += m_AchievementObj.GetBtn;
		m_AchievementObj.SetData();
	}
}
