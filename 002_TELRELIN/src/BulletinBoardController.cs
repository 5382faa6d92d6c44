/*
 * Runs the bulletin board, which has a large panel listing notices and a small panel that slides
 * in from the left. Start fills the large list from the player's bulletin data and gives the small
 * panel a random icon from the same list. It then wires the buttons and opens the large panel if
 * today's login gift is unclaimed, otherwise the small one. Closing the large panel returns to the
 * small one and, while the gift is unclaimed, asks the server for it and opens the gift window on
 * reply. In JP, TW2 and CN the small panel is replaced by one main-screen button.
 */
using System.Collections.Generic;
using UnityEngine;
using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;

//公告栏，参照高丽人公告栏
public class BulletinBoardController : MonoBehaviour
{
    /// <summary>
    /// 公告栏Gameobj
    /// </summary>

    public GameObject m_BigBoardGameObj;
    public GameObject m_CloseBtn;
    public GameObject m_BigCloseBtn;
    public GameObject m_ButtonList;
    public GameObject m_ButtonArea;

    public GameObject m_SmallBoardGameObj;
    public GameObject m_SmallBoardBtn;
    public GameObject m_SmallBoardArrow;

    public GameObject m_ButtonOnMainScreen;

    /// <summary>
    /// True while the small panel is in its on-screen position; it gates taps on the small panel's
    /// button and decides which way the next toggle slides.
    /// </summary>
    private bool m_bIsShowSmallBoard = true;

    /// <summary>
    /// Recomputed on every read: lLastGetLoginGiftTime is taken as DateTime ticks and compared with
    /// now by local calendar day. A claim at 23:59 therefore makes this true again one minute
    /// later.
    /// </summary>
    bool m_ShowLoginGiftWnd
    {
        get
        {
            System.DateTime nowTime = System.DateTime.Now;
            int year = nowTime.Year;
            int month = nowTime.Month;
            int day = nowTime.Day;

            System.DateTime lastTime = new System.DateTime(GData.PlayerParams.lLastGetLoginGiftTime);

            if (year == lastTime.Year && month == lastTime.Month && day == lastTime.Day)//同一天已经领取不再显示
            {
                return false;
            }

            return true;
        }
    }

    void Start()
    {
        #region 添加公告栏条目，并保存图标到列表

        List<DB_BULLETINBOARD_DATA> list = GData.PlayerParams.m_BulletinBoardDbDataList;
        float fPos = 0;
        List<string> iconList = new List<string>();
        foreach (var a_DB_BULLETINBOARD_DATA in list)
        {
            if (a_DB_BULLETINBOARD_DATA.nType == 0)//登录奖励，这条数据做了特殊处理，不显示在条目里。在C#代码里特殊处理
                continue;
            GameObject obj = GData.dataLoadManager.LoadObject("BulletinBoardItem", "OOMGUI/MainScreen/");

            //设置位置
            obj.SetActive(true);
            obj.transform.parent = m_ButtonList.transform;
            obj.transform.localPosition = new Vector3(0, fPos, 0);
            //设置图标
            if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)//日文
            {
                obj.GetComponentInChildren<UISprite>().SetIconEx(a_DB_BULLETINBOARD_DATA.picName, "bulletinIcon_jp", "OOMDATA/ICON/");
            }
            else
            {
                obj.GetComponentInChildren<UISprite>().SetIconEx(a_DB_BULLETINBOARD_DATA.picName, "bulletinIcon", "OOMDATA/ICON/");
            }
            obj.GetComponentInChildren<UILabel>().text = a_DB_BULLETINBOARD_DATA.message;

            // Each row sits 355 units below the previous one: the first at 0, the second at -355,
            // the third at -710.
            fPos = fPos - 355;
            // Only rows that were actually created feed the random icon pool, so nType 0 entries
            // never supply the small panel's icon.
            iconList.Add(a_DB_BULLETINBOARD_DATA.picName);
        }

        #endregion


        #region 设置小版界面的显示
        //在小图标列表里随机获取一个
        //稍微改了下从100个图标中获取改为从服务器获取的信息图标中随机获取
        if (iconList.Count > 0)
        {
            // Skipped when no row was created, which leaves the small button's icon as set in the
            // scene.
            int randomNum = TELRELIN.Utility.GetRandomInt(0, iconList.Count - 1);
            m_SmallBoardBtn.GetComponent<UISprite>().SetIconEx(iconList[randomNum], "bulletinIcon", "OOMDATA/ICON/");
        }

        //挂载点击事件
        UIEventListener.Get(m_SmallBoardBtn).onClick = OnClickSmallBoardBtn;
        UIEventListener.Get(m_SmallBoardArrow).onClick = OnClickSmallBoardArrow;

        #endregion  
        UIEventListener.Get(m_CloseBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(m_BigCloseBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(m_ButtonOnMainScreen).onClick = OnClickButtonOnMainScreen;
        if (m_ShowLoginGiftWnd)
        {
            // The board is marked as read only on this path, where it opens large by itself.
            GData.PlayerParams.m_bIsReadBulletinBoard = true;
            SwitchToBigBoard();
        }
        else
        {
            // In most versions SwitchToSmallBoard leaves the flag true, so the unanimated toggle
            // below jumps the panel to x = -600 and sets the flag false, and the panel starts
            // hidden. In JP, TW2 and CN the flag is already false, so the toggle sets it true at x
            // = -320 while the panel itself stays inactive.
            SwitchToSmallBoard();
            ShowHideSmallBoard(false);
        }
    }

    void Update()
    {
    }

    void Close()
    {
        Destroy(gameObject);
    }

    //点击小版界面广告按钮，弹出大版界面
    void OnClickSmallBoardBtn(GameObject obj)
    {
        // Taps are ignored while the panel is slid out of view.
        if (!m_bIsShowSmallBoard)
            return;

        SwitchToBigBoard();
    }

    //点击大版右上角的关闭按钮，切换到公告栏小版
    void OnClickCloseBtn(GameObject obj)
    {
        SwitchToSmallBoard();

        // The getter is checked again here, so the request is sent on every close for as long as
        // the stored claim time is not today.
        if (m_ShowLoginGiftWnd)
        {
            C2M_GetLoginGift Protocol = new C2M_GetLoginGift();
            Protocol.login_id = GData.m_lLoginID;
            // CreateLoginGiftWnd is the response callback, so the gift window opens only after the
            // server replies.
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Protocol, CreateLoginGiftWnd, Loading.LoadingType.SimpleLoading, false);
        }
    }
    void CreateLoginGiftWnd()
    {
        LoginGiftWnd.Create(transform);
    }

    //点击小版的向右箭头，适当时机显示或隐藏小版界面
    void OnClickSmallBoardArrow(GameObject obj)
    {
        ShowHideSmallBoard();
    }

    //切换到大公告栏界面
    public void SwitchToBigBoard()
    {
        m_BigBoardGameObj.SetActive(true);
        m_SmallBoardGameObj.SetActive(false);
    }

    //切换到小公告栏界面
    public void SwitchToSmallBoard()
    {
        m_BigBoardGameObj.SetActive(false);
        m_SmallBoardGameObj.SetActive(true);
        m_bIsShowSmallBoard = true;

        // These versions hide the small panel and its arrow, show the main-screen button instead,
        // and clear the flag so small-panel taps are ignored.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP ||          //日文||//台湾2||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2 ||GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN )//链接//中国
        {
            m_ButtonOnMainScreen.SetActive(true);
            m_SmallBoardGameObj.SetActive(false);
            m_SmallBoardArrow.SetActive(false);
            m_bIsShowSmallBoard = false;
        }
    }

    //适合时机显示或隐藏小版界面
    void ShowHideSmallBoard(bool bAni = true)
    {

        // Without animation the panel jumps straight to its target and the arrow turns at once.
        if (!bAni)
        {
            if (!m_bIsShowSmallBoard)
            {
                m_SmallBoardGameObj.transform.localPosition = new Vector3(-320, 120, 0);
                m_bIsShowSmallBoard = true;

                ChangeArrowRotation();
            }
            else
            {
                m_SmallBoardGameObj.transform.localPosition = new Vector3(-600, 120, 0);
                m_bIsShowSmallBoard = false;

                ChangeArrowRotation();
            }
            return;
        }

        // Requires a TweenPositionEx on the small panel. The flag flips as soon as the tween
        // starts, so ChangeArrowRotation, called by name when the 0.3 s slide ends, sees the new
        // state.
        TweenPositionEx tp = m_SmallBoardGameObj.GetComponent<TweenPositionEx>();

        if (!m_bIsShowSmallBoard)
        {
            tp.m_from = new Vector3(-600, 120, 0); ;
            tp.m_to = new Vector3(-320, 120, 0);
            tp.duration = 0.3f;
            tp.m_functionName = "ChangeArrowRotation";
            tp.Play(true);

            m_bIsShowSmallBoard = true;
        }
        else
        {
            tp.m_from = new Vector3(-320, 120, 0);
            tp.m_to = new Vector3(-600, 120, 0);
            tp.duration = 0.3f;
            tp.m_functionName = "ChangeArrowRotation";
            tp.Play(true);
            m_bIsShowSmallBoard = false;
        }
    }

    //用于在TweenPosition到位后执行的函数，改变图标箭头的旋转角度
    void ChangeArrowRotation()
    {
        // Hidden panel: arrow at 90 degrees; shown panel: arrow at -90 degrees.
        if (!m_bIsShowSmallBoard)
        {
            m_SmallBoardArrow.transform.localEulerAngles = new Vector3(0, 0, 90);
        }
        else
        {
            m_SmallBoardArrow.transform.localEulerAngles = new Vector3(0, 0, -90);
        }
    }

    //点击在MainScreen的button后，切换到大公告栏界面
    void OnClickButtonOnMainScreen(GameObject obj)
    {
        SwitchToBigBoard();
    }
}
