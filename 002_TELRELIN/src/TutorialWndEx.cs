/*
 * Runs a scripted tutorial overlay. Init stores an ID before Start runs, Start loads the matching
 * rows with _TUTORIALDATA_.Range, and UpdateData shows each row in turn, choosing by its cType
 * between a guided click, a dialogue tip and a SmallTip call. A row can name a step method in
 * pParams[1], which SendMessage calls by name. Most steps fetch a target from a window held by
 * MainScreenEx.m_MainScreenEx and pass it to SetClick, which fits the click box, highlight and
 * four mask bars around it and binds the click box to Next. Next advances through the rows, passes
 * the captured click on to the real target, and destroys the overlay after the last row.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class TutorialWndEx : MonoBehaviour
{
    /// <summary>
    /// Tutorial ID written by Init and read once in Start to pick the rows. Init has to be called
    /// before Start runs, or the default 0 is used.
    /// </summary>
    private uint          m_uID         = 0;
    /// <summary>
    /// Position of the row now on screen within m_TutorialList. Step methods read pParams of the
    /// row at this position.
    /// </summary>
    private int           m_nIndex      = 0;
    /// <summary>
    /// Rows returned by _TUTORIALDATA_.Range for m_uID, walked in list order by Next.
    /// </summary>
    private List<_TUTORIALDATA_>  m_TutorialList;
    public  GameObject    m_ArrowTarget = null;
    public  GameObject    m_MaskBox     = null;
    /// <summary>
    /// Invisible box laid over the highlighted target. SetClick resizes its BoxCollider to match
    /// the target and binds its click to Next.
    /// </summary>
    public  GameObject    m_ClickBox    = null;
    public List<EventBtn> m_EventBtnList = new List<EventBtn>();
    public  bool          bDelSmallTip;
    /// <summary>
    /// Shown or hidden as a group by AssignClick according to pParams[2].
    /// </summary>
    private List<SmallTip> m_SmallTip = new List<SmallTip>();

    public GameObject m_MainTip = null;
    public GameObject m_TipForArrow = null;
    /// <summary>
    /// The four mask bars frame a rectangular opening. SetClick and SetMaskBg place each bar at one
    /// edge of the target area.
    /// </summary>
    public GameObject m_MaskBgLeft = null;
    public GameObject m_MaskBgRight = null;
    public GameObject m_MaskBgTop = null;
    public GameObject m_MaskBgBot = null;
    public GameObject m_HighLight = null;

    //监听Click事件
    private GameObject m_TempGameObjForAssignClick = null;
    void Start()
    {   
        //根据ID获取对应的触发数据
        m_TutorialList = _TUTORIALDATA_.Range(m_uID);
        // An ID with no rows destroys the overlay at once, before any row is shown. The return
        // then keeps the code from indexing an empty list.
        if (m_TutorialList.Count < 1)
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        m_nIndex = 0;
        UpdateData(m_TutorialList[m_nIndex]);
    }

    void Update()
    {
    }

    public void Init(uint uID)
    {
        m_uID = uID;
    }

    /// <summary>
    /// Hides every element a previous row may have shown, so the new row starts from a bare
    /// overlay. A cType matching none of the three branches leaves everything hidden and binds no
    /// handler.
    /// </summary>
    void UpdateData(_TUTORIALDATA_ t_TutorialData)
    {
        m_ClickBox.SetActive(false);
        m_MainTip.SetActive(false);
        m_ArrowTarget.SetActive(false);
        m_TipForArrow.SetActive(false);
        m_HighLight.SetActive(false);
        // Clearing this here stops a click target from an earlier row being forwarded again by the
        // next call to Next.
        m_TempGameObjForAssignClick = null;

        if (t_TutorialData.cType == _TUTORIALDATA_.Type.kGuid)     //断言点击
        {
            AssignClick(t_TutorialData);
        }
        else if (t_TutorialData.cType == _TUTORIALDATA_.Type.kTalk)
        {
            MainTip(t_TutorialData);
        }        
        else if (t_TutorialData.cType == _TUTORIALDATA_.Type.kBlack)
        {
            SmallTip(t_TutorialData);
        }

    }

    /// <summary>
    /// Handles a guided-click row. pParams[0] holds the arrow layout, pParams[1] names the step
    /// method to run, and pParams[2] decides whether the tips stay visible.
    /// </summary>
    void AssignClick(_TUTORIALDATA_ tutorialGameData)
    {
        // Only the exact string "0" shows the small tips and the main tip. Any other value hides
        // them.
        if (tutorialGameData.pParams[2] == "0")
        {
            foreach (SmallTip smallTip in m_SmallTip)
            {
                smallTip.gameObject.SetActive(true);
            }
            m_MainTip.SetActive(true);
        }
        else
        {
            foreach (SmallTip smallTip in m_SmallTip)
            {
                smallTip.gameObject.SetActive(false);
            }
            m_MainTip.SetActive(false);
        }

        m_MaskBox.SetActive(true);
        m_ClickBox.SetActive(true);
        m_ArrowTarget.SetActive(true);

        // The code reads five numbers from pParams[0] with '/' as the separator: x and y position,
        // x and y scale, then z rotation in degrees. For example, data {100, 200, 1, 1, 90} puts
        // the arrow at (100, 200, -3) with scale (1, 1, 1), turned 90 degrees about z.
        float[] data = TransData.StringTransFloat(tutorialGameData.pParams[0], 5, '/');
        m_ArrowTarget.transform.localPosition = new Vector3(data[0], data[1], -3.0f);
        m_ArrowTarget.transform.localScale = new Vector3(data[2], data[3], 1.0f);
        // The arrow's rotation is set outright, so each guided step shows its own angle.
        m_ArrowTarget.transform.localRotation = Quaternion.Euler(0, 0, data[4]);
        // The mask's handler is cleared before the step method runs. Steps that need a click on
        // the mask, such as ScrollToEnemyCastle, bind Next after this line. If the two were
        // swapped, this null would erase their handler.
        UIEventListener.Get(m_MaskBox).onClick = null;
        // SendMessage calls the named method on this GameObject, so the name must match one of the
        // step methods below. With DontRequireReceiver, a name that matches nothing is ignored and
        // no error is raised.
        SendMessage(tutorialGameData.pParams[1], gameObject, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Handles a dialogue row. pParams[0] holds the tip position, pParams[1] names an optional
    /// step, and pParams[2] is the dialogue text.
    /// </summary>
    void MainTip(_TUTORIALDATA_ tutorialGameData)
    {
        // The left bar is stretched to 960 by 640 and the other three bars are scaled to zero, so
        // this row draws no opening around a target.
        m_MaskBgLeft.transform.localPosition = new Vector3(480, 0, 0);
        m_MaskBgRight.transform.localPosition = new Vector3(0, 0, 0);
        m_MaskBgTop.transform.localPosition = new Vector3(0, 0, 0);
        m_MaskBgBot.transform.localPosition = new Vector3(0, 0, 0);
        m_MaskBgLeft.transform.localScale = new Vector3(960, 640, 1);
        m_MaskBgRight.transform.localScale = new Vector3(0, 0, 0);
        m_MaskBgTop.transform.localScale = new Vector3(0, 0, 0);
        m_MaskBgBot.transform.localScale = new Vector3(0, 0, 0);

        // The code reads two '/'-separated numbers for the tip's x and y. The tip sits at z -1.
        float[] data = TransData.StringTransFloat(tutorialGameData.pParams[0], 2, '/');
        //出现主对话框
        m_MainTip.transform.localPosition = new Vector3(data[0], data[1], -1);
        m_MainTip.SetActive(true);

        m_MainTip.GetComponentInChildren<UILabel>().text = tutorialGameData.pParams[2];
        // Any click on the mask moves on to the next row. A step named in pParams[1] can still
        // rebind this handler, because it runs after this line.
        UIEventListener.Get(m_MaskBox).onClick = Next;
        // An empty pParams[1] means the dialogue runs no step method.
        if (tutorialGameData.pParams[1] != string.Empty)
        {
            SendMessage(tutorialGameData.pParams[1], gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    void SmallTip(_TUTORIALDATA_ t_TutorialData)
    {
        
    }

    /// <summary>
    /// Bound as the click handler of the mask or the click box. Obj is only passed on by the
    /// delegates and is not used here.
    /// </summary>
    public void Next(GameObject Obj)
    {
        Debug.Log("TutorialWndEx Next");
        m_nIndex++;
        // The run ends once the index passes the last row. For 3 rows, the third call moves
        // m_nIndex to 3, and 3 + 1 > 3 ends the tutorial.
        if (m_nIndex + 1 > m_TutorialList.Count)                   //如果到达数据最后一条以后
        {
            gameObject.SetActive(false);                        //关闭本组件
            Destroy(this.gameObject);
            // Clears the creator's single-instance reference so another tutorial overlay can be
            // registered.
            TutorialWndExCreator.m_UniqueInstance = null;
            Debug.Log("Destory");
            if(m_TempGameObjForAssignClick != null)
            {
                // The click box sits over the target and takes the click, so the OnClick message
                // is sent on to the target object.
                m_TempGameObjForAssignClick.SendMessage("OnClick");
            }
            return;
        }
        else
        {
            if(m_TempGameObjForAssignClick != null)
            {
                // The click is forwarded before UpdateData because UpdateData sets
                // m_TempGameObjForAssignClick to null.
                m_TempGameObjForAssignClick.SendMessage("OnClick");
            }
            UpdateData(m_TutorialList[m_nIndex]);               //改变内容
        }
        
    }

    /// <summary>
    /// Places the click box, highlight and mask bars over obj. A BoxCollider takes precedence over
    /// a SphereCollider. With neither collider, no geometry changes and no target is stored, yet
    /// the click box still gets bound to Next.
    /// </summary>
    void SetClick(GameObject obj)
    {
        if (obj.GetComponent<BoxCollider>() != null)
        {
            BoxCollider maskBoxCollider = m_ClickBox.GetComponent<BoxCollider>();
            BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
            // The center is the target's world x and y plus its collider's center, with z set to
            // 0. The box takes the collider's size unchanged.
            maskBoxCollider.center = new Vector3(obj.transform.position.x, obj.transform.position.y, 0) + boxCollider.center;
            maskBoxCollider.size = boxCollider.size;
            m_HighLight.transform.localPosition = new Vector3(maskBoxCollider.center.x, maskBoxCollider.center.y, m_HighLight.transform.localPosition.z);
            // The highlight is 10% larger than the click area. An 80 by 40 box gives an 88 by 44
            // highlight.
            m_HighLight.transform.localScale = maskBoxCollider.size * 1.1f;
            m_HighLight.SetActive(true);

            // Each bar is placed at one edge of the area. For center (100, 50) and size (80, 40),
            // left goes to (60, 50), right to (140, 50), top to (100, 70) and bottom to (100, 30).
            m_MaskBgLeft.transform.localPosition = new Vector3(maskBoxCollider.center.x - maskBoxCollider.size.x / 2, maskBoxCollider.center.y, 0);
            m_MaskBgRight.transform.localPosition = new Vector3(maskBoxCollider.center.x + maskBoxCollider.size.x / 2, maskBoxCollider.center.y, 0);
            m_MaskBgTop.transform.localPosition = new Vector3(maskBoxCollider.center.x, maskBoxCollider.center.y + maskBoxCollider.size.y / 2, 0);
            m_MaskBgBot.transform.localPosition = new Vector3(maskBoxCollider.center.x, maskBoxCollider.center.y - maskBoxCollider.size.y / 2, 0);

            m_MaskBgLeft.transform.localScale  = new Vector3(960, 1280, 1);
            m_MaskBgRight.transform.localScale = new Vector3(960, 1280, 1);
            // The top and bottom bars are 4 units wider than the area. An 80-wide target gives 84.
            m_MaskBgTop.transform.localScale   = new Vector3(maskBoxCollider.size.x + 4 , 640, 1);
            m_MaskBgBot.transform.localScale   = new Vector3(maskBoxCollider.size.x + 4, 640, 1);

            m_TempGameObjForAssignClick = obj;       //获取被点击对象
        }
        else if (obj.GetComponent<SphereCollider>() != null)
        {
            BoxCollider maskBoxCollider = m_ClickBox.GetComponent<BoxCollider>();
            SphereCollider boxCollider = obj.GetComponent<SphereCollider>();
            maskBoxCollider.center = new Vector3(obj.transform.position.x, obj.transform.position.y, 0) + boxCollider.center;
            // A sphere is replaced by a square box with side equal to its diameter, 1 unit deep. A
            // radius of 30 gives a 60 by 60 box.
            maskBoxCollider.size = new Vector3(boxCollider.radius * 2, boxCollider.radius * 2, 1);
            m_HighLight.transform.localPosition = new Vector3(maskBoxCollider.center.x, maskBoxCollider.center.y, m_HighLight.transform.localPosition.z);
            m_HighLight.transform.localScale = maskBoxCollider.size * 1.1f;
            m_HighLight.SetActive(true);

            m_MaskBgLeft.transform.localPosition = new Vector3(maskBoxCollider.center.x - maskBoxCollider.size.x / 2, maskBoxCollider.center.y, 0);
            m_MaskBgRight.transform.localPosition = new Vector3(maskBoxCollider.center.x + maskBoxCollider.size.x / 2, maskBoxCollider.center.y, 0);
            m_MaskBgTop.transform.localPosition = new Vector3(maskBoxCollider.center.x, maskBoxCollider.center.y + maskBoxCollider.size.y / 2, 0);
            m_MaskBgBot.transform.localPosition = new Vector3(maskBoxCollider.center.x, maskBoxCollider.center.y - maskBoxCollider.size.y / 2, 0);

            m_MaskBgLeft.transform.localScale = new Vector3(960, 1280, 1);
            m_MaskBgRight.transform.localScale = new Vector3(960, 1280, 1);
            m_MaskBgTop.transform.localScale = new Vector3(maskBoxCollider.size.x + 4, 640, 1);
            m_MaskBgBot.transform.localScale = new Vector3(maskBoxCollider.size.x + 4, 640, 1);

            m_TempGameObjForAssignClick = obj;       //获取被点击对象
        }
        // The binding happens whichever branch ran, so a click on the box always advances the
        // tutorial.
        UIEventListener.Get(m_ClickBox).onClick = new UIEventListener.VoidDelegate(Next);
    }

    /// <summary>
    /// Applies the same edge arithmetic as SetClick to a fixed center and size. Steps use it to
    /// frame an area that has no collider to measure.
    /// </summary>
    void SetMaskBg(Vector3 centerPos, Vector3 size)
    {
        m_MaskBgLeft.transform.localPosition = new Vector3(centerPos.x - size.x / 2, centerPos.y, 0);
        m_MaskBgRight.transform.localPosition = new Vector3(centerPos.x + size.x / 2, centerPos.y, 0);
        m_MaskBgTop.transform.localPosition = new Vector3(centerPos.x, centerPos.y + size.y / 2, 0);
        m_MaskBgBot.transform.localPosition = new Vector3(centerPos.x, centerPos.y - size.y / 2, 0);

        m_MaskBgLeft.transform.localScale = new Vector3(960, 1280, 1);
        m_MaskBgRight.transform.localScale = new Vector3(960, 1280, 1);
        m_MaskBgTop.transform.localScale = new Vector3(size.x + 4, 640, 1);
        m_MaskBgBot.transform.localScale = new Vector3(size.x + 4, 640, 1);
    }

    void GoMap()
    {
        // Each step checks that its window exists. If it does not, the step sets no target, and
        // the mask handler stays as AssignClick left it.
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.m_StageBtnJp;
            SetClick(go);
            
        }
    }

    /// <summary>
    /// 选中【关卡选择】的第1关
    /// </summary>
    void SelectFirstStage()
    {
        // Only selects stage 1 and binds no click, so advancing has to come from a handler set
        // elsewhere.
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_StageWnd.SelectStage(1);
        }
    }

    void GoFirstTutorialStage()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            // The target is the stage window's selected stage object, read at the moment this step
            // runs.
            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectStage.gameObject;
            SetClick(go);     //引导剧本
        }
    }

    public void SelectFriend()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null && MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd != null)
        {
            // First() throws if m_HeroList is empty, so this step needs the friend window's hero
            // list filled before it runs.
            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd.m_HeroList.First().Value.gameObject;
            SetClick(go);     //引导剧本
        }
        
    }

    //点击【出征】
    void GoBattle()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null && MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd != null)
        {
            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectFriendWnd.m_GoBattleBtn;
            SetClick(go);     //引导剧本
        }
    }

    /// <summary>
    /// 强制暂停战斗
    /// </summary>
    void PauseBattle()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            // Performs only the pause. No target or click handler is set here.
            MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
        }
    }

    /// <summary>
    /// 查看敌方关卡
    /// </summary>
    void ScrollToEnemyCastle()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_BattleWnd.ScrollToEnemyCastle();
            // Frames a fixed 250 by 330 area centered at (-350, -50). The highlight ends up 275 by
            // 363.
            SetMaskBg(new Vector3(-350, -50, 0), new Vector3(250, 330, 1));
            m_HighLight.transform.localPosition = new Vector3(-350, -50, m_HighLight.transform.localPosition.z);
            m_HighLight.transform.localScale = new Vector3(250, 330, 1) * 1.1f;
            m_HighLight.SetActive(true);

            // m_nIndex still points at the row that named this step, so the tip shows that row's
            // pParams[2] text.
            m_TipForArrow.GetComponent<UILabel>().text = m_TutorialList[m_nIndex].pParams[2];
            m_TipForArrow.SetActive(true);
            m_TipForArrow.transform.localPosition = new Vector3(50, -110, -1);
            // Bound after AssignClick has cleared the mask's handler, so a click anywhere on the
            // mask moves on.
            UIEventListener.Get(m_MaskBox).onClick = Next;
        }
    }

    /// <summary>
    /// 查看己方关卡
    /// </summary>
    void ScrollToPlayerCastle()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_BattleWnd.ScrollToPlayerCastle();
            // Uses the same layout as ScrollToEnemyCastle with a 250 by 250 area at (400, -100),
            // and places the tip on the opposite side at x -50.
            SetMaskBg(new Vector3(400, -100, 0), new Vector3(250, 250, 1));
            m_HighLight.transform.localPosition = new Vector3(400, -100, m_HighLight.transform.localPosition.z);
            m_HighLight.transform.localScale = new Vector3(250, 250, 1) * 1.1f;
            m_HighLight.SetActive(true);

            m_TipForArrow.GetComponent<UILabel>().text = m_TutorialList[m_nIndex].pParams[2];
            m_TipForArrow.SetActive(true);
            m_TipForArrow.transform.localPosition = new Vector3(-50, -110, -1);
            UIEventListener.Get(m_MaskBox).onClick = Next;
        }
    }

    void HighLightHeroBar()
    {
        // Opens a full-width 960 by 120 strip centered at y -270 and moves on when the mask is
        // clicked.
        SetMaskBg(new Vector3(0, -270, 0), new Vector3(960, 120, 1));
        UIEventListener.Get(m_MaskBox).onClick = Next;
    }

    /// <summary>
    /// 点击发兵英雄
    /// </summary>
    void ClickSendOneHero()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            // The button comes from the battle window's GetFirstHeroObjButton, and SetClick fits
            // the overlay to it.
            GameObject go = MainScreenEx.m_MainScreenEx.m_BattleWnd.GetFirstHeroObjButton();
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击屏幕后继续战斗
    /// </summary>
    void ClickThenContinueBattle()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            // Replaces the mask handler with one that calls PauseBattle and then Next, so both run
            // on the same click.
            UIEventListener.Get(m_MaskBox).onClick = delegate(GameObject go)
            {
                MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
                Next(go);
            };
        }
    }

    /// <summary>
    /// 点击【返回】
    /// </summary>
    void ClickReturnInStageWnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            // Points the guided click at the stage window's return button.
            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_ReturnBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 战斗结束后固定回到战场总览
    /// </summary>
    void ClickReturnInStageWndWhenFirstBattleEnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            // Selects stage 1 before sending the flag and pointing at the return button.
            MainScreenEx.m_MainScreenEx.m_StageWnd.SelectStage(1);
            // Builds a C2M_ModifyFlag with add 32, del 0 and the current login ID.
            // ShowLoadingAndSendProtocol then sends it. Each stage-end step uses its own add
            // value.
            C2M_ModifyFlag flog = new C2M_ModifyFlag();

            flog.add = 32u;
            flog.del = 0;
            flog.login_id = GData.m_lLoginID;

            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(flog);

            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_ReturnBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 召唤术引导
    /// </summary>
    void GoMagicDoor()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            // The target object comes from GetMagicBtn on the main screen.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.GetMagicBtn();
            SetClick(go);
        }
    }

    /// <summary>
    /// 召唤术界面点击【召唤】
    /// </summary>
    void GoStartSummon()
    {
        if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
        {
            GameObject go = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.m_SummonObj;

            C2M_ModifyFlag flog = new C2M_ModifyFlag();

            // This step sends add value 64 before pointing at the summon object.
            flog.add = 64u;
            flog.del = 0;
            flog.login_id = GData.m_lLoginID;

            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(flog);

            SetClick(go);
        }
    }
    
    void ShowSummonResult()
    {
        if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
        {
            // Frames a 960 by 530 area at (0, 20) and hides the arrow that AssignClick showed for
            // this row.
            SetMaskBg(new Vector3(0, 20, 0), new Vector3(960, 530, 1));
            m_ArrowTarget.SetActive(false);
            UIEventListener.Get(m_MaskBox).onClick = Next;
            
        }
    }

    //点击【返回】----结果界面的返回
    void SummonResultReturn()
    {
        if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
        {
            // Targets the return button on the summon result view.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.m_ResultReturnBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击【返回】----召唤术界面的返回
    /// </summary>
    void MagicDoorReturn()
    {
        if (MainScreenEx.m_MainScreenEx.m_MagicDoorWnd != null)
        {
            // Targets the return button of the summon window itself, not the one on the result
            // view.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.m_ReturnBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 开启【编队】
    /// </summary>
    void OpenTeamEdit()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            // The object is taken from GetTeamEdit on the main screen, and SetClick fits the
            // overlay to it.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.GetTeamEdit();
            SetClick(go);
        }
    }

    /// <summary>
    /// 编队：1+查看队伍
    /// </summary>
    void GetTeamOne()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            // The object comes from GetTeamOne on the main screen.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.GetTeamOne();
            SetClick(go);
        }
    }

    /// <summary>
    /// 编队：2+选中英雄
    /// </summary>
    void SelectHero()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null && MainScreenEx.m_MainScreenEx.m_MainScreen.m_SelectHeroWnd != null)
        {
            // Needs both the main screen and its hero selection window. First() throws if that
            // window's hero list is empty.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.m_SelectHeroWnd.m_HeroList.First().Value.gameObject;
            SetClick(go);
        }
    }

    /// <summary>
    /// 编队：3+点击【返回】
    /// </summary>
    void ClickReturnInTeamEdit()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            // m_Team is not null-checked here. Only m_MainScreen is tested.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.m_Team.m_ReturnBtn;
            SetClick(go);
        }
    }

    void GoSecondTutorialStage()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            // Stage 2 is selected first, so m_SelectStage is read after the selection call.
            MainScreenEx.m_MainScreenEx.m_StageWnd.SelectStage(2);
            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectStage.gameObject;
            SetClick(go);
        }
    }

    void FirstMainTipInSecondTutorialStage()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            // PauseBattle is called when the step starts and again from the mask handler before
            // Next.
            MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
            UIEventListener.Get(m_MaskBox).onClick = delegate(GameObject go)
            {
                MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
                Next(go);
            };
        }
    }

    /// <summary>
    /// 点击神将选择
    /// </summary>
    void SelectGodInBattle()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
            // Pauses the battle before fitting the overlay to the god selection area of the hero
            // bar.
            GameObject go = MainScreenEx.m_MainScreenEx.m_BattleWnd.m_HeroObjBar.m_godSelectArea;
            SetClick(go);
        }
    }

    void SelectSendGodInBattle()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            // Frames a 960 by 100 strip at y -160. A mask click calls PauseBattle and then
            // advances.
            SetMaskBg(new Vector3(0, -160, 0), new Vector3(960, 100, 1));
            UIEventListener.Get(m_MaskBox).onClick = delegate(GameObject go)
            {
                MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
                Next(go);
            };
        }
    }

    /// <summary>
    /// 战斗结束后固定回到战场总览2
    /// </summary>
    void ClickReturnInStageWndWhenSecondBattleEnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            // Same sequence as the first stage-end step, for stage 2 and with add value 128.
            MainScreenEx.m_MainScreenEx.m_StageWnd.SelectStage(2);
            C2M_ModifyFlag flog = new C2M_ModifyFlag();

            flog.add = 128u;
            flog.del = 0;
            flog.login_id = GData.m_lLoginID;

            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(flog);

            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_ReturnBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 进入装备界面引导
    /// </summary>
    void GoToEquipWnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            // The target comes from GetEquipBtn on the main screen.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.GetEquipBtn();
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击【一键装备】
    /// </summary>
    void ClickEquipInEquipWnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
        {
            // Targets the equipment window's m_BtnObj4 object.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MoldWnd.m_BtnObj4;
            SetClick(go);
        }
    }

    void SelectEquipInEquipWnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
        {
            // Targets m_ClickBtn of the first entry in m_EquipObjList. First() throws if that list
            // is empty.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MoldWnd.m_EquipObjList.First().Value.m_ClickBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 选中英雄进行装备
    /// </summary>
    void SelectHeroInEquip()
    {
        if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
        {
            // The hero is looked up before the flag is sent, so an empty hero list throws before
            // any flag is sent. Then add value 256 is sent and the overlay is fitted to the hero.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MoldWnd.m_SelectHeroWnd.m_HeroList.First().Value.gameObject;
            C2M_ModifyFlag flog = new C2M_ModifyFlag();

            flog.add = 256u;
            flog.del = 0;
            flog.login_id = GData.m_lLoginID;

            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(flog);
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击【返回】――装备界面
    /// </summary>
    void ClickReturnInEquip()
    {
        if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null)
        {
            // Targets the equipment window's return button.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MoldWnd.m_ReturnBtn;
            SetClick(go);
        }
    }

    void GoThirdTutorialStage()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            // Same pattern as GoSecondTutorialStage, for stage 3.
            MainScreenEx.m_MainScreenEx.m_StageWnd.SelectStage(3);
            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_SelectStage.gameObject;
            SetClick(go);
        }
    }

    /// <summary>
    /// 指引战斗界面左边的战斗组成
    /// </summary>
    void ShowArrowToBattleRule()
    {
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null)
        {
            // These values override the arrow layout AssignClick applied, because this step runs
            // after it. An x scale of -1 mirrors the arrow horizontally.
            m_ArrowTarget.transform.localPosition = new Vector3(-240, 220, -1);
            m_ArrowTarget.transform.localScale = new Vector3(-1, 1, 1);
            m_ArrowTarget.SetActive(true);
            // Frames a 172 by 172 area at (-394, 234). A mask click calls PauseBattle and then
            // advances.
            SetMaskBg(new Vector3(-394, 234, 0), new Vector3(172, 172, 1));
            UIEventListener.Get(m_MaskBox).onClick = delegate(GameObject go)
            {
                MainScreenEx.m_MainScreenEx.m_BattleWnd.PauseBattle();
                Next(go);
            };
        }
    }

    /// <summary>
    /// 战斗结束后固定回到战场总览3
    /// </summary>
    void ClickReturnInStageWndWhenThirdBattleEnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null)
        {
            // Same sequence as the other stage-end steps, for stage 3 and with add value 512.
            MainScreenEx.m_MainScreenEx.m_StageWnd.SelectStage(3);
            C2M_ModifyFlag flog = new C2M_ModifyFlag();

            flog.add = 512u;
            flog.del = 0;
            flog.login_id = GData.m_lLoginID;

            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(flog);

            GameObject go = MainScreenEx.m_MainScreenEx.m_StageWnd.m_ReturnBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 进入升阶界面引导
    /// </summary>
    void GoRankUp()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            // The target comes from GetRankUpBtn on the main screen.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.GetRankUpBtn();
            SetClick(go);
        }
    }

    /// <summary>
    /// 引导点击【材料选择】
    /// </summary>
    void ClickSelectInRankUp()
    {
        if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
        {
            // Targets the rank-up window's m_SelectHeroBtn.
            GameObject go = MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_SelectHeroBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 选择1个英雄
    /// </summary>
    void SelectHeroInRankUp()
    {
        if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
        {
            // m_SelectHeroWnd on the rank-up window is not null-checked, and First() throws on an
            // empty hero list.
            GameObject go = MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_SelectHeroWnd.m_HeroList.First().Value.gameObject;
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击【升阶】
    /// </summary>
    void ClickRankUp()
    {
        if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
        {
            // Targets the rank-up window's m_LevelUpBtn.
            GameObject go = MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_LevelUpBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击【返回】――升阶界面
    /// </summary>
    void ClickReturnInRankUpWnd()
    {
        if (MainScreenEx.m_MainScreenEx.m_RankUpWnd != null)
        {
            // Targets the rank-up window's return button.
            GameObject go = MainScreenEx.m_MainScreenEx.m_RankUpWnd.m_ReturnBtn;
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击头像
    /// </summary>
    void GoSetHead()
    {
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            // Targets the main screen's m_HeadIcon object.
            GameObject go = MainScreenEx.m_MainScreenEx.m_MainScreen.m_HeadIcon;
            SetClick(go);
        }
    }

    /// <summary>
    /// 点击1个英雄头像
    /// </summary>
    void SelectHeroInSetHead()
    {
        if (MainScreenEx.m_MainScreenEx.m_SelectHeroWnd != null)
        {
            // Reads the hero list of the top-level m_SelectHeroWnd on MainScreenEx, not the one
            // inside the main screen.
            GameObject go = MainScreenEx.m_MainScreenEx.m_SelectHeroWnd.m_HeroList.First().Value.gameObject;
            SetClick(go);
        }
    }

    /// <summary>
    /// 教学脚本结束
    /// </summary>
    void FinishToturial()
    {
        // Sends add value 2097152 with no window check and sets no target or handler. Advancing
        // relies on whatever handler the row's type already set.
        C2M_ModifyFlag flog = new C2M_ModifyFlag();
        flog.add = 2097152u;
        flog.del = 0;
        flog.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(flog);
    }
}
