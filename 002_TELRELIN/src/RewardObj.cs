/*
 * One of three reward cards on the save-point screen; m_nPosition picks which slot, shop row and
 * title it shows. SetData reads the player's save-point data and switches the card between two
 * views: a buy view when the slot has no claims left, and a claim view otherwise. The button's
 * Shock component gets the handler name BuyItem or GetPoint. BuyItem posts C2M_BuyGetPoint, while
 * GetPoint asks m_SavePointWnd to open the claim window. SavePointWnd.InitUI assigns m_nPosition
 * and m_SavePointWnd when it creates the card.
 */
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using System.Collections.Generic;

public class RewardObj : MonoBehaviour
{
    public UILabel m_Title;
    public UILabel m_TotalPoint;
    public UILabel m_DailyPoint;
    public UILabel m_Price;
    public UILabel m_GetPoint;
    public UILabel m_GetPointNumber;
    public UILabel m_GetPointTip;
    public GameObject m_CanGetPoint;
    public GameObject m_CantGetPoint;
    public UILabel m_BtnName;
    public GameObject m_Btn;
    /// <summary>
    /// 0 maps to cGetPoint1 and shop row 14, 1 to cGetPoint2 and row 15, and any other value to
    /// cGetPoint3 and row 16; BuyItem also sends it as the slot.
    /// </summary>
    public int m_nPosition;
    public SavePointWnd m_SavePointWnd;
    /// <summary>
    /// Index 0 colours the buy label and index 1 the disabled claim label, so at least two entries
    /// are needed.
    /// </summary>
    public List<Color> m_Color = new List<Color>();

    void Awake()
    {

    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Returns early, without activating the card, when there is no save data; otherwise the card
    /// is shown at the end whichever view was set up.
    /// </summary>
    public void SetData()
    {
        DB_SAVEPOINT_DATA SavePointData = null;
        SavePointData = GData.PlayerParams.m_SavePointData;

        if (SavePointData == null)
        {
            return;
        }

        if (m_nPosition == 0)
        {
            m_Title.text = _STRINGDATA_.GetString(4508u);
            _SHOP_ ShopData = _SHOP_.GetData(14);
            // Buy view, used when this slot's claims are used up: shows the price, the total and
            // the per-day amount from the shop row, or zeros when the row is missing.
            if (SavePointData.cGetPoint1 <= 0)
            {
                m_CanGetPoint.SetActive(false);
                m_CantGetPoint.SetActive(true);

                if (ShopData == null)
                {
                    m_Price.text = "0";
                    m_TotalPoint.text = "0";
                    m_DailyPoint.text = "0";
                }
                else
                {
                    m_Price.text = ShopData.uPrice.ToString();
                    m_TotalPoint.text = ShopData.uItemID.ToString();
                    // Per-day amount is the row's uItemID divided by 30 with integer division; for
                    // example, 450 gives 15 and 40 gives 1.
                    m_DailyPoint.text = (ShopData.uItemID / 30).ToString();
                }

                m_BtnName.text = _STRINGDATA_.GetString(4501u);
                m_BtnName.color = m_Color[0];
                // Re-enabled because the claim view may have disabled the collider on an earlier
                // call.
                m_Btn.GetComponent<BoxCollider>().enabled = true;
                // In this view, the button's handler name switches to BuyItem.
                m_Btn.GetComponent<Shock>().m_functionName = "BuyItem";
            }
            else
            {
                if (ShopData == null)
                {
                    m_GetPoint.text = "0";
                }
                else
                {
                    m_GetPoint.text = (ShopData.uItemID / 30).ToString();
                }

                // The claim view shows the per-day amount and the remaining claims, formatted into
                // string 4505.
                m_GetPointNumber.text = string.Format(_STRINGDATA_.GetString(4505u), SavePointData.cGetPoint1.ToString());
                m_CanGetPoint.SetActive(true);
                m_CantGetPoint.SetActive(false);
                // A claim allowed today gives a white button with GetPoint as its handler.
                // Otherwise the label stays the same but turns m_Color[1], and the collider is
                // disabled, so the button cannot be pressed until the next server day.
                if (CheckCanGet(SavePointData.lGetPoint1Time))
                {
                    m_BtnName.text = _STRINGDATA_.GetString(4502u);
                    m_BtnName.color = Color.white;
                    m_GetPointTip.text = _STRINGDATA_.GetString(4515u);
                    m_Btn.GetComponent<BoxCollider>().enabled = true;
                    m_Btn.GetComponent<Shock>().m_functionName = "GetPoint";
                }
                else
                {
                    m_BtnName.text = _STRINGDATA_.GetString(4502u);
                    m_BtnName.color = m_Color[1];
                    m_GetPointTip.text = _STRINGDATA_.GetString(4516u);
                    m_Btn.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        else if (m_nPosition == 1)
        {
            // Slot 1 repeats the slot 0 logic with title 4509, shop row 15 and cGetPoint2.
            m_Title.text = _STRINGDATA_.GetString(4509u);
            _SHOP_ ShopData = _SHOP_.GetData(15);
            if (SavePointData.cGetPoint2 <= 0)
            {
                m_CanGetPoint.SetActive(false);
                m_CantGetPoint.SetActive(true);

                if (ShopData == null)
                {
                    m_Price.text = "0";
                    m_TotalPoint.text = "0";
                    m_DailyPoint.text = "0";
                }
                else
                {
                    m_Price.text = ShopData.uPrice.ToString();
                    m_TotalPoint.text = ShopData.uItemID.ToString();
                    m_DailyPoint.text = (ShopData.uItemID / 30).ToString();
                }

                m_BtnName.text = _STRINGDATA_.GetString(4501u);
                m_BtnName.color = m_Color[0];
                m_Btn.GetComponent<BoxCollider>().enabled = true;
                m_Btn.GetComponent<Shock>().m_functionName = "BuyItem";
            }
            else
            {
                if (ShopData == null)
                {
                    m_GetPoint.text = "0";
                }
                else
                {
                    m_GetPoint.text = (ShopData.uItemID / 30).ToString();
                }
                m_GetPointNumber.text = string.Format(_STRINGDATA_.GetString(4505u), SavePointData.cGetPoint2.ToString());
                m_CanGetPoint.SetActive(true);
                m_CantGetPoint.SetActive(false);
                if (CheckCanGet(SavePointData.lGetPoint2Time))
                {
                    m_BtnName.text = _STRINGDATA_.GetString(4502u);
                    m_BtnName.color = Color.white;
                    m_GetPointTip.text = _STRINGDATA_.GetString(4515u);
                    m_Btn.GetComponent<BoxCollider>().enabled = true;
                    m_Btn.GetComponent<Shock>().m_functionName = "GetPoint";
                }
                else
                {
                    m_BtnName.text = _STRINGDATA_.GetString(4502u);
                    m_BtnName.color = m_Color[1];
                    m_GetPointTip.text = _STRINGDATA_.GetString(4516u);
                    m_Btn.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        else
        {
            // Slot 2, and any other m_nPosition, uses title 4510, shop row 16 and cGetPoint3.
            m_Title.text = _STRINGDATA_.GetString(4510u);
            _SHOP_ ShopData = _SHOP_.GetData(16);
            if (SavePointData.cGetPoint3 <= 0)
            {
                m_CanGetPoint.SetActive(false);
                m_CantGetPoint.SetActive(true);
                if (ShopData == null)
                {
                    m_Price.text = "0";
                    m_TotalPoint.text = "0";
                    m_DailyPoint.text = "0";
                }
                else
                {
                    m_Price.text = ShopData.uPrice.ToString();
                    m_TotalPoint.text = ShopData.uItemID.ToString();
                    m_DailyPoint.text = (ShopData.uItemID / 30).ToString();
                }
                // In this slot, the total and per-day labels are rewritten from
                // SVR_DEFINE.GetPoint3, so the shop row only affects the price shown.
                m_TotalPoint.text = SVR_DEFINE.GetPoint3.ToString();
                m_DailyPoint.text = (SVR_DEFINE.GetPoint3 / 30).ToString();
                m_BtnName.text = _STRINGDATA_.GetString(4501u);
                m_BtnName.color = m_Color[0];
                m_Btn.GetComponent<BoxCollider>().enabled = true;
                m_Btn.GetComponent<Shock>().m_functionName = "BuyItem";
            }
            else
            {
                if (ShopData == null)
                {
                    m_GetPoint.text = "0";
                }
                else
                {
                    m_GetPoint.text = (ShopData.uItemID / 30).ToString();
                }
                m_GetPointNumber.text = string.Format(_STRINGDATA_.GetString(4505u), SavePointData.cGetPoint3.ToString());
                m_CanGetPoint.SetActive(true);
                m_CantGetPoint.SetActive(false);
                if (CheckCanGet(SavePointData.lGetPoint3Time))
                {
                    m_BtnName.text = _STRINGDATA_.GetString(4502u);
                    m_BtnName.color = Color.white;
                    m_GetPointTip.text = _STRINGDATA_.GetString(4515u);
                    m_Btn.GetComponent<BoxCollider>().enabled = true;
                    m_Btn.GetComponent<Shock>().m_functionName = "GetPoint";
                }
                else
                {
                    m_BtnName.text = _STRINGDATA_.GetString(4502u);
                    m_BtnName.color = m_Color[1];
                    m_GetPointTip.text = _STRINGDATA_.GetString(4516u);
                    m_Btn.GetComponent<BoxCollider>().enabled = false;
                }
            }
        }
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same day test as GetPointWnd.CheckCanGet. A time of 0, or a later server year or day of
    /// year, allows a claim; for example, stored day 59 and server day 60 give 1, so the result is
    /// true.
    /// </summary>
    bool CheckCanGet(long lTime)
    {
        if (lTime == 0)
        {
            return true;
        }

        System.DateTime PointData = new System.DateTime(lTime);
        System.DateTime ServerData = new System.DateTime(System.DateTime.Now.Ticks + GData.PlayerParams.m_SelfData.lServerTime);
        if (ServerData.Year > PointData.Year)
        {
            return true;
        }

        if (ServerData.DayOfYear - PointData.DayOfYear < 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sends the slot index as cPosition; the card itself is not updated here.
    /// </summary>
    void BuyItem()
    {
        C2M_BuyGetPoint BuyItem = new C2M_BuyGetPoint();
        BuyItem.cPosition = (byte)m_nPosition;
        BuyItem.login_id = GData.m_lLoginID;
        NetworkTask.PostPacket(BuyItem);
    }

    /// <summary>
    /// Hands over to SavePointWnd, which hides its centre area and shows the claim window.
    /// </summary>
    void GetPoint()
    {
        m_SavePointWnd.GetPointShow();
    }
}
