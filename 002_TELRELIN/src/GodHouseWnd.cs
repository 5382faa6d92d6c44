/*
 * Drives a carousel window for browsing, buying, levelling and choosing the battle entry in two
 * catalogues, lands and gods, read from _GODHOUSE_.LandList and GodList. Each catalogue is kept as
 * a rotating ID list whose index 2 is the centred entry. Five sprite slots show indexes 0 to 4 at
 * fixed positions and scales, and a page turn animates the slots one step and then rotates both
 * the sprite list and the ID list so index 2 is again the centre. The Buy, gold Buy and LevelUp
 * buttons call through delegates that SelectGod or SelectLand point at the god or land handlers,
 * and each purchase, upgrade or selection is posted to the server as a packet for the centred ID.
 * The public Set* methods re-read player data to refresh the centre panel and markers, while
 * m_bChangePageing blocks mode switches and new turns during a turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FY;
using TELRELIN.Network;
using TELRELIN.Network.Protocols;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using UnityEngine;
using Newtonsoft.Json;

public class GodHouseWnd : MonoBehaviour {
	/// <summary>
	/// Display mode: LAND and GOD show the matching carousel, and GODDATA is the detail view of the
	/// centred god; m_Type decides which list the buttons, paging and skill tip act on.
	/// </summary>
	public enum WndType : byte {
		LAND = 0, GOD, GODDATA
	}
	/// <summary>
	/// Five slot sprites per carousel, reordered on every page turn so index 0 is always the
	/// leftmost slot and index 2 the centre; SetLand and SetGod read indexes 0 to 4, so each list
	/// needs at least five.
	/// </summary>
	public List<UISprite> m_LandSpriteList = new List<UISprite>();
	public List<UISprite> m_GodSpriteList = new List<UISprite>();

	//时空城 神角色列表
	private List<_GODHOUSE_> m_LandID = new List<_GODHOUSE_>();
	/// <summary>
	/// Together with m_LandID, holds every catalogue entry in display order; the entry at index 2
	/// is the one the detail texts, buy and level-up actions refer to. It may hold more than five
	/// entries, and then only indexes 0 to 4 are on screen.
	/// </summary>
	private List<_GODHOUSE_> m_GodID = new List<_GODHOUSE_>();

	public GameObject m_BtnObj2;
	public GameObject m_returnBtn;

	public UISprite m_GodBody;
	public UISprite m_SkillIcon;

	public GameObject m_HeroList;
	public GameObject m_LandList;

	public GameObject m_SelectMapAndGod;

	public GameObject m_BuyBtn;
	public GameObject m_BuyBtnGold;
	public GameObject m_GodAtkDefHpData;
	public GameObject m_NoGodShow;
	public GameObject m_LevelUpBtn;

	public GameObject m_LandData;
	public GameObject m_GodData;

	public GameObject m_GodDataBtn;

	public GameObject m_ShowSkillAndLandComment;
	public GameObject m_ShowComment;
	public GameObject m_NoLandShow;

	public UILabel m_BuyCost;
	public UILabel m_BuyCostGold;
	public UILabel m_LevelUpCost;

	public UILabel m_LandSkillTitle;
	public UILabel m_LandSkillName;
	public UILabel m_LandSkillComment;
	public UILabel m_LandName;
	public UILabel m_LandComment;
	public UILabel m_CastleTitle;
	public UILabel m_CastleComment;

	public UILabel m_GodNameInSelectArea;
	public UILabel m_GodLvInSelectArea;
	public UILabel m_GodNameInGodData;
	public UILabel m_GodLvInGodData;
	public UILabel m_GodComment;
	public UILabel m_GodSkillTitle;
	public UILabel m_GodSkillName;
	public UILabel m_GodSkillComment;
	public UILabel m_GodSpecialSkillTitle;
	public UILabel m_GodSpecialSkillName;
	public UILabel m_GodSpecialSkillComment;

	public UILabel m_SkillTipName;
	public UILabel m_SkillTipPower;
	public UILabel m_SkillTipEff;
	public UILabel m_SkillTipLength;
	public UILabel m_SkillTipRange;

	public UILabel m_Atk;
	public UILabel m_Def;
	public UILabel m_Hp;

	public UILabel m_Gold;
	public UILabel m_FriendPoint;
	public UILabel m_StarPoint;

	/// <summary>
	/// Starts as GOD; Start reaches SelectGod through UpdateData, which sets it to GOD again.
	/// </summary>
	public WndType m_Type = WndType.GOD;

	public GameObject m_LeftArrowBtn;

	/// <summary>
	/// Five target positions and scales per slot, index 2 being the centre; the page-turn
	/// coroutines interpolate between neighbouring entries, so all four lists need five entries.
	/// </summary>
	public List<Vector3> m_LandPos = new List<Vector3>();
	public List<Vector3> m_LandScale = new List<Vector3>();

	public List<Vector3> m_GodPos = new List<Vector3>();
	public List<Vector3> m_GodScale = new List<Vector3>();

	/// <summary>
	/// Seconds a land or god page-turn tween lasts, and the minimum gap in seconds between two
	/// instant god changes.
	/// </summary>
	public float m_fLandAnimationTime;
	public float m_fGodAnimationTime;
	public float m_fChangeGodBodyColdDownTime;

	/// <summary>
	/// When false, SkillEffect skips particles and sound and only runs its callback; Start reads it
	/// from the SkillPic preference, where the default of 1 means on.
	/// </summary>
	public bool m_bPlaySkillPic;

	/// <summary>
	/// Set while a page turn runs; ChangePageTo*, SelectGod, SelectLand, OnGodData and
	/// SelectMapAndGod ignore input while it is set, and the coroutines, SetLand and SetGod clear
	/// it.
	/// </summary>
	private bool m_bChangePageing = false;

	/// <summary>
	/// Earliest time the next instant god change may run; it starts as DateTime.MinValue, so the
	/// first change always passes.
	/// </summary>
	private DateTime m_ChangeGodBodyColdDownTime;

	/// <summary>
	/// Current battle land and god records; slots compare their ID with uGodHouseID to decide
	/// whether to show the selected or on-battle marker.
	/// </summary>
	private DB_GODHOUSE_DATA m_OnBattleLand;
	private DB_GODHOUSE_DATA m_OnBattleGod;

	/// <summary>
	/// Targets of the Buy, gold Buy and LevelUp buttons, assigned by SelectGod or SelectLand; they
	/// stay null until one of those has run.
	/// </summary>
	private Buy m_Buy;
	private Buy m_BuyByGold;
	private LevelUp m_LevelUp;
	public delegate void Buy();
	public delegate void LevelUp();
	// Use this for initialization
	void Start () {

		// Button hooks and the catalogue lists are set up before the battle lookups, so they exist
		// even when Start returns early below.
		SetBtn();
        CreateGodAndLandID();

		m_OnBattleLand = GData.PlayerParams.FindBattleLand();
		m_OnBattleGod = GData.PlayerParams.FindBattleGod();

        // Without both a battle land and a battle god the window is left unsorted and unfilled,
        // because SortGodAndLandIDList needs both IDs to place a centre.
        if (m_OnBattleLand == null)
        {
            return;
        }

        if (m_OnBattleGod == null)
        {
            return;
        }

        // Sorting must come before UpdateData, since SetGod lays out indexes 0 to 4 and the centre
        // panel reads index 2.
        SortGodAndLandIDList();

		m_bPlaySkillPic = (PlayerPrefs.GetInt("SkillPic", 1) == 1);

        // On the JP and JP_TEST versions the return button takes an icon from a JP atlas and gets
        // a fixed position and size.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_returnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_returnBtn.transform.localPosition = new Vector3 (435f , 290f, -50f);
            m_returnBtn.transform.localScale =  new Vector3 (90f , 60f, 1f);
        }

		// Skill and castle titles come from the string table; the skill titles get a "/" appended.
		m_GodSkillTitle.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1004).pString + "/";
		m_GodSpecialSkillTitle.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1005).pString + "/";
		m_LandSkillTitle.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1001).pString + "/";
		m_CastleTitle.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1002).pString;

		// UpdateData ends in SelectGod, so the window opens in GOD mode with the action delegates
		// pointing at the god handlers.
		UpdateData();
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// 设置按钮
	/// </summary>
	void SetBtn()
	{
		// The comment area uses onPress rather than onClick, so SetCommentData receives both press
		// and release and the skill tip shows only while held.
		UIEventListener.Get(m_SelectMapAndGod).onClick = SelectMapAndGod;
		UIEventListener.Get(m_ShowSkillAndLandComment).onPress = SetCommentData;
		UIEventListener.Get(m_GodDataBtn).onClick = OnGodData;
		UIEventListener.Get(m_BuyBtn).onClick = OnClickBuyBtn;
		UIEventListener.Get(m_BuyBtnGold).onClick = OnClickBuyBtnByGold;
		UIEventListener.Get(m_LevelUpBtn).onClick = LvUpBtn;
	}

	/// <summary>
	/// 将角色ID写进列表
	/// </summary>
	void CreateGodAndLandID()
	{
		// Both lists follow the dictionaries' enumeration order; the later sort only rotates that
		// order and never swaps entries.
		foreach(KeyValuePair<uint , _GODHOUSE_> GodHouse in _GODHOUSE_.LandList)
		{
			m_LandID.Add(GodHouse.Value);
		}

		foreach(KeyValuePair<uint , _GODHOUSE_> GodHouse in _GODHOUSE_.GodList)

			m_GodID.Add(GodHouse.Value);
	}

	/// <summary>
	/// 按装备状态排序
	/// </summary>
	void SortGodAndLandIDList()
	{
		// Rotates the land list left one entry at a time until the battle land sits at index 2,
		// the centre slot. Example: IDs A,B,C,D,E with D in battle; one rotation gives B,C,D,E,A
		// and the loop stops. It relies on the battle ID being one of the entries and on the list
		// having at least three.
		while (true)
		{
			if (m_LandID[2].id == m_OnBattleLand.uGodHouseID)
			{
				break;
			}

			m_LandID.Add(m_LandID[0]);
			m_LandID.RemoveAt(0);

		}

		// Same rotation for gods, placing the battle god in the centre slot.
		while (true)
		{
			if (m_GodID[2].id == m_OnBattleGod.uGodHouseID)
			{
				break;
			}

			m_GodID.Add(m_GodID[0]);
			m_GodID.RemoveAt(0);
		}
	}

	/// <summary>
	/// 初始化位置土地和缩放信息
	/// </summary>
	void SetPositionAndScaleData()
	{
		// Land layout: index 2 sits at x 0, nearest the camera at z -5 and full scale; indexes 1
		// and 3 sit at x ±200 scaled 0.7; the outer slots sit at ±345 with scale 0, so they are
		// hidden until they slide inward.
		m_LandPos.Add(new Vector3(-345, 130f, -4.8f));
		m_LandPos.Add(new Vector3(-200, 130f, -4.9f));
		m_LandPos.Add(new Vector3(0, 130f, -5f));
		m_LandPos.Add(new Vector3(200, 130f, -4.9f));
		m_LandPos.Add(new Vector3(345, 130f, -4.8f));

		m_LandScale.Add(new Vector3(0, 0, 1));
		m_LandScale.Add(new Vector3(0.7f, 0.7f, 1));
		m_LandScale.Add(new Vector3(1, 1, 1));
		m_LandScale.Add(new Vector3(0.7f, 0.7f, 1));
		m_LandScale.Add(new Vector3(0, 0, 1));

		// God layout uses wider spacing and a centre scale of 1.5; the outer slots are likewise
		// scaled to 0.
		m_GodPos.Add(new Vector3(-400, 110f, -4.8f));
		m_GodPos.Add(new Vector3(-260, 110f, -4.9f));
		m_GodPos.Add(new Vector3(0, 110f, -5f));
		m_GodPos.Add(new Vector3(260, 110f, -4.9f));
		m_GodPos.Add(new Vector3(400, 110f, -4.8f));

		m_GodScale.Add(new Vector3(0, 0, 1));
		m_GodScale.Add(new Vector3(1, 1, 1));
		m_GodScale.Add(new Vector3(1.5f, 1.5f, 1));
		m_GodScale.Add(new Vector3(1, 1, 1));
		m_GodScale.Add(new Vector3(0, 0, 1));
	}

	/// <summary>
	/// 设置消耗兵和友情点数和
	/// </summary>
	public void UpdateUIData()
	{
		// Header values come straight from the player's self data and from GetPoints.
		m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
		m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
		m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
	}

	/// <summary>
	/// Refreshes the header, lays out the god slots and switches to GOD mode; the skill tip is
	/// hidden so no tip is left showing.
	/// </summary>
	void UpdateData()
	{
		UpdateUIData();

		SetGod();

		SelectGod();

		m_ShowComment.SetActive(false);

	}

	#region 页面动画
	/// <summary>
	/// Starts one page turn for the current mode; in GODDATA mode nothing animates and the flag is
	/// cleared again at once.
	/// </summary>
	void ChangePageToRight()
	{
		if (!m_bChangePageing)
		{
			m_bChangePageing = true;
			switch (m_Type)
			{
				case WndType.LAND:
					StartCoroutine(OnChangeLandPageToRight());
				break;

				case WndType.GOD:
					StartCoroutine(OnChangeGodPageToRight());
				break;

				default:
					m_bChangePageing = false;
				break;
			}
		}
	}

	/// <summary>
	/// Mirror of ChangePageToRight, starting the left-turn coroutine for the current mode.
	/// </summary>
	void ChangePageToLeft()
	{
		if (!m_bChangePageing)
		{
			m_bChangePageing = true;
			switch (m_Type)
			{
				case WndType.LAND:
					StartCoroutine(OnChangeLandPageToLeft());
				break;

				case WndType.GOD:
					StartCoroutine(OnChangeGodPageToLeft());
				break;

				default:
					m_bChangePageing = false;
				break;
			}
		}
	}
	#endregion

	#region 设置城池和角色
	/// <summary>
	/// Lays out all five land slots from m_LandID indexes 0 to 4: each slot's Land component gets
	/// its ID, an icon with suffix "s" and its selected marker, then snaps to its fixed position
	/// and scale.
	/// </summary>
	void SetLand()
	{
		for (int i = 0; i < 5; i++)
		{
			Land TempLand = m_LandSpriteList[i].transform.parent.GetComponent<Land>();
			TempLand.m_uLandID = m_LandID[i].id;
			m_LandSpriteList[i].SetIconEx(m_LandID[i].pHeroShowSprite + "s", m_LandID[i].pHeroShowAtlas, "OOMDATA/ROLE/");
			// The selected marker shows only on the slot whose ID equals the battle land's
			// uGodHouseID.
			TempLand.m_HasSelect.SetActive(TempLand.m_uLandID == m_OnBattleLand.uGodHouseID);

			m_LandSpriteList[i].transform.parent.localPosition = m_LandPos[i];
			m_LandSpriteList[i].transform.parent.localScale = m_LandScale[i];

            if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
            {
                TempLand.m_HasSelect.GetComponent<UISprite>().SetIconEx("HasSelectIcon", "atlas2jp_ui", "OOMDATA/ALLINONE");
            }
		}

		// Clears the paging flag, so a full layout also ends any page-turn lock.
		m_bChangePageing = false;
	}

	/// <summary>
	/// Lays out all five god slots from m_GodID indexes 0 to 4, setting the ID, the on-battle
	/// marker, an icon with suffix "w", the ownership tint and the fixed position and scale.
	/// </summary>
	void SetGod()
	{
		for (int i = 0; i < 5; i++)
		{
			God TempGod = m_GodSpriteList[i].transform.parent.GetComponent<God>();
			TempGod.m_uGodID = m_GodID[i].id;

			TempGod.m_OnBattle.SetActive(TempGod.m_uGodID == m_OnBattleGod.uGodHouseID);

			m_GodSpriteList[i].SetIconEx(m_GodID[i].pHeroPicSprite + "w",  m_GodID[i].pHeroPicAtlas, "OOMDATA/ROLE/");

			// Gods that IsLandOrGod reports for this player are drawn white; the rest are tinted
			// black.
			if (GData.PlayerParams.IsLandOrGod(m_GodID[i].id))
			{
				m_GodSpriteList[i].color = Color.white;
			}
			else
			{
				m_GodSpriteList[i].color = Color.black;
			}

			// The animation prefix matches the icon name and the animation stays off;
			// SetGodComment starts it only for an owned centre god.
			m_GodSpriteList[i].GetComponent<UISpriteAnimation>().namePrefix = m_GodID[i].pHeroPicSprite + "w";
			m_GodSpriteList[i].GetComponent<UISpriteAnimation>().isPlaying = false;

			m_GodSpriteList[i].transform.parent.localPosition = m_GodPos[i];
			m_GodSpriteList[i].transform.parent.localScale = m_GodScale[i];

            if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
            {
                TempGod.m_OnBattle.GetComponent<UISprite>().SetIconEx("BattleIcon", "atlas2jp_ui", "OOMDATA/ALLINONE");
            }

		}

		m_bChangePageing = false;
	}
	#endregion

	/// <summary>
	/// Slides the land slots one place to the right over m_fLandAnimationTime: slots 0 to 3 move
	/// toward the next slot's position and scale by fFactor, the elapsed fraction. Example: halfway
	/// through a 0.4 s turn fFactor is 0.5, so slot 1 is at x -100, halfway from -200 to 0, with
	/// scale 0.85.
	/// </summary>
	IEnumerator OnChangeLandPageToRight()
	{
		float fStartTime = Time.time;
		float fEffectTime = m_fLandAnimationTime;

		while ((Time.time - fStartTime) < fEffectTime)
		{
			float fFactor = (Time.time - fStartTime) / fEffectTime;

			for (int i = 0; i < 4; i ++)
			{
				m_LandSpriteList[i].transform.parent.localPosition = m_LandPos[i] + ((m_LandPos[i + 1]) - (m_LandPos[i])) * fFactor;
				m_LandSpriteList[i].transform.parent.localScale = m_LandScale[i] + ((m_LandScale[i + 1]) - (m_LandScale[i])) * fFactor;
			}

			yield return new WaitForEndOfFrame();
		}

		// After the tween every slot snaps to its target; slot 4, at scale 0, jumps to slot 0's
		// place, which is also scale 0, so the wrap is not visible.
		for (int i = 0; i < 5; i ++)
		{
			if (i != 4)
			{
				m_LandSpriteList[i].transform.parent.localPosition = m_LandPos[i + 1];
				m_LandSpriteList[i].transform.parent.localScale = m_LandScale[i + 1];
			}
			else
			{
				m_LandSpriteList[i].transform.parent.localPosition = m_LandPos[0];
				m_LandSpriteList[i].transform.parent.localScale = m_LandScale[0];
			}
		}

		// The sprite list and the ID list both rotate right by one, so index i again names the
		// sprite at slot i and the entry it shows. Only the sprite that wrapped to index 0 needs a
		// new icon and ID; the others keep theirs, which now match their new indexes. Example: IDs
		// A to G become G,A,B,...,F and slot 0 loads G.
		m_LandSpriteList.Insert(0, m_LandSpriteList[m_LandSpriteList.Count - 1]);
		m_LandSpriteList.RemoveAt(m_LandSpriteList.Count - 1);

		m_LandID.Insert(0, m_LandID[m_LandID.Count - 1]);
		m_LandID.RemoveAt(m_LandID.Count - 1);

		m_LandSpriteList[0].SetIconEx(m_LandID[0].pHeroShowSprite + "s", m_LandID[0].pHeroShowAtlas, "OOMDATA/ROLE/");

		Land TempLand = m_LandSpriteList[0].transform.parent.GetComponent<Land>();
		TempLand.m_uLandID = m_LandID[0].id;
		TempLand.m_HasSelect.SetActive(TempLand.m_uLandID == m_OnBattleLand.uGodHouseID);

		// Refreshes the panel and buttons for the entry now at index 2.
		SetLandComment();

		m_bChangePageing = false;

		yield break;
	}

	/// <summary>
	/// Mirror of the right turn: slots 1 to 4 slide toward the previous slot, slot 0 wraps to slot
	/// 4, and both lists rotate left so the new index 4 gets the entry newly at m_LandID[4].
	/// </summary>
	IEnumerator OnChangeLandPageToLeft()
	{
		float fStartTime = Time.time;
		float fEffectTime = m_fLandAnimationTime;

		while ((Time.time - fStartTime) < fEffectTime)
		{
			float fFactor = (Time.time - fStartTime) / fEffectTime;

			for (int i = 1; i < 5; i ++)
			{
				m_LandSpriteList[i].transform.parent.localPosition = m_LandPos[i] - ((m_LandPos[i]) - (m_LandPos[i - 1])) * fFactor;
				m_LandSpriteList[i].transform.parent.localScale = m_LandScale[i] - ((m_LandScale[i]) - (m_LandScale[i - 1])) * fFactor;
			}

			yield return new WaitForEndOfFrame();
		}

		for (int i = 0; i < 5; i ++)
		{
			if (i != 0)
			{
				m_LandSpriteList[i].transform.parent.localPosition = m_LandPos[i - 1];
				m_LandSpriteList[i].transform.parent.localScale = m_LandScale[i - 1];
			}
			else
			{
				m_LandSpriteList[i].transform.parent.localPosition = m_LandPos[4];
				m_LandSpriteList[i].transform.parent.localScale = m_LandScale[4];
			}
		}

		m_LandSpriteList.Add(m_LandSpriteList[0]);
		m_LandSpriteList.RemoveAt(0);

		m_LandID.Add(m_LandID[0]);
		m_LandID.RemoveAt(0);

		m_LandSpriteList[4].SetIconEx(m_LandID[4].pHeroShowSprite + "s", m_LandID[4].pHeroShowAtlas, "OOMDATA/ROLE/");

		Land TempLand = m_LandSpriteList[4].transform.parent.GetComponent<Land>();
		TempLand.m_uLandID = m_LandID[4].id;
		TempLand.m_HasSelect.SetActive(TempLand.m_uLandID == m_OnBattleLand.uGodHouseID);

		// Sets the buttons by IsLandOrGod for the new centre; SetLandComment below sets the same
		// three buttons again from m_GodHouseData, and its result is what remains.
		if (GData.PlayerParams.IsLandOrGod(m_LandID[2].id))
		{
			m_LevelUpBtn.SetActive(true);
			m_BuyBtn.SetActive(false);
			m_BuyBtnGold.SetActive(false);
		}
		else
		{
			m_LevelUpBtn.SetActive(false);
			m_BuyBtn.SetActive(true);
			m_BuyBtnGold.SetActive(true);
		}

		SetLandComment();

		m_bChangePageing = false;

		yield break;
	}

	/// <summary>
	/// Stops every god sprite animation first, then runs the same tween as the land version; the
	/// snap, rotation and refresh happen in ChangeGodToRightDoSomeThing.
	/// </summary>
	IEnumerator OnChangeGodPageToRight()
	{
		float fStartTime = Time.time;
		float fEffectTime = m_fGodAnimationTime;

		m_GodSpriteList.ForEach((UISprite r) => {r.GetComponent<UISpriteAnimation>().isPlaying = false;});

		while ((Time.time - fStartTime) < fEffectTime)
		{
			float fFactor = (Time.time - fStartTime) / fEffectTime;

			for (int i = 0; i < 4; i ++)
			{
				m_GodSpriteList[i].transform.parent.localPosition = m_GodPos[i] + ((m_GodPos[i + 1]) - (m_GodPos[i])) * fFactor;
				m_GodSpriteList[i].transform.parent.localScale = m_GodScale[i] + ((m_GodScale[i + 1]) - (m_GodScale[i])) * fFactor;
			}

			yield return new WaitForEndOfFrame();
		}

		ChangeGodToRightDoSomeThing();

		m_bChangePageing = false;

		yield break;
	}

	/// <summary>
	/// Left god turn: slots 1 to 4 slide toward the previous slot, then ChangeGodToLeftDoSomeThing
	/// snaps, rotates and refreshes.
	/// </summary>
	IEnumerator OnChangeGodPageToLeft()
	{
		float fStartTime = Time.time;
		float fEffectTime = m_fGodAnimationTime;

		m_GodSpriteList.ForEach((UISprite r) => {r.GetComponent<UISpriteAnimation>().isPlaying = false;});

		while ((Time.time - fStartTime) < fEffectTime)
		{
			float fFactor = (Time.time - fStartTime) / fEffectTime;

			for (int i = 1; i < 5; i ++)
			{
				m_GodSpriteList[i].transform.parent.localPosition = m_GodPos[i] - ((m_GodPos[i]) - (m_GodPos[i - 1])) * fFactor;
				m_GodSpriteList[i].transform.parent.localScale = m_GodScale[i] - ((m_GodScale[i]) - (m_GodScale[i - 1])) * fFactor;
			}

			yield return new WaitForEndOfFrame();
		}

		ChangeGodToLeftDoSomeThing();

		m_bChangePageing = false;

		yield break;
	}

	#region 按键回调函数
	/// <summary>
	/// Switches to GOD mode: shows the god carousel and the detail button, hides the land widgets
	/// and all action buttons, and points the three action delegates at the god handlers.
	/// SetGodComment then turns on the buy or level-up buttons that match the centre god's
	/// ownership.
	/// </summary>
	void SelectGod()
	{
		if (!m_bChangePageing)
		{
            m_Type = WndType.GOD;

            m_LeftArrowBtn.transform.localPosition = new Vector3(-430f, 80f, -10f);
            m_HeroList.SetActive(true);
            m_LandList.SetActive(false);
            m_BuyBtn.SetActive(false);
            m_BuyBtnGold.SetActive(false);
            m_LevelUpBtn.SetActive(false);
            m_GodData.SetActive(false);
            m_LandData.SetActive(false);
            m_GodDataBtn.SetActive(true);

            SetGodComment();

			m_Buy = IsBuyGod; 
			m_BuyByGold = IsBuyGodByGold;
			m_LevelUp = LvUpGod;
        }
	}

	/// <summary>
	/// Switches to LAND mode and points the delegates at the land handlers; SetLand re-lays all
	/// five slots from the current m_LandID order before the centre panel is filled.
	/// </summary>
	void SelectLand()
	{
		if (!m_bChangePageing)
		{
            m_Type = WndType.LAND;

            m_LeftArrowBtn.transform.localPosition = new Vector3(-430f, 80f, -10f);
            m_HeroList.SetActive(false);
            m_LandList.SetActive(true);
            m_BuyBtn.SetActive(false);
            m_BuyBtnGold.SetActive(false);
            m_LevelUpBtn.SetActive(true);
            m_GodData.SetActive(false);
            m_LandData.SetActive(true);
            m_GodDataBtn.SetActive(false);

			m_Buy = IsBuyLand; 
			m_BuyByGold = IsBuyLandByGold;
			m_LevelUp = LvUpLand;

			SetLand();
			SetLandComment();

        }
	}

	/// <summary>
	/// From the god detail view this goes back to the god carousel; from any other mode it opens
	/// the main screen.
	/// </summary>
	void ReturnBtn()
	{
		if (m_Type == WndType.GODDATA)
		{
			SelectGod();
		}
		else
		{
			MainScreenEx.m_MainScreenEx.OpenMainScreen();
		}
	}

	/// <summary>
	/// Plays the level-up particle with its sound on the centre land sprite.
	/// </summary>
	void LandLvUpEffect()
	{
		SkillPicObj LevelUpEffect = new SkillPicObj("par0015", 0, 0, "0,0,-5", 0, 0, "gods_levelup");

		StartCoroutine(SkillEffect(m_LandSpriteList[2].gameObject, LevelUpEffect, m_LandSpriteList[2].transform.position));
	}

	/// <summary>
	/// Starts three particle effects in parallel on the centre god; only the first carries a sound
	/// name, so the sound plays once.
	/// </summary>
	void GodLvUpEffect()
	{
		SkillPicObj LevelUpEffectLeft = new SkillPicObj("par0015_1", 0, 0, "0,600,-5", 0, 0, "gods_levelup");
		SkillPicObj LevelUpEffectBoll = new SkillPicObj("par0015_2", 0, 0, "0,600,-5", 0, 0, string.Empty);
		SkillPicObj LevelUpEffectRight = new SkillPicObj("par0015_3", 0, 0, "0,600,-5", 0, 0, string.Empty);

		StartCoroutine(SkillEffect(m_GodSpriteList[2].gameObject, LevelUpEffectLeft, m_GodSpriteList[2].transform.position));
		StartCoroutine(SkillEffect(m_GodSpriteList[2].gameObject, LevelUpEffectBoll, m_GodSpriteList[2].transform.position));
		StartCoroutine(SkillEffect(m_GodSpriteList[2].gameObject, LevelUpEffectRight, m_GodSpriteList[2].transform.position));
	}

	/// <summary>
	/// Asks for confirmation before a point purchase of the centred land, returning at once if it
	/// is already owned. The prompt formats a string-table text with the shop price and the hero
	/// name, both looked up by uInCharacterTableID, and passes BuyLand as the confirm callback.
	/// </summary>
	void IsBuyLand()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_LandID[2].id))
		{
			return;
		}

		string strTip = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(136).pString, 
			_GAMEDATA_<uint, _SHOP_>.GetData(m_LandID[2].uInCharacterTableID).uPrice, _GAMEDATA_<uint, _HERODATA_>.GetData(m_LandID[2].uInCharacterTableID).pName);

		Tip tip = new Tip(TipWnd.TipType.CHOOSE, strTip, BuyLand, null, string.Empty, string.Empty);
	}

	/// <summary>
	/// Repeats the ownership check at confirm time; the packet reads m_LandID[2] when the callback
	/// runs, so it names whatever land is centred at that moment.
	/// </summary>
	void BuyLand()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_LandID[2].id))
		{
			return;
		}

		C2M_BuyLand m_C2M_BuyLand = new C2M_BuyLand();

        m_C2M_BuyLand.uGodHouseID = m_LandID[2].id;
		m_C2M_BuyLand.login_id = GData.m_lLoginID;
		// True marks the point purchase; the gold variant sends false.
		m_C2M_BuyLand.isBuyByPointOrGold = true;

		NetworkTask.PostPacket(m_C2M_BuyLand);
	}

	/// <summary>
	/// Gold variant of IsBuyLand: the shown price is the shop price times 90000, so a price of 3
	/// reads 270000, and BuyLandByGold is the confirm callback.
	/// </summary>
	void IsBuyLandByGold()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_LandID[2].id))
		{
			return;
		}

		string strTip = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(193).pString, 
			_GAMEDATA_<uint, _SHOP_>.GetData(m_LandID[2].uInCharacterTableID).uPrice * 90000, _GAMEDATA_<uint, _HERODATA_>.GetData(m_LandID[2].uInCharacterTableID).pName);

		Tip tip = new Tip(TipWnd.TipType.CHOOSE, strTip, BuyLandByGold, null, string.Empty, string.Empty);
	}

	/// <summary>
	/// Sends the gold purchase for the land centred at confirm time, unless it is already owned.
	/// </summary>
	void BuyLandByGold()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_LandID[2].id))
		{
			return;
		}

		C2M_BuyLand m_C2M_BuyLand = new C2M_BuyLand();

		m_C2M_BuyLand.uGodHouseID = m_LandID[2].id;
		m_C2M_BuyLand.login_id = GData.m_lLoginID;
		m_C2M_BuyLand.isBuyByPointOrGold = false;

		NetworkTask.PostPacket(m_C2M_BuyLand);
	}

	/// <summary>
	/// Point-purchase prompt for the centred god, built like the land version, with BuyGod as the
	/// confirm callback.
	/// </summary>
	void IsBuyGod()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_GodID[2].id))
		{
			return;
		}

		string strTip = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(136).pString, 
			_GAMEDATA_<uint, _SHOP_>.GetData(m_GodID[2].uInCharacterTableID).uPrice, _GAMEDATA_<uint, _HERODATA_>.GetData(m_GodID[2].uInCharacterTableID).pName);

		Tip tip = new Tip(TipWnd.TipType.CHOOSE, strTip, BuyGod, null, string.Empty, string.Empty);
	}

	/// <summary>
	/// Sends the point purchase for the god centred at confirm time, unless it is already owned.
	/// </summary>
	void BuyGod()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_GodID[2].id))
		{
			return;
		}

		NetworkTask.PostPacket(new C2M_BuyGod()
		{
			login_id = GData.m_lLoginID,
			uGodHouseID = m_GodID[2].id,
			isBuyByPointOrGold = true
		});
	}

	/// <summary>
	/// Gold prompt for the centred god, with the same times-90000 price as the land version.
	/// </summary>
	void IsBuyGodByGold()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_GodID[2].id))
		{
			return;
		}

		string strTip = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(193).pString, 
			_GAMEDATA_<uint, _SHOP_>.GetData(m_GodID[2].uInCharacterTableID).uPrice * 90000, _GAMEDATA_<uint, _HERODATA_>.GetData(m_GodID[2].uInCharacterTableID).pName);

		Tip tip = new Tip(TipWnd.TipType.CHOOSE, strTip, BuyGodByGold, null, string.Empty, string.Empty);
	}

	/// <summary>
	/// Sends the gold purchase for the centred god, with the flag false.
	/// </summary>
	void BuyGodByGold()
	{
		if (GData.PlayerParams.m_GodHouseData.ContainsKey(m_GodID[2].id))
		{
			return;
		}

		C2M_BuyGod m_C2M_BuyGod = new C2M_BuyGod();

		m_C2M_BuyGod.login_id = GData.m_lLoginID;
		m_C2M_BuyGod.uGodHouseID = m_GodID[2].id;
		m_C2M_BuyGod.isBuyByPointOrGold = false;

		NetworkTask.PostPacket(m_C2M_BuyGod);
	}

	/// <summary>
	/// Level-up applies only to an owned land; otherwise nothing is sent.
	/// </summary>
	void LvUpLand()
	{
		if (!GData.PlayerParams.m_GodHouseData.ContainsKey(m_LandID[2].id))
		{
			return;
		}

		NetworkTask.PostPacket(new C2M_LvUpLand()
		{
			login_id = GData.m_lLoginID,
			uGodHouseID = m_LandID[2].id
		});
	}

	/// <summary>
	/// Re-reads m_GodHouseData through SetGodComment, so a newly owned centre god switches from the
	/// buy view to the level-up view.
	/// </summary>
	public void SetBuyGod()
	{
		SetGodComment();
	}

	/// <summary>
	/// Refreshes the land panel from current ownership and level data.
	/// </summary>
	public void SetBuyLand()
	{
		SetLandComment();
	}

	/// <summary>
	/// Refreshes the god panel for the new level, then plays the god level-up effect.
	/// </summary>
	public void SetLvUpGod()
	{
		SetGodComment();
		GodLvUpEffect();
	}

	/// <summary>
	/// Refreshes the land panel for the new level, then plays the land level-up effect.
	/// </summary>
	public void SetLvUpLand()
	{
		SetLandComment();
        LandLvUpEffect();
	}

	/// <summary>
	/// Reloads the battle god and moves the on-battle marker to the slot showing it, playing the
	/// marker's Shock there; the other four slots hide the marker. Entries off screen get the
	/// marker when they wrap in, because the rotation code compares against m_OnBattleGod.
	/// </summary>
	public void SetSelectGod()
	{
		m_OnBattleGod = GData.PlayerParams.FindBattleGod();
		for (int i = 0; i < 5; i ++)
		{
			God TempGod = m_GodSpriteList[i].transform.parent.GetComponent<God>();

			if (TempGod.m_uGodID == m_OnBattleGod.uGodHouseID)
			{
				TempGod.m_OnBattle.GetComponent<Shock>().Play();
				TempGod.m_OnBattle.SetActive(true);
			}
			else
			{
				TempGod.m_OnBattle.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Land version of SetSelectGod; on JP builds the marker icon is swapped before it is shown.
	/// </summary>
	public void SetSelectLand()
	{
        m_OnBattleLand = GData.PlayerParams.FindBattleLand();
		for (int i = 0; i < 5; i ++)
		{
			Land TempLand = m_LandSpriteList[i].transform.parent.GetComponent<Land>();

			if (TempLand.m_uLandID == m_OnBattleLand.uGodHouseID)
			{
                if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
                {
                    TempLand.m_HasSelect.GetComponent<UISprite>().SetIconEx("HasSelectIcon", "atlas2jp_ui", "OOMDATA/ALLINONE");
                }
				TempLand.m_HasSelect.GetComponent<Shock>().Play();
				TempLand.m_HasSelect.SetActive(true);
			}
			else
			{
				TempLand.m_HasSelect.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Level-up applies only to an owned god; the packet names the centred god.
	/// </summary>
	void LvUpGod()
	{
		if (!GData.PlayerParams.m_GodHouseData.ContainsKey(m_GodID[2].id))
		{
			return;
		}

		NetworkTask.PostPacket(new C2M_LvupGod()
		{
			login_id = GData.m_lLoginID,
			uGodHouseID = m_GodID[2].id
		});
	}

	/// <summary>
	/// Calls through the current delegate, so it relies on SelectGod or SelectLand having assigned
	/// it.
	/// </summary>
	void OnClickBuyBtn(GameObject Obj)
	{
		m_Buy();
	}

	void OnClickBuyBtnByGold(GameObject Obj)
	{
		m_BuyByGold();
	}

	void LvUpBtn(GameObject Obj)
	{
		m_LevelUp();
	}

	/// <summary>
	/// Opens the detail view for the centred god: hides both carousels and the land panel, moves
	/// the left arrow and loads the large face image. Because m_Type is already GODDATA,
	/// SetGodComment then hides the buy and level-up buttons.
	/// </summary>
	void OnGodData(GameObject Obj)
	{
		if (!m_bChangePageing)
		{
			m_Type = WndType.GODDATA;

			m_HeroList.SetActive(false);
			m_LandList.SetActive(false);
			m_LandData.SetActive(false);
			m_GodData.SetActive(true);
			m_GodDataBtn.SetActive(false);

            m_LeftArrowBtn.transform.localPosition = new Vector3(-10f, 80f, -10f);

            m_GodBody.SetIconEx(m_GodID[2].pHeroShowSprite + "f", m_GodID[2].pOnlyForBigFace, "OOMDATA/ROLE/");

			SetGodComment();
		}
	}

	/// <summary>
	/// Instant left change with no tween, rate-limited by m_fChangeGodBodyColdDownTime seconds on
	/// DateTime.Now; with 0.5, a second call within half a second is ignored.
	/// </summary>
	void ChangeGodBodyToLeft()
	{
		if (DateTime.Now > m_ChangeGodBodyColdDownTime)
		{
			m_ChangeGodBodyColdDownTime = DateTime.Now.AddSeconds(m_fChangeGodBodyColdDownTime);
			m_GodSpriteList.ForEach((UISprite r) => {r.GetComponent<UISpriteAnimation>().isPlaying = false;});
			ChangeGodToLeftDoSomeThing();

		}
	}

	/// <summary>
	/// Snaps each god slot one place left, with slot 0 wrapping to slot 4, then rotates both lists
	/// left so the sprite now at index 4 gets the entry newly at m_GodID[4]: icon, animation
	/// prefix, ID, on-battle marker and ownership tint. Both the coroutine and the instant path use
	/// it.
	/// </summary>
	void ChangeGodToLeftDoSomeThing()
	{
		for (int i = 0; i < 5; i ++)
		{
			if (i != 0)
			{
				m_GodSpriteList[i].transform.parent.localPosition = m_GodPos[i - 1];
				m_GodSpriteList[i].transform.parent.localScale = m_GodScale[i - 1];
			}
			else
			{
				m_GodSpriteList[i].transform.parent.localPosition = m_GodPos[4];
				m_GodSpriteList[i].transform.parent.localScale = m_GodScale[4];
			}
		}

		m_GodSpriteList.Add(m_GodSpriteList[0]);
		m_GodSpriteList.RemoveAt(0);

		m_GodID.Add(m_GodID[0]);
		m_GodID.RemoveAt(0);

		m_GodSpriteList[4].SetIconEx(m_GodID[4].pHeroPicSprite + "w", m_GodID[4].pHeroPicAtlas, "OOMDATA/ROLE/");

		m_GodSpriteList[4].GetComponent<UISpriteAnimation>().namePrefix = m_GodID[4].pHeroPicSprite + "w";

		God TempGod = m_GodSpriteList[4].transform.parent.GetComponent<God>();
		TempGod.m_uGodID = m_GodID[4].id;
		TempGod.m_OnBattle.SetActive(TempGod.m_uGodID == m_OnBattleGod.uGodHouseID);

		if (GData.PlayerParams.IsLandOrGod(m_GodID[4].id))
		{
			m_GodSpriteList[4].color = Color.white;
		}
		else
		{
			m_GodSpriteList[4].color = Color.black;
		}

		SetGodComment();
	}

	/// <summary>
	/// Mirror of the left version: slot 4 wraps to slot 0, both lists rotate right, and index 0
	/// receives the entry that moved to the front.
	/// </summary>
	void ChangeGodToRightDoSomeThing()
	{
		for (int i = 0; i < 5; i ++)
		{
			if (i != 4)
			{
				m_GodSpriteList[i].transform.parent.localPosition = m_GodPos[i + 1];
				m_GodSpriteList[i].transform.parent.localScale = m_GodScale[i + 1];
			}
			else
			{
				m_GodSpriteList[i].transform.parent.localPosition = m_GodPos[0];
				m_GodSpriteList[i].transform.parent.localScale = m_GodScale[0];
			}

		}

		m_GodSpriteList.Insert(0, m_GodSpriteList[m_GodSpriteList.Count - 1]);
		m_GodSpriteList.RemoveAt(m_GodSpriteList.Count - 1);

		m_GodID.Insert(0, m_GodID[m_GodID.Count - 1]);
		m_GodID.RemoveAt(m_GodID.Count - 1);

		m_GodSpriteList[0].SetIconEx(m_GodID[0].pHeroPicSprite + "w", m_GodID[0].pHeroPicAtlas, "OOMDATA/ROLE/");

		m_GodSpriteList[0].GetComponent<UISpriteAnimation>().namePrefix = m_GodID[0].pHeroPicSprite + "w";

		God TempGod = m_GodSpriteList[0].transform.parent.GetComponent<God>();
		TempGod.m_uGodID = m_GodID[0].id;
		TempGod.m_OnBattle.SetActive(TempGod.m_uGodID == m_OnBattleGod.uGodHouseID);

		if (GData.PlayerParams.IsLandOrGod(m_GodID[0].id))
		{
			m_GodSpriteList[0].color = Color.white;
		}
		else
		{
			m_GodSpriteList[0].color = Color.black;
		}

		SetGodComment();
	}

	/// <summary>
	/// Instant right change, sharing the same cooldown timestamp as the left one.
	/// </summary>
	void ChangeGodBodyToRight()
	{
		if (DateTime.Now > m_ChangeGodBodyColdDownTime)
		{
			m_ChangeGodBodyColdDownTime = DateTime.Now.AddSeconds(m_fChangeGodBodyColdDownTime);
			m_GodSpriteList.ForEach((UISprite r) => {r.GetComponent<UISpriteAnimation>().isPlaying = false;});
			ChangeGodToRightDoSomeThing();
		}
	}

	/// <summary>
	/// Sends a select request for the centred land or god; this method does not change the markers
	/// itself, and nothing is sent in GODDATA mode.
	/// </summary>
	void SelectMapAndGod(GameObject obj)
	{
		if (!m_bChangePageing)
		{
			switch (m_Type)
			{
				case WndType.LAND :
					NetworkTask.PostPacket(new C2M_SelectLand()
					{
						login_id = GData.m_lLoginID,
						uGodHouseID = m_LandID[2].id
					});
				break;

				case WndType.GOD :
					NetworkTask.PostPacket(new C2M_SelectGod()
					{
						login_id = GData.m_lLoginID,
						uGodHouseID = m_GodID[2].id
					});
				break;

				default :
				break;
			}
		}
	}

	/// <summary>
	/// Fills the land panel for the centre entry. Owned: shows the level-up button and cost, and
	/// follows uRankUpID cRank times from the base hero. Example: cRank 2 goes base, then its
	/// rank-up, then that one's rank-up. Not owned: shows the buy buttons with point and gold
	/// prices and the base hero's level-1 data.
	/// </summary>
	void SetLandComment()
	{
		_GODHOUSE_ msgLandData = m_LandID[2];

		DB_GODHOUSE_DATA CurLandData;

		if (GData.PlayerParams.m_GodHouseData.TryGetValue(msgLandData.id, out CurLandData))
		{
			m_BuyBtn.SetActive(false);
			m_BuyBtnGold.SetActive(false);
			m_LevelUpBtn.SetActive(true);

			// The cost is uLandNeed from the next level's row, so uLv 4 reads row 5.
			m_LevelUpCost.text = _GAMEDATA_<uint, _EXPDATA_>.GetData(CurLandData.uLv + 1).uLandNeed.ToString();

			_HERODATA_ Temp;

			Temp = _GAMEDATA_<uint, _HERODATA_>.GetData(msgLandData.uInCharacterTableID);

			for (int i = 0; i < CurLandData.cRank; i ++)
			{
				Temp = _GAMEDATA_<uint, _HERODATA_>.GetData(Temp.uRankUpID);

				// A missing rank-up row ends the method here, after the buttons and cost are set
				// but before any text changes, so the other labels keep their earlier text.
				if (Temp == null)
                {
                    return;
                }
			}

			_SKILL_ LandSkill = _GAMEDATA_<uint, _SKILL_>.GetData(Temp.uCastSkill);
			m_LandSkillName.text = LandSkill.pName;
			m_LandSkillComment.text = LandSkill.pEasyComment;

			// The name gets " Lv." and the level, for example "Name Lv.3".
			m_LandName.text = Temp.pName + " Lv." + CurLandData.uLv;

			m_NoLandShow.SetActive(false);
			m_LandComment.text = Temp.pComment;
			// The castle text formats HP and DEF of the ranked hero at the current level.
			m_CastleComment.text = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(1003).pString, Temp.GetHP((int)CurLandData.uLv, 0), Temp.GetDEF((int)CurLandData.uLv, 0));

		}
		else
		{
			m_BuyBtn.SetActive(true);
			m_BuyBtnGold.SetActive(true);
			m_LevelUpBtn.SetActive(false);

			m_BuyCost.text = _GAMEDATA_<uint, _SHOP_>.GetData(msgLandData.uInCharacterTableID).uPrice.ToString();

            // The gold price is the shop price cast to int and multiplied by 90000.
            int Price = (int)(_GAMEDATA_<uint, _SHOP_>.GetData(msgLandData.uInCharacterTableID).uPrice) * 90000;

			m_BuyCostGold.text = Price.ToString();

			_HERODATA_ LandHeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(msgLandData.uInCharacterTableID);

			_SKILL_ LandSkill = _GAMEDATA_<uint, _SKILL_>.GetData(LandHeroData.uCastSkill);
			m_LandSkillName.text = LandSkill.pName;
			m_LandSkillComment.text = LandSkill.pEasyComment;

			m_LandName.text = LandHeroData.pName;

			m_NoLandShow.SetActive(true);
			m_LandComment.text = LandHeroData.pComment;
			// Unowned lands show HP and DEF at level 1.
			m_CastleComment.text = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(1003).pString, LandHeroData.GetHP(1, 0), LandHeroData.GetDEF(1, 0));
		}
	}

	/// <summary>
	/// Fills the god panel for the centre entry and sets the large face image. Owned: the centre
	/// sprite and body are white with the sprite animating, the level-up cost comes from uGodNeed
	/// of the next level, and stats come from the hero after cRank rank-ups. Not owned: both are
	/// tinted black and the buy prices are shown.
	/// </summary>
	void SetGodComment()
	{
		_GODHOUSE_ msgGodData = m_GodID[2];

		m_GodBody.SetIconEx(m_GodID[2].pHeroShowSprite + "f", m_GodID[2].pOnlyForBigFace, "OOMDATA/ROLE/");

        DB_GODHOUSE_DATA CurGodData;

		if (GData.PlayerParams.m_GodHouseData.TryGetValue(msgGodData.id, out CurGodData))
		{
			m_GodSpriteList[2].color = Color.white;
			m_GodSpriteList[2].GetComponent<UISpriteAnimation>().isPlaying = true;

			m_GodBody.color = Color.white;

			m_BuyBtn.SetActive(false);
			m_BuyBtnGold.SetActive(false);
			m_LevelUpBtn.SetActive(true);

			m_LevelUpCost.text = _GAMEDATA_<uint, _EXPDATA_>.GetData(CurGodData.uLv + 1).uGodNeed.ToString();

			// In the detail view the level-up button stays hidden even for an owned god.
			if (m_Type == WndType.GODDATA)
			{
				m_LevelUpBtn.SetActive(false);
			}

			_HERODATA_ Temp;

			Temp = _GAMEDATA_<uint, _HERODATA_>.GetData(msgGodData.uInCharacterTableID);

			for (int i = 0; i < CurGodData.cRank; i ++)
			{
				Temp = _GAMEDATA_<uint, _HERODATA_>.GetData(Temp.uRankUpID);

				if (Temp == null)
                {
                    return;
                }
			}

			// Stat and no-god widgets switch only after the rank chain resolves, so an early
			// return leaves them as they were.
			m_GodAtkDefHpData.SetActive(true);
			m_NoGodShow.SetActive(false);

			m_Atk.text = Temp.GetAtk((int)CurGodData.uLv, 0).ToString();
			m_Def.text = Temp.GetDEF((int)CurGodData.uLv, 0).ToString();
			m_Hp.text = Temp.GetHP((int)CurGodData.uLv, 0).ToString();

			_SKILL_ CastSkill = _GAMEDATA_<uint, _SKILL_>.GetData(Temp.uCastSkill);
			_SKILL_ SpecSkill = _GAMEDATA_<uint, _SKILL_>.GetData(Temp.uSpecSkill);

            // A missing skill row leaves the names and comments unchanged.
            if (Temp == null || CastSkill == null || SpecSkill == null)
            {
                return;
            }

			m_GodNameInSelectArea.text = Temp.pName;
			m_GodLvInSelectArea.text = "LV." + CurGodData.uLv;
			m_GodNameInGodData.text = Temp.pName;
			m_GodLvInGodData.text = "LV." + CurGodData.uLv;
			m_GodComment.text = Temp.pComment;
			m_GodSkillName.text = CastSkill.pName;
			m_GodSkillComment.text = CastSkill.pEasyComment;
			m_GodSpecialSkillName.text = SpecSkill.pName;
			m_GodSpecialSkillComment.text = SpecSkill.pEasyComment;
		}
		else
		{
			m_GodAtkDefHpData.SetActive(false);
			m_NoGodShow.SetActive(true);

			m_GodSpriteList[2].color = Color.black;
			m_GodBody.color = Color.black;

			m_BuyBtn.SetActive(true);
			m_BuyBtnGold.SetActive(true);
			m_LevelUpBtn.SetActive(false);

			m_BuyCost.text = _GAMEDATA_<uint, _SHOP_>.GetData(msgGodData.uInCharacterTableID).uPrice.ToString();

            int Price = (int)_GAMEDATA_<uint, _SHOP_>.GetData(msgGodData.uInCharacterTableID).uPrice * 90000;

			m_BuyCostGold.text = Price.ToString();

			// In the detail view the buy buttons are hidden, even though the prices above are
			// already filled.
			if (m_Type == WndType.GODDATA)
			{
				m_BuyBtn.SetActive(false);
				m_BuyBtnGold.SetActive(false);
			}

			_HERODATA_ GodHeroData;

			GodHeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(msgGodData.uInCharacterTableID);

			_SKILL_ CastSkill = _GAMEDATA_<uint, _SKILL_>.GetData(GodHeroData.uCastSkill);
			_SKILL_ SpecSkill = _GAMEDATA_<uint, _SKILL_>.GetData(GodHeroData.uSpecSkill);

            if (GodHeroData == null || CastSkill == null || SpecSkill == null)
            {
                return;
            }

			m_GodNameInSelectArea.text = GodHeroData.pName;
			// Unowned gods show no level in the carousel area and a string-table text in the
			// detail view.
			m_GodLvInSelectArea.text = string.Empty;
			m_GodNameInGodData.text = GodHeroData.pName;
			m_GodLvInGodData.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1006).pString;
			m_GodComment.text = GodHeroData.pComment;
			m_GodSkillName.text = CastSkill.pName;
			m_GodSkillComment.text = CastSkill.pEasyComment;
			m_GodSpecialSkillName.text = SpecSkill.pName;
			m_GodSpecialSkillComment.text = SpecSkill.pEasyComment;
		}
	}

	/// <summary>
	/// Press handler on the comment area: on release it hides the tip; on press in GODDATA or LAND
	/// mode it fills the tip with the centred entry's cast skill, taken from the base hero without
	/// rank-ups, and shows it. A press in GOD mode does nothing.
	/// </summary>
	void SetCommentData(GameObject obj, bool IsPress)
	{
		if (IsPress == false)
		{
			m_ShowComment.SetActive(false);
			return;
		}

		if (m_Type == WndType.GODDATA)
		{
			_HERODATA_ data = _GAMEDATA_<uint, _HERODATA_>.GetData(m_GodID[2].uInCharacterTableID);
			_SKILL_ Skill = _GAMEDATA_<uint, _SKILL_>.GetData(data.uCastSkill);
			SetSkillTip(Skill);
		}
		else if (m_Type == WndType.LAND)
		{
			_HERODATA_ data = _GAMEDATA_<uint, _HERODATA_>.GetData(m_LandID[2].uInCharacterTableID);
			_SKILL_ Skill = _GAMEDATA_<uint, _SKILL_>.GetData(data.uCastSkill);
			SetSkillTip(Skill);
		}
		else
		{
			return;
		}

		m_ShowComment.SetActive(true);
	}

	/// <summary>
	/// The icon sprite name is the attack type's numeric value as text, so a cAtkType of 2 selects
	/// sprite "2"; the effect line always shows "--".
	/// </summary>
	void SetSkillTip(_SKILL_ Skill)
	{
		m_SkillIcon.spriteName = ((byte)Skill.cAtkType).ToString();

		m_SkillTipName.text = Skill.pName;
		m_SkillTipPower.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1505).pString + Skill.uPower;
		m_SkillTipEff.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1506).pString + "--";
		m_SkillTipLength.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1507).pString + Skill.uAtkDist;
		m_SkillTipRange.text = _GAMEDATA_<uint , _STRINGDATA_>.GetData(1508).pString + Skill.uatkRange;
	}

	#endregion
	/// <summary>
	/// 技能效果
	/// </summary>
	/// <returns>The effect.</returns>
	/// <param name="Parent">Parent.</param>
	/// <param name="SkillPicObj">Skill pic object.</param>
	/// <param name="Pos">Position.</param>
	/// <param name="EndDo">End do.</param>
	public IEnumerator SkillEffect(GameObject Parent, SkillPicObj SkillPicObj, Vector3 Pos, BattleWnd.SkillEffectEndCallBack EndDo = null)
	{
		// With skill pictures off, the effect is skipped entirely and only the end callback runs.
		if (m_bPlaySkillPic)
		{
			if (SkillPicObj == null)
			{
				yield break;
			}

			// An optional delay runs before the prefab loads.
			if (SkillPicObj.m_fDelay > 0)
			{
				yield return new WaitForSeconds(SkillPicObj.m_fDelay);
			}
			// The prefab loads from the particle folder named after the prefab itself.
			GameObject BeHitEffGameObject = GData.dataLoadManager.LoadObject(SkillPicObj.m_pPreFabName, "OOMDATA/PARTICLE/" + SkillPicObj.m_pPreFabName + "/");
			ParticleSystem BeHitEff = BeHitEffGameObject.GetComponent<ParticleSystem>();

			BeHitEff.transform.parent = Parent.transform;
			// The object's offset values are added to the given world position.
			BeHitEff.transform.position = Pos + new Vector3(SkillPicObj.m_vPosX, SkillPicObj.m_vPosY, SkillPicObj.m_vPosZ);
			BeHitEff.gameObject.SetActive(true);
			BeHitEff.Play();

			// A non-empty sound name is played once through the BGM player's audio source.
			if (SkillPicObj.m_pSoundName != string.Empty)
			{
				GData.SoundManager.BgmPlayer.PlayerObj.audio.PlayOneShot((AudioClip)Resources.Load("OOMDATA/SOUND/" + SkillPicObj.m_pSoundName, typeof(AudioClip)) as AudioClip);
			}

			// A positive play time forces looping and keeps the effect for exactly that long;
			// otherwise the coroutine waits each frame until the system stops by itself.
			if (SkillPicObj.m_fPlayTime > 0)
			{
				BeHitEff.loop = true;

				yield return new WaitForSeconds(SkillPicObj.m_fPlayTime);
			}
			else
			{
				while (BeHitEff.isPlaying == true)
				{
					yield return new WaitForEndOfFrame();
				}
			}

			// The effect object is destroyed as soon as it finishes, so nothing stays under
			// Parent.
			UnityEngine.Object.DestroyImmediate(BeHitEff.gameObject);
		}

		// The callback runs whether or not an effect was shown, and receives Parent.
		if (EndDo != null)
		{
			EndDo(Parent);
		}
	}
}
