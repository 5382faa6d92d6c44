/*
 * Plays a three-box reveal after a market trade. OpenWnd resets the boxes and picks a title sprite
 * and message from the item type. Each box click hides the other two, and BoxAnimation steps the
 * chosen box through its frames before showing the hero, the message and the amount. Boxes 2 and 3
 * play a position tween from a start point that OpenWnd restores, while box 1 opens in place.
 * Closing re-enables the resource area of the main screen's door window and destroys this object.
 */
using UnityEngine;
using System.Collections;

public class SellHeroResultWnd : MonoBehaviour 
{
    public UISprite m_Box1;
    public UISprite m_Box2;
    public TweenPositionEx m_Box2Pos;
    public UISprite m_Box3;
	public TweenPositionEx m_Box3Pos;
    public UILabel m_Talk;
    public GameObject m_TalkBox;
    public GameObject m_Hero;
    public GameObject m_Tip;
    public UILabel m_TipText;
    public UISprite m_TipTitle;
    public GameObject m_Title;
    public UISprite m_GoldIcon;
	public GameObject m_OKBtn;

    /// <summary>
    /// Message chosen by OpenWnd and held back until BoxAnimation finishes.
    /// </summary>
    private string pBoxTalk;

	void Start () 
    {
		UIEventListener.Get(m_OKBtn).onClick = CloseWnd;
        UIEventListener.Get(m_Box1.gameObject).onClick = OnClickBox1;
        UIEventListener.Get(m_Box2.gameObject).onClick = OnClickBox2;
        UIEventListener.Get(m_Box3.gameObject).onClick = OnClickBox3;
        // Fixed face sprite for the hero object that OpenWnd hides and BoxAnimation shows.
        m_Hero.GetComponent<UISprite>().SetIconEx("4f", "godface02", "OOMDATA/ROLE/");
    }
	
	void Update () 
    {
	
	}

    public void OpenWnd(int nMoney, byte cType, bool bMoneyOrPoint)
    {
        // An unknown type returns before anything is reset or the window is activated.
        if (cType == (byte)GData.Demon_Blacksmarket_Item_Type.CHEAP)
        {
            m_TipTitle.spriteName = "BoxGood";
            pBoxTalk = TELRELIN.GameData._STRINGDATA_.GetString((uint)512);
        }
        else if (cType == (byte)GData.Demon_Blacksmarket_Item_Type.EXPENSIVE)
        {
            m_TipTitle.spriteName = "BoxBad";
            pBoxTalk = TELRELIN.GameData._STRINGDATA_.GetString((uint)514);
        }
        else if (cType == (byte)GData.Demon_Blacksmarket_Item_Type.NORMAL)
        {
            m_TipTitle.spriteName = "BoxNormal";
            pBoxTalk = TELRELIN.GameData._STRINGDATA_.GetString((uint)513);
        }
        else
            return;

        m_TipText.text = nMoney.ToString();
        m_Tip.SetActive(false);
        m_Title.SetActive(true);
        m_Hero.SetActive(false);
        m_Talk.text = TELRELIN.GameData._STRINGDATA_.GetString((uint)520);

        // Tweens move boxes 2 and 3, so their positions are set back to the tween start on every
        // open.
        m_Box2.transform.localPosition = m_Box2Pos.m_from;
        m_Box3.transform.localPosition = m_Box3Pos.m_from;
        m_Box1.spriteName = "BoxAni1";
        m_Box2.spriteName = "BoxAni1";
        m_Box3.spriteName = "BoxAni1";

        m_Box1.gameObject.SetActive(true);
        m_Box2.gameObject.SetActive(true);
        m_Box3.gameObject.SetActive(true);
        
		gameObject.SetActive(true);

        if (bMoneyOrPoint)
        {
            m_GoldIcon.spriteName = "Gold";
            m_GoldIcon.transform.localScale = new Vector3(74, 73, 1);
        }
        else
        {
            m_GoldIcon.spriteName = "STAR";
            m_GoldIcon.transform.localScale = new Vector3(74, 73, 1);
        }
    }

    private void OnClickBox1(GameObject Obj)
    {
        m_Box2.gameObject.SetActive(false);
        m_Box3.gameObject.SetActive(false);
        m_Title.SetActive(false);
        StartCoroutine(BoxAnimation(1));
    }

    private void OnClickBox2(GameObject Obj)
    {
        m_Box1.gameObject.SetActive(false);
        m_Box3.gameObject.SetActive(false);
        m_Title.SetActive(false);
        // Box 2 moves before it opens; its frame animation is started by OpenBox2, not here.
        m_Box2Pos.Play(true);
    }

    private void OnClickBox3(GameObject Obj)
    {
        m_Box1.gameObject.SetActive(false);
        m_Box2.gameObject.SetActive(false);
        m_Title.SetActive(false);
        m_Box3Pos.Play(true);
    }

    private void OpenBox2()
    {
        StartCoroutine(BoxAnimation(2));
    }

    private void OpenBox3()
    {
        StartCoroutine(BoxAnimation(3));
    }

	
	    /// <summary>
	    /// Shows frames BoxAni1 to BoxAni4 at 0.1 s each, about 0.4 s in all, then reveals the
	    /// hero, the type message and the amount tip. Any cWhich other than 1 or 2 animates box 3.
	    /// </summary>
	    private IEnumerator  BoxAnimation(byte cWhich)
    {
        m_TalkBox.SetActive(false);
        MainScreenEx.m_MainScreenEx.PlaySound(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.SOUND.SOUND_1064_TREASURE);
        if (cWhich == 1)
        {
            int nBoxName = 1;
            while (nBoxName < 5)
            {
                m_Box1.spriteName = "BoxAni" + nBoxName;
                ++nBoxName;
                yield return new WaitForSeconds(0.1f);
            }
        }
        else if (cWhich == 2)
        {
            int nBoxName = 1;
            while (nBoxName < 5)
            {
                m_Box2.spriteName = "BoxAni" + nBoxName;
                ++nBoxName;
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            int nBoxName = 1;
            while (nBoxName < 5)
            {
                m_Box3.spriteName = "BoxAni" + nBoxName;
                ++nBoxName;
                yield return new WaitForSeconds(0.1f);
            }
        }
        m_Hero.SetActive(true);
        m_Talk.text = pBoxTalk;
        m_TalkBox.SetActive(true);
        m_Tip.SetActive(true);
    }

    /// <summary>
    /// Destroying rather than hiding the object means OpenWnd cannot be called on this instance
    /// again.
    /// </summary>
    private void CloseWnd(GameObject Obj)
    {
        MainScreenEx.m_MainScreenEx.m_GodDoorWnd.m_ResourceArea.SetActive(true);
        Destroy(gameObject);
    }
}
