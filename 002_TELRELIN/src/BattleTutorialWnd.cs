/*
 * Runs an in-battle tutorial overlay in one of three scripted variants. OpenBattleTutorial loads
 * the window prefab under the battle window and calls Init. Init takes the battle handle from the
 * main screen and builds that variant's circle markers, small tips, main tip and box. For variants
 * ONE and TWO, Update then watches the total faith point and fires a one-time event, guarded by
 * bOneEvent or bTwoEvent. In variant THREE each box click swaps the handler from Next to Next2 to
 * Next3, each setting new main-tip text, and Next3 pauses the battle; the HeroNCDDown methods show
 * or hide each slot's marker and tip.
 */
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;

/// <summary>
/// 战斗教学界面
/// </summary>

public class BattleTutorialWnd : MonoBehaviour
{
    /// <summary>
    /// Chosen in Init and read every frame by Update; Hero4CDDown acts only when it is THREE.
    /// </summary>
    public BattleType m_BattleType;
    /// <summary>
    /// DEFAULT has no branch of its own: Init sends it, like THREE, to BattleThree, and Update does
    /// nothing for it.
    /// </summary>
    public enum BattleType : byte
    {
        DEFAULT,
        ONE,
        TWO,
        THREE,
    }
    public BattleHandle m_BattleHandle;                                                              //战斗逻辑端指针
    public MainTip m_Maintip;                                                                        //主界面提示信息
    public GameObject m_CircleTarget1;                                                               //头像下选择指示
    public GameObject m_CircleTarget2;                                                               //头像下选择指示
    public GameObject m_CircleTarget3;                                                               //头像下选择指示
    /// <summary>
    /// Only BattleThree loads this fourth marker.
    /// </summary>
    public GameObject m_CircleTarget4;
    public SmallTip m_SmallTip1;                                                                     //小提示框
    public SmallTip m_SmallTip2;                                                                     //小提示框
    public SmallTip m_SmallTip3;                                                                     //小提示框
    public SmallTip m_SmallTip4;                                                                     //小提示框
    public SmallTip m_GodTip;                                                                        //神功小提示框 
    public GameObject m_Box;                                                                         //操作框

    /// <summary>
    /// Set once the variant-ONE event has fired, so Update adds the hero only once per window.
    /// </summary>
    private bool bOneEvent;                                                                          //一号战斗中是否已经添加了人物
    /// <summary>
    /// The same once-only guard, for the variant-TWO skill marker.
    /// </summary>
    private bool bTwoEvent;
    /// <summary>
    /// Collects the arrow object loaded in BattleOne.
    /// </summary>
    private List<GameObject> m_SpriteList = new List<GameObject>();                                  //保存精灵
    /// <summary>
    /// Collects every SmallTip created by the variant setups, including those also held in
    /// m_SmallTip1 to m_SmallTip4.
    /// </summary>
    private List<SmallTip>  m_SmallTipList = new List<SmallTip>();                                  //保存SmallTip
    void Start()
    {
        
    }

    void Update() 
    { 
        // Polled each frame; both branches need m_BattleHandle, which is null until Init runs.
        if (m_BattleType == BattleType.ONE)
        {
            // Needs strictly more than 100 faith, so at exactly 100 nothing happens. The main tip
            // is replayed and a hero from game data is added at the hero start X, then the flag
            // blocks repeats.
            if (m_BattleHandle != null && m_BattleHandle.GetTotalFaithPoint() > 100 && !bOneEvent)                                                          //一号战斗100信仰增加一个大力士
            {
                m_Maintip.Play();
                m_BattleHandle.AddOneHeroByGameData(946001, 1, true, m_BattleHandle.getHeroInitPosX(true), 0F);
                bOneEvent = true;
            }
        }
        else if (m_BattleType == BattleType.TWO)
        {
            // The threshold is the faith cost of skill 361006 from game data, so reaching exactly
            // that cost is enough. The marker is loaded and placed once, replacing whatever
            // m_CircleTarget1 referenced.
            if (m_BattleHandle != null && m_BattleHandle.GetTotalFaithPoint() >= _GAMEDATA_<uint, _SKILL_>.GetData(361006).uFaithCost && !bTwoEvent)      //引导使用技能
            {
                m_CircleTarget1 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
                m_CircleTarget1.transform.parent = transform;
                m_CircleTarget1.transform.localPosition = new Vector3(430F, 267F, 0F);
                m_CircleTarget1.SetActive(true);
                bTwoEvent = true;
            }
        }
    }
    /// <summary>
    /// Hides the box first, so only BattleThree turns it back on.
    /// </summary>
    public void Init(BattleType t_BattleType)
    {
        // Caches the handle that Update and Next3 use.
        m_BattleHandle = MainScreenEx.m_MainScreenEx.m_BattleWnd.GetBattleHendle();
        m_BattleType = t_BattleType;
        m_Box.SetActive(false);
        if (m_BattleType == BattleType.ONE)
            BattleOne();
        else if (m_BattleType == BattleType.TWO)
            BattleTow();
        else
            BattleThree();
    }
    /// <summary>
    /// Places three circle markers 104 units apart along y = -268 (x = -60, 44, 148), two small
    /// tips, the main tip, a hidden god-skill tip, and an arrow at (405, -85) scaled to 0.7. The
    /// main tip is not played here; Update plays it when the faith event fires.
    /// </summary>
    void BattleOne()
    {
        m_CircleTarget1 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
        m_CircleTarget1.transform.parent = transform;
        m_CircleTarget1.transform.localPosition = new Vector3(-60F, -268F, -1F);
        m_CircleTarget2 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
        m_CircleTarget2.transform.parent = transform;
        m_CircleTarget2.transform.localPosition = new Vector3(44F, -268F, -1F);
        m_CircleTarget3 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
        m_CircleTarget3.transform.parent = transform;
        m_CircleTarget3.transform.localPosition = new Vector3(148F, -268F, -1F);

        // ShowSmallTip returns the created tip through the ref argument, so the same local is
        // reused for each tip and added to the list right after creation.
        SmallTip SmallTipTemp = null;
        new ShowSmallTip(_STRINGDATA_.GetString(5005), gameObject, ref SmallTipTemp, new Vector3(110F, 250F, 0F));
        m_SmallTipList.Add(SmallTipTemp);
        SmallTipTemp = null;
        new ShowSmallTip(_STRINGDATA_.GetString(5006), gameObject, ref SmallTipTemp, new Vector3(-270F, -270F, 0F));
        m_SmallTipList.Add(SmallTipTemp);

        new ShowMainTip(_STRINGDATA_.GetString(5007), gameObject, ref m_Maintip, new Vector3(0F, 130F, 0F));
        // The god-skill tip is created without a background at 1.5x text scale and hidden straight
        // away.
        new ShowSmallTip(_STRINGDATA_.GetString(5036), gameObject, ref m_GodTip, new Vector3(0F, 55F, 0F),false,1.5F);
        m_GodTip.gameObject.SetActive(false);

        //Box
        GameObject t_Box = null;
        t_Box = GData.dataLoadManager.LoadObject("ArrowTarget", "OOMGUI/TutorialWnd/");
        t_Box.transform.parent = transform;
        t_Box.transform.localPosition = new Vector3(405F, -85F,0F);
        t_Box.transform.localScale = new Vector3(0.7F, 0.7F, 1F);
        m_SpriteList.Add(t_Box);
    }
    /// <summary>
    /// Builds only tips and no markers. Unlike BattleOne, the main tip plays at once, and the skill
    /// marker is added later by Update.
    /// </summary>
    void BattleTow()
    {
        SmallTip SmallTipTemp = null;
        new ShowSmallTip(_STRINGDATA_.GetString(5011), gameObject, ref SmallTipTemp, new Vector3(-250F, 250F, 0F));
        m_SmallTipList.Add(SmallTipTemp);
        SmallTipTemp = null;
        new ShowSmallTip(_STRINGDATA_.GetString(5012), gameObject, ref SmallTipTemp, new Vector3(225F, 225F, 0F));
        m_SmallTipList.Add(SmallTipTemp);

        new ShowMainTip(_STRINGDATA_.GetString(5010), gameObject, ref m_Maintip, new Vector3(0F, 130F, 0F));
        new ShowSmallTip(_STRINGDATA_.GetString(5036), gameObject, ref m_GodTip, new Vector3(0F, 55F, 0F), false, 1.5F);
        m_GodTip.gameObject.SetActive(false);
        m_Maintip.Play();

    }
    /// <summary>
    /// Adds a fourth marker at x = 252, continuing the 104-unit spacing, and shows the box wired to
    /// Next. It also creates four per-slot tips kept in m_SmallTip1 to m_SmallTip4, hides them, and
    /// plays the opening main tip.
    /// </summary>
    void BattleThree()
    {
        m_CircleTarget1 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
        m_CircleTarget1.transform.parent = transform;
        m_CircleTarget1.transform.localPosition = new Vector3(-60F, -268F, -1F);
        m_CircleTarget2 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
        m_CircleTarget2.transform.parent = transform;
        m_CircleTarget2.transform.localPosition = new Vector3(44F, -268F, -1F);
        m_CircleTarget3 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
        m_CircleTarget3.transform.parent = transform;
        m_CircleTarget3.transform.localPosition = new Vector3(148F, -268F, -1F);
        m_CircleTarget4 = GData.dataLoadManager.LoadObject("CircleTarget", "OOMGUI/TutorialWnd/");
        m_CircleTarget4.transform.parent = transform;
        m_CircleTarget4.transform.localPosition = new Vector3(252F, -268F, -1F);

        m_Box.SetActive(true);
        UIEventListener.Get(m_Box).onClick = Next;

        //新工具人物属性
        new ShowSmallTip(_STRINGDATA_.GetString(5014), gameObject, ref m_SmallTip1, new Vector3(-135F, -180F, 0F));
        m_SmallTipList.Add(m_SmallTip1);
        new ShowSmallTip(_STRINGDATA_.GetString(5016), gameObject, ref m_SmallTip2, new Vector3(15F, -180F, 0F));
        m_SmallTipList.Add(m_SmallTip2);
        new ShowSmallTip(_STRINGDATA_.GetString(5018), gameObject, ref m_SmallTip3, new Vector3(160F, -180F, 0F));
        m_SmallTipList.Add(m_SmallTip3);
        new ShowSmallTip(_STRINGDATA_.GetString(5020), gameObject, ref m_SmallTip4, new Vector3(345F, -180F, 0F));
        m_SmallTipList.Add(m_SmallTip4);
        
        // These stay hidden until Hero1CDDown to Hero4CDDown pass true.
        m_SmallTip1.gameObject.SetActive(false);
        m_SmallTip2.gameObject.SetActive(false);
        m_SmallTip3.gameObject.SetActive(false);
        m_SmallTip4.gameObject.SetActive(false);
        //开始
        new ShowMainTip(_STRINGDATA_.GetString(5013), gameObject, ref m_Maintip, new Vector3(0F, 130F, 0F));
        m_Maintip.Play();
    }
    /// <summary>
    /// First box click: changes the main-tip text and rewires the box to Next2. Assigning onClick
    /// replaces the handler rather than adding one, so each click advances exactly one step.
    /// </summary>
    void Next(GameObject Obj)
    {
        m_Maintip.m_TipText.text = _STRINGDATA_.GetString(5015);
        UIEventListener.Get(m_Box).onClick = Next2;
    }
//-----------------------------------------------------------------------------------------------------------
    void Next2(GameObject Obj)
    {
        // Second step, same pattern, leading to Next3.
        m_Maintip.m_TipText.text = _STRINGDATA_.GetString(5017);
        UIEventListener.Get(m_Box).onClick = Next3;
    }
//-----------------------------------------------------------------------------------------------------------
    void Next3(GameObject Obj)
    {
        // Last step: the box is hidden so it can't be clicked again, and both the battle and every
        // hero cooldown timer are paused.
        m_Maintip.m_TipText.text = _STRINGDATA_.GetString(5019);
        m_Box.SetActive(false);
        m_BattleHandle.PauseBattle(true);
        MainScreenEx.m_MainScreenEx.m_BattleWnd.m_HeroObjBar.PauseAllCDTiming();
     }

    /// <summary>
    /// 增加时停止GUI显示
    /// </summary>
    public void Hero1CDDown(bool bShow)
    {
        // Each HeroNCDDown shows or hides that slot's marker and tip together; the null checks
        // matter because only some variants create them.
        if (m_CircleTarget1 != null)
            m_CircleTarget1.SetActive(bShow);
        if (m_SmallTip1 != null)
            m_SmallTip1.gameObject.SetActive(bShow);
    }
    public void Hero2CDDown(bool bShow)
    {
        if (m_CircleTarget2 != null)
            m_CircleTarget2.SetActive(bShow);
        if (m_SmallTip2 != null)
            m_SmallTip2.gameObject.SetActive(bShow);
    }
    public void Hero3CDDown(bool bShow)
    {
        if (m_CircleTarget3 != null)
            m_CircleTarget3.SetActive(bShow); 
        if (m_SmallTip3 != null)
            m_SmallTip3.gameObject.SetActive(bShow);
    }
    public void Hero4CDDown(bool bShow)
    {
        // Only variant THREE has a fourth slot, so other variants ignore this call even if the
        // fields are set.
        if(m_BattleType != BattleType.THREE)
          return;
        if (m_CircleTarget4 != null)
            m_CircleTarget4.SetActive(bShow);
        if (m_SmallTip4 != null)
            m_SmallTip4.gameObject.SetActive(bShow);
    }
}

/// <summary>
/// 关于战斗的教学
/// </summary>
public class OpenBattleTutorial
{
    /// <summary>
    /// Read when the object is constructed, so the battle window must exist before
    /// OpenBattleTutorial is created.
    /// </summary>
    public BattleWnd m_BattleWnd = MainScreenEx.m_MainScreenEx.m_BattleWnd;
    public OpenBattleTutorial(BattleTutorialWnd.BattleType t_BattleType)
    {
        // Without a battle window nothing is loaded and Init never runs.
        if (m_BattleWnd == null)
            return; 
        // Loads the prefab, stores its component on the battle window, parents it there at local z
        // = -1000, activates it and only then calls Init with the requested variant.
        m_BattleWnd.m_BattleTutorialWnd = GData.dataLoadManager.LoadObject("BattleTutorialWnd", "OOMGUI/TutorialWnd/").GetComponent<BattleTutorialWnd>();
        m_BattleWnd.m_BattleTutorialWnd.gameObject.transform.parent = m_BattleWnd.transform;
        m_BattleWnd.m_BattleTutorialWnd.gameObject.transform.localPosition = new Vector3(0F, 0F, -1000F);
        NGUITools.SetActive(m_BattleWnd.m_BattleTutorialWnd.gameObject, true);
        m_BattleWnd.m_BattleTutorialWnd.Init(t_BattleType);
    }
}
