/*
 * Drives the save-point screen. ObjShow(true) hides the claim window, shows the centre area and
 * creates the three RewardObj cards once through InitUI. It then refreshes the progress bar, the
 * key icons and every card. GetPointShow switches to GetPointWnd and points the return button at
 * ReturnToSavePoint; the next ObjShow(true) points it back at Return through InitUI.
 */
using UnityEngine;
using TELRELIN.GameData;
using System.Collections.Generic;

public class SavePointWnd : MonoBehaviour
{
    public UISprite m_SavingPointBar;
    public UISprite m_Goal1Key;
    public UISprite m_Goal2Key;
    public UISprite m_Goal3Key;
    public UILabel m_NowSavePoint;
    public UILabel m_Star;
    public GameObject m_CenterArea;
    public GetPointWnd m_GetPointWnd;
    public GameObject m_ReturnBtn;
    public GameObject m_RewardArea;
    /// <summary>
    /// Local position of the first card; each further card sits 235 along x, giving x values of
    /// -113, 122 and 357.
    /// </summary>
    private Vector3 FirstPos = new Vector3(-113f, 0f, -10f);
    private bool bInit = false;
    public List<RewardObj> m_RewardList = new List<RewardObj>();

    void Start()
    {

    }

    void Update()
    {

    }

    void InitUI()
    {
        // Bound before the bInit check, so every call restores Return after GetPointShow has
        // replaced it.
        UIEventListener.Get(m_ReturnBtn).onClick = Return;
        if (bInit)
        {
            return;
        }
        for (int i = 0; i < 3; ++i)
        {
            RewardObj pRewardObj = GData.dataLoadManager.LoadObject("RewardObj", "OOMGUI/AddStarWnd/").GetComponent<RewardObj>();
            pRewardObj.transform.parent = m_RewardArea.transform;
            pRewardObj.transform.localPosition = FirstPos + new Vector3(235 * i, 0f, 0f);
            pRewardObj.m_nPosition = i;
            pRewardObj.m_SavePointWnd = this;
            m_RewardList.Add(pRewardObj);
            NGUITools.SetActive(pRewardObj.gameObject, true);
            // Cards start inactive; RewardObj.SetData activates each one once save data exists.
            pRewardObj.gameObject.SetActive(false);
        }
        m_GetPointWnd.gameObject.SetActive(false);
        bInit = true;
    }

    public void UpdateUIData()
    {
        m_Star.text = GData.PlayerParams.GetPoints().ToString();
        // The bar fills over 0 to 900 points; for example, 450 gives 0.5. The float cast keeps the
        // division from being done in integers.
        m_SavingPointBar.fillAmount = (float)GData.PlayerParams.m_SavePointData.uSavePoint / 900;
        m_NowSavePoint.text = GData.PlayerParams.m_SavePointData.uSavePoint.ToString();

        // Keys open at 300, 600 and 900 points, so 650 opens bronze and silver only.
        if (GData.PlayerParams.m_SavePointData.uSavePoint >= 300)
        {
            m_Goal1Key.spriteName = "BronzeKey-Open";
        }
        else
        {
            m_Goal1Key.spriteName = "BronzeKey-Close";
        }

        if (GData.PlayerParams.m_SavePointData.uSavePoint >= 600)
        {
            m_Goal2Key.spriteName = "SilverKey-Open";
        }
        else
        {
            m_Goal2Key.spriteName = "SilverKey-Close";
        }

        if (GData.PlayerParams.m_SavePointData.uSavePoint >= 900)
        {
            m_Goal3Key.spriteName = "GoldKey-Open";
        }
        else
        {
            m_Goal3Key.spriteName = "GoldKey-Close";
        }
    }

    public void UpdateData()
    {
        foreach (RewardObj Obj in m_RewardList)
        {
            Obj.SetData();
        }
    }

    void Return(GameObject Obj)
    {
        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }

    public void GetPointShow()
    {
        m_CenterArea.SetActive(false);
        m_GetPointWnd.ObjShow(true);
        UIEventListener.Get(m_ReturnBtn).onClick = ReturnToSavePoint;
    }

    void ReturnToSavePoint(GameObject Obj)
    {
        m_GetPointWnd.ObjShow(false);
        // ObjShow(true) rebuilds the screen state and rebinds Return through InitUI.
        ObjShow(true);
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            m_GetPointWnd.ObjShow(false);
            this.gameObject.SetActive(true);
            m_CenterArea.SetActive(true);
            InitUI();
            UpdateUIData();
            UpdateData();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
