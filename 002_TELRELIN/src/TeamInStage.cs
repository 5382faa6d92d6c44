/*
 * Stage version of the team screen with only the battle team tab. ObjShow toggles or sets
 * visibility, and Init swaps the title icon once for the JP version types. Every show reactivates
 * the battle tab and resets its panel.
 */
using UnityEngine;
using TELRELIN.GameData;

public class TeamInStage : MonoBehaviour {

    // 左侧页面控制对象
    public GameObject m_BattleTeamTab; // 出战伙伴Tab
    public UIPanel m_OnBattleTeam;  // 出战队伍

    public GameObject m_BattleTeamTitleIcon; // 出战伙伴标题icon

    bool m_bInit = false;
    bool m_bShow = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #region 对象行为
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

        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
             GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_BattleTeamTitleIcon.GetComponent<UISprite>().SetIconEx("OnBattle", "atlas3jp_ui", "OOMDATA/ALLINONE");
        }

        // Set last, so the version check runs on the first show only.
        m_bInit = true;
    }

    void UpdateData()
    {
        // 打开出战伙伴
        m_BattleTeamTab.SetActive(true);
        // Runs on every show, after the tab is reactivated whatever state it was left in.
        m_OnBattleTeam.GetComponent<UIDraggablePanelSp>().ResetPosition(true);

    }

    #endregion



}
