/*
 * Drives the PvP opponent screen: eight opponent objects sit on a looped carousel, with slot 2 as
 * the centred, selectable one. Showing the window wires the buttons once and sends a data request,
 * and its callback SetGod fills the carousel from m_PvpPlayerDbData and m_PvpOppDbDataArray. The
 * page-change coroutines slide every object one slot and then snap it to the exact slot, while
 * m_bChangePageing blocks new moves and battle requests until the slide ends. Update ticks two
 * countdown labels from reset times that SetGod computes. Battle, shop-purchase and rank results
 * come back through the public callbacks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Newtonsoft.Json;

public class PvpBattleWnd : MonoBehaviour
{
	public GameObject m_ReturnBtn;
	public GameObject m_PvpShopBtn;
	public GameObject m_RankBtn;
	/// <summary>
	/// Needs at least eight objects, each with a God component, because SetGod and the slot code
	/// index positions 0 to 7.
	/// </summary>
	public List<GameObject> m_HeroObjList = new List<GameObject>();
	List<Vector3> m_HeroPos = new List<Vector3>();
	List<Vector3> m_HeroScale = new List<Vector3>();
	/// <summary>
	/// True while a slide animation runs. OnClickSelectHero and the page changers do nothing until
	/// it is cleared.
	/// </summary>
	bool m_bChangePageing;
	public float m_fGodAnimationTime = 0.35f;
	GameObject m_NowChooseHeroObj;
	public GameObject m_PvpOppName;
	public GameObject m_PvpOppGetGold;
	public GameObject m_PvpOppGetPvpPoint;
	public GameObject m_PlayerPvpPoint;
	public GameObject m_OppResetTimer;
	public GameObject m_DailyResetTimer;
	public DB_PVP_PLAYER m_PvpPlayerDbData;
	public DB_PVP_PLAYER[] m_PvpOppDbDataArray;
	public DB_PVP_PLAYER m_PvpOppDbData;
	/// <summary>
	/// Set by SetGod for the current UTC day: 08:00, 16:00 and 23:59:59, with the daily reset at
	/// the next midnight.
	/// </summary>
	DateTime m_ResetTime1;
	DateTime m_ResetTime2;
	DateTime m_ResetTime3;
	DateTime m_DailyResetTime;
	void Awake()
	{

	}
	void Start()
	{
	}

	void Update()
	{
		// Counts down to the first of the three reset times still ahead. At 10:30:15 UTC the 08:00
		// time has passed, so the label shows 05:29:45. Once all three have passed, ts stays zero.
		DateTime t = DateTime.UtcNow;
		TimeSpan ts = TimeSpan.FromSeconds(0);
		if (t < m_ResetTime1)
		{
			ts = m_ResetTime1.Subtract(t);
		}
		else if (t < m_ResetTime2)
		{
			ts = m_ResetTime2.Subtract(t);
		}
		else if (t < m_ResetTime3)
		{
			ts = m_ResetTime3.Subtract(t);
		}
		// Only Hours, Minutes and Seconds are printed. This works because every target lies within
		// the same day.
		string strTime = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
		m_OppResetTimer.GetComponent<UILabel>().text = strTime;

		ts = m_DailyResetTime.Subtract(t);
		string strDailyTime = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
		m_DailyResetTimer.GetComponent<UILabel>().text = strDailyTime;
	}
	public void ObjShow()
	{
		this.ObjShow(!m_bShow);
	}
	bool m_bInit = false;

	private PvpShopWnd m_pvpShopWnd = null;
	private RankWnd m_pvpRankWnd = null;
	/// <summary>
	/// Button handlers are attached only once, so reopening the window does not stack duplicate
	/// listeners.
	/// </summary>
	void Init()
	{
		if (m_bInit == true)
		{
			return;
		}
		UIEventListener.Get(m_ReturnBtn).onClick = Return;
		UIEventListener.Get(m_PvpShopBtn).onClick = OpenPvpShop;
		UIEventListener.Get(m_RankBtn).onClick = OpenPvpRank;
		m_bInit = true;
	}

	/// <summary>
	/// SetGod runs as the response callback, so the carousel is rebuilt from the player and
	/// opponent data that are current when it fires.
	/// </summary>
	public void UpdateData()
	{
		C2M_RequestPvpData protocol = new C2M_RequestPvpData();
		protocol.login_id = GData.m_lLoginID;
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, SetGod, Loading.LoadingType.SimpleLoading, false);
	}
	public bool m_bShow = false;
	public void ObjShow(bool bShow)
	{
		if (bShow == true)
		{
			gameObject.SetActive(true);
			Init();
			UpdateData();
			m_bShow = true;
		}
		else
		{
			gameObject.SetActive(false);
			m_bShow = false;
		}
	}
	/// <summary>
	/// Each call appends eight more entries to m_HeroPos and m_HeroScale. Because the values are
	/// identical each time, indices 0 to 7 still describe the same slots.
	/// </summary>
	void SetGod()
	{
		// Slot table: 2 is the centre at full scale, 1 and 3 sit beside it at 0.7, and 0 and 4 to
		// 7 are scaled to zero and so hidden.
		m_HeroPos.Add(new Vector3(-500f, 110f, -4.8f));
		m_HeroPos.Add(new Vector3(-310f, 110f, -4.9f));
		m_HeroPos.Add(new Vector3(0f, 110f, -5f));
		m_HeroPos.Add(new Vector3(310f, 110f, -4.8f));
		m_HeroPos.Add(new Vector3(500f, 110f, -4.9f));
		m_HeroPos.Add(new Vector3(500f, 110f, -4.9f));
		m_HeroPos.Add(new Vector3(500f, 110f, -4.9f));
		m_HeroPos.Add(new Vector3(500f, 110f, -4.9f));

		m_HeroScale.Add(new Vector3(0f, 0f, 1f));
		m_HeroScale.Add(new Vector3(0.7f, 0.7f, 1f));
		m_HeroScale.Add(new Vector3(1f, 1f, 1f));
		m_HeroScale.Add(new Vector3(0.7f, 0.7f, 1f));
		m_HeroScale.Add(new Vector3(0f, 0f, 1f));
		m_HeroScale.Add(new Vector3(0f, 0f, 1f));
		m_HeroScale.Add(new Vector3(0f, 0f, 1f));
		m_HeroScale.Add(new Vector3(0f, 0f, 1f));

		// Both lists are split on '-'. Entry i of each list belongs to the opponent placed in
		// carousel slot i.
		long[] oppLoginIdList = TransData.StringTransLong(m_PvpPlayerDbData.pPvpOppList, 8, '-');
		uint[] battleResultList = TransData.StringTransID(m_PvpPlayerDbData.pPvpOppWinLose, 8, '-');

		for (int i = 0; i < 8; ++i)
		{
			uint[] oppHeroIdList = TransData.StringTransID(m_PvpOppDbDataArray[i].pHeroIdList, 8, '-');
			// The portrait and the reported id come from the opponent's first hero.
			_HERODATA_ gameHeroData =GData.Database.GetThingData<_HERODATA_>(oppHeroIdList[0]);
			God heroSelect = m_HeroObjList[i].GetComponent<God>();
			heroSelect.m_nNowPosIndex = i;
			heroSelect.m_uGodID = gameHeroData.id;
			UISprite godPic = heroSelect.m_GodPic.GetComponentInChildren<UISprite>();
			godPic.SetIconEx(gameHeroData.pHeroPicSprite + "w", gameHeroData.pHeroPicAtlas, "OOMDATA/ROLE/");
			godPic.GetComponent<UISpriteAnimation>().namePrefix = gameHeroData.pHeroPicSprite + "w";
			godPic.GetComponent<UISpriteAnimation>().isPlaying = true;


			heroSelect.m_GodPic.transform.localScale = new Vector3(gameHeroData.fSize, gameHeroData.fSize, 1);
			heroSelect.gameObject.transform.localScale = m_HeroScale[i];
			heroSelect.gameObject.transform.localPosition = m_HeroPos[i];

			heroSelect.m_lLoginID = oppLoginIdList[i];
			// An opponent with an empty name gets a random male or female name, picked by the
			// parity of a random integer.
			if (m_PvpOppDbDataArray[i].pName == string.Empty)
			{
				heroSelect.m_pName = ((TELRELIN.Utility.GetRandomInt() % 2) == 0) ? _RANDOMNAME_.GetManName() : _RANDOMNAME_.GetWomanName();
			}
			else
			{
				heroSelect.m_pName = m_PvpOppDbDataArray[i].pName;
			}
			int nLevelSum = 0;
			uint[] oppHeroLevelList = TransData.StringTransID(m_PvpOppDbDataArray[i].pHeroLevelList, 8, '-');
			foreach (uint oneLevel in oppHeroLevelList)
			{
				nLevelSum += (int)oneLevel;
			}
			// Integer average of the hero levels. For levels 30 and 31 this gives 61 / 2 = 30,
			// which the labels then show as 30000 gold and 3000 points.
			heroSelect.m_nLevel = nLevelSum / oppHeroLevelList.Length;

			// 0 means not yet fought, so no marker is shown and the opponent can be challenged. 1
			// shows the win icon and 2 shows the lose icon.
			if (battleResultList[i] == 0)
			{
				heroSelect.m_OnBattle.SetActive(false);
			}
			if (battleResultList[i] == 1)
			{
				heroSelect.m_OnBattle.SetActive(true);
				heroSelect.m_OnBattle.GetComponent<UISprite>().SetIconEx("WinIcon", "atlas10_ui", "OOMDATA/ALLINONE/");
			}
			if (battleResultList[i] == 2)
			{
				heroSelect.m_OnBattle.SetActive(true);
				heroSelect.m_OnBattle.GetComponent<UISprite>().SetIconEx("LoseIcon", "atlas10_ui", "OOMDATA/ALLINONE/");
			}
			heroSelect.m_battleResult = battleResultList[i];
			// The opponent that starts in slot 2 becomes the current choice and fills the reward
			// labels.
			if (i == 2)
			{
				m_NowChooseHeroObj = m_HeroObjList[i];
				m_PvpOppName.GetComponent<UILabel>().text = heroSelect.m_pName;
				m_PvpOppGetGold.GetComponent<UILabel>().text = (heroSelect.m_nLevel * 1000).ToString();
				m_PvpOppGetPvpPoint.GetComponent<UILabel>().text = (heroSelect.m_nLevel * 100).ToString();
			}
		}
		m_PlayerPvpPoint.GetComponent<UILabel>().text = m_PvpPlayerDbData.nPvpPoint.ToString();

		DateTime t = DateTime.UtcNow;
		m_ResetTime1 = new DateTime(t.Year, t.Month, t.Day, 8, 0, 0);
		m_ResetTime2 = new DateTime(t.Year, t.Month, t.Day, 16, 0, 0);
		m_ResetTime3 = new DateTime(t.Year, t.Month, t.Day, 23, 59, 59);
		m_DailyResetTime = new DateTime(t.Year, t.Month, t.Day, 0, 0, 0).AddDays(1);
		m_bChangePageing = false;
	}
	void ChangePageToRight()
	{
		if (m_bChangePageing == false)
		{
			m_bChangePageing = true;
			StartCoroutine(OnChangeGodPageToRight());
		}
	}
	void ChangePageToLeft()
	{
		if (m_bChangePageing == false)
		{
			m_bChangePageing = true;
			StartCoroutine(OnChangeGodPageToLeft());
		}
	}
	/// <summary>
	/// Lerps each object from its slot to the next one, with index 7 wrapping to 0, over
	/// m_fGodAnimationTime seconds.
	/// </summary>
	IEnumerator OnChangeGodPageToRight()
	{
		float fStartTime = UnityEngine.Time.time;
		float fEffectTime = m_fGodAnimationTime;
		float fFactor = 0;
		while (UnityEngine.Time.time - fStartTime < fEffectTime)
		{
			// With the default 0.35 s, at 0.175 s the factor is 0.5. An object moving from slot 2
			// to slot 3 is then at (155, 110, -4.9) with scale 0.85.
			fFactor = (UnityEngine.Time.time - fStartTime) / fEffectTime;
			foreach (GameObject oneHeroObj in m_HeroObjList)
			{
				God heroSelect = oneHeroObj.GetComponent<God>();
				int nNextPosIndex = heroSelect.m_nNowPosIndex + 1;
				if (nNextPosIndex >= 8)
				{
					nNextPosIndex = 0;
				}
				heroSelect.gameObject.transform.localPosition = m_HeroPos[heroSelect.m_nNowPosIndex] + (m_HeroPos[nNextPosIndex] - m_HeroPos[heroSelect.m_nNowPosIndex]) * fFactor;
				heroSelect.gameObject.transform.localScale = m_HeroScale[heroSelect.m_nNowPosIndex] + (m_HeroScale[nNextPosIndex] - m_HeroScale[heroSelect.m_nNowPosIndex]) * fFactor;
			}
			yield return new WaitForEndOfFrame();
		}
		// The loop exits before the factor reaches 1, so this call places each object exactly on
		// its new slot and stores its new index.
		ChangeGodToRightDoSomeThing();
		m_bChangePageing = false;
	}
	IEnumerator OnChangeGodPageToLeft()
	{
		float fStartTime = UnityEngine.Time.time;
		float fEffectTime = m_fGodAnimationTime;
		float fFactor = 0;
		while (UnityEngine.Time.time - fStartTime < fEffectTime)
		{
			fFactor = (UnityEngine.Time.time - fStartTime) / fEffectTime;
			foreach (GameObject oneHeroObj in m_HeroObjList)
			{
				God heroSelect = oneHeroObj.GetComponent<God>();
				int nNextPosIndex = heroSelect.m_nNowPosIndex - 1;
				if (nNextPosIndex < 0)
				{
					nNextPosIndex = 7;
				}
				heroSelect.gameObject.transform.localPosition = m_HeroPos[heroSelect.m_nNowPosIndex] + (m_HeroPos[nNextPosIndex] - m_HeroPos[heroSelect.m_nNowPosIndex]) * fFactor;
				heroSelect.gameObject.transform.localScale = m_HeroScale[heroSelect.m_nNowPosIndex] + (m_HeroScale[nNextPosIndex] - m_HeroScale[heroSelect.m_nNowPosIndex]) * fFactor;
			}
			yield return new WaitForEndOfFrame();
		}
		ChangeGodToLeftDoSomeThing();
		m_bChangePageing = false;
	}
	/// <summary>
	/// Challenges the centred opponent only when no slide is running and that opponent has not been
	/// fought yet.
	/// </summary>
	void OnClickSelectHero()
	{
		if (m_bChangePageing == true)
		{
			return;
		}
		God chooseGod = m_NowChooseHeroObj.GetComponent<God>();
		if (chooseGod.m_battleResult != 0)
		{
			return;
		}
		C2M_RequestPvpBattleData protocol = new C2M_RequestPvpBattleData();
		protocol.login_id = GData.m_lLoginID;
		protocol.Opplogin_id = chooseGod.m_lLoginID;
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, GetPvpEnemyTeamDataAndBeginBattle, Loading.LoadingType.SimpleLoading, false);
	}
	/// <summary>
	/// Uses m_PvpOppDbData as the enemy team, so that field must be filled before this callback
	/// runs.
	/// </summary>
	public void GetPvpEnemyTeamDataAndBeginBattle()
	{

		Debug.Log("GetPvpEnemyTeamDataAndBeginBattle:" + m_PvpOppDbData.pHeroIdList + "," + m_PvpOppDbData.pHeroLevelList);

		MainScreenEx.m_MainScreenEx.OpenBattleWnd();
		MainScreenEx.m_MainScreenEx.m_BattleWnd.CreateBattle(30001, true, m_PvpOppDbData);
	}

	/// <summary>
	/// Moves every object one slot down, with 0 wrapping to 7. Whichever object lands in slot 2
	/// becomes the choice and refreshes the name and reward labels.
	/// </summary>
	void ChangeGodToLeftDoSomeThing()
	{
		foreach (GameObject oneHeroObj in m_HeroObjList)
		{
			God heroSelect = oneHeroObj.GetComponent<God>();
			int nNextPosIndex = heroSelect.m_nNowPosIndex - 1;
			if (nNextPosIndex < 0)
			{
				nNextPosIndex = 7;
			}
			heroSelect.m_nNowPosIndex = nNextPosIndex;
			heroSelect.gameObject.transform.localPosition = m_HeroPos[nNextPosIndex];
			heroSelect.gameObject.transform.localScale = m_HeroScale[nNextPosIndex];
			if (nNextPosIndex == 2)
			{
				m_NowChooseHeroObj = oneHeroObj;
				m_PvpOppName.GetComponent<UILabel>().text = heroSelect.m_pName;
				m_PvpOppGetGold.GetComponent<UILabel>().text = (heroSelect.m_nLevel * 1000).ToString();
				m_PvpOppGetPvpPoint.GetComponent<UILabel>().text = (heroSelect.m_nLevel * 100).ToString();
			}
		}
	}
	/// <summary>
	/// Mirror of ChangeGodToLeftDoSomeThing: moves every object one slot up, with 7 wrapping to 0.
	/// </summary>
	void ChangeGodToRightDoSomeThing()
	{
		foreach (GameObject oneHeroObj in m_HeroObjList)
		{
			God heroSelect = oneHeroObj.GetComponent<God>();
			int nNextPosIndex = heroSelect.m_nNowPosIndex + 1;
			if (nNextPosIndex >= 8)
			{
				nNextPosIndex = 0;
			}
			heroSelect.m_nNowPosIndex = nNextPosIndex;
			heroSelect.gameObject.transform.localPosition = m_HeroPos[nNextPosIndex];
			heroSelect.gameObject.transform.localScale = m_HeroScale[nNextPosIndex];
			if (nNextPosIndex == 2)
			{
				m_NowChooseHeroObj = oneHeroObj;
				m_PvpOppName.GetComponent<UILabel>().text = heroSelect.m_pName;
				m_PvpOppGetGold.GetComponent<UILabel>().text = (heroSelect.m_nLevel * 1000).ToString();
				m_PvpOppGetPvpPoint.GetComponent<UILabel>().text = (heroSelect.m_nLevel * 100).ToString();
			}
		}
	}

	void Return(GameObject Obj)
	{
		MainScreenEx.m_MainScreenEx.OpenGodDoorWnd(3);
	}

	/// <summary>
	/// Each click loads a new shop instance and places it in front of this window at z = -100.
	/// m_pvpShopWnd keeps only the latest one.
	/// </summary>
	void OpenPvpShop(GameObject Obj)
	{
		PvpShopWnd pvpShopWnd = (GData.dataLoadManager.LoadObject("PvpShopWnd", "OOMGUI/PvpWnd/")).GetComponent<PvpShopWnd>();
		pvpShopWnd.transform.parent = transform;
		pvpShopWnd.transform.localPosition = new Vector3(0f, 0f, -100f);
		pvpShopWnd.m_PvpPlayerDbData = m_PvpPlayerDbData;
		pvpShopWnd.ObjShow(true);
		m_pvpShopWnd = pvpShopWnd;
	}
	/// <summary>
	/// A response with bIsPointEnough false changes nothing. Otherwise the cost comes off
	/// nPvpRewardPoint, and the open shop shows the bought item and its new point total.
	/// </summary>
	public void BuyPvpShopResult(M2C_BuyPvpShopItem protocol)
	{
		if (protocol.bIsPointEnough == true)
		{
			m_PvpPlayerDbData.nPvpRewardPoint -= protocol.costPvpPoint;
			m_PlayerPvpPoint.GetComponent<UILabel>().text = m_PvpPlayerDbData.nPvpPoint.ToString();
			if (m_pvpShopWnd != null)
			{
				uint[] itemId = new uint[1] { protocol.buyItemDbData.uItemID };
				m_pvpShopWnd.ShowResultByItem(itemId);
				m_pvpShopWnd.m_PvpPoint.text = m_PvpPlayerDbData.nPvpRewardPoint.ToString();
			}
		}
	}

	void OpenPvpRank(GameObject Obj)
	{
		RankWnd rankWnd = (GData.dataLoadManager.LoadObject("RankWnd", "OOMGUI/PvpWnd/")).GetComponent<RankWnd>();
		rankWnd.transform.parent = transform;
		rankWnd.transform.localPosition = new Vector3(0f, 0f, -100f);
		rankWnd.gameObject.SetActive(true);
		m_pvpRankWnd = rankWnd;
	}
	/// <summary>
	/// Results are dropped if no rank window has been opened yet.
	/// </summary>
	public void UpdatePvpRankData(DB_PVP_RANK[] pvpRankDbDatas)
	{
		if (m_pvpRankWnd != null)
		{
			m_pvpRankWnd.UpdateDataByPvpRankData(pvpRankDbDatas);
		}
	}
}
