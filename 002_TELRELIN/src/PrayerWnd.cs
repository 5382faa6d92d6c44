/*
 * Drives a daily prayer sign-in window. Opening it resets the offering tweens, shows the sign-in
 * count, and enables the start button only when a new calendar day has begun. The start button
 * sends the sign-in request. Public StartEffect plays a particle effect and, when an item was won,
 * a white-frame fade in and out that ends by showing the item. The white frame's box collider acts
 * as a busy flag from StartEffect until EffectEnd clears it. Clicking the offerings plate runs a
 * chained up-and-down animation through each visible offering, and each step names the next by
 * method name.
 */
using UnityEngine;
using System.Collections;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class PrayerWnd : MonoBehaviour
{
    public GameObject m_StartBtn;
    public UISprite m_God;

    public GameObject m_ResultWnd;
    public TweenAlpha m_WhiteFrame;
    public GameObject m_CloseResultBtn;

    public UILabel m_NowDay;
    public UILabel m_NeedDay;

    public UISprite m_Icon;
    public UILabel m_ItemName;
    public UISprite m_RankBox;
    public UISprite m_BtnWord;

    public TweenPositionEx m_Apple;
    public TweenPositionEx m_Fruit;
    public TweenPositionEx m_Meat;
    public TweenPositionEx m_Vegetable;

    /// <summary>
    /// Item shown by ShowResult. StartEffect stores it before its busy check, so even a call that
    /// is ignored replaces it.
    /// </summary>
    uint uItemID;

    public GameObject m_OfferingsPlate;
	// Use this for initialization
	void Start ()
    {
        // Unity runs Start once per component, so reopening the window does not register these
        // handlers again.
        UIEventListener.Get(m_StartBtn).onClick += StartPrayer;
        UIEventListener.Get(m_CloseResultBtn).onClick += CloseResult;
        UIEventListener.Get(m_OfferingsPlate).onClick += ClickOfferings;
    }

    private	void Update ()
    {	
	}

    /// <summary>
    /// Visibility used by the parameterless toggle; ObjShow(bool) keeps it in step with the
    /// GameObject's active state.
    /// </summary>
    private bool m_bShow;
    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = true;

            // Init runs first so the offering tweens are back at their start positions before
            // UpdateData decides which offerings are visible.
            Init();
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    void UpdateData()
    {
        _DAILYGIFT_ DailyGift = null;
        // Looks up the gift definition for the player's current gift id. With no match, both day
        // labels are blanked and the button keeps its previous state.
        DailyGift = _GAMEDATA_<uint, _DAILYGIFT_>.GetData(GData.PlayerParams.m_SelfData.uDailyGiftID);
        if(DailyGift == null)
        {
            m_NeedDay.text = string.Empty;
            m_NowDay.text = string.Empty;
        }
        else 
        {            
            // The collider is disabled rather than the button hidden, so the finished artwork
            // stays visible but cannot be clicked.
            if(CheckCanSignIn())
            {
                m_BtnWord.spriteName = "StartPrayer";
                m_StartBtn.GetComponent<BoxCollider>().enabled = true;
            }

            else 
            {
                m_BtnWord.spriteName = "FinishPrayer";
                m_StartBtn.GetComponent<BoxCollider>().enabled = false;
            }
            m_NeedDay.text = DailyGift.uNeedDay.ToString();
            // Shows progress as current/needed, for example 3/7 after three sign-ins toward a
            // seven-day gift.
            m_NowDay.text = GData.PlayerParams.m_SelfData.uDailyGiftDay.ToString() + "/" + DailyGift.uNeedDay.ToString();
        }



        // Each offering appears once the sign-in count passes its threshold: 1 shows the apple, 2
        // adds the fruit, 3 adds the meat, and 4 or more shows all four; 0 hides them all.
        if (0 < GData.PlayerParams.m_SelfData.uDailyGiftDay)
        {
            m_Apple.gameObject.SetActive(true);
        }
        else
        {
            m_Apple.gameObject.SetActive(false);
        }
        if (1 < GData.PlayerParams.m_SelfData.uDailyGiftDay)
        {
            m_Fruit.gameObject.SetActive(true);
        }
        else
        {
            m_Fruit.gameObject.SetActive(false);
        }
        if (2 < GData.PlayerParams.m_SelfData.uDailyGiftDay)
        {
            m_Meat.gameObject.SetActive(true);
        }
        else
        {
            m_Meat.gameObject.SetActive(false);
        }
        if (3 < GData.PlayerParams.m_SelfData.uDailyGiftDay)
        {
            m_Vegetable.gameObject.SetActive(true);
        }
        else
        {
            m_Vegetable.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Hides a result panel left from an earlier opening, makes the plate clickable again, and
    /// snaps each offering tween back to its start and stops it, so a chain cut off by closing the
    /// window does not resume midway.
    /// </summary>
    void Init()
    {
        m_ResultWnd.SetActive(false);
        m_OfferingsPlate.GetComponent<BoxCollider>().enabled = true;

        m_Apple.transform.localPosition = m_Apple.m_from;
        m_Fruit.transform.localPosition = m_Fruit.m_from;
        m_Meat.transform.localPosition = m_Meat.m_from;
        m_Vegetable.transform.localPosition = m_Vegetable.m_from;

        m_Apple.Stop();
        m_Fruit.Stop();
        m_Meat.Stop();
        m_Vegetable.Stop();
    }
    void StartPrayer(GameObject obj)
    {
        if (!CheckCanSignIn())
        {
            // When a sign-in was already made today, only a tip is shown and nothing is sent.
            Tip t = new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(516), null, null, string.Empty, string.Empty);
            return;
        }

        C2M_SignInDailyGift PrayerData = new C2M_SignInDailyGift();
        PrayerData.login_id = GData.m_lLoginID;
        // The request goes out through the main screen's loading overlay.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(PrayerData, null, Loading.LoadingType.SimpleLoading, false);
    }
    /// <summary>
    /// Ignored while the white frame collider is enabled, meaning an earlier effect is still
    /// running. Otherwise it hides any open result and sets that flag before the coroutine starts.
    /// </summary>
    public void StartEffect(bool bGetItem, uint t_uItemID)
    {
        uItemID = t_uItemID;
        if (m_WhiteFrame.GetComponent<BoxCollider>().enabled)
        {
            return;
        }
        if (m_ResultWnd.activeInHierarchy)
        {
            m_ResultWnd.SetActive(false);
        }
        m_WhiteFrame.GetComponent<BoxCollider>().enabled = true;
        StartCoroutine(PlaySkill(bGetItem, new SkillPicObj(
                                                            "par0014",
                                                            0,
                                                            0,
                                                            string.Empty,
                                                            0,
                                                            1.2f,
                                                            string.Empty
                                                            )));
    }

    /// <summary>
    /// Loads the named particle prefab from its own folder under the particle path, parents it to
    /// this window at the world origin, and plays it with a sound. It then waits the object's play
    /// time before starting the white-frame fade when an item was won, or finishing directly.
    /// </summary>
    IEnumerator PlaySkill(bool bGetItem, SkillPicObj SkillPicObj)
    {
        if (null == SkillPicObj)
        {
            yield break;
        }
        m_WhiteFrame.GetComponent<BoxCollider>().enabled = true;
        GameObject EffObj = null;
        EffObj = GData.dataLoadManager.LoadObject(SkillPicObj.m_pPreFabName, "OOMDATA/PARTICLE/" + SkillPicObj.m_pPreFabName + @"/");
        ParticleSystem BeHitEff = EffObj.GetComponent<ParticleSystem>();
        BeHitEff.transform.parent = gameObject.transform;
        BeHitEff.transform.position = new Vector3(0.0f, 0.0f, 0.0f);

        BeHitEff.gameObject.SetActive(true);
        BeHitEff.Play();
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SELECT_2);
        yield return new WaitForSeconds(SkillPicObj.m_fPlayTime);
        if (bGetItem)
        {
            WhiteFrameEffect();
        }
        else
        {
            EffectEnd();
        }
    }
    /// <summary>
    /// Second fade step: plays the frame backward and names ShowResult as the finish callback.
    /// </summary>
    void UnShine()
    {
        m_WhiteFrame.callWhenFinished = "ShowResult";
        m_WhiteFrame.Play(false);
    }
    /// <summary>
    /// First fade step: plays the white frame forward with UnShine as its callback, so the frame
    /// flashes in and out before the result appears.
    /// </summary>
    void WhiteFrameEffect()
    {
        m_WhiteFrame.callWhenFinished = "UnShine";
        m_WhiteFrame.Play(true);   
    }
    void ShowResult()
    {
        _ITEMOOM_ ItemData = null;
        ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(uItemID);
        // If the item id has no entry, the name, frame and icon keep what an earlier result set,
        // but the panel is still shown.
        if (ItemData != null)
        {
            m_ItemName.text = ItemData.pName;
            m_RankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)ItemData.cRank;
            m_Icon.SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
        }
        m_ResultWnd.SetActive(true);
        // Leaves the frame transparent with its tween disabled until the next fade.
        m_WhiteFrame.alpha = 0;
        m_WhiteFrame.enabled = false;
        EffectEnd();
    }

    /// <summary>
    /// Shared end of both effect paths: refreshes the counts and button state for the new sign-in,
    /// then clears the busy flag so StartEffect accepts another call.
    /// </summary>
    void EffectEnd()
    {
        UpdateData();
        m_WhiteFrame.GetComponent<BoxCollider>().enabled = false;
    }
    void CloseResult(GameObject obj)
    {
        m_ResultWnd.SetActive(false);
    }

    /// <summary>
    /// A stored time of zero means no gift was ever taken. Both times are tick counts, and server
    /// time is local now plus the stored offset. A later year allows sign-in; within the same year,
    /// a day-of-year difference below one refuses it. Example: last gift on day 120 and server on
    /// day 120 gives 0, so false; day 121 gives 1, so true.
    /// </summary>
    public static bool CheckCanSignIn()
    {
        if (0 == GData.PlayerParams.m_SelfData.lDailyGiftTime)
        {
            return true;
        }

        System.DateTime LastGift = new System.DateTime(GData.PlayerParams.m_SelfData.lDailyGiftTime);
        System.DateTime ServerTime = new System.DateTime(System.DateTime.Now.Ticks + GData.PlayerParams.m_SelfData.lServerTime);

        if (ServerTime.Year > LastGift.Year)
        {
            return true;
        }
        if (ServerTime.DayOfYear - LastGift.DayOfYear < 1)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts the chain only when at least the apple is shown, and disables the plate's collider so
    /// further clicks are ignored until the chain ends.
    /// </summary>
    void ClickOfferings(GameObject Obj)
    {
        if (!m_Apple.gameObject.activeInHierarchy)
        {
            return;
        }
        // Each step stores the next step's method name in the tween before playing it: true plays
        // forward (up), false plays backward (down).
        m_Apple.m_functionName = "AppleEffect";
        m_Apple.Play(true);
        m_OfferingsPlate.GetComponent<BoxCollider>().enabled = false;
    }
    void AppleEffect()
    {
        m_Apple.m_functionName = "FruitEffect";
        m_Apple.Play(false);
    }
    void FruitEffect()
    {
        // When the next offering is hidden, the chain stops here and the plate becomes clickable
        // again; the meat and vegetable steps do the same.
        if (!m_Fruit.gameObject.activeInHierarchy)
        {
            m_OfferingsPlate.GetComponent<BoxCollider>().enabled = true;
            return;
        }
        m_Fruit.m_functionName = "FruitEffectDown";
        m_Fruit.Play(true);
    }
    void FruitEffectDown()
    {
        m_Fruit.m_functionName = "MeatEffect";
        m_Fruit.Play(false);
    }
    void MeatEffect()
    {
        if (!m_Meat.gameObject.activeInHierarchy)
        {
            m_OfferingsPlate.GetComponent<BoxCollider>().enabled = true;
            return;
        }
        m_Meat.m_functionName = "MeatEffectDown";
        m_Meat.Play(true);
    }
    void MeatEffectDown()
    {
        m_Meat.m_functionName = "VegetableEffect";
        m_Meat.Play(false);
    }
    void VegetableEffect()
    {
        if (!m_Vegetable.gameObject.activeInHierarchy)
        {
            m_OfferingsPlate.GetComponent<BoxCollider>().enabled = true;
            return;
        }
        m_Vegetable.m_functionName = "VegetableEffectDown";
        m_Vegetable.Play(true);
    }
    void VegetableEffectDown()
    {
        // Last step: re-enables the plate and clears the callback name so nothing follows the
        // final lowering.
        m_OfferingsPlate.GetComponent<BoxCollider>().enabled = true;
        m_Vegetable.m_functionName = string.Empty;
        m_Vegetable.Play(false);
    }
}
