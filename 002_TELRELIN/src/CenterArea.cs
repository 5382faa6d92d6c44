/*
 * Shows one VIP tier's purchasable box. SetData fills the labels and the icon from the VIP and
 * shop tables. The buy button runs IsBuyVipBox, which checks the tier, the player's points and the
 * purchase limit before asking for confirmation. A confirmed choice calls BuyVipBox, which
 * rechecks the limit and sends C2M_BuyShopItem. Its callback HasBuyShine then swaps the button for
 * the bought marker. m_VIPData is set only by SetData, so SetData must run before any click or
 * press handler fires.
 */
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class CenterArea : MonoBehaviour
{
    public GameObject m_BuyBtn;
    public UILabel m_VIPNum;
    public UISprite m_HasBuyShine;
    public UISprite m_VIPBox;
    public UILabel m_Comment;
    public UILabel m_Price;
    public UILabel m_TotalNeed;
    public GameObject m_BoxCommentTouchArea;
    /// <summary>
    /// The VIP row loaded by SetData; its uVipBox is the shop id that every other method looks up.
    /// </summary>
    private _VIP_ m_VIPData;

    void Start()
    {
        UIEventListener.Get(m_BuyBtn).onClick = IsBuyVipBox;
        // onPress is bound here, so the shared comment panel stays visible only while the area is
        // held, and ShowBoxComment hides it on release.
        UIEventListener.Get(m_BoxCommentTouchArea).onPress = ShowBoxComment;
    }

    void Update()
    {

    }

    void ShowBoxComment(GameObject Object, bool bPress)
    {
        if (bPress)
        {
            MainScreenEx.m_MainScreenEx.m_AddStarWnd.m_BoxCommentObj.SetActive(true);
            // The panel belongs to AddStarWnd and is shared; its text is set before SetBgWH is
            // called.
            MainScreenEx.m_MainScreenEx.m_AddStarWnd.m_BoxComment.text = m_VIPData.pBoxComment;
            MainScreenEx.m_MainScreenEx.m_AddStarWnd.SetBgWH();
        }
        else
        {
            MainScreenEx.m_MainScreenEx.m_AddStarWnd.m_BoxCommentObj.SetActive(false);
        }
    }

    public void SetData(uint uVIPNum)
    {
        m_VIPData = _VIP_.GetData(uVIPNum);
        m_Comment.text = m_VIPData.pComment;
        m_VIPBox.SetIconEx(_ITEMOOM_.GetData(_SHOP_.GetData(m_VIPData.uVipBox).uItemID).pIconID, "itemicon", "OOMDATA/ICON/");

        m_VIPNum.text = uVIPNum.ToString();
        m_Price.text = _SHOP_.GetData(m_VIPData.uVipBox).uPrice.ToString();
        // Any record for the box in the player's shop data counts as bought, whatever its count.
        // The else branch hides the shine but leaves m_BuyBtn as it was, so a button hidden by an
        // earlier call stays hidden.
        if (GData.PlayerParams.m_ShopDatas.ContainsKey(m_VIPData.uVipBox))
        {
            m_HasBuyShine.gameObject.SetActive(true);
            m_BuyBtn.SetActive(false);
        }
        else
        {
            m_HasBuyShine.gameObject.SetActive(false);
        }

        m_TotalNeed.text = m_VIPData.uTotalPoints.ToString();
    }

    public void IsBuyVipBox(GameObject Obj)
    {
        _SHOP_ ShopData = _SHOP_.GetData(m_VIPData.uVipBox);
        // Checks run in order, and the first failure shows its tip and stops: a tier above the
        // player's nVIP, then points below the price, then the purchase limit.
        if (m_VIPData.id > GData.PlayerParams.nVIP)
        {
            new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetData(145u).pString, null, null, string.Empty, string.Empty);
            return;
        }

        if (GData.PlayerParams.GetPoints() < ShopData.uPrice)
        {
            new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetData(132u).pString, null, null, string.Empty, string.Empty);
            return;
        }

        // A uLimit of 0 skips the limit check; with a limit of 2 and a stored nNum of 2, the limit
        // tip is shown.
        if (ShopData.uLimit != 0)
        {
            DB_SHOP_DATA ShopDBData = new DB_SHOP_DATA();
            if (GData.PlayerParams.m_ShopDatas.TryGetValue(ShopData.id, out ShopDBData))
            {
                if (ShopDBData.nNum >= ShopData.uLimit)
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetData(3510u).pString, null, null, string.Empty, string.Empty);
                    return;
                }
            }
        }

        string pString = string.Format(_STRINGDATA_.GetData(136u).pString, ShopData.uPrice, ShopData.pName);
        // BuyVipBox runs only if the player picks it in this choice tip.
        new Tip(TipWnd.TipType.CHOOSE, pString, BuyVipBox, null, string.Empty, string.Empty);
    }

    public void BuyVipBox()
    {
        DB_SHOP_DATA ShopDBData = new DB_SHOP_DATA();
        // Repeats the limit test against the stored count just before sending.
        if (GData.PlayerParams.m_ShopDatas.TryGetValue(m_VIPData.uVipBox, out ShopDBData))
        {
            if (_SHOP_.GetData(m_VIPData.uVipBox).uLimit <= ShopDBData.nNum)
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetData(3510u).pString, null, null, string.Empty, string.Empty);
                return;
            }
        }

        C2M_BuyShopItem BuyShop = new C2M_BuyShopItem();
        BuyShop.uShopID = m_VIPData.uVipBox;
        BuyShop.login_id = GData.m_lLoginID;
        // HasBuyShine is passed as the callback, so the button is swapped only through this path.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(BuyShop, HasBuyShine, Loading.LoadingType.SimpleLoading, false);
    }

    void HasBuyShine()
    {
        m_BuyBtn.SetActive(false);
        m_HasBuyShine.gameObject.SetActive(true);
    }
}
