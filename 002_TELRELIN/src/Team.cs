/*
 * Team screen with a battle team tab and a patrol tab. ObjShow toggles or sets visibility, and
 * each show runs Init, which only works the first time, then resets both team panels. Init picks
 * the starting tab from one bit of the player's flag. For the JP version types it also swaps the
 * title and return icons and moves the return button.
 */
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class Team : MonoBehaviour {

    // 左侧页面控制对象
    public GameObject m_PatrolTab;  // 历练Tab
    public GameObject m_BattleTeamTab; // 出战伙伴Tab

    public UIPanel m_OnBattleTeam;  // 出战队伍
    public UIPanel m_PatrolTeam;    // 历练队伍

    // 队伍按钮组
    public GameObject m_TeamFour;   // 4人队伍按钮
    public GameObject m_DecideBtn;  // 确定按钮

    // 伙伴icon
    public GameObject m_AdventrueOne; // 历练队伍1号队员

    public GameObject m_BattleTeamTitleIcon; // 出战伙伴标题icon
    public GameObject m_PatrolTeamTitleIcon; // 历练队员标题icon
    public GameObject m_ReturnBtn;           // 返回按钮

    bool m_bInit = false;
    bool m_bShow = false;

    // 是否显示出战队伍
    public bool bBattleTeamTabOpen = true;

    // Use this for initialization
    void Start()
    {
        
	}

    // Update is called once per frame
    void Update()
    {
	    
	}

    #region 对象行为
    /// <summary>
    /// Toggles using m_bShow, which only ObjShow updates, so SetActive calls made elsewhere are not
    /// reflected.
    /// </summary>
    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }

    public void ObjShow(bool bShow)
    {
        // init
        if (bShow)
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
    #endregion

    #region 函数

    void Init()
    {
        if (m_bInit)  // 只准备一次
            return;

        // 默认出战伙伴
        bBattleTeamTabOpen = false;
        ChangeTeamTab();

        // 修改为历练伙伴
        if ((GData.PlayerParams.m_SelfData.uFlag & (1 << 21)) != 0)
        {
            // When bit 21 of uFlag is set, a second toggle switches to the patrol tab and leaves
            // bBattleTeamTabOpen false.
            ChangeTeamTab();
        }

        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
             GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_BattleTeamTitleIcon.GetComponent<UISprite>().SetIconEx("OnBattle", "atlas3jp_ui", "OOMDATA/ALLINONE");
            m_PatrolTeamTitleIcon.GetComponent<UISprite>().SetIconEx("Patrol", "atlas3jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");

            //重新设置位置
            m_ReturnBtn.transform.localPosition = new Vector3(435.0f, 290.0f, -20.0f);
            m_ReturnBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        }

        // Set last, so the tab choice and version changes happen on the first show only.
        m_bInit = true;
    }

    void UpdateData()
    {
        // Runs on every show, not just the first, resetting both team panels' drag position.
        m_OnBattleTeam.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
        m_PatrolTeam.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
    }

    public void ChangeTeamTab()
    {
        if (bBattleTeamTabOpen)
        {
            m_PatrolTab.SetActive(true);
            m_BattleTeamTab.SetActive(false);
            bBattleTeamTabOpen = false;
        }
        else
        {
            m_BattleTeamTab.SetActive(true);
            m_PatrolTab.SetActive(false);
            bBattleTeamTabOpen = true;

        }
    }
    #endregion



}
