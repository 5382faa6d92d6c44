/*
 * Runs a hero-summon window: it shows currencies and draw costs, checks a one- or ten-draw press
 * against hero capacity and currency, and sends a summon request through the main screen's loading
 * helper. The draw result arrives through SetSummonResult, and Play then starts a chain of
 * animations: button tween, door frames, shine, card flip, fade, card shine, and card placement,
 * ending in the detail panels. Each step calls the next by name through
 * TweenPositionEx.m_functionName, TweenAlpha.callWhenFinished or string-named coroutines. Play
 * needs m_obj, which OnPress sets. m_bIsPlaying blocks input while the chain runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TELRELIN;
using TELRELIN.GameData;

using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class MagicDoorWnd : MonoBehaviour {
	/// <summary>
	/// Cast to byte and sent as cType in the summon request. It also picks the preview list in
	/// IniPreViewCard. Only FRIEND and STAR have their own cost checks; SWORD, AXE and BOW all fall
	/// into the gold branch of Long and Short.
	/// </summary>
	public enum SummonType : byte
	{
		SWORD,		//剑
		AXE,		//斧
		BOW,		//弓
		FRIEND,		//友情
		STAR,		//星石
	}


    public GameObject m_BtnObj5;
    public GameObject m_SummonObj;
	public GameObject m_ReturnBtn;
    public UISprite m_ForceType;
    public UISprite m_ArmyType;
    public UISprite m_RankBox;
	public UILabel m_HeroName;
	public UILabel m_HeroLv;
	public UISprite m_Face;

	public UILabel m_AtkName;
	public UILabel m_AtkComment;
	public UILabel m_SkillName;
	public UILabel m_SkillComment;
	public UILabel m_SpecialSkillName;
	public UILabel m_SpecialSkillComment;
	
	public UILabel m_ATK;
	public UILabel m_DEF;
	public UILabel m_HP;
	public UILabel m_ATKSpeed;
	public UILabel m_Speed;	
	/// <summary>
	/// SetResultData indexes entries 0 to 5, so this list needs at least six sprites.
	/// </summary>
	public List<UISprite> m_Star = new List<UISprite>();
	public TweenAlpha m_AllShine;
	
	public TweenPositionEx m_LongRed;
	public TweenPositionEx m_ShortRed;
	public TweenPositionEx m_LongBlue;
	public TweenPositionEx m_ShortBlue;
	public TweenPositionEx m_LongGold;
	public TweenPositionEx m_ShortGold;

	public TweenPositionEx m_Left;
	public TweenPositionEx m_Right;

	public GameObject m_MainReturnBtn;
	public GameObject m_RotationCard;
	public GameObject m_ShowResult;
	public GameObject m_CardBlackBack;
	public GameObject m_CardParent;	
	public GameObject m_ResultReturnBtn;
	public GameObject m_ShowResultAllShowRightBg;

	public GameObject m_PreView;
	public GameObject m_PreViewParent;
	public GameObject m_PreViewTitleIcon;
	public GameObject m_PreViewReturnBtn;
	public GameObject m_Arrow;

	public GameObject m_GoldShow;
	public GameObject m_BlueShow;
	public GameObject m_RedShow;	

	public GameObject m_ShowResultAllBtn_Right;
	public GameObject m_ShowResultAllBtn_Left;

	public UISprite m_CardAllShine;
	public UISprite m_CardShine;
	public UISprite m_DoorAni;
	public UISprite m_Door;
	public UISprite m_Medal;
	
    public UILabel m_GoldLongCost;
	public UILabel m_GoldShortCost;
	public UILabel m_FriendLongCost;
	public UILabel m_FriendShortCost;
	public UILabel m_StarLongCost;
	public UILabel m_StarShortCost;

	public UILabel m_Gold;
	public UILabel m_FriendPoint;
	public UILabel m_StarPoint;
	
	public NewGetAnimation m_NewGet;
	public NewGetHeroAni m_NewGetHero;

	/// <summary>
	/// Duration in seconds for both the card flip and the shine fade. Each coroutine divides
	/// elapsed time by this value, so it should be positive.
	/// </summary>
	public float m_fRotationTime;
	public float m_fUnShineTime;

	/// <summary>
	/// UpdateData calls Star() on every show, so the window opens on the STAR gate whatever this
	/// default is.
	/// </summary>
	public SummonType m_SummonType = SummonType.SWORD;
		
	/// <summary>
	/// Replaced by SetSummonResult. IniCard builds one card per entry, in order.
	/// </summary>
	List<_HERODATA_> m_HeroDatas = new List<_HERODATA_>();			//抽卡结果
	/// <summary>
	/// Tweens of the result cards in draw order. OnCardShine picks its flow by whether the count is
	/// 1 or 10, and CloseResultWnd destroys the cards and empties the list.
	/// </summary>
	List<TweenPositionEx> m_HeroCards = new List<TweenPositionEx>();
	List<HeroCard> m_PreviewCard = new List<HeroCard>();
	/// <summary>
	/// 1-based number of the card whose placement tween has just finished in the ten-card
	/// SetCardPos chain.
	/// </summary>
	int m_nCardNum = 1;
	/// <summary>
	/// Set by Play and MoveCard, and cleared by EndAllShow or EndPlay. While it is set, OnPress,
	/// Friend, Star, ReturnBtn and CloseResultWnd do nothing.
	/// </summary>
	bool m_bIsPlaying = false;
	/// <summary>
	/// Tween of the pressed draw button. EndAllShow plays it backward to return the button.
	/// </summary>
	TweenPositionEx m_TweenPos;
	/// <summary>
	/// Lets Init run once. Without it, every show would add another OnPress handler to each button,
	/// and one click would send several requests.
	/// </summary>
	bool m_bInit = false;
	bool m_bShow = false;
	/// <summary>
	/// The last pressed draw button. Play reads its tween, so OnPress must run before Play.
	/// </summary>
	GameObject m_obj;


	#region Card
	/// <summary>
	/// Copies gold, friend points and points from the player data into the three labels. In this
	/// class it is only called from UpdateData when the window opens.
	/// </summary>
	public void UpdateUIData()
    {
    	m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
		m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
		m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
    }

	public void ObjShow()
	{
		ObjShow(!m_bShow);
	}

	/// <summary>
	/// Showing runs Init (first time only) and then UpdateData, which puts the window back into its
	/// preview state on every open.
	/// </summary>
	public void ObjShow(bool bShow)
	{
		if(bShow)
		{
			this.gameObject.SetActive(true);
			m_bShow = true;
			Init();
			UpdateData();
		}
		else
		{
			this.gameObject.SetActive(false);
			m_bShow = false;
		}
	}


	/// <summary>
	/// All six buttons share OnPress. Only each GameObject's name, "Long" or "Short", decides the
	/// draw size.
	/// </summary>
	void SetBtn()
	{
		UIEventListener.Get(m_LongRed.gameObject).onClick += OnPress;
		UIEventListener.Get(m_ShortRed.gameObject).onClick += OnPress;
		UIEventListener.Get(m_LongBlue.gameObject).onClick += OnPress;
		UIEventListener.Get(m_ShortBlue.gameObject).onClick += OnPress;
		UIEventListener.Get(m_LongGold.gameObject).onClick += OnPress;
		UIEventListener.Get(m_ShortGold.gameObject).onClick += OnPress;
	}

	/// <summary>
	/// The gold and friend costs are literals and have to match the checks in Long and Short
	/// (20000/2000 gold, 1000/100 friend points). The star costs come from shop rows 2 and 1, the
	/// same rows those checks compare against.
	/// </summary>
	void SetCost()
	{
		m_GoldLongCost.text = 20000u.ToString();
		m_GoldShortCost.text = 2000u.ToString();
		m_FriendLongCost.text = 1000u.ToString();
		m_FriendShortCost.text = 100u.ToString();
		m_StarLongCost.text = _GAMEDATA_<uint, _SHOP_>.GetData(2).uPrice.ToString();
		m_StarShortCost.text = _GAMEDATA_<uint, _SHOP_>.GetData(1).uPrice.ToString();
	}

	void Init()
	{
		if(m_bInit)
		{
			return;
		}

		SetBtn();
		SetCost();
		// For the JP and JP_TEST version types, swaps the return-button, preview-title and
		// result-background sprites, and moves and rescales the three return buttons.
		if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST
			   ||GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
		{
			m_MainReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn","atlas1jp_ui","OOMDATA/ALLINONE");
			m_MainReturnBtn.transform.localPosition = new Vector3(435f,290f,-8f);
			m_MainReturnBtn.transform.localScale = new Vector3(0.8f,0.8f,1f);
			m_ResultReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn","atlas1jp_ui","OOMDATA/ALLINONE");
			m_ResultReturnBtn.transform.localPosition = new Vector3(435f,340f,-200f);
			m_ResultReturnBtn.transform.localScale = new Vector3(0.8f,0.8f,1f);

			m_PreViewTitleIcon.GetComponent<UISprite>().SetIconEx("CharacterShowBg","atlas4jp_ui","OOMDATA/ALLINONE");
			m_PreViewReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn","atlas1jp_ui","OOMDATA/ALLINONE");
			m_PreViewReturnBtn.transform.localPosition = new Vector3(435f,340f,-200f);
			m_PreViewReturnBtn.transform.localScale = new Vector3(90f,60f,1f);

			m_ShowResultAllShowRightBg.GetComponent<UISprite>().SetIconEx("CharacterShowDataBg","atlas4jp_ui","OOMDATA/ALLINONE");

		}
		m_bInit = true;
	}

	void UpdateData()
	{
		UpdateUIData();
		// Hides the preview container, the arrow, the door frames, the flip card and the result
		// panel, then shows the preview area and the black card backing.
		ClosePreView();
		m_Arrow.SetActive(false);
		m_DoorAni.gameObject.SetActive(false);
		m_RotationCard.SetActive(false);
		m_ShowResult.SetActive(false);
		m_PreView.SetActive(true);
		m_CardBlackBack.SetActive(true);
		
		// Resets the ten-card counter, the shine sprites and the pressed-button tween so the next
		// draw starts clean.
		m_nCardNum = 1;
		m_CardAllShine.spriteName = "0";
		m_CardShine.spriteName = string.Empty;
		m_TweenPos = null;

		m_bIsPlaying = false;

		// m_bIsPlaying was cleared just above, so the switch to the STAR gate always happens here.
		Star();
	}

	/// <summary>
	/// Dispatches by button name. m_obj is recorded even when neither name matches, or when Long or
	/// Short refuse the draw.
	/// </summary>
	void OnPress(GameObject obj)
	{
		if(m_bIsPlaying)
		{
			return;
		}
		if(obj.name == "Long")
		{
			Long();
		}
		else if(obj.name == "Short")
		{
			Short();
		}
		m_obj = obj;
	}
#endregion

#region DoorAni
	/// <summary>
	/// Plays the pressed button's tween forward. When it finishes, the tween calls DoorAni on this
	/// object by name. The result return button's collider stays off until EndPlay turns it back
	/// on.
	/// </summary>
	public void Play()
	{
		MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_UI_GACHA);
		m_PreView.SetActive(false);
		m_bIsPlaying = true;
		m_TweenPos = m_obj.GetComponent<TweenPositionEx>();
		m_TweenPos.m_functionName = "DoorAni";
		m_TweenPos.m_target = this.gameObject;
		m_TweenPos.Play(true);
		m_ResultReturnBtn.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Offered from the capacity tip in Long and Short. It looks up the capacity-pack shop row and,
	/// if the player's purchase count has reached that row's limit, shows a message and stops.
	/// Otherwise it asks for confirmation, and a yes runs BuyHeroLimit.
	/// </summary>
	public void OnYes()
	{
#region CS-9034 (Reach Hero 1000 condition)

		_SHOP_ ShopData = (_SHOP_)_GAMEDATA_<uint, _SHOP_>.GetData((uint)( DB_OFFSET.MAX_LIMITTED));

		DB_SHOP_DATA shopDB = new DB_SHOP_DATA();
		// TryGetValue overwrites shopDB. With no entry the player has no purchases of this row, so
		// the flow goes straight to the confirm tip.
		if(GData.PlayerParams.m_ShopDatas.TryGetValue(ShopData.id, out shopDB))
		{
			if((shopDB.nNum >= ShopData.uLimit))
			{
				//你已经购买该1000名额扩容包, 无需重复购买
				Tip tip = new Tip( TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(3510).pString, null, null, string.Empty, string.Empty );
				return ;
			}
		}

		new Tip( TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(219).pString, BuyHeroLimit, null, string.Empty, string.Empty);
#endregion
	}


	/// <summary>
	/// Sends a purchase request for shop id 6 behind a simple loading screen. No response callback
	/// is passed here.
	/// </summary>
	public virtual void BuyHeroLimit(){
		C2M_BuyShopItem req = new C2M_BuyShopItem();
		req.uShopID = 6;
		req.login_id = GData.m_lLoginID;

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(req, null,Loading.LoadingType.SimpleLoading);
	}

	/// <summary>
	/// Ten-draw. The capacity limit must be at least the current hero count plus 10. For example,
	/// with a limit of 100 and 91 heroes, 100 &lt; 101, so the draw is refused with a tip that
	/// offers OnYes.
	/// </summary>
	void Long()
	{
		if (GData.PlayerParams.GetHeroLimit() < GData.PlayerParams.GetAllHeroNum() + 10)
		{
			new Tip( TipWnd.TipType.TIP, _STRINGDATA_.GetString(3533) , OnYes, null, string.Empty, string.Empty);
			return;
		}

		// The show-all side buttons appear only for ten-draws; Short hides them.
		m_ShowResultAllBtn_Left.SetActive(true);
		m_ShowResultAllBtn_Right.SetActive(true);

		C2M_SummonHero req = new C2M_SummonHero();
		req.login_id = GData.m_lLoginID;
		req.cType = (byte)m_SummonType;
		req.cNum = (byte)10;
		string str;
		
		// FRIEND needs 1000 friend points and STAR needs the price of shop row 2; every other type
		// needs 20000 gold. Gold and friend draws send at once. Star draws first ask for
		// confirmation and send through StarX10.
		switch (m_SummonType)
		{
		case SummonType.FRIEND:
			if (1000 > GData.PlayerParams.m_SelfData.nFriendPoint)
			{
				str = _GAMEDATA_<uint, _STRINGDATA_>.GetData((131)).pString;
				new Tip( TipWnd.TipType.TIP, str,null, null, string.Empty, string.Empty );
			}
			else
			{
				MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(req, null, Loading.LoadingType.SimpleLoading);
			}
			break;
		case SummonType.STAR:
			if (GData.PlayerParams.GetPoints() < _GAMEDATA_<uint, _SHOP_>.GetData(2).uPrice)
			{
				str = _GAMEDATA_<uint, _STRINGDATA_>.GetData((132)).pString;
				new Tip( TipWnd.TipType.TIP, str ,null, null, string.Empty, string.Empty);
			}
			else
			{
				// The confirm text is formatted with the price and the draw count 10.
				str = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(140).pString, _GAMEDATA_<uint, _SHOP_>.GetData(2).uPrice, 10);
				new Tip( TipWnd.TipType.CHOOSE, str , StarX10,null, string.Empty, string.Empty);
			}
			break;
		default:
			if (20000 > GData.PlayerParams.m_SelfData.nGold)
			{
				str = _GAMEDATA_<uint, _STRINGDATA_>.GetData((130)).pString;
				new Tip( TipWnd.TipType.TIP, str , null ,null, string.Empty, string.Empty);
			}
			else
			{
				MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(req,null,Loading.LoadingType.SimpleLoading);
			}
			break;
		}
	}
	
	/// <summary>
	/// Builds a new request with the type fixed to STAR, because it runs later as the confirm
	/// callback.
	/// </summary>
	void StarX10()
	{
		C2M_SummonHero req = new C2M_SummonHero();
		req.login_id = GData.m_lLoginID;
		req.cType = (byte)SummonType.STAR;
		req.cNum = (byte)10;

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(req,null,Loading.LoadingType.SimpleLoading);
	}

	/// <summary>
	/// Single draw with the same checks and a capacity margin of 1. For example, a limit of 100
	/// with 100 heroes gives 100 &lt; 101, which is refused.
	/// </summary>
	void Short()
	{
		if (GData.PlayerParams.GetHeroLimit() < GData.PlayerParams.GetAllHeroNum() + 1)
		{
			new Tip( TipWnd.TipType.TIP, _STRINGDATA_.GetString(3533) , OnYes, null, string.Empty, string.Empty);
			return;
		}
		m_ShowResultAllBtn_Left.SetActive(false);
		m_ShowResultAllBtn_Right.SetActive(false);
		C2M_SummonHero req = new C2M_SummonHero();
		req.login_id = GData.m_lLoginID;
		req.cType = (byte)m_SummonType;
		req.cNum = (byte)1;
		string str;

		switch (m_SummonType)
		{
		case SummonType.FRIEND:
			if ( 100 > GData.PlayerParams.m_SelfData.nFriendPoint)
			{
				str = _GAMEDATA_<uint, _STRINGDATA_>.GetData((131)).pString;
				new Tip( TipWnd.TipType.TIP, str, null, null, string.Empty, string.Empty );
			}
			else
			{
				MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(req, null, Loading.LoadingType.SimpleLoading);
			}
			break;
		case SummonType.STAR:
			if (GData.PlayerParams.GetPoints() < _GAMEDATA_<uint, _SHOP_>.GetData(1).uPrice)
			{
				str = _GAMEDATA_<uint, _STRINGDATA_>.GetData((132)).pString;
				new Tip( TipWnd.TipType.TIP, str ,null, null, string.Empty, string.Empty);
			}
			else if((GData.PlayerParams.m_SelfData.uFlag & 128u) == 0 )//抽过?
			{	
				StarX1();
			}
			else
			{
				str = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(140).pString, _GAMEDATA_<uint, _SHOP_>.GetData(1).uPrice, 1);
				new Tip( TipWnd.TipType.CHOOSE, str , StarX1,null, string.Empty, string.Empty);
			}
			break;
		default:
			if (2000 > GData.PlayerParams.m_SelfData.nGold)
			{
				str = _GAMEDATA_<uint, _STRINGDATA_>.GetData((130)).pString;
				new Tip( TipWnd.TipType.TIP, str , null ,null, string.Empty, string.Empty);
			}
			else
			{
				MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(req,null,Loading.LoadingType.SimpleLoading);
			}
			break;
		}
	}
	
	void StarX1()
	{
		C2M_SummonHero req = new C2M_SummonHero();
		req.login_id = GData.m_lLoginID;
		req.cType = (byte)SummonType.STAR;
		req.cNum = (byte)1;
		
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(req,null,Loading.LoadingType.SimpleLoading);
	}

	/// <summary>
	/// Called by name when the button tween ends. The first frame is set before activation so the
	/// sprite does not show an old frame.
	/// </summary>
	void DoorAni()
	{
		m_DoorAni.spriteName = "DoorAni0";
		m_DoorAni.gameObject.SetActive(true);
		StartCoroutine("DoorAniPlay");
	}

	/// <summary>
	/// Steps through sprites DoorAni0 to DoorAni8 at 0.1 s each, about 0.9 s in all. AllShine
	/// starts on frame 7, so the shine overlaps the last two frames.
	/// </summary>
	IEnumerator DoorAniPlay()
	{
		for(int nSpriteName = 0; nSpriteName < 9; nSpriteName++)
		{
			m_DoorAni.spriteName = "DoorAni" + nSpriteName;
			if(nSpriteName == 7)
			{
				AllShine();
			}
			yield return new WaitForSeconds(0.1f);
		}
		DoorAniEnd();
	}

	void DoorAniEnd()
	{
		// Runs from inside DoorAniPlay once its loop is done.
		StopCoroutine("DoorAniPlay");
	}

	/// <summary>
	/// Plays the alpha tween forward. When it finishes, EndAllShine is called by name on this
	/// object.
	/// </summary>
	void AllShine()
	{
		m_AllShine.eventReceiver = this.gameObject;
		m_AllShine.callWhenFinished = "EndAllShine";
		m_AllShine.Play(true);
	}

	/// <summary>
	/// If there are heroes the player never had before and no celebration object exists, this loads
	/// one and fades the shine back with no callback; the flow then resumes only when
	/// EndAllShowNewHero is called. Otherwise it shows the result panel, fades the shine back with
	/// ShowResult as the callback, and sets the flip card to 180 degrees so its back faces the
	/// viewer.
	/// </summary>
	void EndAllShine()
	{
		if ((GData.PlayerParams.m_NeverGetHeroDatas.Count > 0) && m_NewGetHero == null)
		{
			ShowNewGetHero();
			// The callback is cleared so the reverse fade does not start ShowResult.
			// EndAllShowNewHero starts it instead.
			m_AllShine.callWhenFinished = string.Empty;
			m_AllShine.Play(false);
		}
		else
		{
			m_ShowResult.SetActive(true);
		
			m_CardAllShine.alpha = 1;
			m_AllShine.callWhenFinished = "ShowResult";
			m_AllShine.Play(false);
	
			m_RotationCard.transform.eulerAngles = new Vector3(0, 180, 0);
			m_RotationCard.SetActive(true);
		}
	}

	void ShowNewGetHero()
	{
		// Loads the celebration prefab, parents it to this window and places it at z -65.
		m_NewGetHero = (GData.dataLoadManager.LoadObject("NewGetHero", "OOMGUI/MagicDoorWnd/" )).GetComponent<NewGetHeroAni>();
		m_NewGetHero.transform.parent = this.transform;
		m_NewGetHero.transform.localPosition = new Vector3(0, 0, -65);
		m_NewGetHero.gameObject.SetActive(true);
	}

	public void EndAllShowNewHero()
	{
		// Once destroyed, the field compares equal to null in Unity, so a later draw can load a
		// new celebration.
		Destroy(m_NewGetHero.gameObject);		
		m_ShowResult.SetActive(true);
		
		m_CardAllShine.alpha = 1;
		m_RotationCard.transform.eulerAngles = new Vector3(0, 180, 0);
		m_RotationCard.SetActive(true);

		ShowResult();
	}
#endregion

#region Result
	void ShowResult()
	{
		StartCoroutine("OnCardRotation");	
	}

	/// <summary>
	/// Turns the card linearly from 180 to 360 degrees on Y. For example, with m_fRotationTime 0.5,
	/// after 0.25 s the factor is 0.5 and the angle is 270. When the factor reaches 1 the angle
	/// snaps to zero. The coroutine then plays the sound, starts NewGet, hides the black backing
	/// and calls EndCardRotation.
	/// </summary>
	IEnumerator OnCardRotation()
	{
		float fStartTime = Time.time;
		float fEffectTime = m_fRotationTime;

		while(true)
		{
			float fFactor = (Time.time - fStartTime ) / fEffectTime;
			m_RotationCard.transform.eulerAngles = new Vector3(0, 180, 0) + new Vector3(0,180 * fFactor ,0);

			if (fFactor >= 1)
				break;
			yield return new WaitForEndOfFrame();
		}
		m_RotationCard.transform.eulerAngles = Vector3.zero;
		
		MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_UI_GACHA_CARD);
		m_NewGet.Play();
		m_CardBlackBack.SetActive(false);
		EndCardRotation();
	}

	/// <summary>结束卡片转动</summary>
	void EndCardRotation()
	{
		// Stops this coroutine by name from inside itself. IniCard has no path that returns false,
		// so the fade always starts.
		StopCoroutine("OnCardRotation");
		if(IniCard())
		{
			StartCoroutine("UnCardAllShine");			
		}
	}

	/// <summary>
	/// Fades the card shine from alpha 1 to 0 over m_fRotationTime. For example, halfway through,
	/// alpha is 0.5.
	/// </summary>
	IEnumerator UnCardAllShine()
	{
		float fStartTime = Time.time;
		float fEffectTime = m_fRotationTime;

		while(true)
		{
			float fFactor = (Time.time - fStartTime ) / fEffectTime;
			m_CardAllShine.alpha = 1 - fFactor;

			if (fFactor >= 1)
				break;
			yield return new WaitForEndOfFrame();
		}
		
		EndUnCardAllShine();
	}
	
	void EndUnCardAllShine()
	{
		StopCoroutine("UnCardAllShine");
		StartCoroutine("OnCardShine");
	}

	/// <summary>
	/// Shows shine sprites "1" to "6" at 0.1 s each and then clears them. With one card, the detail
	/// panel is filled and AllShow runs when that card lands. With ten cards, the SetCardPos chain
	/// starts. Any other count ends here without playing a card tween.
	/// </summary>
	IEnumerator OnCardShine()
	{
		for(int nCardName = 1; nCardName <= 6; nCardName++)
		{
			m_CardShine.spriteName = nCardName.ToString();
			yield return new WaitForSeconds(0.1f);
		}
		m_CardShine.spriteName = string.Empty;
		if (1 == m_HeroCards.Count)
		{
			SetResultData(m_HeroCards[0].GetComponent<HeroCard>().HeroData);
			m_HeroCards[0].m_functionName = "AllShow";
		}
		else if (10 == m_HeroCards.Count)
		{
			m_HeroCards[0].m_functionName = "SetCardPos"; 
		}
		else
		{
			yield break;
		}
		m_HeroCards[0].Play(true);
	}

	/// <summary>
	/// Called by name from the single card's tween. It slides in the left and right panels, and the
	/// left panel's finish calls EndAllShow.
	/// </summary>
	public void AllShow()
	{
		m_Left.m_functionName = "EndAllShow";
		m_Left.gameObject.SetActive(true);
		m_Right.gameObject.SetActive(true);
		m_Left.Play(true);
		m_Right.Play(true);
		m_ShowResultAllBtn_Left.SetActive(false);
		m_ShowResultAllBtn_Right.SetActive(false);
	}

	/// <summary>
	/// Plays the pressed button back to its start, with EndPlay as the callback. If the button is
	/// already there, it only clears m_bIsPlaying and skips the EndPlay steps.
	/// </summary>
	void EndAllShow()
	{
		m_TweenPos.m_functionName = "EndPlay";
		if(m_TweenPos.transform.localPosition != m_TweenPos.m_from)
			m_TweenPos.Play(false);
		else
			m_bIsPlaying = false;
	}

	/// <summary>
	/// Turns the return button back on and assigns its handler with =, which replaces any earlier
	/// handler such as MoveCardOpen.
	/// </summary>
	void EndPlay()
	{
		m_bIsPlaying = false;
		m_ResultReturnBtn.GetComponent<BoxCollider>().enabled = true;
		UIEventListener.Get(m_ResultReturnBtn).onClick = CloseResultWnd;
		Debug.Log("EndPlay");
		if((GData.PlayerParams.m_SelfData.uFlag & 128u) == 0 )
		{
			Debug.Log ("EndPlay2");
			TutorialWndExCreator.CreateTutorialWndEx(19u);
		}
	}

	/// <summary>
	/// Resets the window from any result stage back to the preview. It stops every named coroutine,
	/// rewinds the side panels and destroys the result cards.
	/// </summary>
	void CloseResultWnd(GameObject obj)
	{
		if(m_bIsPlaying)
		{
			return;
		}
		m_obj = null;
		m_Arrow.SetActive(false);
		m_PreView.SetActive(true);
		m_DoorAni.gameObject.SetActive(false);
		m_AllShine.enabled = false;
		m_AllShine.alpha = 0;
		m_RotationCard.SetActive(false);
		m_CardAllShine.spriteName = "0";
		StopCoroutine("OnCardRotation");
		StopCoroutine("UnCardAllShine");
		StopCoroutine("OnCardShine");
		StopCoroutine("DoorAniPlay");
		m_ShowResult.SetActive(false);
		m_CardBlackBack.SetActive(true);
		m_NewGet.transform.localScale = Vector3.zero;
		m_NewGet.Stop();
		m_Left.transform.localPosition = m_Left.m_from;
		m_Right.transform.localPosition = m_Right.m_from;
		m_Left.m_functionName = string.Empty;
		m_TweenPos = null;
		m_ShowResult.SetActive(false);
		m_CardShine.spriteName = string.Empty;
		// Destroying the cards leaves m_HeroCards empty for the next IniCard. Without this, old
		// and new cards would mix, and the 1-or-10 count check in OnCardShine would fail.
		if (0 != m_HeroCards.Count)
		{
			foreach (TweenPositionEx r in m_HeroCards)
			{
				r.Stop();
				Destroy(r.gameObject);
			}
			m_HeroCards.Clear();
		}
		SpringPanel sp = m_CardParent.transform.GetComponent<SpringPanel>();
		if (sp != null)
			sp.enabled = false;
		m_CardParent.transform.localPosition = Vector3.zero;
		// Uses the same 928x470 clip range as IniCard, MoveCard and IniPreViewCard.
		m_CardParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 928, 470);
	}
#endregion

#region switch Star
	/// <summary>
	/// Ignored while a draw plays. It switches to the friend gate by swapping the door sprite and
	/// showing only the blue panel.
	/// </summary>
	void Friend()
	{
		if(m_bIsPlaying)
		{
			return;
		}
		m_SummonType = SummonType.FRIEND;
		m_Door.SetIconEx("DoorMid", "atlas17_ui", "OOMDATA/ALLINONE/");
		m_GoldShow.SetActive(false);
		m_BlueShow.SetActive(true);
		m_RedShow.SetActive(false);
	}

	void Star()
	{
		if(m_bIsPlaying)
		{
			return;
		}
		m_SummonType = SummonType.STAR;
		m_Door.SetIconEx("DoorBig", "atlas17_ui", "OOMDATA/ALLINONE/");
		m_GoldShow.SetActive(false);
		m_BlueShow.SetActive(false);
		m_RedShow.SetActive(true);
	}

	void ReturnBtn()
	{
		// The new-hero list is cleared before the playing check, so it is emptied even when the
		// return is refused.
		if (MainScreenEx.m_MainScreenEx.m_AdvantureItems != null)
		{
			GData.PlayerParams.m_NewGetHeroDatas.Clear();
		}

		
		if(m_bIsPlaying)
		{
			return;
		}
		MainScreenEx.m_MainScreenEx.OpenMainScreen();
	}
#endregion

#region Initialize
	/// <summary>
	/// Builds one HeroCard per result. Card i (1-based) gets star position x = -348 + 232(i-1), so
	/// card 1 is at -348, card 4 at 348 and card 10 at 1740. Every end position is -348, so the
	/// cards stack. z is -15 + i, so later cards get larger z. Card 1 starts at 0 and the others
	/// start at x 600.
	/// </summary>
	bool IniCard()
	{
		TweenPositionEx tmpTweenPos = null;
		SpringPanel tmpSP = m_CardParent.transform.GetComponent<SpringPanel>();
		if(tmpSP != null)
		{
			tmpSP.enabled = false;
		}
		m_CardParent.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
		m_CardParent.transform.localPosition = Vector3.zero;
		m_CardParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 928, 470);
		for(int i = 1; i <= m_HeroDatas.Count; i++)
		{
			_HERODATA_ tmpHeroData = m_HeroDatas[i-1];
			HeroCard tmpHeroCard = GData.dataLoadManager.LoadObject( "HeroCard", "OOMGUI/MagicDoorWnd/" ).GetComponent<HeroCard>();
			tmpHeroCard.gameObject.transform.parent = m_CardParent.transform;
			// This face sprite name is replaced by the SetIconEx call below.
			tmpHeroCard.m_Face.spriteName = "WillDelete" + (i % 4 + 1);
			tmpHeroCard.m_StarPos = new Vector3(-348 + 232 * (i-1), 0, -15 + i);
			tmpHeroCard.m_EndPos = new Vector3(-348, 0, -15 + i);
			UISpriteAnimation iUI = null;
			// Reuses or adds a sprite animation. It cycles frames named with the prefix
			// pHeroPicSprite + "w0" at 8 fps, after the first frame "w01" is set directly.
			if(tmpHeroCard.m_Face.GetComponent<UISpriteAnimation>() != null)
			{
				iUI = tmpHeroCard.m_Face.gameObject.GetComponent<UISpriteAnimation>();
			}
			else
			{
				iUI =tmpHeroCard.m_Face.gameObject.AddComponent<UISpriteAnimation>();
			}

			tmpHeroCard.m_Face.SetIconEx(tmpHeroData.pHeroPicSprite + "w01", tmpHeroData.pHeroPicAtlas,"OOMDATA/ROLE/");
			iUI.namePrefix = tmpHeroData.pHeroPicSprite + "w0";
			iUI.loop = true;
			iUI.isPlaying = true;
			iUI.framesPerSecond = 8;
			tmpHeroCard.m_Face.transform.parent.localScale = new Vector3((float)tmpHeroData.fSize, (float)tmpHeroData.fSize, 1);
			tmpHeroCard.m_HeroName.text = tmpHeroData.pName;
			int nStar = (int)tmpHeroData.cRarity;
			// Shows the first cRarity of the six stars; a rarity above 6 shows all six.
			for(int j = 0; j < 6; j++)
			{
				if(j < nStar)
				{
					tmpHeroCard.m_Star[j].gameObject.SetActive(true);
				}
				else
				{
					tmpHeroCard.m_Star[j].gameObject.SetActive(false);
				}
			}
			tmpHeroCard.HeroData = tmpHeroData;

			tmpTweenPos = tmpHeroCard.GetComponent<TweenPositionEx>();
			if(i == 1)
			{
				tmpHeroCard.transform.localPosition = Vector3.zero;
				tmpTweenPos.m_from = Vector3.zero;
			}
			else
			{
				tmpHeroCard.transform.localPosition = new Vector3(600, 0, 0);
				tmpTweenPos.m_from = new Vector3(600, 0, 0);
			}
			tmpTweenPos.m_target = this.gameObject;
			tmpTweenPos.m_to = tmpHeroCard.m_StarPos;
			// For the first four cards, the duration scales with the distance from x 600: card 1
			// takes 0.1·948/348 ≈ 0.27 s, card 2 ≈ 0.21 s, card 3 ≈ 0.14 s and card 4 ≈ 0.07 s.
			// Later cards take 0.01 s.
			if(i <= 4)
			{
				tmpTweenPos.duration = 0.1f * ((600 - tmpHeroCard.m_StarPos.x) / 348);
			}
			else
			{
				tmpTweenPos.duration = 0.01f;
			}
			// Colliders stay off until SetCardPos finishes the chain and turns them on.
			tmpHeroCard.GetComponent<BoxCollider>().enabled = false;
			m_HeroCards.Add(tmpTweenPos);
			NGUITools.SetActive(tmpHeroCard.gameObject, true);
		}
		return true;
	}

	/// <summary>
	/// Called by name when card m_nCardNum-1 reaches its star position. It rewrites that card's
	/// tween to run from the star position to the end position, for MoveCard to use later, then
	/// plays the next card. With ten cards, the call with m_nCardNum 10 follows the last card: it
	/// returns the button, turns on all colliders, resets the counter and shows the arrow.
	/// </summary>
	void SetCardPos()
	{
		m_HeroCards[m_nCardNum - 1].m_functionName = string.Empty;
		m_HeroCards[m_nCardNum - 1].m_from = m_HeroCards[m_nCardNum - 1].GetComponent<HeroCard>().m_StarPos;
		m_HeroCards[m_nCardNum - 1].m_to = m_HeroCards[m_nCardNum - 1].GetComponent<HeroCard>().m_EndPos;
		if(m_nCardNum > 9)
		{
			EndAllShow();
			foreach ( TweenPositionEx r in m_HeroCards )
			{
				r.GetComponent<BoxCollider>().enabled = true;

			}
			m_nCardNum = 1;
			m_Arrow.SetActive(true);
			return;
		}

		m_HeroCards[m_nCardNum].m_functionName = "SetCardPos";	
		m_HeroCards[m_nCardNum].Play(true);
		m_nCardNum++;
	}

	/// <summary>
	/// Receives a clicked result card. Every card tween is reset to 0.3 s and plays toward the
	/// stacked end position. The clicked card is shifted 15 units toward the viewer and gets the
	/// "MoveHight" callback; the others get "SetActive". The return button now runs MoveCardOpen,
	/// replacing CloseResultWnd.
	/// </summary>
	public void MoveCard(GameObject obj)
	{
		m_bIsPlaying = true;
		SpringPanel sp = m_CardParent.transform.GetComponent<SpringPanel>();
		if(sp != null)
		{
			sp.enabled = false;
		}	

		m_CardParent.GetComponent<UIDraggablePanelSp>().repositionClipping = true;
		m_CardParent.transform.localPosition = Vector3.zero;
		m_CardParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 928, 470);

		foreach ( TweenPositionEx r in m_HeroCards )
		{	
			r.duration = 0.3f;
			r.GetComponent<BoxCollider>().enabled = false;
			r.m_target = r.gameObject;
			if(r.gameObject.Equals(obj))
			{
				r.m_functionName = "MoveHight";
				r.m_from.z = r.m_from.z + (-15);
				r.m_to.z = r.m_to.z + (-15);
			}
			else
			{
				r.m_functionName = "SetActive";
			}
			r.Play(true);
		}
		UIEventListener.Get(m_ResultReturnBtn).onClick = MoveCardOpen;
	}

	/// <summary>
	/// Acts only once the left panel is active and fully at its target position. It plays every
	/// card backward to its star position with the "OnColider" callback and restores the side
	/// buttons. CloseResultWnd is added alongside MoveCardOpen; the delegate list was captured when
	/// this click started, so it runs from the next click.
	/// </summary>
	void MoveCardOpen(GameObject obj)
	{
		if(m_Left.transform.localPosition != m_Left.m_to || !NGUITools.GetActive(m_Left.gameObject))
		{
			return;
		}
		foreach(TweenPositionEx r in m_HeroCards)
		{
			r.gameObject.SetActive(true);
			r.m_target = r.gameObject;
			r.m_functionName = "OnColider";
			r.Play(false);
		}
		m_Left.m_functionName = string.Empty;
		m_Left.gameObject.SetActive(false);
		m_Right.gameObject.SetActive(false);
		m_ShowResultAllBtn_Left.SetActive(true);
		m_ShowResultAllBtn_Right.SetActive(true);
		UIEventListener.Get(m_ResultReturnBtn).onClick += CloseResultWnd;
	}

	void OpenPreView()
	{
		if(IniPreViewCard())
		{
			m_PreViewParent.transform.parent.gameObject.SetActive(true);
		}
	}

	void ClosePreView()
	{
		m_PreViewParent.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// DestroyImmediate removes the old preview cards at once, so the panel never holds both sets.
	/// The probability list for the current summon type is turned into cards spaced like the result
	/// cards: x = -348 + 232i, so i=0 gives -348 and i=4 gives 580. A hero id missing from the data
	/// returns false, keeping the cards built so far and leaving OpenPreView hidden.
	/// </summary>
	bool IniPreViewCard()
	{
		SpringPanel sp = m_PreViewParent.transform.GetComponent<SpringPanel>();
		if(sp != null)
		{
			sp.enabled = false;
		}
		m_PreViewParent.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
		m_PreViewParent.transform.localPosition = Vector3.zero;
		m_PreViewParent.GetComponent<UIPanel>().clipRange = new Vector4(0, 0, 928, 470);
		m_PreviewCard.ForEach(r => { DestroyImmediate(r.gameObject);	});
		m_PreviewCard.Clear();

		List<_RECRUIT_.DrawData> InfoList = new List<_RECRUIT_.DrawData>();
		switch (m_SummonType)
		{
		case SummonType.SWORD:
			InfoList = _RECRUIT_.SwordProb;
			break;
		case SummonType.AXE:
			InfoList = _RECRUIT_.AxeProb;
			break;
		case SummonType.BOW:
			InfoList = _RECRUIT_.BowProb;
			break;
		case SummonType.FRIEND:
			InfoList = _RECRUIT_.FriendProb;
			break;
		case SummonType.STAR:
			InfoList = _RECRUIT_.StarProb;
			break;
		default:
			return false;
		}

		for (int i = 0; i < InfoList.Count; i++)
		{
			_HERODATA_ tmpHeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(InfoList[i].uID);
			if (null == tmpHeroData)
			{							
				return false;
			}
			HeroCard tmpHeroCard = GData.dataLoadManager.LoadObject( "HeroCard", "OOMGUI/MagicDoorWnd/" ).GetComponent<HeroCard>();
			tmpHeroCard.gameObject.transform.parent = m_PreViewParent.transform;
			UISpriteAnimation iUI = null;
			if(tmpHeroCard.m_Face.GetComponent<UISpriteAnimation>() != null)
			{
				iUI = tmpHeroCard.m_Face.gameObject.GetComponent<UISpriteAnimation>();
			}
			else
			{
				iUI = tmpHeroCard.m_Face.gameObject.AddComponent<UISpriteAnimation>();
			}
			
			tmpHeroCard.m_Face.SetIconEx(tmpHeroData.pHeroPicSprite + "w01", tmpHeroData.pHeroPicAtlas,"OOMDATA/ROLE/");
			iUI.namePrefix = tmpHeroData.pHeroPicSprite + "w0";
			iUI.loop = true;
			iUI.isPlaying = true;
			iUI.framesPerSecond = 8;
			tmpHeroCard.m_Face.transform.parent.localScale = new Vector3((float)tmpHeroData.fSize, (float)tmpHeroData.fSize, 1);
			tmpHeroCard.m_HeroName.text = tmpHeroData.pName;

			int nStar = (int)tmpHeroData.cRarity;
			for(int j = 0; j < 6; j++)
			{
				if(j < nStar)
				{
					tmpHeroCard.m_Star[j].gameObject.SetActive(true);
				}
				else
				{
					tmpHeroCard.m_Star[j].gameObject.SetActive(false);
				}
			}
			
			tmpHeroCard.transform.localPosition = new Vector3(-348 + 232 * i, 0, -15);
			NGUITools.SetActive(tmpHeroCard.gameObject, true);
			// Turns off the card's HeroCard behaviour so preview cards stay static.
			tmpHeroCard.GetComponent<HeroCard>().enabled = false;
			m_PreviewCard.Add(tmpHeroCard);
		}

		return true;
	}

	/// <summary>
	/// Keeps the caller's list itself, not a copy. IniCard reads it once the card flip ends.
	/// </summary>
	public bool SetSummonResult(List<_HERODATA_> HeroDatas)
	{
		m_HeroDatas.Clear();
		m_HeroDatas = HeroDatas;
		return true;
	}

	/// <summary>
	/// Fills the detail panel. It returns false for a null hero or a missing attack skill, which
	/// leaves earlier labels in place. A missing cast or special skill shows fallback strings 1501
	/// or 1502 with an empty comment.
	/// </summary>
	public bool SetResultData(_HERODATA_ HeroData)
	{
		if (null == HeroData)
		{
			return false;
		}

		_SKILL_ tmpAtkSkill = _GAMEDATA_<uint, _SKILL_>.GetData(HeroData.uAtkSkill);
		_SKILL_ tmpSkill = _GAMEDATA_<uint, _SKILL_>.GetData(HeroData.uCastSkill);
		_SKILL_ tmpSpecialSkill = _GAMEDATA_<uint, _SKILL_>.GetData(HeroData.uSpecSkill);

		if (null == tmpAtkSkill)
		{							
			return false;
		}

		m_AtkName.text = tmpAtkSkill.pName;
		m_AtkComment.text = tmpAtkSkill.pEasyComment;

		if (null == tmpSkill)
		{
			m_SkillName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1501).pString;
			m_SkillComment.text = string.Empty;
		}
		else
		{
			m_SkillName.text = tmpSkill.pName;
			m_SkillComment.text = tmpSkill.pEasyComment;
		}

		if (null == tmpSpecialSkill)
		{
			m_SpecialSkillName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1502).pString;
			m_SpecialSkillComment.text = string.Empty;
		}
		else
		{
			m_SpecialSkillName.text = tmpSpecialSkill.pName;
			m_SpecialSkillComment.text = tmpSpecialSkill.pEasyComment;
		}

		// Sprite names are built from fields; for example, cRank 3 gives "3RankBox".
		m_RankBox.spriteName = HeroData.cRank + "RankBox";
		m_ArmyType.spriteName = "ArmyType" + HeroData.cArmyType;
		m_ForceType.spriteName = "Force" + HeroData.cCamp;

		int nStar = (int)HeroData.cRarity;
		for(int i = 0; i < 6; i++)
		{
			if(i < nStar)
			{
				m_Star[i].gameObject.SetActive(true);
			}
			else
			{
				m_Star[i].gameObject.SetActive(false);
			}
		}
		m_HeroName.text = HeroData.pName;
		m_Face.SetIconEx(HeroData.pHeroShowSprite + "s", HeroData.pHeroShowAtlas,"OOMDATA/ROLE/");

		m_HeroLv.text = "LV.1";
		// Stats are shown at level 1 with a second argument of 0. Attack speed is multiplied by
		// 100, so 1.25 shows as "125".
		m_ATK.text = HeroData.GetAtk(1, 0).ToString();
		m_DEF.text = HeroData.GetDEF(1, 0).ToString();
		m_HP.text = HeroData.GetHP(1, 0).ToString();
		m_ATKSpeed.text = (HeroData.fAtkSpeed * 100).ToString();
		m_Speed.text = HeroData.uMoveSpeed.ToString();
		return true;
	}
#endregion
}
